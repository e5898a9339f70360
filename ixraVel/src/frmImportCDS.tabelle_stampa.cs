using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        #region tabelle di stampa generiche
        /// <summary>A table of a print in text form: header, optional row of units, data rows.</summary>
        private class tabella_stampa
        {
            public List<string> intest;
            public List<string> unita;
            public List<List<string>> righe = new List<List<string>>();
        }

        static readonly string[] unita_note = { "m", "cm", "mm", "kn", "knm", "kn*m", "dan", "danm", "dan*m", "dancm", "t", "tm", "t*m", "n", "nm", "nmm", "n*mm", "kg", "kgm", "kg*m", "mpa", "n/mm2", "kn/m", "rad", "°", "%" };

        /// <summary>
        /// Tables of a print in text form: a header row (first cell not a number, at least three
        /// cells), an optional row of units and the rows that start with a number; a header
        /// repeated on a new page continues the same table.
        /// </summary>
        private static List<tabella_stampa> tabelle_stampa(string filetxt)
        {
            List<tabella_stampa> res = new List<tabella_stampa>();
            tabella_stampa t = null;
            foreach (string riga in File.ReadLines(filetxt))
            {
                List<string> c = campi_riga(riga);
                if (c.Count < 3) continue;
                if (e_numero(c[0])) { if (t != null) t.righe.Add(c); continue; }
                if (t != null && t.righe.Count == 0 && t.unita == null && c.All(s => riga_unita(s))) { t.unita = c; continue; }
                if (t != null && t.intest.SequenceEqual(c)) continue;
                t = new tabella_stampa { intest = c };
                res.Add(t);
            }
            return res.Where(x => x.righe.Count > 0).ToList();
        }

        static bool riga_unita(string s)
        {
            string u = s.Trim('[', ']', '(', ')').ToLower();
            return u == "" || s.StartsWith("[") || s.StartsWith("(") || u.Contains("/") || u.Contains("*") || unita_note.Contains(u);
        }

        static string hnorm(string s)
        {
            return s.ToLower().Replace(".", "").Replace(" ", "").Replace("_", "").Replace("-", "").Replace("°", "").Trim('[', ']', '(', ')');
        }

        /// <summary>Columns whose normalised header is one of the keys.</summary>
        static List<int> hcols(tabella_stampa t, params string[] chiavi)
        {
            List<int> r = new List<int>();
            for (int j = 0; j < t.intest.Count; j++) if (chiavi.Contains(hnorm(t.intest[j]))) r.Add(j);
            return r;
        }

        static int hcol(tabella_stampa t, params string[] chiavi)
        {
            List<int> r = hcols(t, chiavi);
            return r.Count > 0 ? r[0] : -1;
        }

        static string cella(List<string> riga, int j) { return j >= 0 && j < riga.Count ? riga[j] : ""; }

        /// <summary>
        /// Unit of column j from the row of units, without brackets ("" when absent); a shorter
        /// row of units (empty first cells dropped) is aligned to the last columns.
        /// </summary>
        static string unita_col(tabella_stampa t, int j)
        {
            if (t.unita == null || j < 0) return "";
            return cella(t.unita, j - Math.Max(0, t.intest.Count - t.unita.Count)).Trim('[', ']', '(', ')');
        }

        /// <summary>Factor from the length unit u to mm (1 when not given).</summary>
        static double fattore_mm(string u)
        {
            u = u.ToLower();
            if (u == "m") return 1000;
            if (u == "cm") return 10;
            return 1;
        }

        static XmlNode nodo_xml(XmlDocument doc, XmlNode padre, string nome)
        {
            XmlNode n = padre.SelectSingleNode(nome);
            if (n == null) { n = doc.CreateElement(nome); padre.AppendChild(n); }
            return n;
        }

        static readonly string[] k_asta = { "asta", "aste", "elem", "elemento", "trave", "beam" };
        static readonly string[] k_nodo_in = { "ni", "nodoi", "nodoin", "nodoiniz", "nodoiniziale", "nodo1", "ii" };
        static readonly string[] k_nodo_fin = { "nf", "nj", "nodof", "nodoj", "nodofin", "nodofinale", "nodo2", "jj" };
        static readonly string[] k_comb = { "comb", "combinazione", "cmb", "combin" };
        static readonly string[] k_parete = { "parete", "setto", "pannello", "wall" };
        static readonly string[] k_estremo = { "estr", "estremo", "pos", "posizione", "xl", "x/l", "ascissa" };

        /// <summary>Suffix "_in" or "_fin" of an end given as a word, a letter or a position.</summary>
        static string estremo(string v)
        {
            v = v.ToLower().Trim();
            if (v == "i" || v == "a" || v.StartsWith("in") || (e_numero(v) && clFunctionsGen.func_converti_string_to_db(v) == 0)) return "_in";
            return "_fin";
        }

        /// <summary>
        /// The import file's root names the program, as in the other readers, and the import type
        /// is taken from it (a "swid" of an earlier import would win over it).
        /// </summary>
        private static void imposta_sw_root(XmlNode root, string sw)
        {
            ((XmlElement)root).SetAttribute("sw", sw);
            ((XmlElement)root).RemoveAttribute("swid");
            frmMain.Progetto.stampe_import_tipo = clFunctionsGen.stampe_import_tipo_get_id(root);
        }

        /// <summary>
        /// Writes the tables of a print in text form into the data file of the external import
        /// (fileXmlSwGen_temp), in the structures read by the member and X-Lam imports: materials,
        /// sections, 3D nodes, members, combinations, member forces by combination, X-Lam walls
        /// with their forces. Tables are told apart by their header words. modo "sollecitazioni"
        /// keeps the input and replaces the forces, "verifichexlam" replaces only the X-Lam walls,
        /// "save_comb" keeps the combinations, any other value replaces everything. Runs without
        /// the form's controls, so the background import can use it. Returns the rows written.
        /// </summary>
        private int tabelle_stampa_to_xml(string filetxt, string sw, string modo, string fileOrig)
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(fileXmlSwGen_temp)) doc.Load(fileXmlSwGen_temp);
            XmlNode root = doc.SelectSingleNode("ROOT");
            if (root == null)
            {
                if (doc.FirstChild == null) doc.AppendChild(doc.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null));
                root = doc.CreateElement("ROOT");
                doc.AppendChild(root);
            }
            ((XmlElement)root).SetAttribute("fileRTF", fileOrig);
            imposta_sw_root(root, sw);
            bool input = modo != "sollecitazioni" && modo != "verifichexlam";
            bool forze = modo != "verifichexlam";
            bool xlam = modo == "verifichexlam" || input;
            List<string> via = new List<string>();
            if (input) via.AddRange(new string[] { "ARCHIVIO_MATERIALI", "ARCHIVIO_SEZIONI", "NODI3D", "ASTE", xCondizioni_name, "PARETI_XLAM" });
            if (input && modo != "save_comb") via.Add(xCombinazioni_name);
            if (forze) via.Add("CARATTERISTICHE_COMBINATE_ASTE");
            if (modo == "verifichexlam") via.Add("PARETI_XLAM");
            foreach (string n in via) { XmlNode x = root.SelectSingleNode(n); if (x != null) root.RemoveChild(x); }

            int nrighe = 0;
            foreach (tabella_stampa t in tabelle_stampa(filetxt))
            {
                int cAsta = hcol(t, k_asta), cComb = hcol(t, k_comb), cPar = hcol(t, k_parete);
                int cNi = hcol(t, k_nodo_in), cNf = hcol(t, k_nodo_fin), cN = hcol(t, "n", "nx");
                int cSez = hcol(t, "sez", "sezione", "sect"), cMat = hcol(t, "mat", "materiale");
                int cB = hcol(t, "b", "base", "larghezza"), cH = hcol(t, "h", "altezza");
                int cDescr = hcol(t, "descrizione", "descr", "nome", "sigla"), cDurata = hcol(t, "durata", "classedurata");
                if (cPar >= 0 && cComb >= 0 && cN >= 0)
                {
                    if (xlam) nrighe += tabella_forze_pareti(doc, root, t, cPar, cComb, cN);
                }
                else if (cPar >= 0 && cB >= 0 && cH >= 0)
                {
                    if (xlam) nrighe += tabella_pareti(doc, root, t, cPar, cB, cH);
                }
                else if (cAsta >= 0 && cComb >= 0 && cN >= 0)
                {
                    if (forze) nrighe += tabella_forze_aste(doc, root, t, cAsta, cComb);
                }
                else if (!input) continue;
                else if (cAsta >= 0 && cNi >= 0 && cNf >= 0)
                {
                    XmlNode xa = nodo_xml(doc, root, "ASTE");
                    foreach (List<string> r in t.righe)
                    {
                        XmlElement e = doc.CreateElement("asta"); xa.AppendChild(e);
                        e.SetAttribute("numero", cella(r, cAsta));
                        e.SetAttribute("Nodo_in", cella(r, cNi));
                        e.SetAttribute("Nodo_fin", cella(r, cNf));
                        if (cSez >= 0) e.SetAttribute("sezione", cella(r, cSez));
                        if (cMat >= 0) e.SetAttribute("materiale", cella(r, cMat));
                        nrighe++;
                    }
                }
                else if (hcol(t, "nodo", "node", "nodi") >= 0 && hcol(t, "x") >= 0 && hcol(t, "y") >= 0 && hcol(t, "z") >= 0)
                {
                    int cNodo = hcol(t, "nodo", "node", "nodi"), cX = hcol(t, "x"), cY = hcol(t, "y"), cZ = hcol(t, "z");
                    XmlNode xn = nodo_xml(doc, root, "NODI3D");
                    string um = unita_col(t, cX);
                    if (um != "") ((XmlElement)xn).SetAttribute("UM", um);
                    foreach (List<string> r in t.righe)
                    {
                        XmlElement e = doc.CreateElement("nodo"); xn.AppendChild(e);
                        e.SetAttribute("numero", cella(r, cNodo));
                        e.SetAttribute("X", cella(r, cX));
                        e.SetAttribute("Y", cella(r, cY));
                        e.SetAttribute("Z", cella(r, cZ));
                        nrighe++;
                    }
                }
                else if (cSez >= 0 && cB >= 0 && cH >= 0)
                {
                    XmlNode xs = nodo_xml(doc, root, "ARCHIVIO_SEZIONI");
                    double f = fattore_mm(unita_col(t, cB));
                    ((XmlElement)xs).SetAttribute("UM", "mm");
                    foreach (List<string> r in t.righe)
                    {
                        XmlElement e = doc.CreateElement("sezione"); xs.AppendChild(e);
                        double b = f * clFunctionsGen.func_converti_string_to_db(cella(r, cB)), h = f * clFunctionsGen.func_converti_string_to_db(cella(r, cH));
                        e.SetAttribute("numero", cella(r, cSez));
                        e.SetAttribute("tipologia", "rettangolare");
                        e.SetAttribute("b", b.ToString());
                        e.SetAttribute("h", h.ToString());
                        e.SetAttribute("descrizione", cDescr >= 0 ? cella(r, cDescr) : "rett. " + b.ToString() + "x" + h.ToString());
                        if (cMat >= 0) e.SetAttribute("mat_num", cella(r, cMat));
                        nrighe++;
                    }
                }
                else if (cMat >= 0 && hcol(t, "classe", "class", "classeresistenza") >= 0)
                {
                    int cCl = hcol(t, "classe", "class", "classeresistenza");
                    XmlNode xm = nodo_xml(doc, root, "ARCHIVIO_MATERIALI");
                    foreach (List<string> r in t.righe)
                    {
                        XmlElement e = doc.CreateElement("materiale"); xm.AppendChild(e);
                        string cl = cella(r, cCl);
                        e.SetAttribute("numero", cella(r, cMat));
                        e.SetAttribute("classe", cl);
                        e.SetAttribute("descrizione", cDescr >= 0 ? cella(r, cDescr) : cl);
                        if (Regex.IsMatch(cl, @"^(C|D|GL|GT)\d", RegexOptions.IgnoreCase)) e.SetAttribute("tipo", "legno");
                        nrighe++;
                    }
                }
                else if (cComb >= 0 && (cDescr >= 0 || cDurata >= 0) && cAsta < 0)
                {
                    XmlNode xc = nodo_xml(doc, root, xCombinazioni_name);
                    CombinazioniCarichi.Clear();
                    foreach (List<string> r in t.righe)
                    {
                        string d = cella(r, cDescr), dl = d.ToLower();
                        bool sisma = dl.Contains("sism") || dl.Contains("slv") || dl.Contains("sld");
                        clCarico cc = new clCarico();
                        cc.numero = clFunctionsGen.func_converti_string_to_int(cella(r, cComb));
                        cc.descrizione = d != "" ? d : "comb. " + cella(r, cComb);
                        cc.combinazione_tipo = sisma ? 2 : 0;
                        cc.durata = sisma ? 4 : clFunctionsGen.carico_durata_get_from_str(cella(r, cDurata));
                        cc.attiva = 1;
                        CombinazioniCarichi.Add(cc);
                        XmlElement e = doc.CreateElement("combinazione"); xc.AppendChild(e);
                        e.SetAttribute("numero", cella(r, cComb));
                        e.SetAttribute("descrizione", cc.descrizione);
                        e.SetAttribute("sisma", sisma ? "1" : "0");
                        e.SetAttribute("durata", cc.durata.ToString());
                        nrighe++;
                    }
                }
            }
            doc.Save(fileXmlSwGen_temp);
            return nrighe;
        }

        /// <summary>
        /// Member forces: one "asta" (numero, comb, end nodes from ASTE) for each member and
        /// combination, with N, Vx, Vy, Mx, My, T at the start ("_in") and end ("_fin"); the end
        /// is given by an end column, or by the second occurrence of a force column, or the same
        /// values are used at both ends. Units in UM / UMm.
        /// </summary>
        private int tabella_forze_aste(XmlDocument doc, XmlNode root, tabella_stampa t, int cAsta, int cComb)
        {
            XmlNode xc = nodo_xml(doc, nodo_xml(doc, root, "CARATTERISTICHE_COMBINATE_ASTE"), "CARATTERISTICHE_ASTE_COMBINAZIONE");
            var forze = new[] {
                new { nome = "N", col = hcols(t, "n", "nx") }, new { nome = "Vx", col = hcols(t, "vx", "tx", "t2", "v2") },
                new { nome = "Vy", col = hcols(t, "vy", "ty", "t3", "v3") }, new { nome = "Mx", col = hcols(t, "mx", "m2") },
                new { nome = "My", col = hcols(t, "my", "m3") }, new { nome = "T", col = hcols(t, "mt", "t", "mtor") } };
            string um = unita_col(t, forze[0].col[0]);
            if (um != "") ((XmlElement)xc).SetAttribute("UM", um);
            int cm = forze.Skip(3).SelectMany(f => f.col).DefaultIfEmpty(-1).First();
            if (unita_col(t, cm) != "") ((XmlElement)xc).SetAttribute("UMm", unita_col(t, cm));
            int cEstr = hcol(t, k_estremo);
            XmlNode xaste = root.SelectSingleNode("ASTE");
            int n = 0;
            foreach (List<string> r in t.righe)
            {
                string asta = cella(r, cAsta), comb = cella(r, cComb);
                XmlElement e = (XmlElement)xc.SelectSingleNode("asta[@numero='" + asta + "' and @comb='" + comb + "']");
                if (e == null)
                {
                    e = doc.CreateElement("asta"); xc.AppendChild(e);
                    e.SetAttribute("numero", asta);
                    e.SetAttribute("comb", comb);
                    XmlNode xa = xaste == null ? null : xaste.SelectSingleNode("asta[@numero='" + asta + "']");
                    if (xa != null && xa.Attributes.GetNamedItem("Nodo_in") != null && xa.Attributes.GetNamedItem("Nodo_fin") != null)
                    {
                        e.SetAttribute("Nodo_in", xa.Attributes.GetNamedItem("Nodo_in").Value);
                        e.SetAttribute("Nodo_fin", xa.Attributes.GetNamedItem("Nodo_fin").Value);
                    }
                }
                foreach (var f in forze)
                {
                    if (f.col.Count == 0) continue;
                    if (f.col.Count > 1) { e.SetAttribute(f.nome + "_in", cella(r, f.col[0])); e.SetAttribute(f.nome + "_fin", cella(r, f.col[1])); }
                    else if (cEstr >= 0) e.SetAttribute(f.nome + estremo(cella(r, cEstr)), cella(r, f.col[0]));
                    else { e.SetAttribute(f.nome + "_in", cella(r, f.col[0])); e.SetAttribute(f.nome + "_fin", cella(r, f.col[0])); }
                }
                n++;
            }
            return n;
        }

        /// <summary>
        /// X-Lam walls: PARETI_XLAM/parete with numero, b and h in mm, total thickness, number of
        /// layers, timber class and panel description when the table has them.
        /// </summary>
        private int tabella_pareti(XmlDocument doc, XmlNode root, tabella_stampa t, int cPar, int cB, int cH)
        {
            XmlNode xp = nodo_xml(doc, root, "PARETI_XLAM");
            int cS = hcol(t, "s", "sp", "spess", "spessore"), cStr = hcol(t, "strati", "nstrati", "nstr");
            int cCl = hcol(t, "classe", "legno", "classelegno"), cDescr = hcol(t, "descrizione", "descr", "pannello", "tipo");
            double f = fattore_mm(unita_col(t, cB)), fs = fattore_mm(unita_col(t, cS));
            int n = 0;
            foreach (List<string> r in t.righe)
            {
                XmlElement e = (XmlElement)xp.SelectSingleNode("parete[@numero='" + cella(r, cPar) + "']");
                if (e == null) { e = doc.CreateElement("parete"); xp.AppendChild(e); e.SetAttribute("numero", cella(r, cPar)); }
                e.SetAttribute("b", (f * clFunctionsGen.func_converti_string_to_db(cella(r, cB))).ToString());
                e.SetAttribute("h", (f * clFunctionsGen.func_converti_string_to_db(cella(r, cH))).ToString());
                if (cS >= 0) e.SetAttribute("spess_tot", (fs * clFunctionsGen.func_converti_string_to_db(cella(r, cS))).ToString());
                if (cStr >= 0) e.SetAttribute("nstrati", cella(r, cStr));
                if (cCl >= 0) e.SetAttribute("legno_classe", cella(r, cCl));
                if (cDescr >= 0) e.SetAttribute("descrizione_pannello", cella(r, cDescr));
                n++;
            }
            return n;
        }

        /// <summary>
        /// Forces of the X-Lam walls: PARETI_XLAM/parete/sollecitazioni_combinate/sollecitazione
        /// with sez ("0" base, "1" head), numero (combination), N, V and M.
        /// </summary>
        private int tabella_forze_pareti(XmlDocument doc, XmlNode root, tabella_stampa t, int cPar, int cComb, int cN)
        {
            XmlNode xp = nodo_xml(doc, root, "PARETI_XLAM");
            int cSez = hcol(t, "sez", "sezione", "pos", "posizione"), cV = hcol(t, "v", "t", "taglio", "v2", "tx", "ty"), cM = hcol(t, "m", "mom", "my", "m3");
            int n = 0;
            foreach (List<string> r in t.righe)
            {
                string par = cella(r, cPar);
                XmlElement e = (XmlElement)xp.SelectSingleNode("parete[@numero='" + par + "']");
                if (e == null) { e = doc.CreateElement("parete"); xp.AppendChild(e); e.SetAttribute("numero", par); }
                XmlNode xs = nodo_xml(doc, e, "sollecitazioni_combinate");
                if (t.unita != null && unita_col(t, cN) != "") ((XmlElement)xs).SetAttribute("UM", unita_col(t, cN));
                string sez = cella(r, cSez).ToLower();
                if (sez.StartsWith("base") || sez.StartsWith("piede") || sez.StartsWith("inf")) sez = "0";
                if (sez.StartsWith("testa") || sez.StartsWith("sup")) sez = "1";
                if (sez == "") sez = "0";
                XmlElement s = doc.CreateElement("sollecitazione"); xs.AppendChild(s);
                s.SetAttribute("sez", sez);
                s.SetAttribute("numero", cella(r, cComb));
                s.SetAttribute("descrizione", "comb. " + cella(r, cComb));
                s.SetAttribute("N", cella(r, cN));
                s.SetAttribute("V", cella(r, cV));
                s.SetAttribute("M", cella(r, cM));
                n++;
            }
            return n;
        }

        /// <summary>
        /// Front of the readers below: converts the print to text like the other readers, writes
        /// its tables, deletes the text copy and reports when nothing was found.
        /// </summary>
        private int carica_tabelle_stampa(string sw, string modo)
        {
            string fileStampa = (modo == "sollecitazioni" || modo == "verifichexlam") ? fileSwGen_Sollecitazioni : fileSwGen;
            string fileTxt = Path.ChangeExtension(fileDat, null) + "_" + sw + "_" + new Random().Next(0, 100000).ToString() + ".dat";
            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe " + sw + " - " + fileStampa + " in corso....";
            fileRTF = fileStampa;
            if (file_RTF_txt(fileStampa, fileTxt) < 0) return -1;
            int n = 0;
            try
            {
                n = tabelle_stampa_to_xml(fileTxt, sw, modo, fileStampa);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore nella lettura dei dati " + sw + ". \n " + ex.Message);
            }
            try { File.Delete(fileTxt); } catch { }
            if (n == 0)
                MessageBox.Show("Nel file " + fileStampa + " non sono state trovate tabelle di dati riconosciute", "import dati " + sw, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            statuslabel.Text = "lettura dati dalle stampe " + sw + " terminata";
            saved = false;
            return n;
        }
        #endregion

        // Layout inferred from the sibling readers (no MasterSAP print is read elsewhere): tables of the report found by their header words.
        /// <summary>
        /// MasterSAP report: "" or "save_comb" the whole report (fileSwGen), "verifichexlam" the
        /// X-Lam walls and their forces (fileSwGen_Sollecitazioni).
        /// </summary>
        private void file_carica_dati_MasterSAP(string modo)
        {
            carica_tabelle_stampa("MasterSAP", modo);
        }

        // Layout inferred from the sibling readers (no ProgettoArchimede print is read elsewhere): tables of the report found by their header words.
        /// <summary>
        /// ProgettoArchimede report: the whole report (fileSwGen), or with "sollecitazioni" only
        /// the member forces (fileSwGen_Sollecitazioni).
        /// </summary>
        private void file_carica_dati_ProgettoArchimede(string modo)
        {
            carica_tabelle_stampa("ProgettoArchimede", modo);
        }

        // Layout inferred from the sibling readers (no Stru3D file is read elsewhere): tables of the text file found by their header words.
        /// <summary>
        /// Stru3D model file read by the background import (the .kff/.txt itself or its text
        /// copy): its tables go to the data file of the external import.
        /// </summary>
        private void file_carica_dati_Stru3D_file(string nomefile)
        {
            tabelle_stampa_to_xml(nomefile, "Stru3D", "", fileSwGen);
            // the caller set the bar to the line count of the same file
            backgroundWorker1.ReportProgress(File.ReadLines(nomefile).Count());
        }
    }
}
