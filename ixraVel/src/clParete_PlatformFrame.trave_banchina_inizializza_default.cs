/*
 * Holds the calculation and setup routines of a wall object, all working on the fields this
 * partial class shares. inizializza_default builds or reopens the XML tree and writes every
 * default value, so it must run before xmlNode_get_type, which needs XmlDoc and xRoot. The
 * stiffness, height, perimeter and flange routines read geometry fields such as b, h, colmo_x,
 * Aperture and PosTieHoldDown, and write results back into fields such as Klat_slu and Klat_arr.
 * The two sollecitazione_check methods look up a stress record by tag and create one with a free
 * number when none exists.
 */
using System;
using System.Collections.Generic;
using System.Xml;
namespace ixraVel
{
  public partial class clParete_PlatformFrame
  {
    #region definizione menu contestuale per spigoli

    /// <summary>
    /// Returns [label, key] pairs for the menu, and an empty list, never null, for any tipo other
    /// than 1 or any categoria other than "connessioni"; "vedi tutto" with key "all" is always
    /// added last.
    /// </summary>
    public System.Collections.Generic.List<string[]> ListVoci_menu(string categoria)
    {
      List<string[]> list = new List<string[]>();


      if (this.tipo == 1 && categoria == "connessioni")
      {
        string[] item = { "viti a taglio", "viti_taglio" };
        list.Add(item);

        item = new[] { "conn. scorrimento", "scorrim" };
        list.Add(item);
        item = new[] { "conn. log superiori", "log_sup" };
        list.Add(item);
        // Both extra entries depend on the same test, so they appear together whenever tag is not
        // exactly "std", including when tag is null.
        if (this.tag != "std")
        {
          item = new[] { "maschiature (extra)", "maschiature" };
          list.Add(item);
        }
        if (this.tag != "std")
        {
          item = new[] { "montanti rompitratta", "mont_rompitratta" };
          list.Add(item);
        }
        item = new[] { "vedi tutto", "all" };
        list.Add(item);
      }
      return list;
    }

    #endregion

    /// <summary>
    /// Always returns 1. A null argument loads the default HEA200 section from the archive but
    /// leaves trave_banchina.b and h as they were; only the non-null path copies the section size
    /// into the beam.
    /// </summary>
    public int imposta_trave_banchina_acciaio(clAstaAcciaio asta_acciaio)
    {
      if (asta_acciaio == null)
      {
        this.trave_banchina.asta_acciaio_data = new clAstaAcciaio();
        this.trave_banchina.asta_acciaio_data.sezioni_ammesse = "|HEA|";
        this.trave_banchina.asta_acciaio_data.sezione.tipo = 0; //renderizzata da archivio
        this.trave_banchina.asta_acciaio_data.sezione.tipologia = "HEA";
        this.trave_banchina.asta_acciaio_data.sezione.nome = "HEA200";
        clFunctionsGen.asta_acciaio_imposta_da_archivio(this.trave_banchina.asta_acciaio_data);

        return 1;
      }
      XmlDocument XmlDocTmp = new XmlDocument();

      if (this.trave_banchina.asta_acciaio_data == null) this.trave_banchina.asta_acciaio_data = new clAstaAcciaio();
      // The argument is written to a scratch XmlDocument and read back into this wall's own
      // instance, so the argument object itself is not stored.
      this.trave_banchina.asta_acciaio_data.xml_read(asta_acciaio.xml_write(ref XmlDocTmp));

      // The section data and its polyline are rebuilt from the data just read, before b and h are
      // read from it below.
      this.trave_banchina.asta_acciaio_data.imposta_da_sezione();
      this.trave_banchina.asta_acciaio_data.sezione.imposta_Pline();

      trave_banchina.b = trave_banchina.asta_acciaio_data.b;
      trave_banchina.h = trave_banchina.asta_acciaio_data.h;

      return 1;
    }


    /// <summary>
    /// The esiste flags act as 0/1 factors, so each width counts only when its part exists; e.g. a
    /// tie-down plate with b = 60 and no hold-down block gives 10 + 60 = 70.
    /// </summary>
    public double conn_rib_passo()
    {
      return 10 + this.piastra_tiedown.esiste * this.piastra_tiedown.b + this.Blocco_HoldDown.esiste * this.Blocco_HoldDown.angolare_b;
    }

    /// <summary>
    /// True only when all four conditions hold together: tipo_materiale is 1, steel data is set,
    /// the beam exists and posizione_H is 0.
    /// </summary>
    public bool bcordolo_acciaio()
    {
      if (this.trave_banchina.tipo_materiale == 1 && this.trave_banchina.asta_acciaio_data != null && this.trave_banchina.esiste == 1 && this.posizione_H == 0) return true;
      return false;
    }

    #region sle

    /// <summary>
    /// Sets Klat_slu and klat_arr_normalized and returns the same value as Klat_slu. For tipo 1,
    /// for walls with num_archivio_std below zero, or when klat_opt_connessioni is 0, it simply
    /// takes Klat; otherwise it combines each element with its joints and rescales Klat_arr in
    /// place.
    /// </summary>
    public double Klat_SLU_calcola()
    {
      if (this.tipo == 1)
      {
        Klat_slu = this.Klat;
        this.klat_arr_normalized = clFunctionsGen.Array_get_normalized(this.Klat_arr);
        return Klat;
      }

      if (this.num_archivio_std < 0 || this.klat_opt_connessioni == 0)
      {
        Klat_slu = this.Klat;
        this.klat_arr_normalized = clFunctionsGen.Array_get_normalized(this.Klat_arr);
        return Klat;
      }

      // Arr_Lx, Klat_arr and the first dimension of Klat_arr_joint are all indexed by the same
      // element number, so they must have at least this many rows.
      int numAste = this.Arr_Lx.GetLength(0);

      double Klat_sompass = 0;
      double kconn_inv = 0;

      // calcola_k_joint has to fill Klat_arr_joint before the loop reads it.
      this.calcola_k_joint();
      for (int i2 = 0; i2 < numAste; i2++)
      {
        // Elements with zero stiffness are skipped, which avoids a division by zero and leaves
        // them out of the total.
        if (this.Klat_arr[i2] == 0) continue;
        // Series springs: 1/k = 1/Klat_arr[i] + sum of 3/(2·kjoint) over the non-zero joints. For
        // example Klat_arr[i] = 1000 with one joint of 3000 gives 0.001 + 0.0005 = 0.0015, so k ≈
        // 666.7.
        kconn_inv = 1.0 / this.Klat_arr[i2];
        for (int id = 0; id < this.Klat_arr_joint.GetLength(1); id++)
        {
          if (this.Klat_arr_joint[i2, id] != 0) kconn_inv += 3.0 / (2 * this.Klat_arr_joint[i2, id]);
        }


        // The elements then act in parallel, so their combined stiffnesses are summed.
        Klat_sompass += 1.0 / kconn_inv;
      }

      Klat_slu = Klat_sompass;

      // The ratio is computed before Klat is checked, but it is only applied when Klat is
      // positive.
      double ddCoeffNormalize = Klat_slu / this.Klat;
      if (this.Klat > 0)
      {
        // Klat_arr is overwritten here, so a later call starts from the rescaled values and not
        // from the original ones.
        for (int i2 = 0; i2 < numAste; i2++)
          Klat_arr[i2] *= ddCoeffNormalize;

      }


      this.klat_arr_normalized = clFunctionsGen.Array_get_normalized(this.Klat_arr);
      return Klat_sompass;

    }

