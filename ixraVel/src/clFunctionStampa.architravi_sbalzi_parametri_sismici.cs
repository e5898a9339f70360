/*
 * Builds report sections in an XML print tree. One method writes the check table for lintels,
 * floor ring beams and opening frames, and the other writes the seismic parameter tables. Both
 * follow the same pattern: find or create a 'tabella' element under xStampa and set its align,
 * border and colsw attributes. Then they fill a string grid whose rows are title, headers and
 * data, hand it to stampa_xml_crea_tabella, and afterwards set bold or merge attributes on the
 * cells that call produced. Errors are shown in a MessageBox rather than thrown to the caller.
 */
#region Using directives


using System;
using System.Windows.Forms;
using System.Xml;
using System.Security.Cryptography;
using System.Collections.Generic;












#endregion

namespace ixraVel
{
    partial class clFunctionStampa
    {
        /// <summary>
        /// Returns true when the section was written or when the check option is off, and false
        /// after any exception, which is reported in a MessageBox. With blegenda set, a two-column
        /// legend table comes before the summary table.
        /// </summary>
        public static bool stampa_xml_relazione_struttura_verifica_architravi_sbalzi(ref clStruttura_platform_frame struttura_platformframe, int num_parete, string cap_par, int tab_singoli, bool bsintesi,bool blegenda, ref clProgetto Progetto, ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            try
            {
                ////// xml per relazione di calcolo
                XmlNode xNode, xNode1;  //
                // New table elements are created from the tree's owner document so they can be
                // appended under xStampa. When verifica_cordoli_architravi_cerchiature_opt is 0
                // the method returns true at once, before any heading is added.
                XmlDocument xDoc = xStampa.OwnerDocument;

                // verifica architravi
                //
                if (Progetto.ParametriCalcolo.verifica_cordoli_architravi_cerchiature_opt == 0)
                    return true; // NON ESEGUITA


                int ncol, nrighe, np;
                string scolw, str;
                int i, j;

                // stampa architravi/cordoli/cerchiature

                string titolo = "VERIFICA ARCHITRAVI, CORDOLI SOLAI E CERCHIATURE APERTURE";
                // With cap_par "3.2" the heading becomes "3.2. VERIFICA ARCHITRAVI, CORDOLI SOLAI
                // E CERCHIATURE APERTURE"; an empty cap_par leaves the bare heading.
                if (cap_par != "")
                    titolo = cap_par + ". " + titolo;
                XmlNode Node = stampa_xml_addText(titolo, ref xStampa, "", "H1", 0, "", "l", border);
                ((XmlElement)Node).SetAttribute("insertafter", "");

                Node = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);

                // The explanatory paragraph is built as one string with '\n' separators and added
                // as a single "p" text node.
                titolo = "Si riporta di seguito la verifica di cordoli di solaio, architravi pareti e cerchiature aperture.\n";
                titolo += "La verifica viene effettuata a taglio e flessione (e appoggi nel caso di architravi cerchiature) ";
                titolo += "in corrispondenza dei tratti liberi (sbalzi inziale e finale, aperture).\n";

                titolo += "Si definiscono i seguenti sistemi resistenti:\n- cordolo di solaio -> cordolo in legno disposto superiormente alla parete su cui vengono poggiati i carichi distribuiti (solaio)\n";
                titolo += "- architrave -> porzione di parete al di sopra di un'apertura (soprafinestra)\n";
                titolo += "- cerchiatura -> eventuale telaio di rinforzo posto in corrispondenza di un'apertura e costituita da architrave poggiata su piedritti.\n";
                titolo += "La verifica viene condotta per tutti i sistemi eventualmente presenti su ogni tratto (sbalzi e aperture)";
                titolo += " valutando il coeff. di sicurezza corrispondente al meccanismo a resistenza maggiore.\n";
                Node = stampa_xml_addText(titolo, ref xStampa,"", "p", 0, "","l", border);
                ((XmlElement)Node).SetAttribute("insertafter", "");


                string[,] vetTit;
                // LEGENDA
                //
                if (blegenda == true)
                {
                    // An existing legend table is reused if one matches the XPath name; otherwise
                    // a fresh 'tabella' element is appended at the end of xStampa.
                    xNode = xStampa.SelectSingleNode("tabella[@nome='tabella_verifica_architravi_legenda']");
                    if (xNode == null)
                    {
                        titolo = "VERIFICA ARCHITRAVI / CORDOLI SOLAI /CERCHIATURE";
                        //
                        //  creazione documento xml 
                        xNode = xDoc.CreateElement("tabella");
                        xStampa.AppendChild(xNode);
                    }
                    ((XmlElement)xNode).SetAttribute("align", align);
                    ((XmlElement)xNode).SetAttribute("border", border);

                    //stringa di formato colonne pixel
                    ncol = 2;
                    // The loop adds ncol-1 widths followed by a last one, so with two columns
                    // colsw becomes "60|400": a narrow term column and a wide description column.
                    scolw = "";
                    for (i = 0; i < ncol - 1; i++)
                        scolw += "60" + "|";

                    scolw += "400";

                    ((XmlElement)xNode).SetAttribute("colsw", scolw);

                    // Eight rows: row 0 holds the title and rows 1 to 7 pair each summary column
                    // term with its description, filled first down column 0 and then down column
                    // 1.
                    np = 8;
                    vetTit = new string[np,ncol];
                    j = 0;
                    vetTit[0, 0] = "verifica architravi, cordoli, cerchiatura - legenda";
                    i = 0;
                    j = 1;
                    vetTit[j++, i] = "num. par";
                    vetTit[j++, i] = "tratto";
                    vetTit[j++, i] = "elem.";
                    vetTit[j++, i] = "cmb.num";
                    vetTit[j++, i] = "taglio";
                    vetTit[j++, i] = "flessione";
                    vetTit[j++, i] = "appoggi";
                    i = 1;
                    j = 1;
                    vetTit[j++, i] = "numero della parete";
                    str = "indica il tratto della parete a cui si riferisce la verifica:\ns.in/fin = sbalzo iniziale/finale (se presente)\n";
                    str += "a i = tratto corrispondente al soprafinestra dell'apertura i-esima";
                    vetTit[j++, i] = str;
                    str = "tipo di elemento/meccanismo resistente a cui si riferisce la verifica, considerando quello a massima resistenza tra:\n";
                    str += "- cordolo -> cordolo di solaio sulla parete\n";
                    str += "- soprafin. -> tratto di parete sopra l'apertura (escluso cordolo)\n";
                    str += "- cerch. -> insieme architrave e piedritti di eventuale 'cerchiatura' di rinforzo interna all'apertura\n";
                    vetTit[j++, i] = str;
                    vetTit[j++, i] = "numero della combinazione di calcolo a cui si riferisce la verifica (inviluppo)";
                    str = "La verifica a taglio è effettuata in base al taglio massimo agente Vsd, confrontando ";
                    str += "la resistenza di progetto a taglio fvd con la tensione di taglio tau,vd derivante da Vsd";
                    vetTit[j++, i] = str;
                    vetTit[j++, i] = "Msd = massimo momento agente sul tratto\n cF = fattore di impegno a flessione (verificato se <= 1)";
                    str = "La verifica degli appoggi dell'architrave sui piedritti di una cerchiatura di un'apertura viene effettuata ";
                    str += "confrontando la compressione ortogonale alle fibre sull'architrave (sig,a) dovuta alla forza agente all'appoggio (Fapp)";
                    str += " con la resistenza di progetto a compressione ortogonale all'appoggio fd,a (lato architrave)";
                    vetTit[j++, i] = str;

                    
                    // The caller then treats the table node's first child as the title row and
                    // that row's first child as its cell, which is merged across all ncol columns
                    // and set bold.
                    stampa_xml_crea_tabella(ref xDoc, ref xNode, np, ncol, "tabella_archivio_VCAC_legenda", scolw, "l", border, "Verifica cordoli/architravi/cerchiature - legenda", "", vetTit);

                    xNode1 = xNode.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)xNode1).SetAttribute("merge", ncol.ToString() + "|1");
                    ((XmlElement)xNode1).SetAttribute("style", "bold");
                }

