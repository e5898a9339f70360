/*
 * Parses a plain-text conversion of a structural calculation report, line by line, into an XML
 * data file. Under its ROOT element it collects materials, sections, nodes, floors, members,
 * walls, load combinations and conditions, combined member forces and panel-wall check results.
 * The method converts the source report to a temporary text file, loads or creates the XML file,
 * clears the parts the chosen mode will rebuild, then walks the text once. Each table detector
 * recognises its header, consumes its rows and leaves the reader on the first line that does not
 * belong, so the following detectors still see that line. Alongside the XML it refills the form's
 * shared lists CombinazioniCarichi and CondizioniCarico and builds the string table
 * Matr_Comb_carichi. Finally it saves the XML, deletes the text file and, depending on the mode
 * and the form's Tag, refreshes the form and may offer a follow-up import.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Timers;
using System.Runtime.InteropServices; // DllImport
using System.Collections.Generic;
using System.Management.Instrumentation;
using System.Runtime.ConstrainedExecution;

namespace ixraVel {
	/// <summary>
	/// frmImportCDS
	/// </summary>
	public partial class frmImportCDS : System.Windows.Forms.Form {

		/// <summary>
		/// The modo string drives what is reset and what follows. "" wipes ROOT entirely.
		/// "iperspace_xlam" and "save_comb" clear ROOT's children, and "save_comb" keeps the
		/// combination and condition nodes. "sollecitazioni" reads the separate forces report,
		/// needs an existing XML file and keeps the shared load lists. Any value containing
		/// "verifichexlam" also reads the forces report and drops previous panel-wall checks.
		/// Values containing "xlam" skip the member-form refresh at the end and may offer the
		/// panel-wall import instead.
		/// </summary>
		private void file_carica_dati_Iperspace(string modo)
		{
			//carica in xml i dati estratti da CDS da stampa su file di testo

			Random rnd = new Random();
			// The random suffix in the range 0–99999 gives each import its own text file name.
			// Path.ChangeExtension with null strips the extension, so with fileDat = job.dat and n
			// = 4217 the text file becomes job, then the fixed suffix text, then 4217, then .dat,
			// in the same folder.
			int n = rnd.Next(0, 100000);

			string fileDat_temp = Path.ChangeExtension(fileDat, null) + "_iperspace_" + n.ToString() + ".dat";

			statuslabel.Visible = true;
			statuslabel.Text = "lettura dati dalle stampe Iperspace - " + fileSwGen + " in corso....";

			// The forces and panel-wall modes read the second report held in
			// fileSwGen_Sollecitazioni; every other mode reads fileSwGen. The chosen path is also
			// written into ROOT's fileRTF attribute further down.
			fileRTF = fileSwGen;
			if (modo == "sollecitazioni" || modo == "verifichexlam") {
				fileRTF = fileSwGen_Sollecitazioni;
			}
			
			string stReturn = "";

			// file_RTF_txt writes the text form of fileRTF to fileDat_temp. A negative result
			// returns at once, before the XML file is opened or changed, and this method shows no
			// message of its own for it.
			int retVal = file_RTF_txt(fileRTF, fileDat_temp);


			if (retVal < 0) {
				return;
			}
			string fileSwGenTxt = fileDat_temp;
			// A non-negative result is still checked against the file system, because without the
			// text file there is nothing to parse.
			if (!File.Exists(fileSwGenTxt)) {
				MessageBox.Show("Impossibile leggere il file " + fileSwGenTxt, "warning");
				return;
			}
			// Each using block opens a reader and closes it at once. A missing or locked file
			// therefore raises here, before any XML is touched. These calls sit outside any try,
			// so such an exception leaves this method to its caller.
			using (StreamReader reader = new StreamReader(fileRTF)) { reader.Close(); } // lo mantengo per errori di lettura dati
			using (StreamReader reader = new StreamReader(fileSwGenTxt)) { reader.Close(); }

			// The reader stays open for the whole scan and is closed in the finally block of the
			// main try. If it cannot be opened, the failure is reported and the import stops with
			// the XML untouched.
			StreamReader streamReader = null;
			try {
				streamReader = new StreamReader(fileSwGenTxt);
			} catch (System.Exception ex) {
				MessageBox.Show("impossibile aprire il file di testo per dati Sismicad. \n" + ex.Message);
				return;
			}


			string dataLine = "";
			string recValue = "";
			bool trovato = true;
			// fileXmlSwGen_temp is the working XML. In sollecitazioni mode the forces are added to
			// an XML built by an earlier input import, so a missing file stops here with a request
			// to load the input data first. In other modes crea_xmlDatiCDS is asked to create the
			// file, and its existence is checked again before loading.
			string xmlfileName = fileXmlSwGen_temp;
			XmlDocument xmldoc = new XmlDocument();
			if (!File.Exists(xmlfileName) && modo == "sollecitazioni") {
				MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo" );
				return;
			}
			if (!File.Exists(xmlfileName)) {
				crea_xmlDatiCDS();
			}

			if (!File.Exists(xmlfileName)) {
				MessageBox.Show("Impossibile creare il file di dati Iperspace" );
				return;
			}
			// XmlDocument.Load throws on a malformed file. This call is outside any try in this
			// method, so the exception goes to the caller.
			xmldoc.Load(xmlfileName);

			// A document without a ROOT element gets one appended. With modo "" RemoveAll drops
			// every child and every attribute of ROOT, which is why the fileRTF and sw attributes
			// are set only afterwards.
			XmlNode root = xmldoc.SelectSingleNode("ROOT");
			if (root == null) {
				root = xmldoc.CreateElement("ROOT");
				xmldoc.AppendChild(root);
			}
			if (modo == "") root.RemoveAll();
			((XmlElement)root).SetAttribute("fileRTF", fileRTF);
			((XmlElement)root).SetAttribute("sw", "Iperspace");


			XmlNode NNode = xmldoc.CreateElement("DATI_VERIFICA_XLAM");
			if (modo == "iperspace_xlam")
				root.AppendChild(NNode); //solo per modalità xlam


			string dataStr = "";
			int i = 0;
			int tagnumber = 0;
			double value = 0;

			// AGG 03/2017: estrapolazione reazioni max dalle combinazioni alle reazioni vincolari x stati limite 
			Reazioni_Vincolari_Max = new string[8, 3];
			// Reazioni_Vincolari_Max is a shared 8×3 table read back near the end of the method.
			// Row 0 column 0 holds the unit, rows 1 to 7 hold Fx, Fy, Fxy, Fz, Mx, My and Mz, and
			// columns 0, 1 and 2 hold value, 3D node and combination. Resetting it here keeps
			// values from a previous import out of REAZIONI_VINCOLARI.
			Reazione_Vincolare_Max = new clCarico();

			//reset storage
			if (modo != "sollecitazioni") {
				// Outside sollecitazioni mode the shared combination, condition and coefficient
				// lists start empty. The combination legend below appends to them and numbers its
				// XML entries from CombinazioniCarichi.Count, so leftovers would shift those
				// numbers. In sollecitazioni mode they keep the content of the earlier input
				// import.
				CombinazioniCarichi.Clear();
				CondizioniCarico.Clear();
				ListCoeffCombinazioni = new System.Collections.Generic.List<clCombinazioneCarico>();
			}
			// ctemp is a scratch clCarico whose Arr_durate_carico labels and Kmod lookup are
			// reused by the combination parser. Matr_Comb_carichi_temp gathers one coefficient
			// array per combination, in reading order, and becomes Matr_Comb_carichi after the
			// scan.
			clCarico ctemp = new clCarico();
			List<double[]> Matr_Comb_carichi_temp = new List<double[]>();
			if (modo == "" || modo == "iperspace_xlam" || modo == "save_comb") {
				// Iterating from the last child to the first keeps the remaining indices valid
				// while children are removed. In save_comb mode the elements named by
				// xCombinazioni_name and xCondizioni_name survive; every other child of ROOT is
				// removed.
				for (int k = root.ChildNodes.Count - 1; k >= 0; k--) {
					if (modo != "save_comb" || (root.ChildNodes[k].Name != xCombinazioni_name && root.ChildNodes[k].Name != xCondizioni_name))
						root.RemoveChild(root.ChildNodes[k]);
				}
				NNode = root.SelectSingleNode("ARCHIVIO_MATERIALI");
				if (NNode != null)
					NNode.ParentNode.RemoveChild(NNode);
				NNode = root.SelectSingleNode("ARCHIVIO_SEZIONI");
				if (NNode != null)
					NNode.ParentNode.RemoveChild(NNode);
				NNode = root.SelectSingleNode("NODI3D");
				if (NNode != null)
					NNode.ParentNode.RemoveChild(NNode);
				NNode = root.SelectSingleNode("IMPALCATI");
				if (NNode != null)
					NNode.ParentNode.RemoveChild(NNode);
				NNode = root.SelectSingleNode("ASTE");
				if (NNode != null)
					NNode.ParentNode.RemoveChild(NNode);
				if (modo != "save_comb") {
					NNode = root.SelectSingleNode(xCombinazioni_name);
					if (NNode != null)
						NNode.ParentNode.RemoveChild(NNode);

					NNode = root.SelectSingleNode(xCondizioni_name);
					if (NNode != null)
						NNode.ParentNode.RemoveChild(NNode);
				}
				NNode = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
				if (NNode != null)
					NNode.ParentNode.RemoveChild(NNode);

				NNode = root.SelectSingleNode("VERIFICHE_PARETI_XLAM");
				if (NNode != null)
					NNode.ParentNode.RemoveChild(NNode);
			}
			// In sollecitazioni mode only the combined member forces are replaced. Materials,
			// sections, members and combinations from the earlier input import stay available for
			// the new forces to refer to.
			if (modo == "sollecitazioni") {

				NNode = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
				if (NNode != null)
					NNode.ParentNode.RemoveChild(NNode);


			}
			// Contains is used rather than equality, so any mode that includes verifichexlam
			// discards the previous panel-wall checks before new ones are read.
			if (modo.Contains( "verifichexlam")) {

				NNode = root.SelectSingleNode("VERIFICHE_PARETI_XLAM");
				if (NNode != null)
					NNode.ParentNode.RemoveChild(NNode);
			}

			// parte comune a CDS
			XmlNode NNodeSetti = root.SelectSingleNode("VERIFICHE_PARETI_XLAM");
			// NNodeSetti is taken after the removals, so it is null whenever no panel-wall check
			// node survived. Each panel-wall parser below creates it on first use and then keeps
			// using this same reference.
			string str_comb = "";
			string curr_SLU = "";
			string bsec = "";
			string str_memb = "";
			int n2 = 0;
			string tipo_meccanismo = "";
			char[] chSepar;
			char[] chSepar1;
			int myshift = 0;
			int myshiftTemp = 0;
			int myInd = 0;
			XmlNode nodemateriale = null;
			XmlNode nodexml = null;



			try {
				string sParete = "";
				string sSetto = "";
				XmlNode nodeParete = null;
				// This is the main scan. Every detector tests the current dataLine, and one that
				// consumes rows leaves dataLine on the first line outside its table, so later
				// detectors in the same pass can still match it. The null checks between detectors
				// end the scan at end of file. A new line is read only at the bottom of the loop
				// or by a detector that reads and continues.
				dataLine = streamReader.ReadLine();
				while (dataLine != null) {

					// A single "materiale:" line anywhere in the text registers a material.
					// Example: "Materiale:\tLegno lamellare GL24H" is lower-cased and stripped of
					// tabs, the colon, "materiale", "legno" and "lamellare", leaving "gl24h",
					// which is upper-cased to "GL24H". Its last space-separated token, with H
					// turned into h, gives the class "GL24h".
					if (dataLine.ToLower().Contains("materiale:")) {
						try {
							string temp = "";
							temp = dataLine.Replace("\t", "").Replace("materiale", "").Replace(":", "").Replace("Materiale", "").Trim();
							string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
							recValue = dataLine.ToLower().Replace("\t", "").Replace("materiale", "").Replace(":", "").Replace("legno", "").Replace("lamellare", "").Trim().ToUpper();
							string[] Value_corr = recValue.Split(chSepar1 = new char[] { ' ' });
							string stclasse = Value_corr[Value_corr.Length - 1].Replace("H", "h");
							string sttipomat = "";
							// Type rules: a slash in the class, as in C25/30, marks "ca", and the
							// word legno anywhere in the line marks "legno". Otherwise each token
							// is compared case-insensitively with frmMain.ArchivioMaterialeLegno,
							// and the first match sets type legno and adopts the archive's
							// spelling of the class. With no slash and no match the type stays
							// empty.
							if (stclasse.Contains("/")) {
								sttipomat = "ca";
							}


							if (dataLine.ToLower().Contains("legno")) {
								sttipomat = "legno";
							}
							if (sttipomat != "legno") {
								for (int j = 0; j < Value_corr.Length; j++) {
									foreach (clMaterialeLegno item in frmMain.ArchivioMaterialeLegno) {
										if (Value_corr[j].Trim().ToLower() == item.classe.ToLower()) {

											stclasse = item.classe;
											sttipomat = "legno";
											break;
										}
									}
									if (sttipomat == "legno") {
										break;
									}
								}
							}

							// materiali
							NNode = root.SelectSingleNode("ARCHIVIO_MATERIALI");
							if (NNode == null) {
								NNode = xmldoc.CreateElement("ARCHIVIO_MATERIALI");
								root.AppendChild(NNode);
								((XmlElement)NNode).SetAttribute("UM", "");
							}

							// Matching on both class and type in the XPath keeps duplicates out. A
							// new materiale gets a numero equal to the child count after
							// appending, so numbers run 1, 2, 3 in order of first appearance. An
							// error is reported for that line and the scan goes on.
							nodemateriale = NNode.SelectSingleNode("*[@classe='" + stclasse + "' and @tipo='" + sttipomat + "']");
							if (nodemateriale == null) {
								nodemateriale = xmldoc.CreateElement("materiale");
								NNode.AppendChild(nodemateriale);
								tagnumber = NNode.ChildNodes.Count; ;
								((XmlElement)nodemateriale).SetAttribute("numero", tagnumber.ToString().Trim());
								((XmlElement)nodemateriale).SetAttribute("tipo", sttipomat);
								((XmlElement)nodemateriale).SetAttribute("descrizione", temp);
								((XmlElement)nodemateriale).SetAttribute("classe", stclasse);
							}
						} catch (System.Exception ex) {
							MessageBox.Show("Errore in fase di import dei dati: archivio materiali \n\n" + ex.Message);
						}
					}

					if (dataLine == null) break;

					// materiali AGG. 6.rc3
					if (dataLine == "Materiali impiegati" ||dataLine=="Materiali impiegati e resistenze di calcolo") {
						// salta linea bianca
						// a INIZIO SEZIONE
						do {
							// For the "Materiali impiegati" heading, with or without resistances,
							// this loop skips heading text up to a blank line, a line containing a
							// tab, or end of file. The line where it stops is discarded, because
							// the row loop below reads a fresh line.
							dataLine = streamReader.ReadLine();
						} while (dataLine != null && dataLine.Trim() != "" && !dataLine.Contains("\t"));

						if (dataLine == null) break;

						// materialiAzzerati makes the first material row of this section empty
						// ARCHIVIO_MATERIALI exactly once. Materials found earlier, including
						// those from inline "materiale:" lines, are thus replaced by this list,
						// while later rows of the same section append to it.
						bool materialiAzzerati = false;
						try {
							while ((dataLine = streamReader.ReadLine()) != null) {

								// A blank or tab-free line ends the table. Only rows that split
								// into exactly two tab columns become materials; other tabbed rows
								// are passed over.
								if (dataLine == null || dataLine == "" || !dataLine.Contains("\t")) break;
								//riga valori dati materiali
								string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
								//separa i numeri
								if (dataBlock.Length == 2) {
									// materiali
									string temp = "";
									// The description keeps only the text after a colon, while the
									// class is built from the whole cleaned row, not its last
									// token. Example: the row "LL GL24h" with an empty second cell
									// becomes "LL GL24H", then "LL GL24h", and the "LL " prefix is
									// cut to give "GL24h".
									temp = dataLine.Replace("\t", "").Replace("materiale", "").Replace("Materiale", "").Trim();
									if (temp.ToLower().Contains(":")) {
										temp = temp.Split(chSepar = new char[] { ':' })[1].Trim();
									}
									recValue = dataLine.ToLower().Replace("\t", "").Replace("materiale", "").Replace("legno", "").Replace("lamellare", "").Trim().ToUpper();
									string[] Value_corr = recValue.Split(chSepar1 = new char[] { ' ' });
									string stclasse = recValue.Replace("H", "h");
									if (stclasse.StartsWith("LL ")) {
										stclasse = stclasse.Replace("LL ", "");
									}
									if (stclasse.ToLower().Contains(":")) {
										stclasse = stclasse.Split(chSepar = new char[] { ':' })[1].Trim();
									}
									string sttipomat = "";
									if (stclasse.Contains("/")) {
										sttipomat = "ca";
									}

									// Type precedence in this table: a slash gives "ca", an "ll "
									// prefix or the word legno gives "legno", and the word xlam
									// overrides both with "xlam". Any type other than legno still
									// goes through the timber archive search, so an xlam row whose
									// token matches an archive class ends up typed legno.
									if (dataLine.ToLower().StartsWith("ll ")) {
										sttipomat = "legno";
									}
									if (dataLine.ToLower().Contains("legno")) {
										sttipomat = "legno";
									}
									if (dataLine.ToLower().Contains("xlam")) {
										sttipomat = "xlam";
									}
									if (sttipomat != "legno" ) {
										for (int j = 0; j < Value_corr.Length && sttipomat != "legno"; j++) {
											foreach (clMaterialeLegno item in frmMain.ArchivioMaterialeLegno) {
												if (Value_corr[j].Trim().ToLower() == item.classe.ToLower()) {

													stclasse = item.classe;
													sttipomat = "legno";
													break;
												}
											}
											if (sttipomat == "legno") {
												break;
											}
										}
									}

									// materiali
									NNode = root.SelectSingleNode("ARCHIVIO_MATERIALI");
									if (NNode != null && !materialiAzzerati) // aggiunto il 11/06/17 x materiale xls
										NNode.RemoveAll();
									materialiAzzerati = true;
									if (NNode == null) {
										NNode = xmldoc.CreateElement("ARCHIVIO_MATERIALI");
										root.AppendChild(NNode);
										((XmlElement)NNode).SetAttribute("UM", "");
									}
									// Slashes become pipes in both class and description. The wall
									// parser applies the same replacement before its lookups, so
									// "C25/30" is stored, and found again, as "C25|30".
									stclasse = stclasse.Replace("/","|");
									temp = temp.Replace("/","|");
									nodemateriale = NNode.SelectSingleNode("*[@classe='" + stclasse + "' and @tipo='" + sttipomat + "']");
									if (nodemateriale == null) {
										nodemateriale = xmldoc.CreateElement("materiale");
										NNode.AppendChild(nodemateriale);
										tagnumber = NNode.ChildNodes.Count; ;
										((XmlElement)nodemateriale).SetAttribute("numero", tagnumber.ToString().Trim());
										((XmlElement)nodemateriale).SetAttribute("tipo", sttipomat);
										((XmlElement)nodemateriale).SetAttribute("descrizione", temp);
										((XmlElement)nodemateriale).SetAttribute("classe", stclasse);
									}

									// A "pannello xlam:" row is followed by its own layer table.
									// Rows are skipped until "composizione strati", and the next
									// line serves as that table's column header. Every following
									// row with the same column count becomes a strato child,
									// taking numero, dir and nome from its first three columns.
									// Setting InnerText to "" first removes layers from an earlier
									// read of the same material. A blank or tab-free line ends
									// each loop, and the check after them ends the whole materials
									// section.
									if (dataLine.ToLower().Contains("pannello xlam:") ) {
										bool trovato2 = false;
										while ((dataLine = streamReader.ReadLine()) != null) {
											if (dataLine == null || dataLine == "" || !dataLine.Contains("\t")) break;
											if (dataLine.ToLower().Contains("composizione strati")) {
												trovato2 = true;
												dataLine = streamReader.ReadLine();
												if (dataLine == null || dataLine == "" || !dataLine.Contains("\t"))break;
												string[] Value_Strati_Fields = dataLine.Split(chSepar = new char[] { '\t' });
												nodemateriale.InnerText = "";
												while ((dataLine = streamReader.ReadLine()) != null) {
													if (dataLine == null || dataLine == "" || !dataLine.Contains("\t"))break;
													string[] Value_Strati = dataLine.Split(chSepar = new char[] { '\t' });
													if (Value_Strati.Length != Value_Strati_Fields.Length) break;
													XmlNode NodeStrato = xmldoc.CreateElement("strato");
													nodemateriale.AppendChild(NodeStrato);
													((XmlElement)NodeStrato).SetAttribute("numero", Value_Strati[0]);
													((XmlElement)NodeStrato).SetAttribute("dir", Value_Strati[1]);
													((XmlElement)NodeStrato).SetAttribute("nome", Value_Strati[2]);
												}
												if (trovato2) break;
											}
										}
									}
									if (dataLine == null || dataLine == "" || !dataLine.Contains("\t")) break;
								}
							}
						} catch (System.Exception ex) {
							MessageBox.Show("Errore in fase di import dei dati: archivio materiali \n\n" + ex.Message);
						}
					}
					if (dataLine == null) break;

					// parti in legno  ***************************************************
					if (dataLine.ToLower().Contains("parti in legno")) {

						// Rows are read until one has fewer than three tab columns or is a "parti
						// in …" heading without legno. Each "classe di resistenza" row renames the
						// class of the legno material at the same position: the first such row
						// updates the first legno material, the second row the second. Surplus
						// rows only advance the counter. Afterwards the first legno material's
						// class is kept in curr_SLU.
						myInd = 0;
						while ((dataLine = streamReader.ReadLine()) != null) {
							if (dataLine == null) break;
							string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
							if (dataBlock.Length < 3 || (dataBlock[0].ToLower().Contains("parti in") && !dataBlock[0].Contains("legno"))) break;
							if (dataBlock[0].Trim().ToLower() == "classe di resistenza") {
								if (root.SelectNodes("ARCHIVIO_MATERIALI/*[@tipo='legno']").Count > myInd) {
									nodemateriale = root.SelectNodes("ARCHIVIO_MATERIALI/*[@tipo='legno']")[myInd];
									recValue = dataBlock[1].Trim().Replace(" ", "");
									((XmlElement)nodemateriale).SetAttribute("classe", recValue);
								}
								myInd++;
							}
						}
						if (root.SelectNodes("ARCHIVIO_MATERIALI/*[@tipo='legno']").Count > 0) {
							nodemateriale = root.SelectNodes("ARCHIVIO_MATERIALI/*[@tipo='legno']")[0];
							if (nodemateriale != null && nodemateriale.Attributes.GetNamedItem("classe") != null)
								curr_SLU = nodemateriale.Attributes.GetNamedItem("classe").Value;
						}
						if (dataLine == null) break;
					}

					// archivio sezioni ***************************************************
					if (dataLine.Trim().Contains("Tipo\tNome\tBase\tAltezza\tLarg.mag.")) {

						// In the sections table, if ARCHIVIO_SEZIONI already has children, only
						// one more line is read and the loop continues. The first sections table
						// met therefore wins, and the rows of any later one fall through to the
						// other detectors.
						try {
							//controlla se il blocco è già stato filtrato in file precedenti
							NNode = root.SelectSingleNode("ARCHIVIO_SEZIONI");
							if (NNode != null && NNode.ChildNodes.Count > 0) {
								//salta END SEZIONE
								dataLine = streamReader.ReadLine();
								if (dataLine == null) break;
								continue;
							}

							string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });
							//salta intestazione colonna valori
							dataLine = streamReader.ReadLine();
							if (dataLine == null) break;

							trovato = true;
							tagnumber = 0;
							dataStr = "mm"; // unità di default?


							//La riga successiva dovrebbe contenere b[dim]
							bool doOK = true;
							// The line after the header carries the units, and its column 2 sets
							// the factor to millimetres: m gives 1000, cm gives 10, anything else
							// 1. Example: a base of 0.12 m is stored as b = "120" under UM = "mm".
							double cFactor = 1; // dx.x
							string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
							if (dataBlock[2].Trim() == "m") cFactor = 1000f;
							if (dataBlock[2].Trim() == "cm") cFactor = 10f;
							doOK = true;
							if (doOK) {
								XmlNode sezioni = root.SelectSingleNode("ARCHIVIO_SEZIONI");
								if (sezioni != null) sezioni.RemoveAll();
								if (sezioni == null) {
									sezioni = xmldoc.CreateElement("ARCHIVIO_SEZIONI");
									root.AppendChild(sezioni);
								}
								((XmlElement)sezioni).SetAttribute("UM", dataStr);

								value = 1;

								int p = 0;
								int q = 0;
								int r = 0;
								// Columns are located by their header text. An index of 0 counts
								// as "not found", so a Base or Altezza column in position 0 is not
								// read. When all three indices are 0, no row is read at all.
								for (int x = 0; x < chkStr.Length; x++) {
									if (chkStr[x].Trim().ToLower() == "base") p = x;
									if (chkStr[x].Trim().ToLower() == "altezza") q = x;
									if (chkStr[x].Trim().ToLower() == "nome") r = x;
								}

								trovato = true;
								if ((p + r + q) == 0) trovato = false;

								tagnumber = 0;
								myInd = 0;
								// Rows are read until end of file or a row with fewer than six
								// columns. Each row with a name in column 1 becomes a sezione
								// numbered 1, 2, 3 in order and typed rettangolare, with b and h
								// scaled by cFactor. A conversion error is reported for that row
								// and reading goes on.
								while (trovato) {

									//legge riga con valori
									dataLine = streamReader.ReadLine();
									if (dataLine == null) break;
									dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
									if (dataBlock.Length < 6) break;

									if (dataBlock[1].Trim() != "") {
										try {
											tagnumber++;
											nodemateriale = xmldoc.CreateElement("sezione");
											sezioni.AppendChild(nodemateriale);
											((XmlElement)nodemateriale).SetAttribute("numero", tagnumber.ToString());
											recValue = dataBlock[1].Trim();
											((XmlElement)nodemateriale).SetAttribute("descrizione", dataBlock[1].Trim());
											recValue = "rettangolare";
											((XmlElement)nodemateriale).SetAttribute("tipo", recValue);
											if (p > 0) {
												value = clFunctionsGen.func_converti_string_to_db(dataBlock[p]) * cFactor;
												((XmlElement)nodemateriale).SetAttribute("b", value.ToString());
											}
											if (q > 0) {
												value = clFunctionsGen.func_converti_string_to_db(dataBlock[q]) * cFactor;
												((XmlElement)nodemateriale).SetAttribute("h", value.ToString());
											}
										} catch (System.Exception ex) {
											MessageBox.Show("impossibile leggere l'archivio sezioni \n" + ex.Message);
										}
									} else {
										// riga vuota - passa al recno successivo
										dataLine = streamReader.ReadLine();
										if (dataLine == null) break;
										dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
										if (dataBlock.Length < 5) break;
									}
								}
							}
						} catch (System.Exception ex) {
							MessageBox.Show("Errore in fase di import dei dati: archivio sezioni \n\n" + ex.Message);
						}
					}
					if (dataLine == null) break;


					// NODI  ***************************************************
					if (dataLine.Trim() == "Nodo\tX\tY\tZ\tTx\tTy\tTz\tRx\tRy\tRz\tImpalcato") {
						// The nodes table needs an exact header, and its node list is rebuilt from
						// scratch. If the next line mentions Coordinate, its [cm] or [mm] tag sets
						// UM (default m) and one more line is read before the rows. Otherwise that
						// line is already the first row. Coordinates are stored as read; only
						// their unit is recorded.
						try {
							string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });
							dataLine = streamReader.ReadLine();
							NNode = root.SelectSingleNode("NODI3D");
							if (NNode != null) NNode.RemoveAll();
							if (NNode == null) {
								NNode = xmldoc.CreateElement("NODI3D");
								root.AppendChild(NNode);
							}
							NNode.RemoveAll();
							dataStr = "m";
							if (dataLine.Contains("Coordinate")) {
								if (dataLine.Contains("[cm]")) dataStr = "cm";
								if (dataLine.Contains("[mm]")) dataStr = "mm";
								dataLine = streamReader.ReadLine();
								string[] chkStr2 = dataLine.Split(chSepar = new char[] { '\t' });
							}
							// non leggo l'impalcato
							myshift = 0;
							if (chkStr[0].Trim() == "") myshift = 1;
							((XmlElement)NNode).SetAttribute("UM", dataStr);
							trovato = true;
							myInd = 0;
							tagnumber = 1;
							while (trovato) {
								if (dataLine == null) break;
								string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
								if (dataBlock.Length < 4) break;
								// tagnumber is 1, so only group m = 0 is read: the number from
								// column 0 and X, Y, Z from columns 1 to 3. A row with an empty
								// first cell is passed over, and a row with fewer than four
								// columns or end of file ends the table.
								for (int m = 0; m < tagnumber; m++) {
									if (dataBlock[3 * m] != "") {
										recValue = dataBlock[3 * m].Trim();
										nodemateriale = xmldoc.CreateElement("nodo");
										NNode.AppendChild(nodemateriale);
										((XmlElement)nodemateriale).SetAttribute("numero", recValue.Trim());
										value = clFunctionsGen.func_converti_string_to_db(dataBlock[3 * m + 1].Trim());
										((XmlElement)nodemateriale).SetAttribute("X", value.ToString());
										value = clFunctionsGen.func_converti_string_to_db(dataBlock[3 * m + 2].Trim());
										((XmlElement)nodemateriale).SetAttribute("Y", value.ToString());
										value = clFunctionsGen.func_converti_string_to_db(dataBlock[3 * m + 3].Trim());
										((XmlElement)nodemateriale).SetAttribute("Z", value.ToString());
									}
								}
								dataLine = streamReader.ReadLine();
								if (dataLine == null) break;
							}
						} catch (System.Exception ex) {
							MessageBox.Show("Errore in fase di import dei dati: nodi 3D \n\n" + ex.Message);
						}
					}
					if (dataLine == null) break;


					// IMPALCATO  ***************************************************

					if (dataLine.Contains("N°\tQuota\tRigido")) {

						// In the floors table the line after the header gives the unit in its
						// column 2. myshift is 1 when the header starts with an empty cell, so
						// number, height and rigid flag are then read one column further right. A
						// floor already present with the same number is updated, not duplicated. A
						// row shorter than the header ends the table.
						try {
							string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });
							dataLine = streamReader.ReadLine();
							NNode = root.SelectSingleNode("IMPALCATI");
							if (NNode == null) {
								NNode = xmldoc.CreateElement("IMPALCATI");
								root.AppendChild(NNode);
							}

							string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' }); // unità di lettura
							dataStr = dataBlock[2].Trim();

							myshift = 0;
							if (chkStr[0].Trim() == "") myshift = 1;
							((XmlElement)NNode).SetAttribute("UM", dataStr);
							trovato = true;
							myInd = 0;
							tagnumber = 1;
							while (trovato) {
								dataLine = streamReader.ReadLine();
								if (dataLine == null) break;
								dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
								if (dataBlock.Length < chkStr.Length) break;
								if (chkStr[myshift + 1] == "0") continue;
								recValue = dataBlock[myshift].Trim();
								XmlNode nodeimpalcato = NNode.SelectSingleNode("impalcato[@numero='" + recValue + "']");
								if (nodeimpalcato == null) {
									nodeimpalcato = xmldoc.CreateElement("impalcato");
									NNode.AppendChild(nodeimpalcato);
								}

								((XmlElement)nodeimpalcato).SetAttribute("numero", dataBlock[myshift].Trim());
								((XmlElement)nodeimpalcato).SetAttribute("quota", dataBlock[myshift + 1].Trim());
								((XmlElement)nodeimpalcato).SetAttribute("rigido", dataBlock[myshift + 2].Trim());
							}
						} catch (System.Exception ex) {
							MessageBox.Show("Errore in fase di import dei dati: impalcati\n\n" + ex.Message);
						}

					}
					if (dataLine == null) break;

					// ASTE: CARATTERISTICHE MECCANICHE
					bool doAste = false;
					// condizione per leggere correttamente le caratteristiche meccaniche delle aste
					if (dataLine.Contains("Area") && dataLine.Contains("Area 2") && dataLine.Contains("Area 3") && dataLine.Contains("S.fibre") && dataLine.Contains("Sez.corr.") && dataLine.Contains("Mat.corr.")) doAste = true;

					// The mechanical-properties table is recognised only when all six headings
					// appear together on one line. Section and material columns are located by
					// header name, and the line after the header is skipped as units. Each row
					// with at least two columns then adds a sezmecc, numbered from column 0, with
					// spaces removed from the material. CARMECCASTE is not cleared, so every such
					// table adds rows.
					if (doAste) {
						try {
							string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });
							dataLine = streamReader.ReadLine();
							NNode = root.SelectSingleNode("CARMECCASTE");
							if (NNode == null) {
								NNode = xmldoc.CreateElement("CARMECCASTE");
								root.AppendChild(NNode);
							}
							myshiftTemp = 0;
							myshift = 0;
							for (int m = 0; m < chkStr.Length; m++) {
								if (chkStr[m].Trim() == "Sez.corr.") myshiftTemp = m;
								if (chkStr[m].Trim() == "Mat.corr.") myshift = m;
							}

							trovato = true;
							while (trovato) {
								dataLine = streamReader.ReadLine();
								if (dataLine == null) break;
								string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
								if (dataBlock.Length < 2) break;
								try {
									nodemateriale = xmldoc.CreateElement("sezmecc");
									NNode.AppendChild(nodemateriale);
									((XmlElement)nodemateriale).SetAttribute("numero", dataBlock[0].Trim());
									((XmlElement)nodemateriale).SetAttribute("sez", dataBlock[myshiftTemp].Trim());
									((XmlElement)nodemateriale).SetAttribute("mat", dataBlock[myshift].Replace(" ", "").Trim());
								} catch (System.Exception ex) {
									MessageBox.Show("impossibile leggere i dati delle aste \n" + ex.Message);
								}
							}
						} catch (System.Exception ex) {
							MessageBox.Show("Errore in fase di import dei dati: \n caratt. meccaniche aste \n\n" + ex.Message);
						}
					}
					if (dataLine == null) break;


					// ASTE ******************************

					if (dataLine.Contains("Ni\tNf\tVinc.\tSez.\tMat.\tCrit.pr.\tRot.\tf.f.\txi\tyi\tzi\txf\tyf\tzf\tTipo")){
						// In the members table the line after the header is skipped as units. An
						// asta already present with the number from column 0 is updated in place;
						// otherwise a new one is appended.
						try {
							string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });
							dataLine = streamReader.ReadLine();

							tagnumber = 0; // numero elementi di tipo tag
							trovato = true;
							NNode = root.SelectSingleNode("ASTE");
							if (NNode == null) {
								NNode = xmldoc.CreateElement("ASTE");
								root.AppendChild(NNode);
							}
							myInd = 0;
							dataStr = "";
							((XmlElement)NNode).SetAttribute("UM", dataStr);

							trovato = true;
							while (trovato) {

								dataLine = streamReader.ReadLine();

								if (dataLine == null) break;
								string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
								if (dataBlock.Length < 2) break;

								str_memb = "";
								str_comb = "";

								try {
									recValue = dataBlock[0].Trim();
									nodexml = NNode.SelectSingleNode("asta[@numero='" + recValue + "']"); // controllo se aggiornare o creare nuovo
									if (nodexml == null) {
										nodexml = xmldoc.CreateElement("asta");
										NNode.AppendChild(nodexml);
									}
									((XmlElement)nodexml).SetAttribute("numero", dataBlock[myInd].Trim());
									recValue = dataBlock[myInd * 0 + 4].Trim();

									string search_val = recValue;
									recValue = dataBlock[myInd * 0 + 5].Trim();

									// The material text from column 5 is looked up first as a
									// class and then as a description; the section text from
									// column 4 is looked up as a section description. The matching
									// numero becomes the reference, or an empty string when
									// nothing matches. The raw texts are kept in materiale_descr
									// and sezione_descr.
									string search_mat = recValue;
									XmlNode node_mat,node_sez;
									//controllo materiali
									node_mat = root.SelectSingleNode("ARCHIVIO_MATERIALI/materiale[@classe='" + recValue + "']");
									if(node_mat== null)
										node_mat = root.SelectSingleNode("ARCHIVIO_MATERIALI/materiale[@descrizione='" + recValue + "']");
									string ref_mat = "";
									if (node_mat != null && node_mat.Attributes.GetNamedItem("numero") != null) {
										ref_mat = node_mat.Attributes.GetNamedItem("numero").Value;
									}

									//controllo descrizioni sezioni
									node_sez = root.SelectSingleNode( "ARCHIVIO_SEZIONI/sezione[@descrizione='" + search_val + "']");
									string ref_sez = "";
									if (node_sez != null && node_sez.Attributes.GetNamedItem("numero") != null) {
										ref_sez = node_sez.Attributes.GetNamedItem("numero").Value;
									}

									recValue = "asta";
									// Column 15 text starting with "pila" makes a pilastro and
									// text starting with "trave" makes a trave; anything else
									// stays asta. A row with fewer than 16 columns throws here.
									// The per-row catch reports it and the next row is read,
									// leaving that asta with only its number.
									if (dataBlock[myInd + 15].ToLower().Trim().StartsWith("pila")) {
										recValue = "pilastro";
									}
									if (dataBlock[myInd + 15].ToLower().Trim().StartsWith("trave")) {
										recValue = "trave";
									}
									((XmlElement)nodexml).SetAttribute("tipo", recValue);
									((XmlElement)nodexml).SetAttribute("Nodo_in", dataBlock[myInd + 1].Trim());
									((XmlElement)nodexml).SetAttribute("Nodo_fin", dataBlock[myInd + 2].Trim());

									recValue = dataBlock[myInd + 5].Trim();
									((XmlElement)nodexml).SetAttribute("materiale", ref_mat);
									((XmlElement)nodexml).SetAttribute("materiale_descr", recValue);

									recValue = dataBlock[myInd + 6].Trim();
									((XmlElement)nodexml).SetAttribute("crit_prog", recValue);

									search_val = dataBlock[myInd + 4].Trim();
									((XmlElement)nodexml).SetAttribute("sezione", ref_sez);
									((XmlElement)nodexml).SetAttribute("sezione_descr", search_val);
									search_val = dataBlock[myInd + 7].Trim();
									((XmlElement)nodexml).SetAttribute("Rot", search_val);
								} catch (System.Exception ex) {
									MessageBox.Show("impossibile leggere i dati delle aste \n" + ex.Message);
								}
							}
						} catch (System.Exception ex) {
							MessageBox.Show("Errore in fase di import dei dati: aste \n\n" + ex.Message);
						}
					}
					if (dataLine == null) break;

					// PARETI XLAM  ***************************************************

					if (dataLine.Contains("Parete\tNodi\tTipo\tMateriale\tCriterio\tN.P.")) {

						// In the wall table, if the line after the header lacks the header's
						// column count, one more line is read and the scan continues from it, so
						// the table is skipped. Otherwise that line is the unit row, and its
						// column 8 becomes UM.
						try {
							string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });

							dataLine = streamReader.ReadLine();
							if (dataLine == null) break;
							string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
							if (dataBlock.Length != chkStr.Length) {
								dataLine = streamReader.ReadLine();
								if (dataLine == null) break;
								continue;
							}
							tagnumber = 0;
							trovato = true;

							NNode = root.SelectSingleNode("PARETI");
							if (NNode == null) {
								NNode = xmldoc.CreateElement("PARETI");
								root.AppendChild(NNode);
							}
							myInd = 0;
							dataStr = dataBlock[8].Trim();
							((XmlElement)NNode).SetAttribute("UM", dataStr);

							trovato = true;
							// Each row with at least as many columns as the header becomes a
							// parete. Number, nodes and type come from columns 0 to 2, and the
							// material from column 3, with slashes turned into pipes and resolved
							// like members. The criterion has the word Criterio removed, and the
							// thickness comes from column 8. The xlam flag is "1" when either
							// material or criterion mentions xlam.
							while (trovato) {
								dataLine = streamReader.ReadLine();
								if (dataLine == null) break;
								dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
								if (dataBlock.Length < chkStr.Length) break;
								string stclasse = "";
								try {
									nodexml = xmldoc.CreateElement("parete");
									string curr_nodoA = dataBlock[myInd].Trim();
									((XmlElement)nodexml).SetAttribute("numero", curr_nodoA);
									// parte comune
									((XmlElement)nodexml).SetAttribute("nodi", dataBlock[myInd + 1].Trim());
									((XmlElement)nodexml).SetAttribute("tipo", dataBlock[myInd + 2].Trim());


									// gestione materiale
									stclasse = "";
									string ss_mat = "";
									stclasse = dataBlock[3].Trim();
									stclasse = stclasse.Replace("/","|");
									XmlNode node_mat = root.SelectSingleNode("ARCHIVIO_MATERIALI/materiale[@classe='" + stclasse + "']");
									if (node_mat == null)
										node_mat = root.SelectSingleNode("ARCHIVIO_MATERIALI/materiale[@descrizione='" + stclasse + "']");
									ss_mat = "";
									if (node_mat != null && node_mat.Attributes.GetNamedItem("numero") != null) {
										ss_mat = node_mat.Attributes.GetNamedItem("numero").Value;
									}
									((XmlElement)nodexml).SetAttribute("materiale", ss_mat);
									((XmlElement)nodexml).SetAttribute("materiale_descr", stclasse);

									string stcriterio = dataBlock[myInd + 4].Trim().Replace("Criterio","").Trim();
									((XmlElement)nodexml).SetAttribute("criterio", stcriterio);

									// spessore AGG 10/17
									recValue = dataBlock[myInd + 8].Trim();
									((XmlElement)nodexml).SetAttribute("spessore", recValue);
									recValue = "0";
									if (stclasse.ToLower().Contains("xlam") || stcriterio.ToLower().Contains("xlam")) {
										recValue = "1";
									}
									((XmlElement)nodexml).SetAttribute("xlam", recValue);

									//check se già esiste
									XmlNode exnode = NNode.SelectSingleNode("parete[@numero='" + curr_nodoA + "' and @xlam='" + recValue + "']");
									// A parete with the same number and xlam flag that is already
									// present is kept, and the new element is dropped, so the
									// first row for a wall wins.
									if (exnode == null) {
										NNode.AppendChild(nodexml );
									}
								}
								catch (System.Exception ex) {
									MessageBox.Show("impossibile leggere i dati delle pareti \n" + ex.Message);
								}
							}
						} catch (System.Exception ex) {
							MessageBox.Show("Errore in fase di import dei dati: aste \n\n" + ex.Message);
						}
					}

					if (dataLine == null) break;


					// COMBINAZIONI DI CARICO ********************************
					//COMBINAZIONI SLU
					// Scenario di calcolo SLU

					str_comb = "";
					// combinazioni di carico
					if (dataLine.Contains("Scenario di calcolo SLU")) {
						// After the "Scenario di calcolo SLU" heading, blank lines are skipped.
						// The first non-blank line sets str_comb to SLU when it mentions a
						// scenario, and one more line is read. str_comb is cleared on every pass,
						// so the warning after the combinations legend appears only when the
						// legend header is the very line read here.
						trovato = true;
						while (trovato) {
							dataLine = streamReader.ReadLine();
							if (dataLine == null) break;
							if (dataLine.Trim() != "") {
								trovato = false;
								if (dataLine.ToLower().Contains("scenario")) str_comb = "SLU";
								dataLine = streamReader.ReadLine();
								if (dataLine == null) break;
							}
						}

						if (dataLine == null) break;

					}

					// Combinazione   F.Sisma Cond.Carico kmod   psi0 psi1 psi2  N.C.   Peso [daN] Baric.

					// carica legenda combinazioni: si trova pochissime in SISMICAD RELAZIONI
					if (dataLine.Contains("Combinazione") && dataLine.Contains("F.Sisma") && dataLine.Contains("Cond.Carico")) {
						// In the combination legend, the kmod and Cond.Carico columns are found by
						// header name and stay 0 when absent. Both XML containers are emptied,
						// attributes included, before any row is read.
						try {
							string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });
							int kmodPos = 0;
							int casoPos = 0;
							for (int p = 0; p < chkStr.Length; p++) {
								if (chkStr[p].ToLower().Trim().Replace(" ", "") == "kmod") {
									kmodPos = p;
								}
								if (chkStr[p].ToLower().Trim() == "cond.carico") {
									casoPos = p;
								}
							}
							NNode = root.SelectSingleNode(xCombinazioni_name);
							if (NNode == null) {
								NNode = xmldoc.CreateElement(xCombinazioni_name);
								root.AppendChild(NNode);
							}
							XmlNode NNodeCarichi = root.SelectSingleNode(xCondizioni_name);
							if (NNodeCarichi == null) {
								NNodeCarichi = xmldoc.CreateElement(xCondizioni_name);
								root.AppendChild(NNodeCarichi);
							}
							NNode.RemoveAll();
							NNodeCarichi.RemoveAll();
							tagnumber = 0;
							myInd = 0;
							string tempStr = curr_SLU;
							int chkNumInt = 0;
							double[] valKmod = new double[1];
							trovato = true;
							int n3 = 0;
							string casoStr = "";
							double parz_coeff = 0;
							// oggetto combinazione di carico
							clCarico comb_temp = new clCarico();

							List<double> CondizioniCarico_temp = new List<double>();// scalare per la singola comb. i coeff in base allo SLU


							// Row layout: a combination row carries its label in column 0. It is
							// followed by rows with an empty column 0 and a load condition in the
							// Cond.Carico column. rigaPendente lets the row that ended the inner
							// condition loop serve as the next combination row without reading
							// past it. The outer loop ends on a column count unlike the header, on
							// fewer than ten columns, or at end of file; rows with an empty first
							// cell are passed over.
							bool rigaPendente = false;
							while (trovato) {
								if (!rigaPendente) dataLine = streamReader.ReadLine();
								rigaPendente = false;
								if (dataLine == null) break;
								string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
								if (dataBlock.Length != chkStr.Length) break;
								if (dataBlock[0].Trim() == "") continue;
								curr_SLU = "SLU";
								if (dataBlock.Length < 10) break;
								parz_coeff = clFunctionsGen.func_converti_string_to_db(dataBlock[5]);
								nodexml = xmldoc.CreateElement("combinazione");
								NNode.AppendChild(nodexml);
								try {
									tagnumber++;
									//inizializzo oggetto comb
									comb_temp = new clCarico();
									tempStr = dataBlock[myInd].Trim();
									// The label is split at ")": "12) Sisma X" gives num_descr
									// "12" and descrizione "12) Sisma X". The numero attribute is
									// CombinazioniCarichi.Count + 1, the position in the shared
									// list, which does not depend on the printed number.
									string[] temp_descr = tempStr.Split(chSepar = new char[] { ')' }); //estraggo numero della descrizione
									tempStr = temp_descr[0].Trim();
									string temp_descr2 = "";
									if (temp_descr.Length > 1)
										temp_descr2 = temp_descr[1].Trim();
									casoStr = temp_descr2;

									((XmlElement)nodexml).SetAttribute("num_descr", tempStr);
									chkNumInt = clFunctionsGen.func_converti_string_to_int(tempStr);
									comb_temp.numero = chkNumInt;
									// associazione coefficienti rispetto alla comb reale
									((XmlElement)nodexml).SetAttribute("descrizione", tempStr + ") " + casoStr);
									((XmlElement)nodexml).SetAttribute("numero", (CombinazioniCarichi.Count + 1).ToString());
									comb_temp.descrizione = tempStr + ") " + casoStr;
									tempStr = "";
									if (kmodPos > 0) tempStr = dataBlock[kmodPos];
									((XmlElement)nodexml).SetAttribute("kmod", tempStr);
									// parz_coeff is overwritten with the kmod cell before it is
									// used. The cell comes from column kmodPos and is empty when
									// the header has no kmod column.
									parz_coeff = clFunctionsGen.func_converti_stringE_to_db(tempStr.Trim());

									((XmlElement)nodexml).SetAttribute("tipo", dataBlock[myInd + 1]);
									// gestione NTC2008
									recValue = dataBlock[myInd + 2].ToLower().Trim();

									string sisma = "0";
									int Ndurata = 0; //permanente del primo tipo
									curr_SLU = "SLU";
									// Limit state: SLU by default, and SLE when column 1 contains
									// SLE and kmod is exactly 1. It becomes SLV when column 3 or 4
									// holds any text or the label mentions sisma. An SLV label
									// containing _SLD, _SLO or _SLC takes that state instead.
									// Example: "5) Sisma_SLD" gives SLD, which is seismic, with
									// duration index 4.
									if (dataBlock[1].Contains("SLE") && parz_coeff == 1) curr_SLU = "SLE";
									if (dataBlock[myInd + 3].Trim() != "" || dataBlock[myInd + 4].Trim() != "" 
										|| dataBlock[myInd].ToLower().Contains("sisma")) curr_SLU = "SLV";

									if (curr_SLU == "SLV" && dataBlock[myInd].Contains("_SLD")) curr_SLU = "SLD";
									if (curr_SLU == "SLV" && dataBlock[myInd].Contains("_SLO")) curr_SLU = "SLO";
									if (curr_SLU == "SLV" && dataBlock[myInd].Contains("_SLC")) curr_SLU = "SLC";

									// Seismic states take duration index 4 and sisma "1". Other
									// combinations whose label mentions neve or vento start from
									// ndurata_neve_default or ndurata_vento_default, with vento
									// winning when both appear; all others start from 0.
									if (curr_SLU == "SLV" || curr_SLU == "SLO" || curr_SLU == "SLD" || curr_SLU == "SLC") {
										sisma = "1";
										Ndurata = 4;
									} else {
										if (dataBlock[myInd].ToLower().Contains("neve")) Ndurata = ndurata_neve_default;
										if (dataBlock[myInd].ToLower().Contains("vento")) Ndurata = ndurata_vento_default;
									}

									// ricerca durata tramite coefficiente kmod
									if (parz_coeff > 0 && Ndurata < 4) {
										// When kmod is positive and no seismic duration was
										// chosen, indices 0 to 3 are tried on a fresh clCarico.
										// The first whose Kmod(1) equals kmod exactly is taken;
										// without an exact match the duration chosen above stays.
										ctemp = new clCarico();
										for (int ndur = 0; ndur < 4; ndur++) {
											ctemp.durata = ndur;
											if (ctemp.Kmod(1) == parz_coeff) {
												Ndurata = ndur;
												break;
											}
										}
									}

									((XmlElement)nodexml).SetAttribute("durata", ctemp.Arr_durate_carico[Ndurata]);
									((XmlElement)nodexml).SetAttribute("sisma", sisma);

									// inizializzo oggetto comb
									comb_temp.durata = Ndurata;
									// combinazione_tipo is 0 for ordinary combinations, 2 for
									// seismic ones and 1 for SLE. SLE and seismic never coincide,
									// because sisma is set only for seismic states.
									comb_temp.combinazione_tipo = 0;
									if (sisma == "1") comb_temp.combinazione_tipo = 2;

									if (curr_SLU == "SLE") comb_temp.combinazione_tipo = 1;

									CondizioniCarico_temp = new List<double>();
									n3 = 0;

									// For each condition row, the name comes from the Cond.Carico
									// column and the coefficient from the next column; "no" in the
									// column after that forces the coefficient to 0. Coefficients
									// are appended in row order, so position j stands for the j-th
									// condition row of this combination. A row with empty
									// Cond.Carico, or a column count unlike the header, ends the
									// combination.
									while (true) {
										dataLine = streamReader.ReadLine();
										if (dataLine == null) break;
										dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
										if (dataBlock.Length != chkStr.Length) break;
										if (dataBlock[casoPos].Trim() == "" && dataBlock[0].Trim() == "") break;
										if (dataBlock[casoPos].Trim() == "" && dataBlock[0].Trim() != "") break;
										recValue = dataBlock[casoPos].Trim(); //caso
										XmlNode cond_esistente = NNodeCarichi.SelectSingleNode("condizione[@descrizione='" + recValue + "']");
										casoStr = dataBlock[casoPos + 2].Trim().ToLower();
										tempStr = dataBlock[casoPos + 1].Trim().ToLower();
										value = clFunctionsGen.func_converti_string_to_db(tempStr);


										if (casoStr == "no") value = 0;
										CondizioniCarico_temp.Add(value);
										// A condition name not yet in the XML creates a condizione
										// numbered by the current count, plus a clCarico with the
										// same number appended to CondizioniCarico. Its duration
										// index is 4 for sisma, then the vento default, then the
										// neve default, each later test overriding the earlier
										// one. A name containing sism (case-sensitive) is also
										// marked seismic and given the last duration in
										// Arr_durate_carico.
										if (cond_esistente == null) {
											XmlNode cond_node = xmldoc.CreateElement("condizione");
											NNodeCarichi.AppendChild(cond_node);
											try {
												n3 = NNodeCarichi.SelectNodes("condizione").Count; ;
												tempStr = dataBlock[casoPos].Trim();
												casoStr = dataBlock[myInd + 1].Trim(); // nome
												((XmlElement)cond_node).SetAttribute("numero", n3.ToString());
												((XmlElement)cond_node).SetAttribute("descrizione", recValue);
												((XmlElement)cond_node).SetAttribute("nome_breve", recValue);
												n2 = 0;
												if (tempStr.ToLower().Contains("sisma")) n2 = 4;
												if (tempStr.ToLower().Contains("vento")) n2 = ndurata_vento_default;
												if (tempStr.ToLower().Contains("neve")) n2 = ndurata_neve_default;
												((XmlElement)cond_node).SetAttribute("durata", ctemp.Arr_durate_carico[n2].Replace("durata", "").Trim());
												casoStr = "0";
												if (tempStr.Contains("sism")) casoStr = "1";
												((XmlElement)cond_node).SetAttribute("sisma", casoStr);
												// condizione di carico
												ctemp = new clCarico();
												try {
													ctemp.numero = n3;
													ctemp.descrizione = tempStr;
													ctemp.durata = n2;
													ctemp.nome = tempStr;
													if (casoStr == "1") {
														ctemp.durata = ctemp.Arr_durate_carico.Length - 1; 
														ctemp.combinazione_tipo = 2;
													}
													CondizioniCarico.Add(ctemp);
												}catch {}
											} catch (System.Exception ex) {
												MessageBox.Show("Impossibile leggere la condizioni di carico correttamente: \n\n" + ex.Message);
											}
										}
									}
									// The coefficient array is padded with zeros up to the number
									// of conditions known so far. Example: with 5 known conditions
									// and 3 listed rows, [1.3, 1.5, 0.9] becomes [1.3, 1.5, 0.9,
									// 0, 0]. Arrays from earlier combinations are not lengthened
									// when later conditions appear.
									rigaPendente = true;
									// salvo coeff condizioni di carico nell'apposito vector
									// riempio con zero valori riferiti a condizioni prima non inserite
									for (tagnumber = CondizioniCarico_temp.Count; tagnumber < CondizioniCarico.Count; tagnumber++) {
										CondizioniCarico_temp.Add(0);
									}


									// q caps the stored array at the number of known conditions.
									// This trims the surplus when a combination lists more rows
									// than distinct conditions, for instance the same condition
									// twice.
									int q = Math.Min(CondizioniCarico_temp.Count, CondizioniCarico.Count);
									ctemp = new clCarico();
									valKmod = new double[q];
									for (tagnumber = 0; tagnumber < q; tagnumber++) {
										if (tagnumber < CondizioniCarico_temp.Count)
											valKmod[tagnumber] = CondizioniCarico_temp[tagnumber];
									}
									Matr_Comb_carichi_temp.Add(valKmod);
									// salvo coefficienti combinazione
									try {
										ctemp.numero = chkNumInt;
										ctemp.descrizione = temp_descr2;
										ctemp.durata = Ndurata;

										ctemp.combinazione_tipo = 0;
										if (sisma =="1") ctemp.combinazione_tipo = 2;
										// The combination joins the shared list, and its numero is
										// replaced with its 1-based position there; the printed
										// number survives only in the XML num_descr. The empty
										// catch blocks swallow failures inside one combination,
										// and the outer loop moves on to the next row.
										CombinazioniCarichi.Add(comb_temp);
										comb_temp.numero = CombinazioniCarichi.Count;
									}catch {}

								} catch {}
							}
							if (str_comb == "SLU") {
								tempStr = "Attenzione! non è stato possibile ricavare la durata minima dei carichi per le combinazioni SLU.\n";
								tempStr += "E' possibile modificare la durata del carico minimo agendo direttamente sulle combinazioni SLU \n (menu 'Combinazioni di carico')";
								MessageBox.Show(tempStr,"WARNING",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							}
						} catch (System.Exception ex) {
							MessageBox.Show("Errore in fase di import dei dati: \n combinazioni di carico \n\n" + ex.Message);
						}
					}

					if (dataLine == null) break;

					//CARICHI ASTE
					string tag_type = "asta";

					//	CARICHI COMBINATI SULLE ASTE
					if (dataLine.ToLower().Contains("sollecitazioni - inviluppi - travi")) tag_type = "trave";
					// tag_type is taken from the same line that must also carry the tab header
					// below. It therefore stays asta unless the title text and the header share
					// one line.
					if (dataLine.ToLower().Contains("sollecitazioni - inviluppi - pilastr")) tag_type = "pilastro";

					// First combined-forces layout. The line after the header gives units: column
					// 4 is the force unit and column 7 the moment unit written as force*length.
					// scalaF converts forces to kN (daN or kg 0.01, t 10, kN 1, N 0.001, any other
					// unit 0). scalaM is the length factor to metres times scalaF. Example:
					// "daN*cm" gives 0.01 × 0.01 = 0.0001, so 12000 daN·cm is stored as 1.2 kNm.
					if (dataLine.Contains("Asta\tN.in.\tComb.\tN\tTy\tTz\tMt\tMy\tMz")) {
						//carichi sulle aste per combinazione
						try {
							//verifica combinazioni
							dataLine = streamReader.ReadLine();
							if (dataLine == null) break;
							string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });

							nodexml = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
							if (nodexml == null) {
								nodexml = xmldoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
								root.AppendChild(nodexml);
							}

							// Results go into one CARATTERISTICHE_ASTE_COMBINAZIONE node that is
							// reused without clearing. Several tables in one file append to it,
							// and the last one sets tipo; only the mode removals before the scan
							// empty it.
							XmlNode nodecombinazione = nodexml.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
							if (nodecombinazione == null) {
								nodecombinazione = xmldoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
								nodexml.AppendChild(nodecombinazione);
							}

							string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });


							((XmlElement)nodecombinazione).SetAttribute("tipo", tag_type);

							// posizioni numeri veri e propri
							myInd = 0;
							double scalaM = 0;
							double scalaF = 0;
							value = 0;
							scalaF = 0;
							if (dataBlock[4].ToLower() == "dan" || dataBlock[4].ToLower() == "kg") scalaF = 0.01;
							if (dataBlock[4].ToLower() == "t") scalaF = 10;
							if (dataBlock[4].ToLower() == "kn") scalaF = 1;
							if (dataBlock[4].ToLower() == "n") scalaF = 0.001;
							string[] dataBlock2 = dataBlock[7].Split(chSepar1 = new char[] { '*' });
							if (dataBlock2.Length > 1) {
								if (dataBlock2[1] == "cm") scalaM = 0.01;
								if (dataBlock2[1] == "mm") scalaM = 0.001;
								if (dataBlock2[1] == "m") scalaM = 1;
							}
							scalaM = scalaM * scalaF; // originariamente stesso fattore di unità

							// attributi
							((XmlElement)nodecombinazione).SetAttribute("scalaM_orig", scalaM.ToString());
							((XmlElement)nodecombinazione).SetAttribute("scalaF_orig", scalaF.ToString());
							((XmlElement)nodecombinazione).SetAttribute("UM", "kN");
							((XmlElement)nodecombinazione).SetAttribute("UMm", "kNm");
							((XmlElement)nodecombinazione).SetAttribute("UM_orig", dataStr.Split(chSepar = new char[] { '*' })[0].Trim());
							((XmlElement)nodecombinazione).SetAttribute("UMm_orig", dataStr);

							trovato = true;
							tagnumber = 0;
							myInd = 0;
							curr_SLU = "";
							str_comb = "";
							str_memb = "";
							myshift = 0;
							// Rows come in pairs, start section then end section. Member number,
							// node, combination and N, Ty, Tz, Mt, My, Mz sit in columns 0 to 8. A
							// pair ends the table when either line is missing, shorter than five
							// characters or has fewer than ten columns. Pairs with an empty member
							// or combination are consumed without output.
							while (trovato) {
								dataLine = streamReader.ReadLine();
								//LINEA INIZIALE
								if (dataLine == null || dataLine.Length < 5) break;
								dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
								if (dataBlock.Length < 10) break;
								dataLine = streamReader.ReadLine();
								//LINEA FINALE
								if (dataLine == null || dataLine.Length < 5) break;
								string[] dataBlock1 = dataLine.Split(chSepar = new char[] { '\t' });
								if (dataBlock1.Length < 10) break;

								//NODO IN
								curr_SLU = dataBlock[myInd + 2].Trim();
								str_comb = dataBlock[myInd].Trim();
								try {
									if (curr_SLU != "" && str_comb!="") {
										XmlNode nodecomb = xmldoc.CreateElement("asta"); ;
										nodecombinazione.AppendChild(nodecomb);
										((XmlElement)nodecomb).SetAttribute("numero", str_comb.Trim());
										((XmlElement)nodecomb).SetAttribute("comb", curr_SLU.Trim());
										str_memb = "in";
										((XmlElement)nodecomb).SetAttribute("Nodo_in", 
											dataBlock[myInd + 1].Trim());
										((XmlElement)nodecomb).SetAttribute("Nodo_fin", 
											dataBlock1[myInd + 1].Trim());
										recValue = dataBlock[myInd + 3].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalaF;
										((XmlElement)nodecomb).SetAttribute("N_" + str_memb, value.ToString());
										recValue = dataBlock[myInd + 4].Trim();

										// Output names and signs: Ty becomes Vx, negated at both
										// ends; Tz becomes Vy, negated only at the start. Mt
										// becomes T unchanged, My becomes Mx and Mz becomes My,
										// both negated only at the end; N is unchanged. The _in
										// values come from the first line and the _fin values from
										// the second. Example: Mz = 3 kNm on the end line is
										// stored as My_fin = -3.
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalaF;
										value = - value; //modificato 6.0a
										((XmlElement)nodecomb).SetAttribute("Vx_" +str_memb, value.ToString());
								
										recValue = dataBlock[myInd + 5].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalaF;
										if (str_memb == "in") value =- value; //modificato 6.0a
										((XmlElement)nodecomb).SetAttribute("Vy_" +str_memb, value.ToString());
 
										//MOMENTO TORSIONALE
										recValue = dataBlock[myInd + 6].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalaM;
										((XmlElement)nodecomb).SetAttribute("T_" + str_memb, value.ToString());
										//MOMENTO FLETTENTE
										recValue = dataBlock[myInd + 7].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalaM;
										if (str_memb == "fin") value =- value; // modificato 6.0a
										((XmlElement)nodecomb).SetAttribute("Mx_" + str_memb, value.ToString());
										recValue = dataBlock[myInd + 8].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalaM;
										if (str_memb == "fin") value =- value;
										((XmlElement)nodecomb).SetAttribute("My_" + str_memb, value.ToString());
										//1^ ASTA -FIN
										str_memb = "fin";
										recValue = dataBlock1[myInd + 3].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalaF;
										((XmlElement)nodecomb).SetAttribute("N_" + str_memb, value.ToString());

										recValue = dataBlock1[myInd + 4].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalaF;
										value =- value; //modificato 6.0a
										((XmlElement)nodecomb).SetAttribute("Vx_" + str_memb, value.ToString());
										
										recValue = dataBlock1[myInd + 5].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalaF;
										((XmlElement)nodecomb).SetAttribute("Vy_" + str_memb, value.ToString());

										//MOMENTO TORSIONALE
										recValue = dataBlock1[myInd + 6].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalaM;
										((XmlElement)nodecomb).SetAttribute("T_" + str_memb, value.ToString());

										//MOMENTO FLETTENTE
										recValue = dataBlock1[myInd + 7].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalaM;
										if (str_memb == "fin") value =- value;
										((XmlElement)nodecomb).SetAttribute("Mx_" + str_memb, value.ToString());
										recValue = dataBlock1[myInd + 8].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalaM;
										if (str_memb == "fin") value =- value;
										((XmlElement)nodecomb).SetAttribute("My_" + str_memb, value.ToString());
									}
								} catch (System.Exception ex) {
									MessageBox.Show("impossibile leggere i dati dell'elemento " + tag_type + " : \n" + ex.Message); 
								}
							}
						} catch (System.Exception ex) {
							MessageBox.Show("Errore in fase di import dei dati: \n caratteristiche combinate aste \n\n" + ex.Message);
						}
					}
					if (dataLine == null) break;

					tag_type = "asta";
					//	CARICHI COMBINATI SULLE ASTE
					bool tipo_trave_ok = false;
					// Second combined-forces layout, recognised only when the header, stripped of
					// tabs and spaces and lower-cased, reads exactly astaidcombxntytzmtmymz. Its
					// columns are Asta, ID, Comb, X, N, Ty, Tz, Mt, My and Mz.
					if (dataLine.Contains("Asta")
						&& dataLine.Contains("Comb")
						&& dataLine.Contains("ID")
						&& dataLine.Contains("\t")) {
						recValue = dataLine.ToLower().Replace("\t", "").Replace(" ", "");
						if (recValue == "astaidcombxntytzmtmymz") tipo_trave_ok = true;
					}
					if (tipo_trave_ok) {
						try {
							string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });
							dataLine = streamReader.ReadLine();
							if (dataLine == null) break;
							string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });


							NNode = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
							if (NNode == null) {
								NNode = xmldoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
								root.AppendChild(NNode);
							}

							XmlNode exNodeCombAste = NNode.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
							if (exNodeCombAste == null) {
								exNodeCombAste = xmldoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
								NNode.AppendChild(exNodeCombAste);
							}

							((XmlElement)exNodeCombAste).SetAttribute("tipo", tag_type);

							// posizioni numeri veri e propri
							myInd = 0;
							double scalM_coef = 0;
							double kNx_Nx = 0;
							// Units come from the line after the header: column 5 is the force
							// unit and column 8 the moment unit, e.g. "daN*cm", whose part before
							// "*" is kept as UM_orig. The factors follow the first layout: kNx_Nx
							// converts forces to kN, and scalM_coef is the length factor to metres
							// times the force factor.
							dataStr = dataBlock[8]; // [N]
							if (dataBlock[5].ToLower() == "dan" || dataBlock[5].ToLower() == "kg") kNx_Nx = 0.01;
							if (dataBlock[5].ToLower() == "t") kNx_Nx = 10;
							if (dataBlock[5].ToLower() == "kn") kNx_Nx = 1;
							if (dataBlock[5].ToLower() == "n") kNx_Nx = 0.001;

							string[] dataBlock2 = dataBlock[8].Split(chSepar1 = new char[] { '*' });// faccio la conversione da mm a m/cm
							if (dataBlock2.Length > 1) {
								if (dataBlock2[1] == "cm") scalM_coef = 0.01;
								if (dataBlock2[1] == "mm") scalM_coef = 0.001;
								if (dataBlock2[1] == "m") scalM_coef = 1;
							}
							scalM_coef = scalM_coef * kNx_Nx; // originariamente stesso fattore di unità

							// attributi
							((XmlElement)exNodeCombAste).SetAttribute("scalaM_orig", scalM_coef.ToString());
							((XmlElement)exNodeCombAste).SetAttribute("scalaF_orig", kNx_Nx.ToString());
							((XmlElement)exNodeCombAste).SetAttribute("UM", "kN");
							((XmlElement)exNodeCombAste).SetAttribute("UMm", "kNm");
							((XmlElement)exNodeCombAste).SetAttribute("UM_orig", dataStr.Split(chSepar = new char[] { '*' })[0].Trim());
							((XmlElement)exNodeCombAste).SetAttribute("UMm_orig", dataStr);

							trovato = true;
							tagnumber = 0;
							myInd = 0;

							curr_SLU = "";
							str_comb = "";
							str_memb = "";
							myshift = 0;
							// Pairing works as in the first layout, but each line needs at least
							// eleven columns. N to Mz sit one column further right, in columns 4
							// to 9, after the X position in column 3, which is not stored. Nodes
							// are left empty and the ID column is stored instead; signs follow the
							// first layout.
							while (trovato) {
								dataLine = streamReader.ReadLine();
								// LINEA i-sima (la prima)
								if (dataLine == null || dataLine.Length < 5) break;
								dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
								if (dataBlock.Length < 11) break;
								dataLine = streamReader.ReadLine();
								// LINEA i+1-sima (la seconda)
								if (dataLine == null || dataLine.Length < 5) break;
								string[] dataBlock1 = dataLine.Split(chSepar = new char[] { '\t' });
								if (dataBlock1.Length < 11) break;

								//NODO IN
								curr_SLU = dataBlock[myInd + 2].Trim();
								str_comb = dataBlock[myInd].Trim();
								try {
									if (curr_SLU != "" && str_comb != "") {
										XmlNode nodecomb = xmldoc.CreateElement("asta");
										exNodeCombAste.AppendChild(nodecomb);
										((XmlElement)nodecomb).SetAttribute("numero", str_comb.Trim());
										((XmlElement)nodecomb).SetAttribute("comb", curr_SLU.Trim());
										str_memb = "in";
										((XmlElement)nodecomb).SetAttribute("Nodo_in", "");
										((XmlElement)nodecomb).SetAttribute("Nodo_fin", "");
										((XmlElement)nodecomb).SetAttribute("ID", dataBlock[myInd + 1].Trim());
										recValue = dataBlock[myInd + 4].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * kNx_Nx;
										((XmlElement)nodecomb).SetAttribute("N_" + str_memb, value.ToString());
										recValue = dataBlock[myInd + 5].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * kNx_Nx;
										value = -value; //modificato 6.0a
										((XmlElement)nodecomb).SetAttribute("Vx_" + str_memb, value.ToString());

										recValue = dataBlock[myInd + 6].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * kNx_Nx;

										if (str_memb == "in") value = -value; //modificato 6.0a
										((XmlElement)nodecomb).SetAttribute("Vy_" + str_memb, value.ToString());
										//MOMENTO TORSIONALE
										recValue = dataBlock[myInd + 7].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalM_coef;
										((XmlElement)nodecomb).SetAttribute("T_" + str_memb, value.ToString());
										//MOMENTO FLETTENTE
										recValue = dataBlock[myInd + 8].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalM_coef;
										if (str_memb == "fin") value = -value;
										((XmlElement)nodecomb).SetAttribute("Mx_" + str_memb, value.ToString());
										recValue = dataBlock[myInd + 9].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalM_coef;
										if (str_memb == "fin") value =- value;
										((XmlElement)nodecomb).SetAttribute("My_" + str_memb, value.ToString());
										//1^ ASTA -FIN
										str_memb = "fin";

										recValue = dataBlock1[myInd + 4].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * kNx_Nx;
										((XmlElement)nodecomb).SetAttribute("N_" + str_memb, value.ToString());
										recValue = dataBlock1[myInd + 5].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * kNx_Nx;
										value = -value; //modificato 6.0a
										((XmlElement)nodecomb).SetAttribute("Vx_" + str_memb, value.ToString());
										recValue = dataBlock1[myInd + 6].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * kNx_Nx;
										((XmlElement)nodecomb).SetAttribute("Vy_" + str_memb, value.ToString());

										//MOMENTO TORSIONALE
										recValue = dataBlock1[myInd + 7].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalM_coef;
										((XmlElement)nodecomb).SetAttribute("T_" + str_memb, value.ToString());

										//MOMENTO FLETTENTE
										recValue = dataBlock1[myInd + 8].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalM_coef;
										if (str_memb == "fin") value = -value;
										((XmlElement)nodecomb).SetAttribute("Mx_" + str_memb, value.ToString());

										recValue = dataBlock1[myInd + 9].Trim();
										value = clFunctionsGen.func_converti_string_to_db(recValue) * scalM_coef;
										if (str_memb == "fin") value = -value;
										((XmlElement)nodecomb).SetAttribute("My_" + str_memb, value.ToString());
									}
								} catch (System.Exception ex) {
									MessageBox.Show("impossibile leggere i dati dell'elemento " + tag_type + " : \n" + ex.Message);
								}
							}
						} catch (System.Exception ex) {
							MessageBox.Show("Errore in fase di import dei dati: \n caratteristiche combinate aste \n\n" + ex.Message);
						}
					}
					if (dataLine == null) break;

					//  XLAM
					if (dataLine.Trim().StartsWith("Verifica delle Pareti XLAM")) {
						// The panel-wall check heading only makes sure the VERIFICHE_PARETI_XLAM
						// container exists; the tables that follow fill it.
						if ( NNodeSetti == null ) {
							NNodeSetti = xmldoc.CreateElement("VERIFICHE_PARETI_XLAM");
							root.AppendChild(NNodeSetti);
						}
					}

					//AGG serve per separati dbase
					if (dataLine.Trim().Contains("incendio")) {
						// Any line mentioning incendio starts a skip to the next line beginning
						// "Parete Xlam", so the tables in between are not parsed. That heading
						// line is then handled by the detectors below in the same pass.
						trovato = true;
						while (trovato) {
							dataLine = streamReader.ReadLine();
							if (dataLine == null) break;
							trovato = !dataLine.Trim().StartsWith("Parete Xlam");

						}
					}
					if (dataLine == null) break;

					// A wall heading such as "Parete Xlam 7 - Nodi: ..." sets sParete to "7", the
					// text before the first hyphen with the prefix removed. All panel-wall tables
					// below attach to this wall until the next heading.
					if (dataLine.Trim().StartsWith("Parete Xlam") && dataLine.Contains(" - Nodi: ")) {

						string[] dataBlock = dataLine.Split(chSepar1 = new char[] { '-' });
						sParete = dataBlock[0].Replace("Parete Xlam", "").Trim();

					}

					if (dataLine.Trim().StartsWith("Parete Xlam") &&
						dataLine.Contains(" - Nodi: ") && dataLine.Contains(" - Crit.Prog.") && dataLine.Contains(" - Verificato:")) {

						string[] dataBlock = dataLine.Split(chSepar1 = new char[] { '-' });
						sParete = dataBlock[0].Replace("Parete Xlam", "").Trim();
					}

					// A "Setto 3: origine (1.2, 0), direzione (...)" line sets sSetto to "3". Once
					// a geometry table has been read (nodeParete set) and that setto exists under
					// the current wall's geometria_setti, its origine becomes "1.2, 0". The text
					// after the colon is cut at the first "),", then parentheses and the word
					// origine are removed.
					if (dataLine.Trim().StartsWith("Setto ") && dataLine.Contains(": origine (") && dataLine.Contains(", direzione (")) {
						string[] dataBlock = dataLine.Split(chSepar1 = new char[] { ':' });
						sSetto = dataBlock[0].ToLower().Replace("setto", "").Trim();
						
						if (nodeParete != null) {
							if (dataBlock.Length > 1) {
								// creazione
								if (NNodeSetti == null) {
									NNodeSetti = xmldoc.CreateElement("VERIFICHE_PARETI_XLAM");
									root.AppendChild(NNodeSetti);
								}
								nodexml = NNodeSetti.SelectSingleNode("parete[@numero='" + sParete + "' and @xlam='1']");
								if (nodexml == null) {
									nodexml = xmldoc.CreateElement("parete");
									NNodeSetti.AppendChild(nodexml);
									((XmlElement)nodexml).SetAttribute("numero", sParete);
									((XmlElement)nodexml).SetAttribute("xlam", "1");
								}

								nodemateriale = nodexml.SelectSingleNode("geometria_setti");
								if (nodemateriale == null) {
									nodemateriale = xmldoc.CreateElement("geometria_setti");
									nodexml.AppendChild(nodemateriale);
								}
								XmlNode nodeSetto = nodemateriale.SelectSingleNode("setto[@numero='" + sSetto + "']");
								if (nodeSetto != null) {
									recValue = dataBlock[1].Replace("),","|");
									string[] x1x2 = recValue.Split(chSepar = new char[] { '|' });
									recValue = x1x2[0].Replace("(", "").Replace(")","").Replace("origine","").Trim();
									((XmlElement)nodeSetto).SetAttribute("origine", recValue);
								}

							}
						}
					}
					// tabella
					if (dataLine.Contains("Setto\tCrit.\tX\tL\tS\tX90\tL90\tS90") && sParete != "") {

						// The wall's panel geometry is read only after a wall heading. The line
						// after the header gives units, and its column 4 becomes UM. The wall is
						// found or created under VERIFICHE_PARETI_XLAM by number and xlam = "1",
						// and its geometria_setti is emptied of children before rows are read.
						// myInd is 1 when the header starts with an empty cell.
						string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });
						dataLine = streamReader.ReadLine();
						if (dataLine == null) break;

						if (NNodeSetti == null) {
							NNodeSetti = xmldoc.CreateElement("VERIFICHE_PARETI_XLAM");
							root.AppendChild(NNodeSetti);
						}
						nodeParete = NNodeSetti.SelectSingleNode("parete[@numero='" + sParete + "' and @xlam='1']");
						if (nodeParete == null) {
							nodeParete = xmldoc.CreateElement("parete");
							NNodeSetti.AppendChild(nodeParete);
							((XmlElement)nodeParete).SetAttribute("numero", sParete);
							((XmlElement)nodeParete).SetAttribute("xlam", "1");
						}

						nodemateriale = nodeParete.SelectSingleNode("geometria_setti");
						if (nodemateriale == null) {
							nodemateriale = xmldoc.CreateElement("geometria_setti");
							nodeParete.AppendChild(nodemateriale);
						}
						nodemateriale.InnerText = "";
						nodemateriale.InnerXml = "";
						string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
						dataStr = dataBlock[4].Trim();
						((XmlElement)nodemateriale).SetAttribute("UM", dataStr);
						myInd = 0;
						if (chkStr[0].Trim() == "") myInd = 1;

						// Each row with exactly the header's column count and a non-empty first
						// data cell becomes a setto. It stores the raw texts of Setto, Crit., X,
						// L, S, X90, L90 and S90. A row with another column count ends the table.
						while (true) {
							dataLine = streamReader.ReadLine();
							if (dataLine == null) break;
							dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
							if (dataBlock.Length != chkStr.Length) break;
							if (dataBlock[myInd].Trim() == "") continue;
							nodexml = xmldoc.CreateElement("setto");
							nodemateriale.AppendChild(nodexml);
							((XmlElement)nodexml).SetAttribute("numero", dataBlock[myInd]);
							((XmlElement)nodexml).SetAttribute("crit", dataBlock[myInd + 1]);
							((XmlElement)nodexml).SetAttribute("X", dataBlock[myInd + 2]);
							((XmlElement)nodexml).SetAttribute("L", dataBlock[myInd + 3]);
							((XmlElement)nodexml).SetAttribute("S", dataBlock[myInd + 4]);
							((XmlElement)nodexml).SetAttribute("X90", dataBlock[myInd + 5]);
							((XmlElement)nodexml).SetAttribute("L90", dataBlock[myInd + 6]);
							((XmlElement)nodexml).SetAttribute("S90", dataBlock[myInd + 7]);

						}

						// Outside verifichexlam mode the finished geometry is also copied into the
						// matching wall under PARETI, matched by number only, as a new
						// geometria_setti child. The line that ended the table is not consumed;
						// the detectors below test it in this pass.
						if (modo != "verifichexlam") {
							XmlNode xParete = root.SelectSingleNode("PARETI/parete[@numero='" + sParete + "']");
							if (xParete != null) {
								nodexml = xmldoc.CreateElement("geometria_setti");
								xParete.AppendChild(nodexml);
								clFunctionsGen.xml_copia_dati_nodo(nodexml, nodemateriale, true, true, true);
							}
						}
						if (dataLine == null) break;
					}

					// Axial and bending results belong to the current setto, the one named by the
					// last "Setto" line read. Its sollecitazioni_combinate node is emptied, which
					// also removes any Ty or Tx values written earlier for it. The force unit in
					// column 2 of the unit line scales values to N: daN or kg ×10, t ×10000, kN
					// ×1000, anything else ×1. Mx and My get the same factor and nothing more.
					if (dataLine.Contains("X\tComb.\tN\tMx\tMy\tsn\tsmx\tsmy\tftd\tfcd\tfmd\tCs\t") && sParete != "") {
						//Misure: tensioni in N/mm
						//Risultati: N (N), Mx (Nmm), My (Nmm)

						string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });
						dataLine = streamReader.ReadLine();
						if (dataLine == null) break;

						if (NNodeSetti == null) {
							NNodeSetti = xmldoc.CreateElement("VERIFICHE_PARETI_XLAM");
							root.AppendChild(NNodeSetti);
						}
						nodeParete = NNodeSetti.SelectSingleNode("parete[@numero='" + sParete + "' and @xlam='1']");
						if (nodeParete == null) {
							nodeParete = xmldoc.CreateElement("parete");
							NNodeSetti.AppendChild(nodeParete);
							((XmlElement)nodeParete).SetAttribute("numero", sParete);
							((XmlElement)nodeParete).SetAttribute("xlam", "1");
						}
						nodemateriale = nodeParete.SelectSingleNode("sollecitazioni_combinate[@setto='" + sSetto + "']");
						if (nodemateriale == null) {
							nodemateriale = xmldoc.CreateElement("sollecitazioni_combinate");
							((XmlElement)nodemateriale).SetAttribute("setto", sSetto);
							nodeParete.AppendChild(nodemateriale);
						}
						nodemateriale.InnerText = "";
						nodemateriale.InnerXml = "";
						string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
						dataStr = dataBlock[2].Trim();
						double scaleTens = 1;
						if (dataStr.ToLower() == "dan") scaleTens = 10;
						if (dataStr.ToLower() == "t") scaleTens = 1000 * 10;
						if (dataStr.ToLower() == "kg") scaleTens = 10;
						if (dataStr.ToLower() == "kn") scaleTens = 1000; //da N a daN va moltiplicato

						((XmlElement)nodemateriale).SetAttribute("UM", "N");
						myInd = 0;
						if (chkStr[0].Trim() == "") myInd = 1;
						bsec = "";
						// A "verifiche nella direzione secondaria" line switches bsec to "sec" for
						// every later row of this table. Rows are keyed by combination and X, so
						// an existing sollecitazione is updated; otherwise one is appended.
						// Example: N = -12.5 with unit kN is stored as -12500. A row with another
						// column count ends the table.
						while (true) {
							dataLine = streamReader.ReadLine();
							if (dataLine == null) break;
							if (dataLine.ToLower().Contains("verifiche nella direzione secondaria")) {
								bsec = "sec";
								continue;
							}

							dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
							if (dataBlock.Length != chkStr.Length) break;
							if (dataBlock[myInd].Trim() == "") continue;
							tipo_meccanismo = dataBlock[myInd + 1];
							nodexml = nodemateriale.SelectSingleNode("sollecitazione[@comb='" + tipo_meccanismo + "' and @X='" + dataBlock[myInd] + "']");
							if (nodexml == null) {
								nodexml = xmldoc.CreateElement("sollecitazione");
								nodemateriale.AppendChild(nodexml);
								((XmlElement)nodexml).SetAttribute("comb", tipo_meccanismo);
							}
							((XmlElement)nodexml).SetAttribute("bsec", bsec);
							((XmlElement)nodexml).SetAttribute("X", dataBlock[myInd]);
							tipo_meccanismo = dataBlock[myInd + 1];
							((XmlElement)nodexml).SetAttribute("comb", dataBlock[myInd + 1]);
							value = scaleTens * clFunctionsGen.func_converti_string_to_db(dataBlock[myInd + 2]);
							((XmlElement)nodexml).SetAttribute("N", value.ToString());
							value = scaleTens * clFunctionsGen.func_converti_string_to_db(dataBlock[myInd + 3]);
							((XmlElement)nodexml).SetAttribute("Mx", value.ToString());
							value = scaleTens * clFunctionsGen.func_converti_string_to_db(dataBlock[myInd + 4]);
							((XmlElement)nodexml).SetAttribute("My", value.ToString());
						}
						if (dataLine == null) break;
						// continue is used instead of the read at the bottom of the loop, so the
						// line that ended the table is tested again from the top. It may already
						// be the header of the next table.
						continue;
					}

					// The shear Ty table uses the same lookup and scaling but does not empty the
					// node. Ty therefore lands on the sollecitazione already created by the axial
					// table for the same combination and X, or on a new one.
					if (dataLine.Contains("X\tComb.\tTy\ttd\tfvd\tRS\tCs\t") && sParete != "") {
						//Misure: tensioni in N/mm
						//Risultati: N (N), Mx (Nmm), My (Nmm)

						string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });
						dataLine = streamReader.ReadLine();
						if (dataLine == null) break;


						if (NNodeSetti == null) {
							NNodeSetti = xmldoc.CreateElement("VERIFICHE_PARETI_XLAM");
							root.AppendChild(NNodeSetti);
						}
						nodeParete = NNodeSetti.SelectSingleNode("parete[@numero='" + sParete + "' and @xlam='1']");
						if (nodeParete == null) {
							nodeParete = xmldoc.CreateElement("parete");
							NNodeSetti.AppendChild(nodeParete);
							((XmlElement)nodeParete).SetAttribute("numero", sParete);
							((XmlElement)nodeParete).SetAttribute("xlam", "1");
						}
						nodemateriale = nodeParete.SelectSingleNode("sollecitazioni_combinate[@setto='" + sSetto + "']");
						if (nodemateriale == null) {
							nodemateriale = xmldoc.CreateElement("sollecitazioni_combinate");
							((XmlElement)nodemateriale).SetAttribute("setto", sSetto);
							nodeParete.AppendChild(nodemateriale);
						}

						string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
						dataStr = dataBlock[2].Trim();
						double scaleTens = 1;
						if (dataStr.ToLower() == "dan") scaleTens = 10;
						if (dataStr.ToLower() == "t") scaleTens = 1000 * 10;
						if (dataStr.ToLower() == "kg") scaleTens = 10;
						if (dataStr.ToLower() == "kn") scaleTens = 1000; //x da N a daN va moltiplicato

						((XmlElement)nodemateriale).SetAttribute("UM", "N");


						myInd = 0;
						if (chkStr[0].Trim() == "") myInd = 1;

						bsec = "";
						while (true) {
							dataLine = streamReader.ReadLine();
							if (dataLine == null) break;
							if (dataLine.ToLower().Contains("verifiche nella direzione secondaria")) {
								bsec = "sec";
								continue;
							}

							dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
							if (dataBlock.Length != chkStr.Length) break;
							if (dataBlock[myInd].Trim() == "") continue;
							tipo_meccanismo = dataBlock[myInd + 1];
							nodexml = nodemateriale.SelectSingleNode("sollecitazione[@comb='" + tipo_meccanismo + "' and @X='" + dataBlock[myInd] + "']");
							if (nodexml == null) {
								nodexml = xmldoc.CreateElement("sollecitazione");
								nodemateriale.AppendChild(nodexml);
								((XmlElement)nodexml).SetAttribute("comb", tipo_meccanismo);
							}
							((XmlElement)nodexml).SetAttribute("bsec", bsec);
							((XmlElement)nodexml).SetAttribute("X", dataBlock[myInd]);
							((XmlElement)nodexml).SetAttribute("comb", dataBlock[myInd + 1]);
							tipo_meccanismo = dataBlock[myInd + 1];
							value = scaleTens * clFunctionsGen.func_converti_string_to_db(dataBlock[myInd + 2]);
							((XmlElement)nodexml).SetAttribute("Ty", value.ToString());
						}
						if (dataLine == null) break;
						continue;
					}

					// sollecitazioni combinate taglio
					if (dataLine.Contains("X\tComb.\tTx\ttvd\tfvd\tCsv\ttM\tfTd\tCsm\tMecc.\tCs\t") && sParete != "") {
						//Misure: tensioni in N/mm
						//Risultati: N(N), Mx(Nmm), My(Nmm)

						string[] chkStr = dataLine.Split(chSepar = new char[] { '\t' });
						// The shear Tx table is handled like the Ty table, with its values written
						// to the Tx attribute of the matching sollecitazione.
						dataLine = streamReader.ReadLine();
						if (dataLine == null) break;

						if (NNodeSetti == null) {
							NNodeSetti = xmldoc.CreateElement("VERIFICHE_PARETI_XLAM");
							root.AppendChild(NNodeSetti);
						}
						nodeParete = NNodeSetti.SelectSingleNode("parete[@numero='" + sParete + "' and @xlam='1']");
						if (nodeParete == null) {
							nodeParete = xmldoc.CreateElement("parete");
							NNodeSetti.AppendChild(nodeParete);
							((XmlElement)nodeParete).SetAttribute("numero", sParete);
							((XmlElement)nodeParete).SetAttribute("xlam", "1");
						}

						nodemateriale = nodeParete.SelectSingleNode("sollecitazioni_combinate[@setto='" + sSetto + "']");
						if (nodemateriale == null) {
							nodemateriale = xmldoc.CreateElement("sollecitazioni_combinate");
							((XmlElement)nodemateriale).SetAttribute("setto", sSetto);
							nodeParete.AppendChild(nodemateriale);
						}
						string[] dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
						dataStr = dataBlock[2].Trim();
						double scaleTens = 1;
						// recupero fattore di scala tra unità di misura
						if (dataStr.ToLower() == "dan") scaleTens = 10;
						if (dataStr.ToLower() == "t") scaleTens = 1000 * 10;
						if (dataStr.ToLower() == "kg") scaleTens = 10;
						if (dataStr.ToLower() == "kn") scaleTens = 1000;  //x da N a daN va moltiplicato

						((XmlElement)nodemateriale).SetAttribute("UM", "N");

						myInd = 0;
						if (chkStr[0].Trim() == "") myInd = 1;

						bsec = "";
						string str_search = "";
						while (true) {
							dataLine = streamReader.ReadLine();
							if (dataLine == null) break;
							if (dataLine.ToLower().Contains("verifiche nella direzione secondaria")) {
								bsec = "sec";
								continue;
							}

							dataBlock = dataLine.Split(chSepar = new char[] { '\t' });
							if (dataBlock.Length != chkStr.Length) break;
							if (dataBlock[myInd].Trim() == "") continue;
							str_search = dataBlock[myInd + 1];
							nodexml = nodemateriale.SelectSingleNode("sollecitazione[@comb='" + str_search + "' and @X='" + dataBlock[myInd] + "']");
							if (nodexml == null) {
								nodexml = xmldoc.CreateElement("sollecitazione");
								nodemateriale.AppendChild(nodexml);
								((XmlElement)nodexml).SetAttribute("comb", str_search);
							}
							((XmlElement)nodexml).SetAttribute("bsec", bsec);
							((XmlElement)nodexml).SetAttribute("X", dataBlock[myInd]);
							str_search = dataBlock[myInd + 1];
							((XmlElement)nodexml).SetAttribute("comb", dataBlock[myInd + 1]);
							value = scaleTens * clFunctionsGen.func_converti_string_to_db(dataBlock[myInd + 2]);
							((XmlElement)nodexml).SetAttribute("Tx", value.ToString());

						}
						if (dataLine == null) break;
						continue;
					}

					// The line is advanced here only when no detector continued the loop. DoEvents
					// lets the form repaint while long files are read.
					dataLine = streamReader.ReadLine();
					if (dataLine == null) break;
					System.Windows.Forms.Application.DoEvents();
				}

				//REAZIONI VINCOLARI
				nodemateriale = root.SelectSingleNode("REAZIONI_VINCOLARI");
				// REAZIONI_VINCOLARI is filled only when such a node is present in ROOT. Its
				// attributes take the seven components from Reazioni_Vincolari_Max, with row 0
				// giving the unit, and row 0 column 1 is cleared afterwards.
				if (nodemateriale != null) {
					i = 0;
					((XmlElement)nodemateriale).SetAttribute("UM", Reazioni_Vincolari_Max[i, 0]);

					i += 1;
					((XmlElement)nodemateriale).SetAttribute("Fx_max", Reazioni_Vincolari_Max[i, 0]);
					((XmlElement)nodemateriale).SetAttribute("Fx_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
					((XmlElement)nodemateriale).SetAttribute("Fx_max_comb", Reazioni_Vincolari_Max[i, 2]);

					i += 1;
					((XmlElement)nodemateriale).SetAttribute("Fy_max", Reazioni_Vincolari_Max[i, 0]);
					((XmlElement)nodemateriale).SetAttribute("Fy_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
					((XmlElement)nodemateriale).SetAttribute("Fy_max_comb", Reazioni_Vincolari_Max[i, 2]);

					i += 1;
					((XmlElement)nodemateriale).SetAttribute("Fxy_max", Reazioni_Vincolari_Max[i, 0]);
					((XmlElement)nodemateriale).SetAttribute("Fxy_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
					((XmlElement)nodemateriale).SetAttribute("Fxy_max_comb", Reazioni_Vincolari_Max[i, 2]);

					i += 1;
					((XmlElement)nodemateriale).SetAttribute("Fz_max", Reazioni_Vincolari_Max[i, 0]);
					((XmlElement)nodemateriale).SetAttribute("Fz_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
					((XmlElement)nodemateriale).SetAttribute("Fz_max_comb", Reazioni_Vincolari_Max[i, 2]);

					i += 1;
					((XmlElement)nodemateriale).SetAttribute("Mx_max", Reazioni_Vincolari_Max[i, 0]);
					((XmlElement)nodemateriale).SetAttribute("Mx_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
					((XmlElement)nodemateriale).SetAttribute("Mx_max_comb", Reazioni_Vincolari_Max[i, 2]);

					i += 1;
					((XmlElement)nodemateriale).SetAttribute("My_max", Reazioni_Vincolari_Max[i, 0]);
					((XmlElement)nodemateriale).SetAttribute("My_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
					((XmlElement)nodemateriale).SetAttribute("My_max_comb", Reazioni_Vincolari_Max[i, 2]);

					i += 1;
					((XmlElement)nodemateriale).SetAttribute("Mz_max", Reazioni_Vincolari_Max[i, 0]);
					((XmlElement)nodemateriale).SetAttribute("Mz_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
					((XmlElement)nodemateriale).SetAttribute("Mz_max_comb", Reazioni_Vincolari_Max[i, 2]);

					Reazioni_Vincolari_Max[0, 1] = "";
				}

				//FINE RIEPILOGO: redo 1.0a2: read comb and durations
				int s1 = CombinazioniCarichi.Count;
				// s1 counts the combinations read. temp_cond_pos is the length of the last
				// coefficient array, which is the number of conditions known when the last
				// combination was read. With no combinations in the list, the child count of the
				// combination XML node is used instead.
				int temp_cond_pos = 0;
				// caso sprovvisto di info su combinazioni
				int nn = 0;
				if (Matr_Comb_carichi_temp.Count > 0) { 
					temp_cond_pos = Matr_Comb_carichi_temp[Matr_Comb_carichi_temp.Count - 1].Length;
				}
				NNode = null;
				if (s1 == 0 ) {
					NNode = root.SelectSingleNode(xCombinazioni_name);
					if (NNode != null) {
						s1 = NNode.ChildNodes.Count;
					}
				}
				// With no combinations from either source, a single message lists what could not
				// be read, and no matrix is built.
				if (s1 == 0 && CombinazioniCarichi.Count == 0) {
					recValue = "Attenzione! \n";
					if (s1 == 0)
						recValue += "Non è stato possibile leggere le combinazioni di carico.\n";
					if (temp_cond_pos == 0)
						recValue += "Non è stato possibile leggere le condizioni di carico.\n";
					recValue += "\n Verificare di aver stampato nella relazione anche le combinazioni dei carichi SLU";
					MessageBox.Show(recValue);
				} else if (temp_cond_pos > 0 || modo != "sollecitazioni") { 

					try { 
						// Matr_Comb_carichi is rebuilt when coefficients were read, or in any mode
						// other than sollecitazioni. In sollecitazioni mode without new
						// coefficients the earlier table stays. Row j holds
						// CondizioniCarico[j].nome in column 0 and the coefficient of combination
						// nn in column nn + 1.
						Matr_Comb_carichi = new string[temp_cond_pos, s1 + 1];
						for (int j = 0; j < temp_cond_pos; j++) {
							Matr_Comb_carichi[j, 0] = CondizioniCarico[j].nome;
							for (nn = 0; nn < s1; nn++) {
								recValue = "0";
								// controllo per evitare problemi su matrice
								if (j < Matr_Comb_carichi_temp[nn].Length) {
									// Earlier arrays can be shorter than later ones, and their
									// missing cells become "0". Example: arrays [1.3, 1.5] and [1,
									// 0, 0.6] give row 2 as the name, then "0", then "0.6".
									recValue = Matr_Comb_carichi_temp[nn][j].ToString();
								}
								Matr_Comb_carichi[j, nn + 1] = recValue;
							}
						}
					} catch (System.Exception ex) {
						MessageBox.Show("Errore in fase di import dei dati: \n creazione matrice combinazioni \n\n" + ex.Message);
					}
				}
			} catch (System.Exception ex) {
				MessageBox.Show("Errore nella lettura dei dati dei tabulati Iperspace. \n " + ex.Message);
			} finally {
				// The reader is closed whatever happened during the scan, including failures
				// already reported by the catch blocks.
				streamReader.Close();
				streamReader.Dispose();
			}

			//salva xml
			try {
				// The XML is saved even when some tables failed to parse; a save error is only
				// reported.
				xmldoc.Save(xmlfileName);
			} catch (System.Exception ex) {
				MessageBox.Show("Impossibile salvare il file dati Iperspace\n" + ex.Message);
			}
			using (StreamReader reader = new StreamReader(fileSwGenTxt)) { reader.Close(); } // chiude infine per essere cancellato 
			try {
				// Delete errors are ignored, so a leftover text file does not interrupt the steps
				// that follow.
				File.Delete(fileSwGenTxt);
				File.Delete(fileDat_temp);
			} catch {
			}

			//messaggio ad utente
			saved = false;
			stReturn = "";

			string curr_page = "";
			// The form's Tag names the current page. When neither the mode nor the page mentions
			// xlam, the member form is refreshed before the user is asked anything.
			if (this.Tag != null) curr_page = this.Tag.ToString();

			if (!modo.Contains("xlam") && !curr_page.Contains("xlam")) {
				imposta_form("asta");
				PG1_compila("", "");
				NNode = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
				// The prompt appears when combined member forces are missing, or present but
				// empty. The missing case is not asked in sollecitazioni mode. A Yes answer hands
				// over to carica_dati_SwGen with mode sollecitazioni.
				if (NNode == null && modo != "sollecitazioni") {
					stReturn = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
				}
				if (NNode != null && NNode.ChildNodes.Count == 0) {
					stReturn = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
				}
			}
			if (stReturn != "") {
				DialogResult res = MessageBox.Show(stReturn, "import dati sollecitazioni Iperspace", MessageBoxButtons.YesNo);
				if (res == System.Windows.Forms.DialogResult.Yes) {
					carica_dati_SwGen("", "sollecitazioni", "Iperspace");
				}
				stReturn = "";
			}

			//verifiche xlam

			if (modo.Contains("xlam")) {
				// In any xlam mode without panel-wall checks the user is offered the verifichexlam
				// import, and the method returns right after it.
				NNode = root.SelectSingleNode("VERIFICHE_PARETI_XLAM");
				if (NNode == null) {
					stReturn = "Nella relazione non sono presenti le sollecitazioni DELLA PARETI Xlam.\n\n Vuoi procedere adesso con la lettura dei TABULATI DI VERIFICA PARETI X-LAM?\n\n";

					DialogResult resut = MessageBox.Show(stReturn, "import dati sollecitazioni Iperspace", MessageBoxButtons.YesNo);
					if (resut == System.Windows.Forms.DialogResult.Yes) {

						carica_dati_SwGen("", "verifichexlam", "Iperspace");
						return;
					}
				}
			}
		}
	}

}
