/*
 * Builds, with the VDPro drawing library, a detail sheet of the joint between two XLam wall panels
 * and a cross-section of an XLam panel whose ends can be cut on a slant. The first method draws
 * three parts, each in its own scratch block: a legend of joint notes, a vertical section of the
 * joint with nail or screw rows and dimensions, and a top view of two panels meeting. Each part is
 * inserted, exploded and stacked by bounding box into one returned block. XLam.giunz_pannelli_opt
 * selects the joint: options 1 and 2 draw one or two board rectangles, option 3 overlaps the
 * panels, and option 4 draws crossed screws. The second method stacks the panel layers upward from
 * the origin and trims each layer to the two end angles.
 */
using System;
namespace ixraVel
{
    partial class clFunctionDisegna
    {
		/// <summary>
		/// Returns the scratch block blktemp that holds the sheet. The panel section and legend go
		/// at the origin and upward, the joint section 200 to the right of them, and the top view
		/// 200 below them. Each insert is exploded, so later GetBoundingBox calls, read as min x,
		/// min y, max x, max y, include its entities.
		/// </summary>
		public static VDProLib5.vdBlock disegna_blk_Xlam_connessione_pannelli(clParete_PlatformFrame parete, string blkname, bool btesti, double Htext, bool bquota, bool bdescrizioni, string descrizioni, ref AxVDProLib5.AxVDPro VD) {

            if (parete == null) return null;

			string mtext;
			double[] mmin = new double[3];
			double vitex;
			
			// Board width vitex falls back from trave_0_h to XLam.tavola_h and then to 200, so the
			// edge distances, board edges and xh derived from it below are positive.
			vitex = parete.trave_0_h;
			if (vitex <= 0) vitex = parete.XLam.tavola_h;
			if (vitex <= 0) vitex = 200;
			
			if ((blkname == "")) {
				blkname = ("blk_sezCT_xlam_tmp_" + parete.numero.ToString());
			}
			
			// Any block already named blkname is removed, so the Add below starts from an empty
			// block on every call.
			VDProLib5.vdBlock blkdim = VD.ActiveDocument.Blocks.FindName(blkname);
			if (blkdim != null) VD.ActiveDocument.Blocks.RemoveItem(blkdim);

			blkdim = VD.ActiveDocument.Blocks.Add(blkname, mmin);
			VDProLib5.vdInsert pinsert;
			VDProLib5.vdLine pline;
			VDProLib5.vdPolyline pvdpolyline;
			VDProLib5.vdRect prett;
			VDProLib5.vdText ptxt;
			VDProLib5.vdDimension pdim;
			
			VDProLib5.vdCircle pcircle;
			double[] p1 = new double[3];
			double[] p2 = new double[3];
			double[] p0 = new double[3];
			double[] q0;
			double[] q1;
			int i;
			double tH;
			clXLAM xlam;
			int nelem;
			double xL;
			double xh;
			double ex;
			VDProLib5.vdBlock blk;
			VDProLib5.vdBlock blk3;
			VDProLib5.vdBlock blkTop;

			double dw;
			VDProLib5.vdBlock blktopPannelli;

			double y1 = 0;
			double y2 = 0;
			double h;
			double temph;
			double dim1 = 0;
			double distai;

			double altricald = 0;
			double[,] vertici;
			double[] boundbox;

			double dx = 0;
			double angolovite = 0;
			int temp2;
			xlam = parete.XLam;
			i = 0;
			
			// Htext of zero defaults to 30. It sets the legend text height and the 1.5·Htext
			// spacing between legend lines.
			if ((Htext == 0)
						) {
				Htext = 30;
			}
			
			altricald = 0;
			// altricald is the total panel thickness from spessore(). The top view places the
			// panels between −altricald/2 and +altricald/2 about the x axis.
			altricald =  altricald+xlam.spessore();
			
			dim1 = 30;
			
			blk = VD.ActiveDocument.Blocks.Add("blktemp", mmin);
			blk3 = VD.ActiveDocument.Blocks.Add("blktemp3", mmin);
			blkTop = VD.ActiveDocument.Blocks.Add("blktempTop", mmin);
			
			blktopPannelli = VD.ActiveDocument.Blocks.FindName("blkTopPannelli");
			if (blktopPannelli != null) {
				blktopPannelli.Erase();
			}
			
			blktopPannelli = VD.ActiveDocument.Blocks.Add("blkTopPannelli", mmin);

			// tH becomes y1, the board height used in the legend text and in the top-view board
			// rectangles.
			tH = parete.XLam.tavola0_s_set(parete.montante_unico_b);
			y1 = tH;
			
			// The 2D nail symbol is built before the lookup below, so chiodo1 can be found by
			// blk2Dname. When chiodo1 is null, every symbol insert is skipped, but the section
			// still draws its circles.
			disegna_blk_connettore_2D(ref parete.chiodo, true, ref VD);
			 
			VDProLib5.vdBlock chiodo1 = VD.ActiveDocument.Blocks.FindName(parete.chiodo.blk2Dname);
			
			mtext = ("blkTopPannelli_" + (parete.numero.ToString() + ("_" + parete.tag)));
            blktopPannelli = disegna_blk_sezione_XLam_x_pannelli(parete.XLam, parete, mtext, 0, -1, "", true, true , "", ref VD);
			// With no panel section to show, blk is returned at this point, before any legend is
			// drawn.
			if (blktopPannelli == null) {
				return blk;
			}
			
			p0 = new double[2];
			// The exploded section sits at the origin. The legend starts one Htext above its top
			// (index 3 of the bounding box).
			pinsert = blk.InsertBlock(p0, blktopPannelli.Name, 1, 1, 0);
			pinsert.Invalidate();
			
			pinsert.Explode(false);
			
			boundbox = (double[])(blk.GetBoundingBox());
			q0 = new double[2];
			q0[1] = boundbox[3] + Htext;
			
			p2 = new double[] {q0[0] + 100, q0[1]};

			// Joint note text. The edge distance is vitex/4 rounded: vitex 200 gives "50 mm". The
			// option 4 text has no edge distance.
			if ((parete.XLam.giunz_pannelli_opt < 3)) {
				mtext = ("chiodatura verticale tavola/pannello: " + (parete.chiodo.designazione_full + (" passo " + (parete.chiodo.dist_a1.ToString() + (" mm "
										+ (" (dist. dal bordo = " + (System.Math.Round(vitex / 4, 0) + " mm)")))))));
			}
			
			if ((parete.XLam.giunz_pannelli_opt == 3)
						) {
				mtext = ("chiodatura verticale pannelli: " + (parete.chiodo.designazione_full + (" passo " + (parete.chiodo.dist_a1.ToString() + (" mm "
										+ (" (dist. dal bordo = " + (System.Math.Round(vitex / 4, 0) + " mm)")))))));
			}
			
			if ((parete.XLam.giunz_pannelli_opt == 4)
						) {
				mtext = ("chiodatura verticale pannelli con coppie di viti a X tipo " + (parete.chiodo.designazione_full + (" passo " + (parete.chiodo.dist_a1.ToString() + " mm "))));
			}

            ptxt = blk.AddText(mtext, p2, Htext);
			ptxt.LayerName = Layer_testi;
			
			// For options below 3 a second line describes the board. For example, option 2 with
			// vitex 200, tH 40 and legno_classe "Gl24h" gives "n. 2 tavole esterne 200 x 40 mm
			// C24".
			if ((parete.XLam.giunz_pannelli_opt < 3)
						) {
				q0 = new double[] {q0[0], q0[1] + 1.5 * Htext};
				p2 = new double[] {q0[0] + 100, q0[1]};

				if ((parete.XLam.giunz_pannelli_opt == 1)
							) {
					mtext = "1 tavola interna ";
				}
				
				if ((parete.XLam.giunz_pannelli_opt == 2)
							) {
					mtext = "n. 2 tavole esterne ";
				}
				
				mtext = (mtext 
							+ (vitex.ToString() + (" x " + (tH.ToString() + (" mm " + parete.XLam.legno_classe.Replace("Gl", "C").Replace("h", ""))))));

                ptxt = blk.AddText(mtext, p2, Htext);
				ptxt.LayerName = Layer_testi;
			}
			
			if ((parete.XLam.giunz_pannelli_opt == 3)
						) {
				q0 = new double[] {q0[0], q0[1] + 1.5 * Htext};
				p2 = new double[] {q0[0] + 100, q0[1]};

				mtext = ("larghezza sovrapposizione pannelli =  " + (vitex.ToString() + " mm "));

                ptxt = blk.AddText(mtext, p2, Htext);
				ptxt.LayerName = Layer_testi;
			}
	
			// Each legend row is 1.5·Htext above the previous one. These rows start at x 0, while
			// the two notes above start at x 100.
			q0 = new double[] {q0[0], q0[1] + 1.5 * Htext};
			
			mtext = (
                        "Conn. : connessione tra pannelli "
					);

            ptxt = blk.AddText(mtext, q0, Htext);
			ptxt.LayerName = Layer_testi;
			
			q0 = new double[] {q0[0], q0[1] + 1.5 * Htext};

			mtext = (
                        "A : solo architrave"
					);

            ptxt = blk.AddText(mtext, q0, Htext);
			ptxt.LayerName = Layer_testi;
			
			q0 = new double[] {q0[0], q0[1] + 1.5 * Htext};

			mtext = (
                        "S : solo sottofinestra"
					);

            ptxt = blk.AddText(mtext, q0, Htext);
			ptxt.LayerName = Layer_testi;
			
			q0 = new double[] {q0[0], q0[1] + 1.5 * Htext};

			mtext = (
                        "AS : architrave + sottofinestra"
					);

            ptxt = blk.AddText(mtext, q0, Htext);
			ptxt.LayerName = Layer_testi;
			
			q0 = new double[] {q0[0], q0[1] + 1.5 * Htext};

			mtext = (
                        "AR : architrave + sottofinestra riportato (aggiunto)"
					);

			ptxt = blk.AddText(mtext, q0, Htext);
			ptxt.LayerName = Layer_testi;
			
			q0 = new double[] {q0[0], q0[1] + 1.5 * Htext};

			mtext = ("P : pannello intero a tutta altezza"
					);

            ptxt = blk.AddText(mtext, q0, Htext);
			ptxt.LayerName = Layer_testi;
			
			q0 = new double[] {q0[0], q0[1] + 1.5 * Htext};

			mtext = (
                        "I : altra parete, estremità iniziale"
					);

            ptxt = blk.AddText(mtext, q0, Htext);
			ptxt.LayerName = Layer_testi;
			
			q0 = new double[] {q0[0], q0[1] + 1.5 * Htext};

			mtext = (
                        "F : altra parete, estremità finale"
					);

            ptxt = blk.AddText(mtext, q0, Htext);
			ptxt.LayerName = Layer_testi;
			
			// sezioni orizzontali pannelli
			ex = 1000;
			// ex is the height of the joint section. It stays 1000 unless the nail spacing needs
			// more: dist_a1 900 raises it to 1100. xh = 2·nelem·vitex is the width of the
			// two-panel strip: vitex 200 gives 800, with the outer panel edges at ±400.
			nelem = 2;
			xh = 2 * nelem * vitex;
			dw = parete.chiodo.dist_a1;
			
			if ((ex < dw + 200)
						) {
				ex = dw + 200;
			}
			
			// The same cut-line polyline, 100 wider than xh, is moved from the origin to the
			// bottom (y 0) and the top (y ex) of the section, starting 50 left of the left panel
			// edge.
			vertici = get_vertici_pl_linea_di_taglio(xh + 100, 0);
			
			p1 = new double[2];
			p1[0] = -xh / 2 - 50;
			p2 = new double[2];
			p2[0] = p1[0];
			p2[1] = ex;
			
			pvdpolyline = blk3.AddPolyLine(vertici);
			pvdpolyline.LayerName = Layer_linee_costruzione;
			
			pvdpolyline.Move(mmin, p1);
			
			pvdpolyline = blk3.AddPolyLine(vertici);
			pvdpolyline.LayerName = Layer_linee_costruzione;
			
			pvdpolyline.Move(mmin, p2);

			// Board edges at ±vitex/2 are drawn for every option except 4. Pen style 102 goes on
			// the left edge for options 1 and 3, and on the right edge for option 1.
			if ((parete.XLam.giunz_pannelli_opt != 4)) {
				p1 = new double[2];
				p1[0] = -vitex / 2;
				p2 = new double[2];
				p2[0] = -vitex / 2;
				p2[1] = ex;

				pline = blk3.AddLine(p1, p2);
				pline.LayerName = parete.trave.layername;
				if ((parete.XLam.giunz_pannelli_opt == 1
								 || parete.XLam.giunz_pannelli_opt == 3)) {

                    pline.PenStyle = (VDProLib5.VdConstPen)102; 
				}
				
				q0 = new double[2];
				q0[0] = vitex / 2;
				q1 = new double[2];
				q1[0] = vitex / 2;
				q1[1] = ex;

				pline = blk3.AddLine(q0, q1);
				pline.LayerName = parete.trave.layername;

				if ((parete.XLam.giunz_pannelli_opt == 1)) {
                    pline.PenStyle = (VDProLib5.VdConstPen)102;
				}
			}
			
			// The line at x 0 is the seam between the panels. It is left out for option 3 and gets
			// pen style 102 for option 2.
			p1 = new double[2];
			p2 = new double[2];
			p2[0] = p1[0];
			p2[1] = ex;
			
			if ((parete.XLam.giunz_pannelli_opt != 3)) {
				pline = blk3.AddLine(p1, p2);
				pline.LayerName = parete.trave.layername;
	
				if ((parete.XLam.giunz_pannelli_opt == 2)) {
                    pline.PenStyle = (VDProLib5.VdConstPen)102;
				}
				
			}
			
			p1 = new double[2];
			p1[0] = -xh / 2;
			p2 = new double[2];
			p2[0] = p1[0];
			p2[1] = ex;
			
			pline = blk3.AddLine(p1, p2);
			pline.LayerName = parete.trave.layername;
			
			p1 = new double[2];
			p1[0] = xh / 2;
			p2 = new double[2];
			p2[0] = p1[0];
			p2[1] = ex;
			
			pline = blk3.AddLine(p1, p2);
			pline.LayerName = parete.trave.layername;
			
			// quote
			distai = vitex / 4;
			
			// distai is the offset of the nail columns from the seam: vitex/4 normally, vitex/2
			// for option 3. For option 3 the single column is moved to x 0 below, and distai only
			// sets the dimension offset.
			if ((parete.XLam.giunz_pannelli_opt == 3)
						) {
				distai = vitex / 2;
			}
			
			// Rows are spaced dist_a1 apart and centred in ex. For ex 1000 and dist_a1 300:
			// (1000−150)/300 = 2.83, so temp2 is 3. The first row is at (1000−600)/2 = 200, which
			// gives rows at 200, 500 and 800, with 200 left at the top.
			y2 = (ex - 0.5 * parete.chiodo.dist_a1) / parete.chiodo.dist_a1;
			temp2 = (int)System.Math.Floor(y2) + 1;
			
			y2 = (ex - ((temp2 - 1) * parete.chiodo.dist_a1));
			y2 = (0.5 * y2);
			
			p1 = new double[2];
			p1[0] = -distai;
			p1[1] = y2;
			
			if ((parete.XLam.giunz_pannelli_opt == 3)) {
				p1[0] = 0;
			}
			
			angolovite = (parete.chiodo.vite_X_angolo * PI / 180);
			
			// For option 4 the column comes from the screw geometry: p1 x becomes cos(angle)·L/2
			// and p2 x its negative. distai turns negative here, which flips the offsets computed
			// from it below.
			if ((parete.XLam.giunz_pannelli_opt == 4)
						) {
				distai = (-System.Math.Cos(angolovite) 
						* parete.chiodo.L / 2.0);
				p1[0] = -distai;
			}
			
			p2 = new double[2];
			p2[0] = distai;
			p2[1] = y2;
			
			// dx keeps the x of the first column. After the loop it positions the nail symbols in
			// the top view.
			dx = p1[0];
			
			for (i = 0; (i < temp2); i = (i + 1)) {
				
				// Option 4 draws each screw pair as two symbol inserts, d/2 above and below the
				// row, with the second scale factor set to cos of the angle and a rotation of
				// PI/2. The other options draw circles at p1, and also at p2 for options below 3.
				if ((parete.XLam.giunz_pannelli_opt == 4)
							) {
					if ((chiodo1 != null)) {
						
						p0 = new double[2];
						p0[0] = dx;
						p0[1] = p1[1] + parete.chiodo.d / 2.0;
						
						pinsert = blk3.InsertBlock(p0, chiodo1.Name, 1, 
												System.Math.Cos(angolovite), PI / 2);
						pinsert.Invalidate();
						
						p0 = new double[2];
						p0[0] = dx;
						p0[1] = p1[1] - parete.chiodo.d / 2.0;
						
						pinsert = blk3.InsertBlock(p0, chiodo1.Name, 1, 
												System.Math.Cos(angolovite), PI / 2);
						pinsert.Invalidate();
					}
				}
				else {
					pcircle = blk3.AddCircle(p1, parete.chiodo.d);
					pcircle.LayerName = parete.chiodo.layername;
					
					if ((parete.XLam.giunz_pannelli_opt < 3)) {
						pcircle = blk3.AddCircle(p2, parete.chiodo.d);
						pcircle.LayerName = parete.chiodo.layername;
					}
				}
				
				// With integer division this test holds only for i == temp2/2, so dimensions are
				// drawn once, on a middle row: i 1 when temp2 is 3, i 2 when temp2 is 4.
				if ((i <= (temp2 / 2))
							&& (i + 1 > (temp2 / 2))) {
					q0 = new double[2];
					q0[0] = p1[0];
					q0[1] = p1[1] + parete.chiodo.dist_a1;

					q1 = new double[2];
					q1[0] = p1[0] - distai - 50;
					q1[1] = p1[1];

					// This dimension gives the vertical spacing from this row to the next. It sits
					// distai + 50 to the left of the column.
					pdim = blk3.AddDimAligned(p1, q0, q1);
					pdim.LayerName = Layer_quote;
					pdim.StyleName = DimStyle3.StyleName;
					
					if ((parete.XLam.giunz_pannelli_opt != 4)
								) {
						// For options other than 4, the horizontal dimensions sit 0.8·dist_a1
						// below the row: column to column, left column to left board edge, and for
						// options below 3 right column to right board edge.
						h = (p1[1] - 4.0 * parete.chiodo.dist_a1 
									/ 5.0);
						
						q1 = new double[2];
						q1[0] = p1[0];
						q1[1] = h;
						
						pdim = blk3.AddDimAligned(p1, p2, q1);
						pdim.LayerName = Layer_quote;
						pdim.StyleName = DimStyle3.StyleName;
						
						pdim = blk3.AddDimAligned(p1, new double[] {-vitex / 2, p1[1], }
								, q1);
						pdim.LayerName = Layer_quote;
						pdim.StyleName = DimStyle3.StyleName;
						
						if ((parete.XLam.giunz_pannelli_opt < 3)
									) {
							pdim = blk3.AddDimAligned(p2, new double[] {vitex / 2, p1[1], }
									, new double[] {p2[0], q1[1], });
							pdim.LayerName = Layer_quote;
							pdim.StyleName = DimStyle3.StyleName;
						}
					}
				}
				
				// Each row advances both points by dist_a1 using new arrays. p2 takes its y from
				// the updated p1, so both columns stay on the same row.
				p0 = new double[2];
				p0[0] = p1[0];
				p0[1] = p1[1] + parete.chiodo.dist_a1;
				p1 = p0;
				
				p0 = new double[2];
				p0[0] = p2[0];
				p0[1] = p1[1];
				p2 = p0;
			}
			
			boundbox = (double[])(blk3.GetBoundingBox());
			
			// scrittura
			
			if (parete.XLam.giunz_pannelli_opt == 1
					 || parete.XLam.giunz_pannelli_opt == 2) {
				
				// For options 1 and 2 a leader runs from inside the board, 50 below the section
				// top, up and to the left to 100 above the bounding box. It ends in a horizontal
				// tick 50 long, and the label starts 50 further right, lowered by half of its
				// height dim1.
				p1 = new double[2];
				p1[0] = -vitex / 6;
				p1[1] = ex - 50;

				p2 = new double[2];
				p2[0] = p1[0] - 100;
				p2[1] = boundbox[3] + 100;
				
				pline = blk3.AddLine(p1, p2);
				pline.LayerName = Layer_linee_costruzione;
				
				p1 = new double[2];
				p1[0] = p2[0] + 50;
				p1[1] = p2[1];
				
				pline = blk3.AddLine(p1, p2);
				pline.LayerName = Layer_linee_costruzione;
				
				p1 = new double[] {p1[0] + 50, p2[1] - dim1 / 2};
				
				ptxt = blk3.AddText("tavola chiodata", p1, dim1);
				ptxt.LayerName = Layer_testi;
				
			}
			
			// Each "pannello" label is rotated a quarter turn about its own insertion point, just
			// inside an outer panel edge.
			ptxt = blk3.AddText("pannello", new double[] {-xh / 2 + 1.5 * dim1, 50, }, dim1);
			ptxt.LayerName = Layer_testi;
			ptxt.Rotate(new double[] {-xh / 2 + 1.5 * dim1, 50, }, PI / 2);
			ptxt = blk3.AddText("pannello", new double[] {xh / 2 - 0.5 * dim1, 50, }, dim1);
			ptxt.LayerName = Layer_testi;
			ptxt.Rotate(new double[] {xh / 2 - 0.5 * dim1, 50, }, PI / 2);
			
			boundbox = (double[])(blk.GetBoundingBox());
			
			q1 = (double[])(blk3.GetBoundingBox());
			
			// blk3 is placed so that its left edge lands 200 right of blk's right edge, with the
			// bottoms aligned. temph keeps that x so the top view can be placed under the joint
			// section.
			p0 = new double[2];
			p0[0] = boundbox[2] - q1[0] + 200;
			p0[1] = boundbox[1] - q1[1];
			
			pinsert = blk.InsertBlock(p0, blk3.Name, 1, 1, 0);
			pinsert.Invalidate();
			
			pinsert.Explode(false);
			
			temph = p0[0];

			// xL is the length of each panel in the top view: half the strip, plus vitex/2 for
			// option 3.
			xL = xh / 2;
			
			if ((parete.XLam.giunz_pannelli_opt == 3)
						) {
				xL = xL + vitex / 2;
			}
			
			p1 = new double[2];
			
			blktopPannelli.Erase();
			
			// The multi-panel section block is erased and replaced by a single-panel section of
			// length xL and thickness altricald. That section is inserted twice below.
			blktopPannelli = disegna_blk_sezione_XLam_1_pannello(parete.XLam, parete, "blktopTemp", xL, altricald, 1, 0, "", false, false, "", ref VD);
			if (blktopPannelli != null) {
				// The first copy is offset 1 right of the seam and down by half the thickness. The
				// second is turned PI and offset 1 left and up by half the thickness. For option 3
				// the offsets become ∓(vitex/4 − 1), with one more unit vertically.
				p1 = new double[2];
				p1[0] = 1;
				p1[1] = -altricald / 2;

				if ((parete.XLam.giunz_pannelli_opt == 3)
							) {
					p1 = new double[] {-vitex / 4 + 1, p1[1] - 1};
				}
				
				pinsert = blkTop.InsertBlock(p1, blktopPannelli.Name, 1, 1, 0);
				pinsert.Invalidate();
				
				pinsert.Explode(false);
				
				p2 = new double[2];
				p2[0] = -1;
				p2[1] = altricald / 2;

				if ((parete.XLam.giunz_pannelli_opt == 3)
							) {
					p2 = new double[] {vitex / 4 - 1, p2[1] + 1};
				}
				
				pinsert = blkTop.InsertBlock(p2, blktopPannelli.Name, 1, 1, PI);
				pinsert.Invalidate();
				
				pinsert.Explode(false);
				
				// For options below 3 a filled rectangle vitex wide and y1 high marks a board. For
				// option 1 it is centred on the x axis. For option 2 one rectangle starts 1 below
				// the lower face and the other ends 1 above the upper face.
				if ((parete.XLam.giunz_pannelli_opt < 3)
							) {
					p0 = new double[2];
					p0[0] = -vitex / 2;
					p0[1] = -y1 / 2;

					if ((parete.XLam.giunz_pannelli_opt == 2)
								) {
						p0 = new double[] {-vitex / 2, -altricald / 2 - 1};
					}
					
					prett = blkTop.AddRect(p0, vitex, y1);
					prett.LayerName = parete.trave.layername;
					
					prett.FillMode = (VDProLib5.VdConstFill)1;

					if ((parete.XLam.giunz_pannelli_opt == 2)) {

						p0 = new double[2];
						p0[0] = -vitex / 2;
						p0[1] = altricald / 2 - y1 + 1;

						prett = blkTop.AddRect(p0, vitex, y1);
						prett.LayerName = parete.trave.layername;
						
						prett.FillMode = (VDProLib5.VdConstFill)1;

					}
					
				}
			}
			
			if ((chiodo1 != null)) {

                // For options below 4 the top-view symbols reuse dx from the section. The first
                // goes at −dx + 0.5 on the lower face: vitex 200 gives dx −50 and x 50.5. Options
                // below 3 add one at dx − 0.5, and option 2 repeats both on the upper face turned
                // PI. For option 3, dx is 0.
                if (parete.XLam.giunz_pannelli_opt < 4) 
                { 
					p1 = new double[2];
					p1[0] = -dx + 0.5;
					p1[1] = -altricald / 2;
					
					pinsert = blkTop.InsertBlock(p1, chiodo1.Name, 1, 1, 0);
					pinsert.Invalidate();
					
					pinsert.Explode(false);
					
					if ((parete.XLam.giunz_pannelli_opt < 3)
								) {
						p1 = new double[2];
						p1[0] = dx - 0.5;
						p1[1] = -altricald / 2;
						
                        pinsert = blkTop.InsertBlock(p1, chiodo1.Name, 1, 1, 0);
						pinsert.Invalidate();
						
						pinsert.Explode(false);
					}
					
					if ((parete.XLam.giunz_pannelli_opt == 2)
								) {
						p1 = new double[2];
						p1[0] = -dx + 0.5;
						p1[1] = altricald / 2 + 1;
						
						pinsert = blkTop.InsertBlock(p1, chiodo1.Name, 1, 1, PI);
						pinsert.Invalidate();
						
						pinsert.Explode(false);
						
						p1 = new double[]{dx - 0.5, altricald / 2 + 1};
						
						pinsert = blkTop.InsertBlock(p1, chiodo1.Name, 1, 1, PI);
						pinsert.Invalidate();
						
						pinsert.Explode(false);
					}
				}

                // For option 4 the crossed screws start at −dx − 0.5 on both faces, turned by
                // −PI/2 + angle and 3PI/2 − angle. A 200-long line along PI − angle and a 200-long
                // horizontal reference feed the angular dimension. An aligned dimension then spans
                // from the upper screw point to (−0.5, altricald/2), placed 100 above it.
                if ( parete.XLam.giunz_pannelli_opt == 4 ) 
                {
					p1 = new double[]{-dx - 0.5, -altricald / 2};
					pinsert = blkTop.InsertBlock(p1, chiodo1.Name, 1, 1, -0.5 * PI + angolovite);
					pinsert.Invalidate();
					
					pinsert.Explode(false);
					
					p1 = new double[]{-dx - 0.5, altricald / 2};
					
					pinsert = blkTop.InsertBlock(p1, chiodo1.Name, 1, 1, PI + 0.5 * PI - angolovite);
					pinsert.Invalidate();
					
					pinsert.Explode(false);
					
					p2 = (clFunctionsGen.geomPolar(p1, PI - angolovite, 200));
					q0 = (clFunctionsGen.geomPolar(p1, PI, 200));
			
					pline = blkTop.AddLine(p1, p2);
					pline.LayerName = Layer_linee_costruzione;

                    pline.PenStyle = (VDProLib5.VdConstPen)101;

					pdim = blkTop.AddDimAngular(p1, p2, q0, clFunctionsGen.geomMidPoint(p2, q0));
					pdim.LayerName = Layer_quote;
					pdim.StyleName = DimStyle2.StyleName;

					p2 = new double[]{-0.5, altricald / 2};
					q1 = new double[]{p1[0], p1[1] + 100};
					
					pdim = blkTop.AddDimAligned(p1, p2, q1);
					pdim.LayerName = Layer_quote;
					pdim.StyleName = DimStyle3.StyleName;
				}
			}
			
			//sistemo la linea
			boundbox = (double[])(blk.GetBoundingBox());

			q1 = (double[])(blkTop.GetBoundingBox());

			// The top view is placed so that its top ends 200 below blk's bottom, at the same x
			// offset as the joint section.
			p1 = new double[] {temph, boundbox[1] - q1[3] - 200};
			
			pinsert = blk.InsertBlock(p1, blkTop.Name, 1, 1, 0);
			pinsert.Invalidate();
			
			pinsert.Explode(false);
			
			boundbox = (double[])(blk.GetBoundingBox());
			
			// The title sits one Htext above the current top. The border then encloses everything
			// with a 50 margin on each side.
			q0 = new double[]{0, boundbox[3] + Htext};
			
			mtext = ("COMPOSIZIONE PANNELLI PARETE");
			
            ptxt = blk.AddText(mtext, q0, Htext);
			ptxt.LayerName = Layer_testi;
				
			boundbox = (double[])(blk.GetBoundingBox());
			
			//bordo
			
			dx = 50;
			
			p0 = new double[] {boundbox[0] - dx, boundbox[1] - dx};

			prett = blk.AddRect(p0, boundbox[2] - boundbox[0] + 2 * dx, boundbox[3] - boundbox[1] + 2 * dx);
			prett.LayerName = Layer_testi;
			
			// The scratch blocks are erased once their content has been exploded into blk. blk
			// itself is returned, not erased.
			blk3.Erase();
			blktopPannelli.Erase();
			blkTop.Erase();
			
			return blk;
		}
		
