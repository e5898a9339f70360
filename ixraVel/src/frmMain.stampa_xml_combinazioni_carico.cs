/*
 * Builds report tables as XML "tabella" elements: legends, load-combination tables for unione and
 * for a single bar, and a table of anchor blocks. Each method picks the parent node (most fall
 * back to unione.xStampa), creates the tabella and appends it, then sets align, border and colsw.
 * It then fills a string matrix row by row and passes it to stampa_xml_crea_tabella. After that
 * call it styles the generated rows and cells by index, so that styling relies on crea_tabella
 * having made one child per row, each with one child per cell. In the combination tables,
 * carichi_nodo_stampa_num_max and stampa_num_max_verifiche decide whether every combination is
 * printed, only the first N, or only the one numbered num_cmb_crit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmMain : Form
    {
		// 09-03-2015
		private XmlNode stampa_xml_tab_legenda_verifica_carichi(ref clUnione unione,
			ref XmlNode XParent)
		{
			XmlNode x;

			int j = 0, i = 0;

			// Column 0 holds the symbols and column 1 their descriptions, filled by the two passes
			// below.
			int righe = 11;
			int cols = 2;

			string stampa_borders = frmMain.StampaSetting_Gen.tabella_borders;
			string allign = "l";
			string colsw = "";
			
			// A null parent falls back to the print root of unione; because XParent is passed by
			// ref, the caller's variable is set to it as well.
			if (XParent == null) XParent = unione.xStampa;

			x = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(x);
				
			((XmlElement)x).SetAttribute("aux", "tabella_legenda_verifiche_01");
			((XmlElement)x).SetAttribute("align", allign);
			((XmlElement)x).SetAttribute("border", stampa_borders);
			colsw = "100";
			((XmlElement)x).SetAttribute("colsw", colsw);

            string[,] dati = new string[righe, cols];
			
			// i advances after each write, so symbols fill column 0 in order. The reset of i below
			// pairs each description with the symbol on the same row, so both lists must keep the
			// same order.
			i = 0; j = 0;
			dati[i++, j] = "kmod";
			dati[i++, j] = "gM";
			dati[i++, j] = "F, M";
			dati[i++, j] = "Vd,b max";
			dati[i++, j] = "Nd,max";
			dati[i++, j] = "VRd,b rif";
			dati[i++, j] = "VRd,b1";
			dati[i++, j] = "VRd,b";
			dati[i++, j] = "cVN";
			dati[i++, j] = "status";
			
			i = 0; j = 1;
			dati[i++, j] = "coeff. di modifica relativo alla classe di servizio e  durata del carico minimo";
			dati[i++, j] = "coeff. sicurezza parziale del materiale per la combinazione di verifica";
			dati[i++, j] = "Sollecitazioni di progetto";
			dati[i++, j] = "Massima azione di taglio di progetto agente sul singolo connettore";
			dati[i++, j] = "Massima sollecitazione assiale (trazione) sul connettore maggiormente sollecitato";
			dati[i++, j] = "Resistenza di progetto per rifollamento della piastra di acciaio";
			dati[i++, j] = "Resistenza di progetto a taglio del connettore";
			dati[i++, j] = "Resistenza a taglio di progetto del connettore complessiva per le superf. di taglio";
			dati[i++, j] = "coeff. di verifica a taglio e trazione (Verificato se <=1)";
			dati[i++, j] = "status di verifica di resistenza dell’unione";

			// crea_tabella receives the same x by ref and fills it with the rows of dati.
			stampa_xml_crea_tabella( ref unione.XmlDoc, ref x, 
				righe, cols, "tabella_legenda_verifiche_carichi_01", 
				colsw, allign, stampa_borders, 
				"dati connettori", "", dati );
			
			return x;
		}
		/// <summary>
		/// Generic legend: copies ArrData (rows × cols) into a tabella, inserting titolo as an
		/// extra first row when needed, and returns the table, or null when no XmlDocument can be
		/// found.
		/// </summary>
		private XmlNode stampa_xml_tab_legenda_gen(ref clUnione unione, 
			ref XmlNode XParent, string[,] ArrData, 
			string testo, string nometab, string titolo)
		{
			XmlNode x, tab;

			int i, j;

			int righe = ArrData.GetLength(0);
			int cols = ArrData.GetLength(1);

			string stampa_borders = frmMain.StampaSetting_Gen.tabella_borders;
			string allign = "l";
			string colsw = "";

			// The parent falls back to unione.xStampa only when unione exists; without unione, the
			// caller must pass XParent so that its OwnerDocument can be used.
			if (XParent == null && unione != null) XParent = unione.xStampa;

            XmlDocument doc = null;

            if (unione != null) doc = unione.XmlDoc;
            if (unione == null && XParent != null) doc = XParent.OwnerDocument;
            // With neither unione nor XParent there is no document, and null is returned before
            // any element is created.
            if (doc == null) return null;

            tab = doc.CreateElement("tabella");
            XParent.AppendChild(tab);

            ((XmlElement)tab).SetAttribute( "aux", "tabella_legenda_" + nometab);
            ((XmlElement)tab).SetAttribute( "align", allign);
            ((XmlElement)tab).SetAttribute( "border", stampa_borders);
			colsw = "100";
			((XmlElement)tab).SetAttribute( "colsw", colsw);

            string[,] dati = new string[righe, cols];

			bool istit = false;
			
			// A title row is added only if titolo is non-empty and, once the cells are trimmed,
			// matches neither of the first two label cells, so data already carrying the title is
			// not titled twice. When row 0 does not match, row 1 is read, so ArrData needs at
			// least two rows. Example: a 4×2 ArrData with a new titolo gives a 5×2 dati with
			// titolo at [0,0] and the data shifted down one row.
			if (ArrData[0, 0].Trim() != titolo && titolo != "" && ArrData[1, 0].Trim() != titolo )
			{
				// dati is reallocated one row taller; the other cells of the title row stay null.
				dati = new string[righe+1, cols];
				for (i = 0; i < righe; i++)
				{
					for (j = 0; j < cols; j++)
					{ dati[i + 1, j] = ArrData[i, j]; }
				}
				dati[0,0] = titolo;
				righe++;
				istit = true;
			}
			else
			{ 
				// Otherwise dati is a plain cell-by-cell copy of ArrData.
				for (i = 0; i < righe; i++)
				{
					for (j = 0; j < cols; j++)
					{ dati[i, j] = ArrData[i, j]; }
				}
			}

			stampa_xml_crea_tabella(ref doc, ref tab,
				righe, cols, "tabella_legenda_" + nometab, 
				colsw, allign, stampa_borders, 
				titolo, "", dati);

			// Only a title row added here gets styled: its first cell is merged across all cols
			// (e.g. "3|1" for three columns), made bold, centered and size 12. The ChildNodes
			// check keeps the index access off an empty table.
			if (istit && tab.ChildNodes.Count > 0) // prima riga merge
			{
				x = tab.ChildNodes[0].ChildNodes[0];

				((XmlElement)x).SetAttribute("merge", cols.ToString() + "|1");
				((XmlElement)x).SetAttribute("style", "bold");
				((XmlElement)x).SetAttribute("align", "center");
				((XmlElement)x).SetAttribute("size", "12");
			}

			return tab;
		}
        
        /// <summary>
        /// Table of unione.carichiNodo: a title row, a header row, then one row per combination, or
        /// only the critical combination when printing is limited.
        /// </summary>
        private XmlNode stampa_xml_tab_combinazioni_carico(ref clUnione unione, 
            ref XmlNode XParent, bool b_numerazione)
        {
            XmlNode x, tab;
			string stval="";
			int i, j;
			// Despite its name, cols is the number of decimals used by Math.Round for forces and
			// moments, not a column count.
			int cols = 2; // dec. arrotondamento
			
			// Two extra rows: the title (row 0) and the column header (row 1).
			int righeTot = unione.carichiNodo.Count + 2;
			bool stampa_max_verifica = false;
			// Limited mode applies when stampa_num_max_verifiche is positive and there are more
			// combinations than carichi_nodo_stampa_num_max. It shrinks the table to 3 rows
			// showing only the combination numbered num_cmb_crit. Example: 40 combinations with
			// limit 10 give righeTot 3 instead of 42.
			if (unione.stampa_num_max_verifiche > 0 && 
				unione.carichiNodo.Count > unione.carichi_nodo_stampa_num_max)
				stampa_max_verifica = true;

			if (stampa_max_verifica) righeTot = 3;

			double gM; // 08-03-2019 gammaM per sollecitazioni

			int colsTot = 0;
            string stampa_borders = frmMain.StampaSetting_Gen.tabella_borders;
            string allign = "l";
            string colsw = "";

			string infotes = "";

			if (XParent == null) XParent = unione.xStampa;

			tab = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(tab);
				
			((XmlElement)tab).SetAttribute("align", allign);
			((XmlElement)tab).SetAttribute("border", stampa_borders);
			
			// 13 columns: n., description, duration, combination type, service class, kmod, gM and
			// the six components. colsw starts with 7 widths and the loop adds 6, giving one width
			// per column.
			colsTot = 13;
			colsw = "15|75|55|55|30|35|35";
			for (i = 0; i < 6; i++) colsw += "|35";
			((XmlElement)tab).SetAttribute("colsw", colsw);

			string[,] tabMatr = new string[righeTot, colsTot];
			int r = 0;
            
			// 1^ riga
            tabMatr[0, 0] = "SOLLECITAZIONI DI PROGETTO";
			r = 1;
            j = 0;
			tabMatr[r, j++] = "n.";
            tabMatr[r, j++] = "descrizione";
            tabMatr[r, j++] = "durata min.";
            tabMatr[r, j++] = "tipo comb";
			tabMatr[r, j++] = "cl. serv.";
			tabMatr[r, j++] = "kmod";
            tabMatr[r, j++] = "gM,legno";
			tabMatr[r, j++] = "Fx" + "\n[kN]"; // 2° riga
			tabMatr[r, j++] = "Fy" + "\n[kN]";
			tabMatr[r, j++] = "Fz" + "\n[kN]";
			tabMatr[r, j++] = "Mx" + "\n[kN]";
            tabMatr[r, j++] = "My" + "\n[kN]";
            tabMatr[r, j++] = "Mz" + "\n[kN]";
			
			// Carichi
            for (i = 2; i < unione.carichiNodo.Count + 2; i++)
            {
				clCarico carico = unione.carichiNodo[i-2];
				
				// In limited mode only the critical combination passes the test: i is moved to the
				// last row (2), the row is filled, and the loop stops. If no combination has
				// number num_cmb_crit, row 2 stays empty.
				if (carico.numero == unione.num_cmb_crit || !stampa_max_verifica)					
				{
					j = 0;
					if (stampa_max_verifica) i = righeTot - 1; // marco come max
					
					tabMatr[i, j++] = carico.numero.ToString();
					tabMatr[i, j++] = carico.descrizione;
					// durata and combinazione_tipo are used as indexes into the combination's
					// label arrays, so they must lie within those arrays.
					tabMatr[i, j++] = carico.Arr_durate_carico[carico.durata];
					tabMatr[i, j++] = carico.combinazione_tipi[carico.combinazione_tipo];
					tabMatr[i, j++] = carico.classe_servizio.ToString();
					tabMatr[i, j++] = carico.Kmod(unione.Norma).ToString();

                    // The gM cell normally shows the numeric gammaMu result. It shows "1.5/1.45"
                    // when that result equals 1.5, and "1.45/1.35" whenever Norma is 2 and
                    // colonna2018 is 1, whatever the value.
                    gM = (carico.gammaMu(unione.Norma,"", unione.colonna2018, unione.gM_sism_2018, 1));
                    infotes = gM.ToString();
                    if (gM == 1.5) infotes = "1.5/1.45";
                    if (unione.Norma == 2 && unione.colonna2018 == 1)
                        infotes = "1.45/1.35";

                    tabMatr[i, j++] = infotes;
                    // Values are rounded to 2 decimals, e.g. 12.3456 becomes 12.35; ToString uses
                    // the current culture's decimal separator.
                    tabMatr[i, j++] = Math.Round(carico.Fx, cols).ToString();
					tabMatr[i, j++] = Math.Round(carico.Fy, cols).ToString();
					tabMatr[i, j++] = Math.Round(carico.Fz, cols).ToString();
					tabMatr[i, j++] = Math.Round(carico.Mx, cols).ToString();
					tabMatr[i, j++] = Math.Round(carico.My, cols).ToString();
					tabMatr[i, j++] = Math.Round(carico.Mz, cols).ToString();
					if (stampa_max_verifica) break;
				}
			}

			stampa_xml_crea_tabella(ref unione.XmlDoc, ref tab, 
				righeTot, colsTot, "tabella_comb_carichi_01", 
				colsw, allign, stampa_borders,  
				"combinazioni di carico", "", tabMatr);
				
			// conti celle base
			
            XmlNode aux = tab.ChildNodes[0].ChildNodes[0];

            ((XmlElement)aux).SetAttribute("merge", colsTot.ToString() + "|1");
            ((XmlElement)aux).SetAttribute("style", "bold");
			((XmlElement)aux).SetAttribute("align", "center");
			((XmlElement)aux).SetAttribute("size", "12");

            // Columns 0 and 1 (number and description) keep their default alignment. Columns 2 to
            // 12 of every row after the title are centered at size 9, and bold only on header row
            // 1.
            for (i = 1; i < righeTot; i++)
            {
				for (j = 2; j < colsTot; j++)
                {
					if (i==1) // prima coppia di righe 
						((XmlElement)tab.ChildNodes[i].ChildNodes[j]).SetAttribute("style", "bold");
					
					((XmlElement)tab.ChildNodes[i].ChildNodes[j]).SetAttribute("align", "c");
					((XmlElement)tab.ChildNodes[i].ChildNodes[j]).SetAttribute("size", "9");
				}
			}

			return tab;
        }

		// 03-11-2012
        private XmlNode stampa_xml_tab_combinazioni_carico_trave(ref clUnione unione, 
			ref clTrave asta, 
            ref XmlNode XParent, bool b_numerazione)
        {
			// With a null bar, nothing is appended and null is returned.
			if (asta == null) return null;
		
            XmlNode x, tab;
			string stval = "", des = "";
			int j;
			int cols = 2; // dec. arrotondamento

			// stampe_import_tipo indexes stampe_import_tipi; a negative value leaves prgname
			// empty, and the project note is then left out of the 3D row.
			int nomprg = frmMain.Progetto.stampe_import_tipo;
			string prgname = "";
			if(nomprg >= 0) prgname = frmMain.Progetto.stampe_import_tipi[nomprg];

			int colsTot = 0, row;
			
			// riga intestazione, n. algebrico ,tipo comb e classe servizio, kmod
            int ilim = 1;
 
            // ilim is the number of data rows. With a positive limit it is the smaller of the
            // count and the limit (limit 5: 12 combinations give 5, 3 give 3). With limit 0 it is
            // every combination when there are fewer than 1000. In all other cases it stays 1,
            // which later prints a single row.
            if (asta.carichi.Count <= unione.carichi_nodo_stampa_num_max
                && unione.carichi_nodo_stampa_num_max > 0) ilim = Math.Min(asta.carichi.Count, unione.carichi_nodo_stampa_num_max);
			
			if (asta.carichi.Count > unione.carichi_nodo_stampa_num_max
				&& unione.carichi_nodo_stampa_num_max > 0)
				ilim = unione.carichi_nodo_stampa_num_max;

            if (unione.carichi_nodo_stampa_num_max == 0 && asta.carichi.Count < 1000)
                ilim = asta.carichi.Count;

            // ilim plus the title row and two header rows: e.g. ilim 5 gives 8 rows, or 9 with the
            // 3D row.
            int righeTot = ilim+2+1;
			
			// 03-10-2012
			if (asta.CDS_asta3D_num != "") righeTot+=1; // titolo dati asta
						
			// A bar whose own critical number is negative takes num_cmb_crit from unione.
			if (unione.stampa_num_max_verifiche > 0)
			{
                // combinazione asta non trovata
				if (asta.carichi_cmb_crit < 0)
				{
					asta.carichi_cmb_crit = unione.num_cmb_crit;
				}
			}
			
            string stampa_borders = frmMain.StampaSetting_Gen.tabella_borders;

			string allign = "l";
            string colsw = "";

			if (XParent == null) XParent = unione.xStampa;

			tab = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(tab);
				
			((XmlElement)tab).SetAttribute("align", allign);
			((XmlElement)tab).SetAttribute("border", stampa_borders);
			
			colsTot = 13;
			colsw = "20|70|55|55|30|35|35";
			for (row = 0; row < 6; row++) colsw += "|35";
			((XmlElement)tab).SetAttribute("colsw", colsw);

            string[,] tabMatr = new string[righeTot, colsTot];
			// The title names the reference frame: the local bar frame, unless
			// Carichi_opt_verifica_rif is 0, which selects global.
			tabMatr[0, 0] = "SOLLECITAZIONI DI PROGETTO ASTA : " + asta.descrizione + " (sistema di rif. locale asta)";
			if (asta.Carichi_opt_verifica_rif == 0)
				tabMatr[0, 0] = "SOLLECITAZIONI DI PROGETTO ASTA : " + asta.descrizione + " (sistema di rif. globale)";

			int i;
            
            // 2^ riga pannello ed eventuale asta 3D
			row = 1;
			// Optional row 1 describes the 3D bar: its number, which end it is (CDS_nodoIn 1
			// start, 0 end), both node ids when both are set, and the source project name. It
			// pushes the headers down one row, matching the extra row counted earlier.
			if (asta.CDS_asta3D_num != "")
			{
				des = "aste 3D n. " + asta.CDS_asta3D_num;
				// 03-10-2012 nuovo campo estremo dell'asta
				if (asta.CDS_nodoIn == 1) des += " / estremo iniz.";
				if (asta.CDS_nodoIn == 0) des += " / estremo fin.";

				if (asta.CDS_Nodi[0] != "" && asta.CDS_Nodi[1] != "")
					des += "  -  nodo in. = " + asta.CDS_Nodi[0] + " | nodo fin. = " + asta.CDS_Nodi[1];
				
				if (prgname != "") des += " (modello strutturale da progetto " + prgname + ")";

                    tabMatr[row++, 0] = des;
			}

            // 3^ riga
			j = 0;
			tabMatr[row, j++] = "n.";
            tabMatr[row, j++] = "descrizione";
            tabMatr[row, j++] = "durata min.";
            tabMatr[row, j++] = "tipo comb";
			tabMatr[row, j++] = "cl.";
			tabMatr[row, j++] = "kmod";
			tabMatr[row, j++] = "gM,";
			// Component labels follow the frame (global Fx to Mz; local Vx, Vy, N, Mx, My, Mt),
			// while the values below are read from Fx to Mz in both cases.
			if (asta.Carichi_opt_verifica_rif == 0)
			{
				tabMatr[row, j++] = "Fx";
				tabMatr[row, j++] = "Fy";
				tabMatr[row, j++] = "Fz";
				tabMatr[row, j++] = "Mx";
				tabMatr[row, j++] = "My";
				tabMatr[row, j++] = "Mz";
			}
			else
			{
				tabMatr[row, j++] = "Vx";
				tabMatr[row, j++] = "Vy";
				tabMatr[row, j++] = "N";
				tabMatr[row, j++] = "Mx";
				tabMatr[row, j++] = "My";
				tabMatr[row, j++] = "Mt";
			}
			// 4^ riga
			j = 0; row++;
			tabMatr[row, j++] = "";
            tabMatr[row, j++] = "";
            tabMatr[row, j++] = "carico";
            tabMatr[row, j++] = "";
			tabMatr[row, j++] = "serv.";
            tabMatr[row, j++] = "kmod";
			tabMatr[row, j++] = "legno";
			if (asta.Carichi_opt_verifica_rif == 0)
			{
				tabMatr[row, j++] = "[kN]";
				tabMatr[row, j++] = "[kN]";
				tabMatr[row, j++] = "[kN]";
				tabMatr[row, j++] = "[kNm]";
				tabMatr[row, j++] = "[kNm]";
				tabMatr[row, j++] = "[kNm]";
			}
			else
			{
				tabMatr[row, j++] = "[kN]";
				tabMatr[row, j++] = "[kN]";
				tabMatr[row, j++] = "[kN]";
				tabMatr[row, j++] = "[kNm]";
				tabMatr[row, j++] = "[kNm]";
				tabMatr[row, j++] = "[kNm]";
			}

			// 5^ riga o 6^
			int offrow = row+1;
			int NRR = row;
			
			// The bar's critical number is overwritten with the one from unione, so the single-row
			// filter below compares against num_cmb_crit in every case.
			asta.carichi_cmb_crit = unione.num_cmb_crit;
			int indcrit = -1;
			// When there are more combinations than rows, more than one row, and limited
			// verification printing, the critical combination is written first at row offrow. Its
			// list index is kept in indcrit, so it is shown even when it lies past the first ilim
			// combinations.
			if (asta.carichi.Count > ilim
				&& ilim > 1
				&& unione.stampa_num_max_verifiche > 0)
			{
				for (i = 0; i < asta.carichi.Count; i++)
				{
					clCarico carico = asta.carichi[i];
                    if (carico.numero == unione.num_cmb_crit)
					{
						NRR++;
						indcrit = i;
						j = 0;
						tabMatr[NRR, j++] = carico.numero.ToString();
						tabMatr[NRR, j++] = carico.descrizione;
						tabMatr[NRR, j++] = carico.Arr_durate_carico[carico.durata];
						tabMatr[NRR, j++] = carico.combinazione_tipi[carico.combinazione_tipo];
						tabMatr[NRR, j++] = carico.classe_servizio.ToString();

						tabMatr[NRR, j++] = carico.Kmod(unione.Norma).ToString();
						double kmod = carico.Kmod(unione.Norma);
						stval = kmod.ToString();
						// gM here uses the bar's legno.classe and legno.colonna_DM2018, while the
						// table for unione passes an empty class and unione.colonna2018.
						tabMatr[NRR, j++] = (carico.gammaMu(unione.Norma, asta.legno.classe, asta.legno.colonna_DM2018
                                                                        ,unione.gM_sism_2018, 1)).ToString();
						tabMatr[NRR, j++] = Math.Round(carico.Fx, cols).ToString();
						tabMatr[NRR, j++] = Math.Round(carico.Fy, cols).ToString();
						tabMatr[NRR, j++] = Math.Round(carico.Fz, cols).ToString();
						tabMatr[NRR, j++] = Math.Round(carico.Mx, cols).ToString();
						tabMatr[NRR, j++] = Math.Round(carico.My, cols).ToString();
						tabMatr[NRR, j++] = Math.Round(carico.Mz, cols).ToString();
						j = 0;
						break;
					}						
				}
			}

			// Walks every combination in list order; i - offrow is the list index, and i is not
			// the row written to.
			for (i = offrow; i < asta.carichi.Count + offrow; i++)
			{
				if (NRR == righeTot) break;

				clCarico carico = asta.carichi[i-offrow];

                // Single-row case: with stampa_num_max_verifiche positive, only the critical
                // combination is printed; otherwise the first combination is. Either way the loop
                // ends after one row.
                if (ilim == 1)
				{
					if ( (unione.stampa_num_max_verifiche > 0 && carico.numero != unione.num_cmb_crit)
						|| (unione.stampa_num_max_verifiche > 0 && carico.numero != asta.carichi_cmb_crit 
						&& asta.carichi_cmb_crit > 0))
						continue;

					NRR++;

					j = 0;
					tabMatr[NRR, j++] = carico.numero.ToString();
					tabMatr[NRR, j++] = carico.descrizione;
					tabMatr[NRR, j++] = carico.Arr_durate_carico[carico.durata];
					tabMatr[NRR, j++] = carico.combinazione_tipi[carico.combinazione_tipo];
					tabMatr[NRR, j++] = carico.classe_servizio.ToString();
					tabMatr[NRR, j++] = carico.Kmod(unione.Norma).ToString();
					double kmod = carico.Kmod(unione.Norma);
					stval = kmod.ToString();
					tabMatr[NRR, j++] = (carico.gammaMu(unione.Norma, asta.legno.classe, asta.legno.colonna_DM2018,
                                unione.gM_sism_2018, 1)).ToString();
					tabMatr[NRR, j++] = Math.Round(carico.Fx, cols).ToString();
					tabMatr[NRR, j++] = Math.Round(carico.Fy, cols).ToString();
					tabMatr[NRR, j++] = Math.Round(carico.Fz, cols).ToString();
					tabMatr[NRR, j++] = Math.Round(carico.Mx, cols).ToString();
					tabMatr[NRR, j++] = Math.Round(carico.My, cols).ToString();
					tabMatr[NRR, j++] = Math.Round(carico.Mz, cols).ToString();
					break;
				}
				 
				// Multi-row case: the critical combination is skipped only if it was already
				// placed first (indcrit ≥ 0), and writing stops when the rows run out. Example:
				// ilim 5 with the critical combination at list index 6 gives rows for it and then
				// for indices 0 to 3.
				if (carico.numero != unione.num_cmb_crit || indcrit < 0)
				{
					j = 0; NRR++;
					if (NRR >= righeTot) break;

					tabMatr[NRR, j++] = carico.numero.ToString();
					tabMatr[NRR, j++] = carico.descrizione;
					tabMatr[NRR, j++] = carico.Arr_durate_carico[carico.durata];
					tabMatr[NRR, j++] = carico.combinazione_tipi[carico.combinazione_tipo];
					tabMatr[NRR, j++] = carico.classe_servizio.ToString();
					tabMatr[NRR, j++] = carico.Kmod(unione.Norma).ToString();
					double kmod = carico.Kmod(unione.Norma);
					stval = kmod.ToString();
					tabMatr[NRR, j++] = (carico.gammaMu(unione.Norma, asta.legno.classe, asta.legno.colonna_DM2018,
                                    unione.gM_sism_2018, 1)).ToString();
					tabMatr[NRR, j++] = Math.Round(carico.Fx, cols).ToString();
					tabMatr[NRR, j++] = Math.Round(carico.Fy, cols).ToString();
					tabMatr[NRR, j++] = Math.Round(carico.Fz, cols).ToString();
					tabMatr[NRR, j++] = Math.Round(carico.Mx, cols).ToString();
					tabMatr[NRR, j++] = Math.Round(carico.My, cols).ToString();
					tabMatr[NRR, j++] = Math.Round(carico.Mz, cols).ToString();
				}
			}
			
			// 05-10-2012 - numero configurazioni di carico limitato
			stampa_xml_crea_tabella(ref unione.XmlDoc, ref tab, 
				righeTot, colsTot, "tabella_carichi_asta_" + asta.numero.ToString(), 
				colsw, allign, stampa_borders,  
				"carichi combinati asta", "", tabMatr);
				
			// conti celle base

            XmlNode aux = tab.ChildNodes[0].ChildNodes[0];

            ((XmlElement)aux).SetAttribute("merge", colsTot.ToString() + "|1");
            ((XmlElement)aux).SetAttribute("style", "bold");
			((XmlElement)aux).SetAttribute("align", "center");
			((XmlElement)aux).SetAttribute("size", "12");

			// irow is the first row that gets cell styling. The 3D row, when present, is merged
			// across all columns at size 10 and excluded from that styling.
			int irow=1;
			if (asta.CDS_asta3D_num != "")
			{
				aux = tab.ChildNodes[1].ChildNodes[0];
				((XmlElement)aux).SetAttribute("merge", colsTot.ToString() + "|1");
				((XmlElement)aux).SetAttribute("align", "center");
				((XmlElement)aux).SetAttribute("size", "10");
				irow=2;
			}

            // Columns 2 onward are centered at size 9. Bold is set only when i1 is 1, which the
            // loop reaches only when there is no 3D row.
            for (int i1 = irow; i1 < righeTot; i1++)
            {
				for (j = 2; j < colsTot; j++)
                {
					if (i1==1) // prima coppia di righe 
						((XmlElement)tab.ChildNodes[i1].ChildNodes[j]).SetAttribute("style", "bold");
					
					((XmlElement)tab.ChildNodes[i1].ChildNodes[j]).SetAttribute("align", "c");
					((XmlElement)tab.ChildNodes[i1].ChildNodes[j]).SetAttribute("size", "9");
				}
			}

			// When the list was cut to the first carichi_nodo_stampa_num_max combinations without
			// limited verification printing, a paragraph after the table states how many of the
			// total are shown, e.g. 5 of 12.
			if (unione.carichi_nodo_stampa_num_max > 0 
				&& unione.carichi_nodo_stampa_num_max <  asta.carichi.Count
				&& unione.stampa_num_max_verifiche == 0)
			{
				des = "NB: sono riportati i dati relativi alle prime " + unione.carichi_nodo_stampa_num_max.ToString() + " combinazioni di carico ";
				des += "su " + asta.carichi.Count.ToString() + " totali";

				stampa_xml_addText(des, ref XParent, "", "p", 0, "", "", "");
			}

			return tab;
        }

        /// <summary>
        /// Anchor table: one column per block that exists and is marked for printing, with labels
        /// in column 0 and symbols or units in column 1; returns null when no block qualifies.
        /// </summary>
        private XmlNode stampa_xml_dati_ancoraggi(ref clUnione unione,
            ref List<clBloccoAncoraggio> ListAncoraggi, ref XmlNode XParent)
        {			
            XmlNode x, tab;
			string stval="";
			
			List<clBloccoAncoraggio> l1 = new List<clBloccoAncoraggio>();

			int add_chimico = 0, add_acciaio = 0;

            foreach (clBloccoAncoraggio b1 in ListAncoraggi)
            {
                // 07-04-2012 stampa := '1' && esiste != '0'
                if (b1.esiste == 1 && b1.stampa == 1)
                {
					l1.Add(b1);
					if (b1.tirafondo.cls_classi[b1.tirafondo.cls_classe].ToLower().Contains("espli"))
						add_chimico = 1;
					if (b1.tirafondo.acciaio_classi[b1.tirafondo.acciaio_classe].ToLower().Contains("espli"))
						add_acciaio = 1;
                }
            }

            if (l1.Count == 0) return null;

			int i, j;

			// Label column, symbol column, then one column per block: e.g. 3 blocks give 5
			// columns.
			int cols = l1.Count + 2;
			int righe = 16;

            string stampa_borders = frmMain.StampaSetting_Gen.tabella_borders;
            string allign = "l";
            string colsw = "";

			if (XParent == null) XParent = unione.xStampa;

			string[] valsV = new string[]
			{
				"d. ext. rondella [mm]",
				"spess. rondella [mm]",
			};
				
			// solo se una rondella esiste
			if(l1.Find(delegate(clBloccoAncoraggio c) { return c.tirafondo.rondella.esiste == 1; }) != null)
			{
				// Two rows are reserved when any printed block's rondella has esiste 1.
				righe+=valsV.GetLength(0);
			}

            righe += add_chimico + add_acciaio;
			tab = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(tab);
				
			((XmlElement)tab).SetAttribute("align", allign);
			((XmlElement)tab).SetAttribute("border", stampa_borders);
			
			cols = l1.Count + 2;
			
			// Widths are 150 for labels, 70 for symbols and 100 per block, one entry per column.
			colsw = "150|70";
            for (i = 0; i < l1.Count; i++)
			{
				colsw += "|100";
			}
			((XmlElement)tab).SetAttribute("colsw", colsw);

            string[,] dati = new string[righe, cols];
			
			// Labels go in column 0. The optional fck and fyk/fuk rows sit right after their class
			// rows, so this order must match the value rows written for each block below.
			i = 0; j = 0;
			dati[i++, 0] = "dati ancoraggi";
			dati[i++, 0] = "numero id.";
			dati[i++, 0] = "descrizione";
			dati[i++, 0] = "tipo";
            stval = "";
            dati[i++, 0] = "resistenza di prog. estrazione (*)";
			dati[i++, 0] = "resistenza di prog. a taglio (*)";
			
			dati[i++, 0] = "classe cls";
			if (add_chimico == 1)
				dati[i++, 0] = "  fck";
            dati[i++, 0] = "classe acciaio";
			if (add_acciaio == 1)
				dati[i++, 0] = "  fyk / fuk";
			dati[i++, 0] = "diam. x lunghezza (lungh. efficace)";
			dati[i++, 0] = "numero e passo ancor. dir. X";
			dati[i++, 0] = "numero e passo ancor. dir. Y";
			
			dati[i++, 0] = "numero tot ancoraggi";
			
            dati[i++, 0] = "(*)per ancoranti chimici o meccanici la resistenza è stata fornita esplicitamente in base alle schede produttori.";

            // Column 1 starts at row 1 below the title and follows the same row order, including
            // the optional rows.
            j = 1; i = 1;
			dati[i++, j] = "";
			dati[i++, j] = "";
			dati[i++, j] = "";
			dati[i++, j] = "Nrjd";
			dati[i++, j] = "Vrdj";
			dati[i++, j] = "";
			if (add_chimico == 1)
				dati[i++, j] = "[N/mm2]";
            dati[i++, j] = ""; 
			if (add_acciaio == 1)
				dati[i++, j] = "[N/mm2]";
			dati[i++, j] = "d x L(Leff) [mm]";
			dati[i++, j] = "njX";
			dati[i++, j] = "njY";
			
			dati[i++, j] = "nj";

			// Block j-1 of l1 goes into column j+1, after the two label columns.
			for (j = 1; j < l1.Count + 1; j++)
            {
                clBloccoAncoraggio BL = l1[j - 1];
                if (BL != null)
                {
                    i = 1;
                    dati[i++, j+1] = BL.numero.ToString();
                    stval = BL.descrizione;
                    // Type 0 shows the ancorante fields, with Nrd and Vrd rounded to 1 decimal.
                    // Other types show FtRd_ader and fdv divided by 1000 and rounded to whole kN,
                    // e.g. 23456 gives "23 kN".
                    if (BL.tirafondo.ancoraggio_tipo == 0) // ANC
                    {
						dati[i++, j+1] = BL.tirafondo.ancorante_descr;
						dati[i++, j+1] = "ancorante " + BL.tirafondo.ancorante_tipi[BL.tirafondo.ancorante_tipo];
                        dati[i++, j+1] = Math.Round(BL.tirafondo.ancorante_Nrd, 1).ToString() + " kN";
                        dati[i++, j+1] = Math.Round(BL.tirafondo.ancorante_Vrd, 1).ToString() + " kN";
                    }
                    else
					{
						dati[i++, j+1] = BL.descrizione;
						dati[i++, j+1] = BL.tirafondo.ancoraggio_tipi[BL.tirafondo.ancoraggio_tipo];
						dati[i++, j+1] = Math.Round(BL.tirafondo.FtRd_ader / 1000, 0).ToString() + " kN";
						dati[i++, j+1] = Math.Round(BL.tirafondo.fdv / 1000, 0).ToString() + " kN";
					}

                    stval = BL.tirafondo.cls_classi[BL.tirafondo.cls_classe];
					dati[i++, j+1] = stval;
					if (add_chimico == 1)
						dati[i++, j+1] = Math.Round(BL.tirafondo.fck, 0).ToString();

					stval = BL.tirafondo.acciaio_classi[BL.tirafondo.acciaio_classe];
					dati[i++, j+1] = stval;
					if (add_acciaio == 1)
						dati[i++, j + 1] = Math.Round(BL.tirafondo.fyk, 0).ToString() + " / " + Math.Round(BL.tirafondo.fuk, 0).ToString();
					
					// Diameter as stored, with L and Leq_ancoraggio rounded to whole numbers, e.g.
					// "16 x 300 (250)".
					dati[i++, j+1] = 
						BL.tirafondo.d.ToString() + " x " + 
						Math.Round(BL.tirafondo.L,0).ToString() + " (" + Math.Round(BL.tirafondo.Leq_ancoraggio, 0) + ")";
					dati[i++, j+1] = BL.tirafondi_numero_X.ToString() + " passo " + BL.tirafondi_passo_X.ToString() + " mm";
					dati[i++, j+1] = BL.tirafondi_numero_Y.ToString() + " passo " + BL.tirafondi_passo_Y.ToString() + " mm";
					
					dati[i++, j + 1] = BL.tirafondi_numero.ToString();
				}
            }
				
			// The table height becomes i, the index after the last value written for the final
			// block. Every block writes the same number of rows, so this one count serves all
			// columns.
			righe = i;
			
			stampa_xml_crea_tabella(ref unione.XmlDoc, ref tab, 
				righe, cols, "tabella_dati_connettori", 
				colsw, allign, stampa_borders,  
				"dati connettori", "", dati);
				
			// conti celle base
			
            // nome
			XmlNode aux = tab.ChildNodes[0].ChildNodes[0];

            ((XmlElement)aux).SetAttribute("merge", cols.ToString() + "|1");
            ((XmlElement)aux).SetAttribute("style", "bold");

            // Only the title cell is styled here, merged across all columns and bold; the other
            // cells keep what crea_tabella gave them.
            return tab;
        }
    }

}
