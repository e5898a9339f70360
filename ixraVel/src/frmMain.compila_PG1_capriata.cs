/*
 * Fills the PG1 property grid with the editable data of one roof truss, one section at a time,
 * chosen by the mode string. The truss is first looked up by number, with Capriata_glob as the
 * fallback. Capriata_glob and UnioneGlob are then pointed at that truss and its general union,
 * which is shared state that other handlers of the form read. Toolbar items are set, verbs and
 * categories are cleared, and compila_msTV runs before any item is added. Each mode branch then
 * adds categories of items, each tagged with a key naming the field it shows. Paths that do not
 * return early end by restoring each category's saved open or closed state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using XtremePropertyGrid;

namespace ixraVel
{
    public partial class frmMain
    {
        /// <summary>
        /// Rebuilds the PG1 property grid for one truss, showing only the section named by mode.
        /// Each item's Tag is the key that edit handling reads back, so a Tag must stay unchanged
        /// unless every reader of that string changes with it. A mode that matches no branch leaves
        /// the grid with no categories. Any exception is caught at the end and shown in a message
        /// box, so the grid can be left half built.
        /// </summary>
        public void compila_PG1_capriata(int num, string mode)
        {

            // Everything from the lookup onward runs inside this try. A failure anywhere, such as
            // an array index out of range while reading a member's offsets, stops building at that
            // item and goes to the message box in the catch, with no rollback of what was already
            // added.
            try
            {



                // cat1 is the category being filled at any moment and is reassigned by every
                // AddCategory call, so setting Expanded has to happen before the next category
                // replaces it. cat2 is used only for the per-member categories of the fire
                // section.
                PropertyGridItem cat1;
                PropertyGridItem cat2;
                // itm is the item just added and is reused for every field. itmX and itmP are the
                // second and third levels used under row items in the load condition and
                // combination sections, where a header row carries child items.
                PropertyGridItem itm;
                PropertyGridItem itmX;
                PropertyGridItem itmP;



                // cap is the truss that every branch reads from. It can stay null only on the
                // paths that return before the grid is touched.
                clCapriata cap = null;
                // A positive num is looked up in the capriate list. When nothing is found and num
                // is zero or negative, the truss held in Capriata_glob is used and num takes its
                // number. This keeps the grid Tag and the lookup at the next step pointing at that
                // same truss.
                cap = clFunctionsGen.find_capriata("", num, ref capriate);
                // Both conditions must hold for the fallback. For example, if the lookup with num
                // = 0 returns null and Capriata_glob has numero 4, the grid shows truss 4. A
                // lookup that fails for num = 5 skips this block and returns at the next check.
                if (cap == null && num <= 0)
                {
                    // With no global truss to fall back on, the method returns before any toolbar,
                    // grid or global change.
                    if (Capriata_glob == null) return;
                    cap = Capriata_glob;
                    // After this assignment, the grid Tag built further down reads "mode-4" rather
                    // than "mode-0" in the example above.
                    num = Capriata_glob.numero;
                }
                // A positive num with no matching truss returns silently before the grid is
                // touched, so the previous content stays on screen.
                if (cap == null) return;

                // The loads-display button is shown for every truss section, whatever the mode.
                tsbleft_showCarichiPF.Visible = true;
                // CheckOnClick makes the button flip its Checked state on each click, and that
                // change raises the CheckedChanged event wired on the next line.
                tsbleft_showCarichiPF.CheckOnClick = true;
                tsbleft_showCarichiPF.CheckedChanged += new EventHandler(tsbleft_showCarichiPF_CheckedChanged);

                // tsbSolai_onoff is made visible for every truss section, like the button above,
                // and nothing here hides it again.
                tsbSolai_onoff.Visible = true;

                // num may have been replaced by the global truss's own number above, so this
                // lookup searches the list for that truss again.
                Capriata_glob = clFunctionsGen.find_capriata("", num, ref capriate);

                UnioneGlob = new clUnione();
                UnioneGlob = cap.unione0;
                // UnioneGlob now refers to this truss's general union and records which truss owns
                // it.
                UnioneGlob.capriata_num = cap.numero;

                // i is the shared index of all the constraint loops below. app holds each number
                // shown after unit conversion or rounding, and it is also the psi fallback value
                // in the load condition section.
                int i;
                double app;


                // butPG1 and buttonPG1 are hidden for every truss section, and nothing in this
                // method shows them again.
                butPG1.Visible = false;
                buttonPG1.Visible = false;


                // Verbs and categories are cleared before anything is added. Without this, items
                // from the previously shown section would pile up in the grid. Verbs are added
                // again only in the geometry section.
                PG1.Verbs.Clear();




                // compila_msTV receives the mode and the number of the truss actually found. It
                // runs before the categories are cleared on the next line.
                compila_msTV(mode, cap.numero);
                // Every branch below starts from an empty grid. Categories added by an earlier
                // call, for another truss or mode, do not survive this call.
                PG1.Categories.Clear();
                // HelpVisible turns on the help area, where the Description text set on each item
                // below is shown for the selected item.
                PG1.HelpVisible = true;
                PG1.Visible = true;

                // str, str1 and ud_m are scratch strings reused across branches for labels,
                // descriptions and unit suffixes such as "[mm]". None of them keeps a value from
                // one branch to the next that is relied on.
                string str, str1, ud_m;
                clUnione unione;

                // The local unione falls back to an empty clUnione when the truss has none. The
                // sections below read their values from this variable.
                unione = cap.unione0;
                // The fire, connection and plate branches assign unione = cap.unione0 again, so
                // only the other branches use the empty clUnione set here when the truss has no
                // union.
                if (unione == null)
                    unione = new clUnione();

                // The grid Tag has the form "mode-num", for example "capriata_parametri-3". It is
                // set before the connector branches, and those branches overwrite it with the bare
                // mode.
                PG1.Tag = (mode + "-" + num.ToString());


                // The connector modes hand the whole grid to compila_PG1_connettore instead of
                // building items here.
                if (mode == "capriata_connettori")
                {
                    PG1.Tag = mode;
                    // The pseudo-numbers 999 and 998 select the connector pages. The return skips
                    // the category-state restore at the end.
                    compila_PG1_connettore(999, 999);
                    return;
                }

                // This branch differs from the one above only in passing 998 to
                // compila_PG1_connettore. It too returns before the category-state restore at the
                // end.
                if (mode == "capriata_connettore_appoggi")
                {
                    PG1.Tag = mode;
                    compila_PG1_connettore(998, 998);   //999=unione generale
                    return;
                }


                // The general data section builds seven categories in this order: identification,
                // calculation parameters, report printing, notes, prescriptions, memos and drawing
                // parameters. Each is expanded right after its items are added.
                if (mode == "capriata_dati_generali")
                {

                    // The category title carries the truss number, for example "Dati generali
                    // capriata n.3" for truss 3.
                    cat1 = PG1.AddCategory("Dati generali capriata n." + cap.numero.ToString());
                    // The number is offered as a string item, so an edit arrives as text under the
                    // Tag "numero", not as an integer.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "numero", cap.numero.ToString());
                    itm.Tag = "numero";
                    itm.Description = "numero capriata";

                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "descrizione", cap.descrizione);
                    itm.Tag = "descrizione";
                    itm.Description = "descrizione ";

                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "nome", cap.nome);
                    itm.Tag = "nome";
                    itm.Description = "nome ";

                    // Expanded is set before cat1 is reused. Once cat1 points at the next
                    // category, the previous one can no longer be reached through it. The
                    // saved-state call at the end runs after all these settings.
                    cat1.Expanded = true;


                    //---- parametri calcolo -------

                    cat1 = PG1.AddCategory("Parametri di calcolo");


                    // The item is created with cap.unione0.Norma, and its Value is set again after
                    // the choices exist. For example, Norma 2 selects the name at index 2 of
                    // NOrme, which is the third entry.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "Norma", cap.unione0.Norma);
                    itm.Tag = "Norma";
                    // Each standard is offered with its index in NOrme as its value, so Norma is
                    // stored as an index into that array.
                    for (i = 0; i < unione.NOrme.Length; i++)
                    {
                        itm.Constraints.Add(unione.NOrme[i], i);
                    }
                    // Value is reassigned after the choices are added so that the enum can match
                    // it against the value of one of them.
                    itm.Value = unione.Norma;
                    itm.Description = "Norma di riferimento";






                    //--------- colonna NTC2018 -------------
                    if (unione.Norma == 2) //DM2018
                    {
                        // Colonna A and colonna B map to 0 and 1.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "col. coef.parz.", unione.colonna2018);
                        // colonna2018 and the items that follow in this block exist only for Norma
                        // 2. Any other standard shows just the Norma item in this category.
                        itm.Tag = "colonna2018";
                        itm.Constraints.Add("A", 0);
                        itm.Constraints.Add("B", 1);
                        itm.Value = unione.colonna2018;
                        itm.Description = "Colonna Tab. 4.4.III NTC 2018 per coeff. sicurezza parziali materiali legno";


                        //-------- parametri sismici --------
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "gM,sism", unione.gM_sism_2018);
                        // gM_sism_2018 stores 0 for the fundamental-combination coefficients and 1
                        // for the exceptional ones, following the order of the two choices added
                        // below.
                        itm.Tag = "gM_sism_2018";
                        // The description is built by appending lines, and the "\n" characters
                        // break it into separate lines in the help area.
                        itm.Description = "coeff. paziali di sicurezza da assumere per le combinazioni sismiche (rif. Tabella 4.4.III NTC 2018):\n";
                        itm.Description += "utilizza i coeff. delle combinazioni fondamentali o eccezionali \n";
                        itm.Description += "vedi 7.3.6.1 ELEMENTI STRUTTURALI (ST) -> VERIFICHE DI RESISTENZA (RES)";
                        itm.Constraints.Add("comb. fondam.", 0);
                        itm.Constraints.Add("comb. eccez.", 1);
                        itm.Value = unione.gM_sism_2018;


                        //---- classe di servizio
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "classe di servizio", unione.classe_servizio);
                        // The item is created with classe_servizio before the loop adds the three
                        // choices, and Value is set again after them.
                        itm.Tag = "classe_servizio";
                        // Service classes 1 to 3 are offered with values equal to their labels, so
                        // class 2 is stored as 2, not as an index.
                        for (i = 1; i < 4; i++)
                        {
                            itm.Constraints.Add(i.ToString(), i);
                        }
                        itm.Value = unione.classe_servizio;
                        itm.Description = "classe di servizio";

                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "duttilità richiesta", unione.duttilita_richiesta);
                        // duttilita_richiesta takes 0, 1 or 2 for the three named levels, plus -1
                        // for the "---" choice added last.
                        itm.Tag = "duttilita_richiesta";
                        itm.Description = "livello di duttilità richiesto per le unioni (rif. Tabella 7.7.I NTC 2008):\n";
                        itm.Description += "- non verifica : non effettua la verifica di duttilità\n";
                        itm.Description += "- bassa/ridotta : sollecitazioni calcolate con q <= 2.5 (portali iperstatici)\n";
                        itm.Description += "- duttile : sollecitazioni calcolate con q <= 4.0 (portali iperstatici)\n";

                        itm.Constraints.Add("non richiesta", 0);
                        itm.Constraints.Add("bassa/ridotta", 1);
                        itm.Constraints.Add("duttile", 2);
                        // The "---" choice with value -1 lets a stored -1 match an entry in the
                        // list.
                        itm.Constraints.Add("---", -1);
                        itm.Value = unione.duttilita_richiesta;



                        if (unione.Norma == 2)
                        {
                            // gRd is edited as text, so the edit handler has to parse it back into
                            // a number.
                            itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "sovra.res. gRd", unione.gRd.ToString());
                            // This item and the one in the calculation options section both show
                            // unione.gRd under the same Tag "gRd". The value is converted to text
                            // for display.
                            itm.Tag = "gRd";
                            itm.Description = "fattore di sovraresistenza richiesto per le unioni (rif. Tabella 7.2.I NTC 2018):\n";
                            itm.Description += "- la sovraresistenza è richiesta per le unioni considerate non duttili\n";
                            itm.Description += "- se si progetta una unione NON duttile e le sollecitazioni sono state ricavate da un'analisi con fattore di struttura q>1,5 ";
                            itm.Description += "si può assegnare il valore in Tab. 7.2.I \n  - 1.6 in CD'A'\n  - 1.3 in CD'B'\n\n";
                            itm.Description += "- negli altri casi è possibile assegnate il valore 1\n\nla verifica di sovraresistenza verrà effettuata solo per unioni che:\n ";
                            itm.Description += "1. sono soggette a sollecitazioni sismiche (autom.)\n ";
                            itm.Description += "2. gRd > 1\n ";
                        }

                        // beta_cicl_sism is shown as text like gRd. Because it sits inside the
                        // Norma 2 block, other standards do not show it in this section.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "beta,cicl", unione.beta_cicl_sism.ToString());
                        itm.Tag = "beta_cicl_sism";
                        itm.Description = "fattore di riduzione della resistenza del materiale per degrado per deformazioni cicliche delle unioni dissipative (7.7.6 NTC 2018).\n";
                        itm.Description += "\n Valore utilizzato solo per connessioni progettate come dissipative";
                    }
                    // This Expanded applies to the calculation parameters category whether or not
                    // the Norma 2 items were added to it.
                    cat1.Expanded = true;

                    //-------- stampa relazione di calcolo ------
                    cat1 = PG1.AddCategory("stampa relazione di calcolo");
                    // stampa_relazione stores one of the values 0 to 3, one for each of the four
                    // choices.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "stampa unica", unione.stampa_relazione);
                    itm.Tag = "stampa_relazione";
                    itm.Description = "inserisce la relazione di calcolo della capriata e delle unioni nella relazione unica";
                    itm.Constraints.Add("NO", 0);
                    itm.Constraints.Add("SI (tutto)", 1);
                    itm.Constraints.Add("Solo unioni", 2);
                    itm.Constraints.Add("Solo travi", 3);
                    itm.Value = unione.stampa_relazione;

                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "Comb. Tab. Verifica", unione.stampa_num_max_verifiche);
                    itm.Tag = "stampa_num_max_verifiche";
                    // The description has two lines, one for each of the two choices offered below
                    // when the stored value is not negative.
                    itm.Description = "Il tabulato di verifica riporta i dati relativi a\n- TUTTE le combinazioni di calcolo verificate\n- solo la combinazione più gravosa (INVILUPPO) ";
                    // A non-negative value offers "Tutte"=0 and "Inviluppo"=1. A negative value
                    // offers only "Inviluppo" with value -1, so the stored -1 still matches an
                    // entry.
                    if (unione.stampa_num_max_verifiche >= 0)
                    {
                        itm.Constraints.Add("Tutte", 0);
                        itm.Constraints.Add("Inviluppo", 1);
                    }
                    else
                        itm.Constraints.Add("Inviluppo", -1);
                    itm.Value = unione.stampa_num_max_verifiche;

                    // This is a numeric item, where 0 means print all.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemNumber, "num.max soll. stampe", unione.carichi_nodo_stampa_num_max);
                    // The item is numeric, so its value is kept as a number and not as text.
                    itm.Tag = "carichi_nodo_stampa_num_max";
                    itm.Description = "Indica il numero massimo di combinazioni di carichi da stampare nei tabulati delle sollecitazioni nodali o delle aste.\n";
                    itm.Description += "0 = stampa tutte le sollecitazioni";


                    cat1.Expanded = true;

                    //------- note ----
                    cat1 = PG1.AddCategory("Note");
                    // The multiline notes item shows unione.note as it is, line breaks included.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemMultilineString, "note", unione.note);
                    itm.Tag = "note";
                    itm.Description = "note";
                    // The height in pixels makes the multiline notes box larger than the
                    // prescrizioni and appunti boxes, which use 50.
                    itm.Height = 100;
                    // note_stampa takes 0 to 3, and 3 is the choice whose label joins those of
                    // choices 1 and 2.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "stampa note", unione.note_stampa);
                    itm.Tag = "note_stampa";
                    itm.Description = "Imposta se le note devono essere stampate o meno nel tabulato di calcolo (relazione) e/o esecutivo 2D";
                    itm.Constraints.Add("NO", 0);
                    itm.Constraints.Add("relazione", 1);
                    itm.Constraints.Add("esecutivo", 2);
                    itm.Constraints.Add("esec+relaz.", 3);
                    itm.Value = unione.note_stampa;


                    cat1.Expanded = true;

                    //------- prescrizione di calcolo ----
                    cat1 = PG1.AddCategory("prescrizioni");
                    // Prescriptions use a multiline item like notes, but with height 50.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemMultilineString, "prescrizioni", unione.prescrizioni);
                    itm.Tag = "prescrizioni";
                    itm.Description = "prescrizioni";
                    itm.Height = 50;
                    // prescrizioni_stampa uses the same four values and labels as note_stampa.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "stampa prescr.", unione.prescrizioni_stampa);
                    itm.Tag = "prescrizioni_stampa";
                    itm.Description = "Imposta se le prescrizioni devono essere stampate o meno nel tabulato di calcolo (relazione) e/o esecutivo 2D";
                    itm.Constraints.Add("NO", 0);
                    itm.Constraints.Add("relazione", 1);
                    itm.Constraints.Add("esecutivo", 2);
                    itm.Constraints.Add("esec+relaz.", 3);
                    itm.Value = unione.prescrizioni_stampa;


                    cat1.Expanded = true;

                    //------- appunti e promemoria ----
                    cat1 = PG1.AddCategory("appunti e promemoria");
                    // Memos have no print switch in this section, unlike notes and prescriptions.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemMultilineString, "appunti", unione.appunti);
                    itm.Tag = "appunti";
                    itm.Description = "appunti che verranno riportati come promemoria nel report dei controlli a video";
                    itm.Height = 50;
                    cat1.Expanded = true;


                    //-------------- parametri disegno ---------
                    cat1 = PG1.AddCategory("Parametri di disegno");

                    // stampa_dxf_tavole is a 0/1 switch with "NO" = 0 and "SI" = 1.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "assembla tav.", unione.stampa_dxf_tavole);
                    itm.Tag = "stampa_dxf_tavole";
                    itm.Description = "Stampa l'esecutivo 2D delle unioni nella tavola generale";
                    itm.Constraints.Add("NO", 0);
                    itm.Constraints.Add("SI", 1);
                    itm.Value = unione.stampa_dxf_tavole;
                    cat1.Expanded = true;




                }

                // The calculation options section repeats the report, notes, prescriptions, memos
                // and drawing categories of the general data section. It reads the same unione
                // fields under the same Tags, so the two sections show the same stored values.
                if (mode == "capriata_opt_calcolo")
                {


                    //---- opzioni di calcolo -------
                    cat1 = PG1.AddCategory("Opz. Calcolo sollecitazioni n." + cap.numero.ToString());

                    // This value decides whether the seismic block below is built. Only 2, meaning
                    // import from an external project, shows gRd and beta,cicl here.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "origine sollecitazioni", cap.opt_sollecitazioni);
                    // Unlike the union fields around it, this option is read from and stored on
                    // the truss itself.
                    itm.Tag = "opt_sollecitazioni";
                    itm.Constraints.Add("calc.autom.carichi", 0);
                    itm.Constraints.Add("esplicite", 1);
                    itm.Constraints.Add("import prog. esterno", 2);
                    // Value is set again after the three choices 0, 1 and 2 are added.
                    itm.Value = cap.opt_sollecitazioni;
                    itm.Description = "Opzione per il calcolo delle sollecitazioni da usare nella verifica delle aste e delle unioni:\n";
                    itm.Description += "-esplicite: sollecitazioni assegnate esplicitamente (solo progetto unioni)\n";
                    itm.Description += "-calc.autom.carichi: sollecitazioni calcolate in automatico in base ai carichi sulle aste (verifica aste + unioni)\n";
                    itm.Description += "-import prog. esterno: sollecitazioni importate automaticamente da progetto esterno (solo progetto unioni)\n";


                    //-------- parametri sismici --------
                    if (cap.opt_sollecitazioni == 2)
                    {
                        // Within the import option, gRd appears only for Norma 2, while beta,cicl
                        // below it appears for any standard.
                        if (unione.Norma == 2)
                        {
                            itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "sovra.res. gRd", unione.gRd.ToString());
                            itm.Tag = "gRd";
                            itm.Description = "fattore di sovraresistenza richiesto per le unioni (rif. Tabella 7.2.I NTC 2018):\n";
                            itm.Description += "- la sovraresistenza è richiesta per le unioni considerate non duttili\n";
                            itm.Description += "- se si progetta una unione NON duttile e le sollecitazioni sono state ricavate da un'analisi con fattore di struttura q>1,5 ";
                            itm.Description += "si può assegnare il valore in Tab. 7.2.I \n  - 1.6 in CD'A'\n  - 1.3 in CD'B'\n\n";
                            itm.Description += "- negli altri casi è possibile assegnate il valore 1\n\nla verifica di sovraresistenza verrà effettuata solo per unioni che:\n ";
                            itm.Description += "1. sono soggette a sollecitazioni sismiche (autom.)\n ";
                            itm.Description += "2. gRd > 1\n ";
                        }

                        // This beta,cicl item has the same Tag and source as in the general data
                        // section.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "beta,cicl", unione.beta_cicl_sism.ToString());
                        itm.Tag = "beta_cicl_sism";
                        itm.Description = "fattore di riduzione della resistenza del materiale per degrado per deformazioni cicliche delle unioni dissipative (7.7.6 NTC 2018).\n";
                        itm.Description += "\n Valore utilizzato solo per connessioni progettate come dissipative";


                    }



                    // opt_tratti_rigidi is a 0/1 switch on the truss and is shown whatever
                    // opt_sollecitazioni is.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "tratti rigidi", cap.opt_tratti_rigidi);
                    itm.Tag = "opt_tratti_rigidi";
                    itm.Constraints.Add("NO", 0);
                    itm.Constraints.Add("SI", 1);
                    itm.Value = cap.opt_tratti_rigidi;
                    itm.Description = "Opzione per tener conto dei tratti rigidi delle aste (distanza tra punto iniziale/finale e nodo 3D iniziale/finale) ";
                    itm.Description += "nella determinazione delle sollecitazioni di verifica aste\n";


                    cat1.Expanded = true;


                    //-------- stampa relazione di calcolo ------
                    cat1 = PG1.AddCategory("stampa relazione di calcolo");
                    // From here on, the categories match those of the general data section item
                    // for item, including the handling of a negative stampa_num_max_verifiche.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "stampa unica", unione.stampa_relazione);
                    itm.Tag = "stampa_relazione";
                    itm.Description = "inserisce la relazione di calcolo della capriata e delle unioni nella relazione unica";
                    itm.Constraints.Add("NO", 0);
                    itm.Constraints.Add("SI (tutto)", 1);
                    itm.Constraints.Add("Solo unioni", 2);
                    itm.Constraints.Add("Solo travi", 3);
                    itm.Value = unione.stampa_relazione;

                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "Comb. Tab. Verifica", unione.stampa_num_max_verifiche);
                    itm.Tag = "stampa_num_max_verifiche";
                    itm.Description = "Il tabulato di verifica riporta i dati relativi a\n- TUTTE le combinazioni di calcolo verificate\n- solo la combinazione più gravosa (INVILUPPO) ";
                    if (unione.stampa_num_max_verifiche >= 0)
                    {
                        itm.Constraints.Add("Tutte", 0);
                        itm.Constraints.Add("Inviluppo", 1);
                    }
                    else
                        itm.Constraints.Add("Inviluppo", -1);
                    itm.Value = unione.stampa_num_max_verifiche;

                    // As in the general data section, a value of 0 here stands for no limit on the
                    // printed combinations.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemNumber, "num.max soll. stampe", unione.carichi_nodo_stampa_num_max);
                    itm.Tag = "carichi_nodo_stampa_num_max";
                    itm.Description = "Indica il numero massimo di combinazioni di carichi da stampare nei tabulati delle sollecitazioni nodali o delle aste.\n";
                    itm.Description += "0 = stampa tutte le sollecitazioni";


                    cat1.Expanded = true;

                    //------- note ----
                    cat1 = PG1.AddCategory("Note");
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemMultilineString, "note", unione.note);
                    itm.Tag = "note";
                    itm.Description = "note";
                    // The notes box is 100 pixels high here too, so the two sections lay notes out
                    // the same way.
                    itm.Height = 100;
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "stampa note", unione.note_stampa);
                    itm.Tag = "note_stampa";
                    itm.Description = "Imposta se le note devono essere stampate o meno nel tabulato di calcolo (relazione) e/o esecutivo 2D";
                    itm.Constraints.Add("NO", 0);
                    itm.Constraints.Add("relazione", 1);
                    itm.Constraints.Add("esecutivo", 2);
                    itm.Constraints.Add("esec+relaz.", 3);
                    itm.Value = unione.note_stampa;


                    cat1.Expanded = true;

                    //------- prescrizione di calcolo ----
                    cat1 = PG1.AddCategory("prescrizioni");
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemMultilineString, "prescrizioni", unione.prescrizioni);
                    itm.Tag = "prescrizioni";
                    itm.Description = "prescrizioni";
                    itm.Height = 50;
                    // The prescription print switch offers the same four choices as the note print
                    // switch above.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "stampa prescr.", unione.prescrizioni_stampa);
                    itm.Tag = "prescrizioni_stampa";
                    itm.Description = "Imposta se le prescrizioni devono essere stampate o meno nel tabulato di calcolo (relazione) e/o esecutivo 2D";
                    itm.Constraints.Add("NO", 0);
                    itm.Constraints.Add("relazione", 1);
                    itm.Constraints.Add("esecutivo", 2);
                    itm.Constraints.Add("esec+relaz.", 3);
                    itm.Value = unione.prescrizioni_stampa;

                    cat1.Expanded = true;





                    //------- appunti e promemoria ----
                    cat1 = PG1.AddCategory("appunti e promemoria");
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemMultilineString, "appunti", unione.appunti);
                    itm.Tag = "appunti";
                    itm.Description = "appunti che verranno riportati come promemoria nel report dei controlli a video";
                    itm.Height = 50;
                    cat1.Expanded = true;




                    //-------------- parametri disegno ---------
                    cat1 = PG1.AddCategory("Parametri di disegno");

                    // The drawing switch closes the section in the same way as in the general data
                    // section.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "assembla tav.", unione.stampa_dxf_tavole);
                    itm.Tag = "stampa_dxf_tavole";
                    itm.Description = "Stampa l'esecutivo 2D delle unioni nella tavola generale";
                    itm.Constraints.Add("NO", 0);
                    itm.Constraints.Add("SI", 1);
                    itm.Value = unione.stampa_dxf_tavole;
                    cat1.Expanded = true;




                }


                // The parameters section covers the truss type, overall geometry, default section
                // and material, and one category for each member group: tie beam, rafters, king
                // post, struts, ridge beam and lateral braces. tipo decides which of these extra
                // items appear.
                if (mode == "capriata_parametri")
                {



                    //----------- dati generali ---------
                    cat1 = PG1.AddCategory("tipologia");

                    // The type item is created with cap.tipo, and its Value is set again once the
                    // choices are in place.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "tipologia", cap.tipo);
                    itm.Tag = "tipo";
                    // The type index in cap.tipi is the stored value. Type 0 and type 1 change
                    // which geometry, rafter and strut items appear further down.
                    for (i = 0; i < cap.tipi.Length; i++)
                        itm.Constraints.Add(cap.tipi[i], i);
                    // With tipi holding, for example, three names, tipo can be 0, 1 or 2. The
                    // later tests only look at 0 and 1.
                    itm.Value = cap.tipo;
                    cat1.Expanded = true;


                    //-------------------- Geometria -------------

                    cat1 = PG1.AddCategory("geometria capriata " + cap.numero.ToString());


                    // The dimension-reference choice exists only for type 0. Type 1 goes straight
                    // to H and L.
                    if (cap.tipo == 0) // capriata semplice
                    {
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "riferimento", cap.riferimento_dimensioni);
                        itm.Tag = "riferimento_dimensioni";
                        itm.Constraints.Add("inters. assi", 0);
                        itm.Constraints.Add("ingombro tot.", 1);
                        itm.Value = cap.riferimento_dimensioni;
                        itm.Description = "riferimento delle dimensioni B,H : ";
                        itm.Description += "\n- assi: riferite all'intersezione assi \ningombro tot: indicano l'ingombro totale della capriata";
                        itm.Description += "\n\n Il dimensionamento è effettuato in automatico in base a questi dati";
                    }

                    //------
                    app = cap.H / 10;
                    // H is divided by 10 for the cm label but not rounded, so a stored 3500 shows
                    // as 350 and 3505 shows as 350.5.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "H [cm]", app.ToString());
                    itm.Tag = "H";
                    itm.Description = "altezza capriata:\n misurata all'intersezione degli assi";
                    //------
                    app = cap.L / 10;
                    // L follows the same conversion, so a stored 12000 shows as 1200 on the cm
                    // label.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "L [cm]", app.ToString());
                    itm.Tag = "L";
                    itm.Description = "lunghezza della capriata\n misurata all'intersezione degli assi";
                    itm.Description += "(vedi disegno 2D)";
                    //------
                    app = cap.eccCorr / 10;
                    // The eccentricity is converted in the same way as H and L, by dividing by 10
                    // without rounding.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "ecc,monaco [cm]", app.ToString());
                    itm.Tag = "eccCorr";
                    itm.Description = "eccentricità tra l'asse verticale del monaco e il punto medio della catena (o degli appoggi)\n";
                    itm.Description = itm.Description ?? "";

                    //------
                    app = Math.Round(cap.alfain, 2);
                    // Angles are not converted, only rounded to two decimals, so 26.5651 shows as
                    // 26.57.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "alfa,sx [°]", app.ToString());
                    itm.Tag = "alfain";
                    itm.Description = "pendenza della falda sinistra [°]\n";
                    itm.Description += "calcolato in automatico se si modifica H o B";
                    //------
                    app = Math.Round(cap.alfafin, 2);
                    // The right slope follows the same rounding as the left.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "alfa,dx [°]", app.ToString());
                    itm.Tag = "alfafin";
                    itm.Description = "pendenza della falda destra [°]\n";
                    itm.Description += "calcolato in automatico se si modifica H o B";
                    cat1.Expanded = true;

                    //--------------------------Sezione e materiale tipo ------
                    cat1 = PG1.AddCategory("sezione e materiale tipo");
                    // b and h are read from the tie beam's section and shown without conversion in
                    // mm. They are keyed as b_tipo and h_tipo, not as tie beam fields.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "b [mm]", cap.catena.b);
                    itm.Tag = "b_tipo";
                    itm.Description = "base della sezione tipo [mm]\nSe modificata verrà assegnata in automatico a tutte le travi della capriata";
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "h [mm]", cap.catena.h);
                    itm.Tag = "h_tipo";
                    itm.Description = "altezza della sezione tipo [mm]\nSe modificata verrà assegnata in automatico a tutte le travi della capriata";
                    // The material item below still goes into this same category, and Expanded is
                    // set on it a second time after the material loop.
                    cat1.Expanded = true;


                    // The item starts with the class string and turns into a material numero only
                    // if the loop below finds a material with the same class.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "classe materiale", cap.legno.classe);
                    itm.Tag = "legno.classe";
                    itm.Description = "classe del materiale assegnato di default a tutte le travi";
                    // 1115656 is the verb id that the verb click handler matches to run this
                    // command.
                    PG1.Verbs.Add("Correlazioni legni non classificati", 1115656);
                    // Materials with an empty class are left out. Value is set to the numero of
                    // the material whose class matches. If none matches, the item keeps the class
                    // string it was created with.
                    foreach (clMaterialeLegno ml in ArchivioMaterialeLegno)
                    {
                        if (ml.classe != "")
                        {
                            str = ml.classe;
                            // The material name is added in brackets only when it differs from the
                            // class. For example, class "C24" with name "spruce" gives "C24
                            // (spruce)", and class "C24" with name "C24" stays "C24".
                            if (ml.nome != ml.classe) str = str + " (" + ml.nome + ")";
                            itm.Constraints.Add(str, ml.numero);
                            // Each match overwrites Value, so when two materials share the default
                            // class, the later one in ArchivioMaterialeLegno is the one selected.
                            if (ml.classe == cap.legno.classe) itm.Value = ml.numero;
                        }
                        else
                            str = "";
                    }
                    cat1.Expanded = true;


                    //-------------------- Catena -------------

                    cat1 = PG1.AddCategory("catena");


                    // esiste uses 1 for yes and 0 for no, like the other existence switches in
                    // this section.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "esiste", cap.catena.esiste);
                    itm.Tag = "catena.esiste";
                    // "SI" is offered only for the simple truss, type 0. Other types can only
                    // choose "NO" for the tie beam.
                    if (cap.tipo == 0)
                    {
                        itm.Constraints.Add("SI", 1);
                    }
                    itm.Constraints.Add("NO", 0);
                    itm.Value = cap.catena.esiste;


                    // The tie beam heels are shown only for type 0. They use entries 0 and 2 of
                    // scostamenti_fili for the left and right ends, and entry 1 is not shown.
                    if (cap.tipo == 0)
                    {
                        //------
                        app = Math.Round(cap.catena.scostamenti_fili[0] / 10, 2);
                        // The heel is divided by 10 and then rounded to two decimals, so a stored
                        // 155 shows as 15.5 and 12.345 shows as 1.23.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "tacco sx [cm]", app.ToString());
                        itm.Tag = "catena.scostamenti_fili_0";
                        itm.Description = "tacco sinistra\n (prolungamento oltre intersezione estradosso puntone)";
                        //------
                        app = Math.Round(cap.catena.scostamenti_fili[2] / 10, 2);
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "tacco dx [cm]", app.ToString());
                        // The right heel reads entry 2 and gets the matching Tag suffix "_2", so
                        // each Tag names the array index it shows.
                        itm.Tag = "catena.scostamenti_fili_2";
                        itm.Description = "tacco destro\n (prolungamento oltre intersezione estradosso puntone)";
                    }

                    cat1.Expanded = true;

                    //-------------------- puntoni -------------
                    if (cap.tipo == 1) //capriata alla polacca
                    {
                        // This category is built only for type 1. Left and right rafters each get
                        // a heel offset and a delta z.
                        cat1 = PG1.AddCategory("puntoni");

                        // Each rafter value comes from entry 0 of its array and is converted to
                        // cm. The right-hand values are offered as overrides of the left ones.
                        app = Math.Round(cap.puntone_sx.scostamenti_fili[0] / 10, 2);
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "tacco [cm]", app.ToString());
                        itm.Tag = "puntone_sx.scostamenti_fili_0";
                        itm.Description = "scostamento longitudinale del puntone sulla saetta/corrente inferiore";

                        // delta z reads scostamenti_z_sup, a different array from the heel, and is
                        // converted to cm in the same way.
                        app = Math.Round(cap.puntone_sx.scostamenti_z_sup[0] / 10, 2);
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "delta z [cm]", app.ToString());
                        itm.Tag = "puntone_sx.scostamenti_z_sup_0";
                        itm.Description = "scostamento verticale del puntone sulla saetta/corrente inferiore:\n determina la posizione e la larghezza della zona di contatto";
                        //------
                        app = Math.Round(cap.puntone_dx.scostamenti_fili[0] / 10, 2);
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "tacco dx [cm]", app.ToString());
                        itm.Tag = "puntone_dx.scostamenti_fili_0";
                        itm.Description = "tacco destro (se diverso da quello a sinistra):\n scostamento longitudinale del puntone destro sulla saetta/corrente inferiore (da modificare solo se diverso da quello sinistro)";
                        //------
                        app = Math.Round(cap.puntone_dx.scostamenti_z_sup[0] / 10, 2);
                        // The right rafter's delta z uses entry 0 of its own scostamenti_z_sup, as
                        // the left one does.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "delta z,dx [cm]", app.ToString());
                        itm.Tag = "puntone_dx.scostamenti_z_sup_0";
                        itm.Description = "scostamento verticale del puntone destro (se diverso da quello sinistro) sulla saetta/corrente inferiore:\n determina la posizione e la larghezza della zona di contatto";
                        cat1.Expanded = true;
                    }


                    //----------------------- MONACO -------------
                    cat1 = PG1.AddCategory("monaco");


                    // The king post switch offers both yes and no for every type, unlike the tie
                    // beam switch.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "esiste", cap.monaco.esiste);
                    itm.Tag = "monaco.esiste";
                    itm.Constraints.Add("SI", 1);
                    itm.Constraints.Add("NO", 0);
                    itm.Value = cap.monaco.esiste;
                    //------
                    app = Math.Round(cap.monaco.scostamenti_fili[0] / 10, 2);
                    // Entry 0 is the clear span from the tie beam and entry 2 the upper heel,
                    // matching the tie beam's use of entries 0 and 2.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "luce catena-mon. [cm]", app.ToString());
                    itm.Tag = "monaco.scostamenti_fili_0";
                    itm.Description = "luce monaco - estradosso trave\n";
                    //------
                    app = Math.Round(cap.monaco.scostamenti_fili[2] / 10, 2);
                    // The upper heel is converted from the stored value by dividing by 10 and
                    // rounding, like the span above.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "tacco sup.[cm]", app.ToString());
                    itm.Tag = "monaco.scostamenti_fili_2";
                    itm.Description = "tacco monaco (prolungamento superiore oltre puntoni)\n";

                    cat1.Expanded = true;

                    //----------------------------- SAETTE --------------
                    cat1 = PG1.AddCategory("saette");

                    // This "esistono" switch reads and writes only the left strut's esiste. The
                    // right strut has its own switch in the next category.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "esistono", cap.saetta_sx.esiste);
                    itm.Tag = "saetta_sx.esiste";
                    itm.Constraints.Add("SI", 1);
                    itm.Constraints.Add("NO", 0);
                    itm.Value = cap.saetta_sx.esiste;
                    itm.Description = "esistenza saette";
                    //------
                    app = Math.Round(cap.saetta_sx.Rxy, 2);
                    // Rxy is an angle in degrees that is rounded but not divided. The description
                    // gives the allowed range from 30 to 70.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "alfa [°]", app.ToString());
                    itm.Tag = "saetta_sx.Rxy";
                    itm.Description = "angolo asse saette rispetto alla verticale (asse monaco)\n [30°;70°]";

                    //------
                    app = Math.Round(cap.saetta_sx.scostamenti_fili[0] / 10, 2);
                    // The vertical offset uses entry 0 of scostamenti_fili, converted to cm.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "scost. vert. [cm]", app.ToString());
                    itm.Tag = "saetta_sx.scostamenti_fili_0";
                    itm.Description = "scostamento verticale rispetto all'estremo inferiore del monaco (tacco saetta-monaco)\n >= 0";

                    // Entry 0 of scostamenti_z_sup is shown in mm without division. Its label and
                    // description depend on the type, and types other than 0 and 1 get no item for
                    // it.
                    if (cap.tipo == 0)
                    {
                        //------
                        app = Math.Round(cap.saetta_sx.scostamenti_z_sup[0], 2);
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "prof. mon. [mm]", app.ToString());
                        itm.Tag = "saetta_sx.scostamenti_z_sup_0";
                        itm.Description = "profondità penetrazione nel monaco\n";
                    }
                    if (cap.tipo == 1)
                    {
                        //------
                        app = Math.Round(cap.saetta_sx.scostamenti_z_sup[0], 2);
                        // For type 1, the same array entry, under the same Tag, is presented as
                        // the vertical offset between rafter and strut axes.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "dz, punt [mm]", app.ToString());
                        itm.Tag = "saetta_sx.scostamenti_z_sup_0";
                        itm.Description = "scostamento verticale all'appoggio tra asse puntone e asse saetta/corrente sinistro.\n";
                        itm.Description += "Determina la zona di contatto puntone-saetta.";
                    }

                    // Entry 1 is shown for every type, again in mm without division.
                    app = Math.Round(cap.saetta_sx.scostamenti_z_sup[1], 2);
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "prof. punt. [mm]", app.ToString());
                    itm.Tag = "saetta_sx.scostamenti_z_sup_1";
                    itm.Description = "profondità penetrazione nel puntone\n";

                    cat1.Expanded = true;




                    // The right strut category repeats the left one, except for the vertical
                    // offset item, which has no right-hand counterpart here.
                    cat1 = PG1.AddCategory("saetta destra (se diversa da sx)");



                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "esiste dx", cap.saetta_dx.esiste);
                    itm.Tag = "saetta_dx.esiste";
                    itm.Constraints.Add("SI", 1);
                    itm.Constraints.Add("NO", 0);
                    itm.Value = cap.saetta_dx.esiste;
                    itm.Description = "esistenza saetta destra";
                    //------
                    app = Math.Round(cap.saetta_dx.Rxy, 2);
                    // The right strut angle is rounded to two decimals like the left one. Its
                    // description gives no range.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "alfa dx [°]", app.ToString());
                    itm.Tag = "saetta_dx.Rxy";
                    itm.Description = "angolo asse saetta destra rispetto alla verticale (asse monaco)\n";

                    if (cap.tipo == 0)
                    {
                        //------
                        app = Math.Round(cap.saetta_dx.scostamenti_z_sup[0], 2);
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "prof. mon. [mm]", app.ToString());
                        itm.Tag = "saetta_dx.scostamenti_z_sup_0";
                        itm.Description = "profondità penetrazione nel monaco\n";
                    }
                    if (cap.tipo == 1)
                    {
                        //------
                        app = Math.Round(cap.saetta_dx.scostamenti_z_sup[0], 2);
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "dz, punt [mm]", app.ToString());
                        itm.Tag = "saetta_dx.scostamenti_z_sup_0";
                        itm.Description = "scostamento verticale all'appoggio tra asse puntone e asse saetta/corrente destro.\n";
                        itm.Description += "Determina la zona di contatto puntone-saetta.";
                    }

                    // Entry 1 of the right strut is shown for every type, as on the left side.
                    app = Math.Round(cap.saetta_dx.scostamenti_z_sup[1], 2);
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "prof. punt. [mm]", app.ToString());
                    itm.Tag = "saetta_dx.scostamenti_z_sup_1";
                    itm.Description = "profondità penetrazione nel puntone\n";



                    cat1.Expanded = true;


                    //-------------------- trave di colmo  -------------

                    cat1 = PG1.AddCategory("trave di colmo");


                    // colmo.esiste is a 0/1 switch like the other members.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "esiste", cap.colmo.esiste);
                    itm.Tag = "colmo.esiste";
                    itm.Constraints.Add("SI", 1);
                    itm.Constraints.Add("NO", 0);
                    itm.Value = cap.colmo.esiste;


                    // colmo.tipo picks 0 for the single beam on top or 1 for the lateral position.
                    // It decides which of the two blocks below is built.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "posizione", cap.colmo.tipo);
                    itm.Tag = "colmo.tipo";
                    itm.Description = "posizione delle travi colmo:\nestrad.: unica trave poggiata sul monaco\nlaterale: 1 o 2 travi connesse lateralmente al monaco";
                    itm.Constraints.Add("estrad.", 0);
                    itm.Constraints.Add("laterale", 1);
                    itm.Value = cap.colmo.tipo;
                    //-------
                    app = Math.Round(cap.colmo.L / 10, 2);
                    // The total ridge length is divided by 10 and rounded to two decimals for the
                    // cm label.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "L. tot [cm]", app.ToString());
                    itm.Tag = "colmo.L";
                    itm.Description = "Lunghezza totale del colmo";


                    // Type 1, the lateral ridge beam, offers a second beam on the other side, with
                    // its length shown only when that beam exists. Otherwise, the overhang length
                    // is offered, where -1 means centred.
                    if (cap.colmo.tipo == 1)
                    {
                        // colmo2 is the second ridge member, which is offered only in the lateral
                        // position.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "lato dx esiste", cap.colmo2.esiste);
                        itm.Tag = "colmo2.esiste";
                        itm.Constraints.Add("SI", 1);
                        itm.Constraints.Add("NO", 0);
                        itm.Value = cap.colmo2.esiste;
                        itm.Description = "esiste anche sull'altro lato";
                        //-------
                        if (cap.colmo2.esiste == 1)
                        {
                            app = Math.Round(cap.colmo2.L / 10, 2);
                            itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "L. colmo 2 [cm]", app.ToString());
                            itm.Tag = "colmo2.L";
                            itm.Description = "Lunghezza totale del colmo sull'altro lato";
                        }
                    }
                    else
                    {
                        // The overhang uses entry 0 of colmo.scostamenti_fili. A stored -1 shows
                        // as -0.1 after the division by 10.
                        app = Math.Round(cap.colmo.scostamenti_fili[0] / 10, 2);
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "L. dx [cm]", app.ToString());
                        itm.Tag = "colmo.scostamenti_fili_0";
                        itm.Description = "Lunghezza tratto oltre l'appoggio:-1 = centrato";
                    }

                    //--------
                    app = Math.Round(cap.colmo.scostamenti_z_sup[0] / 10, 2);
                    // scostamenti_z_sup[0] is divided by 10 like the lengths, so the value matches
                    // its cm label.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "dz. [cm]", app.ToString());
                    itm.Tag = "colmo.scostamenti_z_sup_0";
                    itm.Description = "scostamenti verticali rispetto al bordo superiore del monaco (solo per colmo in posizione 'laterale')";
                    //-------
                    app = Math.Round(cap.colmo.Rxy, 2);
                    // Rxy and Rxz are rounded angles. Rxz is labelled for the right-hand member.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "Rx [°]", app.ToString());
                    itm.Tag = "colmo.Rxy";
                    itm.Description = "inclinazione del monaco rispetto all'orizzontale";
                    //-------
                    app = Math.Round(cap.colmo.Rxz, 2);
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "Rx,dx [°]", app.ToString());
                    itm.Tag = "colmo.Rxz";
                    itm.Description = "inclinazione del monaco destro (se presente) rispetto all'orizzontale";

                    cat1.Expanded = true;


                    //-------------------- puntone laterale  -------------

                    cat1 = PG1.AddCategory("puntoni laterali");


                    // One switch and one layout serve both lateral braces, as the inline notes
                    // state.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "esistono", cap.puntone_laterale.esiste);
                    itm.Tag = "puntone_laterale.esiste";   //x puntoni dx e sx
                    itm.Constraints.Add("SI", 1);
                    itm.Constraints.Add("NO", 0);
                    itm.Value = cap.puntone_laterale.esiste;

                    // The enum is created with forma and offers only 2 and 3, so the stored layout
                    // must be one of those two to match a choice.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "disposizione", cap.puntone_laterale.forma);
                    itm.Tag = "puntone_laterale.forma";   //x puntoni dx e sx
                    itm.Description = "disposizione dei puntoni diagonali";
                    // The layout values start at 2: 2 means two diagonals and 3 means two
                    // diagonals plus a central one.
                    itm.Constraints.Add("2 diag", 2);
                    itm.Constraints.Add("2 diag+centrale", 3);
                    itm.Value = cap.puntone_laterale.forma;

                    //-------
                    app = Math.Round(cap.puntone_laterale.scostamenti_fili[0] / 10, 2);
                    // The distance uses entry 0 of scostamenti_fili, divided by 10 and rounded
                    // like the other offsets.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "dist. [cm]", app.ToString());
                    itm.Tag = "puntone_laterale.scostamenti_fili_0";
                    itm.Description = "distanza tra il punto di appoggio della capriata e il puntone diagonale";

                    cat1.Expanded = true;



                    //-------------------- VARIE  -------------
                    cat1 = PG1.AddCategory("parametri geom.");
                    // opt_sagomature is a 0/1 switch stored on the truss.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "sagomature 90°", cap.opt_sagomature);
                    itm.Tag = "opt_sagomature";
                    itm.Constraints.Add("SI", 1);
                    itm.Constraints.Add("NO", 0);
                    itm.Value = cap.opt_sagomature;
                    itm.Description = "SI: nel caso di sagomature interne (es. intersezione saetta-puntone / saetta-monaco) genera delle sagomature con angolo ";
                    itm.Description += " minimo di 90° per evitare rischio fessurazioni da effetto cuneo.";

                    cat1.Expanded = true;
                }

                //----------------------------- PARAMETRI APPOGGI -----------------------
                if (mode == "capriata_appoggi_gen")
                {
                    // The supports section shows the initial support in full, the final support as
                    // overrides, and then the roller scheme.
                    cat1 = PG1.AddCategory("dati generali appoggi");
                    // The "esistono" switch reads only the initial support. The final support has
                    // no switch of its own here.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "esistono", cap.appoggio_iniziale.esiste);
                    itm.Tag = "appoggio_iniziale.esiste";
                    itm.Constraints.Add("SI", 1);
                    itm.Constraints.Add("NO", 0);
                    itm.Value = cap.appoggio_iniziale.esiste;
                    itm.Description = "esistenza appoggi";

                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "tipo", cap.appoggio_iniziale.tipo_asta);
                    itm.Tag = "appoggio_iniziale.tipo_asta";
                    // For example, if tipi_show holds "0" and "2", only tipi_asta[0] and
                    // tipi_asta[2] are offered, with values 0 and 2.
                    for (i = 0; i < cap.appoggio_iniziale.tipi_asta.Length; i++)
                    {
                        // Only the indices listed in tipi_show become choices. The stored
                        // tipo_asta is the index into tipi_asta, not a position in the list.
                        if (cap.appoggio_iniziale.tipi_show.Contains(i.ToString()))
                        {
                            itm.Constraints.Add(cap.appoggio_iniziale.tipi_asta[i], i);
                        }
                    }
                    // A tipo_asta that is not among the shown indices has no matching choice.
                    itm.Value = cap.appoggio_iniziale.tipo_asta;
                    itm.Description = "tipo di elementi di appoggio";



                    cat1.Expanded = true;

                    // The geometry of the initial support is shown only when supports exist. The
                    // app_in indices 0 to 4 are b, h, L, longitudinal offset and pad thickness,
                    // all in mm.
                    if (cap.appoggio_iniziale.esiste == 1)
                    {

                        cat1 = PG1.AddCategory("geometria appoggi");
                        // The app_in values are shown as stored, in mm, with no division or
                        // rounding, unlike the truss geometry in cm.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "b [mm]", cap.app_in[0].ToString());
                        // The Tag suffix after "-" is the app_in index, from 0 to 4, so the five
                        // values must keep their positions in the array.
                        itm.Tag = "app_in-0";
                        itm.Description = "base sezione appoggio";

                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "h [mm]", cap.app_in[1].ToString());
                        itm.Tag = "app_in-1";
                        itm.Description = "altezza sezione appoggio";

                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "L [mm]", cap.app_in[2].ToString());
                        itm.Tag = "app_in-2";
                        itm.Description = "Lunghezza elemento di appoggio (solo funzione grafica)";

                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "scost. long. [mm]", cap.app_in[3].ToString());
                        itm.Tag = "app_in-3";
                        // A longitudinal offset of -1 is a flag for "centred under the axis
                        // intersection", not a distance.
                        itm.Description = "scostamento longitudinale rispetto all'estremo della catena (>0 verso l'interno della capriata)";
                        itm.Description += "\n se posto = -1 => centrato sulla verticale dell'intersezione degli assi di puntone e catena (se esiste)";

                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "spess. supporto [mm]", cap.app_in[4].ToString());
                        itm.Tag = "app_in-4";
                        itm.Description = "spessore di eventuale elemento di interposizione (es. piatto neoprene)";

                        cat1.Expanded = true;

                        // The wood data appears only when supports exist and tipo_asta is 0,
                        // because this test sits inside the esiste block.
                        if (cap.appoggio_iniziale.tipo_asta == 0) // appoggio in legno
                        {
                            cat1 = PG1.AddCategory("dati appoggi in legno");

                            // Creating an empty asta_legno here changes the model just by opening
                            // the panel. It lets the material lookup below read legno.classe
                            // without a null member.
                            if (cap.appoggio_iniziale.asta_legno == null)
                                cap.appoggio_iniziale.asta_legno = new clTrave();

                            // The item starts with the class of the support's own wood, which is
                            // kept apart from the truss default class.
                            itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "classe materiale", cap.appoggio_iniziale.asta_legno.legno.classe);
                            // The Tag starts with a dot and must stay exactly as written for the
                            // edit handler to match it.
                            itm.Tag = ".appoggio_iniziale.asta_legno.legno.classe";
                            itm.Description = "classe del materiale";

                            // The matching rule is the same as for the default class: the last
                            // material whose class matches sets Value.
                            foreach (clMaterialeLegno ml in ArchivioMaterialeLegno)
                            {
                                if (ml.classe != "")
                                {
                                    str = ml.classe;
                                    if (ml.nome != ml.classe) str = str + " (" + ml.nome + ")";
                                    itm.Constraints.Add(str, ml.numero);
                                    if (ml.classe == cap.appoggio_iniziale.asta_legno.legno.classe) itm.Value = ml.numero;
                                }
                                else
                                    str = "";
                            }
                            cat1.Expanded = true;

                        }


                    }

                    //-------------------- APPOGGIO FINALE se diverso dall'iniziale -------------
                    cat1 = PG1.AddCategory("app. finale (se diverso da iniziale)");

                    // The final support values are shown even when supports do not exist, because
                    // this category sits outside the esiste test.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "b [mm]", cap.app_fin[0].ToString());
                    itm.Tag = "app_fin-0";
                    itm.Description = "base sezione appoggio finale (se diversa da quella iniziale)";

                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "h [mm]", cap.app_fin[1].ToString());
                    itm.Tag = "app_fin-1";
                    itm.Description = "altezza sezione appoggio";

                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "L [mm]", cap.app_fin[2].ToString());
                    itm.Tag = "app_fin-2";
                    itm.Description = "Lunghezza elemento di appoggio (solo funzione grafica)";

                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "scost. long. [mm]", cap.app_fin[3].ToString());
                    itm.Tag = "app_fin-3";
                    // The -1 centred flag applies here too, and the description text states it.
                    itm.Description = "appoggio finale (se diversa da quella iniziale) : scostamento longitudinale rispetto all'estremo della catena (>0 verso l'interno della capriata)";
                    itm.Description += "\n se posto = -1 => centrato sulla verticale dell'intersezione degli assi di puntone e catena (se esiste)";

                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "spess. supporto [mm]", cap.app_fin[4].ToString());
                    itm.Tag = "app_fin-4";
                    itm.Description = "appoggio finale (se diversa da quella iniziale): spessore di eventuale elemento di interposizione (es. piatto neoprene)";

                    cat1.Expanded = true;
                    // The final support's wood data depends only on its own tipo_asta and not on
                    // esiste, unlike the initial support's.
                    if (cap.appoggio_finale.tipo_asta == 0) // appoggio in legno
                    {
                        cat1 = PG1.AddCategory("dati appoggi in legno");

                        // As for the initial support, an empty clTrave is attached when none
                        // exists so that legno.classe can be read.
                        if (cap.appoggio_finale.asta_legno == null)
                            cap.appoggio_finale.asta_legno = new clTrave();

                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "classe materiale", cap.appoggio_finale.asta_legno.legno.classe);
                        // This Tag also starts with a dot and differs from the initial support's
                        // Tag only in the member name.
                        itm.Tag = ".appoggio_finale.asta_legno.legno.classe";
                        itm.Description = "classe del materiale";

                        foreach (clMaterialeLegno ml in ArchivioMaterialeLegno)
                        {
                            if (ml.classe != "")
                            {
                                str = ml.classe;
                                if (ml.nome != ml.classe) str = str + " (" + ml.nome + ")";
                                itm.Constraints.Add(str, ml.numero);
                                if (ml.classe == cap.appoggio_finale.asta_legno.legno.classe) itm.Value = ml.numero;
                            }
                            else
                                str = "";
                        }
                        cat1.Expanded = true;

                    }
                    // cat1 here is either the final support category or its wood category,
                    // whichever was added last.
                    cat1.Expanded = true;

                    //------- schema appoggi --
                    cat1 = PG1.AddCategory("schema appoggi");
                    // 0 means no roller, 1 puts the roller at the left support and 2 at the right.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "carrello", cap.carrello);
                    // carrello is stored on the truss, not on either support.
                    itm.Tag = "carrello";
                    itm.Constraints.Add("nessuno", 0);
                    itm.Constraints.Add("app. sinistra", 1);
                    itm.Constraints.Add("app. destra", 2);
                    itm.Value = cap.carrello;
                    itm.Description = "Definisce il vincolo di carrello (traslazione libera in direazione X globale) agli appoggi";

                    cat1.Expanded = true;
                }



                //------------------------------ PARAMETRI DI VERIFICA ALL FUOCO -------------------------

                if (mode == "capriata_fuoco_gen")
                {
                    // The fire section has a switch, a required time, a protection option and one
                    // category for each existing member, with one item per exposed face.
                    cat1 = PG1.AddCategory("Verifica resistenza al fuoco");

                    // Reading cap.unione0 directly means the empty clUnione fallback set earlier
                    // does not apply in this section.
                    unione = cap.unione0;
                    // The item is created with the stored option before that option is checked.
                    // Value is assigned again after the choices are added.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "effettua verifica", unione.fuoco_verifica_opt);
                    itm.Tag = "fuoco_verifica_opt";

                    // Any value other than 0 or 1 is reset to 0 before it is assigned as Value, so
                    // the enum always shows a valid choice. The item itself was created with the
                    // old value.
                    if (unione.fuoco_verifica_opt != 0 && unione.fuoco_verifica_opt != 1)
                    {
                        unione.fuoco_verifica_opt = 0;
                    }

                    // "SI" is offered only when fuoco_show is 1. With any other setting the only
                    // choice is "NO".
                    if (unione.fuoco_show == 1)
                        itm.Constraints.Add("SI", 1);
                    // "NO" is always offered. When fuoco_show is not 1 it is the only choice, so
                    // the switch can only show "NO".
                    itm.Constraints.Add("NO", 0);
                    itm.Value = unione.fuoco_verifica_opt;
                    itm.Description = "Effettua la verifica al fuoco della travi dell capriata secondo EC5 - UNI EN 1995-1-2";

                    // fuoco_tf is shown as text in minutes.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "treq [min]", unione.fuoco_tf.ToString());
                    itm.Tag = "fuoco_tf";
                    itm.Description = "Tempo di resistenza al fuoco richiesto [max 30 mi per verifica con metodo sezioni ridotte]";

                    clFuoco fuoco = new clFuoco();

                    cat1.Expanded = true;


                    //------ esposizioni fuoco ----

                    cat1 = PG1.AddCategory("esposizione elementi");

                    // The protection option reads cap.unione0.fuoco_show, the same field that
                    // decides above whether "SI" is offered for the fire check.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "opt. protezione", cap.unione0.fuoco_show);
                    itm.Tag = "fuoco_show";
                    // fuoco_show uses 1 for no protection and 2 for protection. It switches the
                    // per-face items below between a two-way choice and a free number.
                    itm.Constraints.Add("NO", 1);
                    itm.Constraints.Add("SI", 2);
                    itm.Value = cap.unione0.fuoco_show;
                    itm.Description = "se è presente protezione parziale o totale per le travi verrà richiesto di indicare per ogni lato lo spessore di eventuale pannello di protezione.\n";
                    itm.Description += "Se non è presente verrà chiesto per ogni lato di indicare semplicemente se esposto o no";

                    //------ travi ------

                    string[] proprieta;
                    // proprieta and dsc hold six face names and six descriptions, indexed by the
                    // face number k used in the Tags.
                    string[] dsc;
                    int k;

                    cat1.Expanded = true;

                    // Null entries and members whose esiste is 0 get no category.
                    foreach (clTrave t in cap.travi)
                    {
                        // Entries of cap.travi may be null, and those are skipped without a
                        // category.
                        if (t != null)
                        {
                            if (t.esiste != 0)
                            {

                                // The title is the member name, with the description in brackets
                                // when it is set and differs. For example, name "P1" and
                                // description "rafter" give "P1 (rafter)".
                                str = t.nome;
                                if (t.descrizione != null)
                                    if (t.descrizione != t.nome)
                                        str = str + " (" + t.descrizione + ")";

                                cat2 = PG1.AddCategory(str);
                                // Both arrays are rebuilt for each member, but their content never
                                // changes between members.
                                proprieta = new string[] { "estradosso", "lato dx", "intradosso", "lato sx", "estrem. iniz.", "estrem.fin." };
                                dsc = new string[] { "estradosso trave o, per le colonne lato parallelo alla base della sezione",
                            "lato destro, parallelo all'altezza della sezione",
                            "intradosso trave, parallelo alla base. Nelle colonne lato corrispondente alla base",
                            "lato sinistro, parallelo all'altezza della sezione",
                            "faccia corrispondente alla sezione dell'estremo iniziale della trave",
                            "faccia corrispondente alla sezione dell'estremo finale della trave"};

                                // There are six faces per member, in the order of the proprieta
                                // names. A -1 in fuoco_esposizione_opt_show hides that face.
                                for (k = 0; k < 6; k++)
                                {

                                    // fuoco_esposizione_opt_show must hold at least six entries,
                                    // one per face, since k runs from 0 to 5.
                                    if (t.fuoco_esposizione_opt_show[k] != -1)
                                    {

                                        // The two fuoco_show tests exclude each other, so each
                                        // face gets one item at most. A fuoco_show other than 1 or
                                        // 2 adds no face items, and the member category stays
                                        // empty.
                                        if (cap.unione0.fuoco_show == 1)
                                        {
                                            itm = cat2.AddChildItem(PropertyItemType.PropertyItemEnum, proprieta[k], t.fuoco_esposizione_lato[k]);
                                            // The Tag encodes the member number and the face
                                            // index, for example "fuoco_esposizione_lato|t12|3"
                                            // for face 3 of member 12.
                                            itm.Tag = "fuoco_esposizione_lato|t" + t.numero.ToString() + "|" + k.ToString();
                                            itm.Constraints.Add("esposto", 0);
                                            itm.Constraints.Add("non esposto", -1);
                                            // With only 0 and -1 offered, a stored positive
                                            // thickness has no matching choice in this mode.
                                            itm.Value = t.fuoco_esposizione_lato[k];
                                            itm.Description = "tipo di esposizione del lato/estremo asta:\n" + dsc[k];

                                        }
                                        if (cap.unione0.fuoco_show == 2)
                                        {
                                            // With protection on, the face value is typed freely:
                                            // 0 means exposed, -1 means protected, and a positive
                                            // number is a protection thickness.
                                            itm = cat2.AddChildItem(PropertyItemType.PropertyItemString, proprieta[k], t.fuoco_esposizione_lato[k].ToString());
                                            // The Tag is the same in both modes, so the key for a
                                            // face does not depend on the protection option.
                                            itm.Tag = "fuoco_esposizione_lato|t" + t.numero.ToString() + "|" + k.ToString();
                                            itm.Description = "tipo di esposizione del lato/estremo asta:\n" + dsc[k];
                                            itm.Description += "\n\n 0: esposto\n -1 : protetto\n > 0 spessore strato protezione";
                                        }
                                    }
                                }
                                // A member category is expanded even when every face was hidden
                                // and it has no items.
                                cat2.Expanded = true;
                            }
                        }
                    }
                }


                //------- parametri ----
                if (mode == "capriata_connessioni_gen")
                {
                    // The connection section lists the union's general parameters and groups them
                    // into categories by their categoria field, in list order.
                    cat1 = PG1.AddCategory("param. generali connessioni");
                    unione = cap.unione0;

                    // The running category name starts equal to the first category's title.
                    // Parameters with that categoria therefore go into it without creating a
                    // duplicate.
                    string cat = "param. generali connessioni";



                    // Parameters are read by index in list order. That order decides both the
                    // grouping and the order of items inside each category.
                    for (i = 0; i < unione.Parametri.Count; i++)
                    {
                        // Parameters with pg equal to 0 are not shown.
                        if (unione.Parametri[i].pg != 0) //se da visualizzare

                        {
                            // A unit such as "mm" becomes the suffix "[mm]" on the title. An empty
                            // unit adds nothing.
                            if (unione.Parametri[i].UM.Length > 0) ud_m = "[" + unione.Parametri[i].UM + "]"; else ud_m = "";

                            // categoria is compared as an exact string, so a difference in case or
                            // spacing opens a new category.
                            str = unione.Parametri[i].categoria;

                            // A new category starts only when categoria differs from the previous
                            // parameter's. If the same categoria appears in two separate runs, it
                            // produces two categories.
                            if (str != cat)
                            {
                                cat = str;
                                // The category being left is expanded before the new one is
                                // created. An empty category stays in the grid here, unlike in the
                                // plate section.
                                cat1.Expanded = true;
                                cat1 = PG1.AddCategory(cat);
                            }



                            // A parameter without opzioni is free text. One with opzioni becomes
                            // an enum whose choices come from its rows.
                            if (unione.Parametri[i].opzioni == null)
                            {
                                // The Tag gets the prefix "param|", so a parameter with tag
                                // "n_viti" is keyed "param|n_viti".
                                itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, unione.Parametri[i].titolo + ud_m, unione.Parametri[i].value);
                                itm.Tag = "param|" + unione.Parametri[i].tag;
                                // The unit suffix also goes at the end of the description, after a
                                // space.
                                itm.Description = unione.Parametri[i].descrizione + " " + ud_m;

                            }

                            else
                            {

                                str = "";
                                itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, unione.Parametri[i].titolo + ud_m, unione.Parametri[i].value);
                                {
                                    // GetLength(0) counts the rows of the two-column opzioni
                                    // array, one row per choice.
                                    for (int j = 0; j < unione.Parametri[i].opzioni.GetLength(0); j++)
                                    {
                                        // Column 0 of opzioni holds the value and column 1 the
                                        // label. The description lists each option as "value :
                                        // label".
                                        itm.Constraints.Add(unione.Parametri[i].opzioni[j, 1], unione.Parametri[i].opzioni[j, 0]);
                                        // For rows ("1","SI") and ("0","NO"), the description
                                        // gains "\n 1 : SI;" and then "\n 0 : NO;".
                                        str = str + "\n " + unione.Parametri[i].opzioni[j, 0] + " : " + unione.Parametri[i].opzioni[j, 1] + ";";
                                        if (unione.Parametri[i].opzioni[j, 1] == unione.Parametri[i].value) itm.Value = j;
                                    }
                                }
                                // This final assignment replaces any Value set inside the loop, so
                                // the item shows parameter.value.
                                itm.Value = unione.Parametri[i].value;
                                itm.Tag = "param|" + unione.Parametri[i].tag;
                                // The description joins the parameter text, the unit suffix and
                                // the list of option values.
                                itm.Description = unione.Parametri[i].descrizione + " " + ud_m + str;
                            }
                        }
                    }
                    // Only the last category is expanded here. The earlier ones were expanded when
                    // the loop left them.
                    cat1.Expanded = true;
                }

                // The plate section shows the plate steel and the parameters of the first plate
                // block of the union.
                if (mode == "capriata_piastre")
                {


                    //---------------------------------- PARAMETRI PIASTRE ----------------

                    cat1 = PG1.AddCategory("dati generali piastre");
                    // unione is the truss's own union here, so a truss without one fails on the
                    // next line.
                    unione = cap.unione0;
                    // Only the first plate block is shown, so blocchiPiastre needs at least one
                    // entry.
                    clBloccoPiastre b = unione.blocchiPiastre[0];
                    clParametro p1 = func_Find_parametro("piastra_acciaio", ref unione.Parametri);
                    if (p1 == null) p1 = func_Find_parametro("piastra_acciaio", ref b.Parametri);


                    cat1 = PG1.AddCategory("dati materiale");

                    // The item starts with the class name at index classe, and Value then becomes
                    // that index. A classe outside classi throws and ends in the message box.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "acciaio piastre", b.acciaio_piastre.classi[b.acciaio_piastre.classe]);
                    itm.Tag = "acciaio_piastre";
                    for (i = 0; i < b.acciaio_piastre.classi.Length; i++)
                    {
                        itm.Constraints.Add(b.acciaio_piastre.classi[i], i);
                        // The index and the stored classe are compared directly, so Value is set
                        // exactly once when classe is in range.
                        if (b.acciaio_piastre.classe == i) itm.Value = i;
                    }
                    // A steel class whose name starts with "esplicit", in any case, makes fyk and
                    // fuk editable. Any other class computes both values and shows them read-only.
                    if (b.acciaio_piastre.classi[b.acciaio_piastre.classe].ToLower().StartsWith("esplicit"))
                    {
                        // The explicit values are editable text under Tags that differ from those
                        // of the computed fy and fuk.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "fyk [N/mm2]", b.acciaio_piastre.fyk_esplicita.ToString());
                        itm.Tag = "acciaio_piastre.fyk_esplicita";
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "fuk [N/mm2]", b.acciaio_piastre.fuk_esplicita.ToString());
                        itm.Tag = "acciaio_piastre.fuk_esplicita";
                    }
                    else
                    {
                        // fy and fuk are computed from the selected class before display, so the
                        // shown values match it.
                        b.acciaio_piastre.calcola_fu_fy();
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "fyk [N/mm2]", b.acciaio_piastre.fy.ToString());
                        itm.Tag = "acciaio_piastre.fy";
                        // ReadOnly keeps the computed values from being edited in the grid.
                        itm.ReadOnly = true;

                        //------
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "fuk [N/mm2]", b.acciaio_piastre.fuk.ToString());
                        itm.Tag = "acciaio_piastre.fuk";
                        itm.ReadOnly = true;
                    }

                    cat1.Expanded = true;

                    // cat starts as "parametri" only as a fallback. When parameters exist, it is
                    // replaced by the first parameter's categoria.
                    string cat = "parametri";
                    // The first category is created only when there are parameters. With none, the
                    // last category built stays current.
                    if (b.Parametri.Count > 0)
                    {
                        cat = b.Parametri[0].categoria;
                        // The category of the first parameter is created even if that parameter is
                        // filtered out later.
                        cat1 = PG1.AddCategory(cat);
                    }


                    // foreach walks b.Parametri in list order, so grouping works as in the
                    // connection section.
                    foreach (clParametro p in b.Parametri)
                    {
                        if (p.pg != 0)
                        {

                            // Parameters with pg of 2 or more are always shown. Those with pg of 1
                            // are shown only when there is no StaffaAlu.
                            if (p.pg >= 2 || b.StaffaAlu == null)
                            {



                                // An empty UM adds no suffix. UM must not be null, since its
                                // Length is read.
                                if (p.UM.Length > 0) ud_m = "[" + p.UM + "]"; else ud_m = "";

                                str = p.categoria;
                                // A change of categoria starts a new category, exactly as in the
                                // connection section.
                                if (str != cat)
                                {
                                    cat = str;
                                    cat1.Expanded = true;
                                    // A category that ended up with no items, because all its
                                    // parameters were filtered out, is removed before the next one
                                    // is added.
                                    if (cat1.Childs.Count == 0)
                                    {
                                        PG1.Categories.Remove(cat1.Index);
                                    }
                                    // The new category is created after any removal, so cat1
                                    // always refers to a category present in the grid.
                                    cat1 = PG1.AddCategory(cat);
                                }



                                if (p.opzioni == null)
                                {
                                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, p.titolo + ud_m, p.value);
                                    itm.Tag = "param|" + p.tag;
                                    itm.Description = p.descrizione + " " + ud_m;

                                }

                                else
                                {

                                    str = "";
                                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, p.titolo + ud_m, p.value);
                                    {
                                        for (int j = 0; j < p.opzioni.GetLength(0); j++)
                                        {
                                            // Each row gives the label from column 1 and the value
                                            // from column 0, as in the connection section.
                                            itm.Constraints.Add(p.opzioni[j, 1], p.opzioni[j, 0]);
                                            str = str + "\n " + p.opzioni[j, 0] + " : " + p.opzioni[j, 1] + ";";
                                            if (p.opzioni[j, 1] == p.value) itm.Value = j;
                                        }
                                    }
                                    // As in the connection section, this final assignment decides
                                    // what the item shows.
                                    itm.Value = p.value;
                                    itm.Tag = "param|" + p.tag;
                                    itm.Description = p.descrizione + " " + ud_m + str;
                                }
                            }
                        }



                    }
                    // The removal of empty categories runs only when a category changes, so the
                    // last category stays as it is.
                    cat1.Expanded = true;
                }



                // The load settings section has the input options, the seismic forces, and,
                // depending on carichi_opt, the floor data for the ridge or for the rafters.
                if (mode == "capriata_carichi_impostazioni")
                {


                    cat1 = PG1.AddCategory("tipo input");
                    // carichi_opt takes 0, 1 or 2. That value also chooses which floor-data
                    // category is built further down.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "opt. carichi", cap.carichi_opt);
                    // The "-0" suffix in these Tags belongs to the key that the edit handler
                    // reads.
                    itm.Tag = "carichi_opt-0";
                    itm.Description = "tipo di input dei carichi:\n ";
                    itm.Description += "- espliciti: carichi espliciti distribuiti sulle aste (assegnati manualmente)\n";
                    itm.Description += "- solaio su punt.: autom. in base alle caratteristiche del solaio di copertura poggiante sui puntoni\n";
                    itm.Description += "- solaio su colmo: autom. in base alle caratteristiche del solaio di copertura poggiante sul colmo\n";

                    itm.Constraints.Add("espliciti", 0);
                    itm.Constraints.Add("solaio su punt.", 1);
                    itm.Constraints.Add("solaio su colmo", 2);
                    itm.Value = cap.carichi_opt;


                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "opt. neve", cap.carico_neve_opt);
                    // The snow, wind and seismic options each take 0, 1 or 2, with "NO" = 0, "SI
                    // (autom.)" = 1 and "espliciti" = 2.
                    itm.Tag = "carico_neve_opt-0";
                    itm.Description = "carico neve:\n NO: non considera il carico neve\n";
                    itm.Description += "SI (autom.): calcolato in automatico in base alle impostazioni del carico neve\n";
                    itm.Description += "espliciti: carichi neve espliciti (viene creata una condizione di carico neve)";

                    itm.Constraints.Add("NO", 0);
                    itm.Constraints.Add("SI (autom.)", 1);
                    itm.Constraints.Add("espliciti", 2);
                    itm.Value = cap.carico_neve_opt;

                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "opt. vento", cap.carico_vento_opt);
                    itm.Tag = "carico_vento_opt-0";
                    itm.Description = "carico vento:\n NO: non considera il carico vento\n";
                    itm.Description += "SI (autom.): calcolato in automatico in base alle impostazioni del carico vento\n";
                    itm.Description += "espliciti: carichi del vento espliciti (viene creata una condizione di carico vento)";
                    itm.Constraints.Add("NO", 0);
                    itm.Constraints.Add("SI (autom.)", 1);
                    itm.Constraints.Add("espliciti", 2);
                    itm.Value = cap.carico_vento_opt;

                    // The seismic option also decides whether the next item is built.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "opt. sisma", cap.carico_sisma_opt);
                    itm.Tag = "carico_sisma_opt-0";
                    itm.Description = "azione sismica:\n NO: non considera l'azione sismica\n";
                    itm.Description += "SI (autom.): calcolato in automatico in base ai parametri sismici\n";
                    itm.Description += "espliciti: carichi sisma espliciti (viene creata una condizione di carico sisma)";
                    itm.Constraints.Add("NO", 0);
                    itm.Constraints.Add("SI (autom.)", 1);
                    itm.Constraints.Add("espliciti", 2);
                    if (cap.carico_sisma_opt > 0)
                    {
                        // sisma_Y_opt takes 0, 1 or 2 for none, nodes only, or nodes and members.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "opt. sisma Y", cap.sisma_Y_opt);
                        itm.Tag = "sisma_Y_opt-0";

                        itm.Description = "considera anche l'azione sismica nella direzione normale alla capriata:\n";
                        itm.Description += "- SOLO NODI: ne tiene conto solo nelle verifiche delle unioni\n";
                        itm.Description += "- NODI+ASTE: ne tiene conto sia nella verifica dei puntoni (flessione orizzontale) che nelle verifiche delle unioni\n";

                        itm.Constraints.Add("NO", 0);
                        itm.Constraints.Add("Solo nodi", 1);
                        itm.Constraints.Add("Nodi+Aste", 2);
                        itm.Value = cap.sisma_Y_opt;
                    }
                    cat1.Expanded = true;

                    // The seismic forces category is built for every carichi_opt value.
                    cat1 = PG1.AddCategory("forze sismiche");

                    // The value is computed from the project's seismic parameters and is for
                    // display only. The Tag "no" marks items that do not map to a field.
                    app = clFunctionsGen.Sa_78152(-1, 1, -1, Progetto.ParametriCalcolo);
                    // The result is rounded to three decimals for display, so 0.23456 shows as
                    // 0.235.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "Fa/Wa [7.2.1]", Math.Round( app,3).ToString());
                    itm.ReadOnly = true;
                    itm.Tag = "no";
                    itm.Description = "Forza sismica unitaria (per unità di peso elementi) calcolata secondo la 7.2.1 per il valore massimo dello spettro di progetto";
                    itm.Description += "\n Sa calcolata secondo il par. 7.8.1.5.2 \n (vedi parametri sismici)\nDATO NON MODIFICABILE";

                    // sisma_Fa_Wa_espl is rounded to three decimals only for display. The stored
                    // value keeps its full precision.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, "sisma espl.", Math.Round(cap.sisma_Fa_Wa_espl,3).ToString());
                    itm.ReadOnly = false;
                    itm.Tag = "sisma_Fa_Wa_espl";
                    // The value 1 is the threshold. Below 1, for example 0.2, the value is a
                    // spectral coefficient applied to the automatic seismic mass. At 1 or above,
                    // for example 15, it is the total seismic shear in kN.
                    itm.Description = "Forza sismica assegnata esplicitamente:\n- se < 1 => rappresenta il coeff. di accelerazione spettrale che verrà applicato alla massa sismica ";
                    itm.Description += "calcolata in automatica (equivalente a Fa/Wa secondo la 7.2.1) \n";
                    itm.Description += "- se >= 1 rappresenta l'intero tagliante sismico da applicare alla capriata, in kN \n";

                    cat1.Expanded = true;


                    // The ridge data appears only for carichi_opt 2 and the rafter floor data only
                    // for 1. Explicit loads, 0, add neither.
                    if (cap.carichi_opt == 2)
                    {

                        cat1 = PG1.AddCategory("dati solaio copertura su colmo");

                        // r_Aeffcolmo is passed as a double, and its description gives 0.25 as the
                        // default.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "rapp Aeff/Atot solaio [cm]", cap.r_Aeffcolmo);
                        itm.Tag = "r_Aeffcolmo";
                        itm.Description = "Nel caso di solaio di copertura poggiante sul colmo viene calcolata in automatica l'area totale delle falde ";
                        itm.Description += "ma ai fini del calcolo delle forze gravanti sulla capriata si considera un'aliquota dell'area totale ";
                        itm.Description += "in considerazione che la copertura grava su gronda e colmo, e la parte di carico sul colmo è suddivisa ";
                        itm.Description += "tra appoggio iniziale (capriata) e appoggio finale.\n\n valore di default : 0.25";

                        cat1.Expanded = true;
                    }

                    if (cap.carichi_opt == 1)
                    {



                        cat1 = PG1.AddCategory("dati solaio copertura su puntoni");

                        // The floor type is read from the right rafter in both the symmetric and
                        // asymmetric cases.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "tipo solaio", cap.puntone_dx.Carico_solaio.solaio_numero);
                        // The floor types come from struttura_platformframe.SolaiLegno and are
                        // stored by their numero.
                        foreach (clSolaioLegno slm in struttura_platformframe.SolaiLegno)
                        {
                            str = slm.nome;
                            // Floors are offered by name, with their numero as the stored value.
                            itm.Constraints.Add(str, slm.numero);
                        }
                        itm.Value = cap.puntone_dx.Carico_solaio.solaio_numero;
                        // The Tag is set after Value here, the reverse of most items. Only the key
                        // string matters to the edit handler.
                        itm.Tag = "puntone_dx.Carico_solaio.solaio_numero-0";
                        itm.Description = "Solaio tipo da considerare poggiato sui puntoni\n";


                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "simmetrico", cap.simmetria_carichi);
                        itm.Tag = "simmetria_carichi";
                        itm.Constraints.Add("SI", 1);
                        itm.Constraints.Add("NO", 0);
                        // simmetria_carichi uses 1 for symmetric and 0 for differentiated loads.
                        itm.Value = cap.simmetria_carichi;
                        itm.Description = "Simmetria del carico solaio:\nSI : solaio su puntone sx = solaio puntone dx\nNO : definizione differenziata dei carichi solaio per i due puntoni";

                        str = "";
                        // With symmetric loads, the right rafter's fields stay in this category
                        // and stand for both rafters. With asymmetric loads, separate "puntone
                        // destro" and "puntone sinistro" categories are built.
                        if (cap.simmetria_carichi == 0)
                        {
                            cat1.Expanded = true;
                            cat1 = PG1.AddCategory("puntone destro");
                        }

                        //---
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "L.dx.in [cm]", cap.puntone_dx.Carico_solaio.solaio_Lin_dx / 10);
                        itm.Tag = "puntone_dx.Carico_solaio.solaio_Lin_dx-0";
                        itm.Description = "Lunghezza del solaio di copertura gravante direttamente sul lato destro del puntone a livello di appoggio sulla catena.\n";
                        itm.Description += "Definisce la geometria dell'area di influenza del solaio, la lunghezza si riferisce al tratto direttamente gravante sul puntone";
                        itm.Description += " (es. 1/2 della luce tra 2 appoggi del solaio.\n";
                        //---
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "L.dx.fin [cm]", cap.puntone_dx.Carico_solaio.solaio_Lfin_dx / 10);
                        itm.Tag = "puntone_dx.Carico_solaio.solaio_Lfin_dx-0";
                        itm.Description = "Lunghezza del solaio di copertura gravante direttamente sul lato destro del puntone a livello di appoggio sul colmo.\n";
                        itm.Description += "Definisce la geometria dell'area di influenza del solaio, la lunghezza si riferisce al tratto direttamente gravante";
                        itm.Description += " sul puntone (es. 1/2 della luce tra 2 appoggi del solaio.\n";
                        //---
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "L.sx.in [cm]", cap.puntone_dx.Carico_solaio.solaio_Lin_sx / 10);
                        // The right rafter carries lengths for both of its sides, "dx" and "sx",
                        // and each has its own Tag.
                        itm.Tag = "puntone_dx.Carico_solaio.solaio_Lin_sx-0";
                        itm.Description = "Lunghezza del solaio di copertura gravante direttamente sul lato sinistro del puntone a livello di appoggio sulla catena.\n";
                        itm.Description += "Definisce la geometria dell'area di influenza del solaio, la lunghezza si riferisce al tratto direttamente gravante sul puntone";
                        itm.Description += " (es. 1/2 della luce tra 2 appoggi del solaio.\n";
                        //---
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "L.sx.fin [cm]", cap.puntone_dx.Carico_solaio.solaio_Lfin_sx / 10);
                        itm.Tag = "puntone_dx.Carico_solaio.solaio_Lfin_sx-0";
                        itm.Description = "Lunghezza del solaio di copertura gravante direttamente sul lato sinistro del puntone a livello di appoggio sul colmo.\n";
                        itm.Description += "Definisce la geometria dell'area di influenza del solaio, la lunghezza si riferisce al tratto direttamente gravante";
                        itm.Description += " sul puntone (es. 1/2 della luce tra 2 appoggi del solaio.\n";

                        //---
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "L.solaio.auto", cap.Lsolai_puntoni_auto);
                        itm.Tag = "Lsolai_puntoni_auto";
                        itm.Constraints.Add("SI", 1);
                        itm.Constraints.Add("NO", 0);
                        itm.Value = cap.Lsolai_puntoni_auto;
                        itm.Description = "Se attivo calcola automaticamente gli scostamenti iniziale e finale per determinare la lunghezza totalle del solaio all'estradosso";

                        //---
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "dx.in. [cm]", cap.puntone_dx.Carico_solaio.dXin / 10);
                        itm.Tag = "puntone_dx.Carico_solaio.dXin-0";
                        itm.Description = "Scostamento/prolungamento del solaio rispetto al punto iniziale dell'estradosso del puntone (lato catena).\n";

                        //---
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "dx.fin. [cm]", cap.puntone_dx.Carico_solaio.dXfin / 10);
                        itm.Tag = "puntone_dx.Carico_solaio.dXfin-0";
                        itm.Description = "Scostamento/prolungamento del solaio rispetto al punto finale dell'estradosso del puntone (lato colmo).\n";




                        cat1.Expanded = true;

                        // The left rafter gets its own category only when loads are not symmetric.
                        // It has the six length and offset items, but no floor type and no
                        // automatic switch.
                        if (cap.simmetria_carichi == 0)
                        {
                            cat1.Expanded = true;
                            cat1 = PG1.AddCategory("puntone sinistro");

                            //---
                            itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "L.dx.in [cm]", cap.puntone_sx.Carico_solaio.solaio_Lin_dx / 10);
                            // The left rafter's Tags mirror the right rafter's, with puntone_sx in
                            // place of puntone_dx.
                            itm.Tag = "puntone_sx.Carico_solaio.solaio_Lin_dx-0";
                            itm.Description = "Lunghezza del solaio di copertura gravante direttamente sul lato destro del puntone a livello di appoggio sulla catena.\n";
                            itm.Description += "Definisce la geometria dell'area di influenza del solaio, la lunghezza si riferisce al tratto direttamente gravante sul puntone";
                            itm.Description += " (es. 1/2 della luce tra 2 appoggi del solaio.\n";
                            //---
                            itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "L.dx.fin [cm]", cap.puntone_sx.Carico_solaio.solaio_Lfin_dx / 10);
                            itm.Tag = "puntone_sx.Carico_solaio.solaio_Lfin_dx-0";
                            itm.Description = "Lunghezza del solaio di copertura gravante direttamente sul lato destro del puntone a livello di appoggio sul colmo.\n";
                            itm.Description += "Definisce la geometria dell'area di influenza del solaio, la lunghezza si riferisce al tratto direttamente gravante";
                            itm.Description += " sul puntone (es. 1/2 della luce tra 2 appoggi del solaio.\n";
                            //---
                            itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "L.sx.in [cm]", cap.puntone_sx.Carico_solaio.solaio_Lin_sx / 10);
                            itm.Tag = "puntone_sx.Carico_solaio.solaio_Lin_sx-0";
                            itm.Description = "Lunghezza del solaio di copertura gravante direttamente sul lato sinistro del puntone a livello di appoggio sulla catena.\n";
                            itm.Description += "Definisce la geometria dell'area di influenza del solaio, la lunghezza si riferisce al tratto direttamente gravante sul puntone";
                            itm.Description += " (es. 1/2 della luce tra 2 appoggi del solaio.\n";
                            //---
                            itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "L.sx.fin [cm]", cap.puntone_sx.Carico_solaio.solaio_Lfin_sx / 10);
                            itm.Tag = "puntone_sx.Carico_solaio.solaio_Lfin_sx-0";
                            itm.Description = "Lunghezza del solaio di copertura gravante direttamente sul lato sinistro del puntone a livello di appoggio sul colmo.\n";
                            itm.Description += "Definisce la geometria dell'area di influenza del solaio, la lunghezza si riferisce al tratto direttamente gravante";
                            itm.Description += " sul puntone (es. 1/2 della luce tra 2 appoggi del solaio.\n";
                            //---
                            itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "dx.in. [cm]", cap.puntone_sx.Carico_solaio.dXin / 10);
                            itm.Tag = "puntone_sx.Carico_solaio.dXin-0";
                            itm.Description = "Scostamento/prolungamento del solaio rispetto al punto iniziale dell'estradosso del puntone (lato catena).\n";
                            //---
                            itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "dx.fin. [cm]", cap.puntone_sx.Carico_solaio.dXfin / 10);
                            itm.Tag = "puntone_sx.Carico_solaio.dXfin-0";
                            itm.Description = "Scostamento/prolungamento del solaio rispetto al punto finale dell'estradosso del puntone (lato colmo).\n";

                            cat1.Expanded = true;

                        }
                    }
                }

                // The load condition section adds one header row per condition, with its editable
                // fields as children.
                if (mode == "capriata_condizioni_carico")
                {


                    cat1 = PG1.AddCategory("condizioni di carico");
                    clCondizioneCarico cnd;
                    // Conditions are listed by their position in Condizioni_Carico, while the Tags
                    // use each condition's numero.
                    for (int j = 0; j < cap.Condizioni_Carico.Count; j++)
                    {
                        cnd = cap.Condizioni_Carico[j];
                        str = "n. " + cnd.numero.ToString();
                        // The header row's label is the condition's description, and its value is
                        // "n. " plus the number, for example "n. 3".
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, cnd.descrizione, str);
                        // The header row shows "n. <number>" and has Tag "no". Only its child
                        // items are editable.
                        itm.Tag = "no";


                        str = cnd.descrizione;
                        itmX = itm.AddChildItem(PropertyItemType.PropertyItemString, "descrizione", str);
                        // The numero is appended to the Tag, so condition 3 gives
                        // "condizione.descrizione-3".
                        itmX.Tag = "condizione.descrizione-" + cnd.numero.ToString();
                        itmX.Description = "descrizione";
                        //--------
                        str = cnd.carico.Arr_categoria[cnd.ncat];

                        // ncat is the category index into Arr_categoria, and Value is set again
                        // after the loop.
                        itmX = itm.AddChildItem(PropertyItemType.PropertyItemEnum, "tipo", cnd.ncat);
                        itmX.Tag = "condizione.ncat-" + cnd.numero.ToString();

                        for (i = 0; i < cnd.carico.Arr_categoria.Length; i++)
                        {
                            // For example, i = 4 gives Arr_categoria[4] + " - " + ArrCat1str[2].
                            // Categories 0, 1 and from 9 upward keep their bare name.
                            str = cnd.carico.Arr_categoria[i];
                            // Categories 2 to 8 get a subtitle from ArrCat1str at i-2, so category
                            // 2 uses entry 0.
                            if (i > 1 && i < 9)
                                str = str + " - " + cnd.carico.ArrCat1str[i - 2];
                            itmX.Constraints.Add(str, i);
                        }
                        itmX.Value = cnd.ncat;
                        itmX.Description = "tipologia di carico";


                        //--------
                        itmX = itm.AddChildItem(PropertyItemType.PropertyItemEnum, "durata", cnd.carico.durata);
                        // The duration is stored as an index into Arr_durate_carico.
                        itmX.Tag = "condizione.durata-" + cnd.numero.ToString();

                        for (i = 0; i < cnd.carico.Arr_durate_carico.Length; i++)
                            itmX.Constraints.Add(cnd.carico.Arr_durate_carico[i], i);

                        itmX.Value = cnd.carico.durata;
                        itmX.Description = "durata del carico";
                        //--------

                        itmX = itm.AddChildItem(PropertyItemType.PropertyItemEnum, "attiva", cnd.attiva);
                        // attiva is a 0/1 switch on the condition.
                        itmX.Tag = "condizione.attiva-" + cnd.numero.ToString();
                        itmX.Constraints.Add("SI", 1);
                        itmX.Constraints.Add("NO", 0);
                        itmX.Value = cnd.attiva;

                        // Family grouping is offered only for categories above 1 whose
                        // combinazione_tipo is below 2.
                        if (cnd.ncat > 1 && cnd.carico.combinazione_tipo < 2)
                        {
                            // famiglia is a plain number, so any integer can be entered.
                            itmX = itm.AddChildItem(PropertyItemType.PropertyItemNumber, "famiglia", cnd.famiglia);
                            itmX.Tag = "condizione.famiglia-" + cnd.numero.ToString();
                            itmX.Description = "nella creazione automatica delle combinazioni SLU/SLE (NTC2008 2.5.1-2-3-4) consente di accorpare i carichi variabili come primari/secondari.\n";
                            itmX.Description += "Es. se tutti i variabili hanno famiglia 1 verranno generate in automatico combinazioni SLU in cui i variabili sono considerati tutti primari (o assenti).\n";
                        }

                        //--------
                        app = 1;
                        // If reading ArrValPsi0 at ncat throws, for an index past the end or a
                        // missing array, psi0 shows 1.
                        try { app = cnd.carico.ArrValPsi0[cnd.ncat]; }
                        catch { }
                        itmX = itm.AddChildItem(PropertyItemType.PropertyItemString, "psi0", app.ToString());
                        itmX.Tag = "condizione.psi0-" + cnd.numero.ToString();
                        itmX.Description = "coeff. di combinazione carichi (Tab. 2.5.I NTC 2018)";
                        //--------
                        app = 1;
                        // psi2 uses the same fallback to 1 as psi0.
                        try { app = cnd.carico.ArrValPsi2[cnd.ncat]; }
                        catch { }
                        itmX = itm.AddChildItem(PropertyItemType.PropertyItemString, "psi2", app.ToString());
                        itmX.Tag = "condizione.psi2-" + cnd.numero.ToString();
                        itmX.Description = "coeff. di combinazione per combinazioni eccez./sismiche (Tab. 2.5.I NTC 2018)";

                        // Each condition's row is expanded, so its fields are visible without a
                        // click.
                        itm.Expanded = true;


                    }
                    cat1.Expanded = true;
                }


                // The combination section adds one header row per combination, with type,
                // duration, active switch and one coefficient for each load condition.
                if (mode == "capriata_combinazioni_calcolo")
                {
                    cat1 = PG1.AddCategory("combinazioni di calcolo");
                    clCombinazioneCarico cmb;
                    clCarico crc;


                    for (int j = 0; j < cap.Combinazioni_Carico.Count; j++)
                    {
                        cmb = cap.Combinazioni_Carico[j];
                        str = "comb. n. " + cmb.numero.ToString();


                        // The header row's label is "comb. n. " plus the number, and its value is
                        // the description.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemString, str, cmb.descrizione);
                        itm.Tag = "no";

                        //---- tipo ---
                        itmX = itm.AddChildItem(PropertyItemType.PropertyItemEnum, "tipo", cmb.tipo);
                        itmX.Tag = "combinazione.tipo-" + cmb.numero.ToString();
                        itmX.Description = "tipo di combinazione di calcolo";
                        // "SISMA" in each type name is shown as "SLV". The stored value is still
                        // the index in tipi.
                        for (i = 0; i < cmb.tipi.Length; i++)
                            itmX.Constraints.Add(cmb.tipi[i].Replace("SISMA", "SLV"), i);

                        itmX.Value = cmb.tipo;

                        //-------
                        crc = new clCarico();
                        // A new clCarico is used only to read its Arr_durate_carico list. It is
                        // set to null after the choices are added.
                        itmX = itm.AddChildItem(PropertyItemType.PropertyItemEnum, "durata", cmb.idurata_car_min);
                        itmX.Tag = "combinazione.durata-" + cmb.numero.ToString();
                        itmX.Description = "durata minima del carico caratteristica della combinazione di calcolo ";
                        for (i = 0; i < crc.Arr_durate_carico.Length; i++)
                            itmX.Constraints.Add(crc.Arr_durate_carico[i], i);
                        itmX.Value = cmb.idurata_car_min;
                        crc = null;

                        //--------
                        itmX = itm.AddChildItem(PropertyItemType.PropertyItemEnum, "attiva", cmb.attiva);
                        itmX.Tag = "combinazione.attiva-" + cmb.numero.ToString();
                        itmX.Constraints.Add("SI", 1);
                        itmX.Constraints.Add("NO", 0);
                        itmX.Value = cmb.attiva;



                        //-------- coeff. comb -------------
                        itmX = itm.AddChildItem(PropertyItemType.PropertyItemString, "coeff. comb.", "");
                        // The coefficient row is a header tagged "no". The coefficients are its
                        // children.
                        itmX.Tag = "no";
                        // One child is added for each load condition, in list order.
                        for (i = 0; i < cap.Condizioni_Carico.Count; i++)
                        {

                            // If coeff_comb has fewer entries than there are load conditions,
                            // "N/A" is shown for the missing ones. The Tag uses the position i,
                            // not the condition number.
                            if (cmb.coeff_comb.Length > i) str = cmb.coeff_comb[i].ToString(); else str = "N/A";

                            str1 = cap.Condizioni_Carico[i].descrizione;
                            // A condition with an empty description falls back to "cond. <number>.
                            // <tag>".
                            if (str1 == "") str1 = "cond. " + cap.Condizioni_Carico[i].numero.ToString() + ". " + cap.Condizioni_Carico[i].tag;

                            itmP = itmX.AddChildItem(PropertyItemType.PropertyItemString, str1, str);
                            // The third condition, for example, gets "combinazione.coeff_comb-2"
                            // whatever its numero.
                            itmP.Tag = "combinazione.coeff_comb-" + i.ToString();
                        }



                    }
                    cat1.Expanded = true;


                }

                // The two placeholder modes each add one category and return early.
                if (mode == "capriata_carichi_puntoni")
                {


                    // This mode shows only a placeholder category and returns before the
                    // category-state restore.
                    cat1 = PG1.AddCategory("procedura in fase di sviluppo");
                    return;


                }


                if (mode == "capriata_carichi_colmo")
                {


                    // This is the same placeholder as above, for the ridge loads mode.
                    cat1 = PG1.AddCategory("procedura in fase di sviluppo");
                    return;


                }



                // The display options section edits entries of the cap.opt_visualizza array, each
                // keyed by its index in the Tag.
                if (mode == "capriata_opzioni_visualizzazione")
                {
                    // One 0 is appended when the array has fewer than 8 entries, because indices
                    // up to 7 are read below.
                    if (cap.opt_visualizza.Length < 8) cap.opt_visualizza = clFunctionsGen.Array_db_push(cap.opt_visualizza, 0);

                    cat1 = PG1.AddCategory("Opzioni vis. 3D");
                    // Items here are created with an empty string and get their numeric Value
                    // afterwards. Each Tag suffix names the array index the item stands for.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "Visualizza ", "");
                    itm.Constraints.Add("nessuna", 0);
                    itm.Constraints.Add("verif. SLU (gen)", 1);
                    // The values 11 and 12 are not contiguous with the others. This 3D choice is
                    // stored at index 6.
                    itm.Constraints.Add("verif. SLU presso-fles", 11);
                    itm.Constraints.Add("verif. SLU taglio", 12);
                    itm.Constraints.Add("verif. SLE (freccia)", 2);
                    itm.Constraints.Add("verif. FUOCO", 3);
                    // The stored value at index 6 must be one of 0, 1, 2, 3, 11 or 12 to match a
                    // choice.
                    itm.Value = cap.opt_visualizza[6];
                    itm.Tag = "opt_visualizza-6";
                    itm.Description = "Colormap di verifica delle travi:\n- rosso: non verificate \n - verde: verificate";
                    cat1.Expanded = true;

                    cat1 = PG1.AddCategory("Opzioni vis. 2D");
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "Visualizza ", "");
                    itm.Constraints.Add("travi + solaio", 0);
                    itm.Constraints.Add("carichi cond.", 1);
                    itm.Constraints.Add("sollecitazioni", 2);
                    itm.Constraints.Add("deformate", 3);
                    itm.Constraints.Add("reazioni vincolari", 4);
                    itm.Constraints.Add("schema modello FEM", 5);
                    // Index 0 holds the 2D view, from 0 to 5, and it drives which of the items
                    // below appear.
                    itm.Value = cap.opt_visualizza[0];
                    itm.Tag = "opt_visualizza-0";

                    // The "beams + floor" view forces index 2 back to conditions.
                    if (cap.opt_visualizza[0] == 0) cap.opt_visualizza[2] = 0;

                    if (cap.opt_visualizza[0] == 2)
                    {
                        // The force component at index 1 is listed as Vy, Mx, Vx, N, while the
                        // stored values are 1, 3, 0 and 2.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "sollecitazione", "");
                        itm.Constraints.Add("Vy", 1);
                        itm.Constraints.Add("Mx", 3);
                        itm.Constraints.Add("Vx", 0);
                        itm.Constraints.Add("N", 2);

                        itm.Value = cap.opt_visualizza[1];
                        itm.Tag = "opt_visualizza-1";
                    }

                    // The condition or combination switch appears for forces, deformed shapes and
                    // reactions (2, 3 and 4). It is not shown for the FEM scheme, 5.
                    if (cap.opt_visualizza[0] >= 2 && cap.opt_visualizza[0] != 5)
                    {
                        // Index 2 chooses between conditions (0) and combinations (1). The two
                        // pickers below test it.
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "cond/comb", "");
                        itm.Constraints.Add("condizioni", 0);
                        itm.Constraints.Add("combinazioni", 1);
                        itm.Value = cap.opt_visualizza[2];
                        itm.Tag = "opt_visualizza-2";
                    }



                    // The load condition picker is shown for views above 0 when index 2 is 0 and
                    // the view is not 5. It stores the condition numero, not its position.
                    if (cap.opt_visualizza[0] > 0 && cap.opt_visualizza[2] == 0 & cap.opt_visualizza[0] != 5)
                    {
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "cond. carico ", "");
                        for (i = 0; i < cap.Condizioni_Carico.Count; i++)
                        {

                            // Condition labels use their description as it is, even when it is
                            // empty.
                            itm.Constraints.Add(cap.Condizioni_Carico[i].descrizione, cap.Condizioni_Carico[i].numero);
                        }

                        itm.Value = cap.opt_visualizza[3];
                        itm.Tag = "opt_visualizza-3";
                        itm.Description = "Condizione di carico da visualizzare";
                    }


                    // The combination picker also offers the pseudo-combinations 101 and 102 for
                    // the deflection checks. Both are stored in index 3, like the condition
                    // number.
                    if (cap.opt_visualizza[0] > 1 && cap.opt_visualizza[2] == 1 & cap.opt_visualizza[0] != 5)
                    {
                        itm = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "comb.calcolo ", "");


                        str = "";

                        for (i = 0; i < cap.Combinazioni_Carico.Count; i++)
                        {
                            str = cap.Combinazioni_Carico[i].descrizione;
                            // A combination with an empty description is labelled by its number,
                            // for example "7".
                            if (str == "") str = cap.Combinazioni_Carico[i].numero.ToString();
                            itm.Constraints.Add(str, cap.Combinazioni_Carico[i].numero);

                        }
                        itm.Constraints.Add("SLE rara (freccia)", 101);
                        itm.Constraints.Add("SLE q.perm (freccia)", 102);
                        // Index 3 holds either a combination number or 101 or 102, so a stale
                        // condition number from the other picker may match no choice.
                        itm.Value = cap.opt_visualizza[3];
                        itm.Tag = "opt_visualizza-3";
                        itm.Description = "Combinazione di calcolo da visualizzare";
                    }
                    cat1.Expanded = true;

                    cat1 = PG1.AddCategory("scala");

                    // A scale of 0 means automatic scaling of the diagrams.
                    itm = cat1.AddChildItem(PropertyItemType.PropertyItemDouble, "scala ", cap.opt_visualizza[7]);
                    itm.Tag = "opt_visualizza-7";
                    itm.Description = "scala di rappresentazione dei diagrammi:\n0=automatico";
                    cat1.Expanded = true;

                }


                // Re-applies the saved open or closed state of each category once the grid is
                // built. The connector modes and the placeholder modes return earlier, so they
                // never reach this call.
                clFunctionsGen.PG1_read_CategOpenClosed(ref PG1);




            }

            catch (Exception ex1)
            { MessageBox.Show("Impossibile compilare i dati della capriata:\n" + ex1.Message, "errore capriata", MessageBoxButtons.OK, MessageBoxIcon.Error); }

        }



    }



}
