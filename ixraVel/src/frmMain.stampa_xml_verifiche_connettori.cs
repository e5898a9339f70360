/*
 * Builds the XML tables of the connection report: connector ductility and stiffness,
 * connector-to-timber spacing checks, and steel-timber connection checks. Each method creates a
 * "tabella" element under a parent node (unione.xStampa by default) and fills a string matrix.
 * Labels go in columns 0 and 1; values go in one column per printed connector, or one row per
 * check. The matrix and a column-width list are passed to stampa_xml_crea_tabella, and the row and
 * cell nodes it builds are then restyled, so styling must come after that call. Values come from
 * the connector objects and from nodes under unione.xData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fills the ductility and stiffness table for connectors flagged both existing and
		/// printable, appends it to XParent and returns the table node. Values other than diameter
		/// and numbering come from the matching verifica_duttilita_connettore node in unione.xData.
		/// </summary>
		private System.Xml.XmlNode stampa_xml_connettori_duttilita(ref clUnione unione, ref List<clConnettore> connettoriX, ref System.Xml.XmlNode XParent, bool b_numerazione)
		{
			// Only connectors with esiste == 1 and stampa == 1 get a column; the caller's list is
			// left unchanged.
			List<clConnettore> connettori = new List<clConnettore>();
			foreach (clConnettore cn in connettoriX) {
				if (cn.esiste == 1 && cn.stampa == 1) {
					connettori.Add(cn);
				}
			}
			
			string s_btm_connnettore = "";
			
				int j_row;
				// The 8 rows are the title plus seven quantity rows; numbering adds a number row
				// and a description row, for 10.
				int n_rows = 8;
				if (b_numerazione) {
					n_rows += 2;
				}
				
				int n_cols = 0;
				
				string strBorders = StampaSetting_Gen.tabella_borders;
				string strAlign = "l";
				
				string strStili = "";
				
				// XParent is passed by ref, so when it is null the caller's variable is also set
				// to unione.xStampa.
				if (XParent == null) {
					XParent = unione.xStampa;
				}
				
				System.Xml.XmlNode XTable;
				// The table is attached before it is filled; stampa_xml_crea_tabella later adds
				// its rows to this same element.
				XTable = unione.XmlDoc.CreateElement("tabella");
				XParent.AppendChild(XTable);
				((System.Xml.XmlElement)XTable).SetAttribute("align", strAlign);
				((System.Xml.XmlElement)XTable).SetAttribute("border", strBorders);
				
				// Column 0 holds the labels, column 1 the symbols, and each connector takes one
				// more column.
				n_cols = connettori.Count + 2;
				
				// The label column shrinks by 50 for each connector beyond two, with a floor of
				// 150: 4 connectors give 300 - 2*50 = 200, and 6 connectors give 100, which is
				// raised to 150.
				int allargaColonna0 = 300 - (System.Math.Max(0, connettori.Count - 2)) * 50;
				allargaColonna0 = System.Math.Max(allargaColonna0, 150);
				
				strStili = allargaColonna0.ToString() + "|55";
				
				// Connector columns are 70 wide, 60 with more than four connectors and 50 with
				// more than five. The variable is reused later as a scratch string for cell text.
				s_btm_connnettore = "|70";
				if (connettori.Count > 4) {
					s_btm_connnettore = "|60";
				}
				if (connettori.Count > 5) {
					s_btm_connnettore = "|50";
				}
				
				for (int i = 0; i <= connettori.Count - 1; i++) {
					strStili += s_btm_connnettore;
				}
				
				((System.Xml.XmlElement)XTable).SetAttribute("colsw", strStili);
				
				// Cells that are never assigned stay null, for example when a connector has no
				// verifica_duttilita_connettore node.
				string[,] matrix = new string[n_rows, n_cols];
				
				j_row = 0;
				
				
				
				// Row labels are written in the same order as the values in each connector column,
				// so adding a row means adding it in all three places and raising n_rows.
				matrix[j_row++, 0] = "duttilità e rigidezza connessione";
				if (b_numerazione) {
					matrix[j_row++, 0] = "numero connettore";
					matrix[j_row++, 0] = "descrizione";
				}
				matrix[j_row++, 0] = "verif. diametro connettore";
				matrix[j_row++, 0] = "spess. membrat. legno [mm]";
				matrix[j_row++, 0] = "rapporto tm/db";
				matrix[j_row++, 0] = "modalità di crisi (Johansen) - liv. duttil.";
				matrix[j_row++, 0] = "livello di duttilità";
				matrix[j_row++, 0] = "modulo di scorrim. connettore [N/mm]";
				matrix[j_row++, 0] = "rigidezza rotazionale [kNm]\n (per singola superficie di taglio)";
				
				
				int c = 1;
				// Column 1 restarts at row 1 so that its symbols line up with the labels; with
				// numbering, the two numbering rows get empty strings.
				j_row = 1;
				if (b_numerazione) {
					matrix[j_row++, c] = "";
					matrix[j_row++, c] = "";
				}
				matrix[j_row++, c] = "db<12mm";
				matrix[j_row++, c] = "tm";
				matrix[j_row++, c] = ">10; >8";
				matrix[j_row++, c] = "";
				matrix[j_row++, c] = "";
				matrix[j_row++, c] = "Kser";
				matrix[j_row++, c] = "Krot,SLE \nKrot,SLU";
				
				// Column c holds connector c - 2, so column 2 shows the first filtered connector.
				for (c = 2; c <= connettori.Count + 1; c++) {
					clConnettore connessione = connettori[c - 2];
					if (connessione != null) {
						j_row = 1;
						
						System.Xml.XmlNode xrootX;
						// The node is looked up by its numero attribute equal to the connector's
						// numero. If it is missing, only the numbering rows and the diameter are
						// filled.
						xrootX = unione.xData.SelectSingleNode("verifica_duttilita_connettore[@numero=\"" + connessione.numero.ToString() + "\"]");
						if (b_numerazione) {
							matrix[j_row++, c] = connessione.numero.ToString();
							matrix[j_row++, c] = connessione.descrizione;
						}
						
						matrix[j_row++, c] = connessione.d.ToString();
						
						s_btm_connnettore = "";
						if (xrootX != null) {
							// Each attribute that is missing leaves an empty string in its cell,
							// so the rows below keep their positions.
							if (xrootX.Attributes.GetNamedItem("duttilita_t_membr") != null) {
								s_btm_connnettore = xrootX.Attributes.GetNamedItem("duttilita_t_membr").Value;
							}
							matrix[j_row++, c] = s_btm_connnettore;
							s_btm_connnettore = "";
							if (xrootX.Attributes.GetNamedItem("duttilita_tm_db") != null) {
								s_btm_connnettore = xrootX.Attributes.GetNamedItem("duttilita_tm_db").Value;
							}
							matrix[j_row++, c] = s_btm_connnettore;
							
							s_btm_connnettore = "";
							if (xrootX.Attributes.GetNamedItem("duttilita_Joh_modo_collasso") != null) {
								s_btm_connnettore = xrootX.Attributes.GetNamedItem("duttilita_Joh_modo_collasso").Value;
							}
							matrix[j_row++, c] = s_btm_connnettore;
							s_btm_connnettore = "";
							if (xrootX.Attributes.GetNamedItem("duttilita_status") != null) {
								s_btm_connnettore = xrootX.Attributes.GetNamedItem("duttilita_status").Value;
							}
							// The ductility row comes from the connector's duttilita field, not
							// from the XML: 2 gives DUTT, 1 gives D.RID, 0 gives NO DISS., and any
							// other value gives "-".
							s_btm_connnettore = "-";
							if (connessione.duttilita == 2) {
								s_btm_connnettore = "DUTT";
							}
							if (connessione.duttilita == 1) {
								s_btm_connnettore = "D.RID";
							}
							if (connessione.duttilita == 0) {
								s_btm_connnettore = "NO DISS.";
							}
							
							matrix[j_row++, c] = s_btm_connnettore;
							s_btm_connnettore = "";
							if (xrootX.Attributes.GetNamedItem("kser") != null) {
								s_btm_connnettore = xrootX.Attributes.GetNamedItem("kser").Value;
							}
							matrix[j_row++, c] = s_btm_connnettore;
							s_btm_connnettore = "";
							// The stiffness cell holds krot and, when krot_slu exists, a second
							// line with it, matching the two-line label in column 1.
							if (xrootX.Attributes.GetNamedItem("krot") != null) {
								s_btm_connnettore = xrootX.Attributes.GetNamedItem("krot").Value;
							}
							if (xrootX.Attributes.GetNamedItem("krot_slu") != null) {
								s_btm_connnettore = s_btm_connnettore + "\n" + xrootX.Attributes.GetNamedItem("krot_slu").Value;
							}
							matrix[j_row++, c] = s_btm_connnettore;
						}
					}
				}
				
				// Keeps every labelled row, so the row count passed to the table builder does
				// not depend on how many rows the last connector filled.
				n_rows = System.Math.Max(n_rows, j_row);
				
				// The builder receives the matrix and widths. The lines below assume it creates
				// one child per row under XTable and one child per cell under each row.
				stampa_xml_crea_tabella(ref unione.XmlDoc, ref XTable, n_rows, n_cols, "tabella_connettori_duttilita", strStili, strAlign, strBorders, "dati connettori", "", matrix);
				
				System.Xml.XmlNode XSubNodeCaption;
				// The title cell in row 0 is merged across all columns and set bold.
				XSubNodeCaption = XTable.ChildNodes[0].ChildNodes[0];
				((System.Xml.XmlElement)XSubNodeCaption).SetAttribute("merge", n_cols.ToString() + "|1");
				((System.Xml.XmlElement)XSubNodeCaption).SetAttribute("style", "bold");
				
				// Connector columns (2 onward) are centred. On the last row, the last column's
				// cell is set bold. With no printable connectors the inner loop does not run.
				for (j_row = 1; j_row <= n_rows - 1; j_row++) {
					for (c = 2; c <= n_cols - 1; c++) {
						((System.Xml.XmlElement)XTable.ChildNodes[j_row].ChildNodes[c]).SetAttribute("align", "c");
						if (c > 1 && j_row == n_rows - 1) {
							((System.Xml.XmlElement)XTable.ChildNodes[j_row].ChildNodes[n_cols - 1]).SetAttribute("font", "bold");
						}
					}
				}
				
				return XTable;
		}
		
		/// <summary>
		/// Fills the table of spacings and minimum distances between connectors and timber, appends
		/// it to XParent and returns it. Returns null, without creating any node, when no connector
		/// qualifies, so callers must handle null.
		/// </summary>
		private System.Xml.XmlNode stampa_xml_tab_verifica_distanze_legno(ref clUnione unione, ref List<clConnettore> connettoriX, ref System.Xml.XmlNode XParent, bool b_numerazione)
		{
			List<clConnettore> connettori = new List<clConnettore>();
			foreach (clConnettore cn in connettoriX) {
				// Connectors with a negative dist_status are left out, in addition to the
				// existence and print filters.
				if (cn.esiste == 1 && cn.stampa == 1 && cn.dist_status >= 0) {
					connettori.Add(cn);
				}
			}
			
			if (connettori.Count == 0) {
				return null;
			}
			
			string strTmp = "";
			
				int j_row;
				// Eleven rows is an upper bound for sizing the matrix. The row count actually
				// passed to the builder is recomputed from the rows filled.
				int n_rows = 11;
				double v_tmp;
				int n_cols = 0;
				
				string strBorders = StampaSetting_Gen.tabella_borders;
				string strAlign = "l";
				
				string strStili = "";
				
				if (b_numerazione) {
					n_rows += 2;
				}
				
				if (XParent == null) {
					XParent = unione.xStampa;
				}
				
				System.Xml.XmlNode XTable;
				XTable = unione.XmlDoc.CreateElement("tabella");
				XParent.AppendChild(XTable);
				((System.Xml.XmlElement)XTable).SetAttribute("align", strAlign);
				((System.Xml.XmlElement)XTable).SetAttribute("border", strBorders);
				
				n_cols = connettori.Count + 2;
				
				bool viti_lato_punta = false;
				bool viti_caricate_assialmente = false;
				// These flags add the screw penetration row when any connector is of type 2, and
				// the minimum timber thickness row when any type-2 connector has
				// vite_caricata_assialmente == 1.
				foreach (clConnettore conn in connettori) {
					if (conn.stampa == 1 && conn.tipo == 2) {
						viti_lato_punta = true;
					}
					if (conn.stampa == 1 && conn.tipo == 2 && conn.vite_caricata_assialmente == 1) {
						viti_caricate_assialmente = true;
					}
				}
				
				if (viti_lato_punta) {
					n_rows++;
				}
				if (viti_caricate_assialmente) {
					n_rows++;
				}
				
				// Widths start as 250 and 100, plus 80 per connector; for 3, 4 and more than 4
				// connectors a fixed five-entry list is used instead.
				strStili = "250|100";
				
				for (int i = 0; i <= connettori.Count - 1; i++) {
					strStili += "|80";
				}
				
				if (connettori.Count == 3) {
					strStili = "240|90|60|60|60";
				}
				if (connettori.Count == 4) {
					strStili = "200|70|50|50|50";
				}
				if (connettori.Count > 4) {
					strStili = "180|70|50|50|50";
				}
				
				((System.Xml.XmlElement)XTable).SetAttribute("colsw", strStili);
				
				string[,] matrix = new string[n_rows, n_cols];
				
				j_row = 0;
				
				
				
				// The rows run: title, optional numbering, plate reduction, the four distance
				// rows, optional screw rows, status, and a footnote explaining the "*" marker.
				matrix[j_row++, 0] = "VERIFICA SPAZIATURE E DISTANZE MINIME CONNETTORE-LEGNO [mm]";
				if (b_numerazione) {
					matrix[j_row++, 0] = "numero connettore";
					matrix[j_row++, 0] = "descrizione";
				}
				
				matrix[j_row++, 0] = "rid. interassi a1/a2 acciaio-legno";
				
				matrix[j_row++, 0] = "interasse connettori | min.";
				matrix[j_row++, 0] = "distanze tra file di connettori | min.";
				matrix[j_row++, 0] = "distanze dall’estremità della trave | min comp.|min tesa";
				matrix[j_row++, 0] = "distanze min. dal bordo della trave | min comp.|min teso";
				
				if (viti_lato_punta) {
					matrix[j_row++, 0] = "L penetr. vite lato punta";
				}
				if (viti_caricate_assialmente) {
					matrix[j_row++, 0] = "spessore t min. legno viti caricate assialmente. ";
				}
				
				matrix[j_row++, 0] = "status verifica";
				matrix[j_row++, 0] = "(*)disposizione ruotata : a1 ortogonale alle fibre ; a2 // fibre";
				
				int c = 1;
				j_row = 1;
				if (b_numerazione) {
					matrix[j_row++, c] = "";
					matrix[j_row++, c] = "";
				}
				matrix[j_row++, c] = "";
				
				// Column 1 lists the symbols as pipe-separated groups, in the same order as the
				// value and minimum groups in the connector cells.
				matrix[j_row++, c] = "a1|a1min";
				matrix[j_row++, c] = "a2|a2min";
				matrix[j_row++, c] = "a3|a3c,min|a3t,min";
				matrix[j_row++, c] = "a4|a4c,min|a4t,min";
				
				if (viti_lato_punta) {
					matrix[j_row++, c] = "Lpen|Lmin";
				}
				if (viti_caricate_assialmente) {
					matrix[j_row++, c] = "t|t,min";
				}
				
				clConnettore connessione;
				bool temp_status = true;
				for (c = 2; c <= connettori.Count + 1; c++) {
					connessione = connettori[c - 2];
					if (connessione != null) {
						j_row = 1;
						
						if (b_numerazione) {
							matrix[j_row++, c] = connessione.numero.ToString();
							matrix[j_row++, c] = connessione.descrizione;
						}
						
						// The reduction value is formatted with the format string returned by
						// clFunctionsGen.string_format_decimale(1); all other distances are
						// rounded to whole numbers.
						strTmp = (connessione.dist_vite_piastra_rid).ToString(clFunctionsGen.string_format_decimale(1));
						matrix[j_row++, c] = strTmp;
						
						// When foratura_circolare_opt > 1, the a1 and a2 rows show the same pair:
						// the smaller of the drilling pattern's a1_min and a2_min, then the
						// smaller of the connector's own minima.
						if (connessione.foratura.foratura_circolare_opt > 1) {
							double a_min_max, a_min_min;
							a_min_max = Math.Min(connessione.foratura.Foratura_circolare.a1_min, connessione.foratura.Foratura_circolare.a2_min);
							a_min_min = Math.Min(connessione.dist_min_a1, connessione.dist_min_a2);
							
							strTmp = (Math.Round(a_min_min, 0)).ToString();
							// dist_opt_ver values 1 and 2 hide the a1/a2 minimum as "-".
							if (connessione.dist_opt_ver == 1 || connessione.dist_opt_ver == 2) {
								strTmp = "-";
							}
							matrix[j_row++, c] = (Math.Round(a_min_max, 0)).ToString() + "|" + strTmp;
							matrix[j_row++, c] = (Math.Round(a_min_max, 0)).ToString() + "|" + strTmp;
						} else {
							strTmp = (Math.Round(connessione.dist_a1, 0)).ToString() + "|" + (Math.Round(connessione.dist_min_a1, 0)).ToString();
							// With dist_a1_a2_rot == 1, a1 is compared with the a2 minimum and a2
							// with the a1 minimum, each marked "*" to point to the footnote row.
							if (connessione.dist_a1_a2_rot == 1) {
								strTmp = (Math.Round(connessione.dist_a1, 0)).ToString() + "|" + (Math.Round(connessione.dist_min_a2, 0)).ToString() + "*";
								if (connessione.foratura.sfalsamento_file != 0 && connessione.foratura.numero_file_long > 1)
								{
									// With staggered rows and more than one longitudinal row, the
									// shown a1 minimum doubles: a dist_min_a2 of 20.4 gives
									// Math.Round(40.8) = 41.
									strTmp = (Math.Round(connessione.dist_a1, 0)).ToString() + "|" + (Math.Round(2.0 * connessione.dist_min_a2, 0)).ToString() + "*";
								}
							}
							if (connessione.dist_opt_ver == 1 || connessione.dist_opt_ver == 2) {
								strTmp = (Math.Round(connessione.dist_a1, 0)).ToString() + "| - ";
							}
							matrix[j_row++, c] = strTmp;
							strTmp = (Math.Round(connessione.dist_a2, 0)).ToString() + "|" + (Math.Round(connessione.dist_min_a2, 0)).ToString();
							if (connessione.dist_a1_a2_rot == 1) {
								strTmp = (Math.Round(connessione.dist_a2, 0)).ToString() + "|" + (Math.Round(connessione.dist_min_a1, 0)).ToString() + "*";
							}
							if (connessione.dist_opt_ver == 1 || connessione.dist_opt_ver == 2) {
								strTmp = (Math.Round(connessione.dist_a2, 0)).ToString() + "| - ";
							}
							matrix[j_row++, c] = strTmp;
						}
						
						// The end-distance cell shows a3, then its compressed minimum, then its
						// tensioned minimum; dist_min_a3_opt == 1 replaces only the tensioned
						// minimum with "-".
						strTmp = (Math.Round(connessione.dist_min_a3t, 0)).ToString();
						if (connessione.dist_min_a3_opt == 1) {
							strTmp = "-";
						}
						strTmp = (Math.Round(connessione.dist_a3, 0)).ToString() + "|" + (Math.Round(connessione.dist_min_a3c, 0)).ToString() + "|" + strTmp;
						// Any dist_opt_ver above 1 hides both a3 minima, while a4 minima are
						// hidden only for dist_opt_ver == 2.
						if (connessione.dist_opt_ver > 1) {
							strTmp = (Math.Round(connessione.dist_a3, 0)).ToString() + "| - | -";
						}
						matrix[j_row++, c] = strTmp;
						
						strTmp = (Math.Round(connessione.dist_min_a4t, 0)).ToString();
						if (connessione.dist_min_a4_opt == 1) {
							strTmp = "-";
						}
						strTmp = (Math.Round(connessione.dist_a4, 0)).ToString() + "|" + (Math.Round(connessione.dist_min_a4c, 0)).ToString() + "|" + strTmp;
						if (connessione.dist_opt_ver == 2) {
							strTmp = (Math.Round(connessione.dist_a4, 0)).ToString() + "| - | -";
						}
						matrix[j_row++, c] = strTmp;
						
						if (viti_lato_punta) {
							strTmp = "";
							if (connessione.tipo == 2) {
								strTmp = (Math.Round(connessione.L_penetrazione_gambo_liscio_viti_latopunta, 0)).ToString();
								strTmp += "|";
								// The minimum lateral penetration is 4·d, or 6·d for an axially
								// loaded screw: d = 6 gives 24 or 36. Non-screw connectors leave
								// the cell empty.
								v_tmp = (4 + 2 * connessione.vite_caricata_assialmente) * connessione.d;
								strTmp += (Math.Round(v_tmp, 0)).ToString();
							}
							matrix[j_row++, c] = strTmp;
						}
						if (viti_caricate_assialmente) {
							strTmp = "";
							if (connessione.tipo == 2 && connessione.vite_caricata_assialmente == 1) {
								strTmp = (Math.Round(connessione.Lnetta, 0)).ToString();
								strTmp += "|";
								// The minimum timber thickness for axially loaded screws is 10·d,
								// so d = 8 gives 80, next to the connector's Lnetta.
								v_tmp = 10 * connessione.d;
								strTmp += (Math.Round(v_tmp, 0)).ToString();
							}
							matrix[j_row++, c] = strTmp;
						}
						
						// The status is recomputed here. a1/a2 are checked when dist_opt_ver is 0
						// or 3; a3 when it is 0 or 1; a4 unless it is 2. a3 and a4 are compared
						// with the smaller of their two minima.
						temp_status = true;
						if (connessione.dist_opt_ver == 0 || connessione.dist_opt_ver == 3) {
							if (connessione.dist_a1 < connessione.dist_min_a1) {
								temp_status = false;
							}
							if (connessione.dist_a2 < connessione.dist_min_a2) {
								temp_status = false;
							}
						}
						if (connessione.dist_opt_ver == 0 || connessione.dist_opt_ver == 1) {
							if (connessione.dist_a3 < Math.Min(connessione.dist_min_a3c, connessione.dist_min_a3t)) {
								temp_status = false;
							}
						}
						if (connessione.dist_opt_ver != 2) {
							if (connessione.dist_a4 < Math.Min(connessione.dist_min_a4c, connessione.dist_min_a4t)) {
								temp_status = false;
							}
						}
						// A stored dist_status of 0 always gives "No Ver."; 1 always gives "OK";
						// other values depend on the recomputed checks.
						if (connessione.dist_status == 0) {
							temp_status = false;
						}
						
						strTmp = "No Ver.";
						if (connessione.dist_status == 1 || temp_status) {
							strTmp = "OK";
						}
						matrix[j_row++, c] = strTmp;
					}
				}
				
				// j_row now points at the row after status, which is the footnote row. Adding one
				// includes it: with no numbering and no screw rows, the status is row 6, the
				// footnote row 7, and n_rows is 8.
				n_rows = j_row + 1;
				
				stampa_xml_crea_tabella(ref unione.XmlDoc, ref XTable, n_rows, n_cols, "tabella_verifica_distanze_legno", strStili, strAlign, strBorders, "dati connettori", "", matrix);
				
				System.Xml.XmlNode XSubNodeCaption = XTable.ChildNodes[0].ChildNodes[0];
				((System.Xml.XmlElement)XSubNodeCaption).SetAttribute("merge", n_cols.ToString() + "|1");
				((System.Xml.XmlElement)XSubNodeCaption).SetAttribute("style", "bold");
				
				// The footnote row, whose index is still j_row, is merged across all columns and
				// set in italics.
				XSubNodeCaption = XTable.ChildNodes[j_row].ChildNodes[0];
				((System.Xml.XmlElement)XSubNodeCaption).SetAttribute("merge", n_cols.ToString() + "|1");
				((System.Xml.XmlElement)XSubNodeCaption).SetAttribute("style", "i");
				
				// Columns from 2 onward are centred, and those cells on the last row, the footnote
				// row, are also set bold.
				for (j_row = 1; j_row <= n_rows - 1; j_row++) {
					for (c = 2; c <= n_cols - 1; c++) {
						((System.Xml.XmlElement)XTable.ChildNodes[j_row].ChildNodes[c]).SetAttribute("align", "c");
						if (c > 1 && j_row == n_rows - 1) {
							((System.Xml.XmlElement)XTable.ChildNodes[j_row].ChildNodes[c]).SetAttribute("font", "bold");
						}
					}
				}
				
				return XTable;
		}

		/// <summary>
		/// Writes one table for each verifica_unione_acciaio_legno node in unione.xData, with one
		/// row for each of its verifica children. Nothing is returned; the tables are only appended
		/// to XParent.
		/// </summary>
		private void stampa_xml_tab_verifiche_acciaio_legno(ref clUnione unione, ref XmlNode XParent)
		{
			string strTmp = "";
			int i_blocco, i;
			int n_rows = 2;
			int n_cols = 2;
			int x;
			
			string strBorders = StampaSetting_Gen.tabella_borders;
			string strAlign = "l";
			
			string strStili = "";
			
			int n_col_saldatura = 0;
			
			// The default parent is assigned before the early return below, so the caller's ref
			// variable changes even when no table is written.
			if (XParent == null) {
				XParent = unione.xStampa;
			}
			
			System.Xml.XmlNodeList connessione_index = unione.xData.SelectNodes("verifica_unione_acciaio_legno");
			
			if (connessione_index.Count < 1) {
				return;
			}
			
			System.Xml.XmlNode XConnessione;
			System.Xml.XmlNode XTable;
			for (i_blocco = 0; i_blocco <= connessione_index.Count - 1; i_blocco++) {
				XConnessione = connessione_index[i_blocco];
				// Two rows hold the title and the column headers; each verifica child adds one
				// data row.
				n_rows = 2 + XConnessione.SelectNodes("verifica").Count;
				
				XTable = unione.XmlDoc.CreateElement("tabella");
				XParent.AppendChild(XTable);
				((System.Xml.XmlElement)XTable).SetAttribute("align", strAlign);
				((System.Xml.XmlElement)XTable).SetAttribute("border", strBorders);
				
				n_col_saldatura = 0;
				// Two weld stress columns are added only when the block's verifica_saldatura
				// attribute is exactly "1".
				if (XConnessione.Attributes.GetNamedItem("verifica_saldatura") != null && XConnessione.Attributes.GetNamedItem("verifica_saldatura").Value == "1") {
					n_col_saldatura = 2;
				}
				
				n_cols = 11 + n_col_saldatura;
				
				strStili = "30|30|30";
				// Three 30-wide columns, a 30 and a 50 column are reserved, and the remaining
				// printable width is split by integer division among the six resistance columns
				// and any weld columns. A usable width of 700 gives 530 / 6 = 88, or 530 / 8 = 66
				// with welds.
				int saldatura_col_w = (StampaSetting_Gen.page_W - StampaSetting_Gen.Margini_L - StampaSetting_Gen.Margini_R - 30 - 30 - 30 - 30 - 50) / (6 + n_col_saldatura);
				for (i = 0; i <= 5; i++) {
					strStili += "|" + saldatura_col_w.ToString();
				}
				strStili += "|30";
				for (i = 1; i <= n_col_saldatura; i++) {
					strStili += "|" + saldatura_col_w.ToString();
				}
				strStili += "|50";
				
				((System.Xml.XmlElement)XTable).SetAttribute("colsw", strStili);
				
				string[,] matrix = new string[n_rows, n_cols];
				
				// The titolo attribute replaces the default title, and a blocco attribute is
				// appended after " : ".
				strTmp = "Verifica connessione acciaio-legno";
				
				if (XConnessione.Attributes.GetNamedItem("titolo") != null) {
					strTmp = XConnessione.Attributes.GetNamedItem("titolo").Value;
				}
				
				matrix[0, 0] = strTmp;
				
				if (XConnessione.Attributes.GetNamedItem("blocco") != null) {
					matrix[0, 0] = matrix[0, 0] + " : " + XConnessione.Attributes.GetNamedItem("blocco").Value;
				}
				
				x = 0;
				i = 1;
				
				// Header labels follow the same order as the attributes read for each data row,
				// with the weld pair placed before status.
				matrix[i, x++] = "comb. n.";
				matrix[i, x++] = "kmod";
				matrix[i, x++] = "gM";
				matrix[i, x++] = "Vsd,b,max\n[kN]";
				matrix[i, x++] = "Vrd,b,j\n[kN]";
				matrix[i, x++] = "Vrd,rif\n[kN]";
				matrix[i, x++] = "Vrd,b\n[kN]";
				matrix[i, x++] = "Nsd,max\n[kN]";
				matrix[i, x++] = "Nrd\n[kN]";
				matrix[i, x++] = "cVN";
				if (n_col_saldatura == 2) {
					matrix[i, x++] = "sig,w\n[N/mm2]";
					matrix[i, x++] = "fd,w\n[N/mm2]";
				}
				matrix[i, x++] = "status";
				
				System.Xml.XmlNode Xforatura;
				// The verifica children are listed again on each pass, and child i - 2 fills
				// matrix row i. Missing attributes give empty cells.
				for (i = 2; i <= XConnessione.SelectNodes("verifica").Count + 1; i++) {
					x = 0;
					Xforatura = XConnessione.SelectNodes("verifica")[i - 2];
					
					strTmp = "";
					if (Xforatura != null) {
						if (Xforatura.Attributes.GetNamedItem("comb_n") != null) {
							strTmp = Xforatura.Attributes.GetNamedItem("comb_n").Value;
						}
						matrix[i, x++] = strTmp;
						
						strTmp = "";
						if (Xforatura.Attributes.GetNamedItem("kmod") != null) {
							strTmp += Xforatura.Attributes.GetNamedItem("kmod").Value;
						}
						matrix[i, x++] = strTmp;
						
						strTmp = "";
						if (Xforatura.Attributes.GetNamedItem("gM") != null) {
							strTmp += Xforatura.Attributes.GetNamedItem("gM").Value;
						}
						matrix[i, x++] = strTmp;
						
						strTmp = "";
						if (Xforatura.Attributes.GetNamedItem("Vsdbmax") != null) {
							strTmp += Xforatura.Attributes.GetNamedItem("Vsdbmax").Value;
						}
						matrix[i, x++] = strTmp;
						
						strTmp = "";
						if (Xforatura.Attributes.GetNamedItem("Vrdbj") != null) {
							strTmp += Xforatura.Attributes.GetNamedItem("Vrdbj").Value;
						}
						matrix[i, x++] = strTmp;
						
						strTmp = "";
						if (Xforatura.Attributes.GetNamedItem("Vrdrif") != null) {
							strTmp += Xforatura.Attributes.GetNamedItem("Vrdrif").Value;
						}
						matrix[i, x++] = strTmp;
						
						strTmp = "";
						if (Xforatura.Attributes.GetNamedItem("Vrdbv") != null) {
							strTmp += Xforatura.Attributes.GetNamedItem("Vrdbv").Value;
						}
						matrix[i, x++] = strTmp;
						
						strTmp = "";
						if (Xforatura.Attributes.GetNamedItem("Nsdmax") != null) {
							strTmp += Xforatura.Attributes.GetNamedItem("Nsdmax").Value;
						}
						matrix[i, x++] = strTmp;
						
						strTmp = "";
						if (Xforatura.Attributes.GetNamedItem("Nrd") != null) {
							strTmp += Xforatura.Attributes.GetNamedItem("Nrd").Value;
						}
						matrix[i, x++] = strTmp;
						
						strTmp = "";
						if (Xforatura.Attributes.GetNamedItem("cVN") != null) {
							strTmp += Xforatura.Attributes.GetNamedItem("cVN").Value;
						}
						matrix[i, x++] = strTmp;
						
						if (n_col_saldatura == 2) {
							strTmp = "";
							if (Xforatura.Attributes.GetNamedItem("sigma_id_w") != null) {
								strTmp += Xforatura.Attributes.GetNamedItem("sigma_id_w").Value;
							}
							matrix[i, x++] = strTmp;
							
							strTmp = "";
							if (Xforatura.Attributes.GetNamedItem("ftd_w") != null) {
								strTmp += Xforatura.Attributes.GetNamedItem("ftd_w").Value;
							}
							matrix[i, x++] = strTmp;
						}
						
						strTmp = "";
						if (Xforatura.Attributes.GetNamedItem("status") != null) {
							strTmp += Xforatura.Attributes.GetNamedItem("status").Value;
						}
						// Any status starting with "non", in any letter case, is shown as "NON
						// VER."; other values are copied as they are.
						if (strTmp.ToLower().StartsWith("non")) {
							strTmp = "NON VER.";
						}
						matrix[i, x++] = strTmp;
					}
				}
				
				stampa_xml_crea_tabella(ref unione.XmlDoc, ref XTable, n_rows, n_cols, "verifiche_acciaio_legno", strStili, strAlign, strBorders, "dati connettori", "", matrix);
				
				
				System.Xml.XmlNode XSubNodeCaption;
				XSubNodeCaption = XTable.ChildNodes[0].ChildNodes[0];
				((System.Xml.XmlElement)XSubNodeCaption).SetAttribute("merge", n_cols.ToString() + "|1");
				((System.Xml.XmlElement)XSubNodeCaption).SetAttribute("style", "bold");
				((System.Xml.XmlElement)XSubNodeCaption).SetAttribute("align", "c");
				
				// Every column except the first is centred below the title, and the status cell of
				// each data row is set bold; the header row keeps its normal weight.
				for (i = 1; i <= n_rows - 1; i++) {
					for (x = 1; x <= n_cols - 1; x++) {
						((System.Xml.XmlElement)XTable.ChildNodes[i].ChildNodes[x]).SetAttribute("align", "c");
					}
					
					if (i > 1) {
						((System.Xml.XmlElement)XTable.ChildNodes[i].ChildNodes[n_cols - 1]).SetAttribute("font", "bold");
					}
				}
			}
		}
	}
}
