/*
 * Models one profile cross-section: a type picked from the names in tipi, its dimensional
 * parameters, section properties, and outlines stored as lists of point arrays. Parameters come
 * from XML (imposta_sezione_da_xml or xml_read) or are set directly, and imposta_Pline turns them
 * into outlines in Pline_ext and Pline_int. The geometric queries (b_max, ecc_b, b_lato,
 * b_top_bot, get_lines_appoggio_interno and others) read those outlines back, often by fixed point
 * index. calcola_dati_sezione derives area and moduli from parameters or outlines.
 * alluminio_classe_sezione chains the stress helpers, the limit tables and aw_get_classe into a
 * class result. xml_write and xml_read form a round trip, which copia_da_archivio_log uses to copy
 * a section. The field tipo drives almost every method, so it must index tipi before any of them
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;


namespace ixraVel {

    /// <summary>
    /// All fields are public and are read and written by the methods without validation. Several
    /// query methods also write fields as a side effect: a, e and r in the U and HSA branches, and
    /// Ut1 and Ut2 in the U branches. Calling one of them can therefore change what later calls
    /// compute.
    /// </summary>
    public class clSezione 
    {
        /// <summary>
        /// From Ver.1.3.5 intended as the progressive position in Task
        /// </summary>
        public int numero;
        public string nome = "";
        public string descrizione = "";
        public string tipologia = "";
        /// <summary>
        /// A non-empty id makes calcola_dati_sezione keep the stored moduli instead of writing its
        /// own. copia_da_archivio_log searches by id before it falls back to numero.
        /// </summary>
        public string id = "";
        /// <summary>
        /// The value "log" makes imposta_sezione_da_xml take the point-list case and makes xml_read
        /// force tipo to 7. imposta_Pline tests whether the tag ends with "log" and also accepts
        /// "newlog" when it remaps tipo 0.
        /// </summary>
        public string tag = "";
        public clMaterialeAste materiale = new clMaterialeAste();
        /// <summary>
        /// Order matters. tipo is an index into this array, and some code tests raw indices: 0 and
        /// 5 in calcola_dati_sezione, 7 for log sections in imposta_Pline and xml_read. Reordering
        /// or inserting names changes those branches. Some methods compare the names exactly and
        /// others compare them lower-cased.
        /// </summary>
        public string[] tipi = new string[] { "HEA", "IPE", "HSA", "U", "TuboT", "TuboR", "L", "generica" };
        /// <summary>
        /// This class only carries the value through xml_write and xml_read.
        /// </summary>
        public string dxf_file = "";
        //----------
        public int tipo;
        /// <summary>
        /// From here on are the parameters the outline builders read. Each type uses its own
        /// subset: HEA reads h b a e r, HSA reads h b e a b1 e1, U reads h b s t r r1 i, TuboT
        /// reads d s, TuboR reads b h s, and L reads l l1 r1 r s. inizializza_dati_sezione sets all
        /// of them to 0.
        /// </summary>
        public double h;
        public double b;
        public double a;
        public double e;
        public double r;
        public double b1;
        public double e1;
        public double d;
        public double s;
        public double t;
        public double r1;
        public double l;
        public double l1;
        public double i;
        public double d1;

        /// <summary>
        /// Written by the U branches of get_list_pl_interna, get_box_interna, imposta_Pline and
        /// List_pt_interni. For b = 100, s = 6, r = 9, r1 = 4.5, t = 10 and i = 8, Ut1 = 10 + (50 −
        /// 15) × 0.08 = 12.8 and Ut2 = 10 − (45.5 × 0.08) = 6.36.
        /// </summary>
        public double Ut1;
        public double Ut2;
        //--Phisical section (Klg object)---------------//
        public double log_Kc_sec;
        public double log_Kt_sec;
        public double log_K_sld;
        public double log_Acomp;
        public double log_Atag;
        public double log_Aroll;
        //-----Calculated section-----------------------//
        public double A;
        public double Ax; // Area a taglio (vedi CNR UNI 10011 par. 4.4.1)
        public double Ay; // Area a taglio (vedi CNR UNI 10011 par. 4.4.1)
        public double U; //  Superficie of the exposed section (specifc of problems with fire to be specified into database)
        public double Jx;
        public double Jy;
        public double Jt;
        public double Wx;
        public double Wy;
        public double Wt;
        public double ix;
        public double iy;
        public double Wx_pl;
        public double Wy_pl;
        public double Wt_pl;
        public double Ax_pl; // Area a taglio plastificazione(vedi CNR UNI 10011 par. 4.4.1)
        public double Ay_pl; // Area a taglio plastificazione(vedi CNR UNI 10011 par. 4.4.1)
        public double Iw; // Modulo di elasticità trasversale (CNR UNI 10011 par. 4.4.8)
        /// <summary>
        /// The eff group is only serialized here. inizializza_dati_sezione leaves it untouched, so
        /// its values survive a reload through imposta_sezione_da_xml.
        /// </summary>
        public double Aeff;
        public double Axeff;
        public double Ayeff;
        public double Jxeff;
        public double Jyeff;
        public double Jteff;
        public double Wxeff;
        public double Wyeff;
        public double Wteff;

        //--Alluminio sez class-----------------//
        /// <summary>
        /// it can be: 1, 2, 3, 4 on the basis of the section classification results
        /// </summary>
        public int classe_aw;

        //--Polyline----------------//
        /// <summary>
        /// possibili dei fori interni.
        /// </summary>
        public List<List<double[]>> Pline_ext = new List<List<double[]>>();
        /// <summary>
        /// Each outline is a list of point arrays. A 2-value array is a vertex (x, y). A lone
        /// 3-value array is a circle with its radius in the third slot. A 5-value array adds a
        /// radius and two angles in radians for an arc. The builders in this class close each
        /// polygon by repeating its first point; point lists read from XML are kept as given.
        /// </summary>
        public List<List<double[]>> Pline_int = new List<List<double[]>>();

        //--Log section sizes---------------//
        public string log_mat_legno_ammessi = "";
        /// <summary>
        /// Defaults to −1. These four values are only serialized in this class.
        /// </summary>
        public double Lb_eff = -1;
        public double Lh_eff = -1;
        public double tb_eff = -1;
        public double th_eff = -1;

        /// <summary>
        /// Added to 2 × classe_aw to choose a column of the four-column aluminium tables. A column
        /// exists only when that sum is 0 to 3, for example classe_aw 1 with saldature 1 gives
        /// column 3.
        /// </summary>
        public int saldature;

        /// <summary>
        /// Matches tipologia case-insensitively against tipi and stores the index of the first
        /// exact match. If nothing matches exactly, text containing "ipe" or "hea" sets tipo to 0,
        /// and any other text leaves tipo unchanged. "IPE" therefore gives 1, while "IPE 200" gives
        /// 0.
        /// </summary>
        public void tipo_from_tipologia()
        {
            string tipo1 = tipologia.ToLower();
            for (int i = 0; i < tipi.Length; i++)
            {
                if (tipi[i].ToLower() == tipo1)
                {
                    tipo = i;
                    return;
                }
            }

            if (tipo1.Contains("ipe")) tipo = 0;
            if (tipo1.Contains("hea")) tipo = 0;
        }

        /// <summary>
        /// Maps the current type to an element code: "SO" for HEA, IPE and HSA, "I" for either
        /// tube, "UO" for U, and an empty string for L and generica. Only "I" contains the letter
        /// that classificazione_aw_beta_limits and aw_get_ro_classe_4 test for, so the other codes
        /// select their second tables. tipo must be a valid index into tipi.
        /// </summary>
        public string alluminio_tipo_elemento_X()
        {
            string tipo_el = ""; // per def tubolare


            string st = tipi[tipo].ToLower();
            if (st == "hea" || st == "ipe" || st == "hsa")
            { return "SO"; }

            if (st == "tubot" || st == "tubor")
            { return "I"; }

            if (st == "u")
            {
                return "UO";
            }

            return tipo_el;
        }


        /// <summary>
        /// Works like the parameterless form but on the given text. On an exact match it also
        /// rewrites tipologia to the spelling in tipi, so "tubor" becomes "TuboR". The substring
        /// fallback leaves tipologia unchanged.
        /// </summary>
        public void tipo_from_tipologia(string strTipologia)
        {
            string tipo1 = strTipologia.ToLower();
            for (int i = 0; i < tipi.Length; i++)
            {
                if (tipi[i].ToLower() == tipo1)
                {
                    tipo = i;
                    tipologia = tipi[i];
                    return;
                }
            }
            if (tipo1.Contains("ipe")) tipo = 0;
            if (tipo1.Contains("hea")) tipo = 0;
        }

        /// <summary>
        /// TuboT returns d and a section with no exterior outline returns b. Otherwise the result
        /// is the widest single outline, taken as entry 3 minus entry 0 of its box array. Interior
        /// outlines are not read.
        /// </summary>
        public double b_max()
        {
            if (tipi[tipo] == "TuboT") return this.d;
            if (Pline_ext.Count == 0) return this.b;

            double bmax = 0;
            foreach (List<double[]> lstpt in Pline_ext)
            {
                double[] pmm = clFunctionsGen.geom_Box3D_ListPt(lstpt, null);
                // The maximum is taken over the outlines one at a time, not over the box of their
                // union.
                bmax = Math.Max(bmax, pmm[3] - pmm[0]);
            }
            return bmax;
        }

        /// <summary>
        /// Same rule as b_max on the vertical extent: TuboT gives d, no outline gives h, and
        /// otherwise entry 4 minus entry 1 of each box.
        /// </summary>
        public double h_max()
        {
            if (tipi[tipo] == "TuboT") return this.d;
            if (Pline_ext.Count == 0) return this.h;

            double hmax = 0;
            foreach (List<double[]> lstpt in Pline_ext)
            {
                double[] pmm = clFunctionsGen.geom_Box3D_ListPt(lstpt, null);
                hmax = Math.Max(hmax, pmm[4] - pmm[1]);
            }
            return hmax;
        }

        /// <summary>
        /// Returns the x midpoint of the box around all exterior outlines together. TuboT, HEA, IPE
        /// and sections without outline give 0 because those outlines are built symmetric about x =
        /// 0. An L outline spanning x from 0 to 100 gives 50, and a U outline gives b/2.
        /// </summary>
        public double ecc_b()
        {
            if (tipi[tipo] == "TuboT") return 0;
            if (tipi[tipo] == "HEA") return 0;
            if (tipi[tipo] == "IPE") return 0;

            if (Pline_ext.Count == 0) return 0;

            // 9999 and −9999 seed the minimum and maximum. If either seed survives the loop the
            // method returns 0, so coordinates beyond those magnitudes do not fit this scheme.
            double xmin = 9999;
            double xmax = -9999;
            foreach (List<double[]> lstpt in Pline_ext)
            {
                double[] pmm = clFunctionsGen.geom_Box3D_ListPt(lstpt, null);
                xmax = Math.Max(xmax, pmm[3]);
                xmin = Math.Min(xmin, pmm[0]);
            }
            if (xmin == 9999) return 0;
            if (xmax == -9999) return 0;
            return 0.5 * (xmax + xmin);
        }

        /// <summary>
        /// Vertical counterpart of ecc_b. The U, HSA-free and TuboR outlines built here are
        /// symmetric about y = 0 and give 0, while the L outline, which starts at the origin, gives
        /// half its height.
        /// </summary>
        public double ecc_h()
        {
            if (tipi[tipo] == "TuboT") return 0;
            if (tipi[tipo] == "HEA") return 0;
            if (tipi[tipo] == "IPE") return 0;

            if (Pline_ext.Count == 0) return 0;

            double ymin = 9999;
            double ymax = -9999;
            foreach (List<double[]> lstpt in Pline_ext)
            {
                double[] pmm = clFunctionsGen.geom_Box3D_ListPt(lstpt, null);
                ymax = Math.Max(ymax, pmm[4]);
                ymin = Math.Min(ymin, pmm[1]);
            }
            if (ymin == 9999) return 0;
            if (ymax == -9999) return 0;
            return 0.5 * (ymax + ymin);
        }

        /// <summary>
        /// Computes areasect, and for tipo 0 and 5 also the second moments and moduli, from the
        /// parameters. All other types get only a polygon or circle area from their outlines, and
        /// their moduli come out as 0. The generica type instead takes the area of its first
        /// exterior outline from clFunctionsGen and returns at once, so its A is written whatever
        /// id holds, and nothing is written when it has no outline.
        /// </summary>
        public void calcola_dati_sezione()
        {
            double[] pt_ini = new double[2];
            double[] pt_fin = new double[2];
            //-------
            if (tipi[tipo] == "generica")
            {
                if (Pline_ext.Count > 0) A = clFunctionsGen.geom_get_Area_poligono_beta(null, Pline_ext[0]);
                return;
            }
            //-------
            double areasect = 0;
            // These locals hide the fields of the same names. The computation works on the locals,
            // and the fields are assigned together at the end.
            double Jx = 0;
            double Jy = 0;
            double Wx = 0;
            double Wy = 0;
            double Wx_pl = 0;
            double Wy_pl = 0;
            double area_un;
            int i;
            List<double> arrareasect = new List<double>();
            List<double> arrareasectX = new List<double>();
            List<double> arrareasectY = new List<double>();
            //-----------------//
            if (tipo == 0) // HEA
            {
                // tipo 0 is computed as a full b by h rectangle. b = 100 and h = 200 give 20000,
                // Jx = 100 × 200³ / 12 ≈ 66.67 million and Wx = Jx / 100 ≈ 666,667, and the
                // plastic moduli are set equal to the elastic ones. IPE is index 1, so it takes
                // the outline branch below instead.
                areasect = b * h;
                Jx = b * Math.Pow(h, 3) / 12;
                Jy = h * Math.Pow(b, 3) / 12;
                Wx = Jx / (0.5 * h);
                Wy = Jy / (0.5 * b);
                Wx_pl = Wx;
                Wy_pl = Wy;
            }
            else if (tipo == 5) // TuboR
            {
                // A_circle is π r² / 4. a1 and b1 are the wall values for the two directions: both
                // equal s, and b1 becomes t when t is positive. The local b1 hides the field b1.
                double A_circle = Math.PI * r * r / 4;
                double a1 = s;
                double b1 = s;
                if (t > 0) b1 = t;
                double a_foro = b - 2 * b1;
                double h_foro = h - 2 * a1;
                // Example with b = 100, h = 50, s = 5, t = 0 and r = 0: the opening is 90 by 40,
                // so areasect is 5000 − 3600 = 1400. With r > 0 the four a1 × b1 corner squares
                // are swapped for four A_circle terms.
                areasect = b * h - a_foro * h_foro;
                if (r > 0) // ci sono le curve
                {
                    areasect -= 4 * a1 * b1; // tolgo i 4 rettangoli centrali
                    areasect += 4 * A_circle;
                }
                // With r = 0 every A_circle term vanishes, leaving outer minus opening. For the
                // example above, Jx = 100 × 125000 / 12 − 90 × 64000 / 12 ≈ 1,041,667 − 480,000 =
                // 561,667.
                if (r == 0)
                {
                    Jx = b * Math.Pow(h, 3) / 12 - a_foro * Math.Pow(h_foro, 3) / 12 - 4 * A_circle * h_foro / 2;
                    Jy = h * Math.Pow(b, 3) / 12 - h_foro * Math.Pow(a_foro, 3) / 12 - 4 * A_circle * a_foro / 2;
                }
                else
                {
                    Jx = 2 * a_foro * a1 * Math.Pow(h / 2 - a1 / 2, 2);             // jx anime
                    Jx += 2 * b1 * Math.Pow(h_foro, 3) / 12;                        // anime anime
                    Jx += 4 * A_circle * (0.5 * h - 0.5 * a1);                      // angoli e5terni
                                                                                    //
                    Jy = 2 * h_foro * b1 * Math.Pow(b / 2 - b1 / 2, 2);             // anime esterne
                    Jy += 2 * a1 * Math.Pow(a_foro, 3) / 12;                        // jy anime interne
                    Jy += 4 * A_circle * (0.5 * b - 0.5 * b1);                      // angoli esterni
                                                                                    //
                    Jx = b * Math.Pow(h, 3) / 12 - a_foro * Math.Pow(h_foro, 3) / 12 - 4 * A_circle * h_foro / 2; // valore piu semplice
                    Jy = h * Math.Pow(b, 3) / 12 - h_foro * Math.Pow(a_foro, 3) / 12 - 4 * A_circle * a_foro / 2; // valore piu semplice       
                }
                // The moduli divide by half of h and half of b. In the example Wx = 561,667 / 25 ≈
                // 22,467.
                Wx = Jx / (0.5 * h);
                Wy = Jy / (0.5 * b);

                // In the example the first term is 90 × 5 × 0.5 × 45 = 10125 and the second adds 2
                // × (0.5 × 40 × 5 × 20) = 4000. The total 14125 is then doubled to 28250.
                Wx_pl = a_foro * a1 * 0.5 * (h - a1);               // 2 anime interne
                Wx_pl += 2 * (0.5 * h_foro * b1 * h_foro / 2);     // 2 anime esterne
                Wx_pl = Wx_pl * 2;                                            // 0-1 e 2-3 (ciascuna parte superiore e inferiore sul centri parte al centro)

                // The same pattern with the directions swapped. In the example: 40 × 5 × 0.5 × 95
                // = 9500, plus 2 × (0.5 × 90 × 5 × 45) = 20250, doubled to 59500.
                Wy_pl = h_foro * b1 * 0.5 * (b - b1);               // 2 anime esterne
                Wy_pl += 2 * (0.5 * a_foro * a1 * a_foro / 2);     // 2 anime interne
                Wy_pl = Wy_pl * 2;                                            // 0-1 e 2-3 (ciascuna parte superiore e inferiore sul centri parte al centro)
            }
            else	// TuboT, HSA, L, U e generico
            {
                //------
                foreach (List<double[]> pline in Pline_ext)
                {
                    // An empty outline adds nothing. Any other outline adds exactly one entry to
                    // arrareasect, so the total sums every non-empty exterior outline.
                    if (pline.Count < 1) continue;

                    pt_ini = pline[0];
                    area_un = 0;
                    // A list holding a single three-value point is treated as a circle, and its
                    // third value is taken as the radius. A tube's bore (an interior circle) is
                    // taken off.
                    if (pline.Count == 1 && pline[0].Length == 3) // caso singolo cerchio
                    {
                        pt_ini = pline[0];
                        double r = pline[0][2];
                        // Example: an outer radius of 30 with a bore of 25 gives π × (900 − 625) ≈
                        // 863.9. Every circular interior outline is subtracted from this one
                        // circle.
                        area_un = Math.PI * r * r;
                        foreach (List<double[]> pint in Pline_int)
                            if (pint.Count == 1 && pint[0].Length == 3) area_un -= Math.PI * pint[0][2] * pint[0][2];
                        arrareasect.Add(area_un);
                    }
                    else
                    {
                        // Shoelace sum over consecutive point pairs. The closing edge counts only
                        // when the last point repeats the first, as the builders here ensure. For
                        // (0,0),(0,10),(10,10),(10,0),(0,0) the terms are 0, −100, −100 and 0,
                        // giving −100 and so 100 after Abs. Arc points enter only through their
                        // first two values, so the arc curvature itself adds nothing.
                        for (i = 0; i < pline.Count - 1; i++) // se il poligono non è chiuso il primo e l'ultimo punto sono comunque coincidenti
                        {
                            pt_ini = pline[i];
                            pt_fin = pline[i + 1];
                            // A point with fewer than two values causes both edges touching it to
                            // be skipped, and no edge is put in their place.
                            if (pt_ini.Length < 2) continue;
                            if (pt_fin.Length < 2) continue;
                            double det = pt_ini[0] * pt_fin[1] - pt_fin[0] * pt_ini[1];
                            area_un += 0.5 * det;
                        }
                        // Taking the absolute value makes the result the same for clockwise and
                        // counter-clockwise outlines.
                        arrareasect.Add(Math.Abs(area_un));
                    }
                }
                //------
                areasect = 0;
                // The total area is the sum of every exterior outline. Interior outlines other
                // than a circle's bore (above) are not subtracted in this branch.
                foreach (double area1 in arrareasect)
                {
                    area_un = area1;
                    areasect += area_un;
                }
            }
            // With a non-empty id none of the fields is written, so values loaded with the section
            // stay as they were. The generica branch above is the only path that writes A
            // regardless of id.
            if (id == "")
            {
                A = areasect;
                this.Wx = Wx;
                this.Wx_pl = Wx_pl;
                this.Wy = Wy;
                this.Wy_pl = Wy_pl;
                this.Jx = Jx;
                this.Jy = Jy;
            }
        }

        /// <summary>
        /// (1) It copies the section data from the input archivio
        /// (2) it uses the "id" is not empty to locate the item (3) otherwise it uses the instance numero
        /// </summary>
        /// <param name="Archivio">Collection of section data</param>
        /// <param name="id">the id of the section inside the Archivio</param>
        /// <param name="numero">the unique numero of the section inside the Archivio</param>
        public bool copia_da_archivio_log(List<clSezione> Archivio, string id, int numero)
        {
            // Returns false for a null or empty archive, and also when neither the id search nor
            // the numero search finds an entry.
            if (Archivio == null) return false;
            if (Archivio.Count == 0) return false;
            clSezione sec1 = null;
            //
            foreach (clSezione sec in Archivio)
            {
                // A non-empty id is searched first across all entries. An empty id never matches.
                if (sec.id == id && id != "") { sec1 = sec; break; }
            }
            if (sec1 == null)
            {
                foreach (clSezione sec in Archivio)
                {
                    // Without an id match, the first entry with the same numero is taken.
                    if (sec.numero == numero) { sec1 = sec; break; }
                }
            }
            //
            if (sec1 == null) return false;
            //
            XmlDocument xDoc = new XmlDocument();
            // The copy goes through xml_write on the found entry and xml_read on this instance.
            // Every value xml_write emits, including numero, id, tag and both outline lists,
            // replaces this section's value. Fields it does not emit, such as materiale, Ut1 and
            // Ut2, keep their current values. The XmlDocument is only used to create the node,
            // which is never attached to it.
            xml_read(sec1.xml_write(ref xDoc));
            return true;
        }

        /// <summary>
        /// Replaces both outline lists with new empty lists and zeros the parameters and the
        /// computed values from A to Iw. Names, id, tag, tipo, tipologia, the log_ factors, the eff
        /// group, Lb_eff to th_eff, classe_aw and saldature keep their values.
        /// </summary>
        public void inizializza_dati_sezione()
        {
            this.Pline_ext = new List<List<double[]>>();
            this.Pline_int = new List<List<double[]>>();
            //----
            h = 0;
            b = 0;
            a = 0;
            e = 0;
            r = 0;
            b1 = 0;
            e1 = 0;
            d = 0;
            s = 0;
            t = 0;
            r1 = 0;
            l = 0;
            l1 = 0;
            i = 0;
            d1 = 0;
            Ut1 = 0;
            Ut2 = 0;
            //----
            A = 0;
            Ax = 0;
            Ay = 0;
            U = 0;
            Jx = 0;
            Jy = 0;
            Jt = 0;
            Wx = 0;
            Wy = 0;
            Wt = 0;
            ix = 0;
            iy = 0;
            Wx_pl = 0;
            Wy_pl = 0;
            Wt_pl = 0;
            Ax_pl = 0;
            Ay_pl = 0;
            Iw = 0;
        }

        /// <summary>
        /// Loads a section from a node whose tipo attribute holds a type name. It clears the data,
        /// picks a case, reads that case's parameters, builds the outline, then reads the stored
        /// properties from child elements. It returns false for a null node, for a missing or empty
        /// tipo, and for a name that reaches no case; in every other case it returns true.
        /// </summary>
        public bool imposta_sezione_da_xml(XmlNode xSezione)
        {
            if (xSezione == null) return false;
            string tipo_sezione = "";
            // The attribute is read here as a name such as "HEA" and matched against tipi.
            // xml_read reads the attribute of the same name with an integer conversion.
            if (xSezione.Attributes.GetNamedItem("tipo") != null) tipo_sezione = xSezione.Attributes.GetNamedItem("tipo").Value; //   avendo fatto l'output con questa chiave

            // Clearing runs before the empty-name check, so a node without tipo still leaves the
            // section with no outline and zeroed properties.
            inizializza_dati_sezione();

            //-------------------------
            if (tipo_sezione == "") return false; // per adesso sono ammesse solo sez xml
            double[] pt;
            // Case-insensitive match. When nothing matches, tipo keeps its previous value and the
            // switch below works on the raw name instead.
            for (int j = 0; j < tipi.Length; j++)
            {
                if (tipi[j].ToLower() == tipo_sezione.ToLower())
                    tipo = j;
            }
            //------------
            double h_limiti, b_limiti;
            //---------------
            string sw = tipo_sezione;
            // "HSD" is accepted as HSA, the IPE index builds the HEA outline, and a tag of "log"
            // overrides the name so the point-list case is used. A name that is neither in tipi
            // nor mapped here, for example "HSD" with another tag, falls to default.
            if (sw == "HSD") sw = "HSA";
            if (tipi[tipo] == "IPE") sw = "HEA";
            if (tag == "log") sw = "log";
            //
            XmlNode xSez, xd;
            // The try covers both the switch and the property reads after it.
            try
            {
                switch (sw)
                {
                    case ("HEA"):
                        // Each parameter is fetched by xml_get_innernode_or_attribute from the
                        // node, given its current value and its name, and then converted to
                        // double.
                        inizializza_dati_sezione();
                        h = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, h, "h"));
                        b = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, b, "b"));
                        a = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, a, "a"));
                        e = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, e, "e"));
                        r = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, r, "r"));
                        // In the outline below, the vertical faces at x = ±a/2 run between y =
                        // ±h_limiti/2 and the inner horizontal faces lie at y = ±b_limiti/2. With
                        // h = 200, e = 10 and r = 18 these are 144 and 180.
                        h_limiti = h - 2 * (r + e);
                        b_limiti = h - 2 * e;
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        List<double[]> arrpt ;
                        arrpt = new List<double[]>();
                        // The single 21-point outline starts at the bottom of the left face x =
                        // −a/2 and goes up it. It then goes round the top band from left to right,
                        // down the right face, round the bottom band, and ends on its start point.
                        // The four five-value points hold r and two angles for the corner arcs.
                        Pline_ext.Add(arrpt);
                        pt = new double[2];
                        pt[0] = -a / 2;
                        pt[1] = -h_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2;
                        pt[1] = h_limiti / 2;
                        arrpt.Add(pt);
                        // This first arc point leaves slot 3 at 0, so its angles are 0 and π/2.
                        pt = new double[5];
                        pt[0] = -a / 2 - r;
                        pt[1] = h_limiti / 2;
                        pt[2] = r;
                        pt[4] = Math.PI / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2 - r;
                        pt[1] = b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2 + r;
                        pt[1] = b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = a / 2 + r;
                        pt[1] = h_limiti / 2;
                        pt[2] = r;
                        pt[3] = Math.PI / 2;
                        pt[4] = Math.PI;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2;
                        pt[1] = h_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2;
                        pt[1] = -h_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = a / 2 + r;
                        pt[1] = -h_limiti / 2;
                        pt[2] = r;
                        pt[3] = Math.PI;
                        pt[4] = Math.PI * 3 / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2 + r;
                        pt[1] = -b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = -b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = -b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2 - r;
                        pt[1] = -b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = -a / 2 - r;
                        pt[1] = -h_limiti / 2;
                        pt[2] = r;
                        pt[3] = Math.PI * 3 / 2;
                        pt[4] = Math.PI * 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2;
                        pt[1] = -h_limiti / 2;
                        arrpt.Add(pt);
                        break;

                    // r is set equal to a in this case. The eight listed points form the left
                    // half: from (−b1/2, −h/2), up through the band of height e1, along x = −a/2,
                    // to the top corner (−b/2, h/2).
                    case ("HSA"):
                        inizializza_dati_sezione();
                        h = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,h, "h"));
                        b = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,b, "b"));
                        e = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, e, "e"));
                        a = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,a, "a"));
                        b1 = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,b1, "b1"));
                        e1 = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,e1, "e1"));
                        r = a;
                        h_limiti = h- e-e1;
                        b_limiti = h_limiti - 2 * r;
                        //
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        Pline_ext.Add(arrpt);
                        //
                        pt = new double[2];
                        pt[0] = -b1 / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b1 / 2;
                        pt[1] = -h / 2 + e1;
                        arrpt.Add(pt);
                        // The corners between the bands and the face x = −a/2 are straight
                        // chamfers of size r made of two-value points, not arc points.
                        pt = new double[] { -a / 2 - r, pt[1] };
                        arrpt.Add(pt);
                        pt = new double[] { -a / 2, pt[1] + r };
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2;
                        pt[1] = h / 2 - r - e;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2 - r;
                        pt[1] = h / 2 - e;
                        arrpt.Add(pt);
                        pt = new double[] { -b / 2, pt[1] };
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        //
                        int pt_nr = arrpt.Count;
                        int j = pt_nr - 1;
                        while (j >= 0)
                        {
                            arrpt.Add(new double[] { -arrpt[j][0], arrpt[j][1] });
                            j--;
                        }
                        pt = new double[2];
                        pt[0] = -b1 / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        break;

                    // The outline has its back on x = 0 from −h/2 to h/2 and its open side towards
                    // x = b. The top part is listed first and then mirrored about y = 0.
                    case ("U"):
                        inizializza_dati_sezione();
                        h = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,h, "h"));
                        b = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,b, "b"));
                        s = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,s, "s"));
                        t = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,t, "t"));
                        r = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,r, "r"));
                        r1 =clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,r1, "r1"));
                        i = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,i, "i"));
                        h_limiti = h - 2 * (r + t);
                        b_limiti = h - 2 * t;
                        //
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        Pline_ext.Add(arrpt);
                        //
                        double pend;
                        double dz;
                        // pend is b − s − r − r1 and dz is pend × i / 100. For b = 100, s = 6, r =
                        // 9, r1 = 4.5 and i = 8 they are 80.5 and 6.44.
                        pend = b - s - r - r1;
                        dz = pend * i / 100;
                        //
                        pt = new double[2];
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b;
                        // The inner face is h/2 − t at the x = s + r end and h/2 − t + dz at the x
                        // = b − r1 end. The band is therefore t thick at one end and t − dz at the
                        // other.
                        pt[1] = h / 2 - t + r1 + dz;
                        arrpt.Add(pt);
                        // This arc point is stored with radius −r1 and angles 0 and −π/2.
                        pt = new double[] { b - r1, pt[1], -r1, 0, -Math.PI / 2 };
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b - r1;
                        pt[1] = h / 2 - t + dz;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s + r;
                        pt[1] = h / 2 - t;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = s + r;
                        pt[1] = h / 2 - t - r;
                        pt[2] = r;
                        pt[3] = Math.PI / 2;
                        pt[4] = Math.PI;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = h / 2 - t - r;
                        arrpt.Add(pt);
                        // Mirror walking backwards. Two-value points get y negated; arc points get
                        // y negated and π/2 added to both angles. The first point is then appended
                        // again, making 19 points.
                        pt_nr = arrpt.Count;
                        j = pt_nr - 1;
                        while (j >= 0)
                        {
                            double[] par = arrpt[j];
                            if (par.Length == 2)
                                arrpt.Add(new double[] { par[0], -par[1] });
                            if (par.Length == 5)
                                arrpt.Add(new double[] { par[0], -par[1], par[2], par[3] + Math.PI / 2, par[4] + Math.PI / 2 });
                            j--;
                        }
                        arrpt.Add(new double[] { arrpt[0][0], arrpt[0][1] });
                        break;

                    // A lone three-value point with radius d/2 at the origin is the outer circle.
                    // A bore of radius d/2 − s is added as an interior circle only when d > 2s;
                    // for example d = 60 with s = 30 gives no bore. calcola_dati_sezione subtracts
                    // that bore from the circle area.
                    case ("TuboT"):
                        inizializza_dati_sezione();
                        d = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, d, "d"));
                        s = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, s, "s"));
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        Pline_ext.Add(arrpt);
                        pt = new double[3];
                        pt[2] = d / 2;
                        arrpt.Add(pt);
                        if (d - 2 * s > 0)
                        {
                            arrpt = new List<double[]>();
                            pt = new double[3];
                            pt[2] = d / 2 - s;
                            arrpt.Add(pt);
                            Pline_int.Add(arrpt);
                        }
                        break;

                    // The outer rectangle is closed on its first point. The inner rectangle is
                    // inset by s on every side and is added only when b > 2s; h is not part of
                    // that test.
                    case ("TuboR"):
                        inizializza_dati_sezione();
                        b = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione ,b, "b"));
                        h = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,h, "h"));
                        s = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione,s, "s"));
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        Pline_ext.Add(arrpt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        if (b - 2 * s > 0)
                        {
                            arrpt = new List<double[]>();
                            pt = new double[2];
                            pt[0] = -b / 2 + s;
                            pt[1] = -h / 2 + s;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = -b / 2 + s;
                            pt[1] = h / 2 - s;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = b / 2 - s;
                            pt[1] = h / 2 - s;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = b / 2 - s;
                            pt[1] = -h / 2 + s;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = -b / 2 + s;
                            pt[1] = -h / 2 + s;
                            arrpt.Add(pt);
                            Pline_int.Add(arrpt);
                        }
                        break;

                    // Each descriptive field is read first as an attribute and then as a child
                    // element, so the child element wins when both exist. This case does not clear
                    // the data again, which was already done at the start of the method.
                    case ("log"):
                        if (xSezione.Attributes.GetNamedItem("id") != null) this.id = xSezione.Attributes.GetNamedItem("id").Value;
                        if (xSezione.SelectSingleNode("id") != null) this.id = xSezione.SelectSingleNode("id").InnerText;
                        if (xSezione.Attributes.GetNamedItem("nome") != null) this.nome = xSezione.Attributes.GetNamedItem("nome").Value;
                        if (xSezione.SelectSingleNode("nome") != null) this.nome = xSezione.SelectSingleNode("nome").InnerText;
                        if (xSezione.Attributes.GetNamedItem("descrizione") != null) this.descrizione = xSezione.Attributes.GetNamedItem("descrizione").Value;
                        if (xSezione.SelectSingleNode("descrizione") != null) this.descrizione = xSezione.SelectSingleNode("descrizione").InnerText;
                        if (xSezione.SelectSingleNode("tipologia") != null) this.tipologia = xSezione.SelectSingleNode("tipologia").InnerText;
                        //Klg
                        xSez = xSezione.SelectSingleNode("Klg");
                        if (xSez != null)
                        {
                            if (xSez.Attributes.GetNamedItem("kcsec") != null) this.log_Kc_sec = clFunctionsGen.func_converti_string_to_db(xSez.Attributes.GetNamedItem("kcsec").Value);
                            if (xSez.Attributes.GetNamedItem("ktsec") != null) this.log_Kt_sec = clFunctionsGen.func_converti_string_to_db(xSez.Attributes.GetNamedItem("ktsec").Value);
                            if (xSez.Attributes.GetNamedItem("ksld") != null) this.log_K_sld = clFunctionsGen.func_converti_string_to_db(xSez.Attributes.GetNamedItem("ksld").Value);
                        }
                        // Alg

                        xSez = xSezione.SelectSingleNode("Alg");
                        if (xSez != null)
                        {
                            if (xSez.Attributes.GetNamedItem("Acomp") != null) this.log_Acomp = clFunctionsGen.func_converti_string_to_db(xSez.Attributes.GetNamedItem("Acomp").Value);
                            if (xSez.Attributes.GetNamedItem("Aroll") != null) this.log_Aroll = clFunctionsGen.func_converti_string_to_db(xSez.Attributes.GetNamedItem("Aroll").Value);
                            if (xSez.Attributes.GetNamedItem("Atag") != null) this.log_Atag = clFunctionsGen.func_converti_string_to_db(xSez.Attributes.GetNamedItem("Atag").Value);
                        }
                        tag = "log";
                        // b and h are read after the tag is set and are used to size the fallback
                        // rectangle below.
                        b = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, b, "b"));
                        h = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, h, "h"));
                        //---
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        // Points come from punti/pto elements with X and Y attributes, and a
                        // missing attribute leaves that coordinate at 0. With fewer than three
                        // points the outline becomes a closed b by h rectangle centred on the
                        // origin, five points in all. imposta_Pline later rebuilds an outline of
                        // five points or fewer.
                        xd = xSezione.SelectSingleNode("punti");
                        if (xd != null)
                        {
                            foreach (XmlNode xpt in xd.SelectNodes("pto"))
                            {
                                pt = new double[2];
                                if (xpt.Attributes.GetNamedItem("X") != null)
                                    pt[0] = clFunctionsGen.func_converti_string_to_db(xpt.Attributes.GetNamedItem("X").Value);
                                if (xpt.Attributes.GetNamedItem("Y") != null)
                                    pt[1] = clFunctionsGen.func_converti_string_to_db(xpt.Attributes.GetNamedItem("Y").Value);
                                arrpt.Add(pt);
                            }
                        }
                        if (arrpt.Count < 3)
                        {
                            arrpt = new List<double[]>();
                            pt = new double[2];
                            pt[0] = -b / 2;
                            pt[1] = -h / 2;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = -b / 2;
                            pt[1] = h / 2;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = b / 2;
                            pt[1] = h / 2;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = b / 2;
                            pt[1] = -h / 2;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = -b / 2;
                            pt[1] = -h / 2;
                            arrpt.Add(pt);
                        }
                        Pline_ext.Add(arrpt);
                        break;

                    case ("L"):
                        inizializza_dati_sezione();
                        l = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, l, "l"));
                        l1 = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, l1, "l1"));
                        r1 = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, r1, "r1"));
                        r = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, r, "r"));
                        s = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xSezione, s, "s"));
                        // a, h and b are derived from s, l and l1 here, so the generic width and
                        // depth readers work for this type too.
                        a = s;
                        h = l;
                        b = l1;
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        Pline_ext.Add(arrpt);
                        // The 13-point outline starts and ends at the origin. It climbs x = 0 to
                        // l1, returns along the inner faces x = s and y = s with three arc points,
                        // and reaches x = l along the bottom.
                        pt = new double[2];
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[1] = l1;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s - r1;
                        pt[1] = l1;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = s - r1;
                        pt[1] = l1 - r1;
                        pt[2] = r1;
                        pt[3] = Math.PI / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = l1 - r1;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = s + r;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = s + r;
                        pt[1] = s + r;
                        pt[2] = r;
                        pt[3] = Math.PI;
                        pt[4] = Math.PI * 3 / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s + r;
                        pt[1] = s;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = l - r1;
                        pt[1] = s;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = l - r1;
                        pt[1] = s - r1;
                        pt[2] = r1;
                        pt[3] = Math.PI / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = l;
                        pt[1] = s - r1;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = l;
                        arrpt.Add(pt);
                        pt = new double[2];
                        arrpt.Add(pt);
                        break;

                    default:
                        return false;
                }
                // Each property below starts at 0 and is set only when its child element exists.
                // The element's text is multiplied by the factor func_get_um_dimension_converted
                // returns for its um attribute against "mm", or by 1 when um is absent. Given a
                // factor of 100, a text of 53.8 stores 5380.
                double um = 1;

                //
                A = 0;
                xd = xSezione.SelectSingleNode("A");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm"); //   avendo fatto l'output con questa chiave
                    A = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                //-------------
                Ax = 0;
                xd = xSezione.SelectSingleNode("Ax");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm"); //   avendo fatto l'output con questa chiave
                    Ax = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                //-------------
                Ay = 0;
                xd = xSezione.SelectSingleNode("Ay");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm"); //   avendo fatto l'output con questa chiave
                    Ay = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                //-------------
                U = 0;
                xd = xSezione.SelectSingleNode("U");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                    {
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm"); //   avendo fatto l'output con questa chiave
                        // For this value the unit text "mq/m" forces the factor back to 1, so the
                        // number is stored as written.
                        if (xd.Attributes.GetNamedItem("um").Value == "mq/m") um = 1;
                    }
                    U = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                //-------------
                Jx = 0;
                xd = xSezione.SelectSingleNode("Jx");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm"); //   avendo fatto l'output con questa chiave
                    Jx = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                //-------------
                Jy = 0;
                xd = xSezione.SelectSingleNode("Jy");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm"); //   avendo fatto l'output con questa chiave
                    Jy = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                //-------------
                Jt = 0;
                xd = xSezione.SelectSingleNode("Jt");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm"); //   avendo fatto l'output con questa chiave
                    Jt = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                //-------------

                Wx = 0;
                xd = xSezione.SelectSingleNode("Wx");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm");
                    Wx = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                Wy = 0;
                xd = xSezione.SelectSingleNode("Wy");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm");
                    Wy = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                Wt = 0;
                xd = xSezione.SelectSingleNode("Wt");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm");
                    Wt = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                ix = 0;
                xd = xSezione.SelectSingleNode("ix");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                    {
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm");                        
                    }
                   ix = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                iy = 0;
                xd = xSezione.SelectSingleNode("iy");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm");
                    iy = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }

                Wx_pl = 0;
                xd = xSezione.SelectSingleNode("Wx_pl");
                // Each plastic value also accepts an element named with the "_Plast." suffix when
                // the "_pl" name is absent.
                if (xd == null) xd = xSezione.SelectSingleNode("Wx_Plast."); //   avendo fatto l'output con questa chiave
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm");
                    Wx_pl = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }

                Wy_pl = 0;
                xd = xSezione.SelectSingleNode("Wy_pl");
                if (xd == null) xd = xSezione.SelectSingleNode("Wy_Plast."); //   avendo fatto l'output con questa chiave
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm");
                    Wy_pl = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                Wt_pl = 0;
                xd = xSezione.SelectSingleNode("Wt_pl");
                if (xd == null) xd = xSezione.SelectSingleNode("Wt_Plast."); //   avendo fatto l'output con questa chiave
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm");
                    Wt_pl = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                //-------------
                Ax_pl = 0;
                xd = xSezione.SelectSingleNode("Ax_pl");
                if (xd == null) xd = xSezione.SelectSingleNode("Ax_Plast."); //   avendo fatto l'output con questa chiave
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm"); //   avendo fatto l'output con questa chiave
                    Ax_pl = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                //-------------
                Ay_pl = 0;
                xd = xSezione.SelectSingleNode("Ay_pl");
                if (xd == null) xd = xSezione.SelectSingleNode("Ay_Plast."); //   avendo fatto l'output con questa chiave
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm"); //   avendo fatto l'output con questa chiave
                    Ay_pl = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
                //-------------
                Iw = 0;
                xd = xSezione.SelectSingleNode("Iw");
                if (xd != null)
                {
                    um = 1;
                    if (xd.Attributes.GetNamedItem("um") != null)
                        um = clFunctionsGen.func_get_um_dimension_converted(xd.Attributes.GetNamedItem("um").Value, "mm"); //   avendo fatto l'output con questa chiave
                    Iw = um * clFunctionsGen.func_converti_string_to_db(xd.InnerText);
                }
            }//-----------------------------
            catch
            {
            }
            // An exception anywhere after the try starts is swallowed and true is still returned.
            // Fields set before the failure keep their new values and the rest keep cleared or old
            // values.
            return true;
        }

        /// <summary>
        /// Builds an open point list along the inner faces on the right of an HEA, on the inner
        /// side of a U, or along the inside of an L. Each width is clipped at max_b measured from
        /// the inner vertical face. toll_r keeps the points clear of the corner arcs, dh_inf and
        /// dh_sup move the lower and upper ends vertically, and trasl_x shifts every x at the end.
        /// HSA and all other names give an empty list.
        /// </summary>
        public List<double[]> get_list_pl_interna(double toll_r, double max_b, string tipoXX,double dh_sup,double dh_inf, double trasl_x)
        {
            List<double[]> arrpt = new List<double[]>();

            // An empty tipoXX means the section's own type name. The switch compares exactly, so
            // "IPE" falls to default and returns an empty list.
            if (tipoXX == "") tipoXX = tipi[tipo];

            double[] pt, pt1;
            double h_limiti, b_limiti;
            double max_b_lim;
            double pend; double dz;
            int pt_nr; int j;
            //
            try
            {
                switch (tipoXX)
                {
                    case "HSA":
                        break;

                    case "HEA":
                        // Any zero among h, b, a, e and r gives an empty list.
                        if (h * b * a * e * r == 0) return arrpt;
                        //
                        if (max_b == 0) max_b = b / 2 - a / 2;
                        h_limiti = h - 2 * (r + e);
                        b_limiti = h - 2 * e;
                        if (trasl_x == 999) trasl_x = -a / 2;

                        pt1 = new double[2];
                        pt1[0] = b / 2;
                        pt1[1] = -b_limiti / 2;
                        // When a/2 + max_b passes b/2 by more than toll_r, the list starts beyond
                        // the edge at y = −b_limiti/2 + dh_inf. If dh_inf is non-zero it then
                        // steps to just past the edge and back to y = −b_limiti/2. Otherwise the
                        // list starts on that face at the smaller of a/2 + max_b and b/2.
                        if (max_b + a / 2 > pt1[0] + toll_r)
                        {
                            pt = new double[2];
                            pt[0] = a / 2 + max_b;
                            pt[1] = -b_limiti / 2 + dh_inf;
                            arrpt.Add(pt);
                            if (dh_inf != 0)
                            {
                                pt = new double[] { b / 2 + toll_r, pt[1] }; // dalla seconda il toll_r serve sempre
                                arrpt.Add(pt);
                                pt = new double[] { pt[0], -b_limiti / 2 };
                                arrpt.Add(pt);
                            }
                        }
                        else
                        {
                            // Example: b = 200, a = 10 and max_b = 0 make max_b 95, so a/2 + max_b
                            // = 100 equals b/2 and this branch starts at x = 100. With trasl_x =
                            // 999 that point ends at x = 95.
                            max_b_lim = Math.Min(max_b + a / 2, b / 2);
                            pt = new double[2];
                            pt[0] = max_b_lim;
                            pt[1] = -b_limiti / 2;
                            arrpt.Add(pt);
                        }

                        // The corner is replaced by a straight chord from (a/2 + r + toll_r,
                        // −b_limiti/2) to (a/2, −h_limiti/2 + toll_r), so toll_r moves both ends
                        // away from the arc.
                        pt = new double[2];
                        pt[0] = a / 2 + r + toll_r;
                        pt[1] = -b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2;
                        pt[1] = -h_limiti / 2 + toll_r;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2;
                        pt[1] = h_limiti / 2 - toll_r;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2 + r + toll_r;
                        pt[1] = b_limiti / 2;
                        arrpt.Add(pt);

                        // The upper end repeats the test of the lower end, with dh_sup in place of
                        // dh_inf and y positive.
                        if (max_b + a / 2 > pt1[0] + toll_r)
                        {
                            if (dh_sup != 0)
                            {
                                pt = new double[2];
                                pt[0] = b / 2 + toll_r;
                                pt[1] = b_limiti / 2;
                                arrpt.Add(pt);
                                pt = new double[] { pt[0], b_limiti / 2 + dh_sup };
                                arrpt.Add(pt);
                            }
                            pt = new double[2];
                            pt[0] = a / 2 + max_b;
                            pt[1] = b_limiti / 2 + dh_sup;
                            arrpt.Add(pt);
                        }
                        else
                        {
                            max_b_lim = Math.Min(max_b + a / 2, b / 2);
                            pt = new double[2];
                            pt[0] = max_b_lim;
                            pt[1] = b_limiti / 2;
                            arrpt.Add(pt);
                        }
                        break;

                    // Zero h, b, s or t gives an empty list. Past that check, this case overwrites
                    // a and e with s and t and stores Ut1 and Ut2.
                    case "U":
                        if (h * b * s * t == 0) return arrpt;
                        a = s;
                        e = t;
                        h_limiti = h - 2 * (r + t);
                        b_limiti = h - 2 * t;
                        if (trasl_x == 999) trasl_x = -s;
                        pend = b - s - r - r1;
                        dz = pend * this.i / 100;
                        // max_b = 0 means b/2 − s from the face x = s, and trasl_x = 999 is
                        // replaced by −s.
                        if (max_b == 0) max_b = b / 2 - s;

                        double ddz = (0.5 * b - s - r) * this.i / 100;
                        double ddz2 = (b - r1 - 0.5 * b) * this.i / 100;

                        // x is the distance of the inner face below the outer edge at the x = s +
                        // r end, and x2 at the x = b − r1 end. b = 100, s = 6, r = 9, r1 = 4.5, t
                        // = 10 and i = 8 give x = 12.8 and x2 = 6.36, so the inner faces are at
                        // h/2 − 12.8 and h/2 − 6.36.
                        double x = t + ddz;
                        double x2 = t - ddz2;
                        this.Ut1 = x;
                        this.Ut2 = x2;

                        h_limiti = h - 2 * (r + x);
                        b_limiti = h - 2 * x;

                        // pt1 is the outer corner (b, −h/2 + x2) and pt_fine the point r1 inside
                        // it. The next three tests place s + max_b beyond b + toll_r, between b −
                        // r1 + toll_r and b + toll_r, or at most b − r1 + toll_r. Exactly one of
                        // them applies.
                        pt1 = new double[2];
                        pt1[0] = b;
                        pt1[1] = -h / 2 + x2;
                        double[] pt_fine = new double[2];
                        pt_fine[0] = b - r1;
                        pt_fine[1] = pt1[1];
                        // Beyond the corner, the list starts at s + max_b. When dh_inf is non-zero
                        // it steps out to b − r1 + toll_r and back to the face, and then pt_fine
                        // follows.
                        if (max_b + s > pt1[0] + toll_r)
                        {
                            pt = new double[2];
                            pt[0] = s + max_b;
                            pt[1] = pt1[1] + dh_inf;
                            arrpt.Add(pt);
                            if (dh_inf != 0)
                            {
                                pt = new double[] { b - r1 + toll_r, pt[1] }; // dalla seconda il toll_r serve sempre
                                arrpt.Add(pt);
                                pt = new double[] { pt[0], pt1[1] };
                                arrpt.Add(pt);
                            }
                            arrpt.Add(pt_fine);
                        }
                        if (max_b + s > pt_fine[0] + toll_r && max_b + s <= pt1[0] + toll_r)
                        {
                            pt = new double[2];
                            pt[0] = s + max_b;
                            pt[1] = pt1[1];
                            arrpt.Add(pt);
                        }
                        if (max_b + s <= pt_fine[0] + toll_r)
                        {
                            pt = new double[2];
                            pt[0] = s + max_b;
                            pt[1] = pt1[1];
                            arrpt.Add(pt);
                        }
                        // The corner chord and the face x = s come next, each kept toll_r away
                        // from the arc of radius r.
                        pt = new double[2];
                        pt[0] = s + r + toll_r;
                        pt[1] = -h / 2 + x;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = -h / 2 + toll_r + x + r;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = h / 2 - toll_r - x - r;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s + r + toll_r;
                        pt[1] = h / 2 - x;
                        arrpt.Add(pt);
                        // The upper end uses the same three-way choice as the lower one, mirrored
                        // in y.
                        if (max_b + s <= pt_fine[0] + toll_r)
                        {
                            pt = new double[2];
                            pt[0] = s + max_b;
                            pt[1] = -pt_fine[1];
                            arrpt.Add(pt);
                        }
                        if (max_b + s > pt_fine[0] + toll_r && max_b + s <= pt1[0] + toll_r)
                        {
                            pt = new double[2];
                            pt[0] = s + max_b;
                            pt[1] = -pt1[1];
                            arrpt.Add(pt);
                        }
                        // Past the corner, the upper end walks out along the face to the corner.
                        // It adds toll_r beyond it when dh_sup is non-zero, rises by dh_sup, and
                        // comes back to x = s + max_b.
                        if (max_b + s > pt1[0] + toll_r)
                        {
                            if (dh_sup != 0)
                            {
                                pt = new double[2];
                                pt[0] = pt_fine[0];
                                pt[1] = -pt_fine[1];
                                arrpt.Add(pt);
                                pt = new double[2];
                                pt[0] = pt1[0];
                                pt[1] = -pt1[1];
                                arrpt.Add(pt);
                                pt = new double[2];
                                pt[0] = pt1[0] + toll_r; // dalla seconda il toll_r serve sempre
                                pt[1] = -pt1[1];
                                arrpt.Add(pt);
                            }
                            pt = new double[2];
                            pt[0] = pt1[0] + toll_r;  // dalla seconda il toll_r serve sempre
                            pt[1] = -pt1[1] + dh_sup;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = s + max_b;
                            pt[1] = -pt1[1] + dh_sup;
                            arrpt.Add(pt);
                        }
                        break;

                    // The L case has no zero check and no default for max_b. A trasl_x of 999
                    // therefore leaves its points unshifted.
                    case "L":
                        pt1 = new double[2];
                        pt1[0] = l1;
                        pt1[1] = s;
                        pt_fine = new double[2];
                        pt_fine[0] = l1 - r1;
                        pt_fine[1] = pt1[1];
                        // pt1 is (l1, s) and pt_fine sits r1 before it. The same three-way test as
                        // in U decides how the list starts along y = s.
                        if (max_b + s > pt1[0] + toll_r)
                        {
                            pt = new double[2];
                            pt[0] = s + max_b;
                            pt[1] = pt1[1] + dh_inf;
                            arrpt.Add(pt);
                            if(dh_inf != 0)
                            {
                                pt = new double[] { l1 + toll_r, pt[1] }; // dalla seconda il toll_r serve sempre
                                arrpt.Add(pt);
                                pt = new double[] { pt[0], pt1[1] };
                                arrpt.Add(pt);
                            }
                            arrpt.Add(pt_fine);
                        }
                        if (max_b + s > pt_fine[0] + toll_r && max_b + s <= pt1[0] + toll_r)
                        {
                            pt = new double[2];
                            pt[0] = s + max_b;
                            pt[1] = pt1[1];
                            arrpt.Add(pt);
                        }
                        if (max_b + s <= pt_fine[0] + toll_r)
                        {
                            pt = new double[2];
                            pt[0] = s + max_b;
                            pt[1] = pt1[1];
                            arrpt.Add(pt);
                        }
                        pt = new double[2];
                        pt[0] = s + r + toll_r;
                        pt[1] = s;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = s + r1 + toll_r;
                        arrpt.Add(pt);
                        // The face x = s ends at height l − s + dh_sup. The last point returns to
                        // the first point's x at that height.
                        double h_limiti_lato_z = l - s + dh_sup;
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = h_limiti_lato_z;
                        arrpt.Add(pt);
                        pt = new double[] { arrpt[0][0], pt[1] };
                        arrpt.Add(pt);
                        break;

                    default:
                        return arrpt;
                }
            }

            catch { }
            //---------------------------------//
            if (trasl_x != 0 && trasl_x != 999)
            {
                foreach (double[] par in arrpt)
                {
                    par[0] = par[0] + trasl_x;
                }
            }
            //---------------------------------//
            return arrpt;
        }

        /// <summary>
        /// Returns {x_min, x_max, y_min, y_max} of a box beside the inner face. HEA gives a/2 to
        /// b/2 and ±(h − 2e)/2; U gives s to b and ±(h/2 − x2), using the same x2 as the outline.
        /// HSA, L, other names and a U with a zero among h, b, s and t give all zeros.
        /// </summary>
        public double[] get_box_interna(string tipoXX)
        {
            if (tipoXX == "") tipoXX = tipi[tipo];
            double h_limiti, b_limiti;
            double[] par = new double[4];
            try
            {
                double a1, e1, h1, x, x2;
                double pend, dz;
                switch (tipoXX)
                {
                    case "HSA":
                    case "L":
                        break;

                    case "HEA":
                        h1 = h - 2 * e;
                        par[0] = a / 2;
                        par[1] = b / 2;
                        par[2] = -h1 / 2;
                        par[3] = h1 / 2;
                        break;

                    case "U":
                        if (h * b * s * t == 0) return par;
                        // Like the other U branches, this overwrites a and e and stores Ut1 and
                        // Ut2 as a side effect.
                        a = s;
                        e = t;
                        h1 = h - 2 * t;
                        pend = b - s - r - r1;
                        dz = pend * this.i / 100;

                        double ddz = (0.5 * b - s - r) * this.i / 100;
                        double ddz2 = (b - r1 - 0.5 * b) * this.i / 100;

                        x = t + ddz;
                        x2 = t - ddz2;

                        this.Ut1 = x;
                        this.Ut2 = x2;
                        //-------
                        par[0] = s;
                        par[1] = b;
                        par[2] = -h / 2 + x2;
                        par[3] = h / 2 - x2;
                        break;

                    default:
                        return par;
                }
            }
            catch { }
            return par;
        }

        /// <summary>
        /// Scans every exterior point and keeps only those on the chosen side. lato_dx 1 keeps x ≥
        /// 0, 0 keeps x ≤ 0, and any other value keeps all; lato_superiore does the same for y.
        /// </summary>
        public double b_lato(int lato_superiore, int lato_dx)
        {
            double rit = 0;
            // lato_dx se = 2 non definito
            foreach (List<double[]> par1 in this.Pline_ext)
            {
                foreach (double[] par in par1)
                {
                    if (lato_dx == 1 && par[0] < 0) continue;
                    if (lato_dx == 0 && par[0] > 0) continue;
                    if (lato_superiore == 1 && par[1] < 0) continue;
                    if (lato_superiore == 0 && par[1] > 0) continue;
                    // The running value takes the largest |x| so far with the sign of the current
                    // point. Points at −50 then 30 give 50, and a later point with x = 0 resets
                    // the value to 0. Arc points count by their stored first two values.
                    rit = Math.Sign(par[0]) * Math.Max(Math.Abs(rit), Math.Abs(par[0]));
                }
            }
            return rit;
        }

        /// <summary>
        /// Finds the top (lato_superiore 1) or bottom (0) y among the exterior points. It then
        /// takes the x span of all points within 1 of that y and returns {width, min_x, max_x}. For
        /// the HEA outline with b = 200 the top gives {200, −100, 100}.
        /// </summary>
        public double[] b_top_bot(int lato_superiore)
        {
            double[] par_rit = new double[3];
            double y = -1;
            int j = 0;
            foreach (List<double[]> par1 in this.Pline_ext)
            {
                foreach (double[] par in par1)
                {
                    // The first point seeds y and only lato_superiore 1 or 0 moves it afterwards.
                    // With no points at all, y stays −1 and the result is all zeros.
                    if (j == 0) { j = 1; y = par[1]; }
                    //---
                    if (lato_superiore == 1 && par[1] > y) y = par[1];
                    if (lato_superiore == 0 && par[1] < y) y = par[1];
                }
            }

            j = 0;
            double min_x = 0, max_x = 0;
            foreach (List<double[]> par1 in this.Pline_ext)
            {
                foreach (double[] par in par1)
                {
                    //----
                    if (Math.Abs(y - par[1]) > 1) continue;
                    //-
                    if (j == 0)
                    {
                        j = 1;
                        min_x = par[0];
                        max_x = par[0];
                    }
                    if (par[0] > max_x) max_x = par[0];
                    if (par[0] < min_x) min_x = par[0];
                }
            }
            double b = max_x - min_x;
            par_rit = new double[3] { b, min_x, max_x };
            return par_rit;
        }

        /// <summary>
        /// Returns the extreme y on the chosen half: the largest |y| among points with y ≥ 0 for 1,
        /// y ≤ 0 for 0, or all points otherwise. −9999 means no point qualified. As in b_lato, a
        /// point with y = 0 resets the value to 0.
        /// </summary>
        public double z_lato(int lato_superiore)
        {
            double rit = -9999;
            foreach (List<double[]> par1 in this.Pline_ext)
            {
                foreach (double[] par in par1)
                {
                    if (lato_superiore == 1 && par[1] < 0) continue;
                    if (lato_superiore == 0 && par[1] > 0) continue;

                    if (rit == -9999) rit = par[1];
                    rit = Math.Sign(par[1]) * Math.Max(Math.Abs(rit), Math.Abs(par[1]));
                }
            }
            return rit;
        }

        /// <summary>
        /// Returns e for HEA and HSA, t for U, and s for both tubes and for the bottom side of an
        /// L, but only when |x_prog| is within half of b or d (within l for L). Any other position
        /// gives 0. Zero parameters, generica, the top side of an L and names not in the switch,
        /// such as IPE, also give 0.
        /// </summary>
        public double spessore_ala_lato(double x_prog, int lato_superiore)
        {
             double rit = 0;
            // This local tipo holds the type name and hides the integer field of the same name.
            string tipo = tipi[this.tipo];
            //-------
            double h_limiti, b_limiti;
            try
            {
                switch (tipo)
                {
                    case "HEA":
                        if (h * b * a * e * r == 0) return 0;
                        h_limiti = h - 2 * (r + e);
                        if (Math.Abs(x_prog) > b / 2) { rit = 0; break; }
                        rit = e;
                        break;

                    case "HSA":
                        if (h * b * e * b1 * e1 == 0) return 0;
                        // Sets the field r to a, as the other HSA branches do.
                        r = a;
                        h_limiti = h - e - e1;
                        if (Math.Abs(x_prog) > b / 2) { rit = 0; break; }
                        rit = e;
                        break;

                    case "U":
                        if (h * b * s * t == 0) return 0;
                        a = s;
                        e = t;
                        h_limiti = h - 2 * (r + t);
                        if (Math.Abs(x_prog) > b / 2) { rit = 0; break; }
                        rit = t;
                        break;

                    case "TuboT":
                        if (d * s == 0) return 0;
                        if (Math.Abs(x_prog) > d / 2) { rit = 0; break; }
                        rit = s;
                        break;

                    case "TuboR":
                        if (h * b * s == 0) return 0;
                        if (Math.Abs(x_prog) > b / 2) { rit = 0; break; }
                        rit = s;
                        break;

                    case "generica":
                        if (h * b == 0) return 0;
                        rit = 0;
                        break;

                    case "L":
                        if (l * l1 * s == 0) return 0;
                        if (lato_superiore == 1) { rit = 0; break; }
                        if (Math.Abs(x_prog) > l) { rit = 0; break; }
                        rit = s;
                        break;
                }
            }
            catch { return 0; }
            //
            return rit;
        }
        
        /// <summary>
        /// Returns segment end pairs, with each two consecutive entries forming one segment. The
        /// points are taken by fixed index from the first exterior outline, so the result depends
        /// on the point order the builders here produce. L, other names and an empty outline give
        /// an empty list. An index past the outline's end is caught and reported in a message box,
        /// and the segments gathered so far are returned.
        /// </summary>
        public List<double[]> get_lines_appoggio_interno(string tipoXX)
        {
            if (tipoXX == "") tipoXX = tipi[tipo];
           
            List<double[]> retPar = new List<double[]>();
            if (Pline_ext.Count == 0) return retPar;
            List<double[]> arrPt = Pline_ext[0];
            //
            double[] pt, pt_fin;
            //-------
            try
            {
                switch (tipoXX)
                {
                    case "L":   
                        break;
                    // In the HEA outline, points 3 and 4 are (−a/2 − r, b_limiti/2) and (−b/2,
                    // b_limiti/2). Negating both coordinates gives the lower inner face on the
                    // right. Points 0 and 1 with x negated give the face x = a/2 between the arcs.
                    // Points 3 and 4 with only x negated give the upper inner face.
                    case "HEA":
                        pt = new double[2] { -arrPt[3][0], -arrPt[3][1] };
                        pt_fin = new double[2] { -arrPt[4][0], -arrPt[4][1] };
                        retPar.Add(pt);
                        retPar.Add(pt_fin);
                        pt = new double[2] { -arrPt[0][0], arrPt[0][1] };
                        pt_fin = new double[2] { -arrPt[1][0], arrPt[1][1] };
                        retPar.Add(pt);
                        retPar.Add(pt_fin);
                        pt = new double[2] { -arrPt[3][0], arrPt[3][1] };
                        pt_fin = new double[2] { -arrPt[4][0], arrPt[4][1] };
                        retPar.Add(pt);
                        retPar.Add(pt_fin);
                        break;
                    case "HSA":
                         pt = new double[2] { -arrPt[3][0], -arrPt[3][1] };
                        pt_fin = new double[2] { -arrPt[4][0], -arrPt[4][1] };
                        retPar.Add(pt);
                        retPar.Add(pt_fin);
                        pt = new double[2] { -arrPt[0][0], arrPt[0][1] };
                        pt_fin = new double[2] { -arrPt[1][0], arrPt[1][1] };
                        retPar.Add(pt);
                        retPar.Add(pt_fin);
                        pt = new double[2] { -arrPt[3][0], arrPt[3][1] };
                        pt_fin = new double[2] { -arrPt[4][0], arrPt[4][1] };
                        retPar.Add(pt);
                        retPar.Add(pt_fin);
                        break;
                    // In the U outline, 11 and 12 are the lower inner face, 9 and 8 the face x = s
                    // from bottom to top, and 6 and 5 the upper inner face. Each face is listed
                    // from x = s outwards.
                    case "U":
                        pt = new double[2] { arrPt[11][0], arrPt[11][1] };
                        pt_fin = new double[2] { arrPt[12][0], arrPt[12][1] };
                        retPar.Add(pt);
                        retPar.Add(pt_fin);
                        pt = new double[2] { arrPt[9][0], arrPt[9][1] };
                        pt_fin = new double[2] { arrPt[8][0], arrPt[8][1] };
                        retPar.Add(pt);
                        retPar.Add(pt_fin);
                        pt = new double[2] { arrPt[6][0], arrPt[6][1] };
                        pt_fin = new double[2] { arrPt[5][0], arrPt[5][1] };
                        retPar.Add(pt);
                        retPar.Add(pt_fin);
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile definire il perimentro interno della sezione:\n\n"+ ex.Message, "dati sezione", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            return retPar;
        }
        //-------------
        /// <returns>nell'ordine: thAnima, x_min_anima, x_max_anima</returns>
        public double[] spessore_anima(int iopt_includeR)
        {
            // The local tipo holds the type name. "HSD" is read as HSA and the IPE index as HEA.
            // The result is {width, x_min, x_max}: centred on x = 0 for HEA, HSA and the tubes,
            // and starting at x = 0 for U and L.
            string tipo = tipi[this.tipo];
            // retMin is all zeros. It is returned for zero parameters, generica, names not in the
            // switch and exceptions.
            double[] retMin = new double[3];
            double anima_x_lim = 0;
            //-------
            if (tipo == "HSD") tipo = "HSA";
            if (tipi[this.tipo] == "IPE" ) tipo = "HEA";
            //----
            try
            {
                switch (tipo)
                {
                    case "HEA":
                        if (h * b * a * e * r == 0) return retMin;
                        double h_limiti;
                        // iopt_includeR adds r on each side. a = 10 and r = 12 give {10, −5, 5}
                        // with 0 and {34, −17, 17} with 1.
                        anima_x_lim = a + 2 * iopt_includeR * r;
                        h_limiti = h - 2 * (r + e);
                        return new double[] { anima_x_lim, -anima_x_lim / 2, anima_x_lim / 2 };

                    case "HSA":
                        if (h * b * e * b1 * e1 == 0) return retMin;
                        // r is set to a first, so with iopt_includeR 1 the width is 3a.
                        r = a;
                        anima_x_lim = a + 2 * iopt_includeR * r;
                        double h_limiti1 = h - e - e1;
                        return new double[] { anima_x_lim, -anima_x_lim / 2, anima_x_lim / 2 };

                    case "U":
                        if (h * b * s * t == 0) return retMin;
                        a = s;
                        e = t;
                        // U and L widen only once, towards the open side: s = 6 and r = 9 give
                        // {15, 0, 15} with iopt_includeR 1.
                        anima_x_lim = a + iopt_includeR * r;
                        return new double[] { anima_x_lim, 0, anima_x_lim };

                    case "TuboT":
                        if (d * s == 0) return retMin;
                        anima_x_lim = s;
                        return new double[] { anima_x_lim, -anima_x_lim / 2, anima_x_lim / 2 };

                    case "TuboR":
                        anima_x_lim = s;
                        return new double[] { anima_x_lim, -anima_x_lim / 2, anima_x_lim / 2 };

                    case "L":
                        if (l * l1 * s == 0) return retMin;
                        anima_x_lim = s + iopt_includeR * r;
                        return new double[] { anima_x_lim, 0, anima_x_lim };

                    case "generica":
                        return retMin;
                }
            }
            catch { return retMin; }
            return retMin;
        }
        
        /// <summary>
        /// True only when there is exactly one exterior outline, no interior outline, and at least
        /// one point with more than three values. The HEA, U and L outlines built here pass. TuboT
        /// fails because its circle has three values, HSA because it has no arc points, and TuboR
        /// because it has no arc points.
        /// </summary>
        public bool bbulge()
        {
            if (this.Pline_ext == null) return false;
            if (this.Pline_int == null) return false;
            if (Pline_int.Count > 0) return false;
            if (this.Pline_ext.Count != 1) return false;
            foreach (double[] par in Pline_ext[0])
            {
                if (par != null)
                    if (par.Length > 3) return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the outlines from the parameters for the current tipo. A log-tagged section
        /// whose first outline has more than five points keeps its outline and returns true, as
        /// does a non-log generica section that already has one. Otherwise both lists are emptied
        /// first, so a false return from a zero check leaves the section without outline.
        /// </summary>
        public bool imposta_Pline()
        {
            //---------
            if (this.tag.EndsWith("log") && this.Pline_ext.Count > 0 && this.Pline_ext[0].Count > 5) return true;
            //---------
            if (tipi[tipo] == "generica" && Pline_ext.Count > 0 && !tag.EndsWith("log")) return true;
            //---------
            this.Pline_ext = new List<List<double[]>>();
            // From here on the lists are new, and a failing zero check below returns false with
            // both lists empty.
            this.Pline_int = new List<List<double[]>>();
            //---------
            if (tag == "newlog" || tag == "log")
            {
                // A log section still at tipo 0 is switched permanently to generica, index 7,
                // which builds a b by h rectangle.
                if (tipo == 0) tipo = 7;
            }

            List<double[]> arrpt;
            double[] pt;
            double h_limiti, b_limiti;
            double pend; double dz;
            int pt_nr; int j;

            // "HSD" is read as HSA and the IPE index builds the HEA outline.
            string sw = tipi[tipo];
            if (sw == "HSD") sw = "HSA";
            if (tipi[tipo] == "IPE") sw = "HEA";
            try
            {
                switch (sw)
                {
                    case ("HEA"):
                        // Builds the same 21-point outline as imposta_sezione_da_xml, but returns
                        // false instead when any of h, b, a, e and r is zero.
                        if (h * b * a * e * r == 0) return false;
                        h_limiti = h - 2 * (r + e);
                        b_limiti = h - 2 * e;
                        //
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        Pline_ext.Add(arrpt);
                        //
                        pt = new double[2];
                        pt[0] = -a / 2;
                        pt[1] = -h_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2;
                        pt[1] = h_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = -a / 2 - r;
                        pt[1] = h_limiti / 2;
                        pt[2] = r;
                        pt[4] = Math.PI / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2 - r;
                        pt[1] = b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2 + r;
                        pt[1] = b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = a / 2 + r;
                        pt[1] = h_limiti / 2;
                        pt[2] = r;
                        pt[3] = Math.PI / 2;
                        pt[4] = Math.PI;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2;
                        pt[1] = h_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2;
                        pt[1] = -h_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = a / 2 + r;
                        pt[1] = -h_limiti / 2;
                        pt[2] = r;
                        pt[3] = Math.PI;
                        pt[4] = Math.PI * 3 / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2 + r;
                        pt[1] = -b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = -b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = -b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2 - r;
                        pt[1] = -b_limiti / 2;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = -a / 2 - r;
                        pt[1] = -h_limiti / 2;
                        pt[2] = r;
                        pt[3] = Math.PI * 3 / 2;
                        pt[4] = Math.PI * 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2;
                        pt[1] = -h_limiti / 2;
                        arrpt.Add(pt);
                        break;

                    case ("HSA"):
                        // Requires h, b, e, b1 and e1 to be non-zero and sets r to a, so a may be
                        // 0 and then the chamfers vanish.
                        if (h * b * e * b1 * e1 == 0) return false;
                        r = a;
                        h_limiti = h - e - e1;
                        b_limiti = h_limiti - 2 * r;
                        //
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        Pline_ext.Add(arrpt);
                        //
                        pt = new double[2];
                        pt[0] = -b1 / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b1 / 2;
                        pt[1] = -h / 2 + e1;
                        arrpt.Add(pt);
                        pt = new double[] { -a / 2 - r, pt[1] };
                        arrpt.Add(pt);
                        pt = new double[] { -a / 2, pt[1] + r };
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2;
                        pt[1] = h / 2 - r - e;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2 - r;
                        pt[1] = h / 2 - e;
                        arrpt.Add(pt);
                        pt = new double[] { -b / 2, pt[1] };
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        //
                        //---asimmetria
                        pt_nr = arrpt.Count;
                        // Same mirror step as in imposta_sezione_da_xml, giving 17 points.
                        j = pt_nr - 1;
                        while (j >= 0)
                        {
                            arrpt.Add(new double[2] { -arrpt[j][0], arrpt[j][1] });
                            j--;
                        }
                        pt = new double[2];
                        pt[0] = -b1 / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        break;

                    // Requires h, b, s and t to be non-zero and also overwrites a and e. The inner
                    // faces use x near the face x = s and x2 near the outer corner, both also
                    // stored in Ut1 and Ut2. With b = 100, s = 6, r = 9, r1 = 4.5, t = 10 and i =
                    // 8 the faces lie 12.8 and 6.36 below the outer edge.
                    case ("U"):
                        if (h * b * s * t == 0) return false;
                        a = s;
                        e = t;
                        h_limiti = h - 2 * (r + t);
                        b_limiti = h - 2 * t;
                        //
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        Pline_ext.Add(arrpt);
                        //
                        double ddz = b - s - r - r1;
                        double dz1 = ddz * this.i / 100;

                        double ddz1 = (0.5 * b - s - r) * this.i / 100;
                        double ddz2 = (b - r1 - 0.5 * b) * this.i / 100;

                        double x = t + ddz1;
                        double x2 = t - ddz2;
                        this.Ut1 = x;
                        this.Ut2 = x2;

                        pt = new double[2];
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b;
                        // These points differ from the XML-built U, which uses t and t − dz
                        // instead of x and x2.
                        pt[1] = h / 2 - x2 + r1;
                        arrpt.Add(pt);
                        pt = new double[] { b - r1, pt[1], -r1, 0, -Math.PI / 2 };
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b - r1;
                        pt[1] = h / 2 - x2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s + r;
                        pt[1] = h / 2 - x;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = s + r;
                        pt[1] = h / 2 - x - r;
                        pt[2] = r;
                        pt[3] = Math.PI / 2;
                        pt[4] = Math.PI;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = h / 2 - x - r;
                        arrpt.Add(pt);
                        //
                        //---asimmetria
                        pt_nr = arrpt.Count;
                        j = pt_nr - 1;
                        // Same mirror rule as before: two-value points get y negated, and arc
                        // points also get π/2 added to both angles. The first point is appended
                        // again to close.
                        while (j >= 0)
                        {
                            double[] par = arrpt[j];
                            if (par.Length == 2)
                                arrpt.Add(new double[] { par[0], -par[1] });
                            if (par.Length == 5)
                                arrpt.Add(new double[] { par[0], -par[1], par[2], par[3] + Math.PI / 2, par[4] + Math.PI / 2 });
                            j--;
                        }
                        pt = new double[2];
                        pt[0] = arrpt[0][0];
                        pt[1] = arrpt[0][1];
                        arrpt.Add(pt);
                        break;

                    case ("TuboT"):
                        // A zero d or s returns false. The circle and optional bore follow the
                        // same rule as in imposta_sezione_da_xml.
                        if (d * s == 0) return false;
                        //
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        Pline_ext.Add(arrpt);
                        pt = new double[3];
                        pt[2] = d / 2;
                        arrpt.Add(pt);
                        if (d - 2 * s > 0)
                        {
                            arrpt = new List<double[]>();
                            pt = new double[3];
                            pt[2] = d / 2 - s;
                            arrpt.Add(pt);
                            Pline_int.Add(arrpt);
                        }
                        break;

                    case ("TuboR"):
                        // A zero h, b or s returns false. Otherwise the result is the same closed
                        // outer and inner rectangles as in imposta_sezione_da_xml.
                        if (h * b * s == 0) return false;
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        Pline_ext.Add(arrpt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        if (b - 2 * s > 0)
                        {
                            arrpt = new List<double[]>();
                            pt = new double[2];
                            pt[0] = -b / 2 + s;
                            pt[1] = -h / 2 + s;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = -b / 2 + s;
                            pt[1] = h / 2 - s;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = b / 2 - s;
                            pt[1] = h / 2 - s;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = b / 2 - s;
                            pt[1] = -h / 2 + s;
                            arrpt.Add(pt);
                            pt = new double[2];
                            pt[0] = -b / 2 + s;
                            pt[1] = -h / 2 + s;
                            arrpt.Add(pt);
                            Pline_int.Add(arrpt);
                        }
                        break;

                    case "generica":
                        // A zero h or b returns false. Otherwise the result is a closed b by h
                        // rectangle centred on the origin.
                        if (h * b == 0) return false;
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        Pline_ext.Add(arrpt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = -b / 2;
                        pt[1] = -h / 2;
                        arrpt.Add(pt);
                        break;      // 5.1 CNR DT 111 09/2011 

                    case "L":
                        // Compared with the L case of imposta_sezione_da_xml, the two outer arc
                        // points carry radius −r1 and the first one sits at (s, l1). The outline
                        // is closed by copying the first point.
                        if (l * l1 * s == 0) return false;
                        Pline_ext = new List<List<double[]>>();
                        Pline_int = new List<List<double[]>>();
                        arrpt = new List<double[]>();
                        Pline_ext.Add(arrpt);
                        pt = new double[2];
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = 0;
                        pt[1] = l1;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s - r1;
                        pt[1] = l1;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = s - 0 * r1;
                        pt[1] = l1 - 0 * r1;
                        pt[2] = -r1;
                        pt[3] = Math.PI / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = l1 - r1;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = s + r;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = s + r;
                        pt[1] = s + r;
                        pt[2] = r;
                        pt[3] = Math.PI;
                        pt[4] = Math.PI * 3 / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = s + r;
                        pt[1] = s;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = l - r1;
                        pt[1] = s;
                        arrpt.Add(pt);
                        pt = new double[5];
                        pt[0] = l - r1;
                        pt[1] = s - r1;
                        pt[2] = -r1;
                        pt[3] = Math.PI / 2;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = l;
                        pt[1] = s - r1;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = l;
                        arrpt.Add(pt);
                        pt = new double[2];
                        pt[0] = arrpt[0][0];
                        pt[1] = arrpt[0][1];
                        arrpt.Add(pt);
                        break;

                    default:
                        return false;
                }
            }//-----------------------------
            catch
            {
            }
            // Exceptions inside the switch are swallowed and true is returned with whatever
            // outline was built up to that point.
            return true;
        }


        //----------------
        /// <summary>
        /// it returns the list of points aside the outside border shape that define the overall section (not the voids inside)
        /// </summary>
        public List<double[]> List_pt_interni(int opt_iniziale)
        {
            // Builds a point list without storing it in Pline_ext. HEA gives eight right-side
            // points, HSA eight points of its left half, and U and L their full closed outlines as
            // imposta_Pline builds them. Other types and zero parameters give an empty list.
            List<double[]> param = new List<double[]>();
            //----
            double[] pt;
            double h_limiti, b_limiti;
            double pend;
            int pt_nr; int j;
            //----
            string sw = tipi[tipo];
            if (sw == "HSD") sw = "HSA";
            if (tipi[tipo] == "IPE") sw = "HEA";
            try
            {
                switch (sw)
                {
                    // Four points run from (b/2, −h/2) to the bottom of the face x = a/2. They are
                    // then repeated in reverse with y negated, ending at (b/2, h/2).
                    case ("HEA"):
                        if (h * b * a * e * r == 0) return param;
                        h_limiti = h - 2 * (r + e);
                        b_limiti = h - 2 * e;
                        //
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = -h / 2;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = -b_limiti / 2;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2 + r;
                        pt[1] = -b_limiti / 2;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = a / 2;
                        pt[1] = -h_limiti / 2;
                        param.Add(pt);
                        pt_nr = param.Count;
                        j = pt_nr - 1;
                        while (j >= 0)
                        {
                            param.Add(new double[] { param[j][0], -param[j][1] });
                            j--;
                        }
                        break;
                    case ("HSA"):
                        if (h * b * e * b1 * e1 == 0) return param;
                        // r is set to a. The list starts at (b/2, −h/2) and continues with the
                        // seven left-half points up to (−b/2, h/2 − e), without mirroring.
                        r = a;
                        h_limiti = h - e - e1;
                        b_limiti = h_limiti - 2 * r;
                        //
                        pt = new double[2];
                        pt[0] = b / 2;
                        pt[1] = -h / 2;
                        param.Add(pt);

                        pt = new double[2];
                        pt[0] = -b1 / 2;
                        pt[1] = -h / 2;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = -b1 / 2;
                        pt[1] = -h / 2 + e1;
                        param.Add(pt);
                        pt = new double[] { -a / 2 - r, pt[1] };
                        param.Add(pt);
                        pt = new double[] { -a / 2, pt[1] + r };
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2;
                        pt[1] = h / 2 - r - e;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = -a / 2 - r;
                        pt[1] = h / 2 - e;
                        param.Add(pt);
                        pt = new double[] { -b / 2, pt[1] };
                        param.Add(pt);
                        break;

                    case ("U"):
                        // This outline is the same as the U outline of imposta_Pline, and a, e,
                        // Ut1 and Ut2 are overwritten in the same way.
                        if (h * b * s * t == 0) return param;
                        a = s;
                        e = t;
                        h_limiti = h - 2 * (r + t);
                        b_limiti = h - 2 * t;
                        pend = b - s - r - r1;
                        double ddz1 = (0.5 * b - s - r) * this.i / 100;
                        double ddz2 = (b - r1 - 0.5 * b) * this.i / 100;
                        double x = t + ddz1;
                        double x2 = t - ddz2;
                        this.Ut1 = x;
                        this.Ut2 = x2;
                        //
                        pt = new double[2];
                        pt[1] = -h / 2;
                        param.Add(pt);
                        pt = new double[2];
                        pt[1] = h / 2;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = b;
                        pt[1] = h / 2;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = b;
                        pt[1] = h / 2 - x2 + r1;
                        param.Add(pt);
                        pt = new double[] { b - r1, pt[1], -r1, 0, -Math.PI / 2 };
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = b - r1;
                        pt[1] = h / 2 - x2;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = s + r;
                        pt[1] = h / 2 - x;
                        param.Add(pt);
                        pt = new double[5];
                        pt[0] = s + r;
                        pt[1] = h / 2 - x - r;
                        pt[2] = r;
                        pt[3] = Math.PI / 2;
                        pt[4] = Math.PI;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = h / 2 - x - r;
                        param.Add(pt);
                        pt_nr = param.Count;
                        j = pt_nr - 1;
                        while (j >= 0)
                        {
                            double[] par = param[j];
                            if (par.Length == 2)
                                param.Add(new double[] { par[0], -par[1] });
                            if (par.Length == 5)
                                param.Add(new double[] { par[0], -par[1], par[2], par[3] + Math.PI / 2, par[4] + Math.PI / 2 });
                            j--;
                        }
                        pt = new double[2];
                        pt[0] = param[0][0];
                        pt[1] = param[0][1];
                        param.Add(pt);
                        break;

                    case ("L"):
                        // This outline is the same 13-point L outline as imposta_Pline builds.
                        if (l * l1 * s == 0) return param;
                        param = new List<double[]>();
                        pt = new double[2];
                        pt[0] = 0;
                        pt[1] = 0;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = 0;
                        pt[1] = l1;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = s - r1;
                        pt[1] = l1;
                        param.Add(pt);
                        pt = new double[5];
                        pt[0] = s - 0*r1;
                        pt[1] = l1 - 0 * r1;
                        pt[2] = -r1;
                        pt[3] = Math.PI / 2;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = l1 - r1;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = s;
                        pt[1] = s + r;
                        param.Add(pt);
                        pt = new double[5];
                        pt[0] = s + r;
                        pt[1] = s + r;
                        pt[2] = r;
                        pt[3] = Math.PI;
                        pt[4] = Math.PI * 3 / 2;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = s + r;
                        pt[1] = s;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = l - r1;
                        pt[1] = s;
                        param.Add(pt);
                        pt = new double[5];
                        pt[0] = l - r1;
                        pt[1] = s - r1;
                        pt[2] = -r1;
                        pt[3] = Math.PI / 2;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = l;
                        pt[1] = s - r1;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = l;
                        param.Add(pt);
                        pt = new double[2];
                        pt[0] = param[0][0];
                        pt[1] = param[0][1];
                        param.Add(pt);
                        break;
                }
            }//-----------------------------
            catch
            {
                // On an exception the points gathered so far are returned.
                return param;
            }
            return param;
        }

        /// <summary>
        /// Applies only to TuboR and returns a 20-slot array. Slot 0 is the class, 1 is ε, 2–5 the
        /// extreme stresses, 6–7 β_x and β_y, 8–10 the limits, 11 the compression flag, and 12–14
        /// ρ, K and K1; unused slots stay 0. Other types, a null soll, or any zero among A, Wx and
        /// Wy return early with class 0, after ε has been filled for the last case.
        /// </summary>
        public double[] alluminio_classe_sezione(double N_N, double Mx_Nmm, double My_Nmm, clSollecitazioneAstaGen soll, int isez, double f0_alluminio)
        {
            int classe = 0;
            double[] retarr = new double[20];
            try
            {
                //
                if (tipi[tipo].ToLower() != "tubor") return retarr;
                if (soll == null) return retarr;
                double N = N_N;
                double Mx = Mx_Nmm;
                double My = My_Nmm;
                double epsilon = this.epsilon_alluminio(f0_alluminio);
                retarr[1] = Math.Round(epsilon, 3);
                // When isez is a valid index into soll, its Fz, Mx and My at that index replace
                // the passed values, scaled by 1000, 1,000,000 and 1,000,000. Otherwise N_N,
                // Mx_Nmm and My_Nmm are used as given.
                if (soll != null && isez >= 0 && isez < soll.num_sezioni)
                {
                    N = soll.Fz[isez] * 1000;
                    Mx = soll.Mx[isez] * 1000000;
                    My = soll.My[isez] * 1000000;
                }
                if (A * Wx * Wy == 0) return retarr;

                //-- sforzi
                double sigmaXX_N = this.sigma_N(N);
                // The moment stresses are taken as magnitudes while the axial stress keeps its
                // sign, so the two extremes per direction are |σM| + σN and |σM| − σN.
                double sigmaXX_Mx = Math.Abs(this.sigma_Mx(Mx));
                double sigmaXX_My = Math.Abs(this.sigma_My(My));
                //                                 |+ x1
                //                  y1 +-----------+--+-----------+
                //                                 O
                //
                //                  y2 +-----------+--+-----------+
                //                                 |- x2
                double max_x_SigmaXX = sigmaXX_Mx + sigmaXX_N;
                double min_x_SigmaXX = sigmaXX_Mx - sigmaXX_N;
                double max_y_SigmaXX = sigmaXX_My + sigmaXX_N;
                double min_y_SigmaXX = sigmaXX_My - sigmaXX_N;
                //-- beta
                double MAX_SigmaXX = Math.Max(max_x_SigmaXX, min_x_SigmaXX);
                double MIN_SigmaXX = Math.Min(max_x_SigmaXX, min_x_SigmaXX);
                double MAX_SigmaYY = Math.Max(max_y_SigmaXX, min_y_SigmaXX);
                double MIN_SigmaYY = Math.Min(max_y_SigmaXX, min_y_SigmaXX);

                retarr[2] = Math.Round(MAX_SigmaXX, 3);
                retarr[3] = Math.Round(MIN_SigmaXX, 3);
                retarr[4] = Math.Round(MAX_SigmaYY, 3);
                retarr[5] = Math.Round(MIN_SigmaYY, 3);
                // β is the larger extreme over the smaller one. σN = 10 with σMx = 30 gives 40 and
                // 20, so β_x = 2. σN = 0 gives 30 and 30, so 1. σN = 40 gives 70 and −10, so −7,
                // which later sets slot 11 to 1. A zero smaller extreme gives −999, or 0 when both
                // are zero.
                double beta_x = MAX_SigmaXX / MIN_SigmaXX;
                if (MIN_SigmaXX == 0 && MAX_SigmaXX != 0) beta_x = -999;
                if (MIN_SigmaXX == 0 && MAX_SigmaXX == 0) beta_x = 0;
                //---
                double beta_y = MAX_SigmaYY / MIN_SigmaYY;
                if (MIN_SigmaYY == 0 && MAX_SigmaYY != 0) beta_y = -999;
                if (MIN_SigmaYY == 0 && MAX_SigmaYY == 0) beta_y = 0;
                //
                retarr[6] = Math.Round(beta_x, 3);
                retarr[7] = Math.Round(beta_y, 3);
                //--------- x2
                double beta_x1 = 0;
                double beta_y1 = 0;
                string tipo_el = "";
                if (tipi[tipo].ToLower() == "tubor")
                {
                    tipo_el = "I";
                    // The first ratio uses b − 2s (b − 2t when t is positive) over s. Without My
                    // it is the plain ratio: b = 100 and s = 5 give 90 / 5 = 18, and a zero or
                    // negative s gives 9999.
                    double b_anima = (b - 2 * s);
                    if (t > 0)
                        b_anima = (b - 2 * t);
                    double t_anima = s;
                    if (My == 0)
                    {
                        beta_x1 = b_anima / t_anima;
                        if (t_anima <= 0) beta_x1 = 9999;
                    }
                    else
                    {
                        // With My, β_y is scaled by b_anima / b and turned into a factor 0.7 + 0.3
                        // β1, or 0.8 / (1 − β1) when β1 ≤ −1. β_y = 1, b_anima = 90 and b = 100
                        // give β1 = 0.9, factor 0.97 and 0.97 × 18 = 17.46.
                        double beta1 = beta_y * b_anima / b;
                        double kappa = 0.7 + 0.3 * beta1;
                        if (beta1 <= -1) kappa = 0.8 / (1 - beta1); //taglio
                        beta_x1 = kappa * b_anima / t_anima;
                    }
                    beta_y1 = beta_x1;
                    //--------- y2
                    double h_anima = (h - 2 * s);
                    t_anima = s;
                    if (t > 0)
                        t_anima = t;
                    if (Mx == 0)
                    {
                        beta_x1 = h_anima / t_anima;
                        if (t_anima <= 0) beta_x1 = 9999;
                    }
                    else
                    {
                        double beta1 = beta_x * h_anima / h;
                        double kappa = 0.7 + 0.3 * beta1;
                        if (beta1 <= -1) kappa = 0.8 / (1 - beta1); //taglio
                        beta_x1 = kappa * h_anima / t_anima;
                    }
                    beta_y1 = Math.Max(beta_y1, beta_x1);
                    // With f0 = 250 (ε = 1), classe_aw 0 and saldature 0 the limits are 11, 16 and
                    // 22. A ratio of 18 is then class 3, and slots 12–14 receive {1, 0, 0}.
                    double[] limiti2 = this.classificazione_aw_beta_limits(tipo_el, f0_alluminio);
                    int totalmente_compressa = 0;
                    // A negative β in either direction marks the section as fully compressed,
                    // which changes how aw_get_classe treats ratios below its second limit.
                    if (beta_x < 0.0 || beta_y < 0.0)
                        totalmente_compressa = 1;
                    retarr[8] = Math.Round(limiti2[0], 3);
                    retarr[9] = Math.Round(limiti2[1], 3);
                    retarr[10] = Math.Round(limiti2[2], 3);
                    retarr[11] = totalmente_compressa;
                    classe = this.aw_get_classe(limiti2, beta_y1, totalmente_compressa);
                    double[] par_ro = aw_get_ro_classe_4(classe, beta_y1, f0_alluminio, tipo_el);
                    retarr[12] = Math.Round(par_ro[0], 3);
                    retarr[13] = Math.Round(par_ro[1], 3);
                    retarr[14] = Math.Round(par_ro[2], 3);
                }
            }
            catch (Exception ex)
            {
                
            }
            // The class is written last, so after an exception slot 0 holds 0 while earlier slots
            // keep what they were given.
            retarr[0] = classe;
            return retarr;
        }

        //------------------------
        #region Alluminio
        public double epsilon_alluminio(double f0)
        {
            // f0 ≤ 0 gives 9999. Otherwise the result is √(250 / f0): f0 = 250 gives 1 and f0 =
            // 160 gives 1.25.
            if (f0 <= 0) return 9999;
            return Math.Sqrt(250 / f0);
        }

        /// <summary>
        /// Returns three limits, each a table entry times ε. The 3 × 4 table depends on whether the
        /// upper-cased tipo_elemento contains "I". The column is 2 × classe_aw + saldature and must
        /// be 0 to 3: classe_aw 1 with saldature 1 picks column 3, giving 10, 13.5 and 15 times ε
        /// for "I".
        /// </summary>
        public double[] classificazione_aw_beta_limits(string tipo_elemento, double f0)
        {
            double epsilon = epsilon_alluminio(f0);
            double[] arrRit = new double[3];
            int i = 2 * classe_aw + saldature;
            double[,] arrpar = new double[3, 4];
            if (tipo_elemento.ToUpper().Contains("I"))
            {
                arrpar = new double[,] { { 11, 9, 13, 10 }, { 16, 13, 16.5, 13.5 }, { 22, 18, 18, 15 } };
            }
            else
            {
                arrpar = new double[,] { { 3.0, 2.5, 3.5, 3 }, { 4.5, 4.0, 4.5, 3.5 }, { 6, 5, 5, 4 } };
            }
            for (int j = 0; j < 3; j++)
                arrRit[j] = arrpar[j, i] * epsilon;
            //---
            return arrRit;
        }

        /// <summary>
        /// Any class other than 4 gives {1, 0, 0}. For class 4, K and K1 come from the same column
        /// rule and ρ = K / (β/ε) − K1 / (β/ε)². For "I", column 0 and β/ε = 40 that is 32/40 −
        /// 220/1600 = 0.6625. A zero ε × β replaces the result with 9999.
        /// </summary>
        public double[] aw_get_ro_classe_4(int classe, double beta, double f0, string tipo_elemento)
        {
            if (classe != 4)
                return new double[] { 1, 0, 0 };
            double epsilon = epsilon_alluminio(f0);
            double[] arrRet = new double[3];
            //----------
            double K = 0, K1 = 0;
            int i = 2 * this.classe_aw + this.saldature;
            double[,] par = new double[2, 4];
            if (tipo_elemento.ToUpper().Contains("I"))
            {
                par = new double[,] { { 32.0,29.0,29.0,25 }, { 220, 198, 198, 150 } };
            }
            else
            {
                par = new double[,] { { 10.0,9.0,9.0,8 }, { 24.0, 20, 20, 16 } };
            }
            K =  par[0,i];
            K1= par[1,i];
            //---
            double ro = K / (beta / epsilon) - K1 / Math.Pow(beta / epsilon, 2);
            if (epsilon * beta == 0)
                ro = 9999;


            arrRet = new double[] { ro, K, K1 };
            //----
            return arrRet;
        }

        /// <summary>
        /// A null array, or one with fewer than three limits, gives 0. β above the third limit is
        /// class 4 and above the second is class 3. Below that, a fully compressed section is class
        /// 2, and otherwise the first limit splits 2 from 1. With limits 11, 16 and 22, β = 12
        /// gives 2, β = 8 gives 1 (2 when compressed), and β = 22 exactly gives 3.
        /// </summary>
        public int aw_get_classe(double[] arr_beta, double beta, int sezione_totalmente_compressa)
        {
            if (arr_beta == null) return 0;
            if (arr_beta.Length < 3) return 0;
            //---
            //
            if (beta > arr_beta[2])
                return 4; //Quarta classe
            if (beta > arr_beta[1])
                return 3; //Terza classe
                          //se tutta la sezione lavora a compressione il valore soglia è 9
            if (sezione_totalmente_compressa == 1)
            {
                return 2; //Seconda classe
            }
            if (beta > arr_beta[0])
                return 2; //Seconda classe
            return 1; //Prima classe
        }

        //--
        public double sigma_N(double N_N)
        {
            // The division is done first. A zero or negative A with a non-zero force returns
            // 999999, a positive A returns N/A, and A = 0 with zero force returns the NaN from
            // 0/0.
            double rit = N_N / A;
            if (A <= 0 && N_N !=0 )
                return 999999;
            return rit;
        }
        public double sigma_Mx(double Mx_Nmm)
        {
            // Same rule with Wx and the moment.
            double rit = Mx_Nmm / Wx;
            if (Wx <= 0 && Mx_Nmm != 0)
                return 999999;
            return rit;
        }
        public double sigma_My(double My_Nmm)
        {
            // Same rule with Wy and the moment.
            double rit = My_Nmm / Wy;
            if (Wy <= 0 && My_Nmm != 0) 
                return 999999;
            return rit;
        }
        #endregion

        /// <summary>
        /// in input ritorna un oggetto xml con i dati della sezione
        /// </summary>
        /// <returns></returns>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // Creates a "sezione" element in xDoc without appending it, so the caller places it.
            // Every value is an attribute except the Klg and Alg children and one Pline_ext or
            // Pline_int child per outline. tipo is written as its index, the form xml_read parses.
            XmlNode xSezTask = xDoc.CreateElement("sezione");

            ((XmlElement)xSezTask).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)xSezTask).SetAttribute("id", this.id);
            ((XmlElement)xSezTask).SetAttribute("nome", this.nome);
            ((XmlElement)xSezTask).SetAttribute("descrizione", this.descrizione);
            ((XmlElement)xSezTask).SetAttribute("tipologia", this.tipologia);
            ((XmlElement)xSezTask).SetAttribute("tipo", this.tipo.ToString());
            ((XmlElement)xSezTask).SetAttribute("tag", this.tag);
            ((XmlElement)xSezTask).SetAttribute("dxf_file", this.dxf_file);
            ((XmlElement)xSezTask).SetAttribute("saldature", this.saldature.ToString());
            ((XmlElement)xSezTask).SetAttribute("classe_aw", this.classe_aw.ToString());

            // Numbers are written with ToString() and no format provider, so their decimal
            // separator follows the current culture.
            XmlNode xKlg = xDoc.CreateElement("Klg");
            ((XmlElement)xKlg).SetAttribute("kcsec", this.log_Kc_sec.ToString());
            ((XmlElement)xKlg).SetAttribute("ktsec", this.log_Kt_sec.ToString());
            ((XmlElement)xKlg).SetAttribute("ksld", this.log_K_sld.ToString());
            xSezTask.AppendChild(xKlg);

            xKlg = xDoc.CreateElement("Alg");
            ((XmlElement)xKlg).SetAttribute("Acomp", this.log_Acomp.ToString());
            ((XmlElement)xKlg).SetAttribute("Aroll", this.log_Aroll.ToString());
            ((XmlElement)xKlg).SetAttribute("Atag", this.log_Atag.ToString());
            xSezTask.AppendChild(xKlg);

            ((XmlElement)xSezTask).SetAttribute("h", this.h.ToString());
            ((XmlElement)xSezTask).SetAttribute("b", this.b.ToString());
            ((XmlElement)xSezTask).SetAttribute("a", this.a.ToString());
            ((XmlElement)xSezTask).SetAttribute("e", this.e.ToString());
            ((XmlElement)xSezTask).SetAttribute("r", this.r.ToString());
            ((XmlElement)xSezTask).SetAttribute("b1", this.b1.ToString());
            ((XmlElement)xSezTask).SetAttribute("e1", this.e1.ToString());
            ((XmlElement)xSezTask).SetAttribute("d", this.d.ToString());
            ((XmlElement)xSezTask).SetAttribute("s", this.s.ToString());
            ((XmlElement)xSezTask).SetAttribute("t", this.t.ToString());
            ((XmlElement)xSezTask).SetAttribute("r1", this.r1.ToString());
            ((XmlElement)xSezTask).SetAttribute("l", this.l.ToString());
            ((XmlElement)xSezTask).SetAttribute("l1", this.l1.ToString());
            ((XmlElement)xSezTask).SetAttribute("i", this.i.ToString());
            ((XmlElement)xSezTask).SetAttribute("d1", this.d1.ToString());
            ((XmlElement)xSezTask).SetAttribute("A", this.A.ToString());
            ((XmlElement)xSezTask).SetAttribute("Ax", this.Ax.ToString());
            ((XmlElement)xSezTask).SetAttribute("Ay", this.Ay.ToString());
            ((XmlElement)xSezTask).SetAttribute("U", this.U.ToString());
            ((XmlElement)xSezTask).SetAttribute("Jx", this.Jx.ToString());
            ((XmlElement)xSezTask).SetAttribute("Jy", this.Jy.ToString());
            ((XmlElement)xSezTask).SetAttribute("Jt", this.Jt.ToString());
            ((XmlElement)xSezTask).SetAttribute("Wx", this.Wx.ToString());
            ((XmlElement)xSezTask).SetAttribute("Wy", this.Wy.ToString());
            ((XmlElement)xSezTask).SetAttribute("Wt", this.Wt.ToString());
            ((XmlElement)xSezTask).SetAttribute("ix", this.ix.ToString());
            ((XmlElement)xSezTask).SetAttribute("iy", this.iy.ToString());
            ((XmlElement)xSezTask).SetAttribute("Wx_pl", this.Wx_pl.ToString());
            ((XmlElement)xSezTask).SetAttribute("Wy_pl", this.Wy_pl.ToString());
            ((XmlElement)xSezTask).SetAttribute("Wt_pl", this.Wt_pl.ToString());
            ((XmlElement)xSezTask).SetAttribute("Ax_pl", this.Ax_pl.ToString());
            ((XmlElement)xSezTask).SetAttribute("Ay_pl", this.Ay_pl.ToString());
            ((XmlElement)xSezTask).SetAttribute("Iw", this.Iw.ToString());
            ((XmlElement)xSezTask).SetAttribute("Aeff", this.Aeff.ToString());
            ((XmlElement)xSezTask).SetAttribute("Axeff", this.Axeff.ToString());
            ((XmlElement)xSezTask).SetAttribute("Ayeff", this.Ayeff.ToString());
            ((XmlElement)xSezTask).SetAttribute("Jxeff", this.Jxeff.ToString());
            ((XmlElement)xSezTask).SetAttribute("Jyeff", this.Jyeff.ToString());
            ((XmlElement)xSezTask).SetAttribute("Jteff", this.Jteff.ToString());
            ((XmlElement)xSezTask).SetAttribute("Wxeff", this.Wxeff.ToString());
            ((XmlElement)xSezTask).SetAttribute("Wyeff", this.Wyeff.ToString());
            ((XmlElement)xSezTask).SetAttribute("Wteff", this.Wteff.ToString());

            ((XmlElement)xSezTask).SetAttribute("Lb_eff", this.Lb_eff.ToString());
            ((XmlElement)xSezTask).SetAttribute("Lh_eff", this.Lh_eff.ToString());
            ((XmlElement)xSezTask).SetAttribute("tb_eff", this.tb_eff.ToString());
            ((XmlElement)xSezTask).SetAttribute("th_eff", this.th_eff.ToString());
            //--Write the Pline with Bulges----------
            string istr;
            {
                XmlNode xP, xN;
                // Each outline becomes one element marked um = "mm", even an empty outline. Each
                // point with at least two values becomes a pto child whose arr attribute holds the
                // whole array as text from Array_to_string, so circle and arc values are kept.
                foreach (List<double[]> Pline in this.Pline_ext)
                {
                    xP = xDoc.CreateElement("Pline_ext");
                    ((XmlElement)xP).SetAttribute("um", "mm");
                    xSezTask.AppendChild(xP);
                    foreach (double[] pto in Pline)
                    {
                        if (pto.Length < 2) continue;
                        xN = xDoc.CreateElement("pto");
                        xP.AppendChild(xN);
                        istr = clFunctionsGen.Array_to_string(pto, "db");
                        ((XmlElement)xN).SetAttribute("arr", istr);
                    }
                }
            }
            ((XmlElement)xSezTask).SetAttribute("lmla", this.log_mat_legno_ammessi);
            //----------
            {
                XmlNode xP, xN;
                // Interior outlines are written with the same layout under Pline_int.
                foreach (List<double[]> Pline in this.Pline_int)
                {
                    xP = xDoc.CreateElement("Pline_int");
                    ((XmlElement)xP).SetAttribute("um", "mm");
                    xSezTask.AppendChild(xP);
                    foreach (double[] pto in Pline)
                    {
                        if (pto.Length < 2) continue;
                        xN = xDoc.CreateElement("pto");
                        xP.AppendChild(xN);
                        istr = clFunctionsGen.Array_to_string(pto, "db");
                        ((XmlElement)xN).SetAttribute("arr", istr);
                    }
                }
            }

            return xSezTask;
        }

        public void xml_read(XmlNode xN)
        {
            // Each attribute that is present overwrites its field, and absent ones leave the field
            // as it was. Pline_ext and Pline_int are the exception: they are always replaced, even
            // by empty lists. If reading a field throws, most fields show a message box and carry
            // on, while dxf_file, classe_aw, saldature and the computed values from A onwards fail
            // silently.
            string st = "";
            #region nuova cosa
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            //
            if (xN.Attributes.GetNamedItem("nome") != null)
            {
                try
                {
                    this.nome = xN.Attributes.GetNamedItem("nome").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            //
            if (xN.Attributes.GetNamedItem("tag") != null)
            {
                try
                {
                    this.tag = xN.Attributes.GetNamedItem("tag").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            //
            if (xN.Attributes.GetNamedItem("id") != null)
            {
                try
                {
                    this.id = xN.Attributes.GetNamedItem("id").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("dxf_file") != null)
            {
                try
                {
                    this.dxf_file = xN.Attributes.GetNamedItem("dxf_file").Value;
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("lmla") != null)
            {
                try
                {
                    log_mat_legno_ammessi = xN.Attributes.GetNamedItem("lmla").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //
            if (xN.Attributes.GetNamedItem("tipo") != null)
            {
                try
                {
                    // tipo is parsed as an integer index into tipi, the form xml_write produces.
                    // Later code indexes tipi with it unchecked.
                    this.tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("tipologia") != null)
            {
                try
                {
                    this.tipologia = xN.Attributes.GetNamedItem("tipologia").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }


            if (xN.Attributes.GetNamedItem("classe_aw") != null)
            {
                try
                {
                    this.classe_aw = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("classe_aw").Value);
                }
                catch (Exception ex)
                {
                }
            }
            //
            if (xN.Attributes.GetNamedItem("saldature") != null)
            {
                try
                {
                    this.saldature = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("saldature").Value);
                }
                catch (Exception ex)
                {
                }
            }
            //---- 
            XmlNode xSez;
            //
            xSez = xN.SelectSingleNode("Klg");
            // The Klg and Alg factors are read only when those child elements exist. Otherwise
            // they keep their values.
            if (xSez != null)
            {
                if (xSez.Attributes.GetNamedItem("ktsec") != null)
                {
                    try
                    {
                        this.log_Kt_sec = clFunctionsGen.func_converti_string_to_db(xSez.Attributes.GetNamedItem("ktsec").Value);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                //
                if (xSez.Attributes.GetNamedItem("kcsec") != null)
                {
                    try
                    {
                        this.log_Kc_sec = clFunctionsGen.func_converti_string_to_db(xSez.Attributes.GetNamedItem("kcsec").Value);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                //
                if (xSez.Attributes.GetNamedItem("ksld") != null)
                {
                    try
                    {
                        this.log_K_sld = clFunctionsGen.func_converti_string_to_db(xSez.Attributes.GetNamedItem("ksld").Value);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
            }
            //---- 
            xSez = xN.SelectSingleNode("Alg");
            if (xSez != null)
            {
                if (xSez.Attributes.GetNamedItem("Acomp") != null)
                {
                    try
                    {
                        this.log_Acomp = clFunctionsGen.func_converti_string_to_db(xSez.Attributes.GetNamedItem("Acomp").Value);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                //
                if (xSez.Attributes.GetNamedItem("Aroll") != null)
                {
                    try
                    {
                        this.log_Aroll = clFunctionsGen.func_converti_string_to_db(xSez.Attributes.GetNamedItem("Aroll").Value);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                //
                if (xSez.Attributes.GetNamedItem("Atag") != null)
                {
                    try
                    {
                        this.log_Atag = clFunctionsGen.func_converti_string_to_db(xSez.Attributes.GetNamedItem("Atag").Value);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
            }
            //---- 
            if (xN.Attributes.GetNamedItem("h") != null)
            {
                try
                {
                    // From here each parameter that is present replaces its field. Parameters not
                    // written, for example by older or hand-made XML, keep the values the section
                    // already had.
                    this.h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("b") != null)
            {
                try
                {
                    this.b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("b").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("a") != null)
            {
                try
                {
                    this.a = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("a").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("e") != null)
            {
                try
                {
                    this.e = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("e").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("r") != null)
            {
                try
                {
                    this.r = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("r").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("b1") != null)
            {
                try
                {
                    this.b1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("b1").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("e1") != null)
            {
                try
                {
                    this.e1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("e1").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("d") != null)
            {
                try
                {
                    this.d = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("d").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("s") != null)
            {
                try
                {
                    this.s = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("s").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("t") != null)
            {
                try
                {
                    this.t = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("t").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("r1") != null)
            {
                try
                {
                    this.r1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("r1").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("l") != null)
            {
                try
                {
                    this.l = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("l").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("l1") != null)
            {
                try
                {
                    this.l1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("l1").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("i") != null)
            {
                try
                {
                    this.i = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("i").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("d1") != null)
            {
                try
                {
                    this.d1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("d1").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sezione.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //---
            //
            if (xN.Attributes.GetNamedItem("A") != null)
            {
                try
                {
                    // The computed values are taken as stored. Unlike imposta_sezione_da_xml, no
                    // unit factor is applied.
                    this.A = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("A").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Ax") != null)
            {
                try
                {
                    this.Ax = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Ax").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Ay") != null)
            {
                try
                {
                    this.Ay = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Ay").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("U") != null)
            {
                try
                {
                    this.U = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("U").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Jx") != null)
            {
                try
                {
                    this.Jx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Jx").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Jy") != null)
            {
                try
                {
                    this.Jy = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Jy").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Jt") != null)
            {
                try
                {
                    this.Jt = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Jt").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Wx") != null)
            {
                try
                {
                    this.Wx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Wx").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Wy") != null)
            {
                try
                {
                    this.Wy = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Wy").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Wt") != null)
            {
                try
                {
                    this.Wt = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Wt").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("ix") != null)
            {
                try
                {
                    this.ix = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ix").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("iy") != null)
            {
                try
                {
                    this.iy = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("iy").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Wx_pl") != null)
            {
                try
                {
                    this.Wx_pl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Wx_pl").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Wy_pl") != null)
            {
                try
                {
                    this.Wy_pl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Wy_pl").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Wt_pl") != null)
            {
                try
                {
                    this.Wt_pl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Wt_pl").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Ax_pl") != null)
            {
                try
                {
                    this.Ax_pl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Ax_pl").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Ay_pl") != null)
            {
                try
                {
                    this.Ay_pl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Ay_pl").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Iw") != null)
            {
                try
                {
                    this.Iw = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Iw").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Aeff") != null)
            {
                try
                {
                    this.Aeff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Aeff").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Axeff") != null)
            {
                try
                {
                    this.Axeff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Axeff").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Ayeff") != null)
            {
                try
                {
                    this.Ayeff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Ayeff").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Jxeff") != null)
            {
                try
                {
                    this.Jxeff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Jxeff").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Jyeff") != null)
            {
                try
                {
                    this.Jyeff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Jyeff").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Jteff") != null)
            {
                try
                {
                    this.Jteff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Jteff").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Wxeff") != null)
            {
                try
                {
                    this.Wxeff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Wxeff").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Wyeff") != null)
            {
                try
                {
                    this.Wyeff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Wyeff").Value);
                }
                catch (Exception ex)
                {
                }
            }

            if (xN.Attributes.GetNamedItem("Wteff") != null)
            {
                try
                {
                    this.Wteff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Wteff").Value);
                }
                catch (Exception ex)
                {
                }
            }
            if (xN.Attributes.GetNamedItem("Lb_eff") != null)
            {
                try
                {
                    this.Lb_eff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Lb_eff").Value);
                }
                catch (Exception ex)
                {
                }
            }
            if (xN.Attributes.GetNamedItem("Lh_eff") != null)
            {
                try
                {
                    this.Lh_eff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Lh_eff").Value);
                }
                catch (Exception ex)
                {
                }
            }
            if (xN.Attributes.GetNamedItem("tb_eff") != null)
            {
                try
                {
                    this.tb_eff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tb_eff").Value);
                }
                catch (Exception ex)
                {
                }
            }
            if (xN.Attributes.GetNamedItem("th_eff") != null)
            {
                try
                {
                    this.th_eff = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("th_eff").Value);
                }
                catch (Exception ex)
                {
                }
            }
            //
            if (xN.SelectSingleNode("descrizione") != null)
                descrizione = xN.SelectSingleNode("descrizione").InnerText;
            // Child elements named descrizione, tipologia, nome, tag and id are read after the
            // attributes, so they take precedence when both are present. A resulting tag of "log"
            // then forces tipo to 7, generica, whatever the tipo attribute said.
            if (xN.SelectSingleNode("tipologia") != null)
                tipologia = xN.SelectSingleNode("tipologia").InnerText;
            if (xN.SelectSingleNode("nome") != null)
                nome = xN.SelectSingleNode("nome").InnerText;
            if (xN.SelectSingleNode("tag") != null)
                tag = xN.SelectSingleNode("tag").InnerText;
            if (xN.SelectSingleNode("id") != null)
                id = xN.SelectSingleNode("id").InnerText;
            //
            if (this.tag == "log")
                this.tipo = 7;
            //

            this.Pline_ext = new List<List<double[]>>();
            //
            List<double[]> lpt;
            double[] pt;
            double x_0, y_0;
            // Each Pline_ext element adds an outline even if none of its points is usable. A pto
            // with arr is parsed with the '|' character array and kept only with at least two
            // values. A pto without arr needs both X and Y and otherwise is skipped.
            foreach (XmlNode xPline in xN.SelectNodes("Pline_ext"))
            {
                lpt = new List<double[]>();
                foreach (XmlNode xpt in xPline.SelectNodes("pto"))
                {
                    if (xpt.Attributes.GetNamedItem("arr") != null)
                    {
                        st = xpt.Attributes.GetNamedItem("arr").Value; ;
                        // A null result or fewer than two values skips the point without stopping
                        // the outline.
                        pt = clFunctionsGen.Array_db_from_str(st, new char[] { '|' });
                        if (pt == null) continue;
                        if (pt.Length < 2) continue;
                        lpt.Add(pt);
                        continue;
                    }
                    if (xpt.Attributes.GetNamedItem("X") != null
                        && xpt.Attributes.GetNamedItem("Y") != null)
                    {
                        x_0 = clFunctionsGen.func_converti_string_to_db(xpt.Attributes.GetNamedItem("X").Value);
                        y_0 = clFunctionsGen.func_converti_string_to_db(xpt.Attributes.GetNamedItem("Y").Value);
                        lpt.Add(new double[] { x_0, y_0 });
                    }
                }
                // The outline is added even when empty, which keeps the outline count equal to the
                // number of elements.
                this.Pline_ext.Add(lpt);
            }
            this.Pline_int = new List<List<double[]>>();
            // Interior outlines follow the same rules as the exterior ones.
            foreach (XmlNode xPline in xN.SelectNodes("Pline_int"))
            {
                lpt = new List<double[]>();
                foreach (XmlNode xpt in xPline.SelectNodes("pto"))
                {
                    if (xpt.Attributes.GetNamedItem("arr") != null)
                    {
                        st = xpt.Attributes.GetNamedItem("arr").Value; ;
                        pt = clFunctionsGen.Array_db_from_str(st, new char[] { '|' });
                        if (pt == null) continue;
                        if (pt.Length < 2) continue;
                        lpt.Add(pt);
                        continue;
                    }
                    if (xpt.Attributes.GetNamedItem("X") != null
                        && xpt.Attributes.GetNamedItem("Y") != null)
                    {
                        x_0 = clFunctionsGen.func_converti_string_to_db(xpt.Attributes.GetNamedItem("X").Value);
                        y_0 = clFunctionsGen.func_converti_string_to_db(xpt.Attributes.GetNamedItem("Y").Value);
                        lpt.Add(new double[] { x_0, y_0 });
                    }
                }
                this.Pline_int.Add(lpt);
            }

            #endregion
        }
    }
}
