/*
 * Builds the printable XML for a "giudizio motivato" (justified acceptance of results). It is a
 * hand check of the seismic mass of one floor of a platform-frame structure, compared with the
 * mass the software stored on that floor. The first method keeps the walls on the last floor in
 * Piani and sums half of each wall's weight and loads. It then adds the slab loads returned by
 * List_solai_usati_piano and writes text paragraphs and two tables into xStampa through
 * stampa_xml_addText and stampa_xml_crea_tabella. Cells are styled afterwards by row and column
 * index. The second method fetches overturning-check rows from clFunctionsGen and returns a status
 * without adding nodes to xStampa.
 */
namespace ixraVel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using System.Xml;


    internal partial class clFunctionStampa
    {
        /// <summary>
        /// Returns false when there is nothing to print, when the user answers No to the 10%
        /// prompt, or when an exception is caught. It returns true after the "not calculated"
        /// warning and after the full output is written.
        /// </summary>
        public static bool stampa_xml_relazione_struttura_GiudizioMotivato(
            ref clStruttura_platform_frame struttura_platformframe, 
            bool blegenda, 
            ref clProgetto Progetto, 
            ref XmlNode xStampa, 
            string align, 
            string border, 
            string styleH1, 
            string voci)        
        {

            // Any exception shows a message box and ends in false. Nodes already appended to
            // xStampa before the failure stay there.
            try
            {
                // Both flags are fixed to true, so the introductory paragraph and the whole
                // mass-calculation section are always written.
                bool btitle_includi_testo = true;
                bool btitle_calcolo_masse = true;
                //
                int piano = 1;
                string msg = "";
                XmlNode xnode;
                XmlDocument xDoc = xStampa.OwnerDocument;
                //
                XmlNode xn;
                string[,] data1;
                int iproi;
                string s1;
                int idx;
                int cols, icol;
                int rows, irow;
                double dval;
                //
                if (struttura_platformframe == null)
                {
                    return false;
                }
                // A structure with no walls yields false with no message.
                if (struttura_platformframe.Pareti.Count == 0)
                {
                    return false;
                }

                // When the structure has not been calculated, a warning is shown and true is
                // returned before anything is added to xStampa.
                if (!struttura_platformframe.bcalcolata)
                {
                    msg = "Attenzione! E' necessario lanciare il calcolo della struttura.";
                    System.Windows.Forms.MessageBox.Show(msg, "stampa giudizio motivato ",
                                                             System.Windows.Forms.MessageBoxButtons.OK,
                                                             System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return true;
                }

                // recupera le pareti del piano selezionato
                List<clParete_PlatformFrame> arr_parete = new List<clParete_PlatformFrame>();
                // Keeps only walls whose piano equals the numero of the last Piani entry; with
                // floors numbered 1, 2, 3 only walls on floor 3 remain. An empty Piani makes the
                // index -1, which throws and is handled by the catch block.
                foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti)
                {
                    if (parete.piano == struttura_platformframe.Piani[struttura_platformframe.Piani.Count-1].numero)
                    {
                        arr_parete.Add(parete);
                    }
                }
                // Returns false when no wall lies on the reference floor, so neither table is
                // built with zero wall rows.
                if (arr_parete.Count == 0)
                {
                    return false;
                }

                // The reference floor is the last entry in Piani, whose walls are taken above. Its
                // numero becomes the piano used in the texts and for the slab list.
                clPiano pi_ = struttura_platformframe.Piani[struttura_platformframe.Piani.Count-1];
                if (pi_ == null)
                {
                    msg = "Impossibile stampare il 'Giudizio Motivato':\n non è stato trovato nessun piano.";
                    System.Windows.Forms.MessageBox.Show(msg, "stampa giudizio motivato ",
                                                             System.Windows.Forms.MessageBoxButtons.OK,
                                                             System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return true;
                }
                // arr, read next, holds one double[] per slab type used on this floor. Element 0
                // is the slab number and element 1 is its total area in m².
                piano = pi_.numero;
                // solai usati al piano: numero solaio e area totale
                List<double[]> arr = struttura_platformframe.List_solai_usati_piano(piano);


                // 1.stampe di inizio
                ((XmlElement)xStampa).SetAttribute("no-header", "1");
                ((XmlElement)xStampa).SetAttribute("no-footer", "1");
                ((XmlElement)xStampa).SetAttribute("opengenio", "giudizio_motivato");

                // -------------------------------------------------------------------------------
                // titolo
                // -------------------------------------------------------------------------------
                string title = "GIUDIZIO MOTIVATO DI ACCETTAZIONE DEI RISULTATI";
                // The H1 title gets an empty insertafter attribute, and the following empty
                // paragraph acts as a spacer before the body text.
                xn = stampa_xml_addText(title, ref xStampa, "", "H1", 0, "", "l", border, null);
                ((XmlElement)xn).SetAttribute("insertafter", "");
                xn = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border, null);


                if (btitle_includi_testo)
                {
                    // The floor number is embedded in the text, so the paragraph names the same
                    // floor whose walls were selected.
                    title = "\nAllo scopo di validare e accettare i risultati ottenuti si esegue un controllo sul calcolo delle ";
                    title += "masse sismiche di piano riferiti al piano "+piano.ToString()+" della struttura.\n";
                    xn = stampa_xml_addText(title, ref xStampa, "", "", 0, "", "j", border, null);
                }


                // -------------------------------------------------------------------------------
                // Titolo calcolo masse sismiche pareti
                // -------------------------------------------------------------------------------
                if (btitle_calcolo_masse)
                {
                    title = "\nCALCOLO MASSE SISMICHE DI PIANO";
                    xn = stampa_xml_addText(title, ref xStampa, "", "u", 0, "", "j", border, null);
                    title = "Al piano "+piano.ToString()+" sono presenti le seguenti tipologie di carico / masse :\n";
                    title+= "\n - peso delle pareti (inclusi sovraccarichi) la cui massa sismica è distribuita metà al piano(*) "+piano.ToString();
                    title += ", metà al piano inferiore.";
                    // Lists each slab type used on the floor. Null entries, entries shorter than 2
                    // and slab numbers not found in SolaiLegno are skipped, so the list may hold
                    // fewer lines than arr. Example: {4, 37.256} gives " - <descrizione> (n. 4) :
                    // tot. 37.26 mq".
                    foreach (double []dd in arr)
                    {
                        if (dd != null)
                        {
                            if (dd.Length >= 2)
                            {
                                int numero_SolaioLegno = (int)dd[0];
                                double tot_area_solaio = dd[1];
                                clSolaioLegno solaio =clFunctionsGen.func_find_solaioLegno("",numero_SolaioLegno,ref struttura_platformframe.SolaiLegno);
                                if (solaio != null)
                                {
                                    msg = solaio.descrizione + " (n. "+solaio.numero.ToString() + ") : tot. "+Math.Round(tot_area_solaio,2).ToString("0.00") + " mq";
                                    title += "\n - " + msg;
                                }
                            }
                        }
                    }
                    xn = stampa_xml_addText(title, ref xStampa, "", "", 0, "", "j", border, null);

                    title = "calcolo massa sismica pareti al piano :\n";
                    xn = stampa_xml_addText(title, ref xStampa, "", "p", 0, "", "l", border, null);
                    // Reuses a tabella already named tabella_geometria_pareti_2 under xStampa, or
                    // appends a new tabella element. In both cases its content is then produced by
                    // stampa_xml_crea_tabella.
                    xnode = xStampa.SelectSingleNode("tabella[@nome='tabella_geometria_pareti_2']");
                    if (xnode == null)
                    {
                        xnode = xDoc.CreateElement("tabella");
                        xStampa.AppendChild(xnode);
                    }
                    ((XmlElement)xnode).SetAttribute("align", align);
                    ((XmlElement)xnode).SetAttribute("border", border);

                    // Builds the column widths for 13 columns: indices 0-4 get 35, index 5 (the
                    // category column) gets 60 and indices 6-12 get 35. The result is
                    // "35|35|35|35|35|60|35|35|35|35|35|35|35|".
                    cols = 13;
                    s1 = "";
                    idx = 0;
                    for (; idx < 5; idx++)
                    {
                        s1 += "35|";
                    }
                    s1 += "60|";
                    for (idx = 6; idx < cols; idx++)
                    {
                        s1 += "35|";
                    }
                    ((XmlElement)xnode).SetAttribute("colsw", s1);

                    // Three header rows, one row per wall and one total row; with 6 walls this
                    // gives 10 rows, and the total ends up at index rows-1.
                    rows = 4 + arr_parete.Count;
                    data1 =  new string[rows, cols];                            
                    icol = 0;
                    irow = 0;
                    // Cells are filled in order through icol++, so the position of an assignment
                    // is its column index. This first header row sets only 11 of the 13 cells, and
                    // the last two stay null.
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "carichi propri parete";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "masse sismiche tot";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    // 2nd line
                    icol = 0;
                    irow += 1;
                    // Second header row: one label for each of the 13 columns, in the order the
                    // values are written in the wall rows below.
                    data1[irow, icol++] = "parete";
                    data1[irow, icol++] = "Area";
                    data1[irow, icol++] = "peso";
                    data1[irow, icol++] = "perm.";
                    data1[irow, icol++] = "var.";
                    data1[irow, icol++] = "categ.";
                    data1[irow, icol++] = "ψ2";
                    data1[irow, icol++] = "peso parete";
                    data1[irow, icol++] = "peso cordolo";
                    data1[irow, icol++] = "perm";
                    data1[irow, icol++] = "var.";
                    data1[irow, icol++] = "Tot.";
                    data1[irow, icol++] = "Tot/2";
                    // 3rd line
                    icol = 0;
                    irow += 1;
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "mq";
                    data1[irow, icol++] = "kN/mq ";
                    data1[irow, icol++] = "kN/mq";
                    data1[irow, icol++] = "kN/mq";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "var";
                    data1[irow, icol++] = "kN";
                    data1[irow, icol++] = "kN";
                    data1[irow, icol++] = "kN";
                    data1[irow, icol++] = "kN";
                    data1[irow, icol++] = "kN";
                    data1[irow, icol++] = "kN";
                    // Accumulates half of each wall's total. This value becomes the first term of
                    // the floor total in the second table.
                    double tot_massa_parete = 0.0;
                    // Every wall gets its own row. A null wall leaves the row empty, and a wall
                    // without the wall overload fills only number and area.
                    for (iproi=0; iproi<arr_parete.Count; iproi++)
                    {
                        msg = "";
                        icol = 0;
                        irow += 1;
                        clParete_PlatformFrame parete = arr_parete[iproi];
                        if (parete != null)
                        {
                            double dist = 0;
                            // Dividing by 1,000,000 gives the square metres shown under "mq", for
                            // example 7,500,000 becomes 7.50. The area is rounded here, so every
                            // product below uses the displayed value.
                            double Area = Math.Round(parete.Area_netta / 1000000, 2);
                            data1[irow, icol++] = parete.numero.ToString();
                            data1[irow, icol++] = Math.Round(Area, 2).ToString("0.00");
                            //
                            clSovraccarico sovr = clFunctionsGen.func_find_sovraccarico("tag-sovr_parete", 0, ref parete.carichi);
                            if (sovr != null)
                            {
                                double pp = sovr.carico.carico_pp;
                                // A self weight of -1 means "use the calculated value", so
                                // carico_pp_calcolato replaces it.
                                if (pp == -1)
                                {
                                    pp = sovr.carico.carico_pp_calcolato;
                                }
                                // dist starts as the wall weight, area times self weight; 8.00 m²
                                // at 0.50 kN/m² gives 4.00 kN.
                                dist += Area * pp;
                                data1[irow, icol++] = Math.Round(pp, 2).ToString("0.00");
                                data1[irow, icol++] = Math.Round(sovr.carico.carico_perm, 2).ToString("0.00");
                                data1[irow, icol++] = Math.Round(sovr.carico.carico_var, 2).ToString("0.00");
                                // The category label joins the ArrCat1 and ArrCat1str entries at
                                // cat_var and is then cut to at most 10 characters.
                                msg = sovr.carico.ArrCat1[sovr.carico.cat_var] + "." + sovr.carico.ArrCat1str[sovr.carico.cat_var];
                                // A category label longer than 10 characters is cut to its first 10
                                // so it fits the narrow column.
                                msg = msg.Substring(0, Math.Min(10, msg.Length));
                                data1[irow, icol++] = msg;
                                data1[irow, icol++] = Math.Round(sovr.carico.carico_psivar, 2).ToString("0.00");
                                //
                                data1[irow, icol++] = dist.ToString("0.00");
                                //
                                pp = parete.cordolo_solaio.esiste * parete.cordolo_solaio.peso_proprio_kN(parete.b_top_cordolo());
                                // The curb weight is peso_proprio_kN at the wall's top width,
                                // multiplied by cordolo_solaio.esiste, and is added to dist. With
                                // 1.00 kN the running total becomes 5.00.
                                dist += pp;
                                data1[irow, icol++] = Math.Round(pp, 2).ToString("0.00");

                                // Permanent mass is area times permanent load, rounded before it
                                // is added; 8.00 × 0.50 gives 4.00, and dist becomes 9.00.
                                dval = Math.Round(Area * sovr.carico.carico_perm, 2);
                                data1[irow, icol++] = dval.ToString("0.00");
                                dist += dval;
                                //
                                dval = Math.Round(sovr.carico.carico_psivar * Area * sovr.carico.carico_var, 2);
                                data1[irow, icol++] = dval.ToString("0.00");
                                dist += dval;
                                //
                                dval = Math.Round(dist, 2);
                                data1[irow, icol++] = dval.ToString("0.00");
                                //
                                dval = Math.Round(0.5 * dist, 2);
                                data1[irow, icol++] = dval.ToString("0.00");
                                // somma solo meta massa parete perche il modello di calcolo ne attribuisce l'altra meta al piano inferiore
                                tot_massa_parete += 0.5 * dist;
                            }
                        }
                    }
                    // display total
                    irow += 1;
                    // The total row puts its label at index cols-4 (9) and the value at index
                    // cols-1 (12). With the three header rows and one row per wall, irow here
                    // equals rows-1.
                    icol = cols - 4;
                    data1[irow, icol++] = "TOT MASSA PARETI";
                    // The wall total is rounded once here, and the second table starts its floor
                    // total from this rounded value.
                    tot_massa_parete = Math.Round(tot_massa_parete, 2);
                    icol = cols - 1;
                    data1[irow, icol++] = tot_massa_parete.ToString("0.00");

                    // The styling that follows assumes the table's ChildNodes are rows in data1
                    // order, and that each row's ChildNodes are its cells in column order.
                    stampa_xml_crea_tabella(ref xDoc, ref xnode, rows, data1.GetLength(1), "tabella_geometria_pareti_2",
                        s1, "c", border, "archivio solai", "", data1);

                    // Makes every cell of the first header row bold.
                    idx = 0;
                    for (; idx < cols; idx++)
                    {
                        xn = xnode.ChildNodes[0].ChildNodes[idx];
                        ((XmlElement)xn).SetAttribute("style", "bold");
                    }
                    //
                    xn = xnode.ChildNodes[rows - 1].ChildNodes[cols - 1];
                    ((XmlElement)xn).SetAttribute("style", "bold");
                    // The label cell gets merge 3|1 and the first cell gets (cols-4)|1, which is
                    // 9|1 here. Read as columns|rows, these cover indices 9-11 and 0-8, leaving
                    // index 12 for the value.
                    xn = xnode.ChildNodes[rows - 1].ChildNodes[cols - 4];
                    ((XmlElement)xn).SetAttribute("merge", "3|1");
                    ((XmlElement)xn).SetAttribute("style", "bold");
                    xn = xnode.ChildNodes[rows - 1].ChildNodes[0];
                    ((XmlElement)xn).SetAttribute("merge", (cols - 4).ToString() + "|1");
                    ((XmlElement)xn).SetAttribute("style", "bold");
                    //
                    xn = xnode.ChildNodes[0].ChildNodes[7];
                    ((XmlElement)xn).SetAttribute("merge", "4|1");
                    ((XmlElement)xn).SetAttribute("style", "bold");
                    xn = xnode.ChildNodes[0].ChildNodes[2];
                    ((XmlElement)xn).SetAttribute("merge", "5|1");
                    ((XmlElement)xn).SetAttribute("style", "bold");

                    // The notes repeat the method's assumptions: net area without openings, ψ2 for
                    // seismic combinations, and only half the wall mass credited to this floor.
                    title = "Note:\n";
                    title += " - Ai fini del calcolo della massa della parete si è considerata l'area totale al netto delle aperture.\n";
                    title += "- ψ2 = coeff. combinazione per combinazioni sismiche SLU.\n";
                    title += "- il contributo alla massa sismica del piano "+piano.ToString()+" è pari alla metà della massa sismica della parete.\n";
                    xn = stampa_xml_addText(title, ref xStampa, "", "", 0, "", "j", border, null);

                    title = "calcolo massa sismica di piano :\n";
                    xn = stampa_xml_addText(title, ref xStampa, "", "p", 0, "", "l", border, null);
                    // The second table is looked up or created the same way as the first, under
                    // the name tabella_masse_piano_2.
                    xnode = xStampa.SelectSingleNode("tabella[@nome='tabella_masse_piano_2']");
                    if (xnode == null)
                    {
                        xnode = xDoc.CreateElement("tabella");
                        xStampa.AppendChild(xnode);
                    }
                    ((XmlElement)xnode).SetAttribute("align", align);
                    ((XmlElement)xnode).SetAttribute("border", border);

                    // Widths for 14 columns: 85 for the load-type column, 34 for indices 1-4, 55
                    // for the category at index 5 and 34 for indices 6-13.
                    cols = 14;
                    s1 = "85|";
                    for (idx = 1; idx < 5; idx++)
                    {
                        s1 += "34|";
                    }
                    s1 += "55|";
                    for (idx = 6; idx < cols; idx++)
                    {
                        s1 += "34|";
                    }
                    ((XmlElement)xnode).SetAttribute("colsw", s1);

                    // Three header rows, one row for the wall mass, one row per arr entry and one
                    // total row; 2 slab types give 7 rows.
                    rows = 5 + arr.Count;
                    data1 = new string[rows, cols];
                    icol = 0;
                    irow = 0;
                    // As in the first table, position follows assignment order, and this header
                    // row sets 13 of the 14 cells.
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "carichi";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "masse sismiche tot";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "";
                    // 2nd line
                    icol = 0;
                    irow += 1;
                    data1[irow, icol++] = "tipo carico";
                    data1[irow, icol++] = "Area";
                    data1[irow, icol++] = "peso p.";
                    data1[irow, icol++] = "perm.";
                    data1[irow, icol++] = "var.";
                    data1[irow, icol++] = "categ.";
                    data1[irow, icol++] = "ψ2";
                    data1[irow, icol++] = "neve";
                    data1[irow, icol++] = "ψ2";
                    data1[irow, icol++] = "peso p.";
                    data1[irow, icol++] = "perm";
                    data1[irow, icol++] = "var";
                    data1[irow, icol++] = "neve";
                    data1[irow, icol++] = "Tot.";
                    // 3rd line
                    icol = 0;
                    irow += 1;
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "mq";
                    data1[irow, icol++] = "kN/mq ";
                    data1[irow, icol++] = "kN/mq";
                    data1[irow, icol++] = "kN/mq";
                    data1[irow, icol++] = "";
                    data1[irow, icol++] = "var.";
                    data1[irow, icol++] = "kN/mq";
                    data1[irow, icol++] = "neve";
                    data1[irow, icol++] = "kN";
                    data1[irow, icol++] = "kN";
                    data1[irow, icol++] = "kN";
                    data1[irow, icol++] = "kN";
                    data1[irow, icol++] = "kN";
                    //
                    double tot = tot_massa_parete;
                    // 4th line
                    icol = 0;
                    irow += 1;
                    // The wall-mass row shows only its label and the rounded wall total in the
                    // last column; its other cells stay null.
                    data1[irow, icol++] = "massa pareti";
                    data1[irow, cols - 1] = Math.Round(tot_massa_parete, 2).ToString("0.00");

                    // Each arr entry gets a row even when its slab number is not found in
                    // SolaiLegno or the slab has no load. In those cases the row stays blank
                    // except for what was filled before.
                    for (iproi = 0; iproi < arr.Count; iproi++)
                    {
                        msg = "";
                        icol = 0;
                        int numero_solaio = (int)arr[iproi][0];
                        irow += 1;
                        clSolaioLegno solai_ = clFunctionsGen.func_find_solaioLegno("", numero_solaio, ref struttura_platformframe.SolaiLegno);
                        if (solai_ != null)
                        {
                            double dist = 0;
                            // The area is rounded to two decimals first, so every mass product
                            // uses the area printed in the row.
                            double Area_cat_solaio = Math.Round(arr[iproi][1], 2);
                            msg = solai_.descrizione;
                            data1[irow, icol++] = msg;
                            data1[irow, icol++] = Math.Round(Area_cat_solaio, 2).ToString("0.00");
                            //
                            clCarico carico_ = solai_.carico;
                            if (carico_ != null)
                            {
                                // As with the walls, -1 selects the calculated self weight. Area
                                // 40.00 at 0.50 kN/m² starts dist at 20.00.
                                double pp = carico_.carico_pp;
                                if (pp == -1)
                                {
                                    pp = carico_.carico_pp_calcolato;
                                }
                                dist += Area_cat_solaio * pp;
                                data1[irow, icol++] = Math.Round(pp, 2).ToString("0.00");
                                //
                                pp = carico_.carico_perm;
                                // A permanent load of -1 is replaced by the value the slab
                                // computes through permanente_calcolato_kNmq_2.
                                if (pp == -1)
                                {
                                    pp = solai_.permanente_calcolato_kNmq_2();
                                }
                                data1[irow, icol++] = Math.Round(pp, 2).ToString("0.00");
                                //
                                data1[irow, icol++] = Math.Round(carico_.carico_var, 2).ToString("0.00");
                                //
                                msg = carico_.ArrCat1[carico_.cat_var] + "." + carico_.ArrCat1str[carico_.cat_var];
                                // The slab category label is cut to at most 10 characters, as in the
                                // wall table.
                                msg = msg.Substring(0, Math.Min(10, msg.Length));
                                data1[irow, icol++] = msg;
                                //
                                pp = carico_.ArrValPsi2[carico_.cat_var + 2];
                                data1[irow, icol++] = Math.Round(pp, 2).ToString("0.00");
                                //
                                data1[irow, icol++] = Math.Round(carico_.carico_neve, 2).ToString("0.00");
                                //
                                data1[irow, icol++] = Math.Round(carico_.carico_psi_neve, 2).ToString("0.00");
                                //
                                data1[irow, icol++] = dist.ToString("0.00");

                                // The permanent load is resolved again with the same -1 fallback,
                                // because pp was reused for the ψ2 and display values above.
                                pp = carico_.carico_perm;
                                if (pp == -1)
                                {
                                    pp = solai_.permanente_calcolato_kNmq_2();
                                }
                                // Permanent mass, for example 40.00 × 1.00 gives 40.00, and dist
                                // becomes 60.00.
                                dval = Math.Round(Area_cat_solaio * pp, 2);
                                data1[irow, icol++] = dval.ToString("0.00");
                                dist += dval;
                                //
                                // PSI2 * AREA * var
                                dval = Math.Round(carico_.carico_psivar * Area_cat_solaio * carico_.carico_var, 2);
                                data1[irow, icol++] = dval.ToString("0.00");
                                dist += dval;
                                //
                                // PSI2_NEVE * AREA * NEVE
                                dval = Math.Round(carico_.carico_psi_neve * Area_cat_solaio * carico_.carico_neve, 2);
                                data1[irow, icol++] = dval.ToString("0.00");
                                dist += dval;
                                //
                                dval = Math.Round(dist, 2);
                                data1[irow, icol++] = dval.ToString("0.00");
                                //
                                tot += dist;
                            }
                        }
                    }
                    // DISPLAY total
                    irow += 1;
                    // The total row uses the same layout as in the wall table: label at index 10,
                    // value at index 13, row index rows-1.
                    icol = cols - 4;
                    data1[irow, icol++] = "TOT MASSA PIANO";
                    icol = cols - 1;
                    tot = Math.Round(tot, 2);
                    data1[irow, icol++] = tot.ToString("0.00");

                    stampa_xml_crea_tabella(ref xDoc, ref xnode, rows, data1.GetLength(1), "tabella_masse_piano_2",
                        s1, "c", border, "archivio solai", "", data1);
                    for (idx = 0; idx < cols; idx++)
                    {
                        xn = xnode.ChildNodes[0].ChildNodes[idx];
                        ((XmlElement)xn).SetAttribute("style", "bold");
                    }
                    //
                    xn = xnode.ChildNodes[rows - 1].ChildNodes[cols - 1];
                    ((XmlElement)xn).SetAttribute("style", "bold");
                    xn = xnode.ChildNodes[rows - 1].ChildNodes[cols - 4];
                    ((XmlElement)xn).SetAttribute("merge", "3|1");
                    ((XmlElement)xn).SetAttribute("style", "bold");
                    xn = xnode.ChildNodes[rows - 1].ChildNodes[0];
                    ((XmlElement)xn).SetAttribute("merge", (cols - 4).ToString() + "|1");
                    ((XmlElement)xn).SetAttribute("style", "bold");
                    //
                    xn = xnode.ChildNodes[0].ChildNodes[9];
                    ((XmlElement)xn).SetAttribute("merge", "4|1");
                    ((XmlElement)xn).SetAttribute("style", "bold");
                    xn = xnode.ChildNodes[0].ChildNodes[2];
                    ((XmlElement)xn).SetAttribute("merge", "7|1");
                    ((XmlElement)xn).SetAttribute("style", "bold");

                    // Relative difference between the software mass and the simplified total:
                    // software 1000 and simplified 880 give 0.12. That exceeds 0.1 and triggers
                    // the prompt. A zero software mass makes the quotient NaN or infinity, and the
                    // positive-mass test skips the prompt.
                    double diff = pi_.massa_sismica;
                    // calcola la differenza relativa
                    diff = Math.Abs(pi_.massa_sismica - tot) / pi_.massa_sismica;
                    if (pi_.massa_sismica>0 && diff>0.1)
                    {
                        msg = "Attenzione!\nLa differenza tra calcolo semplificato e calcolo automatico è > 10%.\n";
                        msg+= "Vuoi procedere lo stesso con la stampa del Giudizio Motivato?";
                        DialogResult res = MessageBox.Show(msg, "Stampa giudizio motivato",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        // Answering No returns false, but both tables and the texts have already
                        // been appended to xStampa.
                        if (res == DialogResult.No)
                        {
                            return false;
                        }
                    }
                    // The comparison summary is written whenever the prompt was not shown or the
                    // user answered Yes.
                    title = "Massa sismica calcolata con metodo semplificato: " + Math.Round(tot, 2).ToString("0.00") + " kN\n";
                    title += "Massa sismica calcolata dal software: " + Math.Round(pi_.massa_sismica, 2).ToString("0.00") + " kN\n";
                    title += "\nDal confronto dei risultati di considera accettabili i risultati dell'analisi.";
                    xn = stampa_xml_addText(title, ref xStampa, "", "", 0, "", "j", border, null);

                }

                return true;

            }
            catch (Exception ex)
            {
                // Reports the exception text and falls through to return false.
                MessageBox.Show("Errore in fase di stampa dell'archivio solai:\n\n" + ex.Message);
            }
            return false;
        }


        /// <summary>
        /// verifiche di ribaltamento dei piani
        /// </summary>       
        public static bool stampa_xml_relazione_strutturaBH_verifica_ribaltamento_piani(
            ref clStruttura_platform_frame struttura_platformframe,
            bool blegenda,
            ref clProgetto Progetto, 
            ref XmlNode xStampa, 
            string align, 
            string border, 
            string styleH1, 
            string voci)
        {

            try
            {

                // Mode 1 asks clFunctionsGen for the display rows of the floor overturning checks.
                // A null result or fewer than 3 rows yields false.
                List<string[]> data_display = clFunctionsGen.strutturaBH_verifica_ribaltamento_piani(struttura_platformframe, Progetto, 1);
                if (data_display == null)
                {
                    return false;
                }
                if (data_display.Count < 3)
                {
                    return false;
                }
                XmlDocument xDoc = xStampa.OwnerDocument;
                // Once the data has at least 3 rows, true is returned for a negative global
                // status, for an empty Piani and otherwise. No node is added to xStampa in this
                // body.
                if (struttura_platformframe.status_ver_ribalt_glob < 0)
                {
                    return true;
                }
                if (struttura_platformframe.Piani.Count < 1)
                {
                    return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is reported in a message box and the method returns false.
                MessageBox.Show("Errore in fase di stampa delle verifiche a ribaltamento dei piani\n\n" + ex.Message);
            }
            return false;
        }

    }
}
