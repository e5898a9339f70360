/*
 * Applies one edit from the connector property grid to a clConnettore. The first element of the
 * tag array says which field gets the grid's new value: a field of the connector, of its washer
 * (rondella), of its drilling pattern (foratura), or one of its named parameters. The grid text is
 * converted with the clFunctionsGen helpers. Many entries are checked or clamped, and several
 * edits also update dependent fields, re-read archive entries or rebuild the description. Edits
 * are refused up front when the connector copies its data from a referenced connector, and some
 * choices ask the user to confirm first. The integer returned tells the caller how the edit ended:
 * 0 when an early check stops it, 100 after changes to names, class, type or screw choice, and 1
 * for most other branches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Configuration;

namespace ixraVel
{
    public partial class clFunctionExtra
    {
        /// <summary>
        /// Works on the connector in place through the ref parameter. strTagE[0] is the property
        /// tag; for the tag "paramconnettore", strTagE[1] holds the parameter name. e.item supplies
        /// the new value as text, and PG1 is handed to the grid helper that runs first. The result
        /// is 0, 1 or 100, depending on which branch ends the call, as set out case by case below.
        /// </summary>
        public static int PG1_value_changed_connettore( ref clConnettore connettore, ref AxXtremePropertyGrid.AxPropertyGrid PG1, string[] strTagE, string[] strTipo, string global_mode, 
                ref  AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            // A missing connector or event ends the call with 0, before the grid helper runs or
            // any field is touched.
            if (connettore == null || e == null) return 0;
            // Result for every case that leaves the switch with break, and for classe_fy. Its
            // value 1 matches the light result most cases return directly.
            int reset_mode = 1;            
            string str_mode = global_mode.Split('|')[0];
            string str_extra = "";
            if (global_mode.Contains("|")) str_extra = global_mode.Split('|')[1];
            // Only the first tag element drives the dispatch below. The tag can itself carry
            // '|'-separated parts, as the drilling-table cells and the "param|" entries do.
            string Tag = strTagE[0];
            // Scratch holders that many cases reuse for the converted value before it is checked
            // or stored.
            int int_temp=0;
            double dble_temp = 0;
            string a1 = (e.item as XtremePropertyGrid.IPropertyGridItem).Value.ToString();           
            // Runs for every non-null event, before the reference guard and before the value is
            // checked, so it happens even when the edit is then refused.
            clFunctionsGen.PG1_write_CategOpenClosed(ref PG1);

            // agg parametro
            clParametro parametro = null;
            // For a "paramconnettore" tag the parameter is looked up here, before the reference
            // guard, and written later in the switch case of the same name. Without a second tag
            // element there is no name to look up, so the user is told and 0 is returned.
            if (Tag == "paramconnettore")
            {
                if (strTagE.Length > 1)
                {
                    string param_nome = strTagE[1];
                    // The lookup searches the connector's own Parametri list, passed by ref, for
                    // the name taken from strTagE[1].
                    parametro = clFunctionsGen.func_Find_parametro(param_nome, ref connettore.Parametri);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile aggiornare il parametro del connettore");
                    return 0;
                }
            }
            // aggiorna solo la descrizione (se riferimento)
            if ((connettore.riferimenti_conn.Length > 1) && (connettore.riferimento_conn > 0) && Tag != "descrizione" && Tag != "riferimento_conn" && Tag != "disegna_3D")
            {
                System.Windows.Forms.MessageBox.Show("Impossibile modificare i dati del connettore:\n" +
                    "geometria e caratteristiche sono copiate dal connettore a cui fa riferimento." +
                    "\n\nPer modificare i dati impostare il riferim. conn. su 'nessuno'");
                return 0;
            }
            // clic sul bottone della raggiera
            if (Tag.StartsWith("foratura.Foratura_circolare.Data_fori|"))
            {
                if (Tag.Split('|').Length > 2)
                {
                    string[] aa = Tag.Split('|');
                    // Example: the tag "foratura.Foratura_circolare.Data_fori|2|0" gives indice 2
                    // and jndice 0. The dialog below would then name ring 3, because it counts
                    // from one.
                    int indice = clFunctionsGen.func_converti_string_to_int(aa[1]);
                    int jndice = clFunctionsGen.func_converti_string_to_int(aa[2]);
                    // The cell value is converted to a double before the sign test, so the text
                    // typed in the cell decides between deleting a row and writing a value.
                    dble_temp = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                    // A negative value typed in one of the first two columns (j 0 or 1) is taken
                    // as a request to delete the whole row, not as a value to store. A negative
                    // value in any later column is written like any other number.
                    if (dble_temp < 0 && jndice < 2)
                    {
                        DialogResult return_message = MessageBox.Show("Sei sicuro di voler eliminare la raggiera " + (indice + 1).ToString() + "?",
                            "elimina raggiera", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        // Any answer other than Yes, including Cancel or closing the box, leaves
                        // Data_fori untouched and returns 0.
                        if (return_message != DialogResult.Yes) return 0;

                        // elimina
                        try
                        {
                            // RemoveAt shifts every later row up by one, so after a deletion each
                            // index above indice points at a different ring than before. Update
                            // runs after each change to Data_fori, here and in the write branch
                            // below.
                            connettore.foratura.Foratura_circolare.Data_fori.RemoveAt(indice);
                            connettore.foratura.Foratura_circolare.Update();                            
                        }
                        catch (Exception e33)
                        {                            
                            MessageBox.Show("Impossibile eliminare la raggiera " + (indice + 1).ToString() + " : \n\n" + e33.Message);
                        }
                        // Returns 1 whether or not the removal succeeded; an error, for example an
                        // index outside the list, is only reported to the user.
                        return 1;
                    }
                    // agg
                    try
                    {
                        // Writes the single cell in place. An error raised by the write or by
                        // Update is reported by the catch, and the call still returns 1.
                        connettore.foratura.Foratura_circolare.Data_fori[indice][jndice] = dble_temp;
                        connettore.foratura.Foratura_circolare.Update();                        
                    }
                    catch (Exception e33)
                    {
                        MessageBox.Show("Impossibile aggiornare i dati della raggiera:\n\n" + e33.Message);
                    }                    

                    return 1;
                }
            }

            // Each case converts the grid text with func_converti_string_to_int or
            // func_converti_string_to_db and writes one connector field. A conversion error inside
            // a try block is reported with a message box and leaves that field unchanged. Cases
            // that end in break fall through to the "param|" check after the switch and return
            // reset_mode.
            switch (Tag)
            {
                case "descrizione":
                    { connettore.descrizione = e.item.Value.ToString(); }
                    // The three text fields are stored exactly as typed, with no conversion, and
                    // each returns 100.
                    return 100;
                case "nome":
                    { connettore.nome = e.item.Value.ToString(); }
                    return 100;
                case "descrizione_espl":
                    { connettore.descrizione_espl = e.item.Value.ToString(); }
                    return 100;
                case "esiste":
                    {
                        // esiste, like most plain numeric fields further down, has no range check:
                        // whatever integer the converter yields is stored.
                        try { connettore.esiste = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "classe":
                    {
                        try
                        {
                            // After the class is stored, tipo 6 re-runs chiodo_Anker_imposta so
                            // its derived data follows the new class. Success returns 100; a
                            // failure is reported, then break leads to reset_mode.
                            connettore.classe = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            if (connettore.tipo == 6)
                                connettore.chiodo_Anker_imposta(); // imposta dati          
                            return 100;
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la classe del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "classe_fy":
                    {
                        try
                        {
                            // fy gets the same tipo 6 follow-up as classe, but returns reset_mode
                            // (1) instead of 100.
                            connettore.fy = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            if (connettore.tipo == 6)
                                connettore.chiodo_Anker_imposta(); // imposta dati                        
                            return reset_mode;
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare fy acciaio del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "classe_fuk":
                    {
                        // fuk is stored with no follow-up step and no check on its value.
                        try { connettore.fuk = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare fu acciaio del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                    /////////////////////////////////////////
                    // NORMA OPN EC5 full
                    ////////////////////////////////////////
                    case "gammaM2_instab":
                    {
                        // gammaM2_instab is indexed by the norm currently selected in the
                        // project's calculation parameters. The value typed here is therefore kept
                        // for that norm only, and the entries for other norms stay as they were.
                        try { connettore.gammaM2_instab[frmMain.Progetto.ParametriCalcolo.Norma] = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare fu acciaio del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "tipo":
                    {
                        try
                        {
                            // A new type resets classe to 0 and re-initialises the connector
                            // before the per-type adjustments below. Because those adjustments run
                            // after connettore_inizializza_dati, their values are the ones that
                            // remain.
                            connettore.tipo = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());                            
                            connettore.classe = 0;
                            clFunctionsGen.connettore_inizializza_dati(connettore);
                            // Washer defaults by type: tipo 1, 3 and 5 switch the washer off, tipo
                            // 0 switches it on, and tipo 2 also switches it off after capping d.
                            if (connettore.tipo == 1 || connettore.tipo == 3 || connettore.tipo == 5)
                                connettore.rondella.esiste = 0;
                            if (connettore.tipo == 0)
                                connettore.rondella.esiste = 1;
                            if (connettore.tipo == 2)
                            {
                                // Math.Min keeps smaller diameters unchanged: d 8 becomes 6, d 5
                                // stays 5.
                                connettore.d = Math.Min(connettore.d, 6);  // caricamento laterale d max 6
                                connettore.rondella.esiste = 0;
                            }

                            // CTR 2013.0 unicità VGS con vite WT
                            if (connettore.vite_tipo.StartsWith("VG"))
                                clFunctionsGen.vite_VGZS_imposta_dati(ref connettore, "", -1);

                            // CTR 2013.1 chiodi Anker
                            if (connettore.tipo == 6)
                            {
                                // For tipo 6 only diameters 4 and 6 are kept; any other d, such as
                                // 8, becomes 4. L is zeroed before chiodo_Anker_check_L, so the
                                // length check starts from 0. chiodo_Anker_imposta runs last, so
                                // it sees the final d and L.
                                if (connettore.d != 4 && connettore.d != 6) connettore.d = 4;
                                connettore.L = 0;
                                connettore.chiodo_Anker_check_L();
                                connettore.chiodo_Anker_imposta(); // imposta dati                                
                            }
                            // lunghezze SOLO chiodi; per bulloni metto -1
                            if (connettore.is_tipo_chiodo() && connettore.Lsec < 0)
                                connettore.Lsec = 60;
                            // When is_tipo_chiodo is true, a diameter above 10 is replaced by 5: d
                            // 12 becomes 5, d 10 stays 10. The line above likewise swaps a
                            // negative Lsec, such as the -1 the Lsec case stores for "bullone",
                            // for 60.
                            if (connettore.is_tipo_chiodo() && connettore.d > 10)
                                connettore.d = 5;

                            // The description is rebuilt from designazione only after all the
                            // fields above are final, with the project's dxf_symbol_fi symbol
                            // replaced by the letter d. The same closing step ends the screw and
                            // diameter cases.
                            connettore.descrizione = connettore.designazione.Replace(frmMain.Progetto.settings.dxf_symbol_fi, "d");
                            return 100;
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la classe del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "effetto_tirante":
                    {
                        try
                        {
                            // effetto_tirante is stored as an integer with no range check and no
                            // dependent update.
                            connettore.effetto_tirante = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());                            
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "riferimento_conn":
                    {
                        // riferimento_conn is converted outside any try block. A negative index is
                        // ignored; 0 or more is stored. A value above 0 turns on the reference
                        // guard at the top for later edits, and 0 turns it off.
                        int_temp = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                        if (int_temp >= 0)
                            connettore.riferimento_conn = int_temp;
                    }
                    break;
                case "bullone_calibrato":
                    {
                        try
                        {
                            connettore.bullone_calibrato = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            // Choosing bullone_calibrato 1 also sets the hole play foratura.gioco
                            // to 0. The foratura.gioco case below keeps the two linked in the
                            // other direction for tipo 0.
                            if (connettore.bullone_calibrato == 1) connettore.foratura.gioco = 0;
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "preforatura":
                    {
                        try
                        {
                            // preforatura is stored as converted, with no follow-up on other
                            // fields.
                            connettore.preforatura = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "disegna_3D":
                    {
                        // disegna_3D is one of the three tags allowed past the reference guard. It
                        // is converted without a try block and ends with break, so the call
                        // returns reset_mode.
                        connettore.disegna_3D = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                    }
                    break;

                ////////////////////////////////////////////////////////////////
                // VITI
                ////////////////////////////////////////////////////////////////
                // gambo completo/liscio/patellare -> 202
                case "vite_gambo":
                    {
                        try
                        {
                            // The value 100 is refused with a message. break then returns
                            // reset_mode without touching vite_gambo, although
                            // connettore_inizializza_dati has already run by that point.
                            int_temp = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            clFunctionsGen.connettore_inizializza_dati(connettore);
                            if (int_temp == 100)
                            {
                                System.Windows.Forms.MessageBox.Show("Opzione non attiva:\n la verifica con viti a doppio filetto è in fase di completamento");
                                break;
                            }
                            // A different shank clears the chosen screw type, the archive list and
                            // the archive id, so a screw picked for the old shank cannot stay
                            // selected. Choosing the same shank again keeps all three.
                            if (connettore.vite_gambo != int_temp)
                            {
                                connettore.vite_tipo = "";
                                connettore.Viti_archivio_List = new List<string>();
                                connettore.vite_archivio_id = "";          
                            }
                            
                            connettore.vite_gambo = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());                          

                            // When tipo is 2, vite_gambo is 2 and a viteWT object exists,
                            // calcola_vite recomputes its figures with the new shank value in
                            // place.
                            if (connettore.tipo == 2 && connettore.vite_gambo == 2 && connettore.viteWT != null)
                                connettore.viteWT.calcola_vite();
                            
                            connettore.descrizione = connettore.designazione.Replace(frmMain.Progetto.settings.dxf_symbol_fi, "d");
                            return 100;
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                // viti WT
                case "viteWT_id":
                    {
                        try
                        {
                            // The grid value is a row index into frmMain.Archivio_Viti_WT_List,
                            // and element 1 of that row is taken as the id. An index outside the
                            // list throws and ends in the catch, leaving viteWT_id as it was.
                            int_temp = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            connettore.viteWT_id = frmMain.Archivio_Viti_WT_List[int_temp][1];
                            // The id is looked up in the component archive under "VITI_WT" with
                            // the key "id". Without a node, the id is cleared and an empty
                            // clViteWT replaces the old one. With a node, a fresh clViteWT is
                            // filled from it and also supplies the new description.
                            System.Xml.XmlNode result_node = clFunctionsGen.archivio_componenti_get_xml_componente("VITI_WT", "id", connettore.viteWT_id);
                            if (result_node == null)
                            {
                                connettore.viteWT_id = "";
                                connettore.viteWT = new clViteWT();
                            }
                            else
                            {
                                connettore.viteWT = new clViteWT();
                                connettore.viteWT.xml_read_data(result_node);
                                connettore.descrizione = connettore.viteWT.denominazione();
                            }
                            // Both branches above leave viteWT non-null, so this recompute runs
                            // whenever tipo is 2 and vite_gambo is 2.
                            if (connettore.tipo == 2 && connettore.vite_gambo == 2 && connettore.viteWT != null)
                                connettore.viteWT.calcola_vite();
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà

                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                // tipo vite
                case "vite_tipo":
                    {
                        try
                        {
                            // The grid value is a position in Viti_archivio_List, not an id. With
                            // a list of three entries, 0 to 2 select an entry; any other value,
                            // such as -1 or 3, clears vite_archivio_id and vite_tipo instead.
                            int_temp = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            clFunctionsGen.connettore_inizializza_dati(connettore);
                            if (int_temp >= 0 && int_temp < connettore.Viti_archivio_List.Count)
                            {
                                // The stored field is vite_archivio_id, even though the tag is
                                // vite_tipo. Ids starting with "VG" go through
                                // vite_VGZS_imposta_dati with the list position. Every other id
                                // goes through Viti_archivio_imposta_vite with empty and zero
                                // arguments.
                                connettore.vite_archivio_id = connettore.Viti_archivio_List[int_temp];

                                // CTR 2163 unicità VGZ-VGS con viti WT
                                if (connettore.vite_archivio_id.StartsWith("VG"))
                                    clFunctionsGen.vite_VGZS_imposta_dati(ref connettore, "", int_temp);
                                else
                                    clFunctionsGen.Viti_archivio_imposta_vite(connettore, "", 0, 0, "", "");                                

                            }
                            else
                            {
                                connettore.vite_archivio_id = "";
                                connettore.vite_tipo = "";
                            }
                            connettore.descrizione = connettore.designazione.Replace(frmMain.Progetto.settings.dxf_symbol_fi, "d");
                            return 100;
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "vite_archivio_id":
                    {
                        try
                        {
                            // Same selection as the vite_tipo case, with one difference when the
                            // position is outside the list: libblk2D is cleared too.
                            int_temp = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            clFunctionsGen.connettore_inizializza_dati(connettore);
                            if (int_temp >= 0 && int_temp < connettore.Viti_archivio_List.Count)
                            {
                                connettore.vite_archivio_id = connettore.Viti_archivio_List[int_temp];

                                // CTR 2163 unicità VGZ-VGS con viti WT
                                if (connettore.vite_archivio_id.StartsWith("VG"))
                                    clFunctionsGen.vite_VGZS_imposta_dati(ref connettore, "", int_temp);
                                else
                                    clFunctionsGen.Viti_archivio_imposta_vite(connettore, "", 0, 0, "", "");
                            }
                            else
                            {
                                connettore.vite_archivio_id = "";
                                connettore.vite_tipo = "";
                                connettore.libblk2D = "";
                            }
                            connettore.descrizione = connettore.designazione.Replace(frmMain.Progetto.settings.dxf_symbol_fi, "d");
                            return 100;
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                    // gM2 instabilità per VGS
                case "viteWT.gM2":
                    {
                        // The viteWT object's gM2 is stored for the current norm only, like
                        // gammaM2_instab. A null viteWT makes the indexing throw, and the catch
                        // reports it.
                        try { connettore.viteWT.gM2[frmMain.Progetto.ParametriCalcolo.Norma] = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break; 

                case "barra_incollata_lad":
                    {
                        try
                        {                            
                            // The three barra_incollata values are stored as converted, with no
                            // range check and no dependent update.
                            connettore.barra_incollata_lad =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "barra_incollata_alfa":
                    {
                        try
                        {                            
                            connettore.barra_incollata_alfa =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "barra_incollata_diff_d_df":
                    {
                        try
                        {                            
                            connettore.barra_incollata_diff_d_df =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;

                case "d":
                    {
                        try
                        {
                            
                            // CTR 2017.6 GEOMETRIA
                            if ((connettore.riferimenti_conn.Length > 1) && (connettore.riferimento_conn > 0))
                            {
                                System.Windows.Forms.MessageBox.Show("Impossibile modificare i dati del connettore:\n" +
                                    "geometria e caratteristiche sono copiate dal connettore a cui fa riferimento." +
                                    "\n\nPer modificare i dati impostare il riferim. conn. su 'nessuno'");
                                return 1;   
                            }


                            // After initialisation, the new diameter is taken in one of two ways.
                            // When the grid item has constraints (a drop-down list), the value is
                            // a position in diametri_bulloni for tipo 0 or in diametri_Anker for
                            // tipo 6. Otherwise the typed text is converted directly further down.
                            clFunctionsGen.connettore_inizializza_dati(connettore);
                            // bulloni/chiodi (per i punti metallici)
                            if (e.item.Constraints.Count > 0)
                            {
                                if (connettore.tipo == 0)
                                    dble_temp = connettore.diametri_bulloni[clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString())];
                                if (connettore.tipo == 6)
                                    dble_temp = connettore.diametri_Anker[clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString())];
                                // A diameter different from the current one empties
                                // Viti_archivio_List; picking the same diameter again keeps the
                                // list.
                                if(dble_temp != connettore.d)
                                    connettore.Viti_archivio_List = new List<string>();
                                connettore.d = dble_temp;
                            }

                            // 2016 AVVISO VITI ARCHIVIO !!!
                            if (dble_temp > 16)
                            {
                                // The warning only informs. The box offers a single OK button, and
                                // the diameter is kept either way.
                                string avviso = "ATTENZIONE!\n Nelle connessioni soggette ad azioni sismiche\n perni e bulloni di diametro d superiore a 16 mm\n ";
                                avviso += " non devono essere utilizzati nei collegamenti legno-legno e legno-acciaio\n progettati secondo le NTC 2008 (D.M. 17/01/2018)";
                                System.Windows.Forms.MessageBox.Show(avviso, "D.M. 17/01/2018", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }


                            // spinotti/viti eventualmente selezionabili in tabella per il valore di d

                            if (e.item.Constraints.Count == 0)
                                connettore.d = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            // When the washer has an outer diameter, it is kept at no less than
                            // twice d: d 12 with dext 20 gives 24, while a dext of 0 is left at 0.
                            // dint then becomes d plus 0.5 in every case, for example 12.5.
                            if (connettore.rondella.dext > 0 && connettore.rondella.dext < 2 * connettore.d) connettore.rondella.dext = 2 * connettore.d;
                            connettore.rondella.dint = connettore.d + 0.5;
                            // With rondella.auto above 1, the outer diameter is auto times d and
                            // the thickness is 0.3 d rounded up. Example: auto 3 and d 12 give
                            // dext 36 and H 4 (from 3.6). This replaces the twice-d floor applied
                            // just above.
                            if (connettore.rondella.auto > 1)
                            {
                                connettore.rondella.dext = connettore.rondella.auto * connettore.d;
                                connettore.rondella.H = Math.Ceiling(0.3 * connettore.d);
                            }
                            // tipo 6 recomputes its derived data with the new d. tipo 2 with a
                            // screw type starting "VG" is reset through vite_VGZS_imposta_dati,
                            // using -1 as the list position.
                            if(connettore.tipo == 6) connettore.chiodo_Anker_imposta();
                            
                            // CTR 2017.2b STARTERSET MASTERSET FISCHER
                            // vite WT con gambo VG
                            if(connettore.tipo == 2)
                                 if (connettore.vite_tipo.StartsWith("VG"))
                                    clFunctionsGen.vite_VGZS_imposta_dati(ref connettore, "", -1);

                            // Returns 1, not 100, even though the description has just been
                            // rebuilt.
                            connettore.descrizione = connettore.designazione.Replace(frmMain.Progetto.settings.dxf_symbol_fi, "d");
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il diametro del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;

                case "Lsec":
                    {
                        try
                        {
                            // For tipo 6 the value is a position in the array from
                            // chiodo_Anker_lunghezze(0), not a length: position 1 stores the
                            // second listed length. For other types the text is the length itself,
                            // and a changed length empties Viti_archivio_List.
                            if (connettore.tipo == 6)
                            {
                                double[] Lsecs = connettore.chiodo_Anker_lunghezze(0);
                                dble_temp = Lsecs[clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString())];
                                connettore.Lsec = dble_temp;
                            }
                            else
                            {
                                dble_temp = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                                if (dble_temp != connettore.Lsec)
                                    connettore.Viti_archivio_List = new List<string>();
                                connettore.Lsec = dble_temp;
                            }
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la lunghezza del connettore.\n\n" + e33.Message);
                        }
                        // These steps sit after the try block, so they run even when the
                        // conversion failed. A type whose entry in tipi is "bullone" always gets
                        // Lsec -1, whatever was typed.
                        if ((connettore.tipi[connettore.tipo] as string) == "bullone")
                            connettore.Lsec = -1;
                        
                        // CTR 2017.2b STARTERSET MASTERSET FISCHER
                        // vite WT con gambo VG
                        if (connettore.tipo == 2)
                            if (connettore.vite_tipo.StartsWith("VG"))
                                clFunctionsGen.vite_VGZS_imposta_dati(ref connettore, "", -1);

                        if (connettore.tipo == 6)
                            connettore.chiodo_Anker_imposta(); // imposta dati   
                        // This case has no break and always ends here with 1, after the "VG" and
                        // tipo 6 follow-ups.
                        return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà                        
                    }

                case "dh":
                    {
                        // dh is stored as converted, with no range check.
                        try { connettore.dh = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "spinotto_L_tappo":
                    {
                        try
                        {
                            dble_temp = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            // A negative length is ignored and the old value kept; 0 and above are
                            // accepted.
                            if (dble_temp >= 0) connettore.spinotto_L_tappo = dble_temp;
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la lunghezza del tappo in legno.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "affondamento":
                    {
                        try
                        {
                            dble_temp = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            // Same rule as spinotto_L_tappo: negative values are dropped, 0 and
                            // above are stored.
                            if (dble_temp >= 0)
                                connettore.affondamento = dble_temp;
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare l'affondamento del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "Lfilettatura":
                    {
                        try
                        {
                            // Lfilettatura is stored as converted, without checking it against the
                            // connector's length.
                            connettore.Lfilettatura = 
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "vite_caricata_assialmente":
                    {
                        try
                        {
                            // The axial-load flag is stored as an integer with no dependent
                            // update.
                            connettore.vite_caricata_assialmente = 
                                                clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "vite_head_roak":
                    {
                        try
                        {
                            connettore.vite_head_roak = 
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "vite_fheadk":
                    {
                        // vite_fheadk, vite_L_filettata and vite_L_gambo_liscio are stored as
                        // converted, with no check against each other or against Lsec.
                        try { connettore.vite_fheadk = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "vite_L_filettata":
                    {
                        try { connettore.vite_L_filettata = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la Lung. filettatura vite del connettore.\n\n" + e33.Message);
                        }
                    }
                    break; 
                case "vite_L_gambo_liscio":
                    {
                        try { connettore.vite_L_gambo_liscio = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la Lung. filettatura vite del connettore.\n\n" + e33.Message);
                        }
                    }
                    break; 
                case "Vrk_espl":
                    {
                        // Vrk_espl, vite_Nrt0, vite_Vrt0 and Nrk_espl are multiplied by 1000 on
                        // entry, so 2.5 in the grid is stored as 2500. Myk_espl and the entries
                        // after it are stored as typed.
                        try { connettore.Vrk_espl = 1000 * clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + e33.Message);
                        }
                    }
                    break; 
                case "vite_Nrt0":
                    {
                        try {  connettore.vite_Nrt0 = 1000 * clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato del connettore.\n\n" + e33.Message);
                        }
                    }
                    break; 
                case "vite_Vrt0":
                    {
                        try { connettore.vite_Vrt0 = 1000 * clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "Nrk_espl":
                    {
                        try { connettore.Nrk_espl = 1000 * clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "Myk_espl":
                    {
                        // Unlike the four scaled entries around it, Myk_espl keeps the number
                        // exactly as typed.
                        try { connettore.Myk_espl = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "vite_d2":
                    {
                        try
                        {
                            // vite_d2, vite_ds and fax_espl are plain numeric copies of the grid
                            // value.
                            connettore.vite_d2 = 
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "vite_ds":
                    {
                        try
                        {
                            connettore.vite_ds = 
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "fax_espl":
                    {
                        try
                        {
                            connettore.fax_espl = 
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "def_coeff_viti":
                    {
                        try
                        {
                            dble_temp = 
                                        clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            // def_coeff_viti accepts only values above 0; 0 or a negative entry
                            // keeps the current coefficient.
                            if (dble_temp > 0) connettore.def_coeff_viti = dble_temp;
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "Ftensk":
                    {
                        try
                        {
                            // Ftensk and faxk are stored as converted, with no range check.
                            connettore.Ftensk = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "faxk":
                    {
                        try
                        {
                            connettore.faxk = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la Lung. filettatura del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "dist_a1":
                    {
                        try
                        {
                            // The distances a1 to a4 are stored without limits. Minimum-distance
                            // checks, if any, are governed by the option cases below.
                            connettore.dist_a1 =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la distanza a1\n\n" + e33.Message);
                        }
                    }
                    break;
                case "dist_a2":
                    {
                        try
                        {
                            connettore.dist_a2 =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la distanza a2\n\n" + e33.Message);
                        }
                    }
                    break;
                case "dist_a3":
                    {
                        try
                        {
                            connettore.dist_a3 =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la distanza a3\n\n" + e33.Message);
                        }
                    }
                    break;
                case "dist_a4":
                    {
                        try
                        {
                            connettore.dist_a4 =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la distanza a4\n\n" + e33.Message);
                        }
                    }
                    break;
                case "dist_min_a3_opt":
                    {
                        try
                        {
                            // Confirmation is asked only for the switch from 0 to 1; moving back
                            // to 0, or any other change, is stored at once. Declining returns 1
                            // and leaves dist_min_a3_opt at 0.
                            int_temp = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            if (connettore.dist_min_a3_opt == 0 && int_temp == 1)
                            {
                                string avviso1 = "Attenzione! scegliendo l'opzione 'scarica' la distanza minima dall'estremità della trave verrà calcolata ";
                                avviso1 += "considerando l'estremità scarica indipendentemente dalle sollecitazioni di verifica.\n\n";
                                avviso1 += "Se sicuro di voler adottare questa opzione?";
                                DialogResult return01 = System.Windows.Forms.MessageBox.Show(avviso1, "warning distanza a4min",
                                    System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                                if (return01 != DialogResult.Yes)
                                    return 1;
                            }
                            connettore.dist_min_a3_opt = int_temp;
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la distanza a3 opt\n\n" + e33.Message);
                        }
                    }
                    break;
                case "dist_min_a4_opt":
                    {
                        try
                        {
                            int_temp = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            // Same confirmation rule as dist_min_a3_opt, applied to the a4 option.
                            if (connettore.dist_min_a4_opt == 0 && int_temp == 1)
                            {
                                string avviso1 = "Attenzione! scegliendo l'opzione 'scarico' la distanza minima dal bordo della trave verrà calcolata ";
                                avviso1 += "considerando il bordo scarico indipendentemente dalle sollecitazioni di verifica.\n\n";
                                avviso1 += "Se sicuro di voler adottare questa opzione?";
                                DialogResult return02 = System.Windows.Forms.MessageBox.Show(avviso1, "warning distanza a4min",
                                    System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                                if (return02 != DialogResult.Yes)
                                    return 1;
                            }
                            connettore.dist_min_a4_opt = int_temp;
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la distanza a4 opt\n\n" + e33.Message);
                        }
                    }
                    break;
                case "dist_opt_ver":
                    {
                        try
                        {
                            int_temp = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            // Any move from 0 to a positive value asks first. For value 1 the
                            // message adds the clause about a1 and a2; for other positive values
                            // it speaks of the distances in general. Declining returns 1 and keeps
                            // 0.
                            if (connettore.dist_opt_ver == 0 && int_temp > 0)
                            {
                                string avviso1 = "Attenzione! Con questa opzione non verrà effettuata nessuna verifica sulle distanze minime ";
                                if (int_temp == 1) avviso1 += " a1 e a2 (dist. connettorei e distanze file) ";
                                avviso1 += "dei connettori.\n\n";
                                avviso1 += "Se sicuro di voler adottare questa opzione?";
                                DialogResult return03 = System.Windows.Forms.MessageBox.Show(avviso1, "warning verifiche distanze minime",
                                    System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                                if (return03 != DialogResult.Yes)
                                    return 1;
                            }
                            connettore.dist_opt_ver = int_temp;
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare l'opzione di verifiche distanze minime connettori \n\n" + e33.Message);
                        }
                    }
                    break;
                case "dist_across":
                    {
                        try
                        {                            
                            connettore.dist_across =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            // The value is clamped to at least 1.5 d, using the d in force at this
                            // moment: with d 8, an entry of 10 becomes 12, while 15 is kept.
                            if (connettore.dist_across < 1.5 * connettore.d) connettore.dist_across = 1.5 * connettore.d;
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la distanza a1\n\n" + e33.Message);
                        }
                    }
                    break;
                case "dist_a3d_X":
                    {
                        try
                        {                            
                            // dist_a3d_X is stored as converted, with no lower bound.
                            connettore.dist_a3d_X =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare la distanza a1\n\n" + e33.Message);
                        }
                    }
                    break;
                // rondella
                case "rondella.esiste":
                    {      
                        // CTR 2017.6 GEOMETRIA
                        if ((connettore.riferimenti_conn.Length > 1) && (connettore.riferimento_conn > 0))
                        {
                            // Turning the washer on or off is blocked here by the same reference
                            // test as at the top of the method, but this path returns 1.
                            System.Windows.Forms.MessageBox.Show("Impossibile modificare i dati del connettore:\n" +
                                "geometria e caratteristiche sono copiate dal connettore a cui fa riferimento." +
                                "\n\nPer modificare i dati impostare il riferim. conn. su 'nessuno'");
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }


                        try
                        {
                            connettore.rondella.esiste =
                                                clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            return 1;   
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati sulla rondella.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "rondella.dext":
                    {
                        try
                        {
                            // Manual dext and dint are stored as typed. The diameter case and the
                            // rondella.auto case overwrite them when they run later.
                            connettore.rondella.dext = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati sulla rondella.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "rondella.dint":
                    {
                        try
                        {
                            connettore.rondella.dint = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati sulla rondella.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "rondella.H":
                    {
                        // Thickness and play of the washer are stored as converted, with no check
                        // against d.
                        try { connettore.rondella.H = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati sulla rondella.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "rondella.gioco":
                    {
                        try { connettore.rondella.gioco = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString()); }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati sulla rondella.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "rondella.auto":
                    {
                        try {
                            connettore.rondella.auto = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            // auto at 1 or below turns automatic sizing off by storing 0, so both
                            // 1 and -2 become 0, and the current dext and dint are kept.
                            if (connettore.rondella.auto <= 1)
                            {
                                connettore.rondella.auto = 0;                               
                            }
                            else
                            {
                                // The outer diameter follows the multiplier at once: auto 3 with d
                                // 10 gives dext 30.
                                connettore.rondella.dext = connettore.rondella.auto * connettore.d;

                                // Example: auto 2, d 10 and gioco 12 give dext 20. Since 10 + 12
                                // reaches 20, gioco becomes 0 and dint becomes 10. With gioco 1,
                                // dint would be 11.
                                if (connettore.d + connettore.rondella.gioco >= connettore.rondella.dext)
                                                                        connettore.rondella.gioco = 0;

                                connettore.rondella.dint = connettore.d + connettore.rondella.gioco;
                            }
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati sulla rondella.\n\n" + e33.Message);
                        }
                    }
                    break;




                case "paramconnettore":
                    {
                        try
                        {
                            // Writes the text, unconverted, into the parameter looked up before
                            // the reference guard. An error raised by the write is reported by the
                            // catch.
                            parametro.value = e.item.Value.ToString();
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il parametro del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;                

                // FORATURA
                case "foratura.dist_centrale_file":
                    {
                        try
                        {
                            // A negative value is replaced by 0 both in the grid item and in the
                            // stored field, because the field is read back from the item after the
                            // correction: -5 shows and stores 0.
                            dble_temp = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            if (dble_temp < 0)
                            {
                                (e.item as XtremePropertyGrid.IPropertyGridItem).Value = "0";
                                dble_temp = 0;
                            }
                            connettore.foratura.dist_centrale_file =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "foratura.gioco":
                    {
                        try
                        {
                            // The sign selects the meaning: a negative value is a fraction of d, a
                            // positive one a length. Example: -0.1 with d 12 stores 1.2, while 1.5
                            // stores 1.5.
                            dble_temp = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            if (dble_temp < 0)
                                connettore.foratura.gioco = -connettore.d * dble_temp;
                            if (dble_temp > 0)
                                connettore.foratura.gioco = dble_temp;
                            if (dble_temp == 0)
                                connettore.foratura.gioco = 0;

                            // set bullone_calibrato
                            if (connettore.tipo == 0 && dble_temp == 0)
                                connettore.bullone_calibrato = 1;
                            // For tipo 0, a zero play marks the bolt as bullone_calibrato 1 (the
                            // line above) and any other value as 0. This is the reverse of the
                            // link in the bullone_calibrato case.
                            if (connettore.tipo == 0 && dble_temp != 0)
                                connettore.bullone_calibrato = 0;
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare i dati del connettore.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "foratura.numero_file_long":
                    {
                        try
                        {
                            connettore.foratura.numero_file_long =
                                                clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            // When tipo is 2, vite_gambo is 2 and viteWT exists, num_coppie is set
                            // to numero_file_long and the screw is recomputed, so the two counts
                            // stay equal after every change here.
                            if (connettore.tipo == 2 && connettore.vite_gambo == 2 && connettore.viteWT != null)
                            {
                                connettore.viteWT.num_coppie = connettore.foratura.numero_file_long;
                                connettore.viteWT.calcola_vite();
                            }                           
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "foratura.numero_file_trasv":
                    {
                        try
                        {
                            // numero_file_trasv, sfalsamento_file and file_uguali are stored as
                            // integers with no range check. Unlike numero_file_long, they are not
                            // passed on to viteWT.
                            connettore.foratura.numero_file_trasv =
                                                clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "foratura.sfalsamento_file":
                    {
                        try
                        {
                            connettore.foratura.sfalsamento_file =
                                                clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "foratura.file_uguali":
                    {
                        try
                        {
                            connettore.foratura.file_uguali =
                                                clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "foratura.passo_long":
                    {
                        try
                        {
                            // The pitches and edge distances of the drilling pattern are stored as
                            // converted, without checks.
                            connettore.foratura.passo_long =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "foratura.passo_trasv":
                    {
                        try
                        {
                            connettore.foratura.passo_trasv =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "foratura.dist_lato_long":
                    {
                        try
                        {
                            connettore.foratura.dist_lato_long =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "foratura.dist_lato_trasv":
                    {
                        try
                        {
                            connettore.foratura.dist_lato_trasv =
                                                clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "foratura.foratura_circolare_opt":
                    {
                        try
                        {
                            connettore.foratura.foratura_circolare_opt
                                    = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                            // Choosing an option above 1 while Data_fori is still empty fills it
                            // with default rings through imposta_raggiere_default_da_file. The
                            // inputs are the current row counts, the distances a1 and a2, and
                            // foratura.d. A table that already has rows is kept as it is.
                            if (connettore.foratura.foratura_circolare_opt > 1 &&
                                connettore.foratura.Foratura_circolare.Data_fori.Count == 0)
                            {
                                connettore.foratura.Foratura_circolare.imposta_raggiere_default_da_file(1,
                                        connettore.foratura.numero_file_long,
                                        connettore.foratura.numero_file_trasv,
                                        connettore.dist_a1, connettore.dist_a2, connettore.foratura.d);
                            }


                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "foratura.foratura_circolare_num_raggiere":
                {
                        try
                        {
                            clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                                                        
                            return 1;   // non fa Update intero per problemi di permanenza dati nella tabella delle proprietà
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il dato della foratura.\n\n" + e33.Message);
                        }
                    }
                    break;

                case "libblk2D":
                    {
                        try
                        {
                            // The block name is stored as text. The two scale entries below are
                            // converted to numbers.
                            connettore.libblk2D = e.item.Value.ToString();
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il nome del blocco.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "libblk2D_top":
                    {
                        try
                        {
                            connettore.libblk2D_top = e.item.Value.ToString();
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il nome del blocco.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "libblk2D_scala_L":
                    {
                        try
                        {
                            // libblk2D_scala_L and libblk2D_scala_d accept any converted number,
                            // including 0 or negatives.
                            connettore.libblk2D_scala_L = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il nome del blocco.\n\n" + e33.Message);
                        }
                    }
                    break;
                case "libblk2D_scala_d":
                    {
                        try
                        {
                            connettore.libblk2D_scala_d = clFunctionsGen.func_converti_string_to_db(e.item.Value.ToString());
                        }
                        catch (Exception e33)
                        {
                            MessageBox.Show("Impossibile aggiornare il nome del blocco.\n\n" + e33.Message);
                        }
                    }
                    break;
            }
            // Parametro
            // clic sul bottone del parametro
            if (Tag.StartsWith("param|"))
            {
                // After the switch, tags of the form "param|name" set a named parameter; the part
                // after the first '|' is the name. Example: "param|k" looks up k in
                // connettore.Parametri and stores the text if found; an unknown name changes
                // nothing.
                if (Tag.Split('|').Length < 2) return 1;
                Tag = Tag.Split('|')[1];
                 parametro = clFunctionsGen.func_Find_parametro(Tag, ref connettore.Parametri);
                if(parametro != null)
                    parametro.value = e.item.Value.ToString();
            }
            // Reached by every case that ends in break and by tags no case handles. It returns
            // reset_mode, which is 1.
            return reset_mode;

        }


    }
}
