/*
 * Rebuilds the property grid PG1 for one of several views chosen by the mode string: the import
 * settings for software type and local bar axes, the selected bar with its section and loads, the
 * load conditions, the load combinations, or the support reactions. Each call first empties the
 * grid. Every view except the settings view then loads the imported XML, picking the file from
 * frmMain.Progetto.stampe_import_tipo. Values come from form state (asta, Nodo3D,
 * Reazioni_Vincolari_Nodo3D, Reazioni_Vincolari_Max) and the XML. Editable items carry a Tag
 * naming the field or record they mirror, often as "field|number", while many display items carry
 * "no".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using XtremePropertyGrid;
using System.Xml;


namespace ixraVel
{
    public partial class frmImportCDS : System.Windows.Forms.Form
    {




        //====================================================================================================================
        private void PG1_compila(string mode, string auxstr = "")
        {
            // item1 is reused for each top-level row and item2 for each nested row, so each one
            // holds only the most recently added item.
            XtremePropertyGrid.PropertyGridItem cat1, item1, item2;
            string str1 = "", sTipo, s;
            int i;
            // sSW names the source software in messages and descriptions. It stays "CDS" for
            // import type 0 and takes the selected software's name otherwise. The later test sSW
            // != "CDS" relies on that to decide whether node coordinates are listed.
            string sSW = "CDS";

           
            // Verbs and categories are emptied before any view is built, so each call starts from
            // a blank grid and items from the previous mode never remain.
            XtremePropertyGrid.IPropertyGridVerbs verbsPG1 = (XtremePropertyGrid.IPropertyGridVerbs)PG1.Verbs;
            verbsPG1.Clear();
            XtremePropertyGrid.IPropertyGridItems categoriesPG1 = (XtremePropertyGrid.IPropertyGridItems)PG1.Categories;
            categoriesPG1.Clear();
            PG1.HelpVisible = true;
            verbsPG1 = (XtremePropertyGrid.IPropertyGridVerbs)PG1.Verbs;
            verbsPG1.Clear();
            categoriesPG1 = (XtremePropertyGrid.IPropertyGridItems)PG1.Categories;
            categoriesPG1.Clear();
            PG1.HelpVisible = true;
            // The grid Tag first records the raw mode. Several branches below overwrite it with
            // their own label, for example "ricerca elemento" for the element view.
            PG1.Tag = mode;


            // The settings view needs no imported file, so it is built and returned before the XML
            // is read. The mode is compared in lower case, so "Sist_Rif_Aste" also matches.
            if (mode.ToLower() == "sist_rif_aste")
            {
                this.PG1.Tag = "sist_rif_aste";
                cat1 = PG1.AddCategory("impostazioni import dati");
                cat1.Description = "parametri di impostazione della procedura di import dei dati da relazione di calcolo";
                cat1.Expanded = true;


                // Software selector: the value -1 means no software chosen, and each other value
                // is the index into stampe_import_tipi. A stored stampe_import_tipo of 3 therefore
                // shows the fourth name in that array.
                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "software", frmMain.Progetto.stampe_import_tipo);
                item1.Tag = "stampe_import_tipo";
                item1.Description = "software di calcolo da cui sono ricavate le stampe";
                item1.Constraints.Add("non selezionato", -1);
                for (i = 0; i < frmMain.Progetto.stampe_import_tipi.Length; i++)
                {
                    item1.Constraints.Add(frmMain.Progetto.stampe_import_tipi[i], i);
                }
                // The stored value is assigned again once all constraints exist, so the enum shows
                // the label that matches the index.
                item1.Value = frmMain.Progetto.stampe_import_tipo;

                // Axis-convention selector with two special values ahead of the list: -2 for not
                // selected and -1 for the software's default convention. Values 0 and up index
                // stampe_import_riferimenti_assi_tipi.
                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "sit.rif.loc.asta", frmMain.Progetto.stampe_import_riferimenti_assi);
                item1.Tag = "stampe_import_riferimenti_assi";
                item1.Description = "il sistema di riferimento locale delle aste è definito da 3 lettere con il seguente significato:\n";
                item1.Description += "- prima : denominazione dell'asse locale della sezione parallelo alla base\n";
                item1.Description += "- seconda : denominazione dell'asse locale della sezione parallelo all'altezza della sezione\n";
                item1.Description += "- terza : denominazione dell'asse locale dell'asta\n";
                item1.Constraints.Add("non selezionato", -2);
                item1.Constraints.Add("default", -1);
                for (i = 0; i < frmMain.Progetto.stampe_import_riferimenti_assi_tipi.Length; i++)
                {
                    item1.Constraints.Add(frmMain.Progetto.stampe_import_riferimenti_assi_tipi[i], i);
                }
                item1.Value = frmMain.Progetto.stampe_import_riferimenti_assi;

                // For import type 1 only the two selectors are shown. The explanatory text and the
                // picture in RTB1 are not written.
                if (frmMain.Progetto.stampe_import_tipo == 1)
                    return;

                RTB1.Text = "\n IMPOSTAZIONE SISTEMA DI RIFERIMENTO LOCALE ASTE\n\n";
                RTB1.Text += "Il software Legno adotta per le verifiche il sistema di riferimento locale XYZ.\n\n";
                RTB1.Text += "L'import dei dati da tabulati di stampa di un progetto esterno deve essere fatto in base al sistema locale dell'asta proprio del software di origine.\n";
                RTB1.Text += "I valori di default adottati per i vari software sono :\n";

                // Lists each software with its default axis triple.
                // stampe_import_riferimenti_assi_default[i] is an index into the triple names: if
                // it holds 0 for software i, the line reads that software's name, "  :  ", and the
                // first triple name.
                for (i = 0; i < frmMain.Progetto.stampe_import_tipi.Length; i++)
                {
                    try
                    {
                        // An index that is out of range, or a missing entry, throws inside the
                        // try. The empty catch then drops only that software's line and the loop
                        // goes on with the next one.
                        s = frmMain.Progetto.stampe_import_tipi[i] + "  :  " + frmMain.Progetto.stampe_import_riferimenti_assi_tipi[frmMain.Progetto.stampe_import_riferimenti_assi_default[i]] + "\n";
                        RTB1.Text += s;
                    }
                    catch { }
                }

                // The letter-order legend repeats the text of the axis item's description, so the
                // two must be edited together.
                RTB1.Text += "\n\nIl sistema di riferimento locale delle aste è definito da 3 lettere con il seguente significato:\n";
                RTB1.Text += "- prima : denominazione dell'asse locale della sezione parallelo alla base\n";
                RTB1.Text += "- seconda : denominazione dell'asse locale della sezione parallelo all'altezza della sezione\n";
                RTB1.Text += "- terza : denominazione dell'asse locale dell'asta\n";

                //including image
                string file_img = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "img");
                file_img = System.IO.Path.Combine(file_img, "sistemi_riferimento_locali_aste.jpg");
                // A missing picture is not an error: the text is left without it.
                if (System.IO.File.Exists(file_img) && frmMain.Progetto.stampe_import_tipo != 1)
                {
                    // The image reaches the rich text box by way of the system clipboard. Whatever
                    // the user had copied is replaced, and Paste inserts the image at the current
                    // caret position.
                    Clipboard.SetImage(System.Drawing.Image.FromFile(file_img));
                    RTB1.Paste();
                }


                return;
            }

            // From here on every mode needs the imported data. Import type 0 reads fileXml, and
            // any positive type reads fileXmlSwGen_temp and names that software in the messages.
            XmlDocument doc1 = new XmlDocument();
            str1 = fileXml;
            if (frmMain.Progetto.stampe_import_tipo > 0)
            {
                str1 = fileXmlSwGen_temp;
                sSW = frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo];
            }
            // With no data file the user is told which software's data is missing, and the grid is
            // left empty because it was already cleared.
            if (!File.Exists(str1))
            {
                s = "Attenzione! non è stato caricato il file dei dati " + sSW;
                MessageBox.Show(s);
                return;
            }
            // XmlDocument.Load throws on malformed XML, and nothing in this method catches that.
            doc1.Load(str1);
            // A document with no child nodes means the import produced nothing. The message asks
            // the user to run the import again.
            if (doc1.ChildNodes.Count < 1)
            {
                s = "Attenzione! Non sono stati letti i dati CDS. \n Riesegui la procedura di import dati da " + sSW;
                MessageBox.Show(s);
                return;
            }
            // The last child of the document is taken as the root, so a leading XML declaration or
            // comment is skipped.
            XmlNode nodeXmlRoot = doc1.ChildNodes[doc1.ChildNodes.Count - 1];
            if (nodeXmlRoot == null) return;
            XmlNode loadCDS = doc1.ChildNodes[doc1.ChildNodes.Count - 1];
            // Data may sit either under an INPUT element or directly under the root. When INPUT
            // exists it becomes the base for every relative XPath below (ASTE/asta, the condition
            // and combination nodes).
            if (loadCDS.SelectSingleNode("INPUT") != null)
            {
                loadCDS = nodeXmlRoot.SelectSingleNode("INPUT");
            }
            if (loadCDS == null) return;

            //---------------------------------------------------
            if (this.Tag != null && this.Tag.ToString().StartsWith("import_xlam"))
            {
                return;
            }
            //---------------------------------------------------
            //dati elemento
            if (mode.ToLower() == "datielemento" || mode == "")
            {
                this.PG1.Tag = "ricerca elemento";
                cat1 = PG1.AddCategory("dati asta legno");
                cat1.Description = "dati carichi trave legno";
                cat1.Expanded = true;
                // The identifying fields depend on the software: type 8 asks for bar type, number
                // and floor, type 11 works from nodes and beam or column numbering, and every
                // other type asks for the spatial bar number.
                switch (frmMain.Progetto.stampe_import_tipo)
                {
                    case 8:
                        // The type enum starts at -1 and is set only for the exact strings "trave"
                        // (0) and "pilastro" (1). Any other stored text leaves it at -1.
                        item1 = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "tipo asta", -1);
                        item1.Constraints.Add("trave", 0);
                        item1.Constraints.Add("pilastro", 1);
                        item1.Tag = "CDS_asta3D_tipo";
                        if (asta.CDS_asta3D_tipo == "trave")
                            item1.Value = 0;
                        if (asta.CDS_asta3D_tipo == "pilastro")
                            item1.Value = 1;

                        item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "numero", asta.CDS_asta2D_num);
                        item1.Tag = "CDS_asta2D_num";
                        item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "piano", asta.CDS_asta3D_piano);
                        item1.Tag = "CDS_asta3D_piano";
                        break;
                    case 11:
                        // Null node names are turned into empty strings so the empty-string tests
                        // below can tell known nodes from unknown ones.
                        if (asta.CDS_Nodi[0] == null)
                            asta.CDS_Nodi[0] = "";
                        if (asta.CDS_Nodi[1] == null)
                            asta.CDS_Nodi[1] = "";
                        // With both end nodes known, the bar is treated as fully identified and
                        // its descriptive fields are listed.
                        if (asta.CDS_Nodi[0] != "" && asta.CDS_Nodi[1] != "")
                        {
                            //caso di asta univocamente determinata
                            item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "tipo", asta.CDS_asta3D_tipo);
                            // The "tipo" row gets an empty Tag, unlike the other rows here, which
                            // carry the name of the field they show.
                            item1.Tag = "";
                            if (asta.CDS_asta3D_tipo == "pilastro")
                            {
                                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "numero", asta.CDS_asta2D_num);
                                item1.Tag = "CDS_asta2D_num";
                                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "piano", asta.CDS_asta3D_piano);
                                item1.Tag = "CDS_asta3D_piano";
                                // For a column with no number, only the category header, type,
                                // number and floor rows are left in the grid.
                                if (asta.CDS_asta2D_num == "")
                                {
                                    cat1.Expanded = true;
                                    return;
                                }
                            }

                            if (asta.CDS_asta3D_tipo == "trave")
                            {
                                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "travata", asta.CDS_asta2D_num);
                                item1.Tag = "CDS_asta2D_num";
                                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "trave", asta.CDS_asta3D_tratto);
                                item1.Tag = "CDS_asta3D_tratto";
                                // An incomplete beam (no span or no beam-line number) only expands
                                // the category. Unlike the column case, building goes on.
                                if (asta.CDS_asta3D_tratto == "" || asta.CDS_asta2D_num == "")
                                {
                                    cat1.Expanded = true;
                                }
                            }
                            item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "Nodo in.", asta.CDS_Nodi[0]);
                            item1.Tag = "CDS_Nodi_0";
                            item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "Nodo fin.", asta.CDS_Nodi[1]);
                            item1.Tag = "CDS_Nodi_1";
                            // A bar type other than the two known ones stops the view after the
                            // node rows, so no segment, end, section or load data is shown.
                            if (asta.CDS_asta3D_tipo != "pilastro" && asta.CDS_asta3D_tipo != "trave")
                            {
                                cat1.Expanded = true;
                                return;
                            }
                        }
                        else
                        {
                            //caso in cui cerco in base a nodi in e fin
                            cat1 = PG1.AddCategory("dati ricerca asta legno");
                            cat1.Description = "dati carichi trave legno";
                            item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "Nodo in.", asta.CDS_Nodi[0]);
                            item1.Tag = "CDS_Nodi_0";
                            item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "Nodo fin.", asta.CDS_Nodi[1]);
                            item1.Tag = "CDS_Nodi_1";
                            cat1.Expanded = true;
                            return;
                        }
                        cat1.Expanded = true;
                        break;
                    default:
                        // The caption names the field the user types, and type 2 adds a hint that
                        // an ID may be used instead. For example type 2 shows "asta spaz. num(o
                        // num.ID)".
                        string sAux = "asta spaz. num";
                        if (frmMain.Progetto.stampe_import_tipo == 2) sAux += "(o num.ID)";
                        if (frmMain.Progetto.stampe_import_tipo != 11)
                        {
                            item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, sAux, "");
                            item1.Tag = "CDS_asta3D_num";
                            // Without a current bar only this empty input row is shown, and the
                            // method returns before anything reads asta.
                            if (asta == null)
                            {
                                item1.Value = "";
                                return;
                            }
                            else
                                item1.Value = asta.CDS_asta3D_num;
                        }
                        break;
                }
                // For type 11, an empty spatial bar number ends the view after the identification
                // rows.
                if (asta.CDS_asta3D_num == "" && frmMain.Progetto.stampe_import_tipo == 11)
                {
                    cat1.Expanded = true;
                    return;
                }
                
                // When the number matches more than one ASTE/asta node, those nodes are different
                // segments or groups of the same bar. The user then picks one from an enum whose
                // value is the match order, starting at 0.
                if (asta.CDS_asta3D_num != "")
                {
                                        
                    // iGruppo tracks the grouping seen so far. It is 0 while no grouped entry has
                    // appeared, 1 once one has, and 2 if an entry without a group follows a
                    // grouped one. Order matters: ungrouped entries before the first grouped one
                    // keep it at 0 and then 1.
                    int iGruppo = 0;
                    if (loadCDS.SelectNodes("ASTE/asta[@numero='" + asta.CDS_asta3D_num + "']").Count > 1)
                    {
                        i = 0;
                        String str11 = "", str12 = "";
                        item1 = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "tratto", "");
                        String sAuxGR = "";
                        foreach (XmlNode nodeXml in loadCDS.SelectNodes("ASTE/asta[@numero='" + asta.CDS_asta3D_num + "']"))
                        {
                            // The label starts with the 1-based position and the end nodes. For
                            // example the first match with Nodo_in 5 and Nodo_fin 6 reads "1: nodi
                            // 5/6", and with gruppo "A" it reads "gruppo A: nodi 5/6".
                            s = (i + 1).ToString();
                            str11 = "";
                            str12 = "";
                            sAuxGR = "";
                            if (nodeXml.Attributes.GetNamedItem("Nodo_in") != null)
                                str11 = nodeXml.Attributes.GetNamedItem("Nodo_in").Value;
                            if (nodeXml.Attributes.GetNamedItem("Nodo_fin") != null)
                                str12 = nodeXml.Attributes.GetNamedItem("Nodo_fin").Value;
                            if (nodeXml.Attributes.GetNamedItem("gruppo") != null)
                                sAuxGR = nodeXml.Attributes.GetNamedItem("gruppo").Value;
                            s += ": nodi " + str11 + "/" + str12;
                            if (sAuxGR != "")
                                s = "gruppo " + sAuxGR + ": nodi " + str11 + "/" + str12;
                            if (sAuxGR != "" && iGruppo == 0) iGruppo = 1;
                            if (iGruppo == 1 && sAuxGR == "") iGruppo = 2;

                            if (sAuxGR != "")
                                clFunctionsGen.func_converti_string_to_int(sAuxGR);

                            item1.Constraints.Add(s, i);
                            // The segment whose end nodes equal the bar's stored nodes becomes the
                            // selected value. If none match, the enum keeps its initial empty
                            // value.
                            if (asta.CDS_Nodi[0] == str11 && asta.CDS_Nodi[1] == str12)
                                item1.Value = i;
                            i = i + 1;
                        }
                        item1.Description = "tratto relativo all'asta";
                        item1.Tag = "tratto";
                        // The caption and description change with what was found: "gruppo" when
                        // grouped entries appear with no ungrouped one after them, and
                        // "gruppo/tratto" when an ungrouped entry follows a grouped one. The Tag
                        // stays "tratto" in every case.
                        if (iGruppo == 1)
                        {
                            item1.Description = "gruppo a cui appartiene l'asta";
                            item1.Caption = "gruppo";
                            item1.Tag = "tratto";
                        }
                        if (iGruppo == 2)
                        {
                            item1.Description = "gruppo o tratto a cui appartiene l'asta";
                            item1.Caption = "gruppo/tratto";
                            item1.Tag = "tratto";
                        }

                    }
                }
                else
                {
                    // With no spatial bar number and import type 6, an editable group field is
                    // offered instead. The description says that an empty group means the first
                    // bar with that number is used.
                    if (frmMain.Progetto.stampe_import_tipo == 6)
                    {
                        s = "";
                        item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "gruppo", asta.gruppo);
                        item1.Tag = "gruppo";
                        item1.Description = "Se non indicato verrà ricercata la prima asta con in numero indicato";
                        item1.ReadOnly = false;

                    }
                }


                //estremo asta - 0 finale 1 iniziale
                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemEnum, "estremo", "");
                item1.Constraints.Add("iniziale", 1);
                item1.Constraints.Add("finale", 0);
                item1.Value = asta.CDS_nodoIn;
                item1.Tag = "estremo";
                item1.Description = "estremo iniziale o finale della trave a cui fa riferimento l'unione, come da input e tabulato " + sSW;

                s = "";
                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "nodo in.", asta.CDS_Nodi[0]);
                item1.Tag = "nodo_in";
                item1.Description = "nodo iniziale dell'asta nell'input " + sSW;
                // Coordinates are listed only for sources other than CDS, that is, for any
                // positive import type.
                if (sSW != "CDS")
                {
                    // If the coordinate array is missing or has fewer than three entries, the
                    // empty catch keeps the rows already added and skips the rest. For example a
                    // two-entry array gives X and Y but no Z.
                    try
                    {
                        item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "X [m]", asta.CDS_coord_nodo_in[0].ToString());
                        item2.Description = "coordinata x del nodo 3D";
                        item2.Tag = "no";
                        item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Y [m]", asta.CDS_coord_nodo_in[1].ToString());
                        item2.Description = "coordinata Y del nodo 3D";
                        item2.Tag = "no";
                        item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Z [m]", asta.CDS_coord_nodo_in[2].ToString());
                        item2.Description = "coordinata Z del nodo 3D";
                        item2.Tag = "no";
                    }
                    catch { }
                }
                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "nodo fin.", asta.CDS_Nodi[1]);
                item1.Tag = "nodo_fin";
                item1.Description = "nodo finale dell'asta nell'input " + sSW;
                // Same rule as for the start node: the end-node coordinates are listed for other
                // software only, and a short or missing array is cut off silently.
                if (sSW != "CDS")
                {
                    try
                    {
                        item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "X [m]", asta.CDS_coord_nodo_fin[0].ToString());
                        item2.Description = "coordinata x del nodo 3D";
                        item2.Tag = "no";
                        item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Y [m]", asta.CDS_coord_nodo_fin[1].ToString());
                        item2.Description = "coordinata Y del nodo 3D";
                        item2.Tag = "no";
                        item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Z [m]", asta.CDS_coord_nodo_fin[2].ToString());
                        item2.Description = "coordinata Z del nodo 3D";
                        item2.Tag = "no";
                    }
                    catch { }

                }
                // Node heights and alignment lines exist only in CDS data, so they are listed for
                // import type 0 alone.
                if (frmMain.Progetto.stampe_import_tipo == 0)
                {
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "alt. in. [m]", asta.CDS_Alt[0]);
                    item1.Tag = "alt_in";
                    item1.Description = "altezza nodo iniziale dell'asta nell'input CDS.\n dato non necessario";

                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "alt. fin. [m]", asta.CDS_Alt[1]);
                    item1.Tag = "alt_fin";
                    item1.Description = "altezza nodo finale dell'asta nell'input CDS.\n dato non necessario";

                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "filo in.", asta.CDS_Fili[0]);
                    item1.Tag = "no";
                    item1.Description = "filo iniziale dell'asta nell'input CDS.\n dato non necessario";

                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "filo fin.", asta.CDS_Fili[1]);
                    item1.Tag = "no";
                    item1.Description = "filo0 finale dell'asta nell'input CDS.\n dato non necessario";
                }
                cat1.Expanded = true;

                //---------------------------------------------------
                //sezione asta
                cat1 = PG1.AddCategory("dati sezione e materiale");
                cat1.Description = "dati trave legno";
                //numero sezione
                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "sez n.", asta.CDS_sezione_num);
                item1.Tag = "no";
                item1.Description = "numero sezione nel progetto " + sSW;
                //sigla sezione
                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "sezione", asta.CDS_sezione_sigla);
                item1.Tag = "no";
                item1.Description = "sezione nel progetto " + sSW;

                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "b [mm]", asta.b.ToString());
                item1.Tag = "no";
                item1.Description = "base sezione nel progetto " + sSW;

                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "h [mm]", asta.h.ToString());
                item1.Tag = "no";
                item1.Description = "h sezione nel progetto " + sSW;

                //sigla legno
                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "classe legno", asta.legno.classe);
                item1.Tag = "no";
                item1.Description = "classe legno nel progetto " + sSW;

                //numero materiale
                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "mat. num.", asta.CDS_mat_num);
                item1.Tag = "no";
                item1.Description = "numero materiale legno nel progetto " + sSW;

                cat1.Expanded = true;
            }
            //---------------------------------------------------
            //carichi
            if (mode.ToLower() == "datielemento" || mode == "")
            {
                cat1 = PG1.AddCategory("carichi (tot." + asta.carichi.Count.ToString() + ")");
                cat1.Description = "carichi trave per combin.";
                cat1.Expanded = true;
                String str13 = "", str14 = "";
                foreach (clCarico carico in asta.carichi)
                {
                    str13 = carico.numero.ToString();
                    str14 = "carico n. " + carico.numero.ToString();
                    // A load with a description is shown as a combination. Number 4 with
                    // description "SLU1" gets the caption "comb. carico 4" and the value "4
                    // (SLU1)". Without a description it reads "carico n. 4" with value "4".
                    if (carico.descrizione != "")
                    {
                        str13 = str13 + " (" + carico.descrizione + ")";
                        str14 = "comb. carico " + carico.numero.ToString();
                    }
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, str14, str13);
                    item1.Tag = "no";
                    item1.Description = "num. combinazione di carico";

                    // Display names and stored components differ: N shows Fz, Vx shows Fx, Vy
                    // shows Fy, and Mt shows Mz.
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "N  [kN]", carico.Fz.ToString());
                    // Code that matches these Tags must use the exact strings given, including
                    // inner spaces and unit suffixes such as "Fz [kN]" and "Fx  [kN]".
                    item2.Tag = "Fz [kN]";
                    item2.Description = "N : sforzo normale asta :\n positivo se di trazione ";
                    //
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Vx  [kN]", carico.Fx.ToString());
                    item2.Tag = "Fx  [kN]";
                    item2.Description = "Tx : taglio direzione X locale sezione dell'asta []";
                    //
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Vy  [kN]", carico.Fy.ToString());
                    item2.Tag = "Fy";
                    item2.Description = "Ty : taglio direzione X locale sezione dell'asta []";

                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Mx  [kNm]", carico.Mx.ToString());
                    item2.Tag = "Mx";
                    item2.Description = "Mx : momento con asse vettore direzione X locale sezione dell'asta []";
                    //
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "My [kNm]", carico.My.ToString());
                    item2.Tag = "My";
                    item2.Description = "My : momento con asse vettore direzione Y locale sezione dell'asta []";
                    //
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Mt [kNm]", carico.Mz.ToString());
                    item2.Tag = "Mz";
                    item2.Description = "Mz : momento torcente sull'asta ";

                    //---------------------------------------------------tipo
                    //tipo
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemEnum, "tipo comb.", carico.combinazione_tipo);
                    item2.Tag = "combinazione_tipo";
                    item2.Description = "tipo di combinazione ";
                    for (i = 0; i < carico.combinazione_tipi.Length; i++)
                    {
                        item2.Constraints.Add(carico.combinazione_tipi[i], i);
                    }
                    item2.Value = carico.combinazione_tipo;

                    //durata minima del carico
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemEnum, "durata", carico.durata);
                    item2.Tag = "durata";
                    item2.Description = "durata del carico minimo";
                    for (i = 0; i < carico.Arr_durate_carico.Length; i++)
                    {
                        item2.Constraints.Add(carico.Arr_durate_carico[i], i);
                    }
                    item2.Value = carico.durata;

                    // Each load row is collapsed so that a long list stays readable, and the user
                    // expands one load at a time.
                    item1.Expanded = false;
                }

            }
            //---------------------------------------------------
            //condizioni
            if (mode.ToLower() == "condizioni")
            {
                // The conditions view reads the element named by xCondizioni_name. If it is
                // absent, a message is shown and the grid stays empty, and imposta_form is not
                // called.
                XmlNode nodeXmlCD = loadCDS.SelectSingleNode(xCondizioni_name);
                if (nodeXmlCD == null)
                {
                    MessageBox.Show("Condizioni di carico non presenti tra i dati importati.\n" +
                                    "Verificare i tabulati di calcolo del progetto originario.", "condizioni di carico",
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                imposta_form("condizioni");
                cat1 = PG1.AddCategory("condizioni di carico");
                cat1.Description = "";
                cat1.Expanded = true;
                clCarico carico;
                // Each condition element is parsed into a new clCarico used only to fill the grid.
                // Attributes that are absent leave the clCarico defaults in place.
                foreach (XmlNode nodeXml in nodeXmlCD.SelectNodes("condizione"))
                {
                    carico = new clCarico();
                    if (nodeXml.Attributes.GetNamedItem("numero") != null)
                        carico.numero = clFunctionsGen.func_converti_string_to_int(nodeXml.Attributes.GetNamedItem("numero").Value);
                    if (nodeXml.Attributes.GetNamedItem("descrizione") != null)
                        carico.descrizione = nodeXml.Attributes.GetNamedItem("descrizione").Value;
                    if (nodeXml.Attributes.GetNamedItem("durata") != null)
                    {
                        s = nodeXml.Attributes.GetNamedItem("durata").Value;
                        // The duration text goes through carico_durata_get_from_str first. A
                        // result of 0 for a text other than "0" is treated as not recognised and
                        // triggers the fallback search below.
                        carico.durata = clFunctionsGen.carico_durata_get_from_str(nodeXml.Attributes.GetNamedItem("durata").Value);
                        if (carico.durata == 0 && s != "0")
                        {
                            for (i = 0; i < carico.Arr_durate_carico.Length; i++)
                            {
                                // The fallback removes the lower-case word "durata" from both
                                // sides, before lowering and trimming, and compares the rest. For
                                // example the attribute "durata media" matches an array entry
                                // "media" or "durata media", and the duration becomes that entry's
                                // index. With no match it stays 0.
                                if (s.Replace("durata", "").Trim().ToLower() == carico.Arr_durate_carico[i].Replace("durata", "").Trim().ToLower())
                                {
                                    carico.durata = i;
                                    break;
                                }
                            }
                        }
                    }
                    if (nodeXml.Attributes.GetNamedItem("combinazione_tipo") != null)
                        carico.combinazione_tipo = clFunctionsGen.func_converti_string_to_int(nodeXml.Attributes.GetNamedItem("combinazione_tipo").Value);
                    // Combination type 2 always forces duration index 4, whatever the duration
                    // attribute said.
                    if (carico.combinazione_tipo == 2 && carico.durata != 4)
                        carico.durata = 4;
                    //accetto la variante manuale
                    if (nodeXml.Attributes.GetNamedItem("sisma") != null)
                    {
                        i = clFunctionsGen.func_converti_string_to_int(nodeXml.Attributes.GetNamedItem("sisma").Value);
                        if (i == 1)
                        {
                            carico.combinazione_tipo = 2;
                            carico.durata = 4;
                        }
                    }

                    
                    // The caption joins number and description, for example "3. vento". The Tags
                    // "descrizione|3" and "durata|3" carry the condition number after the bar so
                    // that an edited row can be traced back to its condition.
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, carico.numero.ToString() + ". " + carico.descrizione, "");
                    item1.Tag = "descrizione|" + carico.numero.ToString();
                    item1.Description = "descrizione del carico";
                    //durata
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemEnum, "durata", carico.durata);
                    item2.Tag = "durata|" + carico.numero.ToString();
                    item2.Description = "durata del carico";
                    for (i = 0; i < carico.Arr_durate_carico.Length; i++)
                    {
                        item2.Constraints.Add(carico.Arr_durate_carico[i], i);
                    }
                    item2.Value = carico.durata;
                    item1.Expanded = true;
                }
                cat1.Expanded = true;
            }
            ////---------------------------------------------------
            ////combinazioni
            if (mode.ToLower() == "combinazioni")
            {
                // The combinations view reads the element named by xCombinazioni_name. A missing
                // element gives one of two messages, depending on whether the source is CDS (type
                // 0) or another software.
                XmlNode nodeXmlCC = loadCDS.SelectSingleNode(xCombinazioni_name);
                if (frmMain.Progetto.stampe_import_tipo == 0)
                    nodeXmlCC = loadCDS.SelectSingleNode(xCombinazioni_name);
                if (nodeXmlCC == null && frmMain.Progetto.stampe_import_tipo == 0)
                {
                    MessageBox.Show("Combinazioni di calcolo non presenti tra i dati importati.\n" +
                                    "Salvare i dati e riprovare", "condizioni di carico",
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (nodeXmlCC == null)
                {
                    MessageBox.Show("Combinazioni di carico non presenti tra i dati importati.\n" +
                                    "Verificare i tabulati di calcolo del progetto originario.", "condizioni di carico",
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                cat1 = PG1.AddCategory("combinazioni di carico");
                cat1.Description = "";
                cat1.Expanded = true;

                // The grid Tag is set only after the node is found, so an early return leaves the
                // Tag as the raw mode set at the top.
                PG1.Tag = "combinazioni";

                // This clCarico is never filled. It supplies only the duration and type label
                // arrays for the enums built below.
                clCarico carico = new clCarico();
                clCombinazioneCarico combinazione;
                foreach (XmlNode nodeXml in nodeXmlCC.SelectNodes("combinazione"))
                {
                    combinazione = new clCombinazioneCarico();
                    // "numero" is read after "index", so when both are present "numero" wins. In
                    // the same way "descrizione" overrides "sigla".
                    if (nodeXml.Attributes.GetNamedItem("index") != null)
                        combinazione.numero = clFunctionsGen.func_converti_string_to_int(nodeXml.Attributes.GetNamedItem("index").Value);
                    if (nodeXml.Attributes.GetNamedItem("numero") != null)
                        combinazione.numero = clFunctionsGen.func_converti_string_to_int(nodeXml.Attributes.GetNamedItem("numero").Value);
                    if (nodeXml.Attributes.GetNamedItem("sigla") != null)
                        combinazione.descrizione = nodeXml.Attributes.GetNamedItem("sigla").Value;
                    if (nodeXml.Attributes.GetNamedItem("descrizione") != null)
                        combinazione.descrizione = nodeXml.Attributes.GetNamedItem("descrizione").Value;
                    if (nodeXml.Attributes.GetNamedItem("durata") != null)
                    {
                        // The duration text is lowered and trimmed before conversion. Unlike
                        // conditions, there is no fallback match, so unrecognised text keeps
                        // whatever carico_durata_get_from_str returns.
                        s = nodeXml.Attributes.GetNamedItem("durata").Value.ToLower().Trim();
                        combinazione.idurata_car_min = clFunctionsGen.carico_durata_get_from_str(s);
                    }
                    if (nodeXml.Attributes.GetNamedItem("combinazione_tipo") != null)
                        combinazione.tipo = clFunctionsGen.func_converti_string_to_int(nodeXml.Attributes.GetNamedItem("combinazione_tipo").Value);
                    if (nodeXml.Attributes.GetNamedItem("attiva") != null)
                        combinazione.attiva = clFunctionsGen.func_converti_string_to_int(nodeXml.Attributes.GetNamedItem("attiva").Value);

                    // sisma replaces the type outright with twice its integer value: "1" gives
                    // type 2 and "0" gives type 0, even when combinazione_tipo was set.
                    if (nodeXml.Attributes.GetNamedItem("sisma") != null)
                        combinazione.tipo = 2 * clFunctionsGen.func_converti_string_to_int(nodeXml.Attributes.GetNamedItem("sisma").Value);

                    // Every row Tag ends with "|" plus the combination number. Two combinations
                    // with the same number therefore get identical Tags and can't be told apart by
                    // Tag alone.
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "combinazione num", combinazione.numero.ToString());
                    item1.Tag = "numero|" + combinazione.numero.ToString();
                    item1.Description = "numero della combinazione di carico carico";

                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "descrizione", combinazione.descrizione);
                    item2.Tag = "descrizione|" + combinazione.numero.ToString();
                    item2.Description = "descrizione della combinazione di carico carico";

                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemEnum, "durata", combinazione.idurata_car_min);
                    item2.Tag = "durata|" + combinazione.numero.ToString();
                    item2.Description = "durata del carico";
                    for (i = 0; i < carico.Arr_durate_carico.Length; i++)
                    {
                        item2.Constraints.Add(carico.Arr_durate_carico[i], i);
                    }
                    item2.Value = combinazione.idurata_car_min;
                    //tipo
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemEnum, "tipo combin.", combinazione.tipo);
                    item2.Tag = "combinazione_tipo|" + combinazione.numero.ToString();
                    item2.Description = "tipo di combinazione";
                    for (i = 0; i < carico.combinazione_tipi.Length; i++)
                    {
                        item2.Constraints.Add(carico.combinazione_tipi[i], i);
                    }
                    item2.Value = combinazione.tipo;

                    //attiva
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemEnum, "attiva verif.", combinazione.attiva);
                    item2.Tag = "attiva|" + combinazione.numero.ToString();
                    item2.Description = "attiva la verifica per questa combinazione di calcolo";
                    item2.Constraints.Add("NO", 0);
                    item2.Constraints.Add("SI", 1);
                    item2.Value = combinazione.attiva;

                    item1.Expanded = true;
                }
                cat1.Expanded = true;
            }
            ////---------------------------------------------------
            //reazioni vincolari
            if (mode.ToLower() == "reazione_vincolare")
            {
                // The reactions view shows an editable node number. Per-node tables are added only
                // when Nodo3D is positive, and the all-nodes summary is added in every case.
                this.PG1.Tag = "reazione_vincolare";
                cat1 = PG1.AddCategory("reazione vincolare");
                cat1.Description = "nodo 3D num.";

                item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "nodo 3D num.", Nodo3D);
                item1.Description = "nodo spaziale 3D di cui leggere le reazioni vincolari";
                item1.Tag = "Nodo3D";
                item1.Value = Nodo3D;
                cat1.Expanded = true;

                // Row 0 of Reazioni_Vincolari_Max holds the force unit in column 0. Moment
                // captions append "m" to it, so "kN" becomes "kNm".
                string sLong = Reazioni_Vincolari_Max[0, 0];
                // bExp keeps every summary row collapsed below.
                bool bExp = false;
                if (Nodo3D > 0.0)
                {
                    //ricerca per nodo
                    //ricerca dei valori massimi non singoli dali dati di lettura
                    clCarico carico1 = new clCarico();
                    // Rows 1 to 6 hold Fx, Fy, Fz, Mx, My and Mz in that order. Column 0 is the
                    // value, column 1 the combination number, column 2 the caption and column 3
                    // the number again.
                    string[,] arrString1 = new string[8, 4];
                    string sSpace = "     ";
                    // Each component keeps its signed value with the largest magnitude over all
                    // loads of the node. Because the test is >=, a tie goes to the later load: for
                    // Fx values 3, -5 and 5 the row ends with 5 and the third load's number.
                    foreach (clCarico carico in Reazioni_Vincolari_Nodo3D)
                    {
                        i = 1;
                        //'--- calcolo delle caratteristiche massime
                        if (Math.Abs(carico.Fx) >= Math.Abs(carico1.Fx))
                        {
                            carico1.Fx = carico.Fx;
                            arrString1[i, 0] = carico1.Fx.ToString();
                            arrString1[i, 1] = carico.numero.ToString();
                            arrString1[i, 2] = "Fx   [" + carico.UM + "]";
                            arrString1[i, 3] = carico.numero.ToString();
                        }
                        i++;
                        if (Math.Abs(carico.Fy) >= Math.Abs(carico1.Fy))
                        {
                            carico1.Fy = carico.Fy;
                            arrString1[i, 0] = carico1.Fy.ToString();
                            arrString1[i, 1] = carico.numero.ToString();
                            arrString1[i, 2] = "Fy   [" + carico.UM + "]";
                            arrString1[i, 3] = carico.numero.ToString();
                        }
                        i++;
                        if (Math.Abs(carico.Fz) >= Math.Abs(carico1.Fz))
                        {
                            carico1.Fz = carico.Fz;
                            arrString1[i, 0] = carico1.Fz.ToString();
                            arrString1[i, 1] = carico.numero.ToString();
                            arrString1[i, 2] = "Fz   [" + carico.UM + "]";
                            arrString1[i, 3] = carico.numero.ToString();
                        }
                        i++;
                        if (Math.Abs(carico.Mx) >= Math.Abs(carico1.Mx))
                        {
                            carico1.Mx = carico.Mx;
                            arrString1[i, 0] = carico1.Mx.ToString();
                            arrString1[i, 1] = carico.numero.ToString();
                            // The moment captions use the load's own unit with "m" appended, while
                            // the per-combination rows further down use sLong.
                            arrString1[i, 2] = "Mx   [" + carico.UM + "m]";
                            arrString1[i, 3] = carico.numero.ToString();
                        }
                        i++;
                        if (Math.Abs(carico.My) >= Math.Abs(carico1.My))
                        {
                            carico1.My = carico.My;
                            arrString1[i, 0] = carico1.My.ToString();
                            arrString1[i, 1] = carico.numero.ToString();
                            arrString1[i, 2] = "My   [" + carico.UM + "m]";
                            arrString1[i, 3] = carico.numero.ToString();
                        }
                        i++;
                        if (Math.Abs(carico.Mz) >= Math.Abs(carico1.Mz))
                        {
                            carico1.Mz = carico.Mz;
                            arrString1[i, 0] = carico1.Mz.ToString();
                            arrString1[i, 1] = carico.numero.ToString();
                            arrString1[i, 2] = "Mz   [" + carico.UM + "m]";
                            arrString1[i, 3] = carico.numero.ToString();
                        }
                    }

                    // If no load was ever stored for a component, its row entries stay null.
                    // String concatenation then shows empty text instead of failing.
                    cat1 = PG1.AddCategory("valori massimi nodo " + Nodo3D.ToString());
                    cat1.Description = "valori delle reazioni vincolari massime per il nodo";

                    i = 1;
                    // The loop starts at 1 because rows 1 through 6 are the ones filled above.
                    for (; i < 7; i ++)
                    {
                        item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, arrString1[i, 2] + sSpace + " (comb. " + arrString1[i, 1] + ")", arrString1[i, 0]);
                        item1.Tag = "no";
                        item1.Description = "massima sollecitazione " + arrString1[i, 2] + " (num. combinazione)";
                    }
                    cat1.Expanded = true;

                    //valori inseriti dai dati singoli
                    cat1 = PG1.AddCategory("reazioni vincolari nodo " + Nodo3D.ToString() + " per combinazione");
                    cat1.Description = "valori delle reazioni vincolari";
                    // Every reaction of the node is listed as a collapsed-by-default group with
                    // six components. All rows are tagged "no".
                    foreach (clCarico carico in Reazioni_Vincolari_Nodo3D)
                    {
                        item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "comb. " + carico.numero.ToString(), "");
                        item1.Tag = "no";
                        item1.Description = "reazioni vincolari al nodo " + Nodo3D.ToString() + " combinazione " + carico.numero.ToString();

                        item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Fx  [" + sLong + "]", carico.Fx.ToString());
                        item2.Tag = "no";
                        item2.Description = "reazioni vincolari al nodo " + Nodo3D.ToString() + " combinazione " + carico.numero.ToString();

                        item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Fy  [" + sLong + "]", carico.Fy.ToString());
                        item2.Tag = "no";
                        item2.Description = "reazioni vincolari al nodo " + Nodo3D.ToString() + " combinazione " + carico.numero.ToString();

                        item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Fz  [" + sLong + "]", carico.Fz.ToString());
                        item2.Tag = "no";
                        item2.Description = "reazioni vincolari al nodo " + Nodo3D.ToString() + " combinazione " + carico.numero.ToString();

                        item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Mx  [" + sLong + "m]", carico.Mx.ToString());
                        item2.Tag = "no";
                        item2.Description = "reazioni vincolari al nodo " + Nodo3D.ToString() + " combinazione " + carico.numero.ToString();

                        item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "My  [" + sLong + "m]", carico.My.ToString());
                        item2.Tag = "no";
                        item2.Description = "reazioni vincolari al nodo " + Nodo3D.ToString() + " combinazione " + carico.numero.ToString();

                        item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "Mz  [" + sLong + "m]", carico.Mz.ToString());
                        item2.Tag = "no";
                        item2.Description = "reazioni vincolari al nodo " + Nodo3D.ToString() + " combinazione " + carico.numero.ToString();
                    }
                    cat1.Expanded = true;
                }

                //---------------
                //valori globali
                cat1 = PG1.AddCategory("valori massimi tra tutti i nodi");
                cat1.Description = "valori massimi tra tutte le reazioni vincolari";

                // A non-empty text in row 0, column 1 is shown to the user as a message before the
                // summary rows are added.
                if (Reazioni_Vincolari_Max[0, 1] != "")
                {
                    MessageBox.Show(Reazioni_Vincolari_Max[0, 1]);
                }
                // Summary rows 1 to 9 follow the order of the blocks below (Fx, Fy, Fx/Fy
                // resultant, Fz, Mx, My, Mz, Fz tension, Fz compression). Each row holds the
                // value, node and combination in columns 0 to 2, so the array must be filled in
                // the same order.
                i = 0;
                //max Fx [kN]
                i++; 
                    // Each summary row shows the maximum value, with the node and the combination
                    // number that produce it as child rows.
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "max Fx [" + sLong + "]", Reazioni_Vincolari_Max[i, 0]);
                    item1.Tag = "no";
                    item1.Description = "massima sollecitazione Fx";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "nodo 3D", Reazioni_Vincolari_Max[i, 1]);
                    item2.Tag = "no";
                    item2.Description = "nodo 3D per cui si ha la massima sollecitazione Fx";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "comb. num.", Reazioni_Vincolari_Max[i, 2]);
                    item2.Tag = "no";
                    item2.Description = "numero della combinazione di calcolo per cui si ha la massima sollecitazione Fx";
                    item1.Expanded = bExp;

                //max Fy [kN]
                i++; 
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "max Fy [" + sLong + "]", Reazioni_Vincolari_Max[i, 0]);
                    item1.Tag = "no";
                    item1.Description = "massima sollecitazione Fy";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "nodo 3D", Reazioni_Vincolari_Max[i, 1]);
                    item2.Tag = "no";
                    item2.Description = "nodo 3D per cui si ha la massima sollecitazione Fy";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "comb. num.", Reazioni_Vincolari_Max[i, 2]);
                    item2.Tag = "no";
                    item2.Description = "numero della combinazione di calcolo per cui si ha la massima sollecitazione Fy";
                    item1.Expanded = bExp;

                //max F risult [kN]
                i++; 
                    // The resultant row reports the combined horizontal reaction. Only its value,
                    // node and combination are shown here, because it is read from the array as
                    // filled.
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "max risult. Fx,Fy [" + sLong + "]", Reazioni_Vincolari_Max[i, 0]);
                    item1.Tag = "no";
                    item1.Description = "massima sollecitazione risultante Fx+Fy";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "nodo 3D", Reazioni_Vincolari_Max[i, 1]);
                    item2.Tag = "no";
                    item2.Description = "nodo 3D per cui si ha la massima sollecitazione risultante Fx Fy";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "comb. num.", Reazioni_Vincolari_Max[i, 2]);
                    item2.Tag = "no";
                    item2.Description = "numero della combinazione di calcolo per cui si ha la massima sollecitazione risultante Fx Fy";
                    item1.Expanded = bExp;

                //max Fz [kN]
                i++; 
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "max Fz [" + sLong + "]", Reazioni_Vincolari_Max[i, 0]);
                    item1.Tag = "no";
                    item1.Description = "massima sollecitazione Fz";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "nodo 3D", Reazioni_Vincolari_Max[i, 1]);
                    item2.Tag = "no";
                    item2.Description = "nodo 3D per cui si ha la massima sollecitazione Fz";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "comb. num.", Reazioni_Vincolari_Max[i, 2]);
                    item2.Tag = "no";
                    item2.Description = "numero della combinazione di calcolo per cui si ha la massima sollecitazione Fz";
                    item1.Expanded = bExp;

                //max Mx [kNm]
                i++; 
                    // The moment summary captions use sLong without the "m" suffix that the
                    // per-node moment captions add.
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "max Mx [" + sLong + "]", Reazioni_Vincolari_Max[i, 0]);
                    item1.Tag = "no";
                    item1.Description = "massima sollecitazione Mx";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "nodo 3D", Reazioni_Vincolari_Max[i, 1]);
                    item2.Tag = "no";
                    item2.Description = "nodo 3D per cui si ha la massima sollecitazione Mx";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "comb. num.", Reazioni_Vincolari_Max[i, 2]);
                    item2.Tag = "no";
                    item2.Description = "numero della combinazione di calcolo per cui si ha la massima sollecitazione Mx";
                    item1.Expanded = bExp;
                //max My [kNm]
                i++;
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "max My [" + sLong + "]", Reazioni_Vincolari_Max[i, 0]);
                    item1.Tag = "no";
                    item1.Description = "massima sollecitazione My";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "nodo 3D", Reazioni_Vincolari_Max[i, 1]);
                    item2.Tag = "no";
                    item2.Description = "nodo 3D per cui si ha la massima sollecitazione My";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "comb. num.", Reazioni_Vincolari_Max[i, 2]);
                    item2.Tag = "no";
                    item2.Description = "numero della combinazione di calcolo per cui si ha la massima sollecitazione My";
                    item1.Expanded = bExp;


                //max Mz [kNm]
                i++; 
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "max Mz [" + sLong + "]", Reazioni_Vincolari_Max[i, 0]);
                    item1.Tag = "no";
                    item1.Description = "massima sollecitazione Mz";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "nodo 3D", Reazioni_Vincolari_Max[i, 1]);
                    item2.Tag = "no";
                    item2.Description = "nodo 3D per cui si ha la massima sollecitazione Mz";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "comb. num.", Reazioni_Vincolari_Max[i, 2]);
                    item2.Tag = "no";
                    item2.Description = "numero della combinazione di calcolo per cui si ha la massima sollecitazione Mz";
                    item1.Expanded = bExp;

                //massima trazione
                i++;
                    // The tension and compression rows are separate Fz extremes, so the largest
                    // pull and the largest push are each reported with their own node and
                    // combination.
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "max Fz traz [" + sLong + "]", Reazioni_Vincolari_Max[i, 0]);
                    item1.Tag = "no";
                    item1.Description = "massima sollecitazione Fz di trazione";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "nodo 3D", Reazioni_Vincolari_Max[i, 1]);
                    item2.Tag = "no";
                    item2.Description = "nodo 3D per cui si ha la massima sollecitazione Fz di trazione";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "comb. num.", Reazioni_Vincolari_Max[i, 2]);
                    item2.Tag = "no";
                    item2.Description = "numero della combinazione di calcolo per cui si ha la massima sollecitazione Fz di trazione";
                    item1.Expanded = bExp;

                //massima compressione
                i++;
                    item1 = cat1.AddChildItem(PropertyItemType.PropertyItemString, "max Fz comp [" + sLong + "]", Reazioni_Vincolari_Max[i, 0]);
                    item1.Tag = "no";
                    item1.Description = "massima sollecitazione Fz di compressione";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "nodo 3D", Reazioni_Vincolari_Max[i, 1]);
                    item2.Tag = "no";
                    item2.Description = "nodo 3D per cui si ha la massima sollecitazione Fz";
                    item2 = item1.AddChildItem(PropertyItemType.PropertyItemString, "comb. num.", Reazioni_Vincolari_Max[i, 2]);
                    item2.Tag = "no";
                    item2.Description = "numero della combinazione di calcolo per cui si ha la massima sollecitazione Fz";
                    item1.Expanded = bExp;

            }//if (mode.ToLower() == "reazione_vincolare")
            ////---------------------------------------------------
        }
    }
}
