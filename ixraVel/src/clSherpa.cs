/*
 * Models one concealed connector between a main and a secondary timber member and works out its
 * characteristic resistances. imposta is the central step: from tipo, nType and ndim it rebuilds
 * the size list, screw groups, plates and minimum distances. It fills the resistances from
 * built-in per-length tables, from UVT_Rk.dat, or, through the two LockT_Midi readers, from a
 * supplier table that is cached per element together with a warning file. calcola_resistenze_k
 * then picks the solid-timber or glulam values and applies eccentricity reductions.
 * verifica_distanze checks the plates against both members and sets screw ductility, and
 * report_verifica checks service class and strength. All state sits in public fields that these
 * methods share, so the choices and beam data must be set before imposta, and imposta must run
 * before the calculation and checks; xml_read restores the saved choices and calls imposta to
 * rebuild everything else.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using MessageBox = System.Windows.Forms.MessageBox;
using System.Linq;

namespace ixraVel
{
    /// <summary>
    /// Holds one concealed aluminium beam connector: the chosen family (tipo), size (nType/type)
    /// and length index (ndim), the two timbers it joins, the four screw groups and two plates, and
    /// the characteristic resistances taken from built-in tables or supplier data files.
    /// </summary>
    public class clSherpa
    {
        /// <summary>
        /// Connector number. Every blkname property combines it with num_unione, blk2D_name1
        /// combines it with type and dim, and the xml methods save and restore it.
        /// </summary>
        public int numero = 1;
        public string nome = "connettore SHERPA";
        public string descrizione = "connettore SHERPA";
        /// <summary>
        /// Approval label. verifica_distanze rewrites it from tipo, and for the TIPI.uv_t and
        /// generic families it is left empty after that check.
        /// </summary>
        public string ETA = "ETA-12/0067";
        /// <summary>
        /// Size name that the built-in branches test by exact text or by prefix (XS, S, M, L, XL,
        /// XXL). dim_get_list and series_dim_get_list return an empty list while it is empty, and
        /// the drawing and block names embed it.
        /// </summary>
        public string type ="";
        /// <summary>
        /// Size names for the built-in family, in the same order as the per-size arrays below
        /// (S_tot_arr, screws_d_arr). imposta replaces this list when the family changes.
        /// </summary>
        public string[] types = new string[] { "XS", "S", "M", "L", "XL", "XXL" };
        /// <summary>
        /// Index into types; -1 means no size is chosen. imposta clamps it into 0..types.Length-1,
        /// and for the TIPI.lock_t family the same index selects a row of LockT_Midi_GetList.
        /// </summary>
        public int nType = -1;
        public int esiste = 1;
        public int disegna = 1;
        public int tv = 1;
        /// <summary>
        /// Supplier row code for the TIPI.lock_t family. LockT_Midi_ReadData_from_file sets it from
        /// the list row at nType, and it names both the per-element data file and the warning file.
        /// </summary>
        public string codice = "";
        public string tag = "";

        /// <summary>
        /// Two milling tolerances. xml_write stores them as one "first|second" attribute, and
        /// xml_read splits them again.
        /// </summary>
        public double[] fresatura_toll = new double[] { 2, 2 };
        /// <summary>
        /// Raw text of the "lockstop" column taken from the per-element file; this class stores it
        /// without parsing it further.
        /// </summary>
        public string lockstop = "";
        /// <summary>
        /// Display names indexed by TIPI values; descrizione_by_type appends tipi[tipo] to the
        /// description.
        /// </summary>
        public string[] tipi = new string[] { "SHERPA", "UV-T Rothoblaas", "altro", "LOCK-T Midi - Rothoblaas" };
        public string[] stop_opzioni = new string[] { "vite 45°", "lockstop" };



        /// <summary>
        /// Length index into the per-length tables of imposta and into the list from dim_get_list;
        /// -1 means none. imposta resets it to 0 when it is past the end of that list, and the
        /// TIPI.uv_t path fixes it at 0.
        /// </summary>
        public int ndim =  -1;
        /// <summary>
        /// Total plate thickness per size, indexed by nType in the same order as types. An explicit
        /// S_tot_espl greater than 0 takes precedence over it.
        /// </summary>
        public double[] S_tot_arr = { 12, 12, 14, 18, 20, 20 };
        /// <summary>
        /// Screw diameter per size, in types order. imposta replaces it for TIPI.uv_t and
        /// LockT_Midi_ReadData_from_file sets a single entry. For the other families imposta takes
        /// the array of a freshly built instance, which brings back these initial values.
        /// </summary>
        public double[] screws_d_arr = { 12, 12, 14, 18, 20, 20 };
        /// <summary>
        /// Nailing option: 0 partial, 1 full, in the order of chiodature. The TIPI.uv_t path uses
        /// it as the index into two-element screw-count arrays and to shift the value column read
        /// from UVT_Rk.dat.
        /// </summary>
        public int chiodatura = 1;
        public string[] chiodature = new string[] { "parziale", "totale" };
        /// <summary>
        /// Choices for the 90° screws, indexed by vite_UVT_90. imposta and
        /// LockT_Midi_ReadData_from_file replace the list per family, so a saved index refers to
        /// whichever list is current when imposta runs.
        /// </summary>
        public string[] viti_UVT_90 = new string[] { "HBS 5x50", "HBS 5x60", "HBS 5x70" };
        /// <summary>
        /// Choices for the 45° screws, indexed by vite_UVT_45. They are replaced per family in the
        /// same way as viti_UVT_90.
        /// </summary>
        public string[] viti_UVT_45 = new string[] { "HBS 4x50", "HBS 5x60", "HBS 5x70" };
        /// <summary>
        /// Material label set by imposta from the size name, with a separate label for TIPI.uv_t.
        /// </summary>
        public string materiale = "";
        /// <summary>
        /// Timber-kind label written by calcola_resistenze_k. It stays empty when either member has
        /// no class.
        /// </summary>
        public string tipo_legno = "";
        /// <summary>
        /// Main member. In the per-element reader its tipo distinguishes a beam (0) from a column
        /// (1), and its b, h and L enter the distance checks and the eccentricity.
        /// </summary>
        public clTrave traveM = new clTrave();
        /// <summary>
        /// Secondary member carried by the connector. Its section must contain the side-grain plate
        /// and, for some families, reach bjmin and hjmin.
        /// </summary>
        public clTrave traveS = new clTrave();
        /// <summary>
        /// In imposta the two "moment" groups receive the 90° screw choice and the two "inclined"
        /// groups receive the 45° choice. verifica_distanze derives each group's ductility from its
        /// L and d and from the plate thickness on its side.
        /// </summary>
        public clConnettore conn_side_grain_moment = new clConnettore();
        public clConnettore conn_side_grain_inclined = new clConnettore();
        public clConnettore conn_endgrain_moment = new clConnettore();
        public clConnettore conn_endgrain_inclined = new clConnettore();
        /// <summary>
        /// Plates on the main member (end grain) and on the secondary member (side grain). Their b
        /// and h drive the distance checks; for the built-in family they come from the per-size
        /// tables in imposta.
        /// </summary>
        public clPiastra piastra_end_grain = new clPiastra();
        public clPiastra piastra_side_grain = new clPiastra();
        public double R_smusso = 6;
        /// <summary>
        /// Minimum plate distances in mm. inizializza_data sets them to 0, and the TIPI.sherpa path
        /// then copies these initial values back from a fresh instance. The other families fill
        /// them from their own tables or files.
        /// </summary>
        public double dist_top_min_end = 15;
        public double dist_bot_min_end = 15;
        public double dist_top_min_side = 15;
        public double dist_bot_min_side = 15;
        /// <summary>
        /// Joint number. The block-name properties put it after "u", so blocks belonging to
        /// different joints get different names.
        /// </summary>
        public int num_unione;

        /// <summary>
        /// Lateral minimums. verifica_distanze checks the side value against the secondary beam.
        /// inizializza_data clears dist_lat_min_side but leaves dist_lat_min_end as it was.
        /// </summary>
        public double dist_lat_min_side = 10;
        public double dist_lat_min_end = 10;
        /// <summary>
        /// Milling option. In calcola_resistenze_k any value above 0 removes the half plate
        /// thickness from the eccentricity, and the per-element reader uses it to pick the milled
        /// or unmilled lateral-resistance row.
        /// </summary>
        public int fresatura_opt;
        /// <summary>
        /// 1 when the secondary beam is predrilled. It decides whether the per-element reader takes
        /// the hj/bj rows or the hjs/bjs rows.
        /// </summary>
        public int preforo_S;
        /// <summary>
        /// Family index, compared with the TIPI constants and used to index tipi. imposta rebuilds
        /// types from it, and calcola_resistenze_k applies eccentricity reductions only for
        /// TIPI.sherpa.
        /// </summary>
        public int tipo;
        public int stop_opt;
        /// <summary>
        /// Result of verifica_distanze: -1 before any check, 1 when every distance passes, 0 when
        /// at least one fails. The per-element reader also sets it to 0 when it records warnings.
        /// </summary>
        public int status_verifica_distanze = -1;
        public int status_verifica_resistenze = -1;

        /// <summary>
        /// Length value taken from dim_get_list at index ndim; it appears in the description and in
        /// the drawing and block names. The TIPI.uv_t path sets it to 0.
        /// </summary>
        public int dim;
        /// <summary>
        /// Plate width and height in mm. The TIPI.uv_t path parses them from the size name and the
        /// TIPI.lock_t readers load them from the B and H columns. At the end of imposta the
        /// built-in path copies them from the end-grain plate.
        /// </summary>
        public double B;
        public double H;
        /// <summary>
        /// Explicit total thickness. Any value above 0 overrides the table value in S_tot, and
        /// imposta clears it when the size changes.
        /// </summary>
        public double S_tot_espl;
        /// <summary>
        /// Total plate thickness in effect. calcola_resistenze_k uses half of it in the
        /// eccentricity, and the TIPI.lock_t path splits it equally between the two plates.
        /// </summary>
        public double S_tot;
        /// <summary>
        /// Explicit screw diameter. A value above 0 overrides the per-size value in screws_d, and a
        /// size change clears it.
        /// </summary>
        public double screws_d_espl;
        public double screws_d;
        /// <summary>
        /// Indices of the chosen 90° and 45° screws in viti_UVT_90 and viti_UVT_45. The TIPI.uv_t
        /// path lowers an index that is too large to the last valid one.
        /// </summary>
        public int vite_UVT_90;
        public int vite_UVT_45;

        public int tipo_collegamento; //tipo di bloco di ancoraggio
        public clBloccoAncoraggio ancoraggio;
        /// <summary>
        /// Total plate thickness and tooth thickness from the per-size tables; for the TIPI.lock_t
        /// family both are set equal to S_tot.
        /// </summary>
        public double piastre_s_tot;
        public double piastre_s_dente;
        /// <summary>
        /// Resistances for solid timber (_sw) and glulam (_glt), filled by imposta's tables or by
        /// the per-element reader. calcola_resistenze_k chooses between the two variants from the
        /// member classes.
        /// </summary>
        public double R1k_sw;
        public double R2k_sw;
        public double R45k_sw;
        public double Rtork_sw;
        public double R1k_glt;
        public double R2k_glt;
        /// <summary>
        /// Uplift resistance. The built-in tables give one value per size, while the file-based
        /// paths copy it from Rk_up.
        /// </summary>
        public double R3k;
        public double R45k_glt;
        public double Rtork_glt;
        /// <summary>
        /// Eccentricity parameters from the per-length tables. egrenz is the eccentricity up to
        /// which shear and uplift keep their full value; e2 and e45 set the scale of the shear and
        /// lateral reductions in calcola_resistenze_k.
        /// </summary>
        public double egrenz;
        public double e2;
        public double e45;
        /// <summary>
        /// Eccentricity computed by calcola_resistenze_k from the main beam width, the plate
        /// thickness and the milling option.
        /// </summary>
        public double e;
        /// <summary>
        /// 0 turns on the eccentricity reductions in calcola_resistenze_k; any other value leaves
        /// the selected values unreduced.
        /// </summary>
        public int trave_princ_NoRotaz;
        /// <summary>
        /// Resistances chosen for the current timber classes, before any eccentricity reduction.
        /// </summary>
        public double R1k;
        public double R2k;
        public double R45k;
        public double Rtork;
        /// <summary>
        /// Uplift value read from a file; the file readers copy it into R3k as well.
        /// </summary>
        public double Rk_up;
        /// <summary>
        /// Metal resistances, loaded only by the TIPI.lock_t per-element reader. inizializza_data
        /// clears Rax_steel and Rlat_steel but not Rvk_steel.
        /// </summary>
        public double Rax_steel;
        public double Rlat_steel;
        public double Rvk_steel;
        /// <summary>
        /// Checking values: copies of the selected resistances, divided by the eccentricity factors
        /// when calcola_resistenze_k applies a reduction.
        /// </summary>
        public double R1k_calc;
        public double R2k_calc;
        public double R3k_calc;
        public double R45k_calc;
        public double Rtork_calc;
        /// <summary>
        /// Minimum section sizes: Bhmin for the main member, bjmin and hjmin for the secondary
        /// beam. Besides producing warnings, they also feed the minimum-distance fields.
        /// </summary>
        public double Bhmin;
        public double bjmin;
        public double hjmin;
        public VDProLib5.vdmatrix MatrX;
        public double[] Pins = new double[3];
        /// <summary>
        /// Result of report_verifica and of the per-element reader: -1 unchecked, 1 passed, 0
        /// failed.
        /// </summary>
        public double status_controlli = -1;

        /// <summary>
        /// The drawing file name depends on the family. The built-in family gets a size-group
        /// prefix plus type and dim, for example "130107_Sherpa_M20.dxf" for M with dim 20. The
        /// other two families build the name from B and H, which overwrites the first result.
        /// </summary>
        public string dxf2D_filename
        {
            get
            {
                string nomefile = "1301";
                // Types starting with X or L (XS, XL, XXL, L) use the "08" group; S and M use
                // "07".
                if (type.StartsWith("X") || type.StartsWith("L")) nomefile += "08"; else nomefile += "07";
                nomefile += "_Sherpa_" + type + dim.ToString();
                nomefile += ".dxf";
                
                // B and H are joined through ToString with no separator, so B 40 and H 85 give
                // "UVT4085.dxf". The generic family keeps the built-in name.
                if (tipo == 1) nomefile = "UVT" + B.ToString() + H.ToString() + ".dxf";
                if (tipo == 3) nomefile = "LOCKTMIDI_" + B.ToString() + H.ToString() + ".dxf";

                return nomefile;
            }
            // Assignments are ignored; the name is always recomputed from the current fields, and
            // the same holds for the block-name properties below.
            set
            {

            }
        }
        public string blk2D_name1
        {
            get
            {
                // Spaces are removed from type, and num_unione is not part of this name; for
                // example, type "M", dim 20 and numero 3 give "M_20-3_blk2D_1".
                string nome = type.Replace(" ","");
                nome += "_" +  dim.ToString() +"-"+numero.ToString()+ "_blk2D_1";
               
                  return nome;
            }
            set
            {

            }
        }
        /// <summary>
        /// Block names include both the connector number and the joint number, so two connectors in
        /// different joints never share a block name.
        /// </summary>
        public string blkname3D{
            get
            {
                // For example, numero 2 in joint 5 gives "blksherpa-2-u5_3D". The front, side and
                // dimensioned 2D views use the same stem with their own suffix.
                return "blksherpa-" + numero.ToString() +"-u"+ num_unione.ToString() + "_3D";
            }
            set
            {

            }
        }
        public string blkname_2D_front
        {
            get
            {
                return "blksherpa-" + numero.ToString() + "-u" + num_unione.ToString() + "_2Dfront";
            }
            set
            {

            }
        }
        public string blkname_2D_lat
        {
            get
            {
                return "blksherpa-" + numero.ToString() + "-u" + num_unione.ToString() + "_2Dlat";
            }
            set
            {

            }
        }
        public string blkname_2D_quotata
        {
            get
            {
                return "blksherpa-" + numero.ToString() + "-u" + num_unione.ToString() + "_2D_dim";
            }
            set
            {

            }
        }
        /// <summary>
        /// Rewrites a description so it carries the current family's suffix. It removes the other
        /// families' names from a lower-cased copy and appends this family's name. If the text
        /// already names the family, it is returned unchanged with its original casing.
        /// </summary>
        public string descrizione_by_type(string descr)
        {
            // All matching and removal work on a lower-cased copy, so a rewritten description
            // comes back in lower case except for the appended family name.
            string descrL = descr.ToLower();
                 
            // Each family branch looks for its own name and, when it is missing, strips the names
            // of the other families. A description that ends in another family's name therefore
            // keeps its remaining lower-case words and gets this family's suffix.
            if (tipo ==TIPI.sherpa)
            {
                if (descrL.Contains("sherpa")==false){
                    descrL = descrL.Replace("rothoblaas", "").Replace("uv-t", "").Trim();
                    descrL = descrL.Replace("lock-t", "").Replace("midi - ", "").Trim();
                    descr = descrL + " SHERPA"; return descr;
                }
            }
            if (tipo == TIPI.uv_t)
            {
                if (descrL.Contains("uv-t") == false)
                {
                    descrL = descrL.Replace("sherpa", "").Trim();
                    descrL = descrL.Replace("lock-t", "").Replace("midi - ", "").Trim();
                    descr = descrL + " " + tipi[TIPI.uv_t]; return descr;
                }

            }
            // The test uses the shorter text "lock", so any description that already contains
            // "lock" is returned unchanged.
            if (tipo == TIPI.lock_t)
            {
                if (descrL.Contains("lock") == false)
                {
                    descrL = descrL.Replace("sherpa", "").Trim();
                    descrL = descrL.Replace("rothoblaas", "").Replace("uv-t", "").Trim();
                    descr = descrL + " " + tipi[TIPI.lock_t]; return descr;
                }

            }
            if (tipo ==  TIPI.generic)
            {
                // The generic family only strips the family names and appends nothing.
                if (descrL.Contains("lock") == false)
                {
                    descrL = descrL.Replace("sherpa", "").Trim();
                    descrL = descrL.Replace("rothoblaas", "").Replace("uv-t", "").Trim();
                    descrL = descrL.Replace("lock-t", "").Replace("midi - ", "").Trim();
                    descr = descrL; return descr;
                }

            }

            // This return is also reached when tipo matches none of the TIPI constants, so the
            // input comes back untouched.
            return descr;
        }
        /// <summary>
        /// Returns the lengths available for the current built-in size, in the same order as the
        /// per-ndim tables used in imposta. It returns an empty list when no size is selected.
        /// </summary>
        public List<int> dim_get_list() {
            List<int> dim_list = new List<int>();
            // Placeholder holding a single zero. A type that matches none of the names below, such
            // as a TIPI.uv_t size name, gives the list [0], which imposta turns into dim 0.
            int[] dims = new int[1];
            if (type =="" || nType <0){return dim_list;}
            // Each list has as many entries as imposta's per-length tables for that size (4, 4, 5,
            // 5, 9 and 6). Once imposta has clamped ndim against this list, ndim is valid for
            // those tables too.
            if (type == "XS") dims = new int[] { 5, 10, 15, 20 };
            if (type == "S") dims = new int[] { 5, 10, 15, 20 };
            if (type == "M") dims = new int[] { 15, 20, 25, 30, 40 };
            if (type == "L") dims = new int[] { 30, 40, 50, 60, 80 };
            if (type == "XL") dims = new int[] { 55, 70, 80, 100, 120, 140, 170, 190, 250 };
            if (type == "XXL") dims = new int[] { 170, 190, 220, 250, 280, 300 };
            foreach (int dimm in dims)
            {
                dim_list.Add(dimm);
            }
            return dim_list;                
        }
        /// <summary>
        /// Builds labels such as "20 (30x70)" for the current size, pairing each length with the
        /// plate width b0 and the plate height at the same index.
        /// </summary>
        public List<string> series_dim_get_list() {
            List<string> dim_list = new List<string>();
            double[] hs = new double[1];
            double[] b0s = new double[1];
            double b0 = 0;
            if (nType < 0 || type == ""){return dim_list;}
            // For the UV-T family the single entry comes from parsing the size name, for example
            // "UVT 30x70" gives "30x70". The per-size thickness and screw arrays are reset to
            // one-element values.
            if (tipo == TIPI.uv_t)
            {
                // Only the prefix with its trailing space is removed, so a name of the form "UVT
                // 40x85" splits on 'x' into "40" and "85".
                string DIM = types[nType].Replace("UVT ", "").Trim();
                string[] ss = DIM.Split('x');
                b0 = clFunctionsGen.func_converti_string_to_db(ss[0]);
                if (ss.Length > 0) b0s[0] = clFunctionsGen.func_converti_string_to_db(ss[1]);
                dim_list.Add(b0.ToString()+"x"+ b0s[0].ToString());
                S_tot_arr = new double[] { 16 };
                screws_d_arr = new double[] { 5 };
                return dim_list;
            }

            // b0 is the plate width shared by all lengths of a size, and b0s holds the plate
            // height for each length. For example, M at index 1 gives the label "20 (60x110)".
            if (type ==   "XS") { hs = new double[] { 5, 10, 15, 20 }; b0 = 30; b0s = new double[] { 50, 70, 90, 110 }; }
            if (type ==  "S") { hs = new double[] { 5, 10, 15, 20 }; b0 = 40; b0s = new double[] { 50, 70, 90, 110 }; }
            if (type == "M") { b0 = 60; b0s = new double[] { 90, 110, 130, 150, 170 }; hs = new double[] { 15, 20, 25, 30, 40 }; }
            if (type == "L") { hs = new double[] { 30, 40, 50, 60, 80 }; b0 = 80; b0s = new double[] { 150, 170, 210, 250, 290 }; }
            if (type == "XL") { hs = new double[] { 55, 70, 80, 100, 120, 140, 170, 190, 250 }; b0 = 120; b0s = new double[] { 250, 290, 330, 370, 410, 450, 490, 530, 610 }; }
            if (type == "XXL") { hs = new double[] { 170, 190, 220, 250, 280, 300 }; b0 = 140; b0s = new double[] { 410, 450, 490, 530, 570, 610 }; }
            // hs still has its one-element placeholder when type matched none of the known sizes,
            // so no labels are produced.
            if (hs.Length < 2 ) return dim_list;
            for (int i = 0; i < hs.Length; i++)
            {
                dim_list.Add(hs[i].ToString() + " (" + b0.ToString() + "x" + b0s[i].ToString() + ")");
            }
 
            return dim_list;
        }
        /// <summary>
        /// Clears all resistances, eccentricity limits and minimum distances before a new lookup,
        /// so values from a previous size cannot survive. The four screw groups are also set back
        /// to timber-class type 2.
        /// </summary>
        public void inizializza_data()
        {
            // Not every value is cleared: R1k_calc, Rtork_calc, Rvk_steel, dist_lat_min_end, e and
            // the plate sizes keep their previous values.
            R1k = 0;
            R2k = 0;
            R1k_glt = 0;
            R1k_sw = 0;
            R2k_calc = 0;
            R2k_glt = 0;
            R2k_sw = 0;
            R3k = 0;
            R3k_calc = 0;
            R45k = 0;
            R45k_calc = 0;
            R45k_glt = 0;
            R45k_sw = 0;
            Rlat_steel = 0;
            Rk_up = 0;
            Rtork_glt = 0;
            Rtork_sw = 0;
            Rtork = 0;
            Rax_steel = 0;
            // While the minimum distances are 0, every distance check against them passes, until a
            // family path fills them again.
            dist_bot_min_end = 0;
            dist_bot_min_side = 0;
            dist_lat_min_side = 0;
            dist_top_min_end = 0;
            dist_top_min_side = 0;
            conn_endgrain_inclined.tipo = 2;
            conn_endgrain_moment.tipo = 2;
            conn_side_grain_inclined.tipo = 2;
            conn_side_grain_moment.tipo = 2;
            Bhmin = 0;
            bjmin = 0;
            hjmin = 0;
            e2 = 0;
            egrenz = 0;
            e45 = 0;
        }


        /// <summary>
        /// Lists the LOCK-T Midi rows of the supplier table as pairs of [code, display name]. It
        /// returns an empty list when no file is configured.
        /// </summary>
        public List<string[]> LockT_Midi_GetList()
        {
            string lockTMidiFile = clFunctionExtra.LockTmidi_filedata();
            List<string[]> risultati = new List<string[]>();

            if (lockTMidiFile == "")
            {
                return risultati;
            }
            try
            {
                string strF = "";
                string[] data;
                string[] cols = null;
                string[] values = null;
                int nr_col_B = 0;
                int nr_col_H = 0;
                StreamReader sr = new StreamReader(lockTMidiFile);
                while (true)
                {
                    strF = sr.ReadLine();
                    if (strF == null) break;
                    if (strF == "") continue;
                    // Tabs become semicolons, so tab-separated and semicolon-separated tables
                    // split the same way.
                    strF = strF.Replace("\t", ";");
                    // The first non-empty line is the header. Within columns 1..9 it locates the B
                    // and H columns. A header with fewer than 10 columns ends reading with an
                    // empty list.
                    if (cols == null)
                    {
                        cols = strF.Split(';');
                        if (cols.Length < 10) break;
                        // The search starts at column 1 because column 0 holds the row code. If B
                        // or H is absent, its index stays 0 and that part of the display name is
                        // empty.
                        for (int i = 1; i < 10; i++)
                        {
                            if (cols[i] == "B") nr_col_B = i;
                            if (cols[i] == "H") nr_col_H = i;
                            if (nr_col_B > 0 && nr_col_H > 0) break;
                        }
                        continue;
                    }

                    // The second line holds units. It is kept but not listed.
                    if (values == null) { values = strF.Split(';'); continue; } //jumps line 2
                    // Data rows are trimmed before splitting. Rows with fewer than 10 fields or an
                    // empty code are skipped.
                    data = strF.Trim().Split(';');
                    if (data.Length < 10) continue;
                    if (data[0] == "") continue;
                    // A "LOCKSTOP" row ends the connector section; rows after it are not
                    // connectors.
                    if (data[0] == "LOCKSTOP") break;
                    // The position of each accepted row in the result is the nType index that
                    // LockT_Midi_ReadData_from_file uses. That method applies the same row filters
                    // when it looks up the code, so the two stay aligned.
                    if (!data[0].StartsWith("LOCKT")) continue;
                    
                    string[] str = new string[2];
                    str[0] = data[0].Trim();
                    string stb = "";
                    string sth = "";
                    if (nr_col_B > 0)  stb =  data[nr_col_B]; 
                    if (nr_col_H > 0) sth = data[nr_col_H]; 
                    // When B and H are both empty, the code is used as the display name. Otherwise
                    // the name is built from B and H, for example "LOCK-T Midi EVO 60x200" for a
                    // code containing "EV".
                    if (stb == "" && sth == "")
                    {
                        str[1] = str[0];
                    }
                    else {
                        str[1] = "LOCK-T Midi ";
                        if (str[0].Contains("EV"))  str[1] += "EVO "; 
                        str[1] += stb + "x" +sth;
                    }
                    risultati.Add(str);
                }
                sr.Close();
                sr.Dispose();
            }
            catch (Exception err)
            {
                // A read or parse error is shown in a message box, and the rows collected up to
                // that point are still returned.
                MessageBox.Show("Impossibile leggere i dati di resistenza del connettore UVT " +codice+" : \n" + err.Message, "Rk connettore", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return risultati;
        }
        /// <summary>
        /// Reads the per-element file written by LockT_Midi_ReadData_from_file, one
        /// "name|unit|value" line per column. It fills dimensions, screws, minimum sections and
        /// resistances, and writes section-size warnings to the error file. It returns false only
        /// when the element file does not exist.
        /// </summary>
        public bool LockT_Midi_ReadData_from_file_dett(XmlNode xReport)
        {
            // Both paths are derived from codice, so LockT_Midi_ReadData_from_file must already
            // have set it to the chosen row.
            string elementFile = clFunctionExtra.LockTmidi_ElementData(codice);
            string elementErrFile = clFunctionExtra.LockTmidi_errorfile(codice);
            if (!File.Exists(elementFile)) return false;




            string strF = "";
            // nr_lato counts how many of the two members are C-class timber with fmk of at least
            // 50.
            int nr_lato = 0;
            double val;
            List<string> warnings = new List<string>();

            // Column choice: the glulam values (GL rows) are used unless both timbers are C-class
            // with fmk of at least 50. In that case the C50 rows are used.
            int nr_col_GLT = 1;
            nr_lato = 0;
            if (traveM.legno.classe.StartsWith("C") && traveM.legno.fmk >= 50) nr_lato++;
            if (traveS.legno.classe.StartsWith("C") && traveS.legno.fmk >= 50) nr_lato++;
            if (nr_lato == 2) nr_col_GLT = 0; //lignum su entrambi i lati
            string str1 = "";
            string str2 = "";
            string str3 = "";
            try
            {
                // The old warning file is deleted first, so ListMessErr only shows warnings from
                // this read.
                if (File.Exists(elementErrFile))
                {
                    File.Delete(elementErrFile);
                }

                StreamReader sr = new StreamReader(elementFile);
                while (true)
                {
                    strF = sr.ReadLine();
                    if (strF == null) break;
                    if (strF == "") continue;
                    // Each line is trimmed and its tabs turned into semicolons before the '|'
                    // split. The three fields are the column name, its unit and its value.
                    strF = strF.Trim();
                    strF = strF.Replace("\t", ";");
                    // The per-element file is split on '|', so a line with fewer than three fields
                    // is skipped.
                    string[] valori = strF.Split('|');
                    if (valori.Length < 3) continue;
                    str1 = valori[0].Trim();
                    str2 = valori[1].Trim();
                    str3 = valori[2].Trim();
                    
                    // Lines are handled in file order and each name is tested on its own, so a
                    // later line with the same name overwrites the earlier value.
                    if (str1 == "B") B =clFunctionsGen.func_converti_string_to_db(str3);
                    if (str1 == "H") H =clFunctionsGen.func_converti_string_to_db(str3);
                    if (str1 == "P") S_tot =clFunctionsGen.func_converti_string_to_db(str3);
                    if (str1 == "name" && str3 !="" ) nome = str3; 
                    if (str1 == "screw")
                    {
                        // The "screw" value is read as "<count>x...". The count is split equally
                        // between the end-grain and side-grain groups; for example "8x..." gives 4
                        // each, and an odd count loses one to integer division.
                        string[] spp = str3.Split('x');
                        int nscrew =clFunctionsGen.func_converti_string_to_int(spp[0]);
                        conn_endgrain_moment.numero_elementi = nscrew / 2;
                        conn_side_grain_moment.numero_elementi = nscrew / 2;
                    }
                    if (str1 == "lockstop") lockstop = str3;
                    // cmin sets only the top end-grain minimum; the bottom end-grain minimum comes
                    // from the hj or hjs rows.
                    if (str1 == "cmin") dist_top_min_end =clFunctionsGen.func_converti_string_to_db(str3);
                        
                    // Both moment groups share the same screw type, diameter and length.
                    if (str1 == "viti") { conn_endgrain_moment.vite_tipo = str3; conn_side_grain_moment.vite_tipo = str3; }
                    // "nh" and "nj" set the side and end counts separately. Because "screw" also
                    // sets them, whichever of these lines comes later in the file decides the
                    // final count.
                    if (str1 == "nh") conn_side_grain_moment.numero_elementi =clFunctionsGen.func_converti_string_to_int(str3);
                    if (str1 == "nj") conn_endgrain_moment.numero_elementi =clFunctionsGen.func_converti_string_to_int(str3);
                    if (str1 == "d") { conn_endgrain_moment.d =clFunctionsGen.func_converti_string_to_db(str3); conn_side_grain_moment.d = conn_endgrain_moment.d; }
                    if (str1 == "L") { conn_endgrain_moment.L =clFunctionsGen.func_converti_string_to_db(str3); conn_side_grain_moment.L = conn_endgrain_moment.L; }
                    // Minimum section values depend on whether the main member is a column (tipo
                    // 1) or a beam (tipo 0). Only the matching rows are checked.
                    if (str1 == "Bsp" && traveM.tipo == 1)
                    {
                        // Bsp counts only when the main member is a column (traveM.tipo 1). It
                        // becomes Bhmin and produces a warning when the column is narrower.
                        Bhmin =clFunctionsGen.func_converti_string_to_db(str3);
                        if (traveM.b < Bhmin) warnings.Add("Larghezze del pilastro Bs=" + traveM.b.ToString() + " < Bs,min=" + Bhmin.ToString() + " mm");
                        // Lateral edge distance is taken as half the minimum width minus B. For
                        // example, Bsp 120 with B 40 gives 20.
                        dist_lat_min_side = 0.5 *clFunctionsGen.func_converti_string_to_db(str3) - B;
                    }
                    if (str1 == "Bhp"  && traveM.tipo == 1)
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        if (traveM.h < val) warnings.Add("Altezza della sezione del pilastro Bh=" + traveM.h.ToString() + " < Bh,min=" + val.ToString() + " mm");
                    }
                    if (str1 == "Hh" && traveM.tipo == 0)
                    {
                        Bhmin =clFunctionsGen.func_converti_string_to_db(str3);
                        if (traveM.h < Bhmin) warnings.Add("Altezza della trave portante insufficiente: Bh=" + traveM.h.ToString() + " < Bh,min=" + Bhmin.ToString() + " mm");
                        // The bottom side-grain distance is the minimum height less the plate
                        // height; for example, Hh 240 with H 200 gives 40.
                        dist_bot_min_side = Bhmin - H;
                    }
                    // Bh is compared with the main beam's width only to produce a warning; it
                    // changes no distance.
                    if (str1 == "Bh" && traveM.tipo == 0)
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        if (traveM.b < val) warnings.Add("Larghezza della trave portante insufficiente: Bh=" + traveM.b.ToString() + " < Bh,min=" + val.ToString() + " mm");
                        
                    }

                    // hj/bj apply when the secondary beam is predrilled (preforo_S 1), and hjs/bjs
                    // apply when it is not. For example, bj 100 with B 60 gives a lateral distance
                    // of 20 per side.
                    if (str1 == "hj" && preforo_S == 1) { hjmin =clFunctionsGen.func_converti_string_to_db(str3); dist_bot_min_end = hjmin - H; if (traveS.h < hjmin) warnings.Add("Altezza della trave portata insufficiente: hj=" + traveS.h.ToString() + " < hj,min=" + hjmin.ToString() + " mm (con preforo)"); }
                    if (str1 == "bj" && preforo_S == 1) { bjmin =clFunctionsGen.func_converti_string_to_db(str3); dist_lat_min_end = (bjmin - B) / 2.0; if (traveS.b < bjmin) warnings.Add("Larghezza della trave portata insufficiente: bj=" + traveS.b.ToString() + " < bj,min=" + bjmin.ToString() + " mm (con preforo)"); }

                    if (str1 == "hjs" && preforo_S == 0) { hjmin =clFunctionsGen.func_converti_string_to_db(str3); dist_bot_min_end = hjmin - H; if (traveS.h < hjmin) warnings.Add("Altezza della trave portata insufficiente: hj=" + traveS.h.ToString() + " < hj,min=" + hjmin.ToString() + " mm (senza preforo)"); }
                    if (str1 == "bjs" && preforo_S == 0) { bjmin =clFunctionsGen.func_converti_string_to_db(str3); dist_lat_min_end = (bjmin - B) / 2.0; if (traveS.b < bjmin) warnings.Add("Larghezza della trave portata insufficiente: bj=" + traveS.b.ToString() + " < bj,min=" + bjmin.ToString() + " mm (senza preforo)"); }

                    // The 45° screw line is recognised by its name and a unit field of "tipo". The
                    // first word of the value becomes the screw type, and the whole value goes
                    // into both inclined descriptions.
                    if (str1 == "vite 45" && str2 == "tipo")
                    {
                        conn_endgrain_inclined.vite_tipo = str3.Split(' ')[0];
                        clConnettore vit =clFunctionsGen.connettore_from_descrizione(str3);
                        // When the description cannot be resolved, the inclined groups keep their
                        // earlier d and L.
                        if (vit != null)
                        {
                            conn_endgrain_inclined.d = vit.d;
                            conn_endgrain_inclined.L = vit.L;
                            conn_side_grain_inclined.d = vit.d;
                            conn_side_grain_inclined.L = vit.L;
                        }
                        conn_endgrain_inclined.descrizione = "viti " + str3;
                        conn_side_grain_inclined.descrizione = conn_endgrain_inclined.descrizione;
                    }
                    // The GL and C50 shear rows each fill their own variant field. Only the row
                    // matching nr_col_GLT also sets R2k and R2k_calc.
                    if (str1 == "Rvk,timber" && str2.StartsWith("GL"))
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        R2k_glt = val;
                        if (nr_col_GLT == 1)
                        {
                            R2k = val;
                            R2k_calc = val;
                        }
                        

                    }
                    if (str1 == "Rvk,timber" && str2.StartsWith("C50"))
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        R2k_sw = val;
                        if (nr_col_GLT == 0)
                        {
                            R2k = val;
                            R2k_calc = val;
                        }


                    }
                    // The metal shear resistance has no timber variant and is stored as read.
                    if (str1 == "Rv,k,alu")
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        Rvk_steel = val;
                    }
                    // The uplift value fills Rk_up, R3k and R3k_calc together.
                    if (str1 == "Rup,k,timber")
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        Rk_up = val;
                        R3k = Rk_up;
                        R3k_calc = R3k;
                    }
                    // Lateral resistance is taken from the row that matches both the member kind
                    // (trave or pil) and the milling option. For beams, fresatura_opt above 1
                    // selects the milled row. For columns, options 1 and 3 select it.
                    if (str1 == "Rlat,k,timber" && str2.StartsWith("trave") && traveM.tipo == 0 && str2.Contains("fres") && fresatura_opt > 1)
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        R45k_glt = val;
                        R45k_sw = val;
                        R45k = val;
                        R45k_calc = val;
                    }
                    if (str1 == "Rlat,k,timber" && str2.StartsWith("trave") && traveM.tipo == 0 && !str2.Contains("fres") && fresatura_opt <= 1)
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        R45k_glt = val;
                        R45k_sw = val;
                        R45k = val;
                        R45k_calc = val;
                    }
                    if (str1 == "Rlat,k,timber" && str2.StartsWith("pil") && traveM.tipo == 1 && str2.Contains("fres") && (fresatura_opt == 1 || fresatura_opt == 3))
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        R45k_glt = val;
                        R45k_sw = val;
                        R45k = val;
                        R45k_calc = val;
                    }
                    if (str1 == "Rlat,k,timber" && str2.StartsWith("pil") && traveM.tipo == 1 && !str2.Contains("fres") && fresatura_opt != 1 && fresatura_opt != 3)
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        R45k_glt = val;
                        R45k_sw = val;
                        R45k = val;
                        R45k_calc = val;
                    }
                    // The lateral metal row is matched on its exact name, and its value goes only
                    // into Rlat_steel.
                    if (str1 == "Rlat,k steel")
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        Rlat_steel = val;
                    }
                    // Axial rows are read only from GL units. nr_col_GLT decides whether the value
                    // is filed as the glulam or the solid-timber variant, and R1k and R1k_calc
                    // receive it either way.
                    if (str1 == "Rax,k,timber" && str2.StartsWith("GL") && nr_col_GLT == 1)
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        R1k = val;
                        R1k_calc = val;
                        R1k_glt = val;
                    }
                    if (str1 == "Rax,k,timber" && str2.StartsWith("GL") && nr_col_GLT == 0)
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        R1k = val;
                        R1k_calc = val;
                        R1k_sw = val;
                    }
                    if (str1 == "Rax,k,alu")
                    {
                        val =clFunctionsGen.func_converti_string_to_db(str3);
                        Rax_steel = val;
                    }


                }
                sr.Close();
                sr.Dispose();
            }
            catch (Exception err)
            {
                // The message includes the last column name reached. Warnings gathered before the
                // error are still written below.
                MessageBox.Show("Impossibile leggere i dati del connettore a scomparsa " + codice +"("+str1+"):\n" + err.Message, "connettore a scomparsa", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Any warning also marks the checks as failed. The warnings are persisted so they can
            // be listed later through ListMessErr.
            if (warnings.Count > 0 && elementErrFile != "")
            {
                status_controlli = 0;
                status_verifica_distanze = 0;
                // The warning file is overwritten, not appended.
                StreamWriter swe = new StreamWriter(elementErrFile, false);
                foreach (string warn in warnings)
                {
                    if (warn.Trim() == "") continue;
                    swe.WriteLine(warn);
                }
                swe.Close();
                swe.Dispose();
            }

            // true is returned whenever the element file existed, even if an error was caught
            // while reading it.
            return true;
        }
        /// <summary>
        /// Selects the LOCK-T Midi row at index nType, loads its values and copies the row as
        /// name|unit|value lines into the per-element file that the _dett reader uses. It returns
        /// false when there is no table file or no row at that index.
        /// </summary>
        public bool LockT_Midi_ReadData_from_file()
        {
            string lockTMidiFile = clFunctionExtra.LockTmidi_filedata();
            List<string[]> LockTMidi_List = LockT_Midi_GetList();
            // Values from the previously loaded row are cleared before the new row is read.
            inizializza_data();
            // The LOCK-T screw choices replace the UV-T lists. vite_UVT_90 and vite_UVT_45 index
            // these arrays afterwards.
            viti_UVT_90 =new string[]{ "LBS 7x80", "LBS EVO 7x80", "LBS HARDWOOD 7x80", "HBS PLATE EVO 6X80", "KKF AISI410 6X80" };
            viti_UVT_45 =new string[]{ "LBS 5x70" };
            // A single diameter entry goes with the screw lists just set.
            screws_d_arr =new double[]{ 7 };
            if (lockTMidiFile == "")
            {
                return false;
            }
            // codice is cleared first, so an nType beyond the listed rows leaves it empty and the
            // method returns false.
            codice = "";
            if (nType < LockTMidi_List.Count) { codice = LockTMidi_List[nType][0]; descrizione = LockTMidi_List[nType][1]; nome = descrizione; }
            if (codice == "")
            {
                return false;
            }
            try
            {

                string strF = "";
                string[] data;
                string[] cols = null;
                string[] values = null;
                int nr_col_B = 0;
                int nr_col_H = 0;
                // The element file receives a copy of the chosen row. If its path is empty, no
                // copy is written, and the _dett reader later finds no file.
                string elementDataFile = clFunctionExtra.LockTmidi_ElementData(codice);
                StreamWriter sw = null;
                if (elementDataFile != "") sw = new StreamWriter(elementDataFile);
                StreamReader sr = new StreamReader(lockTMidiFile);
                while (true)
                {
                    strF = sr.ReadLine();
                    if (strF == null) break;
                    if (strF == "") continue;
                    strF = strF.Replace("\t", ";");
                    // As in LockT_Midi_GetList, the first non-empty line is the header and the
                    // second one holds the units.
                    if (cols == null)
                    {
                        cols = strF.Split(';');
                        for (int i = 1; i < 10; i++)
                        {
                            if (cols[i] == "B") nr_col_B = i;
                            if (cols[i] == "H") nr_col_H = i;
                            if (nr_col_B > 0 && nr_col_H > 0) break;
                        }
                        continue;
                    }

                    if (values == null) { values = strF.Split(';'); continue; } //jumps line 2
                    data = strF.Trim().Split(';');
                    if (data.Length < 10) continue;
                    if (data[0] == "") continue;
                    if (data[0] == "LOCKSTOP") break;
                    if (!data[0].StartsWith("LOCKT"))  continue;
                    // Rows are matched by code prefix, and only the first matching row is used.
                    if (strF.StartsWith(codice))
                    {
                        // The row is split again without trimming, so field i lines up with header
                        // column i and unit i.
                        string[] value = strF.Split(';');
                        for (int i = 1; i < value.Length; i++)
                        {
                            // cols and values are indexed with the data row's index, so a data row
                            // longer than the header would raise an error, which the catch below
                            // reports.
                            string nomecol = cols[i].Trim();
                            string sval = values[i].Trim();
                            string val = value[i];
                            // Each column is written as "name|unit|value", the format that
                            // LockT_Midi_ReadData_from_file_dett splits on '|'.
                            if (sw != null) sw.WriteLine(nomecol + "|" + sval + "|" + val);
                            // The row also fills the fields directly here, but unlike the _dett
                            // reader this pass makes no member checks and records no warnings.
                            if (nomecol == "B") B =clFunctionsGen.func_converti_string_to_db(value[i]);
                            if (nomecol == "H") H =clFunctionsGen.func_converti_string_to_db(value[i]);
                            if (nomecol == "P") S_tot =clFunctionsGen.func_converti_string_to_db(value[i]);
                            if (nomecol == "name" && value[i] != "") nome = value[i];
                            if (nomecol == "screw")
                            {
                                string[] spp = value[i].Split('x');
                                int nscrew =clFunctionsGen.func_converti_string_to_int(spp[0]);
                                conn_endgrain_moment.numero_elementi = nscrew / 2;
                                conn_side_grain_moment.numero_elementi = nscrew / 2;
                            }
                            if (nomecol == "cmin") dist_top_min_end =clFunctionsGen.func_converti_string_to_db(value[i]);
                            if (nomecol == "viti") { conn_endgrain_moment.vite_tipo = val; conn_side_grain_moment.vite_tipo = val; }
                            if (nomecol == "nh") conn_side_grain_moment.numero_elementi =clFunctionsGen.func_converti_string_to_int(val);
                            if (nomecol == "nj") conn_endgrain_moment.numero_elementi =clFunctionsGen.func_converti_string_to_int(val);
                            if (nomecol == "d") { conn_endgrain_moment.d =clFunctionsGen.func_converti_string_to_db(val); conn_side_grain_moment.d = conn_endgrain_moment.d; }
                            if (nomecol == "L") { conn_endgrain_moment.L =clFunctionsGen.func_converti_string_to_db(val); conn_side_grain_moment.L = conn_endgrain_moment.L; }
                            if (nomecol == "Bsp") { Bhmin =clFunctionsGen.func_converti_string_to_db(val); dist_lat_min_side = 0.5 *clFunctionsGen.func_converti_string_to_db(val) - B; }
                            if (nomecol == "Hh") { dist_bot_min_side =clFunctionsGen.func_converti_string_to_db(val) - H; }
                            if (nomecol == "hj") { hjmin =clFunctionsGen.func_converti_string_to_db(val); dist_bot_min_end = hjmin - H; }
                            if (nomecol == "bj") { bjmin =clFunctionsGen.func_converti_string_to_db(val); dist_bot_min_end = hjmin - H; }
                        }
                        // Scanning stops after the first matching row.
                        break;
                    }
                }
                // The writer is closed before returning, so a following _dett read sees the
                // complete file.
                if (sw != null) { sw.Close(); sw.Dispose(); }
                sr.Close();
                sr.Dispose();


            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile leggere i dati di resistenza del connettore UVT " + codice + " : \n" + err.Message, "Rk connettore", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // true is returned even when the catch above has reported an error.
            return true;
        }


        /// <summary>
        /// Sets up the connector for a family, a size index (num_type) and a length index
        /// (num_dim). A negative argument keeps the current value. It fills the screw groups, plate
        /// sizes, resistances and minimum distances. It returns 1 on success and 0 when indexes are
        /// missing or an error occurs; the error message names the last step reached.
        /// </summary>
        public int imposta(int num_type, int num_dim)
        {
            // nType is clamped against the current list first, so a default taken from it for
            // num_type is within that list.
            if (nType >= types.Length)
            {
                nType = types.Length - 1;
            }
            // A -1 argument means "keep the current index"; xml_read calls imposta this way.
            if (num_type < 0) num_type = nType;
            if (num_dim < 0) num_dim = ndim;
            // Ssec is the lower timber density of the two members. The XL and XXL axial
            // resistances scale with it. When the densities are unset, the C24 density from the
            // material archive is used instead.
            double Ssec = Math.Min(traveM.legno.rok, traveS.legno.rok); //controllo su resistenza
            string errfile ="";
            // Resistance file for the TIPI.uv_t family, in the "files" folder next to the
            // executable.
            string Rk_file = Path.Combine(Application.StartupPath, "files");
            Rk_file = Path.Combine(Rk_file, "UVT_Rk.dat");
            // The error file is named from an empty code here, which differs from the
            // code-specific file used by ListMessErr.
            errfile = clFunctionExtra.LockTmidi_errorfile(errfile);
            // A failure to delete the old warning file is ignored.
            try { if (File.Exists(errfile)) File.Delete(errfile); } catch (Exception) { };
            // tipo decides the size list. TIPI.lock_t is filled from the supplier table below, and
            // an unknown tipo keeps the current list.
            switch (tipo)
            {
                case TIPI.sherpa: types = new string[] { "XS", "S", "M", "L", "XL", "XXL" }; break;
                case TIPI.uv_t: types = new string[] {"UVT 30x70", "UVT 40x85","UVT 60x115","UVT 60x215" }; break;
                case TIPI.generic : types = new string[] { "generico" }; break;
                default:break;
            }
            if (nType >= types.Length) { nType = types.Length - 1; }
            // For LOCK-T the size list is the table rows. It is kept at least one long so
            // types[nType] stays indexable when the file is missing.
            if (tipo == TIPI.lock_t)
            {
                List<string[]> lockTMidiList = LockT_Midi_GetList();
                types = new string[Math.Max(1,lockTMidiList.Count)];
                for (int i = 0; i < lockTMidiList.Count; i++)
                {
                    types[i] = lockTMidiList[i][1];
                }
            }
            // After this clamp nType is at least 0, so types[nType] can be read even if it was -1
            // before.
            nType = Math.Min(Math.Max(nType, 0), types.Length - 1);
            string tipo_dim = types[nType];
            // UV-T size keys drop "UVT" and the "x", for example "UVT 60x115" becomes "60115".
            // These keys must match the case labels below and the "[UVT...]" sections in
            // UVT_Rk.dat.
            if (tipo == TIPI.uv_t)
                tipo_dim = tipo_dim .Replace("UVT","").Replace("x","").Trim();
            // Screw descriptions are cleared so that a family change does not keep the texts of
            // the previous family.
            conn_endgrain_inclined.descrizione = "";
            conn_endgrain_moment.descrizione = "";
            conn_side_grain_inclined.descrizione = "";
            conn_side_grain_moment.descrizione = "";
            // step records progress for the error message in the catch at the end of the method.
            string step = "0";
            // Ssec is 0 or below only when a member has no density; in that case the C24 entry of
            // the material archive supplies it.
            if (Ssec <= 0)
            {
                clMaterialeLegno mes =clFunctionsGen.func_find_MaterialeLegno("C24", 0, ref frmMain.ArchivioMaterialeLegno);
                Ssec = mes.rok;
            }
            try
            {
                // This early return happens after types and nType have already been updated above.
                if (num_dim < 0 || num_type < 0) return 0;
                if (num_dim >= 0) ndim = num_dim;
                // nType_prec is the clamped index before num_type is applied. Calls with -1 pass
                // nType itself, so they never count as a size change.
                int nType_prec = nType;
                if (num_type >= 0) nType = num_type;
                // LOCK-T tries the existing element file first. Only when that file is missing
                // does it regenerate the file from the supplier table and read it again.
                if (tipo == TIPI.lock_t)
                {
                    bool fl =LockT_Midi_ReadData_from_file_dett(null);
                    if (!fl)
                    {
                        LockT_Midi_ReadData_from_file();
                        fl = LockT_Midi_ReadData_from_file_dett(null);
                    }
                    // If no element data can be loaded, the message is shown and the method
                    // continues to the final TIPI.lock_t block.
                    if (!fl) MessageBox.Show("Dati connettore " + tipo_dim + " non trovati", "connessione a scomparsa", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                




                // Fresh instance used only as a source of initial defaults: screw diameters and
                // minimum distances.
                clSherpa shrp = new clSherpa();
                List<int> L_dim = dim_get_list();
                if (L_dim == null) return 0;
                // A length index beyond the list falls back to the first length.
                if (L_dim.Count <= ndim) { ndim = 0; num_dim = 0; }
                // dim is the length at ndim; for a type without a length list it is the
                // placeholder 0.
                dim =  L_dim[ndim];
                step = "1";
                // Changing size drops explicit thickness and screw overrides, because they were
                // chosen for the old size.
                if (num_type != nType_prec)
                {
                    S_tot_espl = 0;
                    screws_d = 0;
                    screws_d_espl = 0;
                }
                step = "2";
                // Default description and name; the TIPI.uv_t branch below replaces them.
                descrizione = "SHERPA " + type + " " + dim;
                nome = "connettore sherpa";
                
                if (tipo == TIPI.uv_t)
                {
                    // Unlike series_dim_get_list, this removes the prefix without its space and
                    // then trims. A size name for 60x115 gives B 60, H 115 and the key "60115".
                    string DIM = types[nType].Replace("UVT", "").Trim();
                    String[] ss = DIM .Split('x');
                    B =clFunctionsGen.func_converti_string_to_db(ss[0]);
                    if (ss.Length > 1) H =clFunctionsGen.func_converti_string_to_db(ss[1]);
                    descrizione = "UV-T " + B+ "x" + H;
                    nome = "connettore UV-T";
                    tipo_dim = B.ToString() + H.ToString();
                }
                step = "3";

                // S_tot is rebuilt from scratch: 16 mm for TIPI.uv_t, the table value for
                // TIPI.sherpa, then any explicit override.
                S_tot = 0;
                if (tipo == TIPI.uv_t)
                {
                    S_tot_arr = new double[types.Length];
                    for (int i = 0; i < S_tot_arr.Length; i++) { S_tot_arr[i] = 16; }
                    S_tot = 16;

                   

                }

                // The table is rebuilt here, so a one-element array left by the TIPI.uv_t path is
                // not indexed with a larger nType.
                if (tipo == TIPI.sherpa) {  S_tot_arr = new double[] { 12, 12, 14, 18, 20, 20 }; S_tot = S_tot_arr[nType]; }
                // Precedence for S_tot is: an explicit S_tot_espl greater than 0, then the
                // per-size table, then the UV-T value of 16 mm.
                if (nType >= 0 && S_tot_espl <= 0) S_tot = S_tot_arr[nType];
                if (S_tot_espl > 0) S_tot = S_tot_espl; 
            
                step = "5";
                // Screw lists for TIPI.uv_t; sizes after the first offer longer 45° screws.
                if (tipo == TIPI.uv_t)
                {
                    viti_UVT_90 = new string[] { "LBS 5x50", "LBS 5x60", "LBS 5x70" };
                    viti_UVT_45 = new string[] { "HBS d4x50", "HBS d4x70" };
                    screws_d_arr = new double[] {4,4 };
                    if (nType > 0)
                    {

                        viti_UVT_45 = new string[] { "VGS d6x100", "VGS d6x160" };
                    }
                    screws_d_arr = new double[] { 6, 6 };
                }  
                else
                    screws_d_arr = shrp.screws_d_arr;
                
                step = "6";
                screws_d = 0;
                // Only TIPI.sherpa takes its screw diameter from the table; the other families
                // keep 0 unless an explicit value is set.
                if (nType >= 0 && screws_d_espl <= 0 && tipo == TIPI.sherpa) screws_d = screws_d_arr[nType];
                if (screws_d_espl > 0) screws_d = screws_d_espl;
                step = "7";
                if (type == "XL" || type == "XXL") materiale = "alluminio EN AW-5083 EN 755-2";
                else    materiale = "alluminio EN AW-6082 EN 755-2(5)";
                if (tipo == TIPI.uv_t) materiale = "lega di alluminio";
                step = "8";

                // Default properties for all four groups. The size branches below then set counts,
                // diameters, lengths, head diameters and threaded lengths.
                conn_endgrain_inclined.tipo = 2;//classe legno
                conn_endgrain_moment.tipo = 2;//classe legno
                conn_side_grain_inclined.tipo = 2;//classe legno
                conn_side_grain_moment.tipo = 2;//classe legno
                conn_endgrain_inclined.fy = 480;
                // new double[480,600] allocates a 480 by 600 array. It does not store the values
                // 480 and 600.
                conn_endgrain_inclined.fyfu = new double[480,600];
                conn_endgrain_inclined.classe = 4;
                conn_endgrain_moment.fy = 640;
                conn_endgrain_moment.fyfu = new double[640, 800];
                conn_endgrain_moment.classe = 4;
                conn_side_grain_inclined.fy = 640;
                conn_side_grain_inclined.fyfu = new double[640, 800];
                conn_side_grain_inclined.classe = 4;
                conn_side_grain_moment.fy = 640;
                conn_side_grain_moment.fyfu = new double[640, 800];
                conn_side_grain_moment.classe = 4;
                conn_side_grain_moment.numero_elementi = 4;//2flange x 2
                conn_endgrain_moment.numero_elementi = 4;//2 flange x 2
                // Screw counts per length index. The built-in branches below index them with ndim,
                // and UV-T indexes them with chiodatura (0 partial, 1 full).
                int[] nelems_sg = new int[] { 2, 4, 5, 7 };
                int[] nelems_eg = new int[] { 2, 6, 8, 10 };
                if (tipo == TIPI.uv_t)
                {
                    // TIPI.uv_t has one length per size, so ndim is fixed at 0.
                    ndim = 0;
                    // Only indices that are too large are lowered, because the lists may have
                    // changed length since the index was chosen.
                    if (vite_UVT_45 >= viti_UVT_45.Length) vite_UVT_45 = viti_UVT_45.Length - 1;
                    if (vite_UVT_90 >= viti_UVT_90.Length) vite_UVT_90 = viti_UVT_90.Length - 1;

                    // The screw type is the first word of the chosen string, and the full string
                    // becomes the description of both groups.
                    conn_endgrain_moment.vite_tipo = viti_UVT_90[vite_UVT_90].Split(' ')[0].Trim();
                    conn_side_grain_moment.vite_tipo = conn_endgrain_moment.vite_tipo;
                    conn_endgrain_moment.descrizione = viti_UVT_90[vite_UVT_90];
                    conn_side_grain_moment.descrizione = viti_UVT_90[vite_UVT_90];
                    
                    conn_side_grain_inclined.vite_tipo = viti_UVT_45[vite_UVT_45].Split(' ')[0];
                    conn_endgrain_inclined.vite_tipo = conn_side_grain_inclined.vite_tipo;
                    conn_side_grain_inclined.descrizione = viti_UVT_45[vite_UVT_45];
                    conn_endgrain_inclined.descrizione = viti_UVT_45[vite_UVT_45];
                    // Screw descriptions such as "HBS d4x50" are parsed into d 4 and L 50. The "d"
                    // is removed before splitting on the space.
                    string SS = viti_UVT_45[vite_UVT_45];
                    string[] as1 = new string[2];
                    if (SS.Contains(" "))
                    {
                        // Replace removes every lowercase 'd', so a string "<type> d4x50" becomes
                        // "<type> 4x50". The part after the space, "4x50", is then split into d 4
                        // and L 50.
                        as1=  SS.Replace("d","").Split(' ');
                        SS = as1[1].Trim();
                    }
                    else
                    {
                        // For strings without a space, the known type prefixes are removed
                        // instead.
                        SS = SS.Replace("HBS", "").Replace("VGS", "").Replace("LBS", "").Trim();
                    }
                    conn_side_grain_inclined.d = 0;
                    conn_side_grain_inclined.L = 0;
                    // Without an 'x', the diameter and length stay 0.
                    if (SS.Contains("x"))
                    {
                        as1 = SS.Split('x');
                        conn_side_grain_inclined.d = clFunctionsGen.func_converti_string_to_db(as1[0]);
                        conn_side_grain_inclined.L = clFunctionsGen.func_converti_string_to_db(as1[1]);
                    }
                    conn_endgrain_inclined.d = conn_side_grain_inclined.d;
                    conn_endgrain_inclined.L = conn_side_grain_inclined.L;

                    conn_endgrain_moment.d = 5;
                    conn_side_grain_moment.d = 5;
                    SS = viti_UVT_90[vite_UVT_90];
                    as1 = new string[2];
                    if (SS.Contains(" "))
                    {
                        as1 = SS.Replace("d", "").Split(' ');
                        SS = as1[1].Trim();
                    }
                    else
                    {
                        SS = SS.Replace("HBS", "").Replace("VGS", "").Replace("LBS", "").Trim();
                    }
                    conn_side_grain_moment.d = 0;
                    conn_side_grain_moment.L = 0;
                    if (SS.Contains("x"))
                    {
                        as1 = SS.Split('x');
                        conn_side_grain_moment.d = clFunctionsGen.func_converti_string_to_db(as1[0]);
                        conn_side_grain_moment.L = clFunctionsGen.func_converti_string_to_db(as1[1]);
                    }
                    conn_endgrain_moment.d = conn_side_grain_moment.d;
                    conn_endgrain_moment.L = conn_side_grain_moment.L;
                    // The archive id has the form "type-dxL", for example "LBS-5x60".
                    // Viti_archivio_imposta_vite looks up the screw by this id.
                    conn_side_grain_inclined.vite_archivio_id = conn_side_grain_inclined.vite_tipo + "-" + conn_side_grain_inclined.d + "x" + conn_side_grain_inclined.L;
                    conn_side_grain_moment.vite_archivio_id = conn_side_grain_moment.vite_tipo + "-" + conn_side_grain_moment.d + "x" + conn_side_grain_moment.L;
                    conn_endgrain_moment.vite_archivio_id = conn_endgrain_moment.vite_tipo + "-" + conn_endgrain_moment.d + "x" + conn_endgrain_moment.L;
                    conn_endgrain_inclined.vite_archivio_id = conn_endgrain_inclined.vite_tipo + "-" + conn_endgrain_inclined.d + "x" + conn_endgrain_inclined.L;

                    clFunctionsGen.Viti_archivio_imposta_vite(conn_endgrain_inclined, "");
                    clFunctionsGen.Viti_archivio_imposta_vite(conn_endgrain_moment, "");
                    clFunctionsGen.Viti_archivio_imposta_vite(conn_side_grain_moment, "");
                    clFunctionsGen.Viti_archivio_imposta_vite(conn_side_grain_inclined, "");

                    // Defaults before the size switch are two end-grain moment screws and one
                    // side-grain inclined screw. The two largest cases raise the end-grain moment
                    // count to 4.
                    conn_endgrain_moment.numero_elementi = 2;
                    conn_side_grain_inclined.numero_elementi = 1;
                    dim =0;
                    // The switch keys are the tipo_dim values built from B and H, for example
                    // "4085" for B 40 and H 85. An unmatched key keeps the initial four-entry
                    // arrays.
                    switch (tipo_dim)
                    {
                        case "3070":
                            nelems_sg = new int[] {4,6};
                            nelems_eg = new int[] { 4, 6 };
                            break;
                        case "4085":
                            nelems_sg = new int[] { 5, 9 };
                            nelems_eg = new int[] { 4, 4 };
                            break;
                        case "60115":
                            nelems_sg = new int[] { 8, 15 };
                            nelems_eg = new int[] { 4, 6 };
                            break;
                        case "60160":
                            nelems_sg = new int[] { 11, 21 };
                            nelems_eg = new int[] { 4, 6 };
                            conn_endgrain_moment.numero_elementi = 4;
                            break;
                        case "60215":
                            nelems_sg = new int[] { 16, 30 };
                            nelems_eg = new int[] { 4, 8 };
                            conn_endgrain_moment.numero_elementi = 4;
                            break;
                        default:
                            break;
                    }
                    // chiodatura indexes two-element arrays, so it is expected to be 0 or 1.
                    conn_side_grain_moment.numero_elementi = nelems_sg[chiodatura];
                    conn_endgrain_inclined.numero_elementi = nelems_eg[chiodatura];
                   
                }
                else 
                {
                    // Contains("S") is true for XS and S; for XXL it is true only through the "S"
                    // that XXL does not have. L, XL and XXL are chosen by StartsWith below, and
                    // both the L and XL branches run for "L"-prefixed names only when they match.
                    // XXL also satisfies StartsWith("XL") is false, so it gets its own block.
                    if (type.Contains("S"))
                    {
                        // Each built-in name reaches exactly one block. XS and S come here; "M" is
                        // the only name containing M; L, XL and XXL are chosen by prefix; and
                        // "XXL" does not start with "XL", so it meets only its own block.
                        nelems_sg = new int[] { 2, 4, 5, 7 };
                        nelems_eg = new int[] { 2, 6, 8, 10 };
                        // ndim was checked against dim_get_list, whose lists have the same lengths
                        // as these arrays, so this lookup stays in range.
                        conn_side_grain_inclined.numero_elementi = nelems_sg[ndim];
                        conn_endgrain_inclined.numero_elementi = nelems_eg[ndim];
                        conn_endgrain_inclined.d = 4.5;
                        conn_endgrain_moment.d = 4.5;
                        conn_side_grain_inclined.d =  4.5;
                        conn_side_grain_moment.d = 4.5;
                        conn_endgrain_inclined.L = 50;
                        conn_endgrain_moment.L = 50;
                        conn_side_grain_inclined.L = 50;
                        conn_side_grain_moment.L = 50;
                        conn_endgrain_inclined.dh = 7.5;
                        conn_endgrain_moment.dh = 7.5;
                        conn_side_grain_inclined.dh = 7.5;
                        conn_side_grain_moment.dh = 7.5;
                        conn_endgrain_inclined.Lfilettatura = 36;
                        conn_endgrain_moment.Lfilettatura = 36;
                        conn_side_grain_inclined.Lfilettatura = 36;
                        conn_side_grain_moment.Lfilettatura = 36;
                    }
                    if (type.Contains("M"))
                    {
                        double dd = 0;
                        nelems_sg = new int[] { 3, 5, 6, 7, 9 };
                        nelems_eg = new int[] { 4, 6, 8, 10, 12 };
                        conn_side_grain_inclined.numero_elementi = nelems_sg[ndim];
                        conn_endgrain_inclined.numero_elementi = nelems_eg[ndim];
                        dd = 6.5;
                        conn_endgrain_inclined.d = dd;
                        conn_endgrain_moment.d = dd;
                        conn_side_grain_inclined.d = dd;
                        conn_side_grain_moment.d = dd;
                        dd = 65;
                        conn_endgrain_inclined.L = dd;
                        conn_endgrain_moment.L = dd;
                        conn_side_grain_inclined.L = dd;
                        conn_side_grain_moment.L = dd;
                        dd = 10;
                        conn_endgrain_inclined.dh = dd;
                        conn_endgrain_moment.dh = dd;
                        conn_side_grain_inclined.dh = dd;
                        conn_side_grain_moment.dh =  dd;
                        dd = 50;
                        conn_endgrain_inclined.Lfilettatura = dd;
                        conn_endgrain_moment.Lfilettatura = dd;
                        conn_side_grain_inclined.Lfilettatura = dd;
                        conn_side_grain_moment.Lfilettatura = dd;
                    }
                    if (type.StartsWith("L"))
                    {
                        double dd = 0;
                        nelems_sg = new int[] { 4, 5, 6, 8, 10 };
                        nelems_eg = new int[] { 4, 6, 8, 10, 12 };
                        conn_side_grain_inclined.numero_elementi = nelems_sg[ndim];
                        conn_endgrain_inclined.numero_elementi = nelems_eg[ndim];
                        dd = 8;
                        conn_endgrain_inclined.d = dd;
                        conn_endgrain_moment.d = dd;
                        conn_side_grain_inclined.d = dd;
                        conn_side_grain_moment.d = dd;
                        dd =100;
                        conn_endgrain_inclined.L = dd;
                        conn_endgrain_moment.L = dd;
                        conn_side_grain_inclined.L = dd;
                        conn_side_grain_moment.L = dd;
                        dd = 13;
                        conn_endgrain_inclined.dh = dd;
                        conn_endgrain_moment.dh = dd;
                        conn_side_grain_inclined.dh = dd;
                        conn_side_grain_moment.dh = dd;
                        dd = 80;
                        conn_endgrain_inclined.Lfilettatura = dd;
                        conn_endgrain_moment.Lfilettatura = dd;
                        conn_side_grain_inclined.Lfilettatura = dd;
                        conn_side_grain_moment.Lfilettatura = dd;
                    }
                    if (type.StartsWith("XL"))
                    {
                        double dd = 0;
                        nelems_sg = new int[] { 4, 5, 6, 7, 9, 10, 12, 14, 18 };
                        nelems_eg = new int[] { 4, 6, 8, 8, 10, 12, 14, 16, 20 };
                        // XL and XXL use six end-grain moment screws; the smaller sizes keep the
                        // four set before these branches.
                        conn_endgrain_moment.numero_elementi = 6; 
                        conn_side_grain_inclined.numero_elementi = nelems_sg[ndim];
                        conn_endgrain_inclined.numero_elementi = nelems_eg[ndim];
                        dd = 8;
                        conn_endgrain_inclined.d = dd;
                        conn_endgrain_moment.d = dd;
                        conn_side_grain_inclined.d = dd;
                        conn_side_grain_moment.d = dd;
                        dd = 100;
                        conn_endgrain_inclined.L = dd;
                        conn_endgrain_moment.L = dd;
                        conn_side_grain_inclined.L = dd;
                        conn_side_grain_moment.L = dd;
                        dd = 15;
                        conn_endgrain_inclined.dh = dd;
                        conn_endgrain_moment.dh = dd;
                        conn_side_grain_inclined.dh = dd;
                        conn_side_grain_moment.dh = dd;
                        // For XL and XXL the threaded length is the screw length minus 20 mm, for
                        // example 100 - 20 = 80.
                        dd = conn_side_grain_moment.L-20;
                        conn_endgrain_inclined.Lfilettatura = dd;
                        conn_endgrain_moment.Lfilettatura = dd;
                        conn_side_grain_inclined.Lfilettatura = dd;
                        conn_side_grain_moment.Lfilettatura = dd;
                    }
                    if (type.StartsWith("XXL"))
                    {
                        double dd = 0;
                        nelems_sg = new int[] {12,14,16,18,20,22 };
                        nelems_eg = new int[] {15,18,21,24,24,27 };
                        conn_endgrain_moment.numero_elementi = 6;
                        conn_side_grain_inclined.numero_elementi = nelems_sg[ndim];
                        conn_endgrain_inclined.numero_elementi = nelems_eg[ndim];
                        dd = 8;
                        conn_endgrain_inclined.d = dd;
                        conn_endgrain_moment.d = dd;
                        conn_side_grain_inclined.d = dd;
                        conn_side_grain_moment.d = dd;
                        dd = 100;
                        conn_endgrain_inclined.L = dd;
                        conn_endgrain_moment.L = dd;
                        conn_side_grain_inclined.L = dd;
                        conn_side_grain_moment.L = dd;
                        dd = 15;
                        conn_endgrain_inclined.dh = dd;
                        conn_endgrain_moment.dh = dd;
                        conn_side_grain_inclined.dh = dd;
                        conn_side_grain_moment.dh = dd;
                        dd = conn_side_grain_moment.L - 20;
                        conn_endgrain_inclined.Lfilettatura = dd;
                        conn_endgrain_moment.Lfilettatura = dd;
                        conn_side_grain_inclined.Lfilettatura = dd;
                        conn_side_grain_moment.Lfilettatura = dd;
                    }
                }


                // All resistances are cleared again before the size tables below refill them, so
                // no value from the UV-T or another size remains.
                inizializza_data();
                step = "9";
                if (tipo == TIPI.sherpa)
                {
                    // These are the initial field values (15 mm vertical, 10 mm lateral), restored
                    // after inizializza_data set them to zero.
                    dist_top_min_end = shrp.dist_top_min_end;
                    dist_bot_min_end = shrp.dist_bot_min_end;
                    dist_top_min_side = shrp.dist_top_min_side;
                    dist_bot_min_side = shrp.dist_bot_min_side;
                    dist_lat_min_side = shrp.dist_lat_min_side;
                    // Each table has one value per length index. The _sleeve entries fill the
                    // solid-timber (_sw) fields and the _stirp entries fill the glulam (_glt)
                    // fields. An index outside a table leaves the value at 0.
                    if (type.StartsWith("XS"))
                    {
                        // Without an anchoring block, the end-grain and side-grain thicknesses add
                        // up to piastre_s_tot, which matches S_tot_arr for the size: 4 + 8 = 12
                        // here, 4 + 10 = 14 for M, 4 + 14 = 18 for L, and 4 + 16 = 20 for XL and
                        // XXL.
                        piastra_end_grain.s = 4;
                        piastra_side_grain.s = 8;
                        piastre_s_tot = 12;
                        piastre_s_dente = 4;
                        piastra_end_grain.b = 30;
                        piastra_side_grain.b = 30;
                        double[] XS_h = new double[] { 50, 70, 90, 110 };
                        piastra_end_grain.h = 0;
                        if (nType >= 0 && ndim>= 0 && ndim < XS_h.Length) piastra_end_grain.h = XS_h[ndim];
                        piastra_side_grain.h = piastra_end_grain.h;
                        double[] R1k_sleeve = new double[] { 3.6, 6.7, 8.2, 11.2 };
                        R1k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R1k_sleeve.Length) R1k_sw = R1k_sleeve[ndim];

                        double[] R1k_stirp = new double[] { 4.4, 8.3, 10.1, 13.7 };
                        R1k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R1k_stirp.Length) R1k_glt = R1k_stirp[ndim];
                        double[] R2k_sleeve = new double[] { 5.1, 9.6, 11.7, 15.9 };
                        R2k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R2k_sleeve.Length) R2k_sw = R2k_sleeve[ndim];
                        double[] R2k_stirp = new double[] { 6.3, 11.8, 14.4, 19.5 };
                        R2k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R2k_stirp.Length) R2k_glt = R2k_stirp[ndim];
                        double[] R45k_sleeve = new double[] { 3.2, 5.0, 5.9, 6.8 };
                        R45k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R45k_sleeve.Length) R45k_sw = R45k_sleeve[ndim];
                        double[] R45k_stirp = new double[] { 3.3, 5.2, 6.2, 7.1 };
                        R45k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R45k_stirp.Length) R45k_glt = R45k_stirp[ndim];
                        double[] Rtork_sleeve = new double[] { 59, 117, 176, 246 };
                        Rtork_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < Rtork_sleeve.Length) Rtork_sw = Rtork_sleeve[ndim];
                        double[] Rotk_stirp = new double[] { 66, 128, 187, 258 };
                        Rtork_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < Rotk_stirp.Length) Rtork_glt = Rotk_stirp[ndim];

                        // R3k is one value per size, not per length.
                        R3k = 3.76;
                        double[] egrenz_par = new double[] { 0.0, 8.3, 12.5, 16.3 };
                        egrenz = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < egrenz_par.Length) egrenz = egrenz_par[ndim];

                        double[] e2_par = new double[] { 36.1, 18.9, 19.4, 19.6 };
                        e2 = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < e2_par.Length) e2 = e2_par[ndim];

                        double[] e45_par = new double[] { 33.5, 21.3, 18.1, 15.7 };
                        e45 = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < e45_par.Length) e45 = e45_par[ndim];

                    }
                    // StartsWith("S") matches only S, because XS starts with X.
                    if (type.StartsWith("S"))
                    {
                        piastra_end_grain.s = 4;
                        piastra_side_grain.s = 8;
                        piastre_s_tot = 12;
                        piastre_s_dente = 4;
                        piastra_end_grain.b = 40;
                        piastra_side_grain.b = 40;

                        double[] XS_h = new double[] { 50, 70, 90, 110 };
                        piastra_end_grain.h = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < XS_h.Length) piastra_end_grain.h = XS_h[ndim];
                        piastra_side_grain.h = piastra_end_grain.h;
                        double[] R1k_sleeve = new double[] { 3.6, 6.7, 8.2, 11.2 };
                        R1k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R1k_sleeve.Length) R1k_sw = R1k_sleeve[ndim];
                        double[] R1k_stirp = new double[] { 4.4, 8.3, 10.1, 13.7 };
                        R1k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R1k_stirp.Length) R1k_glt = R1k_stirp[ndim];
                        double[] R2k_sleeve = new double[] { 5.1, 9.6, 11.7, 15.9 };
                        R2k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R2k_sleeve.Length) R2k_sw = R2k_sleeve[ndim];
                        double[] R2k_stirp = new double[] { 6.3, 11.8, 14.4, 19.5 };
                        R2k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R2k_stirp.Length) R2k_glt = R2k_stirp[ndim];
                        double[] R45k_sleeve = new double[] { 3.2, 5.0, 5.9, 6.8 };
                        R45k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R45k_sleeve.Length) R45k_sw = R45k_sleeve[ndim];
                        double[] R45k_stirp = new double[] { 3.3, 5.2, 6.2, 7.1 };
                        R45k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R45k_stirp.Length) R45k_glt = R45k_stirp[ndim];
                        double[] Rtork_sleeve = new double[] { 66, 128, 187, 258 };
                        Rtork_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < Rtork_sleeve.Length) Rtork_sw = Rtork_sleeve[ndim];
                        double[] Rotk_stirp = new double[] { 69, 134, 187, 195, 268 };
                        Rtork_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < Rotk_stirp.Length) Rtork_glt = Rotk_stirp[ndim];

                        R3k = 5.67;
                        double[] egrenz_par = new double[] { 0.0, 8.3, 12.5, 16.3 };
                        egrenz = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < egrenz_par.Length) egrenz = egrenz_par[ndim];

                        double[] e2_par = new double[] { 36.1, 18.9, 19.4, 19.6 };
                        e2 = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < e2_par.Length) e2 = e2_par[ndim];

                        double[] e45_par = new double[] { 44.2, 28.2, 23.9, 20.7 };
                        e45 = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < e45_par.Length) e45 = e45_par[ndim];
                    }
                    if (type.StartsWith("M"))
                    {
                        piastra_end_grain.s = 4;
                        piastra_side_grain.s = 10;
                        piastre_s_tot = 14;
                        piastre_s_dente = 6;
                        // With an anchoring block (tipo_collegamento above 0), thicker plates are
                        // used, and this changes the total thickness.
                        if (tipo_collegamento > 0)
                        {
                            // With an anchoring block, the M plates are 10 + 10 = 20 mm.
                            piastra_end_grain.s = 10;
                            piastra_side_grain.s = 10;
                            piastre_s_tot = 20;
                            piastre_s_dente = 6;
                        }
                        piastra_end_grain.b = 60;
                        piastra_side_grain.b = 60;

                        double[] XS_h = new double[] { 90, 110, 130, 150, 170 };
                        piastra_end_grain.h = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < XS_h.Length) piastra_end_grain.h = XS_h[ndim];
                        piastra_side_grain.h = piastra_end_grain.h;
                        double[] R1k_sleeve = new double[] { 8.5, 13.5, 15.9, 18.3, 22.9 };
                        R1k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R1k_sleeve.Length) R1k_sw = R1k_sleeve[ndim];

                        double[] R1k_stirp = new double[] { 10.5, 16.6, 19.5, 22.4, 28.1 };
                        R1k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R1k_stirp.Length) R1k_glt = R1k_stirp[ndim];
                        double[] R2k_sleeve = new double[] { 12.1, 19.2, 22.7, 26.0, 32.6 };
                        R2k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R2k_sleeve.Length) R2k_sw = R2k_sleeve[ndim];
                        double[] R2k_stirp = new double[] { 14.9, 23.6, 27.8, 32.0, 40.1 };
                        R2k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R2k_stirp.Length) R2k_glt = R2k_stirp[ndim];
                        double[] R45k_sleeve = new double[] { 8.1, 9.6, 11.2, 12.8, 14.3 };
                        R45k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R45k_sleeve.Length) R45k_sw = R45k_sleeve[ndim];
                        double[] R45k_stirp = new double[] { 8.4, 10.0, 11.7, 13.3, 14.9 };
                        R45k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R45k_stirp.Length) R45k_glt = R45k_stirp[ndim];
                        double[] Rtork_sleeve = new double[] { 271, 379, 505, 651, 813 };
                        Rtork_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < Rtork_sleeve.Length) Rtork_sw = Rtork_sleeve[ndim];
                        double[] Rotk_stirp = new double[] { 283, 395, 527, 678, 848 };
                        Rtork_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < Rotk_stirp.Length) Rtork_glt = Rotk_stirp[ndim];

                        R3k = 8.95;
                        double[] egrenz_par = new double[] { 10.0, 13.3, 16.7, 20.0, 23.3 };
                        egrenz = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < egrenz_par.Length) egrenz = egrenz_par[ndim];

                        double[] e2_par = new double[] { 32.3, 28.4, 26.5, 25.3, 24.5 };
                        e2 = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < e2_par.Length) e2 = e2_par[ndim];

                        double[] e45_par = new double[] { 50.5, 42.3, 36.4, 31.9, 28.4 };
                        e45 = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < e45_par.Length) e45 = e45_par[ndim];
                    }
                    if (type.StartsWith("L"))
                    {
                        piastra_end_grain.s = 4;
                        piastra_side_grain.s = 14;
                        piastre_s_tot = 18;
                        piastre_s_dente = 10;
                        if (tipo_collegamento > 0)
                        {
                            // With an anchoring block, the L plates are 15 + 14 = 29 mm.
                            piastra_end_grain.s = 15;
                            piastra_side_grain.s = 14;
                            piastre_s_tot = 29;
                            piastre_s_dente = 10;
                        }
                        piastra_end_grain.b = 80;
                        piastra_side_grain.b = 80;

                        double[] XS_h = new double[] { 150, 170, 210, 250, 290 };
                        piastra_end_grain.h = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < XS_h.Length) piastra_end_grain.h = XS_h[ndim];
                        piastra_side_grain.h = piastra_end_grain.h;
                        double[] R1k_sleeve = new double[] { 20.7, 25.3, 29.8, 38.5, 47.1 };
                        R1k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R1k_sleeve.Length) R1k_sw = R1k_sleeve[ndim];

                        double[] R1k_stirp = new double[] { 25.4, 31.0, 36.5, 47.3, 57.9 };
                        R1k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R1k_stirp.Length) R1k_glt = R1k_stirp[ndim];
                        double[] R2k_sleeve = new double[] { 29.4, 36.0, 42.4, 54.9, 67.1 };
                        R2k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R2k_sleeve.Length) R2k_sw = R2k_sleeve[ndim];
                        double[] R2k_stirp = new double[] { 36.1, 44.2, 52.0, 67.4, 82.4 };
                        R2k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R2k_stirp.Length) R2k_glt = R2k_stirp[ndim];
                        double[] R45k_sleeve = new double[] { 14.7, 17.5, 20.4, 23.2, 26.0 };
                        R45k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R45k_sleeve.Length) R45k_sw = R45k_sleeve[ndim];
                        double[] R45k_stirp = new double[] { 15.3, 18.2, 21.2, 24.2, 27.1 };
                        R45k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R45k_stirp.Length) R45k_glt = R45k_stirp[ndim];
                        double[] Rtork_sleeve = new double[] { 774, 1036, 1467, 1970, 2537 };
                        Rtork_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < Rtork_sleeve.Length) Rtork_sw = Rtork_sleeve[ndim];
                        double[] Rotk_stirp = new double[] { 839, 1090, 1529, 2052, 2643 };
                        Rtork_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < Rotk_stirp.Length) Rtork_glt = Rotk_stirp[ndim];

                        R3k = 17.5;
                        double[] egrenz_par = new double[] { 16.7, 20.0, 28.0, 34.3, 40.7 };
                        egrenz = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < egrenz_par.Length) egrenz = egrenz_par[ndim];

                        double[] e2_par = new double[] { 31.7, 30.4, 33.6, 31.4, 30.0 };
                        e2 = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < e2_par.Length) e2 = e2_par[ndim];

                        double[] e45_par = new double[] { 21, 22, 17, 14, 12 };
                        e45 = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < e45_par.Length) e45 = e45_par[ndim];
                    }
                    if (type.StartsWith("XL"))
                    {
                        piastra_end_grain.s = 4;
                        piastra_side_grain.s = 16;
                        piastre_s_tot = 20;
                        piastre_s_dente = 12;
                        if (tipo_collegamento > 0)
                        {
                            piastra_end_grain.s = 13;
                            piastra_side_grain.s = 14;
                            piastre_s_tot = 29;
                            piastre_s_dente = 10;
                        }
                        piastra_end_grain.b = 120;
                        piastra_side_grain.b = 120;
                        double[] XL_h = new double[] { 250, 290, 330, 370, 410, 450, 490, 530, 610 };
                        piastra_end_grain.h = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < XL_h.Length) piastra_end_grain.h = XL_h[ndim];
                        piastra_side_grain.h = piastra_end_grain.h;
                        // The XL axial resistance is 62.3 kN scaled by density over 380. For
                        // example, a density of 350 gives 62.3 * 350 / 380 ≈ 57.4 kN.
                        R1k_sw = 62.3 * Ssec / 380;
                        R1k_glt = R1k_sw;

                        double[] R2k_sleeve = new double[] { 53.3, 65.2, 76.8, 88.2, 110.6, 121.6, 143.3, 164.6, 206.4 };
                        R2k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R2k_sleeve.Length) R2k_sw = R2k_sleeve[ndim];
                        double[] R2k_stirp = new double[] { 65.5, 80.0, 94.3, 108.4, 135.9, 149.4, 176.0, 202.2, 253.5 };
                        R2k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R2k_stirp.Length) R2k_glt = R2k_stirp[ndim];
                        double[] R45k_sleeve = new double[] { 26.5, 30.7, 34.9, 34.9, 39.2, 43.4, 47.6, 51.9, 60.4 };
                        R45k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R45k_sleeve.Length) R45k_sw = R45k_sleeve[ndim];
                        double[] R45k_stirp = new double[] { 27.6, 32.0, 36.4, 36.4, 40.8, 45.2, 49.6, 54.1, 62.9 };
                        R45k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R45k_stirp.Length) R45k_glt = R45k_stirp[ndim];
                        double[] Rtork_sleeve = new double[] { 2231, 2971, 3806, 4750, 5769, 6882, 8108, 9450, 12478 };
                        Rtork_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < Rtork_sleeve.Length) Rtork_sw = Rtork_sleeve[ndim];
                        double[] Rotk_stirp = new double[] { 2691, 3488, 4421, 4984, 6039, 7204, 8487, 9892, 13061 };
                        Rtork_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < Rotk_stirp.Length) Rtork_glt = Rotk_stirp[ndim];

                        R3k = 40.6;
                        double[] egrenz_par = new double[] { 17.5, 25.0, 31.9, 43.1, 48.8, 54.8, 61.1, 67.5, 80.4 };
                        egrenz = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < egrenz_par.Length) egrenz = egrenz_par[ndim];

                        double[] e2_par = new double[] { 88.1, 71.0, 62.5, 71.8, 64.9, 60.3, 57.0, 54.6, 51.2 };
                        e2 = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < e2_par.Length) e2 = e2_par[ndim];

                        double[] e45_par = new double[] { 144, 120, 103, 103, 89.8, 79.8, 71.8, 65.3, 55.3 };
                        e45 = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < e45_par.Length) e45 = e45_par[ndim];
                    }
                    if (type.StartsWith("XXL"))
                    {
                        piastra_end_grain.s = 4;
                        piastra_side_grain.s = 16;
                        piastre_s_tot = 20;
                        piastre_s_dente = 12;
                        if (tipo_collegamento > 0)
                        {
                            // For XXL only the end-grain plate changes, and the total is
                            // recomputed from the two plates: 13 + 16 = 29.
                            piastra_end_grain.s = 13;
                            piastre_s_tot = piastra_end_grain.s + piastra_side_grain.s;
                        }
                        piastra_end_grain.b = 140;
                        piastra_side_grain.b = 140;
                        double[] XS_h = new double[] { 410, 450, 490, 530, 570, 610 };
                        piastra_end_grain.h = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < XS_h.Length) piastra_end_grain.h = XS_h[ndim];
                        piastra_side_grain.h = piastra_end_grain.h;
                        // Same density scaling as XL; XXL has no per-length axial table.
                        R1k_sw = 62.3 * Ssec / 380;
                        R1k_glt = R1k_sw;

                        double[] R2k_sleeve = new double[] { 143.3, 164.6, 185.7, 206.4, 226.9, 247.3 };
                        R2k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R2k_sleeve.Length) R2k_sw = R2k_sleeve[ndim];
                        double[] R2k_stirp = new double[] { 176.0, 202.2, 228.0, 253.5, 278.7, 303.7 };
                        R2k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R2k_stirp.Length) R2k_glt = R2k_stirp[ndim];
                        double[] R45k_sleeve = new double[] { 49.8, 56.1, 62.5, 68.8, 68.8, 75.2 };
                        R45k_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R45k_sleeve.Length) R45k_sw = R45k_sleeve[ndim];
                        double[] R45k_stirp = new double[] { 51.9, 58.5, 65.1, 71.7, 71.7, 78.3 };
                        R45k_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < R45k_stirp.Length) R45k_glt = R45k_stirp[ndim];
                        double[] Rtork_sleeve = new double[] { 7079, 8660, 10381, 12308, 13415, 15568 };
                        Rtork_sw = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < Rtork_sleeve.Length) Rtork_sw = Rtork_sleeve[ndim];
                        double[] Rotk_stirp = new double[] { 7410, 9065, 10866, 12883, 14042, 16296 };
                        Rtork_glt = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < Rotk_stirp.Length) Rtork_glt = Rotk_stirp[ndim];

                        R3k = 40.6;
                        double[] egrenz_par = new double[] { 53.7, 60, 66.4, 72.9, 79.4, 86.0 };
                        egrenz = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < egrenz_par.Length) egrenz = egrenz_par[ndim];

                        double[] e2_par = new double[] { 64.9, 60.3, 57.1, 54.6, 59.3, 56.9 };
                        e2 = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < e2_par.Length) e2 = e2_par[ndim];

                        double[] e45_par = new double[] { 70.4, 61.6, 54.7, 49.3, 49.3, 44.8 };
                        e45 = 0;
                        if (nType >= 0 && ndim >= 0 && ndim < e45_par.Length) e45 = e45_par[ndim];
                    }
                }
                if (tipo == TIPI.uv_t)
                {
                    // TIPI.uv_t plates are 8 + 8 mm and take their width and height from the size
                    // name.
                    piastra_end_grain.s = 8;
                    piastra_side_grain.s = 8;
                    piastre_s_tot = 16;
                    piastre_s_dente = 4;
                    piastra_end_grain.b = B;
                    piastra_side_grain.b = B;
                    piastra_end_grain.h = H;
                    piastra_side_grain.h = H;
                    
                    try
                    {
                        // Searches UVT_Rk.dat for the "[UVT<key>]" section, then for the line
                        // matching the side-grain screw, for example "LBS 5x60". It then reads
                        // rows such as "Rax,k v1 v2 v3 v4" until a new "[" section starts or R1k
                        // has been found.
                        StreamReader sr = new StreamReader(Rk_file);
                        bool endExit = false;
                        // The screw line to look for is "<type> <d>x<L>" of the side-grain moment
                        // group; for example, d 5 and L 60 give "<type> 5x60". The file line must
                        // equal it exactly, with no trimming.
                        String dsvite = conn_side_grain_moment.vite_tipo + " "+ conn_side_grain_moment.d.ToString() + "x" + conn_side_grain_moment.L.ToString();
                        int nli = 0;
                        while (true)
                        {
                            string stR = sr.ReadLine(); nli++;
                            if (stR == null || endExit)break;
                            stR = stR.Trim();
                            if (stR == "") continue;
                            // Section headers are compared after trimming, for example "[UVT4085]"
                            // for the 40x85 size.
                            if (stR == "[UVT"+tipo_dim+"]")
                            {
                                // Value column: vite_UVT_45 + 1, shifted by 2 for partial nailing.
                                // For example, 45° screw 0 with chiodatura 0 reads column 3.
                                int i2 = vite_UVT_45+1;
                                if (chiodatura==0) i2 += 2;
                                while (true)
                                {
                                    stR = sr.ReadLine(); nli++;
                                    if (stR == null || endExit) break;
                                    if (stR.Trim() == "") continue;
                                    if (stR == dsvite) //verifico corrispondenza vite
                                    {
                                        while (true)
                                        {
                                            stR = sr.ReadLine(); nli++;
                                            if (stR == null) break;
                                            if (stR.Trim() == "") continue;
                                            // Value rows are split on single spaces. A row with
                                            // fewer than five fields, such as the next screw name,
                                            // ends the block, and so does any row containing '['.
                                            string[] ss = stR.Split(' ');
                                            if (ss.Length < 5) break;
                                            // Once R1k is set, endExit makes every enclosing loop
                                            // stop after this block; the Rax,k row also sets it
                                            // directly.
                                            if (R1k > 0) endExit = true;
                                            if (stR.Contains("[")) break;
                                            if (ss[0] == "Rax,k" && i2 < ss.Length)
                                            {
                                                R1k = clFunctionsGen.func_converti_string_to_db(ss[i2]);endExit = true;
                                            }
                                            if (ss[0] == "Rv,k" && i2 < ss.Length)
                                                {R2k =clFunctionsGen.func_converti_string_to_db(ss[i2]);}
                                            if (ss[0] == "Rup,k" && i2 < ss.Length)
                                            { Rk_up =clFunctionsGen.func_converti_string_to_db(ss[i2]); R3k = Rk_up; }
                                            // Rlat,k is read from the same column. Rows for any
                                            // other quantity are passed over.
                                            if (ss[0] == "Rlat,k"  )
                                            { if (i2 < ss.Length) R45k =clFunctionsGen.func_converti_string_to_db(ss[i2]); 
                                            }
                                        }//fine riga vite
                                        if (stR == null || endExit) break;
                                    }
                                    if (stR == null || endExit) break;

                                }
                                if (stR == null || endExit) break;
                            }
                            if (stR == null || endExit) break;
                        }//fine file
                        sr.Close(); sr.Dispose();
                    }
                    catch (Exception err)
                    {
                        // A missing or unreadable file leaves the resistances at the zero set by
                        // inizializza_data; the only other effect is the message.
                        MessageBox.Show("Impossibile leggere i dati di resistenza del connettore UVT " + tipo_dim + " : \n" + err.Message, "Rk connettore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Minimum section sizes and edge distances per UV-T size. The second 90° screw
                    // option (index 1) requires larger main-member widths and secondary-beam
                    // heights.
                    if (tipo_dim =="3070")
                    {
                        // Example for "3070" with B 30: dist_lat_min_side = (45 - 30) / 2 = 7.5
                        // mm. The vertical minimums are 10 mm on both members.
                        Bhmin = 45;
                        if (vite_UVT_90 == 1) Bhmin = 60;
                        bjmin = 45;
                        hjmin = 100;
                        if (vite_UVT_90 == 1) hjmin = 115;
                        dist_bot_min_end = 10;
                        dist_top_min_end = 10;
                        dist_bot_min_side = dist_bot_min_end;
                        dist_top_min_side = dist_top_min_end;
                        dist_lat_min_side = (bjmin - B)/2.0;
                    }
                    if (tipo_dim == "4085")
                    {
                        Bhmin = 80;
                        if (vite_UVT_90 == 1) Bhmin = 120;
                        bjmin = 70;
                        hjmin = 120;
                        if (vite_UVT_90 == 1) hjmin = 160;
                        dist_bot_min_end = 10;
                        dist_top_min_end = 10;
                        dist_bot_min_side = dist_bot_min_end;
                        dist_top_min_side = dist_top_min_end;
                        dist_lat_min_side = (bjmin - B) / 2.0;
                    }
                    if (tipo_dim == "60115")
                    {
                        Bhmin = 80;
                        if (vite_UVT_90 == 1) Bhmin = 120;
                        bjmin = 80;
                        hjmin = 180;
                        if (vite_UVT_90 == 1) hjmin = 220;
                        dist_bot_min_end = 10;
                        dist_top_min_end = 10;
                        dist_bot_min_side = dist_bot_min_end;
                        dist_top_min_side = dist_top_min_end;
                        dist_lat_min_side = (bjmin - B) / 2.0;
                    }
                    if (tipo_dim == "60160")
                    {
                        Bhmin = 80;
                        if (vite_UVT_90 == 1) Bhmin = 120;
                        bjmin = 100;
                        hjmin = 180;
                        if (vite_UVT_90 == 1) hjmin = 220;
                        dist_bot_min_end = 10;
                        dist_top_min_end = 10;
                        dist_bot_min_side = dist_bot_min_end;
                        dist_top_min_side = dist_top_min_end;
                        dist_lat_min_side = (bjmin - B) / 2.0;
                    }
                    if (tipo_dim == "60160")
                    {
                        Bhmin = 80;
                        if (vite_UVT_90 == 1) Bhmin = 120;
                        bjmin = 100;
                        hjmin = 180;
                        if (vite_UVT_90 == 1) hjmin = 220;
                        dist_bot_min_end = 10;
                        dist_top_min_end = 10;
                        dist_bot_min_side = dist_bot_min_end;
                        dist_top_min_side = dist_top_min_end;
                        dist_lat_min_side = (bjmin - B) / 2.0;
                    }
                    if (tipo_dim == "60215")
                    {
                        Bhmin = 80;
                        if (vite_UVT_90 == 1) Bhmin = 120;
                        bjmin = 100;
                        hjmin = 220;
                        if (vite_UVT_90 == 1) hjmin = 260;
                        dist_bot_min_end = 10;
                        dist_top_min_end = 10;
                        dist_bot_min_side = dist_bot_min_end;
                        dist_top_min_side = dist_top_min_end;
                        dist_lat_min_side = (bjmin - B) / 2.0;
                    }
                }
                // B and H always follow the end-grain plate, so the drawing names and the distance
                // checks use the plate size.
                B = piastra_end_grain.b;
                H = piastra_end_grain.h;
                }
                if (tipo == TIPI.lock_t)
                {
                    // The element file is looked up by the tipo_dim key. When it does not exist,
                    // it is generated from the supplier table; then the per-element reader loads
                    // it.
                    string  elementDataFile =clFunctionExtra.LockTmidi_ElementData(tipo_dim);
                    if (!File.Exists(elementDataFile))
                    {
                        LockT_Midi_ReadData_from_file();
                    }
                    LockT_Midi_ReadData_from_file_dett(null);
                    // For LOCK-T the total thickness P is split equally between the two plates.
                    piastra_end_grain.s = S_tot/2.0;
                    piastra_side_grain.s = S_tot/2.0;
                    piastre_s_tot = S_tot;
                    // The tooth thickness is set to the full thickness P.
                    piastre_s_dente = S_tot;
                    piastra_end_grain.b = B;
                    piastra_side_grain.b = B;
                    piastra_end_grain.h = H;
                    piastra_side_grain.h = H;
                    // Screw descriptions come from the lists current at this point;
                    // LockT_Midi_ReadData_from_file replaces those lists when it runs.
                    conn_endgrain_moment.descrizione = viti_UVT_90[vite_UVT_90];
                    conn_side_grain_moment.descrizione = viti_UVT_90[vite_UVT_90];
                    conn_side_grain_inclined.descrizione = viti_UVT_45[vite_UVT_45];
                    conn_endgrain_inclined.descrizione = viti_UVT_45[vite_UVT_45];
                }


                // This is the only place that returns 1; the early exits and the catch return 0.
                return 1;                
            }
            catch (Exception err)
            {
                // The message names the last step reached; for example, "err 5" means the failure
                // happened while setting screw lists or diameters.
                MessageBox.Show("Impossibile impostare correttamente i dati del connettore a scomparsa:\nerr "+step +" - " + err.Message, "connessione a scomparsa", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return 0;
        }


        /// <summary>
        /// Turns the table resistances into the values used for checking. It chooses solid-timber
        /// or glulam values and reduces shear, uplift and lateral values for eccentricity when the
        /// main beam is free to rotate (trave_princ_NoRotaz 0).
        /// </summary>
        public void calcola_resistenze_k()
        {
            double dist2, dist5, cz;
            // cx starts as the main beam width and is reused later for the reduction factors.
            double cx = traveM.b;
            string classe2 = traveM.legno.classe;
            string classe5 = traveS.legno.classe;
            // Eccentricity is half the main beam width plus half the plate thickness. Milling
            // removes the half-thickness, for example b 160 and S 14 give 87 unmilled or 80
            // milled.
            e =   cx / 2 + this.S_tot / 2;
            if (this.fresatura_opt > 0)  e = e - this.S_tot / 2;
            
            tipo_legno = "";
            // Any two assigned classes count as solid timber. Both must contain "gl" to count as
            // glulam. The check ignores case on both classes.
            if (classe2 != "" && classe5 != "") tipo_legno = "massiccio (sw)";
            if (classe2.ToLower().Contains("gl") && classe5.ToLower().Contains("gl")) tipo_legno = "lamellare (glt)";
            if (tipo == TIPI.sherpa)
            {
                // Example for M at ndim 0: solid timber gives 8.5, two glulam classes give 10.5,
                // and a missing class gives min(10.5, 8.5) = 8.5.
                R1k = R1k_sw;
                if (classe2 == "" || classe5 == "") R1k = Math.Min(R1k_glt, R1k_sw); //arrotondo alla min leg
                if (classe2.ToLower().Contains("gl") && classe5.ToLower().Contains("gl")) R1k = R1k_glt;
                R1k_calc = R1k;
                R2k = R2k_sw;
                if (classe2 == "" || classe5 == "") R2k =Math.Min(R2k_glt ,R2k_sw);//arrotondo alla min leg
                if (classe2.ToLower().Contains("gl") && classe5.ToLower().Contains("gl")) R2k = R2k_glt;
                R2k_calc = R2k;
                // Without a reduction, R2k_calc and R3k_calc keep the unreduced values set just
                // above.
                R3k_calc = R3k;
                // The reduction applies only beyond egrenz: R2k_calc = R2k / (1 + ((e - egrenz) /
                // e2)^3)^(1/3). For example, M with ndim 0, e 87, egrenz 10 and e2 32.3 give a
                // factor of about 2.44, so 12.1 becomes about 4.95 kN.
                if (trave_princ_NoRotaz == 0 && e > egrenz)
                {
                    dist2 = (e - egrenz) / e2;
                    dist2 = 1 + Math.Pow(dist2, 3.0);
                    cz = 1;
                    cx = Math.Pow(dist2, cz / 3.0);
                    // A zero e2 sets the reduced value to 0 rather than leaving an infinite or
                    // undefined result.
                    R2k_calc = R2k / cx; if (e2 == 0 || cx == 0) R2k_calc = 0;
                    R3k_calc = R3k / cx; if (e2 == 0 || cx == 0) R3k_calc = 0;
                }
                // The lateral and torsion values are taken from the solid-timber tables, whatever
                // the member classes.
                R45k = R45k_sw;
                R45k_calc = R45k;
                if (trave_princ_NoRotaz == 0)
                {
                    // The lateral value is always reduced: factor = (1 + (e / e45)^3)^(1/3). For
                    // example, e 87 and e45 50.5 give about 1.83, so 8.1 becomes about 4.43 kN.
                    dist5 = 1 + Math.Pow(e / e45, 3.0);
                    cz = 1;
                    cx = Math.Pow(dist5, cz / 3.0);
                    R45k_calc = R45k / cx;
                    if (e45 == 0 || cx == 0) R45k_calc = 0;
                }
                // Torsion has no eccentricity reduction.
                Rtork = Rtork_sw;
                Rtork_calc = Rtork;
            }// fine verifica wood
            // UV-T values come straight from UVT_Rk.dat and are copied to all variants without
            // eccentricity reduction.
            if (tipo == TIPI.uv_t)
            {
                // TIPI.lock_t values are not touched here; they stay as the per-element reader set
                // them.
                R1k_glt = R1k;
                R1k_calc = R1k;
                R1k_sw = R1k;
                R2k_glt = R2k;
                R2k_calc = R2k;
                R2k_sw = R2k;
                R3k_calc = R3k;
                R45k_calc = R45k;
                R45k_glt = R45k;
                R45k_sw = R45k;
            }

        }
        /// <summary>
        /// Copies only the identity, class and geometry of the two beams; the objects themselves
        /// are not shared. Timber properties other than the class name are not copied.
        /// </summary>
        public void copia_dati_travi(clTrave TraveM_rif, clTrave TraveS_rif)
        {
            if (TraveM_rif != null)
            {
                // Only the class name of the timber is copied; no other timber property is
                // assigned here.
                traveM.nome = TraveM_rif.nome;
                traveM.tipo = TraveM_rif.tipo;
                traveM.descrizione = TraveM_rif.descrizione;
                traveM.legno.classe = TraveM_rif.legno.classe;
                traveM.b = TraveM_rif.b;
                traveM.h = TraveM_rif.h;
                traveM.L = TraveM_rif.L;
            }
            if (TraveS_rif != null)
            {
                traveS.nome = TraveS_rif.nome;
                traveS.descrizione = TraveS_rif.descrizione;
                traveS.tipo = TraveS_rif.tipo;
                traveS.legno.classe = TraveS_rif.legno.classe;
                traveS.b = TraveS_rif.b;
                traveS.h = TraveS_rif.h;
                traveS.L = TraveS_rif.L;
            }


        }
        /// <summary>
        /// Checks plate fit and edge distances on both members, and sets screw ductility classes.
        /// dz_sec and dL_sec are the secondary beam's offsets from the main member. It returns
        /// messages, and status_verifica_distanze becomes 0 on any failure.
        /// </summary>
        public List<string> verifica_distanze(double dz_sec, double dL_sec)
        {
            List<string> report = new List<string>();
            // The check starts as passed. Each failed test sets 0 and adds a message, and the
            // later tests still run, except after the two plate-size tests.
            status_verifica_distanze = 1;
            double ddist;
            string dms = "";

            // A plate wider or taller than the secondary beam returns at once; no further
            // distances are checked, and ductility is not set.
            if (this.piastra_side_grain.b > this.traveS.b) {
                status_verifica_distanze = 0;
                dms = "larghezza della piastra > larghezza della " + traveS.descrizione;
                report.Add(dms);
                return report;                    
            }
            if (this.piastra_side_grain.h > this.traveS.h)
            {
                status_verifica_distanze = 0;
                dms = "altezza della piastra > altezza della " + traveS.descrizione;
                report.Add(dms);
                return report;                    
            }
            // TIPI.uv_t adds checks against the minimum sections that imposta computed.
            if (tipo == TIPI.uv_t && this.traveS.b < bjmin) {
                status_verifica_distanze = 0;
                dms = "larghezza della trave secondaria inferiore a bj,min = " + bjmin.ToString() + " mm";
                report.Add(dms);
            }
            if (tipo == TIPI.uv_t && this.traveS.h < hjmin)
            {
                status_verifica_distanze = 0;
                dms = "altezza della trave secondaria inferiore a hj,min = " + hjmin.ToString() + " mm";
                report.Add(dms);
            }
            if (tipo == TIPI.uv_t && this.traveM.b < Bhmin)
            {
                status_verifica_distanze = 0;
                dms = "larghezza della trave principale inferiore a Bh,min = " + Bhmin.ToString() + " mm";
                report.Add(dms);
            }

            // The lateral distance is half the free width; for example, traveS.b 120 with a 60 mm
            // plate gives 30.
            ddist = (this.traveS.b - this.piastra_side_grain.b) / 2.0; 
            if (ddist < this.dist_lat_min_side) {                    
                status_verifica_distanze = 0;
                dms = "distanza della piastra dai bordi laterali della " + traveS.descrizione + " < al minimo : " + Math.Round(ddist, 0) + " < " +   this.dist_lat_min_side + " mm";
                report.Add(dms);                    
            }
            ddist = (this.traveS.h - this.piastra_side_grain.h) / 2.0;
            if (ddist < this.dist_top_min_side)
            {
                status_verifica_distanze = 0;
                dms = "distanza della piastra dal bordo superiore della " + traveS.descrizione + " < minimo : " + Math.Round(ddist, 0) + " < " + this.dist_top_min_side + " mm";
                report.Add(dms);                    
            }
             
            ddist = (this.traveS.h - this.piastra_side_grain.h) / 2.0;
            // For LOCK-T the whole free height is compared with the bottom minimum, not half of
            // it.
            if (tipo == TIPI.lock_t) ddist = 2*ddist;
            if (ddist < this.dist_bot_min_side)
            {
                status_verifica_distanze = 0;
                dms = "distanza della piastra dal bordo inferiore della " + traveS.descrizione + " < minimo : " + Math.Round(ddist, 0) + " < " + this.dist_bot_min_side + " mm";
                report.Add(dms);                    
            }
                 
            // End distance along the main member is its length minus the absolute offset and half
            // the plate width; for example, L 3000, dL_sec 2950 and plate b 60 give 20.
            ddist = traveM.L - Math.Abs(dL_sec) - this.piastra_end_grain.b / 2.0;
            if (ddist < this.dist_bot_min_end)
            {
                status_verifica_distanze = 0;
                dms = "distanza della piastra dall'estremità della " + traveM.descrizione + " < minimo : " + Math.Round(ddist, 0) + " < " + this.dist_bot_min_end + " mm";
                if (ddist < 0) dms = "la piastra fuoriesce di " + (-ddist).ToString() + " mm dall'estremità della trave portante";
                report.Add(dms);
            }
            // dz_sec moves the plate upward: top distance is h/2 - dz - plate h/2, and bottom
            // distance is h/2 + dz - plate h/2. For example, h 400, dz 50 and plate h 170 give 65
            // at the top and 165 at the bottom.
            ddist = traveM.h / 2.0  -dz_sec- this.piastra_end_grain.h / 2.0;
            if (ddist < this.dist_top_min_end)
            {
                status_verifica_distanze = 0;
                dms = "distanza della piastra dal bordo superiore della " + traveM.descrizione + " < minimo : " + Math.Round(ddist, 0) + " < " + this.dist_top_min_end + " mm";
                if (ddist < 0) dms = "la piastra fuoriesce di " + (-ddist).ToString() + " mm dal bordo superiore della trave portante";
                report.Add(dms); 
            }
                
            ddist = traveM.h / 2.0 + dz_sec - this.piastra_end_grain.h / 2.0;
            if (ddist < this.dist_bot_min_end)
            {
                status_verifica_distanze = 0;
                dms = "distanza della piastra dal bordo inferiore della " + traveM.descrizione + " < minimo : " + Math.Round(ddist, 0) + " < " + this.dist_bot_min_end + " mm";
                if (ddist < 0) dms = "la piastra fuoriesce di " + (-ddist).ToString() + " mm dal bordo inferiore della trave portante";
                report.Add(dms);
            }
            ddist = this.conn_endgrain_inclined.L - this.piastra_end_grain.s;
            // Ductility class from the embedded length over the diameter: 10 or more gives 2, 8 to
            // 10 gives 1, and below 8 or d above 12 gives 0. For example, L 50, s 4 and d 4.5 give
            // 46 / 4.5 ≈ 10.2, so class 2.
            this.conn_endgrain_inclined.duttilita = 2;// eta e st.ro 3-5-2014
            if (ddist / this.conn_endgrain_inclined.d < 10) this.conn_endgrain_inclined.duttilita = 1;
            if (ddist / this.conn_endgrain_inclined.d < 8) this.conn_endgrain_inclined.duttilita = 0;
            if (this.conn_endgrain_inclined.d > 12) this.conn_endgrain_inclined.duttilita = 0;
            // The same ductility rule applies to each group. End-grain groups use the end-grain
            // plate thickness and side-grain groups use the side-grain plate thickness.
            ddist = this.conn_endgrain_moment.L - this.piastra_end_grain.s;
            this.conn_endgrain_moment.duttilita = 2;// eta e st.ro 3-5-2014
            if (ddist / this.conn_endgrain_moment.d < 10) this.conn_endgrain_moment.duttilita = 1;
            if (ddist / this.conn_endgrain_moment.d < 8) this.conn_endgrain_moment.duttilita = 0;
            if (this.conn_endgrain_moment.d > 12) this.conn_endgrain_moment.duttilita = 0;

            ddist = this.conn_side_grain_inclined.L - this.piastra_side_grain.s;
            this.conn_side_grain_inclined.duttilita = 2;
            if (ddist / this.conn_side_grain_inclined.d < 10) this.conn_side_grain_inclined.duttilita = 1;
            if (ddist / this.conn_side_grain_inclined.d < 8) this.conn_side_grain_inclined.duttilita = 0;
            if (this.conn_side_grain_inclined.d > 12) this.conn_side_grain_inclined.duttilita = 0;
            ddist = this.conn_side_grain_moment.L - this.piastra_side_grain.s;
            this.conn_side_grain_moment.duttilita = 2;
            if (ddist / this.conn_side_grain_moment.d < 10) this.conn_side_grain_moment.duttilita = 1;
            if (ddist / this.conn_side_grain_moment.d < 8) this.conn_side_grain_moment.duttilita = 0;
            if (this.conn_side_grain_moment.d > 12) this.conn_side_grain_moment.duttilita = 0;
            // ETA is reset to the approval of the current family; the other families get an empty
            // text.
            ETA = "";
            if (tipo == TIPI.sherpa) ETA = "ETA-12/0067";
            if (tipo == TIPI.lock_t) ETA = "ETA-19/0831";
            return report;
        }//end verifica distanze 
        /// <summary>
        /// Returns the non-empty warning lines that LockT_Midi_ReadData_from_file_dett saved for
        /// the current code. It returns an empty list if no file exists.
        /// </summary>
        public List<string> ListMessErr()
        {
            List<string> ls = new List<string>();

            // The name comes from codice, so it is the file that the _dett reader wrote for the
            // same code.
            string errF = clFunctionExtra.LockTmidi_errorfile(codice);
            if (!File.Exists(errF)) return ls;
            string strF = "";
            // using closes the reader even if reading throws.
            using (StreamReader ssr = new StreamReader(errF))
            {
                while (true)
                {
                    strF = ssr.ReadLine();
                    if (strF == null) break;
                    strF = strF.Trim();
                    if (strF == "") continue;
                    ls.Add(strF);
                }
            }
            return ls;
        }
        /// <summary>
        /// Service class must be 1 or 2 and timber strength at least 24. Any failure sets
        /// status_controlli to 0.
        /// </summary>
        public List<string> report_verifica(int classe_uso, double legno_fmk)
        {
            List<string> errori = new List<string>();
            // Values of 0 or below mean no class was given, and values of 3 or above are rejected.
            if (classe_uso <= 0) errori.Add("Classe d'uso non indicata");
            if (classe_uso > 2) errori.Add("Connessioni a scomparsa possono essere usate solo in classe d'uso 1 e 2");
            // A strength of exactly 24 passes.
            if (legno_fmk < 24)
                errori.Add("Connessioni a scomparsa possono essere usate solo con legno di classe 24 o superiore (C24, Gl24, D24...)");
            // Each call overwrites status_controlli, including a 0 set earlier by the per-element
            // reader.
            status_controlli = 1;
            if (errori.Count > 0)
            {
                status_controlli = 0;
            }
            return errori;
        }
        /// <summary>
        /// Saves only the choices. Resistances and dimensions are rebuilt by imposta on load.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // The attribute names must match those xml_read looks for: "tpNr" holds
            // trave_princ_NoRotaz, and "ftoll" holds both tolerances joined by '|'.
            XmlNode elem = xDoc.CreateElement("sherpa");
            ((XmlElement)elem).SetAttribute("numero", numero.ToString());
            ((XmlElement)elem).SetAttribute("nome", nome);
            ((XmlElement)elem).SetAttribute("type", type);
            ((XmlElement)elem).SetAttribute("dim", dim.ToString());
            ((XmlElement)elem).SetAttribute("nType", nType.ToString());
            ((XmlElement)elem).SetAttribute("ndim", ndim.ToString());
            ((XmlElement)elem).SetAttribute("tpNr", this.trave_princ_NoRotaz.ToString());
            ((XmlElement)elem).SetAttribute("fresatura_opt", fresatura_opt.ToString());
            ((XmlElement)elem).SetAttribute("ftoll", fresatura_toll[0].ToString() + "|" + fresatura_toll[1].ToString());
            ((XmlElement)elem).SetAttribute("tipo", tipo.ToString());
            ((XmlElement)elem).SetAttribute("vite_UVT_45", vite_UVT_45.ToString());
            ((XmlElement)elem).SetAttribute("vite_UVT_90", vite_UVT_90.ToString());
            ((XmlElement)elem).SetAttribute("chiodatura", chiodatura.ToString());
            ((XmlElement)elem).SetAttribute("preforo_S", preforo_S.ToString());
            ((XmlElement)elem).SetAttribute("stop_opt", stop_opt.ToString());
          
            // The element is returned without being attached to any parent.
            return elem;
        }
        /// <summary>
        /// Each attribute is optional; a missing attribute keeps the current value. The final
        /// imposta(-1, -1) rebuilds everything from the loaded indexes, so tipo, nType and ndim
        /// must be read before it.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            string tmp = "";
            // Each attribute is parsed in its own try. Some failures show a message and others are
            // ignored silently, and reading goes on either way.
            if (xN.Attributes.GetNamedItem("numero") != null)
                try
                { numero =clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value); }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del connettore sherpa.\n Errore in fase di lettura.\n\n" + err.Message);
                };
            // tipo is read early because the final imposta call rebuilds types and every derived
            // value from it.
            if (xN.Attributes.GetNamedItem("tipo") != null)
                try
                { tipo =clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value); }
                catch (Exception)
                {
                };    
            if (xN.Attributes.GetNamedItem("nome") != null)
                try
                { nome = xN.Attributes.GetNamedItem("nome").Value; }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del connettore sherpa.\n Errore in fase di lettura.\n\n" + err.Message);
                };    
            if (xN.Attributes.GetNamedItem("type") != null)
                try
                { type = xN.Attributes.GetNamedItem("type").Value; }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati connettore sherpa.\n Errore in fase di lettura.\n\n" + err.Message);
                };
            if (xN.Attributes.GetNamedItem("dim") != null)
                try
                { dim =clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("dim").Value); }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + err.Message);
                };
            if (xN.Attributes.GetNamedItem("ndim") != null)
                try
                { ndim =clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("ndim").Value); }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + err.Message);
                };
            if (xN.Attributes.GetNamedItem("nType") != null)
                try
                { nType =clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("nType").Value); }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + err.Message);
                };
            if (xN.Attributes.GetNamedItem("chiodatura") != null)
                try
                { chiodatura =clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("chiodatura").Value); }
                catch (Exception)
                {
                };
            if (xN.Attributes.GetNamedItem("fresatura_opt") != null)
                try
                { fresatura_opt =clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("fresatura_opt").Value); }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + err.Message);
                };
            if (xN.Attributes.GetNamedItem("preforo_S") != null)
                try
                { preforo_S =clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("preforo_S").Value); }
                catch (Exception)
                {
                };
            if (xN.Attributes.GetNamedItem("stop_opt") != null)
                try
                { stop_opt =clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stop_opt").Value); }
                catch (Exception)
                {
                };
            if (xN.Attributes.GetNamedItem("ftoll") != null)
                try
                {
                    tmp = xN.Attributes.GetNamedItem("ftoll").Value;
                    // A single value in "ftoll" leaves the second tolerance at 0, not at its
                    // default of 2.
                    fresatura_toll = new double[2];
                    string[] ss = tmp.Split('|');
                    fresatura_toll[0] =clFunctionsGen.func_converti_string_to_db(ss[0]);
                    if (ss.Length > 1) fresatura_toll[1] =clFunctionsGen.func_converti_string_to_db(ss[1]);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            if (xN.Attributes.GetNamedItem("tpNr") != null)
                try
                { trave_princ_NoRotaz =clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tpNr").Value); }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + err.Message);
                };
            if (xN.Attributes.GetNamedItem("vite_UVT_90") != null)
                try
                { vite_UVT_90 =clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vite_UVT_90").Value); }
                catch (Exception)
                {
                };
            if (xN.Attributes.GetNamedItem("vite_UVT_45") != null)
                try
                { vite_UVT_45 =clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vite_UVT_45").Value); }
                catch (Exception)
                {
                }; 
            // Rebuilds the connector from the loaded nType and ndim. When ndim is -1, imposta
            // returns 0 without loading any resistances.
            imposta(-1, -1);
        }
    }
}
