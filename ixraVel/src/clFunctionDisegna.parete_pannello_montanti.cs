/*
 * Computes and draws the panel layout and the stud (vertical member) positions of a platform-frame
 * wall in a VDPro drawing. The top-level routine resets the wall's stud list and panel outlines.
 * It then clips each row of the wall's panel table against each block returned by ListBlocchi and
 * splits each clipped span into panels no wider than b_max_pannello. Each panel goes to the
 * per-panel routine, which appends its outline polygon to Punti_pannello and its studs to
 * PosMontanti and returns how many studs it counted. Afterwards the stud list is adjusted at log
 * joints and for a last stud overhanging the wall end, and tie-down positions are computed from
 * the final list; the 2D routine separately draws panel outlines, cut around one opening, into the
 * wall's front block.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Management;
using System.DirectoryServices;
using System.Data.OleDb;
using VDProLib5;
using AxVDProLib5;
namespace ixraVel
{
	internal partial class clFunctionDisegna
	{
		/// <summary>
		/// Draws each panel of width b_max_pannello across Lx into the block named by
		/// blk2Dname_front, moved from the origin to Pins, as a rectangle with a diagonal or as a
		/// polyline around the opening; it draws nothing if either the front or the side block is
		/// missing.
		/// </summary>
		public static  void disegna_parete_PF_2D_parz(clParete_PlatformFrame parete,ref AxVDPro VD,  double Lx, double[] Pins,  double hx, bool dettagli_esecutivi,bool b_posiziona_allineamento, clApertura apertura)
		{
			if (parete==null) return;
			clTrave montante = parete.montante;
			clTrave trave = parete.trave;
			int num = 0; double tmp2 = 0;
			vdmatrix mtx = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdMatrix);
			vdBlock blk_front = default(vdBlock);
			vdBlock blk_laterale= default(vdBlock);
			vdBlock blk_down= default(vdBlock);
			vdRect rect1= default(vdRect);
			vdLine line= default(vdLine);
			vdDimension dim = default(vdDimension);
			vdPolyline vdp = default(vdPolyline);
			double[] P1 = new double[3]; double[] P2 = new double[3]; double[] P3 = new double[3]; double[] P4 = new double[3];
			double[] base_pt = new double[3];
			double pannello_Lx = 0; int pw = 0;
			double Lx_x = 0; int nummm = 0;


			blk_front = VD.ActiveDocument.Blocks.FindName(parete.blk2Dname_front);
			if (blk_front == null) return;
			blk_laterale = VD.ActiveDocument.Blocks.FindName(parete.blk2Dname_laterale);
			if (blk_laterale == null) return;

			trave.Pin = new double [0];

			blk_down = VD.ActiveDocument.Blocks.Add("blk_down_" + parete.numero.ToString(), base_pt);

			bool normale = true;
			if (parete.piastra_tiedown.esiste == 1) normale = false;
			if (parete.pannello_doppio == 1) normale = false;

			double AL = 0;


			// Number of full-width panels: Lx 3000 with b_max_pannello 1250 gives floor(2.4) = 2,
			// so the loop below runs pw = 0..2 and draws 0-1250, 1250-2500 and a last partial
			// panel 2500-3000.
			AL = Lx / parete.b_max_pannello;
			AL = Math.Floor(AL);
			nummm = clFunctionsGen.func_converti_string_to_int(AL.ToString());

			num = clFunctionsGen.func_converti_string_to_int((Math.Floor((parete.b_max_pannello) / parete.passo_montanti) + 1).ToString());
			tmp2 = (parete.b_max_pannello - montante.b) / (num - 1);

			if (parete.pannello_opt == 0)
			{
				pw = 0;
				//-- preparo il blocco superiore 
				for (pw = 0; pw < nummm + 1; pw++)
				{
					P1[0] = pw * parete.b_max_pannello;
					P2[0] = (pw + 1) * parete.b_max_pannello;
					P3 = new double[2];
					// The last iteration always ends at Lx; when Lx is an exact multiple of the
					// panel width this panel has zero width and the loop stops, e.g. Lx 2500 gives
					// 2500-2500.
					if (pw == nummm)
					{
						P2[0] = Lx;
						if (P2[0] == P1[0]) break;
					}

					// The panel overlaps the opening horizontally; the four cases below are:
					// starts left and ends inside, starts inside and ends right, lies within the
					// opening's width, and spans the whole opening.
					if (apertura != null && P2[0] > apertura.x && P1[0] < apertura.x + apertura.b)
					{
						if (P1[0] < apertura.x && P2[0] <= (apertura.x + apertura.b))
						{
							// The outline goes up the left edge, across the top, down the right
							// edge to the opening head (capped at hx), left to the opening, down
							// the jamb to the sill, and, if the sill is above the floor, back
							// right and down to the floor before closing at the start.
							vdp = blk_front.AddPolyLine(new double[,] { { P1[0], P1[1] }, { P1[0], hx }, { P2[0], hx } });
							
							P3 = new double[] { P2[0], Math.Min (hx,(apertura.y + apertura.h))  };
							 vdp.AppendVertex(P3);
							P3[0] = apertura.x;
							vdp.AppendVertex(P3);
							P3[1] = P3[1] - apertura.h;
							vdp.AppendVertex(P3);
							if (P3[1] > 0)
							{
								P3[0] = P2[0];
								vdp.AppendVertex(P3);
								P3[1] = 0;
								vdp.AppendVertex(P3);
							}
							P3 = new double[] { P1[0], P1[1] };
							vdp.AppendVertex(P3);
							vdp.Move(base_pt, Pins);
							vdp.LayerName = Layer_pannelli;
						}
						// Mirror of the case above around the opening's right side; when the
						// opening starts above the floor the bottom edge runs to the panel's left
						// edge instead of to the opening's right edge.
						if (P1[0] >= apertura.x && P2[0] > (apertura.x + apertura.b))
						{

							Lx_x = apertura.x + apertura.b - P1[0];
							
							

							vdp = blk_front.AddPolyLine(new double[,] { { P1[0], hx },  { P2[0], hx }, {P2[0],P2[1]} });
							
							
							P3 = new double[] { apertura.x + apertura.b, 0 };
							if (apertura.y > 0) P3[0] = P1[0];
							vdp.AppendVertex(P3);
							P3[1] = apertura.y;
							vdp.AppendVertex(P3);
							P3[0] = apertura.x + apertura.b;
							vdp.AppendVertex(P3);
							P3[1] =Math.Min(hx,P3[1] + apertura.h);
							vdp.AppendVertex(P3);
							if (P3[1] < hx)
							{
								P3[0] = P1[0];
								vdp.AppendVertex(P3);
								P3[1] =hx;
								vdp.AppendVertex(P3);
							}
							vdp.Move(P4, Pins);
							vdp.LayerName = Layer_pannelli;
						}
						// Only the parts below the sill and above the head are drawn, each as a
						// rectangle with a diagonal and each only when its height is positive.
						if (P1[0] >= apertura.x && P2[0] <= apertura.x + apertura.b)
						{
							P3 = new double[] { P1[0], 0 };
							if (apertura.y > 0)
							{
								rect1 = blk_front.AddRect(P3,P2[0]-P1[0],apertura.y);
								rect1.LayerName = Layer_pannelli;
								rect1.Move(base_pt, Pins);
								line = blk_front.AddLine(P3, new double[] { P3[0] + rect1.Width, P3[1] + rect1.Height });
								line.LayerName = Layer_pannelli;
								line.Move(base_pt, Pins);
							}
							
							P3 = new double[] { P1[0], apertura.y + apertura.h };
							if (P3[1] < hx)
							{
								rect1 = blk_front.AddRect(P3, P2[0] - P1[0], hx-P3[1]);
								rect1.LayerName = Layer_pannelli;
								rect1.Move(base_pt, Pins);
								line = blk_front.AddLine(P3, new double[] { P3[0] + rect1.Width, P3[1] + rect1.Height });
								line.LayerName = Layer_pannelli;
								line.Move(base_pt, Pins);
							}
						}
						// The full panel rectangle is drawn with the opening rectangle inside it.
						if (P1[0] < apertura.x && P2[0] > apertura.x + apertura.b)
						{
							P3 = new double[] { P1[0], 0 };
							rect1 = blk_front.AddRect(P3, P2[0] - P1[0], hx);
							rect1.LayerName = Layer_pannelli;
							rect1.Move(base_pt, Pins);
							P3 = new double[] { apertura.x, apertura.y };
							rect1 = blk_front.AddRect(P3, apertura.b, apertura.h);
							rect1.LayerName = Layer_pannelli;
							rect1.Move(base_pt, Pins);
						}
					}
					else
					{
						// No opening in this panel: a full-height rectangle with a diagonal from
						// bottom-left to top-right.
						P3 = new double[] { P1[0], 0 };
						rect1 = blk_front.AddRect(P3, P2[0] - P1[0], hx - P3[1]);
						rect1.LayerName = Layer_pannelli;
						rect1.Move(base_pt, Pins);
						line = blk_front.AddLine(P3, new double[] { P2[0], hx });
						line.LayerName = Layer_pannelli;
						line.Move(base_pt, Pins);
					}
				}
			}

			if (parete.pannello_opt == 0)
			{
				pannello_Lx = parete.b - ((parete.n_pannelli) * parete.b_max_pannello);
			}
			// Overall length dimension of the wall, 200 units below its base, drawn on layer
			// "quote"; the current layer is set back to "0" afterwards.
			P1 = new double[] { 0, 0, 0 };
			P2 = new double[] { parete.b, 0, 0 };
			P3 = new double[] { 0, -200, 0 };
			layer_imposta("quote", ref VD);
			dim = blk_front.AddDimAligned(P1, P2, P3);
			dim.StyleName = DimStyle.StyleName;
			layer_imposta("0", ref VD);
		}
		/// <summary>
		/// Places studs for one panel of width Lx whose lower-left corner is Pins, appending
		/// entries {x, base y, length, rotation, lateral flag, width, ...} to PosMontanti; only
		/// lateral, internal and ridge studs are counted in the return value. last allows a
		/// right-hand end stud, and ordine 0 marks the first panel of a run.
		/// </summary>
		public static int parete_calcola_pannello_montanti_parz_rect(clParete_PlatformFrame parete, ref AxVDPro VD, double Lx, double[] Pins, double hx, clApertura apertura, bool last, int ordine)
		{
			int num_montanti_inseriti = 0;
			if (Lx == 0) return num_montanti_inseriti;
			if (parete == null) return 0;
			clTrave montante = parete.montante;
			clTrave trave = parete.trave;
			vdmatrix mtx = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdMatrix);

			double[] P1 = new double[3]; double[] P2 = new double[3]; double[] P3 = new double[3]; double distance = 0;
			double[] P4 = new double[3]; double[] P5 = new double[3]; double[] P6 = new double[3];
			double tmp1 = 0, tmp2 = 0, delta_z = 0;
			int num = 0, j = 0, nummm = 0;
			double L1 = 0, base_Rz = 0, dist1 = 0;
			double h1tta = 0; double h2tta = 0; double hxT = 0;
			double AL1 = 0;
			double quota_base = 0, b_mont = 0, h_sx = 0, h_dx = 0;
			double inclinazione = 0, inclinazione_secondo = 0;
			double h_mont_sx = 0, h_mont = 0, b_mont_lat = 0, passo = 0, dist_min = 0;
			bool passo_interno = false;

			// Beam section height, taken from h instead of b when the beam is rotated 90 degrees;
			// it is subtracted from the stud lengths below.
			h1tta = parete.trave.b;
			if (parete.trave.Rz == 90) h1tta = parete.trave.h;
			h2tta = parete.htrave0_get();
			hxT = h1tta;

			trave.Pin = new double[0];
			//-----------------------------------
			AL1 = Lx / parete.b_max_pannello;
			AL1 = Math.Floor(AL1);
			nummm = clFunctionsGen.func_converti_string_to_int(AL1.ToString());

			num = parete.numero_montanti_x_pannello;
			// Spacing for a full panel with num studs edge to edge, e.g. b_max_pannello 1250, stud
			// width 60 and 5 studs give (1250-60)/4 = 297.5; with a shared edge stud width
			// (montante_unico_b) the stud width is not subtracted.
			distance = (parete.b_max_pannello - montante.b) / (num - 1);
			if (parete.montante_unico_b > 0)
			{
				distance = (parete.b_max_pannello - 0 * montante.b) / (num - 1);
			}

			dist1 = distance;

			// A narrower panel re-spreads its studs: Lx 800 with spacing 297.5 gives ceil(2.69) =
			// 3 gaps, 4 studs and spacing (800-60)/3 = 246.7.
			if (Lx < parete.b_max_pannello)
			{
				tmp1 = Math.Round(Lx / distance, 1);
				num = (int)Math.Ceiling(Math.Round(Lx / distance, 2));
				num = num + 1;
				dist1 = (Lx - montante.b) / (num - 1);
				if (parete.montante_unico_b > 0)
				{
					dist1 = (Lx - 0 * montante.b) / (num - 1);
				}
			}

			// When the panel is too narrow for one interval, the spacing becomes 10000, so the
			// first internal step passes the right stud and no internal stud is placed.
			if (Lx - montante.b < distance) dist1 = 10000;
			distance = dist1;

			//-- se ho un colmo, calcolo prima il poligono
			List<double[]> Lpt = new List<double[]>();
			quota_base = 0;
			base_Rz = 0;
			b_mont = montante.b;
			h_sx = 0;
			h_dx = 0;
			inclinazione = 0;
			inclinazione_secondo = 0;
			double[] Psx = new double[] { 0, parete.h + parete.scostamenti_z_sup[0] };
			double[] Pdx = new double[] { parete.b, parete.h + parete.scostamenti_z_sup[1] };
			double[] Pcolmo = new double[2];
			// The top edge slopes when there is a ridge that is not a gable, or when the two top
			// offsets differ; with a ridge, inclinazione is the left pitch and
			// inclinazione_secondo the right pitch, measured from the ridge down to the right
			// corner.
			if (parete.colmo_h > 0 && parete.colmo_timpano == 0 || (parete.scostamenti_z_sup[0] != 0 || parete.scostamenti_z_sup[1] != 0))
			{
				if (parete.colmo_h > 0)
				{
					tmp1 = parete.colmo_x;
					tmp2 = parete.scostamenti_z_sup[0] + parete.h + parete.colmo_h;
					Pcolmo = new double[] { tmp1, tmp2 };
					inclinazione = clFunctionsGen.geomAngle(Psx, Pcolmo);
					inclinazione_secondo = 2 * Math.PI - clFunctionsGen.geomAngle(Pcolmo, Pdx);
				}
				else
				{
					inclinazione = clFunctionsGen.geomAngle(Psx, Pdx);
					tmp1 = Pins[0];
				}
			}
			h_sx = parete.scostamenti_z_sup[0];
			tmp2 = 0;
			tmp1 = 0;

			//-- pannello sotto l'apertura
			if (apertura != null)
			{
				// Below the opening: a rectangle Lx by the sill height, and studs whose length is
				// the sill height less both beam heights; none of these studs is counted in the
				// return value.
				if (apertura.y > 0)
				{
					Lpt = clFunctionsGen.func_return_list_punti_rect(new double[] { P1[0] + Pins[0], P1[1] + Pins[1] }, Lx, apertura.y, 0, 0);
					parete.Punti_pannello.Add(Lpt);
					L1 = apertura.y - h2tta - hxT;
					if (L1 > 0)
					{
						P1 = new double[] { Pins[0] + montante.b / 2, h2tta };
						if (parete.montante_unico_b > 0) P1[0] = Pins[0];
						parete.PosMontanti.Add(new double[] { P1[0], P1[1], L1, base_Rz, 0, 0, parete.montante_unico_b, 0, 0 });
						P2 = new double[] { Pins[0] + apertura.b - montante.b / 2, h2tta };
						if (P2[0] >= P1[0] + montante.b)
						{
							if (last) parete.PosMontanti.Add(new double[] { P2[0], P2[1], L1, base_Rz, 0, 0, 0, 0 });
						}
						for (j = 1; j < 100; j++)
						{
							P1[0] = P1[0] + distance;
							if (P1[0] < P2[0])
							{
								parete.PosMontanti.Add(new double[] { P1[0], P1[1], L1, base_Rz, 0, 0, 0, 0 });
							}
						}
					}
				}
				quota_base = apertura.y + apertura.h;
			}

			//-- poligono del pannello
			P2 = new double[] { Pins[0], quota_base };
			P3 = new double[] { Pins[0] + Lx, quota_base };
			h_sx = P2[0] * Math.Tan(inclinazione) + parete.h + parete.scostamenti_z_sup[0];
			h_dx = P3[0] * Math.Tan(inclinazione) + parete.h + parete.scostamenti_z_sup[0];
			if (parete.colmo_timpano == 0 && parete.colmo_h > 0)
			{
				if (P2[0] > parete.colmo_x) h_sx = (parete.b - P2[0]) * Math.Tan(inclinazione_secondo) + parete.h + parete.scostamenti_z_sup[1];
				if (P3[0] > parete.colmo_x) h_dx = (parete.b - P3[0]) * Math.Tan(inclinazione_secondo) + parete.h + parete.scostamenti_z_sup[1];
				// A ridge inside the panel is inserted between top-right and top-left; otherwise
				// P4 keeps y = 0 and the check below leaves it out.
				if (P2[0] < parete.colmo_x && P3[0] > parete.colmo_x) P4 = new double[] { Pcolmo[0], Pcolmo[1] };
			}
			if (parete.colmo_timpano == 1 && parete.colmo_h > 0)
			{
				delta_z = parete.scostamenti_z_sup[1] - parete.scostamenti_z_sup[0];
				h_sx = P2[0] * delta_z / parete.b + parete.h + parete.scostamenti_z_sup[0];
				h_dx = P3[0] * delta_z / parete.b + parete.h + parete.scostamenti_z_sup[0];
			}
			P5 = new double[] { P2[0], h_sx };
			P6 = new double[] { P3[0], h_dx };
			Lpt = new List<double[]>();
			Lpt.Add(P2);
			Lpt.Add(P3);
			Lpt.Add(P6);
			if (P4[1] > 0) Lpt.Add(P4);
			Lpt.Add(P5);
			parete.Punti_pannello.Add(Lpt);

			//-- montanti laterali
			P2 = new double[] { Pins[0], quota_base + h1tta };
			P3 = new double[] { Pins[0] + Lx, quota_base + h1tta };
			// Stud length is the wall height plus the left top offset, minus the base height and
			// both beam heights; on a single slope without a ridge it grows by
			// x·tan(inclinazione), with x measured from the wall origin.
			h_mont_sx = parete.h + parete.scostamenti_z_sup[0] - quota_base - h1tta - h2tta;
			h_mont = h_mont_sx;
			b_mont_lat = montante.b;
			if (parete.montante_lat_b > montante.b) b_mont_lat = parete.montante_lat_b;
			L1 = h_mont;
			P1 = new double[] { Pins[0] + b_mont_lat / 2, h2tta + quota_base };
			b_mont = montante.b;
			// The first panel uses the lateral stud width. Later panels with montante_unico_b
			// instead centre a shared stud of that width on the panel's left edge.
			if (ordine == 0 && b_mont_lat > 0) b_mont = b_mont_lat;
			if (parete.montante_unico_b > 0 && ordine > 0)
			{
				P1[0] = Pins[0];
				b_mont = parete.montante_unico_b;
			}
			if (inclinazione != 0 && parete.colmo_h == 0) L1 = h_mont_sx + P1[0] * Math.Tan(inclinazione);
			if (L1 > 0)
			{
				parete.PosMontanti.Add(new double[] { P1[0], P1[1], L1, base_Rz, 1, b_mont, 0 });
				num_montanti_inseriti++;
			}

			b_mont = montante.b;
			// The right end stud is placed only for the last panel, and only if it does not
			// overlap the left stud.
			if (last && b_mont_lat > 0) b_mont = b_mont_lat;
			P2 = new double[] { Pins[0] + Lx - b_mont / 2, h2tta + quota_base };
			if (inclinazione != 0 && parete.colmo_h == 0) L1 = h_mont_sx + P2[0] * Math.Tan(inclinazione);
			if (P2[0] >= P1[0] + b_mont)
			{
				if (last && L1 > 0)
				{
					parete.PosMontanti.Add(new double[] { P2[0], P2[1], L1, base_Rz, 1, b_mont, 0 });
					num_montanti_inseriti++;
				}
			}

			//-- montanti interni
			tmp1 = 0;
			passo_interno = false;
			// With an internal pitch set and more than three studs per panel, the pitched studs
			// are centred: Lx 1250, stud 60, 5 studs and pitch 400 give a span of 800, which fits
			// within 1130, so the first step is (1250-60-800)/2 = 195 and later steps are 400.
			if (parete.passo_montanti_interni > 0 && parete.numero_montanti_x_pannello > 3)
			{
				tmp1 = (parete.numero_montanti_x_pannello - 3) * parete.passo_montanti_interni;
				if (tmp1 + montante.b < Lx - 2 * montante.b)
				{
					distance = (Lx - montante.b - tmp1) / 2;
					passo_interno = true;
				}
			}
			passo = distance;
			for (j = 1; j < 100; j++)
			{
				P1[0] = P1[0] + passo;
				// The loop stops 5 units, plus half the shared stud width, before the right stud
				// so no internal stud crowds it; it is bounded at 99 steps.
				if (P1[0] >= P2[0] - 5 - parete.montante_unico_b / 2) break;
				L1 = h_mont;
				if (inclinazione != 0 && parete.colmo_h == 0) L1 = h_mont_sx + P1[0] * Math.Tan(inclinazione);
				if (L1 > 0)
				{
					parete.PosMontanti.Add(new double[] { P1[0], P1[1], L1, base_Rz, 0, 0, 0 });
					num_montanti_inseriti++;
					if (passo_interno && j == 1) passo = parete.passo_montanti_interni;
					// In a panel no wider than the maximum, a centred pitch stops once the panel's
					// expected number of internal studs is reached.
					if (Lx <= parete.b_max_pannello && parete.b_max_pannello > 0)
					{
						if (passo_interno && j >= parete.numero_montanti_x_pannello - 2) break;
					}
				}
			}

			//-- montante sotto il colmo
			if (parete.colmo_h > 0 && parete.colmo_x > Pins[0] && parete.colmo_x < Pins[0] + Lx)
			{
				dist_min = parete.b_max_pannello;
				foreach (double[] pos_montante in parete.PosMontanti)
				{
					tmp1 = Math.Abs(parete.colmo_x - pos_montante[0]);
					if (tmp1 < dist_min) dist_min = tmp1;
					if (pos_montante[5] > 0) b_mont = pos_montante[5];
				}
				if (!(dist_min < 2 * b_mont))
				{
					L1 = h_mont_sx + parete.colmo_h;
					parete.PosMontanti.Add(new double[] { parete.colmo_x, P1[1], L1, base_Rz, 0, 0, 0 });
					num_montanti_inseriti++;
				}
			}
			return num_montanti_inseriti;
		}

		//-------------------------------------------------------
		
		public static  void parete_calcola_pannello_montanti(clParete_PlatformFrame parete, ref AxVDPro VD, ref clStruttura_platform_frame struttura_platformframe)
		{
			// Rebuilds PosMontanti and Punti_pannello from scratch for the whole wall. Each call
			// to the per-panel routine appends to both lists, so they must be reset here before
			// the loops.
			if (parete == null) return;

			clTrave montante = parete.montante;
			clTrave trave = parete.trave;
			vdmatrix mtx = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdMatrix);
			clParete_PlatformFrame parete_sopra = null;


			double[] P1 = new double[] { 0.0, 0.0, 0.0 }; double[] P2 = new double[] { 0.0, 0.0, 0.0 }; double[] P3 = new double[] { 0.0, 0.0, 0.0 }; double distance = 0.0;
			int i; int num = 0;
			clApertura apertura = default(clApertura);
			int pw = 0;
			double Lx = 0;
			string msg = "";
			parete.verifica_aperture();
			parete.calcola_caratt_mecc();
			parete.numero_montanti_portanti = 0;

			double Lx_base = 0;
			double LxT = 0;

			int nummm = 0;
			bool last_pannello = true;
			double r = 0;

			apertura = new clApertura();

			parete.PosMontanti = new List<double[]>();

			//--
			var Arr_Punti_farr_posizionati = new List<List<double[]>>();
			parete.Punti_pannello = Arr_Punti_farr_posizionati;
			//--

			//-- verifica presenza paretesup arco
			bool is_parete_sup = false;
			// A leading partial panel that meets the panel grid is only produced when an upper
			// wall with num_archivio_std above 0 is found.
			if (struttura_platformframe != null) parete_sopra = clFunctionsGen.find_pareteSup(ref parete, ref struttura_platformframe);
			if (parete_sopra != null)
			{
				if ((parete_sopra.num_archivio_std > 0)) is_parete_sup = true;
			}

			// Reduces pannello_X0 below b_max_pannello by repeated subtraction, at most 100 times,
			// and writes it back to the wall, e.g. 2700 with 1250 becomes 200.
			if (parete.pannello_X0 >= parete.b_max_pannello)
			{
				for (pw = 0; pw < 100; pw++)
				{
					parete.pannello_X0 = parete.pannello_X0 - parete.b_max_pannello;
					if (parete.pannello_X0 < parete.b_max_pannello) break;
				}
			}
			double Lx_x = parete.pannello_X0;
			double LxT_x = 0;
			// Each block gives [0] its start and [1] its end along the wall; each Arr_Lx row gives
			// [0] its width and [1] its start, and receives its stud count in [4].
			var mc = parete.ListBlocchi(false); double Lapertura = 0, pos_apertura = 0;
			msg = "calcolo montanti:\n";

			try
			{
				if (parete.montante_unico_b > 0) last_pannello = false;
				for (var blc = 0; blc < mc.Count; blc++)
				{
					Lapertura = mc[blc][1];
					pos_apertura = mc[blc][0];
					//-- definisco specchietto pannelli
					for (int ctr = 0; ctr < parete.Arr_Lx.GetUpperBound(0) + 1; ctr++)
					{
						parete.Arr_Lx[ctr, 4] = 0;
						Lx_base = parete.Arr_Lx[ctr, 1];
						Lx = parete.Arr_Lx[ctr, 0];
						LxT = Lx_base + Lx;


						Lx_x = parete.pannello_X0;
						LxT_x = 0;

						// The row overlaps the block, so it is clipped to the block's start and
						// end, e.g. a row 0-4000 against a block 1000-3000 becomes base 1000 and
						// width 2000.
						if (!(Lx_base >= Lapertura) && !(LxT <= pos_apertura))
						{
							if (Lx_base != pos_apertura)
							{
								Lx_base = Math.Max(Lx_base, pos_apertura);
								Lx = LxT - Lx_base;
							}




							if (LxT > Lapertura)
							{
								Lx = Lapertura - Lx_base;
								LxT = Lapertura;
							}


							// Finds the first grid line, pannello_X0 plus a multiple of
							// b_max_pannello, at or after the row start; with more than one block
							// the row end is used instead, and the result is clamped to the wall
							// length and to the row width.
							for (pw = 0; pw < 100; pw++)
							{
								Lx_x = parete.pannello_X0 + (pw * parete.b_max_pannello);
								if (Lx_x >= Lx_base)
								{
									break;
								}
							}
							if (mc.Count > 1)
							{
								Lx_x = LxT;
							}
							Lx_x = Math.Min(parete.b, Lx_x);
							LxT_x = Lx_x - Lx_base;
							LxT_x = Math.Min(LxT_x, Lx);
							// LxT_x is now the width of the leading partial panel; it becomes zero
							// in struttura_PF mode with fewer than two floors, or when there is no
							// qualifying upper wall.
							if (struttura_platformframe != null && clFunctionDisegna.Glob_mode == "struttura_PF")
							{
								if (struttura_platformframe.Piani.Count < 2) LxT_x = 0;
							}

							if (!is_parete_sup)
							{
								LxT_x = 0;
							}

							if (LxT_x > 0)
							{
								if (parete.montante_unico_b == 0 || LxT_x == parete.b) last_pannello = true;
								P2 = new double[] { Lx_base, 0 };
								r = LxT_x;
								parete.Arr_Lx[ctr, 4] = parete.Arr_Lx[ctr, 4] + parete_calcola_pannello_montanti_parz_rect(parete, ref VD, r, P2, 0, null, last_pannello, 0);
								// Widths and positions are divided by 10 for the log, which labels
								// them in cm.
								msg = msg + "     - Lxx = " + Math.Round(r / 10, 1).ToString() + " cm ; Px = " + Math.Round(P2[0] / 10, 1).ToString() + " ; " + Math.Round(P2[1] / 10, 1).ToString() + " [cm] (P1)" + "\n";
								// nummm = 1 shifts the ordine of the following full panels so that
								// none of them is treated as the first.
								nummm = 1;
							}

							//--
							P2 = new double[] { Lx_base + LxT_x, 0 };
							//--
							if (parete.montante_unico_b > 0) last_pannello = false;
							// Full-width panels follow from the end of the leading part. Once the
							// next one would reach the row end, the remainder LxT - P2[0] is
							// placed as the last panel, e.g. start 0, end 3000 and width 1250 give
							// panels at 0 and 1250 and one 500 wide at 2500.
							for (pw = 0; pw < 100; pw++)
							{
								LxT_x = P2[0] + parete.b_max_pannello;
								if (LxT_x >= LxT)
								{
									r = parete.b_max_pannello - LxT_x + LxT;
									if (r <= 0)
									{
										break;
									}
									last_pannello = true;
									parete.Arr_Lx[ctr, 4] = parete.Arr_Lx[ctr, 4] + parete_calcola_pannello_montanti_parz_rect(parete, ref VD, r, P2, 0, null, true, nummm + pw);
									msg = msg + "     - Lxx = " + Math.Round(r / 10, 1).ToString() + " cm ; Px = " + Math.Round(P2[0] / 10, 1).ToString() + " ; " + Math.Round(P2[1] / 10, 1).ToString() + " [cm] (P2)" + "\n";
									break;
								}
								r = parete.b_max_pannello;
								parete.Arr_Lx[ctr, 4] = parete.Arr_Lx[ctr, 4] + parete_calcola_pannello_montanti_parz_rect(parete, ref VD, r, P2, 0, null, last_pannello, nummm + pw);
								msg = msg + "     - Lxx = " + Math.Round(r / 10, 1).ToString() + " cm ; Px = " + Math.Round(P2[0] / 10, 1).ToString() + " ; " + Math.Round(P2[1] / 10, 1).ToString() + " [cm] (P3)" + "\n";
								P2[0] = P2[0] + parete.b_max_pannello;
								// The loop also stops when a full panel ends exactly at the row
								// end.
								if ((LxT == P2[0]) || (LxT_x > P2[0]))
								{
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception err)
			{
				// After an error the user is told, and the studs placed so far are kept.
				MessageBox.Show("Errore in fase di calcolo dei montanti della parete " + parete.numero.ToString() + " : " + "\n" + err.Message, "calcolo montanti", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			//'-- BLOCCO NUOVA FINESTRA
			foreach (clApertura apertura_loop in parete.Aperture)
			{
				// Adds one log line per opening at its x, repeating the last panel width r.
				apertura = apertura_loop;
				P2 = new double[] { apertura.x, 0, 0 };
				msg = msg + "     - Lxx = " + Math.Round(r / 10, 1).ToString() + " cm ; Px = " + Math.Round(P2[0] / 10, 1).ToString() + " ; " + Math.Round(P2[1] / 10, 1).ToString() + " [cm] (P4)" + "\n";
			}
			//-- montanti spigolo

			if (parete.loghouse != null && (parete.loghouse.Maschiature.Count > 0) && (parete.montante_spigolo_esiste != 0) && parete.PosMontanti.Count > 0)
			{
				// For each log joint ([0] centre, [1] width), every stud whose gap to the joint is
				// at most the stud width is moved onto the joint centre and given the joint width.
				// If none matches, a stud of the joint width is added there, with length h_x at
				// that point minus slot 5 of the first stud.
				double tmp1 = parete.PosMontanti[0][5];
				foreach (double[] vcc in parete.loghouse.Maschiature)
				{
					var mxtrovato = true;
					var tmp = vcc[1];
					P1[0] = vcc[0] - tmp / 2;
					P2[0] = vcc[0] + tmp / 2;
					foreach (var mxsist in parete.PosMontanti)
					{
						distance = mxsist[5] > 0 ? mxsist[5] : montante.b;
						P3[0] = mxsist[0] - distance / 2;
						var dist = mxsist[0] + distance / 2;
						var cc = Math.Abs(P1[0] - dist);
						var cc1 = Math.Abs(P2[0] - P3[0]);

						cc = Math.Min(cc, cc1);
						if (cc <= distance)
						{

							mxsist[0] = vcc[0];
							mxsist[5] = tmp;
							mxtrovato = false;
						}
					}
					if (mxtrovato)
					{
						double h_montante = parete.h_x(vcc[0]) - tmp1;
						parete.PosMontanti.Add(new[] { vcc[0], parete.htrave0_get(), h_montante, 0.0, 0.0, tmp, 0.0 });
					}
				}
			}


			parete.xml_add_msg(msg, "calcolo montanti", "calcolo montanti", "controlli");


			num = parete.PosMontanti.Count;


			if (num > 1)
			{
				// If the last stud's right edge passes the wall end by xtmp, the first stud in
				// list order whose right edge lies beyond the last stud's left edge minus xtmp is
				// removed. The last stud is then shifted left by xtmp, e.g. wall 3000 and last
				// stud at 2980, width 60, give xtmp 10 and a new centre 2970.
				double[] xmtemp = parete.PosMontanti[num - 1];
				if (xmtemp[0] + xmtemp[5] / 2 > parete.b)
				{
					double xtmp = (xmtemp[0] + xmtemp[5] / 2) - parete.b;
					msg = string.Format("L'ultimo montante sporge rispetto alla lunghezza della parete di {0} mm:\nVerrà automaticamente riposizionato eliminando il montante precedente ma si consiglia di modificare le dimensioni della parete o la posizione dell'apertura.", Math.Round(xtmp, 0));
					parete.xml_add_msg(msg, "calcolo montanti", "calcolo montanti", "controlli");
					for (i = 0; i < num - 1; i++)
					{
						if (parete.PosMontanti[i][0] + parete.PosMontanti[i][5] / 2 > parete.PosMontanti[num - 1][0] - parete.PosMontanti[num - 1][5] / 2 - xtmp)
						{
							parete.PosMontanti.Remove(parete.PosMontanti[i]);
							break;
						}
					}
					num = parete.PosMontanti.Count;
					parete.PosMontanti[num - 1][0] -= xtmp;
				}
			}
			clStruttura_platform_frame struttura = null;
			// Tie-down positions are computed from the final stud list; the structure is passed
			// only in struttura_PF mode, and null otherwise.
			if (clFunctionDisegna.Glob_mode == "struttura_PF")
			{
				parete.calcola_pos_tieHolDown(ref struttura_platformframe);
				return;
			}

			parete.calcola_pos_tieHolDown(ref struttura);
		}
   
		//-------------------------------------------------------
		
	}
}
