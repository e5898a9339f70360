/*
 * Fills the form's property grid PG1 with the editable data of one plate-connection block and its
 * parent joint. It clears the grid's verbs and categories, then adds categories in a fixed order.
 * Which categories appear depends on the block's flags: angle or not, standard or user-defined
 * angle, aluminium bracket, pin and column base. Each row's Tag carries a field-path string,
 * "no"/"NO" or, in a few cases, an indexed name. Faults while reading bracket or column-base data
 * show a message box, and the rest of the grid is still built. If a bracket is selected but has no
 * data, the method clears the selection and runs itself once more.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using System.Data.Common;
using XtremePropertyGrid;

namespace ixraVel
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Rebuilds PG1 for one plate block. When blocco is given it is used directly and paired
        /// with a fresh clUnione. Otherwise the block is looked up by numConn among the global
        /// joint's blocchiPiastre. numConn also names the grid's Tag and the compila_msTV call.
        /// numUnione and num3 are only passed on to the recursive call at the bracket-data check.
        /// </summary>
        public void compila_PG1_bloccopiastre(int numUnione,int numConn,int num3, clBloccoPiastre blocco = null)
        {
            // cat is the category currently being filled, item is the row just added, and catItem
            // is a child row nested under item.
            XtremePropertyGrid.PropertyGridItem cat = null;
            XtremePropertyGrid.PropertyGridItem item = null;
            XtremePropertyGrid.PropertyGridItem catItem = null;
            clUnione cu = new clUnione();
            // With an explicit block, the searches in cu.travi and cu.Parametri run on a new,
            // empty-state joint rather than on UnioneGlob.
            cu = blocco == null ? UnioneGlob : new clUnione(); // a block of the structure (a wall's, an archive's): no joint around it
            // Returns only when no block was passed and UnioneGlob is null; PG1 is left untouched
            // because nothing has been cleared yet.
            if (cu == null) return;
            clFunctionsGen.func_Find_trave_legno("", 0, ref cu.travi);
            //Specific for the "plate" type
            clBloccoPiastre cb = blocco ?? func_Find_bloccoPiastre(numConn, ref cu.blocchiPiastre);
            // A missing block also leaves the grid as it was, since the clearing steps come after
            // this check.
            if (cb == null) return;

            // Scratch variable reused for several unrelated numbers: bracket resistances, the
            // safety factor, each Fax,k entry and the pin edge distance.
            double R1_lat;

            //hides buttons
            butPG1.Visible = false;
            buttonPG1.Visible = false;

            
            // Verbs are cleared before compila_msTV and before categories are rebuilt, so an angle
            // verb from a previous block does not carry over.
            PG1.Verbs.Clear();

            compila_msTV("bloccopiastre", numConn);

            PG1.Categories.Clear();
            PG1.HelpVisible = true;
            // The grid tag combines the fixed prefix with the connection number; numConn 7 gives
            // "bloccopiastre-7". A block passed directly still gets the numConn it was called
            // with.
            this.PG1.Tag = "bloccopiastre-" + numConn.ToString();

            if (cb.angolare == 1)
            {
                // The custom verb is offered only for angle blocks (angolare == 1).
                PG1.Verbs.Add("sistema di riferimento Forze per angolari", 250036);
            }


            // The first category is added unconditionally, and later rows such as the bracket
            // pickers and the angle-type picker are appended to it through cat.
            cat = PG1.AddCategory("dati generali connessione");
            item = cat.AddChildItem(PropertyItemType.String, "descrizione", cb.descrizione);
            item.Tag = "descrizione";

            item = cat.AddChildItem(PropertyItemType.String, "numero", cb.numero);
            item.Tag = "numero";
            item.ReadOnly = true;

            item = cat.AddChildItem(PropertyItemType.String, "nome", cb.nome);
            item.Tag = "nome";

            // compila_PG1_add_parametri is called on cb.Parametri at three points in this method.
            // The calls differ only in the second and fourth string arguments ("1", "2", and ""
            // with "12"), and where each call sits in the sequence decides which categories
            // precede it.
            compila_PG1_add_parametri(ref cb.Parametri, "", "1", "", null);


            // Maker and bracket pickers appear only when the block's archive list includes the
            // aluminium-bracket archive.
            if (cb.archivio_list_show.Contains("staffaalu"))
            {
                try
                {
                    // The picker is created with 0 and its Value is set again after the
                    // constraints exist. Each maker's constraint value is its index in
                    // cb.produttori.
                    item = cat.AddChildItem(PropertyItemType.Picker, "produttore", 0); //
                    item.Tag = "produttore_index";
                    item.Description = "elenco produttori";
                    for (int cc = 0; cc < cb.produttori.Length; cc++)
                    {
                        item.Constraints.Add(cb.produttori[cc], cc);
                    }
                    item.Value = cb.produttore_index;

                    // The bracket picker's constraint values are row indexes into
                    // Archivio_StaffeAlu_List. -1 is reserved for the "utente" entry, which means
                    // no archive bracket.
                    item = cat.AddChildItem(PropertyItemType.Picker, "tipo staffa", -1); //
                    item.Tag = "archivio_componenti_id";
                    item.Description = "scelta staffa tipo ALU da archivio produttore";
                    item.Constraints.Add("utente", -1);
                    for (int cc = 0; cc < this.Archivio_StaffeAlu_List.Count; cc++)
                    {
                        //escude le staffe tipo mini perchè impossibile utilizzare i connettori alu
                        if (cb.StaffaAlu == null || cb.StaffaAlu.tipo_collegamento != 1 || !this.Archivio_StaffeAlu_List[cc][1].Contains("mini"))
                        {
                            if (cb.produttore_index > 0)
                            {
                                // The first five characters, lower-cased and without spaces, are
                                // compared to match an archive row to the selected maker.
                                // Names shorter than five characters are compared whole. Index 0
                                // lists every maker.
                                string p = cb.produttori[cb.produttore_index].ToLower().Replace(" ", "");
                                if (p.Length > 5) p = p.Substring(0, 5);
                                // Rows with three columns or fewer get an empty maker key, so they
                                // never match a selected maker with a non-empty name. With index 0
                                // selected they are still listed. Example: a maker "Alpha Beta"
                                // becomes "alphabeta" and then "alpha", and only rows whose column
                                // 3 reduces to "alpha" remain.
                                string pr = this.Archivio_StaffeAlu_List[cc].Length > 3 ? this.Archivio_StaffeAlu_List[cc][3].ToLower().Replace(" ", "") : "";
                                if (pr.Length > 5) pr = pr.Substring(0, 5);
                                if (pr != p) continue;

                            }
                            // The option text is column 2, with column 3 in parentheses when
                            // present and not blank. The constraint value stays the full-list
                            // index cc, so filtered-out rows leave gaps in the values.
                            string s = this.Archivio_StaffeAlu_List[cc][2];
                            if (this.Archivio_StaffeAlu_List[cc].Length > 3 && this.Archivio_StaffeAlu_List[cc][3].Trim() != "")
                                s += " (" + this.Archivio_StaffeAlu_List[cc][3] + ")";

                            item.Constraints.Add(s, cc);
                            // The selection follows the archive id held in column 1. If several
                            // rows share the id, the last one wins.
                            if (cb.archivio_componenti_id == Archivio_StaffeAlu_List[cc][1])
                            {
                                item.Value = cc;
                            }
                        }
                    }
                    // An empty archive id selects "utente" even if a row was matched above.
                    if (cb.archivio_componenti_id == "") item.Value = -1;

                    cat.Expanded = true;

                }
                catch (Exception ee)
                {
                    // An exception here, for example a row with fewer than three columns or a
                    // maker index past the end of produttori, is reported, and building continues
                    // with the remaining categories.
                    MessageBox.Show("Errore in fase di lettura dati della staffa :\n" + ee.Message, "dati staffa", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                


            }



            cat.Expanded = true;


            // The plate steel parameter is searched first in the joint's parameters and then in
            // the block's. Its presence switches the material display from the picker below to the
            // "dati acciaio piastre" category near the end.
            clParametro mm = func_Find_parametro("piastra_acciaio", ref cu.Parametri);
            if (mm == null) mm = func_Find_parametro("piastra_acciaio", ref cb.Parametri);

            // The material picker is shown only for non-angle blocks with no "piastra_acciaio"
            // parameter and no archive component selected.
            if (cb.angolare == 0 && mm == null && cb.archivio_componenti_id == "")
            {
                cat = PG1.AddCategory("dati materiale");
                // The initial value is the class name, and it is replaced by the matching index
                // inside the loop. The index classe must be within classi, or this line throws.
                item = cat.AddChildItem(PropertyItemType.Picker, "acciaio piastre", cb.acciaio_piastre.classi[cb.acciaio_piastre.classe]);
                item.Tag = "acciaio_piastre";
                for (int cc = 0; cc < cb.acciaio_piastre.classi.Length; cc++)
                {
                    item.Constraints.Add(cb.acciaio_piastre.classi[cc], cc);
                    if (cb.acciaio_piastre.classe == cc) item.Value = cc;
                }
                // Classes whose name starts with "esplicit" (case-insensitive) show the
                // user-entered fyk/fuk as editable rows. Other classes call calcola_fu_fy first
                // and show the computed fy/fuk as read-only.
                if (cb.acciaio_piastre.classi[cb.acciaio_piastre.classe].ToLower().StartsWith("esplicit"))
                {
                    item = cat.AddChildItem(PropertyItemType.String, "fyk [N/mm2]", cb.acciaio_piastre.fyk_esplicita.ToString());
                    item.Tag = "acciaio_piastre.fyk_esplicita";
                    item = cat.AddChildItem(PropertyItemType.String, "fuk [N/mm2]", cb.acciaio_piastre.fuk_esplicita.ToString());
                    item.Tag = "acciaio_piastre.fuk_esplicita";
                }
                else
                {
                    cb.acciaio_piastre.calcola_fu_fy();
                    item = cat.AddChildItem(PropertyItemType.String, "fyk [N/mm2]", cb.acciaio_piastre.fy.ToString());
                    item.Tag = "acciaio_piastre.fy";
                    item.ReadOnly = true;
                    item = cat.AddChildItem(PropertyItemType.String, "fuk [N/mm2]", cb.acciaio_piastre.fuk.ToString());
                    item.Tag = "acciaio_piastre.fuk";
                    item.ReadOnly = true;
                }

                cat.Expanded = true;
            }



            // Here angolare is 1, so the material block above did not run, and cat is still "dati
            // generali connessione". The type picker therefore goes into the general category.
            if (cb.angolare_opt == 1 && cb.angolare == 1)
            {

                item = cat.AddChildItem(PropertyItemType.Picker, "tipologia", cb.angolare_std);
                item.Tag = "angolare_std";
                item.Description = "- angolare standard : caratteristiche, geometria e verifiche secondo ETA-09/0322 \n";
                item.Description += "- utente : verranno definite la geometria, i fori, il materiale etc.. \n";

                item.Constraints.Add("utente", "0");
                item.Constraints.Add("angolare standard", "1");
                item.Value = cb.angolare_std;

            }

            cat.Expanded = true;

            compila_PG1_add_parametri(ref cb.Parametri, "", "2", "", null);

            // The standard-angle categories need a standard angle flag, an angle block and no
            // aluminium bracket attached.
            if (cb.angolare_std == 1 && cb.angolare == 1 && cb.StaffaAlu == null)
            {
                //DATI GENERALI

                cat = PG1.AddCategory("caratteristiche angolare");


                item = cat.AddChildItem(PropertyItemType.String, "descrizione", cb.angolare_descrizione);
                item.Tag = "angolare_descrizione";

                item = cat.AddChildItem(PropertyItemType.Picker, "tipo angolare", cb.angolare_tipo);
                item.Tag = "angolare_tipo";
                for (int cc = 0; cc < cb.angolare_tipi.Length; cc++)
                {
                    item.Constraints.Add(cb.angolare_tipi[cc], cc);
                    // angolare_tipo is compared with the type names, and on a match the value
                    // becomes that index. With no match the picker keeps the raw text it was
                    // created with.
                    if (cb.angolare_tipo == cb.angolare_tipi[cc]) item.Value = cc;
                }

                item = cat.AddChildItem(PropertyItemType.String, "produttore", cb.angolare_produttore);
                item.Tag = "angolare_produttore";
                item.Value = cb.angolare_produttore;
                item.Description = "produttore";
                cat.Expanded = true;

                cat = PG1.AddCategory("geometria");


                item = cat.AddChildItem(PropertyItemType.Picker, "disposizione", cb.angolare_disposizione);
                item.Tag = "angolare_disposizione";
                for (int cc = 0; cc < cb.angolare_disposizioni.Length; cc++)
                {
                    item.Constraints.Add(cb.angolare_disposizioni[cc], cc);
                }
                item.Value = cb.angolare_disposizione;

                // The row is created with the text form and then given the numeric value. The same
                // pattern repeats for L2, b and s.
                item = cat.AddChildItem(PropertyItemType.String, "L1 (P) [mm]", cb.angolare_L1.ToString());
                item.Tag = "angolare_L1";
                item.Value = cb.angolare_L1;
                item.Description = "lunghezza lato orizzontale/lato 1";

                item = cat.AddChildItem(PropertyItemType.String, "L2 (H) [mm]", cb.angolare_L2.ToString());
                item.Tag = "angolare_L2";
                item.Value = cb.angolare_L2;
                item.Description = "lunghezza lato verticale/lato 2";

                item = cat.AddChildItem(PropertyItemType.String, "b (B) [mm]", cb.angolare_b.ToString());
                item.Tag = "angolare_b";
                item.Value = cb.angolare_b;
                item.Description = "larghezza";

                item = cat.AddChildItem(PropertyItemType.String, "s [mm]", cb.angolare_s.ToString());
                item.Tag = "angolare_s";
                item.Value = cb.angolare_s;
                item.Description = "spessore";

                cat.Expanded = true;

                cat = PG1.AddCategory("connettori");


                // "lato legno" is an empty parent row that only groups the nailing mode, connector
                // type, description and connector counts.
                item = cat.AddChildItem(PropertyItemType.String, "lato legno", "");
                catItem = item.AddChildItem(PropertyItemType.Picker, "chiodatura", cb.angolare_chiodatura_totale);
                catItem.Tag = "angolare_chiodatura_totale";
                catItem.Constraints.Add("parziale", 0);
                catItem.Constraints.Add("totale", 1);
                catItem.Value = cb.angolare_chiodatura_totale;

                catItem = item.AddChildItem(PropertyItemType.Picker, "tipo connettore", cb.angolare_connettore);
                catItem.Tag = "angolare_connettore";
                for (int cc = 0; cc < cb.angolare_connettori.Length; cc++)
                {
                    catItem.Constraints.Add(cb.angolare_connettori[cc], cc);
                }
                catItem.Value = cb.angolare_connettore;

                catItem = item.AddChildItem(PropertyItemType.String, "descrizione", cb.angolare_connettore_descr);
                catItem.Tag = "angolare_connettore_descr";
                item.Expanded = true;

                string s1 = "num. conn.";
                if (cb.angolare_legno_cemento == 0) s1 = "num. conn. lato 1";
                
                // angolare_connettori_numero holds four counts: 0 = side 1 partial, 1 = side 2
                // partial, 2 = side 1 total, 3 = side 2 total. The row for the current mode uses
                // index 2 × chiodatura; for example, chiodatura_totale 1 reads index 2 and gives
                // the tag suffix "_2".
                int num = cb.angolare_connettori_numero[2 * cb.angolare_chiodatura_totale];
                
                catItem = item.AddChildItem(PropertyItemType.Number, s1, num);
                catItem.Tag = "angolare_connettori_numero_" + (2 * cb.angolare_chiodatura_totale).ToString();
                catItem.Description = "numero di connettori lato legno per singolo angolare";

                string s2 = "chiod. paziale";
                // Both the partial (index 0) and total (index 2) side-1 counts are listed as
                // children, whatever nailing mode is active.
                int num12 = cb.angolare_connettori_numero[0];
                
                XtremePropertyGrid.PropertyGridItem catItemChild = catItem.AddChildItem(PropertyItemType.Number, s2, num12);
                catItemChild.Tag = "angolare_connettori_numero_0";
                catItemChild.Description = "numero di connettori lato legno 1 per chiodatura parziale  per singolo angolare";

                string s3 = "chiod. totale";
                int num13 = cb.angolare_connettori_numero[2];
                
                catItemChild = catItem.AddChildItem(PropertyItemType.Number, s3, num13);
                catItemChild.Tag = "angolare_connettori_numero_2";
                catItemChild.Description = "numero di connettori lato legno 1 per chiodatura totale  per singolo angolare";

                // A second side is listed only for timber-to-timber angles (angolare_legno_cemento
                // == 0). Its current count is at 1 + 2 × chiodatura, so mode 0 reads index 1 and
                // mode 1 reads index 3.
                if (cb.angolare_legno_cemento == 0)
                {
                    string s10 = "num. conn. lato 2";
                    int num10 = cb.angolare_connettori_numero[1 + 2 * cb.angolare_chiodatura_totale];
                    
                    catItem = item.AddChildItem(PropertyItemType.Number, s10, num10);
                    catItem.Tag = "angolare_chiodatura_totale_" + (1 + 2 * cb.angolare_chiodatura_totale).ToString();
                    catItem.Description = "numero di connettori lato legno 2  per singolo angolare";

                    string s20 = "chiod. paziale";
                    int num20 = cb.angolare_connettori_numero[1];
                    
                    catItemChild = catItem.AddChildItem(PropertyItemType.Number, s20, num20);
                    catItemChild.Tag = "angolare_connettori_numero_1";
                    catItemChild.Description = "numero di connettori lato legno 1 per chiodatura parziale  per singolo angolare";

                    string s30 = "chiod. totale";
                    int num30 = cb.angolare_connettori_numero[3];
                    
                    catItemChild = catItem.AddChildItem(PropertyItemType.Number, s30, num30);
                    catItemChild.Tag = "angolare_connettori_numero_3";
                    catItemChild.Description = "numero di connettori lato legno 1 per chiodatura totale  per singolo angolare";
                }

                // For timber-to-concrete angles, the anchor diameter, count and edge distance are
                // grouped under their own parent row.
                if (cb.angolare_legno_cemento == 1)
                {
                    item = cat.AddChildItem(PropertyItemType.String, "ancoraggi c.a.", "");
                    catItem = item.AddChildItem(PropertyItemType.String, "d. ancoranti [mm]", cb.angolare_ancoraggi_d.ToString());
                    catItem.Tag = "angolare_ancoraggi_d";
                    catItem.Description = "diametro ancoranti come da scheda produttore";

                    catItem = item.AddChildItem(PropertyItemType.Number, "num. ancoranti", cb.angolare_ancoraggi_numero);
                    catItem.Tag = "angolare_ancoraggi_numero";
                    catItem.Description = "numero ancoranti per angolare come da scheda produttore";

                    catItem = item.AddChildItem(PropertyItemType.String, "dist.anc.estr. [mm]", cb.angolare_ancoraggi_d4.ToString());
                    catItem.Tag = "angolare_ancoraggi_d4";
                    catItem.Description = "disiatnza ancoranti dal lato estremo dell'ancorante";
                    item.Expanded = true;
                }




                cat.Expanded = true;

                cat = PG1.AddCategory("caratteristiche di resistenza");
                cat.Description = "\nVedi help sopra per informazioni";
                // The parent rows carry the tag "no" and an empty value. Each resistance array
                // holds the partial-nailing value at index 0 and the total-nailing value at index
                // 1, and the child tags add that index after a "|", as in "angolare_R1k_tot|1".
                item = cat.AddChildItem(PropertyItemType.String, "R1,k [kN]", "");
                item.Tag = "no";
                catItem = item.AddChildItem(PropertyItemType.String, "R1,k,tot [kN]", cb.angolare_R1k_tot[1].ToString());
                catItem.Tag = "angolare_R1k_tot|1";
                catItem.Description = "Resistenza caratteristica a sollevamento con chiodatura totale.\n Come da scheda tecnica produttore\n" + "Vedi help sopra per informazioni";
                catItem = item.AddChildItem(PropertyItemType.String, "R1,k,parz [kN]", cb.angolare_R1k_tot[0].ToString());
                catItem.Tag = "angolare_R1k_tot|0";
                catItem.Description = "Resistenza caratteristica a sollevamento  con chiodatura parziale.\n Come da scheda tecnica produttore\n" + "Vedi help sopra per informazioni";
                item.Expanded = true;


                item = cat.AddChildItem(PropertyItemType.String, "R2/3,k [kN]", "");
                item.Tag = "no";
                catItem = item.AddChildItem(PropertyItemType.String, "R23,k,tot [kN]", cb.angolare_R2k_tot[1].ToString());
                catItem.Tag = "angolare_R2k_tot|1";
                catItem.Description = "Resistenza caratteristica R2,3,k con chiodatura totale.\n Come da scheda tecnica produttore" + "\n" + "Vedi help sopra per informazioni";
                catItem = item.AddChildItem(PropertyItemType.String, "R23,k,parz [kN]", cb.angolare_R2k_tot[0].ToString());
                catItem.Tag = "angolare_R2k_tot|0";
                catItem.Description = "Resistenza caratteristica R2,3,k con chiodatura parziale.\n Come da scheda tecnica produttore" + "\n" + "Vedi help sopra per informazioni";
                item.Expanded = true;

                item = cat.AddChildItem(PropertyItemType.String, "R4/5,k [kN]", "");
                item.Tag = "no";
                catItem = item.AddChildItem(PropertyItemType.String, "R4/5,k,tot [kN]", cb.angolare_R4k_tot[1].ToString());
                catItem.Tag = "angolare_R4k_tot|1";
                catItem.Description = "Resistenza caratteristica R4,5,k  con chiodatura totale.\n Come da scheda tecnica produttore" + "\n" + "Vedi help sopra per informazioni";
                catItem = item.AddChildItem(PropertyItemType.String, "R4/5,k,parz [kN]", cb.angolare_R4k_tot[0].ToString());
                catItem.Tag = "angolare_R4k_tot|0";
                catItem.Description = "Resistenza caratteristica R4,5,k con chiodatura parziale.\n Come da scheda tecnica produttore" + "\n" + "Vedi help sopra per informazioni";
                item.Expanded = true;



                cat.Expanded = true;



                //DATI SCHEDA UTENTE
                cat = PG1.AddCategory("dati generali");
                // The attached-sheet picker uses the values 10 for "SI" and 0 for "NO", so
                // angolare_scheda_tecnica_allegata is matched against those two numbers.
                item = cat.AddChildItem(PropertyItemType.Picker, "scheda tecnica all.", cb.angolare_scheda_tecnica_allegata);
                item.Tag = "angolare_scheda_tecnica_allegata";
                item.Description = "scheda tecnica del produttore allegata alla relazione";
                item.Constraints.Add("SI", 10);
                item.Constraints.Add("NO", 0);
                item.Value = cb.angolare_scheda_tecnica_allegata;

                item = cat.AddChildItem(PropertyItemType.String, "acciaio", cb.angolare_acciaio);
                item.Tag = "angolare_acciaio";
                item.Description = "acciaio angolare come da scheda produttore";

                item = cat.AddChildItem(PropertyItemType.String, "ETA/ETAG.", cb.angolare_eta);
                item.Tag = "angolare_eta";
                item.Description = "riferimento ETA/ETAG del produttore";

                item = cat.AddChildItem(PropertyItemType.String, "produttore", cb.angolare_produttore);
                item.Tag = "angolare_produttore";
                item.Description = "dati del produttore";

                item = cat.AddChildItem(PropertyItemType.String, "cod. prod.", cb.angolare_codice);
                item.Tag = "angolare_codice";
                item.Description = "codice angolare (produttore)";
            }



            // User-defined angles are handled when angolare_std is 0, the block is an angle, and
            // no aluminium bracket is attached. Geometry is entered directly, and there are no
            // catalogue resistances.
            if (cb.angolare_std == 0 && cb.angolare == 1 && cb.StaffaAlu == null)
            {

                //INSERIMENTO DA UTENTE
                cat = PG1.AddCategory("dati materiale");
                item = cat.AddChildItem(PropertyItemType.Picker, "acciaio piastre", cb.acciaio_piastre.classi[cb.acciaio_piastre.classe]);
                item.Tag = "acciaio_piastre";
                for (int cc = 0; cc < cb.acciaio_piastre.classi.Length; cc++)
                {
                    item.Constraints.Add(cb.acciaio_piastre.classi[cc], cc);
                    if (cb.acciaio_piastre.classe == cc) item.Value = cc;
                }
                // Unlike the non-angle branch, calcola_fu_fy runs before the "esplicit" test, so
                // computed values are refreshed even when explicit values are shown.
                cb.acciaio_piastre.calcola_fu_fy();
                if (cb.acciaio_piastre.classi[cb.acciaio_piastre.classe].ToLower().StartsWith("esplicit"))
                {
                    item = cat.AddChildItem(PropertyItemType.String, "fyk [N/mm2]", cb.acciaio_piastre.fyk_esplicita.ToString());
                    item.Tag = "acciaio_piastre.fyk_esplicita";
                    item = cat.AddChildItem(PropertyItemType.String, "fuk [N/mm2]", cb.acciaio_piastre.fuk_esplicita.ToString());
                    item.Tag = "acciaio_piastre.fuk_esplicita";
                }
                else
                {
                    item = cat.AddChildItem(PropertyItemType.String, "fyk [N/mm2]", cb.acciaio_piastre.fy.ToString());
                    item.Tag = "acciaio_piastre.fy";
                    item.ReadOnly = true;
                    item = cat.AddChildItem(PropertyItemType.String, "fuk [N/mm2]", cb.acciaio_piastre.fuk.ToString());
                    item.Tag = "acciaio_piastre.fuk";
                    item.ReadOnly = true;
                }

                cat.Expanded = true;


                cat = PG1.AddCategory("geometria");

                item = cat.AddChildItem(PropertyItemType.Picker, "disposizione", cb.angolare_disposizione);
                item.Tag = "angolare_disposizione";
                for (int cc = 0; cc < cb.angolare_disposizioni.Length; cc++)
                {
                    item.Constraints.Add(cb.angolare_disposizioni[cc], cc);
                }
                item.Value = cb.angolare_disposizione;

                item = cat.AddChildItem(PropertyItemType.String, "L1 [mm]", cb.angolare_L1.ToString());
                item.Tag = "angolare_L1";
                item.Description = "lunghezza lato orizzontale/lato 1";

                item = cat.AddChildItem(PropertyItemType.String, "L2 [mm]", cb.angolare_L2.ToString());
                item.Tag = "angolare_L2";
                item.Description = "lunghezza lato verticale/lato 2";

                item = cat.AddChildItem(PropertyItemType.String, "b [mm]", cb.angolare_b.ToString());
                item.Tag = "angolare_b";
                item.Description = "larghezza";

                item = cat.AddChildItem(PropertyItemType.String, "s [mm]", cb.angolare_s.ToString());
                item.Tag = "angolare_s";
                item.Description = "spessore";

                cat.Expanded = true;


                // PG1_show holds pipe-delimited flags. "|ang_no_dist_fori|" hides the whole
                // hole-distance category, and "|ang_no_dist_fori_L1|" is tested before each
                // distance row.
                if (!cb.PG1_show.Contains("|ang_no_dist_fori|"))
                {
                    cat = PG1.AddCategory("forature x connettori");
                    if (!cb.PG1_show.Contains("|ang_no_dist_fori_L1|"))
                    {
                        // Only the first entry of each distance array is shown and edited, and the
                        // tag suffix "_0" marks that index.
                        item = cat.AddChildItem(PropertyItemType.String, "dist.L1 [mm]", cb.angolare_fori_dist_L1[0].ToString());
                        item.Tag = "angolare_fori_dist_L1_0";
                        item.Description = "distanza connettori lato L1 dalla piega";
                    }
                    if (!cb.PG1_show.Contains("|ang_no_dist_fori_L1|"))
                    {
                        item = cat.AddChildItem(PropertyItemType.String, "dist.L2 [mm]", cb.angolare_fori_dist_L2[0].ToString());
                        item.Tag = "angolare_fori_dist_L2_0";
                        item.Description = "distanza connettori lato L2 dalla piega";
                    }
                    cat.Expanded = true;
                }


                // The computed resistances show index 0 of each array as read-only rows tagged
                // "no"; the flag angolare_utente_show_Rk must be 1.
                if (cb.angolare_utente_show_Rk == 1)
                {
                    cat = PG1.AddCategory("caratteristiche di resistenza (autom.)");
                    cat.Description = "\ncaratteristiche di resistenza calcolate in automatico";
                    item = cat.AddChildItem(PropertyItemType.String, "R1,k [kN]", cb.angolare_R1k_tot[0].ToString());
                    item.Tag = "no";
                    item.ReadOnly = true;
                    item.Description = "Resistenza caratteristica a sollevamento calcolata in automatico.\n dato non modificabile";
                    item = cat.AddChildItem(PropertyItemType.String, "R23,k [kN]", cb.angolare_R2k_tot[0].ToString());
                    item.Tag = "no";
                    item.ReadOnly = true;
                    item.Description = "Resistenza caratteristica R2,3,k calcolata in automatico.\n dato non modificabile";
                    item = cat.AddChildItem(PropertyItemType.String, "R4/5,k [kN]", cb.angolare_R4k_tot[0].ToString());
                    item.Tag = "no";
                    item.ReadOnly = true;
                    item.Description = "Resistenza caratteristica R4/5,k calcolata in automatico.\n dato non modificabile";
                    cat.Expanded = true;
                }

            }

            // The bracket section needs a non-empty archive id whose component type names the
            // aluminium-bracket archive.
            if (cb.archivio_componenti_id != "" && cb.archivio_componenti_tipo.Contains("staffaalu"))
            {
                try
                {
                    // Missing bracket data clears the archive id and rebuilds the whole grid. The
                    // recursive call then fails the non-empty-id test above, so it runs only once,
                    // and its picker falls back to "utente".
                    if (cb.StaffaAlu == null)
                    {
                        MessageBox.Show("Dati staffa Alu non presenti o danneggiati!\n\nRieseguire la seleziona del tipo di staffa per risolvere il problema");
                        cb.archivio_componenti_id = "";
                        this.compila_PG1_bloccopiastre(numUnione, numConn, num3, blocco);
                        return;
                    }


                    string nome = "dati staffa Alu (" + cb.StaffaAlu.produttore + ")";
                    // Bracket type 3 changes only the category heading.
                    if(cb.StaffaAlu.ntipo==3) nome = "dati staffa Bi-Alu (" + cb.StaffaAlu.produttore + ")";

                    cat = PG1.AddCategory(nome );
                    item = cat.AddChildItem(PropertyItemType.String, "descrizione", cb.StaffaAlu.descrizione);
                    item.Tag = "StaffaAlu.descrizione";
                    item.Description = "descrizione";
                    item.Value = cb.StaffaAlu.descrizione;

                    item = cat.AddChildItem(PropertyItemType.String, "ETA", cb.StaffaAlu.ETA);
                    item.Tag = "StaffaAlu.ETA";
                    item.Description = "documento di certificazione ETA (dato non modificabile)";
                    item.Value = cb.StaffaAlu.ETA;
                    item.ReadOnly = true;
                    
                    // The catalogue picker appears only for brackets with release below 2 and type
                    // below 3. Any release under 2, including 0, is shown as "precedente" (1),
                    // since only 1 and 2 are offered.
                    if (cb.StaffaAlu.release < 2 && cb.StaffaAlu.ntipo < 3)
                    {
                        item = cat.AddChildItem(PropertyItemType.Picker, "dati catalogo", cb.StaffaAlu.release);
                        item.Tag = "StaffaAlu.release";
                        item.Description = "Per le unioni progettate con il vecchio catalogo Rothoblaas è possibile aggiornare i dati in base al nuovo documento del produttore.";
                        item.Constraints.Add("2024", "2");
                        item.Constraints.Add("precedente", "1");
                        item.Value = cb.StaffaAlu.release;
                        if (cb.StaffaAlu.release < 2) item.Value = 1;
                    }




                    cat.Expanded = true;


                    cat = PG1.AddCategory("geometria");

                    item = cat.AddChildItem(PropertyItemType.String, "H [mm]", cb.StaffaAlu.H.ToString());
                    item.Tag = "StaffaAlu.H";
                    item.Description = "altezza della staffa";

                    item = cat.AddChildItem(PropertyItemType.String, "L ala [mm]", cb.StaffaAlu.La.ToString());
                    item.Tag = "StaffaAlu.La";
                    item.Description = "larghezza ala";

                    item = cat.AddChildItem(PropertyItemType.String, "Lb anima [mm]", cb.StaffaAlu.Lb.ToString());
                    item.Tag = "StaffaAlu.Lb";
                    item.Description = "lunghezza anima";

                    item = cat.AddChildItem(PropertyItemType.String, "spessore [mm]", cb.StaffaAlu.s.ToString());
                    item.Tag = "StaffaAlu.s";
                    item.Description = "spessore";

                    item = cat.AddChildItem(PropertyItemType.String, "angolo [°]", cb.StaffaAlu.anima_alfa.ToString());
                    item.Tag = "StaffaAlu.anima_alfa";
                    item.Description = "angolo di taglio dell'anima";

                    cat.Expanded = true;

                    
                    // Wing connectors are listed only for connection type 0; type 1 gets the
                    // anchor category further down instead.
                    if (cb.StaffaAlu.tipo_collegamento == 0)
                    {
                        cat = PG1.AddCategory("connettori ala");

                        item = cat.AddChildItem(PropertyItemType.Picker, "tipo connettore", cb.StaffaAlu.connettore_ala.numero);
                        item.Tag = "StaffaAlu.connettore_ala.numero";
                        item.Description = "tipo di connettore ala per collegamento legno-legno";
                        for (int cc = 0; cc < cb.StaffaAlu.tipi_connettori_ala.Length; cc++)
                        {
                            item.Constraints.Add(cb.StaffaAlu.tipi_connettori_ala[cc], cc);
                        }
                        item.Value = cb.StaffaAlu.connettore_ala.numero;

                        item = cat.AddChildItem(PropertyItemType.Picker, "chiodatura", cb.StaffaAlu.chiodatura);
                        item.Tag = "StaffaAlu.chiodatura";
                        item.Description = "tipo di chiodatura";
                        for (int cc = 0; cc < cb.StaffaAlu.chiodature.Length; cc++)
                        {
                            item.Constraints.Add(cb.StaffaAlu.chiodature[cc], cc);
                        }
                        item.Value = cb.StaffaAlu.chiodatura;

                        // The count shown is connettore_ala_num at the current nailing index. The
                        // description spells out index 0 as partial and index 1 as total, so
                        // chiodatura must be 0 or 1 for both this row and the label lookup.
                        item = cat.AddChildItem(PropertyItemType.String, "numero conn.", cb.StaffaAlu.connettore_ala_num[cb.StaffaAlu.chiodatura].ToString());
                        item.Tag = "NO";
                        item.Description = "numero di connettori ala per chiodatura " + cb.StaffaAlu.chiodature[cb.StaffaAlu.chiodatura];
                        item.Description += "\n-  parziale: " + cb.StaffaAlu.connettore_ala_num[0].ToString();
                        item.Description += "\n-  totale: " + cb.StaffaAlu.connettore_ala_num[1].ToString();
                        item.Description += "\n(dato non modificabile - vedi archivio staffe Alu)";


                        cat.Expanded = true;
                    }


                    // Brackets with holes (con_fori == 1) let the user choose between catalogue
                    // dowels and free dowel dimensions. Other brackets show the self-drilling
                    // dowel data.
                    if (cb.StaffaAlu.con_fori == 1)
                    {
                        cat = PG1.AddCategory("connettori anima");


                        item = cat.AddChildItem(PropertyItemType.Picker, "definizione", cb.StaffaAlu.spinotto.tv);
                        item.Tag = "StaffaAlu.spinotto.tv";
                        item.Description = "Definizione delle caratteristiche degli spinotti da:\n";
                        item.Description += "- schede prod.: diametro e lunghezza assegnati in automatico\n";
                        item.Description += "- libera: consente di modificare la lunghezza e il diametro degli spinotti ricalcolando le resistenze a taglio/trazione\n";
                        item.Constraints.Add("schede prod.", 1);
                        item.Constraints.Add("libera", 0);
                        item.Value = cb.StaffaAlu.spinotto.tv;


                        if (cb.StaffaAlu.spinotto.tv == 1)
                        {
                            item = cat.AddChildItem(PropertyItemType.Picker, "tipo connettore", cb.StaffaAlu.spinotto.numero);
                            item.Tag = "StaffaAlu.spinotto.numero";
                            item.Description = "tipo di connettore anima ";
                            // Only the type equal to the current spinotto.numero is added as a
                            // constraint, so the picker offers that single choice under its
                            // original index.
                            for (int cc = 0; cc < cb.StaffaAlu.tipi_spinotti.Length; cc++)
                            {
                                if (cc == cb.StaffaAlu.spinotto.numero)
                                {
                                    item.Constraints.Add(cb.StaffaAlu.tipi_spinotti[cc], cc);
                                }
                            }
                            item.Value = cb.StaffaAlu.spinotto.numero;

                            item = cat.AddChildItem(PropertyItemType.Number, "numero conn.", cb.StaffaAlu.spinotto.numero_elementi);
                            item.Tag = "NO";
                            item.Description = "numero di spinottti (dato non modificabile, vedi archivio staffe Alu) ";
                        }

                        // In free mode the diameter and length are editable floats, and no type or
                        // count rows are shown.
                        if (cb.StaffaAlu.spinotto.tv == 0)
                        {
                            item = cat.AddChildItem(PropertyItemType.Float, "d. spinotto [mm]", cb.StaffaAlu.spinotto.d);
                            item.Tag = "StaffaAlu.spinotto.d";

                            item = cat.AddChildItem(PropertyItemType.Float, "L. spinotto [mm]", cb.StaffaAlu.spinotto.Lsec);
                            item.Tag = "StaffaAlu.spinotto.Lsec";
                        }


                        cat.Expanded = true;
                    }
                    else
                    {
                        cat = PG1.AddCategory("connettori anima");
                        item = cat.AddChildItem(PropertyItemType.Picker, "tipo connettore", cb.StaffaAlu.spinotti_NF_tipo);
                        item.Tag = "no";
                        item.Description = "tipo di connettore anima (come da scheda produttore)";
                        item.ReadOnly = true;
                        // The options come from Spinotti_autoforanti_list_descr, indexed from 0. A
                        // negative current type is replaced by the default before Value is set, so
                        // the picker never gets a negative value from this path.
                        List<string> lista = cb.StaffaAlu.Spinotti_autoforanti_list_descr(0d, true);
                        for (int cc = 0; cc < lista.Count; cc++)
                        {
                            item.Constraints.Add(lista[cc], cc);
                        }
                        if (cb.StaffaAlu.spinotti_NF_tipo < 0) cb.StaffaAlu.spinotti_autoforanti_imposta_default();
                        item.Value = cb.StaffaAlu.spinotti_NF_tipo;

                        item = cat.AddChildItem(PropertyItemType.Number, "numero conn.", cb.StaffaAlu.spinotti_NF_num);
                        item.Tag = "no";
                        item.Description = "numero di spinottti";
                        item.ReadOnly = true;

                        item = cat.AddChildItem(PropertyItemType.Number, "dist. a2 [mm]", cb.StaffaAlu.spinotti_NF_a2);
                        item.Tag = "StaffaAlu.spinotti_NF_a2";
                        item.Description = "distanza tra spinotti";
                        item.ReadOnly = false;

                        cat.Expanded = true;
                    }




                    // Anchors apply to connection type 1; the count row reads ancoranti_num at the
                    // selected anchor type.
                    if (cb.StaffaAlu.tipo_collegamento == 1)
                    {
                        cat = PG1.AddCategory("ancoranti");


                        item = cat.AddChildItem(PropertyItemType.Picker, "tipo", cb.StaffaAlu.ancorante_tipo);
                        item.Tag = "StaffaAlu.ancorante_tipo";
                        item.Description = "tipo di connettore ala per collegamento legno-legno";
                        for (int cc = 0; cc < cb.StaffaAlu.ancoranti_descr.Length; cc++)
                        {
                            item.Constraints.Add(cb.StaffaAlu.ancoranti_descr[cc], cc);
                        }
                        item.Value = cb.StaffaAlu.ancorante_tipo;

                        item = cat.AddChildItem(PropertyItemType.String, "numero anc.", cb.StaffaAlu.ancoranti_num[cb.StaffaAlu.ancorante_tipo].ToString());
                        item.Tag = "NO";
                        item.Description = "numero ancoranti totali ";
                        item.Description += "\n(dato non modificabile - vedi archivio staffe Alu)";
                        cat.Expanded = true;
                    }


                    
                    cat = PG1.AddCategory("resistenze caratteristiche");
                    // The timber shear starts from Rkv_timber. It is capped by the dowel total Fvk
                    // × count only when the bracket has no holes or free dowels, Fvk is positive
                    // and the type is above 2. Example: Rkv_timber 30, Fvk 4 and 6 dowels give
                    // min(30, 24) = 24 kN.
                    R1_lat = cb.StaffaAlu.Rkv_timber();
                    if (cb.StaffaAlu.con_fori == 0 || cb.StaffaAlu.spinotto.tv == 0)
                    {
                        if (cb.StaffaAlu.spinotto_NF_Fvk > 0 && cb.StaffaAlu.ntipo > 2)
                        {
                            R1_lat = Math.Min(R1_lat, cb.StaffaAlu.spinotto_NF_Fvk * cb.StaffaAlu.spinotti_NF_num);
                        }
                        
                    }

                    // Rk_arr is rebuilt when it does not hold exactly four entries.
                    if (cb.StaffaAlu.Rk_arr.Length != 4) clFunctionsGen.StaffaAlu_imposta_Rk_arr(cb.StaffaAlu);


                    // The value is formatted with the format string that string_format_decimale
                    // returns for 2 decimals; the same format is used for each bracket resistance
                    // row.
                    item = cat.AddChildItem(PropertyItemType.String, "Rv,k,timber [kN]", R1_lat.ToString(clFunctionsGen.string_format_decimale(2)));
                    item.Tag = "NO";
                    item.Description = "resistenza caratteristica a taglio verticale per rottura lato legno\n";

                    if (cb.StaffaAlu.tipo_collegamento == 1)
                    {
                        // For concrete connections the same scratch value is overwritten with the
                        // concrete-side shear before the next row is added.
                        R1_lat = cb.StaffaAlu.Rkv_concrete();
                        item = cat.AddChildItem(PropertyItemType.String, "Rv,k,concrete [kN]", R1_lat.ToString(clFunctionsGen.string_format_decimale(2)));
                        item.Tag = "NO";
                        item.Description = "resistenza caratteristica a taglio verticale per rottura lato c.a./ancoraggi\n";
                    }

                    R1_lat = cb.StaffaAlu.Rk_lat_beam;
                    item = cat.AddChildItem(PropertyItemType.String, "Rk,lat,beam [kN]", R1_lat.ToString(clFunctionsGen.string_format_decimale(2)));
                    item.Tag = "StaffaAlu.Rk_lat_beam";
                    item.Description = "resistenza caratteristica a taglio trasversale per rottura lato legno\n";
                    R1_lat = cb.StaffaAlu.Rk_lat_alu;
                    item = cat.AddChildItem(PropertyItemType.String, "Rk,lat,alu [kN]", R1_lat.ToString(clFunctionsGen.string_format_decimale(2)));
                    item.Tag = "StaffaAlu.Rk_lat_alu";
                    item.Description = "resistenza caratteristica a taglio trasversale per rottura della staffa\n";


                    R1_lat = cb.StaffaAlu.gM_alu;
                    item = cat.AddChildItem(PropertyItemType.String, "gM,alu", R1_lat.ToString(clFunctionsGen.string_format_decimale(2)));
                    item.Tag = "StaffaAlu.gM_alu";
                    item.Description = "coeff. sic.parziale materiale alluminio";


                    // The Fax,k parent row shows the tension resistance for the selected wing
                    // connector index. Its children then list Fax_k[0] and, where a second type
                    // exists, Fax_k[1].
                    R1_lat = cb.StaffaAlu.Fax_k[cb.StaffaAlu.connettore_ala.numero];
                    item = cat.AddChildItem(PropertyItemType.String, "Fax,k", R1_lat.ToString(clFunctionsGen.string_format_decimale(2)));
                    item.Tag = "NO";
                    item.Description = "resistenza a trazione della staffa per il tipo di connettore selezionato";



                    R1_lat = cb.StaffaAlu.Fax_k[0];
                    // Children are labelled with connector names for type 0 and with anchor names
                    // otherwise. The second child needs both a second name and a second Fax_k
                    // entry.
                    if (cb.StaffaAlu.tipo_collegamento == 0)
                    {
                        catItem = item.AddChildItem(PropertyItemType.String, cb.StaffaAlu.tipi_connettori_ala[0], R1_lat.ToString(clFunctionsGen.string_format_decimale(2)));
                        catItem.Tag = "StaffaAlu.Fax_k_0";
                        catItem.Description = "resistenza a trazione della staffa per il tipo di connettore selezionato";
                        if (cb.StaffaAlu.tipi_connettori_ala.Length > 1)
                        {
                            R1_lat = cb.StaffaAlu.Fax_k[1];
                            catItem = item.AddChildItem(PropertyItemType.String, cb.StaffaAlu.tipi_connettori_ala[1], R1_lat.ToString(clFunctionsGen.string_format_decimale(2)));
                            catItem.Tag = "StaffaAlu.Fax_k_1";
                            catItem.Description = "resistenza a trazione della staffa per il tipo di connettore selezionato";
                        }

                    }
                    else
                    {
                        catItem = item.AddChildItem(PropertyItemType.String, cb.StaffaAlu.tipi_ancoranti[0], R1_lat.ToString(clFunctionsGen.string_format_decimale(2)));
                        catItem.Tag = "StaffaAlu.Fax_k_0";
                        catItem.Description = "resistenza a trazione della staffa per il tipo di ancorante selezionato";
                        if (cb.StaffaAlu.tipi_ancoranti.Length > 1)
                        {
                            R1_lat = cb.StaffaAlu.Fax_k[1];
                            catItem = item.AddChildItem(PropertyItemType.String, cb.StaffaAlu.tipi_ancoranti[1], R1_lat.ToString(clFunctionsGen.string_format_decimale(2)));
                            catItem.Tag = "StaffaAlu.Fax_k_1";
                            catItem.Description = "resistenza a trazione della staffa per il tipo di ancorante selezionato";
                        }
                    }
                    R1_lat = cb.StaffaAlu.Faxk_alu;
                    item = cat.AddChildItem(PropertyItemType.String, "Rk,ax,alu [kN]", R1_lat.ToString(clFunctionsGen.string_format_decimale(2)));
                    item.Tag = "StaffaAlu.Faxk_alu";
                    item.Description = "resistenza caratteristica a trazione per rottura della staffa (se disponibile)\n";


                    cat.Expanded = true;



                    // The bracket also builds its XML node into a fresh document through xml_PG,
                    // so errors raised there fall into the same message box.
                    XmlDocument xD = new XmlDocument();
                    XmlNode xfs = cb.StaffaAlu.xml_PG(ref xD);

                }
                catch (Exception ee)
                {
                    MessageBox.Show("Errore in fase di lettura dati della staffa :\n" + ee.Message, "dati staffa", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }



            }


         



            // This third call passes "12" as the fourth argument and an empty second one, after
            // all the block-specific categories.
            compila_PG1_add_parametri(ref cb.Parametri, "", "", "12", null);




            // This second lookup searches only the block's parameters, so a "piastra_acciaio"
            // parameter found only on the joint does not produce this category.
            mm = func_Find_parametro("piastra_acciaio", ref cb.Parametri);
            
            if (mm != null)
            {
                cat = PG1.AddCategory("dati acciaio piastre");
                if (cb.acciaio_piastre.classi[cb.acciaio_piastre.classe].ToLower().StartsWith("esplicit"))
                {
                    item = cat.AddChildItem(PropertyItemType.String, "fyk [N/mm2]", cb.acciaio_piastre.fyk_esplicita.ToString());
                    item.Tag = "acciaio_piastre.fyk_esplicita";
                    item = cat.AddChildItem(PropertyItemType.String, "fuk [N/mm2]", cb.acciaio_piastre.fuk_esplicita.ToString());
                    item.Tag = "acciaio_piastre.fuk_esplicita";
                }
                else
                {
                    cb.acciaio_piastre.calcola_fu_fy();
                    item = cat.AddChildItem(PropertyItemType.String, "fyk [N/mm2]", cb.acciaio_piastre.fy.ToString());
                    item.Tag = "acciaio_piastre.fy";
                    item.ReadOnly = true;
                    item = cat.AddChildItem(PropertyItemType.String, "fuk [N/mm2]", cb.acciaio_piastre.fuk.ToString());
                    item.Tag = "acciaio_piastre.fuk";
                    item.ReadOnly = true;
                }

                cat.Expanded = true;
            }

            if (cb.perno != null)
            {
                cat = PG1.AddCategory("dati perno");
                // An empty pg_show lists every pin row. Otherwise each row needs its
                // pipe-delimited token; for example, "|e||d|" shows only the existence and
                // diameter rows.
                if (cb.perno.pg_show == "" || cb.perno.pg_show.Contains("|e|"))
                {
                    item = cat.AddChildItem(PropertyItemType.Picker, "perno_esiste", cb.perno.esiste);
                    item.Tag = "perno.esiste";
                    item.Description = "se esiste viene effettuata la verifica del perno come unione cerniera per la forza tagliante massima";
                    item.Constraints.Add("NO", 0);
                    item.Constraints.Add("SI", 1);
                    item.Value = cb.perno.esiste;
                }

                if (cb.perno.pg_show == "" || cb.perno.pg_show.Contains("|d|"))
                {
                    item = cat.AddChildItem(PropertyItemType.String, "d [mm]", cb.perno.perno_d.ToString());
                    item.Tag = "perno.perno_d";
                    item.Description = "diametro del perno";
                }

                if (cb.perno.pg_show == "" || cb.perno.pg_show.Contains("|a|"))
                {
                    item = cat.AddChildItem(PropertyItemType.Picker, "acciaio perno", cb.perno.perno_acciaio.classe);
                    item.Tag = "perno.perno_acciaio.classe";
                    // The pin steel picker uses classi_tot, not classi, and calcola_fu_fy runs
                    // before the "esplicit" test, as in the user-angle branch.
                    for (int cc = 0; cc < cb.perno.perno_acciaio.classi_tot.Length; cc++)
                    {
                        item.Constraints.Add(cb.perno.perno_acciaio.classi_tot[cc], cc);
                        if (cb.perno.perno_acciaio.classe == cc) item.Value = cc;
                    }
                    cb.perno.perno_acciaio.calcola_fu_fy();
                    if (cb.perno.perno_acciaio.classi_tot[cb.perno.perno_acciaio.classe].ToLower().StartsWith("esplicit"))
                    {
                        item = cat.AddChildItem(PropertyItemType.String, "fyk [N/mm2]", cb.perno.perno_acciaio.fyk_esplicita.ToString());
                        item.Tag = "perno.perno_acciaio.fyk_esplicita";
                        item = cat.AddChildItem(PropertyItemType.String, "fuk [N/mm2]", cb.perno.perno_acciaio.fuk_esplicita.ToString());
                        item.Tag = "perno.perno_acciaio.fuk_esplicita";
                    }
                    else
                    {
                        item = cat.AddChildItem(PropertyItemType.String, "fyk [N/mm2]", cb.perno.perno_acciaio.fy.ToString());
                        item.Tag = "perno.perno_acciaio.fy";
                        item.ReadOnly = true;
                        item = cat.AddChildItem(PropertyItemType.String, "fuk [N/mm2]", cb.perno.perno_acciaio.fuk.ToString());
                        item.Tag = "perno.perno_acciaio.fuk";
                        item.ReadOnly = true;
                    }
                }

                if (cb.perno.pg_show == "" || cb.perno.pg_show.Contains("|gMp|"))
                {
                    item = cat.AddChildItem(PropertyItemType.String, "gamma,Mp [mm]", cb.perno.gamma_Mp.ToString().ToString());
                    item.Tag = "perno.gamma_Mp";
                    item.Description = "coeff. parziale di sicurezza per la verifica del perno";
                }

                if (cb.perno.pg_show == "" || cb.perno.pg_show.Contains("|g|"))
                {
                    item = cat.AddChildItem(PropertyItemType.String, "gioco [mm]", cb.perno.piastra_d_gioco.ToString().ToString());
                    item.Tag = "perno.piastra_d_gioco";
                    item.Description = "gioco perno - foro piastra";
                }


                if (cb.perno.pg_show == "" || cb.perno.pg_show.Contains("|pdb|"))
                {
                    // The edge distance shown is the larger of piastra_c and piastra_a; for
                    // example, c = 20 and a = 25 show 25. Its tag names piastra_dist_bordo rather
                    // than either source field.
                    R1_lat = Math.Max(cb.perno.piastra_c, cb.perno.piastra_a);
                    item = cat.AddChildItem(PropertyItemType.String, "dist. bordo [mm]", R1_lat.ToString());
                    item.Tag = "perno.piastra_dist_bordo";
                    item.Description = "distanza netta minima del foro dal bordo della piastra";
                }

                if (cb.perno.pg_show == "" || cb.perno.pg_show.Contains("|pa|"))
                {
                    item = cat.AddChildItem(PropertyItemType.String, "aria piastre [mm]", cb.perno.piastre_aria.ToString());
                    item.Tag = "perno.piastre_aria";
                    item.Description = "aria tra le piastre del perno";
                }

                if (cb.perno.pg_show == "" || cb.perno.pg_show.Contains("|pes|"))
                {
                    item = cat.AddChildItem(PropertyItemType.String, "s.piastre ext. [mm]", cb.perno.piastre_ext_s.ToString());
                    item.Tag = "perno.piastre_ext_s";
                    item.Description = "spessore piastre laterali perno\n" + "Valore consigliato >= 0.5 * spessore piastra centrale";
                }

                if (cb.perno.pg_show == "" || cb.perno.pg_show.Contains("|r_ser|"))
                {
                    // The description states that r_ser scales ULS forces to SLS forces, and that
                    // 0 skips the SLS checks.
                    item = cat.AddChildItem(PropertyItemType.String, "rid F,ser", cb.perno.r_ser.ToString());
                    item.Tag = "perno.r_ser";
                    item.Description = "fattore di riduzione per determinare le forze di verifica SLE dalle forze in condizioni SLU (fondamentali).\n" + " Fsd,SLE = ridF,ser * Fsd,SLU" + "\n" + "0 = non effettua le verifiche SLE";
                }




                cat.Expanded = true;
            }

            
            clPiastra ip;
            // Column-base data appears only when a column base is attached and its id is positive.
            if (cb.portapilastro != null && cb.portapilastro.id > 0)
            {
                try
                {
                    cat = PG1.AddCategory("dati portapilastro");

                    item = cat.AddChildItem(PropertyItemType.String, "produttore", cb.portapilastro.produttore);
                    item.Tag = "portapilastro.produttore";
                    // The certification row shows this fixed text.
                    string etaName = "ETA 10/0422";
                    item = cat.AddChildItem(PropertyItemType.String, "ETA", etaName);
                    item.Tag = "portapilastro.ETA";
                    cat.Expanded = true;

                    cat = PG1.AddCategory("ancoraggi");

                    item = cat.AddChildItem(PropertyItemType.Picker, "tipo", cb.portapilastro.ancoraggio_index);
                    item.Tag = "portapilastro.ancoraggio_index";
                    for (int cc = 0; cc < cb.portapilastro.ancoraggi_list.Length; cc++)
                    {
                        item.Constraints.Add(cb.portapilastro.ancoraggi_list[cc], cc);
                    }
                    item.Description = "tipo di ancorante da usare su c.a.\n" + "Il diametro è definito in automatico in base alle caratteristiche del porta-pilastro";
                    item.Value = cb.portapilastro.ancoraggio_index;
                    cat.Expanded = true;


                    cat = PG1.AddCategory("resistenze");

                    // Values are rounded to 3 decimals for display. Each tag names the matching
                    // _espl field, while the computed value is what is shown.
                    item = cat.AddChildItem(PropertyItemType.String, "R1c,k timber [kN]", Math.Round(cb.portapilastro.R1ck_timber, 3).ToString());
                    item.Tag = "portapilastro.R1ck_timber_espl";
                    item.Description = "Resistenza caratteristica a compressione del portapilastro per rottura lato acciaio.\n";
                    item.Description += "Valore di progetto = kmod * R1c,k timber / gM,timber.\n";

                    // A non-negative _espl value means the user imposed it, which the caption
                    // marks with an asterisk. The description gives -1 as the automatic setting.
                    if (cb.portapilastro.R1ck_timber_espl >= 0)
                    {
                        item.Caption = "R1c,k timber* [kN]";
                        item.Description += "(*)Valore imposto esplicitamente dall'utente.\n(-1 = valore calcolato automatic.)";
                    }

                    item = cat.AddChildItem(PropertyItemType.String, "R1t,k steel [kN]", Math.Round(cb.portapilastro.R1tk_steel, 3).ToString());
                    item.Tag = "portapilastro.R1tk_steel_espl";
                    item.Description = "Resistenza caratteristica a trazione del portapilastro per rottura lato acciaio.\n";
                    item.Description += "Valore di progetto = R1t,k steel / gM0,acciaio.\n";


                    if (cb.portapilastro.R1tk_steel_espl >= 0)
                    {
                        item.Caption = "R1t,k steel* [kN]";
                        item.Description += "(*) Valore imposto esplicitamente dall'utente.\n(-1 = valore calcolato automatic.)";
                    }

                    item = cat.AddChildItem(PropertyItemType.String, "R23-45,k steel [kN]", Math.Round(cb.portapilastro.R23k_steel, 3).ToString());
                    item.Tag = "portapilastro.R2345k_steel_espl";
                    item.Description = "Resistenza caratteristica a taglio del portapilastro per rottura lato acciaio (nelle due direzioni 2-3 e 4-5).\n";
                    item.Description += "Valore di progetto = R23(45)k steel / gM0,acciaio.\n";

                    if (cb.portapilastro.R23k_steel_espl >= 0)
                    {
                        item.Caption = "R23-45,k steel* [kN]";
                        item.Description += "(*)Valore imposto esplicitamente dall'utente.\n(-1 = valore calcolato autom.)";
                    }



                    item = cat.AddChildItem(PropertyItemType.String, "M23-45,k timber [kNm]", Math.Round(cb.portapilastro.M23k_timber, 3).ToString());
                    item.Tag = "portapilastro.M2345k_timber_espl";
                    item.Description = "Momento resistente caratteristico del portapilastro per rottura lato legno (nelle due direzioni 2-3 e 4-5).\n";
                    item.Description += "Valore di progetto = kmod * M23-45,k timber / gM,timber.\n";

                    if (cb.portapilastro.M23k_timber_espl >= 0)
                    {
                        item.Caption = "M23-45,k timber* [kNm]";
                        item.Description += "(*)Valore imposto esplicitamente dall'utente.\n(-1 = valore calcolato automatic.)";
                    }

                    item = cat.AddChildItem(PropertyItemType.String, "M23-45,k steel [kNm]", Math.Round(cb.portapilastro.M23k_steel, 3).ToString());
                    item.Tag = "portapilastro.M2345k_steel_espl";
                    item.Description = "Momento resistente caratteristico del portapilastro per rottura lato acciaio (nelle due direzioni 2-3 e 4-5).\n";
                    item.Description += "Valore di progetto = M23-45,k steel / gM0,acciaio.\n";


                    if (cb.portapilastro.R23k_steel_espl >= 0)
                    {
                        item.Caption = "M23-45,k steel* [kNm]";
                        item.Description += "(*)Valore imposto esplicitamente dall'utente.\n(-1 = valore calcolato automatic.)";
                    }


                    // A fresh clPiastra supplies the gM0 factor, shown read-only.
                    ip = new clPiastra();
                    item = cat.AddChildItem(PropertyItemType.String, "gM0", ip.acciaio.gammaM0.ToString());
                    item.Tag = "NO";
                    item.Description = "coeff. parziale di sicurezza per resistenze lato acciaio (steel)\n" + "(calcolato in automatico)";
                    item.ReadOnly = true;
                    cat.Expanded = true;
                }
                catch (Exception ee)
                {
                    MessageBox.Show("Impossibile riportare i dati del portapilastro :\n" + ee.Message, "dati portapilastro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }


            // The drawing category is added last on every pass that gets past the early returns
            // and the recursive rebuild.
            cat = PG1.AddCategory("parametri disegno");
            item = cat.AddChildItem(PropertyItemType.Picker, "disegna fori 3D", cb.piastre_disegna_fori_3D);
            item.Tag = "piastre_disegna_fori_3D";
            item.Constraints.Add("SI", 1);
            item.Constraints.Add("NO", 0);
            item.Value = cb.piastre_disegna_fori_3D;
            item.Description = "Disegna i fori nel modello 3D della piastra.\n" + "Nota: le piastre con un numero elevato di fori potrebbero richiedere molto tempo nella generazione";
            item.Description += " dell'elemento 3D forato, si consiglia in questi casi di disattivare il disegno dei fori nel 3D.\n";

            cat.Expanded = true;



            return;
        }


    }
}
