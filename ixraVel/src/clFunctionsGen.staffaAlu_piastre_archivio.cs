/*
 * Builds and checks the geometry and archive data of aluminium hangers mounted on plate blocks,
 * and reads steel sections from XML archives. The flange and web plates of a block are found or
 * created, then given sizes, outline vertices and placement matrices from the block's StaffaAlu
 * values. StaffaAlu_imposta_bloccoPiastre_da_Archivio parses a component node, rebuilds those
 * plates and then sets connector, anchor and material data by hanger type. XML access goes through
 * Archivio_componenti_apri, which loads a file named in the configuration on every call; lookup
 * and list helpers sit on top of it. A semicolon-separated text archive is scanned separately for
 * hangers fitting a beam's width and height, and a steel member picks its section from the XML
 * list by name, else by nearest height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using VDProLib5;
using AxVDProLib5;




namespace ixraVel
{
    partial class clFunctionsGen
    {


        /// <summary>
        /// Returns an 8×2 array of x,y points tracing a T outline. The flange (the plate found with
        /// "tag-ala") lies between y 0 and its thickness and spans half its b on each side of x =
        /// 0. The web (found with "tag-anima"), of thickness s, is centred on x = 0 and rises by
        /// its b above the flange. Returns null when the block is null, holds fewer than two
        /// plates, or either plate is not found. Porig must hold at least two values.
        /// </summary>
        public static double[,] staffa_vertex_sezione(ref clBloccoPiastre bloccoP, double[] Porig, double Rot)
        {
            if (bloccoP == null) return null;
            if (bloccoP.piastre.Count < 2) return null;

            clPiastra pAla = func_find_piastra("tag-ala", 0, ref bloccoP.piastre);
            if (pAla == null) return null;
            clPiastra pAnima = func_find_piastra("tag-anima", 0, ref bloccoP.piastre);
            if (pAnima == null) return null;
            double bAla, sAla, bAnima, sAnima;
            // bAla is half the flange width because the outline is symmetric about x = 0. Example:
            // flange b 100 and s 5, web b 60 and s 6 give (-50,0), (-50,5), (-3,5), (-3,65),
            // (3,65), (3,5), (50,5), (50,0).
            bAla = pAla.b / 2;
            sAla = pAla.s;
            bAnima = pAnima.b;
            sAnima = pAnima.s;
            int nv = 8;
            double[,] VertexList = new double[nv, 2];
            int i = 0;
            // The first vertex keeps the default y of 0, so the outline starts at the lower left
            // corner, goes over the top and ends at (+bAla, 0).
            VertexList[i, 0] = -bAla; i++;
            VertexList[i, 0] = -bAla; VertexList[i++, 1] = sAla;
            VertexList[i, 0] = -sAnima / 2; VertexList[i++, 1] = sAla;
            VertexList[i, 0] = -sAnima / 2; VertexList[i++, 1] = sAla + bAnima;
            VertexList[i, 0] = +sAnima / 2; VertexList[i++, 1] = sAla + bAnima;
            VertexList[i, 0] = +sAnima / 2; VertexList[i++, 1] = sAla;
            VertexList[i, 0] = +bAla; VertexList[i++, 1] = sAla;
            VertexList[i, 0] = +bAla; VertexList[i++, 1] = 0;

            // Rotation and move are applied only when needed; with Rot 0 and origin (0,0) the
            // local outline is returned as built.
            if (Rot != 0 || Porig[0] != 0 || Porig[1] != 0)
                VertexList = get_Vertex_array_rotated_moved(VertexList, null, Rot, new double[2], Porig);

            return VertexList;
        }
        /// <summary>
        /// Fits the flange and web plates of the block to its StaffaAlu data. The flange is done
        /// first because the web's insertion point reuses the flange's Pins. Each plate's hole list
        /// is reset to a single new clForatura. When imposta_fori is true, the hole layout is
        /// recomputed afterwards by StaffaAlu.imposta_fori_piastre.
        /// </summary>
        public static void StaffaAlu_imposta_piastre(ref AxVDPro VD, ref clBloccoPiastre bloccoP,bool imposta_fori)
        {
            vdmatrix M = (vdmatrix)VD.CreateInstance((VdConstObjectType)25);
            // The block matrix is created and initialised only when missing, so an existing block
            // placement is kept.
            if (bloccoP.MatrX == null)
            {
                bloccoP.MatrX = (vdmatrix)VD.CreateInstance((VdConstObjectType)25);
                bloccoP.MatrX.Init();
            }

            M.Init();

            //  =======  piastra superiore   ==========

            clPiastra pAla = func_find_piastra("tag-ala", 0, ref bloccoP.piastre);
            // When the tag search finds no flange, the first plate in the list is taken over and
            // retagged. Only an empty list leads to a new plate being appended.
            if (pAla == null && bloccoP.piastre.Count > 0)
            {
                pAla = bloccoP.piastre[0];
                pAla.tag = "ala";
            }
            if (pAla == null)
            {
                pAla = new clPiastra();
                bloccoP.piastre.Add(pAla);
                pAla.tag = "ala";
                pAla.nome = "ala";
            }
            pAla.Forature.Clear();
            pAla.Forature.Add(new clForatura());

            pAla.b = bloccoP.StaffaAlu.La;
            pAla.h = bloccoP.StaffaAlu.H;
            pAla.s = bloccoP.StaffaAlu.s;
            // A positive s_ala overrides the common thickness s for the flange only; the web keeps
            // s.
            if (bloccoP.StaffaAlu.s_ala > 0) pAla.s = bloccoP.StaffaAlu.s_ala;

            pAla.MatrX = (vdmatrix)VD.CreateInstance((VdConstObjectType)25); ;
            pAla.MatrX.Init();
            // Pins shifts the flange by half its b and half its h in negative x and y, centring
            // its rectangle on the block origin. For example, b 120 and h 200 give (-60, -100, 0).
            pAla.Pins = new double[] { -(pAla.b / 2), -(pAla.h / 2), 0 };
            pAla.MatrX.Translate(pAla.Pins[0], pAla.Pins[1], pAla.Pins[2]);

            //  =======  piastra anima   ==========

            clPiastra pAnima = func_find_piastra("tag-anima", 0, ref bloccoP.piastre);
            // Same search-then-fallback as for the flange, but the fallback is the second plate.
            // With only one plate in the list, a new web plate is appended.
            if (pAnima == null && bloccoP.piastre.Count > 1)
            {
                pAnima = bloccoP.piastre[1];
                pAnima.tag = "anima";
            }
            if (pAnima == null)
            {
                pAnima = new clPiastra();
                bloccoP.piastre.Add(pAnima);
                pAnima.tag = "anima";
                pAnima.nome = "anima";
            }

            pAnima.s = bloccoP.StaffaAlu.s;
            // The web is drawn from VertexList instead of from b and h. Vertices 0 to 5 are filled
            // below; the seventh row keeps its default (0,0).
            pAnima.disegna_da_vertici = 1;
            pAnima.VertexList = new double[7, 2];
            pAnima.Forature.Clear();
            pAnima.Forature.Add(new clForatura());

            pAnima.h = bloccoP.StaffaAlu.H;

            double alpha_PI = bloccoP.StaffaAlu.anima_alfa_PI();
            double alpha_burr = bloccoP.StaffaAlu.smusso_alfa * Math.PI / 180;

            double[] pint = new double[2];
            double[] pL = new double[2];
            double[] pH = new double[2];
            double[] pburr1 = new double[2];
            double[] pburr2 = new double[2];
            // The web length is measured from the flange face, so the thickness s is taken off Lb.
            // For example, Lb 100 and s 5 give 95, which is also stored as the web's b.
            double Lanima = bloccoP.StaffaAlu.Lb - bloccoP.StaffaAlu.s;
            pAnima.VertexList[0, 0] = 0;
            pAnima.VertexList[0, 1] = 0;
            pAnima.b = Lanima;
            // pH is the lower end of the outer edge, at Lanima along angle alpha_PI from the
            // origin. A negative smusso_h raises it by |smusso_h|; zero or a positive value leaves
            // it on the unchamfered line.
            pH = new double[] {
                Lanima * Math.Cos(alpha_PI), Lanima * Math.Sin(alpha_PI) - Math.Min(0,bloccoP.StaffaAlu.smusso_h)};
            pint = new double[] { pH[0], pH[1] };
            // A negative smusso_h chamfers the lower outer corner. geomInters gets two point
            // pairs: pL (still the origin here) with pburr2 (the unchamfered lower corner), and pH
            // with pburr1 (the geomPolar point from pH at the chamfer angle). The result becomes
            // vertex 1.
            if (bloccoP.StaffaAlu.smusso_h < 0)
            {
                pburr1 = geomPolar(pH, Math.Abs(alpha_burr), -100);
                pburr2 = new double[] { Lanima * Math.Cos(alpha_PI), Lanima * Math.Sin(alpha_PI) };
                pint = geomInters(0, pL, pburr2, pH, pburr1);

                if (pint != null)
                {
                    // A missing intersection, or one at x ≤ 0, falls back to the origin, so vertex
                    // 1 then coincides with vertex 0.
                    if (pint[0] <= 0) pint = new double[2];
                }
                else pint = new double[2];
            }

            pAnima.VertexList[1, 0] = pint[0];
            pAnima.VertexList[1, 1] = pint[1];

            pL = new double[] { 0, bloccoP.StaffaAlu.H };
            pburr1 = pL;
            // pburr2 is now the upper outer corner: the lower corner shifted up by H, then lowered
            // by smusso_h when smusso_h is positive.
            pburr2 = new double[] { Lanima * Math.Cos(alpha_PI), bloccoP.StaffaAlu.H + Lanima * Math.Sin(alpha_PI) - Math.Max(0,bloccoP.StaffaAlu.smusso_h) };
            pAnima.VertexList[2, 0] = pH[0];
            // Vertex 2 takes the lower of pH and the upper corner, so the outer edge cannot pass
            // the top. Example with alpha 0, Lb 100, s 5, H 200 and smusso_h 0: vertices 0 to 5
            // are (0,0), (95,0), (95,0), (95,200), (95,200), (0,200).
            pAnima.VertexList[2, 1] = Math.Min(pH[1], pburr2[1]);
            pAnima.VertexList[5, 0] = pL[0];
            pAnima.VertexList[5, 1] = pL[1];
            pAnima.VertexList[4, 0] = pburr2[0];
            pAnima.VertexList[4, 1] = pburr2[1];

            // Vertices 3 and 4 both start at the upper outer corner and stay identical unless the
            // positive chamfer below replaces vertex 4.
            pAnima.VertexList[3, 0] = pburr2[0];
            pAnima.VertexList[3, 1] = pburr2[1];


            // A positive smusso_h chamfers the upper corner the same way, with pL at (0, H) and pH
            // at the unchamfered upper corner. Only vertex 4 is replaced, with the same fallback
            // to the origin on no intersection or x ≤ 0.
            if (bloccoP.StaffaAlu.smusso_h > 0)
            {
                pL = new double[] { 0, bloccoP.StaffaAlu.H };

                pH = new double[] { Lanima * Math.Cos(alpha_PI), bloccoP.StaffaAlu.H + Lanima * Math.Sin(alpha_PI)  };
                pburr1 = geomPolar(pH, Math.Abs(alpha_burr), -100);
                pburr2 = new double[] { Lanima * Math.Cos(alpha_PI), Lanima * Math.Sin(alpha_PI) };
                pint = geomInters(0, pL, pburr2, pH, pburr1);

                if (pint != null)
                {
                    if (pint[0] <= 0) pint = new double[2];
                }
                else pint = new double[2];
                pAnima.VertexList[4, 0] = pint[0];
                pAnima.VertexList[4, 1] = pint[1];

            }


            pAnima.MatrX = (vdmatrix)VD.CreateInstance((VdConstObjectType)25); ;
            pAnima.MatrX.Init();
            // The web is turned a quarter turn about Y so its planar outline stands across the
            // flange. It is then translated to x 0, the flange's y offset and z equal to s;
            // RotateY is called before Translate.
            pAnima.MatrX.RotateY(-Math.PI / 2.0);
            pAnima.Pins = new double[] { 0, pAla.Pins[1], bloccoP.StaffaAlu.s };
            pAnima.MatrX.Translate(pAnima.Pins[0], pAnima.Pins[1], pAnima.Pins[2]);

            // Holes are laid out only after both plates have their final sizes and matrices.
            if (imposta_fori)
                bloccoP.StaffaAlu.imposta_fori_piastre(bloccoP);
        }



        /// <summary>
        /// Returns a resistant area for diameter d. The tabulated value is used for d 12, 14, 16,
        /// 18, 20, 22, 24, 27 and 30. Otherwise the result is π·ac·d²/4, with ac 0.75 below 12 and
        /// 0.81 from 12 up. Examples: d 16 gives 157 from the table; d 10 gives π·0.75·100/4 ≈
        /// 58.9; d 13 gives π·0.81·169/4 ≈ 107.5.
        /// </summary>
        public static double vite_Ares(double d, int passo)
        {
            double ac = 0.81;
            if (d < 12) ac = 0.75;
            double Area = Math.PI * ac * d * d / 4;
            Dictionary<double, double> viti_ares = new Dictionary<double, double>();
            viti_ares.Add(12, 84.3);
            viti_ares.Add(14, 115);
            viti_ares.Add(16, 157);
            viti_ares.Add(18, 192);
            viti_ares.Add(20, 245);
            viti_ares.Add(22, 303);
            viti_ares.Add(24, 353);
            viti_ares.Add(27, 459);
            viti_ares.Add(30, 561);
            double a = 0;
            // The lookup uses exact double keys, so only the listed whole diameters hit the table.
            if (viti_ares.ContainsKey(d)) a = viti_ares[d];
            if (a > 0) return a;
            return Area;

        }
        /// <summary>
        /// Scans the semicolon-separated hanger archive and returns rows of [code, lower-cased type
        /// name, width, height, "int" or "ext"]. Returns null when the file is missing or cannot be
        /// opened. A read error ends the scan and keeps the rows found so far. An empty tipo
        /// accepts every type.
        /// </summary>
        public static List<string[]> staffaAlu_get_list_in_archivio(string tipo, string file_archivio, double b_trave, double h_trave)
        {
            List<string[]> data = new List<string[]>();
            if (!File.Exists(file_archivio)) return null;
            StreamReader sr;
            bool bOpen = true;
            try
            {
                // The file is opened and closed once before the reading stream is created. An
                // exception in the inner try shows a message and leaves bOpen true, which ends the
                // method with null.
                using (sr = new StreamReader(file_archivio)) { sr.Close(); sr.Dispose(); }
                sr = new StreamReader(file_archivio);
                try
                {
                    sr = new StreamReader(file_archivio);
                    bOpen = false;
                }
                catch (Exception exF)
                {
                    MessageBox.Show("impossibile aprire il file di archivio delle staffe Alu. \n" + exF.Message);
                }
                if (bOpen)
                {
                    sr.Close(); sr.Dispose();
                    return null;
                }
                string line = "";
                string[] ss, ss3, ss2;
                int i;
                string tipo_staffa = "";
                string tipo_staffatypo = "";
                double dd1, dd2;
                try
                {
                    line = sr.ReadLine();
                    while (line != null)
                    {
                        ss = line.Split(';');
                        // Lines before one whose first field is "DATA CALC" are skipped. From
                        // there, each section is a type header, a column header and data rows, and
                        // a line whose first field is "end" closes the block.
                        if (ss[0].Trim() == "DATA CALC")
                        {
                            while ((line = sr.ReadLine()) != null)
                            {
                                while ((line != null && (line.StartsWith(";;;;;;;") || line.Trim() == ""))) line = sr.ReadLine();
                                ss = line.Split(';');
                                if (ss[0].Trim() == "end") break;
                                tipo_staffa = ss[0].Trim().ToLower();
                                if (tipo != "")
                                {
                                    // A header of another type is passed over, and the loop reads
                                    // the next line as a new candidate header.
                                    if (tipo.ToLower() != tipo_staffa) continue;
                                }
                                line = sr.ReadLine();
                                if (line == null || line.Trim() == "end") break;
                                // The column header fixes the field count. A data row ends the
                                // section when its count differs, when it has fewer than four
                                // fields, when its first field is empty, or when it is blank.
                                ss2 = line.Split(';');
                                tipo_staffatypo = "ext";
                                // Type names containing " i" are marked "int" unless they also
                                // contain the other substring tested; all other types are "ext".
                                if (tipo_staffa.Contains(" i") && !tipo_staffa.Contains("unifix")) { tipo_staffatypo = "int"; }
                                while (line != null)
                                {
                                    line = sr.ReadLine();
                                    if (line == null) break;
                                    if (line.Trim() == "") break;
                                    ss = line.Split(';');
                                    if (ss.Length != ss2.Length) break;
                                    if (ss.Length < 4) break;
                                    if (ss[0] == "") break;
                                    dd1 = func_converti_string_to_db(ss[1].Trim());
                                    dd2 = func_converti_string_to_db(ss[2].Trim());
                                    // A row fits when its width equals b_trave exactly and its
                                    // height h satisfies h ≤ h_trave − 20 and 1.5·h ≥ h_trave.
                                    // Example: h_trave 240 accepts heights 160 to 220; a height of
                                    // 150 fails because 225 < 240.
                                    if (dd1 == b_trave && dd2 <= h_trave - 20 && 1.5 * dd2 >= h_trave)
                                    {
                                        i = 0;
                                        ss3 = new string[5];
                                        ss3[i++] = ss[0].Trim();
                                        ss3[i++] = tipo_staffa;
                                        ss3[i++] = ss[1].Trim();
                                        ss3[i++] = ss[2].Trim();
                                        ss3[i++] = tipo_staffatypo;
                                        data.Add(ss3);
                                    }
                                }
                            }
                        }
                        if (line == null) break;
                        line = sr.ReadLine();
                        if (line == null) break;
                    }
                }
                catch (Exception exx)
                {
                }
                sr.Close();
                sr.Dispose();
            }

            catch (Exception exy)
            {
            }
            return data;
        }
        /// <summary>
        /// Loads the XML archive chosen by key and returns a node. Three pairs of alias keys load
        /// the user section log, the user steel profiles or the standard profiles file named in the
        /// configuration, and return the document's last child. Any other non-empty key reads the
        /// component archive and returns the child element of that name. Missing files give null,
        /// and only the component archive shows a message.
        /// </summary>
        public static System.Xml.XmlNode Archivio_componenti_apri(string archivio)
        {
            XmlDocument xDoc = new XmlDocument();
            // With XmlResolver set to null the loader does not resolve external resources
            // referenced by the file.
            xDoc.XmlResolver = null;
            System.Xml.XmlNode xVis;
            if (archivio == "sezioni_log" || archivio == "archivio_sezioni_log")
            {
                string stemp = config_leggi_dato("ArchivioLogSectionUtenteFile");
                if (!File.Exists(stemp)) return null;
                xDoc.Load(stemp);
                // LastChild skips a leading XML declaration or comment and returns the root
                // element, provided nothing follows it.
                xVis = xDoc.LastChild;
                return xVis;
            }
            else if (archivio == "profili_acciaio" || archivio == "archivio_profili")
            {
                string stemp1 = config_leggi_dato("ArchivioProfiliUtenteFile");
                if (!File.Exists(stemp1)) return null;
                xDoc.Load(stemp1);
                xVis = xDoc.LastChild;
                return xVis;
            }
            else if (archivio == "profili_acciaio_std" || archivio == "archivio_profili_std")
            {
                string stemp2 = config_leggi_dato("ArchivioProfiliFile");
                if (!File.Exists(stemp2)) return null;
                xDoc.Load(stemp2);
                xVis = xDoc.LastChild;
                return xVis;
            }
            string sTemp = config_leggi_dato("ArchivioComponentiFile");
            if (!File.Exists(sTemp))
            {
                MessageBox.Show("Nessun archivio componenti trovato");
                return null;
            }
            // An empty key is rejected only after the component file was found, so a missing file
            // still shows its message.
            if (archivio == "") return null;
            xDoc.Load(sTemp);
            xVis = xDoc.LastChild;
            if (xVis == null) return null;
            // The lower-case key "staffaalu" is mapped to its upper-case element name; other keys
            // must match element names exactly.
            if (archivio == "staffaalu") archivio = "STAFFEALU";
            System.Xml.XmlNode xTempStaffe = xVis.SelectSingleNode(archivio);
            return xTempStaffe;
        }
        /// <summary>
        /// Finds one component in an archive, by attribute value when by is given, else by
        /// position. s1 is the name of the first child, or "*" when there are no children; the
        /// profili_acciaio key always uses the path to its sezione elements.
        /// </summary>
        public static System.Xml.XmlNode archivio_componenti_get_xml_componente(string archivio, string by, string value)
        {
            System.Xml.XmlNode xFiter = Archivio_componenti_apri(archivio);
            if (xFiter == null) return null;

            System.Xml.XmlNode xRet = null;
            string s1 = "*";
            if (xFiter.HasChildNodes)
                s1 = xFiter.FirstChild.Name;
            if (archivio == "profili_acciaio") s1 = "PROFILO/sezione";

            if (by != "")
            {
                // Example: by "id" and value "X1" on profili_acciaio build
                // "PROFILO/sezione[@id='X1']". If that finds nothing, "*[@id='X1']" is tried on
                // the direct children.
                xRet = xFiter.SelectSingleNode(s1 + "[@" + by + "='" + value + "']");
                if (xRet == null)
                    xRet = xFiter.SelectSingleNode("*[@" + by + "='" + value + "']");
                // With by "name", any attribute match is discarded and value is used as a child
                // element path.
                if (by == "name")
                    xRet = xFiter.SelectSingleNode(value);
            }
            else
            {
                // Without by, value is an index into the s1 matches. A failing conversion or an
                // index out of range is swallowed and leaves null.
                int index = 0;
                try
                {
                    index = func_converti_string_to_int(value);
                    xRet = xFiter.SelectNodes(s1)[index];
                }
                catch
                {

                }
            }


            return xRet;

        }
        /// <summary>
        /// Lists sections of the steel profile archive for types separated by '|', giving rows of
        /// [description, id, number, h]. Types are handled in the given order, so rows come grouped
        /// by type. Blank entries are skipped, so "|HEA|IPE|" behaves like "HEA|IPE".
        /// </summary>
        public static List<string[]> archivio_sezioni_acciaio_getList(string tipi_sezioni, string by)
        {
            List<string[]> data = new List<string[]>();
            string[] ss = new string[2];
            System.Xml.XmlNode xa = Archivio_componenti_apri("profili_acciaio");
            if (xa == null) return null;
            string prop_id = "";
            string prop_tipo = "";
            string prop_descr = "";
            string numero_sezione = "";
            string h = "";
            if (by == "") by = "id";
            int index = -1;
            string[] sTipi = tipi_sezioni.Split('|');
            for (int i = 0; i < sTipi.Length; i++)
            {
                prop_tipo = sTipi[i].Trim();
                if (prop_tipo == "") continue;
                foreach (System.Xml.XmlNode xm in xa.SelectNodes("PROFILO"))
                {
                    // Only PROFILO elements whose tipo attribute equals the type exactly are used;
                    // those without the attribute are skipped.
                    if (xm.Attributes.GetNamedItem("tipo") == null || xm.Attributes.GetNamedItem("tipo").Value != prop_tipo) continue;

                    foreach (System.Xml.XmlNode xPROPDEF in xm.SelectNodes("sezione"))
                    {
                        prop_id = "";
                        if (xPROPDEF.Attributes.GetNamedItem("id") != null)
                        {
                            prop_id = xPROPDEF.Attributes.GetNamedItem("id").Value;
                        }
                        numero_sezione = "";
                        if (xPROPDEF.Attributes.GetNamedItem("numero") != null)
                        {
                            numero_sezione = xPROPDEF.Attributes.GetNamedItem("numero").Value;
                        }
                        // A missing numero gets the 1-based position the row will take in the
                        // whole list, counted across all types.
                        if (numero_sezione == "") numero_sezione = (data.Count + 1).ToString();
                        prop_descr = "";
                        if (xPROPDEF.SelectSingleNode("descrizione") != null)
                        {
                            prop_descr = xPROPDEF.SelectSingleNode("descrizione").InnerText;
                        }
                        // Since numero was filled just above, only a missing or empty descrizione
                        // can exclude a section here.
                        if (prop_descr == "" || numero_sezione == "") continue;
                        h = "";
                        if (xPROPDEF.SelectSingleNode("h") != null)
                        {
                            h = xPROPDEF.SelectSingleNode("h").InnerText;
                        }

                        ss = new string[] { prop_descr, prop_id, numero_sezione, h };
                        data.Add(ss);
                        index++;



                    }
                }
            }
            return data;
        }
        /// <summary>
        /// Chooses and loads the section of a steel member from the profile archive. The current
        /// type is checked against the allowed list and the candidate rows are loaded. A row is
        /// picked by name, else by nearest height, else the first one. Its name, id and number are
        /// copied, and the section's XML is fetched by id and applied. Exceptions are caught and
        /// shown in a message box.
        /// </summary>
        public static void asta_acciaio_imposta_da_archivio(clAstaAcciaio asta)
        {
            try
            {
                if (asta.sezione == null) asta.sezione = new clSezione();
                if (asta.sezioni_ammesse == "" && asta.sezione.tipologia == "")
                {
                    return;
                }
                string[] sTipi = asta.sezioni_ammesse.Split('|');
                
                // The allowed list is matched with '|' on both sides, so it must start and end
                // with '|' for its first and last entries to be found. When the current type is
                // not allowed, it becomes the entry after the leading '|' and the cached rows are
                // dropped for reloading. Example: "|HEA|IPE|" with type "UPN" gives "HEA".
                if (!asta.sezioni_ammesse.Contains("|" + asta.sezione.tipologia + "|"))
                {
                    asta.sezione.tipologia = "";
                    if (sTipi.Length > 1) asta.sezione.tipologia = sTipi[1];
                    
                    asta.ListSezioni = new List<string[]>();
                }
                if (asta.sezione.tipologia == "")
                {
                    return;
                }
                int i = 0;
                // Rows are loaded only when the list is empty, so a cached list is reused.
                if (asta.ListSezioni.Count == 0) asta.ListSezioni = clFunctionsGen.archivio_sezioni_acciaio_getList(asta.sezione.tipologia, "");
                if (asta.ListSezioni == null) asta.ListSezioni = new List<string[]>();
                if (asta.ListSezioni.Count == 0)
                {
                    return;
                }
                string[] ss = null;
                for (i = 0; i < asta.ListSezioni.Count; i++)
                {
                    if (asta.ListSezioni[i][0] == asta.sezione.nome)
                    {
                        ss = asta.ListSezioni[i];
                        break;
                    }
                }
                if (ss == null && asta.ListSezioni.Count > 0)
                {
                    // hdes is the member's current section height, compared with column 3 of each
                    // row, which is that section's h. Strict < keeps the earlier row on ties: hdes
                    // 210 with rows of h 200 and 220 picks 200.
                    double hdes = asta.sezione.h;
                    double dh = 0;
                    double dhMin = 10000;
                    double hasta = 0;
                    int iind = -1;
                    for (i = 0; i < asta.ListSezioni.Count; i++)
                    {
                        if (asta.ListSezioni[i].Length >= 3)
                        {
                            hasta = func_converti_string_to_db(asta.ListSezioni[i][3]);
                            dh = Math.Abs(hdes - hasta);
                            if (dh < dhMin)
                            {
                                iind = i;
                                dhMin = dh;
                            }
                        }
                    }

                    if (iind >= 0 && iind < asta.ListSezioni.Count) ss = asta.ListSezioni[iind];
                }
                if (ss == null && asta.ListSezioni.Count > 0) ss = asta.ListSezioni[0];
                if (ss == null) return;
                asta.sezione.nome = ss[0];
                asta.sezione.id = ss[1];
                asta.sezione.numero = func_converti_string_to_int(ss[2]);
                // The section XML is matched on its id attribute under PROFILO/sezione, applied to
                // the section, and the section's polyline is then rebuilt.
                asta.xSezione = archivio_componenti_get_xml_componente("profili_acciaio", "id", asta.sezione.id);
                asta.sezione.imposta_sezione_da_xml(asta.xSezione);
                if (asta.sezione == null)
                {
                    MessageBox.Show("Impossibile caricare i dati della sezione in acciaio");
                    asta.sezione = new clSezione();
                }
                asta.sezione.imposta_Pline();

             
            }
            catch (Exception exx)
            {
                System.Windows.Forms.MessageBox.Show("Errore in fase di impostazione della sezione in acciaio da archivio:\n\n" + exx.Message);
            }
        }




        /// <summary>
        /// Fills a plate block from an archive component and returns whether it succeeded. Returns
        /// false when the block or its StaffaAlu is null, when neither the argument nor the stored
        /// node is available, or when parsing fails; a parse failure also clears the block's
        /// archive id and sets StaffaAlu to null. The given node and the stored node each fill in
        /// for the other when missing.
        /// </summary>
        public static bool StaffaAlu_imposta_bloccoPiastre_da_Archivio(ref AxVDPro VD, System.Xml.XmlNode xComponente, clBloccoPiastre bloccoP)
        {
            if (bloccoP == null) return false;
            if (bloccoP.StaffaAlu == null) return false;
            if (xComponente == null && bloccoP.StaffaAlu.xStaffaArchivio == null) return false;
            if (xComponente == null) xComponente = bloccoP.StaffaAlu.xStaffaArchivio;
            if (bloccoP.StaffaAlu.xStaffaArchivio == null) bloccoP.StaffaAlu.xStaffaArchivio = xComponente;
            // Hole data is read from the sibling element with id 'dati_fori' under the same parent
            // as the component.
            System.Xml.XmlNode xFori = xComponente.ParentNode.SelectSingleNode("*[@id='dati_fori']");
            // StaffaAlu is replaced by the parsed object. The local staffaAlu refers to this new
            // object, from which StaffaAlu_imposta_piastre rebuilds the plates and holes.
            bloccoP.StaffaAlu = xml_get_staffaAlu_from_xnode(xComponente, xFori, bloccoP);
            if(bloccoP.StaffaAlu == null)
            {
                MessageBox.Show("Impossibile importare i dati dall'archivio staffe ALU");
                bloccoP.archivio_componenti_id = "";
                bloccoP.StaffaAlu = null;
                return false;
            }
            clStaffaAlu staffaAlu = bloccoP.StaffaAlu;
            StaffaAlu_imposta_piastre(ref VD, ref bloccoP,true);
            staffaAlu.archivio_id = bloccoP.archivio_componenti_id;
            staffaAlu.xArchivio = xComponente;
            
            // For type 2, the archive id decides between two nailing setups. Without the marker
            // string, the two chiodature labels differ and chiodatura is left as read. With it,
            // both labels are equal and chiodatura is set to index 1.
            if(staffaAlu.ntipo == 2 && !bloccoP.archivio_componenti_id.Contains("2024"))
            {
                //ETA Alumaxi 2019
                staffaAlu.ETA= "09/0361-2019";
                staffaAlu.chiodature = new string[]{ "parziale", "totale"   };
            }
            if (staffaAlu.ntipo == 2 && bloccoP.archivio_componenti_id.Contains("2024"))
            {
                staffaAlu.chiodature = new string[] { "totale", "totale" };
                staffaAlu.chiodatura = 1;
            }
            // Each row of spinotti_d_L holds a diameter and a length, printed as "Ø d x L" in the
            // dowel labels; type 2 uses only the first row.
            double[,] sp_dd = staffaAlu.spinotti_d_L();
            // Each type sets its label lists for connectors, dowels and anchors, plus the plate
            // material class, fy and fuk. Type 0 sets no anchor list, and types outside 0 to 3
            // keep their previous values.
            switch (staffaAlu.ntipo) {
                case 0:
                    staffaAlu.tipi_connettori_ala = new string[] { "vite HBS+ evo Ø5x60" };
                    staffaAlu.connettore_ala.numero = 0;
                    staffaAlu.connettore_ala.descrizione = "vite HBS+ evo Ø5x60";
                    staffaAlu.connettore_ala.d = 5;
                    staffaAlu.connettore_ala.descrizione_espl = "vite HBS+ evo Ø5x60";
                    staffaAlu.connettore_ala.L = 60;
                    // The penetration length is the screw length minus the plate thickness; for
                    // example, s 5 gives 60 − 5 = 55.
                    staffaAlu.connettore_ala.L_penetrazione_gambo_liscio_viti_latopunta = staffaAlu.connettore_ala.L - staffaAlu.s;
                    staffaAlu.connettore_ala.tipo = 2;
                    staffaAlu.tipi_spinotti = new string[] { "spinotti autoforanti SBD Ø" + sp_dd[0, 0].ToString() + "x" + sp_dd[0, 1].ToString(), "spinotti lisci STA Ø" + sp_dd[1, 0].ToString() + "x" + sp_dd[1, 1].ToString() };
                    bloccoP.acciaio_piastre.classe_esplicita = "Alluminio EN AW-6060";
                    bloccoP.acciaio_piastre.classe = 5;
                    bloccoP.acciaio_piastre.fy = 100;
                    bloccoP.acciaio_piastre.fuk = 140;
                    break;
                case 1:
                    staffaAlu.tipi_connettori_ala = new string[] { "chiodi anker LBA Ø4x60", "vite LBS Ø5x60"};
                    staffaAlu.tipi_spinotti = new string[] { "spinotti autoforanti SBD Ø" + sp_dd[0, 0].ToString() + "x" + sp_dd[0, 1].ToString(), "spinotti lisci STA Ø" + sp_dd[1, 0].ToString() + "x" + sp_dd[1, 1].ToString() };
                    staffaAlu.tipi_ancoranti = new string[] { "ancorante chimico VIN-FIX PRO Ø8x110", "ancorante avvitabile SKR-E Ø10x80" };
                    bloccoP.acciaio_piastre.classe_esplicita = "Alluminio EN AW-6005A";
                    bloccoP.acciaio_piastre.classe = 5;
                    bloccoP.acciaio_piastre.fy = 200;
                    bloccoP.acciaio_piastre.fuk = 250;
                    break;
                case 2:
                    //Tipo Alumaxi
                    staffaAlu.tipi_connettori_ala = new string[] { "chiodi LBA Ø6x80", "viti LBS Ø7x80" };
                    staffaAlu.tipi_spinotti = new string[] { "spinotti lisci STA Ø" + sp_dd[0, 0].ToString() + "x" + sp_dd[0, 1].ToString() };
                    staffaAlu.tipi_ancoranti = new string[] { "ancorante chimico VIN-FIX PRO Ø16x160" };
                    bloccoP.acciaio_piastre.classe_esplicita = "Alluminio EN AW-6005A";
                    bloccoP.acciaio_piastre.classe = 5;
                    bloccoP.acciaio_piastre.fy = 200;
                    bloccoP.acciaio_piastre.fuk = 250;
                    break;
                case 3:
                    staffaAlu.tipi_connettori_ala = new string[] { "chiodi anker Ø4x60", "vite SFS Ø5x60" };
                    staffaAlu.tipi_spinotti = new string[] { "spinotti autoforanti Ø"+sp_dd[0, 0].ToString() + "x" + sp_dd[0, 1].ToString(), "spinotti lisci Ø" + sp_dd[1, 0].ToString() + "x" + sp_dd[1, 1].ToString() };
                    staffaAlu.tipi_ancoranti = new string[] { "ancorante chimico PRO Ø8x110", "ancorante avvitabile Ø10x80" };
                    bloccoP.acciaio_piastre.classe_esplicita = "Alluminio EN AW-6005A";
                    bloccoP.acciaio_piastre.classe = 5;
                    bloccoP.acciaio_piastre.fy = 200;
                    bloccoP.acciaio_piastre.fuk = 250;
                    break;
                default:
                    break;
            }
            //imposta ancoraggi
            if (staffaAlu.tipo_collegamento == 1)
                StaffaAlu_imposta_ancoraggi_ca(null,staffaAlu, bloccoP.Ancoraggio.tirafondo);
            StaffaAlu_imposta_Rk_arr(staffaAlu);
            return true;
        }
       

         /// <summary>
         /// Checks the hanger against the supported beam. Failures are recorded on unione as marked
         /// messages and set status_verifica_geometria to 0. The returned list carries text only
         /// when staffa is null, or when unione is null and reporting is requested. The method also
         /// refreshes the connector counts for the selected chiodatura.
         /// </summary>
         public static List<string> StaffaAlu_verifica_geometria(clUnione unione, clBloccoPiastre bloccoP, clStaffaAlu staffa, double htrave_portata, double btrave_portata, clConnettore connettore_ala, clConnettore connettore_anima, bool breport_unione)
        {
            List<string> data = new List<string>();
            // With breport_unione false a null unione is allowed, because nothing is then added to
            // it.
            if (unione == null)
            {
                if (breport_unione)
                {
                    data.Add("Unione nulla");
                    return data;
                }
            }
            if (staffa == null)
            {
                data.Add("Staffa nulla");
                return data;
            }
            string my_key = "controllo_staffaAlu";
            string my_title = "Controllo geometria staffa alu";
            string msg = "";
            // The status starts at 1, and each failed check sets it to 0 without stopping the
            // others, so both failures can be reported. Example: a hanger with H 180 on a 160 beam
            // fails the height check.
            staffa.status_verifica_geometria = 1;
            if (htrave_portata < staffa.H)
            {
                msg = "Altezza della staffa > h trave portata";
                if (breport_unione)
                {
                    unione.xml_add_msg_marked(msg, my_key, my_title, "verifica", true);
                }
                staffa.status_verifica_geometria = 0;
            }
            if (btrave_portata < staffa.Bnt_min)
            {
                msg = "Larghezza della trave portata < minimo = " + staffa.Bnt_min.ToString() + " mm";
                if (breport_unione)
                {
                    unione.xml_add_msg_marked(msg, my_key, my_title, "verifica", true);
                }
                staffa.status_verifica_geometria = 0;
            }
            // The series notice passes false as its last argument and leaves the status unchanged.
            if (staffa.ntipo == 2 && !staffa.archivio_id.Contains("2024"))
            {
                msg = "Attenzione! La serie Alumaxi viene ora prodotta in una versione aggiornata (vedi ETA 2024).\n"
                    + "Per utilizzare questa versione scegliere dall'elenco la tipologia senza indicazione (2019) ";
                if (breport_unione)
                {
                    unione.xml_add_msg_marked(msg, my_key, my_title, "verifica", false);
                }
            }
            //refresh geometria

            if(connettore_ala != null)
            {
                // chiodatura indexes connettore_ala_num and chiodature in parallel. The count is
                // written as two halves, so 24 elements give "(2 x 12 chiodatura …)" followed by
                // the selected label.
                connettore_ala.numero_elementi = staffa.connettore_ala_num[staffa.chiodatura];
                connettore_ala.numero_elementi_tot = connettore_ala.numero_elementi;
                connettore_ala.numero_elementi_str = "(2 x " + (connettore_ala.numero_elementi / 2).ToString() + " chiodatura " + staffa.chiodature[staffa.chiodatura] + ")";
            }
            if (connettore_anima != null)
            {
                // con_fori 1 takes the count from the per-nailing array and 0 takes it from
                // spinotto; any other value leaves the count unchanged.
                if (staffa.con_fori == 1)
                    connettore_anima.numero_elementi = staffa.spinotto_num[staffa.chiodatura];
                else if (staffa.con_fori == 0)
                    connettore_anima.numero_elementi = staffa.spinotto.numero_elementi;
            }
            // bloccoP is dereferenced only here, so it must be non-null when tipo_collegamento is
            // 1.
            if(staffa.tipo_collegamento == 1)
                StaffaAlu_imposta_ancoraggi_ca(null, staffa, bloccoP.Ancoraggio.tirafondo);
            return data;
        }
        /// <summary>
        /// Sets the hanger's anchor from the selected index and copies the result onto the
        /// tirafondo. Does nothing when staffa is null or tipo_collegamento is 0.
        /// </summary>
        public static void StaffaAlu_imposta_ancoraggi_ca(clUnione unione, clStaffaAlu staffa, clTirafondo tirafondo)
        {
            if (tirafondo == null) tirafondo = new clTirafondo();
            if (staffa == null) return;
            if (staffa.tipo_collegamento == 0) return;
            string descr = "";
            // An out-of-range selection is reset to 0 before it indexes the description, d and L
            // arrays.
            if (staffa.ancorante_tipo >= staffa.ancoranti_descr.Length) staffa.ancorante_tipo = 0;
            staffa.ancorante.ancoraggio_tipo = 0;
            // The anchor kind defaults to 1 and becomes 0 when the description contains "skr",
            // "avvitab" or "meccan".
            staffa.ancorante.ancorante_tipo = 1;
            staffa.ancorante.ancorante_descr = staffa.ancoranti_descr[staffa.ancorante_tipo];
            descr = staffa.ancorante.ancorante_descr.ToLower();
            if (descr.Contains("skr") || descr.Contains("avvitab") || descr.Contains("meccan"))
                staffa.ancorante.ancorante_tipo = 0;
            // d and L are indexed by the selection index staffa.ancorante_tipo, not by the anchor
            // kind derived above.
            staffa.ancorante.d = staffa.ancoranti_d[staffa.ancorante_tipo];
            staffa.ancorante.L = staffa.ancoranti_L[staffa.ancorante_tipo];
            staffa.ancorante.descrizione = staffa.ancorante.ancorante_descr;
            // A Vrd or Nrd of zero is replaced by 10.
            if (staffa.ancorante.ancorante_Vrd == 0) staffa.ancorante.ancorante_Vrd = 10;
            if (staffa.ancorante.ancorante_Nrd == 0) staffa.ancorante.ancorante_Nrd = 10;
            // Copying is skipped when tirafondo is the same object as the anchor. The point list
            // is emptied and refilled with the same array references, so later changes to a point
            // array show in both lists.
            if (tirafondo != null && !ReferenceEquals(tirafondo, staffa.ancorante))
            {
                tirafondo.ancoraggio_tipo = staffa.ancorante.ancoraggio_tipo;
                tirafondo.ancorante_descr = staffa.ancorante.ancorante_descr;
                tirafondo.ancorante_tipo = staffa.ancorante.ancorante_tipo;
                tirafondo.d = staffa.ancorante.d;
                tirafondo.L = staffa.ancorante.L;
                tirafondo.descrizione = staffa.ancorante.descrizione;
                tirafondo.ancorante_Vrd = staffa.ancorante.ancorante_Vrd;
                tirafondo.ancorante_Nrd = staffa.ancorante.ancorante_Nrd;
                tirafondo.Punti_Ancoraggio.Clear();
                foreach (double[] punto in staffa.ancorante.Punti_Ancoraggio)
                {
                    tirafondo.Punti_Ancoraggio.Add(punto);
                }
            }
        }

    }
}
