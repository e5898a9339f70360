/*
 * Produces the snow and wind load sections of a calculation report as XML under a caller-supplied
 * print node. Each method adds a heading and a paragraph citing the standard selected by Norma. It
 * then fills a two-dimensional string grid row by row from Progetto.ParametriCalcolo and passes it
 * to stampa_xml_crea_tabella, which turns it into a table node. Last, it merges and bolds cells by
 * their row and column index. Tables are looked up by name first, so a repeated call reuses them.
 * Errors are shown in message boxes rather than thrown, and the bool result tells whether the
 * method ran to its end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel {
  partial class clFunctionStampa {
    /// <summary>
    /// Writes the snow-load section: a heading, a paragraph naming the standard, and a ten-row,
    /// three-column table of name, value and description. Returns true once the table is formatted.
    /// Any exception is shown in a message box and yields false, and nodes already appended stay in
    /// place.
    /// </summary>
    public static bool stampa_xml_dati_calcolo_neve(ref clStruttura_platform_frame struttura_platformframe,string tipo_struttura, List<clCapriata> Capriate, string cap_par, int tab_singoli, Boolean bsintesi, Boolean blegenda,
    ref clProgetto Progetto, ref XmlNode xStampa,string align,string border, string styleH1,string voci) {
      int i;

      XmlNode xnode;
      XmlDocument xDoc;
      XmlElement xEl;

      string testo;

      int n_campi;
      string[,] campi;

      int n_campi_car;

      int n_righe;
      string str;
      string sNote;
      String[] sV;
      try {
        // New elements must be created by the document that owns xStampa, or AppendChild throws,
        // so xDoc is taken from it.
        xDoc = xStampa.OwnerDocument;
        testo = "";
        string titolo = "";
        string pgtitolo1 = "";
        string pgtitolo2 = "";
        // A non-empty cap_par becomes a prefix: for example "4.2" gives the heading "4.2 - NEVE".
        if (cap_par != "") titolo = cap_par + " - ";
        pgtitolo1 = titolo + "NEVE";

        xEl = (XmlElement)stampa_xml_addText(pgtitolo1, ref xStampa, "", "H1", 0, styleH1, "l", "", null);
        xEl.SetAttribute("insertafter", "");

        testo = "Il carico neve è stato determinato in conformità al §3.4 del DM 14.01.08 e della Circolare del Ministero delle Infrastrutture e dei Trasporti del 2 febbraio 2009 n. 617.";
        // Norma 2 switches the cited standard; any other value keeps the earlier text.
        if (Progetto.ParametriCalcolo.Norma == 2) testo = "Il carico neve è stato determinato in conformità al §3.4 del DM 17.01.2018.";

        xEl = (XmlElement)stampa_xml_addText(testo, ref xStampa, "", "", 0, "", "l", "", null);

        pgtitolo2 = "tabella_DG_neve";
        // An existing table with the same nome under xStampa is reused, so the grid fills that
        // node instead of adding a second table. Otherwise a bare "tabella" element is appended at
        // the end.
        xnode = xStampa.SelectSingleNode("tabella[@nome='" + pgtitolo2 + "']");
        if (xnode == null)
        {
            xnode = xDoc.CreateElement("tabella");
            xStampa.AppendChild(xnode);
        }

        xEl = (XmlElement)xnode;
        xEl.SetAttribute("align", align);
        xEl.SetAttribute("border", border);
        // n_campi and the width string must agree: "80|80|300" lists one width per column, three
        // here.
        n_campi = 3;
        str = "80|80|300";
        xEl.SetAttribute("colsw", str);
        // The title row plus nine data rows (esiste, zona, esposizione, ce, ct, alfa, cf, Qsk,
        // Qs). Adding a row needs this raised too, or the grid write throws
        // IndexOutOfRangeException and the method returns false.
        n_righe = 10;

        campi = new string[n_righe, n_campi];
        n_campi_car = 0;
        i = 0;
        // Row 0 holds only the title in its first cell; the other cells stay null and are covered
        // by the merge set after the table is built.
        campi[0, 0] = "Dati calcolo neve";
        i++;

        n_campi_car = 0;

        // Each data row restarts n_campi_car at 0 and fills name, value and description in that
        // order before i moves on.
        campi[i, n_campi_car++] = "esiste";
        // Splitting a string that has no '|' yields a one-element array, so sV[0] is simply "SI",
        // or "NO" when neve_esiste is 0.
        sV = "SI".Split('|');
        if (Progetto.ParametriCalcolo.neve_esiste == 0)
          sV = "NO".Split('|');

        campi[i, n_campi_car++] = sV[0];

        campi[i, n_campi_car++] = "indica se nel progetto è stato considerato il carico neve";
        i++;

        n_campi_car = 0;

        campi[i, n_campi_car++] = "zona";
        // neve_zona and neve_esposizione_tipo are used directly as zero-based indexes into their
        // label lists.
        campi[i, n_campi_car++] = Progetto.ParametriCalcolo.neve_zona_elenco[Progetto.ParametriCalcolo.neve_zona];
        campi[i, n_campi_car++] = "zona geografica (§3.4.2)";
        i++;

        n_campi_car = 0;

        campi[i, n_campi_car++] = "esposizione";
        campi[i, n_campi_car++] = Progetto.ParametriCalcolo.neve_esposizione_tipi[Progetto.ParametriCalcolo.neve_esposizione_tipo];
        campi[i, n_campi_car++] = "tipo di esposizione (§3.4.3 Tab 3.4.I)";
        i++;

        n_campi_car = 0;

        campi[i, n_campi_car++] = "ce";
        campi[i, n_campi_car++] = Progetto.ParametriCalcolo.neve_ce.ToString();
        campi[i, n_campi_car++] = "coeff. di esposizione (§3.4.3)";
        i++;

        n_campi_car = 0;

        campi[i, n_campi_car++] = "ct";
        campi[i, n_campi_car++] = Progetto.ParametriCalcolo.neve_ct.ToString();
        campi[i, n_campi_car++] = "coeff. termico (§3.4.4)";
        i++;

        n_campi_car = 0;

        campi[i, n_campi_car++] = "alfa falda [°]";
        campi[i, n_campi_car++] = Progetto.ParametriCalcolo.neve_alfa_falda.ToString();
        campi[i, n_campi_car++] = "inclinazione falda per il calcolo del coeff. di forma (§3.4.3)";
        i++;

        n_campi_car = 0;

        campi[i, n_campi_car++] = "cf";
        // A positive neve_cf_espl replaces the computed neve_cf in the value column and adds a
        // note to the description. Zero or negative shows the computed value.
        sNote = Progetto.ParametriCalcolo.neve_cf.ToString();
        if (Progetto.ParametriCalcolo.neve_cf_espl > 0)
          sNote = Progetto.ParametriCalcolo.neve_cf_espl.ToString();
        campi[i, n_campi_car++] = sNote;
        sNote = "";
        if (Progetto.ParametriCalcolo.neve_cf_espl > 0)
          sNote = " - valore imposto esplicitamente";
        campi[i, n_campi_car++] = "coeff. di forma (§3.4.3)" + sNote;
        i++;

        n_campi_car = 0;
        campi[i, n_campi_car++] = "Qsk [kN/m2]";
        // Loads are rounded to three decimals. ToString follows the current culture, so the
        // decimal separator may be a comma.
        campi[i, n_campi_car++] = Math.Round(Progetto.ParametriCalcolo.neve_qsk, 3).ToString();
        campi[i, n_campi_car++] = "valore caratteristico del carico neve al suolo (§3.4.2)";
        i++;

        n_campi_car = 0;
        campi[i, n_campi_car++] = "Qs [kN/m2]";
        campi[i, n_campi_car++] = Math.Round(Progetto.ParametriCalcolo.neve_qs, 3).ToString();
        // Qs is the last row (index 9), so i is not advanced after it.
        campi[i, n_campi_car++] = "carico neve sulla copertura (§3.4.2)";

        // The grid becomes rows and cells under xnode. The lines after this read xnode.ChildNodes
        // as rows and each row's ChildNodes as cells, so they depend on that layout.
        stampa_xml_crea_tabella(ref xDoc, ref xnode, n_righe, campi.GetLength(1), pgtitolo2, str, "c", border, "parametri sismici", "", campi);
        xEl = (XmlElement)xnode.ChildNodes[0].ChildNodes[0];
        // The title cell is spanned across all n_campi columns of its single row and made bold.
        xEl.SetAttribute("merge", n_campi.ToString() + "|1");
        xEl.SetAttribute("style", "bold");
        return true;
      } catch (Exception errore) {
        MessageBox.Show("Errore in fase di stampa dei dati carico neve:\n\n" + errore.Message);
      }
      return false;
    }
    /// <summary>
    /// Writes the wind section: heading, standard paragraph, then up to three tables covering
    /// general wind data, the wind load conditions and per-truss pressure coefficients. Each table
    /// has its own try/catch, so a failure in one shows a message and the next is still attempted.
    /// Returns true only on reaching the end. The early exits after the paragraph return false
    /// although text was already written.
    /// </summary>
    public static bool stampa_xml_dati_calcolo_vento(ref clStruttura_platform_frame struttura_platformframe,string tipo_struttura, List<clCapriata> Capriate, string cap_par, int tab_singoli, Boolean bsintesi, Boolean blegenda,
    ref clProgetto Progetto, ref XmlNode xStampa,string align,string border, string styleH1, string voci) {
      int i;

      XmlNode xnode;
      XmlDocument xDoc;
      XmlElement xEl;

      string testo;

      int n_campi;
      string[,] campi;

      int n_campi_car;

      int n_righe;
      string str;
      string sNote;

      string titolo = "";
      string pgtitolo1 = "";
      string pgtitolo2 = "";

      int n_capriate;
      double alfa1, alfa2, cp_sop, cp_sot, p_sop, p_sot;
      double pressione_riferimento;

      string sV;

      try {
        xDoc = xStampa.OwnerDocument;
        testo = "";

        n_capriate = 0;
        // A null Capriate counts as zero trusses, which skips the truss table.
        if (Capriate != null)
          n_capriate = Capriate.Count;
        if (cap_par != "") titolo = cap_par + " - ";


        pgtitolo1 = titolo + "VENTO";

        xEl = (XmlElement)stampa_xml_addText(pgtitolo1, ref xStampa, "", "H1", 0, "", "l", "", null);
        xEl.SetAttribute("insertafter", "");

        testo = "Le azioni del vento sono state determinate in conformità al §3.3 del DM 14.01.08 e della Circolare del Ministero delle Infrastrutture e dei Trasporti del 2 febbraio 2009 n. 617.\n";
        if (Progetto.ParametriCalcolo.Norma == 2)
          testo = "Le azioni del vento sono state determinate in conformità al §3.3 del DM 17.01.2018.\n";
        // When wind is not considered, the standard paragraph is replaced by a note saying so; the
        // heading is still written.
        if (Progetto.ParametriCalcolo.vento_esiste == 0)
          testo = "\n Per questa struttura si è ritenuto il carico del vento poco significativo rispetto alle altre azioni.\n";

        xEl = (XmlElement)stampa_xml_addText(testo, ref xStampa, "", "", 0, "", "l", "", null);

        // With no wind conditions, or with vento_esiste 0, nothing follows the paragraph and false
        // is returned.
        if (Progetto.ParametriCalcolo.vento_condizioni.Count == 0)
          return false;

        if (Progetto.ParametriCalcolo.vento_esiste == 0)
          return false;

        // An explicit pressure replaces all tables with two sentences quoting qb rounded to one
        // decimal, then returns false.
        if (Progetto.ParametriCalcolo.vento_pressione_espl > 0) {
          testo = "L'azione del vento è stata tenuta in conto assumendo una pressione di riferimento ";
          testo += "qb = " + Math.Round(Progetto.ParametriCalcolo.vento_pressione_espl, 1).ToString() + " N/m2.";
          xEl = (XmlElement)stampa_xml_addText(testo, ref xStampa, "", "", 0, "", "l", "", null);
          testo = "Il carico del vento è stato assegnato alle varie parti strutturali in funzione dei coeff. di forma cp assegnati:\n ";
          testo += "p,vento= cp * qb [N/m2].";
          xEl = (XmlElement)stampa_xml_addText(testo, ref xStampa, "", "", 0, "", "l", "", null);
          return false;
        }

        try
        {
          pgtitolo2 = "tabella_DG_vento";
          xnode = xStampa.SelectSingleNode("tabella[@nome='" + pgtitolo2 + "']");
          if (xnode == null)
          {
            xnode = xDoc.CreateElement("tabella");
            xStampa.AppendChild(xnode);
          }
          xEl = (XmlElement)xnode;
          xEl.SetAttribute("align", align);
          xEl.SetAttribute("border", border);
          // Six columns: a name/value/description triple on the left, a spacer, and a name/value
          // pair on the right that some rows use for exposure data.
          n_campi = 6;
          str = "80|80|120|50|80|80";
          xEl.SetAttribute("colsw", str);
          // The title plus sixteen data rows, from Tr to pf. The merge loop and the bold rows
          // below refer to these positions.
          n_righe = 17;
          campi = new string[n_righe, n_campi];
          n_campi_car = 0;
          i = 0;
          campi[0, 0] = "Dati calcolo vento";
          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "Tr";
          campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_Tempo_rit.ToString();
          campi[i, n_campi_car++] = "tempo di ritorno";
          // Column 3 is skipped, leaving a null cell between the two halves of the row.
          n_campi_car++;
          campi[i, n_campi_car++] = "esiste";
          sV = "SI";
          if (Progetto.ParametriCalcolo.vento_esiste == 0)
            sV = "NO";
          campi[i, n_campi_car++] = sV;

          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "zona geografica";
          sNote = "";
          // A zone of zero or less is printed as an empty cell.
          if (Progetto.ParametriCalcolo.vento_zona > 0)
            sNote = Progetto.ParametriCalcolo.vento_zona.ToString();
          campi[i, n_campi_car++] = sNote;
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "dati categ. di esposizione";
          campi[i, n_campi_car++] = "";
          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "altezza s.l.m.";
          campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_z_slm.ToString() + " m";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "classe aperture";
          sNote = "N/A";
          // A negative class prints "N/A" and shows a warning, but the table is still built.
          if (Progetto.ParametriCalcolo.vento_classe_aperture >= 0)
            sNote = Progetto.ParametriCalcolo.vento_classi_aperture[Progetto.ParametriCalcolo.vento_classe_aperture];
          else
            MessageBox.Show("Attenzione! Non è stata definita la classe delle aperture nei parametri del vento");
          campi[i, n_campi_car++] = sNote;
          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "ce";
          // vento_ce() is evaluated on each call and rounded to two decimals.
          campi[i, n_campi_car++] = Math.Round(Progetto.ParametriCalcolo.vento_ce(), 2).ToString();
          campi[i, n_campi_car++] = "coeff. esposizione";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "categ. espos.";
          // vento_categoria_esposizione is one-based: category 1 reads element 0 of the list.
          campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_categorie_esposizione[Progetto.ParametriCalcolo.vento_categoria_esposizione - 1];
          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "ct";
          campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_ct.ToString();
          campi[i, n_campi_car++] = "coeff. topografico";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "z";
          campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_z.ToString() + " m";
          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "cd";
          campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_cdinam.ToString();
          campi[i, n_campi_car++] = "coeff. dinamico";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "dist. costa";
          campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_dist_costa.ToString() + " km";
          i++;

          n_campi_car = 0;
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_ct.ToString();
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "classe rugosità";
          // A roughness class of 4 is written back into the project as 3 before the lookup, so
          // printing changes the shared parameter object.
          if (Progetto.ParametriCalcolo.vento_classe_rug == 4)
            Progetto.ParametriCalcolo.vento_classe_rug = 3;
          // With a negative class the last cell is not written and stays null.
          if (Progetto.ParametriCalcolo.vento_classe_rug >= 0)
            campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_classi_rug[Progetto.ParametriCalcolo.vento_classe_rug];
          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "cp";
          campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_cp.ToString();
          campi[i, n_campi_car++] = "coeff. forma per azione diretta sulle pareti (default)";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          i++;

          n_campi_car = 0;

          // Index 0 of vento_cpe_falda is the windward pitch and index 1 the leeward one; both
          // rows are labelled with vento_alfa_falda.
          campi[i, n_campi_car++] = "cpe,fal,sop";
          campi[i, n_campi_car++] = Math.Round(Progetto.ParametriCalcolo.vento_cpe_falda[0], 3).ToString();
          campi[i, n_campi_car++] = "coeff. di forma default per la falda sopravento calcolato per alfa = " + Progetto.ParametriCalcolo.vento_alfa_falda.ToString() + "°";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";

          i++;

          n_campi_car = 0;
          campi[i, n_campi_car++] = "cpe,fal,sot";
          campi[i, n_campi_car++] = Math.Round(Progetto.ParametriCalcolo.vento_cpe_falda[1], 3).ToString();

          campi[i, n_campi_car++] = "coeff. di forma default per la falda sottovento calcolato per alfa = " + Progetto.ParametriCalcolo.vento_alfa_falda.ToString() + "°";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";

          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "cf";
          campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_coeff_attrito.ToString();
          campi[i, n_campi_car++] = "coeff. attrito (§3.3.5)";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";

          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "vb [m/s2]";
          campi[i, n_campi_car++] = Math.Round(Progetto.ParametriCalcolo.vento_velocita_rif_vb, 1).ToString();
          campi[i, n_campi_car++] = "velocità di riferimento  ( 3.3.1 §3.3.2)";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "qb [N/m2]";
          // vento_pressione_rif() is computed on call, unlike the stored vento_pressione printed
          // two rows below.
          campi[i, n_campi_car++] = Math.Round(Progetto.ParametriCalcolo.vento_pressione_rif(), 1).ToString();
          campi[i, n_campi_car++] = "pressione di riferimento (3.3.4 - §3.3.6)";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "p,espl [N/m2]";
          campi[i, n_campi_car++] = Math.Round(Progetto.ParametriCalcolo.vento_pressione_espl, 1).ToString();
          campi[i, n_campi_car++] = "pressione del vento imposta esplicitamente (0 = quella di calcolo)";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "p [N/m2]";
          campi[i, n_campi_car++] = Math.Round(Progetto.ParametriCalcolo.vento_pressione, 1).ToString();
          campi[i, n_campi_car++] = "pressione del vento di progetto (3.3.2  - §3.3.4)";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          i++;

          n_campi_car = 0;

          campi[i, n_campi_car++] = "pf [N/m2]";
          campi[i, n_campi_car++] = Math.Round(Progetto.ParametriCalcolo.vento_pf, 1).ToString();
          campi[i, n_campi_car++] = "azione tangenziale (3.3.3 - §3.3.5)";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";
          campi[i, n_campi_car++] = "";

          // Same grid-to-XML step as the snow table, with left-aligned cells; pgtitolo2 is passed
          // as both name and caption.
          stampa_xml_crea_tabella(ref xDoc, ref xnode, n_righe, campi.GetLength(1), pgtitolo2, str, "l", border, pgtitolo2, "", campi);
          xEl = (XmlElement)xnode.ChildNodes[0].ChildNodes[0];
          xEl.SetAttribute("merge", n_campi.ToString() + "|1");
          xEl.SetAttribute("style", "bold");

          // Row 2, column 4 holds the exposure-data label, spanned over the two right-hand
          // columns.
          xEl = (XmlElement)xnode.ChildNodes[2].ChildNodes[4];
          xEl.SetAttribute("merge", "2|1");

          // From row 8 (cp) to the last row the right side is empty, so each description cell in
          // column 2 spans columns 2 to 5.
          for (int rr = 8; rr < n_righe; rr++)
          {
              xEl = (XmlElement)xnode.ChildNodes[rr].ChildNodes[2];
              xEl.SetAttribute("merge", "4|1");
          }

          // The last two rows, design pressure p and tangential action pf, get bold name and value
          // cells.
          xEl = (XmlElement)xnode.ChildNodes[n_righe - 2].ChildNodes[0];
          xEl.SetAttribute("style", "bold");
          xEl = (XmlElement)xnode.ChildNodes[n_righe - 2].ChildNodes[1];
          xEl.SetAttribute("style", "bold");

          xEl = (XmlElement)xnode.ChildNodes[n_righe - 1].ChildNodes[0];
          xEl.SetAttribute("style", "bold");
          xEl = (XmlElement)xnode.ChildNodes[n_righe - 1].ChildNodes[1];
          xEl.SetAttribute("style", "bold");
        } catch (Exception errore) {
          MessageBox.Show("Errore in fase di stampa dati carico VENTO:\n\n" + errore.Message);
        }

        // The empty-list case already returned earlier, so this test always holds here.
        if (Progetto.ParametriCalcolo.vento_condizioni.Count > 0)
        {
          try
          {
            // One row per condition plus a title row and a header row. For example, three
            // conditions give five rows, with the conditions at indexes 2 to 4.
            n_righe = Progetto.ParametriCalcolo.vento_condizioni.Count;
            pgtitolo2 = "tabella_DG_vento_2";
            xnode = xStampa.SelectSingleNode("tabella[@nome='" + pgtitolo2 + "']");
            if (xnode == null)
            {
              xnode = xDoc.CreateElement("tabella");
              xStampa.AppendChild(xnode);
            }
            xEl = (XmlElement)xnode;
            xEl.SetAttribute("align", align);
            xEl.SetAttribute("border", border);
            n_campi = 3;
            str = "80|80|80";
            xEl.SetAttribute("colsw", str);
            n_righe = n_righe + 2;
            campi = new string[n_righe, n_campi];
            n_campi_car = 0;
            i = 0;
            campi[0, 0] = "Condizioni di carico vento considerate";
            i++;

            n_campi_car = 0;

            campi[i, n_campi_car++] = "cond. num.";
            campi[i, n_campi_car++] = "descrizione";
            campi[i, n_campi_car++] = "direzione";

            // i still points at the header row, so it is advanced before each condition's number,
            // description and direction in degrees are written.
            for (int j = 0; j < Progetto.ParametriCalcolo.vento_condizioni.Count; j++) {
              i++;

              n_campi_car = 0;

              campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_condizioni[j].numero.ToString();
              campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_condizioni[j].descrizione;
              campi[i, n_campi_car++] = Progetto.ParametriCalcolo.vento_condizioni[j].direzione.ToString() + "°";


            }

            stampa_xml_crea_tabella(ref xDoc, ref xnode, n_righe, campi.GetLength(1), pgtitolo2, str, "l", border, pgtitolo2, "", campi);
            xEl = (XmlElement)xnode.ChildNodes[0].ChildNodes[0];
            xEl.SetAttribute("merge", n_campi.ToString() + "|1");
            xEl.SetAttribute("style", "bold");
          }
          catch (Exception errore)
          {
            MessageBox.Show("Errore in fase di stampa delle condizioni carico vento:\n\n" + errore.Message);
          }
        }

        if (n_capriate > 0)
        {
          try{
            int w = 2;
            // Starts from the stored design pressure and divides by the default wall coefficient
            // vento_cp when that is positive. For example, 600 N/m2 with cp 0.8 gives 750. A
            // positive explicit pressure replaces the result.
            pressione_riferimento = Progetto.ParametriCalcolo.vento_pressione;
            if (Progetto.ParametriCalcolo.vento_cp > 0)
              pressione_riferimento = pressione_riferimento / Progetto.ParametriCalcolo.vento_cp;

            if (Progetto.ParametriCalcolo.vento_pressione_espl > 0)
              pressione_riferimento = Progetto.ParametriCalcolo.vento_pressione_espl;

            testo = "\n Si riportano di seguito i parametri del vento per le singole capriate, considerando le falde sopravento (sop) e sottovento (sot). \n ";
            testo += "Pressione del vento sulla falda : p,i = cp,i * p \n";
            testo += " con p= " + Math.Round(pressione_riferimento, 2).ToString() + " N/mm2 pressione di progetto.\n";
            xEl = (XmlElement)stampa_xml_addText(testo, ref xStampa, "", "", 0, "", "l", "", null);

            pgtitolo2 = "tabella_DG_vento_3";
            xnode = xStampa.SelectSingleNode("tabella[@nome='" + pgtitolo2 + "']");
            if (xnode == null)
            {
              xnode = xDoc.CreateElement("tabella");
              xStampa.AppendChild(xnode);
            }
            xEl = (XmlElement)xnode;
            xEl.SetAttribute("align", align);
            xEl.SetAttribute("border", border);
            // Eleven columns: the truss label, then five per pitch (alfa, cp,sop, p,sop, cp,sot,
            // p,sot). The left pitch fills columns 1 to 5 and the right pitch 6 to 10.
            n_campi =11;
            str = "60|35|50|50|50|50|35|50|50|50|50";
            xEl.SetAttribute("colsw", str);

            // Five header rows (title, pitch names, windward/leeward, symbols, units) plus one per
            // truss. Two trusses give seven rows, with the trusses at indexes 5 and 6.
            n_righe = n_capriate + 5;
            campi = new string[n_righe, n_campi];
            n_campi_car = 0;
            i = 0;
            campi[0, 0] = "parametri vento capriate";
            i++;

            n_campi_car = 0;
            campi[i, n_campi_car++] = "";
            // Pitch labels go in the first cell of each five-column group and are written by fixed
            // index, not by the running counter.
            campi[i, 1] = "falda sinistra";
            campi[i, 6] = "falda destra";

            i++;
            n_campi_car = 0;
            campi[i, 2] = "sopravento";
            campi[i, 4] = "sottovento";
            campi[i, 7] = "sopravento";
            campi[i, 9] = "sottovento";

            i++;
            n_campi_car = 0;
            campi[i, n_campi_car++] = "";
            campi[i, n_campi_car++] = "alfa";
            campi[i, n_campi_car++] = "cp,sop";
            campi[i, n_campi_car++] = "p,sop";
            campi[i, n_campi_car++] = "cp,sot";
            campi[i, n_campi_car++] = "p,sot";

            campi[i, n_campi_car++] = "alfa";
            campi[i, n_campi_car++] = "cp,sop";
            campi[i, n_campi_car++] = "p,sop";
            campi[i, n_campi_car++] = "cp,sot";
            campi[i, n_campi_car++] = "p,sot";

            i++;
            n_campi_car = 0;
            campi[i, n_campi_car++] = "";
            campi[i, n_campi_car++] = "[°]";
            campi[i, n_campi_car++] = "";
            campi[i, n_campi_car++] = "[kN/m2]";
            campi[i, n_campi_car++] = "";
            campi[i, n_campi_car++] = "[kN/m2]";
            campi[i, n_campi_car++] = "[°]";
            campi[i, n_campi_car++] = "";
            campi[i, n_campi_car++] = "[kN/m2]";
            campi[i, n_campi_car++] = "";
            campi[i, n_campi_car++] = "[kN/m2]";

            // Trusses are written in list order, starting at row 5.
            foreach (var capriata in Capriate) {
              i++;
              n_campi_car = 0;

              campi[i, n_campi_car++] = "capriata " + capriata.numero.ToString();
              // The coefficients are computed from the slope as pendenza() returns it. The
              // conversion from radians to degrees happens afterwards and only for display.
              alfa1 = capriata.puntone_sx.pendenza();
              alfa2 = capriata.puntone_dx.pendenza();
              //fal sx
              cp_sop = Math.Round(clFunctionsGen.vento_coeff_cp_parete(0, alfa1, true, w, 0, 2), 2);
              cp_sot = Math.Round(clFunctionsGen.vento_coeff_cp_parete(0, alfa1, false, w, 0, 2), 2);
              // cp times the reference pressure, divided by 1000 to give kN/m2 as in the units
              // row. For example, cp -0.4 with 750 N/m2 gives -0.30.
              p_sop = Math.Round(cp_sop * pressione_riferimento / 1000d, 2);
              p_sot = Math.Round(cp_sot * pressione_riferimento / 1000d, 2);

              alfa1 = alfa1 * 180d / Math.PI;

              campi[i, n_campi_car++] = Math.Round(alfa1, 1).ToString() + "°";
              campi[i, n_campi_car++] = cp_sop.ToString();
              // The "0.00" format keeps two decimals even for round values, so -0.3 prints as
              // -0.30 in the current culture's notation.
              campi[i, n_campi_car++] = p_sop.ToString("0.00");

              campi[i, n_campi_car++] = cp_sot.ToString();
              campi[i, n_campi_car++] = p_sot.ToString("0.00");
              //fal dx
              cp_sop = Math.Round(clFunctionsGen.vento_coeff_cp_parete(0, alfa2, true, w, 0, 2), 2);
              cp_sot = Math.Round(clFunctionsGen.vento_coeff_cp_parete(0, alfa2, false, w, 0, 2), 2);
              p_sop = Math.Round(cp_sop * pressione_riferimento / 1000d, 2);
              p_sot = Math.Round(cp_sot * pressione_riferimento / 1000d, 2);

              alfa2 = alfa2 * 180d / Math.PI;
              campi[i, n_campi_car++] = Math.Round(alfa2, 1).ToString() + "°";
              campi[i, n_campi_car++] = cp_sop.ToString();
              campi[i, n_campi_car++] = p_sop.ToString("0.00");

              campi[i, n_campi_car++] = cp_sot.ToString();
              campi[i, n_campi_car++] = p_sot.ToString("0.00");
            }


            stampa_xml_crea_tabella(ref xDoc, ref xnode, n_righe, campi.GetLength(1), pgtitolo2, str, "c", border, pgtitolo2, "", campi);
            xEl = (XmlElement)xnode.ChildNodes[0].ChildNodes[0];
            xEl.SetAttribute("merge", n_campi.ToString() + "|1");
            xEl.SetAttribute("style", "bold");

            // Each pitch name in row 1 spans its five columns.
            xEl = (XmlElement)xnode.ChildNodes[1].ChildNodes[6];
            xEl.SetAttribute("merge", "5|1");
            xEl = (XmlElement)xnode.ChildNodes[1].ChildNodes[1];
            xEl.SetAttribute("merge", "5|1");

            // Each windward/leeward label in row 2 spans its cp and p columns.
            xEl = (XmlElement)xnode.ChildNodes[2].ChildNodes[9];
            xEl.SetAttribute("merge", "2|1");
            xEl = (XmlElement)xnode.ChildNodes[2].ChildNodes[7];
            xEl.SetAttribute("merge", "2|1");
            xEl = (XmlElement)xnode.ChildNodes[2].ChildNodes[4];
            xEl.SetAttribute("merge", "2|1");
            xEl = (XmlElement)xnode.ChildNodes[2].ChildNodes[2];
            xEl.SetAttribute("merge", "2|1");
          }
          catch (Exception errore)
          {
            MessageBox.Show("Errore in fase di stampa delle condizioni carico vento:\n\n" + errore.Message);
          }
        }


        // Reached after the optional tables. Failures inside them were already shown and do not
        // change this return value.
        return true;
      } catch (Exception errore) {
        MessageBox.Show("Errore in fase di stampa dei dati carico vento:\n\n" + errore.Message);
      }
      return false;
    }

  }
}
