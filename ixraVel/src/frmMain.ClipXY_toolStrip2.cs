/*
 * Event handlers for the main form's menus and toolbars. They open component web pages and data
 * forms, fill the property grid with platform-frame wall data, toggle layer visibility in the VD2
 * drawing, clip the plan view to a user-drawn rectangle, save the project and open the work
 * directory. They share form-level state: Progetto, struttura_platformframe, parete_PF_glob,
 * UnioneGlob, Glob_mode, the property-grid selectors vocePG_paretePF/vocePG_paretePF_2, and
 * BoxClipXY. ClipXY writes BoxClipXY and then redraws the platform-frame structure through
 * disegna_struttura_platform_frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        private void giunzioniaScomparsaToolStripMenuItem_Click(
            object sender,
            EventArgs e
        )
        {
            // The key string is passed unchanged to apri_web_componenti, which picks the page from
            // it; the three sibling handlers below differ only in this key.
            apri_web_componenti("rothoblaas_staffe_scomparsa");
        }

        private void catalogoRothofixingToolStripMenuItem_Click(
            object sender,
            EventArgs e
        )
        {
            apri_web_componenti("rothoblaas_rothofixing");
        }

        private void archivioWebComponentiToolStripMenuItem_Click(
            object sender,
            EventArgs e
        )
        {
            // The form opens non-modally, and its modo value selects which archive it shows; the
            // spelling of the key must match what frmData expects.
            var f = new frmData { modo = "archivio_componenenti_ANCORANTI" };
            f.Show();
        }

        private void ms14ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Tag carries the action, so an item with no Tag does nothing.
            if (ms14ToolStripMenuItem.Tag == null)
                return;
            var mode = ms14ToolStripMenuItem.Tag.ToString();
            // Only this exact tag value is handled; any other Tag falls through silently.
            if (mode == "paretePF_geometria_aperture-0") {
                // Both grid selectors are set before compila_PG1_paretePF so the grid's state
                // matches the section just loaded; the second selector is cleared.
                vocePG_paretePF = "geometria_geometria_aperture";
                vocePG_paretePF_2 = "";
                compila_PG1_paretePF(vocePG_paretePF);
            }
        }

        private void apriINGVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The form is shown modeless, so the handler is attached before Show to catch every
            // event the map raises.
            var frm = new frmMappaINGV();
            // associazione del metodo all'evento
            frm.CommunicateEvent += ComminicateFrm;
            // When no latitude is set yet, it is set to 42 before the map is shown, so the map
            // form starts from that value.
            if (Progetto.ParametriCalcolo.latitudine == 0)
                Progetto.ParametriCalcolo.latitudine = 42;
            frm.Show();
        }

        private void testDownloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same pattern as the map form: subscribe ComminicateFrm, then show modeless.
            var f = new frmDownload();
            // associazione del metodo all'evento
            f.CommunicateEvent += ComminicateFrm;
            f.Show();
        }

        private void rothoblaasToolStripMenuItem_Click(object sender, EventArgs e) { }

        private void linkUtiliToolStripMenuItem_Click(object sender, EventArgs e) { }

        private void caricoNeveToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            apri_web_componenti("carico_neve");
        }

        private void tsbPF_showCarichi_Click(object sender, EventArgs e)
        {
            // The wall and the structure's floor list go by reference, so both may be changed
            // before the grid is filled with the "carichi" section.
            clFunctionsGen.paretePF_add_solaio_new(ref parete_PF_glob, ref struttura_platformframe.SolaiLegno, 1);
            vocePG_paretePF = "carichi";
            vocePG_paretePF_2 = "";
            compila_PG1_paretePF("carichi");
        }

        private void strutturaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The structure check runs only in platform-frame structure mode; in any other mode
            // the click has no effect.
            if (Glob_mode == "struttura_PF") {
                verifica_struttura_PF();
                var tipo = struttura_platformframe.tipo;
            }
        }

        private void combinazioniDiCalcoloToolStripMenuItem_Click(
            object sender,
            EventArgs e
        )
        {
            // With calcolo_sismico_opt equal to 2, the general calculation data grid is shown
            // instead of the load-combination form.
            if (Progetto.ParametriCalcolo.calcolo_sismico_opt == 2) {
                compila_PG1("dati_calcolo_generali", 0, 0);
                return;
            }
            apri_frmData("combinazioni_carico");
        }

        private void visualizzaCondizioniCaricoToolStripMenuItem_Click(
            object sender,
            EventArgs e
        )
        {
            // The conditions check needs a loaded platform-frame structure; outside that mode it
            // is skipped, and the grid is still filled with the load conditions.
            if ((Glob_mode == "struttura_PF") && (struttura_platformframe != null)) {
                // Option 2 (walls-only checks) stops here with a message, before the grid is
                // filled.
                if (Progetto.ParametriCalcolo.calcolo_sismico_opt == 2) {
                    MessageBox.Show("Condizioni di calcolo non disponibili per opzione di calcolo con solo verifiche pareti");
                    return;
                }
                struttura_platformframe.verifica_condizioni_calcolo(ref Progetto.ParametriCalcolo);
            }
            compila_PG1("condizioni_carico", 0, 0);
        }

        private void scarpeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only in test mode is the shoe archive shown in the tree view; otherwise a notice is
            // shown.
            if (modeTest) {
                compila_TV("archivio_componenti_scarpe");
                return;
            }
            MessageBox.Show("archivio in fase di completamento");
        }

        private void tsb_sw_import_Click(object sender, EventArgs e)
        {
            frmImportCDS_Show("");
        }

        private void tsb_strutturaPF_VD2_3D_all_Click(object sender, EventArgs e)
        {
            // The view mode is set first so the redraw that follows uses the full 3D view.
            func_imposta_ViewPF("3dall");
            disegna_struttura_platform_frame(
                ref struttura_platformframe,
                ref VD2,
                false
            );
        }

        /// <summary>
        /// On "on", switches to a top wireframe view and asks the user for a rectangle; if the
        /// command fails, the saved view Vis3D is restored and zoomed to extents. Otherwise the
        /// last entity in the document is read as that rectangle, its corners are stored in
        /// BoxClipXY, and the structure is redrawn. On "off", BoxClipXY is replaced and the
        /// structure redrawn. Any other mode does nothing.
        /// </summary>
        private void ClipXY(string mode)
        {
            if (mode == "on") {
                VD2.CommandAction.View3D("VTOP");
                VD2.CommandAction.View3D("WIRE");
                statusbar_VD1_label.Text = "indica a video i due estremi del rettangolo che delimita la vista in pianta";
                var ok = VD2.CommandAction.CmdRect(
                    "USER",
                    "USER"
                );
                // A false result from CmdRect leaves BoxClipXY untouched and only restores the
                // previous view.
                if (ok == false) {
                    VD2.CommandAction.View3D(Vis3D);
                    VD2.CommandAction.Zoom("E", 0, 0);
                }
                else {
                    var r =
                        (VDProLib5.vdRect)VD2.ActiveDocument.Entities.Last;
                    if (r != null) {
                        VD2.CommandAction.View3D(Vis3D);
                        VD2.CommandAction.View3D(VisRender);
                        // BoxClipXY holds [minX, minY, maxX, maxY] of the picked rectangle.
                        BoxClipXY = new double[4];
                        var p = (double[])r.InsertionPoint;
                        // Width and height can be negative depending on drag direction, so Min/Max
                        // normalise the corners; insertion (10,5), width -4, height 3 gives box
                        // [6,5,10,8].
                        BoxClipXY[0] = p[0] + Math.Min(0, r.Width);
                        BoxClipXY[1] = p[1] + Math.Min(0, r.Height);
                        BoxClipXY[2] = p[0] + Math.Max(0, r.Width);
                        BoxClipXY[3] = p[1] + Math.Max(0, r.Height);
                        disegna_struttura_platform_frame(
                            ref struttura_platformframe,
                            ref VD2,
                            false
                        );
                    }
                    VD2.CommandAction.Zoom("E", 0, 0);
                }
            }

            if (mode == "off") {
                // A one-element array replaces the four-value box before the redraw.
                BoxClipXY = new double[1];
                disegna_struttura_platform_frame(
                    ref struttura_platformframe,
                    ref VD2,
                    false
                );
            }
        }

        /// <summary>
        /// Dispatches toolbar clicks by the item's Tag string; items without a Tag are ignored.
        /// </summary>
        private void toolStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null)
                return;
            var mode = e.ClickedItem.Tag.ToString();
            VDProLib5.vdLayer l;
            switch (mode) {
                // Each visibility case flips the Frozen flag of one layer and redraws; if the
                // layer is not found, nothing changes.
                case "vis_solai_onoff":
                    l = VD2.ActiveDocument.Layers.FindName(Layer_solai);
                    if (l == null)
                        break;
                    {
                        // The flag is read once into on_off, so exactly one of the two following
                        // tests fires and the layer is toggled once.
                        var on_off = l.Frozen;
                        if (on_off == true)
                            l.Frozen = false;
                        if (on_off == false)
                            l.Frozen = true;
                        VD_redraw(ref VD2);
                        VD2.Refresh();
                    }
                    break;
                case "travi_legno_on_off":
                    l = VD2.ActiveDocument.Layers.FindName(Layer_travi);
                    // In joint ("nodi") mode the timber-beam layer name comes from a new clTrave's
                    // layername instead of Layer_travi.
                    if (Glob_mode == "nodi") {
                        var t00 = new clTrave();
                        l = VD2.ActiveDocument.Layers.FindName(t00.layername);
                    }
                    if (l == null)
                        break;
                    {
                        var on_off = l.Frozen;
                        if (on_off)
                            l.Frozen = false;
                        if (!on_off)
                            l.Frozen = true;
                        VD_redraw(ref VD2);
                        VD2.Refresh();
                    }
                    break;
                case "aste_ca_on_off":
                    // A throwaway clAstaCA instance supplies the layer name of the concrete
                    // members.
                    var t0 = new clAstaCA();
                    l = VD2.ActiveDocument.Layers.FindName(t0.layername);
                    if (l == null)
                        break;
                    {
                        var on_off = l.Frozen;
                        if (on_off)
                            l.Frozen = false;
                        if (!on_off)
                            l.Frozen = true;
                        VD_redraw(ref VD2);
                        VD2.Refresh();
                    }
                    break;
                case "clipXY_on":
                    ClipXY("on");
                    break;
                case "clipXY_off":
                    ClipXY("off");
                    break;
                // When the loads button is unchecked, the drawn beam reference systems are deleted
                // with argument 2. When it is checked, they are drawn only if the grid currently
                // shows a "carichitrave|" tag and a joint is loaded.
                case "SistRif_carichi_on_off":
                    if (tsb_carichiTrave_OnOff.Checked == false)
                        clFunctionDisegna.delete_disegno_sistrif_travi_gen(
                            ref VD2,
                            2
                        );
                    if ((tsb_carichiTrave_OnOff.Checked == true) && (PG1.Tag != null)
                                                                 && (UnioneGlob != null) && PG1.Tag.ToString().StartsWith("carichitrave|")) {
                        var tag = PG1.Tag.ToString();
                        // Fields 2 and 3 of the tag give the beam and joint numbers; with
                        // "carichitrave|a|12|3" the beam is 12 and the joint is 3. A tag with four
                        // or fewer parts draws nothing.
                        var vtag = tag.ToString().Split(
                            '|'
                        );
                        if (vtag.Length > 3) {
                            var numTrave = clFunctionsGen.func_converti_string_to_int(
                                                vtag[2]
                                            );
                            var numUnione = clFunctionsGen.func_converti_string_to_int(
                                                vtag[3]
                                            );
                            var t = clFunctionsGen.func_Find_trave_legno(
                                                "",
                                                numTrave,
                                                ref UnioneGlob.travi
                                            );
                            // Transformations are passed only in joint mode; otherwise null goes
                            // to the drawing call.
                            List<double[]> Transformations = null;
                            if ((Glob_mode == "nodi") && (UnioneGlob != null))
                                Transformations = UnioneGlob.Transformations;
                            // Stresses are drawn only for a beam that was found and whose esiste
                            // flag is 1.
                            if ((t != null) && (t.esiste == 1))
                                clFunctionDisegna.disegna_Sollecitazioni_Trave(
                                    ref t,
                                    numUnione,
                                    -1,
                                    ref VD2,
                                    Glob_mode,
                                    0,
                                    Transformations
                                );
                        }
                    }
                    break;
            }

            // This runs after the switch, so any tag starting with "pareti" also refreshes the
            // wall-type colour map.
            if (mode.StartsWith("pareti"))
                visualizza_risultati_struttura_LH(0, 0, "colormap_parete_tipo");
        }

        private void blocchiVD1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            VD1.CommandAction.CmdInsertBlockDialog();
        }

        private void scarpeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            apri_web_componenti("rothoblaas_scarpe");
        }


        private void toolStripButton29_Click_2(object sender, EventArgs e) { }

        private void salvaToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Auth values 0 and 3000 only add a warning; the save still goes ahead.
            if ((Auth == 0) || (Auth == 3000)) {
                MessageBox.Show(
                    "Attenzione! I progetti salvati con la versione demo possono essere riaperti" +
                    " solo con una versione con licenza.",
                    "Waring demo!",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
            }

            var filename = Progetto.filename;
            // The temporary project file is never passed as the save target; Salva_con_nome
            // receives an empty name instead.
            if (filename == FilePrjTemp)
                filename = "";
            Salva_con_nome(filename);
        }

        private void apriDirectoryLavoroToolStripMenuItem_Click(
            object sender,
            EventArgs e
        )
        {
            var dir = Progetto.DirWork;
            // Process.Start on a folder path opens it in the shell; a failure is reported with the
            // exception text rather than thrown.
            if (Directory.Exists(dir)) {
                try {
                    System.Diagnostics.Process.Start(dir);
                }
                catch (Exception ex) {
                    MessageBox.Show(
                        "Impossibile aprire la directory di lavoro:\n " +
                        dir +
                        "\n " +
                        ex.Message
                    );
                }
            }
            else {
                MessageBox.Show(
                "Impossibile aprire la directory di lavoro:\n " +
                dir +
                "\n directory inesistente"
                );
            }
        }

        private void tsbPF_disegna_paretePF_sup_CheckedChanged(object sender, EventArgs e)
        {
            // Checked draws the combined 2D wall view on VD1, unchecked the single wall; each
            // click of the toggle redraws.
            if (tsbPF_disegna_paretePF_sup.Checked)
                disegna_Megaparete_PF_2D(
                    parete_PF_glob,
                    ref VD1,
                    true,
                    true
                );
            else
                disegna_parete_PF_2D(
                    parete_PF_glob,
                    ref VD1,
                    true,
                    true,
                    false
                );
        }
        private void posMontantiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without a current wall nothing happens; otherwise only the report text is set.
            if (parete_PF_glob == null) return;
            RTB_report.Text = "Pos Montanti";
        }

        private void tsbPF_Interroga_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
            if (e.ClickedItem.Tag == null)
                return;

            // Any tag with the "paretePF_" prefix is handed unchanged to paretePF_interroga, and
            // the handler returns.
            if (e.ClickedItem.Tag.ToString().StartsWith("paretePF_")) {
                paretePF_interroga(e.ClickedItem.Tag.ToString());
                return;
            }

            switch (e.ClickedItem.Tag.ToString())
            {
                case "paretePF_stampa_posMontanti": { paretePF_interroga("paretePF_stampa_posMontanti"); } break;
                case "paretePF_stampa_scarichi": { paretePF_interroga("paretePF_stampa_scarichi"); } break;
                case "paretePF_stampa_soll_x_condizioni": { paretePF_interroga("paretePF_stampa_soll_x_condizioni"); } break;
                case "paretePF_stampa_soll_x_combinazioni": { paretePF_interroga("paretePF_stampa_soll_x_combinazioni"); } break;
            }
        }
    }
}
