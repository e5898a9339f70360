/*
 * Handles clicks on the in-place buttons of the property grid PG1 by dispatching on the button's
 * Id and on its item's Tag, then editing the form's shared model fields (struttura_platformframe,
 * parete_PF_glob, UnioneGlob, Progetto) and refreshing the grid and the VD1/VD2 drawings. Many Ids
 * carry an index as an offset from a base value, so one Id range covers the add button and the
 * per-entry delete buttons of a list. The grid's own Tag, split on '-', supplies the number of the
 * record on screen. Most branches change the model first and rebuild the grid or drawing
 * afterwards, so the refresh shows the new data. Small helpers then find and select tree nodes,
 * switch to a wood beam, and add entries to the shear bracket and plate archives.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;
using System.Security.Permissions;
using VDProLib5;

namespace ixraVel
{
    public partial class frmMain
        : Form
    {
        /// <summary>
        /// Branches are tested in sequence; those that end with return stop the dispatch, while the
        /// others fall through and let the remaining tests run, which only act when their own Id or
        /// Tag condition also holds.
        /// </summary>
        void PG1_InplaceButtonDown(object sender, AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEvent e)
        {
            // The button Id is the main selector; the item's Tag is read as a string, and it stays
            // empty when the item has no tag, so string comparisons below never see null.
            int idElementoAttivo = e.button.Id;
            string strTag = "";
            if (e.button.Item.Tag != null) {
                strTag = e.button.Item.Tag.ToString();
            }

            int i = 0;
            // Id 51300 adds a load combination and Ids 51200 to 51299 delete one whose number is
            // Id minus 51200, so 51205 targets combination 5.
            if (idElementoAttivo >= 51200 && idElementoAttivo <= 51300) {
                // verifiche platform_frame - combinazioni di carico
                if (struttura_platformframe == null) {
                    return;
                }
                // A new combination gets the next free number, and every wall receives a matching
                // combined-stress entry with the same number, type and minimum load duration,
                // keeping the wall lists aligned with the combination list.
                if (idElementoAttivo == 51300) {
                    // aggiunta combinazione
                    clCombinazioneCarico combinazione = new clCombinazioneCarico();
                    combinazione.numero = clFunctionsGen.get_num_new_combinazione(ref struttura_platformframe.Combinazioni_Carico);
                    struttura_platformframe.Combinazioni_Carico.Add(combinazione);
                    foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti) {
                        clSollecitazione so= new clSollecitazione();
                        so.numero = combinazione.numero;
                        so.tipo = combinazione.tipo;
                        so.idurata_carico_min=combinazione.idurata_car_min;
                        parete.Sollecitazioni_combinate_espl.Add(so);
                    }
                 
                } else {
                    // elimina combinazione
                    i = idElementoAttivo - 51200;
                    // Deletion first removes each wall's stress entry with the same number, then
                    // the combination itself, so no wall keeps a stress for a combination that no
                    // longer exists; a missing combination or a No/Cancel answer leaves everything
                    // unchanged.
                    clCombinazioneCarico combinazione = clFunctionsGen.func_find_combinazione("", i, ref struttura_platformframe.Combinazioni_Carico);
                    if (combinazione == null) {
                        return;
                    }
                    DialogResult dlgres = MessageBox.Show("Si sicuro di voler eliminare la combinazione di calcolo num. " + i.ToString() + "?", "elimina combinazione di calcolo", MessageBoxButtons.YesNoCancel);
                    if (dlgres == DialogResult.No || dlgres == DialogResult.Cancel) {
                        return;
                    }
                    foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti) {
                        clSollecitazione so = clFunctionsGen.func_find_sollecitazione("", combinazione.numero, ref parete.Sollecitazioni_combinate_espl);
                        if (so != null) {
                            parete.Sollecitazioni_combinate_espl.Remove(so);
                        }
                    }
                    struttura_platformframe.Combinazioni_Carico.Remove(combinazione);
                }
                // The general calculation data page is rebuilt so the added or removed combination
                // and its buttons reflect the new list.
                this.compila_PG1("dati_calcolo_generali", 0, 0);                    
                return;
            }

            // The new stress takes the next free number in the current wall's list; for wall type
            // 2 it is sized to the number of segments of the XLam panel before being added, then
            // geometry is checked again and the wall page is refilled.
            if (idElementoAttivo == 616161) {
                // aggiungi sollecitazione
                if (parete_PF_glob == null) {
                    return;
                }
                clSollecitazione so = new clSollecitazione();
                so.numero = clFunctionsGen.get_num_new_sollecitazione(ref parete_PF_glob.Sollecitazioni_combinate_espl);
                if (parete_PF_glob.tipo == 2) {
                    so.inizializza(parete_PF_glob.XLam.ListTratti.Count);
                }
                parete_PF_glob.Sollecitazioni_combinate_espl.Add(so);
                verifica_geometria_parete_PF(parete_PF_glob, ref VD1, true);
                compila_PG1_paretePF("");
                return;
            }

            // The grid Tag has the form kind-number; the number selects the log section in the
            // archive, and a section that is not yet in the archive cannot receive an imported
            // profile, so the user is warned instead.
            if (strTag == "importa_profilo_sezioneLOG") {
                // sezione log - importa profilo da dxf
                string[] splitter = PG1.Tag.ToString().Split(new Char[] { '-' });
                if (splitter.Length < 2) {
                    return;
                }
                i = clFunctionsGen.func_converti_string_to_int(splitter[1]);
                clSezione sez = clFunctionsGen.find_section_log(ref ArchivioSezioniLog, i, "");
                if (sez == null) {
                    MessageBox.Show("Attenzione! Per importare il profilo da dxf occorre prima aver salvato la sezione in archivio", "import profilo log", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The polyline import reads from VD1 into the section with profile type "log", and
                // the section page is rebuilt afterwards to show the new outline.
                clFunctionsGen.SectionGen_import_polyline(ref VD1, sez, "log");
                compila_PG1_ArchivioSezioniLog("", i, true, "");
                return;
            }

            // Here the grid Tag must read astaGen-number-acciaio for a steel bar of the current
            // joint; material type 1 switches the profile type to "aw", otherwise it is passed as
            // an empty string.
            if (strTag == "importa_profilo_sezione_generica") {
                // asta generica - importa profilo da dxf
                string[] splitter = PG1.Tag.ToString().Split(new Char[] { '-' });
                if (splitter.Length < 2) {
                    return;
                }
                i = clFunctionsGen.func_converti_string_to_int(splitter[1]);
                clSezione sez = null;
                if (splitter[0] == "astaGen" && UnioneGlob != null) {
                    clAstaGen asta = clFunctionsGen.find_astaGen("", i, ref UnioneGlob.aste_gen);
                    if (asta != null && splitter[2] == "acciaio" && asta.asta_acciaio != null) {
                        sez = asta.asta_acciaio.sezione;
                        string tipoProfilo = "";
                        if (asta.asta_acciaio.materiale_tipo == 1) {
                            tipoProfilo = "aw";
                        }
                        clFunctionsGen.SectionGen_import_polyline(ref VD1, sez, tipoProfilo);
                        compila_PG1_astaGen(asta.numero);
                    }
                }
                // sez stays null whenever any of the checks above fails, so the same warning
                // covers a missing joint, a missing bar and a non-steel bar.
                if (sez == null) {
                    MessageBox.Show("Attenzione! Per importare il profilo da dxf occorre prima aver salvato la sezione in archivio", "import profilo asta", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                return;
            }

            // Id 33000 prints the floor beam check of the current joint, taking the beam number
            // from the second segment of the grid Tag.
            if (idElementoAttivo == 33000) {
                // stampa verifica solaio
                string[] splitter = PG1.Tag.ToString().Split(new Char[] { '-' });
                if (splitter.Length < 2) {
                    return;
                }
                i = clFunctionsGen.func_converti_string_to_int(splitter[1]);
                stampa_rtf_tab_verifica_trave_solaio(ref UnioneGlob, i, null);
                return;
            }

            // Ids 33101 to 33199 print the check of a platform frame floor whose number is Id
            // minus 33100, so 33104 prints floor 4.
            if (idElementoAttivo > 33100 && idElementoAttivo < 33200 && struttura_platformframe != null) {
                // platform frame -  stampa verifica solaio
                i = idElementoAttivo - 33100;
                clSolaioLegno solaio = clFunctionsGen.func_find_solaioLegno("", i, ref struttura_platformframe.SolaiLegno);
                if (solaio == null) {
                    return;
                }
                // The print option is set and the floor is checked again before printing, so the
                // table is built from the freshly computed results in xStampaVer; no joint is
                // involved, hence the null Uniontmp.
                clUnione Uniontmp = null;
                solaio.trave.opt_ver_print = 2;
                verifica_solaio(ref solaio, true);
                stampa_rtf_tab_verifica_trave_solaio(ref Uniontmp, i, solaio.trave.xStampaVer);
                return;
            }

            // Ids 880021 to 880030 delete floor layers numbered 1 to 10, matching the cap of ten
            // layers enforced when a layer is added; the floor number comes from a grid Tag of the
            // form archivio_solai-number.
            if (idElementoAttivo > 880020 && idElementoAttivo < 880031) {
                // platform frame - elimina strato dal solaio
                if (PG1.Tag == null) {
                    return;
                }
                strTag = PG1.Tag.ToString();
                if (strTag.StartsWith("archivio_solai-") == false) {
                    return;
                }
                i = clFunctionsGen.func_converti_string_to_int(strTag.Replace("archivio_solai-", "").Trim());
                if (struttura_platformframe == null) {
                    return;
                }
                clSolaioLegno solaio = clFunctionsGen.func_find_solaioLegno("", i, ref struttura_platformframe.SolaiLegno);
                if (solaio == null) {
                    return;
                }
                // The layer number is Id - 880020, so 880023 removes the layer numbered 3.
                i = idElementoAttivo - 880020;
                // The loop walks a snapshot array, so removing items from List_strati inside it
                // does not disturb the iteration; null entries are dropped along with the matching
                // layer.
                foreach (clStratoSolaio strato in solaio.List_strati.ToArray()) {
                    if (strato == null) {
                        solaio.List_strati.Remove(strato);
                        continue;
                    }
                    if (strato.numero == i) {
                        solaio.List_strati.Remove(strato);
                    }
                }
                // After the removal the remaining layers are renumbered 1, 2, 3 and so on, so
                // deleting layer 2 of three turns the old layer 3 into layer 2 and the delete Ids
                // keep lining up with the positions.
                i = 1;
                foreach (clStratoSolaio strato in solaio.List_strati) {
                    if (strato == null) {
                        solaio.List_strati.Remove(strato);
                        continue;
                    }
                    strato.numero = i++;
                }
                // This branch has no return, so execution continues into the later tests after the
                // floor archive page is rebuilt.
                this.compila_PG1("archivio_solai", solaio.numero, 0);                
            }

            // Id 16872 opens a DXF floor plan in VD2, zooms to its extents and marks VD2 with
            // "reset_layers"; the path is taken from the file dialog after file_apri, and the file
            // must exist for anything to be loaded.
            if (idElementoAttivo == 16872) {
                // importa progetto da dxf
                file_apri("dxf", Progetto.DirWork);
                Progetto.dxf_pianta_tipo = openFileDialog1.FileName;
                if (File.Exists(Progetto.dxf_pianta_tipo)) {
                    clear_VD2();
                    VD2.ActiveDocument.Open(Progetto.dxf_pianta_tipo, 0, 0);
                    VD2.CommandAction.Zoom("E", null, null);
                    VD2.Tag = "reset_layers";

                    // When no valid wire-import file is set yet, the plan file also serves as the
                    // wire file.
                    if (File.Exists(Progetto.dxf_Import_fili) == false) {
                        Progetto.dxf_Import_fili = Progetto.dxf_pianta_tipo;
                    }
                    // The layer list is rebuilt from scratch, so it holds exactly the layer names
                    // of the newly opened drawing.
                    Progetto.dxf_import_layers = new List<string>();
                    foreach (vdLayer l in VD2.ActiveDocument.Layers) {
                        Progetto.dxf_import_layers.Add(l.LayerName);
                    }
                    // A zero difference between the fourth and second values of the bounding
                    // extents means the drawing has no vertical span, which is reported as an
                    // empty or unreadable DXF.
                    double[] ex = (double[])VD2.ActiveDocument.GetBoundExtends();
                    if (ex[3] - ex[1] == 0) {
                        MessageBox.Show("Attenzione! Nessuna entità nel file DXF della pianta.\n\nIMPORTANTE : il file deve essere in formato dxf 2004-2006", "warning file DXF", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                // The import page is refilled whether or not a file was chosen, so it always shows
                // the current paths.
                this.compila_PG1("import_da_dxf", 0, 0);                
            }

            // Id 16873 picks only the wire file; the grid is refilled before the drawing is
            // loaded, and VD2 is cleared and reloaded only when the chosen path exists.
            if (idElementoAttivo == 16873) {
                // importa file fili
                file_apri("dxf", Progetto.DirWork);
                Progetto.dxf_Import_fili = openFileDialog1.FileName;
                this.compila_PG1("import_da_dxf", 0, 0);                
                if (File.Exists(Progetto.dxf_Import_fili)) {
                    clear_VD2();
                    VD2.ActiveDocument.Open(Progetto.dxf_Import_fili, 0, 0);
                    VD2.CommandAction.Zoom("E", null, null);
                    VD2.Tag = "reset_layers";
                }
            }

            // Id 16878 reselects the project working directory, refreshes the header and returns
            // the grid to the project page.
            if (idElementoAttivo == 16878) {
                // torna a lavoro
                select_diwrk_progetto();
                imposta_header("");
                this.compila_PG1("progetto", 0, 0);                
            }

            // The floor number comes from the second segment of the grid Tag; the empty catch
            // means a Tag without a second segment, or any error in choosing the DXF, leaves the
            // page as it was.
            if (idElementoAttivo == 32563) {
                // piano - scegli file dxf
                try {
                    i = clFunctionsGen.func_converti_string_to_int(PG1.Tag.ToString().Split(new Char[] { '-' })[1]);
                    func_scegli_dxf_piano(i);
                    compila_PG1_piano(i);
                } catch {
                }
            }

            // Id 880020 adds a layer to the floor named by a grid Tag of the form
            // archivio_solai-number; any exception in the process is swallowed.
            if (idElementoAttivo == 880020) {
                // platform frame - aggiungi strato al solaio
                try {
                    if (PG1.Tag == null) {
                        return;
                    }
                    strTag = PG1.Tag.ToString();
                    if (strTag.StartsWith("archivio_solai-") == false) {
                        return;
                    }
                    i = clFunctionsGen.func_converti_string_to_int(strTag.Split(new Char[] { '-' })[1].Trim());
                    if (struttura_platformframe == null) {
                        return;
                    }
                    clSolaioLegno solaio = clFunctionsGen.func_find_solaioLegno("", i, ref struttura_platformframe.SolaiLegno);
                    if (solaio == null) {
                        return;
                    }
                    // Layers are renumbered 1 to n before the count check, so the new layer
                    // follows a gapless sequence and stays addressable by the delete Ids 880021 to
                    // 880030.
                    i = 1;
                    foreach (clStratoSolaio strato in solaio.List_strati) {
                        if (strato == null) {
                            solaio.List_strati.Remove(strato);
                            continue;
                        }
                        strato.numero = i++;
                    }
                    // A floor holds at most ten layers; a click on a full floor does nothing.
                    if (solaio.List_strati.Count >= 10) {
                        return;
                    }
                    solaio.add_new_strato();
                    // The toolbar button's Tag records the new layer, for floor 2 with a fourth
                    // layer it becomes archivio_solai-2-@-strato-4-, before the floor page is
                    // rebuilt.
                    this.tsbPG1_ValueChanged.Tag = "archivio_solai-" + solaio.numero.ToString() + "-@-strato-" + solaio.List_strati[solaio.List_strati.Count - 1].numero.ToString() + "-";
                    this.compila_PG1("archivio_solai", solaio.numero, 0);                
                } catch {
                }
            }

            // Id 460000 works only on a standard wall (tag "std") that has at least one opening;
            // the first opening acts as the template for the frame data.
            if (idElementoAttivo == 460000) {
                // platform frame - copia cerchiatura standard su altre pareti
                try {
                    if (parete_PF_glob == null) {
                        return;
                    }
                    if (parete_PF_glob.tag != "std") {
                        return;
                    }
                    if (parete_PF_glob.Aperture.Count == 0) {
                        return;
                    }
                    clApertura ap = parete_PF_glob.Aperture[0];
                    if (ap == null) {
                        return;
                    }
                    string msg = "Confermi la copia dei dati della cerchiatura standard della parete tipo sulle altre pareti?";
                    DialogResult dr = MessageBox.Show(msg, "copia dati cerchiatura", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
                    if (dr != DialogResult.Yes) {
                        return;
                    }
                    // Only walls whose num_archivio_std equals the template wall's number are
                    // updated, and every non-null opening of those walls receives the template's
                    // frame flag and the lintel and jamb class, width and height.
                    foreach (clParete_PlatformFrame parete in this.struttura_platformframe.Pareti) {
                        if (parete.num_archivio_std != parete_PF_glob.numero) {
                            continue;
                        }
                        foreach (clApertura ap1 in parete.Aperture) {
                            if (ap1 == null) {
                                continue;
                            }
                            // Missing lintel or jamb beams are created first, so the field copies
                            // below always have a target.
                            if (ap1.architrave == null) {
                                ap1.architrave = new clTrave();
                            }
                            if (ap1.piedritti == null) {
                                ap1.piedritti = new clTrave();
                            }
                            ap1.cerchiatura = ap.cerchiatura;
                            ap1.architrave.legno.classe = ap.architrave.legno.classe;
                            ap1.architrave.b = ap.architrave.b;
                            ap1.architrave.h = ap.architrave.h;
                            ap1.piedritti.b = ap.piedritti.b;
                            ap1.piedritti.h = ap.piedritti.h;
                            ap1.piedritti.legno.classe = ap.piedritti.legno.classe;
                            // Both beams are checked again after the copy so their results match
                            // the new sections.
                            func_verifica_legno_trave(ap1.architrave);
                            func_verifica_legno_trave(ap1.piedritti);
                        }
                    }
                } catch {
                }
            }

            // Id 606061 computes the automatic wind load for the current wall only, and only while
            // the form is in struttura_PF mode.
            if (idElementoAttivo == 606061 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - calcolo carico vento automatico
                clFunctionsGen.struttura_calcola_carico_vento_automatico(this.struttura_platformframe, Progetto, 0, parete_PF_glob.numero, false);
            }

            // Id 400000 adds an opening, refills the wall geometry page, checks the geometry
            // against VD2 and redraws the wall in 2D on VD1 and in 3D on VD2.
            if (idElementoAttivo == 400000 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - pareti - aggiungi apertura
                func_add_new_apertura_parete(ref parete_PF_glob);
                compila_PG1_paretePF("geometria_pareti");
                verifica_geometria_parete_PF(parete_PF_glob, ref VD2, true);
                disegna_parete_PF_2D(parete_PF_glob, ref VD1, true, true, true);
                disegna_parete_PF_3D(parete_PF_glob, ref VD2, false, false);
            }

            if (idElementoAttivo == 409999 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - pareti - aggiungi sovraccarico
                func_add_new_sovraccarico_parete(ref parete_PF_glob);
                compila_PG1_paretePF("");
            }

            // The extra sill beam starts from the main sill beam's section and wood class, or from
            // the last extra beam when one exists.
            if (idElementoAttivo == 58585830 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - aggiungi trave extra
                clTrave tr = new clTrave();
                tr.b = parete_PF_glob.trave_banchina.b;
                tr.h = parete_PF_glob.trave_banchina.h;
                tr.legno.classe = parete_PF_glob.trave_banchina.legno.classe;
                if (parete_PF_glob.travi_banchina_extra.Count > 0) {
                    clTrave ttmp = parete_PF_glob.travi_banchina_extra[parete_PF_glob.travi_banchina_extra.Count - 1];
                    tr.b = ttmp.b;
                    tr.h = ttmp.h;
                    tr.legno.classe = ttmp.legno.classe;
                }
                // The beam is added only while the extra list is empty, so this button never takes
                // the list beyond one entry.
                if (parete_PF_glob.travi_banchina_extra.Count > 0) {
                    return;
                }

                parete_PF_glob.travi_banchina_extra.Add(tr);
                verifica_geometria_parete_PF(parete_PF_glob, ref VD1, true);
                compila_PG1_paretePF("");
                return;
            }

            // In joint mode, Id 1300 adds a ring of holes to the circular drilling of the
            // connector named by the grid Tag, and each higher Id deletes one ring.
            if (Glob_mode == "nodi" && idElementoAttivo >= 1300) {
                if (strTag == "foratura.foratura_circolare_add_raggiera" || strTag.StartsWith("delete_raggiera") || strTag.StartsWith("foratura.Foratura_circolare.Data_fori|"))
                {
                    if (UnioneGlob != null) {
                        if (PG1.Tag.ToString().Split(new Char[] { '-' }).Length < 2) {
                            return;
                        }
                        i = clFunctionsGen.func_converti_string_to_int(PG1.Tag.ToString().Split(new Char[] { '-' })[1]);
                        {
                            // The connector list is passed to the finder through a local variable
                            // by ref and stored back on UnioneGlob afterwards.
                            List<clConnettore> bulloni = UnioneGlob.bulloni;
                            clConnettore bu = clFunctionsGen.func_find_connettore("", i, ref bulloni);
                            UnioneGlob.bulloni = bulloni;
                            if (bu == null) {
                                return;
                            }
                            if (idElementoAttivo == 1300) {
                                // The new ring starts from zero values and the connector's hole
                                // diameter; Update recomputes the drilling before the connector
                                // page is refilled.
                                bu.foratura.Foratura_circolare.add_corona(0, 0, 0, bu.foratura.d);
                                bu.foratura.Foratura_circolare.Update();
                                compila_PG1_connettore(bu.numero, NumActiveUnione);
                                return;
                            }
                            // Ring indexes are zero-based while the prompt counts from 1, so Id
                            // 1302 gives index 1 and asks about ring 2.
                            i = idElementoAttivo - 1300 - 1;
                            DialogResult dlgres = MessageBox.Show("Sei sicuro di voler eliminare la raggiera " + (i + 1).ToString() + "?", "elimina raggiera", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            if (dlgres != DialogResult.Yes) {
                                return;
                            }
                            // An index outside the ring list makes RemoveAt throw, and the catch
                            // reports the message to the user instead of ending the handler with
                            // an error.
                            try {
                                bu.foratura.Foratura_circolare.Data_fori.RemoveAt(i);
                                bu.foratura.Foratura_circolare.Update();
                                compila_PG1_connettore(bu.numero, NumActiveUnione);
                            } catch (Exception exc) {
                                MessageBox.Show("Impossibile eliminare la raggiera " + (i + 1).ToString() + " : \n\n" + exc.Message);
                            }
                        }
                    }
                }
            }

            // Ids 505051 to 505099 delete the extra tenon with zero-based index Id minus 505051,
            // so 505053 removes the third entry; an index past the list end is ignored.
            if (idElementoAttivo > 505050 && idElementoAttivo < 505100 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - pareti - elimina maschiatura per lama
                i = idElementoAttivo - 505050 - 1;
                if (i >= parete_PF_glob.loghouse.Maschiature_extra.Count) {
                    return;
                }
                parete_PF_glob.loghouse.Maschiature_extra.RemoveAt(i);
                verifica_geometria_parete_LOG(parete_PF_glob, true);
                compila_PG1_paretePF("");
                return;
            }

            // Id 505050 adds an extra tenon as a four-value array, all zero, then the log geometry
            // is checked again and the wall page refilled.
            if (idElementoAttivo == 505050 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - pareti - aggiungi maschiatura per lama
                parete_PF_glob.loghouse.Maschiature_extra.Add(new double[4]);
                verifica_geometria_parete_LOG(parete_PF_glob, true);
                compila_PG1_paretePF("");
                return;
            }

            // Ids 507051 to 507099 delete the extra threaded bar at index Id minus 507051, with
            // the same range check as the tenons.
            if (idElementoAttivo > 507050 && idElementoAttivo < 507100 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - pareti - elimina barra filettata per lama
                i = idElementoAttivo - 507050 - 1;
                if (i >= parete_PF_glob.loghouse.barre_filettate_extra.Count) {
                    return;
                }
                parete_PF_glob.loghouse.barre_filettate_extra.RemoveAt(i);
                verifica_geometria_parete_LOG(parete_PF_glob, true);
                compila_PG1_paretePF("");
                return;
            }

            // The new threaded bar is a four-value array with every value set to zero before it is
            // added.
            if (idElementoAttivo == 507050 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - pareti - aggiungi barra filettata per lama
                double[] bf = new double[4];
                bf[0] = 0;
                bf[1] = 0;
                bf[2] = 0;
                bf[3] = 0;
                parete_PF_glob.loghouse.barre_filettate_extra.Add(bf);
                verifica_geometria_parete_LOG(parete_PF_glob, true);
                compila_PG1_paretePF("");
                return;
            }

            // Ids 506051 to 506099 delete the extra intermediate post at index Id minus 506051.
            if (idElementoAttivo > 506050 && idElementoAttivo < 506100 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - pareti - elimina montante rompitratta extra
                i = idElementoAttivo - 506050 - 1;
                if (i >= parete_PF_glob.loghouse.Colonne_extra_rompitratta.Count) {
                    return;
                }
                parete_PF_glob.loghouse.Colonne_extra_rompitratta.RemoveAt(i);
                verifica_geometria_parete_LOG(parete_PF_glob, true);
                compila_PG1_paretePF("");
                return;
            }

            // Ids 504051 to 504099 take the extra post at index Id minus 504051 and pass its beam
            // number to create the intermediate posts around the openings.
            if (idElementoAttivo > 504050 && idElementoAttivo < 504100 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - pareti - crea montante rompitratta da montante rompitratta extra
                i = idElementoAttivo - 504050 - 1;
                if (i >= parete_PF_glob.loghouse.Colonne_extra_rompitratta.Count) {
                    return;
                }

                int num_trave = parete_PF_glob.loghouse.Colonne_extra_rompitratta[i].numero;
                clFunctionsGen.parete_crea_montanti_rompitratta_aperture(parete_PF_glob, num_trave, 0);

                verifica_geometria_parete_LOG(parete_PF_glob, true);
                compila_PG1_paretePF("");
                return;
            }

            // The first extra post goes to half the wall width; each further post goes halfway
            // between the last post and the wall end, so for a width of 400 the posts land at 200,
            // then 300, then 350.
            if (idElementoAttivo == 506050 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - pareti - aggiungi montante rompitratta extra
                clTrave tr = new clTrave();
                tr.dzc = parete_PF_glob.b / 2;
                tr.b = parete_PF_glob.loghouse.trave.b;
                tr.h = parete_PF_glob.loghouse.trave.h;
                // A null last entry is replaced by a new beam, so its default offset, section and
                // class are used for the new post.
                if (parete_PF_glob.loghouse.Colonne_extra_rompitratta.Count > 0) {
                    clTrave tr1 = parete_PF_glob.loghouse.Colonne_extra_rompitratta[parete_PF_glob.loghouse.Colonne_extra_rompitratta.Count - 1];
                    if (tr1 == null) {
                        tr1 = new clTrave();
                    }
                    double pos = tr1.dzc;
                    tr.dzc = (parete_PF_glob.b + pos) / 2;
                    tr.b = tr1.b;
                    tr.h = tr1.h;
                    tr.legno.classe = tr1.legno.classe;
                }
                parete_PF_glob.loghouse.Colonne_extra_rompitratta.Add(tr);
                verifica_geometria_parete_LOG(parete_PF_glob, true);
                compila_PG1_paretePF("");
                return;
            }

            // Ids 58585831 to 58585839 delete the extra sill beam at index Id minus 58585831; an
            // index outside the list makes RemoveAt throw, and the empty catch then leaves the
            // wall unchanged.
            if (idElementoAttivo > 58585830 && idElementoAttivo < 58585840 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - elimina trave extra
                i = idElementoAttivo - 58585830 - 1;
                try {
                    parete_PF_glob.travi_banchina_extra.RemoveAt(i);
                    compila_PG1_paretePF("");
                    verifica_geometria_parete_PF(parete_PF_glob, ref VD1, true);
                } catch {
                }
            }

            // Ids 400001 to 400099 delete the opening whose id is Id minus 400000, so 400003
            // removes opening 3, and both views are redrawn only when it was found.
            if (idElementoAttivo > 400000 && idElementoAttivo < 400100 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - pareti - elimina apertura
                int id = idElementoAttivo - 400000;
                clApertura apertura = func_find_apertura(id, ref parete_PF_glob.Aperture);
                if (apertura != null) {
                    parete_PF_glob.Aperture.Remove(apertura);
                    compila_PG1_paretePF("geometria_pareti");
                    disegna_parete_PF_2D(parete_PF_glob, ref VD1, true, true, true);
                    disegna_parete_PF_3D(parete_PF_glob, ref VD2, false, false);
                }
            }

            // Ids 410000 to 410099 delete the overload whose id is Id minus 410000, starting from
            // id 0; the 2D view is redrawn only when load display is switched on, the 3D view
            // always.
            if (idElementoAttivo >= 410000 && idElementoAttivo < 410100 && parete_PF_glob != null && Glob_mode == "struttura_PF") {
                // platform frame - pareti - elimina sovraccarico
                int id = idElementoAttivo - 410000;
                clSovraccarico sovraccarico = func_find_sovraccarico(id, ref parete_PF_glob.carichi);
                if (sovraccarico != null) {
                    parete_PF_glob.carichi.Remove(sovraccarico);
                    compila_PG1_paretePF("");
                    if (tsbPF_showCarichi.Checked) {
                        disegna_parete_PF_2D(parete_PF_glob, ref VD1, true, true, true);
                    }
                    disegna_parete_PF_3D(parete_PF_glob, ref VD2, false, false);
                }
            }
        }

        /// <summary>
        /// Delegates to the shared helper, working on the TV1 tree with the given tag.
        /// </summary>
        private TreeNode TV1_find_nodo(string tag)
        {
            return clFunctionsGen.TV1_find_nodo(TV1, tag);
        }

        /// <summary>
        /// Delegates to the shared helper, which selects the TV1 node with the given tag and
        /// returns it.
        /// </summary>
        private TreeNode TV1_seleziona_nodo(string tag)
        {
            return clFunctionsGen.TV1_seleziona_nodo(TV1, tag);
        }

        /// <summary>
        /// Switches to wood beam mode and leaves joint work: a loaded joint is dropped and both
        /// views and the report boxes are emptied.
        /// </summary>
        private void seleziona_asta_legno(int num1, string strTag, int num3)
        {
            imposta_global_mode("aste_legno");
            TV1.Tag = "asteU";
            if (UnioneGlob != null) {
                UnioneGlob = null;
                clear_VD1();
                clear_VD2();
                RTB_report.Text = "";
                RTB_verifica.Text = "";
            }
            // The grid Tag still names the previous page here, before it is overwritten below;
            // when it showed a beam and another number is chosen, the previous beam is redrawn
            // without its highlight.
            if (PG1.Tag.ToString().StartsWith("astaU") || PG1.Tag.ToString().StartsWith("asta_legno")) {
                if (asta_legno_glob != null && asta_legno_glob.numero != num1) {
                    // ridisegna l'asta precedente senza evidenziazione
                    clTrave astaPrecedente = clFunctionsGen.func_Find_trave_legno("", asta_legno_glob.numero, ref aste_legno);
                    asta_legno_glob = clFunctionsGen.func_Find_trave_legno("", num1, ref aste_legno);
                    disegna_asta_3D(astaPrecedente, ref VD2, false, false, false);
                }
            }
            PG1.Tag = strTag;
            List<clTrave> listaAste = null;
            // The beam is looked up only when none is current or the number differs, so repeated
            // clicks on the same beam reuse the object.
            if (asta_legno_glob == null || asta_legno_glob.numero != num1) {
                asta_legno_glob = clFunctionsGen.func_Find_trave_legno("", num1, ref aste_legno);
            }
            // The beam is checked again before drawing it highlighted in VD2, and the grid page
            // kind is the first dash-separated segment of strTag, so "asta_legno-3" fills page
            // "asta_legno" for beam 3.
            verifica_aste_legno(ref listaAste, ref asta_legno_glob, true, false, 1, 0);
            disegna_asta_3D(asta_legno_glob, ref VD2, false, false, true);
            compila_PG1(strTag.Split(new Char[] { '-' })[0], num1, num3);
        }

        private void struttura_archivio_angolari_taglio_add_new()
        {
            // The archive helper creates the new shear bracket for the structure type; a null
            // result means nothing was added, which is reported and stops the method.
            clBloccoPiastre blocco = clFunctionsGen.Archivio_angolari_taglio_add_new("", ref struttura_platformframe.Archivio_Angolari_scorrimento, struttura_platformframe.tipo);
            if (blocco == null) {
                MessageBox.Show("Impossibile inserire un angolare a taglio in archivio", "archivio angolari", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The tree is rebuilt first, so the archive root node with suffix -0 and the new
            // bracket node exist before they are expanded and selected.
            compila_TV("");
            TreeNode nodo = TV1_seleziona_nodo("archivio_angolari_scorrimento-0");
            if (nodo != null) {
                nodo.Expand();
            }
            nodo = TV1_seleziona_nodo("archivio_angolari_scorrimento-" + blocco.numero.ToString());
            if (nodo != null) {
                TV1.SelectedNode = nodo;
            }
            compila_PG1("archivio_angolari_scorrimento", blocco.numero, 0);
        }

        private void struttura_archivio_piastre_taglio_add_new()
        {
            // Same sequence as for brackets, applied to the shear plate archive: add the entry,
            // rebuild the tree, expand the root, select the new node, fill the grid.
            clBloccoPiastre blocco = clFunctionsGen.Archivio_piastre_taglio_add_new("", ref struttura_platformframe.Archivio_piastre_taglio, struttura_platformframe.tipo);
            if (blocco == null) {
                MessageBox.Show("Impossibile inserire un angolare a taglio in archivio", "archivio angolari", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            compila_TV("");
            TreeNode nodo = TV1_seleziona_nodo("archivio_piastre_taglio-0");
            if (nodo != null) {
                nodo.Expand();
            }
            nodo = TV1_seleziona_nodo("archivio_piastre_taglio-" + blocco.numero.ToString());
            if (nodo != null) {
                TV1.SelectedNode = nodo;
            }
            compila_PG1("archivio_piastre_taglio", blocco.numero, 0);
        }
    }
}
