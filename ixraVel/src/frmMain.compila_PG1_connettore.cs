/*
 * Rebuilds the property grid PG1 so it shows, and lets the user edit, one connector of a joint.
 * The connector comes from the global union UnioneGlob or, for the codes 999 and 998, from the
 * global truss Capriata_glob, and its fields are then laid out as a series of grid categories.
 * Which rows appear depends on the connector's tipo, on fields such as vite_gambo, viteWT_opt and
 * foratura_circolare_opt, and on "|token|" markers inside the pg1_show string. Editable rows carry
 * in their Tag the name of the connector field they show, while computed rows carry "no-0" or
 * "NO". Some model values (diameter, class, washer sizes, Anker settings, fy/fuk) are corrected or
 * recomputed while the grid is being built.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ixraVel
{
    public partial class frmMain : Form
    {
       /// <summary>
       /// num selects the connector. 999 takes the first connector of the truss union, 998 takes
       /// the truss connector found by the appoggi tag, and any other value is passed to
       /// func_find_connettore against UnioneGlob.bulloni. The grid Tag and the highlighted drawing
       /// element are both derived from num or the connector number.
       /// </summary>
       public void compila_PG1_connettore(int num, int num2)
        {
            // The tree selection through compila_msTV runs before the union and the connector are
            // checked. It therefore happens even when the method then returns early and leaves the
            // grid untouched. For 999 it is skipped here, but it is still reached after the grid
            // has been cleared.
            if (num != 999)
            {
                compila_msTV("connettore", num);
            }
            XtremePropertyGrid.PropertyGridItem item, sotto, sotto2;
            XtremePropertyGrid.IPropertyGridInplaceButton button;
            // UnioneGlob is read once into a local. Everything below uses this union, even when
            // the connector itself comes from Capriata_glob: the capriata_num checks, the
            // reference picker lookups and the norm index of the WT block.
            clUnione unione = UnioneGlob;
            // A null union returns before PG1 is cleared, so the grid keeps the content of the
            // previous selection.
            if (unione == null ) return;
            // The default lookup always runs against UnioneGlob.bulloni. For 999 and 998 its
            // result is replaced below only when a truss exists; with no truss, whatever this call
            // returned stands.
            clConnettore connettore = func_find_connettore("", num, ref unione.bulloni);
            // Code 999 takes element 0 of the truss union's bulloni. That list must already hold
            // at least one connector when this method is called with 999.
            if (num == 999 && Capriata_glob != null)
            {
                connettore = Capriata_glob.unione0.bulloni[0];
            }
            if (num == 998 && Capriata_glob != null)
            {
                // Code 998 searches the truss union's bulloni by the tag "tag-connettore_appoggi"
                // with number 0. It goes through the static clFunctionsGen helper instead of the
                // form's own func_find_connettore used above.
                connettore = clFunctionsGen.func_find_connettore("tag-connettore_appoggi", 0, ref Capriata_glob.unione0.bulloni);
            }
            // From here on connettore is not null. As with the union check, this early return
            // leaves PG1 exactly as it was.
            if (connettore == null) return;

            int i;
            double s;

            // Both auxiliary buttons next to PG1 are hidden while a connector is shown.
            butPG1.Visible = false;
            buttonPG1.Visible = false;

            // Verbs, and categories just after, are cleared before rebuilding, so rows and
            // commands from a previous selection do not remain. compila_msTV is called here again
            // for every num except -999.
            PG1.Verbs.Clear(); // elimina verbi
            if (num != -999) compila_msTV("connettore", num);

            PG1.Categories.Clear();

            PG1.HelpVisible = true;
            if (((Control)PG1).Tag.ToString() == "capriata_connettori")
            {

            }
            if (((Control)PG1).Tag.ToString() == "capriata_connettore_appoggi")
            {

            }
            ((Control)PG1).Tag = "connettore-" + num.ToString();
            // The Tag set just above identifies the grid as "connettore-" plus num, and the blocks
            // below may overwrite it for truss codes. The single verb is registered with id
            // 250025.
            PG1.Verbs.Add("info distanze connettori e fori", 250025);
            // The connector is highlighted in red in the drawing VD2 under "connettore-" plus its
            // own numero. For the 999 and 998 codes that number can differ from num.
            func_disegna_evidenzia_elemento("connettore-" + connettore.numero, ref VD2, "red", true);
            // s1 becomes the title of the first category. The two blocks that follow replace it
            // for truss connectors.
            string s1 = "dati connettore " + connettore.numero;
            // For 999 the title and Tag change only when UnioneGlob.capriata_num is positive;
            // otherwise the plain title and the "connettore-999" Tag stay. Example: capriata_num 3
            // gives the title "dati connettore tipo capr. 3" and the Tag "capriata_connettori-3".
            if (num == 999 && Capriata_glob != null)
            {
                if (unione.capriata_num>0)
                {
                    s1 = "dati connettore tipo capr. " + unione.capriata_num;
                    ((Control)PG1).Tag = "capriata_connettori-" + unione.capriata_num;
                }
                
            } 
            // Code 998 follows the same rule and produces the Tag "capriata_connettore_appoggi-"
            // plus capriata_num. Again it needs a positive capriata_num on the global union.
            if (num == 998 && Capriata_glob != null)
            {
                if (unione.capriata_num > 0)
                {
                    s1 = "dati connettori rinforzo appoggi";
                    ((Control)PG1).Tag = "capriata_connettore_appoggi-" + unione.capriata_num;
                }
            }

            // The first category holds the identification rows, the type picker and the
            // screw-specific thread and catalogue pickers. It is expanded once they are all added.
            item = PG1.AddCategory(s1);

            // numero is shown read-only. From here on, each row's Tag names the connector field it
            // displays, such as "nome" for connettore.nome.
            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "numero", connettore.numero);
            sotto.Tag = "numero";
            sotto.ReadOnly = true;
            // The esiste row appears when esiste_show is 1 or when pg1_show contains "|esiste|".
            // It is a picker with SI mapped to 1 and NO mapped to 0.
            if (connettore.esiste_show == 1 || connettore.pg1_show.Contains("|esiste|"))
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "esiste", connettore.esiste);
                sotto.Tag = "esiste";
                sotto.Description = "esiste";
                sotto.Constraints.Add("SI", 1);
                sotto.Constraints.Add("NO", 0);
                sotto.Value = connettore.esiste;
            }
            
            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "nome", connettore.nome);
            sotto.Tag = "nome";

            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "descrizione", connettore.descrizione);
            sotto.Tag = "descrizione";


            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "descrizione extra", connettore.descrizione_espl);
            sotto.Tag = "descrizione_espl";
            ((XtremePropertyGrid.IPropertyGridItem)sotto).Description = "descrizione extra del connettore (valore riportato nella tabella connettori)";

            // designazione_full is shown read-only under the Tag "designazione", so the Tag does
            // not match the displayed field's name here.
            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "design. (autom.)", connettore.designazione_full);
            sotto.Tag = "designazione";
            ((XtremePropertyGrid.IPropertyGridItem)sotto).ReadOnly = true;

            // The reference picker needs the "|rifer|" token and at least two entries in
            // riferimenti_conn. Unlike most pickers in this method, its constraint values are the
            // reference numbers themselves, not positions in the array.
            if (connettore.pg1_show.Contains("|rifer|")==true && connettore.riferimenti_conn.Length>1)
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "conn.riferim.", connettore.riferimento_conn);
                sotto.Tag = "riferimento_conn";
                ((XtremePropertyGrid.IPropertyGridItem)sotto).Description = "se impostato su un valore diverso da 'nessuno' le caratteristiche del connettore saranno copiate in automatico dal connettore a cui fanno riferimento.\nI dati non possono essere modificati manualmente";

                // Each candidate number is resolved in the union. A number with no connector found
                // is dropped unless it is 0 or negative. The label is the connector name when
                // found, "nessuno" for 0, and otherwise "conn. <n>". Example: candidates {0, 4},
                // where connector 4 is named "A" and riferimento_conn is 4, give the entries
                // nessuno=0 and A=4, with 4 selected.
                for (i = 0; i < connettore.riferimenti_conn.Length; i++)
                {
                    s1 = "conn. " + connettore.riferimenti_conn[i].ToString();
                    clConnettore cn2 = clFunctionsGen.func_find_connettore("", connettore.riferimenti_conn[i], ref unione.bulloni);
                    if (cn2 != null || connettore.riferimenti_conn[i]<=0)
                    {
                        if (cn2 != null) s1 = cn2.nome;
                        if (connettore.riferimenti_conn[i] == 0) s1 = "nessuno";
                        sotto.Constraints.Add(s1,connettore.riferimenti_conn[i]);
                        if (connettore.riferimenti_conn[i] == connettore.riferimento_conn) sotto.Value = connettore.riferimenti_conn[i];
                    }


                }


                
            }


            



            // The tipo picker is left out when pg1_show contains "|staffaAlu|"; in that case the
            // type stays as it is but cannot be changed here.
            if (connettore.pg1_show.Contains("|staffaAlu|") == false)
            {



                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "tipo", connettore.tipo);
                sotto.Tag = "tipo";
                sotto.Description = "tipo di connettore";


                // Positions in tipi are the picker values. A name containing "nker" is offered
                // only when chiodo_anker_show is non-zero, and any index found in tipi_esclusi is
                // skipped. Value is then set straight to tipo, whether or not that index was
                // offered.
                for (i = 0; i < connettore.tipi.Length; i++)
                {
                    if (connettore.tipi[i].Contains("nker") == false || connettore.chiodo_anker_show != 0)
                    {
                        if (connettore.tipi_esclusi.Contains(i.ToString()) == false)
                        {
                            sotto.Constraints.Add(connettore.tipi[i], i);
                        }
                    }
                }
                sotto.Value = connettore.tipo;
                sotto.Id = 2502031;


            }

  
         


         



            


            // For screws (tipo 2) with viteWT_opt 1, the thread picker offers every vite_gambi
            // entry, including index 2. That index leads to the WT catalogue picker instead of the
            // length fields.
            if (connettore.tipo == 2 && connettore.viteWT_opt == 1)
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "tipo filettatura", connettore.vite_gambo);
                sotto.Tag = "vite_gambo";
                sotto.Description = "tipo di filettatura: \n singola tutto filetto \n filett. paziale (gambo liscio) \n WT doppio filetto";

                // The picker value is the array position. The row whose position equals vite_gambo
                // is selected, so vite_gambo must be a valid index for a choice to show.
                for (i = 0; i < connettore.vite_gambi.Length; i++)
                {
                    sotto.Constraints.Add(connettore.vite_gambi[i].ToString(), i);
                    if (i == connettore.vite_gambo)
                    {
                        sotto.Value = i;

                    }

                }
                
                // With vite_gambo 2, each row of Archivio_Viti_WT_List shows its element 2 as the
                // label and is matched on element 1 against viteWT_id. The stored picker value is
                // the row's position in the list. If the list is null, the picker has no choices.
                if (connettore.vite_gambo == 2)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "tipo vite WT", connettore.viteWT_id);
                    sotto.Tag = "viteWT_id";
                    sotto.Description = "tipo di filettatura: \n singola tutto filetto \n filett. paziale \n WT doppio filetto";
                    if (Archivio_Viti_WT_List != null)
                    {
                        i = 0;
                        foreach (string[] ss in Archivio_Viti_WT_List)
                        {    
                            sotto.Constraints.Add(ss[2], i);
                            if (connettore.viteWT_id == ss[1])
                            {
                                sotto.Value = i;

                            }
                            i++;
                        }
                    }
                }
                else
                {


                    // Outside the WT case, a partial thread (vite_gambo 1) shows the threaded
                    // length. A full thread (vite_gambo 0) shows the smooth-shank length only when
                    // vite_L_gambo_liscio_show is 1.
                    if (connettore.vite_gambo == 1)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "lungh. filettatura [mm]", connettore.vite_L_filettata.ToString());
                        sotto.Tag = "vite_L_filettata";
                        sotto.Description = "lunghezza del tratto filettato.\n dato valido solo per viti a gambo liscio";
                    }


                    if (connettore.vite_gambo == 0 && connettore.vite_L_gambo_liscio_show == 1)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "L. gambo liscio [mm]", connettore.vite_L_gambo_liscio.ToString());
                        sotto.Tag = "vite_L_gambo_liscio";
                        sotto.Description = "lunghezza del tratto di vite non filettato";
                    }

                }


            }

            // Catalogue picker for non-WT screws. It starts with "generica" = -1 selected, so if
            // no catalogue entry matches vite_archivio_id, the generic screw stays chosen.
            if (connettore.tipo == 2 && connettore.vite_gambo != 2)
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "tipo vite", -1);
                sotto.Tag = "vite_archivio_id";
                sotto.Description = "tipo di vite a tutto filetto o a gambo liscio\n";
                sotto.Description += "Sono riportate solo le tipologie compatibili con il 'tipo filettatura' selezionato.\n";
                sotto.Description += "Nel caso di vite a 'gambo liscio' l'eleco di viti riportate nell'elenco è limitato a un range in funzione del diametro ";
                sotto.Description += "[d-1;d+1] e la lunghezza [L-50; L+50] assegnati.\nL = -1 => mostra tutte le lunghezze";

                sotto.Constraints.Add("generica", -1);
                sotto.Value = -1;
                List<String> ss3 = new List<string>();
                // The VG list is added for the "|VG|" token or a fully threaded shank. The HBS
                // archive entries are added for the "|HBS|" token or a partial thread. Both can be
                // added, with the VG entries first.
                if (connettore.pg1_show.Contains("|VG|") || connettore.vite_gambo==0)
                {
                    ss3.AddRange(clFunctionsGen.Viti_VGZ_S_get_list());
                }

                if (connettore.pg1_show.Contains("|HBS|") || connettore.vite_gambo == 1)
                {
                    double L1, L2;
                    // Length window for the archive query: L1 = Lsec - 50, floored at 0, and L2 =
                    // Lsec + 50, forced to 0 when Lsec <= 0. Example: Lsec 120 and d 8 query
                    // diameters 7 to 9 and lengths 70 to 170. Lsec -1 passes 0 and 0.
                    L1 = connettore.Lsec - 50; if (L1 < 0) L1 = 0;
                    L2 = connettore.Lsec + 50; if (connettore.Lsec <= 0) L2 = 0;
                    // Viti_archivio_List is made non-null before the query. When both lists come
                    // back empty, it stays as this empty list or as its previous content.
                    if (connettore.Viti_archivio_List == null)
                    {
                        connettore.Viti_archivio_List = new List<string>();
                    }

                    ss3.AddRange(clFunctionsGen.Viti_archivio_get_list(ArchivioVitiFile, "hbs", connettore.d - 1, connettore.d + 1, L1, L2));
                }

                // Only a non-empty result replaces Viti_archivio_List. The picker values are
                // positions in ss3, and the entry equal to vite_archivio_id (exact string match)
                // is selected. Example: ss3 {"X","Y"} with vite_archivio_id "Y" selects value 1.
                if (ss3.Count>0)
                {
                    connettore.Viti_archivio_List = new List<string>();
                    connettore.Viti_archivio_List = ss3;
                    s1 = connettore.vite_archivio_id;
                    for (i=0; i<ss3.Count; i++)
                    { 
                        sotto.Constraints.Add(ss3[i], i);
                        if (s1 == ss3[i]) sotto.Value = i;
                    }
                }

               


            }

            ((XtremePropertyGrid.IPropertyGridItem)item).Expanded = true;

            // The geometry category collects the dimensions, the material class, the options, and
            // the per-type resistance inputs.
            item = PG1.AddCategory("geometria");


            // Bolts (tipo 0) and tipo 6 get a diameter picker. Its values are positions in the
            // diameter arrays, not millimetres, and the item gets id 1002525 once filled.
            if (connettore.tipo==0 || connettore.tipo==6)
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "d [mm]", connettore.d);
                sotto.Tag = "d";

                sotto.Description = "diametro del connettore [mm]";

                // For tipo 6, a d not found in diametri_Anker is reset to the first entry, which
                // changes the model before display. Example: array {4, 6} with d 5 makes d 4 and
                // selects value 0.
                if (connettore.tipo == 6)
                {
                    s = 0;
                    for (i = 0; i < connettore.diametri_Anker.Length; i++ )
                    {
                        if (connettore.diametri_Anker[i] == connettore.d) s = 1;
                    }
                    if (s == 0) connettore.d = connettore.diametri_Anker[0];


                    


                    for (i = 0; i < connettore.diametri_Anker.Length; i++)
                    {
                        sotto.Constraints.Add(connettore.diametri_Anker[i].ToString(), i);
                        if (connettore.diametri_Anker[i] == connettore.d)
                        {
                            sotto.Value = i;
                        }

                    }
                }

                // For tipo 0, a diameter not found in diametri_bulloni becomes 12 mm. The
                // selection then follows the position of 12 in the array. Example: {10, 12, 16}
                // with d 14 makes d 12 and selects value 1.
                if (connettore.tipo == 0)
                {
                    s = 0;
                    for (i = 0; i < connettore.diametri_bulloni.Length; i++)
                    {
                        if (connettore.diametri_bulloni[i] == connettore.d) s = 1;
                    }
                    if (s == 0) connettore.d = 12;
                    for (i = 0; i < connettore.diametri_bulloni.Length; i++)
                    {
                        sotto.Constraints.Add(connettore.diametri_bulloni[i].ToString(), i);
                        if (connettore.diametri_bulloni[i] == connettore.d)
                        {
                            sotto.Value = i;
                        }

                    }
                }


                sotto.Id = 1002525;
            }
            else if (connettore.tipo != 2 || connettore.vite_gambo != 2)
            {
                // All other types get a free text diameter, except WT screws (tipo 2 with
                // vite_gambo 2), which get no diameter row at all.
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "d [mm]", connettore.d.ToString());
                sotto.Tag = "d";

                sotto.Description = "diametro del connettore [mm]";


            }

           

            // The length row is also skipped for WT screws, and whenever pg1_show contains
            // "|NoLsec|".
            if (connettore.tipo != 2 || connettore.vite_gambo != 2)
            {
                
                if (connettore.pg1_show.Contains("|NoLsec|") == false)
                {
                    // For tipo 6, chiodo_Anker_imposta is called first and
                    // chiodo_Anker_lunghezze(0) is read afterwards. The selected entry is the one
                    // equal to L, while the row's Tag is "Lsec" and its initial value is Lsec.
                    if (connettore.tipo == 6)
                    { 
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "lunghezza [mm]", connettore.Lsec);
                        sotto.Tag = "Lsec";
                        sotto.Description = "lunghezza del gambo del chiodo";
                        connettore.chiodo_Anker_imposta();

                        double[] vals = connettore.chiodo_Anker_lunghezze(0);
                        for (i = 0; i < vals.Length; i++)
                        {
                            sotto.Constraints.Add(vals[i].ToString(), i);
                            if (vals[i] == connettore.L)
                            {
                                sotto.Value = i;
                            }
                        }
                    }
                    else
                    {
                        // All other types get Lsec as free text. Per its description, -1 asks for
                        // an automatic length.
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "lunghezza [mm]", connettore.Lsec);
                        sotto.Tag = "Lsec";
                        sotto.Description = "lunghezza del gambo del connettore [mm]\n -1 : calcolata in automatico";
                    }
                }
            }

            // Only tipo 3 shows the plug depth spinotto_L_tappo.
            if (connettore.tipo == 3)
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "tappo L.[mm]", connettore.spinotto_L_tappo);
                sotto.Tag = "spinotto_L_tappo";
                sotto.Description = "profondità del tappo in legno per la resistenza al fuoco.\nSpessori minimi secondo EN 1995-1-2:\n R30 : 10 mm * \n R60 : 42 mm \n\n(*) riducibile a 0 se si adottano le distanze minime previste da EC5";
            }
            // The screw inclination angolo_alfa is shown rounded to one decimal, and only with the
            // "|alfa_vite|" token.
            if (connettore.tipo == 2 )
            {
                if (connettore.pg1_show.Contains("|alfa_vite|") == true)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "inclinazione [°]", System.Math.Round(connettore.angolo_alfa, 1));
                    sotto.Tag = "angolo_alfa";
                    sotto.Description = "Inclinazione della vite (generalmente rispetto alla direzione delle fibre)";
                }
            }


            // Embedment is shown for every type except 3, and only while affondamento is zero or
            // positive; a negative value hides the row. "|noaff|" also hides it, and "|affauto|"
            // makes it read-only with an extra note.
            if (connettore.tipo != 3)
            {
                if (connettore.affondamento >= 0)
                {
                    if (connettore.pg1_show.Contains("|noaff|") == false)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "affondamento[mm]", System.Math.Round(connettore.affondamento, 1));
                        sotto.Tag = "affondamento";
                        sotto.Description = "Affondamento del connettore nella trave in legno dal lato della testa ";
                        sotto.Description += "(nel caso di barre filettate o bulloni l'affondamento vale anche lato punta)";
                        if (connettore.pg1_show.Contains("|affauto|") == true)
                        {
                            sotto.Description += "\nCalcolato in automatico, dato non modificabile";
                            sotto.ReadOnly = true;
                        }
                    }
                }
            }

            // This is the shank picker used when viteWT_opt is 0, unless "|gamboF|" is set. The
            // loop stops at Length-1, so the last vite_gambi entry is never offered. Example:
            // three entries give choices 0 and 1 only.
            if (connettore.tipo == 2 && connettore.viteWT_opt == 0 && connettore.pg1_show.Contains("|gamboF|") == false)
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "tipo gambo", connettore.vite_gambo);
                sotto.Tag = "vite_gambo";
                sotto.Description = "tipo di gambo: \n completamente filettato\n gambo parzialmente liscio";

                for (i = 0; i < connettore.vite_gambi.Length-1; i++)
                {
                    sotto.Constraints.Add(connettore.vite_gambi[i].ToString(), i);
                    if (i == connettore.vite_gambo)
                    {
                        sotto.Value = i;

                    }

                }



                // These length rows follow the same rules as in the WT-option branch: threaded
                // length for vite_gambo 1, and smooth length for 0 when vite_L_gambo_liscio_show
                // is 1.
                if (connettore.vite_gambo == 1)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "lungh. filettatura [mm]", connettore.vite_L_filettata.ToString());
                    sotto.Tag = "vite_L_filettata";
                    sotto.Description = "lunghezza del tratto filettato.\n dato valido solo per viti a gambo liscio";
                }

                if (connettore.vite_gambo == 0 && connettore.vite_L_gambo_liscio_show == 1)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "L. gambo liscio [mm]", connettore.vite_L_gambo_liscio.ToString());
                    sotto.Tag = "vite_L_gambo_liscio";
                    sotto.Description = "lunghezza del tratto di vite non filettato";
                }

                // The load-scheme picker needs the "|vite_car_ax_opt|" token. Its constraint
                // values are the strings "0" and "1", while Value is set from the field.
                if (connettore.pg1_show.Contains("|vite_car_ax_opt|") == true)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "schema vite", connettore.vite_caricata_assialmente);
                    sotto.Tag = "vite_caricata_assialmente";
                    sotto.Description = "schema di verifica della vite:\n - caricata assialmente (es. VGZ, VGS...) \n - a taglio + assiale\n\n Lo schema determina:\n - il calcolo delle sollecitazioni e resistenze delle viti \n - verifiche distanze minime";

                    sotto.Constraints.Add("taglio + assiale", "0");
                    sotto.Constraints.Add("vite car. assialmente", "1");


                    sotto.Value = connettore.vite_caricata_assialmente;
                }
            }
            
            // Every screw, WT included, shows head diameter, fhead,k, the reference density, ds,
            // d2, the deformation coefficient and the explicit fax, all as text of the current
            // values.
            if (connettore.tipo == 2)
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "d testa [mm]", connettore.dh.ToString());
                sotto.Tag = "dh";
                sotto.Description = "diametro della testa [mm]\n < 0 indica il rapporto tra dtesta / diametro gambo";
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "fhead,k [N/mm2]", connettore.vite_fheadk.ToString());
                sotto.Tag = "vite_fheadk";
                sotto.Description = "parametro caratteristico all'attraversamento della testa della vite (da dati produttore)\n 0: la resistenza a estrazione Fax,Rk non terrà conto della testa della vite";
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "ro,a,k [kg/m3]", connettore.vite_head_roak.ToString());
                sotto.Tag = "vite_head_roak";
                sotto.Description = "massa volumica di riferimento per cui è stato ottenuto fhead,k";
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "ds [mm]", connettore.vite_ds.ToString());
                sotto.Tag = "vite_ds";
                sotto.Description = "diametro del gambo\n 0 => come diametro efficace viene assunto il valore 1.1 * coeff,def,vite * d\n (opzionale)";
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "d2 [mm]", connettore.vite_d2.ToString());
                sotto.Tag = "vite_d2";
                sotto.Description = "diametro interno / nocciolo";

                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "coeff,def,vite", connettore.def_coeff_viti.ToString());
                sotto.Tag = "def_coeff_viti";
                sotto.Description = "coeff. riduzione per calcolo diametro efficace vite (utilizzato se ds = 0)";

                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "fax,epl [N/mm2]", connettore.fax_espl.ToString());
                sotto.Tag = "fax_espl";
                sotto.Description = "Parametro caratteristico di resistenza ad estrazione assegnato esplicitamente";
                sotto.Description += "0 = calcolato in automatico";
            }

            // Glued bars (tipo 5) show the hole-to-bar diameter difference and the anchorage
            // length rounded to whole millimetres.
            if (connettore.tipo == 5)
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "diff. diam [mm]", connettore.barra_incollata_diff_d_df.ToString());
                sotto.Tag = "barra_incollata_diff_d_df";
                sotto.Description = "differenza tra diametro del foro e diametro della barra";

                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "L. ad. [mm]", System.Math.Round(connettore.barra_incollata_lad,0).ToString());
                sotto.Tag = "barra_incollata_lad";
                sotto.Description = "lunghezza di ancoraggio della barra.\n-1 : calcolata in automatico";
            }

            // The material-class rows are skipped for WT screws, whose steel data appear in the WT
            // resistance category further down.
            if (connettore.tipo != 2 || connettore.vite_gambo != 2)
            {
                // For tipo 1, 3 and 5, the class picker lists classi_acciaio, and classe is used
                // as the position in that array.
                if (connettore.tipo == 1 || connettore.tipo == 3 || connettore.tipo == 5)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "classe acciaio", connettore.classe);
                    sotto.Tag = "classe";
                    sotto.Description = "classe di resistenza del materiale";
                    for (i = 0; i < connettore.classi_acciaio.Length; i++)
                    {
                        sotto.Constraints.Add(connettore.classi_acciaio[i], i);
                    }
                    sotto.Value = connettore.classe;
                }

                // For tipo 0, 2 and 4, classe is first clamped to the last index of
                // classi_bulloni. Example: a length of 6 and classe 9 give classe 5. Both class
                // pickers use the Tag "classe".
                if (connettore.tipo == 0 || connettore.tipo == 2 || connettore.tipo == 4)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "classe resistenza", connettore.classe);
                    sotto.Tag = "classe";
                    sotto.Description = "classe di resistenza";
                    if (connettore.classe >= connettore.classi_bulloni.Length)
                    {
                        connettore.classe = connettore.classi_bulloni.Length-1;
                    }
                    for (i = 0; i < connettore.classi_bulloni.Length; i++)
                    {
                        sotto.Constraints.Add(connettore.classi_bulloni[i], i);
                    }
                    sotto.Value = connettore.classe;
                }
                // Except for tipo 6, calcola_fu_fy runs after the class clamp. The fy and fuk read
                // afterwards are added as children of the row just created (normally the class
                // picker), which is then expanded.
                if (connettore.tipo != 6)
                {
                    connettore.calcola_fu_fy();
                    sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "fyk [N/mm2]", connettore.fy.ToString());
                    sotto2.Tag = "classe_fy";
                    sotto2.Description = "resistenza caratteristica a snervamento acciaio [N/mm2]";

                    sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "fuk [N/mm2]", connettore.fuk.ToString());
                    sotto2.Tag = "classe_fuk";
                    sotto2.Description = "resistenza caratteristica ultima acciaio [N/mm2]";

                    sotto.Expanded = true;
                }
                
            }
            // Myk_espl is shown for every type, rounded to whole Nmm. Its description embeds the
            // computed Myk, so that value reflects the state at the time the grid was built.
            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "Myk,espl [Nmm]", System.Math.Round(connettore.Myk_espl,0).ToString());
            sotto.Tag = "Myk_espl";

            sotto.Description = "Valore caratteristico del momento di snervamento imposto dall'utente.\n 0 (consigliato) = calcolato in automatico secondo EC5 = " + System.Math.Round(connettore.Myk, 0).ToString() + " Nmm";
            // Tipo 6 shows Ftensk, rounded to whole units, and faxk under the Tag "NO". These rows
            // are not set read-only; only their descriptions say they cannot be edited.
            if (connettore.tipo == 6)
            {
                
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "Ftens,k [kN]", System.Math.Round(connettore.Ftensk,0).ToString());
                sotto.Tag = "NO";
                sotto.Description = "Valore caratteristico di resistenza a trazione.\n (non modificabile)";

                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "fax,k [N/mm2]", connettore.faxk.ToString());
                sotto.Tag = "NO";
                sotto.Description = "Parametro caratteristico di resistenza ad estrazione\n (dato calcolato in automatico non modificabile)";


            }



            // The rope-effect picker is shown for every type, with NO = 0 and SI = 1.
            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "effetto tirante", connettore.effetto_tirante);
            sotto.Tag = "effetto_tirante";
            sotto.Description = "Tiene in considerazione l'effetto \"fune\" o tirante come previsto nelle formule di calcolo della resistenza a taglio del singolo connettore : Faxk,Rk";
            sotto.Constraints.Add("NO", 0);
            sotto.Constraints.Add("SI", 1);

            sotto.Value = connettore.effetto_tirante;

            // The calibrated-bolt picker exists only for tipo 0, and predrilling only for tipo 1
            // and 2. Both use NO = 0 and SI = 1.
            if (connettore.tipo == 0)
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "calibrato", connettore.bullone_calibrato);
                sotto.Tag = "bullone_calibrato";
                sotto.Description = "bullone calibrato: gioco = 0 mm";
                sotto.Constraints.Add("NO", 0);
                sotto.Constraints.Add("SI", 1);

                sotto.Value = connettore.bullone_calibrato;
            }
            if (connettore.tipo == 1 || connettore.tipo == 2)
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "preforatura", connettore.preforatura);
                sotto.Tag = "preforatura";
                sotto.Description = "preforatura";
                sotto.Constraints.Add("NO", 0);
                sotto.Constraints.Add("SI", 1);

                sotto.Value = connettore.preforatura;
            }
            // For nails (tipo 1), the nail type is picked by position in chiodo_tipi.
            if (connettore.tipo == 1)
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "tipo chiodo", connettore.chiodo_tipo);
                sotto.Tag = "chiodo_tipo";
                sotto.Description = "tipo di chiodo";
                for (i = 0; i < connettore.chiodo_tipi.Length; i++)
                {
                    sotto.Constraints.Add(connettore.chiodo_tipi[i], i);
                }
                sotto.Value = connettore.chiodo_tipo;
                
            }
            ((XtremePropertyGrid.IPropertyGridItem)item).Expanded = true;

            // The explicit resistance category appears when opt_Respl contains the tipo written as
            // text. Vrk_espl and Nrk_espl are divided by 1000, so the rows read in kN.
            if (connettore.opt_Respl.Contains(connettore.tipo.ToString()))
            {
                item = PG1.AddCategory("Resistenze esplicite");
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "Vrk,espl [kN]", (connettore.Vrk_espl / 1000).ToString());
                sotto.Tag = "Vrk_espl";
                sotto.Description = "0 = calcolata autom. secondo EC5 \n resistenza caratteristica a taglio della connessione per la singola vite assegnata esplicitamente (es. da tabelle produttori)";

                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "Fax,r,k,espl [kN]", (connettore.Nrk_espl / 1000).ToString());
                sotto.Tag = "Nrk_espl";
                sotto.Description = "0 = calcolata autom. secondo EC5 \n resistenza caratteristica a estrazione della connessione per la singola vite assegnata esplicitamente (es. da tabelle produttori)";
                ((XtremePropertyGrid.IPropertyGridItem)item).Expanded = true;
            }

            // With "|rond|", an auto factor above 0 recomputes the washer in the model before
            // anything is shown: dext = auto·d, dint = d + gioco, H = ceil(0.3·d). Example: d 12,
            // auto 3 and gioco 1 give 36, 13 and 4. This runs before the type check, so types
            // without a washer category are rewritten too.
            if (connettore.pg1_show.Contains("|rond|") == true)
            {
                if (connettore.rondella.auto > 0)
                {
                    connettore.rondella.dext = connettore.rondella.auto * connettore.d;
                    connettore.rondella.dint = connettore.d + connettore.rondella.gioco;
                    connettore.rondella.H = System.Math.Ceiling(0.3 * connettore.d);
                }
                // The washer category is built only for tipo 0, 2, 4 and 5. Its size rows appear
                // only while rondella.esiste is 1, and the esiste picker itself is always shown.
                if (connettore.tipo == 0 || connettore.tipo == 2 || connettore.tipo == 4 || connettore.tipo == 5)
                {
                    item = PG1.AddCategory("rondella");
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "esiste", connettore.rondella.esiste);
                    sotto.Tag = "rondella.esiste";
                    sotto.Description = "";
                    sotto.Constraints.Add("NO", 0);
                    sotto.Constraints.Add("SI", 1);
                    sotto.Value = connettore.rondella.esiste;

                    if (connettore.rondella.esiste == 1)
                    {


                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "dim. automat.", connettore.rondella.auto.ToString());
                        sotto.Tag = "rondella.auto";
                        sotto.Description = "Se >= 1 dimensiona automaticamente la rondella :\n dext = valore * diam. connettore \n d int = diam. connett. + gioco \n\n 0 : per dimensionamento manuale\n Valore consigliato >= 3";
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "d ext [mm]", connettore.rondella.dext.ToString());
                        sotto.Tag = "rondella.dext";
                        sotto.Description = "diametro esterno della rondella.\n valore valido solo per dimensionamento manuale (auto < 1).\n \n Valore consigliato >= 3*d";

                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "d int [mm]", connettore.rondella.dint.ToString());
                        sotto.Tag = "rondella.dint";
                        sotto.Description = "diametro interno della rondella.\n valore valido solo per dimensionamento manuale (auto < 1)";

                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "gioco [mm]", connettore.rondella.gioco.ToString());
                        sotto.Tag = "rondella.gioco";
                        sotto.Description = "gioco d int - d connettore.\n valore valido solo per dimensionamento automatico (auto >= 1)\n = 0 per bulloni calibrati";

                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "spessore [mm]", connettore.rondella.H.ToString());
                        sotto.Tag = "rondella.H";
                        sotto.Description = "altezza della rondella.\n Valore consigliato >= 0.3 d";

                    }
                    ((XtremePropertyGrid.IPropertyGridItem)item).Expanded = true;
                }
            }

            // The circular arrangement is shown when foratura_circolare_opt is above 1 and the
            // connector is not "|staffaAlu|". "lineare/file" is offered only when the option is
            // exactly 2; any higher value offers "circolare/raggiere" alone.
            if (connettore.foratura.foratura_circolare_opt > 1 && connettore.pg1_show.Contains("|staffaAlu|") == false)
            {
                item = PG1.AddCategory("numero e disposizione");

                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "disposizione", connettore.foratura.foratura_circolare_opt);
                sotto.Tag = "foratura.foratura_circolare_opt";
                sotto.Description = "tipo di disposizione dei connettori:\n-lineare (per file) \n circolare";

                if (connettore.foratura.foratura_circolare_opt == 2)
                {
                    sotto.Constraints.Add("lineare/file", 1);
                }

                sotto.Constraints.Add("circolare/raggiere", 2);
                sotto.Value = connettore.foratura.foratura_circolare_opt;


                // The a3 and a4 rows appear only when distanza_da_piastra is 0. For axially loaded
                // screws, the description is replaced by its a1,CG or a2,CG form. The "|a3a|" and
                // "|a4a|" tokens then append a note and make the row read-only.
                if (connettore.distanza_da_piastra == 0)
                {
                    if (connettore.pg1_show.Contains("|a3|") == true)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "dist. a3 [mm]", System.Math.Round(connettore.dist_a3, 0).ToString());
                        sotto.Tag = "dist_a3";
                        sotto.Description = "distanza a3 dall'estremità della trave [mm] - a3 \n valore minimo calcolato: \n a3c min = " + connettore.dist_min_a3c.ToString() + "\n a3t min = " + connettore.dist_min_a3t.ToString();
                        if (connettore.tipo == 2 && connettore.vite_caricata_assialmente == 1)
                        {
                            sotto.Description = "distanza a1,CG dall'estremità della trave [mm] - a1,CG \n valore minimo calcolato: \n a1,CG,min = " + connettore.dist_min_a3c.ToString();
                        }
                        if (connettore.pg1_show.Contains("|a3a|") == true)
                        {
                            sotto.Description += "\nValore calcolato in automatico (dato non modificabile)";
                            sotto.ReadOnly = true;
                        }
                    }


                    if (connettore.pg1_show.Contains("|a4|") == true)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "dist. a4 [mm]", System.Math.Round(connettore.dist_a4, 0).ToString());
                        sotto.Tag = "dist_a4";
                        sotto.Description = "distanza a4 dal bordo della trave [mm] \n a4c min = " + connettore.dist_min_a4c.ToString() + "\n a4t min = " + connettore.dist_min_a4t.ToString();
                        if (connettore.tipo == 2 && connettore.vite_caricata_assialmente == 1)
                        {
                            sotto.Description = "distanza a2,CG dall'estremità della trave [mm] - a2,CG \n valore minimo calcolato: \n a2,CG,min = " + connettore.dist_min_a4t.ToString();
                        }
                        if (connettore.pg1_show.Contains("|a4a|") == true)
                        {
                            sotto.Description += "\nValore calcolato in automatico (dato non modificabile)";
                            sotto.ReadOnly = true;
                        }
                    }
                }



                // The summary row shows how many rows Data_fori holds, with a1_min and a2_min as
                // read-only numeric children.
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "dati foratura", "tot. ragg. " + connettore.foratura.Foratura_circolare.Data_fori.Count.ToString());

                sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Number, "a1 min. [mm]", connettore.foratura.Foratura_circolare.a1_min);
                sotto2.Tag = "no-0";
                sotto2.Description = "distanza minima tra fori sulla stessa raggiera.\nCalcolato in automatico, valore non modificabile";
                sotto2.ReadOnly = true;
                sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Number, "a2 min. [mm]", connettore.foratura.Foratura_circolare.a2_min);
                sotto2.Tag = "no-0";
                sotto2.Description = "distanza minima tra raggiere.\nCalcolato in automatico, valore non modificabile";
                sotto2.ReadOnly = true;

                // The add button uses id 1300. Each row's delete buttons use 1300 + i + 1, so row
                // 0 maps to 1301 and row 4 to 1305.
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "aggiungi raggiera", "");
                sotto.Tag = "foratura.foratura_circolare_add_raggiera";
                sotto.Description = "aggiungi raggiera";
                button = sotto.AddInplaceButton(1300);
                button.Caption = "aggiungi...";

                // Data_fori is walked twice. The first pass shows rows where radius × count <= 0
                // (for example radius 0, or radius -1 with 6 connectors) as "nuova raggiera", with
                // only radius and count. These incomplete rows therefore always appear above the
                // complete ones.
                for (i = 0; i < connettore.foratura.Foratura_circolare.Data_fori.Count; i++)
                {
                    if (connettore.foratura.Foratura_circolare.Data_fori[i][0] * connettore.foratura.Foratura_circolare.Data_fori[i][1] <= 0)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "nuova raggiera", "");
                        sotto.Tag = "no-0";
                        button = sotto.AddInplaceButton(1300+i+1);
                        button.Caption = "elimina raggiera";

                        sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "raggio [mm]", connettore.foratura.Foratura_circolare.Data_fori[i][0].ToString());
                        // The Tag encodes field path, row index and column. The radius of row 2
                        // becomes "foratura.Foratura_circolare.Data_fori|2|0".
                        sotto2.Tag = "foratura.Foratura_circolare.Data_fori|" + i.ToString() + "|0";
                        sotto2.Description = "raggio\n -1 elimina raggiera";


                        sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Number, "num.connettori", connettore.foratura.Foratura_circolare.Data_fori[i][1]);
                        sotto2.Tag = "foratura.Foratura_circolare.Data_fori|" + i.ToString() + "|1";
                        sotto2.Description = "numero di connettori sulla raggiera";

                        sotto.Expanded = true;
                    }

                }
                // The second pass shows rows with a positive radius × count in full. The label
                // uses i+1, so row 0 is "raggiera 1"; only these rows set the button item's Tag to
                // "delete_raggiera".
                for (i = 0; i < connettore.foratura.Foratura_circolare.Data_fori.Count; i++)
                {
                    if (connettore.foratura.Foratura_circolare.Data_fori[i][0] * connettore.foratura.Foratura_circolare.Data_fori[i][1] > 0)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "raggiera " + (i+1).ToString(), "");
                        sotto.Tag = "no-0";
                        button = sotto.AddInplaceButton(1300 + i + 1);
                        button.Caption = "elimina raggiera";
                        button.Item.Tag = "delete_raggiera";

                        sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "raggio [mm]", connettore.foratura.Foratura_circolare.Data_fori[i][0].ToString());
                        sotto2.Tag = "foratura.Foratura_circolare.Data_fori|" + i.ToString() + "|0";
                        sotto2.Description = "raggio\n -1 elimina la raggiera";
                        button = sotto2.AddInplaceButton(1300 + i + 1);
                        button.Caption = "elimina";

                        

                        sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Number, "num.connettori", connettore.foratura.Foratura_circolare.Data_fori[i][1]);
                        sotto2.Tag = "foratura.Foratura_circolare.Data_fori|" + i.ToString() + "|1";
                        sotto2.Description = "numero di connettori sulla raggiera";

                        // Column 2 is the starting angle and can be edited. Columns 3, 4 and 7
                        // feed the read-only rows that follow.
                        sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "alfa.in [°]", connettore.foratura.Foratura_circolare.Data_fori[i][2].ToString());
                        sotto2.Tag = "foratura.Foratura_circolare.Data_fori|" + i.ToString() + "|2";
                        sotto2.Description = "angolo inziale, utile per impostare sfalsamenti tra le raggiere di connettori";

                        // Column 3 holds the angular step in radians and is shown in degrees to
                        // two decimals. Example: π/6 shows as 30.
                        sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "passo angolare [°]", System.Math.Round(180 * connettore.foratura.Foratura_circolare.Data_fori[i][3] / System.Math.PI, 2).ToString());
                        sotto2.Tag = "no-0";
                        sotto2.Description = "passo angolare [°]\n Calcolato in automatico";
                        sotto2.ReadOnly = true;

                        // Column 4 is the a1 spacing on the ring and column 7 the minimum a2 to
                        // the neighbouring rings. Both are rounded to whole millimetres and are
                        // read-only.
                        sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "dist. a1 [mm]", System.Math.Round(connettore.foratura.Foratura_circolare.Data_fori[i][4],0).ToString());
                        sotto2.Tag = "no-0";
                        sotto2.Description = "distanza tra connettori nella stessa raggiera.\nCalcolato in automatico, non modificabile";
                        sotto2.ReadOnly = true;

                        sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "dist. a2 min. [mm]", System.Math.Round(connettore.foratura.Foratura_circolare.Data_fori[i][7],0).ToString());
                        sotto2.Tag = "no-0";
                        sotto2.Description = "distanza minima tra raggiere precedente e successiva.\nCalcolato in automatico, non modificabile";
                        sotto2.ReadOnly = true;

                        sotto.Expanded = true;
                    }

                }
                ((XtremePropertyGrid.IPropertyGridItem)item).Expanded = true;
            }

            // Aluminium-bracket connectors get only the a3 and a4 calculation options. The
            // category is created only if at least one of "|a3|" or "|a4|" is present.
            if (connettore.pg1_show.Contains("|staffaAlu|") == true)
            {
                if (connettore.pg1_show.Contains("|a3|") == true || connettore.pg1_show.Contains("|a4|") == true)
                {
                    item = PG1.AddCategory("verifiche distanze minime");

                    if (connettore.pg1_show.Contains("|a3|") == true)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "min. a3 opt.", connettore.dist_min_a3_opt);
                        sotto.Tag = "dist_min_a3_opt";
                        sotto.Constraints.Add("completa", 0);
                        sotto.Constraints.Add("scarica", 1);


                        sotto.Value = connettore.dist_min_a3_opt;
                        sotto.Description = "opzione per il calcolo della minima distanza a3 dall'estremità della trave:\n completa = considera a3min = max(a3c, a3t) (consigliato)\n scarica = considera a3min = a3c (scarica)";

                    }
                    if (connettore.pg1_show.Contains("|a4|") == true)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "min. a4 opt.", connettore.dist_min_a4_opt);
                        sotto.Tag = "dist_min_a4_opt";
                        sotto.Constraints.Add("completa", 0);
                        sotto.Constraints.Add("scarica", 1);


                        sotto.Value = connettore.dist_min_a4_opt;
                        sotto.Description = "opzione per il calcolo della minima distanza a4 dal bordo della trave:\n completa = considera a4min = max(a4c, a4t) (consigliato)\n scarica = considera a4min = a4c\n con a4c = distanza bordo scarico,\n a4t = distanza bordo sollecitato";
                    }

                    ((XtremePropertyGrid.IPropertyGridItem)item).Expanded = true;
                }
            }
            



            // The linear arrangement category needs "|disposizione|", foratura_circolare_opt below
            // 2, and no "|staffaAlu|". In every other case the else branch at the end shows only
            // the a1 and a2 rows.
            if (connettore.pg1_show.Contains("|disposizione|") == true && connettore.foratura.foratura_circolare_opt<2 && connettore.pg1_show.Contains("|staffaAlu|") == false)
            {
                item = PG1.AddCategory("numero e disposizione");

                // The linear/circular switch appears only when foratura_circolare_opt is positive.
                // With 0, the category shows no switch.
                if (connettore.foratura.foratura_circolare_opt > 0)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "disposizione", connettore.foratura.foratura_circolare_opt);
                    sotto.Tag = "foratura.foratura_circolare_opt";
                    sotto.Description = "tipo di disposizione dei connettori:\n-lineare (per file) \n circolare";

                    sotto.Constraints.Add("lineare/file", 1);
                    sotto.Constraints.Add("circolare/raggiere", 2);
                    sotto.Value = connettore.foratura.foratura_circolare_opt;
                }


                // "|nfile|" and "|ncoppie|" both edit foratura.numero_file_long under different
                // labels. "|nconnxfila|" edits numero_file_trasv.
                if (connettore.pg1_show.Contains("|nfile|") == true)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Number, "num. file long.", connettore.foratura.numero_file_long);
                    sotto.Tag = "foratura.numero_file_long";
                    sotto.Description = "numero di file longitudinali";
                }

                if (connettore.pg1_show.Contains("|ncoppie|") == true)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Number, "num. coppie", connettore.foratura.numero_file_long);
                    sotto.Tag = "foratura.numero_file_long";
                    sotto.Description = "numero di coppie di connettori";
                }

                if (connettore.pg1_show.Contains("|nconnxfila|") == true)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Number, "num. connett. x fila", connettore.foratura.numero_file_trasv);
                    sotto.Tag = "foratura.numero_file_trasv";
                    sotto.Description = "numero di file trasversali";
                }

                // The stagger choice is a position in sfalsamenti_file. The offset and equal-rows
                // rows appear only when sfalsamento_file is not 0.
                if (connettore.pg1_show.Contains("|sfalsam|") == true)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "sfalsamento file", connettore.foratura.sfalsamento_file);
                    sotto.Tag = "foratura.sfalsamento_file";
                    sotto.Description = "sfalsamento file";
                    for (i = 0; i < connettore.foratura.sfalsamenti_file.Length; i++)
                    {
                        sotto.Constraints.Add(connettore.foratura.sfalsamenti_file[i], i);
                    }
                    sotto.Value = connettore.foratura.sfalsamento_file;
                    if (connettore.foratura.sfalsamento_file != 0)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "sfalsam. [mm]", connettore.foratura.scost_fila.ToString());
                        sotto.Tag = "foratura.scost_fila";
                        sotto.Description = "valore esplicito sfalsamento file (max. dist. a1): \n 0: a1/2";


                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "file uguali", connettore.foratura.file_uguali);
                        sotto.Tag = "foratura.file_uguali";
                        sotto.Description = "nel caso di sfalsamento delle file: \n SI: stesso numero di connettori per fila \n NO: le file sfalsate hanno un connettore in meno.\n";
                        sotto.Description += "Dato valido solo per numero di file dispari e numero di connettori per fila > 1.";
                        sotto.Constraints.Add("SI", 1);
                        sotto.Constraints.Add("NO", 0);
                        sotto.Value = connettore.foratura.file_uguali;
                    }
                }


                // The a1 description starts with the minimum spacing. dist_descrizione 1 replaces
                // it with generic text and a new caption. dist_a1_a2_rot 1 then appends a minimum
                // taken from dist_min_a2.
                if (connettore.pg1_show.Contains("|a1|") == true)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "inter. connettori // (a1)", System.Math.Round(connettore.dist_a1, 0).ToString());
                    sotto.Tag = "dist_a1";
                    sotto.Description = "interasse/spaziatura connettori parallelamente alla fibra [mm] - a1 \n valore minimo calcolato: \n a1 min = " + connettore.dist_min_a1.ToString();
                    if (connettore.dist_descrizione == 1)
                    {
                        sotto.Description = "interasse/spaziatura connettori [mm]\n";
                        sotto.Caption = "inter. connettori";
                    }
                    if (connettore.dist_a1_a2_rot == 1) sotto.Description += " - a1 \n valore minimo calcolato: \n a1 min = " + connettore.dist_min_a2.ToString();
                }
                // The a2 row follows the same steps. "|ncoppie|" is checked last, so its wording
                // replaces everything before it, including any appended minimum.
                if (connettore.pg1_show.Contains("|a2|") == true)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "inter. conn. ort.(a2)", System.Math.Round(connettore.dist_a2, 0).ToString());
                    sotto.Tag = "dist_a2";
                    sotto.Description = "interasse/spaziatura connettori ortogonalmente alla fibra [mm] - a2 \n valore minimo calcolato: \n a2 min = " + connettore.dist_min_a2.ToString();
                    if (connettore.dist_descrizione == 1)
                    {
                        sotto.Description = "interasse/spaziatura tra file di connettori [mm]\n";
                        sotto.Caption = "dist. file";
                    }
                    if (connettore.dist_a1_a2_rot == 1) sotto.Description += " - a2 \n valore minimo calcolato: \n a2 min = " + connettore.dist_min_a2.ToString();
                    if (connettore.pg1_show.Contains("|ncoppie|") == true)
                    {
                        sotto.Description = "interasse/spaziatura tra coppie di connettori [mm]\n";
                        sotto.Caption = "dist.coppie [mm]";
                    }

                }


                // Connectors arranged in an X (vite_disposizione_X 1) show the distance within
                // each pair, rounded to whole millimetres.
                if (connettore.vite_disposizione_X == 1)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "dist a,cross [mm]", System.Math.Round(connettore.dist_across,0).ToString());
                    sotto.Tag = "dist_across";
                    sotto.Description = "distanza tra i due connettori della coppia.\n min = 1.5 * d (se < viene assunto il valore minimo)";
                }

                // A negative dist_centrale_file hides the central-gap row; zero or more shows it.
                if (connettore.foratura.dist_centrale_file >= 0)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "dist. centrale", System.Math.Round(connettore.foratura.dist_centrale_file, 0).ToString());
                    sotto.Tag = "foratura.dist_centrale_file";
                    sotto.Description = "distanza extra tra le file a cavallo dell'asse della trave:\n se > 0 separa le file di connettori in due gruppi distanziati dall'asse \n(valido solo per un numero di file pari)";
                }

                // These are the same a3 and a4 rows as in the circular category, except there are
                // no read-only tokens here.
                if (connettore.distanza_da_piastra == 0)
                {
                    if (connettore.pg1_show.Contains("|a3|") == true)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "dist. a3 [mm]", System.Math.Round(connettore.dist_a3, 0).ToString());
                        sotto.Tag = "dist_a3";
                        sotto.Description = "distanza a3 dall'estremità della trave [mm] - a3 \n valore minimo calcolato: \n a3c min = " + connettore.dist_min_a3c.ToString() + "\n a3t min = " + connettore.dist_min_a3t.ToString();
                        if (connettore.tipo == 2 && connettore.vite_caricata_assialmente == 1)
                        {
                            sotto.Description = "distanza a1,CG dall'estremità della trave [mm] - a1,CG \n valore minimo calcolato: \n a1,CG,min = " + connettore.dist_min_a3c.ToString();
                        }
                    }


                    if (connettore.pg1_show.Contains("|a4|") == true)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "dist. a4 [mm]", System.Math.Round(connettore.dist_a4, 0).ToString());
                        sotto.Tag = "dist_a4";
                        sotto.Description = "distanza a4 dal bordo della trave [mm] \n a4c min = " + connettore.dist_min_a4c.ToString() + "\n a4t min = " + connettore.dist_min_a4t.ToString();
                        if (connettore.tipo == 2 && connettore.vite_caricata_assialmente == 1)
                        {
                            sotto.Description = "distanza a2,CG dall'estremità della trave [mm] - a2,CG \n valore minimo calcolato: \n a2,CG,min = " + connettore.dist_min_a4t.ToString();
                        }
                    }
                }


                // For plate-referenced distances, e1 is shown when distanza_da_piastra is 1 or 2,
                // and e2 only when it is 1.
                if (connettore.distanza_da_piastra == 1 || connettore.distanza_da_piastra == 2)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "dist. e1 [mm]", System.Math.Round(connettore.foratura.dist_lato_long, 1).ToString());
                    sotto.Tag = "foratura.dist_lato_long";
                    sotto.Description = "distanza e1 fori connettori dal bordo della piastra parallelamente alla direzione delle file di connettori";
                    if (connettore.distanza_da_piastra == 1)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "dist. e2 [mm]", (connettore.foratura.dist_lato_trasv).ToString());
                        sotto.Tag = "foratura.dist_lato_trasv";
                        sotto.Description = "distanza e2 connettori dal bordo della piastra misurata trasversalmente alle file [mm]";
                    }
                }
                


                // For X arrangements, the end-distance rule picker stores the multiplier of d: 10,
                // 8 or 5.
                if (connettore.vite_disposizione_X == 1)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "dist.min a1,GC", connettore.dist_a3d_X);
                    sotto.Tag = "dist_a3d_X";
                    sotto.Constraints.Add("10*d", 10);
                    sotto.Constraints.Add("8*d", 8);
                    sotto.Constraints.Add("5*d", 5);


                    sotto.Value = connettore.dist_a3d_X;
                    sotto.Description = "opzione per la verifica della distanza minima dei connettori a X dall'estremità della trave:\n ";
                    sotto.Description += "10*d = valore previsto dalle norme per viti caricate assialmente\n ";
                    sotto.Description += "8*d = valore generalmente adottato per viti disposte a X\n ";
                    sotto.Description += "5*d = limite per viti a doppio/tutto filetto secondo ETA-12/0373";

                }



                // The verification option stores 0 for the complete check, 1 for a3+a4 only, 2 for
                // none, and 3 to skip a1,CG.
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "opt. ver.dist.", connettore.dist_opt_ver);
                sotto.Tag = "dist_opt_ver";
                sotto.Constraints.Add("completa", 0);
                sotto.Constraints.Add("solo a3+a4", 1);
                sotto.Constraints.Add("nessuna", 2);
                sotto.Constraints.Add("NO a1,CG", 3);

                sotto.Value = connettore.dist_opt_ver;
                sotto.Description = "opzione la verifica delle distanze minime del connettore:\n ";
                sotto.Description += "completa = effettua la verifica completa\n ";
                sotto.Description += "solo a3+a4 = verifica solo le distanze minime dai bordi e dall'estremità";
                sotto.Description += "nessuna: non effettua la verifica delle distanze minime\n";
                sotto.Description += "NO a1,CG: non effettua la verifica della distanza minima dall'estremità (es. connessione con viti a X a 90°\n";


                // For screws, "|vite_carax_opt|" shows the axial-load picker with integer values
                // SI = 1 and NO = 0. This token is checked separately from the one used in the
                // geometry category.
                if (connettore.tipo == 2)
                {
                    if (connettore.pg1_show.Contains("|vite_carax_opt|") == true)
                    {
                        sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "opt.vite.ax.", connettore.vite_caricata_assialmente);
                        sotto.Tag = "vite_caricata_assialmente";
                        sotto.Constraints.Add("SI", 1);
                        sotto.Constraints.Add("NO", 0);
                        sotto.Value = connettore.vite_caricata_assialmente;
                        sotto.Description = "opzione la verifica delle distanze minime del connettore:\n ";
                        sotto.Description += "SI = considera la vite caricata assialmente\n ";
                        sotto.Description += "NO = considera la vite caricata solo lateralmente";
                    }
                }



                    // Both minimum-distance options are always added in this category, whatever
                    // the tokens. 0 selects the complete rule and 1 the unloaded-edge rule.
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "min. a3 opt.", connettore.dist_min_a3_opt);
                    sotto.Tag = "dist_min_a3_opt";
                    sotto.Constraints.Add("completa", 0);
                    sotto.Constraints.Add("scarica", 1);


                    sotto.Value = connettore.dist_min_a3_opt;
                    sotto.Description = "opzione per il calcolo della minima distanza a3 dall'estremità della trave:\n completa = considera a3min = max(a3c, a3t) (consigliato)\n scarica = considera a3min = a3c (scarica)";


                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "min. a4 opt.", connettore.dist_min_a4_opt);
                    sotto.Tag = "dist_min_a4_opt";
                    sotto.Constraints.Add("completa", 0);
                    sotto.Constraints.Add("scarica", 1);


                    sotto.Value = connettore.dist_min_a4_opt;
                    sotto.Description = "opzione per il calcolo della minima distanza a4 dal bordo della trave:\n completa = considera a4min = max(a4c, a4t) (consigliato)\n scarica = considera a4min = a4c\n con a4c = distanza bordo scarico,\n a4t = distanza bordo sollecitato";

              



                // The plate hole clearance closes the category, which is then expanded.
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "gioco for.p.[mm]", connettore.foratura.gioco.ToString());
                sotto.Tag = "foratura.gioco";
                sotto.Description = "gioco foratura piastre";
                ((XtremePropertyGrid.IPropertyGridItem)item).Expanded = true;

            }
            else if (connettore.pg1_show.Contains("|a2|") == true || connettore.pg1_show.Contains("|a1|") == true)
            {
                // This fallback category is reached for staffaAlu, circular arrangements, or a
                // missing "|disposizione|" token. It shows a1 and a2 with the same description
                // rules as above.
                item = PG1.AddCategory("disposizione");
                if (connettore.pg1_show.Contains("|a1|") == true)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "inter. connettori // (a1)", System.Math.Round(connettore.dist_a1, 0).ToString());
                    sotto.Tag = "dist_a1";
                    sotto.Description = "interasse/spaziatura connettori parallelamente alla fibra [mm] - a1 \n valore minimo calcolato: \n a1 min = " + connettore.dist_min_a1.ToString();
                    if (connettore.dist_descrizione == 1)
                    {
                        sotto.Description = "interasse/spaziatura connettori [mm]\n";
                        sotto.Caption = "inter. connettori";
                    }
                    if (connettore.dist_a1_a2_rot == 1) sotto.Description += " - a1 \n valore minimo calcolato: \n a1 min = " + connettore.dist_min_a2.ToString();
                }
                if (connettore.pg1_show.Contains("|a2|") == true)
                {
                    sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "inter. conn. ort.(a2)", System.Math.Round(connettore.dist_a2, 0).ToString());
                    sotto.Tag = "dist_a2";
                    sotto.Description = "interasse/spaziatura connettori ortogonalmente alla fibra [mm] - a2 \n valore minimo calcolato: \n a2 min = " + connettore.dist_min_a2.ToString();
                    if (connettore.dist_descrizione == 1)
                    {
                        sotto.Description = "interasse/spaziatura tra file di connettori [mm]\n";
                        sotto.Caption = "dist. file";
                    }
                    if (connettore.dist_a1_a2_rot == 1) sotto.Description += " - a2 \n valore minimo calcolato: \n a2 min = " + connettore.dist_min_a2.ToString();
                    if (connettore.pg1_show.Contains("|ncoppie|") == true)
                    {
                        sotto.Description = "interasse/spaziatura tra coppie di connettori [mm]\n";
                        sotto.Caption = "dist.coppie [mm]";
                    }

                }
                ((XtremePropertyGrid.IPropertyGridItem)item).Expanded = true;
            }

            // Each block picker starts at "nessuno" = -1, and its values are positions in Blocchi.
            // Both pickers select by comparing libblk2D with blkname2D, and the two scale rows
            // always start at "0".
            if (connettore.pg1_show.Contains("|blk|") == true)
            {
                item = PG1.AddCategory("blocchi 2D (non ancora attivo)");
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "blocco long.", 0);
                sotto.Tag = "blkname2D";
                sotto.Description = "assegna il nome del blocco 2D che verrà disegnato nell'esecutivo (sez. longitudinale)";
                sotto.Value = -1;
                sotto.Constraints.Add("nessuno", -1);
                for (i = 0; i < Blocchi.Count; i++)
                {
                    sotto.Constraints.Add(Blocchi[i].blkname2D, i);
                    if (connettore.libblk2D == Blocchi[i].blkname2D)
                    {
                        sotto.Value = i;
                    }

                }


                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "blocco testa", 0);
                sotto.Tag = "blkname2D_top";
                sotto.Description = "assegna il nome del blocco 2D che verrà disegnato nell'esecutivo (vista testa dall'alto)";
                sotto.Value = -1;
                sotto.Constraints.Add("nessuno", -1);
                for (i = 0; i < Blocchi.Count; i++)
                {
                    sotto.Constraints.Add(Blocchi[i].blkname2D, i);
                    if (connettore.libblk2D == Blocchi[i].blkname2D)
                    {
                        sotto.Value = i;
                    }

                }


                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "blocco scala L.", "0");
                sotto.Tag = "blkname2D_scala_L";
                sotto.Description = "scala di disegno del blocco (longitudinale):\n 0: autom. L. vite";

                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "blocco scala d", "0");
                sotto.Tag = "blkname2D_scala_d";
                sotto.Description = "scala di disegno del blocco (diametro):\n 0: autom. d vite";
            }




            // compila_PG1_parametri receives the connector's Parametri by reference. Because of
            // where this call sits, anything it adds comes after the block category and before the
            // WT, graphics and resistance categories.
            compila_PG1_parametri(ref connettore.Parametri, "");

            // The WT resistance category needs viteWT to be set. F1 and F2 are divided by 1000 and
            // rounded to one decimal. gM2 and the norm name are indexed by the global union's
            // Norma, so Norma must be a valid index into both arrays.
            if (connettore.tipo == 2 && connettore.vite_gambo == 2 && connettore.viteWT!=null)
            {
                item = PG1.AddCategory("Resistenze viti WT a X");
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "F1,Rk [kN]", System.Math.Round(connettore.viteWT.V1rk_X_tot/1000, 1).ToString());
                sotto.Tag = "NO";
                sotto.ReadOnly = true;
                sotto.Description = "Resistenza caratteristica totale per sfilamento connettori a X doppio filetto.\n Dato calcolato, non modificabile ";



                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "F2,Rk [kN]", System.Math.Round(connettore.viteWT.V2rk_X_tot/1000, 1).ToString());
                sotto.Tag = "NO";
                sotto.Description = "Resistenza caratteristica  totale per instabilità connettori a X doppio filetto.\n Dato calcolato, non modificabile";
                sotto.ReadOnly = true;

                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "gM2,instab", connettore.viteWT.gM2[unione.Norma].ToString());
                sotto.Tag = "viteWT.gM2";
                sotto.Description = "coeff. parziale di sicurezza per instabilità del connettore secondo " + unione.NOrme[unione.Norma];


                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "fyk [N/mm2]", connettore.viteWT.fyk.ToString());
                sotto.Tag = "viteWT.fyk";
                sotto.Description = "resistenza a snervamento dell'acciaio";
                item.Expanded = true;
            }

            // Only the 3D drawing switch lives here, with SI = 1 and NO = 0.
            item = PG1.AddCategory("rappres. grafica");

            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Picker, "disegna 3D", connettore.disegna_3D);
            sotto.Tag = "disegna_3D";
            sotto.Constraints.Add("SI", 1);
            sotto.Constraints.Add("NO", 0);
            sotto.Description = "Attiva/disattiva la rappresentazione del connettore nel modello 3D\n \nNo: rendering 3D più rapido";

            item.Expanded = true;



            // Every value in the resistance category is computed, shown rounded to one decimal,
            // read-only and tagged "no-0".
            item = PG1.AddCategory("caratt. resistenza");

            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "Vrd,j [N]", System.Math.Round(connettore.Vrdb,1).ToString());
            sotto.Tag = "no-0";
            sotto.Description = "resistenza di progetto a taglio del connettore";
            sotto.Description += "\nValore calcolato, dato non modificabile";
            sotto.ReadOnly = true;

            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "Nrd,j [N]", System.Math.Round(connettore.Nrdb, 1).ToString());
            sotto.Tag = "no-0";
            sotto.Description = "resistenza di progetto a trazione del connettore";
            sotto.Description += "\nValore calcolato, dato non modificabile";
            sotto.ReadOnly = true;

            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "Fv,rk,min (Joh)[N]", System.Math.Round(connettore.FvRk, 1).ToString());
            sotto.Tag = "no-0";
            sotto.Description = "resistenza caratteristica a taglio legno/legno o acciaio/legno per singolo connettore secondo le formulazioni di Johansen";
            sotto.Description += "\nValore calcolato, dato non modificabile";
            sotto.ReadOnly = true;

            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "modo collasso", connettore.modo_collasso);
            sotto.Tag = "no-0";
            sotto.Description = "modo di collasso : indica il meccanismo che determina il valore minimo dlela resistenza a taglio.";
            sotto.Description += "\nIl primo termine indica la formulazione del meccanismo, il secondo termine (I, II, III) il livello di duttilità del meccanismo:\n";
            sotto.Description += "I = rifollamento legno (non dutt.)\n";
            sotto.Description += "II = intermedio";
            sotto.Description += "III = snervamento connettore (dutt.)\n";
            sotto.Description += "\nNel caso di resistenza assegnata esplicitamente non viene determinato il meccanismo di collasso\n";
            sotto.Description += "\nValore calcolato, dato non modificabile";
            sotto.ReadOnly = true;
            // The Johansen breakdown appears only when List_Fvrk_Joh is not null. Each entry is a
            // label and a value string. The description cites the part of the label before the
            // first '-', lowercased: "B-II" gives "b".
            if (connettore.List_Fvrk_Joh != null)
            {
                sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "num. superf. taglio", connettore.num_superfici_Joh.ToString());
                sotto2.Tag = "no-0";
                sotto2.Description = "numero di superfici di taglio";
                sotto2.ReadOnly = true;
                sotto2.Description += "\nValore calcolato, dato non modificabile";

                foreach (String[] ss in connettore.List_Fvrk_Joh)
                {
                    sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, ss[0] + " [N]", ss[1]);
                    sotto2.Tag = "no-0";
                    sotto2.Description = "resistenza caratteristica a taglio dle meccanismo secondo la formula " + ss[0].Split('-')[0].ToLower() + ") per singola superficie di taglio";
                    sotto2.Description += " al netto dell'effetto fune";

                    sotto2.ReadOnly = true;
                    sotto2.Description += "\nValore calcolato, dato non modificabile";
                }



                // The rope-effect contribution closes the breakdown, and the collapse-mode row is
                // expanded so the children are visible.
                sotto2 = sotto.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "Vrk,fune [N]", System.Math.Round(connettore.Vrk_fune,1).ToString());
                sotto2.Tag = "no-0";
                sotto2.Description = "contributo della resistenza a taglio per effetto fune";
                sotto2.Description += "\nValore calcolato, dato non modificabile";

                sotto2.ReadOnly = true;
		
                sotto.Expanded = true;

            }

            sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "Fax,Rk [N]", System.Math.Round(connettore.FaxkRk,1).ToString());
            sotto.Tag = "no-0";
            sotto.Description = "resistenza di progetto a estrazione del connettore";
            sotto.Description += "\nValore calcolato, dato non modificabile";
            sotto.ReadOnly = true;

            // Plate bearing rows appear only when Vrd_rifollamento_1p is zero or positive. The
            // first row shows FvRk_rifollam_piastra and the second shows Vrd_rifollamento_1p.
            if (connettore.Vrd_rifollamento_1p >= 0)
            {
                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "Vrd,rifoll [N]", System.Math.Round(connettore.FvRk_rifollam_piastra, 1).ToString());
                sotto.Tag = "no-0";
                sotto.Description = "resistenza di progetto a taglio complessiva per rifollamento piastre (per singolo connettore)";
                sotto.Description += "\nValore calcolato, dato non modificabile";
                sotto.ReadOnly = true;

                sotto = item.AddChildItem(XtremePropertyGrid.PropertyItemType.Text, "Vrd,rif,1p [N]", System.Math.Round(connettore.Vrd_rifollamento_1p, 1).ToString());
                sotto.Tag = "no-0";
                sotto.Description = "resistenza di progetto a taglio per rifollamento della singola piastra";
                sotto.Description += "\nValore calcolato, dato non modificabile";
                sotto.ReadOnly = true;
            }


            // The resistance category is the only one left collapsed; every other category is
            // expanded when it is built.
            item.Expanded = false;
        }
    }
}
