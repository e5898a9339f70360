/*
 * Builds the XML image of a platform-frame structure for saving. xml_write creates one element on
 * the caller's document and stores scalar settings on it as attributes. Most collections become a
 * container element whose children are the nodes each item returns from its own xml_write.
 * Sections are written in a fixed order, and a section code is updated before each one so a
 * failure can be reported by where it happened. A failing project wall is reported and skipped
 * while the save goes on; a failure anywhere else is reported and rethrown. The fixed-wire list is
 * capped at 500 entries.
 */
using System;
using System.Collections.Generic;
namespace ixraVel
{
    public partial class clStruttura_platform_frame
    {
        //************PROGETTI PLATFORM FRAME****************//
        public int numero;
        public int tipo;          //0 = TELAIO, 1 = TORRE
        //dati struttura
        public double fondazione_ca_cordolo_b;
        public double fondazione_ca_cordolo_h;
        public double fondazione_ca_cordolo_hdente;
        public double Wtot; // peso elementi struttura
        /// <summary>
        /// piano_attivo and q_fondazione on the next line are written among the analysis
        /// attributes, under their own names.
        /// </summary>
        public int piano_attivo;
        public double q_fondazione;
        public double dxf_h_colmo;
        /// <summary>
        /// Saved as attribute "dxfcasx"; dxf_colmo_alfa_dx on the next line is saved as "dxfcadx".
        /// </summary>
        public double dxf_colmo_alfa_sx;      //versione2.0.0.2_dxfcoprigiuntoxpensiline
        public double dxf_colmo_alfa_dx;      //versione2.0.0.2_dxfcoprigiuntoxpensiline
        /// <summary>
        /// Saved as attribute "q_a_opt"; quota_pavimento on the next line is saved as "q_pav".
        /// </summary>
        public int quota_aperture_opt; // 0: inizio altezze aperture su passo pareti / 1: inizio altezzea aperture su piano di riferimento;
        public double quota_pavimento; // quota riferimento superiore del piano di posa parete in FF;
        public int opt_calc_rig; // opzione per il calcolo della rigidezza: 0=FEM asolute / 1=relative
        public double b_pannello_collab; // spessore collaborazione pannello in condizioni limite in presenza di forze parallele e ortogonali;
        /// <summary>
        /// These IS_ settings are written as attributes under their own names in the IS block,
        /// after the IS_apertura child node.
        /// </summary>
        public int IS_copertura_timpano;
        public int IS_copertura_orditura;
        public int IS_solai_orditura;
        public int IS_priorita_pareti_ext;
        public int IS_priorita_pareti_int;
        public int IS_pareti_ext_intere; //indica se le pareti estreme nelle API devono essere allungate fino allo spigolo

