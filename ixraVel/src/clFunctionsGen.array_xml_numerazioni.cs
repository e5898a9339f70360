using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ixraVel
{
    partial class clFunctionsGen
    {
        #region array
        /// <summary>
        /// Joins an array for an XML attribute. 1D strings are joined without a trailing separator,
        /// doubles and ints end with one; in 2D every row ends with an extra separator. A wrong
        /// tipo or a failed cast returns "" (same form as the solver's copy of this function).
        /// </summary>
        public static string Array_to_string(Object array, string tipo = "double", string separator = "|", int ndim = 1)
        {
            string ris = "";
            if (array == null) return ris;
            if (tipo == "db") tipo = "double";
            try
            {
                if (ndim < 2)
                {
                    if (tipo == "string") ris = string.Join(separator, (string[])array);
                    if (tipo == "double") foreach (double v in (double[])array) ris += v.ToString() + separator;
                    if (tipo == "int") foreach (int v in (int[])array) ris += v.ToString() + separator;
                }
                else
                {
                    if (tipo == "string") { string[,] a = (string[,])array; for (int i = 0; i < a.GetLength(0); i++) { for (int j = 0; j < a.GetLength(1); j++) ris += a[i, j] + separator; ris += separator; } }
                    if (tipo == "double") { double[,] a = (double[,])array; for (int i = 0; i < a.GetLength(0); i++) { for (int j = 0; j < a.GetLength(1); j++) ris += Math.Round(a[i, j], 10).ToString() + separator; ris += separator; } }
                    if (tipo == "int") { int[,] a = (int[,])array; for (int i = 0; i < a.GetLength(0); i++) { for (int j = 0; j < a.GetLength(1); j++) ris += a[i, j].ToString() + separator; ris += separator; } }
                }
            }
            catch { ris = ""; }
            return ris;
        }

        /// <summary>
        /// 2D array as rows joined by sep_row and columns by sep_col, with no trailing separator, as
        /// Array_db_from_str_2 reads it back. nrows/ncols above 0 fix the written size (missing
        /// cells are written as 0).
        /// </summary>
        public static string Array_to_string_2(Object array, string tipo, string sep_row, string sep_col, int nrows = 0, int ncols = 0)
        {
            Array a = array as Array;
            if (a == null || a.Rank != 2) return "";
            int nr = nrows > 0 ? nrows : a.GetLength(0);
            int nc = ncols > 0 ? ncols : a.GetLength(1);
            List<string> rows = new List<string>();
            for (int i = 0; i < nr; i++)
            {
                List<string> cols = new List<string>();
                for (int j = 0; j < nc; j++)
                {
                    object v = (i < a.GetLength(0) && j < a.GetLength(1)) ? a.GetValue(i, j) : null;
                    cols.Add(v == null ? "0" : v.ToString());
                }
                rows.Add(string.Join(sep_col, cols));
            }
            return string.Join(sep_row, rows);
        }

        public static double[] Array_db_copy(double[] arr) { return arr == null ? null : (double[])arr.Clone(); }

        public static int[] Array_int_copy(int[] arr) { return arr == null ? null : (int[])arr.Clone(); }

        public static int array_int_SUM(int[] arr) { return arr == null ? 0 : arr.Sum(); }

        public static string[] Array_from_list(List<string> list) { return list == null ? new string[0] : list.ToArray(); }

        public static List<string> Array_to_list(string[] arr) { return arr == null ? new List<string>() : new List<string>(arr); }

        /// <summary>
        /// Vertex list as a VectorDraw vertex array (one row per point, as many columns as the
        /// longest point).
        /// </summary>
        public static double[,] Array_db_from_list(List<double[]> list)
        {
            if (list == null) return new double[0, 2];
            int nc = 2;
            foreach (double[] p in list) if (p != null) nc = Math.Max(nc, p.Length);
            double[,] res = new double[list.Count, nc];
            for (int i = 0; i < list.Count; i++)
                if (list[i] != null) for (int j = 0; j < list[i].Length; j++) res[i, j] = list[i][j];
            return res;
        }
        #endregion

        #region xml
        /// <summary>
        /// New element nome in xDocDEst with the attributes, text and/or inner xml of xFrom. Copied
        /// tables always get a rndname and a titolo (from the first row when missing).
        /// </summary>
        public static XmlNode func_xml_copia_nodo(XmlDocument xDocDEst, string nome, XmlNode xFrom, bool attributes = true,
            bool innertext = true, bool innerxml = true, string extra = "")
        {
            if (nome == "" || xFrom == null) return null;
            XmlNode xN = xDocDEst.CreateElement(nome);
            xml_copia_dati_nodo(xN, xFrom, attributes, innertext, innerxml);
            if (xFrom.Name == "tabella")
            {
                if (xFrom.Attributes.GetNamedItem("rndname") == null)
                    ((XmlElement)xN).SetAttribute("rndname", new Random().Next().ToString());
                if (xFrom.Attributes.GetNamedItem("titolo") == null)
                {
                    string t = "";
                    XmlNode xT = xFrom.SelectSingleNode("tr");
                    if (xT != null) foreach (XmlNode xTd in xT.SelectNodes("td")) t = t + xTd.InnerText + " ";
                    ((XmlElement)xN).SetAttribute("titolo", t.Trim());
                }
            }
            return xN;
        }

        /// <summary>
        /// Copies into xDest (which may belong to another document) the attributes, the text and/or
        /// the inner xml of xFrom. The inner xml, when asked, replaces the text.
        /// </summary>
        public static void xml_copia_dati_nodo(XmlNode xDest, XmlNode xFrom, bool attributes, bool innertext, bool innerxml)
        {
            if (xDest == null || xFrom == null) return;
            if (attributes && xFrom.Attributes != null && xDest is XmlElement)
                foreach (XmlAttribute xA in xFrom.Attributes) ((XmlElement)xDest).SetAttribute(xA.Name, xA.Value);
            if (innertext) xDest.InnerText = xFrom.InnerText;
            if (innerxml) xDest.InnerXml = xFrom.InnerXml;
        }

        /// <summary>
        /// Text of the child element nome, else the attribute nome, else the current value.
        /// </summary>
        public static string xml_get_innernode_or_attribute(XmlNode xN, double current, string nome)
        {
            if (xN == null) return current.ToString();
            XmlNode xc = xN.SelectSingleNode(nome);
            if (xc != null) return xc.InnerText;
            if (xN.Attributes != null && xN.Attributes.GetNamedItem(nome) != null) return xN.Attributes.GetNamedItem(nome).Value;
            return current.ToString();
        }

        /// <summary>
        /// The node's own text, without the text of its child elements.
        /// </summary>
        public static string xml_get_node_innertext(XmlNode xN)
        {
            if (xN == null) return "";
            string s = "";
            foreach (XmlNode c in xN.ChildNodes)
                if (c.NodeType == XmlNodeType.Text || c.NodeType == XmlNodeType.CDATA || c.NodeType == XmlNodeType.SignificantWhitespace) s += c.Value;
            return s;
        }

        /// <summary>
        /// Appends a "messaggio" element to xMessaggi, as xml_add_msg_marked_prepend does at the
        /// front. marked is written only when true.
        /// </summary>
        public static void xml_add_msg_marked(XmlNode xMessaggi, string msg, string categoria, string titolo, string extra, bool marked = false)
        {
            if (xMessaggi == null) return;
            XmlNode xr = xMessaggi.OwnerDocument.CreateElement("messaggio");
            xMessaggi.AppendChild(xr);
            xr.InnerText = msg;
            ((XmlElement)xr).SetAttribute("categoria", categoria);
            ((XmlElement)xr).SetAttribute("report", msg);
            ((XmlElement)xr).SetAttribute("titolo", titolo);
            if (marked) ((XmlElement)xr).SetAttribute("marked", "1");
        }

        /// <summary>
        /// Removes the children of xParent whose categoria is tag (only those named nome when nome
        /// is not empty).
        /// </summary>
        public static void xml_remove_nodes(XmlNode xParent, string tag, string nome)
        {
            if (xParent == null) return;
            List<XmlNode> del = new List<XmlNode>();
            foreach (XmlNode c in xParent.ChildNodes)
            {
                if (nome != "" && c.Name != nome) continue;
                if (c.Attributes != null && c.Attributes.GetNamedItem("categoria") != null && c.Attributes.GetNamedItem("categoria").Value == tag) del.Add(c);
            }
            foreach (XmlNode c in del) xParent.RemoveChild(c);
        }

        /// <summary>
        /// Appends to xDest a copy of each child of xFrom that xDest does not hold already.
        /// </summary>
        public static void xml_merge_nodes(XmlNode xDest, XmlNode xFrom)
        {
            if (xDest == null || xFrom == null) return;
            HashSet<string> have = new HashSet<string>();
            foreach (XmlNode c in xDest.ChildNodes) have.Add(c.OuterXml);
            foreach (XmlNode c in xFrom.ChildNodes)
                if (!have.Contains(c.OuterXml)) xDest.AppendChild(xDest.OwnerDocument.ImportNode(c, true));
        }
        #endregion

        #region carichi
        /// <summary>
        /// Duration class from its index ("0".."4") or its name (as clCarico.durata_from_str).
        /// </summary>
        public static int carico_durata_get_from_str(string s)
        {
            if (s == null) return 0;
            int n;
            if (int.TryParse(s.Trim(), out n) && n >= 0 && n <= 4) return n;
            return new clCarico().durata_from_str(s.Trim());
        }

        /// <summary>
        /// Copy of the load with the check options applied to Fx, Fy, Fz, Mx, My, Mz in that order:
        /// 1 drops a negative value, 2 a positive one, 3 the component.
        /// </summary>
        public static clCarico carico_get_da_opt(clCarico carico, int[] opt)
        {
            if (carico == null) return null;
            clCarico c = new clCarico();
            c.copia_da_carico(carico);
            double[] v = new double[] { c.Fx, c.Fy, c.Fz, c.Mx, c.My, c.Mz };
            for (int i = 0; i < 6 && opt != null && i < opt.Length; i++)
            {
                if (opt[i] == 1 && v[i] < 0) v[i] = 0;
                if (opt[i] == 2 && v[i] > 0) v[i] = 0;
                if (opt[i] == 3) v[i] = 0;
            }
            c.Fx = v[0]; c.Fy = v[1]; c.Fz = v[2]; c.Mx = v[3]; c.My = v[4]; c.Mz = v[5];
            return c;
        }

        /// <summary>
        /// Valid isoparametric position (-1..1): the given one, else the one of the absolute
        /// position on the length L, else -1 (member start).
        /// </summary>
        public static double xpos_iso_check(double L, double xpos_iso, double xpos_abs)
        {
            if (xpos_iso >= -1 && xpos_iso <= 1) return xpos_iso;
            if (L > 0 && xpos_abs >= 0 && xpos_abs <= L) return 2 * xpos_abs / L - 1;
            return -1;
        }

        /// <summary>
        /// Absolute position on the length L: from a valid isoparametric position, else the given
        /// one when it lies on the member, else 0.
        /// </summary>
        public static double xpos_abs_check(double L, double xpos_iso, double xpos_abs)
        {
            if (xpos_iso >= -1 && xpos_iso <= 1) return L / 2 + xpos_iso * L / 2;
            if (xpos_abs >= 0 && xpos_abs <= L) return xpos_abs;
            return 0;
        }
        #endregion

        #region geometria e colori
        /// <summary>
        /// Closed outline of an angle bracket with its corner in P0: leg L1 along x, leg L2 along y,
        /// thickness s, turned by alfa (radians) about P0.
        /// </summary>
        public static double[,] get_array_points_from_angolare(double[] P0, double L1, double L2, double s, double alfa, int opt = 0)
        {
            double[,] loc = new double[,] { { 0, 0 }, { L1, 0 }, { L1, s }, { s, s }, { s, L2 }, { 0, L2 }, { 0, 0 } };
            double[,] res = new double[7, 2];
            double c = Math.Cos(alfa), sn = Math.Sin(alfa);
            for (int i = 0; i < 7; i++)
            {
                res[i, 0] = P0[0] + loc[i, 0] * c - loc[i, 1] * sn;
                res[i, 1] = P0[1] + loc[i, 0] * sn + loc[i, 1] * c;
            }
            return res;
        }

        /// <summary>
        /// Closed rectangle with its corner in P0, b along x and h along y (as AddRect draws it).
        /// </summary>
        public static double[,] get_array_points_from_rect(double[] P0, double b, double h)
        {
            return new double[,] { { P0[0], P0[1] }, { P0[0] + b, P0[1] }, { P0[0] + b, P0[1] + h }, { P0[0], P0[1] + h }, { P0[0], P0[1] } };
        }

        /// <summary>
        /// Colour "(R,G,B)" of a safety factor: grey when not computed (&lt; 0), red to orange below
        /// 1, yellow to green from 1 up to hmax.
        /// </summary>
        public static string verifica_get_color(double csic, double hmax)
        {
            int[] c;
            if (csic < 0) c = new int[] { 155, 155, 155 };
            else if (csic < 1) c = color_mix(new int[] { 200, 0, 0 }, new int[] { 255, 132, 9 }, csic);
            else if (hmax > 1) c = color_mix(new int[] { 255, 255, 0 }, new int[] { 0, 200, 0 }, Math.Min(1, (csic - 1) / (hmax - 1)));
            else c = new int[] { 0, 200, 0 };
            return "(" + c[0] + "," + c[1] + "," + c[2] + ")";
        }

        static int[] color_mix(int[] c0, int[] c1, double t)
        {
            return new int[] { (int)Math.Round(c0[0] + (c1[0] - c0[0]) * t), (int)Math.Round(c0[1] + (c1[1] - c0[1]) * t), (int)Math.Round(c0[2] + (c1[2] - c0[2]) * t) };
        }
        #endregion

        #region vari
        /// <summary>Items from istart to iend (-1: to the last) joined by sep.</summary>
        public static string array_string_to_string(string[] arr, int istart, int iend, string sep)
        {
            if (arr == null) return "";
            if (iend < 0 || iend >= arr.Length) iend = arr.Length - 1;
            List<string> l = new List<string>();
            for (int i = Math.Max(0, istart); i <= iend; i++) l.Add(arr[i]);
            return string.Join(sep, l);
        }

        /// <summary>"(R,G,B)" as an HTML colour "#RRGGBB"; any other text (a colour name) is returned as it is.</summary>
        public static string color_RGB_to_HEX(string rgb)
        {
            if (rgb == null) return "";
            string[] c = rgb.Trim().TrimStart('(').TrimEnd(')').Split(',');
            int r, g, b;
            if (c.Length < 3 || !int.TryParse(c[0].Trim(), out r) || !int.TryParse(c[1].Trim(), out g) || !int.TryParse(c[2].Trim(), out b)) return rgb;
            return "#" + r.ToString("X2") + g.ToString("X2") + b.ToString("X2");
        }

        /// <summary>
        /// Copies a load combination: description, type, duration, tag and coefficients (a copy of
        /// the array); bnumero also copies the number, battiva the active flag.
        /// </summary>
        public static void copia_combinazione(clCombinazioneCarico orig, clCombinazioneCarico dest, bool bnumero, bool battiva)
        {
            if (orig == null || dest == null) return;
            if (bnumero) dest.numero = orig.numero;
            if (battiva) dest.attiva = orig.attiva;
            dest.descrizione = orig.descrizione;
            dest.tipo = orig.tipo;
            dest.tag = orig.tag;
            dest.idurata_car_min = orig.idurata_car_min;
            dest.coeff_comb = orig.coeff_comb == null ? null : (double[])orig.coeff_comb.Clone();
        }

        /// <summary>
        /// Wall of the floor below that stands under parete: on the same grid lines (opt 0), or
        /// also any wall on the same line whose length overlaps it (opt 1).
        /// </summary>
        public static clParete_PlatformFrame find_pareteInf(ref clParete_PlatformFrame parete, ref clStruttura_platform_frame struttura, int opt)
        {
            if (parete == null || struttura == null) return null;
            clPiano piano = func_Find_piano("", parete.piano, ref struttura.Piani);
            if (piano == null) return null;
            clPiano piano_inf = find_piano_inf(piano, ref struttura.Piani);
            if (piano_inf == null) return null;
            foreach (clParete_PlatformFrame w in struttura.Pareti)
            {
                if (w == null || w.piano != piano_inf.numero) continue;
                if (parete.filo_in != null && parete.filo_fin != null && w.filo_in != null && w.filo_fin != null
                    && parete.filo_in.numero != 0 && parete.filo_fin.numero != 0
                    && w.filo_in.numero == parete.filo_in.numero && w.filo_fin.numero == parete.filo_fin.numero) return w;
                if (opt == 1 && segmenti_sovrapposti(parete.Pin, parete.Pfin, w.Pin, w.Pfin)) return w;
            }
            return null;
        }

        /// <summary>True when two plan segments lie on one line (within 1 mm) and share a length.</summary>
        static bool segmenti_sovrapposti(double[] a1, double[] a2, double[] b1, double[] b2)
        {
            if (a1 == null || a2 == null || b1 == null || b2 == null) return false;
            double L = geomDistance(new double[] { a1[0], a1[1] }, new double[] { a2[0], a2[1] });
            if (L <= 0) return false;
            double ux = (a2[0] - a1[0]) / L, uy = (a2[1] - a1[1]) / L;
            Func<double[], double> dist = p => Math.Abs(-(p[0] - a1[0]) * uy + (p[1] - a1[1]) * ux);
            Func<double[], double> prog = p => (p[0] - a1[0]) * ux + (p[1] - a1[1]) * uy;
            if (dist(b1) > 1 || dist(b2) > 1) return false;
            double s1 = Math.Min(prog(b1), prog(b2)), s2 = Math.Max(prog(b1), prog(b2));
            return Math.Min(L, s2) - Math.Max(0, s1) > 1;
        }

        /// <summary>Timber beam numero of the project's members (0: the first beam).</summary>
        public static clTrave func_find_trave(int numero)
        {
            return frmMain.aste_legno.Find(t => t != null && t.tipo == 0 && (numero == 0 || t.numero == numero));
        }

        /// <summary>Timber column numero of the project's members (0: the first column).</summary>
        public static clTrave func_find_colonna(int numero)
        {
            return frmMain.aste_legno.Find(t => t != null && t.tipo == 1 && (numero == 0 || t.numero == numero));
        }

        /// <summary>
        /// Clear gap in plan between the column face and the nearer end of the beam: the distance
        /// of that end from the column axis less half the column width; 0 without both members.
        /// </summary>
        public static double func_calcola_gap_headers(clTrave colonna, clTrave trave, clProgetto Progetto)
        {
            if (colonna == null || trave == null || colonna.Pin == null || trave.Pin == null || trave.Pfin == null) return 0;
            double[] c = new double[] { colonna.Pin[0], colonna.Pin[1] };
            double d = Math.Min(geomDistance(c, new double[] { trave.Pin[0], trave.Pin[1] }), geomDistance(c, new double[] { trave.Pfin[0], trave.Pfin[1] }));
            return Math.Max(0, d - colonna.b / 2);
        }

        /// <summary>
        /// Lays the holes of the drilling evenly on a b_utile x h_utile field that starts dist_x,
        /// dist_y from the plate corner: numero_file_long columns across b, numero_file_trasv rows
        /// along h (one row or column sits in the middle). The pitches follow the layout.
        /// </summary>
        public static void foratura_imposta_fori_da_distanza_dal_bordo(ref clForatura f, double b_utile, double h_utile, int opt, double dist_x, double dist_y)
        {
            if (f == null) return;
            int nl = Math.Max(1, f.numero_file_long), nt = Math.Max(1, f.numero_file_trasv);
            double d = f.Fori.Count > 0 ? f.Fori[0].d : f.d;
            f.Fori.Clear();
            for (int i = 0; i < nt; i++)
                for (int j = 0; j < nl; j++)
                {
                    clForo fo = new clForo();
                    fo.numero = f.Fori.Count + 1;
                    fo.d = d;
                    fo.Pin[0] = dist_x + (nl > 1 ? j * b_utile / (nl - 1) : b_utile / 2);
                    fo.Pin[1] = dist_y + (nt > 1 ? i * h_utile / (nt - 1) : h_utile / 2);
                    f.Fori.Add(fo);
                }
            if (nl > 1) f.passo_long = b_utile / (nl - 1);
            if (nt > 1) f.passo_trasv = h_utile / (nt - 1);
        }
        #endregion

        /// <summary>
        /// Copy of a joint through its own XML write and read (members, loads, settings); the
        /// caller gives it a number and adds it to the list.
        /// </summary>
        public static clUnione duplica_unione(ref clUnione unione)
        {
            if (unione == null) return null;
            XmlDocument doc = new XmlDocument();
            XmlNode n = unione.xml_write(ref doc);
            clUnione u = new clUnione();
            u.xml_read(n);
            u.inizializza_unione();
            return u;
        }

        /// <summary>Copy of a truss through its own XML write and read; the caller numbers and adds it.</summary>
        public static clCapriata duplica_capriata(ref clCapriata capriata, ref clProgetto Progetto)
        {
            if (capriata == null) return null;
            XmlDocument doc = new XmlDocument();
            XmlNode n = capriata.xml_write(ref doc);
            clCapriata c = new clCapriata();
            c.inizializza(ref Progetto);
            c.xml_read(n);
            return c;
        }

        /// <summary>Midspan deflection measured from the chord between the two end displacements.</summary>
        public static double freccia_netta(double w_in, double w_fin, double w_mezzeria)
        {
            return Math.Abs(w_mezzeria - (w_in + w_fin) / 2);
        }

        /// <summary>Sets the pen width of every layer and entity of the drawing (0: the default width).</summary>
        public static void reset_VD_penwidth(double width, ref AxVDProLib5.AxVDPro VD)
        {
            if (VD == null) return;
            foreach (VDProLib5.vdFigure f in VD.ActiveDocument.Entities) f.PenWidth = width;
        }

        /// <summary>
        /// Prepares the drawing for an image of the report: the given layer current (when not
        /// empty), view and render mode, axes on or off, and zoom to extents with opt_zoom 1.
        /// </summary>
        public static void imposta_stampa_img_VD(string layer, int opt_zoom, bool bshowaxis, string render_mode, string view_mode, ref AxVDProLib5.AxVDPro VD)
        {
            if (VD == null) return;
            if (layer != "") clFunctionDisegna.layer_imposta(layer, ref VD);
            clFunctionDisegna.VD_imposta_vista(ref VD, view_mode, render_mode, bshowaxis);
            if (opt_zoom == 1) VD.CommandAction.Zoom("E", null, null);
        }

        #region ricerche e numerazioni
        public static clForatura func_find_foratura(clPiastra piastra, int indice)
        {
            if (piastra == null || piastra.Forature == null) return null;
            if (indice < 0 || indice >= piastra.Forature.Count) return null;
            return piastra.Forature[indice];
        }

        /// <summary>
        /// Beam with the given number; a "tag-" prefix in voce looks it up by tag instead.
        /// </summary>
        public static clBeam find_beam(string voce, int numero, ref List<clBeam> beams)
        {
            if (beams == null) return null;
            if (voce.StartsWith("tag-")) return beams.Find(b => b.tag.StartsWith(voce.Substring(4)));
            return beams.Find(b => b.numero == numero);
        }

        /// <summary>
        /// Numeric parts of a release string, e.g. "221209.3" gives {221209, 3}; at least two.
        /// </summary>
        public static double[] release_get_db(string rel)
        {
            List<double> l = new List<double>();
            foreach (string p in (rel ?? "").Split(new char[] { '.', ' ', '-', '_' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string d = new string(p.Where(char.IsDigit).ToArray());
                if (d != "") l.Add(func_converti_string_to_db(d));
            }
            while (l.Count < 2) l.Add(0);
            return l.ToArray();
        }

        /// <summary>
        /// Smallest number from 1 that no item holds, shifted by start - 1 (as get_numero_unione_new).
        /// </summary>
        static int num_new<T>(List<T> list, Func<T, int> num, int start = 0)
        {
            if (start < 1) start = 1;
            if (list == null) return start;
            for (int i = 1; i < list.Count + 2; i++)
                if (!list.Any(x => x != null && num(x) == i)) return i + start - 1;
            return 0;
        }

        public static int get_num_new_condizione(ref List<clCondizioneCarico> l) { return num_new(l, x => x.numero); }
        public static int get_num_new_combinazione(ref List<clCombinazioneCarico> l) { return num_new(l, x => x.numero); }
        public static int get_num_new_carico(ref List<clCarico> l) { return num_new(l, x => x.numero); }
        public static int get_num_new_parametro(ref List<clParametro> l) { return num_new(l, x => x.num); }
        public static int get_num_new_asta(ref List<clTrave> l) { return num_new(l, x => x.numero); }
        public static int get_num_new_astagen(ref List<clAstaGen> l) { return num_new(l, x => x.numero); }
        public static int get_num_new_piastra(ref List<clPiastra> l) { return num_new(l, x => x.numero); }
        public static int get_num_new_bloccoPiastra(ref List<clBloccoPiastre> l, int start) { return num_new(l, x => x.numero, start); }
        public static int get_num_new_solaio(ref List<clSolaioLegno> l) { return num_new(l, x => x.numero); }
        public static int get_num_new_connettore(ref List<clConnettore> l, int start) { return num_new(l, x => x.numero, start); }
        public static int get_num_new_capriata(ref List<clCapriata> l, int start) { return num_new(l, x => x.numero, start); }
        public static int get_num_new_sollecitazione(ref List<clSollecitazione> l) { return num_new(l, x => x.numero); }
        public static int get_num_new_sollecitazione_astagen(ref List<clSollecitazioneAstaGen> l) { return num_new(l, x => x.numero); }
        public static int get_num_new_appoggio(ref List<clAppoggio> l) { return num_new(l, x => x.numero); }
        public static int get_new_num_stratosolaio(ref List<clStratoSolaio> l, int start) { return num_new(l, x => x.numero, start); }

        /// <summary>
        /// Number free in both lists (an archive wall and the walls built from it).
        /// </summary>
        public static int get_num_new_parete(ref List<clParete_PlatformFrame> l1, ref List<clParete_PlatformFrame> l2)
        {
            List<clParete_PlatformFrame> all = new List<clParete_PlatformFrame>();
            if (l1 != null) all.AddRange(l1);
            if (l2 != null) all.AddRange(l2);
            return num_new(all, x => x.numero);
        }
        #endregion
    }
}
