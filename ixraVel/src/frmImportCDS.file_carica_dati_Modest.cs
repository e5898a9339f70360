/*
 * Imports a structural-analysis report into the form's XML data file and into its in-memory lists
 * of load conditions and combinations. file_RTF_txt first converts the report into a temporary
 * text file, which is then read line by line. Each line is tested against a fixed sequence of
 * table headers, and each matching block reads rows until a short, empty or missing line, writing
 * materials, sections, nodes, members, load conditions, combinations and member forces as children
 * of ROOT. The modo argument decides which parts of the XML are cleared beforehand and whether the
 * semicolon-separated force table is searched for. At the end the condition and combination
 * coefficients are gathered into Matr_Comb_carichi, the XML is saved, salva_dati runs, the
 * temporary text file is deleted and the user may be offered a pass that loads member forces.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using Microsoft.Win32;
namespace ixraVel
{
	public partial class frmImportCDS : Form
	{
		/// <summary>
		/// modo is compared with "input", "" and "sollecitazioni". The first two remove earlier
		/// results from the XML and rebuild the load lists. "sollecitazioni" reads the report named
		/// by fileSwGen_Sollecitazioni, keeps the model tables and replaces only
		/// CARATTERISTICHE_COMBINATE_ASTE. Any other value still empties the load lists but removes
		/// no XML nodes.
		/// </summary>
		private void file_carica_dati_Modest(string modo)
		{
			var rnd_oGen = new Random();
			// A random suffix from 0 to 99999 gives the temporary text file a name that differs
			// between runs.
			var n_rnd = rnd_oGen.Next(0, 100000);
			string fileDat_rnd = fileDat;
			string sEst = ".dat";
			string sAgg = "_modest_";
			// Every ".dat" in fileDat is replaced with the suffix plus ".dat", so "progetto.dat"
			// with n_rnd 4821 becomes "progetto_modest_4821.dat". This path is both the conversion
			// target and the file read below.
			string fileTxt = fileDat_rnd.Replace(sEst, sAgg + n_rnd.ToString() + ".dat");
			statuslabel.Visible = true;
			statuslabel.Text = "lettura dati dalle stampe Modest - " + fileSwGen + " in corso....";
			// By default the report read is fileSwGen. In stress mode it is switched to the
			// separate stress report, and that choice is also recorded later on ROOT as the
			// fileRTF attribute.
			fileRTF = fileSwGen;
			if (modo == "sollecitazioni")
			{
				fileRTF = this.fileSwGen_Sollecitazioni; // in questo caso va letto il file delle solleccitazioni
			}
			FileInfo fApp = new FileInfo(fileRTF);
			// A negative result from the conversion ends the import at once, with no message and
			// no change to the XML.
			int i_temp = file_RTF_txt(fileRTF, fileTxt);
			if (i_temp < 0)
			{
				return;
			}
			string FileIn = fileTxt;
			// The conversion can return without error and still leave no text file, so its
			// existence is checked before any parsing starts.
			if (!File.Exists(FileIn))
			{
				MessageBox.Show("Impossibile leggere il file " + FileIn, "warning");
				return;
			}

			using (StreamReader fP = File.OpenText(FileIn))
			{
				fP.Close();
				fP.Dispose();
			}

			// The reader is opened outside the main try block. The finally clause that closes it
			// can therefore rely on it being non-null, because a failure to open returns before
			// that block is reached.
			StreamReader fP1 = null;
			try
			{
				fP1 = new StreamReader(FileIn);
			}
			catch (Exception ex)
			{
				MessageBox.Show("impossibile aprire il file di testo per dati Modest. \n" + ex.Message);
				return;
			}

			string s = "";
			string um = "";
			bool FG_loop = true;
			int n = 0;

			string[] row = null;
			string[] rowH = null;
			string[] rowUM = null;
			XmlNode oN = null, oN1 = null, ogn = null, oNd = null, oRef = null;
			string is_SLU;
			// All tables go into fileXmlSwGen_temp. If the file is missing it is created through
			// crea_xmlDatiCDS, even in stress mode after the warning, and the import stops only if
			// the file still does not exist afterwards.
			string file_xml = fileXmlSwGen_temp;
			var oD = new XmlDocument();
			// With no resolver, Load does not fetch external DTDs or entities referenced by the
			// data file.
			oD.XmlResolver = null;
			if (!(File.Exists(file_xml)) && modo == "sollecitazioni")
			{
				MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
			}
			if (!(File.Exists(file_xml)))
			{
				crea_xmlDatiCDS();
			}
			if (!(File.Exists(file_xml)))
			{
				MessageBox.Show("Impossibile creare il file di dati Modest");
				return;
			}
			oD.Load(file_xml);
			// A document without a ROOT element gets a new one, so every later SelectSingleNode on
			// oRoot has a parent to work from.
			var oRoot = oD.SelectSingleNode("ROOT");
			if (oRoot == null)
			{
				oRoot = oD.CreateElement("ROOT");
				oD.AppendChild(oRoot);
			}
			((XmlElement)oRoot).SetAttribute("fileRTF", fileRTF);
			((XmlElement)oRoot).SetAttribute("sw", "Modest");
			string comb = "";
			int i = 0;
			int ii = 0;
			double dN = 0;

			// The maxima table is reallocated on every import, with 8 rows by 3 columns. Row 0
			// holds the unit, and rows 1 to 7 hold Fx, Fy, Fxy, Fz, Mx, My and Mz, each as value,
			// node and combination. It is copied onto REAZIONI_VINCOLARI after the read loop.
			Reazioni_Vincolari_Max = new string[8, 3];
			Reazione_Vincolare_Max = new clCarico();

			string nn_comb_prec = "";
			// Holds one coefficient array per accepted combination, in the order the combinations
			// are read. Each array has one entry per load condition known at that moment, and the
			// list becomes the columns of Matr_Comb_carichi.
			var Coeff_comb_SLU = new List<double[]>();
			// Only a stress import keeps the conditions and combinations already loaded. The
			// stress table relies on them to filter rows by combination number.
			if (modo != "sollecitazioni")
			{
				CombinazioniCarichi.Clear();
				CondizioniCarico.Clear();
				ListCoeffCombinazioni = new List<clCombinazioneCarico>();
			} // mi azzero la lista delle combinazioni
			var oCarico = new clCarico();
			if (modo == "input" || modo == "")
			{
				// qui devo pulire la sezione relativa ai risultati
				foreach (XmlNode oNa in oRoot.ChildNodes.Cast<XmlNode>().ToList())
				{
					// ToList copies the children before the loop, so removing nodes while
					// iterating does not disturb the enumeration. Everything except the
					// member-force results is dropped.
					if (oNa.Name != "CARATTERISTICHE_COMBINATE_ASTE")
					{
						oRoot.RemoveChild(oNa);
					}
				}
				oN = oRoot.SelectSingleNode("ARCHIVIO_MATERIALI");
				if (oN != null)
				{
					oN.ParentNode.RemoveChild(oN);
				}
				oN = oRoot.SelectSingleNode("ARCHIVIO_SEZIONI");
				if (oN != null)
				{
					oN.ParentNode.RemoveChild(oN);
				}
				oN = oRoot.SelectSingleNode("NODI3D");
				if (oN != null)
				{
					oN.ParentNode.RemoveChild(oN);
				}
				oN = oRoot.SelectSingleNode("ASTE");
				if (oN != null)
				{
					oN.ParentNode.RemoveChild(oN);
				}
				oN = oRoot.SelectSingleNode(xCombinazioni_name);
				if (oN != null)
				{
					oN.ParentNode.RemoveChild(oN);
				}
				oN = oRoot.SelectSingleNode(xCondizioni_name);
				if (oN != null)
				{
					oN.ParentNode.RemoveChild(oN);
				}
			}

			// A stress import discards only the earlier force results. Materials, sections, nodes
			// and members stay in place so that the new forces can refer to them.
			if (modo == "sollecitazioni")
			{
				oN = oRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
				if (oN != null)
				{
					oN.ParentNode.RemoveChild(oN);
				}
			}

			// UMF and UMMF are the factors that turn the report's force and moment units into kN
			// and kNm. Each force table sets them again from its own header.
			double UMF = 0, UMMF = 0;
			// Offset added to the number of combinations whose description contains SND, so that
			// they get numbers apart from the ordinary ones.
			int n_max = 1000;
			string nome_classe_legno_precedente = "";
			int F_MF = 0;
			// -1 means the duration table gave no value for snow or wind. Values 0 to 4 are set by
			// the duration table and later used as indexes into Arr_durate_carico.
			int i_durata_neve = -1;
			int i_durata_vento = -1;
			char sep = ';';
			try
			{
				s = fP1.ReadLine();
				F_MF = 0;
				i_durata_neve = -1;
				i_durata_vento = -1;
				// A single line is tested against every header check below, in order. A table
				// block leaves s on the line that ended it, so that line is still tested against
				// the headers checked later in the same pass. The read at the bottom of the loop
				// then moves past it.
				while (s != null)
				{
					// Only stress mode looks for the semicolon-separated force table. All other
					// tables are tab-separated and are looked for in every mode.
					if (modo == "sollecitazioni")
					{
						sep = ';';
						if (s.Contains("Asta;CC;X;N;Ty;Mz;Tz;My;Mx") || s.Contains("Asta;CC;TCC;X;N;Ty;Mz;Tz;My;Mx"))
						{
							if (s.Contains("Asta;CC;TCC;X;N;Ty;Mz;Tz;My;Mx"))
							{
								// The variant with a TCC column moves every later column one place
								// to the right. F_MF adds that shift to the X column index.
								F_MF = 1;
							}
							rowUM = s.Split(sep);
							// la riga successiva contiene le unità di misura
							s = fP1.ReadLine();
							rowH = s.Split(sep);

							oN1 = oRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
							if ((oN1 == null))
							{
								oN1 = oD.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
								oRoot.AppendChild(oN1);
							} // CARATTERISTICHE_COMBINATE_ASTE

							oN = oN1.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
							if ((oN == null))
							{
								oN = oD.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
								oN1.AppendChild(oN);
							} // CARATTERISTICHE_ASTE_COMBINAZIONE

							FG_loop = true;
							UMMF = 0;
							UMF = 0;
							// dN is 1 here, so it only serves as the numerator of the unit
							// factors. For example, "<kg>" gives 1/100 = 0.01 and "<n>" gives
							// 1/1000 = 0.001.
							dN = 1;

							// per adesso lavoro direttamente con i kN per le forze e i kNm per i momenti: investigare

							// leggo il fattore di conversione di tutti i valori della forza

							if (s.ToLower().Contains("<kg>"))
							{
								// The tests run in order and a later match overwrites an earlier
								// one. A unit line naming no known force unit leaves UMF at 0,
								// which turns every force to 0.
								UMF = dN / 100;
							}
							if (s.ToLower().Contains("<t>"))
							{
								UMF = 10;
							}
							if (s.ToLower().Contains("<kn>"))
							{
								UMF = 1;
							}
							if (s.ToLower().Contains("<n>"))
							{
								UMF = dN / 1000;
							}
							if (s.ToLower().Contains("<dan>"))
							{
								UMF = dN / 100;
							}

							int dColFM = 0;
							// Only the first column containing "Mz" sets the moment factor,
							// because the loop breaks there. Ty columns found before it set
							// dColFM.
							for (i = 0; i < rowUM.Length; i++)
							{
								// qui identifico la posizione dei valori F e M
								if (rowUM[i].Contains("Ty"))
								{
									// With the header "Asta;CC;X;N;Ty;Mz;Tz;My;Mx", Ty is at index
									// 4, so dColFM is 3 and N is read from column 3. In the TCC
									// variant Ty is at index 5 and dColFM is 4.
									dColFM = i - 1; // la colonna precedente è N: forza normale
								}
								if (rowUM[i].Contains("Mz"))
								{
									// rowUM holds the column-name line and rowH the line after it,
									// so the moment unit is taken from the second line at the Mz
									// column position. For example, "<kNcm>" gives 1/100 = 0.01.
									comb = rowH[i]; // unità di misura dei momenti
									if (comb.ToLower().Contains("<kgm>"))
									{
										UMMF = dN / 100;
									}
									if (comb.ToLower().Contains("<kgmm>"))
									{
										UMMF = dN / 100000;
									}
									if (comb.ToLower().Contains("<kgcm>"))
									{
										UMMF = dN / 10000;
									}
									if (comb.ToLower().Contains("<danm>"))
									{
										UMMF = dN / 100;
									}
									if (comb.ToLower().Contains("<danmm>"))
									{
										UMMF = dN / 100000;
									}
									if (comb.ToLower().Contains("<dancm>"))
									{
										UMMF = dN / 10000;
									}
									if (comb.ToLower().Contains("<nm>"))
									{
										UMMF = dN / 1000;
									}
									if (comb.ToLower().Contains("<nmm>"))
									{
										UMMF = dN / 1000000;
									}
									if (comb.ToLower().Contains("<ncm>"))
									{
										UMMF = dN / 100000;
									}
									if (comb.ToLower().Contains("<knm>"))
									{
										UMMF = 1;
									}
									if (comb.ToLower().Contains("<knmm>"))
									{
										UMMF = dN / 1000;
									}
									if (comb.ToLower().Contains("<kncm>"))
									{
										UMMF = dN / 100;
									}
									break;
								}
							}
							((XmlElement)oN).SetAttribute("scalaM_orig", UMMF.ToString());
							((XmlElement)oN).SetAttribute("scalaF_orig", UMF.ToString());
							((XmlElement)oN).SetAttribute("UM", "kN");
							((XmlElement)oN).SetAttribute("UMm", "kNm");
							((XmlElement)oN).SetAttribute("UM_orig", um.Split('*')[0].Trim());
							((XmlElement)oN).SetAttribute("UMm_orig", um);
							string An_ind = "in";
							string numero_asta, Nodo_in, Nodo_fin, TCC;
							numero_asta = "";
							Nodo_in = "";
							Nodo_fin = "";
							TCC = "";
							// tp_slu_temp collects the accepted combination numbers, each wrapped
							// in bars: combinations 3 (SLU) and 5 (SLV) give "|3||5|". When it
							// stays empty, either because there are no combinations or because the
							// user answered No, no row is filtered by combination.
							oNd = oRoot.SelectSingleNode(xCombinazioni_name);
							string tp_slu_temp = "";
							if (oNd == null)
							{
								MessageBox.Show("Attenzione! Non sono state caricate le combinazioni di carico.\n Verranno importate tutte le sollecitazioni presenti nel file.\n Per importare solo le sollecitazioni SLU/SLV caricare prima i tabulati di input e successivamente le sollecitazioni di calcolo.");
							}
							else
							{
								comb = "Quali sollecitazioni vuoi importare per la verifica delle unioni in legno?\n\n  - SI = solo sollecitazioni SLU e SLV (consigliata)\n  - NO = tutte le sollecitazioni presenti";
								DialogResult fdres = MessageBox.Show(comb, "import sollecitazioni", MessageBoxButtons.YesNo);
								if (fdres == DialogResult.Yes)
								{
									foreach (XmlNode oNa in oNd.SelectNodes("combinazione"))
									{
										if (((oNa.Attributes.GetNamedItem("tipo")) != null) && ((oNa.Attributes.GetNamedItem("numero")) != null))
										{
											comb = oNa.Attributes.GetNamedItem("tipo").Value;
											if (comb != "SLV" && comb != "SLU")
											{
												// devo usare solo le combinazioni utili
												continue;
											}
											tp_slu_temp = tp_slu_temp + "|" + oNa.Attributes.GetNamedItem("numero").Value.Trim() + "|";
										}
									}
								}
							}
							double fxf = 0d;
							string namef;
							string Sez = "";
							string nn_comb_ultima = "";
							string Mat = "";
							int nn_aste = 0;
							// dRowOffset is fixed by the first data row that has at least two
							// fields. It becomes 1 when that row's second field is filled and 0
							// when it is blank. Any row with fewer than two fields sets it to 0
							// again.
							int dRowOffset = -1;
							while (FG_loop)
							{
								s = fP1.ReadLine();
								if (s == null)
								{
									break;
								}
								if (s.Trim() == "")
								{
									continue;
								}
								string[] oR = s.Split(sep);
								if (oR.Length < 2)
								{
									dRowOffset = 0;
								}
								else
								{
									if (dRowOffset == -1 && oR[1].Trim() == "")
									{
										dRowOffset = 0; // riga senza il primo elemento
									}
									if (dRowOffset == -1 && oR[1].Trim() != "")
									{
										dRowOffset = 1;
									}
								}

								n = 0;
								comb = "";
								// A row with a single field carries only the member number. fxf is
								// set to the -1000 marker, so the first X read afterwards becomes
								// the reference position for that member.
								if (oR.Length == 1)
								{
									numero_asta = oR[0].Trim(); // numero asta
									fxf = -1000; // inizializzo
								}
								if (oR.Length >= 9)
								{
									try
									{
										// Without a TCC column the type is empty, and no row is
										// skipped by type.
										TCC = F_MF == 1 ? oR[n + 2] : "";
										string TCCo = TCC;
										if (TCC.Contains("SLU"))
										{
											TCC = "SLU";
										}
										if (TCC.Contains("SLV"))
										{
											TCC = "SLV";
										}
										if (TCC.Contains("SND"))
										{
											TCC = "SLV";
										}
										// SND is treated as SLV. With a TCC column, rows whose TCC
										// contains none of SLU, SLV or SND are skipped.
										if (F_MF == 1 && !(TCC.ToLower().Contains("slu") || TCC.ToLower().Contains("snd") || TCC.ToLower().Contains("slv")))
										{
											continue;
										}
										// The first field may hold "number (node node)" or "(node
										// node)". Removing the brackets and splitting on spaces
										// gives three or two parts. For example, "12 (3 4)" gives
										// member 12 with end nodes 3 and 4.
										if ((oR[0].Trim()) != "")
										{
											comb = oR[0].Trim(); // a volte non c'è il numero dell'asta
											if (numero_asta == "" && dRowOffset == 1)
											{
												numero_asta = comb.Split('(')[0].Trim();
											}
											string[] asta_comb = comb.Replace("(", "").Replace(")", "").Split(' ');
											if (asta_comb.Length == 2)
											{
												Nodo_in = asta_comb[0];
												Nodo_fin = asta_comb[1];
											}
											if (asta_comb.Length == 3)
											{
												if (asta_comb[0].Trim() != "")
												{
													numero_asta = asta_comb[0].Trim();
												}
												Nodo_in = asta_comb[1];
												Nodo_fin = asta_comb[2];
											}

											if (fxf == -1000)
											{
												fxf = clFunctionsGen.func_converti_string_to_db(oR[2].Trim());
											}
										}
										// Rows whose fourth column is empty carry no values and
										// are skipped before any counter changes.
										if ((oR[3].Trim()) == "")
										{
											continue;
										}
										// nn_aste restarts at 0 whenever column 1 or column 3
										// changes from the previous kept row, and otherwise counts
										// up. It is stored as icomb and becomes part of the key
										// used to find an existing element.
										nn_comb_prec = oR[1].Trim();
										if ((nn_comb_prec != nn_comb_ultima || Mat != oR[3].Trim()))
										{
											nn_aste = -1;
											nn_comb_ultima = nn_comb_prec;
											Mat = oR[3].Trim();
										}
										nn_aste = nn_aste + 1;
										// When the combination column holds this marker string,
										// the import stops with a warning. It returns before the
										// XML is saved and before the reader is closed.
										if ((nn_comb_prec == "�"))
										{
											nn_comb_prec = "";
											comb = "Attenzione! Impossibile leggere correttamente le sollecitazioni delle aste.\n";
											comb += "\n Si consiglia di produrre il file csv delle sollecitazioni in forma estesa";
											comb += "\n\nL'elaborazione verrà interrotta";
											MessageBox.Show(comb, "warning import dati", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
											return;
										}
										// A combination value that converts to 0 is treated as
										// blank, so it cannot start a new section of rows.
										if ((nn_comb_prec != "" && clFunctionsGen.func_converti_string_to_int(nn_comb_prec) == 0))
										{
											nn_comb_prec = "";
										}
										// A row marks the start end ("in") when its combination
										// value differs from the last one seen, or when it carries
										// a first field in the layout without an offset. Its X
										// then becomes the new reference fxf.
										An_ind = "fin";
										if ((nn_comb_prec != Sez && nn_comb_prec != "") || ((oR[0] != "" && dRowOffset == 0)))
										{
											An_ind = "in";
											Sez = nn_comb_prec;
											fxf = clFunctionsGen.func_converti_string_to_db(oR[2 + F_MF].Trim()); // es. X del primo elemento
										}
										dN = clFunctionsGen.func_converti_string_to_db(oR[2 + F_MF].Trim());
										// X equal to 0 or to the reference opens a new asta
										// element. Any other X updates the element that matches on
										// number, combination, counter, nodes and type, so a row
										// only adds end ("fin") values to an element created
										// earlier.
										if (((dN == 0d) || (dN == fxf)))
										{
											ogn = oD.CreateElement("asta");
											nn_comb_prec = oR[1].Trim();
											// Rows whose combination is missing from the accepted
											// list are dropped before the element is appended. The
											// element created just above is then discarded.
											if ((tp_slu_temp != "" && !(tp_slu_temp.Contains("|" + nn_comb_prec + "|"))))
											{
												continue;
											}
											((XmlElement)ogn).SetAttribute("numero", numero_asta);
											((XmlElement)ogn).SetAttribute("comb", nn_comb_prec);
											((XmlElement)ogn).SetAttribute("icomb", nn_aste.ToString());
											((XmlElement)ogn).SetAttribute("TCC", TCCo);
											((XmlElement)ogn).SetAttribute("Nodo_in", Nodo_in);
											((XmlElement)ogn).SetAttribute("Nodo_fin", Nodo_fin);
											oN.AppendChild(ogn);
											An_ind = "in";
										}
										else
										{
											// The XPath filter is built by joining attribute
											// values into quoted strings. For example, member 7,
											// combination 3 and counter 0 give asta[@numero='7'
											// and @comb='3' and @icomb='0' and ...].
											namef = "asta[@numero='" + numero_asta + "' and @comb='" + nn_comb_prec + "'  and @icomb='";
											namef = namef + nn_aste.ToString() + "' and @Nodo_in='" + Nodo_in + "' and @Nodo_fin='";
											namef = namef + Nodo_fin + "' and @TCC='" + TCCo + "']";
											ogn = oN.SelectSingleNode(namef);
											if (ogn == null)
											{
												ogn = oD.CreateElement("asta");
												nn_comb_prec = oR[1].Trim();
												if ((tp_slu_temp != "" && !(tp_slu_temp.Contains("|" + nn_comb_prec + "|"))))
												{
													continue;
												}
												((XmlElement)ogn).SetAttribute("numero", numero_asta);
												((XmlElement)ogn).SetAttribute("comb", nn_comb_prec);
												((XmlElement)ogn).SetAttribute("icomb", nn_aste.ToString());
												((XmlElement)ogn).SetAttribute("TCC", TCC);
												((XmlElement)ogn).SetAttribute("Nodo_in", Nodo_in);
												((XmlElement)ogn).SetAttribute("Nodo_fin", Nodo_fin);
												oN.AppendChild(ogn);
											}
										}
										// n is always 0 here, so reading starts at the N column.
										// The six values are stored in this order as N, Vx, My,
										// Vy, Mx and Mz. Forces are multiplied by UMF and moments
										// by UMMF.
										i = n + dColFM; // è la colonna delle N
										comb = oR[i++].Trim();
										dN = clFunctionsGen.func_converti_string_to_db(comb) * UMF;
										((XmlElement)ogn).SetAttribute("N_" + An_ind, dN.ToString());
										comb = oR[i++].Trim();
										dN = clFunctionsGen.func_converti_string_to_db(comb) * UMF;
										((XmlElement)ogn).SetAttribute("Vx_" + An_ind, dN.ToString());
										comb = oR[i++].Trim();
										dN = clFunctionsGen.func_converti_string_to_db(comb) * UMMF;
										// Moments at the start end are stored with the opposite
										// sign, while end values keep the report's sign. For
										// example, Mz "2,5" in <kNm> at "in" is stored as -2.5.
										if (An_ind == "in")
										{
											dN = -dN;
										}
										((XmlElement)ogn).SetAttribute("My_" + An_ind, dN.ToString());
										comb = oR[i++].Trim();
										dN = clFunctionsGen.func_converti_string_to_db(comb) * UMF;
										((XmlElement)ogn).SetAttribute("Vy_" + An_ind, dN.ToString());
										comb = oR[i++].Trim();
										dN = clFunctionsGen.func_converti_string_to_db(comb) * UMMF;
										if (An_ind == "in")
										{
											dN = -dN;
										}
										((XmlElement)ogn).SetAttribute("Mx_" + An_ind, dN.ToString());
										comb = oR[i++].Trim();
										dN = clFunctionsGen.func_converti_string_to_db(comb) * UMMF;
										if (An_ind == "in")
										{
											dN = -dN;
										}
										((XmlElement)ogn).SetAttribute("Mz_" + An_ind, dN.ToString());
									}
									catch (Exception ex1)
									{
										MessageBox.Show("impossibile leggere i dati dell'elemento : \n" + ex1.Message);
									}
								}
							}
							if ((s == null))
							{
								break;
							}
						}
					}

					// The materials table ends at the first line with fewer than two tab-separated
					// fields, or at the end of the file.
					if (s.Contains("Mat.\tComm.\tP"))
					{
						// < materiale numero="1" Descrizione="Legno GL24h :" classe=''
						rowH = s.Split('\t');
						oN = oRoot.SelectSingleNode("ARCHIVIO_MATERIALI");
						if ((oN == null))
						{
							oN = oD.CreateElement("ARCHIVIO_MATERIALI");
							oRoot.AppendChild(oN);
							((XmlElement)oN).SetAttribute("UM", um);
						}
						n = 0;
						FG_loop = true;
						while (FG_loop)
						{
							s = fP1.ReadLine();
							if ((s == null))
							{
								break;
							}
							row = s.Split('\t');
							if ((row.Length < 2))
							{
								break;
							}
							try
							{
								ogn = oD.CreateElement("materiale");
								oN.AppendChild(ogn);
								((XmlElement)ogn).SetAttribute("numero", row[n].Trim());
								string descr_mat = row[n + 1].Trim();
								((XmlElement)ogn).SetAttribute("descrizione", descr_mat);
								string tp_mat = "";
								// The type comes from words in the description, and later tests
								// win. A description that mentions both wood and steel is stored
								// as "acciaio".
								if (descr_mat.ToLower().Contains("legn"))
								{
									tp_mat = "legno";
								}
								if (descr_mat.ToLower().Contains("calcestru"))
								{
									tp_mat = "c.a.";
								}
								if (descr_mat.ToLower().Contains("acciaio"))
								{
									tp_mat = "acciaio";
								}
								((XmlElement)ogn).SetAttribute("tipo", tp_mat);
								string cp_mat = "";
								// The wood class cannot be read from this table, so every wood
								// material gets GL24h with classe_found set to "no". A warning
								// appears once for each such row.
								if (tp_mat == "legno")
								{
									cp_mat = "GL24h";
									((XmlElement)ogn).SetAttribute("classe_found", "no");
									comb = "Non è stato possibile ricavare la classe del materiale legno per la tipologia in archivio:\n\n -" + descr_mat + "\n\n";
									comb += "In input verrà assegnata in automatico la classe Gl24h";
									MessageBox.Show(comb, "archivio materiali", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								}
								((XmlElement)ogn).SetAttribute("classe", cp_mat);
								if ((nome_classe_legno_precedente == ""))
								{
									nome_classe_legno_precedente = cp_mat;
								}
							}
							catch (Exception ex)
							{
								MessageBox.Show("impossibile leggere i dati dell'archivio materiali aste \n" + ex.Message);
							}
						}
					}
					if ((s == null))
					{
						break;
					}
					bool ok_to_import;
					ok_to_import = false;
					// The section table has two header spellings, with "Me" or "Mem.". Dimensions
					// are scaled to mm: "<cm>" in the header gives a factor of 10, so b 20 is
					// stored as 200.
					if (s.Contains("Sez.\tComm.\tTipo\tMe\tVer.\tB"))
					{
						ok_to_import = true;
					}
					if (s.Contains("Sez.\tComm.\tTipo\tMem.\tVer.\tB"))
					{
						ok_to_import = true;
					}
					if (ok_to_import)
					{
						um = "mm";
						UMF = 1;
						if (s.Contains("<cm>"))
						{
							UMF = 10;
						}
						rowH = s.Split('\t');
						FG_loop = true;
						ii = 0;
						row = s.Split('\t');
						oN = oRoot.SelectSingleNode("ARCHIVIO_SEZIONI");
						if ((oN == null))
						{
							oN = oD.CreateElement("ARCHIVIO_SEZIONI");
							oRoot.AppendChild(oN);
						}
						((XmlElement)oN).SetAttribute("UM", um);
						dN = 1;
						int i_b = 0;
						int i_h = 0;
						int i_tpmat = 0;
						int i_me = 0;
						// Columns are located by header text: "B<" and "H<" after removing spaces,
						// and "ma" and "me" as exact lowercase names. A column that is not found
						// keeps index 0.
						for (i = 0; i < rowH.Length; i++)
						{
							var sBase = rowH[i].Replace(" ", "");
							if (sBase.StartsWith("B<"))
							{
								i_b = i;
							}
							if (sBase.StartsWith("H<"))
							{
								i_h = i;
							}
							if (rowH[i].Trim().ToLower() == "ma")
							{
								i_tpmat = i;
							}
							if (rowH[i].Trim().ToLower() == "me")
							{
								i_me = i;
							}
						}
						FG_loop = true;
						// When no B, H or material column is found, the rows are left unread and
						// the table is not consumed here.
						if ((i_b + i_tpmat + i_h == 0))
						{
							FG_loop = false;
						}
						ii = 0;
						int i_nsez = 0;
						int i_sez2 = 0;
						// One row can hold several sections side by side, one group per "Sez."
						// column. i_sez2 is the index of the second "Sez." column and serves as
						// the width of a group. For example, "Sez." at columns 0 and 11 gives two
						// groups, and the second starts at column 11.
						for (i = 0; i < rowH.Length; i++)
						{
							if (rowH[i].ToLower().Trim() == "sez.")
							{
								i_nsez = i_nsez + 1;
							}
							if ((i_nsez == 2 && i_sez2 == 0))
							{
								i_sez2 = i;
							}
						}
						while (FG_loop)
						{
							s = fP1.ReadLine();
							if ((s == null))
							{
								break;
							}
							// A table row needs at least 6 fields. If its first field is blank,
							// every index is shifted by one.
							row = s.Split('\t');
							if ((row.Length < 6))
							{
								break;
							}
							n = 0;
							if ((row[0].Trim() == ""))
							{
								n = 1;
							}
							int i_primariga = 0;
							if (row[n].Trim() != "")
							{
								// più sezioni per riga
								for (i = 0; i < i_nsez; i++)
								{
									i_primariga = 0;
									// Group i is read only when the row has at least (i + 1) × 11
									// fields, so a short trailing group is skipped without a
									// message.
									if (row.Length >= (i + 1) * 11)
									{
										try
										{
											i_primariga = n + i_sez2 * i;
											// With n = 0, group 1 and a width of 11, the number is
											// at column 11, the description at 12, the type at 13,
											// the membratura at 14 and b at 16.
											ii = clFunctionsGen.func_converti_string_to_int(row[i_primariga++]);
											ogn = oD.CreateElement("sezione");
											oN.AppendChild(ogn);
											((XmlElement)ogn).SetAttribute("numero", ii.ToString());
											comb = row[i_primariga++].Trim();
											((XmlElement)ogn).SetAttribute("descrizione", comb);
											comb = row[i_primariga++].Trim();
											string tp_sez = "0";
											// Only type "R" is recognised. Every other type code
											// is stored as "0".
											if (comb == "R")
											{
												tp_sez = "rettangolare";
											}
											((XmlElement)ogn).SetAttribute("tipo", tp_sez);
											// Inside a group, membratura and b are read at fixed
											// offsets after the type column. These offsets replace
											// the header positions found above, while h and
											// material use the header positions shifted by the group.
											i_me = i_primariga;
											comb = "generica";
											if (i_me > 0)
											{
												comb = row[i_me].Trim();
											}
											if (comb == "P")
											{
												comb = "pilastro";
											}
											if (comb == "T")
											{
												comb = "trave";
											}
											((XmlElement)ogn).SetAttribute("membratura", comb);
											i_primariga++;
											i_primariga++;
											i_b = i_primariga;
											if (i_b > 0)
											{
												var dN_b = clFunctionsGen.func_converti_string_to_db(row[i_b]) * UMF;
												((XmlElement)ogn).SetAttribute("b", dN_b.ToString());
											}
											i_primariga++;
											if (i_h > 0)
											{
												var dN_h = clFunctionsGen.func_converti_string_to_db(row[i_h + i_sez2 * i]) * UMF;
												((XmlElement)ogn).SetAttribute("h", dN_h.ToString());
											}
											i_primariga++;
											comb = "0";
											if (i_tpmat > 0)
											{
												comb = row[i_tpmat + i_sez2 * i].Trim();
											}
											((XmlElement)ogn).SetAttribute("mat", comb);
										}
										catch (Exception ex)
										{
											MessageBox.Show("impossibile leggere l'archivio sezioni \n" + ex.Message);
										}
									}
								}
							}
							else
							{
								// When a row's first field is blank, the line after it is read
								// only to end the table if it has fewer than 5 fields. The loop
								// then reads the next line.
								s = fP1.ReadLine();
								if ((s == null))
								{
									break;
								}
								row = s.Split('\t');
								if ((row.Length < 5))
								{
									break;
								}
							}
						}
					}

					// <NODI>
					if ((s == null))
					{
						break;
					}
					bool ok_to_add;
					ok_to_add = false;
					// The Contains test accepts any header that includes "Nodo", "X" and "Imp", so
					// headers with extra or reordered columns also start this table.
					if ((s.Trim() == "Nodo\tX\tY\tZ\tTx\tTy\tTz\tRx\tRy\tRz\tImpalcato"))
					{
						ok_to_add = true;
					}
					if (s.Contains("Nodo") && s.Contains("X") && s.Contains("Imp"))
					{
						ok_to_add = true;
					}
					if (ok_to_add)
					{
						// <NODO_3D numero="1" x="0" y="1000" z="0" />
						rowH = s.Split('\t');
						// The line after the header is checked for a "Coordinate" unit line. If it
						// is one, the unit is set from "[cm]" or "[mm]" (default m) and data
						// starts on the following line. Otherwise that line is already the first
						// data row.
						s = fP1.ReadLine();

						oN = oRoot.SelectSingleNode("NODI3D");
						if ((oN == null))
						{
							oN = oD.CreateElement("NODI3D");
							oRoot.AppendChild(oN);
						}

						um = "m";
						if (s.Contains("Coordinate"))
						{
							if (s.Contains("[cm]"))
							{
								um = "cm";
							}
							if (s.Contains("[mm]"))
							{
								um = "mm";
							}
							s = fP1.ReadLine();
							row = s.Split('\t');
						}

						((XmlElement)oN).SetAttribute("UM", um);

						FG_loop = true;
						ii = 0;
						// The number of "nodo" columns gives the number of nodes per row, and
						// nColNodo is the width of each group. For example, a 22-column header
						// with two "Nodo" columns gives a width of 11, and the second node's
						// number is at column 11.
						for (i = 0; i < rowH.Length; i++)
						{
							if (rowH[i].ToLower().Trim() == "nodo")
							{
								ii = ii + 1; // numero di nodi per riga
							}
						}
						int nColNodo = 0;
						if (ii > 0)
						{
							nColNodo = rowH.Length / ii;
						}
						try
						{
							while (FG_loop)
							{
								if ((s == null))
								{
									break;
								}
								row = s.Split('\t');
								if ((row.Length < 4))
								{
									break;
								}
								for (i = 0; i < ii; i++)
								{
									int i_col = nColNodo * i;
									// The X, Y and Z values are stored as read, without scaling.
									// Their unit is kept only in the UM attribute of NODI3D.
									if (i_col < row.Length && row[nColNodo * i] != "")
									{
										comb = row[nColNodo * i].Trim();
										ogn = oD.CreateElement("nodo");
										oN.AppendChild(ogn);
										((XmlElement)ogn).SetAttribute("numero", comb.Trim());
										dN = clFunctionsGen.func_converti_string_to_db(row[nColNodo * i + 1].Trim());
										((XmlElement)ogn).SetAttribute("X", dN.ToString());
										dN = clFunctionsGen.func_converti_string_to_db(row[nColNodo * i + 2].Trim());
										((XmlElement)ogn).SetAttribute("Y", dN.ToString());
										dN = clFunctionsGen.func_converti_string_to_db(row[nColNodo * i + 3].Trim());
										((XmlElement)ogn).SetAttribute("Z", dN.ToString());
									}
								}
								// The table ends on end of file or on a row with fewer than 4
								// fields. An exception ends the whole table after one message.
								s = fP1.ReadLine();
								if ((s == null))
								{
									break;
								}
							}
						}
						catch (Exception ex)
						{
							MessageBox.Show("Errore in fase di lettura della tabella Nodi:\n" + ex.Message);
						}
					}

					// </NODI>

					// <SEZMECC>
					if ((s == null))
					{
						break;
					}
					ok_to_add = false;
					// All six column names must be present before this table is recognised.
					if (s.Contains("Area") && s.Contains("Area 2") && s.Contains("Area 3") && s.Contains("S.fibre") && s.Contains("Sez.corr.") && s.Contains("Mat.corr."))
					{
						ok_to_add = true;
					}
					if (ok_to_add)
					{
						rowH = s.Split('\t');
						// The line right after the header is read and passed over, and data rows
						// start with the line after that.
						s = fP1.ReadLine();

						oN = oRoot.SelectSingleNode("CARMECCASTE");
						if ((oN == null))
						{
							oN = oD.CreateElement("CARMECCASTE");
							oRoot.AppendChild(oN);
						}

						int i_Sez = 0;
						int i_mat = 0;
						// The section and material columns are found by exact trimmed names. If a
						// name is not found, index 0 is used, which is the member number column.
						for (i = 0; i < rowH.Length; i++)
						{
							if ((rowH[i].Trim() == "Sez.corr."))
							{
								i_Sez = i;
							}
							if ((rowH[i].Trim() == "Mat.corr."))
							{
								i_mat = i;
							}
						}

						FG_loop = true;
						while (FG_loop)
						{
							s = fP1.ReadLine();
							if ((s == null))
							{
								break;
							}
							row = s.Split('\t');
							if ((row.Length < 2))
							{
								break;
							}
							try
							{
								ogn = oD.CreateElement("sezmecc");
								oN.AppendChild(ogn);
								((XmlElement)ogn).SetAttribute("numero", row[0].Trim());
								((XmlElement)ogn).SetAttribute("sez", row[i_Sez].Trim());
								((XmlElement)ogn).SetAttribute("mat", row[i_mat].Replace(" ", "").Trim());
							}
							catch (Exception ex)
							{
								MessageBox.Show("impossibile leggere i dati delle aste \n" + ex.Message);
							}
						}
					}
					// </SEZMECC>

					// <DATI_ASTE>
					if ((s == null))
					{
						break;
					}
					ok_to_add = false;
					// Each member row supplies the number, the two end nodes at columns 1 and 2,
					// the section at column 3 and the rotation at column 6. Rows whose first field
					// is exactly "0" are skipped.
					if (s.Contains("Asta\tN1\tN2\tSez.\tVa\tPar."))
					{
						ok_to_add = true;
					}
					if (ok_to_add)
					{
						rowH = s.Split('\t');
						ii = 0;
						FG_loop = true;
						oN = oRoot.SelectSingleNode("ASTE");
						if ((oN == null))
						{
							oN = oD.CreateElement("ASTE");
							oRoot.AppendChild(oN);
						}
						n = 0;
						um = "";
						((XmlElement)oN).SetAttribute("UM", um);
						FG_loop = true;
						while (FG_loop)
						{
							s = fP1.ReadLine();
							if ((s == null))
							{
								break;
							}
							row = s.Split('\t');
							if ((row.Length < 2))
							{
								break;
							}
							if (row[0] == "0")
							{
								continue;
							}
							try
							{
								ogn = oD.CreateElement("asta");
								oN.AppendChild(ogn);
								((XmlElement)ogn).SetAttribute("numero", row[n].Trim());
								string mat_num = "";
								string sez_num = row[n + 3];
								string mat_descr = "";
								string sez_descr = "";
								// The material and its description come from the section archive,
								// and the material description then comes from the material
								// archive. Both lookups work only if those tables appear earlier
								// in the report. Otherwise the attributes stay empty.
								oRef = oRoot.SelectSingleNode("ARCHIVIO_SEZIONI/sezione[@numero='" + sez_num + "']");
								if (oRef != null)
								{
									if (oRef.Attributes.GetNamedItem("mat") != null)
									{
										mat_num = oRef.Attributes.GetNamedItem("mat").Value;
									}
									if (oRef.Attributes.GetNamedItem("descrizione") != null)
									{
										sez_descr = oRef.Attributes.GetNamedItem("descrizione").Value;
									}
								}
								oRef = oRoot.SelectSingleNode("ARCHIVIO_MATERIALI/materiale[@numero='" + mat_num + "']");
								if (oRef != null && oRef.Attributes.GetNamedItem("descrizione") != null)
								{
									mat_descr = oRef.Attributes.GetNamedItem("descrizione").Value;
								}
								comb = "asta";
								((XmlElement)ogn).SetAttribute("tipo", comb);
								((XmlElement)ogn).SetAttribute("Nodo_in", row[n + 1].Trim());
								((XmlElement)ogn).SetAttribute("Nodo_fin", row[n + 2].Trim());
								((XmlElement)ogn).SetAttribute("materiale", mat_num);
								((XmlElement)ogn).SetAttribute("materiale_descr", mat_descr);
								((XmlElement)ogn).SetAttribute("crit_prog", "");
								((XmlElement)ogn).SetAttribute("sezione", sez_num);
								((XmlElement)ogn).SetAttribute("sezione_descr", sez_descr);
								dN = clFunctionsGen.func_converti_string_to_db(row[n + 6].Trim());
								((XmlElement)ogn).SetAttribute("Rot", dN.ToString());
							}
							catch (Exception ex)
							{
								MessageBox.Show("impossibile leggere i dati delle aste \n" + ex.Message);
							}
						}
					} // DATI_ASTE
					if ((s == null))
					{
						break;
					}
					// This table provides the durations for snow and wind only. It must come
					// before the condition tables for the second condition layout to use it.
					if (s.Contains("Tipo CCE\tComm.\tTipo\tDurata"))
					{
						rowH = s.Split('\t');
						n = 0;
						int icomb = -1;
						for (i = 0; i < rowH.Length; i++)
						{
							if ((rowH[i].ToLower().Trim() == "durata"))
							{
								icomb = i;
							}
						}
						if (icomb >= 0)
						{
							// The loop condition reuses FG_loop as left by the previous tables,
							// because it is not set here.
							while (FG_loop)
							{
								s = fP1.ReadLine();
								if ((s == null) || s.Length < 5)
								{
									break;
								}
								row = s.Split('\t');
								if ((row.Length <= icomb))
								{
									break;
								}
								string carico = row[n + 1].Trim().ToLower();
								string c_durata = row[n + icomb].Trim().ToLower();
								// The first letter of the duration selects the index: p→0, l→1,
								// m→2, b→3, i→4. For example, "media" sets i_durata_neve to 2, and
								// a word with any other initial leaves the value unchanged.
								if (carico.Contains("variabili neve"))
								{
									if (c_durata.StartsWith("p"))
									{
										i_durata_neve = 0;
									}
									if (c_durata.StartsWith("l"))
									{
										i_durata_neve = 1;
									}
									if (c_durata.StartsWith("m"))
									{
										i_durata_neve = 2;
									}
									if (c_durata.StartsWith("b"))
									{
										i_durata_neve = 3;
									}
									if (c_durata.StartsWith("i"))
									{
										i_durata_neve = 4;
									}
								}
								if (carico.Contains("variabili vento"))
								{
									if (c_durata.StartsWith("p"))
									{
										i_durata_vento = 0;
									}
									if (c_durata.StartsWith("l"))
									{
										i_durata_vento = 1;
									}
									if (c_durata.StartsWith("m"))
									{
										i_durata_vento = 2;
									}
									if (c_durata.StartsWith("b"))
									{
										i_durata_vento = 3;
									}
									if (c_durata.StartsWith("i"))
									{
										i_durata_vento = 4;
									}
								}
							}
						}
					}
					if ((s == null))
					{
						break;
					}
					// This first condition layout is read only when no conditions are loaded yet,
					// which in stress mode means none came from an earlier input import.
					if (s.Contains("CCE\tComm.\tMx\tMy\tMz\tJpx\tJpy\tJpz\tTipo CCE") && CondizioniCarico.Count == 0)
					{
						rowH = s.Split('\t');
						oN = oRoot.SelectSingleNode(xCondizioni_name);
						if ((oN == null))
						{
							oN = oD.CreateElement(xCondizioni_name);
							oRoot.AppendChild(oN);
						}
						// The conditions node is emptied, so its XML children always mirror the
						// table just read. CondizioniCarico keeps any entries it already had.
						oN.RemoveAll();
						ii = 0;
						n = 0;
						while (FG_loop)
						{
							s = fP1.ReadLine();
							if ((s == null) || s.Length < 5)
							{
								break;
							}
							row = s.Split('\t');
							if ((row.Length < 4))
							{
								break;
							}
							ogn = oD.CreateElement("condizione");
							oN.AppendChild(ogn);
							try
							{
								// Condition numbers in the list run 1, 2, 3 in reading order. The
								// XML keeps the report's own number from column 0.
								ii = ii + 1;
								comb = row[n + 8].Trim();
								string desc_cond = row[n + 1].Trim();
								((XmlElement)ogn).SetAttribute("numero", row[n + 0].Trim());
								((XmlElement)ogn).SetAttribute("descrizione", desc_cond);
								((XmlElement)ogn).SetAttribute("nome_breve", desc_cond);
								// The duration comes from the description: snow gives "media",
								// wind or seismic gives "istantanea", and anything else gives
								// "permanente". The seismic flag, by contrast, comes from column
								// 8.
								string durata = "permanente";
								if (desc_cond.Contains("neve"))
								{
									durata = "media";
								}
								if (desc_cond.Contains("vento"))
								{
									durata = "istantanea";
								}
								if (desc_cond.Contains("sisma"))
								{
									durata = "istantanea";
								}
								((XmlElement)ogn).SetAttribute("durata", durata);
								string sisma = "0";
								if (comb.Contains("sism"))
								{
									sisma = "1";
								}
								((XmlElement)ogn).SetAttribute("sisma", sisma);
								oCarico = new clCarico();
								try
								{
									oCarico.numero = ii;
									oCarico.descrizione = comb;
									oCarico.durata = 0;
									oCarico.nome = desc_cond;
									// The first entry of Arr_durate_carico whose first three
									// characters equal those of durata sets the index. If none
									// matches, the index stays 0. An entry shorter than three
									// characters throws, and its empty catch moves on to the next
									// entry.
									for (i = 0; i < oCarico.Arr_durate_carico.Length; i++)
									{
										// cerco tra le possibili durate del carico quella della descrizione
										try
										{
											if (durata.Substring(0, 3) == oCarico.Arr_durate_carico[i].Substring(0, 3))
											{
												oCarico.durata = i;
												break;
											}
										}
										catch
										{
										}
									}
									// A seismic condition always takes the last duration index,
									// whatever its description says.
									if (sisma == "1")
									{
										oCarico.durata = oCarico.Arr_durate_carico.Length - 1;
										oCarico.combinazione_tipo = 2;
									}
									CondizioniCarico.Add(oCarico); // aggiungo condizioni di carico
								}
								catch
								{
								}
							}
							catch (Exception ex)
							{
								MessageBox.Show("Impossibile leggere la condizioni di carico correttamente: \n\n" + ex.Message);
							}
						}
						// This warning appears once after the table, even when every duration was
						// found.
						comb = "Attenzione! non è stato possibile ricavare la durata minima delle singole condizioni di carico.\n";
						comb += "I valori della durata del carico minimo dovranno essere verificati e modificati manualmente nella gestione delle combinazioni di carico";
						MessageBox.Show(comb, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					if ((s == null))
					{
						break;
					}
					// The second condition layout stores names in lower case and can take snow and
					// wind durations from the duration table read earlier.
					if (s.StartsWith("CCE\tComm.\tTipo CCE\tSic.\tVar.") && s.Contains("Mx\tMy\tMz\tJpx\tJpy\tJpz") && CondizioniCarico.Count == 0)
					{
						rowH = s.Split('\t');
						oN = oRoot.SelectSingleNode(xCondizioni_name);
						if ((oN == null))
						{
							oN = oD.CreateElement(xCondizioni_name);
							oRoot.AppendChild(oN);
						}
						oN.RemoveAll();
						ii = 0;
						n = 0;
						while (FG_loop)
						{
							s = fP1.ReadLine();
							if ((s == null) || s.Length < 5)
							{
								break;
							}
							row = s.Split('\t');
							if ((row.Length < 4))
							{
								break;
							}
							ogn = oD.CreateElement("condizione");
							oN.AppendChild(ogn);
							try
							{
								ii = ii + 1;
								comb = row[n + 8].Trim();
								string nome_cond = row[n + 1].Trim().ToLower();
								((XmlElement)ogn).SetAttribute("numero", row[n + 0].Trim());
								((XmlElement)ogn).SetAttribute("descrizione", nome_cond);
								((XmlElement)ogn).SetAttribute("nome_breve", nome_cond);
								string durata = "permanente";
								if (nome_cond.Contains("neve"))
								{
									durata = "media";
									if (i_durata_neve >= 0)
									{
										// When the duration table supplied an index, the duration
										// text is that Arr_durate_carico entry with the word
										// "durata" removed. Otherwise the keyword default above is
										// kept.
										durata = oCarico.Arr_durate_carico[i_durata_neve].Replace("durata", "").Trim();
									}
								}
								if (nome_cond.Contains("vento"))
								{
									durata = "istantaneo";
									if (i_durata_vento >= 0)
									{
										durata = oCarico.Arr_durate_carico[i_durata_vento].Replace("durata", "").Trim();
									}
								}
								if (nome_cond.Contains("sisma"))
								{
									durata = "istantaneo";
								}
								// "accidentali" is tested last, so its "media" overrides an
								// earlier match on snow, wind or seismic in the same name.
								if (nome_cond.Contains("accidentali"))
								{
									durata = "media";
								}
								((XmlElement)ogn).SetAttribute("durata", durata);
								string sisma = "0";
								if (comb.Contains("sism"))
								{
									sisma = "1";
								}
								((XmlElement)ogn).SetAttribute("sisma", sisma);
								oCarico = new clCarico();
								try
								{
									oCarico.numero = ii;
									oCarico.descrizione = comb;
									oCarico.durata = 0;
									oCarico.nome = nome_cond;
									for (i = 0; i < oCarico.Arr_durate_carico.Length; i++)
									{
										// cerco tra le possibili durate del carico quella della descrizione
										try
										{
											if (durata.Substring(0, 3) == oCarico.Arr_durate_carico[i].Substring(0, 3))
											{
												oCarico.durata = i;
												break;
											}
										}
										catch
										{
										}
									}
									// An index taken from the duration table replaces the one
									// found by matching the three-letter prefix.
									if (nome_cond.Contains("neve") && i_durata_neve >= 0)
									{
										oCarico.durata = i_durata_neve;
									}
									if (nome_cond.Contains("vento") && i_durata_vento >= 0)
									{
										oCarico.durata = i_durata_vento;
									}
									if (sisma == "1")
									{
										oCarico.durata = oCarico.Arr_durate_carico.Length - 1;
										oCarico.combinazione_tipo = 2;
									}
									CondizioniCarico.Add(oCarico); // aggiungo condizioni di carico
								}
								catch
								{
								}
							}
							catch (Exception ex)
							{
								MessageBox.Show("Impossibile leggere la condizioni di carico correttamente: \n\n" + ex.Message);
							}
						}
						// The message lists which of snow and wind were taken from the report, and
						// it appears once after the table.
						comb = "Attenzione! La durata minima dei carichi per le singole condizioni di carico è stata dedotta dalla definizione.\nSi consiglia di verificare ";
						comb += "la durata assegnata di default alle delle combinazioni di carico non sismiche.\n";
						if (i_durata_neve >= 0 && i_durata_vento >= 0)
						{
							comb += "\n La durata delle azioni variabili neve e vento è stata dedotta dalla relazione di calcolo.\n";
						}
						else
						{
							if (i_durata_neve >= 0)
							{
								comb += "\n La durata dell'azione variabile neve è stata dedotta dalla relazione.\n";
							}
							if (i_durata_vento >= 0)
							{
								comb += "\n La durata dell'azione variabile vento è stata dedotta dalla relazione.\n";
							}
						}
						MessageBox.Show(comb, "durata carichi", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					if ((s == null))
					{
						break;
					}
					// This header test also matches the header of the second layout. When that
					// layout was skipped because conditions were already loaded, this block reads
					// the table instead and adds to CondizioniCarico without emptying it first.
					if ((s.Contains("CCE\tComm.\tTipo CCE\t")))
					{
						rowH = s.Split('\t');
						n = 0;
						int n_min = 1;
						if (n_min >= 0)
						{
							oN = oRoot.SelectSingleNode(xCondizioni_name);
							if ((oN == null))
							{
								oN = oD.CreateElement(xCondizioni_name);
								oRoot.AppendChild(oN);
							}
							// Rows need at least 5 characters and 2 fields. The seismic flag here
							// depends only on the description containing "sism".
							oN.RemoveAll();
							while (FG_loop)
							{
								s = fP1.ReadLine();
								if ((s == null) || s.Length < 5)
								{
									break;
								}
								row = s.Split('\t');
								if ((row.Length <= n_min))
								{
									break;
								}
								ogn = oD.CreateElement("condizione");
								oN.AppendChild(ogn);
								comb = row[n + 1].Trim();
								((XmlElement)ogn).SetAttribute("numero", row[n + 0].Trim());
								((XmlElement)ogn).SetAttribute("descrizione", comb);
								((XmlElement)ogn).SetAttribute("nome_breve", comb);
								string desc_low = row[n + 1].Trim().ToLower();
								string sisma = "0";
								if (desc_low.Contains("sism"))
								{
									sisma = "1";
								}
								((XmlElement)ogn).SetAttribute("sisma", sisma);
								oCarico = new clCarico();
								try
								{
									// The condition number is parsed from column 0. If the
									// conversion throws, the empty catch skips adding this
									// condition, but the XML element is still written.
									ii = clFunctionsGen.func_converti_string_to_int(row[n + 0].Trim());
									oCarico.numero = ii;
									oCarico.descrizione = desc_low;
									oCarico.durata = 0;
									oCarico.nome = comb;
									// Snow and wind are recognised only as whole words at the
									// start, middle or end of the description, and they take the
									// project's default duration indexes.
									if (desc_low.StartsWith("neve ") || desc_low.Contains(" neve ") || desc_low.EndsWith(" neve"))
									{
										oCarico.durata = frmMain.Progetto.stampe_import_ndurata_neve_default;
									}
									if (desc_low.StartsWith("vento ") || desc_low.Contains(" vento ") || desc_low.EndsWith(" vento"))
									{
										oCarico.durata = frmMain.Progetto.stampe_import_ndurata_vento_default;
									}
									if (sisma == "1")
									{
										oCarico.durata = oCarico.Arr_durate_carico.Length - 1;
										oCarico.combinazione_tipo = 2;
									}
									CondizioniCarico.Add(oCarico);
								}
								catch
								{
								}
								((XmlElement)ogn).SetAttribute("durata", oCarico.Arr_durate_carico[oCarico.durata]);
							}
						}
					}
					if ((s == null))
					{
						break;
					}

					// i_tcc is 1 when the combination table has a TCC column and 0 when it does
					// not. It shifts the type column and decides whether the type is read from
					// that column or deduced from the description.
					is_SLU = "";
					int i_tcc = -1;
					if (s.Contains("CC\tComm.\tTCC\tAn.\tBk"))
					{
						i_tcc = 1;
					}
					if (s.Contains("CC\tComm.\tAn.\tBk"))
					{
						i_tcc = 0;
					}
					if (i_tcc >= 0)
					{
						rowH = s.Split('\t');
						oN = oRoot.SelectSingleNode(xCombinazioni_name);
						if ((oN == null))
						{
							oN = oD.CreateElement(xCombinazioni_name);
							oRoot.AppendChild(oN);
						}
						oN1 = oRoot.SelectSingleNode(xCondizioni_name);
						if ((oN1 == null))
						{
							oN1 = oD.CreateElement(xCondizioni_name);
							oRoot.AppendChild(oN1);
						}
						ii = 0;
						n = 0;
						double[] coeffSLU = { 0d };
						FG_loop = true;
						string namef = "";
						List<double> listCoeffSLU = new List<double>();

						while (FG_loop)
						{
							s = fP1.ReadLine();
							if ((s == null))
							{
								break;
							}
							row = s.Split('\t');
							// A row whose field count differs from the header ends the table, so
							// wrapped or truncated lines stop the read.
							if ((row.Length != rowH.Length))
							{
								break;
							}
							// Rows with an empty first field are skipped without ending the table.
							if (!((row[0].Trim() == "")))
							{
								is_SLU = "SLU";
								if ((row.Length < 4))
								{
									break;
								}
								ogn = oD.CreateElement("combinazione");
								try
								{
									ii = clFunctionsGen.func_converti_string_to_int(row[n + 0].Trim());
									comb = row[n + 0].Trim();
									namef = row[n + 1].Trim();
									((XmlElement)ogn).SetAttribute("numero", comb);
									// Combinations described with "SND" get 1000 added to their
									// number. For example, "7" is stored as "1007".
									if (namef.Contains("SND"))
									{
										int n_temp = n_max + clFunctionsGen.func_converti_string_to_int(comb);
										comb = n_temp.ToString();
										((XmlElement)ogn).SetAttribute("numero", comb);
									}
									((XmlElement)ogn).SetAttribute("descrizione", namef);
									((XmlElement)ogn).SetAttribute("kmod", "");
									is_SLU = row[n + 1 + i_tcc].Trim();
									string is_SLU_orig = is_SLU;
									if (is_SLU.Contains("SLV"))
									{
										is_SLU = "SLV";
									}
									if (is_SLU.Contains("SLU"))
									{
										is_SLU = "SLU";
									}
									if (is_SLU.Contains("SND"))
									{
										is_SLU = "SLV";
									}
									if (i_tcc == 0)
									{
										// senza colonna TCC: deduco il tipo dalla descrizione
										comb = row[n + 1].Trim().ToLower();
										is_SLU = "SLU";
										if (comb.Contains("sisma"))
										{
											is_SLU = "SLV";
										}
									}
									// Only SLU and SLV combinations, including those mapped from
									// SND, are stored. Any other type is dropped before the
									// element is attached or any coefficients are collected.
									if (!(is_SLU.Contains("SLV") || is_SLU.Contains("SLU") || is_SLU_orig.Contains("SND")))
									{
										continue;
									}
									((XmlElement)ogn).SetAttribute("tipo", is_SLU);
									oN.AppendChild(ogn);
									// The duration text is the type column, or the description
									// column when there is no TCC column. SLV takes index 4.
									// Otherwise a text starting with "vento " or "neve " takes the
									// project's default index.
									string durata = row[n + 1 + i_tcc].ToLower().Trim();
									string sisma = "0";
									int i_durata = 0;
									if (is_SLU == "SLV")
									{
										sisma = "1";
										i_durata = 4; // indice dell'array di durate
									}
									else
									{
										if (durata.StartsWith("vento "))
										{
											i_durata = frmMain.Progetto.stampe_import_ndurata_vento_default;
										}
										if (durata.StartsWith("neve "))
										{
											i_durata = frmMain.Progetto.stampe_import_ndurata_neve_default;
										}
									}
									((XmlElement)ogn).SetAttribute("durata", oCarico.Arr_durate_carico[i_durata]);
									((XmlElement)ogn).SetAttribute("sisma", sisma);
									// The coefficient array always has one slot per load condition
									// known so far, all starting at 0.
									listCoeffSLU = new List<double>();
									for (i = listCoeffSLU.Count; i < CondizioniCarico.Count; i++)
									{
										// coefficiente per il carico
										listCoeffSLU.Add(0d);
									}
									int nCoeff = Math.Min(listCoeffSLU.Count, CondizioniCarico.Count);
									oCarico = new clCarico();
									coeffSLU = new double[nCoeff];
									for (i = 0; i < nCoeff; i++)
									{
										if (i < listCoeffSLU.Count)
										{
											coeffSLU[i] = listCoeffSLU[i];
										}
									}
									// The array is added to the list before it is filled. The list
									// holds the array itself, so the values written below still
									// appear in Coeff_comb_SLU.
									Coeff_comb_SLU.Add(coeffSLU);

									// coefficienti delle condizioni nella combinazione
									for (i = n + 5; i < rowH.Length; i++)
									{
										// Coefficients start at column 5 and are placed by
										// position: column 5 + k fills slot k. Columns past the
										// number of conditions throw, and the empty catch ignores
										// them.
										if (!(rowH[i].Trim() == ""))
										{
											dN = 0;
											try
											{
												dN = clFunctionsGen.func_converti_string_to_db(row[i].ToString());
												coeffSLU[i - n - 5] = dN;
											}
											catch
											{
											}
										}
									}
									try
									{
										oCarico.numero = ii;
										oCarico.descrizione = namef;
										oCarico.durata = i_durata;
										oCarico.combinazione_tipo = 0;
										// For a non-seismic combination the duration is the
										// largest duration index among the conditions with a
										// non-zero coefficient. For example, start 0, condition
										// durations [0, 2, 4] and coefficients [1.3, 1.5, 0] give
										// 2.
										if (sisma == "1")
										{
											oCarico.combinazione_tipo = 2;
											i_durata = 4;
										}
										else
										{
											// massima durata tra le condizioni presenti nella combinazione non sismica
											for (i = 0; i < CondizioniCarico.Count; i++)
											{
												if (i >= coeffSLU.Length)
												{
													break;
												}
												if (coeffSLU[i] != 0d && CondizioniCarico[i].durata > i_durata)
												{
													i_durata = CondizioniCarico[i].durata;
												}
											}
										}
										oCarico.durata = i_durata;
										// The combination number stored in the list is the parsed
										// original number, without the SND offset. The later
										// stress filter compares against these numbers.
										CombinazioniCarichi.Add(oCarico);
									}
									catch
									{
									}
								}
								catch
								{
								}
							}
						}
					}
					if ((s == null))
					{
						break;
					}
					ok_to_add = false;
					// This is the member-force table found inside the input report. Here the force
					// and moment units are read from the header line itself.
					if (s.Contains("Asta\tN1\tN2\tCC") && s.Contains("Tz") && s.Contains("Mz") && s.Contains("Ty") && s.Contains("My"))
					{
						ok_to_add = true;
					}
					if (ok_to_add)
					{
						// Asta    N1      N2      CC      X       Tz      Ty      My      Mz      Mx
						rowUM = s.Split('\t');
						// Both header arrays hold the same line, so dColFM is again the column
						// before Ty. It is found twice and gives the same value each time.
						rowH = s.Split('\t');
						string nome_asta = "asta";

						oNd = oRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
						if ((oNd == null))
						{
							oNd = oD.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
							oRoot.AppendChild(oNd);
						}
						oN = oNd.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
						if ((oN == null))
						{
							oN = oD.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
							oNd.AppendChild(oN);
						}
						// The same unit tests are used as in the semicolon table, except that
						// "<n>" is tested after "<dan>".
						UMMF = 0;
						UMF = 0;
						dN = 1;

						// leggo il fattore di conversione di tutti i valori della forza

						if (s.ToLower().Contains("<kg>"))
						{
							UMF = dN / 100;
						}
						if (s.ToLower().Contains("<t>"))
						{
							UMF = 10;
						}
						if (s.ToLower().Contains("<kn>"))
						{
							UMF = 1;
						}
						if (s.ToLower().Contains("<dan>"))
						{
							UMF = dN / 100;
						}
						if (s.ToLower().Contains("<n>"))
						{
							UMF = dN / 1000;
						}

						int dColFM = 0;
						for (i = 0; i < rowUM.Length; i++)
						{
							// qui identifico la posizione dei valori F e M
							if (rowUM[i].Contains("Ty"))
							{
								dColFM = i - 1; // la colonna precedente è N: forza normale
							}
							if (rowUM[i].Contains("Mz"))
							{
								comb = rowUM[i]; // unità di misura dei momenti
								if (comb.ToLower().Contains("<kgm>"))
								{
									UMMF = dN / 100;
								}
								if (comb.ToLower().Contains("<kgmm>"))
								{
									UMMF = dN / 100000;
								}
								if (comb.ToLower().Contains("<kgcm>"))
								{
									UMMF = dN / 10000;
								}
								if (comb.ToLower().Contains("<danm>"))
								{
									UMMF = dN / 100;
								}
								if (comb.ToLower().Contains("<danmm>"))
								{
									UMMF = dN / 100000;
								}
								if (comb.ToLower().Contains("<dancm>"))
								{
									UMMF = dN / 10000;
								}
								if (comb.ToLower().Contains("<nm>"))
								{
									UMMF = dN / 1000;
								}
								if (comb.ToLower().Contains("<nmm>"))
								{
									UMMF = dN / 1000000;
								}
								if (comb.ToLower().Contains("<ncm>"))
								{
									UMMF = dN / 100000;
								}
								if (comb.ToLower().Contains("<knm>"))
								{
									UMMF = 1;
								}
								if (comb.ToLower().Contains("<knmm>"))
								{
									UMMF = dN / 1000;
								}
								if (comb.ToLower().Contains("<kncm>"))
								{
									UMMF = dN / 100;
								}
								break;
							}
						}
						((XmlElement)oN).SetAttribute("scalaM_orig", UMMF.ToString());
						((XmlElement)oN).SetAttribute("scalaF_orig", UMF.ToString());
						((XmlElement)oN).SetAttribute("UM", "kN");
						((XmlElement)oN).SetAttribute("UMm", "kNm");
						((XmlElement)oN).SetAttribute("UM_orig", um.Split('*')[0].Trim());
						((XmlElement)oN).SetAttribute("UMm_orig", um);
						FG_loop = true;
						ii = 0;
						for (i = 0; i < rowH.Length; i++)
						{
							if (rowH[i].Contains("Ty"))
							{
								dColFM = i - 1;
							}
						}
						// With dColFM below 1 there is no column for X before N, so the rows are
						// left unread.
						if ((dColFM < 1))
						{
							FG_loop = false;
						}
						string An_ind = "";
						// When combinations are loaded, only rows whose combination number matches
						// one of them are kept. With none loaded, every row is kept.
						int nn_comba_max = CombinazioniCarichi.Count;
						string asta_prec = "";
						string asta_corrente = "";
						while (FG_loop)
						{
							s = fP1.ReadLine();
							if ((s == null || s.Length < 5))
							{
								break; // fine tabulato Modest
							}
							row = s.Split('\t');
							if ((row.Length < 10))
							{
								break;
							}
							// The one-column shift for a blank first field is worked out only
							// while ii is 0. ii is reset to 0 before each combination lookup.
							if ((ii == 0))
							{
								n = 0;
								if ((row[0].Trim() == ""))
								{
									n = 1;
								}
							}
							comb = "";

							if (row.Length > dColFM + 6)
							{
								try
								{
									if (nn_comba_max > 0)
									{
										ii = 0;
										comb = row[n + 3].Trim();
										foreach (clCarico oComb in CombinazioniCarichi)
										{
											if ((oComb.numero.ToString() == comb))
											{
												ii = oComb.numero;
												break; // leggo solo le combinazioni di carico caricate in input
											}
										}
										if ((ii == 0))
										{
											continue;
										}
									}
									// X is the column before N. A new element starts when X is 0
									// or when the key member-N1-N2-CC changes. For example,
									// "12-3-4-5" after "12-3-4-4" starts a new element even if X
									// is not 0.
									dN = clFunctionsGen.func_converti_string_to_db(row[n + dColFM - 1].Trim());
									asta_corrente = row[n + 0].Trim() + "-" + row[n + 1].Trim() + "-" + row[n + 2].Trim() + "-" + row[n + 3].Trim();
									An_ind = "fin";
									if ((dN == 0) || (asta_prec != asta_corrente))
									{
										ogn = oD.CreateElement("asta");
										oN.AppendChild(ogn);
										((XmlElement)ogn).SetAttribute("numero", row[n].Trim());
										((XmlElement)ogn).SetAttribute("comb", row[n + 3].Trim());
										An_ind = "in";
									}
									((XmlElement)ogn).SetAttribute("Nodo_in", row[n + 1].Trim());
									((XmlElement)ogn).SetAttribute("Nodo_fin", row[n + 2].Trim());

									// Values are read in the same order as in the semicolon table
									// and stored as N, Vx, My, Vy, Mx and Mz. Moments at the start
									// end have their sign reversed.
									i = n + dColFM;
									comb = row[i++].Trim();
									dN = clFunctionsGen.func_converti_string_to_db(comb) * UMF;
									((XmlElement)ogn).SetAttribute("N_" + An_ind, dN.ToString());
									comb = row[i++].Trim();
									dN = clFunctionsGen.func_converti_string_to_db(comb) * UMF;
									((XmlElement)ogn).SetAttribute("Vx_" + An_ind, dN.ToString());
									comb = row[i++].Trim();
									dN = clFunctionsGen.func_converti_string_to_db(comb) * UMMF;
									if (An_ind == "in")
									{
										dN = -dN;
									}
									((XmlElement)ogn).SetAttribute("My_" + An_ind, dN.ToString());
									comb = row[i++].Trim();
									dN = clFunctionsGen.func_converti_string_to_db(comb) * UMF;
									((XmlElement)ogn).SetAttribute("Vy_" + An_ind, dN.ToString());
									comb = row[i++].Trim();
									dN = clFunctionsGen.func_converti_string_to_db(comb) * UMMF;
									if (An_ind == "in")
									{
										dN = -dN;
									}
									((XmlElement)ogn).SetAttribute("Mx_" + An_ind, dN.ToString());
									comb = row[i++].Trim();
									dN = clFunctionsGen.func_converti_string_to_db(comb) * UMMF;
									if (An_ind == "in")
									{
										dN = -dN;
									}
									((XmlElement)ogn).SetAttribute("Mz_" + An_ind, dN.ToString());
									asta_prec = asta_corrente;
								}
								catch (Exception ex)
								{
									MessageBox.Show("impossibile leggere i dati dell'elemento " + nome_asta + " : \n" + ex.Message);
								}
							}
						}
					}
					if ((s == null))
					{
						break;
					}

					// Each pass ends by reading a new line, whichever table was found. The loop
					// stops on end of file.
					s = fP1.ReadLine();
					if ((s == null))
					{
						break;
					}
					// Lets the form process pending UI messages between lines during a long
					// import.
					System.Windows.Forms.Application.DoEvents();
					// loop finchè ci sono righe nel file TXT
				}

				// In input mode this node has already been removed, so this only applies to an
				// earlier node kept in other modes. The values come from the array reallocated at
				// the start.
				oNd = oRoot.SelectSingleNode("REAZIONI_VINCOLARI");
				if ((oNd != null))
				{
					ii = 0;
					((XmlElement)oNd).SetAttribute("UM", Reazioni_Vincolari_Max[ii, 0]);
					ii = ii + 1;
					((XmlElement)oNd).SetAttribute("Fx_max", Reazioni_Vincolari_Max[ii, 0]);
					((XmlElement)oNd).SetAttribute("Fx_max_nodo3D", Reazioni_Vincolari_Max[ii, 1]);
					((XmlElement)oNd).SetAttribute("Fx_max_comb", Reazioni_Vincolari_Max[ii, 2]);
					ii = ii + 1;
					((XmlElement)oNd).SetAttribute("Fy_max", Reazioni_Vincolari_Max[ii, 0]);
					((XmlElement)oNd).SetAttribute("Fy_max_nodo3D", Reazioni_Vincolari_Max[ii, 1]);
					((XmlElement)oNd).SetAttribute("Fy_max_comb", Reazioni_Vincolari_Max[ii, 2]);
					ii = ii + 1;
					((XmlElement)oNd).SetAttribute("Fxy_max", Reazioni_Vincolari_Max[ii, 0]);
					((XmlElement)oNd).SetAttribute("Fxy_max_nodo3D", Reazioni_Vincolari_Max[ii, 1]);
					((XmlElement)oNd).SetAttribute("Fxy_max_comb", Reazioni_Vincolari_Max[ii, 2]);
					ii = ii + 1;
					((XmlElement)oNd).SetAttribute("Fz_max", Reazioni_Vincolari_Max[ii, 0]);
					((XmlElement)oNd).SetAttribute("Fz_max_nodo3D", Reazioni_Vincolari_Max[ii, 1]);
					((XmlElement)oNd).SetAttribute("Fz_max_comb", Reazioni_Vincolari_Max[ii, 2]);
					ii = ii + 1;
					((XmlElement)oNd).SetAttribute("Mx_max", Reazioni_Vincolari_Max[ii, 0]);
					((XmlElement)oNd).SetAttribute("Mx_max_nodo3D", Reazioni_Vincolari_Max[ii, 1]);
					((XmlElement)oNd).SetAttribute("Mx_max_comb", Reazioni_Vincolari_Max[ii, 2]);
					ii = ii + 1;
					((XmlElement)oNd).SetAttribute("My_max", Reazioni_Vincolari_Max[ii, 0]);
					((XmlElement)oNd).SetAttribute("My_max_nodo3D", Reazioni_Vincolari_Max[ii, 1]);
					((XmlElement)oNd).SetAttribute("My_max_comb", Reazioni_Vincolari_Max[ii, 2]);
					ii = ii + 1;
					((XmlElement)oNd).SetAttribute("Mz_max", Reazioni_Vincolari_Max[ii, 0]);
					((XmlElement)oNd).SetAttribute("Mz_max_nodo3D", Reazioni_Vincolari_Max[ii, 1]);
					((XmlElement)oNd).SetAttribute("Mz_max_comb", Reazioni_Vincolari_Max[ii, 2]);
					Reazioni_Vincolari_Max[0, 1] = "";
				}
				if ((modo == "" || modo == "input"))
				{
					// importo le combinazioni generate
					int TotOK = CombinazioniCarichi.Count;
					int tot_carichi = 0;
					// The number of rows comes from the last coefficient array, which has one slot
					// for each condition loaded when that combination was read.
					if (Coeff_comb_SLU.Count > 0)
					{
						tot_carichi = Coeff_comb_SLU[Coeff_comb_SLU.Count - 1].Length;
					}
					if ((TotOK == 0 || tot_carichi == 0))
					{
						comb = "Attenzione! \n";
						if ((TotOK == 0))
						{
							comb += "Non è stato possibile leggere le combinazioni di carico.\n";
						}
						if ((tot_carichi == 0))
						{
							comb += "Non è stato possibile leggere le condizioni di carico.\n";
						}
						comb += "\n Verificare di aver stampato nella relazione anche le combinazioni dei carichi SLU";
						MessageBox.Show(comb);
					}
					else
					{
						try
						{
							// Row i holds condition i's name in column 0 followed by one
							// coefficient per combination. For example, 2 conditions and 3
							// combinations give a 2 × 4 grid.
							Matr_Comb_carichi = new string[tot_carichi, TotOK + 1];
							for (i = 0; i < tot_carichi; i++)
							{
								Matr_Comb_carichi[i, 0] = CondizioniCarico[i].nome;
								for (var iC = 0; iC < TotOK; iC++)
								{
									comb = "0";
									// A combination whose array is shorter than the row index gets
									// "0".
									if (i < Coeff_comb_SLU[iC].Length)
									{
										comb = Coeff_comb_SLU[iC][i].ToString();
									}
									Matr_Comb_carichi[i, iC + 1] = comb;
								}
							}
						}
						catch
						{
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Errore nella lettura dei dati dei tabulati Modest. \n " + ex.Message);
			}
			finally
			{
				// The reader is closed even when parsing throws, so the temporary file can be
				// deleted below.
				fP1.Close();
				fP1.Dispose();
			}
			// salva su file XML risultati delle conversioni
			try
			{
				// The XML is saved after a read error as well, so tables read before the failure
				// are kept.
				oD.Save(file_xml);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Impossibile salvare il file dati Modest\n" + ex.Message);
			}
			salva_dati(true);
			using (StreamReader fP = File.OpenText(FileIn))
			{
				fP.Close();
				fP.Dispose();
			} // chiudo e cancello file appena importato
			try
			{
				// FileIn and fileTxt are the same path. Failures to delete are ignored.
				File.Delete(FileIn);
				File.Delete(fileTxt);
			}
			catch
			{
			}
			// The form is refreshed for members and saved is cleared, so the imported data counts
			// as unsaved changes.
			imposta_form("asta");
			this.PG1_compila("", "");
			saved = false;
			comb = "";
			// If no member forces were read, the user is asked whether to load them now. In stress
			// mode this is asked only when the result node exists but is empty.
			oNd = oRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
			if ((oNd == null) && modo != "sollecitazioni")
			{
				comb = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
			}
			if (oNd != null)
			{
				if (oNd.ChildNodes.Count == 0)
				{
					comb = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
				}
			}
			if (comb != "")
			{
				DialogResult fdres = MessageBox.Show(comb, "import dati sollecitazioni Modest", MessageBoxButtons.YesNo);
				if (fdres == DialogResult.Yes)
				{
					// Answering Yes starts a stress import of the Modest report through
					// carica_dati_SwGen.
					carica_dati_SwGen("", "sollecitazioni", "modest");
				}
			}
		}
	}
}
