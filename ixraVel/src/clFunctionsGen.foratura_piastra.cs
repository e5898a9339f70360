/*
 * Lays out the holes of a plate hole pattern, either as rows or as a circular pattern. It then
 * derives the pattern's centroid, the sums of hole distances from it (W, W2), and the farthest
 * hole (dmax, alfamax). The per-hole shear check with torsion and the Ix sum read PGv and W2, so
 * they need foratura_calcola_fori, or foratura_calcola_fori_dmax_alfamax, to have run first. The
 * plate routines add the pattern origin, or a dx/dy shift, to hole offsets: one measures the
 * nearest distance from holes to the plate sides, and one removes holes that do not fit inside the
 * plate rectangle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;



namespace ixraVel {
	partial class clFunctionsGen {
		/// 
		/// Calcola le coordinate dei fori date numero e distanze
		/// \param foratura foratura da aggiornare
		/// 
		public static void foratura_calcola_fori(clForatura foratura, double Lmax_fila, double[] Pin, double alfa_fila, double alfa_trasv_file, double dist_simm_X = 0, double dist_simm_Y = 0) {
			if (foratura == null) {
				return;
			}

			// The hole list is rebuilt from scratch on every call, so numbering restarts at 1.
			foratura.Fori.Clear();
			clForo foro = new clForo();
			//foratura circolare
			if (foratura.foratura_circolare_opt > 1) {
				// Circular options above 1 are handed to imposta_Fori_raggiere using foratura.Pin,
				// which ignores the row parameters, the mirroring and the final centroid update.
				foratura.imposta_Fori_raggiere(foratura.Pin, 0);
				return;
			}//foratura circolare

			//foratura ortogonale
			double[] PIN = new double[2] { 0, 0 };
			double y = 0;
			// The stagger offset defaults to half the pitch along the row (pitch 80 gives 40); a
			// positive scost_fila replaces it.
			double scost_y = foratura.passo_long / 2; if (foratura.scost_fila > 0) { scost_y = foratura.scost_fila; }
			double sfal_trasv = 0; double sfal_long = 0;
			// Below, only whether these values are positive matters: it decides whether a
			// staggered row may lose a hole.
			if (foratura.sfalsamento_file == 1) { sfal_trasv = scost_y / 2; }
			if (foratura.sfalsamento_file == 2) { sfal_long = scost_y / 2; }
			//se numero file trasversali è pari, evitare foro in mezzeria
			double dist_mezzo = 0; int nmezzo = foratura.numero_file_long / 2;
			// With an even row count, unless dist_centrale_file is -1, the rows from the middle
			// one onward are pushed apart to leave a gap at the centreline; with 4 rows, nmezzo is
			// 2, so rows 2 and 3 move.
			if (foratura.numero_file_long > 1 && func_is_dispari(foratura.numero_file_long) == 0 && foratura.dist_centrale_file != -1) {
				dist_mezzo = foratura.dist_centrale_file;
			}
			// A zero row length means no practical limit.
			if (Lmax_fila == 0) { Lmax_fila = 10000; }
			double sfal = sfal_long;

			var pTot = new double[2] { 0, 0 };
			double passo_long = foratura.passo_long;
			// If both directions coincide, every row would fall on the same line, so the
			// transverse direction is turned 90° from the row direction.
			if (alfa_trasv_file == alfa_fila) { alfa_trasv_file = alfa_fila - Math.PI / 2.0; }
			int f_uguali = foratura.file_uguali;

			// A file_uguali of 0 is forced to 1 for even row counts or rows of fewer than two
			// holes, so their staggered rows keep the full count.
			if (f_uguali == 0) {
				if (func_is_dispari(foratura.numero_file_long) == 0 || foratura.numero_file_trasv < 2) { f_uguali = 1; }
			}
			for (int f = 0; f < foratura.numero_file_long; f++) {
				sfal = sfal_long;
				if (func_is_dispari(f) == 1) { sfal = sfal_trasv; }
				int x2 = 0;
				// With f_uguali 0, a staggered row gets one hole fewer; for example, rows of 5
				// become 4 on staggered rows.
				if (sfal > 0) { x2 = 1 - f_uguali; }

				double ddtrasv = f * foratura.passo_trasv;
				// Example: pitch 60, gap 20, row 2 gives 120 + 20 = 140; Math.Sign makes the gap
				// follow the pitch direction when the pitch is negative.
				if (f >= nmezzo && dist_mezzo > 0) { ddtrasv = f * foratura.passo_trasv + Math.Sign(foratura.passo_trasv) * dist_mezzo; } //spostiamo i fori più prossimi alla mezzeria
				PIN = geomPolar(Pin, alfa_trasv_file, ddtrasv);

				//Alternanza trasversale della fila
				if (foratura.sfalsamento_file == 1 && func_is_dispari(f) == 1) { PIN = geomPolar(PIN, alfa_fila, passo_long / 2); }
				if (foratura.sfalsamento_file == 2 && func_is_dispari(f) == 0) { PIN = geomPolar(PIN, alfa_fila, passo_long / 2); }


				for (int y2 = 0; y2 < foratura.numero_file_trasv - x2; y2++) {
					y = y2 * passo_long;
					// The row stops once the next hole would be beyond Lmax_fila.
					if (y > Lmax_fila && Lmax_fila > 0) { break; }

					//ruoto di alfa_fila
					pTot = geomPolar(PIN, alfa_fila, y);
					foro = new clForo();
					foro.d = foratura.d; foro.numero = foratura.Fori.Count + 1;
					foro.Pin = new double[2] { Math.Round(pTot[0], 2), Math.Round(pTot[1], 2) };
					foro.fila = f;
					foratura.Fori.Add(foro);
				}

			}

			//aggiunta eventuale forature speculari ----------
			if (dist_simm_X > 0) {
				// The count is taken first, so the copies are not mirrored again; x becomes
				// dist_simm_X - x (200 and 30 give 170).
				int nfori = foratura.Fori.Count;
				clForo foro1 = new clForo();
				for (int i = 0; i < nfori; i++) {
					foro1 = foratura.Fori[i];
					foro = new clForo();
					foro.d = foratura.d; foro.numero = foratura.Fori.Count + 1;
					foro.Pin = new double[2] { dist_simm_X - foro1.Pin[0], foro1.Pin[1] };

					foratura.Fori.Add(foro);
				}
			}
			// The Y mirror runs after the X mirror and also copies the X copies, so both mirrors
			// give four times the holes.
			if (dist_simm_Y > 0) {
				int nfori = foratura.Fori.Count;
				for (int i = 0; i < nfori; i++) {
					clForo foro2 = foratura.Fori[i];
					foro = new clForo();
					foro.d = foratura.d; foro.numero = foratura.Fori.Count + 1;
					foro.Pin = new double[2] { foro2.Pin[0], dist_simm_Y - foro2.Pin[1] };

					foratura.Fori.Add(foro);
				}
			}
			// Centroid and moments must be refreshed after the final hole set is in place.
			foratura_calcola_fori_dmax_alfamax(foratura);
		}

		/// <summary>
		/// Calcola componente taglio verticale massima Vmax incluso effetto torsione
		/// </summary>
		/// <param name="foratura">foratura da analizzare</param>
		/// <param name="Vx_N">taglio orizzontale x</param>
		/// <param name="Vy_N">taglio orizzontale y</param>
		/// <param name="M_Nm">torsione esterna</param>
		/// <param name="nefx">numero efficace fori trasversali</param>
		/// <param name="nefy">numero efficace fori longitudinali</param>
		public static double foratura_calcola_Vmax(clForatura foratura, double Vx_N, double Vy_N, double M_Nm, double nefx, double nefy) {
			if (foratura == null) {
				return 0;
			}

			double Vmax = 0;
			int nf = foratura.Fori.Count; double Vv = 0;
			// Vv first flags whether any load exists; inside the loop it is reused as the
			// resultant force on each hole.
			if (Vx_N != 0 || Vy_N != 0 || M_Nm != 0) { Vv = 1; }

			// The special cases work like this: with no holes, no load gives 0 and any load gives
			// the 999999 sentinel; a single hole cannot take torsion; otherwise a single hole
			// takes the plain vector sum of both shears.
			if (nf < 1 && Vv == 0) { return 0; }
			if (nf < 1 && Vv != 0) { return 999999; }
			if (nf == 1 && M_Nm != 0) { return 999999; }
			if (nf == 1 && M_Nm == 0) { return Math.Sqrt(Vy_N * Vy_N + Vx_N * Vx_N); }

			double W2 = foratura.W2;
			// W2 is 0 when every hole sits on the centroid, and it is the divisor below.
			if (W2 == 0) { return 9999999.0; }

			// An effective count of 0, or one above the hole count, falls back to the hole count.
			if (nefx == 0 || nefx > nf) { nefx = nf; }
			if (nefy == 0 || nefy > nf) { nefy = nf; }

			double pt = 0; double alfa = 0;
			double V0 = 0; double Vpx = 0; double Vpy = 0;
			double M_Nmm = M_Nm * 1000;

			foreach (clForo f in foratura.Fori) {
				pt = geomDistance(foratura.PGv, f.Pin); //bracci
				alfa = geomAngle(foratura.PGv, f.Pin);
				alfa += Math.PI / 2.0;
				// Torsion share grows with distance r: V0 = M·r/Σr², for example 1 kNm = 1,000,000
				// N·mm, r 50, W2 10000 gives 5000. The +90° angle makes it act perpendicular to
				// the radius.
				V0 = pt * M_Nmm / W2; //CALCOLO Vtors uguale per ogni direzione
				if (W2 == 0) { V0 = 0; }
				Vpx = Vx_N / nefx + V0 * Math.Cos(alfa);
				Vpy = Vy_N / nefy + V0 * Math.Sin(alfa);
				Vv = Math.Sqrt(Vpx * Vpx + Vpy * Vpy);
				if (Vv > Vmax) { Vmax = Vv; }
			}
			return Vmax;
		}

		/// <summary>
		/// Calcola modulo flessionale Ix forature
		/// </summary>
		/// <param name="foratura">foratura da analizzare</param>
		public static double foratura_Ix(clForatura foratura) {
			if (foratura == null) {
				return 0;
			}

			int nf = foratura.Fori.Count;
			// Fewer than two holes give 0.
			if (nf < 2) { return 0; }
			double Ix = 0; double dy = 0;
			// Sums squared vertical distances from the stored centroid PGv, so PGv must already be
			// current.
			foreach (clForo f in foratura.Fori) {
				dy = foratura.PGv[1] - f.Pin[1];
				Ix += dy * dy;
			}

			return Ix;
		}

		/// <summary>
		/// Calcola il punto geometrico
		/// </summary>
		public static void foratura_calcola_fori_dmax_alfamax(clForatura foratura) {
			if (foratura == null) {
				return;
			}

			int nf = foratura.Fori.Count;
			double xs = 0; double ys = 0; double y; double x;
			double dt = 0;
			// For row patterns, the centroid is the mean of the hole coordinates, W is Σr and W2
			// is Σr².
			if (foratura.foratura_circolare_opt < 2) {
				foreach (clForo f in foratura.Fori) {
					xs += f.Pin[0];
					ys += f.Pin[1];
				}
				// With no holes, PGv, W and W2 keep their previous values.
				if (nf > 0) {
					foratura.PGv[0] = xs / nf;
					foratura.PGv[1] = ys / nf;
					foratura.W = 0; foratura.W2 = 0;
					foreach (clForo f in foratura.Fori) {
						x = f.Pin[0];
						y = f.Pin[1];
						dt = geomDistance(foratura.PGv, new double[] { x, y }); //modulo flessionale
						foratura.W2 += dt * dt;
						foratura.W += dt;
					}
				}//nf>0
				x = 0; y = 0; foratura.dmax = 0; foratura.alfamax = 0;
				foreach (clForo f in foratura.Fori) {
					x = f.Pin[0] - foratura.PGv[0];
					y = f.Pin[1] - foratura.PGv[1];
					dt = Math.Sqrt(x * x + y * y);
					// Strict comparison keeps the first hole found at the largest distance.
					if (dt > foratura.dmax) {
						foratura.dmax = dt;
						foratura.alfamax = geomAngle(foratura.PGv, new double[] { f.Pin[0], f.Pin[1] });
					}
				}

			} else { //foratura circolare
				// For circular patterns, the centroid is the pattern origin, and each Data_fori
				// entry is read as [radius, count]: a ring of radius 100 with 8 holes adds W 800
				// and W2 80000.
				foratura.W = 0; foratura.W2 = 0; foratura.PGv = new double[] { foratura.Pin[0], foratura.Pin[1] };
				foratura.dmax = 0;
				foreach (double[] s in foratura.Foratura_circolare.Data_fori) {
					dt = s[0];
					foratura.W += (dt * s[1]);
					foratura.W2 += (dt * dt * s[1]);
					foratura.dmax = Math.Max(dt, foratura.dmax);
				}
				foratura.alfamax = 0;
			}//foratura circolare
		}

		/// <summary>
		/// Unisce due piastre generando una nuova piastra
		/// </summary>
		/// <param name="opt">0=verticale, 1=orizzontale, 2=over più larga delle due, 3=over più alta delle due</param>
		public List<double[]> piastre_merge(ref clPiastra piastra1, ref clPiastra piastra2, ref clPiastra piastra_res, int opt) {
			var l = new List<double[]>();
			if (piastra1 == null || piastra2 == null) { return l; }
			if (piastra1.VertexList == null) { return l; }
			if (piastra2.VertexList == null) { return l; }
			// A null result plate is replaced by a new one, which the caller receives through ref.
			if (piastra_res == null) { piastra_res = new clPiastra(); }
			piastra_res.disegna_da_vertici = 1;

			int nv1 = (piastra1.VertexList).GetLength(0);
			int nv2 = (piastra2.VertexList).GetLength(0);

			while (true) {

			}//while
		}//void

		/// <summary>
		/// Calcola e-assegna distanze minime fori da bordi
		/// distanza traversale minima piastra-foro
		/// </summary>
		public static double piastra_calcola_distanze_minime_fori_da_bordi(clPiastra piastra, int nforatura, bool assegna_dist_min, bool bassegna_e1_e2) {
			double Dist_min = 999;
			if (piastra == null) { return Dist_min; }
			// The fifth row stays at (0,0), repeating the first corner, so the side loop closes
			// the rectangle and the last-side step sees a zero-length side.
			double[,] vl = new double[5, 2]; int i = 0;
			vl[i, 0] = 0; vl[i++, 1] = 0; vl[i, 0] = piastra.b; vl[i++, 1] = 0;
			vl[i, 0] = piastra.b; vl[i++, 1] = piastra.h; vl[i, 0] = 0; vl[i++, 1] = piastra.h;
			// The vertex outline replaces the b × h rectangle only when it is flagged and has more
			// than two vertices.
			if (piastra.disegna_da_vertici == 1 && piastra.VertexList != null) { if ((piastra.VertexList).GetLength(0) > 2) { vl = piastra.VertexList; } }
			var P1 = new double[2] { 0, 0 };
			var P2 = new double[2] { 0, 0 };
			var Pf = new double[2] { 0, 0 };
			int nv = vl.GetLength(0);
			double d = 0; double dmin = 0;
			foreach (clForatura f in piastra.Forature) {
				if (f == null) { continue; }
				// A positive nforatura limits the check to the pattern with that number; 0 or less
				// checks them all.
				if (nforatura != f.numero && nforatura > 0) { continue; }//solo una forat.
				if (f.Fori.Count == 0) { continue; }
				dmin = 999;
				//lati piastra
				for (i = 1; i < nv; i++) {
					P1 = new double[] { vl[i, 0], vl[i, 1] };
					P2 = new double[] { vl[i - 1, 0], vl[i - 1, 1] };
					d = geomDistance(P1, P2);
					// Sides shorter than 1 are skipped.
					if (d < 1) { continue; }
					foreach (clForo foro in f.Fori) {
						// Hole position on the plate is the pattern origin plus the hole offset.
						Pf = new double[] { f.Pin[0] + foro.Pin[0], f.Pin[1] + foro.Pin[1] };

						d = geomDistance_Pt_fromRetta2Pti_interno(Pf, P1, P2, 1); if (d < 0) { continue; }
						dmin = Math.Min(dmin, d);
					}
				}//i
				//ultimo lato
				P1 = new double[] { vl[nv - 1, 0], vl[nv - 1, 1] };
				P2 = new double[] { vl[0, 0], vl[0, 1] };
				d = geomDistance(P1, P2);
				if (d > 1) {
					foreach (clForo foro in f.Fori) {
						Pf = new double[] { f.Pin[0] + foro.Pin[0], f.Pin[1] + foro.Pin[1] };
						d = geomDistance_Pt_fromRetta2Pti_interno(Pf, P1, P2, 1); if (d < 0) { continue; }
						dmin = Math.Min(dmin, d);
					}
				}
				// Dist_min carries over between patterns, so each pattern receives the minimum
				// over itself and every earlier pattern.
				Dist_min = Math.Min(Dist_min, dmin);
				if (assegna_dist_min) {
					f.dist_lato_long = Dist_min; f.dist_lato_trasv = Dist_min;
				}
				if (bassegna_e1_e2) {
					// These are overwritten for each pattern; the last write holds the overall
					// minimum.
					piastra.dist_a3_e1 = Dist_min;
					piastra.dist_a4_e2 = Dist_min;
				}
			}//forature
			return Dist_min;
		}

		/// <summary>
		/// Elimina i fori esterni alla piastra
		/// </summary>
		public static void piastra_forature_elimina_fori_esterni(clPiastra piastra, clForatura foratura, double dx, double dy) {
			if (piastra == null) {
				return;
			}
			if (foratura == null) {
				return;
			}

			int k;
			var n = foratura.Fori.Count;
			// A hole is kept only if its whole circle lies within 0..b and 0..h after the shift;
			// with d 20 and b 200, x + dx must stay between 10 and 190.
			var r = foratura.d / 2;
			// Walking backwards keeps RemoveAt from shifting holes that have not been checked yet;
			// the remaining holes keep their numero.
			for (k = n - 1; k >= 0; k--) {
				clForo cur_foro = foratura.Fori[k];
				if (cur_foro.Pin[0] + dx < r) { foratura.Fori.RemoveAt(k); continue; }
				if (cur_foro.Pin[0] + dx > piastra.b - r) { foratura.Fori.RemoveAt(k); continue; }
				if (cur_foro.Pin[1] + dy < r) { foratura.Fori.RemoveAt(k); continue; }
				if (cur_foro.Pin[1] + dy > piastra.h - r) { foratura.Fori.RemoveAt(k); continue; }
			}

		}
	}
}
