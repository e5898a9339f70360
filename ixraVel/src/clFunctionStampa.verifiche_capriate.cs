/*
 * Builds the XML calculation report for a list of capriate, saves it to a file whose name depends
 * on whether one or several are passed, and returns that path or an empty string. It first writes
 * an image-map text file with one bracketed block per capriata, runs the geometry check on each
 * capriata, then reads the map back into a key-to-fields table used to place images. Load tags and
 * fire options found across all capriate decide which general sections (fire, seismic, snow, wind)
 * are emitted once. The floors loading the printed capriate are gathered without repeats, verified
 * and reported before the per-capriata tables. A phase variable left non-empty when an exception
 * interrupts the work selects the empty return and names the phase in a message on the capriata
 * current at that point.
 */
using System.Collections.Generic;

namespace ixraVel
{
    partial class clFunctionStampa
    {
		#region tabulati generali

		/// <summary>
		/// Returns the saved report path, or an empty string when the list is null or empty, the
		/// settings are null, or any phase throws. Only capriate with stampa non-zero get the floor
		/// and per-capriata sections, while the general sections and load flags consider them all.
		/// </summary>
		public static string stampa_xml_verifiche_capriate(ref List<clCapriata> Capriate, ref clStruttura_platform_frame struttura_platformframe,
			ref clProgetto Progetto, ref clStampaSetting StampaSetting_Gen, string voci, ref AxVDProLib5.AxVDPro VD2D, ref AxVDProLib5.AxVDPro VD3D,  string dirImages)
        {
            // parametri iniziali  *************
            if (Capriate == null) { return ""; }
            if (Capriate.Count == 0) { return ""; }
            if (StampaSetting_Gen == null) { return ""; }

            int capriata_single_select = 0;
            string tabella_borders = StampaSetting_Gen.tabella_borders;
            string Align_desc = "l";

            capriata_single_select = 0;
            // With exactly one capriata its numero goes into the output file name; any other count
            // passes 0.
            if (Capriate.Count == 1) { capriata_single_select = Capriate[0].numero; }
            string filename1 = clFunctionsGen.filename_capriate_stampe_xml(capriata_single_select);
            string filename=filename1; 

			string filename2 = "";
			string filename_image_alt = "";

			string[] vals = { }; // conteniutore delle image di stampa

			string str_info = "";
			bool opt_legenda = false;
			clCapriata capriata = null;

			opt_legenda = false;
			// An empty voci or "all" counts as asking for every option, so the legend is on; a
			// null voci throws here, before the try.
			if (voci.Contains("|opt_legenda|") || voci == "all" || voci == "")
			{
				opt_legenda = true;
			}

			// *************************************************

			// iniz
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlNode node_stampa = doc.CreateElement("stampa");
            doc.AppendChild(node_stampa);
            System.Xml.XmlNode node = null;

			string err_position = "";

            // stampe in b/n
            if (voci.Contains("|img_bn||") || voci == "all")
            {
				foreach (VDProLib5.vdLayer lay in VD2D.ActiveDocument.Layers)
				{
				}
				// Both views switch to layer "0" only for the black-and-white request.
				VD2D.ActiveDocument.ActiveLayer =  "0";
				VD3D.ActiveDocument.ActiveLayer = "0";

			}
			// The wireframe view is set on VD2D in every case, outside the black-and-white branch.
			VD2D.CommandAction.View3D("WIRE");

			// ***********************

			// mappa formata 
			Dictionary<string, string> ds = new Dictionary<string, string>();

			// fase di calcolo pre-settings
			Dictionary<string, string[]> dt = new Dictionary<string, string[]>();

			// Each phase below sets err_position before its work, so when the catch runs it still
			// names the failing phase for the message and the empty return.
			try
            {
                int i;

				// Built from the first capriata only; it is used below to look up the FEM image
				// for the intro.
				string prefisso_capriata = "capriata_" + Capriate[0].numero.ToString();
				int n_capriate = Capriate.Count;

				err_position = "pre-setting";
				// The old report is removed before any work, so a failure leaves no stale file at
				// this path.
				if (System.IO.File.Exists(filename))
				{
					System.IO.File.Delete(filename);
				}

				// generazione immagini
				string immagini_fileList = clFunctionsGen.file_images_data();
				if (System.IO.File.Exists(immagini_fileList))
				{
					System.IO.File.Delete(immagini_fileList);
				}

				// These flags are gathered over every capriata, printed or not, and decide which
				// general sections and load items appear once in the report.
				bool esiste_vento = false;
				bool esiste_neve = false;
				bool esiste_sisma = false;
				bool esiste_fuoco = false;

				foreach (clCapriata cc in Capriate)
				{
					if (cc.unione0.fuoco_verifica_opt > 0) { esiste_fuoco = true; }
					foreach (clCondizioneCarico cnd in cc.Condizioni_Carico)
					{
						// Tags are lowered and searched for substrings, so a tag like "Neve_1" or
						// "sismaX" counts; the image map below instead uses case-sensitive
						// StartsWith.
						if (cnd.tag.ToLower().Contains("neve")) { esiste_neve = true; }
						if (cnd.tag.ToLower().Contains("vento")) { esiste_vento = true; }
						if (cnd.tag.ToLower().Contains("sism")) { esiste_sisma = true; }
					}
				}

				err_position = "lettura dati di calcolo";
				// The map file starts with a dirImages line, then one block per capriata opened by
				// "capriata N[" and closed by "]", each inner line being key;code;description.
				using (System.IO.StreamWriter writer_immagini = new System.IO.StreamWriter(immagini_fileList))
				{
					writer_immagini.WriteLine("dirImages:" + dirImages);
					string ign;

					foreach (clCapriata cc in Capriate)
					{

						ign = "capriata " + cc.numero.ToString() + "[";
						writer_immagini.WriteLine(ign);
						ign = "capriata_" + cc.numero.ToString() + "_3D" + ";0;modello 3D capriata " + cc.numero.ToString() + ";";
						writer_immagini.WriteLine(ign);
						// ds.Add throws on a repeated key, so two capriate with the same numero
						// abort the whole print through the catch, with err_position still set.
						ds.Add("capriata_" + cc.numero.ToString() + "_3D", "capriata_" + cc.numero.ToString() + "_3D" + ".jpg");

						filename2 = "capriata_" + cc.numero.ToString() + "_3D_ris";
						ign = "capriata_" + cc.numero.ToString() + "_3D_ris;1;colormap verifiche capriata " + cc.numero.ToString()+";";
						writer_immagini.WriteLine(ign);
						ds.Add(filename2, filename2 + ".jpg");

						filename2 = "capriata_" + cc.numero.ToString() + "_2D";
						ign = filename2 + ";0;immagine 2D capriata " + cc.numero.ToString() + ";";
						writer_immagini.WriteLine(ign);
						ds.Add(filename2, filename2 + ".jpg");

						filename2 = "capriata_" + cc.numero.ToString() + "_2D_fem_1";
						ign = filename2 + ";5;modello FEM capriata " + cc.numero.ToString() + ";";
						writer_immagini.WriteLine(ign);
						ds.Add(filename2, filename2 + ".jpg");

						filename2 = "capriata_" + cc.numero.ToString() + "_2D_carichi_2";
						ign = filename2 + ";1-1-0-2-0-0-3;schema carico sovr. permanente";
						writer_immagini.WriteLine(ign);
						ds.Add(filename2, filename2 + ".jpg");

						// Only the first condition whose tag starts with "vento" (case-sensitive)
						// gets an image line, because of the break; e.g. conditions numbered 3 and
						// 5 both tagged vento yield only code 1-1-0-3-0-0-0.
						foreach (clCondizioneCarico cnd in cc.Condizioni_Carico)
						{
							if (cnd.tag.StartsWith("vento"))
							{
								filename2 = "1-1-0-" + cnd.numero.ToString() + "-0-0-0";
								ign = "capriata_" + cc.numero.ToString() + "_2D_carichi_vento_1;" + filename2 + ";schema carico " + cnd.descrizione;
								ds.Add("capriata_" + cc.numero.ToString() + "_2D_carichi_vento_1", "capriata_" + cc.numero.ToString() + "_2D_carichi_vento_1" + ".jpg");
								writer_immagini.WriteLine(ign);
								break;
							}
						}
						foreach (clCondizioneCarico cnd in cc.Condizioni_Carico)
						{
							if (cnd.tag.StartsWith("sisma"))
							{
								filename2 = "1-1-0-" + cnd.numero.ToString() + "-0-0-0";
								ign = "capriata_" + cc.numero.ToString() + "_2D_carichi_sisma_1;" + filename2 + ";schema carico " + cnd.descrizione;
								writer_immagini.WriteLine(ign);
								ds.Add("capriata_" + cc.numero.ToString() + "_2D_carichi_sisma_1", "capriata_" + cc.numero.ToString() + "_2D_carichi_sisma_1" + ".jpg");
								break;
							}
						}
						// The shear and moment lines, like the deformed-shape line below, need at
						// least one combination and always describe the first one.
						if (cc.Combinazioni_Carico.Count > 0)
						{
							filename2 = "2-1-1";
							ign = "capriata_" + cc.numero.ToString() + "_2D_soll_1;" + filename2 + ";sollecitazioni Vy combinazione " + cc.Combinazioni_Carico[0].descrizione;
							writer_immagini.WriteLine(ign);
							ds.Add("capriata_" + cc.numero.ToString() + "_2D_soll_1", "capriata_" + cc.numero.ToString() + "_2D_soll_1" + ".jpg");

							filename2 = "2-3-1";
							ign = "capriata_" + cc.numero.ToString() + "_2D_soll_2;" + filename2 + ";sollecitazioni Mx combinazione " + cc.Combinazioni_Carico[0].descrizione;
							writer_immagini.WriteLine(ign);
							ds.Add("capriata_" + cc.numero.ToString() + "_2D_soll_2", "capriata_" + cc.numero.ToString() + "_2D_soll_2" + ".jpg");
						}

						if (cc.Combinazioni_Carico.Count > 0)
						{
							filename2 = "3-1-1";
							ign = "capriata_" + cc.numero.ToString() + "_2D_def_1;" + filename2 + ";deformata combinazione " + cc.Combinazioni_Carico[0].descrizione;
							writer_immagini.WriteLine(ign);
							ds.Add("capriata_" + cc.numero.ToString() + "_2D_def_1", "capriata_" + cc.numero.ToString() + "_2D_def_1" + ".jpg");
						}

						ign = "]";
						writer_immagini.WriteLine(ign);
					}
				}

				// ***********

				err_position = "verifica capriata";
				// verifica delle capriate
				for (i = 0; i < n_capriate; i++)
				{
					// After this loop capriata holds the last element of the list, and the map
					// reading below uses it to pick its block.
					capriata = Capriate[i];

					capriata.opt_visualizza[0] = 0;
					clFunctionDisegna.verifica_geometria_capriata(ref capriata, ref Progetto, ref VD3D, ref VD2D,
						ref frmMain.ArchivioMaterialeLegno, ref frmMain.unioni, true, false, ref struttura_platformframe, 1, 1, true, true);

				}

				err_position = "generazone immagini";

				// lettura mappa immagini
				if (System.IO.File.Exists(clFunctionsGen.file_images_data()))
				{
					using (System.IO.StreamReader map_reader = new System.IO.StreamReader(clFunctionsGen.file_images_data()))
					{
						while (true)
						{
							str_info = map_reader.ReadLine();
							if (str_info == null) { break; }

							if (str_info.StartsWith("dirImages:"))
							{
								// A dirImages line overrides the argument, with any ';' stripped,
								// so every later image path uses the folder stored in the map.
								dirImages = str_info.Replace("dirImages:", "").Replace(";", "").Trim();
							}

							// Only the block whose number matches capriata, the last in the list,
							// is loaded into dt; lines of other blocks are read past without being
							// stored.
							if (str_info.Trim() == "capriata " + capriata.numero.ToString() + "[")
							{
								while (true)
								{
									str_info = map_reader.ReadLine();
									if (str_info == null) { break; }
									if (str_info.Trim() == "]") { break; }
									vals = str_info.Split(new char[] { ';' });
									// A line needs at least two fields with a non-blank second
									// one; e.g. "capriata_1_2D_fem_1;5;modello FEM capriata 1;"
									// splits into four fields and is stored under its first, and a
									// repeated key would make dt.Add throw.
									if (vals.Length >= 2)
									{
										if (!(vals[1].Trim() == ""))
										{
											dt.Add(vals[0], vals);
										}
									}
								}
							}
						}
					}
				}

				err_position = "intro";

				// INTRO
				str_info = "TABULATI DI CALCOLO DELLE CAPRIATE IN LEGNO";
				// The intro image is the first capriata's 3D jpg inside the folder taken from the
				// map.
				filename_image_alt = System.IO.Path.Combine(dirImages, "capriata_" + Capriate[0].numero.ToString() +"_3D.jpg");
				stampa_xml_intro_generale(ref Progetto, ref node_stampa, str_info, "j", "", "", "", filename_image_alt);

				str_info = "MODELLO DI CALCOLO E VERIFICHE";
				stampa_xml_addText(str_info, ref node_stampa, "", "H2", 0, "b", "l", "", null);
				str_info = "Il calcolo delle sollecitazioni e delle deformazioni è stato effettuato con solutore FEM modellando le membrature com elementi beam monodimensionali a comportamento full-frame a 2 nodi (6 gdl per nodo).\n";
				stampa_xml_addText(str_info, ref node_stampa, "", "p", 0, "", "", "", null);

				filename2 = ""; filename_image_alt = "";
				str_info = prefisso_capriata + "_2D_fem_1";

				// The key carries the first capriata's number while dt holds the block of the
				// last, so with a single capriata the two coincide; the image element is added
				// only if its jpg exists in dirImages.
				if (dt.ContainsKey(str_info))
				{
					vals = dt[str_info];
					filename_image_alt = System.IO.Path.Combine(dirImages, str_info + ".jpg");
					if (System.IO.File.Exists(filename_image_alt))
					{
						node = doc.CreateElement("img");
						node_stampa.AppendChild(node);
						((System.Xml.XmlElement)(node)).SetAttribute("img", filename_image_alt);  // img1.jpg
						((System.Xml.XmlElement)(node)).SetAttribute("align", "c");
						str_info = "";
						// The description is the third field when present, else empty; for the
						// example above it is "modello FEM capriata 1".
						if (vals.Length > 2) { str_info = vals[2]; }

						((System.Xml.XmlElement)(node)).SetAttribute("descr", str_info);
					}
				}

				// The three base load items are always listed; each flag found earlier appends one
				// more line before the closing period.
				str_info = "\nSono state considerate le condizioni di carico dovute a : \n "+
					"\t - pesi propri\n "+
					"\t - sovr. permanenti\n "+
					"\t - sovr. variabili";
				
				if (esiste_neve)
				{
					str_info = str_info + "\n " + "\t - neve";
				}
				if (esiste_vento)
				{
					str_info = str_info + "\n " + "\t - vento";
				}
				if (esiste_sisma)
				{
					str_info = str_info + "\n " + "\t - sisma";
				}
				if (esiste_fuoco)
				{
					str_info = str_info + "\n " + "\t - fuoco";
				}
				str_info = str_info + ".\n";
				stampa_xml_addText(str_info, ref node_stampa, "", "p", 0, "", "", "", null);




				str_info = "\nPer le aste in legno sono state condotte verifiche di resistenza a presso-flessione (SLU), taglio-torsione (SLU), deformazioni (SLE), compressione agli appoggi (se presenti).\n";
				str_info = str_info + "Le verifiche relative a sagomature, intagli, riduzione di sezione ed altro sono riportate nei tabulati di verifica delle connessioni della capriata.\n";
				stampa_xml_addText(str_info, ref node_stampa, "", "p", 0, "", "", "", null);

				if (esiste_fuoco)
				{
					// text  VERIFICHE>
					str_info = "\nSono state inoltre effettuate le verifiche di resistenza al carico di incendio (FUOCO).\n";
					// The fire paragraph and its references appear only when some capriata has a
					// fire option above zero.
					stampa_xml_addText(str_info, ref node_stampa, "", "p", 0, "", "", "", null);
					// text FUOCO
					stampa_xml_verifiche_fuoco_riferimenti("", "", 0, false, true, ref node_stampa, Align_desc, tabella_borders, "", "");
				}

				//   VERIFICHE SISMICHE
				if (esiste_sisma)
				{
					// Seismic parameters are printed once, from the first capriata only, while the
					// snow and wind data below receive the whole list.
					stampa_xml_parametri_sismici(ref struttura_platformframe, "strutture isostatiche in genere [7.8.1.3]",
						Capriate[0], "", 0, false, false, ref Progetto, ref node_stampa,
						"", "", "H1", "");

				}
				//   VERIFICHE DISTRIBUITI DA NEVE
				if (esiste_neve)
				{
					stampa_xml_dati_calcolo_neve(ref struttura_platformframe, "", Capriate, "", 0, false, false,
						ref Progetto, ref node_stampa,
						"", "", "H1", "");
				}

				//   VERIFICHE DISTRIBUITI DISCRETI DA VENTO
				if (esiste_vento)
				{
					stampa_xml_dati_calcolo_vento(ref struttura_platformframe, "", Capriate, "", 0, false, false,
						ref Progetto, ref node_stampa,
						"", "", "H1", "");
				}

				node = stampa_xml_addText("\n", ref node_stampa, "", "p", 0, "", "l", "", null);
				((System.Xml.XmlElement)(node)).SetAttribute("insertafter", "");

				stampa_xml_sistema_riferimento_travi("", "", 0, false, false, ref node_stampa, "",
					"", "", voci);

				// ARCHIVIO MATERIALE
				stampa_xml_archivio_materiale_legno(ref struttura_platformframe, null, Capriate, "", 0, false, opt_legenda,
					 ref Progetto, ref node_stampa, Align_desc, tabella_borders, "H1", voci);

				// The floors loading printed capriate are collected once into vsolaio, so a floor
				// shared by several capriate is verified and reported only once.
				List<clSolaioLegno> vsolaio = new List<clSolaioLegno>();
				List<int> solai_ids = null;
				clSolaioLegno solaio = null;
				clSolaioLegno solaio_new = null;

				foreach (clCapriata cc in Capriate)
				{
					if (cc == null) { continue; }
					if (cc.stampa == 0) { continue; }
					capriata = cc;
					solai_ids = new List<int>();
					// With carichi_opt 1 the floors come from the two puntoni, the left one only
					// when the right is absent or loads a different floor number; with 2 the same
					// rule applies to colmo and colmo2, and other values add none.
					if (capriata.carichi_opt == 1)
					{
						// 2 falde
						solaio = null;
						if (capriata.puntone_dx.esiste == 1)
						{
							solaio = clFunctionsGen.func_find_solaioLegno("", capriata.puntone_dx.Carico_solaio.solaio_numero, ref struttura_platformframe.SolaiLegno);
							if (solaio != null) { solai_ids.Add(solaio.numero); }
						}
						if (capriata.puntone_sx.esiste == 1)
						{
							if ((capriata.puntone_dx.esiste == 0) || (capriata.puntone_dx.Carico_solaio.solaio_numero != capriata.puntone_sx.Carico_solaio.solaio_numero))
							{
								solaio = clFunctionsGen.func_find_solaioLegno("", capriata.puntone_sx.Carico_solaio.solaio_numero, ref struttura_platformframe.SolaiLegno);
								if (solaio != null) { solai_ids.Add(solaio.numero); }
							}
						}
					}

					if (capriata.carichi_opt == 2)
					{
						// 3 falde
						solaio = null;
						if (capriata.colmo.esiste == 1)
						{
							solaio = clFunctionsGen.func_find_solaioLegno("", capriata.colmo.Carico_solaio.solaio_numero, ref struttura_platformframe.SolaiLegno);
							if (solaio != null) { solai_ids.Add(solaio.numero); }
						}
						if (capriata.colmo2.esiste == 1)
						{
							if ((capriata.colmo.esiste == 0) || (capriata.colmo2.Carico_solaio.solaio_numero != capriata.colmo.Carico_solaio.solaio_numero))
							{
								solaio = clFunctionsGen.func_find_solaioLegno("", capriata.colmo2.Carico_solaio.solaio_numero, ref struttura_platformframe.SolaiLegno);
								if (solaio != null) { solai_ids.Add(solaio.numero); }
							}
						}
					}

					foreach (int sId in solai_ids)
					{
						// An id is added only if it is not already in vsolaio and exists in
						// struttura_platformframe.SolaiLegno; e.g. id 2 found on two capriate
						// gives one entry.
						if (clFunctionsGen.func_find_solaioLegno("", sId, ref vsolaio) == null)
						{
							solaio_new = clFunctionsGen.func_find_solaioLegno("", sId, ref struttura_platformframe.SolaiLegno);
							if (solaio_new != null)
							{
								vsolaio.Add(solaio_new);
							}
						}
					}

				}

				// The collected floors are verified, passing VD2D, before their report section is
				// written.
				struttura_platformframe.solai_verifica(ref vsolaio, ref VD2D);
				//
				stampa_xml_relazione_archivio_solai(vsolaio, ref struttura_platformframe, true, opt_legenda, ref Progetto, ref node_stampa,
					Align_desc, tabella_borders, "H1", "");

				// RELAZIONE CAPRIATA PER CAPRIATA
				foreach (clCapriata cc in Capriate)
				{
					if (cc == null) { continue; }
					if (cc.stampa == 0) { continue; }

					// variabile di stampa assegnata a capriata
					capriata = new clCapriata();
					capriata = cc;

					// titolo
					str_info = "\nTABULATI DI CALCOLO CAPRIATA " + capriata.numero.ToString()+ "\n";
					stampa_xml_addText(str_info, ref node_stampa, "", "H1", 0, "", "c", "", null);

					// geometria
					stampa_xml_dati_geometria_capriata(ref struttura_platformframe, cc, "", "", 0, false, false, ref Progetto, ref node_stampa,
						"l", "", "", voci, "auto");

					// VALORIZZO L'ELENCO NODI 
					List<clNodo3D> nodi_listOLD = new List<clNodo3D>();
					// Nodes come from the start and end of each existing beam and are kept unique
					// by numero; e.g. beams 1-2 and 2-3 give nodes 1, 2, 3.
					foreach (clTrave z in capriata.travi)
					{
						if (z == null) { continue; }
						if (z.esiste == 0) { continue; }
						if (clFunctionsGen.func_Find_nodo3D(z.nodo3D_in.numero, 0, 0, "", ref nodi_listOLD) == null)
						{
							nodi_listOLD.Add(z.nodo3D_in);
						}
						if (clFunctionsGen.func_Find_nodo3D(z.nodo3D_fin.numero, 0, 0, "", ref nodi_listOLD) == null)
						{
							nodi_listOLD.Add(z.nodo3D_fin);
						}
					}
					stampa_xml_tab_nodi_3D(nodi_listOLD, "2", "NODI 3D", ref node_stampa, true, "l", "",
						"", voci);
					nodi_listOLD = null;

					// lista travi
					stampa_xml_dati_travi_capriata(capriata, "", "", ref node_stampa, true, "", tabella_borders, "", voci, true);

					// condiz carico
					stampa_xml_condizioni_carico(capriata.Condizioni_Carico, opt_legenda, false, ref Progetto, ref node_stampa,
						Align_desc, tabella_borders, "", "");

					// carichi solaio
					stampa_xml_carichi_solaio(capriata.travi, struttura_platformframe.SolaiLegno, "", "", 0, false, opt_legenda,
						 ref Progetto, ref node_stampa, Align_desc, tabella_borders, "", voci);


					// carichi beam
					stampa_xml_carichi_beam(capriata, "", "Carichi sulle travi", ref node_stampa, true, Align_desc, tabella_borders, "", voci, true);
					// combinaz calcolo
					stampa_xml_combinazioni_calcolo(capriata.Condizioni_Carico, capriata.Combinazioni_Carico, capriata.Combinazioni_Carico_SLE, esiste_fuoco, opt_legenda, false, ref Progetto, ref node_stampa,
						Align_desc, tabella_borders, "", "");

					// verifiche SLU travi
					str_info = clFunctionsGen.filename_dativerifica_travi("", capriata.filename_basename("out"));
					// The SLU summary reads the beam verification file named from the capriata's
					// "out" basename, while the support check uses filename_dati_input and the SLE
					// summary gets an empty path.
					stampa_xml_tabulati_verifica_travi_SLU_sintesi(capriata.travi, str_info, "-", "", 0, true,
						ref Progetto, ref node_stampa, Align_desc, tabella_borders,
						"", voci);

					// verifiche SLU appoggi
					str_info = capriata.filename_dati_input;
					stampa_xml_tabulati_verifica_appoggi_capriata(capriata, str_info, "-", "", 0, true,
						ref Progetto, ref node_stampa, Align_desc, tabella_borders,
						"", voci);

					// verifiche SLE travi
					str_info = "";
					stampa_xml_tabulati_verifica_travi_SLE_sintesi(capriata.travi, str_info, "-", "", 0, true,
						ref Progetto, ref node_stampa, Align_desc, tabella_borders,
						"", voci);

					// verifiche FUOCO
					if (esiste_fuoco)
					{
						// Fire results are read from a per-capriata data file keyed by "capriata_"
						// plus its number.
						str_info = clFunctionsGen.filename_fuoco_data("", "capriata_" + capriata.numero.ToString());
						stampa_xml_tabulati_verifica_travi_fuoco(capriata.travi, str_info, capriata.unione0.Fuoco, "-", "", 0, false, true,
							ref Progetto, ref node_stampa, Align_desc, tabella_borders,
							"", "");

					}

					//  sintesi risultati
					string stato_calcolo = clFunctionsGen.file_images_data();
					// stato_calcolo carries the image map file path into the results summary.
					stampa_xml_sintesi_risultati_capriata(capriata, stato_calcolo, "SINTESI DEI RISULTATI", "", 0, false, true,
						ref Progetto, ref node_stampa, "c", tabella_borders, "",
						voci);

				}

				// output
				if (System.IO.File.Exists(filename))
				{
					System.IO.File.Delete(filename);
				}
				err_position = "salva file";
				// On success err_position is cleared and str_info becomes the saved path, which is
				// what the method returns.
				doc.Save(filename);

				err_position = "";

				str_info = filename;

			}
			catch (System.Exception err)
			{
				// Any exception shows a message box with the error text; err_position still names
				// the phase, which makes the method end with an empty string.
				System.Windows.Forms.MessageBox.Show("Impossibile stampare il tabulato di verifica delle capriate:\n\n" + err.Message + "\n\n" + clFunctionsGen.string_get_message_assistenza(1),
					"stampa tabulato", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}

			// The failure is also logged on the current capriata's unione0, but only once a
			// capriata has been reached; errors before the verification loop leave capriata null
			// and log nothing there.
			if (err_position != "" && capriata != null)
			{
				str_info = "Impossibile stampare la relazione di calcolo, errore in fase:\n " + err_position;
				capriata.unione0.xml_add_msg_marked(str_info, "sst", "Stampa relazione", "verifiche",  true);
			}

			ds = null;
			doc = null;
			dt = null;

			// An interrupted phase returns an empty string, the same result as invalid input.
			if (err_position != "") { return ""; }
			return str_info;
		}
        #endregion
    }
}
