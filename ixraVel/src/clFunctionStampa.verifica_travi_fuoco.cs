/*
 * Builds the fire-resistance verification section of a report for a list of beams by appending
 * headings, paragraphs and tables under the xStampa XML node. It first counts the beams selected
 * for fire checks, split into cross-laminated (X-Lam) beams and other timber beams. It then parses
 * a text results file into a dictionary keyed "name-beamNumber". From that dictionary and the beam
 * objects it fills string matrices, which clFunctionsGen.stampa_xml_crea_tabella turns into
 * tables: side exposure, reduced timber sections, X-Lam layers and parameters, and final safety
 * coefficients. The counts must come first because they size the matrices, and the file must be
 * read before any table that looks up results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
  partial class clFunctionStampa
  {
    public static bool stampa_xml_tabulati_verifica_travi_fuoco(List<clTrave> Travi, string filedata, clFuoco fuoco,
                              string titolo, string cap_par, int tab_singoli, bool bsintesi, bool blegenda,
                              ref clProgetto Progetto, ref XmlNode xStampa,
                              string align, string border, string styleH1, string voci)
    /*
    //  Effettua la stampa del di tutte le verifiche di resistenza al fuoco delle travi
     */
    {
      // Any exception thrown below, from file reading, parsing or XML work, ends in the catch
      // block, which shows a message and makes the method return false.
      try
      {
        // Preconditions: the target node, the beam list and the fire data must be non-null, and
        // the results file must exist; otherwise nothing is written and the method returns false.
        if (xStampa == null) return (false);
        if (Travi == null) return (false);
        if (fuoco == null) return (false);
        if (!File.Exists(filedata)) return (false);

        //===================================
        // CONTEGGIO TRAVI
        //-----------------------------------
        int ntrv = 0;
        // These counters size the tables: ntrv sets the rows of the exposure and verification
        // tables, ntrv_legno sets the rows of the timber geometry table, and a non-zero
        // ntrv_lamellare enables the X-Lam blocks.
        int ntrv_legno = 0;
        int ntrv_lamellare = 0;
        // A beam is counted only when it is non-null, has esiste other than 0 and has
        // fuoco_opt_verifica above 0; every later beam loop applies the same filter, so no more
        // rows are filled than were counted.
        foreach (clTrave trv in Travi)
        {
          if (trv != null)
          {
            if (trv.esiste != 0)
            {
              if (trv.fuoco_opt_verifica > 0)
              {
                // A beam counts as X-Lam only when both conditions hold: tipo 2 and a SezXlam
                // section present. A tipo 2 beam without SezXlam is counted as plain timber,
                // matching the complementary test used for the timber table.
                if (trv.tipo == 2 && trv.SezXlam != null)
                {
                  ntrv_lamellare++;
                }
                else
                {
                  ntrv_legno++;
                }
                ntrv++;
              }
            }
          }
        }

        //verifica che il numero di travi sia maggiore di zero
        if (ntrv == 0) return (false);


        //
        //===================================
        //  altre variabili

        int i, j, q;
        string[,] matrix; string sdata; XmlNode node;
        // The owner document is needed to create the new table elements that are appended under
        // xStampa.
        XmlDocument pDoc = xStampa.OwnerDocument;
        string testo = "";

        string capitolo = "";
        // A chapter prefix is added only when one is given; for example, cap_par "4.2" gives
        // headings such as "4.2 - VERIFICHE DI RESISTENZA AL FUOCO".
        if (cap_par != "")
        {
          capitolo = cap_par + " - ";
        }

        //-----------------------------------
         Dictionary<string, string> risultati = new Dictionary<string,string>();

        // ptrv first holds the beam number of the block being read; later it is reused as the
        // index over split name=value pairs.
        string gdatS; string[] gSep; string[] gmSep; string[] instSep; int ptrv;
        // The using block closes the results file before any table is built; every result is kept
        // in the risultati dictionary.
        using (StreamReader objfileDati = new StreamReader(filedata))
        {
          // Scans the whole file for block headers of the form "TRAVE n[". Lines outside such
          // blocks are read and ignored.
          while (true)
          {
            gdatS = objfileDati.ReadLine();
            if (gdatS == null) break;
            // For example, the header "TRAVE 12[" loses "TRAVE" and "[", and the remaining text is
            // converted to the beam number 12 by func_converti_string_to_int.
            if (gdatS.StartsWith("TRAVE ") && gdatS.EndsWith("["))
            {
              testo = gdatS.Replace("TRAVE", "").Replace("[", "");
              ptrv = clFunctionsGen.func_converti_string_to_int(testo);

              // If "data-n" is already stored for this beam number, the repeated block is not
              // parsed. Its lines are then consumed by the outer loop, which ignores them unless
              // one looks like another header.
              if (risultati.ContainsKey("data-" + ptrv.ToString())) continue;
              // Reads the block's "key: value" lines until a line that is exactly "]" or the end
              // of the file.
              while (true)
              {
                gdatS = objfileDati.ReadLine();
                if (gdatS == null || gdatS == "]") break;
                // Only the text between the first and second colon is kept as the value, and it is
                // not trimmed. Lines with no colon, or with an empty key, are skipped.
                gSep = gdatS.Split(':');
                if (gSep.Length >= 2)
                {
                  if (gSep[0].Trim() != "")
                  {
                    // The stored key is the trimmed name plus the beam number; for example, a "PF"
                    // line inside the block of beam 12 becomes "PF-12". Adding the same key twice
                    // throws, and that is handled by the catch block.
                    testo = gSep[0].Trim() + "-" + ptrv.ToString();
                    risultati.Add(testo, gSep[1]);
                  }
                }
              }
            }
            // The inner loop can stop at end of file; this check stops the outer loop too, instead
            // of calling ReadLine again.
            if (gdatS == null) break;
          }
        }



        // A title of "-" selects the default heading. An empty title prints no heading at all.
        if (titolo == "-")
        {
          titolo = "VERIFICHE DI RESISTENZA AL FUOCO";
        }


        if (titolo != "")
        {
          sdata = capitolo + titolo;
          node = stampa_xml_addText(sdata, ref xStampa, "", "H1", 0, "", "l", "", null);
          ((XmlElement)node).SetAttribute("insertafter", "");

        }

        sdata = "\nLe verifiche sono condotte per un tempo di resistenza minimo richiesto di:";
        node = stampa_xml_addText(sdata, ref xStampa, "", "p", 0, "", "l", "", null);
        ((XmlElement)node).SetAttribute("insertafter", "");

        // The required fire resistance time treq is printed in minutes, centred and with the "b"
        // style argument.
        sdata = "\n- treq: " + fuoco.treq.ToString() + " min (max 30)\n";
        node = stampa_xml_addText(sdata, ref xStampa, "", "p", 0, "b", "c", "", null);
        ((XmlElement)node).SetAttribute("insertafter", "");

        // --------------
        if (blegenda)
        {
          sdata = "\nLegenda verifiche di resistenza al fuoco delle membrature in legno:";
          node = stampa_xml_addText(sdata, ref xStampa, "", "p", 0, "b", "l", "", null);
          ((XmlElement)node).SetAttribute("insertafter", "");

          sdata = "\n\t- beta,n : velocità di carbonizzazione ideale [Tab 13.1 - CNR-DT-206-2018]\n";
          sdata += "\t- def : profondità efficace della sezione ridotta\n";
          sdata += "\t- d0 = 7mm\n";
          sdata += "\t- kmod,fi = 1.0  fattore di modifica per carico di incendio\n";
          sdata += "\t- gM,fi = 1.0  coeff. parziae materiale legno per verifiche fuoco\n";
          sdata += "\t- b e h,0 : dimensioni della sezione originaria della trave (non ridotta)\n";
          sdata += "\t- b e h,eff : dimensioni della sezione ridotta della trave \n";
          sdata += "\t- espos. : riferito al singolo lato della trave 'esp'=esposto; 'no'= non esposto, 'prot'=protetto, \n";
          sdata += "\t- s.p : se > 0 indica lo spessore del pannello di protezione eventualmente presente sul lato [mm]\n";
          sdata += "\t- km,x/y : fattore di instabilità flessionale di trave (sez. rid.) \n";
          sdata += "\t- kc,x/y : fattore di instabilità a carico di punta di colonna (sez. rid.) \n";
          sdata += "\t- xpos : progressiva riferita al punto per cui si ha la condizione di verifica peggiore \n";
          sdata += "\t- c.sic PF : coeff. di sicurezza per le verifiche a presso-flessione \n";
          sdata += "\t- c.sic VT : coeff. di sicurezza per le verifiche a taglio-torsione \n";
          sdata += "\t- status verifica : 'NA' indica che la verifica per quell'elemento non è stata effettuata\n";
          sdata += "Le sollecitazioni sono calcolate in base alla combinazione di carico eccezionale (,fi) (vedi tabella combinazioni di carico)\n";

          node = stampa_xml_addText(sdata, ref xStampa, "", "p", 0, "", "l", "", null);
          ((XmlElement)node).SetAttribute("insertafter", "");

        }



        //===================================
        //   TABELLA ESPOSIZIONE TRAVI
        //-----------------------------------

        voci = "tab_verifiche_fuoco_1";
        // First table: the exposure of each side of every selected beam, X-Lam and timber alike.
        XmlNode tabella = pDoc.CreateElement("tabella");
        xStampa.AppendChild(tabella);
        ((XmlElement)tabella).SetAttribute("nome", voci);
        ((XmlElement)tabella).SetAttribute("align", align);
        ((XmlElement)tabella).SetAttribute("border", border);

        // The rows are one title row, two header rows and one row per selected beam. The 9 columns
        // are the beam name plus an exposure/panel-thickness pair for each of the four sides.
        int rows1 = 3 + ntrv;
        int cols1 = 9;
        matrix = new string[rows1, cols1];
        matrix[0, 0] = "esposizione travi o pannelli solaio";


        // rr is the current matrix row and ccl the next column; each write does ccl++, so cells
        // fill left to right.
        int rr = 1; int ccl = 0;
        matrix[rr, ccl++] = "trave";
        matrix[rr, ccl++] = "lato sup"; matrix[rr, ccl++] = "";
        matrix[rr, ccl++] = "lato dx"; matrix[rr, ccl++] = "";
        matrix[rr, ccl++] = "lato inf"; matrix[rr, ccl++] = "";
        matrix[rr, ccl++] = "lato sx"; matrix[rr, ccl++] = "";
        rr++; ccl = 0;
        matrix[rr, ccl++] = "";
        matrix[rr, ccl++] = "espos."; matrix[rr, ccl++] = "s.p";
        matrix[rr, ccl++] = "espos."; matrix[rr, ccl++] = "s.p";
        matrix[rr, ccl++] = "espos."; matrix[rr, ccl++] = "s.p";
        matrix[rr, ccl++] = "espos."; matrix[rr, ccl++] = "s.p";

        // Fills one row per selected beam, starting at row 3, in the same order as the Travi list.
        foreach (clTrave dtrv in Travi)
        {
          if (dtrv != null)
          {
            if (dtrv.esiste != 0)
            {
              if (dtrv.fuoco_opt_verifica > 0)
              {
                rr++; ccl = 0;
                // The displayed name falls back from descrizione to nome, then to tag, with
                // underscores shown as spaces.
                sdata = dtrv.descrizione;
                if (sdata == "") sdata = dtrv.nome.Replace("_", " ");
                if (sdata == "") sdata = dtrv.tag.Replace("_", " ");

                matrix[rr, ccl++] = sdata;
                // The four sides are written in the header order: top, right, bottom, left.
                for (q = 0; q < 4; q++)
                {
                  // A negative side value means not exposed ("no"), a positive value means
                  // protected with that panel thickness, and 0 means exposed. For example, 18
                  // gives "prot" and "18", while -1 gives "no" and "0".
                  sdata = "esp";
                  if (dtrv.fuoco_esposizione_lato[q] < 0) sdata = "no";
                  if (dtrv.fuoco_esposizione_lato[q] > 0) sdata = "prot";

                  matrix[rr, ccl++] = sdata;

                  sdata = "0";
                  if (dtrv.fuoco_esposizione_lato[q] > 0) sdata = dtrv.fuoco_esposizione_lato[q].ToString();
                  matrix[rr, ccl++] = sdata;
                }

              }
            }
          }
        }



        // Column widths: 70 for the name column and 45 for each of the other 8 columns, as a
        // "|"-separated list.
        sdata = "70";
        for (int c = 1; c < cols1; c++) sdata += "|45";
        ((XmlElement)tabella).SetAttribute("colsw", sdata);
        clFunctionsGen.stampa_xml_crea_tabella(ref pDoc, ref tabella, rows1, cols1,
                                voci, sdata, "c", border, "geometria", "", matrix);

        //formattazione cella intestazione tabella
        node = ((XmlNode)tabella).ChildNodes[0].ChildNodes[0];
        ((XmlElement)node).SetAttribute("merge", cols1.ToString() + "|1");
        ((XmlElement)node).SetAttribute("style", "bold");
        ((XmlElement)node).SetAttribute("align", "center");
        ((XmlElement)node).SetAttribute("size", "12");

        // In the first header row, the side labels in columns 1, 3, 5 and 7 are each merged over
        // two columns, so that they sit above their "espos." and "s.p" pair.
        node = ((XmlNode)tabella).ChildNodes[1].ChildNodes[1];
        ((XmlElement)node).SetAttribute("merge", "2|1");

        node = ((XmlNode)tabella).ChildNodes[1].ChildNodes[3];
        ((XmlElement)node).SetAttribute("merge", "2|1");
        node = ((XmlNode)tabella).ChildNodes[1].ChildNodes[5];
        ((XmlElement)node).SetAttribute("merge", "2|1");
        node = ((XmlNode)tabella).ChildNodes[1].ChildNodes[7];
        ((XmlElement)node).SetAttribute("merge", "2|1");

        //==========================
        // TABELLA 2 : CARATTERISTICHE LEGNO

        if (ntrv_legno > 0)
        {
          // Second table, written only when at least one selected beam is not X-Lam: the original
          // and reduced cross-section dimensions and the instability factors.
          voci = "tab_verifiche_fuoco_2";
          tabella = pDoc.CreateElement("tabella");
          xStampa.AppendChild(tabella);
          ((XmlElement)tabella).SetAttribute("nome", voci);
          ((XmlElement)tabella).SetAttribute("align", align);
          ((XmlElement)tabella).SetAttribute("border", border);

          // One title row, two header rows and up to one row per timber beam; 12 columns.
          rows1 = 3 + ntrv_legno;
          cols1 = 12;
          matrix = new string[rows1, cols1];
          matrix[0, 0] = "Caratteristiche geometriche travi";


          rr = 1; ccl = 0;
          matrix[rr, ccl++] = "trave";
          matrix[rr, ccl++] = "classe";
          matrix[rr, ccl++] = "beta,n";
          matrix[rr, ccl++] = "b0"; matrix[rr, ccl++] = "h0";
          matrix[rr, ccl++] = "def";
          matrix[rr, ccl++] = "beff"; matrix[rr, ccl++] = "heff";
          matrix[rr, ccl++] = "kmx,ef";
          matrix[rr, ccl++] = "kmy,ef";
          matrix[rr, ccl++] = "kcx,ef";
          matrix[rr, ccl++] = "kcx,ef";
          rr++; ccl = 0;
          matrix[rr, ccl++] = "";
          matrix[rr, ccl++] = "legno";
          matrix[rr, ccl++] = "";
          matrix[rr, ccl++] = "[mm]"; matrix[rr, ccl++] = "[mm]";
          matrix[rr, ccl++] = "[mm]";
          matrix[rr, ccl++] = "[mm]"; matrix[rr, ccl++] = "[mm]";
          matrix[rr, ccl++] = "";
          matrix[rr, ccl++] = "";
          matrix[rr, ccl++] = "";
          matrix[rr, ccl++] = "";

          foreach (clTrave dtrv in Travi)
          {
            if (dtrv != null)
            {
              if (dtrv.esiste != 0)
              {
                if (dtrv.fuoco_opt_verifica > 0)
                {
                  // The complement of the X-Lam test, so each selected beam appears either here or
                  // in the X-Lam blocks, never in both.
                  if ((dtrv.SezXlam == null) || (dtrv.tipo != 2))
                  {
                    sdata = "";
                    // Results are looked up by the beam's numero, which must equal the number in
                    // the results file header "TRAVE n[".
                    if (risultati.ContainsKey("data-" + dtrv.numero.ToString()))
                    {
                      sdata = risultati["data-" + dtrv.numero.ToString()];
                    }
                    gSep = new string[10];
                    // A stored value is a ";"-separated list of name=value pairs. A row is
                    // considered only when the split gives at least two entries.
                    if (sdata != "") gSep = sdata.Split(';');
                    if (gSep.Length >= 2)
                    {
                      string beta_n = "";
                      string def = "";
                      string bfi = "";
                      string hfi = "";
                      string kmfiy = "";
                      string kmfiz = "";
                      string kcfiy = "";
                      string kcfiz = "";

                      for (ptrv = 0; ptrv < gSep.Length; ptrv++)
                      {
                        gdatS = gSep[ptrv];
                        gmSep = gdatS.Split('=');
                        if (gmSep.Length >= 2)
                        {
                          // The pair names map as follows: beta_n is the charring rate, def is the
                          // effective charring depth, and b_rid and h_rid are the reduced width
                          // and height. Values are copied as text, without conversion.
                          if (gmSep[0] == "beta_n") beta_n = gmSep[1];
                          if (gmSep[0] == "def") def = gmSep[1];
                          if (gmSep[0] == "b_rid") bfi = gmSep[1];
                          if (gmSep[0] == "h_rid") hfi = gmSep[1];
                        }
                      }

                      sdata = "";
                      // The instability factors come from the separate "instab-n" entry. A timber
                      // row is written only when both "data-n" and "instab-n" give at least two
                      // pairs.
                      if (risultati.ContainsKey("instab-" + dtrv.numero.ToString()))
                      {
                        sdata = risultati["instab-" + dtrv.numero.ToString()];
                      }
                      gSep = new string[10];
                      if (sdata != "") gSep = sdata.Split(';');
                      if (gSep.Length >= 2)
                      {
                        for (ptrv = 0; ptrv < gSep.Length; ptrv++)
                        {
                          gdatS = gSep[ptrv];
                          instSep = gdatS.Split('=');
                          if (instSep.Length >= 2)
                          {
                            // The file's x/y suffixes are placed into the variables named y/z,
                            // which feed the km and kc columns in the order x then y.
                            if (instSep[0] == "inst_Kcx") kcfiy = instSep[1];
                            if (instSep[0] == "inst_Kcy") kcfiz = instSep[1];
                            if (instSep[0] == "inst_Kmx") kmfiy = instSep[1];
                            if (instSep[0] == "inst_Kmy") kmfiz = instSep[1];
                          }
                        }



                        rr++; ccl = 0;
                        sdata = dtrv.descrizione;
                        if (sdata == "") sdata = dtrv.nome.Replace("_", " ");
                        if (sdata == "") sdata = dtrv.tag.Replace("_", " ");



                        matrix[rr, ccl++] = sdata;
                        matrix[rr, ccl++] = dtrv.legno.classe; matrix[rr, ccl++] = beta_n;
                        // b0 and h0 come from the beam object's unreduced b and h, not from the
                        // results file.
                        matrix[rr, ccl++] = dtrv.b.ToString(); matrix[rr, ccl++] = dtrv.h.ToString();
                        matrix[rr, ccl++] = def;
                        matrix[rr, ccl++] = bfi; matrix[rr, ccl++] = hfi;
                        matrix[rr, ccl++] = kmfiy;
                        matrix[rr, ccl++] = kmfiz;
                        matrix[rr, ccl++] = kcfiy;
                        matrix[rr, ccl++] = kcfiz;



                      }
                    }

                  }
                }
              }
            }
          }

          // Column widths: 70 for the name column and 38 for each of the other 11 columns.
          sdata = "70";
          for (int c = 1; c < cols1; c++) sdata += "|38";
          ((XmlElement)tabella).SetAttribute("colsw", sdata);
          clFunctionsGen.stampa_xml_crea_tabella(ref pDoc, ref tabella, rows1, cols1,
                                  voci, sdata, "c", border, "geometria", "", matrix);

          //formattazione cella intestazione tabella
          node = ((XmlNode)tabella).ChildNodes[0].ChildNodes[0];
          ((XmlElement)node).SetAttribute("merge", cols1.ToString() + "|1");
          ((XmlElement)node).SetAttribute("style", "bold");
          ((XmlElement)node).SetAttribute("align", "center");
          ((XmlElement)node).SetAttribute("size", "12");

        }

        // TABELLA 3 : CARATTERISTICHE LAMELLARE A STRATI INCROCIATI - XLAM
        //==========================
        if (ntrv_lamellare > 0)
        {
          // Each selected X-Lam beam gets its own intro line and two tables: the layer
          // stratigraphy and the mechanical parameters.
          foreach (clTrave dtrv in Travi)
          {
            if (dtrv != null)
            {
              if (dtrv.esiste != 0)
              {
                if (dtrv.fuoco_opt_verifica > 0)
                {
                  if (dtrv.SezXlam != null && dtrv.tipo == 2)
                  {
                    clFunctionsGen.stampa_xml_addText("\nDati sezione ridotta " + dtrv.nome + ":\n\n", ref xStampa, "", "p", 12, "", "l", "", "");

                    tabella = xStampa.OwnerDocument.CreateElement("tabella");
                    xStampa.AppendChild(tabella);
                    ((XmlElement)tabella).SetAttribute("nome", "tab_trave");
                    ((XmlElement)tabella).SetAttribute("align", align);
                    ((XmlElement)tabella).SetAttribute("border", border);

                    // These two rows are the column labels and units; they go into matrix rows 1
                    // and 2, below the title row.
                    var stratiRows = new List<string[]>();
                    stratiRows.Add(new[] { "strato", "spessore", "orient.", "E0m", "E90m", "G0m", "G90m" });
                    stratiRows.Add(new[] { "n.", "[mm]", "[0-90°]", "[N/mm2]", "[N/mm2]", "[N/mm2]", "[N/mm2]" });

                    // The rows are the title, two header rows, one row per layer and a closing TOT
                    // row. For example, three layers give 2 + 2 + 3 = 7 rows.
                    rows1 = 2 + stratiRows.Count + dtrv.SezXlam.strati.Count;
                    cols1 = stratiRows[0].Length;
                    sdata = "50";
                    for (int c = 0; c < cols1; c++) sdata += "|50";
                    ((XmlElement)tabella).SetAttribute("colsw", sdata);

                    matrix = new string[rows1, cols1];
                    matrix[0, 0] = "stratigrafia X-Lam " + dtrv.nome;

                    // i is the running matrix row, shared by the header, layer and total loops, so
                    // each loop continues where the previous one stopped.
                    i = 0;
                    foreach (var strato in stratiRows)
                    {
                      i++;
                      for (int j2 = 0; j2 < cols1; j2++)
                      {
                        matrix[i, j2] = strato[j2];
                      }
                    }

                    int strCount = 0;
                    foreach (var s in dtrv.SezXlam.Layers)
                    {
                      strCount++;

                      j = 0;
                      i++;
                      matrix[i, j++] = strCount.ToString();
                      matrix[i, j++] = s.Thickness.ToString();
                      // The fiber orientation is multiplied by 90 to give degrees; for example, 0
                      // gives "0°" and 1 gives "90°".
                      matrix[i, j++] = (90 * s.FiberOrientation) + "°";
                      matrix[i, j++] = s.E0mModulus.ToString();
                      matrix[i, j++] = s.E90mModulus.ToString();
                      matrix[i, j++] = s.G0Modulus.ToString();
                      matrix[i, j++] = s.G90Modulus.ToString();
                    }
                    
                    i++;
                    j = 0;
                    matrix[i, j++] = "TOT";
                    // The TOT row holds only the total section thickness, rounded to one decimal.
                    // Its other cells stay null.
                    matrix[i, j++] = (Math.Round(dtrv.SezXlam.spessore(), 1)).ToString();


                    // Each stratigraphy table is named after the beam's numero, so the names
                    // differ between beams.
                    clFunctionsGen.stampa_xml_crea_tabella(ref pDoc, ref tabella, rows1, cols1,
                          "tabella_stratigrafia_" + dtrv.numero.ToString()
                      , sdata, "c", border, "geometria", "", matrix);

                    //formattazione cella intestazione tabella
                    node = ((XmlNode)tabella).ChildNodes[0].ChildNodes[0];
                    ((XmlElement)node).SetAttribute("merge", cols1.ToString() + "|1");
                    ((XmlElement)node).SetAttribute("style", "bold");
                    ((XmlElement)node).SetAttribute("align", "center");
                    ((XmlElement)node).SetAttribute("size", "12");

                    clFunctionsGen.stampa_xml_addText("", ref xStampa, "", "p", 12, "", "l", "", "");
                    // The orientation note explains the 0°/90° convention used in the layer table
                    // above.
                    sdata = "orientamento : 0° = lamelle nel piano di inflessione verticale del solaio (asse X); 90° = trasversali (asse Y)\n";
                    clFunctionsGen.stampa_xml_addText(sdata, ref xStampa, "", "p", 12, "", "l", "", "");

                    clFunctionsGen.stampa_xml_addText("", ref xStampa, "", "p", 12, "", "l", "", "");


                    tabella = pDoc.CreateElement("tabella");
                    xStampa.AppendChild(tabella);
                    ((XmlElement)tabella).SetAttribute("nome", "tab_trave");
                    ((XmlElement)tabella).SetAttribute("align", align);
                    ((XmlElement)tabella).SetAttribute("border", border);




                    // The rows are recomputed from the parameter list below; this first value is
                    // overwritten before it is used.
                    rows1 = 10;
                    stratiRows = new List<string[]>();
                    stratiRows.Add(new[] { "Aeff,x", (Math.Round(dtrv.SezXlam.Ax)).ToString() + " mm2", "Area sezione efficace asse X " });
                    stratiRows.Add(new[] { "Aeff,y", (Math.Round(dtrv.SezXlam.Ay)).ToString() + " mm2", "Area sezione efficace asse Y" });
                    stratiRows.Add(new[] { "Sx", (Math.Round(dtrv.SezXlam.Sx)).ToString() + " mm3","Momento statico asse X" });
		                stratiRows.Add(new[] { "Sy", (Math.Round(dtrv.SezXlam.Sy)).ToString() + " mm3","Momento statico asse Y" });

		                // Large values are scaled before rounding and labelled with the power of
		                // ten. For example, Jx = 235,000,000 mm4 prints as "235*10+6 mm4"; Kfless
		                // is divided by 10^9 and Kv by 10^3.
		                stratiRows.Add(new[] { "Ieff", (Math.Round(dtrv.SezXlam.Jx/1000000)).ToString() + "*10+6 mm4","momento inerzia efficace asse X" });
		                stratiRows.Add(new[] { "Kfless", (Math.Round(dtrv.SezXlam.Kfless/1000000000)).ToString() + "*10+9 N*mm2","rigidezza flessionale asse X" });
		                stratiRows.Add(new[] { "Sv", (Math.Round(dtrv.SezXlam.Kv/1000)).ToString() + "*10+3 N","rigidezza a taglio" });
		                // ksys is always shown with three decimals, for example "0.950".
		                stratiRows.Add(new[] { "ksys", (Math.Round(dtrv.SezXlam.ksys, 3)).ToString("0.000") + "","fattore di sistema" });

                    cols1 = stratiRows[0].Length;
                    // Three fixed column widths: symbol, value with unit, and description.
                    sdata = "50|120|250";
                    // One title row plus the eight parameter rows gives 9 rows.
                    rows1 = 1+stratiRows.Count ;
                    ((XmlElement)tabella).SetAttribute("colsw", sdata);

                    matrix = new string[rows1, cols1];
                    matrix[0, 0] = "parametri meccanici X-Lam";

                    i = 0;
                    foreach (var strato in stratiRows)
                    {
                      i++;
                      for (j = 0; j < cols1; j++)
                      {
                        matrix[i, j] = strato[j];
                      }
                    }

                    // This table is left-aligned ("l"), unlike the centred result tables.
                    clFunctionsGen.stampa_xml_crea_tabella(ref pDoc, ref tabella, rows1, cols1,
                          "tabella_parammecc"
                      , sdata, "l", border, "geometria", "", matrix);

                    //formattazione cella intestazione tabella
                    node = ((XmlNode)tabella).ChildNodes[0].ChildNodes[0];
                    ((XmlElement)node).SetAttribute("merge", cols1.ToString() + "|1");
                    ((XmlElement)node).SetAttribute("style", "bold");
                    ((XmlElement)node).SetAttribute("align", "center");
                    ((XmlElement)node).SetAttribute("size", "12");


                    // An empty paragraph separates the X-Lam blocks of consecutive beams.
                    clFunctionsGen.stampa_xml_addText("", ref xStampa, "", "p", 12, "", "l", "", "");








                  }
                }
              }
            }
          }
        }





          // TABELLA 3 : VERIFICHE
          //==========================


          voci = "tab_verifiche_fuoco_3";
        // Final table: the fire verification results for every selected beam, X-Lam included. Its
        // title later gets the overall outcome.
        tabella = pDoc.CreateElement("tabella");
        xStampa.AppendChild(tabella);
        ((XmlElement)tabella).SetAttribute("nome", voci);
        ((XmlElement)tabella).SetAttribute("align", align);
        ((XmlElement)tabella).SetAttribute("border", border);

        // One title row, two header rows and up to one row per selected beam; 13 columns.
        rows1 = 3 + ntrv;
        cols1 = 13;
        matrix = new string[rows1, cols1];
        matrix[0, 0] = "Verifiche di resistenza al fuoco delle travi in legno";


        // Columns 1–5 hold the combined axial and bending check (position, N, Mx, My,
        // coefficient), columns 6–10 the shear and torsion check, then the governing coefficient
        // and the status.
        rr = 1; ccl = 0;
        matrix[rr, ccl++] = "trave";
        matrix[rr, ccl++] = "xpos";
        matrix[rr, ccl++] = "N,fi";
        matrix[rr, ccl++] = "Mx,fi";
        matrix[rr, ccl++] = "My,fi";
        matrix[rr, ccl++] = "coef.";

        matrix[rr, ccl++] = "xpos";
        matrix[rr, ccl++] = "Vx,fi";
        matrix[rr, ccl++] = "Vy,fi";
        matrix[rr, ccl++] = "Mt,fi";
        matrix[rr, ccl++] = "coef.";

        matrix[rr, ccl++] = "coeff.";
        matrix[rr, ccl++] = "status";

        rr++; ccl = 0;
        matrix[rr, ccl++] = "";
        matrix[rr, ccl++] = "[cm]";
        matrix[rr, ccl++] = "[kN]"; matrix[rr, ccl++] = "[kNm]"; matrix[rr, ccl++] = "[kNm]";
        matrix[rr, ccl++] = "sic.";

        matrix[rr, ccl++] = "[cm]";
        matrix[rr, ccl++] = "[kN]"; matrix[rr, ccl++] = "[kN]"; matrix[rr, ccl++] = "[kNm]";
        matrix[rr, ccl++] = "sic.";

        matrix[rr, ccl++] = "min..";
        matrix[rr, ccl++] = "verif";

        double res;
        // res_min starts at 999 and is lowered only by beams with a non-negative coefficient. If
        // no beam has one, the title shows csic.min=999.00 and "VERIFICATO".
        double res_min = 999;
        foreach (clTrave dtrv in Travi)
        {
          if (dtrv != null)
          {
            if (dtrv.esiste != 0)
            {
              if (dtrv.fuoco_opt_verifica > 0)
              {

                 sdata = "";
                // The combined-stress results are read from "PF-n". A row is written only when
                // both "PF-n" and "VT-n" give at least two pairs.
                if (risultati.ContainsKey("PF-" + dtrv.numero.ToString()))
                {
                  sdata = risultati["PF-" + dtrv.numero.ToString()];
                }
                gSep = new string[10];
                if (sdata != "") gSep = sdata.Split(';');
                if (gSep.Length >= 2)
                {
                  double pf_Mx = 0;
                  double pf_My = 0;
                  double pf_N = 0;
                  double pf_res = 0;
                  double pf_xpos = 0;

                  double vt_Mt = 0;
                  double vt_Vx = 0;
                  double vt_Vy = 0;
                  double vt_res = 0;
                  double vt_xpos = 0;

                  for (ptrv = 0; ptrv < gSep.Length; ptrv++)
                  {
                    gdatS = gSep[ptrv];
                    gmSep = gdatS.Split('=');
                    if (gmSep.Length >= 2)
                    {
                      // Values are converted to double with func_converti_string_to_db; any pair
                      // not present keeps its default of 0.
                      if (gmSep[0] == "csic") pf_res = clFunctionsGen.func_converti_string_to_db(gmSep[1]);
                      if (gmSep[0] == "N") pf_N = clFunctionsGen.func_converti_string_to_db(gmSep[1]);
                      if (gmSep[0] == "Mx") pf_Mx = clFunctionsGen.func_converti_string_to_db(gmSep[1]);
                      if (gmSep[0] == "My") pf_My = clFunctionsGen.func_converti_string_to_db(gmSep[1]);
                      if (gmSep[0] == "xpos") pf_xpos = clFunctionsGen.func_converti_string_to_db(gmSep[1]);
                    }
                  }


                  sdata = "";
                  if (risultati.ContainsKey("VT-" + dtrv.numero.ToString()))
                  {
                    sdata = risultati["VT-" + dtrv.numero.ToString()];
                  }
                  gSep = new string[10];
                  if (sdata != "") gSep = sdata.Split(';');
                  if (gSep.Length >= 2)
                  {
                    for (ptrv = 0; ptrv < gSep.Length; ptrv++)
                    {
                      gdatS = gSep[ptrv];
                      gmSep = gdatS.Split('=');
                      if (gmSep.Length >= 2)
                      {
                        if (gmSep[0] == "csic") vt_res = clFunctionsGen.func_converti_string_to_db(gmSep[1]);
                        if (gmSep[0] == "Vx") vt_Vx = clFunctionsGen.func_converti_string_to_db(gmSep[1]);
                        if (gmSep[0] == "Vy") vt_Vy = clFunctionsGen.func_converti_string_to_db(gmSep[1]);
                        // The torsion moment is stored in the file under "Mz" and shown in the
                        // Mt,fi column.
                        if (gmSep[0] == "Mz") vt_Mt = clFunctionsGen.func_converti_string_to_db(gmSep[1]);
                        if (gmSep[0] == "xpos") vt_xpos = clFunctionsGen.func_converti_string_to_db(gmSep[1]);
                      }
                    }


                    rr++; ccl = 0;
                    sdata = dtrv.descrizione;
                    if (sdata == "") sdata = dtrv.nome.Replace("_", " ");
                    if (sdata == "") sdata = dtrv.tag.Replace("_", " ");

                    matrix[rr, ccl++] = sdata;


                    // A negative coefficient means the check was not performed: the five cells of
                    // that group are skipped and stay empty, so the column positions stay aligned.
                    if (pf_res < 0)
                    {
                      ccl++; ccl++; ccl++; ccl++; ccl++;
                    }
                    else
                    {
                      // The critical position goes through xpos_abs_check with the beam length, is
                      // divided by 10 and is rounded to whole units to match the [cm] header.
                      sdata = (Math.Round(clFunctionsGen.xpos_abs_check(dtrv.L, pf_xpos, -1) / 10, 0)).ToString();
                      matrix[rr, ccl++] = sdata;
                      matrix[rr, ccl++] = (Math.Round(pf_N, 2)).ToString("0.00");
                      matrix[rr, ccl++] = (Math.Round(pf_Mx, 2)).ToString("0.00");
                      matrix[rr, ccl++] = (Math.Round(pf_My, 2)).ToString("0.00");
                      matrix[rr, ccl++] = (Math.Round(pf_res, 2)).ToString("0.00");

                    }

                    if (vt_res < 0)
                    {
                      ccl++; ccl++; ccl++; ccl++; ccl++;
                    }
                    else
                    {
                      sdata = (Math.Round(clFunctionsGen.xpos_abs_check(dtrv.L, vt_xpos, -1) / 10, 0)).ToString();
                      matrix[rr, ccl++] = sdata;
                      matrix[rr, ccl++] = (Math.Round(vt_Vx, 2)).ToString("0.00");
                      matrix[rr, ccl++] = (Math.Round(vt_Vy, 2)).ToString("0.00");
                      matrix[rr, ccl++] = (Math.Round(vt_Mt, 2)).ToString("0.00");
                      matrix[rr, ccl++] = (Math.Round(vt_res, 2)).ToString("0.00");

                    }


                    // The governing coefficient is the smaller of the two checks. For example, PF
                    // 1.35 and VT 0.87 give 0.87. If either check is negative (not performed), res
                    // is negative and its cell is left empty.
                    res = Math.Min(pf_res, vt_res);
                    if (res < 0)
                    {
                      ccl++;
                    }
                    else
                    {
                      matrix[rr, ccl++] = (Math.Round(res, 2)).ToString("0.00");
                    }


                    // The status checks run in order, so "NA" for a negative res overrides
                    // "NoVer". For example, 0.87 gives "NoVer", 1.12 gives "OK", and -1 gives
                    // "NA".
                    sdata = "OK";
                    if (res < 1.00) sdata = "NoVer";
                    if (res < 0) sdata = "NA"; //verifica non effettuata
                    matrix[rr, ccl++] = sdata;

                    // Only performed checks take part in the overall minimum.
                    if (res >= 0) res_min = Math.Min(res_min, res);


                  }

                }
              }
            }
          }

        }

        // The outcome is appended to the title cell. A minimum below 1 drops the word "VERIFICATO"
        // and leaves only the coefficient, for example " -  (csic.min=0.87)".
        sdata = "VERIFICATO";
        if (res_min < 1) sdata = "";
        sdata = " - " + sdata + " (csic.min=" + (Math.Round(res_min, 2)).ToString("0.00") + ")";
        matrix[0, 0] = matrix[0, 0] + sdata;



        // Column widths: 70 for the name column and 38 for each of the other 12 columns.
        sdata = "70";
        for (int c = 1; c < cols1; c++) sdata += "|38";
        ((XmlElement)tabella).SetAttribute("colsw", sdata);
        clFunctionsGen.stampa_xml_crea_tabella(ref pDoc, ref tabella, rows1, cols1,
                                voci, sdata, "c", border, "geometria", "", matrix);

        //formattazione cella intestazione tabella
        node = ((XmlNode)tabella).ChildNodes[0].ChildNodes[0];
        ((XmlElement)node).SetAttribute("merge", cols1.ToString() + "|1");
        ((XmlElement)node).SetAttribute("style", "bold");
        ((XmlElement)node).SetAttribute("align", "center");
        ((XmlElement)node).SetAttribute("size", "12");







        // Reached only after all tables have been appended to xStampa.
        return (true);
      }
      catch (Exception exc)
      {
        // The error is reported to the user with a message box; execution then reaches the final
        // return false.
        MessageBox.Show("Errore in fase di stampa :\n\n" +
              exc.Message);
      }

      // Reached only through the catch block; the earlier failures return false directly.
      return (false);

    }


  }

}