    #endregion

    #region geometria pareti

    /// <summary>
    /// With both options at 0 the stored list itself is returned, so any change made by the caller
    /// changes intersezioni_travi_data. Otherwise a new list keeps only records with dd[0] != 0;
    /// opt_contatto == 1 also requires dd[1] &lt;= 0, and opt_solo_travi &gt; 0 also requires
    /// dd[10] &lt; 0.
    /// </summary>
    public System.Collections.Generic.List<double[]> intersezioni_filter_data(int opt_solo_travi, int opt_contatto)
    {
      if (opt_solo_travi == 0 && opt_contatto == 0)
      {

        return this.intersezioni_travi_data;
      }

      List<double[]> lista_intersezioni_out = new List<double[]>();
      foreach (double[] dd in this.intersezioni_travi_data)
      {
        if (dd[0] == 0) continue;//no intersezione

        if (opt_contatto == 1)
        {
          if (dd[1] > 0) continue;//solo i contatti

        }

        // dd[10] is read even when opt_solo_travi is 0, so every record that gets this far needs
        // at least 11 entries.
        if (dd[10] >= 0 && opt_solo_travi > 0) continue;

        lista_intersezioni_out.Add(dd);
      }
      return lista_intersezioni_out;
    }

    /// <summary>
    /// Returns 1 when the wall is not tipo 2 or when every combined stress array has one N value
    /// per XLAM segment. It returns 0 when there are no segments, or when lengths differ and
    /// bmodify is false. It returns -1 when at least one array was resized. For example, with 3
    /// segments, an N of length 2 and bmodify true, change_len(3) runs and the result is -1.
    /// </summary>
    public int parete_xlam_check_sollecitazioni_tratti(bool bmodify)
    {

      int res = 1;//ok
      if (this.tipo != 2) return 1;//se non è una parete xlam esce
      if (this.XLam.ListTratti == null) return 0;
      if (this.XLam.ListTratti.Count == 0) return 0;

      int numTratti = this.XLam.ListTratti.Count;
      foreach (clSollecitazione dsoll in this.Sollecitazioni_combinate)
      {
        if (dsoll.N.Length != numTratti)
        {
          res = 0;//errore
          if (bmodify)
          {
            dsoll.change_len(numTratti);
            res = -1;
          }

        }
      }
      foreach (clSollecitazione dsoll in this.Sollecitazioni_combinate_espl)
      {
        if (dsoll.N.Length != numTratti)
        {
          res = 0;//errore
          if (bmodify)
          {
            dsoll.change_len(numTratti);
            res = -1;
          }

        }
      }
      return res;
    }

    #endregion

    #region metodi varibili interne
    /// <summary>
    /// Thin wrapper around h_x that func_hm uses for every height it samples.
    /// </summary>
    private double func_calcola_h_x(double distX)
    {
      return this.h_x(distX);
    }
    #endregion

    #region proprietà interne

    /// <summary>
    /// posizione_H == 1 hides the beam, but appoggio_tipo[0] == "1" restores the beam's own esiste
    /// flag. With the defaults from inizializza_default (posizione_H 1, all appoggio_tipo "0") the
    /// result is 0.
    /// </summary>
    public int trave_banchina_esiste()
    {
      int iout = this.trave_banchina.esiste;
      if (this.posizione_H == 1) iout = 0;
      // appoggio_tipo must already hold at least one entry; inizializza_default fills it with
      // seven.
      if (this.appoggio_tipo[0] == "1")
      {
        iout = this.trave_banchina.esiste;
      }
      return iout;
    }


    /// <summary>
    /// Returns the beam height minus affondamento, e.g. 120 − 20 = 100, or 0 when the beam is
    /// absent. For a steel cordolo it returns the section height instead and ignores affondamento.
    /// </summary>
    public double trave_banchina_h_netta(double affondamento)
    {
      if (this.trave_banchina.esiste == 0) return 0;
      int ibanchina_esiste = trave_banchina_esiste();
      if (ibanchina_esiste == 0) return 0;
      double hv = this.trave_banchina.h - affondamento;
      if (this.bcordolo_acciaio()) hv = this.trave_banchina.asta_acciaio_data.sezione.h;
      return hv;
    }

    /// <summary>
    /// Each entry is [start x, length]. For tipo 1 the whole width b is one segment; otherwise
    /// openings with y &lt;= 0 cut the beam, e.g. b = 3000 with one opening at x = 1000, width 900
    /// gives [0, 1000] and [1900, 1100].
    /// </summary>
    public System.Collections.Generic.List<double[]> trave_banchina_get_List_tratti()
    {
      List<double[]> sezTratti = new List<double[]>();
      if (this.trave_banchina.tipo == 1)
      {

        sezTratti.Add(new double[] { 0, this.b });
        return sezTratti;
      }


      //calcolato sulle aperture

      double xprec = 0;
      // Segments follow the order of Aperture, so their lengths are only non-negative when those
      // openings are listed by increasing x and do not overlap. An opening at x = 0 adds a
      // zero-length first segment.
      foreach (clApertura ap in this.Aperture)
      {
        if (ap.y > 0) continue;
        double[] tmpv = { xprec, ap.x - xprec };
        sezTratti.Add((tmpv));
        xprec = ap.x + ap.b;
      }

      double ldist = this.b - xprec;
      // No tail segment is added when the last opening reaches the end of the wall.
      if (ldist > 0) sezTratti.Add(new double[] { xprec, ldist });

      return sezTratti;
    }

