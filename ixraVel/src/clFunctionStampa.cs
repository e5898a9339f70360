/*
 * Builds sections of a printable report as XML: each method appends headings, paragraphs, tables
 * and img elements under the caller's xStampa node, creating them through its OwnerDocument. Text
 * nodes come from stampa_xml_addText and tables from stampa_xml_crea_tabella; image paths come
 * from frmMain.DirImg or from the list file named by clFunctionsGen.file_images_data. The methods
 * share no fields and can be called in any order, each adding its content after whatever xStampa
 * already holds. The section methods return true on success and false on a null xStampa or an
 * exception, which is shown in a MessageBox.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Data.OleDb;
using System.Drawing.Drawing2D;


namespace ixraVel
{
    internal partial class clFunctionStampa
    {
        /// <summary>
        /// Only the heading is written. With cap_par "3.2" and titolo "Modello" the H1 text is "3.2
        /// - Modello"; with an empty titolo nothing is added, yet the method still returns true.
        /// </summary>
        public static bool stampa_xml_dati_modello(ref clStruttura_platform_frame struttura_platformframe, string tipo_struttura, List<clCapriata> Capriate, string titolo, string cap_par, int tab_singoli, bool bsintesi, bool blegenda, ref clProgetto Progetto, ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            try
            {
                // Returns before OwnerDocument is read, so a null target only yields false instead
                // of an exception.
                if (xStampa == null) return false;
                XmlDocument xDoc = xStampa.OwnerDocument;

                XmlNode xNodo;
                String titolo_completo = "";
                String cap = "";
                // The separator is added only when a chapter number is given, so an empty cap_par
                // leaves the bare title.
                if (cap_par != "") cap = cap_par + " - ";
                if (titolo != "")
                {
                    titolo_completo = cap + titolo;
                    xNodo = stampa_xml_addText(titolo_completo, ref xStampa, "", "H1");
                    ((XmlElement)xNodo).SetAttribute("insertafter", "");
                }
                return true;
            }
            catch (Exception Errore)
            {
                // After the message, control falls through to the final return false.
                MessageBox.Show("Errore in fase di stampa :\n\n" + Errore.Message);
            }

            return false;
        }

        /// <summary>
        /// Writes an optional heading and then a two-by-two table. The first row is one bold title
        /// cell merged across both columns, and the second row holds an image on the left and an
        /// explanatory note on the right.
        /// </summary>
        public static bool stampa_xml_sistema_riferimento_travi(string titolo, string cap_par, int tab_singoli, bool bsintesi, bool blegenda, ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            try
            {
                if (xStampa == null) return false;
                XmlDocument xDoc = xStampa.OwnerDocument;

                XmlNode xNodo;
                String titolo_completo = "";
                String cap = "";
                if (cap_par != "") cap = cap_par + " - ";
                if (titolo != "")
                {
                    titolo_completo = cap + titolo;
                    xNodo = stampa_xml_addText(titolo_completo, ref xStampa, "", "H1");
                    ((XmlElement)xNodo).SetAttribute("insertafter", "");
                }

                // The table element is appended before it is filled, so it follows the heading in
                // document order; sez tags the section for whatever consumes the XML.
                String style = "tabella"; XmlNode xTable = xDoc.CreateElement(style);
                xStampa.AppendChild(xTable);
                ((XmlElement)xTable).SetAttribute("align", "l");
                ((XmlElement)xTable).SetAttribute("border", border);
                ((XmlElement)xTable).SetAttribute("sez", "sist_rif_aste");

                int ncol, nrow;
                ncol = 2;
                nrow = 2;
                string colwidth = "250|200";
                // Cells that are never assigned stay null: [0,1] lies under the merged title, and
                // [1,0] receives the image instead of text.
                string[,] tab = new string[nrow, ncol];
                string testo_note;
                testo_note = "Si riporta a lato il sist. riferimento locale adottato per le aste in legno";


                tab[0, 0] = "SISTEMA DI RIFERIMENTO LOCALE DELLE ASTE"; tab[1, 1] = testo_note;


                colwidth = "250|200";
                // The indexing below expects this call to create the rows as children of xTable
                // and the cells as children of each row.
                stampa_xml_crea_tabella(ref xDoc, ref xTable, nrow, ncol, "tabella_sistema_riferimento_travi_legno", colwidth, "l", border, "", "", tab);

                // The image goes on row 1, column 0, which is the cell left without text in tab.
                String fileimage = System.IO.Path.Combine(frmMain.DirImg, "Sistema_Riferimento_Locale_aste.png");
                ((XmlElement)xTable.ChildNodes[1].ChildNodes[0]).SetAttribute("img", fileimage);

                // The merge value is built from ncol, giving "2|1" for this two-column table.
                xNodo = xTable.ChildNodes[0].ChildNodes[0];
                ((XmlElement)xNodo).SetAttribute("merge", ncol.ToString() + "|1");
                ((XmlElement)xNodo).SetAttribute("style", "bold");

                return true;
            }
            catch (Exception Errore)
            {
                MessageBox.Show("Errore in fase di stampa :\n\n" + Errore.Message);
            }

            return false;
        }

        /// <summary>
        /// Writes the fire-resistance references section: a heading, an intro paragraph, a
        /// captioned centred image, a second paragraph that carries its own image, and a closing
        /// line.
        /// </summary>
        public static bool stampa_xml_verifiche_fuoco_riferimenti(
          string titolo, string cap_par, int tab_singoli, bool bsintesi, bool blegenda, ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            try
            {
                if (xStampa == null) return false;
                XmlDocument xDoc = xStampa.OwnerDocument;

                XmlNode xNodo;
                String titolo_completo = "";
                String cap = "";
                if (cap_par != "") cap = cap_par + " - ";
                // Because an empty title is replaced here, the check below always passes and a
                // heading is always written.
                if (titolo == "")
                {
                    titolo = "Verifiche di resistenza al fuoco : riferimenti";
                }
                if (titolo != "")
                {
                    titolo_completo = cap + titolo;
                    xNodo = stampa_xml_addText(titolo_completo, ref xStampa, "", "H1");
                    ((XmlElement)xNodo).SetAttribute("insertafter", "");
                }

                titolo_completo = "Le verifiche di resistenza al fuoco delle membrature in legno sono state condotte come previsto da EC5 e CNR-DT-206-R1-2018 adottando il metodo della sezione ridotta:";
                String style = "p";
                // The caller's align is overwritten with an empty value, so these paragraphs never
                // use the passed alignment.
                align = "";
                stampa_xml_addText(titolo_completo, ref xStampa, "", style, 0, "p", align, "");

                String fileimage = Path.Combine(frmMain.DirImg, "Fuoco_CNR_DT_132.JPG");
                // This image is a separate img element with a caption, unlike the second image
                // further down.
                XmlNode timg = xDoc.CreateElement("img");
                xStampa.AppendChild(timg);
                ((XmlElement)timg).SetAttribute("img", fileimage);
                ((XmlElement)timg).SetAttribute("align", "c");
                ((XmlElement)timg).SetAttribute("descr", "CNR-DT-206-R1-2018 - fig. 13.1 - par. 13.1");


                titolo_completo = "Le sollecitazioni sono calcolate per la combinazione di carico eccezionale (vedi tab. combinazioni di carico) e le verifiche effettuate considerando le sezioni ridotte ";
                titolo_completo += "della profondità di carbonatazione 'effettiva' calcolata secondo la 13.2 - CNR-DT\n";
                style = "p";
                align = "";
                xNodo = stampa_xml_addText(titolo_completo, ref xStampa, "", style, 0, "p", align, "");
                ((XmlElement)xNodo).SetAttribute("insertafter", "");

                // The second image is attached as attributes on the paragraph node returned by
                // stampa_xml_addText, with an empty caption, rather than as its own element.
                fileimage = Path.Combine(frmMain.DirImg, "Fuoco_CNR_DT_132b.JPG");
                ((XmlElement)xNodo).SetAttribute("img", fileimage);
                ((XmlElement)xNodo).SetAttribute("align", "c");
                ((XmlElement)xNodo).SetAttribute("descr", "");


                titolo_completo = "\nI valori sono riportati nei tabulati di verifica.\n";
                style = "p";
                align = "";
                // Unlike the two paragraphs before it, this one passes an empty value instead of
                // "p" for the sixth argument.
                xNodo = stampa_xml_addText(titolo_completo, ref xStampa, "", style, 0, "", align, "");
                ((XmlElement)xNodo).SetAttribute("insertafter", "");



                return true;
            }
            catch (Exception Errore)
            {
                MessageBox.Show("Errore in fase di stampa :\n\n" + Errore.Message);
            }

            return false;
        }

        /// <summary>
        /// aggiunta di un'immagine da file
        /// </summary>
        public static String stampa_xml_add_image_from_file(string tag, string description2, int num_images, ref XmlNode xStampa, bool binsert)
        {
            // Returns an empty path when there is no target node or when the image list file does
            // not exist.
            if (xStampa == null) return "";
            String filein = clFunctionsGen.file_images_data();
            if (!System.IO.File.Exists(filein)) return "";

            String dirImages = ""; XmlNode timg;
            XmlDocument xDoc = xStampa.OwnerDocument;
            Int32 iNumImg = 0;
            String[] parti;  String fileimage=""; 

            // Each line is either "dirImages:<dir>;", which sets the folder for the entries after
            // it, or "file;flag;description", which is matched by the tag prefix.
            StreamReader thefile = new System.IO.StreamReader(clFunctionsGen.file_images_data());
            try
            {
                while (true)
                {
                    String linea = thefile.ReadLine();
                    if (linea == null) break;
                    if (linea.StartsWith("dirImages:"))
                    {
                        // A line "dirImages: imgs;" gives "imgs". A later dirImages line replaces
                        // this value for the entries that follow it only.
                        dirImages = linea.Replace("dirImages:", "").Replace(";", "").Trim();
                        continue;
                    }
                    // The match is a prefix test on the trimmed line, so tag "AB" also selects
                    // lines that begin with "ABC".
                    if (linea.Trim().StartsWith(tag) == false) continue;
                    parti = linea.Split(';');
                    // Lines with fewer than three fields, or with an empty second field, are
                    // skipped. The second field serves only as this filter.
                    if (parti.Length < 3) continue;
                    if (parti[1].Trim() == "") continue;

                    String description = parti[2];
                    String file = parti[0];
                    // ".jpg" is always appended to the first field. Entries whose file is missing
                    // are skipped and not counted.
                    String fileimage1 = Path.Combine(dirImages, file + ".jpg");
                    if (System.IO.File.Exists(fileimage1))
                    {
                        // "Pianta" and "piano 1" combine to "Pianta - piano 1"; when either part
                        // is empty, the other is used unchanged.
                        if ((description != "") && (description2 != "")) description += " - ";
                        if (description2 != "") description += description2;
                        // With binsert false nothing is added to the document, and the method only
                        // finds and counts matching images.
                        if (binsert)
                        {
                            timg = xDoc.CreateElement("img"); xStampa.AppendChild(timg);
                            ((XmlElement)timg).SetAttribute("img", fileimage1);
                            ((XmlElement)timg).SetAttribute("align", "c");
                            ((XmlElement)timg).SetAttribute("descr", description);
                        }
                        fileimage = fileimage1;
                        iNumImg += 1;
                        // A num_images of zero or less means no limit. The path returned is the
                        // last existing image found.
                        if ((iNumImg >= num_images) && (num_images > 0))
                        {
                            break;
                        }
                    }
                }
            }
            finally
            {
                // The finally block disposes the reader even if reading throws. Such exceptions
                // are not caught here and reach the caller.
                if (thefile != null) thefile.Dispose();
            }
            return fileimage;
        }

        /// <summary>
        /// Writes the report introduction: an optional title block, an optional image and the
        /// regulatory references. errore records the current stage name, but it is returned only if
        /// the outer catch runs. Otherwise the result is an empty string.
        /// </summary>
        public static String stampa_xml_intro_generale(ref clProgetto Progetto, ref XmlNode xStampa, string titolo, string align, string border, string styleH1, string num_parag, string fileimage3D)
        {
            String errore = "";
            try
            {
                XmlNode ximg;
                XmlDocument xDoc = xStampa.OwnerDocument;
                String style = "", descr_image = "";
                int cellfont = 0; String stile;
                String tstyle = "p";

                try
                {
                    String testo;
                    errore = "copertina";

                    // With a title, the method writes it uppercased as a centred H1, then a fixed
                    // sentence, then an empty paragraph used as spacing.
                    if (titolo != "")
                    {
                        testo = titolo.ToUpper();
                        style = "H1"; align = "c";
                        stampa_xml_addText(testo, ref xStampa, descr_image, style, cellfont, "H1", align, "");

                        testo = "Sono riportati di seguito i tabulati verifica delle capriate in legno.";
                        style = "p"; align = "";
                        stampa_xml_addText(testo, ref xStampa, descr_image, style, cellfont, tstyle, align, "");

                        stampa_xml_addText("", ref xStampa, "", style, cellfont, tstyle, align, "");
                    }

                    // An empty or missing path fails File.Exists, so no image element is added.
                    if (File.Exists(fileimage3D))
                    {
                        errore = "img2D";
                        ximg = xDoc.CreateElement("img");
                        xStampa.AppendChild(ximg);
                        ((XmlElement)ximg).SetAttribute("img", fileimage3D);
                        ((XmlElement)ximg).SetAttribute("align", "c");
                    }

                    errore = "riferimenti";
                    String note;
                    note = " Riferimenti normativi e bibliografici";

                    stile = "H3"; align = "";
                    stampa_xml_addText(note, ref xStampa, descr_image, stile, cellfont, tstyle, align, "");

                    note = "I calcoli sono condotti nel pieno rispetto della normativa vigente e, in particolare, ";
                    note += "la normativa cui viene fatto riferimento nelle fasi di verifica e  progettazione è costituita";
                    // Norma 2 selects one decree text, and any other value selects the other.
                    if (Progetto.ParametriCalcolo.Norma == 2)
                    {
                        note += " dalle Norme Tecniche per le Costruzioni, emanate con il D.M. 17/01/2018 pubblicato nel suppl.";
                        note += " 8 G.U. n.42 del 20/02/2018, nonché la Circolare del Ministero Infrastrutture e Trasporti del 21";
                        note += " gennaio 2019, n. 7 “Istruzioni per l’applicazione delle nuove norme tecniche per le costruzioni”.";
                    }
                    else
                    {
                        note += " dalle Norme Tecniche per le Costruzioni, emanate con il D.M. 14/01/2008 pubblicato nel suppl.";
                        note += " 30 G.U. 29 del 4/02/2008, nonché la Circolare del Ministero Infrastrutture e Trasporti del 2";
                        note += " Febbraio 2009, n. 617 “Istruzioni per l’applicazione delle nuove norme tecniche per le costruzioni”.";
                    }

                    // The technical references are appended to the same paragraph text, one
                    // dash-and-tab line each.
                    note += "\n" + " Riferimenti tecnici:\n";
                    note += "-" + "\t" + "UNI EN 1995-1 – Costruzioni in legno\n";
                    note += "-" + "\t" + "Istruzioni CNR-DT 206/2018\n";

                    style = "p"; align = "";
                    stampa_xml_addText(note, ref xStampa, descr_image, style, cellfont, tstyle, align, "");
                }
                catch (Exception Errore)
                {
                    // This catch swallows the failure: the stages after the one that failed are
                    // skipped, and the method still returns an empty string.
                    MessageBox.Show("Errore in fase di stampa del fattore Teta:\n\n" + Errore.Message);
                }

                return "";
            }
            catch (Exception Errore)
            {
                MessageBox.Show("Errore in fase di stampa dei riferimenti normativi:\n\n" + Errore.Message);
            }
            return errore;
        }
    }
}
