/*
 * Fills an AxPropertyGrid with editable items for a list of parameters, for the stress values of
 * one numbered load on a generic bar, and for the data of a reinforced-concrete bar, and applies a
 * grid edit back onto a generic bar. The fill methods add categories and child items whose Tag
 * strings encode which field and which load or section each item shows. The change method reads
 * the edited name and the item Tag, split on '-', to choose the field to update. It returns a
 * string naming a follow-up action for the caller, or an empty string. Names starting with
 * "asta_acciaio." or "asta_ca." are stripped of that prefix and handed to the matching change
 * method for the sub-bar.
 */
using System;
using System.Collections.Generic;
namespace ixraVel
{
	/// <summary>
	/// Funzioni generiche per la gestione dell'applicazione
	/// </summary>
    internal partial class clFunctionsGen
    {
        /// <summary>
        /// aggiorna <paramref name="PG1"/> con i dati di <paramref name="Parametri"/>
        /// </summary>
        /// <param name="Parametri">lista parametri da visualizzare</param>
        /// <param name="PG1">AxPropertyGrid da aggiornare</param>
        /// <param name="tag">Stringa da mergiare con il <i>tag</i> impostato nei parametri della lista <paramref name="Parametri"/>. I campi vengono merfiati in questo modo: <paramref name="tag"/> + "|" + [<see cref="XtremePropertyGrid.PropertyGridItem"/> creato partendo dalla lista <paramref name="Parametri"/>].Tag</param>
        public static void compila_PG1_Parametri(ref List<clParametro> Parametri, ref AxXtremePropertyGrid.AxPropertyGrid PG1, string mode, string tag, bool bclear)
        {
            // A null or empty list leaves the grid untouched, and no category is added.
            if (Parametri == null)
            {
                return;
            }

            if (Parametri.Count == 0)
            {
                return;
            }


            // categoria holds the name of the last category opened. A new category is opened
            // whenever the name differs from the previous parameter's, so parameters sharing a
            // category but not adjacent in the list end up in repeated categories. A parameter
            // with an empty categoria stays in the category already open.
            string categoria = "";
            string opzioni = "";
            string voce = "";
            string UM = "";

            // This default category is added before any parameter is checked, so it appears even
            // when every parameter is skipped. bclear is not read here, so existing categories are
            // kept.
            XtremePropertyGrid.PropertyGridItem category = PG1.AddCategory("parametri vari");
            try
            {
                XtremePropertyGrid.PropertyGridItem item;
                int i;
                foreach (clParametro p in Parametri)
                {
                    // Parameters with pg equal to 0 are not shown.
                    if (p.pg == 0)
                    {
                        continue;
                    }

                    voce = p.titolo;
                    UM = "";
                    opzioni = "";

                    // The unit is appended in brackets, e.g. titolo "carico" and UM "kN" give the
                    // label "carico [kN]"; p.UM must not be null.
                    if (p.UM.Length > 0) UM = " [" + p.UM + "]";

                    if (p.categoria != categoria)
                    {
                        categoria = p.categoria;
                        category = PG1.AddCategory(categoria);
                        category.Expanded = true;
                    }



                    // opzioni is a two-column array: column 1 is the text shown in the combo and
                    // column 0 the value stored. For example, a row {"1","SI"} adds the constraint
                    // "SI" with value "1" and appends "\n 1 : SI;" to the description.
                    if (p.opzioni != null)
                    {
                        item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.ICombo, voce + UM, p.value);
                        for (i = 0; i < p.opzioni.GetLength(0); i++)
                        {
                            item.Constraints.Add(p.opzioni[i, 1], p.opzioni[i, 0]);
                            opzioni += "\n " + p.opzioni[i, 0] + " : " + p.opzioni[i, 1] + ";";
                        }
                        // The value is set again once the constraint list is filled, so the combo
                        // can match it to one of the choices.
                        item.Value = p.value;
                    }
                    else
                    {
                        item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, voce + UM, p.value);
                    }


                    // An empty tag is replaced on the first parameter, and the replacement holds
                    // for the rest. For example, p.tag "gamma" yields the item tag "param|gamma".
                    if (tag == "") tag = "param";
                    item.Tag = tag + "|" + p.tag;
                    item.Description = p.descrizione + " " + UM + " " + opzioni;
                }
            }
            catch (Exception e)
            {
                // An exception stops the loop and is shown in a message box; items already added
                // stay in the grid.
                System.Windows.Forms.MessageBox.Show("Errore in fase di gestioe parametri:\n" + e.Message, "compila parametri", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            // category is the last one added, so only that one is expanded again here.
            category.Expanded = true;
        }

        /// <summary>
        /// aggiorna <paramref name="PG1"/> con i dati di <paramref name="astagen"/>
        /// </summary>
        /// <param name="tag">il tag di <paramref name="PG1"/> </param>
        /// <param name="astagen">asta di cui riportare i dati in <paramref name="PG1"/></param>
        /// <param name="num_carico">numero della sollecitazione da mostrare; se = 0 viene mostrata la sollecitaazione con numero <paramref name="tag"/></param>
        public static void compila_PG1_astaGen_carichi(ref clAstaGen astagen, int num_carico, ref AxXtremePropertyGrid.AxPropertyGrid PG1, string mode, string tag, bool bclear)
        {
            if (astagen == null)
            {
                return;
            }
            int i = 0;
            string label = "";
            // With num_carico 0 the load number is parsed from tag, e.g. tag "3" shows load 3.
            if (num_carico == 0)
            {
                num_carico = func_converti_string_to_int(tag);
            }


            try
            {

                if (bclear) PG1.Categories.Clear();
                PG1.HelpVisible = true;
                XtremePropertyGrid.PropertyGridItem category = null;
                if (PG1.Categories.Count > 1)
                {
                    category = PG1.Categories[PG1.Categories.Count - 1];
                }

                // The category label carries the bar number, e.g. "sollecitazioni 7".
                label = "sollecitazioni " + astagen.numero;
                category = PG1.AddCategory(label);
                // PG1_change_astaGen recognises this combo through its tag "num_carico_attivo" and
                // uses it to switch to another load or create one.
                XtremePropertyGrid.PropertyGridItem item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.ICombo, "sollecit. num.", num_carico);
                item.Tag = "num_carico_attivo";
                item.Description = "numero carico a cui si riferiscono le sollecitazioni";

                // Creating the list lets the loop and the lookup below run on a bar that has no
                // loads yet.
                if (astagen.Sollecitazioni == null) astagen.Sollecitazioni = new List<clSollecitazioneAstaGen>();


                // "aggiungi nuova" maps to -1, which PG1_change_astaGen treats as a request to
                // create a new load. The existing loads follow, each mapped to its own number.
                label = "aggiungi nuova";
                item.Constraints.Add(label, -1);

                for (i = 0; i < astagen.Sollecitazioni.Count; i++)
                {
                    label = astagen.Sollecitazioni[i].numero.ToString();
                    item.Constraints.Add(label, astagen.Sollecitazioni[i].numero);
                }

                item.Value = num_carico;



                category.Expanded = true;


                // num_sezioni is forced to at least 1 before the section labels are read.
                if (astagen.num_sezioni <= 0) astagen.num_sezioni = 1;
                // If no load with this number exists, only the selector is shown.
                clSollecitazioneAstaGen sforzo = func_find_SollecitazioneAstaGen("", num_carico, ref astagen.Sollecitazioni);
                if (sforzo == null)
                {
                    return;
                }
                // ss holds one label per section, and each label gets its own category.
                string[] ss = astagen.sezioni_get_array();


                for (i = 0; i < ss.Length; i++)
                {
                    // Only Fz is checked. If it has fewer entries than there are sections, the
                    // check fails on the first pass and no section category is added.
                    if (sforzo.Fz.Length < ss.Length)
                    {
                        break;
                    }
                    label = "sezione " + ss[i];
                    category = PG1.AddCategory(label);
                    // The grid label "N" shows Fz and, further down, "Mt" shows Mz.
                    item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "N [kN]", sforzo.Fz[i].ToString());
                    // The tag has the form "SollecitazioneAstaGen_<component>-<load>-<section
                    // index>", e.g. "SollecitazioneAstaGen_Mx-2-0". PG1_change_astaGen splits it
                    // on '-' to find the load (part 1) and the section (part 2).
                    item.Tag = "SollecitazioneAstaGen_Fz-" + sforzo.numero + "-" + i.ToString();
                    item.Description = "sollecitazione di sforzo normale";

                    item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "Vx [kN]", sforzo.Fx[i].ToString());
                    item.Tag = "SollecitazioneAstaGen_Fx-" + sforzo.numero + "-" + i.ToString();
                    item.Description = "sollecitazione di taglio (diretto secondo asse X locale della sezione / base)";
                    item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "Vy [kN]", sforzo.Fy[i].ToString());
                    item.Tag = "SollecitazioneAstaGen_Fy-" + sforzo.numero + "-" + i.ToString();
                    item.Description = "sollecitazione di taglio (diretto secondo asse Y locale della sezione / altezza)";

