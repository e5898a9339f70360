/*
 * Rebuilds the verification report of a joint after its checks have run, by editing the joint's
 * xVerifiche XML in place and rendering it into RTB_verifica through show_report_WB. Both methods
 * follow the same order: tag failed messages with marked="1", fill the status and note cells of
 * each named row of the summary table from the joint's status fields, call func_msg_VerAuto_NO,
 * add ductility advice when that check fails, then render again. The truss variant works on the
 * truss's unione0. The joint variant also fills a floor-beam row and prepends one table per loaded
 * beam to xMessaggi.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Management;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Drawing.Imaging;


namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Entry point for a truss. It returns without change when the truss or its unione0 is
        /// null. The joint's status fields are only read here, so they must already hold the
        /// results of the last verification run.
        /// </summary>
        public void verifica_capriata_imposta_report_verifiche(clCapriata capriata)
        {
            //la verifica effettua un ordinamento della lista delle combinazioni generate (il primo caso verificato risulta decisivo)
            //conviene pertanto fai rieseguire le verifiche sull' unione prima della ri-stampa dei risultati

            if (capriata == null) { return; }

            // Only this first joint of the truss is reported; everything below reads and writes
            // this joint's xVerifiche and status fields.
            clUnione unione = capriata.unione0;

            if (unione == null) { return; }

            // sigla and nota are reused several times: first as scratch for each message's report
            // text, then as the status and note texts written into each summary row, and finally
            // nota holds the ductility advice.
            string sigla = "";
            string nota = "";
            string verificaName = "";

            //verifico se ci sono mz non verificate
            if (RTB_verifica.Visible)
            {
                // Scans the direct messaggio children of xVerifiche. A message whose report
                // attribute contains "non ver" in any letter case gets marked="1"; one that
                // already has a marked attribute keeps its value. Example: report "Non Verificata"
                // lowercases to "non verificata" and is tagged, while "verificato" is not.
                foreach (XmlNode xMsg in unione.xVerifiche.SelectNodes("messaggio"))
                {
                    if (xMsg.Attributes.GetNamedItem("report") != null)
                    {
                        sigla = xMsg.Attributes.GetNamedItem("report").Value;
                        if (sigla.ToLower().Contains("non ver") && xMsg.Attributes.GetNamedItem("marked") == null)
                        {
                            ((XmlElement)xMsg).SetAttribute("marked", "1");
                        }
                    }
                }

                // This first render happens only while RTB_verifica is visible. Because xVerifiche
                // is passed by ref, the callee may replace it. The following lines read
                // unione.xVerifiche again, so they work on whatever node it leaves there.
                show_report_WB(ref unione.xVerifiche, true, ref RTB_verifica, "");
            }

            // The XPath is relative to xVerifiche and selects the first child table element whose
            // name attribute is tab_sintesi. When there is none, the row update is skipped and the
            // method goes straight to the messages.
            XmlNode xTabSintesi = unione.xVerifiche.SelectSingleNode("table[@name='tab_sintesi']");

            if (xTabSintesi != null)
            {
                // A row is filled only if it has a name attribute and at least three td children.
                // The first cell holds the title, the second the status text (sigla) and the third
                // the note. Rows with fewer cells or no name are left as they are.
                foreach (XmlNode xtr in xTabSintesi.SelectNodes("tr"))
                {
                    //imposta intestazione
                    if (xtr.SelectNodes("td").Count >= 3 && xtr.Attributes.GetNamedItem("name") != null)
                    {
                        // SelectSingleNode returns the first td, which is the same node as index 0
                        // of the list used for the other two cells.
                        XmlNode xtd_0 = xtr.SelectSingleNode("td");
                        XmlNode xtd_VerificaSI = xtr.SelectNodes("td")[1];
                        XmlNode xtd_VerificaNOTE = xtr.SelectNodes("td")[2];

                        // The row name selects the switch case below. It must match a case label
                        // exactly, including letter case, or the row falls to default.
                        verificaName = xtr.Attributes.GetNamedItem("name").Value;

                        if (xtd_0 != null)
                        {
                            //titolo
                            string verificaText = xtd_0.InnerText;

                            // Both texts are reset for every row, so a status value that no branch
                            // of its case matches writes empty cells instead of the previous row's
                            // text.
                            sigla = "";
                            nota = "";

                            //imposta default dello stile al fondo ( su nero)
                            ((XmlElement)xtd_0).SetAttribute("id", "black");
                            ((XmlElement)xtd_VerificaSI).SetAttribute("id", "black");

                            // Every case uses the same style ids: green on title and status for a
                            // pass, marked for a failure, and the black default otherwise. Later
                            // ifs inside a case overwrite what earlier ones set, so their order
                            // decides the result. A row name without a case reaches default, which
                            // skips the text update but keeps the black ids already applied.
                            switch (verificaName)
                            {
                                // status_verifica maps as follows. 1 gives VERIFICA in green, -1
                                // gives Non effettuata in black, and 0 gives NON VERIFICA with the
                                // note pointing to the details. Any other value leaves both cells
                                // empty. Unlike the other cases, a failure here marks only the
                                // title and status cells, not the note cell.
                                case "sint_ver_gen":
                                    // verifica generale

                                    if (unione.status_verifica == 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.status_verifica == -1)
                                    {
                                        sigla = " Non effettuata";
                                    }
                                    if (unione.status_verifica == 0)
                                    {
                                        sigla = " NON VERIFICA";
                                    }

                                    if (unione.status_verifica == 0)
                                    {

                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");

                                        nota = "(vedi dettagli verifiche)";
                                    }

                                    break;

                                // This case uses the same 1/-1/0 mapping on status_verifica_str,
                                // with a failure also marking the note cell. The note does not
                                // depend on the status: it is written whenever
                                // status_verifica_csic is above zero.
                                case "sint_ver_resistenza":
                                    // resistenza

                                    if (unione.status_verifica_str == 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.status_verifica_str == -1)
                                    {
                                        sigla = " Non effettuata";
                                    }
                                    if (unione.status_verifica_str == 0)
                                    {
                                        sigla = " NON VERIFICA";
                                    }


                                    if (unione.status_verifica_str == 0)
                                    {

                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");
                                    }


                                    
                                    if (unione.status_verifica_csic > 0)
                                    {
                                        // The value is rounded to three places, and string
                                        // concatenation then formats the double with the current
                                        // culture, so the decimal separator follows system
                                        // settings. Example with a dot-separator culture: csic
                                        // 1.23456 and num_cmb_crit 4 give "coeff. sic minimo =
                                        // 1.235 (comb. : 4)". With num_cmb_crit 0, the combination
                                        // part is left off.
                                        nota = "coeff. sic minimo = " + Math.Round(unione.status_verifica_csic, 3);
                                        if (unione.status_verifica_csic > 0 && unione.num_cmb_crit > 0) { nota = nota + " (comb. : " + unione.num_cmb_crit + ")"; }
                                    }
                                 

                                    break;

                                // Connector spacing uses this mapping: 1 passes, -1 shows Non
                                // effettuata, and 0 fails and marks all three cells in the same
                                // block. Other values leave both texts empty.
                                case "sint_ver_dist_conn":
                                    // distanze connettori

                                    if (unione.status_verifica_dist == 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.status_verifica_dist == -1)
                                    {
                                        sigla = " Non effettuata";
                                    }
                                    if (unione.status_verifica_dist == 0)
                                    {
                                        sigla = " NON VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");
                                    }


                                    break;

                                // This works the same as the spacing case, but reads
                                // status_verifica_dist_fori_piastre and shows N/A for -1.
                                case "sint_ver_dist_fori_piastre":
                                    // distanze fori piastre

                                    if (unione.status_verifica_dist_fori_piastre == 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.status_verifica_dist_fori_piastre == -1)
                                    {
                                        sigla = " N/A";
                                    }
                                    if (unione.status_verifica_dist_fori_piastre == 0)
                                    {
                                        sigla = " NON VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");
                                    }


                                    break;

                                // Ductility combines three fields. The two -1 tests first set NON
                                // EFFETTUATA. A passing status with richiesta set then overwrites
                                // it with VERIFICA, and a failing status counts only when both
                                // richiesta and calcolata are set. Example: richiesta 2, calcolata
                                // 1 and status 0 give NON VERIFICA, marked cells and the note
                                // "duttilità ridotta".
                                case "sint_ver_dutt":
                                    // duttilità

                                    if (unione.duttilita_richiesta == -1) { sigla = " NON EFFETTUATA"; }
                                    if (unione.duttilita_calcolata == -1) { sigla = " NON EFFETTUATA"; }


                                    if (unione.status_verifica_dutt == 1 && unione.duttilita_richiesta != -1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.status_verifica_dutt == 0 && unione.duttilita_richiesta != -1 && unione.duttilita_calcolata != -1)
                                    {
                                        sigla = " NON VERIFICA";
                                    }
                                    if (unione.status_verifica_dutt == 0 && unione.duttilita_richiesta != -1 && unione.duttilita_calcolata != -1)
                                    {
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");
                                    }
                                    // A required ductility of -1 marks all three cells even though
                                    // the status text reads NON EFFETTUATA. The note then ends
                                    // with the hint, added on a new line, to set the required
                                    // ductility.
                                    if (unione.duttilita_richiesta == -1)
                                    {
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");
                                    }


                                    // The note names the computed class: 2, 1 and 0 each have a
                                    // text. For any other value, such as -1, the note stays empty
                                    // before the optional hint is appended.
                                    if (unione.duttilita_calcolata == 2) { nota = "duttile"; }
                                    if (unione.duttilita_calcolata == 1) { nota = "duttilità ridotta"; }
                                    if (unione.duttilita_calcolata == 0) { nota = "non dissipativa"; }
                                    if (unione.duttilita_richiesta == -1) { nota += "\n(verifica non eseguita => imposta duttilità richiesta in 'dati generali unione')"; }

                                    break;

                                // Overstrength shows Non richiesta for -1. Its note compares the
                                // seismic safety factor with gRd, both rounded to two places.
                                // Example on failure: csic_sism 1.234 and gRd 1.3 give "c.sic.sism
                                // = 1.23 < gRd = 1.3 (fatt. sovrares.)".
                                case "sint_ver_sovrres":
                                    // sovraresistenza

                                    if (unione.status_verifica_sovrres == 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.status_verifica_sovrres == -1)
                                    {
                                        sigla = " Non richiesta";
                                    }
                                    if (unione.status_verifica_sovrres == 0)
                                    {
                                        sigla = " NON VERIFICA";
                                    }


                                    if (unione.status_verifica_sovrres == 0)
                                    {
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");

                                    }

                                    if (unione.status_verifica_sovrres == 0)
                                    {
                                        nota = "c.sic.sism = " + Math.Round(unione.status_verifica_csic_sism, 2) + " < gRd = " + Math.Round(unione.gRd, 2) + " (fatt. sovrares.)";
                                    }
                                    if (unione.status_verifica_sovrres == 1)
                                    {
                                        nota = "gRd = " + Math.Round(unione.gRd, 2) + " < coeff. sic.sism. = " + Math.Round(unione.status_verifica_csic_sism, 2);
                                    }

                                    break;

                                // Plates use status_verifica_piastre as a safety factor rather
                                // than a flag. A value of 1 or more passes, a value from 0 up to
                                // below 1 fails, and both write the factor into the note. Example:
                                // 0.874 gives marked cells and "c.sic.piastre = 0.87" with an
                                // empty status text, because the failing branch sets no sigla. A
                                // negative value leaves both texts empty.
                                case "sint_ver_piastre":
                                    // piastre

                                    if (unione.status_verifica_piastre >= 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");

                                        nota = "c.sic.piastre = " + Math.Round(unione.status_verifica_piastre, 2);

                                    }
                                    if (unione.status_verifica_piastre >= 0 && unione.status_verifica_piastre < 1)
                                    {
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");
                                        nota = "c.sic.piastre = " + Math.Round(unione.status_verifica_piastre, 2);
                                    }
                                    break;

                                // The factor shown for fire comes from
                                // Fuoco.status_verifica_resistenza, or stays -1 when Fuoco is
                                // null. Pass or fail is read from fuoco_verifica_status instead.
                                // The -1 test follows the below-1 test, so a status of -1 ends as
                                // Non richiesta rather than NON VERIFICA.
                                case "sint_ver_fuoco":
                                    // fuoco


                                    double mem_res = -1;
                                    if (unione.Fuoco != null)
                                    {
                                        mem_res = unione.Fuoco.status_verifica_resistenza;
                                    }
                                    if (unione.fuoco_verifica_status >= 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.fuoco_verifica_status < 1)
                                    {
                                        sigla = " NON VERIFICA";
                                    }
                                    if (unione.fuoco_verifica_status == -1)
                                    {
                                        sigla = " Non richiesta";
                                    }


                                    if (unione.fuoco_verifica_status >= 0 && unione.fuoco_verifica_status < 1)
                                    {
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");

                                    }

                                    // Example: status 0.8, resistance 0.834 and
                                    // status_verifica_distanza 1 give "c.sic.fuoco = 0.83 -
                                    // Ver.dist : OK". With status -1, the note holds only the
                                    // distance part, if Fuoco provides one.
                                    if (unione.fuoco_verifica_status >= 0) { nota = "c.sic.fuoco = " + Math.Round(mem_res, 2); }
                                    if (unione.Fuoco != null)
                                    {
                                        if (unione.Fuoco.status_verifica_distanza == 0) { nota += " - Ver.dist. : NO"; }
                                        if (unione.Fuoco.status_verifica_distanza == 1) { nota += " - Ver.dist : OK"; }
                                    }

                                    break;

                                default:
                                    // continue moves to the next row and skips the text
                                    // assignments below. The black ids set above stay on this row,
                                    // and its cells keep their previous texts.
                                    continue;

                            }

                            //imposta testi
                            xtd_VerificaSI.InnerText = sigla;
                            // Setting InnerText replaces any child markup of the cells with plain
                            // text. The leading space of each sigla is kept in the cell.
                            xtd_VerificaNOTE.InnerText = nota;

                        }
                    }
                }
            }

            //messaggio verifiche
            func_msg_VerAuto_NO(ref unione);

            //messaggio di aiuto
            if (unione.status_verifica_dutt == 0 && unione.duttilita_richiesta != -1 && unione.duttilita_calcolata != -1)
            {
                //avvertenze
                nota = "============================================\n";
                // The ductility advice is added only under the same condition that marks the
                // ductility row as failed. Two messages are built with the same second argument: a
                // short text passed with "verifiche", and a longer one that adds the connection
                // limits, passed with "controlli".
                nota = nota + "Per soddisfare le verifiche di duttilità è possibile :\n";
                nota = nota + "  - ridurre il diametro del connettore\n";
                nota = nota + "  - aumentare lo spessore delle parti in legno connesse\n";
                nota = nota + "  - modificare il livello di duttilità richiesto ('parametri generali unione')";
                nota = nota + "\n============================================\n";


                unione.xml_add_msg_marked(nota, "varifica_duttilita", "Note verifiche di duttilità", "verifiche", false);


                // nota is rebuilt from the start rather than extended, because the short text
                // already ends with its closing rule line.
                nota = "============================================\n";
                nota = nota + "Per soddisfare le verifiche di duttilità è possibile :\n";
                nota = nota + "  - ridurre il diametro del connettore\n";
                nota = nota + "  - aumentare lo spessore delle parti in legno connesse\n";
                nota = nota + "  - modificare il livello di duttilità richiesto ('parametri generali unione')\n";
                nota = nota + "Limiti duttilità e criteri verifica:\n";
                nota = nota + "in accordo con §7.7.3.1 NTC 2018 una connessione è considerata duttile (o a duttilità limitata) se:\n";
                nota = nota + "  - diametro max connettori : 12 mm (3.1 mm per unioni chiodate pannello/telaio)\n";
                nota = nota + "  - il rapporto tra spessore netta legno e diam. connettore >=10 (duttile) o 8 (duttilità limitata)\n";

                nota = nota + "\n============================================\n";

                unione.xml_add_msg_marked(nota, "varifica_duttilita", "Note verifiche di duttilità", "controlli", false);

            }


            //test grafico aggiorna foglio verifiche
            show_report_WB(ref unione.xVerifiche, true, ref RTB_verifica, "");

        }





        /// <summary>
        /// Entry point for a single joint. It returns at once when unione is null and otherwise
        /// runs the same steps as the truss variant. It also fills the floor-beam summary row and,
        /// when at least one beam carries floor load, places one detail table per loaded beam at
        /// the top of xMessaggi.
        /// </summary>
        public void verifica_unione_imposta_report_verifiche(clUnione unione)
        {
            //la verifica effettua un ordinamento della lista delle combinazioni generate (il primo caso verificato risulta decisivo)
            //conviene pertanto fai rieseguire le verifiche sull' unione prima della ri-stampa dei risultati

            if (unione == null) { return; }

            string sigla = "";
            string nota = "";
            string verificaName = "";



            //verifico se ci sono mz non verificate
            if (RTB_verifica.Visible)
            {
                // Failed messages are tagged exactly as in the truss variant: "non ver" in the
                // report text, in any letter case, with no marked attribute yet.
                foreach (XmlNode xMsg in unione.xVerifiche.SelectNodes("messaggio"))
                {
                    if (xMsg.Attributes.GetNamedItem("report") != null)
                    {
                        sigla = xMsg.Attributes.GetNamedItem("report").Value;
                        if (sigla.ToLower().Contains("non ver") && xMsg.Attributes.GetNamedItem("marked") == null)
                        {
                            ((XmlElement)xMsg).SetAttribute("marked", "1");
                        }
                    }
                }

                // This first render runs only while the view is visible; the final render at the
                // end runs whether or not it is visible.
                show_report_WB(ref unione.xVerifiche, true, ref RTB_verifica, "");
            }

            // The summary table is looked up from unione.xVerifiche after the render, so it
            // reflects any node the ref call left there.
            XmlNode xTabSintesi = unione.xVerifiche.SelectSingleNode("table[@name='tab_sintesi']");

            if (xTabSintesi != null)
            {
                // Rows are handled as in the truss variant, with the same three-cell layout
                // (title, status, note) and the same guard on the name attribute and cell count.
                foreach (XmlNode xtr in xTabSintesi.SelectNodes("tr"))
                {
                    //imposta intestazione
                    if (xtr.SelectNodes("td").Count >= 3 && xtr.Attributes.GetNamedItem("name") != null)
                    {
                        XmlNode xtd_0 = xtr.SelectSingleNode("td");
                        XmlNode xtd_VerificaSI = xtr.SelectNodes("td")[1];
                        XmlNode xtd_VerificaNOTE = xtr.SelectNodes("td")[2];

                        verificaName = xtr.Attributes.GetNamedItem("name").Value;

                        if (xtd_0 != null)
                        {
                            //titolo
                            string verificaText = xtd_0.InnerText;

                            sigla = "";
                            nota = "";


                            ((XmlElement)xtd_0).SetAttribute("id", "black");
                            ((XmlElement)xtd_VerificaSI).SetAttribute("id", "black");

                            // The style and text rules for each case match the truss variant; only
                            // sint_ver_travi_solaio is added.
                            switch (verificaName)
                            {
                                case "sint_ver_gen":
                                    // verifica generale

                                    if (unione.status_verifica == 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.status_verifica == -1)
                                    {
                                        sigla = " Non effettuata";
                                    }
                                    if (unione.status_verifica == 0)
                                    {
                                        sigla = " NON VERIFICA";
                                    }

                                    if (unione.status_verifica == 0)
                                    {

                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");

                                        nota = "(vedi dettagli verifiche)";
                                    }

                                    break;

                                case "sint_ver_resistenza":
                                    // resistenza

                                    //classi strutturali
                                    if (unione.status_verifica_str == 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.status_verifica_str == -1)
                                    {
                                        sigla = " Non effettuata";
                                    }
                                    if (unione.status_verifica_str == 0)
                                    {
                                        sigla = " NON VERIFICA";
                                    }


                                    if (unione.status_verifica_str == 0)
                                    {

                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");
                                    }



                                    // The note gives the minimum safety factor to three decimals
                                    // and appends the critical combination number when it is above
                                    // zero.
                                    if (unione.status_verifica_csic > 0)
                                    {
                                        nota = "coeff. sic minimo = " + Math.Round(unione.status_verifica_csic, 3);
                                        if (unione.status_verifica_csic > 0 && unione.num_cmb_crit > 0) { nota = nota + " (comb. : " + unione.num_cmb_crit + ")"; }
                                    }
                                    break;

                                case "sint_ver_dist_conn":
                                    // distanze connettori

                                    if (unione.status_verifica_dist == 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.status_verifica_dist == -1)
                                    {
                                        sigla = " Non effettuata";
                                    }
                                    if (unione.status_verifica_dist == 0)
                                    {
                                        sigla = " NON VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");
                                    }


                                    break;


                                case "sint_ver_dist_fori_piastre":
                                    // distanze fori piastre

                                    if (unione.status_verifica_dist_fori_piastre == 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.status_verifica_dist_fori_piastre == -1)
                                    {
                                        sigla = " N/A";
                                    }
                                    if (unione.status_verifica_dist_fori_piastre == 0)
                                    {
                                        sigla = " NON VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");
                                    }


                                    break;


                                // Order matters here as well: NON EFFETTUATA from a -1 field is
                                // overwritten by VERIFICA when the status is 1 and the required
                                // ductility is set.
                                case "sint_ver_dutt":
                                    // duttilità

                                    if (unione.duttilita_richiesta == -1) { sigla = " NON EFFETTUATA"; }
                                    if (unione.duttilita_calcolata == -1) { sigla = " NON EFFETTUATA"; }


                                    if (unione.status_verifica_dutt == 1 && unione.duttilita_richiesta != -1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.status_verifica_dutt == 0 && unione.duttilita_richiesta != -1 && unione.duttilita_calcolata != -1)
                                    {
                                        sigla = " NON VERIFICA";
                                    }
                                    if (unione.status_verifica_dutt == 0 && unione.duttilita_richiesta != -1 && unione.duttilita_calcolata != -1)
                                    {
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");
                                    }
                                    if (unione.duttilita_richiesta == -1)
                                    {
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");
                                    }


                                    if (unione.duttilita_calcolata == 2) { nota = "duttile"; }
                                    if (unione.duttilita_calcolata == 1) { nota = "duttilità ridotta"; }
                                    if (unione.duttilita_calcolata == 0) { nota = "non dissipativa"; }
                                    if (unione.duttilita_richiesta == -1) { nota += "\n(verifica non eseguita => imposta duttilità richiesta in 'dati generali unione')"; }

                                    break;

                                case "sint_ver_sovrres":
                                    // sovraresistenza

                                    if (unione.status_verifica_sovrres == 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.status_verifica_sovrres == -1)
                                    {
                                        sigla = " Non richiesta";
                                    }
                                    if (unione.status_verifica_sovrres == 0)
                                    {
                                        sigla = " NON VERIFICA";
                                    }


                                    if (unione.status_verifica_sovrres == 0)
                                    {
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");

                                    }

                                    if (unione.status_verifica_sovrres == 0)
                                    {
                                        nota = "c.sic.sism = " + Math.Round(unione.status_verifica_csic_sism, 2) + " < gRd = " + Math.Round(unione.gRd, 2) + " (fatt. sovrares.)";
                                    }
                                    if (unione.status_verifica_sovrres == 1)
                                    {
                                        nota = "gRd = " + Math.Round(unione.gRd, 2) + " < coeff. sic.sism. = " + Math.Round(unione.status_verifica_csic_sism, 2);
                                    }

                                    break;

                                case "sint_ver_piastre":
                                    // piastre

                                    if (unione.status_verifica_piastre >= 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");

                                        nota = "c.sic.piastre = " + Math.Round(unione.status_verifica_piastre, 2);

                                    }
                                    if (unione.status_verifica_piastre >= 0 && unione.status_verifica_piastre < 1)
                                    {
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");
                                        nota = "c.sic.piastre = " + Math.Round(unione.status_verifica_piastre, 2);
                                    }
                                    break;

                                // mem_res is declared in this section, but all sections of a
                                // switch share one scope. The floor-beam case below therefore
                                // reuses the variable after assigning it its own value.
                                case "sint_ver_fuoco":
                                    // fuoco
                                    double mem_res = -1;
                                    if (unione.Fuoco != null)
                                    {
                                        mem_res = unione.Fuoco.status_verifica_resistenza;
                                    }
                                    if (unione.fuoco_verifica_status >= 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (unione.fuoco_verifica_status < 1)
                                    {
                                        sigla = " NON VERIFICA";
                                    }
                                    if (unione.fuoco_verifica_status == -1)
                                    {
                                        sigla = " Non richiesta";
                                    }


                                    if (unione.fuoco_verifica_status >= 0 && unione.fuoco_verifica_status < 1)
                                    {
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");

                                    }

                                    if (unione.fuoco_verifica_status >= 0) { nota = "c.sic.fuoco = " + Math.Round(mem_res, 2); }
                                    if (unione.Fuoco != null)
                                    {
                                        if (unione.Fuoco.status_verifica_distanza == 0) { nota += " - Ver.dist. : NO"; }
                                        if (unione.Fuoco.status_verifica_distanza == 1) { nota += " - Ver.dist : OK"; }
                                    }

                                    break;

                                // status_ver_trave_carichi_solaio returns a factor that is tested
                                // like the plates factor, with -1 shown as Non presente. Example:
                                // 0.95 gives NON VERIFICA, marked cells and "c.sic.travi = 0.95";
                                // -1 gives Non presente with no marking and no note. The same call
                                // is made again below for the beam tables.
                                case "sint_ver_travi_solaio":
                                    // travi solaio

                                    mem_res = unione.status_ver_trave_carichi_solaio();
                                    if (mem_res >= 1)
                                    {
                                        sigla = " VERIFICA";
                                        ((XmlElement)xtd_0).SetAttribute("id", "green");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "green");
                                    }
                                    if (mem_res < 1)
                                    {
                                        sigla = " NON VERIFICA";
                                    }
                                    if (mem_res == -1)
                                    {
                                        sigla = " Non presente";
                                    }


                                    if (mem_res >= 0 && mem_res < 1)
                                    {
                                        ((XmlElement)xtd_0).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaSI).SetAttribute("id", "marked");
                                        ((XmlElement)xtd_VerificaNOTE).SetAttribute("id", "marked");

                                    }

                                    if (mem_res >= 0) { nota = "c.sic.travi = " + Math.Round(mem_res, 2); }

                                    break;

                                default:
                                    // As in the truss variant, a row with an unknown name keeps
                                    // its black ids and its old texts.
                                    continue;

                            }

                            //imposta testi
                            xtd_VerificaSI.InnerText = sigla;
                            xtd_VerificaNOTE.InnerText = nota;



                        }
                    }
                    //endif
                }
                //endfor
            }

            // travi su appoggi
            int cnt = 0;
            // This loop counts list entries that are not null, have a nonzero esiste and have a
            // positive carico_solaio_opt. A count of zero skips the whole beam-table block,
            // including its summary message.
            foreach (clTrave trv in unione.travi)
            {

                if (trv != null && trv.esiste != 0 && trv.carico_solaio_opt > 0)
                {
                    cnt++;
                }

            }

            if (cnt > 0)
            {

                // verifica
                double res = unione.status_ver_trave_carichi_solaio();

                bool soloProblemi = false;


                // soloProblemi becomes true only for a failing factor from 0 up to below 1; a pass
                // or -1 leaves it false. It is passed as the last argument of the summary message
                // added after the tables.
                if (res < 1 && res >= 0)
                {
                    soloProblemi = true;
                }




                // This loop accepts any nonzero carico_solaio_opt, including negative values,
                // while the count above requires a positive one. Once one positive beam exists,
                // beams with a negative value also get a table.
                for (int j = 0; j < unione.travi.Count; j++)
                {

                    clTrave trv = unione.travi[j];
                    if (trv != null && trv.esiste != 0 && trv.carico_solaio_opt != 0)
                    {
                        // The table must be created by the document that owns xMessaggi before it
                        // can be inserted there. Each filled table is prepended, so tables end in
                        // reverse list order: beams 0, 1, 2 appear as 2, 1, 0. The summary message
                        // is prepended after the loop and so sits above all of them. trv is a
                        // local, so a reassignment through ref does not change the list entry.
                        XmlNode xTabTravi_split = unione.xMessaggi.OwnerDocument.CreateElement("table");
                        clFunctionExtra.Imposta_report_verifiche_trave_particolare(xTabTravi_split, ref trv, "");

                        //aggiungi all' inizio
                        unione.xMessaggi.PrependChild(xTabTravi_split);


                    }
                }

                //imposta messaggio dopo, per linkeggiare la tabella
                clFunctionsGen.xml_add_msg_marked_prepend(unione.xMessaggi, "", "", "Sintesi verifiche travi su appoggi", "controlli", soloProblemi);

            }

            //messaggio verifiche
            func_msg_VerAuto_NO(ref unione);

            //duttilità
            if (unione.status_verifica_dutt == 0 && unione.duttilita_richiesta != -1 && unione.duttilita_calcolata != -1)
            {
                //avvertenze
                nota = "============================================\n";
                // This is the same ductility advice as in the truss variant, under the same
                // condition. It is added after func_msg_VerAuto_NO and after the beam tables were
                // placed in xMessaggi.
                nota = nota + "Per soddisfare le verifiche di duttilità è possibile :\n";
                nota = nota + "  - ridurre il diametro del connettore\n";
                nota = nota + "  - aumentare lo spessore delle parti in legno connesse\n";
                nota = nota + "  - modificare il livello di duttilità richiesto ('parametri generali unione')";
                nota = nota + "\n============================================\n";


                unione.xml_add_msg_marked(nota, "varifica_duttilita", "Note verifiche di duttilità", "verifiche", false);


                // As in the truss variant, the longer text is rebuilt from the start because the
                // short one already ends with its closing rule line.
                nota = "============================================\n";
                nota = nota + "Per soddisfare le verifiche di duttilità è possibile :\n";
                nota = nota + "  - ridurre il diametro del connettore\n";
                nota = nota + "  - aumentare lo spessore delle parti in legno connesse\n";
                nota = nota + "  - modificare il livello di duttilità richiesto ('parametri generali unione')\n";
                nota = nota + "Limiti duttilità e criteri verifica:\n";
                nota = nota + "in accordo con §7.7.3.1 NTC 2018 una connessione è considerata duttile (o a duttilità limitata) se:\n";
                nota = nota + "  - diametro max connettori : 12 mm (3.1 mm per unioni chiodate pannello/telaio)\n";
                nota = nota + "  - il rapporto tra spessore netta legno e diam. connettore >=10 (duttile) o 8 (duttilità limitata)\n";


                nota = nota + "\n============================================\n";

                unione.xml_add_msg_marked(nota, "varifica_duttilita", "Note verifiche di duttilità", "controlli", false);

            }


            //test grafico aggiorna foglio verifiche
            show_report_WB(ref unione.xVerifiche, true, ref RTB_verifica, "");
        }
    }
}
