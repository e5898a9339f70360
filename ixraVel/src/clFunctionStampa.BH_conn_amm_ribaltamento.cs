/*
 * Writes two report sections into the XML print tree xStampa for a structure of tipo 1: the checks
 * of the connections that tie walls to their transverse walls, and the local in-plane overturning
 * checks of wall segments. Each method reads results already computed on the structure and its
 * walls (Pareti), and returns true without writing anything when those results are flagged absent
 * or empty. Otherwise it adds a heading and an intro paragraph, then a two-column legend table and
 * a summary table. Each table is built from a string matrix by stampa_xml_crea_tabella, then
 * styled by indexing its row and cell child nodes. Any exception is shown in a MessageBox and
 * turned into a false return.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
	internal partial class clFunctionStampa
		
	{	

		#region "verifica struttura_platform_frame"
		
		/// <summary>
		/// Prints the transverse-wall connection section. It gathers every non-empty result row
		/// from each wall's verifica_ammorsamento_pareti_BH and remembers which walls supplied
		/// rows. It describes each of those walls' connection type in the legend, then lists the
		/// gathered rows in a 10-column summary. It returns true both on success and when there is
		/// nothing to print.
		/// </summary>
		public static bool stampa_xml_relazione_struttura_BH_conn_amm_trasv(ref clStruttura_platform_frame struttura_platformframe, bool blegenda, ref clProgetto Progetto, ref XmlNode xStampa, string align, string border, string styleH1,string snum)
		{
			XmlNode tabella;
			XmlDocument xd;
			int npari;
			int n;
			string colsw;
			string s_apu;
			int nr;int i;
			double dapu;
			string[,] mTabella;
			int n_rig;
			List<string[]> lres;
			string pareti_str;
			List<string[]> lres_trasv;
			string[] sapu;
			int numero_parete;
			clParete_PlatformFrame parete_trasv;
			string texto;
			XmlNode nodo;
			string tblname;

			bool res;
			
			try
			{
				// Only structures of tipo 1 are handled here; any other type is treated as nothing
				// to print, not as an error.
				if (struttura_platformframe.tipo != 1) return true;
				// A negative overall connection status means the check was not run, so the section
				// is skipped entirely.
				if (struttura_platformframe.status_ver_conn_trave_montante < 0) return true;
				xd = xStampa.OwnerDocument ;
				n_rig = 0;
				lres = new List<string[]>();
				// pareti_str is a '|'-delimited set of wall archive numbers. It starts with a bare
				// '|' so that every number can be searched as "|n|". For example, after walls 3
				// and 12 supply rows it reads "|3|12|", and a search for 1 does not match 12.
				pareti_str = "|";
				foreach (clParete_PlatformFrame p in struttura_platformframe.Pareti )
				{
					if (p == null) continue;
					if (p.status_verifica_connessione_montanti < 0) continue;
					lres_trasv = p.verifica_ammorsamento_pareti_BH();
					if (lres_trasv == null) continue;
					foreach (string[] ss in lres_trasv)
					{
						// Rows whose first cell is the empty string are dropped and do not mark
						// the wall as contributing.
						if (ss[0] == "") continue;
						lres.Add(ss);
						// A wall is added to the set only once, however many rows it supplies.
						// This keeps the legend to one connection description per wall.
						if (pareti_str.Contains ("|"+p.num_archivio_std.ToString()+ "|") == false  )  pareti_str = pareti_str + p.num_archivio_std.ToString() +"|";
						
						
					}
					
				}
				// n_rig is the number of summary rows and later sizes the second table as 3 +
				// n_rig.
				n_rig = lres.Count ;
				if (n_rig == 0) return true;
				//
				// tabella degli schemi dei collegamenti delle travi
				//
				List<string[]> lfascia= new List<string[]>();
				// Splitting "|3|12|" gives empty strings at both ends; these are skipped by the
				// trim check below.
				sapu = pareti_str.Split('|');
				for (nr=0;nr < sapu.Length ;nr++) 
				{
					s_apu = sapu[nr].Trim();
					if (s_apu == "") continue;
					
					// The archive number is resolved back to a wall through archivio_pareti. A
					// number that finds no wall is skipped silently, so that wall gets no legend
					// line.
					numero_parete = clFunctionsGen.func_converti_string_to_int(s_apu);
					parete_trasv = clFunctionsGen.func_find_paretePF ("",numero_parete,ref struttura_platformframe.archivio_pareti );
					if (parete_trasv == null) continue;	//errore 
					s_apu = "";
					// The connection is described either as a steel angle, when
					// Tacco0_angolare.esiste is 1, or otherwise as a timber stud. The screw data
					// added after this branch is common to both.
					if (parete_trasv.loghouse.Tacco0_angolare.esiste == 1 )
					{
						s_apu = "angolare acciaio "+ parete_trasv.loghouse.Tacco0_angolare.acciaio.classe_get_str() ;
						s_apu += " - dim. " + parete_trasv.loghouse.Tacco0_angolare.b.ToString() + "x" + parete_trasv.loghouse.Tacco0_angolare.b.ToString () ;
						s_apu += "x" + parete_trasv.loghouse.Tacco0_angolare.s.ToString();
					}
					else 
					{
						s_apu = "montante legno "+ parete_trasv.loghouse.Tacco0_montante_legno.legno.classe ;
						s_apu += " - sez. " + parete_trasv.loghouse.Tacco0_montante_legno.b.ToString() + "x" + parete_trasv.loghouse.Tacco0_montante_legno.h.ToString () ;
					}
					// The "\n" breaks are kept inside one legend cell, so the whole description of
					// one wall's connection occupies a single row.
					s_apu += "\n viti : " + parete_trasv.loghouse.Tacco0_connettore.designazione_full;
					s_apu += " (" + parete_trasv.loghouse.Tacco0_connettore.foratura.numero_file_trasv.ToString() + " per log)";
					// Both characteristic screw resistances are rounded to one decimal and printed
					// in N, while the summary table reports design values in kN.
					s_apu += "\n Fax,rk = " + Math.Round(parete_trasv.loghouse.Tacco0_connettore.FaxkRk,1).ToString("0.0")  + " [N] (resist. caratt. estrazione/trazione vite)";
					s_apu += "\n Fv,rk = " + Math.Round(parete_trasv.loghouse.Tacco0_connettore.FvRk ,1).ToString("0.0")  + " [N] (resist. caratt. taglio)";
					s_apu += "\n meccanismo rottura a taglio :  "+ parete_trasv.loghouse.Tacco0_connettore.modo_collasso ;
					
					// Each legend entry is keyed "T" plus the wall's numero. This is the same
					// prefix the summary table puts before v[9] in its tipo column.
					lfascia.Add(new string[2]{"T"+parete_trasv.numero .ToString(),s_apu});
				}

				// The section heading is the caller's numbering prefix snum followed by the fixed
				// title.
				texto = snum + "VERIFICHE CONNESSIONI AMMORSAMENTO PARETI A TRASVERSALI";
				nodo = stampa_xml_addText (texto,ref xStampa ,"","H1",0,"","l",border ,null);
				((XmlElement)nodo).SetAttribute ("insertafter","");
				nodo = stampa_xml_addText ("",ref xStampa ,"","",0,"","l",border ,null);
				s_apu = "Si riporta di seguito la sintesi dei risultati delle verifiche di resistenza delle connessioni di ammorsamento alle pareti trasversali. \n";
				nodo = stampa_xml_addText (s_apu,ref xStampa ,"","p",0,"","l",border ,null);
				((XmlElement)nodo).SetAttribute ("insertafter","");
				xStampa.AppendChild (nodo);
				tblname="tabella_verifica_conntrasv_pre-rel"; 
				// An existing child table with the same nome attribute is reused; otherwise a new
				// tabella element is created and appended to xStampa.
				tabella = xStampa.SelectSingleNode("tabella[@nome='"+ tblname +"']");
					if (tabella == null) 
					{
						tabella = xd.CreateElement("tabella");
						xStampa.AppendChild(tabella);
					}
					// CREO LA TABELLA
					((XmlElement)tabella).SetAttribute("align",align );
					((XmlElement)tabella).SetAttribute("border",border );
					// The legend has two columns: a symbol and its meaning.
					npari =2;
					colsw = "80|400";
					((XmlElement)tabella).SetAttribute("colsw",colsw);       

					// The eight fixed rows are the title at index 0 plus seven symbol rows ending
					// with "tipo", at index 7. The per-wall connection descriptions follow from
					// index 8. With three walls, n = 11 and the last row written is index 10.
					n = 8 + lfascia.Count  ; // righe della tabella
					mTabella = new string[n, npari];
					nr = 0;
					s_apu = "Legenda verifica delle connessioni alle pareti trasversali" ;
					mTabella[0, 0] = s_apu;
					i = 1;
					mTabella[i, 0] = "comb.";
					s_apu = "numero della combinazione di calcolo critica (SO = sisma ortogonale)";
					mTabella[i++, 1] = s_apu;
					mTabella[i, 0] = "connessione";
					s_apu = "intesa come collegamento tra montante/angolare e singolo log";					
					mTabella[i++, 1] = s_apu;
					mTabella[i, 0] = "Fsd";
					s_apu = "massima sollecitazione di taglio/trazione sulla connessione [kN]";
					mTabella[i++, 1] = s_apu;
					mTabella[i, 0] = "Fax,rd";
					mTabella[i++, 1] ="resistenza di progetto totale a trazione della connessione [kNm]" ;
					mTabella[i, 0] = "Vrd";
					mTabella[i++, 1] ="resistenza di progetto totale a taglio della connessione [kNm]" ;
					mTabella[i, 0] = "csic";
					mTabella[i++, 1] ="coeff. sicurezza minimo del tratto = MIN(Fax,rd/Fsd ; Vrd / Fsd)" ;
					mTabella[i, 0] = "tipo" ;
					mTabella[i++, 1] ="tipo di collegamento:\n";
					
					// i continues from the row after "tipo", so the per-wall entries fill exactly
					// the lfascia.Count rows reserved in n.
					foreach (string[]z in lfascia)
					{
						mTabella[i, 0] =z[0];
						mTabella[i++, 1] =z[1];
					}
					s_apu = " VERIFICA";
					if (struttura_platformframe.status_ver_ribalt  < 1) s_apu ="Non verifica";
					s_apu +=  " : c,sic,min = " + Math.Round(struttura_platformframe.status_ver_ribalt ,2).ToString();
					// The matrix is passed as n rows by npari columns. The styling below then
					// reads row k as tabella.ChildNodes[k] and cell c as that row's ChildNodes[c].
					stampa_xml_crea_tabella(ref xd, ref tabella , n, mTabella.GetLength(1), tblname, colsw, "l", border, tblname, "", mTabella);
					
					// intestazione tabella
					nodo = tabella.ChildNodes[0].ChildNodes[0];
					((XmlElement)nodo).SetAttribute("merge",npari.ToString() + "|1");
					((XmlElement)nodo).SetAttribute("style","bold");
					((XmlElement)nodo).SetAttribute("align","c");
					// The first cell of every legend row, title included, is made bold so the
					// symbols stand out.
					for (i =0;i < n;i++)
					{
						nodo = tabella.ChildNodes[i].ChildNodes[0];
						((XmlElement)nodo).SetAttribute("style","bold");						
					}
					
					// tabella di sintesi delle verifiche delle connessioni alle pareti trasversali
					tblname="tabella_verifica_connPTrasv_sintesi"; 
					tabella = xStampa.SelectSingleNode("tabella[@nome='"+ tblname +"']");
					nodo = stampa_xml_addText ("",ref xStampa ,"","p",0,"","l",border ,null);
					((XmlElement)nodo).SetAttribute ("insertafter","");
					xStampa.AppendChild (nodo);
					if (tabella == null) 
					{
						tabella = xd.CreateElement("tabella");
						xStampa.AppendChild(tabella);
					}
					// CREO LA TABELLA
					((XmlElement)tabella).SetAttribute("align",align );
					((XmlElement)tabella).SetAttribute("border",border );
					// The summary has 10 equal columns. The loop below builds colsw as "40|40|…"
					// with ten entries.
					npari =10;
					colsw = "40";
					for (i=1; i < npari; i++) colsw += "|40";
					((XmlElement)tabella).SetAttribute("colsw",colsw);       
					
					// There are three fixed rows: the title, the column names and the units. After
					// them comes one row per gathered result in lres order.
					n = 3+ n_rig; // righe della tabella
					mTabella = new string[n, npari];
					nr = 0;
					s_apu = "Verifica connessioni pareti trasversali" ;
					mTabella[0, 0] = s_apu;
					i = 0;
					nr++;
					mTabella[nr, i++] = "parete";
					mTabella[nr, i++] = "tipo";
					mTabella[nr, i++] = "comb";
					mTabella[nr, i++] = "kmod";
					mTabella[nr, i++] = "gM";
					mTabella[nr, i++] = "Fsd";
					mTabella[nr, i++] = "Fax,Rd";
					mTabella[nr, i++] = "Vrd";
					mTabella[nr, i++] = "csic";
					mTabella[nr, i++] = "status";
					s_apu = "";
					i = 0;
					nr++;
					mTabella[nr, i++] = "";
					mTabella[nr, i++] = "conn.";
					mTabella[nr, i++] = "";
					mTabella[nr, i++] = "";
					mTabella[nr, i++] = "";
					mTabella[nr, i++] = "[kN]";
					mTabella[nr, i++] = "[kN]";
					mTabella[nr, i++] = "[kN]";
					mTabella[nr, i++] = "min";
					mTabella[nr, i++] = "verif";
					// Each result row v is mapped by position. The wall is v[0], the type suffix
					// v[9] and the combination v[1]. kmod is v[2] and gM v[3]. Fsd is v[7], Fax,Rd
					// v[5], Vrd v[6] and csic v[8]. v[4] is not printed.
					foreach(string[] v in lres )
					{
						i = 0;
						nr++;
						// A row whose first cell is null still consumes a table row, since it was
						// counted in n_rig, but it is left blank.
						if (v[0] != null )
						{
							mTabella[nr, i++] = v[0];
							mTabella[nr, i++] = "T"+v[9];
							mTabella[nr, i++] = v[1];
							mTabella[nr, i++] = v[2];
							mTabella[nr, i++] = v[3];
							mTabella[nr, i++] = v[7];
							mTabella[nr, i++] = v[5];
							mTabella[nr, i++] = v[6];
							mTabella[nr, i++] = v[8];
							// The status is derived from the printed safety factor. For example,
							// "1.25" gives OK and "0.80" gives NoVer. A negative value such as
							// "-1" leaves the status cell empty, because the later test overrides
							// the previous one.
							dapu = clFunctionsGen.func_converti_stringE_to_db(v[8]);
							s_apu = "OK";
							if (dapu < 1) s_apu = "NoVer";
							if (dapu < 0) s_apu = "";
							mTabella[nr, i++] = s_apu;
						}
					}
					s_apu = " VERIFICA";
					// The overall verdict appended to the title uses the structure's connection
					// status. For example, 0.857 gives "Non verifica : c,sic,min = 0.86", and 1.3
					// gives " VERIFICA : c,sic,min = 1.3".
					if (struttura_platformframe.status_ver_conn_trave_montante  < 1) s_apu ="Non verifica";
					s_apu +=  " : c,sic,min = " + Math.Round(struttura_platformframe.status_ver_conn_trave_montante ,2).ToString();
					mTabella [0,0] = mTabella [0,0]+"  -  " + s_apu;
					// The summary cells are centred ("c"), unlike the left-aligned legend.
					stampa_xml_crea_tabella(ref xd, ref tabella , n, mTabella.GetLength(1), tblname, colsw, "c", border, tblname, "", mTabella);
					
					// intestazione tabella
					nodo = tabella.ChildNodes[0].ChildNodes[0];
					((XmlElement)nodo).SetAttribute("merge",npari.ToString() + "|1");
					((XmlElement)nodo).SetAttribute("style","bold");
					// Every column name in row 1 is bold. In the units row only the first two
					// cells and the last one are bolded.
					for (i =0;i < npari;i++)
					{
						nodo = tabella.ChildNodes[1].ChildNodes[i];
						((XmlElement)nodo).SetAttribute("style","bold");						
					}
					nodo = tabella.ChildNodes[2].ChildNodes[0];
					((XmlElement)nodo).SetAttribute("style","bold");						
					nodo = tabella.ChildNodes[2].ChildNodes[1];
					((XmlElement)nodo).SetAttribute("style","bold");	
					nodo = tabella.ChildNodes[2].ChildNodes[npari-1];
					((XmlElement)nodo).SetAttribute("style","bold");	
					
					s_apu = "";

				res =true;
				
				
			}
			catch(Exception err)
			{
				// Any failure while building the section is reported to the user, and false is
				// returned so the caller can tell the print did not complete.
				MessageBox.Show("Errore in fase di stampa delle verifiche connessioni alle pareti trasversali:\n\n"+err.Message);
				return false;
			}
			return res;
		
		}
				
		#endregion
		
		
		#region "stampa verifiche ribaltamento parete (N e BH)"
		
		/// <summary>
		/// Prints the local overturning section. It counts the segments (tratti) of every wall that
		/// has overturning results, then writes a fixed 14-row legend. It then writes a 14-column
		/// summary with one row per segment, taken from the first matrix in each wall's
		/// ListVer_ribaltamento.
		/// </summary>
		public static bool stampa_xml_relazione_struttura_BH_ribaltamento(ref clStruttura_platform_frame struttura_platformframe, bool blegenda, ref clProgetto Progetto, ref XmlNode xStampa, string align, string border, string styleH1,string snum)
		{
			XmlNode tabella;
			XmlDocument xd;
			int npari;
			int n;
			string colsw;
			string s_apu;
			int nr;int i;
			string[,] mTabella;
			int n_tratti;
			string texto;
			XmlNode nodo;
			string tblname;
			bool res;
			int j;

			try
			{
				// Like the connection section, only tipo 1 structures are printed. A negative
				// overall overturning status means there is nothing to show.
				if (struttura_platformframe.tipo != 1) return true;
				if (struttura_platformframe.status_ver_ribalt < 0) return true;
				xd = xStampa.OwnerDocument ;
				n_tratti  = 0;
				// This filter must stay identical to the one in the row-filling loop below.
				// n_tratti sizes the summary matrix, so any mismatch would leave blank rows or
				// overrun the array.
				foreach (clParete_PlatformFrame p in struttura_platformframe.Pareti )
				{
					if (p == null) continue;
					if (p.status_verifica_ribaltamento < 0) continue;
					if (p.ListVer_ribaltamento == null) continue;
					if (p.ListVer_ribaltamento.Count == 0) continue;
					// Each wall contributes as many rows as Arr_Lx has entries in its first
					// dimension.
					n_tratti += p.Arr_Lx.GetLength (0);
				}
					// When no wall qualifies, nothing is written, not even the heading.
					if (n_tratti == 0) return true;
				
				texto = snum + "VERIFICHE RIBALTAMENTO LOCALE PARETI";
				nodo = stampa_xml_addText (texto,ref xStampa ,"","H1",0,"","l",border ,null);
				((XmlElement)nodo).SetAttribute ("insertafter","");
				nodo = stampa_xml_addText ("",ref xStampa ,"","",0,"","l",border ,null);
				s_apu = "Si riporta di seguito la sintesi dei risultati delle verifiche a ribaltamento nel piano delle singole pareti. \n";
				s_apu += "La verifica è effettuata confrontando il momento ribaltante dato dal taglio orizzontale agente in testa alla parete (nel piano della parete)";
				s_apu += " con il momento stabilizzante dato dai carichi verticali agenti sulla parete e dai contributo dei log superiori (o cordolo di solaio) se in grado di ";
				s_apu += "esercitare una resistenza a ribaltamento.\n";
				nodo = stampa_xml_addText (s_apu,ref xStampa ,"","p",0,"","l",border ,null);
				((XmlElement)nodo).SetAttribute ("insertafter","");
				xStampa.AppendChild (nodo);
				// As before, a table already present under this nome is reused, and otherwise a
				// new one is appended.
				tblname="tabella_verifica_rib_sintesi_pre-rel"; 
				tabella = xStampa.SelectSingleNode("tabella[@nome='"+ tblname +"']");
					if (tabella == null) 
					{
						tabella = xd.CreateElement("tabella");
						xStampa.AppendChild(tabella);
					}
					// CREO LA TABELLA
					((XmlElement)tabella).SetAttribute("align",align );
					((XmlElement)tabella).SetAttribute("border",border );
					npari =2;
					colsw = "80|400";
					((XmlElement)tabella).SetAttribute("colsw",colsw);       
					
					// Fourteen rows are the title plus thirteen symbol rows, from "tratto" through
					// "Note". Adding a legend entry requires raising this count.
					n = 14 ; // righe della tabella
					mTabella = new string[n, npari];
					nr = 0;
					s_apu = "Legenda verifica a ribaltamento delle pareti" ;
					mTabella[0, 0] = s_apu;
					i = 1;
					mTabella[i, 0] = "tratto";
					s_apu = "tratto di parete continuo dal piede alla testa e delimitato da aperture o estremità della parete.";
					mTabella[i++, 1] = s_apu;
					mTabella[i, 0] = "Mrib";
					s_apu = "momento ribaltante agente in testa alla parete = Vsd * hi [kNm]";
					mTabella[i++, 1] = s_apu;
					mTabella[i, 0] = "Mstab";
					mTabella[i++, 1] ="momento stabilizzante totale che si oppone al ribaltamento = Nsd * bi/5 + Ms,t [kNm]";
					mTabella[i, 0] = "bi, hi";
					mTabella[i++, 1] ="larghezza e altezza media del tratto di parete [m]" ;
					mTabella[i, 0] = "Nsd";
					mTabella[i++, 1] ="risultante del carico verticale agente sul tratto di parete (< 0 diretto verso il basso)[kN]";
					mTabella[i, 0] = "Vsd";
					mTabella[i++, 1] ="taglio orizzontale di progetto agente nel piano della parete (inviluppo per ribaltamento)  [kN]" ;
					mTabella[i, 0] = "Lap";
					mTabella[i++, 1] ="lunghezza minima degli eventuali architravi/sopra-finestra presenti ai lati del tratto (definiscono la resistenza stabilizzante dei log superiori) [m]" ;
					mTabella[i, 0] = "nT";
					mTabella[i++, 1] ="numero minimo di travi di log/cordolo di solaio presenti negli architravi/sopra-finestre laterali efficaci per la stabilità" ;
					mTabella[i, 0] = "Fvt";
					mTabella[i++, 1] ="resistenza a taglio del singolo log negli architravi laterali." ;
					mTabella[i, 0] = "Fmt";
					mTabella[i++, 1] ="resistenza di progetto minima per flessione dei log/travi laterali." ;
					mTabella[i, 0] = "Ms,t" ;
					s_apu ="momento stabilizzante dovuto alla minima resistenza per flessione e taglio dei log/travi presenti negli architrati a destra e sinistra del tratto:\n";
					s_apu +="Ms,t = Fvt * 0.5  *bi + Fmt * (La,min + 0.5 * bi) [kNm]";
					mTabella[i++, 1] =s_apu;
					mTabella[i, 0] = "csic" ;
					mTabella[i++, 1] ="coeff. sicurezza minimo del tratto" ;
					mTabella[i, 0] = "Note" ;
					s_apu="la verifica viene condotta solo per i tratti privi di maschiature ad entrambe le estremità, nel qual caso si ritiene il ribaltamento verificato per ";
					s_apu+="effetto stabilizzante delle pareti trasversali (c.sic=999).\n";
					s_apu+="Fvt e Fmt sono calcolati solo per le estremità prive di maschiature con pareti trasversali.";
					mTabella[i++, 1] =s_apu;
					
					s_apu = " VERIFICA";
					if (struttura_platformframe.status_ver_ribalt  < 1) s_apu ="Non verifica";
					s_apu +=  " : c,sic,min = " + Math.Round(struttura_platformframe.status_ver_ribalt ,2).ToString();
				
					// The legend is left-aligned. The loop below bolds the symbol cell of every
					// row, and the title cell is merged across both columns.
					stampa_xml_crea_tabella(ref xd, ref tabella , n, mTabella.GetLength(1), tblname, colsw, "l", border, tblname, "", mTabella);
					
					// intestazione tabella
					nodo = tabella.ChildNodes[0].ChildNodes[0];
					((XmlElement)nodo).SetAttribute("merge",npari.ToString() + "|1");
					((XmlElement)nodo).SetAttribute("style","bold");
					((XmlElement)nodo).SetAttribute("align","c");
					for (i =0;i < n;i++)
					{
						nodo = tabella.ChildNodes[i].ChildNodes[0];
						((XmlElement)nodo).SetAttribute("style","bold");						
					}
					
					// tabella di sintesi delle verifiche a ribaltamento
					tblname="tabella_verifica_connMM_sintesi"; 
					tabella = xStampa.SelectSingleNode("tabella[@nome='"+ tblname +"']");
					nodo = stampa_xml_addText ("",ref xStampa ,"","p",0,"","l",border ,null);
					((XmlElement)nodo).SetAttribute ("insertafter","");
					xStampa.AppendChild (nodo);
					if (tabella == null) 
					{
						tabella = xd.CreateElement("tabella");
						xStampa.AppendChild(tabella);
					}
					// CREO LA TABELLA
					((XmlElement)tabella).SetAttribute("align",align );
					((XmlElement)tabella).SetAttribute("border",border );
					// The summary has 14 columns of width 35: wall, segment, bi, hi, Nsd, Vsd,
					// Fvt, Fmt, Lap, Ms,t, Mstab, Mrib, csic and status.
					npari=14;
					colsw = "35";
					for (i=1; i < npari; i++) colsw += "|35";
					((XmlElement)tabella).SetAttribute("colsw",colsw);       
					
					// Three fixed rows (title, names and units) come before one row per counted
					// segment.
					n = 3+ n_tratti; // righe della tabella
					mTabella = new string[n, npari];
					nr = 0;
					s_apu = "Verifica ribaltamento pareti" ;
					mTabella[0, 0] = s_apu;
					i = 0;
					nr++;
					mTabella[nr, i++] = "parete";
					mTabella[nr, i++] = "tratto";
					mTabella[nr, i++] = "bi";
					mTabella[nr, i++] = "hi";
					mTabella[nr, i++] = "Nsd";
					mTabella[nr, i++] = "Vsd";
					mTabella[nr, i++] = "Fvt";
					mTabella[nr, i++] = "Fmt";
					mTabella[nr, i++] = "Lap";
					mTabella[nr, i++] = "Ms,t";
					mTabella[nr, i++] = "Mstab";
					mTabella[nr, i++] = "Mrib";
					mTabella[nr, i++] = "csic";
					mTabella[nr, i++] = "status";
					s_apu = "";
					i = 0;
					nr++;
					mTabella[nr, i++] = "";
					mTabella[nr, i++] = "";
					mTabella[nr, i++] = "[m]";
					mTabella[nr, i++] = "[m]";
					mTabella[nr, i++] = "[kN]";
					mTabella[nr, i++] = "";
					mTabella[nr, i++] = "";
					mTabella[nr, i++] = "";
					mTabella[nr, i++] = "[m]";
					mTabella[nr, i++] = "[kNm]";
					mTabella[nr, i++] = "";
					mTabella[nr, i++] = "";
					mTabella[nr, i++] = "min";
					mTabella[nr, i++] = "verif";
					

					// Same wall filter as the counting loop, so exactly n_tratti segment rows are
					// filled after the two header rows.
					foreach (clParete_PlatformFrame p in struttura_platformframe.Pareti )
					{
						if (p == null) continue;
						if (p.status_verifica_ribaltamento < 0) continue;
						if (p.ListVer_ribaltamento == null) continue;
						if (p.ListVer_ribaltamento.Count == 0) continue;
						// Only ListVer_ribaltamento[0] is read. Row j of that matrix describes
						// segment j, and the segments are printed numbered from 1.
						for(j=0;j< p.Arr_Lx.GetLength (0);j++)
						{
							i = 0;
							nr++;
							s_apu = "";
							// The wall number appears only on its first segment row, so a wall's
							// segments read as a group.
							if (j == 0) s_apu = p.numero .ToString();
							mTabella[nr, i++] =s_apu;
							mTabella[nr, i++] = (j + 1).ToString();
							// Column 1 of the results matrix holds Mrib. Only a positive
							// overturning moment gets a full check row; otherwise the segment is
							// shown as verified with 999.
							if (p.ListVer_ribaltamento [0][j,1 ] > 0)
							{
								// Matrix columns are mapped by position. bi is 6, hi 4, Nsd 5 and
								// Vsd 3. Fvt is 7, Fmt 8 and Lap 11. Ms,t is 13, Mstab 2, Mrib 1
								// and csic 0.
								mTabella[nr, i++] = p.ListVer_ribaltamento [0][j,6 ].ToString("0.00");
								mTabella[nr, i++] = p.ListVer_ribaltamento [0][j,4 ].ToString("0.00");
								mTabella[nr, i++] = p.ListVer_ribaltamento [0][j,5 ].ToString("0.00");
								mTabella[nr, i++] = p.ListVer_ribaltamento [0][j,3 ].ToString("0.00");
								mTabella[nr, i++] =p.ListVer_ribaltamento [0][j,7 ].ToString("0.00");
								mTabella[nr, i++] =p.ListVer_ribaltamento [0][j,8 ].ToString("0.00");
								mTabella[nr, i++] =p.ListVer_ribaltamento [0][j,11 ].ToString("0.00");
								// Moments are printed with fewer decimals as they grow. Below 100
								// they keep two decimals, from 100 one decimal, and from 1000
								// none. For example, 1234.567 prints as "1235" and 150.26 as
								// "150.3".
								s_apu = p.ListVer_ribaltamento [0][j,13 ].ToString("0.00");
								if (p.ListVer_ribaltamento [0][j,13] >= 100) s_apu = Math.Round(p.ListVer_ribaltamento [0][j,13],1).ToString("0.0"); 
								if (p.ListVer_ribaltamento [0][j,13] >= 1000) s_apu = Math.Round(p.ListVer_ribaltamento [0][j,13],0).ToString("0"); 
								mTabella[nr, i++] =s_apu;
								s_apu = p.ListVer_ribaltamento [0][j,2].ToString("0.00");
								if (p.ListVer_ribaltamento [0][j,2] >= 100) s_apu = Math.Round(p.ListVer_ribaltamento [0][j,2],1).ToString("0.0"); 
								if (p.ListVer_ribaltamento [0][j,2] >= 1000) s_apu = Math.Round(p.ListVer_ribaltamento [0][j,2],0).ToString("0"); 
								mTabella[nr, i++] =s_apu;
								mTabella[nr, i++] = p.ListVer_ribaltamento [0][j,1 ].ToString("0.00");
								// csic is printed as stored. The status compares the same value
								// with 1: for example, 0.95 gives NoVer and 1.00 gives OK.
								mTabella[nr, i++] = p.ListVer_ribaltamento [0][j,0 ].ToString("0.00");
								s_apu = "NoVer";
								if (p.ListVer_ribaltamento [0][j,0 ] >= 1) s_apu = "OK";
								mTabella[nr, i++] = s_apu;
							}
							else
							{
								// Only the geometry and the vertical load are shown when there is
								// no overturning moment. The force and moment columns stay empty.
								mTabella[nr, i++] = p.ListVer_ribaltamento [0][j,6 ].ToString("0.00");
								mTabella[nr, i++] = p.ListVer_ribaltamento [0][j,4 ].ToString("0.00");
								mTabella[nr, i++] = p.ListVer_ribaltamento [0][j,5 ].ToString("0.00");
								mTabella[nr, i++] = "";
								mTabella[nr, i++] ="";
								mTabella[nr, i++] ="";
								mTabella[nr, i++] ="";
								mTabella[nr, i++] ="";
								mTabella[nr, i++] = "";
								mTabella[nr, i++] = "";
								// 999 is the conventional safety factor for segments treated as
								// verified, matching the legend's note.
								mTabella[nr, i++] = "999";
								s_apu = "OK";
								mTabella[nr, i++] = s_apu;
								
								
							}
							
							
						}
					}
					s_apu = " VERIFICA";
					// The title verdict comes from the structure's overall overturning status,
					// formatted to two decimals as in the connection section.
					if (struttura_platformframe.status_ver_ribalt  < 1) s_apu ="Non verifica";
					s_apu +=  " : c,sic,min = " + Math.Round(struttura_platformframe.status_ver_ribalt ,2).ToString();
					mTabella [0,0] = mTabella [0,0]+"  -  " + s_apu;
					// The segment table is centred and is styled by row and cell index in the same
					// way as the other tables.
					stampa_xml_crea_tabella(ref xd, ref tabella , n, mTabella.GetLength(1), tblname, colsw, "c", border, tblname, "", mTabella);
					
					// intestazione tabella
					nodo = tabella.ChildNodes[0].ChildNodes[0];
					((XmlElement)nodo).SetAttribute("merge",npari.ToString() + "|1");
					((XmlElement)nodo).SetAttribute("style","bold");
					for (i =0;i < npari;i++)
					{
						nodo = tabella.ChildNodes[1].ChildNodes[i];
						((XmlElement)nodo).SetAttribute("style","bold");						
					}
					nodo = tabella.ChildNodes[2].ChildNodes[0];
					((XmlElement)nodo).SetAttribute("style","bold");						
					nodo = tabella.ChildNodes[2].ChildNodes[1];
					((XmlElement)nodo).SetAttribute("style","bold");	
					nodo = tabella.ChildNodes[2].ChildNodes[npari-1];
					((XmlElement)nodo).SetAttribute("style","bold");	
					// Index 9 is the Ms,t cell of the units row, which holds "[kNm]". With the
					// same column-then-row pattern as the title's npari|1, "3|1" spans it over
					// Ms,t, Mstab and Mrib.
					nodo = tabella.ChildNodes[2].ChildNodes[npari-5  ];
					((XmlElement)nodo).SetAttribute("merge","3|1");
					((XmlElement)nodo).SetAttribute("style","bold");	
					// Index 4 is the Nsd cell holding "[kN]". "4|1" spans it over Nsd, Vsd, Fvt
					// and Fmt, which share that unit.
					nodo = tabella.ChildNodes[2].ChildNodes[npari-10  ];
					((XmlElement)nodo).SetAttribute("merge","4|1");
					((XmlElement)nodo).SetAttribute("style","bold");	
					
					s_apu = "";

				res =true;
			
			}
			catch(Exception err)
			{
				// Errors are reported the same way as in the connection section, and the method
				// returns false.
				MessageBox.Show("Errore in fase di stampa delle verifiche connessioni a ribaltamento:\n\n"+err.Message);
				return false;
			}
			return res;
		
		}
		
		#endregion
		
	
	}
	
}