                    item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "Mx [kNm]", sforzo.Mx[i].ToString());
                    item.Tag = "SollecitazioneAstaGen_Mx-" + sforzo.numero + "-" + i.ToString();
                    item.Description = "Momento Mx (con asse vettore // asse X locale della sezione / base)";
                    item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "My [kNm]", sforzo.My[i].ToString());
                    item.Tag = "SollecitazioneAstaGen_My-" + sforzo.numero + "-" + i.ToString();
                    item.Description = "Momento My (con asse vettore // asse Y locale della sezione / altezza)";


                    item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "Mt [kNm]", sforzo.Mz[i].ToString());
                    item.Tag = "SollecitazioneAstaGen_Mz-" + sforzo.numero + "-" + i.ToString();
                    item.Description = "Momento torcente";

                    category.Expanded = true;
                }


            }
            catch (Exception e)
            {
                // Errors are reported in a message box; items added before the failure remain.
                System.Windows.Forms.MessageBox.Show("Impossibile compilare i dati dei carichi dell'asta in alluminio:\n" + e.Message, "dati asta alluminio", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

        }




     /// <summary>
    /// aggiorna <paramref name="PG1"/> con i dati di <paramref name="asta_ca"/>
    /// </summary>
    /// <param name="mode">indica la modalità di generazione per il PropertyGrid. Inserire "full" se se vuole aggionare anche la prima parte dello stesso</param>
    /// <param name="tag">il tag di <paramref name="PG1"/> </param>
    /// <param name="asta_ca">asta di cui riportare i dati in <paramref name="PG1"/></param>
      public static void compila_PG1_astaCA(ref clAstaCA asta_ca, ref AxXtremePropertyGrid.AxPropertyGrid PG1, string mode, string tag, bool bclear)
        {
            if (asta_ca == null)
            {
                return;
            }
            string categoria = "";
            string opzioni = "";
            int i = 0;
            string UM = "";

            string voce = "";
            // The bar number is used below to build the grid tag.
            int IDnodo = asta_ca.numero;


            if (bclear) PG1.Categories.Clear();
            PG1.HelpVisible = true;
            XtremePropertyGrid.PropertyGridItem category = null;
            // The last existing category is kept so that, outside "full" mode, the concrete fields
            // are appended to it.
            if (PG1.Categories.Count > 0)
            {
                category = PG1.Categories[PG1.Categories.Count - 1];
            }


            XtremePropertyGrid.PropertyGridItem item;
            // In "full" mode the grid tag becomes e.g. "astaCA-5" for bar 5, and the number, name
            // and description are added first. The number is read-only.
            if (mode == "full")
            {
                PG1.Tag = "astaCA-" + IDnodo;
                category = PG1.AddCategory("dati asta c.a.");
                item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "numero", asta_ca.numero);
                item.Tag = "numero";
                item.ReadOnly = true;

                item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "nome", asta_ca.nome);
                item.Tag = "nome";

                item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "descrizione", asta_ca.descrizione);
                item.Tag = "descrizione";
            }
            else
            {
                // Outside "full" mode on an empty grid, a category is still needed to hold the
                // items below.
                if (category == null)
                {
                    category = PG1.AddCategory("dati asta c.a.");
                }
            }


            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.ICombo, "classe cls", asta_ca.cls_classe);
            item.Tag = "cls_classe";
            item.Description = "classe cls";
            // cls_classe is a position in cls_classi, so each combo value is the array index
            // 0..n-1 of its class name.
            for (i = 0; i < asta_ca.cls_classi.Length; i++)
            {
                item.Constraints.Add(asta_ca.cls_classi[i], i);
            }
            item.Value = asta_ca.cls_classe;


            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "fck [N/mm2]", asta_ca.cls_fck.ToString());
            item.Tag = "cls_fck";
            item.Description = "resistenza caratteristica a compressione fck [N/mm2] \n fcm nel caso di provini";
            category.Expanded = true;

            category = PG1.AddCategory("sezione");
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "b [mm]", asta_ca.b);
            item.Tag = "b";
            item.Description = "base della sezione [mm]";


            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "h [mm]", asta_ca.h);
            item.Tag = "h";
            item.Description = "altezza della sezione [mm]";
            category.Expanded = true;

            category = PG1.AddCategory("geometria");
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "L [mm]", asta_ca.L);
            item.Tag = "L";
            item.Description = "lunghezza [mm]";

            // The rotation is shown only when colonna is 0. Its item tag is "Ry", while the value
            // comes from Rxy.
            if(asta_ca.colonna == 0)
            {
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "Ry [°]", asta_ca.Rxy.ToString());
            item.Tag = "Ry";
            item.Description = "Rotazione Ry nel sistema 3D/ nel piano nella rappresentazione in pianta [°]";
            }

            category.Expanded = true;


            // The parameter listing below follows the same rules as compila_PG1_Parametri. Because
            // categoria starts empty, parameters with an empty category are appended to
            // "geometria". There is no try/catch here, so exceptions reach the caller, and
            // asta_ca.Parametri must not be null.
            opzioni = "";
            int j;
            foreach (clParametro p in asta_ca.Parametri)
            {
                if (p.pg == 0)
                {
                    continue;
                }

                voce = p.titolo;
                UM = "";
                opzioni = "";

                // p.UM must not be null; a non-empty unit is appended in brackets to the label.
                if (p.UM.Length > 0) UM = " [" + p.UM + "]";

                if (p.categoria != categoria)
                {
                    categoria = p.categoria;
                    category = PG1.AddCategory(categoria);
                    category.Expanded = true;
                }



                // Column 1 of opzioni is the shown text and column 0 the stored value, as in
                // compila_PG1_Parametri.
                if (p.opzioni != null)
                {
                    item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.ICombo, voce + UM, p.value);
                    for (j = 0; j < p.opzioni.GetLength(0); j++)
                    {
                        item.Constraints.Add(p.opzioni[j, 1], p.opzioni[j, 0]);
                        opzioni += "\n " + p.opzioni[j, 0] + " : " + p.opzioni[j, 1] + ";";
                    }
                    item.Value = p.value;
                }
                else
                {
                    item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, voce + UM, p.value);
                }


                // An empty tag is replaced once and kept for the following parameters, giving item
                // tags such as "param|<p.tag>".
                if (tag == "") tag = "param";
                item.Tag = tag + "|" + p.tag;
                item.Description = p.descrizione + " " + UM + " " + opzioni;
            }
            category.Expanded = true;



            // The punching check is shown only when its object exists and esiste is 0 or more, so
            // a negative esiste hides the section. The combo offers SI = 1 and NO = 0.
            if (asta_ca.verifica_punzonamento != null && asta_ca.verifica_punzonamento.esiste >= 0)
            {
                category = PG1.AddCategory("verifica a punzonamento");
                item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.ICombo, "esegui", asta_ca.verifica_punzonamento.esiste);
                item.Tag = "verifica_punzonamento.esiste";
                item.Description = "verifica_punzonamento.esiste";
                item.Constraints.Add("SI", 1);
                item.Constraints.Add("NO", 0);
                item.Value = asta_ca.verifica_punzonamento.esiste;

                // fck is repeated here with the same tag "cls_fck", so editing either item targets
                // the same field.
                item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.String, "fck [N/mm2]", asta_ca.cls_fck.ToString());
                item.Tag = "cls_fck";
                item.Description = "resistenza caratteristica a compressione fck [N/mm2] \n fcm nel caso di provini";
                category.Expanded = true;


            }



        }




        /// <summary>
        /// aggiorna l'oggetto <paramref name="asta"/> con la variazione dei parametri espressi nella lista <paramref name="PG1"/>
        /// </summary>
        /// <param name="asta">oggetto della classe <see cref="kipLegno.clAstaGen"/> da aggiornare</param>
        /// <param name="voce">valore della voce del <see cref="AxXtremePropertyGrid.AxPropertyGrid"/>  da aggiornare, per compretere il tipo di variabile da cambiare</param>
        /// <param name="value">dati di tipo object da inserire in asta</param>
        /// <param name="e">l'oggetto  <see cref="AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent"/> riferito al <see cref="AxXtremePropertyGrid.AxPropertyGrid"/> che si sta modificando</param>
        public static string PG1_change_astaGen(ref clAstaGen asta, string voce, object value, ref clUnione unione, ref AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            // ret stays empty for most field edits; only some cases below set a follow-up command.
            string ret = "";
            if ((asta == null))
            {
                return "";
            }
            int ival = 0;
            double dval = 0;
            string tag = "";

            // Without an event the tag is empty and sTag has one element, so the load-edit branch,
            // which needs more than two parts, is never taken.
            if (e != null) tag = e.item.Tag.ToString();
            string[] sTag = tag.Split('-');

            // An edit aimed at a missing sub-bar returns "" with no change. An "asta_legno." name
            // that passes this guard matches no case below and also returns "".
            if (voce.StartsWith("asta_acciaio.") && asta.asta_acciaio == null)
            {
                return "";
            }
            if (voce.StartsWith("asta_ca.") && asta.asta_ca == null)
            {
                return "";
            }
            if (voce.StartsWith("asta_legno.") && asta.asta_legno == null)
            {
                return "";
            }


            if (voce.StartsWith("asta_acciaio."))
            {
                // Replace removes every occurrence of the prefix, not just the leading one, before
                // the name is passed on.
                voce = voce.Replace("asta_acciaio.", "");
                return clFunctionsGen.PG1_change_astaAcciaio(ref asta.asta_acciaio, voce, value, ref e);

            }
            else if (voce.StartsWith("asta_ca."))
            {
                voce = voce.Replace("asta_ca.", "");
                return clFunctionsGen.PG1_change_astaCA(ref asta.asta_ca, voce, value, ref unione, ref e);
            }

            else if (voce == "num_carico_attivo" && value.ToString() == "-1")
            {
                clSollecitazioneAstaGen s = asta.sollecitazione_add_new();
                return "compila_PG1_sollecitazione-" + s.numero.ToString();

            }
            else if (voce == "num_carico_attivo")
            {
                // Selecting an existing load changes no data; it only returns the number to
                // redisplay.
                return "compila_PG1_sollecitazione-" + value.ToString();

            }
            else if (voce.StartsWith("SollecitazioneAstaGen_") && sTag.Length > 2)
            {
                voce = voce.Replace("SollecitazioneAstaGen_", "");
                int n = func_converti_string_to_int(sTag[1]);
                clSollecitazioneAstaGen sforzo = func_find_SollecitazioneAstaGen("", n, ref asta.Sollecitazioni);
                // If the load is missing or the index is not below num_sezioni, nothing changes
                // and the caller is asked to redisplay that load.
                if (sforzo == null)
                {
                    return "compila_PG1_sollecitazione-" + sTag[1];
                }

                int index = func_converti_string_to_int(sTag[2]);
                if (index >= sforzo.num_sezioni)
                {
                    return "compila_PG1_sollecitazione-" + sTag[1].ToString();
                }

                // The edited value is parsed as a double and applied to the component picked by
                // voce; a voce matching no component writes nothing but still returns the check
                // command.
                dval = func_converti_string_to_db(value.ToString());

                switch (voce)
                {
                    case "Fz":
                        // Editing Fz at section 0 first copies the value into every section. For
                        // example, Fz {1,2,3} with 5 entered at index 0 becomes {5,5,5}. At any
                        // other index only that section changes.
                        if (index == 0)
                        {
                            for (ival = 0; ival < sforzo.Fz.Length; ival++)
                            {
                                sforzo.Fz[ival] = dval;
                            }
                        }

                        sforzo.Fz[index] = dval;
                        break;
                    case "Fx":
                        sforzo.Fx[index] = dval;
                        break;
                    case "Fy":
                        sforzo.Fy[index] = dval;
                        break;
                    case "Mx":
                        sforzo.Mx[index] = dval;
                        break;
                    case "My":
                        sforzo.My[index] = dval;
                        break;
                    case "Mz":
                        sforzo.Mz[index] = dval;
                        break;
                }

                // After a component edit the caller is asked to re-run the check for that load,
                // e.g. "verifica_sollecitazione-2".
                return "verifica_sollecitazione-" + sTag[1];
                
            }

       

            switch (voce)
            {

                // Changes to the description or name return "update_TV". The other fields below
                // return "" unless their value is rejected.
                case "descrizione":
                    try
                    {
                        asta.descrizione = value.ToString();
                        ret = "update_TV";
                    }
                    catch (Exception) { }
                    break;
                case "nome":
                    try
                    {
                        asta.nome = value.ToString();
                        ret = "update_TV";
                    }
                    catch (Exception) { }
                    break;
                case "disegna":
                    try
                    {
                        asta.disegna = func_converti_string_to_int(value.ToString());
                    }
                    catch (Exception) { }
                    break;
                case "esiste":
                    try
                    {
                        asta.esiste = func_converti_string_to_int(value.ToString());
                    }
                    catch (Exception) { }
                    break;
                case "gruppo":
                    try
                    {
                        asta.gruppo = value.ToString();
                    }
                    catch (Exception) { }
                    break;

                case "num_sezioni":
                    try
                    {
                        ival = func_converti_string_to_int(value.ToString());
                        // Values below 1 are rejected with "compila_PG1" and the field keeps its
                        // old value; the break leaves the switch.
                        if (ival < 1)
                        {
                            ret = "compila_PG1";
                            break;
                        }
                        asta.num_sezioni = ival;
                    }
                    catch (Exception) { }
                    break;
                  case "numero":
                    try
                    {
                        ival = func_converti_string_to_int(value.ToString());
                        // Bar numbers below 1 are rejected the same way, returning "compila_PG1"
                        // without changing numero.
                        if (ival < 1)
                        {
                            ret = "compila_PG1";
                            break;
                        }
                        asta.numero = ival;
                    }
                    catch (Exception) { }
                    break;
                  case "tag":
                    try
                    {
                        asta.tag = value.ToString();
                    }
                    catch (Exception) { }
                    break;

                case "tipo_asta":

                    try
                    {
                        // tipo_asta takes any parsed integer; it decides, for example, whether a
                        // length edit reaches the steel sub-bar.
                        ival = func_converti_string_to_int(value.ToString());
                        asta.tipo_asta = ival;
                    }
                    catch (Exception) { }
                    break;



                case "L":
                    try
                    {
                        dval = func_converti_string_to_db(value.ToString());

                        // A negative length is rejected with "compila_PG1".
                        if (dval < 0)
                        {
                            ret = "compila_PG1";
                            break;
                        }

                        // The length is stored only on the steel sub-bar, and only when tipo_asta
                        // is 4; for any other case a valid length changes nothing here.
                        if (asta.asta_acciaio != null && asta.tipo_asta == 4)
                        {
                            asta.asta_acciaio.L = dval;
                        }
                    }
                    catch (Exception) { }
                    break;


            }


            // Returns "" when voce matches no case or the field needs no follow-up.
            return ret;


        }





    }
}
