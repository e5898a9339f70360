/*
 * Handles a left click in the VD2 view. It finds the entity under the cursor and splits its label
 * into an element type and indices. It then picks one branch from the selection state held in the
 * fields below (SelectingMode, Glob_mode, the PG1 tags and VD2.Tag). The branches show info for a
 * mesh element, pick a source wall and target walls for copying, build a new wall from two
 * fixed-line picks, select members in the node and truss views, or select a wall or member and
 * refill PG1 and redraw. The selected wall, member and truss are kept in shared fields across
 * clicks, so each click redraws the previous selection in normal style before marking the new one.
 * Any text gathered in msg is shown in LabelVD2 at the end.
 */
using System;
using System.Data.SqlClient;
using System.Runtime;
using System.Collections.Generic;
using XtremePropertyGrid;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO.Ports;

using System.Windows.Forms;
using System.Management;
using System.Linq;




namespace ixraVel
{
    public partial class frmMain : Form
    {
		/// <summary>
		/// Platform-frame model read and changed by every branch here: its Pareti, Pilastri, Travi
		/// and Fili lists are searched by number, and piano_attivo limits which column or floor a
		/// pick applies to.
		/// </summary>
		private	clStruttura_platform_frame struttura_platformframe= new clStruttura_platform_frame();

		/// <summary>
		/// Numbers of the walls picked as copy targets while SelectingMode starts with
		/// "select_List_pareti_copy". The single-pick mode skips the source wall and numbers
		/// already listed.
		/// </summary>
		public 	List<int> ListIndexSelectedElements= new List<int>();



		/// <summary>
		/// Current joint. Its numero is the last part of the tree node ids built in the default
		/// switch, and its bulloni list is searched for connector clicks.
		/// </summary>
		private clUnione 		UnioneGlob=new clUnione();
		/// <summary>
		/// Wall currently selected or being built. Its tag marks the state: "new" while fixed lines
		/// are being picked, "base_copy" for a copy source, "trave" when built with no archive
		/// entry, and "std", which keeps it from being redrawn as the previous wall.
		/// </summary>
		private clParete_PlatformFrame		parete_PF_glob = new clParete_PlatformFrame();
		/// <summary>
		/// Truss shown in the truss view. It is reloaded whenever the clicked label's indice2 names
		/// a different truss.
		/// </summary>
		private clCapriata   Capriata_glob = new clCapriata();				
		/// <summary>
		/// Working mode of the form. Here "struttura_PF" enables the wall branches and "nodi"
		/// enables the member, truss and joint selection.
		/// </summary>
		private String          Glob_mode= "";

		/// <summary>
		/// Property-grid entry for the wall page. Any value starting with "carichi|" is reset to
		/// "carichi" when another wall is picked, and vocePG_paretePF_2 is cleared with it.
		/// </summary>
		private String          vocePG_paretePF="carichi";
		private String          vocePG_paretePF_2 = "";

		/// <summary>
		/// Click sub-mode. It is checked before Glob_mode: "select_parete_orig_copy" picks the copy
		/// source, and the "select_List_pareti_copy…" values add or remove copy targets singly or
		/// by floor.
		/// </summary>
		private String SelectingMode = "";
		public static List<clCarico> carichi =new  List<clCarico>();

		/// <summary>
		/// Timber members searched when VD2.Tag is "aste_legno".
		/// </summary>
		public static List<clTrave> aste_legno = new List<clTrave>();
		/// <summary>
		/// Trusses, looked up by the indice2 of the clicked label.
		/// </summary>
		public static List<clCapriata> capriate = new List<clCapriata>();
		/// <summary>
		/// Member currently selected. Keeping it across clicks lets the handler find and redraw the
		/// previous member in normal style when another one is clicked.
		/// </summary>
		public static clTrave asta_legno_glob = new clTrave();
		/// <summary>
		/// Template member whose b, h and timber class are copied into a new wall that has
		/// num_archivio_std == -1.
		/// </summary>
		public static clTrave trave_tipo = new clTrave();

