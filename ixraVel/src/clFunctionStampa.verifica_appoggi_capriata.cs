/*
 * Builds the printed section on the truss support checks inside an XML print document. The code
 * reads per-support values and a list of check rows from a data file, then appends a heading,
 * explanatory paragraphs and up to two tables under the given print node. The single method parses
 * the whole file into local string arrays first and writes XML only after the reader is closed, so
 * an exception while parsing leaves the document untouched. Grid layout is delegated to
 * clFunctionsGen.stampa_xml_crea_tabella. After that call, individual cells are styled by walking
 * the table's child nodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Serialization;


using System.Linq;
namespace ixraVel
{
    internal partial class clFunctionStampa
    {
        /// <summary>
        /// Returns false before writing anything when a guard fails. Returns true once both
        /// sections have been handled. If any exception is thrown, it returns false after showing a
        /// message box. Of the parameters, titolo controls the heading ("-" gives the default text
        /// and an empty string gives no heading), cap_par prefixes it, and align and border are set
        /// on both tables.
        /// </summary>
        public static bool stampa_xml_tabulati_verifica_appoggi_capriata(clCapriata capriata, string filedata, string titolo, string cap_par, 
            int tab_singoli, bool blegenda,ref clProgetto Progetto, ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            try
            {
                if (xStampa == null) return false;
                if (capriata == null) return false;
                if (File.Exists(filedata) == false) return false;
                if( capriata.appoggio_finale == null || capriata.appoggio_iniziale == null ) return false;
                // When both support lengths are zero there is nothing to report. A non-zero length
                // on either support is enough to continue.
                if( capriata.app_in[0] == 0 && capriata.app_fin[0] == 0 ) return false;

                XmlNode nodo,newTable;
                XmlDocument xDoc = xStampa.OwnerDocument;
                string sLatexTAG = "";
                string label = "";
                string sCheck = "";
                string cap = "";
                // A non-empty prefix is joined to the title with a dash. For example, "4.2" and
                // "Verifiche" give "4.2 - Verifiche".
                if (cap_par != "") cap = cap_par + " - ";
                
                if (File.Exists(filedata) == false)
                    filedata = capriata.filename_dati_input; // prendo il file di input standard
                
                if (File.Exists(filedata) == false) return false;

                string sLine;
                string[] slinea;
                // Each of these arrays holds one raw string per support: index 0 comes from block
                // RA1 and index 1 from RA2. A slot stays null when its block or key is absent from
                // the file.
                string[] sesiste = new string[2];
                string[] sRktot = new string[2];
                string[] sRkconn = new string[2];
                string[] snum_viti = new string[2];
                string[] sLeff1 = new string[2];
                string[] sAeff1 = new string[2];
                string[] sLeff2 = new string[2];
                string[] sAeff2 = new string[2];
                string[] sRkf1 = new string[2];
                string[] sRkf2 = new string[2];
                string[] sfckdef = new string[2];
                // Holds one entry per accepted row of the TVA section. Each entry is an array with
                // the text after the first colon of every '|' field.
                List<string[]> vetApp = new List<string[]>();
                // Number (1 or 2) of the RA block being read. this_app - 1 is the slot written in
                // the per-support arrays.
                int this_app = 0;

                using (StreamReader sr = new StreamReader(filedata))
                {
                    // Makes a single pass over the file. Two sections are recognised by their
                    // opening lines and each is read up to its own closing marker; all other lines
                    // are skipped.
                    do
                    {
                        sLine = sr.ReadLine();
                        if (sLine == null) break;
                        if (sLine.StartsWith("RINFORZI APPOGGI["))
                        {
                            // Inside the RINFORZI APPOGGI section, reading goes on until "]RA".
                            // Only the exact lines "RA1[" and "RA2[" open a support block; any
                            // other line between blocks is ignored.
                            do
                            {
                                sLine = sr.ReadLine();
                                if (sLine == null || sLine == "]RA") break;
                                if (sLine == "RA1[" || sLine == "RA2[")
                                {
                                    this_app = clFunctionsGen.func_converti_string_to_int(sLine.Replace("RA", "").Replace("[",""));
                                    // Keeps this_app - 1 inside the two-slot arrays. On an
                                    // out-of-range number the section loop is left.
                                    if (this_app < 1 || this_app > 2) break;
                                    // Reads key:value lines until a line starting with "]" closes
                                    // the block, or until end of file.
                                    while (true)
                                    {
                                        sLine = sr.ReadLine();
                                        if (sLine == null || sLine.StartsWith("]") == true) break;
                                        // Lines without a colon or with a blank key are skipped.
                                        // Only slinea[1] is stored, so "Rktot: 12.5" keeps " 12.5"
                                        // with its leading space, and any text after a second
                                        // colon is dropped.
                                        slinea = sLine.Split(':');
                                        if (slinea.Length < 2) continue;
                                        if (slinea[0].Trim() == "") continue;
                                        sCheck = slinea[0].Trim() + "-" + this_app.ToString();
                                        // Keys are compared untrimmed, so " Rktot" with a leading
                                        // space matches nothing. A repeated key overwrites its
                                        // slot, so the last occurrence wins.
                                        if (slinea[0] == "esiste")
                                        {
                                            sesiste[this_app - 1] = slinea[1];
                                        }
                                        if (slinea[0] == "Rktot")
                                        {
                                            sRktot[this_app - 1] = slinea[1];
                                        }
                                        if (slinea[0] == "num_conn")
                                        {
                                            snum_viti[this_app - 1] = slinea[1];
                                        }
                                        if (slinea[0] == "Leff1")
                                        {
                                            sLeff1[this_app - 1] = slinea[1];
                                        }
                                        if (slinea[0] == "Aeff1")
                                        {
                                            sAeff1[this_app - 1] = slinea[1];
                                        }
                                        if (slinea[0] == "Leff2")
                                        {
                                            sLeff2[this_app - 1] = slinea[1];
                                        }
                                        if (slinea[0] == "Aeff2")
                                        {
                                            sAeff2[this_app - 1] = slinea[1];
                                        }
                                        if (slinea[0] == "Rkf1")
                                        {
                                            sRkf1[this_app - 1] = slinea[1];
                                        }
                                        if (slinea[0] == "Rkf2")
                                        {
                                            sRkf2[this_app - 1] = slinea[1];
                                        }
                                        if (slinea[0] == "Rkconn")
                                        {
                                            sRkconn[this_app - 1] = slinea[1];
                                        }
                                        if (slinea[0] == "fck")
                                        {
                                            sfckdef[this_app - 1] = slinea[1];
                                        }
                                    }
                                }
                            }
                            while (sLine != null && sLine != "]RA");
                            // End of file inside the section also stops the outer read.
                            if (sLine == null) break;
                        }
                        // Right after a RINFORZI section sLine holds "]RA", so this test only
                        // matches lines fetched by the outer loop.
                        if (sLine.StartsWith("TAB VERIFICA APPOGGI["))
                        {
                            while (true)
                            {
                                sLine = sr.ReadLine();
                                // Lines with fewer than eight '|' fields are ignored.
                                if (sLine == null || sLine == "]TVA") break;
                                slinea = sLine.Split('|');
                                if (slinea.Length >= 8)
                                {
                                    // A line with eight or more fields that does not start with
                                    // "App:" ends the section early. The outer loop then resumes
                                    // from the next line.
                                    if (sLine.StartsWith("App:") == false) break;
                                    string[] s = new string[slinea.Length];
                                    for (int i = 0; i < slinea.Length; i++)
                                    {
                                        // A field without a colon leaves null in its slot. For
                                        // "App:1|Comb:3|gM:1.5|kmod:0.9|Frd:120|Fsd:80|cs:1.5|st:OK"
                                        // the stored row is 1, 3, 1.5, 0.9, 120, 80, 1.5, OK.
                                        if (slinea[i].Contains(":") == true)
                                            s[i] = slinea[i].Split(':')[1];
                                    }
                                    vetApp.Add(s);
                                }
                            }
                            if (sLine == null) break;
                        }
                    }
                    while (sLine != null);
                }


                // Adds a blank paragraph that separates this section from the content before it.
                nodo = stampa_xml_addText("\n", ref xStampa, "", "p", 0, "", "l", "", null);

                if (titolo == "-") titolo = "Verifiche SLU agli appoggi";
                if (titolo != "")
                {
                    sLatexTAG = cap  + titolo;
                    // The heading and both explanatory paragraphs carry an empty insertafter
                    // attribute.
                    nodo = stampa_xml_addText(sLatexTAG , ref xStampa, "", "H1", 0, "", "l", "", null);
                    ((XmlElement)nodo).SetAttribute("insertafter", "");
                }
                
                // Fixed explanatory text quoting the calculation references. It is printed as a
                // plain paragraph, and the next paragraph is added with a different style
                // argument.
                sLatexTAG = "\nSi riportano di seguito le verifiche di resistenza SLU agli appoggi condotte calcolando una zona efficace di appoggio calcolata come previsto al ";
                sLatexTAG += "par. 7.6.1.1.4 delle CNR-DT 206 R1/2018.\n\n";
                sLatexTAG += "Nel caso siano presenti elementi di rinforzo (viti/barre incollate) il calcolo della resistenza all'appoggio viene eseguito secondo quanto descritto in \n";
                
                nodo = stampa_xml_addText(sLatexTAG, ref xStampa, "", "p", 0, "", "l", "", null);
                ((XmlElement)nodo).SetAttribute("insertafter", "");
               

                sLatexTAG = "Strutture in legno - M.Piazza, R.Tomasi, R. Modena (par. 4.3.2 Sistemi di rinforzo degli appoggi alle estremità di travi inflesse.\n";
                sLatexTAG += "par. 7.6.1.1.4 delle CNR-DT 206 R1/2018.\n\n";
                sLatexTAG += "Nel caso siano presenti elementi di rinforzo (viti/barre incollate) il calcolo della resistenza all'appoggio viene eseguito secondo quanto descritto in \n";

                nodo = stampa_xml_addText(sLatexTAG, ref xStampa, "", "p", 0, "i", "l", "", null);
                ((XmlElement)nodo).SetAttribute("insertafter", "");

                label = "tab_dati_SLU_appoggi";
                // First table: one column per support, built as a string grid and then rendered by
                // stampa_xml_crea_tabella.
                newTable = xDoc.CreateElement("tabella");
                xStampa.AppendChild(newTable);
                ((XmlElement)newTable).SetAttribute("nome", label);
                ((XmlElement)newTable).SetAttribute("align", align);
                ((XmlElement)newTable).SetAttribute("border", border);

                // grigliam is indexed [row, column], so nc is the row count (23) and nr the column
                // count (5). Row 0 is the title, row 1 the header, rows 2 to 13 the data, row 14
                // blank, rows 15 to 21 the notes and verification text, and row 22 blank.
                int nc = 23; // le righe vuote servono per contenere le eventuali note e gli span;
                int nr = 5;
                int riga = 0;
                int colonna = 0;
                
                string[,] grigliam = new string[nc, nr];

                grigliam[0, 0] = "Dati appoggi capriata";

                riga = 1;
                colonna = 0;

                grigliam[riga, colonna++] = "";
                grigliam[riga, colonna++] = "";
                grigliam[riga, colonna++] = "UM";
                grigliam[riga, colonna++] = "appoggio 1";
                grigliam[riga, colonna++] = "appoggio 2";

                riga++;
                colonna = 0;
                grigliam[riga, colonna++] = "Lunghezza appoggio";
                grigliam[riga, colonna++] = "Lapp";
                grigliam[riga, colonna++] = "[mm]";
                // The support lengths come from the capriata object, not from the data file.
                grigliam[riga, colonna++] = capriata.app_in[0].ToString();
                grigliam[riga, colonna++] = capriata.app_fin[0].ToString();
                riga++;
                colonna = 0;
                grigliam[riga, colonna++] = "largh. appoggio";
                grigliam[riga, colonna++] = "Bapp";
                grigliam[riga, colonna++] = "[mm]";
                // When catena.esiste equals 1, both columns show catena.b. Otherwise, support 1
                // shows puntone_sx.b and support 2 shows puntone_dx.b.
                if( capriata.catena.esiste == 1 )
                {
                    grigliam[riga, colonna++] = capriata.catena.b.ToString();
                    grigliam[riga, colonna++] = capriata.catena.b.ToString();
                } else
                {
                    grigliam[riga, colonna++] = capriata.puntone_sx.b.ToString();
                    grigliam[riga, colonna++] = capriata.puntone_dx.b.ToString();
                }
                riga++;
                colonna = 0;
                grigliam[riga, colonna++] = "resistenza caratt. a compr. legno (1)";
                grigliam[riga, colonna++] = "fc,k,alfa";
                grigliam[riga, colonna++] = "[N/mm2]";
                // From here on, the data rows show the strings parsed from the file exactly as
                // read, with no rounding or conversion.
                grigliam[riga, colonna++] = sfckdef[0];
                grigliam[riga, colonna++] = sfckdef[1];

                riga++;
                colonna = 0;
                grigliam[riga, colonna++] = "Lunghezza effettiva di appoggio (2)";
                grigliam[riga, colonna++] = "Leff,1";
                grigliam[riga, colonna++] = "[mm]";
                grigliam[riga, colonna++] = sLeff1[0];
                grigliam[riga, colonna++] = sLeff1[1];
                riga++;
                colonna = 0;
                grigliam[riga, colonna++] = "Area effettiva di appoggio";
                grigliam[riga, colonna++] = "Aeff,1";
                grigliam[riga, colonna++] = "[mm]";
                grigliam[riga, colonna++] = sAeff1[0];
                grigliam[riga, colonna++] = sAeff1[1];
                riga++;
                colonna = 0;
                grigliam[riga, colonna++] = "Resistenza caratt. all'appoggio(=Aeff,1*fck,alfa)";
                grigliam[riga, colonna++] = "Rka,1";
                grigliam[riga, colonna++] = "[kN]";
                grigliam[riga, colonna++] = sRkf1[0];
                grigliam[riga, colonna++] = sRkf1[1];

                riga++;
                colonna = 0;
                grigliam[riga, colonna++] = "numero viti rinforzo (3)";
                grigliam[riga, colonna++] = "nc";
                grigliam[riga, colonna++] = "[mm]";
                grigliam[riga, colonna++] = snum_viti[0];
                grigliam[riga, colonna++] = snum_viti[1];

                riga++;
                colonna = 0;
                grigliam[riga, colonna++] = "Contributo viti (4)";
                grigliam[riga, colonna++] = "Rk,conn";
                grigliam[riga, colonna++] = "[kN]";
                grigliam[riga, colonna++] = sRkconn[0];
                grigliam[riga, colonna++] = sRkconn[1];
                riga++;
                colonna = 0;
                grigliam[riga, colonna++] = "Lunghezza zona di diffusione del carico (5)";
                grigliam[riga, colonna++] = "Leff,2";
                grigliam[riga, colonna++] = "[mm]";
                grigliam[riga, colonna++] = sLeff2[0];
                grigliam[riga, colonna++] = sLeff2[1];
                riga++;
                colonna = 0;
                grigliam[riga, colonna++] = "Area zona diff. del carico";
                grigliam[riga, colonna++] = "Aeff,2";
                grigliam[riga, colonna++] = "[mm2]";
                grigliam[riga, colonna++] = sAeff2[0];
                grigliam[riga, colonna++] = sAeff2[1];
                riga++;
                colonna = 0;
                grigliam[riga, colonna++] = "Resistenza caratt.(=Aeff,2*fck,alfa)";
                grigliam[riga, colonna++] = "Rka,2";
                grigliam[riga, colonna++] = "[kN]";
                grigliam[riga, colonna++] = sRkf2[0];
                grigliam[riga, colonna++] = sRkf2[1];
                riga++;
                colonna = 0;
                grigliam[riga, colonna++] = "Resistenza caratt. min. (6)";
                grigliam[riga, colonna++] = "Rkmin";
                grigliam[riga, colonna++] = "[kN]";
                grigliam[riga, colonna++] = sRktot[0];
                grigliam[riga, colonna++] = sRktot[1];

                // Placeholders only; both are overwritten before note (3) is composed.
                double kc = 999;
                double Npl = 999;

                // con supplies the resistance values quoted in note (3).
                clConnettore con = capriata.rinforzi_appoggi();

                {
                    riga++;
                    riga++;
                    colonna = 0;
                    sCheck = "(1) se è presente la catena corrisponde a fc,90,k altrimenti corrisponde alla fc,k,alfa del puntone, con alfa = angolo sezione di appoggio";
                    grigliam[riga, colonna++] = sCheck;
                    riga++;
                    colonna = 0;
                    sCheck = "(2) corrispondente alla zona di appoggio della trave";
                    grigliam[riga, colonna++] = sCheck;

                    {
                        
                            riga++;
                            colonna = 0;

                            // kc is computed from catena.legno.rok and stored so the product kc *
                            // Npl can be printed further on.
                            kc = con.instab_kc(capriata.catena.legno.rok);
                            Npl = con.Npld;

                            sCheck = "(3) se sono presenti viti di rinforzo il loro contributo Rconn, per singola vite, è calcolato come minimo tra :\n";
                            // Rounding in the note: FaxkRk and Npld to whole newtons, kc to three
                            // decimals, and the product to two decimals computed from the
                            // unrounded values. For example, kc 0.8512 and Npld 12000.4 print
                            // "0.851 * 12000 = 10214.74".
                            sCheck += " - Rax,k = " + Math.Round(con.FaxkRk, 0).ToString() + " N = resistenza alla penetrazione \n";
                            sCheck += " - Rc = kc * Npl,Rd " + Math.Round(con.instab_kc(capriata.catena.legno.rok), 3).ToString() + " * " + Math.Round(con.Npld, 0).ToString();
                            sCheck += " = " + Math.Round(kc * Npl, 2).ToString() + " N = resistenza ultima a instabilità \n";
                            grigliam[riga, colonna++] = sCheck;

                            riga++;
                            colonna = 0;
                            sCheck = "(4) contributo risultante delle viti di rinforzo (se presenti) = numero,viti * Rconn";
                            grigliam[riga, colonna++] = sCheck;
                            riga++;
                            colonna = 0;
                            sCheck = "(5) in presenza di viti di rinforzo";
                            grigliam[riga, colonna++] = sCheck;
                            riga++;
                            colonna = 0;
                            sCheck = "(6)Rkmnin = Rka,1  ; se sono presenti viti di rinforzo Rkmin = MIN(Rk,conn  + Rka,1 ; Rka,2)";
                            grigliam[riga, colonna++] = sCheck;
                            riga++;
                            colonna = 0;
                            sCheck = "VERIFICA: Frd >= Fsd ; dove: \t Frd = kmod * Rkmnin / gM => resistenza complessiva di progetto \n\t Fsd = forza di progetto agente all'appoggio";
                            grigliam[riga, colonna++] = sCheck;
                    }


                    // Five widths, one per grid column, with the descriptive column widest.
                    string colsw = "200|50|50|100|100";
                    ((XmlElement)newTable).SetAttribute("colsw", colsw);
                    // The code then treats the table's children as rows and each row's children as
                    // cells.
                    clFunctionsGen.stampa_xml_crea_tabella(ref xDoc, ref newTable, nc, nr, label, colsw, "c", border, "geometria", "", grigliam);
                    // The title cell of row 0 gets merge "5|1", spanning all five columns, plus
                    // bold, centred, size 12 styling.
                    nodo = newTable.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)nodo).SetAttribute("merge", nr.ToString() + "|1");
                    ((XmlElement)nodo).SetAttribute("style", "bold");
                    ((XmlElement)nodo).SetAttribute("align", "center");
                    ((XmlElement)nodo).SetAttribute("size", "12");


                    // The first cell of every row below the title is left-aligned.
                    for (int i = 1; i < nc; i++)
                    {
                        nodo = newTable.ChildNodes[i].ChildNodes[0];
                        ((XmlElement)nodo).SetAttribute("align", "left");
                    }

                    // In rows 14 to 22 (the blank separators, notes and verification text) the
                    // first cell is merged across all five columns.
                    for (int i = 14; i < nc; i++)
                    {
                        nodo = newTable.ChildNodes[i].ChildNodes[0];
                        ((XmlElement)nodo).SetAttribute("merge", nr.ToString() + "|1");
                    }

                    nodo = stampa_xml_addText("\n", ref xStampa, "", "p", 0, "", "l", "", null);
                }


                // The second table is built only when the file yielded at least one accepted check
                // row.
                if (vetApp.Count != 0)
                {
                    label = "tab_verifiche_SLU_appoggi";
                    newTable = xDoc.CreateElement("tabella");
                    xStampa.AppendChild(newTable);
                    ((XmlElement)newTable).SetAttribute("nome", label);
                    ((XmlElement)newTable).SetAttribute("align", align);
                    ((XmlElement)newTable).SetAttribute("border", border);

                    // Rows are the title, two header rows and one row per check; the columns
                    // follow the field count of the first check row. For example, 4 rows of 8
                    // fields give a 7 by 8 grid.
                    nc = vetApp.Count + 3;
                    nr = vetApp[0].Length;
                    grigliam = new string[nc, nr];

                    // The title quotes coeff_sicurezza_SLU[3] rounded to three decimals.
                    grigliam[0, 0] = "Verifiche appoggi capriata - coeff. sic. min = " + Math.Round(capriata.coeff_sicurezza_SLU[3], 3).ToString();

                    riga = 1;
                    colonna = 0;
                    // The eight header labels fill columns 0 to 7 across two rows. The parsed
                    // fields are placed beneath them in file order.
                    grigliam[riga, colonna++] = "appog.";
                    grigliam[riga, colonna++] = "comb";
                    grigliam[riga, colonna++] = "gM";
                    grigliam[riga, colonna++] = "kmod";
                    grigliam[riga, colonna++] = "Frd";
                    grigliam[riga, colonna++] = "Fsd";
                    grigliam[riga, colonna++] = "coeff.";
                    grigliam[riga, colonna++] = "status";
                    riga++;
                    colonna = 0;
                    grigliam[riga, colonna++] = "num";
                    grigliam[riga, colonna++] = "num";
                    grigliam[riga, colonna++] = "";
                    grigliam[riga, colonna++] = "";
                    grigliam[riga, colonna++] = "[kN]";
                    grigliam[riga, colonna++] = "[kN]";
                    grigliam[riga, colonna++] = "sic.";
                    grigliam[riga, colonna++] = "verifica";

                    foreach (string[] s in vetApp)
                    {
                        riga++;
                        // Copies the first nr fields of each parsed row into its grid row.
                        for (colonna = 0; colonna < nr; colonna++)
                        {
                            grigliam[riga, colonna] = s[colonna];
                        }
                    }

                    // One width of 60 per column; 8 columns give "60|60|60|60|60|60|60|60".
                    string colsw = "60";
                    for (int i = 1; i < nr; i++)
                        colsw += "|60";
                    ((XmlElement)newTable).SetAttribute("colsw", colsw);
                    clFunctionsGen.stampa_xml_crea_tabella(ref xDoc, ref newTable, nc, nr, label, colsw, "c", border, "geometria", "", grigliam);
                    // The title cell is merged across all nr columns and styled the same way as
                    // the first table's title.
                    nodo = newTable.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)nodo).SetAttribute("merge", nr.ToString() + "|1");
                    ((XmlElement)nodo).SetAttribute("style", "bold");
                    ((XmlElement)nodo).SetAttribute("align", "center");
                    ((XmlElement)nodo).SetAttribute("size", "12");


                    nodo = stampa_xml_addText("\n", ref xStampa, "", "p", 0, "", "l", "", null);

                }
                vetApp = null;
                // Reached only after both optional tables have been handled.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, whether from reading the file, indexing the grids or building
                // nodes, is shown in a message box and turns into false. Nodes appended before the
                // failure stay in the document.
                MessageBox.Show("Errore in fase di stampa :\n\n" + ex.Message);
                return false;
            }

        }
    }
}
