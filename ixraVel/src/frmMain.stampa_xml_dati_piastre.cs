/*
 * Builds the XML tables of a printed report on steel plate joints: plate geometry, hole spacing
 * checks, aluminium bracket data, post base data and the fillet weld check. Each builder reads the
 * model held in the clUnione and creates a "tabella" element under the given parent, or under
 * unione.xStampa when that parent is null. It then fills a string matrix indexed [row, column] and
 * hands it to stampa_xml_crea_tabella. Afterwards each builder walks the generated nodes as
 * ChildNodes[row].ChildNodes[column] to set merge, bold and centring attributes, so those
 * attributes can only be set after the table call has run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;
using static System.Collections.Specialized.BitVector32;
using static System.Net.Mime.MediaTypeNames;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using System.Linq;
using System.Security.Cryptography;
using System.Collections.Specialized;
using System.Security.Policy;
using System.Xml;



using System.Runtime.Remoting.Contexts;
using Application = System.Windows.Forms.Application;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;
using static ixraVel.frmMain;



namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
		/// <summary>
		/// Builds the hole spacing check table with one column per printed plate. The results come
		/// from the verifica_distanze_piastra nodes in unione.xData whose numero matches the plate
		/// number. Returns the new table element, or null with nothing appended when no plate both
		/// exists and is printed.
		/// </summary>
		private XmlNode stampa_xml_tab_verifica_distanze_piastre(ref clUnione unione, 
			ref List<clPiastra> PiastreX, ref XmlNode XParent, bool b_numerazione)
		{
			XmlNode xParent, x;
			List<clPiastra> PiastreY = new List<clPiastra>();
			foreach (clPiastra p in PiastreX)
			{
				// Only plates flagged 1 for both existence and printing get a column; plates with
				// any other value get none.
				if (p.esiste != 1 || p.stampa != 1) continue;
				PiastreY.Add(p);
			}
			if (PiastreY.Count == 0) return null;

			string layout, align /*"l", "c", "r"*/;
			string colsw /*"40|100|150|50"*/, str;
			int i, n;
			int ni, nj;
			int n_col_header = 7;
			layout = StampaSetting_Gen.tabella_borders;
			align = "l";
			str = "";
			// Two more rows hold the connector number and description, giving 9 rows instead of 7.
			if (b_numerazione)
				n_col_header = 7 + 2;

			// Because XParent is passed by ref, a null parent is replaced by unione.xStampa for
			// the caller too.
			if (XParent == null) XParent = unione.xStampa;
			xParent = unione.XmlDoc.CreateElement("tabella");
			XParent.AppendChild(xParent);
			((XmlElement)xParent).SetAttribute("align", align);
			((XmlElement)xParent).SetAttribute("border", layout);

			// Columns are the label, the symbol, and one per plate; with three plates n is 5 and
			// colsw becomes "140|50|70|70|70".
			n = PiastreY.Count + 2;
			colsw = "140|50";
			for (i = 0; i < PiastreY.Count; i++) colsw += "|70";
			((XmlElement)xParent).SetAttribute("colsw", colsw);
			string[,] m = new string[n_col_header, n];

			ni = 0;
			nj = 0;
			// Row labels fill column 0 in the same order the value rows are written below; the ni
			// increments must keep both in step.
			m[ni++, 0] = "VERIFICA SPAZIATURE E DISTANZE MINIME FORI PIASTRE [mm]";
			if (b_numerazione)
			{
				m[ni++, 0] = "numero connettore";
				m[ni++, 0] = "descrizione";
			}
			m[ni++, 0] = "diametro fori";
			str = "dist. long./min";
			// When piastre_verifica_dist_max is 1 the labels announce a third, maximum value,
			// matching the optional "/max" part added to each cell below.
			if (unione.piastre_verifica_dist_max == 1) str = "dist. long./min/max";
			m[ni++, 0] = str;
			str = "dist. trasv./min";
			if (unione.piastre_verifica_dist_max == 1) str = "dist. trasv./min/max";
			m[ni++, 0] = str;
			str = "dist. bordo long/min";
			if (unione.piastre_verifica_dist_max == 1) str = "dist. bordo long/min/max";
			m[ni++, 0] = str;
			str = "dist. bordo trasv./min";
			if (unione.piastre_verifica_dist_max == 1) str = "dist. bordo trasv/min/max";
			m[ni++, 0] = str;
			m[ni++, 0] = "status verifica";

			// Symbol column; the status row gets no symbol and stays null.
			nj = 1;
			ni = 1;
			if (b_numerazione)
			{
				m[ni++, nj] = "";
				m[ni++, nj] = "";
			}
			m[ni++, nj] = "df";
			m[ni++, nj] = "p1";
			m[ni++, nj] = "p2";
			m[ni++, nj] = "e1";
			m[ni++, nj] = "e2";
			XmlNode xDati;
			for (nj = 2; nj < (PiastreY.Count + 2); nj++)
			{
				clPiastra pX = PiastreY[nj - 2];
				if (pX == null) continue;
				ni = 1;
				// Picks the first result node whose numero attribute equals the plate number; with
				// no match the plate's value cells stay null, apart from the numbering rows.
				xDati = unione.xData.SelectSingleNode("verifica_distanze_piastra[@numero=\"" + pX.numero.ToString() + "\"]");
				if (b_numerazione)
				{
					m[ni++, nj] = pX.numero.ToString();
					m[ni++, nj] = pX.descrizione;
				}
				str = "";
				if (xDati != null)
				{
					if (xDati.Attributes.GetNamedItem("d") != null)
						str = xDati.Attributes.GetNamedItem("d").Value;
					m[ni++, nj] = str;
					str = "";
					// Each distance cell is "actual/min", with "/max" appended only when the max
					// check is on. With dist_a1_p1 = 60, min 45 and max 200 the cell reads
					// "60/45/200", or "60/45" without the max check. A missing attribute leaves
					// its part empty, but the slash stays.
					if (xDati.Attributes.GetNamedItem("dist_a1_p1") != null)
						str = xDati.Attributes.GetNamedItem("dist_a1_p1").Value;
					str += "/";
					if (xDati.Attributes.GetNamedItem("piastra_p_traz_long_0") != null)
						str += xDati.Attributes.GetNamedItem("piastra_p_traz_long_0").Value;
					if (xDati.Attributes.GetNamedItem("piastra_p_traz_long_1") != null &&
						unione.piastre_verifica_dist_max == 1) str += "/" + xDati.Attributes.GetNamedItem("piastra_p_traz_long_1").Value;
					m[ni++, nj] = str;

					str = "";
					if (xDati.Attributes.GetNamedItem("dist_a2_p2") != null)
						str += xDati.Attributes.GetNamedItem("dist_a2_p2").Value;
					str += "/";
					if (xDati.Attributes.GetNamedItem("piastra_p_traz_trasv_0") != null)
						str += xDati.Attributes.GetNamedItem("piastra_p_traz_trasv_0").Value;
					if (xDati.Attributes.GetNamedItem("piastra_p_traz_trasv_1") != null &&
						unione.piastre_verifica_dist_max == 1) str += "/" + xDati.Attributes.GetNamedItem("piastra_p_traz_trasv_1").Value;
					m[ni++, nj] = str;

					str = "";
					if (xDati.Attributes.GetNamedItem("dist_a3_e1") != null)
						str += xDati.Attributes.GetNamedItem("dist_a3_e1").Value;
					str += "/";

					if (xDati.Attributes.GetNamedItem("piastra_a_long_0") != null)
						str += xDati.Attributes.GetNamedItem("piastra_a_long_0").Value;
					if (xDati.Attributes.GetNamedItem("piastra_a_long_1") != null &&
						unione.piastre_verifica_dist_max == 1) str += "/" + xDati.Attributes.GetNamedItem("piastra_a_long_1").Value;
					m[ni++, nj] = str;

					str = "";
					if (xDati.Attributes.GetNamedItem("dist_a4_e2") != null)
						str += xDati.Attributes.GetNamedItem("dist_a4_e2").Value;
					str += "/";

					if (xDati.Attributes.GetNamedItem("piastra_a_trasv_0") != null)
						str += xDati.Attributes.GetNamedItem("piastra_a_trasv_0").Value;
					if (xDati.Attributes.GetNamedItem("piastra_a_trasv_1") != null &&
						unione.piastre_verifica_dist_max == 1) str += "/" + xDati.Attributes.GetNamedItem("piastra_a_trasv_1").Value;
					m[ni++, nj] = str;

					str = "";
					if (xDati.Attributes.GetNamedItem("status") != null)
						str += xDati.Attributes.GetNamedItem("status").Value;
					m[ni++, nj] = str;
				}
			}

			stampa_xml_crea_tabella(ref unione.XmlDoc, ref xParent,
								   n_col_header, n,
								   "tabella_verifica_distanze_piastra",
								   colsw, align,
								   layout, "dati connettori", "",
								   m);
			
			// Row 0 cell 0 carries the title; its merge value pairs the column count n with 1, and
			// the cell is made bold.
			x = xParent.ChildNodes[0].ChildNodes[0];
			((XmlElement)x).SetAttribute("merge", n.ToString() + "|1");
			((XmlElement)x).SetAttribute("style", "bold");
			// Centres every plate column from row 1 on and makes the last row, the check status,
			// bold.
			for (ni = 1; ni < n_col_header; ni++)
			{
				for (nj = 2; nj < n; nj++)
				{
					((XmlElement)xParent.ChildNodes[ni].ChildNodes[nj]).SetAttribute("align", "c");
					if (nj > 1 && ni == (n_col_header - 1)) ((XmlElement)xParent.ChildNodes[ni].ChildNodes[nj]).SetAttribute("font", "bold");
				}
			}

			return xParent;
		}
		/// <summary>
		/// Builds the aluminium bracket table with three columns (label, unit, value) and twelve
		/// rows. The hole and connector rows are worded for connection type 0 or 1. Returns null
		/// with nothing appended when no plate of the block is printed.
		/// </summary>
		private XmlNode stampa_xml_tab_dati_staffaAlu(ref clUnione unione, ref clBloccoPiastre Staffa,
			ref XmlNode XParent, bool b_numerazione)
		{
			XmlNode xParent, x;
			List<clPiastra> PiastreY = new List<clPiastra>();
			int nj_esplicito = 0;
			foreach (clPiastra p in Staffa.piastre)
			{
				if (p.esiste == 1 && p.stampa == 1) PiastreY.Add(p);
				if (p.acciaio.classi[p.acciaio.classe].ToLower().Contains("esplicito")) nj_esplicito = 1;
			}
			if (PiastreY.Count == 0) return null;

			string layout, align /*"l", "c", "r"*/;
			string colsw /*"40|100|150|50"*/, str;
			int n;
			int ni, nj;
			int n_col_header = 10 + nj_esplicito;
			int n_col_righe = 3;
			layout = StampaSetting_Gen.tabella_borders;
			align = "l";
			colsw = "";
			str = "";
			if (b_numerazione) n_col_header = n_col_header + 1;
			clPiastra pa =null;
			clPiastra pb = null;
			// The first plate supplies the flange holes and the second the web holes; either can
			// be missing, which leaves the matching row at its default.
			if (Staffa.piastre.Count > 0 ) pa = Staffa.piastre[0]; 
			if (Staffa.piastre.Count > 1) pb = Staffa.piastre[1];

			if (XParent == null) XParent = unione.xStampa;
			xParent = unione.XmlDoc.CreateElement("tabella");
			XParent.AppendChild(xParent);
			((XmlElement)xParent).SetAttribute("align", align);
			((XmlElement)xParent).SetAttribute("border", layout);

			n = n_col_righe;
			colsw = "140|50|140";
			((XmlElement)xParent).SetAttribute("colsw", colsw);
			// The matrix size is fixed here at 12 rows: one title row plus the eleven data rows
			// written below.
			n_col_header = 12;
			string[,] m = new string[n_col_header, n];
			ni = 0;
			nj = 0;
			m[ni++, 0] = "caratteristiche staffa ";
			m[ni++, 0] = "tipo";
			m[ni++, 0] = "produttore";
			m[ni++, 0] = "materiale";
			m[ni++, 0] = "spessore ";
			m[ni++, 0] = "larghezza ala";
			m[ni++, 0] = "larghezza anima";
			m[ni++, 0] = "altezza";
			str =   "fori piccoli ala ";
			// Connection type 1 relabels the flange holes as large holes and the flange connectors
			// as anchors.
			if (Staffa.StaffaAlu.tipo_collegamento == 1) str = "fori grandi ala ";

			m[ni++, 0] = str;
			m[ni++, 0] = "fori anima (spinotti) ";
			str =  "connettori ala";
			if (Staffa.StaffaAlu.tipo_collegamento == 1 ) str = "ancoranti";

			m[ni++, 0] = str;
			m[ni++, 0] = "connettori anima";

			nj = 1;
			ni = 1;
			m[ni++, nj] = "";
			m[ni++, nj] = "";
			m[ni++, nj] = "";
			m[ni++, nj] = "s [mm]";
			m[ni++, nj] = "La [mm]";
			m[ni++, nj] = "Lb [mm]";
			m[ni++, nj] = "h [mm]";
			m[ni++, nj] = "d [mm]";
			m[ni++, nj] = "d [mm]";
			m[ni++, nj] = "n x tipo";
			m[ni++, nj] = "n x tipo";


			nj = 1;
			nj++;
			ni = 1;
			m[ni++, nj] = Staffa.StaffaAlu.descrizione;
			m[ni++, nj] = Staffa.StaffaAlu.produttore;
			m[ni++, nj] = "lega di alluminio EN AW-6005A";
			m[ni++, nj] = Staffa.StaffaAlu.s.ToString();
			m[ni++, nj] = Staffa.StaffaAlu.La.ToString();
			m[ni++, nj] = Staffa.StaffaAlu.Lb.ToString();
			m[ni++, nj] = Staffa.StaffaAlu.H.ToString();
			// For type 0 the first hole of the first plate gives the diameter. For type 1 the
			// larger of its first two holes wins, so holes of 5 and 11 mm print "11".
			str = "";
			if (pa != null && Staffa.StaffaAlu.tipo_collegamento == 0 && pa.Forature.Count > 0) 
				str = pa.Forature[0].d.ToString();
			if (pa != null && Staffa.StaffaAlu.tipo_collegamento == 1 )
			{
				if (pa.Forature.Count > 0)
					str = pa.Forature[0].d.ToString();
				if (pa.Forature.Count > 1 && pa.Forature[1].d > pa.Forature[0].d)
					str = pa.Forature[1].d.ToString();
			}
			m[ni++, nj] = str;
			// The web hole diameter comes from the second plate only when con_fori is 1; otherwise
			// the cell shows "-".
			str = "-";
			if (pb != null && Staffa.StaffaAlu.con_fori == 1 && pb.Forature.Count > 0)
				str = pb.Forature[0].d.ToString();
			m[ni++, nj] = str;
			// A connection type other than 0 or 1 leaves " - " in the flange connector row.
			str = " - ";
			if (Staffa.StaffaAlu.tipo_collegamento == 0 )
				str = "n. " + Staffa.StaffaAlu.connettore_ala.numero_elementi.ToString() + " " + Staffa.StaffaAlu.connettore_ala.descrizione_espl;
			if (Staffa.StaffaAlu.tipo_collegamento == 1)
				str = "n. " + Staffa.StaffaAlu.ancorante.numero_elementi.ToString() + " " + Staffa.StaffaAlu.ancorante.descrizione;
			m[ni++, nj] = str;
			str = "n. " + Staffa.StaffaAlu.spinotto.numero_elementi.ToString() + " " + Staffa.StaffaAlu.spinotto.descrizione.Replace("\\u2300", "d");
			m[ni++, nj] = str;

			// ni now equals 12, the number of rows actually written, and becomes the row count
			// passed to the table builder.
			n_col_righe = ni;
			stampa_xml_crea_tabella(ref unione.XmlDoc,
				ref xParent,
				n_col_righe, n, 
				"tabella_geometria_staffa_alu_01",
				colsw, align,
				layout, "dati staffa Alu", "", 
				m);

			x = xParent.ChildNodes[0].ChildNodes[0];
			((XmlElement)x).SetAttribute("merge", n.ToString() + "|1");
			((XmlElement)x).SetAttribute("style", "bold");
			for (ni = 1; ni < n_col_righe; ni++)
			{
				for (nj = 2; nj < n; nj++)
				{
					((XmlElement)xParent.ChildNodes[ni].ChildNodes[nj]).SetAttribute("align", "c");
				}
			}
			return xParent;
		}

		/// <summary>
		/// Builds the post base table: identity and dimensions, then wood fasteners, then a block
		/// of characteristic resistances under its own heading row, and a closing note row. Returns
		/// null with nothing appended when the block has no portapilastro or no printed plate.
		/// </summary>
		private XmlNode stampa_xml_tab_dati_portapilastro(ref clUnione unione, ref clBloccoPiastre bloccoP,
			ref XmlNode XParent, bool b_numerazione)
		{
			XmlNode xParent, x;
			List<clPiastra> PiastreY = new List<clPiastra>();
			clPortaPilastro pp = bloccoP.portapilastro;
			if (pp == null) return null;
			int nj_esplicito = 0;
			foreach (clPiastra p in bloccoP.piastre)
			{
				if (p.esiste == 1 && p.stampa == 1) PiastreY.Add(p);
				if (p.acciaio.classi[p.acciaio.classe].ToLower().Contains("esplicito")) nj_esplicito = 1;
			}
			if (PiastreY.Count == 0) return null;

			string layout, align /*"l", "c", "r"*/;
			string colsw /*"40|100|150|50"*/, str,str1;
			int ni, nj;
			int n_col_header = 10 + nj_esplicito;
			int n_col_righe = 3;
			layout = StampaSetting_Gen.tabella_borders;
			align = "l";
			colsw = "";
			str = "";
			if (b_numerazione) n_col_header = n_col_header + 1;
			clPiastra pa = null;
			clPiastra pb = null;
			// The first plate is the base and the second the cross; their b, h and s fill the two
			// size rows.
			if (bloccoP.piastre.Count > 0) pa = bloccoP.piastre[0];
			if (bloccoP.piastre.Count > 1) pb = bloccoP.piastre[1];

			clConnettore cn = null;
			// Only the first bolt of the joint is shown as the wood fastener.
			if (unione.bulloni.Count >0) cn = unione.bulloni[0];

			if (XParent == null) XParent = unione.xStampa;
			xParent = unione.XmlDoc.CreateElement("tabella");
			XParent.AppendChild(xParent);
			((XmlElement)xParent).SetAttribute("align", align);
			((XmlElement)xParent).SetAttribute("border", layout);

			n_col_righe = 3;
			colsw = "120|120|120";
			((XmlElement)xParent).SetAttribute("colsw", colsw);
			n_col_header = 16;
			// Sixteen rows are allocated; the final count is taken from ni once the note row is
			// written.
			string[,] m = new string[n_col_header, n_col_righe];
			ni = 0;
			nj = 0;
			m[ni++, 0] = "caratteristiche portapilastro ";
			m[ni++, 0] = "tipo";
			m[ni++, 0] = "produttore";
			m[ni++, 0] = "materiale";
			m[ni++, 0] = "dimensioni croce ";
			m[ni++, 0] = "dimensioni base ";
			m[ni++, 0] = "altezza (tot)";
			m[ni++, 0] = "fissaggi legno";
			m[ni++, 0] = "caratt. resistenza";

			// Units for rows 1 to 10; rows 9 and 10 are overwritten below by the resistance
			// symbols.
			nj = 1;
			ni = 1;
			m[ni++, nj] = "";
			m[ni++, nj] = "";
			m[ni++, nj] = "";
			m[ni++, nj] = "BxHxs [mm]";
			m[ni++, nj] = "BxHxs [mm]";
			m[ni++, nj] = "Htot [mm]";
			m[ni++, nj] = "";
			m[ni++, nj] = "";
			m[ni++, nj] = "";
			m[ni++, nj] = "";


			ni = 1;
			nj++;
			m[ni++, nj] = pp.descrizione;
			m[ni++, nj] = pp.produttore;
			m[ni++, nj] = "S235 con zincatura a caldo";
			str1 = pb.b.ToString() + "x" + pb.h.ToString() + "x" + pb.s.ToString();
			m[ni++, nj] = str1;
			str1 = pa.b.ToString() + "x" + pa.h.ToString() + "x" + pa.s.ToString();
			m[ni++, nj] = str1;

			// Total height is the base plate thickness plus the cross height, so s = 10 and h =
			// 200 give 210.
			double dh = pa.s + pb.h;
			str = dh.ToString();
			m[ni++, nj] = str;
			str = "";
			if (cn != null)
			{
				// Fasteners are counted for both sides, so 4 per side prints "n. 8 (n. 4 x lato)".
				// The type text prefers descrizione_espl and falls back to descrizione when that
				// is empty.
				str = "n. " + (2 * cn.numero_elementi).ToString();
				str += " (n. ";
				str =  str + cn.numero_elementi.ToString() + " x lato)";
				m[ni, 1] = str;
				str = "";
				if (cn.descrizione_espl != "") str += cn.descrizione_espl;
				else str += cn.descrizione;
				m[ni, 2] = str;
			}
			// The fastener row keeps its place, empty without a bolt.
			ni = ni + 1;
			
			// Skips row 8, which stays as the "caratt. resistenza" heading, so the resistances
			// start at row 9.
			ni = ni + 1;
			m[ni, 0] = "compressione";
			m[ni, 1] = "R1,ck, timber";
			// Resistances are rounded to two decimals; only the compression value carries a "kN"
			// unit.
			m[ni++, 2] = Math.Round(pp.R1ck_timber, 2).ToString() + " kN";
			m[ni, 0] = "trazione";
			m[ni, 1] = "R1,tk, steel";
			m[ni++, 2] = Math.Round(pp.R1tk_steel, 2).ToString() ;
			m[ni, 0] = "taglio";
			m[ni, 1] = "R2/3,k steel";
			m[ni++, 2] = Math.Round(pp.R23k_steel, 2).ToString();

			m[ni, 0] = "momento (acciaio)";
			m[ni, 1] = "M2/3,k steel";
			m[ni++, 2] = Math.Round(pp.M23k_steel, 2).ToString() ;
			m[ni, 0] = "momento (legno)";
			m[ni, 1] = "M2/3,k timber";
			m[ni++, 2] = Math.Round(pp.M23k_timber, 2).ToString();
			m[ni, 0] = "coeff. parziale acciaio";
			m[ni, 1] = "gM0";
			// The partial factor comes from the steel of the second (cross) plate.
			m[ni++, 2] = pb.acciaio.gammaM0.ToString();
			m[ni, 0] = "nota: le resistenze nelle direzioni 4/5 si assumono uguali alle rispettive in dir. 2/3";

			// With the note on row 15, the row count becomes 16.
			n_col_header = ni + 1;
			stampa_xml_crea_tabella(ref unione.XmlDoc,
				ref xParent,
				n_col_header, n_col_righe,
				"tabella_geometria_portapilastro_01",
				colsw, align,
				layout, "dati staffa Alu", "",
				m);

			x = xParent.ChildNodes[0].ChildNodes[0];
			((XmlElement)x).SetAttribute("merge", n_col_righe.ToString() + "|1");
			((XmlElement)x).SetAttribute("style", "bold");

			// Row 8 is the resistance heading.
			x = xParent.ChildNodes[8].ChildNodes[0];
			((XmlElement)x).SetAttribute("merge", n_col_righe.ToString() + "|1");
			((XmlElement)x).SetAttribute("style", "bold");
			((XmlElement)x).SetAttribute("align", "c");

			// The last row, the note, is merged across all three columns so its long text is not
			// split.
			x = xParent.ChildNodes[n_col_header -1].ChildNodes[0];
			((XmlElement)x).SetAttribute("merge", n_col_righe.ToString() + "|1");


			for (ni = 1; ni < n_col_header; ni++)
			{
				for (nj = 2; nj < n_col_righe; nj++)
				{
					((XmlElement)xParent.ChildNodes[ni].ChildNodes[nj]).SetAttribute("align", "c");
				}
			}
			return xParent;
		}

		/// <summary>
		/// Builds the plate geometry table with one column per printed plate. It adds an fy/fu row
		/// when any plate has an "esplicito" steel class and two weld rows when any plate has
		/// welds. After the table it appends a paragraph on the default weld type.
		/// </summary>
		private XmlNode stampa_xml_tab_dati_piastre(ref clUnione unione, ref List<clPiastra> piastreX,
			ref XmlNode XParent, bool b_numerazione)
		{
			XmlNode xParent, x;
			List<clPiastra> PiastreY = new List<clPiastra>();
			int nj_esplicito = 0;
			foreach (clPiastra p in piastreX)
			{
				if (p.esiste == 1 && p.stampa == 1) PiastreY.Add(p);
				// Checks every plate, printed or not; a single class name containing "esplicito"
				// adds the strength row for all columns.
				if (p.acciaio.classi[p.acciaio.classe].ToLower().Contains("esplicito")) nj_esplicito = 1;
			}
			if (PiastreY.Count == 0) return null;

			string layout, align /*"l", "c", "r"*/;
			string colsw /*"40|100|150|50"*/, str;
			int i, n;
			int ni, nj;
			int n_col_header = 9;

			// The weld test also covers plates that are not printed.
			int f_saldatura = 0;
			//determino se devo montare la colonna per i cordoni di saldatura
			foreach (clPiastra p in piastreX)
			{
				//devo montare i cordoni di saldatura
				if (p.Saldature.Count > 0)
				{
					f_saldatura = 2; // aggiunge la colonna con il numero dei cordoni e la colonna con la lunghezza - profondità
					break;
				}
			}

			layout = StampaSetting_Gen.tabella_borders;
			align = "l"; 
			str = "";
			// The base of 9 is one more than the rows written; the count is trimmed to ni before
			// the table call.
			n_col_header = n_col_header + f_saldatura + nj_esplicito;
			if (b_numerazione) n_col_header += 2;

			if (XParent == null) XParent = unione.xStampa;
			xParent = unione.XmlDoc.CreateElement("tabella");
			XParent.AppendChild(xParent);
			((XmlElement)xParent).SetAttribute("align", align);
			((XmlElement)xParent).SetAttribute("border", layout);

			n = PiastreY.Count + 2;
			colsw = "140|50";
			i = 0;
			for (i = 0; i < PiastreY.Count; i++) colsw += "|70";
			((XmlElement)xParent).SetAttribute("colsw", colsw);
			string[,] m = new string[n_col_header, n];
			ni = 0;
			m[ni++, 0] = "Geometria piastre";
			if (b_numerazione)
			{
				m[ni++, 0] = "numero";
				m[ni++, 0] = "descrizione";
			}
			m[ni++, 0] = "larghezza [mm]";
			m[ni++, 0] = "spessore [mm]";
			m[ni++, 0] = "altezza [mm]";
			m[ni++, 0] = "classe acciaio";
			if (nj_esplicito == 1) m[ni++, 0] = "   fyk/fuk";
			m[ni++, 0] = "gioco fori-connettore [mm]";
			m[ni++, 0] = "disposizione";
			m[ni++, 0] = "saldature";
			if (f_saldatura > 0)
			{
				m[ni++, 0] = "n° cord. / classe acciaio";
				m[ni++, 0] = "lungh./prof. sald. ";
			}

			nj = 1;
			ni = 1;
			if (b_numerazione)
			{
				m[ni++, nj] = "";
				m[ni++, nj] = "";
			}
			m[ni++, nj] = "b";
			m[ni++, nj] = "s";
			m[ni++, nj] = "h";
			m[ni++, nj] = "";
			if (nj_esplicito == 1) m[ni++, nj] = "[N/mm2]";
			m[ni++, nj] = "g";
			m[ni++, nj] = "";
			m[ni++, nj] = "tipo";
			if (f_saldatura > 0)
			{
				m[ni++, nj] = "";
				m[ni++, nj] = "L/a [mm]";
			}


			// Values are written in the label order above; when a condition adds a label row, it
			// must add the value row too.
			for (nj = 2; nj < (PiastreY.Count + 2); nj++)
			{
				clPiastra pX = PiastreY[nj - 2];
				if (pX == null) continue;
				ni = 1;
				if (b_numerazione)
				{
					m[ni++, nj] = pX.numero.ToString();
					m[ni++, nj] = pX.descrizione;
				}
				// Width and height are rounded to whole millimetres, thickness to one decimal.
				m[ni++, nj] = Math.Round(pX.b, 0).ToString();
				m[ni++, nj] = Math.Round(pX.s, 1).ToString();
				m[ni++, nj] = Math.Round(pX.h, 0).ToString();
				m[ni++, nj] = pX.acciaio.classi[pX.acciaio.classe];
				if (nj_esplicito == 1) m[ni++, nj] = Math.Round(pX.acciaio.fy,0).ToString() +" / " + Math.Round(pX.acciaio.fuk, 0).ToString();

				str = "";
				// Clearance and weld type come only from the first hole and the first weld of the
				// plate; without them the cell is empty.
				if (pX.Forature.Count > 0) str = pX.Forature[0].gioco.ToString();
				m[ni++, nj] = str;

				m[ni++, nj] = pX.disposizione;

				str = "";
				if (pX.Saldature.Count > 0) str = pX.Saldature[0].tipi[pX.Saldature[0].tipo];
				m[ni++, nj] = str;

				if (f_saldatura == 2) //montare la colonna dei cordoni
				{
					str = "";
					if (pX.Saldature.Count > 0)
					{
						// This cell holds the weld steel class, a slash and the bead count. The
						// next cell holds Ltot rounded to whole mm and the throat a, so 152.4 and
						// 5 give "152 / 5".
						str = pX.Saldature[0].acciaio.classi[pX.Saldature[0].acciaio.classe];
						str += "/" + pX.Saldature[0].numero_cordoni.ToString();
					}
					m[ni++, nj] = str;
					str = "";
					if (pX.Saldature.Count > 0)
					{
						str = Math.Round(pX.Saldature[0].Ltot, 0).ToString() + " / " + pX.Saldature[0].a.ToString();

					}
					m[ni++, nj] = str;
				}
			}
			// ni is now the number of rows filled for the last plate, which is the same for every
			// plate. With no numbering, no explicit class and no welds that is 8 of the 9 rows
			// allocated.
			n_col_header = ni;
			stampa_xml_crea_tabella(ref unione.XmlDoc,
								   ref xParent,
								   n_col_header, n, "tabella_geometria_piastre_01",
								   colsw, align,
								   layout, "dati connettori", "",
								   m);
			x = xParent.ChildNodes[0].ChildNodes[0];
			((XmlElement)x).SetAttribute("merge", n.ToString() + "|1");
			((XmlElement)x).SetAttribute("style", "bold");
			for (ni = 1; ni < n_col_header; ni++)
			{
				for (nj = 2; nj < n; nj++)
				{
					((XmlElement)xParent.ChildNodes[ni].ChildNodes[nj]).SetAttribute("align", "c");
				}
			}
			str = "\nDove non specificato le saldature sono da intendersi a completa penetrazione e ripristino.";
			// The note goes to XParent, the outer parent, as a sibling after the table rather than
			// inside it.
			x = stampa_xml_addText(str, ref XParent, "", "p", 0, "", "l", null);
			return xParent;
		}

		/// <summary>
		/// Builds a two column weld check table. It shows the load case number, the design strength
		/// fwd, the peak ideal stress, their ratio as the minimum safety factor, and a pass status.
		/// Returns null with nothing appended when no weld is given.
		/// </summary>
		private XmlNode stampa_xml_tab_verifica_saldatura(ref clUnione unione, int carico_num,double sig_id, 
			clSaldatura saldatura, ref XmlNode XParent)
		{
			if (saldatura == null) return null;
			XmlNode xParent, x;
			string str = "";
			int ni,nj;
			int n_col_header = 4;
			int n_col_righe = 6;
			string layout , align ;
			str = "";
			align = "l";
			layout = StampaSetting_Gen.tabella_borders;
			if (XParent == null) XParent = unione.xStampa;
			xParent = unione.XmlDoc.CreateElement("tabella");
			XParent.AppendChild(xParent);
			((XmlElement)xParent).SetAttribute("align", align);
			((XmlElement)xParent).SetAttribute("border", layout);

			n_col_righe = 6;
			str = "";
			str = "250|100";
			((XmlElement)xParent).SetAttribute("colsw", str);

			// The matrix is 6 rows by 4 columns, but only columns 0 and 1 are filled; the widths
			// give 250 and 100 to those two.
			string[,] m = new string[n_col_righe,n_col_header];
			nj = 0;
			m[0,0] = "Verifica saldature a cordoni d'angolo";
			ni = 1;
			nj = 0;
			m[ni, nj++] = "numero comb. carico più gravosa";
			m[ni, nj++] = carico_num.ToString();

			ni++;
			nj = 0;
			m[ni, nj++] = "resistenza di calcolo della saldatura";
			m[ni, nj++] = Math.Round(saldatura.fwd,1).ToString() + " N/mm2";

			ni++;
			nj = 0;
			m[ni, nj++] = "tensione ideale massima";
			m[ni, nj++] = Math.Round(sig_id, 1).ToString() + " N/mm2";

			ni++;
			nj = 0;
			m[ni, nj++] = "coeff. sicurezza minimo";
			// The factor is fwd / sig_id; a stress of zero or less keeps 999, which passes. With
			// fwd 200 and sig_id 160 the factor is 1.25, printed "1.25" and "VERIFICATO".
			double f = 999;
			if (sig_id > 0) f = saldatura.fwd / sig_id;
			m[ni, nj++] = Math.Round(f, 2).ToString();

			ni++;
			nj = 0;
			m[ni, nj++] = "status verifica";
			str = "NON VERIFICATO";
			if (f >= 1.0) str = "VERIFICATO";
			m[ni, nj++] = str;

			// The title string doubles as the caption passed to the table builder.
			stampa_xml_crea_tabella(ref unione.XmlDoc,
								   ref xParent,
								   n_col_righe, n_col_header,
								   "tabella_verifica_saldatura",
								   "250|100", align,
								   layout, m[0,0], "",
								   m);
			x = xParent.ChildNodes[0].ChildNodes[0];
			((XmlElement)x).SetAttribute("merge", n_col_header.ToString() + "|1");
			((XmlElement)x).SetAttribute("style", "bold");

			return xParent;
		}
	}
}