		/// <summary>
		/// Reads the clicked entity's label as type-index1-…-index2. For example "paretePF-12"
		/// gives sel_tipo "paretePF", indice1 12 and indice2 -1, while a four-part label fills
		/// indice2 from its fourth part.
		/// </summary>
		void VD2_Click(object sender, AxVDProLib5._DVdrawEvents_LeftMouseButtonDownEvent e )
		{
			string tipo_mousePointer="";
			// If reading the pointer throws, tipo_mousePointer stays empty and the click is
			// processed normally.
			try{
				tipo_mousePointer=this.VD2.MousePointer.ToString();
			}
			catch{}
			if(tipo_mousePointer=="-4")
			{
				// pointer dello zoom, non faccio niente...
				return;
			}
			VDProLib5.vdFigure sel;
			// CursorPos is cast to a double array and passed straight to the 3D hit test, which
			// yields null when nothing lies under the cursor.
			double [] 	 point= (double[])this.VD2.CursorPos;
			string nomeEle = "";			
			sel=this.VD2.ActiveDocument.Get3dEntityFromPOINT(point);
			// The picture box and the rotate button are hidden on every click, including clicks on
			// empty space.
			if(this.pictureBox1.Visible)
			{
				this.pictureBox1.Visible=false;
			}
			if(this.tsbVD1Rotate.Visible)
			{
				this.tsbVD1Rotate.Visible=false;
			}
			String msg="";
			if(sel!=null)
			{	
				// The whole dispatch sits in a try with an empty catch, so any exception ends the
				// click silently. The LabelVD2 display comes after this block, so a msg built
				// before the exception is still shown.
				try
                {
					nomeEle = sel.Label;
					// Replace removes every "_expl" in the label, not only the trailing one.
					if (nomeEle.EndsWith("_expl"))
					{
						nomeEle = nomeEle.Replace("_expl", "");
					}
					if (nomeEle == null)
					{
						return;
					}
					// An empty label cannot be split into a type, so the click is ignored.
					if (nomeEle == "")
					{
						return;
					}
					// Parts beyond index 3 are not read here. Part 2 is only tested further down,
					// for the value "asta".
					string[] splitter = nomeEle.Split('-');
					String sel_tipo = splitter[0];
					int indice1 = -1;
					int indice2 = -1;
					if (splitter.Length > 1)
					{
						indice1 = clFunctionsGen.func_converti_string_to_int(splitter[1]);
					}
					// indice2 needs at least four parts. A three-part label such as "trave-3-asta"
					// leaves it at -1.
					if (splitter.Length > 3)
					{
						indice2 = clFunctionsGen.func_converti_string_to_int(splitter[3]);
					}

					string cmpTag = "";
					string modoFilo = "";
					// cmpTag is the tag of the PG1 row currently selected, and the else branch
					// uses it to know which wall end ("filo_in" or "filo_fin") the click should
					// fill. cmpTagPG1 is the tag of the whole grid and identifies the new-wall
					// page.
					if (this.PG1.Selected != null)
					{
						if (this.PG1.Selected.Tag != null)
						{
							cmpTag = this.PG1.Selected.Tag.ToString();
						}
					}
					string cmpTagPG1 = "";
					if (this.PG1.Tag != null)
					{
						cmpTagPG1 = this.PG1.Tag.ToString();
					}


					// This test comes before the mode checks, so a mesh label shows its info box
					// in any mode. For "mesh-7|carico-neve|x" the text becomes "carico neve", then
					// "elemento mesh :  7", then "x".
					if (nomeEle.StartsWith("mesh") && nomeEle.Contains("|"))
					{
						// intestazione con le infobox
						splitter = nomeEle.Split('|');
						msg = splitter[1].Replace("-", " ") + "\n";
						msg = msg + "elemento mesh : " + splitter[0].Replace("-", " ").Replace("mesh", "");
						if (splitter.Length > 2)
						{
							msg = msg + "\n" + splitter[2];
						}
					}

					else if (SelectingMode == "select_parete_orig_copy")
					{
						// selezione per copia caratteristiche su altre pareti
						// 1. la prima parete
						if (sel_tipo != "paretePF" && sel_tipo.ToLower() != "parete_pf" && sel_tipo.ToLower() != "paretepf_expl")
						{
							// In copy mode only wall entities are accepted as the source.
							return;
						}
						if (parete_PF_glob != null)
						{
							// reimposta la parete selezionata in precedenza
							int         pareteSel = parete_PF_glob.numero;
							parete_PF_glob = new clParete_PlatformFrame();
							clParete_PlatformFrame paretesel = clFunctionsGen.func_find_paretePF("", pareteSel, ref struttura_platformframe.Pareti);
							if (paretesel != null)
							{
								paretesel.tag = "";
								this.disegna_parete_PF_3D(paretesel, ref this.VD2, false, false);
							}
						}
						parete_PF_glob = clFunctionsGen.func_find_paretePF("", indice1, ref struttura_platformframe.Pareti);
						if (parete_PF_glob == null)
						{
							return;
						}
						// The "base_copy" tag marks the source wall, which the later target picks
						// and floor deselection skip.
						parete_PF_glob.tag = "base_copy";

						// inizializzo il form di copia
						foreach (Form F in Application.OpenForms)
						{
							if (F.Name != "frmCopy")
							{
								continue;
							}
							foreach (Control ctlF in F.Controls)
							{
								if (ctlF.GetType() == typeof(Label) || ctlF.GetType() == typeof(GroupBox))
								{
									if (ctlF is Label)
									{
										Label mylabel = (Label)ctlF;
										if (mylabel.Name == "labelmsg")
										{
											mylabel.Text = "Seleziona a video le pareti su cui copiare le caratteristiche selezionate";
											break;
										}
									}
									if (ctlF is GroupBox)
									{
										foreach (Control ctlFgb in ctlF.Controls)
										{
											if (ctlFgb.GetType() == typeof(Label) && ctlFgb is Label)
											{
												Label mylabel = (Label)ctlFgb;
												if (mylabel.Name == "labelmsg")
												{
													mylabel.Tag = "1";
													mylabel.Text = "Seleziona a video le pareti su cui copiare le caratteristiche selezionate";
													break;
												}
											}
										}
									}
								}
							}
							// Second pass over the same form: it enables any button named
							// "labelmsg" as "COPIA" and checks the radio button tagged "select1".
							foreach (Control ctlF in F.Controls)
							{
								if (ctlF is Button)
								{
									Button mybut = (Button)ctlF;
									if (mybut.Name == "labelmsg")
									{
										mybut.Text = "COPIA";
										mybut.Enabled = true;
									}
								}
								if (ctlF is GroupBox)
								{
									foreach (Control ctlFgb in ctlF.Controls)
									{
										if (ctlFgb is Button)
										{
											Button mybut = (Button)ctlFgb;
											if (mybut.Name == "labelmsg")
											{
												mybut.Text = "COPIA";
												mybut.Enabled = true;
											}
										}
										if (ctlFgb is RadioButton)
										{
											RadioButton myrb = (RadioButton)ctlFgb;
											// A radio button with a null Tag throws here, and the
											// outer catch ends the click.
											if (myrb.Tag.ToString() == "select1")
											{
												myrb.Checked = true;
											}
										}
									}
								}
							}

							break;
						}
						// The source is highlighted in orange (255,128,50). Targets use
						// (50,80,120), so the two can be told apart.
						func_disegna_evidenzia_elemento(sel_tipo + "-" + indice1.ToString(), ref this.VD2, "(255,128,50)", false);
						this.SelectingMode = "select_List_pareti_copy";
						// This second assignment is the value that stays, so the next clicks are
						// handled by the single-target pick sub-mode.
						this.SelectingMode = "select_List_pareti_copy_select1";

						return;
					}
					else if (SelectingMode.StartsWith("select_List_pareti_copy"))
					{
						// selezione multipla per copia caratteristiche su altre pareti
						if (sel_tipo != "paretePF" && sel_tipo.ToLower() != "parete_pf" && sel_tipo.ToLower() != "paretepf_expl")
						{
							return;
						}
						clParete_PlatformFrame parsel = clFunctionsGen.func_find_paretePF("", indice1, ref struttura_platformframe.Pareti);
						if (parsel == null)
						{
							return;
						}
						// Adds the clicked wall as a target unless it is the source or already
						// listed. The wall is highlighted in either case.
						if (SelectingMode == "select_List_pareti_copy_select1" || (SelectingMode == "select_List_pareti_copy"))
						{
							if (indice1 != parete_PF_glob.numero)
							{
								bool trovata = false;
								foreach (int indice in ListIndexSelectedElements)
								{
									if (indice == indice1)
									{
										trovata = true;
									}
								}
								if (trovata == false)
								{
									ListIndexSelectedElements.Add(indice1);
								}

							}

							func_disegna_evidenzia_elemento("paretePF-" + indice1.ToString(), ref this.VD2, "(50,80,120)", false);
						}
						// Removes the clicked wall from the targets and redraws it normally. A
						// click on the source wall is ignored.
						if (SelectingMode == "select_List_pareti_copy_deselect1")
						{
							if (indice1 == parete_PF_glob.numero)
							{
								return;
							}
							if (indice1 != parete_PF_glob.numero)
							{
								ListIndexSelectedElements.Remove(indice1);
							}
							clParete_PlatformFrame parsel1 = clFunctionsGen.func_find_paretePF("", indice1, ref struttura_platformframe.Pareti);
							if (parsel1 == null)
							{
								return;
							}
							disegna_parete_PF_3D(parsel1, ref this.VD2, false, false);
						}
						// Adds every wall of the active floor, whichever wall was clicked. The
						// source wall and walls already in the list are not filtered out here.
						if (SelectingMode == "select_List_pareti_copy_select_piano")
						{
							// seleziono tutte le pareti del piano
							foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
							{
								if (par.piano != struttura_platformframe.piano_attivo)
								{
									continue;
								}
								ListIndexSelectedElements.Add(par.numero);
								func_disegna_evidenzia_elemento("paretePF-" + par.numero.ToString(), ref this.VD2, "(50,80,120)", false);
							}
						}
						// Unlike floor selection, this uses the floor of the clicked wall. It
						// removes and redraws only the walls of that floor that are in the list,
						// and skips the source.
						if (SelectingMode == "select_List_pareti_copy_deselect_piano")
						{
							// deseleziono pareti del piano
							clParete_PlatformFrame parsel1 = clFunctionsGen.func_find_paretePF("", indice1, ref struttura_platformframe.Pareti);
							if (parsel1 == null)
							{
								return;
							}
							int piano = parsel1.piano;
							foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
							{
								if (par.piano != piano || par.numero == parete_PF_glob.numero)
								{
									continue;
								}
								bool trovata = false;
								foreach (int indice in ListIndexSelectedElements)
								{
									if (indice == par.numero)
									{
										trovata = true;
										break;
									}
								}
								if (trovata)
								{
									ListIndexSelectedElements.Remove(par.numero);
									this.disegna_parete_PF_3D(par, ref this.VD2, false, false);
								}
							}
						}

						return;
					}
					else if (this.Glob_mode == "struttura_PF" && cmpTagPG1 == "paretePF-9999-geometria_parete" && parete_PF_glob != null && struttura_platformframe.piano_attivo != 0 )
					{
						//  7.5. primo tentativo di creazione nuova parete (da seconda selezione in avanti)
						if(this.parete_PF_glob.tag=="new" && this.parete_PF_glob.filo_in.numero * this.parete_PF_glob.filo_fin.numero == 0)
						{
							//  7.5.2. assegno fili fissi per geometria delle parete a partire da tasto + in finestra parete
							if (parete_PF_glob.filo_in.numero* parete_PF_glob.filo_fin.numero == 0)
							{
                                if (sel_tipo == "pilastro" || sel_tipo == "filofisso")
                                {
									// pianoriferimento holds the picked fixed-line number as text.
									// It is written into the PG1 rows "filo fin.", "filo in." and,
									// while the wall's piano is 0, "piano".
									string pianoriferimento = "0";
									if (sel_tipo == "pilastro")
									{
										// Columns are searched on the active floor only. The
										// column's fixed line is the one used as the wall end.
										clTrave pil = clFunctionsGen.func_Find_asta("", indice1, struttura_platformframe.piano_attivo, 0, 0, 1, ref struttura_platformframe.Pilastri);
										if (pil == null)
										{
											return;
										}
										pianoriferimento = pil.filo_in.numero.ToString();
										// The end-point test runs before the start-point test. The
										// first click therefore sets only filo_in, and the second
										// sets filo_fin. Swapped, the first click would fill
										// filo_in and then fall into the end test with the same
										// line and return before refreshing PG1.
										if (parete_PF_glob.filo_in.numero > 0 && parete_PF_glob.filo_fin.numero == 0)
										{
											// trovo filo fisso and assegno
											clFilo fil1 = clFunctionsGen.func_Find_filofisso("", pil.filo_in.numero, ref struttura_platformframe.Fili);
											if (fil1 == null)
											{
												return;
											}
											// laterale
											if (fil1.numero == parete_PF_glob.filo_in.numero)
											{
												// stesso filo, nuova parete sul bordo, non faccio niente
												return;
											}
											parete_PF_glob.filo_fin = fil1;
											PropertyGridItem PGdimx = PG1.FindItem("filo fin.");
											if (PGdimx != null)
											{
												PGdimx.Value = pianoriferimento;
											}
										}
										if (parete_PF_glob.filo_in.numero == 0)
										{
											// trovo filo fisso and assegno
											parete_PF_glob.filo_in = clFunctionsGen.func_Find_filofisso("", pil.filo_in.numero, ref struttura_platformframe.Fili);
											PropertyGridItem PGdimy = PG1.FindItem("filo in.");
											if (PGdimy != null)
											{
												PGdimy.Value = pianoriferimento;
											}
										}
										PropertyGridItem PGla = PG1.FindItem("piano");
										if (PGla != null)
										{
											if (parete_PF_glob.piano == 0)
											{
												PGla.Value = pianoriferimento;
											}
										}
										parete_PF_glob.piano = struttura_platformframe.piano_attivo;
										PG1.Refresh();
									}
									// Same two-step assignment as for a column, but the clicked
									// fixed line is used directly.
									if (sel_tipo == "filofisso")
									{
										// trovo filofisso e assegno
										clFilo ff = clFunctionsGen.func_Find_filofisso("", indice1, ref struttura_platformframe.Fili);
										if (ff == null)
										{
											return;
										}
										pianoriferimento = ff.numero.ToString();
										if (parete_PF_glob.filo_in.numero > 0 && parete_PF_glob.filo_fin.numero == 0)
										{
											// laterale
											if (ff.numero == parete_PF_glob.filo_in.numero)
											{
												// stesso filo, nuova parete sul bordo, non faccio niente
												return;
											}
											parete_PF_glob.filo_fin = ff;
											PropertyGridItem PGdimx = PG1.FindItem("filo fin.");
											if (PGdimx != null)
											{
												PGdimx.Value = pianoriferimento;
											}
										}
										if (parete_PF_glob.filo_in.numero == 0)
										{
											// trovo filo fisso and assegno
											parete_PF_glob.filo_in = ff;
											PropertyGridItem PGdimy = PG1.FindItem("filo in.");
											if (PGdimy != null)
											{
												PGdimy.Value = pianoriferimento;
											}
										}
										PropertyGridItem PGla = PG1.FindItem("piano");
										if (PGla != null)
										{
											if (parete_PF_glob.piano == 0)
											{
												PGla.Value = pianoriferimento;
											}
										}
										parete_PF_glob.piano = struttura_platformframe.piano_attivo;
										PG1.Refresh();
									}
									if (parete_PF_glob.filo_in.numero * parete_PF_glob.filo_fin.numero != 0 && parete_PF_glob.tag == "new")
									{
										// altra selezione per nuova parete, confermo aggiunta
										if (parete_PF_glob.filo_fin.numero == parete_PF_glob.filo_in.numero)
										{
											return;
										}
										if (parete_PF_glob.filo_fin.numero == 0 || parete_PF_glob.filo_in.numero == 0)
										{
											return;
										}
										// Clearing the "new" tag stops later clicks from treating
										// this wall as still being built, before it is added to
										// Pareti.
										parete_PF_glob.tag = "";
										struttura_platformframe.Pareti.Add(parete_PF_glob);
										// A wall with no archive entry is tagged "trave" and takes
										// its section and timber class from trave_tipo, when
										// trave_tipo is set.
										if (parete_PF_glob.num_archivio_std == -1)
										{
											// asta
											parete_PF_glob.tag = "trave";
											if (trave_tipo != null)
											{
												parete_PF_glob.trave.b = trave_tipo.b;
												parete_PF_glob.trave.h = trave_tipo.h;
												parete_PF_glob.trave.legno.classe = trave_tipo.legno.classe;
											}
										}
										// The geometry is checked before drawing, so the drawing,
										// PG1 and tree TV show the committed wall.
										verifica_geometria_parete_PF(parete_PF_glob, ref this.VD2, true);
										disegna_parete_PF_3D(parete_PF_glob, ref this.VD2, false, false);
										compila_PG1_paretePF("");
										compila_TV("");
									}

								}
							}
						}
						// Clicks on this page always end here, so the general selection below
						// never runs while a wall is being built.
						return;
					}
					else
					{
						// clic su elemento per inserimento in selezione filo fin o filo in
						if (cmpTag == "filo_fin" && Glob_mode == "struttura_PF" && parete_PF_glob != null)
						{
							modoFilo = "find_filo_fisso";
						}
						if (modoFilo == "find_filo_fisso")
						{
							// primo controllo:
							if (sel_tipo != "filofisso")
							{
								return;
							}
						}
						if (this.Glob_mode == "nodi")
						{
							if (this.VD2.Tag != null && this.VD2.Tag.ToString() == "aste_legno")
							{
								// ultimo elemento selezionato
								if (sel_tipo == "asta" || sel_tipo == "trave" || sel_tipo == "pilastro")
								{
									// The previous member is redrawn and its check results
									// refreshed only when a different member is clicked.
									bool cambio = false;
									if (asta_legno_glob == null)
									{
										cambio = true;
									}
									if (asta_legno_glob != null)
									{
										if (asta_legno_glob.numero != indice1)
										{
											cambio = true;
										}
									}
									if (cambio)
									{
										clTrave dis = null;
										if (asta_legno_glob != null)
										{
											dis = clFunctionsGen.func_Find_trave_legno("", asta_legno_glob.numero, ref aste_legno);
										}

										asta_legno_glob = clFunctionsGen.func_Find_trave_legno("", indice1, ref aste_legno);
										if (dis != null)
										{
											disegna_asta_3D(dis, ref this.VD2, false, false, false);
											visualizza_verifiche_asta_legno(dis, false, ref this.VD2, "");
										}
									}

									// If no tree node "astaU-<n>-0" is found for the member, it is
									// verified with a null list, drawn and loaded into PG1 here
									// instead.
									TreeNode ele = this.TV1_seleziona_nodo("astaU-" + indice1.ToString() + "-0");
									if (ele == null)
									{
										asta_legno_glob = clFunctionsGen.func_Find_trave_legno("", indice1, ref aste_legno);
										List<clTrave> lista = null; // forzo prima selezione
										verifica_aste_legno(ref lista, ref asta_legno_glob, true, false, 1, 0);
										disegna_asta_3D(asta_legno_glob, ref this.VD2, false, false, false);
										compila_PG1_asta_legno(ref asta_legno_glob, 0);
									}


									// The info box shows, for example, "asta 3", then "sez. <b> x
									// <h>" and the timber class of the selected member.
									msg = sel_tipo + " " + indice1.ToString();
									if (asta_legno_glob != null)
									{
										msg = msg + $"\n sez. {asta_legno_glob.b} x {asta_legno_glob.h}";
										msg = msg + "\n legno classe " + asta_legno_glob.legno.classe;
									}
								}
							}
							// selezioni di nodi in finestra capriata
							else if (this.VD2.Tag != null && this.VD2.Tag.ToString().StartsWith("capriata-"))
							{
								// indice2 from the label names the truss. Capriata_glob is
								// reloaded when it is null or holds a different truss, and the
								// click is ignored if no truss is found.
								if (Capriata_glob == null)
								{
									Capriata_glob = clFunctionsGen.find_capriata("", indice2, ref capriate);
								}
								if (Capriata_glob == null)
								{
									return;
								}
								if (this.Capriata_glob.numero != indice2)
								{
									Capriata_glob = clFunctionsGen.find_capriata("", indice2, ref capriate);
								}
								if (Capriata_glob == null)
								{
									return;
								}

								// selezioni di aste
								if (sel_tipo == "asta" || sel_tipo == "trave" || sel_tipo == "pilastro")
								{
									bool cambio = false;
									// If no member was selected before, cambio stays false and
									// only the new member is drawn.
									if (asta_legno_glob == null)
									{
										cambio = false;
									}
									if (asta_legno_glob != null)
									{
										if (asta_legno_glob.numero != indice1)
										{
											cambio = true;
										}
									}
									if (cambio)
									{
										clTrave dis = null;
										if (asta_legno_glob != null)
										{
											// Member lookups here search the truss's own travi
											// list, not aste_legno.
											dis = clFunctionsGen.func_Find_trave_legno("", asta_legno_glob.numero, ref Capriata_glob.travi);
										}

										asta_legno_glob = clFunctionsGen.func_Find_trave_legno("", indice1, ref Capriata_glob.travi);
										if (dis != null)
										{
											// precedente sqigliata solo se c'era
											clFunctionDisegna.disegna_trave(dis, ref this.VD2, false, false, true, struttura_platformframe.SolaiLegno);
										}
									}
									// The fourth argument to disegna_trave draws the current
									// member in bold, while the previous one was redrawn with
									// false.
									if (asta_legno_glob != null)
									{
										// selezione corrente bold
										clFunctionDisegna.disegna_trave(asta_legno_glob, ref this.VD2, false, true, true, struttura_platformframe.SolaiLegno);
									}
									this.VD2.Redraw();
									this.VD2.Refresh();
									//centro sull'elemento
									string idnodo = "trave_capriata-" + indice1.ToString() + "-" + indice2.ToString();
									TreeNode ele = this.TV1_seleziona_nodo(idnodo);
									if (ele != null)
									{
										asta_legno_glob = clFunctionsGen.func_Find_trave_legno("", indice1, ref Capriata_glob.travi);
									}

									// Truss clicks return here, so no info box is shown.
									return;
								}
							}
							else
							{
								switch (sel_tipo)
								{
									// In the joint view, the tree node id adds the current joint
									// number to the label, for example "connettore-3-1" for
									// connector 3 of joint 1.
									case "trave":
										{
											// centro sull'elemento
											string id1 = sel_tipo + "-" + indice1.ToString() + "-" + UnioneGlob.numero.ToString();
											this.TV1_seleziona_nodo(id1);
											msg = sel_tipo + " " + indice1.ToString();
											// The section text comes from the member already held
											// in asta_legno_glob, which this case does not reload.
											if (asta_legno_glob != null)
											{
												msg = msg + $"\n sez. {asta_legno_glob.b} x {asta_legno_glob.h}";
												msg = msg + "\n legno classe " + asta_legno_glob.legno.classe;
											}
										}
										break;
									case "astaCA":
										{
											// centro sull'elemento
											string id1 = sel_tipo + "-" + indice1.ToString() + "-" + UnioneGlob.numero.ToString();
											this.TV1_seleziona_nodo(id1);
										}
										break;
									case "connettore":
										{
											// centro sull'elemento
											string id1 = sel_tipo + "-" + indice1.ToString() + "-" + UnioneGlob.numero.ToString();
											this.TV1_seleziona_nodo(id1);
											msg = sel_tipo + " " + indice1.ToString();
											// The connector is looked up in the current joint's
											// bolts, and its full designation is added to the info
											// box when found.
											clConnettore bullone = clFunctionsGen.func_find_connettore("", indice1, ref UnioneGlob.bulloni);
											if (bullone != null)
											{
												msg = msg + "\n " + bullone.designazione_full;
											}
										}
										break;
									case "scarpa":
										{
											// centro sull'elemento
											string id1 = sel_tipo + "-" + indice1.ToString() + "-" + UnioneGlob.numero.ToString();
											this.TV1_seleziona_nodo(id1);
										}
										break;
									case "bloccopiastre":
										{
											// centro sull'elemento
											string id1 = sel_tipo + "-" + indice1.ToString() + "-" + UnioneGlob.numero.ToString();
											this.TV1_seleziona_nodo(id1);
										}
										break;
								}
							}
						}
						else if (indice1 > 0)
						{
							//  ricerco elementi
							if (modoFilo == "find_filo_fisso" && sel_tipo == "filofisso" && Glob_mode == "struttura_PF")
							{
								// elemento per filo fisso
								try
								{
									clFilo ff = clFunctionsGen.func_Find_filofisso("", indice1, ref struttura_platformframe.Fili);
									if (ff != null)
									{
										if (parete_PF_glob != null)
										{
											// The PG1 row tag decides which end of the wall takes
											// the clicked line. The geometry is then rebuilt from
											// the two lines, PG1 is refilled, VD1 shows the wall
											// in 2D, and VD2 redraws the whole structure in 2D or
											// 3D as the toolbar toggle says.
											if (cmpTag == "filo_fin")
											{
												this.parete_PF_glob.filo_fin = ff;
											}
											if (cmpTag == "filo_in")
											{
												this.parete_PF_glob.filo_in = ff;
											}
											parete_PF_glob.func_geometria_da_fili();
											compila_PG1_paretePF("");
											disegna_parete_PF_2D(parete_PF_glob, ref this.VD1, true, true, false);
											if (this.tsb_strutturaPF_VD2_2D.Checked)
											{
												this.disegna_struttura_platform_frame_2D(ref struttura_platformframe, ref this.VD2);
											}
											else
											{
												this.disegna_struttura_platform_frame(ref struttura_platformframe, ref this.VD2, false);
											}
											return;
										}
									}
								}
								catch { }
							}
							if (sel_tipo == "paretePF" || sel_tipo.ToLower() == "parete_pf")
							{
								if (this.Glob_mode == "struttura_PF")
								{
									// In the "pareti_solaio" sub-mode the wall is looked up but
									// the result is not kept.
									if (SelectingMode == "pareti_solaio")
									{
										func_Find_paretePF("", indice1, ref struttura_platformframe.Pareti);
									}
									if (modoFilo == "")
									{
										// primo controllo, se c'è un'asta in finestra ridisegno
										if (asta_legno_glob != null && asta_legno_glob.numero > 0)
										{
											int numdaaggiornare = asta_legno_glob.numero;
											int tipoasta = asta_legno_glob.tipo;
											asta_legno_glob = new clTrave();
											clTrave ast = null;
											if (sel_tipo == "pilastro")
											{
												asta_legno_glob = clFunctionsGen.func_Find_asta("", indice1, 0, 0, 0, -1, ref struttura_platformframe.Pilastri);
											}
											if (sel_tipo == "trave")
											{
												asta_legno_glob = clFunctionsGen.func_Find_asta("", indice1, 0, 0, 0, -1, ref struttura_platformframe.Travi);
											}
											if (tipoasta == 0)
											{
												// precedente pilastro
												ast = clFunctionsGen.func_Find_asta("", numdaaggiornare, 0, 0, 0, tipoasta, ref struttura_platformframe.Pilastri);
											}
											if (tipoasta == 1)
											{
												// precedente trave
												ast = clFunctionsGen.func_Find_asta("", numdaaggiornare, 0, 0, 0, tipoasta, ref struttura_platformframe.Travi);
											}
											if (ast.tipo == 0)
											{
												disegna_asta_3D(ast, ref this.VD2, false, false, true);
											}
										}
										// salve versioni + aggiornate, parete da ridisegnare sicuramente
										int indiceprec = 0;
										if (parete_PF_glob != null)
										{
											indiceprec = parete_PF_glob.numero;
											if (parete_PF_glob.tag == "std")
											{
												indiceprec = -1;
											}
										}
										parete_PF_glob = func_Find_paretePF("", indice1, ref struttura_platformframe.Pareti);
										if (parete_PF_glob == null)
	                                    {
											return;
										}
										if (parete_PF_glob != null)
										{
											// Selecting a wall makes its floor the active floor,
											// which later new-wall and floor picks use.
											struttura_platformframe.piano_attivo = parete_PF_glob.piano;
										}
										// Verification and PG1 filling each have their own try
										// with a message box, so a failure in one still lets the
										// other step and the redraw run.
										try
										{
											verifica_geometria_parete_PF(parete_PF_glob, ref this.VD2, true);
										}
										catch (Exception ex)
										{
											System.Windows.Forms.MessageBox.Show($"Errore in fase di verifica della parete {indice1}:" + "\n" + ex.Message, "verifica elemento", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
										}
										try
										{
											if (this.vocePG_paretePF.StartsWith("carichi|"))
											{
												this.vocePG_paretePF = "carichi";
												this.vocePG_paretePF_2 = "";
											}
											compila_PG1_paretePF("");
										}
										catch (Exception ex)
										{
											System.Windows.Forms.MessageBox.Show($"Errore in fase di disegno 2D della parete {indice1}:" + "\n" + ex.Message, "verifica elemento", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
										}
										clParete_PlatformFrame parprec = func_Find_paretePF("", indiceprec, ref struttura_platformframe.Pareti);
										// In 2D mode the whole structure is redrawn. In 3D only
										// the new and previous walls are redrawn, both with the
										// same flags.
										if (tsb_strutturaPF_VD2_2D.Checked)
										{
											this.disegna_struttura_platform_frame_2D(ref struttura_platformframe, ref this.VD2);
										}
										else
										{
											disegna_parete_PF_3D(parete_PF_glob, ref this.VD2, false, false);
											if (parprec != null)
											{
												disegna_parete_PF_3D(parprec, ref this.VD2, false, false);
											}
										}
									}
								}
							}
							else
							{
								if (sel_tipo == "pilastro" || sel_tipo == "trave")
								{
									// Member switch: the previous member, found by its tipo, is
									// redrawn in normal style and the new one with the last flag
									// true. A wall that was selected is then cleared and redrawn,
									// or the 2D view is redrawn.
									if (asta_legno_glob != null)
									{
										clTrave astnew = null;
										int indisel = asta_legno_glob.numero;
										int tipodaeli = asta_legno_glob.tipo;
										asta_legno_glob = new clTrave();
										if (sel_tipo == "pilastro")
										{
											asta_legno_glob = clFunctionsGen.func_Find_asta("", indice1, 0, 0, 0, -1, ref struttura_platformframe.Pilastri);
										}
										if (sel_tipo == "trave")
										{
											asta_legno_glob = clFunctionsGen.func_Find_asta("", indice1, 0, 0, 0, -1, ref struttura_platformframe.Travi);
										}
										if (tipodaeli == 0)
										{
											// precedente pilastro
											astnew = clFunctionsGen.func_Find_asta("", indisel, 0, 0, 0, tipodaeli, ref struttura_platformframe.Pilastri);
										}
										if (tipodaeli == 1)
										{
											// precedente trave
											astnew = clFunctionsGen.func_Find_asta("", indisel, 0, 0, 0, tipodaeli, ref struttura_platformframe.Travi);
										}
										disegna_asta_3D(astnew, ref this.VD2, false, false, false);
										disegna_asta_3D(asta_legno_glob, ref this.VD2, false, false, true);
										if (parete_PF_glob != null && parete_PF_glob.numero > 0)
										{
											int indiceprec = parete_PF_glob.numero;
											parete_PF_glob = new clParete_PlatformFrame();
											clParete_PlatformFrame parprec = clFunctionsGen.func_find_paretePF("", indiceprec, ref struttura_platformframe.Pareti);
											if (tsb_strutturaPF_VD2_2D.Checked)
											{
												this.disegna_struttura_platform_frame_2D(ref struttura_platformframe, ref this.VD2);
											}
											else
											{
												if (parprec != null)
												{
													disegna_parete_PF_3D(parprec, ref this.VD2, false, false);
												}
											}
										}
									}
								}
								// A label whose third part is "asta" also fills the beam table for
								// the current joint.
								if (splitter.Length > 2 && splitter[2] == "asta")
	                            {
									// disegno la trave/pilastro nella tabella del tabcontrol
									compila_PG1_trave(indice1, UnioneGlob.numero);
	                            }

								// Each element type fills PG1 with its own page, keyed by the
								// element number.
								switch (sel_tipo)
								{
									case "paretePF":
										break;
									case "filofisso":
										this.compila_PG1("filofisso", indice1, 0);
										break;
									case "pilastro":
										this.compila_PG1("pilastro", indice1, 0);
										break;
									case "trave":
										this.compila_PG1("trave", indice1, 0);
										break;
									case "astaCA":
										this.compila_PG1("astaCA", indice1, 0);
										break;
								}
							}
						}
					}


				}
				catch { }
			}
			// The info box is placed at the current Cursor.Position and stays visible until other
			// code hides it.
			if (msg != "")
			{
				LabelVD2.Text = msg;
				this.LabelVD2.Location = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
				this.LabelVD2.Visible = true;
			}
		}
		
		void VD1_MouseUpEvent(object sender, AxVDProLib5._DVdrawEvents_MouseUpEvent e)
		{
		}
	}
}
