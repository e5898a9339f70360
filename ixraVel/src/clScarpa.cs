/*
 * Models one beam hanger (a scarpa) that joins a carried beam, the J or portata side, either to a
 * carrying beam (H, portante) or, through anchors, to a wall. Its geometry, connector choices and
 * characteristic resistances are kept in public fields. Catalog types (tipon above 0) load their
 * data from an archive XML node held in xData via read_from_xData. The user type (tipon 0) instead
 * derives hole layouts and lever arms from the plates that imposta_piastre builds, through
 * parametri_geometrici_custom and calcola_dati_custom. calcola_resistenza then fills Fzrk_down,
 * Fzrk_up and Flatrk, treating any negative entry as a value set by hand and putting it back
 * afterwards. xml_write and xml_read persist the whole object, and xml_read sets xData before
 * rereading the archive, so archive values overwrite the matching attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

using VDProLib5;
using AxVDProLib5;

namespace ixraVel
{
    /// <summary>
    /// Almost all state is public and is read or written directly by the methods below. The plates
    /// in bloccoP, the X1..X4 counts and the two-slot arrays indexed by nailing case are shared by
    /// the geometry, resistance and XML methods, so changing how one method uses them affects the
    /// others.
    /// </summary>
    public class clScarpa
    {
        /// <summary>
        /// Sequence number. It builds the default nome (numero 3 gives "scarpa-3") and all four
        /// block names, and it is written to and read from the XML attribute of the same name.
        /// </summary>
        public int numero;
        public string descrizione;
        public string codice;
        /// <summary>
        /// Row index into arrTipi and the main type switch. 0 selects the user-defined path, where
        /// geometry and resistances are computed here; any value above 0 selects a catalog type
        /// whose data come from xData. The constructor starts at 2.
        /// </summary>
        public int tipon;
        /// <summary>
        /// Each row pairs a short type name (column 0) with a description (column 1), and tipo(n)
        /// returns column n of row tipon. Several methods test the short name by substring:
        /// "schmal" skips the anchor holes, a leading "05" changes pitches and chamfer, and " i"
        /// after lower-casing puts the wings inside.
        /// </summary>
        public string[,] arrTipi = new string[,] { { "utente", "utente" }, 
                                                   { "top", "ondulata ali esterne" }, 
                                                   { "04 kombi", "liscia ali esterne (08-0264)" }, 
                                                   { "04 kombi I", "liscia ali interne (08-0264)" }, 
                                                   { "05 kombi", "liscia ali esterne grandi dim (08-0264)" }, 
                                                   { "05 kombi I", "liscia ali interne grandi dim (08-0264)" }, 
                                                   { "04 schmal", "liscia ali esterne (schmal)" }, 
                                                   { "BB08-08-0184", "liscia ali esterne (08-0184)" } };
        /// <summary>
        /// Backing field for nome; an empty value makes the nome getter fill in the default built
        /// from numero.
        /// </summary>
        public string _nome;
        public string materiale;
        public string produttore;
        public string produttore_codice;
        public string certificazioni;
        public string prescrizioni;
        public string ETA;
        public int scheda_tecnica_allegata;
        /// <summary>
        /// Steel for the plates. For the user type, imposta_piastre assigns this same object to the
        /// base, J and wing plates, and xml_read replaces it when an acciaio node is present.
        /// </summary>
        public clMaterialeAcciaio acciaio_piastre;

        public string tag;
        /// <summary>
        /// Norma and esposizione are passed unchanged to the J plate's calcola_distanza_min_fori
        /// whenever imposta_piastre rebuilds the hole pattern.
        /// </summary>
        public int Norma;
        public int esposizione;

     
        /// <summary>
        /// Anchor group. Its tirafondo supplies the wall-connection resistances, and its edge
        /// distances, pitch and counts place the anchor holes on the wings in imposta_piastre.
        /// </summary>
        public clBloccoAncoraggio ancoraggio;
        /// <summary>
        /// Connection kind, as the code's own comments use it: 0 beam to beam, 1 beam to wall. It
        /// decides which wing hole group survives for the user type and which resistance formulas
        /// run in calcola_resistenza.
        /// </summary>
        public int tipo_collegamento;

        public string colorstring;
        public bool colorbylayer;
        public double colorTransparency;
        public string layername;
        public int esiste;
        public int tv; // se 1 componente esposto a vista
        /// <summary>
        /// Plate thickness. It widens the base plate to B + 2s, gives the z offset of the wing that
        /// is turned, and is raised to 2 by parametri_geometrici_custom when smaller.
        /// </summary>
        public double s;
        /// <summary>
        /// Inside width between the side plates. parametri_geometrici_custom overwrites it with
        /// traveJ_b, and calcola_resistenza divides by it in the lateral formula; in beam-to-beam
        /// mode B = 0 ends with a lateral value of 0.
        /// </summary>
        public double B;
        /// <summary>
        /// Height of the hanger. Every hole row is measured downward from it (the first row sits at
        /// H minus the edge distance), and kH1_calcolata rejects holes above it.
        /// </summary>
        public double H;
        /// <summary>
        /// La is the base depth and the bottom edge length of the J plate outline. L1 and h1 set
        /// that outline's upper edge and the height of its step, and read_from_xData and
        /// write_xData both keep h1 = La - L1.
        /// </summary>
        public double La;
        public double L1;
        public double h1;
        public double hmin_N;
        /// <summary>
        /// Section sizes of the carried beam (traveJ) and the carrying beam (traveH).
        /// parametri_geometrici_custom rejects zero or negative values and any beam lower than H,
        /// and these sizes feed dist_a4, eH, eJ90, e2 and kH1_calcolata.
        /// </summary>
        public double traveJ_b;
        public double traveJ_h;
        public double traveH_b;
        public double traveH_h;

        public List<string[]> ListScarpeArchivio = new List<string[]>(); // db di tutte le scarpe contenute nell'archivio
        /// <summary>
        /// Code of the chosen archive row; check_cod_in_List compares it with column 0 of each
        /// ListScarpeArchivio row.
        /// </summary>
        public string archivio_cod;
        public int lato;
        /// <summary>
        /// 1 when the wings sit outside, 0 when inside. read_from_xData derives it from the type
        /// name, imposta_piastre uses it to choose which wing plate is turned half a turn about Y,
        /// and write_attributes_xData writes it as "esterne" or "interne".
        /// </summary>
        public int alette_lato;
        /// <summary>
        /// Wing width. It is the outer x of the wing outline and the limit that decides which wing
        /// holes count in parametri_geometrici_custom.
        /// </summary>
        public double alette_B;
        /// <summary>
        /// Wing chamfer angle in degrees. verifica_dati accepts 0 to 75, and the cut height is
        /// alette_B times the tangent of this angle.
        /// </summary>
        public double alette_smussatura;
        /// <summary>
        /// This flag is also the index, 0 or 1, into the two-slot arrays when
        /// write_attributes_xData picks the values to write.
        /// </summary>
        public int chiodatura_totale; // 1 - la connessione è realizzata con chiodatura totale, 0 - chiodatura parziale
        /// <summary>
        /// Index into connettore_diametri, read by the connettore_d getter; the default 1 selects
        /// 5.0.
        /// </summary>
        public int connettore_tipo = 1;
        /// <summary>
        /// These four arrays run in parallel, one slot per archive connector, and read_from_xData
        /// fills them from the first two connettore nodes.
        /// </summary>
        public string[] connettore_tipi = new string[] { "chiodo", "vite" };
        public string[] connettore_designazione = new string[] { "chiodo Anker", "vite" };
        public double[] connettore_diametri = new double[] { 4.0, 5.0 };
        public double[] connettore_L = new double[] { 50.0, 40.0 };
        /// <summary>
        /// Carrying-beam counts, following the messages in verifica_dati: [0] connectors with
        /// partial nailing, [1] connectors with total nailing, [2] and [3] anchors for partial and
        /// total nailing.
        /// </summary>
        public int[] connettore_n_princ = new int[4];
        /// <summary>
        /// Carried-beam connector counts: [0] for partial nailing, [1] for total nailing.
        /// </summary>
        public int[] connettore_n_sec = new int[2];


        /// <summary>
        /// Connector on the carried beam (J side); connettore_portante is the one on the carrying
        /// beam (H side). verifica_connettori normalizes both, and their FvRk and FaxkRk feed
        /// calcola_resistenza.
        /// </summary>
        public clConnettore connettore_portata = new clConnettore();
        public clConnettore connettore_portante = new clConnettore();
        /// <summary>
        /// Backing value for connettore_d; the getter overwrites it from connettore_diametri on
        /// every read.
        /// </summary>
        public double _connettore_d;
        /// <summary>
        /// For the user type, the height of the lowest J-plate hole as found by
        /// parametri_geometrici_custom.
        /// </summary>
        public double chiodo_Hin;
        /// <summary>
        /// [0] = H + 20 and [1] = 1.5 H, recomputed by read_from_xData and write_xData; H 140 gives
        /// 160 and 210.
        /// </summary>
        public double[] trave_secondaria_H_min_max = new double[2];
        /// <summary>
        /// Minimum carrying-beam widths: [0] for one hanger, [1] for hangers on both sides. They
        /// are read from geometria_travi in the archive.
        /// </summary>
        public double[] trave_principale_Bmin_lati = new double[2];
        public double[] Fzrk_up = new double[4]; // 0 = ll -  parziale    - 1 = ll - totale     - 2 = lca - parziale    - 3 = lca-totale
        public double[] Fzrk_down = new double[4]; // 0 = ll -  parziale    - 1 = ll - totale     - 2 = lca - parziale    - 3 = lca-totale
        public double[] Flatrk = new double[4]; // 0 = ll -  parziale    - 1 = ll - totale     - 2 = lca - parziale    - 3 = lca-totale  (resistenza a taglio delle piastre)
        public double[] Ftrazk = new double[6]; // resistenza a trazione:
                                                // [0] = valore caratteristico f1,k -   chiodi
                                                // [1] = valore caratteristico f2,k -   bloccaggio piastrina
                                                // [2] = valore caratteristico f3,k -   perforazione piastrina
                                                // [3] = valore caratteristico f4,k -   flessione piastrina

        public double Fzrd_dwn_anc = 0.0;
        /// <summary>
        /// Design values for the anchors in a wall connection, set by calcola_resistenza. The down
        /// and up values hold the combined tension and shear value, and the lateral value holds the
        /// anchor count times the anchor shear.
        /// </summary>
        public double Fzrd_up_anc = 0.0;
        public double Flatrd_anc = 0.0;



        /// <summary>
        /// File names read from XML attributes by xml_read.
        /// </summary>
        public string fileBlk2D = "";
        public string fileBlk3D = "";
        public string fileImg = "";

        public vdmatrix MatrX = null;
        public vdmatrix MatrXSimm = null;
        public double[] P0 = new double[3];
        public double[] Pins = new double[3];
        public double[] Pins2D = new double[3];
        /// <summary>
        /// kH1 and kH2 hold one value per nailing case, [0] partial and [1] total, matching the
        /// n_princ index they are paired with in calcola_resistenza. read_from_xData takes [1] from
        /// the first archive node and [0] from the second.
        /// </summary>
        public double[] kH1 = new double[2];
        public double[] kH2 = new double[2];
        /// <summary>
        /// eJ0, eJ90, eH, e1 and e2 follow the same [partial, total] layout. read_from_xData and
        /// parametri_geometrici_custom reallocate them with two slots, replacing the initial
        /// four-slot arrays.
        /// </summary>
        public double[] eJ0 = new double[2];

        public double[] eJ90 = new double[4];
        public double[] eH = new double[4];
        public double[] e1 = new double[2];
        public double[] e2 = new double[2];

        /// <summary>
        /// Hole counts per row or column. read_from_xData loads X1..X3 from the archive, and
        /// parametri_geometrici_custom uses X1..X3 as holes per column of the J plate.
        /// imposta_piastre overwrites them from its own split when nailing is total or the type is
        /// user.
        /// </summary>
        public int X1 = 0;
        public int X2 = 0;
        public int X3 = 0;
        public int X4 = 0;

        public double n1 = 0.0;
        public double n2 = 0.0;
        public double n3 = 0.0;
        public double n4 = 0.0;


        /// <summary>
        /// Set by parametri_geometrici_custom from the wing holes. YgH is their mean height, and
        /// IpH is twice the sum of squared horizontal offsets from the centre line plus twice the
        /// sum of squared vertical offsets from YgH.
        /// </summary>
        public double IpH = 0.0;
        public double YgH = 0.0;

        /// <summary>
        /// Mean x and y of the J-plate holes that lie within the plate height, set by
        /// parametri_geometrici_custom.
        /// </summary>
        public double[] PgJ = new double[2];



        /// <summary>
        /// Plate set rebuilt by imposta_piastre. The other methods find the wing and J plates in it
        /// by tag through func_find_piastra, so they rely on the layout imposta_piastre produced.
        /// </summary>
        public clBloccoPiastre bloccoP = new clBloccoPiastre();

        /// <summary>
        /// Tagged parameters. xml_read updates a parameter with a matching tag or adds a new one.
        /// </summary>
        public List<clParametro> Parametri = new List<clParametro>();

        // generici
        public XmlNode xData = null; // nodo in cui sono scritti i dati delle scarpe generate

      

        /// <summary>
        /// Sets defaults for a catalog type (tipon 2) and ends with verifica_connettori. A new
        /// object's connectors therefore already carry the type, length and diameter the catalog
        /// path forces.
        /// </summary>
        public clScarpa()
        {
            numero = 1;

            descrizione = "";
            codice = "";
         
            tipon = 2;
            _nome = "";
            
            materiale = "S250GD + Z275";
            produttore = "";
            produttore_codice = "";
            certificazioni = "";
            prescrizioni = "";
            ETA = "ETA-08/0264";
           
          

            acciaio_piastre = new clMaterialeAcciaio();

            tag = "";
            
            Norma = 1;

            ancoraggio = new clBloccoAncoraggio();
            
            colorstring = "(69,117,122)";
            colorbylayer = true;
            colorTransparency = 1.0;
            layername = "kip_piastra";
            esiste = 1;
            tv = 1;

            archivio_cod = "";

            lato = 1;
            alette_lato = 1;
           
            alette_smussatura = 45.0;
            chiodatura_totale = 1;

            // Default anchor length and steel class; verifica_connettori also restores the 125
            // length whenever it finds 0.
            ancoraggio.tirafondo.L = 125;
            ancoraggio.tirafondo.acciaio_classe = 5;

            verifica_connettori();
        }

        /// <summary>
        /// Returns column n of row tipon, or "" when tipon is past the last row or n is 2 or more.
        /// tipo(0) is the short name that the type-specific branches test.
        /// </summary>
        public string tipo(int n)
        {
            string res = "";
            if (tipon < arrTipi.GetLength(0) && n < 2) res = arrTipi[tipon, n];

            return res;
        }

        /// <summary>
        /// Brings both connectors into the range the hanger type allows. Excluded types are held as
        /// a string of digits, and a connector whose type digit appears there becomes type 2. For
        /// catalog types, any connector that is neither type 2 nor 6 is reset to type 6, length 50,
        /// diameter 4.0, class 3; lengths are then clamped and diameters fixed per type. For the
        /// user type it also checks J-side hole spacing and sets dist_status to 0 when the holes do
        /// not fit.
        /// </summary>
        public void verifica_connettori()
        {
           
            
            connettore_portante.chiodo_anker_show = 1;
            connettore_portata.chiodo_anker_show = 1;

            // indichiamo al connettore se si trova sulla scarpa (e quindi, se si tratta di un connettore lato trave portata (J))
            connettore_portante.descrizione = "connettore trave portante";
            connettore_portata.descrizione = "connettore trave portata";
            // The user type excludes fewer types (string "135") than catalog types ("01345"), so
            // more connector kinds stay available to it.
            if (tipon == 0)
            {
                connettore_portata.tipi_esclusi = "135";
                connettore_portante.tipi_esclusi = "135";
            }
            else
            {
                connettore_portata.tipi_esclusi = "01345";
                connettore_portante.tipi_esclusi = "01345";
            }

                        


            // The test is a substring search for the type's decimal text: tipo 3 is found in
            // "01345" and becomes 2.
            if (connettore_portata.tipi_esclusi.Contains(connettore_portata.tipo.ToString()) ) connettore_portata.tipo = 2; //chiodo
            if (connettore_portante.tipi_esclusi.Contains(connettore_portante.tipo.ToString()) ) connettore_portante.tipo = 2; //chiodo


            // Type-6 connectors have their preset data reapplied before the catalog checks below.
            if (connettore_portante.tipo == 6 ) connettore_portante.chiodo_Anker_imposta();
            if (connettore_portata.tipo == 6 ) connettore_portata.chiodo_Anker_imposta();
         
            // chiodi Anker griffati: sono A089 per TOP   e HAS per le altre scarpe
            if (tipon != 0)
            {
                       
                // After the assignment above the exclusion string equals "01345" here, so the
                // reset depends on the type alone. A type 7 connector, for example, passes the
                // digit check and is then replaced by the type-6 preset.
                if (connettore_portata.tipi_esclusi != "01345" || (connettore_portata.tipo != 6 && connettore_portata.tipo != 2))
                {
                    connettore_portata.tipi_esclusi = "01345";
                    connettore_portata.L = 50.0;
                    connettore_portata.tipo = 6;
                    connettore_portata.d = 4.0;
                    connettore_portata.chiodo_anker_show = 1;
                    connettore_portata.classe = 3;
                    connettore_portata.chiodo_Anker_imposta();
                }

            }
            // Type-6 lengths are kept between 40 and 100, the upper limit applying only to catalog
            // types, and catalog types get d = 4.0. L 120 becomes 100 on a catalog hanger but
            // stays 120 on the user type.
            if (connettore_portata.tipo == 6)
            {
                if (connettore_portata.L < 40.0) connettore_portata.L = 40.0;
                if (connettore_portata.L > 100.0 && tipon > 0) connettore_portata.L = 100.0;
                if (tipon > 0)
                {
                    connettore_portata.d = 4.0;
                }
            }
            // Type-2 lengths are kept between 25 and 70, with the same catalog-only upper limit,
            // and catalog types get d = 5.0.
            if (connettore_portata.tipo == 2)
            {
                if (connettore_portata.L < 25.0) connettore_portata.L = 25.0;
                if (connettore_portata.L > 70.0 && tipon > 0) connettore_portata.L = 70.0;
                if (tipon > 0)
                {
                    connettore_portata.d = 5.0;
                }
            }
            // The same preset reset as for the carried-beam connector, applied to the
            // carrying-beam connector.
            if (tipon != 0)
            {
                if (connettore_portante.tipi_esclusi != "01345" || (connettore_portante.tipo != 6 && connettore_portante.tipo != 2))
                {
                    connettore_portante.tipi_esclusi = "01345";
                    connettore_portante.L = 50.0;
                    connettore_portante.tipo = 6;
                    connettore_portante.d = 4.0;
                    connettore_portante.chiodo_anker_show = 1;
                    connettore_portante.classe = 3;
                    connettore_portante.chiodo_Anker_imposta();

                    if (connettore_portante.L < 40.0) connettore_portante.L = 40.0;
                    if (connettore_portante.L > 100.0 && tipon > 0) connettore_portante.L = 100.0;
                    
                }

            }

            // The same length and diameter rules as for the carried-beam connector.
            if (connettore_portante.tipo == 6)
            {
                if (connettore_portante.L < 40.0) connettore_portante.L = 40.0;
                if (connettore_portante.L > 100.0 && tipon > 0) connettore_portante.L = 100.0;
                if (tipon > 0)
                {
                    connettore_portante.d = 4.0;
                }
            }
            if (connettore_portante.tipo == 2)
            {
                if (connettore_portante.L < 25.0) connettore_portante.L = 25.0;
                if (connettore_portante.L > 70.0 && tipon > 0) connettore_portante.L = 70.0;
                if (tipon > 0)
                {
                    connettore_portante.d = 5.0;
                }
            }

            // A zero anchor length falls back to 125, the constructor's default.
            if (this.ancoraggio.tirafondo.L == 0)
                this.ancoraggio.tirafondo.L = 125;

            // -1 means not checked; the user-type block below sets 0 when a hole row does not fit.
            connettore_portata.dist_status = -1;
            // The spacing check runs only for the user type.
            if (tipon == 0)
            {
                
                int numero_col = connettore_portata.foratura.numero_file_long;
                double dist_col = connettore_portata.dist_a1;

                connettore_portata.foratura.numero_file_trasv = 1;

                // Holes per column are the total holes divided by the longitudinal rows, by
                // integer division, so 7 holes in 2 rows give 3. The step is skipped when there
                // are no holes.
                if(connettore_portata.foratura.numero_fori > 0) X1 = connettore_portata.foratura.numero_fori/connettore_portata.foratura.numero_file_long;

                // Fills the connector's minimum distances using the arguments shown; dist_min_a4c,
                // dist_min_a4t and dist_min_a4_opt are read from it next.
                connettore_portata.calcola_dist_min(Math.PI , 350.0,1);

                // Required edge distance: dist_min_a4c, or the larger of it and dist_min_a4t when
                // dist_min_a4_opt is 0, rounded to 0.1.
                double minima = connettore_portata.dist_min_a4c;
                if (connettore_portata.dist_min_a4_opt == 0)
                {
                    minima = Math.Max(minima, connettore_portata.dist_min_a4t);
                }
                minima = Math.Round(minima, 1);

                // The span of the rows plus the edge distance must not exceed L1 less 1.2 d. For
                // example, 2 rows at a2 20 with edge 10 give 30, below 40 - 1.2*4 = 35.2.
                double lbulloni = (connettore_portata.foratura.numero_file_long - 1) * connettore_portata.dist_a2 + connettore_portata.foratura.dist_lato_long;
                if (lbulloni > this.L1 - 1.2 * connettore_portata.d)
                {
                    connettore_portata.dist_status = 0;
                }


                // The same test runs down the height: (X1 - 1) times dist_a1 plus the edge
                // distance is compared with H - 1.2 d. lbulloni keeps this value for the next
                // check.
                lbulloni = (this.X1 - 1) * connettore_portata.dist_a1 + connettore_portata.foratura.dist_lato_trasv;
                if (lbulloni > this.H - 1.2 * connettore_portata.d)
                {
                    connettore_portata.dist_status = 0;
                }

                // When the carried-beam height is known, dist_a4 becomes the smaller of that span
                // and (traveJ_h - H + edge distance). It must reach minima, or dist_status drops
                // to 0.
                if (traveJ_h > 0.0)
                {
                    connettore_portata.dist_a4 = Math.Min(lbulloni, traveJ_h - H + connettore_portata.foratura.dist_lato_trasv);
                    if (connettore_portata.dist_a4 < minima)
                    {
                        connettore_portata.dist_status = 0;
                    }
                }
            }


        }
        /// <summary>
        /// Returns 0 for the user type. Otherwise it returns the carried-side connector's
        /// ductility, lowered to the carrying-side one for beam-to-beam connections; the int result
        /// is widened to double.
        /// </summary>
        public double duttilita()
        {
            // duttilita' scarpe 
            // scarpe in legno:                    1
            // scarpe in legno + chiod. perm.      2
            // scarpe in acciaio + chiod. perm.    5

            if (tipon == 0) return 0.0;

            int dut = connettore_portata.duttilita;
            if (tipo_collegamento == 0) dut = Math.Min(dut, connettore_portante.duttilita);

          
            return dut;
        }
        /// <summary>
        /// The getter stores the default in _nome the first time it is empty, so a later change of
        /// numero does not rename a hanger whose nome has already been read.
        /// </summary>
        public string nome
        {
            get
            {

                if (this._nome == "") _nome = ("scarpa-" + this.numero.ToString());
                return this._nome;
            }
            set
            {

                this._nome = value;
            }
        }
        /// <summary>
        /// Block names are derived from numero on every read, and the empty setters discard any
        /// assigned value.
        /// </summary>
        public string blkname3D
        {
            get { return "blkscarpa-" + this.numero.ToString() + "_3D"; }
            set { }
        }
        public string blkname_2D_front
        {
            get { return "blkscarpa-" + this.numero.ToString() + "_2Dfront"; }
            set { }
        }
        public string blkname_2D_lat
        {
            get { return "blkscarpa-" + this.numero.ToString() + "_2Dlat"; }
            set { }
        }
        public string blkname_2D_quotata
        {
            get { return "blkscarpa-" + this.numero.ToString() + "_2D_dim"; }
            set { }
        }

        /// <summary>
        /// The getter reloads _connettore_d from connettore_diametri at index connettore_tipo, so a
        /// value given to the setter only lasts until the next read.
        /// </summary>
        public double connettore_d
        {
            get
            {
                this._connettore_d = this.connettore_diametri[this.connettore_tipo];
                return this._connettore_d;
            }
            set
            {
                this._connettore_d = value;
            }
        }
        /// <summary>
        /// Design axial resistance. It returns 0 for a factor of 0 or above 10; otherwise it
        /// returns the smaller of Ftrazk[0] times the factor and Ftrazk[1], where only the first
        /// term is scaled. With Ftrazk[0] 2000, Ftrazk[1] 1500 and factor 0.6 the result is 1200.
        /// </summary>
        public double Ftrazd_min(double kmod_gm)
        {
            if (kmod_gm == 0.0) return 0.0;
            if (kmod_gm > 10.0) return 0.0;

            // ritorna la minima resistenza assiale di progetto

            double fd = Ftrazk[0] * kmod_gm;
            fd = Math.Min(fd, Ftrazk[1]);

            return fd;
        }
        /// <summary>
        /// Checks archivio_cod against column 0 of ListScarpeArchivio. It returns 0 when the list
        /// is null or empty (the code is cleared), when the code is found, or when breset clears
        /// both list and code. It returns 1 when bassign_first loads the first row's code, and also
        /// when the code is empty or missing and neither flag acts.
        /// </summary>
        public int check_cod_in_List(bool breset, bool bassign_first)
        {
            int assegnato = 0;
            if (ListScarpeArchivio == null)
            {
                archivio_cod = "";
                return 0;
            }
            if (ListScarpeArchivio.Count == 0)
            {
                archivio_cod = "";
                return 0;
            }
            // An empty code with bassign_first takes the first row at once, before any search.
            if (bassign_first && this.archivio_cod == "")
            {
                this.archivio_cod = this.ListScarpeArchivio[0][0];
                return 1;
            }

            if(archivio_cod != "")
            {
                foreach(string[] rigaLista in this.ListScarpeArchivio)
                {
                    if (rigaLista[0] == archivio_cod)
                    {
                        assegnato = 1;
                        break;
                    }
                }
                if (assegnato == 1) return 0;
            }

            // When the code is not found, breset takes precedence over bassign_first.
            if (assegnato == 0 && breset)
            {
                this.ListScarpeArchivio.Clear();
                this.archivio_cod = "";
                return 0;
            }
            if (assegnato == 0 && bassign_first)
            {
                if (this.ListScarpeArchivio.Count > 0)
                {
                    this.archivio_cod = this.ListScarpeArchivio[0][0];
                    return 1;
                }
            }


            return 1;
        }
        /// <summary>
        /// Rebuilds bloccoP with four plates: base (1), J side plate (2) and two wings (3, 4), each
        /// with a placement matrix created through VD. J-plate holes come from connettore_n_sec[1]
        /// and the J connector's foratura, wing holes from connettore_n_princ[1] and the H
        /// connector, and anchor holes from ancoraggio. It also rewrites X1..X4, the connectors'
        /// hole counts and the H connector's spacings. calcola_resistenza and
        /// parametri_geometrici_custom then work on this layout.
        /// </summary>
        public void imposta_piastre(ref AxVDPro VD)
        {
            // A new block is created on each call, so plates from an earlier call are not reused.
            this.bloccoP = new clBloccoPiastre();
            vdmatrix MatrX = (vdmatrix)VD.CreateInstance((VdConstObjectType)25);
            MatrX.Init();
            int j;
            int ix;
            double[] PinF;
            double h2;
            string tipo = this.tipo(0);
            // If the lookup returns no plate, a new one is added with tag "piastra-1"; the same
            // pattern repeats for each plate below.
            clPiastra pa = clFunctionsGen.func_find_piastra("tag-piastra-1", 0, ref this.bloccoP.piastre);
            if (pa == null)
            {
                pa = new clPiastra();
                bloccoP.piastre.Add(pa);
                pa.tag = "piastra-1";
            }
            pa.numero = 1;
            // For the user type, the base plate takes the shared steel object after its fu and fy
            // are computed.
            if (this.tipon == 0)
            {
                this.acciaio_piastre.calcola_fu_fy();
                pa.acciaio = this.acciaio_piastre;
            }
            // Base plate: width B + 2s spans both side plates and depth is La. It is turned a
            // quarter turn about X and moved so it is centred on x = 0.
            pa.b = this.B + 2.0 * this.s;
            pa.h = this.La;
            pa.s = this.s;
            pa.MatrX = (vdmatrix)VD.CreateInstance((VdConstObjectType)25);
            pa.MatrX.Init();
              pa.Pins = new double[] {-pa.b / 2.0, 0.0 * pa.h - 0.0 * pa.s / 2.0 , 0.0 };
            pa.MatrX.RotateX(Math.PI / 2.0);
            pa.MatrX.Translate(pa.Pins[0], pa.Pins[1], pa.Pins[2]);

           
            pa.acciaio.calcola_fu_fy();
            
            // J side plate outline in its own coordinates: (0,0), (0,H), (L1,H), (L1,h1), (La,0)
            // and back to the start. With La 80, L1 50 and h1 30 this gives a top edge 50 long and
            // a slanted edge from (50,30) to (80,0).
            clPiastra pb = clFunctionsGen.func_find_piastra("tag-piastraJ", 0, ref this.bloccoP.piastre);
            if (pb == null)
            {
                pb = new clPiastra();
                bloccoP.piastre.Add(pb);
                pb.tag = "piastraJ";
            }
            pb.numero = 2;
            pb.s = this.s;
            pb.disegna_da_vertici = 1;
            pb.VertexList = new double[6, 2];
            pb.VertexList[0, 0] = 0.0;
            pb.VertexList[0, 1] = 0.0;
            pb.VertexList[1, 0] = 0.0;
            pb.VertexList[1, 1] = this.H;
            pb.VertexList[2, 0] = this.L1;
            pb.VertexList[2, 1] = this.H;
            pb.VertexList[3, 0] = this.L1;
            pb.VertexList[3, 1] = this.h1;
            pb.VertexList[4, 0] = this.La;
            pb.VertexList[4, 1] = 0.0;
            pb.VertexList[5, 0] = 0.0;
            pb.VertexList[5, 1] = 0.0;
            pb.b = this.L1;
            pb.h = this.H;
            pb.MatrX = (vdmatrix)VD.CreateInstance((VdConstObjectType)25);
            pb.MatrX.Init();
            // The plate is turned a quarter turn about Y and placed at x = -B/2; simmetria stores
            // B + s in its fourth slot.
            pb.MatrX.RotateY(-Math.PI / 2.0);
            pb.Pins = new double[] { -this.B / 2.0 , 0.0, 0.0 };
            pb.MatrX.Translate(pb.Pins[0], pb.Pins[1], 0.0);
            pb.simmetria = new double[]{1.0, 0.0, 0.0, this.B + pb.s , 0.0, 0.0 };
          

            
            // imposta le forature 
            // con 2 file di chiodi (laterali) la distribuzione è la seguente:
            // 1 2
            // 3 4
            // con 3 file di chiodi:
            // 1 2 3
            // 3 4 5
            // con 4 file di chiodi:
            // 1 2 3 4
            // 3 4 5 6
            // questi sono anche i nomi delle variabili:
            // X1  X2 X3 X4


            int tcor;
            int r, tot;
            double pp;

            // chiodi lato trave portata (J)
            int nTot = this.connettore_n_sec[1] / (1 + connettore_portata.is_tipo_vite());
            int n2 = nTot; int n1 = 0;
            int[] lunghezze = new int[connettore_portata.foratura.numero_file_long];
            // With two rows the count is split with the extra hole on the first row: 7 gives n2 =
            // 4 and n1 = 3, and 8 gives 4 and 4.
            if (connettore_portata.foratura.numero_file_long > 1)
            {
                if (clFunctionsGen.func_is_dispari(nTot) == 1)
                {
                    n2 = (nTot + 1) / 2;
                    n1 = nTot - n2;
                }
                else
                {
                    n2 = nTot / 2;
                    n1 = n2;
                }

                // terza fila
                if (connettore_portata.foratura.numero_file_long > 2)
                {
                    // For three or more rows pp is the integer quotient, taken before the cast, so
                    // Ceiling does not raise it. 8 holes in 3 rows give 2, and lunghezze becomes
                    // 2, 2 and 2.
                    pp = (double)(nTot / connettore_portata.foratura.numero_file_long);

                    n2 = (int)Math.Ceiling(pp);

                    lunghezze = new int[connettore_portata.foratura.numero_file_long];
                    n1 = Math.Min(nTot - n2, n2);
                    lunghezze[0] = n2;
                    lunghezze[1] = n1;
                    tot = n2 + n1;
                    for (r = 2; r < connettore_portata.foratura.numero_file_long; r++)
                    {
                        tcor = Math.Min(n2, nTot - tot);
                        if (tcor <= 0) break;
                        lunghezze[r] = tcor;
                    }
                }

                // riassegnazione 

                if (X1 + X2 == nTot)
                {
                    // Archive counts X1 and X2 replace the split when they add up to the same
                    // total.
                    n2 = X1;
                    n1 = X2;
                }
            }

            // With total nailing, or for the user type, the split is written back as X3 and X4.
            if (chiodatura_totale == 1 || tipon == 0)
            {
                X3 = n2;
                X4 = n1;
            }

            // The first hole sits dist_lato_long from the edge, at height H - dist_lato_trasv.
            double disteJ_trasv = this.connettore_portata.foratura.dist_lato_trasv;
            double lung = this.connettore_portata.foratura.dist_lato_long;
            double larg = this.H - this.connettore_portata.foratura.dist_lato_trasv;
            double[] Farr1 = new double[] { lung, larg, 0.0  };
            double diam = this.connettore_portata.foratura.d;
            clForatura forType = new clForatura(); // new forature
            forType.numero = 1; 
            pb.Forature.Clear();
            pb.Forature.Add(forType);
            forType.d = diam;

            // From here on, disteJ_trasv holds the vertical pitch passo_long, not the edge
            // distance read above.
            disteJ_trasv = this.connettore_portata.foratura.passo_long;
            forType.passo_trasv = this.connettore_portata.foratura.passo_trasv;
            forType.passo_long = this.connettore_portata.foratura.passo_long;
            forType.numero_file_long = this.connettore_portata.foratura.numero_file_long;
            // The J connector's transverse row count is overwritten with the first row's hole
            // count.
            this.connettore_portata.foratura.numero_file_trasv = n2;
            forType.numero_file_trasv = this.connettore_portata.foratura.numero_file_trasv;
            forType.dist_lato_long = this.connettore_portata.foratura.dist_lato_long;
            forType.dist_lato_trasv = this.connettore_portata.foratura.dist_lato_trasv;
            forType.piastra_e1 = this.connettore_portata.foratura.dist_lato_trasv;
            forType.piastra_e2 = this.connettore_portata.foratura.dist_lato_long;

            // The first row runs straight down from the start point, one pitch per hole;
            // sfalsamento_file 2 lowers the whole row by half a pitch.
            for (j = 0; j < n2; j++)
            {
                PinF = new double[] { Farr1[0], Farr1[1] - j * disteJ_trasv };
                if (connettore_portata.foratura.sfalsamento_file == 2)
                    PinF[1] = PinF[1] - disteJ_trasv / 2.0;
                clForo forata = new clForo();
                forata.d = diam;
                forata.Pin = new double[] { PinF[0], PinF[1] }; // primo foro
                forata.numero = forType.Fori.Count + 1;
                forType.Fori.Add(forata);
                
            }
            // The second row sits passo_trasv to the right. sfalsamento_file 1 lowers it by half a
            // pitch, and with 2 it is raised by half a pitch. Example: start 90, pitch 20, value 1
            // gives a first row at 90 and 70 and a second row at 80 and 60.
            if (n1 > 0)
            {
                lung = this.connettore_portata.foratura.passo_trasv;
                double[] Farr1b = new double[] { Farr1[0], Farr1[1] };
                if (connettore_portata.foratura.sfalsamento_file == 1) Farr1b[1] = Farr1b[1] - disteJ_trasv / 2.0;
                for (j = 0; j < n1; j++)
                {
                    PinF = new double[] { Farr1b[0] + lung, Farr1b[1] - j * disteJ_trasv / 1.0 };
                    if (connettore_portata.foratura.sfalsamento_file == 2) PinF[1] = PinF[1] + disteJ_trasv / 2.0;
                    clForo forata = new clForo();
                    forata.d = diam;
                    forata.Pin = new double[] { PinF[0], PinF[1] }; // primo foro
                    forata.numero = forType.Fori.Count + 1;
                    forType.Fori.Add(forata);
                    
                }
            }
            // The connector's hole count is the sum of the two rows, replaced by the requested
            // total when there are more than two rows.
            connettore_portata.foratura.numero_fori = n2 + n1;
            if (connettore_portata.foratura.numero_file_long > 2)
            {
                connettore_portata.foratura.numero_fori = nTot;
                // Extra rows sit ix pitches to the right. The half-pitch drop goes to
                // even-numbered rows with sfalsamento_file 2 and to odd-numbered rows with 1.
                for (ix = 2; ix < connettore_portata.foratura.numero_file_long; ix++)
                {
                    double[] Farr = new double[] { Farr1[0], Farr1[1] };
                    lung = ix * this.connettore_portata.foratura.passo_trasv;
                    if (this.connettore_portata.foratura.sfalsamento_file == 2 && clFunctionsGen.func_is_dispari(ix) == 0)
                        Farr[1] = Farr[1] - disteJ_trasv / 2.0;

                    if (this.connettore_portata.foratura.sfalsamento_file == 1 && clFunctionsGen.func_is_dispari(ix) == 1)
                        Farr[1] = Farr[1] - disteJ_trasv / 2.0;

                    for (j = 0; j < lunghezze[ix]; j++)
                    {
                        PinF = new double[] { Farr[0] + lung, Farr[1] - j * disteJ_trasv };
                        clForo forata = new clForo();
                        forata.d = diam;
                        forata.Pin = new double[] { PinF[0], PinF[1] }; // primo foro
                        forata.numero = forType.Fori.Count + 1;
                        forType.Fori.Add(forata);
                       
                    }
                }
            }
            // The group copies the connector's hole count, then the J plate's minimum hole
            // distances are checked against Norma and esposizione once all its holes exist.
            forType.numero_fori = connettore_portata.foratura.numero_fori;

            //verifica distanze
            pb.calcola_distanza_min_fori(this.Norma , this.esposizione);

            // Wing plate (3): its outline runs from x = s to alette_B and from y = 0 to H, with
            // the lower outer corner cut by the chamfer.
            clPiastra pc = clFunctionsGen.func_find_piastra("tag-aletta", 0, ref this.bloccoP.piastre);
            if (pc == null)
            {
                pc = new clPiastra();
                bloccoP.piastre.Add(pc);
                pc.tag = "aletta";
            }
            pc.numero = 3;
            pc.s = this.s;
            pc.disegna_da_vertici = 1;
            if (this.tipon == 0)
            {
                pb.acciaio = this.acciaio_piastre;
                pc.acciaio = this.acciaio_piastre;
            }
            pc.VertexList = new double[5, 2];
            pc.VertexList[0, 0] = s;
            pc.VertexList[0, 1] = 0.0;


            // The cut height is alette_B times the tangent of the chamfer angle: alette_B 40 at 45
            // degrees gives 40, while the 0 degrees set for "05" types leaves a plain rectangle.
            double sm = this.alette_B * Math.Tan(this.alette_smussatura * Math.PI / 180.0);
            pc.VertexList[1, 0] = this.alette_B;
            pc.VertexList[1, 1] = sm;
            pc.VertexList[2, 0] = this.alette_B;
            pc.VertexList[2, 1] = this.H;
            pc.VertexList[3, 0] = pc.VertexList[0, 0];
            pc.VertexList[3, 1] = this.H;
            pc.VertexList[4, 0] = pc.VertexList[0, 0];
            pc.VertexList[4, 1] = 0.0;
            pc.b = this.alette_B;
            pc.h = this.H;



           

            pc.MatrX = (vdmatrix)VD.CreateInstance((VdConstObjectType)25);
            pc.MatrX.Init();

            // For inside wings (alette_lato 0) this wing is turned half a turn about Y, given z =
            // s and placed at x = B/2 + s.
            h2 = 0.0;
            if (this.alette_lato == 0)
            {
                pc.MatrX.RotateY(-Math.PI);
                h2 = this.s;
            }
            pc.Pins = new double[] { this.B / 2.0 + 0.0 * this.s,  0.0, h2 };
            if (this.alette_lato == 0)
                pc.Pins[0] += this.s;

           

            pc.MatrX.Translate(pc.Pins[0], pc.Pins[1], pc.Pins[2]);
            //*************************
            //       ali 2
            //*************************
            clPiastra pd = clFunctionsGen.func_find_piastra("tag-aletta2", 0, ref this.bloccoP.piastre);
            if (pd == null)
            {
                pd = new clPiastra();
                bloccoP.piastre.Add(pd);
                pd.tag = "aletta2";
            }
            // The second wing (4) lies on the other side at x = -B/2 and is the one turned when
            // the wings are outside.
            pd.numero = 4;
            pd.s = this.s;
            pd.disegna_da_vertici = 1;
            
            pd.b = pc.b;
            pd.h = pc.h;
            // Arrays are reference types, so both wings share one vertex array: editing either
            // outline changes both.
            pd.VertexList =pc.VertexList;
            
            
            
            pd.MatrX = (vdmatrix)VD.CreateInstance((VdConstObjectType)25);
            pd.MatrX.Init();
            pd.disegna_da_vertici = 1;
            h2 = 0.0;
            if (this.alette_lato == 1)
            {
                pd.MatrX.RotateY(-Math.PI);
                h2 = this.s;
            }
            pd.Pins = new double[] { -this.B / 2.0 -0.0 * this.s , 0.0, h2 };
             if (this.alette_lato == 0)
                pc.Pins[0] -= this.s;
            pd.MatrX.Translate(pd.Pins[0], pd.Pins[1], pd.Pins[2]);
            //******************************
            //     trave portante
            //******************************

            nTot = connettore_n_princ[1] / 2;
            // Wing holes use half the total-nailing count, split into two rows as on the J side.
            // Archive X1 and X2 replace the split when they add up to that half.
            n2 = nTot; n1 = 0;
           
            if (connettore_portante.foratura.numero_file_long > 1)
            {
                if (clFunctionsGen.func_is_dispari(nTot) == 1)
                {
                    n2 = (nTot + 1) / 2;
                    n1 = nTot - n2;
                }
                else
                {
                    n2 = nTot / 2;
                    n1 = n2;
                }

                // For the user type X1 and X2 are first set to the split itself, so the check
                // below keeps it.
                if (tipon == 0)
                {
                    X1 = n2;
                    X2 = n1;
                }
                if (X1 + X2 == nTot)
                {
                    n2 = X1;
                    n1 = X2;
                }
            }


            // With total nailing, or for the user type, the final split is written back to X1 and
            // X2.
            if (chiodatura_totale == 1 || tipon == 0)
            {
                X1 = n2;
                X2 = n1;
            }
            disteJ_trasv = this.connettore_portante.foratura.dist_lato_trasv;
            lung = this.connettore_portante.foratura.dist_lato_long;
            larg = this.H - this.connettore_portante.foratura.dist_lato_trasv;
            Farr1 = new double[] { lung, larg, 0.0 };
            // Wing holes take the carrying connector's own diameter, while the J plate used its
            // foratura diameter.
            diam = this.connettore_portante.d;


            // Both spacings on the carrying connector become the smaller pitch, so pitches 30 and
            // 20 give 20 for both.
            connettore_portante.dist_a1 = connettore_portante.foratura.passo_long;
            connettore_portante.dist_a2 = connettore_portante.foratura.passo_trasv;
            connettore_portante.dist_a1 = Math.Min(connettore_portante.dist_a1, connettore_portante.dist_a2);
            connettore_portante.dist_a2 = Math.Min(connettore_portante.dist_a1, connettore_portante.dist_a2);

            
            clForatura forType2 = new clForatura(); // nuova foratura
            forType2.numero = 1;
            pc.Forature.Clear();
            pc.Forature.Add(forType2);
            forType2.d = diam;

            disteJ_trasv = this.connettore_portante.foratura.passo_long;
            forType2.passo_trasv = this.connettore_portante.foratura.passo_trasv;
            forType2.passo_long = this.connettore_portante.foratura.passo_long;
            forType2.numero_file_long = this.connettore_portante.foratura.numero_file_long;
            forType2.numero_file_trasv = this.connettore_portante.foratura.numero_file_trasv;
            forType2.dist_lato_long = this.connettore_portante.foratura.dist_lato_long;
            forType2.dist_lato_trasv = this.connettore_portante.foratura.dist_lato_trasv;
            forType2.piastra_e1 = this.connettore_portante.foratura.dist_lato_trasv;
            forType2.piastra_e2 = this.connettore_portante.foratura.dist_lato_long;

            for (j = 0; j < n2; j++)
            {
                PinF = new double[] { Farr1[0], Farr1[1] - j * disteJ_trasv };
                if (connettore_portante.foratura.sfalsamento_file == 2)
                    PinF[1] = PinF[1] - disteJ_trasv / 2.0;
                clForo forata = new clForo();
                forata.d = diam;
                forata.Pin = new double[] { PinF[0], PinF[1] }; // primo foro
                forata.numero = forType2.Fori.Count + 1;
                forType2.Fori.Add(forata);
            }
            // The second wing row is offset by passo_trasv and lowered by half a pitch only when
            // sfalsamento_file is 1.
            if (n1 > 0)
            {
                lung = this.connettore_portante.foratura.passo_trasv;
                for (j = 0; j < n1; j++)
                {
                    PinF = new double[] { Farr1[0] + lung, Farr1[1] - j * disteJ_trasv / 1.0 };
                    if (connettore_portante.foratura.sfalsamento_file == 1)
                        PinF[1] = PinF[1] - disteJ_trasv / 2.0;
                    clForo forata = new clForo();
                    forata.d = diam;
                    forata.Pin = new double[] { PinF[0], PinF[1] }; // primo foro
                    forata.numero = forType2.Fori.Count + 1;
                    forType2.Fori.Add(forata);
                   
                }
            }
            connettore_portante.foratura.numero_fori = n2 + n1;
            forType2.numero_fori = connettore_portante.foratura.numero_fori;

            // The same hole group object goes on both wings, so any later change to its holes,
            // such as the Clear calls at the end, affects both.
            pd.Forature.Clear();
            pd.Forature.Add(forType2);

            //
            //            foratura trave portante 07/02/2011
            //


           
            clForatura forType3 = new clForatura(); // foratura nuova
            // Anchor hole group, numero 2. parametri_geometrici_custom reads the second wing group
            // as the anchor holes.
            forType3.numero = 2;

            //***********************************
            //     tirafondi su piastra esterna 
            //***********************************
            if (tipo.Contains("schmal") == false)
            {
                // Anchor holes are placed only for types whose short name lacks "schmal", and only
                // when the anchor has a diameter and a count.
                if (this.ancoraggio.tirafondo.d > 0 && this.ancoraggio.tirafondi_numero > 0)
                {
                    // The anchor column sits dbordo_X in from the wing's outer edge, starting
                    // dbordo_Y below the top. Holes go down by tirafondi_passo_Y, or by 60 for
                    // "05" types, whose second hole drops a further 20. With H 120, dbordo_Y 30
                    // and pitch 60, the holes sit at 90 and 30 (10 for an "05" type).
                    disteJ_trasv = this.ancoraggio.tirafondi_dbordo_Y;
                    lung = this.alette_B - this.ancoraggio.tirafondi_dbordo_X + 0.0 * this.s;
                    larg = this.alette_B;
                    Farr1 = new double[] { lung, this.H - disteJ_trasv };

                    pp = this.ancoraggio.tirafondi_passo_Y;

                    if (tipo.StartsWith("05")) pp = 60;
                    disteJ_trasv = Farr1[1];
                    // Anchor holes are 1 larger than the anchor diameter.
                    diam = this.ancoraggio.tirafondo.d + 1.0;
                    forType3.d = diam;

                    forType3.dist_lato_long = this.ancoraggio.tirafondi_dbordo_X;
                    forType3.dist_lato_trasv = this.ancoraggio.tirafondi_dbordo_Y;
                    forType3.passo_long = pp;
                    forType3.passo_trasv = 0;

                    
                    for (j = 0; j < this.ancoraggio.tirafondi_numero_Y; j++)
                    {
                        PinF = new double[] { Farr1[0], Farr1[1] - j * pp };
                        if(j == 1 && tipo.StartsWith("05"))
                           PinF[1] -= 20;


                        clForo forata = new clForo();
                        forata.Pin = new double[] { PinF[0], PinF[1] };
                        forType3.Fori.Add(forata);
                        forata.numero = forType3.Fori.Count;
                        forata.d = diam;

                    }
                    forType3.numero_fori = forType3.Fori.Count;
                    pc.Forature.Add(forType3);
                    pd.Forature.Add(forType3);

                }
            }
            // For the user type only one wing group keeps its holes: the anchor holes for a wall
            // connection, the connector holes for beam to beam.
            if (tipon == 0 && tipo_collegamento == 1)
            {
                forType2.Fori.Clear();
            }
            if (tipon == 0 && tipo_collegamento == 0)
            {
                forType3.Fori.Clear();
            }

        }

        /// <summary>
        /// Collects one message for each required value that is zero, plus a chamfer outside 0 to
        /// 75 and J-side rows spanning more than L1 less half a hole diameter. For example, 3 rows
        /// at a2 25 span 50, above 48 - 2.5 = 45.5, so the overflow message is added. As a side
        /// effect, the user type's codice is rebuilt from B and H, as in "utente 100x140", using
        /// the current culture's number format.
        /// </summary>
        public List<string> verifica_dati() // torna una lista di messaggi di errore
        {
            List<string> elenco_errori = new List<string>();
            double val = 0.0;
            if (this.B == 0) elenco_errori.Add("B = 0");
            if (this.H == 0) elenco_errori.Add("H = 0");
            if (this.La == 0) elenco_errori.Add("La = 0");
            if (this.s == 0) elenco_errori.Add("s = 0");
            if (this.L1 == 0) elenco_errori.Add("L1 = 0");
            if (this.h1 == 0) elenco_errori.Add("h1 = 0");

            if (this.alette_B == 0) elenco_errori.Add("B alette = 0");
            if (this.alette_smussatura < 0 || this.alette_smussatura > 75) elenco_errori.Add("angolo smussatura alette errato");

            if (this.connettore_diametri[0] == 0) elenco_errori.Add("diametro primo connettore = 0");
            if (this.connettore_diametri[1] == 0) elenco_errori.Add("diametro secondo connettore = 0");

            if (this.connettore_L[0] == 0) elenco_errori.Add("lunghezza primo connettore = 0");
            if (this.connettore_L[1] == 0) elenco_errori.Add("lunghezza secondo connettore = 0");


            if (this.connettore_n_princ[0] == 0) elenco_errori.Add("numero connettori trave principale x chiod. parz. = 0");
            if (this.connettore_n_princ[1] == 0) elenco_errori.Add("numero connettori trave principale x chiod. tot. = 0");
            if (this.connettore_n_princ[2] == 0) elenco_errori.Add("numero ancoraggi trave principale x chiod. parz. = 0");
            if (this.connettore_n_princ[3] == 0) elenco_errori.Add("numero ancoraggi trave principale x chiod. tot. = 0");

            if (this.connettore_n_sec[0] == 0) elenco_errori.Add("numero connettori trave secondaria x chiod. parz. = 0");
            if (this.connettore_n_sec[1] == 0) elenco_errori.Add("numero connettori trave secondaria x chiod. tot. = 0");


            val = (connettore_portata.foratura.numero_file_long - 1) * connettore_portata.dist_a2;
            if (val > this.L1 - connettore_portata.foratura.d / 2.0)
            {
                elenco_errori.Add("I connettori lato trave portata (J) fuoriescono dalla scarpa");
            }

            if (this._connettore_d == 0) elenco_errori.Add("d connettore = 0");
            if (this.chiodo_Hin == 0) elenco_errori.Add("H primo connettore = 0");
            if (this.trave_secondaria_H_min_max[0] == 0) elenco_errori.Add("H min trave secondaria = 0");
            if (this.trave_secondaria_H_min_max[1] == 0) elenco_errori.Add("H max trave secondaria = 0");
            if (this.trave_principale_Bmin_lati[0] == 0) elenco_errori.Add("B trave principale (1 scarpa) = 0");
            if (this.trave_principale_Bmin_lati[1] == 0) elenco_errori.Add("B trave principale (scarpe su 2 lati) = 0");

            if (this.Fzrk_up[0] == 0) elenco_errori.Add("FzRk,up = 0 (chiodatura parziale, connessione legno-legno)");
            if (this.Fzrk_up[1] == 0) elenco_errori.Add("FzRk,up = 0 (chiodatura totale, connessione legno-legno)");
            if (this.Fzrk_up[2] == 0) elenco_errori.Add("FzRk,up = 0 (chiodatura parziale, connessione legno-c.a./muratura)");
            if (this.Fzrk_up[3] == 0) elenco_errori.Add("FzRk,up = 0 (chiodatura totale, connessione legno-c.a./muratura)");

            if (this.Fzrk_down[0] == 0) elenco_errori.Add("FzRk,down = 0 (chiodatura parziale, connessione legno-legno)");
            if (this.Fzrk_down[1] == 0) elenco_errori.Add("FzRk,down = 0 (chiodatura totale, connessione legno-legno)");
            if (this.Fzrk_down[2] == 0) elenco_errori.Add("FzRk,down = 0 (chiodatura parziale, connessione legno-c.a./muratura)");
            if (this.Fzrk_down[3] == 0) elenco_errori.Add("FzRk,down = 0 (chiodatura totale, connessione legno-c.a./muratura)");

            if (this.Flatrk[0] == 0) elenco_errori.Add("FyRk = 0 (chiodatura parziale, connessione legno-legno)");
            if (this.Flatrk[1] == 0) elenco_errori.Add("FyRk = 0 (chiodatura totale, connessione legno-legno)");
            if (this.Flatrk[2] == 0) elenco_errori.Add("FyRk = 0 (chiodatura parziale, connessione legno-c.a./muratura)");
            if (this.Flatrk[3] == 0) elenco_errori.Add("FyRk = 0 (chiodatura totale, connessione legno-c.a./muratura)");

            // scarpe utente
            if (tipon == 0) this.codice = "utente " + B.ToString() + "x" + H.ToString();
            return elenco_errori;

        }
        /// <summary>
        /// Fills Fzrk_down, Fzrk_up and Flatrk for the four cases (wood/wood and wood/concrete,
        /// each with partial and total nailing) from the connector resistances and the kH and
        /// lever-arm arrays. For the user type it then fills the tension values in Ftrazk. Positive
        /// old entries are cleared, and negative ones set by hand are restored at the end. Errors
        /// are returned as messages; exceptions in the main part are swallowed and the list built
        /// so far is returned.
        /// </summary>
        public List<string> calcola_resistenza(clTrave trave_portante, clTrave trave_portata) // torna una lista di messaggi di errore
        {
            List<string> elenco_errori = new List<string>();
            int n1;
            string tipo = "";
            tipo = this.tipo(0);

            // The user type first derives its own geometry and connector resistances; catalog
            // types rely on data already read into the fields.
            if (this.tipon == 0) elenco_errori.AddRange(calcola_dati_custom(trave_portante, trave_portata));

            // A catalog type without archive data stops here, while the user type may continue
            // without xData.
            if (this.xData == null && this.tipon > 0)
            {
                elenco_errori.Add("Impossibile leggere i dati all'archivio");
                return elenco_errori;
            }
            XmlNode xnData=null, xngeometry=null, xnnails=null;
            if(this.xData!=null)
            {
                // geometry and nails are looked up, but only Data_calc is required at this point.
                xnData = xData.SelectSingleNode("Data_calc");
                xngeometry = xData.SelectSingleNode("geometry");
                xnnails = xData.SelectSingleNode("nails");
                if (xnData == null)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio (Error code XDC");
                    return elenco_errori;
                }
            }
            
            try
            {
                    // Arrays read from XML may have another length; such arrays are replaced by
                    // zeroed four-slot arrays.
                    if (Fzrk_down.Length != 4) Fzrk_down = new double[4];
                    if (Fzrk_up.Length != 4) Fzrk_up= new double[4];
                    if (Flatrk.Length != 4) Flatrk = new double[4];


                    double[] Fzrk_down_old = new double[4];
                    double[] Flatrk_old = new double[4];
                    double[] Fzrk_up_old = new double[4];


                    // Positive entries are cleared before recomputing. Negative entries, which
                    // mark values assigned by hand, are copied so the loop after the calculations
                    // can put them back.
                    for (n1 = 0; n1 < 4; n1++)
                    {
                        if (Fzrk_down[n1] > 0) Fzrk_down[n1] = 0;
                        if (Fzrk_up[n1] > 0) Fzrk_up[n1] = 0;
                        if (Flatrk[n1] > 0) Flatrk[n1] = 0;
                        Fzrk_down_old[n1] = Fzrk_down[n1];
                        Flatrk_old[n1] = Flatrk[n1];
                        Fzrk_up_old[n1] = Fzrk_up[n1];

                    }
                    // Per-connector shear (FvRk) and withdrawal (FaxkRk) resistances on the H and
                    // J sides.
                    double Fzrk_H = connettore_portante.FvRk;
                    double Fzrk_J = connettore_portata.FvRk;
                    double Faxk_H = connettore_portante.FaxkRk;
                    double Faxk_J = connettore_portata.FaxkRk;

                    double fv0dt = this.ancoraggio.tirafondo.fdv;
                    double Frt_anc = 0, fav_anc = 0;

                    // resistenza ancoraggi

                    if (tipo_collegamento == 1)
                    {
                        // For a wall connection the anchor resistances are computed first, and
                        // then Frt_anc takes Frtd and fav_anc takes fdv from the anchor.
                        ancoraggio.tirafondo.calcola_resistenza_tirafondo(); // resistenza a trazione e taglio dell'ancoraggio
                        Frt_anc = ancoraggio.tirafondo.Frtd;
                        fav_anc = ancoraggio.tirafondo.fdv;
                    }

                    //trave secondaria

                    n1 = connettore_n_sec[0];
                    // Vertical resistances from the J-side connectors alone: n + 2 connectors
                    // carry load down and n carry load up, with partial counts in slots 0 and 2
                    // and total counts in slots 1 and 3. With n 10 and FvRk 1500 N this gives
                    // 18000 N down and 15000 N up.
                    Fzrk_down[0] = (n1 + 2) * Fzrk_J; //chiodi cub tot
                    Fzrk_down[2] = (n1 + 2) * Fzrk_J; //chiodi cub par
                    Fzrk_up[0] = n1 * Fzrk_J; // chiodi cub tot
                    Fzrk_up[2] = Fzrk_up[0]; // chiodi cub par



                    n1 = connettore_n_sec[1];
                    Fzrk_down[1] = (n1 + 2) * Fzrk_J; //chiodi cub
                    Fzrk_down[3] = (n1 + 2) * Fzrk_J; //chiodi cub
                    Fzrk_up[1] = n1 * Fzrk_J; // chiodi cub
                    Fzrk_up[3] = Fzrk_up[1]; // chiodi cub



                    //trave principale

                    n1 = connettore_n_princ[0];
                    double As, Fv_k, Fv_d;

                    if (this.tipo_collegamento == 0) // connessione trave-trave
                    {


                        // Fz,Rk,down (chiodatura parziale)

                        Fv_k = n1 * Fzrk_H;

                        // As combines the carrying side's shear Fv_k with kH times withdrawal
                        // (Fv_d) as 1/sqrt(1/Fv_k² + 1/Fv_d²). Fv_k 8000 and Fv_d 6000 give 4800;
                        // a zero kH makes Fv_d 0, the term infinite and As 0. The result caps the
                        // J-side value for the same nailing case.
                        Fv_d = this.kH1[0] * Faxk_H;
                        As = 1.0 / Math.Sqrt(1.0 / Math.Pow(Fv_k, 2.0) + 1.0 / Math.Pow(Fv_d, 2.0));

                        //  Fz,Rk,down    (chiodatura totale)
                        Fzrk_down[0] = Math.Min(Fzrk_down[0], As);
                        Fzrk_down[2] = Fzrk_down[0];// chiodi cub par


                        // Fz,Rk,up   (chiodatura parziale)

                        Fv_d = this.kH2[0] * Faxk_H;
                        // The upward case uses kH2 in place of kH1.
                        As = 1.0 / Math.Sqrt(1.0 / Math.Pow(Fv_k, 2.0) + 1.0 / Math.Pow(Fv_d, 2.0));

                        // Fz,Rk,up    (chiodatura totale)
                        Fzrk_up[0] = Math.Min(Fzrk_up[0], As);
                        Fzrk_up[2] = Fzrk_up[0] ;// chiodi cub par

                        // Total nailing repeats the pair with n_princ[1] and the kH values at
                        // index 1.
                        n1 = connettore_n_princ[1];
                        //          " per tutti i connettori "

                        Fv_k = n1 * Fzrk_H;

                        // Fz,Rk,down (chiodatura parziale 
                        Fv_d = this.kH1[1] * Faxk_H;
                        As = 1.0 / Math.Sqrt(1.0 / Math.Pow(Fv_k, 2.0) + 1.0 / Math.Pow(Fv_d, 2.0));
                        Fzrk_down[1] = Math.Min(Fzrk_down[1], As);
                        Fzrk_down[3] = Fzrk_down[1];


                        // Fz,Rk,up
                        Fv_d = this.kH2[1] * Faxk_H;
                        As = 1.0 / Math.Sqrt(1.0 / Math.Pow(Fv_k, 2.0) + 1.0 / Math.Pow(Fv_d, 2.0));
                        Fzrk_up[1] = Math.Min(Fzrk_up[1], As);
                        Fzrk_up[3] = Fzrk_up[1];
                    }

                    double t1, t2;
                    int n2;
                    // Lateral resistance for each nailing case k: n·FvRk_J divided by sqrt(f0² +
                    // (FvRk_J/FaxkRk_J)²), with f0 = 2·sqrt(eJ0² + eJ90²)/B. Example: n 10, FvRk
                    // 1500, FaxkRk 3000, eJ0 30, eJ90 40 and B 100 give f0 = 1 and
                    // 15000/sqrt(1.25), about 13416 N.
                    for (int k = 0; k < 2; k++)
                    {
                        n2 = connettore_n_sec[k];
                        n1 = connettore_n_princ[k];
                        As = n2 * Fzrk_J;
                        double f0 = 2.0 * Math.Sqrt(Math.Pow(this.eJ0[k], 2.0) + Math.Pow(this.eJ90[k], 2.0)) / this.B;
                        t1 = Math.Pow(f0, 2.0);
                        t2 = Math.Pow(Fzrk_J / Faxk_J, 2.0);
                        Flatrk[k] = As / Math.Sqrt(t1 + t2);
                        if (t1 + t2 == 0) Flatrk[k] = 0;
                        // Beam to beam: the carrying side gives FvRk_H / sqrt(t1² + t2²), with t1
                        // = 1/n + eH/e1 and t2 = eH/e2. A zero eH, e1 or e2 makes it 0, and the
                        // smaller of the two sides is kept. The guard after it forces 0 for a zero
                        // count or divisor.
                        if (tipo_collegamento == 0) // connessione trave-trave
                        {
                            // scarpa trasversale
                            t1 = 1.0 / n1 + this.eH[k] / this.e1[k];
                            t2 = this.eH[k] / this.e2[k];
                            As = Fzrk_H / Math.Sqrt((t1 * t1 + t2 * t2));
                            if (this.eH[k] * this.e1[k] * this.e2[k] == 0)  As = 0.0;
                            Flatrk[k] = Math.Min(Flatrk[k], As);
                            if (n1 == 0 || e1[k] == 0 || Faxk_J ==0 || B == 0 || (t1 +t2) == 0) Flatrk[k] = 0;
                        }

                        // The wood/concrete slots copy the wood/wood lateral values.
                        Flatrk[k + 2] = Flatrk[k];
                    }
                    // Wall connection, anchor design values: the lever ratio is 2·(H -
                    // dbordo_Y)/max(eJ0), and tension times that ratio is combined with n·shear in
                    // the same way as As. With H 120, dbordo_Y 30, eJ0 45, Frtd 5000 and 4 anchors
                    // at 3000, the ratio is 4, the terms are 20000 and 12000, and up and down get
                    // about 10290; lateral gets 12000.
                    if (tipo_collegamento == 1) // connessione trave-muro
                    {
                        n2 = ancoraggio.tirafondi_numero;
                       
                        double l_paletto = H - ancoraggio.tirafondi_dbordo_Y;

                        t1 = Math.Max(eJ0[0], eJ0[1]);


                        t2 = 2.0 * l_paletto /t1;
                        if(t1 == 0) t2 = 0;
                        As = n2 * fav_anc;
                        Fv_k = t2 * Frt_anc;
                        Fv_d = 1.0 / Math.Sqrt(1.0 / Math.Pow(As, 2.0) + 1.0 / Math.Pow(Fv_k, 2.0));
                        Fzrd_dwn_anc = Fv_d;
                        Fzrd_up_anc = Fv_d;
                        Flatrd_anc = n2 * fav_anc;

                    }

                    
          // Hand-assigned negative values override what was just computed.
          for (int i=0;i<4;i++)
			{
                 if(Fzrk_down_old[i]<0) Fzrk_down[i]=Fzrk_down_old[i];
                 if(Flatrk_old[i]<0) Flatrk[i]=Flatrk_old[i];
                 if(Fzrk_up_old[i]<0) Fzrk_up[i]=Fzrk_up_old[i];
			}

                //*********************************
                //               ali
                //*********************************

                try
                {
                // Ftrazk is reset for every type. Only the user type refills slots 0 to 2 below,
                // so catalog types end with zeros.
                Ftrazk = new double[6];
                    // resistenza a trazione (come angolare) - non simmetrico
                    if (this.tipon == 0)
                    {
                        clPiastra al = clFunctionsGen.func_find_piastra("tag-aletta", 0, ref this.bloccoP.piastre);
                        clPiastra lat = clFunctionsGen.func_find_piastra("tag-piastraJ", 0, ref this.bloccoP.piastre);
                     

                        // Element counts come from the first hole group of each plate; nail counts
                        // on the J side are doubled for the total.
                        if (al != null && lat != null)
                        {
                            connettore_portata.numero_elementi = lat.Forature[0].Fori.Count;
                            connettore_portata.numero_elementi_tot = connettore_portata.numero_elementi;
                            if (connettore_portata.is_tipo_chiodo()) connettore_portata.numero_elementi_tot = 2 * connettore_portata.numero_elementi;
                            connettore_portante.numero_elementi = al.Forature[0].Fori.Count;
                            connettore_portante.numero_elementi_tot = connettore_portante.numero_elementi;

                            // Chooses the numero of the hole group to pass on: the first group's,
                            // unless a second group has a smaller diameter in beam-to-beam mode or
                            // a larger one in wall mode. In the groups imposta_piastre builds,
                            // connector holes are group 1 and anchor holes group 2.
                            int numero_forature = 0;
                            if (al.Forature.Count > 0)
                            {
                                numero_forature = al.Forature[0].numero;
                            }
                            if (al.Forature.Count > 1)
                            {
                                if (this.tipo_collegamento == 0 && al.Forature[1].d < al.Forature[0].d) numero_forature = al.Forature[1].numero;
                                if (this.tipo_collegamento == 1 && al.Forature[1].d > al.Forature[0].d) numero_forature = al.Forature[1].numero;
                            }   

                      

                            // The returned slots are mapped as shown: [1] into Ftrazk[0], [0] into
                            // Ftrazk[1] and [6] into Ftrazk[2]. The other arguments are passed as
                            // fixed values.
                            double[] arrRes = clFunctionsGen.angolare_calcola_F1(ref connettore_portante, ref connettore_portata, ref al, ref lat, ref ancoraggio.tirafondo, numero_forature, 0, this.tipo_collegamento, 3, 3, 1.0);
                            Ftrazk[0] = arrRes[1]; Ftrazk[1] = arrRes[0]; Ftrazk[2] = arrRes[6];

                            if (al.Forature.Count > 0)
                            {
                                clForatura forat = al.Forature[0];
                                // The wing plate's own resistance is computed from its first hole
                                // group and the carrying connector's diameter and fuk.
                                al.calcola_Resistenza_Piastra(forat.numero_file_long, forat.numero_file_trasv, forat.numero, this.connettore_portante.d, connettore_portante.fuk, al.b, al.h);
                                               

                            }
                        }

                    }// fine scarpe utenti

                    
                }
                catch (Exception ex)
                {
                    // A failure here is shown in a message box and does not undo the vertical and
                    // lateral values already set.
                    MessageBox.Show("Impossibile calcolare la resistenza a trazione della scarpa:\n" + ex.Message, "calcolo resistenza scarpa", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
            }
            catch (Exception)
            {
            }
            return elenco_errori;
           
        }
        /// <summary>
        /// For the nailing case given by index (0 to 3), lists each resistance that is negative,
        /// meaning assigned by hand, as its absolute value in kN with the assigned value alongside.
        /// For example, -12500 N reads "12.5 kN (valore assegnato -12.5)". When any are found, one
        /// combined message is added to unione.
        /// </summary>
        public List<string> Verifica_Resistenze_assegnate(ref clUnione unione, bool bwrite_report, int index)
        {
            // ritorna una lista di stringhe relativa ai criteri utilizzati per il calcolo della resistenza
            List<string> res = new List<string>();


            // Only the slot equal to index is examined, so an index outside 0 to 3 yields an empty
            // list.
            for (int i = 0; i < 4; i++)
            {
                if (i == index)
                {
                    if (Fzrk_down[i] < 0) res.Add("Fzrk,down = " + Math.Round(-Fzrk_down[i] / 1000.0, 2).ToString() + " kN (valore assegnato " + Math.Round(Fzrk_down[i] / 1000.0, 2).ToString() + ")");
                    if (Flatrk[i] < 0) res.Add("Flat,rk = " + Math.Round(-Flatrk[i] / 1000.0, 2).ToString() + " kN (valore assegnato " + Math.Round(Flatrk[i] / 1000.0, 2).ToString() + ")");
                    if (Fzrk_up[i] < 0) res.Add("Fzrk,up = " + Math.Round(-Fzrk_up[i] / 1000.0, 2).ToString() + " kN (valore assegnato " + Math.Round(Fzrk_up[i] / 1000.0, 2).ToString() + ")");
                }
            }

            if (res.Count == 0) return res;

            string messaggio = "La verifica di resistenza della connessione è stata condotta considerando alcune resistenze assegnate esplicitamente dall'utente e non calcolate in automatico:";
            foreach (string messa in res)
            {
                messaggio += "\n   - " + messa;

            }

            unione.xml_add_msg_marked(messaggio, "controllo", "Criteri di verifica", "verifica", true);
            return res;
        }
        /// <summary>
        /// Computes connector and vertical resistances for the user type. It first rebuilds lever
        /// arms and kH from the plates, then checks beams and connectors. Next it runs the
        /// steel-to-timber calculation for the J side and, for beam to beam, the H side, and fills
        /// Fzrk_down and Fzrk_up. Lateral values are left to calcola_resistenza. Hand-assigned
        /// negative values are restored at the end, and exceptions are swallowed.
        /// </summary>
        public List<string> calcola_dati_custom(clTrave trave_portante, clTrave trave_portata) // torna una lista di messaggi di errore
        {
            List<string> elenco_errori = new List<string>();
            int n1;

            string tipo = "";
            tipo = this.tipo(0);
            try
            {
                // Missing or short arrays are replaced by zeroed four-slot arrays; longer ones are
                // kept.
                if (Fzrk_down == null) Fzrk_down = new double[4];
                if (Fzrk_down.Length < 4) Fzrk_down = new double[4];
                if (Fzrk_up == null) Fzrk_up = new double[4];
                if (Fzrk_up.Length < 4) Fzrk_up = new double[4];
                if (Flatrk == null) Flatrk = new double[4];
                if (Flatrk.Length < 4) Flatrk = new double[4];

                double[] Fzrk_down_old = new double[4];
                double[] Flatrk_old = new double[4];
                double[] Fzrk_up_old = new double[4];

                // Positive entries are cleared and hand-assigned negative ones saved, as in
                // calcola_resistenza.
                for (n1 = 0; n1 < 4; n1++)
                {
                    if (Fzrk_down[n1] > 0) Fzrk_down[n1] = 0;
                    if (Fzrk_up[n1] > 0) Fzrk_up[n1] = 0;
                    if (Flatrk[n1] > 0) Flatrk[n1] = 0;
                    Fzrk_down_old[n1] = Fzrk_down[n1];
                    Flatrk_old[n1] = Flatrk[n1];
                    Fzrk_up_old[n1] = Fzrk_up[n1];

                }
                double Fzrk_H = 0.0, Fzrk_J = 0.0, Faxk_H = 0.0, Faxk_J = 0.0;

                double fv0dt = this.ancoraggio.tirafondo.fdv;

                XmlDocument xDoc = new XmlDocument();
                // parametri geometrici custom
                elenco_errori.AddRange(parametri_geometrici_custom());
                // Errors from the geometry step above are only collected, while the checks from
                // here on return early.
                if (trave_portata == null)
                {
                    elenco_errori.Add("Trave portata nulla");
                    return elenco_errori;
                }
                if (connettore_portata == null)
                {
                   
                    elenco_errori.Add("Connettore lato trave portata nullo");
                    return elenco_errori;
                }

                if (this.tipo_collegamento == 0)
                {
                    if (trave_portante == null)
                    {
                        elenco_errori.Add("Trave portata nulla");
                        return elenco_errori;
                    }
                }
                // A wall connection may have no carrying beam; a new clTrave is created so the
                // later calls that read its timber receive an object.
                if (tipo_collegamento == 1 && trave_portante == null)
                {
                    trave_portante = new clTrave();
                }

                // resistenze di connessione lato trave portata 

                double mm_reagenti_lato_anima_o_legno; 

                // For connectors other than nails, the net length is the beam width plus both
                // plates, the length is derived from it, and the full beam width counts as
                // embedment.
                if (!this.connettore_portata.is_tipo_chiodo())
                {
                    this.connettore_portata.Lnetta = trave_portata.b + 2.0 * this.s;
                    connettore_portata.L_bull_barra_da_Lnetta(1, 1);

                    this.connettore_portata.Lsec = connettore_portata.L;
                    mm_reagenti_lato_anima_o_legno = trave_portata.b;
                }
                else
                {
                    // For nails, a negative Lsec takes the nominal L, and the embedment is Lsec
                    // minus the plate thickness, e.g. 50 - 2 = 48.
                    if (connettore_portata.Lsec < 0 && this.connettore_portata.L > 0) connettore_portata.Lsec = this.connettore_portata.L;
                    if (connettore_portante.Lsec < 0 && this.connettore_portante.L > 0) connettore_portante.Lsec = this.connettore_portante.L;
                    mm_reagenti_lato_anima_o_legno = (this.connettore_portata.Lsec - this.s);
                }

                if (this.connettore_portata.Lsec < 0)
                {
                    elenco_errori.Add("Connettore trave portata (J) di lunghezza non definita");
                    return elenco_errori;
                }
                if (mm_reagenti_lato_anima_o_legno < 0)
                {
                    elenco_errori.Add("Connettore trave portata (J) di lunghezza non corretta");
                    return elenco_errori;
                }
                // A nail that reaches past half the beam width is rejected: 48 mm into an 80 mm
                // beam exceeds 40.
                if (mm_reagenti_lato_anima_o_legno > trave_portata.b / 2 && this.connettore_portata.is_tipo_chiodo())
                {
                    elenco_errori.Add("Connettore trave portata (J) di lunghezza eccessiva (> semi-larghezza trave)");
                    return elenco_errori;
                }



                // piastra sottostante all'aletta
                clPiastra piastritii = new clPiastra();
                piastritii.s = this.s;
                piastritii.acciaio = this.bloccoP.acciaio_piastre;
                // The plate counts as external unless the J connector is a screw, and non-nail
                // connectors get a washer of height s.
                piastritii.esterna = 1 - connettore_portata.is_tipo_vite();
                if (this.connettore_portata.is_tipo_chiodo())
                {
                    this.connettore_portata.rondella.esiste = 0;
                }
                else
                {
                    connettore_portata.rondella.esiste = 1;
                    connettore_portata.rondella.H = s;
                }

                // Myk_espl is zeroed before the shared steel-to-timber routine, which then fills
                // the connector's FvRk.
                connettore_portata.Myk_espl = 0.0;
                clFunctionsGen.calcolo_Rd_UB_acciaio_legno(trave_portata, mm_reagenti_lato_anima_o_legno, 0.0,
                                                           piastritii, 1.0,1.0, 1, 
                                                           connettore_portata, 0, 0);

             
                Fzrk_J = connettore_portata.FvRk;

                connettore_portante.calcola_FaxRk(trave_portante.legno, s, 0.0);

                Faxk_J = this.connettore_portata.FaxkRk;

              
                clPiastra piastr = new clPiastra();

                // Beam to beam: embedment on the carrying side is Lsec - s, capped at traveH_b,
                // and replaced by the full beam width when the connector is not a screw.
                if (this.tipo_collegamento == 0) // connessione trave-trave
                {
                    // resistenze di connessione lato trave portante
                    piastr.s = s;
                    piastr.acciaio = this.bloccoP.acciaio_piastre;
                    piastr.esterna = 0;

                    double l_assegnata = connettore_portante.Lsec - s; 
                
                    if (l_assegnata > this.traveH_b) l_assegnata = this.traveH_b;
                    if (this.connettore_portante.is_tipo_vite() == 0) l_assegnata = trave_portante.b;


                    
                    
                    if (this.connettore_portante.is_tipo_chiodo() )
                    {
                        connettore_portante.rondella.esiste = 0;
                    }
                    else
                    {
                        connettore_portante.rondella.esiste = 1;
                    }

                    connettore_portante.Myk_espl = 0.0;

                    clFunctionsGen.calcolo_Rd_UB_acciaio_legno(trave_portante, l_assegnata, 0.0,
                                                               piastr, 1.0, 1.0, 1,
                                                               this.connettore_portante, 0, 0);
                  

                    Fzrk_H = this.connettore_portante.FvRk;

                    Faxk_H = this.connettore_portante.FaxkRk;

                }
                if (tipo_collegamento == 1) // connessione trave-muro
                {

                    // resistenza dell'ancoraggio
                    this.ancoraggio.tirafondo.calcola_resistenza_tirafondo(); // resistenza a trazione e taglio dell'ancoraggio
                    double Frt_anc = this.ancoraggio.tirafondo.Frtd;
                    double fav_anc = ancoraggio.tirafondo.fdv;
                    //  l'ancoraggio lato c.a/legno e' sempre connesso alla piastra
                }


                //************************************
                //      verifica secondaria
                ///************************************     

                
                n1 = connettore_n_sec[1];
                // Only the total-nailing slots are filled here, because
                // parametri_geometrici_custom has forced total nailing. Slots 0 and 2 stay 0
                // unless a hand value is restored.
                Fzrk_down[1] = (n1 + 2) * Fzrk_J; //chiodi cub
                Fzrk_down[3] = (n1 + 2) * Fzrk_J; //chiodi cub
                Fzrk_up[1] = n1 * Fzrk_J; // chiodi cub
                Fzrk_up[3] = Fzrk_up[1]; // chiodi cub

                //************************************
                //      verifica principale
                ///************************************
                         

                n1 = connettore_n_princ[0];
                double As, Fv_k, Fv_d;

                // The partial-nailing pair uses kH1[0] and kH2[0], which
                // parametri_geometrici_custom leaves at 0. As is therefore 0 and slots 0 and 2
                // keep 0.
                if (this.tipo_collegamento == 0) // connessione trave-trave
                {


                    // Fz,Rk,down (chiodatura parziale)

                    Fv_k = n1 * Fzrk_H;

                    Fv_d = this.kH1[0] * Faxk_H;
                    As = 1.0 / Math.Sqrt(1.0 / Math.Pow(Fv_k, 2.0) + 1.0 / Math.Pow(Fv_d, 2.0));

                    //  Fz,Rk,down    (chiodatura totale)
                    Fzrk_down[0] = Math.Min(Fzrk_down[0], As);
                    Fzrk_down[2] = Fzrk_down[0];// chiodi cub par


                    // Fz,Rk,up   (chiodatura parziale)

                    Fv_d = this.kH2[0] * Faxk_H;
                    As = 1.0 / Math.Sqrt(1.0 / Math.Pow(Fv_k, 2.0) + 1.0 / Math.Pow(Fv_d, 2.0));

                    // Fz,Rk,up    (chiodatura totale)
                    Fzrk_up[0] = Math.Min(Fzrk_up[0], As);
                    Fzrk_up[2] = Fzrk_up[0];// chiodi cub par

                    // Total nailing uses n_princ[1] connectors, combined with kH1[1] for load
                    // down.
                    n1 = connettore_n_princ[1];
                    //          " per tutti i connettori "

                    Fv_k = n1 * Fzrk_H;

                    // Fz,Rk,down (chiodatura parziale 
                    Fv_d = this.kH1[1] * Faxk_H;
                    As = 1.0 / Math.Sqrt(1.0 / Math.Pow(Fv_k, 2.0) + 1.0 / Math.Pow(Fv_d, 2.0));
                    Fzrk_down[1] = Math.Min(Fzrk_down[1], As);
                    Fzrk_down[3] = Fzrk_down[1];


                    // Fz,Rk,up
                    Fv_d = this.kH2[0] * Faxk_H;
                    As = 1.0 / Math.Sqrt(1.0 / Math.Pow(Fv_k, 2.0) + 1.0 / Math.Pow(Fv_d, 2.0));
                    Fzrk_up[1] = Math.Min(Fzrk_up[1], As);
                    Fzrk_up[3] = Fzrk_up[1];
                }


                // Hand-assigned negative values replace the computed ones.
                for (int i = 0; i < 4; i++)
                {
                    if (Fzrk_down_old[i] < 0) Fzrk_down[i] = Fzrk_down_old[i];
                    if (Flatrk_old[i] < 0) Flatrk[i] = Flatrk_old[i];
                    if (Fzrk_up_old[i] < 0) Fzrk_up[i] = Fzrk_up_old[i];
                }
            }
            catch (Exception e)
            {
              
            }
            return elenco_errori;
            
        }
        /// <summary>
        /// Returns {lowest, highest} height of the first wing hole group, shifted by the plate's
        /// Pins[1], or {0, H} when the plate, group or holes are missing. The upper value starts at
        /// H, so it never falls below H: holes at 90 and 30 with H 120 and Pins[1] 0 give {30,
        /// 120}.
        /// </summary>
        public double[] foratura_H_zmin_zmax()
        {
            // cerca il minimo ed il massimo delle quote degli elementi (fori) dell'aletta sulla trave portante
            double[] arrQuote;
            clPiastra piastra;
            clForatura forabolt;

            arrQuote = new double[] {0.0, H };
            piastra = clFunctionsGen.func_find_piastra("tag-aletta", 0 , ref this.bloccoP.piastre);
            if (piastra == null) return arrQuote;
            if (piastra.Forature.Count == 0) return arrQuote;
            forabolt = piastra.Forature[0];
            if (forabolt.Fori.Count == 0) return arrQuote;
            int i;
            double val = piastra.Pins[1];
            i = 0;
            foreach (clForo foro in forabolt.Fori)
            {

                // The first hole sets only the lower value; later holes update both bounds.
                if (i == 0)
                {
                    arrQuote[0] = val + foro.Pin[1];
                    arrQuote[1] = arrQuote[1];
                    i++;

                }
                else
                {
                    arrQuote[0] = Math.Min(arrQuote[0], val + foro.Pin[1]);
                    arrQuote[1] = Math.Max(arrQuote[1], val + foro.Pin[1]);
                }
            }


           return arrQuote;

        }

        /// <summary>
        /// Computes kH from the wing holes for hangers without catalog values. For each hole at
        /// height y, one distance is y - soglia_ondulata and the other is H - y - minaper, both
        /// floored at 0. Each kH is 2·Σd²/(largest d·eJ0[1]); slots 0 and 1 take the first result,
        /// slots 2 and 3 the second. Example: H 120, traveJ_h 200, holes at 90 and 30, eJ0[1] 50
        /// give minaper -70, distances 80 and 20 and 100 and 160, and results 3.4 and 8.9.
        /// </summary>
        public double[] kH1_calcolata()
        {
            double[] arr = new double[4] { 0, 0, 0, 0 };
            // funzioni accessorie per scarpe che non hanno kH definito a catalogo
            // se il valore lungo l'est e' minore del valore dei fori piu' a nord o est:
            // kH = 2 * Sum[i_i ^2] / (max(z_i) * eJ0)
            // se il valore lungo il nord o est e' maggiore del valore dei fori piu' a nord o est:
            // kH = 2 * Sum[(max(z_i)-z_i) ^2] / ((max(z_i)-min(z_i)) * eJ0)
            double beta;
            double soglia_ondulata = 10;
            double minaper = 0;
            clPiastra piastraz;
            clForatura forati;
            piastraz = clFunctionsGen.func_find_piastra("tag-aletta", 0, ref this.bloccoP.piastre);
            // Returns all zeros when the wing plate or its holes are missing or eJ0[1] is 0.
            if (piastraz == null) return arr;
            if (eJ0[1] == 0) return arr;
            if (piastraz.Forature.Count == 0) return arr;
            forati = piastraz.Forature[0];
            if (forati.Fori.Count == 0) return arr;

            double val1, val2, val;
            double ki_max;
            val = 0.0;

            // trovo la quota minima e massima
            val1 = 0; val2 = 0; ki_max = 0; double ki_min = 0;
            double distz_est, distz_nord;
            double minz_arr = H, maxz_arr = H;
            // minaper is 0 unless the carried beam is more than 10 taller than the hanger; it is
            // then negative and lengthens every second distance.
            minaper = System.Math.Min(0.0, H - traveJ_h + 10.0);


            foreach (clForo foro in forati.Fori)
            {
                //  punto sulla trave
                if (foro.Pin[1] < 0) return arr;
                // Any hole outside 0 to H aborts with all zeros.
                if (foro.Pin[1] > (H)) return arr;
                distz_est = H - foro.Pin[1] - minaper;
                distz_nord = foro.Pin[1] - soglia_ondulata;
                if (distz_est < 0) distz_est = 0.0;
                if (distz_nord < 0) distz_nord = 0.0;
                // distanza est
                if (distz_nord > ki_max) ki_max = distz_nord;
                if(distz_nord < minz_arr) minz_arr = distz_nord;

                val = distz_nord * distz_nord; val1 = val1 + val;
                // distanza ovest
                if (distz_est > ki_min) ki_min = distz_est;
                if (distz_est < maxz_arr) maxz_arr = distz_est;
                val = distz_est * distz_est; val2 = val2 + val;
            }
            // A zero largest distance or a non-positive eJ0[1] gives 0 instead of the quotient.
            beta = 2.0 * val1 / (ki_max * eJ0[1]);
            if (ki_max * eJ0[1] <= 0) beta = 0;
            arr[0] = beta; arr[1] = beta;
            beta = 2.0 * val2 / (ki_min * eJ0[1]);
            if (ki_min * eJ0[1] <= 0) beta = 0;
            arr[2] = beta;
            arr[3] = beta;
            return arr;
        }

        /// <summary>
        /// Rebuilds the user type's J-plate holes and derives what calcola_resistenza needs: PgJ,
        /// YgH, IpH, B, and eJ0, eJ90, eH, e1, e2, kH1 and kH2 at the total-nailing slot. It also
        /// forces total nailing, s of at least 2, 1 to 3 rows and an even count for non-bolts. It
        /// returns early with a message on the first missing plate, hole group or beam size, after
        /// the arrays are already zeroed. It needs the wing and J plates as imposta_piastre builds
        /// them.
        /// </summary>
        public List<string> parametri_geometrici_custom()
        {
            List<string> elenco_errori = new List<string>();
            double val;

            int n;
            double vt = 0.0;
            double xmax, ymax, ymin;
            int n0;


            kH1 = new double[] { 0, 0 };
            kH2 = new double[] { 0, 0 };
            eJ0 = new double[] { 0, 0 };
            eJ90 = new double[] { 0, 0 };
            eH = new double[] { 0, 0 };
            e1 = new double[] { 0, 0 };
            e2 = new double[] { 0, 0 };
            // Custom hangers are computed with total nailing only, so a partial setting is
            // switched and reported.
            if (chiodatura_totale == 0)
            {

                elenco_errori.Add("Per le scarpe tipo custom è ammessa solo la chiodatura totale");
                this.chiodatura_totale = 1;
            }
            clPiastra aletta = clFunctionsGen.func_find_piastra("tag-aletta", 0, ref this.bloccoP.piastre);
            if (aletta == null)
            {
                elenco_errori.Add("Dati aletta mancanti");
                return elenco_errori;
            }


            /** QUESTO DEVE ASSOLUTAMENTE RESTARE PERCHE' L'ALETTA POSTERIORE NON DEVE AVERE I CONNETTORI PER L'ANCORAGGIO DEL PALETTO
             *  L'ALETTA ANTERIORE (LATO ESTERNO) DEVE AVERE I CONNETTORI PER ANCORAGGIO PALETTO**/
            if (aletta.Forature.Count < 2)
            {
                elenco_errori.Add("Dati aletta mancanti (forature)");
                return elenco_errori;
            }
            // Group 0 holds the connector holes and group 1 the anchor holes. Beam to beam needs
            // the first group filled, while wall connections need the second.
            clForatura alettaForatura1 = aletta.Forature[0];
            if (alettaForatura1.Fori.Count == 0 && tipo_collegamento == 0)
            {
                elenco_errori.Add("Dati aletta mancanti (fori)");
                return elenco_errori;
            }
            if (alettaForatura1 == null)
            {
                elenco_errori.Add("Dati aletta mancanti (foratura connettori)");
                return elenco_errori;
            }
            clForatura alettaForatura2 = aletta.Forature[1];
            if (alettaForatura2 == null)
            {
                elenco_errori.Add("Dati aletta mancanti (fori ancoranti)");
                return elenco_errori;
            }
            if (alettaForatura2.Fori.Count == 0 && tipo_collegamento == 1)
            {
                elenco_errori.Add("Dati aletta mancanti (foratura ancoranti)");
                return elenco_errori;
            }
            clPiastra piastra = clFunctionsGen.func_find_piastra("tag-piastraJ", 0, ref this.bloccoP.piastre);

            if (piastra == null)
            {

                elenco_errori.Add("Dati piastra trave portata");
                return elenco_errori;
            }
            if (piastra.Forature.Count < 1)
            {
                elenco_errori.Add("Dati piastra J mancanti (forature)");
                return elenco_errori;
            }
            clForatura piastraForatura1 = piastra.Forature[0];
            if (piastraForatura1.Fori.Count == 0)
            {
                elenco_errori.Add("Dati piastra J mancanti (fori)");
                return elenco_errori;
            }

            if (this.connettore_portata == null)
            {
                
                elenco_errori.Add("Dati connettore portata (J) Mmancanti");
                return elenco_errori;
            }
            if (connettore_portata.foratura == null)
            {
                
                elenco_errori.Add("Dati foratura connettore portata (J) mancanti");
                return elenco_errori;
            }
            if (connettore_portata.foratura.dist_lato_trasv == 0)
            {
                
                elenco_errori.Add("Dati foratura connettore portata (J) mancanti");
                return elenco_errori;
            }
            if (traveH_b <= 0 && tipo_collegamento == 0)
            {
                
                elenco_errori.Add("Dati trave portante mancanti (b)");
                return elenco_errori;
            }
            if (traveH_h <= 0 && tipo_collegamento == 0)
            {
                elenco_errori.Add("Dati trave portante mancanti (h)");
                return elenco_errori;
            }
            if (this.traveJ_b <= 0)
            {
                
                elenco_errori.Add("Dati trave portata mancanti (b)");
                return elenco_errori;
            }
            if (traveJ_h <= 0)
            {
                elenco_errori.Add("Dati trave portata mancanti (h)");
                
                return elenco_errori;
            }
            // A thickness below 2 is raised to 2 and reported, without stopping.
            if (s < 2)
            {
                elenco_errori.Add("Spessore inferiore al minimo : verrà assunto s = 2 mm");
                this.s = 2;
            }
            if (traveJ_h <= 0)
            {
                elenco_errori.Add("Dati trave portata mancanti (h)");
                return elenco_errori;
            }
            // The hanger may not be taller than either beam.
            if (traveJ_h < H)
            {
                elenco_errori.Add("altezza eccessiva della scarpa rispetto alla trave portata (h)");
                return elenco_errori;
            }
            if (traveH_h < H)
            {
                elenco_errori.Add("altezza eccessiva della scarpa rispetto alla trave portante (h)");
                return elenco_errori;
            }

            piastraForatura1.d = this.connettore_portata.d;

               // The hole diameter is the connector diameter, 1 larger for the connector types
               // listed, so d 4 on a type-6 connector gives a 5 mm hole.
               if (connettore_portata.tipo == 1 || connettore_portata.tipo == 6 || connettore_portante.tipo == 0) piastraForatura1.d = piastraForatura1.d + 1;
                // rod e chiodi anker prevedono un foro maggiorato di un mm
                // rod e chiodi griffati prevedono un foro maggiorato di un mm 

      
            connettore_portata.foratura.d = piastraForatura1.d;

            // Longitudinal rows are kept between 1 and 3, the number of columns the hole loops
            // below can place.
            if (connettore_portata.foratura.numero_file_long < 1) connettore_portata.foratura.numero_file_long = 1;
            if (connettore_portata.foratura.numero_file_long > 3) connettore_portata.foratura.numero_file_long = 3;

           // For non-bolts the total count is at least 2 and rounded up to even, so 7 becomes 8.
           if (connettore_n_sec[1] < 2 && !this.connettore_portata.is_tipo_bullone()) connettore_n_sec[1] = 2;
            
            if (!this.connettore_portata.is_tipo_bullone()) connettore_n_sec[1] = connettore_n_sec[1] + clFunctionsGen.func_is_dispari(connettore_n_sec[1]);
          
            
            // User type: holes per column are the count divided by the rows (integer division),
            // halved for nails and floored. Example: 12 nails in 2 rows give 3 per column, X1 = X2
            // = 3, and the count is rebuilt as 2·(3 + 3) = 12. With 2 rows and an odd count, X1
            // gets one extra hole and file_uguali becomes 0, so 5 bolts give X1 3 and X2 2.
            if (tipon == 0)
            {
                val = this.connettore_n_sec[1] / connettore_portata.foratura.numero_file_long;
                if (connettore_portata.is_tipo_chiodo()) val = val / 2;
                val = Math.Floor(val);
                this.connettore_portata.foratura.numero_file_trasv = (int)val;
                X1 = (int)val;
                X2 = 0;
                X3 = 0;
                if (connettore_portata.foratura.numero_file_long > 1) X2 = (int)val;
                if (connettore_portata.foratura.numero_file_long > 2) X3 = (int)val;

                connettore_portata.foratura.file_uguali = 1;
                if (connettore_portata.foratura.numero_file_long == 2 && clFunctionsGen.func_is_dispari(this.connettore_n_sec[1]) == 1)
                {
                    X1 = X1 + 1;
                    connettore_portata.foratura.file_uguali = 0;
                }
                connettore_n_sec[1] = X1 + X2 + X3;
                if (connettore_portata.is_tipo_chiodo())
                {
                    connettore_n_sec[1] = 2 * connettore_n_sec[1];
                }
                // Partial and total counts are made equal.
                connettore_n_sec[0] = connettore_n_sec[1];
               
                connettore_portata.foratura.numero_file_trasv = X1;
                // Plate holes are the count, halved when is_tipo_vite() returns 1.
                piastraForatura1.numero_fori = connettore_n_sec[1] / (1 + connettore_portata.is_tipo_vite());
                piastraForatura1.numero_file_trasv = connettore_portata.foratura.numero_file_trasv;

              
                piastraForatura1.numero_file_long = connettore_portata.foratura.numero_file_long;
                piastraForatura1.sfalsamento_file = connettore_portata.foratura.sfalsamento_file;
                piastraForatura1.passo_trasv = connettore_portata.dist_a1;
            }
            // correggo le forature lato secondaria e in piastra
            connettore_portata.foratura.numero_file_trasv = piastraForatura1.numero_file_trasv;
            // Plate and connector data are made consistent in both directions: counts go from the
            // plate to the connector, edge distances and pitches from the connector to the plate.
            connettore_portata.foratura.numero_file_long = piastraForatura1.numero_file_long;
            connettore_portata.foratura.numero_fori = piastraForatura1.numero_fori;
            piastraForatura1.dist_lato_long = connettore_portata.foratura.dist_lato_long;
            piastraForatura1.dist_lato_trasv = connettore_portata.foratura.dist_lato_trasv;
                       
            connettore_portata.dist_a1 = connettore_portata.foratura.passo_long;
            connettore_portata.dist_a2 = connettore_portata.foratura.passo_trasv;
            piastraForatura1.passo_long = connettore_portata.foratura.passo_long;
            piastraForatura1.passo_trasv = connettore_portata.foratura.passo_trasv;

            // Holes are regenerated from X1..X3, so any holes placed earlier on this group are
            // discarded.
            piastraForatura1.Fori.Clear(); // cancello fori presenti in piastra


            // 999 serves as a large starting value so that the minimum over the holes replaces it.
            connettore_portata.dist_a4 = 999.0;  // distanza dal bordo superiore della trave portata
            connettore_portata.dist_a3 = 999.0;

            // Column c (0, 1, 2) sits at dist_lato_long + c·passo_trasv, with holes going down by
            // passo_long from H - dist_lato_trasv. sfalsamento_file 1 lowers columns 0 and 2 by
            // half a pitch, and 2 lowers column 1.
            for (int i = 0; i < X1; i++)
            {
                clForo fora = new clForo();
                fora.numero = (piastraForatura1.Fori.Count + 1);
                fora.d = piastraForatura1.d;
                fora.Pin = new double[] { piastraForatura1.dist_lato_long, this.H - piastraForatura1.dist_lato_trasv - i * piastraForatura1.passo_long } ;
                if (piastraForatura1.sfalsamento_file == 1) fora.Pin[1] = fora.Pin[1] - piastraForatura1.passo_long / 2;
                piastraForatura1.Fori.Add(fora);
            }
            for (int i = 0; i < X2 ; i++)
            {
                clForo fora = new clForo();
                fora.numero = (piastraForatura1.Fori.Count + 1);
                fora.d = piastraForatura1.d;
                fora.Pin = new double[] { piastraForatura1.dist_lato_long + piastraForatura1.passo_trasv, 
                                          this.H - piastraForatura1.dist_lato_trasv - i * piastraForatura1.passo_long };

                if (piastraForatura1.sfalsamento_file == 2)  fora.Pin[1] = fora.Pin[1] - piastraForatura1.passo_long / 2;
                piastraForatura1.Fori.Add(fora);
            }
            for (int i = 0; i < X3; i++)
            {
                clForo fora = new clForo();
                fora.numero = (piastraForatura1.Fori.Count + 1);
                fora.d = piastraForatura1.d;
                fora.Pin = new double[] { piastraForatura1.dist_lato_long + 2.0 * piastraForatura1.passo_trasv, 
                                          this.H - piastraForatura1.dist_lato_trasv - i * piastraForatura1.passo_long };
                if (piastraForatura1.sfalsamento_file == 1) fora.Pin[1] = fora.Pin[1] - piastraForatura1.passo_long / 2;
                piastraForatura1.Fori.Add(fora);
                
            }
            xmax = 0.0;
            ymax = 999.0;
            ymin = 0.0;


            // xmax collects the largest x, while ymax (starting at 999) ends as the lowest hole
            // and ymin (starting at 0) as the highest. dist_a4 is the smallest of each hole's y
            // and traveJ_h - y, and dist_a3 is the smallest x.
            foreach (clForo fora in piastraForatura1.Fori)
            {
                if (fora.Pin[0] > xmax) xmax = fora.Pin[0];
                if (fora.Pin[1] < ymax) ymax = fora.Pin[1];
                if (fora.Pin[1] > ymin) ymin = fora.Pin[1];

                //distanze dai bordi
                this.connettore_portata.dist_a4 = Math.Min(this.traveJ_h - fora.Pin[1], connettore_portata.dist_a4);
                this.connettore_portata.dist_a4 = Math.Min(fora.Pin[1], connettore_portata.dist_a4);
                this.connettore_portata.dist_a3 = Math.Min(fora.Pin[0] , connettore_portata.dist_a3);
            }
            this.chiodo_Hin = ymax; // distanza dall'intradosso superiore dell'aletta del primo connettore all'estradosso superiore della trave portata




            double Hrid = ymin; // distanza dal bordo inferiore della trave portata del primo connettore lato ali esterne

            double Hla = this.H;
            double Hla2 = this.La;
            double Ba = xmax; // distanza dal punto centrale dell'aletta del primo connettore a quello piu' distanto

            // B is taken from the carried beam width, so later geometry and the f0 term in
            // calcola_resistenza use that width.
            this.B = this.traveJ_b;
            val = 0.0;
            n0 = 0;

                   // baricentro sistema di connettori GJ (lato J)

            
            val = 0;
            n0 = 0;
            n = 0;
            // Centroid of the holes inside 0 to H with x ≥ 0; eJ0[1] takes the same mean x.
            // Dividing a double by an int zero gives NaN or infinity rather than an exception, and
            // the n == 0 checks then set 0.
            foreach (clForo fora in piastraForatura1.Fori)
            {
                if (fora.Pin[1] >= 0 && fora.Pin[1] <= this.H)
                {
                    if (fora.Pin[0] >= 0)
                    {
                        val = val + fora.Pin[0];
                        vt = vt + fora.Pin[1];
                        n++;
                    }
                }
            }
            this.PgJ[0] = val / n;
            if (n == 0) this.PgJ[0] = 0;
            this.PgJ[1] = vt / n;
            if (n == 0) this.PgJ[1] = 0;

            // connettori in asse con le ali della scarpa per la connessione del carico h
            this.eJ0[0] = 0; this.eJ0[1] = val / n;
            if (n == 0) this.eJ0[1] = 0.0;



            // baricentro sistema di connettori lato H
            xmax = 0;
            ymax = 0;
            n = 0;
            IpH = 0;
            YgH = 0;
            n = 0;
            val = 0;
            vt = 0;
            double te = 0;
            double ts = 0;
            n = 0;
            // Only wing holes with 0 ≤ x ≤ alette_B and y ≤ H count, here and in the sums below.
            foreach (clForo fora in aletta.Forature[0].Fori)
            {
                // ali esterne
                if (fora.Pin[1] <= H && fora.Pin[0] >= 0 && fora.Pin[0] <= this.alette_B)
                {
                    ymax = fora.Pin[1];
                    n++;
                    val = val + ymax;
                }

            }
            YgH = val / n;
            if (n == 0) YgH = 0;

            // momento polare del sistema di connettori lato H
            n = 0;

            {
                double hmax = 0;
                double hmin = H;
                double temp;
                double toty = 0;
                // IpH = 2·Σ(x + B/2)² + 2·Σ(y - YgH)². Example: holes at (10, 90) and (10, 30)
                // with B 100 give YgH 60, sums of 7200 and 1800, and IpH 18000.
                foreach (clForo fora in aletta.Forature[0].Fori)
                {
                    // ali esterne
                    if (fora.Pin[1] <= H && fora.Pin[0] >= 0 && fora.Pin[0] <= this.alette_B)
                    {
                        xmax = fora.Pin[0] + this.B / 2.0;
                        ymax = fora.Pin[1] - YgH;
                        n++;
                        te = te + Math.Pow(xmax, 2.0);
                        ts = ts + Math.Pow(ymax, 2.0);
                        if (fora.Pin[0] > toty) toty = fora.Pin[0];
                        if (fora.Pin[1] > hmax) hmax = fora.Pin[1];
                        if (fora.Pin[1] < hmin) hmin = fora.Pin[1];
                    }

                }
                IpH = 2.0 * te + 2.0 * ts;

                // eJ90[1], eH[1], e1[1] and e2[1] fill only the total-nailing slot. Continuing the
                // example with traveJ_b 100 and traveJ_h 200: h 60, l 120, eH 140, e1 600 and e2
                // 300. A zero h or l gives 0.
                eJ90[1] = this.traveJ_h - PgJ[1];

                temp = toty;
                double h = hmax - hmin;
                double l = this.traveJ_b + 2.0 * temp;
                double ht = this.traveJ_h - YgH;
                eH[1] = ht;
                e1[1] = 2.0 * IpH / (h);
                if (h <= 0) e1[1] = 0;
                e2[1] = 2.0 * IpH / l;
                if (l <= 0) e2[1] = 0.0;

                // kH1 takes the first value from kH1_calcolata (slot 1) and kH2 the second (slot
                // 3), and both leave the partial slot at 0.
                double[] arrVal = kH1_calcolata();
                kH1 = new double[] { 0, arrVal[1] };
                kH2 = new double[] { 0, arrVal[3] };

                n0 = connettore_n_sec[1] / 2;
                return elenco_errori;
            }
        }


        /// <summary>
        /// Loads geometry, connector counts, hole layout, anchor data, archive resistances and the
        /// kH and lever-arm arrays from xData for a catalog type. A missing optional node adds a
        /// message and keeps the current value. Missing Data_calc or geometry, or fewer than two
        /// kH1, kH2, eJ0, e1 or e2 nodes, stop with a message. Exceptions end the reading silently
        /// and keep whatever was already read.
        /// </summary>
        public List<string> read_from_xData()
        {
            // lettura dati dal database degli angolari
            List<string> elenco_errori = new List<string>();
            double val;
            int ival;
            string tipo = this.tipo(0);

            if (this.xData == null)
            {
                elenco_errori.Add("Impossibile caricare i dati della scarpa dall'archivio: err DT01");
                return elenco_errori;
            }
            try
            {
                XmlNode xnData, xngeometry, xnnails;
                xnData = xData.SelectSingleNode("Data_calc");
                xngeometry = xData.SelectSingleNode("geometry");
                xnnails = xData.SelectSingleNode("nails");
                if (xnData == null)
                {
                    elenco_errori.Add("Impossibile caricare i dati della scarpa:\n dati di calcolo mancanti");
                    return elenco_errori;
                }
                if (xngeometry == null)
                {
                    elenco_errori.Add("Impossibile caricare i dati della scarpa:\n dati della geometria mancanti");
                    return elenco_errori;
                }
                // Without an s node the thickness follows tipon: 1.5 for 1, 2.0 for 2 and 3, and
                // 2.5 for 4 and 5; other types keep their value.
                XmlNode xn = xngeometry.SelectSingleNode("s"); // spessore piastra
                if (xn == null)
                {
                    if (this.tipon == 1) s = 1.5;
                    if (this.tipon == 2) s = 2.0; // 03 
                    if (this.tipon == 3) s = 2.0; // 03  I
                    if (this.tipon == 4) s = 2.5; // 04 
                    if (this.tipon == 5) s = 2.5; // 04 I 
                }
                else s = clFunctionsGen.func_converti_string_to_db(xn.InnerText);

                // B and H come from Data_calc, and the current values stay when those nodes are
                // absent.
                xn = xnData.SelectSingleNode("B"); // larghezza della scarpa
                if(xn!=null)
                   B = clFunctionsGen.func_converti_string_to_db( xn.InnerText);

                xn = xnData.SelectSingleNode("H"); // altezza della scarpa
                if (xn != null) H = clFunctionsGen.func_converti_string_to_db(xn.InnerText);

                // D gives La; a missing node is reported and La is kept.
                xn = xngeometry.SelectSingleNode("D"); // profondita di appoggio
                if (xn == null)
                {
                    elenco_errori.Add("Impossibile leggere la profondità di appoggio del componente");
                }
                else La = clFunctionsGen.func_converti_string_to_db(xn.InnerText);

                // L1 = La - F, at least 0, and h1 = La - L1, so D 80 and F 30 give L1 50 and h1
                // 30. Type 1 adds s to both L1 and La, which leaves h1 unchanged.
                xn = xngeometry.SelectSingleNode("F"); // quota F
                if (xn == null)
                {
                    elenco_errori.Add("Impossibile leggere la grandezza L1 del componente");
                }
                else
                {
                    val = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
                    L1 = Math.Max(0, La - val);
                }

                if (tipon == 1)
                {
                    L1 = L1 + s;
                    La = La + s;
                }
                h1 = La - L1;
                alette_lato = 1;
                // Inside wings are recognised by " i" in the lower-cased short name, as in "04
                // kombi I"; other types keep 1.
                if (tipo.ToLower().Contains(" i")) alette_lato = 0;
                xn = xngeometry.SelectSingleNode("C"); // B alette
                if (xn == null)
                {
                    elenco_errori.Add("Impossibile leggere la larghezza delle alette del componente");
                }
                else alette_B = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
               
                alette_smussatura = 45;
                if (tipo.StartsWith("05")) alette_smussatura = 0;

                // The carried-beam height range is derived from H rather than read from the
                // archive.
                trave_secondaria_H_min_max[0] = this.H + 20;
                trave_secondaria_H_min_max[1] = this.H * 1.5;
                xn = xData.SelectSingleNode("geometria_travi/trave_principale_B_min_1");
                if (xn != null) this.trave_principale_Bmin_lati[0] = clFunctionsGen.func_converti_string_to_db(xn.InnerText);

                xn = xData.SelectSingleNode("geometria_travi/trave_principale_B_min_2");
                if(xn!=null)
                   trave_principale_Bmin_lati[1] = clFunctionsGen.func_converti_string_to_db(xn.InnerText);

                // The first nH node fills both counts, and a second node, if present, replaces the
                // partial count. write_xData writes the total count first and the partial count
                // second.
                XmlNodeList xnLs = xnData.SelectNodes("nH"); // connettori trave principale
                if (xnLs != null)
                {
                    if (xnLs.Count > 0)
                    {
                        ival = clFunctionsGen.func_converti_string_to_int(xnLs[0].InnerText);
                        connettore_n_princ[0] = ival;
                        connettore_n_princ[1] = ival;
                    }
                    if (xnLs.Count > 1)
                    {
                        ival = clFunctionsGen.func_converti_string_to_int(xnLs[1].InnerText);
                        connettore_n_princ[0] = ival;
                    }
                }

                // The same rule applies to nJ on the carried-beam side.
                xnLs = xnData.SelectNodes("nJ"); // connettori trave secondaria
                if (xnLs != null)
                {
                    if (xnLs.Count > 0)
                    {
                        ival = clFunctionsGen.func_converti_string_to_int(xnLs[0].InnerText);
                        connettore_n_sec[1] = ival;
                        connettore_n_sec[0] = ival;
                    }
                    if (xnLs.Count > 1)
                    {
                        ival = clFunctionsGen.func_converti_string_to_int(xnLs[1].InnerText);
                        connettore_n_sec[0] = ival;
                    }
                }

                // nb sets the anchor counts for both nailing cases.
                xn = xngeometry.SelectSingleNode("nb"); // 04 ND 03 AD
                if(xn!=null)
                {
                    connettore_n_princ[2] = clFunctionsGen.func_converti_string_to_int(xn.InnerText);
                    connettore_n_princ[3] = connettore_n_princ[2];
                }

              


                // Catalog types get a fixed hole layout: two rows on the carrying side (one for
                // the type name shown), one row on the J side (two for "05" types), and 5 mm
                // holes.
                connettore_portante.foratura.numero_file_long = 2;
                if (tipo == "04 I schmal") connettore_portante.foratura.numero_file_long = 1;
           
                connettore_portata.foratura.numero_file_long = 1;
                if (tipo.StartsWith("05")) connettore_portata.foratura.numero_file_long = 2;

                connettore_portata.foratura.d = 5;
                connettore_portante.foratura.d = 5;


                xn = xngeometry.SelectSingleNode("eJ1");
                if (xn == null) elenco_errori.Add("Impossibile leggere la distanza eJ1");
                else
                {
                    val = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
                    connettore_portata.foratura.dist_lato_trasv = val;
                }
                // eJ2 falls back to an n3 node when absent.
                xn = xngeometry.SelectSingleNode("eJ2"); //ND 03 AD
                if (xn == null) xn = xngeometry.SelectSingleNode("n3");
                if (xn == null) elenco_errori.Add("Impossibile leggere la distanza eJ2");
                else
                {
                    val = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
                    connettore_portata.foratura.dist_lato_long = val;
                }
                // pJ1 sets both the connector's dist_a1 and the hole group's longitudinal pitch.
                xn = xngeometry.SelectSingleNode("pJ1"); // passo fori longitudinale scarpa lato trave portata grande
                if (xn == null) elenco_errori.Add("Impossibile leggere il passo fori longitud.");
                else
                {
                    val = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
                    connettore_portata.dist_a1 = val;
                    connettore_portata.foratura.passo_long = val;
                }
                // A missing transverse pitch reuses the longitudinal one.
                xn = xngeometry.SelectSingleNode("pJ2"); // passo fori trasversale scarpa lato trave portata piccola
                val = 0;
                if (xn == null)
                {
                    elenco_errori.Add("Impossibile leggere il passo fori trasversale");
                    val = connettore_portata.foratura.passo_long;
                }
                else val = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
                connettore_portata.dist_a2 = val;
                connettore_portata.foratura.passo_trasv = val;

                xn = xngeometry.SelectSingleNode("eH1");  // alette esterne
                if (xn == null) elenco_errori.Add("Impossibile leggere la distanza eH1");
                else
                {
                    val = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
                    connettore_portante.foratura.dist_lato_trasv = val;
                }
                xn = xngeometry.SelectSingleNode("eH2");  // alette esterne     // ND 03 AD
                // A missing eH2 reuses eH1.
                if (xn == null)
                {
                    elenco_errori.Add("Impossibile leggere la distanza eH2");
                    connettore_portante.foratura.dist_lato_long = connettore_portante.foratura.dist_lato_trasv;
                }
                else
                {
                    val = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
                    connettore_portante.foratura.dist_lato_long = val;
                }
                xn = xngeometry.SelectSingleNode("pH1"); // passo fori longitudinale scarpa lato trave portante (alette esterne)
                if (xn == null) elenco_errori.Add("Impossibile leggere il passo fori longitud.");
                else
                {
                    val = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
                    connettore_portante.dist_a1 = val;
                    connettore_portante.foratura.passo_long = val;
                }
                xn = xngeometry.SelectSingleNode("pH2"); // passo fori trasversale scarpa lato trave portante (alette esterne)
                // A missing pH2 copies dist_a1 into dist_a2 and leaves foratura.passo_trasv as it
                // was.
                if (xn == null)
                {
                    elenco_errori.Add("Impossibile leggere il passo fori trasversale");
                    connettore_portante.dist_a2 = connettore_portante.dist_a1;
                }
                else
                {
                    val = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
                    connettore_portante.dist_a2 = val;
                    connettore_portante.foratura.passo_trasv = val;
                }
                // The stagger defaults to 1, and only 1 or 2 are accepted from the archive.
                xn = xngeometry.SelectSingleNode("sfH"); // sfalsamento file scarpa lato trave portante (alette esterne)
                connettore_portante.foratura.sfalsamento_file = 1;
                if (xn != null)
                {
                    ival = clFunctionsGen.func_converti_string_to_int(xn.InnerText);
                    if (ival > 0 && ival < 3) connettore_portante.foratura.sfalsamento_file = ival;
                }

                // X1..X3 are reset to 0 and set only from positive archive values.
                xn = xngeometry.SelectSingleNode("X1"); // numero di fori lato scarpa piccola (piastra sotto ali anteriori)
                X1 = 0;
                if (xn != null)
                {
                    ival = clFunctionsGen.func_converti_string_to_int(xn.InnerText);
                    if (ival > 0) X1 = ival;
                }

                xn = xngeometry.SelectSingleNode("X2"); // numero di fori lato scarpa piccola (piastra sotto ali anteriori)
                X2 = 0;
                if (xn != null)
                {
                    ival = clFunctionsGen.func_converti_string_to_int(xn.InnerText);
                    if (ival > 0) X2 = ival;
                }

                xn = xngeometry.SelectSingleNode("X3"); // numero di fori lato scarpa piccola (piastra sotto ali anteriori)
                X3 = 0;
                if (xn != null)
                {
                    ival = clFunctionsGen.func_converti_string_to_int(xn.InnerText);
                    if (ival > 0) X3 = ival;
                }





                //foratura aletta lato esterno ancoraggio
                //  db
                xn = xngeometry.SelectSingleNode("db"); // db
                if (xn == null) elenco_errori.Add("Impossibile leggere il valore db");
                else
                {
                    val = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
                }
                xn = xngeometry.SelectSingleNode("e1b");  // ND 03 AD
                if (xn == null) elenco_errori.Add("Impossibile leggere la distanza e1b");
                else
                {
                    val = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
                    ancoraggio.tirafondi_dbordo_Y = val;
                }
                xn = xngeometry.SelectSingleNode("e2b");
                if (xn == null) elenco_errori.Add("Impossibile leggere la distanza e2b");
                else
                {
                    val = clFunctionsGen.func_converti_string_to_db(xn.InnerText);
                    ancoraggio.tirafondi_dbordo_X = val;
                }
                // Only the part of pb before the first '-' is used, so "60-80" gives 60.
                xn = xngeometry.SelectSingleNode("pb");
                if (xn == null) elenco_errori.Add("Impossibile leggere la distanza pb");
                else
                {
                    string[] Fs22 = xn.InnerText.Split('-');
                    val = clFunctionsGen.func_converti_string_to_db(Fs22[0]);
                    ancoraggio.tirafondi_passo_Y = val;
                }
                // Anchors per column are half of n_princ[2] by integer division, in two columns,
                // so 5 gives 2 per column and 4 in all.
                ancoraggio.tirafondi_numero_Y = connettore_n_princ[2] / 2;
                ancoraggio.tirafondi_numero_X = 2;
                ancoraggio.tirafondi_numero = 2 * ancoraggio.tirafondi_numero_Y;

                // The connettori node is expected to hold exactly two children. Any other count
                // adds a message, and at most the first two are read.
                xn = xData.SelectSingleNode("connettori"); // ND 03 AD
                if (xn != null)
                {
                    if (xn.SelectNodes("connettore").Count != 2)
                    {
                        elenco_errori.Add("Impossibile leggere i dati di alcuni connettori della scarpa");
                    }

                    if (xn.SelectNodes("connettore").Count > 0)
                    {
                       
                        XmlNode xn1 = xn.SelectNodes("connettore")[0].SelectSingleNode("designazione");
                       
                        if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati del primo connettore (designazione) del componente");
                        else
                        {
                            connettore_designazione[0] = xn1.InnerText;
                        }

                        xn1 = xn.SelectNodes("connettore")[0].SelectSingleNode("d");
                        if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati del primo connettore (d) del componente");
                        else
                        {
                            connettore_diametri[0] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                        }
                        xn1 = xn.SelectNodes("connettore")[0].SelectSingleNode("L");
                        if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati del primo connettore (L) del componente");
                        else
                        {
                            connettore_L[0] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                        }
                        xn1 = xn.SelectNodes("connettore")[0].SelectSingleNode("tipo");
                        if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati del primo connettore (tipo) del componente");
                        else
                        {
                            connettore_tipi[0] = xn1.InnerText;
                        }
                    }
                    if (xn.SelectNodes("connettore").Count > 1)
                    {
                        XmlNode xn1 = xn.SelectNodes("connettore")[1].SelectSingleNode("designazione");

                        if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati del primo connettore (designazione) del componente");
                        else
                        {
                            connettore_designazione[1] = xn1.InnerText;
                        }

                        xn1 = xn.SelectNodes("connettore")[1].SelectSingleNode("d");
                        if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati del primo connettore (d) del componente");
                        else
                        {
                            connettore_diametri[1] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                        }
                        xn1 = xn.SelectNodes("connettore")[1].SelectSingleNode("L");
                        if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati del primo connettore (L) del componente");
                        else
                        {
                            connettore_L[1] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                        }
                        xn1 = xn.SelectNodes("connettore")[1].SelectSingleNode("tipo");
                        if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati del primo connettore (tipo) del componente");
                        else
                        {
                            connettore_tipi[1] = xn1.InnerText;
                        }
                    }

                }

                // Archive resistances fill the four slots in this order: ll partial, ll total, lca
                // partial, lca total.
                xn = xData.SelectSingleNode("resistenza");  // ND 03 AD
                if (xn != null)
                {


                    XmlNode xn1 = xn.SelectSingleNode("resistenza_ll_parz/Fzrk_up");
                    if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati di resistenza del connettore del componente (Fzrk_up)");
                    else
                    {
                        Fzrk_up[0] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }
                    xn1 = xn.SelectSingleNode("resistenza_ll_parz/Fzrk_down");
                    if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati di resistenza del connettore del componente (Fzrk_down)");
                    else
                    {
                        Fzrk_down[0] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }
                    xn1 = xn.SelectSingleNode("resistenza_ll_parz/Fyrk");
                    if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati di resistenza del connettore del componente (Fyrk)");
                    else
                    {
                        Flatrk[0] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }

                    xn1 = xn.SelectSingleNode("resistenza_ll_tot/Fzrk_up");
                    if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati di resistenza del connettore del componente (Fzrk_up)");
                    else
                    {
                        Fzrk_up[1] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }
                    xn1 = xn.SelectSingleNode("resistenza_ll_tot/Fzrk_down");
                    if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati di resistenza del connettore del componente (Fzrk_down)");
                    else
                    {
                        Fzrk_down[1] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }
                    xn1 = xn.SelectSingleNode("resistenza_ll_tot/Fyrk");
                    if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati di resistenza del connettore del componente (Fyrk)");
                    else
                    {
                        Flatrk[1] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }


                    xn1 = xn.SelectSingleNode("resistenza_lca_parz/Fzrk_up");
                    if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati di resistenza del connettore del componente (Fzrk_up)");
                    else
                    {
                        Fzrk_up[2] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }
                    xn1 = xn.SelectSingleNode("resistenza_lca_parz/Fzrk_down");
                    if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati di resistenza del connettore del componente (Fzrk_down)");
                    else
                    {
                        Fzrk_down[2] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }
                    xn1 = xn.SelectSingleNode("resistenza_lca_parz/Fyrk");
                    if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati di resistenza del connettore del componente (Fyrk)");
                    else
                    {
                        Flatrk[2] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }

                    xn1 = xn.SelectSingleNode("resistenza_lca_tot/Fzrk_up");
                    if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati di resistenza del connettore del componente (Fzrk_up)");
                    else
                    {
                        Fzrk_up[3] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }
                    xn1 = xn.SelectSingleNode("resistenza_lca_tot/Fzrk_down");
                    if (xn1 == null) elenco_errori.Add("Impossibile leggere i dati di resistenza del connettore del componente (Fzrk_down)");
                    else
                    {
                        Fzrk_down[3] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }
                    xn1 = xn.SelectSingleNode("resistenza_lca_tot/Fyrk");
                    if (xn1 != null)
                    {
                        Flatrk[3] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }
                    // For the last case, an Flatrk node, if present, overrides Fyrk.
                    xn1 = xn.SelectSingleNode("resistenza_lca_tot/Flatrk");
                    if (xn1 != null)
                    {
                        Flatrk[3] = clFunctionsGen.func_converti_string_to_db(xn1.InnerText);
                    }

                }
                // The lever-arm arrays are reallocated with two zeroed slots before reading.
                kH1 = new double[2];
                kH2 = new double[2];
               
                eJ0 = new double[2];
                eJ90 = new double[2];
                eH = new double[2];
                e1 = new double[2];
                e2 = new double[2];

                // Each of these nodes is expected twice: the first node fills slot 1 (total
                // nailing) and the second fills slot 0 (partial).
                XmlNodeList nodo = xnData.SelectNodes("kH1"); // ND 03 AD
                if (nodo == null)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio : kH,1 = null");
                    return elenco_errori;
                }
                if (nodo.Count < 2)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio : kH,1 = 0");
                    return elenco_errori;
                }

                kH1[0] = clFunctionsGen.func_converti_string_to_db(nodo[1].InnerText);
                kH1[1] = clFunctionsGen.func_converti_string_to_db(nodo[0].InnerText);


                nodo = xnData.SelectNodes("kH2"); // ND 03 AD
                if (nodo == null)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio : kH,2 = null");
                    return elenco_errori;
                }
                if (nodo.Count < 2)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio : kH,2 = 0");
                    return elenco_errori;
                }

                kH2[0] = clFunctionsGen.func_converti_string_to_db(nodo[1].InnerText);
                kH2[1] = clFunctionsGen.func_converti_string_to_db(nodo[0].InnerText);


                nodo = xnData.SelectNodes("eJ0"); // ND 03 AD
                if (nodo == null)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio : eJ,0 = null");
                    return elenco_errori;
                }
                if (nodo.Count < 2)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio : eJ,0 = 0");
                    return elenco_errori;
                }
                eJ0[0] = clFunctionsGen.func_converti_string_to_db(nodo[1].InnerText);
                eJ0[1] = clFunctionsGen.func_converti_string_to_db(nodo[0].InnerText);



                nodo = xnData.SelectNodes("eJ90"); // ND 03 AD
                if (nodo == null)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio : eJ,90 = null");
                    return elenco_errori;
                }
                // Missing eJ90 values default to H/2 in both slots instead of stopping.
                if (nodo.Count < 2)
                {

                    if (tipo.StartsWith("05"))
                    {
                        eJ90[0] = this.H / 2.0;
                        eJ90[1] = this.H / 2.0;
                    }
                    else
                    {
                        eJ90[0] = this.H / 2.0;
                        eJ90[1] = this.H / 2.0;
                    }

                }
                else
                {
                    eJ90[0] = clFunctionsGen.func_converti_string_to_db(nodo[1].InnerText);
                    eJ90[1] = clFunctionsGen.func_converti_string_to_db(nodo[0].InnerText);
                }
                nodo = xnData.SelectNodes("eH"); // ND 03 AD
                if (nodo == null)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio : eH = null");
                    return elenco_errori;
                }
                // eH likewise defaults to H/2.
                if (nodo.Count < 2)
                {
                    eH[0] = this.H / 2.0;
                    eH[1] = this.H / 2.0;
                }
                else
                {
                    eH[0] = clFunctionsGen.func_converti_string_to_db(nodo[1].InnerText);
                    eH[1] = clFunctionsGen.func_converti_string_to_db(nodo[0].InnerText);
                }



                nodo = xnData.SelectNodes("e1"); // ND 03 AD
                if (nodo == null)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio : e1 = null");
                    return elenco_errori;
                }
                if (nodo.Count < 2)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio : e1 = 0");
                    return elenco_errori;
                }


                e1[0] = clFunctionsGen.func_converti_string_to_db(nodo[1].InnerText);
                e1[1] = clFunctionsGen.func_converti_string_to_db(nodo[0].InnerText);



                nodo = xnData.SelectNodes("e2"); // ND 03 AD
                if (nodo == null)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio : e2 = null");
                    return elenco_errori;
                }
                if (nodo.Count < 2)
                {
                    elenco_errori.Add("Impossibile leggere i dati di calcolo della resistenza dall'archivio : e2 = 0");
                    return elenco_errori;
                }
                e2[0] = clFunctionsGen.func_converti_string_to_db(nodo[1].InnerText);
                e2[1] = clFunctionsGen.func_converti_string_to_db(nodo[0].InnerText);
            }
            catch
            {
            }
            return elenco_errori;
        }

        /// <summary>
        /// Scrive gli attributi riguardo alla scelta effettuata sul modello
        /// </summary>
        public bool write_attributes_xData()
        {
            ((XmlElement)xData).SetAttribute("codice", this.codice);
          

            // Writes summary attributes on the xData element, which must be a non-null element.
            // Values for the chosen nailing case are taken at index chiodatura_totale and rounded
            // (1 decimal, 2 for kH), and connector resistances are written as text with an N unit.
            // The method returns true.
            string val = "esterne";
            if (alette_lato == 0) val = "interne";
            ((XmlElement)xData).SetAttribute("ali", val);

            val = "parziale";
            if (chiodatura_totale == 1) val = "totale";
            ((XmlElement)xData).SetAttribute("chiodatura", val);

            ((XmlElement)xData).SetAttribute("ETA", ETA);
            ((XmlElement)xData).SetAttribute("tipo_scarpa", this.tipo(this.tipon));
            ((XmlElement)xData).SetAttribute("eJ0", Math.Round(eJ0[chiodatura_totale], 1).ToString());
            ((XmlElement)xData).SetAttribute("eJ90", Math.Round(eJ90[chiodatura_totale], 1).ToString());
            ((XmlElement)xData).SetAttribute("e1", Math.Round(e1[chiodatura_totale], 1).ToString());
            ((XmlElement)xData).SetAttribute("e2", Math.Round(e2[chiodatura_totale], 1).ToString());
            ((XmlElement)xData).SetAttribute("eH", Math.Round(eH[chiodatura_totale], 1).ToString());
            ((XmlElement)xData).SetAttribute("kH1", Math.Round(kH1[chiodatura_totale], 2).ToString());
            ((XmlElement)xData).SetAttribute("kH2", Math.Round(kH2[chiodatura_totale], 2).ToString());
            val = Math.Round(this.connettore_portante.FvRk, 2).ToString() + " N - (res tag conn H)";
            ((XmlElement)xData).SetAttribute("FvRkH", val);
            val = Math.Round(this.connettore_portante.FaxkRk, 2).ToString() + " N - res. estraz. conn.H";
            ((XmlElement)xData).SetAttribute("FaxRkH", val);
            val = Math.Round(this.connettore_portata.FvRk, 2).ToString() + " N - res. tag. conn.J";
            ((XmlElement)xData).SetAttribute("FvRkJ", val);
            val = Math.Round(this.connettore_portata.FaxkRk, 2).ToString() + " N - res. estraz. conn.J";
            ((XmlElement)xData).SetAttribute("FaxRkJ", val);

            return true;
        }
        /// <summary>
        /// Writes the fields into xData, creating it as a Data_Archivio element in a new document
        /// when null and adding any child node it does not find. Node names are those
        /// read_from_xData reads. Along the way it recomputes h1 and the carried-beam height range,
        /// and any exception stops the writing silently.
        /// </summary>
        public List<string> write_xData()
        {
            List<string> elenco_errori = new List<string>();


            string tipo = this.tipo(0);

            // file scelta
            XmlDocument xDoc = new XmlDocument();
            // An existing node is written in place, inside its own owner document.
            if (this.xData != null) xDoc = this.xData.OwnerDocument;

            if (this.xData == null)
            {
                this.xData = xDoc.CreateElement("Data_Archivio");
                xDoc.AppendChild(xData);
            }

       

            try
            {
                XmlNode xnData = xData.SelectSingleNode("Data_calc");
                if (xnData == null)
                {
                    xnData = xDoc.CreateElement("Data_calc");
                    xData.AppendChild(xnData);
                }
                XmlNode xngeometry = xData.SelectSingleNode("geometry");
                if (xngeometry == null)
                {
                    xngeometry = xDoc.CreateElement("geometry");
                    xData.AppendChild(xngeometry);
                }
                XmlNode xnnails = xData.SelectSingleNode("nails");
                if (xnnails == null)
                {
                    xnnails = xDoc.CreateElement("nails");
                    xData.AppendChild(xnnails);
                }


                XmlNode xnTravi = xData.SelectSingleNode("geometria_travi"); 
                if (xnTravi == null)
                {
                    xnTravi = xDoc.CreateElement("geometria_travi");
                    xData.AppendChild(xnTravi);
                }
                XmlNode xn;
                XmlNode xnL;
                XmlNodeList xnLs;
                XmlNode xnLn;
                // Attributes are written first, before the child values below are updated.
                this.write_attributes_xData();
                xn = xnData.SelectSingleNode("B");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("B");
                    xnData.AppendChild(xn);
                }
                xn.InnerText = B.ToString();

                xn = xnData.SelectSingleNode("H");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("H");
                    xnData.AppendChild(xn);
                }
                xn.InnerText = H.ToString();

                xn = xngeometry.SelectSingleNode("D");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("D");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = La.ToString();
                xn = xngeometry.SelectSingleNode("F");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("F");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = L1.ToString();

                // alette_lato
                h1 = La - L1;
                xn = xngeometry.SelectSingleNode("alette_lato");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("alette_lato");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = this.alette_lato.ToString();
                xn = xngeometry.SelectSingleNode("C");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("C");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = alette_B.ToString();

                xn = xngeometry.SelectSingleNode("alette_smussatura");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("alette_smussatura");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = this.alette_smussatura.ToString();

                
                // The carried-beam heights are recomputed from H, as in read_from_xData.
                trave_secondaria_H_min_max[0] = this.H + 20;
                trave_secondaria_H_min_max[1] = this.H * 1.5;
                
                xn = xnTravi.SelectSingleNode("trave_principale_B_min_1");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("trave_principale_B_min_1");
                    xnTravi.AppendChild(xn);
                }
                xn.InnerText = this.trave_principale_Bmin_lati[0].ToString();
                
                xn = xnTravi.SelectSingleNode("trave_principale_B_min_2");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("trave_principale_B_min_2");
                    xnTravi.AppendChild(xn);
                }
                xn.InnerText = this.trave_principale_Bmin_lati[1].ToString();
                // nH and nJ need two nodes each. When fewer than two exist, two are appended (the
                // count is taken once, before both checks). The first node then gets the total
                // count and the second the partial one.
                xnLs = xnData.SelectNodes("nH");// ND 03 AD
                if (xnLs.Count < 2)
                {
                    xn = xDoc.CreateElement("nH");
                    xnData.AppendChild(xn);
                }
                if (xnLs.Count < 2)
                {
                    xn = xDoc.CreateElement("nH");
                    xnData.AppendChild(xn);
                }

                xnData.SelectNodes("nH")[0].InnerText = connettore_n_princ[1].ToString();
                xnData.SelectNodes("nH")[1].InnerText = connettore_n_princ[0].ToString();

                xnLs = xnData.SelectNodes("nJ"); // ND 03 AD
                if (xnLs.Count < 2)
                {
                    xn = xDoc.CreateElement("nJ");
                    xnData.AppendChild(xn);
                }
                if (xnLs.Count < 2)
                {
                    xn = xDoc.CreateElement("nJ");
                    xnData.AppendChild(xn);
                }

                xnData.SelectNodes("nJ")[0].InnerText = connettore_n_sec[1].ToString();
                xnData.SelectNodes("nJ")[1].InnerText = connettore_n_sec[0].ToString();

               
                xn = xngeometry.SelectSingleNode("nb");// ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("nb");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = connettore_n_princ[2].ToString();

                // foraturaH and foraturaJ store the row count and hole diameter as attributes.
                xn = xngeometry.SelectSingleNode("foraturaH");// ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("foraturaH");
                    xngeometry.AppendChild(xn);
                }
                ((XmlElement)xn).SetAttribute("nfl", this.connettore_portante.foratura.numero_file_long.ToString());
                ((XmlElement)xn).SetAttribute("d", this.connettore_portante.foratura.d.ToString());

                xn = xngeometry.SelectSingleNode("foraturaJ");  // ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("foraturaJ");
                    xngeometry.AppendChild(xn);
                }
                ((XmlElement)xn).SetAttribute("nfl", this.connettore_portata.foratura.numero_file_long.ToString());
                ((XmlElement)xn).SetAttribute("d", this.connettore_portata.foratura.d.ToString());

                xn = xngeometry.SelectSingleNode("eJ1");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("eJ1");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = this.connettore_portata.foratura.dist_lato_trasv.ToString();

                xn = xngeometry.SelectSingleNode("eJ2");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("eJ2");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = this.connettore_portata.foratura.dist_lato_long.ToString();

                xn = xngeometry.SelectSingleNode("pJ1");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("pJ1");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = this.connettore_portata.dist_a1.ToString();

                xn = xngeometry.SelectSingleNode("pJ2");
                if (xn == null)
                {
                    xn = xDoc.CreateElement("pJ2");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = this.connettore_portata.dist_a2.ToString();

                xn = xngeometry.SelectSingleNode("eH1");  // ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("eH1");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = this.connettore_portante.foratura.dist_lato_trasv.ToString();

                xn = xngeometry.SelectSingleNode("eH2");  // ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("eH2");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = this.connettore_portante.foratura.dist_lato_long.ToString();

                xn = xngeometry.SelectSingleNode("pH1");  // ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("pH1");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = this.connettore_portante.dist_a1.ToString();

                xn = xngeometry.SelectSingleNode("pH2"); // ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("pH2");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = this.connettore_portante.dist_a2.ToString();

                xn = xngeometry.SelectSingleNode("sfH");// ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("sfH");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = this.connettore_portante.foratura.sfalsamento_file.ToString();

                xn = xngeometry.SelectSingleNode("X1");// ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("X1");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = X1.ToString();

                xn = xngeometry.SelectSingleNode("X2");// ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("X2");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = X2.ToString();

                xn = xngeometry.SelectSingleNode("X3");// ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("X3");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = X3.ToString();

                //foratura aletta lato esterno ancoraggio
                xn = xngeometry.SelectSingleNode("db");// ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("db");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = this.ancoraggio.tirafondo.d.ToString();
                xn = xngeometry.SelectSingleNode("e1b");// ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("e1b");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = ancoraggio.tirafondi_dbordo_Y.ToString();

                xn = xngeometry.SelectSingleNode("e2b");  // ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("e2b");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = ancoraggio.tirafondi_dbordo_X.ToString();

                xn = xngeometry.SelectSingleNode("pb");  // ND 03 AD
                if (xn == null)
                {
                    xn = xDoc.CreateElement("pb");
                    xngeometry.AppendChild(xn);
                }
                xn.InnerText = ancoraggio.tirafondi_passo_Y.ToString();
              
                XmlNode xnlC = xData.SelectSingleNode("connettori"); // ND 03 AD
                if (xnlC == null)
                {
                    xnlC = xDoc.CreateElement("connettori");
                    xData.AppendChild(xnlC);
                }
                // The connettori node is rebuilt from scratch with exactly two connettore
                // children.
                xnlC.InnerXml = "";
               
                xnLn = xDoc.CreateElement("connettore");
                xnlC.AppendChild(xnLn);
                xn = xDoc.CreateElement("designazione");
                xnLn.AppendChild(xn);
                xn.InnerText = connettore_designazione[0];
                xn = xDoc.CreateElement("d");
                xnLn.AppendChild(xn);
                xn.InnerText = connettore_diametri[0].ToString();
                xn = xDoc.CreateElement("L");
                xnLn.AppendChild(xn);
                xn.InnerText = connettore_L[0].ToString();
                xn = xDoc.CreateElement("tipo");
                xnLn.AppendChild(xn);
                xn.InnerText = connettore_tipi[0].ToString();
                xnLn = xDoc.CreateElement("connettore");
                xnlC.AppendChild(xnLn);
                xn = xDoc.CreateElement("designazione");
                xnLn.AppendChild(xn);
                xn.InnerText = connettore_designazione[1];
                xn = xDoc.CreateElement("d");
                xnLn.AppendChild(xn);
                xn.InnerText = connettore_diametri[1].ToString();
                xn = xDoc.CreateElement("L");
                xnLn.AppendChild(xn);
                xn.InnerText = connettore_L[1].ToString();
                xn = xDoc.CreateElement("tipo");
                xnLn.AppendChild(xn);
                xn.InnerText = connettore_tipi[1].ToString();


                XmlNode xnR = xData.SelectSingleNode("resistenza");  // ND 03 AD
                if (xnR == null)
                {
                    xnR = xDoc.CreateElement("resistenza");
                    xData.AppendChild(xnR);
                }
                // Resistances are rounded to 2 decimals, and negative hand-assigned values are
                // written as they are.
                xnL = xnR.SelectSingleNode("resistenza_ll_parz");
                if (xnL == null)
                {
                    xnL = xDoc.CreateElement("resistenza_ll_parz");
                    xnR.AppendChild(xnL);
                }
                xnLn = xnL.SelectSingleNode("Fzrk_up");
                if (xnLn == null)
                {
                    xnLn = xDoc.CreateElement("Fzrk_up");
                    xnL.AppendChild(xnLn);
                }
                xnLn.InnerText = Math.Round(Fzrk_up[0], 2).ToString();
                xnLn = xnL.SelectSingleNode("Fzrk_down");
                if (xnLn == null)
                {
                    xnLn = xDoc.CreateElement("Fzrk_down");
                    xnL.AppendChild(xnLn);
                }
                xnLn.InnerText = System.Math.Round(Fzrk_down[0], 2).ToString();
                xnLn = xnL.SelectSingleNode("Fyrk");
                if (xnLn == null)
                {
                    xnLn = xDoc.CreateElement("Fyrk");
                    xnL.AppendChild(xnLn);
                }
                xnLn.InnerText = Math.Round(Flatrk[0], 2).ToString();
                xnL = xnR.SelectSingleNode("resistenza_ll_tot");  // ND 03 AD
                if (xnL == null)
                {
                    xnL = xDoc.CreateElement("resistenza_ll_tot");
                    xnR.AppendChild(xnL);
                }
                xnLn = xnL.SelectSingleNode("Fzrk_up");
                if (xnLn == null)
                {
                    xnLn = xDoc.CreateElement("Fzrk_up");
                    xnL.AppendChild(xnLn);
                }
                xnLn.InnerText = Math.Round(Fzrk_up[1], 2).ToString();
                xnLn = xnL.SelectSingleNode("Fzrk_down");
                if (xnLn == null)
                {
                    xnLn = xDoc.CreateElement("Fzrk_down");
                    xnL.AppendChild(xnLn);
                }
                xnLn.InnerText = Math.Round(Fzrk_down[1], 2).ToString();
                xnLn = xnL.SelectSingleNode("Fyrk");
                if (xnLn == null)
                {
                    xnLn = xDoc.CreateElement("Fyrk");
                    xnL.AppendChild(xnLn);
                }
                xnLn.InnerText = Math.Round(Flatrk[1], 2).ToString();
                xnL = xnR.SelectSingleNode("resistenza_lca_parz");  // ND 03 AD
                if (xnL == null)
                {
                    xnL = xDoc.CreateElement("resistenza_lca_parz");
                    xnR.AppendChild(xnL);
                }
                xnLn = xnL.SelectSingleNode("Fzrk_up");
                if (xnLn == null)
                {
                    xnLn = xDoc.CreateElement("Fzrk_up");
                    xnL.AppendChild(xnLn);
                }
                xnLn.InnerText = Math.Round(Fzrk_up[2], 2).ToString();
                xnLn = xnL.SelectSingleNode("Fzrk_down");
                if (xnLn == null)
                {
                    xnLn = xDoc.CreateElement("Fzrk_down");
                    xnL.AppendChild(xnLn);
                }
                xnLn.InnerText = Math.Round(Fzrk_down[2], 2).ToString();
                xnLn = xnL.SelectSingleNode("Fyrk");
                if (xnLn == null)
                {
                    xnLn = xDoc.CreateElement("Fyrk");
                    xnL.AppendChild(xnLn);
                }
                xnLn.InnerText = Math.Round(Flatrk[2], 2).ToString();
                xnL = xnR.SelectSingleNode("resistenza_lca_tot");// ND 03 AD
                if (xnL == null)
                {
                    xnL = xDoc.CreateElement("resistenza_lca_tot");
                    xnR.AppendChild(xnL);
                }
                xnLn = xnL.SelectSingleNode("Fzrk_up");
                if (xnLn == null)
                {
                    xnLn = xDoc.CreateElement("Fzrk_up");
                    xnL.AppendChild(xnLn);
                }
                xnLn.InnerText = Math.Round(Fzrk_up[3], 2).ToString();
                xnLn = xnL.SelectSingleNode("Fzrk_down");
                if (xnLn == null)
                {
                    xnLn = xDoc.CreateElement("Fzrk_down");
                    xnL.AppendChild(xnLn);
                }
                xnLn.InnerText = Math.Round(Fzrk_down[3], 2).ToString();
                xnLn = xnL.SelectSingleNode("Fyrk");
                if (xnLn == null)
                {
                    xnLn = xDoc.CreateElement("Fyrk");
                    xnL.AppendChild(xnLn);
                }
                xnLn.InnerText = Math.Round(Flatrk[3], 2).ToString();

                // memorizza in archivio i parametri

                xnLs = xnData.SelectNodes("kH1");
                // kH1 and kH2 are written in array order, slot 0 into the first node.
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("kH1");
                    xnData.AppendChild(xnLn);
                }
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("kH1");
                    xnData.AppendChild(xnLn);
                }

                xnData.SelectNodes("kH1")[0].InnerText = System.Math.Round(kH1[0], 3).ToString(); //0
                xnData.SelectNodes("kH1")[1].InnerText = System.Math.Round(kH1[1], 3).ToString(); //1

                xnLs = xnData.SelectNodes("kH2");
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("kH2");
                    xnData.AppendChild(xnLn);
                }
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("kH2");
                    xnData.AppendChild(xnLn);
                }

                xnData.SelectNodes("kH2")[0].InnerText = System.Math.Round(kH2[0], 3).ToString(); //0
                xnData.SelectNodes("kH2")[1].InnerText = System.Math.Round(kH2[1], 3).ToString(); //1



                // The lever-arm arrays are written with slot 1 in the first node and slot 0 in the
                // second, the order read_from_xData reads them in.
                xnLs = xnData.SelectNodes("eJ0");
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("eJ0");
                    xnData.AppendChild(xnLn);
                }
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("eJ0");
                    xnData.AppendChild(xnLn);
                }

                xnData.SelectNodes("eJ0")[0].InnerText = System.Math.Round(eJ0[1], 3).ToString(); //0
                xnData.SelectNodes("eJ0")[1].InnerText = System.Math.Round(eJ0[0], 3).ToString(); //1

                xnLs = xnData.SelectNodes("eJ90");
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("eJ90");
                    xnData.AppendChild(xnLn);
                }
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("eJ90");
                    xnData.AppendChild(xnLn);
                }

                xnData.SelectNodes("eJ90")[0].InnerText = System.Math.Round(eJ90[1], 3).ToString(); //0
                xnData.SelectNodes("eJ90")[1].InnerText = System.Math.Round(eJ90[0], 3).ToString(); //1

                xnLs = xnData.SelectNodes("eH");
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("eH");
                    xnData.AppendChild(xnLn);
                }
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("eH");
                    xnData.AppendChild(xnLn);
                }

                xnData.SelectNodes("eH")[0].InnerText = System.Math.Round(eH[1], 3).ToString(); //0
                xnData.SelectNodes("eH")[1].InnerText = System.Math.Round(eH[0], 3).ToString(); //1

                xnLs = xnData.SelectNodes("e1");
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("e1");
                    xnData.AppendChild(xnLn);
                }
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("e1");
                    xnData.AppendChild(xnLn);
                }

                xnData.SelectNodes("e1")[0].InnerText = System.Math.Round(e1[1], 3).ToString(); //0
                xnData.SelectNodes("e1")[1].InnerText = System.Math.Round(e1[0], 3).ToString(); //1

                xnLs = xnData.SelectNodes("e2");
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("e2");
                    xnData.AppendChild(xnLn);
                }
                if (xnLs.Count < 1)
                {
                    xnLn = xDoc.CreateElement("e2");
                    xnData.AppendChild(xnLn);
                }

                xnData.SelectNodes("e2")[0].InnerText = System.Math.Round(e2[1], 3).ToString(); //0
                xnData.SelectNodes("e2")[1].InnerText = System.Math.Round(e2[0], 3).ToString(); //1

	        }
	        catch 
	        {
	        }
                return elenco_errori;

        }
        /// <summary>
        /// Serializes the hanger as a scarpa element in xDoc. Scalar fields become attributes and
        /// arrays are joined with '|'. Child nodes hold both connectors, the archive list, a copy
        /// of xData, the anchor group, parameters and plate steel. For the user type, write_xData
        /// runs first so the copied archive node holds the values computed here. nome is written
        /// before _nome, and its getter fills _nome when empty, so both attributes carry the same
        /// text.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode xN, xml_connettore, xSca;
            string val = "";
            xN = xDoc.CreateElement("scarpa"); // solo xml

            ((XmlElement)xN).SetAttribute("numero", numero.ToString());
            ((XmlElement)xN).SetAttribute("descrizione", descrizione);
            ((XmlElement)xN).SetAttribute("codice", codice);
            ((XmlElement)xN).SetAttribute("nome", nome);
            ((XmlElement)xN).SetAttribute("_nome", _nome);
            ((XmlElement)xN).SetAttribute("tipon", this.tipon.ToString());
            ((XmlElement)xN).SetAttribute("materiale", materiale);
            ((XmlElement)xN).SetAttribute("produttore", produttore);
            ((XmlElement)xN).SetAttribute("produttore_codice", produttore_codice);
            ((XmlElement)xN).SetAttribute("prescrizioni", prescrizioni);
            ((XmlElement)xN).SetAttribute("certificazioni", certificazioni);
            ((XmlElement)xN).SetAttribute("ETA", ETA);
            ((XmlElement)xN).SetAttribute("scheda_tecnica_allegata", this.scheda_tecnica_allegata.ToString());
            ((XmlElement)xN).SetAttribute("archivio_cod", archivio_cod);
            ((XmlElement)xN).SetAttribute("tipo_collegamento", this.tipo_collegamento.ToString());
            ((XmlElement)xN).SetAttribute("esiste", esiste.ToString());
            ((XmlElement)xN).SetAttribute("tv", tv.ToString());


            ((XmlElement)xN).SetAttribute("tag", tag.ToString());
            ((XmlElement)xN).SetAttribute("s", this.s.ToString());
            ((XmlElement)xN).SetAttribute("B", this.B.ToString());
            ((XmlElement)xN).SetAttribute("H", this.H.ToString());
            ((XmlElement)xN).SetAttribute("La", this.La.ToString());
            ((XmlElement)xN).SetAttribute("L1", this.L1.ToString());
            ((XmlElement)xN).SetAttribute("h1", this.h1.ToString());
            ((XmlElement)xN).SetAttribute("hmin_N", this.hmin_N.ToString());
            ((XmlElement)xN).SetAttribute("traveJ_h", this.traveJ_h.ToString());
            ((XmlElement)xN).SetAttribute("traveJ_b", this.traveJ_b.ToString());
            ((XmlElement)xN).SetAttribute("traveH_h", this.traveH_h.ToString());
            ((XmlElement)xN).SetAttribute("traveH_b", this.traveH_b.ToString());

            ((XmlElement)xN).SetAttribute("lato", this.lato.ToString());
            ((XmlElement)xN).SetAttribute("alette_lato", this.alette_lato.ToString());
            ((XmlElement)xN).SetAttribute("alette_B", this.alette_B.ToString());
            ((XmlElement)xN).SetAttribute("alette_smussatura", this.alette_smussatura.ToString());
            ((XmlElement)xN).SetAttribute("chiodatura_totale", this.chiodatura_totale.ToString());

            ((XmlElement)xN).SetAttribute("connettore_tipo", this.connettore_tipo.ToString());
            ((XmlElement)xN).SetAttribute("connettore_tipi", clFunctionsGen.Array_to_string(this.connettore_tipi, "string", "|", 1));
            ((XmlElement)xN).SetAttribute("connettore_designazione", clFunctionsGen.Array_to_string(this.connettore_designazione, "string", "|", 1));
            ((XmlElement)xN).SetAttribute("connettore_diametri", clFunctionsGen.Array_to_string(this.connettore_diametri, "double", "|", 1));
            ((XmlElement)xN).SetAttribute("connettore_L", clFunctionsGen.Array_to_string(this.connettore_L, "double", "|", 1));
            ((XmlElement)xN).SetAttribute("connettore_n_princ", clFunctionsGen.Array_to_string(this.connettore_n_princ, "int", "|", 1));
            ((XmlElement)xN).SetAttribute("connettore_n_sec", clFunctionsGen.Array_to_string(this.connettore_n_sec, "int", "|", 1));
            ((XmlElement)xN).SetAttribute("_connettore_d", this._connettore_d.ToString());
            ((XmlElement)xN).SetAttribute("connettore_d", this.connettore_d.ToString());
            ((XmlElement)xN).SetAttribute("chiodo_Hin", this.chiodo_Hin.ToString());
            ((XmlElement)xN).SetAttribute("trave_secondaria_H_min_max", clFunctionsGen.Array_to_string(this.trave_secondaria_H_min_max, "double", "|", 1));
            ((XmlElement)xN).SetAttribute("trave_principale_Bmin_lati", clFunctionsGen.Array_to_string(this.trave_principale_Bmin_lati, "double", "|", 1));

            // Resistance arrays are written as '|'-joined lists, with Flatrk under the attribute
            // name Fyrk.
            val = clFunctionsGen.Array_to_string(this.Fzrk_up, "double", "|", 1);
            ((XmlElement)xN).SetAttribute("Fzrk_up", val);
            ((XmlElement)xN).SetAttribute("Fzrk_down", clFunctionsGen.Array_to_string(this.Fzrk_down, "double", "|", 1));
            ((XmlElement)xN).SetAttribute("Fyrk", clFunctionsGen.Array_to_string(this.Flatrk, "double", "|", 1));

            // The connector nodes are copied under the names connettore_portante and
            // connettore_portata, which xml_read looks for.
            xml_connettore = clFunctionsGen.func_xml_copia_nodo(xDoc, "connettore_portante", this.connettore_portante.xml_write(ref xDoc), true, true, true, "");
            xN.AppendChild(xml_connettore);

            xml_connettore = clFunctionsGen.func_xml_copia_nodo(xDoc, "connettore_portata", this.connettore_portata.xml_write(ref xDoc), true, true, true, "");
            xN.AppendChild(xml_connettore);

            // Each archive row is written as one sca node of '|'-joined fields.
            if (ListScarpeArchivio != null)
            {
                xml_connettore = xDoc.CreateElement("LSA");
                xN.AppendChild(xml_connettore);
                foreach (string[] rigaLista in this.ListScarpeArchivio)
                {
                    xSca = xDoc.CreateElement("sca");
                    xml_connettore.AppendChild(xSca);
                    val = clFunctionsGen.Array_to_string(rigaLista, "string", "|", 1);
                    xSca.InnerText = val;
                }
            }

            if (this.tipon == 0)
            {
                write_xData(); // scrivo i dati calcolati nella variabile xData
            }

            if (this.xData != null)
            {   
                // The archive node is copied under its own element name; xml_read looks for
                // Data_Archivio, the name write_xData gives to a new node.
                XmlNode xml_copiaXdata = xDoc.CreateElement(xData.Name);
                xml_copiaXdata = clFunctionsGen.func_xml_copia_nodo(xDoc, xml_copiaXdata.Name, this.xData, true, true, true, "");
                xN.AppendChild(xml_copiaXdata);
            }


            xN.AppendChild(this.ancoraggio.xml_write(ref xDoc));

            xml_connettore = xDoc.CreateElement("Parametri");
            xN.AppendChild(xml_connettore);
            foreach (clParametro p in this.Parametri)
            {
                xSca = p.xml_write(ref xDoc);
                xml_connettore.AppendChild(xSca);
            }
            xSca = this.acciaio_piastre.xml_write(ref xDoc);
            xN.AppendChild(xSca);



            return xN;

        }
        /// <summary>
        /// Restores the fields written by xml_write. Each attribute is optional and parsed in its
        /// own try, and a failure shows a message box while reading goes on. After the attributes,
        /// the Data_Archivio node becomes xData and, for catalog types, read_from_xData overwrites
        /// geometry, counts and resistances with archive values. Then the anchor group, archive
        /// list, parameters, connectors and steel are read.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            string val;
            XmlNode xN2;
           
            string[] Fs;

            //Legge tutto

            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }


            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            // tipon is read early because the catalog decision later in this method depends on it.
            if (xN.Attributes.GetNamedItem("tipon") != null)
            {
                try
                {
                    this.tipon = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipon").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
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
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("codice") != null)
            {
                try
                {
                    this.codice = xN.Attributes.GetNamedItem("codice").Value;
                }
                catch (Exception)
                {
                    
                }
            }
            if (xN.Attributes.GetNamedItem("_nome") != null)
            {
                try
                {
                    this._nome = xN.Attributes.GetNamedItem("_nome").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("materiale") != null)
            {
                try
                {
                    this.materiale = xN.Attributes.GetNamedItem("materiale").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("archivio_cod") != null)
            {
                try
                {
                    this.archivio_cod = xN.Attributes.GetNamedItem("archivio_cod").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("produttore") != null)
            {
                try
                {
                    this.produttore = xN.Attributes.GetNamedItem("produttore").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("produttore_codice") != null)
            {
                try
                {
                    this.produttore_codice = xN.Attributes.GetNamedItem("produttore_codice").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("scheda_tecnica_allegata") != null)
            {
                try
                {
                    this.scheda_tecnica_allegata = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("scheda_tecnica_allegata").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("certificazioni") != null)
            {
                try
                {
                    this.certificazioni = xN.Attributes.GetNamedItem("certificazioni").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("prescrizioni") != null)
            {
                try
                {
                    this.prescrizioni = xN.Attributes.GetNamedItem("prescrizioni").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("tag") != null)
            {
                try
                {
                    this.tag = xN.Attributes.GetNamedItem("tag").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("ETA") != null)
            {
                try
                {
                    this.ETA = xN.Attributes.GetNamedItem("ETA").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("fileBlk2D") != null)
            {
                try
                {
                    this.fileBlk2D = xN.Attributes.GetNamedItem("fileBlk2D").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("fileBlk3D") != null)
            {
                try
                {
                    this.fileBlk3D = xN.Attributes.GetNamedItem("fileBlk3D").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("fileImg") != null)
            {
                try
                {
                    this.fileImg = xN.Attributes.GetNamedItem("fileImg").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tipo_collegamento") != null)
            {
                try
                {
                    this.tipo_collegamento = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo_collegamento").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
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
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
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
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("s") != null)
            {
                try
                {
                    this.s = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("s").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("B") != null)
            {
                try
                {
                    this.B = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("B").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("H") != null)
            {
                try
                {
                    this.H = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("H").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("La") != null)
            {
                try
                {
                    this.La = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("La").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("L1") != null)
            {
                try
                {
                    this.L1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("L1").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("h1") != null)
            {
                try
                {
                    this.h1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h1").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("traveH_b") != null)
            {
                try
                {
                    this.traveH_b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("traveH_b").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("traveH_h") != null)
            {
                try
                {
                    this.traveH_h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("traveH_h").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("traveJ_b") != null)
            {
                try
                {
                    this.traveJ_b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("traveJ_b").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("traveJ_h") != null)
            {
                try
                {
                    this.traveJ_h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("traveJ_h").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            
            if (xN.Attributes.GetNamedItem("hmin_N") != null)
            {
                try
                {
                    this.hmin_N = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("hmin_N").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            
            

            if (xN.Attributes.GetNamedItem("lato") != null)
            {
                try
                {
                    this.lato = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("lato").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("alette_lato") != null)
            {
                try
                {
                    this.alette_lato = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("alette_lato").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("alette_B") != null)
            {
                try
                {
                    this.alette_B = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("alette_B").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("alette_smussatura") != null)
            {
                try
                {
                    this.alette_smussatura = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("alette_smussatura").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            
            if (xN.Attributes.GetNamedItem("chiodatura_totale") != null)
            {
                try
                {
                    this.chiodatura_totale = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("chiodatura_totale").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            
           
            if (xN.Attributes.GetNamedItem("connettore_tipo") != null)
            {
                try
                {
                    this.connettore_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("connettore_tipo").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }



            // Only the first two designations are kept; a different length shows a warning but the
            // array is still used.
            if (xN.Attributes.GetNamedItem("connettore_designazione") != null)
            {
                try
                {
                    val = xN.Attributes.GetNamedItem("connettore_designazione").Value;
                    this.connettore_designazione = val.Split('|');
                    if (this.connettore_designazione.Length > 2) this.connettore_designazione = new string[] { this.connettore_designazione[0], this.connettore_designazione[1] };
                    if (this.connettore_designazione.Length != 2) MessageBox.Show("Verificare i dati della scarpa: n. connettori <>2");
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("connettore_diametri") != null)
            {
                try
                {
                    val = xN.Attributes.GetNamedItem("connettore_diametri").Value;
                    this.connettore_diametri = clFunctionsGen.Array_db_from_str(val, new char[] { '|' }, false);
                    if (this.connettore_diametri.Length != 2) MessageBox.Show("Verificare i dati della scarpa: n. connettori <>2");
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("connettore_L") != null)
            {
                try
                {
                    val = xN.Attributes.GetNamedItem("connettore_L").Value;
                    this.connettore_L = clFunctionsGen.Array_db_from_str(val, new char[] { '|' }, false);
                    if (this.connettore_L.Length != 2) MessageBox.Show("Verificare i dati della scarpa: n. connettori <>2");
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("connettore_n_princ") != null)
            {
                try
                {
                    val = xN.Attributes.GetNamedItem("connettore_n_princ").Value;
                    this.connettore_n_princ = clFunctionsGen.Array_int_from_str(val, new char[] { '|' }, false);
                    if (this.connettore_n_princ.Length != 4) MessageBox.Show("Verificare i dati della scarpa: n. connettori <>4");
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("connettore_n_sec") != null)
            {
                try
                {
                    val = xN.Attributes.GetNamedItem("connettore_n_sec").Value;
                    this.connettore_n_sec = clFunctionsGen.Array_int_from_str(val, new char[] { '|' }, false);
                    if (this.connettore_n_sec.Length != 2) MessageBox.Show("Verificare i dati della scarpa: n. connettori sec<>2");
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("_connettore_d") != null)
            {
                try
                {
                    this._connettore_d = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_connettore_d").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            // Setting connettore_d only changes _connettore_d until the getter next reloads it
            // from connettore_diametri.
            if (xN.Attributes.GetNamedItem("connettore_d") != null)
            {
                try
                {
                    this.connettore_d = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("connettore_d").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("chiodo_Hin") != null)
            {
                try
                {
                    this.chiodo_Hin = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("chiodo_Hin").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("trave_secondaria_H_min_max") != null)
            {
                try
                {
                    val = xN.Attributes.GetNamedItem("trave_secondaria_H_min_max").Value;
                    this.trave_secondaria_H_min_max = clFunctionsGen.Array_db_from_str(val, new char[] { '|' }, false);
                    if (this.trave_secondaria_H_min_max.Length != 2) MessageBox.Show("Verificare i dati della scarpa: n. connettori <>2");
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("trave_principale_Bmin_lati") != null)
            {
                try
                {
                    val = xN.Attributes.GetNamedItem("trave_principale_Bmin_lati").Value;
                    this.trave_principale_Bmin_lati = clFunctionsGen.Array_db_from_str(val, new char[] { '|' }, false);
                    if (this.trave_principale_Bmin_lati.Length != 2) MessageBox.Show("Verificare i dati della scarpa: n. connettori <>2");
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            // Resistance arrays of another length are kept but flagged with a message;
            // calcola_resistenza later replaces any that are not four long.
            if (xN.Attributes.GetNamedItem("Fzrk_up") != null)
            {
                try
                {
                    val = xN.Attributes.GetNamedItem("Fzrk_up").Value;
                    this.Fzrk_up = clFunctionsGen.Array_db_from_str(val, new char[] { '|' }, false);
                    if (this.Fzrk_up.Length != 4) MessageBox.Show("Verificare i dati della scarpa: resistenze <> 4");
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Fzrk_down") != null)
            {
                try
                {
                    val = xN.Attributes.GetNamedItem("Fzrk_down").Value;
                    this.Fzrk_down = clFunctionsGen.Array_db_from_str(val, new char[] { '|' }, false);
                    if (this.Fzrk_down.Length != 4) MessageBox.Show("Verificare i dati della scarpa: resistenze <> 4");
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Fyrk") != null)
            {
                try
                {
                    val = xN.Attributes.GetNamedItem("Fyrk").Value;
                    this.Flatrk = clFunctionsGen.Array_db_from_str(val, new char[] { '|' }, false);
                    if (this.Flatrk.Length != 4) MessageBox.Show("Verificare i dati della scarpa: resistenze <> 4");
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            // An Flatrk attribute, when present, replaces the values read from Fyrk.
            if (xN.Attributes.GetNamedItem("Flatrk") != null)
            {
                try
                {
                    val = xN.Attributes.GetNamedItem("Flatrk").Value;
                    this.Flatrk = clFunctionsGen.Array_db_from_str(val, new char[] { '|' }, false);
                    if (this.Flatrk.Length != 4) MessageBox.Show("Verificare i dati della scarpa: resistenze <> 4");
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della scarpa.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }






            // xData becomes the Data_Archivio child, or null when there is none.
            xN2 = xN.SelectSingleNode("Data_Archivio");
            this.xData = xN2;
            // Catalog types reload the archive data here, so archive values replace those just
            // read from attributes; the returned messages are not shown.
            if(this.tipon>0)
                 this.read_from_xData();
            


            // Each BloccoAncoraggio node replaces ancoraggio with a new object. The last node
            // wins, and the anchor values read_from_xData has just set are replaced.
            foreach (XmlNode xBA in xN.SelectNodes("BloccoAncoraggio"))
            {
                this.ancoraggio = new clBloccoAncoraggio();
                ancoraggio.xml_read(xBA);

            }

            // Rows with fewer than five fields are dropped.
            xN2 = xN.SelectSingleNode("LSA");
            if (xN2 != null)
            {
                this.ListScarpeArchivio = new List<string[]>();
                foreach (XmlNode valo in xN2.SelectNodes("sca"))
                {
                    val = valo.InnerText;
                    Fs = val.Split('|');
                    if(Fs.Length>=5)
                       this.ListScarpeArchivio.Add(Fs);
                    
                }
                

            }

            // Parameters are matched by tag: an existing one is updated in place, otherwise a new
            // one is added.
            clParametro par = null;
            // parametri    **** VECCHIO 2013
            foreach (XmlNode xPar in xN.SelectNodes("Parametri/parametro"))
            {
                val = "";
                if (xPar.Attributes.GetNamedItem("tag") != null)
                {
                    val = xPar.Attributes.GetNamedItem("tag").Value;
                }
                par = clFunctionsGen.func_Find_parametro(val, ref this.Parametri);
                if (par == null)
                {
                    par = new clParametro();
                    this.Parametri.Add(par);
                }
                par.xml_read(xPar);

            }
            // FINE VECCHIO 2013

            if (this.connettore_portata == null) this.connettore_portata = new clConnettore();
            // Connector data are read last, into the existing connector objects, which are created
            // first if null.
            xN2 = xN.SelectSingleNode("connettore_portata");
            if (xN2 != null) this.connettore_portata.xml_read(xN2);

            if (this.connettore_portante == null) this.connettore_portante = new clConnettore();
            xN2 = xN.SelectSingleNode("connettore_portante");
            if (xN2 != null) this.connettore_portante.xml_read(xN2);



            // When an acciaio node is present, the plate steel is replaced with a newly read
            // object.
            xN2 = xN.SelectSingleNode("acciaio");
            if (xN2 != null)
            {
                this.acciaio_piastre = new clMaterialeAcciaio();
                this.acciaio_piastre.xml_read(xN2);
                if (this.acciaio_piastre == null) this.acciaio_piastre = new clMaterialeAcciaio();
            }


           
        }



    }



}
