using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        #region stampe di servizio CDS
        /// <summary>
        /// Service prints (Stampa4.rtf): converted to text like the other CDS prints, then read by
        /// file_carica_dati_CDS_servizio_txt.
        /// </summary>
        private void file_carica_dati_CDS()
        {
            string fileTxt = Path.ChangeExtension(fileDat, null) + "_servizio.dat";
            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe di servizio CDS - " + fileRTFServizio + " in corso....";
            fileRTF = fileRTFServizio;
            if (file_RTF_txt(fileRTFServizio, fileTxt) < 0) return;
            file_carica_dati_CDS_servizio_txt(fileTxt);
            try { File.Delete(fileTxt); } catch { }
        }

        /// <summary>
        /// Service prints as PDF: the tables of member forces are extracted to text with
        /// ExtractTextFromPDF and read by file_carica_dati_CDS_servizio_txt.
        /// </summary>
        private void file_carica_dati_CDS_servizio_PDF()
        {
            if (!File.Exists(filePDFServizio))
            {
                openFileDialog1.Filter = "file stampe PDF(*.pdf)|*.pdf";
                openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Servizio_PDF;
                openFileDialog1.InitialDirectory = DirPrjCDS;
                openFileDialog1.ShowDialog();
                if (!File.Exists(openFileDialog1.FileName)) return;
                filePDFServizio = openFileDialog1.FileName;
                frmMain.Progetto.CDS_Stampe_Servizio_PDF = filePDFServizio;
            }
            string fileTxt = Path.ChangeExtension(fileDat, null) + "_servizio_pdf.txt";
            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe di servizio PDF - " + filePDFServizio + " in corso....";
            fileRTF = filePDFServizio;
            try { File.Delete(fileTxt); } catch { }
            ExtractTextFromPDF(filePDFServizio, fileTxt);
            // the text written is used even when opening it in an editor fails at the end
            if (!File.Exists(fileTxt) || new FileInfo(fileTxt).Length == 0)
            {
                MessageBox.Show("Impossibile leggere le tabelle delle sollecitazioni dal file " + filePDFServizio);
                return;
            }
            file_carica_dati_CDS_servizio_txt(fileTxt);
        }

        /// <summary>Non-empty text that string_is_number accepts (it takes "" as a number).</summary>
        private static bool e_numero(string s)
        {
            return !string.IsNullOrEmpty(s) && clFunctionsGen.string_is_number(s);
        }

        /// <summary>
        /// Cells of a line of a converted print: tab-, ';'- or '|'-separated (blanks otherwise),
        /// trimmed, without the empty cell before the first and after the last.
        /// </summary>
        private static List<string> campi_riga(string riga)
        {
            List<string> c;
            if (riga.Contains('\t')) c = riga.Split('\t').ToList();
            else if (riga.Contains(';')) c = riga.Split(';').ToList();
            else if (riga.Contains('|')) c = riga.Split('|').ToList();
            else c = riga.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            c = c.Select(s => s.Trim()).ToList();
            if (c.Count > 0 && c[0] == "") c.RemoveAt(0);
            while (c.Count > 0 && c[c.Count - 1] == "") c.RemoveAt(c.Count - 1);
            return c;
        }

        // Layout inferred from the sibling readers (CDS output reader, ExtractTextFromPDF): blocks "CARATTERISTICHE ASTE COMBINAZIONE n", header "Tratto ... Mt" and a row of units, 17-column rows.
        /// <summary>
        /// Member forces of the service prints in text form (the RTF converted to text or the PDF
        /// extraction; "" asks for the file). Every block "CARATTERISTICHE ASTE COMBINAZIONE n"
        /// becomes CARICHI/CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE
        /// (combinazione = n, UM = force unit) with one "asta" per row: the columns are named by
        /// the header (Filo/Quota/Nodo and the forces N, Tx, Ty, Mx, My, Mt, first "_in" then
        /// "_fin"), by default Tratto, Filo_in, Alt_in, Filo_fin, Alt_fin and the six forces at
        /// each end.
        /// </summary>
        private void file_carica_dati_CDS_servizio_txt(string filetxt)
        {
            if (filetxt == "" || !File.Exists(filetxt))
            {
                openFileDialog1.Filter = "file stampe txt(*.txt)|*.txt";
                openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Servizio_txt;
                openFileDialog1.ShowDialog();
                if (!File.Exists(openFileDialog1.FileName)) return;
                filetxt = openFileDialog1.FileName;
                fileTXTServizio = filetxt;
                frmMain.Progetto.CDS_Stampe_Servizio_txt = filetxt;
            }
            if (!File.Exists(fileXml)) crea_xmlDatiCDS();
            if (!File.Exists(fileXml)) { MessageBox.Show("Impossibile creare il file di dati CDS"); return; }
            XmlDocument doc = new XmlDocument();
            doc.Load(fileXml);
            XmlNode root = doc.SelectSingleNode("ROOT");
            if (root == null) { root = doc.CreateElement("ROOT"); doc.AppendChild(root); }
            imposta_sw_root(root, "CDS");
            XmlNode xcar = root.SelectSingleNode("CARICHI");
            if (xcar == null) { xcar = doc.CreateElement("CARICHI"); root.AppendChild(xcar); }
            XmlNode xcca = xcar.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (xcca != null) xcar.RemoveChild(xcca);
            xcca = doc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
            xcar.AppendChild(xcca);
            ((XmlElement)xcca).SetAttribute("fileRTF", fileRTF);

            string[] nomi_default = { "Tratto", "Filo_in", "Alt_in", "Filo_fin", "Alt_fin", "N_in", "Tx_in", "Ty_in", "Mx_in", "My_in", "Mt_in", "N_fin", "Tx_fin", "Ty_fin", "Mx_fin", "My_fin", "Mt_fin" };
            string[] nomi = nomi_default;
            string um = "";
            XmlNode xcomb = null;
            int naste = 0;
            try
            {
                foreach (string riga in File.ReadLines(filetxt))
                {
                    string R = riga.ToUpper();
                    int pos = R.IndexOf("CARATTERISTICHE ASTE COMBINAZIONE");
                    if (pos >= 0)
                    {
                        string ncomb = campi_riga(riga.Substring(pos + 33).Replace('|', ' ')).FirstOrDefault(s => e_numero(s)) ?? "";
                        xcomb = xcca.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE[@combinazione='" + ncomb + "']");
                        if (xcomb == null)
                        {
                            xcomb = doc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                            xcca.AppendChild(xcomb);
                            ((XmlElement)xcomb).SetAttribute("combinazione", ncomb);
                        }
                        if (um != "") ((XmlElement)xcomb).SetAttribute("UM", um);
                        continue;
                    }
                    if (xcomb == null) continue;
                    // fine delle tabelle delle caratteristiche
                    if (R.Contains("SPOSTAM") || R.Contains("REAZIONI") || R.Contains("VERIFICHE")) { xcomb = null; continue; }
                    List<string> c = campi_riga(riga);
                    if (c.Count == 0) continue;
                    string c0 = c[0].ToLower();
                    if (c0.StartsWith("tra") && !e_numero(c0))
                    {
                        nomi = nomi_colonne_servizio(c, nomi_default);
                        continue;
                    }
                    if (c0 == "tto" || (!e_numero(c0) && c.Any(s => s.Contains("*"))))
                    {
                        // riga delle unità: quella delle forze è la prima senza '*'
                        string u = c.Skip(c0 == "tto" ? 1 : 0).Select(s => s.Trim('[', ']', '(', ')')).FirstOrDefault(s => s != "" && !s.Contains("*") && "t kn kg dan n".Split(' ').Contains(s.ToLower())) ?? "";
                        if (u != "") { um = u; ((XmlElement)xcomb).SetAttribute("UM", um); }
                        continue;
                    }
                    if (!e_numero(c[0]) || c.Count < nomi.Length) continue;
                    XmlNode xa = doc.CreateElement("asta");
                    xcomb.AppendChild(xa);
                    for (int j = 0; j < nomi.Length; j++) ((XmlElement)xa).SetAttribute(nomi[j], c[j]);
                    naste++;
                }
                doc.Save(fileXml);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore nella lettura delle stampe di servizio CDS. \n " + ex.Message);
                return;
            }
            statuslabel.Text = "lettura carichi aste terminata: " + xcca.ChildNodes.Count.ToString() + " combinazioni, " + naste.ToString() + " righe";
            if (naste == 0)
                MessageBox.Show("Nel file " + filetxt + " non sono state trovate le tabelle 'CARATTERISTICHE ASTE COMBINAZIONE'", "stampe di servizio CDS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            saved = false;
        }

        /// <summary>
        /// Attribute names from the header of the service tables: Tratto, Filo, Quota (Alt), Nodo
        /// and the forces N, Tx, Ty, Mx, My, Mt, the first time "_in" and the second "_fin"; a
        /// column not recognised keeps the default name of its position.
        /// </summary>
        private static string[] nomi_colonne_servizio(List<string> intest, string[] nomi_default)
        {
            string[] nomi = (string[])nomi_default.Clone();
            Dictionary<string, int> visti = new Dictionary<string, int>();
            for (int j = 1; j < intest.Count && j < nomi.Length; j++)
            {
                string h = intest[j].ToLower().Replace(".", "").Trim();
                string stem = "";
                if (h.StartsWith("filo")) stem = "Filo";
                else if (h.StartsWith("quo") || h.StartsWith("alt")) stem = "Alt";
                else if (h.StartsWith("nod")) stem = "Nodo";
                else foreach (string f in new string[] { "N", "Tx", "Ty", "Mx", "My", "Mt" }) if (h == f.ToLower()) stem = f;
                if (stem == "") continue;
                int k = visti.ContainsKey(stem) ? visti[stem] + 1 : 1;
                visti[stem] = k;
                nomi[j] = stem + (k == 1 ? "_in" : "_fin");
            }
            return nomi;
        }
        #endregion

        #region verifiche pareti X-Lam CDS
        // Layout inferred from the sibling readers (CDS prints via file_RTF_txt) and from the data the X-Lam import reads: tables "Geom. Sez. Setti" and "Caratteristiche combinate" of the X-Lam checks, columns named by their header.
        /// <summary>
        /// X-Lam wall checks (Stampa33.rtf): the section geometry of the walls goes to
        /// CARICHI/GEOMETRIA_XLAM/parete (parete, UM)/sezione (num, quota, x3d, y3d, asc_in,
        /// asc_fin)/tratto (shell), the combined forces to CARICHI/SOLLECITAZIONI_XLAM/
        /// SOLLECITAZIONI_PARETE_XLAM (parete, combinazione)/sezione (num, quota, asc_in, asc_fin,
        /// N, T, M). Both nodes are rebuilt.
        /// </summary>
        private void file_carica_dati_CDS_Soll_Xlam()
        {
            string fileTxt = Path.ChangeExtension(fileDat, null) + "_xlam.dat";
            statuslabel.Visible = true;
            statuslabel.Text = "lettura verifiche pareti X-Lam CDS - " + fileRTFVerXlam + " in corso....";
            fileRTF = fileRTFVerXlam;
            if (file_RTF_txt(fileRTFVerXlam, fileTxt) < 0) return;
            if (!File.Exists(fileXml)) crea_xmlDatiCDS();
            if (!File.Exists(fileXml)) { MessageBox.Show("Impossibile creare il file di dati CDS"); return; }
            XmlDocument doc = new XmlDocument();
            doc.Load(fileXml);
            XmlNode root = doc.SelectSingleNode("ROOT");
            if (root == null) { root = doc.CreateElement("ROOT"); doc.AppendChild(root); }
            imposta_sw_root(root, "CDS");
            XmlNode xcar = root.SelectSingleNode("CARICHI");
            if (xcar == null) { xcar = doc.CreateElement("CARICHI"); root.AppendChild(xcar); }
            XmlNode xgeo = xcar.SelectSingleNode("GEOMETRIA_XLAM");
            if (xgeo != null) xcar.RemoveChild(xgeo);
            XmlNode xsol = xcar.SelectSingleNode("SOLLECITAZIONI_XLAM");
            if (xsol != null) xcar.RemoveChild(xsol);
            xgeo = doc.CreateElement("GEOMETRIA_XLAM");
            xsol = doc.CreateElement("SOLLECITAZIONI_XLAM");
            int ngeo = 0, nsol = 0;
            try
            {
                string tabella = "";
                Dictionary<string, int> col = null;
                string um = "m";
                foreach (string riga in File.ReadLines(fileTxt))
                {
                    string R = riga.ToUpper();
                    if (R.Contains("GEOM") && R.Contains("SEZ")) { tabella = "geometria"; col = null; continue; }
                    if (R.Contains("CARATT") && R.Contains("COMB")) { tabella = "sollecitazioni"; col = null; continue; }
                    if (tabella == "") continue;
                    List<string> c = campi_riga(riga);
                    if (c.Count < 3) continue;
                    if (!e_numero(c[0]))
                    {
                        if (col == null) col = colonne_xlam(c, tabella);
                        else foreach (string s in c) { string u = s.Trim('[', ']', '(', ')').ToLower(); if (u == "m" || u == "cm" || u == "mm") um = u; }
                        continue;
                    }
                    if (col == null) col = colonne_xlam(null, tabella);
                    Func<string, string> v = k => col.ContainsKey(k) && col[k] < c.Count ? c[col[k]] : "";
                    string parete = v("parete");
                    if (parete == "") continue;
                    if (tabella == "geometria")
                    {
                        XmlNode xp = xgeo.SelectSingleNode("parete[@parete='" + parete + "']");
                        if (xp == null)
                        {
                            xp = doc.CreateElement("parete"); xgeo.AppendChild(xp);
                            ((XmlElement)xp).SetAttribute("parete", parete);
                            ((XmlElement)xp).SetAttribute("UM", um);
                        }
                        XmlElement xs = doc.CreateElement("sezione"); xp.AppendChild(xs);
                        foreach (string k in new string[] { "num", "quota", "x3d", "y3d", "asc_in", "asc_fin" }) xs.SetAttribute(k, v(k));
                        foreach (string sh in v("shell").Split(new char[] { ' ', ',', '-', '/' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            XmlElement xt = doc.CreateElement("tratto"); xs.AppendChild(xt);
                            xt.SetAttribute("shell", sh);
                        }
                        ngeo++;
                    }
                    else
                    {
                        string comb = v("combinazione");
                        XmlNode xp = xsol.SelectSingleNode("SOLLECITAZIONI_PARETE_XLAM[@parete='" + parete + "' and @combinazione='" + comb + "']");
                        if (xp == null)
                        {
                            xp = doc.CreateElement("SOLLECITAZIONI_PARETE_XLAM"); xsol.AppendChild(xp);
                            ((XmlElement)xp).SetAttribute("parete", parete);
                            ((XmlElement)xp).SetAttribute("combinazione", comb);
                        }
                        XmlElement xs = doc.CreateElement("sezione"); xp.AppendChild(xs);
                        foreach (string k in new string[] { "num", "quota", "asc_in", "asc_fin", "N", "T", "M" }) xs.SetAttribute(k, v(k));
                        nsol++;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore nella lettura delle verifiche pareti X-Lam CDS. \n " + ex.Message);
                return;
            }
            if (ngeo > 0) xcar.AppendChild(xgeo);
            if (nsol > 0) xcar.AppendChild(xsol);
            doc.Save(fileXml);
            try { File.Delete(fileTxt); } catch { }
            statuslabel.Text = "lettura verifiche pareti X-Lam terminata: " + ngeo.ToString() + " sezioni, " + nsol.ToString() + " sollecitazioni";
            if (ngeo == 0 || nsol == 0)
                MessageBox.Show("Nel file " + fileRTFVerXlam + " non sono state trovate le tabelle " + (ngeo == 0 ? "'Geom. Sez. Setti' " : "") + (nsol == 0 ? "'Caratteristiche combinate'" : ""),
                    "verifiche pareti X-Lam", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            saved = false;
        }

        /// <summary>
        /// Column of each datum of the X-Lam tables, from the header words (setto/parete, comb,
        /// sez, quota, x, y, asc. in/fin, shell, N, T/V, M); without a header the columns are in
        /// that order.
        /// </summary>
        private static Dictionary<string, int> colonne_xlam(List<string> intest, string tabella)
        {
            string[] ordine = tabella == "geometria"
                ? new string[] { "parete", "num", "quota", "x3d", "y3d", "asc_in", "asc_fin", "shell" }
                : new string[] { "parete", "combinazione", "num", "quota", "asc_in", "asc_fin", "N", "T", "M" };
            Dictionary<string, int> col = new Dictionary<string, int>();
            if (intest != null)
                for (int j = 0; j < intest.Count; j++)
                {
                    string h = intest[j].ToLower().Replace(".", "").Replace(" ", "");
                    string k = "";
                    if (h.StartsWith("setto") || h.StartsWith("par")) k = "parete";
                    else if (h.StartsWith("comb")) k = "combinazione";
                    else if (h.StartsWith("sez")) k = "num";
                    else if (h.StartsWith("quota") || h == "z") k = "quota";
                    else if (h == "x" || h == "x3d") k = "x3d";
                    else if (h == "y" || h == "y3d") k = "y3d";
                    else if (h.StartsWith("asc") && (h.Contains("fin") || h.EndsWith("f"))) k = "asc_fin";
                    else if (h.StartsWith("asc")) k = "asc_in";
                    else if (h.StartsWith("shell")) k = "shell";
                    else if (h == "n") k = "N";
                    else if (h == "t" || h == "v") k = "T";
                    else if (h == "m") k = "M";
                    if (k != "" && !col.ContainsKey(k)) col[k] = j;
                }
            if (col.Count < 3)
            {
                col.Clear();
                for (int j = 0; j < ordine.Length; j++) col[ordine[j]] = j;
            }
            return col;
        }
        #endregion

        #region import in background
        /// <summary>
        /// Reader of the background import (file_carica_dati_Stru3D, file_carica_dati_Dolmen_rtf):
        /// the file given to RunWorkerAsync is read as a Stru3D model in the automatic mode or for
        /// import type 10, otherwise as a Dolmen print.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            string nomefile = e.Argument as string;
            if (string.IsNullOrEmpty(nomefile) || !File.Exists(nomefile)) return;
            if (GlobalMode == "auto_stru3D" || frmMain.Progetto.stampe_import_tipo == 10)
                file_carica_dati_Stru3D_file(nomefile);
            else
                file_carica_dati_Dolmen_txt_xmlstream(nomefile, "");
            if (backgroundWorker1.CancellationPending) e.Cancel = true;
        }
        #endregion
    }
}
