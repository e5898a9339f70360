/*
 * Builds the printed XML data tables for a clBloccoPiastre (angolare), a clScarpa and a clSherpa
 * within the report of one clUnione. Each method creates a "tabella" element under XParent, or
 * under unione.xStampa when XParent is null. It then fills a six-column string grid: a title row,
 * a left block of labels and values, a spacer column and a right block. stampa_xml_crea_tabella
 * turns the grid into rows and cells, and the code then edits those cells by position to merge and
 * bold headings and to place a picture in the first column. Those cell indices must therefore stay
 * in step with the order in which the grid is filled. The angolare and scarpa methods can draw the
 * part in VD2 and save a bitmap to use as the picture, and the scarpa and sherpa methods add
 * footnote paragraphs to unione.xStampa that explain the markers printed in the grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Xml;


using System.Security.Policy;
using System.Security.Cryptography;


namespace ixraVel
{       
    public partial class frmMain : Form
    {
        /// <summary>
        /// Builds the data table for one angolare block. It picks or renders a picture and fills a
        /// 9x6 grid: the left half holds catalogue data, or generated text when angolare_std is not
        /// 1, and the right half holds geometry, nailing, connectors and resistances. It then
        /// merges the title and picture cells. The returned node is the table element, which ends
        /// up as the last child of unione.xStampa.
        /// </summary>
        private XmlNode stampa_xml_tab_dati_piastre_angolare(
            ref clUnione unione,
            ref clBloccoPiastre angolare,
            ref XmlNode XParent,
            bool b_numerazione)
        {
            List<clPiastra> piastre = new List<clPiastra>();
            int num1 = 8;
            // Width of the first (picture) column, written as the first entry of colsw and passed
            // to ResizeImage; it drops to 50 when no picture file exists.
            int num2 = 100;
            // Second size value passed to ResizeImage together with num2.
            int num3 = 200;
            string tabella_borders = StampaSetting_Gen.tabella_borders;
            string tabella_align = "l";
            string stampaSettingColsw = "";
            if (b_numerazione)
                num1 += 2;
            // A null XParent sends the table straight to the print root; because XParent is passed
            // by ref, the caller's variable is also set to unione.xStampa.
            if (XParent == null)
                XParent = unione.xStampa;
            XmlNode xmlNode2 = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(xmlNode2);
            ((XmlElement)xmlNode2).SetAttribute("align", tabella_align);
            ((XmlElement)xmlNode2).SetAttribute("border", tabella_borders);
            // Six columns: picture, left labels, left values, a narrow spacer, right labels and
            // right values, matching the six widths written into colsw.
            int aintColSize = 6;
            string fileImg = "";
            // A stored image name that contains a backslash is taken as a full path; otherwise it
            // is looked up in the angolari folder under DirImg, so "a.bmp" becomes
            // DirImg\angolari\a.bmp.
            if (angolare.angolare_img_3D.Contains("\\"))
                fileImg = angolare.angolare_img_3D;
            else
                fileImg = Path.Combine(Path.Combine(DirImg, "angolari"), angolare.angolare_img_3D);
            // When angolare_std is 0, the block is drawn by disegna_bloccoPiastre into VD2 under
            // the label "U" plus the joint number, shaded, viewed from VISW and zoomed to extents,
            // then saved as a bitmap named with the angolare number. Any exception is swallowed,
            // so if salva_DWG throws, fileImg keeps the path chosen above.
            if (angolare.angolare_std == 0)
            {
                clear_VD2();
                disegna_bloccoPiastre(angolare, ref VD2, "U" + unione.numero.ToString());
                VD2.CommandAction.View3D("SHADEON");
                VD2.CommandAction.View3D("VISW");
                VD2.CommandAction.Zoom("E", "", "");
                try
                {
                    fileImg = salva_DWG("bmp", ref VD2, StampaSetting_Gen.Nodo3D_name + "_visw_angolare_" + angolare.numero.ToString(), false, false, true, false);
                    ResizeImage(fileImg, fileImg.Replace(".bmp", ".bmp"), 150, 200, false);
                }
                catch
                {
                }
            }
            // With no picture file the first column narrows, so colsw becomes "50|80|120|5|90|120"
            // instead of "100|80|120|5|90|120".
            if (!File.Exists(fileImg))
                num2 = 50;
            stampaSettingColsw = num2.ToString() + "|80|120|5|90|120";
            ((XmlElement)xmlNode2).SetAttribute("colsw", stampaSettingColsw);

            // The grid has 9 rows here: row 0 for the title and rows 1 to 8 for the longest block.
            num1 = 9;
            string[,] strArray1 = new string[num1, aintColSize];
            int index1 = 0;
            int index2 = 1;
            string lstr = "";
            // Column 1 gets the title in row 0 and the eight left labels in rows 1 to 8; the value
            // column is then filled starting again at row 1.
            strArray1[index1++, index2] = "Dati angolare";
            strArray1[index1++, index2] = "descrizione";
            strArray1[index1++, index2] = "connessione";
            strArray1[index1++, index2] = "tipo";
            strArray1[index1++, index2] = "ETA/ETAG";
            strArray1[index1++, index2] = "acciaio";
            strArray1[index1++, index2] = "produttore";
            strArray1[index1++, index2] = "codice";
            strArray1[index1++, index2] = "scheda tecnica";
            ++index2;
            index1 = 1;
            // An angolare_std of 1 prints the stored catalogue fields; any other value prints a
            // generated description, "utente" as type, the steel grade and "-" in the remaining
            // rows.
            if (angolare.angolare_std == 1)
            {
                strArray1[index1++, index2] = angolare.angolare_descrizione;
                lstr = "legno-legno";
                // An angolare_legno_cemento of 1 marks a timber-to-concrete connection; the same
                // flag also switches the right-hand resistance labels and values further down.
                if (angolare.angolare_legno_cemento == 1)
                    lstr = "legno-cemento";
                strArray1[index1++, index2] = lstr;
                strArray1[index1++, index2] = angolare.angolare_tipo;
                strArray1[index1++, index2] = angolare.angolare_eta;
                strArray1[index1++, index2] = angolare.angolare_acciaio;
                strArray1[index1++, index2] = angolare.angolare_produttore;
                strArray1[index1++, index2] = angolare.angolare_codice;
                lstr = "";
                // Row 8 reads "allegata" only when the data sheet flag is 1; otherwise it holds an
                // empty string.
                if (angolare.angolare_scheda_tecnica_allegata == 1)
                    lstr = "allegata";
                strArray1[index1++, index2] = lstr;
            }
            else
            {
                // The generated description lists b, L1, L2 and s in that order, so b=90, L1=100,
                // L2=120 and s=3 give "ang 90x100x120x3", while the right-hand dimension row
                // prints L1xL2xbxs.
                lstr = "ang " + angolare.angolare_b.ToString() + "x" + angolare.angolare_L1.ToString() + "x" + angolare.angolare_L2.ToString() + "x" + angolare.angolare_s.ToString();
                strArray1[index1++, index2] = lstr;
                strArray1[index1++, index2] = "-";
                strArray1[index1++, index2] = "utente";
                strArray1[index1++, index2] = "-";
                // The steel grade name is looked up in acciaio_piastre.classi at the index
                // acciaio_piastre.classe.
                strArray1[index1++, index2] = angolare.acciaio_piastre.classi[angolare.acciaio_piastre.classe];
                strArray1[index1++, index2] = "-";
                strArray1[index1++, index2] = "-";
                strArray1[index1++, index2] = "-";
            }
            // The two increments move from left value column 2, past spacer column 3, to right
            // label column 4.
            ++index2;
            ++index2;
            // The left-hand blocks fill eight rows and the right-hand ones seven; num1 keeps the
            // larger count, 9, for the table.
            num1 = index1;
            index1 = 1;

            // Right labels occupy rows 1 to 7: three geometry rows, the connector row and three
            // resistance rows whose names depend on the connection type.
            strArray1[index1++, index2] = "dim. L1xL2xbxs [mm]";
            strArray1[index1++, index2] = "disposizione";
            strArray1[index1++, index2] = "chiodatura";

            strArray1[index1++, index2] = "connettori legno";
            if (angolare.angolare_legno_cemento == 1)
            {

                strArray1[index1++, index2] = "ancoraggio c.a.";
                strArray1[index1++, index2] = "resist. R1,max";
                strArray1[index1++, index2] = "resist. R23,max";
            }
            else
            {
                strArray1[index1++, index2] = "resist. R1,k";
                strArray1[index1++, index2] = "resist. R23,k";
                strArray1[index1++, index2] = "resist. R45,k";
            }


            // Right values go into column 5, again starting at row 1, in the same order as the
            // labels.
            index1 = 1;
            ++index2;
            lstr = angolare.angolare_L1.ToString() + "x" + angolare.angolare_L2.ToString() + "x" + angolare.angolare_b.ToString() + "x" + angolare.angolare_s.ToString();
            strArray1[index1++, index2] = lstr;
            // angolare_disposizione is zero-based, so 0 prints "1 ang. per giunzione" and 1 prints
            // "2 ang. per giunzione".
            strArray1[index1++, index2] = (1 + angolare.angolare_disposizione).ToString()+" ang. per giunzione";
            lstr = "totale";
            // Any non-zero angolare_chiodatura_totale prints "totale". The same value is also the
            // index into angolare_R1k_tot, angolare_R2k_tot and angolare_R4k_tot below.
            if (angolare.angolare_chiodatura_totale == 0)
                lstr = "parziale";
            strArray1[index1++, index2] = lstr;
            // The connector name comes from angolare_connettori at index angolare_connettore,
            // unless a non-empty angolare_connettore_descr replaces it.
            lstr = angolare.angolare_connettori[angolare.angolare_connettore];
            if (angolare.angolare_connettore_descr != "")
                lstr = angolare.angolare_connettore_descr;
            strArray1[index1++, index2] = lstr;
            // Timber-to-concrete shows the concrete anchor and the R1 and R2 totals under the
            // R1,max and R23,max labels. Timber-to-timber shows the R1, R2 and R4 totals under
            // R1,k, R23,k and R45,k.
            if (angolare.angolare_legno_cemento == 1)
            {
                strArray1[index1++, index2] = angolare.angolare_connettore_cemento;
                strArray1[index1++, index2] = angolare.angolare_R1k_tot[angolare.angolare_chiodatura_totale].ToString() + " kN"+ "";
                strArray1[index1++, index2] = angolare.angolare_R2k_tot[angolare.angolare_chiodatura_totale].ToString() + " kN"+ "";
            }
            else
            {
                strArray1[index1++, index2] = angolare.angolare_R1k_tot[angolare.angolare_chiodatura_totale].ToString() + " kN"+ "";
                strArray1[index1++, index2] = angolare.angolare_R2k_tot[angolare.angolare_chiodatura_totale].ToString() + " kN"+ "";
                strArray1[index1++, index2] = angolare.angolare_R4k_tot[angolare.angolare_chiodatura_totale].ToString() + " kN"+ "";
            }
            num1 = Math.Max(num1, index1);
            // stampa_xml_crea_tabella turns the grid into row and cell child nodes; the edits
            // below address them as ChildNodes[row].ChildNodes[column], using the same indices as
            // the array.
            stampa_xml_crea_tabella(
                ref unione.XmlDoc,
                ref xmlNode2,
                num1,
                aintColSize,
                "tabella_geometria_angolare_" + angolare.numero.ToString(),
                stampaSettingColsw,
                tabella_align,
                tabella_borders, "dati connettori", "",
                strArray1);
            // The title cell is the second cell of the first row, so it gets merged across all six
            // columns as a bold header; if the picture block below runs, the first cell holds
            // the image and is merged to span one column and num1 rows.
            XmlNode child = xmlNode2.ChildNodes[0].ChildNodes[1];
            ((XmlElement)child).SetAttribute("merge", aintColSize.ToString() + "|1");
            ((XmlElement)child).SetAttribute("style", "bold");
            // The reduced copy's name inserts "rid" before ".bmp", so angolare_3.bmp becomes
            // angolare_3rid.bmp; the table also gets cols and rows attributes of 6 and num1.
            if (File.Exists(fileImg))
            {
                string lstrFilePath = fileImg.Replace(".bmp", "rid.bmp");
                ResizeImage(lstrFilePath, lstrFilePath, num2, num3, false);
                ((XmlElement)xmlNode2.ChildNodes[0].ChildNodes[0]).SetAttribute("img", lstrFilePath);
                ((XmlElement)xmlNode2.ChildNodes[0].ChildNodes[0]).SetAttribute("border", "");
                ((XmlElement)xmlNode2.ChildNodes[0].ChildNodes[0]).SetAttribute("merge", "1|" + num1.ToString());
                ((XmlElement)xmlNode2).SetAttribute("cols", aintColSize.ToString());
                ((XmlElement)xmlNode2).SetAttribute("rows", num1.ToString());
            }
            // XParent already holds the table, but AppendChild moves a node that has a parent, so
            // the table ends up as the last child of unione.xStampa whatever XParent was.
            unione.xStampa.AppendChild(xmlNode2);
            return xmlNode2;
        }

        /// <summary>
        /// Builds the data table for one clScarpa. It uses the stored picture or renders one, then
        /// fills a grid whose left half holds type data and characteristic resistances and whose
        /// right half holds dimensions, connectors and anchors. It merges the headings and adds
        /// footnotes below the table as separate paragraphs.
        /// </summary>
        private XmlNode stampa_xml_tab_dati_scarpa(
          ref clUnione unione,
          ref clScarpa scarpa,
          ref XmlNode XParent,
          bool b_numerazione)
        {
            XmlNode xmlNode1 = null;
            int num1 = 8;
            int num2 = 100;
            int num3 = 200;
            string tabella_borders = StampaSetting_Gen.tabella_borders;
            string tabella_align = "l";
            string stampaSettingColsw = "";
            if (b_numerazione)
                num1 += 2;
            if (scarpa.tipon == 0)
                num1 = num1 + 2;
            if (XParent == null)
                XParent = unione.xStampa;
            XmlNode xmlNode2 = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(xmlNode2);
            ((XmlElement)xmlNode2).SetAttribute("align", tabella_align);
            ((XmlElement)xmlNode2).SetAttribute("border", tabella_borders);
            int aintColSize = 6;
            string fileImg = "";
            // A picture already stored in scarpa.fileImg is used as it is. Otherwise
            // disegna_scarpa_Blk3D draws the part into VD2, which is viewed from VISW, shaded,
            // zoomed to extents and saved as a bitmap named with both the scarpa and the joint
            // numbers.
            if (File.Exists(scarpa.fileImg))
                fileImg = scarpa.fileImg;
            if (!File.Exists(fileImg))
            {
                clear_VD2();
                disegna_scarpa_Blk3D(scarpa, ref VD2);
                VD2.CommandAction.View3D("VISW");
                VD2.CommandAction.View3D("SHADEON");
                VD2.CommandAction.Zoom("E", null, null);
                fileImg = salva_DWG("bmp", ref VD2, StampaSetting_Gen.Nodo3D_name + "_scarpa_visw_shadeon_" + scarpa.numero.ToString() + "_n" + unione.numero.ToString(), false, false, true, false);
            }
            // If no file exists even after saving, the picture column narrows to 50.
            if (!File.Exists(fileImg))
                num2 = 50;
            stampaSettingColsw = num2.ToString() + "|80|120|5|90|120";
            ((XmlElement)xmlNode2).SetAttribute("colsw", stampaSettingColsw);
            // Row count is 11 for timber-to-timber (tipo_collegamento 0) or 14 for
            // timber-to-concrete (1), plus 2 for the Fax rows when tipon is 0; concrete with tipon
            // 0 gives 16.
            num1 = 11 + 3 * scarpa.tipo_collegamento;
            if (scarpa.tipon == 0)
                num1 = num1 + 2;
            string[,] strArray1 = new string[num1, aintColSize];
            // Index into Fzrk_down, Fzrk_up and Flatrk. Timber-to-timber uses entries 2 and 3 and
            // concrete uses entries 0 and 1, the lower entry of each pair for partial nailing. For
            // example, tipo_collegamento 0 with chiodatura_totale 1 gives (1-0)*2+1 = 3.
            int index1 = (1 - scarpa.tipo_collegamento)*2 + scarpa.chiodatura_totale;
            // index2 walks the rows and index3 the columns; the left labels fill column 1 from the
            // title in row 0 down to row 9, or row 11 with the Fax rows.
            int index2 = 0;
            int index3 = 1;
            string lstr = "";
            strArray1[index2++, index3] = "Dati scarpa";
            strArray1[index2++, index3] = "descrizione";
            strArray1[index2++, index3] = "tipo";
            strArray1[index2++, index3] = "connessione";
            strArray1[index2++, index3] = "ETA/ETAG";
            strArray1[index2++, index3] = "materiale";
            strArray1[index2++, index3] = "caratt.resist. :";
            strArray1[index2++, index3] = "   Fzk,dwn";
            strArray1[index2++, index3] = "   Fzk,up";
            strArray1[index2++, index3] = "   Flat,k";
            if (scarpa.tipon == 0)
            {
                strArray1[index2++, index3] = "   Fax,k,s";
                strArray1[index2++, index3] = "   Fax,k,w";
            }
            ++index3;
            index2 = 1;
            lstr = scarpa.descrizione;
            // The plain description "scarpa" is printed as " scarpa metallica"; any other
            // description is printed unchanged.
            if (scarpa.descrizione == "scarpa")
                lstr = " scarpa metallica";
            strArray1[index2++, index3] = lstr;
            strArray1[index2++, index3] = scarpa.tipo(1);
            lstr = "legno-legno";
            if (scarpa.tipo_collegamento == 1)
                lstr = "legno-cemento";
            strArray1[index2++, index3] = lstr;
            strArray1[index2++, index3] = scarpa.ETA;
            strArray1[index2++, index3] = scarpa.materiale;
            // Row 6 holds only the "caratt.resist. :" heading, so its value cell is skipped.
            ++index2;
            // Each resistance is divided by 1000, shown as an absolute value rounded to two
            // decimals and tagged by sign: a negative stored value gets "(2)" and any other value
            // gets "(1)", as the footnotes explain. For example, -12340 prints 12.34 kN (2) and
            // 8500 prints 8.5 kN (1), in the current culture's number format.
            double num5 = Math.Round(Math.Abs(scarpa.Fzrk_down[index1] / 1000.0), 2);
            lstr = num5.ToString() + " kN";
            if (scarpa.Fzrk_down[index1] < 0.0)
                lstr = lstr + " (2)";
            if (scarpa.Fzrk_down[index1] >= 0.0)
                lstr = lstr + " (1)";
            strArray1[index2++, index3] = lstr;
            num5 = Math.Round(Math.Abs(scarpa.Fzrk_up[index1]) / 1000.0, 2);
            lstr = num5.ToString() + " kN";
            if (scarpa.Fzrk_up[index1] < 0.0)
                lstr = lstr + " (2)";
            if (scarpa.Fzrk_up[index1] >= 0.0)
                lstr = lstr + " (1)";
            strArray1[index2++, index3] = lstr;
            num5 = Math.Round(Math.Abs(scarpa.Flatrk[index1]) / 1000.0, 2);
            lstr = num5.ToString() + " kN";
            if (scarpa.Flatrk[index1] < 0.0)
                lstr = lstr + " (2)";
            if (scarpa.Flatrk[index1] >= 0.0)
                lstr = lstr + " (1)";
            strArray1[index2++, index3] = lstr;
            // With tipon 0, Ftrazk[1] fills the steel-side row Fax,k,s and Ftrazk[0] fills the
            // timber-side row Fax,k,w, both tagged "(3)".
            if (scarpa.tipon == 0)
            {
                strArray1[index2++, index3] = Math.Round(Math.Abs(scarpa.Ftrazk[1]) / 1000.0, 2).ToString() + " kN (3)";
                strArray1[index2++, index3] = Math.Round(Math.Abs(scarpa.Ftrazk[0]) / 1000.0, 2).ToString() + " kN (3)";
            }
            // Skips spacer column 3 to write the right labels into column 4; num1 then holds the
            // end row of the left block, 10 or 12.
            ++index3;
            ++index3;
            num1 = index2;
            index2 = 1;
            // Right labels start with dimensions, nailing and a heading with three rows for the
            // supported beam's connectors. For concrete, an anchor heading with three rows and two
            // design resistances follows, ending at row 12; otherwise a supporting-beam connector
            // heading with three rows follows, ending at row 10.
            strArray1[index2++, index3] = "dim. B(La)xHxs [mm]";
            strArray1[index2++, index3] = "chiodatura";
            strArray1[index2++, index3] = "connettori trave portata";
            strArray1[index2++, index3] = "   tipo";
            strArray1[index2++, index3] = "   dxL";
            strArray1[index2++, index3] = "   numero";
            if (scarpa.tipo_collegamento == 1)
            {
                strArray1[index2++, index3] = "ancoranti c.a.";
                strArray1[index2++, index3] = "   tipo";
                strArray1[index2++, index3] = "   barra acciaio";
                strArray1[index2++, index3] = "   num. tot.";
                strArray1[index2++, index3] = "resist. trazione Nrd";
                strArray1[index2++, index3] = "resist.taglio Vrd";
            }
            else
            {
                strArray1[index2++, index3] = "connettori trave portante";
                strArray1[index2++, index3] = "   tipo";
                strArray1[index2++, index3] = "   dxL";
                strArray1[index2++, index3] = "   numero"; 
            }
            index2 = 1;
            // Values go into column 5 from row 1, skipping the heading rows 3 and 7 with ++index2.
            ++index3;
            // The dimension text is B(alette_B)xHxs, so B=60, alette_B=40, H=200 and s=2 give
            // "60(40)x200x2".
            lstr = scarpa.B.ToString() + "(" + scarpa.alette_B.ToString() + ")x" + scarpa.H.ToString() + "x" + scarpa.s.ToString();
            strArray1[index2++, index3] = lstr;
            lstr = "su un lato";
            if (scarpa.lato == 2)
                lstr = "su 2 lati";
            lstr = "totale";
            if (scarpa.chiodatura_totale == 0)
                lstr = "parziale";
            strArray1[index2++, index3] = lstr;
            ++index2;
            lstr = scarpa.connettore_portata.designazione;
            strArray1[index2++, index3] = lstr;
            // The diameter is formatted with clFunctionsGen.string_format_decimale(1) and joined
            // to the length as dxL.
            strArray1[index2++, index3] = scarpa.connettore_portata.d.ToString(clFunctionsGen.string_format_decimale(1)) + "x" + scarpa.connettore_portata.L.ToString();
            // connettore_n_sec is indexed by chiodatura_totale, 0 for partial and 1 for total.
            lstr = scarpa.connettore_n_sec[scarpa.chiodatura_totale].ToString() + " totali";
            strArray1[index2++, index3] = lstr;
            ++index2;
            if (scarpa.tipo_collegamento == 1)
            {
                // The anchor text starts from the anchor type name, and anchor type 0 adds the
                // ancorante kind. A non-empty ancorante_descr replaces the whole text with
                // "ancorante", the kind and that description.
                lstr = scarpa.ancoraggio.tirafondo.ancoraggio_tipi[scarpa.ancoraggio.tirafondo.ancoraggio_tipo];
                if (scarpa.ancoraggio.tirafondo.ancoraggio_tipo == 0)
                    lstr = lstr + " " + scarpa.ancoraggio.tirafondo.ancorante_tipi[scarpa.ancoraggio.tirafondo.ancorante_tipo];
                if (scarpa.ancoraggio.tirafondo.ancoraggio_tipo == 0 && scarpa.ancoraggio.tirafondo.ancorante_descr != "")
                    lstr = "ancorante " + scarpa.ancoraggio.tirafondo.ancorante_tipi[scarpa.ancoraggio.tirafondo.ancorante_tipo] + " " + scarpa.ancoraggio.tirafondo.ancorante_descr;
                strArray1[index2++, index3] = lstr;
                // The bar text is M, the diameter, x, the length, a dash and the steel class name;
                // d=12 and L=150 give " M12x150 - " followed by the class.
                lstr = " M" + scarpa.ancoraggio.tirafondo.d.ToString() + "x" + scarpa.ancoraggio.tirafondo.L.ToString() + " - " + scarpa.ancoraggio.tirafondo.acciaio_classi[scarpa.ancoraggio.tirafondo.acciaio_classe];
                strArray1[index2++, index3] = lstr;
                // For concrete, the anchor count is read from entries 2 and 3 of
                // connettore_n_princ (partial and total), while the timber branch below uses
                // entries 0 and 1.
                lstr = scarpa.connettore_n_princ[2 + scarpa.chiodatura_totale].ToString() + " totali";
                strArray1[index2++, index3] = lstr;
                strArray1[index2++, index3] = scarpa.ancoraggio.tirafondo.ancorante_Nrd.ToString() + " kN (minimo)";
                strArray1[index2++, index3] = scarpa.ancoraggio.tirafondo.ancorante_Vrd.ToString() + " kN (minimo)";
            }
            else
            {
                lstr = scarpa.connettore_portante.designazione;
                strArray1[index2++, index3] = lstr;
                strArray1[index2++, index3] = scarpa.connettore_portante.d.ToString(clFunctionsGen.string_format_decimale(1)) + "x" + scarpa.connettore_portante.L.ToString();
                lstr = scarpa.connettore_n_princ[scarpa.chiodatura_totale].ToString() + " totali";
                strArray1[index2++, index3] = lstr;
            }
            // num1 now holds the end row of the right block, 13 for concrete or 11 for timber, and
            // one more row is added when tipon is 0, so concrete with tipon 0 gives 14.
            num1 = index2;
            
                if (scarpa.tipon == 0)
				{
					num1++;
				}
			
            stampa_xml_crea_tabella(
                ref unione.XmlDoc,
                ref xmlNode2,
                num1,
                aintColSize,
                "tabella_geometria_scarpa_" + scarpa.numero.ToString(),
                stampaSettingColsw,
                tabella_align,
                tabella_borders, "dati connettori", "",
                strArray1);
            // Row 0 cell 1 holds the title, which spans all six columns.
            XmlNode child1 = xmlNode2.ChildNodes[0].ChildNodes[1];
            ((XmlElement)child1).SetAttribute("merge", aintColSize.ToString() + "|1");
            ((XmlElement)child1).SetAttribute("style", "bold");
            // Row 3 cell 4 holds the "connettori trave portata" heading, merged over the right
            // label and value columns.
            XmlNode child2 = xmlNode2.ChildNodes[3].ChildNodes[4];
            ((XmlElement)child2).SetAttribute("merge", "2|1");
            ((XmlElement)child2).SetAttribute("style", "bold");
            // Row 7 cell 4 holds the second right-hand heading, either "ancoranti c.a." or
            // "connettori trave portante".
            int index4 = 7;
            XmlNode child3 = xmlNode2.ChildNodes[index4].ChildNodes[4];
            ((XmlElement)child3).SetAttribute("merge", "2|1");
            ((XmlElement)child3).SetAttribute("style", "bold");
            // Row 6 cell 1 holds the left "caratt.resist. :" heading.
            XmlNode child4 = xmlNode2.ChildNodes[6].ChildNodes[1];
            ((XmlElement)child4).SetAttribute("merge", "2|1");
            ((XmlElement)child4).SetAttribute("style", "bold");
            // As in the angolare table, the "rid" copy of an existing picture goes into the first
            // cell, spanning num1 rows.
            if (File.Exists(fileImg))
            {
                string lstrFilePath = fileImg.Replace(".bmp", "rid.bmp");
                ResizeImage(lstrFilePath, lstrFilePath, num2, num3, false);
                ((XmlElement)xmlNode2.ChildNodes[0].ChildNodes[0]).SetAttribute("img", lstrFilePath);
                ((XmlElement)xmlNode2.ChildNodes[0].ChildNodes[0]).SetAttribute("border", "");
                ((XmlElement)xmlNode2.ChildNodes[0].ChildNodes[0]).SetAttribute("merge", "1|" + num1.ToString());
                ((XmlElement)xmlNode2).SetAttribute("cols", aintColSize.ToString());
                ((XmlElement)xmlNode2).SetAttribute("rows", num1.ToString());
            }
            // Moves the table to the end of unione.xStampa, so the footnotes added next come after
            // it.
            unione.xStampa.AppendChild(xmlNode2);

            // Footnotes are separate "p" paragraphs appended to unione.xStampa. Footnote (3)
            // appears only when tipon is 0, matching the Fax rows, and an empty paragraph closes
            // the block.
            lstr = "(1) : valore calcolato in base a ETA-08/0264 e EN 1995-1-1:2004, (EC5)";
            xmlNode1 = stampa_xml_addText(lstr, ref unione.xStampa, "", "p", 0);
            
            lstr = "(2) : valore esplicito imposto in base a dati forniti dal produttore o calcolo esterno";
            xmlNode1 = stampa_xml_addText(lstr, ref unione.xStampa, "", "p", 0);
				if (scarpa.tipon == 0)
				{
					lstr = "(3) : Resistenza  a trazione/compressione, lato acciaio (s) e legno (w).\n Valore calcolato in base a ETA-08/0264 e EN 1995-1-1:2004 e EC3 (All. J)";
					xmlNode1 = stampa_xml_addText(lstr, ref unione.xStampa, "", "p", 0);
				}
            xmlNode1 = stampa_xml_addText("", ref unione.xStampa, "", "p", 0);
            return xmlNode2;
        }

        /// <summary>
        /// Builds the data table for a clSherpa. A null input returns null, and tipo 1 and tipo 3
        /// are handed to clFunctionStampa along with the shared print settings, so the code below
        /// runs for every other tipo.
        /// </summary>
        private XmlNode stampa_xml_tab_dati_sherpa(
          ref clUnione unione,
          ref clSherpa sherpa,
          ref XmlNode XParent,
          bool b_numerazione)
        {
            if (sherpa == null)
                return null;
            if (sherpa.tipo == 1)
                return clFunctionStampa.stampa_xml_tab_dati_sherpa_UVT(ref unione, ref sherpa, ref XParent, b_numerazione, StampaSetting_Gen);
            if (sherpa.tipo == 3)
                return clFunctionStampa.stampa_xml_tab_dati_sherpa_LockT(ref unione, ref sherpa, ref XParent, b_numerazione, StampaSetting_Gen);
            XmlNode xmlNode1 = null;
            int num1 = 8;
            int num2 = 100;
            int num3 = 200;
            string tabella_borders = StampaSetting_Gen.tabella_borders;
            string tabella_align = "l";
            string stampaSettingColsw = "";
            if (b_numerazione)
                num1 += 2;
            if (XParent == null)
                XParent = unione.xStampa;
            XmlNode xmlNode2 = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(xmlNode2);
            ((XmlElement)xmlNode2).SetAttribute("align", tabella_align);
            ((XmlElement)xmlNode2).SetAttribute("border", tabella_borders);
            int aintColSize = 6;
            string lstrFilePath1 = "";
            // The logo is read from files\sherpa under the program's start folder; when it is
            // missing, the first column narrows to 50.
            string path = Path.Combine(System.Windows.Forms.Application.StartupPath, "files");
            string lstrFilePath2 = Path.Combine(Path.Combine(path, "sherpa"), "Sherpa_logo_cmyk_300dpi.jpg");
            if (File.Exists(lstrFilePath2))
                lstrFilePath1 = lstrFilePath2;
            if (!File.Exists(lstrFilePath1))
                num2 = 50;
            stampaSettingColsw = num2.ToString() + "|80|120|5|90|120";
            ((XmlElement)xmlNode2).SetAttribute("colsw", stampaSettingColsw);
            // Rows are 11 plus 3 per tipo_collegamento step: 11 for timber (0), 14 for concrete
            // (1) and 17 for steel (2). The same count is later read back from the array and
            // passed on as the row count.
            num1 = 11 + 3 * sherpa.tipo_collegamento;
            string[,] strArray1 = new string[num1, aintColSize];
            int index1 = 0;
            int index2 = 1;
            string lstr = "";
            // tipo 2 gets no name after "Dati connettore"; other types append tipi[tipo].
            if (sherpa.tipo != 2)
                lstr = sherpa.tipi[sherpa.tipo];
            // Left labels fill column 1, rows 0 to 10: the title, three data rows, the resistance
            // heading, five resistances and the rigidity row.
            strArray1[index1++, index2] = "Dati connettore "+ lstr;
            strArray1[index1++, index2] = "tipo";
            strArray1[index1++, index2] = "ETA/ETAG";
            strArray1[index1++, index2] = "tipo legno";
            strArray1[index1++, index2] = "caratt.resist. (1):";
            strArray1[index1++, index2] = "   Rax,k";
            strArray1[index1++, index2] = "   Rv,k";
            strArray1[index1++, index2] = "   Rup,k";
            strArray1[index1++, index2] = "   Rlat,k";
            strArray1[index1++, index2] = "   Rtor,k";
            strArray1[index1++, index2] = "rigid. TP (2)";
            ++index2;
            index1 = 1;
            strArray1[index1++, index2] = sherpa.type +" "+ sherpa.dim.ToString();
            strArray1[index1++, index2] = sherpa.ETA;
            strArray1[index1++, index2] = sherpa.tipo_legno;

            // Row 4 is the resistance heading, so its value cell is skipped.
            ++index1;
            
            // R1k, R2k, R3k and R45k are rounded to two decimals and printed in kN, and Rtork in
            // kNmm; unlike the scarpa values, they are not divided by 1000 or tagged by sign.
            double num5 = Math.Round(sherpa.R1k, 2);
			lstr = num5.ToString() + " kN";
			strArray1[index1++, index2] = lstr;
			num5 = Math.Round(sherpa.R2k, 2);
			lstr = num5.ToString() + " kN";
			strArray1[index1++, index2] = lstr;
			num5 = Math.Round(sherpa.R3k, 2);
			lstr = num5.ToString() + " kN";
			strArray1[index1++, index2] = lstr;
			num5 = Math.Round(sherpa.R45k, 2);
			lstr = num5.ToString() + " kN";
			strArray1[index1++, index2] = lstr;

            num5 = Math.Round(sherpa.Rtork, 2);
            lstr = num5.ToString() + " kNmm";
            strArray1[index1++, index2] = lstr;

            // The rigidity row reads "SI" only when trave_princ_NoRotaz is 1, and "NO" for any
            // other value.
            lstr = "NO";
            if (sherpa.trave_princ_NoRotaz == 1) lstr = "SI";
            strArray1[index1++, index2] = lstr;

            ++index2;
            ++index2;
            // This end-row value is replaced by the array height before the table is built.
            num1 = index1;
            index1 = 1;
            // Right labels in column 4 are dimensions, connection, milling, then the
            // supported-beam screw heading with two rows. Either the concrete anchor heading with
            // three rows and two design resistances follows, or the supporting-beam screw heading
            // with two rows.
            strArray1[index1++, index2] = "dim. BxHxs(tot)";
            strArray1[index1++, index2] = "connessione";
            strArray1[index1++, index2] = "fresatura";
            strArray1[index1++, index2] = "connettori trave portata (secondaria)*";
            strArray1[index1++, index2] = "   90°";
            strArray1[index1++, index2] = "   inclin.";
            if (sherpa.tipo_collegamento == 1)
            {
                strArray1[index1++, index2] = "ancoranti c.a.";
                strArray1[index1++, index2] = "   tipo";
                strArray1[index1++, index2] = "   barra acciaio";
                strArray1[index1++, index2] = "   num. tot.";

                strArray1[index1++, index2] = "resist. trazione Nrd";
                strArray1[index1++, index2] = "resist.taglio Vrd";
            }
            else
            {
                strArray1[index1++, index2] = "connettori trave portante (princip.)*";
                strArray1[index1++, index2] = "   90°";
                strArray1[index1++, index2] = "   inclin.";
            }
            index1 = 1;
            ++index2;
            lstr = sherpa.B.ToString() + "x" + sherpa.H.ToString() + "x" + sherpa.S_tot.ToString() + "[mm]";
            strArray1[index1++, index2] = lstr;
            // tipo_collegamento 1 prints "legno-c.a.", 2 prints "legno-acciaio" and anything else
            // prints "legno-legno"; only 1 gets anchor rows below, so 2 lists the supporting-beam
            // screws as timber does.
            lstr = "legno-legno";
            if (sherpa.tipo_collegamento == 1)
                lstr = "legno-c.a.";
            if (sherpa.tipo_collegamento == 2)
                lstr = "legno-acciaio";
            strArray1[index1++, index2] = lstr;
            // fresatura_opt 1 and 2 name the milled beam, and any other value prints "nessuna".
            lstr = "nessuna";
            if (sherpa.fresatura_opt == 1)
                lstr = "trave princip.";
            if (sherpa.fresatura_opt == 2)
                lstr = "trave second.";
            strArray1[index1++, index2] = lstr;
            // Skips the value cell of the supported-beam heading at row 4.
            ++index1;
            // Each screw row reads "n. <count> viti M<d>x<L>", with d formatted by
            // clFunctionsGen.string_format_decimale(1); rows 5 and 6 hold the 90° and the inclined
            // screw groups.
            lstr = "n. "+ sherpa.conn_side_grain_moment.numero_elementi.ToString()+" viti M"+ sherpa.conn_side_grain_moment.d.ToString(clFunctionsGen.string_format_decimale(1)) + "x"+sherpa.conn_side_grain_moment.L;
            strArray1[index1++, index2] = lstr;
                lstr = "n. "+ sherpa.conn_side_grain_inclined.numero_elementi.ToString()+" viti M" + sherpa.conn_side_grain_inclined.d.ToString(clFunctionsGen.string_format_decimale(1)) + "x" + sherpa.conn_side_grain_inclined.L;
                strArray1[index1++, index2] = lstr;
            // A concrete connection skips the value cell of the anchor header.
            if (sherpa.tipo_collegamento == 1)
            {
                ++index1;
            }
            else
            {
                // For any connection other than concrete, the heading at row 7 is skipped and the
                // supporting-beam screw groups fill rows 8 and 9.
                ++index1;
                lstr = "n. " + sherpa.conn_endgrain_moment.numero_elementi.ToString() + " viti M" + sherpa.conn_endgrain_moment.d.ToString(clFunctionsGen.string_format_decimale(1)) + "x" + sherpa.conn_endgrain_moment.L;
                strArray1[index1++, index2] = lstr;
                lstr = "n. " + sherpa.conn_endgrain_inclined.numero_elementi.ToString() + " viti M" + sherpa.conn_endgrain_inclined.d.ToString(clFunctionsGen.string_format_decimale(1)) + "x" + sherpa.conn_endgrain_inclined.L;
                strArray1[index1++, index2] = lstr;
            }
            // Anchor rows 8 to 12 follow the same text rules as the scarpa table.
            if (sherpa.tipo_collegamento == 1)
            {
                lstr = sherpa.ancoraggio.tirafondo.ancoraggio_tipi[sherpa.ancoraggio.tirafondo.ancoraggio_tipo];
                if (sherpa.ancoraggio.tirafondo.ancoraggio_tipo == 0)
                    lstr = lstr + " " + sherpa.ancoraggio.tirafondo.ancorante_tipi[sherpa.ancoraggio.tirafondo.ancorante_tipo];
                if (sherpa.ancoraggio.tirafondo.ancoraggio_tipo == 0 && sherpa.ancoraggio.tirafondo.ancorante_descr != "")
                    lstr = "ancorante " + sherpa.ancoraggio.tirafondo.ancorante_tipi[sherpa.ancoraggio.tirafondo.ancorante_tipo] + " " + sherpa.ancoraggio.tirafondo.ancorante_descr;
                strArray1[index1++, index2] = lstr;
                lstr = " M" + sherpa.ancoraggio.tirafondo.d.ToString() + "x" + sherpa.ancoraggio.tirafondo.L.ToString() + " - " + sherpa.ancoraggio.tirafondo.acciaio_classi[sherpa.ancoraggio.tirafondo.acciaio_classe];
                strArray1[index1++, index2] = lstr;
                strArray1[index1++, index2] = lstr;
                strArray1[index1++, index2] = sherpa.ancoraggio.tirafondo.ancorante_Nrd.ToString() + " kN (minimo)";
                strArray1[index1++, index2] = sherpa.ancoraggio.tirafondo.ancorante_Vrd.ToString() + " kN (minimo)";
            }
            // num1 becomes the array height, 11, 14 or 17.
            num1 = strArray1.GetLength(0);
            stampa_xml_crea_tabella(ref unione.XmlDoc,
                ref xmlNode2,
                num1,
                aintColSize,
                "tabella_geometria_sherpa_" + sherpa.numero.ToString(),
                stampaSettingColsw,
                tabella_align,
                tabella_borders, "dati connettori", "",
                strArray1);
            // Row 0 cell 1 holds the title, spanning six columns. Row 4 cell 4 and row 7 cell 4
            // hold the two right-hand screw or anchor headings, and row 4 cell 1 holds the left
            // resistance heading; these three are each merged over two columns and bolded.
            XmlNode child1 = xmlNode2.ChildNodes[0].ChildNodes[1];
            ((XmlElement)child1).SetAttribute("merge", aintColSize.ToString() + "|1");
            ((XmlElement)child1).SetAttribute("style", "bold");
            XmlNode child2 = xmlNode2.ChildNodes[4].ChildNodes[4];
            ((XmlElement)child2).SetAttribute("merge", "2|1");
            ((XmlElement)child2).SetAttribute("style", "bold");
            int index3 = 7;
            XmlNode child3 = xmlNode2.ChildNodes[index3].ChildNodes[4];
            ((XmlElement)child3).SetAttribute("merge", "2|1");
            ((XmlElement)child3).SetAttribute("style", "bold");
            XmlNode child4 = xmlNode2.ChildNodes[4].ChildNodes[1];
            ((XmlElement)child4).SetAttribute("merge", "2|1");
            ((XmlElement)child4).SetAttribute("style", "bold");
								// The 3D picture is looked up as img\sherpa_3D_01.png under the
								// start folder.
								path = Path.Combine(System.Windows.Forms.Application.StartupPath, "img");
								string lstrFilePath3 = Path.Combine(path, "sherpa_3D_01.png");
								// The logo is placed only for tipo 0. It spans three rows when the
								// 3D picture also exists, leaving space for it below, and all num1
								// rows otherwise.
								if (File.Exists(lstrFilePath1) && sherpa.tipo==0)
								{
									string lstrFilePath4 = lstrFilePath1.Replace(".bmp", "rid.bmp");
									ResizeImage(lstrFilePath4, lstrFilePath4, num2, num3, false);
									((XmlElement)xmlNode2.ChildNodes[0].ChildNodes[0]).SetAttribute("img", lstrFilePath4);
									((XmlElement)xmlNode2.ChildNodes[0].ChildNodes[0]).SetAttribute("border", "");
									((XmlElement)xmlNode2.ChildNodes[0].ChildNodes[0]).SetAttribute("merge", "1|3");
                                    if (File.Exists(lstrFilePath3))
									{
										((XmlElement)xmlNode2.ChildNodes[0].ChildNodes[0]).SetAttribute("merge", "1|3");
									}
									else
									{
										((XmlElement)xmlNode2.ChildNodes[0].ChildNodes[0]).SetAttribute("merge", "1|" + num1.ToString()); // immagine su tutta la verticale
									}									
									((XmlElement)xmlNode2).SetAttribute("cols", aintColSize.ToString());
									((XmlElement)xmlNode2).SetAttribute("rows", num1.ToString());
								}
								// The 3D picture is placed in the fourth row's first cell, which
								// spans the num1 - 3 rows below the logo.
								if (File.Exists(lstrFilePath3))
								{
									string lstrFilePath5 = lstrFilePath3.Replace(".bmp", "rid.bmp");
									ResizeImage(lstrFilePath5, lstrFilePath5, num2, num3, false);
									((XmlElement)xmlNode2.ChildNodes[3].ChildNodes[0]).SetAttribute("img", lstrFilePath5);
									((XmlElement)xmlNode2.ChildNodes[3].ChildNodes[0]).SetAttribute("border", "");
									((XmlElement)xmlNode2.ChildNodes[3].ChildNodes[0]).SetAttribute("merge", "1|" + (num1 - 3).ToString());
									((XmlElement)xmlNode2).SetAttribute("cols", aintColSize.ToString());
									((XmlElement)xmlNode2).SetAttribute("rows", num1.ToString());
								}
									// Moves the finished table to the end of unione.xStampa,
									// before its footnote.
									unione.xStampa.AppendChild(xmlNode2);
								// The three footnotes go into one paragraph, separated by newline
								// characters.
								lstr = "(*) per la tipologia viti vedi documentazione produttore\n";
								lstr += "(1) le caratteristiche di resistenza sono garantite solo alle condizioni previste dal produttore. \n In particolare per le viti si faccia riferimento alla scheda prodotto o manuale d'uso del produttore.\n";
								lstr += "(2) indica se la trave principale si considera impedita di ruotare intorno al suo asse";
								xmlNode1 = stampa_xml_addText(lstr, ref unione.xStampa, "", "p", 0);
                return xmlNode2;
            }
    }
}
