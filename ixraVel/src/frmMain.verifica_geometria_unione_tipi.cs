/*
 * Builds joint geometry, sheet layouts, XML databases and layer listings for the main form. Each
 * joint-check wrapper passes the minimum member count of its joint family to
 * verifica_geometria_unione_generica, which builds a placement matrix for every existing member
 * and connector, or reports a message and fails when too few members exist. assembla_tavole first
 * fixes the sheet size from the settings, then packs the DXF drawings found in tavole_dxf row by
 * row onto sheets saved as tavola_n.dxf. crea_Database_xml_from_csv turns a ';'-separated file
 * into an XML file with one record element per line. The layer handler lists the layers in a
 * message box when the control's own dialog is not shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using AxVDProLib5;
using VDProLib5;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region geometria delle unioni senza una routine propria

        // The joint families below have no geometry routine of their own in the program: their
        // members are placed from their own data (position Pin, angles Rxz/Rxy or the "Ry"
        // parameter, as verifica_geometria_unione_ll01 does) and the connectors at their holes,
        // then the common checks of verifica_geometria_unione run on them.
        private bool verifica_geometria_unione_tc01(clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        /// <summary>
        /// The last argument is the fewest existing members the joint must have: 1 for the
        /// single-member families, 2 for most, and 3 for Puntone_su_Travi.
        /// </summary>
        private bool verifica_geometria_unione_CPA_02(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 1); }
        private bool verifica_geometria_unione_TC_01(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        private bool verifica_geometria_unione_T_CA_01(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 1); }
        private bool verifica_geometria_unione_TC_CA_TOP_01(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 1); }
        private bool verifica_geometria_unione_TT_01(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        private bool verifica_geometria_unione_TT_lat_01(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        private bool verifica_geometria_unione_CAPR_01(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        private bool verifica_geometria_unione_scarpa_01(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        private bool verifica_geometria_unione_TT_colmo(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        private bool verifica_geometria_unione_TT_testa(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        private bool verifica_geometria_unione_TT_testa_3D(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        private bool verifica_geometria_unione_Sella(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        private bool verifica_geometria_unione_Colonna_resinata(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 1); }
        private bool verifica_geometria_unione_Capriata(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        private bool verifica_geometria_unione_SHERPA(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        private bool verifica_geometria_unione_T_steel_01(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 1); }
        private bool verifica_geometria_unione_viti_X(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 2); }
        private bool verifica_geometria_unione_Puntone_su_Travi(ref clUnione unione, ref AxVDPro VD) { return verifica_geometria_unione_generica(ref unione, ref VD, 3); }

        /// <summary>
        /// Places the existing members of a joint and its connectors: each beam turned by its
        /// angles and moved to Pin, each connector across the clamped members at its first hole,
        /// with its length set to the clamped thickness when it has none. false when the joint has
        /// fewer than ntravi members.
        /// </summary>
        private bool verifica_geometria_unione_generica(ref clUnione unione, ref AxVDPro VD, int ntravi)
        {
            // Only non-null members with esiste == 1 are counted and placed; the others are not
            // touched here.
            List<clTrave> travi = unione.travi.FindAll(t => t != null && t.esiste == 1);
            // With fewer existing members than required, the message goes to report and to the
            // joint's XML as a marked geometry check, and no matrix is built.
            if (travi.Count < ntravi)
            {
                string msg = "numero di travi non congruente con il tipo di unione";
                report.Add(msg);
                unione.xml_add_msg_marked(msg, "geometria", "CONTROLLO GEOMETRIA", "controlli", true);
                return false;
            }
            double spessore = 0;
            foreach (clTrave t in travi)
            {
                // The rise angle is in degrees: Rxz, or the "Ry" parameter only when Rxz is 0;
                // with no "Ry" parameter it stays 0.
                double q = t.Rxz;
                clParametro p = t.Parametri.Find(p1 => p1.tag == "Ry");
                if (q == 0 && p != null) q = clFunctionsGen.func_converti_string_to_db(p.value);
                t.MatrX = new vdmatrix();
                // The member is turned 90° about Z, then about Y by 90° minus the angle (30° gives
                // a 60° turn), then by Rxy about Z when that is non-zero, and finally moved to
                // Pin.
                t.MatrX.RotateZ(PI / 2);
                t.MatrX.RotateY(PI / 2 - q * PI / 180.0);
                if (t.Rxy != 0) t.MatrX.RotateZ(t.Rxy * PI / 180.0);
                // A Pin with only two values is placed at z = 0.
                t.MatrX.Translate(t.Pin[0], t.Pin[1], t.Pin.Length > 2 ? t.Pin[2] : 0);
                // The clamped thickness is the b of the first member plus the b of the second, if
                // there is one: b 80 and 100 give 180, and a single member of b 80 gives 80. The
                // result is the same on every pass.
                if (spessore < travi[0].b + (travi.Count > 1 ? travi[1].b : 0)) spessore = travi[0].b + (travi.Count > 1 ? travi[1].b : 0);
            }
            foreach (clConnettore c in unione.bulloni)
            {
                if (c == null || c.esiste == 0) continue;
                // Lengths already set are kept; with thickness 180 and d 12, an unset Lnetta
                // becomes 180 and an unset L becomes 192.
                if (c.Lnetta <= 0) c.Lnetta = spessore;
                if (c.L <= 0) c.L = c.Lnetta + c.d;
                double[] pos = new double[] { 0, 0, 0 };
                // With no holes, or a first hole without Pin, the connector sits at the origin.
                if (c.foratura != null && c.foratura.Fori.Count > 0 && c.foratura.Fori[0].Pin != null) pos = c.foratura.Fori[0].Pin;
                c.MatrX = new vdmatrix();
                // The connector is turned -90° about X, then moved to the hole's x and z, with y
                // at minus half the first member's b.
                c.MatrX.RotateX(-PI / 2);
                c.MatrX.Translate(pos[0], -travi[0].b / 2, pos.Length > 2 ? pos[2] : 0);
            }
            return true;
        }

        #endregion

        #region tavole esecutive

        /// <summary>
        /// "formato": sets the sheet size from the chosen standard format. Otherwise lays out the
        /// drawings already made in tavole_dxf (walls, plans, joints) on sheets of that size at the
        /// drawings' scale, with border and title, and writes tavola_n.dxf files.
        /// </summary>
        private void assembla_tavole(string mode = "")
        {
            clSetting st = Progetto.settings;
            // Only a format index from 1 to one less than the row count of tavole_dxf_dim_std
            // replaces tavole_dxf_dim; 0 or an out-of-range index keeps the size already set.
            if (st.tavole_dxf_formato > 0 && st.tavole_dxf_formato < st.tavole_dxf_dim_std.GetLength(0))
            {
                double a = st.tavole_dxf_dim_std[st.tavole_dxf_formato, 0], b = st.tavole_dxf_dim_std[st.tavole_dxf_formato, 1];
                // With tavole_dxf_rot 1 the longer side comes first and becomes the width;
                // otherwise the shorter side does.
                st.tavole_dxf_dim = st.tavole_dxf_rot == 1 ? new double[] { Math.Max(a, b), Math.Min(a, b) } : new double[] { Math.Min(a, b), Math.Max(a, b) };
            }
            // "formato" only updates the size and returns before any file is read.
            if (mode == "formato") return;
            string dir = Path.Combine(Progetto.DirWork, "tavole_dxf");
            if (!Directory.Exists(dir))
            {
                MessageBox.Show("Nessun esecutivo da assemblare: stampare prima gli esecutivi.", "assembla tavole", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            List<string> files = new List<string>();
            // Subfolders are searched too, and sheets written by earlier runs (tavola_ files) are
            // skipped so they are not laid out again.
            foreach (string f in Directory.GetFiles(dir, "*.dxf", SearchOption.AllDirectories))
                if (!Path.GetFileName(f).StartsWith("tavola_")) files.Add(f);
            if (files.Count == 0)
            {
                MessageBox.Show("Nessun esecutivo da assemblare: stampare prima gli esecutivi.", "assembla tavole", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Sizes are paper values times the scale, in drawing units: with scale 100, a width of
            // 1189 becomes 118900 and a margin of 10 becomes 1000. The gap is a tenth of that, so
            // 50 gives 500.
            double scala = st.tavole_dxf_scala > 0 ? st.tavole_dxf_scala : 100;
            double W = (st.tavole_dxf_dim != null && st.tavole_dxf_dim.Length > 1 && st.tavole_dxf_dim[0] > 0 ? st.tavole_dxf_dim[0] : 1189) * scala;
            double H = (st.tavole_dxf_dim != null && st.tavole_dxf_dim.Length > 1 && st.tavole_dxf_dim[1] > 0 ? st.tavole_dxf_dim[1] : 841) * scala;
            double marg = (st.tavole_dxf_margini > 0 ? st.tavole_dxf_margini : 10) * scala;
            double dist = (st.tavole_dxf_distexe != null && st.tavole_dxf_distexe.Length > 0 ? st.tavole_dxf_distexe[0] : 50) * scala / 10;
            int ntav = 0;
            // The cursor starts at the top-left corner inside the margin; blocks fill each row
            // left to right, and rows go downward.
            double x = marg, y = H - marg, hriga = 0;
            List<string> scritte = new List<string>();
            Action nuova_tavola = null;
            // An empty sheet is neither numbered nor saved, and only sheets that SaveAs reports as
            // written are counted in the final message.
            Action chiudi_tavola = () =>
            {
                if (VD1.ActiveDocument.Entities.Count == 0) return;
                ntav++;
                if (st.tavole_dxf_bordo == 1) VD1.ActiveDocument.Entities.AddRect(new double[] { 0, 0, 0 }, W, H);
                VD1.ActiveDocument.Entities.AddText((Progetto.titolo != "" ? Progetto.titolo + " - " : "") + "tavola " + ntav, new double[] { marg, marg, 0 }, (st.tavole_dxf_Htext > 0 ? st.tavole_dxf_Htext : 200));
                string nf = Path.Combine(dir, "tavola_" + ntav + ".dxf");
                if (VD1.ActiveDocument.SaveAs(nf)) scritte.Add(nf);
            };
            // Clears the drawing and resets the cursor, so chiudi_tavola must run before it or the
            // current sheet is lost.
            nuova_tavola = () => { clear_VD1(); x = marg; y = H - marg; hriga = 0; };
            nuova_tavola();
            foreach (string f in files)
            {
                // Files that fail to load, or whose bounding box has no width or height, are left
                // out.
                vdBlock blk = VD1.ActiveDocument.Blocks.AddFromFile(f, true);
                if (blk == null) continue;
                double[] bb = blk.GetBoundingBox();
                double bw = bb[2] - bb[0], bh = bb[3] - bb[1];
                if (bw <= 0 || bh <= 0) continue;
                // A block that would pass the right margin starts a new row, lowered by the
                // tallest block of the current row plus the gap.
                if (x + bw > W - marg) { x = marg; y -= hriga + dist; hriga = 0; }
                // A block that would pass the bottom margin closes the sheet and starts a new one,
                // unless the sheet is empty; a block taller than the sheet is still placed, alone.
                if (y - bh < marg && VD1.ActiveDocument.Entities.Count > 0) { chiudi_tavola(); nuova_tavola(); }
                // Subtracting the box's lower-left corner puts that corner at (x, y - bh), so the
                // block's top edge sits at the cursor.
                VD1.ActiveDocument.Entities.InsertBlock(new double[] { x - bb[0], y - bh - bb[1], 0 }, blk.Name, 1, 1, 0);
                x += bw + dist;
                hriga = Math.Max(hriga, bh);
            }
            // Writes the last sheet, which may be only partly filled.
            chiudi_tavola();
            VD1.CommandAction.Zoom("E", null, null);
            MessageBox.Show("Tavole assemblate: " + scritte.Count + "\n" + dir, "assembla tavole", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #region archivi, comandi e viste

        /// <summary>
        /// Builds an XML data base from the ';'-separated data file of the archive (first line the
        /// field names): files/&lt;tipo&gt;.xml with one "record" per line.
        /// </summary>
        private void crea_Database_xml_from_csv(string tipo)
        {
            // The archive "scarpe" reads FileDataScarpe, the others read files/<tipo>.csv beside
            // the program, and the XML is written in the same folder as its source.
            string csv = tipo == "scarpe" ? FileDataScarpe : Path.Combine(Path.Combine(Application.StartupPath, "files"), tipo + ".csv");
            if (!File.Exists(csv))
            {
                MessageBox.Show("File dati non trovato:\n" + csv, "crea database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string[] righe = File.ReadAllLines(csv);
            // An empty file ends silently and writes no XML.
            if (righe.Length < 1) return;
            string[] campi = righe[0].Split(';');
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null));
            XmlElement root = doc.CreateElement("DATABASE");
            root.SetAttribute("tipo", tipo);
            root.SetAttribute("origine", Path.GetFileName(csv));
            doc.AppendChild(root);
            for (int i = 1; i < righe.Length; i++)
            {
                // Blank lines produce no record.
                if (righe[i].Trim() == "") continue;
                string[] v = righe[i].Split(';');
                XmlElement r = doc.CreateElement("record");
                // Values beyond the header count are dropped, and short lines fill only the fields
                // they have.
                for (int j = 0; j < campi.Length && j < v.Length; j++)
                {
                    // A blank field name becomes "c" plus its column index, such as c3, and
                    // XmlConvert escapes characters not allowed in attribute names; a repeated
                    // name overwrites the earlier value in the same record.
                    string n = XmlConvert.EncodeLocalName(campi[j].Trim() == "" ? "c" + j : campi[j].Trim());
                    r.SetAttribute(n, v[j].Trim());
                }
                root.AppendChild(r);
            }
            string fout = Path.Combine(Path.GetDirectoryName(csv), tipo + ".xml");
            doc.Save(fout);
            MessageBox.Show("Database creato:\n" + fout + "\n(" + root.ChildNodes.Count + " voci)", "crea database", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Layer management of the drawing (the CAD control's own dialog).</summary>
        private void layersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // If the control's layer dialog returns false, the layers are listed in a message box
            // instead, with frozen ones marked.
            if (!VD1.CommandAction.LayerControl())
            {
                string s = "Layer del disegno:\n";
                foreach (vdLayer l in VD1.ActiveDocument.Layers) s += " - " + l.LayerName + (l.Frozen ? " (congelato)" : "") + "\n";
                MessageBox.Show(s, "layers", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>The wheel zoom is done by the drawing control itself; like the other mouse handlers of VD1 nothing else is needed.</summary>
        private void VD1_MouseWheelEvent(object sender, AxVDProLib5._DVdrawEvents_MouseWheelEvent e)
        {
        }

        #endregion
    }
}
