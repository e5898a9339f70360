/*
 * Rebuilds the categories of PG1 for one clTrave belonging to a clUnione. It first resolves the
 * unione from numUnione or UnioneGlob, then resolves the trave by number or falls back to
 * asta_legno_glob, and highlights it. It then adds categories in a fixed order: trave data,
 * section (steel, X-Lam or plain b/h), geometry, cutting priority, curvature, import data, load
 * input, load options and timber material. It ends with compila_PG1_parametri. Most rows carry a
 * Tag string naming the trave member they display. The form fields UnioneGlob, asta_legno_glob and
 * AstaCDSTratti are rewritten along the way, and several trave fields are normalised while the
 * grid is filled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using XtremePropertyGrid;

namespace ixraVel {
    public partial class frmMain
    {
        /// <summary>
        /// Passing -1 for both arguments redisplays asta_legno_glob inside the unione held by
        /// UnioneGlob. The results are the grid contents, the highlighted drawing and the updated
        /// form and trave fields. The method returns early when no unione or no trave can be
        /// resolved.
        /// </summary>
        public void compila_PG1_trave(int numTrave, int numUnione)
        {
            // compila_msTV runs here only when both numbers are given; it is called again with the
            // same number once the trave has been resolved.
            if (numTrave != -1 && numUnione != -1)
            {
                compila_msTV("trave", numTrave);
            }

            PropertyGridItem cat, subItem_local, subItem_local2;

            // Label for the external import source: stampe_import_tipo -1 gives "nessuno", 0 keeps
            // "CDS", and any positive value indexes stampe_import_tipi, so a value of 3 shows the
            // name stored at index 3. The label is reused in captions and descriptions of the
            // import rows further down.
            string importa_tipo = "CDS";
            if (Progetto.stampe_import_tipo == -1) importa_tipo = "nessuno";
            if (Progetto.stampe_import_tipo > 0) importa_tipo = Progetto.stampe_import_tipi[Progetto.stampe_import_tipo];

            // Categories are cleared before any lookup, so the early return for an unresolved
            // trave also leaves PG1 without the previous trave's rows.
            PG1.Categories.Clear();
            clUnione unione = func_Find_unione(numUnione, ref unioni);

            // A numUnione that func_Find_unione does not resolve falls back to UnioneGlob; this is
            // how the -1/-1 call reaches the previously shown unione.
            if (unione == null)
            { unione = UnioneGlob; }

            // When no joint is resolved, neither by number nor from UnioneGlob, the method
            // returns with an empty grid.
            if (unione == null)
            {

                return;
            }

            // UnioneGlob is set to the entry of unioni that carries the resolved unione's number,
            // so a later call with numUnione -1 falls back to this one.
            UnioneGlob = func_Find_unione(unione.numero, ref unioni);

            clTrave trave = null;

            // The trave is searched only among the travi of the resolved unione, by number. A
            // number not in that list leaves trave null, and the method returns below.
            if (unione != null && numTrave != -1)
                trave = clFunctionsGen.func_Find_trave_legno("", numTrave, ref unione.travi);

            // With both arguments -1, the object already stored in asta_legno_glob is reused as
            // is, without searching the unione's list.
            if (numTrave == -1 && numUnione == -1 && asta_legno_glob != null)
            {
                trave = asta_legno_glob;
            }


            if (trave == null)
            {
                return;
            }

            asta_legno_glob = clFunctionsGen.func_Find_trave_legno("", -12345, ref unione.travi);
            // asta_legno_glob ends up as the entry of unione.travi with trave.numero, which is
            // what a later -1/-1 call will redisplay.
            asta_legno_glob = clFunctionsGen.func_Find_trave_legno("", trave.numero, ref unione.travi);
            // The resolved trave is drawn highlighted, passing its label_3D() and the colour
            // "red".
            func_disegna_evidenzia_elemento(trave.label_3D(), ref VD2, "red", true);

            int i = 0;

            // Both buttons are hidden and the verbs are cleared before new verbs are added, so
            // verbs from a previous trave do not pile up. This call adds the load-info verb and,
            // for non-steel travi, the correlation verb.
            butPG1.Visible = false;
            buttonPG1.Visible = false;
            PG1.Verbs.Clear();
            compila_msTV("trave", numTrave);
            PG1.HelpVisible = true;
            // The Tag is "trave-" plus the number passed in. For the -1/-1 call it becomes
            // "trave--1", not the reused trave's own number.
            PG1.Tag = "trave-" + numTrave.ToString();
            PG1.Verbs.Add("info carichi aste e sistema di riferimento", 250026);
                
            cat = PG1.AddCategory("dati trave");

            string str;

            // preceed is set for tag "trave_appoggi" with tipo 2 and a non-null SezXlam. It
            // retitles this category, skips the tratti parsing below and selects the X-Lam rows
            // instead of the plain b/h section.
            bool preceed = false;
            if (trave.tag == "trave_appoggi" && trave.tipo == 2 && trave.SezXlam != null)
            {
                cat.Caption = "dati solaio xlam " + trave.numero.ToString();
                preceed = true;
            }

            //lista di eventuali tratti da salvare in AstaCDSTratti
            AstaCDSTratti = null;
            // AstaCDSTratti was just reset, so it stays null unless CDS_asta3D_tratti splits on
            // '|' into at least two pieces; blank pieces are dropped. Example: "12/15|15/18|"
            // splits into three pieces and keeps two entries. A string with no '|' leaves the list
            // null, and the tratto row further down then never appears.
            if (trave.CDS_asta3D_tratti != "" && preceed == false)
            {
                string[] str_arr = trave.CDS_asta3D_tratti.Split('|');
                if (str_arr.Length > 1)
                {
                    AstaCDSTratti = new List<string>();
                    for (i = 0; i < str_arr.Length; i++)
                    {
                        if (str_arr[i].Trim() != "")
                        {
                            AstaCDSTratti.Add(str_arr[i]);
                        }
                    }

                    // A stored tratto that is numeric and not below the number of kept entries is
                    // reset to "0". With two entries, "2" becomes "0" while "1" is kept.
                    if (trave.CDS_asta3D_tratto != "" &&
                        clFunctionsGen.string_is_number(trave.CDS_asta3D_tratto) &&
                        clFunctionsGen.func_converti_string_to_int(trave.CDS_asta3D_tratto) >=
                        AstaCDSTratti.Count)
                    {
                        //reset
                        trave.CDS_asta3D_tratto = "0";
                    }
                }
            }

            //numero asta
            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "numero", trave.numero);
            // The numero row is read-only. It and the nome row get an inplace button with id 15,
            // and the descrizione row gets one with id 2.
            subItem_local.Tag = "numero";
            subItem_local.ReadOnly = true;
            subItem_local.AddInplaceButton(15);
            //nome asta
            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "nome", trave.nome);
            subItem_local.Tag = "nome";
            subItem_local.AddInplaceButton(15);

            //descrizione
            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "descrizione", trave.descrizione);
            subItem_local.Tag = "descrizione";
            subItem_local.AddInplaceButton(2);
            // A missing legno is replaced by a new clMaterialeLegno before trave.legno.classe is
            // read for the class row and before the material category. Otherwise those reads would
            // throw on null.
            if (trave.legno == null)
            {
                trave.legno = new clMaterialeLegno();
            }

            // The esiste row appears only when pg1_show contains the marker "|esiste|". NO maps to
            // 0 and SI maps to 1.
            if (trave.pg1_show.Contains("|esiste|"))
            {
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "esiste", trave.esiste);
                subItem_local.Tag = "esiste";
                subItem_local.Description = "";
                subItem_local.Constraints.Add("NO", 0);
                subItem_local.Constraints.Add("SI", 1);
                subItem_local.Value = trave.esiste;
            }
            //classe legno
            if (trave.asta_acciaio_data == null && trave.tipo_materiale == 1)
            {
                trave.tipo_materiale = 0;
            }
            // Any tipo_materiale other than 1 gets the class list, the correlation verb and the FC
            // row.
            if (trave.tipo_materiale != 1)
            {
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "classe materiale", trave.legno.classe);
                subItem_local.Tag = "classe";
                subItem_local.Description = "classe del materiale";
                PG1.Verbs.Add("Correlazioni legni non classificati", 1115656);

                // Each archive entry with a non-empty classe becomes a choice valued by its
                // numero. The caption adds nome in brackets when it differs, so classe "C24" with
                // nome "abete C24" reads "C24 (abete C24)". The selected value is the numero of
                // the entry whose classe equals trave.legno.classe; if several match, the last one
                // wins.
                foreach (clMaterialeLegno mat in ArchivioMaterialeLegno)
                {
                    if (mat.classe != "")
                    {
                        str = mat.classe;
                        if (mat.nome != mat.classe) str += " (" + mat.nome + ")";

                        subItem_local.Constraints.Add(str, mat.numero);
                        if (mat.classe == trave.legno.classe)
                        {
                            subItem_local.Value = mat.numero;
                        }
                    }
                    else str = "";

                }

                // Travi tagged "trave_appoggi" get a service-class choice instead of the
                // alfa_rifollamento row.
                if (trave.tag != "trave_appoggi")
                {
                    //angolo rifollamento rispetto alle fibre x legno (>90 => fh_90


                    {
                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "alfa rifollam. [°]", trave.alfa_rifollamento.ToString());
                        subItem_local.Tag = "alfa_rifollamento";
                        subItem_local.Description = "Angolo rispetto alla direzione delle fibre per il calcolo della resistenza a rifollamento ";
                        subItem_local.Description += "usata nel calcolo della resistenza a taglio della connessione con connettore (Johansen).\n";
                        subItem_local.Description += "Valore consigliato : 90 (valore minimo di fh,alfa).\n";
                        subItem_local.Description += "Tale valore verrà usato indipendentemente dalla risultante delle sollecitazioni sul singolo connettore";
                    }
                }
                else
                {
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "classe servizio", trave.classe_servizio);
                    subItem_local.Tag = "classe_servizio";
                    subItem_local.Description = "classe di servizio";

                    // Choices 1, 2 and 3 are offered. The assignment after the loop sets the shown
                    // value to trave.classe_servizio, whatever the loop picked from trave.legno.
                    for (i = 1; i < 4; i++)
                    {

                        subItem_local.Constraints.Add(i.ToString(), i);
                        if (trave.legno.classe_servizio == i)
                        {
                            subItem_local.Value = i;
                        }
                    }
                    subItem_local.Value = trave.classe_servizio;
                }

                // FC is shown with two decimals and tagged "no". The grid uses this tag on rows
                // whose descriptions call the value non-modifiable.
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "FC", trave.FC.ToString("0.00"));
                subItem_local.Tag = "no";
                subItem_local.Description = "Fattore di confidenza in base al livello di conoscenza (vedi dati progetto)\ndato non modificabile ";
            }

            cat.Expanded = true;
            //===
            //dati materiali se acciaio
            if (trave.tipo_materiale == 1)
            {
                // In the steel branch asta_acciaio_data is non-null, as ensured by the earlier
                // check. The section category gets a profile family choice and the profile list,
                // then either editable dimensions or read-only rows from xSezione, followed by a
                // steel class category.
                cat = PG1.AddCategory("sezione");

                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "tipo", 0);
                subItem_local.Tag = "asta_acciaio_data.sezione.tipologia";
                subItem_local.Description = "tipologia di profilo";
                // Inserisci profilati da elenco profili //


                string[] spt = trave.asta_acciaio_data.sezioni_ammesse.Split('|');
                // Choices come from sezioni_ammesse split on '|', each valued by its position in
                // the split array, so empty pieces leave gaps. Example: "HEA|IPE||UPN" gives
                // HE/IPE = 0, IPE = 1, UPN = 3. HEA is only relabelled; matching uses the raw
                // piece, so tipologia "HEA" selects 0.
                for (i = 0; i < spt.Length; i++)
                {
                    str = spt[i].Trim();
                    if (str != "")
                    {
                        if (str == "HEA") { str = "HE/IPE"; }
                        subItem_local.Constraints.Add(str, i);
                        if (trave.asta_acciaio_data.sezione.tipologia == spt[i].Trim())
                        {
                            subItem_local.Value = i;
                        }
                    }
                }

                // sezione.tipo becomes the index of the last entry in tipi that equals tipologia,
                // and stays unchanged when none matches. The switch below reads it to choose which
                // dimension rows to show.
                for (i = 0; i < trave.asta_acciaio_data.sezione.tipi.Length; i++)
                {
                    if (trave.asta_acciaio_data.sezione.tipi[i] == trave.asta_acciaio_data.sezione.tipologia)
                    {
                        trave.asta_acciaio_data.sezione.tipo = i;
                    }
                }

                //sezione
                if (trave.asta_acciaio_data.ListSezioni.Count > 0)
                {
                    // The profile row exists only when ListSezioni has entries. Its choices are
                    // filled just below, and only when tipologia is also non-empty.
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "sezione", trave.asta_acciaio_data.sezione.numero);
                    subItem_local.Tag = "asta_acciaio_data.sezione.numero";
                    subItem_local.Description = "sezione profilo";
                }

                if (trave.asta_acciaio_data.ListSezioni.Count > 0 && trave.asta_acciaio_data.sezione.tipologia != "")
                {
                    i = 0;
                    // Each ListSezioni entry holds name, number and id at indices 0, 1 and 2, and
                    // its choice value is its position in the list. On a name match,
                    // sezione.numero and sezione.id are refreshed from the entry, with the number
                    // converted from its string.
                    foreach (string[] arr in trave.asta_acciaio_data.ListSezioni)
                    {
                        subItem_local.Constraints.Add(arr[0], i);
                        if (arr[0] == trave.asta_acciaio_data.sezione.nome)
                        {
                            trave.asta_acciaio_data.sezione.nome = arr[0];
                            subItem_local.Value = i;
                            trave.asta_acciaio_data.sezione.numero = clFunctionsGen.func_converti_string_to_int(arr[1]);
                            trave.asta_acciaio_data.sezione.id = arr[2];
                        }

                        i++;
                    }
                }

                // Without an xSezione node the dimensions are editable strings. tipo 4 shows d and
                // s of sezione; any other tipo shows b, h and s of asta_acciaio_data.
                if (trave.asta_acciaio_data.xSezione == null)
                {
                    switch (trave.asta_acciaio_data.sezione.tipo)
                    {
                        case 4:                                                                // se è un tubo
                            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "d [mm]", trave.asta_acciaio_data.sezione.d);
                            subItem_local.Tag = "asta_acciaio_data.sezione.d";
                            subItem_local.Description = "diametro esterno [mm]";

                            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "s [mm]", trave.asta_acciaio_data.sezione.s);
                            subItem_local.Tag = "asta_acciaio_data.sezione.s";
                            subItem_local.Description = "spessore [mm]";


                            break;
                        default:
                            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "b [mm]", trave.asta_acciaio_data.b);
                            subItem_local.Tag = "asta_acciaio_data.b";
                            subItem_local.Description = "base della sezione [mm]";

                            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "h [mm]", trave.asta_acciaio_data.h);
                            subItem_local.Tag = "asta_acciaio_data.h";
                            subItem_local.Description = "altezza della sezione [mm]";

                            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "s [mm]", trave.asta_acciaio_data.s);
                            subItem_local.Tag = "asta_acciaio_data.s";
                            subItem_local.Description = "spessore della sezione [mm]";

                            break;
                    }
                }
                else
                {
                    i = 0;
                    // With xSezione present, each direct child element whose pg attribute is "1"
                    // becomes a read-only row under subItem_local. That is the profile row when
                    // ListSezioni has entries, and the family row otherwise. A um attribute adds a
                    // unit in brackets, so a child "A" with um "cm2" shows as "A [cm2]".
                    foreach (XmlNode node in trave.asta_acciaio_data.xSezione.SelectNodes("*[@pg='1']"))
                    {
                        i++;
                        str = node.Name;
                        string um = "";
                        if (node.Attributes.GetNamedItem("um") != null)
                        {
                            um = node.Attributes.GetNamedItem("um").Value;
                        }

                        if (um.Trim() != "") um = " [" + um + "]";
                        string value = clFunctionsGen.xml_get_node_innertext(node);

                        subItem_local2 = subItem_local.AddChildItem(PropertyItemType.PropertyItemString, str + um, value);
                        subItem_local2.ReadOnly = true;
                    } //per ogni nodo di xSezione->Oggetto
                }
                cat.Expanded = true;
                cat.Expanded = true;
                //===
                //materiale acciaio
                cat = PG1.AddCategory("mat. acciaio");

                // Steel classes are offered valued by their index in classi, and the value is
                // assigned only after all choices exist.
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "cl. acciaio", trave.asta_acciaio_data.acciaio.classe);
                subItem_local.Tag = "asta_acciaio_data.acciaio.classe";
                subItem_local.Description = "classe acciaio";
                for (i = 0; i < trave.asta_acciaio_data.acciaio.classi.Length; i++)
                {
                    subItem_local.Constraints.Add(trave.asta_acciaio_data.acciaio.classi[i], i);
                }
                subItem_local.Value = trave.asta_acciaio_data.acciaio.classe;

                // calcola_fu_fy runs before fy and fuk are read, so the two child rows show the
                // values as they stand after that call. fy appears under the label ftk.
                trave.asta_acciaio_data.acciaio.calcola_fu_fy();
                subItem_local2 = subItem_local.AddChildItem(PropertyItemType.PropertyItemString, "ftk [N/mm2]", trave.asta_acciaio_data.acciaio.fy.ToString());
                subItem_local2.Tag = "asta_acciaio_data.acciaio.fy";
                subItem_local2.Description = "resistenza caratteristica a trazione ftk [N/mm2] \n ftm nel caso di provini";

                subItem_local2 = subItem_local.AddChildItem(PropertyItemType.PropertyItemString, "fuk [N/mm2]", trave.asta_acciaio_data.acciaio.fuk.ToString());
                subItem_local2.Tag = "asta_acciaio_data.acciaio.fuk";
                subItem_local2.Description = "resistenza ultima caratteristica a rottura fuk [N/mm2]";

                cat.Expanded = true;
            }
            else
            {


                ///SOLAIO IN X_lam

                if (preceed == true)
                {
                    // The X-Lam rows use SezXlam: thickness from spessore(), then a stratigraphy
                    // row whose value is the layer count, e.g. "3 strati".
                    cat = PG1.AddCategory("dati X-Lam");

                    //spessore
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "spessore [mm]", trave.SezXlam.spessore());
                    subItem_local.Description = "spessore del pannello, calcolato in automatico in funzione degli strati.\n";
                    subItem_local.Description += "Se modificato vengono ricalcolati in automatico gli strati";
                    subItem_local.Tag = "SezXlam.spessore";


                    //strati
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "stratigrafia", trave.SezXlam.strati.Count.ToString() + " strati");
                    subItem_local.Description = "strati sezione";
                    subItem_local.Tag = "SezXlam.strati.numero";


                    i = 0;
                    // Each layer becomes a child row numbered from 1 and tagged
                    // "SezXlam.strato.<n>.s". With layers 40, 20 and 40 the rows read "sp. 1" =
                    // "40 mm", "sp. 2" = "20 mm" and "sp. 3" = "40 mm".
                    foreach (double sp in trave.SezXlam.strati)
                    {
                        i++;
                        subItem_local2 = subItem_local.AddChildItem(PropertyItemType.PropertyItemString, "sp. " + (i).ToString(), sp.ToString() + " mm");
                        subItem_local2.Tag = "SezXlam.strato." + i.ToString() + ".s";
                        subItem_local2.Description = "spessore strato " + (i).ToString();
                    }
                    subItem_local.Expanded = true;

                    //primo strato (verticale)
                    str = "ortog.";
                    if (trave.SezXlam.primo_strato_verticale == 0) str = "parall.";
                    // For the outer layer direction, ortogonale maps to 0 and parallelo to 1 in
                    // primo_strato_verticale.
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "dir.strati ext.", trave.SezXlam.primo_strato_verticale);
                    subItem_local.Tag = "SezXlam.primo_strato_verticale";
                    subItem_local.Constraints.Add("ortogonale", 0);
                    subItem_local.Constraints.Add("parallelo", 1);
                    subItem_local.Value = trave.SezXlam.primo_strato_verticale;
                    subItem_local.Description = "direzione strati esterni, rispetto alla direzione longitudinale del pannello (ortogonale agli appoggi)";

                    //larghezza_tavole
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "largh.tav. [mm]", trave.SezXlam.tavola_h.ToString());
                    subItem_local.Tag = "SezXlam.tavola_h";
                    subItem_local.Description = "larghezza tavola";
                    ;
                    // ksys;
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "ksys", trave.SezXlam.ksys.ToString("0.000"));
                    subItem_local.Tag = "no";
                    subItem_local.ReadOnly = true;
                    subItem_local.Description = "coeff. di sistema (calcolato in automatico = MIN(1.10, 1.0 + 0.025 *num. lamelle attive in parallelo)";




                    cat.Expanded = true;
                    //b e h
                    cat = PG1.AddCategory("sezione");
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "b,pannello [mm]", trave.b);
                    subItem_local.Tag = "b";
                    subItem_local.Description = "larghezza del pannello [mm]";

                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "h [mm]", trave.h);
                    subItem_local.Tag = "h";
                    subItem_local.Description = "altezza della sezione [mm] \n calcolata imn automatico in base agli strati.\n Se assegnata verrannocalcolati in automatico gli spessori degli strati";

                    cat.Expanded = true;
                }
                else
                {
                    // The plain section shows the trave's b and h, tagged with the bare field
                    // names.
                    cat = PG1.AddCategory("sezione");
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "b [mm]", trave.b);
                    subItem_local.Tag = "b";
                    subItem_local.Description = "base della sezione [mm]";

                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "h [mm]", trave.h);
                    subItem_local.Tag = "h";
                    subItem_local.Description = "altezza della sezione [mm]";
                    cat.Expanded = true;
                }
            }
            //===
            //geometria
            cat = PG1.AddCategory("geometria");
            // L is always listed. Each rotation row below appears only when Rotazioni contains the
            // matching key.
            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "L [mm]", trave.L);
            subItem_local.Tag = "L";
            subItem_local.Description = "lunghezza [mm]";

            //dati geometry MTA
            if (trave.Rotazioni.Contains("Rfxi"))
            {
                // Section rotations are stored in radians and shown in degrees: multiplied by 180,
                // divided by PI and rounded to one decimal. Rfxi, Rfyi, Rfxf and Rfyf each keep
                // their own Tag.
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Rx,sez [°]", Math.Round(trave.Rfxi * 180.0 / PI, 1).ToString());
                subItem_local.Tag = "Rfxi";
                subItem_local.Description = "Rotazione della sezione iniziale intorno all'asse X locale (// alla base della sezione) [°]\n";
            }

            if (trave.Rotazioni.Contains("Rfyi"))
            {
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Ry,sez [°]", Math.Round(trave.Rfyi * 180.0 / PI, 1).ToString());
                subItem_local.Tag = "Rfyi";
                subItem_local.Description = "Rotazione della sezione finale intorno all'asse Y locale (// all'altezza della sezione) [°]\n";
            }

            if (trave.Rotazioni.Contains("Rfxf"))
            {
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Rx,sez [°]", Math.Round(trave.Rfxf * 180.0 / PI, 1).ToString());
                subItem_local.Tag = "Rfxf";
                subItem_local.Description = "Rotazione della sezione finale intorno all'asse X locale (// alla base della sezione) [°]\n";
            }

            if (trave.Rotazioni.Contains("Rfyf"))
            {
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Ry,sez [°]", Math.Round(trave.Rfyf * 180.0 / PI, 1).ToString());
                subItem_local.Tag = "Rfyf";
                subItem_local.Description = "Rotazione della sezione finale intorno all'asse Y locale (// all'altezza della sezione) [°]\n";
            }

            //rotazione locale trave
            if (trave.Rotazioni.Contains("Rxloc"))
            {
                // The Rxloc and Ryloc keys show Rxy and Rxz as stored, with no conversion. The Rxy
                // key further down binds to the same Rxy field for tipo 0, so two rows tagged
                // "Rxy" can appear.
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Rx [°]", trave.Rxy.ToString());
                subItem_local.Tag = "Rxy";
                subItem_local.Description = "Rotazione trave rispetto all'asse X locale della sezione dell'asta (base)";
            }

            if (trave.Rotazioni.Contains("Ryloc"))
            {
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Ry [°]", trave.Rxz.ToString());
                subItem_local.Tag = "Rxz";
                subItem_local.Description = "Rotazione trave rispetto all'asse Y locale della sezione dell'asta (altezza)";
            }

            if (trave.tipo == 0 && trave.Rotazioni.Contains("Rxy"))
            {
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Rx [°]", trave.Rxy.ToString());
                subItem_local.Tag = "Rxy";
                subItem_local.Description = "inclinazione della trave rispetto al piano orizzontale [°]\n Normalmente associato alla rotazione rispetto all'asse X locale della sezione dell'asta (base)";

            }

            // The free-text Rz row needs tipo 0, the "Rz" key and no "Rz90" key. When "Rz90" is
            // present the choice below is used instead, so these two blocks never both add an Rz
            // row.
            if (trave.tipo == 0 && trave.Rotazioni.Contains("Rz") && !trave.Rotazioni.Contains("Rz90"))
            {
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Rz [°]", trave.Rz.ToString());
                subItem_local.Tag = "Rz";
                subItem_local.Description = "angolo della proiezione della trave su un piano orizzontale [°]\n Normalmente associato alla rotazione rispetto all'asse Y locale della sezione dell'asta (altezza)";
                if (trave.Rotazioni.Contains("Rzglob")) subItem_local.Description = "Rotazione rispetto all'asse Z globale (verticale)";
            }

            // Here Rz is a choice of 0, 90, 180 or 270. The "Rz90glob" key only swaps the
            // description text, and the allowed values are appended to it in either case.
            if (trave.Rotazioni.Contains("Rz90"))
            {
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "Rz [°]", trave.Rz);
                subItem_local.Tag = "Rz";
                subItem_local.Constraints.Add("0", 0);
                subItem_local.Constraints.Add("90", 90);
                subItem_local.Constraints.Add("180", 180);
                subItem_local.Constraints.Add("270", 270);
                subItem_local.Description = "Rotazione asta intorno al suo asse";

                if (trave.Rotazioni.Contains("Rz90glob")) subItem_local.Description = "Rotazione rispetto all'asse Z globale (verticale)";

                subItem_local.Description += "\n valori ammessi : 0,90,180,270";
                subItem_local.Value = trave.Rz;
            }

            cat.Expanded = true;
            //===

            //categoria taglio texture nei casi con mantide (presenza lamiera di appoggio)
            if (trave.pg1_show.Contains("|ptg|"))
            {
                // Cutting priority appears only when pg1_show contains "|ptg|", and it is a number
                // row rather than a string row.
                cat = PG1.AddCategory("sagomature e intersezioni");
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemNumber, "priorità taglio", trave.priorita_taglio);
                subItem_local.Tag = "priorita_taglio";
                subItem_local.Description = "Priorità di taglio rispetto alle altre travi con cui si interseca l'elemento:\n0 = massima \n > 0 viene sagomata se le altre travi hanno numero priorità minore\n\n";


                cat.Expanded = true;
            }

            //parametri curvatura
            if (trave.forma == 1)
            {
                // Curvature rows appear only for forma 1: radius in metres, subtended angle and
                // lamella thickness.
                cat = PG1.AddCategory("parametri curvatura");
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "raggio curva [m]", (1.00 * trave.forma_r_m).ToString());
                subItem_local.Tag = "forma_r_m";
                subItem_local.Description = "raggio della curva";

                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "alfa,curva [°]", trave.forma_alfa.ToString());
                subItem_local.Tag = "forma_alfa";
                subItem_local.Description = "ampiezza dell'angolo che sottende il tratto curvo";

                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "t,lamelle [mm]", trave.forma_t.ToString());
                subItem_local.Tag = "forma_t";
                subItem_local.Description = "spessore singole lamelle";

                cat.Expanded = true;
            }

            str = "dati asta " + importa_tipo;
            if (importa_tipo == "nessuno") str = "dati prog. esterno non caricati";
            str = "import dati";
            //===
            if (trave.tag != "trave_appoggi")
            {
                // The title is whatever str holds here, the fixed "import dati". The whole import
                // category is skipped for travi tagged "trave_appoggi".
                cat = PG1.AddCategory(str);
                if (capriate != null)
                {
                    // With capriate present, the source choice lists each capriata by its numero.
                    // When an import type is active it also offers an external-data entry valued
                    // 0. So capriata_numero 0 selects external data and a positive number selects
                    // a capriata. The row starts at -1 and is then set to capriata_numero.
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "da capriata/sw esterno", -1);

                    foreach (clCapriata cap in capriate)
                    {
                        subItem_local.Constraints.Add("capriata " + cap.numero.ToString(), cap.numero);

                    }
                    if (importa_tipo != "nessuno") subItem_local.Constraints.Add("da dati " + importa_tipo, 0);
                    subItem_local.Tag = "capriata_numero";
                    subItem_local.Value = trave.capriata_numero;
                    subItem_local.Description = "consente di impostare l'origine da cui importare i dati di calcolo:\n";
                    subItem_local.Description += "- da una capriata (se presenti nel progetto)\n";
                    subItem_local.Description += "- da software esterno (se sono disponibili dati da calcolo esterno)\n";

                    //elenco elementi della capriata
                    clCapriata cap_temp = null;
                    // A positive capriata_numero that find_capriata cannot resolve triggers a
                    // warning and is reset to 0 on the trave. The external-import rows below then
                    // appear in this same pass, because they test capriata_numero == 0.
                    if (trave.capriata_numero > 0) cap_temp = clFunctionsGen.find_capriata("", trave.capriata_numero, ref capriate);
                    if (trave.capriata_numero > 0 && cap_temp == null)
                    {
                        str = "ATTENZIONE! \n Capriata " + trave.capriata_numero.ToString() + " non presente nel progetto attuale!";
                        MessageBox.Show(str, "import da capriata", MessageBoxButtons.OK, MessageBoxIcon.Warning);


                        trave.capriata_numero = 0;
                    }
                    if (trave.capriata_numero > 0 && cap_temp != null)
                    {
                        // For a resolved capriata, its non-null travi with esiste other than 0
                        // become choices for CDS_asta3D_num. They are captioned by their tag with
                        // underscores turned to spaces, and valued by numero.
                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "elemento", trave.CDS_asta3D_num);
                        subItem_local.Tag = "CDS_asta3D_num";
                        foreach (clTrave trave_local in cap_temp.travi)
                        {
                            if (trave_local != null && trave_local.esiste != 0)
                                subItem_local.Constraints.Add(trave_local.tag.Replace("_", " "), trave_local.numero);

                        }
                        subItem_local.Description = "elemento della capriata da cui importare i dati";

                        // For the end choice, iniziale maps to 1 and finale to 0 in CDS_nodoIn.
                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "estremo asta", trave.CDS_nodoIn);
                        subItem_local.Tag = "CDS_nodoIn";
                        subItem_local.Constraints.Add("iniziale", 1);
                        subItem_local.Constraints.Add("finale", 0);
                        subItem_local.Value = trave.CDS_nodoIn;
                        subItem_local.Description = "Estremo (nodo) dell'asta a cui si riferisce l'unione in legno.";
                    }


                    cat.Expanded = true;
                }

                {
                    // The external-import rows need capriata_numero 0. This block runs even when
                    // capriate is null, and adds to the "import dati" category created above.
                    if (trave.capriata_numero == 0)
                    {
                        // Import types 8 and 11 use their own identification rows. Other
                        // non-negative types get a direct number row instead.
                        if (Progetto.stampe_import_tipo == 8 || Progetto.stampe_import_tipo == 11)
                        {

                            {

                                if (Progetto.stampe_import_tipo == 11)
                                {
                                    // Type 11 identifies the element by its start and end node,
                                    // stored in CDS_Nodi[0] and CDS_Nodi[1]. A non-empty
                                    // CDS_asta3D_tipo is also shown as fixed data.
                                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Nodo in.", trave.CDS_Nodi[0]);
                                    subItem_local.Tag = "CDS_Nodi_0";
                                    subItem_local.Description = "Indicare il nodo inziale per la ricerca dell'elemento del progetto WinStrand";
                                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Nodo fin.", trave.CDS_Nodi[1]);
                                    subItem_local.Tag = "CDS_Nodi_1";
                                    subItem_local.Description = "Indicare il nodo finale per la ricerca dell'elemento del progetto WinStrand";

                                    if (trave.CDS_asta3D_tipo != "")
                                    {
                                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "tipo elem.", trave.CDS_asta3D_tipo);
                                        subItem_local.Tag = "no";
                                        subItem_local.Description = "tipo elemento nel progetto progetto WinStrand\nDato non modificabile";
                                    }



                                }

                                if (Progetto.stampe_import_tipo == 8)
                                {
                                    // Type 8 shows the kind as a choice: trave is 0 and pilastro
                                    // is 1, matched from either the word or the digit in
                                    // CDS_asta3D_tipo. Any other stored text leaves the choice at
                                    // -1.
                                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "tipo asta", -1);
                                    subItem_local.Constraints.Add("trave", 0);
                                    subItem_local.Constraints.Add("pilastro", 1);
                                    subItem_local.Tag = "CDS_asta3D_tipo";
                                    if (trave.CDS_asta3D_tipo == "trave" || trave.CDS_asta3D_tipo == "0") subItem_local.Value = 0;
                                    if (trave.CDS_asta3D_tipo == "pilastro" || trave.CDS_asta3D_tipo == "1") subItem_local.Value = 1;

                                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "numero", trave.CDS_asta2D_num);
                                    subItem_local.Tag = "CDS_asta2D_num";
                                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "piano", trave.CDS_asta3D_piano);
                                    subItem_local.Tag = "CDS_asta3D_piano";
                                }

                                // Type 11 pilastro shows numero and piano. Type 11 trave shows the
                                // same CDS_asta2D_num as "travata" and CDS_asta3D_tratto as
                                // "trave". Any other kind adds neither pair.
                                if (Progetto.stampe_import_tipo == 11 && trave.CDS_asta3D_tipo == "pilastro")
                                {
                                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "numero", trave.CDS_asta2D_num);
                                    subItem_local.Tag = "CDS_asta2D_num";
                                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "piano", trave.CDS_asta3D_piano);
                                    subItem_local.Tag = "CDS_asta3D_piano";
                                }

                                if (Progetto.stampe_import_tipo == 11 && trave.CDS_asta3D_tipo == "trave")
                                {
                                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "travata", trave.CDS_asta2D_num);
                                    subItem_local.Tag = "CDS_asta2D_num";
                                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "trave", trave.CDS_asta3D_tratto);
                                    subItem_local.Tag = "CDS_asta3D_tratto";
                                }

                            }
                        }
                        else if (Progetto.stampe_import_tipo > -1 && trave.capriata_numero == 0)
                        {

                            //inserimento diretto asta
                            string numero = trave.CDS_asta3D_num;
                            // A non-empty CDS_asta3D_num_multiselect replaces the single number in
                            // this row, and both are bound to the CDS_asta3D_num Tag.
                            if (trave.CDS_asta3D_num_multiselect != "") numero = trave.CDS_asta3D_num_multiselect;
                            // The row label takes its name from stampe_import_tipi. The
                            // description keeps the CDS wording for type 0 and switches to
                            // importa_tipo for positive types.
                            string tipo_input = Progetto.stampe_import_tipi[Progetto.stampe_import_tipo];

                            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "asta " + tipo_input + " num", numero);
                            subItem_local.Tag = "CDS_asta3D_num";
                            subItem_local.Description = "numero dell'asta 3D in input spaziale CDS.\n Dato necessario solo per import dei dati da progetto CDS";
                            if (Progetto.stampe_import_tipo > 0)
                            {
                                subItem_local.Description = "numero dell'asta 3D in input " + importa_tipo + ".\n Dato necessario solo per import dei dati da progetto " + importa_tipo;
                            }



                            subItem_local.Description += "\n\nPer indicare più aste contemporaneamente inserire i numeri di asta separati da ;";
                            subItem_local.Description += "\n se l'estremo di riferimento è diverso da quello indicato è possibile indicarlo tra parentesi (i=iniziale, f=finale), esempio 25;36(f);24(f);";

                        }

                        // The detail rows need a non-empty CDS_asta3D_num. With stampe_import_tipo
                        // -1 only the end, section number and section code rows appear, because
                        // every later block requires a type of 0 or more.
                        if (trave.CDS_asta3D_num != "" && trave.capriata_numero == 0)
                        {

                            //tratti
                            if (trave.CDS_asta3D_tratto != "" && AstaCDSTratti != null && AstaCDSTratti.Count > 1)
                            {
                                string[] str_arr = null;
                                i = 0;
                                string ni = "";
                                string nf = "";

                                int isGruppo = 0;

                                // isGruppo is 0 until an entry containing "gruppo" is met, then 1,
                                // then 2 once a later entry lacks "gruppo". Order matters: "gruppo
                                // 1" then "12/15" gives 2, while "12/15" then "gruppo 1" gives 1.
                                // The result picks the row label and description: tratto, gruppo
                                // or gruppo/tratto.
                                foreach (string t in AstaCDSTratti)
                                {
                                    if (isGruppo == 0 && t.Contains("gruppo"))
                                    {
                                        isGruppo = 1;
                                    }
                                    if (isGruppo == 1 && !t.Contains("gruppo"))
                                    {
                                        isGruppo = 2;
                                    }
                                }

                                str = "tratto";
                                if (isGruppo == 1) str = "gruppo";
                                if (isGruppo == 2) str = "gruppo/tratto";

                                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, str, "");
                                // Each entry is parsed to a node pair. Take the piece after the
                                // first ':' if there is one, remove "nodi", trim, then split on
                                // '/'. Only entries with exactly two parts become choices, valued
                                // by a counter that skips the others. "12/15" gives ni "12", nf
                                // "15" and caption "1: nodi 12/15"; an entry with ':' keeps its
                                // full text as caption.
                                foreach (string t in AstaCDSTratti)
                                {
                                    //estraggo i nodi
                                    string tt = t;
                                    if (tt.Contains(":")) tt = t.Split(':')[1];
                                    tt = tt.Replace("nodi", "").Trim();
                                    str_arr = tt.Split('/');
                                    if (str_arr.Length == 2)
                                    {
                                        ni = str_arr[0];
                                        nf = str_arr[1];
                                        str = (i + 1).ToString();
                                        str = str + ": nodi " + t;
                                        //per i gruppi
                                        if (t.Contains(":")) str = t;

                                        subItem_local.Constraints.Add(str, i);
                                        // The selected choice is the one whose two parts equal
                                        // CDS_Nodi exactly. The parts are not trimmed
                                        // individually, so spaces around '/' prevent a match.
                                        if (trave.CDS_Nodi[0] == ni && trave.CDS_Nodi[1] == nf)
                                        {
                                            subItem_local.Value = i;
                                        }
                                        i++;
                                    }
                                }
                                subItem_local.Description = "indica il tratto o sotto-elemento in cui è suddivisa l'asta";
                                if (isGruppo == 1) subItem_local.Description = "indica il gruppo a cui appartiene l'asta";
                                if (isGruppo == 2) subItem_local.Description = "indica il gruppo a cui appartiene l'asta o il tratto o sotto-elemento in cui è suddivisa l'asta";
                                subItem_local.Tag = "CDS_asta3D_tratto";
                            }

                            // Same mapping as in the capriata case: iniziale is 1 and finale is 0.
                            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "estremo asta", trave.CDS_nodoIn);
                            subItem_local.Tag = "CDS_nodoIn";
                            subItem_local.Constraints.Add("iniziale", 1);
                            subItem_local.Constraints.Add("finale", 0);
                            subItem_local.Value = trave.CDS_nodoIn;
                            subItem_local.Description = "Estremo (nodo) dell'asta a cui si riferisce l'unione in legno.";

                            // The section number and code rows are read-only and tagged "no".
                            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "numero sez.", trave.CDS_sezione_num);
                            subItem_local.Tag = "no";
                            subItem_local.Description = "Numero di sezione dell'asta nell'input " + importa_tipo + ".\n Dato non modificabile";
                            subItem_local.ReadOnly = true;

                            subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "sigla sez.", trave.CDS_sezione_sigla);
                            subItem_local.Tag = "no";
                            subItem_local.Description = "sigla della sezione dell'asta nell'input CDS.\n Dato non modificabile";
                            subItem_local.ReadOnly = true;
                            // Filo rows appear only for types 0 and 8.
                            if (Progetto.stampe_import_tipo == 0 || Progetto.stampe_import_tipo == 8)
                            {
                                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "filo in.", trave.CDS_Fili[0]);
                                subItem_local.Tag = "no";
                                subItem_local.Description = "Filo iniziale asta nell'input CDS.\n Dato non modificabile";
                                subItem_local.ReadOnly = true;

                                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "filo fin.", trave.CDS_Fili[1]);
                                subItem_local.Tag = "no";
                                subItem_local.Description = "Filo iniziale asta nell'input  " + importa_tipo + ".\n Dato non modificabile";
                                subItem_local.ReadOnly = true;
                            }

                            // Spatial start-node rows appear for every non-negative type except 8.
                            if (Progetto.stampe_import_tipo != 8 && Progetto.stampe_import_tipo > -1)
                            {
                                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "nodo 3D in.", trave.CDS_Nodi[0]);
                                subItem_local.Tag = "no";
                                subItem_local.Description = "Nodo spaz. iniziale asta nell'input " + importa_tipo + ".\n Dato non modificabile";
                                subItem_local.ReadOnly = true;
                            }
                            // For positive types other than 8, X, Y and Z of the start node are
                            // added as children of the node row just created. An exception while
                            // reading them, such as from a short or null array, is swallowed and
                            // keeps the child rows added before it.
                            if (Progetto.stampe_import_tipo > 0 && Progetto.stampe_import_tipo != 8)
                            {
                                try
                                {
                                    subItem_local2 = subItem_local.AddChildItem(PropertyItemType.PropertyItemString, "X [m]", trave.CDS_coord_nodo_in[0].ToString());
                                    subItem_local2.Description = "coordinata x del nodo 3D";
                                    subItem_local2.Tag = "no";

                                    subItem_local2 = subItem_local.AddChildItem(PropertyItemType.PropertyItemString, "Y [m]", trave.CDS_coord_nodo_in[1].ToString());
                                    subItem_local2.Description = "coordinata Y del nodo 3D";
                                    subItem_local2.Tag = "no";

                                    subItem_local2 = subItem_local.AddChildItem(PropertyItemType.PropertyItemString, "Z [m]", trave.CDS_coord_nodo_in[2].ToString());
                                    subItem_local2.Description = "coordinata Z del nodo 3D";
                                    subItem_local2.Tag = "no";
                                }
                                catch { }
                            }
                            // The end-node row and its coordinates follow the same type rules as
                            // the start node.
                            if (Progetto.stampe_import_tipo != 8 && Progetto.stampe_import_tipo > -1)
                            {
                                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "nodo 3D fin.", trave.CDS_Nodi[1]);
                                subItem_local.Tag = "no";
                                subItem_local.Description = "Nodo spaz. finale asta nell'input  " + importa_tipo + ".\n Dato non modificabile";
                                subItem_local.ReadOnly = true;
                            }
                            if (Progetto.stampe_import_tipo > 0 && Progetto.stampe_import_tipo != 8)
                            {
                                try
                                {
                                    subItem_local2 = subItem_local.AddChildItem(PropertyItemType.PropertyItemString, "X [m]", trave.CDS_coord_nodo_fin[0].ToString());
                                    subItem_local2.Description = "coordinata x del nodo 3D";
                                    subItem_local2.Tag = "no";

                                    subItem_local2 = subItem_local.AddChildItem(PropertyItemType.PropertyItemString, "Y [m]", trave.CDS_coord_nodo_fin[1].ToString());
                                    subItem_local2.Description = "coordinata Y del nodo 3D";
                                    subItem_local2.Tag = "no";

                                    subItem_local2 = subItem_local.AddChildItem(PropertyItemType.PropertyItemString, "Z [m]", trave.CDS_coord_nodo_fin[2].ToString());
                                    subItem_local2.Description = "coordinata Z del nodo 3D";
                                    subItem_local2.Tag = "no";
                                }
                                catch { }
                            }
                            // Node elevations from CDS_Alt appear only for type 0.
                            if (Progetto.stampe_import_tipo == 0 && Progetto.stampe_import_tipo != 8)
                            {
                                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "quota nodo in. [m]", trave.CDS_Alt[0]);
                                subItem_local.Tag = "no";
                                subItem_local.Description = "Quota nodo spaz. iniziale asta nell'input  " + importa_tipo + ".\n Dato non modificabile";
                                subItem_local.ReadOnly = true;

                                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "quota nodo fin. [m]", trave.CDS_Alt[1]);
                                subItem_local.Tag = "no";
                                subItem_local.Description = "Quota nodo spaz. finale asta nell'input  " + importa_tipo + ".\n Dato non modificabile";
                                subItem_local.ReadOnly = true;
                            }
                            // Type 5 adds the SND combinations option, with SI as 1 and NO as 0.
                            if (Progetto.stampe_import_tipo == 5)
                            {
                                //opzione combo snd
                                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "Importa cmb. SND", trave.CDS_modest_snd);
                                subItem_local.Tag = ("CDS_modest_snd");
                                subItem_local.Constraints.Add("SI", 1);
                                subItem_local.Constraints.Add("NO", 0);
                                subItem_local.Value = trave.CDS_modest_snd;
                                subItem_local.Description = "Opzione per importare anche i carichi relativi alle combinazioni SND (spettro non dissipativo).\n";
                                subItem_local.Description += "In generale vanno tenuti in conto per le connessioni non dissipative, ";
                                subItem_local.Description += "mentre possono essere trascurati per le connessioni che risultano duttili";
                            }
                        }



                        cat.Expanded = true;

                    }
                }
            }

            //verifica solaio

            if (trave.carico_solaio_opt >= 0 && trave.tag != "trave_appoggi")
            {
                cat = PG1.AddCategory("verifica trave solaio/tipo input carichi");
                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "tipo input carichi", trave.carico_solaio_opt);
                subItem_local.Tag = "carico_solaio_opt";
                subItem_local.Description = "Consente di scegliere il tipo di input dei carichi:\n";
                subItem_local.Description += "diretto : viene effettuata la sola verifica del nodo con sollecitazioni assegnate/importate (in 'carichi trave')\n\n";
                subItem_local.Description += "solaio : vengono assegnati i carichi distribuiti tipo solaio.\n Viene effettuata la verifica SLU e SLE della trave (opzionale) ";
                subItem_local.Description += "e calcolate in automatico le sollecitazioni per la verifica del nodo.";

                subItem_local.Constraints.Add("diretto", 0);
                subItem_local.Constraints.Add("solaio", 1);
                subItem_local.Value = trave.carico_solaio_opt;

                cat.Expanded = true;



            }



            //opzioni carichi
            if (trave.carichi_show == 1 && trave.carichi_opt_verifica_show_categ == 1 && trave.carico_solaio_opt < 1)
            {
                cat = PG1.AddCategory("opzioni carichi");

                subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "sist. riferimento", trave.Carichi_opt_verifica_rif);
                subItem_local.Tag = "Carichi_opt_verifica_rif";
                subItem_local.Description = "sistema di riferimento con cui verrà considerata l'opzione dei carichi sull'asta ai fini del calcolo della risultante dei carichi nodali di progetto dell'unione";


                // Without the "|SistRif|" marker only the choice matching the current reference is
                // offered, so it cannot be switched. With the marker, both globale 0 and locale
                // asta 1 are listed. A reference other than 0 or 1 without the marker gets no
                // choices.
                if (trave.pg1_show.Contains("|SistRif|") || trave.Carichi_opt_verifica_rif == 0)
                {
                    subItem_local.Constraints.Add("globale", 0);
                }
                if (trave.pg1_show.Contains("|SistRif|") || trave.Carichi_opt_verifica_rif == 1)
                {
                    subItem_local.Constraints.Add("locale asta", 1);
                }

                subItem_local.Value = trave.Carichi_opt_verifica_rif;

                // Labels follow the reference: local Vx, Vy, N, Mx, My, Mt by default, and global
                // Fx, Fy, Fz, Mx, My, Mz when Carichi_opt_verifica_rif is 0. Each entry of
                // Carichi_opt_verifica_carichi gets one row, using the label at the same index.
                string[] car_desc = { "Vx", "Vy", "N", "Mx", "My", "Mt" };
                if (trave.Carichi_opt_verifica_rif == 0)
                {
                    car_desc = new string[] { "Fx", "Fy", "Fz", "Mx", "My", "Mz" };
                }
                for (i = 0; i < trave.Carichi_opt_verifica_carichi.Length; i++)
                {
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, car_desc[i], trave.Carichi_opt_verifica_carichi[i]);
                    subItem_local.Tag = "Carichi_opt_verifica_carichi_" + i.ToString();
                    subItem_local.Description = "Opzione per il carico " + car_desc[i] + " ai fini della verifica del nodo:\n ";
                    subItem_local.Description += "- completa: considera sempre il carico\n ";
                    subItem_local.Description += "- solo positivo: considera il carico solo se positivo rispetto al sistema locale o globale\n ";
                    subItem_local.Description += "- solo negativo: considera il carico solo se negativo rispetto al sistema locale o globale\n ";
                    subItem_local.Description += "- nessuna: non considera il carico\n ";
                    //tipi
                    for (int u = 0; u < trave.Carichi_opt_verifica_descr.Length; u++)
                    {
                        subItem_local.Constraints.Add(trave.Carichi_opt_verifica_descr[u], u);
                    }
                    subItem_local.Value = trave.Carichi_opt_verifica_carichi[i];


                }
                cat.Expanded = true;
                cat.Expanded = true;
            }
            //===

            if (trave.tipo_materiale == 0)
            {
                //dati materiale se macrocategoria = legno
                clMaterialeLegno materiale = trave.legno;

                // Timber properties are listed only for tipo_materiale 0; other non-steel values
                // show neither this nor the steel categories. The "legno_..." rows show fields of
                // trave.legno, which was set non-null earlier in this method.
                cat = PG1.AddCategory("materiale");

                if (materiale != null)
                {

                    // A classe of "utente", compared in lower case, adds editable nome and
                    // descrizione rows.
                    if (materiale.classe.ToLower() == "utente")
                    {
                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "classificazione", materiale.nome);
                        subItem_local.Tag = "legno_nome";
                        subItem_local.Description = "classificazione o denominazione del legno";

                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "descrizione", materiale.descrizione);
                        subItem_local.Tag = "legno_descrizione";
                        subItem_local.Description = "descrizione";
                    }

                    //famiglia legno
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "famiglia", materiale.famiglia);
                    subItem_local.Tag = "legno_famiglia";
                    subItem_local.Description = "famiglia";
                    // Some rows appear only for famiglia exactly "lamellare": lamella type
                    // (conifere 0, latifoglie 1), mean density, frk, E90,05, G,05 and the two
                    // rolling-shear moduli.
                    if (materiale.famiglia == "lamellare")
                    {
                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "tipo lamelle", materiale.lamellare_famiglia);
                        subItem_local.Tag = "lamellare_famiglia";
                        subItem_local.Constraints.Add("conifere", 0);
                        subItem_local.Constraints.Add("latifoglie", 1);
                        subItem_local.Value = materiale.lamellare_famiglia;
                        subItem_local.Description = "tipo di legno delle lamelle:\n - conifere\n- latifoglie\n\n(dato utile la fine del colaolo dfi fh,k";
                    }
                    //rok
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "massa volumica k [kg/mc]", materiale.rok.ToString());
                    subItem_local.Tag = "legno_rok";
                    subItem_local.Description = "valore caratteristico";
                    if (materiale.famiglia == "lamellare")
                    {
                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "massa volumica m.[kg/mc]", materiale.rom.ToString());
                        subItem_local.Tag = "legno_rom";
                        subItem_local.Description = "valore medio";
                    }
                    //fmk
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "fmk [N/mmq]", materiale.fmk.ToString());
                    subItem_local.Tag = "legno_fmk";
                    subItem_local.Description = "resistenza caratteristica a flessione";
                    //ft0
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "ft0k [N/mmq]", materiale.ft0k.ToString());
                    subItem_local.Tag = "legno_ft0k";
                    subItem_local.Description = "resist. caratteristica a trazione parallela alle fibre";

                    //ft90
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "ft90k [N/mmq]", materiale.ft90k.ToString());
                    subItem_local.Tag = "legno_ft90k";
                    subItem_local.Description = "resist. caratteristica a trazione ortogonale alle fibre";

                    //fc0
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "fc0k [N/mmq]", materiale.fc0k.ToString());
                    subItem_local.Tag = "legno_fc0k";
                    subItem_local.Description = "resist. caratteristica a compressione parallela alle fibre";

                    //fc90
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "fc90k [N/mmq]", materiale.fc90k.ToString());
                    subItem_local.Tag = "legno_fc90k";
                    subItem_local.Description = "resist. caratteristica a compressione ortogonale alle fibre";

                    //fv0
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "fvk [N/mmq]", materiale.fvk.ToString());
                    subItem_local.Tag = "legno_fvk";
                    subItem_local.Description = "resist. caratteristica a taglio parallela alle fibre";

                    //fr
                    if (materiale.famiglia == "lamellare")
                    {
                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "frk [N/mmq]", materiale.frk.ToString());
                        subItem_local.Tag = "legno_frk";
                        subItem_local.Description = "resist. caratteristica a rolling-shear (taglio trasversale)";
                    }
                    //E0,05
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "E0,05 [N/mmq]", materiale.E005.ToString());
                    subItem_local.Tag = "legno_E005";
                    subItem_local.Description = "Modulo elastico parallelo alle fibre";

                    //E0,med
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "E0m [N/mmq]", materiale.E0m.ToString());
                    subItem_local.Tag = "legno_E0m";
                    subItem_local.Description = "Modulo elastico medio parallelo alle fibre";

                    //E90,med
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "E90,m [N/mmq]", materiale.E90m.ToString());
                    subItem_local.Tag = "legno_E90m";
                    subItem_local.Description = "Modulo elastico medio ortogonale alle fibre";

                    if (materiale.famiglia == "lamellare")
                    {
                        //E90,05
                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "E90,05 [N/mmq]", materiale.E9005.ToString());
                        subItem_local.Tag = "legno_E9005";
                        subItem_local.Description = "Modulo elastico caratteristico ortogonale alle fibre";
                    }

                    //Monodimensionali
                    //Gmed
                    subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Gm [N/mmq]", materiale.Gm.ToString());
                    subItem_local.Tag = "legno_Gm";
                    subItem_local.Description = "Modulo elastico tangenziale medio";
                    if (materiale.famiglia == "lamellare")
                    {
                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "G,05 [N/mmq]", materiale.G05.ToString());
                        subItem_local.Tag = "legno_G05";
                        subItem_local.Description = "Modulo elastico tangenziale caratteristico";

                        //Monodimensionali rolling
                        //Gmed
                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Grm [N/mmq]", materiale.Grm.ToString());
                        subItem_local.Tag = "legno_Grm";
                        subItem_local.Description = "Modulo elastico tangenziale medio per rolling-shear";
                        subItem_local = cat.AddChildItem(PropertyItemType.PropertyItemString, "Gr,05 [N/mmq]", materiale.Gr05.ToString());
                        subItem_local.Tag = "legno_Gr05";
                        subItem_local.Description = "Modulo elastico tangenziale caratteristico per rolling-shear";
                    }
                }
                cat.Expanded = true;
                cat.Expanded = false;
            }



            // compila_PG1_parametri is called after all categories above are built. It receives
            // trave.Parametri by reference, so it can replace the instance held by the trave.
            compila_PG1_parametri(ref trave.Parametri, "");



        }
    }
}
