/*
 * Applies one edited property-grid entry to a connector object. The grid hands over an entry key
 * (voce) and the new value, and the method converts the value, stores it in the matching connector
 * field and, for many keys, re-derives dependent data such as washer sizes, hole clearance, screw
 * archive data or anchor-nail data. Keys take one of three routes: a circular-drilling prefix that
 * addresses one cell of a ring table, a fixed table of plain names handled by a switch, and a
 * "param|" prefix that edits a named parameter. Number parsing goes through the clFunctionsGen
 * converters, and errors are shown in message boxes instead of being passed to the caller. A
 * connector that takes its data from another connector accepts only its description, its reference
 * and its 3D flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.DirectoryServices;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace ixraVel
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Receives the connector by ref because some helpers it calls (vite_VGZS_imposta_dati,
		/// func_update_treenode_connettore) also take it by ref. voce is the grid entry key and
		/// Value is the raw edited value, which is always read through ToString, so a null Value
		/// ends in the outer catch.
		/// </summary>
		private void PG1_change_connettore_ref(ref clConnettore connettore, string voce, object Value)
		{
			// With no connector there is nothing to edit, so the call returns quietly and shows no
			// message.
			if (connettore == null)
				return;
			// num and num2 are scratch values that the branches below reuse for the parsed double
			// and int forms of Value.
			bool force_refresh_PG1 = false;
			double num = 0.0;
			int num2 = 0;

			// When a grid row has no Tag, its caption becomes the Tag so the split below always
			// has text to work on. Only the parameter case reads the split result.
			if (PG1.Selected.Tag == null)
				PG1.Selected.Tag = PG1.Selected.Caption;

			// The Tag is split on '-', so a tag "A-B" gives array[1] = "B". The parameter-name
			// case reads that second segment and refuses the edit when there is none.
			string[] array = PG1.Selected.Tag.ToString().Split(new char[] { '-' });

			try
			{
				// A connector that points at another connector is locked. This means the reference
				// list has more than its first entry and an index above 0 is chosen. Only the
				// description, the reference itself and the 3D flag can still be changed, so the
				// user can always release the lock by setting the reference back to entry 0.
				if ((connettore.riferimenti_conn.Length > 1) && (connettore.riferimento_conn > 0) && (voce != "descrizione") && (voce != "riferimento_conn") && (voce != "disegna_3D"))
				{
					MessageBox.Show("Impossibile modificare i dati del connettore:\ngeometria e caratteristiche sono copiate dal connettore a cui fa riferimento.\n\nPer modificare i dati impostare il riferim. conn. su 'nessuno'");
					return;
				}

				// Circular-drilling keys carry two indices after the prefix,
				// "…Data_fori|ring|slot". A key with fewer than three '|' parts falls through and
				// matches none of the later routes.
				if (voce.StartsWith("foratura.Foratura_circolare.Data_fori|"))
				{
					if (voce.Split(new char[] { '|' }).Length > 2)
					{
						string[] array2 = voce.Split(new char[] { '|' });
						// array2[1] selects the ring in Data_fori and array2[2] selects the value
						// inside that ring. Both are converted with the helper rather than
						// int.Parse.
						int num3 = clFunctionsGen.func_converti_string_to_int(array2[1]);
						int num4 = clFunctionsGen.func_converti_string_to_int(array2[2]);
						num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
						// A negative value typed into slot 0 or 1 is a request to delete the whole
						// ring, not a value to store. For example, key "…|2|0" with value -1 asks
						// about ring 3, because the prompt numbers rings from 1.
						if (num < 0.0 && num4 < 2)
						{
							string text = "Sei sicuro di voler eliminare la raggiera " + (num3 + 1) + "?";

							// Any answer other than Yes, including Cancel or closing the box,
							// leaves the ring list unchanged.
							if (MessageBox.Show(text, "elimina raggiera", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
								return;
							
							try
							{
								// RemoveAt shifts the later rings down one place, and Update then
								// recomputes the drilling from the shortened list. A ring index
								// outside the list throws and the error is shown.
								connettore.foratura.Foratura_circolare.Data_fori.RemoveAt(num3);
								connettore.foratura.Foratura_circolare.Update();
								if (force_refresh_PG1)
									compila_PG1_connettore(connettore.numero, NumActiveUnione);
							}
							catch (Exception ex)
							{
								MessageBox.Show("Impossibile eliminare la raggiera " + (num3 + 1) + " : \n\n" + ex.Message);
							}
							// Returns after the delete attempt so that the negative value is not
							// also written into the ring by the code below.
							return;
						}

						try
						{
							// Stores the value at [ring][slot]. This includes negative values in
							// slot 2 and above, which never trigger a delete. Indices outside the
							// table throw, the error is shown and nothing is stored.
							connettore.foratura.Foratura_circolare.Data_fori[num3][num4] = num;
							connettore.foratura.Foratura_circolare.Update();
							if (force_refresh_PG1)
								compila_PG1_connettore(connettore.numero, NumActiveUnione);
						}
						catch (Exception ex2)
						{
							MessageBox.Show("Impossibile aggiornare i dati della raggiera:\n\n" + ex2.Message);
						}
					}
				}


				//--- DATI CONNETTORE
				string text2 = voce;
				if (text2 != null)
				{
					// The table maps each plain key to a case number for the switch. It is rebuilt
					// on every call. Lookups use the default string comparer, which is
					// case-sensitive. A key that is not in the table skips the switch and goes on
					// to the "param|" check.
					Dictionary<string, int> dictionary = new Dictionary<string, int>(78);
					dictionary.Add("descrizione", 0);
					dictionary.Add("nome", 1);
					dictionary.Add("descrizione_espl", 2);
					dictionary.Add("esiste", 3);
					dictionary.Add("classe", 4);
					dictionary.Add("classe_fy", 5);
					dictionary.Add("classe_fuk", 6);
					dictionary.Add("L", 7);
					dictionary.Add("gammaM2_instab", 8);
					dictionary.Add("tipo", 9);
					dictionary.Add("effetto_tirante", 10);
					dictionary.Add("riferimento_conn", 11);
					dictionary.Add("bullone_calibrato", 12);
					dictionary.Add("preforatura", 13);
					dictionary.Add("disegna_3D", 14);
					dictionary.Add("vite_gambo", 15);
					dictionary.Add("viteWT_id", 16);
					dictionary.Add("vite_tipo", 17);
					dictionary.Add("vite_archivio_id", 18);
					dictionary.Add("viteWT.gM2", 19);
					dictionary.Add("barra_incollata_lad", 20);
					dictionary.Add("barra_incollata_alfa", 21);
					dictionary.Add("barra_incollata_diff_d_df", 22);
					dictionary.Add("d", 23);
					dictionary.Add("Lsec", 24);
					dictionary.Add("dh", 25);
					dictionary.Add("spinotto_L_tappo", 26);
					dictionary.Add("affondamento", 27);
					dictionary.Add("Lfilettatura", 28);
					dictionary.Add("vite_caricata_assialmente", 29);
					dictionary.Add("vite_head_roak", 30);
					dictionary.Add("vite_fheadk", 31);
					dictionary.Add("vite_L_filettata", 32);
					dictionary.Add("vite_L_gambo_liscio", 33);
					dictionary.Add("Vrk_espl", 34);
					dictionary.Add("vite_Nrt0", 35);
					dictionary.Add("vite_Vrt0", 36);
					dictionary.Add("Nrk_espl", 37);
					dictionary.Add("Myk_espl", 38);
					dictionary.Add("vite_d2", 39);
					dictionary.Add("vite_ds", 40);
					dictionary.Add("fax_espl", 41);
					dictionary.Add("def_coeff_viti", 42);
					dictionary.Add("Ftensk", 43);
					dictionary.Add("faxk", 44);
					dictionary.Add("dist_a1", 45);
					dictionary.Add("dist_a2", 46);
					dictionary.Add("dist_a3", 47);
					dictionary.Add("dist_a4", 48);
					dictionary.Add("dist_min_a3_opt", 49);
					dictionary.Add("dist_min_a4_opt", 50);
					dictionary.Add("dist_opt_ver", 51);
					dictionary.Add("dist_across", 52);
					dictionary.Add("dist_a3d_X", 53);
					dictionary.Add("rondella.esiste", 54);
					dictionary.Add("rondella.dext", 55);
					dictionary.Add("rondella.dint", 56);
					dictionary.Add("rondella.H", 57);
					dictionary.Add("rondella.gioco", 58);
					dictionary.Add("rondella.auto", 59);
					dictionary.Add("paramconnettore", 60);
					dictionary.Add("foratura.dist_centrale_file", 61);
					dictionary.Add("foratura.gioco", 62);
					dictionary.Add("foratura.numero_file_long", 63);
					dictionary.Add("foratura.numero_file_trasv", 64);
					dictionary.Add("foratura.sfalsamento_file", 65);
					dictionary.Add("foratura.scost_fila", 66);
					dictionary.Add("foratura.file_uguali", 67);
					dictionary.Add("foratura.passo_long", 68);
					dictionary.Add("foratura.passo_trasv", 69);
					dictionary.Add("foratura.dist_lato_long", 70);
					dictionary.Add("foratura.dist_lato_trasv", 71);
					dictionary.Add("foratura.foratura_circolare_opt", 72);
					dictionary.Add("foratura.foratura_circolare_num_raggiere", 73);
					dictionary.Add("libblk2D", 74);
					dictionary.Add("libblk2D_top", 75);
					dictionary.Add("libblk2D_scala_L", 76);
					dictionary.Add("libblk2D_scala_d", 77);

					int num4;
					// num4 here is a new local holding the case number. It is separate from the
					// slot index of the same name in the drilling branch.
					if (dictionary.TryGetValue(text2, out num4))
					{
						switch (num4)
						{
							case 0:
								// Text keys are stored as given, with no conversion or length
								// check.
								connettore.descrizione = Value.ToString();
								break;
							case 1:
								connettore.nome = Value.ToString();
								break;
							case 2:
								connettore.descrizione_espl = Value.ToString();
								break;
							case 3:
								try
								{
									// esiste is stored as an integer flag. A value the converter
									// cannot handle is reported and the old flag is kept.
									connettore.esiste = clFunctionsGen.func_converti_string_to_int(Value.ToString());
								}
								catch (Exception ex3)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex3.Message);
								}
								break;
							case 4:
								try
								{
									connettore.classe = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									// For type 6 (the anchor-nail type used throughout this
									// method) the nail data is re-derived after the class changes,
									// so the derived values follow the new class.
									if (connettore.tipo == 6)
									{
										connettore.chiodo_Anker_imposta();
									}
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex4)
								{
									MessageBox.Show("Impossibile aggiornare la classe del connettore.\n\n" + ex4.Message);
								}
								break;
							case 5:
								try
								{
									// As with the class, a new fy for a type-6 connector re-runs
									// the anchor setup, so derived nail values stay consistent
									// with the steel strength.
									connettore.fy = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (connettore.tipo == 6)
									{
										connettore.chiodo_Anker_imposta();
									}
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex5)
								{
									MessageBox.Show("Impossibile aggiornare fy acciaio del connettore.\n\n" + ex5.Message);
								}
								break;
							case 6:
								try
								{
									connettore.fuk = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex6)
								{
									MessageBox.Show("Impossibile aggiornare fu acciaio del connettore.\n\n" + ex6.Message);
								}
								break;
							case 7:
								try
								{
									// One length entry sets both L and Lsec to the same number.
									// Any earlier difference between the two is lost.
									num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									connettore.L = num;
									connettore.Lsec = num;
								}
								catch (Exception ex7)
								{
									MessageBox.Show("Impossibile aggiornare fu acciaio del connettore.\n\n" + ex7.Message);
								}
								break;
							case 8:
								try
								{
									// The safety factor is stored per standard, so only the slot
									// of the current UnioneGlob.Norma changes and the values for
									// other standards stay as they were.
									connettore.gammaM2_instab[UnioneGlob.Norma] = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex8)
								{
									MessageBox.Show("Impossibile aggiornare fu acciaio del connettore.\n\n" + ex8.Message);
								}
								break;
							case 9:
								try
								{
									// Changing the type resets the class to 0 and re-initialises
									// the connector before the per-type defaults below. This order
									// matters because the defaults overwrite what the initialiser
									// set.
									connettore.tipo = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									connettore.classe = 0;
									clFunctionsGen.connettore_inizializza_dati(connettore);
									// Washer defaults by type: types 1, 3 and 5 drop the washer,
									// type 0 gets one, and type 2 drops it as well.
									if (connettore.tipo == 1 || connettore.tipo == 3 || connettore.tipo == 5)
									{
										connettore.rondella.esiste = 0;
									}
									if (connettore.tipo == 0)
									{
										connettore.rondella.esiste = 1;
									}
									if (connettore.tipo == 2)
									{
										// Type 2 caps the diameter at 6. For example, d 8 becomes
										// 6 and d 5 stays 5.
										connettore.d = Math.Min(connettore.d, 6.0);
										connettore.rondella.esiste = 0;
									}
									// If the current screw type starts with "VG", its archive data
									// is applied again with no row index (-1), so screw values
									// follow the new type.
									if (connettore.vite_tipo.StartsWith("VG"))
									{
										clFunctionsGen.vite_VGZS_imposta_dati(ref connettore, "", -1);
									}
									if (connettore.tipo == 6)
									{
										// Type 6 accepts only d 4 or 6, and any other diameter is
										// forced to 4. L is zeroed so that chiodo_Anker_check_L
										// chooses a length before the anchor data is set.
										if (connettore.d != 4.0 && connettore.d != 6.0)
										{
											connettore.d = 4.0;
										}
										connettore.L = 0.0;
										connettore.chiodo_Anker_check_L();
										connettore.chiodo_Anker_imposta();
									}
									// For nail types, a negative Lsec becomes 60 and a diameter
									// above 10 becomes 5. For example, switching a 16 mm bolt to a
									// nail type leaves d = 5.
									if (connettore.is_tipo_chiodo() && connettore.Lsec < 0.0)
									{
										connettore.Lsec = 60.0;
									}
									if (connettore.is_tipo_chiodo() && connettore.d > 10.0)
									{
										connettore.d = 5.0;
									}
									// The description is rebuilt from the designation, with the
									// configured diameter symbol replaced by the letter "d". This
									// replacement appears in every branch that refreshes the
									// description.
									connettore.descrizione = connettore.designazione.Replace(Progetto.settings.dxf_symbol_fi, "d");
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex9)
								{
									MessageBox.Show("Impossibile aggiornare la classe del connettore.\n\n" + ex9.Message);
								}
								break;
							case 10:
								try
								{
									connettore.effetto_tirante = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex10)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex10.Message);
								}
								break;
							case 11:
								{
									// A negative reference index is ignored. Zero removes the lock
									// checked at the top, and a positive index sets it when the
									// reference list has more than one entry.
									int num6 = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									if (num6 >= 0)
										connettore.riferimento_conn = num6;
								}
								break;
							case 12:
								try
								{
									connettore.bullone_calibrato = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									// A calibrated bolt gets zero hole clearance. The clearance
									// entry below does the reverse and sets the calibrated flag
									// from the clearance.
									if (connettore.bullone_calibrato == 1)
									{
										connettore.foratura.gioco = 0.0;
									}
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex11)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex11.Message);
								}
								break;
							case 13:
								try
								{
									connettore.preforatura = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex12)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex12.Message);
								}
								break;
							case 14:
								connettore.disegna_3D = clFunctionsGen.func_converti_string_to_int(Value.ToString());
								break;
							case 15:
								try
								{
									// Value 100 is refused with a notice. Note that
									// connettore_inizializza_dati has already run by then, and the
									// shank value itself is not stored.
									num2 = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									clFunctionsGen.connettore_inizializza_dati(connettore);
									if (num2 == 100)
									{
										MessageBox.Show("Opzione non attiva:\n la verifica con viti a doppio filetto è in fase di completamento");
									}
									else
									{
										// When the shank option really changes, the screw type,
										// the archive list and the archive id are cleared, so a
										// screw chosen for the old shank does not carry over.
										if (connettore.vite_gambo != num2)
										{
											connettore.vite_tipo = "";
											connettore.Viti_archivio_List = new List<string>();
											connettore.vite_archivio_id = "";
										}
										connettore.vite_gambo = clFunctionsGen.func_converti_string_to_int(Value.ToString());
										// For type 2 with shank option 2, the WT screw data is
										// recalculated as long as a viteWT object exists.
										if (connettore.tipo == 2 && connettore.vite_gambo == 2 && connettore.viteWT != null)
										{
											connettore.viteWT.calcola_vite();
										}
										connettore.descrizione = connettore.designazione.Replace(Progetto.settings.dxf_symbol_fi, "d");
										if (force_refresh_PG1)
											compila_PG1_connettore(connettore.numero, NumActiveUnione);
										//aggiorno vite spcifica se necessario
										if (connettore.tipo == 2 && connettore.vite_gambo == 1)
										{
											clFunctionsGen.vite_VGZS_imposta_dati(ref connettore, "", -1);
										}
									}
								}
								catch (Exception ex13)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex13.Message);
								}
								break;
							case 16:
								try
								{
									num2 = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									// The value is a row index into Archivio_Viti_WT_List, and
									// column 1 of that row holds the screw id. An index outside
									// the list throws and the message box is shown.
									connettore.viteWT_id = Archivio_Viti_WT_List[num2][1];
									XmlNode xml_nodo = clFunctionsGen.archivio_componenti_get_xml_componente("VITI_WT", "id", connettore.viteWT_id);
									// When the id has no entry in the "VITI_WT" archive, the id is
									// cleared and an empty clViteWT replaces the old screw. When
									// the entry exists, it is loaded and the description takes the
									// screw's own name.
									if (xml_nodo == null)
									{
										connettore.viteWT_id = "";
										connettore.viteWT = new clViteWT();
									}
									else
									{
										connettore.viteWT = new clViteWT();
										connettore.viteWT.xml_read_data(xml_nodo);
										connettore.descrizione = connettore.viteWT.denominazione();
									}
									if (connettore.tipo == 2 && connettore.vite_gambo == 2 && connettore.viteWT != null)
									{
										connettore.viteWT.calcola_vite();
									}
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex14)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex14.Message);
								}
								break;
							case 17:
								try
								{
									num2 = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									clFunctionsGen.connettore_inizializza_dati(connettore);
									// The value is an index into Viti_archivio_List. Any index
									// outside 0..Count-1, such as -1, clears the archive id and
									// the screw type instead of throwing.
									if (num2 >= 0 && num2 < connettore.Viti_archivio_List.Count)
									{
										connettore.vite_archivio_id = connettore.Viti_archivio_List[num2];
										// Ids that start with "VG" go to the VG setter along with
										// the row index, and all other ids go to the general
										// archive setter.
										if (connettore.vite_archivio_id.StartsWith("VG"))
										{
											clFunctionsGen.vite_VGZS_imposta_dati(ref connettore, "", num2);
										}
										else
										{
											clFunctionsGen.Viti_archivio_imposta_vite(connettore, "", 0.0, 0.0, "", "");
										}
									}
									else
									{
										connettore.vite_archivio_id = "";
										connettore.vite_tipo = "";
									}
									connettore.descrizione = connettore.designazione.Replace(Progetto.settings.dxf_symbol_fi, "d");
									if (force_refresh_PG1)
										func_update_treenode_connettore(ref connettore);
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex15)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex15.Message);
								}
								break;
							case 18:
								try
								{
									num2 = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									clFunctionsGen.connettore_inizializza_dati(connettore);
									// Same selection as the previous entry. The difference is that
									// an out-of-range index here also clears the 2D block name.
									if (num2 >= 0 && num2 < connettore.Viti_archivio_List.Count)
									{
										connettore.vite_archivio_id = connettore.Viti_archivio_List[num2];
										if (connettore.vite_archivio_id.StartsWith("VG"))
										{
											clFunctionsGen.vite_VGZS_imposta_dati(ref connettore, "", num2);
										}
										else
										{
											clFunctionsGen.Viti_archivio_imposta_vite(connettore, "", 0.0, 0.0, "", "");
										}
									}
									else
									{
										connettore.vite_archivio_id = "";
										connettore.vite_tipo = "";
										connettore.libblk2D = "";
									}

									connettore.descrizione = connettore.designazione.Replace(Progetto.settings.dxf_symbol_fi, "d");
									if (force_refresh_PG1)
										func_update_treenode_connettore(ref connettore);
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex16)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex16.Message);
								}
								break;
							case 19:
								try
								{
									// gM2 is stored per standard on the WT screw object. If no
									// viteWT exists, the assignment throws and the message box is
									// shown.
									connettore.viteWT.gM2[UnioneGlob.Norma] = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex17)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex17.Message);
								}
								break;
							case 20:
								try
								{
									connettore.barra_incollata_lad = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex18)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex18.Message);
								}
								break;
							case 21:
								try
								{
									connettore.barra_incollata_alfa = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex19)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex19.Message);
								}
								break;
							case 22:
								try
								{
									connettore.barra_incollata_diff_d_df = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex20)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex20.Message);
								}
								break;
							case 23:
								try
								{
									// The diameter repeats the reference lock here, so it stays
									// protected even if the key checks at the top are changed.
									if ((connettore.riferimenti_conn.Length > 1) && (connettore.riferimento_conn > 0))
									{
										MessageBox.Show("Impossibile modificare i dati del connettore:\ngeometria e caratteristiche sono copiate dal connettore a cui fa riferimento.\n\nPer modificare i dati impostare il riferim. conn. su 'nessuno'");
										return;
									}
									num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									clFunctionsGen.connettore_inizializza_dati(connettore);
									// A row with constraints shows a pick list, so the value is an
									// index. Type 0 reads diametri_bulloni, so "2" gives
									// diametri_bulloni[2], and type 6 reads diametri_Anker. Other
									// types keep the parsed number.
									if (PG1.Selected.Constraints.Count > 0)
									{
										if (connettore.tipo == 0)
										{
											num = connettore.diametri_bulloni[clFunctionsGen.func_converti_string_to_int(Value.ToString())];
										}
										if (connettore.tipo == 6)
										{
											num = connettore.diametri_Anker[clFunctionsGen.func_converti_string_to_int(Value.ToString())];
										}
										// Any change of diameter empties the archive screw list so
										// it can be rebuilt for the new size.
										if (num != connettore.d)
										{
											connettore.Viti_archivio_List = new List<string>();
										}
										connettore.d = num;
									}
									// In "nodi" mode, any resulting diameter above 16 brings up
									// the seismic warning. The value is still applied.
									if (Glob_mode == "nodi" & num > 16)
									{
										string text3 = "ATTENZIONE!\n Nelle connessioni soggette ad azioni sismiche\n perni e bulloni di diametro d superiore a 16 mm\n ";
										text3 += " non devono essere utilizzati nei collegamenti legno-legno e legno-acciaio\n progettati secondo le NTC 2008 (D.M. 17/01/2018)";

										MessageBox.Show(text3, "D.M. 17/01/2018", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
									}

									// Without a pick list, the raw parsed value becomes the
									// diameter.
									if (PG1.Selected.Constraints.Count == 0)
										connettore.d = clFunctionsGen.func_converti_string_to_db(Value.ToString());

									// A non-zero outer washer diameter is kept at 2d or more. For
									// example, with d 12 an outer diameter of 20 becomes 24. The
									// inner diameter is then set to d + 0.5, which gives 12.5.
									if (connettore.rondella.dext > 0.0 && connettore.rondella.dext < 2.0 * connettore.d)
										connettore.rondella.dext = 2.0 * connettore.d;
									connettore.rondella.dint = connettore.d + 0.5;
									// With an automatic washer factor above 1, the outer diameter
									// is that factor times d and the height is ceil(0.3·d). For
									// example, factor 3 and d 12 give 36 and ceil(3.6) = 4.
									if (connettore.rondella.auto > 1)
									{
										connettore.rondella.dext = connettore.rondella.auto * connettore.d;
										connettore.rondella.H = Math.Ceiling(0.3 * connettore.d);
									}

									// Anchor and VG data depend on d, so they are refreshed only
									// after the diameter and washer have been settled.
									if (connettore.tipo == 6)
									{
										connettore.chiodo_Anker_imposta();
									}

									if (connettore.tipo == 2 && connettore.vite_tipo.StartsWith("VG"))
									{
										clFunctionsGen.vite_VGZS_imposta_dati(ref connettore, "", -1);
									}

									connettore.descrizione = connettore.designazione.Replace(Progetto.settings.dxf_symbol_fi, "d");
									if (force_refresh_PG1)
										func_update_treenode_connettore(ref connettore);
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex21)
								{
									MessageBox.Show("Impossibile aggiornare il diametro del connettore.\n\n" + ex21.Message);
								}
								if (force_refresh_PG1)
									compila_PG1_connettore(connettore.numero, NumActiveUnione);
								// Returns instead of breaking. Nothing after the switch can apply
								// to this key, so the effect is the same.
								return;
							case 24:
								try
								{
									// For type 6 the value is an index into the lengths from
									// chiodo_Anker_lunghezze(0.0). Other types take the parsed
									// number, and a changed length empties the archive screw list.
									if (connettore.tipo == 6)
									{
										double[] array3 = connettore.chiodo_Anker_lunghezze(0.0);
										num = array3[clFunctionsGen.func_converti_string_to_int(Value.ToString())];
										connettore.Lsec = num;
									}
									else
									{
										num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
										if (num != connettore.Lsec)
										{
											connettore.Viti_archivio_List = new List<string>();
										}
										connettore.Lsec = num;
									}
								}
								catch (Exception ex22)
								{
									MessageBox.Show("Impossibile aggiornare la lunghezza del connettore.\n\n" + ex22.Message);
								}
								// These steps run even when the conversion above failed. A bolt
								// type with BulloneDimAuto set stores -1 in place of the entry,
								// and the VG and anchor data are then applied again from the
								// resulting length.
								if (connettore.tipi[connettore.tipo] == "bullone" && BulloneDimAuto)
								{
									connettore.Lsec = -1.0;
								}
								if (connettore.tipo == 2 && connettore.vite_tipo.StartsWith("VG"))
								{
									clFunctionsGen.vite_VGZS_imposta_dati(ref connettore, "", -1);
								}
								if (connettore.tipo == 6)
								{
									connettore.chiodo_Anker_imposta();
								}
								break;
							case 25:
								try
								{
									connettore.dh = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex23)
								{
									MessageBox.Show("Impossibile aggiornare il dato.\n\n" + ex23.Message);
								}
								break;
							case 26:
								try
								{
									num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									// A negative plug length is ignored and leaves the old value.
									if (num >= 0.0)
									{
										connettore.spinotto_L_tappo = num;
									}
								}
								catch (Exception ex24)
								{
									MessageBox.Show("Impossibile aggiornare la lunghezza del tappo in legno.\n\n" + ex24.Message);
								}
								break;
							case 27:
								try
								{
									num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									// A negative penetration is ignored. Zero is accepted.
									if (num >= 0.0)
									{
										connettore.affondamento = num;
									}
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex25)
								{
									MessageBox.Show("Impossibile aggiornare l'affondamento del connettore.\n\n" + ex25.Message);
								}
								break;
							case 28:
								try
								{
									connettore.Lfilettatura = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex26)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + ex26.Message);
								}
								break;
							case 29:
								try
								{
									connettore.vite_caricata_assialmente = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex27)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex27.Message);
								}
								break;
							case 30:
								try
								{
									connettore.vite_head_roak = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex28)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex28.Message);
								}
								break;
							case 31:
								try
								{
									connettore.vite_fheadk = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex29)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex29.Message);
								}
								break;
							case 32:
								try
								{
									connettore.vite_L_filettata = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									// The threaded screw length is capped at L. For example, L 100
									// with input 120 stores 100.
									if (connettore.vite_L_filettata > connettore.L)
									{
										connettore.vite_L_filettata = connettore.L;
									}
								}
								catch (Exception ex30)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura vite del connettore.\n\n" + ex30.Message);
								}
								break;
							case 33:
								try
								{
									connettore.vite_L_gambo_liscio = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									// The smooth shank is capped at L − 6d. For example, L 100 and
									// d 8 allow at most 52. This check uses the L and d already
									// stored, so edit those first.
									if (connettore.vite_L_gambo_liscio > connettore.L - 6.0 * connettore.d)
									{
										connettore.vite_L_gambo_liscio = connettore.L - 6.0 * connettore.d;
									}
								}
								catch (Exception ex31)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura vite del connettore.\n\n" + ex31.Message);
								}
								break;
							case 34:
								try
								{
									// These three values are entered at 1/1000 of the stored
									// figure and scaled up, so 2.5 in the grid is stored as 2500.
									connettore.Vrk_espl = 1000.0 * clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex32)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + ex32.Message);
								}
								break;
							case 35:
								try
								{
									connettore.vite_Nrt0 = 1000.0 * clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex33)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + ex33.Message);
								}
								break;
							case 36:
								try
								{
									connettore.vite_Vrt0 = 1000.0 * clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex34)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + ex34.Message);
								}
								break;
							case 37:
								try
								{
									// Nrk_espl uses the same ×1000 scaling, so 1.2 is stored as
									// 1200. The entries that follow are stored exactly as
									// converted.
									connettore.Nrk_espl = 1000.0 * clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex35)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + ex35.Message);
								}
								break;
							case 38:
								try
								{
									connettore.Myk_espl = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex36)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + ex36.Message);
								}
								break;
							case 39:
								try
								{
									connettore.vite_d2 = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex37)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + ex37.Message);
								}
								break;
							case 40:
								try
								{
									connettore.vite_ds = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex38)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + ex38.Message);
								}
								break;
							case 41:
								try
								{
									connettore.fax_espl = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex39)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + ex39.Message);
								}
								break;
							case 42:
								try
								{
									num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									// Only a positive coefficient replaces the old one. Zero or
									// negative input leaves it unchanged with no message.
									if (num > 0.0)
										connettore.def_coeff_viti = num;
								}
								catch (Exception ex40)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + ex40.Message);
								}
								break;
							case 43:
								try
								{
									connettore.Ftensk = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex41)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + ex41.Message);
								}
								break;
							case 44:
								try
								{
									num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									// A negative value is ignored and zero is accepted. The value
									// is converted a second time for the assignment.
									if (num >= 0.0)
									{
										connettore.faxk = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									}
								}
								catch (Exception ex42)
								{
									MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + ex42.Message);
								}
								break;
							case 45:
								try
								{
									num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									// The spacings a1 and a2 accept only positive values. Zero or
									// negative input keeps the previous spacing.
									if (num > 0.0)
									{
										connettore.dist_a1 = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									}
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex43)
								{
									MessageBox.Show("Impossibile aggiornare la distanza a1\n\n" + ex43.Message);
								}
								break;
							case 46:
								try
								{
									num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (num > 0.0)
									{
										connettore.dist_a2 = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									}
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex44)
								{
									MessageBox.Show("Impossibile aggiornare la distanza a2\n\n" + ex44.Message);
								}
								break;
							case 47:
								try
								{
									// The a3 and a4 distances are stored as converted, with no
									// lower bound.
									connettore.dist_a3 = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex45)
								{
									MessageBox.Show("Impossibile aggiornare la distanza a3\n\n" + ex45.Message);
								}
								break;
							case 48:
								try
								{
									connettore.dist_a4 = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex46)
								{
									MessageBox.Show("Impossibile aggiornare la distanza a4\n\n" + ex46.Message);
								}
								break;
							case 49:
								try
								{
									num2 = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									// Moving from option 0 to option 1 needs the user's
									// confirmation. Declining returns with the option unchanged.
									// Other changes are applied without asking.
									if (connettore.dist_min_a3_opt == 0 && num2 == 1)
									{
										string text4 = "Attenzione! scegliendo l'opzione 'scarica' la distanza minima dall'estremità della trave verrà calcolata ";
										text4 += "considerando l'estremità scarica indipendentemente dalle sollecitazioni di verifica.\n\n";
										text4 += "Se sicuro di voler adottare questa opzione?";
										if (MessageBox.Show(text4, "warning distanza a4min", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
											return;
									}

									connettore.dist_min_a3_opt = num2;
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex47)
								{
									MessageBox.Show("Impossibile aggiornare la distanza a3 opt\n\n" + ex47.Message);
								}
								break;
							case 50:
								try
								{
									num2 = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									// Same confirmation rule as the a3 option. Only a change from
									// 0 to 1 asks first.
									if (connettore.dist_min_a4_opt == 0 && num2 == 1)
									{
										string text5 = "Attenzione! scegliendo l'opzione 'scarico' la distanza minima dal bordo della trave verrà calcolata ";
										text5 += "considerando il bordo scarico indipendentemente dalle sollecitazioni di verifica.\n\n";
										text5 += "Se sicuro di voler adottare questa opzione?";
										if (MessageBox.Show(text5, "warning distanza a4min", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
											return;
									}
									connettore.dist_min_a4_opt = num2;
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex48)
								{
									MessageBox.Show("Impossibile aggiornare la distanza a4 opt\n\n" + ex48.Message);
								}
								break;
							case 51:
								try
								{
									num2 = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									// Turning the minimum-distance check off from 0 to any
									// positive option asks first, and any answer but Yes keeps 0.
									if (connettore.dist_opt_ver == 0 && num2 > 0)
									{
										string text6 = "Attenzione! Con questa opzione non verrà effettuata nessuna verifica sulle distanze minime ";
										if (connettore.dist_opt_ver == 1)
										{
											text6 += " a1 e a2 (dist. connettorei e distanze file) ";
										}
										text6 += "dei connettori.\n\n";
										text6 += "Se sicuro di voler adottare questa opzione?";
										if (MessageBox.Show(text6, "warning verifiche distanze minime", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
											return;
									}
									connettore.dist_opt_ver = num2;
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex49)
								{
									MessageBox.Show("Impossibile aggiornare l'opzione di verifiche distanze minime connettori \n\n" + ex49.Message);
								}
								break;
							case 52:
								try
								{
									connettore.dist_across = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									// The distance is raised to at least 1.5d. For example, with d
									// 12 an input of 10 becomes 18.
									if (connettore.dist_across < 1.5 * connettore.d)
									{
										connettore.dist_across = 1.5 * connettore.d;
									}
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex50)
								{
									MessageBox.Show("Impossibile aggiornare la distanza a1\n\n" + ex50.Message);
								}
								break;
							case 53:
								try
								{
									connettore.dist_a3d_X = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex51)
								{
									MessageBox.Show("Impossibile aggiornare la distanza a1\n\n" + ex51.Message);
								}
								break;
							case 54:
								// The washer-presence flag repeats the reference lock before
								// storing.
								if ((connettore.riferimenti_conn.Length > 1) && (connettore.riferimento_conn > 0))
								{
									MessageBox.Show("Impossibile modificare i dati del connettore:\ngeometria e caratteristiche sono copiate dal connettore a cui fa riferimento.\n\nPer modificare i dati impostare il riferim. conn. su 'nessuno'");
									return;
								}
								try
								{
									connettore.rondella.esiste = clFunctionsGen.func_converti_string_to_int(Value.ToString());
								}
								catch (Exception ex52)
								{
									MessageBox.Show("Impossibile aggiornare i dati sulla rondella.\n\n" + ex52.Message);
								}
								if (force_refresh_PG1)
									compila_PG1_connettore(connettore.numero, NumActiveUnione);
								break;
							case 55:
								try
								{
									// The individual washer fields are stored as converted, with
									// no check against d. Only the diameter and the
									// automatic-factor entries re-derive them.
									connettore.rondella.dext = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex53)
								{
									MessageBox.Show("Impossibile aggiornare i dati sulla rondella.\n\n" + ex53.Message);
								}
								break;
							case 56:
								try
								{
									connettore.rondella.dint = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex54)
								{
									MessageBox.Show("Impossibile aggiornare i dati sulla rondella.\n\n" + ex54.Message);
								}
								break;
							case 57:
								try
								{
									connettore.rondella.H = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex55)
								{
									MessageBox.Show("Impossibile aggiornare i dati sulla rondella.\n\n" + ex55.Message);
								}
								break;
							case 58:
								try
								{
									connettore.rondella.gioco = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex56)
								{
									MessageBox.Show("Impossibile aggiornare i dati sulla rondella.\n\n" + ex56.Message);
								}
								break;
							case 59:
								try
								{
									connettore.rondella.auto = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									// A factor of 1 or less switches the automatic washer off by
									// storing 0. A larger factor sets the outer diameter to
									// factor·d and the inner one to d + clearance.
									if (connettore.rondella.auto <= 1)
									{
										connettore.rondella.auto = 0;
									}
									else
									{
										connettore.rondella.dext = connettore.rondella.auto * connettore.d;
										// If d plus the clearance would reach the outer diameter,
										// the clearance is dropped. For example, d 10, factor 2
										// and clearance 1 give outer 20 and inner 11.
										if (connettore.d + connettore.rondella.gioco >= connettore.rondella.dext)
										{
											connettore.rondella.gioco = 0.0;
										}
										connettore.rondella.dint = connettore.d + connettore.rondella.gioco;
									}
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
									// Returns on success instead of breaking. This has the same
									// effect, because no later step applies to this key.
									return;
								}
								catch (Exception ex57)
								{
									MessageBox.Show("Impossibile aggiornare i dati sulla rondella.\n\n" + ex57.Message);
								}
								break;
							case 60:
								try
								{
									// The parameter name comes from the second '-' segment of the
									// row Tag. Without that segment the user is told and nothing
									// changes.
									if (array.Length <= 1)
									{
										MessageBox.Show("Impossibile aggiornare il parametro del connettore");
										return;
									}
									else
									{
										string text7 = array[1];
										// Looks the parameter up by name in the connector's list.
										// An unknown name is ignored without a message, and the
										// value is stored as text.
										clParametro clParametro = func_Find_parametro(text7, ref connettore.Parametri);
										if (clParametro != null)
										{
											clParametro.value = Value.ToString();
										}
									}
								}
								catch (Exception ex58)
								{
									MessageBox.Show("Impossibile aggiornare il parametro del connettore.\n\n" + ex58.Message);
								}
								break;
							case 61:
								try
								{
									num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									// A negative centre distance is clamped to 0. Value is
									// replaced with "0" as well, because the stored number is
									// converted from Value again, not taken from num.
									if (num < 0.0)
									{
										Value = "0";
										num = 0.0;
									}
									connettore.foratura.dist_centrale_file = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex59)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex59.Message);
								}
								break;
							case 62:
								try
								{
									// The sign of the entry chooses the meaning. A negative value
									// is a fraction of d, so -0.1 with d 16 gives 1.6. A positive
									// value is an absolute clearance, and zero means no clearance.
									num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (num < 0.0)
									{
										connettore.foratura.gioco = -connettore.d * num;
									}
									if (num > 0.0)
									{
										connettore.foratura.gioco = num;
									}
									if (num == 0.0)
									{
										connettore.foratura.gioco = 0.0;
									}
									// For type 0, zero clearance marks the bolt as calibrated and
									// any other clearance clears the mark. This mirrors the
									// calibrated-bolt entry above.
									if (connettore.tipo == 0 && num == 0.0)
									{
										connettore.bullone_calibrato = 1;
									}
									if (connettore.tipo == 0 && num != 0.0)
									{
										connettore.bullone_calibrato = 0;
									}
								}
								catch (Exception ex60)
								{
									MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + ex60.Message);
								}
								break;
							case 63:
								try
								{
									num2 = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									// A row count must be positive, and zero or negative input is
									// ignored. For a type-2 WT screw with shank option 2, the
									// longitudinal row count also becomes the number of screw
									// pairs before the screw is recalculated.
									if (num2 > 0)
									{
										connettore.foratura.numero_file_long = clFunctionsGen.func_converti_string_to_int(Value.ToString());
										if (connettore.tipo == 2 && connettore.vite_gambo == 2 && connettore.viteWT != null)
										{
											connettore.viteWT.num_coppie = connettore.foratura.numero_file_long;
											connettore.viteWT.calcola_vite();
										}
									}
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex61)
								{
									MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + ex61.Message);
								}
								break;
							case 64:
								try
								{
									// The transverse row count follows the same positive-only
									// rule, with nothing else depending on it here.
									num2 = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									if (num2 > 0)
									{
										connettore.foratura.numero_file_trasv = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									}
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex62)
								{
									MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + ex62.Message);
								}
								break;
							case 65:
								try
								{
									connettore.foratura.sfalsamento_file = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex63)
								{
									MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + ex63.Message);
								}
								break;
							case 66:
								try
								{
									// The row offset is first capped at a1 and then stored only if
									// it is not negative. For example, with a1 80 an input of 100
									// stores 80, while -5 is ignored.
									num = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (num > connettore.dist_a1)
									{
										num = connettore.dist_a1;
									}
									if (num >= 0.0)
									{
										connettore.foratura.scost_fila = num;
									}
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex64)
								{
									MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + ex64.Message);
								}
								break;
							case 67:
								try
								{
									connettore.foratura.file_uguali = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex65)
								{
									MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + ex65.Message);
								}
								break;
							case 68:
								try
								{
									connettore.foratura.passo_long = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex66)
								{
									MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + ex66.Message);
								}
								break;
							case 69:
								try
								{
									connettore.foratura.passo_trasv = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex67)
								{
									MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + ex67.Message);
								}
								break;
							case 70:
								try
								{
									connettore.foratura.dist_lato_long = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex68)
								{
									MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + ex68.Message);
								}
								break;
							case 71:
								try
								{
									connettore.foratura.dist_lato_trasv = clFunctionsGen.func_converti_string_to_db(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex69)
								{
									MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + ex69.Message);
								}
								break;
							case 72:
								try
								{
									// A circular-drilling option above 1 with an empty ring table
									// builds default rings from the row counts, a1, a2 and the
									// hole diameter. This means the ring editor always starts with
									// data.
									connettore.foratura.foratura_circolare_opt = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									if (connettore.foratura.foratura_circolare_opt > 1 && connettore.foratura.Foratura_circolare.Data_fori.Count == 0)
									{
										connettore.foratura.Foratura_circolare.imposta_raggiere_default_da_file(1, connettore.foratura.numero_file_long, connettore.foratura.numero_file_trasv, connettore.dist_a1, connettore.dist_a2, connettore.foratura.d);
									}
									if (force_refresh_PG1)
									{
										// This refresh passes union index 0 instead of
										// NumActiveUnione, unlike the other entries.
										compila_PG1_connettore(connettore.numero, 0);
									}
								}
								catch (Exception ex70)
								{
									MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + ex70.Message);
								}
								break;
							case 73:
								try
								{
									num2 = clFunctionsGen.func_converti_string_to_int(Value.ToString());
									if (force_refresh_PG1)
										compila_PG1_connettore(connettore.numero, NumActiveUnione);
								}
								catch (Exception ex71)
								{
									MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + ex71.Message);
								}
								break;
							case 74:
								try
								{
									// Block names are stored exactly as typed, and the two scale
									// factors below are stored as converted numbers.
									connettore.libblk2D = Value.ToString();
								}
								catch (Exception ex72)
								{
									MessageBox.Show("Impossibile aggiornare il nome del blocco.\n\n" + ex72.Message);
								}
								break;
							case 75:
								try
								{
									connettore.libblk2D_top = Value.ToString();
								}
								catch (Exception ex73)
								{
									MessageBox.Show("Impossibile aggiornare il nome del blocco.\n\n" + ex73.Message);
								}
								break;
							case 76:
								try
								{
									connettore.libblk2D_scala_L = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex74)
								{
									MessageBox.Show("Impossibile aggiornare il nome del blocco.\n\n" + ex74.Message);
								}
								break;
							case 77:
								try
								{
									connettore.libblk2D_scala_d = clFunctionsGen.func_converti_string_to_db(Value.ToString());
								}
								catch (Exception ex75)
								{
									MessageBox.Show("Impossibile aggiornare il nome del blocco.\n\n" + ex75.Message);
								}
								break;
						}
					}
				}
				//--- FINE DATI CONNETTORE

				//PARAMETRI
				if (voce.StartsWith("param|"))
				{
					// Parameter keys have the form "param|name". The part after the first '|' is
					// looked up in the connector's parameter list.
					if (voce.Split(new char[] { '|' }).Length < 2)
					{
						return;
					}
					// voce is overwritten with the bare parameter name. Nothing after this point
					// reads the original key.
					voce = voce.Split(new char[] { '|' })[1];
					// An unknown parameter name is ignored without a message. A match receives the
					// value as text.
					clParametro clParametro2 = func_Find_parametro(voce, ref connettore.Parametri);
					if (clParametro2 != null)
					{
						clParametro2.value = Value.ToString();
					}
				}
			}
			catch (Exception ex76)
			{
				// Catches anything the branches do not handle themselves, such as a null Value or
				// a null drilling object. It shows the message and returns, leaving earlier
				// assignments from the same call in place.
				MessageBox.Show("Impossibile aggiornare i dati del connettore.\n" + ex76.Message);
			}
		}
	}
}
