/*
 * Fills the property grid PG1 with the editable data and computed results of one connector
 * (clConnettore), in fixed category order: connector data, geometry, washer, number and layout,
 * the parameters added by compila_PG1_parametri, graphic display, and strength results. The
 * connector's tipo value picks which items appear and which option lists the combos get. The
 * method also writes back to the connector it is given: it fills a blank name or description,
 * resets a diameter that is not in the allowed list, and resizes the washer when auto sizing is
 * on. Each editable item's Tag is the caller's prefix plus the field path it shows; computed
 * results are tagged "no-0" and made read-only.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using XtremePropertyGrid;





namespace ixraVel
{
    public partial class frmMain : Form           
    {

        /// <summary>
        /// clearALL empties the grid's verbs and categories and sets its Tag, so passing false
        /// appends these categories after whatever is already shown. changetipo false makes the
        /// tipo combo read-only. A null connector leaves the grid untouched, because the method
        /// returns before anything is cleared or hidden.
        /// </summary>
        public void compila_PG1_connettore_ref(ref clConnettore connettore, 
            bool clearALL, string prefix,string tag,bool changetipo)
        {


            if (connettore == null)
            {
                return;
            }


            PropertyGridItem Categories, cs;

            int k = 0;
            double a = 0;

			// Both buttons are hidden on every call, including calls that append with clearALL
			// false.
			butPG1.Visible = false;            
			buttonPG1.Visible = false;
            

            if (clearALL) PG1.Verbs.Clear();
            if (clearALL) PG1.Categories.Clear();




            PG1.HelpVisible = true;
            
            // The grid Tag changes only on a full rebuild, so an appended connector keeps the Tag
            // set by the earlier fill.
            if(clearALL) PG1.Tag = tag;
            Categories = PG1.AddCategory("dati connettore ");

            //descr
            cs = Categories.AddChildItem(PropertyItemType.String, "numero", connettore.numero);
            cs.Tag = prefix+"numero";
            cs.ReadOnly = true;

            // This writes back through ref, so an empty or null nome stays "connettore" on the
            // object after the grid is built.
            if (connettore.nome == null || connettore.nome == "") connettore.nome = "connettore";
            cs = Categories.AddChildItem(PropertyItemType.String, "nome", connettore.nome);
            cs.Tag = prefix + "nome";
            

            // A null descrizione is filled from designazione, but an empty string is kept as it
            // is.
            if (connettore.descrizione == null) connettore.descrizione = connettore.designazione;
            cs = Categories.AddChildItem(PropertyItemType.String, "descrizione", connettore.descrizione);
            cs.Tag = prefix+"descrizione";

            

            // The reference combo appears only when pg1_show holds the token "|rifer|" and there
            // is more than one reference to choose from. A single-entry list gives no real choice,
            // so the item is skipped.
            if (connettore.pg1_show.Contains("|rifer|") && connettore.riferimenti_conn.Length > 1)
            {
                cs = Categories.AddChildItem(PropertyItemType.Combo, "conn.riferim.", connettore.riferimento_conn);
                cs.Tag = prefix + "riferimento_conn";
                                
                
                cs.Description = "se impostato su un valore diverso da 'nesusno' le caratteristiche del connettore saranno copiate in automatico dal connettore a cui fanno riferimento." + "\nI dati non possono essere modificati manualmente";
                // Each reference number becomes one option, labelled "conn. N", except 0, which is
                // labelled "nessuno". For example, references {0, 3} give the options "nessuno"
                // and "conn. 3", and the value stays on the entry equal to riferimento_conn.
                k = 0;
                for (; k < connettore.riferimenti_conn.Length; k++)
                {
                    string valx= "conn. " + connettore.riferimenti_conn[k].ToString();
                    if(connettore.riferimenti_conn[k]==0)valx="nessuno";
                    cs.Constraints.Add(valx, connettore.riferimenti_conn[k]);
                    if (connettore.riferimenti_conn[k] == connettore.riferimento_conn) cs.Value = connettore.riferimenti_conn[k];
                }
            }


            (cs = Categories.AddChildItem(PropertyItemType.Combo, "tipo", connettore.tipo)).Tag = prefix + "tipo";

            cs.Description = "tipo di connettore";

            // Option values are the indexes into tipi, so the combo value is the tipo number
            // itself and not its text. An entry is skipped when its text contains "nker" and
            // chiodo_anker_show is 0, or when its index as text is found in tipi_esclusi.
            k = 0;
            for (; k < connettore.tipi.Length; k++)
            {
                if (!connettore.tipi[k].Contains("nker") || connettore.chiodo_anker_show != 0)
                {
                    if (!connettore.tipi_esclusi.Contains(k.ToString()))
                    {

                        cs.Constraints.Add(connettore.tipi[k], k);
                    }
                }

            }
            // The value is set again after the options are added, so the combo shows the current
            // tipo.
            cs.Value = connettore.tipo;
            cs.Id = 2502031;
            if (!changetipo) cs.ReadOnly = true;





            Categories.Expanded = true;
            Categories = PG1.AddCategory("geometria");

            // Types other than 0 and 6 get a free text diameter. Types 6 and 0 get combos from
            // fixed lists below, so exactly one "d [mm]" item is added for any tipo.
            if (connettore.tipo != 0 && connettore.tipo != 6)
            {
                (cs = Categories.AddChildItem(PropertyItemType.String, "d [mm]", connettore.d.ToString())).Tag = prefix + "d";

                cs.Description = "diametro del connettore [mm]";
            }



            if (connettore.tipo == 6)
            {

                (cs = Categories.AddChildItem(PropertyItemType.Combo, "d [mm]", connettore.d)).Tag = prefix + "d";

                cs.Description = "diametro del connettore [mm]";


                

                // a is a found flag: it becomes 1 if the current d matches one of the entries in
                // diametri_Anker.
                a = 0;
                k = 0;
                for (; k < connettore.diametri_Anker.Length; k++)
                {
                    if (connettore.diametri_Anker[k] == connettore.d)
                    {
                        a = 1;

                    }
                }

                // If d is not in the list, it is reset to the first entry. For example, d = 7 with
                // a list starting at 4 becomes 4, and the change stays on the connector.
                if (a == 0) connettore.d = connettore.diametri_Anker[0];

                k = 0;
                for (; k < connettore.diametri_Anker.Length; k++)
                {
                    // Option values are list indexes, not millimetres, so the combo value is set
                    // to the index whose diameter equals d.
                    cs.Constraints.Add(connettore.diametri_Anker[k].ToString(), k);
                    if (connettore.diametri_Anker[k] == connettore.d) cs.Value = k;
                }
                // The type 0 diameter combo below uses the same Id. Only one of the two is ever
                // created, because tipo cannot be both 0 and 6.
                cs.Id = 1002525;







            }

            if (connettore.tipo == 0)
            {
                (cs = Categories.AddChildItem(PropertyItemType.Combo, "d [mm]", connettore.d)).Tag = prefix + "d";

                cs.Description = "diametro del connettore [mm]";

                a = 0;
                k = 0;
                for (; k < connettore.diametri_bulloni.Length; k++)
                {
                    if (connettore.diametri_bulloni[k] == connettore.d)
                    {
                        a = 1;

                    }
                }

                // For bolts, a d that is not in diametri_bulloni falls back to 12 and not to the
                // first list entry. If 12 is not in the list either, no option matches and the
                // combo keeps its initial value.
                if (a == 0) connettore.d = 12;

                k = 0;
                for (; k < connettore.diametri_bulloni.Length; k++)
                {
                    cs.Constraints.Add(connettore.diametri_bulloni[k].ToString(), k);
                    if (connettore.diametri_bulloni[k] == connettore.d) cs.Value = k;
                }
                cs.Id = 1002525;


            }
            








            // Type 6 gets the length as a combo of standard lengths. Every other type gets free
            // text, where -1 asks for automatic length.
            if (connettore.tipo == 6)
            {
                (cs = Categories.AddChildItem(PropertyItemType.Combo, "lunghezza [mm]", connettore.Lsec)).Tag = prefix + "Lsec";

                cs.Description = "lunghezza del chiodo";



                // chiodo_Anker_imposta is called before the length list is read, and both calls
                // change or read the connector's own state. The list comes from
                // chiodo_Anker_lunghezze(0).
                connettore.chiodo_Anker_imposta();
                double[] Lvald = connettore.chiodo_Anker_lunghezze(0);

                k = 0;
                for (; k < Lvald.Length; k++)
                {
                    cs.Constraints.Add(Lvald[k].ToString(), k);

                    // The matching is done against L, although the item was created from Lsec.
                    // Options are indexes, as with the diameters.
                    if (Lvald[k] == connettore.L) cs.Value = k;
                }






            }









            else
            {
                (cs = Categories.AddChildItem(PropertyItemType.String, "lunghezza [mm]", connettore.Lsec)).Tag = prefix + "Lsec";

                cs.Description = "lunghezza del gambo del connettore [mm]\n -1 : calcolata in automatico";
            }



            // Bolts (tipo 0) take their class from classi_bulloni, and every tipo above 0 takes it
            // from classi_acciaio. Both write to the same field, classe, and a negative tipo gets
            // no class item.
            if (connettore.tipo == 0)
            {
                (cs = Categories.AddChildItem(PropertyItemType.Combo, "classe resistenza", connettore.classe)).Tag = prefix + "classe";

                cs.Description = "classe di resistenza bullone";

                k = 0;
                for (; k < connettore.classi_bulloni.Length; k++)
                {
                    cs.Constraints.Add(connettore.classi_bulloni[k], k);
                }

                // classe is used directly as the combo value, so it must be an index into the list
                // shown for the current type.
                cs.Value = connettore.classe;




            }


            if (connettore.tipo > 0)
            {
                (cs = Categories.AddChildItem(PropertyItemType.Combo, "classe acciaio", connettore.classe)).Tag = prefix + "classe";

                cs.Description = "classe di resistenza del materiale";

                k = 0;
                for (; k < connettore.classi_acciaio.Length; k++)
                {
                    cs.Constraints.Add(connettore.classi_acciaio[k], k);
                }

                cs.Value = connettore.classe;




            }








            // The two items for tipo 0, effetto_tirante and bullone_calibrato, are plain NO/SI
            // switches stored as 0 or 1.
            if (connettore.tipo == 0)
            {
                (cs = Categories.AddChildItem(PropertyItemType.Combo, "effetto tirante", connettore.effetto_tirante)).Tag = prefix + "effetto_tirante";

                cs.Description = "Tiene in considerazione l'effetto \"fune\" o tirante come previsto nelle formule di calcolo della resistenza a taglio del singolo connettore : Faxk,Rk";

                cs.Constraints.Add("NO", 0);
                cs.Constraints.Add("SI", 1);

                cs.Value = connettore.effetto_tirante;




            }




            if (connettore.tipo == 0)
            {
                (cs = Categories.AddChildItem(PropertyItemType.Combo, "calibrato", connettore.bullone_calibrato)).Tag = prefix + "bullone_calibrato";

                cs.Description = "bullone calibrato: gioco = 0 mm";

                cs.Constraints.Add("NO", 0);
                cs.Constraints.Add("SI", 1);

                cs.Value = connettore.bullone_calibrato;




            }


            // Prebored holes (preforatura) are offered only for tipo 1 and 2. The nail-type list
            // below is offered only for tipo 1.
            if (connettore.tipo == 1 || connettore.tipo == 2)
            {
                (cs = Categories.AddChildItem(PropertyItemType.Combo, "preforatura", connettore.preforatura)).Tag = prefix + "preforatura";

                cs.Description = "preforatura";

                cs.Constraints.Add("NO", 0);
                cs.Constraints.Add("SI", 1);

                cs.Value = connettore.preforatura;




            }



            if (connettore.tipo == 1)
            {
                (cs = Categories.AddChildItem(PropertyItemType.Combo, "tipo chiodo", connettore.chiodo_tipo)).Tag = prefix + "chiodo_tipo";

                cs.Description = "tipo di chiodo";

                k = 0;
                for (; k < connettore.chiodo_tipi.Length; k++)
                {
                    cs.Constraints.Add(connettore.chiodo_tipi[k], k);
                }

                cs.Value = connettore.chiodo_tipo;




            }








            Categories.Expanded = true;




            
            // Auto sizing runs before the washer items are built, so the grid shows the computed
            // sizes. It overwrites any manual dext, dint and H whenever auto > 0. For example,
            // auto 3, d 12 and gioco 1 give dext 36, dint 13 and H = ceil(3.6) = 4. It runs even
            // for types that get no washer category.
            if (connettore.rondella.auto > 0)
            {
            connettore.rondella.dext = (connettore.rondella.auto * connettore.d);
            connettore.rondella.dint = (connettore.d + connettore.rondella.gioco);
                connettore.rondella.H = Math.Ceiling(0.3*connettore.d);
    
            }

            //rondella
            if (connettore.tipo == 0 || connettore.tipo == 2 || connettore.tipo==4)
            {
                Categories = PG1.AddCategory("rondella");

                (cs = Categories.AddChildItem(PropertyItemType.Combo, "esiste", connettore.rondella.esiste)).Tag = prefix + "rondella.esiste";

                cs.Description = "";

                cs.Constraints.Add("NO", 0);
                cs.Constraints.Add("SI", 1);

                cs.Value = connettore.rondella.esiste;







                if (connettore.rondella.esiste == 1)
                {



                    (cs = Categories.AddChildItem(PropertyItemType.String, "dim. automat.", connettore.rondella.auto.ToString())).Tag = prefix + "rondella.auto";

                    cs.Description = "Se >= 1 dimensiona automaticamente la rondella :\n dext = valore * diam. connettore \n d int = diam. connett. + gioco \n\n 0 : per dimensionamento manuale\n Valore consigliato >= 3";


                    (cs = Categories.AddChildItem(PropertyItemType.String, "d ext [mm]", connettore.rondella.dext.ToString())).Tag = prefix + "rondella.dext";

                    cs.Description = "diametro esterno della rondella.\n valore valido solo per dimensionamento manuale (auto < 1).\n \n Valore consigliato >= 3*d";


                    (cs = Categories.AddChildItem(PropertyItemType.String, "d int [mm]", connettore.rondella.dint.ToString())).Tag = prefix + "rondella.dint";

                    cs.Description = "diametro interno della rondella.\n valore valido solo per dimensionamento manuale (auto < 1)";


                    
                    (cs = Categories.AddChildItem(PropertyItemType.String, "gioco [mm]", connettore.rondella.gioco.ToString())).Tag = prefix + "rondella.gioco";

                    cs.Description = "gioco d int - d connettore.\n valore valido solo per dimensionamento automatico (auto >= 1)\n = 0 per bulloni calibrati";

                    (cs = Categories.AddChildItem(PropertyItemType.String, "spessore [mm]", connettore.rondella.H.ToString())).Tag = prefix + "rondella.H";

                    cs.Description = "altezza della rondella.\n Valore consigliato >= 0.3 d";

                }


                Categories.Expanded = true;

            }






            //numero e disposizione
            Categories = PG1.AddCategory("numero e disposizione");



            (cs = Categories.AddChildItem(PropertyItemType.Number, "num. file long.", connettore.foratura.numero_file_long)).Tag = prefix + "foratura.numero_file_long";

            cs.Description = "numero di file longitudinali";


            (cs = Categories.AddChildItem(PropertyItemType.Number, "num. connett. x fila", connettore.foratura.numero_file_trasv)).Tag = prefix + "foratura.numero_file_trasv";

            cs.Description = "numero di file trasversali";


            (cs = Categories.AddChildItem(PropertyItemType.Combo, "sfalsamento file", connettore.foratura.sfalsamento_file)).Tag = prefix + "foratura.sfalsamento_file";

            cs.Description = "sfalsamento file";

            // sfalsamento_file is an index into sfalsamenti_file, and each option's value is its
            // position in that list.
            k = 0;
            for (; k < connettore.foratura.sfalsamenti_file.Length; k++)
            {


                cs.Constraints.Add(connettore.foratura.sfalsamenti_file[k], k);
            }


            cs.Value = connettore.foratura.sfalsamento_file;



            (cs = Categories.AddChildItem(PropertyItemType.String, "inter. connettori", connettore.dist_a1.ToString())).Tag = prefix + "dist_a1";

            // The computed minimums are built into the help text when the grid is filled. The text
            // does not change until the grid is rebuilt, even if a spacing is edited.
            cs.Description = "interasse connettori lungo la fila longitudinale [mm] - a1 \n valore minimo calcolato: \n a1 min = " + connettore.dist_min_a1.ToString();

            (cs = Categories.AddChildItem(PropertyItemType.String, "inter. file long.", connettore.dist_a2.ToString())).Tag = prefix + "dist_a2";

            cs.Description = "interasse file longitudinali [mm] - a2 \n valore minimo calcolato: \n a2 min = " + connettore.dist_min_a2.ToString();




            (cs = Categories.AddChildItem(PropertyItemType.String, "dist. a3 [mm]", connettore.dist_a3.ToString())).Tag = prefix + "dist_a3";

            // a3 and a4 each show two minimums (c and t). The "min. a3 opt." and "min. a4 opt."
            // combos below choose whether the larger one or only the c value is used.
            cs.Description = "distanza a3 dall'estremità della trave [mm] - a3 \n valore minimo calcolato: \n a3c min = " + connettore.dist_min_a3c.ToString() + "\n a3t min = " + connettore.dist_min_a3t.ToString();


            (cs = Categories.AddChildItem(PropertyItemType.String, "dist. a4 [mm]", connettore.dist_a4.ToString())).Tag = prefix + "dist_a4";

            cs.Description = "distanza a4 dal bordo della trave [mm] \n a4c min = " + connettore.dist_min_a4c.ToString() + "\n a4t min = " + connettore.dist_min_a4t.ToString();







            (cs = Categories.AddChildItem(PropertyItemType.Combo, "opt. ver.dist.", connettore.dist_opt_ver)).Tag = prefix + "dist_opt_ver";
            cs.Constraints.Add("completa", 0);
            cs.Constraints.Add("solo a3+a4", 1);
            cs.Constraints.Add("nessuna", 2);
            cs.Constraints.Add("NO a1,CG", 3);
            cs.Value = connettore.dist_opt_ver;
            cs.Description = "opzione la verifica delle distanze minime del connettore:\n ";
            cs.Description += "completa = effettua la verifica completa\n ";
            cs.Description += "solo a3+a4 = verifica solo le distanze minime dai bordi e dall'estremità";
            cs.Description += "nessuna: non effettua la verifica delle distanze minime";
            cs.Description += "NO a1,CG: non effettua la verifica della distanza minima dall'estremità (es. connessione con viti a X a 90°\n";


            // The axial-load option is shown only for tipo 2 and only when pg1_show holds the
            // token "|vite_carax_opt|". The SI option is listed first, so it comes before NO in
            // the combo.
            if (connettore.tipo == 2 && connettore.pg1_show.Contains("|vite_carax_opt|"))
            {
                (cs = Categories.AddChildItem(PropertyItemType.Combo, "opt.vite.ax.", connettore.vite_caricata_assialmente)).Tag = prefix + "vite_caricata_assialmente";
                cs.Constraints.Add("SI", 1);
                cs.Constraints.Add("NO", 0);
                cs.Value = connettore.vite_caricata_assialmente;
                cs.Description = "opzione la verifica delle distanze minime del connettore:\n ";
                cs.Description += "SI = considera la vite caricata assialmente\n ";
                cs.Description += "NO = considera la vite caricata solo lateralmente";

            }


            (cs = Categories.AddChildItem(PropertyItemType.Combo, "min. a3 opt.", connettore.dist_min_a3_opt)).Tag = prefix + "dist_min_a3_opt";
            cs.Constraints.Add("sollecitata", 0);
            cs.Constraints.Add("scarica", 1);
            cs.Value = connettore.dist_min_a3_opt;
            cs.Description = "opzione per il calcolo della minima distanza a3 dall'estremità della trave:\n "
                + "sollecitata = considera a3min = max(a3c, a3t) (consigliato)\n "
                + "scarica = considera a3min = a3c";



            (cs = Categories.AddChildItem(PropertyItemType.Combo, "min. a4 opt.", connettore.dist_min_a4_opt)).Tag = prefix + "dist_min_a4_opt";
            cs.Constraints.Add("sollecitata", 0);
            cs.Constraints.Add("scarica", 1);
            cs.Value = connettore.dist_min_a4_opt;
            cs.Description = "opzione per il calcolo della minima distanza a4 dal bordo della trave:\n "
                + "sollecitata = considera a4min = max(a4c, a4t) (consigliato)\n "
                + "scarica = considera a4min = a4c";


            Categories.Expanded = true;





            // The parameter categories are inserted here, between layout and graphics. The tag
            // prefix is extended with "param" so their items can be told apart from the
            // connector's own fields. ref works here only because Parametri is a field.
            compila_PG1_parametri(ref connettore.Parametri, prefix + "param");




            //render
            Categories = PG1.AddCategory("rappres. grafica");

            (cs = Categories.AddChildItem(PropertyItemType.Combo, "disegna 3D", connettore.disegna_3D)).Tag = prefix + "disegna_3D";
            cs.Constraints.Add("SI", 1);
            cs.Constraints.Add("NO", 0);
            cs.Description = "Attiva/disattiva la rappresentazione del connettore nel modello 3D\n \nNo: rendering 3D più rapido";



            // The categories above stay expanded. The results category below is collapsed at the
            // end.
            Categories.Expanded = true;
            //risultati
            Categories = PG1.AddCategory("caratt. resistenza");


            //resistenza

            (cs = Categories.AddChildItem(PropertyItemType.String, "Vrd,j [N]", Math.Round(connettore.Vrdb, 1).ToString())).Tag = "no-0";
            cs.Description = "resistenza di progetto a taglio del connettore";
            cs.Description += "\nValore calcolato, dato non modificabile";
            cs.ReadOnly = true;


            (cs = Categories.AddChildItem(PropertyItemType.String, "Nrd,j [N]", Math.Round(connettore.Nrdb, 1).ToString())).Tag = "no-0";
            cs.Description = "resistenza di progetto a trazione del connettore";
            cs.Description += "\nValore calcolato, dato non modificabile";
            cs.ReadOnly = true;



            (cs = Categories.AddChildItem(PropertyItemType.String, "Fv,rk,min (Joh)[N]", Math.Round(connettore.FvRk, 1).ToString())).Tag = "no-0";
            cs.Description = "resistenza caratteristica a taglio legno/legno o acciaio/legno per singolo connettore secondo le formulazioni di Johansen";
            cs.Description += "\nValore calcolato, dato non modificabile";
            cs.ReadOnly = true;



            (cs = Categories.AddChildItem(PropertyItemType.String, "modo collasso", connettore.modo_collasso)).Tag = "no-0";
            cs.Description = "modo di collasso : indica il meccanismo che determina il valore minimo dlela resistenza a taglio.";
            cs.Description += "\nIl primo termine indica la formulazione del meccanismo, il secondo termine (I, II, III) il livello di duttilità del meccanismo:\n";
            cs.Description += "I = rifollamento legno (non dutt.)\n";
            cs.Description += "II = intermedio";
            cs.Description += "III = snervamento connettore (dutt.)\n";
            cs.Description += "\nNel caso di resistenza assegnata esplicitamente non viene determinato il meccanismo di collasso\n";
            cs.Description += "\nValore calcolato, dato non modificabile";
            cs.ReadOnly = true;


            // The Johansen breakdown is nested under the collapse-mode item and not under the
            // category. It is added only when List_Fvrk_Joh is not null, and an empty list still
            // adds the shear-surface count.
            if (connettore.List_Fvrk_Joh != null)
            {
                PropertyGridItem csc;

                csc = cs.AddChildItem(PropertyItemType.String, "num. superf. taglio", connettore.num_superfici_Joh.ToString());
                csc.Tag = "no-0";
                csc.Description = "numero di superfici di taglio";
                csc.ReadOnly = true;
                csc.Description += "\nValore calcolato, dato non modificabile";


                foreach (string[] txt in connettore.List_Fvrk_Joh)
                {
                    // Each entry is a string array: [0] is the label and [1] is the value already
                    // formatted as text. The help text uses the label up to its first '-'. For
                    // example, "a-II" is named by formula "a".
                    csc = cs.AddChildItem(PropertyItemType.String, txt[0] + " [N]", txt[1]);
                    csc.Tag = "no-0";
                    csc.Description = "resistenza caratteristica a taglio dle meccanismo secondo la formula " + txt[0].Split('-')[0] + " per singola superficie di taglio";
                    csc.ReadOnly = true;
                    csc.Description += "\nValore calcolato, dato non modificabile";

                }
            
            }

            

            (cs = Categories.AddChildItem(PropertyItemType.String, "Vrk,fune [N]", Math.Round(connettore.Vrk_fune, 1).ToString())).Tag = "no-0";
            cs.Description = "contributo della resistenza a taglio per effetto fune";
            cs.Description += "\nValore calcolato, dato non modificabile";
            cs.ReadOnly = true;
            

            (cs = Categories.AddChildItem(PropertyItemType.String, "Fax,Rk [N]", Math.Round(connettore.FaxkRk, 1).ToString())).Tag = "no-0";
            cs.Description = "resistenza di progetto a estrazione del connettore";
            cs.Description += "\nValore calcolato, dato non modificabile";
            cs.ReadOnly = true;

            
            // The bearing-strength pair is shown only when Vrd_rifollamento_1p is zero or more, so
            // a negative value hides both items.
            if (connettore.Vrd_rifollamento_1p >= 0)
            {
                (cs = Categories.AddChildItem(PropertyItemType.String, "Vrd,rifoll [N]", Math.Round(connettore.FvRk_rifollam_piastra, 1).ToString())).Tag = "no-0";
                cs.Description = "resistenza di progetto a taglio complessiva per rifollamento piastre (per singolo connettore)";
                cs.Description += "\nValore calcolato, dato non modificabile";
                cs.ReadOnly = true;


                (cs = Categories.AddChildItem(PropertyItemType.String, "Vrd,rif,p [N]", Math.Round(connettore.Vrd_rifollamento_1p, 1).ToString())).Tag = "no-0";
                cs.Description = "resistenza di progetto a taglio per rifollamento per singola piastra";
                cs.Description += "\nValore calcolato, dato non modificabile";
                cs.ReadOnly = true;

            }
            

            // Only this last category, the results, starts collapsed. The input categories above
            // were all expanded.
            Categories.Expanded = false;

        }

    }
}
