/*
 * Builds the main form's property grid PG1 for one of two views: a floor (piano) of the
 * platform-frame structure, or a drilling pattern (foratura) on a plate together with its
 * connector. Each method first hides butPG1 and buttonPG1, clears the grid's verbs, refreshes the
 * tree through compila_msTV, then clears the categories and adds new ones. Each grid item's Tag
 * names the model field it shows, and computed read-only rows get "no". The floor view writes its
 * identity into PG1.Tag as "piano-N". The drilling view instead reads its target from PG1.Tag, so
 * that tag must already hold at least four '-'-separated parts before it is called.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XtremePropertyGrid;


namespace ixraVel
{
    /// <summary>
    ///  File di costruzione del frmMain
    ///  
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Fills PG1 with the data of floor numero, adding the seismic and slab categories only
        /// when the structure type is not 2; if the floor cannot be found it shows the floor list
        /// in the tree and leaves the grid untouched.
        /// </summary>
        public void compila_PG1_piano(int numero )
        {

            // c1 holds the current category, c3 the current row and c2 a second category; c4 is
            // used for rows nested under c3.
            PropertyGridItem c1, c2, c3, c4;
            // Stays null outside "struttura_PF" mode, which sends the method down the early-return
            // branch below.
            clPiano piano = null;
            if (Glob_mode == "struttura_PF")
            {
                // The floor list is passed by ref into the lookup, and the empty first argument is
                // passed through as given.
                piano = clFunctionsGen.func_Find_piano("", numero, ref struttura_platformframe.Piani);
            }
            
            // This return happens before anything is cleared, so the grid keeps whatever it showed
            // before.
            if (piano == null)
            {
                // Points the tree at the floors node (index 0) instead of a single floor.
                this.compila_msTV("piani", 0);
                return;
            }
            // Only used to fill the service-class choices.
            int li = 0; // iteratore

            // Both grid buttons are hidden and the verbs cleared so that nothing left from a
            // previous view stays active on this one.
            this.butPG1.Visible = false;
            this.buttonPG1.Visible = false;
            this.PG1.Verbs.Clear();

            // The tree is synced to the floor before the grid categories are rebuilt.
            compila_msTV("piano", piano.numero);

            this.PG1.Categories.Clear();
            PG1.HelpVisible = true;
            // Records which floor the grid shows, e.g. floor 3 gives "piano-3"; this has only two
            // '-' parts, so compila_PG1_foratura returns at once if called while this tag is set.
            this.PG1.Tag = "piano-" + numero.ToString();

            // CAMPO 0: dati generali
            c1 = PG1.AddCategory("piano " + numero.ToString());

            // The number row is an integer item filled from the parameter rather than from
            // piano.numero.
            c3 = c1.AddChildItem(PropertyItemType.NumberInteger, "num.", numero);
            c3.Tag = "numero";
            c3.Description = "numero piano";

            c3 = c1.AddChildItem(PropertyItemType.String, "descrizione", piano.descrizione);
            c3.Tag = "descrizione";
            c3.Description = "";

            // Heights are shown in cm as the stored value divided by 10, e.g. 2750 is shown as
            // 275.
            c3 = c1.AddChildItem(PropertyItemType.String, "h fond [cm]", (piano.h_fond / 10).ToString());
            c3.Tag = "h_fond";
            c3.Description = "quota dal piano fondazioni";

            c3 = c1.AddChildItem(PropertyItemType.String, "h interp. [cm]", (piano.h_interpiano / 10).ToString());
            c3.Tag = "h_interpiano";
            c3.Description = "altezza di interpiano";

            // The combobox is created with the current class, then offered the choices 1, 2 and 3
            // with equal display text and value.
            c3 = c1.AddChildItem(PropertyItemType.Combobox, "classe servizio", piano.classe_servizio);
            for (li = 1; li < 4; li++) c3.Constraints.Add(li.ToString(), li);
            // Unlike the other rows, this tag also carries the floor number, e.g.
            // "classe_servizio-2".
            c3.Tag = "classe_servizio-" + piano.numero.ToString();
            c3.Description = "classe di servizio di default per le pareti del piano";
            // Set again after the constraints exist, so the combobox selects the matching entry.
            c3.Value = piano.classe_servizio;

            c3 = c1.AddChildItem(PropertyItemType.String, "file DXF", piano.file_pianta_dxf);
            c3.Tag = "file_dxf";
            c3.Description = "nome del file DXF della pianta associato";
            
            IPropertyGridInplaceButton button;
            // Adds an in-place button captioned "..." beside the DXF file name; the number passed
            // is the button's identifier.
            button = c3.AddInplaceButton(32563);
            button.Caption = "...";

            c1.Expanded = true;

            c1 = PG1.AddCategory("param. grafici");

            // Converted to cm the same way as the heights above.
            c3 = c1.AddChildItem(PropertyItemType.String, "quota pavimento [cm]", (piano.quota_pavimento / 10).ToString());
            c3.Tag = "quota_pavimento";
            c3.Description = "Se > 0 indica la quota pavimento, misurata rispetto all'estradosso della fondazione ";
            c3.Description += "(escluso eventuale cordoletto cls per il piano di fondazione)\n ";

            c1.Expanded = true;

            string str;
            // Every category from here to the matching brace is skipped for structure type 2.
            if (struttura_platformframe.tipo != 2)
            {
                c1 = PG1.AddCategory("caratteristiche ");

                // Centre of mass shown in m as "x ; y": each coordinate is divided by 1000 and
                // rounded to 3 decimals, e.g. 12345 becomes 12.345.
                str = Math.Round((piano.Pg[0] / 1000), 3).ToString() + " ; " + Math.Round((piano.Pg[1] / 1000), 3).ToString();
                c3 = c1.AddChildItem(PropertyItemType.String, "Gm [m]", str);
                c3.Tag = "no";
                c3.ReadOnly = true;
                c3.Description = "coordinate baricentro delle masse (calcolato)";

                str = Math.Round((piano.Pk[0] / 1000), 3).ToString() + " ; " + Math.Round((piano.Pk[1] / 1000), 3).ToString();
                c3 = c1.AddChildItem(PropertyItemType.String, "Gk [m]", str);
                c3.Tag = "no";
                c3.ReadOnly = true;
                c3.Description = "coordinate baricentro di rigidezza (calcolato)";

                // Divided by 10^9 before rounding, e.g. 2500000000 is shown as 2.5.
                str = Math.Round((piano.Ip / 1000000000), 3).ToString();
                c3 = c1.AddChildItem(PropertyItemType.String, "Ip [kNm]", str);
                c3.Tag = "no";
                c3.ReadOnly = true; // il calcolo viene fatto in automatico da KipLegno
                c3.Description = "Momento di inerzia polare del piano";

                // Lateral stiffness is divided by 1000 to give the kN/mm shown in the label.
                str = Math.Round((piano.Klat_x / 1000), 3).ToString();
                c3 = c1.AddChildItem(PropertyItemType.String, "Klat,X [kN/mm]", str);
                c3.Tag = "no";
                c3.ReadOnly = true; // il calcolo viene fatto in automatico da KipLegno
                c3.Description = "rigidezza traslazionale del piano in dir. X (0°)";

                str = Math.Round((piano.Klat_y / 1000), 3).ToString();
                c3 = c1.AddChildItem(PropertyItemType.String, "Klat,Y [kN/mm]", str);
                c3.Tag = "no";
                c3.ReadOnly = true; // il calcolo viene fatto in automatico da KipLegno
                c3.Description = "rigidezza traslazionale del piano in dir. Y (0°)";

                c1.Expanded = true;

                c1 = PG1.AddCategory("valori imposti delle grandezze sismiche");

                // Value 0 means the program computes the storey shears; value 1 means the entered
                // ones are used in verification.
                c3 = c1.AddChildItem(PropertyItemType.Combobox, "taglianti piano", piano.Ts_espl_opt);
                c3.Tag = "Ts_espl_opt";
                c3.Constraints.Add("valori calcolati", 0);
                c3.Constraints.Add("valori imposti", 1);
                c3.Description = "indica l'opzione per il calcolo dei taglianti di piano:\n "
                    + "calcolati : il valore inserito verrà ignorato e i taglianti di piano calcolati dal programma.\n "
                    + "imposto: in fase di verifica verrà assunto il valore imposto";
                // Assigned after the two constraints so the right entry is selected; the same
                // order is used for each combobox below.
                c3.Value = piano.Ts_espl_opt;

                c3 = c1.AddChildItem(PropertyItemType.Combobox, "tipo forze/tagl.", piano.Ts_espl_tipo);
                c3.Tag = "Ts_espl_tipo";
                c3.Constraints.Add("tagliante (risultante)", 0);
                c3.Constraints.Add("forza sism. piano", 1);
                c3.Description = "indica se il valore inserito si riferisce a:\n "
                    + "tagliante di piano come risultante delle forze sismiche anche dei piani superiori\n "
                    + "forza sismica di piano calcolata secondo la 7.3.6 NTC'08";
                c3.Value = piano.Ts_espl_tipo;

                // The eccentricity option is only offered for structure type 0.
                if (struttura_platformframe.tipo == 0)
                {
                    c3 = c1.AddChildItem(PropertyItemType.Combobox, "ecc. piano", piano.optMecc);
                    c3.Tag = "optMecc";
                    c3.Constraints.Add("NO", 0);
                    c3.Constraints.Add("SI", 1);
                    c3.Description = "Opzione per tener conto o meno dell'eccentricità di piano nel calcolo dei taglianti sismici.\n(es. piano connesso a struttura esistente)";
                    c3.Value = piano.optMecc;
                }

                // A separate top-level category; c1 still refers to the imposed-values category,
                // which gets its description at the end of this block.
                c2 = PG1.AddCategory("taglianti e masse di piano");

                c3 = c2.AddChildItem(PropertyItemType.String, "Peso [kN]", piano.massa_sismica_espl.ToString());
                c3.Tag = "massa_sismica_espl";
                c3.Description = "Peso (massa sismica) di piano imposta esplicitamente.\n 0 = valore calcolato";

                // Index 1 of the imposed-shear arrays is SLD and index 2 is SLV; index 0 is not
                // shown, and a value of 0 means the computed value is used.
                c3 = c2.AddChildItem(PropertyItemType.String, "Ts,X,SLD [kN]", piano.Tsx_espl[1].ToString());
                c3.Tag = "Tsx_espl_1";
                c3.Description = "Tagliante di piano SLD in dir X imposto esplicitamente.\n 0 = valore calcolato";

                c3 = c2.AddChildItem(PropertyItemType.String, "Ts,Y,SLD [kN]", piano.Tsy_espl[1].ToString());
                c3.Tag = "Tsy_espl_1";
                c3.Description = "Tagliante di piano SLD in dir Y imposto esplicitamente.\n 0 = valore calcolato";

                c3 = c2.AddChildItem(PropertyItemType.String, "Ts,X,SLV [kN]", piano.Tsx_espl[2].ToString());
                c3.Tag = "Tsx_espl_2";
                c3.Description = "Tagliante di piano SLV in dir X imposto esplicitamente.\n 0 = valore calcolato";

                c3 = c2.AddChildItem(PropertyItemType.String, "Ts,Y,SLV [kN]", piano.Tsy_espl[2].ToString());
                c3.Tag = "Tsy_espl_2";
                c3.Description = "Tagliante di piano SLV in dir Y imposto esplicitamente.\n 0 = valore calcolato";

                c2.Expanded = true;
                c2 = PG1.AddCategory("baricentri espliciti");

                // Choosing "valori imposti" (1) makes the explicit centres below take effect
                // during calculation.
                c3 = c2.AddChildItem(PropertyItemType.Combobox, "baricentri", piano.Pgk_opt);
                c3.Tag = "Pgk_opt";
                c3.Constraints.Add("valori calcolati", 0);
                c3.Constraints.Add("valori imposti", 1);
                c3.Description = "indica l'opzione per il calcolo dei baricentri:\n in fase di calcolo si assumeranno questi baricentri "
                    + "solo se è stata attivata l'opzione \"valori imposti\"";
                c3.Value = piano.Pgk_opt;

                // cdg delle masse
                str = Math.Round((piano.Pg_espl[0] / 1000), 2).ToString() + ";" + Math.Round((piano.Pg_espl[1] / 1000), 2).ToString();
                // The summary row is read-only and rounded to 2 decimals in m, while its x and y
                // child rows show the unrounded value divided by 1000 and are the ones that can be
                // edited.
                c3 = c2.AddChildItem(PropertyItemType.String, "Pg [m]", str);
                c3.Tag = "no";
                c3.ReadOnly = true;
                c3.Description = "coordinate baricentro delle masse imposto esplicitamente";

                // The child tags index into Pg_espl: _0 is x and _1 is y.
                c4 = c3.AddChildItem(PropertyItemType.String, "x [m]", (piano.Pg_espl[0] / 1000).ToString());
                c4.Tag = "Pg_espl_0";
                c4.Description = "ascissa per il baricentro di massa imposto";

                c4 = c3.AddChildItem(PropertyItemType.String, "y [m]", (piano.Pg_espl[1] / 1000).ToString());
                c4.Tag = "Pg_espl_1";
                c4.Description = "ordinata per il baricentro di massa imposto";

                // cdg delle rigidezze
                str = Math.Round((piano.Pk_espl[0] / 1000), 2).ToString() + ";" + Math.Round((piano.Pk_espl[1] / 1000), 2).ToString();
                c3 = c2.AddChildItem(PropertyItemType.String, "Pk [m]", str);
                c3.Tag = "no";
                c3.ReadOnly = true;
                c3.Description = "coordinate baricentro di rigidezza imposto esplicitamente";

                c4 = c3.AddChildItem(PropertyItemType.String, "x [m]", (piano.Pk_espl[0] / 1000).ToString());
                c4.Tag = "Pk_espl_0";
                c4.Description = "ascissa per il baricentro di rigidezza imposto";

                c4 = c3.AddChildItem(PropertyItemType.String, "y [m]", (piano.Pk_espl[1] / 1000).ToString());
                c4.Tag = "Pk_espl_1";
                c4.Description = "ordinata per il baricentro di rigidezza imposto";

                // c1 is the imposed-values category here, so the long description below is
                // attached to it and not to the centres category.
                c2.Expanded = true;
                c1.Expanded = true;
                c1.Description = "i valori imposti esplicitamente in questa sezione (ricavati da calcolo esterno) verranno "
                    + "utilizzati per la verifica delle pareti selezionando l'opzione di calcolo 'SOLO VERIFICA'";
            } // fine di if (struttura_platformframe.tipo != 2) {

            // Checks the same condition again, so the slab category appears after the seismic ones
            // and only for types other than 2.
            if (struttura_platformframe.tipo != 2)
            {
                c1 = PG1.AddCategory("solai");
                // Total slab area rounded to 2 decimals; it is read-only because its value comes
                // from the structure calculation.
                c3 = c1.AddChildItem(PropertyItemType.String, "Area tot. [m2]", Math.Round(piano.Atot_solai, 2).ToString());
                c3.Tag = "no";
                c3.ReadOnly = true;
                c3.Description = "Area totale di solai (balconi e scale) del piano.\nValore determinato in fase di calcolo della struttura.\n";
                c1.Expanded = true;
            }
            return;
        }
        /// <summary>
        /// Shows the connector and drilling data of one plate. The three arguments are overwritten
        /// by values parsed from PG1.Tag, so in practice they only matter if parsing fails part
        /// way.
        /// </summary>
        public void compila_PG1_foratura(int numConn, int numPiastra, int numForatura)
        {
            // routine di editing delle proprietà della forature/connettori
            // dati restituiti via tag del prop grid:
            //         connettore_foratura|numPiastra|numForatura|descrizione_connettore
            //         foratura|0|descrizione_param
            //         paramforatura|tag_param

            PropertyGridItem cornice, catGeometria;

            // ---------------------------- Acquisizione dati -------------------
            clUnione unione = UnioneGlob;
            // Stays null when no bolt matches the drilling's connector number; every connector
            // section below is then skipped.
            clConnettore connettore = null;
            if (unione == null)
                return;

            // With no tag there is no target, so the method leaves the grid as it is.
            if (this.PG1.Tag == null)
            {
                return;
            }
            // leggo i dati inviati dal property grid
            string[] stringhe;

            // The tag is expected to look like "x-foratura-piastra-conn", e.g. "f-0-1-5" selects
            // drilling 0 of plate index 1 in block 5; part 0 is not read.
            stringhe = this.PG1.Tag.ToString().Split('-');
            // Fewer than four parts returns with the grid unchanged.
            if (stringhe.Length < 4)
                return;
            // The numbers are assigned one by one, so if a conversion throws, those already
            // assigned keep their parsed value and the rest keep the values passed in.
            try
            {
                numForatura = clFunctionsGen.func_converti_string_to_int(stringhe[1]);
                numPiastra = clFunctionsGen.func_converti_string_to_int(stringhe[2]);
                numConn = clFunctionsGen.func_converti_string_to_int(stringhe[3]);
            }
            catch (Exception exc)
            {
                // After the message, execution continues with those numbers rather than returning.
                MessageBox.Show("Errore nella lettura dei datiu foratura \n\n" + exc.Message);
            }
            // trovo dati
            clBloccoPiastre blocco = unione.blocchiPiastre.Find(bl => bl.numero == numConn);
            // Blocks are matched by their numero field, while the plate and drilling below are
            // picked by list index.
            if (blocco == null)
                return;

            clPiastra piastra = null;
            // An index equal to or above the count leaves piastra null, and the method returns.
            if (blocco.piastre.Count > numPiastra)
            {
                piastra = blocco.piastre[numPiastra];
            }

            if (piastra == null)
                return;
            clForatura foratura = null;
            // The drilling is bounds-checked the same way and then cast to clForatura.
            if (piastra.Forature.Count > numForatura)
            {
                foratura = (clForatura)piastra.Forature[numForatura];
            }

            // Every early return above happens before PG1 is cleared, so a failed lookup leaves
            // the previous content on screen.
            if (foratura == null)
                return;

            // ---------------------------- Fine Acquisizione dati -------------------

            int jjj = 0;
            double NdN = 0;
            butPG1.Visible = false;
            buttonPG1.Visible = false;

            PG1.Verbs.Clear();

            // The tree is synced to the block number, not to the plate or drilling.
            compila_msTV("foratura", numConn);

            PG1.Categories.Clear();

            PG1.HelpVisible = true;

            string descr_piastra;

            descr_piastra = piastra.descrizione;
            // Falls back to the plate name when its description is empty.
            if (descr_piastra == "")
                descr_piastra = piastra.nome;
            // Used as a heading: cornice is reassigned just below, so this category receives no
            // rows.
            cornice = PG1.AddCategory("dati forature e connettore " + descr_piastra);

            // ---------------------------- CONNETTORE
            connettore = unione.bulloni.Find(c => c.numero == foratura.connettore_numero);
            // descr_piastra is reused here as the connector category title, e.g. "dati " plus the
            // connector name, or "dati connettore" when no connector matches.
            descr_piastra = "";
            if (connettore != null)
                descr_piastra = "dati " + connettore.nome;
            if (descr_piastra == "")
                descr_piastra = "dati connettore";

            cornice = PG1.AddCategory(descr_piastra);

            // When no connector matches, the "dati connettore" category stays empty but is still
            // expanded below.
            if (connettore != null)
            {
                // ---------------------------- DATI GENERALI CONNETTORI
                catGeometria = cornice.AddChildItem(PropertyItemType.Combobox, "tipo connettore", connettore.tipo);
                // Connector tags are '|'-separated: "connettore_foratura|plate number|drilling
                // number|field", using the numero fields and not the list indices parsed from
                // PG1.Tag.
                catGeometria.Tag = "connettore_foratura|" + piastra.numero.ToString() + "|" + foratura.numero.ToString() + "|tipo";
                for (jjj = 0; jjj < connettore.tipi.Length; jjj++)
                {
                    // Types whose name contains "nker" are left out unless chiodo_anker_show is
                    // non-zero.
                    if (connettore.tipi[jjj].Contains("nker"))
                        // non tollero, di fatto, bulloni specifici per fissaggi tipo Sormat, Hilti
                        if (connettore.chiodo_anker_show == 0)
                            continue;
                    // Type indices listed in tipi_esclusi, compared as text, are also left out.
                    if (connettore.tipi_esclusi.Contains(jjj.ToString()))
                        continue;
                    // Each choice keeps its original array index as its value, so skipped types
                    // leave gaps and do not renumber the rest.
                    catGeometria.Constraints.Add(connettore.tipi[jjj], jjj);
                    // Only selected when the current type survived the filters; otherwise the item
                    // keeps the initial value given to AddChildItem.
                    if (connettore.tipo == jjj)
                        catGeometria.Value = jjj;
                }
                catGeometria.Description = "tipo di connettore piastra-legno";

                catGeometria = cornice.AddChildItem(PropertyItemType.String, "diametro [mm]", connettore.d.ToString());
                catGeometria.Tag = "connettore_foratura|" + piastra.numero.ToString() + "|" + foratura.numero.ToString() + "|d";
                catGeometria.Description = "diametro [mm]";

                catGeometria = cornice.AddChildItem(PropertyItemType.String, "lunghezza [mm]", connettore.L.ToString());
                catGeometria.Tag = "connettore_foratura|" + piastra.numero.ToString() + "|" + foratura.numero.ToString() + "|L";
                catGeometria.Description = "lunghezza [mm]\n VAlida solo per viti e chiodi,\n nel caso "
                    + "di spinotti o bulloni la lunghezza verrà calcolata in automatico";

                // The configured diameter symbol is shown as a plain "d".
                catGeometria = cornice.AddChildItem(PropertyItemType.String, "designazione", connettore.designazione.Replace(Progetto.settings.dxf_symbol_fi, "d"));
                catGeometria.Tag = "connettore_foratura|" + piastra.numero.ToString() + "|" + foratura.numero.ToString() + "|designazione";
                catGeometria.Description = "designazione. Dato modificabile";

                // Inclination and thread length rows appear only for connector type 2.
                if (connettore.tipo == 2)
                {
                    catGeometria = cornice.AddChildItem(PropertyItemType.String, "inclinazione [°]", connettore.angolo_alfa.ToString());
                    catGeometria.Tag = "connettore_foratura|" + piastra.numero.ToString() + "|" + foratura.numero.ToString() + "|angolo_alfa";
                    catGeometria.Description = "angolo della vite rispetto alla direzione delle fibre [°]";

                    // A value of 0 makes the thread length automatic: screw length minus steel
                    // plate thickness.
                    catGeometria = cornice.AddChildItem(PropertyItemType.String, "Lef [mm]", connettore.Lfilettatura.ToString());
                    catGeometria.Tag = "connettore_foratura|" + piastra.numero.ToString() + "|" + foratura.numero.ToString() + "|Lfilettatura";
                    catGeometria.Description = "lunghezza della filettatura [mm]\n 0: automatico lunghezza vite - "
                        + "spessore piastra acciaio";
                }

                // descr_piastra is reused once more, here as the axial strength text rounded to 2
                // decimals.
                descr_piastra = Math.Round((connettore.FaxkRk), 2).ToString();
                catGeometria = cornice.AddChildItem(PropertyItemType.String, "Fax,k,Rk [kN]", descr_piastra);
                catGeometria.Tag = "connettore_foratura|" + piastra.numero.ToString() + "|" + foratura.numero.ToString() + "|FaxkRk";
                catGeometria.Description = "Resistenza caratteristica a estrazione dell'insieme dei connettori [kN]";

            }

            // Expands the connector category, or the empty "dati connettore" one when no connector
            // was found.
            cornice.Expanded = true;

            // ---------------------------- DATI GENERALI FORATURE
            cornice = PG1.AddCategory("dati foratura");

            // Drilling tags take the form "foratura|0|field"; 0 rows are calculated automatically
            // from the longitudinal pitch.
            catGeometria = cornice.AddChildItem(PropertyItemType.String, "n. file long.", foratura.numero_file_long.ToString());
            catGeometria.Tag = "foratura|0|numero_file_long";
            catGeometria.Description = "numero di file parallele alla direzione delle fibre\n ";
            catGeometria.Description += "\n 0: Calcolate in automatico in base al passo long.";

            catGeometria = cornice.AddChildItem(PropertyItemType.String, "passo file long.", foratura.passo_long.ToString());
            catGeometria.Tag = "foratura|0|passo_long";
            catGeometria.Description = "distanza fori in direzione delle fibre\n ";

            catGeometria = cornice.AddChildItem(PropertyItemType.String, "passo file trasv.", foratura.passo_trasv.ToString());
            catGeometria.Tag = "foratura|0|passo_trasv";
            catGeometria.Description = "distanza tra file parallele alla direzione delle fibre\n ";

            // The offset choices come from sfalsamenti_file, and the value of each choice is its
            // array index.
            catGeometria = cornice.AddChildItem(PropertyItemType.Combobox, "sfalsam. file", foratura.sfalsamento_file);
            catGeometria.Tag = "foratura|0|sfalsamento_file";
            for (jjj = 0; jjj < foratura.sfalsamenti_file.Length; jjj++)
            {
                catGeometria.Constraints.Add(foratura.sfalsamenti_file[jjj], jjj);
                if (foratura.sfalsamento_file == jjj)
                    catGeometria.Value = jjj;
            }
            catGeometria.Description = "tipo di sfalsamento tra le file";

            // simmetrica[1] = 1 makes the option available, while simmetrica[0] holds the current
            // NO/SI choice.
            if (foratura.simmetrica[1] == 1)
            {
                catGeometria = cornice.AddChildItem(PropertyItemType.Combobox, "simmetrica", foratura.simmetrica);
                catGeometria.Tag = "foratura|0|simmetrica";
                catGeometria.Constraints.Add("NO", 0);
                catGeometria.Constraints.Add("SI", 1);
                // The item is created with the whole array as its value, so it is replaced here by
                // element 0 to select NO or SI.
                catGeometria.Value = foratura.simmetrica[0];
                catGeometria.Description = "foratura simmetrica sul lato opposto";
            }

            string str;
            // For a symmetric drilling the count is also shown split per side with integer
            // division, e.g. 12 holes give "12 (2x6)" and 13 give "13 (2x6)".
            str = foratura.Fori.Count.ToString();
            if (foratura.simmetrica[0] == 1)
                str = foratura.Fori.Count.ToString() + " (2x" + (foratura.Fori.Count / 2).ToString() + ")";

            catGeometria = cornice.AddChildItem(PropertyItemType.String, "n. fori totali", str);
            catGeometria.Tag = "foratura|0|Fori.Count";
            catGeometria.Description = "numero di fori totali calcolato.\n Valore non modificabile";

            // PARAMETRI


            foreach (clParametro par in foratura.Parametri)
            {
                string UM;
                UM = "";
                // A non-empty unit is wrapped in brackets and appended to both label and
                // description, e.g. "mm" becomes "[mm]".
                if (par.UM.Length > 0)
                    UM = "[" + par.UM + "]";
                catGeometria = cornice.AddChildItem(PropertyItemType.String, par.titolo + UM, par.value);
                // Parameter tags carry only the parameter's own tag after the "paramforatura|"
                // prefix.
                catGeometria.Tag = "paramforatura|" + par.tag;
                catGeometria.Description = par.descrizione + " " + UM;
            }
            cornice.Expanded = true;
            // ---------------------------- RESISTENZA UNIONE
            if (connettore != null)
            {
                cornice = PG1.AddCategory("Resistenza unione");
                // Design lateral resistance of a single shear section, shown as stored.
                catGeometria = cornice.AddChildItem(PropertyItemType.String, "Rd [kN]", connettore.fdN.ToString());
                catGeometria.Tag = "foratura|0|Rd";
                catGeometria.Description = "Resistenza di progetto per carico laterale della singola sezione di taglio\n ";

                // The total is fdN times the full hole count, rounded to whole kN, e.g. 2.4 with
                // 10 holes gives 24.
                NdN = (connettore.fdN * foratura.Fori.Count);
                str = Math.Round((NdN), 0).ToString();
                catGeometria = cornice.AddChildItem(PropertyItemType.String, "Rd tot [kN]", str);
                // This row reuses the "foratura|0|Rd" tag of the single-section row above.
                catGeometria.Tag = "foratura|0|Rd";
                catGeometria.Description = "Resistenza di progetto per carico laterale della singola sezione di connessione\n ";
            }

            return;


        }



    }
}
// fine di C# di file di costruzione del frmMain
