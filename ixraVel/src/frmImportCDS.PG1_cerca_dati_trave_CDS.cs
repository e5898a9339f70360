/*
 * Handles edits made in the PG1 property grid of the import form, and reads member forces for the
 * selected beam out of imported analysis data. PG1_ValueChanged branches on the grid's Tag, which
 * is the current page, and on the edited item's Tag, which is the property key. It then updates
 * load conditions, combinations, the beam being searched or the constraint node, and usually
 * re-runs a search and rebuilds the grid with PG1_compila. Combination edits are written back into
 * the imported XML by aggiorna_xmldati_import, which also resets the current beam.
 * cerca_dati_trave_CDS and cerca_carichi_asta_dat fill this.asta, the state shared by every method
 * here, from the CDS XML or from a semicolon-separated .dat file.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// Runs on every value change in PG1. The grid's own Tag names the page being shown and so
        /// selects which block below applies. The item's Tag is the property key, in the form
        /// "field|number" for load rows. Each block is a separate if, so only the block whose page
        /// name equals tgp does any work.
        /// </summary>
        private void PG1_ValueChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            // Items without a Tag carry no property key, so nothing can be routed and the change
            // is ignored.
            if (e.item.Tag  == null)
            {
                return;
            }
            string PropName = e.item.Tag.ToString();
            int da = 0;
            string str_int = "";

            string valore = e.item.Value.ToString();
            string tgp = "";
            // An untagged grid leaves tgp empty, which matches none of the page names below, so
            // the handler does nothing more.
            if (PG1.Tag != null)
            {
                tgp = PG1.Tag.ToString();
            }
            
            // The chosen axis convention is stored on the project before the import type is
            // checked, so it is kept even when the warning below fires and the handler returns.
            if (tgp == "sist_rif_aste")
            {
                // A non-numeric value or a failure during the reload is swallowed by the empty
                // catch, leaving the project value as last assigned.
                try
                {
                    
                    da = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                    frmMain.Progetto.stampe_import_riferimenti_assi = da;
                    // Only import type 6 is reloaded from here; for any other type the user is
                    // warned and nothing is reloaded.
                    if (frmMain.Progetto.stampe_import_tipo != 6)
                    {
                        MessageBox.Show("Attenzione! la modifica del sistema di riferimento locale delle aste nella versione attuale ha effetto solo per import di stampe da MasterSAP");
                        return;
                    }
                    // Any value of -1 or more asks for confirmation. On Yes the prints are
                    // reloaded through carica_dati_SwGen with "mastersap". On No or Cancel the
                    // stored value stays but nothing is reloaded.
                    if (da >= -1)
                    {
                        DialogResult dr = MessageBox.Show("Vuoi preocedere con l'import dei dati con le impostazioni assegnate?", 
                                                                "import da stampe MasterSAP", 
                                                                MessageBoxButtons.YesNoCancel,
                                                                MessageBoxIcon.Question);
                        if (dr == DialogResult.Yes)
                        {
                            carica_dati_SwGen("", "", "mastersap");
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                catch
                {
                }
            }
            // Switching the import type only updates the project and does not rebuild the grid;
            // the new type decides which search the "ricerca elemento" page runs next.
            if (tgp == "stampe_import_tipo")
            {
                try
                {
                    da = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                    frmMain.Progetto.stampe_import_tipo = da;
                }
                catch
                {
                }
            }
            // Keys look like "durata|3": the prefix is stripped to give condition number 3, which
            // is looked up in CondizioniCarico. Its duration is set from the new value, written to
            // the XML, then passed to combinazioni_calcolo_update_from_condizione.
            if (tgp == "condizioni" && PropName.StartsWith("durata|"))
            {
                str_int = PropName.Replace("durata|", "").Trim();
                try
                {
                    da = clFunctionsGen.func_converti_string_to_int(str_int);
                    clCarico cc = clFunctionsGen.func_find_carico("", da, ref this.CondizioniCarico);
                    // A missing condition is reported and nothing is written, so the XML and the
                    // combinations stay unchanged.
                    if (cc == null)
                    {
                        MessageBox.Show("Impossibile aggiornare la condizione di carico " + str_int + " :\n condizione non trovata",
                                           "condizioni carico", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    cc.durata = clFunctionsGen.func_converti_string_to_int(valore);
                    condizione_carico_update_xml(cc, "durata");
                    combinazioni_calcolo_update_from_condizione(cc);
                }
                catch { }
            }
            // Combination rows use the same "field|number" keys as conditions; for example
            // "attiva|12" targets combination 12 in CombinazioniCarichi. Each field is both saved
            // into the imported XML and set on the in-memory combination.
            if (tgp == "combinazioni")
            {
                if (PropName.StartsWith("durata|"))
                {
                    str_int = PropName.Replace("durata|", "").Trim();
                    try
                    {
                        da = clFunctionsGen.func_converti_string_to_int(str_int);
                        // Here the XML is written before the in-memory combination is changed; the
                        // other two fields do it the other way round. In every case
                        // aggiorna_xmldati_import resets this.asta and rebuilds the combinations
                        // page.
                        aggiorna_xmldati_import("combinazione", str_int, "durata", valore, tgp);
                        clCarico cc = clFunctionsGen.func_find_carico("", da, ref this.CombinazioniCarichi);
                        cc.durata = clFunctionsGen.func_converti_string_to_int(valore);
                    }
                    catch { }
                }
                if (PropName.StartsWith("combinazione_tipo|"))
                {
                    str_int = PropName.Replace("combinazione_tipo|", "").Trim();
                    try
                    {
                        da = clFunctionsGen.func_converti_string_to_int(str_int);
                        clCarico cc = clFunctionsGen.func_find_carico("", da, ref this.CombinazioniCarichi);
                        cc.combinazione_tipo = clFunctionsGen.func_converti_string_to_int(valore);
                        aggiorna_xmldati_import("combinazione", str_int, "combinazione_tipo", valore , tgp);
                    }
                    catch { }
                }
                // attiva is stored on the combination as an integer converted from the grid value,
                // while the XML receives the raw text.
                if (PropName.StartsWith("attiva|"))
                {
                    str_int = PropName.Replace("attiva|", "").Trim();
                    try
                    {
                        da = clFunctionsGen.func_converti_string_to_int(str_int);
                        clCarico cc = clFunctionsGen.func_find_carico("", da, ref this.CombinazioniCarichi);
                        cc.attiva = clFunctionsGen.func_converti_string_to_int(valore);
                        aggiorna_xmldati_import("combinazione", str_int, "attiva", valore, tgp);
                    }
                    catch { }
                }
            }
            // Edits on the search page identify a beam. The switch writes the edited value into
            // this.asta, and the blocks after it decide, by import type, whether enough is known
            // to run a search and rebuild the grid.
            if (tgp == "ricerca elemento")
            {
                switch (PropName)
                {
                    // nodo_in/CDS_Nodi_0 and nodo_fin/CDS_Nodi_1 are aliases for the same start
                    // and end node slots.
                    case "nodo_in":
                        this.asta.CDS_Nodi[0] = valore;
                        break;
                    case "CDS_Nodi_0":
                        this.asta.CDS_Nodi[0] = valore;
                        break;
                    case "nodo_fin":
                        this.asta.CDS_Nodi[1] = valore;
                        break;
                    case "CDS_Nodi_1":
                        this.asta.CDS_Nodi[1] = valore;
                        break;
                    // Outside type 11, the 2D number also becomes the 3D number and the nodes and
                    // segment are cleared, so an earlier node pair cannot mix with the new member.
                    // For type 11 only the 2D number changes, and nodes typed earlier are kept.
                    case "CDS_asta2D_num":
                        if (frmMain.Progetto.stampe_import_tipo != 11)
                        {
                            this.asta.CDS_asta3D_num = valore;
                        }
                        this.asta.CDS_asta2D_num = valore;
                        if (frmMain.Progetto.stampe_import_tipo != 11)
                        {
                            this.asta.CDS_Nodi[0] = "" ;
                        }
                        if (frmMain.Progetto.stampe_import_tipo != 11)
                        {
                            this.asta.CDS_Nodi[1] = "";
                        }
                        if (frmMain.Progetto.stampe_import_tipo != 11)
                        {
                            this.asta.CDS_asta3D_tratto = "";
                        }
                        break;
                    // Setting the 3D number mirrors it into the 2D number and always clears the
                    // segment; the node pair is cleared only outside type 11.
                    case "CDS_asta3D_num":
                        this.asta.CDS_asta3D_num = valore;
                        this.asta.CDS_asta2D_num = valore;
                        if (frmMain.Progetto.stampe_import_tipo != 11)
                        {
                            this.asta.CDS_Nodi[0] = "";
                        }
                        if (frmMain.Progetto.stampe_import_tipo != 11)
                        {
                            this.asta.CDS_Nodi[1] = "";
                        }
                        this.asta.CDS_asta3D_tratto = "";
                        break;
                    // Grid value "0" maps to trave and "1" to pilastro; any other value leaves the
                    // previous type in place.
                    case "CDS_asta3D_tipo":
                        if (valore == "0")
                        {
                            this.asta.CDS_asta3D_tipo = "trave";
                        }
                        if (valore == "1")
                        {
                            this.asta.CDS_asta3D_tipo = "pilastro";
                        }
                        break;
                    case "CDS_asta3D_piano":
                        this.asta.CDS_asta3D_piano = valore;
                        break;
                    // Segment and group changes search immediately, and the type checks below may
                    // search again for the same member.
                    case "tratto":
                        this.asta.CDS_asta3D_tratto = valore;
                        this.cerca_dati_trave_ProSAP();
                        break;
                    case "gruppo":
                        this.asta.gruppo = valore;
                        this.cerca_dati_trave_ProSAP();
                        break;
                    case "CDS_asta3D_tratto":
                        this.asta.CDS_asta3D_tratto = valore;
                        this.cerca_dati_trave_ProSAP();
                        break;
                    // estremo picks the end whose forces are read. 0 selects the "_fin" attributes
                    // in cerca_dati_trave_CDS and the fin rows in cerca_carichi_asta_dat; any
                    // other value selects the "_in" ones. A value that fails to convert leaves the
                    // previous end.
                    case "estremo":
                        try
                        {
                            this.asta.CDS_nodoIn = clFunctionsGen.func_converti_string_to_int(valore);
                        }
                        catch { }
                        break;
                    default:
                        break;
                }
                // Type 0 runs the CDS search after every edit on this page, without checking that
                // a member number is filled.
                if (frmMain.Progetto.stampe_import_tipo == 0)
                {
                    cerca_dati_trave_CDS();
                    PG1_compila("", "");
                }
                // Type 1 searches only once a 3D member number is set.
                if (frmMain.Progetto.stampe_import_tipo == 1
                   && this.asta.CDS_asta3D_num != "")
                {
                    cerca_dati_trave_ProSAP();
                    PG1_compila("", "");
                }
                // Type 11 needs both end nodes before searching, but rebuilds the grid in any case
                // so the fields just typed are shown.
                if (frmMain.Progetto.stampe_import_tipo == 11 )
                {
                    if( this.asta.CDS_Nodi[0] != "" && this.asta.CDS_Nodi[1] != "")
                    {
                        cerca_dati_trave_ProSAP();
                    }
                    PG1_compila("", "");
                }
                // For a type 11 pillar, the floor and 2D number are enough to search; either the
                // mapped name or a raw "1" counts as a pillar. Because this block follows the one
                // above, one edit can run the search and rebuild the grid twice.
                if (frmMain.Progetto.stampe_import_tipo == 11)
                {
                    if (asta.CDS_asta3D_tipo == "pilastro" || asta.CDS_asta3D_tipo == "1")
                    {
                        if (asta.CDS_asta3D_piano != "" && asta.CDS_asta2D_num != "")
                        {
                            cerca_dati_trave_ProSAP();
                        }
                        PG1_compila("", "");
                    }
                }

                // Remaining types above 1, apart from 11, search once a 3D number is set, under a
                // wait cursor. The cursor reset follows the try/catch, so it runs even when the
                // search throws.
                if (frmMain.Progetto.stampe_import_tipo > 1 && 
                    frmMain.Progetto.stampe_import_tipo != 11 && 
                    this.asta.CDS_asta3D_num != "")
                {
                    this.Cursor = Cursors.WaitCursor;
                    try
                    {
                        cerca_dati_trave_ProSAP();
                        PG1_compila("", "");
                    }
                    catch { }
                    this.Cursor = Cursors.Default;
                    
                }
            }
            // The constraint-reaction page stores the typed node number, passes the raw text to
            // cerca_reazione_vincolare, then rebuilds that page.
            if (tgp == "reazione_vincolare")
            {
                if (PropName == "Nodo3D")
                {
                    try
                    {
                        this.Nodo3D = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString().Trim());
                        cerca_reazione_vincolare(e.item.Value.ToString());
                        PG1_compila("reazione_vincolare", "");
                    }
                    catch { }
                }
            }
        }
        private void aggiorna_xmldati_import(string tipo, string numero, string attribute, string valorenew, string compila)
        {
            string filedati = this.fileXml;
            string ff = "";
            string msg = "";
            // Type 0 edits the CDS file in fileXml. Every other type edits the temporary file
            // fileXmlSwGen_temp and labels messages with the import type's name; for example, type
            // 6 reads stampe_import_tipi[6].
            if (frmMain.Progetto.stampe_import_tipo > 0)
            {
                filedati = this.fileXmlSwGen_temp;
                ff = frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo];
            }
            if (!System.IO.File.Exists(filedati))
            {
                msg = "Attenzione! non è stato caricato il file dei dati " + ff;
                MessageBox.Show(msg);
                return;
            }
            XmlDocument doc0 = new XmlDocument();
            // Clearing the resolver stops Load from fetching external DTDs or entities that the
            // file refers to.
            doc0.XmlResolver = null;
            doc0.Load(filedati);
            if (doc0.ChildNodes.Count < 1)
            {
                msg = "Attenzione! Non sono stati letti i dati CDS. \n Riesegui la procedura di import dati da " + ff;
                MessageBox.Show(msg);
                return;
            }
            // The last top-level node is taken as the root, since any XML declaration comes before
            // it.
            XmlNode xmlRouteCalcolo = doc0.ChildNodes[doc0.ChildNodes.Count - 1];
            string x1 = "";
            if (tipo == "combinazione")
            {
                // For example, numero "4" gives COMBINAZIONI_CALCOLO/combinazione[@numero='4'],
                // resolved relative to the root.
                x1 = "COMBINAZIONI_CALCOLO/combinazione[@numero='" + numero + "']";
                compila = "combinazioni";
            }
            // An empty attribute name returns after the file has been loaded but before anything
            // is written.
            if (attribute == "")
            {
                return;
            }
            try
            {
                XmlNode secNode = xmlRouteCalcolo.SelectSingleNode(x1);
                
                if (secNode == null)
                {
                    MessageBox.Show("Impossibile aggiornare i dati: \n elemento non trovato nei dati importati");
                    return;
                }
                ((System.Xml.XmlElement)secNode).SetAttribute(attribute, valorenew);
                // The file is saved at once, so the change survives a later reload. The current
                // beam is then replaced with an empty one and the page is rebuilt; a failure in
                // lookup, write or save is reported instead.
                doc0.Save(filedati);
                this.asta = new clTrave();
                this.asta.CDS_asta3D_num = "";
                this.PG1_compila(compila, "");
            }
            catch (Exception ee)
            {
                MessageBox.Show("Impossibile aggiornare i dati:\n" + ee.Message);
            }

        }
        /// <summary>
        /// Fills this.asta from the CDS data in fileXml for the member number in CDS_asta3D_num. It
        /// reads end nodes, the Fili and Alt values, the section, the timber class and the service
        /// class. It then builds one clCarico per combination whose force row matches this member,
        /// read at the end chosen by CDS_nodoIn. Several failures show a message and replace
        /// this.asta with an empty clTrave. The call in PG1_ValueChanged ignores the returned flag.
        /// </summary>
        private bool cerca_dati_trave_CDS()
        {
            XmlDocument doc0 = new XmlDocument();
            doc0.XmlResolver = null;
            XmlNode node;
            XmlNode nodeA;
            bool ok = false;
            int da;
            string msg = "";
            string s1 = "";
            string s2 = "";
            string s3 = "";
            string s4 = "";
            string s5 = "";
            string s6;
            double fatt_tipo = 1.5;
            // inout picks the attribute suffix for forces: CDS_nodoIn 0 reads the "_fin" values,
            // and anything else reads the "_in" values.
            string inout = "in";
            if(this.asta.CDS_nodoIn == 0)
            {
                inout = "fin";
            }

            if (!System.IO.File.Exists(fileXml))
            {
                msg = "Attenzione! non è stato caricato il file dei dati di input CDS";
               
                MessageBox.Show(msg);
                return ok;
            }
            doc0.Load(fileXml);
            if (doc0.ChildNodes.Count < 1)
            {
                msg = "Attenzione! Non sono stati letti i dati di input CDS. \n Ricarica la relazione CDS";

                MessageBox.Show(msg);
                return ok;
            }
            XmlNode xmlRoute = doc0.ChildNodes[doc0.ChildNodes.Count - 1];
            // A missing CARICHI section is only reported here. The beam data are still read, and
            // the method stops later, before the force lookup.
            XmlNode xmlCarichi = xmlRoute.SelectSingleNode("CARICHI");
            if (xmlCarichi == null)
            {
                MessageBox.Show("Dati dei carichi non caricati");
            }

            XmlNode secIn = xmlRoute.SelectSingleNode("INPUT");
            
            if (secIn == null)
            {
                MessageBox.Show("Dati di input non caricati");
                this.asta = new clTrave();
                return false;
            }
            XmlNode secL = null;
            // carichi[0] must exist because the timber material's service class is written into it
            // below.
            if (this.asta.carichi.Count == 0)
            {
                clCarico cc = new clCarico();
                this.asta.carichi.Add(cc);
            }
            
            
            // The member is looked up by @numero under INPUT/DATI_ASTE_SPAZIALI. Attributes absent
            // from the row keep their previous values on this.asta.
            secL = secIn.SelectSingleNode("DATI_ASTE_SPAZIALI/asta[@numero='" + this.asta.CDS_asta3D_num + "']");
            if (secL == null)
            {
                MessageBox.Show("trave non trovata");
                this.asta = new clTrave();
                return false;
            }
            if(secL.Attributes.GetNamedItem("nodo_in") != null)
            {
                this.asta.CDS_Nodi[0] = secL.Attributes.GetNamedItem("nodo_in").Value;
            }
            if (secL.Attributes.GetNamedItem("nodo_fin") != null)
            {
                this.asta.CDS_Nodi[1] = secL.Attributes.GetNamedItem("nodo_fin").Value;
            }
            if (secL.Attributes.GetNamedItem("Sigla_Sezione") != null)
            {
                this.asta.CDS_sezione_sigla = secL.Attributes.GetNamedItem("Sigla_Sezione").Value;
            }
            if (secL.Attributes.GetNamedItem("filo_in") != null)
            {
                this.asta.CDS_Fili[0] = secL.Attributes.GetNamedItem("filo_in").Value;
            }
            if (secL.Attributes.GetNamedItem("filo_fin") != null)
            {
                this.asta.CDS_Fili[1] = secL.Attributes.GetNamedItem("filo_fin").Value;
            }
            if (secL.Attributes.GetNamedItem("Qiniz") != null)
            {
                this.asta.CDS_Alt[0] = secL.Attributes.GetNamedItem("Qiniz").Value;
            }
            if (secL.Attributes.GetNamedItem("Qfin") != null)
            {
                this.asta.CDS_Alt[1] = secL.Attributes.GetNamedItem("Qfin").Value;
            }
            if (secL.Attributes.GetNamedItem("Sez") != null)
            {
                this.asta.CDS_sezione_num = secL.Attributes.GetNamedItem("Sez").Value;
            }

            // The section number indexes the steel section archive. When no entry exists, numbers
            // above 960 are retried with 1000 subtracted; for example, 1012 falls back to section
            // 12, and the user is warned that the fallback was used.
            nodeA = secIn.SelectSingleNode("Archivio_Sezioni_Acciaio/sezione[@Sez='" + this.asta.CDS_sezione_num + "']");
            s1 = "";
                s2 = "";
                s3 = "";
            if (nodeA == null)
            {
                da = clFunctionsGen.func_converti_string_to_int(this.asta.CDS_sezione_num);

                if ( da > 960)
                {
                    s1 = (da - 1000).ToString();
                    nodeA = secIn.SelectSingleNode("Archivio_Sezioni_Acciaio/sezione[@Sez='" + s1 + "']");
                    if (nodeA != null)
                    {
                        msg = "ATTENZIONE!\n Nell'archivio sezioni dei tabulati di input CDS non è presente la sezione n. " + this.asta.CDS_sezione_num;
                        msg = msg + " assegnata all'asta spaziale n. " + this.asta.CDS_asta3D_num + ".\n";
                        msg = msg + "E' presente invece la sezione num. " + s1 + ", a cui verrà fatto riferimento nell'import dei dati.\n";
                        msg = msg + "Il problema può essere dovuto a una discordanza tra la numerazione dell'archivio sezioni e il numero della sezione riportato nella tabella delle aste spaziali.\n";
                        msg = msg + "\n";
                        msg = msg + "In fase di assegnazione del numero asta (unioni) si consiglia di verificare sezione e materiale importati dai tabulati.\n";
                        MessageBox.Show(msg, "Warning import dati sezioni", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            if (nodeA != null)
            {
                if (nodeA.Attributes.GetNamedItem("Descrizione") != null)
                {
                    this.asta.CDS_sezione_sigla = nodeA.Attributes.GetNamedItem("Descrizione").Value;
                }
                if (nodeA.Attributes.GetNamedItem("b") != null)
                {
                    this.asta.b = clFunctionsGen.func_converti_string_to_db(nodeA.Attributes.GetNamedItem("b").Value);
                }
                if (nodeA.Attributes.GetNamedItem("s") != null)
                {
                    this.asta.h = clFunctionsGen.func_converti_string_to_db(nodeA.Attributes.GetNamedItem("s").Value);
                }
                // When both attributes are present, Mat is read after MatTip and wins.
                if (nodeA.Attributes.GetNamedItem("MatTip") != null)
                {
                    this.asta.CDS_mat_num = nodeA.Attributes.GetNamedItem("MatTip").Value;
                }
                if (nodeA.Attributes.GetNamedItem("Mat") != null)
                {
                    this.asta.CDS_mat_num = nodeA.Attributes.GetNamedItem("Mat").Value;
                }
            }

           
            // Only a member whose material number appears in the timber material table is
            // accepted. Anything else is rejected and the beam is reset.
            nodeA = secIn.SelectSingleNode("Caratteristiche_Materiale_Legno/materiale[@Mat='" + this.asta.CDS_mat_num + "']");
            if(nodeA != null)
            {
                if(nodeA.Attributes.GetNamedItem("classe") != null)
                {
                    asta.legno.classe = nodeA.Attributes.GetNamedItem("classe").Value;
                }
                if (nodeA.Attributes.GetNamedItem("classe_serv") != null)
                {
                    asta.carichi[0].classe_servizio = clFunctionsGen.func_converti_string_to_int(nodeA.Attributes.GetNamedItem("classe_serv").Value);
                }
            }
            else
            {
                MessageBox.Show("asta non in legno");
                this.asta = new clTrave();
                return false;
            }
            s3 = this.asta.CDS_Alt[0];
            s4 = this.asta.CDS_Alt[1];
            s1 = this.asta.CDS_Nodi[0];
            s2 = this.asta.CDS_Nodi[1];

            // Forces are matched on end nodes, so a missing or zero node stops here: the beam data
            // are kept, but no loads are read.
            if (s1 == "" || s1 == "0" || s2 == "" || s2 == "0")
            {
                return false;
            }
            if (xmlCarichi == null)
            {
                return false;
            }
            // Forces come from CARICHI/CARATTERISTICHE_COMBINATE_ASTE. It holds
            // CARATTERISTICHE_ASTE_COMBINAZIONE elements, one per combination, and each lists asta
            // rows.
            nodeA = xmlCarichi.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (nodeA == null)
            {
                msg = "Impossibile trovare i dati delle caratteristiche combinazioni aste.\n";
                msg = msg + "Assicurarsi di aver stampato le caratt. comb. aste nelle stampe di servizio CDS";
                msg  = msg + "\n e aver importato correttamente i dati CDS ";
                MessageBox.Show(msg);
                return false;
            }
            s5 = "";
           
            // Previous CDS loads are cleared before any combination is checked. After this point,
            // carichiCDS is either empty or holds only loads found for this member.
            asta.carichiCDS.Clear();
            clCarico c = new clCarico();
            double fatt_unita = 1;
            string tipo_combo = "nodi";
            if (nodeA.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE") == null)
            {
                MessageBox.Show("Nessuna caratteristica di sollecitazione presente nei tabulati CDS");
                return false;
            }
            // The first asta row of the first combination decides the matching mode for all
            // combinations. A Filo_in attribute switches to matching on Fili and Alt; otherwise
            // rows are matched on end nodes.
            node = nodeA.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE/asta");
            if(node == null)
            {
                // With no asta rows at all, the method returns true with carichiCDS empty and
                // without rebuilding the grid.
                return true;
            }
            if (node.Attributes.GetNamedItem("Filo_in") != null)
            {
                tipo_combo = "fili";
            }



            foreach (XmlNode nodeCarCombo in nodeA.SelectNodes("CARATTERISTICHE_ASTE_COMBINAZIONE"))
            {

                s5 = "";
                c = new clCarico();
                s1 = "";
                fatt_unita = 1;
                // The unit label sets the scale for every force and moment of this combination. A
                // label containing "t" multiplies by 10, so a row value of 2.5 becomes 25. A label
                // containing "kn" in any case is checked afterwards and sets the factor back to 1.
                if (nodeCarCombo.Attributes.GetNamedItem("UM") != null)
                {
                    s1 = nodeCarCombo.Attributes.GetNamedItem("UM").Value;
                }
                if (s1.Contains("t"))
                {
                    fatt_unita = 10;
                }
                if (s1.ToLower().Contains("kn"))
                {
                    fatt_unita = 1;
                }
                // comb is read after combinazione and wins when both exist. A numeric label such
                // as "7" sets numero 7 and the description "comb. 7"; any other label becomes the
                // description as it is.
                if (nodeCarCombo.Attributes.GetNamedItem("combinazione") != null)
                {
                    s5 = nodeCarCombo.Attributes.GetNamedItem("combinazione").Value;
                }
                if (nodeCarCombo.Attributes.GetNamedItem("comb") != null)
                {
                    s5 = nodeCarCombo.Attributes.GetNamedItem("comb").Value;
                }
                if (clFunctionsGen.string_is_number(s5))
                {
                    try
                    {
                        c.numero = clFunctionsGen.func_converti_string_to_int(s5);
                    }
                    catch { }
                    c.descrizione = "comb. " + s5;
                }
                else
                {
                    c.descrizione = s5;
                }
                // Missing attributes fall back to type "0", duration "0" and active "1" before
                // conversion; a failed conversion leaves that field at the clCarico default.
                s1 = "0";
                if (nodeCarCombo.Attributes.GetNamedItem("combinazione_tipo") != null)
                {
                    s1 = nodeCarCombo.Attributes.GetNamedItem("combinazione_tipo").Value;
                }
                try
                {
                    c.combinazione_tipo = clFunctionsGen.func_converti_string_to_int(s1);
                }
                catch { }
                s1 = "0";
                if (nodeCarCombo.Attributes.GetNamedItem("durata") != null)
                {
                    s1 = nodeCarCombo.Attributes.GetNamedItem("durata").Value;
                }
                try
                {
                    c.durata = clFunctionsGen.carico_durata_get_from_str(s1);
                }
                catch { }
                s1 = "1";
                if (nodeCarCombo.Attributes.GetNamedItem("attiva") != null)
                {
                    s1 = nodeCarCombo.Attributes.GetNamedItem("attiva").Value;
                }
                try
                {
                    c.attiva = clFunctionsGen.func_converti_string_to_int(s1);
                }
                catch { }
                
                // In node mode, a row matches only when Nodo_in/nodo_in equals CDS_Nodi[0] and
                // Nodo_fin/nodo_fin equals CDS_Nodi[1], in that order. A row listing the ends
                // reversed is skipped, and so is a row lacking either node.
                foreach (XmlNode nodeA1 in nodeCarCombo.SelectNodes("asta"))
                {

                    s1 = "";
                    s2 = "";
                    s3 = "";
                    s4 = "";
                    s5 = "";
                    s6 = "";
                    if (tipo_combo == "nodi")
                    {
                        if (nodeA1.Attributes.GetNamedItem("Nodo_in") != null)
                        {
                            s1 = nodeA1.Attributes.GetNamedItem("Nodo_in").Value;
                        }
                        if (nodeA1.Attributes.GetNamedItem("nodo_in") != null)
                        {
                            s1 = nodeA1.Attributes.GetNamedItem("nodo_in").Value;
                        }
                        if (nodeA1.Attributes.GetNamedItem("Nodo_fin") != null)
                        {
                            s2 = nodeA1.Attributes.GetNamedItem("Nodo_fin").Value;
                        }

                        if (nodeA1.Attributes.GetNamedItem("nodo_fin") != null)
                        {
                            s2 = nodeA1.Attributes.GetNamedItem("nodo_fin").Value;
                        }

                        if (s2 != "" && s1 != "")
                        {
                            if (s1 != this.asta.CDS_Nodi[0])
                            {
                                continue;
                            }
                            if (s2 != this.asta.CDS_Nodi[1])
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // In the other mode, all four of Filo_in, Filo_fin, Alt_in and Alt_fin
                        // must be present and each must equal the matching CDS_Fili or CDS_Alt
                        // slot.
                        if (nodeA1.Attributes.GetNamedItem("Alt_in") != null)
                        {
                            s3 = nodeA1.Attributes.GetNamedItem("Alt_in").Value;
                        }
                        if (nodeA1.Attributes.GetNamedItem("Alt_fin") != null)
                        {
                            s4 = nodeA1.Attributes.GetNamedItem("Alt_fin").Value;
                        }
                        if (nodeA1.Attributes.GetNamedItem("Filo_in") != null)
                        {
                            s5 = nodeA1.Attributes.GetNamedItem("Filo_in").Value;
                        }
                        if (nodeA1.Attributes.GetNamedItem("Filo_fin") != null)
                        {
                            s6 = nodeA1.Attributes.GetNamedItem("Filo_fin").Value;
                        }

                        if (s6 != "" && s5 != "" && s3 != "" && s4 != "")
                        {
                            if (s5 != this.asta.CDS_Fili[0])
                            {
                                continue;
                            }
                            if (s6 != this.asta.CDS_Fili[1])
                            {
                                continue;
                            }
                            if (s3 != this.asta.CDS_Alt[0])
                            {
                                continue;
                            }
                            if (s4 != this.asta.CDS_Alt[1])
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // c is added before its values are filled. It is the same object, so the
                    // values set below appear in carichiCDS.
                    this.asta.carichiCDS.Add(c);
                    s1 = "";
                    // Attributes are named by component plus end; for example, with CDS_nodoIn 0,
                    // Tx_fin feeds Fx. An absent attribute passes an empty string to the
                    // converter.
                    if (nodeA1.Attributes.GetNamedItem("Tx_" + inout) != null)
                    {
                        s1 = nodeA1.Attributes.GetNamedItem("Tx_" + inout).Value;
                    }
                    c.Fx = fatt_unita * clFunctionsGen.func_converti_string_to_db(s1);

                    s1 = "";
                    if (nodeA1.Attributes.GetNamedItem("Ty_" + inout) != null)
                    {
                        s1 = nodeA1.Attributes.GetNamedItem("Ty_" + inout).Value;
                    }
                    c.Fy = fatt_unita * clFunctionsGen.func_converti_string_to_db(s1);

                    s1 = "";
                    // Axial force N goes to Fz and is sign-flipped when CDS_nodoIn is 1; for
                    // example, N_in 3 in a "t" combination gives Fz -30.
                    if (nodeA1.Attributes.GetNamedItem("N_" + inout) != null)
                    {
                        s1 = nodeA1.Attributes.GetNamedItem("N_" + inout).Value;
                    }
                    c.Fz = fatt_unita * clFunctionsGen.func_converti_string_to_db(s1);
                    if (this.asta.CDS_nodoIn == 1)
                    {
                        c.Fz = (-1) * c.Fz;
                    }
                    s1 = "";
                    if (nodeA1.Attributes.GetNamedItem("Mx_" + inout) != null)
                    {
                        s1 = nodeA1.Attributes.GetNamedItem("Mx_" + inout).Value;
                    }
                    c.Mx = fatt_unita * clFunctionsGen.func_converti_string_to_db(s1);

                    s1 = "";
                    if (nodeA1.Attributes.GetNamedItem("My_" + inout) != null)
                    {
                        s1 = nodeA1.Attributes.GetNamedItem("My_" + inout).Value;
                    }
                    c.My = fatt_unita * clFunctionsGen.func_converti_string_to_db(s1);

                    s1 = "";
                    // The torsion value Mt_ is stored as Mz.
                    if (nodeA1.Attributes.GetNamedItem("Mt_" + inout) != null)
                    {
                        s1 = nodeA1.Attributes.GetNamedItem("Mt_" + inout).Value;
                    }
                    c.Mz = fatt_unita * clFunctionsGen.func_converti_string_to_db(s1);
                }
            }
             // The collected combinations are copied into the beam's own loads and the beam page
             // is rebuilt. The returned value is ok.
             this.asta.CDS_copia_carichi_da_carichiCDS();
            this.PG1_compila("asta", "");
            return ok;
        }
        /// <summary>
        /// Reads loads for the current member from a .dat file written next to the temporary XML.
        /// It returns false when there is no beam or the beam already has loads. It returns true
        /// when the file is absent or was read, and false after a read error. Loads read here go
        /// only to carichiCDS.
        /// </summary>
        private bool cerca_carichi_asta_dat()
        {
            if (asta == null)
            {
                return false;
            }
            if (asta.carichi.Count > 0)
            {
                return false;
            }
          
            // The path swaps ".xml" for "_sollecitazioni.dat"; for example, prog.xml becomes
            // prog_sollecitazioni.dat.
            string dat = this.fileXmlSwGen_temp.Replace(".xml", "_sollecitazioni.dat");
            if (!System.IO.File.Exists(dat))
            {
                return true;
            }
            try
            {
                using (System.IO.StreamReader file = new System.IO.StreamReader(dat))
                {
                    // An optional title line is skipped. The next line is the header, whose
                    // ';'-separated names say what each column holds.
                    string line = file.ReadLine();
                    if(line == "dati import sollecitazioni progetto esterno")
                    {
                        line = file.ReadLine();
                    }
                    // If the file ends before the header, line is null here and the exception
                    // falls to the catch below.
                    string[] splitLIne = line.Split(';');
                    int jmax = splitLIne.Length;
                    string[] splits;
                    string inout = "in";
                    if (this.asta.CDS_nodoIn == 0)
                    {
                        inout = "fin";
                    }
                    // Rows are selected by the prefix "member;end;"; for example, member 15 with
                    // CDS_nodoIn 0 gives "15;fin;". This local named asta shadows the field, so
                    // the field is reached through this.asta.
                    string asta = this.asta.CDS_asta3D_num + ";" + inout + ";";
                    
                    clCarico c = new clCarico();
                    while ((line = file.ReadLine()) != null)
                    {
                        if(line == null)
                        {
                            break;
                        }
                        if (line.StartsWith(asta))
                        {
                            splits = line.Split(';');
                            // Rows with fewer fields than the header are skipped. The first two
                            // columns are the key, so parsing starts at column 2.
                            if (splits.Length >= splitLIne.Length)
                            {
                                c = new clCarico();
                                for (int j = 2; j < jmax; j++)
                                {
                                    string s1;
                                    double v1;
                                    if (splitLIne[j] == "comb")
                                    {
                                        c.numero = clFunctionsGen.func_converti_string_to_int(splits[j]);
                                        c.descrizione = "carico n." + splits[j];
                                    }
                                    else if (splitLIne[j] == "durata")
                                    {
                                        s1 = splits[j];
                                        c.durata = c.durata_from_str(s1);
                                    }
                                    else if (splitLIne[j] == "sisma")
                                    {
                                        // A sisma value of "1" forces duration 4 and combination
                                        // type 2. A durata column placed after it in the header
                                        // would overwrite that duration.
                                        s1 = splits[j];
                                        if (s1 == "1")
                                        {
                                            c.durata = 4;
                                            c.combinazione_tipo = 2;
                                        }
                                    }
                                    else
                                    {
                                        // Every other column is parsed as a number and stored
                                        // under its header name. Names other than N, Vx, Vy, Mx,
                                        // My, Mz or Mt are ignored.
                                        s1 = splits[j];
                                        v1 = clFunctionsGen.func_converti_stringE_to_db(s1);
                                        if (splitLIne[j] == "N")
                                        {
                                            c.Fz = v1;
                                        }
                                        else if (splitLIne[j] == "Vx")
                                        {
                                            c.Fx = v1;
                                        }
                                        else if (splitLIne[j] == "Vy")
                                        {
                                            c.Fy = v1;
                                        }
                                        else if (splitLIne[j] == "Mx")
                                        {
                                            c.Mx = v1;
                                        }
                                        else if (splitLIne[j] == "My")
                                        {
                                            c.My = v1;
                                        }
                                        else if (splitLIne[j] == "Mz" || splitLIne[j] == "Mt")
                                        {
                                            c.Mz = v1;
                                        }
                                    }
                                }
                                // Each matching row adds a new load. Unlike cerca_dati_trave_CDS,
                                // there is no unit scaling, no sign flip and no copy into carichi.
                                this.asta.carichiCDS.Add(c);

                            }
                        }
                    }
                    file.Close();
                    file.Dispose();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any read or parse failure is reported, and the method then returns false.
                MessageBox.Show("Impossibile leggere i dati dei carichi dal file dat", "lettura carichi asta", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;

        }
    }
}
