/*
 * Holds one steel-plate connection block of the structural model, together with the data of the
 * bracket, hold-down or column base it stands for. That data is a list of plates with their
 * drilling patterns, anchors, parameters and many angolare_* fields with sizes, codes and
 * characteristic resistances. importa_da_archivio turns an archive XML component into two leg
 * plates with hole layouts and resistance arrays. angolare_imposta_piastre and
 * portapilastri_dimensiona then size and place plates and connectors with VDProLib5 matrices, and
 * the resistance helpers read the shared arrays, mostly multiplying stored values by 1000 and
 * picking entries with angolare_chiodatura_totale, angolare_connettore and
 * angolare_ancoraggi_tipo. Several routines find plates by tag or take them as piastre[0] and
 * piastre[1], so the order of that list matters; xml_write and xml_read store everything as a
 * BloccoPiastre element whose arrays are joined with '|'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using VDProLib5;
using System.Resources;
using System.DirectoryServices;
using System.Management;


namespace ixraVel 
{
    [Serializable]
    public partial class clBloccoPiastre 
    {
        public string descrizione = "";
        public int numero;
        public string nome_m = "";

        /// <summary>
        /// Choice list for the producer; produttore_index, saved and read back as an attribute,
        /// selects an entry, and its default 0 picks the first, catch-all choice.
        /// </summary>
        public string[] produttori = new string[] { "tutti", "Borga Italia srl", "Rothoblaas" };
        /// <summary>
        /// Integer flags (1 = on) that the methods here only persist, as the esiste and tv
        /// attributes of the BloccoPiastre element.
        /// </summary>
        public int esiste = 1;
        public int tv = 1;
        /// <summary>
        /// Saved as the attribute piastre_disegna_fori_3D; when that attribute is unreadable
        /// xml_read swallows the parse error and the current value, 1 by default, stays.
        /// </summary>
        public int piastre_disegna_fori_3D = 1;
        public string Simmetria = "";
        /// <summary>
        /// Optional segment of the block names: when not empty, blkname and its three 2D variants
        /// insert it plus a dash right after the fixed prefix.
        /// </summary>
        public string codeblk = "";
        /// <summary>
        /// Suffix of every block name built by blkname and its 2D variants; it follows the last
        /// dash even when empty, so an empty group leaves the name ending in a dash.
        /// </summary>
        public string gruppo = "";
        /// <summary>
        /// Archive key of the component; portapilastri_dimensiona first stores the column-base code
        /// here and a few steps later replaces it with the numeric id as text.
        /// </summary>
        public string archivio_componenti_id = "";
        public string archivio_list_show = "";
        /// <summary>
        /// Archive family of the component; portapilastri_dimensiona sets it to portapilastri_croce
        /// before sizing the column base.
        /// </summary>
        public string archivio_componenti_tipo = "";
        public int produttore_index = 0;
        public string PG1_show = "";
        /// <summary>
        /// Kind of block: angolare_imposta_piastre continues for "angolare" or "HD" (among other
        /// marks) and portapilastri_dimensiona sets it to "portapilastri". It stays null until set
        /// or read, and xml_write stores it as an attribute.
        /// </summary>
        public string tipo;
        /// <summary>
        /// Persisted as True/False text and read back with Boolean.Parse, so any other stored text
        /// raises, shows a load warning and keeps the current value.
        /// </summary>
        public bool DimensionaAutom = true;
        /// <summary>
        /// Mirror distance of the second bracket; angolare_imposta_piastre copies angolare_distanza
        /// here when two brackets per joint are chosen (angolare_disposizione equal to 1).
        /// </summary>
        public double simmetria_distanza = 0;

        /// <summary>
        /// Plates of the block. The bracket routines treat piastre[0] and piastre[1] as the two
        /// legs or find them by tag, importa_da_archivio reduces the list to exactly two, and the
        /// column base receives its four plates by reference.
        /// </summary>
        public List<clPiastra> piastre = new List<clPiastra>();
        public List<clAstaAcciaio> AsteAcciaio = new List<clAstaAcciaio>();
        /// <summary>
        /// Anchorage block; its tirafondo receives the concrete resistance in angolare_R1k_cls and
        /// the two-anchor shear in angolare_airtech_calcola_resistenza, and xml_write writes it as
        /// a child node.
        /// </summary>
        public clBloccoAncoraggio Ancoraggio = new clBloccoAncoraggio();
        /// <summary>
        /// User parameters of the block, found by tag; xml_read merges saved ones into this list by
        /// tag instead of replacing it, and importa_da_archivio sets their pg to 0 or 1.
        /// </summary>
        public List<clParametro> Parametri = new List<clParametro>();
        public List<clSaldatura> Saldature = new List<clSaldatura>();
        /// <summary>
        /// Steel for the plates; its classe indexes classi, and both importa_da_archivio and
        /// portapilastri_dimensiona reset it to 0 and copy it into every plate's own steel.
        /// </summary>
        public clMaterialeAcciaio acciaio_piastre = new clMaterialeAcciaio();
        /// <summary>
        /// Explicit resistances; portapilastri_dimensiona replaces this object with a fresh
        /// instance on each run, dropping earlier values.
        /// </summary>
        public clResistenze Resistenze_esplicite = new clResistenze();


        //----------------------------------------vecchio minicadSTAFFA
        public clStaffaAlu StaffaAlu;
        //----------------------------------------
        public clPerno perno;
        /// <summary>
        /// Set to 1 to let angolare_imposta_piastre build the legs even when tipo and angolare_tipo
        /// do not name a bracket; persisted as the angolare attribute.
        /// </summary>
        public int angolare;
        public int angolare_std;
        public string angolare_descrizione = "";
        /// <summary>
        /// Leg lengths, width and thickness of the bracket. angolare_descrizione_imposta names it a
        /// flat plate when L1 or L2 is 0, and angolare_imposta_piastre copies these values into the
        /// heights, widths and thicknesses of the leg plates.
        /// </summary>
        public double angolare_L1 = 100;
        public double angolare_L2 = 100;
        public double angolare_b = 120;
        public double angolare_s = 3;
        /// <summary>
        /// Row selector (0 or 1) for the resistance arrays and connector counts: angolare_R1k_wood
        /// and angolare_get_numero_connettori index with it, so values beyond the bounds of those
        /// arrays make the lookups throw.
        /// </summary>
        public int angolare_chiodatura_totale = 1;
        public int angolare_db_id = 0;
        public string angolare_connettore_descr = "viti speciali d5,0 x 60";
        /// <summary>
        /// Column index into angolare_R1k_timber; angolare_R1k_wood resets it to 0 when it is not
        /// below the length of angolare_connettori.
        /// </summary>
        public int angolare_connettore = 3;
        public string[] angolare_disposizioni = new string[] { "un angolare per giunzione", "2 angolari per giunzione" };
        public string[] angolare_tipi = new string[] { "Top 80", "Top 120", "Top 80 Vario", "Top 120 Vario", "1867", "2197", "110/170S", "50/595", "80/598", "110/5911", "994", "1293", "645", "543", "993", "653", "26910", "16910", "3691025", "3691015", "WHT", "altro" };
        /// <summary>
        /// Connector names; their count is the number of columns angolare_R1k_wood expects in
        /// angolare_R1k_timber, and importa_da_archivio or xml_read can replace the list from '|'
        /// separated text.
        /// </summary>
        public string[] angolare_connettori = new string[] { "chiodi Anker d4x40", "chiodi Anker d4x60", "viti d5x40", "viti d5x60", "altro" };
        /// <summary>
        /// Connector counts whose layout depends on the length: one entry shared by all choices,
        /// two entries one per nailing choice, four entries read in pairs; see
        /// angolare_get_numero_connettori.
        /// </summary>
        public int[] angolare_connettori_numero = new int[4];
        public string angolare_tipo = "";
        public int angolare_legno_cemento = 0;
        public int angolare_opt = 0;
        public int angolare_ancoraggi_tipo = 0;
        public double angolare_Rz = 0;
        public int angolare_scheda_tecnica_allegata = 0;
        public int angolare_disposizione = 1;
        public double angolare_distanza = 0;
        public double angolare_gap = 0;
        /// <summary>
        /// Wood resistance table with one row per nailing choice and one column per connector; null
        /// until xml_read fills it, and while it is missing angolare_R1k_wood falls back to
        /// angolare_R1k_tot.
        /// </summary>
        public double[,] angolare_R1k_timber ;
        public double angolare_R2k_cls = 0;
        public double angolare_piastra_cx_min = 0;
        public int angolare_utente_show_Rk = 0;//spunta la resistenza utente nel pdf
        /// <summary>
        /// Characteristic resistance arrays. angolare_inizializza_data_Rk replaces the R1k, R2k and
        /// R4k arrays with four zeros, xml_read keeps at least two entries in each, and
        /// importa_da_archivio writes entries 0 and 1 directly.
        /// </summary>
        public double[] angolare_R1k_tot = new double[2];
        public double[] angolare_R2k_tot = new double[2];
        /// <summary>
        /// Concrete resistance per anchor type; it is only used when its length matches
        /// angolare_ancoraggi_tipi, and then angolare_ancoraggi_tipo picks the entry.
        /// </summary>
        public double[] angolare_Rk_cls = new double[2];
        public double[] angolare_R4k_tot = new double[2];
        /// <summary>
        /// Steel resistance values of which only entry 0 is read, divided by the gammaM2 of a
        /// default plate steel in angolare_R1k_steel and angolare_R1d.
        /// </summary>
        public double[] angolare_Rk_acciaio = new double[2];
        /// <summary>
        /// Hole edge distances on leg L1: angolare_get_ingombroY_fori_L1 stores the distance to the
        /// nearest hole in [0] and from the farthest hole to the leg end in [2]; xml_read resets
        /// any stored array not of length 4 to zeros.
        /// </summary>
        public double[] angolare_fori_dist_L1 = new double[] { 25, 10, 10, 10 };
        /// <summary>
        /// Hole distances on leg L2 used by the QI step of importa_da_archivio: [2] is the side
        /// margin on each side, [0] plus [1] shifts the holes along the leg, and [0], [1] and [3]
        /// together are taken off the usable height.
        /// </summary>
        public double[] angolare_fori_dist_L2 = new double[] { 25, 10, 10, 10 };
        /// <summary>
        /// Two values persisted as ang_p_ey; xml_read replaces a stored array of any other length
        /// by two zeros.
        /// </summary>
        public double[] angolare_piastra_ey = new double[2];
        public string angolare_eta = "ETAG 015|ETA-09/0322";
        public string angolare_acciaio = "S 250GD+Z275";
        public string angolare_produttore = "Rothoblaas";
        public string angolare_connettore_cemento = "";
        public string angolare_codice = "WBR170";
        public string angolare_blk2D_lat = ""; //lista di id dei blocchi blk relativi all'angolare
        public string angolare_blk2D_quotato = ""; //lista di id dei blocchi blk relativi all'angolare
        public string angolare_blk2D_front = ""; //lista di id dei blocchi blk relativi all'angolare
        public string angolare_blk3D = ""; //lista di id dei blocchi blk relativi all'angolare
        public string angolare_img_2D = "AB110-170S_2D.JPG";
        public string angolare_img_3D = "AB110-170S_3D.PNG";
        public double angolare_ancoraggi_d = 10;
        public double angolare_ancoraggio_ktpar = 1;
        public int angolare_ancoraggi_numero = 1;
        public double angolare_ancoraggi_d4 = 38;
        /// <summary>
        /// Anchor type names split from '|' text; xml_read and xml_write replace null with an empty
        /// array, which angolare_R1d relies on when it reads the length without a null check.
        /// </summary>
        public string[] angolare_ancoraggi_tipi = new string[0];
        public string[] angolare_ancoraggi_tipi_data = new string[0];
        /// <summary>
        /// Stays -1 until an IN node is imported; importa_da_archivio parses that node's text as an
        /// integer.
        /// </summary>
        public int angolare_ancoraggi_IN = -1;
        public XmlNode xAngolare;
        /// <summary>
        /// Column-base data; created on demand by importa_da_archivio and replaced by a new
        /// instance in every portapilastri_dimensiona call.
        /// </summary>
        public clPortaPilastro portapilastro;
        public string angolare_prescrizioni = "";
        /// <summary>
        /// Block transform, created through the VD control the first time angolare_imposta_piastre
        /// gets past its type checks, and only initialised there.
        /// </summary>
        public VDProLib5.vdmatrix MatrX;
        public VDProLib5.vdmatrix MatrXSimm;
        /// <summary>
        /// Column-base codes selected by numeric id. Entry 0 is a free placeholder; the others are
        /// series, size and connector joined by dashes, and the column-base methods require exactly
        /// three dash-separated parts.
        /// </summary>
        public string[] portapilastri_croce_list = new string[] { "utente", 
                                                                    "XS10-120-SBD", 
                                                                  "XS10-120-STA", 
                                                                  "XS10-160-SBD",
                                                                  "XS10-160-STA",
                                                                  "XR10-120-R1",
                                                                  "XR10-120-R2" };


        /// <summary>
        /// Created by xml_read only when an AD node exists; xml_write writes the AD node only while
        /// it is not null.
        /// </summary>
        public clAngolare_data Angolare_data;
        public int Angolare_data_tipo = 0;
        public int Angolare_data_rib = 0;
        /// <summary>
        /// DATA node carried through save and load: importa_da_archivio creates an empty one in a
        /// scratch document when missing, and xml_write copies its content into the output.
        /// </summary>
        public XmlNode xData;
        public List<double[]> ListMatrX = new List<double[]>();
        public double[] P0 = new double[3];
        public double[] Pins = new double[3];
        public double[] Pins2D = new double[3];

        /// <summary>
        /// Display name: an empty nome_m is replaced by connessione- plus numero and stored, so
        /// with numero 7 the first read yields connessione-7 and fixes it in nome_m from then on,
        /// even if numero changes later.
        /// </summary>
        public string nome
        {
            get
            {
                if (nome_m == "")
                {
                    nome_m = "connessione-" + numero.ToString();
                }
                return nome_m;
            }
            set
            {
                nome_m = value;
            }
        }
        /// <summary>
        /// Block name: fixed prefix, then codeblk and a dash if set, then numero, a dash and
        /// gruppo; codeblk A, numero 3 and gruppo g1 give blkbloccopiastre-A-3-g1, and an empty
        /// codeblk gives blkbloccopiastre-3-g1. The setter discards its value.
        /// </summary>
        public string blkname
        {
            get
            {
                string n = "blkbloccopiastre-";
                if (codeblk != "")
                {
                    n += codeblk + "-";
                }
                n += numero.ToString() + "-" + gruppo;
                return n;
            }
            set { }
        }
        /// <summary>
        /// Same pattern with _2Dfront placed before the group dash, so numero 3 and gruppo g1
        /// without codeblk give blkbloccopiastre-3_2Dfront-g1; the setter ignores its value.
        /// </summary>
        public string blkname_2D_front
        {
            get
            {
                string n = "blkbloccopiastre-";
                if (codeblk != "")
                {
                    n += codeblk + "-";
                }
                n += numero.ToString() + "_2Dfront-" + gruppo;
                return n;
            }
            set { }
        }
        /// <summary>
        /// Same pattern with the _2Dlat marker, e.g. blkbloccopiastre-A-3_2Dlat-g1 with codeblk A;
        /// the setter ignores its value.
        /// </summary>
        public string blkname_2D_lat
        {
            get
            {
                string n = "blkbloccopiastre-";
                if (codeblk != "")
                {
                    n += codeblk + "-";
                }
                n += numero.ToString() + "_2Dlat-" + gruppo;
                return n;
            }
            set { }
        }
        /// <summary>
        /// Same pattern with the _2Dtop marker, e.g. blkbloccopiastre-3_2Dtop-g1 without codeblk;
        /// the setter again ignores its value.
        /// </summary>
        public string blkname_2D_top
        {
            get
            {
                string n = "blkbloccopiastre-";
                if (codeblk != "")
                {
                    n += codeblk + "-";
                }
                n += numero.ToString() + "_2Dtop-" + gruppo;
                return n;
            }
            set { }
        }
        /// <summary>
        /// Builds and stores the bracket label. A zero product of L1 and L2 marks a flat plate and
        /// only the non-zero lengths are written, otherwise both appear as L1xL2; width and
        /// thickness follow. L1 100, L2 100, b 120 and s 3 give angolare 100x100x120x3, while L1
        /// 200 with L2 0 gives a plate label ending 200x120x3. With bsteel the explicit grade is
        /// appended, or the name of the current acciaio_piastre class when that grade is empty.
        /// </summary>
        public string angolare_descrizione_imposta(bool bsteel)
        {
            string an = "angolare ";
            if (angolare_L1 * angolare_L2 == 0)
            {
                an = "piastra ";
                if (angolare_L1 > 0)
                {
                    an += angolare_L1.ToString();
                }
                if (angolare_L2 > 0)
                {
                    an += angolare_L2.ToString();
                }
            }
            else
            {
                an += angolare_L1.ToString() + "x"
                    + angolare_L2.ToString();
            }
            an += "x" + angolare_b.ToString()
                + "x" + angolare_s.ToString();
            if (bsteel && angolare_acciaio != "")
            {
                an += " acciaio " + angolare_acciaio;
            }
            if (bsteel && angolare_acciaio == "")
            {
                an += " acciaio " + acciaio_piastre.classi[acciaio_piastre.classe];
            }
            angolare_descrizione = an;
            return an;
        }
        /// <summary>
        /// Returns 1 when the first anchor record from List_ancoranti_get_by_codice(false) has a
        /// field containing R2k_in and, in the same or a later field, one containing R2k_out;
        /// otherwise 0. An out field before any in field does not count, and an empty list gives 0.
        /// </summary>
        public int angolare_in_out_option()
        {
            List<string[]> arr = List_ancoranti_get_by_codice(false);
            if (arr.Count == 0)
            {
                return 0;
            }
            // inout stays -1 until an R2k_in field is seen, so an R2k_out field on its own cannot
            // make the method return 1.
            int inout = -1;
            for (int i = 0; i < arr[0].Length; i++)
            {
                if (arr[0][i].Contains("R2k_in"))
                {
                    inout = 0;// "in";
                }
                if (arr[0][i].Contains("R2k_out") && inout == 0)
                {
                    return 1;// "out";
                }
            }
            return 0;// "in";
        }
        /// <summary>
        /// Replaces the three resistance arrays with new four-entry zero arrays, whatever length
        /// was loaded; mode full also clears code, description, approval text and producer.
        /// </summary>
        public void angolare_inizializza_data_Rk(string mode)
        {
            angolare_R1k_tot = new double[]{0,0,0,0 };
            angolare_R2k_tot = new double[] { 0, 0, 0, 0 }; 
            angolare_R4k_tot = new double[] { 0, 0, 0, 0 };//non piu utilizzato 140
            if (mode == "full")
            {
                angolare_codice = "";
                angolare_descrizione = "";
                angolare_eta = "";
                angolare_produttore = "";
            }
        }
        /// <summary>
        /// Wood resistance times 1000. Passing -1 uses angolare_chiodatura_totale as the row. When
        /// angolare_R1k_timber exists with at least two rows and one column per connector name it
        /// returns table[row, connector]; otherwise it falls back to angolare_R1k_tot: empty gives
        /// 0, one entry gives that entry, and longer arrays are indexed by
        /// angolare_chiodatura_totale rather than the passed row. Example: R1k_tot {3.5, 4.2} with
        /// angolare_chiodatura_totale 1 gives 4200.
        /// </summary>
        public double angolare_R1k_wood(int chiodatura)
        {
            if (chiodatura == -1)
            {
                chiodatura = angolare_chiodatura_totale;
            }
            double R1d = 0;
            if ((angolare_R1k_timber != null) &&
                    angolare_R1k_timber.GetLength(0) > 1 &&
                    angolare_R1k_timber.GetLength(1) >= angolare_connettori.Length)
            {                
                // An out-of-range connector index is written back as 0, so this lookup also
                // changes the stored selection.
                if (angolare_connettore >= angolare_connettori.Length)
                {
                    angolare_connettore = 0;
                }
                R1d = 1000 * angolare_R1k_timber[chiodatura,angolare_connettore];
                return R1d;
            }
            if (angolare_R1k_tot.Length == 0)
            {
                return 0;
            }
            if (angolare_R1k_tot.Length < 2)
            {
                return 1000 * angolare_R1k_tot[0];
            }
            if (angolare_R1k_tot.Length >= 2)
            {
                return 1000 * angolare_R1k_tot[angolare_chiodatura_totale];
            }
            if (angolare_R1k_tot.Length >= 2 * angolare_connettori.Length)
            {
                return 1000 * angolare_R1k_tot[2 * angolare_chiodatura_totale + angolare_connettore];
            }
            return 0;
        }
        /// <summary>
        /// Builds the washer plate for codes starting WHT when leg L2 is positive, else returns
        /// null. It starts from a 70 x 77 x 20 plate with one hole of diameter 18 at y 33 and then
        /// overrides size, description and drilling diameter per code. The plate is built fresh on
        /// each call and is not added to piastre.
        /// </summary>
        public clPiastra angolare_HD_washer()
        {
            clPiastra pw = null;
            bool w = false;
            if (angolare_codice.StartsWith("WHT") && angolare_L2 > 0)
            {
                pw = new clPiastra();
                pw.numero = 301;
                pw.b = 70;
                pw.h = 77;
                pw.s = 20;
                clForatura fw = new clForatura();
                fw.numero = 1;
                clForo fo1 = new clForo();
                fo1.Pin = new double[2] { pw.b / 2, pw.h / 2 };
                pw.descrizione = "WHTW50";
                fw.d = 18;
                fo1.d = fw.d;
                fo1.Pin[1] = 33;
                if (angolare_codice == "WHT15")
                {
                    pw.b = 50;
                    pw.h = 56;
                    pw.s = 6;
                    pw.descrizione = "WHTW6016";
                    w = true;
                }
                if (angolare_codice == "WHT20")
                {
                    pw.b = 50;
                    pw.h = 56;
                    pw.s = 6;
                    pw.descrizione = "WHTW6020";
                    w = true;
                    fw.d = 22;
                }
                if (angolare_codice == "WHT30")
                {
                    pw.b = 70;
                    pw.h = 66;
                    pw.s = 10;
                    pw.descrizione = "WHTW8020";
                    w = true;
                    fw.d = 22;
                }
                if (angolare_codice == "WHT40")
                {
                    pw.b = 70;
                    pw.h = 66;
                    pw.s = 10;
                    pw.descrizione = "WHTW8024";
                    w = true;
                    fw.d = 26;
                }
                if (angolare_codice == "WHT55")
                {
                    pw.b = 70;
                    pw.h = 66;
                    pw.s = 12;
                    pw.descrizione = "WHTW8024L";
                    w = true;
                    fw.d = 26;
                }
                if (angolare_codice == "WHT440")
                {
                    pw.b = 50;
                    pw.h = 56;
                    pw.s = 10;
                }
                if (angolare_codice == "WHT540")
                {
                    pw.b = 51;
                    pw.h = 56;
                    pw.s = 10;
                }
                if (angolare_codice == "WHT620")
                {
                    pw.b = 70;
                    pw.h = 77;
                    pw.s = 20;
                }
                if (angolare_codice == "WHT740")
                {
                    pw.b = 130;
                    pw.h = 80;
                    pw.s = 40;
                }
                // These later checks refine description and hole data of WHT540, WHT620 and WHT740
                // by anchor type after their size was set above; WHT620 with an anchor type other
                // than 0 or 1 keeps the default description.
                if (angolare_codice == "WHT540" && angolare_ancoraggi_tipo > 1)
                {
                    pw.descrizione = "WHTW50L";
                    fw.d = 22;
                    fo1.d = fw.d;
                    fo1.Pin[1] = 33;
                }
                if (angolare_codice == "WHT620" && angolare_ancoraggi_tipo == 0)
                {
                    pw.descrizione = "WHTW70";
                    fw.d = 22;
                    fo1.d = fw.d;
                    fo1.Pin[1] = 37;
                }
                if (angolare_codice == "WHT620" && angolare_ancoraggi_tipo == 1)
                {
                    pw.descrizione = "WHTW70L";
                    fw.d = 26;
                    fo1.d = fw.d;
                    fo1.Pin[1] = 37;
                }
                if (angolare_codice == "WHT740")
                {
                    pw.descrizione = "WHTW130";
                    fw.d = 29;
                    fo1.d = fw.d;
                    fo1.Pin[1] = 37.5;
                }
                pw.Forature.Add(fw);
                fw.Fori.Add(fo1);
                // Only WHT15, WHT20, WHT30, WHT40 and WHT55 reach here. A missing washer_exist
                // parameter is added with a new number and value 1; an existing one keeps its
                // value, but page, tag, options, category and title are rewritten on each call.
                if (w)
                {
                    clParametro pwe = clFunctionsGen.func_Find_parametro("washer_exist", ref Parametri);
                    if (pwe == null)
                    {
                        pwe = new clParametro();
                        pwe.num = clFunctionsGen.get_num_new_parametro(ref Parametri);
                        Parametri.Add(pwe);
                        pwe.value = "1";
                    }
                    pwe.pg = 0;
                    pwe.tag = "washer_exist";
                    pwe.opzioni = new string[,] { { "1", "SI" }, { "0", "NO" } };
                    pwe.categoria = "washer-rondella";
                    pwe.titolo = "esiste";
                    // For these three codes the washer is forced on: value 1 and a single yes
                    // option, so the user cannot switch it off.
                    if (angolare_codice == "WHT30" ||
                        angolare_codice == "WHT40" ||
                        angolare_codice == "WHT55")
                    {
                        pwe.value = "1";
                        pwe.opzioni = new string[,] { { "1", "SI" } };
                    }
                }
            }
            return pw;
        }
        /// <summary>
        /// Concrete resistance times 1000. When angolare_Rk_cls is non-empty and has one entry per
        /// anchor type name, the entry chosen by angolare_ancoraggi_tipo is first written into the
        /// anchor's ancorante_Nrd; the stored ancorante_Nrd is then returned. Example: Rk_cls
        /// {12.5, 18} with tipo 1 sets 18 and returns 18000. A null Ancoraggio or tirafondo gives
        /// 0.
        /// </summary>
        public double angolare_R1k_cls()
        {
            if ((angolare_Rk_cls != null) &&
                (angolare_ancoraggi_tipi != null) &&
                (angolare_Rk_cls.Length > 0) &&
                (angolare_ancoraggi_tipi.Length == angolare_Rk_cls.Length))//e non =0
            {
                // This write comes before the null checks below, so when the arrays match it needs
                // Ancoraggio and its tirafondo to exist.
                this.Ancoraggio.tirafondo.ancorante_Nrd =
                    angolare_Rk_cls[angolare_ancoraggi_tipo];
            }
            if (this.Ancoraggio == null)
            {
                return 0;
            }
            if (this.Ancoraggio.tirafondo == null)
            {
                return 0;
            }
            return 1000 * this.Ancoraggio.tirafondo.ancorante_Nrd;
        }        
        /// <summary>
        /// Steel resistance of the bracket: entry 0 of angolare_Rk_acciaio times 1000 divided by
        /// the gammaM2 of a default plate, so 20 with a gammaM2 of 1.25 gives 16000. When that is
        /// 0, the plate tagged as the first leg is searched and the smaller of the two values from
        /// piastra_tie_down_calcola_Nrk is used; with no such plate the result is 0.
        /// </summary>
        public double angolare_R1k_steel()
        {
            clPiastra pd = new clPiastra();	
		    double R1k_lamiera = 0;
            if ((angolare_Rk_acciaio != null) && (angolare_Rk_acciaio.Length > 0))
            {
                R1k_lamiera = 1000 * angolare_Rk_acciaio[0] / pd.acciaio.gammaM2;
            }
            if (R1k_lamiera == 0)
            {
                clPiastra p = clFunctionsGen.func_find_piastra("tag-angolare-1", 0, ref piastre);
                if (p != null)
                {
                    double[] R1ktemp = clFunctionsGen.piastra_tie_down_calcola_Nrk(p);
                    R1k_lamiera = Math.Min(R1ktemp[0], R1ktemp[1]);
                }
            }
            return R1k_lamiera;
        }
        /// <summary>
        /// Design resistance as the smallest of the wood value and the positive steel and concrete
        /// values. A positive kmod*gM replaces cw with kmod/gM. Steel is Rk_acciaio[0]/gammaM2 and
        /// concrete the Rk_cls entry for the anchor type. Example: kmod 0.9, gM 1.3 and wood 4200
        /// give about 2.91, steel 20/1.25 = 16 and concrete 18, so the result is about 2.91. A zero
        /// wood value keeps the result at 0.
        /// </summary>
        public double angolare_R1d(double kmod, double gM, double cw)
        {
            double R1d = 0;
            if (kmod * gM > 0)
            {
                cw = kmod / gM;
            }
            // The -1 argument makes the wood lookup use the stored nailing choice.
            double R1k_legno = cw * angolare_R1k_wood(-1);
            // Values above 1000 are divided by 1000; values of 1000 or less are kept as they are
            // before the comparison.
            if (R1k_legno > 1000)
            {
                R1k_legno = R1k_legno / 1000;
            }
            clPiastra pd = new clPiastra();
            double R1k_lamiera = 0;
            if ((angolare_Rk_acciaio != null) && (angolare_Rk_acciaio.Length > 0))
            {
                R1k_lamiera = angolare_Rk_acciaio[0] / pd.acciaio.gammaM2;
            }
            double R1k_cls = 0;
            if ((angolare_Rk_cls != null) &&
                (angolare_Rk_cls.Length > 0) &&
                (angolare_ancoraggi_tipi.Length == angolare_Rk_cls.Length))//e non =0
            {
                R1k_cls = angolare_Rk_cls[angolare_ancoraggi_tipo];
            }
            R1d = R1k_legno;
            if (R1k_lamiera > 0)
            {
                R1d = Math.Min(R1d, R1k_lamiera);
            }
            if (R1k_cls > 0)
            {
                R1d = Math.Min(R1d, R1k_cls);
            }
            return R1d;
        }
        /// <summary>
        /// Connector count for the current nailing choice, chosen by array length: none gives 0,
        /// one entry is returned as is, two entries are indexed by angolare_chiodatura_totale, four
        /// by twice that index, and any other length uses entry 0. Example: {6, 10, 8, 14} with
        /// nailing choice 1 gives entry 2, so 8.
        /// </summary>
        public int angolare_get_numero_connettori()
        {
            if (angolare_connettori_numero == null)
            {
                return 0;
            }
            if (angolare_connettori_numero.Length == 0)
            {
                return 0;
            }
            if (angolare_connettori_numero.Length == 1)
            {
                return angolare_connettori_numero[0];
            }
            if (angolare_connettori_numero.Length == 2)
            {
                return angolare_connettori_numero[angolare_chiodatura_totale];
            }
            if (angolare_connettori_numero.Length == 4)
            {
                return angolare_connettori_numero[2 * angolare_chiodatura_totale];
            }
            return angolare_connettori_numero[0];
        }
        /// <summary>
        /// Runs only for angolare_tipo airtech; other types return 1 at once, and every run returns
        /// 1, even after an error. The connector count in entry 0 is clamped to 25..50 and stored
        /// back. Every R2k_tot entry becomes the per-connector value times the count, rounded to 2
        /// decimals: 1.2 with 30 connectors gives 36.
        /// </summary>
        public int angolare_airtech_calcola_resistenza(double Vrkj_kN)
        {
            //R1k in N
            //R2k in kN
            if (angolare_tipo != "airtech")
                return 1;            
            try
            {
                if (angolare_connettori_numero[0] < 25)
                    angolare_connettori_numero[0] = 25;
                if (angolare_connettori_numero[0] > 50)
                    angolare_connettori_numero[0] = 50;
                if (Vrkj_kN <= 0)
                {
                    // A non-positive argument falls back to the numeric value of the Vrkj
                    // parameter, when that parameter exists.
                    clParametro p = clFunctionsGen.func_Find_parametro("Vrkj", ref Parametri);
                    if (p != null)
                    {
                        Vrkj_kN = p.value_db;
                    }
                }
                // If still not positive, the per-connector value is the stored total divided by
                // the count, e.g. 36 over 30 connectors gives 1.2.
                if (Vrkj_kN <= 0 && angolare_R2k_tot[0] > 0)
                {
                    Vrkj_kN = angolare_R2k_tot[0] / angolare_connettori_numero[0];
                }
                double R2k_cls = Vrkj_kN * angolare_connettori_numero[0];
                for (int i = 0; i < angolare_R2k_tot.Length; i++)
                {
                    angolare_R2k_tot[i] = Math.Round(R2k_cls / 1, 2);
                }
                // The anchorage is then set to two anchors along X, and both entries of a new
                // Rk_cls array become the anchor's ancorante_Vrd times 2, rounded to 2 decimals. A
                // null anchorage or an empty connector array ends in the catch and shows the error
                // box.
                this.Ancoraggio.tirafondi_numero_X = 2;
                angolare_Rk_cls = new double[2];
                R2k_cls = this.Ancoraggio.tirafondo.ancorante_Vrd * this.Ancoraggio.tirafondi_numero_X;
                R2k_cls= Math.Round(R2k_cls/1, 2);
                angolare_Rk_cls[0] = R2k_cls;
                angolare_Rk_cls[1] = R2k_cls;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze " +
                            "del cordolo metallico AirTech",
                            "calcolo resistenze AirTech",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return 1;
        }
        /// <summary>
        /// Checks that at least two non-null plates exist and that the base plate has a first
        /// drilling with holes; any failed check returns 0. The result R2k_res is returned and,
        /// with imposta_R2k, written into every entry of angolare_R2k_tot.
        /// </summary>
        public double angolare_calcola_R2k(double strati_timber,
                                            int npiastra_base,
                                            int npiastra_attacco,
                                            double Vrk_1_base,
                                            double Vrk_1_attacco,
                                            bool imposta_R2k)
        {//ok ultima
            if (piastre.Count < 2)
            {
                return 0;
            }
            if (piastre[0] == null)
            {
                return 0;
            }
            if (piastre[1] == null)
            {
                return 0;
            }           
            
            // Plate indices outside 0..1 fall back to 1 for the base plate and 0 for the fastening
            // plate.
            if(npiastra_base<0||npiastra_base>1)
            {
                npiastra_base = 1;//segni di scegliere con accortezza
            }
            if (npiastra_attacco < 0 || npiastra_attacco > 1)
            {
                npiastra_attacco = 0;//segni di scegliere con accortezza
            }
            clPiastra p_base = piastre[npiastra_base];
            clPiastra p_attacco = piastre[npiastra_attacco];
            // The base plate needs a drilling with at least one hole, else 0 is returned and the
            // stored resistances stay unchanged.
            if (p_base.Forature.Count == 0)
            {
                return 0;
            }
            if (p_base.Forature[0].Fori.Count == 0)
            {
                return 0;
            }
            //recupero numero angolari totali sulla 2 trave
            //recupero numero connettori per angolare 
            double R2k_res = 0;
            if (imposta_R2k)
            {
                for (int i = 0; i < angolare_R2k_tot.Length; i++)
                {
                    angolare_R2k_tot[i] = R2k_res;
                }
            }
            return R2k_res;
        }
        /// <summary>
        /// Span along the leg of the holes in the first drilling of plate 0. It scans every hole's
        /// y, stores the distance from 0 to the lowest hole in [0] and from the highest hole to L1
        /// in [2], and returns L1 minus both. Example: L1 100 with holes at y 20, 45 and 70 stores
        /// 20 and 30 and returns 50. Without plates or drillings it returns 0.
        /// </summary>
        public double angolare_get_ingombroY_fori_L1()
        {
            double ing = 0;
            double ymin = angolare_L1;
            double ymax = 0;
            if (piastre.Count == 0)
            {
                return 0;
            }
            if (piastre[0].Forature.Count < 1)
            {
                return 0;
            }
            // An array shorter than 4 is replaced by zeros before entries 0 and 2 are written.
            if (angolare_fori_dist_L1.Length < 4)
            {
                angolare_fori_dist_L1 = new double[4];
            }
            if (angolare_L2 > 0)
            {
                ing = angolare_L1 - angolare_fori_dist_L1[2] - angolare_fori_dist_L1[0];
            }
            foreach (clForo fo in piastre[0].Forature[0].Fori)
            {
                ymax = Math.Max(ymax, fo.Pin[1]);
                ymin = Math.Min(ymin, fo.Pin[1]);
            }
            // Only a non-empty drilling updates the stored distances; an empty one returns L1
            // minus the distances already held.
            if (piastre[0].Forature[0].Fori.Count > 0)
            {
                angolare_fori_dist_L1[0] = ymin;
                angolare_fori_dist_L1[2] = angolare_L1 - ymax;
            }
            ing = angolare_L1 - angolare_fori_dist_L1[2] - angolare_fori_dist_L1[0];
            return ing;
        }
        /// <summary>
        /// Moves every hole of one drilling of one plate by dx, dy; plate or drilling indices out
        /// of range make it return without changes. Each hole gets a new two-value position array.
        /// </summary>
        public void angolare_sposta_foratura(int ipiastra, int iforatura, double dx, double dy)
        {
            if (piastre.Count <= ipiastra || ipiastra < 0)
            {
                return;
            }
            clPiastra p = piastre[ipiastra];
            if (p.Forature.Count <= iforatura || iforatura < 0)
            {
                return;
            }
            clForatura fen = p.Forature[iforatura];
            foreach (clForo fo in fen.Fori)
            {
                fo.Pin = new double[] { fo.Pin[0] + dx, fo.Pin[1] + dy };
            }
        }
        /// <summary>
        /// Sizes and places the bracket leg plates. Non-generic shear plates only copy width, L1
        /// and thickness into plate 0. Otherwise it proceeds for bracket types, finds or creates
        /// the leg tagged angolare-1 and, except for single tension or shear plates, the leg tagged
        /// angolare-2, and gives each a fresh VD matrix. With two brackets per joint the legs also
        /// receive mirror data.
        /// </summary>
        public void angolare_imposta_piastre(ref AxVDProLib5.AxVDPro VD, int Rz)
        {            
            if (!angolare_codice.Contains("generic")
                && angolare_tipo == "piastra_taglio")
            {
                if (piastre.Count > 0)
                {
                    piastre[0].b = angolare_b;
                    piastre[0].h = angolare_L1;
                    piastre[0].s = angolare_s;
                }
                return;
            }
            // Everything below runs only when one of these marks a bracket: tipo angolare or HD,
            // angolare_tipo WHT or piastra_trazione, or the angolare flag at 1.
            if (tipo != "angolare" 
                && tipo != "HD"
                && angolare_tipo != "WHT"
                && angolare != 1
                && angolare_tipo != "piastra_trazione")
            {
                return;
            }
            // The block matrix is created once and initialised; this method does not move it.
            if (MatrX == null)
            {
                MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdInstanceMat);
                MatrX.Init();
            }
            // The Rz argument is replaced by 0, so the Z rotations below turn by zero.
            Rz = 0;
            double s = 0;
            // With two brackets per joint each set is moved by half the gap, e.g.
            // angolare_distanza 40 offsets by 20.
            if(angolare_disposizione==1)
            {
                s = angolare_distanza / 2;
            }            
            // A single tension or shear plate without the tag is taken as the first leg; with no
            // match at all a new plate is appended, tagged and numbered.
            clPiastra p1 = clFunctionsGen.func_find_piastra("tag-angolare-1", 0, ref piastre);
            if (p1 == null &&
                piastre.Count == 1 &&
                (angolare_tipo == "piastra_trazione"
                || angolare_tipo == "piastra_taglio"))
            {
                p1 = piastre[0];
            }
            if (p1 == null)
            {
                p1 = new clPiastra();
                piastre.Add(p1);
                p1.tag = "angolare-1";
                p1.numero = clFunctionsGen.get_num_new_piastra(ref piastre);
            }
            p1.b = angolare_b;
            p1.h = angolare_L1;
            p1.s = angolare_s;
            if (angolare_tipo == "")
            {
                p1.descrizione = "lato L1";
            }
            // Leg 1 is centred on X and hangs below the offset: b 120, L1 100 and an offset of 20
            // give the insertion point (-60, -120, 0).
            p1.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdInstanceMat);
            p1.MatrX.Init();
            p1.Pins = new double[3] { -p1.b / 2, -s - p1.h, 0 };            
            p1.MatrX.Translate(p1.Pins[0], p1.Pins[1], p1.Pins[2]);
            p1.MatrX.RotateZ(Rz * Math.PI / 2);
            // Generic tension plates recompute their holes: for each drilling the variable s is
            // reused for its longest extent, the limits run from dist_lato_long to L1 minus
            // dist_lato_trasv minus that extent, and for drilling number 2 the second limit
            // becomes dist_lato_trasv.
            if (angolare_tipo == "piastra_trazione")
            {
                if (angolare_codice == "" || angolare_codice.Contains("generic"))
                {
                    foreach (clForatura f in p1.Forature)
                    {
                        s = f.ingombro_max_long();
                        double[] lim = new double[2] { f.dist_lato_long, p1.h - f.dist_lato_trasv - s };
                        if (f.numero == 2)
                        {
                            lim[1] = f.dist_lato_trasv;
                        }
                        clFunctionsGen.foratura_calcola_fori(f, 10000, lim, Math.PI / 2, 0, 0, 0);
                    }
                }
            }
            // Tension and shear plates have a single leg, so they stop before the second leg is
            // handled.
            if (angolare_tipo == "piastra_taglio" 
                || angolare_tipo== "piastra_trazione")
            {
                return;
            }
            // The second leg is found by its tag or appended, tagged and numbered like the first.
            clPiastra p2 = clFunctionsGen.func_find_piastra("tag-angolare-2", 0, ref piastre);
            if ( p2 == null && angolare_tipo == "piastra_trazione")
            {
                p2 = new clPiastra();
            }            
            if (p2 == null)
            {
                p2 = new clPiastra();
                piastre.Add(p2);
                p2.tag = "angolare-2";
                p2.numero = clFunctionsGen.get_num_new_piastra(ref piastre);
            }
            p2.b = angolare_b;
            p2.h = angolare_L2;
            p2.s = angolare_s;
            if (angolare_tipo == "")
            {
                p2.descrizione = "lato L2";
            }
            // Leg 2 is turned 90 degrees about X so it stands at right angles to leg 1, then moved
            // to sit at half the leg thickness from the bend: b 120, s 3 and no offset give (-60,
            // -1.5, 0).
            p2.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdInstanceMat);
            p2.MatrX.Init();
            p2.MatrX.RotateX(Math.PI / 2);
            p2.Pins = new double[3] { -p2.b / 2, -p1.s / 2-s, 0 };
            p2.MatrX.Translate(p2.Pins[0], p2.Pins[1], p2.Pins[2]);
            p2.MatrX.RotateZ(Rz * Math.PI / 2);
            // For two brackets per joint the mirror data of each leg carry the offset in their
            // fifth value: with distance 40, thickness 3 and L1 100, leg 1 gets 143 and leg 2 gets
            // 43; the distance is kept in simmetria_distanza.
            if (angolare_disposizione == 1)
            {
                p1.simmetria = new double[]{ 0.0f, 1.0f, 0.0f, 0.0f, angolare_distanza + p2.s + p1.h, 0.0f };
                p2.simmetria = new double[] { 0.0f, 1.0f, 0.0f, 0.0f, angolare_distanza + p2.s, 0.0f };
                simmetria_distanza = angolare_distanza;
            }
        }
        /// <summary>
        /// Rebuilds the block from an archive component node. Without a node it returns false when
        /// mode is empty, else sets every parameter's pg to 1 and returns true. With a node it sets
        /// pg to 0, resets the two legs and builds sizes, drillings and resistances by component
        /// kind; staffaalu stops right after the reset and the neu_design kinds return false on an
        /// empty d. Then it adjusts hole edge distances, may apply TCN/TCF data, resets the steel
        /// class and calls code_check.
        /// </summary>
        public bool importa_da_archivio(XmlNode xComponente, string mode)
        {        
            if (xComponente == null && mode == "")
            {
                return false;
            }
            if (xComponente == null)
            {
                foreach (clParametro pre in Parametri)
                {
                    pre.pg = 1;
                }
                return true;
            }
            foreach (clParametro pre in Parametri)
            {
                pre.pg = 0;
            }
            // The list is brought to exactly two plates: more than two are all dropped, then new
            // ones are added until two exist.
            if (piastre.Count > 2)
            {
                piastre = new List<clPiastra>();
            }
            if (piastre.Count == 0)
            {
                piastre.Add(new clPiastra());
            }
            if (piastre.Count == 1)
            {
                piastre.Add(new clPiastra());
            }            
            // A scratch document receives a DATA node, which becomes xData only if none was set,
            // and a snapshot of all parameters written through their xml_write.
            XmlNode xN;
            XmlDocument xDoc = new XmlDocument();
            xN = xDoc.CreateElement("ROOT");
            xDoc.AppendChild(xN);
            if (xData == null)
            {
                xData = xDoc.CreateElement("DATA");
                xN.AppendChild(xData);
            }
            XmlNode xDac = xDoc.CreateElement("Dati_componente_archivio");
            xN.AppendChild(xDac);
            foreach (clParametro pr in Parametri)
            {
                xDac.AppendChild(pr.xml_write(ref xDoc));
            }
            // Both legs are renumbered 1 and 2, lose all drillings and get default names, whatever
            // the component kind.
            clPiastra p1 = piastre[0];
            clPiastra p2 = piastre[1];
            p1.numero = 1;
            p2.numero = 2;
            p1.Forature = new List<clForatura>();
            p2.Forature = new List<clForatura>();
            p1.nome = "ala";
            p2.nome = "anima";
            p1.descrizione = "ala";
            p2.descrizione = "anima";
            bool QI = false;
            // staffaalu components end here with the plates reset and nothing else imported.
            if (xComponente.Name == "staffaalu")
            {
                return true;
            }
            // Bracket kind: legs are 60 wide, L1, L2 and a shared thickness come from the node,
            // and QI marks that leg 2 holes are later placed from angolare_fori_dist_L2. nE starts
            // at 2 and the pitch DX at 130.
            if (xComponente.Name == "angolare")
            {
                int fiE = 0, nE=0;
                double DX = 130;
                QI = true;
                nE = 2;
                p1.b = 60;
                // L1, L2, s and fiA must exist, as their text is read without a null check.
                p1.h = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("L1").InnerText);
                p2.h = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("L2").InnerText);
                p1.s = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("s").InnerText);
                p2.b = p1.b;
                p2.s = p1.s;
                //dovrebbe esserci pi di un foro
                double fiA = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("fiA").InnerText);
                if (xComponente.SelectSingleNode("fiE") != null)
                {
                    // fiE may be a plain number or diameter, 'x', pitch, '@', count: 12x100@3
                    // gives fiE 12, DX 100 and nE 3. Text with '@' but no 'x' fails in Substring
                    // and the catch leaves fiE at 0, while nE keeps the count already read.
                    if(xComponente.SelectSingleNode("fiE").InnerText.Contains("@"))
                    {
                        try
                        {
                            string fiE_testo = xComponente.SelectSingleNode("fiE").InnerText;
                            nE = clFunctionsGen.func_converti_string_to_int(fiE_testo.Substring(fiE_testo.IndexOf("@") + 1));
                            int pos_x = fiE_testo.IndexOf("x");
                            if (pos_x>-1)
                            {
                                DX = clFunctionsGen.func_converti_string_to_db(
                                    fiE_testo.Substring(pos_x+1,
                                    fiE_testo.IndexOf("@") - pos_x-1));                                
                            }
                            fiE = clFunctionsGen.func_converti_string_to_int(fiE_testo.Substring(0, pos_x));
                            }
                        catch(Exception ex)
                        {
                        }
                     }
                    else
                    {
                        fiE = clFunctionsGen.func_converti_string_to_int(xComponente.SelectSingleNode("fiE").InnerText);
                    }
                }
                // A fiE node that still yields 0 shows a message with the component's codice, d,
                // pg, fiA and fiE; without a fiE node the diameter defaults to 10.
                if (fiE == 0 && xComponente.SelectSingleNode("fiE") != null)
                {
                    try
                    {
                        string prb = "tipo di attacco angolare non trovato. parametri:\n\n";
                        prb += "codice = " + xComponente.SelectSingleNode("codice").InnerText + "\n";
                        if (xComponente.SelectSingleNode("d") != null)
                        {
                            prb += "d = " + xComponente.SelectSingleNode("d").InnerText + "\n";  
                        }
                        if (xComponente.SelectSingleNode("pg") != null)
                        {
                            prb += "pg = " + xComponente.SelectSingleNode("pg").InnerText + "\n";                            
                        }
                        if (xComponente.SelectSingleNode("fiA") != null)
                        {
                            prb += "fiA = " + xComponente.SelectSingleNode("fiA").InnerText + "\n";
                        }
                        if (xComponente.SelectSingleNode("fiE") != null)
                        {
                            prb += "fiE = " + xComponente.SelectSingleNode("fiE").InnerText + "\n";
                        }
                        MessageBox.Show(prb,
                            "tipo di attacco angolare non trovato",
                            MessageBoxButtons.OK);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("tipo di attacco angolare non trovato",
                            "errore fatale in fase di ",
                            MessageBoxButtons.OK);
                    }
                }
                else if (fiE == 0)
                {
                    fiE = 10;
                }
                //QI
                p1.Forature.Clear();
                // With both diameters set and the default pitch, leg 1 gets one drilling whose
                // transverse count is width over fiA, truncated; e.g. width 60 and fiA 30 give 2.
                if (fiE * fiA != 0 && DX == 130)
                {
                    clForatura f = new clForatura();
                    f.d = fiE + 1;
                    f.numero_file_long = 1;
                    f.numero_file_trasv = (int)(p1.b / fiA);//da aumentare a X =2
                    // The count is doubled for few rows on wide plates: up to 2 rows when the
                    // width is at least 120, or up to 3 rows when it is at least 160, provided nE
                    // is positive.
                    if (f.numero_file_trasv <= 2 && p1.b >= 120 && nE > 0)
                    //fiA=100, es 280 o 200x120x6
                    {
                        f.numero_file_trasv *= 2;
                    }
                    else if (f.numero_file_trasv <= 3 && p1.b >= 160 && nE > 0)
                    {
                        f.numero_file_trasv *= 2;
                    }
                    p1.Forature.Add(f);
                    int ie = 0;
                    // lato L1
                    for (int i = 0; i < f.numero_file_trasv; i++)
                    {
                        // Holes lie at dist_lato_long along the leg (5 less when that passes half
                        // of L1) and are spread over the width from fiA/2 with step (width -
                        // fiA)/(count - 1): width 60, fiA 30 and count 2 give y 15 and 45.
                        clForo n = new clForo();
                        n.numero = p1.Forature.Count + 1;
                        n.d = fiE + 1;
                        n.Pin[0] = f.dist_lato_long;
                        if (n.Pin[0] > p1.h/2)
                        {
                            n.Pin[0] = f.dist_lato_long - 5;
                        }
                        n.Pin[1] = fiA / 2 + i * (p1.b - fiA) / (f.numero_file_trasv - 1);
                        f.Fori.Add(n);
                    }
                    // nE - 1 further holes go at y equal to L1; their x is half the width when
                    // exactly one DX pitch fits in the width, otherwise spread from fiA/2. Each
                    // copies the diameter of hole i of the first row, so nE - 1 must not exceed
                    // that row's hole count.
                    ie = (int)(p1.b / DX);
                    for (int i = 0; i < nE - 1; i++)
                    {
                        clForo fn = new clForo();
                        fn.numero = f.Fori.Count + 1;
                        fn.d = f.Fori[i].d;
                        if (ie == 1)
                        {
                            fn.Pin[0] = p1.b / 2;
                        }
                        else
                        {
                            fn.Pin[0] = fiA / 2 + i * (p1.b - fiA) / (ie - 1);
                        }                        
                        fn.Pin[1] = p1.h;
                        p1.Forature[0].Fori.Add(fn);
                    }
                }
                else
                {
                    // Other pitches, or a zero diameter, give a different leg 1 layout: nE holes
                    // at height s + 10 shifted left by ie*DX/2, where ie is the number of DX
                    // pitches in the width plus one, then a 4-by-nE grid from (10, 10) with steps
                    // DX and 33.3333. With DX 100 and nE 3 the grid x values are 10, 110 and 210.
                    clForatura f = new clForatura();
                    f.d = fiE + 1;
                    f.numero_file_long = 1;
                    int g = (int)(p1.b);
                    int ie = (int)Math.Floor(g / DX) + 1;
                    p1.Forature.Add(f);
                    int iero = 0;
                    for (int i = 0; i < nE; i++)
                    {
                        clForo n = new clForo();
                        n.numero = p1.Forature.Count + 1;
                        n.d = fiE + 1;
                        if (ie == 1)
                        {
                            n.Pin[0] = p1.b / 2;
                        }
                        else
                        {
                            n.Pin[0] = fiA / 2 + i * (p1.b - fiA) / (ie - 1);
                        }
                        n.Pin[0] = n.Pin[0] - ie * DX  / 2 ;
                        n.Pin[1] = p1.s+10;
                        f.Fori.Add(n);                        
                    }
                    for (int ion = 0; ion < nE; ion++)
                    {
                        for(int ieo = 0; ieo < 4; ieo++)
                        {
                            clForo ni = new clForo();
                            ni.numero = f.Fori.Count + 1;
                            ni.d = fiE + 1;
                            double xf, yf;
                            xf = ion * DX;
                            yf = ieo * 33.3333;
                            ni.Pin[0] = xf + 10;
                            ni.Pin[1] = yf + 10;
                            f.Fori.Add(ni);
                            iero++;
                        }                        
                    }
                    // A second drilling of diameter 11.2 repeats the same 4-by-nE grid moved by 20
                    // in both directions.
                    clForatura f1 = new clForatura();
                    f1.d = 11.2;
                    f1.numero_file_long = 1;
                    p1.Forature.Add(f1);
                    for (int ion = 0; ion < nE; ion++)
                    {
                        for (int ieo = 0; ieo < 4; ieo++)
                        {
                            clForo ni = new clForo();
                            ni.numero = f.Fori.Count + 1;
                            ni.d = 11.2;
                            double xf, yf;
                            xf = ion * DX;
                            yf = ieo * 33.3333;
                            ni.Pin[0] = xf + 10+20;
                            ni.Pin[1] = yf + 10+20;
                            f1.Fori.Add(ni);
                            iero++;
                        }
                    }                    
                }
                // Leg 2 uses fiE parsed again from the node text as a plain integer, separate from
                // the value used on leg 1.
                fiE = 0;
                if (xComponente.SelectSingleNode("fiE") != null)
                {
                    fiE = clFunctionsGen.func_converti_string_to_int(xComponente.SelectSingleNode("fiE").InnerText);
                }
                // With a positive diameter leg 2 gets 2 longitudinal rows and twice leg 1's
                // transverse count on a 30 grid starting at x 30 and at dist_lato_trasv: 2 rows on
                // leg 1 give 8 holes at x 30 to 120.
                if (fiE > 0)
                {
                    clForatura f = new clForatura();
                    f.d = fiE + 1;
                    f.numero_file_long = 2;
                    f.numero_file_trasv = p1.Forature[0].numero_file_trasv * 2;
                    p2.Forature.Add(f);
                    for (int i = 0; i < f.numero_file_trasv; i++)//diametro e passo,30-40 mm
                    {
                        for (int j = 0; j < f.numero_file_long; j++)//lunghezza e passo, 30-40mm
                        {
                            clForo n = new clForo();
                            n.numero = p2.Forature[0].Fori.Count + 1;
                            n.d = fiE + 1;
                            n.Pin[0] = 30 + i * 30;
                            n.Pin[1] = f.dist_lato_trasv + j * 30;
                            p2.Forature[0].Fori.Add(n);
                        }
                    }
                    // More than two extra holes add a second drilling of 5 columns spread over L2
                    // (x = 30 + i*L2/4) with 4 longitudinal rows, or 6 when nE is exactly 3, on a
                    // 30 pitch.
                    if (nE > 2)
                    {
                        f = new clForatura();
                        f.d = fiE + 1;
                        f.numero_file_long = 4;
                        f.numero_file_trasv = 5;
                        p2.Forature.Add(f);
                        if (nE == 3)
                        {
                            f.numero_file_long = 6;
                        }
                        for (int i = 0; i < f.numero_file_trasv; i++)//diametro e passo,30-40 mm
                        {
                            for (int j = 0; j < f.numero_file_long; j++)//lunghezza e passo, 30-40mm
                            {
                                clForo n = new clForo();
                                n.numero = p2.Forature[0].Fori.Count + 1;
                                n.d = fiE + 1;
                                n.Pin[0] = 30 + i * p2.h / (f.numero_file_trasv - 1);
                                n.Pin[1] = f.dist_lato_trasv + j * 30;
                                p2.Forature[1].Fori.Add(n);
                            }
                        }
                    }
                    
                }
        }
            // Hold-down kind: 40 wide legs with L1, L2 and a shared thickness from the node, where
            // L1, L2, s and fiA must exist. Holes are made only when fiE, fiA and nA are all
            // non-zero: nA holes on leg 1 and nE on leg 2.
            if (xComponente.Name == "HD")
            {
                p1.b = 40;
                p1.h = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("L1").InnerText);
                p2.b = p1.b;
                p2.h = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("L2").InnerText);
                p1.s = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("s").InnerText);
                p2.s = p1.s;
                double fiA = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("fiA").InnerText);
                int fiE = 0;
                if (xComponente.SelectSingleNode("fiE") != null)
                {
                    fiE = clFunctionsGen.func_converti_string_to_int(xComponente.SelectSingleNode("fiE").InnerText);
                }
                int nA = 0;
                if (xComponente.SelectSingleNode("nA") != null)
                {
                    nA = clFunctionsGen.func_converti_string_to_int(xComponente.SelectSingleNode("nA").InnerText);
                }
                if (fiE * fiA * nA != 0)
                {
                    clForatura f1 = new clForatura();
                    f1.d = fiE + 1;
                    f1.numero_file_long = 1;
                    f1.numero_file_trasv = nA;
                    // The leg matrix is turned 90 degrees here and back by the same angle once the
                    // holes are made, leaving it as it was.
                    p1.MatrX.RotateZ(Math.PI / 2);
                    p1.Forature.Add(f1);
                    //98,5
                    for (int ia = 0; ia < nA; ia++)
                    {
                        // Leg 1 holes use diameter fiA + 1 at x 35 and run down from 96.5 minus
                        // half of (fiA - 1): fiA 13 and nA 3 give y 90.5, 48.25 and 6.
                        clForo fa = new clForo();
                        fa.numero = p1.Forature[0].Fori.Count + 1;
                        fa.d = fiA + 1;
                        fa.Pin[0] = 70 / 2;
                        fa.Pin[1] = 96.5 - (fiA - 1) / 2.0 - ia * (96.5 - (fiA - 1) / 2 * 2) / Math.Max(1, nA - 1);
                        f1.Fori.Add(fa);
                    }
                    int nE = 0;
                    if (xComponente.SelectSingleNode("nE") != null)
                    {
                        nE = clFunctionsGen.func_converti_string_to_int(xComponente.SelectSingleNode("nE").InnerText);
                    }
                    // Leg 2 gets a drilling only for a positive nE, read from an optional node;
                    // otherwise the loop below does nothing.
                    if (nE > 0)
                    {
                        clForatura f2 = new clForatura();
                        f2.d = fiE + 1;
                        f2.numero_file_long = 1;
                        f2.numero_file_trasv = nE;
                        p2.Forature.Add(f2);
                    }
                    // Leg 2 holes sit at x 11 and go up from 37.5 plus half of (fiE - 1) with step
                    // (75 - fiE - 1)/(nE - 1): fiE 5 and nE 3 give 39.5, 74 and 108.5.
                    for (int ie = 0; ie < nE; ie++)
                    {
                        clForo fe = new clForo();
                        fe.numero = p2.Forature[0].Fori.Count + 1;
                        fe.d = fiE + 1;
                        fe.Pin[0] = 11;
                        fe.Pin[1] = 37.5 + (fiE - 1) / 2.0 + ie * (75 - fiE - 1) / Math.Max(1, nE - 1);
                        p2.Forature[0].Fori.Add(fe);
                    }
                    p1.MatrX.RotateZ(-Math.PI / 2);
                }
            }
            // Bracket components copy code and resistances from optional nodes. codice wins over
            // code, of R2k_cls and Rk_cls the later one wins for angolare_R2k_cls, and R4k and
            // R2k_steel both set angolare_R4k_tot[0]. The tipo node must exist, and only a value
            // starting with ULM is taken.
            if ((xComponente.Name == "angolare" || 
                xComponente.Name == "staffaalu"))
            {
                if (xComponente.SelectSingleNode("code") != null)
                {
                    angolare_codice = xComponente.SelectSingleNode("code").InnerText;
                }
                if (xComponente.SelectSingleNode("codice") != null)
                {
                    angolare_codice = xComponente.SelectSingleNode("codice").InnerText;
                }
                if (xComponente.SelectSingleNode("tipo").InnerText.StartsWith("ULM"))
                {
                    angolare_tipo = xComponente.SelectSingleNode("tipo").InnerText;
                }
                if (xComponente.SelectSingleNode("R2k_cls") != null)
                {
                    angolare_R2k_cls = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("R2k_cls").InnerText);
                }
                // Pipe-separated lists become arrays of the same length, so 12.5|18 gives two
                // entries to pick by anchor type.
                if (xComponente.SelectSingleNode("angolare_Rk_cls") != null)
                {
                    string[] anc = xComponente.SelectSingleNode("angolare_Rk_cls").InnerText.Split('|');
                    angolare_Rk_cls = new double[anc.Length];
                    for (int hi = 0; hi < anc.Length; hi++)
                    {
                        angolare_Rk_cls[hi] = clFunctionsGen.func_converti_string_to_db(anc[hi]);
                    }
                }
                if (xComponente.SelectSingleNode("R4k") != null)
                {
                    angolare_R4k_tot[0] = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("R4k").InnerText);
                }
                if (xComponente.SelectSingleNode("Rk_acciaio") != null)
                {
                    string[] anc = xComponente.SelectSingleNode("Rk_acciaio").InnerText.Split('|');
                    angolare_Rk_acciaio = new double[anc.Length];
                    for (int hi = 0; hi < anc.Length; hi++)
                    {
                        angolare_Rk_acciaio[hi] = clFunctionsGen.func_converti_string_to_db(anc[hi]);
                    }
                }
                // R1k_0 and R1k_90 fill entries 0 and 1, but an R1k_timber list then replaces the
                // whole array with one entry per '|' part.
                if (xComponente.SelectSingleNode("R1k_0") != null)
                {
                    angolare_R1k_tot[0] = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("R1k_0").InnerText);
                }
                if (xComponente.SelectSingleNode("R1k_90") != null)
                {
                    angolare_R1k_tot[1] = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("R1k_90").InnerText);
                }
                if (xComponente.SelectSingleNode("R1k_timber") != null)
                {
                    string[] anc = xComponente.SelectSingleNode("R1k_timber").InnerText.Split('|');
                    angolare_R1k_tot = new double[anc.Length];
                    for (int hi = 0; hi < anc.Length; hi++)
                    {
                        angolare_R1k_tot[hi] = clFunctionsGen.func_converti_string_to_db(anc[hi]);
                    }
                }
                if (xComponente.SelectSingleNode("angolare_ancoraggi_tipo") != null)
                {
                    angolare_ancoraggi_tipo = clFunctionsGen.func_converti_string_to_int(xComponente.SelectSingleNode("angolare_ancoraggi_tipo").InnerText);
                }
                if (xComponente.SelectSingleNode("R2k_steel") != null)
                {
                    angolare_R4k_tot[0] = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("R2k_steel").InnerText);
                }
                if (xComponente.SelectSingleNode("Rk_cls") != null)
                {
                    angolare_R2k_cls = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("Rk_cls").InnerText);
                }
                // The anchor type names are split from '|' text; their count must match
                // angolare_Rk_cls for the concrete lookups to use it.
                if (xComponente.SelectSingleNode("ancorante") != null)
                {
                    angolare_ancoraggi_tipi = xComponente.SelectSingleNode("ancorante").InnerText.Split('|');
                }
                if (xComponente.SelectSingleNode("IN") != null)
                {
                    string r1k = "";
                    r1k = xComponente.SelectSingleNode("IN").InnerText;
                    angolare_ancoraggi_IN = clFunctionsGen.func_converti_string_to_int(r1k);
                }
                if (xComponente.SelectSingleNode("angolare_chiodatura_totale") != null)
                {
                    angolare_chiodatura_totale = clFunctionsGen.func_converti_string_to_int(xComponente.SelectSingleNode("angolare_chiodatura_totale").InnerText);
                }
                if (xComponente.SelectSingleNode("angolare_db_id") != null)
                {
                    angolare_db_id = clFunctionsGen.func_converti_string_to_int(xComponente.SelectSingleNode("angolare_db_id").InnerText);
                }
                if (xComponente.SelectSingleNode("angolare_connettore") != null)
                {
                    angolare_connettore = clFunctionsGen.func_converti_string_to_int(xComponente.SelectSingleNode("angolare_connettore").InnerText);
                }
                // Connector counts and names are replaced from their '|' lists, which changes the
                // layouts angolare_get_numero_connettori and angolare_R1k_wood read.
                if (xComponente.SelectSingleNode("angolare_connettori_numero") != null)
                {
                    angolare_connettori_numero = clFunctionsGen.Array_int_from_str(xComponente.SelectSingleNode("angolare_connettori_numero").InnerText, new char[] { '|' }, false);
                }
                if (xComponente.SelectSingleNode("angolare_connettori") != null)
                {
                    angolare_connettori = xComponente.SelectSingleNode("angolare_connettori").InnerText.Split('|');
                }
            }
            else if (xComponente.Name == "piastra")
            {
                // Flat plate kind: only leg 1 takes sizes, from the optional b, L and s nodes; leg
                // 2 keeps its previous size.
                if (xComponente.SelectSingleNode("b") != null)
                {
                    p1.b = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("b").InnerText);
                }
                if (xComponente.SelectSingleNode("L") != null)
                {
                    p1.h = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("L").InnerText);
                }
                if (xComponente.SelectSingleNode("s") != null)
                {
                    p1.s = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("s").InnerText);
                }
                p1.nome = "ala";
                p1.descrizione = "ala";
                p2.nome = "anima";
                p2.descrizione = "anima";
                // A positive R2k_tot[0] triggers a recomputation: R1k_tot[0] becomes twice leg 1's
                // calcola_R1t times 1000, R2k_tot[0] becomes leg 2's times 1000 and is raised to
                // the R1 value when lower.
                if (angolare_R2k_tot[0] > 0)
                {
                    //angolato a 90
                    angolare_R1k_tot[0] = p1.calcola_R1t() * 2 * 1000;
                    angolare_R2k_tot[0] = p2.calcola_R1t() * 1000;
                    if (angolare_R1k_tot[0] > angolare_R2k_tot[0])
                    {
                        //trasferisco da R1 lat o ad R2 per confronto con R1 e R2 angolata, VALUTA
                        angolare_R2k_tot[0] = angolare_R1k_tot[0];
                    }
                }
                // A positive R4k_tot[0] does the same for R1k_tot[1] and R4k_tot[0]; both checks
                // read values already held by the block, not the node.
                if (angolare_R4k_tot[0] > 0)
                {
                    //angolato a 0
                    angolare_R1k_tot[1] = p1.calcola_R1t() * 2 * 1000;
                    angolare_R4k_tot[0] = p2.calcola_R1t() * 1000;
                    if (angolare_R1k_tot[1] > angolare_R4k_tot[0])
                    {
                        //trasferisco da R1 lat o ad R2 per confronto con R1 e R2 angolata, VALUTA
                        angolare_R4k_tot[0] = angolare_R1k_tot[1];
                    }
                }
            }            
            else if (xComponente.Name == "neu_design_a")
            {
                // Flange and funnel kind: flange width and height from b_flangia and h_flangia,
                // plate from b_piatto, h_piatto and s2, and the flange thickness is then set to s2
                // as well. All these nodes and d must exist.
                List<int[]> confmatrixfori = new List<int[]>();
                List<int[]> confmatrixfori_2 = new List<int[]>();
                clForo fo;
                p1.b = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("b_flangia").InnerText);
                p1.h = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("h_flangia").InnerText);
                p1.s = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("s").InnerText);
                p2.b = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("b_piatto").InnerText);
                p2.h = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("h_piatto").InnerText);
                p2.s = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("s2").InnerText);
                p1.s = p2.s;
                double fiE = 0;
                // An empty d text stops the import with a warning and false, leaving the plates
                // already reset.
                if (xComponente.SelectSingleNode("d").InnerText != "")
                {
                    fiE = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("d").InnerText);
                }
                else
                {
                    MessageBox.Show("Errore in fase di caricamento dei dati dal database", "kipLegno", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                p1.nome = "flangia";
                p1.descrizione = "flangia";
                p2.nome = "imbuto";
                p2.descrizione = "imbuto";
                p1.Forature.Clear();
                p2.Forature.Clear();
                // Each part gets a 2-by-2 drilling of diameter d + 3. Flange holes are d + 2 wide
                // at 35 from the edges: d 12 on a 200 x 150 flange gives drilling 15, holes 14 at
                // x 35 and 165 and y 35 and 115.
                clForatura f = new clForatura();
                fiE = fiE + 3;
                f.d = fiE ;
                f.numero_file_long = 2;
                f.numero_file_trasv = 2;
                p1.Forature.Add(f);
                for (int i = 0; i < f.numero_file_trasv; i++)
                {
                    for (int j = 0; j < f.numero_file_long; j++)
                    {
                        clForo n = new clForo();
                        n.numero = p1.Forature[0].Fori.Count + 1;
                        n.d = fiE - 1;
                        n.Pin[0] = j * (p1.b - 70) + 35;
                        n.Pin[1] = i * (p1.h - 70) + 35;
                        f.Fori.Add(n);
                    }
                }
                // fiE returns to d, so the plate drilling is again d + 3 while its holes are d - 1
                // wide at 30 from the edges.
                f = new clForatura();
                fiE = fiE - 3;
                f.d = fiE + 3;
                f.numero_file_trasv = 2;
                f.numero_file_long = 2;
                p2.Forature.Add(f);
                for (int i = 0; i < f.numero_file_trasv; i++)
                {
                    for (int j = 0; j < f.numero_file_long; j++)
                    {
                        clForo n = new clForo();
                        n.numero = p2.Forature[0].Fori.Count + 1;
                        n.d = fiE - 1;
                        n.Pin[0] = j * (p2.b - 60) + 30;
                        n.Pin[1] = i * (p2.h - 60) + 30;
                        f.Fori.Add(n);
                    }
                }
            }
            else if (xComponente.Name == "neu_design_b")
            {
                // Same parts as neu_design_a, but hole centres sit at a clear edge of 17.5 on the
                // flange and 7.5 on the plate plus half the drilling diameter: d 12 gives drilling
                // 15 and centres 25 and 15 from the edges, e.g. x 25 and 175 on a 200 wide flange.
                List<int[]> confmatrixfori = new List<int[]>();
                List<int[]> confmatrixfori_2 = new List<int[]>();
                clForo fo;
                p1.b = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("b_flangia").InnerText);
                p1.h = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("h_flangia").InnerText);
                p1.s = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("s").InnerText);
                p2.b = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("b_piatto").InnerText);
                p2.h = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("h_piatto").InnerText);
                p2.s = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("s2").InnerText);
                p1.s = p2.s;
                double fiE = 0;
                if (xComponente.SelectSingleNode("d").InnerText != "")
                {
                    fiE = clFunctionsGen.func_converti_string_to_db(xComponente.SelectSingleNode("d").InnerText);
                }
                else
                {
                    MessageBox.Show("Errore in fase di caricamento dei dati dal database", "kipLegno", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                p1.nome = "flangia";
                p1.descrizione = "flangia";
                p2.nome = "imbuto";
                p2.descrizione = "imbuto";
                p1.Forature.Clear();
                p2.Forature.Clear();

                clForatura f = new clForatura();
                fiE = fiE + 3;
                f.d = fiE;
                f.numero_file_long = 2;
                f.numero_file_trasv = 2;
                p1.Forature.Add(f);
                for (int i = 0; i < f.numero_file_trasv; i++)
                {
                    for (int j = 0; j < f.numero_file_long; j++)
                    {
                        clForo n = new clForo();
                        n.numero = p1.Forature[0].Fori.Count + 1;
                        n.d = fiE - 1;
                        n.Pin[0] = j * (p1.b - 35 - f.d) + 17.5 + f.d / 2;
                        n.Pin[1] = i * (p1.h - 35 - f.d) + 17.5 + f.d / 2;
                        f.Fori.Add(n);
                    }
                }
                f = new clForatura();
                fiE = fiE - 3;
                f.d = fiE + 3;
                f.numero_file_trasv = 2;
                f.numero_file_long = 2;
                p2.Forature.Add(f);
                for (int i = 0; i < f.numero_file_trasv; i++)
                {
                    for (int j = 0; j < f.numero_file_long; j++)
                    {
                        clForo n = new clForo();
                        n.numero = p2.Forature[0].Fori.Count + 1;
                        n.d = fiE - 1;
                        n.Pin[0] = j * (p2.b - f.d - 15) + 7.5 + f.d / 2;
                        n.Pin[1] = i * (p2.h -  15 - f.d) + 7.5 + f.d / 2;
                        f.Fori.Add(n);
                    }
                }
            }
            // Only the bracket kind sets QI. Leg 2's first drilling is laid out in the area left
            // by the L2 distances (width b - 2*[2], height L2 - ([0] + [1] + [3]), offsets [2] and
            // [0]); each hole is then shifted by [0] + [1] and the plate edge distances e1 and e2
            // shrink to the nearest hole. Hole numbers are cleared before and after.
            if (QI)// imposta fori con distanze specifiche
            {
                clForatura f2 = clFunctionsGen.func_find_foratura(p2, 0);
                if (f2 != null)
                {
                    foreach (clForo fo in f2.Fori)
                    {
                        fo.numero = 0;
                    }
                    clFunctionsGen.foratura_imposta_fori_da_distanza_dal_bordo
                                        (ref f2,
                                        p2.b - 2 * angolare_fori_dist_L2[2],
                                        p2.h - (angolare_fori_dist_L2[0] + angolare_fori_dist_L2[1] + angolare_fori_dist_L2[3]),
                                        0,
                                        angolare_fori_dist_L2[2],
                                        angolare_fori_dist_L2[0]);
                    foreach (clForo fo in f2.Fori)
                    {
                        fo.Pin[1] += angolare_fori_dist_L2[0] + angolare_fori_dist_L2[1];
                        f2.piastra_e1 = Math.Min(fo.Pin[1], f2.piastra_e1);
                        f2.piastra_e2 = Math.Min(p2.h-fo.Pin[1], f2.piastra_e2);
                        fo.numero = 0;
                    }
                }
                // Leg 1 takes its edge distances straight from entries [0] and [2] of the L1
                // distances.
                clForatura f1 = clFunctionsGen.func_find_foratura(p1, 0);
                if (f1 != null)
                {
                    f1.piastra_e1 = angolare_fori_dist_L1[0];
                    f1.piastra_e2 = angolare_fori_dist_L1[2];
                }
            }
            if (portapilastro == null)
            {
                portapilastro = new clPortaPilastro();
            }
            // When leg 1's first drilling has more than one transverse row and hole, the pitch
            // becomes the row count times interasse_pilastri_max_MAX and the edge half the width
            // minus half the span, rounded and at least 7; e.g. 2 rows, a value of 20 and width 60
            // give pitch 40 and edge 10.
            clForatura ff = clFunctionsGen.func_find_foratura(p1, 0);
            double pas = 0;
            double dis = 0;
            if (ff != null)
            {
                if (ff.numero_file_trasv > 1 && ff.numero_fori_totali >1)
                {
                    pas = ff.numero_file_trasv * portapilastro.interasse_pilastri_max_MAX;
                    dis = (p1.b / 2 - (ff.numero_file_trasv - 1) * pas / 2);
                    dis = Math.Round(dis, 0);
                    if (dis < 7 )
                    {
                        dis = 7;
                    }
                    // The layout helper gets the span between the two edges across the width and
                    // the length minus twice the current transverse pitch.
                    clFunctionsGen.foratura_imposta_fori_da_distanza_dal_bordo(ref ff, p1.b - 2 * dis, p1.h - 2 * ff.passo_trasv, 0, dis, dis);
                }
            }
            ff = clFunctionsGen.func_find_foratura(p1, 0);
            // Edge margins from the first drilling: along the leg dist_lato_long minus half the
            // diameter, across the width the width minus dist_lato_trasv minus half the diameter;
            // no drilling gives zeros.
            double[] DE = ff == null ? new double[2] : new double[] { ff.dist_lato_long - 0.5 * ff.d, p1.b - ff.dist_lato_trasv - 0.5 * ff.d };
            if (p1.Forature.Count > 1)
            {
                // With several drillings the second margin becomes dist_lato_trasv plus half the
                // diameter, and every drilling is laid out again with these margins.
                DE = new double[] { DE[0], p1.b - DE[1] };
                foreach (clForatura fcol in p1.Forature)
                {
                    clForatura fcolr = fcol;
                    clFunctionsGen.foratura_imposta_fori_da_distanza_dal_bordo(ref fcolr,
                                                        fcol.dist_lato_trasv + 0.5 * fcol.d,
                                                        p1.b - (fcol.dist_lato_long + 0.5 * fcol.d),
                                                        0, DE[0], DE[1]);
                    // If delta_distanza_dal_bordo is positive, both edge distances grow by it and
                    // hole y values are scaled by DE[0]/e1 when e1 exceeds the first margin.
                    double delta_bordo = fcol.delta_distanza_dal_bordo(p1.h, p1.b);
                    if (delta_bordo > 0)
                    {
                        fcol.piastra_e1 += delta_bordo;
                        fcol.piastra_e2 += delta_bordo;
                        if (fcol.piastra_e1 > DE[0])
                        {
                            double RF = DE[0] / fcol.piastra_e1;
                            foreach (clForo fe in fcol.Fori)
                            {
                                fe.Pin[1] *= RF;
                            }
                        }
                        if (fcol.piastra_e1 > DE[1])
                        {
                            double RF = DE[1] / fcol.piastra_e2;
                            foreach (clForo fe in fcol.Fori)
                            {
                                if (fe.Pin[1] <= fcol.piastra_e1)
                                {
                                    fe.Pin[1] = fe.Pin[1];
                                }
                                else if (fe.Pin[1] >= p1.b / 2)
                                {
                                    fe.Pin[1] -= delta_bordo;
                                }
                                else
                                {
                                    fe.Pin[1] -= (p1.h - fe.Pin[1]) * RF;
                                }
                            }
                        }
                        //sistemo fori
                    }
                }
                //imposta fori dal bordo
            }
            // For bracket types named angolare, TCF or TCN whose code starts with TCN or TCF and
            // whose L1 is positive, the header gaps of column 0 and beam 0 of the current project
            // are computed, angolare_TITAN_imposta_R23k fills the resistances, and plates 0 and 1
            // take width, thickness and L1 or L2.
            if (angolare_tipo.ToLower() == "angolare" || 
                   angolare_tipo.StartsWith("TCF") ||
                   angolare_tipo.StartsWith("TCN"))
            {
                if ((angolare_codice.StartsWith("TCN") ||
                     angolare_codice.StartsWith("TCF")))
                {
                    if (angolare_L1 > 0)
                    {
                        clFunctionsGen.func_calcola_gap_headers(
                        clFunctionsGen.func_find_colonna(0),
                        clFunctionsGen.func_find_trave(0),
                        frmMain.Progetto);
                        clFunctionsGen.angolare_TITAN_imposta_R23k(this);
                        piastre[0].b = angolare_b;
                        piastre[0].s = angolare_s;
                        piastre[0].h = angolare_L1;
                        if (piastre.Count > 1)
                        {
                            piastre[1].b = angolare_b;
                            piastre[1].s = angolare_s;
                            piastre[1].h = angolare_L2;
                        }
                    }
                }
            }
            // The steel class returns to index 0 on the block and is copied into every plate
            // before code_check runs.
            acciaio_piastre.classe = 0;
            foreach (clPiastra p in piastre)
            {
                p.acciaio.classe = acciaio_piastre.classe;
            }            
            code_check();
            return true;
        }
        public void staffaAlu_imposta_piastre(ref AxVDProLib5.AxVDPro VD, int Rz)
        {
        }

        /// <summary>
        /// Checks a column against a column-base code and returns a message, or an empty string
        /// when it fits or no column is given. A positive id beyond the list, or an id of 0 or less
        /// with no code, gives the invalid-data message; an empty code is taken from the list by
        /// id, and a given code is kept even with an id.
        /// </summary>
        public string portapilastri_chech_colonna(int id,string codice, clTrave colonna)
        {
            if (id <= 0 && codice == "")
            {
                return "dati non corretti";
            }
            if (id > 0 && id >= portapilastri_croce_list.Length)
            {
                return "dati non corretti";
            }
            if (codice == "")
            {
                codice = portapilastri_croce_list[id];
            }
            string[] codici = codice.Split('-');
            if (codici.Length != 3)
            {
                return "dati non corretti";
            }
            if (colonna == null)
            {
                return "";
            }
            // Minimum column side is 140, 160 for size 160 or series XR10, and 200 for size 160
            // with STA: XS10-160-STA with a 180 x 240 column fails, as 180 < 200.
            double lt = Math.Min(colonna.b, colonna.h);
            double bmin = 140;
            if (codici[1] == "160")
            {
                bmin = 160;
            }
            if (codici[0]=="XR10")
            {
                bmin = 160;
            }
            if (codici[1] == "160" && codici[2] == "STA")
            {
                bmin = 200;
            }
            if (lt < bmin)
            {
                return "dimensione colonna (MIN(" + colonna.b.ToString() + ";" + colonna.h.ToString() +") < B.min = " + bmin.ToString() + " mm";
            }
            return "";
        }
        /// <summary>
        /// Sizes the cross-shaped column base from a code: a square base plate with four anchor
        /// holes, two crossing fin plates, an eight-sided bearing plate, two dowel groups and the
        /// anchor rod, then fills the anchor and column-base resistances. It returns early, leaving
        /// later parts unchanged, when the code is invalid, a part is null or the size is neither
        /// 120 nor 160.
        /// </summary>
        public void portapilastri_dimensiona(ref clUnione unione,
                                            int id,
                                            string codice,
                                            ref clTrave colonna,
                                            ref clPiastra piastra_base,
                                            ref clPiastra piastra_attacco,
                                            ref clPiastra piastra_attacco2,
                                            ref clPiastra piastra_appoggio,
                                            ref clConnettore connettore1,
                                            ref clConnettore connettore2,
                                            ref clTirafondo tirafondo,
                                            ref clBloccoAncoraggio blocco_ancoraggio,
                                            ref AxVDProLib5.AxVDPro VD)
        {            
            // A new column-base record and empty explicit resistances replace the old ones on
            // every call.
            portapilastro = new clPortaPilastro();
            Resistenze_esplicite = new clResistenze();
            portapilastro.produttore = "Rothoblaas";
            if (portapilastro.id != id)
            {
                portapilastro.resistenze_reset(0);
            }
            if (portapilastro.id == id)
            {
                portapilastro.resistenze_reset(1);
            }
            portapilastro.id = id;
            acciaio_piastre.classe = 0;
            foreach (clPiastra p in piastre)
            {
                p.acciaio.classe = acciaio_piastre.classe;
            }
            // Type, record and steel class are set before the checks below, so they change even
            // when the method returns early.
            tipo = "portapilastri";
            if (id <= 0 && codice == "")
            {
                return;
            }
            if (id > 0 && id >= portapilastri_croce_list.Length)
            {
                return;
            }
            // A positive id overrides any code passed in; with id 0 or less the given code is
            // used.
            if (id > 0)
            {
                codice = portapilastri_croce_list[id];
            }
            portapilastro.codice = codice;
            archivio_componenti_id = codice;
            if (piastra_attacco == null)
            {
                return;
            }
            if (piastra_attacco2 == null)
            {
                return;
            }
            if (piastra_appoggio == null)
            {
                return;
            }
            if (connettore1 == null)
            {
                return;
            }
            if (connettore2 == null)
            {
                return;
            }           
            if (tirafondo == null)
            {
                return;
            }
            if (colonna == null)
            {
                return;
            }
            // The code must split into series, size and connector, e.g. XS10, 120 and SBD.
            string[] codici = codice.Split('-');
            if (codici.Length != 3)
            {
                return;
            }
            portapilastro.descrizione = "portapilastro a croce " + codici[0] + codici[1];
            clForatura f = null;
            double pas = 0;
            // Bearing plate level: 46, or 50 for size 160.
            double h_appoggio = 46;
            if (codici[1].Contains("160"))
            {
                h_appoggio = 50;
            }
            // The smaller column side decides the SBD dowel length and appears in the XS10 note.
            double lt = Math.Min(colonna.b, colonna.h);            
            // Other plates of the block are hidden and marked as not existing instead of being
            // removed.
            foreach (clPiastra p in piastre)
            {
                if (p != null)
                {
                    if (p.numero != piastra_base.numero && p.numero != piastra_attacco.numero
                        && p.numero != piastra_attacco2.numero && p.numero != piastra_appoggio.numero)
                    {
                        p.esiste = 0;
                        p.disegna = 0;
                    }
                }
            }
            archivio_componenti_tipo = "portapilastri_croce";
            archivio_componenti_id = id.ToString();
            double q, r;
            // Size 120 gives a 220 square, 10 thick base with 13 holes at 15 from the edges and a
            // 12 rod; size 160 a 260 square, 12 thick base with 17 holes at 22 and a 16 rod.
            if (piastra_base != null)
            {
                if (piastra_base.Forature.Count < 1)
                {
                    piastra_base.Forature.Add(new clForatura());
                }
                if (codici[1] != "120" && codici[1] != "160")
                {
                    return;
                }
                // The size text doubles as the anchor spacing, so the hole pitch is the size minus
                // twice the edge distance, 90 for size 120.
                pas = clFunctionsGen.func_converti_string_to_db(codici[1]);
                q = 0;
                r = 0;
                if (codici[1] == "120")
                {
                    r = 220;
                    piastra_base.b = r;
                    piastra_base.h = r;
                    piastra_base.s = 10;
                    if (piastra_base.Forature.Count == 0)
                    {
                        piastra_base.Forature.Add(new clForatura());
                    }
                    f = new clForatura();
                    f = piastra_base.Forature[0];
                    f.d = 13;
                    q = 15;
                    tirafondo.d = 12;
                }
                if (codici[1] == "160")
                {
                    r = 260;
                    piastra_base.b = r;
                    piastra_base.h = r;
                    piastra_base.s = 12;
                    if (piastra_base.Forature.Count == 0)
                    {
                        piastra_base.Forature.Add(new clForatura());
                    }
                    f = new clForatura();
                    f = piastra_base.Forature[0];
                    f.d = 17;
                    q = 22;
                    tirafondo.d = 16;
                }
                if (q == 0 || f == null)
                {
                    return;
                }
                f.piastra_e1 = q;
                f.piastra_e2 = q;
                f.passo_long = pas - 2 * q;
                f.passo_trasv = pas - 2 * q;
                f.numero_file_trasv = 2;
                f.numero_file_long = 2;
                f.numero_fori = 4;
                piastra_base.Forature[0].Fori.Clear();
                // First hole layout: (q, q), (b - 2q, q), (q, h - 2q) and (b - 2q, b - 2q), i.e.
                // 15 and 190 for size 120; the base holes are rebuilt further down from the gap
                // value.
                List<double[]> p = new List<double[]>();
                p.Add(new double[2] { q, q });
                p.Add(new double[2] { piastra_base.b - 2 * q, q });
                p.Add(new double[2] { q, piastra_base.h - 2 * q });
                p.Add(new double[2] { piastra_base.b - 2 * q, 
                                        piastra_base.b- 2* q });
                foreach (double[] pr in p)
                {
                    clForo fo = new clForo();
                    fo.d = piastra_base.Forature[0].d;
                    fo.Pin = new double[2] { pr[0], pr[1] };
                    piastra_base.Forature[0].Fori.Add(fo);
                }
                piastra_base.disegna_fori = 1;
                // The base matrix is reset and moved so the plate is centred with its top face at
                // z 0: (-110, -110, -10) for size 120.
                piastra_base.MatrX.Init();
                double x, y, z;
                x = -piastra_base.b / 2;
                y = -piastra_base.h / 2;
                z = -piastra_base.s;
                piastra_base.MatrX.Translate(x, y, z);
                piastra_base.Pins = new double[] { x, y, z };
            }
            // The anchor block takes the base edge distance in both directions and zero anchor
            // counts; an anchor choice of 0 becomes 1, which selects the last of the three table
            // branches below.
            if (this.Ancoraggio != null && tirafondo != null && piastra_base != null)
            {
                this.Ancoraggio.tirafondi_dbordo_X = piastra_base.Forature[0].piastra_e1;
                this.Ancoraggio.tirafondi_dbordo_Y = piastra_base.Forature[0].piastra_e1;
                this.Ancoraggio.tirafondi_numero_X = 0;
                this.Ancoraggio.tirafondi_numero_Y = 0;
                tirafondo.ancoraggio_tipo = 0;
                tirafondo.ancorante_tipo =1;//ok 163 chemical
                if (portapilastro.ancoraggio_index == 0)
                {
                    portapilastro.ancoraggio_index = 1;
                }
            }
            // Fins are 120 wide and 6 thick for size 120, 160 wide and 8 thick for 160, and 300
            // high in both cases (310 - 10 or 312 - 12); the bearing plate takes the fin
            // thickness.
            if (piastra_attacco != null && connettore1 != null && piastra_appoggio != null)
            {
                if (piastra_attacco.Forature.Count < 1)
                {
                    piastra_attacco.Forature.Add(new clForatura());
                }
                if (piastra_attacco2.Forature.Count < 1)
                {
                    piastra_attacco2.Forature.Add(new clForatura());
                }
                if (codici[1] != "120" && codici[1] != "160")
                {
                    return;
                }
                pas = clFunctionsGen.func_converti_string_to_db(codici[1]);
                q = 0;
                r = 0;
                f = null;
                q = 30;
                r = 310;
                piastra_attacco.b = 120;
                piastra_attacco.s = 6;
                piastra_appoggio.s = 6;
                f = piastra_attacco.Forature[0];
                f.Fori.Clear();
                clForatura f2;
                f2 = piastra_attacco2.Forature[0];
                f2.Fori.Clear();
                // For size 120 the first group gets 2 longitudinal rows and a third distance of
                // 80, which is later overwritten from dx.
                if (codici[1] == "120")
                {
                   if (piastra_attacco.Forature.Count == 0)
                    {
                        piastra_attacco.Forature.Add(new clForatura());
                    }
                    connettore1.foratura.numero_file_long = 2;
                    connettore1.dist_a3 = 80;
                }
                if (codici[1] == "160")
                {
                    r = 312;
                    piastra_attacco.b = 160;
                    piastra_attacco.s = 8;   
                    piastra_appoggio.s = 8;
                }                
                if (q == 0 || f == null)
                {
                    return;
                }                
                piastra_attacco.h = r - piastra_base.s;
                piastra_attacco2.h = piastra_attacco.h;
                piastra_attacco2.b = piastra_attacco.b;
                piastra_attacco2.s = piastra_attacco.s;
                // Fin 1 is centred on its width and thickness, stood up 90 degrees about X and
                // turned -90 degrees about Z; fin 2 gets the same moves without the Z turn, so the
                // two fins cross at right angles. Both insertion points end at z 0.
                piastra_attacco.MatrX.Init();
                q = -piastra_attacco.b / 2;
                r = piastra_attacco.s / 2;
                piastra_attacco.MatrX.Translate(q, 0, -r);
                piastra_attacco.MatrX.RotateX(Math.PI / 2);
                piastra_attacco.MatrX.RotateZ(-Math.PI / 2);

                piastra_attacco.Pins = new double[] { 
                    q, 
                    0, 
                    r - piastra_attacco.s/2 
                };
                piastra_attacco2.MatrX.Init();
                q = -piastra_attacco2.b / 2;
                r = piastra_attacco2.s / 2;
                piastra_attacco2.MatrX.Translate(q, 0, -r);
                piastra_attacco2.MatrX.RotateX(Math.PI / 2);
                piastra_attacco2.Pins = new double[] { 
                    q, 
                    0, 
                    r - piastra_attacco.s/2 
                };
                // The bearing plate is a square as wide as the fin, drawn from 9 vertices with the
                // last closing the outline and corners cut by r = (b - q)/2, where q is the fin
                // thickness or 48 for size 160: size 120 gives r 57 and sides 6 long at the middle
                // of each square edge.
                piastra_appoggio.b = piastra_attacco.b;
                piastra_appoggio.h = piastra_attacco.b;
                piastra_appoggio.disegna_da_vertici = 1;
                q = piastra_attacco.s;
                if (codici[1] == "160")
                {
                    q = 48;
                }
                r = 0.5 * (piastra_appoggio.b - q);
                piastra_appoggio.VertexList = new double[9, 2] {{ r, 0 }, 
                                                        {r+q, 0 },
                                                        {piastra_appoggio.b, r},
                                                        {piastra_appoggio.b, r+q },
                                                        {piastra_appoggio.b-r, piastra_appoggio.b},
                                                        {r, piastra_appoggio.b },
                                                        {0, piastra_appoggio.b - r},
                                                        {0, r},
                                                        {r, 0}};
                piastra_appoggio.disegna_da_vertici = 1;
                piastra_appoggio.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdInstanceMat);
                piastra_appoggio.MatrX.Init();
                // It is centred and raised to h_appoggio minus its own and the base thickness: 46
                // - 6 - 10 = 30 for size 120.
                piastra_appoggio.Pins = new double[] {
                    -piastra_appoggio.b / 2,
                    -piastra_appoggio.h / 2,
                    h_appoggio - piastra_appoggio.s - piastra_base.s
                };
                piastra_appoggio.MatrX.Translate(piastra_appoggio.Pins[0], 
                                                piastra_appoggio.Pins[1],
                                                piastra_appoggio.Pins[2]);
                // This local tipo, the connector part of the code, hides the field of the same
                // name. Both dowel groups start as type 3 without washers on a 2 x 4 grid.
                string tipo = codici[2];
                connettore1.tipo = 3;
                connettore2.tipo = 3;
                connettore1.rondella.esiste = 0;
                connettore2.rondella.esiste = 0;
                connettore1.foratura.numero_file_long = 2;
                connettore2.foratura.numero_file_long = 2;
                connettore1.foratura.numero_file_trasv = 4;
                connettore2.foratura.numero_file_trasv = 4;
                connettore1.foratura.sfalsamento_file = 0;
                connettore2.foratura.sfalsamento_file = 0;
                connettore1.dist_opt_ver = 2;
                connettore2.dist_opt_ver = 2;
                connettore1.disegna_da_fori = 1;
                connettore2.disegna_da_fori = 1;
                // Spacings: du becomes the longitudinal pitch of both groups, dv and dw the
                // transverse pitch of groups 1 and 2, dx and dy their third distance, dz the jump
                // after the second transverse row and da the row stagger for size 160 SBD.
                double du, dv, dw, dx, dy, dz, da;
                du = 80;
                dv = 40;
                dw = 40;
                dx = 60;
                dy = 40;
                dz = 109;
                da = 0;
                // SBD dowels are 7.5 thick and 115 long, 135 when the column side is at least 160
                // and 155 when it is at least 200 on a 160 fin; a 180 side on size 120 gives 135
                // and a description ending x135.
                if (tipo == "SBD")
                {
                    connettore1.d = 7.5;
                    connettore2.d = 7.5;
                    connettore1.descrizione = "spinotto autoforante SBD 7.5";
                    connettore2.descrizione = "spinotto autoforante SBD 7.5";
                    connettore1.L = 115;
                    if (lt >= 160)
                        connettore1.L = 135;
                    if (lt >= 200 && piastra_attacco.b == 160)
                        connettore1.L = 155;
                    connettore2.L = connettore1.L;
                    connettore1.descrizione += "x" + connettore1.L.ToString();
                    connettore2.descrizione += "x" + connettore2.L.ToString();
                    connettore1.Lnetta = connettore1.L;
                    connettore1.Lsec = connettore1.L;
                    connettore2.Lnetta = connettore2.L;
                    connettore2.Lsec = connettore2.L;
                    // For size 160 SBD the grid is reshaped: longitudinal pitch 100, third
                    // distances 42 and 62, row jump 105 and stagger -23.
                    if (codici[1] == "160")
                    {
                        du = 100;                        
                        dx = 42;
                        dy = 62;
                        dz = 105;
                        da = -23;
                    }
                }
                // STA dowels are 12 thick, 120 long or 160 on a 160 fin, with 2 transverse rows,
                // or 3 for size 160, and dz 0, so no row jump is applied.
                if (tipo == "STA")
                {
                    connettore1.d = 12;
                    connettore2.d = 12;
                    connettore1.descrizione = "spinotto liscio STA 12";
                    connettore2.descrizione = "spinotto liscio STA 12";
                    connettore1.L = 120;
                    if (piastra_attacco.b == 160)
                        connettore1.L = 160;
                    connettore2.L = connettore1.L;
                    connettore1.descrizione += "x" + connettore1.L.ToString();
                    connettore2.descrizione += "x" + connettore2.L.ToString();
                    connettore1.Lnetta = connettore1.L;
                    connettore1.Lsec = connettore1.L;
                    connettore2.Lnetta = connettore2.L;
                    connettore2.Lsec = connettore2.L;
                    du = 88;
                    dv = 128;
                    dw = 128;
                    dx = 120;
                    dy = 84;
                    dz = 0;
                    connettore1.foratura.numero_file_trasv = 2;
                    connettore2.foratura.numero_file_trasv = 2;
                    if (codici[1] == "160")
                    {
                        connettore1.foratura.numero_file_trasv = 3;
                        connettore2.foratura.numero_file_trasv = 3;
                        du = 104;
                        dv = 65;
                        dw = 65;
                        dx = 112;
                        dy = 84;
                    }
                }
                // Group 1 takes dv as its transverse pitch and dx as third distance, group 2 takes
                // dw and dy; both share du and have no central gap.
                connettore1.dist_a1 = dv;
                connettore1.dist_a2 = du;
                connettore1.dist_a3 = dx;
                connettore1.foratura.dist_centrale_file = 0;

                connettore2.dist_a1 = dw;
                connettore2.dist_a2 = du;
                connettore2.dist_a3 = dy;
                connettore2.foratura.dist_centrale_file = 0;
                connettore1.descrizione_espl = connettore1.descrizione;
                connettore2.descrizione_espl = connettore2.descrizione;


                connettore1.foratura.Fori.Clear();
                
                // Each group becomes a grid of holes at (i*dist_a2, j*dist_a1), numbered from 1 in
                // order of creation.
                for (int i = 0; i < connettore1.foratura.numero_file_long; i++)
                {
                    for (int j = 0; j < connettore1.foratura.numero_file_trasv; j++)
                    {
                        clForo fo = new clForo();
                        fo.d = connettore1.d;
                        fo.Pin = new double[2] { i * connettore1.dist_a2, j * connettore1.dist_a1 };
                        connettore1.foratura.Fori.Add(fo);
                        fo.numero = connettore1.foratura.Fori.Count;
                    }
                }
                connettore1.disegna_da_fori = 1;


                
                connettore2.foratura.Fori.Clear();

                for (int i = 0; i < connettore2.foratura.numero_file_long; i++)
                {
                    for (int j = 0; j < connettore2.foratura.numero_file_trasv; j++)
                    {
                        clForo fo = new clForo();
                        fo.d = connettore1.d;
                        fo.Pin = new double[2] { i * connettore2.dist_a2, j * connettore2.dist_a1 };
                        connettore2.foratura.Fori.Add(fo);
                        fo.numero = connettore2.foratura.Fori.Count;
                    }
                }
                connettore2.disegna_da_fori = 1;

                // With more than 3 transverse rows, holes beyond the first transverse pitch move
                // so the gap after the second row becomes dz: pitch 40 and dz 109 turn rows 0, 40,
                // 80 and 120 into 0, 40, 149 and 189.
                if (dz > 0 && connettore1.foratura.numero_file_trasv > 3)
                {
                    for (int i = 0; i < connettore1.foratura.Fori.Count; i++)
                    {
                        if (connettore1.foratura.Fori[i].Pin[1] > connettore1.dist_a1)
                        {
                            connettore1.foratura.Fori[i].Pin[1] += dz - connettore1.dist_a1;
                        }
                    }
                }
                if (dz > 0 && connettore2.foratura.numero_file_trasv > 3)
                {
                    for (int i = 0; i < connettore2.foratura.Fori.Count; i++)
                    {
                        if (connettore2.foratura.Fori[i].Pin[1] > connettore2.dist_a1)
                        {
                            connettore2.foratura.Fori[i].Pin[1] += dz - connettore2.dist_a1;
                        }
                    }
                }                
                // Size 160 SBD staggers every other transverse row: with da -23 the first
                // longitudinal row moves by +23 and the second by -23, so x 0 and 100 become 23
                // and 77.
                if (codici[1] == "160" && tipo == "SBD")
                {
                    for (int i = 0; i < connettore1.foratura.numero_file_trasv; i += 2)
                    {
                        connettore1.foratura.Fori[i].Pin[0] -= da;
                        connettore1.foratura.Fori[i + connettore1.foratura.numero_file_trasv].Pin[0] += da;
                    }
                    for (int i = 0; i < connettore2.foratura.numero_file_trasv; i += 2)
                    {
                        connettore2.foratura.Fori[i].Pin[0] -= da;
                        connettore2.foratura.Fori[i + connettore2.foratura.numero_file_trasv].Pin[0] += da;
                    }
                }
                // Series XR10 replaces group 1 by 4 columns of 6 holes, 8 wide, at x 0, 21, 65 and
                // 86 (23 added from the third column on), with the outer columns starting at dv/2;
                // with dv 40 they start at y 20. Group 2 copies the same positions.
                if (codici[0] == "XR10")
                {
                    connettore1.foratura.Fori.Clear();
                    q = dv / 2;
                    connettore1.dist_a2 = 21;
                    connettore1.foratura.numero_file_long = 2;
                    connettore1.foratura.numero_file_trasv = 6;
                    connettore2.dist_a2 = 21;
                    connettore2.foratura.numero_file_long = 2;
                    connettore2.foratura.numero_file_trasv = 6;
                    connettore1.d = 8;
                    connettore2.d = 8;
                    for (int i = 0; i < 4; i++)
                    {
                        double[] cp = new double[] { i * connettore1.dist_a2, 0 };//24.65
                        if (i == 0 || i == 3)// 0,0
                        {
                            cp[1] = dv / 2;
                        }
                        if (i > 1) //23
                        {
                            cp[0] = cp[0] + 23;
                        }
                        for (int j = 0; j < connettore1.foratura.numero_file_trasv; j++)
                        {
                            clForo fo = new clForo();
                            fo.d = connettore1.d;
                            fo.Pin = new double[2] {cp[0] , cp[1] + j * connettore1.dist_a1 };
                            connettore1.foratura.Fori.Add(fo);
                            fo.numero = connettore1.foratura.Fori.Count;
                        }


                    }
                    connettore2.foratura.Fori.Clear();
                    foreach (clForo fo in connettore1.foratura.Fori)
                    {
                        clForo fod = new clForo();
                        fod.d = fo.d;
                        fod.Pin = new double[2] { fo.Pin[0], fo.Pin[1] };
                        connettore2.foratura.Fori.Add(fod);
                        fod.numero = connettore2.foratura.Fori.Count;
                    }
                }
                // The base edge becomes 15, or 22 for size 160, for both the drilling and the
                // anchor block.
                double gap = 15;
                if (codici[1] == "160")
                {
                    gap = 22;
                }

                q = gap;
                f.piastra_e1 = q;
                f.piastra_e2 = q;
                f.passo_long = pas - 2 * q;
                f.passo_trasv = pas - 2 * q;
                f.numero_file_trasv = 2;
                f.numero_file_long = 2;
                f.numero_fori = 4;

                blocco_ancoraggio.tirafondi_dbordo_X = gap;
                blocco_ancoraggio.tirafondi_dbordo_Y = gap;

                // The four base holes are rebuilt at that distance from each side, e.g. 15 and 205
                // on the 220 base, with diameter rod + 1, so 13 or 17.
                piastra_base.Forature[0].Fori.Clear();
                List<double[]> pb = new List<double[]>();
                pb.Add(new double[2] { q, q });
                pb.Add(new double[2] { piastra_base.b - q, q });
                pb.Add(new double[2] { q, piastra_base.h - q });
                pb.Add(new double[2] { piastra_base.b - q,piastra_base.b - q});
                tirafondo.d = 12;
                if (codici[1] == "160")
                {
                    tirafondo.d = 16;
                }
                piastra_base.Forature[0].d = tirafondo.d + 1;
                foreach (double[] pr in pb)
                {
                    clForo fo = new clForo();
                    fo.d = piastra_base.Forature[0].d;
                    fo.Pin = new double[2] { pr[0], pr[1] };
                    piastra_base.Forature[0].Fori.Add(fo);
                }
                piastra_base.disegna_fori = 1;

                // Fin 1 holes copy group 1 shifted by (q, r): r is the connector's z minus the
                // block's, and q centres the longitudinal rows across the fin, e.g. (120 - 80)/2 =
                // 20 for size 120 SBD. Series XR10 uses fixed offsets 18 and 60. The far edge
                // distance shrinks to the nearest hole.
                r = connettore1.Pins[2] - Pins[2];
                f = piastra_attacco.Forature[0];
                q = piastra_attacco.b - (connettore1.foratura.numero_file_long - 1) * connettore1.dist_a2
                   - connettore1.foratura.dist_centrale_file;
                q = 0.5 * q;
                f.piastra_e1 = q;
                f.piastra_e2 = q;
                f.copia_da_connettore(ref connettore1, 0);
                f.d = connettore1.d;
                f.gioco = 0;
                f.Fori.Clear();
                if (codici[0] == "XR10")
                {
                    q = 18;
                    r = 60;
                }
                foreach(clForo fi in connettore1.foratura.Fori)
                {
                    clForo fir = new clForo();
                    fir.numero = f.Fori.Count + 1;
                    fir.d = f.d;
                    fir.Pin = new double[2] { fi.Pin[0] + q,fi.Pin[1] + r};
                    f.piastra_e2 = Math.Min(piastra_attacco.h - fir.Pin[1], f.piastra_e2);
                    f.Fori.Add(fir);
                }

                // Fin 2 gets the same treatment from group 2, with its own width and connector
                // position.
                r = connettore2.Pins[2] - Pins[2];
                f2 = piastra_attacco2.Forature[0];
                q = piastra_attacco2.b - (connettore2.foratura.numero_file_long - 1) * connettore2.dist_a2
                   - connettore2.foratura.dist_centrale_file;
                q = 0.5 * q;
                f2.piastra_e1 = q;
                f2.piastra_e2 = q;
                f2.copia_da_connettore(ref connettore2, 0);
                f2.Fori.Clear();
                f2.d = connettore2.d;
                f2.gioco = 0;
                if (codici[0] == "XR10")
                {
                    q = 18;
                    r = 60;
                }
                foreach (clForo fi in connettore2.foratura.Fori)
                {
                    clForo fir = new clForo();
                    fir.numero = f2.Fori.Count + 1;
                    fir.d = f2.d;
                    fir.Pin = new double[2] { fi.Pin[0] + q, fi.Pin[1] + r };
                    f2.piastra_e2 = Math.Min(piastra_attacco2.h - fir.Pin[1], f2.piastra_e2);
                    f2.Fori.Add(fir);
                }
            }
            // Assembly notes per series; the XS10 note includes the smaller column side.
            if (codici[0] == "XS10")
            {
                portapilastro.note = "Inserire rinforzo ortogonale alla fibra nelle 2 direzioni \n" +
                    " mediante 2+2 VGZ" + frmMain.Progetto.settings.dxf_symbol_fi + "7x" + lt.ToString();
                portapilastro.note += " inserite \n orizzontalmente al di sopra delle piastre (dist 20-40 mm)";
            }
            if (codici[0] == "XR10")
            {
                portapilastro.note = "spessore minimo della fresata sr = 10 mm\n";
                portapilastro.note += "dimensioni fresature: 280mm orizz + 2 x140 vert.\n";
                portapilastro.note += "Incollaggio con Resina XEPOX (vedi schede produttore per montaggio e dimensioni fresature)";
            }
            //----------derivo il tirafondo
            double Leff_min = 0;
            // Anchor rod lookup by anchor choice (3, 2 or 1) and rod diameter 12 or 16; other
            // diameters leave all limits at 0, so the clamping and interpolation below are
            // skipped.
            double Leff_max = 0;
            double Vrd_Leff_min = 0;
            double Nrd_Leff_max = 0;
            double Vrd_Leff_max = 0;
            double Nrd_Leff_min = 0;
            tirafondo.ancorante_tipo = 1;
            // The anchor tables give, for the two rod sizes, the effective length limits (Leff_min,
            // Leff_max) and the tension and shear values at each limit. Higher values apply when fyk
            // is 640 or more.
            if (portapilastro.ancoraggio_index ==3) // chemical
            {
                // Choice 3 sets the rod type to 0, forces steel class 5 unless class 8 is set, and
                // writes a fixed length of 120 into the description.
                tirafondo.ancorante_descr = portapilastro.ancoraggi_list[portapilastro.ancoraggio_index] + " - M" + tirafondo.d.ToString() + "x" + "120";
                tirafondo.ancorante_produttore = "Rothoblaas";
                tirafondo.ancorante_tipo = 0; //3 classi elemento legno
                if (tirafondo.acciaio_classe != 8)
                {
                    tirafondo.acciaio_classe = 5; 
                }
                if (tirafondo.d == 12)
                {
                    Leff_min = 110;
                    Leff_max = 240;
                    Nrd_Leff_min = Math.Round(24.88 * 5 / 6, 2);
                    Nrd_Leff_max = Math.Round(33.6 * 5 / 6, 2);
                    if (tirafondo.fyk >= 640)
                    {
                        Nrd_Leff_min = 20.733333333333334;
                        Nrd_Leff_max = 44.666666666666664;
                    }
                    Vrd_Leff_min = Math.Round(16.8, 2);
                    Vrd_Leff_max = Math.Round(16.8, 2);
                    if (tirafondo.fyk >= 640)
                    {
                        Vrd_Leff_min = Math.Round(27.2, 2);
                        Vrd_Leff_max = Math.Round(27.2, 2);
                    }
                }
                if (tirafondo.d == 16)
                {
                    Leff_min = 128;
                    Leff_max = 320;
                    Nrd_Leff_min = Math.Round(33.44 * 5 / 6, 2);
                    Nrd_Leff_max = Math.Round(52.0 * 5 / 6, 2);
                    if (tirafondo.fyk >= 640)
                    {
                        Nrd_Leff_min = 23.22222222222222;
                        Nrd_Leff_max = 58.05555555555556;
                    }
                    Vrd_Leff_min = Math.Round(31.2, 2);
                    Vrd_Leff_max = Math.Round(31.2, 2);
                    if (tirafondo.fyk >= 640)
                    {
                        Vrd_Leff_min = Math.Round(50.4, 2);
                        Vrd_Leff_max = Math.Round(50.4, 2);
                    }
                }
            }
            // Choice 2 uses the same values as choice 3 without touching the steel class.
            if (portapilastro.ancoraggio_index == 2) // chemical
            {
                tirafondo.ancorante_descr = portapilastro.ancoraggi_list[portapilastro.ancoraggio_index] + " - M" + tirafondo.d.ToString();
                tirafondo.ancorante_produttore = "Rothoblaas";
                if (tirafondo.d == 12)
                {
                    Leff_min = 110;
                    Leff_max = 240;
                    Nrd_Leff_min = Math.Round(24.88 * 5 / 6, 2);
                    Nrd_Leff_max = Math.Round(33.6 * 5 / 6, 2);
                    if (tirafondo.fyk >= 640)
                    {
                        Nrd_Leff_min = 20.733333333333334;
                        Nrd_Leff_max = 44.666666666666664;
                    }
                    Vrd_Leff_min = Math.Round(16.8, 2);
                    Vrd_Leff_max = Math.Round(16.8, 2);
                    if (tirafondo.fyk >= 640)
                    {
                        Vrd_Leff_min = Math.Round(27.2, 2);
                        Vrd_Leff_max = Math.Round(27.2, 2);
                    }
                }
                if (tirafondo.d == 16)
                {
                    Leff_min = 128;
                    Leff_max = 320;
                    Nrd_Leff_min = Math.Round(33.44 * 5 / 6, 2);
                    Nrd_Leff_max = Math.Round(52.0 * 5 / 6, 2);
                    if (tirafondo.fyk >= 640)
                    {
                        Nrd_Leff_min = 23.22222222222222;
                        Nrd_Leff_max = 58.05555555555556;
                    }
                    Vrd_Leff_min = Math.Round(31.2, 2);
                    Vrd_Leff_max = Math.Round(31.2, 2);
                    if (tirafondo.fyk >= 640)
                    {
                        Vrd_Leff_min = Math.Round(50.4, 2);
                        Vrd_Leff_max = Math.Round(50.4, 2);
                    }
                }
            }
            // Choice 1 has lower tension values that do not change with fyk; with fyk 640 or more
            // its shear values differ between the two limits.
            if (portapilastro.ancoraggio_index == 1)
            {
                tirafondo.ancorante_descr = portapilastro.ancoraggi_list[portapilastro.ancoraggio_index] + " - M" + tirafondo.d.ToString();
                tirafondo.ancorante_produttore = "Rothoblaas";
                if (tirafondo.d == 12)
                {
                    Leff_min = 110;
                    Leff_max = 240;
                    Nrd_Leff_min = Math.Round(10.388888888888888, 2);
                    Nrd_Leff_max = Math.Round(22.61111111111111, 2);
                    if (tirafondo.fyk >= 640)
                    {
                        Nrd_Leff_min = 10.388888888888888;
                        Nrd_Leff_max = 22.61111111111111;
                    }
                    Vrd_Leff_min = Math.Round(16.8, 2);
                    Vrd_Leff_max = Math.Round(16.8, 2);
                    if (tirafondo.fyk >= 640)
                    {
                        Vrd_Leff_min = Math.Round(29.84, 2);
                        Vrd_Leff_max = Math.Round(27.2, 2);
                    }
                }
                if (tirafondo.d == 16)
                {
                    Leff_min = 128;
                    Leff_max = 320;
                    Nrd_Leff_min = Math.Round(16.11111111111111, 2);
                    Nrd_Leff_max = Math.Round(40.22222222222222, 2);
                    if (tirafondo.fyk >= 640)
                    {
                        Nrd_Leff_min = 16.11111111111111;
                        Nrd_Leff_max = 40.22222222222222;
                    }
                    Vrd_Leff_min = Math.Round(31.2, 2);
                    Vrd_Leff_max = Math.Round(31.2, 2);
                    if (tirafondo.fyk >= 640)
                    {
                        Vrd_Leff_min = Math.Round(46.32, 2);
                        Vrd_Leff_max = Math.Round(50.4, 2);
                    }
                }
            }
            // The effective rod length is clamped into the table range: a 12 rod with 300 becomes
            // 240, and with 90 becomes 110.
            if (Leff_min * Leff_max > 0)
            {
                tirafondo.Leff_ancoraggio = Math.Max(Leff_min, tirafondo.Leff_ancoraggio);
                tirafondo.Leff_ancoraggio = Math.Min(Leff_max, tirafondo.Leff_ancoraggio);
            }
            // With all four table values positive, tension and shear resistances are interpolated
            // at that length with func_interpolazione_lineare and rounded to 2 decimals.
            if (Vrd_Leff_min * Vrd_Leff_max * Nrd_Leff_min * Nrd_Leff_max > 0)
            {
                tirafondo.ancorante_Nrd = clFunctionsGen.func_interpolazione_lineare(tirafondo.Leff_ancoraggio, Leff_min,
                                        Leff_max, Nrd_Leff_min, Nrd_Leff_max);
                tirafondo.ancorante_Vrd = clFunctionsGen.func_interpolazione_lineare(tirafondo.Leff_ancoraggio, Leff_min,
                                        Leff_max, Vrd_Leff_min, Vrd_Leff_max);
                tirafondo.ancorante_Nrd = Math.Round(tirafondo.ancorante_Nrd, 2);
                tirafondo.ancorante_Vrd = Math.Round(tirafondo.ancorante_Vrd, 2);
            }
            // Fixed column-base resistances by series, size, connector and dowel length: rZ goes
            // to R1ck_timber, rM to R1tk_steel, r4 to both shear fields, mf and mg to the timber
            // and steel moments. XS10-120-SBD with 135 dowels gives 154, 32.6, 4, 3.3 and 5.9;
            // combinations not listed keep zeros.
            double rZ = 0;
            double rM = 0;
            double r4 = 0;
            double mf = 0;
            double mg = 0;
            if (codici[0] == "XS10")
            {
                if (codici[1] == "120")
                {
                    if (codici[2] == "SBD")
                    {
                        if (connettore1.L == 115)
                        {
                            rZ = 134;
                            rM= 32.6;
                            r4 = 4;
                            mf = 3;
                            mg = 5.9;
                        }
                        if (connettore1.L == 135)
                        {
                            rZ = 154;
                            rM = 32.6;
                            r4 = 4;
                            mf = 3.3;
                            mg = 5.9;
                        }
                    }
                    if (codici[2] == "STA")
                    {
                        rZ = 125;
                        rM = 32.6;
                        r4 = 4;
                        mf = 2.1;
                        mg = 5.9;
                    }
                }
                if (codici[1] == "160")
                {
                    if (codici[2] == "SBD")
                    {
                        if (connettore1.L == 135)
                        {
                            rZ = 205;
                            rM = 59;
                            r4 = 8;
                            mf = 3.33;
                            mg = 11.5;
                        }
                        if (connettore1.L == 155)
                        {
                            rZ = 224;
                            rM = 59;
                            r4 = 8;
                            mf = 3.7;
                            mg = 11.5;
                        }
                    }
                    if (codici[2] == "STA")
                    {
                        rZ = 182;
                        rM = 59;
                        r4 = 8.3;
                        mf = 6.7;
                        mg = 11.5;
                    }
                }
            }
            // Series XR10 has values only for size 120.
            if (codici[0] == "XR10" && codici[1] == "120")
            {
                rZ = 105;
                rM = 32.6;
                r4 = 4;
                mf = 4.4;
                mg = 5.9;
            }
            // The steel tension value is replaced by R1tk_steel_espl when that is not negative.
            portapilastro.R1ck_steel = 0;
            portapilastro.R1tk_steel = rM;
            if (portapilastro.R1tk_steel_espl >= 0)
            {
                portapilastro.R1tk_steel = portapilastro.R1tk_steel_espl;
            }
            portapilastro.R1ck_timber = rZ;
            portapilastro.R23k_steel = r4;
            portapilastro.R45k_steel = r4;
            portapilastro.M23k_steel = mg;
            portapilastro.M23k_timber = mf;
            // Directions 4-5 copy the moments and shear of directions 2-3, so both directions
            // carry identical values.
            portapilastro.M45k_steel = portapilastro.M23k_steel;
            portapilastro.M45k_timber = portapilastro.M23k_timber;
            //---------------------
        }
        /// <summary>
        /// Writes the block as a BloccoPiastre element: scalar data as attributes, and parameters,
        /// plates, steel bars, plate steel and anchorage as child nodes, then optional legacy
        /// parts, column base and a copy of DATA. Arrays are joined with '|' and the wood table
        /// with '|' and '-'. A null parameter is skipped with a message and a failing one is
        /// reported and left out, so the rest is still written.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode xB;
            string vD = "";
            // A null anchor type list is replaced by an empty array before it is joined below.
            if (angolare_ancoraggi_tipi == null)
            {
                angolare_ancoraggi_tipi = new string[] { };
            }
            // nome is read before nome_m, so an empty nome_m is filled with the generated name and
            // both attributes carry it.
            xB = xDoc.CreateElement("BloccoPiastre");
            ((XmlElement)xB).SetAttribute("numero", numero.ToString());
            ((XmlElement)xB).SetAttribute("descrizione", descrizione);
            ((XmlElement)xB).SetAttribute("nome", nome);
            ((XmlElement)xB).SetAttribute("nome_m", nome_m);
            ((XmlElement)xB).SetAttribute("archivio_list_show", archivio_list_show);
            ((XmlElement)xB).SetAttribute("archivio_componenti_id", archivio_componenti_id);
            ((XmlElement)xB).SetAttribute("archivio_componenti_tipo", archivio_componenti_tipo);
            ((XmlElement)xB).SetAttribute("produttore_index", produttore_index.ToString());
            ((XmlElement)xB).SetAttribute("tipo", tipo);
            ((XmlElement)xB).SetAttribute("esiste", esiste.ToString());
            ((XmlElement)xB).SetAttribute("piastre_disegna_fori_3D", piastre_disegna_fori_3D.ToString());
            ((XmlElement)xB).SetAttribute("tv", tv.ToString());
            ((XmlElement)xB).SetAttribute("Simmetria", Simmetria);
            ((XmlElement)xB).SetAttribute("simmetria_distanza", simmetria_distanza.ToString());
            ((XmlElement)xB).SetAttribute("acciaio_piastre_classe", acciaio_piastre.classe.ToString());
            ((XmlElement)xB).SetAttribute("acciaio_piastre_classe_str", acciaio_piastre.classi[acciaio_piastre.classe]);
            if (Angolare_data != null)
            {
                XmlNode xadat = xDoc.CreateElement("AD");
                xB.AppendChild(xadat);
                ((XmlElement)xadat).SetAttribute("ADtipo", Angolare_data_tipo.ToString());
                ((XmlElement)xadat).SetAttribute("ADrib", Angolare_data_tipo.ToString());
            }
            //aggiorno i dati archivio
            XmlNode xC = xDoc.CreateElement("Parametri");
            xB.AppendChild(xC);
            foreach (clParametro P in Parametri)
            {
                try
                {
                    if (P == null)
                    {
                        MessageBox.Show("parametro nullo");
                        continue;
                    }
                    XmlNode xP = P.xml_write(ref xDoc);
                    xC.AppendChild(xP);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile salvare correttamente il parametro '"
                        + P.titolo + "' del blocco piastre " + numero.ToString() + ".\n\n" + e.Message);
                }
            }
            ((XmlElement)xB).SetAttribute("DimensionaAutom", DimensionaAutom.ToString());
            XmlNode xPlist = xDoc.CreateElement("piastre");
            xB.AppendChild(xPlist);
            foreach (clPiastra P in piastre)
            {
                xPlist.AppendChild(P.xml_write(ref xDoc));
            }
            xPlist = xDoc.CreateElement("AsteAcciaio");
            xB.AppendChild(xPlist);
            foreach (clAstaAcciaio P in AsteAcciaio)
            {
                xPlist.AppendChild(P.xml_write(ref xDoc));
            }
            xB.AppendChild(acciaio_piastre.xml_write(ref xDoc));
            xB.AppendChild(this.Ancoraggio.xml_write(ref xDoc));
            ((XmlElement)xB).SetAttribute("angolare", angolare.ToString());
            ((XmlElement)xB).SetAttribute("angolare_std", angolare_std.ToString());
            ((XmlElement)xB).SetAttribute("angolare_descrizione", angolare_descrizione);
            ((XmlElement)xB).SetAttribute("angolare_prescrizioni", angolare_prescrizioni);
            ((XmlElement)xB).SetAttribute("angolare_L1", angolare_L1.ToString());
            ((XmlElement)xB).SetAttribute("angolare_L2", angolare_L2.ToString());
            ((XmlElement)xB).SetAttribute("angolare_b", angolare_b.ToString());
            ((XmlElement)xB).SetAttribute("angolare_s", angolare_s.ToString());
            ((XmlElement)xB).SetAttribute("ang_p_cxmin", angolare_piastra_cx_min.ToString());
            ((XmlElement)xB).SetAttribute("angolare_chiodatura_totale", angolare_chiodatura_totale.ToString());
            ((XmlElement)xB).SetAttribute("angolare_db_id", angolare_db_id.ToString());
            ((XmlElement)xB).SetAttribute("angolare_connettore", angolare_connettore.ToString());
            ((XmlElement)xB).SetAttribute("angolare_connettore_cemento", angolare_connettore_cemento);
            ((XmlElement)xB).SetAttribute("angolare_connettore_descr", angolare_connettore_descr);
            ((XmlElement)xB).SetAttribute("angolare_connettori_numero", clFunctionsGen.Array_to_string(angolare_connettori_numero, "int", "|", 1));
            ((XmlElement)xB).SetAttribute("angolare_connettori", clFunctionsGen.Array_to_string(angolare_connettori, "string", "|", 1));

            ((XmlElement)xB).SetAttribute("angolare_opt", angolare_opt.ToString());
            ((XmlElement)xB).SetAttribute("angolare_acciaio", angolare_acciaio);
            ((XmlElement)xB).SetAttribute("angolare_ancoraggi_numero", angolare_ancoraggi_numero.ToString());
            ((XmlElement)xB).SetAttribute("angolare_ancoraggi_d", angolare_ancoraggi_d.ToString());
            ((XmlElement)xB).SetAttribute("angolare_ancoraggio_ktpar", angolare_ancoraggio_ktpar.ToString());
            ((XmlElement)xB).SetAttribute("angolare_ancoraggi_d4", angolare_ancoraggi_d4.ToString());
            ((XmlElement)xB).SetAttribute("angolare_tipo", angolare_tipo.ToString());
            ((XmlElement)xB).SetAttribute("angolare_legno_cemento", angolare_legno_cemento.ToString());
            ((XmlElement)xB).SetAttribute("angolare_ancoraggi_tipo", angolare_ancoraggi_tipo.ToString());
            ((XmlElement)xB).SetAttribute("angolare_Rz", angolare_Rz.ToString());
            ((XmlElement)xB).SetAttribute("angolare_scheda_tecnica_allegata", angolare_scheda_tecnica_allegata.ToString());
            ((XmlElement)xB).SetAttribute("angolare_disposizione", angolare_disposizione.ToString());
            ((XmlElement)xB).SetAttribute("angolare_distanza", angolare_distanza.ToString());
            ((XmlElement)xB).SetAttribute("angolare_gap", angolare_gap.ToString());
            ((XmlElement)xB).SetAttribute("angolare_R1k_tot",
                                    clFunctionsGen.Array_to_string(angolare_R1k_tot, "db", "|", 1));
            ((XmlElement)xB).SetAttribute("angolare_R2k_tot",
                                    clFunctionsGen.Array_to_string(angolare_R2k_tot, "db", "|", 1));
            ((XmlElement)xB).SetAttribute("angolare_R4k_tot",
                                    clFunctionsGen.Array_to_string(angolare_R4k_tot, "db", "|", 1));
            ((XmlElement)xB).SetAttribute("angolare_Rk_acciaio",
                                    clFunctionsGen.Array_to_string(angolare_Rk_acciaio, "db", "|", 1));
            ((XmlElement)xB).SetAttribute("angolare_Rk_cls",
                                    clFunctionsGen.Array_to_string(angolare_Rk_cls, "string", "|", 1));
            ((XmlElement)xB).SetAttribute("angolare_R2k_cls",
                                                        angolare_R2k_cls.ToString());
            // The wood table is written only when present; xml_read leaves it null when the
            // attribute is missing.
            if (angolare_R1k_timber != null)
            {
                ((XmlElement)xB).SetAttribute("angolare_R1k_timber",
                                        clFunctionsGen.Array_to_string_2(angolare_R1k_timber,
                                                                        "db", "|", "-", 2, 4));
            }
            vD = clFunctionsGen.Array_to_string(angolare_ancoraggi_tipi, "string", "|", 1);
            ((XmlElement)xB).SetAttribute("angolare_ancoraggi_tipi", vD);
            ((XmlElement)xB).SetAttribute("angolare_ancoraggi_tipo", angolare_ancoraggi_tipo.ToString());
            ((XmlElement)xB).SetAttribute("angolare_ancoraggi_tipi_data",
                                    clFunctionsGen.Array_to_string(angolare_ancoraggi_tipi_data, "string", "|", 1));
            ((XmlElement)xB).SetAttribute("angolare_eta", angolare_eta);
            ((XmlElement)xB).SetAttribute("angolare_acciaio", angolare_acciaio);
            ((XmlElement)xB).SetAttribute("angolare_codice", angolare_codice);
            ((XmlElement)xB).SetAttribute("angolare_produttore", angolare_produttore);
            ((XmlElement)xB).SetAttribute("angolare_blk2D_lat", angolare_blk2D_lat);
            ((XmlElement)xB).SetAttribute("angolare_blk2D_front", angolare_blk2D_front);
            ((XmlElement)xB).SetAttribute("angolare_blk3D", angolare_blk3D);
            ((XmlElement)xB).SetAttribute("angolare_img_3D", angolare_img_3D);
            ((XmlElement)xB).SetAttribute("angolare_img_2D", angolare_img_2D);
            ((XmlElement)xB).SetAttribute("angolare_fori_dist_L1",
                                    clFunctionsGen.Array_to_string(angolare_fori_dist_L1, "db", "|", 1));
            ((XmlElement)xB).SetAttribute("angolare_fori_dist_L2",
                                    clFunctionsGen.Array_to_string(angolare_fori_dist_L2, "db", "|", 1));
            ((XmlElement)xB).SetAttribute("ang_p_ey",
                                    clFunctionsGen.Array_to_string(angolare_piastra_ey, "db", "|", 1));
            XmlNode xSaldatureList = xDoc.CreateElement("Saldature");
            xB.AppendChild(xSaldatureList);
            foreach (clSaldatura S in Saldature)
            {
            }
            //------------------ molto vecchio
            if (perno != null)
            {
                xB.AppendChild(perno.xml_write(ref xDoc));
            }
            //------------------vecchio
            if (StaffaAlu != null)
            {
                xB.AppendChild(StaffaAlu.xml_write(ref xDoc));
            }
            if (portapilastro != null)
            {
                xB.AppendChild(portapilastro.xml_write(ref xDoc));
            }
            // DATA is copied into a new node rather than appended, since xData can belong to the
            // scratch document of importa_da_archivio or to the document it was read from.
            if (xData != null)
            {
                XmlNode xA = xDoc.CreateElement("DATA");
                xB.AppendChild(xA);
                clFunctionsGen.xml_copia_dati_nodo(xA, xData, true, true, true);                
            }
            return xB;
        }
        /// <summary>
        /// Reads a BloccoPiastre element. Each attribute is optional and a missing one keeps the
        /// current value; parse failures show a message or are ignored, and reading goes on.
        /// Plates, welds and steel bars are rebuilt from their child nodes, parameters are merged
        /// by tag, and anchorage, plate steel and column base are read into their objects.
        /// Resistance arrays keep at least two entries and the hole distance arrays exactly four.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            // p1 is a scratch string reused below for tags and attribute texts.
            string p1 = "";
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco piastre.\n Errore in fase di lettura.\n\n"
                        + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("esiste") != null)
            {
                try
                {
                    this.esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco piastre.\n Errore in fase di lettura.\n\n"
                        + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tv") != null)
            {
                try
                {
                    this.tv = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tv").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco piastre.\n Errore in fase di lettura.\n\n"
                        + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("piastre_disegna_fori_3D") != null)
            {
                try
                {
                    this.piastre_disegna_fori_3D = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("piastre_disegna_fori_3D").Value);
                }
                catch (Exception) { }
            }
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco piastre.\n Errore in fase di lettura.\n\n"
                        + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tipo") != null)
            {
                try
                {
                    this.tipo = xN.Attributes.GetNamedItem("tipo").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco piastre.\n Errore in fase di lettura.\n\n"
                        + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("nome") != null)
            {
                try
                {
                    this.nome = xN.Attributes.GetNamedItem("nome").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco piastre.\n Errore in fase di lettura.\n\n"
                        + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("archivio_componenti_id") != null)
            {
                try
                {
                    archivio_componenti_id = xN.Attributes.GetNamedItem("archivio_componenti_id").Value;
                }
                catch (Exception) { }
            }
            if (xN.Attributes.GetNamedItem("archivio_componenti_tipo") != null)
            {
                try
                {
                    archivio_componenti_tipo = xN.Attributes.GetNamedItem("archivio_componenti_tipo").Value;
                }
                catch (Exception) { }
            }
            if (xN.Attributes.GetNamedItem("archivio_list_show") != null)
            {
                try
                {
                    archivio_list_show = xN.Attributes.GetNamedItem("archivio_list_show").Value;
                }
                catch (Exception) { }
            }
            if (xN.Attributes.GetNamedItem("produttore_index") != null)
            {
                try
                {
                    produttore_index = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("produttore_index").Value);
                }
                catch (Exception) { }
            }
            if (xN.Attributes.GetNamedItem("Simmetria") != null)
            {
                try
                {
                    this.Simmetria = xN.Attributes.GetNamedItem("Simmetria").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco piastre.\n Errore in fase di lettura.\n\n"
                        + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("simmetria_distanza") != null)
            {
                try
                {
                    this.simmetria_distanza = clFunctionsGen.func_converti_string_to_db(
                            xN.Attributes.GetNamedItem("simmetria_distanza").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("nome_m") != null)
            {
                try
                {
                    nome_m = xN.Attributes.GetNamedItem("nome_m").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco piastre.\n Errore in fase di lettura.\n\n"
                        + e.Message);
                }
            }
            clParametro pre = null;
            // A saved parameter updates the one with the same tag, or is appended as a new entry.
            foreach (XmlNode xP in xN.SelectNodes("Parametri/parametro"))
            {
                p1 = "";
                if (xP.Attributes.GetNamedItem("tag") != null)
                {
                    p1 = xP.Attributes.GetNamedItem("tag").Value;
                }                
                pre = Parametri.Find(delegate(clParametro p) { return p.tag == p1; });
                if (pre == null)
                {
                    pre = new clParametro();
                    Parametri.Add(pre);
                }
                pre.xml_read(xP);
            }
            if (xN.Attributes.GetNamedItem("DimensionaAutom") != null)
            {
                try
                {
                    this.DimensionaAutom = System.Boolean.Parse(xN.Attributes.GetNamedItem("DimensionaAutom").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco piastre.\n Errore in fase di lettura.\n\n"
                        + e.Message);
                }
            }            
            // The plate list is emptied unconditionally, so a missing piastre node leaves the
            // block with no plates after the warning.
            piastre.Clear();
            clPiastra P = null;
            XmlNode xPlist = xN.SelectSingleNode("piastre");
            if (xPlist == null)
            {
                MessageBox.Show("Impossibile leggere i dati delle piastre del blocco");
            }
            else
            {
                foreach (XmlNode xP in xPlist.SelectNodes("piastra"))
                {
                    P = new clPiastra();
                    piastre.Add(P);
                    P.xml_read(xP);
                }
            }
            Saldature.Clear();
            clSaldatura S = null;
            xPlist = xN.SelectSingleNode("Saldature");
            if (xPlist != null)
            {
                foreach (XmlNode xP in xPlist.SelectNodes("saldatura"))
                {
                    S = new clSaldatura();
                    Saldature.Add(S);
                }
            }
            AsteAcciaio.Clear();
            clAstaAcciaio AA = null;
            xPlist = xN.SelectSingleNode("AsteAcciaio");
            if (xPlist == null)
            {
                MessageBox.Show("Impossibile leggere i dati delle aste in acciaio del blocco piastre");
            }
            else
            {
                foreach (XmlNode xP in xPlist.SelectNodes("AstaAcciaio"))
                {
                    AA = new clAstaAcciaio();
                    AsteAcciaio.Add(AA);
                    AA.xml_read(xP);
                }
            }
            // The anchorage node is read into the existing Ancoraggio object, which keeps its
            // values when the node is absent.
            xPlist = xN.SelectSingleNode("BloccoAncoraggio");
            if (xPlist != null)
            {
                this.Ancoraggio.xml_read(xPlist);
            }
            if (xN.Attributes.GetNamedItem("acciaio_piastre_classe") != null)
            {
                try
                {
                    this.acciaio_piastre.classe = clFunctionsGen.func_converti_string_to_int(
                            xN.Attributes.GetNamedItem("acciaio_piastre_classe").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            // A stored class name that differs from the name of the loaded class index shows a
            // warning and changes nothing.
            if (xN.Attributes.GetNamedItem("acciaio_piastre_classe_str") != null)//ok comp
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("acciaio_piastre_classe_str").Value;
                    if (p1 != "" &&
                        p1 != acciaio_piastre.classi[acciaio_piastre.classe])
                    {
                        MessageBox.Show("Attenzione la classe acciaio" +
                            " della piastra non congruente.\n Verificare la correttezza dei dati");
                    }

                }
                catch (Exception e)
                {
                }
            }
            // An acciaio child node, when present, is read after the class attribute.
            if (xN.SelectSingleNode("acciaio") != null)
            {
                acciaio_piastre.xml_read(xN.SelectSingleNode("acciaio"));
            }
            if (xN.Attributes.GetNamedItem("angolare") != null)
            {
                try
                {
                    this.angolare = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("angolare").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_std") != null)
            {
                try
                {
                    this.angolare_std = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("angolare_std").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_descrizione") != null)
            {
                try
                {
                    this.angolare_descrizione = xN.Attributes.GetNamedItem("angolare_descrizione").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_prescrizioni") != null)
            {
                try
                {
                    this.angolare_prescrizioni = xN.Attributes.GetNamedItem("angolare_prescrizioni").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_tipo") != null)
            {
                try
                {
                    angolare_tipo = xN.Attributes.GetNamedItem("angolare_tipo").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_L1") != null)
            {
                try
                {
                    this.angolare_L1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolare_L1").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_L2") != null)
            {
                try
                {
                    this.angolare_L2 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolare_L2").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_b") != null)
            {
                try
                {
                    this.angolare_b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolare_b").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_s") != null)
            {
                try
                {
                    this.angolare_s = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolare_s").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("ang_p_cxmin") != null)
            {
                try
                {
                    this.angolare_piastra_cx_min = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ang_p_cxmin").Value);
                }
                catch (Exception e)
                {

                }
            }
            if (xN.Attributes.GetNamedItem("angolare_Rz") != null)
            {
                try
                {
                    this.angolare_Rz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolare_Rz").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_ancoraggi_d") != null)
            {
                try
                {
                    this.angolare_ancoraggi_d = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolare_ancoraggi_d").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_ancoraggio_ktpar") != null)
            {
                try
                {
                    angolare_ancoraggio_ktpar = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolare_ancoraggio_ktpar").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_ancoraggi_d4") != null)
            {
                try
                {
                    this.angolare_ancoraggi_d4 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolare_ancoraggi_d4").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_connettori_numero") != null)
            {
                try
                {
                    this.angolare_connettori_numero = clFunctionsGen.Array_int_from_str(
                                                                xN.Attributes.GetNamedItem("angolare_connettori_numero").Value,
                                                                new char[] { '|' },
                                                                false);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_connettori") != null)
            {
                try
                {
                    this.angolare_connettori = xN.Attributes.GetNamedItem("angolare_connettori").Value.Split('|');
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_ancoraggi_numero") != null)
            {
                try
                {
                    this.angolare_ancoraggi_numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("angolare_ancoraggi_numero").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati : numero ancoraggi angolare.\n Errore in fase di lettura.\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("angolare_chiodatura_totale") != null)
            {
                try
                {
                    this.angolare_chiodatura_totale = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("angolare_chiodatura_totale").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_db_id") != null)
            {
                try
                {
                    this.angolare_db_id = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("angolare_db_id").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_connettore") != null)
            {
                try
                {
                    this.angolare_connettore = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("angolare_connettore").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_legno_cemento") != null)
            {
                try
                {
                    this.angolare_legno_cemento = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("angolare_legno_cemento").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_opt") != null)
            {
                try
                {
                    this.angolare_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("angolare_opt").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_connettore_cemento") != null)
            {
                try
                {
                    this.angolare_connettore_cemento = xN.Attributes.GetNamedItem("angolare_connettore_cemento").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_connettore_descr") != null)
            {
                try
                {
                    this.angolare_connettore_descr = xN.Attributes.GetNamedItem("angolare_connettore_descr").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_disposizione") != null)
            {
                try
                {
                    this.angolare_disposizione = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("angolare_disposizione").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_scheda_tecnica_allegata") != null)
            {
                try
                {
                    this.angolare_scheda_tecnica_allegata = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("angolare_scheda_tecnica_allegata").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_distanza") != null)
            {
                try
                {
                    this.angolare_distanza = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolare_distanza").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            // The gap is reset before reading, so data without it loads 0 instead of the previous
            // value.
            angolare_gap = 0;
            if (xN.Attributes.GetNamedItem("angolare_gap") != null)
            {
                try
                {
                    this.angolare_gap = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolare_gap").Value);
                }
                catch (Exception e)
                {
                }
            }
            // A trailing '|' is ignored and at least two entries are kept: 3.5|4.2| gives {3.5,
            // 4.2}, and 5 alone gives {5, 0}.
            if (xN.Attributes.GetNamedItem("angolare_R1k_tot") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("angolare_R1k_tot").Value;
                    int numstepr1k = 0;
                    if (p1.EndsWith("|"))
                    {
                        numstepr1k = 1;
                    }
                    string[] R1 = p1.Split('|');
                    angolare_R1k_tot = new double[Math.Max(2, R1.Length - numstepr1k)];
                    if (angolare_R1k_tot.Length < 2)
                    {
                        angolare_R1k_tot = new double[2];
                    }
                    for (int i = 0; i < R1.Length - numstepr1k; i++)
                    {
                        angolare_R1k_tot[i] = clFunctionsGen.func_converti_string_to_db(R1[i]);
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            // Parsed as a 2D table with '|' and '-' separators; failures are ignored and keep the
            // previous table.
            if (xN.Attributes.GetNamedItem("angolare_R1k_timber") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("angolare_R1k_timber").Value;
                    angolare_R1k_timber = clFunctionsGen.Array_db_from_str_2(p1,
                                                new char[] { '|' },
                                                new char[] { '-' },
                                                true);
                }
                catch (Exception e)
                {

                }
            }
            // These arrays get at least two entries, with extra slots left at 0.
            if (xN.Attributes.GetNamedItem("angolare_R2k_tot") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("angolare_R2k_tot").Value;
                    string[] R2 = p1.Split('|');
                    angolare_R2k_tot = new double[Math.Max(2, R2.Length)];
                    for (int i = 0; i < R2.Length; i++)
                    {
                        angolare_R2k_tot[i] = clFunctionsGen.func_converti_string_to_db(R2[i]);
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_R4k_tot") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("angolare_R4k_tot").Value;
                    string[] R4 = p1.Split('|');
                    angolare_R4k_tot = new double[Math.Max(2, R4.Length)];
                    for (int i = 0; i < R4.Length; i++)
                    {
                        angolare_R4k_tot[i] = clFunctionsGen.func_converti_string_to_db(R4[i]);
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_R2k_cls") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("angolare_R2k_cls").Value;
                    this.angolare_R2k_cls = clFunctionsGen.func_converti_string_to_db(p1); 
                }
                catch (Exception e)
                {
                    
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_Rk_cls") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("angolare_Rk_cls").Value;
                    string[] clsi = p1.Split('|');
                    angolare_Rk_cls = new double[Math.Max(2, clsi.Length)];
                    for (int i = 0; i < clsi.Length; i++)
                    {
                        angolare_Rk_cls[i] = clFunctionsGen.func_converti_string_to_db(clsi[i]);
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_ancoraggi_tipi") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("angolare_ancoraggi_tipi").Value;
                    string[] anc = p1.Split('|');
                    angolare_ancoraggi_tipi = new string[anc.Length];
                    for (int i = 0; i < anc.Length; i++)
                    {
                        if (anc[i] == "")
                        {
                            anc[i] = "";
                        }
                        angolare_ancoraggi_tipi[i] = anc[i];
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            // Guarantees a non-null anchor type list even when the attribute is missing or
            // unreadable.
            if (angolare_ancoraggi_tipi == null)
            {
                angolare_ancoraggi_tipi = new string[] { };
            }
            if (xN.Attributes.GetNamedItem("angolare_ancoraggi_tipi_data") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("angolare_ancoraggi_tipi_data").Value;
                    string[] anc = p1.Split('|');
                    angolare_ancoraggi_tipi_data = new string[anc.Length];
                    for (int i = 0; i < anc.Length; i++)
                    {
                        angolare_ancoraggi_tipi_data[i] = anc[i];
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_ancoraggi_tipo") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("angolare_ancoraggi_tipo").Value;
                    angolare_ancoraggi_tipo = clFunctionsGen.func_converti_string_to_int(p1);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_Rk_acciaio") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("angolare_Rk_acciaio").Value;
                    string[] R1 = p1.Split('|');
                    angolare_Rk_acciaio = new double[Math.Max(2, R1.Length)];
                    for (int i = 0; i < R1.Length; i++)
                    {
                        angolare_Rk_acciaio[i] = clFunctionsGen.func_converti_string_to_db(R1[i]);
                    }
                }
                catch (Exception e)
                {

                }
            }
            if (xN.Attributes.GetNamedItem("angolare_eta") != null)
            {
                try
                {
                    angolare_eta = xN.Attributes.GetNamedItem("angolare_eta").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_acciaio") != null)
            {
                try
                {
                    angolare_acciaio = xN.Attributes.GetNamedItem("angolare_acciaio").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_produttore") != null)
            {
                try
                {
                    angolare_produttore = xN.Attributes.GetNamedItem("angolare_produttore").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_codice") != null)
            {
                try
                {
                    angolare_codice = xN.Attributes.GetNamedItem("angolare_codice").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_blk2D_lat") != null)
            {
                try
                {
                    angolare_blk2D_lat = xN.Attributes.GetNamedItem("angolare_blk2D_lat").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_blk2D_front") != null)
            {
                try
                {
                    angolare_blk2D_front = xN.Attributes.GetNamedItem("angolare_blk2D_front").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_blk3D") != null)
            {
                try
                {
                    angolare_blk3D = xN.Attributes.GetNamedItem("angolare_blk3D").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_img_3D") != null)
            {
                try
                {
                    angolare_img_3D = xN.Attributes.GetNamedItem("angolare_img_3D").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_img_2D") != null)
            {
                try
                {
                    angolare_img_2D = xN.Attributes.GetNamedItem("angolare_img_2D").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            // The edge distance arrays must have exactly four entries; any other stored length is
            // replaced by four zeros.
            if (xN.Attributes.GetNamedItem("angolare_fori_dist_L1") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("angolare_fori_dist_L1").Value;
                    this.angolare_fori_dist_L1 = clFunctionsGen.Array_db_from_str(p1,
                                                new char[] { '|' }, false);
                    if (angolare_fori_dist_L1 == null)
                    {
                        angolare_fori_dist_L1 = new double[4];
                    }
                    if (angolare_fori_dist_L1.Length != 4)
                    {
                        angolare_fori_dist_L1 = new double[4];
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("angolare_fori_dist_L2") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("angolare_fori_dist_L2").Value;
                    this.angolare_fori_dist_L2 = clFunctionsGen.Array_db_from_str(p1,
                                                new char[] { '|' }, false);
                    if (angolare_fori_dist_L2 == null)
                    {
                        angolare_fori_dist_L2 = new double[4];
                    }
                    if (angolare_fori_dist_L2.Length != 4)
                    {
                        angolare_fori_dist_L2 = new double[4];
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + e.Message);
                }
            }
            // The eccentricity array must have exactly two entries, otherwise it becomes two
            // zeros.
            if (xN.Attributes.GetNamedItem("ang_p_ey") != null)
            {
                try
                {
                    p1 = xN.Attributes.GetNamedItem("ang_p_ey").Value;
                    this.angolare_piastra_ey = clFunctionsGen.Array_db_from_str(p1,
                                                new char[] { '|' }, false);
                    if (angolare_piastra_ey == null)
                    {
                        angolare_piastra_ey = new double[2];
                    }
                    if (angolare_piastra_ey.Length != 2)
                    {
                        angolare_piastra_ey = new double[2];
                    }
                }
                catch (Exception e)
                {

                }
            }
            //------------obsolete
            if (xN.SelectSingleNode("perno") != null)
            {
                this.perno = new clPerno();
                this.perno.xml_read(xN.SelectSingleNode("perno"));
            }
            if (xN.SelectSingleNode("StaffaAlu") != null)
            {
                this.StaffaAlu = new clStaffaAlu();
                this.StaffaAlu.xml_read(xN.SelectSingleNode("StaffaAlu"));
            }
            //----------- fine vecchio cose
            if (xN.SelectSingleNode("portapilastro") != null)
            {
                this.portapilastro = new clPortaPilastro();
                this.portapilastro.xml_read(xN.SelectSingleNode("portapilastro"));
            }
            // xData keeps the node of the source document; if it holds three nested DATA levels
            // below it, its whole content is cleared.
            if (xN.SelectSingleNode("DATA") != null)
            {
                xData = xN.SelectSingleNode("DATA");
                if (xData.SelectSingleNode("DATA/DATA/DATA") != null)
                {
                    xData.RemoveAll();
                }
            }
            // TCN and TCF codes get their resistances recomputed through
            // angolare_TITAN_imposta_R23k after loading.
            if (angolare_codice.StartsWith("TCN") || angolare_codice.StartsWith("TCF"))
            {
                clFunctionsGen.angolare_TITAN_imposta_R23k(this);
            }
            // Angolare_data is rebuilt from the AD node, or left null when there is none.
            Angolare_data = null;
            xPlist = xN.SelectSingleNode("AD");
            if (xPlist != null)
            {
                Angolare_data = new clAngolare_data();
                if (xPlist.Attributes.GetNamedItem("ADtipo") != null)
                {
                    Angolare_data.tipo = clFunctionsGen.func_converti_string_to_int(xPlist.Attributes.GetNamedItem("ADtipo").Value);
                }
                if (xPlist.Attributes.GetNamedItem("ADrib") != null)
                {
                    Angolare_data.tipo = clFunctionsGen.func_converti_string_to_int(xPlist.Attributes.GetNamedItem("ADrib").Value);
                }
            }

        }
    }
}
