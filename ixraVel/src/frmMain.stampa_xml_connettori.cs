/*
 * Builds three print tables describing a connection's connectors and returns each as a "tabella"
 * element appended under XParent, which falls back to unione.xStampa when null. Each method keeps
 * only connectors with esiste and stampa both 1 and fills a string grid Righe: column 0 holds row
 * titles, column 1 units, and column j+1 the j-th kept connector. Row counts are fixed before
 * filling from flags such as washers, explicit steel, nails or glued bars, so titles, units and
 * per-connector values must advance the row index i in the same order. The grid then goes to
 * stampa_xml_crea_tabella, and the first grandchild node of the table gets a merge across all
 * columns and bold style.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Builds the connector geometry table: names, class, size, hole layout, counts and
        /// optional washer and nail rows. Returns the new table node, or null when no connector is
        /// both existing and printed. XParent is passed by ref, so replacing a null parent with
        /// unione.xStampa is seen by the caller.
        /// </summary>
        private XmlNode stampa_xml_dati_connettori(ref clUnione unione, ref List<clConnettore> connettoriX, ref XmlNode XParent)
        {
            //                   dati_unione_PACKAGE

            XmlNode nodo, tabella;
            // Only these filtered connectors get columns; connettoriX is still used unfiltered for
            // the layout classification below.
            List<clConnettore> connettori = new List<clConnettore>();
            bool connettori_viti = true;


            foreach (clConnettore x in connettoriX)
            {
                if (x.esiste == 1 && x.stampa == 1) { connettori.Add(x); }
            }

            // Returning here comes before XParent is reassigned and before any XML is created, so
            // an empty selection leaves the document untouched.
            if (connettori.Count == 0)
            {
                return null;
            }

            int i0, i, j;
            string formato = "";

            // Base row count is 14: heading, five descriptive rows, diameter x length, five layout
            // rows and the two totals. Optional rows are added to this below.
            int ncols = 5 + 9;
            // This starting value is replaced once the connector count is known.
            int ncoldx = 7;
            string StampaMode = StampaSetting_Gen.tabella_borders;
            string align = "l";
            string colsw = "";

            if (XParent == null) { XParent = unione.xStampa; }


            //RONDELLA
            string[] RondTitoli = new string[] { "d. ext. rondella [mm]", "spess. rondella [mm]" };


            // Washer rows are added once for the whole table if any printed connector has a
            // washer; connectors without one get empty cells.
            bool isRondella = false;
            foreach (clConnettore c in connettori)
            {
                if (c.rondella.esiste == 1)
                {
                    ncols += RondTitoli.GetLength(0); isRondella = true;
                    break;
                }
            }

            //tipo acciaio esplicito nelle viti
            int isEspl = 0;
            foreach (clConnettore x in connettori)
            {
                if (x.esiste == 1 && x.stampa == 1)
                {
                    if ((x.tipo == 2 || x.tipo == 0 || x.tipo == 4) && x.classe < x.classi_bulloni.Length)
                    {
                        // Types 0, 2 and 4 take their class name from the bolt list, and all other
                        // types use the steel list. A name containing "esplicito" adds the fyk /
                        // fuk row. This is the same split used for the class cell below.
                        if (x.classi_bulloni[x.classe].ToLower().Contains("esplicito")) { isEspl = 1; }
                    }
                    else
                    {
                        // If this lookup throws, the exception is swallowed and the connector
                        // simply does not trigger the fyk / fuk row.
                        try { if (x.classi_acciaio[x.classe].ToLower().Contains("esplicito")) { isEspl = 1; } } catch { }
                    }
                }
            }
            // At most one extra row, however many connectors use an explicit class.
            ncols += isEspl;

            //Tipo CHIODO
            string[] ChioTitoli = new string[] { "tipo chiodo" };
            bool isChiodo = false;
            // A single nail-type row is added if any connector has tipo 1; the loop stops at the
            // first match.
            foreach (clConnettore x in connettori)
            {
                if (x.tipo == 1)
                {
                    ncols++;
                    isChiodo = true;
                    break;
                }
            }


            //CREO IL PACCHETTO DATI
            tabella = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(tabella);

            XmlElement elTabella = (XmlElement)tabella;
            elTabella.SetAttribute("align", align);
            elTabella.SetAttribute("border", StampaMode);

            // One title column, one unit column and one column per connector, e.g. 3 connectors
            // give 5 columns.
            ncoldx = connettori.Count + 2;
            // Column widths joined by "|": 3 connectors give "120|50|80|80|80"; with more than 4
            // connectors each data column narrows to 70.
            colsw = "120|50";
            formato = "|80";
            if (connettori.Count > 4) { formato = "|70"; }
            for (i = 0; i < connettori.Count; i++)
            {
                colsw += formato;
            };
            elTabella.SetAttribute("colsw", colsw);

            // Cells never written stay null, such as units for washer and nail rows or washer
            // values for connectors without one.
            string[,] Righe = new string[ncols, ncoldx];

            //lista diverasa se gualche foratura che cerchiatura 
            int foratura_cd = -1;
            // foratura_cd classifies the layout titles: 0 grid only, 1 circular only, 2 mixed, 3
            // crossed screws. For example, a grid connector followed by a circular one (opt > 1)
            // goes -1 to 0 to 2.
            foreach (var sc in connettoriX)
            {
                if (sc.foratura.foratura_circolare_opt < 2 && foratura_cd == -1) { foratura_cd = 0; }
                if (sc.foratura.foratura_circolare_opt > 1 && foratura_cd == -1) { foratura_cd = 1; }
                if (sc.foratura.foratura_circolare_opt > 1 && foratura_cd == 0) { foratura_cd = 2; }
                // A grid connector seen after a circular one moves state 1 to state 2.
                if (sc.foratura.foratura_circolare_opt < 2 && foratura_cd == 1) { foratura_cd = 2; }
                //se c'è qualcun'altro diverso da vite a X
                if (sc.tipo != 2 || sc.vite_disposizione_X==0) { connettori_viti = false; if (foratura_cd == 3) { foratura_cd = sc.foratura.foratura_circolare_opt > 1 ? 2 : 0; } }
                // Crossed-screw titles (3) are kept only while every connector so far is a screw
                // in X layout. Once connettori_viti turns false it never turns true again, and a
                // foratura_cd value of 3 that was already set falls back to grid or mixed.
                if (connettori_viti && sc.vite_disposizione_X == 1 && foratura_cd == 0) { foratura_cd = 3; }
            }

            //Titoli                            
            i = 0;
            // Title order must match the order in which each connector's values are written below,
            // since both use the same running index.
            Righe[i++, 0] = "dati connettori";
            Righe[i++, 0] = "numero id.";
            Righe[i++, 0] = "descrizione";
            Righe[i++, 0] = "connettore tipo";
            Righe[i++, 0] = "designazione connettore";
            Righe[i++, 0] = "classe di resistenza";
            if (isEspl == 1) { Righe[i++, 0] = "  fyk / fuk"; }
            Righe[i++, 0] = "diam. x lunghezza";
            // Because connettoriX holds at least the connectors kept above, foratura_cd is never
            // left at -1 here, so the default case is the grid-only layout.
            switch (foratura_cd)
            {
                case 1:
                    Righe[i++, 0] = "diametri raggiere";
                    Righe[i++, 0] = "num connettori ragg";
                    Righe[i++, 0] = "ang.sfalsamento";
                    Righe[i++, 0] = "dist.min. conn.";
                    Righe[i++, 0] = "dist. min.raggiere";
                    break;
                // Mixed tables use combined titles so grid columns and circular columns can each
                // be read under the same five rows.
                case 2:
                    Righe[i++, 0] = "numero di file di connettori/ numero raggiere";
                    Righe[i++, 0] = "numero connettori per fila /diametri ragg.";
                    Righe[i++, 0] = "sfalsamento file";
                    Righe[i++, 0] = "interasse connettori a1 ";
                    Righe[i++, 0] = "distanze file/raggiere a2 ";
                    break;
                case 3: //viti a X
                    Righe[i++, 0] = "numero di coppie di connettori a X";
                    Righe[i++, 0] = "angolo viti a X";
                    Righe[i++, 0] = "distanza connettori";
                    Righe[i++, 0] = "dist. coppie conn. trasv.";
                    Righe[i++, 0] = "dist. coppie conn. long.";
                    break;
                default:
                    Righe[i++, 0] = "numero di file di connettori";
                    Righe[i++, 0] = "numero connettori per fila ";
                    Righe[i++, 0] = "sfalsamento file";
                    Righe[i++, 0] = "interasse connettori a1 ";
                    Righe[i++, 0] = "distanze file connettori a2 ";
                    break;
            }

            Righe[i++, 0] = "numero totale connettori";
            Righe[i++, 0] = "numero conn. efficaci";

            if (isRondella) { for (i0 = 0; i0 < RondTitoli.Length; i0++) { Righe[i++, 0] = RondTitoli[i0]; } };
            if (isChiodo) { for (i0 = 0; i0 < ChioTitoli.Length; i0++) { Righe[i++, 0] = ChioTitoli[i0]; } }; //chiodi

            // Units start at row 1 because row 0 holds the table heading, which is later merged
            // across all columns.
            j = 1;
            i = 1;
            Righe[i++, j] = "";
            Righe[i++, j] = "";
            Righe[i++, j] = "";
            Righe[i++, j] = "";
            Righe[i++, j] = "";
            if (isEspl == 1) { Righe[i++, j] = "  [N/mm2]"; }
            Righe[i++, j] = "d x L [mm]";
            // The crossed-screw units list a,cross before a2 and a1, matching the order of the
            // values written in the X branch below.
            if (foratura_cd == 3)
            {
                Righe[i++, j] = "nc";
                Righe[i++, j] = "alfa,X";
                Righe[i++, j] = "a,cross [mm]";
                Righe[i++, j] = "a2 [mm]";
                Righe[i++, j] = "a1 [mm]";
            }
            else
            {
                Righe[i++, j] = "nf";
                Righe[i++, j] = "nbf";
                Righe[i++, j] = "";
                Righe[i++, j] = "a1 [mm]";
                Righe[i++, j] = "a2 [mm]";
            }
            // No units are set for washer or nail rows; those cells remain null.
            Righe[i++, j] = "nb";
            Righe[i++, j] = "nbef";

            //dati
            for (j = 1; j < connettori.Count + 1; j++)
            {
                clConnettore c = connettori[j - 1];
                if (c != null)
                {

                    // The row index restarts for every connector so each column lines up with the
                    // titles.
                    i = 1;
                    Righe[i++, j + 1] = c.numero.ToString();
                    Righe[i++, j + 1] = c.nome;
                    // The type label is looked up in c.tipi using tipo as an index.
                    Righe[i++, j + 1] = c.tipi[c.tipo];
                    // The symbol from the project settings is replaced by the letter "d" in the
                    // designation text.
                    Righe[i++, j + 1] = c.designazione.Replace(frmMain.Progetto.settings.dxf_symbol_fi, "d");
                    formato = "";
                    // Types 1, 3 and 5, or a class index past the bolt list, read the steel list;
                    // other types read the bolt list. If the steel lookup throws, the cell stays
                    // empty.
                    if (c.tipo == 1 || c.tipo == 3 || c.tipo == 5 || c.classe >= c.classi_bulloni.Length)
                    { try { formato = c.classi_acciaio[c.classe]; } catch { } }
                    else { formato = c.classi_bulloni[c.classe]; }

                    Righe[i++, j + 1] = formato;

                    // Both strengths are rounded to whole numbers, e.g. fy 235.4 and fuk 360 give
                    // "235 / 360".
                    if (isEspl == 1) { Righe[i++, j + 1] = Math.Round(c.fy, 0).ToString() + " / " + Math.Round(c.fuk, 0).ToString(); }


                    // The diameter is printed unrounded and the length rounded, e.g. d 8 and L
                    // 119.6 give "8 x 120".
                    formato = c.d.ToString() + " x " + Math.Round(c.L, 0).ToString();
                    Righe[i++, j + 1] = formato;
                    // The branch is chosen per connector, not from foratura_cd, so in a mixed
                    // table each column fills the same five rows with its own kind of data.
                    if (c.foratura.foratura_circolare_opt > 1)
                    {
                        formato = "";
                        string fori_ = "", fori_Y = "";

                        // Each Data_fori entry yields one slash-separated item per row: pw[0]
                        // doubled, pw[1] and pw[2] as they are. Entries {50,6,0} and {100,12,15}
                        // give "100/200", "6/12" and "0/15".
                        foreach (double[] pw in c.foratura.Foratura_circolare.Data_fori)
                        {
                            formato += (2 * pw[0]).ToString() + "/";
                            fori_ += pw[1].ToString() + "/";
                            fori_Y += pw[2].ToString() + "/";
                        }
                        // The trailing "/" added after the last entry is removed.
                        formato = formato.Substring(0, formato.Length - 1);
                        fori_ = fori_.Substring(0, fori_.Length - 1); fori_Y = fori_Y.Substring(0, fori_Y.Length - 1);

                        Righe[i++, j + 1] = formato; Righe[i++, j + 1] = fori_; Righe[i++, j + 1] = fori_Y;
                        Righe[i++, j + 1] = Math.Round(c.foratura.Foratura_circolare.a1_min, 0).ToString();
                        Righe[i++, j + 1] = Math.Round(c.foratura.Foratura_circolare.a2_min, 0).ToString();
                    }
                    else if (c.vite_disposizione_X == 1 && c.tipo == 2)
                    {
                        // The longitudinal row count is shown as the number of X pairs. The angle
                        // is shown whole and halved, e.g. 90 gives "90° (2x45°)".
                        Righe[i++, j + 1] = c.foratura.numero_file_long.ToString();
                        Righe[i++, j + 1] = c.vite_X_angolo.ToString() + "° (2x" + (0.5 * c.vite_X_angolo).ToString() + "°)";
                        Righe[i++, j + 1] = c.dist_across.ToString();
                        Righe[i++, j + 1] = Math.Round(c.dist_a2, 0).ToString();
                        // With a single transverse row there is no a1 spacing to show, so "-" is
                        // printed.
                        if (c.foratura.numero_file_trasv > 1)
                        {
                            Righe[i++, j + 1] = Math.Round(c.dist_a1, 0).ToString();
                        }
                        else { Righe[i++, j + 1] = "-"; }
                    }
                    else
                    {
                        Righe[i++, j + 1] = c.foratura.numero_file_long.ToString();
                        Righe[i++, j + 1] = c.foratura.numero_file_trasv.ToString();
                        //Sfalsamento file
                        Righe[i++, j + 1] = c.foratura.sfalsamenti_file[c.foratura.sfalsamento_file];
                        Righe[i++, j + 1] = Math.Round(c.dist_a1, 0).ToString();
                        Righe[i++, j + 1] = Math.Round(c.dist_a2, 0).ToString();
                    }

                    //nb
                    formato = c.numero_elementi.ToString();
                    // Crossed screws count two screws per element. With numero_elementi 3 this
                    // gives "6 (3 coppia)", and the next check turns it into "6 (3 coppie)" when
                    // there is more than one longitudinal row.
                    if (c.vite_disposizione_X == 1)
                    {
                        int s = 2 * c.numero_elementi;
                        formato = s.ToString() + " (" + c.numero_elementi.ToString() + " coppia)";
                    }
                    if (c.vite_disposizione_X == 1 && c.foratura.numero_file_long > 1)
                    {
                        formato = (2 * c.numero_elementi).ToString() + " (" + c.numero_elementi.ToString() + " coppie)";
                    }

                    Righe[i++, j + 1] = formato;
                    // Circular layouts print the plain element count as the effective number;
                    // other layouts print nef() rounded to two decimals, doubled for crossed
                    // screws of tipo 2.
                    if (c.foratura.foratura_circolare_opt > 1)
                    {
                        Righe[i++, j + 1] = c.numero_elementi.ToString();
                    }
                    else
                    {
                        formato = Math.Round(c.nef(), 2).ToString();
                        if (c.vite_disposizione_X == 1 && c.tipo == 2)
                        {
                            formato = Math.Round(2 * c.nef(), 2).ToString();
                        }
                        Righe[i++, j + 1] = formato;
                    }
                    string[] rComp1;
                    // The washer block runs for every connector once any washer exists, so the row
                    // index stays aligned across columns.
                    if (isRondella)
                    {
                        rComp1 = new string[RondTitoli.Length];
                        if (c.rondella.esiste == 1)
                        {
                            rComp1[0] = c.rondella.dext.ToString();
                            rComp1[1] = c.rondella.H.ToString();
                        };
                        for (i0 = 0; i0 < RondTitoli.Length; i0++) { Righe[i++, j + 1] = rComp1[i0]; }
                    }
                    //chipdi
                    if (isChiodo)
                    {
                        // Only nail connectors get a nail type label; others write a null cell to
                        // keep rows aligned.
                        rComp1 = new string[ChioTitoli.Length];
                        if (c.tipo == 1)
                        {
                            rComp1[0] = c.chiodo_tipi[c.chiodo_tipo];
                        };
                        for (i0 = 0; i0 < ChioTitoli.Length; i0++) { Righe[i++, j + 1] = rComp1[i0]; }

                    }
                }
            }

            // Every connector writes the same number of rows, so the index after the last one is
            // the row count; with a non-null last connector it equals ncols.
            int nrows = i;

            //print************************************   
            stampa_xml_crea_tabella(ref unione.XmlDoc, ref tabella, nrows, ncoldx, "tabella_dati_connettori", colsw, align, StampaMode, "dati connettori", "", Righe);
            // The first grandchild of the new table is taken as the cell that gets a merge
            // spanning ncoldx columns and bold style.
            nodo = tabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)nodo).SetAttribute("merge", ncoldx.ToString() + "|1");
            ((XmlElement)nodo).SetAttribute("style", "bold");


            return tabella;
        }

        /// <summary>
        /// Builds the double-thread screw table from each connector's viteWT object, with a fixed
        /// 16 rows. Like the geometry table, it returns null when no connector is both existing and
        /// printed.
        /// </summary>
        private XmlNode stampa_xml_dati_vitiWT(ref clUnione unione, ref List<clConnettore> connettoriX, ref XmlNode XParent)
        {
            //                   dati_unione_PACKAGE

            XmlNode nodo, tabella;
            List<clConnettore> connettori = new List<clConnettore>();
            foreach (clConnettore x in connettoriX)
            {
                if (x.esiste == 1 && x.stampa == 1) { connettori.Add(x); }
            }

            if (connettori.Count == 0)
            {
                return null;
            }

            int i, j;

            // 16 rows: the heading plus fifteen data rows listed below.
            int ncols = 16;
            int ncoldx = 7;
            string StampaMode = StampaSetting_Gen.tabella_borders;
            string align = "l";
            string colsw = "";
            string Descrizione = "";


            if (XParent == null) { XParent = unione.xStampa; }


            //CREO IL PACCHETTO DATI
            tabella = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(tabella);

            XmlElement elTabella = (XmlElement)tabella;
            elTabella.SetAttribute("align", align);
            elTabella.SetAttribute("border", StampaMode);

            ncoldx = connettori.Count + 2;
            // E.g. two connectors give "200|50|70|70".
            colsw = "200|50";
            for (i = 0; i < connettori.Count; i++)
            {
                colsw += "|70";
            };
            elTabella.SetAttribute("colsw", colsw);

            string[,] Righe = new string[ncols, ncoldx];

            //Titoli                            
            i = 0;
            Righe[i++, 0] = "dati viti a doppio filetto";
            Righe[i++, 0] = "numero id.";
            Righe[i++, 0] = "denominazione";
            Righe[i++, 0] = "produttore / ETA";
            Righe[i++, 0] = "materiale / fyk";
            Righe[i++, 0] = "diam. x lunghezza";
            Righe[i++, 0] = "lunghezza filettature gambo/serraggio";
            Righe[i++, 0] = "disposizione";
            Righe[i++, 0] = "numero coppie di viti/n. efficace";
            Righe[i++, 0] = "distanze tra coppie di connettori";
            Righe[i++, 0] = "angolo tra viti";
            Righe[i++, 0] = "resist. caratt. estrazione vite";
            Righe[i++, 0] = "resistenza a taglio totale per per estrazione dal legno";
            Righe[i++, 0] = "resistenza a taglio totale per per instabilità connettore";
            Righe[i++, 0] = "coeff. parziale sic per instabilità";
            Righe[i++, 0] = "massa volumica legno";

            j = 1;
            i = 1;
            Righe[i++, j] = "";
            Righe[i++, j] = "";
            Righe[i++, j] = "";
            Righe[i++, j] = "";
            Righe[i++, j] = "d x L [mm]";
            Righe[i++, j] = "sg/sserr [mm]";
            Righe[i++, j] = "";
            Righe[i++, j] = "nc";
            Righe[i++, j] = "a2,c [mm]";
            Righe[i++, j] = "alfa [°]";
            Righe[i++, j] = "Fax,k,alfa";
            Righe[i++, j] = "F1,Rk ";
            Righe[i++, j] = "F2,Rk ";
            Righe[i++, j] = "";
            Righe[i++, j] = "ro [kg/m3]";

            //dati
            for (j = 1; j < connettori.Count + 1; j++)
            {
                clConnettore c = connettori[j - 1];
                // All rows except the id and the a2 distance come from the viteWT object.
                clViteWT v = c.viteWT;
                if (c != null)
                {

                    i = 1;
                    Righe[i++, j + 1] = c.numero.ToString();
                    Descrizione = v.descrizione;
                    // An empty descrizione falls back to the text built by denominazione().
                    if (v.descrizione == "") { Descrizione = v.denominazione(); };
                    Righe[i++, j + 1] = Descrizione;
                    Righe[i++, j + 1] = v.produttore + " / " + v.eta;
                    Descrizione = "acc. inossidabile";
                    // Material "T" is printed as carbon steel; any other value is printed as
                    // stainless steel.
                    if (v.materiale == "T") { Descrizione = "acc. al carbonio"; }
                    Descrizione += " / fyk = " + v.fyk.ToString() + " N/mm2";
                    Righe[i++, j + 1] = Descrizione;
                    Righe[i++, j + 1] = v.d.ToString() + " x " + v.L.ToString();
                    Righe[i++, j + 1] = v.sg.ToString() + "/" + v.sserr.ToString();
                    Descrizione = "";
                    // An "X" layout is printed when the semi-angle is positive, otherwise the cell
                    // is empty.
                    if (v.viti_semialfa_X > 0) { Descrizione = "X"; }
                    Righe[i++, j + 1] = Descrizione;
                    // Printed as pairs / effective number, with nef rounded to two decimals.
                    Righe[i++, j + 1] = v.num_coppie.ToString() + " / " + Math.Round(v.nef(v.num_coppie), 2).ToString();
                    Righe[i++, j + 1] = Math.Round(c.dist_a2, 0).ToString();
                    // The stored semi-angle is doubled, e.g. 45 gives "90°".
                    Righe[i++, j + 1] = (2 * v.viti_semialfa_X).ToString() + "°";
                    // Forces are stored in N and printed in kN to one decimal, e.g. 12345 gives
                    // "12.3 kN".
                    Righe[i++, j + 1] = Math.Round(v.Faxk_alfa/1000, 1).ToString() + " kN";
                    Righe[i++, j + 1] = Math.Round(v.V1rk_X_tot/1000, 1).ToString() + " kN";
                    Righe[i++, j + 1] = Math.Round(v.V2rk_X_tot / 1000, 1).ToString() + " kN";
                    // The partial factor list is indexed by the connection's Norma value.
                    Righe[i++, j + 1] = c.gammaM2_instab[unione.Norma].ToString();
                    Righe[i++, j + 1] = Math.Round(v.legno_rok,1).ToString();
                }
            }

            // With a non-null last connector, i ends at 16, the full row count.
            int nrows = i;

            //print************************************   
            stampa_xml_crea_tabella(ref unione.XmlDoc, ref tabella, nrows, ncoldx, "tabella_dati_vitiWT", colsw, align, StampaMode, "dati viti WT", "", Righe);
            nodo = tabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)nodo).SetAttribute("merge", ncoldx.ToString() + "|1");
            ((XmlElement)nodo).SetAttribute("style", "bold");


            return tabella;
        }

        /// <summary>
        /// Builds the resistance table, using a crossed-screw layout when every printed connector
        /// is a double-thread screw in X layout. Unlike the two methods above, it does not return
        /// null on an empty selection; it then builds a table with only the title and unit columns
        /// and returns it.
        /// </summary>
        private XmlNode stampa_xml_connettori_caratteristiche(ref clUnione unione, ref List<clConnettore> connettoriX, ref XmlNode XParent)
        {
            //                   dati_unione_PACKAGE

            XmlNode nodo, tabella;
            List<clConnettore> connettori = new List<clConnettore>();
            int isBarraLad = 0;
            bool connettori_viti = true;
            foreach (clConnettore x in connettoriX)
            {
                if (x.esiste == 1 && x.stampa == 1)
                {
                    connettori.Add(x); if (x.tipo == 5) { isBarraLad = 1; }
                    // connettori_viti stays true only if every printed connector has tipo 2,
                    // vite_gambo 2 and vite_disposizione_X 1; it is also true when nothing is
                    // printed.
                    if (x.tipo != 2 || x.vite_gambo != 2 || x.vite_disposizione_X != 1) { connettori_viti = false; }
                }
            }

            {
                int i, j;
                string formato = "";

                // Ten rows fit the X layout (heading, eight data rows, footnote); two more are
                // added when a glued bar of tipo 5 is printed.
                int ncols = 10 + 2 * isBarraLad;
                int ncoldx = 7;
                string StampaMode = StampaSetting_Gen.tabella_borders;
                string align = "l";
                string colsw = "";

                if (XParent == null) { XParent = unione.xStampa; }


                //CREO IL PACCHETTO DATI
                tabella = unione.XmlDoc.CreateElement("tabella");
                XParent.AppendChild(tabella);

                XmlElement elTabella = (XmlElement)tabella;
                elTabella.SetAttribute("align", align);
                elTabella.SetAttribute("border", StampaMode);

                ncoldx = connettori.Count + 2;
                // The title column narrows by 50 for each connector beyond two, e.g. 4 connectors
                // give "230|70|50|50|50|50".
                i = 330 - Math.Max(0, (connettori.Count - 2)) * 50;
                colsw = i.ToString() + "|70";
                for (i = 0; i < connettori.Count; i++)
                {
                    colsw += "|50";
                };
                elTabella.SetAttribute("colsw", colsw);
                // The general layout has one data row more than the X layout, hence the extra row.
                if (!connettori_viti)
                { ncols++; }

                string[,] Righe = new string[ncols, ncoldx];

                //Titoli                            
                i = 0;
                if (connettori_viti)
                {
                    Righe[i++, 0] = "caratteristiche di resistenza connettori a X";
                    Righe[i++, 0] = "semi angolo tra connettori a X";
                    Righe[i++, 0] = "resistenza caratt. snervam. acciaio ";
                    Righe[i++, 0] = "resist.caratt.taglio vite per connessione legno/acciaio-legno [kN]";
                    Righe[i++, 0] = "modo di collasso secondo Johansen";
                    Righe[i++, 0] = "resistenza caratt. estrazione singola vite";
                    Righe[i++, 0] = "resist.caratt. a taglio per estraz.";
                    Righe[i++, 0] = "resist.caratt. a taglio per instab.";
                    Righe[i++, 0] = "coeff. parz. sic. per instabil.";
                }
                else
                {
                    Righe[i++, 0] = "caratteristiche di resistenza connettori";
                    Righe[i++, 0] = "coeff. parziale di sicurezza caratteristiche di resistenza connettori";
                    Righe[i++, 0] = "numero superfici di taglio";
                    Righe[i++, 0] = "resist.caratt.taglio connettore per connessione legno/acciaio-legno [kN]";
                    Righe[i++, 0] = "modo di collasso secondo Johansen";
                    Righe[i++, 0] = "resistenza a taglio di progetto [kN]";
                    Righe[i++, 0] = "resistenza a trazione di progetto [kN]";
                    Righe[i++, 0] = "momento resit. caratt. a snervamento[Nmm]";
                    Righe[i++, 0] = "resistenza caratteristica a estrazione[kN]";
                    Righe[i++, 0] = "resist.caratt. a taglio per effetto fune";

                    if (isBarraLad == 1)
                    {
                        Righe[i++, 0] = "Lunghezza di aderenza/ancoraggio [mm]";
                        Righe[i++, 0] = "diametro foro/beff/heff [mm]";
                    }
                }
                // The row after the titles becomes a footnote; its "*" label is overwritten below
                // with the note explaining values marked with "*".
                Righe[i, 0] = "*";



                // Units start at row 1; for the general layout row 1 gets the partial factor
                // symbol.
                j = 1;
                i = 1;
                if (connettori_viti)
                {
                    Righe[i++, j] = "alfa [°]";
                    Righe[i++, j] = "fyk [N/mm2]";
                    Righe[i++, j] = "Fv,Rk";
                    Righe[i++, j] = "";
                    Righe[i++, j] = "Fax,k,alfa [kN]";
                    Righe[i++, j] = "F1,Rk [kN]";
                    Righe[i++, j] = "F2,Rk [kN]";
                    Righe[i++, j] = "gM2";
                }
                else
                {
                    Righe[i++, j] = "γj";
                    Righe[i++, j] = "nst";
                    Righe[i++, j] = "Fv,Rk";
                    Righe[i++, j] = "";
                    Righe[i++, j] = "Vrd,b";
                    Righe[i++, j] = "Nrd,b";
                    Righe[i++, j] = "Myk";
                    Righe[i++, j] = "Fax,rk";
                    Righe[i++, j] = "Vrk,fune";
                    if (isBarraLad == 1)
                    {
                        Righe[i++, j] = "Lad";
                        Righe[i++, j] = "";
                    };
                }
                // After the units, i points at the same footnote row as after the titles, so this
                // replaces the "*" label.
                Righe[i, 0] = "valore imposto dal progettista";

                for (j = 1; j < connettori.Count + 1; j++)
                {
                    clConnettore c = connettori[j - 1];
                    if (c != null)
                    {
                        // A tipo 2 connector with vite_gambo 2 and no viteWT object is skipped,
                        // and its column stays null.
                        if (c.viteWT != null || c.tipo != 2 || c.vite_gambo != 2)
                        {
                            // The values start at row 2 so that they line up after the unit
                            // column. In both layouts, row 1 gets data through i--.
                            i = 2;
                            if (connettori_viti)
                            {
                                i--;
                                Righe[i++, j + 1] = c.viteWT.viti_semialfa_X.ToString();
                                Righe[i++, j + 1] = c.viteWT.fyk.ToString();
                                formato = Math.Round(c.FvRk / 1000, 2).ToString();
                                // "*" marks a value as explicitly set when Vrk_espl is positive
                                // and opt_Respl contains the connector's type number as text.
                                if (c.Vrk_espl > 0 && c.opt_Respl.Contains(c.tipo.ToString())) { formato += "*"; }
                                Righe[i++, j + 1] = formato;
                                formato = c.modo_collasso;
                                if (c.tipo_connessione != "") { formato = c.modo_collasso + " (" + c.tipo_connessione + ")"; }
                                Righe[i++, j + 1] = formato;
                                // These values are stored in N and printed in kN.
                                Righe[i++, j + 1] = Math.Round(c.viteWT.Faxk_alfa / 1000, 1).ToString();
                                Righe[i++, j + 1] = Math.Round(c.viteWT.V1rk_X_tot / 1000, 1).ToString();
                                Righe[i++, j + 1] = Math.Round(c.viteWT.V2rk_X_tot / 1000, 1).ToString();
                                // The partial factor list is indexed by the connection's Norma
                                // value, as in the screw table.
                                Righe[i++, j + 1] = c.gammaM2_instab[unione.Norma].ToString();
                            }
                            else
                            {
                                i--;
                                // In this layout row 1 holds gammaMb, matching the first title
                                // after the heading.
                                Righe[i++, j + 1] = c.gammaMb.ToString();
                                Righe[i++, j + 1] = c.num_superfici.ToString();
                                formato = Math.Round(c.FvRk / 1000, 2).ToString();
                                if (c.Vrk_espl > 0 && c.opt_Respl.Contains(c.tipo.ToString())) { formato += "*"; }
                                Righe[i++, j + 1] = formato;
                                formato = c.modo_collasso;
                                if (c.tipo_connessione != "") { formato = c.modo_collasso + " (" + c.tipo_connessione + ")"; }
                                Righe[i++, j + 1] = formato;
                                Righe[i++, j + 1] = Math.Round(c.Vrdb / 1000, 2).ToString();
                                Righe[i++, j + 1] = Math.Round(c.Nrdb / 1000, 2).ToString();

                                formato = Math.Round(c.Myk, 0).ToString();
                                // Myk is starred only on Myk_espl being positive, without the
                                // opt_Respl type check used for the other starred values.
                                if (c.Myk_espl > 0) { formato += "*"; }
                                Righe[i++, j + 1] = formato;

                                formato = Math.Round(c.FaxkRk / 1000, 2).ToString();
                                if (c.Nrk_espl > 0 && c.opt_Respl.Contains(c.tipo.ToString())) { formato += "*"; }
                                Righe[i++, j + 1] = formato;
                                formato = Math.Round(c.Vrk_fune / 1000, 2).ToString();
                                Righe[i++, j + 1] = formato;

                                // Bar rows are filled only for tipo 5 connectors; other columns in
                                // a table with bars leave those two cells null.
                                if (isBarraLad == 1 && c.tipo == 5)
                                {
                                    Righe[i++, j + 1] = Math.Round(c.barra_incollata_lad, 0).ToString();
                                    // The hole diameter is d plus barra_incollata_diff_d_df,
                                    // followed by beff and heff, e.g. 16, 4, 30 and 40 give
                                    // "20/30/40".
                                    formato = Math.Round(c.d + c.barra_incollata_diff_d_df, 0).ToString() + "/";
                                    formato += Math.Round(c.barra_incollata_beff, 0).ToString() + "/";
                                    formato += Math.Round(c.barra_incollata_heff, 0).ToString();
                                    Righe[i++, j + 1] = formato;

                                }
                            }
                        }
                    }
                }

                // In both layouts i ends at the footnote row's index, so nrows equals that index.
                int nrows = i;

                //print************************************   
                stampa_xml_crea_tabella(ref unione.XmlDoc, ref tabella, nrows, ncoldx, "tabella_connettori_caratteristiche", colsw, align, StampaMode, "dati connettori", "", Righe);
                // As in the other tables, the first grandchild node is merged across ncoldx
                // columns and set to bold.
                nodo = tabella.ChildNodes[0].ChildNodes[0];
                ((XmlElement)nodo).SetAttribute("merge", ncoldx.ToString() + "|1");
                ((XmlElement)nodo).SetAttribute("style", "bold");

            }
            // The table is returned even when no connector was printed.
            return tabella;
        }


    }
}
