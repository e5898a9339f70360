/*
 * Holds the input data and derived results for one log-house wall and computes the stiffness and
 * characteristic resistances of its maschiature from the wall's trave, sezione, tacco_L and
 * Maschiature list. maschiatura_calcola_caratteristiche reads those inputs and writes the
 * maschiatura_k*, masch_A* and Vrk_masch_* fields, so those fields reflect the inputs only as of
 * its last call. inizializza_default rebuilds trave and sezione and seeds two Maschiature entries
 * plus connector and tacco-0 defaults. imposta_maschiatura copies trave.legno and tacco_L into the
 * maschiatura clUnione. xml_write and xml_read map the persisted fields to attributes and child
 * nodes of a Parete_LogHouse element, and xml_read returns a list of per-item error messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ixraVel
{
    /// <summary>
    /// Plain data holder with public fields. Most results are recomputed by
    /// maschiatura_calcola_caratteristiche rather than stored, and only a subset of fields is
    /// persisted by xml_write and restored by xml_read.
    /// </summary>
    [Serializable()]
    public class clParete_LogHouse
    {
        /// <summary>
        /// Persisted as the "numero" attribute.
        /// </summary>
        public int numero;
        /// <summary>
        /// Persisted as the "descrizione" attribute. The empty default keeps SetAttribute from
        /// receiving null.
        /// </summary>
        public string descrizione = "";
        /// <summary>
        /// Main log beam. Its b, h and legno drive every stiffness and resistance value in
        /// maschiatura_calcola_caratteristiche, and inizializza_default replaces it with a fresh
        /// instance.
        /// </summary>
        public clTrave trave = new clTrave();
        /// <summary>
        /// Section data. Its log_Kc_sec, log_Kt_sec and log_K_sld stiffnesses and its log_Acomp,
        /// log_Aroll and log_Atag areas override the analytic values when the option flags equal 1.
        /// </summary>
        public clSezione sezione = new clSezione();
        /// <summary>
        /// Initialised to 1 and neither read nor written by the methods below.
        /// </summary>
        public double log_0_h = 1;   //altezza tacco log

        //-----------aperture
        public int aperture_nrinforzo;
        /// <summary>
        /// Persisted as the "armc" attribute. A read failure on it is ignored silently.
        /// </summary>
        public int aperture_rinforzo_montanti_cerchiatura;
        /// <summary>
        /// Written to XML joined with '|' under "apar" and restored by a plain Split on '|', so the
        /// array length after a load follows the stored string.
        /// </summary>
        public string[] aperture_rinforzi = new string[] { "nessuno", "ret. 40x25x3" };  // variabili da importazione utente modificabili dal form

        /// <summary>
        /// Fixed 4x2 array, allocated here and left untouched by this class's methods.
        /// </summary>
        public double[,] Profilo_log = new double[4, 2];
        /// <summary>
        /// Each entry is a double array. Index 1 is the length Lm used in the stiffness loop, and
        /// index 0 and index 1 are what xml_write stores. xml_read builds three-element arrays with
        /// index 2 defaulting to 1.
        /// </summary>
        public List<double[]> Maschiature = new List<double[]>();
        /// <summary>
        /// Same text format as Maschiature, but xml_read rebuilds each entry as a two-element
        /// array.
        /// </summary>
        public List<double[]> Maschiature_extra = new List<double[]>();  //maschiature extra dal netto tacco agli angolari per distribuire il tiro delle viti
        /// <summary>
        /// Persisted as "meff" via Array_to_string and restored via Array_db_from_str.
        /// </summary>
        public double[] maschiature_efficaci = new double[1];      //lunghezze maschiature efficaci per il controllo su aperture e parete finita
        public int maschiature_efficaci_num;
        /// <summary>
        /// Restored from the "mea" attribute. Any parsed array whose length is not exactly 2 is
        /// replaced by {1, 1}.
        /// </summary>
        public int[] masch_estrem_auto = new int[] { 1, 1 };   //>0 se il calcolo parametrizzato ha verificato e fissato posizioni estreme delle maschiature
        public int opt_viti_taglio;
        public int viti_taglio;
        /// <summary>
        /// Persisted as "vtn" with '|' separators.
        /// </summary>
        public int[] viti_taglio_num = new int[1];
        /// <summary>
        /// Persisted as "vitivp". On read it is parsed with the int converter before being stored
        /// in this double.
        /// </summary>
        public double viti_taglio_passo = 400;
        /// <summary>
        /// Returns _scorrimento_d0 when it is positive, otherwise a value derived from the beam
        /// width. For example trave.b = 200 gives 100 + min(80, 100) = 180, and trave.b = 120 gives
        /// 60 + 60 = 120.
        /// </summary>
        public double scorrimento_d0_masch
        {
            // uso un doppio get set
            // se la variabile viene letta prima di essere stata impostata la variabile privata e' 0
            // quindi avviene il calcolo basato sul tacco
            // se durante il calcolo avviene una scrittura, la variabile verra' impostata correttamente
            // al valore basato sul tacco
            // quindi in tutte le read successive utili a garantire che non avvenga l'errore "non sono ancora state fatte le verifiche di maschiatura"
            //  il valore verra' usato
            get
            {
                // A zero or negative stored value counts as unset, so the fallback is used.
                if (_scorrimento_d0 > 0)
                {
                    // valore impostato
                    return _scorrimento_d0;
                }

                // il valore non e' stato calcolato, usato quello di default
                return trave.b / 2 + Math.Min(80, trave.b / 2);
            }
            // Stores any value unchecked. Writing 0 or a negative number brings back the trave.b
            // based default on the next read.
            set { _scorrimento_d0 = value; }

        }
        //verifiche
        public List<LH_instab_data> Instab_data_list = new List<LH_instab_data>();
        /// <summary>
        /// Single instance alongside Instab_data_list. It is not serialized here.
        /// </summary>
        public LH_instab_data Instab_data_0 = new LH_instab_data(); //per allungamento a compressione senza tacco (primo tacco)
        /// <summary>
        /// Persisted as "instab_beta_0".
        /// </summary>
        public double instab_beta_0 = 0.3;  //eccentricità iniziale. Come dato in input il valore minimo è 1/200
        /// <summary>
        /// Persisted as "instab_opt".
        /// </summary>
        public int instab_opt = 1;                  //optCalcoloElementoComp
        /// <summary>
        /// Two-slot array. The methods below do not fill it.
        /// </summary>
        public double[] dL = new double[2];               //allungamento del singolo pezzo e allungamento totale
        /// <summary>
        /// Persisted under the CextraRT node, one "col" child per beam holding b|h|legno
        /// class|dzc|tipo. xml_read clears and rebuilds this list on every load.
        /// </summary>
        public List<clTrave> Colonne_extra_rompitratta = new List<clTrave>();           // staccati per riproduzione verifica scorrimento; h è il taglio dello scoro in cm; 1.40x0.40
        /// <summary>
        /// Persisted as "sntp".
        /// </summary>
        public int scorrimento_num_travi_presa = 2;
        public int scorrimento_tipo_conn_elevaz;
        /// <summary>
        /// In maschiatura_calcola_caratteristiche, only the value 1 lets Vrk_masch_roll take part
        /// in the minimum Vrk_masch_min. Any other value drops rolling shear from that minimum.
        /// </summary>
        public int verifica_rolling_shear_opt = 1;   //1= verificato; altrimenti punzonatura trasversale
        /// <summary>
        /// Two values, persisted as "ntsbt" in the form "a|b". A load that does not yield exactly
        /// two numbers restores {2, 2}.
        /// </summary>
        public int[] ntravi_solid = new int[] { 2, 2 };

        //-----verifica viti
        public clConnettore connettore_bot_top = new clConnettore();  //per verifica viti suddivise in 10 file    
        /// <summary>
        /// Defaults to 1 here, but inizializza_default sets it to 2. Persisted as "ctn".
        /// </summary>
        public int connettore_top_num = 1;            //per verifica viti considerate efficaci moltiplica il fyd del connettore singolo
        /// <summary>
        /// Given its diameter, type and glued-bar distance by inizializza_default. Its
        /// barra_incollata_a34 feeds the default of barra_filettata_dist_inters in xml_read.
        /// </summary>
        public clConnettore barra_filettata_extrem = new clConnettore();
        /// <summary>
        /// xml_write stores only indices 0 and 1 of each entry, and xml_read rebuilds each entry as
        /// a two-element array.
        /// </summary>
        public List<double[]> barre_filettate_extra = new List<double[]>(); // con incollaggio; in metri singole; formato: id_piano, d0, lungh
        public List<double[]> barre_filettate_extra_aperture = new List<double[]>();
        public int[] barre_filettate_extra_num = new int[1];
        public List<double[]> barre_filettate_poslen = new List<double[]>();// deprecato ?! posizione e lunghezza della vite considerata efficace
        /// <summary>
        /// Persisted as "bfpasso". A negative value read back is clamped to 0.
        /// </summary>
        public double barre_filettate_passo;
        /// <summary>
        /// Persisted as "bfap".
        /// </summary>
        public int barre_filettate_aperture;
        /// <summary>
        /// Persisted as "bfdist0". xml_read stores its absolute value, and when the attribute is
        /// missing it derives the value from the glued-bar distance, the beam width and tacco_L.
        /// </summary>
        public double barra_filettata_dist_inters;
        /// <summary>
        /// Persisted as "bfdistA". A negative value read back is made positive.
        /// </summary>
        public double barra_filettata_dist_aperture;
        /// <summary>
        /// Persisted as "bfLA". A negative value read back is clamped to 0.
        /// </summary>
        public double barra_filettata_L_ancoraggio;

        //----- verifica maschiatura a compressione (calcolo accorciamento con una banale verifica a compressine con k1*(dL)
        public double last_log_h = 0;
        /// <summary>
        /// Two-slot array. The methods below do not fill it.
        /// </summary>
        public double[] data_log_z = new double[2];
        /// <summary>
        /// Persisted as "mt".
        /// </summary>
        public double maschiatura_tolleranza = 0;        //rispetto al dato medio, quanto diversa mi aspetto la distribuzione reale dell'accorciamento
        /// <summary>
        /// Characteristic resistances written only by maschiatura_calcola_caratteristiche, from the
        /// chosen areas times the legno strengths.
        /// </summary>
        public double Vrk_masch_compr_0;
        public double Vrk_masch_compr_90;
        public double Vrk_masch_roll;
        public double Vrk_masch_tag;
        /// <summary>
        /// Smallest of the compression, tagliante and, when enabled, rolling-shear resistances.
        /// </summary>
        public double Vrk_masch_min;
        public double Vrk_scorrim_1;
        public double Vrd_scorrim_anc_1;
        /// <summary>
        /// When set to 1 and the product sezione.log_Kc_sec * log_Kt_sec is positive, the stiffness
        /// comes from sezione. Every other value uses the analytic d0/d0b model. Persisted as
        /// "mkoc".
        /// </summary>
        public int maschiatura_rigidezza_opt_calcolo;  //0 automatica, gli altri valori per forzare alcuni calcoli manuali ( si presume corretti)
        /// <summary>
        /// When set to 1, any positive sezione.log_A* area replaces the matching geometric area,
        /// provided tacco_L &gt; 0. Persisted as "mroc".
        /// </summary>
        public int maschiatura_resistenza_opt_calcolo;
        public double maschiatura_k1_calc;   //1seire consigliano un progetto geometrico attorno a 20 mm
        /// <summary>
        /// Set only on the analytic branch of maschiatura_calcola_caratteristiche, and zeroed when
        /// tacco_L is 0. The sezione branch leaves its previous value.
        /// </summary>
        public double maschiatura_k1;   //1
        /// <summary>
        /// -1 marks it as not yet set. Persisted as "LS_L".
        /// </summary>
        public double log_sporgenti_L = -1;                 //dalla faccia dell'angolare a tutta la sporgenza in caso di tacco od angolare con ibrido
        public double[] Carichi_Orto_max = new double[3];
        /// <summary>
        /// Total stiffness. On the analytic branch it is numMask times the per-maschiatura value,
        /// and on the sezione branch it is (numMask - 1) * log_Kc_sec + log_Kt_sec.
        /// </summary>
        public double maschiatura_k_log;       //per elasticità a compressione e rilassamento del materale contiguo 
        /// <summary>
        /// Equals maschiatura_k_log unless the sezione branch finds a positive sezione.log_K_sld,
        /// in which case it is numMask * log_K_sld.
        /// </summary>
        public double maschiatura_k_log_sld;   //per elasticità a compressione e rilassamento del materale contiguo 
        /// <summary>
        /// Averaged d0b over the Maschiature entries.
        /// </summary>
        public double maschiatura_kB;                      //piano 90 non impedito e arpiono trearee 
        /// <summary>
        /// d0 computed for the tacco length alone.
        /// </summary>
        public double maschiatura_kA;                      //solo un lato rimane contiguo
        /// <summary>
        /// Subtracted twice from trave.b to get the loaded width Api. For example b = 200 and 10
        /// give Api = 180. Persisted as "mkdb".
        /// </summary>
        public double maschiatura_rigidezza_db = 10;           //ogni tacco senza maschiatura ha una riduzione trascurabile rispetto alla larghezza trave; mm
        /// <summary>
        /// Effective areas chosen by maschiatura_calcola_caratteristiche, either geometric or taken
        /// from sezione.
        /// </summary>
        public double masch_Acomp;
        public double masch_Aroll;
        public double masch_Atag;
        /// <summary>
        /// Persisted as "mas_Vrk_opt". The calculation below does not read it.
        /// </summary>
        public int mas_Vrk_opt = 1;
        /// <summary>
        /// Selects how d0 and d0b combine on the analytic branch. 0 combines them in series, 1
        /// takes the smaller, and 2 ends with d0b because the later assignment wins. Any other
        /// value gives 0.
        /// </summary>
        public int masch_opt_k_analitic;
        /// <summary>
        /// Persisted as "mas_Klat_opt".
        /// </summary>
        public int mas_Klat_opt = 1;

        //-----colonne
        public clUnione maschiatura = new clUnione();
        /// <summary>
        /// Persisted as "LS_dL".
        /// </summary>
        public double log_sporgenti_dL = 0;     //in caso di tacco variabile consista riduzione accorciamento a progetto
        /// <summary>
        /// Persisted as "LS_num". xml_read resets it to 0 when the attribute is absent.
        /// </summary>
        public int log_sporgenti_num = 0;
        /// <summary>
        /// Persisted as "LS_opt". Read failures are ignored.
        /// </summary>
        public int log_sporgenti_opt = 0;
        /// <summary>
        /// Tacco length. A value of 0 zeroes every maschiatura stiffness and the compression,
        /// rolling and tagliante areas in maschiatura_calcola_caratteristiche. It is also copied
        /// into the maschiatura L_sporg parameter.
        /// </summary>
        public double tacco_L = 100;
        public double hdef;
        public int angolare_montante_esiste;
        public clPiastra Tacco0_angolare = new clPiastra();   //angolare di ammorsamento trasversale del tacco 0
        public clTrave Tacco0_montante_legno = new clTrave();
        public clConnettore Tacco0_connettore = new clConnettore();
        /// <summary>
        /// Backing field of scorrimento_d0_masch. It is public and persisted as "_scorrimento_d0",
        /// so a stored 0 keeps the width-based fallback after reload.
        /// </summary>
        public double _scorrimento_d0 = 0;
        public double drift_toll_tot = 0;        //tolleranza totale, somma degli accorciamenti dovuti ad ogni maschiatura e quindi differenza nell'altezza delle colonne
        public double ntravi_log = 0;            //numero di moduli formati dai tronchi abbinati

        /// <summary>
        /// Derives stiffness from a flexural-type and a shear-type compliance added in series,
        /// first for the tacco and then for each Maschiature entry. It then picks areas and
        /// computes characteristic resistances. It must be rerun whenever trave, sezione, tacco_L,
        /// Maschiature or the option flags change.
        /// </summary>
        public void maschiatura_calcola_caratteristiche()
        {
            double Api = trave.b - 2 * maschiatura_rigidezza_db;
            // Loaded height is a quarter of the beam height. For example b = 200 and h = 240 give
            // Hi = 60 and Acomp = 12000.
            double Hi = trave.h / 4;
            double Acomp = trave.b * Hi;
            if (tacco_L == 0) Acomp = 0;

            //calcolo berlage trave semplice
            double E0m = trave.legno.E0m;
            double G0m = trave.legno.Gm;
            double E90m = trave.legno.E90m;
            // The G value used here is one tenth of legno.Gm.
            double G90m = trave.legno.Gm / 10;
            double H0 = trave.b;
            // Divisor of the flexural compliance term d1.
            double nmax = 3;
            double d1 = 0;
            double d2 = 0;
            int numMask = this.Maschiature.Count;

            double d0 = 0;
            // The tacco is modelled as a block of length tacco_L and width Api. When tacco_L is 0,
            // Im is 0 and d1 becomes infinite in double arithmetic, so d0 comes out 0 rather than
            // throwing.
            double Lm = tacco_L;
            double im = Lm * Api;
            double Im = Lm * Lm * Lm * Api / 12;
            // Flexural-type compliance, Hi^3 / (nmax * E90m * Im).
            d1 = Math.Pow(Hi, 3) / (nmax * E90m * Im);
            // Shear-type compliance, 1.2 * Hi / (G90m * Lm * Api).
            d2 = 1.2 * Hi / (G90m * im);
            // Adding the two compliances and inverting gives a series stiffness. For example d1 =
            // 0.02 and d2 = 0.08 give d0 = 10.
            d0 = 1 / (d1 + d2);


            double d0b = 0;
            double sumd0b = 0;
            for (int ii = 0; ii < numMask; ii++)
            {
                // A non-positive length in index 1 falls back to Api, which gives a square block
                // of width Api.
                Lm = Maschiature[ii][1];
                if (Lm <= 0) Lm = Api;
                im = Lm * Api;
                Im = Lm * Lm * Lm * Api / 12;
                d1 = Math.Pow(Hi, 3) / (nmax * E90m * Im);
                d2 = 1.2 * Hi / (G90m * im);
                d0b = 1 / (d1 + d2);
                sumd0b += d0b;

            }
            // With no entries this divides 0 by 0 and gives NaN, so the next line must follow it
            // and replace the result with 0.
            d0b = sumd0b / numMask;
            if (numMask == 0) d0b = 0;



            double k1 = 0;
            // The sezione branch is taken only when both section stiffnesses are nonzero with the
            // same sign.
            if (maschiatura_rigidezza_opt_calcolo == 1 && sezione.log_Kc_sec * sezione.log_Kt_sec > 0)
            {


                // The first maschiatura counts with log_Kt_sec and each further one with
                // log_Kc_sec. For example 3 entries, Kc = 5 and Kt = 3 give 2 * 5 + 3 = 13.
                k1 = (numMask - 1) * sezione.log_Kc_sec + sezione.log_Kt_sec;
                this.maschiatura_k_log = k1;

                maschiatura_k_log_sld = maschiatura_k_log;
                if (sezione.log_K_sld > 0) maschiatura_k_log_sld = numMask * sezione.log_K_sld;

            }
            else
            {
                //0 gaussiana; 1 minimo
                double mas_kA1 = 0;
                // Series combination. For example d0 = 10 and d0b = 15 give 1 / (0.1 + 0.0667) =
                // 6. A zero d0b makes the sum infinite, so the result becomes 0.
                if (masch_opt_k_analitic == 0) mas_kA1 = 1 / (1 / d0 + 1 / d0b);  //gaussiana
                if (masch_opt_k_analitic == 1) mas_kA1 = Math.Min(d0b, d0);  // minimo
                if (masch_opt_k_analitic == 2) mas_kA1 = d0;//  minimo
                if (masch_opt_k_analitic == 2) mas_kA1 = d0b;//  minimo
                k1 = mas_kA1;
                maschiatura_k1 = mas_kA1;

                // Each entry in Maschiature contributes the same mas_kA1.
                maschiatura_k_log = numMask * mas_kA1;

                maschiatura_k_log_sld = maschiatura_k_log;
            }
            // A zero tacco length overrides both branches and zeroes all stiffness outputs,
            // including the d0 and d0b kept in kA and kB.
            if (tacco_L == 0)
            {
                this.maschiatura_k_log = 0;
                maschiatura_k_log_sld = 0;
                maschiatura_k1 = 0;
                d0b = 0;
                d0 = 0;
            }

            maschiatura_kB = d0b;   // mettere attributi; rappresenta k2 sforzo tagliante inclinato 
            maschiatura_kA = d0;  // k1 dove non c'è maschiatura

            // verifica sforzo normale 
            double fc90k = (2.38 - H0 / 250) * (1 + trave.h / (12 * H0));   //durlacher, mi sembra almeno
            // Rolling-shear area is a b x b square. For example b = 200 gives 40000.
            double Apc = trave.b * trave.b;
            if (tacco_L == 0) Apc = 0;
            masch_Acomp = Acomp;
            // The sezione override needs all three conditions: a positive sezione area, a nonzero
            // tacco and the resistance option set to 1.
            if (sezione.log_Acomp > 0 && tacco_L > 0 && maschiatura_resistenza_opt_calcolo == 1)
            {
                masch_Acomp = sezione.log_Acomp;
            }
            masch_Aroll = Apc;
            if (sezione.log_Aroll > 0 && tacco_L > 0 && maschiatura_resistenza_opt_calcolo == 1)
            {
                masch_Aroll = sezione.log_Aroll;
            }
            // Tagliante area is the beam width times the tacco length, so it is already 0 when
            // tacco_L is 0 unless sezione overrides it.
            double Au = trave.b * tacco_L;
            masch_Atag = Au;
            if (sezione.log_Atag > 0 && tacco_L > 0 && maschiatura_resistenza_opt_calcolo == 1)
            {
                masch_Atag = sezione.log_Atag;
            }
            Vrk_masch_compr_0 = masch_Acomp * trave.legno.fc0k;    //tacco * fc,o,k
            Vrk_masch_compr_90 = fc90k * masch_Acomp * trave.legno.fc90k;
            //rolling shear
            Vrk_masch_roll = masch_Aroll * trave.legno.frk;

            // When the legno has no rolling-shear strength, twice ft90k stands in for it.
            if (trave.legno.frk == 0) Vrk_masch_roll = masch_Aroll * trave.legno.ft90k * 2;
            Vrk_masch_tag = masch_Atag * trave.legno.fvk;
            // Vrk_masch_min starts from the two compression checks. Rolling shear is added only
            // when verifica_rolling_shear_opt is 1, and tagliante is always added.
            Vrk_masch_min = Math.Min(Vrk_masch_compr_0, Vrk_masch_compr_90);
            if (verifica_rolling_shear_opt == 1)
                Vrk_masch_min = Math.Min(Vrk_masch_min, Vrk_masch_roll);
            Vrk_masch_min = Math.Min(Vrk_masch_min, Vrk_masch_tag);

        }   //fine funzione
        /// <summary>
        /// Keeps the maschiatura clUnione consistent with this wall. Any exception is swallowed, so
        /// a failure partway through leaves the earlier steps applied.
        /// </summary>
        public void imposta_maschiatura()
        {
            try
            {
                // With no trave there is neither a legno nor a size to pass on.
                if (trave == null) return;
                if (maschiatura == null) maschiatura = new clUnione();
                // Switching to "LOG_0" resets the connection to its defaults. This happens only on
                // a type change, so an existing LOG_0 setup is kept.
                if (maschiatura.tipo != "LOG_0")
                {
                    maschiatura.tipo = "LOG_0";
                    this.maschiatura.inizializza_default();
                }
                if (maschiatura == null) return;
                // Guarantees at least one anchorage block for later code that reads
                // BlocchiAncoraggio.
                if (maschiatura.BlocchiAncoraggio.Count == 0) maschiatura.BlocchiAncoraggio.Add(new clBloccoAncoraggio());

                // Each beam of the connection is given this wall's legno.
                foreach (clTrave t in maschiatura.travi)
                {
                    t.legno = trave.legno;
                    t.b = t.b;
                    t.h = t.h;
                }

                // Looks up the "L_sporg" parameter on the first connection beam and writes tacco_L
                // into it as text. An empty travi list throws here and is absorbed by the catch.
                clParametro par = clFunctionsGen.func_Find_parametro("L_sporg", ref maschiatura.travi[0].Parametri);
                if (par != null)
                {
                    par.value = tacco_L.ToString();
                }
            }
            catch (Exception)
            {

                // The empty statement makes the catch discard every exception.
                ;
            }

        }
        /// <summary>
        /// Replaces trave, sezione, Maschiature and the tacco-0 objects with fresh defaults, and
        /// edits connettore_bot_top and barra_filettata_extrem in place. Beam sizes flow from
        /// sezione into trave and then into the tacco-0 parts, so the order of these blocks
        /// matters.
        /// </summary>
        public void inizializza_default()
        {
            trave = new clTrave();
            trave.legno = new clMaterialeLegno();
            trave.legno.classe = "C24";

            sezione = new clSezione();
            sezione.numero = 1;
            // The beam takes the default size of the new sezione. The tacco-0 angolare, montante
            // and connettore below are sized from these values.
            this.trave.b = this.sezione.b;
            this.trave.h = this.sezione.h;

            Maschiature = new List<double[]>();
            // Two starting entries, {0, 0, 1} and {-1, 0, 1}. A 0 in index 1 makes the stiffness
            // loop use the width Api.
            Maschiature.Add(new double[] { 0, 0, 1 });
            Maschiature.Add(new double[] { -1, 0, 1 });

            connettore_bot_top.descrizione = "connettore log superiori";
            connettore_bot_top.nome = "connettore log superiore";
            connettore_bot_top.tipi_esclusi = "013456";
            // This appends rather than assigns, so each call to this method adds "|HBS" again to
            // the existing string.
            connettore_bot_top.pg1_show += "|HBS";

            connettore_bot_top.tipo = 2;
            connettore_bot_top.d = 8;
            connettore_bot_top.L = 280;
            connettore_bot_top.dist_a1 = 500;
            this.connettore_top_num = 2;
            // Runs after tipo, d and L are set so that fu and fy are derived from the final
            // connector data.
            connettore_bot_top.calcola_fu_fy();

            barra_filettata_extrem.d = 12;
            barra_filettata_extrem.tipo = 4;
            barra_filettata_extrem.Lsec = -1;
            barra_filettata_extrem.esiste = 1;
            barra_filettata_extrem.barra_incollata_a34 = 300;
            // Runs after d and tipo are set, and calcola_fu_fy follows the last field change.
            barra_filettata_extrem.rondella.dext = -3;
            barra_filettata_extrem.calcola_fu_fy();

            this.Tacco0_angolare = new clPiastra();
            this.Tacco0_angolare.b = this.trave.b;
            this.Tacco0_angolare.h = this.trave.h;
            this.Tacco0_angolare.s = 3;
            this.Tacco0_angolare.acciaio.classe = 1;
            this.Tacco0_angolare.numero = 1;
            this.Tacco0_angolare.nome = "angolare maschiatura";
            this.Tacco0_angolare.descrizione = "angolare di ammorsamento trasversale";
            // Created sized to the beam but marked as not present.
            this.Tacco0_angolare.esiste = 0;

            this.Tacco0_montante_legno = new clTrave();
            this.Tacco0_montante_legno.b = this.trave.b;
            // Square section of side trave.b, with the same legno class as the main beam.
            this.Tacco0_montante_legno.h = this.Tacco0_montante_legno.b;
            this.Tacco0_montante_legno.legno.classe = this.trave.legno.classe;

            this.Tacco0_connettore = new clConnettore();
            this.Tacco0_connettore.tipo = 2;
            this.Tacco0_connettore.d = 5;
            // Two beam widths less two diameters. For example b = 200 and d = 5 give 390.
            this.Tacco0_connettore.Lsec = 2 * this.trave.b - 2 * this.Tacco0_connettore.d;
            this.Tacco0_connettore.classe = 4;   //h2a
            this.Tacco0_connettore.tipi_esclusi = "013456";
            this.Tacco0_connettore.foratura.numero_file_trasv = 1;  // con il secondo gruppo quaso quasi quasi potrei tenerla al minimo,tanto passa per forza tra le maschiature e la vite da 12
            this.Tacco0_connettore.dist_a4 = 0;
        }

        /// <summary>
        /// Builds a detached Parete_LogHouse element in xDoc and returns it, and the caller must
        /// append it. Scalars become short-named attributes and nested objects become renamed
        /// copies of their own xml_write output.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode xRoot;
            XmlNode xRoot2;
            XmlNode xRoot3;
            string tmpString = "";
            xRoot = xDoc.CreateElement("Parete_LogHouse");

            ((XmlElement)xRoot).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)xRoot).SetAttribute("descrizione", this.descrizione);

            ((XmlElement)xRoot).SetAttribute("trave_legno_classe", this.trave.legno.classe);
            // sezione writes its own node, which is then copied under the fixed name "sezione"
            // that xml_read looks up.
            xRoot2 = sezione.xml_write(ref xDoc);
            xRoot3 = clFunctionsGen.func_xml_copia_nodo(xDoc, "sezione", xRoot2, true, true, true);
            xRoot.AppendChild(xRoot3);
            ((XmlElement)xRoot).SetAttribute("tacco_L", tacco_L.ToString());
            ((XmlElement)xRoot).SetAttribute("sntp", scorrimento_num_travi_presa.ToString());
            ((XmlElement)xRoot).SetAttribute("stce", scorrimento_tipo_conn_elevaz.ToString());
            ((XmlElement)xRoot).SetAttribute("mt", maschiatura_tolleranza.ToString());
            ((XmlElement)xRoot).SetAttribute("mkoc", maschiatura_rigidezza_opt_calcolo.ToString());
            ((XmlElement)xRoot).SetAttribute("mroc", maschiatura_resistenza_opt_calcolo.ToString());
            ((XmlElement)xRoot).SetAttribute("mkdb", maschiatura_rigidezza_db.ToString());
            ((XmlElement)xRoot).SetAttribute("mas_Vrk_opt", mas_Vrk_opt.ToString());
            ((XmlElement)xRoot).SetAttribute("mas_Klat_opt", mas_Klat_opt.ToString());
            ((XmlElement)xRoot).SetAttribute("LS_dL", log_sporgenti_dL.ToString());
            ((XmlElement)xRoot).SetAttribute("LS_L", log_sporgenti_L.ToString());
            ((XmlElement)xRoot).SetAttribute("LS_num", log_sporgenti_num.ToString());
            ((XmlElement)xRoot).SetAttribute("LS_opt", log_sporgenti_opt.ToString());
            ((XmlElement)xRoot).SetAttribute("ovt", this.opt_viti_taglio.ToString());
            ((XmlElement)xRoot).SetAttribute("vtn", clFunctionsGen.Array_to_string(this.viti_taglio_num, "int", "|", 1));
            ((XmlElement)xRoot).SetAttribute("vitiv", viti_taglio.ToString());
            ((XmlElement)xRoot).SetAttribute("vitivp", viti_taglio_passo.ToString());
            ((XmlElement)xRoot).SetAttribute("instab_beta_0", instab_beta_0.ToString());
            ((XmlElement)xRoot).SetAttribute("instab_opt", instab_opt.ToString());
            ((XmlElement)xRoot).SetAttribute("apnr", aperture_nrinforzo.ToString());
            ((XmlElement)xRoot).SetAttribute("armc", aperture_rinforzo_montanti_cerchiatura.ToString());
            // Joins the opening reinforcement names with '|' and removes any run of nine
            // consecutive separators before storing.
            tmpString = clFunctionsGen.Array_to_string(aperture_rinforzi, "string", "|", 1);
            ((XmlElement)xRoot).SetAttribute("apar", tmpString.Replace("|||||||||", ""));
            ((XmlElement)xRoot).SetAttribute("vrso", verifica_rolling_shear_opt.ToString());

            // Each entry is written as "a;b|" with both values rounded to whole numbers by
            // Math.Round, which rounds halves to even, so 12.5 becomes 12. Index 2 is not written,
            // and xml_read restores it as 1.
            xRoot2 = xDoc.CreateElement("Maschiature");
            xRoot.AppendChild(xRoot2);
            foreach (double[] db in Maschiature)
            {
                xRoot2.InnerText += Math.Round(db[0], 0).ToString() + ";"
                                               + Math.Round(db[1], 0).ToString() + "|";
            }
            // Same "a;b|" rounded format as Maschiature.
            xRoot2 = xDoc.CreateElement("Maschiature_extra");
            xRoot.AppendChild(xRoot2);
            foreach (double[] db in Maschiature_extra)
            {
                xRoot2.InnerText += Math.Round(db[0], 0).ToString() + ";"
                                               + Math.Round(db[1], 0).ToString() + "|";
            }
            // Only the first two values of each entry are written, in the same rounded format.
            xRoot2 = xDoc.CreateElement("barre_filettate_extra");
            xRoot.AppendChild(xRoot2);
            foreach (double[] db in barre_filettate_extra)
            {
                xRoot2.InnerText += Math.Round(db[0], 0).ToString() + ";"
                                               + Math.Round(db[1], 0).ToString() + "|";
            }
            ((XmlElement)xRoot).SetAttribute("bfpasso", barre_filettate_passo.ToString());
            ((XmlElement)xRoot).SetAttribute("bfap", barre_filettate_aperture.ToString());
            ((XmlElement)xRoot).SetAttribute("bfdist0", barra_filettata_dist_inters.ToString());
            ((XmlElement)xRoot).SetAttribute("bfdistA", barra_filettata_dist_aperture.ToString());
            ((XmlElement)xRoot).SetAttribute("bfLA", barra_filettata_L_ancoraggio.ToString());
            // Effective lengths are joined with '|', and the same nine-separator run is removed as
            // for apar.
            tmpString = clFunctionsGen.Array_to_string(maschiature_efficaci, "db", "|", 1);
            ((XmlElement)xRoot).SetAttribute("meff", tmpString.Replace("|||||||||", ""));
            ((XmlElement)xRoot).SetAttribute("meffnum", maschiature_efficaci_num.ToString());
            xRoot.AppendChild(sezione.xml_write(ref xDoc));

            ((XmlElement)xRoot).SetAttribute("ntsbt", ntravi_solid[0].ToString() + "|" + ntravi_solid[1].ToString());
            // Nested objects are written by their own xml_write, and each copy is renamed so that
            // xml_read can find it with SelectSingleNode.
            xRoot2 = connettore_bot_top.xml_write(ref xDoc);
            xRoot3 = clFunctionsGen.func_xml_copia_nodo(xDoc, "connettore_bot_top", xRoot2, true, true, true);
            xRoot.AppendChild(xRoot3);
            ((XmlElement)xRoot).SetAttribute("ctn", this.connettore_top_num.ToString());

            xRoot2 = this.barra_filettata_extrem.xml_write(ref xDoc);
            xRoot3 = clFunctionsGen.func_xml_copia_nodo(xDoc, "barra_filettata_extrem", xRoot2, true, true, true);
            xRoot.AppendChild(xRoot3);

            // One "col" child per extra beam, holding five '|' separated fields in the order
            // xml_read expects: b, h, class, dzc, tipo.
            xRoot2 = xDoc.CreateElement("CextraRT");
            xRoot.AppendChild(xRoot2);
            foreach (clTrave t in Colonne_extra_rompitratta)
            {
                xRoot3 = xDoc.CreateElement("col");
                tmpString = t.b.ToString() + "|" + t.h.ToString() + "|" + t.legno.classe;
                tmpString += "|" + t.dzc.ToString() + "|" + t.tipo.ToString();

                xRoot3.InnerText = tmpString;
                xRoot2.AppendChild(xRoot3);
            }

            ((XmlElement)xRoot).SetAttribute("ams", angolare_montante_esiste.ToString());

            xRoot2 = Tacco0_angolare.xml_write(ref xDoc);
            xRoot3 = clFunctionsGen.func_xml_copia_nodo(xDoc, "Tacco0_angolare", xRoot2, true, true, true);
            xRoot.AppendChild(xRoot3);
            xRoot2 = Tacco0_connettore.xml_write(ref xDoc);
            xRoot3 = clFunctionsGen.func_xml_copia_nodo(xDoc, "Tacco0_connettore", xRoot2, true, true, true);
            xRoot.AppendChild(xRoot3);

            xRoot2 = Tacco0_montante_legno.xml_write(ref xDoc);
            xRoot3 = clFunctionsGen.func_xml_copia_nodo(xDoc, "Tacco0_montante_legno", xRoot2, true, true, true);
            xRoot.AppendChild(xRoot3);

            // The angolare's connector is written only when it exists.
            if (Tacco0_angolare.connettore != null)
            {
                xRoot2 = Tacco0_angolare.connettore.xml_write(ref xDoc);
                xRoot3 = clFunctionsGen.func_xml_copia_nodo(xDoc, "Tacco0_angolare_connettore", xRoot2, true, true, true);
                xRoot.AppendChild(xRoot3);
            }
            ((XmlElement)xRoot).SetAttribute("_scorrimento_d0", this._scorrimento_d0.ToString());
            return xRoot;
        }
        /// <summary>
        /// Restores fields from a Parete_LogHouse node. Absent attributes leave the current value,
        /// except LS_num (reset to 0) and bfdist0 (derived). Most conversion failures add a
        /// numbered message to the returned list, while a few are ignored silently.
        /// </summary>
        public List<string> xml_read(XmlNode xN)
        {
            string tmpstr = "";
            XmlNode tmpN;
            List<string> e = new List<string>();
            // Numbers each reported error in order. The post-increment means the first message is
            // numbered 0.
            int errore = 0;
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("trave_legno_classe") != null)
            {
                try
                {
                    // Sets the class on the existing legno object of trave instead of creating a
                    // new one.
                    this.trave.legno.classe = xN.Attributes.GetNamedItem("trave_legno_classe").Value;
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("tacco_L") != null)
            {
                try
                {
                    // tacco_L is read early enough for the bfdist0 fallback further down to use
                    // the loaded value.
                    tacco_L = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tacco_L").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("instab_beta_0") != null)
            {
                try
                {
                    instab_beta_0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("instab_beta_0").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("instab_opt") != null)
            {
                try
                {
                    this.instab_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("instab_opt").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("mas_Klat_opt") != null)
            {
                try
                {
                    this.mas_Klat_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("mas_Klat_opt").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("mas_Vrk_opt") != null)
            {
                try
                {
                    this.mas_Vrk_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("mas_Vrk_opt").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }

            // The LS_* attributes swallow conversion errors without adding a message.
            if (xN.Attributes.GetNamedItem("LS_opt") != null)
            {
                try
                {
                    this.log_sporgenti_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("LS_opt").Value);
                }
                catch (Exception)
                {
                }
            };
            if (xN.Attributes.GetNamedItem("LS_num") != null)
            {
                try
                {
                    this.log_sporgenti_num = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("LS_num").Value);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // A missing LS_num resets it to 0 instead of keeping the value in memory.
                this.log_sporgenti_num = 0;
            }
            if (xN.Attributes.GetNamedItem("LS_L") != null)
            {
                try
                {
                    this.log_sporgenti_L = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("LS_L").Value);
                }
                catch (Exception)
                {
                }
            }
            if (xN.Attributes.GetNamedItem("LS_dL") != null)
            {
                try
                {
                    this.log_sporgenti_dL = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("LS_dL").Value);
                }
                catch (Exception)
                {
                }
            }
            if (xN.Attributes.GetNamedItem("ovt") != null)
            {
                try
                {
                    this.opt_viti_taglio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("ovt").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("vitiv") != null)
            {
                try
                {
                    this.viti_taglio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vitiv").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("vtn") != null)
            {
                try
                {
                    this.viti_taglio_num = clFunctionsGen.Array_int_from_str(xN.Attributes.GetNamedItem("vtn").Value, new char[] { '|' }, false);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("vitivp") != null)
            {
                try
                {
                    this.viti_taglio_passo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vitivp").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("mt") != null)
            {
                try
                {
                    this.maschiatura_tolleranza = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("mt").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("mkdb") != null)
            {
                try
                {
                    this.maschiatura_rigidezza_db = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("mkdb").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("mkoc") != null)
            {
                try
                {
                    this.maschiatura_rigidezza_opt_calcolo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("mkoc").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("mroc") != null)
            {
                try
                {
                    this.maschiatura_resistenza_opt_calcolo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("mroc").Value);
                }
                catch (Exception)
                {
                }
            }
            // No error is recorded when the attribute is absent, and the default {1, 1} is kept.
            if (xN.Attributes.GetNamedItem("mea") != null)
            {
                try
                {
                    this.masch_estrem_auto = clFunctionsGen.Array_int_from_str(xN.Attributes.GetNamedItem("mea").Value, new char[] { '|' });
                    if (masch_estrem_auto.Length != 2) masch_estrem_auto = new int[] { 1, 1 };
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            

            // Splits the text on '|' and then each piece on ';'. For example "0;0|-1;0|" yields
            // {0,0,1} and {-1,0,1}, and the empty trailing piece is skipped because it has no ';'.
            // The list is replaced only when the node exists.
            tmpN = xN.SelectSingleNode("Maschiature");
            if (tmpN != null)
            {
                tmpstr = tmpN.InnerText;
                string[] s1 = tmpstr.Split(new char[] { '|' });
                Maschiature = new List<double[]>();
                for (int i = 0; i < s1.Length; i++)
                {
                    if (s1[i].Contains(";") == true)
                    {
                        string[] s2 = s1[i].Split(new char[] { ';' });
                        if (s2.Length >= 2)
                        {
                            double[] d2 = new double[3];
                            d2[0] = clFunctionsGen.func_converti_string_to_db(s2[0]);
                            d2[1] = clFunctionsGen.func_converti_string_to_db(s2[1]);
                            d2[2] = 1;
                            // A third value, when present, overrides the default 1 in index 2.
                            if (s2.Length > 2) d2[2] = clFunctionsGen.func_converti_string_to_db(s2[2]);   //retrocompatibilità

                            Maschiature.Add(d2);
                        }
                    }
                }
            }

            // Parsed like Maschiature, but each entry becomes a two-element array.
            tmpN = xN.SelectSingleNode("Maschiature_extra");
            if (tmpN != null)
            {
                tmpstr = tmpN.InnerText;
                string[] s1 = tmpstr.Split(new char[] { '|' });
                Maschiature_extra = new List<double[]>();
                for (int i = 0; i < s1.Length; i++)
                {
                    if (s1[i].Contains(";") == true)
                    {
                        string[] s2 = s1[i].Split(new char[] { ';' });
                        if (s2.Length >= 2)
                        {
                            double[] d2 = new double[2];
                            d2[0] = clFunctionsGen.func_converti_string_to_db(s2[0]);
                            d2[1] = clFunctionsGen.func_converti_string_to_db(s2[1]);
                            Maschiature_extra.Add(d2);
                        }
                    }
                }
            }
            //barre filettate extra incol
            tmpN = xN.SelectSingleNode("barre_filettate_extra");
            if (tmpN != null)
            {
                tmpstr = tmpN.InnerText;
                string[] s1 = tmpstr.Split(new char[] { '|' });
                barre_filettate_extra = new List<double[]>();
                for (int i = 0; i < s1.Length; i++)
                {
                    if (s1[i].Contains(";") == true)
                    {
                        string[] s2 = s1[i].Split(new char[] { ';' });
                        if (s2.Length >= 2)
                        {
                            double[] d2 = new double[2];
                            d2[0] = clFunctionsGen.func_converti_string_to_db(s2[0]);
                            d2[1] = clFunctionsGen.func_converti_string_to_db(s2[1]);
                            barre_filettate_extra.Add(d2);
                        }
                    }
                }
            }
            if (xN.Attributes.GetNamedItem("bfpasso") != null)
            {
                try
                {
                    this.barre_filettate_passo = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("bfpasso").Value);
                    if (barre_filettate_passo < 0) barre_filettate_passo = 0;
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("bfdist0") != null)
            {
                try
                {
                    this.barra_filettata_dist_inters = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("bfdist0").Value);
                    if (barra_filettata_dist_inters < 0) barra_filettata_dist_inters = -barra_filettata_dist_inters;
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            else
            {
                // Missing attribute: derived as max(0, a34 - b/2 + tacco_L). For example 300, 200
                // and 100 give 300. barra_filettata_extrem is used as it stands here, because its
                // own node is read further down.
                barra_filettata_dist_inters = Math.Max(0, barra_filettata_extrem.barra_incollata_a34 - trave.b / 2 + tacco_L);

            }

            if (xN.Attributes.GetNamedItem("bfdistA") != null)
            {
                try
                {
                    this.barra_filettata_dist_aperture = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("bfdistA").Value);
                    if (barra_filettata_dist_aperture < 0) barra_filettata_dist_aperture = -barra_filettata_dist_aperture;
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("bfLA") != null)
            {
                try
                {
                    this.barra_filettata_L_ancoraggio = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("bfLA").Value);
                    if (barra_filettata_L_ancoraggio < 0) barra_filettata_L_ancoraggio = 0;
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("bfap") != null)
            {
                try
                {
                    this.barre_filettate_aperture = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("bfap").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("meff") != null)
            {
                try
                {
                    // Restored with the same '|' separator used by xml_write.
                    this.maschiature_efficaci = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("meff").Value, new char[] { '|' });
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("meffnum") != null)
            {
                try
                {
                    this.maschiature_efficaci_num = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("meffnum").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("sntp") != null)
            {
                try
                {
                    this.scorrimento_num_travi_presa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("sntp").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("stce") != null)
            {
                try
                {
                    this.scorrimento_tipo_conn_elevaz = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stce").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("_scorrimento_d0") != null)
            {
                try
                {
                    // Read failures leave the previous backing value without adding a message.
                    this._scorrimento_d0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_scorrimento_d0").Value);
                }
                catch (Exception) { }
            }

            if (xN.Attributes.GetNamedItem("apnr") != null)
            {
                try
                {
                    this.aperture_nrinforzo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("apnr").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("apar") != null)
            {
                try
                {
                    tmpstr = xN.Attributes.GetNamedItem("apar").Value;
                    // Split on '|' mirrors the join in xml_write. Empty pieces are kept as empty
                    // strings.
                    aperture_rinforzi = xN.Attributes.GetNamedItem("apar").Value.Split(new char[] { '|' });
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("armc") != null)
            {
                try
                {
                    this.aperture_rinforzo_montanti_cerchiatura = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("armc").Value);
                }
                catch (Exception)
                {
                }
            }

            // sezione is read into the existing object and is not replaced.
            tmpN = xN.SelectSingleNode("sezione");
            if (tmpN != null)
            {
                sezione.xml_read(tmpN);
            }
            if (xN.Attributes.GetNamedItem("vrso") != null)
            {
                try
                {
                    this.verifica_rolling_shear_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vrso").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }

            // The connector is read into the existing object, so fields absent from the node keep
            // the values set by inizializza_default.
            tmpN = xN.SelectSingleNode("connettore_bot_top");
            if (tmpN != null)
            {
                connettore_bot_top.xml_read(tmpN);
            }
            if (xN.Attributes.GetNamedItem("ntsbt") != null)
            {
                try
                {
                    this.ntravi_solid = clFunctionsGen.Array_int_from_str(xN.Attributes.GetNamedItem("ntsbt").Value, new char[] { '|' });
                    // Any parsed length other than 2 falls back to {2, 2}.
                    if (ntravi_solid.Length != 2) ntravi_solid = new int[] { 2, 2 };
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("ctn") != null)
            {
                try
                {
                    this.connettore_top_num = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("ctn").Value);
                }
                catch (Exception ex) { e.Add("Impossibile caricare correttamente i dati della parete.\n Errore in fase di lettura.\n\n" + errore++ + " : " + ex.Message); }
            }
            tmpN = xN.SelectSingleNode("barra_filettata_extrem");
            if (tmpN != null)
            {
                barra_filettata_extrem.xml_read(tmpN);
            }
            tmpN = xN.SelectSingleNode("CextraRT");
            // Cleared before the node check, so a file without CextraRT leaves no extra beams.
            Colonne_extra_rompitratta.Clear();
            if (tmpN != null)
            {
                foreach (XmlNode xCol in tmpN.SelectNodes("col"))
                {
                    tmpstr = xCol.InnerText.Trim();
                    string[] s1 = tmpstr.Split(new char[] { '|' });
                    // A col with fewer than five fields is skipped. Accepted beams are numbered
                    // from 1 in load order.
                    if (s1.Length >= 5)
                    {
                        clTrave t = new clTrave();
                        t.numero = Colonne_extra_rompitratta.Count + 1;
                        t.b = clFunctionsGen.func_converti_string_to_db(s1[0]);
                        t.h = clFunctionsGen.func_converti_string_to_db(s1[1]);
                        t.legno.classe = s1[2];
                        t.dzc = clFunctionsGen.func_converti_string_to_db(s1[3]);
                        t.tipo = clFunctionsGen.func_converti_string_to_int(s1[4]);
                        Colonne_extra_rompitratta.Add(t);
                    }
                }
            }


            if (xN.Attributes.GetNamedItem("ams") != null)
            {
                try
                {
                    this.angolare_montante_esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("ams").Value);
                }
                catch (Exception)
                {
                }
            }
            // The tacco-0 objects are read in place. Each is left unchanged when its node is
            // missing.
            tmpN = xN.SelectSingleNode("Tacco0_angolare");
            if (tmpN != null)
            {
                Tacco0_angolare.xml_read(tmpN);
            }
            tmpN = xN.SelectSingleNode("Tacco0_connettore");
            if (tmpN != null)
            {
                Tacco0_connettore.xml_read(tmpN);
            }
            tmpN = xN.SelectSingleNode("Tacco0_montante_legno");
            if (tmpN != null)
            {
                Tacco0_montante_legno.xml_read(tmpN);
            }
            tmpN = xN.SelectSingleNode("Tacco0_angolare_connettore");
            if (tmpN != null)
            {
                // Reads into the connector object already held by Tacco0_angolare.
                Tacco0_angolare.connettore.xml_read(tmpN);
            }

            // An empty list means no read error was reported, although the silently ignored
            // attributes can still have failed.
            return e;
        }
    }

}
