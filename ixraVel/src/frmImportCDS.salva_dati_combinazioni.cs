/*
 * Writes imported load and member data from the import form back to XML and drives the follow-up
 * requests raised when the form closes. salva_dati loads a working XML file, either numbers the
 * member results from the input members or rebuilds the load-combination node from
 * CombinazioniCarichi, copies combination attributes onto the matching member results, saves, and
 * on a non-temporary save copies the file to its definitive path and notifies the host through
 * comunica. The closing handler asks whether to save, may call salva_dati again and sends further
 * import requests depending on the import type index and the form Tag. The other methods keep load
 * durations consistent: building combinations from the coefficient matrix, recomputing combination
 * durations after a load condition changes, writing one condition's duration, and overriding
 * durations from an output section. The import type index on frmMain.Progetto picks both the file
 * pair and most of the branches taken.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;


namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// With temp true, the update question is never shown and, outside the tag shortcut, the
        /// method stops after saving the working file. With temp false it also copies that file to
        /// the definitive path, notifies the host and sets saved. Failures are reported in message
        /// boxes and none is rethrown, so callers cannot tell whether the save worked except
        /// through saved.
        /// </summary>
        private void salva_dati(bool temp)
        {

            string s, s1;
            XmlNode xnode, xnode1, xnode2, xnode2Q;
            clCarico ccarico;
            string nodoIn, nodoFin;
            string matricolaAsta;
            string OrigDescr;
            DialogResult result;
            string f_name = "CDS";

            // For a nonzero import type, the label used in the prompt comes from
            // stampe_import_tipi at that index, so the list must have an entry at that position.
            if (frmMain.Progetto.stampe_import_tipo > 0)
            {
                f_name = frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo];
            }


            // Kept as the text "SI"/"NO" rather than a bool because it is concatenated into the
            // payload sent to the host when all joints are to be re-verified.
            string r_aggiorna_anche_tutto =
            "NO";

            string t =
             "Vuoi aggiornare in automatico anche i dati dei carichi " +
             "di tutte le unioni definite?";
            t +=
                "\n\nScegliendo NO verranno salvati solo i dati " +
                f_name +
                " e saranno successivamente " +
                "disponibili per il caricamento dati";

            // The source file is edited and saved in place; the definitive file is only ever
            // overwritten by a copy of it. Type 0 uses fileXml/fileXmlDef, every other type uses
            // the generic temp/definitive pair.
            string f_xml_src = fileXml;
            string f_xml_def = fileXmlDef;


            if (frmMain.Progetto.stampe_import_tipo > 0)
            {
                f_xml_src = fileXmlSwGen_temp;
                f_xml_def = fileXmlSwGen;
            }

            #region casi_particolari_SAP_XLAM_CDS

            // Giving a missing Tag an empty string lets every later Tag.ToString() comparison run
            // without a null check.
            if (this.Tag == null)
            {
                this.Tag = "";
            }

            // xjump marks the tag cases that skip all XML editing and only copy the file and send
            // one request. For the first tag this also depends on Global_ask being "noS" and
            // global_action not already being the third step.
            int xjump = 0;

            if (this.Tag.ToString() == "import_xlam_CDS" &&
                Global_ask == "noS" &&
                global_action != "import_xlam_CDS_3"

                )
            {
                xjump = 1;

            }

            if (this.Tag.ToString() == "import_xlam_CDS_ReadSoll" &&
              Global_ask == "no")
            {
                xjump = 1;
            }

            if (this.Tag.ToString() == "import_xlam_Iperspace")
            {
                xjump = 1;
            }

            if (this.Tag.ToString() == "import_verifichexlam_Iperspace")
            {
                xjump = 1;
            }

            if (this.Tag.ToString() == "import_verifichexlam_Mastersap")
            {
                xjump = 1;
            }

            if (this.Tag.ToString() == "import_xlam_Mastersap")
            {
                xjump = 1;
            }

            //SISMICAD
            if (this.Tag.ToString() == "import_verifichexlam_Sismicad")
            {
                xjump = 1;
            }

            if (this.Tag.ToString() == "import_xlam_Sismicad")
            {
                xjump = 1;
            }

            if (xjump == 1)
            {
                // The source is copied over the definitive file unchanged, using the helper's own
                // copy routine rather than File.Copy.
                clFunctionsGen.file_copy(f_xml_src, f_xml_def, 1);

                // Each recognised tag sends its own request name with an empty argument and no
                // combination list. The two tags without a branch here only get the copy.
                if (this.Tag.ToString() == "import_xlam_CDS")
                {
                    comunica.Invoke("import_xlam_CDS_3", "", null);
                }

                if (this.Tag.ToString() == "import_xlam_CDS_ReadSoll")
                {
                    comunica.Invoke("import_xlam_CDS_ReadSoll", "", null);
                }

                if (this.Tag.ToString() == "import_verifichexlam_Iperspace")
                {
                    comunica.Invoke("import_verifichexlam_Iperspace", "", null);
                }

                if (this.Tag.ToString() == "import_verifichexlam_Mastersap")
                {
                    comunica.Invoke("import_verifichexlam_Mastersap", "", null);
                }

                //SISMICAD
                if (this.Tag.ToString() == "import_verifichexlam_Sismicad")
                {
                    comunica.Invoke("import_verifichexlam_Sismicad", "", null);
                }

                if (this.Tag.ToString() == "import_xlam_Sismicad")
                {
                    comunica.Invoke("import_verifichexlam_Sismicad", "", null);
                }


                r_aggiorna_anche_tutto = "NO";

                // saved is set here whatever temp is, so the closing handler will not offer to
                // save again after this shortcut.
                saved = true;
            }
            else
            {


                #endregion


                // A temporary save, or a tag starting with one of these two prefixes, never shows
                // the question and leaves the flag at "NO"; every other case asks, and only Yes
                // switches the flag to "SI".
                if (this.Tag.ToString().StartsWith("import_xlam_CDS") || temp == true | this.Tag.ToString().StartsWith("import_xlam_Iperspace"))
                {
                    r_aggiorna_anche_tutto = "NO";

                }
                else
                {
                    result = MessageBox.Show(t, "salva dati " + f_name,
                         MessageBoxButtons.YesNo);

                    if (result == DialogResult.Yes)
                    {

                        r_aggiorna_anche_tutto = "SI";
                    }
                }

                XmlDocument xmlDoc = new XmlDocument();

                // A missing source file returns before anything is copied or sent, and saved keeps
                // its previous value.
                if (!File.Exists(f_xml_src))
                {
                    MessageBox.Show("Impossibile salvare corretamente i dati.\n File non presente : cod. errore 3657");
                    return;
                }

                bool xok = false;

                try
                {
                    xmlDoc.Load(f_xml_src);
                    xok = true;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Errore in fase di creazione del file \n" + f_xml_src + "\n\nContattare l'assistenza tecnica:\n - assistenza@support.example \n - tel 000 000 0000", "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (xok == false)
                {
                    return;
                }

                // The last top-level node is taken as the root. When the file starts with an XML
                // declaration and holds a single element, this is that element.
                XmlNode root = xmlDoc.ChildNodes[xmlDoc.ChildNodes.Count - 1];

                if (root == null)
                {
                    MessageBox.Show("Impossibile salvare corretamente i dati.\n File non presente : cod. errore 3659");
                    return;
                }




                try
                {


                    // Type 0 files are expected to hold INPUT and CARICHI sections. A missing
                    // section only produces a warning, and the steps that need it are skipped.
                    if (frmMain.Progetto.stampe_import_tipo == 0)
                    {
                        xnode = root.SelectSingleNode("INPUT");
                        if (xnode == null)
                        {
                            if (frmMain.Progetto.stampe_import_tipo == 0)
                            {
                                MessageBox.Show("Attenzione non sono stati caricati " +
                                          "i dati di input del progetto CDS");
                            }
                        }
                        xnode2 = root.SelectSingleNode("CARICHI");
                        if (xnode2 == null)
                        {
                            if (frmMain.Progetto.stampe_import_tipo == 0)
                            {
                                MessageBox.Show("Attenzione non sono stati caricati " +
                                            "i dati delle sollecitazioni aste del progetto CDS");
                            }
                        }

                        if (xnode != null && frmMain.Progetto.stampe_import_tipo == 0)
                        {
                            // The combination node is built only when INPUT exists; CARICHI may
                            // still be null here and is passed as is.
                            crea_nodo_combinazioni_carichi_CDS(xnode, xnode2);
                        }
                        if (xnode2 != null)
                        {
                            // Every member result in each combination first gets an empty numero,
                            // then takes the numero of the input member with the same end nodes.
                            // Example: a result with Nodo_in=" 12" and Nodo_fin="15" is trimmed to
                            // 12/15, matches DATI_ASTE_SPAZIALI/asta with nodo_in='12' and
                            // nodo_fin='15', and copies that member's numero, say "7". The match
                            // is directional, so an input member stored as 15→12 is not found and
                            // the result keeps an empty numero.
                            foreach (XmlNode xnode1Q in xnode2.SelectNodes("CARATTERISTICHE_ASTE_COMBINAZIONE"))
                            {
                                xnode1 = xnode1Q;
                                foreach (XmlNode st in xnode1.SelectNodes("asta"))
                                {
                                    ( (XmlElement)st).SetAttribute( "numero", "");

                                    if (xnode != null)
                                    {
                                        if (st.Attributes.GetNamedItem("Nodo_in") != null &&
                                            st.Attributes.GetNamedItem("Nodo_fin") != null)
                                        {
                                            nodoIn = st.Attributes.GetNamedItem("Nodo_in").Value.Trim();

                                            nodoFin = st.Attributes.GetNamedItem("Nodo_fin").Value.Trim();

                                            xnode2Q = xnode.SelectSingleNode
                                            ("DATI_ASTE_SPAZIALI/asta[@nodo_in='" + nodoIn + "' and @nodo_fin='" + nodoFin + "']");
                                            if (xnode2Q != null)
                                            {
                                                s1 = "";
                                                if (xnode2Q.Attributes.GetNamedItem("numero") != null)
                                                {
                                                    s1 = xnode2Q.Attributes.GetNamedItem("numero").Value.Trim();
                                                    ( (XmlElement)st).SetAttribute( "numero", s1.Trim());

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        //matricola
                        if (xnode != null)
                        {
                            foreach (XmlNode xnodeQ in xnode.SelectNodes("DATI_ASTE_SPAZIALI/asta"))
                            {
                                xnode2Q = xnodeQ;

                                s1 = "";
                                if (xnode2Q.Attributes.GetNamedItem("numero") != null)
                                {
                                    s1 = xnode2Q.Attributes.GetNamedItem("numero").Value.Trim();


                                    if (xnode2 != null)
                                    {
                                        foreach (XmlNode xnode1Q in xnode2.SelectNodes("CARATTERISTICHE_ASTE_COMBINAZIONE"))
                                        {
                                            xnode1 = xnode1Q;
                                        }
                                    }
                                }
                            }//For each asta
                        }
                    }

                }
                catch (Exception e)
                {
                    // The error is only reported. Execution goes on to the combination block and
                    // the save, so a document whose numbering stopped halfway can still be
                    // written.
                    MessageBox.Show("Errore in fase di creazione delle combinazioni di calcolo.\n\nContattare l'assistenza tecnica:\n - assistenza@support.example \n - tel 000 000 0000", "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


                try
                {
                    // For nonzero types, the combinations node named by xCombinazioni_name is
                    // found under the root or created and appended there, so the steps below
                    // always have a parent.
                    if (frmMain.Progetto.stampe_import_tipo > 0)
                    {
                        xnode2 = root.SelectSingleNode(this.xCombinazioni_name);
                        if (xnode2 == null)
                        {
                            xnode2 = xmlDoc.CreateElement(this.xCombinazioni_name);
                            root.AppendChild(xnode2);
                        }

                        // When the in-memory list is empty but the file already holds
                        // combinations, the list is rebuilt from the file before being written
                        // back. This avoids clearing the stored combinations when the form never
                        // built its own list.
                        if (CombinazioniCarichi.Count == 0 && xnode2.SelectNodes("combinazione").Count > 0)
                        {
                            foreach (XmlNode xnodeQ in xnode2.SelectNodes("combinazione"))
                            {
                                ccarico = new clCarico();
                                CombinazioniCarichi.Add(ccarico);
                                // numero is the 1-based position in document order, set after Add,
                                // not the numero attribute stored in the file. For example, the
                                // third combinazione element becomes combination 3 whatever its
                                // attribute says.
                                ccarico.numero = CombinazioniCarichi.Count;
                                if (xnodeQ.Attributes.GetNamedItem("descrizione") != null)
                                {
                                    ccarico.descrizione = xnodeQ.Attributes.GetNamedItem("descrizione").Value;
                                }
                                s = "";
                                if (xnodeQ.Attributes.GetNamedItem("sisma") != null)
                                {
                                    s = xnodeQ.Attributes.GetNamedItem("sisma").Value;
                                }
                                // sisma "1" gives combinazione_tipo 2; any other value or a
                                // missing attribute gives 0. A combination of type 2 then has its
                                // parsed duration replaced with 4.
                                ccarico.combinazione_tipo = 0;
                                if (s == "1")
                                {
                                    ccarico.combinazione_tipo = 2;
                                }
                                if (xnodeQ.Attributes.GetNamedItem("num_orig") != null)
                                {
                                    // The original number is kept in tag with the "num_orig-"
                                    // prefix; the type 9 branch below strips that prefix to match
                                    // members by famiglia.
                                    ccarico.tag = "num_orig-" + xnodeQ.Attributes.GetNamedItem("num_orig").Value;

                                }

                                ccarico.attiva = 1;

                                s = "";
                                if (xnodeQ.Attributes.GetNamedItem("durata") != null)
                                {
                                    s = xnodeQ.Attributes.GetNamedItem("durata").Value;
                                }
                                ccarico.durata = clFunctionsGen.carico_durata_get_from_str(s);
                                if (ccarico.combinazione_tipo == 2)
                                {
                                    ccarico.durata = 4;
                                }
                            }
                        }


                        // The node is rewritten only when there is something to write and the
                        // import type is not 4. Setting InnerText to empty removes every child
                        // element, so the lookup below finds nothing unless two list entries share
                        // a numero; in that case the later entry overwrites the attributes of the
                        // element created for the earlier one.
                        if (CombinazioniCarichi.Count > 0 && frmMain.Progetto.stampe_import_tipo != 4)
                        {
                            xnode2.InnerText = "";
                            foreach (clCarico cc in CombinazioniCarichi)
                            {
                                xnode1 = xnode2.SelectSingleNode("combinazione[@numero='" + cc.numero.ToString() + "']");
                                if (xnode1 == null)
                                {
                                    xnode1 = xmlDoc.CreateElement("combinazione");
                                    xnode2.AppendChild(xnode1);
                                }

                                ( (XmlElement)xnode1).SetAttribute( "numero", cc.numero.ToString());
                                ( (XmlElement)xnode1).SetAttribute( "descrizione", cc.descrizione);
                                ( (XmlElement)xnode1).SetAttribute( "combinazione_tipo", cc.combinazione_tipo.ToString());
                                ( (XmlElement)xnode1).SetAttribute( "attiva", cc.attiva.ToString());
                                ( (XmlElement)xnode1).SetAttribute( "durata", cc.durata.ToString());

                                // OrigDescr stands in for a null tag so that the StartsWith test
                                // below is safe to call; the tag attribute itself is written from
                                // cc.tag directly.
                                OrigDescr = "";
                                if (cc.tag != null)
                                {
                                    OrigDescr = cc.tag;
                                }
                                ( (XmlElement)xnode1).SetAttribute( "tag", cc.tag);


                                // Every member result whose comb attribute equals this
                                // combination's number receives copies of its duration,
                                // description, type and active flag. Example: results with
                                // comb='3' take the values of combination 3.
                                foreach (XmlNode isNode in
                                root.SelectNodes
                                ("CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@comb='" +
                                cc.numero.ToString() + "']"))
                                {


                                    ( (XmlElement)isNode).SetAttribute( "carico_durata", cc.durata.ToString());
                                    ( (XmlElement)isNode).SetAttribute( "carico_descrizione", cc.descrizione);
                                    ( (XmlElement)isNode).SetAttribute( "carico_combinazione_tipo", cc.combinazione_tipo.ToString());
                                    ( (XmlElement)isNode).SetAttribute( "carico_attiva", cc.attiva.ToString());
                                }




                                //forza le combinazioni 
                                if (frmMain.Progetto.stampe_import_tipo == 9)
                                {
                                    if (OrigDescr.StartsWith("num_orig-"))
                                    {
                                        matricolaAsta = OrigDescr.Replace("num_orig-", "").Trim();

                                        foreach (XmlNode isNode in
                                                            root.SelectNodes
                                                            ("CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@famiglia='" +
                                                            matricolaAsta + "']"))
                                        {


                                            ((XmlElement)isNode).SetAttribute("carico_durata", cc.durata.ToString());
                                            ( (XmlElement)isNode).SetAttribute( "carico_descrizione", cc.descrizione);
                                            ((XmlElement)isNode).SetAttribute("carico_combinazione_tipo", cc.combinazione_tipo.ToString());
                                            ( (XmlElement)isNode).SetAttribute( "carico_attiva", cc.attiva.ToString());
                                        }
                                    }
                                }

                            }//for each combinazione
                        }
                    }

                }
                catch (Exception e)
                {
                    MessageBox.Show("Errore in fase di creazione delle combinazioni di calcolo.\n\nContattare l'assistenza tecnica:\n - assistenza@support.example \n - tel 000 000 0000", "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


                try
                {
                    // The save runs even when an earlier block failed. A failed save is only
                    // reported, and the copy below still copies whatever is already on disk.
                    xmlDoc.Save(f_xml_src);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile salvare i dati dei carichi.\n Err code: 3650");
                }

                //aggiorna i carichi di tutte le unioni presenti
                if (temp == false)
                {
                    try
                    {
                        // The definitive file is overwritten. The request name is
                        // "reaload_carichi_aste" for type 0 and "import_data_" plus the type name
                        // for the others.
                        File.Copy(f_xml_src, f_xml_def, true);

                        s = "reaload_carichi_aste";
                        if (frmMain.Progetto.stampe_import_tipo > 0)
                        {
                            s = "import_data_" + frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo];
                        }

                        // Only when the user chose Yes is the host asked to update every joint,
                        // with the payload "SI|" followed by the definitive path and the current
                        // combination list. The closing line is appended to RTB1 after that call
                        // returns.
                        if (r_aggiorna_anche_tutto == "SI")
                        {
                            MessageBox.Show("Attenzione! Verranno ora rieseguite tutte le verifiche " +
                                   "delle unioni presenti nel progetto in base " +
                                   "ai nuovi dati caricati.\n\n" +
                                   "Attendere il completamento delle verifiche.", "aggiornamento dati", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            this.RTB1.Text += "\n\nATTENZIONE!\n";
                            this.RTB1.Text += "E' in corso la procedura di aggiornamento dei dati di tutte le unioni definite nel progetto NODI.\n";
                            this.RTB1.Text += "\nAttendere il completamento delle verifiche.\n\n";


                            comunica.Invoke(s, r_aggiorna_anche_tutto + "|" + f_xml_def, CombinazioniCarichi);


                            this.RTB1.Text += "Procedura terminata";
                        }

                        // The companion file name is built by replacing ".xml" with
                        // "_sollecitazioni.dat"; for example "dati.xml" gives
                        // "dati_sollecitazioni.dat". Replace changes every occurrence of ".xml" in
                        // the path, not only the extension.
                        string s_asta = f_xml_src.Replace(".xml", "_sollecitazioni.dat");
                        // When the companion file exists, the host is notified before the file is
                        // copied next to the definitive file. Otherwise a generic new-files
                        // request is sent, or a tag-specific one for tags starting with the given
                        // prefix.
                        if (File.Exists(s_asta))
                        {
                            s = "nuovo_file_import_sollecitazioni";
                            comunica.Invoke(s, "", null);
                            File.Copy(s_asta, f_xml_def.Replace(".xml", "_sollecitazioni.dat"), true);
                        }
                        else
                        {
                            s = "nuovi_file_import";
                            if (this.Tag != null)
                            {
                                if (this.Tag.ToString().StartsWith("import_xlam_CDS"))
                                {
                                    s = "import_xlam_CDS_Q";
                                }
                            }
                            comunica.Invoke(s, "", null);
                        }

                        // saved becomes true only when the whole copy and notify block has
                        // completed without an exception.
                        saved = true;

                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile salvare i dati!\n\n" + e.Message);
                    }
                }

            }//xjumpsapxlam
        }

        /// <summary>
        /// The steps run in a fixed order: the unsaved-data prompt, then returns for the listed
        /// tags, then questions that depend on the import type, then the final guide prompt.
        /// Several branches assign e.Cancel, and the last assignment made is the one that counts.
        /// </summary>
        private void frmImportCDS_FormClosing(object sender, FormClosingEventArgs e)
        {

            // A negative import type starts with the close cancelled, but the branches below can
            // set Cancel back to false.
            if (frmMain.Progetto.stampe_import_tipo < 0)
            {
                e.Cancel = true;
            }

            DialogResult result;

            // Yes saves in non-temporary mode and allows the close, No allows it, and Cancel keeps
            // the form open. The method does not return here, so the later branches still run
            // after any of the three answers.
            if (saved == false)
            {
                result = MessageBox.Show("Vuoi salvare i dati prima di uscire?", "warning",
                    MessageBoxButtons.YesNoCancel);

                if (result == DialogResult.Yes)
                {
                    salva_dati(false);

                    // For import type 8, the save is followed by an offer to import the member
                    // data.
                    if (frmMain.Progetto.stampe_import_tipo == 8)
                    {
                        String t =
                        "Vuoi importare automaticamente i " +
                        "dati di travi e pilastri in legno per le verifiche SLU?";

                        result = MessageBox.Show(t, "import dati aste JASP", MessageBoxButtons.YesNo);
                        if (result == DialogResult.Yes)
                        {
                            comunica.Invoke("import_aste_jasp", "", null);
                        }
                    }
                    e.Cancel = false;
                }
                if (result == DialogResult.No)
                {
                    e.Cancel = false;
                }
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }

            // Every tag starting with "import_xlam", including the three named values, ends the
            // handler here, so none of the later prompts appear for those tags.
            if (this.Tag != null)
            {
                if (this.Tag.ToString() == "import_xlam_Iperspace" ||
                    this.Tag.ToString() == "import_xlam_Mastersap" ||
                    this.Tag.ToString() == "import_xlam_Sismicad")
                {
                    return;
                }

                if (this.Tag.ToString().StartsWith("import_xlam"))
                {
                    return;
                }
            }

            // xchiedi decides whether the final guide message is shown; a branch that has already
            // asked its own question clears it.
            bool xchiedi = true;
            if (frmMain.Progetto.stampe_import_tipo == 8)
            {
                // The question is skipped when RTB1.Tag holds the saved marker for this import
                // type.
                if (this.RTB1.Tag != "Jasp_saved")
                {
                    string t = "Vuoi importare automaticamente travi e pilastri in legno per effettuare le verifiche SLU-SLE?";

                    result = MessageBox.Show(t, "import dati aste JASP", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        comunica.Invoke("import_aste_jasp", "", null);
                    }
                    e.Cancel = false;
                    xchiedi = false;
                }
            }



            // For type 3, Yes saves again before sending the request, and tsl_wait is shown while
            // the request runs. xchiedi is not cleared here, so the guide prompt still follows.
            if (frmMain.Progetto.stampe_import_tipo == 3)
            {
                if (this.RTB1.Tag != "Sismicad_saved")
                {
                    string t = "Vuoi importare automaticamente le aste in acciaio (piatti) come aste in legno per effettuare le verifiche SLU-SLE?";

                    result = MessageBox.Show(t, "import dati aste SISMICAD", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        salva_dati(false);
                        tsl_wait.Visible = true;
                        comunica.Invoke("import_aste_sismicad", "", null);
                        tsl_wait.Visible = false;
                    }
                    e.Cancel = false;
                }

            }



            if (frmMain.Progetto.stampe_import_tipo == 0 &&
                    this.Tag != null && this.Tag.ToString().StartsWith("import_xlam_CDS") && this.Tag.ToString() != "import_xlam_CDS_ReadSoll")
            {
                if (Global_ask != "noS")
                {

                    string t = "Vuoi importare automaticamente le pareti in X-LAM per la progettazione delle connessioni?";

                    result = MessageBox.Show(t, "import dati pareti XLam CDS", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {

                        salva_dati(false);
                        tsl_wait.Visible = true;
                        comunica.Invoke("import_xlam_CDS", "", null);
                        tsl_wait.Visible = false;

                    }
                    e.Cancel = false;
                    xchiedi = false;
                }
                else
                {

                    salva_dati(false);
                    e.Cancel = false;
                    xchiedi = false;
                    saved = true;
                }

            }


            // For types 4 and 6, a form with any Tag skips the guide prompt.
            if (frmMain.Progetto.stampe_import_tipo == 4)
            {
                if (this.Tag != null)
                {
                    xchiedi = false;
                }
            }



            if (frmMain.Progetto.stampe_import_tipo == 6)
            {
                if (this.Tag != null)
                {
                    xchiedi = false;
                }
            }

            // The guide text takes the project type name from stampe_import_tipi at the current
            // index, in upper case. Yes opens the remote help topic for data import.
            if (xchiedi == true && frmMain.Progetto.stampe_import_tipo >= 0)
            {
                string strvalue =
            "La procedura di lettura dei dati (FASE 1) è TERMINATA.\n\n\n";

                strvalue +=
                "Per utilizzare i dati importati (FASE 2) :\n\n";

                strvalue += " 1. scegliere le connessioni da progettare\n\n";
                strvalue += " 2. selezionare all'interno della connessione la trave e/o la colonna in legno \n\n";
                strvalue +=
                    " 3. associare all'elemento il numero corrispondente dell'asta nel progetto '" +
                    frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo].ToUpper() +
                    "'*\n\n";


                strvalue +=
                "(*) vedi sezione 'dati asta " +
                frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo].ToUpper() +
                "' ";

                strvalue +=
                "della maschera dati dell'elemento.\n\n\n";

                strvalue +=
                "NOTA: una guida completa è presente nella sezione '?' -> 'Guide'"; 
                strvalue +=
                "\nVuoi visualizzare la guida?";

                result = MessageBox.Show(strvalue, "info import dati da progetto esterno", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (result == DialogResult.Yes)
                {
                    clFunctionExtra.remote_help("Manuale_PDF_unioni_import_dati");
                }



            }

        }

        /// <summary>
        /// The coefficient matrix has one row per load condition and one column per combination;
        /// column 0 is skipped, so combinations are numbered from 1. Each combination takes the
        /// largest duration and the largest combination type among the conditions with a nonzero
        /// coefficient. Values found in the XML output section then override the durations.
        /// </summary>
        private void genera_combinazioni_calcolo()
        {
            CombinazioniCarichi.Clear();
            // The coefficient list is only replaced with an empty list here; nothing in this
            // method fills it.
            ListCoeffCombinazioni = new List<clCombinazioneCarico>();

            clCarico ccarico = new clCarico();
            int num_durata = 0;

            int i;
            int j;
            int comb_tipo_max = 0;

            // With no matrix, the method returns with an empty combination list, and the override
            // step does not run.
            if (Matr_Comb_carichi == null)
            {
                return;
            }

            // Example: column 2 holds "1,50" for condition 0 (duration 2, type 0), "0,90" for
            // condition 1 (duration 3, type 2) and "0,00" for condition 2 (duration 5). The result
            // is combination 2 with duration 3 and type 2, because condition 2 is ignored.
            // Coefficients are compared as text, so only "0,00" and "0.00" count as zero; "0" or
            // "0,000" count as nonzero. The matrix must have at least CondizioniCarico.Count rows.
            for (j = 1; j < Matr_Comb_carichi.GetLength(1); j++)
            {
                ccarico = new clCarico();
                ccarico.descrizione = "comb. n. " + j.ToString();
                num_durata = 0;
                comb_tipo_max = 0;
                for (i = 0; i < CondizioniCarico.Count; i++)
                {
                    if (Matr_Comb_carichi[i, j] != "0,00" && Matr_Comb_carichi[i, j] != "0.00")
                    {
                        if (CondizioniCarico[i].durata > num_durata)
                        {
                            num_durata = CondizioniCarico[i].durata;
                        }
                        if (CondizioniCarico[i].combinazione_tipo > comb_tipo_max)
                        {
                            comb_tipo_max = CondizioniCarico[i].combinazione_tipo;
                        }
                    }
                }
                ccarico.combinazione_tipo = comb_tipo_max;
                ccarico.durata = num_durata;
                ccarico.numero = j;
                CombinazioniCarichi.Add(ccarico);
            }

            verifica_durata_combinazioni_CDS();
        }

        /// <summary>
        /// Reads the working file (fileXml for type 0, otherwise fileXmlSwGen_temp) and recomputes
        /// the duration of every combination of type "0" from the coefficient table and the
        /// condition durations. The new values are written back to the file and to
        /// CombinazioniCarichi. A missing file, a null condition, any missing section or a
        /// condition number not found in the file ends the method silently.
        /// </summary>
        private void combinazioni_calcolo_update_from_condizione(clCarico ccondizione)
        {
            string s;
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xnode, xnode1, xnode2, xnode_comb, xnodeCC, xnode_coeff;
            XmlNode xnode_cond;

            string localFileXmlSwGenTemp = fileXmlSwGen_temp;

            if (frmMain.Progetto.stampe_import_tipo == 0)
            {
                localFileXmlSwGenTemp = fileXml;
            }

            if (!File.Exists(localFileXmlSwGenTemp))
            {
                return;
            }

            if (ccondizione == null)
            {
                return;
            }

            int num_durata = 0;
            int num_durata_max = 0;

            int ii = 0;
            int n_aggiornate = 0;

            try
            {
                xmlDoc.Load(localFileXmlSwGenTemp);
                xnode = xmlDoc.SelectSingleNode("ROOT");

                if (xnode == null)
                {
                    return;
                }
                xnode2 = xnode.SelectSingleNode(this.xTab_Coeff_comb_name);
                if (xnode2 == null)
                {
                    return;
                }

                xnode_comb = xnode.SelectSingleNode(this.xCombinazioni_name);
                if (xnode_comb == null)
                {
                    return;
                }


                xnode_cond = xnode.SelectSingleNode(this.xCondizioni_name);
                if (xnode_cond == null)
                {
                    return;
                }

                xnodeCC = null;
                ii = -1;

                string s_rnum = ccondizione.numero.ToString();

                string s_num = s_rnum;



                #region cerca_numero_condizione_nell_xml
                // The condition count is used later to accept only coefficient rows that have
                // exactly one cc entry per condition, since coefficients are matched to conditions
                // by position.
                int ccondizioniK = xnode_cond.SelectNodes("condizione").Count;
                foreach (XmlNode xnode1Q in xnode_cond.SelectNodes("condizione"))
                {
                    ii++;
                    xnode1 = xnode1Q;
                    if (xnode1.Attributes.GetNamedItem("numero") != null)
                    {
                        if (xnode1.Attributes.GetNamedItem("numero").Value == s_num)
                        {
                            xnodeCC = xnode1;
                            break;
                        }
                    }
                }

                if (xnodeCC == null)
                {
                    return;
                }

                #endregion

                string s_comb_num = "";

                #region aggiorna_durate_combinazioni

                // All type-0 combinations are recomputed, not only those that use the given
                // condition, and the count shown at the end reports all of them. Combinations of
                // other types, or whose coefficient row is missing or has a different length, are
                // left unchanged.
                foreach (XmlNode xnode1Q in xnode_comb.ChildNodes)
                {
                    num_durata = 0;

                    xnode1 = xnode1Q;
                    if (xnode1.Attributes.GetNamedItem("combinazione_tipo") != null &&
                        xnode1.Attributes.GetNamedItem("durata") != null &&
                        xnode1.Attributes.GetNamedItem("numero") != null)
                    {
                        if (xnode1.Attributes.GetNamedItem("combinazione_tipo").Value.Trim() == "0")
                        {
                            num_durata = clFunctionsGen.func_converti_string_to_int(xnode1.Attributes.GetNamedItem("durata").Value);

                            s_comb_num = xnode1.Attributes.GetNamedItem("numero").Value.Trim();

                            // The coefficient row is any child of the table whose numero attribute
                            // equals the combination number, whatever its element name.
                            xnode_coeff =
                            xnode2.SelectSingleNode("*[@numero='" + s_comb_num + "']");
                            if (xnode_coeff != null)
                            {
                                int xccc = xnode_coeff.SelectNodes("cc").Count;

                                if (xccc == ccondizioniK)
                                {

                                    ii = -1;

                                    num_durata_max = 0;

                                    // Example: cc values 1.3, 0, 1.5 with condition durations
                                    // parsed as 2, 5, 3 give a maximum of 3. The middle condition
                                    // is ignored because its coefficient is zero.
                                    foreach (XmlNode xnode_ccQ in xnode_coeff.SelectNodes("cc"))
                                    {
                                        ii++;
                                        double ccd = clFunctionsGen.func_converti_stringE_to_db(xnode_ccQ.InnerText);
                                        if (ccd != 0)
                                        {

                                            xnodeCC = xnode_cond.SelectNodes("condizione")[ii];

                                            if (xnodeCC.Attributes.GetNamedItem("durata") != null)
                                            {

                                                int dd = clFunctionsGen.carico_durata_get_from_str(xnodeCC.Attributes.GetNamedItem("durata").Value);

                                                if (dd > num_durata_max)
                                                {
                                                    num_durata_max = dd;
                                                }
                                            }
                                        }
                                    }

                                    ( (XmlElement)xnode1).SetAttribute( "durata", num_durata_max.ToString());

                                    if (CombinazioniCarichi != null)
                                    {
                                        // num_durata is reused here to hold the combination number
                                        // used to look up the in-memory combination. The counter
                                        // increases even when that lookup finds nothing.
                                        num_durata = clFunctionsGen.func_converti_string_to_int(s_comb_num);
                                        clCarico cc = clFunctionsGen.func_find_carico("", num_durata, ref CombinazioniCarichi);
                                        if (cc != null)
                                        {
                                            cc.durata = num_durata_max;
                                        }
                                        n_aggiornate++;
                                    }

                                }
                            }
                        }
                    }
                }//Foreach comb

                #endregion

                // The file is saved only after every combination has been processed; any exception
                // before this point leaves the file untouched and is shown in the dialog below.
                xmlDoc.Save(localFileXmlSwGenTemp);
                s = "Sono state aggiornate " + n_aggiornate.ToString() + " combinazioni di calcolo interessate dalla condizione di carico " + ccondizione.numero.ToString();
                MessageBox.Show(s, "combinazioni calcolo", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception e1)
            {
                string strvalue = "Impossibile creare la matrice dei coeff. di combinazione:\n" + e1.Message;
                MessageBox.Show(strvalue, "coeff. combinazione", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
            }


        }

        /// <summary>
        /// Writes one condition's duration into its condizione element in the working file, picked
        /// by the same type rule as above. Only an empty tipo_valore or "durata" changes anything;
        /// for any other value the file is loaded and saved back without edits. A missing file,
        /// condition or section ends the method silently.
        /// </summary>
        private void condizione_carico_update_xml(clCarico ccondizione, string tipo_valore)
        {

            string localFileXmlSwGenTemp = fileXmlSwGen_temp;

            if (frmMain.Progetto.stampe_import_tipo == 0)
            {
                localFileXmlSwGenTemp = fileXml;
            }


            if (!File.Exists(localFileXmlSwGenTemp))
            {
                return;
            }

            if (ccondizione == null)
            {
                return;
            }

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xnode, xnode1, xnode_cond;


            try
            {
                xmlDoc.Load(localFileXmlSwGenTemp);
                xnode = xmlDoc.SelectSingleNode("ROOT");

                if (xnode == null)
                {
                    return;
                }

                xnode_cond = xnode.SelectSingleNode(this.xCondizioni_name);
                if (xnode_cond == null)
                {
                    return;
                }

                xnode1 = xnode_cond.SelectSingleNode("condizione[@numero='" + ccondizione.numero.ToString() + "']");
                if (xnode1 == null)
                {
                    return;
                }

                // The duration is written as the integer held in ccondizione.durata.
                if (tipo_valore == "" || tipo_valore == "durata")
                {
                    ( (XmlElement)xnode1).SetAttribute( "durata", ccondizione.durata.ToString());
                }


                xmlDoc.Save(localFileXmlSwGenTemp);
            }
            catch (Exception e1)
            {
                string errore = "Impossibile aggiornare la condizione di carico:\n" + e1.Message;
                MessageBox.Show(errore, "update data", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Always reads fileXml, whatever the import type. For each in-memory combination, an
        /// idurata value under OUTPUT/DURATA_CARICO_COMBINAZIONI with the same numero replaces its
        /// duration. Example: combination 5 with idurata="3" ends with duration 3. The load is not
        /// inside a try block, so an exception from loading reaches the caller.
        /// </summary>
        private void verifica_durata_combinazioni_CDS()
        {
            XmlNode xnode, xnodetmp;
            XmlNode xnode1;
            string s;
            string localFileXml = fileXml;
            XmlDocument xmlDoc = new XmlDocument();
            int num_durata;

            if (!File.Exists(localFileXml))
            {
                return;
            }
            xmlDoc.Load(localFileXml);

            xnode = xmlDoc.SelectSingleNode("ROOT");
            if (xnode == null)
            {
                return;
            }

            xnodetmp = xnode.SelectSingleNode("OUTPUT/DURATA_CARICO_COMBINAZIONI");
            if (xnodetmp == null)
            {
                return;
            }


            foreach (clCarico c in CombinazioniCarichi)
            {

                xnode1 = xnodetmp.SelectSingleNode("combinazione[@numero='" + c.numero.ToString() + "']");
                if (xnode1 != null)
                {

                    if (xnode1.Attributes.GetNamedItem("idurata") != null)
                    {
                        s = xnode1.Attributes.GetNamedItem("idurata").Value;
                        // A failed conversion is ignored for that entry only: the combination
                        // keeps the duration it already had, and the loop continues.
                        try
                        {
                            num_durata = clFunctionsGen.func_converti_string_to_int(s);
                            c.durata = num_durata;
                        }
                        catch
                        {
                        }
                    }

                }
            }
        }


    }



}