    /// <summary>
    /// Returns [x, side] pairs, where side is -1 for the left flange of a tie-down, 1 for the right
    /// flange and 0 for an intermediate or end flange. Tie-down x values are taken from
    /// PosTieHoldDown one segment at a time, inside each segment's bounds.
    /// </summary>
    public System.Collections.Generic.List<double[]> trave_banchina_acciaio_get_List_pos_alette(double dist_alette_HD,
      double passo_alette, double s_ala)
    {
      //algoritmo per disporre in corrispondenza dei montanti di parete (spigoli esclusi)
      //le alette della trave banchina.
      List<double[]> tiedown_alette = new List<double[]>();
      List<double[]> sezTratti = this.trave_banchina_get_List_tratti();
      if (sezTratti == null) return tiedown_alette;
      if (sezTratti.Count == 0) return tiedown_alette;

      double dcatet = 0;
      // When s_ala is not given, the section's e is used, so trave_banchina.asta_acciaio_data must
      // be set in that case; 10 is the last resort.
      if (s_ala <= 0) s_ala = this.trave_banchina.asta_acciaio_data.sezione.e;
      if (s_ala <= 0) s_ala = 10;

      foreach (double[] item in sezTratti)
      {
        double[] xtratto = { item[0], 0 };
        double ltratto = item[1];
        List<double> lista_x = new List<double>();
        // Bounds are inclusive, and a tie-down exactly on a shared segment edge is counted in both
        // segments.
        foreach (double[] tieDwn in this.PosTieHoldDown)
        {
          if (tieDwn[0] < xtratto[0]) continue;
          if (tieDwn[0] > xtratto[0] + ltratto) continue;
          lista_x.Add(tieDwn[0]);
        }
        int icont = -1;
        foreach (double xt in lista_x)
        {
          icont++;
          if (icont > 0)
          {
            dcatet = xt - lista_x[icont - 1]; //posizione del tie down precedente
            dcatet -= dist_alette_HD;
            // Only the gap left after removing dist_alette_HD is split. For example, tie-downs at
            // 0 and 1500 with dist_alette_HD = 100 and passo_alette = 600 give 1400,
            // ceil(1400/600) = 3 steps of 466.67, and intermediate flanges at 516.67 and 983.33.
            if (dcatet > passo_alette && passo_alette > 0)
            {
              //se più di passo alette calcolo quale passo considerare nell'inteval.
              int icont_passi = (int)Math.Ceiling(dcatet / passo_alette);
              double ppasso = dcatet / icont_passi;
              for (int ip = 1; ip < icont_passi; ip++)
              {
                tiedown_alette.Add(new[] { lista_x[icont - 1] + dist_alette_HD / 2 + ppasso * ip, 0 });
              }
            }
          }
          //posizione montante su questo tie down.
          dcatet = Math.Max(item[0] + s_ala / 2, xt - dist_alette_HD / 2);
          tiedown_alette.Add(new[] { dcatet, -1 }); //-1 lato sinistro

          dcatet = Math.Min(item[0] + ltratto - s_ala / 2, xt + dist_alette_HD / 2);
          tiedown_alette.Add(new[] { dcatet, 1 }); //1 lato destro
        }
        // The count and the last entry refer to the whole output list, so the last entry may
        // belong to an earlier segment. An end flange is added when the segment end lies more than
        // 10·s_ala beyond that last entry, or when the list is still empty.
        if (tiedown_alette.Count > 0)
        {
          dcatet = tiedown_alette[tiedown_alette.Count - 1][0];
          if (item[0] + ltratto - dcatet > 10 * s_ala) tiedown_alette.Add(new[] { item[0] + ltratto - s_ala / 2, 0 });
        }
        else tiedown_alette.Add(new[] { item[0] + ltratto - s_ala / 2, 0 });
      }
      return tiedown_alette;
    }

    /// <summary>
    /// Builds the outline as a point list that runs along the bottom at y0 from left to right,
    /// dropping around openings that touch the base, then up the right side, across the top
    /// (through the ridge point when there is one) and down the left side, ending back at y0.
    /// </summary>
    public System.Collections.Generic.List<double[]> List_pt_perimetro_esterno(double y0)
    {
      //dà il perimetro della parete esclusi gli spigoli se provisti di io montante o spigoli paralleli
      List<double[]> ptperimetro = new List<double[]>();

      double[] ptTemp = { 0, y0 };
      ptperimetro.Add((ptTemp));
      double dextloghouseX0 = 0;
      double dextloghouseXL = 0;
      if (this.tipo == 1)
      {
        dextloghouseXL = this.loghouse.dL[0];
        // ptTemp is the array already stored as the first point, so this shifts the start point to
        // x = -dL[0], matching the closing point added at the end.
        ptTemp[0] -= this.loghouse.dL[0];
        dextloghouseX0 = this.loghouse.dL[1];
      }

      double dY = 0;
      double dXA = 0;
      foreach (clApertura ap in this.Aperture)
      {
        // Only openings with y <= 0 change the outline; higher openings are ignored.
        if (ap.y > 0) continue;
        dY = ap.y + ap.h;
        dXA = ap.x + ap.b;
        if (ap.x == 0)
        {
          // An opening starting at x = 0 raises the start point to dY itself instead of adding two
          // points; that value is not offset by y0.
          ptperimetro[0][1] = dY;
        }
        else
        {
          ptTemp = new[] { ap.x, y0 };
          ptperimetro.Add((ptTemp));
          ptTemp = new[] { ap.x, y0 + dY };
          ptperimetro.Add((ptTemp));
        }
        ptTemp = new[] { dXA, y0 + dY };
        ptperimetro.Add((ptTemp));

        if (dXA < this.b)
        {
          ptTemp = new[] { dXA, y0 };
          ptperimetro.Add((ptTemp));
        }

      }
      // dXA is the right edge of the last opening processed, or 0 when there was none, so the
      // bottom-right corner is added unless that opening reaches b.
      if (dXA < this.b)
      {
        ptTemp = new[] { this.b + dextloghouseX0, y0 };
        ptperimetro.Add((ptTemp));
      }

      ptTemp = new[] { this.b + dextloghouseX0, this.h + this.scostamenti_z_sup[1] };
      ptperimetro.Add((ptTemp));
      double xcolmo = this.colmo_x;
      // The ridge point is added only when colmo_h and colmo_x are both non-zero with the same
      // sign.
      if (this.colmo_h * xcolmo > 0)
      {
        ptTemp = new[] { this.colmo_x, this.h + this.scostamenti_z_sup[0] + this.colmo_h };
        ptperimetro.Add((ptTemp));
      }
      ptTemp = new[] { -dextloghouseXL, this.h + this.scostamenti_z_sup[0] };
      ptperimetro.Add((ptTemp));
      ptTemp = new[] { -dextloghouseXL, y0 };
      ptperimetro.Add((ptTemp));
      return ptperimetro;
    }

