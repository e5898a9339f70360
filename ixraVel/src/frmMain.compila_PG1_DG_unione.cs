/*
 * Fills the property grid PG1 with editable rows for one joint (unione), found by number in the
 * collection unioni. If no joint has that number, it uses UnioneGlob instead. The mode string
 * picks the set of rows. "note_unione" builds printing, notes, drawing and 3D render options.
 * "fuoco_unione" builds the fire check, with one category of face exposures per active beam. Any
 * other value, null included, builds general data and calculation parameters. UnioneGlob is
 * reassigned to the joint being shown, and the grid's verbs and categories are cleared before
 * rebuilding. Each row's Tag is set to the name of the joint field it shows; fire exposure rows
 * also encode the beam number and face index.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Media;
using ixraVel;
using Microsoft.Win32;


namespace ixraVel
  {
  public partial class frmMain : System.Windows.Forms.Form
    {  // ****************************************************
      //   PROPERTY DATA
      // ****************************************************
      public void compila_PG1_DG_unione(int numUnione,string mode)
          { XtremePropertyGrid.PropertyGridItem cat;               // Categoria della property grid
            // catTrave holds the category of the beam currently being processed in fire mode,
            // while cat is reused for each successive top-level category in every mode.
            XtremePropertyGrid.PropertyGridItem catTrave;          // Categoria della singola asta
            XtremePropertyGrid.PropertyGridItem propItem;          // Riga singola della property grid

            // Scratch string used for the beam category titles in fire mode and for combination
            // type labels in the default mode.
            string s1;
            // stringOld holds the long description of each of the six beam faces and stringNew the
            // short row label; both are indexed by the same face number 0..5.
            string[] stringOld;
            string[] stringNew;

            // This new instance is discarded at once, because the lookup below overwrites the
            // variable.
            clUnione unione = new clUnione();
        
        // Carico unione in base al numero
            unione= func_Find_unione(numUnione,ref (unioni));
            // When the lookup returns null, the global joint is shown instead and numUnione takes
            // its number, so the PG1.Tag written in the default mode names the joint actually
            // displayed; if UnioneGlob is also null the method returns and leaves the grid
            // untouched.
            if (unione==  null)
                { if (UnioneGlob == null) return;
                    unione= UnioneGlob;
                    numUnione=UnioneGlob.numero;
                }
            if (unione==  null)  return;
        //
            UnioneGlob = func_Find_unione(unione.numero, ref (unioni));

            // Single loop index shared by every loop below; each loop resets it, so no value
            // carries over between them.
            int i = 0;
                
            // Both buttons are hidden whenever the grid is rebuilt; no branch below shows them
            // again.
            this.butPG1.Visible = false;
            this.buttonPG1.Visible = false;

            (PG1.Verbs).Clear();
            (PG1.Categories).Clear();
            // The help area is turned on so the Description text set on each row is visible to the
            // user.
            PG1.HelpVisible = true;
              // rimetto in attivo la visibilita della PG1
            PG1.Visible = true;

            // Only the two literal strings below select special layouts; every other mode,
            // including null since a C# switch on a null string falls to default, builds the
            // general data page.
            switch (mode)
                { case "note_unione":
                          {
                            // Enum rows below follow one pattern: the row is created with the
                            // field's integer, each Constraints.Add pairs a label with an integer
                            // value, and Value is assigned after the constraints so the selected
                            // label is the one whose value equals the field.
                            cat = PG1.AddCategory("stampa relazione di calcolo");
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "stampa unica",
                                                                       unione.stampa_relazione);
                            propItem.Tag = "stampa_relazione";
                            propItem.Description = "inserisce la relazione di calcolo di questa unione nella relazione unica di tutte le unioni";
                            // 0 = NO and 1 = SI; a stored value other than 0 or 1 matches none of
                            // these constraints.
                            propItem.Constraints.Add("NO", 0);
                            propItem.Constraints.Add("SI", 1);
                            propItem.Value = unione.stampa_relazione;

                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "Comb. Tab. Verifica",
                                                                              unione.stampa_num_max_verifiche);
                            propItem.Tag = "stampa_num_max_verifiche";
                            // A multi-line description is built by concatenating literals joined
                            // with "\n".
                            propItem.Description = "Il tabulato di verifica riporta i dati relativi a\n" +
                                                   "- TUTTE le combinazioni di calcolo verificate\n" +
                                                   "- solo la combinazione più gravosa (INVILUPPO) ";
                             // A negative stored value offers only "Inviluppo" paired with -1, so
                             // the user cannot switch to "Tutte". A value of 0 or more offers 0 =
                             // Tutte and 1 = Inviluppo. For example, -1 shows a single choice,
                             // while 1 shows both with Inviluppo selected.
                             if (unione.stampa_num_max_verifiche>=0)
                                {  propItem.Constraints.Add("Tutte", 0);
                                   propItem.Constraints.Add("Inviluppo", 1);
                                }
                             else
                                propItem.Constraints.Add("Inviluppo", -1);
                             propItem.Value = unione.stampa_num_max_verifiche;

                            // Numeric row; per its description, 0 means every load combination is
                            // printed rather than a maximum count.
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemNumber, "num.max soll. stampe",
                                                                             unione.carichi_nodo_stampa_num_max);
                            propItem.Tag = "carichi_nodo_stampa_num_max";
                            propItem.Description = "Indica il numero massimo di combinazioni di carichi da stampare nei tabulati delle sollecitazioni nodali o delle aste.\n" +
                                                   "0 = stampa tutte le sollecitazioni";

                            cat.Expanded = true;

                              // Note
                            cat = PG1.AddCategory("Note");
                            // Multiline text rows get an explicit Height so several lines of notes
                            // fit; the value is the joint's note string as is.
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemMultilineString, "note", unione.note);
                            propItem.Tag = "note";
                            propItem.Description = "note";
                            propItem.Height = 100;

                            // The four choices form a 0..3 scale where 3 combines relazione (1)
                            // and esecutivo (2).
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "stampa note", unione.note_stampa);
                            propItem.Tag = "note_stampa";
                            propItem.Description = "Imposta se le note devono essere stampate o meno nel tabulato di calcolo (relazione) e/o esecutivo 2D";
                            propItem.Constraints.Add("NO", 0);
                            propItem.Constraints.Add("relazione", 1);
                            propItem.Constraints.Add("esecutivo", 2);
                            propItem.Constraints.Add("esec+relaz.", 3);
                            propItem.Value = unione.note_stampa;

                            cat.Expanded = true;

                              // prescrizioni
                            cat = PG1.AddCategory("prescrizioni");
                            // Same multiline pattern as the notes, with a smaller height for the
                            // prescriptions text.
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemMultilineString, "prescrizioni", unione.prescrizioni);
                            propItem.Tag = "prescrizioni";
                            propItem.Description = "prescrizioni";
                            propItem.Height = 50;

                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "stampa prescr.",unione.prescrizioni_stampa);
                            propItem.Tag = "prescrizioni_stampa";
                            propItem.Description = "Imposta se le prescrizioni devono essere stampate o meno nel tabulato di calcolo (relazione) e/o esecutivo 2D";
                            propItem.Constraints.Add("NO", 0);
                            propItem.Constraints.Add("relazione", 1);
                            propItem.Constraints.Add("esecutivo", 2);
                            propItem.Constraints.Add("esec+relaz.", 3);
                            propItem.Value = unione.prescrizioni_stampa;

                            cat.Expanded = true;

                            // Appunti e promemoria
                            cat = PG1.AddCategory("appunti e promemoria");
                            // Appunti has no print option row, unlike notes and prescriptions; its
                            // description says it feeds the on-screen checks report.
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemMultilineString, "appunti", unione.appunti);
                            propItem.Tag = "appunti";
                            propItem.Description = "appunti che verranno riportati come promemoria nel report dei controlli a video";
                            propItem.Height = 50;

                            cat.Expanded = true;

                            // Parametri di disegno
                            cat = PG1.AddCategory("Parametri di disegno");
                            // 0 = NO and 1 = SI for including the 2D drawing in the general sheet.
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "assembla tav.", unione.stampa_dxf_tavole);
                            propItem.Tag = "stampa_dxf_tavole";
                            propItem.Description = "Stampa l'esecutivo 2D dell'unione nella tavola generale";
                            propItem.Constraints.Add("NO", 0);
                            propItem.Constraints.Add("SI", 1);
                            propItem.Value = unione.stampa_dxf_tavole;

                            // The scale is shown as plain text from ToString, not as a numeric
                            // row; per the description, 0 means the project's general scale value
                            // is used.
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "scala  1:",unione.scala_disegno.ToString());
                            propItem.Tag = "scala_disegno";
                            propItem.Description = "Scala di disegno esecutivo nell'assemblaggio delle tavole.\n"+
                                                   "0 = valore dati gen. progetto\n" +
                                                   "Se il dato non viene modificato verrà sempre assunto il valore imposto dei dati generali del progetto.\n";

                            cat.Expanded = true;

                            // Render 3D
                            cat = PG1.AddCategory("Rappresentazione 3D");
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "tipo render 3D", unione.default_Vis3D_render);
                            propItem.Tag = "default_Vis3D_render";
                            propItem.Description = "Imposta il tipo di render di rappresentazione della connessione nella vista 3D";
                            // Each render name in VisRender_array becomes a choice valued by its
                            // index. The current choice is found by comparing names, so if the
                            // stored name appears twice the last index wins. If the name is not in
                            // the array and is not empty, Value is not reassigned here.
                            for (i=0;i< clFunctionsGen.VisRender_array.Length;i++)
                               { propItem.Constraints.Add(clFunctionsGen.VisRender_array[i], i);
                                 if(clFunctionsGen.VisRender_array[i] == unione.default_Vis3D_render) 
                                               { propItem.Value = i;}
                               }
                            // The "non impostato" choice (-1) is added after all array entries,
                            // and an empty stored name selects it.
                            propItem.Constraints.Add("non impostato", -1);
                            if (unione.default_Vis3D_render == "") propItem.Value = -1;
                            cat.Expanded = true;

                            break;
                          }

                  // Fire mode has one category for the check itself, then an "esposizione
                  // elementi" header, then one category per beam added at top level of PG1.
                  case "fuoco_unione":
                            cat = PG1.AddCategory("Verifica resistenza al fuoco");
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "effettua verifica", unione.fuoco_verifica_opt);
                            propItem.Tag = "fuoco_verifica_opt";
                            // The joint's own field is forced to 0 when it holds anything other
                            // than 0 or 1, so this display step can change the model. The row was
                            // already created with the old value, which is why Value is set again
                            // further down.
                            if (unione.fuoco_verifica_opt != 0 && unione.fuoco_verifica_opt != 1) unione.fuoco_verifica_opt = 0;
                            // "SI" is offered only when fuoco_show is positive; otherwise the only
                            // choice is "NO", and the check cannot be switched on from here.
                            if (unione.fuoco_show > 0)
                                { propItem.Constraints.Add("SI", 1);
                                  }
                            propItem.Constraints.Add("NO", 0);
                            propItem.Value = unione.fuoco_verifica_opt;
                            propItem.Description = "Effettua la verifica al fuoco della connessione secondo EC5 - UNI EN 1995-1-2";
                              // tempo di resistenza al fuoco
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "treq [min]",
                                                                             unione.fuoco_tf.ToString());
                            propItem.Tag = "fuoco_tf";
                            propItem.Description = "Tempo di resistenza al fuoco richiesto";
                            new clFuoco();
                            cat.Expanded = true;

                              // Spessore / lato protetto
                            cat = PG1.AddCategory("esposizione elementi");
                            cat.Expanded = true;

                              // Creo una categoria per ogni trave
                            foreach (clTrave trave in unione.travi)
                              { if ((trave != null))
                                    if (trave.esiste != 0)    // elementi disattivati
                                        { s1 = trave.nome;
                                            // The category title is the beam name, followed by its
                                            // description in parentheses when one exists and
                                            // differs from the name, e.g. name "T3" and
                                            // description "colmo" give "T3 (colmo)".
                                            if ((trave.descrizione != null) && (trave.descrizione != trave.nome))
                                                s1 = s1 + " (" + trave.descrizione + ")";
                                            // The label and description arrays are rebuilt for
                                            // every beam, but their content is the same each time.
                                            stringNew = new string[6]
                                                                     { "estradosso",   "lato dx",    "intradosso", 
                                                                            "lato sx", "estrem. iniz.",  "estrem.fin." };
                                            stringOld = new string[6]
                                                                     { "estradosso trave o, per le colonne lato parallelo alla base della sezione", 
                                                                       "lato destro, parallelo all'altezza della sezione",
                                                                       "intradosso trave, parallelo alla base. Nelle colonne lato corrispondente alla base",
                                                                       "lato sinistro, parallelo all'altezza della sezione",
                                                                       "faccia corrispondente alla sezione dell'estremo iniziale della trave",
                                                                       "faccia corrispondente alla sezione dell'estremo finale della trave" };
                                            catTrave = PG1.AddCategory(s1);
                                            // Face index i: 0 estradosso, 1 right side, 2
                                            // intradosso, 3 left side, 4 start end face, 5 end
                                            // face; the same index selects
                                            // fuoco_esposizione_opt_show[i],
                                            // fuoco_esposizione_lato[i] and the two label arrays.
                                            for (i = 0; i < 6; i++)
                                            {
                                                // fuoco_esposizione_opt_show[i] decides how face i
                                                // appears. A value of -1 hides it. A value of 0 or 1
                                                // gives an enum row, and a value above 1 gives a
                                                // free text row. Other negative values produce no
                                                // row either.
                                                if (trave.fuoco_esposizione_opt_show[i] != -1)
                                                {
                                                    // Inside this block the code is 0 or 1, so code 0
                                                    // offers only "esposto" (value 0) and code 1 offers
                                                    // only "non esposto" (value -1); the user sees a
                                                    // single fixed choice in either case.
                                                    if ((trave.fuoco_esposizione_opt_show[i] == 0) ||
                                                        (trave.fuoco_esposizione_opt_show[i] == 1))
                                                    {
                                                        propItem = catTrave.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, stringNew[i],
                                                                                                            trave.fuoco_esposizione_lato[i]);
                                                        // Tag format is the field name, "|t" plus the beam
                                                        // number, then "|" plus the face index. For example,
                                                        // beam 12 and face 3 give
                                                        // "fuoco_esposizione_lato|t12|3". The text row below
                                                        // uses the identical tag.
                                                        propItem.Tag = "fuoco_esposizione_lato|t" + trave.numero.ToString() + "|" + i.ToString();
                                                        if ((trave.fuoco_esposizione_opt_show[i] == 0) ||
                                                            (trave.fuoco_esposizione_opt_show[i] > 1))
                                                            propItem.Constraints.Add("esposto", 0);
                                                        if ((trave.fuoco_esposizione_opt_show[i] == 1) ||
                                                            (trave.fuoco_esposizione_opt_show[i] > 1))
                                                            propItem.Constraints.Add("non esposto", -1);
                                                        if (trave.fuoco_esposizione_opt_show[i] > 1)
                                                            propItem.Constraints.Add("protetto", trave.fuoco_esposizione_lato[i]);
                                                        // The row's value is the stored exposure number for
                                                        // that face, which in this block should be 0 or -1
                                                        // to match a listed choice.
                                                        propItem.Value = trave.fuoco_esposizione_lato[i];
                                                        propItem.Description = "tipo di esposizione del lato/estremo asta:\n" + stringOld[i];
                                                      }

                                                    // For codes above 1 the face is edited as free text.
                                                    // 0 means exposed, -1 means protected, and a
                                                    // positive number is the protection layer thickness,
                                                    // as listed in the description appended below.
                                                    if (trave.fuoco_esposizione_opt_show[i] > 1)
                                                        { propItem = catTrave.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, stringNew[i],
                                                                                            trave.fuoco_esposizione_lato[i].ToString());
                                                          propItem.Tag = "fuoco_esposizione_lato|t" + trave.numero.ToString() + "|" + i.ToString();
                                                          propItem.Description = "tipo di esposizione del lato/estremo asta:\n" + stringOld[i];
                                                          // The legend of accepted numbers is appended to the
                                                          // face description so the free text entry is
                                                          // documented in the help area.
                                                          propItem.Description += "\n\n 0: esposto\n -1 : protetto\n > 0 spessore strato protezione";
                                                        }
                                                  }
                                              } // chiude for 6

                                          // Each beam category is expanded as soon as its face
                                          // rows are added.
                                          catTrave.Expanded = true;
                                      } 
                                  }  // chiude foreach
                            // cat still refers to the "esposizione elementi" header here, because
                            // the beam loop only changes catTrave.
                            cat.Expanded = true;
                            break;

                  default:
                          {  PG1.Tag = "dati_generali_unione-" + numUnione.ToString();
                            // Dati generali UNIONE
                            cat = PG1.AddCategory("Dati generali unione");
                            // The category description shows the joint's tipo and tipo2 joined by
                            // a dash, e.g. tipo "A" and tipo2 "2" give "(A-2)".
                            cat.Description = "(" + unione.tipo + "-" + unione.tipo2 + ")";
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "descrizione", unione.descrizione);
                            propItem.Tag = "descrizione";
                            propItem.Description = "descrizione del tipo di unione";

                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "numero scheda tipo", unione.scheda_nodo_tipo);
                            propItem.Tag = "scheda_nodo_tipo";
                            propItem.Description = "Se impostato consente di avere in stampa l'indicazione nella scheda di verifica dell'unione tipo.\n" +
                                                   "In questo modo è possibile riferire direttamente la scheda ai nodi in esecutivo\n";

                            // The joint number is shown as an editable text row through ToString,
                            // tagged "numero".
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "numero", unione.numero.ToString());
                            propItem.Tag = "numero";
                            propItem.Description = "numero unione";

                            cat.Expanded = true;

                            // Parametri di calcolo
                            cat = PG1.AddCategory("Parametri di calcolo");
                            // The code choices come from the joint's own NOrme array, with each
                            // name valued by its index; Norma is therefore an index into that
                            // array.
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "Norma", unione.Norma);
                            propItem.Tag = "Norma";
                            for (i = 0; i < unione.NOrme.Length; i++)
                                propItem.Constraints.Add(unione.NOrme[i], i);
                            propItem.Value = unione.Norma;
                            propItem.Description = "Norma di riferimento per il calcolo dell'unione";

                            // These two rows, whose labels refer to NTC 2018, appear only when the
                            // code index is 2; for any other code the fields keep their values but
                            // are not shown.
                            if (unione.Norma == 2)
                                { propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "col. coef.parz.", unione.colonna2018);
                                  propItem.Tag = "colonna2018";
                                  propItem.Constraints.Add("A", 0);
                                  propItem.Constraints.Add("B", 1);
                                  propItem.Value = unione.colonna2018;
                                  propItem.Description = "Colonna Tab. 4.4.III NTC 2018 per coeff. sicurezza parziali materiali legno";

                                  propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "gM,sism", unione.gM_sism_2018);
                                  propItem.Tag = "gM_sism_2018";
                                  propItem.Description = "coeff. paziali di sicurezza da assumere per le combinazioni sismiche (rif. Tabella 4.4.III NTC 2018):\n" +
                                                         "utilizza i coeff. delle combinazioni fondamentali o eccezionali \n" +
                                                         "vedi 7.3.6.1 ELEMENTI STRUTTURALI (ST) -> VERIFICHE DI RESISTENZA (RES)";
                                  propItem.Constraints.Add("comb. fondam.", 0);
                                  propItem.Constraints.Add("comb. eccez.", 1);
                                  propItem.Value = unione.gM_sism_2018;
                                }

                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "classe di servizio", unione.classe_servizio);
                            propItem.Tag = "classe_servizio";
                            // The loop runs i = 1, 2, 3, so service classes 1 to 3 are offered,
                            // each labelled and valued by its own number.
                            for (i = 1; i < 4; i++)
                                propItem.Constraints.Add(i.ToString(), i);
                            propItem.Value = unione.classe_servizio;
                            propItem.Description = "classe di servizio";

                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "duttilità richiesta", unione.duttilita_richiesta);
                            propItem.Tag = "duttilita_richiesta";
                            propItem.Description = "livello di duttilità richiesto per l'unione (rif. Tabella 7.7.I NTC 2008):\n";
                            propItem.Description += "- non verifica : non effettua la verifica di duttilità\n";
                            propItem.Description += "- bassa/ridotta : sollecitazioni calcolate con q <= 2.5 (portali iperstatici)\n";
                            propItem.Description += "- duttile : sollecitazioni calcolate con q <= 4.0 (portali iperstatici)\n";
                            // Levels 0..2 are offered, plus "---" with value -1.
                            propItem.Constraints.Add("non richiesta", 0);
                            propItem.Constraints.Add("bassa/ridotta", 1);
                            propItem.Constraints.Add("duttile", 2);
                            propItem.Constraints.Add("---", -1);
                            propItem.Value = unione.duttilita_richiesta;

                            // The overstrength factor row is shown only for code index 2; per its
                            // description, the overstrength check runs only when gRd is greater
                            // than 1.
                            if (unione.Norma == 2)
                                { propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "sovra.res. gRd", unione.gRd.ToString());
                                  propItem.Tag = "gRd";
                                  propItem.Description = "fattore di sovraresistenza richiesto per l'unione (rif. Tabella 7.2.I NTC 2018):\n" +
                                                         "- la sovraresistenza è richiesta per le unioni considerate non duttili\n" +
                                                         "- se si progetta una unione NON duttile e le sollecitazioni sono state ricavate da un'analisi con fattore di struttura q>1,5 " +
                                                         "si può assegnare il valore in Tab. 7.2.I \n  - 1.6 in CD'A'\n  - 1.3 in CD'B'\n\n" +
                                                         "- negli altri casi è possibile assegnate il valore 1\n\nla verifica di sovraresistenza verrà effettuata solo per unioni che:\n " +
                                                         "1. sono soggette a sollecitazioni sismiche (autom.)\n " +
                                                         "2. gRd > 1\n ";
                                }

                            // The cyclic reduction factor is edited as text through ToString.
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "beta,cicl", unione.beta_cicl_sism.ToString());
                            propItem.Tag = "beta_cicl_sism";
                            propItem.Description = "fattore di riduzione della resistenza del materiale per degrado per deformazioni cicliche delle unioni dissipative (7.7.6 NTC 2018).\n" +
                                                   "\n Valore utilizzato solo per connessioni progettate come dissipative";

                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "Liv. conosc.", unione.LC);
                            propItem.Tag = "LC";
                            propItem.Description = "livello di conoscenza per l'unione:\n";
                            propItem.Description += "- nuovo : non effettua la verifica di duttilità\n";
                            propItem.Description += "- bassa/ridotta : sollecitazioni calcolate con q <= 2.5 (portali iperstatici)\n";
                            propItem.Description += "- duttile : sollecitazioni calcolate con q <= 4.0 (portali iperstatici)\n";
                            // Knowledge levels 0..3; the labels carry the FC value for levels 1 to
                            // 3.
                            propItem.Constraints.Add("nuovo", 0);
                            propItem.Constraints.Add("LC1 (FC=1.35)", 1);
                            propItem.Constraints.Add("LC2 (FC=1.20)", 2);
                            propItem.Constraints.Add("LC3 (FC=1.00)", 3);
                            propItem.Value = unione.LC;

                            cat.Expanded = true;

                            // Parametri di calcolo /2
                            cat = PG1.AddCategory("Parametri di calcolo /2");
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "durata car. val.", unione.idurata_carico_min);
                            propItem.Tag = "idurata_carico_min";
                            // A clCarico instance is created here only to read its label arrays
                            // for load durations and combination types; each array index is the
                            // value stored in the joint.
                            clCarico carico = new clCarico();
                            for (i = 0; i < carico.Arr_durate_carico.Length; i++)
                                propItem.Constraints.Add(carico.Arr_durate_carico[i], i);
                            propItem.Value = unione.idurata_carico_min;
                            propItem.Description = "Durata minima del carico ai fini della SOLA valutazione delle caratt. di resistenza di progetto in assenza di sollecitazioni assegnate." +
                                                   "\n Questo dato NON entra in gioco nelle verifiche ma è utilizzato SOLO per la valutazione delle caratteristiche resistenti di progetto contenute nel report a video (finestra in basso a sinistra)" +
                                                   "\n Nelle verifiche viene utilizzato il valore indicato per il singolo carico.";

                            // combinazione_tipo is an index into carico.combinazione_tipi, filled
                            // by the loop below.
                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "tipo di comb. val.", unione.combinazione_tipo);
                            propItem.Tag = "combinazione_tipo";
                            propItem.Description = "tipo di combinazione di carico.\n" +
                                                   "\n Questo dato NON entra in gioco nelle verifiche ma è utilizzato SOLO per la valutazione delle caratteristiche resistenti di progetto contenute nel report a video (finestra in basso a sinistra)" +
                                                   "\n Nelle verifiche viene utilizzato il valore indicato per il singolo carico.";
                            for (i = 0; i < carico.combinazione_tipi.Length; i++)
                                { s1 = carico.combinazione_tipi[i];
                                  propItem.Constraints.Add(s1, i);
                                }
                            propItem.Value = unione.combinazione_tipo;

                            propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "input carichi", unione.carichi_tipo);
                            propItem.Tag = "carichi_tipo";
                            propItem.Description = "Imposta il tipo di input dei dati:\n" +
                                                   "- nodo : i carichi sono riferiti al nodo strutturale e al sistema di riferimento globale\n\n" +
                                                   "- aste : i carichi sono riferiti alla singola asta e al sistema di riferimento locale di questa\n\n";
                            // With carichi_nodo_show equal to 1 every input type is offered by
                            // index. Otherwise only the current type is listed, which locks the
                            // choice; in that case carichi_tipo must be a valid index into
                            // carichi_tipi, or the array access throws.
                            if (unione.carichi_nodo_show == 1)
                                { for (i = 0; i < unione.carichi_tipi.Length; i++)
                                      propItem.Constraints.Add(unione.carichi_tipi[i], i);
                                }
                            else
                                propItem.Constraints.Add(unione.carichi_tipi[unione.carichi_tipo], unione.carichi_tipo);
                            propItem.Value = unione.carichi_tipo;

                            cat.Expanded = true;

                            // Parametri verifica distanze fori piastre
                            if (unione.blocchiPiastre.Count > 0)
                                { cat = PG1.AddCategory("par. verif. distanze fori piastre");
                                  // This category appears only when the joint has at least one
                                  // plate block; the Count check assumes blocchiPiastre is not
                                  // null.
                                  propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "esposizione", unione.piastre_esposizione_fori);
                                  propItem.Tag = "piastre_esposizione_fori";
                                  // Exposure levels 0..3 select which table of maximum hole
                                  // spacings applies; 3 takes the smallest of the foreseen values.
                                  propItem.Constraints.Add("esposta", 0);
                                  propItem.Constraints.Add("non esposta", 1);
                                  propItem.Constraints.Add("resistente", 2);
                                  propItem.Constraints.Add("minimo", 3);
                                  propItem.Value = unione.piastre_esposizione_fori;
                                  propItem.Description = "tipo di esposizione dell'unione al fine del calcolo delle dei valori massimi di interassi e spaziature dei fori delle piastre in acciaio.\n Rif Tabella 4.2.XIII NTC 2008 / equ. EC3" +
                                                         "\n - unione esposta a fenomeni corrosivi \n - non esposta \n elementi in acciaio resistenti alla corrosione" +
                                                         "\n minimo= assume il minimo tra i valori previsti";

                                  propItem = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "ver.distanze", unione.piastre_verifica_dist_max);
                                  propItem.Tag = "piastre_verifica_dist_max";
                                  propItem.Description = "verifica distanze fori piastre : \n" +
                                                         "- solo minimo \n" +
                                                         "- massimo e minimo \n";
                                  // Unlike every other enum row here, these two constraint values
                                  // are passed as the strings "1" and "0", with "completa" listed
                                  // first.
                                  propItem.Constraints.Add("completa", "1");
                                  propItem.Constraints.Add("solo minimi", "0");
                                  propItem.Value = unione.piastre_verifica_dist_max;

                                  cat.Expanded = true;
                                }
                            // The default branch ends here; in every mode the grid now holds only
                            // the categories added in that branch, because all were cleared before
                            // the switch.
                            break;
                          }
                 }
        }
}
// *** chiude class form
}
