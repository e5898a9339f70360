/*
 * Applies one edited property-grid value to a wood beam object, routing by the property key and
 * returning a text the caller reads after the edit. The key first loses the beam's own name
 * prefix, then passes through a chain of checks: steel-bar data, offset arrays, a large switch
 * over beam, link and floor-load fields, then indexed verification options, named parameters and
 * finally wood material properties. Most branches parse the new text, store it on the beam and,
 * where floor-derived loads are enabled, call calcola_carichi_da_solaio on the 2D view so the
 * loads follow the new geometry. Some branches store a value and then show a warning box and
 * return early. Returns are "" in most paths, "compila_PG1_trave(numTrave, numUnione)" for
 * steel-bar updates and rejected shape values, and "cerca_dati_trave_Gen" for a new start node.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class clFunctionExtra
    {
        /// <summary>
        /// Handles one ValueChanged event for beam trave, with voce as the grid item key. Only
        /// trave, PG1, e and VD2D are used by the body; the other parameters take no part in the
        /// result. Because a case that ends in break falls through to the later prefix checks, a
        /// key must match only one branch to avoid being applied twice.
        /// </summary>
        public static string PG1_value_changed_trave_legno(ref clTrave trave, ref clTrave trave2, ref AxXtremePropertyGrid.AxPropertyGrid PG1, string voce, string strTipo,
            string global_mode, ref AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e, ref AxVDProLib5.AxVDPro VD2D, ref AxVDProLib5.AxVDPro VD3D)
        {
            // With no beam or no event there is nothing to update, so the grid category state is
            // not even recorded.
            if (trave == null) { return ""; }
            if (e == null) { return ""; }

            int OK = 1;
            double v;
            // global_mode is split on the pipe: "a|b" gives modo_gen "a" and modo_titolo "b",
            // while a mode with no pipe leaves modo_titolo empty.
            string modo_gen = global_mode.Split('|')[0];
            string modo_titolo = "";
            if (global_mode.Contains("|"))
            {
                modo_titolo = global_mode.Split('|')[1];
            }

            int ii = 0;
            double coeff = 0;
            // The new value is read once as text; each branch below parses it with the converter
            // it needs.
            string v1 = e.item.Value.ToString();

            // Called before any change so it runs on every edit, including those that return
            // early.
            clFunctionsGen.PG1_write_CategOpenClosed(ref PG1);

            // Keys may arrive qualified by the beam name: with nome "T1", "T1.b" becomes "b".
            // Replace removes every occurrence of that prefix, not only the leading one.
            if (voce.StartsWith(trave.nome + "."))
            {
                voce = voce.Replace(trave.nome + ".", "");
            }

            // Steel-bar keys go to the bar object itself. When data_set returns anything but 1,
            // processing continues through the remaining checks with voce still carrying the
            // "asta_acciaio_data." prefix.
            if (voce.StartsWith("asta_acciaio_data.") && trave.asta_acciaio_data != null)
            {
                OK = trave.asta_acciaio_data.data_set(voce, v1);
                if (OK == 1) { return "compila_PG1_trave(numTrave, numUnione)"; }
            }


            // The text after the prefix is the array index, so "scostamenti_fili_2" writes element
            // 2. Indices at or beyond the array length are ignored, and the method still returns
            // "" without reaching the later blocks.
            if (voce.StartsWith("scostamenti_fili_"))
            {
                coeff = 1;
                // A caption holding "[cm]" means the grid shows centimetres, so the value is
                // scaled by 10 before storing: an entry of 2 is stored as 20.
                if (e.item.Caption.Contains("[cm]")) { coeff = 10; }
                ii = clFunctionsGen.func_converti_string_to_int(voce.Replace("scostamenti_fili_", ""));
                if (ii < trave.scostamenti_fili.Length)
                {
                    trave.scostamenti_fili[ii] = coeff * clFunctionsGen.func_converti_stringE_to_db(v1);
                }
                return "";
            }

            // Same index and unit rule as the wire offsets, applied to the upper z offsets.
            if (voce.StartsWith("scostamenti_z_sup_"))
            {
                coeff = 1;
                ii = clFunctionsGen.func_converti_string_to_int(voce.Replace("scostamenti_z_sup_", ""));
                if (e.item.Caption.Contains("[cm]")) { coeff = 10; }
                if (ii < trave.scostamenti_z_sup.Length)
                {
                    trave.scostamenti_z_sup[ii] = coeff * clFunctionsGen.func_converti_stringE_to_db(v1);
                }
                return "";
            }


          
            switch (voce)
            {
                case "descrizione":
                    {
                        trave.descrizione = v1;
                        break;
                    }
                case "nome":
                    {
                        trave.nome = v1;
                        break;
                    }
                // The class cannot be changed here: the warning is shown and nothing is stored.
                case "classe":
                    {
                        MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }
                case "tipo_materiale":
                    {
                        trave.tipo_materiale = clFunctionsGen.func_converti_string_to_int(v1);

                       
                        break;
                    }
                    
                case "lamellare_famiglia":
                    {
                        // The family code is stored before the warning box appears, so the edit is
                        // kept even though the method returns early and skips the later blocks.
                        trave.legno.lamellare_famiglia = clFunctionsGen.func_converti_string_to_int(v1);

                        MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }
                case "Rfxi":
                    {
                        // End rotations are typed in degrees and stored in radians: 90 becomes PI
                        // * 90 / 180, about 1.5708.
                        trave.Rfxi = Math.PI * clFunctionsGen.func_converti_string_to_db(v1) / 180;
                        break;
                    }
                case "Rfyi":
                    {
                        trave.Rfyi = Math.PI * clFunctionsGen.func_converti_string_to_db(v1) / 180;
                        break;
                    }
                case "Rfxf":
                    {
                        trave.Rfxf = Math.PI * clFunctionsGen.func_converti_string_to_db(v1) / 180;
                        break;
                    }
                case "Rfyf":
                    {
                        trave.Rfyf = Math.PI * clFunctionsGen.func_converti_string_to_db(v1) / 180;
                        break;
                    }
                // Changing Rxy only asks about recomputing floor loads when that option is on;
                // answering No keeps the old loads with the new rotation.
                case "Rxy":
                    {
                        trave.Rxy = clFunctionsGen.func_converti_string_to_db(v1);

                        if (trave.carico_solaio_opt > 0)
                        {
                            {
                                string msg = "Per la trave è attiva l'opzione di calcolo dei carichi da solaio.\nVuoi ricalcolare automaticamente ";
                                msg += "i carichi in base alla rotazione della trave?";

                                DialogResult res = MessageBox.Show(msg, "carichi da solaio", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (res == DialogResult.Yes)
                                {
                                    trave.calcola_carichi_da_solaio(ref VD2D);
                                }
                            }

                        }

                        break;
                    }
                case "Rz90":
                    {
                        // Rz90 and Rz both write the same field, so either grid row edits one
                        // rotation.
                        trave.Rz = (clFunctionsGen.func_converti_string_to_db(v1));
                        break;
                    }
                case "Rz":
                    {
                        trave.Rz = (clFunctionsGen.func_converti_string_to_db(v1));
                        break;
                    }
                case "Rxz":
                    {
                        trave.Rxz = (clFunctionsGen.func_converti_string_to_db(v1));
                        break;
                    }
                // Width and height changes recompute floor loads without asking, because the
                // loaded width depends on the section.
                case "b":
                    {
                        trave.b = (clFunctionsGen.func_converti_string_to_db(v1));

                        if (trave.carico_solaio_opt > 0)
                        {
                            {
                                trave.calcola_carichi_da_solaio(ref VD2D);
                            }
                        }
                        break;
                    }
                case "h":
                    {
                        trave.h = (clFunctionsGen.func_converti_string_to_db(v1));


                        if (trave.carico_solaio_opt > 0)
                        {
                            {
                                trave.calcola_carichi_da_solaio(ref VD2D);
                            }
                        }
                        break;
                    }
                case "esiste":
                    {
                        trave.esiste = clFunctionsGen.func_converti_string_to_int(v1);
                        break;
                    }
                // A length of zero or less is discarded with no message, and the beam keeps its
                // previous length.
                case "L":
                    {
                        v = clFunctionsGen.func_converti_string_to_db(v1);

                        if (v <= 0)
                        {
                            return "";
                        }
                        else
                        {
                            trave.L = v;

                            if (trave.carico_solaio_opt > 0)
                            {
                                {

                                    trave.calcola_carichi_da_solaio(ref VD2D);
                                }
                            }
                        }
                        break;
                    }
               
                // The Ry key writes Rxy; loads are recomputed only when floor loads are on and
                // carico_solaio_opt_N is non-zero.
                case "Ry":
                    {
                      
                        trave.Rxy = clFunctionsGen.func_converti_string_to_db(v1);


                        if (trave.carico_solaio_opt > 0 && trave.carico_solaio_opt_N != 0)
                        {
                            {
                                trave.calcola_carichi_da_solaio(ref VD2D);
                            }
                        }


                        break;
                    }
                case "alfa_rifollamento":
                    {
                        trave.alfa_rifollamento = clFunctionsGen.func_converti_string_to_db(v1);

                        break;
                    }
                // The text is stored as given for both the 3D and the 2D member number. When it
                // holds a semicolon it is also kept as the multi-member list; otherwise that list
                // is cleared. The chosen segment is reset, since it referred to the old member.
                case "CDS_asta3D_num":
                    {
                        ii = clFunctionsGen.func_converti_string_to_int(v1);
                        string numero_aste = v1; string numero_aste_multi = "";
                        if (clFunctionsGen.string_check_if_contains_characters(v1, ";"))
                        {
                            string msg = "Attenzione! Nel caso di assegnazione di più aste contemporaneamente le sollecitazioni faranno ";
                            msg += "sempre riferimento all'estremo iniziale (o finale) per tutte le aste.";
                            numero_aste_multi = numero_aste;
                        }

                        trave.CDS_asta3D_num = numero_aste;
                        trave.CDS_asta2D_num = numero_aste;
                        trave.CDS_asta3D_num_multiselect = numero_aste_multi;
                        trave.CDS_asta3D_tratto = "";

                        // The grid is refreshed in place so the rows that depend on the member
                        // number show their new state.
                        PG1.Refresh();
                        break;
                    }
                // Setting an end node clears the member number and the multi-member list, because
                // a member picked by number and one picked by nodes cannot both stand; the node is
                // stored, then the warning box is shown.
                case "CDS_Nodi_0":
                    {
                        trave.CDS_Nodi[0] = v1;
                        trave.CDS_asta3D_num = "";
                        trave.CDS_asta3D_num_multiselect = "";
                        MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }
                case "CDS_Nodi_1":
                    {
                        trave.CDS_Nodi[1] = v1;
                        trave.CDS_asta3D_num = "";
                        trave.CDS_asta3D_num_multiselect = "";
                        MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }
                // The segment is read straight from the event item; the multi-member list is
                // dropped before the early return.
                case "CDS_asta3D_tratto":
                    {
                        trave.CDS_asta3D_tratto = e.item.Value.ToString();
                        trave.CDS_asta3D_num_multiselect = "";

                        MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }

                case "CDS_modest_snd":
                    {
                        trave.CDS_modest_snd = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                        trave.CDS_asta3D_num_multiselect = "";

                        MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }
                // Only "0" and "1" map to a member kind, trave and pilastro; any other value
                // leaves the kind empty. The asta_tipo key below follows the same rule.
                case "CDS_asta3D_tipo":
                    {
                        trave.CDS_asta3D_tipo = "";
                        if (v1 == "0") { trave.CDS_asta3D_tipo = "trave"; }
                        if (v1 == "1") { trave.CDS_asta3D_tipo = "pilastro"; }
                        trave.CDS_asta3D_num_multiselect = "";

                        MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }
                    
                case "asta_tipo":
                    {
                        trave.CDS_asta3D_tipo = "";
                        if (v1 == "0") { trave.CDS_asta3D_tipo = "trave"; }
                        if (v1 == "1") { trave.CDS_asta3D_tipo = "pilastro"; }
                        trave.CDS_asta3D_num_multiselect = "";

                        MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }
                // When the project's import type is 11 the 3D member number is left as it was and
                // only the 2D number changes; in every case the segment list and chosen segment
                // are cleared.
                case "CDS_asta2D_num":
                    {

                        if (frmMain.Progetto.stampe_import_tipo != 11)
                        {
                            trave.CDS_asta3D_num = v1;
                        }
                        trave.CDS_asta2D_num = v1;
                        trave.CDS_asta3D_tratti = "";
                        trave.CDS_asta3D_tratto = "";

                        trave.CDS_asta3D_num_multiselect = "";
                        MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }

                case "asta_numero":
                    {
                        trave.numero = clFunctionsGen.func_converti_string_to_int(v1);

                        break;
                    }

                case "asta_piano":
                    {
                        trave.piano = clFunctionsGen.func_converti_string_to_int(v1);

                        break;
                    }

                // The floor number is stored on the beam and copied back as text into
                // CDS_asta3D_piano, so both fields hold the same parsed number.
                case "CDS_asta3D_piano":
                    {
                        trave.piano = clFunctionsGen.func_converti_string_to_int(v1);
                        trave.CDS_asta3D_piano = trave.piano.ToString();
                        trave.CDS_asta3D_num_multiselect = "";

                        MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }
                // A new start node returns "cerca_dati_trave_Gen" instead of "", so the caller can
                // look the beam data up again from that node.
                case "CDS_nodoIn":
                    {

                        trave.CDS_nodoIn = clFunctionsGen.func_converti_string_to_int(v1);
                        return "cerca_dati_trave_Gen";
                    }

                // Negative values are rejected by rebuilding the grid, which shows the stored
                // value again. Accepted values are stored in metres, as the grid shows them.
                case "forma_r_m":
                    {
                        v = clFunctionsGen.func_converti_string_to_db(v1);

                        if (v < 0)
                        {
                            return "compila_PG1_trave(numTrave, numUnione)";
                        }
                        else
                        {
                            trave.forma_r_m = v;
                        }

                        break;
                    }
                // The angle must lie in the range 0 up to but not including 360; 360 itself is
                // rejected like a negative value.
                case "forma_alfa":
                    {
                        v = clFunctionsGen.func_converti_string_to_db(v1);

                        if (v < 0 || v >= 360)
                        {
                            return "compila_PG1_trave(numTrave, numUnione)";
                        }
                        else
                        {
                            trave.forma_alfa = v;
                        }

                        break;
                    }
                // Thickness must be strictly positive, so zero is rejected as well as negative
                // values.
                case "forma_t":
                    {
                        v = clFunctionsGen.func_converti_string_to_db(v1);

                        if (v <= 0)
                        {
                            return "compila_PG1_trave(numTrave, numUnione)";
                        }
                        else
                        {
                            trave.forma_t = v;
                        }

                        break;
                    }
                // The option is stored, then the warning box is shown and the method returns, so
                // the indexed verification block further down does not run for this key.
                case "Carichi_opt_verifica_rif":
                    {
                        trave.Carichi_opt_verifica_rif = clFunctionsGen.func_converti_string_to_int(v1);
                        MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }
              

                // The grid shows this span divided by 10, so the entry is multiplied by 10 after
                // taking its absolute value: -3 is stored as 30. Loads are always recomputed,
                // whether or not floor loads are on.
                case "Ltravever":
                    {
                        {
                            v = Math.Abs(10 * clFunctionsGen.func_converti_string_to_db(v1));
                            if (v < 0)
                            {
                                v = 0;
                            }
                            trave.Ltravever = v;
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }
                        break;
                    }
                // The absolute value is taken, so -30 becomes 30; a result above 90, such as 120,
                // is replaced by the stored angle, leaving the field unchanged.
                case "carico_solaio_Rz":
                    {
                        {
                            v = Math.Abs(clFunctionsGen.func_converti_string_to_db(v1));
                            if (v < 0)
                            {
                                v = 0;
                            }
                            if (v > 90)
                            {
                                v = trave.carico_solaio_Rz;
                            }
                            trave.carico_solaio_Rz = v;
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }
                        break;
                    }
                // As for carico_solaio_Rz, the sign is dropped and any result above 90 keeps the
                // previous angle.
                case "carico_solaio_Rx_glob":
                    {
                        {
                            v = Math.Abs(clFunctionsGen.func_converti_string_to_db(v1));
                            if (v < -90)
                            {
                                v = trave.carico_solaio_Rx_glob;
                            }
                            if (v > 90)
                            {
                                v = trave.carico_solaio_Rx_glob;
                            }
                            trave.carico_solaio_Rx_glob = v;
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }
                        break;
                    }


                // Turning floor loads on over existing beam loads asks first: any answer but Yes,
                // including Cancel, leaves everything unchanged, while Yes clears the beam loads
                // before they are rebuilt.
                case "carico_solaio_opt":
                    {
                        int vi = clFunctionsGen.func_converti_string_to_int(v1);

                        if (trave.carico_solaio_opt <= 0 && vi == 1 && trave.carichi.Count > 0)
                        {
                            string msg = "Attenzione! Le sollecitazioni assegnate all'estremità della trave per la verifica della connessione verranno cancellate e ";
                            msg += "ricalcolate in base ai carichi solaio/copertura assegnati alla trave.\n\nVuoi procedere?";
                            DialogResult r = MessageBox.Show(msg, "Carichi trave", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            if (r != DialogResult.Yes)
                            {
                                return "";
                            }
                            else
                            {
                                trave.carichi.Clear();
                            }

                        }

                        // Turning floor loads off while imported loads exist offers to copy them
                        // back into the beam loads; No keeps the loads computed from the floor.
                        if (trave.carico_solaio_opt > 0 && vi == 0 && trave.carichiCDS.Count > 0)
                        {
                            string msg = "Sono presenti dei carichi importati precedentemente da un progetto esterno.\n";
                            msg += "Vuoi ricaricare questi dati (SI) o continuare a utilizzare quelli calcolati in automatico come";
                            msg += " carichi di solaio (NO)?";

                            DialogResult res = MessageBox.Show(msg, "carichi asta", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if (res == DialogResult.Yes)
                            {
                                trave.CDS_copia_carichi_da_carichiCDS();
                            }

                        }

                        // With no floor span set, automatic floor load selection is switched off
                        // before the option is stored.
                        if (trave.Ltravever <= 0)
                        {
                            trave.Carico_solaio.solaio_carico_automatico = 0;
                        }

                        trave.carico_solaio_opt = vi;

                        // Loads are rebuilt only after the new option is stored, since
                        // calcola_carichi_da_solaio is called only while the option is on.
                        if (trave.carico_solaio_opt > 0)
                        {
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }

                        break;
                    }
                // Spacing is shown in the grid as a tenth of the stored value: entering 4 stores
                // 40. A value of zero or less puts the stored spacing back into the grid item, 40
                // shows again as 4, and returns without recomputing.
                case "solaio_passo_travi":
                    {
                        v = clFunctionsGen.func_converti_string_to_db(v1);
                        if (v <= 0)
                        {
                            e.item.Value = trave.solaio_passo_travi / 10;
                            return "";
                        }
                        else
                        {
                            trave.solaio_passo_travi = 10 * v;
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }

                        break;
                    }
                // The load count is stored either way, but loads are recomputed only while floor
                // loads are on.
                case "carico_solaio_opt_N":
                    {
                        {
                            trave.carico_solaio_opt_N = clFunctionsGen.func_converti_string_to_int(v1);
                            if (trave.carico_solaio_opt > 0)
                            {
                                trave.calcola_carichi_da_solaio(ref VD2D);
                            }
                        }
                        break;
                    }

                // A non-negative self-weight switches automatic floor load selection off, so a
                // typed value is not replaced; a negative value leaves that setting as it was.
                case "Carico_solaio.carico.carico_pp":
                    {
                        {
                            v = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.Carico_solaio.carico.carico_pp = v;
                            if (v >= 0) { trave.Carico_solaio.solaio_carico_automatico = 0; }

                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }
                        break;
                    }
                // Same rule as the self-weight: a non-negative permanent load turns automatic
                // selection off.
                case "Carico_solaio.carico.carico_perm":
                    {
                        {
                            v = clFunctionsGen.func_converti_string_to_db(v1);
                            if (v >= 0) { trave.Carico_solaio.solaio_carico_automatico = 0; }
                            trave.Carico_solaio.carico.carico_perm = v;
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }
                        break;
                    }
                case "Carico_solaio.carico.carico_var":
                    {
                        {
                            v = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.Carico_solaio.carico.carico_var = v;
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }
                        break;
                    }
                case "Carico_solaio.carico.carico_neve":
                    {
                        {
                            v = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.Carico_solaio.carico.carico_neve = v;
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }
                        break;
                    }
                case "Carico_solaio.carico.cat_var":
                    {
                        {
                            trave.Carico_solaio.carico.cat_var = clFunctionsGen.func_converti_string_to_int(v1);
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }
                        break;
                    }
                case "Carico_solaio.carico.carico_var_durata":
                    {
                      
                            trave.Carico_solaio.carico.carico_var_durata = clFunctionsGen.func_converti_string_to_int(v1);
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        break;
                    }
                
                case "Carico_solaio.carico.carico_neve_durata":
                    {
                        
                            trave.Carico_solaio.carico.carico_neve_durata = clFunctionsGen.func_converti_string_to_int(v1);
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        break;
                    }
                case "Carico_solaio.carico.carico_neve_cat":
                    {
                        {
                            trave.Carico_solaio.carico.carico_neve_cat = clFunctionsGen.func_converti_string_to_int(v1);
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }
                        break;
                    }
                case "Carico_solaio.carico.carico_vento":
                    {
                        {
                            v = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.Carico_solaio.carico.carico_vento = v;
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }
                        break;
                    }
                case "Carico_solaio.carico.carico_sisma":
                    {
                        {
                            v = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.Carico_solaio.carico.carico_sisma = v;
                            trave.calcola_carichi_da_solaio(ref VD2D);
                        }
                        break;
                    }
                // The limit is a span ratio: with L 4000 and a ratio of 300 the limit is about
                // 13.33; when Ltravever is positive it is used instead, so 5000 gives about 16.67.
                // A ratio of zero or less is discarded.
                case "freccia_rLsplim":
                    {
                        v = clFunctionsGen.func_converti_string_to_db(v1);

                        if (v <= 0)
                        {
                            return "";
                        }
                        else
                        {
                            trave.freccia_rLsplim = v;

                            trave.freccia_lim = trave.L/v;
                            if (trave.Ltravever > 0)
                            {
                                trave.freccia_lim = trave.Ltravever/v;
                            }


                            if (v == 0)
                            {
                                trave.freccia_lim = -1;
                            }
                        }
                        break;
                    }
                // The print option also triggers a floor load recomputation, whether or not floor
                // loads are on.
                case "opt_ver_print":
                    {

                        trave.opt_ver_print = clFunctionsGen.func_converti_string_to_int(v1);
                        trave.calcola_carichi_da_solaio(ref VD2D);
                        break;
                    }

            }

            // The suffix after "Carichi_opt_verifica_carichi_" is the array index, so "..._3"
            // writes element 3. Any exception from parsing or indexing is swallowed and the edit
            // is dropped.
            if (voce.Contains("Carichi_opt_verifica_carichi_"))
            {
                try
                {
                    int vii = clFunctionsGen.func_converti_string_to_int(voce.ToString().Replace("Carichi_opt_verifica_carichi_", "").Trim());
                    int q = trave.carichiCDS.Count;
                    int q1 = trave.carichi.Count;
                    {
                        trave.Carichi_opt_verifica_carichi[vii] = clFunctionsGen.func_converti_string_to_int(v1);
                    }
                }
                catch { }
            }

            //controllo parametri della trave
            if (voce.Contains("paramtrave") || voce.Contains("param|"))
            {
                // Parameter keys carry the name after a pipe, as in "param|Ry"; a key with no
                // pipe, such as a bare "paramtrave" row, returns "" without changing anything.
                if (voce.Split('|').Length < 2) { return ""; }
                voce = voce.Split('|')[1];
                // The raw text is written to the matching named parameter when one exists, before
                // the special cases below act on the same name.
                var p = clFunctionsGen.func_Find_parametro(voce, ref trave.Parametri);
                if (p != null)
                {
                    p.value = v1;
                }

                switch (voce)
                {
                    // The degree value is stored in Rxy and the same angle, converted to radians,
                    // rotates MatrX. 90 gives a turn of about 1.5708 applied on top of the current
                    // matrix, so repeated edits add up.
                    case "Ry":
                        {
                            coeff = clFunctionsGen.func_converti_string_to_db(v1) * Math.PI / 180;
                            trave.Rxy = clFunctionsGen.func_converti_stringE_to_db(v1);
                            trave.MatrX.RotateY(coeff);
                            break;
                        }
                    // A chamfer depth is kept only when it is smaller than the section height;
                    // otherwise the old value stays. Conversion errors are swallowed.
                    case "smussatura_dx_dz":
                        {
                            try
                            {
                                coeff = clFunctionsGen.func_converti_string_to_db(v1);
                                if (coeff < trave.h)
                                {
                                    trave.smussatura_dx_dz = coeff;
                                }
                            }
                            catch { }
                            break;
                        }
                    // A chamfer width is kept when it is smaller than the section width; -1 and -2
                    // are also written explicitly by the two checks below.
                    case "smussatura_dx_dx":
                        {
                            try
                            {
                                coeff = clFunctionsGen.func_converti_string_to_db(v1);
                                if (coeff < trave.b)
                                {
                                    trave.smussatura_dx_dx = coeff;
                                }
                                if (coeff == -1)
                                {
                                    trave.smussatura_dx_dx = coeff;
                                }
                                if (coeff == -2)
                                {
                                    trave.smussatura_dx_dx = coeff;
                                }
                            }
                            catch { }
                            break;
                        }
                    // Same height limit as the right-side depth, for the left end.
                    case "smussatura_sx_dz":
                        {
                            try
                            {
                                coeff = clFunctionsGen.func_converti_string_to_db(v1);
                                if (coeff < trave.h)
                                {
                                    trave.smussatura_sx_dz = coeff;
                                }
                            }
                            catch { }
                            break;
                        }
                    // Same width rule as the right-side width, including the -1 and -2 values, for
                    // the left end.
                    case "smussatura_sx_dx":
                        {
                            try
                            {
                                coeff = clFunctionsGen.func_converti_string_to_db(v1);
                                if (coeff < trave.b)
                                {
                                    trave.smussatura_sx_dx = coeff;
                                }
                                if (coeff == -1)
                                {
                                    trave.smussatura_sx_dx = coeff;
                                }
                                if (coeff == -2)
                                {
                                    trave.smussatura_sx_dx = coeff;
                                }
                            }
                            catch { }
                            break;
                        }
                }
            }


            //aggiornamento dati legno
            if (voce.StartsWith("legno_"))
            {
                voce = voce.Replace("legno_", "");
                switch (voce)
                {
                    case "famiglia":
                        {
                            trave.legno.famiglia = v1;
                            break;
                        }
                    case "lamellare_famiglia":
                        {
                            trave.legno.lamellare_famiglia = clFunctionsGen.func_converti_string_to_int(v1);
                            break;
                        }
                    case "tipo":
                        {
                            trave.legno.tipo = v1;
                            break;
                        }
                    // "ro" and "rok" both write the characteristic density rok.
                    case "ro":
                        {
                            // Each mechanical property typed here sets utente to 1, marking the
                            // wood values as user-entered; the name, family, type, lamination
                            // family and fhk_alfa rows do not set that mark.
                            trave.legno.rok = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "E005":
                        {
                            trave.legno.E005 = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "E0m":
                        {
                            trave.legno.E0m = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "E90m":
                        {
                            trave.legno.E90m = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "fc0k":
                        {
                            trave.legno.fc0k = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "fc90k":
                        {
                            trave.legno.fc90k = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "fh0k":
                        {
                            trave.legno.fh0k = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "fhk_alfa":
                        {
                            trave.legno.fhk_alfa = clFunctionsGen.func_converti_string_to_db(v1);
                            break;
                        }
                    case "fmk":
                        {
                            trave.legno.fmk = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "ft0k":
                        {
                            trave.legno.ft0k = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "ft90k":
                        {
                            trave.legno.ft90k = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "fvk":
                        {
                            trave.legno.fvk = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "Gm":
                        {
                            trave.legno.Gm = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "nome":
                        {
                            trave.legno.nome = v1;
                            break;
                        }
                    case "rok":
                        {
                            trave.legno.rok = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "rom":
                        {
                            trave.legno.utente = 1;
                            trave.legno.rom = clFunctionsGen.func_converti_string_to_db(v1);
                            break;
                        }
                    case "frk":
                        {
                            trave.legno.frk = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "E9005":
                        {
                            trave.legno.E9005 = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "G05":
                        {
                            trave.legno.G05 = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "Gr05":
                        {
                            trave.legno.Gr05 = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                    case "Grm":
                        {
                            trave.legno.Grm = clFunctionsGen.func_converti_string_to_db(v1);
                            trave.legno.utente = 1;
                            break;
                        }
                }
            }

            // Reached by every branch that did not return earlier; an empty result means the
            // caller needs nothing more than the stored change.
            return "";
        }// fine


    }
}