    /// <summary>
    /// Removes every load with solaio_numero &gt; 0, walking backwards so RemoveAt does not shift
    /// entries still to be visited. Any exception is shown in a message box, and the method still
    /// returns 1.
    /// </summary>
    public int delete_carichi_solaio()
    {
      try
      {
        int _cnt = this.carichi.Count;
        for (int i = _cnt - 1; i >= 0; i--)
        {
          if (this.carichi[i].solaio_numero > 0) this.carichi.RemoveAt(i);
        }
      }
      catch (Exception e)
      {
        System.Windows.Forms.MessageBox.Show(
          "Impossibile eliminare i carichi di solaio sulla parete " + this.numero + ":" + "\n\n" + e.Message, "elimina carichi solaio",
          System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
      }
      return 1;
    }
    #endregion

    #region metodi per calcolo altezza media parete

    /// <summary>
    /// Average height between xin and xfin. A reversed range only shows a message and the
    /// calculation continues; an empty range returns the height at that point.
    /// </summary>
    public double func_hm(double xin, double xfin)
    {
      double hmedio, hini, hfin, area;
      hmedio = this.h; hini = this.h; hfin = this.h; area = 0;
      if (xin > xfin)
      {
        System.Windows.Forms.MessageBox.Show("Verificare Xin, Xfin parete " + this.numero);
      }
      if (xin == xfin)
      {
        hmedio = func_calcola_h_x(xin);
        return hmedio;
      }

      // With no ridge inside the interval the height is linear, so the mean of the two end heights
      // is exact.
      if (xin >= this.colmo_x || xfin <= this.colmo_x || this.colmo_h == 0)
      {
        //tutto tratto con falda o piana
        hini = func_calcola_h_x(xin);
        hfin = func_calcola_h_x(xfin);
        hmedio = (hini + hfin) / 2;
        return hmedio;
      }
      else
      {
        double hmezzo = func_calcola_h_x(this.colmo_x);
        hini = func_calcola_h_x(xin);
        hfin = func_calcola_h_x(xfin);

        // Trapezoid areas on each side of the ridge, between the heights at the two ends and at
        // the ridge.
        area = (this.colmo_x - xin) * (hini + hmezzo) / 2;
        area += (xfin - this.colmo_x) * (hfin + hmezzo) / 2;
        // For example xin = 0, xfin = 4000 and a ridge at 2000 with heights 2700, 3700, 2700 give
        // (6.4e6 + 6.4e6) / 4000 = 3200.
        hmedio = area / (xfin - xin);
        return hmedio;
      }
    }

    /// <summary>
    /// Derives h from the storey height: the cordolo height is measured along the slope angle of
    /// alfa_top()[0], which Math.Cos treats as radians. Then the mean lower offset is subtracted
    /// and the result rounded to a whole number. For example 3000 − 240·1/cos 0 = 2760. A
    /// non-positive input leaves h unchanged.
    /// </summary>
    public void h_calcola_da_interpiano(double piano_h_interpiano)
    {
      if (piano_h_interpiano <= 0) return;
      double dcosalfa = Math.Cos(this.alfa_top()[0]);
      this.h = piano_h_interpiano - this.cordolo_solaio.h * this.cordolo_solaio.esiste / dcosalfa;

      // Near-vertical slopes (cos < 0.1) would inflate the division, so the storey height is used
      // directly.
      if (dcosalfa < 0.1) this.h = piano_h_interpiano;

      // When the ridge sits at the left end (colmo_x < 10), the second slope angle is tried
      // instead.
      if (dcosalfa < 0.1 && this.colmo_x < 10 && this.colmo_h > 0)
      {
        dcosalfa = Math.Cos(this.alfa_top()[1]);
        this.h = piano_h_interpiano - 1 * this.cordolo_solaio.h * this.cordolo_solaio.esiste / dcosalfa;
      }
      this.h -= (this.scostamenti_z_inf[0] + this.scostamenti_z_inf[1]) / 2;
      // This case discards both the cordolo and the offset corrections.
      if (this.num_archivio_std == -2) //parete singola con solaio a sx antiche
      {
        this.h = piano_h_interpiano;
      }
      this.h = Math.Round(this.h, 0);
    }

    #endregion
    #region inizializza

    /// <summary>
    /// Resets the wall to defaults for tipoS (0, 1, 2). It first reuses or creates the XML tree,
    /// then clears the stress lists, writes material, connector, load and stress defaults, and for
    /// non-zero tipoS adds log-house, XLAM and computo settings.
    /// </summary>
    public void inizializza_default(int tipoS)
    {
      XmlDoc = new System.Xml.XmlDocument();
      // A wall that already has xRoot keeps working in that root's document, so its existing nodes
      // are reused.
      if (this.xRoot != null) XmlDoc = this.xRoot.OwnerDocument;
      try
      {
        if (this.xRoot == null)
        {
          // Each section node below is looked up and created only when missing, so calling this on
          // a loaded tree adds no duplicates.
          this.xRoot = this.XmlDoc.CreateElement("ROOT");
          this.XmlDoc.AppendChild(this.xRoot);
        }

        // Looked up under the name it is created with, so a reloaded tree keeps its INPUT node.
        this.xDatiInput = this.xRoot.SelectSingleNode("INPUT");
        if (this.xDatiInput == null)
        {
          this.xDatiInput = this.xRoot.OwnerDocument.CreateElement("INPUT");
          this.xRoot.AppendChild(xDatiInput);
        }
        this.xVerifiche = this.xRoot.SelectSingleNode("VERIFICHE_STR");
        if (this.xVerifiche == null)
        {
          this.xVerifiche = this.xRoot.OwnerDocument.CreateElement("VERIFICHE_STR");
          this.xRoot.AppendChild(xVerifiche);
        }

        this.xMessaggi = this.xRoot.SelectSingleNode("MESSAGGI");
        if (this.xMessaggi == null)
        {
          this.xMessaggi = this.xRoot.OwnerDocument.CreateElement("MESSAGGI");
          this.xRoot.AppendChild(xMessaggi);
        }

        this.xMsgVerifiche = this.xRoot.SelectSingleNode("VERIFICHE_MSG");
        if (this.xMsgVerifiche == null)
        {
          this.xMsgVerifiche = this.xRoot.OwnerDocument.CreateElement("VERIFICHE_MSG");
          this.xRoot.AppendChild(xMsgVerifiche);
        }

        this.xExtraData = this.xRoot.SelectSingleNode("EXTRA_DATA");
        if (this.xExtraData == null)
        {
          this.xExtraData = this.xRoot.OwnerDocument.CreateElement("EXTRA_DATA");
          this.xRoot.AppendChild(xExtraData);
        }

        this.xParametri = this.xRoot.SelectSingleNode("PARAMETRI");
        if (this.xParametri == null)
        {
          this.xParametri = this.xRoot.OwnerDocument.CreateElement("PARAMETRI");
          this.xRoot.AppendChild(xParametri);
        }

        if (this.XLam == null) this.XLam = new clXLAM();
        if (this.XLam.xExtraData == null)
        {
          this.XLam.xExtraData = this.XmlDoc.CreateElement("EXTRA_DATA_XLAM");
          this.xRoot.AppendChild(xExtraData);
        }
      }
      catch (Exception e)
      {
        // An XML failure only shows a message; the default values below are still written.
        System.Windows.Forms.MessageBox.Show("Errore in fase di inizalizzazione dati della struttura:" + "\n errore ErrConfig xml 2525. \n\n" + e.Message);
      }

      this.tipo = tipoS;
      this.loghouse = new clParete_LogHouse();
      this.loghouse.inizializza_default();
      //aste
      this.Sollecitazioni.Clear();
      this.Sollecitazioni_combinate_SLD.Clear();
      this.Sollecitazioni_Scarichi.Clear();
      this.Sollecitazioni_combinate.Clear();
      this.Sollecitazioni_condizione.Clear();
      this.Sollecitazioni_combinate_espl.Clear();
      this.Sollecitazioni_SLD.Clear();
      clParete_PlatformFrame parete = this;

      parete.classe_servizio = 1;
      parete.b = 3000.0;
      parete.h = 2700.0;
      parete.Pin = new double[3];
      parete.Pfin = new double[] {
    parete.b,
    0,
    0};

      this.passo_montanti = 600;
      this.passo_montanti_interni = 0;
      // With posizione_H = 1 and appoggio_tipo[0] = "0", trave_banchina_esiste() returns 0 by
      // default.
      this.posizione_H = 1;

      this.legno_pannello.classe = "OSB/4";
      this.legno_pannello.tipo_pannello = 0; //pannello
      this.legno_pannello.E0m = 6780;
      // 0.85 · 6780 = 5763.
      this.legno_pannello.E005 = 0.85 * this.legno_pannello.E0m;
      this.legno_pannello.fmk = 21;
      this.legno_pannello.ft0k = 11.4;
      this.legno_pannello.ft90k = 10.9;
      this.legno_pannello.fc0k = 17;
      this.legno_pannello.fc90k = 13.7;
      this.legno_pannello.fvk = 6.9;
      this.legno_pannello.Gm = 1090;
      this.legno_pannello.tipo = "OSB";
      this.legno_pannello.famiglia = "OSB";
      this.legno_pannello.rok = 650;

      this.montante.legno.classe = "C24";
      this.montante.b = 80d;
      this.montante.h = 160;

      this.trave.legno.classe = "C24";
      this.trave.b = 80d;
      this.trave.h = 160;

      this.chiodo.tipo = 1;//chiodo
      this.chiodo.d = 3.1;
      this.chiodo.dh = -2;
      this.chiodo.L = 50;
      this.chiodo.effetto_tirante = 1;
      this.chiodo.fuk = 600;
      this.chiodo.dist_a1 = 80.0;

      // XLAM walls replace the nail settings with tipo 2, d = 5, L = 60 and classe 3; fuk keeps
      // the value set above.
      if (this.tipo == 2) //parete xlam
      {
        this.chiodo.tipo = 2;
        this.chiodo.d = 5;
        this.chiodo.dh = -2;
        this.chiodo.L = 60;
        this.chiodo.effetto_tirante = 1;
        this.chiodo.classe = 3;
        this.chiodo.dist_a1 = 80.0;
      }


      clPiastra piastraTmp;
      piastraTmp = new clPiastra();
      piastraTmp.s = 5; //5 mm
      piastraTmp.b = 60;
      this.connettore_tiedown.tipo = 2; //piastra
      this.connettore_tiedown.foratura = new clForatura();
      this.connettore_tiedown.foratura.numero_file_long = 3;
      this.connettore_tiedown.foratura.numero_file_trasv = 10;
      // 3 × 10 = 30 fasteners.
      this.connettore_tiedown.numero_elementi = this.connettore_tiedown.foratura.numero_file_long * this.connettore_tiedown.foratura.numero_file_trasv;
      this.connettore_tiedown.d = 5;
      this.connettore_tiedown.L = 55;
      this.connettore_tiedown.nome = "connettore tie-down";
      this.connettore_tiedown.dist_a1 = 0.0;
      this.connettore_tiedown.dist_a2 = 0.0;
      this.connettore_tiedown.dist_a3 = 0.0;
      this.piastra_tiedown.Forature.Add(new clForatura());
      // The plate's drilling pattern is copied from connettore_tiedown, so that connector must be
      // fully set first.
      this.piastra_tiedown.Forature[0].copia_da_connettore(ref this.connettore_tiedown, 0);
      piastraTmp.h = 0;
      piastraTmp.Forature.Add(new clForatura());
      // piastraTmp (h = 0) becomes the block's first plate; the second plate below copies its s
      // and b but has h = 100.
      Blocco_HoldDown.piastre.Add(piastraTmp);


      this.connettore_holdown.tipo = 2; //piastra
      this.connettore_holdown.foratura = new clForatura();
      this.connettore_holdown.foratura.numero_file_long = 2;
      this.connettore_holdown.foratura.numero_file_trasv = 8;
      this.connettore_holdown.d = 5;
      this.connettore_holdown.L = 55;
      this.connettore_holdown.nome = "connettore holdown";
      this.connettore_holdown.dist_a1 = 0;
      this.connettore_holdown.dist_a2 = 0;
      this.connettore_holdown.dist_a3 = 0;

      clPiastra piastraTmp2 = new clPiastra();
      piastraTmp2.s = piastraTmp.s;
      piastraTmp2.h = 100;
      piastraTmp2.b = piastraTmp.b;
      piastraTmp2.Forature.Add(new clForatura());//piastra su asse dello scorrimento
      Blocco_HoldDown.piastre.Add(piastraTmp2);

      //trave in appoggio
      this.trave_solaio.h = 240;
      this.trave_solaio.b = 160;
      this.trave_solaio.legno.classe = this.trave.legno.classe;

      // Seven support flags; index 0 is the one trave_banchina_esiste reads.
      this.appoggio_tipo = new[] { "0", "0", "0", "0", "0", "0", "0" };
      if (this.tipo == 2)
      {
        this.trave_solaio.esiste = 0;
      }
      this.Blocco_HoldDown.angolare_disposizione = 0;
      this.Blocco_HoldDown.angolare_Rz = 90;
      this.tirafondo.ancoraggio_tipo = 0;//barra filettata
      this.tirafondo.numero_elementi = 3;
      this.connettore_scorrimento.tipo = 1; //barra filettata
      this.connettore_scorrimento.d = 12;
      this.connettore_scorrimento.numero_elementi = 2;
      this.connettore_scorrimento.numero = 1;
      this.connettore_scorrimento.rondella.esiste = 1;
      this.connettore_scorrimento.rondella.dext = -3;
      this.connettore_scorrimento.rondella.H = 2;
      this.connettore_scorrimento.rondella.dint = 13;

      viti_dormiente_fondazione = new clConnettore();
      viti_dormiente_fondazione.esiste = 0;//default non presente
      viti_dormiente_fondazione.d = 6;
      viti_dormiente_fondazione.tipi_esclusi = "013456";
      viti_dormiente_fondazione.tipo = 2;//acciaio viti
      viti_dormiente_fondazione.Lsec = 160;
      viti_dormiente_fondazione.dist_a1 = 300;
      viti_dormiente_fondazione.descrizione = "vite scorrim. fondaz.";
      if (tipo == 2) viti_dormiente_fondazione.Lsec = 220;



      viti_dormiente_fondazione_05 = new clConnettore();
      viti_dormiente_fondazione_05.esiste = 0;//default non presente
      viti_dormiente_fondazione_05.d = 6;
      viti_dormiente_fondazione_05.tipi_esclusi = "013456";
      viti_dormiente_fondazione_05.tipo = 2;//acciaio viti
      viti_dormiente_fondazione_05.Lsec = 160;
      viti_dormiente_fondazione_05.dist_a1 = 300;
      viti_dormiente_fondazione_05.descrizione = "vite dormiente fondaz.";
      if (tipo == 2) viti_dormiente_fondazione_05.Lsec = 220;


      if (this.tipo == 1)
      {
        // trave_banchina.h is read here before it is set to 120 further down, so the value it held
        // on entry is used.
        viti_dormiente_fondazione.Lsec = this.loghouse.trave.h + this.trave_banchina.h - 20;
        viti_dormiente_fondazione_05.Lsec = this.loghouse.trave.h * 0.5 + this.trave_banchina.h - 20;
      }
      // L always follows Lsec, including the tipo 1 lengths.
      viti_dormiente_fondazione.L = viti_dormiente_fondazione.Lsec;
      viti_dormiente_fondazione_05.L = viti_dormiente_fondazione_05.Lsec;

      this.tirafondo_scorrimento = new clTirafondo();
      this.tirafondo_scorrimento.numero = 1;
      this.tirafondo_scorrimento.ancorante_tipo = 1;
      this.tirafondo_scorrimento.d = connettore_scorrimento.d;
      this.tirafondo_scorrimento.Leff_ancoraggio = 125.0;
      // With the defaults, 160 + 125 + 30 = 315.
      this.tirafondo_scorrimento.L = this.trave.h + tirafondo_scorrimento.Leff_ancoraggio + 30;
      this.tirafondo_scorrimento.Hmin_cls = 170;
      this.tirafondo_scorrimento.Tserr = 0;
      this.tirafondo_scorrimento.ancorante_Nrd = 17.1;
      this.tirafondo_scorrimento.ancorante_Vrd = 18.6;
      this.tirafondo_scorrimento.acciaio_classe = 8;
      this.tirafondo_scorrimento.prescrizioni = "calcestruzzo fessurato e non fessurato";
      this.tirafondo_scorrimento.nome = "barra filettata M12-6.8";
      this.tirafondo_scorrimento.descrizione = "barra filettata M12-6.8 - ancorante HIT-RE 500";
      this.tirafondo_scorrimento.ancorante_descr = "ancorante chimico Hilti : M12 HIT-RE 500 con HIS-(R)N";
      this.tirafondo_scorrimento.auto_L = 0;

      // The washer values are copied one field at a time, so later changes to
      // connettore_scorrimento.rondella do not reach this anchor.
      this.tirafondo_scorrimento.rondella.esiste = connettore_scorrimento.rondella.esiste;
      this.tirafondo_scorrimento.rondella.dext = connettore_scorrimento.rondella.dext;
      this.tirafondo_scorrimento.rondella.H = connettore_scorrimento.rondella.H;
      this.tirafondo_scorrimento.rondella.dint = connettore_scorrimento.rondella.dint;

      this.cordolo_solaio.h = 240.0;
      // For example s = 90 gives ceil(22.5) = 23, so b = 92.
      this.cordolo_solaio.b = Math.Ceiling(this.s / 4) * 4; //arrotondamento al multiplo di 4 pari immediatamente superire.
      this.cordolo_solaio.legno.classe = "C24";
      if (tipo == 2) this.cordolo_solaio.esiste = 0;//non esiste cordolo di solaio in pareti xlam

      this.trave_banchina.b = 0; //default calcolato automaticamente
      this.trave_banchina.pg = 1;
      this.trave_banchina.h = 120;
      this.trave_banchina.esiste = 1;
      this.trave_banchina.legno.classe = "C24";
      // pg ends as 0 for tipoS 0; non-zero tipoS sets it back to 1 below.
      this.trave_banchina.pg = 0;//non fa parte della parete ma è complementare
      this.trave_banchina.nome = "trave radice";
      montante_spigolo_esiste = 1;
      montante_spigolo_b = 0;
      montante_spigolo_b_travi = 0;


      //carichi agenti
      this.carichi.Clear();
      clSovraccarico sov_temp = new clSovraccarico();
      sov_temp.numero = 1;
      sov_temp.descrizione = "distrib. parete";
      sov_temp.carico.UM = "kN/mq";
      sov_temp.tag = "sovr_parete";
      sov_temp.carico.distribuito = true;
      sov_temp.carico.carico_perm = 0.5;
      sov_temp.carico.carico_pp = 1.0;
      // tipo 1 walls get carico_pp = -1 instead of 1.0.
      if (tipo == 1) sov_temp.carico.carico_pp = -1.0;
      sov_temp.carico.carico_var = 0.50;
      sov_temp.carico.cat_var = 0;
      this.carichi.Add(sov_temp);
      //sollecitazioni
      clSollecitazione soll_temp;
      // Two base stress records are created: numero 1 with tag "pp" and numero 2 with tag "perm".
      soll_temp = new clSollecitazione();
      soll_temp.numero = 1;
      soll_temp.condizione_numero = 1;
      soll_temp.tag = "pp";
      this.Sollecitazioni.Add(soll_temp);
      soll_temp = new clSollecitazione();
      soll_temp.numero = 2;
      soll_temp.condizione_numero = 2;
      soll_temp.tag = "perm";
      this.Sollecitazioni.Add(soll_temp);

      this.connettore_cordolo_parete = new clConnettore();
      this.connettore_cordolo_parete.tipo = 4;//forature
      this.connettore_cordolo_parete.numero = 6;
      this.connettore_cordolo_parete.descrizione = "connettore cordolo solaio - parete";
      this.connettore_cordolo_parete.d = 10.0;
      this.connettore_cordolo_parete.Lsec = -1;
      this.connettore_cordolo_parete.dist_a1 = 500;
      this.connettore_cordolo_parete.affondamento = 40;
      this.connettore_cordolo_parete.opt_save = 1;
      this.connettore_cordolo_parete.riferimento_conn = 0;// punto di controllo 

      this.XLam.connscorr_cordolo_parete.inizializza("pf_cordolo_parete");
      // tipoS 0 stops here, so the overrides below apply only to tipoS 1 and 2.
      if (tipoS == 0)
      {
        return;
      }
      this.loghouse.scorrimento_num_travi_presa = 0;
      // This replaces the rounded width set earlier with at least 160.
      this.cordolo_solaio.b = Math.Max(160, this.loghouse.sezione.b);
      this.trave_banchina.pg = 1;
      this.trave_banchina.b = this.loghouse.trave.b;
      if (this.XLam == null) this.XLam = new clXLAM();

      if (this.tipo == 2)
      {
        this.XLam.strati = new System.Collections.Generic.List<double>();
        // Five layers of 20 each.
        for (int ipz = 0; ipz < 5; ipz++)
        {
          this.XLam.strati.Add(20.0);
        }
        this.XLam.connscorr_parete_radice.num_elemento_archivio = 102;
        this.b_max_pannello = 0;
        this.cordolo_solaio.esiste = 0; //i cordoli sono sempre inibiti
        this.trave_banchina.esiste = 0;
      }

      string tipoComp = "pf";
      // tipoS 1 uses "bh" for computo; every other non-zero tipoS uses "pf".
      if (tipoS == 1) tipoComp = "bh";

      if (this.computo == null) this.computo = new clcomputo();
      this.computo.inzializza(tipoComp);

    }


    #endregion

    #region gestione input

    /// <summary>
    /// Returns the XML node for a section name, matched without regard to case. EXTRA_DATA is
    /// created if missing. For tipo 2 walls, XLAM_DATA and CONNESSIONI are created on the way to
    /// the named child, so each call can add nodes to the tree.
    /// </summary>
    public System.Xml.XmlNode xmlNode_get_type(string nodetype)
    {
      // A null nodetype throws here; XmlDoc and xRoot must already be set by inizializza_default.
      nodetype = nodetype.ToLower();

      if (xExtraData == null)
      {
        xExtraData = this.XmlDoc.CreateElement("EXTRA_DATA");
        xRoot.AppendChild(xExtraData);
      }
      if (nodetype == "extradata" || nodetype == "extra_data") return xExtraData;

      if (this.tipo == 2) //parete xlam
      {
        System.Xml.XmlNode xdati = this.xExtraData.SelectSingleNode("XLAM_DATA");
        if (xdati == null)
        {
          xdati = this.XmlDoc.CreateElement("XLAM_DATA");
          this.xExtraData.AppendChild(xdati);
        }
        if (nodetype == "xmldata" || nodetype == "xml_data") return xdati;
        System.Xml.XmlNode xconn = (System.Xml.XmlNode)xdati.SelectSingleNode("CONNESSIONI");

        if (xconn == null)
        {
          xconn = this.XmlDoc.CreateElement("CONNESSIONI");
          xdati.AppendChild(xconn);
        }
        if (nodetype.ToLower() == "connessioni") return xconn;

        if (nodetype.ToLower() == "appoggio")
        {
          System.Xml.XmlNode xtmp = (System.Xml.XmlNode)xconn.SelectSingleNode("APPOGGIO");
          if (xtmp == null)
          {
            xtmp = this.XmlDoc.CreateElement("APPOGGIO");
            xconn.AppendChild(xtmp);
          }
          return xtmp;
        }
        if (nodetype.ToLower() == "scorrimento_radice")
        {
          System.Xml.XmlNode xtmp = (System.Xml.XmlNode)xconn.SelectSingleNode("SCORRIMENTO_RADICE");
          if (xtmp == null)
          {
            xtmp = this.XmlDoc.CreateElement("SCORRIMENTO_RADICE");
            xconn.AppendChild(xtmp);
          }
          return xtmp;
        }
        if (nodetype.ToLower() == "scorrimento")
        {
          System.Xml.XmlNode xtmp = (System.Xml.XmlNode)xconn.SelectSingleNode("SCORRIMENTO");
          if (xtmp == null)
          {
            xtmp = this.XmlDoc.CreateElement("SCORRIMENTO");
            xconn.AppendChild(xtmp);
          }
          return xtmp;
        }
        if (nodetype.ToLower() == "ribaltamento")
        {
          System.Xml.XmlNode xtmp = (System.Xml.XmlNode)xconn.SelectSingleNode("RIBALTAMENTO");
          if (xtmp == null)
          {
            xtmp = this.XmlDoc.CreateElement("RIBALTAMENTO");
            xconn.AppendChild(xtmp);
          }
          return xtmp;
        }
        if (nodetype.ToLower() == "pareti_trasversali")
        {
          System.Xml.XmlNode xtmp = (System.Xml.XmlNode)xconn.SelectSingleNode("PARETI_TRASVERSALI");
          if (xtmp == null)
          {
            xtmp = this.XmlDoc.CreateElement("PARETI_TRASVERSALI");
            xconn.AppendChild(xtmp);
          }
          return xtmp;
        }
        if (nodetype.ToLower() == "pannelli")
        {
          System.Xml.XmlNode xtmp = (System.Xml.XmlNode)xconn.SelectSingleNode("PANNELLI");
          if (xtmp == null)
          {
            xtmp = this.XmlDoc.CreateElement("PANNELLI");
            xconn.AppendChild(xtmp);
          }
          return xtmp;
        }

      }

      // Unknown names, and every name except extra data on walls other than tipo 2, get a new
      // "node" element that is never appended, so anything written to it stays outside the tree.
      return this.xExtraData.OwnerDocument.CreateElement("node");

    }


    #endregion

    #region sollecitazioni

    /// <summary>
    /// controlla se la sollecitazione in input esiste già e ne restituisce il riferimento, altrimenti lo crea.
    /// </summary>
    public clSollecitazione sollecitazione_check(string tag_soll)
    {
      // Returns the record whose key matches "tag-" + tag_soll. Otherwise it creates one, sized to
      // the number of elements in Arr_Lx, with condizione_numero 0, and appends it to
      // Sollecitazioni.
      clSollecitazione sollecitazioncTemp = clFunctionsGen.func_find_sollecitazione("tag-" + tag_soll, 0, ref Sollecitazioni);

      if (sollecitazioncTemp != null) return sollecitazioncTemp;
      sollecitazioncTemp = new clSollecitazione();
      // The new number is the first n from 1 to Count for which the lookup by number returns null,
      // or Count + 1 when none does; e.g. three records where number 3 returns null give 3.
      int indice_new = this.Sollecitazioni.Count + 1;
      //controllo indici delle sollecitazioni.
      for (int i = 0; i < this.Sollecitazioni.Count; i++)
      {
        if (clFunctionsGen.func_find_sollecitazione("", (i + 1), ref Sollecitazioni) == null)
        {
          indice_new = (i + 1);
          break;
        }
      }
      sollecitazioncTemp.numero = indice_new;
      sollecitazioncTemp.condizione_numero = 0;
      sollecitazioncTemp.inizializza(this.Arr_Lx.GetLength(0));
      sollecitazioncTemp.tag = tag_soll;
      this.Sollecitazioni.Add(sollecitazioncTemp);
      return sollecitazioncTemp;
    }


    /// <summary>
    /// controlla se la sollecitazione in input esiste già e ne restituisce il riferimento, altrimenti lo crea.
    /// </summary>
    public clSollecitazione sollecitazione_aperture_check(string tag_soll)
    {
      // Same find-or-create logic as sollecitazione_check, but on Sollecitazioni_aperture_sbalzi
      // and sized by the number of openings instead of elements.
      clSollecitazione sollecitazioncTemp = clFunctionsGen.func_find_sollecitazione("tag-" + tag_soll, 0, ref Sollecitazioni_aperture_sbalzi);

      if (sollecitazioncTemp != null) return sollecitazioncTemp;
      sollecitazioncTemp = new clSollecitazione();
      int indice_new = this.Sollecitazioni_aperture_sbalzi.Count + 1;
      //controllo indici delle sollecitazioni.
      for (int i = 0; i < this.Sollecitazioni_aperture_sbalzi.Count; i++)
      {
        if (clFunctionsGen.func_find_sollecitazione("", (i + 1), ref Sollecitazioni_aperture_sbalzi) == null)
        {
          indice_new = (i + 1);
          break;
        }
      }
      sollecitazioncTemp.numero = indice_new;
      sollecitazioncTemp.condizione_numero = 0;
      sollecitazioncTemp.inizializza(this.Aperture.Count + 2);//comprende gli sbalzi ed i montanti di spigolo
      sollecitazioncTemp.tag = tag_soll;
      this.Sollecitazioni_aperture_sbalzi.Add(sollecitazioncTemp);
      return sollecitazioncTemp;
    }

    #endregion

  }

}
