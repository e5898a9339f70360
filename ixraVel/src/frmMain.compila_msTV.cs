/*
 * Rebuilds the context toolbars beside the tree view, msTV and msTVTop, for the kind of node given
 * in tipo. It first hides and clears every item and sub-item, then runs a chain of tests on tipo
 * (exact match, prefix or substring) that set text, icon, display style, tooltip and a command tag
 * on the buttons that should show. num, the index of the selected element, is appended to most
 * tags after "-" or "|". Many branches return at once; the others fall through, so later tests can
 * change the same buttons, and a fallback near the end fills the first three top buttons with
 * project-wide save commands when they would otherwise be empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Management;
using System.DirectoryServices;




namespace ixraVel
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// num defaults to 0, which several branches read as "no element selected" and use to offer
		/// only the add command. The tag strings set below are the only record of the chosen
		/// command that the items carry.
		/// </summary>
		private void compila_msTV(string tipo, int num = 0) {
			int i = 0;
			// These guards run before the reset, so with an empty kind, a null PG1 tag or
			// "bloccoCAD" the strips keep whatever they showed before.
			if (tipo == "") {return;}
			if (PG1.Tag == null) {return;}
			if (tipo == "bloccoCAD") { return;}
			//svuoto tutte le voci
			foreach (ToolStripMenuItem item in msTV.Items) {
				item.Visible = false;
				item.Enabled = true;
				item.Tag = "";
				item.ToolTipText = "";
				foreach (ToolStripItem sitem in item.DropDownItems) {
					sitem.Visible = false;
					sitem.Enabled = true;
					sitem.Tag = "";
					sitem.ToolTipText = "";
				}
			}
			// Copying item 1's colours onto item 0 undoes the red and white highlight the new-log
			// branch gives item 0. Nothing in this method recolours item 1, so its colours serve
			// as the default.
			msTVTop.Items[0].BackColor = msTVTop.Items[1].BackColor;
			msTVTop.Items[0].ForeColor = msTVTop.Items[1].ForeColor;
			
			//bottoni c
			foreach (ToolStripMenuItem item in msTVTop.Items) {
				item.Visible = false;
				item.Tag = "";
				item.ToolTipText = "";
				foreach (ToolStripItem sitem in item.DropDownItems) {
					sitem.Tag = "";
					sitem.Visible = false;
					sitem.ToolTipText = "";
				}
			}
			
			//verifico se devo aggiornare altre voci del menù
			if (tipo == "carsoltrave") {
				msTVTop1.Visible = true;
				msTVTop1.Text = "STAMPA RELAZIONE";
				msTVTop1.Tag = "stampa_rel_trave_solaio";
				msTVTop1.Image = imageListIco.Images[7];
				msTVTop2.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				return;
			}
			// "blocchiCAD" is a different kind from "bloccoCAD", which the guard at the top turns
			// away before the reset.
			if (tipo == "blocchiCAD") {
				msTVTop1.Visible = true;
				msTVTop1.Text = "CHIUDI";
				msTVTop1.Tag = "blocchiCAD_chiudi";
				msTVTop2.DisplayStyle = ToolStripItemDisplayStyle.Text;
				return;
			}
			
			// Both struttura_PF tests also require Glob_mode; in another mode these kinds fall
			// through the chain and may end in the fallback.
			if (tipo == "input_semplificato" && Glob_mode == "struttura_PF") {
				msTVTop1.Visible = true;
				msTVTop1.Text = "GENERA";
				msTVTop1.Tag = "genera_da_IS";
				msTVTop1.Image = imageListIco.Images[4];
				msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				return;			
			}
			if (tipo == "import_da_dxf" && Glob_mode == "struttura_PF") {
				msTVTop1.Visible = true;
				msTVTop1.Text = "IMPORTA DA DXF";
				msTVTop1.Tag = "import_da_dxf";
				msTVTop1.Image = imageListIco.Images[4];
				msTVTop1.ToolTipText = "Esegue la generazione della struttura da piante DXF";
				msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				
				msTVTop2.Visible = true;
				msTVTop2.Text = "?";
				msTVTop2.Tag = "import_da_dxf_help";
				msTVTop2.ToolTipText = "Guida all'import da piante DXF";
				msTVTop2.DisplayStyle = ToolStripItemDisplayStyle.Text;
				return;			
			}
			// If the project or its calculation parameters are missing, this returns after the
			// reset, leaving every button hidden.
			if (tipo == "parametri_sismici") {
				if (Progetto == null) {return;}
				if (Progetto.ParametriCalcolo == null) {return;}
				msTVTop1.Visible = true;
				msTVTop1.Text = "mappe INGV";
				msTVTop1.Tag = "mappeINGV";
				msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.Text;
				return;			
			}
			
			// Because tests use prefixes and substrings, the first returning branch that matches
			// wins, so the order of these tests decides the menu for a kind that fits several. For
			// example "piano|3" with num 2 stops here with the add tag "addpiano-2".
			if (tipo.StartsWith("piani") || tipo.StartsWith("piano") || tipo.Contains("|piani")) {
				msTVTop1.Visible = true;
				msTVTop1.Text = "aggiungi piano";
				msTVTop1.Tag = "addpiano-" + num.ToString();
				msTVTop1.Image = imageListIco.Images[3];

				msTVTop2.DisplayStyle = ToolStripItemDisplayStyle.Image;
				// Delete is offered only for num > 0. With num 0 only "add storey" appears. The
				// duplicate entry is filled but stays hidden: no drop-down handler takes its tag.
				if (num > 0) {
					msTVTop2.Visible = true;
					msTVTop2.Text = "elimina piano";
					msTVTop2.Tag = "deletepiano-" + num.ToString();
					msTVTop2.Image = imageListIco.Images[1];
					msTVTop2.DisplayStyle = ToolStripItemDisplayStyle.Image;
					msTVTop2.ToolTipText = "elimina piano " + num.ToString();
				
					msTVTop32.Text = "duplica ultimo piano";
					msTVTop32.Tag = "duplicalastpiano-" + num.ToString();
				}
				return;
			}
			// With num 0 nothing is shown. Otherwise the floor is looked up by num, and "verifica"
			// is disabled only when it is found with tipo 1; when struttura_platformframe is null,
			// sol stays null and the button stays enabled. With num 4 the tags are
			// "verifica_solaio-4", "archivio_solai-4" and "addsolaio-4".
			if (tipo.Contains("archivio_solai")) {
				if (num > 0) {
					clSolaioLegno sol = null;
					if (struttura_platformframe != null) {sol = clFunctionsGen.func_find_solaioLegno("", num, ref struttura_platformframe.SolaiLegno);}
					msTVTop2.Visible = true;
					msTVTop2.Text = "verifica";
					msTVTop2.Tag = "verifica_solaio-" + num.ToString();
					msTVTop2.Image = null;
					msTVTop2.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					msTVTop2.Enabled = true;
					if (sol != null && sol.tipo == 1) {
						msTVTop2.Enabled = false;
					}
					
					msTVTop1.Visible = true;
					msTVTop1.Text = "geometria";
					msTVTop1.Tag = "archivio_solai-" + num.ToString();
					msTVTop1.Image = null;
					msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					
					msTVTop3.Visible = true;
					msTVTop3.Text = "duplica";
					msTVTop3.Tag = "addsolaio-" + num.ToString();
					msTVTop3.Image = null;
					msTVTop3.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					
				}
				return;
			}
			// Shown for any num, including 0, so adding a wall is always offered in the wall
			// archive.
			if (tipo.Contains("archivio_pareti")) {
				msTVTop1.Visible = true;
				msTVTop1.Text = "aggiungi parete";
				msTVTop1.Tag = "addparete_archivio-" + num.ToString();
				msTVTop1.Image = imageListIco.Images[3];
				msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				return;
			}
			// Needs parete_PF_glob and at least four drop-down items under msTVTop1. The
			// "geometria" button gets a null tag; its commands live on the sub-items. Items 1 to 3
			// are shown only when the wall's tag is not "trave" and num_archivio_std is not -1.
			if (tipo.Contains("paretePF")) {
				if (parete_PF_glob == null) {return;}
				msTVTop1.Visible = true;
				msTVTop1.Text = "geometria";
				msTVTop1.Tag = null;
				msTVTop1.Image = null;
				msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				
				msTVTop1.DropDownItems[0].Visible = true;
				msTVTop1.DropDownItems[0].Text = "parete";
				msTVTop1.DropDownItems[0].Tag = "paretePF_geometria_parete-" + num.ToString();
				// For tipo 0 items 1 and 2 become panel and stud-and-beam geometry. For tipo 1
				// they are set by the block further down instead.
				if (parete_PF_glob.tipo == 0) {
					if (parete_PF_glob.tag != "trave" && parete_PF_glob.num_archivio_std != -1) {msTVTop1.DropDownItems[1].Visible = true;}
					msTVTop1.DropDownItems[1].Text = "pannello";
					msTVTop1.DropDownItems[1].Tag = "paretePF_geometria_pannello-" + num.ToString();
					if (parete_PF_glob.tag != "trave" && parete_PF_glob.num_archivio_std != -1) {msTVTop1.DropDownItems[2].Visible = true;}
					msTVTop1.DropDownItems[2].Text = "trave e montante";
					msTVTop1.DropDownItems[2].Tag = "paretePF_geometria_trave_montante-" + num.ToString();
				}
				if (parete_PF_glob.tipo == 1 && parete_PF_glob.tag == "std") {
					msTVTop1.DropDownItems[0].Text = "dati gen., log e maschiature";
					msTVTop1.DropDownItems[0].Tag = "paretePF_geometria_parete-" + num.ToString();
				}
				if (parete_PF_glob.tag != "trave" && parete_PF_glob.num_archivio_std != -1) {msTVTop1.DropDownItems[3].Visible = true;}
				msTVTop1.DropDownItems[3].Text = "aperture";
				msTVTop1.DropDownItems[3].Tag = "paretePF_geometria_aperture-" + num.ToString();
				// For tipo 1 this overrides items 1 and 2: both are hidden for "trave" walls or an
				// index of -1. Otherwise item 1 gets the "cordoli" tag, and only "std" walls also
				// show item 2 for calculation parameters; for any other tag item 2 stays hidden
				// from the reset.
				if (parete_PF_glob.tipo == 1) {
					if (parete_PF_glob.tag == "trave" || parete_PF_glob.num_archivio_std == -1) {
						msTVTop1.DropDownItems[1].Visible = false;
						msTVTop1.DropDownItems[2].Visible = false;
					} else {
						msTVTop1.DropDownItems[1].Tag = "paretePF_geometria_cordoli-" + num.ToString();
						if (parete_PF_glob.tag == "std") {
							msTVTop1.DropDownItems[1].Text = "cordolo solaio, trave radice, log sup.";
							msTVTop1.DropDownItems[2].Text = "param. calcolo e verifica";
							msTVTop1.DropDownItems[2].Tag = "paretePF_geometria_parcalc-" + num.ToString();
							msTVTop1.DropDownItems[2].Visible = true;
						} else {
							msTVTop1.DropDownItems[1].Text = "log. superiori";
						}
						
						msTVTop1.DropDownItems[1].Visible = true;
					}
				}
				
				// The loads button is shown for every wall, whatever its type or tag.
				msTVTop2.Visible = true;
				msTVTop2.Enabled = true;
				msTVTop2.Text = "carichi";
				msTVTop2.Tag = "paretePF_carichi-" + num.ToString();
				msTVTop2.Image = null;
				msTVTop2.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				
				//verifica solo se non è trave
				if (parete_PF_glob.tag != "trave"  && parete_PF_glob.num_archivio_std != -1) {
					msTVTop3.Visible = true;
					msTVTop3.Enabled = true;
				}
				msTVTop3.Text = "connessioni";
				msTVTop3.Tag = "paretePF_connessioni-" + num.ToString();
				msTVTop3.Image = null;
				msTVTop3.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
							
				// Each entry is a pair: [0] is the label, [1] the key put into the tag. With
				// entries present, the button's own tag is cleared so only sub-items carry
				// commands. Key "k" with num 7 gives "paretePF_connessioni;k-7".
				List<string[]> list = parete_PF_glob.ListVoci_menu("connessioni");
				
				if (list.Count > 0) {
					msTVTop3.Tag = "";
					ToolStripMenuItem tool2 = null;
					// Missing sub-items are appended until there are list.Count of them. Example:
					// 2 existing and 5 entries adds 3; with 6 existing nothing is added and the
					// extra item stays hidden from the reset. Added items persist across calls,
					// since the reset only hides them.
					i = msTVTop3.DropDownItems.Count;
					for (; i < list.Count; i++) {
						tool2 = new ToolStripMenuItem();
								msTVTop3.DropDownItems.Add(tool2);
					}
					for (i = 0; i < list.Count; i++) {
						msTVTop3.DropDownItems[i].Visible = true;
						msTVTop3.DropDownItems[i].Enabled = true;
						msTVTop3.DropDownItems[i].Text = list[i][0];
						msTVTop3.DropDownItems[i].Tag = "paretePF_connessioni;" + list[i][1] + "-" + num.ToString();
						
					}
				}
				
				
				// For non-"std" walls the explode button gets its tag, icon and tooltip but is set
				// hidden.
				if (parete_PF_glob.tag != "std") {
					msTVTop4.Visible = false;
					msTVTop4.Text = "esplodi";
					msTVTop4.Tag = "paretePF_esplodi-" + num.ToString();
					msTVTop4.Image = imageListIco.Images[15];
					msTVTop4.ToolTipText = "esplodi la parete in corrispondenza di fili o pareti interne";
					msTVTop4.DisplayStyle = ToolStripItemDisplayStyle.Image;
				}
				// A negative archive index hides the connections button, and in msTV1's drop-down
				// hides each entry whose lower-cased text contains neither "apertur" nor "geom".
				if (parete_PF_glob.num_archivio_std < 0) {
					msTVTop3.Visible = false;
					for (i = 0; i < msTV1.DropDownItems.Count; i++) {
						if (!msTV1.DropDownItems[i].Text.ToLower().Contains("apertur") && !msTV1.DropDownItems[i].Text.ToLower().Contains("geom")) {
							msTV1.DropDownItems[i].Visible = false;
						}						
					}
				}
				return;
			}
			// Only in struttura_PF mode; otherwise "pareti" continues down the chain.
			if (tipo == "pareti" && Glob_mode == "struttura_PF") {
				msTVTop1.Visible = true;
				msTVTop1.Enabled = true;
				msTVTop1.Text = "add parete";
				msTVTop1.Tag = "paretePF_add-" + num.ToString();
				msTVTop1.Image = imageListIco.Images[3];
				msTVTop1.ToolTipText = "aggiungi parete";
				msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.Image;
				return;
			}
			
			// The add tag always ends in "-0". With num > 0 the second button deletes that fixed
			// line; with num 0 it becomes a move of all fixed lines, tag "filifissi_trasla-0".
			if (tipo.Contains("filifissi") || tipo.Contains("filofisso")) {
				msTVTop1.Visible = true;
				msTVTop1.Visible = Enabled;
				msTVTop1.Text = "add filo fisso";
				msTVTop1.Tag = "filofisso_add-0";
				msTVTop1.Image = imageListIco.Images[3];
				msTVTop1.ToolTipText = "aggiungi filo fisso";
				msTV.ShowItemToolTips = true;
				msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.Image;
				
				if (num > 0) {
					msTVTop2.Visible = true;
					msTVTop2.Text = "delete filo fisso";
					msTVTop2.Tag = "filofisso_delete-" + num.ToString();
					msTVTop2.Image = imageListIco.Images[1];
					msTVTop2.ToolTipText = "elimina filo fisso";
					msTV.ShowItemToolTips = true;
					msTVTop2.DisplayStyle = ToolStripItemDisplayStyle.Image;
				} else {
					msTVTop2.Visible = true;
					msTVTop2.Text = "Trasla";
					msTVTop2.Tag = "filifissi_trasla-0";
					msTVTop2.ToolTipText = "trasla i fili fissi";
					msTV.ShowItemToolTips = true;
					msTVTop2.DisplayStyle = ToolStripItemDisplayStyle.Text;
				}
				return;
			}
			// Delete is offered from the selected timber member, only when asta_legno_glob is set
			// with tipo 1, whatever num is.
			if (tipo.Contains("pilastri") || tipo.Contains("pilastro")) {
				msTVTop1.Visible = true;
				msTVTop1.Text = "add pilastro";
				msTVTop1.Tag = "pilastro_add-0";
				msTVTop1.Image = imageListIco.Images[3];
				msTVTop1.ToolTipText = "aggiungi pilastro";
				msTV.ShowItemToolTips = true;
				msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.Image;
				
				if (asta_legno_glob != null && asta_legno_glob.tipo == 1) {
					msTVTop2.Visible = true;
					msTVTop2.Text = "delete pilastro";
					msTVTop2.Tag = "pilastro_delete-" + num.ToString();
					msTVTop2.Image = imageListIco.Images[1];
					msTVTop2.ToolTipText = "elimina pilastro";
					msTV.ShowItemToolTips = true;
					msTVTop2.DisplayStyle = ToolStripItemDisplayStyle.Image;
				}
				return;
			}
			// When num is 0 and the kind carries "|", num is read from the text after the first
			// "|": "archiviosezionelog|12" gives 12. These tags use "|" instead of "-".
			if (tipo == "archivio_sezionilog" || tipo.StartsWith("archiviosezionelog")) {
				if (tipo.Contains("|") && num == 0) {num = clFunctionsGen.func_converti_string_to_int(tipo.Split('|')[1]);}
				bool newlog = false;
				if (SezioneGlob != null && SezioneGlob.tag == "newlog") {newlog = true;}
				
				// A section whose tag is "newlog" gets only a red insert button; any other section
				// gets update and delete.
				if (newlog) {
					msTVTop.Items[0].Visible = true;
					msTVTop.Items[0].Text = "inserisci in archivio";
					msTVTop.Items[0].Tag = "insertlog_archivio|" + num.ToString(); 
					msTVTop.Items[0].BackColor = Color.Red;
					msTVTop.Items[0].ForeColor = Color.White;
				} else {
					msTVTop.Items[0].Visible = true;
					msTVTop.Items[0].Text = "aggiorna archivio";
					msTVTop.Items[0].Tag = "updatelog_archivio|" + num.ToString(); 
					msTVTop.Items[1].Visible = true;
					msTVTop.Items[1].Text = "elimina";
					msTVTop.Items[1].Tag = "eliminalog_archivio|" + num.ToString(); 
				}
				return;
			}
			// From here many branches do not return, so the fallback runs afterwards. With
			// msTVTop1 or msTVTop2 visible and msTVTop shown, it takes its else branch, which only
			// switches msTVTop1 to text and shows the two separate auto buttons.
			if (tipo == "mainunioni") {
				msTVTop1.Visible = true;
				msTVTop1.Text = "Archivio";
				msTVTop1.Tag = "archiviomateriali";
				
				msTVTop2.Visible = true;
				msTVTop2.Text = "Progetto";
				msTVTop2.Tag = "datiprogetto";
				
				msTVTop3.Visible = false;
			}
			// This sets only the msTV1 item, so the top buttons stay hidden and the fallback fills
			// them with the save commands.
			if (tipo == "progetto") {
				msTV1.Visible = true;
				msTV1.Text = "dati generali";
				msTV1.Tag = "progetto_datigen-0";
			}
			// These branches address msTVTop by index, so the strip needs at least two items, and
			// three when modeTest is on.
			if (tipo == "blocchi") {
				msTVTop.Items[0].Visible = true;
				msTVTop.Items[0].Text = "chiudi";
				msTVTop.Items[0].Tag = "chiudiblocchi";
				msTVTop.Items[1].Visible = true;
				msTVTop.Items[1].Text = "aggiorna";
				msTVTop.Items[1].Tag = "aggiornablocchi";
			}
			// This kind also starts with "archivio", so the test below replaces item 1's
			// "aggiorna" with "chiudi" and tag "chiudi_archivio_angolari".
			if (tipo == "archivio_angolari") {
				msTVTop.Items[0].Visible = true;
				msTVTop.Items[0].Text = "chiudi";
				msTVTop.Items[0].Tag = "chiudiarchivioangolari";
				msTVTop.Items[1].Visible = true;
				msTVTop.Items[1].Text = "aggiorna";
				msTVTop.Items[1].Tag = "aggiornaarchivioangolari";
				if (modeTest) {
					msTVTop.Items[2].Visible = true;
					msTVTop.Items[2].Text = "salva con nome";
					msTVTop.Items[2].Tag = "salvaarchivioangolarinome";
				}
			}
			// This prefix also passes the "archivio" test below, which overwrites item 1's tag.
			// For "archivioangolare|5" item 0 ends with "salva_archivioangolare|5" and item 1 with
			// "chiudi_archivioangolare|5".
			if (tipo.StartsWith("archivioangolare|")) {
				msTVTop.Items[0].Visible= true;
				msTVTop.Items[0].Text = "salva";
				msTVTop.Items[0].Tag = "salva_" + tipo;
				msTVTop.Items[1].Visible = true;
				msTVTop.Items[1].Text = "chiudi";
				msTVTop.Items[1].Tag = "chiudiarchivioangolari";
			}			
			if (tipo.StartsWith("archivio")) {
				msTVTop.Items[1].Visible = true;
				msTVTop.Items[1].Text = "chiudi";
				msTVTop.Items[1].Tag = "chiudi_" + tipo;
			}
			// Also matched by the "archivio" test above, so both restore and close show.
			if (tipo.StartsWith("archivio_profili|")) {
				msTVTop.Items[0].Visible= true;
				msTVTop.Items[0].Text = "ripristina";
				msTVTop.Items[0].Tag = "ripristina_" + tipo;
			}
			// These tags join num with "|": num 3 gives "addcaricoasta|3" and
			// "importcarichiastacsv|3".
			if (tipo.StartsWith("carichitrave")) {
				msTVTop.Items[1].Visible = true;
				msTVTop.Items[1].Text = "aggiungi comb. carico";
				msTVTop.Items[1].Image = imageListIco.Images[3];
				msTVTop.Items[1].Tag = "addcaricoasta|" + num;
				msTVTop.Items[1].DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				
				msTVTop.Items[2].Visible = true;
				msTVTop.Items[2].Text = "importa da .csv";
				msTVTop.Items[2].Image = imageListIco.Images[3];
				msTVTop.Items[2].Tag = "importcarichiastacsv|" + num;
				msTVTop.Items[2].DisplayStyle = ToolStripItemDisplayStyle.Text;
				msTVTop.Items[2].ToolTipText = "importa carichi da file csv";
			}
			// The full kind string is embedded in both tags, so the handler gets back exactly
			// which component view was open.
			if (tipo.StartsWith("archivio_componenti_") || tipo == "new_componente" || tipo.StartsWith("archiviocomponente")) {
				msTVTop.Items[0].Visible= true;
				msTVTop.Items[0].Text = "salva";
				msTVTop.Items[0].Tag = "salva_" + tipo;
				msTVTop.Items[1].Visible = true;
				msTVTop.Items[1].Text = "chiudi";
				msTVTop.Items[1].Tag = "chiudi_" + tipo;
				return;
			}
			// The print button is filled but set hidden; delete and duplicate sit on msTVTop31 and
			// msTVTop32, with tags such as "deleteunione-5" for num 5.
			if (tipo == "unione") {
				msTVTop1.Visible = false;
				msTVTop1.Text = "stampa relazione";
				msTVTop1.Tag = "printr4elunione-" + num.ToString();
				msTVTop1.Image = imageListIco.Images[7];
				msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				
				msTVTop3.Visible = true;
				msTVTop31.Visible = true;
				msTVTop31.Text = "elimina unione";
				msTVTop31.Tag = "deleteunione-" + num.ToString();
				msTVTop31.Image = imageListIco.Images[1];
				msTVTop31.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				msTVTop32.Visible = true;
				msTVTop32.Text = "duplica unione";
				msTVTop32.Tag = "duplicaunione-" + num.ToString();
				msTVTop32.Image = imageListIco.Images[6];
				return;
			}
			// Same layout as for a joint, but the visibility of msTVTop31 and msTVTop32 is not set
			// in this branch.
			if (tipo == "capriata") {
				msTVTop1.Visible = false;
				msTVTop1.Text = "stampa relazione";
				msTVTop1.Tag = "printr4elunione-" + num.ToString();
				msTVTop1.Image = imageListIco.Images[7];
				msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				
				msTVTop3.Visible = true;
				msTVTop31.Text = "elimina capriata";
				msTVTop31.Tag = "deletecapriata-" + num.ToString();
				msTVTop31.Image = imageListIco.Images[1];
				msTVTop31.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				msTVTop32.Text = "duplica capriata";
				msTVTop32.Tag = "duplicacapriata-" + num.ToString();
				msTVTop32.Image = imageListIco.Images[6];
				return;
			}
			// num 1000 only relabels msTV1 as "conferma" and keeps the same tag. No return, so the
			// fallback runs next.
			if (tipo == "matlegno" || tipo == "archiviolegno") {
				msTVTop1.Visible = true;
				msTVTop1.Text = "Inserisci nuovo";
				msTVTop1.Tag = "matlegno-0";
				msTVTop2.Visible = true;
				msTVTop2.Text = "Salva archivio";
				msTVTop2.Tag = "Salva archivio legno-0";
				msTVTop3.Visible = true;
				msTVTop3.Text = "Chiudi";
				msTVTop3.Tag = "chiudi_archiviolegno-0";
				msTVTop3.DisplayStyle = ToolStripItemDisplayStyle.Text;
				
				msTV1.Visible = true;
				msTV1.Text = "inserisci nuovo";
				msTV1.Tag = "matlegno-0";
				
				if (num == 1000) {
					msTV1.Visible = true;
					msTV1.Text = "conferma";
					msTV1.Tag = "matlegno-0";
				}
			}
			// The menu is built only when the selected tree node's tag starts with "astaU"; these
			// tags carry no num.
			if (tipo == "asta") {
				if (TV1.SelectedNode == null) { return; }
				if (TV1.SelectedNode.Tag == null) { return; }
				if (! (TV1.SelectedNode.Tag.ToString().StartsWith("astaU")  )) {return;}
				
				msTVTop1.Visible = true;
				msTVTop1.Enabled = true;
				msTVTop1.Text = "geometria";
				msTVTop1.Tag = "geometria_astaU";
				
								
				msTVTop2.Visible = true;
				msTVTop2.Enabled = true;
				msTVTop2.Text = "carichi";
				msTVTop2.Tag = "carichi_astaU";

			}
			// Only in "nodi" mode and only for a selected node whose tag starts with "astaGen".
			if (tipo == "astaGen" && Glob_mode == "nodi") {
				if (TV1.SelectedNode == null) { return; }
				if (TV1.SelectedNode.Tag == null) { return; }
				if (! (TV1.SelectedNode.Tag.ToString().StartsWith("astaGen"))) {return;}
				
				msTVTop1.Visible = true;
				msTVTop1.Enabled = true;
				msTVTop1.Text = "geometria";
				msTVTop1.Tag = "geometria_astaGen-" + num.ToString();
				
								
				msTVTop2.Visible = true;
				msTVTop2.Enabled = true;
				msTVTop2.Text = "carichi";
				msTVTop2.Tag = "carichi_astaGen-" + num.ToString();
			}
			// Requires a selected node whose tag starts with "trave"; rotate and on/off both carry
			// num.
			if (tipo == "trave") {
				if (TV1.SelectedNode == null) { return; }
				if (TV1.SelectedNode.Tag == null) { return; }
				if (! (TV1.SelectedNode.Tag.ToString().StartsWith("trave")  )) {return;}
				msTVTop1.Visible = true;
				msTVTop1.Text = "Ruota 90°";
				msTVTop1.Tag = "rotate_trave_90-" + num.ToString();
				msTVTop1.ToolTipText = "ruota l'asta di 90° a destra";
				msTVTop1.Image = imageListIco.Images[8];
				
				msTVTop2.Visible = true;
				msTVTop2.Text = "ON/OFF";
				msTVTop2.Tag = "trave_onoff-" + num.ToString();
				msTVTop2.ToolTipText = "visualizzazione asta 3D ON/OFF";

			}
			if (tipo == "saldatura") {
				msTVTop1.Visible = true;
				msTVTop1.Text = "stampa verifica";
				msTVTop1.Tag = "stampa_verifica_saldatura";
				return;
			}
				// Reached by every kind without an earlier return. If the top strip is hidden, or
				// neither of its first two buttons is visible, the strip is shown and its buttons
				// become the auto-save toggle, auto-verify toggle and save, replacing tsbSaveAuto
				// and tsbVerAuto. Otherwise those two separate buttons are shown.
				// Progetto.settings is read without a check.
				if (! msTVTop.Visible ||  (! msTVTop1.Visible && !msTVTop2.Visible)) {
					msTVTop.Visible = true;
					
					tsbSaveAuto.Visible = false;
					tsbVerAuto.Visible = false;

					msTVTop1.Visible = true;
					msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					
						// A toggle's tag names the action a click takes, which is the opposite of
						// the current state: with SaveAuto on the tag is "save_auto_off".
						if (Progetto.settings.SaveAuto) {
							msTVTop1.Text = "Salva Auto ON";
							msTVTop1.Tag = "save_auto_off";
							msTVTop1.Image = imageListIco.Images[11];
							msTVTop1.ToolTipText = "Salvataggio automatico del progetto attivo : DISATTIVA";
						} else {
							msTVTop1.Text = "Salva Auto OFF";
							msTVTop1.Tag = "save_auto_on";
							msTVTop1.Image = imageListIco.Images[12];
							msTVTop1.ToolTipText = "Salvataggio automatico del progetto non attivo : ATTIVA";
						}
						msTVTop2.Visible = true;
						if (Progetto.settings.VerAuto) {
							msTVTop2.Text = "Ver.Auto ON";
							msTVTop2.Tag = "ver_auto_off";
							msTVTop2.ToolTipText = "Verifica automatica dati ATTIVA : disattiva";
						} else {
							msTVTop2.Text = "Ver.Auto OFF";
							msTVTop2.Tag = "ver_auto_on";
							msTVTop2.ToolTipText = "Verifica automatica dati NON ATTIVA : attiva";
						}
					msTVTop3.Visible = true;
					msTVTop3.DisplayStyle = ToolStripItemDisplayStyle.Image;
					msTVTop3.Text = "Salva";
					msTVTop3.Tag = "save_prj";
					msTVTop3.Image = imageListIco.Images[11];
					msTVTop3.ToolTipText = "Salva progetto";
				} else {
					msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.Text;
					tsbSaveAuto.Visible = true;
					tsbVerAuto.Visible = true;
				}
			// The "capriata_" branches come after the fallback, so they overwrite whatever it put
			// on the top buttons. ImageIndex refers to the owning strip's ImageList, not to
			// imageListIco.
			if (tipo == "capriata_unioni"  && Capriata_glob != null) {
				msTVTop1.Visible = true;
				msTVTop1.Text = "GENERA UNIONI";
				msTVTop1.Tag = "capriata_genera_unioni";
				msTVTop1.ImageIndex = 1;
				msTVTop1.ToolTipText = "Genera o rigenera le connessioni per la capriata";
				
				msTVTop2.Visible = true;
				msTVTop2.Text = "Verifica UNIONI";
				msTVTop2.Tag = "capriata_verifica_unioni";
				msTVTop2.ToolTipText = "Verifica tutte le unioni della capriata";
				
				msTVTop3.Visible = false;
			}
			
			// This also matches "capriata_condizioni_carico" and "capriata_combinazioni_calcolo";
			// the two tests below then overwrite these buttons. With Capriata_glob null none of
			// the truss tests apply and the fallback's buttons remain.
			if (tipo != "capriata_unioni" && tipo.StartsWith("capriata_") && Capriata_glob != null) {
				msTVTop1.Visible = true;
				msTVTop1.Text = "CALCOLA E VERIFICA CAPRIATA";
				msTVTop1.Tag = "capriata_verifica";
				msTVTop1.ImageIndex = 1;
				msTVTop1.ToolTipText = "Calcola sollecitazioni capriata e verifiche elementi e unioni";
				
				msTVTop2.Visible = false;
				msTVTop3.Visible = false;
			}
			
			if (tipo == "capriata_condizioni_carico"  && Capriata_glob != null) {
				msTVTop1.Visible = true;
				msTVTop1.Text = "Aggiungi Cond.";
				msTVTop1.Tag = "capriata_condizione_add";
				msTVTop1.Image = imageListIco.Images[3];
				msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				msTVTop1.ToolTipText = "aggiungi una condizione di carico";
				
				msTVTop2.Visible = true;
				msTVTop2.Text = "Rigen.Default";
				msTVTop2.Tag = "capriata_condizioni_regeneradefault";
				msTVTop2.ToolTipText = "Rigenera in automaco le condiizoni di carico";
				
				msTVTop3.Visible = false;
			}
			
			// The only truss kind that shows a third button, used to open the combinations in a
			// table.
			if (tipo == "capriata_combinazioni_calcolo"  && Capriata_glob != null) {
				msTVTop1.Visible = true;
				msTVTop1.Text = "Aggiungi comb.";
				msTVTop1.Tag = "capriata_combinazione_add";
				msTVTop1.Image = imageListIco.Images[3];
				msTVTop1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				msTVTop1.ToolTipText = "aggiungi una combinazione di calcolo";
				
				msTVTop2.Visible = true;
				msTVTop2.Text = "Rigen.Default";
				msTVTop2.Tag = "capriata_combinazioni_regeneradefault";
				msTVTop2.ToolTipText = "Rigenera in automaco le combinazioni di calcolo";
				
				msTVTop3.Visible = true;
				msTVTop3.Text = "Tabella";
				msTVTop3.Tag = "capriata_combinazioni_showtab";
				msTVTop3.ToolTipText = "mostra le combinazioni di calcolo in tabella";
				msTVTop3.DisplayStyle = ToolStripItemDisplayStyle.Text;
				
			}
		}
	}
}
