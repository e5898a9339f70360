/*
 * Produces DXF drawing sheets for a structural project and exports bitmaps of the drawing control.
 * stampa_esecutivi_singoli follows Glob_mode and its mode argument to draw each piece in turn on
 * VD1: the fixed-line plan, floor plans, walls and floor slabs in "struttura_PF" mode, or
 * connections in "nodi" mode. It labels and rescales each piece, then passes it to stampa_dxf,
 * which saves the document into DirTmp, moves the file to its target folder and can post-correct
 * it. Progress is appended to a text log shown in RTB_verifica, and Progetto.settings supplies the
 * scales, text heights and colour options that both methods read. The bitmap helpers render the
 * current drawing extents to image files, and the menu handlers at the end hand off to the project
 * save and open routines.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Diagnostics;
using VDProLib5;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Writes one DXF per drawing into Progetto.DirWork/tavole_dxf/esecutivi_pareti, or into
        /// esecutivi_nodi in "nodi" mode. It returns {label, file base name} pairs. With mode "",
        /// the struttura_PF run draws the fixed-line plan, floor plans, walls and slabs.
        /// "pianta_fili_fissi" limits it to the fixed-line plan and "piante_piani" to floor plans.
        /// bopendir opens the folder at the end, btestipiante adds title texts (and frames in nodi
        /// mode), and btextscala adds "scala 1 : N" captions. Returns null when the user cancels
        /// the overwrite prompt.
        /// </summary>
        private List<string[]> stampa_esecutivi_singoli(string mode = "", 
                                                        bool bopendir = true,  
                                                        bool btestipiante = true, 
                                                        bool btextscala = true)
        {
            int j;
            string sfiles, snew, sfile, snome, stext, layer_name, layer_tabelle;
            vdText testo;
            vdRect rettangolo;
            vdLayer layer;
            Boolean bwrite;
            // Single insertion point reused for every text and rectangle; each use sets both
            // coordinates again before the call.
            double[] pb = new double[2];
            
            //--------------------  inizializzazioni locali
            string s;
            DialogResult dlg;
            double scale = 1; double str;

            // Entries are added before their DXF is saved, so an entry stays in the returned list
            // even when that save throws and only a message is shown.
            List<String[]> list_esecutivi = new List<String[]>();
            // Without the calculation XML the method warns and returns the empty list before
            // changing the cursor, the view or any files.
            if (Glob_mode == "struttura_PF" && !File.Exists(fileXML_DatiCalcolo))
            {
                s = "Struttura non calcolata.\n\n" +
                    "Lanciare prima il calcolo per il dimensionamento delle connessioni.";
                MessageBox.Show(s,
                                "disegno pareti",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return list_esecutivi;
            }
            this.Cursor = Cursors.WaitCursor;
            AxVDProLib5.AxVDPro VD_vista = (Glob_mode == "nodi" ? VD1 : VD1);
            // Sets the view with the "VTOP" and "WIRE" options before any drawing, so extents and
            // saved files are taken from that view.
            clFunctionDisegna.VD_imposta_vista(ref VD_vista, 
                                                "VTOP", 
                                                "WIRE", false);

            try
            {
                //--------------------  imposto dimensione scala per le quotature
                layer_tabelle = "tabelle";
                // The "tabelle" layer is looked up by name and created only when missing, so
                // repeated runs reuse one layer; the frame rectangles of the nodi branch go on it.
                layer = VD_vista.ActiveDocument.Layers.FindName(layer_tabelle);
                if (layer == null) layer = VD_vista.ActiveDocument.Layers.Add(layer_tabelle);
                layer.Label = layer_tabelle;
                layer.PenColor.StringValue = "(200,200,200)";

                pb[0] = 0d; pb[1] = 0d;

                // Non-positive scales are written back as 1 in the project settings, so the
                // divisions below never divide by zero or flip the drawing; e.g. a setting of 50
                // gives scale 0.02.
                if (Progetto.settings.tavole_dxf_scala <= 0)
                    Progetto.settings.tavole_dxf_scala = 1;
                if (Progetto.settings.tavole_dxf_scala_piante <= 0)
                    Progetto.settings.tavole_dxf_scala_piante = 1;
                scale = 1d / Progetto.settings.tavole_dxf_scala;
                double scale_p = 1d / Progetto.settings.tavole_dxf_scala_piante;
                imposta_DimStylePiante(ref VD_vista, Progetto.settings.tavole_dxf_scala_piante, "noth");


                // The exe distances must hold exactly two values; any other length is replaced by
                // {50, 50} in the settings themselves.
                if (Progetto.settings.tavole_dxf_distexe.Length != 2)
                    Progetto.settings.tavole_dxf_distexe = new double[] { 50, 50 };
                str = Math.Max(1, Math.Floor(200 * scale_p));
                str = Progetto.settings.tavole_dxf_Htext;
                //--------------------  imposto dimensione testo
                str = Progetto.settings.tavole_dxf_quote_Htext;
                bwrite = true;

                // str ends up as the text height tavole_dxf_Htext; it sets caption height and the
                // gap below drawings (2 or 3 times str) in the struttura_PF branch.
                str = Progetto.settings.tavole_dxf_Htext * 1;
                // The target folder is tavole_dxf/esecutivi_pareti under the work directory,
                // replaced by esecutivi_nodi in nodi mode.
                sfile = System.IO.Path.Combine(Progetto.DirWork, "tavole_dxf");
                snew = System.IO.Path.Combine(sfile, "esecutivi_pareti");
                if (Glob_mode == "nodi")
                {
                    sfile = System.IO.Path.Combine(Progetto.DirWork, "tavole_dxf");
                    snew = System.IO.Path.Combine(sfile, "esecutivi_nodi");
                    str = Progetto.settings.tavole_dxf_Htext;
                }
                // Only full runs ask about an existing folder. Cancel returns null, Yes deletes
                // and recreates the folder, and No keeps old files, which are overwritten by name
                // as new ones are saved. The two partial modes skip the prompt and delete only the
                // files they will rewrite. The cursor goes back to Default while the dialog is
                // open.
                if (Directory.Exists(snew) && mode != "pianta_fili_fissi" && mode != "piante_piani")
                {
                    this.Cursor = Cursors.Default;
                    // Backslashes in the shown path are replaced by double-quote characters in the
                    // message text.
                    snome = "Nella directory " + snew.Replace(@"\", @"""") + " sono presenti dei file.\n";
                    snome += "Vuoi eliminare tutti i file esistenti (SI) o mantenerli (NO)?\n\n";

                    dlg =
                        MessageBox.Show(snome,
                                        "creazione file esecutivi",
                                        MessageBoxButtons.YesNoCancel,
                                        MessageBoxIcon.Question);
                    if (dlg == DialogResult.Cancel) return null;
                    if (dlg == DialogResult.Yes)
                    {
                        Directory.Delete(snew, true); Directory.CreateDirectory(snew);
                    }
                    this.Cursor = Cursors.WaitCursor;
                }
                // se è  "pianta_fili_fissi" controllo se esiste il file e lo elimino
                if (Glob_mode == "struttura_PF" && mode == "pianta_fili_fissi")
                {
                    string str_file =  System.IO.Path.Combine(snew, "pianta_fili_fissi.dxf");
                    if (File.Exists(str_file))
                    {
                        bwrite = true;
                        try
                        {
                            File.Delete(str_file);
                            bwrite = false;
                        }
                        catch (Exception e)
                        { MessageBox.Show("Impossibile sovrascrivere il file " + str_file + " esistente.\n" +
                                          "Verificare che non sia aperto in un altro processo.",
                                          "warning creazione file",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error); }
                        if (bwrite) return list_esecutivi;
                    }
                }
                //--------------------  elimino i file esistenti delle "piante dei piani"
                if (Glob_mode == "struttura_PF" && mode == "piante_piani" && struttura_platformframe != null)
                {
                    if (Directory.Exists(snew))
                    {
                        foreach(clPiano p in struttura_platformframe.Piani)
                        {
                            s = "pianta_piano_" + p.numero.ToString() + ".dxf";
                            s = System.IO.Path.Combine(snew, s);
                            bwrite = true;
                            if (File.Exists(s))
                            {
                                bwrite = true;
                                try
                                {
                                    File.Delete(s);
                                    bwrite = false;
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show("Impossibile sovrascrivere il file " + s + " esistente.\n" +
                                                      "Verificare che non sia aperto in un altro processo.",
                                                      "warning creazione file",
                                                      MessageBoxButtons.OK,
                                                      MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }
                // se non esiste la directory la creo
                if (!Directory.Exists(snew)) Directory.CreateDirectory(snew);

                //--------------------  cancello tutta la grafica corrente
                clear_VD1();
                bwrite = true;
                string esecutivo_id_new = "";
                // sfiles is the running progress log. "....." is appended while work goes on and "
                // FINE" when the run ends.
                sfiles = "STAMPA ESECUTIVI SINGOLI:\n\n";
                RTB_verifica.Text = sfiles + ".....";
                DirectoryInfo dinfo = new DirectoryInfo(snew);
                // Collects the labels given to added titles and frames.
                List<string> list_texts_id = new List<string>();
                layer_name = "";
                if (Glob_mode == "struttura_PF")
                {
                    //-------------------- elimino i dati della parete se presente (capita al ricalcolo)
                    parete_PF_glob = new clParete_PlatformFrame();
                    parete_PF_glob = null;
                    if (mode == "" || mode == "pianta_fili_fissi")
                    {
                        //--------------------  pianta fili fissi
                        clear_VD1();
                        sfiles += "  - pianta fili fissi\n";
                        RTB_verifica.Text = sfiles + ".....";
                        // An empty returned id means nothing is saved for the fixed-line plan.
                        // Otherwise the id is both the list entry's file base name and the DXF
                        // file name.
                        esecutivo_id_new = disegna_pianta_fili_fissi(ref VD1, "full", 
                                                                            Progetto.settings.tavole_dxf_scala_piante, 
                                                                            true);
                        if (esecutivo_id_new != "")
                        {
                            layer_name = esecutivo_id_new;
                            list_esecutivi.Add(new string[] { "pianta fili fissi", esecutivo_id_new });
                            esecutivo_id_new = System.IO.Path.Combine(snew, esecutivo_id_new + ".dxf");
                            try
                            {
                                stampa_dxf(esecutivo_id_new, ref VD1);
                            }catch(Exception e) {
                                MessageBox.Show("Impossibile stampare la pianta dei fili fissi.\n\n" + 
                                                " Verificare di aver insixsania correttamente il converter DXF.\n\n" + e.Message); 
                            }
                        }
                    }
                    // In a full run a floor's plan is drawn only when tavole_dxf_opt_pianta_piano
                    // is 1, while "piante_piani" draws every floor. The walls of the same floor
                    // follow in this iteration unless mode is "piante_piani".
                    if (mode == "" || mode == "piante_piani") 
                    {
                        //--------------------  piante dei piani 
                        foreach (clPiano piano in struttura_platformframe.Piani)
                        {
                            // A failure while drawing a floor plan is reported and the loop
                            // continues; the wall loop sits outside this try, so that floor's
                            // walls are still attempted.
                            try
                            {
                                if (Progetto.settings.tavole_dxf_opt_pianta_piano == 1 || mode == "piante_piani")
                                {
                                    clear_VD1();

                                    // piano_attivo chooses the floor that
                                    // disegna_struttura_platform_frame_2D draws; only a positive
                                    // return leads to a title and a save.
                                    struttura_platformframe.piano_attivo = piano.numero;
                                    int n = disegna_struttura_platform_frame_2D(ref struttura_platformframe, ref VD1);
                                    if (n > 0)
                                    {
                                        sfiles = sfiles + "  - pianta piano " + piano.numero.ToString() + "\n";
                                        RTB_verifica.Text = sfiles + ".....";
                                        VD1.Refresh();
                                        VD1.Redraw();
                                        if (btestipiante)
                                        {
                                            // E.g. floor 2 with h_fond 3000 gives "PIANTA PIANO 2
                                            // - h 3 m", and with btextscala and scale 50 also "
                                            // (scala 1 : 50)". Math.Round uses round-half-to-even,
                                            // so 2500 gives 2.
                                            string scalaP = "PIANTA PIANO " + piano.numero.ToString() + "  - h "+
                                                Math.Round(piano.h_fond / 1000d) + " m";
                                            if (btextscala)
                                            {
                                                scalaP = scalaP + "   (scala 1 : " + Progetto.settings.tavole_dxf_scala_piante.ToString() + ")";
                                            }
                                            // Elements 0 and 1 of the extents are the lower-left x
                                            // and y; the title is put at the left edge, 2*str
                                            // below the bottom of the plan.
                                            double[] rbxy = (double[])VD1.ActiveDocument.GetBoundExtends();
                                            pb[0] = rbxy[0];
                                            pb[1] = rbxy[1] - 2 * str;
                                            testo = VD1.ActiveDocument.Entities.AddText(scalaP, pb, str);
                                            testo.LayerName = Layer_testi;
                                            testo.Label = "txt_piano_" + piano.numero.ToString();
                                            list_texts_id.Add(testo.Label);
                                            // Every entity, the title included, is scaled about P0
                                            // by 1/scale. A 1:50 plan has all coordinates
                                            // multiplied by 0.02. A scale of 1 is skipped because
                                            // the factor would be 1. The rescale sits inside the
                                            // btestipiante branch, so plans drawn without titles
                                            // keep their drawn size.
                                            if (Progetto.settings.tavole_dxf_scala_piante > 1)
                                            {
                                                double scala = 1 / Progetto.settings.tavole_dxf_scala_piante;
                                                foreach (vdFigure fig in VD1.ActiveDocument.Entities)
                                                {
                                                    fig.Scale(P0, scala);
                                                }
                                            }
                                            // Zooms to the rescaled extents before the save.
                                            VD1.CommandAction.Zoom("E");
                                        }
                                        // The layer name doubles as file base name,
                                        // pianta_piano_N.dxf, the same name deleted earlier in
                                        // "piante_piani" mode.
                                        layer_name = "pianta_piano_" + piano.numero.ToString();
                                        list_esecutivi.Add(new string[] {"pianta piano " + 
                                                                        piano.numero.ToString(), layer_name } );
                                        esecutivo_id_new = layer_name;
                                        //--------------------  salvo in formato dxf/dwg
                                        esecutivo_id_new = System.IO.Path.Combine(snew, esecutivo_id_new + ".dxf");
                                        try
                                        {
                                            stampa_dxf(esecutivo_id_new, ref VD1);
                                        }
                                        catch (Exception e)
                                        {
                                            MessageBox.Show("Impossibile stampare la pianta del piano " +
                                                            piano.numero.ToString() + "." + 
                                                            "\n\n Verificare di aver insixsania correttamente il converter DXF." +
                                                            "\n\n" + e.Message);
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show("Impossibile stampare la pianta del piano " + piano.numero.ToString() + " : \n" + e.Message);
                            }
                            // disegno solo la pianta
                            if (mode == "piante_piani") continue;

                            // Only walls on the current floor whose num_archivio_std is not -1 are
                            // drawn. Each one gets the dimension style reset and a geometry check
                            // before drawing, and a positive return from disegna_parete_PF_2D is
                            // needed for the save.
                            foreach (clParete_PlatformFrame pPF in struttura_platformframe.Pareti)
                            {
                                if (pPF.piano == piano.numero && pPF.num_archivio_std != -1)
                                {
                                    try
                                    {
                                        imposta_DimStyle(ref VD1);
                                        verifica_geometria_parete_PF(pPF, ref VD1, false);
                                        j = disegna_parete_PF_2D(pPF, ref VD1, true, true, true);
                                        if (j > 0)
                                        {
                                            if (btextscala)
                                            {
                                                stext = "   (scala 1 : " + Progetto.settings.tavole_dxf_scala.ToString() + ")";
                                                double[] rbxy = (double[])VD1.ActiveDocument.GetBoundExtends();
                                                pb[0] = 0;
                                                // The wall caption starts at x = 0, 3*str below the
                                                // lowest point of the drawing, and is scaled
                                                // together with the wall below.
                                                pb[1] = rbxy[1] - 3 * str;
                                                testo = VD1.ActiveDocument.Entities.AddText(stext, pb, str);
                                                testo.LayerName = Layer_testi;
                                            }
                                            if (Progetto.settings.tavole_dxf_scala > 1)
                                            {
                                                double scala = 1 / Progetto.settings.tavole_dxf_scala;
                                                foreach (vdFigure fig in VD1.ActiveDocument.Entities)
                                                {
                                                    fig.Scale(P0, scala);
                                                }
                                            }
                                            VD1.CommandAction.Zoom("E");
                                            VD1.Refresh();
                                            VD1.Redraw();
                                            //--------------------  creazione nome file dxf/dwg
                                            layer_name =
                                                   "parete_" + pPF.numero.ToString() +
                                                   "_piano" + pPF.piano.ToString() +
                                                   "_fili_" + pPF.filo_in.numero.ToString() + "-" +
                                                   pPF.filo_fin.numero.ToString();
                                            list_esecutivi.Add(new string[] {layer_name.Replace("_", " "), layer_name});
                                            sfiles = sfiles + "  - " + layer_name.Replace("_", " ") + "\n";
                                            RTB_verifica.Text = sfiles + ".....";
                                            esecutivo_id_new = layer_name;
                                            //--------------------  salvo in formato dxf/dwg
                                            esecutivo_id_new = System.IO.Path.Combine(snew, esecutivo_id_new + ".dxf");
                                            try
                                            {
                                                stampa_dxf(esecutivo_id_new, ref VD1);
                                            }catch(Exception e) {
                                                MessageBox.Show("Impossibile stampare l'esecutivo della parete " +
                                                                pPF.numero.ToString() + "." +
                                                                "\n\n Verificare di aver insixsania correttamente il converter DXF." +
                                                                "\n\n" + e.Message);
                                            }

                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        MessageBox.Show("Impossibile stampare l'esecutivo della parete " +
                                                        pPF.numero.ToString() + " : \n" + e.Message);

                                    }
                                }
                            }
                        }
                    }
                    // Slabs are drawn only in a full run. The list from List_solai_usati(0) is
                    // passed by reference to solai_verifica, which may change it before the loop,
                    // and each slab is drawn at P0 and saved.
                    if (mode == "")
                    {
                        //--------------------  stampo i disegni dei solai
                        System.Collections.Generic.List<clSolaioLegno> lista_solai = struttura_platformframe.List_solai_usati(0);
                        struttura_platformframe.solai_verifica(ref lista_solai, ref VD1);
                        foreach(clSolaioLegno sol in lista_solai)
                        {
                            clSolaioLegno solaio = sol;
                            disegna_solaio_2D(P0, ref solaio, "", ref VD1, true, true, true);
                                //--------------------  creazione nome file dxf/dwg
                                layer_name = "sezione_solaio_" + solaio.numero.ToString() + "_" + solaio.descrizione;
                            if (solaio.descrizione == "") layer_name += solaio.nome.Replace(" ", "_");
                            esecutivo_id_new = layer_name;
                                if (btextscala)
                                {
                                    stext = "   (scala 1 : " + Progetto.settings.tavole_dxf_scala.ToString() + ")";
                                    double[] rbxy = (double[])VD1.ActiveDocument.GetBoundExtends();
                                    pb[0] = rbxy[0];
                                    pb[1] = rbxy[1] - 3 * str;
                                    testo = VD1.ActiveDocument.Entities.AddText(stext, pb, str);
                                    testo.LayerName = Layer_testi;
                                }
                                if (Progetto.settings.tavole_dxf_scala > 1)
                                {
                                    double scala = 1 / Progetto.settings.tavole_dxf_scala;
                                    foreach (vdFigure fig in VD1.ActiveDocument.Entities)
                                    {
                                        fig.Scale(P0, scala);
                                    }
                                }
                                list_esecutivi.Add(new string[] { "solaio " + solaio.numero.ToString(), esecutivo_id_new });
                                esecutivo_id_new = System.IO.Path.Combine(snew, esecutivo_id_new + ".dxf");
                                try
                                {
                                    stampa_dxf(esecutivo_id_new, ref VD1);
                                }catch(Exception e) {
                                    MessageBox.Show("Impossibile stampare la sezione del solaio." +
                                                    "\n\n Verificare di aver insixsania correttamente il converter DXF." +
                                                    "\n\n" + e.Message);
                                }
                        }
                    }
                }

                // Connections with stampa_dxf_tavole equal to 0 are skipped. In this branch
                // nothing is added to list_esecutivi; saved files are reported only in sfiles.
                if (Glob_mode == "nodi")
                {
                    UnioneGlob = new clUnione();
                    UnioneGlob = null;
                    sfiles = "1. Creazione DXF singole connessioni:\n";
                    RTB_verifica.Text = sfiles + "...... attendere";
                    this.Cursor = Cursors.WaitCursor;
                    foreach (clUnione unione in unioni)
                    {
                        if (unione.stampa_dxf_tavole == 0) continue;
                        foreach (clBloccoPiastre blocco in unione.blocchiPiastre)
                        {
                            // Plate blocks with no code get "U" plus the connection number, which
                            // is copied to their plates. Plates held directly by the connection
                            // are set to that code every time, overwriting any earlier value.
                            if(blocco.codeblk == "") 
                            {
                                blocco.codeblk = "U" + unione.numero.ToString();
                                foreach(clPiastra p in blocco.piastre) { p.codeblk = blocco.codeblk; }
                            }
                        }
                        foreach (clPiastra p in unione.piastre) { p.codeblk = "U" + unione.numero.ToString(); }

                        if (unione.numero == 8) NumActiveUnione = 8;
                        // NumActiveUnione and UnioneGlob are set to the current connection before
                        // disegna_unione_2D; a false return skips the connection without saving.
                        NumActiveUnione = unione.numero;
                        UnioneGlob = func_Find_unione(unione.numero,ref unioni);
                        bool bdis = disegna_unione_2D(unione, true);
                        if (!bdis) continue;

                        imposta_RTB("", "rtb", true);
                        if (btestipiante)
                        {
                            // str becomes a fixed margin of 50 here. The title goes at the left
                            // edge, 50 + 3*Htext above the top. E.g. with Htext 10 and top 800 it
                            // sits at y = 880, and a description line at 865.
                            str = 50;
                            double[] rbxy = (double[])VD1.ActiveDocument.GetBoundExtends();
                            pb[0] = rbxy[0];
                            pb[1] = rbxy[3] + str + 3 * Progetto.settings.tavole_dxf_Htext;

                            stext = "scheda tipo : " + unione.scheda_nodo_tipo;
                            stext = stext + "  (scala 1:" + unione.scala_disegno.ToString() + ")";
                            testo = VD1.ActiveDocument.Entities.AddText(stext, pb, Progetto.settings.tavole_dxf_Htext);
                            testo.LayerName = Layer_testi;
                            testo.Label = "textriq0_" + unione.numero.ToString();
                            list_texts_id.Add(testo.Label);
                            if (unione.descrizione != "")
                            {
                                pb[1] = pb[1] - 1.5 * Progetto.settings.tavole_dxf_Htext;
                                stext = " " + unione.descrizione;
                                testo = VD1.ActiveDocument.Entities.AddText(stext, pb, Progetto.settings.tavole_dxf_Htext);
                                testo.LayerName = Layer_testi;
                                testo.Label = "textriq0_" + unione.numero.ToString();
                                list_texts_id.Add(testo.Label);
                            }
                            //--------------------  disegno rettangolo con le quote e le note
                            rbxy = (double[])VD1.ActiveDocument.GetBoundExtends();
                            pb[0] = pb[0] - str;
                            pb[1] = pb[1] - 0.5 * str;
                            double[] rbx = (double[])testo.GetBoundingBox();
                            double scale_x, scale_y;
                            scale_x = rbxy[2] - rbxy[0] + str;
                            scale_y = rbxy[3] - pb[1] + str;
                            rettangolo = VD1.ActiveDocument.Entities.AddRect(pb, scale_x, scale_y);
                            rettangolo.LayerName = layer_tabelle;
                            rettangolo.Label = "riq0_" + unione.numero.ToString();
                            list_texts_id.Add(rettangolo.Label);
                            //--------------------  disegno rettangolo generale
                            rbxy = (double[])VD1.ActiveDocument.GetBoundExtends();
                            scale_x = rbxy[2] - rbxy[0] + str;
                            scale_y = rbxy[3] - rbxy[1] + str;
                            pb[0] = rbxy[0] - 0 * str;
                            pb[1] = rbxy[1] - 1 * str;
                            rettangolo = VD1.ActiveDocument.Entities.AddRect(pb, scale_x, scale_y);
                            rettangolo.LayerName = layer_tabelle;
                            rettangolo.Label = "riqgen_" + unione.numero.ToString();
                            list_texts_id.Add(rettangolo.Label);
                        }
                        layer_name = "unione_" + unione.numero.ToString();
                        //----------------- salvo in formato dxf/dwg
                        string sdxf_file = System.IO.Path.Combine(snew, layer_name + ".dxf");
                        try
                        {
                            // A false return, such as a failed authorisation check, skips the
                            // progress line for this connection; only saves that succeed are
                            // listed.
                            bdis = stampa_dxf(sdxf_file, ref VD1);
                            if (!bdis) continue;
                            sfiles = sfiles + "\n   - unione " + unione.numero.ToString() + " : " + sdxf_file;
                            RTB_verifica.Text = sfiles + "...... attendere";
                        }catch(Exception e) { MessageBox.Show("Impossibile stampare l'esecutivo dell'unione " + unione.numero.ToString() + ":\n\n" + e.Message); }
                    }
                    imposta_RTB("", "rtb", true);
                    RTB_verifica.Text = sfiles + "...... attendere";
                }

                //------------------------- ripristino l'impostazione delle quote
                imposta_DimStylePiante(ref VD1, 1.0, "");
                imposta_DimStyle(ref VD1);
                //------------------- apro la directory
                if (bopendir) Process.Start(snew);
                sfiles += "  FINE";
                RTB_verifica.Text = sfiles;
                imposta_DimStylePiante(ref VD_vista, 1.0, "");
                imposta_DimStyle(ref VD_vista);
               }
            catch (Exception e)
            {
                // Any uncaught error ends the run with one message. The cursor is then reset and
                // the entries collected so far are returned.
                string s2 = "Errore in fase di assemblaggio tavole esecutivi, il problema può essere dovuto a uno dei seguenti motivi:\n";
                s2 = s2 + "  1 - un processo ancora in corso, attendere alcuni secondi e ripetere l'operazione.\n";
                s2 = s2 + "  2 - converter non insixsania (vedi menu '?'->'risoluzione problemi'->'stampa DXF/DWG/Bitmap)\n ";
                s2 = s2 + "  3 - uno dei file dxf è aperto da un'altra applicazione\n\n\n errore:" + e.Message;
                MessageBox.Show(s2);
            }

            this.Cursor = Cursors.Default;
            return list_esecutivi;
        }
        /// <summary>
        /// Returns true only after the save, the move and any post-correction all complete. A
        /// negative check_auth_CP_VD1 result or an empty name returns false without a message. The
        /// text layer pen is set to white (setting 1) or red (setting 2) for the save and restored
        /// after it.
        /// </summary>
        private Boolean stampa_dxf(string filename, ref AxVDProLib5.AxVDPro VD)
        {
            //-------------------- strutture locali
            if (check_auth_CP_VD1(true) < 0) return false;
            Boolean bok = false;
            if (filename == "") return bok;
            try
            {
                vdLayer testi = VD.ActiveDocument.Layers.FindName(Layer_testi);
                string colore_testi = "";
                if(testi != null)
                {
                    colore_testi = testi.PenColor.StringValue;
                    if (Progetto.settings.dxf_Layer_Testi_color == 1) testi.PenColor.StringValue = "(255,255,255)"; // bianco
                    if (Progetto.settings.dxf_Layer_Testi_color == 2) testi.PenColor.StringValue = "(255,0,0)"; // rosso
                }
                //--------------------  salvo il file in formato dxf/dwg
                string file_req = filename;
                // The document is saved under a path mapped into DirTmp as an AutoCAD 2007 DXF.
                // When that path differs, an existing target file is deleted and the new file is
                // moved over it, followed by a one-second pause.
                filename = clFunctionsGen.filename_change_dir(file_req, DirTmp);

                VD.ActiveDocument.SaveAs(filename, VdConstFileVer.dxf_Autodesk_Autocad_2007);

                //--------------------  sposto il file nella directory di destinazione
                if (filename != file_req)
                {
                    if(File.Exists(file_req)) File.Delete(file_req);
                    File.Move(filename, file_req);
                    Thread.Sleep(1000);
                }
                // The project's dxf_auto_correct value is copied into the shared Settings; when it
                // is 1, dxf_correggi_file rewrites the final file in place.
                Settings.dxf_auto_correct = Progetto.settings.dxf_auto_correct;
                if (Settings.dxf_auto_correct == 1) clFunctionsGen.dxf_correggi_file(file_req, "", 0);
                if (testi != null) testi.PenColor.StringValue = colore_testi;
                bok = true;
            }
            catch (Exception e)
            {
                string s1 = "Impossibile salvare in formato dxf/dwg";
                s1 = s1 + "\n\n NOTA: il problema può essere dovuto all'installazione del software senza i necessari diritti di amministratore.\n";
                s1 = s1 + "\n Opzioni:\n";
                s1 = s1 + "1. Assicurarsi di aver eseguito l'installazione con diritti di amministratore (Win 7)\n";
                s1 = s1 + "2. Rieffettuare l'installazione del converter\n\n";
                string sdir = System.IO.Path.Combine(Application.StartupPath, "converter");
                string sfile = System.IO.Path.Combine(sdir, "setupconverter.exe");
                // When setupconverter.exe is present under the startup folder's "converter"
                // subfolder, a Yes/No prompt is shown and Yes opens that folder. Otherwise only
                // the message is shown, and either way false is returned.
                if (File.Exists(sfile))
                {
                    s1 = s1 + "Vuoi procedere con l'installazione manuale del converter?\n\n";
                    DialogResult dlg = MessageBox.Show(s1, "warning", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    if (dlg == DialogResult.Yes)
                    {
                        try
                        {
                            Process.Start(sdir);
                        } catch(Exception ee)
                        {
                            s1 = "impossibile eseguire l'installazione.\n";
                            s1 += " Contattare il servizio di assistenza tecnica allo 00 00000 0000 o assistenza@helpdesk.example";
                            MessageBox.Show(s1);
                        }
                    }
                }
                else MessageBox.Show(s1);
            }

            return bok;
        }
        /// <summary>
        /// Sets and resets the cursor and empties RTB_report.
        /// </summary>
        public void stampa_word(ref XmlNode xStampa)
        {
            this.Cursor = Cursors.WaitCursor;
            this.Cursor = Cursors.Default;
            RTB_report.Text = "";
        }
        private void reportAVideoToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void demoToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Asks for a .bmp path, then renders the active layout's bounding box at the control's
        /// pixel size into that file. It switches the UCS to "VIEW", renders a second window from
        /// the box's lower corner to (1500, 1500) into the same path, and finally saves the
        /// document there with the default file version.
        /// </summary>
        private void bitmapImmagineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg_salva = new SaveFileDialog();
            dlg_salva.DefaultExt = "Salva bitmap con nome";
            dlg_salva.InitialDirectory = Application.StartupPath;
            dlg_salva.Filter = "bitmap (*.bmp)|*.bmp";
            Size dim = new Size(VD1.Width, VD1.Height);
            // The bounding box is read before the dialog opens; elements 0 and 1 are its minimum x
            // and y, and 2 and 3 its maximum.
            double[] box = (double[])VD1.ActiveDocument.ActiveLayOut.GetBoundingBox();
            if (dlg_salva.ShowDialog() != DialogResult.OK) return;
            //--------------------  esporto la vista corrente
            double[] pmin = { box[0], box[1], 0 };
            double[] pmax = { box[2], box[3], 0 };
            VD1.Utility.ExportPictureToFile(VD1.ActiveDocument.RenderToBitmap(dim.Width, dim.Height, pmin, pmax), dlg_salva.FileName);
            VD1.CommandAction.UCS("VIEW", 0, 0);
            double[] pmin_vista = { box[0], box[1], 0 };
            double[] pmax_vista = { 1500d, 1500d, 0 };
            VD1.Utility.ExportPictureToFile(VD1.ActiveDocument.RenderToBitmap(dim.Width, dim.Height, pmin_vista, pmax_vista), dlg_salva.FileName);
            VD1.ActiveDocument.SaveAs(dlg_salva.FileName, VdConstFileVer.Default);
        }
        /// <summary>
        /// Renders the drawing extents plus a margin of 10 on each side into an image 650 pixels
        /// wide, with height in proportion. E.g. extents 0..200 by 0..100 give a window 220 by 120,
        /// so height = floor(120/220 * 650) = 354. A height above 950 is capped at 950 and the
        /// width is reduced by the same factor. The x check guards the ratio against a zero-width
        /// window.
        /// </summary>
        private void crea_bitmap(string nome, ref AxVDProLib5.AxVDPro VD)
        {
            double[] pmin = new double[2];
            double[] pmax = new double[2];
            double margine = 10d;
            double larghezza = 650d;
            double altezza, rapporto;
            double[] rb = (double[])VD.ActiveDocument.GetBoundExtends();
            pmin[0] = rb[0] - margine;
            pmin[1] = rb[1] - margine;
            pmax[0] = rb[2] + margine;
            pmax[1] = rb[3] + margine;
            //--------------------  dimensioni immagine in proporzione al disegno
            rapporto = 1d;
            if (pmin[0] != pmax[0]) rapporto = (pmin[1] - pmax[1]) / (pmin[0] - pmax[0]);
            altezza = Math.Floor(rapporto * larghezza);
            rapporto = 1d;
            if (altezza > 950d) rapporto = 950d / altezza;
            altezza = Math.Floor(altezza * rapporto);
            larghezza = Math.Floor(larghezza * rapporto);
            // Sizes go through ToString and func_converti_string_to_int; both are already whole
            // numbers after Math.Floor.
            VD.Utility.ExportPictureToFile(VD.ActiveDocument.RenderToBitmap(clFunctionsGen.func_converti_string_to_int(larghezza.ToString()),
                                                                            clFunctionsGen.func_converti_string_to_int(altezza.ToString()),
                                                                            pmin, pmax), nome);
        }
        /// <summary>
        /// Draws with disegna_unione(null), saves the document as Stampa.ImgProspettiva and renders
        /// a bitmap named Stampa.ImgSpettri through crea_bitmap, both in Stampa.dirImg joined with
        /// "/". It then calls disegna_unione(null) again.
        /// </summary>
        private void crea_bitmaps(ref AxVDProLib5.AxVDPro VD)
        {
            string dir_img = Stampa.dirImg;
            disegna_unione(null);
            string sfile = dir_img + "/" + Stampa.ImgProspettiva;
            VD.ActiveDocument.SaveAs(sfile, VdConstFileVer.Default);
            sfile = dir_img + "/" + Stampa.ImgSpettri;
            crea_bitmap(sfile, ref VD);
            disegna_unione(null);
        }
        private void salvaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Salva_progetto();
        }
        /// <summary>
        /// Opens a project through file_apri with the form's KipExtension and an empty second
        /// argument.
        /// </summary>
        private void apriProgettoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            file_apri(this.KipExtension, "");
        }
        private void salvaConNomeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Salva_con_nome("");
        }
    }
}
