/*
 * Builds the XML print description of a connector data sheet. Each stampa_xml_tab_dati_sherpa_*
 * method fills a string grid of labels and values. It then hands the grid to
 * stampa_xml_crea_tabella, which turns it into tr/td nodes under a new tabella element. Afterwards
 * it patches merge, style and image attributes on individual cells by row and column index, and
 * appends a footnote paragraph through stampa_xml_addText. The grid has six columns: an optional
 * product image in column 0, label/value pairs in columns 1–2 and 4–5, and an empty narrow spacer
 * in column 3. The cell patches must follow table creation, because they address nodes that
 * stampa_xml_crea_tabella creates.
 */
using System.IO;
using System;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
     partial class clFunctionStampa
    {
		/// <summary>
		/// Builds the LockT-Midi table and returns its tabella node. The node is first attached to
		/// XParent, or to unione.xStampa when XParent is null, and later appended to unione.xStampa
		/// again.
		/// </summary>
		public static XmlNode stampa_xml_tab_dati_sherpa_LockT(ref clUnione unione,ref clSherpa sherpa, ref XmlNode XParent, bool b_numerazione, clStampaSetting StampaSetting_Gen) {
            
            XmlNode xTab = null, xTag;
			string s = "";
            int rows, i;
			int cols = 12, w1 = 100, h1 = 200;
		    int cols2 = 0;
            string tabella_borders = StampaSetting_Gen.tabella_borders, tabella_align = "l";
			string tabella_width="";
			if (b_numerazione) cols += 2; 
			if (XParent == null) XParent = unione.xStampa;
			xTab = unione.XmlDoc.CreateElement("tabella");
			XParent.AppendChild(xTab);
			((XmlElement)xTab).SetAttribute("align", tabella_align);
			((XmlElement)xTab).SetAttribute("border", tabella_borders);
			// Six grid columns, matching the six widths in tabella_width: image, label, value,
			// spacer, label, value.
			cols2 = 6;
			string filename = "";
            string filename_orig = Path.Combine(Application.StartupPath, "files");
			filename_orig=Path.Combine(clFunctionExtra.LockTmidi_dirfiles(),"LockT_midi_img_01.PNG");
            // filename stays empty when the picture is missing, so every later
            // File.Exists(filename) check fails and no image cell is written.
            if (File.Exists(filename_orig)) filename = filename_orig;
			// Without a picture the first column shrinks from 100 to 50, giving the widths
			// 50|80|120|5|90|120.
			if (!File.Exists(filename)) w1 = 50;
			tabella_width = w1.ToString() + "|80|120|5|90|120";
			((XmlElement)xTab).SetAttribute("colsw", tabella_width);
			// Grid height depends on the connection kind: 11 rows for tipo_collegamento 0, 14 for
			// 1 and 17 for 2. The left label column fills rows 0–10, so 11 rows is the smallest
			// grid that holds it.
			cols = 11+ 3*sherpa.tipo_collegamento;
			string[,] ArrDati = new string[cols, cols2];
			// Used for fresatura option 1; it reads pilastro only when traveM.tipo is 1.
			string tipo_trave = "trave princ.";
			if (sherpa.traveM.tipo==1) tipo_trave="pilastro";
			rows = 0; i = 1;
			// Column 1 labels, rows 0–10: the title in row 0, then one label for each value filled
			// into column 2 below.
			ArrDati[rows++, i] = "Dati connettore LockT-Midi"; ArrDati[rows++, i] = "tipo"; ArrDati[rows++, i] = "dim. BxHxs(tot)"; ArrDati[rows++, i] = "ETA/ETAG"; ArrDati[rows++, i] = "tipo stop"; 
			// The row 9 label is trave princ. when traveM.tipo is 0 and pilastro otherwise.
			ArrDati[rows++, i] = "connessione"; ArrDati[rows++, i] = "fresatura"; ArrDati[rows++, i] = "chiodatura"; ArrDati[rows++, i] = "connettori*"; s="pilastro"; if (sherpa.traveM.tipo==0) s="trave princ."; ArrDati[rows++, i] = s; ArrDati[rows++, i] = "trave sec.";
			i++; rows = 1;
			// When tipo is 0 the text is rebuilt from type and dim, but the types lookup runs
			// first, so nType must be a valid index in both cases.
			s = sherpa.types[sherpa.nType];if (sherpa.tipo == 0) s = sherpa.type + " " + sherpa.dim.ToString();
			ArrDati[rows++, i] = s;
			s = sherpa.B + "x" + sherpa.H + "x" + sherpa.S_tot + "[mm]"; ArrDati[rows++, i] = s;
			ArrDati[rows++, i] = sherpa.ETA;
			s = sherpa.stop_opzioni[sherpa.stop_opt];
			// Stop option 0 replaces the list text with the inclined screws: for example, 4
			// elements print as "n. 4 viti " followed by designazione_full and " a 45°".
			if (sherpa.stop_opt==0) s="n. " + sherpa.conn_side_grain_inclined.numero_elementi.ToString() + " viti " + sherpa.conn_side_grain_inclined.designazione_full + " a 45°";
			ArrDati[rows++, i] = s;
			// Any tipo_collegamento other than 1 or 2 prints legno-legno.
			s = "legno-legno"; if (sherpa.tipo_collegamento == 1) s = "legno-c.a."; if (sherpa.tipo_collegamento == 2) s = "legno-acciaio"; ArrDati[rows++, i] = s;
			// Option 0, or any value outside 1–3, prints nessuna.
			s = "nessuna"; if (sherpa.fresatura_opt == 1) s = tipo_trave; if (sherpa.fresatura_opt == 2) s = "trave second."; if (sherpa.fresatura_opt == 3) s = "entrambi";
			ArrDati[rows++, i] = s;
			s = sherpa.chiodature[sherpa.chiodatura];
			ArrDati[rows++, i] = s;
			// Row 8 is the connettori* header; it has no value and is merged across two cells
			// later.
			rows++;
			// Hyphens in the designation are printed as spaces.
			ArrDati[rows++, i] = "n. "+ sherpa.conn_side_grain_moment.numero_elementi.ToString() + " "+sherpa.conn_side_grain_moment.designazione_full.Replace("-"," ");
			ArrDati[rows++, i] = "n. "+ sherpa.conn_endgrain_moment.numero_elementi.ToString() + " "+sherpa.conn_endgrain_moment.designazione_full.Replace("-"," ");
			// i jumps to 4, leaving column 3 empty as the spacer. cols now holds the 11 rows used
			// by the left pair, later used as the image's vertical span.
			i++; i++;cols=rows;
			rows = 1;
			// Right-pair labels fill rows 1–9, with the resistance header in row 1.
			ArrDati[rows++, i] = "caratt.resist. (1):";
			ArrDati[rows++, i] = "   Rv,k,timber";
			ArrDati[rows++, i] = "   Rv,k,alu";
			ArrDati[rows++, i] = "   Rup,k,timber";
			ArrDati[rows++, i] = "   Rlat,k,timber";
			ArrDati[rows++, i] = "   Rlat,k,steel";
			ArrDati[rows++, i] = "   Rax,k,timber";
			ArrDati[rows++, i] = "   Rax,k,alu";
			ArrDati[rows++, i] = "   gM,alu/steel";
			// Values restart at row 2, beside the first resistance label. Each is rounded to two
			// decimals, so 12.3456 becomes 12.35 before " kN" is added.
			rows = 2;
			i++;
			s = Math.Round(sherpa.R2k_calc, 2) + " kN"; ArrDati[rows++, i] = s;
			s = Math.Round(sherpa.Rvk_steel, 2) + " kN"; ArrDati[rows++, i] = s;
			s = Math.Round(sherpa.R3k_calc, 2) + " kN"; ArrDati[rows++, i] = s;
			s = Math.Round(sherpa.R45k_calc, 2) + " kN"; ArrDati[rows++, i] = s;
			s = Math.Round(sherpa.Rlat_steel, 2) + " kN"; ArrDati[rows++, i] = s;
			s = Math.Round(sherpa.R1k_calc, 2) + " kN"; ArrDati[rows++, i] = s;
			s = Math.Round(sherpa.Rax_steel, 2) + " kN"; ArrDati[rows++, i] = s;
			s = Math.Round(clFunctionsGen.gM_alu(), 2).ToString() ?? "";  ArrDati[rows++, i] = s;
			// Every array row is emitted, including the trailing empty rows that tipo_collegamento
			// 1 or 2 adds.
			rows = ArrDati.GetLength(0);
			stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTab, rows, cols2, "tabella_geometria_sherpa_" + sherpa.numero, tabella_width, tabella_align, tabella_borders, "dati connettori", "", ArrDati);
			// These fixes rely on stampa_xml_crea_tabella adding rows to the still empty xTab in
			// array order, so ChildNodes[r].ChildNodes[c] is grid cell (r, c). The title cell gets
			// merge 6|1 and bold.
			xTag = xTab.ChildNodes[0].ChildNodes[1]; ((XmlElement)xTag).SetAttribute("merge", cols2 + "|1"); ((XmlElement)xTag).SetAttribute("style", "bold");
			// Row 8, column 1 is the connettori* header.
			xTag = xTab.ChildNodes[8].ChildNodes[1]; ((XmlElement)xTag).SetAttribute("merge", "2|1"); ((XmlElement)xTag).SetAttribute("style", "bold");
			// cols2 - 2 is column 4, the caratt.resist. header in row 1.
			xTag = xTab.ChildNodes[1].ChildNodes[cols2 - 2]; ((XmlElement)xTag).SetAttribute("merge", "2|1"); ((XmlElement)xTag).SetAttribute("style", "bold");
			//immagine
			string imgfile = "";
			
			
			
			
            if (File.Exists(filename))
            {
				FileInfo fi1 = new FileInfo(filename);		
				string extension = fi1.Extension;
				string filename_1 = fi1.Name;
				// The extension string includes its dot, so LockT_midi_img_01.PNG becomes
				// LockT_midi_img_01rid..PNG in the temporary folder.
				string filename_2 = filename_1.Replace(extension, "rid." + extension);
				filename_2 = Path.Combine(frmMain.DirTmp, filename_2);
				// w1 is still 100 here, because it drops to 50 only when the file is missing; the
				// copy is resized to 100 by 200.
				clFunctionDisegna.ResizeImage(filename, filename_2, w1, h1, false);
				imgfile = filename_2;
				// If no resized copy was produced, the original picture is referenced instead.
				if (!File.Exists(filename_2)) imgfile = filename;
				// The 1|3 merge is replaced on the next line by 1|cols, so the image spans the 11
				// filled rows. The table's rows attribute is then set to cols rather than the
				// array height.
				xTag = xTab.ChildNodes[0].ChildNodes[0]; ((XmlElement)xTag).SetAttribute("img", imgfile); ((XmlElement)xTag).SetAttribute("border", ""); ((XmlElement)xTag).SetAttribute("merge", "1|3");
				((XmlElement)xTab.ChildNodes[0].ChildNodes[0]).SetAttribute("merge", "1|" + cols.ToString());
				((XmlElement)xTab).SetAttribute("cols", cols2.ToString());
				((XmlElement)xTab).SetAttribute("rows", cols.ToString());
			}
            // AppendChild moves a node that already has a parent, so the table ends up as the last
            // child of unione.xStampa even when XParent was another node.
            unione.xStampa.AppendChild(xTab);
			// Footnotes for the (*) and (1) markers used in the labels; they always go to xStampa,
			// after the table.
			s = "(*) per la tipologia viti vedi documentazione produttore"+"\n"; 
			s += "(1) le caratteristiche di resistenza sono garantite solo alle condizioni previste dal produttore. \n In particolare per le viti si faccia riferimento alla scheda prodotto o manuale d'uso del produttore."+"\n";
			s+="\n\n"; xTag = stampa_xml_addText(s, ref unione.xStampa, "", "p", 0, "", "l", tabella_borders, null);
			return xTab;
		}
        /// <summary>
        /// Builds the UV-T table with the same six-column layout as the LockT table. Here
        /// resistances sit in the left pair, and geometry and connectors in the right pair, whose
        /// length depends on the connection kind.
        /// </summary>
        public static XmlNode stampa_xml_tab_dati_sherpa_UVT(ref clUnione unione,ref clSherpa sherpa, ref XmlNode XParent, bool b_numerazione, clStampaSetting StampaSetting_Gen)
        {
            XmlNode xTab = null, xTag;
			string s = "";
            int rows, i;
			int cols = 8, w1 = 100, h1 = 200;
			int cols2 = 0;
            string tabella_borders = StampaSetting_Gen.tabella_borders, tabella_align = "l";
			string tabella_width="";
			if (b_numerazione) cols += 2; 
			if (XParent == null) XParent = unione.xStampa;
			xTab = unione.XmlDoc.CreateElement("tabella");
			XParent.AppendChild(xTab);
			((XmlElement)xTab).SetAttribute("align", tabella_align);
			((XmlElement)xTab).SetAttribute("border", tabella_borders);
			cols2 = 6;
			string filename = "";
            string filename_orig = Path.Combine(Application.StartupPath, "files");
			filename_orig = Path.Combine(filename_orig, "UVT");
			// The picture is read from files/UVT/UVT_img01.PNG under the application start-up
			// folder.
			filename_orig = Path.Combine(filename_orig, "UVT_img01.PNG");
            if (File.Exists(filename_orig)) filename = filename_orig;
			if (!File.Exists(filename)) w1 = 50;
			tabella_width = w1.ToString() + "|80|120|5|90|120";
			((XmlElement)xTab).SetAttribute("colsw", tabella_width);
			// 11, 14 or 17 rows for tipo_collegamento 0, 1 or 2. The right labels reach row 13
			// only in the legno-c.a. case, which gets 14 rows.
			cols = 11 + 3 * sherpa.tipo_collegamento;
			string[,] ArrDati = new string[cols, cols2];
			rows = 0; i = 1;
			// Left labels fill rows 0–9; row 3 is the resistance header.
			ArrDati[rows++, i] = "Dati connettore UV-T"; ArrDati[rows++, i] = "tipo"; ArrDati[rows++, i] = "ETA/ETAG"; ArrDati[rows++, i] = "caratt.resist. (1):";
			ArrDati[rows++, i] = "   R1,k=Rax,k";
			ArrDati[rows++, i] = "   R2,k=Rv,k";
			ArrDati[rows++, i] = "   R3,k=Rup,k";
			ArrDati[rows++, i] = "   R45,k=Rlat,k";
			ArrDati[rows++, i] = "   Rtor,k";
			ArrDati[rows++, i] = "rigid. TP (2)";
			i++; rows = 1;
			s = sherpa.types[sherpa.nType];if (sherpa.tipo == 0) s = sherpa.type + " " + sherpa.dim.ToString();
			ArrDati[rows++, i] = s;
			ArrDati[rows++, i] = sherpa.ETA;
			// Skips row 3, the header, so each resistance value sits beside its label.
			rows++;
			s = Math.Round(sherpa.R1k, 2) + " kN"; ArrDati[rows++, i] = s;
			s = Math.Round(sherpa.R2k, 2) + " kN"; ArrDati[rows++, i] = s;
			s = Math.Round(sherpa.R3k, 2) + " kN"; ArrDati[rows++, i] = s;
			s = Math.Round(sherpa.R45k, 2) + " kN"; ArrDati[rows++, i] = s;
			// Torsion is printed in kNmm, unlike the kN forces above.
			s = Math.Round(sherpa.Rtork, 2) + " kNmm"; ArrDati[rows++, i] = s;
			// SI only when trave_princ_NoRotaz is 1; footnote (2) explains the row.
			s = "NO"; if(sherpa.trave_princ_NoRotaz==1) s="SI";
			ArrDati[rows++, i] = s;
			// cols records the 10 rows used by the left pair, later used as the image's span.
			i++; i++;cols=rows;
			rows = 1;
			ArrDati[rows++, i] = "dim. BxHxs(tot)";		//1
			ArrDati[rows++, i] = "connessione";			//2
			ArrDati[rows++, i] = "fresatura";			//3
			ArrDati[rows++, i] = "chiodatura";			//4
			ArrDati[rows++, i] = "connettori trave portata (secondaria)*";	//5
			ArrDati[rows++, i] = "   90°";				//6
			ArrDati[rows++, i] = "   45°";				//7
			// For legno-c.a., anchor labels in rows 8–13 replace the principal-beam connector
			// labels that rows 8–10 hold otherwise.
			if (sherpa.tipo_collegamento == 1)
			{
				ArrDati[rows++, i] = "ancoranti c.a.";	//8
				ArrDati[rows++, i] = "   tipo";			//9
				ArrDati[rows++, i] = "   barra acciaio";//10
				ArrDati[rows++, i] = "   num. tot.";	//11
				ArrDati[rows++, i] = "resist. trazione Nrd";	//12
				ArrDati[rows++, i] = "resist.taglio Vrd";	//13
			}
			else {
				ArrDati[rows++, i] = "connettori trave portante (princip.)*";	//8
				ArrDati[rows++, i] = "   90°";			//9
				ArrDati[rows++, i] = "   45°";			//10
			}
			rows = 1;
			i++; s = sherpa.B + "x" + sherpa.H + "x" + sherpa.S_tot + "[mm]"; ArrDati[rows++, i] = s;
			s = "legno-legno"; if (sherpa.tipo_collegamento == 1) s = "legno-c.a."; if (sherpa.tipo_collegamento == 2) s = "legno-acciaio"; ArrDati[rows++, i] = s;
			// Option 3 has no entry here, so it prints nessuna.
			s = "nessuna"; if (sherpa.fresatura_opt == 1) s = "trave princip."; if (sherpa.fresatura_opt == 2) s = "trave second.";
			ArrDati[rows++, i] = s;
			s = sherpa.chiodature[sherpa.chiodatura];	//4
			ArrDati[rows++, i] = s;
			// Skips row 5, the secondary-beam connector header.
			rows++;
			ArrDati[rows++, i] = "n. " + sherpa.conn_side_grain_moment.numero_elementi.ToString() + " " + sherpa.conn_side_grain_moment.designazione_full.Replace("-", " ") + " (90°)";
			ArrDati[rows++, i] = "n. " + sherpa.conn_side_grain_inclined.numero_elementi.ToString() + " " + sherpa.conn_side_grain_inclined.designazione_full.Replace("-", " ") + " (45°)";
			if (sherpa.tipo_collegamento == 1)
			{
				// This skips the value cell of the row-8 anchor header.
				rows++;
			}
			else
			{
				// Skips row 8, the principal-beam connector header, so the two values land in rows
				// 9 and 10.
				rows++;
				ArrDati[rows++, i] = "n. " + sherpa.conn_endgrain_moment.numero_elementi.ToString() + " " + sherpa.conn_endgrain_moment.designazione_full.Replace("-", " ") + " (90°)";
				ArrDati[rows++, i] = "n. " + sherpa.conn_endgrain_inclined.numero_elementi.ToString() + " " + sherpa.conn_endgrain_inclined.designazione_full.Replace("-", " ") + " (45°)";
			}
			if (sherpa.tipo_collegamento == 1) 
			{
				s = sherpa.ancoraggio.tirafondo.ancoraggio_tipi[sherpa.ancoraggio.tirafondo.ancoraggio_tipo];
				// Anchorage kind 0 appends the anchor kind. If ancorante_descr is also non-empty,
				// the next line rebuilds the text as "ancorante", the kind and the description.
				if (sherpa.ancoraggio.tirafondo.ancoraggio_tipo == 0) s += " " + sherpa.ancoraggio.tirafondo.ancorante_tipi[sherpa.ancoraggio.tirafondo.ancorante_tipo];
				if (sherpa.ancoraggio.tirafondo.ancoraggio_tipo == 0 && sherpa.ancoraggio.tirafondo.ancorante_descr!="") s="ancorante " + sherpa.ancoraggio.tirafondo.ancorante_tipi[sherpa.ancoraggio.tirafondo.ancorante_tipo] +" "+ sherpa.ancoraggio.tirafondo.ancorante_descr;
				ArrDati[rows++, i] = s;
				// The bar is formatted from diameter, length and steel class: d 12 and L 200 give
				// " M12x200 - " followed by the class name.
				s = " M" + sherpa.ancoraggio.tirafondo.d + "x" + sherpa.ancoraggio.tirafondo.L + " - " + sherpa.ancoraggio.tirafondo.acciaio_classi[sherpa.ancoraggio.tirafondo.acciaio_classe];
				ArrDati[rows++, i] = s;
				ArrDati[rows++, i] = s;
				// Nrd and Vrd are printed as given, with a "(minimo)" suffix.
				ArrDati[rows++, i] = sherpa.ancoraggio.tirafondo.ancorante_Nrd+ " kN (minimo)";
				ArrDati[rows++, i] = sherpa.ancoraggio.tirafondo.ancorante_Vrd+ " kN (minimo)";
			}
			// rows becomes the array height and is reused as the table's rows attribute in the
			// image block.
			rows = ArrDati.GetLength(0);
			stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTab, rows, cols2, "tabella_geometria_sherpa_" + sherpa.numero, tabella_width, tabella_align, tabella_borders, "dati connettori", "", ArrDati);
			int idx = 0;
			xTag = xTab.ChildNodes[0].ChildNodes[1]; ((XmlElement)xTag).SetAttribute("merge", cols2 + "|1"); ((XmlElement)xTag).SetAttribute("style", "bold");
			idx = 5;
			// Row 5, column 4 is the secondary-beam connector header.
			xTag = xTab.ChildNodes[idx].ChildNodes[4]; ((XmlElement)xTag).SetAttribute("merge", "2|1"); ((XmlElement)xTag).SetAttribute("style", "bold");
			idx = 8;
			// Row 8, column 4 is either the anchor header or the principal-beam header, depending
			// on the connection kind.
			xTag = xTab.ChildNodes[idx].ChildNodes[4]; ((XmlElement)xTag).SetAttribute("merge", "2|1"); ((XmlElement)xTag).SetAttribute("style", "bold");
			// Row 3, column 1 is the resistance header.
			idx = 3; xTag = xTab.ChildNodes[idx].ChildNodes[1]; ((XmlElement)xTag).SetAttribute("merge", "2|1"); ((XmlElement)xTag).SetAttribute("style", "bold");
			//immagine
			string imgfile = "";
			if (File.Exists(filename))
            {
				FileInfo fi1 = new FileInfo(filename);		
				string extension = fi1.Extension;
				string filename_1 = fi1.Name;
				string filename_2 = filename_1.Replace(extension, "rid." + extension);
				filename_2 = Path.Combine(frmMain.DirTmp, filename_2);
				clFunctionDisegna.ResizeImage(filename, filename_2, w1, h1, false);
				imgfile = filename_2;
				if (!File.Exists(filename_2)) imgfile = filename;
				// The image finally spans 1|cols, that is, the 10 rows of the left pair.
				xTag = xTab.ChildNodes[0].ChildNodes[0]; ((XmlElement)xTag).SetAttribute("img", imgfile); ((XmlElement)xTag).SetAttribute("border", ""); ((XmlElement)xTag).SetAttribute("merge", "1|3");
				((XmlElement)xTab.ChildNodes[0].ChildNodes[0]).SetAttribute("merge", "1|" + cols.ToString());
				((XmlElement)xTab).SetAttribute("cols", cols2.ToString());
				((XmlElement)xTab).SetAttribute("rows", rows.ToString());
			}
            // Moves the table under unione.xStampa, as in the LockT method.
            unione.xStampa.AppendChild(xTab);
			s = "(*) per la tipologia viti vedi documentazione produttore" + "\n";
			s += "(1) le caratteristiche di resistenza sono garantite solo alle condizioni previste dal produttore. \n In particolare per le viti si faccia riferimento alla scheda prodotto o manuale d'uso del produttore." + "\n";
			// Footnote (2) belongs to the rigid. TP row.
			s += "(2) indica se la trave principale si considera impedita di ruotare intorno al suo asse" + "\n";
			s += "\n"; xTag = stampa_xml_addText(s, ref unione.xStampa, "", "p", 0, "", "l", tabella_borders, null);
			return xTab;
		}
		
		/// <summary>
		/// Appends a testo element with the given text under XParent and returns it, or returns
		/// null when there is no parent. class and style are always written, even when empty. size,
		/// newpage and align are written only when size &gt; 0, newpage is exactly "1" and align is
		/// non-empty.
		/// </summary>
		public static XmlNode stampa_xml_addText(string testo, ref XmlNode XParent, string newpage, string classe, int size = 0, string style = "", string align = "", string border = "", string extra = "")
        {
            if (XParent == null) return null;
            // The element is created by the parent's own document, so it can be appended without
            // importing.
            System.Xml.XmlNode xDoc = XParent.OwnerDocument.CreateElement("testo");
            XParent.AppendChild(xDoc);
            xDoc.InnerText = testo;
            ((XmlElement)xDoc).SetAttribute("class", classe);
            ((XmlElement)xDoc).SetAttribute("style", style);
            if (size > 0) ((XmlElement)xDoc).SetAttribute("size", size.ToString());
            if (newpage == "1") ((XmlElement)xDoc).SetAttribute("newpage", newpage);
            if (align != "") ((XmlElement)xDoc).SetAttribute("align", align);
            return xDoc;
        }
		/// <summary>
		/// Returns 1 after appending, or 0 when the file is missing or there is no parent; the file
		/// check comes first.
		/// </summary>
		public static int stampa_xml_addImage(string fileimage,string descr,string testo, ref XmlNode XParent, string newpage, string classe, int size, string style, string align, string border, string extra)
        {
            if (File.Exists(fileimage) == false) return 0;
            if (XParent == null) return 0;
            // Appends three siblings in order: an empty testo, an img node carrying path,
            // alignment and caption, and a closing testo.
            System.Xml.XmlNode xDoc = XParent.OwnerDocument.CreateElement("testo");
            XParent.AppendChild(xDoc);
            xDoc = XParent.OwnerDocument.CreateElement("img");
            XParent.AppendChild(xDoc);
            ((XmlElement)xDoc).SetAttribute("img", fileimage);
            ((XmlElement)xDoc).SetAttribute("align", align);
			((XmlElement)xDoc).SetAttribute("descr", descr);
            xDoc = XParent.OwnerDocument.CreateElement("testo");
            XParent.AppendChild(xDoc);
			// The closing testo is appended even when testo is empty; it then stays bare, with no
			// attributes.
			if(testo!="")
			{
				xDoc.InnerText = testo;
				((XmlElement)xDoc).SetAttribute("class", classe);
				((XmlElement)xDoc).SetAttribute("style", style);
				if (size > 0) ((XmlElement)xDoc).SetAttribute("size", size.ToString());
				if (newpage == "1") ((XmlElement)xDoc).SetAttribute("newpage", newpage);
				if (align != "") ((XmlElement)xDoc).SetAttribute("align", align);
			}
            return 1;
        }
		//xml condivisi!
		public static void stampa_xml_crea_tabella(ref XmlDocument xDoc, ref XmlNode xTabella, int rows, int cols, string nome, string colsw, string align, string border, string titolo, string style, string[,] ArrDati)
        {
            ((XmlElement)xTabella).SetAttribute("rows", rows.ToString());
            ((XmlElement)xTabella).SetAttribute("cols", cols.ToString());
            // rows and cols are always written. The optional attributes are skipped when empty, so
            // earlier values on the node, such as align and border set by the callers, stay in
            // place.
            if (nome != "") ((XmlElement)xTabella).SetAttribute("nome", nome);
            if (colsw != "") ((XmlElement)xTabella).SetAttribute("colsw", colsw);
            if (align != "") ((XmlElement)xTabella).SetAttribute("align", align);
            if (border != "") ((XmlElement)xTabella).SetAttribute("border", border);
            if (titolo != "") ((XmlElement)xTabella).SetAttribute("titolo", titolo);
            if (style != "") ((XmlElement)xTabella).SetAttribute("style", style);
            // With no data only the attributes are set, and no rows are created.
            if (ArrDati != null)
            {
                // ArrDati must be at least rows by cols, or indexing throws. Rows are appended
                // after any existing children, so callers that address cells by ChildNodes index
                // need a table that starts empty.
                for (int i = 0; i < rows; i++)
                {
                    System.Xml.XmlNode xRiga = xDoc.CreateElement("tr");
                    xTabella.AppendChild(xRiga);
                    for (int j = 0; j < cols; j++)
                    {
                        System.Xml.XmlNode xCella = xDoc.CreateElement("td");
                        xRiga.AppendChild(xCella);
                        xCella.InnerText = ArrDati[i, j];
                    }
                }
            }
        }
	}
}
