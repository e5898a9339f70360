/*
 * Builds and handles the tree-view context menu and other menu commands of the main form.
 * Compila_contextMenuStripTV reads the selected tree node's Tag and splits it on '-', and for some
 * archive kinds also on '|'. It hides every item of contextMenuStripTV, then shows up to the first
 * three items and rewrites their Text, Tag and Image, so each item carries a command string that
 * is mostly of the form "action-id". Click handlers split such tags back into a name and a number
 * and pass them to form routines that fill the property grid, open projects, delete elements, open
 * web pages or redraw unions. Other handlers switch 3D views, move a combo box selection, toggle
 * split panels and gate report printing on the static Auth fields.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using VDProLib5;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Diagnostics;
using System.DirectoryServices;


namespace ixraVel
{
    public partial  class frmMain : Form
    {
        #region declare
        /// <summary>
        /// Forced to true by the verification menu while verifica_geometria_unione runs, then reset
        /// from the project settings.
        /// </summary>
        public static bool VerificaAutomatica;
        /// <summary>
        /// Compared with 3 by the report gate: a value of 3 lets printing past the per-module
        /// checks even when the module flag is 0.
        /// </summary>
        public static int Auth;
        /// <summary>
        /// Module flag for platform-frame structures (struttura_platformframe.tipo 0). A value of 0
        /// blocks report printing unless Auth is 3, and a value of 3 sends printing through
        /// Check_Stampe_demo("pf").
        /// </summary>
        public static int Auth_PF = 0;
        /// <summary>
        /// Module flag for tipo 1 structures, checked the same way as Auth_PF: 0 blocks printing
        /// unless Auth is 3, and 3 routes to Check_Stampe_demo("bh").
        /// </summary>
        public static int Auth_BH = 0;
        #endregion
        #region TV1
        /// <summary>
        /// Rebuilds contextMenuStripTV from TV1.SelectedNode, which must not be null because its
        /// Tag is read right away. The strip needs at least three items, since indexes 0 to 2 are
        /// written directly. Example: the tag "parete_tipo-12" splits into ["parete_tipo","12"],
        /// and the first switch shows "elimina", "duplica" and "imposta come default" with the tags
        /// "parete_tipo_Delete-12", "parete_tipo_Duplica-12" and "parete_tipo_setdefault-12".
        /// </summary>
        private void Compila_contextMenuStripTV(string tag)
        {
            string[] tipo_elenco = { "" };
            // Keeps the caption of the first item from before any rewrite; it is copied into RTB1
            // at the end of a full run.
            string S_mem = "";
            if (contextMenuStripTV.Items.Count > 0)
            {
                S_mem = contextMenuStripTV.Items[0].Text;
            }
            // A node with no Tag gets no menu: the strip and every item are hidden and their
            // images cleared. The foreach loop casts each entry to ToolStripMenuItem, so the strip
            // must hold only menu items here.
            if (TV1.SelectedNode.Tag == null)
            {
                TV1.ContextMenuStrip.Visible = false;

                foreach (ToolStripMenuItem el in contextMenuStripTV.Items)
                {
                    el.Visible = false;
                    el.Image = null;
                }
                return;
            }

            int i = 0;

            // Every item is hidden first so that only the items a branch turns back on are shown.
            // Images are not cleared in this loop, so an item keeps its last image unless a branch
            // sets it.
            for (i = 0; i < contextMenuStripTV.Items.Count; i++)
            {
                contextMenuStripTV.Items[i].Visible = false;
            }

            // Example: "piano-5" gives ["piano","5"]. Archive tags can join their kind and id with
            // '|' inside the first segment instead, e.g. "archivio_angolare|7".
            tipo_elenco = TV1.SelectedNode.Tag.ToString().Split(new char[] { '-' });

            // Prefix test on the first segment only; matching tags are split a second time on '|'
            // to separate the kind from the id.
            if (tipo_elenco[0].StartsWith("archivio_angolare"))
            {
                tipo_elenco = tipo_elenco[0].Split(new char[] { '|' });
                // Without a '|' there is no id to build commands from, so the menu stays fully
                // hidden.
                if (tipo_elenco.GetLength(0) == 1)
                {
                    return;
                }

                // Only the exact kind "archivio_angolare" fills the menu; a longer name that
                // merely starts with it leaves every item hidden.
                switch (tipo_elenco[0].ToLower())
                {
                    case "archivio_angolare":
                        contextMenuStripTV.Items[0].Text = "elimina";
                        // The '-' put before the id lets dispatchers recover it with the same
                        // split on '-'.
                        contextMenuStripTV.Items[0].Tag = "deletearchivioangolare-" + tipo_elenco[1];
                        contextMenuStripTV.Items[0].Visible = true;
                        contextMenuStripTV.Items[0].Image = imageListIco.Images[1];

                        contextMenuStripTV.Items[1].Text = "aggiungi nuovo";
                        contextMenuStripTV.Items[1].Tag = "addnewarchivioangolare-" + tipo_elenco[1];
                        contextMenuStripTV.Items[1].Visible = true;
                        break;
                }
                return;

            }
            // The new tags keep the whole component kind and '|' id. Example:
            // "archivio_componenti_x|4" becomes "delete_archivio_componenti_x|4",
            // "duplica_archivio_componenti_x|4" and "addnew_archivio_componenti_x|4".
            if (tipo_elenco[0].StartsWith("archivio_componenti_"))
            {
                tipo_elenco = tipo_elenco[0].Split(new char[] { '|' });
                if (tipo_elenco.GetLength(0) == 1)
                {
                    return;
                }

                contextMenuStripTV.Items[0].Text = "elimina";
                contextMenuStripTV.Items[0].Tag = "delete_" + tipo_elenco[0] + "|" + tipo_elenco[1];
                contextMenuStripTV.Items[0].Visible = true;
                contextMenuStripTV.Items[0].Image = imageListIco.Images[1];

                contextMenuStripTV.Items[1].Text = "duplica";
                contextMenuStripTV.Items[1].Tag = "duplica_" + tipo_elenco[0] + "|" + tipo_elenco[1];
                contextMenuStripTV.Items[1].Visible = true;

                contextMenuStripTV.Items[2].Text = "aggiungi nuovo";
                contextMenuStripTV.Items[2].Tag = "addnew_" + tipo_elenco[0] + "|" + tipo_elenco[1];
                contextMenuStripTV.Items[2].Visible = true;
                return;
            }
            // "archivio_angolari_..." does not start with "archivio_angolare" (i against e), so it
            // is not caught by the first test. Here the id comes from the '-' split, not from '|'.
            if (tipo_elenco[0].StartsWith("archivio_angolari_scorrimento"))
            {
                if (tipo_elenco.GetLength(0) == 1)
                {
                    return;
                }

                // Exact string comparison: only the id text "0" offers insertion of a new entry.
                // Any other text, including "00", offers reload and delete from the archive.
                if (tipo_elenco[1] == "0")
                {
                    contextMenuStripTV.Items[0].Text = "inserisci nuovo";
                    contextMenuStripTV.Items[0].Tag = "addnew_" + tipo_elenco[0] + "|" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    contextMenuStripTV.Items[0].Image = null;
                }
                else
                {
                    contextMenuStripTV.Items[0].Text = "ricarica da archivio";
                    contextMenuStripTV.Items[0].Tag = "reload_" + tipo_elenco[0] + "|" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    contextMenuStripTV.Items[0].Image = null;

                    contextMenuStripTV.Items[1].Text = "elimina da archivio";
                    contextMenuStripTV.Items[1].Tag = "delete_" + tipo_elenco[0] + "|" + tipo_elenco[1];
                    contextMenuStripTV.Items[1].Visible = true;
                    contextMenuStripTV.Items[1].Image = null;


                }
                return;
            }
            // All remaining kinds need an id segment after the '-'; a bare kind leaves the menu
            // hidden.
            if (tipo_elenco.GetLength(0) == 1)
            {
                return;
            }

            // Clears a leftover image on item 0, since several cases below set its text without
            // setting an image.
            contextMenuStripTV.Items[0].Image = null;

            // Converted once and used by the cases that offer delete and duplicate only for ids
            // above zero.
            int id_selected = clFunctionsGen.func_converti_string_to_int(tipo_elenco[1]);
            switch (tipo_elenco[0].ToLower())
            {
                // "Aggiungi nuovo" with id 0 is always on item 2; delete and duplicate are added
                // only for a positive id.
                case "archivio_connettori_scorrimento":
                    contextMenuStripTV.Items[2].Visible = true;
                    contextMenuStripTV.Items[2].Text = "aggiungi nuovo..";
                    contextMenuStripTV.Items[2].Tag = "archivio_connettori_scorrimento_AddNew-0";

                    if (id_selected > 0)
                    {
                        contextMenuStripTV.Items[0].Text = "elimina";
                        contextMenuStripTV.Items[0].Tag = "archivio_connettori_scorrimento_Delete-" + tipo_elenco[1];
                        contextMenuStripTV.Items[0].Visible = true;
                        contextMenuStripTV.Items[0].Image = imageListIco.Images[1];

                        contextMenuStripTV.Items[1].Text = "duplica";
                        contextMenuStripTV.Items[1].Tag = "archivio_connettori_scorrimento_Duplica-" + tipo_elenco[1];
                        contextMenuStripTV.Items[1].Visible = true;
                        contextMenuStripTV.Items[1].Image = imageListIco.Images[3];

                       
                    }
                    break;
                case "archivio_connettori_htd":
                    contextMenuStripTV.Items[2].Visible = true;
                    contextMenuStripTV.Items[2].Text = "aggiungi nuovo..";
                    contextMenuStripTV.Items[2].Tag = "archivio_connettori_htd_AddNew-0";
                    if (id_selected > 0)
                    {
                        contextMenuStripTV.Items[0].Text = "elimina";
                        contextMenuStripTV.Items[0].Tag = "archivio_connettori_htd_Delete-" + tipo_elenco[1];
                        contextMenuStripTV.Items[0].Visible = true;
                        contextMenuStripTV.Items[0].Image = imageListIco.Images[1];

                        contextMenuStripTV.Items[1].Text = "duplica";
                        contextMenuStripTV.Items[1].Tag = "archivio_connettori_htd_Duplica-" + tipo_elenco[1];
                        contextMenuStripTV.Items[1].Visible = true;
                        contextMenuStripTV.Items[1].Image = imageListIco.Images[3];


                    }
                    break;
                // Item 1 starts as "rigenera default" and is overwritten by "duplica" when the id
                // is positive. So regenerating is offered only on nodes whose id is zero or below.
                case "archivio_tiedown":
                    contextMenuStripTV.Items[2].Visible = true;
                    contextMenuStripTV.Items[2].Text = "aggiungi nuovo..";
                    contextMenuStripTV.Items[2].Tag = "archivio_tiedown_AddNew-0";

                    contextMenuStripTV.Items[1].Visible = true;
                    contextMenuStripTV.Items[1].Text = "rigenera default";
                    contextMenuStripTV.Items[1].Tag = "archivio_tiedown_rigenera-0";
                    if (id_selected > 0)
                    {
                        contextMenuStripTV.Items[0].Text = "elimina";
                        contextMenuStripTV.Items[0].Tag = "archivio_tiedown_Delete-" + tipo_elenco[1];
                        contextMenuStripTV.Items[0].Visible = true;
                        contextMenuStripTV.Items[0].Image = imageListIco.Images[1];

                        contextMenuStripTV.Items[1].Text = "duplica";
                        contextMenuStripTV.Items[1].Tag = "archivio_tiedown_Duplica-" + tipo_elenco[1];
                        contextMenuStripTV.Items[1].Visible = true;
                        contextMenuStripTV.Items[1].Image = imageListIco.Images[3];

                        
                    }
                    break;
                

                // Here item 2 always regenerates and item 1 starts as "add new". Example:
                // "archivio_holdown-3" shows "elimina" (archivio_holdown_Delete-3), "duplica"
                // (archivio_holdown_Duplica-3) and "rigenera default", so "add new" appears only
                // when the id is zero or below.
                case "archivio_holdown":
                    contextMenuStripTV.Items[2].Visible = true;
                    contextMenuStripTV.Items[2].Text = "rigenera default";
                    contextMenuStripTV.Items[2].Tag = "archivio_holdown_rigenera-0";
                    
                    contextMenuStripTV.Items[1].Visible = true;
                    contextMenuStripTV.Items[1].Text = "aggiungi nuovo...";
                    contextMenuStripTV.Items[1].Tag = "archivio_holdown_AddNew-0";
                    if (id_selected > 0)
                    {
                        contextMenuStripTV.Items[0].Text = "elimina";
                        contextMenuStripTV.Items[0].Tag = "archivio_holdown_Delete-" + tipo_elenco[1];
                        contextMenuStripTV.Items[0].Visible = true;
                        contextMenuStripTV.Items[0].Image = imageListIco.Images[1];

                        contextMenuStripTV.Items[1].Text = "duplica";
                        contextMenuStripTV.Items[1].Tag = "archivio_holdown_Duplica-" + tipo_elenco[1];
                        contextMenuStripTV.Items[1].Visible = true;
                        contextMenuStripTV.Items[1].Image = imageListIco.Images[3];


                    }
                    break;
                
                
                // No images are set in this case, so items 1 and 2 keep whatever image they last
                // had.
                case "piano":
                    contextMenuStripTV.Items[0].Text = "elimina";
                    contextMenuStripTV.Items[0].Tag = "PianoDelete-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;

                    contextMenuStripTV.Items[1].Text = "duplica";
                    contextMenuStripTV.Items[1].Tag = "PianoDuplica-" + tipo_elenco[1];
                    contextMenuStripTV.Items[1].Visible = true;

                    contextMenuStripTV.Items[2].Text = "copia dal sottostante";
                    contextMenuStripTV.Items[2].Tag = "PianoCopyFromBottom-" + tipo_elenco[1];
                    contextMenuStripTV.Items[2].Visible = true;

                    break;
                case "parete_tipo":
                    contextMenuStripTV.Items[0].Text = "elimina";
                    contextMenuStripTV.Items[0].Tag = "parete_tipo_Delete-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    contextMenuStripTV.Items[0].Image = imageListIco.Images[1];

                    contextMenuStripTV.Items[1].Text = "duplica";
                    contextMenuStripTV.Items[1].Tag = "parete_tipo_Duplica-" + tipo_elenco[1];
                    contextMenuStripTV.Items[1].Visible = true;
                    contextMenuStripTV.Items[1].Image = imageListIco.Images[3];

                    contextMenuStripTV.Items[2].Text = "imposta come default";
                    contextMenuStripTV.Items[2].Tag = "parete_tipo_setdefault-" + tipo_elenco[1];
                    contextMenuStripTV.Items[2].Visible = true;
                    contextMenuStripTV.Items[2].Image = imageListIco.Images[4];

                    break;
                // The add tag mixes both separators ("filifissi|add-id"); the shift command always
                // carries id 0.
                case "filifissi":
                    contextMenuStripTV.Items[0].Text = "aggiungi filo fisso";
                    contextMenuStripTV.Items[0].Tag = "filifissi|add-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;

                    contextMenuStripTV.Items[1].Text = "trasla fili";
                    contextMenuStripTV.Items[1].Tag = "filifissi_trasla-0";
                    contextMenuStripTV.Items[1].Visible = true;
                    break;
                case "archivio_pareti":
                    contextMenuStripTV.Items[0].Text = "aggiungi parete";
                    contextMenuStripTV.Items[0].Tag = "archivio_pareti|add-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    break;
                // The id is converted again here. For a positive id, three items are shown;
                // otherwise only the add entry is shown, on item 0.
                case "archivio_solai":
                    if (clFunctionsGen.func_converti_string_to_int(tipo_elenco[1]) > 0)
                    {

                        contextMenuStripTV.Items[0].Text = "duplica";
                        contextMenuStripTV.Items[0].Tag = "archivio_solai|add-" + tipo_elenco[1];
                        contextMenuStripTV.Items[0].Visible = true;
                        contextMenuStripTV.Items[0].Image = imageListIco.Images[3];

                        contextMenuStripTV.Items[1].Text = "elimina";
                        contextMenuStripTV.Items[1].Tag = "archivio_solai|delete-" + tipo_elenco[1];
                        contextMenuStripTV.Items[1].Visible = true;
                        contextMenuStripTV.Items[1].Image = imageListIco.Images[1];

                        contextMenuStripTV.Items[2].Text = "aggiungi solaio tipo";
                        contextMenuStripTV.Items[2].Tag = "archivio_solai|add-" + tipo_elenco[1];
                        contextMenuStripTV.Items[2].Visible = true;
                        contextMenuStripTV.Items[2].Image = imageListIco.Images[3];



                    }
                    else
                    {
                        contextMenuStripTV.Items[0].Text = "aggiungi solaio tipo";
                        contextMenuStripTV.Items[0].Tag = "archivio_solai|add-" + tipo_elenco[1];
                        contextMenuStripTV.Items[0].Visible = true;
                        contextMenuStripTV.Items[0].Image = imageListIco.Images[3];
                    }
                    break;
                case "parete":
                    contextMenuStripTV.Items[0].Text = "elimina";
                    contextMenuStripTV.Items[0].Tag = "PareteDelete-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;

                    contextMenuStripTV.Items[1].Text = "copia da standard";
                    contextMenuStripTV.Items[1].Tag = "PareteCopyStandard-" + tipo_elenco[1];
                    contextMenuStripTV.Items[1].Visible = true;

                    break;
                case "piani":
                    contextMenuStripTV.Items[0].Text = "aggiungi piano";
                    contextMenuStripTV.Items[0].Tag = "PianiAdd-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    break;

                // The add command is fixed to id 0 whatever node id was selected.
                case "pareti":
                    contextMenuStripTV.Items[0].Text = "aggiungi parete";
                    contextMenuStripTV.Items[0].Tag = "paretePF_add-0";
                    contextMenuStripTV.Items[0].Visible = true;
                    break;
                // Keys not listed in this switch set the strip's Visible to false.
                default:
                    contextMenuStripTV.Visible = false;
                    break;
            }
            // A second switch on the same lowercased kind covers the node kinds that show a single
            // fixed set of commands.
            switch (tipo_elenco[0].ToLower())
            {
                case "unioni":
                    contextMenuStripTV.Items[0].Text = "ordina per numero";
                    // This tag uses '|' instead of '-', so a split on '-' yields a single segment.
                    contextMenuStripTV.Items[0].Tag = "unioniOrder|0";
                    contextMenuStripTV.Items[0].Visible = true;
                    break;
                case "matlegno":
                    contextMenuStripTV.Items[0].Text = "elimina";
                    contextMenuStripTV.Items[0].Tag = "deleteMatLegno-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    break;
                case "trave":
                    // Beam nodes get commands only in "nodi" mode with a current union whose tipo
                    // is "aste_particolari"; in any other state every item stays hidden.
                    if (Glob_mode == "nodi" && UnioneGlob != null)
                    {
                        if (UnioneGlob.tipo == "aste_particolari")
                        {
                            contextMenuStripTV.Items[0].Text = "elimina";
                            contextMenuStripTV.Items[0].Tag = "astaPdelete-" + tipo_elenco[1];
                            contextMenuStripTV.Items[0].Visible = true;
                            contextMenuStripTV.Items[0].Image = imageListIco.Images[1];

                            contextMenuStripTV.Items[1].Text = "duplica";
                            contextMenuStripTV.Items[1].Tag = "astaPduplica-" + tipo_elenco[1];
                            contextMenuStripTV.Items[1].Visible = true;
                            contextMenuStripTV.Items[1].Image = imageListIco.Images[6];

                        }
                    }
                    break;
                case "astau":
                    contextMenuStripTV.Items[0].Text = "elimina";
                    contextMenuStripTV.Items[0].Tag = "astaUdelete-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    contextMenuStripTV.Items[0].Image = imageListIco.Images[1];
                    break;
                case "carichitrave":
                    contextMenuStripTV.Items[0].Text = "importa carichi da progetto esterno";
                    // Carries the beam id so the import knows which beam the loads go to.
                    contextMenuStripTV.Items[0].Tag = "traveImportCarichidaCDS-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;

                    break;
                case "unione":
                    contextMenuStripTV.Items[0].Text = "elimina";
                    contextMenuStripTV.Items[0].Tag = "deleteunione-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    contextMenuStripTV.Items[0].Image = imageListIco.Images[1];

                    contextMenuStripTV.Items[1].Text = "duplica";
                    contextMenuStripTV.Items[1].Tag = "duplicaunione-" + tipo_elenco[1];
                    contextMenuStripTV.Items[1].Visible = true;
                    contextMenuStripTV.Items[1].Image = imageListIco.Images[6];

                    break;
                case "capriata":
                    contextMenuStripTV.Items[0].Text = "elimina";
                    contextMenuStripTV.Items[0].Tag = "deletecapriata-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    contextMenuStripTV.Items[0].Image = imageListIco.Images[1];

                    contextMenuStripTV.Items[1].Text = "duplica";
                    contextMenuStripTV.Items[1].Tag = "duplicacapriata-" + tipo_elenco[1];
                    contextMenuStripTV.Items[1].Visible = true;
                    contextMenuStripTV.Items[1].Image = imageListIco.Images[6];

                    break;
                case "trave_particolare":
                    contextMenuStripTV.Items[0].Text = "elimina";
                    contextMenuStripTV.Items[0].Tag = "deletetraveparticolare-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    contextMenuStripTV.Items[0].Image = imageListIco.Images[1];

                    contextMenuStripTV.Items[1].Text = "duplica";
                    contextMenuStripTV.Items[1].Tag = "duplicatraveparticolare-" + tipo_elenco[1];
                    contextMenuStripTV.Items[1].Visible = true;
                    contextMenuStripTV.Items[1].Image = imageListIco.Images[6];

                    break;
                case "capriata_combinazioni_calcolo":
                    contextMenuStripTV.Items[0].Text = "rigenera";
                    contextMenuStripTV.Items[0].Tag = "capriata_regen_combcalcolo-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    break;
                case "capriata_condizioni_carico":
                    contextMenuStripTV.Items[0].Text = "rigenera autom.";
                    contextMenuStripTV.Items[0].Tag = "capriata_regen_condizioni_carico-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    break;
                case "archivio_angolare":
                    contextMenuStripTV.Items[0].Text = "elimina";
                    contextMenuStripTV.Items[0].Tag = "deletearchivioangolare-" + tipo_elenco[1];
                    contextMenuStripTV.Items[0].Visible = true;
                    contextMenuStripTV.Items[0].Image = imageListIco.Images[1];

                    contextMenuStripTV.Items[1].Text = "aggiungi nuovo";
                    contextMenuStripTV.Items[1].Tag = "addnewarchivioangolare-" + tipo_elenco[1];
                    contextMenuStripTV.Items[1].Visible = true;

                    break;
                case "connettore":
                    break;
                case "bloccopiastre":
                    break;
                case "bloccoancoraggio":
                    break;
                // Keys not listed in this switch also set the strip's Visible to false.
                default:
                    contextMenuStripTV.Visible = false;
                    break;
            }
            // Shows the caption item 0 had before this rebuild.
            RTB1.Text = S_mem;
            return;
        }
        private void msTV11ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] tipo = { "" };

            // Splits the item's Tag on '-'. A null Tag makes ToString throw a
            // NullReferenceException.
            tipo = msTV11.Tag.ToString().Split(new char[] { '-' });
        }
        private void msTV12ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] tipo = { "" };

            tipo = msTV12.Tag.ToString().Split(new char[] { '-' });
        }
        private void msTV13ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] tipo = { "" };

            tipo = msTV13.Tag.ToString().Split(new char[] { '-' });
        }
        private void msTV14ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] tipo = { "" };

            // Splits the Tag the same way as the items above, then redraws the union with a null
            // argument.
            tipo = msTV14.Tag.ToString().Split(new char[] { '-' });

            disegna_unione(null);
        }
        private void msTV15ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] tipo = { "" };

            // Same as the previous handler: split the Tag on '-', then redraw the union with a
            // null argument.
            tipo = msTV15.Tag.ToString().Split(new char[] { '-' });

            disegna_unione(null);
        }
        private void msTV3_Changed(object sender, EventArgs e)
        {
        }
        private void selezionaASchermoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The figure found here is replaced below by the lookup at the point returned from
            // VD1.Utility.GetPoint.
            vdFigure va = (vdFigure)VD1.ActiveDocument.Get3dEntityFromPOINT("USER");
            object p1 = VD1.Utility.GetPoint();
            string tt = "";
            va = VD1.ActiveDocument.Get3dEntityFromPOINT(p1);
            if (va != null)
            {
                // A null label counts as empty, so the message box appears only for a figure with
                // a non-empty label.
                tt = va.Label ?? "";
            }

            if (tt.Length > 0)
            {
                MessageBox.Show(tt);
            }
        }
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            disegna_unione(null);
        }
        /// <summary>
        /// Runs the property strip commands. An untagged item gets its caption plus "-0" as a tag,
        /// so "conferma" dispatches as "conferma-0" and is not dropped.
        /// </summary>
        private void menuStripTV_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null) e.ClickedItem.Tag = e.ClickedItem.Text + "-0";

            string[] comando = { "" };
            comando = e.ClickedItem.Tag.ToString().Split(new char[] { '-' });
            int n1 = 0;
            string s1 = "";

            if (comando.GetLength(0) > 0) s1 = comando[0];
            // Each part is read only if it exists, so a tag with no '-' leaves n1 at 0.
            if (comando.GetLength(0) > 1) n1 = clFunctionsGen.func_converti_string_to_int(comando[1]);

            if (s1 == "") { return; }

            if (comando[0] == "progetto_datigen")
            {
                compila_PG1("progetto_datigen", 0, 0);
            }
            
            // Material commands are told apart by caption. "conferma" stores a new material from
            // the grid and reloads the grid and strip with the returned id; "inserisci nuovo"
            // loads both with id 1000.
            if (comando[0] == "matlegno")
            {
                if (e.ClickedItem.Text == "conferma")
                {
                    int newID = nuovo_materialelegno_daPG1();
                    compila_PG1("matlegno", newID, 0);
                    compila_msTV("matlegno", newID);
                }
                else if (e.ClickedItem.Text == "inserisci nuovo")
                {
                    compila_PG1("matlegno", 1000, 0);
                    compila_msTV("matlegno", 1000);
                }
            }
        }
        private void msTV2_Click(object sender, EventArgs e)
        {
        }
        private void msTV3_Click(object sender, EventArgs e)
        {
        }

        #endregion
        #region cms
        /// <summary>
        /// A null Tag is ignored; otherwise the command string goes to cmsTVman.
        /// </summary>
        private void cmsTV1_Click(object sender, EventArgs e)
        {
            if (cmsTV1.Tag == null) return;
            cmsTVman(cmsTV1.Tag.ToString());
        }
        /// <summary>
        /// Tags with fewer than two '-' parts are ignored, and only "deleteparete" acts. Example:
        /// "deleteparete-8" calls elimina_elemento("parete", 8).
        /// </summary>
        private void cmsTVman(string tag)
        {
            string[] tipo_elenco = tag.Split(new char[] { '-' });
            if (tipo_elenco.GetLength(0) < 2) return;
            int n_id = clFunctionsGen.func_converti_string_to_int(tipo_elenco[1]);
            switch (tipo_elenco[0])
            {
                case "deleteparete":
                    elimina_elemento("parete", n_id);
                    break;
            }
        }
        #endregion
        #region menuStrip1
        /// <summary>
        /// Items without a Tag are ignored. The raw tag is echoed to the status bar and to RTB1
        /// before dispatch.
        /// </summary>
        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null) return;
            string[] elenco = { "" };
            elenco = e.ClickedItem.Tag.ToString().Split(new char[] { '-' });

            statusbar_VD1_label.Text = e.ClickedItem.Tag.ToString();
            RTB1.Text = e.ClickedItem.Tag.ToString();
            // Exact, case-sensitive match on the whole tag, separate from the lowercased switch
            // below.
            if (e.ClickedItem.Tag.ToString() == "progetto_recente")
            {
                MessageBox.Show("hurraH");
            }
            string gg = elenco[0];
            string uu = "";
            if (elenco.GetLength(0) > 1)
            {
                uu = elenco[1];
            }
            switch (gg.ToLower())
            {
                // For recent projects, the value taken from the tag is replaced by the item
                // caption, and that caption is passed to apri_progetto.
                case "progettorecente":
                    {
                        uu = e.ClickedItem.Text;
                        apri_progetto(uu, "");
                    }
                    break;
            }
        }
        /// <summary>
        /// The clicked caption itself is used as the project to open.
        /// </summary>
        private void progettiRecentiToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            apri_progetto(e.ClickedItem.Text, "");
        }
        /// <summary>
        /// Does nothing without a current union. The flag is forced on only for this call and is
        /// then set from the project settings, not back to its earlier value.
        /// </summary>
        private void verificaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (UnioneGlob == null) return;
            VerificaAutomatica = true;
            verifica_geometria_unione(UnioneGlob, ref VD1);
            VerificaAutomatica = frmMain.Progetto.settings.VerAuto;
        }
        private void settingsVerificaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the settings form on the shared Settings object without blocking the main
            // form.
            frmSettings f = new frmSettings(Settings);
            f.Show();
        }
        private void mappeINGVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            compila_PG1("param_stampa", 0, 0);
        }
        private void archivioMaterialiToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void caricoNeveToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void solaiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The key uses a space, unlike the underscore names found in node tags.
            compila_TV("archivio solai");
        }
        private void helpOnLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void PG1_PropertySortChanged(object sender, EventArgs e)
        {
        }
        private void VD1_CoordMouseMove(object sender, AxVDProLib5._DVdrawEvents_CoordMouseMoveEvent e)
        {
        }
        #endregion
        #region menu visualizzazione 3D
        /// <summary>
        /// Keeps exactly one view option checked: checking this one records it in Vis3D, applies it
        /// to VD2 and clears the other two. Unchecking only clears Vis3D and leaves the view on VD2
        /// as it is.
        /// </summary>
        private void VLEFT_Click(object sender, EventArgs e)
        {
            if (VLEFT.Checked == true)
            {
                Vis3D = "VLEFT";
                VD2.CommandAction.View3D("VLEFT");
                VFRONT.Checked = false;
                VISW.Checked = false;
                return;
            }
            Vis3D = "";
        }
        /// <summary>
        /// Mirrors VLEFT_Click for the front view, clearing the other two options.
        /// </summary>
        private void VFRONT_Click(object sender, EventArgs e)
        {
            if (VFRONT.Checked == true)
            {
                Vis3D = "VFRONT";
                VD2.CommandAction.View3D("VFRONT");
                VISW.Checked = false;
                VLEFT.Checked = false;
                return;
            }
            Vis3D = "";
        }
        #endregion
        /// <summary>
        /// Opens the embedded web form in its "homesw" mode without blocking.
        /// </summary>
        private void softwareSiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmWeb web = new frmWeb();
            web.modo = "homesw";
            web.Show();
        }
        /// <summary>
        /// Maps a fixed key to a web address and opens it through Process.Start. Each test is
        /// separate and the keys are distinct, so at most one sets the path. An unknown key leaves
        /// the path empty and returns without opening anything.
        /// </summary>
        private void apri_web_componenti(string tipo)
        {
            string path = "";

            // Several keys build their address by adding a sub-path or fragment to this base.
            string root= "http://www.rothoblaas.it/prodotti/fissaggio";

            if (tipo=="hilti_ancoranti_chimici")
            {   path = "https://www.hilti.it/c/CLS_FASTENER_7135/CLS_CHEMICAL_ANCHORS_7135";                              
            }
            if (tipo == "hilti_ancoranti_meccanici")
            {
                path = "https://www.hilti.it/c/CLS_FASTENER_7135/CLS_MECHANICAL_ANCHORS_7135";              
            }
            if (tipo == "rothoblaas_angolari")
            {
                path = root+"/piastre-e-connettori"; 
            }
            if (tipo == "rothoblaas_rothofixing")
            {
                path = root;
            }
            if (tipo == "rothoblaas_WT")
            {
                path = root+"/viti";
            }

            if (tipo == "rothoblaas_scarpe")
            {                
                path = root + "#p.documentazione-tecnica.scarpe";
            }
            if (tipo == "rothoblaas_staffe_scomparsa")
            {
                path = root+"/piastre-e-connettori/giunzioni-a-scomparsa";
            }
            if (tipo == "carico_neve")
            {
                path = "https://www.studiosoftware.example/sw/app/helpsw.php?help=calcNeve";
            }
            if (tipo == "listino")
            {
                path = "https://www.studiosoftware.example/sw/index.php?mode=offerte";
            }
            // Videos open in the embedded web form and return before the external launch below.
            if (tipo == "filmati")
            {
                path = "https://www.studiosoftware.example/sw/index.php?mode=filmati&sw=legno&sw2";
                frmWeb web = new frmWeb();
                web.modo = "filmati_legno";
                web.Show();
                return;
            }
            if (path == "")
            {
                return;
            }
            System.Diagnostics.Process process1 = new System.Diagnostics.Process();

            process1.StartInfo.FileName = path;
            // Any exception from the launch is swallowed, so a failed launch shows nothing to the
            // user.
            try
            {
                process1.Start();
            }
            catch
            {
            }
        }
        private void tsbTop_cboVer_Click(object sender, EventArgs e)
        {
        }
        private void tsbTop_cboVer_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void tsbTop_spettri_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Moves the combo box to the next entry and stops at the last one. Example: with 3
        /// entries, index 1 moves to 2 and index 2 stays put; with no selection (-1) it moves to 0.
        /// </summary>
        private void tsbTop_fwdVer_Click(object sender, EventArgs e)
        {
            if (tsbTop_cboTipoNodoInsert.SelectedIndex < tsbTop_cboTipoNodoInsert.Items.Count - 1)
                tsbTop_cboTipoNodoInsert.SelectedIndex = (tsbTop_cboTipoNodoInsert.SelectedIndex + 1);
        }
        private void tsbTop_bckVer_Click(object sender, EventArgs e)
        {
            // Ends with panel 1 shown and panel 2 collapsed, whatever the state was before.
            split_VDRep_scelta.Panel2Collapsed = true;
            split_VDRep_scelta.Panel1Collapsed = false;
        }

        private void toolStripButton18_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Gates report printing in "struttura_PF" mode. Example: tipo 0, Auth_PF 0 and Auth 1 show
        /// the demo message and return. Auth_PF 3 routes to Check_Stampe_demo("pf"). Every other
        /// case, including other modes or Auth 3, goes to check_login("stampa").
        /// </summary>
        private void reportVerificheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string ms = "";
            if (Auth_PF == 0 && Glob_mode == "struttura_PF")
            {
                if (struttura_platformframe.tipo == 0 && Auth != 3)
                {
                    ms = "Modulo platform-frame in versione demo: \n la stampa della relazione non è attiva.\n\n";
                    MessageBox.Show(ms);
                    return;
                }
            }
            // Same check for tipo 1 structures, using Auth_BH.
            if (Auth_BH == 0 && Glob_mode == "struttura_PF")
            {
                if (struttura_platformframe.tipo == 1 && Auth != 3)
                {
                    ms = "Modulo blockhaus in versione demo: \n la stampa della relazione non è attiva.\n\n";
                    MessageBox.Show(ms);
                    return;
                }
            }
            // Reached only when neither block above returned; a module flag of 3 takes the demo
            // print path before the login check.
            if (Auth_PF == 3 && Glob_mode == "struttura_PF" && struttura_platformframe.tipo == 0)
            {
                Check_Stampe_demo("pf");
            }
            else if (Auth_BH == 3 && Glob_mode == "struttura_PF" && struttura_platformframe.tipo == 1)
            {
                Check_Stampe_demo("bh");
            }
            else
            {
                check_login("stampa");	
            }
        }
    }
}
