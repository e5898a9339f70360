/*
 * Draws VectorDraw geometry for sections, for "scarpa" and "sherpa" connector assemblies, and for
 * their plates, storing most of it as named blocks in the active document of the AxVDPro control
 * passed by reference. disegna_sezione_blk puts a section's outlines into a new block, and
 * disegna_sezione draws the first outer outline straight into the document with width and height
 * dimensions and then zooms. disegna_scarpa_Blk3D and disegna_sherpa_Blk3D erase and rebuild an
 * assembly block from plate blocks that disegna_piastra_blk regenerates, then insert the assembly
 * transformed by the object's matrix. disegna_piastra_blk recreates four blocks per plate (3D,
 * front, dimensioned front, side) from its vertices, pin hole, hole patterns, welds and the
 * options packed in quotature_desc. The shared state is the document's block and layer tables, so
 * a plate block must be rebuilt before an assembly inserts it.
 */
using System.Collections.Generic;


using System.Management;

using System.Runtime.InteropServices;
using System.Windows.Forms;
using System;


using AxVDProLib5;
using VDProLib5;



using SD = System.Drawing;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region DISEGNA

        /// <summary>
        /// Builds a block holding a section's outlines. When there is exactly one outer outline and
        /// no inner ones, it adds plain circles or polylines. Otherwise it also fills a polyhatch:
        /// outer outlines become solid paths and inner outlines become hole paths. The block is
        /// only defined here and is not inserted into the drawing.
        /// </summary>
        public void disegna_sezione_blk(clSezione sezione, ref AxVDPro VD, double[] Pins, string blkname, string layername)
        {
            // A null section adds nothing, not even the block.
            if (sezione == null)
                return;

            // An empty name is replaced by a generated one; for example numero 3 and nome "IPE
            // 200" give "blk2D_sez_3_IPE200", with the spaces removed.
            if (blkname == "")
                blkname = "blk2D_sez_" + sezione.numero.ToString() + "_" + sezione.nome.Replace(" ", "");

            // Pins is the block's base point, so later inserts place this point at their insertion
            // point.
            vdBlock blk = VD.ActiveDocument.Blocks.Add(blkname, (object)Pins);
            double[] pt;
            double raggio = 0;
            // The hatch is created before the outlines are known; in the single-outline branch it
            // gets no path and stays empty.
            vdPolyhatch hatch = blk.AddPolyHatch();
            vdCircle cF;
            vdPolyline pl;
            vdCircle cF2;
            vdPolyline pl2;

            pt = new double[2] { 0, 0 };

            // Adds an empty first outline so that Pline_ext[0] can be indexed below.
            if (sezione.Pline_ext.Count < 1)
                sezione.Pline_ext.Add(new List<double[]>());

            // A first outline with fewer than 6 points is treated as not yet built and is
            // regenerated by imposta_Pline.
            if(sezione.Pline_ext[0].Count < 6)
                sezione.imposta_Pline();

            // These checks are repeated after imposta_Pline, which may still leave the outline
            // list or its first outline empty; in that case nothing is drawn.
            if (sezione.Pline_ext.Count < 1)
                return;


            if (sezione.Pline_ext[0].Count < 1)
                return;

            

            // The simple case draws only the outline entities and no fill.
            if (sezione.Pline_ext.Count == 1 && sezione.Pline_int.Count ==0)
            {
                foreach (List<double[]> Vertlist in sezione.Pline_ext)
                {
                    if (Vertlist.Count >= 1)
                    {
                        pt = new double[2] { Vertlist[0][0], Vertlist[0][1] };

                        // A list holding one point with three components encodes a circle as x, y
                        // and radius; for example {{0, 0, 50}} becomes a circle of radius 50 at
                        // the origin.
                        if (Vertlist.Count == 1 && Vertlist[0].Length == 3)
                        {
                            pt = new double[2] { Vertlist[0][0], Vertlist[0][1] };
                            raggio = Vertlist[0][2];
                            cF = blk.AddCircle(pt, raggio);
                            if (layername != "")
                                cF.LayerName = layername;
                        }
                        else
                        {
                            // The polyline starts at the first vertex, and pl_from_ListPt then
                            // fills it from the full vertex list.
                            pl = blk.AddPolyLine(pt);
                            if (layername != "")
                                pl.LayerName = layername;
                            pl_from_ListPt(Vertlist, pl);
                        }
                    }
                }
            }
            else
            {
                foreach (List<double[]> Vertlist in sezione.Pline_ext)
                {
                    if (Vertlist.Count >= 1)
                    {
                        pt = new double[2] { Vertlist[0][0], Vertlist[0][1] };
     
                        // The same circle encoding as above, but here each outer shape also
                        // becomes a hatch path.
                        if (Vertlist.Count == 1 && Vertlist[0].Length == 3)
                        {
                            pt = new double[2] { Vertlist[0][0], Vertlist[0][1] };
                            raggio = Vertlist[0][2];
                            cF2 = blk.AddCircle(pt, raggio);
                            if (layername != "")
                                cF2.LayerName = layername;
                            // Path flag 0 adds the circle as an outer boundary, approximated by 16
                            // sample points because the hatch takes point lists.
                            hatch.AddPolyPath(0, cF2.GetSamplePoints(16, 0.0));
                        }
                        else
                        {
                            pl2 = blk.AddPolyLine(pt);
                            if (layername != "")
                                pl2.LayerName = layername;

                            pl_from_ListPt(Vertlist, pl2);
                            // The polyline's own vertex list is the outer path, so any bulges it
                            // carries are not sampled here.
                            hatch.AddPolyPath(0, pl2.VertexList);
                        }
                    }
                }

                // Inner outlines are drawn the same way but are added to the hatch with flag 16,
                // the flag used for hole paths.
                foreach (List<double[]> Vertlist in sezione.Pline_int)
                {
                    if (Vertlist.Count >= 1)
                    {
                        pt = new double[2] { Vertlist[0][0], Vertlist[0][1] };


                        if (Vertlist.Count == 1 && Vertlist[0].Length == 3)
                        {
                            pt = new double[2] { Vertlist[0][0], Vertlist[0][1] };
                            raggio = Vertlist[0][2];
                            cF = blk.AddCircle(pt, raggio);
                            if (layername != "")
                                cF.LayerName = layername;
                            hatch.AddPolyPath(16, cF.GetSamplePoints(16, 0.0));
                        }
                        else
                        {
                            pl = blk.AddPolyLine(pt);
                            // Inner polylines are given the AcOpen flag before their vertices are
                            // filled.
                            pl.Flag = VdConstPlineFlag.AcOpen;
                            if (layername != "")
                                pl.LayerName = layername;
                            pl_from_ListPt(Vertlist, pl);
                            hatch.AddPolyPath(16, pl.VertexList);
                            // Odd-parity fill leaves the regions inside the inner paths unfilled,
                            // so they appear as holes in the section. It is set only when a
                            // polyline inner path exists.
                            hatch.FillMode = VdConstFill.AcFillOddParity;
                        }
                    }
                }

                // The hatch takes the layer last, after all of its paths have been added.
                if (layername != "")
                    hatch.LayerName = layername;

            }
        }

        /// <summary>
        /// Draws a section's first outer outline directly as a hatched polyline in the document,
        /// adds width and height dimensions, optionally moves the outline to Pins, and zooms to the
        /// drawing extents.
        /// </summary>
        public void disegna_sezione(clSezione sezione, ref AxVDPro VD, double[] Pins, bool b_clearVD)
        {
            if (sezione == null)
                return;

            // The control's Name decides which clearing routine runs; a name containing both "1"
            // and "2" clears both.
            if (b_clearVD == true && ((Control)VD).Name.Contains("1"))
                clear_VD1();
            if (b_clearVD == true && ((Control)VD).Name.Contains("2"))
                clear_VD2();

            int numero_vertici = 0;

            // A section tagged "log" with tipo 0 is given tipo 7 before drawing.
            if(sezione.tag == "log" || sezione.tag == "log")
            {
                if (sezione.tipo == 0)
                    sezione.tipo = 7;
            }


            double[] pt = new double[2] { 0, 0 };
           
            // The same guard and regeneration as in disegna_sezione_blk: the first outline must
            // exist and must have at least 6 points before imposta_Pline is skipped.
            if (sezione.Pline_ext.Count < 1)
                sezione.Pline_ext.Add(new List<double[]>());

            if (sezione.Pline_ext[0].Count < 6)
                sezione.imposta_Pline();

            if (sezione.Pline_ext.Count < 1)
                return;


            if (sezione.Pline_ext[0].Count < 1)
                return;


            // Only Pline_ext[0] is drawn; other outer and inner outlines are ignored here.
            pt = sezione.Pline_ext[0][0];
            vdPolyline pl = VD.ActiveDocument.Entities.AddPolyLine(pt);
            
            numero_vertici = sezione.Pline_ext[0].Count;
            for(int cnt2=0; cnt2 < numero_vertici; cnt2++)
            {                
                // Entries with fewer than two coordinates are skipped, so malformed points do not
                // reach AppendVertex.
                if (sezione.Pline_ext[0][cnt2].Length >= 2)
                {
                    pt = sezione.Pline_ext[0][cnt2];
                    pl.AppendVertex((object)pt);
                }
            }
            // The outline is shown with a hatch pattern at scale 10.
            pl.Flag = VdConstPlineFlag.AcOpen;
            pl.FillMode = VdConstFill.AcFillHatch;
            pl.hatchScale = 10;

            double[] dims = (double[])pl.GetBoundingBox();
            vdDimension cut_quoteVdim;
            double dist = 50;

            // The dimensions measure the nominal b by h rectangle centred on the origin, not the
            // drawn outline. For b = 200 and h = 300, the width runs from (-100, -150) to (100,
            // -150) and the height from (-100, -150) to (-100, 150).
            double[] p1 = new double[] { -sezione.b / 2, - sezione.h / 2};
            double[] p2 = new double[] { +sezione.b / 2, p1[1] };
            pt = new double[2]{ p1[0], dims[1]-dist };
                cut_quoteVdim = VD.ActiveDocument.Entities.AddDimAligned((object)p1, (object)p2, (object)pt);
                cut_quoteVdim.LayerName = Layer_quote;
                // The label is the measured length of the dimension prefixed with "b=", so it
                // follows the geometry rather than the value of sezione.b.
                cut_quoteVdim.dimText = "b=" + cut_quoteVdim.DimLength.ToString();
                cut_quoteVdim.StyleName = DimStyle3.StyleName;

                p2 = new double[] { p1[0], p1[1] + sezione.h  };
                pt = new double[2] { dims[0] - dist, p1[1] };
                cut_quoteVdim = VD.ActiveDocument.Entities.AddDimAligned((object)p1, (object)p2, (object)pt);
                cut_quoteVdim.LayerName = Layer_quote;
                cut_quoteVdim.dimText = "h=" + cut_quoteVdim.DimLength.ToString();
                cut_quoteVdim.StyleName = DimStyle3.StyleName;

            // Only the outline polyline is moved from P0 to Pins; the dimensions keep their
            // positions around the origin.
            if (Pins != null)
                pl.Move((object)P0, (object)Pins);

            // The zoom window is the document extent widened by 20 units on every side.
            pt = (double[])VD.ActiveDocument.GetBoundExtends();
            VD.CommandAction.Zoom("W", new double[2] { pt[0] - 20, pt[1] - 20 }, new double[2] { pt[2] + 20, pt[3] + 20 });
        }

        /// <summary>
        /// Regenerates every plate with disegna equal to 1, places it and its repeated copies into
        /// the assembly block, and inserts the assembly into the document transformed by
        /// scarpa.MatrX.
        /// </summary>
        public void disegna_scarpa_Blk3D(clScarpa scarpa, ref AxVDPro VD)
        {
            clPiastra piastra = new clPiastra();
            double[] pt;

            pt = new double[3];

            double B, H;
            double s;
            int numero_piastre;

            B = scarpa.B;
            H = scarpa.H;
            s = scarpa.s;
            numero_piastre = scarpa.bloccoP.piastre.Count;


            // imposta_piastre runs before any plate is drawn, so the plate data and matrices below
            // reflect the current shoe.
            scarpa.imposta_piastre(ref VD);

            // Removing an existing block of the same name first means that repeated calls replace
            // the assembly instead of adding to it.
            vdBlock blk3D = VD.ActiveDocument.Blocks.FindName(scarpa.blkname3D);
            if (blk3D != null)
                blk3D.Erase();

            blk3D = VD.ActiveDocument.Blocks.Add(scarpa.blkname3D, (object)P0);

            vdBlock blk2D;
            vdInsert iBlk;

            clBloccoPiastre blocco_tmp = new clBloccoPiastre();
            if(true)
            {
                string pt_txt;
                pt_txt = "";
                double dist;
                int numero, cnt;
                foreach (clPiastra p in scarpa.bloccoP.piastre)
                {
                    if (p.disegna == 1)
                    {
                        // Plates tagged "angolare-" are skipped when blocco_tmp.angolare is 1;
                        // blocco_tmp is a new instance here.
                        if (p.tag.StartsWith("angolare-") == true && blocco_tmp.angolare == 1)
                        { }
                        else
                        {
                            // The plate's 3D block is erased and then rebuilt by
                            // disegna_piastra_blk, so the insert below references the current
                            // geometry.
                            blk2D = VD.ActiveDocument.Blocks.FindName(p.blk3D);
                            if (blk2D != null)
                                blk2D.Erase();


                            disegna_piastra_blk(p, ref VD);

                            // Each plate is inserted at P0 and then placed by its own matrix.
                            iBlk = blk3D.InsertBlock((object)P0, p.blk3D, 1.0, 1.0, 0.0);

                            iBlk.Invalidate();
                            iBlk.Transformby(p.MatrX);

                            // simmetria holds copy counts in entries 0 to 2 and spacings in
                            // entries 3 to 5 for x, y and z. Copy cnt is moved spacing × (cnt + 1)
                            // after the matrix. For example, a count of 2 with spacing 150 adds
                            // copies at 150 and 300 along x, besides the original.
                            if (p.simmetria[0] > 0 && p.simmetria[3] != 0)
                            {
                                try
                                {
                                    // The count goes through a string so that the double becomes
                                    // an int; any exception in this block silently drops the
                                    // remaining copies for this axis.
                                    numero = clFunctionsGen.func_converti_string_to_int(p.simmetria[0].ToString());

                                    for (cnt = 0; cnt < numero; cnt++)
                                    {
                                        iBlk = blk3D.InsertBlock((object)P0, p.blk3D, 1.0, 1.0, 0.0);
                                        iBlk.Invalidate();
                                        iBlk.Transformby(p.MatrX);
                                        dist = p.simmetria[3] * (cnt + 1);
                                        pt = new double[] { dist, 0, 0 };
                                        iBlk.Move((object)P0, (object)pt);
                                    }
                                }
                                catch { };
                            }
                            // The same repetition along y, using count simmetria[1] and spacing
                            // simmetria[4].
                            if (p.simmetria[1] > 0 && p.simmetria[4] != 0)
                            {
                                try
                                {
                                    numero = clFunctionsGen.func_converti_string_to_int(p.simmetria[1].ToString());

                                    for (cnt = 0; cnt < numero; cnt++)
                                    {
                                        iBlk = blk3D.InsertBlock((object)P0, p.blk3D, 1.0, 1.0, 0.0);
                                        iBlk.Invalidate();
                                        iBlk.Transformby(p.MatrX);
                                        dist = p.simmetria[4] * (cnt + 1);
                                        pt = new double[] { 0, dist, 0 };
                                        iBlk.Move((object)P0, (object)pt);
                                    }
                                }
                                catch { };
                            }
                            // The same repetition along z, using count simmetria[2] and spacing
                            // simmetria[5].
                            if (p.simmetria[2] > 0 && p.simmetria[5] != 0)
                            {
                                try
                                {
                                    numero = clFunctionsGen.func_converti_string_to_int(p.simmetria[2].ToString());

                                    for (cnt = 0; cnt < numero; cnt++)
                                    {
                                        iBlk = blk3D.InsertBlock((object)P0, p.blk3D, 1.0, 1.0, 0.0);
                                        iBlk.Invalidate();
                                        iBlk.Transformby(p.MatrX);
                                        dist = p.simmetria[5] * (cnt + 1);
                                        pt = new double[] { 0, 0, dist };
                                        iBlk.Move((object)P0, (object)pt);
                                    }
                                }
                                catch { };
                            }

                            // pt_txt accumulates one line per plate listing its matrix entries
                            // rounded to 3 decimals and separated by " - ".
                            pt_txt += "piastra " + p.numero.ToString() + " : ";
                            // A plate with no matrix gets a freshly created and initialised one,
                            // so MatrixProperties can be read.
                            if (p.MatrX == null)
                            {
                                p.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectVdMatrix);
                                p.MatrX.Init();
                            }

                            double[] rowvalues = (double[])p.MatrX.MatrixProperties;

                            for (cnt = 0; cnt < rowvalues.Length; cnt++)
                            {
                                pt_txt += Math.Round(rowvalues[cnt], 3).ToString() + " - ";
                            }
                            pt_txt += "\n";
                        }
                    }
                 }

                try
                {
                    // The assembly is inserted into the document's entities; a failure here is
                    // swallowed and leaves only the block definition.
                    iBlk = VD.ActiveDocument.Entities.InsertBlock((object)P0, scarpa.blkname3D, 1.0, 1.0, 0.0);
                    iBlk.Invalidate();
                    iBlk.Transformby(scarpa.MatrX);
                }
                catch
                {

                }
            }//assembla le piastre in 3D

        }

        /// <summary>
        /// Builds the sherpa assembly from two stacked plates: the end-grain plate at z = 0 and the
        /// side-grain plate raised by the end-grain plate's thickness. Both are offset by (-B/2,
        /// -H/2) so that the assembly is centred on the origin in x and y.
        /// </summary>
        public void disegna_sherpa_Blk3D(clSherpa sherpa, ref AxVDPro VD)
        {
            clPiastra piastra = new clPiastra();
            clBloccoPiastre blocco_tmp = new clBloccoPiastre();
            double[] pt;

            pt = new double[3];

            double B, H, S_tot;
            B = sherpa.B;
            H = sherpa.H;
            S_tot = sherpa.S_tot;

            vdBlock blk3D = VD.ActiveDocument.Blocks.FindName(sherpa.blkname3D);
            if (blk3D != null)
                blk3D.Erase();

            blk3D = VD.ActiveDocument.Blocks.Add(sherpa.blkname3D, (object)P0);

            vdBlock blk2D;
            vdInsert iBlk;

            // Missing plates are replaced by new empty instances so that their block names can be
            // read below.
            if(sherpa.piastra_end_grain == null)
                sherpa.piastra_end_grain =  new clPiastra();
            if (sherpa.piastra_side_grain == null)
                sherpa.piastra_side_grain = new clPiastra();
            // Both plates share one try block, so an exception while building the first also skips
            // the second.
            try
            {
                blk2D = VD.ActiveDocument.Blocks.FindName(sherpa.piastra_end_grain.blk3D);
                if (blk2D != null)
                    blk2D.Erase();

                // The lower-left corner of a B by H footprint centred on the origin is where the
                // end-grain plate block is inserted.
                pt = new double[] { -B / 2, -H / 2, 0 };
                disegna_piastra_blk(sherpa.piastra_end_grain, ref VD);
                iBlk = blk3D.InsertBlock((object)pt, sherpa.piastra_end_grain.blk3D, 1.0, 1.0, 0.0);
                iBlk.Invalidate();
                // The same corner is raised by the end-grain plate's thickness s, so the
                // side-grain plate sits on top of it.
                pt = new double[] { -B / 2, -H / 2, sherpa.piastra_end_grain.s };
                blk2D = VD.ActiveDocument.Blocks.FindName(sherpa.piastra_side_grain.blk3D);
                if (blk2D != null)
                    blk2D.Erase();

                disegna_piastra_blk(sherpa.piastra_side_grain, ref VD);
                iBlk = blk3D.InsertBlock((object)pt, sherpa.piastra_side_grain.blk3D, 1.0, 1.0, 0.0);
                iBlk.Invalidate();
            }
            catch
            {

            }

            try
            {
                // The finished assembly is inserted into the document with sherpa.MatrX; errors
                // are ignored.
                iBlk = VD.ActiveDocument.Entities.InsertBlock((object)P0, sherpa.blkname3D, 1.0, 1.0, 0.0);
                iBlk.Invalidate();
                iBlk.Transformby(sherpa.MatrX);
            }
            catch
            {

            }

        }

        /// <summary>
        /// Rebuilds four blocks for one plate: blk3D (an extruded face with holes, pin hole, 3D
        /// welds and side or angle dimensions), blk2D_front (the outline with holes),
        /// blk2D_front_quotata (the same with hole dimensions) and blk2D_sideview (a thickness
        /// rectangle). The outline comes from VertexList or, when that has no area, from the b by h
        /// rectangle; it is optionally extended by a rounded pin tab.
        /// </summary>
        private void disegna_piastra_blk(clPiastra piastra, ref AxVDPro VD)
        {
            clConnettore con = new clConnettore();
            clForatura fe = new clForatura();
            clForo fo = new clForo();

            vdPolyface plFace;
            vdPolyhatch hatch;
            vdPolyline pl, pl2;
            vdCircle cF;
            vdLayer layerArea;
            vdBlock blk3D, blk2D_front, blk2D_front_quotata, blk2D_sideview;
            vdInsert iBlk;
            vdRect rett3d;
            vdDimension DIM3;
            double s, angolo, angolo_saldatura;
            double bulge, fi, fi1, fi2, delta_gradi_curva, dist, dist2, dist_quota;
            int cnt, cnt_max, cnt_for_2;
            
            double threshold_dist = 10;
            int numero_fori_2;

            double[] pt = new double[3], p_pin = new double[3], p1 = new double[3], p2 = new double[3], p3 = new double[3], p4 = new double[3];
            string[] cad;

            // The plate's layer is made current while drawing and is reset to "0" at the end.
            layer_imposta(piastra.layername);

            // Existing blocks with the four names are removed and then re-added empty, so every
            // call starts from blank blocks.
            blk3D = VD.ActiveDocument.Blocks.FindName(piastra.blk3D);
            if (blk3D != null)
                blk3D.Erase();

            VD.ActiveDocument.Blocks.RemoveItem(VD.ActiveDocument.Blocks.FindName(piastra.blk3D));

            blk2D_front = VD.ActiveDocument.Blocks.FindName(piastra.blk2D_name_front); ;
            if (blk2D_front != null)
                VD.ActiveDocument.Blocks.RemoveItem(blk2D_front);

            blk2D_front_quotata = VD.ActiveDocument.Blocks.FindName(piastra.blk2D_name_front_quotata);
            if (blk2D_front_quotata != null)
                VD.ActiveDocument.Blocks.RemoveItem(blk2D_front_quotata);

            blk2D_sideview = VD.ActiveDocument.Blocks.FindName(piastra.blk2D_name_lat);
            if (blk2D_sideview != null)
                VD.ActiveDocument.Blocks.RemoveItem(blk2D_sideview);

            blk2D_front = VD.ActiveDocument.Blocks.Add(piastra.blk2D_name_front, (object)P0);
            blk2D_front_quotata = VD.ActiveDocument.Blocks.Add(piastra.blk2D_name_front_quotata, (object)P0);
            blk2D_sideview = VD.ActiveDocument.Blocks.Add(piastra.blk2D_name_lat, (object)P0);
            blk3D = VD.ActiveDocument.Blocks.Add(piastra.blk3D, (object)P0);

            
            // quotature_desc is a '|'-separated list of tokens. "DimS-name" selects a dimension
            // style, "DistQ-value" sets the dimension offset, and the markers "QF-", "QP-", "QP-A"
            // and "QA-" switch hole, side and angle dimensions on. Because the Contains checks
            // look for a leading '|', a token at the very start of the string is not recognised.
            cad = piastra.quotature_desc.Split('|');

            // When the plate is not drawn from vertices, the vertex list becomes a single origin
            // point, and the zero-area test below then builds the b by h rectangle.
            if (piastra.disegna_da_vertici == 0)
                piastra.VertexList = new double[1, 3];

            // recupero eventuale stile quotatura (personalizzato)
            vdDimstyle DimStyle3D = VD.ActiveDocument.DimStyles[0];

            // Only the text between the first and second '-' is used as the style name, so a name
            // that itself contains '-' is cut short there.
            if (piastra.quotature_desc.Contains("|DimS-"))
            {
                for (cnt = 0; cnt < cad.Length; cnt++)
                {
                    if (cad[cnt].StartsWith("DimS-"))
                    {
                        string[] cb = cad[cnt].Split('-');
                        if (cb.Length < 2)
                            break;

                        string Txt = "";

                        Txt = cb[1];

                        DimStyle3D = VD.ActiveDocument.DimStyles.FindName(Txt);

                        break;
                    }
                }
            }
            // A style name not found in the document falls back to the first dimension style.
            if (DimStyle3D == null)
                DimStyle3D = VD.ActiveDocument.DimStyles[0];


            dist_quota = 50;

            // For example, "|DistQ-80" sets an offset of 80; a result of 0 or below resets it to
            // 50.
            if (piastra.quotature_desc.Contains("|DistQ-"))
            {
                for (cnt = 0; cnt < cad.Length; cnt++)
                {
                    if (cad[cnt].StartsWith("DistQ-"))
                    {
                        string[] cb = cad[cnt].Split('-');
                        if (cb.Length < 2)
                            break;

                        string Txt = "";

                        Txt = cb[1];
                        dist_quota = clFunctionsGen.func_converti_string_to_db(Txt);
                        break;
                    }
                }
                if (dist_quota <= 0)
                    dist_quota = 50;
            }

            // **** sagoma piastra 

            pl = (vdPolyline)blk3D.AddPolyLine((object)piastra.VertexList);

            // A zero-area outline is replaced by a rectangle built by appending corners in turn:
            // for b = 200 and h = 100 the points are (0,0), (200,0), (200,100), (0,100), (0,0).
            // The result is stored back into VertexList.
            if (pl.Area == 0)
            {
                pt[0] = piastra.b;
                pl.AppendVertex((object)pt);
                pt[1] = piastra.h;
                pl.AppendVertex((object)pt);                
                pt[0] = 0;
                pl.AppendVertex((object)pt);                
                pt[1] = 0;
                pl.AppendVertex((object)pt);
                piastra.VertexList = (double[,])pl.VertexList;
            }

            double[,] vertexList = piastra.VertexList;

            double[] pf = new double[2] {0,0};
            double[] bulgeList = new double[] { };
            double[] pp1 = null;
            double[] pp2 = null; 

        //cerca i vertici 
            if (piastra.perno_d0 > 0 && piastra.perno_lato< vertexList.GetLength(0))
            {                
                p1 = (double[])pl.GetVertexAt((short)piastra.perno_lato);

                // The last side closes back to vertex 0.
                if (piastra.perno_lato == piastra.VertexList.GetLength(0)-1)
                    p2 = (double[])pl.GetVertexAt(0);
                else 
                    p2 = (double[])pl.GetVertexAt((short)(piastra.perno_lato+1));

                pp1 = new double[] { p1[0], p1[1] };
                pp2 = new double[] { p2[0], p2[1] };
                angolo = clFunctionsGen.geomAngle(p1, p2);
                pt = clFunctionsGen.geomMidPoint(p1, p2);
                // The 0 × term leaves the long leg equal to perno_dist; the short leg is
                // perno_dist_min plus the pin radius.
                double cat_long_lato = piastra.perno_dist + 0 * (piastra.perno_d0 / 2);
                double cat_corto_lato = piastra.perno_dist_min + piastra.perno_d0 / 2;
                // Without rounding, the centre is kept at least perno_dist_min plus the radius
                // away from the side.
                if(piastra.perno_rounded == 0)
                {
                    if (piastra.perno_dist < cat_corto_lato)
                        piastra.perno_dist = cat_corto_lato;
                }
                
                // pf, the pin centre, lies perno_dist from the side's midpoint along the
                // perpendicular angolo - PI/2.
                pf = clFunctionsGen.geomPolar(pt, angolo - PI / 2, piastra.perno_dist);
                dist2 = clFunctionsGen.geomDistance(pf, p2);

                // Each angle is the sum of two arccosines of leg over distance to a side end. When
                // a leg exceeds that distance the ratio is above 1, Acos returns NaN, and the
                // points built from it are NaN.
                fi = Math.Acos(cat_long_lato/dist2);
                fi += Math.Acos(cat_corto_lato/dist2);

                // pt and p4 lie on a circle of radius cat_corto_lato around pf, turned either way
                // from the perpendicular; with rounding on, they become the ends of the arc around
                // the pin.
                pt = clFunctionsGen.geomPolar(pf, angolo + PI / 2 - fi, cat_corto_lato);

                dist = clFunctionsGen.geomDistance(pf, p1);

                fi = Math.Acos(cat_long_lato / dist) + Math.Acos(cat_corto_lato / dist);

                p4 = clFunctionsGen.geomPolar(pf, angolo + PI / 2 + fi, cat_corto_lato);

                // With perno_rounded equal to 1, p4 and then pt are inserted at positions
                // perno_lato and perno_lato + 1, so the side detours around the pin.
                if (piastra.perno_rounded == 1)
                {
                    pl.InsertVertex(piastra.perno_lato, p4);
                    pl.InsertVertex(piastra.perno_lato + 1, pt);
                }

                // The vertices are captured here, before the closing vertex is appended, and are
                // reused for both front-view polylines.
                vertexList = (double[,])pl.VertexList; //salva in caso non ci siano raccordi

                // The bulge stored at index perno_lato + 1 is tan(sweep / 4) for the
                // counter-clockwise sweep from p4 to pt about pf, with angles normalised to [0,
                // 2π). A sweep of π gives a bulge of 1, which is a half circle.
                if (piastra.perno_rounded != 0)
                {
                    bulgeList = new double[vertexList.GetLength(0)];

                    dist = clFunctionsGen.geomDistance(p4, pt);

                    fi1 = clFunctionsGen.geomAngle(pf,p4);
                    if (fi1 < 0)
                        fi1 = 2 * PI + fi1;
                    
                    fi2 = clFunctionsGen.geomAngle(pf,pt);
                    if (fi2 < 0)
                        fi2 = 2 * PI + fi2;

                    fi = fi2 - fi1;
                    if (fi < 0)
                        fi = 2 * PI + fi;
                    bulge = Math.Tan(fi / 4);
                    bulgeList[piastra.perno_lato+1] = bulge;
                }

            }
            pl.Flag = VdConstPlineFlag.AcOpen;
            if (piastra.perno_rounded != 0)
                pl.BulgeList = bulgeList;

            // The thickness extrudes the outline by the plate thickness, and appending vertex 0
            // closes it.
            pl.Thickness = piastra.s;
            pl.AppendVertex(pl.GetVertexAt(0));
            pl.LayerName = piastra.layername;
            // The extruded outline is erased; vertexList and bulgeList, which are already
            // captured, keep driving the 2D blocks.
            pl.Erase();



            // blocco x vista 2D fronte (con eventuali fori)
            pl2 = (vdPolyline)blk2D_front.AddPolyLine(vertexList);

            if(piastra.perno_rounded != 0)
                pl2.BulgeList = bulgeList;

            pl2.Flag = VdConstPlineFlag.AcOpen;
            pl2.LayerName = piastra.layername;
            pl2.AppendVertex(pl2.GetVertexAt(0));

            // blocco x vista 2D fronte (con eventuali fori quotati)
            pl2 = (vdPolyline)blk2D_front_quotata.AddPolyLine(vertexList);

            if (piastra.perno_rounded != 0)
                pl2.BulgeList = bulgeList;

            pl2.Flag = VdConstPlineFlag.AcOpen;
            pl2.LayerName = piastra.layername;
            pl2.AppendVertex(pl2.GetVertexAt(0));

            // The plate face is a hatch in blk3D. Straight outlines use the vertices directly,
            // while outlines with bulges are sampled with GetSamplePoints(10, 0) so that the arc
            // becomes points.
            hatch = blk3D.AddPolyHatch();
            if (bulgeList.Length == 0)
            {
                hatch.AddPolyPath(0, pl2.VertexList);
            }
            else
            {
                hatch.AddPolyPath(0, pl2.GetSamplePoints(10, 0));
            }
            hatch.LayerName = piastra.layername;
            hatch.Thickness = piastra.s;

            int ga;

            p1 = (double[])pl2.GetVertexAt(0);
            p2 = (double[])pl2.GetVertexAt(1);
            angolo = clFunctionsGen.geomAngle(p1,p2);

            ga = pl2.GetNumVerticies()-1;
            p1 = (double[])pl2.GetVertexAt((short)ga);
            p2 = (double[])pl2.GetVertexAt((short)(ga-1));
            angolo = clFunctionsGen.geomAngle(p1, p2);


            {
                // aggiunta fori
                s = 0;
                // Each hole pattern is processed unless its esiste is 2, and numero_fori is
                // recounted from zero on every call.
                foreach (clForatura ForaturaEle in piastra.Forature)
                {
                    statusbar_VD1_label.Text = "";
                    if (ForaturaEle.esiste == 2)
                    {
                    }
                    else
                    {
                        tsMsgBottom.Text = "";

                        ForaturaEle.numero_fori = 0;

                        numero_fori_2 = 0;
                        cnt_for_2 = -1;
                        // The "|QF-" marker enables a diameter dimension on the first drawable
                        // hole of each pattern.
                        if (piastra.quotature_desc.Contains("|QF-"))
                            cnt_for_2 = 0;

                        cnt_max = ForaturaEle.Fori.Count;
                        foreach (clForo ForoEle in ForaturaEle.Fori)
                        {
                            // The 0 × term means the drawn diameter is always d; gioco does not
                            // shrink it.
                            s = ForoEle.d - 0 * ForaturaEle.gioco;
                            p_pin = new double[] { ForoEle.Pin[0], ForoEle.Pin[1], 0.0 };

                            // A temporary circle in blk3D is used for the inside and intersection
                            // tests below.
                            cF = (vdCircle)blk3D.AddCircle(p_pin, s / 2);

                            // A hole whose centre falls outside the front outline sets a status
                            // message and resets dist_status to 0.
                            if (clFunctionsGen.func_Verifica_punto_interno_pl(p_pin, pl2, ref VD1) == false)//fori esterni
                            {
                                statusbar_VD1_label.Text = "alcuni fori sono esterni alla piastra!"; //
                                piastra.dist_status = 0;
                            }
                            else if (VD.Utility.IntersectWith((vdFigure)cF, (vdFigure)pl2, VdConstInters.AcExtendNone, 0) == null)
                            {
                                // Only holes that do not cross the outline are counted and drawn;
                                // a hole cutting the edge is neither counted nor added to the 2D
                                // views.
                                ForaturaEle.numero_fori += 1;

                                // With disegna_fori equal to 1, the hole also becomes a hatch hole
                                // path, so it is cut out of the 3D face.
                                if (piastra.disegna_fori == 1)
                                    hatch.AddPolyPath(16, cF.GetSamplePoints(16, 0));

                                cF.Erase();

                                if (piastra.disegna_fori > 0)
                                {
                                    cF.LayerName = piastra.layername;

                                    cF = (vdCircle)blk2D_front.AddCircle(p_pin, s / 2); 
                                }

                                if (piastra.disegna_fori > 0)
                                {
                                    cF = (vdCircle)blk2D_front_quotata.AddCircle(p_pin, s / 2);
                                    cF.LayerName = piastra.layername;

                                    // The diameter dimension runs across the hole along 45°, from
                                    // 225° to 45° on its rim.
                                    if (numero_fori_2 == 0 && cnt_for_2 >= 0)
                                    {
                                        p1 = clFunctionsGen.geomPolar(p_pin, PI / 4, ForoEle.d / 2);
                                        p2 = clFunctionsGen.geomPolar(p_pin, PI + PI / 4, ForoEle.d / 2);

                                        DIM3 = blk2D_front_quotata.AddDimDiameter(p2, p1);
                                        DIM3.LayerName = Layer_quote;
                                        DIM3.StyleName = DimStyle3D.StyleName;

                                    }
                                }

                                // numero_fori_2 grows after each drawn hole, so only the first one
                                // in a pattern is given a diameter dimension.
                                numero_fori_2++;
                            }
                        }
                    }

                }
                //fori perni
                {
                    // The pin hole is drawn only when perno_d0 is positive; without a valid side
                    // pf is still (0, 0).
                    if (piastra.perno_d0 > 0)
                    {
                        // As with the holes, the pin circle is cut from the hatch only when
                        // disegna_fori is 1; otherwise it stays in blk3D as a circle.
                        cF = (vdCircle)blk3D.AddCircle(pf, piastra.perno_d0 / 2);
                        cF.LayerName = piastra.layername;
                        if (piastra.disegna_fori == 1)
                        {
                            hatch.AddPolyPath(16, cF.GetSamplePoints(16, 0));
                            cF.Erase();
                        }

                        cF = (vdCircle)blk2D_front.AddCircle(pf, piastra.perno_d0 / 2);
                        cF.LayerName = piastra.layername;

                        cF = (vdCircle)blk2D_front_quotata.AddCircle(pf, piastra.perno_d0 / 2);
                        cF.LayerName = piastra.layername;

                        clFunctionDisegna.disegna_quota_diametro(ref blk2D_front_quotata, pf, piastra.perno_d0, 0, 5 * PI / 6, 1 * PI, DimStyle3D.TextHeight, "", "");

                        // When the pin side is known, a dimension measures from the centre to the
                        // side's line, found by intersecting that line with a perpendicular
                        // through pf.
                        if (pp1 != null && pp2 != null)
                        {
                            fi = clFunctionsGen.geomAngle(pp1, pp2);

                            pt =  clFunctionsGen.geomPolar(pf, fi + PI/2, 100);
                            pt = clFunctionsGen.geomInters(0, pp1, pp2, pf, pt);

                            if(pt != null)
                            {
                                DIM3 = blk2D_front_quotata.AddDimAligned(pf, pt, clFunctionsGen.geomPolar(pf, fi, 2 * piastra.perno_d0));
                                DIM3.LayerName = Layer_quote;
                                DIM3.StyleName = DimStyle3D.StyleName;
                            }

                            pt = clFunctionsGen.geomPolar(pf, 1 * PI / 4, piastra.perno_d0 / 2);
                        }
                        else
                        {
                            // Without a pin side, two dimensions give the centre's distance to the
                            // x axis (through (pf.x, 0)) and to the y axis (through (0, pf.y)).
                            pt = new double[] { pf[0], 0 };
                            p2 = new double[] { pt[0] + 20, pt[1] };
                            DIM3 = blk2D_front_quotata.AddDimAligned(pf, pt, p2);
                            DIM3.LayerName = Layer_quote;
                            DIM3.StyleName = DimStyle3D.StyleName;

                            pt = new double[] { 0, pf[1] };
                            p2 = new double[] { pt[0], pt[1] + 20 };
                            DIM3 = blk2D_front_quotata.AddDimAligned(pf, pt, p2);
                            DIM3.LayerName = Layer_quote;
                            DIM3.StyleName = DimStyle3D.StyleName;
                        }
                    }
                }
                // saldtaure
                {
                    // Each weld is regenerated by disegna_saldatura and its 2D block is inserted
                    // into the front view; failures are ignored weld by weld.
                    if (piastra.disegna_saldatura_2D == true)
                    {

                        for (cnt = 0; cnt < piastra.Saldature.Count; cnt++)
                        {
                            clSaldatura ClSalde = piastra.Saldature[cnt];

                            // The 2D call passes VD1 as its second control, while the 3D call
                            // below passes VD for both.
                            disegna_saldatura(ref ClSalde, false, false, false, true, false, true, ref VD, ref VD1);

                            try
                            {
                                double[] dims = (double[])blk2D_front.GetBoundingBox();

                                iBlk = blk2D_front.InsertBlock((object)P0, ClSalde.blkname_2D, 1.0, 1.0, 0.0);

                                iBlk.Invalidate();
                            }
                            catch { };
                        }
                    }
                    // 3D weld blocks go into blk3D and are placed by the weld's matrix when it has
                    // one.
                    if (piastra.disegna_saldatura_3D == true)
                    {

                        for (cnt = 0; cnt < piastra.Saldature.Count; cnt++)
                        {
                            clSaldatura ClSalde = piastra.Saldature[cnt];

                            disegna_saldatura(ref ClSalde, false, false, false, false, true, true, ref VD, ref VD);

                            try
                            {
                                iBlk = blk3D.InsertBlock((object)P0, ClSalde.blkname_3D, 1.0, 1.0, 0.0);
                                if (ClSalde.MatrX != null)
                                    iBlk.Transformby(ClSalde.MatrX);

                                iBlk.Invalidate();


                            }
                            catch { };
                        }
                    }
                }
                {
                    // The side view is an s by h rectangle at P0 with a line across the thickness
                    // at each vertex height strictly between 0 and h. For example, a vertex at y =
                    // 40 with h = 100 adds a line from (0, 40) to (s, 40).
                    rett3d = blk2D_sideview.AddRect((object)P0, piastra.s, piastra.h);
                    p1[0] = 0;
                    p2[0] = piastra.s;
                    for (cnt = 0; cnt < piastra.VertexList.GetLength(0); cnt++)
                    {

                        p1[1] = piastra.VertexList[cnt, 1];
                        if (p1[1] > piastra.h)
                            rett3d.Height = piastra.h;

                        if (p1[1] > 0 && p1[1] < piastra.h)
                        {
                            p2[1] = p1[1];
                            blk2D_sideview.AddLine((object)p1, (object)p2);
                        }
                    }
                }

                //-- quote lati
                {
                    // Side dimensions are placed in blk3D, offset dist_quota perpendicular to each
                    // side; "|QP-A" flips es to -1 so the dimensions move to the other side.
                    if ( piastra.quotature_desc.Contains("|QP-"))
                    {
                        int es;
                        es = 1;

                        if (piastra.quotature_desc.Contains("|QP-A") == true)
                            es = -1;

                        cnt_max = pl2.GetNumVerticies();
                        p1 = (double[])pl2.GetVertexAt(0);

                        for (cnt = 0; cnt < cnt_max; cnt++)
                        {
                            p2 = (double[])pl2.GetVertexAt((short)cnt);
                            // The first pass measures the closing side from the last vertex to
                            // vertex 0. Because the outline repeats vertex 0 at its end, that side
                            // has zero length and is skipped.
                            if (cnt == 0)
                            {
                                p1 = (double[])pl2.GetVertexAt((short)(cnt_max - 1));
                                p2 = (double[])pl2.GetVertexAt(0);
                            }

                            dist = clFunctionsGen.geomDistance(p1, p2);
                            // Sides shorter than 10 units are not dimensioned, but p1 still
                            // advances so that the next side starts at the correct vertex.
                            if (dist < threshold_dist)
                            {
                                p1 = (double[])pl2.GetVertexAt((short)cnt);
                                continue;
                            }

                            delta_gradi_curva = clFunctionsGen.geomAngle(p1, p2) + es * PI / 2;
                            pt = clFunctionsGen.geomPolar(p1, delta_gradi_curva, dist_quota);

                            DIM3 = blk3D.AddDimAligned(p1, p2, pt);
                            DIM3.LayerName = Layer_quote;
                            DIM3.StyleName = DimStyle3D.StyleName;

                            p1 = (double[])pl2.GetVertexAt((short)cnt);

                        }
                    }
                    // Angle dimensions at each inner vertex need at least three vertices; for the
                    // last vertex the next neighbour wraps to vertex 0.
                    if (piastra.quotature_desc.Contains("|QA-") && pl2.GetNumVerticies() > 2)
                    {
                        cnt_max = pl2.GetNumVerticies();

                        for (cnt = 1; cnt < cnt_max; cnt++)
                        {
                            p1 = (double[])pl2.GetVertexAt((short)(cnt - 1));
                            p2 = (double[])pl2.GetVertexAt((short)cnt);
                            p3 = (double[])pl2.GetVertexAt(0);
                            if (cnt < cnt_max - 1)
                                p3 = (double[])pl2.GetVertexAt((short)(cnt + 1));

                            dist = clFunctionsGen.geomDistance(p1, p2);
                            if (dist < threshold_dist)
                            {
                                continue;
                            }

                            dist = clFunctionsGen.geomDistance(p3, p2);
                            if (dist < threshold_dist)
                            {
                                continue;
                            }

                            angolo_saldatura = clFunctionsGen.geomAngle(p2, p1) - clFunctionsGen.geomAngle(p2, p3);
                            // Angles within about 2.9° of a multiple of 90° (|sin| or |cos| below
                            // 0.05) are skipped, so right angles and straight runs get no angle
                            // dimension.
                            if (Math.Abs(Math.Cos(angolo_saldatura)) < 0.05 || Math.Abs(Math.Sin(angolo_saldatura)) < 0.05)
                            {
                                continue;
                            }

                            pt = clFunctionsGen.geomMidPoint(p1, p3);

                            DIM3 = blk3D.AddDimAngular(p2, p1, p3, pt);
                            DIM3.LayerName = Layer_quote;
                            DIM3.StyleName = DimStyle3D.StyleName;

                        }
                    }
                }
                // fine quote lati

                // fill come lavorazione

                    hatch.FillColor.StringValue = piastra.colorstring;                    
                    // The fill colour comes from colorstring, but the layer's pen colour replaces
                    // it whenever the plate layer exists.
                    hatch.Thickness = piastra.s;

                    layerArea = VD.ActiveDocument.Layers.FindName(piastra.layername);
                    if (layerArea != null)
                        hatch.FillColor.StringValue = layerArea.PenColor.StringValue;

                    hatch.FillMode = VdConstFill.AcFillWithColor;

                    try
                    {
                        // The hatch is converted into a polyface that is added to blk3D as the
                        // solid face. A plate not coloured by layer takes colorstring; any
                        // exception here is ignored.
                        plFace = (vdPolyface)hatch.GetPolyFace(0);
                        if (plFace != null)
                        {
                            plFace.LayerName = piastra.layername;
                            blk3D.AddItem((vdFigure)plFace);
                        }

                        if (piastra.colorbylayer == false)
                            plFace.PenColor.StringValue = piastra.colorstring;
                    }
                    catch (Exception e)
                    {
                    };

                    // The hatch itself is erased once its polyface has been taken.
                    hatch.Erase();

                // The current layer goes back to "0", the counterpart of the layer_imposta call at
                // the start.
                layer_imposta("0");
            }           
            

        }
       

#endregion


    }
}
