/*
 * Builds VectorDraw drawings for a timber beam joined to a concrete member by a top plate in
 * tension, plus two simpler beam diagrams that go into the active document. The table method takes
 * the beam, plate, connectors, concrete member and anchor block from a clUnione and draws them
 * into a named block. It adds leaders, chained dimensions and a separately dimensioned plate
 * detail, then stacks connector and anchor tables to the right and frames the result. Temporary
 * helper blocks are inserted into the main block, exploded and erased. The two int-returning
 * methods build a block through other routines, insert it at the origin, explode it, zoom to
 * extents and redraw, returning 1 on success and 0 otherwise.
 */
using AxVDProLib5;
using System;
using VDProLib5;
namespace ixraVel
{
    partial class clFunctionDisegna
    {
		/// <summary>
		/// Returns the drawn block. The block is empty when a required part is missing or num4
		/// stays negative. Null comes back when the dimensioned plate helper returns null or any
		/// exception is thrown. num2 is a fixed scale of 1, num3 a fixed label height of 30 and
		/// num12 a fixed 100-unit gap. Htext sizes only the title.
		/// </summary>
		public static vdBlock disegna_blk_tabella_piastra_estradosso(ref clUnione unione, int ntrave_portata, string blkname, int direzione, int disposizione, bool btesti, double Htext, bool bquota, bool bdescrizioni, string descrizioni, ref AxVDPro VD, string DimStyleName)
		{
			try
			{
				double[] array;
				double[] point;
				double[] array2;
				double[] array3;
				double[] array6 = new double[3];
				double[] point2 = new double[3];
				double[] array4 = new double[3];
				double[] point3 = new double[3];
				if (blkname == "")
				{
					blkname = "blk_TabPsup_tmp";
				}
				// Any block with this name is removed first, so each call rebuilds it instead of
				// adding to old entities.
				vdBlock vdBlock2 = VD.ActiveDocument.Blocks.FindName(blkname);
				if (vdBlock2 != null)
				{
					VD.ActiveDocument.Blocks.RemoveItem(vdBlock2);
				}
				// array6 stays (0,0,0). It is the base point of this block and of the temporary
				// detail block made later.
				vdBlock2 = VD.ActiveDocument.Blocks.Add(blkname, array6);
				// A null union gives back the empty block rather than null.
				if (unione == null)
				{
					return vdBlock2;
				}
				double num2 = 1.0;
				double num3 = 30.0;
				if (Htext == 0.0)
				{
					Htext = 30.0;
				}
				double dB2 = frmMain.Progetto.settings.dxf_text_H1_sec;

				// DimDist is not a local, so a default written here stays in place after this
				// call. All dimension offsets below are multiples of it.
				if (DimDist <= 0.0)
				{
					DimDist = 50.0;
				}


				// Fallback order is the requested style, then DimStyle3's style, then the
				// document's first style. The second lookup makes dimStyle match the name that was
				// chosen.
				vdDimstyle dimStyle = VD.ActiveDocument.DimStyles.FindName(DimStyleName);
				if (dimStyle == null && DimStyle3 != null)
				{
					DimStyleName = DimStyle3.StyleName;
				}
				if (dimStyle == null && DimStyle3 == null)
				{
					DimStyleName = VD.ActiveDocument.DimStyles[0].StyleName;
				}
				dimStyle = VD.ActiveDocument.DimStyles.FindName(DimStyleName);


				// The beam, the "tag-psup" plate and the "tag-conn_estrad" connector are required.
				// If any is missing, the block comes back empty.
				clTrave clTrave = clFunctionsGen.func_Find_trave_legno("", ntrave_portata, ref unione.travi);
				if (clTrave == null)
				{
					return vdBlock2;
				}
				clPiastra clPiastra = clFunctionsGen.func_find_piastra("tag-psup", 0, ref unione.piastre);
				if (clPiastra == null)
				{
					return vdBlock2;
				}
				clConnettore clConnettore = clFunctionsGen.func_find_connettore("tag-conn_estrad", 0, ref unione.bulloni);
				if (clConnettore == null)
				{
					return vdBlock2;
				}
				// The second connector is optional. A placeholder with esiste 0 makes every later
				// esiste == 1 test skip it.
				clConnettore clConnettore2 = clFunctionsGen.func_find_connettore("tag-conn_estrad2", 0, ref unione.bulloni);
				if (clConnettore2 == null)
				{
					clConnettore2 = new clConnettore();
					clConnettore2.esiste = 0;
				}
				// Only the first concrete member is used. With none, a placeholder with esiste 0
				// stands in.
				clAstaCA clAstaCA = new clAstaCA();
				clAstaCA.esiste = 0;
				if (unione.asteCA.Count > 0)
				{
					clAstaCA = unione.asteCA[0];
				}
				clTrave clTrave2 = new clTrave();
				clTrave2.esiste = 0;
				clBloccoAncoraggio clBloccoAncoraggio = clFunctionsGen.func_Find_bloccoAncoraggio("", 2, ref unione.BlocchiAncoraggio);
				if (clBloccoAncoraggio == null)
				{
					clBloccoAncoraggio = new clBloccoAncoraggio();
					clBloccoAncoraggio.esiste = 0;
				}
				// Connector and anchor-rod drawings are produced here, before any entity is added
				// to the block.
				disegna_blk_connettore_2D(ref clConnettore, true, ref VD);
				if (clConnettore2.esiste == 1)
				{
					disegna_blk_connettore_2D(ref clConnettore2, true, ref VD);
				}
				if (clBloccoAncoraggio.esiste == 1)
				{
					disegna_tirafondo_blk2D(clBloccoAncoraggio.tirafondo, ref VD, true, true);
				}
				// num4 selects the layout. It is 1 when both the concrete member and the anchor
				// block exist, and 0 when clTrave2 and the second connector exist and 1 was not
				// chosen. Otherwise it stays -1 and the empty block is returned.
				int num4 = -1;
				if (clAstaCA.esiste * clBloccoAncoraggio.esiste == 1)
				{
					num4 = 1;
				}
				if (clTrave2.esiste * clConnettore2.esiste == 1 && num4 < 1)
				{
					num4 = 0;
				}
				if (num4 < 0)
				{
					return vdBlock2;
				}
				double num5 = 0.0;
				double num6 = 0.0;
				double num7 = 0.0;
				double num8 = 0.0;
				double num9 = 0.0;
				double num10 = 0.0;
				double num11 = 0.0;
				double num12 = 100.0;
				// With at least 8 outline vertices, num5, num6, num7 and num8 become coordinate
				// differences between fixed vertex pairs; for example V[0,1] = -60 and V[1,1] = 60
				// give num5 = 120. With fewer vertices they stay 0.
				if (clPiastra.VertexList != null && clPiastra.VertexList.GetLength(0) > 7)
				{
					num5 = clPiastra.VertexList[1, 1] - clPiastra.VertexList[0, 1];
					num6 = clPiastra.VertexList[3, 0] - clPiastra.VertexList[4, 0];
					num7 = clPiastra.VertexList[0, 0] - clPiastra.VertexList[7, 0];
					num8 = clPiastra.VertexList[3, 1] - clPiastra.VertexList[2, 1];
				}
				// num9 is the first connector's maximum transverse footprint. The longitudinal
				// footprint is computed but its result is not kept.
				num9 = clConnettore.foratura.ingombro_max_trasv();
				clConnettore.foratura.ingombro_max_long();
				// num10/num11 come from the anchor block's Y/X footprint. When the second
				// connector exists, its transverse/longitudinal footprint replaces them.
				if (clBloccoAncoraggio.esiste == 1)
				{
					num10 = clBloccoAncoraggio.ingombro_Y(0.0);
					num11 = clBloccoAncoraggio.ingombro_X(0.0);
				}
				if (clConnettore2.esiste == 1)
				{
					num10 = clConnettore2.foratura.ingombro_max_trasv();
					num11 = clConnettore2.foratura.ingombro_max_long();
				}
				// The beam rectangle starts at (|Pin[0]|, Pin[1] - b/2) with width L and height b.
				// Directions 1 and 3 swap the axes and the sizes.
				double num13 = clTrave.L;
				double num14 = clTrave.b;
				double[] point4 = new double[2]
				{
					Math.Abs(clTrave.Pin[0]),
					clTrave.Pin[1] - 0.5 * clTrave.b
				};
				if (direzione == 1 || direzione == 3)
				{
					point4 = new double[2]
					{
						Math.Abs(clTrave.Pin[1]) - 0.5 * clTrave.b,
						clTrave.Pin[0]
					};
					num13 = clTrave.b;
					num14 = clTrave.L;
				}
				vdRect vdRect = vdBlock2.AddRect(point4, num13, num14);
				vdRect.LayerName = clTrave.layername;
				double[] array5 = new double[2];
				double num15 = 0.0;
				double num16 = 0.0;
				// The concrete rectangle is b wide and L high from (Pins[0] - b/2, Pins[1]). A
				// name containing "pilastro" uses height h and centres it vertically on Pins[1].
				if (clAstaCA.esiste == 1)
				{
					num13 = clAstaCA.b;
					num14 = clAstaCA.L;
					array5 = new double[2]
					{
						clAstaCA.Pins[0] - num13 / 2.0,
						clAstaCA.Pins[1]
					};
					if (clAstaCA.nome.Contains("pilastro"))
					{
						num14 = clAstaCA.h;
						array5 = new double[2]
						{
							clAstaCA.Pins[0] - num13 / 2.0,
							clAstaCA.Pins[1] - num14 / 2.0
						};
					}
					// For directions 1 and 3, the beam's origin and sizes are taken, unless the
					// member is a "pilastro". In that case h by b is used, centred on Pins.
					if (direzione == 1 || direzione == 3)
					{
						array5 = new double[2]
						{
							Math.Abs(clTrave.Pin[1]) - 0.5 * clTrave.b,
							clTrave.Pin[0]
						};
						num13 = clTrave.b;
						num14 = clTrave.L;
						if (clAstaCA.nome.Contains("pilastro"))
						{
							num14 = clAstaCA.b;
							num13 = clAstaCA.h;
							array5 = new double[2]
							{
								clAstaCA.Pins[0] - num13 / 2.0,
								clAstaCA.Pins[1] - num14 / 2.0
							};
						}
					}
					// num15/num16 keep the concrete rectangle's final width and height. Later
					// dimensions use array5 + (num15, num16) as its top-right corner.
					num15 = num13;
					num16 = num14;
					vdRect = vdBlock2.AddRect(array5, num13, num14);
					vdRect.LayerName = clAstaCA.layername;
				}
				// The dimensioned plate block is only checked for null, which aborts the whole
				// drawing with null.
				vdBlock vdBlock3 = disegna_piastra_2D_quotata_blk(clPiastra, "", array6, dimStyle.StyleName, DimDist, 1, 1, 0, 1, 0, 0, 0, Layer_quote, ref VD);
				if (vdBlock3 == null)
				{
					return null;
				}
				disegna_piastra_blk(clPiastra, ref VD);
				double[] point5 = new double[2]
				{
					clPiastra.Pins[0],
					clPiastra.Pins[1]
				};
				// The plate is inserted at its Pins, rotated by -90 degrees. A plate-local offset
				// (x, y) therefore lands at (Pins[0] + y, Pins[1] - x), which explains the swapped
				// PGv indices below.
				vdInsert vdInsert = vdBlock2.InsertBlock(point5, clPiastra.blk2D_name_front, 1.0, 1.0, -(PI / 2.0));
				vdInsert.Invalidate();
				// num17 is the first leader's x. It defaults to half of num5 + num8 and is
				// replaced by the first drilling's PGv[1] when a drilling exists.
				double num17 = num5 / 2.0 + num8 / 2.0;
				if (clPiastra.Forature.Count > 0)
				{
					num17 = clPiastra.Forature[0].PGv[1];
				}
				double[] point6 = new double[2]
				{
					num17 + 5.0,
					point5[1] + 5.0
				};
				point3 = new double[2]
				{
					point6[0] + 50.0,
					point6[1] + num6 / 2.0 + 100.0 + 2.0 * num3
				};
				vdLine vdLine = vdBlock2.AddLine(point6, point3);
				vdLine.LayerName = Layer_linee_costruzione;
				point6 = new double[2]
				{
					point3[0] + 20.0,
					point3[1]
				};
				vdLine = vdBlock2.AddLine(point6, point3);
				vdLine.LayerName = Layer_linee_costruzione;
				double hText = num3;
				point6 = new double[2]
				{
					point6[0] + 10.0,
					point6[1]
				};
				string text = clConnettore.nome + " (" + clConnettore.numero + ")";
				vdText vdText = vdBlock2.AddText(text, point6, hText);
				vdText.LayerName = Layer_testi;
				// Each following text line sits 1.5*num3 lower, which is 45 units with the fixed
				// 30 height.
				point6 = new double[2]
				{
					point6[0],
					point6[1] - 1.5 * num3
				};
				text = "n. " + clConnettore.numero_elementi + " " + clConnettore.descrizione;
				vdText = vdBlock2.AddText(text, point6, hText);
				vdText.LayerName = Layer_testi;
				// The second leader starts at the second drilling's centre, mapped through the -90
				// degree rotation. It ends 100 below the concrete rectangle's origin.
				double num18 = point5[0];
				double num19 = point5[1];
				if (clPiastra.Forature.Count > 1)
				{
					num18 = point5[0] + clPiastra.Forature[1].PGv[1];
					num19 = point5[1] - clPiastra.Forature[1].PGv[0];
				}
				point2 = new double[2]
				{
					num18 + 5.0,
					num19 - 5.0
				};
				array4 = new double[2]
				{
					point2[0] + 50.0,
					array5[1] - 100.0
				};
				vdLine = vdBlock2.AddLine(point2, array4);
				vdLine.LayerName = Layer_linee_costruzione;
				point2 = new double[2]
				{
					array4[0] + 20.0,
					array4[1]
				};
				vdLine = vdBlock2.AddLine(point2, array4);
				vdLine.LayerName = Layer_linee_costruzione;
				// The anchor rod's name is written first, and the second connector's name replaces
				// it when both exist.
				text = "";
				if (clBloccoAncoraggio.esiste == 1)
				{
					text = clBloccoAncoraggio.tirafondo.nome + " (" + clBloccoAncoraggio.numero + ")";
				}
				if (clConnettore2.esiste == 1)
				{
					text = clConnettore2.nome + " (" + clConnettore2.numero + ")";
				}
				point2 = new double[2]
				{
					point2[0] + 10.0,
					point2[1]
				};
				vdText = vdBlock2.AddText(text, point2, num3);
				vdText.LayerName = Layer_testi;
				point2 = new double[2]
				{
					point2[0],
					point2[1] - 1.5 * num3
				};
				text = "";
				if (clBloccoAncoraggio.esiste == 1)
				{
					text = "n. " + clBloccoAncoraggio.tirafondo.numero_elementi + " " + clBloccoAncoraggio.tirafondo.designazione;
				}
				if (clConnettore2.esiste == 1)
				{
					text = "n. " + clConnettore2.numero_elementi + " " + clConnettore2.descrizione;
				}
				vdText = vdBlock2.AddText(text, point2, num3);
				vdText.LayerName = Layer_testi;
				// num20 is the height of the plate edge that the top dimensions measure from.
				// Example: if the concrete top num21 is 400, DimDist 50 and num20 330, the gap of
				// 70 is under 100, so num20 becomes 400.
				double num20 = point5[1] + num7 / 2.0;
				if (clPiastra.VertexList != null && clPiastra.VertexList.GetLength(0) > 7)
				{
					num20 = point5[1] - clPiastra.VertexList[7, 0];
				}
				double num21 = array5[1] + num16;
				double num22 = num21 - num20;
				if (num22 < 2.0 * DimDist)
				{
					num20 = num21;
				}
				// Horizontal dimension from the concrete rectangle's left edge to plate vertex 0.
				// Both ends are set to height num20, and the dimension line sits DimDist above.
				point4 = new double[2]
				{
					array5[0],
					array5[1] + num16
				};
				point3 = new double[2]
				{
					point5[0] + clPiastra.VertexList[0, 1],
					num20
				};
				point4[1] = point3[1];
				point2 = new double[2]
				{
					point4[0],
					num20 + DimDist
				};
				vdDimension vdDimension = vdBlock2.AddDimAligned(point4, point3, point2);
				vdDimension.StyleName = dimStyle.StyleName;
				vdDimension.LayerName = Layer_quote;
				vdDimension.dimText = Math.Round(vdDimension.DimLength).ToString();
				// The same kind of dimension from the concrete rectangle's right edge to plate
				// vertex 1.
				point4 = new double[2]
				{
					array5[0] + num15,
					array5[1] + num16
				};
				point3 = new double[2]
				{
					point5[0] + clPiastra.VertexList[1, 1],
					num20
				};
				point4[1] = point3[1];
				point2 = new double[2]
				{
					point4[0],
					num20 + DimDist
				};
				vdDimension = vdBlock2.AddDimAligned(point4, point3, point2);
				vdDimension.StyleName = dimStyle.StyleName;
				vdDimension.LayerName = Layer_quote;
				vdDimension.dimText = Math.Round(vdDimension.DimLength).ToString();
				double[] point7 = new double[2]
				{
					point5[0],
					point5[1]
				};
				if (clPiastra.Forature.Count > 1)
				{
					point7 = new double[2]
					{
						point5[0] + clPiastra.Forature[1].PGv[1],
						point5[1] - clPiastra.Forature[1].PGv[0]
					};
				}
				// array2 and array3 get two-element arrays here. The later bounding-box code
				// writes into them by index, so they must exist first.
				array3 = new double[2]
				{
					point7[0],
					point7[1] - num11 / 2.0 - 50.0
				};
				array2 = new double[2]
				{
					point7[0],
					num20
				};
				// Only when the second drilling has holes: an axis is drawn through its first
				// hole, and both edges of the concrete rectangle are dimensioned to it.
				if (clPiastra.Forature.Count > 1)
				{
					double num23 = clPiastra.Forature[1].d;
					if (clPiastra.Forature[1].Fori.Count > 0)
					{
						// The axis starts one hole diameter d past the hole, in y, and runs num11
						// + 2*d along y.
						point7 = new double[2]
						{
							point5[0] + clPiastra.Forature[1].Fori[0].Pin[1],
							point5[1] + clPiastra.Forature[1].Fori[0].Pin[0] - num23
						};
						array3 = new double[2]
						{
							point7[0],
							point7[1] + num11 + 2.0 * num23
						};
						disegna_linea_asse(point7, array3, Layer_linee_costruzione, 0.0, 0.0, 0, ref vdBlock2, ref VD);
						point4 = new double[2]
						{
							array5[0],
							array5[1] + num16
						};
						point3 = new double[2]
						{
							point7[0],
							num20
						};
						// point2[1] still holds num20 + DimDist, so the dimension line starts at
						// num20 + 2*DimDist. If the concrete top is below that height + 100, the
						// line moves to DimDist above the concrete top instead.
						point2 = new double[2]
						{
							point4[0],
							point2[1] + DimDist
						};
						if (array5[1] + num16 < point2[1] + 100.0)
						{
							point2[1] = array5[1] + num16 + DimDist;
						}
						vdDimension = vdBlock2.AddDimRotated(point4, point3, point2, 0.0 * PI / 2.0);
						vdDimension.StyleName = dimStyle.StyleName;
						vdDimension.LayerName = Layer_quote;
						vdDimension.dimText = Math.Round(vdDimension.DimLength).ToString();
						// A positive num10 moves the axis by num10 in x and draws it again. The
						// right-edge dimension then measures to this shifted axis.
						if (num10 > 0.0)
						{
							point7[0] += num10;
							array3[0] = point7[0];
							disegna_linea_asse(point7, array3, Layer_linee_costruzione, 0.0, 0.0, 0, ref vdBlock2, ref VD);
						}
						point4 = new double[2]
						{
							array5[0] + num15,
							array5[1] + num16
						};
						point3 = new double[2]
						{
							point7[0],
							num20
						};
						point2 = new double[2]
						{
							point4[0],
							point2[1]
						};
						vdDimension = vdBlock2.AddDimRotated(point4, point3, point2, 0.0 * PI / 2.0);
						vdDimension.StyleName = dimStyle.StyleName;
						vdDimension.LayerName = Layer_quote;
						vdDimension.dimText = Math.Round(vdDimension.DimLength).ToString();
					}
				}
				// The plate detail is drawn in its own block at scale num2 around the plate's
				// local origin, then placed to the right of the main drawing.
				if (clPiastra.esiste == 1)
				{
					vdBlock vdBlock4 = VD.ActiveDocument.Blocks.Add("blkTabPiastraSup", array6);
					try
					{
						num17 = 0.0;
						// Both coordinates are 0, so the front view is inserted unrotated at the
						// local origin.
						num21 = 0.0 * clPiastra.Pins[1] * num2;
						point6 = new double[2]
						{
							num17,
							num21
						};
						vdInsert = vdBlock4.InsertBlock(point6, clPiastra.blk2D_name_front, num2, num2);
						vdInsert.LayerName = clPiastra.layername;
						vdInsert.Invalidate();
						// The bounding box is read as [xmin, ymin, xmax, ymax]. Overall width is
						// dimensioned 3*DimDist below and height 3*DimDist to the left.
						array = (vdInsert.GetBoundingBox() as double[]);
						point4 = new double[2]
						{
							array[0],
							array[1]
						};
						point3 = new double[2]
						{
							array[2],
							array[1]
						};
						point2 = new double[2]
						{
							array[2],
							array[3]
						};

						//quote.
						point = new double[2]
						{
							point4[0],
							point4[1]-3*DimDist
						};
						vdDimension= vdBlock4.AddDimAligned(point4, point3, point);
						vdDimension.StyleName = dimStyle.StyleName;
						vdDimension.LayerName = Layer_quote;
						vdDimension.dimText = Math.Round(vdDimension.DimLength).ToString();

						point = new double[2]
						{
							point4[0]-3*DimDist,
							point4[1]
						};
						vdDimension = vdBlock4.AddDimAligned(point4, new double[2]
						{
							point4[0],
							point2[1]
						},point);
						vdDimension.StyleName = dimStyle.StyleName;
						vdDimension.LayerName = Layer_quote;
						vdDimension.dimText = Math.Round(vdDimension.DimLength).ToString();


						// array7 holds each dimension line position below. The hole block reads
						// Forature[0] and Forature[1] directly. With fewer than two drillings, the
						// exception goes to the catch below, and the rest of this detail is
						// skipped without being placed.
						double[] array7 = new double[2];

						//foratura
						if (clPiastra.Forature[0].Fori.Count > 0 && clPiastra.Forature[1].Fori.Count > 0)
						{
							// The terms multiplied by 0.0 drop out. The hole is at
							// (Forature[0].Pin[0] + hole x, hole y) times num2.
							clForo clForo = clPiastra.Forature[0].Fori[0];
							point4 = new double[2]
							{
								(0.0 * array[0]+(clPiastra.Forature[0].Pin[0]+clForo.Pin[0])*num2),
								0.0 * array[1]+((0.0 * clPiastra.Forature[0].Pin[1]+clForo.Pin[1])*num2)
							};
							point6 = new double[2]
							{
								point4[0],
								point4[1]
							};
							// Points at 45 and 225 degrees, at distance d/2, are diametrically
							// opposite, so the diameter dimension spans exactly d.
							point3 = clFunctionsGen.geomPolar(point6, PI / 4.0, clPiastra.Forature[0].d  * num2/ 2.0);
							point = clFunctionsGen.geomPolar(point6, 5.0 * PI / 4.0, clPiastra.Forature[0].d * num2 / 2.0);

							vdDimension = vdBlock4.AddDimDiameter(point3, point);
							vdDimension.StyleName = dimStyle.StyleName;
							vdDimension.LayerName = Layer_quote;
							vdDimension.dimText = Math.Round(vdDimension.DimLength).ToString();

							// The chain begins at y = num5/2. Pass i dimensions up to hole y +
							// i*dist_a1. Example: num5 = 120, hole y = 100, dist_a1 = 80 and two
							// rows give 60 to 100 and 100 to 180. A closing dimension then reaches
							// num8 + num5/2.
							point4 = new double[2]
							{
								point6[0],
								num2*num5/2
							};
							point3 = point4;
							for (int i = 0; i < clConnettore.foratura.numero_file_trasv; i++)
							{
								point4 = new double[2]
								{
									point6[0],
									point6[1] +i* num2*clConnettore.dist_a1
								};
								array7 = new double[2]
								{
									-num2 * num6 / 2.0-DimDist,
									point3[1]
								};
								vdDimension = vdBlock4.AddDimAligned(point3, point4, array7);
								vdDimension.StyleName = dimStyle.StyleName;
								vdDimension.LayerName = Layer_quote;
								point3 = new double[2]
								{
									point4[0],
									point4[1]
								};
							}

							point4 = new double[2]
							{
								point6[0],
								num2*num8+ num2 * num5 / 2
							};
							vdDimension = vdBlock4.AddDimAligned(point3, point4, array7);
							vdDimension.StyleName = dimStyle.StyleName;
							vdDimension.LayerName = Layer_quote;


							// Along the top edge, the edge at -num6/2 is dimensioned to the first
							// column at -num9/2, with the line DimDist above.
							point4 = new double[2]
							{
								-num2 * num6 / 2.0,
								point4[1]
							};
							point3 = new double[2]
							{
								-num2 * num9 / 2.0,
								point4[1]
							};
							array7 = new double[2]
							{
								point4[0],
								point3[1]+DimDist
							};
							vdDimension = vdBlock4.AddDimAligned(point3, point4, array7);
							vdDimension.StyleName = dimStyle.StyleName;
							vdDimension.LayerName = Layer_quote;

							//file longitudinali fori su trave
							for (int i = 0; i < clConnettore.foratura.numero_file_long-1; i++)
							{
								// Each of the numero_file_long - 1 passes adds a dist_a2 step in
								// x. With 3 rows, two steps sit between the edge dimension and the
								// closing one to num6/2.
								point4 = new double[2]
								{
									point3[0]+num2*clConnettore.dist_a2,
									point4[1]
								};
								array7 = new double[2]
								{
									point4[0],
									point3[1]+DimDist
								};
								vdDimension = vdBlock4.AddDimAligned(point3, point4, array7);
								vdDimension.StyleName = dimStyle.StyleName;
								vdDimension.LayerName = Layer_quote;
								point3 = new double[2]
								{
									point4[0],
									point4[1]
								};
							}

							point4 = new double[2]
							{
								num2*num6/2,
								point4[1]
							};
							vdDimension = vdBlock4.AddDimAligned(point3, point4, array7);
							vdDimension.StyleName = dimStyle.StyleName;
							vdDimension.LayerName = Layer_quote;


							// Full width from -num6/2 to num6/2, placed 2*DimDist above the top
							// edge.
							double[] point8 = new double[2]
							{
								-num2 * num6 / 2.0,
								num2 * num8 + num2 * num5 / 2
							};
							double[] point9 = new double[2]
							{
								num2 * num6 / 2.0,
								num2 * num8 + num2 * num5 / 2
							};
							array7 = new double[2]
							{
								point4[0],
								point4[1]+2*DimDist

							};
							vdDimension = vdBlock4.AddDimAligned(point8, point9, array7);
							vdDimension.StyleName = dimStyle.StyleName;
							vdDimension.LayerName = Layer_quote;

							// Vertical dimension of num8 alone, from y = num5/2 to the top edge.
							// It is pushed right past the wider of num7/2 and num6/2.
							point8 = new double[2]
							{
								point9[0],
								point9[1]-num2*num8
							};
							array7 = new double[2]
							{
								num2*Math.Max(num7/2,num6/2)+2*DimDist,
								point8[1]
							};
							vdDimension = vdBlock4.AddDimAligned(point8, point9, array7);
							vdDimension.StyleName = dimStyle.StyleName;
							vdDimension.LayerName = Layer_quote;

							//piastra
							//foratura
							clForo clForo2 = clPiastra.Forature[1].Fori[0];
							// The second drilling's first hole. Unlike the first hole, both of its
							// drilling's Pin coordinates are added.
							point4 = new double[2]
							{
								(0.0 * array[0]+(clPiastra.Forature[1].Pin[0]+clForo2.Pin[0])*num2),
								0.0 * array[1]+((clPiastra.Forature[1].Pin[1]+clForo2.Pin[1])*num2)
							};
							point6 = new double[2]
							{
								point4[0],
								point4[1]
							};
							// The diameter for the second drilling is drawn with the second
							// drilling's diameter d.
							point3 = clFunctionsGen.geomPolar(point6, PI / 4.0, clPiastra.Forature[1].d * num2/ 2.0);
							point = clFunctionsGen.geomPolar(point6, 5.0 * PI / 4.0, clPiastra.Forature[1].d*num2 / 2.0);


							vdDimension = vdBlock4.AddDimDiameter(point3, point);
							vdDimension.StyleName = dimStyle.StyleName;
							vdDimension.LayerName = Layer_quote;
							vdDimension.dimText = Math.Round(vdDimension.DimLength).ToString();

							//quote
							point8 = new double[2]
							{
								num2 * num7 / 2.0,
								-num2 * num5 / 2.0
							};
							// On the right side at x = num7/2, the full span -num5/2 to num5/2
							// goes at 2*DimDist. The row chain goes at DimDist, starting with the
							// bottom edge to -num10/2.
							point9 = new double[2]
							{
								num2 * num7 / 2.0,
								num2 * num5 / 2.0
							};
							array7 = new double[2]
							{
								point8[0]+2*DimDist,
								point8[1]
							};
							vdDimension = vdBlock4.AddDimAligned(point8, point9, array7);
							vdDimension.StyleName = dimStyle.StyleName;
							vdDimension.LayerName = Layer_quote;
							point4 = new double[2]
							{
								point8[0],
								-num2*num10/2
							};
							array7 = new double[2]
							{
								point8[0]+DimDist,
								point8[1]
							};
							vdDimension = vdBlock4.AddDimAligned(point8, point4, array7);
							vdDimension.StyleName = dimStyle.StyleName;
							vdDimension.LayerName = Layer_quote;
							//file trasversali piastra sup
							double distAssi = clPiastra.Forature[1].passo_trasv;
							// Row spacing comes from the second drilling's passo_trasv. In mode 0
							// it comes from the second connector's dist_a2.
							if (num4 == 0)
							{
								distAssi = clConnettore2.dist_a2;
							}
							// numero_file_trasv - 1 steps upward, then a closing dimension to the
							// top corner point9. With a single row, only the closing dimension is
							// added.
							for (int i = 0; i < clPiastra.Forature[1].numero_file_trasv-1; i++)
							{
								point3 = new double[2]
								{
									point4[0],
									point4[1]+num2*distAssi
								};
								array7 = new double[2]
								{
									point4[0]+DimDist,
									point3[1]
								};
								vdDimension = vdBlock4.AddDimAligned(point3, point4, array7);
								vdDimension.StyleName = dimStyle.StyleName;
								vdDimension.LayerName = Layer_quote;

								point4 = new double[2]
								{
									point3[0],
									point3[1]
								};
							}
							vdDimension = vdBlock4.AddDimAligned(point9, point4, array7);
							vdDimension.StyleName = dimStyle.StyleName;
							vdDimension.LayerName = Layer_quote;

							// Bottom edge: left corner to the first column at -num11/2, with the
							// line DimDist below.
							point8 = new double[2]
							{
								-num2 * num7 / 2.0,
								-num2 * num5 / 2.0
							};
							point9 = new double[2]
							{
								num2 * num7 / 2.0,
								-num2 * num5 / 2.0
							};
							array7 = new double[2]
							{
								point8[0],
								point8[1]-DimDist
							};
							point4 = new double[2]
							{
								-num2*num11/2,
								point8[1]
							};
							vdDimension = vdBlock4.AddDimAligned(point8, point4, array7);
							vdDimension.StyleName = dimStyle.StyleName;
							vdDimension.LayerName = Layer_quote;
							
							//file longitudinali
							distAssi = clPiastra.Forature[1].passo_long;
							// Column spacing is passo_long, or the second connector's dist_a1 in
							// mode 0. So in mode 0 the second connector's dist_a2/dist_a1 act as
							// transverse/longitudinal steps.
							if(num4==0)
							{
								distAssi = clConnettore2.dist_a1;
							}
							// numero_file_long - 1 steps in x, then a closing dimension to the
							// right corner at num7/2.
							for (int i = 0; i < clPiastra.Forature[1].numero_file_long - 1; i++)
							{
								point3 = new double[2]
								{
									point4[0]+num2*distAssi,
									point4[1]
								};
								array7 = new double[2]
								{
									point4[0],
									point8[1]-DimDist
								};
								vdDimension = vdBlock4.AddDimAligned(point3, point4, array7);
								vdDimension.StyleName = dimStyle.StyleName;
								vdDimension.LayerName = Layer_quote;

								point4 = new double[2]
								{
									point3[0],
									point3[1]
								};
							}
							vdDimension = vdBlock4.AddDimAligned(point9, point4, array7);
							vdDimension.StyleName = dimStyle.StyleName;
							vdDimension.LayerName = Layer_quote;
							num17 = 0.0;
						}
						
						
						// Labels start 1.5*num3 below the detail's lowest point and step down
						// 1.5*num3 per line.
						array = vdBlock4.GetBoundingBox() as double[];
						point4[0] = array[0]+0.0*num12;
						point4[1] = array[1] - 1.5 * num3;
						point7 = new double[2]
						{
							point4[0],
							point4[1]
						};
						text = "piastra di estradosso";
						vdText = vdBlock4.AddText(text, point7, num3);
						vdText.LayerName = Layer_testi;
						point7[1] -= 1.5 * num3;
						text = clPiastra.acciaio.classi[clPiastra.acciaio.classe];
						text = "  spessore s = " + clPiastra.s + " mm";
						vdText = vdBlock4.AddText(text, point7, num3);
						vdText.LayerName = Layer_testi;
						point7[1] -= 1.5 * num3;
						text = clPiastra.acciaio.classi[clPiastra.acciaio.classe];
						text = "   acciaio " + text;
						vdText = vdBlock4.AddText(text, point7, num3);
						vdText.LayerName = Layer_testi;
						// The detail is placed so its left edge is num12 right of the main drawing
						// and its base is level with it. Example: main xmax 900 and detail xmin
						// -200 give x = 1200.
						array = (vdBlock2.GetBoundingBox() as double[]);
						array2[0] = array[0];
						array2[1] = array[1];
						array3[0] = array[2];
						array3[1] = array[3];
						array = (vdBlock4.GetBoundingBox() as double[]);
						point7 = new double[2]
						{
							array3[0] + num2 * num12 - array[0],
							array2[1] - 0.0 * array[1]
						};
						vdInsert = vdBlock2.InsertBlock(point7, vdBlock4.Name, 1.0, 1.0);
						// After insertion, the detail is exploded into the main block and its
						// temporary definition is erased.
						vdInsert.Explode(Destroy: false);
						vdInsert.Invalidate();
						vdBlock4.Erase();
					}
					catch (Exception)
					{
					}
				}
				// Tables are stacked to the right of everything drawn so far. point starts at that
				// drawing's top-right corner and then tracks the bottom of the last table placed.
				vdBlock vdBlock5 = disegna_tabella_connettori("", null, clConnettore, 0, ref VD, "Connettore trave portata");
				array = (vdBlock2.GetBoundingBox() as double[]);
				point = new double[2]
				{
					array[2],
					array[3]
				};
				if (vdBlock5 != null)
				{
					array2[0] = array[0];
					array2[1] = array[1];
					array3[0] = array[2];
					array3[1] = array[3];
					array = (vdBlock5.GetBoundingBox() as double[]);
					// The first table's top is aligned with the drawing's top. Example: top 500
					// and table box y from -300 to 0 put it at y 500, and point[1] becomes 200.
					point7 = new double[2]
					{
						array3[0] + num2 * num12 - array[0],
						array3[1] - array[3]
					};
					vdInsert = vdBlock2.InsertBlock(point7, vdBlock5.Name, 1.0, 1.0);
					vdInsert.Explode(Destroy: false);
					vdInsert.Invalidate();
					vdBlock5.Erase();
					point[1] = point7[1] + array[1];
				}
				if (clConnettore2.esiste == 1)
				{
					// The second-connector and anchor tables each go num12 below point[1], sharing
					// the same left x.
					vdBlock5 = disegna_tabella_connettori("", null, clConnettore2, 0, ref VD, "Connettore trave portante");
					if (vdBlock5 != null)
					{
						array = (vdBlock5.GetBoundingBox() as double[]);
						point7 = new double[2]
						{
							point[0] + num2 * num12 - array[0],
							point[1] - num12 - array[3]
						};
						vdInsert = vdBlock2.InsertBlock(point7, vdBlock5.Name, 1.0, 1.0);
						vdInsert.Explode(Destroy: false);
						vdInsert.Invalidate();
						vdBlock5.Erase();
						point[1] = point7[1] + array[1];
					}
				}
				if (clBloccoAncoraggio.esiste == 1)
				{
					vdBlock5 = disegna_tabella_ancoraggi("", null, clBloccoAncoraggio, null, null, ref VD, "Ancoraggio lato c.a.");
					if (vdBlock5 != null)
					{
						array = (vdBlock5.GetBoundingBox() as double[]);
						point7 = new double[2]
						{
							point[0] + num2 * num12 - array[0],
							point[1] - num12 - array[3]
						};
						vdInsert = vdBlock2.InsertBlock(point7, vdBlock5.Name, 1.0, 1.0);
						vdInsert.Explode(Destroy: false);
						vdInsert.Invalidate();
						vdBlock5.Erase();
					}
				}
				// The title sits Htext above the current top at x 0.
				array = (vdBlock2.GetBoundingBox() as double[]);
				point7 = new double[2]
				{
					0.0,
					array[3] + Htext
				};
				point6 = point7;
				text = "PIASTRA DI ESTRADOSSO A TRAZIONE PER MOMENTO NEGATIVO";
				vdText = vdBlock2.AddText(text, point6, Htext);
				vdText.LayerName = Layer_testi;
				array = (vdText.GetBoundingBox() as double[]);
				double num24 = array[2] - array[0];
				array = (vdBlock2.GetBoundingBox() as double[]);
				// The width measured above is replaced by a fixed margin of 50. Example: contents
				// spanning x 0 to 1000 get a frame from -50, 1100 wide.
				num24 = 50.0;
				point7 = new double[2]
				{
					array[0] - num24,
					array[1] - num24
				};
				num13 = array[2] - array[0] + 2.0 * num24;
				num14 = array[3] - array[1] + 2.0 * num24;
				vdRect = vdBlock2.AddRect(point7, num13, num14);
				vdRect.LayerName = Layer_linee_costruzione;
				return vdBlock2;
			}
			catch (Exception)
			{
			}
			// Any exception in the body ends up here and returns null.
			return null;
		}

