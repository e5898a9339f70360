/*
 * Holds the data and derived geometry of one wall element, and checks run on it store their
 * results in its fields. The build-up depends on tipo: tipo 1 reads the loghouse descriptor, tipo
 * 2 reads the XLam descriptor, and other values use studs (montante) plus sheathing panels. The
 * shape is a base of length b and height h. The top edge is raised at each end by
 * scostamenti_z_sup and can be broken at colmo_x by a rise colmo_h. alfa_top turns that shape into
 * two top slopes, and h_x, h_x_tot, b_top, x_prog_top, Ltop_tratto and the beam placement are
 * built on those slopes. Area feeds Area_netta, which feeds peso_proprio, which pso_kNm2_calcola
 * can use in turn.
 */
using System;
using System.Collections.Generic;
using VDProLib5;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
    [System.Serializable()]  //Bisogna mettere questo davanti ad ogni classe quando si vuol poter serializzare queste classi che contengono classi e liste
    public partial class clParete_PlatformFrame
    {
        /// <summary>
        /// numero is the only input to nome and to the four block names, so two walls with the same
        /// numero get identical names.
        /// </summary>
        public int numero;
        public int piano;
        public string descrizione;
        public int piano_sismico;
        public int piano_inferiore;
        public int allineamento;
        string _nome;
        /// <summary>
        /// The getter rebuilds the name from numero on every read, so a value given to the setter
        /// is lost at the next read; numero 7 gives "parete_pf-7".
        /// </summary>
        public string nome { get { _nome = "parete_pf-" + numero.ToString(); return _nome; } set { _nome = value; } }
        public string tag;
        public int tipo;
        public int num_archivio_std;
        public string extradata;
        public clParete_LogHouse loghouse;
        public clXLAM XLam;
        public string[] appoggio_tipo;
        /// <summary>
        /// Builds a new list on each call: four pairs of short label and longer description, with
        /// an empty description for the X-Lam floor entry.
        /// </summary>
        public List<string[]> appoggio_tipo_get_options() { return new List<string[]> { new string[] { "autom.", "automatico in funzione della posizione della parete e della presenza di pareti sottostanti" }, new string[] { "elem. c.a.", "elemento in c.a." }, new string[] { "solaio X-Lam", "" }, new string[] { "el. legno", "elemento in legno" } }; }
        public string[] posizioni_H;
        public int posizione_H;
        public clcomputo computo;
        public int esterna;
        public int pf_opt_pos_montanti; //0 gestico in funzione della connessione trave-montante, 1 centrati su travi
        public clTrave trave_solaio;
        public double htfond;
        public double btfond;
        public int opt_quota_aperture_fond;
        public int xlam_solaio_testa_numero; //numero del solaio di copertura se parete strutturale con solai X-Lam
        public int xlam_solaio_testa_verifica_giunto; //0 verifica connessione pannello X-Lam al setto, 1 verifica connessione alla trave di bordo del solaio
        /// <summary>
        /// Returns 0 unless b_max_pannello is positive or XLam.giunz_pannelli_in_fin is positive;
        /// in either of those cases it returns XLam.giunz_pannelli_opt. XLam is read even when the
        /// first test already passed, so it must be set.
        /// </summary>
        public int xlam_igiunz_verticali() { int r = 0; if (b_max_pannello > 0) r = 1; if (XLam.giunz_pannelli_in_fin > 0) r = 1; if (r > 0) r = XLam.giunz_pannelli_opt; return r; }
        double dh_inf_extra;
        public double b;
        public double h;
        public double[] Pin;
        public double[] Pfin;
        public clFilo filo_in;
        public clFilo filo_fin; //non usati se manca il filo di intersezione parete-filo
        public List<int> fili_interni;
        public double[] scostamenti_fili; // sostituisce eccentricità parete : [0] -> in ;  [1] -> fin
        public double[] scostamenti_z_sup; //[0] in, [1] fin - punti di arrivo travi
        public double[] scostamenti_z_inf; //[0] in, [1] fin - punti di partenza travi
        public double[] Trasla_2D; //quando le coordinate siano riferite ad un filo in pianta, trasla in un sistema di coordinate simile ma di pulite come x e y dal filo assegnato
        public int verso; //se verso = 1 il setto è disegnato con altezza aumentata verso destra
        public double alfa;//da x = 0 a x = colmo_x
        public double colmo_x;
        public double colmo_h;
        public int colmo_timpano; //0: desra - 1 sinistra - 2 top
        /// <summary>
        /// Starts from trave.b, or trave.h when trave is rotated by Rz = 90. A positive trave_0_h
        /// then overrides it for posizione_H 0, and a positive trave_0_h_elev overrides it for
        /// posizione_H 1.
        /// </summary>
        public double htrave0_get() { double r = trave.b; if (trave.Rz == 90) r = trave.h; if (posizione_H == 0 && trave_0_h > 0) r = trave_0_h; if (posizione_H == 1 && trave_0_h_elev > 0) r = trave_0_h_elev; return r; }
        /// <summary>
        /// Falls back in order: trave_0_h, then XLam.tavola_h, then 200, taking the first value
        /// that is positive.
        /// </summary>
        public double Xlam_tavola0_h() { double r = trave_0_h; if (r <= 0) r = XLam.tavola_h; if (r <= 0) r = 200; return r; }
        /// <summary>
        /// Returns the two top slopes in radians. With no rise, index 0 is the straight slope from
        /// start to end and index 1 stays 0. With a rise, index 0 climbs from the start to the
        /// break and index 1 descends from the break to the end. Example: b 4000, both offsets 0,
        /// colmo_x 2000, colmo_h 1000 gives atan(0.5) ≈ 0.4636 and −0.4636.
        /// </summary>
        public double[] alfa_top()
        {
            double[] r = new double[2];

            double diff_h = scostamenti_z_sup[1] - scostamenti_z_sup[0];
            r[0] = Math.Atan(diff_h / b);

            // These lines write back to the colmo_x field, so any caller of alfa_top leaves a
            // colmo_x outside 0..b reset to b/2, and later reads of colmo_x see the reset value.
            if (colmo_x < 0) colmo_x = b / 2;
            if (colmo_x > b) colmo_x = b / 2;

            if (colmo_h > 0)
            {
                double diff_h_2 = colmo_h;
                r[0] = Math.Atan(diff_h_2 / colmo_x);
                // The peak height is measured from the start offset, so the descent to the end
                // also covers the difference between the two end offsets. For example, offsets 0
                // and 300 with a rise of 1000 give a drop of 700 over b − colmo_x.
                diff_h_2 = scostamenti_z_sup[0] - scostamenti_z_sup[1] + colmo_h;
                r[1] = -Math.Atan(diff_h_2 / (b - colmo_x));
                // With the break at the start, the first slope has no length; atan of the infinite
                // quotient is discarded and both entries take the second slope.
                if (colmo_x == 0) r[0] = r[1];
            }

            return r;
        }
        public double[] cTsMs;
        /// <summary>
        /// Like the three names below it, this is computed from numero on each read and its setter
        /// does nothing.
        /// </summary>
        public string blk3Dname { get { return "blk_parete_PF_3D_" + numero.ToString(); } set { } }
        public string blk2Dname_front { get { return "blk_parete_PF_2D_front_" + numero.ToString(); } set { } }
        public string blk2Dname_laterale { get { return "blk_parete_PF_2D_laterale_" + numero.ToString(); } set { } }
        public string blk2Dname_top { get { return "blk_parete_PF_2D_top_" + numero.ToString(); } set { } }
        public clTrave montante;
        public double montante_unico_b;
        public double trave_0_h;
        public double trave_0_h_elev;
        public double montante_lat_b; //sezione degli eventuali montanti laterali
        public clTrave trave;
        public double trave_intermedia_b; //sezione delle eventuali travi intermedie
        public List<clSovraccarico> carichi;
        /// <summary>
        /// With a rise, the top-edge slopes are used. Otherwise the slopes come from the loads:
        /// index 0 takes the largest absolute solaio_alfa_dx and index 1 the largest absolute
        /// solaio_alfa_sx. Only loads that reference a floor and put at least half of their area on
        /// that side count. If no load qualifies, both entries are 0.
        /// </summary>
        public double[] alfa_falde_sovraccarichi()
        {
            //serve a determinare l'inclinazioen delle falde del tetto per calcolare il coefficiente di vento
            //i solai di interpiano vengono presi a zero, la copertura in base ai carichi in pianta
            if (colmo_h > 0)
            {
                return alfa_top();
            }
            else
            {
                double[] alfa2 = alfa_top();
                if (alfa2[0] > 5) return alfa_top();
                double[] r = new double[2];
                foreach (clSovraccarico sov in carichi)
                {
                    if (sov.solaio_numero == 0) continue;
                    if (sov.solaio_A_sx >= 0.5)
                    {
                        r[1] = Math.Max(r[1], Math.Abs(sov.solaio_alfa_sx));
                    }
                    if (sov.solaio_A_dx >= 0.5)
                    {
                        r[0] = Math.Max(r[0], Math.Abs(sov.solaio_alfa_dx));
                    }
                }
                return r;
            }
        }

        public clTrave cordolo_solaio;
        public List<clSolaioLegno> Solai;
        public int montante_spigolo_esiste;
        public double montante_spigolo_b;
        public double montante_spigolo_b_travi;
        public int montante_spigolo_startend; //start è in, end è fin
				//eccentricità della trave di banchina
        public clTrave trave_banchina;
        public List<clTrave> travi_banchina_extra;
        public double[] chiodatura_dista4_min;
        public int numero_montanti_portanti;
        public List<double> vento_cp_diretto;
        public List<double> vento_cp_copertura_falda_in;
        public List<double> vento_cp_copertura_falda_fin;
        public double[] vento_aree_falda;
        public double pso_kNm2;

        /// <summary>
        /// Places trave along the top of the wall. The plan ends come from Pin and Pfin. Each z is
        /// the top height at that end (h plus its offset) minus half of trave.h, measured
        /// vertically through the slope. Pin[2] is not added, so z is relative to the wall base.
        /// </summary>
        public void calcola_coordinate_trave(int falda)
        {

            if (trave == null) return;
            if (trave.Pin == null) trave.Pin = new double[3];
            if (trave.Pin.Length != 3) trave.Pin = new double[3];
            if (trave.Pfin == null) trave.Pfin = new double[3];
            if (trave.Pfin.Length != 3) trave.Pfin = new double[3];
            double[] Pin_xy = new double[2] { Pin[0], Pin[1] };
            double[] Pfin_xy = new double[2] { Pfin[0], Pfin[1] };
            double[] alfa2 = alfa_top();
            double alfa_sopra = alfa2[0];
            double scos_sup_in = h + scostamenti_z_sup[0];
            double scos_sup_fin = h + scostamenti_z_sup[1];
            // For the second pitch (falda 1) of a ridged wall, the start moves along the plan
            // direction alfa by colmo_x, the descending slope is used, and the start z is raised
            // by the rise.
            if (colmo_h > 0 && num_archivio_std > 0 && falda == 1)
            {
                Pin_xy = clFunctionsGen.geomPolar(Pin_xy, alfa, colmo_x);
                alfa_sopra = alfa2[1];
                scos_sup_in += colmo_h;
            }
            // Example: h 3000, offsets 0, trave.h 200, flat top gives z = 3000 − 100 = 2900 at
            // both ends. With a slope of 0.4636 rad the deduction grows to 100/0.894 ≈ 112.
            double scostamenti_trave_z_0 = -0.5 * trave.h / Math.Cos(alfa_sopra) + scos_sup_in;
            double scostamenti_trave_z_L = -0.5 * trave.h / Math.Cos(alfa_sopra) + scos_sup_fin;
            trave.Pin = new double[3] { Pin_xy[0], Pin_xy[1], scostamenti_trave_z_0 };
            trave.Pfin = new double[3] { Pfin_xy[0], Pfin_xy[1], scostamenti_trave_z_L };
        }

        /// <summary>
        /// Scales the wall's unit load by an influence factor that grows with the wall's mid-height
        /// H0 relative to H. It divides by qa and stores the result in pso_kNm2. qa must be
        /// non-zero, or the result is infinite.
        /// </summary>
        public double pso_kNm2_calcola(double AgSg0, double H, double qa) //parametri unitari kNm
        {
            //qa è la "specifica progetto" che per una parete si riferisce ad un'area unitaria parete espressa in kNm2
            //l'area di influenza della parete viene computata tramite un moltiplicatore in termini di Ag den. regole tecniche ordinarie. Se la parete scende sino al piano di fondazione si assume un Ag esagerando o usando compe area una o moltiplicatore 1

            double H0 = Pin[2] + h / 2;
            // When the wall has no load tagged this way, the method returns 0 before assigning, so
            // pso_kNm2 keeps its previous value.
            clSovraccarico sov = clFunctionsGen.func_find_sovraccarico("tag-sovr_parete", 0, ref carichi);
            if (sov == null) return 0;
            double pp = sov.carico.carico_pp; //kborm2
            // A carico_pp of −1 means the weight comes from this wall: peso_proprio over the gross
            // Area, scaled by the same factor 1000000 that peso_proprio uses. The openings are not
            // removed from this Area.
            if (pp == -1) pp = peso_proprio / (Area / 1000000);
            double carichi_unit = pp + sov.carico.carico_perm + sov.carico.carico_var * sov.carico.carico_psivar; //kborm2
            // Example: H0 1500, H 6 gives 3 × (1 + 0.25) − 0.5 = 3.25. The next line never lets
            // the factor drop below 1.
            double apH = 3 * (1 + H0 / (1000 * H)) - 0.5;
            double Ato = Math.Max(1, apH) * AgSg0;
            double pSo = Ato * carichi_unit / qa;//kNm2
            pso_kNm2 = pSo;
            return pSo;

        }

        public int Norma;
        public string[] NOrme;
        public int colonna2018;
        public int gM_sism_2018;
        double _gammaMu;
        /// <summary>
        /// Recomputed on every read, so anything assigned through the setter is overwritten. Norma
        /// 0 gives 1.3, and Norma 1 gives 1.5. Norma 2 gives 1.5 − 0.1 × colonna2018, so
        /// colonna2018 = 1 gives 1.4. Any positive combinazione_tipo lowers these to 1. Under Norma
        /// 2 with combinazione_tipo 2, a positive gM_sism_2018 is used instead. Any other Norma
        /// gives 0.
        /// </summary>
        public double gammaMu { get { double r = 0; if (Norma == 0) { r = 1.3; if (combinazione_tipo > 0) r = 1; } if (Norma == 1) { r = 1.5; if (combinazione_tipo > 0) r = 1.0; } if (Norma == 2) { r = 1.5 - 0.1 * colonna2018; if (combinazione_tipo > 0) r = 1.0; if (gM_sism_2018 > 0 && combinazione_tipo == 2) r = gM_sism_2018; } _gammaMu = r; return _gammaMu; } set { _gammaMu = value; } }
        public double FC;
        public int LC; //DLVH
        public int classe_servizio;
        public int combinazione_tipo;
        public double s_pannello; //se 0 è solo intelaiatura
        public int pannello_doppio; //se è un pannello doppio
        public double b_max_pannello;
        public double h_max_pannello; //altezza del pannello standard, le aperture rovinano la continuità
        public double L_max_parete; //lmax flessione fuori piano parete a doppia parete
        public double L_max_traverso; //lmax flessione fuori piano traverso di piano
        public double n_pannelli; //numero di pannelli se parete multipannello
        public int vincolo_testa; //sistema e sforzi utilizzati per il resisma in direzione perpendicolare al piano della parete
        public double rbh_min;
        public int opt_calc_rig;
        public double b_pannello_collab;
        public double pannello_X0;
        /// <summary>
        /// Finds the height of the topmost, cut-down log so that whole logs plus the sill beams
        /// fill a height hsez. A negative hsez means the lower top height at the two ends, less the
        /// floor curb. A zero hsez returns the stored value unchanged. If assegna is 1, the result
        /// is stored in loghouse.last_log_h. Without loghouse the result is 0.
        /// </summary>
        public double last_log_h_calcola(double hsez, int assegna)
        {
            if (loghouse == null) return 0;
            double log_h = loghouse.last_log_h;
            double h_sol = 0;
            double h_sol2 = 0;
            // The curb is measured vertically, so its thickness is divided by the cosine of each
            // top slope.
            if (cordolo_solaio.esiste == 1)
            {
                double[] alfa = alfa_top();
                h_sol = cordolo_solaio.h / Math.Cos(alfa[0]);
                h_sol2 = cordolo_solaio.h / Math.Cos(alfa[1]);
            }
            if (hsez < 0)
                hsez = Math.Min(h_x(0) - h_sol, h_x(b) - h_sol2);
            if (hsez == 0)
            {
                if (assegna == 1)
                    loghouse.last_log_h = log_h;
                return log_h;
            }
            double h_fromtop = 0;
            // esiste is used as a 0/1 multiplier, so absent sill beams add no height.
            h_fromtop += (trave_banchina.esiste) * trave_banchina.h;
            foreach (clTrave banchina in travi_banchina_extra)
                h_fromtop += banchina.esiste * banchina.h;
            double hsez_free = hsez - h_fromtop;
            // Example: hsez 2900, one sill of 100, log height 160 gives 2800/160 = 17.5, which
            // floors to 17, and leaves 2900 − 100 − 2720 = 80.
            int n_logs = (int)Math.Floor(hsez_free / loghouse.trave.h);
            log_h = hsez - h_fromtop - n_logs * loghouse.trave.h;
            // A remainder of zero or less becomes a full log plus that remainder. An exact fit
            // therefore returns 160 rather than 0, and a free height of −50 gives 110.
            if (log_h <= 0) log_h = loghouse.trave.h + log_h;
            if (assegna == 1)
                loghouse.last_log_h = log_h;
            return log_h;
        }
        public double Klat; //rigidezza laterale a taglio
        public double Klat_slu; //rigidezza laterale a taglio
        public int klat_opt_connessioni;
        public double Klat_sld; //rigidezza laterale a taglio in fase SLD
        /// <summary>
        /// Wall thickness, chosen in this order: trave.b for a wall with num_archivio_std −1, then
        /// the log width for tipo 1, then XLam.spessore() for tipo 2. For tipo 1 or 2, a missing
        /// descriptor gives 0. The setter is ignored.
        /// </summary>
        public double s
        {
            get
            {
                if (num_archivio_std == -1 && trave != null) return trave.b;
                if (tipo == 1 && loghouse == null) return 0;
                if (tipo == 1 && loghouse.trave == null) return 0;
                if (tipo == 1) return loghouse.trave.b;
                if (tipo == 2 && XLam == null) return 0;
                if (tipo == 2 && XLam != null) return XLam.spessore();
                // For a stud wall, the stud depth plus one or two sheathing layers: a stud of 120
                // with a double panel of 15 gives 120 + 2 × 15 = 150.
                return montante.h + (1 + pannello_doppio) * s_pannello;
            }
            set { }
        }
        public double Vrk_parete; //su descrittore XLam o solo intelaiatura
        public double[] Vrk_parete_arr;
        public double Xk; //capacità duttile parete considerando solo i componenti deformabili;
        public double[] Pg_parete;
        public double[] Pg;
        public double[] Pg_glob; //solo pareti.
        public double Lnetta;
        public double delta_X;
        public double delta_Y;
        public double delta_X_sld;
        public double delta_Y_sld;
        public List<double[]> intersezioni_travi_data;
        public double[] drift_SLD;
        public double[] drift_limite_rapp;

        //portate elementi parete
        double Frk_tiedown;
        double Frk_holdown;
        double Vrk_scorrimento;
        public double massa_sismica;
        public double massa_sismica_parete;
        public double peso_carichi_tot;
        public double peso;
        public List<double[]> ListaPorte;
        /// <summary>
        /// Gross face area. A wall tagged "trave" uses trave.h times the sloped top length. In the
        /// other cases the result is clamped at 0, and the setter is ignored.
        /// </summary>
        public double Area
        {
            get
            {
                double r;
                double L, LP, s1, s2;
                if (tag == "trave")
                {
                    double b = b_top();
                    r = trave.h * b;
                    return r;
                }
                // For colmo_timpano 1, each side is a trapezoid between the peak height hmax (curb
                // included) and that end's height h plus its offset. Each side equals width ×
                // (hmax + end height) / 2.
                if (colmo_h > 0 && colmo_timpano == 1)
                {
                    double hmax = h_max + cordolo_solaio.esiste * cordolo_solaio.h;
                    L = colmo_x * hmax - colmo_x * (hmax - h - scostamenti_z_sup[0]) / 2;
                    LP = (b - colmo_x) * hmax - (b - colmo_x) * (hmax - h - scostamenti_z_sup[1]) / 2;
                    s1 = L + LP;
                    return Math.Max(s1, 0);
                }
                double a_loghouse_add = 0;
                // For tipo 1, the log extensions dL at both ends add area up to the lower of the
                // two end heights.
                if (tipo == 1) a_loghouse_add = (loghouse.dL[0] + loghouse.dL[1]) * (h + Math.Min(scostamenti_z_sup[0], scostamenti_z_sup[1]));
                // Example: h_media 3000, no curb, b 4000 gives 12000000.
                r = Math.Max(0, (h_media + cordolo_solaio.esiste * cordolo_solaio.h) * b + a_loghouse_add);
                return r;
            }
            set { }
        }

        /// <summary>
        /// Subtracts each opening's full b × h from Area and clamps at 0, so the result is never
        /// negative.
        /// </summary>
        public double Area_netta
        {
            get
            {
                double r = Area;
                foreach (clApertura ap in Aperture) r -= ap.b * ap.h;
                return Math.Max(r, 0);
            }
            set { }
        }
        public double _peso_proprio;
        /// <summary>
        /// Self-weight of the wall. The getter also stores the value in _peso_proprio on the beam
        /// and stud-wall paths, though not on the log path.
        /// </summary>
        public double peso_proprio
        {
            get
            {
                // The net area is read before the loghouse checks, and Area itself reads loghouse
                // for tipo 1.
                double arean = Area_netta / 1000000.0;
                if (tipo == 1 && loghouse == null) return 0;
                if (tipo == 1 && loghouse.trave == null) return 0;
                if (tipo == 1 && loghouse.trave.legno == null) return 0;
                double r = 0;
                // A beam-like wall takes its weight from trave over the sloped top length b_top.
                if (num_archivio_std == -1 || tag == "trave")
                {
                    double bb = b_top();
                    r = trave.peso_proprio_kN(bb);
                    _peso_proprio = r;
                    return r;
                }
                // For a log wall, the weight is net area times log width times density.
                if (tipo == 1) return arean * loghouse.trave.b * loghouse.trave.legno.rok / 100000.0;
                double ht = h_media / 1000.0;
                // V1 is the sheathing: the net area times one or two layers of thickness
                // s_pannello, times the panel density.
                double V1 = arean * (1 + pannello_doppio) * s_pannello * legno_pannello.rok / 100000.0;
                // V2 is the weight per unit length of one stud; every framing term below is a
                // length multiplied by V2.
                double V2 = montante.b * montante.h * montante.legno.rok / 100000000.0;
                // Example for the line below: b 6000, b_max_pannello 2500, 5 studs per panel gives
                // ceil(2.4) = 3 panels and 3 × 4 + 1 = 13 studs.
                r = V2 * numero_montanti_x_pannello;
                // Studs of all ceil(b / b_max_pannello) panels, neighbours sharing an edge stud.
                if (b_max_pannello > 0) r = V2 * (Math.Ceiling(b / b_max_pannello) * (numero_montanti_x_pannello - 1) + 1);
                // The stud count is multiplied by the mean height in the scaled unit h_media/1000.
                double Vtot = r * ht;
                // Adds the bottom plate (length b) and the top plate (sloped length b_top).
                Vtot += (b + b_top()) * V2 / 1000.0;
                // For each opening, adds framing in proportion to 2 × ht + 2 × ap.b.
                foreach (clApertura ap in Aperture) Vtot += (2 * ht + 2 * ap.b) * V2 / 1000.0;
                // V3 is always 0.
                double V3 = 0;
                r = Vtot + V1 + V3;
                _peso_proprio = r;
                return r;
            }
            set { _peso_proprio = value; }
        }
        /// <summary>
        /// Largest overhang at each end. A load with a negative dXin or dXfin sticks out by that
        /// amount, so dXin values −300 and −150 give 300. With opt 0 and an existing curb, the curb
        /// offsets at index 0 and index 2 are added. Without a curb and without loads, the result
        /// is [0, 0].
        /// </summary>
        public double[] max_sporgenze_in_fin(int opt)
        {
            double[] r = new double[2];
            if (cordolo_solaio.esiste == 0 && carichi.Count == 0) return r;
            foreach (clSovraccarico sov in carichi)
            {
                if (sov.dXin < 0) r[0] = Math.Max(r[0], -sov.dXin);
                if (sov.dXfin < 0) r[1] = Math.Max(r[1], -sov.dXfin);
            }
            if (opt == 0 && cordolo_solaio.esiste == 1)
            {
                r[0] += cordolo_solaio.scostamenti_fili[0];
                r[1] += cordolo_solaio.scostamenti_fili[2];
            }
            return r;
        }
        /// <summary>
        /// Uses the sill width when a sill exists; otherwise half of s.
        /// </summary>
        public double spessore_piede()
        {
            if (trave_banchina.esiste == 1) return trave_banchina.b;
            return s / 2;
        }
        /// <summary>
        /// Height of the top edge at plan abscissa x_prog. A wall with num_archivio_std −1 is
        /// treated as one straight line. Otherwise a vertical line at x_prog is intersected with
        /// the relevant part of the top edge. If geomInters finds no intersection, the result is 0.
        /// </summary>
        public double h_x(double x_prog)
        {
            double r = h;
            double[] pt0 = new double[2] { 0, h + scostamenti_z_sup[0] };
            double[] ptn = new double[2] { b, h + scostamenti_z_sup[1] };
            double[] pxi = new double[2] { x_prog, 0 };
            double[] pxf = new double[2] { x_prog, 1000 };
            double[] inter = new double[2];
            if (num_archivio_std == -1)
            {
                pt0 = new double[3] { 0, 0, h + scostamenti_z_sup[0] };
                ptn = new double[3] { b, 0, h + scostamenti_z_sup[1] };
                r = clMath.retta_get_z_from_progressiva(pt0, ptn, x_prog);
                return r;
            }
            // Before the start, the first slope is extended backward from the start point, and at
            // x_prog < 0 the height is read on that extension.
            if (x_prog < 0)
            {
                double alfa2 = alfa_top()[0];
                double[] pt0p = clFunctionsGen.geomPolar(pt0, alfa2 + Math.PI, 1000);
                inter = clFunctionsGen.geomInters(0, pxi, pxf, pt0, pt0p);
                if (inter == null) return 0;
                return inter[1];
            }
            // Past the end, the extension uses alfa_top()[1]. Without a rise, that slope is 0, so
            // the height stays level at the end height.
            if (x_prog > b)
            {
                double alfa2 = alfa_top()[1];
                double[] ptnp = clFunctionsGen.geomPolar(ptn, alfa2, 1000);
                inter = clFunctionsGen.geomInters(0, pxi, pxf, ptn, ptnp);
                if (inter == null) return 0;
                return inter[1];
            }
            // A break at either end simply raises that end, and the edge stays straight.
            if (colmo_x == 0 && colmo_h > 0) pt0[1] += colmo_h;
            if (colmo_x == b && colmo_h > 0) ptn[1] += colmo_h;
            // With an interior break, the segment on the side of x_prog is used; x_prog equal to
            // colmo_x falls on the first. Example: h 3000, offsets 0, colmo_x 2000, rise 1000, x
            // 1000 gives 3500.
            if (colmo_x > 0 && colmo_x < b && colmo_h > 0)
            {
                double[] pmx = new double[2] { colmo_x, h + scostamenti_z_sup[0] + colmo_h };
                if (colmo_x >= x_prog)
                {
                    inter = clFunctionsGen.geomInters(0, pxi, pxf, pt0, pmx);
                    if (inter == null) return 0;
                    return inter[1];
                }
                else
                {
                    inter = clFunctionsGen.geomInters(0, pxi, pxf, ptn, pmx);
                    if (inter == null) return 0;
                    return inter[1];
                }
            }
            inter = clFunctionsGen.geomInters(0, pxi, pxf, pt0, ptn);
            if (inter == null) return 0;
            r = inter[1];
            return r;
        }
        /// <summary>
        /// h_x plus the floor curb measured vertically. Nothing is added when num_archivio_std is
        /// −1 or when the curb is null or absent.
        /// </summary>
        public double h_x_tot(double x_prog)
        {
            double r = h_x(x_prog);
            if (num_archivio_std == -1) return r;
            if (cordolo_solaio == null) return r;
            if (cordolo_solaio.esiste == 0) return r;
            double hsol = cordolo_solaio.h;
            double[] alfa = alfa_top();
            double ef = hsol;
            // Without a rise, the curb thickness is divided by the cosine of the single slope.
            // With a rise, the thickness is added as is up to colmo_x and divided by the cosine of
            // the second slope beyond it.
            if (colmo_h == 0)
                ef = hsol / Math.Cos(alfa[0]);
            if (colmo_h > 0 && x_prog > colmo_x && colmo_x > 0)
                ef = hsol / Math.Cos(alfa[1]);
            r += ef;
            return r;
        }
        /// <summary>
        /// Length along the top edge. Example: b 4000 split at 2000, both slopes 0.4636 rad, gives
        /// 2000/0.894 × 2 ≈ 4472. A flat top returns b.
        /// </summary>
        public double b_top()
        {
            double[] alfa2 = alfa_top();
            if (alfa2 == null) return 0;
            if (alfa2.Length != 2) return 0;
            double r = b / Math.Cos(alfa2[0]);
            if (colmo_h > 0)
                r = colmo_x / Math.Cos(alfa2[0]) + (b - colmo_x) / Math.Cos(alfa2[1]);
            return r;
        }
        /// <summary>
        /// Repeats the b_top length and extends it at each end.
        /// </summary>
        public double b_top_cordolo()
        {
            if (cordolo_solaio.esiste == 0) return b_top();
            double sc_in = cordolo_solaio.scostamenti_fili[0];
            double sc_fin = cordolo_solaio.scostamenti_fili[2];
            double[] sporgenze = max_sporgenze_in_fin(0);
            double sp_in = 0;
            double sp_fin = 0;
            // Where the curb offset at an end is non-zero, that offset alone is the extension.
            // Where it is zero, the largest load overhang is used instead. max_sporgenze_in_fin(0)
            // adds the same offsets, but they are zero in that case, so nothing is counted twice.
            if (sc_in == 0) sp_in = sporgenze[0];
            if (sc_fin == 0) sp_fin = sporgenze[1];
            double ext_in = sc_in + sp_in;
            double ext_fin = sc_fin + sp_fin;
            double[] alfa2 = alfa_top();
            if (alfa2 == null) return 0;
            if (alfa2.Length != 2) return 0;
            double r = b / Math.Cos(alfa2[0]);
            if (colmo_h > 0)
                r = colmo_x / Math.Cos(alfa2[0]) + (b - colmo_x) / Math.Cos(alfa2[1]);
            return r + ext_in + ext_fin;
        }
        /// <summary>
        /// Turns a plan abscissa into a length along the top edge. Past an interior break, the full
        /// first piece is added to the part beyond the break, divided by the second cosine.
        /// </summary>
        public double x_prog_top(double x_prog)
        {
            double[] alfa2 = alfa_top();
            if (alfa2 == null) return x_prog;
            if (alfa2.Length != 2) return x_prog;
            double r = x_prog / Math.Cos(alfa2[0]);
            if (colmo_h > 0 && colmo_x > 0 && x_prog < colmo_x)
                r = x_prog / Math.Cos(alfa2[0]);
            if (colmo_h > 0 && colmo_x > 0 && x_prog > colmo_x)
                r = colmo_x / Math.Cos(alfa2[0]) + (x_prog - colmo_x) / Math.Cos(alfa2[1]);
            return r;
        }
        /// <summary>
        /// Maps a length along the top edge back toward a plan abscissa by multiplying by the
        /// cosine. Past colmo_x, the sloped length of the first piece is subtracted first, and the
        /// rest is scaled by the second cosine.
        /// </summary>
        public double x_prog_from_top_to_base(double x_prog)
        {
            double[] alfa2 = alfa_top();
            if (alfa2 == null) return x_prog;
            if (alfa2.Length != 2) return x_prog;
            double r = x_prog * Math.Cos(alfa2[0]);
            if (colmo_h > 0 && colmo_x > 0 && x_prog < colmo_x)
                r = x_prog * Math.Cos(alfa2[0]);
            if (colmo_h > 0 && colmo_x > 0 && x_prog > colmo_x)
                r = colmo_x + (x_prog - colmo_x / Math.Cos(alfa2[0])) * Math.Cos(alfa2[1]);
            return r;
        }

        /// <summary>
        /// Mean height used for areas and weight. For colmo_timpano 0 with a rise, the two
        /// trapezoids up to h_max are divided by b. Example: b 4000, h 3000, offsets 0, break at
        /// 2000 with rise 1000 gives 14000000/4000 = 3500. Otherwise the result is h plus the mean
        /// of the two offsets.
        /// </summary>
        public double h_media
        {
            get
            {
                double r = 0;
                if (colmo_h > 0 && colmo_timpano == 0)
                {
                    double hmax = (h_max);
                    double L = colmo_x * hmax - colmo_x * (hmax - h - scostamenti_z_sup[0]) / 2;
                    double LP = (b - colmo_x) * hmax - (b - colmo_x) * (hmax - h - scostamenti_z_sup[1]) / 2;
                    r = (L + LP) / b;
                    return r;
                }
                r = (scostamenti_z_sup[0] + scostamenti_z_sup[1]) / 2;
                return r + h;
            }
            set { }
        }
        /// <summary>
        /// With a rise and colmo_timpano 0, the peak is h plus the start offset plus the rise.
        /// Otherwise it is h plus the larger end offset.
        /// </summary>
        public double h_max
        {
            get
            {
                double r = 0;
                if (colmo_h > 0 && colmo_timpano == 0)
                {
                    r = colmo_h;
                    r += scostamenti_z_sup[0];
                }
                else
                {
                    r = Math.Max(scostamenti_z_sup[0], scostamenti_z_sup[1]);
                }
                return r + h;
            }
            set { }
        }
        /// <summary>
        /// A negative num_archivio_std returns b regardless of itratto. An index outside the rows
        /// of Arr_Lx returns 0. Otherwise the result is the sum of columns 0, 5 and 6 of that row.
        /// </summary>
        public double bi_lordo(int itratto)
        {
            double r = 0;
            if (num_archivio_std < 0) return b;
            if (itratto < 0) return 0;
            int nt = Arr_Lx.GetLength(0);
            if (itratto >= nt) return 0;
            r = Arr_Lx[itratto, 0] + Arr_Lx[itratto, 5] + Arr_Lx[itratto, 6];
            return r;
        }
        /// <summary>
        /// Sloped top length between two plan abscissas. An xend of −1 stands for b.
        /// </summary>
        public double Ltop_tratto(double xstart, double xend)
        {
            double r = 0;
            double LA = 0;
            double LP = 0;
            double alfaA = alfa_top()[0];
            double alfaP = alfa_top()[1];
            if (xend == -1) xend = b;
            if (colmo_h == 0 || xend <= colmo_x)
                LA = (xend - xstart) / Math.Cos(alfaA);
            else
            {
                // Clamping both ends to colmo_x splits the span at the break. Example: 1000 to
                // 3000 with the break at 2000 gives 1000/cos(first slope) + 1000/cos(second
                // slope). If both abscissas lie past the break, LA is 0.
                LA = (Math.Min(colmo_x, xend) - Math.Min(colmo_x, xstart)) / Math.Cos(alfaA);
                LP = (Math.Max(colmo_x, xend) - Math.Max(colmo_x, xstart)) / Math.Cos(alfaP);
            }
            r = LA + LP;
            return r;
        }
        public double status_verifica_taglio;
        public double status_verifica_scorrimento;
        public double status_verifica_scorrimento_dormfond;
        public double status_verifica_scorrimento_fond;
        public double status_verifica_ribaltamento;
        public double status_verifica_pressoflessione;
        public double status_verifica_N;
        public double status_verifica_duttilità;
        public double status_verifica_ingobbamento;
        public double status_verifica_distanze_hold;
        public double status_verifica_distanze_tie;
        public double status_verifica_distanze_scorrim;
        public double status_verifica_SLD;
        public double status_verifica_SLO;
        public double status_verifica_flessione;
        public double status_verifica_SisOrt;
        public double status_verifica_SisOrt_PD;
        public double status_verifica_dist_chiodatura;
        public double status_verifica_connessioni_pannelli_xlam;
        public double status_verifica_connessione_montanti;
        public double status_verifica_connessione_solaio;
        public double status_verifica_connessione_PF_trave_montante;
        public double status_verifica_GR;
        public double[] status_verifica_cordolo_solaio;
        public double[] status_verifica_architravi;
        public double coeff_sic_min_sisma_parall;
        public double coeff_sic_min_sisma_parall_tag;
        public double[] status_verifica_cerchiature;
        public double status_verifica_gen;

        public List<double[,]> ListVer_gen;
        public List<double[,]> ListVer_taglio;
        public List<double[,]> ListVer_scorrimento;
        public List<double[,]> ListVer_scorrimento_dorm;
        public List<double[,]> ListVer_pf;
        public List<double[,]> ListVer_ribaltamento;
        public List<double[,]> ListVer_SLD;
        public List<double[,]> ListVer_SismOrto;
        public List<double[,]> ListVer_Fless_orizz;
        public List<double[,]> ListVer_flessione;
        public List<double[,]> ListVer_cordsolaio;
        public List<double[,]> ListVer_conn_pann_xlam;
        public List<double[,]> ListVer_conn_solaio_parete;
        public List<double[,]> ListVer_architravi_sbalzi;
        public List<double[,]> ListVer_cerchiature;

        public double sovrares_scorr_min;
        public double sovrares_rib_min;
        public XmlDocument XmlDoc;
        public XmlNode xRoot;
        public XmlNode xMessaggi;
        public XmlNode xVerifiche;
        public XmlNode xDatiInput;
        public XmlNode xMsgVerifiche;
        public XmlNode xExtraData;
        public XmlNode xParametri;

        public double[] V_sism_parallelo;
        public double[] V_sism_parallelo_tot;
        public int verifica_sisma_parallelo_opt; //in parete, la verifica con Vsismoriz è bypassata se a tFin non si passa, ma possono variare i risultati e le sollecitazioni a diverse eccentricità
        public int verifica_sisma_ort_opt;
        public int pannello_opt;

        public double tavolato_45_s;
        public double tavolato_45_h;
        public string tavolato_45_classe;
        public int verifica_pf_platform_opt;
        public int verifica_cordoli_architravi_cerchiature_opt;
        public double Nsd_agg_rib;


        public int dissipativa;
        public double q0;
        public clConnettore chiodo;
        public clConnettore connettore_holdown;
        public clConnettore connettore_tiedown;
        public clConnettore connettore_scorrimento;
        public clConnettore connettore_cordolo_parete;
        public clTirafondo tirafondo;
        public clTirafondo tirafondo_scorrimento;
        public int[] connettore_scorrimento_num_min;
        public int[] connettore_scorrimento_num;
        public double connettore_scorrimento_passo;
        public int scorrimento_tipo_conn; //lato parete o lato parete e lato fondazione su dormiente nella messa in conto della rigidezza
        public int scorrimento_ca; //messa in opera contro casseforme
        public int ribaltamento_tipo_conn;

        public double[] Nrk_thd;
        public List<double[]>[] angolari_x_tratti;
        public List<double[]>[] piastre_x_tratti;
        public int angolare_esiste;

        public int piastra_taglio_numero;
        public int conn_rib_opt;
        public int conn_rib_aggiuntive;
        public clBloccoPiastre piastre_scorrimento;
        public double connettore_scorrimento_Vrk;
        public clBloccoPiastre angolare_PF_trave_montante;

        public clConnettore viti_dormiente_fondazione;
        public clConnettore viti_dormiente_fondazione_05;

        public clPiastra piastra_tiedown;
        public clBloccoPiastre Blocco_HoldDown;
        public int klat_montanti_esiste;

        public int aperture_opt;

        public clMaterialeLegno legno_pannello;
        public List<clParametro> Parametri;
        public List<clApertura> Aperture;
        public List<clSollecitazione> Sollecitazioni;
        public List<clSollecitazione> Sollecitazioni_Scarichi;

        public List<clSollecitazione> Sollecitazioni_condizione;
        public List<clSollecitazione> Sollecitazioni_combinate;
        public List<clSollecitazione> Sollecitazioni_combinate_SLD;
        public List<clSollecitazione> Sollecitazioni_SLD;
        public List<clSollecitazione> Sollecitazioni_combinate_espl;
        public List<clSollecitazione> Sollecitazioni_combinate_cordoli;
        public List<clSollecitazione> Sollecitazioni_condizione_diretti;
        public List<clSollecitazione> Sollecitazioni_combinate_aperture_sbalzi;
        public List<clSollecitazione> Sollecitazioni_condizione_aperture_sbalzi;
        public List<clSollecitazione> Sollecitazioni_aperture_sbalzi;
        public List<clSollecitazione> Sollecitazioni_combinate_cerchiature;

        public double passo_montanti;
        public double passo_montanti_interni;
        public int numero_montanti_x_pannello;
        public double r_passo_chiod_vertic;
        public double r_passo_chiod_vertic_bordo;
        public double[,] Arr_Lx;
        public double[] Klat_arr;
        public double[,] Klat_arr_joint;
        public double b_netta;
        public double[] klat_arr_normalized;
        public int idurata_carico_min;

        public List<vdPolyline> pannello_polylines;
        public List<vdRect> pannello_rect;
        public List<double[]> PosMontanti;
        public List<double[]> PosTieHoldDown;
        public List<List<double[]>> Punti_pannello;
        double _kmod;

        private static Comparison<clApertura> ku;
        /// <summary>
        /// For XLam segment itratto, with start x0 = [0] and end xf = [1], returns half the width
        /// of each qualifying opening: as a positive value at index 1 when the opening starts after
        /// x0, or as a negative value at index 0 when it starts before x0. The result is [0, 0]
        /// when the data is missing or the index is out of range.
        /// </summary>
        public double[] get_extension_L_tratti_sottofinestre(int itratto)
        {
            double[] r = new double[2] { 0, 0 };
            if (XLam == null) return r;
            if (XLam.ListTratti == null) return r;
            if (XLam.ListTratti.Count == 0) return r;
            // Openings with y below dy are skipped. An opening counts only when its horizontal
            // extent overlaps the segment widened by dx_esten on both sides.
            double dy = 200;
            double dx_esten = 50;
            if (itratto < 0 || itratto >= XLam.ListTratti.Count) return r;
            int iilista = itratto;
            double x0 = XLam.ListTratti[iilista][0];
            double xf = XLam.ListTratti[iilista][1];
            foreach (clApertura ap in Aperture)
            {
                if (ap.y < dy) continue;
                if (ap.x > xf + dx_esten) continue;
                if (ap.x + ap.b < x0 - dx_esten) continue;
                double apL2 = ap.b / 2.0;
                // A later qualifying opening overwrites an earlier value on the same side. An
                // opening starting exactly at x0 sets neither side.
                if (ap.x > x0) r[1] = apL2;
                if (ap.x < x0) r[0] = -apL2;
            }
            return r;
        }
        /// <summary>
        /// Writes the same half widths as get_extension_L_tratti_sottofinestre into two slots
        /// appended to every XLam segment. Nothing happens when estendi is 0 or when there are no
        /// segments.
        /// </summary>
        public void imposta_L_tratti_sottofinestre(int estendi)
        {
            if (estendi == 0) return;
            if (XLam == null) return;
            if (XLam.ListTratti == null) return;
            if (XLam.ListTratti.Count == 0) return;
            double dy = 200;
            double dx_esten = 50;
            int nc1 = 0;
            // All rows are first padded to the longest row length nc1 plus two zero slots. Each
            // call appends two more slots, and the values go into the newest pair.
            for (int t = 0; t < XLam.ListTratti.Count; t++) nc1 = Math.Max(nc1, XLam.ListTratti[t].Length);
            for (int t = 0; t < XLam.ListTratti.Count; t++)
            {
                double[] Larr1 = new double[nc1 + 2];
                for (int ii = 0; ii < XLam.ListTratti[t].Length; ii++) Larr1[ii] = XLam.ListTratti[t][ii];
                XLam.ListTratti[t] = new double[Larr1.Length];
                for (int ii = 0; ii < Larr1.Length; ii++) XLam.ListTratti[t][ii] = Larr1[ii];
            }
            for (int t = 0; t < XLam.ListTratti.Count; t++)
            {
                double x0 = XLam.ListTratti[t][0];
                double xf = XLam.ListTratti[t][1];
                foreach (clApertura ap in Aperture)
                {
                    if (ap.y < dy) continue;
                    if (ap.x > xf + dx_esten) continue;
                    if (ap.x + ap.b < x0 - dx_esten) continue;
                    double apL2 = ap.b / 2.0;
                    // Slot nc1 + 1 receives the end-side half width and slot nc1 the negative
                    // start-side one. Both slots keep 0 when no opening qualifies.
                    if (ap.x > x0) XLam.ListTratti[t][nc1 + 1] = apL2;
                    if (ap.x < x0) XLam.ListTratti[t][nc1 + 0] = -apL2;
                }
            }
        }
    }
}
