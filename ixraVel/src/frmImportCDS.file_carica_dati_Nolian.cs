/*
 * Reads a Nolian calculation report, first turned into tab-separated text, line by line and merges
 * what it recognises into the form's temporary XML archive at fileXmlSwGen_temp. That archive is
 * loaded, or first created by crea_xmlDatiCDS, and its old sections are removed according to modo.
 * It is then rebuilt from known table headers: service class, element sections and materials, 3D
 * nodes, ULS load combinations, the force unit header and combined member forces. Every table
 * parser shares the single read cursor chiave, so a parser leaves on it the first line it did not
 * consume, and the outer loop tests that line against the later headers before it reads on. The
 * XML is then saved, the temporary text is deleted, the form is refreshed, and the warning shown
 * depends on whether combinations were found.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
namespace ixraVel
{
public partial class frmImportCDS : Form
{
	//==============Lettura dati Nolian =======================
	void file_carica_dati_Nolian(string modo) {
		// The random suffix from 0 to 99999 keeps repeated imports from landing on one fixed name;
		// for example fileDat "C:\a\prog.dat" gives "C:\a\prog_Nolian_4711.dat", because
		// ChangeExtension with null strips the extension.
		Random rnd = new Random();
		string FileDat_temp = Path.ChangeExtension(fileDat, null) + "_Nolian_" + rnd.Next(0, 100000).ToString() + ".dat";
		statuslabel.Visible = true;
		statuslabel.Text = "lettura dati dalle stampe Nolian - " + fileSwGen + " in corso....";
		// fileRTF keeps the report actually read and is later written to the ROOT attribute
		// fileRTF; the "sollecitazioni" mode reads the separate forces report instead of
		// fileSwGen.
		fileRTF = fileSwGen;
		if (modo == "sollecitazioni")
		{
			fileRTF = fileSwGen_Sollecitazioni;
		}

		//Converti la relazione in .txt
		int flag_OCR = file_RTF_txt(fileRTF, FileDat_temp);
		// A negative result from the conversion ends the import before any file or XML is touched.
		if (flag_OCR < 0) { return; }
		string fileDat_input = FileDat_temp;

		//verifica se il file esiste
		if ((System.IO.File.Exists(fileDat_input)) == false)
		{
			MessageBox.Show("Impossibile leggere il file " + fileDat_input, "warning");
			return;
		}
		//========test lettura dati=========
		StreamReader testfile;
		// The reader is built outside any try, so if the converted file cannot be opened the
		// exception leaves this method here, before the archive is loaded.
		testfile = new StreamReader(fileDat_input);
		using (testfile)
		{
			testfile.Close();
			testfile.Dispose();
		}

		//====== Fine test lettura dati=======

		//carica file di testo
		StreamReader CDS_file = null;
		try
		{
			// The reader used for parsing; it stays open until the finally block after the scan.
			CDS_file = new System.IO.StreamReader(fileDat_input);
		}
		catch (Exception err)
		{
			MessageBox.Show("impossibile aprire il file di testo per dati Nolian. \n" + err.Message );
			return;
		}
		// chiave is the current report line shared by all parsers, valore is scratch text, leggi
		// drives the inner row loops and il is a reused loop index.
		string chiave = "";
		string valore = "";
		bool leggi = true;
		int il = 0;
		//========= ora crea la stringa xml necessaria per creare un archivio compatibile con il modulo di verifica ===========
		string filexmlTemp = fileXmlSwGen_temp;
		XmlDocument myXmlDoc;
		myXmlDoc = new XmlDocument();
		// In "sollecitazioni" mode the archive is never created here, so an input import must have
		// written it first.
		if (System.IO.File.Exists(filexmlTemp) == false && modo == "sollecitazioni")
		{
			MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
			return;
		}

		if (System.IO.File.Exists(filexmlTemp) == false)
		{
			// crea_xmlDatiCDS is expected to write filexmlTemp; the check below stops the import
			// if it did not.
			crea_xmlDatiCDS();
		}

		if (System.IO.File.Exists(filexmlTemp) == false)
		{
			MessageBox.Show("Impossibile creare il file di dati Nolian");
			return;
		}
		myXmlDoc.Load(filexmlTemp);

		// If the loaded document has no ROOT element, one is created so that every section below
		// can hang from it.
		XmlNode root = myXmlDoc.SelectSingleNode("ROOT");
		if (root == null)
		{
			root = myXmlDoc.CreateElement("ROOT");
			myXmlDoc.AppendChild(root);
		}
		((XmlElement)root).SetAttribute("fileRTF",fileRTF);
		((XmlElement)root).SetAttribute("sw","Nolian" );

		// These handles are reused by each table parser for different sections, so their meaning
		// changes from block to block.
		XmlNode elem1=null, elem2=null, elem3 =null,elem4=null;
		string classe_servizio_testo="";
		int classe_servizio =0;
		string unita_di_misura = "";
		bool flag_1 = false;
		bool flag_2 = false;
		// f_x0 converts section lengths to millimetres; it is reset for each section table from
		// the unit in its header.
		double f_x0 = 1;

		// Eight rows by three columns: row 0 is read as the unit and rows 1 to 7 as Fx, Fy, Fxy,
		// Fz, Mx, My, Mz, with columns for value, 3D node and combination, as written to
		// REAZIONI_VINCOLARI after the scan.
		Reazioni_Vincolari_Max = new string[8, 3];
		Reazione_Vincolare_Max = new clCarico();

		// CombinazioniCarichi is refilled below with one entry per ULS combination row read.
		CombinazioniCarichi.Clear();
		ListCoeffCombinazioni = new List<clCombinazioneCarico>();
		clCarico Comb_temp = new clCarico ();

		//cancella le precedenti letture dal file
		if (modo == "input" || modo == "")
		{
			// In input mode, or with an empty mode, materials, sections, nodes, members,
			// conditions and combinations are all dropped so that they are rebuilt from this
			// report alone.
			elem1 = root.SelectSingleNode("ARCHIVIO_MATERIALI");
			if (elem1 != null) { elem1.ParentNode.RemoveChild(elem1); }

			elem1 = root.SelectSingleNode("ARCHIVIO_SEZIONI");
			if (elem1 != null) { elem1.ParentNode.RemoveChild(elem1); }

			elem1 = root.SelectSingleNode("NODI3D");
			if (elem1 != null) { elem1.ParentNode.RemoveChild(elem1); }

			elem1 = root.SelectSingleNode("ASTE");
			if (elem1 != null) { elem1.ParentNode.RemoveChild(elem1); }

			elem1 = root.SelectSingleNode(xCondizioni_name);
			if (elem1 != null) { elem1.ParentNode.RemoveChild(elem1); }

			elem1 = root.SelectSingleNode(xCombinazioni_name);
			if (elem1 != null) { elem1.ParentNode.RemoveChild(elem1); }

			elem1 = root.SelectSingleNode("COMBINAZIONI_CALCOLO_TAB");
			if (elem1 != null) { elem1.ParentNode.RemoveChild(elem1); }

			elem1 = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
			if (elem1 != null) { elem1.ParentNode.RemoveChild(elem1); }
		}
		// Combined member forces are dropped in every mode, so forces from an earlier import never
		// mix with the new ones.
		elem1 = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
		if (elem1 != null) { elem1.ParentNode.RemoveChild(elem1); }

		try
		{


			chiave = CDS_file.ReadLine();
			valore = "";
			string umisura = "";
			string umisura_mom = "";
			double sf = 0;
			double sf_mom = 0;
			while (chiave != null)
			{
				if (chiave == null) { break; }
				if (chiave.Contains("Classe di servizio:"))
				{
					// For example "Classe di servizio: 2" gives "2" and then 2; the attribute is
					// written only when the number is above zero.
					classe_servizio_testo = chiave.Split(':')[1].Trim();
					classe_servizio = clFunctionsGen.func_converti_string_to_int(classe_servizio_testo);
					if (classe_servizio > 0)
					{
						((XmlElement)root).SetAttribute("classe_servizio", classe_servizio.ToString());
					}
				}
				//cerca il materiale 
				if (chiave.Contains("Elemento\tMateriale") && chiave.Contains("Altezza") && chiave.Contains("Base"))
				{
					// A header holding Elemento, Materiale, Altezza and Base starts the section
					// table; the three target sections are created if missing.
					elem2 = root.SelectSingleNode("ARCHIVIO_SEZIONI");
					if (elem2 == null)
					{
						elem2 = myXmlDoc.CreateElement("ARCHIVIO_SEZIONI");
						root.AppendChild(elem2);
					}
					elem3 = root.SelectSingleNode("ASTE");
					if (elem3 == null)
					{
						elem3 = myXmlDoc.CreateElement("ASTE");
						root.AppendChild(elem3);
					}
					elem4 = root.SelectSingleNode("ARCHIVIO_MATERIALI");
					if (elem4 == null)
					{
						elem4 = myXmlDoc.CreateElement("ARCHIVIO_MATERIALI");
						root.AppendChild(elem4);
					}

					// The unit is the text inside the first parentheses, so "... Altezza (m)"
					// gives "m" and factor 1000; with no parentheses centimetres and factor 10 are
					// assumed, and "mm" gives 1.
					string[] riga6 = chiave.Split('(');
					unita_di_misura = "cm";
					f_x0 = 10;
					if (riga6.Length > 1)
					{
						unita_di_misura = riga6[1].Split(')')[0].Trim();
						if (unita_di_misura == "mm") { f_x0 = 1; }
						if (unita_di_misura == "m") { f_x0 = 1000; }
					}
					((XmlElement)elem2).SetAttribute("UM", "mm");
					((XmlElement)elem2).SetAttribute("UM_orig", unita_di_misura);
					while (true)
					{
						chiave = CDS_file.ReadLine();
						// Rows are read until end of file, a line shorter than riga6.Length
						// characters (with one "(" that is 2) or a line with fewer than four tab
						// fields.
						if (chiave == null || chiave.Length < riga6.Length) { break; }
						string[] riga7 = chiave.Split('\t');
						if (riga7.Length < 4) { break; }
						// The columns are member number, material description, height and base.
						string a1 = riga7[0].Trim();
						string a2 = riga7[1].Trim();
						string a3 = riga7[2].Trim();
						string a4 = riga7[3].Trim();
						string mat_num = "";
						double hh = 0, bb = 0;
						//verifica se l'asta esiste
						XmlNode node_asta = elem3.SelectSingleNode("asta[@numero='" + a1 + "']");
						// Members are matched by number, so a member already in ASTE is updated
						// instead of duplicated.
						if (node_asta == null)
						{
							node_asta = myXmlDoc.CreateElement("asta");
							elem3.AppendChild(node_asta);
							((XmlElement)node_asta).SetAttribute("numero", a1);
						}
						((XmlElement)node_asta).SetAttribute("numero", a1);

						//verificia se il materiale esiste
						XmlNode node_materiale = elem4.SelectSingleNode("materiale[@descrizione='" + a2 + "']");
						// Materials are matched by description, and a new one is numbered by its
						// position at creation, so the first distinct material is "1", the second
						// "2", and so on.
						if (node_materiale == null)
						{
							node_materiale = myXmlDoc.CreateElement("materiale");
							elem4.AppendChild(node_materiale);
							((XmlElement)node_materiale).SetAttribute("numero", elem4.ChildNodes.Count.ToString());
							((XmlElement)node_materiale).SetAttribute("descrizione", a2);
						}
						mat_num = node_materiale.Attributes.GetNamedItem("numero").Value;

						((XmlElement)node_asta).SetAttribute("mat_num", mat_num);
						((XmlElement)node_asta).SetAttribute("materiale", mat_num);
						((XmlElement)node_asta).SetAttribute("mat_descr", a2);
						// Lengths are scaled to millimetres, so a height of "30" in a cm table
						// becomes 300.
						hh = (clFunctionsGen.func_converti_string_to_db(a3)) * f_x0;
						bb = (clFunctionsGen.func_converti_string_to_db(a4)) * f_x0;

						// Sections are matched by the h and b values as formatted by ToString, so
						// members of equal size share one section, whose number is the child count
						// right after it was appended.
						XmlNode node_sezione = elem2.SelectSingleNode("sezione[@h='" + hh.ToString() + "' and @b='" + bb.ToString() + "']");
						string sezione_num = "";
						if (node_sezione == null)
						{
							node_sezione = myXmlDoc.CreateElement("sezione");
							elem2.AppendChild(node_sezione);
							sezione_num = elem2.ChildNodes.Count.ToString();
							((XmlElement)node_sezione).SetAttribute("numero", sezione_num);
						}
						sezione_num = node_sezione.Attributes.GetNamedItem("numero").Value;

						((XmlElement)node_sezione).SetAttribute("tipologia", "rettangolare");
						((XmlElement)node_sezione).SetAttribute("b", bb.ToString());
						((XmlElement)node_sezione).SetAttribute("h", hh.ToString());
						((XmlElement)node_sezione).SetAttribute("descrizione", "rett. " + bb.ToString() + "x" + hh.ToString());
						((XmlElement)node_asta).SetAttribute("sez_num", sezione_num);
						((XmlElement)node_asta).SetAttribute("sezione", sezione_num);

					}
					// A null line inside the table ends the whole scan, not just this table.
					if (chiave == null) { break; }
				}
				if (chiave == null) { break; }
				//cerca i nodi 3D
				if (chiave.Contains("Nodo\tx\ty\tz\t"))
				{
					// The 3D node table header; its rows follow until a short line or a row with
					// fewer than five tab fields.
					string[] riga = chiave.Split('\t');
					if (riga.Length >= 4)
					{
						elem1 = root.SelectSingleNode("NODI3D");
						if (elem1 == null)
						{
							elem1 = myXmlDoc.CreateElement("NODI3D");
							root.AppendChild(elem1);
						}
						leggi = true;
						il = 0;
						int pos = 0;
						// pos stays 0, so columns 0 to 3 are node number, X, Y and Z; the
						// coordinates are stored through the converter without any unit scaling.
						while (leggi == true)
						{
							chiave = CDS_file.ReadLine();
							if (chiave == null || chiave.Length < 4) { break; }
							valore = chiave.Split('\t')[pos];
							string[] ss_riga = chiave.Split('\t');
							if (ss_riga.Length < 5) { break; }
							if (valore.Trim() != "")
							{
								XmlNode item;
								try
								{
									item = myXmlDoc.CreateElement("nodo");
									elem1.AppendChild(item);
									((XmlElement)item).SetAttribute("numero", valore.Trim());
									valore = chiave.Split('\t')[pos + 1].Trim();
									valore = clFunctionsGen.func_converti_string_to_db(valore).ToString();
									((XmlElement)item).SetAttribute("X", valore);

									valore = chiave.Split('\t')[pos + 2].Trim();
									valore = clFunctionsGen.func_converti_string_to_db(valore).ToString();
									((XmlElement)item).SetAttribute("Y", valore);

									valore = chiave.Split('\t')[pos + 3].Trim();
									valore = clFunctionsGen.func_converti_string_to_db(valore).ToString();
									((XmlElement)item).SetAttribute("Z", valore);

								}
								catch (Exception err)
								{
									// A failing row shows a message and reading goes on with the
									// next row.
									MessageBox.Show("impossibile leggere i nodi 3D \n" + err.Message );
								}
							}
							else
							{
								// A row with a blank first field makes the loop read one more line
								// here; unless it ends the table, that line is dropped when the
								// loop reads again.
								chiave = CDS_file.ReadLine();
								if (chiave == null || chiave.Length < 5) { break; }
							}

						}
					}
				}
				if (chiave == null) { break; }
				if (chiave == null) { break; }
				//combinazioni di carico SLU

				if (chiave.Contains("Combinazioni di carico di stato limite ultimo")) { flag_1 = true; }
				// flag_1 is armed by the ULS heading and stays set until a combination block ends
				// normally; combination rows are those holding both "*" and "+".
				if (flag_1 == true && chiave.Contains("*") && chiave.Contains("+"))
				{
					//carica le combinazioni 
					bool riga_breve = false;
					do
					{
					// Each pair of adjacent tabs becomes one, so "3\t\t1.3*G1+1.5*Q" splits into
					// "3" and "1.3*G1+1.5*Q", with the formula in field 1.
					string	cc = chiave.Replace("\t\t", "\t");
					string[] riga = cc.Split('\t');
					if (riga.Length >= 2)
					{
						elem1 = root.SelectSingleNode(xCombinazioni_name);
						if (elem1 == null)
						{
							elem1 = myXmlDoc.CreateElement(xCombinazioni_name);
							root.AppendChild(elem1);
						}
						
						elem2 = myXmlDoc.CreateElement("combinazione");
						elem1.AppendChild(elem2);
						((XmlElement)elem2).SetAttribute("numero", riga[0].Trim());
						((XmlElement)elem2).SetAttribute("tipo", "SLU");
						// determina la durata del carico combinato dalla descrizione dei carichi semplici
						string[] ss1 = riga[1].Split('+');
						// es is "1" for seismic combinations, and ndurata is built from the load
						// names of terms whose coefficient is not zero.
						string es = "0";
						int ndurata = 0;
						for (il = 0; il < ss1.Length; il++)
						{
							if (ss1[il].Contains("*"))
							{
								string[] ss2 = ss1[il].Split('*');
								// ss2[0] is the coefficient before "*" and ss2[1] the load name
								// tested below; for example "1.5*Neve" gives 1.5 and "neve".
								double coeff_comb = (clFunctionsGen.func_converti_string_to_db(ss2[0]));
								if (coeff_comb != 0)
								{
									cc = ss2[1].ToLower();
									// A term naming "slv" or "dinamic" sets sisma 1 and durata 4
									// and stops the scan of the terms; with "1*Neve+0*SLV" the SLV
									// term is skipped because its coefficient is zero.
									if (cc.Contains("slv") || cc.Contains("dinamic"))
									{
										es = "1";
										ndurata = 4;
										break;
									}
									// The thresholds let a later term raise ndurata only while it
									// is below them; for example "1*G+1.5*Acc" ends with ndurata
									// 1.
									if (cc.Contains("vento") && (ndurata < 3)) { ndurata = ndurata_vento_default; }// breve 2:media1
									if (cc.Contains("acc") && (ndurata < 1)) { ndurata = 1; } // istantanea
									if (cc.Contains("neve") && (ndurata < 2)) { ndurata = ndurata_neve_default; } //media 1:lunga
								}
							}
						}
						((XmlElement)elem2).SetAttribute("sisma", es);
						((XmlElement)elem2).SetAttribute("durata", ndurata.ToString());

						//============= scrive l'array di controllo=================================================

						Comb_temp = new clCarico();
						// The list entry's numero is the list count after adding, so numbering
						// follows read order and not the number printed in riga[0];
						// combinazione_tipo is 2 for seismic rows and 0 otherwise.
						CombinazioniCarichi.Add(Comb_temp);
						Comb_temp.numero = CombinazioniCarichi.Count;
						Comb_temp.descrizione = "comb. " + Comb_temp.numero.ToString();
						Comb_temp.durata = ndurata;
						Comb_temp.combinazione_tipo = 0;
						if (es == "1") { Comb_temp.combinazione_tipo = 2; }


					}
					else
					{
						// A row with fewer than two fields ends the block while leaving flag_1
						// set, so later formula rows are still taken as combinations.
						riga_breve = true;
						break;
					}

					// The loop goes on while lines hold "*" and "+"; the first line that does not
					// is left in chiave for the header checks below.
					chiave = CDS_file.ReadLine();
					} while (chiave != null && chiave.Contains("*") && chiave.Contains("+"));
					if (chiave == null) { break; }
					// After a normal end flag_1 is cleared, so formula rows elsewhere count only
					// if the heading appears again.
					if (riga_breve == false) { flag_1 = false; }
				}
				if (chiave == null) { break; }
				// unità di misura
				if (chiave.Contains("Elemento") && chiave.Contains("Mz")&& chiave.Contains("("))
				{
					// Units come from the Tz and Mz column headers, with Tz needed before Mz
					// because the moment unit strips the force unit. For example "Tz (N)" gives sf
					// 0.001, then "Mz (Nxcm)" gives "cm", sf_mom 0.01 times 0.001 = 0.00001 and
					// the unit "Ncm".
					string[] riga = chiave.Split('\t');
					for (il = 0; il < riga.Length; il++)
					{
						if (riga[il].Contains("Tz"))
						{
							valore = riga[il].Replace("Tz", "").Replace("(", "").Replace(")", "").Trim().ToLower();
							if (valore == "n") { umisura = "N"; sf = 0.001; }
							if (valore == "kn") { umisura = "kN"; sf = 1; }
							if (valore == "kg") { umisura = "kg"; sf = 0.01; }
						}
						if (riga[il].Contains("Mz"))
						{

							valore = riga[il].Replace("Mz", "").Replace("(", "").Replace(")", "");
							valore = valore.Replace(umisura, "").Replace("x","").Trim().ToLower();
							if (valore == "cm") { umisura_mom = "cm"; sf_mom = 0.01; }
							if (valore == "m") { umisura_mom = "m"; sf_mom = 1; }
							if (valore == "mm") { umisura_mom = "mm"; sf_mom = 0.001; }
							umisura_mom = umisura + umisura_mom;
							sf_mom = sf * sf_mom;
						}

					}
				}
				// flag_2 needs both phrases on one line and stays set until one force table has
				// been read.
				if (chiave.Contains("SFORZI IN COMBINAZIONE") && chiave.Contains("Combinazioni di carico di stato limite ultimo")) { flag_2 = true; }
				if (chiave.Contains("Elem\tNodo\tCond\tN\tVy\tVz\tMx\tMy\tMz\t"))
				{
					if (flag_2)
					{
						// riga1's field count is the template: every data row must have exactly as
						// many tab fields.
						string[] riga1 = chiave.Split('\t');

						// sf and sf_mom start at 0, so forces read before any unit header is found
						// are stored as 0.
						double f = sf;
						double f_mom = sf_mom;
						elem2 = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
						if (elem2 == null)
						{
							elem2 = myXmlDoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
							root.AppendChild(elem2);
						}
						elem1 = elem2.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
						if (elem1 == null)
						{
							elem1 = myXmlDoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
							elem2.AppendChild(elem1);
						}
						((XmlElement)elem1).SetAttribute("UM", "kN");
						((XmlElement)elem1).SetAttribute("UMm", "kNm");
						((XmlElement)elem1).SetAttribute("UM_orig", umisura);
						((XmlElement)elem1).SetAttribute("UMm_orig", umisura_mom);
						leggi = true;
						il = 0;
						string Nodo_numero = "";
						string Nodo_numero_fin = "";
						string riga_tipo = "";
						string asta = "";
						int  pos = 0;
						while (leggi == true)
						{
							chiave = CDS_file.ReadLine();
							if (chiave == null) { break; }
							// A line under five characters is skipped; if the next line has fewer
							// than nine tab fields the table ends.
							if (chiave.Length < 5)
							{
								chiave = CDS_file.ReadLine();
								if (chiave == null) { break; }
								string[] ss_riga = chiave.Split('\t');
								if (ss_riga.Length < 9) { break; }
							}
							string[] riga = chiave.Split('\t');
							if (riga.Length != riga1.Length) { break; }
							//cicla tutte le righe delle combinazioni
							if (riga[0].Trim() != "")
							{
								// A row with field 0 filled starts a member ("in", with field 1 as
								// its start node); a row with field 0 blank and field 1 filled is
								// the same member's end node ("fin"). Field 2 holds the
								// combination, kept in the variable asta.
								Nodo_numero = riga[0].Trim();
								Nodo_numero_fin = riga[1].Trim();
								riga_tipo = "in";
							}
							if (riga[1].Trim() != "" && riga[0].Trim() == "")
							{
								riga_tipo = "fin";
								Nodo_numero_fin = riga[1].Trim();
							}

							asta = riga[2].ToLower().Trim();

							//verifica se la combinazione è già stata caricata
							XmlNode Nodo_comb = root.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@numero='" + asta + "']");
							XmlNode Nodo_asta = root.SelectSingleNode("ASTE/asta[@numero='" + Nodo_numero + "']");
							// The start and end node numbers are also written on the matching
							// member from the section table.
							if (Nodo_asta != null && riga[1].Trim() != "" && riga_tipo == "in")
							{
								((XmlElement)Nodo_asta).SetAttribute("Nodo_in", Nodo_numero_fin);
							}
							if (Nodo_asta != null && riga[1].Trim() != "" && riga_tipo == "fin")
							{
								((XmlElement)Nodo_asta).SetAttribute("Nodo_fin", Nodo_numero_fin);
							}

							XmlNode item = null;
							// An "in" row always appends a new force entry, while a "fin" row
							// reuses the entry with the same member and combination.
							if (riga_tipo == "in")
							{
								item = myXmlDoc.CreateElement("asta");
								elem1.AppendChild(item);
								((XmlElement)item).SetAttribute("numero", Nodo_numero);
								((XmlElement)item).SetAttribute("comb", asta);
							}
							if (riga_tipo == "fin")
							{
								item = elem1.SelectSingleNode("asta[@numero='" + Nodo_numero + "' and @comb='" + asta + "']");

								if (item == null)
								{
									item = myXmlDoc.CreateElement("asta");
									elem1.AppendChild(item);
									((XmlElement)item).SetAttribute("numero", Nodo_numero);
									((XmlElement)item).SetAttribute("comb", asta);
								}
							}
							if (item !=null )
							{

								try
								{
									pos = 0;
									// This lookup returns the first entry with this member and
									// combination, so values land on that entry.
									item = elem1.SelectSingleNode("asta[@numero='" + Nodo_numero + "' and @comb='" + asta + "']");
									if (item == null)
									{
										item = myXmlDoc.CreateElement("asta");
										elem1.AppendChild(item);
										((XmlElement)item).SetAttribute("numero", Nodo_numero);
										((XmlElement)item).SetAttribute("comb", asta);
									}
									// The values start at column 3. N, Vy, Vz and Mx are stored as
									// N, Vy, Vx and Mt, and the next two columns, My and Mz in the
									// header, are stored as Mx and My.
									pos = 0 + 3; //Sforzo assiale
									valore = riga[pos++].Trim();
									double f1 = 0;
									f1 = clFunctionsGen.func_converti_string_to_db(valore);
									f1 = f * f1;
									// The axial force is negated at the start node, so "-12.5" in
									// kN becomes 12.5 on N_in and stays -12.5 on N_fin; all values
									// are rounded to 5 decimals.
									if (riga_tipo == "in") { f1 = -f1; }
									((XmlElement)item).SetAttribute("N_" + riga_tipo, Math.Round(f1, 5).ToString());

									//Sforzo taglio Vy
									valore = riga[pos++].Trim();
									// Shears use the force factor f and the three moments use
									// f_mom.
									f1 = f * (clFunctionsGen.func_converti_string_to_db(valore));
									((XmlElement)item).SetAttribute("Vy_" + riga_tipo, Math.Round(f1, 5).ToString());

									//Sforzo taglio Vz
									valore = riga[pos++].Trim();
									f1 = f * (clFunctionsGen.func_converti_string_to_db(valore));
									((XmlElement)item).SetAttribute("Vx_" + riga_tipo, Math.Round(f1, 5).ToString());

									//Sforzo momento torcente Mx
									valore = riga[pos++].Trim();
									f1 = f_mom * (clFunctionsGen.func_converti_string_to_db(valore));
									((XmlElement)item).SetAttribute("Mt_" + riga_tipo, Math.Round(f1, 5).ToString());

									//Sforzo momento Mx
									valore = riga[pos++].Trim();
									f1 = f_mom * (clFunctionsGen.func_converti_string_to_db(valore));
									((XmlElement)item).SetAttribute("Mx_" + riga_tipo, Math.Round(f1, 5).ToString());

									//Sforzo momento My
									valore = riga[pos++].Trim();
									f1 = f_mom * (clFunctionsGen.func_converti_string_to_db(valore));
									((XmlElement)item).SetAttribute("My_" + riga_tipo, Math.Round(f1, 5).ToString());
								}
								catch (Exception err)
								{
									MessageBox.Show("Errore in fase di lettura delle sollecitazioni combinate N:\n" + err.Message);
								}
								// pos is still 0 only if the failure came before the columns were
								// read, and only then does the table loop stop.
								if (pos == 0) { break; }
							}
						}
						// Clearing flag_2 means a second force table needs its heading again.
						flag_2 = false;
						if (chiave == null) { break; }
					}
				}
				if (chiave == null) { break; }
				// The outer loop reads the next line only after the current one has been tested
				// against every header.
				chiave = CDS_file.ReadLine();
				if (chiave == null) { break; }
			}
			//verifica se sono presenti le reazioni vincolari e calcola le massime


			elem1 = root.SelectSingleNode("REAZIONI_VINCOLARI");
			if (elem1 != null)
			{
				il = 0;
				((XmlElement)elem1).SetAttribute("UM", Reazioni_Vincolari_Max[il, 0]);
				il += 1;
				((XmlElement)elem1).SetAttribute("Fx_max", Reazioni_Vincolari_Max[il, 0]);
				((XmlElement)elem1).SetAttribute("Fx_max_nodo3D", Reazioni_Vincolari_Max[il, 1]);
				((XmlElement)elem1).SetAttribute("Fx_max_comb", Reazioni_Vincolari_Max[il, 2]);
				il += 1;
				((XmlElement)elem1).SetAttribute("Fy_max", Reazioni_Vincolari_Max[il, 0]);
				((XmlElement)elem1).SetAttribute("Fy_max_nodo3D", Reazioni_Vincolari_Max[il, 1]);
				((XmlElement)elem1).SetAttribute("Fy_max_comb", Reazioni_Vincolari_Max[il, 2]);
				il += 1;
				((XmlElement)elem1).SetAttribute("Fxy_max", Reazioni_Vincolari_Max[il, 0]);
				((XmlElement)elem1).SetAttribute("Fxy_max_nodo3D", Reazioni_Vincolari_Max[il, 1]);
				((XmlElement)elem1).SetAttribute("Fxy_max_comb", Reazioni_Vincolari_Max[il, 2]);
				il += 1;
				((XmlElement)elem1).SetAttribute("Fz_max", Reazioni_Vincolari_Max[il, 0]);
				((XmlElement)elem1).SetAttribute("Fz_max_nodo3D", Reazioni_Vincolari_Max[il, 1]);
				((XmlElement)elem1).SetAttribute("Fz_max_comb", Reazioni_Vincolari_Max[il, 2]);
				il += 1;
				((XmlElement)elem1).SetAttribute("Mx_max", Reazioni_Vincolari_Max[il, 0]);
				((XmlElement)elem1).SetAttribute("Mx_max_nodo3D", Reazioni_Vincolari_Max[il, 1]);
				((XmlElement)elem1).SetAttribute("Mx_max_comb", Reazioni_Vincolari_Max[il, 2]);
				il += 1;
				((XmlElement)elem1).SetAttribute("My_max", Reazioni_Vincolari_Max[il, 0]);
				((XmlElement)elem1).SetAttribute("My_max_nodo3D", Reazioni_Vincolari_Max[il, 1]);
				((XmlElement)elem1).SetAttribute("My_max_comb", Reazioni_Vincolari_Max[il, 2]);
				il += 1;
				((XmlElement)elem1).SetAttribute("Mz_max", Reazioni_Vincolari_Max[il, 0]);
				((XmlElement)elem1).SetAttribute("Mz_max_nodo3D", Reazioni_Vincolari_Max[il, 1]);
				((XmlElement)elem1).SetAttribute("Mz_max_comb", Reazioni_Vincolari_Max[il, 2]);

				Reazioni_Vincolari_Max[0, 1] = "";// serve a forzare il conteggio delle reazioni vincolari max
			}
		}
		catch (Exception err)
		{
			// An exception stops the scan, but the XML built so far is still saved below.
			MessageBox.Show("Errore nella lettura dei dati Nolian. \n " + err.Message );
		}
		finally
		{
			// The reader is closed before the temporary text is deleted below.
			CDS_file.Close();
			CDS_file.Dispose();
		}

		try
		{
			// A failed save is reported and the form is still refreshed.
			myXmlDoc.Save(filexmlTemp);
		}
		catch (Exception err)
		{
			MessageBox.Show("Impossibile salvare il file dati Nolian\n" + err.Message );
		}
		testfile = new StreamReader(fileDat_input);
		using (testfile)
		{
			testfile.Close();
			testfile.Dispose();
		}
		try
		{
		// Both names hold the same temporary path, and errors are ignored, so a file that cannot
		// be deleted is left in place.
		File.Delete(fileDat_input);
		File.Delete(FileDat_temp);
		}
		catch { }
		statuslabel.Text = "lettura dati dalle stampe Nolian - " + fileSwGen + " terminata";
		// The form is shown in member view and refilled, and saved is cleared.
		imposta_form("asta");
			PG1_compila("","");
		saved = false;
		//==========================================
		string ss = "";

		ss = "Attenzione! \n";
		ss += "Non è stata trovata la tabella delle combinazioni di carico.\n";
		ss += "Tutte le sollecitazioni sono state definite con combinazione di calcolo di tipo fondamentale e durata permanente.\n\n";
		ss += "Si consiglia di stampare nuovamente il tabulato inserendo anche la tabella delle combinazioni.\n";

		// With no combination section, or an empty one, only this warning is shown and the one
		// about durations is not.
		if (root.SelectSingleNode(xCombinazioni_name) == null)
		{
			MessageBox.Show(ss, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}
		if (root.SelectSingleNode(xCombinazioni_name).ChildNodes.Count < 1)
		{
			MessageBox.Show(ss, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}

		// When combinations were read, the user is reminded that their load durations were
		// inferred from the load names.
		ss = "Attenzione! \n";
		ss += "I valori della durata del carico minimo per le combinazioni di carico sono stati dedotti dalle descrizioni in tabella.\n";
		ss += "E' responsabilità dell'utente verificare le durate dei carichi assegnati.";
		MessageBox.Show(ss, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return;

	}
}

}
