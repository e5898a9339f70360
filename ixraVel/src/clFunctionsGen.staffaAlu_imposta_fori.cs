/*
 * Builds the hole layout of bloccoP.StaffaAlu for saSel.ntipo 0 to 3. Flange holes go into the
 * first plate's first clForatura. For types 1 to 3, anchor holes go into a second clForatura on
 * that plate, and dowel holes go onto the second plate when con_fori is nonzero. Each type uses
 * fixed diameters and pitches, with positions taken from La, H, Lb, s and anima_alfa. Holes are
 * laid top-down from y = H minus an edge distance, and flange and anchor rows are then mirrored to
 * x = La - x. Spacings are copied into connettore_ala, spinotto and both plates, anchor points are
 * picked from the anchor holes, and W2 is recomputed last.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ixraVel;

namespace ixraVel
{
  partial class clFunctionsGen
  {

    /// <summary>
    /// Works in place on bloccoP and returns nothing; bloccoP itself must not be null because
    /// piastre is read at once. An ntipo outside 0 to 3 matches no branch, so the flange list stays
    /// empty and W2 ends at 0.
    /// </summary>
    public static void StaffaAlu_imposta_fori(clBloccoPiastre bloccoP)
    {
      // Scratch values reused with different meanings per branch: c1 is the type 0 transverse
      // pitch or the dowel column x, and d1 is the type 0 y cursor or the dowel lower clearance.
      double c1, d1, d2;
      double[] p1;
      double[] p2;

      clForo fCorrente;
      // Used as a stagger counter inside the hole loops, and afterwards as the hole count captured
      // before mirroring.
      int between_offset;
      int dispari;
      double dx;
      int num_fori_ancoranti;
      int num_ancoranti_selez;
      int num_ancoranti_max;
      int numero;
      bool ignora_controllo;

      // Makes sure two plates exist before the null check, so a block without a bracket still
      // leaves this method with two plates.
      if (bloccoP.piastre.Count < 1)
      {
        bloccoP.piastre.Add(new clPiastra());
      }
      if (bloccoP.piastre.Count < 2)
      {
        bloccoP.piastre.Add(new clPiastra());
      }

      // Nothing past this point runs without a bracket, so the plates' hole lists are only cleared
      // when there is a layout to rebuild.
      if (bloccoP.StaffaAlu == null)
      {
        return;
      }

      clStaffaAlu saSel = bloccoP.StaffaAlu;

      if (bloccoP.piastre.Count < 2)
        return;
      clPiastra piastra = bloccoP.piastre[0];
      clPiastra piastra2 = bloccoP.piastre[1];

      // Removes the previous layout so each call rebuilds the flange and anchor sets from nothing.
      piastra.Forature.Clear();
      if (saSel.con_fori == 1)
        piastra2.Forature.Clear();

      if (piastra.Forature.Count < 1)
      {
        piastra.Forature.Add(new clForatura());
      }

      // alaForatura is the freshly added first entry and receives the flange holes; anchorF is
      // attached to the plate only for ntipo above 0, so for type 0 the plate holds just the
      // flange set.
      clForatura alaForatura = piastra.Forature[0];
      clForatura anchorF = new clForatura();
      if (saSel.ntipo > 0)
        piastra.Forature.Add(anchorF);
      clForatura anchorP = new clForatura();
      // The second plate always ends with exactly one fresh clForatura, anchorP, even when no
      // dowel holes are generated for it.
      piastra2.Forature.Clear();
      piastra2.Forature.Add(anchorP);
      alaForatura.Fori.Clear();
      anchorP.Fori.Clear();
      anchorF.Fori.Clear();

      // Type 0: two rows of 7 mm holes, row 0 at x = 10 and row 1 at x = La - 10, with row 1
      // lowered by half a pitch so the rows are staggered.
      if (saSel.ntipo == 0)
      {
        alaForatura.d = 7d;
        saSel.connettore_ala.foratura.d = alaForatura.d;
        alaForatura.passo_long = 15d;
        saSel.connettore_ala.foratura.passo_long = alaForatura.passo_long;
        saSel.connettore_ala.dist_a1 = alaForatura.passo_long;
        alaForatura.dist_lato_long = 10d;
        saSel.connettore_ala.foratura.dist_lato_long = alaForatura.dist_lato_long;
        alaForatura.dist_lato_trasv = 10d;
        saSel.connettore_ala.foratura.dist_lato_trasv = alaForatura.dist_lato_trasv;

        // Pitch between the two rows is the width minus both edge distances; with La = 60 it is
        // 40, putting row 1 at x = 50.
        c1 = saSel.La - 2d * alaForatura.dist_lato_trasv;

        alaForatura.passo_trasv = c1;
        saSel.connettore_ala.foratura.passo_trasv = alaForatura.passo_trasv;
        saSel.connettore_ala.dist_a2 = alaForatura.passo_trasv;
        saSel.connettore_ala.foratura.numero_file_long = 2;
        alaForatura.numero_file_long = 2;

        p1 = new double[2] { alaForatura.dist_lato_trasv, saSel.H - alaForatura.dist_lato_long };
        p2 = new double[2];
        // Half of the 15 pitch, 7.5, is the vertical offset of row 1 against row 0.
        double passo2 = alaForatura.passo_long / 2d;
        for (int i1 = 0; i1 < alaForatura.numero_file_long; i1++)
        {
          p2[0] = p1[0] + i1 * alaForatura.passo_trasv;
          p2[1] = p1[1] - i1 * passo2;
          d2 = p2[0];
          d1 = p2[1];
          // The do-while adds at least one hole per row even when H is tiny, and continues while
          // the next y leaves a full diameter above 0. With H = 100, row 0 gets y = 90, 75, 60,
          // 45, 30, 15 and row 1 gets 82.5 down to 7.5, six holes each.
          do
          {
            fCorrente = new clForo();
            fCorrente.d = alaForatura.d;
            fCorrente.Pin = new double[2] { d2, d1 };
            // Each clForo instance is added once, so each type 0 flange hole appears once in Fori
            // and is counted once in W2 and in any count taken from Fori.
            fCorrente.fila = i1;
            alaForatura.Fori.Add(fCorrente);
            d1 = d1 - alaForatura.passo_long;
          } while ((d1 - alaForatura.d >= 0d));
        }

        // anchorP's spacing fields are not assigned in the type 0 branch, so the second plate
        // receives the values of a fresh clForatura.
        piastra2.dist_a4_e2 = anchorP.dist_lato_trasv;
        piastra2.dist_a3_e1 = anchorP.dist_lato_long;
        piastra2.dist_a1_p1 = anchorP.passo_long;
        piastra2.dist_a2_p2 = anchorP.passo_trasv;

        piastra.dist_a4_e2 = alaForatura.dist_lato_trasv;
        piastra.dist_a3_e1 = alaForatura.dist_lato_long;
        piastra.dist_a1_p1 = alaForatura.passo_long;
        piastra.dist_a2_p2 = alaForatura.passo_trasv;
      }

      // Type 1: four flange rows of 5 mm holes at pitch 16. Rows 0 and 1 are generated with a gap
      // every fourth step, then both are mirrored into rows 2 and 3.
      if (saSel.ntipo == 1)
      {
        alaForatura.d = 5d;
        saSel.connettore_ala.foratura.d = alaForatura.d;
        alaForatura.passo_long = 16d;
        saSel.connettore_ala.foratura.passo_long = alaForatura.passo_long;
        saSel.connettore_ala.dist_a1 = alaForatura.passo_long;
        alaForatura.dist_lato_long = 8d;
        saSel.connettore_ala.foratura.dist_lato_long = alaForatura.dist_lato_long;
        alaForatura.dist_lato_trasv = 8d;
        saSel.connettore_ala.foratura.dist_lato_trasv = alaForatura.dist_lato_trasv;

        alaForatura.passo_trasv = 17;
        saSel.connettore_ala.foratura.passo_trasv = alaForatura.passo_trasv;
        saSel.connettore_ala.dist_a2 = alaForatura.passo_trasv;
        saSel.connettore_ala.foratura.numero_file_long = 4;
        alaForatura.numero_file_long = 4;

        p1 = new double[2] { alaForatura.dist_lato_trasv, saSel.H - alaForatura.dist_lato_long };

        // Starting the counter at 3 makes the first hole trigger the gap right away, so row 0 is
        // one hole, a 32 gap, then groups of four at 16. With H = 120 it gives y = 112, 80, 64,
        // 48, 32.
        between_offset = 3;

        p2 = new double[2] { p1[0], p1[1] };

        do
        {
          fCorrente = new clForo();
          fCorrente.d = alaForatura.d;
          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          alaForatura.Fori.Add(fCorrente);
          fCorrente.fila = 0;

          between_offset = between_offset + 1;
          if (between_offset == 4)
          {
            // Skips one extra pitch, leaving a double-pitch gap in this row.
            p2[1] = p2[1] - alaForatura.passo_long;
            between_offset = 0;
          }

          p2[1] = p2[1] - alaForatura.passo_long;
        } while ((p2[1] - alaForatura.d >= 0d));

        // Row 1 sits one transverse pitch (17) inward and one edge distance lower; starting the
        // counter at 1 puts its gaps where row 0 has holes. With H = 120 it gives y = 104, 88, 72,
        // 40, 24, 8.
        p1 = new double[2] { alaForatura.dist_lato_trasv + alaForatura.passo_trasv, saSel.H - 2 * alaForatura.dist_lato_long };
        between_offset = 1;
        p2 = new double[2] { p1[0], p1[1] };

        do
        {
          fCorrente = new clForo();
          fCorrente.d = alaForatura.d;
          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          alaForatura.Fori.Add(fCorrente);
          fCorrente.fila = 1;

          between_offset = between_offset + 1;
          if (between_offset == 4)
          {
            p2[1] = p2[1] - alaForatura.passo_long;
            between_offset = 0;
          }

          p2[1] = p2[1] - alaForatura.passo_long;
        } while ((p2[1] - alaForatura.d >= 0d));

        // The count is captured before the loop because the loop appends to the same list; using
        // the live Count would mirror the mirrored holes too. Rows 0 and 1 become rows 2 and 3 at
        // x = La - x.
        between_offset = alaForatura.Fori.Count;
        for (int i2 = 0; i2 < between_offset; i2++)
        {
          fCorrente = new clForo();
          fCorrente.d = alaForatura.d;

          p2[0] = saSel.La - (alaForatura.Fori[i2].Pin[0]);
          p2[1] = alaForatura.Fori[i2].Pin[1];

          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          alaForatura.Fori.Add(fCorrente);
          fCorrente.fila = alaForatura.Fori[i2].fila + 2;
        }

        // Type 1 anchor holes: 9 mm, pitch 40, first hole at x = 14 and y = H - 24, one row then
        // its mirror.
        anchorF.d = 9d;
        // ancorante_foro_d takes the anchor hole diameter set just above.
        saSel.ancorante_foro_d = anchorF.d;
        saSel.ancorante.Punti_Ancoraggio.Clear();
        anchorF.passo_long = 40d;
        anchorF.dist_lato_long = 24d;
        anchorF.dist_lato_trasv = 14d;
        anchorF.passo_trasv = saSel.La - 38d;
        anchorF.numero_file_long = 2;
        p1 = new double[2] { anchorF.dist_lato_trasv, saSel.H - anchorF.dist_lato_long };
        p2 = new double[2] { p1[0], p1[1] };
        between_offset = 0;

        do
        {
          // When func_is_dispari returns 1 for the zero-based loop index, the hole is shifted 5 to
          // the right and tagged "anc"; other holes keep x = 14.
          dispari = func_is_dispari(between_offset);
          dx = dispari * 5;
          p2[0] = p1[0] + dx;
          fCorrente = new clForo();
          fCorrente.d = anchorF.d;
          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          anchorF.Fori.Add(fCorrente);
          // numero is taken from the list count after the add, that is, from the hole's one-based
          // position in row 0.
          fCorrente.numero = func_is_dispari(anchorF.Fori.Count);
          fCorrente.fila = 0;

          if (dispari == 1)
          {
            fCorrente.tag = "anc";
          }

          between_offset = between_offset + 1;
          // With H = 120 the row gets y = 96, 56, 16: after 16 the next y is -24, which fails the
          // diameter check.
          p2[1] = p2[1] - anchorF.passo_long;
        } while ((p2[1] - anchorF.d >= 0d));

        // The count of row 0 is captured first so that only row 0 is mirrored; each mirrored hole
        // keeps its source hole's y.
        between_offset = anchorF.Fori.Count;
        for (int i3 = 0; i3 < between_offset; i3++)
        {
          fCorrente = new clForo();
          fCorrente.d = anchorF.d;

          p2[0] = saSel.La - (anchorF.Fori[i3].Pin[0]);
          p2[1] = anchorF.Fori[i3].Pin[1];

          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          anchorF.Fori.Add(fCorrente);
          // Count minus the captured row size gives the one-based position inside the mirrored
          // row, so numero follows the same pattern as row 0. The copied tag is replaced by "anc"
          // whenever func_is_dispari returns 1 for that position.
          fCorrente.numero = func_is_dispari(anchorF.Fori.Count - between_offset);
          fCorrente.fila = 1;
          fCorrente.tag = anchorF.Fori[i3].tag;
          dispari = func_is_dispari(i3 + 1);
          if (dispari == 1)
          {
            fCorrente.tag = "anc";
          }
        }

        // The requested anchor count for the current ancorante_tipo is kept between the hole count
        // and itself: zero or less becomes all holes, and more than the holes is cut down to the
        // hole count.
        num_fori_ancoranti = anchorF.Fori.Count;
        if (saSel.ancoranti_num[saSel.ancorante_tipo] <= 0)
        {
          saSel.ancoranti_num[saSel.ancorante_tipo] = num_fori_ancoranti;
        }
        if (saSel.ancoranti_num[saSel.ancorante_tipo] > num_fori_ancoranti)
        {
          saSel.ancoranti_num[saSel.ancorante_tipo] = num_fori_ancoranti;
        }

        num_ancoranti_selez = saSel.ancoranti_num[saSel.ancorante_tipo];
        // Mirroring exactly doubles the list, so half the count is the size of one row, and index
        // i and i + num_ancoranti_max are a hole and its mirror.
        num_ancoranti_max = num_fori_ancoranti / 2;
        // When every hole is requested, all holes become anchor points; otherwise only the
        // positions for which func_is_dispari returns 1 are taken from each row.
        ignora_controllo = true;
        if (num_ancoranti_selez < num_fori_ancoranti)
        {
          ignora_controllo = false;
        }
        // Row 0 is scanned first and row 1 second, so Punti_Ancoraggio lists all picked row 0
        // points before any row 1 points. Each point is a new array, not the hole's Pin.
        for (int i4 = 0; i4 < num_ancoranti_max; i4++)
        {
          numero = func_is_dispari(i4 + 1);

          fCorrente = anchorF.Fori[i4];

          p2 = new double[2] { fCorrente.Pin[0] - 0 * bloccoP.StaffaAlu.La / 2, fCorrente.Pin[1] - 0 * bloccoP.StaffaAlu.H / 2 };

          if (numero == 1 | ignora_controllo == true)
          {
            saSel.ancorante.Punti_Ancoraggio.Add(p2);
          }
        }
        for (int i5 = 0; i5 < num_ancoranti_max; i5++)
        {
          numero = func_is_dispari(i5 + 1);
          fCorrente = anchorF.Fori[i5 + num_ancoranti_max];
          p2 = new double[2] { fCorrente.Pin[0] - 0 * bloccoP.StaffaAlu.La / 2, fCorrente.Pin[1] - 0 * bloccoP.StaffaAlu.H / 2 };

          if (numero == 1 | ignora_controllo == true)
          {
            saSel.ancorante.Punti_Ancoraggio.Add(p2);
          }
        }
        // Dowel holes for the second plate: one vertical column of 13 mm holes at pitch 40.
        if (saSel.con_fori != 0)
        {
          anchorP.d = 13d;
          saSel.spinotto.foratura.d = anchorP.d;
          anchorP.passo_long = 40d;
          saSel.spinotto.foratura.passo_long = anchorP.passo_long;
          saSel.spinotto.dist_a1 = anchorP.passo_long;
          anchorP.dist_lato_long = 20d;
          saSel.spinotto.foratura.dist_lato_long = anchorP.dist_lato_long;
          anchorP.dist_lato_trasv = 23.4;
          saSel.spinotto.foratura.dist_lato_trasv = anchorP.dist_lato_trasv;

          anchorP.passo_trasv = 40;
          saSel.spinotto.foratura.passo_trasv = anchorP.passo_trasv;
          saSel.spinotto.dist_a2 = anchorP.passo_trasv;
          saSel.spinotto.foratura.numero_file_trasv = 1;
          anchorP.numero_file_trasv = saSel.spinotto.foratura.numero_file_trasv;

          // c1 is the column's x, which is Lb less the edge distance and s. d1 is a lower
          // clearance of c1 times the tangent of anima_alfa, read as radians by Math.Tan and
          // capped at 20.
          c1 = saSel.Lb - anchorP.dist_lato_trasv - saSel.s;
          d1 = Math.Min(20d, c1 * Math.Tan(saSel.anima_alfa));

          p1 = new double[2] { c1, anchorP.dist_lato_long };

          // Starting 120, three pitches, below the 20 edge distance keeps every candidate y on the
          // grid 20 + 40k while the loop climbs to the first allowed position.
          p2 = new double[2] { p1[0], p1[1] - 120 };
          while (true)
          {
            // Candidates whose centre is not above d1 plus the hole radius are stepped up by one
            // pitch without adding a hole.
            if ((p2[1]) <= (d1 + anchorP.d / 2))
            {
              p2[1] += (anchorP.passo_long);
            }
            else
            {
              fCorrente = new clForo();
              fCorrente.d = anchorP.d;
              fCorrente.Pin = new double[2] { p2[0], p2[1] };

              anchorP.Fori.Add(fCorrente);
              fCorrente.fila = 0;

              p2[1] = p2[1] + (anchorP.passo_long);

              // The stop test uses the next candidate, after the step. With d1 = 20 and H = 120,
              // the holes land at y = 60, 100 and 140, and the loop ends when the next candidate
              // 180 gives 167 > 140.
              if ((p2[1] - anchorP.d > saSel.H + d1))
              {
                break;
              }
            }
          }
          // numero_file_long on spinotto takes the dowel hole count.
          saSel.spinotto.foratura.numero_file_long = anchorP.Fori.Count;
          anchorP.numero_file_long = saSel.spinotto.foratura.numero_file_long;

          // Each plate records the edge distances and pitches of the hole set it carries: dowels
          // for the second plate, flange holes for the first.
          piastra2.dist_a4_e2 = anchorP.dist_lato_trasv;
          piastra2.dist_a3_e1 = anchorP.dist_lato_long;
          piastra2.dist_a1_p1 = anchorP.passo_long;
          piastra2.dist_a2_p2 = anchorP.passo_trasv;

          piastra.dist_a4_e2 = alaForatura.dist_lato_trasv;
          piastra.dist_a3_e1 = alaForatura.dist_lato_long;
          piastra.dist_a1_p1 = alaForatura.passo_long;
          piastra.dist_a2_p2 = alaForatura.passo_trasv;
        }
      }

      // Runs for every ntipo, between the type 1 and type 2 branches. For types 0, 2 and 3 anchorP
      // has no holes yet here, so it writes 0, which the type 2 and 3 dowel blocks later
      // overwrite.
      if (saSel.con_fori == 1)
      {
        saSel.spinotto.foratura.numero_file_long = anchorP.Fori.Count;
        anchorP.numero_file_long = saSel.spinotto.foratura.numero_file_long;
      }

      // Type 2: four flange rows of 5 mm holes. Row 0 alternates steps of 41 and 23, row 1 copies
      // it 28 to the right, and both are then mirrored.
      if (saSel.ntipo == 2)
      {
        alaForatura.d = 5d;
        saSel.connettore_ala.foratura.d = alaForatura.d;
        alaForatura.passo_long = 23d;
        saSel.connettore_ala.foratura.passo_long = alaForatura.passo_long;
        saSel.connettore_ala.dist_a1 = alaForatura.passo_long;
        alaForatura.dist_lato_long = 11.5d;
        saSel.connettore_ala.foratura.dist_lato_long = alaForatura.dist_lato_long;
        alaForatura.dist_lato_trasv = 11.5d;
        saSel.connettore_ala.foratura.dist_lato_trasv = alaForatura.dist_lato_trasv;

        alaForatura.passo_trasv = 28;
        saSel.connettore_ala.foratura.passo_trasv = alaForatura.passo_trasv;
        saSel.connettore_ala.dist_a2 = alaForatura.passo_trasv;
        saSel.connettore_ala.foratura.numero_file_long = 4;
        alaForatura.numero_file_long = 4;

        p1 = new double[2] { alaForatura.dist_lato_trasv, saSel.H - alaForatura.dist_lato_long };
        p2 = new double[2] { p1[0], p1[1] };
        // Starting the counter at 1 makes the first step the long one, 18 + 23 = 41. With H = 100,
        // row 0 gets y = 88.5, 47.5, 24.5, and the next y of -16.5 ends it.
        between_offset = 1;

        do
        {
          fCorrente = new clForo();
          fCorrente.d = alaForatura.d;
          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          alaForatura.Fori.Add(fCorrente);
          fCorrente.fila = 0;

          between_offset = between_offset + 1;
          if (between_offset == 2)
          {
            p2[1] = p2[1] - 18;
            between_offset = 0;
          }
          p2[1] = p2[1] - alaForatura.passo_long;
        } while ((p2[1] - alaForatura.d >= 0d));

        // Row 1 reuses row 0's y values at x + 28, so the two rows are level, not staggered.
        between_offset = alaForatura.Fori.Count;
        for (int i6 = 0; i6 < between_offset; i6++)
        {
          fCorrente = new clForo();
          fCorrente.d = alaForatura.d;
          p2[0] = alaForatura.Fori[i6].Pin[0] + alaForatura.passo_trasv;
          p2[1] = alaForatura.Fori[i6].Pin[1];

          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          alaForatura.Fori.Add(fCorrente);
          fCorrente.fila = 1;
        }
        // Mirrors rows 0 and 1 together, twice the captured row size, giving rows 2 and 3 at x =
        // La - x in the same order.
        for (int i7 = 0; i7 < between_offset * 2; i7++)
        {
          fCorrente = new clForo();
          fCorrente.d = alaForatura.d;

          p2[0] = saSel.La - (alaForatura.Fori[i7].Pin[0]);
          p2[1] = alaForatura.Fori[i7].Pin[1];

          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          alaForatura.Fori.Add(fCorrente);
          fCorrente.fila = alaForatura.Fori[i7].fila + 2;
        }

        // Type 2 anchor holes: 17 mm, pitch 64, at x = 25.5 and La - 25.5, with no sideways shift,
        // numero or tag set.
        anchorF.d = 17d;
        saSel.ancorante_foro_d = anchorF.d;
        saSel.ancorante.Punti_Ancoraggio.Clear();
        anchorF.passo_long = 64d;
        anchorF.dist_lato_long = 32d;
        anchorF.dist_lato_trasv = 25.5d;
        anchorF.passo_trasv = saSel.La - 51d;
        anchorF.numero_file_long = 2;
        p1 = new double[2] { anchorF.dist_lato_trasv, saSel.H - anchorF.dist_lato_long };
        between_offset = 0;
        dx = 0d;
        p2 = new double[2] { p1[0], p1[1] };

        do
        {
          p2[0] = p1[0] + dx;
          fCorrente = new clForo();
          fCorrente.d = anchorF.d;
          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          anchorF.Fori.Add(fCorrente);
          fCorrente.fila = 0;

          between_offset = between_offset + 1;
          p2[1] = p2[1] - anchorF.passo_long;
        } while ((p2[1] - anchorF.d >= 0d));

        between_offset = anchorF.Fori.Count;
        for (int i8 = 0; i8 < between_offset; i8++)
        {
          fCorrente = new clForo();
          fCorrente.d = anchorF.d;

          p2[0] = saSel.La - (anchorF.Fori[i8].Pin[0]);
          p2[1] = anchorF.Fori[i8].Pin[1];

          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          anchorF.Fori.Add(fCorrente);
          fCorrente.fila = 1;
        }

        num_fori_ancoranti = anchorF.Fori.Count;
        // As in types 1 and 3, a requested count of zero or less means all holes; a count above
        // the hole count is not corrected here and selects all.
        if (saSel.ancoranti_num[saSel.ancorante_tipo] <= 0)
        {
          saSel.ancoranti_num[saSel.ancorante_tipo] = num_fori_ancoranti;
        }
        num_ancoranti_selez = saSel.ancoranti_num[saSel.ancorante_tipo];
        num_ancoranti_max = num_fori_ancoranti / 2;
        ignora_controllo = true;
        if (num_ancoranti_selez < num_fori_ancoranti)
        {
          ignora_controllo = false;
        }
        for (int i9 = 0; i9 < num_ancoranti_max; i9++)
        {
          numero = func_is_dispari(i9 + 1);

          fCorrente = anchorF.Fori[i9];

          p2 = new double[2] { fCorrente.Pin[0] - 0 * bloccoP.StaffaAlu.La / 2, fCorrente.Pin[1] - 0 * bloccoP.StaffaAlu.H / 2 };

          if (numero == 1 | ignora_controllo == true)
          {
            saSel.ancorante.Punti_Ancoraggio.Add(p2);
          }
        }
        for (int i10 = 0; i10 < num_ancoranti_max; i10++)
        {
          numero = func_is_dispari(i10 + 1);
          fCorrente = anchorF.Fori[i10 + num_ancoranti_max];
          p2 = new double[2] { fCorrente.Pin[0] - 0 * bloccoP.StaffaAlu.La / 2, fCorrente.Pin[1] - 0 * bloccoP.StaffaAlu.H / 2 };

          if (numero == 1 | ignora_controllo == true)
          {
            saSel.ancorante.Punti_Ancoraggio.Add(p2);
          }
        }
        // Type 2 dowels: 17 mm at pitch 64, starting at y = 32 instead of below the plate. With d1
        // = 20 the first allowed centre must exceed 28.5, so 32 is taken directly, then 96, 160
        // and so on.
        if (saSel.con_fori != 0)
        {
          anchorP.d = 17d;
          saSel.spinotto.foratura.d = anchorP.d;
          anchorP.passo_long = 64d;
          saSel.spinotto.foratura.passo_long = anchorP.passo_long;
          saSel.spinotto.dist_a1 = anchorP.passo_long;
          anchorP.dist_lato_long = anchorP.passo_long / 2d;
          saSel.spinotto.foratura.dist_lato_long = anchorP.dist_lato_long;
          anchorP.dist_lato_trasv = 33d;
          saSel.spinotto.foratura.dist_lato_trasv = anchorP.dist_lato_trasv;

          anchorP.passo_trasv = 64d;
          saSel.spinotto.foratura.passo_trasv = anchorP.passo_trasv;
          saSel.spinotto.dist_a2 = anchorP.passo_trasv;
          saSel.spinotto.foratura.numero_file_trasv = 1;
          anchorP.numero_file_trasv = saSel.spinotto.foratura.numero_file_trasv;

          c1 = saSel.Lb - anchorP.dist_lato_trasv - saSel.s;
          d1 = Math.Min(20d, c1 * Math.Tan(saSel.anima_alfa));

          p1 = new double[2] { c1, anchorP.dist_lato_long };

          p2 = new double[2] { p1[0], p1[1] };
          while (true)
          {
            if ((p2[1]) <= (d1 + anchorP.d / 2))
            {
              p2[1] += (anchorP.passo_long);
            }
            else
            {
              fCorrente = new clForo();
              fCorrente.d = anchorP.d;
              fCorrente.Pin = new double[2] { p2[0], p2[1] };

              anchorP.Fori.Add(fCorrente);
              fCorrente.fila = 0;

              p2[1] = p2[1] + (anchorP.passo_long);

              if ((p2[1] - anchorP.d > saSel.H + d1))
              {
                break;
              }
            }
          }
          saSel.spinotto.foratura.numero_file_long = anchorP.Fori.Count;
          anchorP.numero_file_long = saSel.spinotto.foratura.numero_file_long;

          piastra2.dist_a4_e2 = anchorP.dist_lato_trasv;
          piastra2.dist_a3_e1 = anchorP.dist_lato_long;
          piastra2.dist_a1_p1 = anchorP.passo_long;
          piastra2.dist_a2_p2 = anchorP.passo_trasv;

          piastra.dist_a4_e2 = alaForatura.dist_lato_trasv;
          piastra.dist_a3_e1 = alaForatura.dist_lato_long;
          piastra.dist_a1_p1 = alaForatura.passo_long;
          piastra.dist_a2_p2 = alaForatura.passo_trasv;
        }
      }

      // Type 3 repeats the type 1 layout with a transverse flange pitch of 18 instead of 17 and 11
      // mm anchor holes instead of 9 mm. It also sets chiodatura.
      if (saSel.ntipo == 3)
      {
        saSel.chiodatura = 1;
        alaForatura.d = 5d;
        saSel.connettore_ala.foratura.d = alaForatura.d;
        alaForatura.passo_long = 16d;
        saSel.connettore_ala.foratura.passo_long = alaForatura.passo_long;
        saSel.connettore_ala.dist_a1 = alaForatura.passo_long;
        alaForatura.dist_lato_long = 8d;
        saSel.connettore_ala.foratura.dist_lato_long = alaForatura.dist_lato_long;
        alaForatura.dist_lato_trasv = 8d;
        saSel.connettore_ala.foratura.dist_lato_trasv = alaForatura.dist_lato_trasv;

        alaForatura.passo_trasv = 18;
        saSel.connettore_ala.foratura.passo_trasv = alaForatura.passo_trasv;
        saSel.connettore_ala.dist_a2 = alaForatura.passo_trasv;
        saSel.connettore_ala.foratura.numero_file_long = 4;
        alaForatura.numero_file_long = 4;

        p1 = new double[2] { alaForatura.dist_lato_trasv, saSel.H - alaForatura.dist_lato_long };

        between_offset = 3;

        p2 = new double[2] { p1[0], p1[1] };

        do
        {
          fCorrente = new clForo();
          fCorrente.d = alaForatura.d;
          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          alaForatura.Fori.Add(fCorrente);
          fCorrente.fila = 0;

          between_offset = between_offset + 1;
          if (between_offset == 4)
          {
            p2[1] = p2[1] - alaForatura.passo_long;
            between_offset = 0;
          }

          p2[1] = p2[1] - alaForatura.passo_long;
        } while ((p2[1] - alaForatura.d >= 0d));

        p1 = new double[2] { alaForatura.dist_lato_trasv + alaForatura.passo_trasv, saSel.H - 2 * alaForatura.dist_lato_long };
        between_offset = 1;
        p2 = new double[2] { p1[0], p1[1] };

        do
        {
          fCorrente = new clForo();
          fCorrente.d = alaForatura.d;
          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          alaForatura.Fori.Add(fCorrente);
          fCorrente.fila = 1;

          between_offset = between_offset + 1;
          if (between_offset == 4)
          {
            p2[1] = p2[1] - alaForatura.passo_long;
            between_offset = 0;
          }

          p2[1] = p2[1] - alaForatura.passo_long;
        } while ((p2[1] - alaForatura.d >= 0d));

        between_offset = alaForatura.Fori.Count;
        for (int i11 = 0; i11 < between_offset; i11++)
        {
          fCorrente = new clForo();
          fCorrente.d = alaForatura.d;

          p2[0] = saSel.La - (alaForatura.Fori[i11].Pin[0]);
          p2[1] = alaForatura.Fori[i11].Pin[1];

          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          alaForatura.Fori.Add(fCorrente);
          fCorrente.fila = alaForatura.Fori[i11].fila + 2;
        }

        anchorF.d = 11d;
        saSel.ancorante_foro_d = anchorF.d;
        saSel.ancorante.Punti_Ancoraggio.Clear();
        anchorF.passo_long = 40d;
        anchorF.dist_lato_long = 24d;
        anchorF.dist_lato_trasv = 14d;
        anchorF.passo_trasv = saSel.La - 38d;
        anchorF.numero_file_long = 2;
        p1 = new double[2] { anchorF.dist_lato_trasv, saSel.H - anchorF.dist_lato_long };
        p2 = new double[2] { p1[0], p1[1] };
        between_offset = 0;

        do
        {
          dispari = func_is_dispari(between_offset);
          dx = dispari * 5;
          p2[0] = p1[0] + dx;
          fCorrente = new clForo();
          fCorrente.d = anchorF.d;
          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          anchorF.Fori.Add(fCorrente);
          fCorrente.numero = func_is_dispari(anchorF.Fori.Count);
          fCorrente.fila = 0;

          if (dispari == 1)
          {
            fCorrente.tag = "anc";
          }

          between_offset = between_offset + 1;
          p2[1] = p2[1] - anchorF.passo_long;
        } while ((p2[1] - anchorF.d >= 0d));

        between_offset = anchorF.Fori.Count;
        for (int i12 = 0; i12 < between_offset; i12++)
        {
          fCorrente = new clForo();
          fCorrente.d = anchorF.d;

          p2[0] = saSel.La - (anchorF.Fori[i12].Pin[0]);
          p2[1] = anchorF.Fori[i12].Pin[1];

          fCorrente.Pin = new double[2] { p2[0], p2[1] };
          anchorF.Fori.Add(fCorrente);
          fCorrente.numero = func_is_dispari(anchorF.Fori.Count - between_offset);
          fCorrente.fila = 1;
          fCorrente.tag = anchorF.Fori[i12].tag;
          dispari = func_is_dispari(i12 + 1);
          if (dispari == 1)
          {
            fCorrente.tag = "anc";
          }
        }

        num_fori_ancoranti = anchorF.Fori.Count;
        if (saSel.ancoranti_num[saSel.ancorante_tipo] <= 0)
        {
          saSel.ancoranti_num[saSel.ancorante_tipo] = num_fori_ancoranti;
        }
        if (saSel.ancoranti_num[saSel.ancorante_tipo] > num_fori_ancoranti)
        {
          saSel.ancoranti_num[saSel.ancorante_tipo] = num_fori_ancoranti;
        }

        num_ancoranti_selez = saSel.ancoranti_num[saSel.ancorante_tipo];
        num_ancoranti_max = num_fori_ancoranti / 2;
        ignora_controllo = true;
        if (num_ancoranti_selez < num_fori_ancoranti)
        {
          ignora_controllo = false;
        }
        for (int i13 = 0; i13 < num_ancoranti_max; i13++)
        {
          numero = func_is_dispari(i13 + 1);

          fCorrente = anchorF.Fori[i13];

          p2 = new double[2] { fCorrente.Pin[0] - 0 * bloccoP.StaffaAlu.La / 2, fCorrente.Pin[1] - 0 * bloccoP.StaffaAlu.H / 2 };

          if (numero == 1 | ignora_controllo == true)
          {
            saSel.ancorante.Punti_Ancoraggio.Add(p2);
          }
        }
        for (int i14 = 0; i14 < num_ancoranti_max; i14++)
        {
          numero = func_is_dispari(i14 + 1);
          fCorrente = anchorF.Fori[i14 + num_ancoranti_max];
          p2 = new double[2] { fCorrente.Pin[0] - 0 * bloccoP.StaffaAlu.La / 2, fCorrente.Pin[1] - 0 * bloccoP.StaffaAlu.H / 2 };

          if (numero == 1 | ignora_controllo == true)
          {
            saSel.ancorante.Punti_Ancoraggio.Add(p2);
          }
        }
        if (saSel.con_fori != 0)
        {
          anchorP.d = 13d;
          saSel.spinotto.foratura.d = anchorP.d;
          anchorP.passo_long = 40d;
          saSel.spinotto.foratura.passo_long = anchorP.passo_long;
          saSel.spinotto.dist_a1 = anchorP.passo_long;
          anchorP.dist_lato_long = 20d;
          saSel.spinotto.foratura.dist_lato_long = anchorP.dist_lato_long;
          anchorP.dist_lato_trasv = 23.4;
          saSel.spinotto.foratura.dist_lato_trasv = anchorP.dist_lato_trasv;

          anchorP.passo_trasv = 40;
          saSel.spinotto.foratura.passo_trasv = anchorP.passo_trasv;
          saSel.spinotto.dist_a2 = anchorP.passo_trasv;
          saSel.spinotto.foratura.numero_file_trasv = 1;
          anchorP.numero_file_trasv = saSel.spinotto.foratura.numero_file_trasv;

          c1 = saSel.Lb - anchorP.dist_lato_trasv - saSel.s;
          d1 = Math.Min(20d, c1 * Math.Tan(saSel.anima_alfa));

          // Same x as c1 above, so the dowel column matches type 1's position for equal Lb and s.
          p1 = new double[2] { saSel.Lb - anchorP.dist_lato_trasv - saSel.s, anchorP.dist_lato_long };

          p2 = new double[2] { p1[0], p1[1] - 120 };
          while (true)
          {
            if ((p2[1]) <= (d1 + anchorP.d / 2))
            {
              p2[1] += (anchorP.passo_long);
            }
            else
            {
              fCorrente = new clForo();
              fCorrente.d = anchorP.d;
              fCorrente.Pin = new double[2] { p2[0], p2[1] };

              anchorP.Fori.Add(fCorrente);
              fCorrente.fila = 0;

              p2[1] = p2[1] + (anchorP.passo_long);

              if ((p2[1] - anchorP.d > saSel.H + d1))
              {
                break;
              }
            }
          }
          saSel.spinotto.foratura.numero_file_long = anchorP.Fori.Count;
          anchorP.numero_file_long = saSel.spinotto.foratura.numero_file_long;

          piastra2.dist_a4_e2 = anchorP.dist_lato_trasv;
          piastra2.dist_a3_e1 = anchorP.dist_lato_long;
          piastra2.dist_a1_p1 = anchorP.passo_long;
          piastra2.dist_a2_p2 = anchorP.passo_trasv;

          piastra.dist_a4_e2 = alaForatura.dist_lato_trasv;
          piastra.dist_a3_e1 = alaForatura.dist_lato_long;
          piastra.dist_a1_p1 = alaForatura.passo_long;
          piastra.dist_a2_p2 = alaForatura.passo_trasv;
        }
        // With con_fori equal to 1 this writes the same dowel count that was just set, since the
        // dowel block has already run.
        if (saSel.con_fori == 1)
        {
          saSel.spinotto.foratura.numero_file_long = anchorP.Fori.Count;
          anchorP.numero_file_long = saSel.spinotto.foratura.numero_file_long;
        }
      }

      // For types 1 to 3 the list was cleared and refilled above. For type 0 or any other ntipo it
      // was not cleared, so the count reflects whatever points it already held.
      saSel.ancorante.numero_elementi = saSel.ancorante.Punti_Ancoraggio.Count();

      // W2 is the sum of the squared y coordinates of all flange holes; x plays no part. For the
      // type 0 example with H = 100, row 0 gives 20475 and row 1 gives 16087.5, so W2 = 36562.5.
      dx = 0d;
      foreach (clForo foroCorr in alaForatura.Fori)
      {
        dx += Math.Pow(foroCorr.Pin[1], 2);
      }
      alaForatura.W2 = dx;
    }
  }
}
