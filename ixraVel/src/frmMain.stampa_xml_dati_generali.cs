/*
 * Builds the printable report of a timber-joint check as XML. Each method creates "tabella"
 * elements or text nodes under a parent node, falling back to unione.xStampa when the parent is
 * null. Table methods fill a row-by-column string array and pass it to stampa_xml_crea_tabella.
 * They then set merge, style and align attributes by indexing the resulting rows and cells by
 * position, so those indices must match the rows written into the array. Shared inputs are
 * StampaSetting_Gen.tabella_borders, the Progetto import settings and the static DirImg. Each
 * method appends at the end of its parent, so the report follows the order in which callers invoke
 * them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Net.Sockets;
using System.Management;


using System.IO.Compression;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {

        /// <summary>
        /// Static list of clMateriale, shared by every frmMain instance rather than held per form;
        /// no method here reads or writes it.
        /// </summary>
        public static List<clMateriale> materiali = new List<clMateriale>();



        /// <summary>
        /// Directory holding the local-axes picture for timber members.
        /// stampa_xml_sistema_riferimento_travi combines it with a fixed file name, so it must be
        /// set before that method runs.
        /// </summary>
        public static String DirImg; // per stampa imp sist rif locale aste legno

        /// <summary>
        /// Appends two tables of characteristic values for the distinct timber materials found in
        /// List_Legni and in the legno of each beam in ListTravi. When both LC and FC are positive
        /// it also appends a third table of strengths divided by FC. Every table is appended to
        /// XParent and also returned in the list. The list is empty when XParent is null or no
        /// material is found. When btesto is true, an introductory paragraph comes before the first
        /// table.
        /// </summary>
        private List<XmlNode> stampa_xml_tabella_materiali_legno(
            List<clMaterialeLegno> List_Legni, List<clTrave> ListTravi,
        ref XmlNode XParent, bool btesto, Int32 LC, double FC)
        {
            XmlNode Xnode_nuovo;
            XmlNode Xnode_tabella;

            String txt;
            int i, d;

            int nr_righe = 7;
            int nc = 0;

            String B = StampaSetting_Gen.tabella_borders;

            List<XmlNode> ListXNodes;
            ListXNodes = new List<XmlNode>();

            // Nothing is written when there is no parent: the document is reached through
            // XParent.OwnerDocument.
            if (XParent == null) return ListXNodes;

            XmlDocument XmlDoc = XParent.OwnerDocument;

            List<clMaterialeLegno> List_Mat = new List<clMaterialeLegno>();

            // Pipe-delimited record of classes already taken, shared by both loops so a class seen
            // among the materials is not added again from the beams. For example, after C24 and
            // GL24h it holds "|C24||GL24h|", and the delimiters stop "C24" from matching inside a
            // longer name.
            String viste = "";
            if (List_Legni != null)
            {
                foreach (clMaterialeLegno p in List_Legni)
                {
                    if (p == null) continue;
                    // Materials of class "utente" (any letter case) are never deduplicated,
                    // because two user materials can share the class yet differ in values. Every
                    // other class appears once, in first-seen order. For example, C24, utente,
                    // C24, utente gives C24, utente, utente.
                    if (p.classe.ToLower() == "utente")
                    {
                        List_Mat.Add(p);
                    }
                    else
                        if (!viste.Contains("|" + p.classe + "|"))
                    {
                        List_Mat.Add(p);
                        // The class is recorded only after the material is taken, so the first
                        // material of each class wins.
                        viste = viste + "|" + p.classe + "|";
                    }
                }
            }

            // Beam materials are merged into the same list after the loose materials, so their row
            // numbers continue from them.
            if (ListTravi != null)
            {
                foreach (clTrave p in ListTravi)
                {
                    if (p == null) continue;
                    // A beam with no timber assigned adds nothing and does not stop the loop.
                    if (p.legno == null) continue;
                    if (p.legno.classe.ToLower() == "utente")
                    {
                        List_Mat.Add(p.legno);
                    }
                    else
                        if (!viste.Contains("|" + p.legno.classe + "|"))
                    {
                        List_Mat.Add(p.legno);
                        viste = viste + "|" + p.legno.classe + "|";
                    }
                }
            }

            if (List_Mat == null) return ListXNodes;
            // With no materials, neither the introductory paragraph nor any table is produced.
            if (List_Mat.Count == 0) return ListXNodes;

            if (btesto)
            {
                txt = "Si riportano di seguite i valori caratteristici dei materiali legno utilizzati.\n";
                stampa_xml_addText(txt, ref (XParent), "", "p", 0, "", "", "");
            }

            //nuova tabella ---------------------------------------------
            Xnode_tabella = XParent.OwnerDocument.CreateElement("tabella");
            // The table element is attached before being filled, so it sits after the optional
            // paragraph in XParent.
            XParent.AppendChild(Xnode_tabella);
            ((XmlElement)Xnode_tabella).SetAttribute("align", "l");
            ((XmlElement)Xnode_tabella).SetAttribute("border", B);

            // Thirteen columns: row number, class, description, family, two densities and seven
            // strengths.
            nc = 13;
            {
            // n is declared inside this block but is reused to size the second and third tables.
            int n = List_Mat.Count;
            // One title row, two header rows (names, then units), then one row per material. For
            // example, 4 materials give 7 rows.
            nr_righe = 3 + n;

            String Widths;
            Widths = "25|50|80|60";

            // The first four columns have their own widths and the other nine get 35 each, giving
            // 13 widths for 13 columns.
            for (i = 0; i < nc - 4; i++) Widths += "|35"; // c_larghezza

            // Cells that are never assigned, such as row 0 beyond column 0, stay null in the array
            // handed to stampa_xml_crea_tabella.
            String[,] MyTable = new String[nr_righe, nc];
            MyTable[0, 0] = "Tabella caratteristiche materiali legno 1/2";

            // riga intestazione 1
            int riga = 1;
            int colonna = 0;
            MyTable[riga, colonna++] = "mat.";
            MyTable[riga, colonna++] = "classe";
            MyTable[riga, colonna++] = "descr.";
            MyTable[riga, colonna++] = "famiglia";
            MyTable[riga, colonna++] = "rom";
            MyTable[riga, colonna++] = "rok";
            MyTable[riga, colonna++] = "fmk";
            MyTable[riga, colonna++] = "ft0k";
            MyTable[riga, colonna++] = "ft90k";
            MyTable[riga, colonna++] = "fc0k";
            MyTable[riga, colonna++] = "fc90k";
            MyTable[riga, colonna++] = "fvk";
            MyTable[riga, colonna++] = "frk";
            //riga intestazione 2
            riga++;
            colonna = 0;
            MyTable[riga, colonna++] = "num";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "";
            // Units appear only on the first column of each group: column 4 for the two densities
            // and column 6 for the seven strengths. The merge attributes set below extend these
            // cells.
            MyTable[riga, colonna++] = "[kg/m3]";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "[N/mm2]";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "";

            int pos_mat = 0;
            // Rows start at index 3, just after the two header rows, and pos_mat numbers materials
            // from 1 in list order.
            foreach (clMaterialeLegno m in List_Mat)
            {
                colonna = 0;
                riga++;
                pos_mat++;

                MyTable[riga, colonna++] = pos_mat.ToString();
                txt = m.classe;
                if (m.classe == "utente") txt = m.nome;
                // The class is always printed. The description column is filled only for materials
                // whose class is exactly "utente" (case-sensitive here) and is empty otherwise.
                MyTable[riga, colonna++] = m.classe;
                txt = "";
                if (m.classe == "utente") txt = m.descrizione;

                MyTable[riga, colonna++] = txt;
                MyTable[riga, colonna++] = m.famiglia;
                // Densities are rounded to whole units and strengths to one decimal before
                // ToString, which uses the current culture's decimal separator. For example, fmk
                // 24 prints "24" and 13.46 prints "13.5".
                MyTable[riga, colonna++] = Math.Round(m.rom, 0).ToString();
                MyTable[riga, colonna++] = Math.Round(m.rok, 0).ToString();

                MyTable[riga, colonna++] = Math.Round(m.fmk, 1).ToString();
                //----
                MyTable[riga, colonna++] = Math.Round(m.ft0k, 1).ToString();
                MyTable[riga, colonna++] = Math.Round(m.ft90k, 1).ToString();
                MyTable[riga, colonna++] = Math.Round(m.fc0k, 1).ToString();
                MyTable[riga, colonna++] = Math.Round(m.fc90k, 1).ToString();
                MyTable[riga, colonna++] = Math.Round(m.fvk, 1).ToString();
                MyTable[riga, colonna++] = Math.Round(m.frk, 1).ToString();

            }

            // The string array and the widths are handed to stampa_xml_crea_tabella. The code
            // after it then reaches rows as child nodes of Xnode_tabella and cells as child nodes
            // of each row.
            stampa_xml_crea_tabella(ref XmlDoc, ref Xnode_tabella, nr_righe, nc,
                "tabella_materiale_legno_1",
                 Widths, "c",
                 B,
                 "caratteristiche materiale legno 1/2", "",
                  MyTable);


            // mergio prima riga
            Xnode_nuovo = Xnode_tabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)Xnode_nuovo).SetAttribute("merge", nc.ToString() + "|1");
            ((XmlElement)Xnode_nuovo).SetAttribute("style", "bold");

            // Row 2, cell 6 is the "[N/mm2]" unit cell above the strength columns; it receives
            // merge "100|1".
            Xnode_nuovo = Xnode_tabella.ChildNodes[2].ChildNodes[6];
            ((XmlElement)Xnode_nuovo).SetAttribute("merge", "100|1");

            // Row 2, cell 4 is the "[kg/m3]" cell, which sits over the two density columns rom and
            // rok and receives merge "2|1".
            Xnode_nuovo = Xnode_tabella.ChildNodes[2].ChildNodes[4];
            ((XmlElement)Xnode_nuovo).SetAttribute("merge", "2|1");

            // Centers the class column in every row except the title row, which is the table's
            // first child.
            foreach (XmlNode xn in Xnode_tabella.SelectNodes("tr"))
            {
                if (xn == Xnode_tabella.FirstChild) continue;
                ((XmlElement)xn.ChildNodes[1]).SetAttribute("align", "c");
            }



            // The first table is added to the result only after all its attributes are set.
            ListXNodes.Add(Xnode_tabella);

            //nuova tabella ---------------------------------------------
            Xnode_tabella = XParent.OwnerDocument.CreateElement("tabella");
            XParent.AppendChild(Xnode_tabella);
            ((XmlElement)Xnode_tabella).SetAttribute("align", "l");
            ((XmlElement)Xnode_tabella).SetAttribute("border", B);

            // The second table has eleven columns: number, class, description and eight elastic or
            // shear moduli. It keeps the same row count of 3 + n.
            nc = 11;
            nr_righe = 3 + n;

            // The widths list starts with three fixed widths and then adds 40 for each of nc - 2
            // further columns.
            Widths = "25|50|80";

            for (i = 0; i < nc - 2; i++) Widths += "|40"; // c_larghezza

            MyTable = new String[nr_righe, nc];
            MyTable[0, 0] = "Tabella caratteristiche materiali legno 2/2";

            // riga intestazione 1
            riga = 1;
            colonna = 0;
            MyTable[riga, colonna++] = "mat.";
            MyTable[riga, colonna++] = "classe";
            MyTable[riga, colonna++] = "descr.";
            // E0,05 and E0m are printed with no decimals; the other six moduli are printed with
            // one decimal.
            MyTable[riga, colonna++] = "E0,05";
            MyTable[riga, colonna++] = "E0m";
            MyTable[riga, colonna++] = "E90,05";
            MyTable[riga, colonna++] = "E90m";
            MyTable[riga, colonna++] = "G05";
            MyTable[riga, colonna++] = "Gm";
            MyTable[riga, colonna++] = "Gr05";
            MyTable[riga, colonna++] = "Grm";
            //riga intestazione 2
            riga++;
            colonna = 0;
            MyTable[riga, colonna++] = "num";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "[N/mm2]";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "";
            MyTable[riga, colonna++] = "";

            pos_mat = 0;
            foreach (clMaterialeLegno m in List_Mat)
            {
                colonna = 0;
                riga++;
                pos_mat++;

                MyTable[riga, colonna++] = pos_mat.ToString();
                txt = m.classe;
                if (m.classe == "utente") txt = m.nome;
                MyTable[riga, colonna++] = m.classe;
                txt = "";
                if (m.classe == "utente") txt = m.descrizione;

                MyTable[riga, colonna++] = txt;
                // The per-material rows repeat the numbering and class/description logic of the
                // first table, so row k refers to the same material in both tables.
                MyTable[riga, colonna++] = Math.Round(m.E005, 0).ToString();
                MyTable[riga, colonna++] = Math.Round(m.E0m, 0).ToString();
                MyTable[riga, colonna++] = Math.Round(m.E9005, 1).ToString();
                MyTable[riga, colonna++] = Math.Round(m.E90m, 1).ToString();
                MyTable[riga, colonna++] = Math.Round(m.G05, 1).ToString();
                MyTable[riga, colonna++] = Math.Round(m.Gm, 1).ToString();
                MyTable[riga, colonna++] = Math.Round(m.Gr05, 1).ToString();
                MyTable[riga, colonna++] = Math.Round(m.Grm, 1).ToString();

            }

            stampa_xml_crea_tabella(ref XmlDoc, ref Xnode_tabella, nr_righe, nc,
                "tabella_materiale_legno_2",
                 Widths, "c",
                 B,
                 "caratteristiche materiale legno 2/2", "",
                  MyTable);


            // mergio prima riga
            Xnode_nuovo = Xnode_tabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)Xnode_nuovo).SetAttribute("merge", nc.ToString() + "|1");
            ((XmlElement)Xnode_nuovo).SetAttribute("style", "bold");

            // In this table the single unit label sits at column 3 and carries merge "100|1"
            // across the modulus columns.
            Xnode_nuovo = Xnode_tabella.ChildNodes[2].ChildNodes[3];
            ((XmlElement)Xnode_nuovo).SetAttribute("merge", "100|1");


            foreach (XmlNode xn in Xnode_tabella.SelectNodes("tr"))
            {
                if (xn == Xnode_tabella.FirstChild) continue;
                ((XmlElement)xn.ChildNodes[1]).SetAttribute("align", "c");
            }

            ListXNodes.Add(Xnode_tabella);

            // The reduced table is added only for an existing-structure check, meaning both LC and
            // FC are positive. A zero FC never reaches the divisions below. Both operands of the
            // non-short-circuit & are evaluated.
            if (LC > 0 & FC > 0)
            {
                txt = "Si riportano di seguite i valori di resistenza ridotti (materiali esistenti) adottati nel calcolo.\n";
                stampa_xml_addText(txt, ref (XParent), "", "p", 0, "", "", "");

                //nuova tabella ---------------------------------------------
                Xnode_tabella = XParent.OwnerDocument.CreateElement("tabella");
                XParent.AppendChild(Xnode_tabella);
                ((XmlElement)Xnode_tabella).SetAttribute("align", "l");
                ((XmlElement)Xnode_tabella).SetAttribute("border", B);

                nc = 13;
                nr_righe = 3 + n;

                Widths = "25|50|80|60";

                for (i = 0; i < nc - 4; i++) Widths += "|35"; // c_larghezza

                MyTable = new String[nr_righe, nc];
                // The title states the rule and its inputs. FC is written with two decimals, so LC
                // 2 and FC 1.2 give "LC = 2 e FC = 1.20".
                MyTable[0, 0] = "Tabella caratteristiche materiali legno esistente : fk,rid = fk/FC ; LC = "+LC.ToString()+" e FC = "+FC.ToString("0.00");

                // riga intestazione 1
                riga = 1;
                colonna = 0;
                MyTable[riga, colonna++] = "mat.";
                MyTable[riga, colonna++] = "classe";
                MyTable[riga, colonna++] = "descr.";
                MyTable[riga, colonna++] = "famiglia";
                MyTable[riga, colonna++] = "rom";
                MyTable[riga, colonna++] = "rok";
                MyTable[riga, colonna++] = "fmk";
                MyTable[riga, colonna++] = "ft0k";
                MyTable[riga, colonna++] = "ft90k";
                MyTable[riga, colonna++] = "fc0k";
                MyTable[riga, colonna++] = "fc90k";
                MyTable[riga, colonna++] = "fvk";
                MyTable[riga, colonna++] = "frk";
                //riga intestazione 2
                riga++;
                colonna = 0;
                MyTable[riga, colonna++] = "num";
                MyTable[riga, colonna++] = "";
                MyTable[riga, colonna++] = "";
                MyTable[riga, colonna++] = "";
                MyTable[riga, colonna++] = "[kg/m3]";
                MyTable[riga, colonna++] = "";
                MyTable[riga, colonna++] = "[N/mm2]";
                MyTable[riga, colonna++] = "";
                MyTable[riga, colonna++] = "";
                MyTable[riga, colonna++] = "";
                MyTable[riga, colonna++] = "";
                MyTable[riga, colonna++] = "";
                MyTable[riga, colonna++] = "";

                pos_mat = 0;
                foreach (clMaterialeLegno m in List_Mat)
                {
                    colonna = 0;
                    riga++;
                    pos_mat++;

                    MyTable[riga, colonna++] = pos_mat.ToString();
                    txt = m.classe;
                    if (m.classe == "utente") txt = m.nome;
                    MyTable[riga, colonna++] = m.classe;
                    txt = "";
                    if (m.classe == "utente") txt = m.descrizione;

                    MyTable[riga, colonna++] = txt;
                    MyTable[riga, colonna++] = m.famiglia;
                    MyTable[riga, colonna++] = Math.Round(m.rom, 0).ToString();
                    MyTable[riga, colonna++] = Math.Round(m.rok, 0).ToString();

                    // Only the strengths are divided by FC; the densities above are printed
                    // unchanged. For example, fmk 24 with FC 1.35 gives 17.78, printed as "17.8".
                    MyTable[riga, colonna++] = Math.Round(m.fmk/FC, 1).ToString();
                    //----
                    MyTable[riga, colonna++] = Math.Round(m.ft0k/FC, 1).ToString();
                    MyTable[riga, colonna++] = Math.Round(m.ft90k/FC, 1).ToString();
                    MyTable[riga, colonna++] = Math.Round(m.fc0k/FC, 1).ToString();
                    MyTable[riga, colonna++] = Math.Round(m.fc90k/FC, 1).ToString();
                    MyTable[riga, colonna++] = Math.Round(m.fvk/FC, 1).ToString();
                    MyTable[riga, colonna++] = Math.Round(m.frk/FC, 1).ToString();

                }

                // This table is built with the same layout as the first one, so the same unit-cell
                // indices 6 and 4 are valid for it.
                stampa_xml_crea_tabella(ref XmlDoc, ref Xnode_tabella, nr_righe, nc,
                    "tabella_materiale_legno_3",
                     Widths, "c",
                     B,
                     "caratteristiche materiale legno 1/2", "",
                      MyTable);


                // mergio prima riga
                Xnode_nuovo = Xnode_tabella.ChildNodes[0].ChildNodes[0];
                ((XmlElement)Xnode_nuovo).SetAttribute("merge", nc.ToString() + "|1");
                ((XmlElement)Xnode_nuovo).SetAttribute("style", "bold");

                Xnode_nuovo = Xnode_tabella.ChildNodes[2].ChildNodes[6];
                ((XmlElement)Xnode_nuovo).SetAttribute("merge", "100|1");

                Xnode_nuovo = Xnode_tabella.ChildNodes[2].ChildNodes[4];
                ((XmlElement)Xnode_nuovo).SetAttribute("merge", "2|1");

                foreach (XmlNode xn in Xnode_tabella.SelectNodes("tr"))
                {
                    if (xn == Xnode_tabella.FirstChild) continue;
                    ((XmlElement)xn.ChildNodes[1]).SetAttribute("align", "c");
                }

                ListXNodes.Add(Xnode_tabella);
            }

            // Returns two tables normally, or three when the reduced table was added.
            return ListXNodes;
            }

        }

        /// <summary>
        /// Appends one transposed table for timber beams. Column 0 holds labels, column 1 holds
        /// symbols, and each printed beam gets its own column from index 2 on. When import data is
        /// present and an import type is set, rows with the imported member data are added. The
        /// table is returned after it is also appended to XParent, or to unione.xStampa when
        /// XParent is null.
        /// </summary>
        private XmlNode stampa_xml_dati_travi(ref clUnione unione, List<clTrave> traviO, ref XmlNode XParent)
        {
            XmlNode Xnode_nuovo;
            XmlNode Xnode_tabella;

            String txt;
            int i, d;

            int nr_righe = 7;
            int nc = 0;

            String B = StampaSetting_Gen.tabella_borders;
            String Allign = "l";

            // The fallback is written back through ref, so the caller's variable also points at
            // unione.xStampa afterwards.
            if (XParent == null) XParent = unione.xStampa;

             //nuova tabella ---------------------------------------------
            Xnode_tabella = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(Xnode_tabella);
            ((XmlElement)Xnode_tabella).SetAttribute("align", "l");
            ((XmlElement)Xnode_tabella).SetAttribute("border", B);

            List<clTrave> traviList = new List<clTrave>();
            bool breadCds = false;
            // A beam is printed only when esiste is not 0 and stampa is 1. Only those printed
            // beams can turn on the import rows.
            foreach (clTrave t in traviO)
            {
                if (t.esiste == 0) continue;
                if (t.stampa == 1) traviList.Add(t);
                if (t.stampa != 1) continue;
                // The import rows are shown if any printed beam has a 2D or a 3D member number.
                // Both comparisons are evaluated because | does not short-circuit.
                if (t.CDS_asta2D_num != "" |
                    t.CDS_asta3D_num != "") breadCds = true;
            }
            // A negative import type turns the import rows off, and this also guarantees a valid
            // non-negative index into stampe_import_tipi below.
            if (Progetto.stampe_import_tipo < 0)
                breadCds = false;

            // One label column, one symbol column, and one column per printed beam; with no beams
            // the table has only 2 columns.
            nc = traviList.Count + 2;

            // Seven base rows (title, number, description, b, h, L, class). Import data adds a
            // section header plus number, segment and end (4 rows). Type 8 adds element type and
            // floor, and type 11 uses five data rows; both give 13 rows in all.
            if (breadCds) nr_righe = nr_righe + 4;

            if (breadCds && Progetto.stampe_import_tipo == 8)
                nr_righe = nr_righe + 2;

            if (breadCds && Progetto.stampe_import_tipo == 11)
                nr_righe = nr_righe + 2;

            String Widths;
            // Beam columns get narrower as their count grows: up to 3 beams use 100, 4 use 90, 5
            // use 85, 6 use 80, and 7 or more use 70. For example, 5 beams give
            // "100|20|85|85|85|85|85".
            Widths = "100|20";
            txt = "|100";
            if (traviList.Count > 3) txt = "|90";
            if (traviList.Count > 4) txt = "|85";
            if (traviList.Count > 5) txt = "|80";
            if (traviList.Count > 6) txt = "|70";

            for (i = 0; i < traviList.Count; i++) Widths += txt; // c_larghezza

            String[,] MyTable = new String[nr_righe, nc];
            int j = 0;
            int k = 0;
            // j walks down column 0, so the order of these assignments fixes the row order that
            // the beam loop must follow.
            MyTable[j++, k] = "dati travi in legno";
            MyTable[j++, k] = "numero id.";
            MyTable[j++, k] = "descrizione";
            MyTable[j++, k] = "base sezione [mm]";
            MyTable[j++, k] = "altezza sezione [mm]";
            MyTable[j++, k] = "lunghezza [mm]";

            MyTable[j++, k] = "classe legno";

            if (breadCds)
            {
                // Row 7 is the import section header, named after the selected import type; it is
                // bolded and merged after the table is built.
                MyTable[j++, k] = "dati asta progetto " + Progetto.stampe_import_tipi[Progetto.stampe_import_tipo];

                if (Progetto.stampe_import_tipo == 11)
                {
                    MyTable[j++, k] = "tipo elem.";
                    MyTable[j++, k] = "numero";
                    MyTable[j++, k] = "piano";
                    MyTable[j++, k] = "travata";
                    MyTable[j++, k] = "estremo";
                }
                else
                {
                    MyTable[j++, k] = "numero";
                    if (Progetto.stampe_import_tipo == 8)
                    {
                        MyTable[j++, k] = "tipo elem.";
                        MyTable[j++, k] = "piano";
                    }
                    MyTable[j++, k] = "tratto";
                    MyTable[j++, k] = "estremo";
                }
            }

            // Symbols go in column 1 beside the section and length rows (rows 3 to 5).
            j = 3;
            k = 1;
            MyTable[j++, k] = "b";
            MyTable[j++, k] = "h";
            MyTable[j++, k] = "L";

            // Each beam fills its own column from row 1, in the same order as the labels.
            for (d = 0; d < traviList.Count; d++)
            {
                j = 1;
                MyTable[j++, d + 2] = traviList[d].numero.ToString();
                MyTable[j++, d + 2] = traviList[d].descrizione;
                MyTable[j++, d + 2] = traviList[d].b.ToString();
                MyTable[j++, d + 2] = traviList[d].h.ToString();
                MyTable[j++, d + 2] = Math.Round(traviList[d].L, 0).ToString();

                // legno must not be null for a printed beam, because its class is read directly.
                MyTable[j++, d + 2] = traviList[d].legno.classe;
                if (breadCds)
                {
                    // Skips row 7, the import section header, which has no per-beam value.
                    j++;

                    if (Progetto.stampe_import_tipo == 11)
                    {
                        // For type 11 the values are written in the order 3D type, 3D segment, 3D
                        // floor, 2D number, then end.
                        MyTable[j++, d + 2] = traviList[d].CDS_asta3D_tipo;
                        MyTable[j++, d + 2] = traviList[d].CDS_asta3D_tratto;
                        MyTable[j++, d + 2] = traviList[d].CDS_asta3D_piano;

                        MyTable[j++, d + 2] = traviList[d].CDS_asta2D_num;

                        txt = "in";
                        // The end is "in" unless CDS_nodoIn is 0, in which case it is "fin".
                        if (traviList[d].CDS_nodoIn == 0) txt = "fin";
                        MyTable[j++, d + 2] = txt;
                    }
                    else
                    {

                        // The 3D member number is preferred; the 2D number is used when the 3D one
                        // is empty.
                        txt = traviList[d].CDS_asta3D_num;
                        if (traviList[d].CDS_asta3D_num == "")
                            txt = traviList[d].CDS_asta2D_num;
                        MyTable[j++, d + 2] = txt;

                        if (Progetto.stampe_import_tipo == 8)
                        {
                            MyTable[j++, d + 2] = traviList[d].CDS_asta3D_tipo;
                            MyTable[j++, d + 2] = traviList[d].CDS_asta3D_piano;
                        }

                        MyTable[j++, d + 2] = traviList[d].CDS_asta3D_tratto;

                        txt = "in";
                        if (traviList[d].CDS_nodoIn == 0) txt = "fin";
                        MyTable[j++, d + 2] = txt;
                    }
                }

            }

            // With at least one beam, j ends at the allocated row count (7, 11 or 13). With no
            // beams, j keeps the value 6 left by the symbol rows.
            nr_righe = j;

            stampa_xml_crea_tabella(ref unione.XmlDoc, ref Xnode_tabella, nr_righe, nc,
                "tabella_dati_travi_legno",
                 Widths, Allign,
                 B,
                 "dati travi in legno", "",
                  MyTable);


            // mergio prima riga
            Xnode_nuovo = Xnode_tabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)Xnode_nuovo).SetAttribute("merge", nc.ToString() + "|1");
            ((XmlElement)Xnode_nuovo).SetAttribute("style", "bold");

            // Index 7 is valid here because the import rows exist only when breadCds is true.
            if (breadCds)
            {
                // mergio riga 7
                Xnode_nuovo = Xnode_tabella.ChildNodes[7].ChildNodes[0];
                ((XmlElement)Xnode_nuovo).SetAttribute("merge", nc.ToString() + "|1");
                ((XmlElement)Xnode_nuovo).SetAttribute("style", "bold");
            }

            foreach (XmlNode xn in Xnode_tabella.SelectNodes("tr"))
            {
                if (xn == Xnode_tabella.FirstChild) continue;
                ((XmlElement)xn.ChildNodes[1]).SetAttribute("align", "c");
            }

            return Xnode_tabella;


        }

        /// <summary>
        /// Builds the same kind of transposed table for steel members that have stampa equal to 1,
        /// with one column per member for number, description, section name, length and steel
        /// class. It appends the table to XParent, or to unione.xStampa when XParent is null, and
        /// returns it.
        /// </summary>
        private XmlNode stampa_xml_dati_aste_acciaio(ref clUnione unione, List<clAstaAcciaio> traviO, ref XmlNode XParent)
        {
            XmlNode Xnode_nuovo;
            XmlNode Xnode_tabella;

            String txt;
            int i, d;

            int nr_righe = 7;
            int nc = 0;

            String B = StampaSetting_Gen.tabella_borders;
            String Allign = "l";

            if (XParent == null) XParent = unione.xStampa;

             //nuova tabella ---------------------------------------------
            Xnode_tabella = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(Xnode_tabella);
            ((XmlElement)Xnode_tabella).SetAttribute("align", "l");
            ((XmlElement)Xnode_tabella).SetAttribute("border", B);

            List<clAstaAcciaio> traviList = new List<clAstaAcciaio>();
            // Unlike the timber table, there is no esiste filter here; only stampa decides.
            foreach (clAstaAcciaio t in traviO)
            {
                if (t.stampa == 1) traviList.Add(t);
            }


            // With no printed members the table has only the label and symbol columns.
            nc = traviList.Count + 2;

            String Widths;
            // Each member column gets 100 after the 200 and 50 label and symbol widths.
            Widths = "200|50";
            for (i = 0; i < traviList.Count; i++) Widths += "|100"; // c_larghezza

            String[,] MyTable = new String[nr_righe, nc];
            int j = 0;
            int k = 0;
            MyTable[j++, k] = "dati aste in acciaio";
            MyTable[j++, k] = "numero";
            MyTable[j++, k] = "descrizione";
            MyTable[j++, k] = "sezione";

            MyTable[j++, k] = "lunghezza";
            MyTable[j++, k] = "classe acciaio";

            // Column 1 holds an empty symbol for the section row and "L" for the length row.
            j = 3;
            k = 1;

            MyTable[j++, k] = "";
            MyTable[j++, k] = "L";

            for (d = 0; d < traviList.Count; d++)
            {
                j = 1;
                MyTable[j++, d + 2] = traviList[d].numero.ToString();
                MyTable[j++, d + 2] = traviList[d].descrizione;
                MyTable[j++, d + 2] = traviList[d].sezione.nome;
                MyTable[j++, d + 2] = Math.Round(traviList[d].L, 0).ToString();
                // The printed steel class is the entry of acciaio.classi at index acciaio.classe,
                // so that index must be in range.
                MyTable[j++, d + 2] = traviList[d].acciaio.classi[traviList[d].acciaio.classe];
            }

            // With members, j ends at 6, so six of the seven allocated rows are passed on. With
            // none, it stays at 5 from the symbol rows.
            nr_righe = j;

            stampa_xml_crea_tabella(ref unione.XmlDoc, ref Xnode_tabella, nr_righe, nc,
                "tabella_dati_aste_acciaio",
                 Widths, Allign,
                 B,
                 "dati travi in legno", "",
                  MyTable);


            // mergio prima riga
            Xnode_nuovo = Xnode_tabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)Xnode_nuovo).SetAttribute("merge", nc.ToString() + "|1");
            ((XmlElement)Xnode_nuovo).SetAttribute("style", "bold");


            foreach (XmlNode xn in Xnode_tabella.SelectNodes("tr"))
            {
                if (xn == Xnode_tabella.FirstChild) continue;
                ((XmlElement)xn.ChildNodes[1]).SetAttribute("align", "c");
            }

            return Xnode_tabella;


        }


        /// <summary>
        /// Always appends to unione.xStampa a borderless 2 by 2 table tagged sez "sist_rif_aste".
        /// Its merged bold title is on the first row; the second row has the explanatory text on
        /// the right and the local-axes image on the left.
        /// </summary>
        private XmlNode stampa_xml_sistema_riferimento_travi(ref clUnione unione)
        {
            XmlNode Xnode_nuovo;
            XmlNode Xnode_tabella;

            String txt;

            int nr_righe = 2;
            int nc = 2;

            // "0|0" is used here instead of the shared border setting.
            String B = "0|0";
            String Allign = "l";

            XmlNode XParent = unione.xStampa;

            //nuova tabella ---------------------------------------------
            Xnode_tabella = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(Xnode_tabella);
            ((XmlElement)Xnode_tabella).SetAttribute("align", "l");
            ((XmlElement)Xnode_tabella).SetAttribute("border", B);
            ((XmlElement)Xnode_tabella).SetAttribute("sez", "sist_rif_aste");

            // Only cells [0,0] and [1,1] get text; cell [1,0] stays empty and receives the image
            // path instead.
            String[,] MyTable = new String[nr_righe, nc];
            txt = "Si riporta a lato il sist. riferimento locale adottato per le aste in legno";

            MyTable[0, 0] = "SISTEMA DI RIFERIMENTO LOCALE DELLE ASTE";
            MyTable[1, 1] = txt;

            txt = "250|200";

            stampa_xml_crea_tabella(ref unione.XmlDoc, ref Xnode_tabella, nr_righe, nc,
                "tabella_sistema_riferimento_travi_legno",
                 txt, Allign,
                 B,
                 "sistema di riferimento locale aste", "",
                  MyTable);

            // DirImg must be set, because Path.Combine throws on a null argument. The path goes on
            // the left cell of row 1 as its img attribute.
            String f = Path.Combine(DirImg, "Sistema_Riferimento_Locale_aste.png");
            ((XmlElement)Xnode_tabella.ChildNodes[1].ChildNodes[0]).SetAttribute("img", f);

            // mergio prima riga
            Xnode_nuovo = Xnode_tabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)Xnode_nuovo).SetAttribute("merge", nc.ToString() + "|1");
            ((XmlElement)Xnode_nuovo).SetAttribute("style", "bold");

            return Xnode_tabella;

        }


        /// <summary>
        /// Appends and returns a two-column table of general connection data: description, code in
        /// use, service class, and project type. It uses XParent, or unione.xStampa when XParent is
        /// null.
        /// </summary>
        private XmlNode stampa_xml_dati_generali(ref clUnione unione, ref XmlNode XParent)
        {
            XmlNode Xnode_nuovo;
            XmlNode Xnode_tabella;

            String txt;
            int i;

            int nr_righe = 5;
            int nc = 0;

            String B = StampaSetting_Gen.tabella_borders;
            String Allign = "l";

            if (XParent == null) XParent = unione.xStampa;

            //nuova tabella ---------------------------------------------
            Xnode_tabella = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(Xnode_tabella);
            ((XmlElement)Xnode_tabella).SetAttribute("align", "l");
            ((XmlElement)Xnode_tabella).SetAttribute("border", B);

            nc = 2;

            txt = "200|200";

            String[,] MyTable = new String[nr_righe, nc];
            int j = 0;

            MyTable[j++, 0] = "dati generali unione";
            MyTable[j++, 0] = "descrizione";
            MyTable[j++, 0] = "Norma di riferimento";
            MyTable[j++, 0] = "classe di servizio";
            MyTable[j++, 0] = "tipo prog.";

            // The loop runs once, filling the single value column at index 1.
            for (i = 0; i < 1; i++)
            {
                j = 1;
                MyTable[j++, i + 1] = unione.descrizione;

                // The code label is NOrme indexed by Norma, so Norma must be a valid index.
                MyTable[j++, i + 1] = unione.NOrme[unione.Norma];

                MyTable[j++, i + 1] = unione.classe_servizio.ToString();
                txt = "nuovo";
                // The project-type cell is written only when LC is positive; otherwise the "nuovo"
                // text is not stored and that cell stays null.
                if (unione.LC>0)
                {
                    // For example, LC 2 and FC 1.2 give "verif. esistente : LC2 (FC=1.2)", with FC
                    // formatted by the current culture.
                    txt = "verif. esistente : LC" + unione.LC.ToString() + " (FC="+unione.FC.ToString()+")";
                                MyTable[j++, i + 1] = txt;

                }
            }

            stampa_xml_crea_tabella(ref unione.XmlDoc, ref  Xnode_tabella, nr_righe, nc,
                "tabella_dati_generali",
                 "200|200", Allign,
                 B,
                 "dati generali unione", "",
                  MyTable);


            // mergio prima riga
            Xnode_nuovo = Xnode_tabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)Xnode_nuovo).SetAttribute("merge", nc.ToString() + "|1");
            ((XmlElement)Xnode_nuovo).SetAttribute("style", "bold");

            // Every row except the title gets merge "0|1" on its last cell.
            foreach (XmlNode xn in Xnode_tabella.SelectNodes("tr"))
            {
                if (xn == Xnode_tabella.FirstChild) continue;
                ((XmlElement)xn.LastChild).SetAttribute("merge", "0|1");
            }

            return Xnode_tabella;


        }


        /// <summary>
        /// Appends and returns a 7 by 4 table of partial safety factors. It has one column for the
        /// fundamental/ULS combination and one for the exceptional/seismic combination. The last
        /// row carries the footnotes, merged across all columns. It uses XParent, or unione.xStampa
        /// when XParent is null.
        /// </summary>
        private XmlNode stampa_xml_dati_generali_Coeff_parziali(ref clUnione unione, ref XmlNode XParent)
        {
            XmlNode Xnode_nuovo;
            XmlNode Xnode_tabella;

            String txt;
            int i,j;

            int nr_righe = 7;
            int nc = 0;

            String B = StampaSetting_Gen.tabella_borders;
            String Allign = "l";

            if (XParent == null) XParent = unione.xStampa;

            //nuova tabella ---------------------------------------------
            Xnode_tabella = unione.XmlDoc.CreateElement("tabella");
            XParent.AppendChild(Xnode_tabella);
            ((XmlElement)Xnode_tabella).SetAttribute("align", "l");
            ((XmlElement)Xnode_tabella).SetAttribute("border", B);

            nc = 4;

            txt = "200|50|100|100";

            String[,] MyTable = new String[nr_righe, nc];
            i = 0;
            j = 0;

            // Column 0 lists the row labels in order. The footnote text in row 6 is merged across
            // the table after it is built.
            MyTable[i++, j] = "coeff. parziali di sicurezza";
            MyTable[i++, j] = "combinazione";
            MyTable[i++, j] = "unioni legno";
            MyTable[i++, j] = "rid. x degr. ciclico(**)";
            MyTable[i++, j] = "acciaio connettori, piastre";
            MyTable[i++, j] = "calcestruzzo";
            txt = "(*) Tab 4.4.III-NTC 2018 \n";
            txt = txt + "(**) fattore di riduzione della resistenza per degrado del materiale dovuto ad azioni cicliche (sisma)";
            MyTable[i++, j] = txt;

            j = 1;
            i = 1;
            MyTable[i++, j] = "";
            MyTable[i++, j] = "gM,l,j";
            MyTable[i++, j] = "beta,cicl";
            MyTable[i++, j] = "gM,s,j";
            MyTable[i++, j] = "gM,c";

            j = 2;
            i = 1;
            MyTable[i++, j] = "fondam./SLU";
            // Which of the two timber-joint factors is shown depends on colonna2018: 1 selects
            // 1.40 (column B), and any other value keeps 1.50 (column A).
            txt = "1.50 (Col. A*)";
            if (unione.colonna2018 == 1) txt = "1.40 (Col. B*)";
            MyTable[i++, j] = txt;
            MyTable[i++, j] = "1.0";
            MyTable[i++, j] = unione.gammaS.ToString();
            MyTable[i++, j] = "1.5";

            j = 3;
            i = 1;
            MyTable[i++, j] = "eccez./sisma";
            
            // The seismic timber factor is printed with two decimals through the shared formatting
            // helper.
            MyTable[i++, j] = unione.gM_sism_2018.ToString(clFunctionsGen.string_format_decimale(2));
            txt = "1.0";
            // The cyclic reduction factor is shown only when a ductility is requested; otherwise
            // it is 1.0.
            if (unione.duttilita_richiesta > 0) txt = unione.beta_cicl_sism.ToString(clFunctionsGen.string_format_decimale(2));
            MyTable[i++, j] = txt;
            MyTable[i++, j] = unione.gammaS.ToString();
            MyTable[i++, j] = "1";

            stampa_xml_crea_tabella(ref unione.XmlDoc, ref  Xnode_tabella, nr_righe, nc,
                "tabella_coeff_parziali",
                 "200|50|100|100", Allign,
                 B,
                 "dati generali unione", "",
                  MyTable);

            // mergio prima riga
            Xnode_nuovo = Xnode_tabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)Xnode_nuovo).SetAttribute("merge", nc.ToString() + "|1");
            ((XmlElement)Xnode_nuovo).SetAttribute("style", "bold");

            // mergio ultima riga
            Xnode_nuovo = Xnode_tabella.ChildNodes[nr_righe-1].ChildNodes[0];
            ((XmlElement)Xnode_nuovo).SetAttribute("merge", nc.ToString() + "|1");

            // This runs after the footnote row was merged, so that row, having a single cell, also
            // gets merge "0|1" on it.
            foreach (XmlNode xn in Xnode_tabella.SelectNodes("tr"))
            {
                if (xn == Xnode_tabella.FirstChild) continue;
                ((XmlElement)xn.LastChild).SetAttribute("merge", "0|1");
            }

            return Xnode_tabella;


        }



        /// <summary>
        /// Appends a centered H1 title and an introductory paragraph to XParent. Both are tagged
        /// sez "intro".
        /// </summary>
        private XmlNode stampa_xml_Intro(ref clUnione unione, ref XmlNode XParent)
        {
            String B = StampaSetting_Gen.tabella_borders;
            String Allign = "l";
            String txt = "";
            String style = "p";
            String Font = "";
            String Dim = "";
            int sizeF = 0;

            txt = "VERIFICA UNIONE IN LEGNO";
            style = "H1";
            Allign = "c";
            // After each call, the tag goes on XParent.LastChild, so the text element must be the
            // node just appended to XParent.
            stampa_xml_addText(txt, ref XParent, Font, style, sizeF, Dim, Allign, null);
            ((XmlElement)XParent.LastChild).SetAttribute("sez", "intro");


            txt = "Si riporta di seguito i risultati della verifica dell'unione in legno.\n\n" ;
            style = "p";
            Allign = "";
            stampa_xml_addText(txt, ref XParent, Font, style, sizeF, Dim, Allign, null);
            ((XmlElement)XParent.LastChild).SetAttribute("sez", "intro");

            // Always returns null; the output exists only as the children added to XParent.
            return null;

        }


        /// <summary>
        /// Appends an H3 heading and a paragraph of code and technical references to XParent, both
        /// tagged sez "riferimenti".
        /// </summary>
        private XmlNode stampa_xml_Riferimenti(ref clUnione unione, ref XmlNode XParent)
        {
            String B = StampaSetting_Gen.tabella_borders;
            String Allign = "l";
            String txt = "";
            String style = "p";
            String Font = "";
            String Dim = "";
            int sizeF = 0;

            txt = "Riferimenti normativi e bibliografici";
            style = "H3";
            Allign = "";
            stampa_xml_addText(txt, ref XParent, Font, style, sizeF, Dim, Allign, null);
            ((XmlElement)XParent.LastChild).SetAttribute("sez", "riferimenti");

            txt = "I calcoli sono condotti nel pieno rispetto della normativa vigente e, in particolare, ";
            txt = txt + "la normativa cui viene fatto riferimento nelle fasi di verifica e  progettazione è costituita";

            // A Norma of 2 selects the 2018 code text; any other value selects the 2008 text.
            if (unione.Norma == 2)
            {
                txt = txt + " dalle Norme Tecniche per le Costruzioni, emanate con il D.M. 17/01/2018 pubblicato nel suppl.";
                txt = txt + " 8 G.U. n.42 del 20/02/2018, nonché la Circolare del Ministero Infrastrutture e Trasporti del 21";
                txt = txt + " gennaio 2019, n. 7 “Istruzioni per l’applicazione delle nuove norme tecniche per le costruzioni”.";
            }else
            {
                txt = txt + " dalle Norme Tecniche per le Costruzioni, emanate con il D.M. 14/01/2008 pubblicato nel suppl.";
                txt = txt + " 30 G.U. 29 del 4/02/2008, nonché la Circolare del Ministero Infrastrutture e Trasporti del 2";
                txt = txt + " Febbraio 2009, n. 617 “Istruzioni per l’applicazione delle nuove norme tecniche per le costruzioni”.";
            }

            // The technical references are appended as tab-indented dash lines in the same
            // paragraph.
            txt = txt + "\n Riferimenti tecnici:\n";
            txt = txt + "-\tUNI EN 1995-1 – Costruzioni in legno\n";
            txt = txt + "-\tIstruzioni CNR-DT 206/2018\n";

            style = "p";
            Allign = "";
            stampa_xml_addText(txt, ref XParent, Font, style, sizeF, Dim, Allign, null);
            ((XmlElement)XParent.LastChild).SetAttribute("sez", "riferimenti");

            // Like the introduction, this returns null; its output exists only in XParent.
            return null;

        }


    }
}
