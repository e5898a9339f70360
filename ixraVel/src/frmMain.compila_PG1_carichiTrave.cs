/*
 * Builds the PG1 property grid for the load data of one trave of the current joint. There are two
 * modes. With numcarico equal to -1000 it shows only the fire-check load components and returns.
 * Any other value is a combination index: the grid lists the combination-level settings, a
 * combination selector, the selected combination's data with its strength factors and components,
 * and the on-screen drawing parameters. The grid is cleared and rebuilt on every call, and the
 * element is highlighted in VD2. Each editable item gets a pipe-separated Tag naming its
 * combination index and field, so an edit can be routed back to the right property of T, its load
 * or the joint.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Management;
using System.Linq;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Xml.Linq;

namespace ixraVel
{
  public partial class frmMain
  {
    /// <summary>
    /// numcarico indexes T.carichi, or is -1000 for the fire check. numtrave selects the trave
    /// within the joint's travi list. numUnione is used only inside PG1.Tag.
    /// </summary>
    public void compila_PG1_carichiTrave(int numUnione, int numcarico, int numtrave)
    {
      XtremePropertyGrid.PropertyGridItem cat, sub0, sub1;
      clUnione Unione = new clUnione();

      #region variabili
      int id;

      #endregion
      
      // Categories are cleared before the trave is looked up, so an unknown numtrave leaves an
      // empty grid when the method returns below.
      PG1.Categories.Clear();
      // Unione is the shared UnioneGlob object from here on, so any change made through Unione or
      // T lands on the global joint data.
      Unione = UnioneGlob;
      // Looks the trave up by number in the joint's travi list; a null result means no such trave
      // and ends the method.
      clTrave T = clFunctionsGen.func_Find_trave_legno("", numtrave, ref Unione.travi);

      if (T == null)
      {
        return;
      }
      
      // Marks this trave in red on the VD2 drawing, using the element key "trave-" followed by its
      // number.
      func_disegna_evidenzia_elemento("trave-" + T.numero, ref VD2, "red", true);
      id = 0;

      // Hides the two generic grid buttons and shows the loads on/off toggle, whose Checked state
      // later decides whether the forces are drawn.
      this.butPG1.Visible = false;
      this.buttonPG1.Visible = false;
      this.tsb_carichiTrave_OnOff.Visible = true;
      // Verbs are cleared before the single information verb is added below, so verbs from a
      // previous grid content do not pile up.
      PG1.Verbs.Clear();

      this.compila_msTV("carichitrave", numtrave);

      this.PG1.HelpVisible = true;
      this.PG1.Visible = true;


      // Records the grid's current content as mode|joint|trave|combination; for example numUnione
      // 2, numtrave 5, numcarico 0 gives "carichitrave|2|5|0", and the fire check gives
      // "carichitrave|2|5|-1000".
      this.PG1.Tag = "carichitrave" + "|" + numUnione.ToString() + "|" + numtrave.ToString() + "|" + numcarico.ToString();

      PG1.Verbs.Add("info carichi aste e sistema di riferimento", 250026);

      id = 0;
      // The caption defaults to "Carichi " plus the trave name. An empty name with tipo 0 or 1
      // gives the generic "Carichi trave", and the fire-check caption overrides every other
      // choice.
      string descr = "Carichi " + T.nome; 
      if (T.nome == "" && T.tipo == 0)
      {
        descr = "Carichi trave";

      }
      if (T.nome == "" && T.tipo == 1)
      {
        descr = "Carichi trave";
      }
      if (numcarico == -1000)
      {
        descr = "Sollecit. Ver. Fuoco";
      }
      // Number of decimals used for every load component and drawing parameter below; for example
      // 12.34567 is shown as "12.346".
      int ndec = 3;

      // In fire mode this category stays empty, because the fire components go into a second
      // category added further down.
      cat = PG1.AddCategory(descr);

      bool verificafuoco = false;
      if (numcarico == -1000)
      {
        verificafuoco = true;
      }
      // In fire mode stipo keeps this value, so the fire descriptions always read "concentrato";
      // in the combination path it is reset after the strength factors.
      string stipo = "concentrato";
      clCarico car = new clCarico();

      // Outside fire mode, car is set to null when the trave has no combinations or fewer
      // combinations than numcarico, so the selected-load section below is skipped.
      if (T.carichi.Count == 0 || T.carichi.Count < numcarico)
      {
        if (!verificafuoco)
        {
          //trave senza carichi
          car = null;
        }
      }

      // Fire mode uses the trave's dedicated fire load. A missing one is replaced by a blank
      // clCarico held only in the local variable, so T.carico_fuoco itself stays null.
      if (verificafuoco)
      {
        car = T.carico_fuoco;
        if (car == null)
        {
          car = new clCarico();
        }
      }
      else
      {
        // An out-of-range index throws here and is swallowed, leaving car with its previous value:
        // null when the count test above matched, or the blank clCarico created above otherwise.
        try
        {
          car = T.carichi[numcarico];
        }
        catch
        {
          //carico non trovato(non dovrebbe succedere)
        }

      }

      id = 0;


      if (verificafuoco)
      {
        if (car == null)
        {
          return;
        }
        // car refers to T.carico_fuoco when that exists, so the default description and the two
        // FUOCO values below are written into the trave's own fire load each time the grid is
        // built.
        if (car.descrizione == "")
        {
          car.descrizione = "sollec. ver. fuoco";

        }
        // Duration and combination type are forced to the FUOCO values, so the fire load never
        // keeps another duration or type.
        car.durata = (int)clGlobals.eDurataCarico.FUOCO;
        car.combinazione_tipo = (int)clGlobals.eTipoVerifica.FUOCO;
        cat = PG1.AddCategory("sollec. verif. fuoco");

        // Each of the six components is listed only when its show flag for this trave equals 1;
        // the flags are read per component through the eSollecitazione index.
        if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FX] == 1)
        {
          // The value is rounded to ndec and handed to the grid as a string. The caption becomes
          // per metre for a distributed load, but the global-reference test runs last and resets
          // it to "Fx [kN]", so with carico_distribuito 1 and rif 0 the caption is "Fx [kN]".
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "Vx [kN]", Math.Round(car.Fx, ndec).ToString());
          // The tag carries numcarico as the index, so in fire mode it reads
          // "carichitrave|-1000|Fx".
          sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Fx";
          sub0.Description = "Carico " + stipo + " di progetto in direzione X locale dell'asta (base sezione)";
          if (T.carico_distribuito == 1)
          {
            sub0.Caption = "Vx [kN/m]";
          }
          if (T.Carichi_opt_verifica_rif == 0)
          {
            sub0.Caption = "Fx [kN]";
            sub0.Description = "Carico " + stipo + " di progetto in direzione X del sistema di riferimento globale";
          }
          // When the flag equals the nu state, the item becomes read-only and its help text gains
          // the "not used" note.
          if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FX] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            sub0.ReadOnly = true;
            sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
          }
        }

        if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FY] == 1)
        {
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "Vy [kN]", Math.Round(car.Fy, ndec).ToString());
          sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Fy";
          sub0.Description = "Carico " + stipo + " di progetto in direzione Y locale dell'asta (altezza sezione)";
          if (T.carico_distribuito == 1)
          {
            sub0.Caption = "Vy [kN/m]";
          }
          if (T.Carichi_opt_verifica_rif == 0)
          {
            sub0.Caption = "Fy [kN]";
            sub0.Description = "Carico " + stipo + " di progetto in direzione Y del sistema di riferimento globale";
          }
          else
          {
            // The support-reaction note with its sign example is added only in the local
            // reference, where Vy is expressed on the section axes.
            sub0.Description += "\nRappresenta la reazione vincolare all'appoggio.\n Esempio : Vy > 0 per una trave orizzontale caricata all'estradosso con un carico distribuito diretto verso il basso (gravitazionale)";
          }
          if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FY] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            sub0.ReadOnly = true;
            sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
          }
        }

        if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FZ] == 1)
        {
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "N [kN]", Math.Round(car.Fz, ndec).ToString());
          sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Fz";
          // In the local reference this item is the axial force, negative in compression and
          // positive in tension; the global reference replaces the text with a plain Z-direction
          // load.
          sub0.Description = "Sforzo normale di progetto dell'asta.\n < 0  compressione \n >0 trazione \n (carico " + stipo +") ";
          if (T.carico_distribuito == 1)
          {
            sub0.Caption = "N [kN/m]";
          }
          if (T.Carichi_opt_verifica_rif == 0)
          {
            sub0.Caption = "Fz [kN]";
            sub0.Description = "Carico " + stipo + " di progetto in direzione Z del sistema di riferimento globale";
          }
          if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FZ] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            sub0.ReadOnly = true;
            sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
          }
        }
        if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MX] == 1)
        {
          // Unlike the force items, the moment captions are not switched for the global reference;
          // only the description changes, and it replaces the intrados sign note.
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "Mx [kNm]", Math.Round(car.Mx, ndec).ToString());
          sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Mx";
          sub0.Description = "Momento " + stipo + " di progetto con asse vettore parallelo all'asse X della sezione dell'asta.\n";
          sub0.Description = sub0.Description + "Positivo se tende le fibre all'intradosso";
          if (T.carico_distribuito == 1)
          {
            sub0.Caption = "Mx [kNm/m]";
          }
          if (T.Carichi_opt_verifica_rif == 0)
          {
            sub0.Description = "Carico " + stipo + " di progetto con asse vettore X nel sistema di riferimento globale";
          }
          if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MX] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            sub0.ReadOnly = true;
            sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
          }
        }

        if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MY] == 1)
        {
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "My [kNm]", Math.Round(car.My, ndec).ToString());
          sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|My";
          sub0.Description = "Momento " + stipo + " di progetto con asse vettore parallelo all'asse Y della sezione dell'asta";
          if (T.carico_distribuito == 1)
          {
            sub0.Caption = "My [kNm/m]";
          }
          if (T.Carichi_opt_verifica_rif == 0)
          {
            sub0.Description = "Carico " + stipo + " di progetto con asse vettore Y nel sistema di riferimento globale";
          }
          if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MY] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            sub0.ReadOnly = true;
            sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
          }
        }

        if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MZ] == 1)
        {
          // Torsion is labelled "Mt" but becomes "Mz [kNm/m]" for a distributed load.
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "Mt [kNm]", Math.Round(car.Mz, ndec).ToString());
          sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Mz";
          sub0.Description = "Momento " + stipo + " torcente di progetto sulla trave (positivo se destrorso tra nodo iniziale e nodo finale)";
          if (T.carico_distribuito == 1)
          {
            sub0.Caption = "Mz [kNm/m]";
          }
          if (T.Carichi_opt_verifica_rif == 0)
          {
            sub0.Description = "Carico " + stipo + " di progetto con asse vettore Z nel sistema di riferimento globale";
          }
          if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MZ] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            sub0.ReadOnly = true;
            sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
          }
        }
        cat.Expanded = true;
        // The fire check stops here, so none of the combination settings, the selector or the
        // drawing parameters appear in this mode.
        return;
      }

      // With full or zero authorisation, an empty combination list in "nodi" mode posts guidance
      // messages to the joint under the "inserimento_carichi" key: the steps for adding loads,
      // then a note pointing to the help.
      if (Auth == 0 || Auth == (int)clGlobals.eAuth.ESTESA)
      {
        if (T.carichi.Count == 0 && Glob_mode == "nodi" && UnioneGlob != null)
        {
          string s = "";
          UnioneGlob.xml_add_msg_marked(s, "inserimento_carichi", "GESTIONE CARICHI ASTA", "verifica", true);

          s = "Per inserire i carichi dell'asta:\n";
          s += "   1. aggiungere una combinazione di carico (vedi barra menu superiore alla gestione dati carichi) o modificare ";
          s += "il numero di combinazioni\n";
          s += "   2. indicare la durata del carico e il tipo di combinazione di carico\n";
          s += "   3. assegnare le sollecitazioni \n\n";
          UnioneGlob.xml_add_msg_marked(s, "inserimento_carichi", "GESTIONE CARICHI ASTA", "verifica", true);
          s = "Consulta la guida all'inserimento dei carichi (vedi help nella parte bassa della maschera dati carichi) per i riferimenti e il significato delle grandezze.";
          UnioneGlob.xml_add_msg_marked(s, "inserimento_carichi", "Note e suggerimenti", "verifica", false);
        }
      }

      // id is 0 here, so the tag reads "carichitrave|0|numcombinazioni"; the middle field does not
      // refer to a combination.
      sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "numero combinazioni", T.carichi.Count);
      sub0.Tag = "carichitrave" + "|" + id + "|numcombinazioni";

      sub0.Description = "numero combinazioni di carico totali";
      cat.Expanded = true;


      // The concentrated/distributed choice is offered only when the trave enables it; the
      // picklist entries map to the eTipoCarico values, and Value is set again once the entries
      // exist.
      if (T.carico_distribuito_opt_show == 1)
      {

        sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PickListItem, "tipo carico", T.carico_distribuito);
        sub0.Tag = "carichitrave" + "|" + id + "|carico_distribuito";
        sub0.Description = "tipo di carico:\n distribuito \n - concentrato";
        sub0.Constraints.Add("concentrato", (int)clGlobals.eTipoCarico.concentrato);
        sub0.Constraints.Add("distribuito", (int)clGlobals.eTipoCarico.distribuito);
        sub0.Value = T.carico_distribuito;
      }


      // Print switch for the trave's force tables, with the entries mapped to the eVal NO and YES
      // values.
      sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PickListItem, "stampa carichi", T.carichi_stampa);
      sub0.Tag = "carichitrave" + "|" + id + "|carichi_stampa";

      sub0.Description = "stampa il tabulato delle sollecitazioni asta";
      sub0.Constraints.Add("NO", (int)clGlobals.eVal.NO);
      sub0.Constraints.Add("SI", (int)clGlobals.eVal.YES);
      sub0.Value = T.carichi_stampa;

      // A value of -1 hides this item; 0 prints all checks, and n greater than 0 keeps only the n
      // most severe ones.
      if (T.carichi_num_max_verifica > -1)
      {
        sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "num.max.carichi stampa", T.carichi_num_max_verifica);
        sub0.Tag = "carichitrave" + "|" + id + "|carichi_num_max_verifica";

        sub0.Description = "0 = tutti\n se >0 il tabulato di verifica riporterà solo le n verifiche più gravose";

      }
      // This limit belongs to the joint rather than the trave, which is why its tag has no
      // "carichitrave" prefix or index.
      sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "num.max soll.stampe", Unione.carichi_nodo_stampa_num_max);
      sub0.Tag = "carichi_nodo_stampa_num_max";
      sub0.Description = "Indica il numero massimo di combinazioni di carichi da stampare nei tabulati delle sollecitazioni asta.\n";
      sub0.Description +="0 = stampa tutte le sollecitazioni";


      // Without combinations nothing more is built. Outside fire mode car is null in this case
      // anyway, so neither the selected-load data nor the drawing parameters appear.
      if (T.carichi.Count == 0)
      {
        return;
      }

      // The combination selector is created with the count as a placeholder value; after its
      // entries are added, its value is set to numcarico.
      sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PickListItem, "sel. combinazione", T.carichi.Count);
      sub0.Tag = "carichitrave" + "|" + id + "|selcarico";
      sub0.Description = "seleziona la combinazione di carico";
      // Large lists show a wait cursor while the entries are added; the early return above happens
      // before this point, so the cursor is always reset at the end of the loop.
      if (T.carichi.Count > 200)
      {
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
      }
      string Descr = "";
      for (int i = 0; i < T.carichi.Count; i++)
      {
        Descr = "";

        if (T.carichi[i].numero != i+1)
        {
          Descr = "(" + (i+1).ToString() + ") ";

        }
        // The label is built from the stored combination number, not the position: numero 3 with
        // description "vento" gives "(3) vento", and an empty description gives "comb. n.3". The
        // entry value is always the list position i.
        Descr = "(" + T.carichi[i].numero + ") ";

        Descr += T.carichi[i].descrizione;
        if (T.carichi[i].descrizione == "")
        {
          Descr = "comb. n." + T.carichi[i].numero.ToString();
        }
        sub0.Constraints.Add(Descr, i);
      }
      sub0.Value = numcarico;

      cat.Expanded = true;
      this.Cursor = System.Windows.Forms.Cursors.Default;


      
      #region per il carico selezionato

      // The partial material factor and kmod of the selected combination, filled only in the
      // "nodi" block below and shown as read-only children of fd/fk.
      double PKmod = 0, PgammaM = 0;

      if (car != null)
      {
        cat = PG1.AddCategory("dati carico " + car.numero);
        // The forces of the selected combination are drawn on VD2 only in "nodi" mode, for a
        // concentrated load, in the local reference and with the on/off toggle checked.
        if (Glob_mode == "nodi" && T.carico_distribuito == 0 && T.Carichi_opt_verifica_rif == 1 && this.tsb_carichiTrave_OnOff.Checked)
        {
          clFunctionDisegna.disegna_Sollecitazioni_Trave(ref T, car, ref VD2, Glob_mode, 0, Unione.Transformations);
        }

        // An empty description is filled from the position rather than the stored number, so
        // numcarico 0 gives "comb. 1". Because car is the list element itself, the text stays on
        // the combination.
        if (car.descrizione == "")
        {
          car.descrizione = "comb. " + (numcarico + 1);
        }
        sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.TextItem, "descrizione comb.", car.descrizione);
        sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|descrizione";
        sub0.Description = "descrizione";

        sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PickListItem, "attiva", car.attiva);
        sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|attiva";
        sub0.Description = "attiva o disattiva la verifica per questo carico";
        sub0.Constraints.Add("NO", (int)clGlobals.eVal.NO);
        sub0.Constraints.Add("SI", (int)clGlobals.eVal.YES);
        sub0.Value = car.attiva;


        // The duration picklist is built from car.Arr_durate_carico, with each entry's value equal
        // to its array position, so car.durata is read as an index into that array.
        sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PickListItem, "durata carico min.", car.durata);
        sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|durata";
        sub0.Description = "indicare la condizione di carico con durata minima presente nella combinazione di carichi";
        for (int i = 0; i < car.Arr_durate_carico.Length; i++)
        {
          Descr = car.Arr_durate_carico[i];
          sub0.Constraints.Add(Descr, i);
        }
        sub0.Value = car.durata;


        // Same scheme as durations: the entry value is the position in combinazione_tipi, and
        // combinazione_tipo indexes that array.
        sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PickListItem, "tipo di combinaz.", car.combinazione_tipo);
        sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|combinazione_tipo";
        sub0.Description = "tipo di combinazione di carico. Necessaria ai fini del calcolo del coeff. parziale di sicurezza del legno e dell'unione";
        for (int i = 0; i < car.combinazione_tipi.Length; i++)
        {
          Descr = car.combinazione_tipi[i];
          sub0.Constraints.Add(Descr, i);
        }
        sub0.Value = car.combinazione_tipo;
        PKmod = 0;
        // kmod depends on the project's code, the joint's service class and the load duration; the
        // same call is repeated inside the block below.
        PKmod = clFunctionsGen.kmod(Progetto.ParametriCalcolo.Norma, "", Unione.classe_servizio, car.durata);
        PgammaM = 0;

        if (Glob_mode == "nodi" && Unione != null )
        {
          // Unione is the same object as UnioneGlob, so the second call below always replaces this
          // result, and the joint's colonna2018 setting wins over the project's.
          PgammaM = car.gammaMu(Unione.Norma, T.legno.classe, Progetto.ParametriCalcolo.colonna2018, Unione.gM_sism_2018, 1);

          if (Glob_mode == "nodi" && UnioneGlob != null)
          {
            PgammaM = car.gammaMu(Unione.Norma, T.legno.classe, Unione.colonna2018, Unione.gM_sism_2018, 1);
          }

          PKmod = clFunctionsGen.kmod(Progetto.ParametriCalcolo.Norma, "", Unione.classe_servizio, car.durata);

          // fd/fk is computed by clFunctionsGen.cw from kmod, gamma,M, the cyclic factor, the
          // combination type, the required ductility and FC, then shown with two decimals. Its Tag
          // "no" and ReadOnly flag keep it out of editing, and the fixed Ids identify these rows.
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.TextItem, "fd/fk", Math.Round(clFunctionsGen.cw(PKmod, PgammaM, Unione.beta_cicl_sism, car.combinazione_tipo, Unione.duttilita_richiesta, Unione.FC), 2).ToString(clFunctionsGen.string_format_decimale(2)));
          sub0.Tag = "no";
          sub0.Id = 8484561;
          sub0.ReadOnly = true;
          sub0.Description = "rapporto di resistenza tra valore di progetto e caratteristico = kmod/gamma,M";

          sub1 = sub0.AddChildItem(XtremePropertyGrid.PropertyItemType.TextItem, "gamma,M", Math.Round(PgammaM, 2).ToString(clFunctionsGen.string_format_decimale(2)));
          sub1.Tag = "no";
          sub1.Id = 8484562;
          sub1.ReadOnly = true;
          sub1.Description = "coeff. sicurezza parziale del materiale per la combinazione di carico";

          sub1 = sub0.AddChildItem(XtremePropertyGrid.PropertyItemType.TextItem, "kmod", Math.Round(PKmod, 2).ToString(clFunctionsGen.string_format_decimale(2)));
          sub1.Tag = "no";
          sub1.Id = 8484563;
          sub1.ReadOnly = true;
          sub1.Description = "fattore di modifica per la combinazione di carico";

          // stipo is reused as the display text for the cyclic factor: "1.0" when
          // combinazione_tipo is 0, otherwise the joint's beta_cicl_sism rounded to two decimals
          // and formatted with one.
          stipo = "1.0";
          if (car.combinazione_tipo > 0)
          {
            double b = Math.Round(Unione.beta_cicl_sism, 2);
            stipo = b.ToString(clFunctionsGen.string_format_decimale(1));
          }
          sub1 = sub0.AddChildItem(XtremePropertyGrid.PropertyItemType.TextItem, "beta,cicl", stipo);
          sub1.Tag = "no";
          sub1.ReadOnly = true;
          sub1.Description = "coeff. riduzione della resistenza per degrado da carico ciclico (sisma)";
        }

        // Resets stipo to the load type so the component descriptions read "concentrato" or
        // "distribuito".
        stipo = "concentrato";
        if (T.carico_distribuito == 1)
        {
          stipo = "distribuito";

        }
        // The components repeat the fire-check layout; the tags carry the selected index
        // numcarico, so the same field names address this combination.
        if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FX] == 1)
        {
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "Vx [kN]", Math.Round(car.Fx, ndec).ToString());
          sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Fx";
          sub0.Description = "Carico " + stipo + " di progetto in direzione X locale dell'asta (base sezione)";
          if (T.carico_distribuito == 1)
          {
            sub0.Caption = "Vx [kN/m]";
          }
          if (T.Carichi_opt_verifica_rif == 0)
          {
            sub0.Caption = "Fx [kN]";
            sub0.Description = "Carico " + stipo + " di progetto in direzione X del sistema di riferimento globale";
          }
          if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FX] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            sub0.ReadOnly = true;
            sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
          }
        }

        if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FY] == 1)
        {
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "Vy [kN]", Math.Round(car.Fy, ndec).ToString());

          sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Fy";
          sub0.Description = "Carico " + stipo + " di progetto in direzione Y locale dell'asta (altezza sezione)";
          if (T.carico_distribuito == 1)
          {
            sub0.Caption = "Vy [kN/m]";
          }
          if (T.Carichi_opt_verifica_rif == 0)
          {
            sub0.Caption = "Fy [kN]";
            sub0.Description = "Carico " + stipo + " di progetto in direzione Y del sistema di riferimento globale";
          }
          else
          {
            sub0.Description += "\nRappresenta la reazione vincolare all'appoggio.\n Esempio : Vy > 0 per una trave orizzontale caricata all'estradosso con un carico distribuito diretto verso il basso (gravitazionale)";
          }
          if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FY] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            sub0.ReadOnly = true;
            sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
          }
        }

        if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FZ] == 1)
        {
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "N [kN]", Math.Round(car.Fz, ndec).ToString());

          sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Fz";
          sub0.Description = "Sforzo normale di progetto dell'asta.\n < 0  compressione \n >0 trazione \n (carico " + stipo +") ";
          if (T.carico_distribuito == 1)
          {
            sub0.Caption = "N [kN/m]";
          }
          if (T.Carichi_opt_verifica_rif == 0)
          {
            sub0.Caption = "Fz [kN]";
            sub0.Description = "Carico " + stipo + " di progetto in direzione Z del sistema di riferimento globale";
          }
          if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FZ] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            sub0.ReadOnly = true;
            sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
          }
        }
        if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MX] == 1)
        {
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "Mx [kNm]", Math.Round(car.Mx, ndec).ToString());
          sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Mx";
          sub0.Description = "Momento " + stipo + " di progetto con asse vettore parallelo all'asse X della sezione dell'asta.\n";
          sub0.Description = sub0.Description + "Positivo se tende le fibre all'intradosso";
          if (T.carico_distribuito == 1)
          {
            sub0.Caption = "Mx [kNm/m]";
          }
          if (T.Carichi_opt_verifica_rif == 0)
          {
            sub0.Description = "Carico " + stipo + " di progetto con asse vettore X nel sistema di riferimento globale";
          }
          if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MX] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            sub0.ReadOnly = true;
            sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
          }
        }

        if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MY] == 1)
        {
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "My [kNm]", Math.Round(car.My, ndec).ToString());
          sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|My";
          sub0.Description = "Momento " + stipo + " di progetto con asse vettore parallelo all'asse Y della sezione dell'asta";
          if (T.carico_distribuito == 1)
          {
            sub0.Caption = "My [kNm/m]";
          }
          if (T.Carichi_opt_verifica_rif == 0)
          {
            sub0.Description = "Carico " + stipo + " di progetto con asse vettore Y nel sistema di riferimento globale";
          }
          if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MY] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            sub0.ReadOnly = true;
            sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
          }
        }

        if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MZ] == 1)
        {
          sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "Mt [kNm]", Math.Round(car.Mz, ndec).ToString());
          sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Mz";
          sub0.Description = "Momento " + stipo + " torcente di progetto sulla trave (positivo se destrorso tra nodo iniziale e nodo finale)";
          if (T.carico_distribuito == 1)
          {
            sub0.Caption = "Mz [kNm/m]";
          }
          if (T.Carichi_opt_verifica_rif == 0)
          {
            sub0.Description = "Carico " + stipo + " di progetto con asse vettore Z nel sistema di riferimento globale";
          }
          if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MZ] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            sub0.ReadOnly = true;
            sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
          }
        }
        cat.Expanded = true;
        // Looks for the first component in the nu state. If one is found, a single read-only
        // category lists every component in that state, and the break stops the category from
        // being added again; for example, only MY in nu gives one category holding just My.
        for (int i = 0; i < (int)clGlobals.eSollecitazione.NUM; i++)
        {
          if (T.Carichi_opt_verifica_show[i] == (int)clGlobals.eSollecitazioneStato.nu)
          {
            cat = PG1.AddCategory("carichi non utilizzati");
            cat.Description = "Sono qui riportati a solo scopo di lettura i carichi non utilizzati nella verifica";
            cat.Description += "\n(esempio sollecitazioni importate da progetto esterno e non utilizzate nella verifica)";

            if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FX] == (int)clGlobals.eSollecitazioneStato.nu)
            {
              sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "Vx [kN]", Math.Round(car.Fx, ndec).ToString());
              sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Fx";
              sub0.Description = "Carico " + stipo + " di progetto in direzione X locale dell'asta (base sezione)";
              if (T.carico_distribuito == 1)
              {
                sub0.Caption = "Vx [kN/m]";
              }
              if (T.Carichi_opt_verifica_rif == 0)
              {
                sub0.Caption = "Fx [kN]";
                sub0.Description = "Carico " + stipo + " di progetto in direzione X del sistema di riferimento globale";
              }
              if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FX] == (int)clGlobals.eSollecitazioneStato.nu)
              {
                sub0.ReadOnly = true;
                sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
              }
            }

            if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FY] == (int)clGlobals.eSollecitazioneStato.nu)
            {
              sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "Vy [kN]", Math.Round(car.Fy, ndec).ToString());

              sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Fy";
              sub0.Description = "Carico " + stipo + " di progetto in direzione Y locale dell'asta (altezza sezione)";
              if (T.carico_distribuito == 1)
              {
                sub0.Caption = "Vy [kN/m]";
              }
              if (T.Carichi_opt_verifica_rif == 0)
              {
                sub0.Caption = "Fy [kN]";
                sub0.Description = "Carico " + stipo + " di progetto in direzione Y del sistema di riferimento globale";
              }
              else
              {
                sub0.Description += "\nRappresenta la reazione vincolare all'appoggio.\n Esempio : Vy > 0 per una trave orizzontale caricata all'estradosso con un carico distribuito diretto verso il basso (gravitazionale)";
              }
              if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FY] == (int)clGlobals.eSollecitazioneStato.nu)
              {
                sub0.ReadOnly = true;
                sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
              }
            }

            if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FZ] == (int)clGlobals.eSollecitazioneStato.nu)
            {
              sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "N [kN]", Math.Round(car.Fz, ndec).ToString());

              sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Fz";
              sub0.Description = "Sforzo normale di progetto dell'asta.\n < 0  compressione \n >0 trazione \n (carico " + stipo +") ";
              if (T.carico_distribuito == 1)
              {
                sub0.Caption = "N [kN/m]";
              }
              if (T.Carichi_opt_verifica_rif == 0)
              {
                sub0.Caption = "Fz [kN]";
                sub0.Description = "Carico " + stipo + " di progetto in direzione Z del sistema di riferimento globale";
              }
              if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.FZ] == (int)clGlobals.eSollecitazioneStato.nu)
              {
                sub0.ReadOnly = true;
                sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
              }
            }
            if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MX] == (int)clGlobals.eSollecitazioneStato.nu)
            {
              sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "Mx [kNm]", Math.Round(car.Mx, ndec).ToString());
              sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Mx";
              sub0.Description = "Momento " + stipo + " di progetto con asse vettore parallelo all'asse X della sezione dell'asta.\n";
              sub0.Description = sub0.Description + "Positivo se tende le fibre all'intradosso";
              if (T.carico_distribuito == 1)
              {
                sub0.Caption = "Mx [kNm/m]";
              }
              if (T.Carichi_opt_verifica_rif == 0)
              {
                sub0.Description = "Carico " + stipo + " di progetto con asse vettore X nel sistema di riferimento globale";
              }
              if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MX] == (int)clGlobals.eSollecitazioneStato.nu)
              {
                sub0.ReadOnly = true;
                sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
              }
            }

            if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MY] == (int)clGlobals.eSollecitazioneStato.nu)
            {
              sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "My [kNm]", Math.Round(car.My, ndec).ToString());
              sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|My";
              sub0.Description = "Momento " + stipo + " di progetto con asse vettore parallelo all'asse Y della sezione dell'asta";
              if (T.carico_distribuito == 1)
              {
                sub0.Caption = "My [kNm/m]";
              }
              if (T.Carichi_opt_verifica_rif == 0)
              {
                sub0.Description = "Carico " + stipo + " di progetto con asse vettore Y nel sistema di riferimento globale";
              }
              if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MY] == (int)clGlobals.eSollecitazioneStato.nu)
              {
                sub0.ReadOnly = true;
                sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
              }
            }

            if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MZ] == (int)clGlobals.eSollecitazioneStato.nu)
            {
              sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "Mt [kNm]", Math.Round(car.Mz, ndec).ToString());
              sub0.Tag = "carichitrave" + "|" + numcarico.ToString() + "|Mz";
              sub0.Description = "Momento " + stipo + " torcente di progetto sulla trave (positivo se destrorso tra nodo iniziale e nodo finale)";
              if (T.carico_distribuito == 1)
              {
                sub0.Caption = "Mz [kNm/m]";
              }
              if (T.Carichi_opt_verifica_rif == 0)
              {
                sub0.Description = "Carico " + stipo + " di progetto con asse vettore Z nel sistema di riferimento globale";
              }
              if (T.Carichi_opt_verifica_show[(int)clGlobals.eSollecitazione.MZ] == (int)clGlobals.eSollecitazioneStato.nu)
              {
                sub0.ReadOnly = true;
                sub0.Description = sub0.Description + "\n\nValore non utilizzato (non modificabile, viene riportato in sola lettura nel caso di valore importato esternamente)";
              }
            }
            cat.Expanded = true;
            break;

          }
        }
      }
      #endregion
      // If car was null, cat still points at the first category, so that one is expanded.
      cat.Expanded = true;
      
      // The drawing parameters use the same test as the force drawing above, without the toggle;
      // they are stored per trave, not per combination.
      if (Glob_mode == "nodi" && T.carico_distribuito == 0 && T.Carichi_opt_verifica_rif == 1)
      {
        cat = PG1.AddCategory("param. rappr. grafica a video");

        // The array must hold at least five values, indexed 0 to 4 below. A null or shorter array
        // is replaced by a new one on T, so any values it held are lost and all entries start at
        // zero.
        if (T.scostamenti_Psoll == null)
        {
          T.scostamenti_Psoll = new double[5];
        }
        if (T.scostamenti_Psoll.Length < 5)
        {
          T.scostamenti_Psoll = new double[5];
        }
        sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "scala graf.", Math.Round(T.scostamenti_Psoll[0], ndec).ToString());
        // These tags put the array index before the combination index, the reverse of the
        // carichitrave tags; for example, scale with numcarico 0 gives "scostamenti_Psoll|0|0".
        sub0.Tag = "scostamenti_Psoll" + "|0|" + numcarico.ToString();
        sub0.Description = "scala di rappresentazione del carico:\n0 = autom.";

        sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "scost. X [mm]", Math.Round(T.scostamenti_Psoll[1], ndec).ToString());
        // The stored value is a distance in mm along the local X axis; the help gives 1 for the
        // right side and -1 for the left.
        sub0.Tag = "scostamenti_Psoll" + "|" + "1" + "|" + numcarico.ToString();
        sub0.Description = "scostamento X del punto di rappresentazione della sollecitazione rispetto al punto iniziale della trave:\n in direzione X locale (// base della sezione)";
        sub0.Description += "\n 1: lato destro\n-1 : lato sinistro";

        sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "scost. Y [mm]", Math.Round(T.scostamenti_Psoll[2], ndec).ToString());
        sub0.Tag = "scostamenti_Psoll" + "|" + "2" + "|" + numcarico.ToString();
        sub0.Description = "scostamento Y del punto di rappresentazione della sollecitazione rispetto al punto iniziale della trave:\n in direzione Y locale (// altzza della sezione della sezione)";
        sub0.Description += "\n 1: all'estradosso\n-1 : all'intradosso";

        sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "scost. Z [mm]", Math.Round(T.scostamenti_Psoll[3], ndec).ToString());
        sub0.Tag = "scostamenti_Psoll" + "|" + "3" + "|" + numcarico.ToString();
        // The axial offset is measured from the start point of the trave; the help marks -1 as
        // midspan.
        sub0.Description = "scostamento assiale del punto di rappresentazione della sollecitazione rispetto al punto iniziale della trave:\n=> -1 = mezzeria";

        sub0 = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.NumberItem, "H testo", Math.Round(T.scostamenti_Psoll[4], ndec).ToString());
        sub0.Tag = "scostamenti_Psoll" + "|" + "4" + "|" + numcarico.ToString();
        sub0.Description = "dimensione testo a video \n0 = autom.";

      }

    }
    
      }
}
