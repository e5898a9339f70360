/*
 * Turns truss data into printable XML sections under the node xStampa: a table that maps
 * calculation-model beams to truss members, tables of distributed and concentrated beam loads, and
 * a table of floor loads on members. Each method follows the same path. It adds an optional H1
 * heading built from cap_par and titolo, adds explanatory paragraphs, fills a 2-D string grid
 * (title row, two header rows, then data rows), and hands the grid to stampa_xml_crea_tabella. It
 * then styles cells by position, reading the result as table → row children → cell children, so
 * the grid layout and those indexes must agree. Failures inside the try show a message box and end
 * in false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Windows.Forms;


using System.Runtime.InteropServices;
using System.Data.OleDb;

using System.Management;


namespace ixraVel
{
    partial class clFunctionStampa
    {
        /// <summary>
        /// Writes the table that links each model beam to its truss member, with start and end
        /// node, length and end constraints. Returns false when capriata, xStampa or the loaded
        /// beam list is null. Returns true with nothing written when the truss has no members or
        /// the file yields no beams.
        /// </summary>
        public static bool stampa_xml_riferimenti_beam(clCapriata capriata, string cap_par, string titolo, ref System.Xml.XmlNode xStampa, bool blegenda, string align, string border, string styleH1, string voci)
        {
            // A missing truss counts as failure, but a truss with no members counts as success
            // with nothing to print.
            if (capriata == null) { return false; }
            if (capriata.travi.Count == 0) { return true; }

            if (xStampa == null) { return false; }

            // The correspondence file name comes from the truss number, and the beams are read
            // from that file.
            string sfile = clFunctionsGen.capriata_filename_corrispondenza_travi_beam(capriata.numero);

            List<clBeam> Beams = clFunctionsGen.Beams_trave_from_file(-1, sfile);
            // A null list is reported as failure. An empty list is reported as success and no
            // heading or table is added.
            if (Beams == null) { return false; }
            if (Beams.Count == 0) { return true; }

            string snome;
            // Seven columns: beam number, member, start node, end node, length, start constraint
            // and end constraint. The width string, the header rows and the bold loop all depend
            // on this count.
            int ncoltab = 7;

            try
            {
                System.Xml.XmlDocument xdoc = xStampa.OwnerDocument;

                System.Xml.XmlNode xtabella;
                System.Xml.XmlNode xcella;

                string stitolo = "";

                string s = "";
                string sh = "";
                string sparam = "";


                // The name includes the truss number, so each truss gets its own table. The same
                // name is used to look up an existing table and to build the new one.
                snome = "tab_riferimenti_beam_" + capriata.numero.ToString();

                // intestazione
                if (cap_par != "")
                {
                    // The prefix is added only for a non-empty cap_par, so cap_par "3" with titolo
                    // "Travi" gives the heading "3 - Travi".
                    sparam = cap_par + " - ";
                }
                // An empty titolo skips the heading entirely, even when cap_par is set.
                if (titolo != "")
                {
                    stitolo = sparam + titolo;
                    xtabella = stampa_xml_addText(stitolo, ref xStampa, "", "H1", 0, "", "l", "");
                    ((System.Xml.XmlElement)xtabella).SetAttribute("insertafter", "");
                }


                // testo pre-tabella

                int nk = Beams.Count;
                // The intro paragraph is written on every call that gets past the checks above,
                // whether or not the legend follows.
                stitolo = "Si riportano di seguito i riferimenti tra le travi della capriata e gli elementi 'beam' del modello di calcolo:\n";

                xtabella = stampa_xml_addText(stitolo, ref xStampa, "", "p", 0, "", "l", "");
                // The legend explains the constraint codes printed in the last two columns.
                if (blegenda)
                {
                    // legenda
                    stitolo = "- vincoli : CF=cerniera fless., CC=cerniera completa\n";
                    stitolo += "dove non indicato si intende il vincolo risultante tra vincolo esterno e vincolo altre travi convergenti al nodo\n";
                    xtabella = stampa_xml_addText(stitolo, ref xStampa, "", "p", 0, "", "l", "");
                }

                // tabella
                xtabella = xStampa.SelectSingleNode("tabella[@nome='" + snome + "']");
                if (xtabella == null)
                {
                    xtabella = xdoc.CreateElement("tabella");
                    xStampa.AppendChild(xtabella);
                }
                ((System.Xml.XmlElement)xtabella).SetAttribute("align", align);
                ((System.Xml.XmlElement)xtabella).SetAttribute("border", border);
                // Widths are 60 for the beam number and 100 for the member, then 40 for each of
                // the five remaining columns (i runs 2 to 6): "60|100|40|40|40|40|40".
                sh = "60|100";
                for (int i = 2; i < ncoltab; i++)
                {
                    sh += "|40";
                }
                ((System.Xml.XmlElement)xtabella).SetAttribute("colsw", sh);
                // Three fixed rows (title and two header rows) plus one per beam. A null entry in
                // Beams does not advance r, so its row is left at the end with null cells.
                int nrigatab = 3 + nk;

                string[,] vstring = new string[nrigatab, ncoltab];
                int k = 0;

                // Only cell [0,0] holds the title. The rest of row 0 stays null and is covered by
                // the merge set after the table is built.
                vstring[0, 0] = "corrispondenze travi-elementi beams modello di calcolo";

                int r = 0;
                k = 0;
                // Row 1 is the first line of the two-line column headers.
                r++;
                vstring[r, k++] = "num.";
                vstring[r, k++] = "trave";
                vstring[r, k++] = "nodo";
                vstring[r, k++] = "nodo";
                vstring[r, k++] = "L";
                vstring[r, k++] = "vincolo";
                vstring[r, k++] = "vincolo";

                string sT;

                k = 0;
                // Row 2 is the second header line. "[cm]" contains "[", so the bold loop leaves it
                // at normal weight while the other cells of this row turn bold.
                r++;
                vstring[r, k++] = "beam";
                vstring[r, k++] = "capriata";
                vstring[r, k++] = "in.";
                vstring[r, k++] = "fin.";
                vstring[r, k++] = "[cm]";
                vstring[r, k++] = "iniziale";
                vstring[r, k++] = "finale";


                // Data rows start at index 3, because r is 2 after the header rows.
                foreach (clBeam b in Beams)
                {
                    if (b != null)
                    {
                        k = 0;
                        r++;
                        s = b.numero.ToString();

                        vstring[r, k++] = s;

                        clTrave trave;
                        // The member is looked up in capriata.travi by the number stored on the
                        // beam. When found, its description is used; otherwise the member copy
                        // carried by the beam is used. An empty description falls back to the tag
                        // with underscores turned into spaces, so "catena_sx" becomes "catena sx".
                        trave = clFunctionsGen.func_Find_trave_legno("", b.trave.numero, ref capriata.travi);
                        if (trave != null)
                        {
                            sT = trave.descrizione;
                            if (sT == "") { sT = trave.tag.Replace("_", " "); }
                        }
                        else
                        {
                            sT = b.trave.descrizione;
                            if (sT == "") { sT = b.trave.tag.Replace("_", " "); }
                        }
                        // Number and text are joined with a dash: member 4 described as "puntone"
                        // gives "4-puntone".
                        vstring[r, k++] = b.trave.numero.ToString() + "-" + sT;

                        // nodi
                        s = b.trave.nodo3D_in.numero.ToString();
                        vstring[r, k++] = s;
                        s = b.trave.nodo3D_fin.numero.ToString();
                        vstring[r, k++] = s;

                        // lunghezza
                        s = Math.Round(b.trave.L / 10.0, 1).ToString("0.0");
                        vstring[r, k++] = s;

                        // vincoli
                        vstring[r, k++] = b.constrainI;
                        vstring[r, k++] = b.constrainF;
                    }
                }


                // The column count passed is the grid's second dimension, equal to ncoltab. The
                // builder receives the table name, the widths, centre alignment and the border.
                // The styling below assumes its output keeps the grid's row and column positions.
                stampa_xml_crea_tabella(ref xdoc, ref xtabella, nrigatab, vstring.GetLength(1), snome, sh, "c", border, "", "", vstring);

                // The title cell is merged across all seven columns and set bold.
                xcella = xtabella.ChildNodes[0].ChildNodes[0];
                ((System.Xml.XmlElement)xcella).SetAttribute("merge", ncoltab.ToString() + "|1");
                ((System.Xml.XmlElement)xcella).SetAttribute("style", "bold");


                // Every header cell in row 1 is bold. Row 2 is bold except unit cells containing
                // "[". The null check guards header cells that were never filled.
                for (k = 0; k < ncoltab; k++)
                {
                    xcella = xtabella.ChildNodes[1].ChildNodes[k];
                    ((System.Xml.XmlElement)xcella).SetAttribute("style", "bold");
                    if (vstring[2, k] != null)
                    {
                        if (!vstring[2, k].Contains("["))
                        {
                            xcella = xtabella.ChildNodes[2].ChildNodes[k];
                            ((System.Xml.XmlElement)xcella).SetAttribute("style", "bold");
                        }
                    }
                }


                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as an index error while reading the built table, is shown to
                // the user. Control then falls through to return false.
                System.Windows.Forms.MessageBox.Show("Errore in fase di stampa :\n\n" + ex.Message);
            }


            Beams = null;

            return false;
        }


        /// <summary>
        /// Reads the truss input data file to collect beams and their loads. It writes a
        /// distributed-load table and, when any load has concentrated entries, a concentrated-load
        /// table. When bimages is true it also adds the load picture. Returns false for a null
        /// truss or xStampa, a missing file or no loads read, and true when the truss has no
        /// members.
        /// </summary>
        public static bool stampa_xml_carichi_beam(clCapriata capriata, string cap_par, string titolo, ref System.Xml.XmlNode xStampa, bool blegenda, string align, string border, string styleH1, string voci,bool bimages)
        {
            if (capriata == null) { return false; }
            if (capriata.travi.Count == 0) { return true; }

            if (xStampa == null) { return false; }


            List<clBar_Load> vBL = new List<clBar_Load>();
            List<clBeam> vBeams = new List<clBeam>();


            // The input file path is kept on the truss. A missing file returns false before
            // anything is written.
            string sfile_input = capriata.filename_dati_input;
            if (!File.Exists(sfile_input)) { return false; }


            string[] varrdati;
            string[] vT;

            int k, r;
            string snome;
            int nini;
            clBeam beam;
            clBeam beamT;
            clTrave trave;


            try
            {
                System.Xml.XmlDocument xdoc = xStampa.OwnerDocument;

                System.Xml.XmlNode xtabella;
                System.Xml.XmlNode xcella;

                string stitolo = "";

                string s = "";
                string sh = "";
                string sparam = "";

                string stip1 = "";
                // nip1 and nip2 stay -1 until the BARS and BAR_LOADS sections have been read. They
                // then hold the beam and load counts, and once both are set, reading stops.
                int nip1 = -1, nip2 = -1, nipF = -1;
                string f;

                snome = "tab_carichi_beam_" + capriata.numero.ToString();
                using (StreamReader r_input = new StreamReader(sfile_input))
                {
                    // Reads line by line until end of file or until both sections are done. Blank
                    // lines between sections are skipped.
                    while (true)
                    {
                        stip1 = r_input.ReadLine();
                        if (stip1 == null) { break; }

                        if (stip1 == "") { continue; }

                        // barre
                        if (stip1.StartsWith("BARS:["))
                        {
                            while (true)
                            {
                                stip1 = r_input.ReadLine();
                                if (stip1 == null) { break; }
                                if (stip1.Trim() == "]") { break; }
                                if (stip1.StartsWith("bar:"))
                                {
                                    beam = new clBeam();
                                    varrdati = stip1.Split(';');
                                    // The beam number is the text of the first token after "bar:".
                                    nini = clFunctionsGen.func_converti_string_to_int(varrdati[0].Replace("bar:", ""));
                                    beam.numero = nini;
                                    // The remaining tokens are key=value pairs. Tokens that do not
                                    // split into exactly two parts on '=' are ignored, and so are
                                    // unknown keys.
                                    for (k = 1; k < varrdati.Length; k++)
                                    {
                                        vT = varrdati[k].Split('=');
                                        if (vT.Length == 2)
                                        {
                                            if (vT[0] == "L")
                                            {
                                                beam.trave.L = clFunctionsGen.func_converti_string_to_db(vT[1]);
                                            }
                                            if (vT[0] == "Ni")
                                            {
                                                beam.trave.nodo3D_in.numero = clFunctionsGen.func_converti_string_to_int(vT[1]);
                                            }
                                            if (vT[0] == "Nf")
                                            {
                                                beam.trave.nodo3D_fin.numero = clFunctionsGen.func_converti_string_to_int(vT[1]);
                                            }
                                            // The trave key also looks up the member in
                                            // capriata.travi. When found, the member is copied
                                            // into the beam through trave_from_trave.
                                            if (vT[0] == "trave")
                                            {
                                                beam.trave.numero = clFunctionsGen.func_converti_string_to_int(vT[1]);
                                                trave = clFunctionsGen.func_Find_trave_legno("", beam.trave.numero, ref capriata.travi);
                                                if (trave != null)
                                                {
                                                    beam.trave_from_trave(ref trave, -1, 1, trave.numero);
                                                }
                                            }
                                        }
                                    }
                                    // Every "bar:" line adds a beam, even if none of its keys
                                    // matched.
                                    vBeams.Add(beam);
                                }
                            }
                            // Marks the BARS section as read, even when it held no beams.
                            nip1 = vBeams.Count;
                        }

                        // carichi
                        if (stip1.StartsWith("BAR_LOADS:["))
                        {
                            while (true)
                            {
                                stip1 = r_input.ReadLine();
                                if (stip1 == null) { break; }
                                if (stip1.Trim() == "]") { break; }
                                if (stip1.StartsWith("bar:"))
                                {
                                    varrdati = stip1.Split(';');
                                    nini = clFunctionsGen.func_converti_string_to_int(varrdati[0].Replace("bar:", ""));

                                    beamT = clFunctionsGen.find_beam("", nini, ref vBeams);
                                    if (beamT != null)
                                    {

                                        clBar_Load LoadT = new clBar_Load();
                                        // The same line is split again; the first token gives the
                                        // load's bar number.
                                        varrdati = stip1.Split(';');
                                        if (varrdati[0].StartsWith("bar:"))
                                        {
                                            LoadT.bar_num = clFunctionsGen.func_converti_string_to_int(varrdati[0].Replace("bar:", ""));
                                        }
                                        for (k = 1; k < varrdati.Length; k++)
                                        {
                                            vT = varrdati[k].Split('=');

                                            // A later token that starts with "bar:" also sets the
                                            // bar number.
                                            if (vT[0].StartsWith("bar:"))
                                            {
                                                LoadT.bar_num = clFunctionsGen.func_converti_string_to_int(vT[0].Replace("bar:", ""));
                                            }
                                            else if (vT.Length == 2)
                                            {
                                                if (vT[0] == "type")
                                                {
                                                    LoadT.type = vT[1];
                                                }
                                                if (vT[0] == "sr")
                                                {
                                                    LoadT.sr = vT[1];
                                                }
                                                if (vT[0] == "descr")
                                                {
                                                    LoadT.descr = vT[1];
                                                }
                                                if (vT[0] == "case")
                                                {
                                                    LoadT.case_num = clFunctionsGen.func_converti_string_to_int(vT[1]);
                                                }
                                                // A plain component key sets start and end to the
                                                // same value. The matching _fin key then changes
                                                // only the end. So "qy=2;qy_fin=4" gives 2 at the
                                                // start and 4 at the end, while "qy_fin=4;qy=2"
                                                // gives 2 at both ends.
                                                if (vT[0] == "qx")
                                                {
                                                    LoadT.qx_in = clFunctionsGen.func_converti_string_to_db(vT[1]);
                                                    LoadT.qx_fin = LoadT.qx_in;
                                                }
                                                if (vT[0] == "qx_fin")
                                                {
                                                    LoadT.qx_fin = clFunctionsGen.func_converti_string_to_db(vT[1]);
                                                }
                                                if (
                                                    vT[0] == "qy")
                                                {
                                                    LoadT.qy_in = clFunctionsGen.func_converti_string_to_db(vT[1]);
                                                    LoadT.qy_fin = LoadT.qy_in;
                                                }
                                                if (vT[0] == "qy_fin")
                                                {
                                                    LoadT.qy_fin = clFunctionsGen.func_converti_string_to_db(vT[1]);
                                                }
                                                if (
                                                    vT[0] == "qz")
                                                {
                                                    LoadT.qz_in = clFunctionsGen.func_converti_string_to_db(vT[1]);
                                                    LoadT.qz_fin = LoadT.qz_in;
                                                }
                                                if (vT[0] == "qz_fin")
                                                {
                                                    LoadT.qz_fin = clFunctionsGen.func_converti_string_to_db(vT[1]);
                                                }

                                                // qy_sle and qz_sle likewise set both the start and
                                                // the end of their own fields from a single value.
                                                if (vT[0] == "qy_sle")
                                                {
                                                    LoadT.qysle_in = clFunctionsGen.func_converti_string_to_db(vT[1]);
                                                    LoadT.qysle_fin = LoadT.qysle_in;
                                                }
                                                if (vT[0] == "qzsle_fin")
                                                {
                                                    LoadT.qzsle_fin = clFunctionsGen.func_converti_string_to_db(vT[1]);
                                                }
                                                if (
                                                    vT[0] == "qz_sle")
                                                {
                                                    LoadT.qzsle_in = clFunctionsGen.func_converti_string_to_db(vT[1]);
                                                    LoadT.qzsle_fin = LoadT.qzsle_in;
                                                }
                                                if (vT[0] == "qzsle_fin")
                                                {
                                                    LoadT.qzsle_fin = clFunctionsGen.func_converti_string_to_db(vT[1]);
                                                }

                                            }
                                        }
                                        vBL.Add(LoadT);
                                    }

                                }
                            }
                            // Marks the BAR_LOADS section as read, holding the number of loads
                            // kept.
                            nip2 = vBL.Count;

                        }
                        // Both sections are read, so the rest of the file is not scanned.
                        if (nip1 >= 0 && nip2 >= 0)
                        {
                            break;
                        }

                    }
                }

                // With no loads (or no BAR_LOADS section), the method returns false before any
                // heading is written.
                if (nip2 <= 0) { return false; }

                // nF counts loads with at least one concentrated entry in List_F_pos. nFp counts
                // all entries across loads and sizes the concentrated table's rows.
                int nF = 0;
                int nFp = 0;
                foreach (clBar_Load b in vBL)
                {
                    if (b.List_F_pos != null)
                    {
                        if (b.List_F_pos.Count > 0)
                        {
                            nF++;
                        }
                        nFp += b.List_F_pos.Count;
                    }
                }

                // intestazione
                if (cap_par != "")
                {
                    sparam = cap_par + " - ";
                }
                if (titolo != "")
                {
                    stitolo = sparam + titolo;
                    xtabella = stampa_xml_addText(stitolo, ref xStampa, "", "H1", 0, "", "l", "");
                    ((System.Xml.XmlElement)xtabella).SetAttribute("insertafter", "");
                }


                // testo pre-tabella

                stitolo = "Si riportano di seguito i carichi applicati agli elementi, per condizioni di carico:\n";

                // The intro paragraph is written whenever loads were read, before the optional
                // legend.
                xtabella = stampa_xml_addText(stitolo, ref xStampa, "", "p", 0, "", "l", "");
                if (blegenda == true)
                {
                    // legenda
                    stitolo = "- tipo : U=carico uniformemente distribuito sull'asta, F,M=carico concentrato posto alla distanza 'xpos' lungo l'asse della trave \n";
                    stitolo += "- rif. : 'glob'=sistema di riferimento globale, 'loc'=sistema di riferimento locale dell'asta\n";
                    stitolo += "- qx, qy, qz. : valore del carico distribuito secondo gli assi del sistema di rif. locale o globale, nel punto iniziale e finale\n";
                    xtabella = stampa_xml_addText(stitolo, ref xStampa, "", "p", 0, "", "l", "");
                }

                // tabella
                xtabella = xStampa.SelectSingleNode("tabella[@nome='" + snome + "']");
                if (xtabella == null)
                {
                    xtabella = xdoc.CreateElement("tabella");
                    xStampa.AppendChild(xtabella);
                }
                ((System.Xml.XmlElement)xtabella).SetAttribute("align", align);
                ((System.Xml.XmlElement)xtabella).SetAttribute("border", border);


                // Eleven columns. Widths are 35, 60, 100, 25, 25, then 36 for each of the six load
                // value columns.
                int ncoltab = 11;
                sh = "35|60|100|25|25";
                for (int i = 0; i < 6; i++)
                {
                    sh += "|36";
                }
                ((System.Xml.XmlElement)xtabella).SetAttribute("colsw", sh);
                // Three fixed rows plus one per load read.
                int nrigatab = 3 + nip2;

                string[,] vstring = new string[nrigatab, ncoltab];
                k = 0;

                // Title text sits only in cell [0,0] and is merged across the row after building.
                vstring[0, 0] = "carichi distribuiti aste per condizioni di carico";

                r = 0;
                k = 0;
                r++;
                vstring[r, k++] = "num.";
                vstring[r, k++] = "trave";
                vstring[r, k++] = "cond.";
                vstring[r, k++] = "tipo";
                vstring[r, k++] = "sist.";
                vstring[r, k++] = "qx,in";
                vstring[r, k++] = "qx,fin";
                vstring[r, k++] = "qy,in";
                vstring[r, k++] = "qy,fin";
                vstring[r, k++] = "qz,in";
                vstring[r, k++] = "qz,fin";

                string sT;
                // The second header row fills only its first six cells. "[kN/m]" at column 5 is
                // later merged over the six value columns, and cells 6 to 10 stay null.
                k = 0;
                r++;
                vstring[r, k++] = "beam";
                vstring[r, k++] = "capriata";
                vstring[r, k++] = "carico";
                vstring[r, k++] = "";
                vstring[r, k++] = "rif.";
                vstring[r, k++] = "[kN/m]";


                // Data rows start at index 3, one per load, in file order.
                foreach (clBar_Load b in vBL)
                {
                    if (b != null)
                    {
                        k = 0;
                        r++;
                        vstring[r, k++] = b.bar_num.ToString();


                        // The name comes from two lookups: bar number to beam, then the beam's
                        // member number to the truss member. If either lookup fails, the cell
                        // shows "beam N".
                        beam = clFunctionsGen.find_beam("", b.bar_num, ref vBeams);
                        trave = null;
                        if (beam != null)
                        {
                            trave = clFunctionsGen.func_Find_trave_legno("", beam.trave.numero, ref capriata.travi);
                        }

                        if (trave != null)
                        {
                            sT = trave.descrizione;
                            if (sT == "") { sT = trave.tag.Replace("_", " "); }
                        }
                        else
                        {
                            sT = "beam " + b.bar_num.ToString();
                        }

                        vstring[r, k++] = sT;

                        // caso di carico

                        s = b.case_num.ToString();
                        // The case cell shows the case number, plus "-description" when that load
                        // condition exists on the truss. Case 2 described as "permanenti" gives
                        // "2-permanenti".
                        clCondizioneCarico CC = clFunctionsGen.func_find_condizione("", b.case_num, ref capriata.Condizioni_Carico);
                        if (CC != null)
                        {
                            s = s + "-" + CC.descrizione;
                        }
                        vstring[r, k++] = s;

                        // tipo
                        vstring[r, k++] = b.type;

                        // sistema di rif.
                        s = "glob";
                        // Only the exact value "local" prints "loc". Any other value, including
                        // empty, prints "glob".
                        if (b.sr == "local") { s = "loc"; }
                        vstring[r, k++] = s;



                        // Global loads print qx, qy and qz in their own columns. For sr "local",
                        // the values are shifted: the qx columns show qy, the qy columns show qz,
                        // and the qz columns show qx. Values are rounded to two decimals and then
                        // formatted with one, so 1.256 becomes 1.26 and prints "1.3".
                        double Fi = b.qx_in, Ff = b.qx_fin;
                        if (b.sr == "local")
                        {
                            Fi = b.qy_in; Ff = b.qy_fin;
                        }
                        vstring[r, k++] = Math.Round(Fi, 2).ToString("0.0");
                        vstring[r, k++] = Math.Round(Ff, 2).ToString("0.0");
                        Fi = b.qy_in; Ff = b.qy_fin;
                        if (b.sr == "local")
                        {
                            Fi = b.qz_in; Ff = b.qz_fin;
                        }
                        vstring[r, k++] = Math.Round(Fi, 2).ToString("0.0");
                        vstring[r, k++] = Math.Round(Ff, 2).ToString("0.0");


                        Fi = b.qz_in; Ff = b.qz_fin;
                        if (b.sr == "local")
                        {
                            Fi = b.qx_in; Ff = b.qx_fin;
                        }
                        vstring[r, k++] = Math.Round(Fi, 2).ToString("0.0");
                        vstring[r, k++] = Math.Round(Ff, 2).ToString("0.0");


                    }

                }


                // Builds the distributed table from the grid, using the same builder and layout
                // rules as the reference table.
                stampa_xml_crea_tabella(ref xdoc, ref xtabella, nrigatab, ncoltab, snome, sh, "c", border, "", "", vstring);
                xcella = xtabella.ChildNodes[0].ChildNodes[0];
                ((System.Xml.XmlElement)xcella).SetAttribute("merge", ncoltab.ToString() + "|1");
                ((System.Xml.XmlElement)xcella).SetAttribute("style", "bold");

                // The null check matters here, because row 2 cells 6 to 10 were never filled.
                for (k = 0; k < ncoltab; k++)
                {
                    xcella = xtabella.ChildNodes[1].ChildNodes[k];
                    ((System.Xml.XmlElement)xcella).SetAttribute("style", "bold");
                    if (vstring[2, k] != null)
                    {
                        if (!vstring[2, k].Contains("["))
                        {
                            xcella = xtabella.ChildNodes[2].ChildNodes[k];
                            ((System.Xml.XmlElement)xcella).SetAttribute("style", "bold");
                        }
                    }
                }

                // ncoltab - 6 is 5, the "[kN/m]" cell. It is merged over six columns so the unit
                // spans qx,in through qz,fin.
                xcella = xtabella.ChildNodes[2].ChildNodes[ncoltab - 6];
                ((System.Xml.XmlElement)xcella).SetAttribute("merge", "6|1");


                // A spacer paragraph. When no load has concentrated entries, it also states that
                // none are applied.
                stitolo = "\n";

                if (nF == 0)
                {
                    stitolo += "Nessun carico concentrato applicato alla capriata.\n";
                }


                xtabella = stampa_xml_addText(stitolo, ref xStampa, "", "p", 0, "", "l", "");


                // carichi F

                if (nF > 0)
                {
                    // Adding "F" gives the concentrated table a different name from the
                    // distributed one, so the lookup does not return the table just built.
                    snome = snome + "F";

                    xtabella = xStampa.SelectSingleNode("tabella[@nome='" + snome + "']");
                    if (xtabella == null)
                    {
                        xtabella = xdoc.CreateElement("tabella");
                        xStampa.AppendChild(xtabella);
                    }
                    ((System.Xml.XmlElement)xtabella).SetAttribute("align", align);
                    ((System.Xml.XmlElement)xtabella).SetAttribute("border", border);


                    // Six columns: beam, member, case, reference, position and force or moment.
                    // Width and row variables are reused for this second grid.
                    ncoltab = 6;
                    sh = "30|40|30|30|30|80";
                    ((System.Xml.XmlElement)xtabella).SetAttribute("colsw", sh);
                    // Three fixed rows plus one per concentrated entry, summed over all loads.
                    nrigatab = 3 + nFp;

                    vstring = new string[nrigatab, ncoltab];
                    k = 0;

                    vstring[0, 0] = "carichi concentrati aste per condizioni di carico";

                    r = 0;
                    k = 0;
                    r++;
                    vstring[r, k++] = "num.";
                    vstring[r, k++] = "tr.";
                    vstring[r, k++] = "cond.";
                    vstring[r, k++] = "sist.";
                    vstring[r, k++] = "pos";
                    vstring[r, k++] = "forza/momento";

                    k = 0;
                    r++;
                    vstring[r, k++] = "beam";
                    vstring[r, k++] = "num.";
                    vstring[r, k++] = "car.";
                    vstring[r, k++] = "rif.";
                    vstring[r, k++] = "[cm]";

                    // vD[3] indexes both arrays: 0 to 2 are forces and 3 to 5 are moments.
                    // varrFsle holds the same names with each group of three shifted by one.
                    string[] varrF = { "Fx", "Fy", "Fz", "Mx", "My", "Mz" };
                    string[] varrFsle = { "Fy", "Fz", "Fx", "My", "Mz", "Mx" };

                    foreach (clBar_Load b in vBL)
                    {
                        // Loads without concentrated entries add no rows, which matches the nFp
                        // count.
                        if (b != null && b.List_F_pos != null && b.List_F_pos.Count != 0)
                        {
                            foreach (double[] vD in b.List_F_pos)
                            {
                                k = 0;
                                r++;
                                vstring[r, k++] = b.bar_num.ToString();

                                // Shows the member number when both lookups succeed, otherwise "b"
                                // followed by the bar number.
                                beam = clFunctionsGen.find_beam("", b.bar_num, ref vBeams);
                                trave = null;
                                if (beam != null)
                                {
                                    trave = clFunctionsGen.func_Find_trave_legno("", beam.trave.numero, ref capriata.travi);
                                }

                                if (trave != null)
                                {
                                    s = trave.numero.ToString();
                                }
                                else
                                {
                                    s = "b" + b.bar_num.ToString();
                                }

                                vstring[r, k++] = s;

                                // caso di carico

                                s = b.case_num.ToString();
                                vstring[r, k++] = s;

                                // Here the reference system is printed as stored, without the
                                // loc/glob shortening used in the distributed table.
                                vstring[r, k++] = b.sr;
                                double d = vD[1];
                                // The position is divided by 10 for the "[cm]" header, so 1250
                                // prints "125.0".
                                d = vD[1] / 10.0;
                                vstring[r, k++] = Math.Round(d, 2).ToString("0.0");
                                // The value is divided by 1000 and shown with two decimals
                                // followed by "kN".
                                double dF = vD[0] / 1000;
                                f = "";
                                // nF is reused as the component index; the earlier count has
                                // already been tested and is not read again. A vD[3] outside 0 to
                                // 5 throws and ends in the catch.
                                nF = ((int)vD[3]);
                                f = varrF[nF];
                                // When vD[4] is 0, the name comes from the shifted array. For
                                // example, index 4 gives "Mz" instead of "My".
                                if (vD[4] == 0)
                                {
                                    f = varrFsle[nF];
                                }
                                f += "=" + Math.Round(dF, 2).ToString("0.00") + " kN";
                                // Moment indices 3 to 5 get "m" appended, giving "kNm". So vD =
                                // {2500, 1200, 0, 4, 1} prints position "120.0" and "My=2.50 kNm".
                                if (nF > 2)
                                {
                                    f += "m";
                                }
                                vstring[r, k++] = f;

                            }
                        }
                    }


                    stampa_xml_crea_tabella(ref xdoc, ref xtabella, nrigatab, ncoltab,
                        snome, sh, "c", border, "", "", vstring);
                    xcella = xtabella.ChildNodes[0].ChildNodes[0];
                    ((System.Xml.XmlElement)xcella).SetAttribute("merge", ncoltab.ToString() + "|1");
                    ((System.Xml.XmlElement)xcella).SetAttribute("style", "bold");

                    // Styling matches the other tables. "[cm]" stays at normal weight and the null
                    // cell at column 5 is skipped.
                    for (k = 0; k < ncoltab; k++)
                    {
                        xcella = xtabella.ChildNodes[1].ChildNodes[k];
                        ((System.Xml.XmlElement)xcella).SetAttribute("style", "bold");
                        if (vstring[2, k] != null)
                        {
                            if (!vstring[2, k].Contains("["))
                            {
                                xcella = xtabella.ChildNodes[2].ChildNodes[k];
                                ((System.Xml.XmlElement)xcella).SetAttribute("style", "bold");
                            }
                        }
                    }

                    stitolo = "\n";

                    xtabella = stampa_xml_addText(stitolo, ref xStampa, "", "p", 0, "", "l", "");
                }

                // Optionally adds the load image, passing a name built from the truss number,
                // followed by a spacer paragraph.
                if (bimages == true)
                {
                    stampa_xml_add_image_from_file(
                        "capriata_" + capriata.numero.ToString() + "_2D_carichi_"
                        , "", 0, ref xStampa, true);
                    stitolo = "\n";
                    xtabella = stampa_xml_addText(stitolo, ref xStampa, "", "p", 0, "", "l", "");
                }


                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user, and the method then returns false.
                System.Windows.Forms.MessageBox.Show("Errore in fase di stampa :\n\n" + ex.Message);
            }


            vBL = null;
            vBeams = null;

            return false;
        }

        /// <summary>
        /// Writes one row per member that carries a floor load: floor number, area and slope on
        /// each side, self weight, permanent, variable, use category and snow. Returns false when
        /// xStampa or Travi is null, or when no member qualifies.
        /// </summary>
        public static bool stampa_xml_carichi_solaio(List<clTrave> Travi, List <clSolaioLegno> ArchivioSolai, string titolo,
        string cap_par, int tab_singoli, bool bsintesi, bool blegenda, ref clProgetto Progetto
        , ref System.Xml.XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            try
            {
                if (xStampa == null) { return false; }
                if (Travi == null) { return false; }
                
                int n=0;
                // This filter must match the one in the fill loop. n sizes the table, so a
                // mismatch leaves null rows or writes past the end of the grid.
                foreach (clTrave T in Travi){
                    if (T == null) { continue; }
                    if (T.esiste == 0) { continue; }
                    if (T.carico_solaio_opt == 0) { continue; }
                    if (T.Carico_solaio.solaio_Area <= 0) { continue; }
                    n++;
                }
                // No qualifying member means false, with no heading or table written.
                if (n == 0) { return false; }

                System.Xml.XmlDocument xdoc = xStampa.OwnerDocument;

                System.Xml.XmlNode xtabella;
                System.Xml.XmlNode xcella;

                string stitolo = "";
                

                int k;
                double d;
                string s = "";
                string sparam = "";

                int i, j;

                // intestazione
                if (cap_par != "")
                {
                    sparam = cap_par + " - ";
                }
                if (titolo != "")
                {
                    stitolo = sparam + titolo;
                    xtabella = stampa_xml_addText(stitolo, ref xStampa, "", "H1", 0, "", "l", "");
                    ((System.Xml.XmlElement)xtabella).SetAttribute("insertafter", "");
                }

                // testo pre-tabella

                if (blegenda)
                {
                    // The legend title is written with the extra "b" style argument; its body
                    // paragraph follows.
                    stitolo = "\nLegenda dati carichi tipo solaio sulle travi:";

                    xtabella = stampa_xml_addText(stitolo, ref xStampa, "", "p", 0, "b", "l", "");
                    ((System.Xml.XmlElement)xtabella).SetAttribute("insertafter", "");

                    
                    stitolo = "\n\t- A,sx/dx : area del solaio gravante sulla trave, sul lato sinistro e destro\n";
                    stitolo += "\t- alfa,sx/dx : pendenza del solaio rispetto all'asse della trave\n";
                    stitolo += "\t- durata e categoria carichi: vedi tabella condizioni di carico e archivio solai\n";
                    
                    xtabella = stampa_xml_addText(stitolo, ref xStampa, "", "p", 0, "", "l", "");

                    ((System.Xml.XmlElement)xtabella).SetAttribute("insertafter", "");

                }

                // tabella
                xtabella = xdoc.CreateElement("tabella");
                // Unlike the other two tables, a new tabella named "tab_carichi" is appended on
                // every call, without first looking for an existing one.
                xStampa.AppendChild(xtabella);
                ((System.Xml.XmlElement)xtabella).SetAttribute("nome", "tab_carichi");
                ((System.Xml.XmlElement)xtabella).SetAttribute("align", align);
                ((System.Xml.XmlElement)xtabella).SetAttribute("border", border);

                // Three fixed rows plus one per qualifying member. Eleven columns match the
                // headers below.
                int nrighetabella = 3 + n;
                int ncolonnetabella = 11;
                string[,] sTabella = new string[nrighetabella, ncolonnetabella];

                sTabella[0, 0] = "carichi tipo solaio sulle travi";

                // k is the grid row. Row 1 holds the header names and row 2 holds the units.
                k = 1;
                // intestazione 
                i = 0;
                sTabella[k, i] = "trave"; i++;
                sTabella[k, i] = "solaio"; i++;
                sTabella[k, i] = "A,sx"; i++;
                sTabella[k, i] = "alfa,sx"; i++;
                sTabella[k, i] = "A,dx"; i++;
                sTabella[k, i] = "alfa,dx"; i++;

                sTabella[k, i] = "peso p."; i++;
                sTabella[k, i] = "perman."; i++;
                sTabella[k, i] = "var."; i++;
                sTabella[k, i] = "dest."; i++;
                sTabella[k, i] = "neve"; i++;

                k++; // seconda riga dell'intestazione
                i = 0;
                sTabella[k, i] = ""; i++;
                sTabella[k, i] = "tipo"; i++;
                sTabella[k, i] = "[m2]"; i++;
                sTabella[k, i] = "[°]"; i++;
                sTabella[k, i] = "[m2]"; i++;
                sTabella[k, i] = "[°]"; i++;
                sTabella[k, i] = "[kN/m2]"; i++;
                sTabella[k, i] = ""; i++;
                sTabella[k, i] = ""; i++;
                sTabella[k, i] = "uso"; i++;
                sTabella[k, i] = "[kN/m2]"; i++;

                s = "";

                j = 0;
                foreach (clTrave T in Travi)
                {
                    if (T == null) { continue; }
                    if (T.esiste == 0) { continue; }
                    if (T.carico_solaio_opt == 0) { continue; }
                    if (T.Carico_solaio.solaio_Area <= 0) { continue; }

                    // nrighetabella - n is 3, so the j-th qualifying member goes to row j + 3.
                    k = j + (nrighetabella - n);
                    j++;
                    i = 0;


                    // The name falls back from description to nome, then to tag, with underscores
                    // turned into spaces.
                    s = T.descrizione;
                    if (s == "") { s = T.nome.Replace("_", " "); }
                    if (s == "") { s = T.tag.Replace("_", " "); }
                    sTabella[k, i] = s; i++;

                    // The floor number fills the floor type column.
                    sTabella[k, i] = T.Carico_solaio.solaio_numero.ToString(); i++;
                    // Areas show two decimals. Slopes are rounded to two decimals and shown with
                    // one.
                    sTabella[k, i] = Math.Round(T.Carico_solaio.solaio_A_sx, 2).ToString("0.00"); i++;
                    sTabella[k, i] = Math.Round(T.Carico_solaio.solaio_alfa_sx, 2).ToString("0.0"); i++;
                    sTabella[k, i] = Math.Round(T.Carico_solaio.solaio_A_dx, 2).ToString("0.00"); i++;
                    sTabella[k, i] = Math.Round(T.Carico_solaio.solaio_alfa_dx, 2).ToString("0.0"); i++;

                    // carico pp
                    d = T.Carico_solaio.carico.carico_pp;
                    // A negative stored self weight means the calculated self weight is shown
                    // instead.
                    if (d < 0) { d = T.Carico_solaio.carico.carico_pp_calcolato; }
                    sTabella[k, i] = Math.Round(d, 2).ToString("0.00"); i++;

                    
                    d = T.Carico_solaio.carico.carico_perm;
                    sTabella[k, i] = Math.Round(d, 2).ToString("0.00"); i++;

                    d = T.Carico_solaio.carico.carico_var;
                    sTabella[k, i] = Math.Round(d, 2).ToString("0.00"); i++;

                    // The use category text is taken from ArrCat1 at index cat_var. An index out
                    // of range throws and ends in the catch.
                    s = T.Carico_solaio.carico.ArrCat1[T.Carico_solaio.carico.cat_var];
                    sTabella[k, i] = s; i++;

                    s = T.Carico_solaio.carico.Arr_durate_carico[T.Carico_solaio.carico.carico_neve_durata];
                    s = s.Replace("durata", "").Replace(" ", "");

                    // The snow load fills the last column.
                    d = T.Carico_solaio.carico.carico_neve;
                    sTabella[k, i] = Math.Round(d, 2).ToString("0.00"); i++;


                }


                string ssw = "35|40|40|40|40|40|80|80|40|40|80|80|40|40|40|40";
                // Width 70 for the member name, then 45 for each of the other ten columns.
                ssw = "70";
                for (int nss = 1; nss < ncolonnetabella; nss++)
                {
                    ssw += "|45";
                }

                ((System.Xml.XmlElement)xtabella).SetAttribute("colsw", ssw);
                // This call goes through clFunctionsGen, with the fixed name
                // "tabella_sovracc_trave" and "geometria" as extra arguments.
                clFunctionsGen.stampa_xml_crea_tabella(ref xdoc, ref xtabella, nrighetabella, ncolonnetabella, "tabella_sovracc_trave"
                            , ssw, "c", border, "geometria", "", sTabella);

                // The title cell is merged across all eleven columns, set bold, centred and given
                // size 12.
                xcella = xtabella.ChildNodes[0].ChildNodes[0];
                ((System.Xml.XmlElement)xcella).SetAttribute("merge", ncolonnetabella.ToString() + "|1");
                ((System.Xml.XmlElement)xcella).SetAttribute("style", "bold");
                ((System.Xml.XmlElement)xcella).SetAttribute("align", "center");
                ((System.Xml.XmlElement)xcella).SetAttribute("size", "12");
                // In the units row, the cell at column 5 is merged over three columns.
                xcella = xtabella.ChildNodes[2].ChildNodes[5];
                ((System.Xml.XmlElement)xcella).SetAttribute("merge", "3|1");


                return true;
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user, and the method then returns false.
                System.Windows.Forms.MessageBox.Show("Errore in fase di stampa :\n\n" + ex.Message);
            }

            return false;
        }


    }
}
