/*
 * Builds sections of an XML calculation report: a shear envelope table for platform-frame walls,
 * the floor-curb connection checks, an empty model section and the load-condition table. Each
 * method adds nodes under xStampa through stampa_xml_addText, fills a string matrix testom (title
 * row, header row, usually a units row, then data rows) and passes it to stampa_xml_crea_tabella.
 * It then sets merge, style and align attributes on the cells by indexing the table's child nodes.
 * The data-row count is computed before the matrix is allocated, using the same wall filter as the
 * fill loop. Each method returns true when it finishes or has nothing to print, and false after
 * showing a MessageBox when an exception escapes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel {
    partial class clFunctionStampa {


        /// <summary>
        /// Prints the in-plane shear envelope table, with one "intera" row per qualifying wall
        /// followed by one row per segment. The ratio column is the design sum divided by the
        /// characteristic sum of the two envelope vectors.
        /// </summary>
        public static bool stampa_xml_relazione_struttura_tabella_tagli_massimi(ref clStruttura_platform_frame struttura_platformframe, bool blegenda, ref clProgetto Progetto,
                ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            try
            {
                // A null structure prints nothing and still counts as success.
                if (struttura_platformframe == null) return true;

                int i, t, j;
                string[,] testom;
                string tabstr;
                int colonne, righecorpo;
                string cols;
                int indiceriga;
                double csic;
                double[] vetScorrimento;
                double[] vetScorrimento_max;
                double scorr_min, scorr_max;

                // Counts the data rows before the matrix is sized: each wall with num_archivio_std
                // > 0 adds one whole-wall row plus one per segment. For example, a wall whose
                // Arr_Lx has 3 rows adds 4.
                int npareti = 0;
                foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
                {
                    if (par != null)
                        if (par.num_archivio_std > 0)
                        {
                            t = par.Arr_Lx.GetLength(0);
                            // For tipo 2 walls with a non-null XLam.ListTratti, the segment count
                            // comes from that list instead of Arr_Lx. The fill loop below applies
                            // the same rule, so both loops agree on the row count.
                            if (par.tipo == 2)
                                if (par.XLam.ListTratti != null)
                                    t = par.XLam.ListTratti.Count;
                            npareti += (1 + t);
                        }
                }
                // With no qualifying wall, no heading or table is written.
                if (npareti == 0) return true;

                string testo = "INVILUPPO SOLLECITAZIONI DI TAGLIO PARALLELO";
                System.Xml.XmlNode nodotag;
                XmlDocument ownerDoc = xStampa.OwnerDocument;
                // Section heading. Each node returned by stampa_xml_addText here is tagged with an
                // empty insertafter attribute.
                nodotag = stampa_xml_addText(testo, ref xStampa, "", "H1", 0, "", "l", border);
                ((XmlElement)nodotag).SetAttribute("insertafter", "");


                nodotag = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);
                testo = "Si riporta di seguito l'inviluppo delle sollecitazioni di taglio agenti nel piano della parete:\n";
                testo += " - Vsd,k = valore di calcolo";
                testo += "\n - Vsd,d = valore di progetto lato legno (= Vsd,k * gM / kmod) \n ";
                testo += "\n - tratto : singolo tratto o maschio parete (L = lunghezza del tratto) ; intera = intera parete";

                nodotag = stampa_xml_addText(testo, ref xStampa, "", "p", 0, "", "l", border);
                ((XmlElement)nodotag).SetAttribute("insertafter", "");
                xStampa.AppendChild(nodotag);

                string str_nometabella;

                //intestazione tabella
                {
                    string nome = "tabella_verifica_inviluppoT_sintesi";
                    str_nometabella = nome;

                    // Reuses a tabella element with this nome that already sits under xStampa.
                    // Otherwise a new one is created and appended after the spacer paragraph.
                    XmlNode Tabella = xStampa.SelectSingleNode("tabella[@nome='" + str_nometabella + "']");
                    nodotag = stampa_xml_addText("", ref xStampa, "", "p", 0, "", "l", border);
                    ((XmlElement)nodotag).SetAttribute("insertafter", "");
                    xStampa.AppendChild(nodotag);

                    if (Tabella == null)
                    {
                        Tabella = ownerDoc.CreateElement("tabella");
                        xStampa.AppendChild(Tabella);
                    }

                    ((XmlElement)Tabella).SetAttribute("align", align);
                    ((XmlElement)Tabella).SetAttribute("border", border);

                    // Eight equal columns give the width string "50|50|50|50|50|50|50|50", one
                    // entry per column.
                    colonne = 8;
                    cols = "50";
                    for (i = 1; i < colonne; i++)
                    {
                        cols += "|50";
                    }
                    ((XmlElement)Tabella).SetAttribute("colsw", cols);

                    // Three fixed rows (title, headers, units) plus the counted data rows. The
                    // fill loop must write exactly npareti rows, or an index goes out of range.
                    righecorpo = 3 + npareti;
                    testom = new string[righecorpo, colonne];

                    indiceriga = 0;
                    tabstr = "Sollecitazioni di taglio parallelo (inviluppo)";
                    testom[indiceriga, 0] = tabstr;

                    i = 0;
                    indiceriga++;
                    testom[indiceriga, i++] = "parete";
                    testom[indiceriga, i++] = "tratto";
                    testom[indiceriga, i++] = "L";
                    testom[indiceriga, i++] = "gM/kmod";
                    testom[indiceriga, i++] = "Vsk";
                    testom[indiceriga, i++] = "Vsk/m";
                    testom[indiceriga, i++] = "Vsd";
                    testom[indiceriga, i++] = "Vsd/m";

                    tabstr = "";
                    i = 0;
                    indiceriga++;
                    testom[indiceriga, i++] = "";
                    testom[indiceriga, i++] = "";
                    testom[indiceriga, i++] = "[m]";
                    testom[indiceriga, i++] = "";
                    testom[indiceriga, i++] = "[kN]";
                    testom[indiceriga, i++] = "[kN/m]";
                    testom[indiceriga, i++] = "[kN]";
                    testom[indiceriga, i++] = "[kN/m]";
                    

                    // Same filter as the counting loop, so indiceriga stays within righecorpo.
                    foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
                    {
                        if (par != null)
                            if (par.num_archivio_std > 0)
                            {

                                indiceriga++;
                                i = 0;
                                testom[indiceriga, i++] = par.numero.ToString();
                                testom[indiceriga, i++] = "intera";
                                // The wall length b is divided by 1000 to match the [m] unit under
                                // the L column.
                                testom[indiceriga, i++] = (Math.Round(par.b / 1000.0, 2)).ToString("0.00");
                                // The index-0 envelope feeds the Vsd columns and the index-1
                                // envelope feeds the Vsk columns. Each whole-wall value is the
                                // absolute value of the sum of its per-segment vector.
                                vetScorrimento_max = par.calcola_Scorrimenti_max(0);
                                scorr_max = Math.Abs(clFunctionsGen.func_calcola_somma_Arrdb(vetScorrimento_max));
                                vetScorrimento = par.calcola_Scorrimenti_max(1);
                                scorr_min = Math.Abs(clFunctionsGen.func_calcola_somma_Arrdb(vetScorrimento));
                                
                                // Dividing by a zero sum gives NaN or Infinity in a double, with
                                // no exception, so the ratio is reset to 0 when the index-1
                                // envelope sums to zero.
                                csic = scorr_max / scorr_min;
                                if (scorr_min == 0.0) csic = 0.0;

                                // Example: scorr_max 15000 and scorr_min 10000 give gM/kmod 1.50,
                                // Vsk 10.00 and Vsd 15.00.
                                testom[indiceriga, i++] =  (Math.Round( csic, 2)).ToString("0.00");
                                testom[indiceriga, i++] = (Math.Round(scorr_min / 1000.0, 2)).ToString("0.00");
                                // Force and length are both scaled by 1000 for display, so the raw
                                // ratio already matches the kN/m column. With b = 2500, Vsk/m =
                                // 10000 / 2500 = 4.00.
                                testom[indiceriga, i++] = (Math.Round(scorr_min/ par.b, 2)).ToString("0.00");
                                testom[indiceriga, i++] = (Math.Round(scorr_max / 1000.0, 2)).ToString("0.00");
                                testom[indiceriga, i++] = (Math.Round(scorr_max / par.b, 2)).ToString("0.00");



                                //tratti
                                int ntratti = par.Arr_Lx.GetLength(0);
                                // Segment rows use the same count rule as the counting loop.
                                if (par.tipo == 2)
                                    if (par.XLam.ListTratti != null)
                                        ntratti = par.XLam.ListTratti.Count;


                                for (j = 0; j < ntratti; j++)
                                {

                                    // csic is reused here to hold the segment length. It comes
                                    // from column 0 of Arr_Lx, or from element 1 of each
                                    // ListTratti entry for tipo 2 walls.
                                    csic = par.Arr_Lx[j, 0];
                                    if (par.tipo == 2)
                                        if (par.XLam.ListTratti != null)
                                            csic = par.XLam.ListTratti[j][1];



                                    indiceriga++;
                                    i = 0;
                                    testom[indiceriga, i++] = "";
                                    testom[indiceriga, i++] = (j + 1).ToString();
                                    testom[indiceriga, i++] = (Math.Round(csic / 1000.0, 2)).ToString("0.00");
                                    testom[indiceriga, i++] = "";
                                    // Both envelope vectors are indexed by segment, so each needs
                                    // at least ntratti entries. A shorter vector throws and ends
                                    // in the catch block below.
                                    testom[indiceriga, i++] = (Math.Round(vetScorrimento[j] / 1000.0, 2)).ToString("0.00");
                                    testom[indiceriga, i++] = (Math.Round(vetScorrimento[j] / csic, 2)).ToString("0.00");
                                    testom[indiceriga, i++] = (Math.Round(vetScorrimento_max[j] / 1000.0, 2)).ToString("0.00");
                                    testom[indiceriga, i++] = (Math.Round(vetScorrimento_max[j] / csic, 2)).ToString("0.00");

                                }

                            }
                    }



                    // The formatting that follows assumes the table's children are the rows in
                    // testom order, each with one child per column.
                    stampa_xml_crea_tabella(ref ownerDoc, ref Tabella, righecorpo, testom.GetLength(1), str_nometabella, cols, "c", border, str_nometabella, "", testom);
                    // "8|1" merges the title cell across all eight columns in one row.
                    nodotag = Tabella.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)nodotag).SetAttribute("merge", colonne.ToString() + "|1");
                    ((XmlElement)nodotag).SetAttribute("style", "bold");

                    for (i = 0; i < colonne; i++)
                    {
                        nodotag = Tabella.ChildNodes[1].ChildNodes[i];
                        ((XmlElement)nodotag).SetAttribute("style", "bold");
                    }

                    // In the units row, only the first two cells and the last cell are set bold.
                    nodotag = Tabella.ChildNodes[2].ChildNodes[0];
                    ((XmlElement)nodotag).SetAttribute("style", "bold");
                    nodotag = Tabella.ChildNodes[2].ChildNodes[1];
                    ((XmlElement)nodotag).SetAttribute("style", "bold");
                    nodotag = Tabella.ChildNodes[2].ChildNodes[colonne - 1];
                    ((XmlElement)nodotag).SetAttribute("style", "bold");
                }
                /***********************************************************/



                testo = "";


                // Reached after the table is built, whether or not any segment rows were written.
                return true;

            }
            catch (Exception err)
            {
                // Any exception is shown to the user, and the method then returns false.
                System.Windows.Forms.MessageBox.Show("Errore in fase di stampa della tabella dei tagli massimi:" + "\n\n" + err.Message);
            }
            return false;
        }




		/// <summary>
		/// Prints the floor-curb to wall connection checks: a legend table and then a per-wall
		/// summary table. It runs only for structure types 0 and 1 when the check status is not
		/// negative.
		/// </summary>
		public static bool stampa_xml_relazione_struttura_verifiche_conn_cordolo_trave_telaio(ref clStruttura_platform_frame struttura_platformframe, bool blegenda, ref clProgetto Progetto,
				ref XmlNode xStampa, string align, string border, string styleH1, string voci)
		{
			try {
				// Other structure types return true with nothing printed. A null structure throws
				// here and ends in the catch block, which returns false.
				if (struttura_platformframe.tipo != 0
						&& struttura_platformframe.tipo != 1)	// non sono un platform o un fratello in platform
					return true;

				if (struttura_platformframe.status_verifica_connessioni_cordolosolaio_travetelaio < 0.0)
					return true; // verifica non chiesta o non abilitata


				XmlDocument ownerDoc = xStampa.OwnerDocument;


				int i, j; string tabstr; string stato;

				int colonne; int righecorpo; string cols;
				int indiceriga;
				double a1;
				string[,] testom;

				// cerco se c'è almeno una parete a cui verificare questa connessione
				int npareti= 0;
				// Qualifying walls have a non-negative stored connection csic, an existing floor
				// curb and num_archivio_std > 0. The summary loop repeats this filter exactly.
				foreach( clParete_PlatformFrame par in struttura_platformframe.Pareti) {
					if( par != null)
						if( par.XLam.connscorr_cordolo_parete.csic >= 0.0 
								&& par.cordolo_solaio.esiste != 0	
								&& par.num_archivio_std > 0)
							npareti++;
				}
				if( npareti == 0)
					return true;


                string testo = "VERIFICHE CONNESSIONI CORDOLO SOLAIO SU PARETE";
                System.Xml.XmlNode nodotag;
                nodotag = stampa_xml_addText(testo, ref xStampa, "", "H1", 0, "", "l", border);
                ((XmlElement)nodotag).SetAttribute("insertafter", "");

                nodotag = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);
                testo = "Si riporta di seguito la sintesi dei risultati delle verifiche di resistenza delle connessioni della trave di cordolo di solaio ";
                // The target of the connection in the text depends on tipo: 0 names the frame
                // beam, 1 names the upper logs.
                if (struttura_platformframe.tipo == 0)
                    testo += " sulla trave del telaio";
				if( struttura_platformframe.tipo == 1)
					testo += " sui log superiori";
	
				testo += ".\n";
                testo += "La verifica è condotta in gerarchia delle resistenze rispetto alla resistenza a taglio della parete:\n ";
				testo += "Vrk,conn >= ";
				// The gRd factor appears only when verifica_GR_gRd > 0 and the analysis is seismic
				// (calcolo_sismico == 1). In that case it is inserted both in the inequality and
				// in the trailing definition.
				if( Progetto.ParametriCalcolo.verifica_GR_gRd > 0.0 && Progetto.ParametriCalcolo.calcolo_sismico == 1)
					testo += " gRd  * " + Progetto.ParametriCalcolo.verifica_GR_gRd.ToString();

				testo += "Vrk,parete";
				if( Progetto.ParametriCalcolo.verifica_GR_gRd > 0.0 && Progetto.ParametriCalcolo.calcolo_sismico == 1)
					testo += ", con gRd = " + Progetto.ParametriCalcolo.verifica_GR_gRd.ToString();

				testo += ".\n";

                nodotag = stampa_xml_addText(testo, ref xStampa, "", "p", 0, "", "l", border);
                ((XmlElement)nodotag).SetAttribute("insertafter", "");
                xStampa.AppendChild(nodotag);

                string nome, str_nometabella;



				//intestazione tabella
				{
					// Legend table, looked up or created in the same way as the summary table.
					nome = "tabella_verifica_connCT_sintesi_pre-rel";
					str_nometabella = nome;

					XmlNode Tabella = xStampa.SelectSingleNode("tabella[@nome='" + str_nometabella + "']");
					if (Tabella == null)
					{
						Tabella = ownerDoc.CreateElement("tabella");
						xStampa.AppendChild(Tabella);
					}

					((XmlElement)Tabella).SetAttribute("align", align);
					((XmlElement)Tabella).SetAttribute("border", border);

					// Two columns: symbol and description. The nine rows are the title, the
					// connection-type row and seven symbol definitions.
					colonne = 2;
					cols = "80|400";

					((XmlElement)Tabella).SetAttribute("colsw", cols);

					righecorpo = 9;

					testom = new string[righecorpo, colonne];

					indiceriga = 0;
					tabstr = "Legenda verifica connessioni cordolo di solaio - trave di telaio";
					testom[indiceriga, 0] = tabstr;

					indiceriga = 1;
					testom[indiceriga, 0] = "tipo conn.";
					tabstr = "tipo di collegamento : ";

					// Reads archivio_pareti, not Pareti. It skips null entries, entries without a
					// floor curb and entries whose status_verifica_connessione_montanti is
					// negative, and lists the rest as "C<numero>".
					foreach (clParete_PlatformFrame par in struttura_platformframe.archivio_pareti) {
						if (par == null) continue;
                        if (par.cordolo_solaio.esiste == 0)
                            continue;
                        if (par.status_verifica_connessione_montanti < 0.0)
							continue;

						tabstr += "\n  - C" + par.numero.ToString() + ": ";
						tabstr += "  " + par.connettore_cordolo_parete.designazione_full + " - ";
						// The connector spacing dist_a1 is printed rounded to whole millimetres.
						tabstr += "  passo " + Math.Round(par.connettore_cordolo_parete.dist_a1,0).ToString() + " mm ";
					}
					testom[indiceriga++, 1] = tabstr;

					testom[indiceriga, 0] = "Vrk1"; testom[indiceriga++, 1] = "res. caratteristica a taglio singolo connettore [kN]";
					testom[indiceriga, 0] = "Nc/m"; testom[indiceriga++, 1] = "numero di connettori per metro lineare";

					testom[indiceriga, 0] = "Vrk,m"; testom[indiceriga++, 1] = "resistenza a taglio connessione per metro lineare [kN]";
					testom[indiceriga, 0] = "Vrk,c"; testom[indiceriga++, 1] ="resistenza a taglio della parete per metro lineare [kN]";
					testom[indiceriga, 0] = "gRd"; testom[indiceriga++, 1] ="coeff. di sovraresistenza = Vrk,m / Vrk,c";
					testom[indiceriga, 0] = "gRd,min"; testom[indiceriga++, 1] ="coeff. di sovraresistenza minimo richiesto";
					testom[indiceriga, 0] = "csic"; testom[indiceriga++, 1] ="coeff. sicurezza  = gRd / gRd,min";


					tabstr = " VERIFICA";
					if( struttura_platformframe.status_verifica_connessioni_cordolosolaio_travetelaio < 1.0)
						tabstr = "Non verifica";
					tabstr += " : c,sic,min = " + Math.Round( struttura_platformframe.status_verifica_connessioni_cordolosolaio_travetelaio, 2).ToString();

					stampa_xml_crea_tabella(ref ownerDoc, ref Tabella, righecorpo, testom.GetLength( 1), str_nometabella, 
						 cols, "l", border, str_nometabella, "", testom);
					{


						nodotag = Tabella.ChildNodes[0].ChildNodes[0];
						((XmlElement)nodotag).SetAttribute("merge", colonne.ToString() + "|1");
						((XmlElement)nodotag).SetAttribute("style", "bold");
						((XmlElement)nodotag).SetAttribute("align", "c");
						// Column 0 of every row, including the merged title, is set bold.
						for (i = 0; i < righecorpo; i++) {
							nodotag = Tabella.ChildNodes[i].ChildNodes[0];
							((XmlElement)nodotag).SetAttribute("style", "bold");
						}

					}
				}
				/***********************************************************/

				//sintesi
				{
					// Summary table with one row per qualifying wall.
					nome = "tabella_verifica_connCT_sintesi";
					str_nometabella = nome;

					XmlNode Tabella = xStampa.SelectSingleNode("tabella[@nome='" + str_nometabella + "']");
                    nodotag = stampa_xml_addText("", ref xStampa, "", "p", 0, "", "l", border);
                    ((XmlElement)nodotag).SetAttribute("insertafter", "");
                    xStampa.AppendChild(nodotag);
					if (Tabella == null)
					{
						Tabella = ownerDoc.CreateElement("tabella");
						xStampa.AppendChild(Tabella);
					}

					((XmlElement)Tabella).SetAttribute("align", align);
					((XmlElement)Tabella).SetAttribute("border", border);

					// Ten equal columns of width 40.
					colonne = 10;
					cols = "40";
					for (i = 1; i < colonne; i++) {
						cols += "|40";
					}

					((XmlElement)Tabella).SetAttribute("colsw", cols);

					// Title, headers and units rows, plus npareti data rows.
					righecorpo = 3 + npareti;
					testom = new string[righecorpo, colonne];

					indiceriga = 0;
					tabstr = "Verifica connessioni cordolo solaio - trave telaio";
					testom[indiceriga, 0] = tabstr;

					indiceriga= 0;

					indiceriga++;
					i = 0;
					testom[indiceriga, i++] = "parete";
					testom[indiceriga, i++] = "tipo";
					testom[indiceriga, i++] = "Vrk1";
					testom[indiceriga, i++] = "Nc/m";
					testom[indiceriga, i++] = "Vrk,m";
					testom[indiceriga, i++] = "Vrk,c";
					testom[indiceriga, i++] = "gRd";
					testom[indiceriga, i++] = "gRd,min";
					testom[indiceriga, i++] = "csic";
					testom[indiceriga, i++] = "status";
					

					tabstr = "";
					i = 0;
					indiceriga++;
					testom[indiceriga, i++] = "tipo";
					testom[indiceriga, i++] = "conn.";
					testom[indiceriga, i++] = "[kN]";
					testom[indiceriga, i++] = "";
					testom[indiceriga, i++] = "[kN/m]";
					testom[indiceriga, i++] = "[kN/m]";
					testom[indiceriga, i++] = "";
					testom[indiceriga, i++] = "";
					testom[indiceriga, i++] = "";
					testom[indiceriga, i++] = "ver.";

					// Same filter as the counting loop, so the rows fill the matrix exactly.
					foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
					{
						if (par != null)
							if ( par.XLam.connscorr_cordolo_parete.csic >= 0.0
                                    && par.cordolo_solaio.esiste != 0
									&& par.num_archivio_std > 0)
							{
								indiceriga++;
								i = 0;
								testom[indiceriga, i++] = par.numero.ToString();
								// The type label uses num_archivio_std, which has the same "C<n>"
								// form as the legend entries.
								testom[indiceriga, i++] = "C" + par.num_archivio_std.ToString();

								tabstr = Math.Round(par.connettore_cordolo_parete.FvRk / 1000.0, 2).ToString();
								testom[indiceriga, i++] = tabstr;

								// Connectors per metre from the spacing in millimetres. A spacing
								// of 200 gives 5.00. A zero spacing would give Infinity, so it is
								// forced to 0.
								a1 = 1000.0 / par.connettore_cordolo_parete.dist_a1;
								if( par.connettore_cordolo_parete.dist_a1 == 0.0)
									a1 = 0.0;
								testom[indiceriga, i++] =  Math.Round( a1, 2).ToString();

								// Shear capacity per metre in kN. For example, 5 connectors/m ×
								// 4000 / 1000 = 20.
								double vrk_m = a1 * par.connettore_cordolo_parete.FvRk / 1000.0;
								testom[indiceriga, i++] = Math.Round( vrk_m, 2).ToString();


								// The wall's shear resistance is divided by the length returned by
								// b_top() to get a per-metre value.
								double vrk_par = par.Vrk_parete / par.b_top();
								testom[indiceriga, i++] = Math.Round( vrk_par, 2).ToString();

								double csic;
								{

									double gRd, gRd_min;
									// A zero wall resistance would make the ratio infinite or NaN,
									// so 999 is printed instead.
									gRd = vrk_m / vrk_par;
                                    if (vrk_par == 0.0)
                                        gRd = 999.0;

									// The minimum overstrength is 1.0 unless the seismic gRd
									// factor applies, using the same condition as the intro text.
									gRd_min = 1.0;
									if( Progetto.ParametriCalcolo.verifica_GR_gRd > 0.0 && Progetto.ParametriCalcolo.calcolo_sismico == 1)
										gRd_min = Progetto.ParametriCalcolo.verifica_GR_gRd;
									testom[indiceriga, i++] = Math.Round(gRd,2).ToString();
									testom[indiceriga, i++] = Math.Round(gRd_min, 2).ToString();

									csic = gRd / gRd_min;
                                    // The printed csic, and the status derived from it, is the
                                    // wall's stored connection csic. It replaces the gRd / gRd,min
                                    // ratio assigned on the line before.
                                    csic = par.XLam.connscorr_cordolo_parete.csic;
                                    // Zero or negative values print as 999.
                                    if (csic <= 0.0) csic = 999.0;
                                    csic = Math.Round(csic, 2);
                                    // Values of 10 or more are shown without decimals. For
                                    // example, 12.347 rounds to 12.35 and then to 12.
                                    if (csic >= 10.0)
                                        csic = Math.Round(csic, 0);
                                    testom[indiceriga, i++] = csic.ToString();

                                }







								// The status is "NoVer" only when the printed csic is below 1.
								stato = "OK";
								if( csic < 1.0)
									stato = "NoVer";

								testom[indiceriga, i++] = stato;

							}
					}
					tabstr = " VERIFICA";
					if( struttura_platformframe.status_verifica_connessioni_cordolosolaio_travetelaio < 1.0)
						tabstr = "Non verifica";
					tabstr += " : c,sic,min = " + Math.Round( struttura_platformframe.status_verifica_connessioni_cordolosolaio_travetelaio,2).ToString();

                    // The overall verdict and the minimum safety coefficient of the structure are
                    // appended to the title cell before the table is built.
                    testom[0, 0] += "  -  " + tabstr;
                    stampa_xml_crea_tabella(ref ownerDoc, ref Tabella, righecorpo, testom.GetLength(1), str_nometabella, cols, "c", border, str_nometabella, "", testom);
                    {


                        // Same layout as the shear table: a merged bold title, a bold header row,
                        // and bold first, second and last unit cells.
                        nodotag = Tabella.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)nodotag).SetAttribute("merge", colonne.ToString() + "|1");
                        ((XmlElement)nodotag).SetAttribute("style", "bold");

                        for (i = 0; i < colonne; i++)
                        {
                            nodotag = Tabella.ChildNodes[1].ChildNodes[i];
                            ((XmlElement)nodotag).SetAttribute("style", "bold");
                        }

                        nodotag = Tabella.ChildNodes[2].ChildNodes[0];
                        ((XmlElement)nodotag).SetAttribute("style", "bold");
                        nodotag = Tabella.ChildNodes[2].ChildNodes[1];
                        ((XmlElement)nodotag).SetAttribute("style", "bold");
                        nodotag = Tabella.ChildNodes[2].ChildNodes[colonne - 1];
                        ((XmlElement)nodotag).SetAttribute("style", "bold");

                        tabstr = "";
					}
				}






				return true;

			} catch( Exception err) {
                System.Windows.Forms.MessageBox.Show("Errore in fase di stampa delle verifiche connessioni cordolo-trave di telaio:" + "\n\n" + err.Message);
			}
			return false;
		}



        /// <summary>
        /// Adds an H1 node with empty text followed by an empty text node, and returns true.
        /// </summary>
        public static bool stampa_xml_relazione_struttura_modello(ref clStruttura_platform_frame struttura_platformframe, bool blegenda, ref clProgetto Progetto,
                ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            try
            {
                XmlDocument ownerDoc = xStampa.OwnerDocument;

                string testo = "";
                if (voci == "aaaaa")
                {
                    testo = "";
                }

                System.Xml.XmlNode nodotag;
                nodotag = stampa_xml_addText(testo, ref xStampa, "", "H1", 0, "", "l", border);
                ((XmlElement)nodotag).SetAttribute("insertafter", "");


                nodotag = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);


                return true;

            }
            catch (Exception err)
            {
                // Exceptions are reported and the method returns false.
                System.Windows.Forms.MessageBox.Show("Errore in fase di stampa dell'archivio solai:" + "\n\n" + err.Message);
            }
            return false;
        }








        /// <summary>
        /// Prints the load-condition table: number, description, duration, category and the three
        /// combination coefficients for each condition.
        /// </summary>
        public static bool stampa_xml_condizioni_carico(List<clCondizioneCarico> Condizioni_Carico, 
                bool blegenda, bool bsle, ref clProgetto Progetto, 
                ref XmlNode xStampa, string align, string border, string styleH1, string num_parag)
        {
            try
            {
                System.Xml.XmlDocument ownerDoc = xStampa.OwnerDocument;

                string testo = "";
                testo = "CONDIZIONI DI CARICO";


                System.Xml.XmlNode nodotag;
                nodotag = stampa_xml_addText(testo, ref xStampa, "", "H1", 0, "", "l", border, "");
                ((System.Xml.XmlElement)nodotag).SetAttribute("insertafter", "");
                nodotag = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border, "");

                int i, j;
                string str,  nome;
                string[,] testom;
                int indiceriga, colonne, righecorpo;
                string cols;


                // A null list throws here and the outer catch returns false.
                int ncondizioni = Condizioni_Carico.Count;
                // Failures while building the table are reported by the inner catch and do not
                // change the return value.
                try
                {

                    testo = "Con riferimento alla Tab. 2.5.I - NTC 2018 si riportano di seguito le condizioni di carico considerate nel progetto.\n";

                    nodotag = stampa_xml_addText(testo, ref xStampa, "", "p", 0, "", "l", border, "");
                    ((XmlElement)nodotag).SetAttribute("insertafter", "");
                    xStampa.AppendChild(nodotag);


                    string str_nometabella;
                    {
                        nome = "tabella_condizioni_1";
                        str_nometabella = nome;


                        XmlNode Tabella1 = xStampa.SelectSingleNode("tabella[@nome='" + str_nometabella + "']");
                        if (Tabella1 == null)
                        {
                            Tabella1 = ownerDoc.CreateElement("tabella");
                            xStampa.AppendChild(Tabella1);
                        }


                        ((XmlElement)Tabella1).SetAttribute("align", align);
                        ((XmlElement)Tabella1).SetAttribute("border", border);
                        ((XmlElement)Tabella1).SetAttribute("nome", str_nometabella);


                        colonne = 7;
                        cols = "40|140|70|70|40|40|40";
                        ((XmlElement)Tabella1).SetAttribute("colsw", cols);

                        // The title and header rows plus one row per condition; this table has no
                        // units row.
                        righecorpo = 2 + ncondizioni;

                        testom = new string[righecorpo, colonne];

                        indiceriga = 0;
                        j = 0;
                        testom[0, 0] = "CONDIZIONI DI CARICO";



                        indiceriga = 1;
                        j = 0;
                        testom[indiceriga, j++] = "num.";
                        testom[indiceriga, j++] = "descrizione";
                        testom[indiceriga, j++] = "durata";
                        testom[indiceriga, j++] = "categoria";
                        testom[indiceriga, j++] = "Ψ0";
                        testom[indiceriga, j++] = "Ψ1";
                        testom[indiceriga, j++] = "Ψ2";
                        foreach (clCondizioneCarico cc in Condizioni_Carico)
                        {

                            indiceriga++;
                            j = 0;

                            // calcola_psi is called before psi0, psi1 and psi2 are read, so the
                            // values printed come after that call.
                            cc.calcola_psi("", -1);


                            testom[indiceriga, j++] = cc.numero.ToString();
                            testom[indiceriga, j++] = cc.descrizione;
                            // The duration code cc.carico.durata indexes the label array
                            // Arr_durate_carico.
                            testom[indiceriga, j++] = cc.carico.Arr_durate_carico[cc.carico.durata];
                            str = cc.carico.Arr_categoria[cc.ncat];
                            // For categories 2 to 9, a sub-label is appended with an offset of 2.
                            // For example, ncat 3 gives Arr_categoria[3] + "-" + ArrCat1str[1].
                            if (cc.ncat > 1 && cc.ncat < 10)
                                str = str + "-" + cc.carico.ArrCat1str[cc.ncat - 2];
                            // Seismic conditions show "sisma" whatever their category.
                            if (cc.tipo == (int)TIPOLOGIACARICO_SISMA.SISMA)
                                str = "sisma";
                            testom[indiceriga, j++] = str;
							// Each coefficient is printed with one decimal, so 0.75 is shown
							// rounded to one digit.
							testom[indiceriga, j++] = cc.psi0.ToString("0.0");
							testom[indiceriga, j++] = cc.psi1.ToString("0.0");
							testom[indiceriga, j++] = cc.psi2.ToString("0.0");

                        }



                        // The title is merged and centred, the headers are bold and centred, and
                        // every description cell (column 1) in the data rows is left-aligned and
                        // bold.
                        stampa_xml_crea_tabella(ref ownerDoc, ref Tabella1, righecorpo, testom.GetLength(1), str_nometabella, cols, "c", border, str_nometabella, "", testom);
                        {

                            nodotag = Tabella1.ChildNodes[0].ChildNodes[0];
                            ((XmlElement)nodotag).SetAttribute("merge", colonne.ToString() + "|1");
                            ((XmlElement)nodotag).SetAttribute("style", "bold");
                            ((XmlElement)nodotag).SetAttribute("align", "c");

                            for (i = 0; i < colonne; i++)
                            {
                                nodotag = Tabella1.ChildNodes[1].ChildNodes[i];
                                ((XmlElement)nodotag).SetAttribute("align", "c");
                                ((XmlElement)nodotag).SetAttribute("style", "bold");
                            }
                            for (i = 2; i < righecorpo; i++)
                            {
                                nodotag = Tabella1.ChildNodes[i].ChildNodes[1];
                                ((XmlElement)nodotag).SetAttribute("align", "l");
                                ((XmlElement)nodotag).SetAttribute("style", "bold");
                            }

                        }
                    }


                    /**********************************************************/
                    testo = "";

                    nodotag = stampa_xml_addText(testo, ref xStampa, "", "p", 0, "", "l", border, "");
                    ((XmlElement)nodotag).SetAttribute("insertafter", "");



                }
                catch (Exception err)
                {
                    // The error is shown and execution continues to the closing nodes.
                    System.Windows.Forms.MessageBox.Show("Errore in fase di stampa delle condizioni e combinazioni di calcolo:" + "\n\n" + err.Message);
                }



                // On success testo is empty here, so this heading is blank. The method returns
                // true even when the inner block failed.
                nodotag = stampa_xml_addText(testo, ref xStampa, "", "H1", 0, "", "l", border);
                ((XmlElement)nodotag).SetAttribute("insertafter", "");
                nodotag = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);


                return true;

            }
            catch (Exception err)
            {
                // Only errors outside the inner block, such as a null list, reach here and return
                // false.
                System.Windows.Forms.MessageBox.Show("Errore in fase di stampa dell'archivio solai:" + "\n\n" + err.Message);
            }
            return false;
        }

    }
}
