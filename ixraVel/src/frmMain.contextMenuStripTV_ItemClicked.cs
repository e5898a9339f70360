/*
 * Drives the tree view's context menu and a few menu-bar commands of the main form. Tree nodes
 * carry a Tag of the form kind-number. When the menu opens, that Tag is turned into action Tags on
 * the first menu items. A click then reaches contextMenuStripTV_ClickedItem, which splits the item
 * Tag into an action key and an argument and dispatches on the key, first by prefix checks and
 * then by an exact switch. The handlers act on form state such as struttura_platformframe, unioni,
 * capriate, UnioneGlob, Capriata_glob and Glob_mode, and many branches rebuild the tree with
 * compila_TV so it shows the changed collections.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace ixraVel
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Reruns the AfterSelect handler when the user clicks the node that is already selected.
		/// WinForms raises AfterSelect only when the selection changes, so without this a second
		/// click on the same node would not refresh the panels. A click on any other node returns
		/// here and is left to the normal selection events.
		/// </summary>
		void TV1_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			if (TV1.SelectedNode == null) { return; }
			
			if (e.Node == null) { return; }
			if (e.Node != TV1.SelectedNode) { return; }
			
			TV1_AfterSelect(sender, new TreeViewEventArgs(e.Node));
			
			return;
		}
		void TV1_Click(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
		}
	
		void blocchiToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			VD1.CommandAction.CmdInsertBlockDialog();
		}
		
		void materialiToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			compila_TV("archivio materiali");
            compila_msTV("materialeA", 0);
    }
		
		void nuovoProgettoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// A negative import type is set to 0 before the import form opens for a new project,
			// so the form never receives a negative type.
			if (Progetto.stampe_import_tipo < 0) { Progetto.stampe_import_tipo = 0; }
			frmImportCDS_Show("");
		}
		
		void pianoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			
		}
		
		/// <summary>
		/// Rewrites the first menu items from the selected node's Tag just before the menu shows.
		/// For example, Tag "solaio-4" splits to ["solaio","4"], and item 0 gets the text "elimina"
		/// and the Tag "deletesolaio-4", which contextMenuStripTV_ClickedItem later parses. Only
		/// memo[1] is carried over, so in a Tag like "parete-3-b" the "-b" part is dropped.
		/// </summary>
		void contextMenuStripTV_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (TV1.SelectedNode == null) { return; }
			// Read before the switch rewrites item 0, so the text shown in RTB1 at the end is what
			// item 0 said before this opening.
			string TVTag = contextMenuStripTV.Items[0].Text;
			
			// A node without a Tag gets no menu: the strip and every one of its items are hidden.
			if (TV1.SelectedNode.Tag == null)
			{
				TV1.ContextMenuStrip.Visible = false;
				foreach (ToolStripMenuItem item in contextMenuStripTV.Items)
				{
					item.Visible = false;
				}
				return;
			}
			
			string[] memo = TV1.SelectedNode.Tag.ToString().Split('-');
			// A Tag without '-' hides every item and returns.
			if (memo.GetLength(0) == 1)
			{
				foreach (ToolStripMenuItem item in contextMenuStripTV.Items) { item.Visible = false; }
				return;
			}
			
			switch (memo[0])
			{
				// Walls are the only kind that also set item 1, to a locate action next to the
				// delete action.
				case "parete":
					contextMenuStripTV.Items[0].Text = "elimina";
					contextMenuStripTV.Items[0].Tag = "deleteparete-" + memo[1];
					contextMenuStripTV.Items[0].Visible = true;
					
					contextMenuStripTV.Items[1].Text = "individua";
					contextMenuStripTV.Items[1].Tag = "individuaparete-" + memo[1];
					contextMenuStripTV.Items[1].Visible = true;
					
					break;
				case "volta":
					contextMenuStripTV.Items[0].Text = "elimina";
					contextMenuStripTV.Items[0].Tag = "deletevolta-" + memo[1];
					contextMenuStripTV.Items[0].Visible = true;
					break;
				case "coperturalegno":
					contextMenuStripTV.Items[0].Text = "elimina";
					contextMenuStripTV.Items[0].Tag = "deletecoperturalegno-" + memo[1];
					contextMenuStripTV.Items[0].Visible = true;
					break;
				case "solaio":
					contextMenuStripTV.Items[0].Text = "elimina";
					contextMenuStripTV.Items[0].Tag = "deletesolaio-" + memo[1];
					contextMenuStripTV.Items[0].Visible = true;
					break;
				case "tirante":
					contextMenuStripTV.Items[0].Text = "elimina";
					contextMenuStripTV.Items[0].Tag = "deletetirante-" + memo[1];
					contextMenuStripTV.Items[0].Visible = true;
					break;
				// An unrecognised kind hides the whole strip rather than single items.
				default:
					contextMenuStripTV.Visible = false;
					break;
			}
			RTB1.Text = TVTag;
		}
		
		/// <summary>
		/// Runs a context-menu action. The item Tag is split on '-' and, failing that, on '|', so
		/// memo[0] is the action key and memo[1] its argument. For example, "deletetirante-9" gives
		/// the key "deletetirante" and num 9. The prefix checks are independent ifs. Some of them
		/// return, while others fall through to the final switch, which compares the lowercased key
		/// exactly.
		/// </summary>
		void contextMenuStripTV_ClickedItem(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Tag == null) { return; }
			
			string[] memo = e.ClickedItem.Tag.ToString().Split('-');
			// Keys that contain '|', such as "archivio_solai|add", reach the switch whole only
			// when the Tag also has a '-' part. A Tag with no '-' is split here at the '|', which
			// gives the key "archivio_solai" and the argument "add".
			if (memo.GetLength(0) == 1) { memo = e.ClickedItem.Tag.ToString().Split('|'); }
			if (memo.GetLength(0) == 1) { return; }

            // num stays 0 when memo[1] is not a number. Conversion errors are swallowed, so text
            // arguments such as XML ids and angle codes still reach their branches.
            int num = 0;
            try { num = clFunctionsGen.func_converti_string_to_int(memo[1]); }
            catch { }

            // Adding a wall type is handled as duplicating one. With argument 0, the last wall
            // type in the archive is the source: if the last entry is numbered 5,
            // "archivio_pareti|add-0" duplicates type 5 in the "parete_tipo_duplica" case.
            if (memo[0] == "archivio_pareti|add")
            {
                memo[0] = "parete_tipo_duplica";
                if (num == 0)
                {
                    if (struttura_platformframe.archivio_pareti.Count > 0)
                    {
                        num = struttura_platformframe.archivio_pareti[struttura_platformframe.archivio_pareti.Count - 1].numero;
                    }
                }
            }

            // Reloads a sliding angle bracket's data from its own code. memo[1] is parsed again
            // here without a try, the bracket is found by number in the sliding-angle archive, and
            // its fields are recompiled for the structure type. Control then continues to the
            // switch, which has no case for this key.
            if (memo[0].StartsWith("reload_archivio_angolari_scorrimento"))
            {
                string angcod = memo[1];
                num = clFunctionsGen.func_converti_string_to_int(angcod);
                if (struttura_platformframe == null) { return; }

                clBloccoPiastre blkp;
                blkp = clFunctionsGen.func_Find_bloccoPiastre("", num, ref struttura_platformframe.Archivio_Angolari_scorrimento);
                if (blkp == null) { return; }
                
                angcod = blkp.angolare_codice;
                clFunctionsGen.angolare_compila_dati(ref blkp, angcod, struttura_platformframe.tipo);
            }


            // Deletion asks for confirmation, and only Yes removes the bracket. The tree is then
            // rebuilt, and the sliding-angle archive node is reselected and expanded so the user
            // stays on that list.
            if (memo[0].StartsWith("delete_archivio_angolari_scorrimento"))
            {
                string angcod = memo[1];
                num = clFunctionsGen.func_converti_string_to_int(angcod);
                if (struttura_platformframe == null) { return; }

                clBloccoPiastre blkp;
                blkp = clFunctionsGen.func_Find_bloccoPiastre("", num, ref struttura_platformframe.Archivio_Angolari_scorrimento);
                if (blkp == null) { return; }

                string msg;
                msg = "Sei sicuro di voler eliminare l'angolare a taglio " + blkp.angolare_descrizione + " (n. " + blkp.numero.ToString() + ") dall'archivio?";
                DialogResult dlgr;
                dlgr = MessageBox.Show(msg, "elimina da archivio", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlgr == DialogResult.Cancel) { return; }
                if (dlgr == DialogResult.No) { return; }

                struttura_platformframe.Archivio_Angolari_scorrimento.Remove(blkp);
                compila_TV("");
                TreeNode NodoRiferimento;
                NodoRiferimento = TV1_seleziona_nodo("archivio_angolari_scorrimento-" + 0);
                if (NodoRiferimento != null) { NodoRiferimento.Expand(); }
            }

            if (memo[0].StartsWith("addnew_archivio_angolari_scorrimento"))
            {
                struttura_archivio_angolari_taglio_add_new();
            }



            // Duplicates an XML component. The text after the prefix is the component type and
            // memo[1] is the source id. A new element is created through
            // func_xml_componenti_addnew and then overwritten with the source's inner XML. It is
            // flagged new="1", given the id source+"_new" (source "12" gives "12_new"), and given
            // the source's name, or "nuovo" when the source has none.
            if (memo[0].StartsWith("duplica_archivio_componenti_"))
			{
				string id = memo[1];
				string mytipo = memo[0].Replace("duplica_archivio_componenti_", "");
				XmlNode xn1 = clFunctionsGen.archivio_componenti_get_xml_componente(mytipo, "id", id);
				if (xn1 != null)
				{
					string newid = func_xml_componenti_addnew(mytipo);
					XmlNode xn2 = clFunctionsGen.archivio_componenti_get_xml_componente(mytipo, "id", newid);
					xn2.InnerXml = xn1.InnerXml;
					((XmlElement)xn2).SetAttribute("new", "1");
					string newid1 = id + "_new";
					((XmlElement)xn2).SetAttribute("id", newid1);
					string name = "nuovo";
					if (xn1.Attributes.GetNamedItem("name") != null) { name = xn1.Attributes.GetNamedItem("name").Value; }
					((XmlElement)xn2).SetAttribute("name", name);
					// The copied inner XML still holds the source id in a child id element, so
					// that element is rewritten to match the new id attribute.
					if (xn2.SelectSingleNode("*/id") != null) { xn2.SelectSingleNode("*/id").InnerText = newid1; }
					
					// The archive is saved to disk before the tree and the property grid reload,
					// since both read the component archive.
					xn2.OwnerDocument.Save(ArchivioComponentiFile);
					compila_TV("archivio_componenti_" + mytipo);
					compila_PG1_ArchivioComponente(newid1, mytipo);
				}
				
			}
			
			
			// The component is deleted only after Yes and only if it is still found in the
			// archive. The tree for that type is then rebuilt.
			if (memo[0].StartsWith("delete_archivio_componenti_"))
			{
				string id = memo[1];
				string mytipo = memo[0].Replace("delete_archivio_componenti_", "");
				string messaggio = "Sei sicuro di voler cancellare il componente " + id + " dall'archivio " + mytipo.Replace("_", " ") + "?";
				DialogResult dlgr = MessageBox.Show(messaggio, "elimina componente", MessageBoxButtons.YesNoCancel);
				if (dlgr == DialogResult.No || dlgr == DialogResult.Cancel)
				{
					return;
				}
			
				XmlNode xn1 = clFunctionsGen.archivio_componenti_get_xml_componente(mytipo, "id", id);
				if (xn1 != null) 
				{
					func_xml_archivio_componenti_delete_componente(mytipo, "id", id);
					compila_TV("archivio_componenti_" + mytipo);
				}
				
			}
			
			// Saves joint num or, in "nodi" mode, connector num of the current joint to the user
			// archive file. For any other suffix, or when the object is not found, a null object
			// is passed. The branch returns, so the switch below is not reached.
			if (memo[0].ToLower().StartsWith("savearch_"))
			{
				object OggettoDaSalvare = null;
				string tipodasalvare = memo[0].ToLower().Replace("savearch_", "");
				if (tipodasalvare == "unione") { OggettoDaSalvare = func_Find_unione(num, ref unioni); }
				if (tipodasalvare == "connettore") {
					if (UnioneGlob != null && Glob_mode == "nodi") { OggettoDaSalvare = clFunctionsGen.func_find_connettore("", num, ref UnioneGlob.bulloni); }
				}
				
				clFunctionsGen.salva_elemento_in_archivio_utente("","", OggettoDaSalvare, ArchivioGeneraleUtenteFile);

				return;
			}
			// sw records whether the truss being handled differs from the current global one.
			// Capriata_glob is then replaced by truss num, and the geometry is checked again only
			// on such a change. With no previous global truss, sw stays false, and if num is not
			// found the branch returns with Capriata_glob null.
			if (memo[0].ToLower().StartsWith("capriata_"))
			{
				bool sw = false;
				if (Capriata_glob != null)
				{
					if (Capriata_glob.numero != num) { sw = true; }
				}
				Capriata_glob = clFunctionsGen.find_capriata("", num, ref capriate);
				if (Capriata_glob == null) { return;}
                switch (memo[0].ToLower())
                {
                    // Regenerates the truss's default load conditions from the project's
                    // calculation parameters and shows them in the property grid.
                    case "capriata_regen_condizioni_carico":
                        Capriata_glob.genera_condizioni_calcolo_default(ref Progetto.ParametriCalcolo, ref struttura_platformframe);
                        compila_PG1_capriata(num, "capriata_condizioni_carico");
                        break;
                    default:
                        break;
                }
                if (sw) { verifica_geometria_capriata(ref Capriata_glob, 0, 0, false); }

				return;
			}
			// Keys are compared in lowercase here, so letter case in a Tag does not matter. The
			// earlier prefix checks are case-sensitive, except those for savearch_ and capriata_.
			switch (memo[0].ToLower())
			{

				case "unioniorder":
					clFunctionsGen.unioni_sort_by(unioni,"","");
					compila_TV("");
					break;
                // Regeneration asks first, and any answer but Yes keeps the archive. The archive
                // is cleared before it is recreated, so earlier edits are lost, as the message
                // warns.
                case "archivio_tiedown_rigenera":
                    {
                        string msg;
                        msg = "Vuoi rigenerare l'archivio TIE-DOWN di default?\n\n";
                        msg += "Verrà ricreato un nuovo archivio aggiornato (tutte le eventuali mmodifiche precedenti verranno perse)";
                        DialogResult dlgr;
                        dlgr = MessageBox.Show(msg, "archivio TIE-DOWN", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (dlgr != DialogResult.Yes) { return; }

                        struttura_platformframe.Archivio_tiedown.Clear();
                        clFunctionsGen.struttura_crea_archivio_tiedown(struttura_platformframe, 0, "", 0);
                        compila_TV("");
                    }
                    break;
                // The add, delete and duplicate keys for the tie-down, hold-down and
                // sliding-connector archives are all forwarded as they are, key and num, to
                // archivio_componenti_PF_gestisci.
                case "archivio_tiedown_addnew":
                    archivio_componenti_PF_gestisci(memo[0], num);
                    break;
                case "archivio_tiedown_delete":
                    archivio_componenti_PF_gestisci(memo[0], num);
                    break;
                case "archivio_tiedown_duplica":
                    archivio_componenti_PF_gestisci(memo[0], num);
                    break;
                case "archivio_holdown_addnew":
                    archivio_componenti_PF_gestisci(memo[0], num);
                    break;
                case "archivio_holdown_delete":
                    archivio_componenti_PF_gestisci(memo[0], num);
                    break;
                case "archivio_holdown_duplica":
                    archivio_componenti_PF_gestisci(memo[0], num);
                    break;
                case "archivio_holdown_rigenera":
                    {
                        string msg;
                        msg = "Vuoi rigenerare l'archivio di default?\n\n";
                        msg += "Verrà ricreato un nuovo archivio aggiornato (tutte le eventuali mmodifiche precedenti verranno perse)";
                        DialogResult dlgr;
                        dlgr = MessageBox.Show(msg, "archivio HOLDOWN", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (dlgr != DialogResult.Yes) { return; }

                        struttura_platformframe.Archivio_HoldDown.Clear();
                        struttura_platformframe.archivio_HD_crea_default(struttura_platformframe.tipo);
                        compila_TV("");
                    }
                    break;
                case "archivio_connettori_scorrimento_addnew":
                    archivio_componenti_PF_gestisci(memo[0], num);
                    break;
                case "archivio_connettori_scorrimento_delete":
                    archivio_componenti_PF_gestisci(memo[0], num);
                    break;
                case "archivio_connettori_scorrimento_duplica":
                    archivio_componenti_PF_gestisci(memo[0], num);
                    break;

                // Both the archive menu key and the tree's "deletesolaio" key delete floor num
                // from the timber floors.
                case "archivio_solai|delete":
                case "deletesolaio":
                    archivio_solai_gestisci(struttura_platformframe.SolaiLegno, "delete", num);
                    break;
                case "archivio_solai|add":
                    archivio_solai_gestisci(struttura_platformframe.SolaiLegno, "addnew", num);
                    break;

                case "deletematlegno":
					elimina_elemento("matlegno",num);
					break;
                    case "deletetirante":
					elimina_elemento("tirante",num);
					break;
				case "deleteparete":
                    elimina_elemento("parete", num);
					break;
                case "parete_tipo_delete":
                    elimina_elemento("parete_tipo", num);
                    break;
                case "filifissi_trasla":
                    compila_PG1("filifissi_trasla", num, 0);    
                    break;
                // Also reached by "archivio_pareti|add", which is renamed above. Errors during
                // duplication are swallowed.
                case "parete_tipo_duplica":
                    try { func_archivio_pareti_add(num); } catch { }
                    break;
                // Marks wall type num as the standard one, and rebuilds the tree so the new
                // default shows.
                case "parete_tipo_setdefault":
                    struttura_platformframe.parete_std_active_num = num;
                    compila_TV("");
                    break;



				case "deletecoperturalegno":
					elimina_elemento("coperturalegno",num);
					break;
				case "deletevolta":
					elimina_elemento("volta",num);
					break;
				case "deleteunione":
					elimina_elemento("unione",num);
					break;
				case "astaudelete":
					elimina_elemento("astau",num);
					break;
				case "astapdelete":
					elimina_elemento("astap",num);
					break;
				case "deletecapriata":
					elimina_elemento("capriata",num);
					break;
				// Duplicates joint num. The copy gets a new number from get_numero_unione_new,
				// starting at the project's numbering start. If the work folder exists, the copy
				// also gets its own folder "nodo-N" there, and a folder failure leaves DirFiles as
				// it was. The copy becomes the active and global joint before the tree and the
				// grid refresh.
				case "duplicaunione":
					clUnione unione0 = func_Find_unione(num, ref unioni);
					if (unione0 == null) { return; }
					clUnione unione1 = clFunctionsGen.duplica_unione(ref unione0);
					if (unione1 == null) { return; }
					unione1.numero = clFunctionsGen.get_numero_unione_new(ref unioni, Progetto.settings.unioni_numerazione_start);
					if (Directory.Exists(Progetto.DirWork))
					{
						string pdir = "nodo-" + unione1.numero.ToString();
						pdir = Path.Combine(Progetto.DirWork, pdir);
						try
						{
							crea_directory(pdir,"full");
							unione1.DirFiles = pdir;
						}
						catch { }

					}
					unioni.Add(unione1);
					NumActiveUnione = unione1.numero;
					UnioneGlob = func_Find_unione(unione1.numero, ref unioni);
					compila_TV("");
					compila_PG1_DG_unione(unione1.numero, "");
					break;
                // Follows the joint pattern for trusses: the folder is "capriata-N" and is stored
                // on the copy's unione0. The geometry check shows loads only when the toolbar load
                // toggle is checked.
                case "duplicacapriata":
                    clCapriata capr0 = clFunctionsGen.find_capriata("", num, ref capriate);
					if (capr0 == null) { return; }
					clCapriata capr1 = clFunctionsGen.duplica_capriata(ref capr0, ref Progetto);
					if (capr1 == null) { return; }
					capr1.numero = clFunctionsGen.get_num_new_capriata(ref capriate, 0);
					if (Directory.Exists(Progetto.DirWork))
					{
						string pdir = "capriata-" + capr1.numero.ToString();
						pdir = Path.Combine(Progetto.DirWork, pdir);
						try
						{
							crea_directory(pdir, "full");
							capr1.unione0.DirFiles = pdir;
						}
						catch { }
					}
					capriate.Add(capr1);
					Capriata_glob = clFunctionsGen.find_capriata("", capr1.numero, ref capriate);
					compila_TV("");
					compila_PG1_capriata(capr1.numero, "capriata_parametri");
					verifica_geometria_capriata(ref capr1, 0, 0, tsbleft_showCarichiPF.Checked);
					break;

				// The three import keys run the same code. Beam num is looked up among the current
				// joint's beams, and when it has no 3D member number the user is told and nothing
				// is imported.
				case "traveimportcarichidacds":
					clTrave trv0 = clFunctionsGen.func_Find_trave_legno("", num, ref UnioneGlob.travi);
					if (trv0 == null) {break;}
					if (trv0.CDS_asta3D_num == "")
					{
						MessageBox.Show("Nessun numero asta spaziale 3D assegnato alla trave in legno");
						break;
					}
					cerca_dati_trave_Gen(trv0,true);
					break;

				case "traveimportdacds":
					trv0 = clFunctionsGen.func_Find_trave_legno("", num, ref UnioneGlob.travi);
					if (trv0 == null) {break;}
					if (trv0.CDS_asta3D_num == "")
					{
						MessageBox.Show("Nessun numero asta spaziale 3D assegnato alla trave in legno");
						break;
					}
					cerca_dati_trave_Gen(trv0,true);
					break;
				case "traveimportdatidacds":
					trv0 = clFunctionsGen.func_Find_trave_legno("", num, ref UnioneGlob.travi);
					if (trv0 == null) {break;}
					if (trv0.CDS_asta3D_num == "")
					{
						MessageBox.Show("Nessun numero asta spaziale 3D assegnato alla trave in legno");
						break;
					}
					cerca_dati_trave_Gen(trv0,true);
					break;

				case "addnewarchivioangolare":
					compila_PG1("addnewarchivioangolare", 0, 0);
					break;
				// memo[1] is passed here as text, not as num.
				case "deletearchivioangolare":
					try { func_delete_archivio_angolare(memo[1], "ANGOLARI"); } catch { }
					break;
				// Floor actions work only in "struttura_PF" mode and parse memo[1] again inside
				// their try, so a bad argument quietly does nothing.
				case "pianodelete":
					if (Glob_mode != "struttura_PF") { break; }
					try 
					{
						num = clFunctionsGen.func_converti_string_to_int(memo[1]);
						func_strPF_elimina_piano(num, true, true, true);
					}catch { }
					break;
				case "pianiadd":
					if (Glob_mode != "struttura_PF") { break; }
					try { func_strPF_add_piano(true, true, true); } catch { }
					break;
				// After duplicating floor num, the user may choose to copy elements into the new
				// floor. When the copy reports k > 0, each wall on the new floor is checked again
				// and the platform-frame drawing is redone.
				case "pianoduplica":
					if (Glob_mode != "struttura_PF") { break; }
					try 
				{
					num = clFunctionsGen.func_converti_string_to_int(memo[1]);
					int numnew = func_strPF_duplica_piano(num, true, true, true);
					DialogResult dlgr;
					dlgr = MessageBox.Show("vuoi copiare anche tutti gli elementi del piano di origine?", "", MessageBoxButtons.YesNo);
					if (dlgr == DialogResult.Yes)
					{
						int k = func_strPF_piano_copy_from_bottom(numnew, true, true, true);
						if (k > 0)
						{
							foreach (clParete_PlatformFrame par0 in struttura_platformframe.Pareti)
							{
								if (par0 == null) { continue; }
								if (par0.piano != numnew) { continue; }
								verifica_geometria_parete_PF(par0, ref VD2, false);
							}
							disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, false);
						}
					}

				}catch { }
					break;
				// Copies into floor num with the first flag false, unlike the duplicate case, and
				// redraws only if something was copied.
				case "pianocopyfrombottom":
					if (Glob_mode != "struttura_PF") { break; }
					try 
					{
						num = clFunctionsGen.func_converti_string_to_int(memo[1]);
						int k = func_strPF_piano_copy_from_bottom(num, false, true, true);
						if (k > 0)
						{
							disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, false);
						}

					}catch { }
					break;
				case "filifissi|add":
					func_add_new_filofisso_PG(true);
					break;
				case "paretepf_add":
					func_add_new_parete_PG("");
					break;
				
			}
			
		}

		/// <summary>
		/// Uses the same Tag-to-item mapping as the Opening handler, but with a "piano" case and
		/// without the vault and timber-roof cases. A Tag without '-' returns and leaves the items
		/// as they are.
		/// </summary>
		void contextMenuStripTV_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			if (TV1.SelectedNode == null) { return; }
			string TVTag = contextMenuStripTV.Items[0].Text;
			
			if (TV1.SelectedNode.Tag == null)
			{
				TV1.ContextMenuStrip.Visible = false;
				foreach (ToolStripMenuItem item in contextMenuStripTV.Items)
				{
					item.Visible = false;
				}
				return;
			}
			
			string[] memo = TV1.SelectedNode.Tag.ToString().Split('-');
			if (memo.GetLength(0) == 1) { return; }
			
			switch (memo[0])
			{
				case "parete":
					contextMenuStripTV.Items[0].Text = "elimina";
					contextMenuStripTV.Items[0].Tag = "deleteparete-" + memo[1];
					contextMenuStripTV.Items[0].Visible = true;
					
					contextMenuStripTV.Items[1].Text = "individua";
					contextMenuStripTV.Items[1].Tag = "individuaparete-" + memo[1];
					contextMenuStripTV.Items[1].Visible = true;
					break;
				case "piano":
					contextMenuStripTV.Items[0].Text = "elimina";
					contextMenuStripTV.Items[0].Tag = "deletepiano-" + memo[1];
					contextMenuStripTV.Items[0].Visible = true;
					break;
				case "tirante":
					contextMenuStripTV.Items[0].Text = "elimina";
					contextMenuStripTV.Items[0].Tag = "deletetirante-" + memo[1];
					contextMenuStripTV.Items[0].Visible = true;
					break;
				case "solaio":
					contextMenuStripTV.Items[0].Text = "elimina";
					contextMenuStripTV.Items[0].Tag = "deletesolaio-" + memo[1];
					contextMenuStripTV.Items[0].Visible = true;
					break;
				default:
					contextMenuStripTV.Visible = false;
					break;
			}
			RTB1.Text = TVTag;
		}
	}
}
