/*
 * Static routines on platform-frame walls: they measure where each wall's ends sit relative to its
 * alignment line, find how an upper wall's segments overlap the wall below, and carry the upper
 * wall's axial force, shear and moment down into the lower wall's Sollecitazioni_Scarichi lists.
 * In Arr_Lx, column 0 is used as a segment's length and column 1 as its start position, while
 * columns 15 and 16 receive left and right margins. paretePF_calcola_scarichi_parete_superiore
 * reads scostamenti_fili of both walls and the upper wall's own Sollecitazioni_Scarichi, so the
 * offsets must be computed first and the upper wall processed before the one beneath it. Other
 * routines add a floor load to a wall and give a wind pressure coefficient from an angle. Others
 * copy combined actions onto framed openings, check snow and wind input into XML report nodes, and
 * merge default hardware archives into a structure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
  partial class clFunctionsGen
  {
    /// <summary>
    /// For each lower-wall segment that an upper-wall segment overlaps, writes how far the upper
    /// wall reaches past the segment's left and right ends into columns 15 and 16 of parete.Arr_Lx.
    /// With no upper wall those two columns are zeroed, and with no lower wall nothing happens. The
    /// returned string is always empty, and a failure only shows a message box.
    /// </summary>
    public static string paretePF_calcola_ingombri_parete_superiore(ref clParete_PlatformFrame parete, ref clParete_PlatformFrame parete_sup)
    {
      string msg = "";
      int i = 0;
      if (parete == null) { return msg; }
      if (parete_sup == null)
      {
        // Clears the margins for every segment so values from an earlier run do not remain when
        // there is no wall above.
        for (i = 0; i < parete.Arr_Lx.GetLength(0); i++)
        {
          if (parete.Arr_Lx.GetLength(1) >= 15) { parete.Arr_Lx[i, 15] = 0; parete.Arr_Lx[i, 16] = 0; }
        }
        return msg;
      }
      // Difference between the two walls' start offsets along the alignment line, as filled in by
      // paretePF_calcola_scostamenti_da_fili; the next line takes the same difference for the end
      // offsets.
      double offset_scost = parete_sup.scostamenti_fili[0] - parete.scostamenti_fili[0];
      double offset_scost_fin = parete_sup.scostamenti_fili[2] - parete.scostamenti_fili[2];

      double ini_x_m = 0;
      double fin_x_m = 0;

      try
      {
        double ini_x_s, fin_x_s, dx_ini, dx_fin, scar_dx, scar_sx;
        double distribrato_I_N;
        int j;
        // Every pair of upper segment i and lower segment j is tested, so when several upper
        // segments overlap one lower segment, the last of them in order sets its margins.
        for (i = 0; i < parete_sup.Arr_Lx.GetLength(0); i++)
        {
          ini_x_s = parete_sup.Arr_Lx[i, 1];
          // Column 0 is read first as the length, then the start is added to give the end
          // position.
          fin_x_s = parete_sup.Arr_Lx[i, 0];
          fin_x_s = fin_x_s + ini_x_s;
          for (j = 0; j < parete.Arr_Lx.GetLength(0); j++)
          {
            ini_x_m = parete.Arr_Lx[j, 1];
            distribrato_I_N = parete.Arr_Lx[j, 0];
            fin_x_m = ini_x_m + distribrato_I_N;

            // Inclusive overlap test: segments that only touch at one end still count.
            if ((fin_x_m >= ini_x_s) & (ini_x_m <= fin_x_s))
            {
              dx_ini = 0;
              dx_fin = 0;
              // Aperture[j - 1] is taken as the opening to the left of segment j and Aperture[j]
              // as the one to its right, so the first segment has no left opening and the last has
              // no right one.
              if (j > 0) { dx_ini = parete.Aperture[j - 1].b; }
              // The lower wall's segment count sets the limit here, matching Aperture[j] read for
              // the lower wall.
              if (j < (parete.Arr_Lx.GetLength(0) - 1)) { dx_fin = parete.Aperture[j].b; }

              scar_sx = 0;
              // Outer ends use the offset difference instead of the overlap: the first segment
              // gets minus the start difference, so an upper wall starting 0.2 further along gives
              // -0.2. Inner ends take the overlap capped at half the neighbouring opening: a lower
              // start of 2.0, an upper start of 1.5 and a left opening 0.8 wide give min(0.5, 0.4)
              // = 0.4.
              if (j == 0) { parete.Arr_Lx[j, 15] = -offset_scost; }
              else { scar_sx = ini_x_m - ini_x_s; scar_sx = Math.Min(scar_sx, dx_ini / 2); parete.Arr_Lx[j, 15] = scar_sx; }
              
              scar_dx = 0;
              if (j == parete.Arr_Lx.GetLength(0) - 1) { parete.Arr_Lx[j, 16] = offset_scost_fin; }
              else
              {
                // Same rule on the right: the distance by which the upper segment ends past the
                // lower one, limited to half of Aperture[j].b.
                scar_dx = fin_x_s - fin_x_m;
                scar_dx = Math.Min(scar_dx, dx_fin / 2);
                parete.Arr_Lx[j, 16] = scar_dx;
              }
            }
          }
        }
      }
      catch (Exception exc) { MessageBox.Show("Impossibile calcolare gli scarichi sulla parete " + parete.numero.ToString() + " (piano " + parete.piano.ToString() + ") : \n\n" + exc.Message + " \n\n cod err 69777"); }



      return msg;
    } // end func paretePF_calcola_ingombri_parete_superiore

    /// <summary>
    /// Rebuilds parete.Sollecitazioni_Scarichi with one entry per action of the wall. If an upper
    /// wall exists and fits within this one, it then adds what that wall transmits: first as a
    /// trapezoidal distributed load through func_calcola_sollecitazione, then by adding each upper
    /// segment's N and moment into the lower segment that fully contains it. Returns an empty
    /// string on success or when there is no upper wall, and otherwise a message saying why the
    /// transfer was skipped.
    /// </summary>
    public static string paretePF_calcola_scarichi_parete_superiore(ref clParete_PlatformFrame parete, ref clStruttura_platform_frame struttura, ref AxVDProLib5.AxVDPro VD)
    {
      string msg = "";

      // A null result means there is no wall above; the lists are still rebuilt below, so every
      // wall ends up with one entry per action.
      clParete_PlatformFrame parete_sup = find_pareteSup(ref parete, ref struttura);

      // calcola gli ingombri della parete superiore sulla sottostante
      paretePF_calcola_ingombri_parete_superiore(ref parete, ref parete_sup);

      parete.Sollecitazioni_Scarichi = new List<clSollecitazione>();
      clSollecitazione scaricoNew;
      foreach (clSollecitazione sollecitazione in parete.Sollecitazioni)
      {
        scaricoNew = new clSollecitazione();
        scaricoNew.condizione_numero = sollecitazione.condizione_numero;
        scaricoNew.numero = sollecitazione.numero;
        scaricoNew.tag = sollecitazione.tag;
        // Sized to this wall's segment count, so index k later runs over the rows of
        // parete.Arr_Lx.
        scaricoNew.inizializza(parete.Arr_Lx.GetLength(0));
        parete.Sollecitazioni_Scarichi.Add(scaricoNew);
      }

      if (parete_sup == null) { return msg; }

      int i = 0;
      int j;
      int k;

      double scost_sx = parete_sup.scostamenti_fili[0] - parete.scostamenti_fili[0];
      double scost_dx = parete_sup.scostamenti_fili[2] - parete.scostamenti_fili[2];
      // A negative start difference or a positive end difference means the upper wall extends past
      // this one at that end, and the transfer is refused.
      if ((scost_sx < 0) || (scost_dx > 0)) { msg = "Impossibile calcolare correttamente le sollecitazioni e gli ancoraggi: la parete superiore " + parete_sup.numero.ToString() + " sporge rispetto alla sottostante " + parete.numero.ToString() + "\n "; return msg; }

      // Action i of the upper wall is paired with action i of this wall, so all three lists must
      // have the same length. The upper wall's Sollecitazioni_Scarichi must already be built,
      // which requires that wall to have been processed earlier.
      if ((parete_sup.Sollecitazioni.Count != parete.Sollecitazioni.Count) || (parete_sup.Sollecitazioni.Count != parete_sup.Sollecitazioni_Scarichi.Count)) { msg = "Impossibile calcolare correttamente gli scarichi della parete superiore per la parete "; return msg; }

      double dist_inizio, dist_fine, dB;
      double ini_x_p, pos_distribuito_I_N, fin_x_p;
      double dist2_ini, dist2_fin, fin_x;
      double N_dist, V_dist, N_M, e_dist, delta_sx, delta_dx;
      clSollecitazione sollecitazione_pareteSup, wN;
      clSovraccarico distribPru;

      for (i = 0; i < parete_sup.Sollecitazioni_Scarichi.Count; i++)
      {
        sollecitazione_pareteSup = parete_sup.Sollecitazioni[i];
        wN = new clSollecitazione();
        wN.inizializza(sollecitazione_pareteSup.N.Length);

        // calcola i carichi distribuiti trasmessi dalla parete superiore a quella sottostante
        for (j = 0; j < parete_sup.Sollecitazioni_Scarichi[i].N.Length; j++)
        {
          // Each segment is guarded on its own: an exception shows a message, and the loop
          // continues with the next segment.
          try
          {
            // Totals for upper segment j are its own action plus what it received from above. The
            // moment adds shear times the wall height to each axial force times its eccentricity,
            // and the eccentricity is that moment over the total N. Example: N 10 and moment 2
            // give e = 0.2; on a segment 0.3 long this is clamped to 0.15, while wN.M keeps the
            // unclamped 2.
            N_dist = parete_sup.Sollecitazioni_Scarichi[i].N[j] + parete_sup.Sollecitazioni[i].N[j];
            V_dist = parete_sup.Sollecitazioni_Scarichi[i].V[j] + parete_sup.Sollecitazioni[i].V[j];
            N_M = V_dist * parete_sup.h + parete_sup.Sollecitazioni_Scarichi[i].N[j] * parete_sup.Sollecitazioni_Scarichi[i].e[j];
            N_M = N_M + parete_sup.Sollecitazioni[i].N[j] * parete_sup.Sollecitazioni[i].e[j];
            e_dist = N_M / N_dist;
            // Double division by zero yields infinity or NaN rather than throwing, so resetting
            // the value after the division is enough when N is zero.
            if (N_dist == 0) { e_dist = 0; }

            wN.N[j] = N_dist;
            wN.V[j] = V_dist;
            if (Math.Abs(e_dist) > parete_sup.Arr_Lx[j, 0] / 2) { e_dist = Math.Sign(e_dist) * parete_sup.Arr_Lx[j, 0] / 2; }
            wN.e[j] = e_dist;
            wN.M[j] = N_M;

            // Adding the start difference moves the upper segment's start into the lower wall's
            // coordinates.
            dist_inizio = parete_sup.Arr_Lx[j, 1] + scost_sx;
            dist_fine = dist_inizio + parete_sup.Arr_Lx[j, 0];
            dB = Math.Abs(dist_inizio - dist_fine);

            distribPru = new clSovraccarico();
            distribPru.carico.distribuito = true;
            distribPru.dXin = dist_inizio;
            distribPru.L = dB;
            // Load per unit length, negative for a downward force; a zero-length segment leaves
            // carico_pp untouched.
            if (dB > 0) { distribPru.carico.carico_pp = -N_dist / dB; }

            distribPru.distribuito_rate_in_fin = new double[2];
            // The end factors give a trapezoidal distribution, 1 ± 6e/L written here as 1 ± 6e/dB.
            // Example: e = 0.1 and dB = 1.2 give 1.5 and 0.5.
            distribPru.distribuito_rate_in_fin[0] = 1 + 6 * e_dist / dB;
            distribPru.distribuito_rate_in_fin[1] = 1 - 6 * e_dist / dB;

            // chiama funzione che integra la sollecitazione
            func_calcola_sollecitazione(-N_dist / 1000, distribPru, parete.Sollecitazioni_Scarichi[i], parete, -90, ref VD);
          }
          catch (Exception exc) { MessageBox.Show("Impossibile calcolare gli scarichi sulla parete " + parete.numero.ToString() + " (piano " + parete.piano.ToString() + ") : \n\n" + exc.Message + " \n\n cod err 69775"); }
        }

        try
        {
          // Second pass over the same action: each upper segment lying entirely within a lower
          // segment adds its totals from wN there. Segments that only partly overlap pass the
          // outer test but add nothing in this pass.
          for (j = 0; j < parete_sup.Arr_Lx.GetLength(0); j++)
          {
            ini_x_p = parete_sup.Arr_Lx[j, 0];
            pos_distribuito_I_N = parete_sup.Arr_Lx[j, 1];
            fin_x_p = pos_distribuito_I_N + ini_x_p;
            for (k = 0; k < parete.Arr_Lx.GetLength(0); k++)
            {
              dist2_ini = parete.Arr_Lx[k, 1];
              dist2_fin = parete.Arr_Lx[k, 0];
              fin_x = dist2_ini + dist2_fin;

              if ((fin_x >= pos_distribuito_I_N) & (dist2_ini <= fin_x_p))
              {
                if ((dist2_ini <= pos_distribuito_I_N) & (fin_x >= fin_x_p))
                {
                  // Example: a lower segment from 0 to 3 and an upper one from 0.5 to 2.0 give
                  // margins 0.5 and 1.0, so the eccentricity shifts by -0.25, the distance between
                  // the centres 1.25 and 1.5.
                  delta_sx = pos_distribuito_I_N - dist2_ini;
                  delta_dx = fin_x - fin_x_p;
                  // The eccentricity is moved by half the difference between the left and right
                  // margins, which shifts it from the centre of the upper segment to the centre of
                  // the lower one.
                  double eNEW = wN.e[j] + (delta_sx - delta_dx) / 2;
                  if (Math.Abs(eNEW) > parete.Arr_Lx[k, 0] / 2) { eNEW = (Math.Sign(eNEW)) * parete.Arr_Lx[k, 0] / 2; }
                  // Moments are combined before N is added: an existing N 5 at e 0.1 gives 0.5,
                  // and a new N 10 at e -0.2 gives -2.0, so the total moment -1.5 over N 15 gives
                  // e = -0.1.
                  double scaricoM = parete.Sollecitazioni_Scarichi[i].N[k] * parete.Sollecitazioni_Scarichi[i].e[k];
                  scaricoM = scaricoM + (wN.N[j] * eNEW);

                  parete.Sollecitazioni_Scarichi[i].N[k] = parete.Sollecitazioni_Scarichi[i].N[k] + wN.N[j];
                  parete.Sollecitazioni_Scarichi[i].e[k] = scaricoM / parete.Sollecitazioni_Scarichi[i].N[k];
                      
                  // The combined eccentricity is kept within half the lower segment's length, and
                  // it is set to zero when either N or the moment is zero.
                  if (Math.Abs(parete.Sollecitazioni_Scarichi[i].e[k]) > parete.Arr_Lx[k, 0] / 2) { parete.Sollecitazioni_Scarichi[i].e[k] = Math.Sign(parete.Sollecitazioni_Scarichi[i].e[k]) * parete.Arr_Lx[k, 0] / 2; }

                  if (parete.Sollecitazioni_Scarichi[i].N[k] == 0 || scaricoM == 0) { parete.Sollecitazioni_Scarichi[i].e[k] = 0; }
                  if (parete.Sollecitazioni_Scarichi[i].e[k] == 0 || scaricoM != 0) { parete.Sollecitazioni_Scarichi[i].M[k] = scaricoM; }
                }
              }
            }
          }
        }
        catch (Exception exc) { MessageBox.Show("Impossibile calcolare gli scarichi sulla parete " + parete.numero.ToString() + " (piano " + parete.piano.ToString() + ") : \n\n" + exc.Message + " \n\n cod err 69777"); }
      }
      return msg;
    } // end func paretePF_calcola_scarichi_parete_superiore


    /// <summary>
    /// Projects the wall's start point Pin and end point Pfin onto the line through filo_in and
    /// filo_fin. For each end, the distance d from the line's matching point and the angle relative
    /// to the line's direction give an along-line offset d·cos and an across-line offset -d·sin.
    /// These are stored in entries 0 and 1 for the start and in entries 2 and 3 for the end.
    /// Example: a start lying 2 away along the line's direction gives 2 and 0.
    /// </summary>
    public static void paretePF_calcola_scostamenti_da_fili(ref clParete_PlatformFrame parete, ref AxVDProLib5.AxVDPro VD)
    {
      if (parete == null) { return; }
      // Without both alignment points nothing is computed, and any previous scostamenti_fili stays
      // in place.
      if ((parete.filo_fin == null) || (parete.filo_in == null)) { return; }

      double tempd = 0;

      double[] Pin = { parete.Pin[0], parete.Pin[1] };
      double[] Pfin = { parete.Pfin[0], parete.Pfin[1] };
      double[] pins = { parete.filo_in.x, parete.filo_in.y };
      double[] pfins = { parete.filo_fin.x, parete.filo_fin.y };

      geomAngle(Pin, Pfin);
      double angleF = geomAngle(pins, pfins);

      //***************************
      // calcolo scostamento ini
      //***************************
      double[] P2 = geomPolar(Pin, angleF + Math.PI / 2, 1000);
      // The perpendicular through Pin, 1000 long, must meet the alignment line; if it does not,
      // the method stops before a new array is made.
      double[] inters = geomInters(0, Pin, P2, pins, pfins);
      if (inters == null) { return; }
      // Because the array is fresh, a point at distance 0 leaves its entries at zero, and an early
      // return at the end leaves entries 2 and 3 at zero.
      parete.scostamenti_fili = new double[4];

      double ang = geomAngle(pins, Pin);
      double ang_Rel = ang - angleF + 0;
      tempd = geomDistance(pins, Pin);
      if (tempd != 0)
      {
        parete.scostamenti_fili[1] = -tempd * Math.Sin(ang_Rel);
        parete.scostamenti_fili[0] = tempd * Math.Cos(ang_Rel);
      }
      //**************************
      // calcolo scostamento fin
      //**************************
      P2 = geomPolar(Pfin, (angleF + Math.PI / 2), 1000);
      inters = geomInters(0, Pfin, P2, pins, pfins);
      if (inters == null) { return; }

      ang = geomAngle(pfins, Pfin);
      ang_Rel = ang - angleF + 0;

      tempd = geomDistance(pfins, Pfin);
      if (tempd != 0)
      {
        parete.scostamenti_fili[3] = -tempd * Math.Sin(ang_Rel);
        parete.scostamenti_fili[2] = tempd * Math.Cos(ang_Rel);
      }
    }


    /// <summary>
    /// Creates a load from floor number numero and fills its weights from that floor. It spans the
    /// load over the whole wall with zero end offsets, numbers it one past the wall's current load
    /// count and appends it to parete.carichi. Returns null, without touching the wall, when the
    /// list is null or the floor is not found.
    /// </summary>
    public static clSovraccarico paretePF_add_solaio_new(ref clParete_PlatformFrame parete, ref List<clSolaioLegno> Solai,  int numero)
    {
      if (Solai == null) { return null; }

      clSovraccarico wsovr;
      clSolaioLegno wsol;
      wsol = func_find_solaioLegno("", numero, ref Solai);
      if (wsol == null) { return null; }
      wsovr = new clSovraccarico();

      wsovr.solaio_numero = wsol.numero; // indica il numero del solaio
      wsovr.descrizione = wsol.descrizione;
      wsovr.solaio_carico_automatico = (Double)1;
      wsovr.carico.copia_da_carico(wsol.carico);
      wsovr.carico.carico_pp = wsol.peso_proprio_KNmq();
      wsovr.carico.carico_perm = wsol.permanente_kNmq();
      // A self-weight of -1 from the floor is replaced by the computed value.
      if (wsovr.carico.carico_pp == -1) { wsovr.carico.carico_pp = wsol.peso_propio_calcolato_2(); }
      wsovr.solaio_pp_calcolato = wsol.peso_propio_calcolato_2();
      

      wsovr.dXin = (Double)0;
      wsovr.dXfin = (Double)0;
      wsovr.calcola_L_da_parete(ref parete);

      wsovr.numero = parete.carichi.Count + 1;
      wsovr.solaio_Lin_dx = (Double)0;
      wsovr.solaio_Lfin_dx = (Double)0;
      wsovr.solaio_Lfin_sx = (Double)0;
      wsovr.solaio_Lin_sx = (Double)0;


      parete.carichi.Add(wsovr);

      return wsovr;
    }


    /// <summary>
    /// Applies parete_esterna_interna to every non-null wall, or only to the wall numbered nparete
    /// when nparete is positive. The returned string is always empty.
    /// </summary>
    public static string struttura_calcola_posizione_pareti(clStruttura_platform_frame struttura,  int opt, int nparete)
    {

      string msg = "";

      foreach (clParete_PlatformFrame parete in struttura.Pareti)
      {
        if (parete != null)
        {
          if ((nparete <= 0) || (parete.numero == nparete))
          {
            parete_esterna_interna(parete, ref struttura, 0);
          }
        }
      }


      return msg;
    } // fine struttura_calcola_posizione_pareti
    //=============================

    public static double vento_coeff_cp_parete(double alfa_deg, double alfa_rad, bool b_sopravento, int num_falde, int optcalcolo, int Norma)
    {

      double wcp = 0;
      double walfa_deg = alfa_deg;

      if ((alfa_deg == 0) && (alfa_rad != 0)) { walfa_deg = ((alfa_rad) * 180 / Math.PI); }

      if (Norma == 2) { //NTC-2008

        // Angles from -5 to 5 inclusive return -0.2, or 0.2 when optcalcolo is positive, before
        // the side is considered.
        if ((walfa_deg >= -5) && (walfa_deg <= 5))
        {
          if (optcalcolo <= 0) { wcp = -0.2; }
          if (optcalcolo > 0) { wcp = 0.2; }
          return wcp;
        }

        // num_falde equal to 1 uses this branch even when b_sopravento is false.
        if (b_sopravento || num_falde == 1)
        {
          // Every angle up to -60 stops here at -0.5, so the ranges below take effect only above
          // -60: 0.8 above 75, and 0.6 + (alfa-45)/150 between 45 and 75 (for example, 0.7 at 60).
          if (walfa_deg <= -60) { return -0.5; }

          // The ranges meet at their borders: -15 gives -1.0 from both formulas, 30 gives -0.4,
          // and 45 gives 0 from this chain, with 0.6 starting just above it. With optcalcolo
          // positive, angles from 0 to 45 take alfa/75 instead, so 30 gives 0.4.
          if ((walfa_deg > -60) && (walfa_deg <= -15)) { wcp = -0.5 - (walfa_deg + 60) / 90; }
          if ((walfa_deg > -15) && (walfa_deg <= 30)) { wcp = -1 + (walfa_deg + 15) / 75; }
          if ((walfa_deg > 30) && (walfa_deg <= 45)) { wcp = -0.4 + (walfa_deg - 30) / 37.5; }
          if ((walfa_deg >= 0) && (walfa_deg <= 45) && (optcalcolo > 0)) { wcp = walfa_deg / 75; }
          if (walfa_deg > 45) { wcp = 0.6 + (walfa_deg - 45) / 150; }
          if (walfa_deg > 75) { wcp = 0.8; }
        }
        else
        {
          // sottovento
          if ((walfa_deg >= -75) && (walfa_deg <= -15)) { wcp = -0.85 + (walfa_deg + 60) / 180; }
          // The ranges share endpoints, and later lines overwrite earlier ones: -15 gives -0.6
          // from both lines, and -60 gives -0.85. Below -75 no line applies, and the coefficient
          // stays 0.
          if ((walfa_deg >= -15) && (walfa_deg <= 15)) { wcp = -(0.6); }
          if ((walfa_deg >= 15) && (walfa_deg <= 45)) { wcp = -0.6 + (walfa_deg - 15) / 100; }
          if ((walfa_deg >= 45)) { wcp = -(0.3); }
        }
        return wcp;
      }


      return wcp;
    }



    /// <summary>
    /// Covers each selected wall that is linked to a standard archive entry and has openings. For
    /// every opening with non-zero cerchiatura, it creates piedritti and architrave if missing,
    /// clears them, and gives each one clCarico per combined action, built separately so the two
    /// lists share no objects. An exception stops the whole pass and shows a message; the returned
    /// string is always empty.
    /// </summary>
    public static string struttura_ricalcola_sollecitazioni_con_cerchiature(clStruttura_platform_frame struttura, clProgetto progetto, int opt, int nparete)
    {
      string msg = "";

      try
      {
        clCarico wc;
        foreach (clParete_PlatformFrame parete in struttura.Pareti)
        {
          if (parete != null)
          {
            if ((nparete <= 0) || (parete.numero == nparete))
            {
              if ((parete.num_archivio_std <= 0) || (parete.Aperture.Count == 0))
              {
                continue;
              }
              foreach (clApertura apertura in parete.Aperture)
              {
                if (apertura.cerchiatura != 0)
                {
                  if (apertura.piedritti == null) { apertura.piedritti = new clTrave(); }
                  if (apertura.architrave == null) { apertura.architrave = new clTrave(); }

                  apertura.piedritti.carichi.Clear();
                  apertura.architrave.carichi.Clear();

                  foreach (clSollecitazione sollecitazione in parete.Sollecitazioni_combinate)
                  {
                    wc = new clCarico();
                    wc.imposta_da_sollecitazione(sollecitazione, 0);
                    apertura.piedritti.carichi.Add(wc);

                    wc = new clCarico();
                    wc.imposta_da_sollecitazione(sollecitazione, 0);
                    apertura.architrave.carichi.Add(wc);
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception exc)
      {
        MessageBox.Show("Errore in fase di calcolo automatico della ridistribuzione delle sollecitazioni pareti con cerchiature:\n" + exc.Message, "Errore calcolo sollecitazioni", MessageBoxButtons.OK, MessageBoxIcon.Stop);

      }

      return msg;
    } // fine funzione struttura_ricalcola_sollecitazioni_con_cerchiature


    // ********************************
    // 
    //             VERIFICHE
    //
    // ********************************

    public static XmlNode struttura_verifica_carico_neve(clStruttura_platform_frame struttura, clProgetto progetto, int optmsgshow)
    {

      //************************************
      // controlli dati input  carico neve
      //************************************

      XmlDocument xml = new XmlDocument();
      // The Report element belongs to a new XmlDocument but is not appended to it. Nothing is
      // reported when the structure is null, when snow is off or when struttura.tipo is 2.
      XmlNode nodeRep = xml.CreateElement("Report");

      List<string> log = new List<string>();
      if (struttura == null) { return nodeRep; }
      if (progetto.ParametriCalcolo.neve_esiste == 0) { return nodeRep; } // carico neve non applicato in questa struttura

      if (struttura.tipo == 2) { return nodeRep; } // carico neve non applicato per questo tipo di stuttura

      string msg = "";
      string xml_chiave =  "controllo_carico_neve";
      string xml_titolomsg_box = "controllo dati carico neve";
      try
      {

        // A zero snow load is reported to the structure under both the verifica and controlli
        // sections, header first, while the report node gets the detail lines but not the header.
        // A message box appears only when optmsgshow is 1, and any exception is ignored.
        if (progetto.ParametriCalcolo.neve_qs == 0)
        {
          msg = "- Il carico neve è = 0 :\n";
          if (progetto.ParametriCalcolo.neve_zona == 0) { msg += "   - manca indicazione 'zona geografica'\n"; }
          log.Add(msg);
          if (optmsgshow == 1) { MessageBox.Show(msg, xml_titolomsg_box, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
          msg = "Attenzione! Verificare i dati di input del carico neve : \n ";
          struttura.xml_add_msg_marked(msg, xml_chiave, xml_titolomsg_box, "verifica", true);
          struttura.xml_add_msg_marked(msg, xml_chiave, xml_titolomsg_box, "controlli", true);
          foreach (string txt in log)
          {
            struttura.xml_add_msg_marked(txt, xml_chiave, xml_titolomsg_box, "verifica", true);
            struttura.xml_add_msg_marked(txt, xml_chiave, xml_titolomsg_box, "controlli", true);
            xml_add_msg_marked(nodeRep, txt, xml_chiave, xml_titolomsg_box, "verifica", true);
          }
        }


      }
      catch { }

      return nodeRep;
    }


    /// <summary>
    /// Checks the wind input in the same way as the snow check, returning a Report element of
    /// problems and notes.
    /// </summary>
    public static XmlNode struttura_verifica_carico_vento(clStruttura_platform_frame struttura, clProgetto progetto,  int optmsgshow)
    {

      //************************************
      // controlli dati input  carico vento
      //************************************
      XmlDocument xml = new XmlDocument();
      XmlNode nodeRep = xml.CreateElement("Report");

      List<string> log = new List<string>();
      if (struttura == null) { return nodeRep; }

      // LC is copied to every wall and every archived wall before any early return, so it is
      // updated even when wind is off.
      foreach (clParete_PlatformFrame wp in struttura.Pareti)
      {
        wp.LC = progetto.ParametriCalcolo.LC;
      }
      foreach (clParete_PlatformFrame wp in struttura.archivio_pareti)
      {
        wp.LC = progetto.ParametriCalcolo.LC;
      }


      if (progetto.ParametriCalcolo.vento_esiste == 0) { return nodeRep; } // carico vento non applicato in questa struttura

      if (struttura.tipo == 2) { return nodeRep; } // carico vento non applicato per questo tipo di stuttura

      string msg = "";
      string xml_chiave =  "controllo_carico_vento";
      string xml_titolomsg_box = "controllo dati carico vento";
      int ctrl_qs_vento = 1;
      try
      {
        // Each missing item adds a line to log and clears ctrl_qs_vento, so a zero pressure and an
        // empty list of wind conditions can both be reported in one call.
        if (progetto.ParametriCalcolo.vento_pressione == 0)
        {
          msg = "- La pressione calcolata è nulla :\n";
          if (progetto.ParametriCalcolo.vento_zona == 0) { msg += "   - manca indicazione 'zona geografica'\n"; }
          if (progetto.ParametriCalcolo.vento_ce() == 0) { msg += "   - coeff. esposizione ce = 0 "; if (progetto.ParametriCalcolo.vento_categoria_esposizione == 0) { msg += " (manca indicazione della 'categoria di esposizione')\n"; } }

          log.Add(msg);
          if (optmsgshow == 1) { MessageBox.Show(msg, xml_titolomsg_box, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
          ctrl_qs_vento = 0;
        }

        int numcond_vento = progetto.ParametriCalcolo.vento_condizioni.Count;
        if (numcond_vento == 0)
        {
          msg = "- Non sono state definite le condizioni";
          msg += " di carico del vento\n vedi 'dati di calcolo' -> 'carico vento' -> 'direzioni e condizioni di carico' -> 'numero di condizioni'";
          log.Add(msg);
          if (optmsgshow == 1) { MessageBox.Show(msg, xml_titolomsg_box, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
          ctrl_qs_vento = 0;
        }

        // When any check failed, the header, each log line and the guide note go to both of the
        // structure's sections; otherwise only the guide note goes into the report node.
        if (ctrl_qs_vento == 0)
        {
          msg = "Attenzione! Verificare i dati di input del carico vento : \n ";
          struttura.xml_add_msg_marked(msg, xml_chiave, xml_titolomsg_box, "verifica", true);
          struttura.xml_add_msg_marked(msg, xml_chiave, xml_titolomsg_box, "controlli", true);
          foreach (string txt in log)
          {
            struttura.xml_add_msg_marked(txt, xml_chiave, xml_titolomsg_box, "verifica", true);
            struttura.xml_add_msg_marked(txt, xml_chiave, xml_titolomsg_box, "controlli", true);
            xml_add_msg_marked(nodeRep, txt, xml_chiave, xml_titolomsg_box, "verifica", true);
          }

          msg = "NOTA: dalla maschera di gestione del carico vento è possibile visualizzare la guida all'input del carico vento ";
          msg += "direttamente dall'help on line presente sotto i dati di input (o dalla sezione '?' -> 'guide' -> 'apri directory guide e help' ";
          msg += "-> 'Input_Carico_Vento.pdf')";
          log.Add(msg);
          struttura.xml_add_msg_marked(msg, xml_chiave, xml_titolomsg_box, "verifica", true);
          struttura.xml_add_msg_marked(msg, xml_chiave, xml_titolomsg_box, "controlli", true);
          xml_add_msg_marked(nodeRep, msg, xml_chiave, xml_titolomsg_box, "verifica", false);

        }
        else
        {
          msg = "NOTA: dalla maschera di gestione del carico vento è possibile visualizzare la guida all'input del carico vento ";
          msg += "direttamente dall'help on line presente sotto i dati di input (o dalla sezione '?' -> 'guide' -> 'apri directory guide e help' ";
          msg += "-> 'Input_Carico_Vento.pdf')";
          xml_add_msg_marked(nodeRep, msg, xml_chiave, xml_titolomsg_box, "verifica", false);
        }

        // An explicit pressure above zero is reported whatever the outcome of the checks above.
        if (progetto.ParametriCalcolo.vento_pressione_espl > 0)
        {
          msg = "- Attenzione! E' stata assegnata una pressione del vento esplicita > 0 :\n";
          msg += "il carico vento non verrà calcolato secondo le NTC ma in base al valore assegnato manualmente.";
          struttura.xml_add_msg_marked(msg, xml_chiave, xml_titolomsg_box, "verifica", true);
          struttura.xml_add_msg_marked(msg, xml_chiave, xml_titolomsg_box, "controlli", true);
          xml_add_msg_marked(nodeRep, msg, xml_chiave, xml_titolomsg_box, "verifica", true);
          log.Add(msg);
        }

      }
      catch { }

      return nodeRep;
    }


    /// <summary>
    /// Adds to the structure any default archive entries it lacks. A fresh structure of the same
    /// tipo is initialised from the project to obtain the defaults. Each of its Archivio_HoldDown,
    /// Archivio_Angolari_scorrimento, Archivio_piastre_taglio and Archivio_tiedown entries is given
    /// a new number and appended when no existing entry matches its description. The appended
    /// objects are those of the temporary structure. Returns 0 for a null structure and 1
    /// otherwise.
    /// </summary>
    public static int struttura_integra_archivi(ref clStruttura_platform_frame struttura, ref clProgetto Progetto)
    {
      if (struttura == null) { return 0; }

      clStruttura_platform_frame struttura_test = new clStruttura_platform_frame();
      struttura_test.tipo = struttura.tipo;
      struttura_test.inizializza(ref Progetto);

      // archivio_HD_integra runs before the merge, so the duplicate test below sees its result.
      struttura.archivio_HD_integra(true);
      bool blnnew;

      foreach (clBloccoPiastre wblocco in struttura_test.Archivio_HoldDown)
      {
        if (wblocco != null)
        {
          blnnew = true;
          foreach (clBloccoPiastre wblocco1 in struttura.Archivio_HoldDown)
          {
            // Here duplicates are found by comparing angolare_descrizione on both entries. The
            // next two archives compare the existing entry's angolare_descrizione with the
            // default's descrizione, and tie-downs compare descrizione on both.
            if (wblocco1.angolare_descrizione == wblocco.angolare_descrizione) { blnnew = false; break; }
          }
          if (blnnew)
          {
            wblocco.numero = get_num_new_bloccoPiastra(ref struttura.Archivio_HoldDown, 0); // posizione e' = 0 - per right/left
            struttura.Archivio_HoldDown.Add(wblocco);
          }
        }
      }



      foreach (clBloccoPiastre wblocco in struttura_test.Archivio_Angolari_scorrimento)
      {
        if (wblocco != null)
        {
          blnnew = true;
          foreach (clBloccoPiastre wblocco1 in struttura.Archivio_Angolari_scorrimento)
          {
            if (wblocco1.angolare_descrizione == wblocco.descrizione) { blnnew = false; break; }
          }
          if (blnnew)
          {
            wblocco.numero = get_num_new_bloccoPiastra(ref struttura.Archivio_Angolari_scorrimento, 0); // posizione e' = 0 - per right/left
            struttura.Archivio_Angolari_scorrimento.Add(wblocco);
          }
        }
      }


      foreach (clBloccoPiastre wblocco in struttura_test.Archivio_piastre_taglio)
      {
        if (wblocco != null)
        {
          // Entries with the code 'piastra taglio generica' are never merged.
          if (wblocco.angolare_codice != "piastra taglio generica")
          {
            blnnew = true;
            foreach (clBloccoPiastre wblocco1 in struttura.Archivio_piastre_taglio)
            {
              if (wblocco1.angolare_descrizione == wblocco.descrizione) { blnnew = false; break; }
            }
            if (blnnew)
            {
              wblocco.numero = get_num_new_bloccoPiastra(ref struttura.Archivio_piastre_taglio, 0); // posizione e' = 0 - per right/left
              struttura.Archivio_piastre_taglio.Add(wblocco);
            }
          }
        }
      }
      

      foreach (clPiastra wpiastra in struttura_test.Archivio_tiedown)
      {
        if (wpiastra != null)
        {
          blnnew = true;
          foreach (clPiastra wpiastra1 in struttura.Archivio_tiedown)
          {
            if (wpiastra1.descrizione == wpiastra.descrizione) { blnnew = false; break; }
          }
          if (blnnew)
          {
            wpiastra.numero = get_num_new_piastra(ref struttura.Archivio_tiedown);
            struttura.Archivio_tiedown.Add(wpiastra);
            // tie_down_calcola_forature runs only on the tie-downs added here.
            tie_down_calcola_forature(wpiastra);
          }
        }
      }

      return 1;
    } // fine struttura_integra_archivi


  }
}
