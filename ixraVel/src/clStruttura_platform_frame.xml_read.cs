/*
 * Loads a platform-frame structure from an XML element into this partial class's fields and
 * catalogues, and returns a list of warning messages. xml_read first empties the component
 * catalogues and reads the header attributes, including tipo. It then reads the child collections
 * and the hold-down, sliding-angle, anchor and connector catalogues. After reading, it tops these
 * catalogues up with built-in entries when specific codes or numbers are absent. Scalar attributes
 * are read one at a time: a missing attribute keeps the current value, and a failed conversion
 * adds a message to the returned list. The local errore holds the current section's name, so the
 * outer catch can show it in a message box before the method returns the messages gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;


namespace ixraVel
{
    public partial class clStruttura_platform_frame
    {
        /// <summary>
        /// Reads the structure element xN and returns the accumulated messages. The list is never
        /// null, and an empty list means that no step recorded a problem. Walls, beams and floors
        /// add their own messages through AddRange, but the results of the other sub-readers are
        /// not collected. xN is expected to be an element: for other node kinds XmlNode.Attributes
        /// is null, so the first attribute lookup would throw into the outer catch.
        /// </summary>
        public List<string> xml_read(XmlNode xN)
        {
            // Scratch string reused in several places: it builds the code of a missing default
            // hold-down, holds the sliding angle's code, and holds the raw ridge point lists.
            string tmp;
            // Holds each optional single child node in turn. Every use checks it for null before
            // calling the matching sub-reader.
            XmlNode nd;
            List<string> rit = new List<string>();
            // Names the section being processed. It is reassigned before each section, so an
            // exception that escapes to the outer catch is reported with the last label set. For
            // example, an exception while reading a tie-down node is reported as "archivio
            // tie-down".
            string errore = "";
            try
            {
                // The catalogues are emptied first, so their contents come only from this XML and
                // from the defaults added further down. Pareti, Travi, Pilastri, Capriate, Piani,
                // Fili and the load condition and combination lists are not cleared here, so
                // entries read into them are appended to whatever they already hold.
                errore = "inizializzazione archivi";
                Archivio_tirafondi.Clear();
                Archivio_tiedown.Clear();
                archivio_pareti.Clear();
                Archivio_HoldDown.Clear();

                Archivio_piastre_taglio.Clear();
                Archivio_Angolari_scorrimento.Clear();
                Archivio_connettori_htd.Clear();
                Archivio_connettori_scorrimento.Clear();
                SolaiLegno.Clear();

                errore = "dati generali";
                // Every scalar attribute follows this pattern. An absent attribute leaves the
                // field unchanged. If the conversion throws, a generic message with the exception
                // text goes into rit and reading continues with the next attribute.
                if (xN.Attributes.GetNamedItem("numero") != null)
                {
                    try
                    {
                        numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                    }
                    catch (Exception err)
                    {
                        // The message text is the same for every attribute and does not name the
                        // attribute, so only err.Message tells apart failures from different
                        // fields.
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                // tipo must be read here, before the walls and the hold-down block, because each
                // wall's defaults and tipoPF are derived from it. A value of 2 also turns on the
                // WHTPLATE540 default, the TTN240 check and the shear-plate catalogue near the
                // end.
                if (xN.Attributes.GetNamedItem("tipo") != null)
                {
                    try
                    {
                        tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("descrizione") != null)
                {
                    try
                    {
                        descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("tag") != null)
                {
                    try
                    {
                        tag = xN.Attributes.GetNamedItem("tag").Value;
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }




                errore = "pareti";
                clParete_PlatformFrame par;
                // Each wall is first given the defaults for the current tipo, and then its own
                // node is read on top of them. If tipo was absent or failed to parse, the walls
                // use whatever value tipo already had.
                foreach (XmlNode nodoC in xN.SelectNodes("Pareti/parete_PF"))
                {
                    par = new clParete_PlatformFrame();
                    par.inizializza_default(tipo);
                    rit.AddRange(par.xml_read(nodoC));
                    Pareti.Add(par);
                }

                errore = "archivio pareti";
                clParete_PlatformFrame par2;
                // Catalogue walls are handled in the same way as the structure's walls, but they
                // go into archivio_pareti, which was emptied at the top.
                foreach (XmlNode nodoC in xN.SelectNodes("archivio_pareti/parete_PF"))
                {
                    par2 = new clParete_PlatformFrame();
                    par2.inizializza_default(tipo);
                    rit.AddRange(par2.xml_read(nodoC));
                    archivio_pareti.Add(par2);
                }






                errore = "archivio tie-down";
                if (xN.SelectNodes("Archivio_tiedown/piastra").Count > 0)
                {
                    Archivio_tiedown.Clear();
                }

                clPiastra attd;
                clPiastra old_attd;
                // Tie-down plates are read in document order. Each one is checked against entries
                // already in the catalogue before it is added.
                foreach (XmlNode nodoC in xN.SelectNodes("Archivio_tiedown/piastra"))
                {
                    attd = new clPiastra();
                    attd.xml_read(nodoC);

                    // func_find_piastra is asked for an entry with the same numero. If it returns
                    // one whose non-empty description matches, the old entry is removed and the
                    // new one takes its place. Otherwise the old entry moves to a fresh number
                    // from get_num_new_piastra and both are kept. Example: two nodes are both
                    // numbered 4, with descriptions "A" and "B"; the first one read is renumbered
                    // and the second keeps 4.
                    old_attd = clFunctionsGen.func_find_piastra("", attd.numero, ref Archivio_tiedown);
                    if (old_attd != null)
                    {
                        // An empty description never counts as a match. So two undescribed plates
                        // with the same number both stay, and the earlier one is renumbered.
                        if (old_attd.descrizione == attd.descrizione && attd.descrizione != "")
                        {
                            Archivio_tiedown.Remove(old_attd);
                        }
                        else
                        {
                            old_attd.numero = clFunctionsGen.get_num_new_piastra(ref Archivio_tiedown);
                        }
                    }

                    Archivio_tiedown.Add(attd);
                    // Hole data is computed for each plate as soon as it joins the catalogue, so
                    // every tie-down read here goes through tie_down_calcola_forature.
                    clFunctionsGen.tie_down_calcola_forature(attd);

                }


                errore = "archivio tirafondi";
                clTirafondo attirafondi;
                // Anchor bolts must be read before the hold-down block, because the default
                // hold-downs added below take anchors from Archivio_tirafondi by index.
                foreach (XmlNode nodoC in xN.SelectNodes("Archivio_tirafondi/tirafondo"))
                {
                    attirafondi = new clTirafondo();
                    attirafondi.xml_read(nodoC);

                    Archivio_tirafondi.Add(attirafondi);
                }

                // When the XML has no anchor bolt, the default catalogue is created and then
                // completed by archivio_tirafondi_integra, in that order. When the XML holds one
                // or two bolts, neither call runs, so the list can stay shorter than three
                // entries. This is the case the later Count > 2 checks guard against.
                if (Archivio_tirafondi.Count == 0)
                {
                    archivio_ancoraggi_crea_default();
                    archivio_tirafondi_integra();
                }



                errore = "archivio holdown";

                // att and att2 are reused: first for hold-down entries and duplicate lookups, and
                // later for sliding angles.
                clBloccoPiastre att;
                clBloccoPiastre att2;
                int tipoPF;
                // Set when any hold-down read from the XML has numero 101, whatever its code. If
                // none does, a generic entry numbered 101 is added after the loop.
                bool SIMPSON_HD720_integra = false;

                // One slot per required code, in this order: 199HD340, 199HD440, 199HD540 and
                // 199HD620. A slot is set to 1 when a read hold-down has exactly that code. Every
                // slot still at 0 after the loop gets a default entry.
                int[] titan_trovati_200_400_500_600 = new int[4];

              

                // tipoPF is 1 for tipo 2 and 0 otherwise. It is the variant passed to every
                // angolare_compila_dati call in this method. It is set here, and again inside the
                // loop, so that the defaults after the loop have it even when the XML holds no
                // hold-downs.
                tipoPF = 0;
                if (tipo == 2)
                {
                    tipoPF = 1;
                }
                // Collects the lowercased code of each hold-down read, each followed by "|", for
                // example "whtplate440|hdgen|". The plate checks after the loop search this
                // string.
                string codice_condfronte = "";

                foreach (XmlNode nodoC in xN.SelectNodes("Archivio_HoldDown/BloccoPiastre"))
                {
                    // Each node has its own try block. If one node fails, a message box is shown
                    // and the loop moves on to the next node. The entry is added before the later
                    // steps, so a failure in angolare_compila_dati or in the code checks leaves it
                    // in the catalogue, but its code is then missing from the tracking used to
                    // decide defaults.
                    try
                    {
                        att = new clBloccoPiastre();
                        att.xml_read(nodoC);

                        // Duplicate numbers are resolved as for tie-downs, but
                        // angolare_descrizione is compared. A non-matching old entry gets a new
                        // number from get_num_new_bloccoPiastra with 1.
                        att2 = clFunctionsGen.func_Find_bloccoPiastre("", att.numero, ref Archivio_HoldDown);
                        if (att2 != null)
                        {
                            if (att2.angolare_descrizione == att.angolare_descrizione && att.angolare_descrizione != "")
                            {
                                Archivio_HoldDown.Remove(att2);
                            }
                            else
                            {
                                att2.numero = clFunctionsGen.get_num_new_bloccoPiastra(ref Archivio_HoldDown, 1);
                            }
                        }

                        Archivio_HoldDown.Add(att);
                        tipoPF = 0;

                        if (tipo == 2)
                        {
                            tipoPF = 1;
                        }

                        // Connector data is rebuilt from angolare_codice and tipoPF when the
                        // stored connector-count array is null or has fewer than four items. For
                        // example, an entry saved with two values is refilled by
                        // angolare_compila_dati.
                        if (att.angolare_connettori_numero == null)
                        {
                            clFunctionsGen.angolare_compila_dati(ref att, att.angolare_codice, tipoPF);
                        }
                        if (att.angolare_connettori_numero.Length < 4)
                        {
                            clFunctionsGen.angolare_compila_dati(ref att, att.angolare_codice, tipoPF);
                        }



                        // The test is on the number, not the code: any entry numbered 101 stops
                        // the generic 101 default from being added.
                        if (att.numero == 101)
                        {
                            SIMPSON_HD720_integra = true;
                        }

                        if (att.angolare_codice == "199HD340")
                        {
                            titan_trovati_200_400_500_600[0] = 1;
                        }

                        if (att.angolare_codice == "199HD440")
                        {
                            titan_trovati_200_400_500_600[1] = 1;
                        }

                        if (att.angolare_codice == "199HD540")
                        {
                            titan_trovati_200_400_500_600[2] = 1;
                        }

                        if (att.angolare_codice == "199HD620")
                        {
                            titan_trovati_200_400_500_600[3] = 1;
                        }


                        // ToLower makes this tracking independent of how the stored codes are
                        // cased, which the lowercase searches for the plate codes rely on.
                        codice_condfronte = codice_condfronte + att.angolare_codice.ToLower() + "|";
                    }

                    catch (Exception)
                    {

                        // The box appears once for each failing node, so a file with several bad
                        // hold-down nodes shows several boxes while it loads.
                        MessageBox.Show("Impossibile legge i dati dell'holdown", "lettura archivio holdown", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }


                // integrazione dei dati mancanti dell'archivio holdown con i dati di default di Titan
                for (int iTitan = 0; iTitan < titan_trovati_200_400_500_600.Length; iTitan++)
                {
                    // Each missing code becomes a new entry numbered Count + 1 at the moment it is
                    // created. With 10 entries already present and two codes missing, they get 11
                    // and 12 in slot order. The entry's connector fields are reset, its data is
                    // filled from the code, and it is placed with disposizione 1 and Rz 90.
                    if (titan_trovati_200_400_500_600[iTitan] != 1)
                    {
                        att = new clBloccoPiastre();
                        att.numero = Archivio_HoldDown.Count + 1;
                        att.angolare_connettore_cemento = "";
                        att.angolare_db_id = 0;
                        // The code is built from the prefix plus the slot's suffix, so slot 2
                        // gives "199HD540" and slot 0 gives "199HD340".
                        tmp = "199HD";
                        if (iTitan == 0)
                        {
                            tmp += "340";
                        }
                        if (iTitan == 1)
                        {
                            tmp += "440";
                        }
                        if (iTitan == 2)
                        {
                            tmp += "540";
                        }
                        if (iTitan == 3)
                        {
                            tmp += "620";
                        }
                        clFunctionsGen.angolare_compila_dati(ref att, tmp, tipoPF);
                        // descrizione is copied from the angle description that
                        // angolare_compila_dati has just filled, so this assignment must come
                        // after that call.
                        att.descrizione = att.angolare_descrizione;
                        // The anchor at index 2 is taken only when the anchor-bolt catalogue has
                        // at least 3 entries; otherwise the anchor set by angolare_compila_dati
                        // is kept.
                        if (Archivio_tirafondi.Count > 2)
                        {
                            att.Ancoraggio.tirafondo = Archivio_tirafondi[2];
                        }
                        att.angolare_disposizione = 1;
                        att.angolare_Rz = 90;
                        Archivio_HoldDown.Add(att);
                    }
                }


                // verificare il  WHTPLATE 440
                if (codice_condfronte.Contains("whtplate440") == false)
                {
                    // WHTPLATE440 is added for every structure type when no read code contains it.
                    // Unlike the other defaults, it takes the first anchor bolt and disposizione
                    // 0, and it gets its number from get_num_new_bloccoPiastra rather than from
                    // Count + 1.
                    att = new clBloccoPiastre();
                    att.numero = clFunctionsGen.get_num_new_bloccoPiastra(ref Archivio_HoldDown, 1);
                    clFunctionsGen.angolare_compila_dati(ref att, "WHTPLATE440", tipoPF);
                    att.descrizione = att.angolare_descrizione;
                    att.Ancoraggio.tirafondo = Archivio_tirafondi[0];
                    att.angolare_disposizione = 0;
                    Archivio_HoldDown.Add(att);
                }

                // verificare il  WHTPLATE 540
                if (codice_condfronte.Contains("whtplate540") == false && tipo == 2)
                {
                    // WHTPLATE540 is added only for tipo 2, and again only when no read code
                    // contains it. It uses the third anchor bolt when the catalogue has one.
                    att = new clBloccoPiastre();
                    att.numero = clFunctionsGen.get_num_new_bloccoPiastra(ref Archivio_HoldDown, 1);
                    clFunctionsGen.angolare_compila_dati(ref att, "WHTPLATE540", tipoPF);
                    att.descrizione = att.angolare_descrizione;
                    if (Archivio_tirafondi.Count > 2)
                    {
                        att.Ancoraggio.tirafondo = Archivio_tirafondi[2];
                    }
                    att.angolare_disposizione = 0;
                    Archivio_HoldDown.Add(att);
                }



                // integrazione database ---------------

                // verificare holdown 101
                if (SIMPSON_HD720_integra == false)
                {
                    // Added only when no hold-down read from the XML had numero 101. It gets the
                    // HDgen data, the fixed number 101, disposizione 1 and Rz 90, and its
                    // description is copied from the filled angle description.
                    att = new clBloccoPiastre();
                    att.numero = 101;
                    att.angolare_connettore_cemento = "";
                    att.angolare_db_id = 0;
                    clFunctionsGen.angolare_compila_dati(ref att, "HDgen", tipoPF);
                    att.descrizione = att.angolare_descrizione;
                    // Like the Titan defaults above, this entry checks the catalogue size before
                    // taking the anchor at index 2. If the check fails, it keeps whatever anchor
                    // angolare_compila_dati set.
                    if (Archivio_tirafondi.Count > 2)
                    {
                        att.Ancoraggio.tirafondo = Archivio_tirafondi[2]; //versione 1.1.3.0
                    }
                    att.angolare_disposizione = 1;
                    att.angolare_Rz = 90;
                    Archivio_HoldDown.Add(att);
                }


                // end integrazione database -----------



                errore = "archivio angolari a scorrimento";
                if (xN.SelectNodes("Archivio_Angolari_scorrimento/BloccoPiastre").Count > 0)
                {
                    Archivio_Angolari_scorrimento.Clear();
                }

                // Sliding angles are read in document order and added straight away. An entry
                // whose tipo starts with "conness" is then relabelled "angolare". The list holds
                // the same object, so the catalogue sees the change. Each entry then goes through
                // the R23k helper, just as the single sliding angle does below.
                foreach (XmlNode nodoC in xN.SelectNodes("Archivio_Angolari_scorrimento/BloccoPiastre"))
                {
                    att2 = new clBloccoPiastre();
                    att2.xml_read(nodoC);
                    Archivio_Angolari_scorrimento.Add(att2);




                    if (att2.tipo.StartsWith("conness"))
                    {
                        att2.tipo = "angolare";
                    }

                    clFunctionsGen.angolare_TITAN_imposta_R23k(att2);
                }














                if (tipo == 2)
                {
                    // For tipo 2 the catalogue must hold a TTN240 angle. The search stops at the
                    // first match. When there is none, an angle is built from that code and
                    // numbered Count + 1; for example, it gets 3 when two angles were read.
                    att2 = null;
                    foreach (clBloccoPiastre blo in Archivio_Angolari_scorrimento)
                    {
                        if (blo.angolare_codice == "TTN240")
                        {
                            att2 = blo;
                            break;
                        }
                    }


                    if (att2 == null)
                    {
                        att2 = new clBloccoPiastre();
                        clFunctionsGen.angolare_compila_dati(ref att2, "TTN240", tipoPF);
                        att2.numero = Archivio_Angolari_scorrimento.Count + 1;
                        Archivio_Angolari_scorrimento.Add(att2);
                    }
                }





                errore = "angolare a scorrimento";
                // The single sliding angle is read only when its node exists. Otherwise
                // angolare_scorrimento keeps its current state and the R23k helper is not applied.
                nd = xN.SelectSingleNode("angolare_scorrimento");
                if (nd != null)
                {
                    angolare_scorrimento.xml_read(nd);
                    tmp = angolare_scorrimento.angolare_codice;

                    // The R23k helper runs only for codes starting with TCN, TCF, TTF, TTN or TTS.
                    // The two prefix groups do not overlap, so it runs at most once. Example:
                    // "TTS240" passes only the second test, and a code with any other prefix
                    // passes neither.
                    if (tmp.StartsWith("TCN") || tmp.StartsWith("TCF") || (tmp.StartsWith("TTF")))
                    {
                        clFunctionsGen.angolare_TITAN_imposta_R23k(angolare_scorrimento);

                    }



                    if (tmp.StartsWith("TTN") || tmp.StartsWith("TTS"))
                    {
                        clFunctionsGen.angolare_TITAN_imposta_R23k(angolare_scorrimento);

                    }
                }





                errore = "archivio connettori";
                // HTD connectors are read only when the container node is present. If
                // func_find_connettore already finds a connector with the same numero, the new one
                // is skipped, so the first node with a given number wins and later ones are
                // dropped.
                nd = xN.SelectSingleNode("Archivio_connettori_htd");
                if (nd != null)
                {
                    clConnettore connettore;
                    foreach (XmlNode nodoC in nd.SelectNodes("connettore"))
                    {
                        connettore = new clConnettore();
                        connettore.xml_read(nodoC);

                        if (clFunctionsGen.func_find_connettore("", connettore.numero, ref Archivio_connettori_htd) == null)
                        {
                            Archivio_connettori_htd.Add(connettore);

                            // Defaults are filled only for newly added connectors whose FaxkRk is
                            // 0. A description containing "anker" in any case, with tipo 1, gets
                            // chiodo_Anker_imposta. One containing "speciale", with tipo 2, gets
                            // vite_speciale_imposta. The tipo values differ, so at most one of the
                            // two applies, and a non-zero FaxkRk keeps the values that were read.
                            if (connettore.descrizione.ToLower().Contains("anker") && connettore.tipo == 1 && connettore.FaxkRk == 0)
                            {
                                connettore.chiodo_Anker_imposta();
                            }

                            if (connettore.descrizione.ToLower().Contains("speciale") && connettore.tipo == 2 && connettore.FaxkRk == 0)
                            {
                                connettore.vite_speciale_imposta();
                            }
                        }
                    }
                }





                errore = "archivio connettori scorrimento";
                clTirafondo connettore2;
                // Sliding connectors are stored as clTirafondo objects, in document order and
                // without any duplicate check.
                foreach (XmlNode nodoC in xN.SelectNodes("Archivio_connettori_scorrimento/tirafondo"))
                {
                    connettore2 = new clTirafondo();
                    connettore2.xml_read(nodoC);

                    Archivio_connettori_scorrimento.Add(connettore2);
                }

                // se non ci sono ancoranti nell'archivio carico un chimica
                if (Archivio_connettori_scorrimento.Count == 0)
                {
                    // The fallback catalogue has exactly one chemical anchor, numbered 1, with
                    // ancorante_tipo 1, d 12, Leff_ancoraggio 125, L 400, Hmin_cls 170, Tserr 0,
                    // ancorante_Nrd 17.1, ancorante_Vrd 18.6, acciaio_classe 8 and auto_L 0. It is
                    // built only when the XML holds no sliding-connector node.
                    connettore2 = new clTirafondo();
                    connettore2.numero = 1;
                    connettore2.ancorante_tipo = 1;
                    connettore2.d = 12;
                    connettore2.Leff_ancoraggio = 125;
                    connettore2.L = 400;
                    connettore2.Hmin_cls = 170;
                    connettore2.Tserr = 0;

                    connettore2.ancorante_Nrd = 17.1;
                    connettore2.ancorante_Vrd = 18.6;
                    connettore2.acciaio_classe = 8;

                    connettore2.prescrizioni = "calcestruzzo fessurato e non fessurato";
                    connettore2.nome = "M12 HIT-RE 500 con HIS-(R)N";
                    connettore2.descrizione = "M12 HIT-RE 500 con HIS-(R)N";
                    connettore2.ancorante_descr = "ancorante chimico Hilti : vedi scheda produttore";

                    connettore2.auto_L = 0;

                    Archivio_connettori_scorrimento.Add(connettore2);
                }


                errore = "parete standard";
                // Only the index of the active standard wall is read here. The parete_std object
                // itself is read further down from its own child node.
                if (xN.Attributes.GetNamedItem("parete_std_active_num") != null)
                {
                    try
                    {
                        parete_std_active_num = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("parete_std_active_num").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                errore = "travi";
                clTrave trv;
                // Beam messages are collected into rit. Pillars are also clTrave objects, but the
                // result of their read is ignored, so their messages do not reach the caller.
                foreach (XmlNode nodoC in xN.SelectNodes("Travi/trave"))
                {
                    trv = new clTrave();
                    rit.AddRange(trv.xml_read(nodoC));
                    Travi.Add(trv);
                }

                errore = "pilastri";
                clTrave trv2;
                foreach (XmlNode nodoC in xN.SelectNodes("Pilastri/trave"))
                {
                    trv2 = new clTrave();
                    trv2.xml_read(nodoC);
                    Pilastri.Add(trv2);
                }

                errore = "capriate";
                clCapriata cpr;
                foreach (XmlNode nodoC in xN.SelectNodes("Capriate/capriata"))
                {
                    cpr = new clCapriata();
                    cpr.xml_read(nodoC);
                    Capriate.Add(cpr);
                }

                errore = "piani";
                clPiano pian;
                // Floor messages are collected into rit, as wall and beam messages are.
                foreach (XmlNode nodoC in xN.SelectNodes("Piani/piano"))
                {
                    pian = new clPiano();
                    rit.AddRange(pian.xml_read(nodoC));
                    Piani.Add(pian);
                }

                errore = "solai legno";
                clSolaioLegno solai;
                // SolaiLegno was emptied at the top, so it ends up holding only the timber floors
                // from this XML.
                foreach (XmlNode nodoC in xN.SelectNodes("SolaiLegno/SolaioLegno"))
                {
                    solai = new clSolaioLegno();
                    solai.xml_read(nodoC);
                    SolaiLegno.Add(solai);
                }

                errore = "fili";
                clFilo flo;
                foreach (XmlNode nodoC in xN.SelectNodes("Fili/filo"))
                {
                    flo = new clFilo();
                    flo.xml_read(nodoC);
                    Fili.Add(flo);
                }
                errore = "nodi 3D";
                // Nodi3D is cleared, and the nodes read here are appended to it.
                Nodi3D.Clear();
                clNodo3D fladr;
                foreach (XmlNode nodoC in xN.SelectNodes("Nodi3D/nodo3D"))
                {
                    fladr = new clNodo3D();
                    fladr.xml_read(nodoC);
                    Nodi3D.Add(fladr);
                }






                errore = "voci stampa";
                // A failure here is swallowed without a message, and stampa_voci keeps its earlier
                // value.
                if (xN.Attributes.GetNamedItem("stampa_voci") != null)
                {
                    try
                    {
                        stampa_voci = xN.Attributes.GetNamedItem("stampa_voci").Value;
                    }
                    catch (Exception)
                    {
                    }
                }

                errore = "Parametri import da dxf";
                // IS_apertura is treated as required. If its node is missing, a message naming the
                // structure number read at the top is added, and the IS_apertura object keeps its
                // current values.
                nd = xN.SelectSingleNode("IS_apertura");
                if (nd == null)
                {
                    rit.Add("Impossibile leggere i dati della struttura " + numero.ToString());
                }
                else
                {
                    IS_apertura.xml_read(nd);
                }

                // The IS_ settings that follow are optional attributes. Integers are parsed with
                // func_converti_string_to_int and doubles with func_converti_string_to_db, and
                // each failure adds the generic message.
                if (xN.Attributes.GetNamedItem("IS_apertura_esiste") != null)
                {
                    try
                    {
                        IS_apertura_esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_apertura_esiste").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }


                if (xN.Attributes.GetNamedItem("IS_aperture_numero") != null)
                {
                    try
                    {
                        IS_aperture_numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_aperture_numero").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_aperture_distanza_In") != null)
                {
                    try
                    {
                        IS_aperture_distanza_In = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("IS_aperture_distanza_In").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_aperture_passo") != null)
                {
                    try
                    {
                        IS_aperture_passo = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("IS_aperture_passo").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }


                if (xN.Attributes.GetNamedItem("IS_copertura_alfa") != null)
                {
                    try
                    {
                        IS_copertura_alfa = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("IS_copertura_alfa").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_copertura_orditura") != null)
                {
                    try
                    {
                        IS_copertura_orditura = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_copertura_orditura").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_copertura_timpano") != null)
                {
                    try
                    {
                        IS_copertura_timpano = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_copertura_timpano").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_copertura_genera_carichi") != null)
                {
                    try
                    {
                        IS_copertura_genera_carichi = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_copertura_genera_carichi").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_copertura_sporgenza") != null)
                {
                    try
                    {
                        IS_copertura_sporgenza = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("IS_copertura_sporgenza").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_copertura_spiovente") != null)
                {
                    try
                    {
                        IS_copertura_spiovente = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("IS_copertura_spiovente").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_dimX") != null)
                {
                    try
                    {
                        IS_dimX = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("IS_dimX").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_dimY") != null)
                {
                    try
                    {
                        IS_dimY = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("IS_dimY").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_nparetiX") != null)
                {
                    try
                    {
                        IS_nparetiX = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_nparetiX").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_nparetiY") != null)
                {
                    try
                    {
                        IS_nparetiY = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_nparetiY").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_npiani") != null)
                {
                    try
                    {
                        IS_npiani = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_npiani").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_parete_max_len") != null)
                {
                    try
                    {
                        IS_parete_max_len = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("IS_parete_max_len").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_pareti_ext_intere") != null)
                {
                    try
                    {
                        IS_pareti_ext_intere = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_pareti_ext_intere").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_pareti_ext_intere") != null)
                {
                    try
                    {
                        IS_pareti_ext_intere = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_pareti_ext_intere").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }



                if (xN.Attributes.GetNamedItem("IS_priorita_pareti_ext") != null)
                {
                    try
                    {
                        IS_priorita_pareti_ext = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_priorita_pareti_ext").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_priorita_pareti_int") != null)
                {
                    try
                    {
                        IS_priorita_pareti_int = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_priorita_pareti_int").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("IS_solai_orditura") != null)
                {
                    try
                    {
                        IS_solai_orditura = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("IS_solai_orditura").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }




                errore = "parete standard";
                // parete_std is required in the same way as IS_apertura and adds the identical
                // message. When both nodes are missing, rit holds the same text twice.
                nd = xN.SelectSingleNode("parete_std");
                if (nd == null)
                {
                    rit.Add("Impossibile leggere i dati della struttura " + numero.ToString());
                }
                else
                {
                    parete_std.xml_read(nd);
                }

                errore = "trave tipo";
                nd = xN.SelectSingleNode("trave_tipo");
                // The beam and pillar templates are optional. A missing node leaves each template
                // as it was, and no message is added.
                if (nd != null)
                {
                    trave_tipo.xml_read(nd);
                }

                errore = "pilastro tipo";
                nd = xN.SelectSingleNode("pilastro_tipo");
                if (nd != null)
                {
                    pilastro_tipo.xml_read(nd);
                }

                // piano_attivo is read as an integer and is not checked against the number of
                // floors read above.
                if (xN.Attributes.GetNamedItem("piano_attivo") != null)
                {
                    try
                    {
                        piano_attivo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("piano_attivo").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("q_fondazione") != null)
                {
                    try
                    {
                        q_fondazione = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("q_fondazione").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("q") != null)
                {
                    try
                    {
                        q = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("q").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("q_sld") != null)
                {
                    try
                    {
                        q_sld = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("q_sld").Value);
                        // A non-positive value is replaced by 1 after parsing. For example, "0"
                        // and "-2" both give 1, while "1.5" is kept. A value that fails to parse
                        // leaves q_sld unchanged and adds the message.
                        if (q_sld <= 0)
                        {
                            q_sld = 1;
                        }
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("q0") != null)
                {
                    try
                    {
                        q0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("q0").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("regH") != null)
                {
                    try
                    {
                        regH = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("regH").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }
                if (xN.Attributes.GetNamedItem("regPianta") != null)
                {
                    try
                    {
                        regPianta = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("regPianta").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("kr") != null)
                {
                    try
                    {
                        kr = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("kr").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("q_opzione") != null)
                {
                    try
                    {
                        q_opzione = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("q_opzione").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }




                // The DXF import settings are doubles read with func_converti_string_to_db. Most
                // of them report failures in rit.
                if (xN.Attributes.GetNamedItem("dxf_ug") != null)
                {
                    try
                    {
                        dxf_ug = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf_ug").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                // Unlike its neighbours, a failure here is swallowed without a message, as it is
                // for dxfcadx, dxfcasx, P_colmo_in and P_colmo_fin.
                if (xN.Attributes.GetNamedItem("dxf_dist_fili_min") != null)
                {
                    try
                    {
                        dxf_dist_fili_min = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf_dist_fili_min").Value);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (xN.Attributes.GetNamedItem("dxf_h_porta") != null)
                {
                    try
                    {
                        dxf_h_porta = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf_h_porta").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("dxf_h_sottofinestra") != null)
                {
                    try
                    {
                        dxf_h_sottofinestra = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf_h_sottofinestra").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("dxf_h_finestra") != null)
                {
                    try
                    {
                        dxf_h_finestra = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf_h_finestra").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("dxf_h_travi") != null)
                {
                    try
                    {
                        dxf_h_travi = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf_h_travi").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("dxf_h_colmo") != null)
                {
                    try
                    {
                        dxf_h_colmo = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf_h_colmo").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                // The attribute names are shorter than the field names: dxfcadx feeds
                // dxf_colmo_alfa_dx and dxfcasx feeds dxf_colmo_alfa_sx. A rename on either side
                // must keep this mapping.
                if (xN.Attributes.GetNamedItem("dxfcadx") != null)
                {
                    try
                    {
                        dxf_colmo_alfa_dx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxfcadx").Value);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (xN.Attributes.GetNamedItem("dxfcasx") != null)
                {
                    try
                    {
                        dxf_colmo_alfa_sx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxfcasx").Value);
                    }
                    catch (Exception)
                    {
                    }
                }



                if (xN.Attributes.GetNamedItem("P_colmo_in") != null)
                {
                    try
                    {
                        // The value is a "|"-separated list of numbers, for example "0|2.5|3.1".
                        // It is parsed by Array_db_from_str with the flag true, and the array is
                        // then passed to array_db_reduce_to_limits with 3. If the second call
                        // throws, P_colmo_in already holds the newly parsed array.
                        tmp = xN.Attributes.GetNamedItem("P_colmo_in").Value;
                        char[] alp = { '|' };

                        this.P_colmo_in = clFunctionsGen.Array_db_from_str(tmp, alp, true);
                        clFunctionsGen.array_db_reduce_to_limits(P_colmo_in, 3);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (xN.Attributes.GetNamedItem("P_colmo_fin") != null)
                {
                    try
                    {
                        // The end ridge point is handled exactly like the start ridge point, with
                        // the same separator and the same limit argument.
                        tmp = xN.Attributes.GetNamedItem("P_colmo_fin").Value;
                        char[] alp = { '|' };
                        this.P_colmo_fin = clFunctionsGen.Array_db_from_str(tmp, alp, true);
                        clFunctionsGen.array_db_reduce_to_limits(P_colmo_fin, 3);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (xN.Attributes.GetNamedItem("opt_fori_taglio_montanti") != null)
                {
                    try
                    {
                        opt_fori_taglio_montanti = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("opt_fori_taglio_montanti").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                // More short names: q_a_opt feeds quota_aperture_opt and is an integer, while
                // q_pav feeds quota_pavimento and is a double.
                if (xN.Attributes.GetNamedItem("q_a_opt") != null)
                {
                    try
                    {
                        quota_aperture_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("q_a_opt").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }
                if (xN.Attributes.GetNamedItem("q_pav") != null)
                {
                    try
                    {
                        quota_pavimento = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("q_pav").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }
                if (xN.Attributes.GetNamedItem("rbh_min") != null)
                {
                    try
                    {
                        rbh_min = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("rbh_min").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("opt_calc_rig") != null)
                {
                    try
                    {
                        opt_calc_rig = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("opt_calc_rig").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }


                if (xN.Attributes.GetNamedItem("b_pannello_collab") != null)
                {
                    try
                    {
                        b_pannello_collab = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("b_pannello_collab").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }





                errore = "condizioni di carico";
                clCondizioneCarico ncc;
                // Load conditions and combinations are appended to their lists in document order.
                // The results of their reads are not collected into rit.
                foreach (XmlNode nodoC in xN.SelectNodes("Condizioni_Carico/condizione_carico"))
                {
                    ncc = new clCondizioneCarico();
                    ncc.xml_read(nodoC);
                    Condizioni_Carico.Add(ncc);
                }

                errore = "combinazioni di carico";
                clCombinazioneCarico ccc;
                foreach (XmlNode nodoC in xN.SelectNodes("Combinazioni_Carico/combinazione_carico"))
                {
                    ccc = new clCombinazioneCarico();
                    ccc.xml_read(nodoC);
                    Combinazioni_Carico.Add(ccc);
                }

                errore = "fondazione c.a.";
                // The foundation object is read only when its node exists. The curb attributes
                // that follow map fcacb to fondazione_ca_cordolo_b, fcach to
                // fondazione_ca_cordolo_h, and fcachd to fondazione_ca_cordolo_hdente, which is
                // parsed as an integer while the other two are doubles.
                nd = xN.SelectSingleNode("fondazione_ca");
                if (nd != null)
                {
                    fondazione_ca.xml_read(nd);
                }

                if (xN.Attributes.GetNamedItem("fcacb") != null)
                {
                    try
                    {
                        fondazione_ca_cordolo_b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fcacb").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("fcach") != null)
                {
                    try
                    {
                        fondazione_ca_cordolo_h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fcach").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("fcachd") != null)
                {
                    try
                    {
                        fondazione_ca_cordolo_hdente = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("fcachd").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }




                errore = "dati Teta";
                // Teta_print is read as an integer and Teta_max as a double. Each follows the
                // usual pattern of keeping the current value when the attribute is absent.
                if (xN.Attributes.GetNamedItem("Teta_print") != null)
                {
                    try
                    {
                        Teta_print = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Teta_print").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }


                if (xN.Attributes.GetNamedItem("Teta_max") != null)
                {
                    try
                    {
                        Teta_max = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Teta_max").Value);
                    }
                    catch (Exception err)
                    {
                        rit.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }

                errore = "creazione archivio piastre taglio";

                // versione 1.3.9_217 : problema nel caricamento di alcune strutture 21/11/2017
                if (tipo == 2 && Archivio_piastre_taglio.Count > 0)
                {
                    // The shear-plate catalogue is built only for tipo 2. It was emptied at the
                    // top, so this first branch runs only if a call made since then has filled it.
                    // A non-empty list passes mode 1 to struttura_crea_archivio_piastre_taglio,
                    // and an empty one passes mode 0.
                    clFunctionsGen.struttura_crea_archivio_piastre_taglio(this, 1, "");
                }

                errore = "creazione archivio piastre taglio (2)";
                // This second check reads Count after the first call, so it sees whatever that
                // call left. For any other tipo the catalogue stays as it was after the top of the
                // method.
                if (tipo == 2 && Archivio_piastre_taglio.Count == 0)
                {
                    clFunctionsGen.struttura_crea_archivio_piastre_taglio(this, 0, ""); // forza la creazione del nuovo archivio piastre
                }


                errore = "creazione archivio archivio connettori HTD";
                // The HTD connector catalogue is generated only when reading left it empty. This
                // happens when its container node is absent or has no connector children, and it
                // applies to every tipo.
                if (Archivio_connettori_htd.Count == 0)
                {
                    clFunctionsGen.struttura_crea_archivio_connettori_htd(this);
                }




            }
            catch (Exception)
            {
                // Any exception not handled by an inner try ends the read at that point. The
                // remaining sections are skipped, values already assigned stay, and a message box
                // shows the errore label with the text from string_get_message_assistenza(1).
                MessageBox.Show("Errore in fase di lettura dati della struttura: fase " + errore + "\n\n" + clFunctionsGen.string_get_message_assistenza(1), "lettura dati struttura", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // rit is returned on both paths. A failure caught by the outer catch is reported only
            // through the message box, not as an entry in rit.
            return rit;
        }



    }
}
