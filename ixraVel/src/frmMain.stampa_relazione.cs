/*
 * Builds calculation reports as XML trees and renders them to RTF. The builders fill an XmlNode (a
 * joint's xStampa, the structure's xStampa, or a fresh "STAMPA" root) with "testo", "tabella",
 * "img", "breakPage" and "file" elements. stampa_report_RTF then walks those elements in order,
 * writes each into a DW.RtfWriter document, saves it and opens the file. A joint's xStampa is
 * cleared and rebuilt by stampa_xml_verifica_unione before each print. The multi-joint and truss
 * reports deep-copy per-item nodes into their own document, and the bill of quantities sums each
 * wall's items into the structure's computo before printing them as one table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DW.RtfWriter;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region relazioni di calcolo

        /// <summary>
        /// Writes a report built as XML ("testo", "tabella", "img", "breakPage", "file" children)
        /// to an RTF file in the root's "dir" folder (else the reports folder), named by the
        /// root's "filename" attribute, and opens it. "no-header" leaves out the page header.
        /// Returns the file written, or "".
        /// </summary>
        private string stampa_report_RTF(string opt, XmlNode xStampa)
        {
            // A null root returns "", the same result as a failed save.
            if (xStampa == null) return "";
            string nome = "Relazione_di_calcolo.rtf";
            // Attributes is null on non-element nodes, hence the guard. A blank filename keeps the
            // default name. The extension test is case-insensitive: "Relazione_unione_3" becomes
            // "Relazione_unione_3.rtf", while "X.RTF" is kept as is.
            XmlNode a = xStampa.Attributes == null ? null : xStampa.Attributes.GetNamedItem("filename");
            if (a != null && a.Value.Trim() != "") nome = a.Value.Trim();
            if (!nome.ToLower().EndsWith(".rtf")) nome += ".rtf";
            string dir = DirSaveRelazioni;
            // The folder is chosen in this order: an existing "dir" attribute, then
            // DirSaveRelazioni if it exists, then Progetto.DirWork if it exists, otherwise DirDoc,
            // whose existence is not checked.
            XmlNode d = xStampa.Attributes == null ? null : xStampa.Attributes.GetNamedItem("dir");
            if (d != null && Directory.Exists(d.Value)) dir = d.Value;
            if (dir == null || !Directory.Exists(dir)) dir = Directory.Exists(Progetto.DirWork) ? Progetto.DirWork : DirDoc;
            string filename = Path.Combine(dir, nome);

            // Page setup from the general print settings is applied before any content is added.
            RtfDocument doc = new RtfDocument(PaperSize.A4, PaperOrientation.Portrait, Lcid.Italian);
            StampaSetting_Gen.imposta_doc(ref doc);
            // This single font is passed to every table of the report.
            FontDescriptor font = StampaSetting_Gen.font.font;
            // The footer sits inside this block, so "no-header" drops both header and footer. The
            // header reads SwTitle + " - " + the project title, or "relazione di calcolo" when the
            // title is empty.
            if (opt != "no-header")
            {
                // This scratch document only builds "testo" nodes, so the header and footer go
                // through the same routine as body text; the last argument selects the target.
                XmlDocument xd = new XmlDocument();
                XmlNode h = xd.CreateElement("testo");
                h.InnerText = SwTitle + " - " + (Progetto.titolo != "" ? Progetto.titolo : "relazione di calcolo");
                ((XmlElement)h).SetAttribute("class", "p");
                stampa_rtf_insert_testo(h, ref doc, "header");
                if (StampaSetting_Gen.footer_utente != "")
                {
                    XmlNode f = xd.CreateElement("testo");
                    f.InnerText = StampaSetting_Gen.footer_utente;
                    ((XmlElement)f).SetAttribute("class", "p");
                    stampa_rtf_insert_testo(f, ref doc, "footer");
                }
            }
            // Only element children are printed, and names outside the switch are ignored. Each
            // element has its own try, so one failing element is skipped and the rest still print;
            // the error is shown only in modeTest.
            foreach (XmlNode x in xStampa.ChildNodes)
            {
                if (x.NodeType != XmlNodeType.Element) continue;
                try
                {
                    switch (x.Name)
                    {
                        case "testo":
                            stampa_rtf_insert_testo(x, ref doc, "");
                            break;
                        case "tabella":
                            stampa_rtf_tabella(ref doc, x, font, "");
                            // An empty paragraph after each table separates it from the next
                            // content.
                            doc.addParagraph();
                            break;
                        case "img":
                            // An "img" element without an "img" path attribute prints nothing.
                            XmlNode img = x.Attributes.GetNamedItem("img");
                            if (img != null) stampa_rtf_insertImg(img.Value, ref doc, 0, Align.Center);
                            break;
                        case "breakPage":
                            // An empty paragraph flagged StartNewPage forces the following content
                            // onto a new page.
                            doc.addParagraph().StartNewPage = true;
                            break;
                        case "file":
                            stampa_rtf_insert_file(x, ref doc, "");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    if (modeTest) MessageBox.Show("Errore nella stampa dell'elemento " + x.Name + ":\n" + ex.Message);
                }
            }
            try
            {
                // If the save fails, an error is shown and "" is returned, so no file is opened.
                doc.save(filename);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile scrivere la relazione " + filename + ":\n" + ex.Message, "stampa relazione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
            // Only "nomsg" suppresses opening the file; "no-header" still opens it. Failures to
            // launch the associated program are ignored.
            if (opt != "nomsg")
            {
                try { System.Diagnostics.Process.Start(filename); } catch { }
            }
            return filename;
        }

        /// <summary>
        /// Builds the report of a joint in its xStampa: intro, heading card, references, input
        /// data (general data, partial factors, timber, members, connectors, load combinations),
        /// drawings, check tables made during the check (xStampaExtra) and the check messages.
        /// </summary>
        private void stampa_xml_verifica_unione(ref clUnione unione)
        {
            if (unione == null) return;
            // The check is rerun when automatic checking is on or no stored results exist, so the
            // messages printed below come from a completed check.
            if (VerificaAutomatica || unione.xVerifiche == null || unione.xVerifiche.ChildNodes.Count == 0)
                verifica_geometria_unione(unione, ref VD1);
            // RemoveAll drops children and attributes, so printing twice does not duplicate
            // sections. The title and filename are therefore set again afterwards.
            unione.xStampa.RemoveAll();
            ((XmlElement)unione.xStampa).SetAttribute("titolo", "unione " + unione.numero.ToString() + " - " + unione.descrizione);
            ((XmlElement)unione.xStampa).SetAttribute("filename", "Relazione_unione_" + unione.numero.ToString() + ".rtf");
            XmlNode x = unione.xStampa;
            // These three sections are outside the try below, so an exception in them leaves this
            // method and no report is produced.
            stampa_xml_Intro(ref unione, ref x);
            stampa_xml_scheda_tipo_unione(ref unione, ref x);
            stampa_xml_Riferimenti(ref unione, ref x);
            try
            {
                // One try covers all the input-data sections. A failure skips the remaining ones,
                // but the drawings and checks still follow.
                stampa_xml_dati_generali(ref unione, ref x);
                stampa_xml_dati_generali_Coeff_parziali(ref unione, ref x);
                stampa_xml_tabella_materiali_legno(null, unione.travi, ref x, true, unione.LC, unione.FC);
                stampa_xml_dati_travi(ref unione, unione.travi, ref x);
                stampa_xml_dati_connettori(ref unione, ref unione.bulloni, ref x);
                stampa_xml_tab_combinazioni_carico(ref unione, ref x, false);
            }
            catch (Exception ex)
            {
                if (modeTest) MessageBox.Show("Errore nella stampa dei dati dell'unione " + unione.numero.ToString() + ":\n" + ex.Message);
            }
            // Drawing errors are swallowed silently.
            try { stampa_xml_img_nodo(ref unione, ref x, 0, new string[0]); } catch { }
            // ImportNode(n, true) deep-copies each extra node into unione.XmlDoc, leaving
            // xStampaExtra itself unchanged.
            if (unione.xStampaExtra != null)
                foreach (XmlNode n in unione.xStampaExtra.ChildNodes)
                    x.AppendChild(unione.XmlDoc.ImportNode(n, true));
            stampa_xml_addText("VERIFICHE", ref x, "", "H2");
            if (unione.xVerifiche != null)
            {
                foreach (XmlNode n in unione.xVerifiche.ChildNodes)
                {
                    // A "messaggio" becomes an optional H3 from its "titolo" plus a paragraph.
                    // "tabella"/"table" nodes are copied, and any other node is dropped.
                    if (n.Name == "messaggio")
                    {
                        XmlNode t = n.Attributes.GetNamedItem("titolo");
                        if (t != null && t.Value != "") stampa_xml_addText(t.Value, ref x, "", "H3");
                        stampa_xml_addText(n.InnerText, ref x, "", "p");
                    }
                    else if (n.Name == "tabella" || n.Name == "table")
                        x.AppendChild(unione.XmlDoc.ImportNode(n, true));
                }
            }
        }

        /// <summary>
        /// Calculation report: the current joint, or the structure (with the options "sierc",
        /// "opengenio", "giudiziomotivato" of the structure report).
        /// </summary>
        private void stampa_relazione(string opt)
        {
            // In structure mode the structure report takes priority over a selected joint. Any opt
            // other than "opengenio" and "giudiziomotivato" goes to the general structure report.
            if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
            {
                if (opt == "opengenio") { stampa_xml_relazione_struttura_opengenio(StampaSetting_Gen.stampaPF_voci, "rtf"); return; }
                if (opt == "giudiziomotivato") { stampa_xml_relazione_struttura_giudiziomotivato(opt); return; }
                stampa_xml_relazione_struttura(StampaSetting_Gen.stampaPF_voci);
                return;
            }
            if (UnioneGlob == null)
            {
                MessageBox.Show("Nessuna unione selezionata.", "stampa relazione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The joint's report is rebuilt first, because stampa_report_RTF only renders what
            // xStampa already holds.
            stampa_xml_verifica_unione(ref UnioneGlob);
            stampa_report_RTF("", UnioneGlob.xStampa);
        }

        /// <summary>One report with every joint marked for printing.</summary>
        private void stampa_relazione_nodi_unica()
        {
            // A separate document receives copies, so each joint's own xStampa stays intact.
            XmlDocument xd = new XmlDocument();
            XmlElement root = xd.CreateElement("STAMPA");
            xd.AppendChild(root);
            root.SetAttribute("filename", "Relazione_unioni.rtf");
            root.SetAttribute("titolo", "relazione di calcolo unioni");
            int n = 0;
            foreach (clUnione u in unioni)
            {
                // Joints with stampa_relazione == 0 are left out.
                if (u.stampa_relazione == 0) continue;
                // A foreach iteration variable cannot be passed by ref, hence the local copy.
                clUnione uu = u;
                stampa_xml_verifica_unione(ref uu);
                // n counts the joints printed so far, so a break precedes every joint but the
                // first. With three marked joints the order is joint, break, joint, break, joint.
                if (n > 0) root.AppendChild(xd.CreateElement("breakPage"));
                // Only children are imported. Each joint's filename and titolo attributes are not
                // copied, so the file stays "Relazione_unioni.rtf".
                foreach (XmlNode c in uu.xStampa.ChildNodes) root.AppendChild(xd.ImportNode(c, true));
                n++;
            }
            // If no joint was marked, nothing is written.
            if (n == 0)
            {
                MessageBox.Show("Nessuna unione da stampare.", "stampa relazione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (UnioneGlob != null) disegna_unione(UnioneGlob);
            stampa_report_RTF("", root);
        }

        /// <summary>Report of the trusses (all, or the current one for mode 1).</summary>
        private void stampa_relazione_capriate(int mode)
        {
            // Printing requires Auth == 1 and also either Auth_CP == 1 or Auth_extra_TA != 0;
            // otherwise a warning is shown.
            if (Auth != 1 || (Auth_CP != 1 && Auth_extra_TA == 0))
            {
                string warn = "Attenzione! Le stampe delle verifiche delle capriate non sono abilitate senza l'attivazione ";
                warn = warn + "del modulo EXTRA (capriate, travi su più appoggi, telai in legno, travi a sezione variabile...).\n\n";
                warn = warn + clFunctionsGen.string_get_message_assistenza(1);
                MessageBox.Show(warn, "Stampe verifiche capriate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            List<clCapriata> lista = capriate;
            // Mode 1 without a current truss falls back to the full list; an empty list returns
            // silently.
            if (mode == 1 && Capriata_glob != null) lista = new List<clCapriata> { Capriata_glob };
            if (lista.Count == 0) return;
            // When no structure exists, an empty clStruttura_platform_frame is passed to the
            // helper.
            clStruttura_platform_frame s = struttura_platformframe ?? new clStruttura_platform_frame();
            clStampaSetting ss = StampaSetting_Gen;
            XmlDocument xd = new XmlDocument();
            XmlElement root = xd.CreateElement("STAMPA");
            xd.AppendChild(root);
            root.SetAttribute("filename", "Relazione_capriate.rtf");
            string file = clFunctionStampa.stampa_xml_verifiche_capriate(ref lista, ref s, ref Progetto, ref ss, "all", ref VD1, ref VD2, DirTmp);
            // The helper's returned value is read through file_xml_root. When that yields no root,
            // the report instead uses each truss's unione0.xStampa, skipping trusses without one.
            XmlElement rx = file_xml_root(file);
            if (rx != null)
                foreach (XmlNode c in rx.ChildNodes) root.AppendChild(xd.ImportNode(c, true));
            else
                foreach (clCapriata c in lista)
                    if (c.unione0 != null && c.unione0.xStampa != null)
                        foreach (XmlNode n in c.unione0.xStampa.ChildNodes) root.AppendChild(xd.ImportNode(n, true));
            stampa_report_RTF("", root);
        }

        /// <summary>
        /// Structure report of one group ("input", "output", "sollecitazioni", "" for all):
        /// the sections of clFunctionStampa chosen by the print items (voci).
        /// </summary>
        private void stampa_xml_relazione_struttura_PF(string voci, string gruppo)
        {
            clStruttura_platform_frame s = struttura_platformframe;
            if (s == null) return;
            // The structure's own xStampa is reused and cleared, including its attributes.
            XmlNode x = s.xStampa;
            x.RemoveAll();
            // gruppo "input" gives "Stampa_relazione_struttura_input.rtf"; an empty gruppo gives
            // "Stampa_relazione_struttura.rtf".
            string nome = "Stampa_relazione_struttura" + (gruppo != "" ? "_" + gruppo : "") + ".rtf";
            ((XmlElement)x).SetAttribute("filename", nome);
            ((XmlElement)x).SetAttribute("titolo", "relazione di calcolo struttura");
            // tipo 1 is blockhaus, 2 is xlam, and any other value is platform-frame. The same name
            // appears upper-cased in the intro heading.
            string tipo = s.tipo == 1 ? "blockhaus" : (s.tipo == 2 ? "xlam" : "platform-frame");
            // Alignment, table borders and heading style are shared by every section call below.
            string al = "c", bo = StampaSetting_Gen.tabella_borders, h1 = "H1";
            // voci == "all" enables all three groups; otherwise each group is enabled through
            // voci_check_in_out_soll.
            bool tutto = voci == "all";
            bool input = tutto || StampaSetting_Gen.voci_check_in_out_soll(voci, "input");
            bool output = tutto || StampaSetting_Gen.voci_check_in_out_soll(voci, "output");
            bool soll = tutto || StampaSetting_Gen.voci_check_in_out_soll(voci, "soll");
            List<clCapriata> cap = s.Capriate;
            // A group prints when its items are enabled and gruppo names no other group. An empty
            // gruppo, or "opengenio", lets every enabled group through; gruppo "output" keeps only
            // the output block.
            if (input && gruppo != "output" && gruppo != "sollecitazioni")
            {
                clFunctionStampa.stampa_xml_intro_generale(ref Progetto, ref x, "RELAZIONE DI CALCOLO STRUTTURA " + tipo.ToUpper(), al, bo, h1, "1", "");
                clFunctionStampa.stampa_xml_dati_modello(ref s, tipo, cap, "DATI DEL MODELLO", "2", 0, true, true, ref Progetto, ref x, al, bo, h1, voci);
                clFunctionStampa.stampa_xml_archivio_materiale_legno(ref s, unioni, cap, "3", 0, true, true, ref Progetto, ref x, al, bo, h1, voci);
                // The floor archive appears both here and in the output block, each time with the
                // voci filtered for that group.
                clFunctionStampa.stampa_xml_relazione_struttura_archivio_solai(ref s, tutto, true, ref Progetto, ref x, al, bo, h1, StampaSetting_Gen.get_voci_x_gruppo_new(voci, "input"));
                clFunctionStampa.stampa_xml_dati_calcolo_neve(ref s, tipo, cap, "4", 0, true, true, ref Progetto, ref x, al, bo, h1, voci);
                clFunctionStampa.stampa_xml_dati_calcolo_vento(ref s, tipo, cap, "5", 0, true, true, ref Progetto, ref x, al, bo, h1, voci);
                clFunctionStampa.stampa_xml_parametri_sismici(ref s, tipo, null, "6", 0, true, true, ref Progetto, ref x, al, bo, h1, voci);
                clFunctionStampa.stampa_xml_relazione_struttura_condizioni_combinazioni(ref s, true, true, true, true, ref Progetto, ref x, al, bo, h1, "7");
                clFunctionStampa.stampa_xml_relazione_struttura_modello(ref s, true, ref Progetto, ref x, al, bo, h1, voci);
            }
            if (soll && gruppo != "input" && gruppo != "output")
            {
                clFunctionStampa.stampa_xml_relazione_struttura_tabella_tagli_massimi(ref s, true, ref Progetto, ref x, al, bo, h1, voci);
            }
            if (output && gruppo != "input" && gruppo != "sollecitazioni")
            {
                // Stored check messages become plain paragraphs, and every other node is
                // deep-copied into the structure's document.
                if (s.xVerifiche != null)
                    foreach (XmlNode n in s.xVerifiche.ChildNodes)
                    {
                        if (n.Name == "messaggio") stampa_xml_addText(n.InnerText, ref x, "", "p");
                        else x.AppendChild(x.OwnerDocument.ImportNode(n, true));
                    }
                clFunctionStampa.stampa_xml_relazione_struttura_Teta(ref s, true, ref Progetto, ref x, al, bo, h1, "8");
                clFunctionStampa.stampa_xml_relazione_struttura_verifiche_conn_solai_pareti(ref s, true, ref Progetto, ref x, al, bo, h1, voci);
                clFunctionStampa.stampa_xml_relazione_struttura_verifiche_conn_montanti(ref s, true, ref Progetto, ref x, al, bo, h1, voci);
                stampa_xml_relazione_struttura_colormap_pareti_tipo(true, ref x, DirTmp, al, bo, h1, voci);
                clFunctionStampa.stampa_xml_relazione_struttura_archivio_solai(ref s, tutto, true, ref Progetto, ref x, al, bo, h1, StampaSetting_Gen.get_voci_x_gruppo_new(voci, "output"));
            }
            // For "opengenio" the built content is left in xStampa and no RTF is written.
            if (gruppo == "opengenio") return;
            stampa_report_RTF("", x);
        }

        /// <summary>
        /// Bill of quantities of the structure: the quantities of every wall (filled when the
        /// walls' sheets are drawn) summed by item and printed as a table.
        /// </summary>
        private void stampa_computo(string mode)
        {
            clStruttura_platform_frame s = struttura_platformframe;
            // Without a structure or with zero walls, only a message is shown.
            if (s == null || s.Pareti.Count == 0)
            {
                MessageBox.Show("Nessuna struttura definita.", "computo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string tipo = s.tipo == 1 ? "bh" : "pf";
            // The structure's computo is prepared for the type tag ("bh" for tipo 1, otherwise
            // "pf") before the walls' items are merged into it.
            clFunctionsGen.inizializza_computo(ref s.computo, tipo);
            foreach (clParete_PlatformFrame p in s.Pareti)
            {
                // Walls whose computo was never filled are skipped.
                if (p.computo == null) continue;
                foreach (clcomputo_voce v in p.computo.List_voci)
                {
                    // Items are matched by tag. A missing tag is added with num = current count +
                    // 1, so with 5 items already present a new tag gets number 6. Totals are
                    // summed and the partial-quantity lists concatenated.
                    clcomputo_voce t = s.computo.find_voce(0, v.tag, "");
                    if (t == null) { t = new clcomputo_voce(); t.tag = v.tag; t.descrizione = v.descrizione; t.UM = v.UM; t.num = s.computo.List_voci.Count + 1; s.computo.List_voci.Add(t); }
                    t.qta_tot += v.qta_tot;
                    t.List_qta_arr.AddRange(v.List_qta_arr);
                }
            }
            XmlDocument xd = new XmlDocument();
            XmlNode root = xd.CreateElement("STAMPA");
            xd.AppendChild(root);
            ((XmlElement)root).SetAttribute("filename", "Computo_struttura.rtf");
            stampa_xml_addText("COMPUTO DEI MATERIALI", ref root, "", "H1");
            // Items with a zero total are not printed but keep their num, so the numbering can
            // show gaps, such as 1, 2, 4, 5.
            List<clcomputo_voce> voci = s.computo.List_voci.FindAll(v => v.qta_tot != 0);
            // Row 0 holds the column headers, so the array has one row more than the items.
            string[,] dati = new string[voci.Count + 1, 4];
            dati[0, 0] = "n."; dati[0, 1] = "voce"; dati[0, 2] = "quantità"; dati[0, 3] = "u.m.";
            for (int i = 0; i < voci.Count; i++)
            {
                dati[i + 1, 0] = voci[i].num.ToString();
                dati[i + 1, 1] = voci[i].descrizione;
                // Math.Round defaults to round-half-to-even, so 2.125 prints as 2.12. ToString
                // uses the current culture's decimal separator.
                dati[i + 1, 2] = Math.Round(voci[i].qta_tot, 2).ToString();
                dati[i + 1, 3] = voci[i].UM;
            }
            XmlNode tab = xd.CreateElement("tabella");
            root.AppendChild(tab);
            // The four widths in "50|300|100|60" match the four columns of dati.
            stampa_xml_crea_tabella(ref xd, ref tab, voci.Count + 1, 4, "tabella_computo", "50|300|100|60", "c", StampaSetting_Gen.tabella_borders, "computo", "", dati);
            // With no quantities, the table holds only the header row and a note asks for the wall
            // sheets to be drawn first.
            if (voci.Count == 0) stampa_xml_addText("Quantità non ancora calcolate: disegnare prima gli esecutivi delle pareti.", ref root, "", "p");
            stampa_report_RTF("", root);
        }

        #endregion
    }
}
