/*
 * Fills a timber beam object from an XML export of an external structural model and keeps the
 * project service class in line with the imported data. cerca_dati_trave_CDS sends truss members
 * to the truss import and, when an import type is set, hands off to cerca_dati_trave_SW. Otherwise
 * it reads the file at xmlFileDatiCDS and finds the member's row under INPUT/DATI_ASTE_SPAZIALI.
 * It copies node, axis, height and section fields from that row and, with automatic geometry on,
 * takes section size and timber class from the archives. It then asks about floor-load mode and
 * calls cerca_carichi_trave. import_dati_check_classe_servizio reads the service class from
 * xmlFileDatiSwGen and, after confirmation, updates the project and may update and recheck timber
 * members and joints.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Channels;



namespace ixraVel
{
    public partial class frmMain : Form
    {
        #region controlli su nodi e orditure
        /// <summary>
        /// cerca nel file SW i dati di una trave importata da C.d.S. v.16.5.x
        /// </summary>
        private bool cerca_dati_trave_CDS(clTrave asta, bool compilaPG)
        {
            // A null member returns false at once, so the page refresh at the end is never
            // reached.
            if (asta == null) return false;
            //se è attiva la ricerca sui dati della trave importati dalla stampa dei dati
            //e non, sarebbe stata importata un'asta appartenente a una capriata, verifica se in capriate esiste una capriata 
            //con numero = asta.capriata e in quella compare l'asta.numero (in tal caso importa le info dalla capriata e non dalla trave)

            if (asta.capriata_numero > 0)
            {
                // A positive capriata_numero means the member belongs to a truss, so its data come
                // from the capriate collection and the file is not read. A negative return code is
                // a failure whose message the callee has already shown. This branch returns before
                // the compilaPG refresh at the end of the method.
                int ret = clFunctionExtra.trave_importa_sollecitazioni_da_capriata(ref asta, ref capriate, true, true);
                if (ret < 0)
                {
                    //messaggio di errore gestito nella funzione
                    return false;
                }
                return true;
            }
            else
            {
                // A positive stampe_import_tipo selects the other import source, whose result is
                // returned as is, with compilaPG passed on.
                if (Progetto.stampe_import_tipo > 0)
                {
                    return cerca_dati_trave_SW(asta, compilaPG);
                }

                string message;
                DialogResult result;
                // Only Auth values below 1 reach the prompt; values above 3 skip it. The login
                // form opens non-modally with ComminicateFrm bound to its event, and the import
                // below continues whatever the answer.
                if (Auth != 1 && Auth != 2 && Auth != 3)
                {
                    if (Auth <= 3)
                    {
                        message = "Attenzione! la funzione di caricamento dati da un progetto CDS è attiva solo nelle versioni full ";
                        message += "o nelle versioni di test demo. \n Vuoi eseguire il login per attivare la versione full o demo test?";
                        result = MessageBox.Show(message, "warning", MessageBoxButtons.YesNo);
                        if (result == DialogResult.Yes)
                        {
                            frmLogin mylogin = new frmLogin();
                            mylogin.CommunicateEvent += new frmLogin.Communicate(ComminicateFrm);
                            mylogin.Show();
                        }
                    }
                }

                string fileSw = this.xmlFileDatiCDS;
                var xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                bool ok = false;
                double valore;

                // nodo generale 
                // nodo dati input
                XmlNode nodoLast, nodoInputDatiNormali; int nodoIn;

                double coeff_safecop = asta.legno.gammaM_fond(Progetto.ParametriCalcolo.Norma);

                nodoIn = asta.CDS_nodoIn;

                // ok is still false here, so a missing file ends the import before the member is
                // touched.
                if (!System.IO.File.Exists(fileSw))
                {
                    message = "Attenzione! non è stato caricato il file dei dati di input CDS";
                    MessageBox.Show(message);
                    return ok;
                }
                //carica il doc
                xmlDoc.Load(fileSw);
                // Load above throws on unreadable or malformed XML, and nothing in this method
                // catches that; this test only covers a document with no nodes.
                if (xmlDoc.ChildNodes.Count < 1)
                {
                    message = "Attenzione! Non sono stati letti i dati di input CDS. \n Ricarica la relazione CDS";
                    MessageBox.Show(message);
                    return ok;
                }
                //nodo generale = ultimo nodo del documento
                nodoLast = xmlDoc.ChildNodes[xmlDoc.ChildNodes.Count - 1];
                //nodo INPUT
                var nodoInput = nodoLast.SelectSingleNode("INPUT");
                // Every early exit up to the member lookup returns false and leaves asta
                // unchanged.
                if (nodoInput == null)
                {
                    MessageBox.Show("Dati input non caricati");
                    return false;
                }
                //nodo INPUT_DATI    
                nodoInputDatiNormali = nodoInput.SelectSingleNode("DATI_ASTE_SPAZIALI");
                if (nodoInputDatiNormali == null)
                {
                    message = "Impossibile trovare i dati input aste spaziali CDS.\n";
                    message += "Assicurarsi di aver stampato i dati di input (spaziale) e la tabella dati aste spaziali.\n";
                    message += "\n E' necessario rieseguire la procedura di import dei dati CDS.";
                    MessageBox.Show(message);
                    return false;
                }
                // The XPath test compares attribute text exactly, so a numero of "012" does not
                // match a member number of 12. If rows repeat, SelectSingleNode takes the first
                // one.
                var nodoast_txt = nodoInputDatiNormali.SelectSingleNode("asta[@numero='" + asta.CDS_asta3D_num + "']");
                if (nodoast_txt == null)
                {
                    message = "Asta 3D CDS non trovata in input dati\n";
                    MessageBox.Show(message);
                    return false;
                }


                //rotazione asse lettura2.5 
                if (nodoast_txt.Attributes.GetNamedItem("Rot") != null)
                {
                    message = nodoast_txt.Attributes.GetNamedItem("Rot").Value;

                    // This is a text comparison, so only the exact string "0" counts as no
                    // rotation. A value such as "0.0" still shows the warning here.
                    if (message != "0")
                    {
                        MessageBox.Show("Attenzione! nel modello CDS l'asta ha una rotazione non nulla intorno al suo asse.\n Nella verifica del nodo verrà assunta una rotazione nulla.\n Verificare la compatibilità della geometria e delle sollecitazioni assunte nel nodo con il modello di calcolo");
                    }
                    asta.CDS_Rot = clFunctionsGen.func_converti_string_to_db(message);
                }


                //filo_in
                asta.CDS_Fili[0] = "";
                // CDS_Fili[0] was just cleared, so a missing filo_in attribute leaves it empty
                // instead of keeping a value from an earlier import.
                if (nodoast_txt.Attributes.GetNamedItem("filo_in") != null)
                {
                    asta.CDS_Fili[0] = nodoast_txt.Attributes.GetNamedItem("filo_in").Value;
                }
                //filo_fin
                asta.CDS_Fili[1] = "";
                if (nodoast_txt.Attributes.GetNamedItem("filo_fin") != null)
                {
                    asta.CDS_Fili[1] = nodoast_txt.Attributes.GetNamedItem("filo_fin").Value;
                }

                //nodo_in:da v 16.7.0
                asta.CDS_Nodi[0] = "";
                // The lower-case and capitalised attribute names are both checked, because either
                // may appear in the file.
                if (nodoast_txt.Attributes.GetNamedItem("nodo_in") != null)
                {
                    asta.CDS_Nodi[0] = nodoast_txt.Attributes.GetNamedItem("nodo_in").Value;
                }
                //Nodo_in
                if (nodoast_txt.Attributes.GetNamedItem("Nodo_in") != null)
                {
                    // This is checked after nodo_in, so the capitalised name wins when both are
                    // present. With neither attribute, CDS_Nodi[0] stays empty.
                    asta.CDS_Nodi[0] = nodoast_txt.Attributes.GetNamedItem("Nodo_in").Value;
                }

                //nodo_fin:da v 16.7.0
                asta.CDS_Nodi[1] = "";
                if (nodoast_txt.Attributes.GetNamedItem("nodo_fin") != null)
                {
                    asta.CDS_Nodi[1] = nodoast_txt.Attributes.GetNamedItem("nodo_fin").Value;
                }
                //Nodo_fin
                if (nodoast_txt.Attributes.GetNamedItem("Nodo_fin") != null)
                {
                    // Same order as the start node: Nodo_fin overrides nodo_fin, and the end node
                    // stays empty when both are absent.
                    asta.CDS_Nodi[1] = nodoast_txt.Attributes.GetNamedItem("Nodo_fin").Value;
                }

                //dati stati limite
                asta.CDS_Alt[0] = "";
                // Qiniz and Qfin are kept as raw strings in CDS_Alt, with no numeric conversion.
                if (nodoast_txt.Attributes.GetNamedItem("Qiniz") != null)
                {
                    asta.CDS_Alt[0] = nodoast_txt.Attributes.GetNamedItem("Qiniz").Value;
                }
                asta.CDS_Alt[1] = "";
                if (nodoast_txt.Attributes.GetNamedItem("Qfin") != null)
                {
                    asta.CDS_Alt[1] = nodoast_txt.Attributes.GetNamedItem("Qfin").Value;
                }
                //sezione
                asta.CDS_sezione_sigla = "";
                if (nodoast_txt.Attributes.GetNamedItem("Sigla_Sezione") != null)
                {
                    asta.CDS_sezione_sigla = nodoast_txt.Attributes.GetNamedItem("Sigla_Sezione").Value;
                }
                asta.CDS_sezione_num = "";
                if (nodoast_txt.Attributes.GetNamedItem("Sez") != null)
                {
                    // CDS_sezione_num stays a string because it goes straight into the archive
                    // XPath lookup below; an empty value stops automatic geometry.
                    asta.CDS_sezione_num = nodoast_txt.Attributes.GetNamedItem("Sez").Value;
                }

                //rotazione asse lettura 
                message = "";
                if (nodoast_txt.Attributes.GetNamedItem("Rot") != null)
                {
                    message = nodoast_txt.Attributes.GetNamedItem("Rot").Value;
                }
                // CDS_Rot changes only when a Rot attribute exists. Without one, it keeps whatever
                // value the member already had.
                if (message != "")
                {
                    valore = clFunctionsGen.func_converti_string_to_db(message);
                    if (valore != 0.0)
                    {
                        MessageBox.Show("Attenzione! nel modello CDS l'asta ha una rotazione non nulla intorno al suo asse.\n Nella verifica del nodo verrà assunta una rotazione nulla.\n Verificare la compatibilità della geometria e delle sollecitazioni assunte nel nodo con il modello di calcolo");
                    }
                    asta.CDS_Rot = valore;
                }


                // Only a CDS_geom_auto of 1 lets the archives overwrite b, h and the material. Any
                // other value keeps the current geometry and goes straight to the floor-load
                // option.
                if (asta.CDS_geom_auto == 1)
                {
                    //controlla siagi la sezione che il materiale
                    //sezione
                    if (asta.CDS_sezione_num == "")
                    {
                        MessageBox.Show("Impossibile importare i dati dell'asta in legno.\n Assicurarsi di aver stampato l'archivio delle sezioni CDS");
                        // dopo skips the floor-load prompt and the load import but still reaches
                        // the compilaPG refresh. The method then returns true.
                        goto dopo;
                    }
                    //verifica se la sezione è presente
                    nodoInputDatiNormali = nodoInput.SelectSingleNode("Archivio_Sezioni_Acciaio/sezione[@Sez='" + asta.CDS_sezione_num + "']");
                    //per controllo verifica se CDS ha assunto una sezione speciale (Tronchi pannello, unione di due sezioni indipendenti)
                    //in tal caso viene esportata la sezione corrispondente al tronco base (la sezione iniziale +1000)

                    if (nodoInputDatiNormali == null)
                    {
                        //tronco pannello?
                        int numSez = clFunctionsGen.func_converti_string_to_int(asta.CDS_sezione_num);
                        // Section numbers above 1000 are retried without the 1000 offset, e.g. Sez
                        // "1012" is looked up as "12". The warning appears only when that base
                        // section exists.
                        if (numSez > 1000)
                        {
                            message = (numSez - 1000).ToString();
                            nodoInputDatiNormali = nodoInput.SelectSingleNode("Archivio_Sezioni_Acciaio/sezione[@Sez='" + message + "']");
                            if (nodoInputDatiNormali != null)
                            {
                                //avvisa: la sezione è stata assunta da Cds come tronco pannello, l'import ha assegnato la sezione corrispondente all001
                               string messag = "ATTENZIONE!\n Nell'archivio sezioni dei tabulati di input CDS non è presente la sezione n. "+asta.CDS_sezione_num;
                                messag += " assegnata all'asta spaziale n. " + asta.CDS_asta3D_num + ".\n";
                                messag += "E' presente invece la sezione num. " + message + ", a cui verrà fatto riferimento nell'import dei dati.\n";
                                messag += "Il problema può essere dovuto a una discordanza tra la numerazione dell'archivio sezioni e il numero della sezione riportato nella tabella delle aste spaziali.\n";
                                messag += "\nIn fase di assegnazione del numero asta (unioni) si consiglia di verificare sezione e materiale importati dai tabulati.\n";
                                MessageBox.Show(messag, "Warning import dati sezioni",  MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }


                    if (nodoInputDatiNormali == null)
                    {
                        MessageBox.Show("Impossibile leggere i dati della sezione e del materiale dell'asta in legno.\n Archivio sezioni non caricato oppure sezione non presente in archivio (sezione " + asta.CDS_sezione_num + " asta '"+asta.descrizione+"'.\n\nGeometria e materiale potranno essere assegnate manualmente");
                        // Unlike dopo, opzione_solaio still runs the floor-load prompt and the
                        // load import. Only section and material are skipped, and the user can
                        // enter them by hand.
                        goto opzione_solaio;
                    }
                    //base sezione: da CDS è legata ad esso
                    if (nodoInputDatiNormali.Attributes.GetNamedItem("b") != null)
                    {
                        message = nodoInputDatiNormali.Attributes.GetNamedItem("b").Value;
                        valore = clFunctionsGen.func_converti_string_to_db(message);
                        // Only strictly positive values other than 123456.0 are accepted. A
                        // rejected base only warns and keeps the previous b, and the import
                        // continues.
                        if (valore > 0.0 && valore != 123456.0)
                        {
                            asta.b = valore;
                        }
                        else
                        {
                            MessageBox.Show("Impossibile importare i dati dell'asta in legno.\n Valore errato base sezione");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Impossibile importare i dati dell'asta in legno.\n base sezione non trovata in archivio");
                        goto dopo;
                    }
                    //altezza sezione: da CDS è legata ad esso
                    //v16.7.0
                    //prima era solo h; da versioni >= 16.7.0 è passata in 's'
                    if (nodoInputDatiNormali.Attributes.GetNamedItem("s") != null)
                    {
                        // s is tried first and h only when s is absent. An invalid s keeps the old
                        // h and carries on, while an invalid h, or neither attribute, ends at
                        // dopo.
                        message = nodoInputDatiNormali.Attributes.GetNamedItem("s").Value;
                        valore = clFunctionsGen.func_converti_string_to_db(message);
                        if (valore > 0.0 && valore != 123456.0)
                        {
                            asta.h = valore;
                        }
                        else
                        {
                            MessageBox.Show("Impossibile importare i dati dell'asta in legno.\n Valore errato h sezione");
                        }
                    }
                    else if (nodoInputDatiNormali.Attributes.GetNamedItem("h") != null)
                    {
                        message = nodoInputDatiNormali.Attributes.GetNamedItem("h").Value;
                        valore = clFunctionsGen.func_converti_string_to_db(message);
                        if (valore > 0.0 && valore != 123456.0)
                        {
                            asta.h = valore;
                        }
                        else
                        {
                            MessageBox.Show("Impossibile importare i dati dell'asta in legno.\n Valore errato h sezione");
                            goto dopo;
                        }
                    }
                    else
                    {
                        goto dopo;
                    }

                    //16.7.0: verifica la tipologia (se presente e la tipologia contiene "piatti accoppiati", 
                    //inverte base con altezza
                    if (nodoInputDatiNormali.ParentNode.Attributes.GetNamedItem("tipologia") != null)
                    {
                        // tipologia is read from the parent archive node, and the Contains test is
                        // case-sensitive.
                        message = nodoInputDatiNormali.ParentNode.Attributes.GetNamedItem("tipologia").Value;
                        // The swap runs after both sizes are set. For example, b = 10 and h = 20
                        // become b = 20 and h = 10.
                        if (message.Contains("PIATTI ACCOPPIATI"))
                        {
                            //SCAMBIA
                            valore = asta.b;
                            asta.b = asta.h;
                            asta.h = valore;
                        }
                    }


                    //materiale
                    message = "";
                    // Mat is read first and MatTip second, so MatTip wins when both exist.
                    if (nodoInputDatiNormali.Attributes.GetNamedItem("Mat") != null)
                    {
                        message = nodoInputDatiNormali.Attributes.GetNamedItem("Mat").Value;
                    }
                    if (nodoInputDatiNormali.Attributes.GetNamedItem("MatTip") != null)
                    {
                        //nuova dicitura modifiata in  V 14.0
                        message = nodoInputDatiNormali.Attributes.GetNamedItem("MatTip").Value;
                    }
                    if (message != "")
                    {
                        //cerca il materiale
                        nodoast_txt = nodoInput.SelectSingleNode("Caratteristiche_Materiale_Legno/materiale[@Mat='" + message + "']");
                        if (nodoast_txt == null)
                        {
                            MessageBox.Show("Impossibile leggere i dati del materiale da CDS. \n Err code 6847");
                        }
                        else
                        {
                            try
                            {
                                // If the classe attribute is missing, GetNamedItem returns null
                                // and reading Value throws. The catch below turns that into the
                                // same error message.
                                message = nodoast_txt.Attributes.GetNamedItem("classe").Value;
                                // Spaces are removed and the text is lower-cased before the test,
                                // so "GL 36h" matches as well. The class still gets assigned after
                                // the warning.
                                if (message.Replace(" ", "").ToLower().StartsWith("gl36"))
                                {
                                    MessageBox.Show("Attenzione! La classe " + message + " non è più prevista nella classificazione secondo la nuova norma EN 14080:2013 attualmente in vigore");
                                }

                                // A new material object replaces the member's previous one. Only
                                // classe is set before func_verifica_legno_trave works on the
                                // member.
                                asta.legno = new clMaterialeLegno();
                                asta.legno.classe = message;
                                
                                //v16.7.0
                                func_verifica_legno_trave(asta);
                            }
                            catch (Exception er)
                            {
                                MessageBox.Show("Impossibile leggere i dati del materiale da CDS. \n Err code 6847\n" + er.Message);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Impossibile importare i dati dell'asta in legno.\n h sezione non trovata in archivio");
                        // An empty material name sends the import to dopo, so the loads are not
                        // imported.
                        goto dopo;
                    }
                }

            // A positive carico_solaio_opt means loads come from the floor input. Yes clears the
            // option so the imported loads are used, while No keeps it and still imports the loads
            // for later use.
            opzione_solaio:
                if (asta.carico_solaio_opt > 0)
                {
                    message = "Attenzione! Per la " + asta.nome + " è stata attivata l'opzione di 'tipo input carichi = solaio'.\n";
                    message += "In questo caso i carichi importati non saranno tenuti in conto.\nPer farlo è necessario ";
                    message += "scegliere l'opzione 'diretto'.\n\n";
                    message += "Vuoi cambiare in automatico questa opzione?\n\n";
                    message += "SI : utilizza i carichi importati esternamente in questa fase\n";
                    message += "NO : importa i carichi ma utilizzera le sollecitazioni di carico di solaio per la verifica della connessione \n(";
                    message += "sarà possibile utilizzare i carichi importati successivamente cambiando l'opzione di tipo input carichi)";
                    result = MessageBox.Show(message, "carichi asta", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.Yes)
                    {
                        asta.carico_solaio_opt = 0;
                    }
                }


                //l verifica carichi  
                this.cerca_carichi_trave(asta);
            // dopo is the common exit for failed section or material reads. Those paths skip the
            // load import but fall through to the refresh and a true result.
            dopo: ;
            }

            // Every non-truss path that gets past the file and member checks reaches this refresh
            // of the page for asta.numero.
            if (compilaPG)
            {
                this.compila_PG1_trave(asta.numero, 0);
            }

            // True is returned even after warnings that ended at dopo. Only the early file, node
            // and member failures return false.
            return true;
        }


        /// <summary>
        /// verifica la coerenza della classe di servizio impostata nei dati progetto del programma
        /// rispetto a quella importata dai dati CDS, da Sap2000, da Midas Fea
        /// (l'utente può scegliere di cambiare il valore di progetto o di mantenere quello attualmente impostato
        /// NB: chiamato in tutte le funzioni di import dati da est
        /// </summary>
        /// <param name="mode"> "nodi" o "orditure"</param>
        private bool import_dati_check_classe_servizio(string mode = "")
        {
            // classe_serv_new must be 1, 2 or 3 to be used; other values make the method return
            // false.
            int classe_serv_new;
            // This reads the general import file xmlFileDatiSwGen, not the member-level file used
            // by the beam import.
            string fileSw = xmlFileDatiSwGen;
            // A missing file returns false without any prompt.
            if (!System.IO.File.Exists(fileSw)) return false;


            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(fileSw);
            if (xmlDoc.ChildNodes.Count < 1) return false;

            XmlNode nodoLast = xmlDoc.ChildNodes[xmlDoc.ChildNodes.Count - 1];
            // Without a cl_serv attribute there is nothing to reconcile, so the result is true.
            if (nodoLast.Attributes.GetNamedItem("cl_serv") == null) return true;

            classe_serv_new = clFunctionsGen.func_converti_string_to_int(nodoLast.Attributes.GetNamedItem("cl_serv").Value);
            if (classe_serv_new < 1 || classe_serv_new > 3) return false;

            // A matching class needs no prompt and counts as success.
            if (Progetto.ParametriCalcolo.classe_servizio == classe_serv_new) return true;

            //chiede se cambiare o no
            string messaggio = "Nei dati importati dal file " + Progetto.stampe_import_tipi[Progetto.stampe_import_tipo];
            messaggio += " è indicata una classe di servizio " + classe_serv_new.ToString() + ", diversa da quella impostata nel progetto unioni = ";
            messaggio += Progetto.ParametriCalcolo.classe_servizio.ToString() + ".\n\n";
            messaggio += "Vuoi cambiare la classe di servizio del progetto unioni?\n\n";
            messaggio += "- NO : lascia il valore impostato precedentemente = " + Progetto.ParametriCalcolo.classe_servizio.ToString() + ".\n\n";
            messaggio += "- SI : adotta il nuovo valore importato = " + classe_serv_new.ToString() + ".\n";
            messaggio += " Nota: è sempre possibile modificare in seguito la classe di servizio del progetto unioni direttamente dai 'dati progetto'.\n";

            // No keeps the project value and returns true. Yes assigns the imported class to the
            // project before the member and joint prompts below.
            DialogResult result = MessageBox.Show(messaggio, "classe di servizio progetto unioni", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No) return true;

            //chiede se aggiornare tutte le aste o solo le nuove
            Progetto.ParametriCalcolo.classe_servizio = classe_serv_new;
            // The project class has already changed at this point. Only when Glob_mode is "nodi"
            // are existing members and joints offered the update.
            if (this.Glob_mode == "nodi")
            {
                if (aste_legno.Count > 0)
                {
                    messaggio = "Vuoi aggiornare la classe di servizio di tutte le aste in legno presenti nel progetto?\n\n";
                    messaggio += "Nota: è sempre possibile modificare la classe di servizio delle singole aste dalla gestione dei dati asta";
                    result = MessageBox.Show(messaggio, "classe di servizio", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    // Yes gives every timber member the new class and clears asta_legno_glob to
                    // null before verifica_aste_legno rechecks the whole list.
                    if (result == DialogResult.Yes)
                    {
                        foreach (clTrave t in aste_legno)
                        {
                            t.classe_servizio = Progetto.ParametriCalcolo.classe_servizio;
                        }
                        asta_legno_glob = new clTrave();
                        asta_legno_glob = null;

                        this.verifica_aste_legno(ref aste_legno, ref asta_legno_glob, true, true, 0, 1);
                    }
                }
                if (unioni.Count > 0)
                {
                    messaggio = "Vuoi aggiornare la classe di servizio di tutte le unioni presenti nel progetto?\n\n";
                    messaggio += "Nota: è sempre possibile modificare la classe di servizio delle singole unioni dalla gestione dei dati generali unione";
                    result = MessageBox.Show(messaggio, "classe di servizio", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.Yes)
                    {
                        foreach (clUnione u in unioni)
                        {
                            // Only joints whose class differs are changed and rechecked with
                            // verifica_geometria_unione, so joints already on the new class are
                            // left alone.
                            if (u.classe_servizio != Progetto.ParametriCalcolo.classe_servizio)
                            {
                                u.classe_servizio = Progetto.ParametriCalcolo.classe_servizio;
                                verifica_geometria_unione(u, ref VD1);
                            }
                        }
                    }
                }
            }

            // True is returned whether or not members or joints were updated.
            return true;
        }
        #endregion
    }
}