		/// <summary>
		/// Draws the layers of an XLam section into the block blkname, with each end cut at its own
		/// angle. L is the straight length, and iProlunga_L scales how far the slanted ends extend
		/// it.
		/// </summary>
		public static VDProLib5.vdBlock disegna_blk_sezione_XLam_smussata(clXLAM xlam, string blkname, double L, int iProlunga_L, double rotazione, double alfa_in, double alfa_fin, string layername, bool btesti, bool bquota, string descrizioni, ref AxVDProLib5.AxVDPro VD)
		{

            if (xlam == null) return null;

			// With no slant at either end the call goes to the plain section routine, and
			// iProlunga_L plays no part.
			if (((alfa_in == 0) 
						&& (alfa_fin == 0))
						) {
				return disegna_blk_sezione_XLam(xlam, blkname, L, rotazione, layername, btesti, bquota, descrizioni, ref VD);
			}
			
			if ((layername == "")) {
                clTrave trave = new clTrave();
				layername = trave.layername;
			}
			
			if ((blkname == "")) {
				blkname = ("blk_sez_xlam_" + xlam.numero.ToString());
			}

			string mtext;
			
            double[] mmin = new double[3];
            VDProLib5.vdBlock blkdim = VD.ActiveDocument.Blocks.FindName(blkname);
			if (blkdim != null) VD.ActiveDocument.Blocks.RemoveItem(blkdim);

			blkdim = VD.ActiveDocument.Blocks.Add(blkname, mmin);
			VDProLib5.vdPolyline pvdpolyline;
			VDProLib5.vdRect prett;
			
			VDProLib5.vdText ptxt;
			double[] p1 = new double[3];
			double[] p = new double[3];
			int i;
			double H;
			double m;
			int pari;
			double width;
			double offsetStrati;
			double alfaInY;
			double alfaInX;
			double alfaFinY;
			double alfaFinX;
			
			double dxIn0;
			double dxIn1;
			double dxFin0;
			double dxFin1;
			double maxIn;
			double minFin;
			double dx;
			double dimtesto;
			int offsettemp;

			double[,] puls;
			
			// Both end angles are clamped to ±alfaMax before any tangent is taken.
			double alfaMax = 1.0471975511965976;
			
			if ((alfa_in > alfaMax))
			{
				alfa_in = alfaMax;
			}
			
			if ((alfa_in < -(alfaMax)))
			{
				alfa_in = -(alfaMax);
			}
			
			if ((alfa_fin > alfaMax))
			{
				alfa_fin = alfaMax;
			}
			
			if ((alfa_fin < -(alfaMax)))
			{
				alfa_fin = -(alfaMax);
			}
			
			width = xlam.spessore();

			// pari selects which layers are drawn as one continuous outline. It is 0 when
			// primo_strato_verticale is 1, otherwise 1.
			pari = 1;
			if ((xlam.primo_strato_verticale == 1))
			{
				pari = 0;
			}
			
			offsetStrati = 0;
			alfaInX = 0;
			if ((alfa_in != 0))
			{
				alfaInX = (iProlunga_L * width * System.Math.Abs(System.Math.Tan(alfa_in)));
			}
			
			alfaFinX = iProlunga_L * width * System.Math.Abs(System.Math.Tan(alfa_fin));

			// L grows by iProlunga_L·width·|tan| for each slanted end. For example, width 100,
			// |tan| 0.5 and iProlunga_L 1 add 50, while iProlunga_L 0 leaves L unchanged.
			L = (L + alfaFinX + alfaInX);

			for (i = 0; i < xlam.strati.Count; i++)
			{
				m = xlam.strati[i];
				// A layer of zero or negative thickness is skipped and does not raise the base of
				// the next layer.
				if ((m > 0))
				{
					H = xlam.tavola_h;
					
					if ((H <= 0))
					{
						H = 200;
					}
					
					// alfaInY and alfaFinY are the bottom and top y of the layer, measured from
					// p1, which stays at the origin.
					alfaInY = p1[1] + offsetStrati;
					
					alfaFinY = alfaInY + m;
					
					dxIn0 = 0;
					dxIn1 = 0;
					// A positive angle insets a layer by (width − y)·tan, which is largest at the
					// bottom face. A negative angle insets it by −y·tan, which is largest at the
					// top face. For width 100 and a layer from 0 to 30: tan 0.5 gives dxIn0 50 and
					// dxIn1 35, and tan −0.5 gives 0 and 15.
					if ((alfa_in > 0))
					{
						dxIn0 = (width - alfaInY) * System.Math.Tan(alfa_in);
					}
					
					if ((alfa_in < 0))
					{
						dxIn0 -= (alfaInY * System.Math.Tan(alfa_in));
					}
					
					if ((alfa_in > 0))
					{
						dxIn1 = (width - alfaFinY) * System.Math.Tan(alfa_in);
					}
					
					if ((alfa_in < 0))
					{
						dxIn1 -= (alfaFinY * System.Math.Tan(alfa_in));
					}
					
					dxFin0 = 0;
					dxFin1 = 0;
					if ((alfa_fin > 0))
					{
						dxFin0 = (width - alfaInY) * System.Math.Tan(alfa_fin);
					}
					
					if ((alfa_fin < 0))
					{
						dxFin0 -= (alfaInY * System.Math.Tan(alfa_fin));
					}
					
					if ((alfa_fin > 0))
					{
						dxFin1 = (width - alfaFinY) * System.Math.Tan(alfa_fin);
					}
					
					if ((alfa_fin < 0))
					{
						dxFin1 -= (alfaFinY * System.Math.Tan(alfa_fin));
					}
					
					// maxIn and minFin bound the stretch where a board is untouched by either
					// slant.
					maxIn = System.Math.Max(dxIn0, dxIn1);
					minFin = L - System.Math.Max(dxFin0, dxFin1);
					
					// Layers matching pari, or the first layer when primo_strato_verticale is 1,
					// become one closed quadrilateral with slanted ends and no fill set.
					if ((clFunctionsGen.func_is_dispari(i) == pari) || ((xlam.primo_strato_verticale == 1) && i==0)) {
						
						p = new double[]{p1[0], p1[1] + offsetStrati};

						puls = new double[4, 2];
						puls[0, 0] = p[0] + dxIn0;
						puls[0, 1] = p[1];
						puls[1, 0] = p[0] + L - dxFin0;
						puls[1, 1] = p[1];
						puls[2, 0] = p[0] + L - dxFin1;
						puls[2, 1] = p[1] + m;
						puls[3, 0] = p[0] + dxIn1;
						puls[3, 1] = p[1] + m;

						pvdpolyline = blkdim.AddPolyLine(puls);
						pvdpolyline.Flag = (VDProLib5.VdConstPlineFlag)1;
						pvdpolyline.LayerName = layername;
					}
					else {
						p = new double[]{p1[0], p1[1] + offsetStrati};

						offsettemp = 0;

						// Boards of length H are laid from x 0. The loop stops when the board
						// length drops below 10, when it reaches L, or after 100 boards. For L 450
						// and H 200: boards 0–200, 200–400 and 400–450, then H = min(50, 0) ends
						// the loop.
						while ((H >= 10))
						{
							offsettemp = offsettemp + 1;
							
							if ((offsettemp 
										> 100)
										) {
								break;
							}
							
							p = new double[]{p[0],p[1]};
							H = System.Math.Min(H, (L - p[0]));
							
							if ((H <= 0))
							{
								break;
							}
							
							// A board entirely inside the untouched stretch is a hatched
							// rectangle. Otherwise its corners are clipped to the slanted ends,
							// using the maximum with the start insets and the minimum with L minus
							// the end insets.
							if ((p[0] >= maxIn) && (p[0] + H <= minFin))
							{
								prett = blkdim.AddRect(p, H, m);
								prett.LayerName = layername;
								prett.FillMode = (VDProLib5.VdConstFill)2;
								prett.hatchScale = 100;
							}
							else {
								puls = new double[4, 2];
								puls[0, 0] = System.Math.Max(dxIn0, p[0]);
								puls[0, 1] = p[1];
								puls[1, 0] = System.Math.Min(L - dxFin0, p[0] + H);
								puls[1, 1] = p[1];
								puls[2, 0] = System.Math.Min(L - dxFin1, p[0] + H);
								puls[2, 1] = p[1] + m;
								puls[3, 0] = System.Math.Max(dxIn1, p[0]);
								puls[3, 1] = p[1] + m;

								pvdpolyline = blkdim.AddPolyLine(puls);
								pvdpolyline.Flag = (VDProLib5.VdConstPlineFlag)1;
								pvdpolyline.LayerName = layername;
								pvdpolyline.FillMode = (VDProLib5.VdConstFill)2;
								pvdpolyline.hatchScale = 100;
							}

                            p[0] += H;
						}
					}
					
					offsetStrati += m;
				}
			}
			
			// The title goes 50 right of the left edge and 100 above the top of the drawn layers,
			// at height 100. The thickness text uses the same point at height 50.
			if ((btesti == true)) {
				dx = 50;
				
				dimtesto = (2 * dx);
				
				double[] bb = (double[])(blkdim.GetBoundingBox());
				
				p1 = new double[]{bb[0] + 50, bb[3] + 100};
				mtext = ("sezione XLam " + (xlam.numero.ToString() + (" - " + xlam.descrizione)));

				ptxt = blkdim.AddText(mtext, p1, dimtesto);
				ptxt.LayerName = Layer_testi;

                mtext = ("spessore " + (xlam.spessore().ToString() + " mm "));

                ptxt = blkdim.AddText(mtext, p1, dx);
				ptxt.LayerName = Layer_testi;
			}
			
			return blkdim;
		}
	}
}
