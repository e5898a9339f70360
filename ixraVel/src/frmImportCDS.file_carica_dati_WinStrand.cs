/*
 * Imports a structural report into the XML data file. Each pass of the outer loop converts the
 * chosen RTF report to tab-separated text with file_RTF_txt and scans it line by line. A chain of
 * heading tests turns each recognized table into elements under ROOT and fills CondizioniCarico
 * and CombinazioniCarichi. All handlers share the current line str: a handler that stops on a
 * non-table line leaves it there for the later tests, and rileggi sends it back to the first test.
 * Load cases must come before the combination tables, and those before the member forces, because
 * later tables look up earlier ones.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace ixraVel
{
	public partial class frmImportCDS : System.Windows.Forms.Form
	{
		#region write file in formato/esito winstrand
		/// <summary>
		/// Imports one report into the XML data file according to modo: "input" or "" reads the
		/// full model, "sollecitazioni" reads it again, replacing it, for the member end forces,
		/// "combinazioni" reads only load cases and combinations. The outer loop re-runs the
		/// import when the user agrees to read combinations or forces from a further report; every
		/// pass re-reads the chosen report and rewrites the XML file.
		/// </summary>
		private void file_carica_dati_WinStrand(string modo)
		{
			//*******************************************************
			// lettura del file di testo con esportazione dati winstrand
			//*******************************************************
			//
			// aggiunto il 26/09/209 per la gestione degli imput/outputs
			// in presenza di RTF locked
			while (true)
			{
				// A random suffix in 0..99999 gives each pass its own converted text file. For
				// example "prog.dat" becomes "prog_WinStrand_4821.dat".
				Random rnd = new System.Random();
				string sdir_orig = fileDat;
				string str_ext = ".dat";
				string str_new = "_WinStrand_";
				int rand_numb = rnd.Next(0, 100000);
				// ChangeExtension with null drops the extension and its dot, so the converted text
				// lands beside fileDat with only its name changed. The same path is deleted again
				// after the XML is saved.
				string ssdir = Path.ChangeExtension(sdir_orig, null) + str_new + rand_numb.ToString() + str_ext;

				statuslabel.Visible = true;
				statuslabel.Text = "lettura dati dalle stampe WinStrand - " + fileSwGen + " in corso....";

				// fileRTF is also written to ROOT's fileRTF attribute below, so the XML records
				// which report this pass read. Only the combinations mode reads
				// fileSwGen_Sollecitazioni, the file picked in the prompt at the end of a pass;
				// the other modes read fileSwGen.
				fileRTF = fileSwGen;
				if (modo == "combinazioni")
				{
					fileRTF = fileSwGen_Sollecitazioni;
				}
				// A negative result from the conversion ends the whole import at once, before the
				// XML file is loaded or written.
				int ret = file_RTF_txt(fileRTF, ssdir);
				if (ret < 0) return;
				string ssss = ssdir;
				// The conversion can return without error and still leave no text file, so the
				// output path is checked separately.
				if (!File.Exists(ssss))
				{
					System.Windows.Forms.MessageBox.Show("Impossibile leggere il file " + ssss, "warning");
					return;
				}
				StreamReader DBF_file;
				using (DBF_file = new StreamReader(ssss))
				{
					DBF_file.Close();
					DBF_file.Dispose();
				}

				try
				{
					DBF_file = new StreamReader(ssss);
				}
				catch (Exception err)
				{
					System.Windows.Forms.MessageBox.Show("impossibile aprire il file di testo per dati WinStrand. \n" + err.Message);
				}

				string str;
				string[] str_arr, str_a2;
				str = "";
				string[] str_arr_orig;
				string descrizione;
				string UM = "";
				bool EOS = true;
				int noff = 0;
				int i;
				XmlNode xn;
				XmlNode xnode_r, xnode_r1;

				descrizione = "";

				XmlDocument datiXd = new XmlDocument();
				// With no resolver, DTDs and external entities named in the XML file are not
				// fetched while it loads.
				datiXd.XmlResolver = null;
				string filexml = fileXmlSwGen_temp;
				// The forces mode needs an XML file left by an earlier input import; without one
				// the import stops before anything is created.
				if (!File.Exists(filexml) && modo == "sollecitazioni")
				{
					System.Windows.Forms.MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
					return;
				}

				if (!File.Exists(filexml))
				{
					// If the file is still missing after crea_xmlDatiCDS, the next test stops the
					// import with a message.
					crea_xmlDatiCDS();
				}
				if (!File.Exists(filexml))
				{
					System.Windows.Forms.MessageBox.Show("Impossibile creare il file di dati WinStrand");
					return;
				}
				datiXd.Load(filexml);
				// A loaded document without a ROOT element gets one appended, so every section
				// written below hangs from ROOT.
				XmlNode rootProgetto = datiXd.SelectSingleNode("ROOT");
				if (rootProgetto == null)
				{
					rootProgetto = datiXd.CreateElement("ROOT");
					datiXd.AppendChild(rootProgetto);
				}
				((XmlElement)rootProgetto).SetAttribute("fileRTF", fileRTF);
				((XmlElement)rootProgetto).SetAttribute("sw", "WinStrand");

				string type1 = "";
				int n_cond = 0;
				int ntable = 0;
				int nread = 0;
				double scalaF = 0, scalaM = 0;
				double d1 = 0;
				// Eight rows by three columns, read only by the REAZIONI_VINCOLARI block after the
				// scan. Row 0 holds the unit and rows 1 to 7 the values written as Fx, Fy, Fxy,
				// Fz, Mx, My and Mz maxima. The columns hold value, node and combination. The
				// array is created anew on every pass.
				Reazioni_Vincolari_Max = new string[8, 3];
				Reazione_Vincolare_Max = new clCarico();
				// Both lists are emptied on every pass, the combinations pass included, so they
				// describe only the report read now. n_cond restarts at 0 with them, which keeps
				// load case numbers aligned with list order.
				CombinazioniCarichi.Clear();
				CondizioniCarico.Clear();

				ListCoeffCombinazioni = new System.Collections.Generic.List<clCombinazioneCarico>();
				clCarico ccc = new clCarico();
				// Set by any of the three combination tables. If it is still false after the scan,
				// the user is offered another report to read combinations from.
				bool letto_comb_calcolo = false;

				// A full input import, and the forces pass that re-reads the whole report, drop every
				// imported section, so re-importing a report never duplicates materials, sections,
				// nodes or members.
				if (modo == "input" || modo == "" || modo == "sollecitazioni")
				{
					xn = rootProgetto.SelectSingleNode("ARCHIVIO_MATERIALI");
					if (xn != null) xn.ParentNode.RemoveChild(xn);

					xn = rootProgetto.SelectSingleNode("ARCHIVIO_SEZIONI");
					if (xn != null) xn.ParentNode.RemoveChild(xn);

					xn = rootProgetto.SelectSingleNode("NODI3D");
					if (xn != null) xn.ParentNode.RemoveChild(xn);

					xn = rootProgetto.SelectSingleNode("ASTE");
					if (xn != null) xn.ParentNode.RemoveChild(xn);

					xn = rootProgetto.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
					if (xn != null) xn.ParentNode.RemoveChild(xn);

					xn = rootProgetto.SelectSingleNode(xCombinazioni_name);
					if (xn != null) xn.ParentNode.RemoveChild(xn);

					xn = rootProgetto.SelectSingleNode(xCondizioni_name);
					if (xn != null) xn.ParentNode.RemoveChild(xn);
				}
				// The forces pass also replaces the end forces.
				if (modo == "sollecitazioni")
				{
					xn = rootProgetto.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
					if (xn != null) xn.ParentNode.RemoveChild(xn);
				}
				// Only the combination and load case nodes are dropped here, so the model already
				// imported from the first report stays in the file while the second report
				// supplies the combinations.
				if (modo == "combinazioni")
				{
					xn = rootProgetto.SelectSingleNode(xCombinazioni_name);
					if (xn != null) xn.ParentNode.RemoveChild(xn);
					xn = rootProgetto.SelectSingleNode(xCondizioni_name);
					if (xn != null) xn.ParentNode.RemoveChild(xn);
				}
				// Created before the scan so that the section archive exists even when the report
				// has no section table.
				xnode_r1 = rootProgetto.SelectSingleNode("ARCHIVIO_SEZIONI");
				if (xnode_r1 == null)
				{
					xnode_r1 = datiXd.CreateElement("ARCHIVIO_SEZIONI");
					rootProgetto.AppendChild(xnode_r1);
				}

				
				try
				{
					str = DBF_file.ReadLine();
					// last_table names the element family of the block being read. It holds
					// "pilastro", "trave", "shell" or the first word of a section list heading,
					// and it is copied into the materials, sections and members read after it.
					string last_table = "";
					// iread records which layout the last header had. The nodes and load case
					// handlers set it, and the nodes handler keeps whatever value an earlier table
					// left when its header matches neither form.
					int iread = 1;
					// rileggi is set when a table ends on a short non-blank line. The handler then
					// continues the outer loop without reading, so that same line is tested again
					// against every heading from the top.
					bool rileggi = false;
					while (str != null)
					{
						// Any "elementi tipo" heading first clears last_table, so a family other
						// than the two matched next leaves it empty. Example: "Elementi tipo
						// Pilastro" trims and lowercases to "elementi tipo pilastro" and sets
						// "pilastro".
						if (str.ToLower().Trim().StartsWith("elementi tipo"))
						{
							last_table = "";
						}
						if (str.ToLower().Trim() == "elementi tipo pilastro")
						{
							last_table = "pilastro";
						}
						if (str.ToLower().Trim() == "elementi tipo trave")
						{
							last_table = "trave";
						}
						if (str.ToLower().Trim() == "elementi a 4 nodi")
						{
							last_table = "shell";
						}
						if (str.ToLower().Contains("elementi tipo"))
						{
							type1 = "trave";
						}
						// Blank lines are skipped, and the first non-blank line is only inspected;
						// it never becomes a material. The inner loop reads the data rows that
						// follow it.
						if (str.Trim().ToLower() == "lista materiali introdotti:")
						{
							iread = 0;
							do
							{
								str = DBF_file.ReadLine();
							}
							while (str != null && str.Trim() == "");
							if (str == null) break;
							str_arr_orig = str.Split('\t');
							str_arr = str.Split(new Char[] { '\t' });
							xnode_r = rootProgetto.SelectSingleNode("ARCHIVIO_MATERIALI");
							if (xnode_r == null)
							{
								xnode_r = datiXd.CreateElement("ARCHIVIO_MATERIALI");
								rootProgetto.AppendChild(xnode_r);
							}
							noff = 0;
							if (str_arr[0].Trim() == "") noff = 1;
							UM = "";

							((XmlElement)xnode_r).SetAttribute("UM", UM);
							string[] header = str.Split(new Char[] { '\t' });

							EOS = true;
							nread = 0;
							ntable = 0;
							while (EOS)
							{
								/*
								  Lista materiali introdotti:
										1	Legno C24         =      11000./      13.000 kN/mc      A=3         0.0          0.0       0.0
										2	Legno GL24h       =      11600./      13.700 kN/mc      A=3         0.0          0.0       0.0
										3	Acciaio A 36      =    2000000./      78.500 kN/mc      A=3         0.0          0.0       0.0

									 Parola chiave mancante
									 Lista politensioni built-up introdotte:

									#	Descrizione                       	Tipo         Materiali
									.LISTMP.ASCC

								*/
								str = DBF_file.ReadLine();
								// The list ends at end of file, at a line shorter than 5
								// characters, or at a line with fewer than 7 tab-separated fields.
								if (str == null || str.Length < 5) break;
								str_a2 = str.Split(new Char[] { '\t' });
								if (str_a2.Length < 7) break;
								// A row with a blank first field is not stored. The line after it
								// is read only to test for the end of the list, and the loop top
								// then reads the next one.
								if (str_a2[0].Trim() != "")
								{
									try
									{
										xn = datiXd.CreateElement("materiale");
										xnode_r.AppendChild(xn);
										((XmlElement)xn).SetAttribute("numero", str_a2[0].Trim());
										descrizione = str_a2[1].Trim();
										((XmlElement)xn).SetAttribute("descrizione", descrizione);
										string type = "";
										// Only descriptions containing "legno" are typed as wood.
										// In this table every other material keeps an empty type
										// and an empty class.
										if (descrizione.ToLower().Contains("legno"))
										{
											type = "legno";
										}
										((XmlElement)xn).SetAttribute("tipo", type);

										string classe = "";
										if (type == "legno")
										{
											// The class is the description without "legno" and
											// spaces, with every c, gl and d uppercased. Example:
											// "Legno GL24h" becomes "gl24h" and then "GL24h";
											// "Legno C24" becomes "C24".
											classe = descrizione.ToLower().Replace("legno", "").Replace(" ", "");
											classe = classe.Replace("c", "C").Replace("gl", "GL").Replace("d", "D");// Gl24h
											//determina se la classe estratta dalla desrizione del materiale gia esiste nell'archivio
											bool trovato = false;
											// The exact match ignores case, so "c24" counts as the
											// archived "C24", but classe keeps the spelling built
											// above.
											foreach (clMaterialeLegno mat in frmMain.ArchivioMaterialeLegno)
											{
												if (mat.classe.ToLower() == classe.ToLower())
												{
													trovato = true;
													break;
												}
											}
											// Without an exact match, the first archived class
											// that the extracted text contains is taken, in the
											// archive's spelling. Example: if the archive holds
											// "C24", an extracted "C24S" becomes "C24". Empty
											// archive classes are passed over, since every text
											// contains the empty string.
											if (!trovato)
											{
												descrizione = classe;
												foreach (clMaterialeLegno mat in frmMain.ArchivioMaterialeLegno)
												{
													if (mat.classe.Trim() != "")
													{
														if (descrizione.ToLower().Contains(mat.classe.ToLower()))
														{
															classe = mat.classe;
															trovato = true;
															break;
														}
													}
												}
											}
											// When neither test finds a class, GL24h is assigned
											// and a warning quoting the original description is
											// shown for this material.
											if (!trovato)
											{
												classe = "GL24h";
												descrizione = "Attenzione! non è stato possibile determinare la classe del materiale legno : ";
												descrizione = descrizione + str_a2[1].Trim() + "\n\n";
												descrizione += " Verrà assegnata in automatico la classe Gl24h di default.\n";
												descrizione += " Sarà possibile modificare successivamente la classe nella definizione delle caratteristiche delle aste nelle singole unioni";
												System.Windows.Forms.MessageBox.Show(descrizione, "WARNING : classe legno non definita", MessageBoxButtons.OK, MessageBoxIcon.Warning);
											}
										}
										((XmlElement)xn).SetAttribute("classe", classe);
									}
									catch (Exception err)
									{
										System.Windows.Forms.MessageBox.Show("impossibile leggere l'archivio materiali \n" + err.Message);
									}
								}
								else
								{
									str = DBF_file.ReadLine();
									if (str == null || str.Length < 7) break;
								}
							}
						}
						if (str == null) break;

						// A second layout of the material table. The description comes from column
						// 5, the element family from last_table, and the class is derived for
						// every material, wood or not.
						if (str.Trim() == "Caratteristiche dei Materiali:")
						{
							do
							{
								str = DBF_file.ReadLine();
							}
							while (str != null && str.Trim() == "");
							if (str == null) break;
							str_arr_orig = str.Split('\t');
							str_arr = str.Split(new Char[] { '\t' });
							xnode_r = rootProgetto.SelectSingleNode("ARCHIVIO_MATERIALI");
							if (xnode_r == null)
							{
								xnode_r = datiXd.CreateElement("ARCHIVIO_MATERIALI");
								rootProgetto.AppendChild(xnode_r);
							}
							noff = 0;
							if (str_arr[0].Trim() == "") noff = 1;
							UM = "";
							((XmlElement)xnode_r).SetAttribute("UM", UM);
							string[] header = str.Split(new Char[] { '\t' });

							EOS = true;
							nread = 0;
							ntable = 0;
							while (EOS)
							{
								/*
								 Caratteristiche dei Materiali:
								#	Modulo di Young [kN/mq]	Coefficienti termici [1/°C]                          	Resistenze [kN/mq]	Densita` [kN/mc]     	Descrizione
								#                     	Direzione locale 1x1	Direzione locale 2x2	Direzione locale 3x3	Trazione	Taglio    	Compressione 	Normale    	Tangenz.   	Normale    	Tangenziale
									1         	Legno C24     	1.1e+007  	1.2e-005  	1.2e-005  	1.2e-005  	1.4e+004  	1.4e+004  	2.4e+004  	1.4e+004  	2.2e+004  	1.4e+004  	5e+006    	8e+006    	.01       	0.13      	Nessuna
							*/
								str = DBF_file.ReadLine();
								// The end rules are the same as for the first material list: end
								// of file, a line under 5 characters, or fewer than 7 fields.
								if (str == null || str.Length < 5) break;
								str_a2 = str.Split(new Char[] { '\t' });
								if (str_a2.Length < 7) break;

								if (str_a2[0].Trim() != "")
								{
									try
									{
										xn = datiXd.CreateElement("materiale");
										xnode_r.AppendChild(xn);
										((XmlElement)xn).SetAttribute("numero", str_a2[0].Trim());
										descrizione = str_a2[5].Trim();
										((XmlElement)xn).SetAttribute("descrizione", descrizione);
										string type = "";
										if (descrizione.ToLower().Contains("legno"))
										{
											type = "legno";
										}
										((XmlElement)xn).SetAttribute("tipo", type);
										((XmlElement)xn).SetAttribute("tipo_elemento", last_table);

										string classe = "";
										{
											//WinStrand_Caratteristiche_dei_materiali
											classe = descrizione.ToLower().Replace("legno", "").Replace(" ", "");
											// Class extraction works as in the first list. Example
											// for a non-wood material: "Acciaio A 36" becomes
											// "acciaioa36" and then "aCCiaioa36", which is stored
											// as the class when no archived class matches it.
											classe = classe.Replace("c", "C").Replace("gl", "GL").Replace("d", "D");// Gl24h
																													//determina se la classe estratta dalla desrizione del materiale gia esiste nell'archivio
											bool trovato = false;
											foreach (clMaterialeLegno mat in frmMain.ArchivioMaterialeLegno)
											{
												if (mat.classe.ToLower() == classe.ToLower())
												{
													trovato = true;
													break;
												}
											}
											if (!trovato)
											{
												descrizione = classe;
												foreach (clMaterialeLegno mat in frmMain.ArchivioMaterialeLegno)
												{
													if (mat.classe.Trim() != "")
													{
														if (descrizione.ToLower().Contains(mat.classe.ToLower()))
														{
															classe = mat.classe;
															trovato = true;
															break;
														}
													}
												}
											}
											// The default class and its warning apply only to
											// materials typed as wood; other materials keep the
											// extracted text.
											if (!trovato && type == "legno")
											{
												classe = "GL24h";
												descrizione = "Attenzione! non è stato possibile determinare la classe del materiale legno : ";
												descrizione = descrizione + str_a2[1].Trim() + "\n\n";
												descrizione += " Verrà assegnata in automatico la classe Gl24h di default.\n";
												descrizione += " Sarà possibile modificare successivamente la classe nella definizione delle caratteristiche delle aste nelle singole unioni";
												System.Windows.Forms.MessageBox.Show(descrizione, "WARNING : classe legno non definita", MessageBoxButtons.OK, MessageBoxIcon.Warning);
											}
											// A material whose extracted class matches the wood
											// archive is typed as wood even without "legno" in its
											// description.
											if (trovato && type != "legno")
											{
												((XmlElement)xn).SetAttribute("tipo", "legno");
											}
										}
										((XmlElement)xn).SetAttribute("classe", classe);
									}
									catch (Exception err)
									{
										System.Windows.Forms.MessageBox.Show("impossibile leggere l'archivio materiali \n" + err.Message);
									}
								}
								else
								{
									str = DBF_file.ReadLine();
									if (str == null || str.Length < 7) break;
								}
							}
						}
						if (str == null) break;
						// This table is read only inside a pillar or beam block. Elsewhere the
						// heading is ignored and the outer loop moves on.
						if (str.Trim() == "Sezioni Impiegate:")
						{
							if (last_table == "pilastro" || last_table == "trave")
							{
								str_arr_orig = str.Split('\t');
								// The line right after the heading is taken as the column header,
								// without skipping blanks. A blank first field there shifts every
								// column read below by one through noff.
								str = DBF_file.ReadLine();// header
								str_arr = str.Split(new Char[] { '\t' });
								xnode_r = rootProgetto.SelectSingleNode("ARCHIVIO_SEZIONI");
								if (xnode_r == null)
								{
									xnode_r = datiXd.CreateElement("ARCHIVIO_SEZIONI");
									rootProgetto.AppendChild(xnode_r);
								}
								noff = 0;
								if (str_arr[0].Trim() == "") noff = 1;
								UM = "";
								((XmlElement)xnode_r).SetAttribute("UM", UM);

								EOS = true;
								nread = 0;
								ntable = 0;
								// mun converts section sizes to millimetres: 10 for [cm], 1 for
								// [mm] and 1000 for [m]. It is chosen from the first row only,
								// because that row leaves UM non-empty.
								double mun = 1;
								while (EOS)
								{
									/*
									 Sezioni Impiegate:
										#	Tipo	Tipo elem.	Materiale   	Dim. [cm]    	Prop. mecc.
										1	R	Elementi Tipo Pilastro	Acciaio A 3         	L60x54/4/4	L60x54/4/4 [mm]	Calcolata

									  Lista sezioni introdotte:	Catal.=	Nessun archivio di riferimento
										#	Mat.	Tipo	Caratteristiche
										2	  1	R	h = 5*, b = 10*
									*/
									str = DBF_file.ReadLine();
									// An empty line or end of file closes the table. A short
									// non-blank line closes it too but sets rileggi so it is
									// tested as a heading. A row with fewer than 5 fields closes
									// it without a retest.
									if (str == null || str.Trim() == "") break;
									if (str.Length < 5) { rileggi = true; break; }
									str_a2 = str.Split(new Char[] { '\t' });
									if (str_a2.Length < 5) break;
									if (str_a2[noff].Trim() != "")
									{
										try
										{
											xn = datiXd.CreateElement("sezione");
											xnode_r.AppendChild(xn);
											((XmlElement)xn).SetAttribute("numero", str_a2[noff].Trim());
											if (UM == "")
											{
												descrizione = str_a2[noff + 3];
												// "[mm]" does not contain "[m]", so the three tests
												// pick at most one unit. Example: "10x20 [cm]" gives
												// mun 10.
												if (descrizione.Contains("[cm]"))
												{
													mun = 10;
													UM = "mm";
												}
												if (descrizione.Contains("[mm]"))
												{
													mun = 1;
													UM = "mm";
												}
												if (descrizione.Contains("[m]"))
												{
													mun = 1000;
													UM = "mm";
												}
											}

											// The unit in brackets after the dimensions becomes
											// the archive UM. It replaces the "mm" set above, and
											// is "mm" itself once mun has turned the sizes into mm,
											// so that readers do not scale them a second time.
											descrizione = str_a2[noff + 3].Trim();
											// Splitting on the bracket separates the dimension
											// text from its unit. Without a bracket the array has
											// one part, and the whole text is the description.
											string[] str_u = descrizione.Split(new Char[] { '[' });
											if (str_u.Length == 2)
											{
												UM = str_u[1].Replace("]", "").Trim();
												((XmlElement)xnode_r).SetAttribute("UM", mun != 1 ? "mm" : UM);
											}
											string descr_sez = str_u[0].Trim(); // solo la descrizione della sezione
											((XmlElement)xn).SetAttribute("descrizione", descr_sez);
											string type0 = "";
											descrizione = str_a2[noff + 2].Trim().ToLower();
											// Only a type text containing "rettangolare" or
											// starting with "rett" makes the section rectangular.
											// Any other section gets an empty type and no b or h.
											if (descrizione.Contains("rettangolare") || descrizione.StartsWith("rett"))
												type0 = "rettangolare";
											((XmlElement)xn).SetAttribute("tipo", type0);
											((XmlElement)xn).SetAttribute("tipo_elementi", last_table);
											if (type0 == "rettangolare")
											{
												//L60x54/4/4	L60x54/4/4 [mm]
												str_u = descr_sez.ToLower().Split(new Char[] { 'h' });
												descrizione = str_u[0].Replace("b", "").Replace("=", "").Trim();
												d1 = clFunctionsGen.func_converti_string_to_db(descrizione);
												d1 = mun * d1;
												((XmlElement)xn).SetAttribute("b", d1.ToString());
												descrizione = "0";
												if (str_u.Length > 1) descrizione = str_u[1].Replace("h", "").Replace("=", "").Trim();
												d1 = clFunctionsGen.func_converti_string_to_db(descrizione);
												d1 = mun * d1;
												((XmlElement)xn).SetAttribute("h", d1.ToString());
											}
											string matnum = "";
											matnum = str_a2[noff + 1].Trim();
											((XmlElement)xn).SetAttribute("materiale", matnum);
											((XmlElement)xn).SetAttribute("matnum", matnum);
											((XmlElement)xn).SetAttribute("tab", "impieg");
										}
										catch (Exception err)
										{
											System.Windows.Forms.MessageBox.Show("impossibile leggere l'archivio sezioni \n" + err.Message);
										}
									}
									else
									{
										str = DBF_file.ReadLine();
										if (str == null || str.Length < 5) break;
									}
								}
								// continue skips the read at the bottom of the outer loop, so the
								// line that closed the table is tested again from the top.
								if (rileggi) { rileggi = false; continue; }
							}
						}
						if (str == null) break;
						// last_table becomes the first space-separated word of the heading,
						// lowercased. A heading that begins with a space gives an empty family.
						if (str.Trim().EndsWith("Lista sezioni introdotte:"))
						{
							str_arr = str.Split(' ');
							last_table = str_arr[0].ToLower().Trim();
							// The first non-blank line after the heading is the column header and
							// is not stored.
							do
							{
								str = DBF_file.ReadLine();
							}
							while (str != null && str.Trim() == "");
							if (str == null) break;
							str_arr = str.Split(new Char[] { '\t' });
							xnode_r = rootProgetto.SelectSingleNode("ARCHIVIO_SEZIONI");
							if (xnode_r == null)
							{
								xnode_r = datiXd.CreateElement("ARCHIVIO_SEZIONI");
								rootProgetto.AppendChild(xnode_r);
							}
							noff = 0;
							if (str_arr[0].Trim() == "") noff = 1;
							UM = "";
							((XmlElement)xnode_r).SetAttribute("UM", UM);

							EOS = true;
							nread = 0;
							ntable = 0;
							while (EOS)
							{
								/*
								 Lista dei materiali configurati
								  Catal.=	Nessun archivio di riferimento
									#	Mat.	Tipo	Caratteristiche
									2	  1	R	h = 5*, b = 10*
								  Config.	Mat.	Tipo	Caratteristiche
									1	  1	R	Stand.=L60x54/4
								*/
								str = DBF_file.ReadLine();
								if (str == null || str.Trim() == "") break;
								if (str.Length < 5) { rileggi = true; break; }
								str_a2 = str.Split(new Char[] { '\t' });
								if (str_a2.Length < 4) break;
								if (str_a2[0].Trim() != "")
								{
									try
									{
										xn = datiXd.CreateElement("sezione");
										xnode_r.AppendChild(xn);
										((XmlElement)xn).SetAttribute("numero", str_a2[0].Trim());
										// The unit is taken from the bracket in column 2. The
										// description joins the text of column 3 before any "("
										// with the whole of column 2, leaving two spaces between
										// them.
										descrizione = str_a2[2].Trim();
										string[] str_u = descrizione.Split(new Char[] { '[' });
										if (str_u.Length == 2)
										{
											UM = str_u[1].Replace("]", "").Trim();
											((XmlElement)xnode_r).SetAttribute("UM", UM);
										}
										string descr = str_a2[3].Trim();
										str_u = descr.Split(new Char[] { '(' });
										descr = str_u[0].Trim() + " ";
										string descr2 = descrizione;
										((XmlElement)xn).SetAttribute("descrizione", descr + " " + descr2);
										string type0 = "";
										descrizione = str_a2[3].Trim().ToLower();
										if (descrizione.ToLower().Contains("rettangolare") || descrizione.StartsWith("rett"))
											type0 = "rettangolare";
										((XmlElement)xn).SetAttribute("tipo", type0);
										((XmlElement)xn).SetAttribute("tipo_elementi", last_table);
										// Unlike the sections-in-use table, b and h here come from
										// the column 2 text and are stored without unit scaling.
										if (type0 == "rettangolare")
										{
											//L60x54/4/4	L60x54/4/4 [mm]
											str_u = descr2.ToLower().Split(new Char[] { 'h' });
											descrizione = str_u[0].Replace("b", "").Replace("=", "").Trim();
											((XmlElement)xn).SetAttribute("b", clFunctionsGen.func_converti_string_to_db(descrizione).ToString());
											descrizione = "0";
											if (str_u.Length > 1) descrizione = str_u[1].Replace("h", "").Replace("=", "").Trim();
											((XmlElement)xn).SetAttribute("h", clFunctionsGen.func_converti_string_to_db(descrizione).ToString());
										}
										string matnum = "";
										matnum = str_a2[1].Trim();
										((XmlElement)xn).SetAttribute("materiale", matnum);
										((XmlElement)xn).SetAttribute("matnum", matnum);
										((XmlElement)xn).SetAttribute("tab", "introd");
									}
									catch (Exception err)
									{
										System.Windows.Forms.MessageBox.Show("impossibile leggere l'archivio sezioni \n" + err.Message);
									}
								}
								else
								{
									str = DBF_file.ReadLine();
									if (str == null || str.Length < 5) break;
								}
							}
							if (rileggi) { rileggi = false; continue; }
						}
						if (str == null) break;
						if (str.Trim() == "Nodi")
						{
							if (str.ToLower().Contains("nodo\tx\ty\tz"))
								iread = 0;
							do
							{
								str = DBF_file.ReadLine();
							}
							while (str != null && str.Trim() == "");
							if (str == null) break;
							// The header has two forms. A tabbed "Nodo X Y Z" line means the next
							// line is the real header, and the unit comes from its third field. A
							// "Nodo x [unit]" line is itself the header, and its x column gives
							// the unit; for example "x [m]" gives "m".
							if (str.ToLower().Contains("nodo\tx\ty\tz"))
								iread = 0;
							if (str.ToLower().Contains("nodo\tx ["))
								iread = 1;
							//3D 3D_Intro 3D_Genera Usi e materiali Sezioni_Rigidezze     Analisi             Output              Nodi
							str_arr_orig = str.Split(new Char[] { '\t' });
							// In the tabbed form one more line is read, so the header used for
							// noff and UM is the second line.
							if (iread == 0)
							{
								str = DBF_file.ReadLine();
							}
							string[] header = str.Split(new Char[] { '\t' });
							xnode_r = rootProgetto.SelectSingleNode("NODI3D");
							if (xnode_r == null)
							{
								xnode_r = datiXd.CreateElement("NODI3D");
								rootProgetto.AppendChild(xnode_r);
							}
							noff = 0;
							if (header[noff].Trim() == "") noff = 1;
							UM = "";
							try
							{
								UM = header[2];
								if (iread == 1)
								{
									UM = str_arr_orig[1].Replace("x", "").Replace("[", "").Replace("]", "").Trim();
								}
							}
							catch
							{
								System.Windows.Forms.MessageBox.Show("Impossibile leggere l'unita di misura dei nodi 3D");
							}
							((XmlElement)xnode_r).SetAttribute("UM", UM);
							EOS = true;
							nread = 0;
							ntable = 0;
							int nk = 0;
							// nk counts fields equal to "Nodo" in the first header line, because a
							// row may hold several nodes side by side in groups of four columns.
							// Example: "Nodo X Y Z Nodo X Y Z" gives nk 2, and fields 0-3 and 4-7
							// each become a node. The bracketed form forces one node per row.
							for (i = 0; i < str_arr_orig.Length; i++)
							{
								if (str_arr_orig[i].Trim() == "Nodo") nk++;
							}
							while (EOS)
							{
								str = DBF_file.ReadLine();
								if (str == null || str.Length < 5) break;
								str_a2 = str.Split(new Char[] { '\t' });
								// A row with fewer than 4 fields ends the table. If that row is an
								// element heading, last_table is set here, because the read at the
								// bottom of the outer loop replaces the line before the heading
								// tests can see it.
								if (str_a2.Length < 4)
								{
									if (str.ToLower().Trim() == "elementi tipo pilastro")
									{
										last_table = "pilastro";
									}
									if (str.ToLower().Trim() == "elementi tipo trave")
									{
										last_table = "trave";
									}
									break;
								}
								if (iread == 1) nk = 1;
								if (str_a2[noff].Trim() != "")
								{
									try
									{
										// An index or parse error in one node group is reported,
										// and the next group on the row is still tried.
										for (i = 0; i < nk; i++)
										{
											try
											{
												xn = datiXd.CreateElement("nodo");
												xnode_r.AppendChild(xn);
												((XmlElement)xn).SetAttribute("numero", str_a2[noff + (4 * i) + 0].Trim());
												descrizione = str_a2[noff + (4 * i) + 1].Trim();
												descrizione = clFunctionsGen.func_converti_string_to_db(descrizione).ToString();
												((XmlElement)xn).SetAttribute("X", descrizione);
												descrizione = str_a2[noff + (4 * i) + 2].Trim();
												descrizione = clFunctionsGen.func_converti_string_to_db(descrizione).ToString();
												((XmlElement)xn).SetAttribute("Y", descrizione);
												descrizione = str_a2[noff + (4 * i) + 3].Trim();
												descrizione = clFunctionsGen.func_converti_string_to_db(descrizione).ToString();
												((XmlElement)xn).SetAttribute("Z", descrizione);
											}
											catch (Exception err)
											{
												System.Windows.Forms.MessageBox.Show("impossibile leggere i nodi 3D \n" + err.Message);
											}
										}
									}
									catch (Exception err)
									{
										System.Windows.Forms.MessageBox.Show("impossibile leggere i nodi 3D \n" + err.Message);
									}
								}
								else
								{
									str = DBF_file.ReadLine();
									if (str == null || str.Length < 5) break;
								}
							}
						}
						if (str == null) break;
						// Only this exact column sequence starts the pillar table. Rows need at
						// least 13 fields, and a shorter line sets rileggi so it is retested as a
						// heading.
						if (str.StartsWith("Piano\tPilastro\tNodo i\tNodo j\tNodo k\tMateriale\tSezione\tLuce [m]\tVi12\tVj12\tVi13\tVj13\t"))
						{
							//Piano	Pilastro	Nodo i	Nodo j	Nodo k	Materiale	Sezione	Luce [m]	Vi12	Vj12	Vi13	Vj13	Ang[deg]
							str_arr_orig = str.Split('\t');
							xnode_r = rootProgetto.SelectSingleNode("ASTE");
							if (xnode_r == null)
							{
								xnode_r = datiXd.CreateElement("ASTE");
								rootProgetto.AppendChild(xnode_r);
							}
							noff = 0;
							if (str_arr_orig[0].Trim() == "") noff = 1;
							UM = "";
							try
							{
								UM = "";
							}
							catch
							{
								System.Windows.Forms.MessageBox.Show("Impossibile leggere l'unita di misura per le aste");
							}
							((XmlElement)xnode_r).SetAttribute("UM", UM);

							EOS = true;
							while (EOS)
							{
								str = DBF_file.ReadLine();
								if (str == null || str.Trim() == "") break;
								if (str.Length < 5) { rileggi = true; break; }
								str_a2 = str.Split(new Char[] { '\t' });
								if (str_a2.Length < 13) { rileggi = true; break; }
								if (str_a2[noff].Trim() != "")
								{
									try
									{
										xn = datiXd.CreateElement("asta");
										xnode_r.AppendChild(xn);
										((XmlElement)xn).SetAttribute("piano", str_a2[noff + 0].Trim());
										((XmlElement)xn).SetAttribute("numero", str_a2[noff + 1].Trim());
										// num3D is the number of members in ASTE after appending,
										// a 1-based running index over all three member tables in
										// reading order. Example: after four pillars, the first
										// beam gets num3D 5. The forces table below uses it as the
										// member number.
										i = xnode_r.SelectNodes("asta").Count;
										((XmlElement)xn).SetAttribute("num3D", i.ToString());
										((XmlElement)xn).SetAttribute("Nodo_in", str_a2[noff + 2].Trim());
										((XmlElement)xn).SetAttribute("Nodo_fin", str_a2[noff + 3].Trim());
										((XmlElement)xn).SetAttribute("Nodo_k", str_a2[noff + 4].Trim());
										((XmlElement)xn).SetAttribute("tipo", "pilastro");
										((XmlElement)xn).SetAttribute("materiale", str_a2[noff + 5].Trim());
										((XmlElement)xn).SetAttribute("sezione", str_a2[noff + 6].Trim());
										((XmlElement)xn).SetAttribute("luce", str_a2[noff + 7].Trim());
										((XmlElement)xn).SetAttribute("Vi12", str_a2[noff + 8].Trim());
										((XmlElement)xn).SetAttribute("Vj12", str_a2[noff + 9].Trim());
										((XmlElement)xn).SetAttribute("Vi13", str_a2[noff + 10].Trim());
										((XmlElement)xn).SetAttribute("Vj13", str_a2[noff + 11].Trim());
										// Rot is written as "0" for every member of this table.
										descrizione = "0";
										((XmlElement)xn).SetAttribute("Rot", descrizione);
									}
									catch (Exception err)
									{
										System.Windows.Forms.MessageBox.Show("impossibile leggere i dati delle aste \n" + err.Message);
									}
								}
								else
								{
									str = DBF_file.ReadLine();
									if (str == null || str.Trim() == "") break;
									if (str.Length < 5) { rileggi = true; break; }
								}
							}
							if (rileggi) { rileggi = false; continue; }
						}
						if (str == null) break;
						// The line after the "Dal Nodo" header is a second header row and is
						// skipped. Members here have no number of their own: numero equals num3D,
						// tipo comes from last_table, and column 3 is not read.
						if (str.Contains("Dal Nodo\tAl Nodo\t"))
						{
							//Dal Nodo	Al Nodo	asta	Tipo	Materiale	Sezione	Luce [m]	Subnodi	Cfg.	Sfalsamenti e ridu	Riduzione Mx  testa asta	Tensioni Ammissibil	Y [°]	Vi12	Vj12	Vi13	Vj13	Vin x	C`x	CD x	GA x
							str_arr_orig = str.Split('\t');
							str = DBF_file.ReadLine();
							str_arr = str.Split('\t');
							xnode_r = rootProgetto.SelectSingleNode("ASTE");
							if (xnode_r == null)
							{
								xnode_r = datiXd.CreateElement("ASTE");
								rootProgetto.AppendChild(xnode_r);
							}
							noff = 0;
							if (str_arr_orig[0].Trim() == "") noff = 1;
							UM = "";
							try
							{
								UM = "";
							}
							catch
							{
								System.Windows.Forms.MessageBox.Show("Impossibile leggere l'unita di misura per le aste");
							}
							((XmlElement)xnode_r).SetAttribute("UM", UM);

							EOS = true;
							while (EOS)
							{
								str = DBF_file.ReadLine();
								if (str == null || str.Trim() == "" || str.Length < 5) break;
								str_a2 = str.Split(new Char[] { '\t' });
								// Fewer than 13 fields end the table without a retest, so an
								// element heading met here updates last_table directly, as in the
								// nodes table.
								if (str_a2.Length < 13)
								{
									if (str.ToLower().Trim() == "elementi tipo pilastro")
									{
										last_table = "pilastro";
									}
									if (str.ToLower().Trim() == "elementi tipo trave")
									{
										last_table = "trave";
									}
									break;
								}
								if (str_a2[noff].Trim() != "")
								{
									try
									{
										xn = datiXd.CreateElement("asta");
										xnode_r.AppendChild(xn);
										((XmlElement)xn).SetAttribute("piano", "");
										i = xnode_r.SelectNodes("asta").Count;
										((XmlElement)xn).SetAttribute("num3D", i.ToString());
										((XmlElement)xn).SetAttribute("numero", i.ToString());
										((XmlElement)xn).SetAttribute("Nodo_in", str_a2[noff + 0].Trim());
										((XmlElement)xn).SetAttribute("Nodo_fin", str_a2[noff + 1].Trim());
										((XmlElement)xn).SetAttribute("Nodo_k", str_a2[noff + 2].Trim());
										((XmlElement)xn).SetAttribute("tipo", last_table);
										((XmlElement)xn).SetAttribute("materiale", str_a2[noff + 4].Trim());
										((XmlElement)xn).SetAttribute("sezione", str_a2[noff + 5].Trim());
										((XmlElement)xn).SetAttribute("luce", str_a2[noff + 6].Trim());
										((XmlElement)xn).SetAttribute("Vi12", str_a2[noff + 7].Trim());
										((XmlElement)xn).SetAttribute("Vj12", str_a2[noff + 8].Trim());
										((XmlElement)xn).SetAttribute("Vi13", str_a2[noff + 9].Trim());
										((XmlElement)xn).SetAttribute("Vj13", str_a2[noff + 10].Trim());
										descrizione = "0";
										((XmlElement)xn).SetAttribute("Rot", descrizione);
									}
									catch (Exception err)
									{
										System.Windows.Forms.MessageBox.Show("impossibile leggere i dati delle aste \n" + err.Message);
									}
								}
								else
								{
									str = DBF_file.ReadLine();
									if (str == null || str.Trim() == "") break;
									if (str.Length < 5) { rileggi = true; break; }
								}
							}
							if (rileggi) { rileggi = false; continue; }
						}
						if (str == null) break;
						// The beam table works like the pillar table, but the first column is
						// stored as travata and tipo is always "trave". Fewer than 13 fields end
						// it without a retest.
						if (str.StartsWith("Travata\tTrave\tNodo i\tNodo j\tNodo k\tMateriale"))
						{
							str_arr_orig = str.Split('\t');
							/*
							 * 

								Travata	Trave	Nodo i	Nodo j	Nodo k	Materiale	Sezione	Luce [m]	Vi12	Vj12	Vi13	Vj13	Ang[deg]
									1	1022	3.001	3.002	3.0014	Legno C24	1(1)
									2	1030	3.003	3.004	3.0044	Legno C24	1(1)
									3	1040	3.005	3.006	3.0064	Legno C24	1(1)
							 */
							xnode_r = rootProgetto.SelectSingleNode("ASTE");
							if (xnode_r == null)
							{
								xnode_r = datiXd.CreateElement("ASTE");
								rootProgetto.AppendChild(xnode_r);
							}
							noff = 0;
							if (str_arr_orig[0].Trim() == "") noff = 1;
							UM = "";
							try
							{
								UM = "";
							}
							catch
							{
								System.Windows.Forms.MessageBox.Show("Impossibile leggere l'unita di misura per le aste");
							}
							((XmlElement)xnode_r).SetAttribute("UM", UM);

							EOS = true;
							while (EOS)
							{
								str = DBF_file.ReadLine();
								if (str == null || str.Trim() == "") break;
								if (str.Length < 5) { rileggi = true; break; }
								str_a2 = str.Split(new Char[] { '\t' });
								if (str_a2.Length < 13) break;
								if (str_a2[noff].Trim() != "")
								{
									try
									{
										xn = datiXd.CreateElement("asta");
										xnode_r.AppendChild(xn);
										((XmlElement)xn).SetAttribute("travata", str_a2[noff + 0].Trim());
										((XmlElement)xn).SetAttribute("numero", str_a2[noff + 1].Trim());
										i = xnode_r.SelectNodes("asta").Count;
										((XmlElement)xn).SetAttribute("num3D", i.ToString());
										((XmlElement)xn).SetAttribute("Nodo_in", str_a2[noff + 2].Trim());
										((XmlElement)xn).SetAttribute("Nodo_fin", str_a2[noff + 3].Trim());
										((XmlElement)xn).SetAttribute("Nodo_k", str_a2[noff + 4].Trim());
										((XmlElement)xn).SetAttribute("tipo", "trave");
										((XmlElement)xn).SetAttribute("materiale", str_a2[noff + 5].Trim());
										((XmlElement)xn).SetAttribute("sezione", str_a2[noff + 6].Trim());
										((XmlElement)xn).SetAttribute("luce", str_a2[noff + 7].Trim());
										((XmlElement)xn).SetAttribute("Vi12", str_a2[noff + 8].Trim());
										((XmlElement)xn).SetAttribute("Vj12", str_a2[noff + 9].Trim());
										((XmlElement)xn).SetAttribute("Vi13", str_a2[noff + 10].Trim());
										((XmlElement)xn).SetAttribute("Vj13", str_a2[noff + 11].Trim());
										descrizione = "0";
										((XmlElement)xn).SetAttribute("Rot", descrizione);
									}
									catch (Exception err)
									{
										System.Windows.Forms.MessageBox.Show("impossibile leggere i dati delle aste \n" + err.Message);
									}
								}
								else
								{
									str = DBF_file.ReadLine();
									if (str == null || str.Trim() == "") break;
									if (str.Length < 5) { rileggi = true; break; }
								}
							}
							if (rileggi) { rileggi = false; continue; }
						}
						if (str == null) break;
						if (str.Trim().StartsWith("Condizione"))
						{
							xnode_r = rootProgetto.SelectSingleNode(xCondizioni_name);
							if (xnode_r == null)
							{
								xnode_r = datiXd.CreateElement(xCondizioni_name);
								rootProgetto.AppendChild(xnode_r);
							}
							nread = 0;
							ntable = 0;
							iread = 1;
							// iread is 1 when the heading line holds tabs and 0 otherwise. Rows
							// then need at least 3 or 4 fields respectively.
							if (!str.Contains("\t")) iread = 0;
							noff = 0;
							while (EOS)
							{
								str = DBF_file.ReadLine();//			Condizione	Denominazione	Identif.	LS	Amplific.Mx[-2..2]
								if (str == null || str.Length < 2) break;
								str_a2 = str.Split(new Char[] { '\t' });
								if (str_a2.Length < 4 - iread)
								{
									break;
								}
								xn = datiXd.CreateElement("condizione");
								xnode_r.AppendChild(xn);
								try
								{
									// n_cond counts load cases in reading order and becomes
									// clCarico.numero, while the XML numero keeps the text of
									// column 0.
									n_cond++;
									string stipo = str_a2[noff + 0].Trim();
									string nome = str_a2[noff + 1].Trim();
									((XmlElement)xn).SetAttribute("numero", stipo);
									((XmlElement)xn).SetAttribute("descrizione", nome);
									((XmlElement)xn).SetAttribute("nome_breve", nome);
									string ssisma = "0";
									int iclasse = 0;
									// Later tests win: a name with both "vento" and "neve" takes
									// the snow default. Seismic names use index 4.
									if (nome.ToLower().Contains("sisma")) iclasse = 4;
									if (nome.ToLower().Contains("vento")) iclasse = ndurata_vento_default;
									if (nome.ToLower().Contains("neve")) iclasse = ndurata_neve_default;
									if (stipo.ToLower().Contains("neve")) iclasse = ndurata_neve_default;
									ccc = new clCarico();
									// The XML stores the duration's text from Arr_durate_carico,
									// not its index.
									string name = ccc.Arr_durate_carico[iclasse];
									((XmlElement)xn).SetAttribute("durata", name);
									// This test uses the name, like the duration tests above.
									if (nome.ToLower().Contains("sisma")) ssisma = "1";
									((XmlElement)xn).SetAttribute("sisma", ssisma);
									ccc = new clCarico();
									try
									{
										ccc.numero = n_cond;
										ccc.descrizione = nome;
										ccc.durata = iclasse;
										ccc.nome = nome;
										// The index is recovered from the first three characters
										// of that text, and the first entry sharing them wins.
										// Entries shorter than three characters throw and are
										// skipped.
										for (i = 0; i < ccc.Arr_durate_carico.Length; i++)
										{
											try
											{
												if (name.Substring(0, 3) == ccc.Arr_durate_carico[i].Substring(0, 3))
												{
													ccc.durata = i;
													break;
												}
											}
											catch { }
										}
										// Seismic cases get the last duration index and
										// combination type 2 in the list entry. The XML durata
										// text stays the one written above.
										if (ssisma == "1")
										{
											ccc.durata = ccc.Arr_durate_carico.Length - 1;
											ccc.combinazione_tipo = 2;
										}
										CondizioniCarico.Add(ccc);
									}
									catch { }
								}
								catch (Exception err)
								{
									System.Windows.Forms.MessageBox.Show("Impossibile leggere la condizioni di carico correttamente: \n\n" + err.Message);
								}
							}
						}
						if (str == null) break;
						if (str.Trim() == "Combinazioni agli Stati Limite Ultimi")
						{
							str = DBF_file.ReadLine();
							if (str == null) break;
							// Blank lines after the heading are skipped. The first non-blank line
							// is treated as the column header and is not stored.
							do
							{
								if (str.Trim() != "") break;
								str = DBF_file.ReadLine();
							}
							while (str != null && str.Trim() == "");

							if (str == null) break;
							letto_comb_calcolo = true;
							xnode_r = rootProgetto.SelectSingleNode(xCombinazioni_name);
							if (xnode_r == null)
							{
								xnode_r = datiXd.CreateElement(xCombinazioni_name);
								rootProgetto.AppendChild(xnode_r);
							}
							nread = 0;
							ntable = 0;
							noff = 0;
							while (EOS)
							{
								str = DBF_file.ReadLine();//			Comb.	Identific.
								if (str == null || str.Length < 2) break;
								str_a2 = str.Split(new Char[] { '\t' });
								if (str_a2.Length < 2)
								{
									break;
								}
								xn = datiXd.CreateElement("combinazione");
								try
								{
									((XmlElement)xn).SetAttribute("numero", str_a2[noff + 0].Trim());
									((XmlElement)xn).SetAttribute("tipo", "SLU");
									((XmlElement)xn).SetAttribute("sigla", str_a2[noff + 1].Trim());
									((XmlElement)xn).SetAttribute("sisma", "0");
									string ssisma_sw = "0";
									// The seismic flag needs both "sism" and "slv" in column 2,
									// compared in lower case; a row without that column is not
									// seismic.
									string sclasse_qp = str_a2.Length > noff + 2 ? str_a2[noff + 2].Trim().ToLower() : "";
									if (sclasse_qp.Contains("sism") && sclasse_qp.Contains("slv")) ssisma_sw = "1";
									((XmlElement)xn).SetAttribute("sisma", ssisma_sw);

									xnode_r.AppendChild(xn);

									ccc = new clCarico();
									try
									{
										// The number is parsed from column 0. The description
										// falls back to "comb. n." plus that number when column 1
										// is empty.
										ccc.numero = clFunctionsGen.func_converti_string_to_int(str_a2[noff + 0].Trim());
										ccc.descrizione = "comb. n." + ccc.numero.ToString();
										if (str_a2[noff + 1].Trim() != "")
											ccc.descrizione = str_a2[noff + 1].Trim();
										ccc.durata = 0;
										ccc.combinazione_tipo = 0;

										sclasse_qp = str_a2[noff + 1].ToLower();
										// sconf drops spaces, so "( breve )" still matches
										// "(brev". Each later test overwrites the earlier ones.
										// Example: sigla "SLU vento (breve)" first takes the wind
										// default, and then "(brev" sets 3.
										string sconf = sclasse_qp.Replace(" ", "");
										if (str_a2[noff + 1].ToLower().Contains("neve")) ccc.durata = ndurata_neve_default;
										if (str_a2[noff + 1].ToLower().Contains("vento")) ccc.durata = ndurata_vento_default;
										if (sconf.Contains("(perm")) ccc.durata = 0;// "1.35 * PP + 1.50 * NE (150 gg/anno) ";
										if (sconf.Contains("(lun")) ccc.durata = 1;//  "1.35 * PP + 1.50 * NE (30 gg/anno) ";
										if (sconf.Contains("(medi")) ccc.durata = 2;// "1.35 * PP + 1.50 * NE (7 gg/anno) ";
										if (sconf.Contains("(brev")) ccc.durata = 3;// "1.35 * PP + 1.50 * NE (1 gg anno) ";
										if (sconf.Contains("(ista")) ccc.durata = 4;// "1.35 * PP + 1.50 * NE";
										if (ssisma_sw == "1")
										{
											ccc.durata = ccc.Arr_durate_carico.Length - 1;
											ccc.combinazione_tipo = 2;
										}
										CombinazioniCarichi.Add(ccc);
									}
									catch { }
									((XmlElement)xn).SetAttribute("durata", ccc.durata.ToString());
								}
								catch { }
							}
							// This warning appears after each ultimate limit state table, whether
							// or not any row was read.
							descrizione = "Attenzione! La durata minima dei carichi per le combinazioni SLU è stata dedotta dalla descrizione delle condizioni di carico combinate.\n";
							descrizione += "Verificare i valori assegnati di default (presenza neve, vento etc...)";
							System.Windows.Forms.MessageBox.Show(descrizione, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						if (str == null) break;
						if (str.Contains("Comb.\\Cond"))
						{
							//Comb.\Cond	Pripria1	Acc.Perm	Perm+NeveT	Vento+YT	Vento-YT	Perm+NeveL	Vento+YL	Vento-YL	Perm+AccP1
							// uso il dato contenuto nelle combinazioni di carico per aggiornare la durata del carico
							// e di conseguenza delle combinazioni
							letto_comb_calcolo = true;
							xnode_r = rootProgetto.SelectSingleNode(xCombinazioni_name);
							if (xnode_r == null)
							{
								xnode_r = datiXd.CreateElement(xCombinazioni_name);
								rootProgetto.AppendChild(xnode_r);
							}
							str_arr_orig = str.Split('\t');
							// ntable is the number of load case columns: the fields after the
							// first, less a trailing empty one. Example: "Comb.\Cond\tA\tB\tC\t"
							// splits into 5 fields, giving 4 and then 3.
							ntable = str_arr_orig.Length - 1;
							if (ntable > 0 && str_arr_orig[ntable].Trim() == "") ntable--;
							noff = 0;
							while (EOS)
							{
								if (ntable < 1) break;
								str = DBF_file.ReadLine();//			Comb.	Identific.
								if (str == null || str.Length < 2) break;
								str_a2 = str.Split(new Char[] { '\t' });
								if (str_a2.Length < 2)
								{
									break;
								}
								string sncomb = str_a2[noff + 0].Trim();
								int ncomb = clFunctionsGen.func_converti_string_to_int(sncomb);
								// Rows are matched to combinations by the number in column 0. Rows
								// whose combination was not read earlier are passed over.
								clCarico ccx = clFunctionsGen.func_find_carico("", ncomb, ref CombinazioniCarichi);
								if (ccx != null)
								{
									int nmax = ccx.durata;
									// Every row must hold ntable coefficients after the first
									// field. A shorter row raises an index error that the outer
									// handler reports, and the scan ends.
									for (int ii = 0; ii < ntable; ii++)
									{
										string sval = str_a2[noff + 1 + ii].Trim();
										double val = clFunctionsGen.func_converti_string_to_db(sval);
										if (val != 0)
										{
											// The column heading is matched with a load case name
											// first, then parsed as the load case number, which must
											// agree with the reading-order numbers given above.
											int ncond = clFunctionsGen.func_converti_string_to_int(str_arr_orig[noff + 1 + ii]);
											clCarico ccy = null;
											foreach (clCarico ccn in CondizioniCarico)
											{
												if (ccn.nome != null && ccn.nome.Trim().ToLower() == str_arr_orig[noff + 1 + ii].Trim().ToLower()) { ccy = ccn; break; }
											}
											if (ccy == null) ccy = clFunctionsGen.func_find_carico("", ncond, ref CondizioniCarico);
											if (ccy != null)
											{
												// nmax ends as the highest durata among the
												// combination's own value and the load cases with a
												// nonzero coefficient. Example: a combination with
												// durata 0 and nonzero coefficients on cases of
												// durata 2 and 3 gets 3.
												if (ccy.durata > nmax) nmax = ccy.durata;
											}
										}
									}
									if (ccx.durata != nmax)
									{
										ccx.durata = nmax;
										XmlNode xffcalcolo = rootProgetto.SelectSingleNode(xCombinazioni_name);
										if (xffcalcolo != null)
										{
											// The XML element is found by the number's text, so a
											// numero stored as "02" would not match the parsed 2,
											// and only the list entry would change.
											xn = xffcalcolo.SelectSingleNode("combinazione[@numero='" + ccx.numero.ToString() + "']");
											if (xn != null)
											{
												((XmlElement)xn).SetAttribute("durata", nmax.ToString());
											}
										}
									}
								}

							}
						}
						if (str == null) break;
						// Life safety combinations are all seismic, with tipo "SLV" and
						// combination type 2, and they end with durata 4 in both the list and the
						// XML.
						if (str.Trim() == "Combinazioni agli Stati Limite di Salvaguardia della Vita")
						{
							str = DBF_file.ReadLine();
							if (str == null) break;
							do
							{
								if (str.Trim() != "") break;
								str = DBF_file.ReadLine();
							}
							while (str != null && str.Trim() == "");

							if (str == null) break;
							xnode_r = rootProgetto.SelectSingleNode(xCombinazioni_name);
							if (xnode_r == null)
							{
								xnode_r = datiXd.CreateElement(xCombinazioni_name);
								rootProgetto.AppendChild(xnode_r);
							}
							nread = 0;
							ntable = 0;
							noff = 0;
							letto_comb_calcolo = true;
							while (EOS)
							{
								str = DBF_file.ReadLine();//			Comb.	Identific.
								if (str == null || str.Length < 2) break;
								str_a2 = str.Split(new Char[] { '\t' });
								if (str_a2.Length < 2)
								{
									break;
								}
								xn = datiXd.CreateElement("combinazione");
								try
								{
									((XmlElement)xn).SetAttribute("numero", str_a2[noff + 0].Trim());
									((XmlElement)xn).SetAttribute("tipo", "SLV");
									((XmlElement)xn).SetAttribute("sigla", str_a2[noff + 1].Trim());
									((XmlElement)xn).SetAttribute("sisma", "1");

									xnode_r.AppendChild(xn);

									ccc = new clCarico();
									try
									{
										ccc.numero = clFunctionsGen.func_converti_string_to_int(str_a2[noff + 0].Trim());
										ccc.descrizione = "comb. n." + ccc.numero.ToString();
										if (str_a2[noff + 1].Trim() != "")
											ccc.descrizione = str_a2[noff + 1].Trim();
										ccc.durata = ccc.Arr_durate_carico.Length - 1;
										ccc.combinazione_tipo = 2;// sisma

										ccc.durata = 4;
										CombinazioniCarichi.Add(ccc);
									}
									catch { }
									((XmlElement)xn).SetAttribute("durata", ccc.durata.ToString());
								}
								catch { }
							}
						}
						if (str == null) break;
						bool check = false;
						// A forces table is recognized by a header that starts with "Comb." and
						// names both "Nodo" and "T1-2".
						if (str.StartsWith("Comb.") && str.Contains("Nodo") && str.Contains("T1-2")) check = true;
						if (check)
						{
							//Comb. Nodo i   N1-2  V3     V2    T1-2    M2-3     M1-3
							//Comb. Nodo i   N1-2     V2       V3        M1-2       M2-3       M1-3
							//       113  102         -2.660      -1.546       0.000      -0.012      -0.696      -1.211
							//Comb.	Nodo i	N1-2	V3	V2	T1-2	M2-3	M1-3	Nodo j	N1-2	V3	V2	T1-2	M2-3	M1-3
							//2	1050	-2.66	-1.546	0	-0.012	-0.696	-1.211	1020	-2.66	-1.546	0	-0.012	-0.696	-1.211

							str_arr_orig = str.Split('\t');
							string tipo = "";
							bool une = false;
							// une marks a header with fewer than 9 fields or without "M1-3". In
							// that case the moment unit is built from the force unit and not read
							// from a header column.
							if (str_arr_orig.Length < 9) une = true;
							if (!str.Contains("M1-3")) une = true;
							xnode_r = rootProgetto.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
							if (xnode_r == null)
							{
								xnode_r = datiXd.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
								rootProgetto.AppendChild(xnode_r);
							}
							// With tipo empty, every forces table in a pass is appended to the
							// same CARATTERISTICHE_ASTE_COMBINAZIONE node.
							xn = xnode_r.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE[@tipo='" + tipo + "']");
							if (xn == null)
							{
								xn = datiXd.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
								xnode_r.AppendChild(xn);
							}
							((XmlElement)xn).SetAttribute("tipo", tipo);
							string tipolegno = "";

							scalaM = 1.0;
							scalaF = 1.0;

							noff = 0;
							if (str_arr_orig[0].Trim() == "") noff = 1;
							// The force unit comes from the bracket of header field noff+2 and the
							// moment unit from field noff+6. Example: "N1-2 [kN]" and "M2-3 [kN
							// m]" give UM "kN" and tipolegno "kN m". When the two fields match, or
							// une is set, tipolegno becomes UM plus "m", for example "kNm".
							string sf = str_arr_orig[noff + 2].Trim();
							string str_unit_orig = sf;
							if (str_arr_orig.Length > noff + 6 && !une)
								str_unit_orig = str_arr_orig[noff + 6].Trim();

							string[] se = sf.Split(new Char[] { '[' });
							string[] se2 = str_unit_orig.Split(new Char[] { '[' });
							UM = "";
							tipolegno = "";
							if (se.Length > 1 && se2.Length > 1)
							{
								UM = se[1].Replace("]", "").Trim();
								tipolegno = se2[1].Replace("]", "").Trim();
								if (sf == str_unit_orig || une)
								{
									tipolegno = UM + "m";
								}
							}
							else
							{
								// Without bracketed units, the break leaves the outer line loop,
								// so the rest of the report is not read in this pass; the XML is
								// still saved.
								System.Windows.Forms.MessageBox.Show("Attenzione! Non è possibile determinare le unità di misura delle sollecitazioni.\nLa procedura verrà interrotta.");
								break;
							}

							((XmlElement)xn).SetAttribute("UM", "kN");
							((XmlElement)xn).SetAttribute("UMm", "kNm");
							((XmlElement)xn).SetAttribute("UM_orig", UM);
							((XmlElement)xn).SetAttribute("UMm_orig", tipolegno);
							scalaM = 0;
							scalaF = 0;
							// scalaF converts forces to kN. A unit not listed here leaves 0, so
							// every force of the table would be stored as 0.
							if (UM.ToLower() == "dan" || UM.ToLower() == "kg") scalaF = 0.01;
							if (UM.ToLower() == "t") scalaF = 10;
							if (UM.ToLower() == "kn") scalaF = 1;
							if (UM.ToLower() == "n") scalaF = 0.001;
							// The length part of the moment unit is the second word of tipolegno
							// if there is one, otherwise tipolegno without the force unit. scalaM
							// is that length in metres times scalaF. Example: "daN cm" gives 0.01
							// times 0.01, so 0.0001; "kNm" leaves "m" and gives 1.
							str = tipolegno.Replace(UM, "").Trim();
							if (tipolegno.Trim().Split(' ').Length > 1) str = tipolegno.Trim().Split(' ')[1].Trim();
							if (str.Trim() == "") str = tipolegno.Replace(UM, "").Trim();
							if (str == "cm") scalaM = 0.01;
							if (str == "mm") scalaM = 0.001;
							if (str == "m") scalaM = 1.0;
							scalaM = scalaF * scalaM;
							((XmlElement)xn).SetAttribute("scalaM_orig", scalaM.ToString());
							((XmlElement)xn).SetAttribute("scalaF_orig", scalaF.ToString());
							xnode_r = xn;

							EOS = true;
							nread = 0;
							ntable = 0;
							// Rows come in pairs: str carries the start node's forces and str_next
							// the end node's, and each must have at least 9 fields.
							str = DBF_file.ReadLine();
							if (str == null) break;
							string str_next = DBF_file.ReadLine();
							if (str_next == null) break;
							while (EOS)
							{
								if (str == null || str.Length < 5 || str_next.Length < 5) break;
								str_arr = str.Split(new Char[] { '\t' });
								if (str_arr.Length < 9) break;
								str_a2 = str_next.Split(new Char[] { '\t' });
								if (str_a2.Length < 9) break;
								sf = str_arr[noff + 0].Trim();
								if (sf != "")
								{
									sf.Trim();
									// A pair whose combination number is not in
									// COMBINAZIONI_CALCOLO is dropped. Lines are read until one is
									// longer than 2 characters; that line becomes the next start
									// row, or ends the table when it holds no tab.
									XmlNode xcomb = rootProgetto.SelectSingleNode(@"COMBINAZIONI_CALCOLO/combinazione[@numero='" + sf + "']");
									if (xcomb == null)
									{
										while(str !=null)
										{ 
											str = DBF_file.ReadLine();
											if (str == null) break;
											str_arr = str.Split(new Char[] { '\t' });
											if (str_arr.Length == 9 || str.Length>2) break;
										}
										if (str == null || (str_arr.Length == 1 && str.Length > 2))
											break;
										str_next = DBF_file.ReadLine();
										if (str_next == null) break;
										continue;// salta se la condizione nn è memorizzata
									}
								}
								//Comb.	Nodo i	N1-2	V3	V2	T1-2	M2-3	M1-3	Nodo j	N1-2	V3	V2	T1-2	M2-3	M1-3
								//2	1050	-2.66	-1.546	0	-0.012	-0.696	-1.211	1020	-2.66	-1.546	0	-0.012	-0.696	-1.211
								if (nread == 0)
								{
									noff = 0;
									if (str_arr[0].Trim() == "") noff = 1;
								}
								sf = str_arr[str_arr.Length-1];
								if (str_arr[noff].Trim() != "")// nodo i niente duplice scarta la riga
								{
									try
									{
										xn = datiXd.CreateElement("asta");
										xnode_r.AppendChild(xn);
										((XmlElement)xn).SetAttribute("comb", str_arr[noff + 0].Trim());
										sf = str_arr[noff + 1].Trim();
										string sf2 = str_a2[noff + 1].Trim();
										// The member is found by its start and end nodes in the
										// stored direction only, and its num3D becomes numero.
										// With no match, numero is empty.
										XmlNode numasta = rootProgetto.SelectSingleNode(@"ASTE/asta[@Nodo_in='" + sf + "' and @Nodo_fin='" + sf2 + "']");
										string sasta = "";
										if (numasta != null && numasta.Attributes.GetNamedItem("num3D") != null)
											sasta = numasta.Attributes.GetNamedItem("num3D").Value;
										((XmlElement)xn).SetAttribute("numero", sasta);
										((XmlElement)xn).SetAttribute("Nodo_in", sf);
										((XmlElement)xn).SetAttribute("Nodo_fin", sf2);
										// The columns after the node follow the header order N1-2,
										// V3, V2, T1-2, M2-3, M1-3. V3 is stored as Vy, V2 as Vx,
										// M2-3 as Mx and M1-3 as My; forces are scaled by scalaF
										// and moments by scalaM. Example: -2.66 with scalaF 1
										// stays -2.66.
										sf = str_arr[noff + 2].Trim();
										d1 = scalaF * clFunctionsGen.func_converti_string_to_db(sf);
										((XmlElement)xn).SetAttribute("N_in", d1.ToString());
										sf = str_arr[noff + 3].Trim();
										d1 = scalaF * clFunctionsGen.func_converti_string_to_db(sf);
										((XmlElement)xn).SetAttribute("Vy_in", d1.ToString());// V3
										sf = str_arr[noff + 4].Trim();
										d1 = scalaF * clFunctionsGen.func_converti_string_to_db(sf);
										((XmlElement)xn).SetAttribute("Vx_in", d1.ToString());// V2
										sf = str_arr[noff + 5].Trim();
										d1 = scalaM * clFunctionsGen.func_converti_string_to_db(sf);
										((XmlElement)xn).SetAttribute("T_in", d1.ToString());
										if (str_arr.Length > 8)
										{
											sf = str_arr[noff + 6].Trim();// WinStrand_ok
											d1 = scalaM * clFunctionsGen.func_converti_string_to_db(sf);
											((XmlElement)xn).SetAttribute("Mx_in", d1.ToString());
											sf = str_arr[noff + 7].Trim();// WinStrand_ok
											d1 = scalaM * clFunctionsGen.func_converti_string_to_db(sf);
											((XmlElement)xn).SetAttribute("My_in", d1.ToString());
										}
										sf = str_a2[noff + 2].Trim();
										d1 = scalaF * clFunctionsGen.func_converti_string_to_db(sf);
										((XmlElement)xn).SetAttribute("N_fin", d1.ToString());
										sf = str_a2[noff + 3].Trim();
										d1 = scalaF * clFunctionsGen.func_converti_string_to_db(sf);
										((XmlElement)xn).SetAttribute("Vy_fin", d1.ToString());
										sf = str_a2[noff + 4].Trim();
										d1 = scalaF * clFunctionsGen.func_converti_string_to_db(sf);
										((XmlElement)xn).SetAttribute("Vx_fin", d1.ToString());
										if (str_arr.Length > 8)
										{
											sf = str_a2[noff + 5].Trim();
											d1 = scalaM * clFunctionsGen.func_converti_string_to_db(sf);
											((XmlElement)xn).SetAttribute("T_fin", d1.ToString());
											sf = str_a2[noff + 6].Trim();
											d1 = scalaM * clFunctionsGen.func_converti_string_to_db(sf);
											((XmlElement)xn).SetAttribute("Mx_fin", d1.ToString());
											sf = str_a2[noff + 7].Trim();
											d1 = scalaM * clFunctionsGen.func_converti_string_to_db(sf);
											((XmlElement)xn).SetAttribute("My_fin", d1.ToString());
										}

										// After a stored pair, lines exactly 2 characters long are
										// skipped. The first other line becomes the next start row
										// and the line after it the end row.
										while(str!=null)
										{ 
											str = DBF_file.ReadLine();
											if (str == null) break;
											str_arr = str.Split(new Char[] { '\t' });
											if (str_arr.Length == 9 || str_arr.Length == 6 || str.Length != 2) break;
										}
										str_next = DBF_file.ReadLine();
										if (str_next == null) break;
										if (EOS) continue;
									}
									catch (Exception err)
									{
										System.Windows.Forms.MessageBox.Show("impossibile leggere i dati dell'elemento " + tipo + " : \n" + err.Message);
										if (EOS) continue;
									}
								}
								str = DBF_file.ReadLine();
								if (str == null || str.Length < 5) break;
								if (EOS) continue;
							}
						}
						if (str == null) break;
						// A handler that did not retest leaves its closing line in str. Only the
						// tests after that handler, in this order, see the line before this read
						// replaces it.
						str = DBF_file.ReadLine();
						if (str == null) break;
					}
					// REAZIONI_VINCOLARI is updated only when the loaded file already holds it.
					// Its values come from Reazioni_Vincolari_Max as created at the start of this
					// pass.
					xn = rootProgetto.SelectSingleNode("REAZIONI_VINCOLARI");
					if (xn != null)
					{
						i = 0;
						((XmlElement)xn).SetAttribute("UM", Reazioni_Vincolari_Max[i, 0]);
						i++;
						((XmlElement)xn).SetAttribute("Fx_max", Reazioni_Vincolari_Max[i, 0]);
						((XmlElement)xn).SetAttribute("Fx_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
						((XmlElement)xn).SetAttribute("Fx_max_comb", Reazioni_Vincolari_Max[i, 2]);
						i++;
						((XmlElement)xn).SetAttribute("Fy_max", Reazioni_Vincolari_Max[i, 0]);
						((XmlElement)xn).SetAttribute("Fy_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
						((XmlElement)xn).SetAttribute("Fy_max_comb", Reazioni_Vincolari_Max[i, 2]);
						i++;
						((XmlElement)xn).SetAttribute("Fxy_max", Reazioni_Vincolari_Max[i, 0]);
						((XmlElement)xn).SetAttribute("Fxy_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
						((XmlElement)xn).SetAttribute("Fxy_max_comb", Reazioni_Vincolari_Max[i, 2]);
						i++;
						((XmlElement)xn).SetAttribute("Fz_max", Reazioni_Vincolari_Max[i, 0]);
						((XmlElement)xn).SetAttribute("Fz_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
						((XmlElement)xn).SetAttribute("Fz_max_comb", Reazioni_Vincolari_Max[i, 2]);
						i++;
						((XmlElement)xn).SetAttribute("Mx_max", Reazioni_Vincolari_Max[i, 0]);
						((XmlElement)xn).SetAttribute("Mx_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
						((XmlElement)xn).SetAttribute("Mx_max_comb", Reazioni_Vincolari_Max[i, 2]);
						i++;
						((XmlElement)xn).SetAttribute("My_max", Reazioni_Vincolari_Max[i, 0]);
						((XmlElement)xn).SetAttribute("My_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
						((XmlElement)xn).SetAttribute("My_max_comb", Reazioni_Vincolari_Max[i, 2]);
						i++;
						((XmlElement)xn).SetAttribute("Mz_max", Reazioni_Vincolari_Max[i, 0]);
						((XmlElement)xn).SetAttribute("Mz_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
						((XmlElement)xn).SetAttribute("Mz_max_comb", Reazioni_Vincolari_Max[i, 2]);
						Reazioni_Vincolari_Max[0, 1] = "";
					}
				}
				catch (Exception err)
				{
					System.Windows.Forms.MessageBox.Show("Errore nella lettura dei dati WinStrand. \n " + err.Message);
				}
				finally
				{
					// The reader is closed whether the scan ends normally or through an error.
					DBF_file.Close();
					DBF_file.Dispose();
				}
				//********** salvataggio in XML *************//
				try
				{
					// The XML is saved even after a read error, so whatever was imported up to
					// that point is kept.
					datiXd.Save(filexml);
				}
				catch (Exception err)
				{
					System.Windows.Forms.MessageBox.Show("Impossibile salvare il file dati WinStrand\n" + err.Message);
				}

				using (DBF_file = new StreamReader(ssss))
				{
					DBF_file.Close();
					DBF_file.Dispose();
				}
				try
				{
					// ssss and ssdir hold the same path, and a failed delete is ignored.
					System.IO.File.Delete(ssss);
					System.IO.File.Delete(ssdir);
				}
				catch { }

				// When no combination table was found, a Yes answer lets the user pick a report,
				// remembers its folder in Dir_default and restarts the pass in combinations mode.
				// A cancelled dialog leaves the file name empty.
				if (!letto_comb_calcolo)
				{
					str = "Attenzione! NON è stato possibile leggere le combinazioni di calcolo e ricavare le durate minime dei carichi.\n";
					str += "Vuoi procedere con la lettura delle combinazioni da un file diverso?";
					DialogResult risp_q = System.Windows.Forms.MessageBox.Show(str, "Warning combinazioni calcolo", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if (risp_q == DialogResult.Yes)
					{
						modo = "combinazioni";
						fileSwGen_Sollecitazioni = "";
						openFileDialog1.Filter = "RTF(*.rtf)|*.rtf";
						openFileDialog1.FileName = "";
						openFileDialog1.InitialDirectory = DirPrjCDS;
						openFileDialog1.FileName = ""; // Default file name
						if(Dir_default!="" && Directory.Exists(Dir_default))
						{ 
							openFileDialog1.InitialDirectory = Dir_default;
						}
						openFileDialog1.ShowDialog();
						fileRTF = openFileDialog1.FileName;
						fileSwGen_Sollecitazioni = fileRTF;
						if (File.Exists(openFileDialog1.FileName))
						{
							FileInfo fi = new FileInfo(openFileDialog1.FileName);
							Dir_default = fi.DirectoryName;
						}
						continue;
					}
				}

				imposta_form("asta");
				PG1_compila("", "");
				saved = false;

				str = "";
				xn = rootProgetto.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
				// Forces are offered when the node is missing outside the forces mode, or when it
				// exists but is empty. Yes restarts the pass in forces mode on fileSwGen. After a
				// forces pass that found no table, the node is missing and no question follows.
				if (xn == null && modo != "sollecitazioni") str = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
				if (xn != null && xn.ChildNodes.Count == 0) str = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
				if (str != "")
				{
					DialogResult risp = System.Windows.Forms.MessageBox.Show(str, "import dati WinStrand", MessageBoxButtons.YesNo);
					if (risp == DialogResult.Yes)
					{
						modo = "sollecitazioni";
						continue;
					}
				}
				// Reached only when no restart was chosen, and it ends the import.
				break;
			}
		}
		#endregion
	}
}