		/// <summary>
		/// Picks the block by carico_solaio_visualizza[0]: 0 draws floor loads on the beam, 1 draws
		/// the beam's stress diagram. Any other value, or a null block, returns 0.
		/// </summary>
		public static int disegna_schema_diagramma_trave(ref clTrave trave, string blkname, int direzione, int disposizione, bool btesti, double Htext, bool bquota, bool bdescrizioni, string descrizioni, bool briquadro, ref AxVDPro VD, string DimStyleName)
		{
			if (trave == null)
			{
				return 0;
			}
			vdBlock vdBlock = null;
			if (trave.carico_solaio_visualizza[0] == 0)
			{
				vdBlock = disegna_blk_trave_carichi_solaio(ref trave, null, blkname, direzione, disposizione, btesti, Htext, bquota, bdescrizioni, descrizioni, briquadro, ref VD, DimStyleName);
			}
			if (trave.carico_solaio_visualizza[0] == 1)
			{
				vdBlock = disegna_blk_sollecitazioni_trave(ref trave, 1.0, "", -1, -1, false, blkname, "", "", false, Htext, "", ref VD);
			}
			if (vdBlock == null)
			{
				return 0;
			}
			_ = vdBlock.GetBoundingBox() as double[];
			double[] point = new double[2];
			vdInsert vdInsert = VD.ActiveDocument.Entities.InsertBlock(point, vdBlock.Name, 1.0, 1.0);
			// The insert is exploded into the document's entities, after which the view is zoomed
			// to extents and redrawn.
			vdInsert.Explode(Destroy: true);
			vdInsert.Invalidate();
			VD_zoom_E(ref VD);
			VD.Redraw();
			return 1;
		}

