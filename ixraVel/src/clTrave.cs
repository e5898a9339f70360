/*
 * Models one beam of a structure and works out values from it, the files linked to it, and results
 * read back from those files. inst_calcola_parametri turns the section size (b, h), span L and the
 * material values in legno into buckling and bending-stability factors, which it stores in the
 * inst_ fields; other methods give self weight and natural frequency. A chain of name properties
 * builds file paths in frmMain.DirTmp from numero, gruppo and nome. filebasename_from_name feeds
 * filedati_carico_solaio_out, and the per-bar and reaction file names are derived from that path.
 * get_data_reazioni_vincolari and get_data_sollecitazione parse those text files into support
 * reactions and force diagrams. When capriata_numero > 0, names come from capriata helpers in
 * clFunctionsGen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using VDProLib5;

namespace ixraVel
{
    public partial class clTrave : IDisposable
    {
        /// <summary>
        /// Beam number; it enters label_3D and every file name built below (images, load data, fire
        /// data, verification data), so two beams with the same numero and gruppo share the same
        /// files.
        /// </summary>
        public int numero;
        /// <summary> tipo di trave: tipi previsti un legno lamellare</summary>
        public int tipo;
        /// <summary> tipo di materiale: 1 legno,2 acciaio,3 calcestruzzo</summary>
        public int tipo_materiale;
        /// <summary> dati per i puntoni di acciaio delle capriate con staffe in acciaio</summary>
        public clAstaAcciaio asta_acciaio_data;
        /// <summary> dati degli appoggi delle travi REFACTORY V202</summary>
        public clTraveappoggi Appoggi;
        /// <summary> dati per la sezione di una trave (REFACTORY V202)</summary>
        public clSezXLAM SezXlam;
        /// <summary> dati per la sezione di una trave capriata(REFACTORY V202)</summary>
        public int capriata_numero;
        /// <summary> per disegno arco o sagomato: angolo sotteso in gradi</summary>
        public double forma_alfa;
        /// <summary> per disegno arco: raggio in metri</summary>
        public double forma_r_m;
        /// <summary> costante per determinare incastri costrain i iniziale </summary>
        public double[] constrainI_arr = new double[2];
        /// <summary> costante per determinare incastri costrain i finale </summary>
        public double[] constrainF_arr = new double[2];

        /// <summary>
        /// Outputs of inst_calcola_parametri, which fills all twelve inst_ fields at once: Kc and
        /// Km factors capped at 1, slenderness, relative slenderness for compression and for
        /// bending, and Euler critical stresses. x is the axis with inertia b·h³/12, y the one with
        /// h·b³/12. They keep old values until that method runs again after b, h, L, inst_beta or
        /// legno change.
        /// </summary>
        public double inst_Kcx;
        public double inst_Kcy;
        public double inst_Kmx;
        public double inst_Kmy;
        public double inst_lamdax;
        public double inst_lamday;
        public double inst_lamda_rel_x;
        public double inst_lamda_rel_y;
        public double inst_lamda_rel_x_m;
        public double inst_lamda_rel_y_m;
        public double inst_sig_crit_x;
        public double inst_sig_crit_y;

        /// <summary> piano: qota di riferimento</summary>
        public int piano;
        /// <summary> CDS_Rot: ROTAZIONE ASSE TRAVE RISPETTO A RIFERIMENTO ISO</summary>
        public double CDS_Rot;
        /// <summary> visualizzazione carichi in stampa </summary>
        public int carichi_stampa;
        /// <summary> carico distribuito </summary>
        public int carico_distribuito;
        /// <summary> visualizzazione carico distribuito  </summary>
        public int carico_distribuito_opt_show;
        /// <summary>  carico distribuito in kN o kN/m ultimo carico agente </summary>
        public double carico_solaio_Rz;
        /// <summary> sollecitazione N calcolata in output solaio </summary>
        public double carico_solaio_Rx_glob;
        /// <summary>  carico distribuito opt_N </summary>
        public int carico_solaio_opt_N;
        /// <summary> lunghezza trave </summary>
        public double Ltravever;
        /// <summary> schema statico di carico uno due campata </summary>
        public int schema_carichi;
        /// <summary> classe di servizio </summary>
        public int classe_servizio;
        /// <summary> nodo verifica: viene utilizzato x prendere i dati di output da fogliovercalcoli incastro-trave-trave </summary>
        public XmlNode xStampaVer;
        /// <summary> indica numero della sezione di riferimento  utilizzata per le capriate</summary>
        public int sez_numero;
        /// <summary> volume </summary>
        public double Volume;
        /// <summary> lunghezza appoggio </summary>
        public double Lappoggio;
        /// <summary> array per gli scostamenti non più usato </summary>
        public double[] scostamenti_Psoll = new double[4];
        /// <summary> valore reazioni soll non più usata </summary>
        public double Rzsoll;
        /// <summary> imposta valore del tratto rigido in </summary>
        public double tratto_rigido_in;
        /// <summary> imposta valore del tratto rigido out </summary>
        public double tratto_rigido_fin;
        /// <summary> valore complessivo trave L+rigido in + rigido out </summary>
        public double Ltot_beam;
        /// <summary>array con i vertici del profilo trave dal controno trave</summary>                        
        public vdPolyface pf;
        public vdPolyline pl;


        /// <summary> array di doppia dimensione[x,y]  per la generazione del 3D si utilizza il profilo superiore a visto dall'alto </summary>  
        public double[,] VertexList_top;
        /// <summary> array di doppia dimensione[x,y] per la generazione del 3D si utilizza il profilo delle travi viste dal lato xz.</summary>
        public double[,] VertexList_long;
        /// <summary> array di doppia dimensione[x,y]  per la generazione del 3D (non utilizzato per il momento)</summary>
        public double[,] VertexList_sez;
        /// <summary> per la generazione del 3 ?</summary>
        public int disegna_da_profilo = 1;
        public double Rxz;
        public double Rxy;
        public double Rz;
        /// <summary> connessioni fine trave all'appoggio(flangia fine)</summary>
        public double Rfxi;
        public double Rfxf;
        public double Rfyi;
        public double Rfyf;

        public double smussatura_dx_dz;
        public double smussatura_sx_dz;


        /// <summary> media momento tag_x parte superiore trave </summary>
        public double tag_x_s;
        /// <summary>  media momento tag_x parte inferiore trave</summary>
        public double tag_x_p;
        /// <summary>  media momento tag_y parte superiore trave </summary>
        public double tag_y_s;
        /// <summary>  media momento tag_y parte inferiore trave </summary>
        public double tag_y_p;
        /// <summary>  coefficiente param_4.0_001</summary>
        public double a1;
        /// <summary>  coefficiente param_4.0_002</summary>
        public double a2;
        /// <summary>  coefficiente param_4.0_003</summary>
        public double a3c;
        /// <summary>  coefficiente param_4.0_004</summary>
        public double a3t;
        /// <summary>  coefficiente param_4.0_005</summary>
        public double a4t;
        /// <summary>  coefficiente param_4.0_006</summary>
        public double a4c;
        /// <summary> verifiche forze assiali taglianti</summary>
        public double a1_ass;
        /// <summary> verifiche forze assiali taglianti</summary>
        public double a2_ass;
        /// <summary> verifiche forze assiali taglianti</summary>
        public double a1cg_ass;
        /// <summary> verifiche forze assiali taglianti</summary>
        public double a2cg_ass;
        /// <summary> matrice di trasformazione da sistema locale a globale righe</summary> 
        public vdmatrix MatrX;

        public void Dispose()
        {
            // Only asks the garbage collector to skip finalization of this object; nothing else is
            // released here.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Fills the inst_ stability fields from b, h, L, inst_beta and the material values in
        /// legno. Compression: effective length L·inst_beta, slenderness per axis, Euler stress,
        /// relative slenderness, then Kc. Bending: a critical stress from section, span and
        /// stiffness ratio, its relative slenderness, then Km by ranges. legno and its classe must
        /// be non-null, and b, h and L non-zero, or the divisions give infinities or NaN.
        /// </summary>
        public void inst_calcola_parametri()
        {
            double k_inst = 0.2;
            // Imperfection factor used in the Kc formula: 0.2 by default, 0.1 when the material
            // class starts with GL in any letter case, e.g. 'gl24h'.
            if (legno.classe.ToUpper().StartsWith("GL")) k_inst = 0.1;

            double A, J;
            // Rectangular section: A = b·h, inertia J = b·h³/12 and Jy = h·b³/12. For b = 100 and
            // h = 200 this gives A = 20000, J ≈ 66.7e6 and Jy ≈ 16.7e6.
            A = this.b * this.h;
            J = b * h * h * h / 12;
            double Jy = h * b * b * b / 12;

            // A negative b or h selects a round section whose radius is the magnitude of b, so the
            // area is π·r² and both inertias are π·r⁴/4; for b = -80, A ≈ 20106.
            if (b < 0 || h < 0) //capriata
            {
                A = (Math.PI * Math.Pow(-1 * this.b, 2));
                J = (Math.PI * Math.Pow(-1 * this.b, 4) / 4);
                Jy = J;
            }

            // Radii of gyration i = sqrt(J/A). Continuing the 100×200 example, i1 ≈ 57.7 and i2 ≈
            // 28.9, so the y axis is the more slender one.
            double i1 = (Math.Sqrt(J / A));
            double i2 = (Math.Sqrt(Jy / A));
            // Buckling length is L scaled by inst_beta; with L = 4000 and inst_beta = 1 the
            // slenderness is about 69.3 on x and 138.6 on y.
            double l_inst_1 = L * inst_beta;

            this.inst_lamdax = l_inst_1 / i1;
            this.inst_lamday = l_inst_1 / i2;

            // Euler stress π²·E005/λ² and relative slenderness sqrt(fc0k/σcrit). With E005 = 7400
            // and fc0k = 21, λx = 69.3 gives σcrit ≈ 15.2 and λrel ≈ 1.18.
            double sig_crit_x = ((Math.PI * Math.PI * (this.legno.E005)) / (Math.Pow(inst_lamdax, 2)));
            double sig_crit_y = ((Math.PI * Math.PI * (this.legno.E005)) / (Math.Pow(inst_lamday, 2)));
            this.inst_lamda_rel_x = Math.Sqrt(this.legno.fc0k / sig_crit_x);
            this.inst_lamda_rel_y = Math.Sqrt(this.legno.fc0k / sig_crit_y);



            // k = 0.5·(1 + k_inst·(λrel − 0.3) + λrel²) and Kc = 1/(k + sqrt(k² − λrel²)). For
            // λrel = 1.175 and k_inst = 0.2, k ≈ 1.278 and Kc ≈ 0.56. A very small λrel such as
            // 0.1 gives Kc ≈ 1.04, which the caps at the end bring back to 1.
            double kc_x = 0.5 * (1 + k_inst * (inst_lamda_rel_x - 0.3) + Math.Pow(inst_lamda_rel_x, 2));
            double kc_y = 0.5 * (1 + k_inst * (inst_lamda_rel_y - 0.3) + Math.Pow(inst_lamda_rel_y, 2));
            this.inst_Kcx = 1 / (kc_x + Math.Sqrt(Math.Pow(kc_x, 2) - Math.Pow(inst_lamda_rel_x, 2)));
            this.inst_Kcy = 1 / (kc_y + System.Math.Sqrt(System.Math.Pow(kc_y, 2) - System.Math.Pow(inst_lamda_rel_y, 2)));

            this.inst_sig_crit_x = sig_crit_x;
            this.inst_sig_crit_y = sig_crit_y;

            // calcoli per semi-rigidezza collegamento alle travi con K_mod
            double Luce = 1 * L;
            // Critical bending stress about each axis as coded:
            // π·(width²)·E005·sqrt(G05/E005)/(L·depth), with the roles of b and h swapped for the
            // 90 case. The buckling length here is plain L, without inst_beta.
            double beta_0 = Math.PI * b * b * legno.E005 * Math.Sqrt(legno.G05 / legno.E005) / (Luce * h);
            double beta_90 = Math.PI * h * h * legno.E005 * Math.Sqrt(legno.G05 / legno.E005) / (Luce * this.b);
            // When G05 is zero the stiffness ratio falls back to Gm/E0m. These lines must follow
            // the two above, since sqrt(0) would otherwise make the critical stress 0 and the
            // relative slenderness below infinite.
            if (legno.G05 == 0) beta_0 = Math.PI * b * b * legno.E005 * Math.Sqrt(legno.Gm / legno.E0m) / (Luce * h);
            if (legno.G05 == 0) beta_90 = Math.PI * h * h * legno.E005 * Math.Sqrt(legno.Gm / legno.E0m) / (Luce * this.b);
            // Relative bending slenderness sqrt(fmk/σcrit), which selects the Km range that
            // follows.
            this.inst_lamda_rel_x_m = Math.Sqrt(legno.fmk / beta_0);
            this.inst_lamda_rel_y_m = Math.Sqrt(legno.fmk / beta_90);

            // Km is first set to 1/λ², then overwritten by range: 1 for λ ≤ 0.75, and 1.56 −
            // 0.75·λ for 0.75 < λ ≤ 1.40, so 1/λ² survives only above 1.40. For λ = 1.0, Km =
            // 0.81; for λ = 2.0, Km = 0.25.
            this.inst_Kmx = 1 / (inst_lamda_rel_x_m * inst_lamda_rel_x_m);
            this.inst_Kmy = 1 / (inst_lamda_rel_y_m * inst_lamda_rel_y_m);
            if (inst_lamda_rel_x_m <= 0.75) this.inst_Kmx = 1.0;
            if (inst_lamda_rel_y_m <= 0.75) this.inst_Kmy = 1.0;
            if (inst_lamda_rel_x_m > 0.75 && inst_lamda_rel_x_m <= 1.40) this.inst_Kmx = 1.56 - 0.75 * inst_lamda_rel_x_m;
            if (inst_lamda_rel_y_m > 0.75 && inst_lamda_rel_y_m <= 1.40) this.inst_Kmy = 1.56 - 0.75 * inst_lamda_rel_y_m;
            //fattori massimi ammissibili
            inst_Kmx = Math.Min(1.0, inst_Kmx);
            inst_Kmy = Math.Min(1.0, inst_Kmy);
            inst_Kcx = Math.Min(1.0, inst_Kcx);
            inst_Kcy = Math.Min(1.0, inst_Kcy);
        }
        /// <summary>
        /// Self weight in kN over a length given in mm; a length ≤ 0 means the whole L, and a null
        /// legno gives 0. It multiplies rok/100 by the area b·h/1e6 and by the length in metres:
        /// with rok = 420, b = 100, h = 200 and 4000 mm, this is 4.2 × 0.02 × 4 = 0.336.
        /// </summary>
        public double peso_proprio_kN(double Lpeso_mm)
        {
            if (this.legno == null) return 0;
            if (Lpeso_mm <= 0) Lpeso_mm = L;
            double Lpeso_m = Lpeso_mm / 1000;

            double peso = 0;
            try
            {
                double roki = this.legno.rok / 100;
                roki = roki * this.b * this.h / 1000000;
                // Lpeso_m can only be ≤ 0 here when L itself is ≤ 0, since a non-positive argument
                // was already replaced by L.
                if (Lpeso_m > 0)
                {
                    roki = Lpeso_m * roki;
                }
                else
                {
                    roki = L * roki;
                }
                peso = roki;
            }
            catch { }
            // Any exception raised inside the try block leaves the result at 0.
            return peso;
        }

        /// <summary>
        /// calcola la frequenza in Hz della trave
        /// </summary>
        /// <param name="Luce"></param>
        /// <returns></returns>
        public double frequenza_Hz(double Luce, int schema)
        {
            // A Luce ≤ 0 falls back to L, and the span is then divided by 10 before use. The
            // section values below are scaled to match: P1 = b·h/100 and Jmx1 = b·h³/120000, which
            // is the inertia b·h³/12 divided by 10⁴. For b = 100 and h = 200, P1 = 200 and Jmx1 ≈
            // 6666.7.
            if (Luce <= 0) Luce = L;
            Luce = Luce / 10.0;
            double costante, Jmx1, P1, Ed1;
            // calcolo di costante
            costante = Math.Pow(Math.PI, 2);
            // Frequency constant by support scheme: 3.52 for schema 1, 22.40 for schema 2, π² for
            // any other value.
            if (schema == 1) costante = 3.52;
            if (schema == 2) costante = 22.40;
            P1 = (b * h / 100);//;Diviso 100 per avere indici con un decimale
            Jmx1 = Math.Pow(h, 3) * b / 120000;
            // For tipo 2 with an XLAM section, the inertia comes from SezXlam.Jx instead of the
            // rectangle formula.
            if (this.tipo == 2 && SezXlam != null) Jmx1 = SezXlam.Jx;
            Ed1 = legno.E0m * 10;
            // Mass term per length: rok/1e6 times the scaled area, plus a fixed 3.0. The result is
            // f = c/(2π·Luce²)·sqrt(E·J/m), with E = E0m·10.
            double rok = legno.rok / 1000000 * P1 + 3.0;
            double frq_c160 = costante / (2 * (Math.PI * Luce * Luce));
            double E_J = Ed1 * Jmx1 / rok;
            double frq_c161 = frq_c160 * Math.Sqrt(E_J);
            return frq_c161;
        }

        public double peso_proprio_N_m()
        {
            // Self weight per metre in N: the kN weight of a 1000 mm length times 1000; a null
            // legno gives 0.
            if (this.legno == null) return 0;

            return peso_proprio_kN(1000) * 1000.0;
        }

        #region GESTIONE CARICHI DAL REPORT

        public void CDS_copia_carichi_da_carichiCDS()
        {
            // Rebuilds carichi from carichiCDS in the same order. Each entry is a new clCarico
            // filled by copia_da_carico, so the two lists never hold the same clCarico instance.
            carichi.Clear();
            clCarico car = new clCarico();

            foreach (clCarico cr in this.carichiCDS)
            {
                car = new clCarico();
                car.copia_da_carico(cr);
                carichi.Add(car);
            }
        }

        public bool carico_solaio_imposta_carichi_trave()
        {
            // Acts only when carico_solaio_opt > 0; otherwise it returns true at once. Existing
            // end loads in carichi are cleared only after the user answers Yes. No, Cancel or
            // closing the dialog returns false and leaves carichi as it was.
            if (carico_solaio_opt <= 0) return true;

            if (carichi.Count > 0)
            {
                string msg = "Attenzione! Le sollecitazioni assegnate all'estremità della trave per la verifica della connessione verranno cancellate e ";
                msg += "ricalcolate in base ai carichi solaio/copertura assegnati alla trave.\n\nVuoi procedere?";

                DialogResult Dres;
                Dres = MessageBox.Show(msg, "Carichi trave", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (Dres != DialogResult.Yes) return false;
            }

            carichi.Clear();

            // After clearing, the floor load factors are set to 1.0 for self weight and permanent
            // load and 2.0 for variable load.
            this.Carico_solaio.carico.carico_pp = 1.0;
            this.Carico_solaio.carico.carico_perm = 1.0;
            this.Carico_solaio.carico.carico_var = 2.0;


            MessageBox.Show("Procedura non completa!", "imposta carichi solaio trave",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }

        /// <summary>
        /// imposta tutti i dati della trave secondo quelli del solaio
        /// legati ad un carico solaio @202
        /// </summary>
        /// <param name="solaio"></param>
        public void dati_carico_solaio_da_solaio(clSolaioLegno solaio)
        {
            // A null solaio leaves the beam unchanged. Otherwise the beam takes over the spacing,
            // the span (the solaio's trave.L goes into Ltravever), the load values, and the
            // computed self weight and permanent load. Carico_solaio and its carico must already
            // exist.
            if (solaio == null) return;
            solaio_passo_travi = solaio.travi_passo;
            Ltravever = solaio.trave.L;
            //metto tutti i dati di sovraccarico nella trave
            this.Carico_solaio.carico.copia_da_carico(solaio.carico);
            this.Carico_solaio.solaio_pp_calcolato = solaio.peso_propio_calcolato_2();
            this.Carico_solaio.solaio_perm_calcolato = solaio.permanente_calcolato_kNmq_2();
        }

        #endregion

        /// <summary>
        /// restituisce la pendenza della trave
        /// </summary>
        /// <returns></returns>
        public double pendenza()
        {
            double per;
            // Slope between the end points Pin and Pfin, as computed by
            // clFunctionsGen.geom_pendenza.
            per = clFunctionsGen.geom_pendenza(this.Pin, this.Pfin);
            return per;
        }

        public string label_3D()
        {
            // Label for the 3D model. For example, numero 3 in capriata 2 gives
            // 'trave-3-capriata-2', while capriata_numero ≤ 0 leaves just 'trave-3'.
            string res = "trave-" + numero.ToString();
            if (capriata_numero > 0) res = res + "-capriata-" + capriata_numero.ToString();
            return res;
        }

        /// <summary>
        /// verifica la consustanza di appoggi della trave
        /// </summary>
        public int appoggi_check()
        {
            // For schema_carichi below 2 nothing is checked. For multi-span schemes it creates
            // Appoggi when missing and initialises its list when null. It resets the supports with
            // imposta_appoggi whenever the list is empty or its count differs from schema_carichi.
            // The return value is 1 on every path.
            if (this.schema_carichi < 2) return 1;

            if (this.Appoggi == null)
            {
                this.Appoggi = new clTraveappoggi();
                this.Appoggi.inizializza(this.schema_carichi, null);
            }
            if (this.Appoggi.Appoggi == null)
            {
                this.Appoggi.inizializza(this.schema_carichi, null);
            }
            if (this.Appoggi.Appoggi.Count < 1)
            {
                this.Appoggi.imposta_appoggi(this.schema_carichi, 0);
            }
            if (this.schema_carichi != this.Appoggi.Appoggi.Count)
            {
                this.Appoggi.imposta_appoggi(this.schema_carichi, 0);
            }
            return 1;
        }
        /// <summary>
        /// imposta delle luci complessiva per il carco delle travi
        /// luci complessive di trave
        /// include tutte le travi
        /// </summary>
        /// <returns></returns>
        public List<double> L_tot_carico_solaio()
        {
            // The local L hides the field: it starts as Ltravever and falls back to the beam
            // length only when Ltravever ≤ 0.
            double L = this.Ltravever;
            if (Ltravever <= 0) L = this.L;
            List<double> tot_L = new List<double>();

            // Explicit supports are used only when Appoggi exists, holds more than one support, is
            // flagged esiste = 1 and the scheme has more than one span. Appoggi.Appoggi must be
            // non-null for the count test.
            bool travi_speciali = false;
            if (this.Appoggi != null && this.Appoggi.Appoggi.Count > 1 && this.Appoggi.esiste == 1 &&
                this.schema_carichi > 1) travi_speciali = true;

            // Single-span scheme: the result is two equal entries, the total and the one span.
            if (this.schema_carichi < 2)
            {
                tot_L.Add(L);
                tot_L.Add(L);
                return tot_L;
            }

            // Without explicit supports, index 0 holds the total of span plus cantilevers. It is
            // followed, in this order, by the left cantilever if > 0, Ltravever, and the right
            // cantilever if > 0. With Ltravever = 5000 and carico_solaio_sbalzi = {1000, 0} the
            // result is {6000, 1000, 5000}. Zero cantilevers are left out, so the index alone does
            // not tell which entry is which.
            if (travi_speciali == false)
            {
                // luci sempre uguali e calcolo globale                
                tot_L.Add(L);
                if (carico_solaio_sbalzi[0] > 0)
                {
                    L = L + carico_solaio_sbalzi[0];
                    tot_L.Add(carico_solaio_sbalzi[0]);
                }
                tot_L.Add(Ltravever);
                if (carico_solaio_sbalzi[1] > 0)
                {
                    L = L + carico_solaio_sbalzi[1];
                    tot_L.Add(carico_solaio_sbalzi[1]);
                }
                tot_L[0] = L;
                return tot_L;
            }
            // With explicit supports, the lengths come straight from Appoggi.ListLunghezze, with
            // no total entry added here.
            if (this.Appoggi != null)
            {
                tot_L = this.Appoggi.ListLunghezze();
            }
            return tot_L;
        }
        /// <summary>
        /// Path in frmMain.DirTmp named from numero and gruppo; for example, numero 3 with gruppo
        /// 'A' gives schema_carico_trave_3_A.png. The setter discards any value, so the path cannot
        /// be overridden.
        /// </summary>
        public string fileimage_schema_carico_solaio
        {
            get
            {
                string file = "schema_carico_trave_" + this.numero.ToString() + "_" + this.gruppo + ".png";
                string percorso = System.IO.Path.Combine(frmMain.DirTmp, file);
                return percorso;

            }
            set { }
        }
        /// <summary>
        /// Section image path, named like the load-scheme image but with the prefix sezione_trave_;
        /// this setter also ignores its value.
        /// </summary>
        public string fileimage_sezione_trave
        {
            get
            {
                string file = "sezione_trave_" + this.numero.ToString() + "_" + this.gruppo + ".png";
                string percorso = System.IO.Path.Combine(frmMain.DirTmp, file);
                return percorso;

            }
            set { }
        }

        /// <summary>
        /// utilizzato per la gestione dei carichi solai di copertura
        /// </summary>
        public string filedati_carico_solaio
        {
            // Input data file for the floor/roof load. An ordinary beam gets
            // DirTmp\datacarsol_<name>-<numero>-<gruppo>.dat whether or not the file exists. A
            // beam in a capriata uses the capriata's own input file instead, found through a
            // temporary clCapriata that carries only the number. In that case it returns an empty
            // string when the file is missing, so callers must handle ''.
            get
            {
                string nome_trave = this.filebasename_from_name.Split('(')[0].Trim();
                string file = "datacarsol_" + nome_trave + "-" + this.numero.ToString() + "-" + this.gruppo + ".dat";
                string percorso = System.IO.Path.Combine(frmMain.DirTmp, file);
                if (capriata_numero > 0)
                {
                    clCapriata cpc = new clCapriata();
                    cpc.numero = capriata_numero;
                    percorso = cpc.filename_dati_input;
                    if (System.IO.File.Exists(percorso))
                    {
                        return percorso;
                    }
                    return "";
                }
                return percorso;

            }
            set { }
        }

        /// <summary>
        /// File-safe base name from nome: dots and commas become underscores, and everything from
        /// the first '(' is dropped before trimming. For example, 'Trave 1.2 (tetto)' becomes
        /// 'Trave 1_2'. nome must be non-null.
        /// </summary>
        public string filebasename_from_name
        {
            get
            {
                string nome_verifica = this.nome.Replace(".", "_").Replace(",", "_");
                string nome_trave = nome_verifica.Split('(')[0].Trim();
                return nome_trave;

            }
            set { }
        }
        /// <summary>
        /// Output data file of the load analysis, named like the input but with '_out' before
        /// '.dat', and with no capriata branch. The per-bar and reaction file names below are all
        /// derived from this path.
        /// </summary>
        public string filedati_carico_solaio_out
        {
            get
            {
                string nome_trave = this.filebasename_from_name;
                string file = "datacarsol_" + nome_trave + "-" + this.numero.ToString() + "-" + this.gruppo + "_out.dat";
                string percorso = System.IO.Path.Combine(frmMain.DirTmp, file);
                return percorso;

            }
            set { }
        }
        /// <summary>
        /// utilizzato da frmMatPont_2.disegno_punti_generico_24 se capriata 24
        /// 12/04/2019
        /// </summary>
        /// <param name="num_bar_sec"></param>
        /// <returns></returns>
        public string filedati_carico_solaio_out_lcd_bar_sec(int num_bar_sec)
        {
            //primo passo vedere se out
            //se out modificare con _bar
            if (capriata_numero > 0)
            {
                // qui faccio il filename capriata
                string nomevttr = clFunctionsGen.filename_bar_loadcases_displacement("", "capriata_out_" + capriata_numero.ToString() + "_", num_bar_sec);
                // Per-bar load-case displacement file. For a capriata the name comes from
                // clFunctionsGen and is returned only if the file exists. Otherwise '_lcd_bar'
                // plus the bar number goes between the _out file's stem and extension, in the same
                // folder; datacarsol_T-3-A_out.dat with bar 2 gives
                // datacarsol_T-3-A_out_lcd_bar2.dat. The empty string is returned when either the
                // _out file or the derived file is missing.
                if (File.Exists(nomevttr))
                {
                    return nomevttr;
                }
                return "";
            }
            if (File.Exists(this.filedati_carico_solaio_out))
            {
                var codicefile = new FileInfo(this.filedati_carico_solaio_out);
                string estensione = codicefile.Extension;
                // Removing the extension text from the file name leaves the stem; the extension is
                // put back after the suffix.
                string filebase = codicefile.Name.Replace(estensione, "");
                string file_out = "";
                file_out = filebase + "_lcd_bar" + num_bar_sec.ToString() + estensione;
                file_out = Path.Combine(codicefile.DirectoryName, file_out);
                if (File.Exists(file_out))
                {
                    return file_out;
                }
            }
            return "";
        }
        /// <summary>
        /// restituisce il percorso adatto per distinguere la trave in relazione al fuoco
        /// </summary>
        /// <param name="opt_out">0=input,1=output</param>
        /// <returns></returns>
        public string filename_fuoco_data(int opt_out)
        {
            // Fire data file in DirTmp: the base name from filename_fuoco_basename plus '.dax'.
            string dir = frmMain.DirTmp;
            string filename = filename_fuoco_basename(opt_out);
            filename = filename + ".dax";
            return System.IO.Path.Combine(dir, filename);
        }

        public string filename_fuoco_basename(int opt_out)
        {
            // Builds firedata_trave_<numero>, adds _g<gruppo> when gruppo is not empty and _out
            // when opt_out is 1. For example, numero 5, gruppo '2' and opt_out 1 give
            // firedata_trave_5_g2_out.
            string filename = "firedata_trave_" + this.numero.ToString();
            if (this.gruppo != "") filename = filename + "_g" + this.gruppo.ToString();
            if (opt_out == 1) filename = filename + "_out";
            return filename;
        }

        /// <summary>
        /// utilizzato da frmMatPont_2.disegno_punti_generico_24 se capriata 32
        /// 23/08/2019
        /// 21/06/2020
        /// </summary>
        /// <param name="num_bar_sec"></param>
        /// <returns></returns>
        public string filedati_carico_solaio_out_ccd_bar_sec(int num_bar_sec)
        {
            //primo passo vedere se out
            //se out modificare con _bar
            if (capriata_numero > 0)
            {
                // qui faccio il filename capriata
                string nomevttr = clFunctionsGen.filename_bar_combinated_displacement("", "capriata_out_" + capriata_numero.ToString() + "_", num_bar_sec);
                // Same lookup as the load-case displacement file, but for combined displacements.
                // Capriata names come from filename_bar_combinated_displacement, and other beams
                // use the '_ccd_bar' suffix.
                if (File.Exists(nomevttr))
                {
                    return nomevttr;
                }
                return "";
            }
            if (File.Exists(this.filedati_carico_solaio_out))
            {
                var codicefile = new FileInfo(this.filedati_carico_solaio_out);
                string estensione = codicefile.Extension;
                string filebase = codicefile.Name.Replace(estensione, "");
                string file_out = "";
                file_out = filebase + "_ccd_bar" + num_bar_sec.ToString() + estensione;
                file_out = Path.Combine(codicefile.DirectoryName, file_out);
                if (File.Exists(file_out))
                {
                    return file_out;
                }
            }
            return "";
        }
        public string filedati_carico_solaio_out_reazioni_vincolari(int opt_condizioni)
        {
            //opt_condizioni 1=nlcf 0=nccf
            string file_out = "";
            // Reaction file path built from the _out file. Every dot-separated part except the
            // last is joined back with dots, so dots in folder names survive and only the
            // extension goes. Then it appends '_nlcf' for opt_condizioni 1, '_nccf' for 0 or
            // nothing for other values, followed by '.dax'. No existence check is made here.
            file_out = this.filedati_carico_solaio_out;
            string[] ar_split = file_out.Split('.');
            file_out = "";
            for (int i = 0; i < ar_split.Length - 1; i++)
            {
                if (i > 0)
                {
                    file_out = file_out + ".";
                }
                file_out = file_out + ar_split[i];
            }
            if (opt_condizioni == 1)
            {
                file_out = file_out + "_nlcf";
            }
            if (opt_condizioni == 0)
            {
                file_out = file_out + "_nccf";
            }
            file_out = file_out + ".dax";
            return file_out;
        }
        public string filedati_carico_solaio_out_lcf_bar_sec(int num_bar_sec)
        {
            //primo passo vedere se out
            //se out modificare con _bar
            if (capriata_numero > 0)
            {
                // qui faccio il filename capriata
                string nomevttr = clFunctionsGen.filename_bar_loadcases_forces("", "capriata_out_" + capriata_numero.ToString() + "_", num_bar_sec);
                // Per-bar load-case force file, built on the same pattern:
                // filename_bar_loadcases_forces for a capriata, the '_lcf_bar' suffix otherwise.
                // get_data_sollecitazione uses it when a condition index is requested.
                if (File.Exists(nomevttr))
                {
                    return nomevttr;
                }
                return "";
            }
            if (File.Exists(this.filedati_carico_solaio_out))
            {
                var codicefile = new FileInfo(this.filedati_carico_solaio_out);
                string estensione = codicefile.Extension;
                string filebase = codicefile.Name.Replace(estensione, "");
                string file_out = "";
                file_out = filebase + "_lcf_bar" + num_bar_sec.ToString() + estensione;
                file_out = Path.Combine(codicefile.DirectoryName, file_out);
                if (File.Exists(file_out))
                {
                    return file_out;
                }
            }
            return "";
        }

        public string filedati_carico_solaio_out_combined_f_bar_sec(int num_bar_sec, int opt_fire)
        {
            //primo passo vedere se out
            //se out modificare con _bar
            if (capriata_numero > 0)
            {
                // qui faccio il filename capriata
                string nomevttr = clFunctionsGen.filename_bar_combined_forces("", "capriata_out_" + capriata_numero.ToString() + "_", num_bar_sec);
                // Per-bar combined force file with the '_lccf_bar' suffix; get_data_sollecitazione
                // reads this one by default.
                if (File.Exists(nomevttr))
                {
                    return nomevttr;
                }
                return "";
            }
            if (File.Exists(this.filedati_carico_solaio_out))
            {
                string filedata = this.filedati_carico_solaio_out;
                // With opt_fire = 1 the suffix goes onto the fire output file name
                // (firedata_trave_..._out.dax). The existence test above still checks the ordinary
                // _out file.
                if (opt_fire == 1) filedata = this.filename_fuoco_data(1);
                var codicefile = new FileInfo(filedata);
                string estensione = codicefile.Extension;
                string filebase = codicefile.Name.Replace(estensione, "");
                string file_out = "";
                file_out = filebase + "_lccf_bar" + num_bar_sec.ToString() + estensione;
                file_out = Path.Combine(codicefile.DirectoryName, file_out);
                if (File.Exists(file_out))
                {
                    return file_out;
                }
            }
            return "";
        }
        /// <summary>
        /// utilizzato in frmMatPont_2.procedi_verifica_trave
        /// </summary>
        public string filename_dati_verifica_trave
        {
            get
            {
                // Verification data file named dataVerTrave_<name>-<numero>-<gruppo>.dat in
                // DirTmp; the setter ignores its value.
                string nome_trave = this.filebasename_from_name;
                string file = "dataVerTrave_" + nome_trave + "-" + this.numero.ToString() + "-" + this.gruppo + ".dat";
                string percorso = System.IO.Path.Combine(frmMain.DirTmp, file);
                return percorso;

            }
            set { }
        }
        /// <summary>
        /// utilizzato in frmMatPont_2.procedi_verifica_trave
        /// con opzione fuoco=true
        /// </summary>
        public string filename_dati_verifica_trave_fuoco
        {
            get
            {
                // Fire variant of the verification data file, with the prefix dataVerTraveFuoco_
                // and otherwise the same naming.
                string nome_trave = this.filebasename_from_name;
                string file = "dataVerTraveFuoco_" + nome_trave + "-" + this.numero.ToString() + "-" + this.gruppo + ".dat";
                string percorso = System.IO.Path.Combine(frmMain.DirTmp, file);
                return percorso;

            }
            set { }
        }
        /// <summary>
        /// utilizzato in input_punti_76 per prendere le reazioni vincolari delle travi
        /// </summary>
        /// <param name="ncond"></param>
        /// <param name="ncomb"></param>
        /// <returns></returns>
        public List<clCarico> get_data_reazioni_vincolari(int ncond, int ncomb)
        {
            /*
             * di esempio
              node n7
                condizione1: Fx=0.000000;Fy=36.19999970;Fz=3630.900000;Mx=0.0000;My=0.000000;Mz=0.000000;
                condizione2: Fx=0.000000;Fy=36.19999970;Fz=17072.50000;Mx=0.0000;My=0.000000;Mz=0.000000;
                end_node n7
             */
            List<clCarico> reazioni = new List<clCarico>();
            // Reads support reactions for one load condition or combination. ncomb ≥ 0 selects the
            // _nccf file and wins over ncond; otherwise ncond ≥ 0 selects _nlcf. With neither, or
            // a missing file, it returns null rather than an empty list. Each matching line yields
            // a clCarico whose numero is the node from the last 'node n' line and whose
            // combinazione_tipo is ncomb.
            int i = 0;
            string stringa = "";
            // With both indices negative, the stored view settings decide. Here the stored index
            // gets +1, as in get_data_sollecitazione.
            if (ncond < 0 && ncomb < 0)
            {
                if (this.carico_solaio_visualizza[2] == 0) ncond = this.carico_solaio_visualizza[3] + 1;
                if (this.carico_solaio_visualizza[2] == 1) ncomb = this.carico_solaio_visualizza[3] + 1;
            }
            //secodno filecarichi trave prendo le reazioni node n p1 al variare della condizione
            double conv_m2mm = 1000.0;
            string filein = "";
            if (ncond >= 0) filein = this.filedati_carico_solaio_out_reazioni_vincolari(1);
            if (ncomb >= 0) filein = this.filedati_carico_solaio_out_reazioni_vincolari(0);
            if (filein == "") return null;
            if (File.Exists(filein) == false) return null;
            string testo = "";
            clCarico reaz = new clCarico();
            int j = 0;
            using (StreamReader sr = new StreamReader(filein))
            {
                while ((stringa = sr.ReadLine()) != null)
                {
                    if (stringa.StartsWith("node n"))
                    {
                        //node n1
                        testo = stringa.Replace("node n", "").Trim();
                        // The node number is kept for the reaction lines that follow it; lines
                        // before any node header are numbered 0.
                        i = clFunctionsGen.func_converti_string_to_int(testo);
                    }
                    if (stringa.StartsWith("condizione"))
                    {
                        //trave idx 2 condizione1: Fx=-56.66560;Fy=-28559.90;Fz=0.000000;Mx=-84.92348;My=0.000000;Mz=46.15015;
                        string[] spl = stringa.Split(':');
                        //condizioni
                        if (spl[0].Replace("condizione", "").Trim() != ncond.ToString()) continue;
                        spl = spl[1].Split(';');
                        reaz = new clCarico();
                        reaz.combinazione_tipo = ncomb;
                        reaz.numero = i;
                        for (j = 0; j < spl.Length; j++)
                        {
                            string[] spl_c = spl[j].Split('=');
                            // Pieces without exactly one '=' are ignored, such as the empty piece
                            // after the trailing ';'.
                            if (spl_c.Length == 2)
                            {
                                if (spl_c[0] == "Fx") reaz.Fx = clFunctionsGen.func_converti_string_to_db(spl_c[1]);
                                if (spl_c[0] == "Fy") reaz.Fy = clFunctionsGen.func_converti_string_to_db(spl_c[1]);
                                if (spl_c[0] == "Fz") reaz.Fz = clFunctionsGen.func_converti_string_to_db(spl_c[1]);
                                if (spl_c[0] == "Mx") reaz.Mx = clFunctionsGen.func_converti_string_to_db(spl_c[1])/conv_m2mm;
                                if (spl_c[0] == "My") reaz.My = clFunctionsGen.func_converti_string_to_db(spl_c[1])/conv_m2mm;
                                if (spl_c[0] == "Mz") reaz.Mz = clFunctionsGen.func_converti_string_to_db(spl_c[1])/conv_m2mm;
                            }
                        }
                        reazioni.Add(reaz);
                    }
                    // Combination lines start with 'comb' and are matched on the number after
                    // 'combinazione'; they fill the same fields as condition lines.
                    if (stringa.StartsWith("comb"))
                    {
                        string[] spl = stringa.Split(':');
                        //combinazioni
                        if (spl[0].Replace("combinazione", "").Trim() != ncomb.ToString()) continue;
                        spl = spl[1].Split(';');
                        reaz = new clCarico();
                        reaz.combinazione_tipo = ncomb;
                        reaz.numero= i;
                        for (j = 0; j < spl.Length; j++)
                        {
                            string[] spl_c = spl[j].Split('=');
                            if (spl_c.Length == 2)
                            {
                                if (spl_c[0] == "Fx") reaz.Fx = clFunctionsGen.func_converti_string_to_db(spl_c[1]);
                                if (spl_c[0] == "Fy") reaz.Fy = clFunctionsGen.func_converti_string_to_db(spl_c[1]);
                                if (spl_c[0] == "Fz") reaz.Fz = clFunctionsGen.func_converti_string_to_db(spl_c[1]);
                                if (spl_c[0] == "Mx") reaz.Mx = clFunctionsGen.func_converti_string_to_db(spl_c[1])/ conv_m2mm;
                                if (spl_c[0] == "My") reaz.My = clFunctionsGen.func_converti_string_to_db(spl_c[1])/ conv_m2mm;
                                if (spl_c[0] == "Mz") reaz.Mz = clFunctionsGen.func_converti_string_to_db(spl_c[1])/ conv_m2mm;
                            }
                        }
                        reazioni.Add(reaz);
                    }
                }//fine while eof
            }            
            return reazioni;
        }
        
        /// <param name="position">0 sx,1 dx,2 sup dx,3 sup sx,int
        /// </param>
        /// <returns></returns>
        public double scostamenti_profilo_from_VertexLong(int position)
        {
            // Offset of a profile end, read from VertexList_long. Positions 0 and 1 look only at
            // vertices with y exactly h/2, and positions 2 and 3 at y exactly −h/2. Positions 0
            // and 3 return the smallest x below L/2, or L/2 if there is none. Positions 1 and 2
            // return the largest x above L/2 minus L, or −L if there is none. Any other position
            // returns 0. With L = 6000, h = 200 and vertices (−150, 100) and (6200, 100), position
            // 0 gives −150 and position 1 gives 200.
            if (this.VertexList_long == null) return 0.0;
            int sz = this.VertexList_long.GetLength(0);
            if (sz == 0) return 0.0;
            double lunghezzatravepiudestra = 0.0;
            double lunghezzatravepiudestra_dx = L/2.0;
            bool bfrontale = true;
            if (position > 1) bfrontale  = false;
            for (int i = 0; i < sz; i++)
            {
                // The sign tests and the exact-equality tests together keep only vertices on the
                // chosen edge; a value off by rounding is skipped.
                if (VertexList_long[i, 1] > 0 && bfrontale == false) continue;
                if (VertexList_long[i, 1] < 0 && bfrontale == true) continue;
                
                if (VertexList_long[i, 1] != this.h / 2 && bfrontale == true) continue;
                if (VertexList_long[i, 1] != -this.h / 2 && bfrontale == false) continue;
                if (position == 0 || position == 3)
                {
                    if (VertexList_long[i, 0] < this.L / 2.0)
                    {
                        if (lunghezzatravepiudestra_dx > VertexList_long[i, 0])
                        {
                            lunghezzatravepiudestra_dx = VertexList_long[i, 0];
                        }
                        continue;
                    }
                }
                if (position == 1 || position == 2)
                {
                    if (VertexList_long[i, 0] > this.L / 2.0)
                    {
                        if (lunghezzatravepiudestra < VertexList_long[i, 0])
                        {
                            lunghezzatravepiudestra = VertexList_long[i, 0];
                        }
                    }
                }
            }
            if (position == 0 || position == 3)
            {
                return lunghezzatravepiudestra_dx;
            }
            if (position == 1 || position == 2)
            {
                return lunghezzatravepiudestra - this.L;
            }
            return 0.0;
        }
        public List<double[]> get_data_sollecitazione(string tiposoll, int ncond, int ncomb, bool binvertiVM, int opt_fire)
        {
            // Builds a force or moment diagram along the chain of beams that make up this member.
            // Each point is {x, value, Xiso}: x is the position on the chain rounded to a whole
            // number, value is the chosen quantity, and Xiso is the raw file coordinate. The beams
            // come from Appoggi, or for a capriata from its beam-correspondence file, with each
            // beam renumbered to its bar number. With no beams, an empty list is returned.
            List<double[]> reazioni = new List<double[]>();
            double min = this.L;
            double max = 0.0;
            double inverti_vm = 1.0;
            if (binvertiVM == true) inverti_vm = -1.0;
            List<clTrave> travi = null;
            if (this.Appoggi != null)
            {
                travi = this.Appoggi.get_List_travi();
            }
            if (capriata_numero > 0)
            {
                string capriata_corrispondenza_travi = clFunctionsGen.capriata_filename_corrispondenza_travi_beam(capriata_numero);
                List<clBeam> tr = clFunctionsGen.Beams_trave_from_file(numero, capriata_corrispondenza_travi);
                travi = new List<clTrave>();
                foreach (clBeam be in tr)
                {
                    if (be != null)
                    {
                        be.trave.numero = be.numero;
                        travi.Add(be.trave);
                    }
                }
            }
            if (travi == null) return reazioni;
            if (travi.Count == 0) return reazioni;
            int i;
            double temp = 0.0;
            string stringa = "";
            //file input             
            if (ncond < 0 && ncomb < 0)
            {
                if (this.carico_solaio_visualizza[2] == 0) ncond = this.carico_solaio_visualizza[3] + 1;
                if (this.carico_solaio_visualizza[2] == 1) ncomb = this.carico_solaio_visualizza[3] + 1;
            }
            // An empty tiposoll takes the stored view setting. Codes 0–5 and the names vx, vy, n,
            // mx, my and mz/mt map to the file keys Fy, Fz, Fx, My, Mz, Mx; other text is used as
            // a key unchanged. Matching is on lowercase text, so 'Mx' given directly becomes My,
            // 'My' becomes Mz and 'Mz' becomes Mx. 'Fx', 'Fy' and 'Fz' pass through unchanged.
            if (tiposoll == "") tiposoll = this.carico_solaio_visualizza[1].ToString();
            string stmp = tiposoll.ToLower();
            if (stmp == "0" || stmp == "vx") tiposoll = "Fy";
            if (stmp == "1" || stmp == "vy") tiposoll = "Fz";
            if (stmp == "2" || stmp == "n") tiposoll = "Fx";
            if (stmp == "3" || stmp == "mx") tiposoll = "My";
            if (stmp == "4" || stmp == "my") tiposoll = "Mz";
            if (stmp == "5" || stmp == "mz" || stmp == "mt") tiposoll = "Mx";
            // Sign inversion is dropped for Fx and Mx, so binvertiVM affects only the shear and
            // bending values.
            if(tiposoll=="Mx" || tiposoll == "Fx")
            {
                //serve a nulla per forze x torcenti pari a zero comunque              
                inverti_vm = 1.0;
            }
            clCarico reaz = new clCarico();
            double kn_caso_speciale = 1.0;
            // Values of moment keys (those starting with M) are divided by 1000; forces are kept
            // as read.
            if (tiposoll.ToLower().StartsWith("m")) kn_caso_speciale = 1000.0;
            //travi
            foreach (clTrave trle in travi)
            {
                // Each beam reads its combined force file (or fire file with opt_fire = 1), or its
                // load-case file when ncond ≥ 0. The first beam whose file is missing ends the
                // loop, so later beams contribute no points.
                string file_sollecitazione = this.filedati_carico_solaio_out_combined_f_bar_sec(trle.numero, opt_fire);
                if (ncond >= 0) file_sollecitazione = this.filedati_carico_solaio_out_lcf_bar_sec(trle.numero);
                if (File.Exists(file_sollecitazione) == false || trle == null) break;
                /*
                 * file di esempio condizione o cimbinazione
                 trave idx 1 
                condizione1: Fx=-564.6645;Fy=-2034.098;Fz=0.000000;Mx=-41.05800;My=0.000000;Mz=-1502.518;
                x=0.000000;Fx=-549.0498;Fy=-2033.858;Fz=0.000000;Mx=-41.05800;My=0.000000;Mz=-1502.052;
                x=6000.000;Fx=-33.61468;Fy=2034.098;Fz=-3315.897;Mx=-41.05806;My=-3873.939;Mz=3076.810;
                condizione2: Fx=-44.95843;Fy=-254.0662;Fz=0.000000;Mx=-2.610113;My=0.000000;Mz=-173.3108;
                x=0.000000;Fx=-44.06642;Fy=-254.2358;Fz=0.000000;Mx=-2.616209;My=0.000000;Mz=-172.1236;
                x=6000.000;Fx=-2.716541;Fy=254.0662;Fz=-408.3586;Mx=-2.609647;My=541.4368;Mz=283.3378;
                condizione3: Fx=-324.5219;Fy=-757.7232;Fz=0.000000;Mx=-28.28857;My=0.000000;Mz=-626.7723;
                x=0.000000;Fx=-316.1601;Fy=-757.6220;Fz=0.000000;Mx=-28.30277;My=0.000000;Mz=-626.9170;
                x=6000.000;Fx=-17.28133;Fy=757.7232;Fz=-1269.197;Mx=-28.28529;My=-1462.878;Mz=1292.316;
                condizione4: Fx=-244.3993;Fy=-358.0486;Fz=0.000000;Mx=-6.851776;My=0.000000;Mz=-297.5791;
                x=0.000000;Fx=-238.5423;Fy=-357.9493;Fz=0.000000;Mx=-6.855453;My=0.000000;Mz=-297.7221;
                x=6000.000;Fx=-9.582373;Fy=358.0486;Fz=-634.5249;Mx=-6.847246;My=-186.2123;Mz=780.7419;
                 */

                using (StreamReader sr = new StreamReader(file_sollecitazione))
                {
                    while ((stringa = sr.ReadLine()) != null)
                    {
                        // Inside the matching condition block, each following line that starts
                        // with 'x' becomes one point. The block ends at the first other line, and
                        // the file is then left, so only the first matching block is read.
                        if (stringa.StartsWith("condizione"))
                        {
                            string[] condizione = stringa.Split(':');
                            //condizioni
                            if (condizione[0].Replace("condizione", "").Trim() != ncond.ToString()) continue;

                            while ((stringa = sr.ReadLine()) != null)
                            {
                                //x=6000.000;Fx=-33.61468;Fy=2034.098;Fz=-3315.897;Mx=-41.05806;My=-3873.939;Mz=3076.810;
                                //x=6817.002;Fx=-33.61468;Fy=2034.099;Fz=-11655.88;Mx=-41.05809;My=-22890.82;Mz=-20972.43;

                                if (stringa.StartsWith("x") == false) break;
                                string[] soll = stringa.Split(';');
                                double Xiso = -2.0;
                                double Xtrave = -1.0;
                                double carico_spec = 0.0;
                                for (i = 0; i < soll.Length; i++)
                                {
                                    string[] soll_car = soll[i].Split('=');
                                    if (soll_car.Length == 2)
                                    {
                                        if (soll_car[0] == "x")
                                        {
                                            Xiso = clFunctionsGen.func_converti_string_to_db(soll_car[1]);
                                            // The file coordinate is turned into a position along
                                            // this beam by xpos_abs_from_iso, using the beam
                                            // length.
                                            Xtrave = reaz.xpos_abs_from_iso(trle.L, Xiso, false);
                                        }
                                        if (soll_car[0] == tiposoll)
                                        {
                                            // prende il tipo di sollecitazione selezionata e lo mette in FN trave
                                            carico_spec = inverti_vm * clFunctionsGen.func_converti_string_to_db(soll_car[1]);
                                        }
                                    }
                                }
                                // A line without an x key keeps Xtrave = −1 and stops the block,
                                // as does a position beyond the beam length plus 1.
                                if (Xtrave < 0 || Xtrave > (trle.L + 1.0)) break;
                                // temp holds the summed lengths of earlier beams, so with two
                                // 6000-long beams a point at 3000 on the second is stored at 9000.
                                // max and min track the covered range for the rescaling below.
                                reazioni.Add(new double[] { Math.Round(temp + Xtrave, 0), carico_spec / kn_caso_speciale, Xiso });

                                max = Math.Max(max, temp + Xtrave);
                                min = Math.Min(min, temp + Xtrave);
                            }
                            break;
                        }
                        // Combination blocks are read the same way, matched on the number after
                        // 'combinazione'; max and min are updated before the point is added, with
                        // the same result.
                        if (stringa.StartsWith("comb"))
                        {
                            string[] condizione = stringa.Split(':');
                            //combinazioni
                            if (condizione[0].Replace("combinazione", "").Trim() != ncomb.ToString()) continue;
                            while ((stringa = sr.ReadLine()) != null)
                            {
                                //x=6000.000;Fx=-33.61468;Fy=2034.098;Fz=-3315.897;Mx=-41.05806;My=-3873.939;Mz=3076.810;
                                //x=6817.002;Fx=-33.61468;Fy=2034.099;Fz=-11655.88;Mx=-41.05809;My=-22890.82;Mz=-20972.43;

                                if (stringa.StartsWith("x") == false) break;
                                string[] soll = stringa.Split(';');
                                double Xiso = -2.0;
                                double Xtrave = -1.0;
                                double carico_spec = 0.0;
                                for (i = 0; i < soll.Length; i++)
                                {
                                    string[] soll_car = soll[i].Split('=');
                                    if (soll_car.Length == 2)
                                    {
                                        if (soll_car[0] == "x")
                                        {
                                            Xiso = clFunctionsGen.func_converti_string_to_db(soll_car[1]);
                                            Xtrave = reaz.xpos_abs_from_iso(trle.L, Xiso, false);
                                        }
                                        if (soll_car[0] == tiposoll)
                                        {
                                            // prende il tipo di sollecitazione selezionata e lo mette in FN trave                                        
                                            carico_spec = inverti_vm * clFunctionsGen.func_converti_string_to_db(soll_car[1]);
                                        }
                                    }
                                }
                                if (Xtrave < 0 || Xtrave > (trle.L + 1.0)) break;
                                max = Math.Max(max, temp + Xtrave);
                                min = Math.Min(min, temp + Xtrave);
                                // aggiungo il risultato alla lista
                                // gestendo i segni delle sollecitazioni                    
                                reazioni.Add(new double[] { Math.Round(temp + Xtrave, 0), carico_spec / kn_caso_speciale, Xiso });
                            }
                            break;
                        }
                    }//fine while eof
                }
                //preparo il prossimo loop
                temp += trle.L;
            }//fine foreach travi                        
            travi = null; reaz = null;
            if (reazioni.Count > 0)
            {
                // Stretches positions so the covered range equals Ltravever less any positive
                // rigid end lengths. With max 12000, min 0, Ltravever 12400 and no rigid ends, the
                // factor 12400/12000 ≈ 1.033 moves 9000 to 9300. Scaled positions are no longer
                // rounded, and Xiso stays as read. Nothing is scaled when either length is not
                // positive.
                double distanza = max - min;
                double distanza_res = (this.Ltravever - System.Math.Max(0, tratto_rigido_in) - System.Math.Max(0, tratto_rigido_fin));
                if (distanza > 0 && distanza_res > 0)
                {
                    double correz = distanza_res / distanza;
                    foreach (double[] dd in reazioni)
                    {
                        dd[0] = correz * dd[0];
                    }
                }
            }
            return reazioni;
        }
    }

}
