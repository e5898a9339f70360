/*
 * Reads a structural-model printout (an RTF report converted to tab-separated text) and records
 * its tables in the project XML under ROOT. The single method scans the text one line at a time
 * and tests each line against a fixed series of table headers: materials, sections, nodes,
 * members, floors, fixed lines, load conditions, load combinations and six tables of combined
 * member forces. A block that recognizes its header reads its own rows, then leaves the reader on
 * the first line after the table, and the remaining header tests in the same pass check that line.
 * Load conditions go into the XML and into the CondizioniCarico list, and the combination readers
 * look conditions up there by description, so conditions must appear in the text before the
 * combinations that use them. In "sollecitazioni" mode the XML must already exist from an earlier
 * input read. At the end the XML is saved, the temporary text file is deleted and the form is
 * refreshed.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Xml;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Xml.XPath;
using System.DirectoryServices;
using System.Management;
using System.Collections.Generic;


namespace ixraVel
{
	public partial class frmImportCDS : System.Windows.Forms.Form
	{
		#region Dati FaTA
		/// <summary>
		/// The mode string picks the source and what is cleared. "sollecitazioni" reads
		/// fileSwGen_Sollecitazioni, needs the XML to exist already and drops only
		/// CARATTERISTICHE_COMBINATE_ASTE. "input" or "" reads fileSwGen and first drops every
		/// input section. Any other value reads fileSwGen and drops nothing. Results go to the XML
		/// file and to the class's shared lists; nothing is returned.
		/// </summary>
		private void file_carica_dati_FaTA(string modo)
		{
			//modo=sollecitazioni vengono caricate le sollecitazioni delle aste per combinazioni
			System.Random r = new Random();
			// The temporary name is fileDat with its extension dropped, plus "_FaTA_", the random
			// number and ".dat". For fileDat "progetto.dat" and a draw of 4711 it is
			// "progetto_FaTA_4711.dat", in the same folder as the project file.
			string filerndl = Path.ChangeExtension(fileDat, null) + "_FaTA_"+ r.Next(0, 100000).ToString()+".dat";
			// The label stays visible after the read and is updated with a completion text at the
			// end.
			statuslabel.Visible = true;
			statuslabel.Text = "lettura dati dalle stampe FaTA - "+fileSwGen+" in corso....";
			
			// fileRTF is a field, so the source chosen here is also what the ROOT attribute
			// fileRTF records below.
			fileRTF = fileSwGen;
			if(modo== "sollecitazioni")
			{
				fileRTF = fileSwGen_Sollecitazioni;
			}
			// file_RTF_txt writes the text version of fileRTF into filerndl. A negative result
			// ends the read before the XML is touched.
			int esito = file_RTF_txt(fileRTF, filerndl);
			if(esito < 0 )
				return;
			
			string file = filerndl;
			// A non-negative result is not taken as proof that the text exists; the file itself is
			// checked here.
			if(!File.Exists(file))
			{
				System.Windows.Forms.MessageBox.Show("Impossibile leggere il file "+file,"warning"); 
				return;
			}
			System.IO.StreamReader objReader;
			// Opening and closing the text once here throws to the caller, before any XML work, if
			// the file cannot be opened. The reader used for parsing is created again below.
			using (objReader = new System.IO.StreamReader(file))
			{
				objReader.Close();
				objReader.Dispose();
			}
			try
			{
				// This reader stays open through the whole parse and is closed only in the finally
				// block after it.
				objReader = new System.IO.StreamReader(file);
			}
			catch (System.Exception excep)
			{
				System.Windows.Forms.MessageBox.Show("impossibile aprire il file di testo per dati FaTA. \n" + excep.Message);
			}
			// These locals are scratch values shared by every table reader below; each reader
			// overwrites them, and none relies on a value left by another reader.
			string strLine = "";
			string[]array;
			string UM = "";
			// endread is the row-loop flag of every table reader. It is set true at the start of
			// each pass of the main loop and by several blocks. It becomes false when a row with
			// an empty first cell is followed by a short or missing line.
			bool endread = true;
			// linearead numbers the load conditions. Only the condition reader increments it;
			// other blocks just reset it to 0, so conditions are numbered from 1.
			Int32 linearead = 0;

			// This XML accumulates data across calls: an input read fills it, and a later
			// "sollecitazioni" read adds the member forces to the same file.
			string fileXmlSwGen = fileXmlSwGen_temp;
			XmlDocument xdoc = new XmlDocument();
			// In "sollecitazioni" mode a missing XML stops the read with a message; only the other
			// modes go on to create a new file.
			if (!System.IO.File.Exists(fileXmlSwGen) &&  modo == "sollecitazioni")
			{
				System.Windows.Forms.MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
				return;
			}
			if (!System.IO.File.Exists(fileXmlSwGen))
			{
				// crea_xmlDatiCDS is expected to create the file at fileXmlSwGen; the check that
				// follows stops the read if it did not.
				crea_xmlDatiCDS();
			}
			if (!System.IO.File.Exists(fileXmlSwGen))
			{
				System.Windows.Forms.MessageBox.Show("Impossibile creare il file di dati FaTA");
				return;
			}

			xdoc.Load(fileXmlSwGen);
			// ROOT is looked up as a top-level element and appended when absent, so everything
			// below can write under xroot.
			XmlNode xroot = xdoc.SelectSingleNode("ROOT");
			if (xroot == null)
			{
				xroot = xdoc.CreateElement("ROOT");
				xdoc.AppendChild(xroot);
			}
			((XmlElement)xroot).SetAttribute("fileRTF", fileRTF);
			((XmlElement)xroot).SetAttribute("sw", "FaTA-e");


			string descr;
			XmlNode xnode;
			XmlNode xnode_new;
			XmlNode xparentnode;
			// ii is reused for several jobs: a column offset of 0 or 1 in the node, member, floor
			// and fixed-line readers, a line counter in the combination header search, and the
			// condition count in the SLU/SLV reader.
			int ii=0;
			int ii_mat=0;
			// scalaF_orig is the length factor to millimetres in the second section layout: 1 for
			// mm, 10 for cm, 1000 for m.
			double scalaF_orig = 0;

			descr = "";
			int i;

			// Reazioni_Vincolari_Max is replaced by an empty 8×3 array on every call. At the end,
			// row 0 column 0 gives UM, and rows 1 to 7 give Fx, Fy, Fxy, Fz, Mx, My and Mz, with
			// columns for value, node and combination.
			Reazioni_Vincolari_Max = new string[8,3];
			Reazione_Vincolare_Max = new clCarico();

			// CombinazioniCarichi starts empty on every read and is refilled by the combination
			// readers, which number entries by list count after each Add. CondizioniCarico is not
			// cleared here, so conditions read below are added to whatever it already holds.
			CombinazioniCarichi.Clear();
			ListCoeffCombinazioni = new List<clCombinazioneCarico>();
			
			clCarico carico = new clCarico();
			// leggisollecitazioniaste picks the section layout: "e" enables the reader for
			// "(Sezione " headers and "next" enables the other one. It switches to "next" only
			// when the material header has a column starting with "ps", so the material table must
			// come first for the second layout to be read.
			string leggisollecitazioniaste = "e";

			// In input mode the sections this read rebuilds are removed first, so a re-import
			// replaces them instead of extending them. PIANI and FILI_FISSI are not removed here;
			// their readers empty them when their tables are found.
			if(modo == "input" || modo == "")
			{
				xnode = xroot.SelectSingleNode("ARCHIVIO_MATERIALI");
				if(xnode != null)
				{
					xnode.ParentNode.RemoveChild(xnode);
				}
				xnode = xroot.SelectSingleNode("ARCHIVIO_SEZIONI");
				if(xnode != null)
				{
					xnode.ParentNode.RemoveChild(xnode);
				}
				xnode = xroot.SelectSingleNode("NODI3D");
				if(xnode != null)
				{
					xnode.ParentNode.RemoveChild(xnode);
				}
				xnode = xroot.SelectSingleNode("ASTE");
				if(xnode != null)
				{
					xnode.ParentNode.RemoveChild(xnode);
				}
				// xCondizioni_name and xCombinazioni_name are used both to find and to create the
				// condition and combination elements, so every reader below refers to the same two
				// elements.
				xnode = xroot.SelectSingleNode(xCondizioni_name);
				if(xnode != null)
				{
					xnode.ParentNode.RemoveChild(xnode);
				}
				xnode = xroot.SelectSingleNode(xCombinazioni_name);
				if(xnode != null)
				{
					xnode.ParentNode.RemoveChild(xnode);
				}
				xnode = xroot.SelectSingleNode("COMBINAZIONI_CALCOLO_TAB");
				if(xnode != null)
				{
					xnode.ParentNode.RemoveChild(xnode);
				}
				xnode = xroot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
				if(xnode != null)
				{
					xnode.ParentNode.RemoveChild(xnode);
				}
			}

			// A forces read keeps all input data and removes only the combined forces, which the
			// force readers below create again.
			if(modo== "sollecitazioni")
			{
				xnode = xroot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
				if(xnode != null)
				{
					xnode.ParentNode.RemoveChild(xnode);
				}
			}

			// Every header test uses the current line. A block that reads its table leaves strLine
			// on the first line it could not use, or null at end of file, and the tests after that
			// block check that line in the same pass. A break inside a header block but outside
			// its row loop ends the whole parse; reactions are then written and the XML saved.
			try
			{
				strLine = objReader.ReadLine();
				while(strLine != null)
				{
					// Resetting endread on each pass matters for the floor, fixed-line and
					// condition readers, which loop on it without setting it themselves.
					endread = true;
					// Material table header: it must contain "Classe" and "E0,mean" and split into
					// at least 12 tab columns.
					if(strLine.Contains("Classe") && strLine.Contains("E0,mean"))
					{
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(array.Length >= 12)
						{
							// ARCHIVIO_MATERIALI is reused if present, so in modes that do not
							// clear it, new materials follow the old ones.
							xnode = xroot.SelectSingleNode("ARCHIVIO_MATERIALI");
							if(xnode == null)
							{
								xnode = xdoc.CreateElement("ARCHIVIO_MATERIALI");
								xroot.AppendChild(xnode);
							}

							ii_mat=0;
							if(array[0].Trim() == "")
								ii_mat=1;

							UM = "";
							try
							{
								// The first unit comes from the bracketed part of column 6, e.g. a
								// cell "E0,mean [N/mm2]" gives "N/mm2". It is overwritten below by
								// the cell under the spec column.
								string[]arr_um = array[6].Split(new char[]{Convert.ToChar("[")} );
								if(arr_um.Length >1)
								{
									UM = arr_um[1].Replace("]","").Trim();
								}
							}
							catch{}
							((XmlElement)xnode).SetAttribute("UM",UM);

							endread = true;
							int ii_class=-1;
							int ii_spec=-1;
							i=0;
							// The header is scanned for a column titled exactly "classe", a column
							// containing "spec." and a column starting with "ps". For each, the
							// last match wins, and a "ps" column replaces the spec column.
							while(i<array.Length)
							{
								if(array[i].Trim().ToLower()=="classe")
									ii_class=i;
								if(array[i].Trim().ToLower().Contains("spec."))
									ii_spec=i;
								if(array[i].Trim().ToLower().StartsWith("ps"))
								{
									leggisollecitazioniaste = "next";
									ii_spec=i;
								}
								i++;
							}
							// Without a "classe" column no rows are read, but the unit line below
							// is still consumed.
							if(ii_class<0)
								endread = false;

							// The line after the header carries units. A null line, a line shorter
							// than 5 characters or one with fewer than 5 columns ends the whole
							// parse, because these breaks are outside any row loop.
							strLine = objReader.ReadLine();
							if(strLine == null)
								break;
							if(strLine.Length < 5)
								break;
							array = strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(array.Length < 5)
								break;

							// The cell of the unit line under the spec or ps column becomes the
							// archive's UM.
							UM = array[ii_spec];
							((XmlElement)xnode).SetAttribute("UM",UM);
							
							linearead = 0;
							// The row loop ends on a null line, a line under 5 characters or a
							// line with fewer than 5 columns.
							while(endread)
							{
								strLine = objReader.ReadLine();
								if(strLine == null || strLine.Length < 5)
									break;
								array = strLine.Split(new char[]{Convert.ToChar("\t")} );
								if(array.Length < 5 )
									break;

								// Each row with a non-empty first cell becomes a materiale. Its
								// numero is the child count after the append, so an empty archive
								// gets 1, 2, 3 in reading order and an existing one continues the
								// count.
								if(array[0].Trim() != "")
								{
									try
									{
										xnode_new = xdoc.CreateElement("materiale");
										xnode.AppendChild(xnode_new);
										((XmlElement)xnode_new).SetAttribute("numero", xnode.ChildNodes.Count.ToString());

										// descrizione is column 0 cut at the first "(", e.g.
										// "GL24h (lamellare)" gives "GL24h", while
										// descrizione_full keeps the whole cell. The section
										// readers match their material text against descrizione.
										descr = array[1].Trim();
										((XmlElement)xnode_new).SetAttribute("descrizione",array[0].Split(new char[]{Convert.ToChar("(")} )[0].Trim());
										descr = array[1].Trim();

										((XmlElement)xnode_new).SetAttribute("descrizione_full",array[0].Trim());

										// Every material from this table is typed "legno".
										string mat_tipo = "legno";
										((XmlElement)xnode_new).SetAttribute("tipo",mat_tipo);
										((XmlElement)xnode_new).SetAttribute("classe",array[ii_class].Trim());
										
									}
									catch(System.Exception excep)
									{
										System.Windows.Forms.MessageBox.Show("impossibile leggere l'archivio materiali \n" + excep.Message);
									}
								}
								else
								{
									// A row with an empty first cell makes the loop read one more
									// line, only to test for the end of the table. If the table
									// goes on, that line is passed over and the next read takes
									// the one after it.
									strLine = objReader.ReadLine();
									if(strLine == null || strLine.Length < 5)
										endread = false;
								}
							}
						}
						descr = "";
					}
					// Any block may have read to the end of the file, so strLine is checked for
					// null before each further header test.
					if(strLine == null)
						break;
					// First section layout: a "Tipologia N." line containing "(Sezione " while
					// leggisollecitazioniaste is "e". For "Tipologia N.3 (Sezione rettangolare)",
					// numero is "3", descrizione is "Tipologia N.3" and tipo is "rettangolare".
					// Any other shape leaves tipo empty.
					if(strLine.Contains("Tipologia N.") && strLine.Contains("(Sezione ") && leggisollecitazioniaste == "e")
					{
						xnode = xroot.SelectSingleNode("ARCHIVIO_SEZIONI");
						if(xnode == null)
						{
							xnode = xdoc.CreateElement("ARCHIVIO_SEZIONI");
							xroot.AppendChild(xnode);
						}
						string[]arr2 = strLine.Split(new char[]{Convert.ToChar("(")} );

						xnode_new = xdoc.CreateElement("sezione");
						xnode.AppendChild(xnode_new);
						string val = arr2[0].Replace("Tipologia N.","").Trim();
						((XmlElement)xnode_new).SetAttribute("numero",val);

						val = arr2[0].Trim();
						((XmlElement)xnode_new).SetAttribute("descrizione",val);

						string tipo = "";
						if(strLine.ToLower().Contains("rettangolare"))
							tipo = "rettangolare";
						((XmlElement)xnode_new).SetAttribute("tipo",tipo);
						endread = true;
						linearead = 0;
						// The loop handles one property block and leaves through the break at its
						// end. Blank or short lines are skipped, and the first real line must have
						// "A" in its first tab column.
						while(endread)
						{
							strLine = objReader.ReadLine();
							if(strLine == null)
								break;
							if(strLine.Trim().Length < 5)
								continue;
							array = strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(array[0].Trim() != "A")
								break;
							
							// The unit is the last space-separated word of the area line. "mm" is
							// tested after "m", so "mm" ends as 1, "m" gives 1000 and "cm" gives
							// 10. The factor converts b and h to millimetres.
							string[]arr3 = strLine.Split(new char[]{Convert.ToChar(" ")} );
							UM = "mm";
							double sc = 0;
							descr = arr3[arr3.Length-1].Trim();

							if(descr.StartsWith("cm"))
							{
								sc = 10;
								((XmlElement)xnode_new).SetAttribute("UMorig", "cm");
							}
							if(descr.StartsWith("m"))
							{
								sc = 1000;
								((XmlElement)xnode_new).SetAttribute("UMorig", "m");
							}
							if(descr.StartsWith("mm"))
							{
								sc = 1;
								((XmlElement)xnode_new).SetAttribute("UMorig", "mm");
							}

							// Any other unit stops this section with a message; the section
							// element keeps only numero, descrizione and tipo.
							if(sc == 0)
							{
								descr =  "Impossibile determinare l'unità di misura delle dimensioni della sezione "+val+".";
								System.Windows.Forms.MessageBox.Show(descr, "dati sezioni", MessageBoxButtons.OK, MessageBoxIcon.Stop);
								break;
							}
							// The value is the last tab column with "=" removed, cut at the first
							// space; e.g. "= 120.00 cm²" gives "120.00", which
							// func_converti_string_to_db turns into a number.
							descr = array[array.Length-1].Replace("=","").Trim().Split(new char[]{Convert.ToChar(" ")} )[0];

							double OG = clFunctionsGen.func_converti_string_to_db(descr);
							strLine = objReader.ReadLine();
							string[] arrJ = strLine.Split(new char[]{Convert.ToChar("\t")} );
							// The next two lines must be Jx and then Jy, or the section ends with
							// only the attributes already set. Their value is read at the index of
							// the A line's last column, so the three lines are expected to have
							// the same column count.
							if(arrJ[0].Trim() != "Jx")
								break;
							descr = arrJ[array.Length-1].Replace("=","").Trim().Split(new char[]{Convert.ToChar(" ")} )[0];

							// Jx is held in J3 and Jy in J2; they are written back under the names
							// Jx and Jy.
							double J3 = clFunctionsGen.func_converti_string_to_db(descr);
							strLine = objReader.ReadLine();
							arrJ = strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(arrJ[0].Trim() != "Jy")
								break;
							descr = arrJ[array.Length-1].Replace("=","").Trim().Split(new char[]{Convert.ToChar(" ")} )[0];

							double J2 = clFunctionsGen.func_converti_string_to_db(descr);
							
							double b = 0;
							double h = 0;
							// b and h come from the rectangle relations A = b·h and Jx = b·h³/12,
							// so h = √(12·Jx/A) and b = A/h, each rounded to 2 decimals before
							// scaling. In cm, A = 200 and Jx = 6666.67 give h = √400.0 = 20.00 and
							// b = 10.00; the factor 10 then gives h = 200 and b = 100 mm.
							if(OG > 0)
							{
								h = Math.Round(Math.Sqrt(12 * J3/OG),2);
							}
							double bsbloccato = 0;
							if(h > 0)
							{
								bsbloccato = Math.Round(OG /h,2);
							}
							// Only b and h are scaled, and they are written only for rectangular
							// sections. A, Jx and Jy stay in the printout's unit, which UMorig
							// records.
							h = h * sc;
							b = bsbloccato * sc;
							((XmlElement)xnode_new).SetAttribute("A",OG.ToString());
							((XmlElement)xnode_new).SetAttribute("Jx",J3.ToString());
							((XmlElement)xnode_new).SetAttribute("Jy",J2.ToString());
							if(tipo=="rettangolare")
							{
								((XmlElement)xnode_new).SetAttribute("b",b.ToString());
								((XmlElement)xnode_new).SetAttribute("h",h.ToString());
							}

							// After Jy the layout expects a Jt line and then "Materiale = name".
							// Any other line ends the section without mat.
							strLine = objReader.ReadLine();
							if(strLine == null)
								break;
							if(!strLine.Trim().StartsWith("Jt"))
								break;

							strLine = objReader.ReadLine();
							if(strLine == null)
								break;
							if(!strLine.Trim().StartsWith("Materiale"))
								break;
							
							// The text after "=" is the material name. If the line has no "=",
							// descr still holds the Jy value text from above.
							array = strLine.Split(new char[]{Convert.ToChar("=")} );
							if(array.Length >1)
							{
								descr = array[1].Trim();
							}
							((XmlElement)xnode_new).SetAttribute("mat",descr);
							
							// mat_num links the section to the materiale whose descrizione equals
							// the name exactly. With no archive or no match, mat_num stays unset.
							if( xroot.SelectSingleNode("ARCHIVIO_MATERIALI") == null )
								break;
							else
							{
								foreach(XmlNode xnode_mat in xroot.SelectSingleNode("ARCHIVIO_MATERIALI").ChildNodes)
								{
									if(xnode_mat.Attributes.GetNamedItem("descrizione") != null && xnode_mat.Attributes.GetNamedItem("numero") != null)
									{
										if(xnode_mat.Attributes.GetNamedItem("descrizione").Value ==  descr)
										{
											((XmlElement)xnode_new).SetAttribute("mat_num",xnode_mat.Attributes.GetNamedItem("numero").Value);
											break;
										}
									}
								}
							}
							// One property block is read per section header; the main loop goes on
							// with the Materiale line as its current line.
							break;
						}
					}
					if(strLine == null)
						break;
					// Second section layout, used once the material table had a "ps" column. The
					// description is everything after the first "(", with nested brackets kept:
					// "Tipologia N.2 (Rett. (12x20))" splits into "Tipologia N.2 ", "Rett. " and
					// "12x20))", giving numero "2" and descrizione "Rett.(12x20)".
					if(strLine.Contains("Tipologia N.") && strLine.Contains("(") && leggisollecitazioniaste == "next")
					{
						xnode = xroot.SelectSingleNode("ARCHIVIO_SEZIONI");
						if(xnode == null)
						{
							xnode = xdoc.CreateElement("ARCHIVIO_SEZIONI");
							xroot.AppendChild(xnode);
						}
						string[]arr2 = strLine.Split(new char[]{Convert.ToChar("(")} );

						xnode_new = xdoc.CreateElement("sezione");
						xnode.AppendChild(xnode_new);
						string val = arr2[0].Replace("Tipologia N.","").Trim();
						((XmlElement)xnode_new).SetAttribute("numero",val);

						val = arr2[1].Trim();
						if(arr2.Length > 2)
							val = val + "("+arr2[2].Replace("))",")" );

						((XmlElement)xnode_new).SetAttribute("descrizione",val);

						string tipo = "";
						if(strLine.ToLower().Contains("rettangolare"))
							tipo = "rettangolare";
						((XmlElement)xnode_new).SetAttribute("tipo",tipo);
						endread = true;
						linearead = 0;
						// Only the first line of 5 or more characters is parsed; the break at the
						// bottom then ends the loop.
						while(endread)
						{
							strLine = objReader.ReadLine();
							if(strLine == null)
								break;
							if(strLine.Trim().Length < 5)
								continue;
							// Spaces around "=" are closed up and tabs removed, so each property
							// becomes one key=value word; e.g. "A = 200 cm²" becomes the words
							// "A=200" and "cm²".
							strLine = strLine.Replace(" = ","=").Replace("\t","");
							string[] arr = strLine.Split(new char[]{Convert.ToChar(" ")} );

							double OG = 0, J3 = 0, J2 = 0;
							string mat = "";
							// The length factor starts at 1000 (metres). A word containing "mm"
							// sets 1 and one containing "cm" sets 10, and the last such word in
							// the line decides.
							UM = "m";
							scalaF_orig = 1000;
							i=0;
							while(i<arr.Length)
							{
								descr = arr[i].Trim();
								if(descr.Contains("mm"))
									scalaF_orig = 1;
								if(descr.Contains("cm"))
									scalaF_orig = 10;
								if(descr.Contains("="))
								{
									// Keys are matched exactly. "A" is the area, "J2" is stored as
									// Jx and "J3" as Jy, and "Mat." gives the material name,
									// extended by the next word when that word starts with "(".
									string[] arrkv = descr.Split(new char[]{Convert.ToChar("=")} );

									if(arrkv[0] == "A")
									{
										OG = clFunctionsGen.func_converti_string_to_db(arrkv[1]);
									}
									if(arrkv[0] == "J2")
									{
										J3 = clFunctionsGen.func_converti_string_to_db(arrkv[1]);
									}
									if(arrkv[0] == "J3")
									{
										J2 = clFunctionsGen.func_converti_string_to_db(arrkv[1]);
									}
									if(arrkv[0] == "Mat.")
									{
										mat = arrkv[1].Trim();
										if(i+1 < arr.Length && arr[i+1].StartsWith("("))
											mat = mat + " " + arr[i+1];
									}
								}
								i++;
							}

							double h=0, b=0;
							// Both A and the value stored as Jx must be positive; otherwise b and
							// h stay 0.
							if(OG > 0 && J3 > 0)
							{
								// h is scaled to mm and rounded to a whole number. b is A, converted
								// to mm², divided by this h and rounded.
								h = Math.Sqrt(12 * J3/OG);
								// With A = 200 and Jx = 6666.67 in cm, √(12·6666.67/200) = 20.00
								// becomes h = 200, and b = Round(10·10·200/200) = 100.
								h=Math.Round(scalaF_orig*h);
								double bsbloccato = Math.Round(scalaF_orig*scalaF_orig*OG /h);
								b = bsbloccato;
							}
							// UMorig records the unit the factor came from. UM is always "mm"
							// because b and h are in millimetres, while A, Jx and Jy keep the
							// original unit.
							UM = "mm";
							if(scalaF_orig == 10)
								UM = "cm";
							if(scalaF_orig == 1000)
								UM = "m";

							((XmlElement)xnode_new).SetAttribute("UMorig",UM);
							UM = "mm";
							((XmlElement)xnode_new).SetAttribute("UM",UM);
							((XmlElement)xnode_new).SetAttribute("b",b.ToString());
							((XmlElement)xnode_new).SetAttribute("h",h.ToString());
							((XmlElement)xnode_new).SetAttribute("A",OG.ToString());
							((XmlElement)xnode_new).SetAttribute("Jx",J3.ToString());
							((XmlElement)xnode_new).SetAttribute("Jy",J2.ToString());
							((XmlElement)xnode_new).SetAttribute("mat",mat);

							// The material lookup works as in the first layout, using the full
							// "Mat." text.
							if( xroot.SelectSingleNode("ARCHIVIO_MATERIALI") == null )
								break;
							else
							{
								foreach(XmlNode xnode_mat in xroot.SelectSingleNode("ARCHIVIO_MATERIALI").ChildNodes)
								{
									if(xnode_mat.Attributes.GetNamedItem("descrizione") != null && xnode_mat.Attributes.GetNamedItem("numero") != null)
									{
										if(xnode_mat.Attributes.GetNamedItem("descrizione").Value ==  mat)
										{
											((XmlElement)xnode_new).SetAttribute("mat_num",xnode_mat.Attributes.GetNamedItem("numero").Value);
											break;
										}
									}
								}
							}
							// As in the first layout, one property line is read per header.
							break;
						}
					}
					if(strLine == null)
						break;
					// First node layout: a header containing "Nodo", "link" and "Masse Nodali"
					// with at least 6 columns. It is followed by a second header line of at least
					// 16 columns, which is consumed without being parsed.
					if(strLine.Contains("Nodo") && strLine.Contains("link") && strLine.Contains("Masse Nodali"))
					{
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(array.Length >= 6)
						{
							strLine = objReader.ReadLine();
							string[] array2 = strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(array2.Length >= 16)
							{
								xnode = xroot.SelectSingleNode("NODI3D");
								if(xnode == null)
								{
									xnode = xdoc.CreateElement("NODI3D");
									xroot.AppendChild(xnode);
								}

								ii=0;

								UM = "";
								try
								{
									// The coordinate unit is the bracketed text of header column
									// 1; a missing bracket leaves UM empty.
									descr = array[1].Split(new char[]{Convert.ToChar("[")} )[1].Replace("]","").Trim();
									UM = descr;
								}
								catch{}
								((XmlElement)xnode).SetAttribute("UM",UM);
								
								endread = true;

								linearead = 0;
								// Rows need at least 4 columns. A row with an empty first cell
								// reads one more line only to test for the end, as in the material
								// reader.
								while(endread)
								{
									strLine = objReader.ReadLine();
									if(strLine == null || strLine.Length < 5)
										break;
									array = strLine.Split(new char[]{Convert.ToChar("\t")} );
									if(array.Length < 4 )
										break;

									if(array[ii].Trim() != "")
									{
										try
										{
											// Columns are number, X, Y, Z, floor (impalcato) and
											// link. Coordinates are parsed and written back with
											// ToString, so their text follows the current culture
											// rather than the printout.
											xnode_new = xdoc.CreateElement("nodo");
											xnode.AppendChild(xnode_new);
											((XmlElement)xnode_new).SetAttribute("numero", array[ii].Trim());

											descr =array[ii+1].Trim();
											double value = clFunctionsGen.func_converti_string_to_db(descr);
											descr = value.ToString();
											((XmlElement)xnode_new).SetAttribute("X",descr);

											descr =array[ii+2].Trim();
											value = clFunctionsGen.func_converti_string_to_db(descr);
											descr = value.ToString();
											((XmlElement)xnode_new).SetAttribute("Y",descr);

											descr =array[ii+3].Trim();
											value = clFunctionsGen.func_converti_string_to_db(descr);
											descr = value.ToString();
											((XmlElement)xnode_new).SetAttribute("Z",descr);

											descr =array[ii+4].Trim();
											((XmlElement)xnode_new).SetAttribute("impalcato",descr);

											descr =array[ii+5].Trim();
											((XmlElement)xnode_new).SetAttribute("link",descr);
									
										}
										catch(System.Exception excep)
										{
											System.Windows.Forms.MessageBox.Show("impossibile leggere i nodi 3D \n" + excep.Message);
										}
									}
									else
									{
										strLine = objReader.ReadLine();
										if(strLine == null || strLine.Length < 5)
											endread = false;
									}
								}
							}
						}
						descr = "";
					}
					if(strLine == null)
						break;
					// Second node layout: "Nodo I.", "Nodo C." and "Coordinate" on a header of at
					// least 9 columns, followed by two more header lines of at least 11 columns
					// each. The unit is the last cell of the third line that starts with "[".
					if(strLine.Contains("Nodo I.") && strLine.Contains("Nodo C.") && strLine.Contains("Coordinate"))
					{
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(array.Length >= 9)
						{
							strLine = objReader.ReadLine();
							array = strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(array.Length >= 11)
							{
								strLine = objReader.ReadLine();
								string[]array2 = strLine.Split(new char[]{Convert.ToChar("\t")} );
								if(array2.Length >= 11)
								{
									xnode = xroot.SelectSingleNode("NODI3D");
									if(xnode == null)
									{
										xnode = xdoc.CreateElement("NODI3D");
										xroot.AppendChild(xnode);
									}

									ii=0;

									UM = "";
									try
									{
										for(i=0;i<array2.Length;i++)
										{
											if(array2[i].Trim().StartsWith("["))
												UM = array2[i].Replace("[","").Replace("]","").Trim();
										}
									}
									catch{}
									((XmlElement)xnode).SetAttribute("UM",UM);
								
									endread = true;

									linearead = 0;
									// Rows need at least 11 columns. Column 0 is stored as label
									// and column 1 as numero; the floor is column 2, X, Y and Z
									// are columns 4 to 6, and master is column 10.
									while(endread)
									{
										strLine = objReader.ReadLine();
										if(strLine == null || strLine.Length < 5)
											break;
										array = strLine.Split(new char[]{Convert.ToChar("\t")} );
										if(array.Length < 11 )
											break;

										if(array[ii].Trim() != "")
										{
											try
											{
												xnode_new = xdoc.CreateElement("nodo");
												xnode.AppendChild(xnode_new);
												((XmlElement)xnode_new).SetAttribute("numero", array[1+ii].Trim());
												((XmlElement)xnode_new).SetAttribute("label", array[ii].Trim());

												descr =array[ii+4].Trim();
												double value = clFunctionsGen.func_converti_string_to_db(descr);
												descr = value.ToString();
												((XmlElement)xnode_new).SetAttribute("X",descr);

												descr =array[ii+5].Trim();
												value = clFunctionsGen.func_converti_string_to_db(descr);
												descr = value.ToString();
												((XmlElement)xnode_new).SetAttribute("Y",descr);

												descr =array[ii+6].Trim();
												value = clFunctionsGen.func_converti_string_to_db(descr);
												descr = value.ToString();
												((XmlElement)xnode_new).SetAttribute("Z",descr);

												descr =array[ii+2].Trim();
												((XmlElement)xnode_new).SetAttribute("impalcato",descr);

												descr =array[ii+10].Trim();
												((XmlElement)xnode_new).SetAttribute("master",descr);
											}
											catch(System.Exception excep)
											{
												System.Windows.Forms.MessageBox.Show("impossibile leggere i nodi 3D \n" + excep.Message);
											}
										}
										else
										{
											strLine = objReader.ReadLine();
											if(strLine == null || strLine.Length < 5)
												endread = false;
										}
									}
								}
							}
						}
						descr = "";
					}
					if(strLine == null)
						break;
					// First member layout, recognized by the exact tab-separated start of its
					// header. The line after the header is consumed without being parsed.
					if(strLine.Contains("Asta") && strLine.Trim().StartsWith("Asta\tFili\tNI\tNF\tTipo\tSez"))
					{
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(array.Length >= 8)
						{
							strLine = objReader.ReadLine();
							if(strLine == null)
								break;						

							xnode = xroot.SelectSingleNode("ASTE");
							if(xnode == null)
							{
								xnode = xdoc.CreateElement("ASTE");
								xroot.AppendChild(xnode);
							}
							// ii shifts every column by one when the header line begins with a
							// tab.
							ii=0;
							if(array[0].Trim() == "")
								ii=1;
							endread = true;

							while(endread)
							{
								strLine = objReader.ReadLine();
								if(strLine == null || strLine.Length < 5)
									break;
								// Rows need at least 6 columns. An empty cell at the offset column
								// triggers the same extra end-of-table read as in the other
								// readers.
								array = strLine.Split(new char[]{Convert.ToChar("\t")} );
								if(array.Length < 6 )
									break;

								if(array[ii].Trim() != "")
								{
									try
									{
										xnode_new = xdoc.CreateElement("asta");
										xnode.AppendChild(xnode_new);
										((XmlElement)xnode_new).SetAttribute("numero", array[ii].Trim());

										// The "Fili" cell holds one or two names separated by a
										// comma; e.g. "P1,P2" gives Filo_in "p1" and Filo_fin
										// "p2". Names, type and floor are lowercased.
										descr = array[ii+1].Trim();
										string[] array2 = descr.Split(new char[]{Convert.ToChar(",")} );
										((XmlElement)xnode_new).SetAttribute("Filo_in", array2[0].Trim().ToLower());
										if(array2.Length >1)
											((XmlElement)xnode_new).SetAttribute("Filo_fin", array2[1].Trim().ToLower());

										((XmlElement)xnode_new).SetAttribute("Nodo_in",array[ii+2].Trim());
										((XmlElement)xnode_new).SetAttribute("Nodo_fin",array[ii+3].Trim());
										((XmlElement)xnode_new).SetAttribute("tipo",array[ii+4].Trim().ToLower());
										((XmlElement)xnode_new).SetAttribute("sezione",array[ii+5].Trim());
										// An empty length cell is stored as "0".
										descr = "0";
										if(array[ii+6].Trim() != "")
											descr = array[ii+6].Trim();
										((XmlElement)xnode_new).SetAttribute("L",descr);

										((XmlElement)xnode_new).SetAttribute("impalcato",array[ii+7].Trim().ToLower());
									}
									catch(System.Exception excep)
									{
										System.Windows.Forms.MessageBox.Show("impossibile leggere i dati delle aste \n" + excep.Message);
									}
								}
								else
								{
									strLine = objReader.ReadLine();
									if(strLine == null || strLine.Length < 5)
										endread = false;
								}
							}
						}
					}
					if(strLine == null)
						break;
					// Second member layout: an exact header start with "Asta I." and at least 15
					// columns, and rows also need 15. Column 0 is label and column 1 is numero,
					// then the nodes (2, 3), group (4), floor (5), type (6), section (9) and
					// length (14). Both layouts add to the same ASTE element.
					if(strLine.Contains("Asta I.") && strLine.Trim().StartsWith("Asta I.\tAsta C.\tNi\tNf\tGruppo"))
					{
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(array.Length >= 15)
						{
							strLine = objReader.ReadLine();
							if(strLine == null)
								break;						

							xnode = xroot.SelectSingleNode("ASTE");
							if(xnode == null)
							{
								xnode = xdoc.CreateElement("ASTE");
								xroot.AppendChild(xnode);
							}
							ii=0;
							if(array[0].Trim() == "")
								ii=1;
							endread = true;

							while(endread)
							{
								strLine = objReader.ReadLine();
								if(strLine == null || strLine.Length < 5)
									break;
								array = strLine.Split(new char[]{Convert.ToChar("\t")} );
								if(array.Length < 15 )
									break;

								if(array[ii].Trim() != "")
								{
									try
									{
										xnode_new = xdoc.CreateElement("asta");
										xnode.AppendChild(xnode_new);
										((XmlElement)xnode_new).SetAttribute("numero", array[ii+1].Trim());
										((XmlElement)xnode_new).SetAttribute("label", array[ii+0].Trim());

										((XmlElement)xnode_new).SetAttribute("Nodo_in",array[ii+2].Trim());
										((XmlElement)xnode_new).SetAttribute("Nodo_fin",array[ii+3].Trim());
										((XmlElement)xnode_new).SetAttribute("gruppo",array[ii+4].Trim().ToLower());
										((XmlElement)xnode_new).SetAttribute("impalcato",array[ii+5].Trim().ToLower());
										((XmlElement)xnode_new).SetAttribute("tipo",array[ii+6].Trim().ToLower());
										((XmlElement)xnode_new).SetAttribute("sezione",array[ii+9].Trim());
										descr = "0";
										if(array[ii+14].Trim() != "")
											descr = array[ii+14].Trim();
										((XmlElement)xnode_new).SetAttribute("L",descr);
									}
									catch(System.Exception excep)
									{
										System.Windows.Forms.MessageBox.Show("impossibile leggere i dati delle aste \n" + excep.Message);
									}
								}
								else
								{
									strLine = objReader.ReadLine();
									if(strLine == null || strLine.Length < 5)
										endread = false;
								}
							}
						}
					}
					
					if(strLine == null)
						break;

					// Floor table: existing floors are cleared so a new read replaces them. The
					// loop runs only while endread is true. This block does not set it, so it uses
					// the value reset at the start of each pass of the main loop.
					if(strLine.Contains("Impalcato") && strLine.Contains("Quota assoluta min") && strLine.Contains("Quota assoluta"))
					{
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );

						xnode = xroot.SelectSingleNode("PIANI");
						if(xnode == null)
						{
							xnode = xdoc.CreateElement("PIANI");
							xroot.AppendChild(xnode);
						}
						// RemoveAll drops the children and the attributes of PIANI; UM is set
						// again just after.
						xnode.RemoveAll();
						ii=0;
						if(array[0].Trim() == "")
							ii=1;

						UM = "";
						try
						{
							string[]arr_um = array[1].Split(new char[]{Convert.ToChar("[")} );
							if(arr_um.Length >1)
							{
								UM = arr_um[1].Replace("]","").Trim();
							}
						}
						catch
						{
							System.Windows.Forms.MessageBox.Show("Impossibile leggere l'unita di misura delle quote degli impalcati");
						}
						((XmlElement)xnode).SetAttribute("UM",UM);

						// Rows need at least as many columns as the header. Each row becomes a
						// piano numbered by its position, and its seven fields are read from
						// columns 0 to 6, ignoring the offset, and kept as text.
						int ncol = array.Length;
						while(endread)
						{
							strLine = objReader.ReadLine();
							if(strLine == null || strLine.Length < 5)
								break;
							array = strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(array.Length < ncol )
								break;

							if(array[ii].Trim() != "")
							{
								try
								{
									xnode_new = xdoc.CreateElement("piano");
									xnode.AppendChild(xnode_new);
									((XmlElement)xnode_new).SetAttribute("numero", xnode.ChildNodes.Count.ToString());
									((XmlElement)xnode_new).SetAttribute("descrizione", array[0].Trim());
									((XmlElement)xnode_new).SetAttribute("Q_ass_min", array[1].Trim());
									((XmlElement)xnode_new).SetAttribute("Q_ass_max", array[2].Trim());
									((XmlElement)xnode_new).SetAttribute("Q_rel_min", array[3].Trim());
									((XmlElement)xnode_new).SetAttribute("Q_rel_max", array[4].Trim());
									((XmlElement)xnode_new).SetAttribute("ncol", array[5].Trim());
									((XmlElement)xnode_new).SetAttribute("ntravi", array[6].Trim());

								}
								catch(System.Exception excep)
								{
									System.Windows.Forms.MessageBox.Show("impossibile leggere i dati degli impalcati\n" + excep.Message);
								}
							}
							else
							{
								// Unlike the material reader, a short or missing line after a row
								// with an empty first cell ends the floor table directly.
								strLine = objReader.ReadLine();
								if(strLine == null || strLine.Length < 5)
									break;
							}
						}
					}

					if(strLine == null)
						break;
					// Fixed-line table: a header naming Numero, Ascissa, Ordinata, Angolo and
					// Tipo, with at least 6 columns. FILI_FISSI is emptied as PIANI is, and the
					// unit is read from header column 1.
					if(strLine.Contains("Numero") &&strLine.Contains("Ascissa") && strLine.Contains("Ordinata") && strLine.Contains("Angolo") && strLine.Contains("Tipo"))
					{
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(array.Length >= 6)
						{
							xnode = xroot.SelectSingleNode("FILI_FISSI");
							if(xnode == null)
							{
								xnode = xdoc.CreateElement("FILI_FISSI");
								xroot.AppendChild(xnode);
							}
							xnode.RemoveAll();
							ii=0;
							if(array[0].Trim() == "")
								ii=1;

							UM = "";
							try
							{
								string[]arr_um = array[1].Split(new char[]{Convert.ToChar("[")} );
								if(arr_um.Length >1)
								{
									UM = arr_um[1].Replace("]","").Trim();
								}
							}
							catch
							{
								System.Windows.Forms.MessageBox.Show("Impossibile leggere l'unita di misura delle quote degli impalcati");
							}
							((XmlElement)xnode).SetAttribute("UM",UM);

							int ncol = array.Length;
							// This loop runs on endread, as the floor reader does. Columns 0 to 5
							// of each row become numero, x, y, quota, angolo and tipo, kept as
							// text.
							while(endread)
							{
								strLine = objReader.ReadLine();
								if(strLine == null || strLine.Length < 5)
									break;
								array = strLine.Split(new char[]{Convert.ToChar("\t")} );
								if(array.Length < ncol )
									break;

								if(array[ii].Trim() != "")
								{
									try
									{
										xnode_new = xdoc.CreateElement("filofisso");
										xnode.AppendChild(xnode_new);
										((XmlElement)xnode_new).SetAttribute("numero", array[0].Trim());
										((XmlElement)xnode_new).SetAttribute("x", array[1].Trim());
										((XmlElement)xnode_new).SetAttribute("y", array[2].Trim());
										((XmlElement)xnode_new).SetAttribute("quota", array[3].Trim());
										((XmlElement)xnode_new).SetAttribute("angolo", array[4].Trim());
										((XmlElement)xnode_new).SetAttribute("tipo", array[5].Trim());
									}
									catch(System.Exception excep)
									{
										System.Windows.Forms.MessageBox.Show("impossibile leggere i dati dei fili fissii\n" + excep.Message);
									}
								}
								else
								{
									strLine = objReader.ReadLine();
									if(strLine == null || strLine.Length < 5)
										break;
								}
							}
						}
					}

					if(strLine == null)
						break;

					// The condition table is found by its exact introductory sentence. Blank lines
					// after it are skipped, and the next line must start with "azione" and have at
					// least 3 columns.
					if(strLine.Trim() == "Nella seguente tabella vengono riportati i dati per la definizione delle condizioni di carico:")
					{
						do
						{
							strLine = objReader.ReadLine();
						}
						while(strLine != null && strLine.Trim() == "");

						if(strLine == null)
							break;
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(array.Length >= 3 && array[0].ToLower().Trim() == "azione")
						{
							// An existing conditions element makes this reader skip the table.
							// Input mode removed it above, so the table is read; in
							// "sollecitazioni" mode the conditions from the input read are kept.
							xnode = xroot.SelectSingleNode(xCondizioni_name);

							// verifica che non sia già stata letta dalle aste
							if(xnode == null)
							{
								xnode = xdoc.CreateElement(xCondizioni_name);
								xroot.AppendChild(xnode);

								ii=0;
								if(array[0].Trim() == "")
									ii=1;

								int coddurataReale=0;
								string tipo_orig = "";
								// Rows end at a null line, a line shorter than 3 characters or one
								// with fewer than 3 columns. A row with an empty first cell is
								// simply skipped.
								while(endread)
								{
									strLine = objReader.ReadLine();
									if(strLine == null || strLine.Length < 3)
										break;
									array = strLine.Split(new char[]{Convert.ToChar("\t")} );
									if(array.Length < 3 )
										break;

									if(array[ii].Trim() != "")
									{
										xnode_new = xdoc.CreateElement("condizione");
										xnode.AppendChild(xnode_new);

										try
										{
											// numero is the running count, so conditions are
											// numbered 1, 2, 3 in table order.
											linearead++;
											descr = array[ii].Trim();

											string sgfin = array[1].Trim();

											((XmlElement)xnode_new).SetAttribute("numero", linearead.ToString());
											descr = array[0].Trim();
											((XmlElement)xnode_new).SetAttribute("descrizione",descr);
											((XmlElement)xnode_new).SetAttribute("tipo_descr",sgfin);

											// The duration code comes from keywords in column 2,
											// later tests overriding earlier ones: permanente 0,
											// lunga 1, media 2, breve 3, istantanea 4, and no
											// match gives 0. Column 1 containing "sismica" forces
											// code 4 with sisma "1" and combinazione_tipo "2";
											// e.g. "Sismica X" with "istantanea" gives durata 4
											// and sisma 1.
											string sg = array[2].ToLower().Trim();
											tipo_orig = sgfin.ToLower().Trim();
											string sism = "0";
											coddurataReale = 0;
											if(sg.Contains("permanente"))
												coddurataReale = 0;
											if(sg.Contains("lunga"))
												coddurataReale = 1;
											if(sg.Contains("media"))
												coddurataReale = 2;
											if(sg.Contains("breve"))
												coddurataReale = 3;
											if(sg.Contains("istantanea"))
												coddurataReale = 4;
											if(tipo_orig.ToLower().Contains("sismica"))
											{
												sism="1";
												coddurataReale = 4;
											}

											((XmlElement)xnode_new).SetAttribute("durata",coddurataReale.ToString());
											((XmlElement)xnode_new).SetAttribute("sisma",sism);
											descr = "0";
											if(sism == "1")
												descr = "2";
											((XmlElement)xnode_new).SetAttribute("combinazione_tipo",descr);
											((XmlElement)xnode_new).SetAttribute("attiva","1");

											// The same condition is kept as a clCarico in
											// CondizioniCarico. The combination readers look it up
											// by descrizione, the first-column text, to get its
											// duration and seismic flag.
											carico = new clCarico();
											try
											{
												carico.numero = linearead;
												carico.descrizione = array[0].Trim();
												carico.durata = coddurataReale;
												carico.nome = carico.descrizione;
												carico.durata = coddurataReale;
												if(sism == "1")
												{
													carico.durata = 4;
													carico.combinazione_tipo = 2;
												}
												CondizioniCarico.Add(carico);
											}
											catch{}
										}

										catch(System.Exception excep)
										{
											System.Windows.Forms.MessageBox.Show("Impossibile leggere la condizioni di carico correttamente: \n\n" + excep.Message);
										}
									}
								}
							}
						}
					}

					if(strLine == null)
						break;

					// Combinations for the SLV verifications, found by their exact title. Up to 11
					// following lines are searched for a header containing "Comb." and
					// "Condizione"; reaching the end of the file also stops the search and then
					// ends the parse.
					if(strLine.Trim() == "Combinazioni per le verifiche allo Stato Limite di Salvaguardia della Vita")
					{
						ii = 0;
						bool trovato = false;
						do
						{
							ii++;
							strLine = objReader.ReadLine();
							if(strLine == null || (strLine.Contains("Comb.") && strLine.Contains("Condizione")))
							{
								trovato = true;
								break;
							}
						}
						while(ii <= 10);

						if(trovato)
						{
							if(strLine == null)
								break;
							// The line after that header holds the column titles: column 0 for the
							// combination, then one condition description per column.
							strLine = objReader.ReadLine();
							if(strLine == null)
								break;
							string[] arr = strLine.Split(new char[]{Convert.ToChar("\t")} );

							xnode = xroot.SelectSingleNode(xCombinazioni_name);
							if(xnode == null)
							{
								xnode = xdoc.CreateElement(xCombinazioni_name);
								xroot.AppendChild(xnode);
							}
							// count1 is the number of known conditions. When this table shows
							// fewer columns, continuation tables are read below until the columns
							// seen reach this count.
							int count1 = CondizioniCarico.Count;

							ii=0;
							if(arr[0].Trim() == "")
								ii=0;

							// last counts the condition columns of this table, less a trailing
							// empty column. For titles "Comb.", "G1", "G2", "Q1" and "" (length 5)
							// it is 5 − 0 − 1 = 4, then 3.
							int last = arr.Length-ii-1;
							if(arr[arr.Length-1].Trim() == "")
								last--;

							// Rows need at least as many columns as the titles; a null, shorter or
							// narrower line ends the table.
							while(endread)
							{
								strLine = objReader.ReadLine();
								if(strLine == null || strLine.Length < 5)
									break;
								array = strLine.Split(new char[]{Convert.ToChar("\t")} );
								if(array.Length < arr.Length )
									break;

								ii=0;
								// numero is the combination name with "*" removed, while sigla
								// keeps it as printed; every combination here is typed SLU.
								xnode_new = xdoc.CreateElement("combinazione");
								try
								{
									((XmlElement)xnode_new).SetAttribute("numero", array[ii].Replace("*","").Trim());
									((XmlElement)xnode_new).SetAttribute("sigla",array[ii].Trim());
									((XmlElement)xnode_new).SetAttribute("tipo","SLU");

									string sism = "0";
									int durata=0;
									// For each condition column whose trimmed cell is not the text
									// "0", the condition with that description raises durata to
									// its own value if higher, and a seismic condition sets durata
									// 4 and sisma "1". E.g. non-zero cells under G1 (duration 0)
									// and Q1 (duration 3) give 3; adding a seismic column gives 4.
									for(i=1;i<arr.Length;i++)
									{
										if(array[i].Trim() != "0")
										{
											foreach(clCarico carico2 in CondizioniCarico)
											{
												if(carico2.descrizione == arr[i].Trim())
												{
													if(carico2.durata > durata)
														durata = carico2.durata;
													if(carico2.combinazione_tipo == 2)
													{
														durata = 4;
														sism = "1";
													}
												}
											}
										}
									}

									((XmlElement)xnode_new).SetAttribute("sisma",sism);
									((XmlElement)xnode_new).SetAttribute("durata",durata.ToString());
									// The element is appended only after its attributes are
									// computed. A row that throws is dropped, since the empty
									// catch skips both the append and the list entry.
									xnode.AppendChild(xnode_new);

									// The matching clCarico in CombinazioniCarichi is numbered by
									// list count and named like the XML numero.
									carico = new clCarico();
									CombinazioniCarichi.Add(carico);
									carico.numero = CombinazioniCarichi.Count;
									carico.descrizione = array[ii].Replace("*","").Trim();
									carico.durata = durata;
									carico.combinazione_tipo = 0;
									if(sism == "1")
										carico.combinazione_tipo = 2;
								}
								catch{}
							}
							// Continuation tables are read only when this table showed fewer
							// condition columns than count1, and at most 20 are tried.
							if(last < count1)
							{
								int totlineeSLU = 20;
								for(int ic = 0; ic<totlineeSLU;ic++)
								{
									arr = new string[1];
									// Every line up to the next header with "Comb." and
									// "Condizione" is skipped; the line after that header gives
									// the new column titles.
									do
									{
										strLine = objReader.ReadLine();
										// Reaching end of file here leaves the search. The loops
										// below then stop, so the data read so far is still saved.
										if(strLine == null)
											break;
										string[] arrnew = strLine.Split(new char[]{Convert.ToChar("\t")} );
										if(arrnew.Length <= 1)
											continue;
										if(strLine.Contains("Comb.") && strLine.Contains("Condizione"))
										{
											break;
										}
									}
									while(true);

									strLine = objReader.ReadLine();
									if(strLine == null)
										break;
									arr = strLine.Split(new char[]{Convert.ToChar("\t")} );

									// A title line without tabs ends the continuation search.
									if(arr.Length < 2)
										break;

									while(endread)
									{
										strLine = objReader.ReadLine();
										if(strLine == null || strLine.Length < 5)
											break;
										array = strLine.Split(new char[]{Convert.ToChar("\t")} );
										if(array.Length < arr.Length)
											break;

										ii=0;
										string nomecomb = array[ii].Replace("*","").Trim();
										// Rows are matched by numero, through XPath, to
										// combinations already created, and a row naming an
										// unknown combination ends that table. The stored durata
										// is the starting value, so a combination's duration is
										// the highest over all of its tables.
										xparentnode = xnode.SelectSingleNode("combinazione[@numero='"+nomecomb+"']");
										if(xparentnode == null)
											break;
										try
										{
											string sism = "0";
											if(xparentnode.Attributes.GetNamedItem("sisma") != null)
											{
												sism = xparentnode.Attributes.GetNamedItem("sisma").Value;
											}
											int durata=0;
											if(xparentnode.Attributes.GetNamedItem("durata") != null)
											{
												// The durata attribute written by the first table is
												// turned back into a code here, so later tables can
												// only raise it.
												durata = clFunctionsGen.carico_durata_get_from_str(xparentnode.Attributes.GetNamedItem("durata").Value);
											}

											for(i=1;i<arr.Length;i++)
											{
												if(array[i].Trim() != "0")
												{
													foreach(clCarico carico2 in CondizioniCarico)
													{
														if(carico2.descrizione == arr[i].Trim())
														{
															if(carico2.durata > durata)
																durata = carico2.durata;
															if(carico2.combinazione_tipo == 2)
															{
																durata = 4;
																sism = "1";
															}
														}
													}
												}
											}

											((XmlElement)xparentnode).SetAttribute("sisma",sism);
											((XmlElement)xparentnode).SetAttribute("durata",durata.ToString());
											// Appending a node that is already in the tree moves
											// it to the end of its parent, so after a continuation
											// table the combinazione elements follow that table's
											// row order.
											xnode.AppendChild(xparentnode);

											carico = null;
											// The entry in CombinazioniCarichi with the same
											// descrizione receives the same duration and type.
											foreach(clCarico carico2 in CombinazioniCarichi)
											{
												if(carico2.descrizione == nomecomb)
												{
													carico = carico2;
													break;
												}
											}
											if(carico != null)
											{
												carico.durata = durata;
												carico.combinazione_tipo = 0;
												if(sism == "1")
													carico.combinazione_tipo = 2;
											}
										}
										catch{}
									}
									// Each continuation table's columns are added to last. With 6
									// conditions, a first table of 3 columns leaves last at 3, and
									// a second of 3 brings it to 6, which stops the search.
									last += arr.Length-1;
									if(arr[arr.Length-1].Trim() == "")
										last--;

									if(last >= count1)
										break;
								}
							}
						}
					}
					if(strLine == null)
						break;

					// An alternative combination layout, under a "Stato Limite SLU (Struttura)" or
					// "Stato Limite SLV (Struttura)" title. The next line is a header whose cells
					// name the conditions.
					if(strLine.Trim().Contains("Stato Limite SLU (Struttura)") || strLine.Trim().Contains("Stato Limite SLV (Struttura)"))
					{
						strLine = objReader.ReadLine();
						if(strLine == null)
							break;
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						
						if(array.Length > 1)
						{
							xnode = xroot.SelectSingleNode(xCondizioni_name);
							if(xnode == null)
							{
								xnode = xdoc.CreateElement(xCondizioni_name);
								xroot.AppendChild(xnode);
							}
							// Conditions are created from the header only when none exist yet,
							// e.g. when the condition table was absent. Every non-empty header
							// cell, counting from column 0, becomes one, numbered from 1.
							ii=xnode.SelectNodes("condizione").Count;
							if(ii==0)
							{
								for(i=0; i<array.Length;i++)
								{
									try
									{
										descr = array[i].Trim().ToLower();
										if(descr == "")
											continue;
											
										xnode_new = xdoc.CreateElement("condizione");
										xnode.AppendChild(xnode_new);
										ii++;
										descr = array[i].Trim();
										((XmlElement)xnode_new).SetAttribute("numero", ii.ToString());
										((XmlElement)xnode_new).SetAttribute("descrizione",descr);
										((XmlElement)xnode_new).SetAttribute("tipo_descr",descr);

										string sgfin = descr.ToLower().Trim();
										string sism = "0";
										int coddurataReale = 0;
										// Durations come from the name alone: "neve" 2, "vento" 3,
										// "sism" 4 with sisma "1"; anything else is 0.
										if(descr.ToLower().Contains("neve"))
											coddurataReale = 2;
										if(descr.ToLower().Contains("vento"))
											coddurataReale = 3;
										if(sgfin.ToLower().Contains("sism"))
										{
											sism="1";
											coddurataReale = 4;
										}

										((XmlElement)xnode_new).SetAttribute("durata",coddurataReale.ToString());
										((XmlElement)xnode_new).SetAttribute("sisma",sism);
										descr = "0";
										if(sism == "1")
											descr = "2";
										((XmlElement)xnode_new).SetAttribute("combinazione_tipo",descr);
										((XmlElement)xnode_new).SetAttribute("attiva","1");

										carico = new clCarico();
										try
										{
											carico.numero = ii;
											carico.descrizione = array[i].Trim();
											carico.durata = coddurataReale;
											carico.nome = carico.descrizione;
											carico.durata = coddurataReale;
											if(sism == "1")
											{
												carico.durata = 4;
												carico.combinazione_tipo = 2;
											}
											CondizioniCarico.Add(carico);
										}
										catch{}
									}

									catch(System.Exception excep)
									{
										System.Windows.Forms.MessageBox.Show("Impossibile leggere la condizioni di carico correttamente: \n\n" + excep.Message);
									}
								}
							}
						}

						// The combinations element is reused, so these rows follow any
						// combinations read from the other layout.
						xnode = xroot.SelectSingleNode(xCombinazioni_name);
						if(xnode == null)
						{
							xnode = xdoc.CreateElement(xCombinazioni_name);
							xroot.AppendChild(xnode);
						}
						// Each following line with at least as many cells as the header is a
						// combination; the first shorter line, or end of file, ends the table.
						while(true)
						{
							strLine = objReader.ReadLine();
							if(strLine == null)
								break;
							string[] arrrow = strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(arrrow.Length < array.Length )
								break;
							descr = arrrow[0].Trim();
							ii=0;
							xnode_new = xdoc.CreateElement("combinazione");
							try
							{
								((XmlElement)xnode_new).SetAttribute("sigla",arrrow[ii].Trim());
								((XmlElement)xnode_new).SetAttribute("tipo","SLU");

								string sism = "0";
								int durata=0;
								// Here the coefficient is parsed as a number, so "0.00" counts as
								// zero. Each non-zero column raises the duration as in the other
								// combination reader.
								for(i=1;i<array.Length;i++)
								{
									if(array[i].Trim() != "")
									{
										double value = clFunctionsGen.func_converti_string_to_db(arrrow[i].Trim());
										if(value != 0)
										{
											foreach(clCarico carico2 in CondizioniCarico)
											{
												if(carico2.descrizione == array[i].Trim())
												{
													if(carico2.durata > durata)
														durata = carico2.durata;
													if(carico2.combinazione_tipo == 2)
													{
														durata = 4;
														sism = "1";
													}
												}
											}
										}
									}
								}

								((XmlElement)xnode_new).SetAttribute("sisma",sism);
								((XmlElement)xnode_new).SetAttribute("durata",durata.ToString());
								// numero is set after the append, as the element's position among
								// all combinazione children, earlier ones included.
								xnode.AppendChild(xnode_new);
								((XmlElement)xnode_new).SetAttribute("numero", xnode.ChildNodes.Count.ToString());

								carico = new clCarico();
								CombinazioniCarichi.Add(carico);
								carico.numero = CombinazioniCarichi.Count;
								carico.descrizione = arrrow[ii].Replace("*","").Trim();
								carico.durata = durata;
								carico.combinazione_tipo = 0;
								if(sism == "1")
									carico.combinazione_tipo = 2;
							}
							catch{}
						}
					}

					// Combined axial force table. The bracketed unit sets the factor to kN: daN
					// and kg 0.01, t 10, kN 1, N 0.001. Any other unit gives 0, so every value is
					// stored as 0. E.g. 1250 daN becomes 12.5.
					if(strLine.Contains("Sforzo Normale (N)") && strLine.Contains("Combinazioni SLV") && strLine.Contains("[") && strLine.Contains("]"))
					{
						string[]arrum = strLine.Split(new char[]{Convert.ToChar("[")} );
						string[] arr2 = arrum[1].Split(new char[]{Convert.ToChar("]")} );

						descr = arr2[0].Trim();
						double scalaF = 1;
						UM = descr;

						scalaF = 0;
						if(UM.ToLower()=="dan" || UM.ToLower() == "kg")
						{
							scalaF = 
								0.01;
						}
						if(UM.ToLower()=="t")
							scalaF = 
								10;
						if(UM.ToLower()=="kn")
							scalaF = 
								1;
						if(UM.ToLower()=="n")
							scalaF = 
								1.0/1000;

						// All six force tables write into the same
						// CARATTERISTICHE_ASTE_COMBINAZIONE element. Each stores its own unit
						// attributes, so a later table overwrites those of an earlier one that
						// uses the same attribute names.
						xnode_new = xroot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
						if(xnode_new == null)
						{
							xnode_new = xdoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
							xroot.AppendChild(xnode_new);
						}
						xnode = xnode_new.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
						if(xnode == null)
						{
							xnode = xdoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
							xnode_new.AppendChild(xnode);
						}
						((XmlElement)xnode).SetAttribute("UM","kN");
						((XmlElement)xnode).SetAttribute("UMm","kNm");
						((XmlElement)xnode).SetAttribute("UM_orig",UM);
						((XmlElement)xnode).SetAttribute("scalaF_orig",scalaF.ToString());

						
						// The line after the title is the column header; its cell count is the
						// width that data lines must match.
						strLine = objReader.ReadLine();
						// Reaching end of file right after the title returns from the method. The
						// finally block closes the reader, but the XML is not saved, the text file
						// is not deleted and the form is not refreshed.
						if(strLine == null)
							return;
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						endread = true;

						ii=0;
						int[] startpos = new int[3];
						// The first data line must have exactly the header's width. End of file
						// here ends the parse normally. If the first cell is empty, continue
						// restarts the main loop on this line without entering the table.
						strLine = objReader.ReadLine();
						if(strLine == null)
							break;
						string[] arrrow = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(arrrow.Length != array.Length )
							break;
						if(arrrow[0].Trim() == "")
							continue;
						// Outer loop over member blocks: a line with a non-empty first cell starts
						// a member, whose number is that cell. A line with an empty first cell is
						// skipped.
						while(endread)
						{
							if(strLine == null)
								break;
							string[]array2=strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(array2.Length < array.Length )
								break;

							if(array2[0].Trim() == "")
							{
								strLine = objReader.ReadLine();
								if(strLine != null)
									continue;
								else
									break;
							}

							// The member line is searched for "Comb.", "(X=0)" and "(X=L)", and
							// "(X=L)" counts only after "(X=0)". startpos is not reset between
							// members, so positions found earlier carry over. Without "Comb." the
							// combination column is the one before "(X=0)".
							for(i=0;i<array2.Length;i++)
							{
								if(array2[i].Trim()=="Comb.")
									startpos[0] = i;
								if(array2[i].Trim()=="(X=0)")
									startpos[1] = i;
								if(startpos[1] > 0)
								{
									if(array2[i].Trim()=="(X=L)")
										startpos[2] = i;
								}
							}

							string asta = array2[0].Trim();

							if(startpos[0] == 0)
								startpos[0] = startpos[1]-1;

							if(startpos[0] > 0)
							{
								// Each following line with an empty first cell and the same width
								// holds one combination. The loop stops at the next member line,
								// which stays in strLine for the outer loop, or at a line of
								// another width, a line under 5 characters, or null.
								do
								{
									strLine = objReader.ReadLine();
									if(strLine == null || strLine.Length < 5)
										break;
									string[] arrcomb=strLine.Split(new char[]{Convert.ToChar("\t")} );
									if(arrcomb.Length != array2.Length )
										break;
									if(arrcomb[0].Trim() !="" )
										break;
									// The combination label is lowercased and every "c" and "."
									// removed, e.g. "C.12" gives "12"; the result is the comb key.
									string Comb = arrcomb[startpos[0]].ToLower().Replace("c","").Replace(".","").Trim();

									try
									{
										i=0;
										// There is one asta element per member and combination,
										// shared by all six force tables. Each table adds its own
										// pair of values at X=0 and X=L.
										xparentnode = xnode.SelectSingleNode("asta[@numero='"+asta+"' and @comb='"+Comb+"']");
										if(xparentnode == null)
										{
											xparentnode = xdoc.CreateElement("asta");
											xnode.AppendChild(xparentnode);
											((XmlElement)xparentnode).SetAttribute("numero", asta);
											((XmlElement)xparentnode).SetAttribute("comb", Comb);
										}

										descr=arrcomb[startpos[1]].Trim();
										double value = clFunctionsGen.func_converti_string_to_db(descr);
										// Values are scaled to kN; e.g. "-1250" in daN becomes
										// -12.5.
										descr = (scalaF * value).ToString();
										((XmlElement)xparentnode).SetAttribute("N_in",descr);
										descr=arrcomb[startpos[2]].Trim();
										value = clFunctionsGen.func_converti_string_to_db(descr);
										descr = (scalaF * value).ToString();
										((XmlElement)xparentnode).SetAttribute("N_fin",descr);
										// i is set only when the row succeeds. After an exception
										// it stays 0 and the combination loop ends.
										i=1;
									}
									catch(System.Exception excep)
									{
										System.Windows.Forms.MessageBox.Show("Errore in fase di lettura delle sollecitazioni combinate N:\n"+excep.Message);
									}
								}
								while(i != 0);
							}
						}
					}
					if(strLine == null)
						break;
					// Torsion table. The bracketed unit is split into force and length parts:
					// removing "cm" and then every "m" leaves the force, and removing the force
					// from the original leaves the length. E.g. "daNcm" gives "daN" and "cm", and
					// "kNm" gives "kN" and "m".
					if(strLine.Contains("Momento Torcente (Mt)") && strLine.Contains("Combinazioni SLV") && strLine.Contains("[") && strLine.Contains("]"))
					{
						string[]arrum = strLine.Split(new char[]{Convert.ToChar("[")} );
						string[] arr2 = arrum[1].Split(new char[]{Convert.ToChar("]")} );

						descr = arr2[0].Trim();
						double scalaF = 1.0;
						double scalaFL = 1;

						UM="";
						string Mtsenzaum = descr;
						UM = Mtsenzaum.Replace("cm","").Replace("m","");
						scalaFL = 0;
						scalaF = 0;
						// Force factors use StartsWith, tested in the order daN, kg, t, N, kN.
						// "kN" matches only the last test and ends at 1, while "N" gives 0.001.
						if(UM.ToLower().StartsWith("dan"))
						{
							scalaF = 
								0.01;
						}
						if(UM.ToLower().StartsWith("kg"))
							scalaF = 
								0.01;
						if(UM.ToLower().StartsWith("t"))
							scalaF = 
								10;
						if(UM.ToLower().StartsWith("n"))
							scalaF = 
								1.0/1000;
						if(UM.ToLower().StartsWith("kn"))
							scalaF =
								1;

						descr = Mtsenzaum.Replace(UM,"");
						// Length factors are cm 0.01, mm 0.001 and m 1; any other length part
						// gives 0.
						if(descr =="cm")
							scalaFL = 1.0/100;
						if(descr == "mm")
							scalaFL = 1.0/1000;
						if(descr == "m")
							scalaFL =
								1;


						// The product converts to kNm; e.g. daNcm gives 0.01 × 0.01 = 0.0001, so
						// 5000 daNcm is stored as 0.5. scalaM_orig records only the force factor.
						scalaFL = scalaF * scalaFL;


						xnode_new = xroot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
						if(xnode_new == null)
						{
							xnode_new = xdoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
							xroot.AppendChild(xnode_new);
						}
						xnode = xnode_new.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
						if(xnode == null)
						{
							xnode = xdoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
							xnode_new.AppendChild(xnode);
						}
						((XmlElement)xnode).SetAttribute("UM","kN");
						((XmlElement)xnode).SetAttribute("UMm","kNm");
						((XmlElement)xnode).SetAttribute("UMm_orig",Mtsenzaum);
						((XmlElement)xnode).SetAttribute("scalaM_orig",scalaF.ToString());


						// Header, first-line and member-block handling are the same as in the
						// axial table, including the early return at end of file.
						strLine = objReader.ReadLine();
						if(strLine == null)
							return;
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						endread = true;

						ii=0;
						int[] startpos = new int[3];
						strLine = objReader.ReadLine();
						if(strLine == null)
							break;
						string[] arrrow = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(arrrow.Length != array.Length )
							break;
						if(arrrow[0].Trim() == "")
							continue;
						while(endread)
						{
							if(strLine == null)
								break;
							string[]array2=strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(array2.Length < array.Length )
								break;

							if(array2[0].Trim() == "")
							{
								strLine = objReader.ReadLine();
								if(strLine != null)
									continue;
								else
									break;
							}

							for(i=0;i<array2.Length;i++)
							{
								if(array2[i].Trim()=="Comb.")
									startpos[0] = i;
								if(array2[i].Trim()=="(X=0)")
									startpos[1] = i;
								if(startpos[1] > 0)
								{
									if(array2[i].Trim()=="(X=L)")
										startpos[2] = i;
								}
							}

							string asta = array2[0].Trim();

							if(startpos[0] == 0)
								startpos[0] = startpos[1]-1;

							if(startpos[0] > 0)
							{
								do
								{
									strLine = objReader.ReadLine();
									if(strLine == null || strLine.Length < 5)
										break;
									string[] arrcomb=strLine.Split(new char[]{Convert.ToChar("\t")} );
									if(arrcomb.Length != array2.Length )
										break;
									if(arrcomb[0].Trim() !="" )
										break;
									string Comb = arrcomb[startpos[0]].ToLower().Replace("c","").Replace(".","").Trim();

									try
									{
										i=0;
										xparentnode = xnode.SelectSingleNode("asta[@numero='"+asta+"' and @comb='"+Comb+"']");
										if(xparentnode == null)
										{
											xparentnode = xdoc.CreateElement("asta");
											xnode.AppendChild(xparentnode);
											((XmlElement)xparentnode).SetAttribute("numero", asta);
											((XmlElement)xparentnode).SetAttribute("comb", Comb);
										}

										// Torsion values are stored as T_in and T_fin, scaled by
										// the combined force-and-length factor.
										descr=arrcomb[startpos[1]].Trim();
										double value = clFunctionsGen.func_converti_string_to_db(descr);
										descr = (scalaFL * value).ToString();
										((XmlElement)xparentnode).SetAttribute("T_in",descr);
										descr=arrcomb[startpos[2]].Trim();
										value = clFunctionsGen.func_converti_string_to_db(descr);
										descr = (scalaFL * value).ToString();
										((XmlElement)xparentnode).SetAttribute("T_fin",descr);
										i=1;
									}
									catch(System.Exception excep)
									{
										System.Windows.Forms.MessageBox.Show("Errore in fase di lettura delle sollecitazioni combinate Mt:\n"+excep.Message);
									}
								}
								while(i != 0);
							}
						}
					}
					if(strLine == null)
						break;
					// Bending in the xz plane uses the same unit split as torsion, and its values
					// are stored as Mx_in and Mx_fin.
					if(strLine.Contains("Momento Flettente (Mxz)") && strLine.Contains("Combinazioni SLV") && strLine.Contains("[") && strLine.Contains("]"))
					{
						string[] arrum2 = strLine.Split(new char[]{Convert.ToChar("[")} );
						string[] arr2 = arrum2[1].Split(new char[]{Convert.ToChar("]")} );

						descr = arr2[0].Trim();
						string Mzsenzaum = descr;
						double scalaF = 1;
						double scalaFL = 1;

						UM = "";
						UM=Mzsenzaum.Replace("cm","").Replace("m","");

						scalaFL = 0;
						scalaF = 0;
						if(UM.ToLower().StartsWith("dan"))
						{
							scalaF = 
								0.01;
						}
						if(UM.ToLower().StartsWith("kg"))
							scalaF = 
								0.01;
						if(UM.ToLower().StartsWith("t"))
							scalaF = 
								10;
						if(UM.ToLower().StartsWith("n"))
							scalaF = 
								1.0/1000;
						if(UM.ToLower().StartsWith("kn"))
							scalaF =
								1;

						// As in the torsion table, the length part is whatever remains after
						// removing the force text.
						descr = Mzsenzaum.Replace(UM,"");
						if(descr =="cm")
							scalaFL = 1.0/100;
						if(descr == "mm")
							scalaFL = 1.0/1000;
						if(descr == "m")
							scalaFL =
								1;


						scalaFL = scalaF * scalaFL;


						xnode_new = xroot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
						if(xnode_new == null)
						{
							xnode_new = xdoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
							xroot.AppendChild(xnode_new);
						}
						xnode = xnode_new.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
						if(xnode == null)
						{
							xnode = xdoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
							xnode_new.AppendChild(xnode);
						}
						((XmlElement)xnode).SetAttribute("UM","kN");
						((XmlElement)xnode).SetAttribute("UMm","kNm");
						((XmlElement)xnode).SetAttribute("UMm_orig",Mzsenzaum);
						((XmlElement)xnode).SetAttribute("scalaM_orig",scalaF.ToString());

						
						strLine = objReader.ReadLine();
						if(strLine == null)
							return;
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						endread = true;

						ii=0;
						int[] startpos = new int[3];
						strLine = objReader.ReadLine();
						if(strLine == null)
							break;
						string[] arrrow = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(arrrow.Length != array.Length )
							break;
						if(arrrow[0].Trim() == "")
							continue;
						while(endread)
						{
							if(strLine == null)
								break;
							string[]array2=strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(array2.Length < array.Length )
								break;
							
							if(array2[0].Trim() == "")
							{
								strLine = objReader.ReadLine();
								if(strLine != null)
									continue;
								else
									break;
							}

							for(i=0;i<array2.Length;i++)
							{
								if(array2[i].Trim()=="Comb.")
									startpos[0] = i;
								if(array2[i].Trim()=="(X=0)")
									startpos[1] = i;
								if(startpos[1] > 0)
								{
									if(array2[i].Trim()=="(X=L)")
										startpos[2] = i;
								}
							}

							string asta = array2[0].Trim();

							if(startpos[0] == 0)
								startpos[0] = startpos[1]-1;

							if(startpos[0] > 0)
							{
								do
								{
									strLine = objReader.ReadLine();
									if(strLine == null || strLine.Length < 5)
										break;
									string[] arrcomb=strLine.Split(new char[]{Convert.ToChar("\t")} );
									if(arrcomb.Length != array2.Length )
										break;
									if(arrcomb[0].Trim() !="" )
										break;
									string Comb = arrcomb[startpos[0]].ToLower().Replace("c","").Replace(".","").Trim();

									try
									{
										i=0;
										xparentnode = xnode.SelectSingleNode("asta[@numero='"+asta+"' and @comb='"+Comb+"']");
										if(xparentnode == null)
										{
											xparentnode = xdoc.CreateElement("asta");
											xnode.AppendChild(xparentnode);
											((XmlElement)xparentnode).SetAttribute("numero", asta);
											((XmlElement)xparentnode).SetAttribute("comb", Comb);
										}

										// Scaled by the combined factor; e.g. "kNm" values pass
										// unchanged.
										descr=arrcomb[startpos[1]].Trim();
										double value = clFunctionsGen.func_converti_string_to_db(descr);
										descr = (scalaFL * value).ToString();
										((XmlElement)xparentnode).SetAttribute("Mx_in",descr);
										descr=arrcomb[startpos[2]].Trim();
										value = clFunctionsGen.func_converti_string_to_db(descr);
										descr = (scalaFL * value).ToString();
										((XmlElement)xparentnode).SetAttribute("Mx_fin",descr);
										i=1;
									}
									catch(System.Exception excep)
									{
										System.Windows.Forms.MessageBox.Show("Errore in fase di lettura delle sollecitazioni combinate My:\n"+excep.Message);
									}
								}
								while(i != 0);
							}
						}
					}
					if(strLine == null)
						break;
					// Shear in the xz plane uses the force-only factor of the axial table, and its
					// values are stored as Vy_in and Vy_fin.
					if(strLine.Contains("Taglio (Txz)") && strLine.Contains("Combinazioni SLV") && strLine.Contains("[") && strLine.Contains("]"))
					{
						string[]arrum = strLine.Split(new char[]{Convert.ToChar("[")} );
						string[] arr2 = arrum[1].Split(new char[]{Convert.ToChar("]")} );

						descr = arr2[0].Trim();
						UM = descr;
						double scalaF = 1;

						scalaF = 0;
						if(UM.ToLower()=="dan" || UM.ToLower() == "kg")
						{
							scalaF = 
								0.01;
						}
						if(UM.ToLower()=="t")
							scalaF = 
								10;
						if(UM.ToLower()=="kn")
							scalaF = 
								1;
						if(UM.ToLower()=="n")
							scalaF = 
								1.0/1000;

						xnode_new = xroot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
						if(xnode_new == null)
						{
							xnode_new = xdoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
							xroot.AppendChild(xnode_new);
						}
						xnode = xnode_new.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
						if(xnode == null)
						{
							xnode = xdoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
							xnode_new.AppendChild(xnode);
						}
						((XmlElement)xnode).SetAttribute("UM","kN");
						((XmlElement)xnode).SetAttribute("UMm","kNm");
						((XmlElement)xnode).SetAttribute("UM_orig",UM);
						((XmlElement)xnode).SetAttribute("scalaF_orig",scalaF.ToString());

						
						strLine = objReader.ReadLine();
						if(strLine == null)
							return;
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						endread = true;

						ii=0;
						int[] startpos = new int[3];
						strLine = objReader.ReadLine();
						if(strLine == null)
							break;
						string[] arrrow = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(arrrow.Length != array.Length )
							break;
						if(arrrow[0].Trim() == "")
							continue;
						while(endread)
						{
							if(strLine == null)
								break;
							string[]array2=strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(array2.Length < array.Length )
								break;

							if(array2[0].Trim() == "")
							{
								strLine = objReader.ReadLine();
								if(strLine != null)
									continue;
								else
									break;
							}

							for(i=0;i<array2.Length;i++)
							{
								if(array2[i].Trim()=="Comb.")
									startpos[0] = i;
								if(array2[i].Trim()=="(X=0)")
									startpos[1] = i;
								if(startpos[1] > 0)
								{
									if(array2[i].Trim()=="(X=L)")
										startpos[2] = i;
								}
							}

							string asta = array2[0].Trim();

							if(startpos[0] == 0)
								startpos[0] = startpos[1]-1;

							if(startpos[0] > 0)
							{
								do
								{
									strLine = objReader.ReadLine();
									if(strLine == null || strLine.Length < 5)
										break;
									string[] arrcomb=strLine.Split(new char[]{Convert.ToChar("\t")} );
									if(arrcomb.Length != array2.Length )
										break;
									if(arrcomb[0].Trim() !="" )
										break;
									string Comb = arrcomb[startpos[0]].ToLower().Replace("c","").Replace(".","").Trim();

									try
									{
										i=0;
										xparentnode = xnode.SelectSingleNode("asta[@numero='"+asta+"' and @comb='"+Comb+"']");
										if(xparentnode == null)
										{
											xparentnode = xdoc.CreateElement("asta");
											xnode.AppendChild(xparentnode);
											((XmlElement)xparentnode).SetAttribute("numero", asta);
											((XmlElement)xparentnode).SetAttribute("comb", Comb);
										}

										// Scaled by the force factor only, since shear has no
										// length part.
										descr=arrcomb[startpos[1]].Trim();
										double value = clFunctionsGen.func_converti_string_to_db(descr);
										descr = (scalaF * value).ToString();
										((XmlElement)xparentnode).SetAttribute("Vy_in",descr);
										descr=arrcomb[startpos[2]].Trim();
										value = clFunctionsGen.func_converti_string_to_db(descr);
										descr = (scalaF * value).ToString();
										((XmlElement)xparentnode).SetAttribute("Vy_fin",descr);
										i=1;
									}
									catch(System.Exception excep)
									{
										System.Windows.Forms.MessageBox.Show("Errore in fase di lettura delle sollecitazioni combinate N:\n"+excep.Message);
									}
								}
								while(i != 0);
							}
						}
					}
					if(strLine == null)
						break;
					// Bending in the xy plane follows the same unit rules as the other moments,
					// and its values are stored as My_in and My_fin.
					if(strLine.Contains("Momento Flettente (Mxy)") && strLine.Contains("Combinazioni SLV") && strLine.Contains("[") && strLine.Contains("]"))
					{
						string[] arrum = strLine.Split(new char[]{Convert.ToChar("[")} );
						string[] arr2 = arrum[1].Split(new char[]{Convert.ToChar("]")} );

						descr = arr2[0].Trim();
						string Mysenzaum = descr;
						double scalaF = 1;
						double scalaFL = 1;

						UM = "";
						UM=Mysenzaum.Replace("cm","").Replace("m","");

						scalaFL = 0;
						scalaF = 0;
						if(UM.ToLower().StartsWith("dan"))
						{
							scalaF = 
								0.01;
						}
						if(UM.ToLower().StartsWith("kg"))
							scalaF = 
								0.01;
						if(UM.ToLower().StartsWith("t"))
							scalaF = 
								10;
						if(UM.ToLower().StartsWith("n"))
							scalaF = 
								1.0/1000;
						if(UM.ToLower().StartsWith("kn"))
							scalaF =
								1;

						descr = Mysenzaum.Replace(UM,"");
						if(descr =="cm")
							scalaFL = 1.0/100;
						if(descr == "mm")
							scalaFL = 1.0/1000;
						if(descr == "m")
							scalaFL =
								1;


						scalaFL = scalaF * scalaFL;


						xnode_new = xroot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
						if(xnode_new == null)
						{
							xnode_new = xdoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
							xroot.AppendChild(xnode_new);
						}
						xnode = xnode_new.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
						if(xnode == null)
						{
							xnode = xdoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
							xnode_new.AppendChild(xnode);
						}
						((XmlElement)xnode).SetAttribute("UM","kN");
						((XmlElement)xnode).SetAttribute("UMm","kNm");
						((XmlElement)xnode).SetAttribute("UMm_orig",Mysenzaum);
						((XmlElement)xnode).SetAttribute("scalaM_orig",scalaF.ToString());

						strLine = objReader.ReadLine();
						if(strLine == null)
							return;
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						endread = true;

						ii=0;
						int[] startpos = new int[3];
						strLine = objReader.ReadLine();
						if(strLine == null)
							break;
						string[] arrrow = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(arrrow.Length != array.Length )
							break;
						if(arrrow[0].Trim() == "")
							continue;
						while(endread)
						{
							if(strLine == null)
								break;
							string[]array2=strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(array2.Length < array.Length )
								break;

							if(array2[0].Trim() == "")
							{
								strLine = objReader.ReadLine();
								if(strLine != null)
									continue;
								else
									break;
							}

							for(i=0;i<array2.Length;i++)
							{
								if(array2[i].Trim()=="Comb.")
									startpos[0] = i;
								if(array2[i].Trim()=="(X=0)")
									startpos[1] = i;
								if(startpos[1] > 0)
								{
									if(array2[i].Trim()=="(X=L)")
										startpos[2] = i;
								}
							}

							string asta = array2[0].Trim();

							if(startpos[0] == 0)
								startpos[0] = startpos[1]-1;

							if(startpos[0] > 0)
							{
								do
								{
									strLine = objReader.ReadLine();
									if(strLine == null || strLine.Length < 5)
										break;
									string[] arrcomb=strLine.Split(new char[]{Convert.ToChar("\t")} );
									if(arrcomb.Length != array2.Length )
										break;
									if(arrcomb[0].Trim() !="" )
										break;
									string Comb = arrcomb[startpos[0]].ToLower().Replace("c","").Replace(".","").Trim();

									try
									{
										i=0;
										xparentnode = xnode.SelectSingleNode("asta[@numero='"+asta+"' and @comb='"+Comb+"']");
										if(xparentnode == null)
										{
											xparentnode = xdoc.CreateElement("asta");
											xnode.AppendChild(xparentnode);
											((XmlElement)xparentnode).SetAttribute("numero", asta);
											((XmlElement)xparentnode).SetAttribute("comb", Comb);
										}

										// The My pair is added to the same asta element that the
										// other force tables fill for this member and combination.
										descr=arrcomb[startpos[1]].Trim();
										double value = clFunctionsGen.func_converti_string_to_db(descr);
										descr = (scalaFL * value).ToString();
										((XmlElement)xparentnode).SetAttribute("My_in",descr);
										descr=arrcomb[startpos[2]].Trim();
										value = clFunctionsGen.func_converti_string_to_db(descr);
										descr = (scalaFL * value).ToString();
										((XmlElement)xparentnode).SetAttribute("My_fin",descr);
										i=1;
									}
									catch(System.Exception excep)
									{
										System.Windows.Forms.MessageBox.Show("Errore in fase di lettura delle sollecitazioni combinate Mx:\n"+excep.Message);
									}
								}
								while(i != 0);
							}
						}
					}
					if(strLine == null)
						break;
					// Shear in the xy plane uses the force-only factor, and its values are stored
					// as Vx_in and Vx_fin.
					if(strLine.Contains("Taglio (Txy)") && strLine.Contains("Combinazioni SLV") && strLine.Contains("[") && strLine.Contains("]"))
					{
						string[]arrum = strLine.Split(new char[]{Convert.ToChar("[")} );
						string[] arr2 = arrum[1].Split(new char[]{Convert.ToChar("]")} );

						descr = arr2[0].Trim();
						UM = descr;
						double scalaF = 1;

						scalaF = 0;
						if(UM.ToLower()=="dan" || UM.ToLower() == "kg")
						{
							scalaF = 
								0.01;
						}
						if(UM.ToLower()=="t")
							scalaF = 
								10;
						if(UM.ToLower()=="kn")
							scalaF = 
								1;
						if(UM.ToLower()=="n")
							scalaF = 
								1.0/1000;

						xnode_new = xroot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
						if(xnode_new == null)
						{
							xnode_new = xdoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
							xroot.AppendChild(xnode_new);
						}
						xnode = xnode_new.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
						if(xnode == null)
						{
							xnode = xdoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
							xnode_new.AppendChild(xnode);
						}
						((XmlElement)xnode).SetAttribute("UM","kN");
						((XmlElement)xnode).SetAttribute("UMm","kNm");
						((XmlElement)xnode).SetAttribute("UM_orig",UM);
						((XmlElement)xnode).SetAttribute("scalaF_orig",scalaF.ToString());

						
						strLine = objReader.ReadLine();
						if(strLine == null)
							return;
						array = strLine.Split(new char[]{Convert.ToChar("\t")} );
						endread = true;

						ii=0;
						int[] startpos = new int[3];
						strLine = objReader.ReadLine();
						if(strLine == null)
							break;
						string[] arrrow = strLine.Split(new char[]{Convert.ToChar("\t")} );
						if(arrrow.Length != array.Length )
							break;
						if(arrrow[0].Trim() == "")
							continue;
						while(endread)
						{
							if(strLine == null)
								break;
							string[]array2=strLine.Split(new char[]{Convert.ToChar("\t")} );
							if(array2.Length < array.Length )
								break;

							if(array2[0].Trim() == "")
							{
								strLine = objReader.ReadLine();
								if(strLine != null)
									continue;
								else
									break;
							}

							for(i=0;i<array2.Length;i++)
							{
								if(array2[i].Trim()=="Comb.")
									startpos[0] = i;
								if(array2[i].Trim()=="(X=0)")
									startpos[1] = i;
								if(startpos[1] > 0)
								{
									if(array2[i].Trim()=="(X=L)")
										startpos[2] = i;
								}
							}

							string asta = array2[0].Trim();

							if(startpos[0] == 0)
								startpos[0] = startpos[1]-1;

							if(startpos[0] > 0)
							{
								do
								{
									strLine = objReader.ReadLine();
									if(strLine == null || strLine.Length < 5)
										break;
									string[] arrcomb=strLine.Split(new char[]{Convert.ToChar("\t")} );
									if(arrcomb.Length != array2.Length )
										break;
									if(arrcomb[0].Trim() !="" )
										break;
									string Comb = arrcomb[startpos[0]].ToLower().Replace("c","").Replace(".","").Trim();

									try
									{
										i=0;
										xparentnode = xnode.SelectSingleNode("asta[@numero='"+asta+"' and @comb='"+Comb+"']");
										if(xparentnode == null)
										{
											xparentnode = xdoc.CreateElement("asta");
											xnode.AppendChild(xparentnode);
											((XmlElement)xparentnode).SetAttribute("numero", asta);
											((XmlElement)xparentnode).SetAttribute("comb", Comb);
										}

										// As in the other tables, an element missing for this
										// member and combination is created, so a member that
										// appears only in this table still gets one.
										descr=arrcomb[startpos[1]].Trim();
										double value = clFunctionsGen.func_converti_string_to_db(descr);
										descr = (scalaF * value).ToString();
										((XmlElement)xparentnode).SetAttribute("Vx_in",descr);
										descr=arrcomb[startpos[2]].Trim();
										value = clFunctionsGen.func_converti_string_to_db(descr);
										descr = (scalaF * value).ToString();
										((XmlElement)xparentnode).SetAttribute("Vx_fin",descr);
										i=1;
									}
									catch(System.Exception excep)
									{
										System.Windows.Forms.MessageBox.Show("Errore in fase di lettura delle sollecitazioni combinate N:\n"+excep.Message);
									}
								}
								while(i != 0);
							}
						}
					}
					if(strLine == null)
						break;
					// This is the only advance at the end of a pass. The line a block stopped on
					// is tested only against the headers after that block in this pass; this read
					// then moves past it.
					strLine = objReader.ReadLine();
					if(strLine == null)
						break;
				}

				// REAZIONI_VINCOLARI is updated only when the XML already has it, because this
				// method does not create it. Its values come from Reazioni_Vincolari_Max, which
				// was replaced by a new array at the start.
				xnode_new = xroot.SelectSingleNode("REAZIONI_VINCOLARI");
				if(xnode_new != null)
				{
					ii = 0;
					((XmlElement)xnode_new).SetAttribute("UM",Reazioni_Vincolari_Max[ii,0]);
					ii++;
					((XmlElement)xnode_new).SetAttribute("Fx_max",Reazioni_Vincolari_Max[ii,0]);
					((XmlElement)xnode_new).SetAttribute("Fx_max_nodo3D",Reazioni_Vincolari_Max[ii,1]);
					((XmlElement)xnode_new).SetAttribute("Fx_max_comb",Reazioni_Vincolari_Max[ii,2]);
					ii++;
					((XmlElement)xnode_new).SetAttribute("Fy_max",Reazioni_Vincolari_Max[ii,0]);
					((XmlElement)xnode_new).SetAttribute("Fy_max_nodo3D",Reazioni_Vincolari_Max[ii,1]);
					((XmlElement)xnode_new).SetAttribute("Fy_max_comb",Reazioni_Vincolari_Max[ii,2]);
					ii++;
					((XmlElement)xnode_new).SetAttribute("Fxy_max",Reazioni_Vincolari_Max[ii,0]);
					((XmlElement)xnode_new).SetAttribute("Fxy_max_nodo3D",Reazioni_Vincolari_Max[ii,1]);
					((XmlElement)xnode_new).SetAttribute("Fxy_max_comb",Reazioni_Vincolari_Max[ii,2]);
					ii++;
					((XmlElement)xnode_new).SetAttribute("Fz_max",Reazioni_Vincolari_Max[ii,0]);
					((XmlElement)xnode_new).SetAttribute("Fz_max_nodo3D",Reazioni_Vincolari_Max[ii,1]);
					((XmlElement)xnode_new).SetAttribute("Fz_max_comb",Reazioni_Vincolari_Max[ii,2]);
					ii++;
					((XmlElement)xnode_new).SetAttribute("Mx_max",Reazioni_Vincolari_Max[ii,0]);
					((XmlElement)xnode_new).SetAttribute("Mx_max_nodo3D",Reazioni_Vincolari_Max[ii,1]);
					((XmlElement)xnode_new).SetAttribute("Mx_max_comb",Reazioni_Vincolari_Max[ii,2]);
					ii++;
					((XmlElement)xnode_new).SetAttribute("My_max",Reazioni_Vincolari_Max[ii,0]);
					((XmlElement)xnode_new).SetAttribute("My_max_nodo3D",Reazioni_Vincolari_Max[ii,1]);
					((XmlElement)xnode_new).SetAttribute("My_max_comb",Reazioni_Vincolari_Max[ii,2]);
					ii++;
					((XmlElement)xnode_new).SetAttribute("Mz_max",Reazioni_Vincolari_Max[ii,0]);
					((XmlElement)xnode_new).SetAttribute("Mz_max_nodo3D",Reazioni_Vincolari_Max[ii,1]);
					((XmlElement)xnode_new).SetAttribute("Mz_max_comb",Reazioni_Vincolari_Max[ii,2]);
					Reazioni_Vincolari_Max[0,1] = "";
				}
			}
			catch(System.Exception excep)
			{
				System.Windows.Forms.MessageBox.Show("Errore nella lettura dei dati FaTA-e. \n " + excep.Message);
			}
			finally
			{
				// The finally block closes the reader after a normal end, a break, an exception,
				// or the early returns in the force readers.
				objReader.Close();
				objReader.Dispose();
			}
			try
			{
				// Save rewrites the whole XML file; a failure only shows a message.
				xdoc.Save(fileXmlSwGen);
			}
			catch(System.Exception excep)
			{
				System.Windows.Forms.MessageBox.Show("Impossibile salvare il file dati FaTA-e\n" + excep.Message);
			}
			// A second open-and-close of the text file throws to the caller, before deletion, if
			// the file cannot be opened.
			using (StreamReader objReader2 = new System.IO.StreamReader(file))
			{
				objReader2.Close();
				objReader2.Dispose();
			}
			try
			{
				// file and filerndl are the same path. File.Delete does not throw for a file that
				// is already gone, and any other error is ignored, so the text file can remain.
				System.IO.File.Delete(file);
				System.IO.File.Delete(filerndl);
			}
			catch{}
			statuslabel.Text = "lettura dati dalle stampe FaTA-e - "+fileSwGen+" terminata"; 

			// The form is refreshed and saved is set to false after every read that reaches this
			// point, even one that found no tables.
			imposta_form("asta");
			PG1_compila("","");
			saved = false;
		}

		#endregion
	}
}