        /// <summary>
        /// Every element is created through xDoc, so it belongs to the caller's document. The
        /// returned node is not attached to anything here, so the caller has to append it where it
        /// is wanted.
        /// </summary>
        public System.Xml.XmlNode xml_write(ref System.Xml.XmlDocument xDoc)
        {
            // Serializes the whole structure into one "Struttura_platform_frame" element built on
            // xDoc and returns that element. If a section fails part way, the error is shown and
            // then rethrown. Child collections become child elements and scalar settings become attributes.
            System.Xml.XmlNode xNode, nXml, nXml2;
            // Scratch text: it first holds the fixed-wire warning and is later reused for the
            // serialized P_colmo arrays.
            string sit_par = "";
            // TAG 
            xNode = xDoc.CreateElement("Struttura_platform_frame");

            //v 2.0.11.0
            ((System.Xml.XmlElement)xNode).SetAttribute("numero", this.numero.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("tipo", this.tipo.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("descrizione", this.descrizione);
            // A null tag is replaced on the object itself, not only in the output, so after a save
            // the field holds "" instead of null.
            if (this.tag == null) this.tag = "";
            ((System.Xml.XmlElement)xNode).SetAttribute("tag", this.tag);
            ((System.Xml.XmlElement)xNode).SetAttribute("parete_std_active_num", this.parete_std_active_num.ToString());

            // sit names the section being written. Each section sets it before touching its data,
            // so the outer catch reports the last section started. For example, a failure inside a
            // beam's xml_write shows "cod. travi".
            string sit = "pareti";
            try
            {
                //v 2.0.0.0 - pareti - ARCHIVIO
                nXml = xDoc.CreateElement("Pareti");
                xNode.AppendChild(nXml);
                foreach (clParete_PlatformFrame parete in this.Pareti)
                {
                    // This guard covers only one wall. It shows the wall's number and floor and
                    // moves on to the next wall. Because the throw happens before AppendChild,
                    // that wall's node is left out of the file, and no error reaches the caller
                    // for it.
                    try
                    {
                        nXml.AppendChild(parete.xml_write(ref xDoc));
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile salvare correttamente i dati della parete "
                            + parete.numero.ToString()
                            + " (piano "
                            + parete.piano.ToString()
                            + "):\n\n"
                            + ex.Message);
                    }
                }
                // From here on there is no per-item guard. A failing beam, column or any later
                // item goes straight to the outer catch and aborts the whole write.
                sit = "travi";
                nXml = xDoc.CreateElement("Travi");
                xNode.AppendChild(nXml);
                foreach (clTrave trave in this.Travi)
                {
                    nXml.AppendChild(trave.xml_write(ref xDoc));
                }
                sit = "pilastri";
                nXml = xDoc.CreateElement("Pilastri");
                xNode.AppendChild(nXml);
                // Columns are the same clTrave type as beams; only the container they are written
                // into tells them apart.
                foreach (clTrave pil in this.Pilastri)
                {
                    nXml.AppendChild(pil.xml_write(ref xDoc));
                }
                sit = "capriate";
                nXml = xDoc.CreateElement("Capriate");
                xNode.AppendChild(nXml);
                foreach (clCapriata capriata in this.Capriate)
                {
                    nXml.AppendChild(capriata.xml_write(ref xDoc));
                }
                sit = "piani";
                nXml = xDoc.CreateElement("Piani");
                xNode.AppendChild(nXml);
                foreach (clPiano piano in this.Piani)
                {
                    nXml.AppendChild(piano.xml_write(ref xDoc));
                }
                sit = "solai";
                nXml = xDoc.CreateElement("SolaiLegno");
                xNode.AppendChild(nXml);
                foreach (clSolaioLegno solaio in this.SolaiLegno)
                {
                    nXml.AppendChild(solaio.xml_write(ref xDoc));
                }
                sit = "fili";
                nXml = xDoc.CreateElement("Fili");
                xNode.AppendChild(nXml);
                {
                    // The warning uses the full count before the cap is applied. With 750 wires,
                    // the message quotes 750 and is shown modally before anything is written.
                    int ct = this.Fili.Count;
                    if (ct > 500)
                    {
                        sit_par = "Attenzione! E' presente un numero di fili fissi elevato e verranno salvati i dati relativi solo i primi 500 (di " + ct.ToString() + " totali).\n\nSe è stato effettuato un import dei dati da progetto esterno questo non avrà nessuna influenza.\n\nSe è stata modellata una struttura esplicitamente con questi fili fissi si consiglia di verificare i dati di input o contattare l'assistenza allo 06 5550 1234";
                        System.Windows.Forms.MessageBox.Show(sit_par, "warning fili fissi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                    // ct is reused as the running count, and the break comes after the append.
                    // With 750 wires exactly 500 nodes are written. With 500 or fewer, all are
                    // written and no warning appears, because the check is ct > 500.
                    ct = 0;
                    foreach (clFilo filo in this.Fili)
                    {
                        nXml.AppendChild(filo.xml_write(ref xDoc));
                        ct++;
                        if (ct >= 500) break;

                    }
                    sit = "nodi 3D";
                    nXml = xDoc.CreateElement("Nodi3D");
                    xNode.AppendChild(nXml);
                    foreach (clNodo3D nodo in this.Nodi3D)
                    {
                    }
                    sit = "IS";
                    // IS_apertura's own node is passed with a tag name to
                    // clFunctionsGen.func_xml_copia_nodo, and the node that call returns is what
                    // gets appended. The same pattern is used for parete_std,
                    // angolare_scorrimento, trave_tipo, pilastro_tipo and fondazione_ca.
                    nXml = clFunctionsGen.func_xml_copia_nodo(xDoc, "IS_apertura", IS_apertura.xml_write(ref xDoc), true, true, true, "");
                    xNode.AppendChild(nXml);

                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_apertura_esiste", this.IS_apertura_esiste.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_copertura_alfa", this.IS_copertura_alfa.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_copertura_orditura", this.IS_copertura_orditura.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_copertura_timpano", this.IS_copertura_timpano.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_copertura_genera_carichi", this.IS_copertura_genera_carichi.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_copertura_sporgenza", this.IS_copertura_sporgenza.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_copertura_spiovente", this.IS_copertura_spiovente.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_dimX", this.IS_dimX.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_dimY", this.IS_dimY.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_nparetiX", this.IS_nparetiX.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_nparetiY", this.IS_nparetiY.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_npiani", this.IS_npiani.ToString());

                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_parete_max_len", this.IS_parete_max_len.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_pareti_ext_intere", this.IS_pareti_ext_intere.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_priorita_pareti_ext", this.IS_priorita_pareti_ext.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_priorita_pareti_int", this.IS_priorita_pareti_int.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_solai_orditura", this.IS_solai_orditura.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_aperture_distanza_In", this.IS_aperture_distanza_In.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_aperture_numero", this.IS_aperture_numero.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("IS_aperture_passo", this.IS_aperture_passo.ToString());

                    //ARCHIVI
                    sit = "archivio pareti";
                    // Archived walls use the same type and writer as Pareti but have no per-item
                    // guard. A failing archived wall aborts the save, whereas a failing project
                    // wall is only skipped.
                    nXml = xDoc.CreateElement("archivio_pareti");
                    xNode.AppendChild(nXml);
                    foreach (clParete_PlatformFrame parete in this.archivio_pareti)
                    {
                        nXml.AppendChild(parete.xml_write(ref xDoc));
                    }
                    sit = "archivio TD";
                    nXml = xDoc.CreateElement("Archivio_tiedown");
                    xNode.AppendChild(nXml);
                    foreach (clPiastra piastra in this.Archivio_tiedown)
                    {
                        nXml.AppendChild(piastra.xml_write(ref xDoc));
                    }
                    sit = "archivio HD";
                    nXml = xDoc.CreateElement("Archivio_HoldDown");
                    xNode.AppendChild(nXml);
                    foreach (clBloccoPiastre blocco in this.Archivio_HoldDown)
                    {
                        nXml.AppendChild(blocco.xml_write(ref xDoc));
                    }
                    sit = "archivio AS";
                    nXml = xDoc.CreateElement("Archivio_Angolari_scorrimento");
                    xNode.AppendChild(nXml);
                    foreach (clBloccoPiastre blocco in this.Archivio_Angolari_scorrimento)
                    {
                        nXml.AppendChild(blocco.xml_write(ref xDoc));
                    }
                    sit = "archivio TIR";
                    nXml = xDoc.CreateElement("Archivio_tirafondi");
                    xNode.AppendChild(nXml);
                    foreach (clTirafondo tirafondo in this.Archivio_tirafondi)
                    {
                        nXml.AppendChild(tirafondo.xml_write(ref xDoc));
                    }
                    sit = "archivio CS";
                    nXml = xDoc.CreateElement("Archivio_connettori_scorrimento");
                    xNode.AppendChild(nXml);
                    // Sliding connectors are clTirafondo objects like Archivio_tirafondi; only the
                    // container name distinguishes the two archives.
                    foreach (clTirafondo tirafondo in this.Archivio_connettori_scorrimento)
                    {
                        nXml.AppendChild(tirafondo.xml_write(ref xDoc));
                    }
                    sit = "archivio CHD";
                    nXml = xDoc.CreateElement("Archivio_connettori_htd");
                    xNode.AppendChild(nXml);
                    foreach (clConnettore conn in this.Archivio_connettori_htd)
                    {
                        nXml.AppendChild(conn.xml_write(ref xDoc));
                    }
                    sit = "parete STD";
                    // parete_std, angolare_scorrimento, trave_tipo and pilastro_tipo are single
                    // objects, not lists. A null one throws a NullReferenceException on its
                    // xml_write call, and the outer catch reports its section code ("parete STD",
                    // "AS", "TTP" or "PILTD").
                    nXml2 = this.parete_std.xml_write(ref xDoc);
                    nXml = clFunctionsGen.func_xml_copia_nodo(xDoc, "parete_std", nXml2, true, true, true, "");
                    xNode.AppendChild(nXml);
                    sit = "AS";
                    // v 2.0.0.0
                    nXml2 = this.angolare_scorrimento.xml_write(ref xDoc);
                    nXml = clFunctionsGen.func_xml_copia_nodo(xDoc, "angolare_scorrimento", nXml2, true, true, true, "");
                    xNode.AppendChild(nXml);
                    // v 2.0.0.0
                    sit = "TTP";
                    nXml2 = this.trave_tipo.xml_write(ref xDoc);
                    nXml = clFunctionsGen.func_xml_copia_nodo(xDoc, "trave_tipo", nXml2, true, true, true, "");
                    xNode.AppendChild(nXml);
                    sit = "PILTD";
                    // v 3.13.5 - FIX - 20/09/18
                    nXml2 = this.pilastro_tipo.xml_write(ref xDoc);
                    nXml = clFunctionsGen.func_xml_copia_nodo(xDoc, "pilastro_tipo", nXml2, true, true, true, "");
                    xNode.AppendChild(nXml);
                    // Numeric attributes use plain ToString(), which follows the current culture.
                    // The decimal separator stored for doubles such as q or Wtot therefore depends
                    // on the regional settings active at save time.
                    sit = "PAR 1";
                    // Analisi
                    ((System.Xml.XmlElement)xNode).SetAttribute("q_opzione", this.q_opzione.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("q", this.q.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("q_sld", this.q_sld.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("q0", this.q0.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("kr", this.kr.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("regH", this.regH.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("regPianta", this.regPianta.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("Fh", clFunctionsGen.Array_to_string(this.Fh, "double", "|", 1));
                    ((System.Xml.XmlElement)xNode).SetAttribute("Wtot", this.Wtot.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("rbh_min", this.rbh_min.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("opt_calc_rig", this.opt_calc_rig.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("b_pannello_collab", this.b_pannello_collab.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("piano_attivo", this.piano_attivo.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("q_fondazione", this.q_fondazione.ToString());
                    // Disegno
                    ((System.Xml.XmlElement)xNode).SetAttribute("dxf_ug", this.dxf_ug.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("dxf_h_porta", this.dxf_h_porta.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("dxf_h_sottofinestra", this.dxf_h_sottofinestra.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("dxf_dist_fili_min", this.dxf_dist_fili_min.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("dxf_h_finestra", this.dxf_h_finestra.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("dxf_h_travi", this.dxf_h_travi.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("dxf_h_colmo", this.dxf_h_colmo.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("dxfcadx", this.dxf_colmo_alfa_dx.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("dxfcasx", this.dxf_colmo_alfa_sx.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("opt_fori_taglio_montanti", this.opt_fori_taglio_montanti.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("q_a_opt", this.quota_aperture_opt.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("q_pav", this.quota_pavimento.ToString());
                    // P_colmo_in and P_colmo_fin are each flattened by
                    // clFunctionsGen.Array_to_string into one attribute string, with "|" passed as
                    // the separator, as for Fh.
                    sit_par = clFunctionsGen.Array_to_string(this.P_colmo_in, "db", "|", 1);
                    ((System.Xml.XmlElement)xNode).SetAttribute("P_colmo_in", sit_par);
                    sit_par = clFunctionsGen.Array_to_string(this.P_colmo_fin, "db", "|", 1);
                    ((System.Xml.XmlElement)xNode).SetAttribute("P_colmo_fin", sit_par);
                    ((System.Xml.XmlElement)xNode).SetAttribute("Teta_max", Math.Round(this.Teta_max, 4).ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("Teta_print", this.Teta_print.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("stampa_voci", this.stampa_voci);

                    // converiglia di carico
                    sit = "CC";
                    // Load conditions are written before load combinations, each into its own
                    // container, with no guard per item.
                    nXml = xDoc.CreateElement("Condizioni_Carico");
                    xNode.AppendChild(nXml);
                    foreach (clCondizioneCarico carico in this.Condizioni_Carico)
                    {
                        nXml.AppendChild(carico.xml_write(ref xDoc));
                    }
                    sit = "CCB";
                    nXml = xDoc.CreateElement("Combinazioni_Carico");
                    xNode.AppendChild(nXml);
                    foreach (clCombinazioneCarico comb in this.Combinazioni_Carico)
                    {
                        nXml.AppendChild(comb.xml_write(ref xDoc));
                    }
                    // fondazione
                    sit = "FOND";
                    // The curb attributes set after this child node still land on the root element
                    // next to the earlier attributes. Their position in the code does not change
                    // where they sit relative to the child elements.
                    nXml2 = this.fondazione_ca.xml_write(ref xDoc);
                    nXml = clFunctionsGen.func_xml_copia_nodo(xDoc, "fondazione_ca", nXml2, true, true, true, "");
                    xNode.AppendChild(nXml);
                    ((System.Xml.XmlElement)xNode).SetAttribute("fcacb", this.fondazione_ca_cordolo_b.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("fcach", this.fondazione_ca_cordolo_h.ToString());
                    ((System.Xml.XmlElement)xNode).SetAttribute("fcachd", this.fondazione_ca_cordolo_hdente.ToString());
                }

            }
            catch (Exception ex)
            {
                // Any exception not caught per wall ends up here. The user is shown "sit" as the
                // section code, and the exception is then rethrown so the partly built node is
                // not returned.
                System.Windows.Forms.MessageBox.Show("Impossibile salvare i datid ella struttura: Err 866 (cod. " + sit + ") \n Contattare l'assistenza allo 06 5550 1234 o installare una versione aggiornata del software (menu '?')\n\n" + ex.Message);
                // The message box is modal, so the exception reaches the caller only after the
                // user dismisses it. throw; without an operand keeps the original stack trace.
                throw;
            }
            // The caller gets a node back only when every section outside the per-wall guard
            // was written.
            return xNode;
        }
    }
}