		/// <summary>
		/// The drawing is cleared before the null check, so a null beam leaves an empty drawing and
		/// returns 0.
		/// </summary>
		public static int disegna_trave_carichi_solaio(ref clTrave trave, clSolaioLegno solaio, string blkname, int direzione, int disposizione, bool btesti, double Htext, bool bquota, bool bdescrizioni, string descrizioni, bool briquadro, ref AxVDPro VD, string DimStyleName)
		{
			clear_VD(ref VD);
			if (trave == null)
			{
				return 0;
			}
			vdBlock vdBlock = disegna_blk_trave_carichi_solaio(ref trave, solaio, blkname, direzione, disposizione, btesti, Htext, bquota, bdescrizioni, descrizioni, briquadro, ref VD, DimStyleName);
			if (vdBlock == null)
			{
				return 0;
			}
			double[] point = new double[2];
			vdInsert vdInsert = VD.ActiveDocument.Entities.InsertBlock(point, vdBlock.Name, 1.0, 1.0);
			vdInsert.Invalidate();
			// The block's contents are exploded into the document, then its definition is erased,
			// leaving only the loose entities.
			vdInsert.Explode(Destroy: false);
			vdBlock.Erase();
			VD_zoom_E(ref VD);
			VD.Redraw();
			return 1;
		}
	}
}