                //
                // dati architravi cordoli ...
                nrighe = 15;
                // Each record is a 15-string row for the summary table, collected for all walls
                // before the table is sized. indice is the base offset added to every column index
                // of the check matrix, so the safety coefficient sits in column 1.
                List<string[]> vetRec = new List<string[]>();
                int indice = 1;
                foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
                {
                    // Null walls and walls whose num_archivio_std is 0 or less are skipped; a
                    // positive num_parete limits the output to that wall number, while 0 or less
                    // prints every wall.
                    if (par != null && par.num_archivio_std > 0)
                    {
                        if (num_parete > 0 && par.numero != num_parete)
                            continue;

                        // Walls with no check matrices are skipped, and only the first matrix in
                        // ListVer_architravi_sbalzi is read; each of its rows is one free span of
                        // the wall.
                        if (par.ListVer_architravi_sbalzi.Count < 1)
                            continue;

                        //  verifica architravi/cordoli
                        //
                        int npt = par.ListVer_architravi_sbalzi[0].GetLength(0);
                        for (j = 0; j < npt; j++)
                        {
                            // Column indice+25 flags whether a check exists for this span; rows
                            // with 0 there produce no record.
                            double tipo = par.ListVer_architravi_sbalzi[0][j, indice + 25]; // verifica presente
                            if (tipo == 0)
                                continue;

                            string[] rec = new string[nrighe];
                            i = 0;
                            rec[i++] = par.numero.ToString();
                            rec[i++] = par.piano.ToString();
                            // Span labels: the first row is the initial overhang and the last the
                            // final one, others are "a j". With npt = 4 rows: s.in, a 1, a 2,
                            // s.fin. With npt = 1 the single row is labelled s.fin, because the
                            // second test runs after the first.
                            str = "a " + j.ToString();
                            if (j == 0) str = "s.in";
                            if (j == npt - 1) str = "s.fin";
                            rec[i++] = str;
                            // Column indice+4 selects the element type: 0 gives "soprafin.", 2
                            // gives "cerch.", and any other value keeps "cordolo".
                            double iapertura = par.ListVer_architravi_sbalzi[0][j, indice + 4];
                            str = "cordolo";
                            if (iapertura == 0)
                                str = "soprafin.";
                            if (iapertura == 2)
                                str = "cerch.";
                            rec[i++] = str;
                            // The combination number is printed unrounded from column indice+1.
                            rec[i++] = par.ListVer_architravi_sbalzi[0][j, indice + 1].ToString();


                            // Of the two shear triples (columns indice+5..7 and indice+11..13) the
                            // one with the larger absolute first value is printed. Each triple is
                            // Vsd, tau,d and fvd, and Vsd is divided by 1000 to match the header's
                            // [kN]. Example: values 2000 and -3500 print the second triple, with
                            // Vsd shown as -3.5.
                            if (Math.Abs(par.ListVer_architravi_sbalzi[0][j, indice + 11]) >
                                Math.Abs(par.ListVer_architravi_sbalzi[0][j, indice + 5]))
                            {
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 11] / 1000, 2).ToString();
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 12], 2).ToString();
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 13], 2).ToString();
                            }
                            else
                            {
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 5] / 1000, 2).ToString();
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 6], 2).ToString();
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 7], 2).ToString();
                            }


                            // The bending pair Msd and cF comes from columns indice+14..15 when
                            // their moment is larger (signed comparison, unlike shear), otherwise
                            // from indice+8..9. cF is rounded to three decimals, Msd to two after
                            // dividing by 1000.
                            if (par.ListVer_architravi_sbalzi[0][j, indice + 14] > par.ListVer_architravi_sbalzi[0][j, indice + 8])
                            {
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 14] / 1000, 2).ToString();
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 15], 3).ToString();
                            }
                            else
                            {
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 8] / 1000, 2).ToString();
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 9], 3).ToString();
                            }

                            // Support values (Fapp, sig,a, fd,a from columns indice+17..19) are
                            // printed only when the support force is positive; otherwise the three
                            // cells are left blank so the row still has 15 entries.
                            if (par.ListVer_architravi_sbalzi[0][j, indice + 17] > 0)
                            {
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 17] / 1000, 2).ToString();
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 18], 2).ToString();
                                rec[i++] = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice + 19], 2).ToString();
                            }
                            else
                            {
                                rec[i++] = "";
                                rec[i++] = "";
                                rec[i++] = "";
                            }

                            // The safety coefficient in column indice is rounded to two decimals
                            // before both its text and the status are derived from it.
                            double csic = Math.Round(par.ListVer_architravi_sbalzi[0][j, indice], 2);
                            rec[i++] = clFunctionsGen.func_db_to_str(csic, 2, 1);  //


                            // Status thresholds on the rounded value: 1 or more gives OK, below 1
                            // gives NoVer., and any negative value gives N/A. Example: 0.994
                            // rounds to 0.99 and prints NoVer.; -1 prints N/A.
                            str = "OK"; if (csic < 1) str = "NoVer."; if (csic < 0) str = "N/A";
                            rec[i++] = str;




                            // At this point i is 15, matching nrighe and the summary table's ncol,
                            // so every record fills a whole table row.
                            vetRec.Add(rec);

                        } // end 3 npt
                    } // end par.num_archivio_std > 0

                } // end par

                // tabella sintesi
                //
                Node = stampa_xml_addText("", ref xStampa,"", "p", 0,styleH1, "l", border);
                //
                xNode = xStampa.SelectSingleNode("tabella[@nome='tabella_verifica_cordoli_aperture_sintesi_1']");
                // As with the legend, a matching table is reused if found; otherwise a new
                // 'tabella' element is appended to xStampa.
                if (xNode == null)
                {
                    //
                    //  creazione documento xml 
                    xNode = xDoc.CreateElement("tabella");
                    xStampa.AppendChild(xNode);
                }
                ((XmlElement)xNode).SetAttribute("align", align);
                ((XmlElement)xNode).SetAttribute("border", border);

                //stringa di formato colonne pixel
                ncol = 15;
                // Four fixed widths for the identification columns, then 35 for each of the
                // remaining 11 data columns, which gives 15 width entries.
                scolw = "30|30|30|65|";
                for (i = 0; i < ncol - 4; i++)
                    scolw += "35" + "|";

                ((XmlElement)xNode).SetAttribute("colsw", scolw);

                // Rows: 0 title, 1 column names, 2 units, then one row per collected record from
                // row 3 on. With 5 records np is 8.
                np = 3 + vetRec.Count;
                vetTit = new string[np, ncol];
                j = 0;
              
              
                vetTit[0, 0] = "VERIFICA CORDOLI, ARCHITRAVI E CERCHIATURE";
                // The title gets the structure's minimum safety coefficient appended, rounded to
                // two decimals, only when that value is positive.
                if (struttura_platformframe.status_verifica_architravi > 0)
                    vetTit[0, 0] += " - c.sic min = " + Math.Round(struttura_platformframe.status_verifica_architravi, 2).ToString();
                i = 0;
                j++;
                vetTit[j, i++] = "num.";
                vetTit[j, i++] = "piano";
                vetTit[j, i++] = "trat";
                vetTit[j, i++] = "elem.";
                vetTit[j, i++] = "cmb";
                vetTit[j, i++] = "Vsd";
                vetTit[j, i++] = "tau,d";
                vetTit[j, i++] = "fvd";
                vetTit[j, i++] = "Msd";
                vetTit[j, i++] = "cF";
                vetTit[j, i++] = "Fapp";
                vetTit[j, i++] = "sig,a";
                vetTit[j, i++] = "fd,a";
                vetTit[j, i++] = "c.sic";
                vetTit[j, i++] = "status";

                str = "";

                // Second header row: the units, or the second half of a split column name such as
                // "par." under "num." and "to" under "trat".
                i = 0;
                j++;
                vetTit[j, i++] = "par.";
                vetTit[j, i++] = "num";
                vetTit[j, i++] = "to";
                vetTit[j, i++] = "tipo";
                vetTit[j, i++] = "num";
                vetTit[j, i++] = "[kN]";
                vetTit[j, i++] = "[N/mm2]";
                vetTit[j, i++] = "";
                vetTit[j, i++] = "[kNm]";
                vetTit[j, i++] = "";
                vetTit[j, i++] = "[kN]";
                vetTit[j, i++] = "[N/mm2]";
                vetTit[j, i++] = "";
                vetTit[j, i++] = "min.";
                vetTit[j, i++] = "verif";

                str = "";

                {

                    // j is 2 after the unit row, so incrementing it before each copy places record
                    // ir in row ir+3; each record's 15 strings are copied cell by cell into the
                    // grid.
                    for (int ir = 0; ir < vetRec.Count; ir++)
                    {
                        str = "";
                        i = 0; j++;
                        //
                        for (i = 0; i < ncol; i++)
                        {
                            vetTit[j, i] = vetRec[ir][i];
                        }
                    }



                    // The row count passed is np and the column count is read from the grid, so
                    // both match what was filled above.
                    stampa_xml_crea_tabella(ref xDoc, ref xNode, np, vetTit.GetLength(1), "tabella_verifica_architravi_sintesi_1", scolw, "c", border, "archivio solai", "", vetTit);

                    // Afterwards the title cell is merged over all 15 columns and every cell of
                    // the column-name row is set bold.
                    xNode1 = xNode.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)xNode1).SetAttribute("merge", ncol.ToString() + "|1");
                    ((XmlElement)xNode1).SetAttribute("style", "bold");
                    for (i = 0; i < ncol; i++)
                    {
                        xNode1 =  xNode.ChildNodes[1].ChildNodes[i];
                        ((XmlElement)xNode1).SetAttribute("style", "bold");
                    }
                    // The "[N/mm2]" unit cells under tau,d and sig,a get the same "columns|rows"
                    // merge form as the title, spanning two columns so they also cover the blank
                    // unit cells of fvd and fd,a.
                    xNode1 = xNode.ChildNodes[2].ChildNodes[11];
                    ((XmlElement)xNode1).SetAttribute("merge", "2|1");
                    xNode1 = xNode.ChildNodes[2].ChildNodes[6];
                    ((XmlElement)xNode1).SetAttribute("merge", "2|1");

                    return true;

                }
            }
            catch (Exception ex)
            {

                // Any failure while building the section, for example a matrix with fewer columns
                // than the indices read above, is shown to the user and the method falls through
                // to return false.
                MessageBox.Show("Errore in fase di stampa delle verifiche architravi:\n\n" + ex.Message);
            }
            

            return false;
        }



        /// <summary>
        /// Returns true after writing the section or after skipping it because no limit state is
        /// active, and also after an error inside the inner try, which is only shown in a
        /// MessageBox. False comes only from an exception outside that inner block.
        /// </summary>
        public static bool stampa_xml_parametri_sismici(ref clStruttura_platform_frame struttura_platformframe,string tipo_struttura, clCapriata capriata,string cap_par, int tab_singoli,bool bsintesi,bool blegenda, ref clProgetto Progetto, ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            try
            {
                XmlNode Node, xNode;  //
                XmlDocument xDoc; //
                int ncol, nrighe, np;
                string nome, scolw, str;
                int i, j, k;

                // Errors from this line and the setup above the inner try are the only ones the
                // outer catch turns into a false result.
                xDoc = xStampa.OwnerDocument;

                // stampa parametri sismici
                string titolo = "";
                str = "";
                nome = "";
                //
                //
                //   RIEPILOGO PARAMETRI SISMICI e SPETTRO PROGETTAZIONE
                //
                //
                //
                try
                {
                //
                //
                // ParametriSisma
                //
                titolo = "";
                    // Only the prefix assignment depends on cap_par; the title line after it
                    // always runs. With "3.2" the heading is "3.2 - PARAMETRI SISMICI", and with
                    // an empty cap_par it is just "PARAMETRI SISMICI".
                    if (cap_par != "")
                        str = cap_par + " - ";
                        titolo = str + "PARAMETRI SISMICI";

                    Node = stampa_xml_addText(titolo, ref xStampa, "", "H1", 0, "H1", "l", "");
                    ((XmlElement)Node).SetAttribute("insertafter", "");
                    Node = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", "");


                    // se nessun sl -> esce
                    j = 0;
                    // Adds up the activation flags of all limit states; a total of 0 prints a
                    // single notice and jumps to the end label, skipping all tables while still
                    // returning true.
                    for (i = 0; i < Progetto.ParametriCalcolo.Stati_limite_attiva.Length; i++)
                        j += Progetto.ParametriCalcolo.Stati_limite_attiva[i];
                    if (j == 0)
                    {
                        titolo = "nessuno stato limite attivo";
                        Node = stampa_xml_addText(titolo, ref xStampa, "", "", 0, "", "l", "");
                        goto end_parm_sismici;
                    }
                    
                    double sa = 0;
                    // Truss-specific text is added only when a capriata is given; with null this
                    // part is skipped and only the two tables follow.
                    if (capriata != null)
                    {

                        // A positive sisma_Fa_Wa_espl prints only a sentence and jumps to the end
                        // label, so neither parameter table is produced in that case.
                        if (capriata.sisma_Fa_Wa_espl > 0)
                        {
                            titolo = "Le sollecitazioni sismiche sono state considerate come carico orizzontale distribuito sugli elementi determinato secondo la 7.2.1 " +
                            "e considerando un valore di pseudo-accelerazione spettrale \n";
                            Node = stampa_xml_addText(titolo, ref xStampa, "", "", 0, "", "l", "");

                            goto end_parm_sismici;
                        }


                        // Otherwise the spectral value from clFunctionsGen.Sa_78152 is printed as
                        // Fa/Wa rounded to three decimals, centred and in bold, after the
                        // explanatory sentence.
                        sa = clFunctionsGen.Sa_78152(-1, 1, -1, Progetto.ParametriCalcolo);

                        titolo = "Le sollecitazioni sismiche sono state considerate come carico orizzontale distribuito sugli elementi determinato secondo la 7.2.1 per il valore massimo dello spettro di progetto:\n";
                        Node = stampa_xml_addText(titolo, ref xStampa, "", "", 0, "", "l", "");
                        titolo = "Fa/Wa = " + Math.Round(sa, 3).ToString();
                        Node = stampa_xml_addText(titolo, ref xStampa, "", "", 0, "b", "c", "");
                        Node = stampa_xml_addText("\n", ref xStampa, "", "", 0, "", "l", "");

                    }

                    // spettro di progettazione
                    //
                    // param
                    //
                    nome = "tabella_parametri_sismici";

                    XmlNode node;
                    {
                        // The table is looked up by its nome attribute and created if absent; here
                        // the nome attribute is then set explicitly, so a later call with the same
                        // tree finds and reuses it.
                        node = xStampa.SelectSingleNode("tabella[@nome='" + nome + "']");
                        if (node == null)
                        {
                            //
                            //  creazione documento xml 
                            node = xDoc.CreateElement("tabella");
                            xStampa.AppendChild(node);
                        }


                    }

                    XmlNode xEl = node;

                    ((XmlElement)xEl).SetAttribute("align", align);
                    ((XmlElement)xEl).SetAttribute("border", border);
                    ((XmlElement)xEl).SetAttribute("nome", nome);


                    // Three columns: short symbol, value, and description, with the wide 340
                    // column holding the description.
                    ncol = 3;
                    scolw = "60|60|340";

                    ((XmlElement)xEl).SetAttribute("colsw", scolw);

                    // Fourteen rows cover the title and 13 parameter lines. When q_opzione is
                    // positive, three more rows (q0, regH, kr) are inserted, making 17. The i
                    // counter must end on the last row index, or the grid would have empty or
                    // missing rows.
                    nrighe = 14;
                    if (struttura_platformframe.q_opzione > 0)
                        nrighe += 3;


                    string[,] vetTit;
                    np = struttura_platformframe.Piani.Count;
                    vetTit = new string[nrighe, ncol];
                    i = 0; j = 0;


                    vetTit[i, j] = "PARAMETRI SISMICI 1/2";

                    i++; j = 0;

                    vetTit[i, j++] = "Vn";
                    vetTit[i, j++] = Progetto.ParametriCalcolo.Vn.ToString() + " anni";
                    vetTit[i, j++] = "vita nominale della struttura";

                    i++; j = 0;
                    string[] vetstr;
                    vetstr = new string[] { "I", "II", "III", "IV", };
                    vetTit[i, j++] = "cl.uso";
                    vetTit[i, j++] = vetstr[Progetto.ParametriCalcolo.Cluso - 1];
                    vetTit[i, j++] = "classe d'uso";

                    i++; j = 0;
                    vetTit[i, j++] = "Vr";
                    vetTit[i, j++] = Progetto.ParametriCalcolo.Vr.ToString() + " anni";
                    vetTit[i, j++] = "periodo di riferimento della struttura";

                    i++; j = 0;
                    vetTit[i, j++] = "longitudine";
                    vetTit[i, j++] = Math.Round(Progetto.ParametriCalcolo.longitudine, 4).ToString();
                    vetTit[i, j++] = "";


                    i++; j = 0;
                    vetTit[i, j++] = "latitudine";
                    vetTit[i, j++] = Math.Round(Progetto.ParametriCalcolo.latitudine, 4).ToString();
                    vetTit[i, j++] = "";

                    i++; j = 0;
                    // CatTerr is also 1-based, 1 to 5 mapping to A to E, while nSt on the next row
                    // indexes T1 to T4 from 0.
                    vetstr = new string[] { "A", "B", "C", "D", "E" };
                    vetTit[i, j++] = "cat.ter";
                    vetTit[i, j++] = vetstr[Progetto.ParametriCalcolo.CatTerr - 1];
                    vetTit[i, j++] = "categoria del terreno";

                    i++; j = 0;
                    vetstr = new string[] { "T1", "T2", "T3", "T4" };
                    vetTit[i, j++] = "St";
                    vetTit[i, j++] = Progetto.ParametriCalcolo.St.ToString() + " (" + vetstr[Progetto.ParametriCalcolo.nSt] + ")";
                    vetTit[i, j++] = "coeff. topografico";

                    i++; j = 0;

                    // These two writes change the shared calculation parameters as a side effect
                    // of printing. The storey count is one less than the Piani count, and the
                    // building height is divided by 1000. Example: 4 entries in Piani give
                    // T1_npiani 3, and an H_edif of 9000 gives H 9. Both are set before T1 and H
                    // are read on the following lines.
                    Progetto.ParametriCalcolo.T1_npiani = np - 1;
                    Progetto.ParametriCalcolo.H = struttura_platformframe.H_edif() / 1000;

                    vetTit[i, j++] = "T1 ";
                    vetTit[i, j++] = Math.Round(Progetto.ParametriCalcolo.T1, 3).ToString() + " s";

                    str = "periodo fondamentale della struttura ";
                    // T1rif selects how the period is described: -1 shows the C1*H^0.75 formula
                    // with the current C1 and H, -2 the 0.1 s per storey rule, and -3 the
                    // (Tb+Tc)/2 choice. Any other value leaves only the base text.
                    if (Progetto.ParametriCalcolo.T1rif == -1)
                    {
                        str += "calcolato come C1*H**0.75 = " + Progetto.ParametriCalcolo.T1_c1.ToString() + "*" + Progetto.ParametriCalcolo.H.ToString() + "**0.75 sec";
                    }
                    if (Progetto.ParametriCalcolo.T1rif == -2)
                    {
                        str += "calcolato come 0.1sec. x num. piani";
                    }
                    if (Progetto.ParametriCalcolo.T1rif == -3)
                    {
                        str += "calcolato come (Tb+Tc)/2, valore massimo per lo spettro di risposta";
                    }
                    vetTit[i, j++] = str;

                    i++; j = 0;

                    // Unlike the other rows, the middle column here holds the section reference
                    // and the description column holds the tipo_struttura text passed in.
                    vetTit[i, j++] = "tipol. strutt.";
                    str = tipo_struttura;
                    vetTit[i, j++] = "[§7.7.3]";
                    vetTit[i, j++] = str;

                    i++; j = 0;
                    vetTit[i, j++] = "cl. dutt.";

                    // Only the text before the first '(' of the selected ductility option is
                    // printed, including any trailing space; an option without '(' prints whole.
                    str = struttura_platformframe.q_opzioni[struttura_platformframe.q_opzione].Split('(')[0];
                    vetTit[i, j++] = str;
                    vetTit[i, j++] = "classe di duttilità della struttura";

                    if (struttura_platformframe.q_opzione > 0)
                    {

                        i++; j = 0;

                        vetTit[i, j++] = "q0";
                        vetTit[i, j++] = struttura_platformframe.q0.ToString();
                        vetTit[i, j++] = "il valore massimo del fattore di struttura q0";

                        i++; j = 0;

                        vetTit[i, j++] = "regH";

                        str = "SI";
                        if (struttura_platformframe.regH == 0)
                            str = "NO";
                        vetTit[i, j++] = str;
                        vetTit[i, j++] = "regolarità in altezza";

                        i++; j = 0;

                        vetTit[i, j++] = "kr";
                        str = struttura_platformframe.kr.ToString();
                        // kr is printed as 1 when the structure is regular in height (regH 1) or
                        // when q_opzione is 3, and otherwise as the stored kr. regH 0 prints NO,
                        // and any other value prints SI.
                        if (struttura_platformframe.regH == 1 || struttura_platformframe.q_opzione == 3)
                            str = "1";
                        vetTit[i, j++] = str;
                        vetTit[i, j++] = "fattore di riduzione per regolarità in altezza";

                    }

                    i++; j = 0;
                    vetTit[i, j++] = "q,SLV";
                    // Both structure factors are formatted with two decimals, for example 1.5
                    // prints as "1.50".
                    vetTit[i, j++] = struttura_platformframe.q.ToString("0.00");
                    vetTit[i, j++] = "fattore di struttura q,SLV";

                    i++; j = 0;
                    vetTit[i, j++] = "q,SLD";
                    vetTit[i, j++] = struttura_platformframe.q_sld.ToString("0.00");
                    vetTit[i, j++] = "fattore di struttura q,SLD";


                    i++; j = 0;
                    vetTit[i, j++] = "sis.vert.";
                    str = "NO";
                    // Only option value 1 prints SI; any other value prints NO.
                    if (Progetto.ParametriCalcolo.sisma_verticale_opt == 1)
                        str = "SI";
                    vetTit[i, j++] = str;
                    vetTit[i, j++] = "componente verticale del sisma";


                    stampa_xml_crea_tabella(ref xDoc, ref xEl, nrighe, vetTit.GetLength(1), nome, scolw, "l", border, "parametri sismici", "", vetTit);

                    xNode = xEl.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)xNode).SetAttribute("merge", ncol.ToString() + "|1");
                    ((XmlElement)xNode).SetAttribute("style", "bold");





                    // paramerti 2
                    //
                    nome = "tabella_parametri_sismici_2";
                    node = xStampa.SelectSingleNode("tabella[@nome='" + nome + "']");
                    if (node == null)
                    {
                        //
                        //  creazione documento xml 
                        node = xDoc.CreateElement("tabella");
                        xStampa.AppendChild(node);
                    }


                    xEl = node;


                    ((XmlElement)xEl).SetAttribute("align", align);
                    ((XmlElement)xEl).SetAttribute("border", border);
                    ((XmlElement)xEl).SetAttribute("nome", nome);


                    // Ten columns: the limit-state name at width 60 and nine values at width 40
                    // each.
                    ncol = 10;
                    scolw = "60|";
                    for (i = 1; i < ncol; i++)
                        scolw += "40" + "|";

                    ((XmlElement)xEl).SetAttribute("colsw", scolw);

                    // The rows are the title, the header and the four limit states SLO, SLD, SLV
                    // and SLC. With sisma_verticale_opt 1 a seventh row is added for the vertical
                    // component.
                    nrighe = 6 + Progetto.ParametriCalcolo.sisma_verticale_opt;
                    vetTit = new string[nrighe, ncol];
                    i = 0; j = 0;

                    vetTit[i, 0] = "PARAMETRI SISMICI 2/2";

                    i++; j = 0;

                    vetTit[i, j++] = "Stato Limite";
                    vetTit[i, j++] = "Ag/g";
                    vetTit[i, j++] = "Ss";
                    vetTit[i, j++] = "Tb";
                    vetTit[i, j++] = "Tc";
                    vetTit[i, j++] = "Td";
                    vetTit[i, j++] = "Cc";
                    vetTit[i, j++] = "Tr";
                    vetTit[i, j++] = "sp.rel.";
                    vetTit[i, j++] = "attivo";

                    // k runs 0 to 3 for SLO, SLD, SLV and SLC. Ag comes from the matching named
                    // field, while Ss, Tb, Tc, Td, Cc, Tr and the flags are read at index k, so
                    // those arrays need at least four entries.
                    for (k = 0; k < 4; k++)
                    {
                        i++; j = 0;
                        str = "SLO";
                        double d = Progetto.ParametriCalcolo.AgSLO;
                        if (k == 1)
                            str = "SLD";
                        if (k == 2)
                            str = "SLV";
                        if (k == 3)
                            str = "SLC";

                        if (k == 1)
                            d = Progetto.ParametriCalcolo.AgSLD;
                        if (k == 2)
                            d = Progetto.ParametriCalcolo.AgSLV;
                        if (k == 3)
                            d = Progetto.ParametriCalcolo.AgSLC;
                        vetTit[i, j++] = str;

                        vetTit[i, j++] = Math.Round(d, 4).ToString();

                        vetTit[i, j++] = Math.Round(Progetto.ParametriCalcolo.Ss[k], 4).ToString();
                        vetTit[i, j++] = Math.Round(Progetto.ParametriCalcolo.Tb[k], 4).ToString();
                        vetTit[i, j++] = Math.Round(Progetto.ParametriCalcolo.Tc[k], 4).ToString();
                        vetTit[i, j++] = Math.Round(Progetto.ParametriCalcolo.Td[k], 4).ToString();
                        vetTit[i, j++] = Math.Round(Progetto.ParametriCalcolo.Cc[k], 4).ToString();
                        vetTit[i, j++] = Math.Round(Progetto.ParametriCalcolo.Tr[k], 4).ToString();
                        str = "";
                        // The drift limit is shown only for active states: the flag times
                        // Spostam_relativi[k], with "h" appended when positive. Example: active
                        // with 0.005 gives "0.005h"; inactive gives a blank cell.
                        d = Progetto.ParametriCalcolo.Stati_limite_attiva[k] * Progetto.ParametriCalcolo.Spostam_relativi[k];
                        if (d > 0)
                            str = d.ToString() + "h";
                        vetTit[i, j++] = str;
                        str = "NO";
                        if (Progetto.ParametriCalcolo.Stati_limite_attiva[k] == 1)
                            str = "SI";
                        vetTit[i, j++] = str;
                    }

                    // The vertical component row holds fixed values, refers to each limit state's
                    // Ag, and is always marked active.
                    if (Progetto.ParametriCalcolo.sisma_verticale_opt == 1)
                    {
                        i++; j = 0;
                        str = "Sism.Vert.";
                        vetTit[i, j++] = str;
                        vetTit[i, j++] = "vedi SL";
                        vetTit[i, j++] = "1.0";
                        vetTit[i, j++] = "0.05";
                        vetTit[i, j++] = "0.15";
                        vetTit[i, j++] = "1.0";
                        vetTit[i, j++] = "";
                        vetTit[i, j++] = "";
                        str = "";
                        vetTit[i, j++] = str;
                        str = "SI";
                        vetTit[i, j++] = str;
                    }


                    // The table's own name is passed as the caption here, unlike the first table,
                    // which passes "parametri sismici".
                    stampa_xml_crea_tabella(ref xDoc, ref xEl, nrighe, vetTit.GetLength(1), nome, scolw, "c", border, nome, "", vetTit);

                    xNode = xEl.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)xNode).SetAttribute("merge", ncol.ToString() + "|1");
                    ((XmlElement)xNode).SetAttribute("style", "bold");

                    // The title cell is merged across all ten columns. The limit-state names in
                    // rows 2 to nrighe-1 are bolded, and the loop after this one bolds the whole
                    // header row.
                    for (j = 2; j < nrighe; j++)
                    {
                        xNode = xEl.ChildNodes[j].ChildNodes[0];
                        ((XmlElement)xNode).SetAttribute("style", "bold");
                    }

                    for (j = 0; j < ncol; j++)
                    {
                        xNode = xEl.ChildNodes[1].ChildNodes[j];
                        ((XmlElement)xNode).SetAttribute("style", "bold");
                    }


                }
                catch (Exception ex)
                {
                    // Errors inside the table building, such as an out-of-range class index, are
                    // reported here, after which execution continues at the end label and the
                    // method returns true.
                    MessageBox.Show("Errore in fase di stampa dei parametri sismici:\n\n" + ex.Message);
                }

            // Jump target for the early exits (no active limit state, or an explicit Fa/Wa value)
            // and the point reached after the inner try or catch.
            end_parm_sismici: ;

            }

            catch (Exception e1)
            {
                // Only errors outside the inner try reach this handler, which reports them and
                // returns false.
                MessageBox.Show("Errore in fase di stampa dei parametri sismici:\n\n" + e1.Message);
                return false;
            }


            // Reached after normal completion, after either early jump, and after an error handled
            // by the inner catch.
            return true;
        }

   }
}
