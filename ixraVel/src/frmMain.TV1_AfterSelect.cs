/*
 * Dispatches a selection in the main tree view to the matching editor page, drawing or check for
 * the selected item. Each tree node's Tag is a text key split on '-' into a kind and up to two
 * numbers; some kinds also carry a '|' part or read numbers from the parent or grandparent tag.
 * The current modes Glob_mode and Glob_mode2 are read to pick a branch, and the shared selection
 * fields (UnioneGlob, NumActiveUnione, Capriata_glob, parete_PF_glob, asta_legno_glob) are updated
 * on the way. The first matching branch usually fills the property grid PG1 and then returns. Tags
 * that match no branch end in a general compila_PG1 call with the kind and both numbers, and any
 * exception that escapes is shown in one message box.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.DirectoryServices.ActiveDirectory;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq.Expressions;
using System.Collections.Generic;
//-------------------------------------------------------------------------------
namespace ixraVel
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Nodes without a Tag are ignored, so group or label nodes without a key do nothing when
		/// clicked.
		/// </summary>
		private void TV1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (e.Node.Tag == null) return;

			try
			{
				// The automatic verification step counter is reset from the project settings on
				// every selection, before any branch runs.
				VerAutoStepCount = Progetto.settings.VerAutoStep;

				// Keeps the tag of the previous selection, because PG1.Tag is overwritten further
				// down; the truss branch compares against it to decide whether the truss geometry
				// must be rebuilt.
				string _prev_tag = "";
				if (PG1.Tag != null)
				{
					_prev_tag = PG1.Tag.ToString();
				}

				if (pictureBox1.Visible == true) pictureBox1.Visible = false;
				if (this.tsbVD1Rotate.Visible == true) this.tsbVD1Rotate.Visible = false;

				frmWeb _HF;
				// The general parameters page opens in a separate web form for the current joint,
				// and only in joint mode.
				if (  (e.Node.Tag.ToString().StartsWith("info_gen_parametri"))   && (Glob_mode == "nodi")   )
				{
					_HF = new frmWeb();
					_HF.modo = "info_gen_parametri";
					_HF.Show();

					_HF.show_parametri_unione(this.UnioneGlob);
					return;
				}

				// In joint mode, once something has already been selected, the member reference
				// systems drawn in VD2 are removed before the new selection is drawn.
				if (Glob_mode == "nodi" && PG1.Tag != null)
				{
					clFunctionDisegna.delete_disegno_sistrif_travi_gen(ref VD2, 0);
				}

				if (e.Node.Tag.ToString().StartsWith("paramStampa") == true)
				{
					apri_frmStampe(Glob_mode);
					return;
				}
				// Verifies all timber members in one pass and then shows the results of each
				// member in VD2.
				if (e.Node.Tag == "Progetto.VerificaTutteAste")
				{
					asta_legno_glob = new clTrave();
					asta_legno_glob = null;
					verifica_aste_legno(ref aste_legno, ref asta_legno_glob, true,true, 0 ,0);

					foreach (clTrave asta_legno in aste_legno)
					{						
						visualizza_verifiche_asta_legno(asta_legno, true, ref VD2,"");
					}					
					return;
				}

				// In plain joint mode (no sub-mode), the parameter, beam, column, search and add
				// nodes all lead to the same full verification and display as the node above, then
				// stop.
				if (Glob_mode == "nodi" && Glob_mode2 == "")
				{
					if ((e.Node.Tag == "Progetto.ParCalcoloAste") || (e.Node.Tag == "traviU") || (e.Node.Tag == "pilastriU")
					|| (e.Node.Tag.ToString().StartsWith("searchastaU") == true ) || (e.Node.Tag.ToString().StartsWith("addastaU") == true))
					{
						asta_legno_glob = new clTrave();
						asta_legno_glob = null;
						verifica_aste_legno(ref aste_legno, ref asta_legno_glob, true, true, 0, 0);
						foreach (clTrave asta_legno in aste_legno)
						{
							visualizza_verifiche_asta_legno(asta_legno, true, ref VD2, "");
						}
						return;
					}
				}


				string[] info;
				toolStripMenuItem2.Text = e.Node.Tag.ToString();
				string nomebloccosel = e.Node.Name;
				string tagbloccosel = e.Node.Tag.ToString();
				// info and split_tag start as the same pieces of the selected tag; several
				// branches below replace info with the pieces of a parent tag, while split_tag
				// keeps the selected node's own pieces.
				info = tagbloccosel.Split('-');
				string[] split_tag = tagbloccosel.Split('-');
				string chiamamessaggio = "";
				// Regenerating a default archive only runs when the user answers Yes; No or Cancel
				// return at once, and nothing happens without a platform-frame structure. The
				// archive is cleared, refilled with defaults and the tree is rebuilt.
				if (tagbloccosel == "archivio_holdown|regendefault")
				{
					chiamamessaggio = "Vuoi rigenerare l'archivio di default?" + "\n\n";
					chiamamessaggio += "Verrà ricreato un nuovo archivio aggiornato (tutte le eventuali modifiche precedenti verranno perse)";
					var result = System.Windows.Forms.MessageBox.Show(chiamamessaggio, "archivio HOLDOWN",
					   System.Windows.Forms.MessageBoxButtons.YesNoCancel,
					   System.Windows.Forms.MessageBoxIcon.Question);
					if (result != DialogResult.Yes) return;

					if (struttura_platformframe == null) return;
					struttura_platformframe.Archivio_HoldDown.Clear();
					struttura_platformframe.archivio_HD_crea_default(struttura_platformframe.tipo);
					compila_TV("");
					return;
				}
				if (tagbloccosel == "archivio_angolari_scorrimento|regendefault")
				{
					chiamamessaggio = "Vuoi rigenerare l'archivio di default?" + "\n\n";
					chiamamessaggio += "Verrà ricreato un nuovo archivio aggiornato (tutte le eventuali modifiche precedenti verranno perse)";
					var result = System.Windows.Forms.MessageBox.Show(chiamamessaggio, "archivio ANGOLARI A SCORRIMENTO",
					   System.Windows.Forms.MessageBoxButtons.YesNoCancel,
					   System.Windows.Forms.MessageBoxIcon.Question);
					if (result != DialogResult.Yes) return;
					if (struttura_platformframe == null) return;
					struttura_platformframe.Archivio_Angolari_scorrimento.Clear();
					struttura_platformframe.archivio_angolari_scorrimento_crea_default(struttura_platformframe.tipo);
					compila_TV("");
					return;
				}
				if (tagbloccosel == "archivio_tirafondi|regendefault")
				{
					chiamamessaggio = "Vuoi rigenerare l'archivio di default?" + "\n\n";
					chiamamessaggio += "Verrà ricreato un nuovo archivio aggiornato (tutte le eventuali modifiche precedenti verranno perse)";
					var result = System.Windows.Forms.MessageBox.Show(chiamamessaggio, "archivio ANCORAGGI",
					   System.Windows.Forms.MessageBoxButtons.YesNoCancel,
					   System.Windows.Forms.MessageBoxIcon.Question);
					if (result != DialogResult.Yes) return;
					if (struttura_platformframe == null) return;
					struttura_platformframe.Archivio_tirafondi.Clear();
					struttura_platformframe.archivio_ancoraggi_crea_default();
					compila_TV("");
					return;
				}

				// Generic numeric parameters: the second and third pieces of the tag, each left at
				// 0 when missing or when the conversion call throws. For example "astaU-3-5" gives
				// parametro1 = 3 and parametro2 = 5.
				int parametro2 = 0;
				int parametro1 = 0;
				try
				{
					if (info.Length > 2) parametro2 = clFunctionsGen.func_converti_string_to_int(info[2]);
				}
				catch (Exception)
				{
				}
				try
				{
					if (info.Length > 1) parametro1 = clFunctionsGen.func_converti_string_to_int(info[1]);
				}
				catch (Exception)
				{
				}

				// The second piece is the joint number here. A new aluminium member is taken from
				// that joint, verified and shown; when the joint is not found the code falls
				// through to the later branches.
				if ((info[0] == "astaAlluminioAdd") && (info.Length > 1))
				{
					parametro1 = clFunctionsGen.func_converti_string_to_int(info[1]);
					clUnione _U_find = clFunctionsGen.find_unione("", parametro1, ref unioni);
					if (_U_find != null)
					{
						clAstaGen _asta = _U_find.verifica_alluminio_get_new_asta();
						if (_asta != null)
						{
							_asta.verifica();
							compila_TV("");
							compila_PG1_astaGen(_asta.numero);
						}
						return;
					}
				}
				// For this kind the pieces are in the other order: the third piece is the joint
				// and the second the member, so "astaGen-4-2" opens member 4 of joint 2.
				if ((info[0] == "astaGen") && (info.Length > 2) && (Glob_mode == "nodi"))
				{
					parametro1 = clFunctionsGen.func_converti_string_to_int(info[2]);
					clUnione _U_find = clFunctionsGen.find_unione("", parametro1, ref unioni);
					if (_U_find != null)
					{
						this.UnioneGlob = clFunctionsGen.find_unione("", parametro1, ref unioni);
						parametro2 = clFunctionsGen.func_converti_string_to_int(info[1]);
						this.tsbNoZoom2D_U.Checked = false;
						compila_PG1_astaGen(parametro2);
						this.tsbNoZoom2D_U.Checked = false;
						return;
					}
				}
				// Every paretePF selection ends in this branch. If a wall was already selected and
				// the same wall is picked again with an unchanged tag, only its page is refreshed;
				// otherwise the previous wall is redrawn plain before the new one is drawn.
				if (info[0] == "paretePF")
				{
					if (this.parete_PF_glob != null)
					{
						parametro2 = this.parete_PF_glob.numero;
						string _prev_parete_tag = this.parete_PF_glob.tag;
						// The global wall is replaced before the lookups, so the comparison below
						// relies on the saved number and tag, not on the old object.
						this.parete_PF_glob = new clParete_PlatformFrame();

						// The previous wall is looked up in the same order as the new one below.
						clParete_PlatformFrame _PARETE = clFunctionsGen.func_find_paretePF("", parametro2, ref Pareti_PF);
						if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
						{
							_PARETE = clFunctionsGen.func_find_paretePF("", parametro2, ref struttura_platformframe.Pareti);
						}
						if ((parametro1 == parametro2) && (_PARETE != null) && (_PARETE.tag == _prev_parete_tag))
						{
							this.parete_PF_glob = _PARETE;
							this.tsbNoZoom2D_PF.Checked = false;
							compila_PG1_paretePF("");
							return;
						}
						//sono cambiati i parametri...lo disegno "pulito"
						if (_PARETE != null)
						{
							disegna_parete_PF_3D(_PARETE, ref VD2, false, false);
						}

					}
					// The new wall is looked up by the tag's number, in the structure's walls when
					// in structure mode and otherwise in the standalone list. If it is not found,
					// nothing is drawn.
					this.parete_PF_glob = clFunctionsGen.func_find_paretePF("", parametro1, ref Pareti_PF);
					if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
                    {
						this.parete_PF_glob = clFunctionsGen.func_find_paretePF("", parametro1, ref struttura_platformframe.Pareti);

					}
					if (this.parete_PF_glob == null)
					{
						return;
					}
					//se non c'è disegno così com'è:
					verifica_geometria_parete_PF(this.parete_PF_glob, ref this.VD2, true);
					disegna_parete_PF_3D(this.parete_PF_glob, ref this.VD2, false, false);
					compila_PG1_paretePF("");
					return;
				}

				if (Glob_mode == "nodi")
				{
					if (split_tag[0].StartsWith("capriata") )
					{
						// The truss geometry is rebuilt when no truss was selected, when the
						// previous selection was not a truss node, when a verify node is picked or
						// when the truss number changes. These tests run before Capriata_glob is
						// replaced, so they compare against the old truss.
						bool sw_reload = false;
						if (this.Capriata_glob == null)
						{
							sw_reload = true;
						}
						if (!_prev_tag.StartsWith("capriata"))
						{
							sw_reload = true;
						}
						if (split_tag[0] == "capriata_verifica")
						{
							sw_reload = true;
						}
						if ((this.Capriata_glob != null) &&( this.Capriata_glob.numero != parametro1))
						{
							sw_reload = true;
						}

						this.Capriata_glob = clFunctionsGen.find_capriata("", parametro1, ref capriate);
						// The report print node prints and returns before any page is filled or
						// geometry rebuilt.
						if (split_tag[0] == "capriata_stamparelazione")
						{
							stampa_relazione_capriate(1);
							return;
						}
						compila_PG1_capriata(parametro1, split_tag[0]);
						// A truss number that is not found also forces the rebuild step.
						if (this.Capriata_glob == null)
						{
							sw_reload = true;
						}
						if (sw_reload)
						{
							verifica_geometria_capriata(ref this.Capriata_glob, 0, 0);
						}
						Compila_contextMenuStripTV(e.Node.Tag.ToString());
						return;
					}
					this.Capriata_glob = new clCapriata();
					this.Capriata_glob = null;

					// When VD1 still shows a truss, the current joint is dropped so that the
					// ancestor walk below looks it up again from the tree.
					if (VD1.Tag != null && VD1.Tag.ToString().StartsWith("capriata"))
					{
						this.UnioneGlob = new clUnione();
						this.UnioneGlob = null;
						this.tsbNoZoom2D_U.Checked = false;
					}
					//trovo il nodo dell'unione
					if (this.UnioneGlob == null && unioni.Count > 0)
					{
						TreeNode x = e.Node;
						// Walks up Level - 1 ancestors and never checks the root. For a node at
						// level 3 it checks the parents at levels 2 and 1. Each ancestor tagged
						// "unione-N" with N > 0 becomes the active joint, is drawn and is
						// expanded. Errors inside the step are ignored.
						for (int i = 0; i < e.Node.Level - 1; i++)
						{
							if (x.Parent.Tag != null && x.Parent.Tag.ToString().Contains("unione-"))
							{
								try
								{
									string[] _splitTag = x.Parent.Tag.ToString().Split('-');
									int _new_num_unione = clFunctionsGen.func_converti_string_to_int(_splitTag[1]);
									if (_new_num_unione > 0)
									{
										NumActiveUnione = _new_num_unione;
										this.UnioneGlob = this.func_Find_unione(NumActiveUnione, ref unioni);
										compila_msTV("unione", UnioneGlob.numero);
										imposta_global_mode("nodi");
										this.tsbNoZoom2D_U.Checked = false;
										disegna_unione(this.UnioneGlob);
										TV1.Tag = "nodi";
									}
								}
								catch
								{
								}
								x.Parent.ExpandAll();
							}
							x = x.Parent;
						}
					}

					// Selecting a joint member does not return, so the page and menu steps below
					// still run for it.
					if (info[0] == "astaU")
					{
						seleziona_asta_legno(parametro1, tagbloccosel, parametro2);
					}
					if (info[0] == "VerificaAsteLegno")
					{
						verifica_aste_legno(ref aste_legno, ref asta_legno_glob, true, true, 0, 0);
						return;
					}

					if (info[0] == "searchastaU")
					{
						// A new empty member tagged "search" is what the page uses as a search
						// form.
						asta_legno_glob = new clTrave();
						asta_legno_glob.tag = "search";
						compila_PG1_asta_legno(ref asta_legno_glob, 0);

						return;
					}


				}

				// PG1.Tag is only updated for selections that reach this point; branches that
				// returned earlier leave the previous tag, which is what _prev_tag reads on the
				// next selection.
				PG1.Tag = e.Node.Tag;

				if (info[0] == "addparetePF")
				{
					func_add_new_parete_PG("");
					return;
				}

				// The main menu and the tree's context menu are refreshed for the selected kind
				// and first number before the page-specific branches.
				compila_msTV(info[0], parametro1);
				Compila_contextMenuStripTV(e.Node.Tag.ToString());

				string _tag1 = info[0];
				// These copies keep the selected node's own kind and numbers, because parametro2
				// and info are overwritten from parent tags in some branches below.
				int _parametro1 = parametro1, _parametro2 = parametro2;

				if (_tag1 == "settings" && Glob_mode == "nodi")
				{
					compila_PG1(_tag1, 0, 0);
					return;
				}
				if (_tag1 == "parametri_sismici")
				{
					compila_PG1(_tag1, 0, 0);
					return;
				}
				if (_tag1 == "paramspettrali")
				{
					compila_PG1(_tag1, 0, 0);
					return;
				}
				//********************ARCHIVIO_COMPONENTI*******************************
				if (_tag1.StartsWith("archivio_angolare") == true)
				{
					try
					{
						compila_PG1_ArchivioAngolare(_tag1.Split('|')[1], "ANGOLARI");
					}
					catch
					{
					}
					return;
				}
				if (_tag1 == "archivio_angolari_scorrimento" && struttura_platformframe != null)
				{
					try
					{
						compila_PG1(_tag1, _parametro1, 0);
					}
					catch
					{
					}
					return;
				}
				if (_tag1 == "archivio_angolari_scorrimento_add_new" && struttura_platformframe != null)
				{
					struttura_archivio_angolari_taglio_add_new();
					return;
				}
				if (_tag1 == "archivio_piastre_taglio_add_new" && struttura_platformframe != null)
				{
					struttura_archivio_piastre_taglio_add_new();
					return;
				}
				if (_tag1.StartsWith("archivio_sezionilog") == true)
				{
					try
					{
						compila_PG1_ArchivioSezioniLog("", _parametro1, true);
					}
					catch
					{
					}
					return;
				}
				// the joints' archive items ("archivio_componenti_<tipo>|id"); the structure's group node "archivio_componenti-0" has no page
				if (_tag1.StartsWith("archivio_componenti_") == true)
				{
					try
					{
						// For example "archivio_componenti_staffealu|7" gives type "staffealu" and
						// id "7".
						string[] tag_arco = _tag1.Split('|');
						string _id_comp = tag_arco[1];
						string _tipo_comp = tag_arco[0].Replace("archivio_componenti_", "");
						compila_PG1_ArchivioComponente(_id_comp, _tipo_comp);
						if (_tipo_comp.ToLower() == "staffealu")
						{
							System.Xml.XmlNode xml_comp = clFunctionsGen.archivio_componenti_get_xml_componente(_tipo_comp, "id", _id_comp);
							System.Xml.XmlNode xml_comp_fori = clFunctionsGen.archivio_componenti_get_xml_componente(_tipo_comp, "id", "dati_fori");

							if (xml_comp != null)
							{
								clStaffaAlu _newStaffa = new clStaffaAlu();
								clBloccoPiastre _bp = new clBloccoPiastre();
								// The plate block is built from the archived component. If that
								// fails, a message is shown and the method returns before the tree
								// is expanded.
								bool elab = clFunctionsGen.StaffaAlu_imposta_bloccoPiastre_da_Archivio(ref VD1,	xml_comp, _bp);
								if (elab == false)
                                {
									MessageBox.Show("Impossibile impostare i dati della staffa");
									return;
								}
								_newStaffa = _bp.StaffaAlu;
								_newStaffa.imposta_piastre(ref VD1, _bp);

								clear_VD1();
								clear_VD2();
								if (_newStaffa != null)
								{
									disegna_staffaAlu_scheda(_newStaffa, _bp, ref VD1, true);

									// The block's matrix is reset and rotated a quarter turn about
									// X before it is drawn, shaded, in VD2; both viewers are then
									// zoomed to extents.
									_bp.MatrX.Init();
									_bp.MatrX.RotateX(PI / 2);
									disegna_bloccoPiastre(_bp, ref VD2, "");
									clFunctionDisegna.VD_imposta_vista(ref VD2, "VISW", "SHADEON", true);

									VD2.CommandAction.Zoom("E", 0, 0);
									VD1.CommandAction.Zoom("E", 0, 0);
								}
							}
						}
						if (_tipo_comp.ToLower() == "viti_wt")
						{
							System.Xml.XmlNode xml_vite = clFunctionsGen.archivio_componenti_get_xml_componente(_tipo_comp, "id", _id_comp);
							if (xml_vite != null)
							{
								clViteWT _newVite = new clViteWT();
								_newVite.xml_read_data(xml_vite);
								clear_VD1();
								if (_newVite != null)
								{
									disegna_viteWT_2D_scheda(ref _newVite, "", false, true, ref VD1);
									VD1.CommandAction.Zoom("E", 0, 0);
								}
							}
						}
					}
					catch
					{
					}
					// The whole tree is expanded after any component selection, even when drawing
					// failed and the error was ignored.
					TV1.ExpandAll();
					return;
				}
				if (_tag1.StartsWith("archivio_profili_tipo") == true)
				{
					string[] split_prof = _tag1.Split('|');
					string _id_comp = split_prof[1];
					// Type entries are passed to the profile page with a "tipo|" prefix; plain
					// profile entries pass the bare id.
					compila_PG1_ArchivioProfili("tipo" + "|" + _id_comp, "");
					return;
				}
				if (_tag1.StartsWith("archivio_profili|") == true)
				{
					string[] split_prof = _tag1.Split('|');
					string _id_comp = split_prof[1];
					compila_PG1_ArchivioProfili(_id_comp, "");
					return;
				}

				if ((_tag1 == "struttura_PF"))
				{
					// The page key joins "strutturaPF" with the raw second piece of the tag, so
					// this tag needs at least two pieces; otherwise the outer handler reports the
					// error.
					compila_PG1( "strutturaPF" + "|" + split_tag[1], _parametro1, 0);
					return;
				}

				if ((_tag1 == "fondazione") && (Glob_mode == "struttura_PF"))
				{
					compila_PG1("fondazione" + "|" + "0", 0, 0);
					return;
				}

				if (Glob_mode == "nodi")
				{
					if (_tag1 == "unione" )
					{
						imposta_global_mode("nodi");
						// Selecting the active joint again skips this block and falls through to
						// the later branches.
						if (NumActiveUnione != _parametro1 )
						{
							clUnione _newunione = func_Find_unione(_parametro1, ref unioni);
							if (_newunione != null)
							{
								
								//trovo i nodi
								var _app = "unione-" + NumActiveUnione.ToString();
								TreeNode[] found;
								TreeNode _n;
								// Tree nodes are found by Name, with children searched as well,
								// and are collapsed or expanded only when exactly one match
								// exists. The old joint is collapsed and the new one expanded.
								found = TV1.Nodes.Find(_app, true);
								if (found.Length == 1)
								{
									_n = found[0];
									_n.Collapse();
								}
								_app = "unione-" + _parametro1.ToString();
								found = TV1.Nodes.Find(_app, true);
								if (found.Length == 1)
								{
									_n = found[0];
									_n.ExpandAll();
								}
								NumActiveUnione = _parametro1;
								this.UnioneGlob = this.func_Find_unione(NumActiveUnione, ref unioni);
								compila_PG1_DG_unione(0, "");
								compila_msTV("unione", UnioneGlob.numero);

								tsbNoZoom2D_U.Checked = false;
								disegna_unione(_newunione);

								// When the verification panel shows a beam report, it is reloaded
								// for the newly selected joint.
								if (this.RTB_verifica.Tag.ToString().StartsWith("carsoltrave") == true)
								{
									show_report_WB(ref _newunione.xVerifiche, true, ref this.RTB_verifica);
								}
							}


							// Returns whether or not the joint number was found.
							return;
						}


					}
					else
					{
						TreeNode x = e.Node;
						// Unlike the walk above, this one checks all Level ancestors, up to the
						// root. The joint changes when none is active, when the ancestor's number
						// is positive and differs, or while in the timber-member sub-mode.
						for (int i = 0; i < e.Node.Level; i++)
						{

							if (x.Parent.Tag != null && x.Parent.Tag.ToString().Contains("unione-"))
							{
								try
								{
									string[] _splitTag = x.Parent.Tag.ToString().Split('-');
									int _new_num_unione = clFunctionsGen.func_converti_string_to_int(_splitTag[1]);
									int _change_unione = 0;
									if (UnioneGlob == null)
									{
										_change_unione = 1;
									}
									if (UnioneGlob != null)
									{
										if (_new_num_unione > 0 && _new_num_unione != UnioneGlob.numero)
										{
											_change_unione = 1;
										}
										if (this.Glob_mode2 == "aste_legno")
										{
											_change_unione = 1;
										}
									}
									if (_change_unione == 1)
									{
										imposta_global_mode("nodi");
										NumActiveUnione = _new_num_unione;
										this.UnioneGlob = this.func_Find_unione(NumActiveUnione, ref unioni);
										compila_msTV("unione", UnioneGlob.numero);
										this.tsbNoZoom2D_U.Checked = false;
										disegna_unione(this.UnioneGlob);
										if (this.RTB_verifica.Tag.ToString().StartsWith("carsoltrave") == true)
										{
											// The report is not reloaded here for a beam-report
											// node, since that node's own branch further down
											// fills the page.
											if (_tag1 != "carsoltrave")
											{
												show_report_WB(ref this.UnioneGlob.xVerifiche, true, ref this.RTB_verifica);
											}
										}
									}

								}
								catch
								{
								}
							}
							x = x.Parent;
						}
					}

				}
				if ((_tag1 == "paretePF") && (Glob_mode == "nodi") && (NumActiveUnione != _parametro1))
				{
					clParete_PlatformFrame _paretepf = func_Find_paretePF("", parametro1, ref Pareti_PF);
					if (_paretepf != null)
					{
						NumActiveUnione = _parametro1;

						this.parete_PF_glob = new clParete_PlatformFrame();
						this.parete_PF_glob = _paretepf;
						verifica_geometria_parete_PF(_paretepf, ref this.VD2, true);
						compila_PG1(_tag1, _paretepf.numero, 0);
					}
					return;
				}


				if (_tag1 == "trave_capriata")
				{
					// A truss beam lists the beam number second and the truss number third in its
					// own tag, for example "trave_capriata-5-2" for beam 5 of truss 2; the parent
					// must be a truss member group.
					string _app_capr = e.Node.Parent.Tag.ToString();
					info = _app_capr.Split('-');
					if (info[0] == "capriata_aste")
					{
						if (split_tag.Length > 2)
						{
							try
							{
								parametro2 = clFunctionsGen.func_converti_string_to_int(split_tag[2]);
								// The truss is looked up when none is selected or when a different
								// truss is current. If it still is not found, nothing is shown.
								if (this.Capriata_glob == null)
								{
									this.Capriata_glob = clFunctionsGen.find_capriata("", parametro2, ref capriate);
								}
								if (this.Capriata_glob == null)
								{
									return;
								}
								if (this.Capriata_glob.numero != parametro2)
								{
									this.Capriata_glob = clFunctionsGen.find_capriata("", parametro2, ref capriate);
								}
								if (this.Capriata_glob == null)
								{
									return;
								}
								clTrave _t = clFunctionsGen.func_Find_trave_legno("", parametro1, ref this.Capriata_glob.travi);
								compila_PG1_asta_legno(ref _t, 0);
								return;
							}
							catch (Exception ers)
							{

								MessageBox.Show(ers.Message);
							}
						}
					}
				}
				if (_tag1 == "trave")
				{
					// The joint number comes from the parent: the second piece of an "unione-N"
					// parent, or the third piece of a "trave" parent.
					string _app = e.Node.Parent.Tag.ToString();
					info = _app.Split('-');
					if (info[0] == "unione")
					{
						if (info.Length > 1)
						{
							try
							{
								parametro2 = clFunctionsGen.func_converti_string_to_int(info[1]);
								compila_PG1(_tag1, _parametro1, parametro2);
								// For this value the member is also made the current timber member
								// of the joint and the joint is redrawn.
								if (parametro2 == 9999)
								{
									if (UnioneGlob != null)
									{
										asta_legno_glob = new clTrave();
										asta_legno_glob = clFunctionsGen.func_Find_trave_legno("", _parametro1, ref UnioneGlob.travi);
										disegna_unione(UnioneGlob);
									}
								}
								return;
							}
							catch (Exception ers)
							{

								MessageBox.Show(ers.Message);
							}
						}
					}
					if (info[0] == "trave")
					{
						if (info.Length > 2)
						{
							try
							{
								parametro2 = clFunctionsGen.func_converti_string_to_int(info[2]);
								compila_PG1(_tag1, _parametro1, parametro2);
								if (parametro2 == 9999)
								{
									if (UnioneGlob != null)
									{
										asta_legno_glob = new clTrave();
										asta_legno_glob = clFunctionsGen.func_Find_trave_legno("", _parametro1, ref UnioneGlob.travi);
										disegna_unione(UnioneGlob);
									}
								}
								return;
							}
							catch (Exception ers)
							{

								MessageBox.Show(ers.Message);
							}
						}
					}
				}

				if (_tag1 == "carsoltrave" || _tag1 == "traveOptVis" || _tag1 == "traveRisVer")
				{
					// These nodes sit two levels under the joint, so the joint number is read from
					// the grandparent's tag.
					string _app = e.Node.Parent.Parent.Tag.ToString();
					info = _app.Split('-');
					if (info[0] == "unione")
					{
						if (info.Length > 1)
						{
							try
							{
								parametro2 = clFunctionsGen.func_converti_string_to_int(info[1]);
								compila_PG1(_tag1, _parametro1, parametro2);
								return;
							}
							catch (Exception ers)
							{

								MessageBox.Show(ers.Message);
							}
						}
					}
				}
				if (_tag1 == "astaCA")
				{
					string _app = e.Node.Parent.Tag.ToString();
					info = _app.Split('-');
					if (info[0] == "unione")
					{
						if (info.Length > 1)
						{
							parametro2 = clFunctionsGen.func_converti_string_to_int(info[1]);
						}
					}
					compila_PG1_astaCA(_parametro1);
					return;
				}
				if (_tag1 == "connettore")
				{
					string _app = e.Node.Parent.Tag.ToString();
					info = _app.Split('-');
					if (info[0] == "unione")
					{
						if (info.Length > 1)
						{
							parametro2 = clFunctionsGen.func_converti_string_to_int(info[1]);
						}
					}
					// The page gets the selected tag's third piece first and its second piece
					// second.
					compila_PG1("connettore", _parametro2, _parametro1);
					return;
				}

				if (_tag1 == "saldatura")
				{
					// Needs a three-piece tag. The page always uses the current weld, not a number
					// from the tag.
					if (split_tag[2] == "carichi")
					{
						compila_PG1_saldatura(SaldaturaGlob.numero, 0, "carichi");
					}
					else
						compila_PG1_saldatura(SaldaturaGlob.numero, 0, "saldatura");
					return;
				}
				if (_tag1 == "bloccopiastre")
				{

					compila_PG1_bloccopiastre(0, parametro1, parametro2);
					return;
				}
				if (_tag1 == "bloccoancoraggio")
				{
					string _app = e.Node.Parent.Tag.ToString();
					info = _app.Split('-');
					compila_PG1_bloccoancoraggio(-1, _parametro1, _parametro2);
					return;
				}
				if (_tag1 == "bloccopiastre_ancoraggio")
				{
					string _app = e.Node.Parent.Tag.ToString();
					info = _app.Split('-');
					compila_PG1_bloccoancoraggio(-1, _parametro1, _parametro2);
					return;
				}
				if (_tag1 == "carichiunione")
				{
					compila_PG1_carichiunione(_parametro1, _parametro2);
					return;
				}
				if (_tag1 == "carichitrave")
				{
					// Beam load pages use the active joint and the selected beam; the -1000
					// variant is the separate "F" load page.
					compila_PG1_carichiTrave(NumActiveUnione, 0, _parametro1);
					return;
				}
				if (_tag1 == "carichitraveF")
				{
					compila_PG1_carichiTrave(NumActiveUnione, -1000, _parametro1);
					return;
				}
				if (_tag1 == "traveDataFuoco")
				{
					if (UnioneGlob != null)
					{
						clTrave _t = clFunctionsGen.func_Find_trave_legno("", _parametro1, ref UnioneGlob.travi);
						// The fire page is opened only for beams with slab load input; values
						// below 1 show an information message instead.
						if (_t.carico_solaio_opt < 1)
						{
							chiamamessaggio = "La verifica di resistenza al fuoco della trave viene effettuata solo nel caso di input carichi da solaio";
							chiamamessaggio += "\n\n vedi 'dati verifica trave solaio'.\n";
							MessageBox.Show(chiamamessaggio, "verificeh resistenza al fuoco", MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
						clFunctionsGen.compila_PG1_trave_dati_fuoco(ref _t, ref PG1, ref this.UnioneGlob);
					}
					return;
				}

				if (_tag1 == "traveTabulatoP")
				{
					if (UnioneGlob == null) return;
					// Tables can be printed only when Auth_CP is 1 or Auth_extra_TA is not 0;
					// otherwise a warning with the support message is shown.
					if ( (Auth_CP != 1) && ( Auth_extra_TA == 0 ))
					{
						chiamamessaggio = "Attenzione! Stampe tabulati non disponibili:\n modulo EXTRA (include verifiche travi particolari) non attivo.\n\n";
						chiamamessaggio += clFunctionsGen.string_get_message_assistenza(1);
						MessageBox.Show(chiamamessaggio, "stampa tabulati", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					clTrave _t = clFunctionsGen.func_Find_trave_legno("", _parametro1, ref UnioneGlob.travi);
					if (_t.carico_solaio_opt < 1)
					{
						chiamamessaggio = "La verifica di resistenza al fuoco della trave viene effettuata solo nel caso di input carichi da solaio";
						chiamamessaggio += "\n\n vedi 'dati verifica trave solaio'.\n";
						MessageBox.Show(chiamamessaggio, "verifiche resistenza al fuoco", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					// The selected beam is verified on its own, as a one-element list, before its
					// slab verification table is printed.
					List<clTrave> _tt = new List<clTrave>();
					_tt.Add(_t);
					clFunctionDisegna.verifica_asta_particolare(ref _t, ref this.UnioneGlob, ref this.VD2, ref this.VD1,
						ref ArchivioMaterialeLegno, true, true, true, true, true, ref _tt);
					this.stampa_rtf_tab_verifica_trave_solaio(ref this.UnioneGlob, _parametro1, null);
					return;
				}

				if (_tag1 == "note_unione")
				{
					compila_PG1_DG_unione(0, _tag1);
					return;
				}
				if (_tag1 == "fuoco_unione")
				{
					compila_PG1_DG_unione(0, _tag1);
					return;
				}
				if (_tag1 == "dati_generali_unione")
				{
					compila_PG1_DG_unione(0, "");
					return;
				}

				if (_tag1 == "bloccoCAD")
				{
					try
					{
						// CAD blocks are opened by the node's Name, not its tag. On failure a
						// message is shown and the selection continues into the later branches.
						this.disegna_blocco(nomebloccosel);
						return;
					}
					catch (Exception errore)
					{
						MessageBox.Show("impossibile aprire il blocco " + nomebloccosel + " \n" + errore.Message);
					}
				}
				if (_tag1 == "filifissi" && Glob_mode == "struttura_PF")
				{
					compila_PG1(_tag1, 0, 0);
					disegna_struttura_platform_frame_2D(ref this.struttura_platformframe, ref VD1);
					// The plan drawn in VD1 is marked by its Tag as the grid-line plan.
					VD1.Tag = "pianta_filifissi";
					return;
				}
				if (_tag1 == "piani" && Glob_mode == "struttura_PF")
				{
					compila_PG1(_tag1, 0, 0);
					return;
				}
				if ((_tag1 == "piano") && Glob_mode == "struttura_PF")
				{
					compila_PG1_piano(_parametro1);
					// The drawings are redone only when the selected floor differs from the active
					// one. VD2 is redrawn for each view button that is checked, and VD1 is
					// cleared.
					if (_parametro1 != struttura_platformframe.piano_attivo)
					{
						struttura_platformframe.piano_attivo = _parametro1;
						if (this.tsb_strutturaPF_VD2_3D_1piano.Checked)
						{
							disegna_struttura_platform_frame(ref this.struttura_platformframe, ref VD2);
						}
						if (this.tsb_strutturaPF_VD2_2D.Checked)
						{
							disegna_struttura_platform_frame_2D(ref this.struttura_platformframe, ref VD2);
						}
						clear_VD1();

					}
					return;
				}
				if (_tag1 == "verifica_struttura" && Glob_mode == "struttura_PF")
				{
					verifica_struttura_PF();
					return;
				}
				if (_tag1 == "pilastri" && Glob_mode == "struttura_PF")
				{
					asta_legno_glob = new clTrave();
					asta_legno_glob.tag = "search_pilastro";// per Saldatura pilastri
					compila_PG1("pilastro", 0, 0);
					return;
				}
				if (_tag1 == "pareti" && Glob_mode == "struttura_PF")
				{
					compila_PG1(_tag1, 0, 0);
					return;
				}
				if (_tag1 == "scarpa")
				{
					compila_PG1(_tag1, parametro1, parametro2);
					return;
				}
				if (_tag1 == "parete_tipo" && Glob_mode == "struttura_PF")
				{
					var _PPr = clFunctionsGen.func_find_paretePF("", _parametro1, ref this.struttura_platformframe.archivio_pareti);
                    int _tipo_prev = 0;
					int _strati_prev = struttura_platformframe.archivio_pareti[0].XLam.strati.Count;
                    // The previous wall type counts only when the current global wall has an empty
                    // tag. Since the selected type gets the tag "std" just below, choosing another
                    // type right after leaves _tipo_prev at 0 and VD2 is not redrawn.
                    if (parete_PF_glob != null && parete_PF_glob.tag == "")
                    {
						_tipo_prev = parete_PF_glob.numero;
					}
					
					if (_PPr != null )
					{
						parete_PF_glob = new clParete_PlatformFrame();
						this.parete_PF_glob = _PPr;

						this.parete_PF_glob.tag = "std";
						verifica_geometria_parete_PF(_PPr, ref this.VD1, false);
						compila_PG1_paretePF("");
						disegna_parete_PF_2D( _PPr, ref VD1,true, true,false);
					}

					int _strati_current = struttura_platformframe.archivio_pareti[0].XLam.strati.Count;
					// VD2 is redrawn only when there was a previous type: the 2D structure when
					// that view is on, otherwise the structure wall that has the same number, in
					// 3D.
					if ( _tipo_prev > 0 )
					{
						if (this.tsb_strutturaPF_VD2_2D.Checked)
						{
							disegna_struttura_platform_frame_2D(ref this.struttura_platformframe, ref VD2);
						}
						else
						{
							_PPr = clFunctionsGen.func_find_paretePF("", _parametro1, ref this.struttura_platformframe.Pareti);
							if (_PPr != null)
							{
								disegna_parete_PF_3D(_PPr, ref VD2, false, false);
							}
						}
					}
					return;
				}
				if (_tag1 == "archivio_solai" && struttura_platformframe != null)
				{
					compila_PG1(_tag1, _parametro1, _parametro2);
					return;
				}
				if (_tag1 == "archivio_solai_add_new" && struttura_platformframe != null)
				{
					_tag1 = "archivio_solai";
					// A new floor slab is initialised, given the next free number, added to the
					// structure and then opened as a normal slab archive page.
					clSolaioLegno solaio_new = new clSolaioLegno();
					solaio_new.inizializza();
					solaio_new.numero = clFunctionsGen.get_num_new_solaio(ref struttura_platformframe.SolaiLegno);
					_parametro1 = solaio_new.numero;
					struttura_platformframe.SolaiLegno.Add(solaio_new);
					//********************non influenza per ora in modo minaccioso il solaio attivvo salvato******** 
					compila_PG1(_tag1, _parametro1, _parametro2);
					return;
				}
				if (_tag1 == "archivio_holdown" && Glob_mode == "struttura_PF")
				{
					compila_PG1(_tag1, _parametro1, _parametro2);
					return;
				}
				if (_tag1 == "angolare_scorrimento" && Glob_mode == "struttura_PF")
				{
					compila_PG1(_tag1, _parametro1, _parametro2);
					return;
				}
                if (_tag1 == "archivio_connettori_scorrimento" && Glob_mode == "struttura_PF")
                {
					compila_PG1(_tag1, _parametro1, _parametro2);
					return;
				}
				// Fallback for every other kind and for branches that fell through: the page is
				// filled with the selected kind and both numbers.
				compila_PG1(_tag1, _parametro1, _parametro2);
				
			}
			catch (Exception err)
			{
				// Any exception from the steps above ends here, so a failing selection shows one
				// message and leaves the state as far as it got.
				MessageBox.Show("Errore 45662 in fase di selezione elemento:\n" + err.Message
						, "seleziona elemento", MessageBoxButtons.OK, MessageBoxIcon.Stop);

			}




		}
		
	}
}
