using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public class clPerno
    {
        /// <summary>
        /// identificativo
        /// </summary>
        public int numero = 1;

        /// <summary>
        /// nome del perno
        /// </summary>
        public string nome = "perno";

        /// <summary>
        /// informazioni aggiuntive
        /// </summary>
        public string descrizione = "";

        /// <summary>
        /// tipo di perno disponibili
        /// </summary>
        public string[] tipi = new string[2] { "vite", "cilindro" };

        /// <summary>
        /// pg di riferimento per la visualizzazione dei dati
        /// </summary>
        public string pg_show = "";

        /// <summary>
        /// coeff st sicurezza per il calcolo della piastra para'metro "gammaMp" in [4.2.75]
        /// </summary>
        public double gamma_Mp = 1.25;

        /// <summary>
        /// coeff st sicurezza per il calcolo della piastra para'metro "gammaM6" in [6.5.3]
        /// </summary>
        public double gamma_M6 = 1.00;

        /// <summary>
        /// largh. libera della piastra per installazione perno [D.5.1.4.2]
        /// </summary>
        public double piastra_d0 = 20;

        /// <summary>
        /// gioco tra perno e foro piastra [D.5.1.4.2]
        /// </summary>
        public double piastra_d_gioco = 1.0;

        /// <summary>
        /// geometria piastra di riferimento per la connessione
        /// contiene anche le informazioni relative al materiale
        /// </summary>
        public clPiastra piastra = new clPiastra();

        /// <summary>
        /// distanza tra l'asse del perno e il suo punto a distanza minima dal bordo piastra [D.5.1.7.1]
        /// </summary>
        public double piastra_a = 60;

        /// <summary>
        /// distanza totale tra il punto a distanza minima del perno e il bordo della piastra [D.5.1.7.1]
        /// </summary>
        public double piastra_c = 60;

        /// <summary>
        /// spessore totale delle due piastre di battuta laterali al perno [D.5.1.7.2]
        /// </summary>
        public double piastre_ext_s = 20;

        /// <summary>
        /// aria tra le due piastre di battuta laterali al perno
        /// </summary>
        public double piastre_aria = 1;

        /// <summary>
        /// materiale di connessione (perno)
        /// </summary>
        public clMaterialeAcciaio perno_acciaio = new clMaterialeAcciaio();

        /// <summary>
        /// diametro del perno [D.5.1.4.2]
        /// </summary>
        public double perno_d = 50;

        public clConnettore connettore = new clConnettore();

        /// <summary>
        ///  1 = esiste, | 0 = non deve essere contemplato
        /// </summary>
        public int esiste = 0;

        /// <summary>
        /// 1 = cerniera, 0 = normale connessione rigida        
        /// </summary>
        public int tipo = 0;

        /// <summary>
        /// fattore di riduzione per determinare le forze di verifica SLE dalle forze in condizioni SLU (fondamentali).
        /// Fsd,SLE = ridF,ser * Fsd,SLU
        /// 0 = non effettua le verifiche SLE
        /// [par. 4.4.5.1.1]
        /// </summary>
        public double r_ser = 0.7;

        #region variabili di calcolo info VERIFICHE NTC2008

        /// <summary>
        /// -1 = non calcolato
        /// </summary>
        public int status_verifica = -1;

        /// <summary>
        /// coeff. sic. verifiche connessione solo dowel
        /// 0 = csic,min
        /// 1 = taglio
        /// 2 = Mrd
        /// 3 = combin. M-V
        /// 4 = rifollam piastre
        /// 5 = tens. perpendicolare fibre
        /// 6 = rifollam
        /// 7 = rifollam esterne
        /// </summary>
        public double[] csic_min = new double[8];

        /// <summary>
        /// valore forza nel dowel
        /// </summary>
        public double Fsd = 0;

        /// <summary>
        /// forze in condizioni SLE
        /// </summary>
        public double Fsd_ser = 0;

        /// <summary>
        /// Resistenza di calcolo a taglio del perno
        /// [4.2.75]
        /// </summary>
        public double Fvrd_perno = -1;

        /// <summary>
        /// momento massimo di calcolo del perno
        /// </summary>
        public double Msd = 0;

        /// <summary>
        /// resistenza di calcolo a flessione 
        /// </summary>
        public double Mrd_perno = -1;

        /// <summary>
        /// valore di cVM di verifica per combinazione taglio momento
        /// </summary>
        public double cVM = -1;

        /// <summary>
        /// resistenza di calcolo a rifollamento
        /// </summary>
        public double Fbrd_rifol = -1;

        /// <summary>
        /// resistenza di calcolo a rifollamento delle piastre laterali
        /// </summary>
        public double Fbrd_rifol_ext = -1;

        /// <summary>
        /// distanza a minima per la geometria assegnata
        /// </summary>
        public double piastra_a_min;

        /// <summary>
        /// distanza c minima per la geometria assegnata
        /// </summary>
        public double piastra_c_min;

        /// <summary>
        /// spessore minimo della piastra di verifica
        /// </summary>
        public double piastre_s_min;

        /// <summary>
        /// diametro massimo del foro per la geometria assegnata
        /// </summary>
        public double piastra_d0_max;

        #endregion



        /// <summary>
        /// lunghezza totale calcolata del perno
        /// </summary>
        public double perno_Lcalc;

        /// <summary>
        /// lunghezza perno inserita dall'utente
        /// </summary>
        public double perno_L;

        /// <summary>
        /// area della sezione del perno
        /// </summary>
        public double perno_A;

        /// <summary>
        ///  modulo di resistenza del perno
        /// </summary>
        public double Wel_perno;

        /// <summary>
        /// messaggi di verifica
        /// </summary>
        public List<string> ListMsgVerifica = new List<string>();

        public void inizializza_verifiche()
        {
            //valori di forza nel dowel
            this.Fsd = 0;
            this.Fsd_ser = 0;


            //verifiche NTC2008
            this.status_verifica = -1; //non calcolato

            this.csic_min = new double[8];
        }

        /// <summary>
        /// calcola lunghezza del perno in relazione alle piastre presenti
        /// </summary>
        /// <param name="num_piastre">numero piastre presenti</param>
        /// <param name="dist_piastre">distanza ciascuna piastra nello stesso piano del perno</param>
        public double L_totale_perno(double num_piastre, double dist_piastre)
        {
            if (num_piastre >= 2 && dist_piastre > 0)
            {

                return 0;
            }
            else
                return perno_L;
        }

        /// <summary>
        /// riporta le verifiche NTC2008 e i parametri di calcolo del Ljungdahl-Claesson
        /// </summary>
        /// <param name="Vsd_kN">taglio di verifica in kN</param>
        /// <param name="Vsd_ser_kN">taglio di verifica in SLE in kN</param>
        /// 
        public void verifica_perno(double Vsd_kN, double Vsd_ser_kN)
        {
            //calcola verifiche per connessione solo dowel
            //riferimenti : normativa italiana

            double tstd = 0;
            // Checks use the magnitude of the force, while Fsd keeps its sign for the report.
            double Vsd = Math.Abs(Vsd_kN);
            string sRis = "";

            this.Fsd = Vsd_kN;

            //noto dalla geometria della connessione
            this.piastra_d0 = this.perno_d + Math.Max(0, this.piastra_d_gioco);
            this.status_verifica = -1; //non calcolato

            // The pin and plate steel strengths are refreshed here, before fu and fy are read
            // below.
            this.perno_acciaio.calcola_fu_fy();
            this.piastra.acciaio.calcola_fu_fy();

            //calcolo proprietà geometriche del perno
            this.Wel_perno = Math.PI * Math.Pow(this.perno_d, 3) / 32; //mm3
            this.perno_A = Math.PI * Math.Pow(this.perno_d / 2, 2); //mm2

            //acciaio per barre di ancoraggio
            double fu = perno_acciaio.fuk; //D.11.3.4.5
            double fy = this.perno_acciaio.fy;

            //verifica a taglio del perno [4.2.75]
            this.Fvrd_perno = 0.6 * this.perno_A * fu / this.gamma_Mp;
            this.Fvrd_perno = this.Fvrd_perno / 1000; //kN
            // The ratio is taken before the zero check; with Vsd = 0 it is Infinity (or NaN if
            // Fvrd is also 0), and the next line replaces it with 999 so that a zero force counts
            // as always satisfied.
            this.csic_min[1] = this.Fvrd_perno / Vsd;
            if (Vsd <= 0) this.csic_min[1] = 999;
            this.csic_min[0] = this.csic_min[1];

            //verifica a flessione del perno [4.2.77]
            this.Mrd_perno = 0.8 * this.Wel_perno * fy / this.gamma_Mp;
            this.Mrd_perno = this.Mrd_perno / 1000000; //kNm

            // The calculation length is the central plate, plus four air gaps, plus both outer
            // plates; with s = 20, aria = 1 and ext_s = 20 it is 20 + 4 + 40 = 64 mm.
            // imposta_connettore builds Lnetta with the same expression, so the two must change
            // together.
            this.perno_Lcalc = this.piastra.s + 4 * this.piastre_aria + 2 * this.piastre_ext_s;
            // Msd uses the calculation length converted from mm to m, so Vsd [kN] times L [m] over
            // 8 gives kNm; for example, 100 kN over an L of 150 mm gives 100 * 0.15 / 8 = 1.875
            // kNm.
            tstd = this.perno_Lcalc / 1000;
            this.Msd = Vsd * tstd / 8;
            // As with shear, a zero Msd gives Infinity here and is then overwritten with 999 on
            // the next line; Msd is zero whenever Vsd or the calculation length is zero.
            this.csic_min[2] = this.Mrd_perno / this.Msd;
            if (this.Msd <= 0) this.csic_min[2] = 999;
            this.csic_min[0] = Math.Min(this.csic_min[0], this.csic_min[2]);

            //verifica a flessione del perno soggetto a combinazione taglio momento [4.2.75-4.2.77]
            this.cVM = Math.Pow(this.Msd / this.Mrd_perno, 2) + Math.Pow(Vsd / this.Fvrd_perno, 2);
            // The combined check turns into a safety factor by inverting cVM; cVM = 0.5 gives a
            // factor of 2.
            this.csic_min[3] = 1 / this.cVM;
            if (this.cVM <= 0) this.csic_min[3] = 999;
            this.csic_min[0] = Math.Min(this.csic_min[0], this.csic_min[3]);

            //verifica a rifollamento della piastra interna [4.2.76]
            this.Fbrd_rifol = 1.5 * this.piastra.s * this.perno_d * this.piastra.acciaio.fy / this.gamma_Mp;
            this.Fbrd_rifol = this.Fbrd_rifol / 1000; //kN
            this.csic_min[4] = this.Fbrd_rifol / Vsd;
            if (Vsd <= 0) this.csic_min[4] = 999;

            //verifica a rifollameto delle piastre esterne [4.2.76] non è affatto chiaro come debba essere fatta!
            this.Fbrd_rifol_ext = 1.5 * this.piastre_ext_s * this.perno_d * this.piastra.acciaio.fy / this.gamma_Mp;
            this.Fbrd_rifol_ext = this.Fbrd_rifol_ext / 1000; //kN
            // The outer plates are two, so each carries Vsd / 2; the factor is 2 * Fbrd_ext / Vsd.
            // The bearing factor kept is the lower of the inner-plate and outer-plate ones. With
            // Vsd = 0 the ratio is Infinity, and Math.Min keeps 999.
            this.csic_min[4] = Math.Min(this.csic_min[4], 2 * this.Fbrd_rifol_ext / Vsd);

            //verifica a taglio con trazione perpendicolare alle fibre [4.2.77]
            this.csic_min[5] = 999; // non eseguibile solo per perni
            this.csic_min[6] = 999; // non eseguibile solo per perni
            this.csic_min[7] = 999; // non eseguibile solo per perni

            //valore minore [4.2.77]
            this.csic_min[0] = Math.Min(this.csic_min[0], this.csic_min[4]);

            // status_verifica goes to 0 (fails) or 1 (passes) first at this point. Everything above
            // runs with the value -1, so an exception thrown during the computation leaves the
            // state at "not computed".
            this.status_verifica = 0;
            if (this.csic_min[0] >= 1) this.status_verifica = 1;


            //spessori minimi per eseguire la verifica
            double ats = 2 * this.piastra.s  * piastra.acciaio.fy;
            ats = 1000 * Vsd * this.gamma_Mp / ats;
            ats += 2 * this.piastra_d0 / 3;
            this.piastra_a_min = ats;
            // c_min is a_min less d0 / 3; with the numbers above it is 47.3 - 17 = 30.3 mm.
            this.piastra_c_min = Math.Round(this.piastra_a_min - this.piastra_d0 / 3, 1);
            // Minimum plate thickness is sqrt(1000 * Vsd * gammaMp / fy); with Vsd = 100, gammaMp
            // = 1.25 and fy = 235 this gives sqrt(531.9), about 23.1 mm.
            this.piastre_s_min = Math.Round(Math.Sqrt(1000 * Vsd * this.gamma_Mp / this.piastra.acciaio.fy), 1);

            //LIMITII
            this.piastra_d0_max = Math.Round(2.5 * this.piastra.s, 1);


            // The message list is rebuilt on every run, so messages never pile up across calls.
            this.ListMsgVerifica = new List<string>();
            // An edge distance below its minimum forces the overall factor to 0 whatever the
            // strength checks gave. This runs after status_verifica is set, so the status is
            // brought back to 0 when csic_min[0] falls below 1.
            if (this.piastra_a < this.piastra_a_min || this.piastra_c < this.piastra_c_min) this.csic_min[0] = 0; //assurdo
            if (this.csic_min[0] < 1) this.status_verifica = 0;
            if (this.csic_min[0] < 1)
            {
                sRis = "Non verifica : csic.min = " + Math.Round(this.csic_min[0], 2).ToString();
                this.ListMsgVerifica.Add(sRis);
                if (this.piastra_a < this.piastra_a_min) this.ListMsgVerifica.Add("distanza a = " + (this.piastra_a).ToString() + " mm < a minimo = " + Math.Round(this.piastra_a_min,2).ToString() + " mm (per spessore piastra dato)");
                if (this.piastra_c < this.piastra_c_min) this.ListMsgVerifica.Add("distanza c = " + (this.piastra_c).ToString() + " mm < c minimo = " + Math.Round(this.piastra_c_min, 2).ToString() + " mm (per spessore piastra dato)");
            }

            if (this.csic_min[0] < 1)
            {
                this.ListMsgVerifica.Add("spessore piastra minimo di verifica = " + Math.Round(this.piastre_s_min, 1).ToString() + " mm (spessore minimo per geometria assegnata)");
                this.ListMsgVerifica.Add("diametro foro d0,max = " + Math.Round(this.piastra_d0_max, 1).ToString() + " mm (per geometria assegnata)");
            }

            if (this.csic_min[1] < 1) this.ListMsgVerifica.Add("Non verifica a taglio il perno : Vsd = " + Math.Round(Vsd, 2).ToString() + " kN > Fvrd = " + Math.Round(this.Fvrd_perno, 2).ToString() + " kN [4.2.75]");
            if (this.csic_min[2] < 1) this.ListMsgVerifica.Add("Non verifica a flessione il perno : Msd = " + Math.Round(this.Msd, 2).ToString() + " kNm > Mrd = " + Math.Round(this.Mrd_perno, 2).ToString() + " kNm [4.2.77]");
            if (this.csic_min[3] < 1) this.ListMsgVerifica.Add("Non verifica per combinazione taglio-momento il perno : cVM = " + Math.Round(this.cVM, 2).ToString() + " > 1");
            // The plate bearing message appears only when the inner plate itself is exceeded, even
            // if csic_min[4] was driven below 1 by the outer plates alone.
            if (this.csic_min[4] < 1 && Vsd > this.Fbrd_rifol) this.ListMsgVerifica.Add("Non verifica a rifollamento la piastra : Vsd = " + Math.Round(Vsd, 2).ToString() + " > Fbrd,rifol = " + Math.Round(this.Fbrd_rifol, 2).ToString() + " [4.2.76]");
            if (this.csic_min[4] < 1 && Vsd / 2 > this.Fbrd_rifol_ext) this.ListMsgVerifica.Add("Non verificano a rifollamento le piastre esterne : Vsd /2  = " + Math.Round(Vsd / 2, 2).ToString() + " > Fbrd,rifol,ext = " + Math.Round(this.Fbrd_rifol_ext, 2).ToString() + " [4.2.76]");
        }

        //calcola la tensione media sotto capichiave
        public double sigma_h(double F_kN)
        {
            // -1 is a sentinel meaning "use the stored SLE force"; any other value, including a
            // real force of -1 kN, is taken as given.
            if (F_kN == -1) F_kN = this.Fsd_ser;

            double r = 0;
            // E comes from a freshly created default steel, not from perno_acciaio or the plate
            // steel.
            clMaterialeAcciaio acciaio = new clMaterialeAcciaio();

            if (F_kN < 0) F_kN = -F_kN;

            double Apresso = this.perno_d * this.perno_d * this.piastra.s;
            double sig_sq = acciaio.E * 1000 * F_kN * this.piastra_d_gioco;
            // The zero-area check only runs after sig_sq is formed; a zero pin diameter or plate
            // thickness returns 999, the same value the checks use for "satisfied".
            if (Apresso == 0) return 999; // verifiche comunque soddisfatte
            r = 0.591 * Math.Sqrt(sig_sq / Apresso);
            return r;
        }

        /// <summary>
        /// restituisce il valore di tensione media di aderenza
        /// </summary>
        /// <param name="F_kN">forza nel dowel</param>
        public double p_media(double F_kN)
        {
            // Here -1 selects the SLU force Fsd, unlike sigma_h, which falls back to Fsd_ser.
            if (F_kN == -1) F_kN = this.Fsd;
            // Average pressure in N/mm2 from a force in kN over the projected area s * d; 100 kN
            // on s = 20 and d = 50 gives 100. The method does not guard against a zero s or d.
            return 1000 * F_kN / (this.piastra.s * this.perno_d);
        }

        /// <summary>
        /// crea le informazioni di bullone o perno
        /// </summary>
        public void imposta_connettore()
        {
            // Lnetta is the same stack of plates and gaps as perno_Lcalc in verifica_perno.
            connettore.Lnetta = this.piastra.s + 4 * this.piastre_aria + 2 * this.piastre_ext_s;
            connettore.d = this.perno_d;
            connettore.tipo = 0;

            // tipo 1 maps the connector to type 3, a plain pin with no washer; the user length
            // wins only when it is longer than the net stack.
            if (tipo == 1) //bullone
            {
                connettore.tipo = 3; //perno
                connettore.rondella.esiste = 0;
                connettore.L = connettore.Lnetta;
                // These two lines together make perno_L and connettore.L equal to the larger of
                // the two values.
                if (this.perno_L < connettore.L) this.perno_L = connettore.L;
                if (this.perno_L > connettore.L) connettore.L = this.perno_L;
                connettore.Lsec = connettore.L;
            }

            // tipo 0 maps to a threaded bar with washers at both ends. The user length is always
            // overwritten by net length + 2 washer heights + the bar extra length.
            if (tipo == 0) //perno
            {
                connettore.tipo = 0; //barra filettata atte resistere anche a snz
                connettore.rondella.esiste = 1;
                // The washer hole is 2 mm larger than the pin, and its outside is twice the pin
                // diameter.
                connettore.rondella.dint = connettore.d + 2;
                connettore.rondella.dext = connettore.d * 2;

                //barra filettata
                connettore.Lsec = -1;
                connettore.L = connettore.Lnetta + 2 * connettore.rondella.esiste * connettore.rondella.H + connettore.barra_filettata_dL();
                this.perno_L = connettore.L;
            }
        }

        /// <summary>
        /// imposta le informazioni della piastra di interfaccia del perno
        /// </summary>
        /// <param name="piastra_riferimento">piastra dalla quale copiare le proprietà
        ///                                   di geometria e materiale</param>
        public void imposta_piastra_da_piastra(clPiastra piastra_riferimento)
        {
            //dimensioni geometriche
            this.piastra.h = piastra_riferimento.h;
            this.piastra.b = piastra_riferimento.b;
            this.piastra.s = piastra_riferimento.s;

            //informazioni relative al materiale
            this.piastra.acciaio.classe = piastra_riferimento.acciaio.classe;
            this.piastra.acciaio.classe_esplicita = piastra_riferimento.acciaio.classe_esplicita;
            this.piastra.acciaio.fuk = piastra_riferimento.acciaio.fuk;
            this.piastra.acciaio.fy = piastra_riferimento.acciaio.fy;

            //riporta informazioni in piastra
            piastra_riferimento.perno_d0 = 0;
            if (this.esiste == 1)
            {
                // The hole written back is d + clearance with no clamp at zero, unlike
                // verifica_perno, which clamps a negative clearance to 0.
                piastra_riferimento.perno_d0 = this.perno_d + this.piastra_d_gioco; //foro
                piastra_riferimento.perno_dist_min =Math.Min(this.piastra_a, this.piastra_c);
                piastra_riferimento.perno_dist = this.piastra_a;
            }
        }

        /// <summary>
        /// opt holds codes such as "|d|" that pick which parameters are returned; an empty string
        /// returns all of them. par.num follows the order of the parameters added, so it depends on
        /// which ones are picked.
        /// </summary>
        public List<clParametro> GetParametri_dafault(string opt)
        {
            List<clParametro> pars = new List<clParametro>();
            clParametro par = new clParametro();
            

            string type = "dati perno";
            double val_def = 0;
            

            //dati perno
            if (opt == "" || opt.Contains("|e|"))
            {
                par = new clParametro();
                par.num = pars.Count + 1;
                par.descrizione = "se esiste viene effettuata la verifica del perno come unione cerniera per la forza tagliante massima";
                par.titolo = "esiste";
                par.tag = "perno_esiste";
                par.UM = "";
                par.value = "1";
                par.categoria = type;
                par.opzioni = new string[,] { { "0", "NO" }, { "1", "SI" } };
                pars.Add(par);
            }
            if (opt == "" || opt.Contains("|d|"))
            {
                par = new clParametro();
                par.num = pars.Count + 1;
                par.descrizione = "diametro del perno";
                par.titolo = "d perno";
                par.tag = "perno_d";
                par.UM = "";
                par.value = "0";
                par.categoria = type;
                pars.Add(par);
            }
            if (opt == "" || opt.Contains("|a|"))
            {
                par = new clParametro();
                par.num = pars.Count + 1;
                par.descrizione = "acciaio del perno";
                par.titolo = "acciaio perno";
                par.tag = "perno_acciaio_classe";
                par.UM = "";
                par.value = this.perno_acciaio.classe.ToString();
                par.categoria = type;
                par.opzioni = new string[perno_acciaio.classi_tot.Length, 2];
                for (int j = 0; j < perno_acciaio.classi_tot.Length; j++)
                {
                    par.opzioni[j, 0] = j.ToString();
                    par.opzioni[j, 1] = perno_acciaio.classi_tot[j];
                }
                pars.Add(par);
            }
            if (opt == "" || opt.Contains("|g|"))
            {
                par = new clParametro();
                par.num = pars.Count + 1;
                par.descrizione = "gioco perno - foro piastra";
                par.titolo = "gioco";
                par.tag = "perno_gioco";
                par.UM = "mm";
                par.value = "0";
                par.categoria = type;
                pars.Add(par);
            }
            if (opt == "" || opt.Contains("|fdist|"))
            {
                //se non vengono inseriti i dati da interfaccia considera come distanza del foro dal bordo piastra
                //il 1.1*jdgHoleHorDist.Text; //cm //euroc5 [D.5.1.7.1]
                val_def = 1.1 * (this.perno_d + this.piastra_d_gioco);

                par = new clParametro();
                par.num = pars.Count + 1;
                par.descrizione = "distanza foro perno dal bordo della piastra";
                par.titolo = "distanza foro";
                par.tag = "perno_foro_dist";
                par.UM = "mm";
                par.value = val_def.ToString();
                par.categoria = type;
                pars.Add(par);

            }
            if (opt == "" || opt.Contains("|pa|"))
            {
                par = new clParametro();
                par.num = pars.Count + 1;
                par.descrizione = "aria tra le piastre del perno";
                par.titolo = "aria piastre";
                par.tag = "perno_piastre_aria";
                par.UM = "mm";
                par.value = this.piastre_aria.ToString();
                par.categoria = type;
                pars.Add(par);
            }
            if (opt == "" || opt.Contains("|pes|"))
            {
                par = new clParametro();
                par.num = pars.Count + 1;
                par.descrizione = "spessore piastre laterali perno";
                par.titolo = "spess. piastre lat.";
                par.tag = "perno_piastre_ext_s";
                par.UM = "mm";
                par.value = this.piastre_ext_s.ToString();
                par.categoria = type;
                pars.Add(par);
            }
            if (opt == "" || opt.Contains("|r_ser|"))
            {
                par = new clParametro();
                par.num = pars.Count + 1;
                par.descrizione = "fattore di riduzione per determinare le forze di verifica SLE dalle forze in condizioni SLU (fondamentali).\n"+
                                  " Fsd,SLE = ridF,ser * Fsd,SLU\n"+
                                  "0 = non effettua le verifiche SLE";
                par.titolo = "rid F,ser";
                par.tag = "r_ser";
                par.UM = "";
                par.value = this.r_ser.ToString();
                par.categoria = type;
                pars.Add(par);
            }
                        
            //restituesce
            return pars;
        }

        /// <summary>
        /// Any failure shows a message box and still returns the node, which may then be partly
        /// filled.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode xNod = xDoc.CreateElement("perno");
            try
            {

                //salva informazioni
                ((XmlElement)xNod).SetAttribute("numero", this.numero.ToString());
                ((XmlElement)xNod).SetAttribute("descrizione", this.descrizione);
                ((XmlElement)xNod).SetAttribute("nome", this.nome);
                ((XmlElement)xNod).SetAttribute("esiste", this.esiste.ToString());
                ((XmlElement)xNod).SetAttribute("tipo", this.tipo.ToString());

                ((XmlElement)xNod).SetAttribute("gamma_Mp", this.gamma_Mp.ToString());
                ((XmlElement)xNod).SetAttribute("gamma_M6", this.gamma_M6.ToString());
                ((XmlElement)xNod).SetAttribute("piastra_d0", this.piastra_d0.ToString());  //valore di quella attiva  
                ((XmlElement)xNod).SetAttribute("piastra_d_gioco", this.piastra_d_gioco.ToString());  //valore di quella attiva  
                ((XmlElement)xNod).SetAttribute("piastra_a", this.piastra_a.ToString());
                ((XmlElement)xNod).SetAttribute("piastra_c", this.piastra_c.ToString());
                ((XmlElement)xNod).SetAttribute("piastre_ext_s", this.piastre_ext_s.ToString());
                ((XmlElement)xNod).SetAttribute("piastre_aria", this.piastre_aria.ToString());
                ((XmlElement)xNod).SetAttribute("perno_d", this.perno_d.ToString());


                XmlNode xnod_acciaio = this.perno_acciaio.xml_write(ref xDoc);
                ((XmlElement)xnod_acciaio).SetAttribute("tipo_elemento", "perno");
                xNod.AppendChild(xnod_acciaio);

                // Each steel node is tagged with tipo_elemento so xml_read can tell pin steel from
                // plate steel.
                xnod_acciaio = this.piastra.acciaio.xml_write(ref xDoc);
                ((XmlElement)xnod_acciaio).SetAttribute("tipo_elemento", "piastra");
                xNod.AppendChild(xnod_acciaio);
                                        
                ((XmlElement)xNod).SetAttribute("piastra_s", this.piastra.s.ToString());
                ((XmlElement)xNod).SetAttribute("piastra_b", this.piastra.b.ToString());
                ((XmlElement)xNod).SetAttribute("piastra_h", this.piastra.h.ToString());

            }
            catch (Exception f)
            {
                MessageBox.Show("Impossibile salvare correttamente i dati del perno : " + this.nome + "\n\n" + f.Message);
            }
            return xNod; //restituisce
        }

        /// <summary>
        /// Every attribute is optional; when one is missing the current value is kept. A failure on
        /// one attribute is reported and the reading goes on, except for gamma_M6, where errors are
        /// ignored without any message.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            XmlNode xBN;
                        
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                //valore 
                try { this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno.\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                //valore 
                try { this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value; }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno.\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("nome") != null)
            {
                //valore 
                try { this.nome = xN.Attributes.GetNamedItem("nome").Value; }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno.\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }

            //coefficienti di sicurezza
            if (xN.Attributes.GetNamedItem("gamma_Mp") != null)
            {
                //valore 
                try { this.gamma_Mp = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gamma_Mp").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("gamma_M6") != null)
            {
                //valore 
                try { this.gamma_M6 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gamma_M6").Value); }
                catch (Exception)
                {
                    
                }
            }
            
            //sistemazione
            if (xN.Attributes.GetNamedItem("piastra_d0") != null)
            {
                //valore 
                try { this.piastra_d0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("piastra_d0").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("piastra_d_gioco") != null)
            {
                //valore 
                try { this.piastra_d_gioco = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("piastra_d_gioco").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            
            //se esite o meno
            if (xN.Attributes.GetNamedItem("esiste") != null)
            {
                //valore 
                try { this.esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tipo") != null)
            {
                //valore 
                try { this.tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("piastra_a") != null)
            {
                //valore 
                try { this.piastra_a = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("piastra_a").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("piastra_c") != null)
            {
                //valore 
                try { this.piastra_c = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("piastra_c").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("piastre_ext_s") != null)
            {
                //valore 
                try { this.piastre_ext_s = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("piastre_ext_s").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("piastre_aria") != null)
            {
                //valore 
                try { this.piastre_aria = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("piastre_aria").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("piastra_c") != null)
            {
                //valore 
                try { this.piastra_c = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("piastra_c").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("perno_d") != null)
            {
                //valore 
                try { this.perno_d = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("perno_d").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            
            if (xN.Attributes.GetNamedItem("piastra_s") != null)
            {
                //valore 
                try { this.piastra.s = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("piastra_s").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("piastra_h") != null)
            {
                //valore 
                try { this.piastra.h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("piastra_h").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("piastra_b") != null)
            {
                //valore 
                try { this.piastra.b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("piastra_b").Value); }
                catch (Exception f)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del perno\n Errore in fase di lettura.\n\n" + f.Message);
                }
            }
                        
            //-------------------
            //acciaio PERNO
            //-------------------
            //ricerca il nodo interessato
            xBN = xN.SelectSingleNode("acciaio[@tipo_elemento='perno']");
            // If there is no tagged node, the first acciaio node is taken as the pin steel.
            if (xBN == null && xN.SelectNodes("acciaio").Count  > 0) 
                xBN = xN.SelectSingleNode("acciaio"); //scelta di ripiego se fallisce il primo

            if (xBN == null)
            {
                MessageBox.Show("Impossibile leggere i dati dell'acciaio del perno.\n Verranno assegnati dei valori di default");
                this.perno_acciaio = new clMaterialeAcciaio();
            }
            else perno_acciaio.xml_read(xBN);

            //-------------------
            //acciaio PIASTRA
            //-------------------
            xBN = xN.SelectSingleNode("acciaio[@tipo_elemento='piastra']");
            // If there is no tagged node, the second acciaio node is taken as the plate steel, and
            // only when there are at least two of them.
            if (xBN == null && xN.SelectNodes("acciaio").Count > 1)
                xBN = xN.SelectNodes("acciaio")[1]; //scelta di ripiego se fallisce il primo e se c'è il secondo

            if (xBN == null)
            {
                MessageBox.Show("Impossibile leggere i dati dell'acciaio della piastra.\n Verranno assegnati dei valori di default");
                this.piastra.acciaio = new clMaterialeAcciaio();
            }
            else
            {
                this.piastra.acciaio.xml_read(xBN);
            }
        }

        public System.Xml.XmlNode xml_StampaVerifica(XmlNode xParent, string border, string align)
        {
            System.Xml.XmlNode xNod;
            System.Xml.XmlNode xNod_t;

            // The lookup searches for the name "tabella_verifica_perno_" with a lower-case t,
            // while the table created below is named "Tabella_verifica_perno_", so this search may
            // not match it; when nothing is found, a new table is appended.
            xNod_t = xParent.SelectSingleNode("tabella[@nome='tabella_verifica_perno_" + this.numero.ToString() + "']");
            if (xNod_t == null)
            {
                xNod_t = xParent.OwnerDocument.CreateElement("tabella");
                xParent.AppendChild(xNod_t);
            }

            ((XmlElement)xNod_t).SetAttribute("align", align);
            ((XmlElement)xNod_t).SetAttribute("border", border);

            string colsw = "";
            int n_col = 7;
            int n_rig = 11;
            string[,] tabout = new string[n_col, n_rig];

            colsw = "";
            colsw = "150|45|45|10|150|45|45";

            string sRis = "";

            ((XmlElement)xNod_t).SetAttribute("colsw", colsw);
            // The earlier allocation is replaced; the table is indexed [row, column], with 11 rows
            // and 7 columns.
            tabout = new string[n_rig, n_col];
            

            //preparo la tabella
            int ir = 0;
            int ic = 0;            
            
            sRis = "VERIFICATO";
            if (this.csic_min[0] < 1) sRis = "Non Verificato";
            // A single cell fills the first row, and it is later merged across all columns.
            tabout[ir++, 0] = "VERIFICA CONNESSIONE A PERNO - status verifica : " + sRis;

            tabout[ir++, 0] = "geometria perno ";
            ic = 0;
            tabout[ir, ic++] = "diam. perno"; tabout[ir, ic++] = "d"; tabout[ir, ic++] = this.perno_d.ToString() + " mm"; tabout[ir, ic++] = "";
            
            // ir++ in the last cell of a row moves on to the next row; ic must then be reset to 0
            // before that row is filled.
            tabout[ir, ic++] = "spessore piastra centrale"; tabout[ir, ic++] = "t"; tabout[ir++, ic++] = this.piastra.s.ToString() + " mm";

            ic = 0;
            tabout[ir, ic++] = "lunghezza calcolo perno"; tabout[ir, ic++] = "L"; tabout[ir, ic++] = Math.Round(this.perno_Lcalc, 1).ToString() + " mm"; tabout[ir, ic++] = "";
            
            tabout[ir, ic++] = "spessore piastre laterali"; tabout[ir, ic++] = "t,lat"; tabout[ir++, ic++] = this.piastre_ext_s.ToString() + " mm";

            ic = 0;
            tabout[ir, ic++] = "acciaio perno [fy/fu N/mm2]"; tabout[ir, ic++] = perno_acciaio.classi_tot[perno_acciaio.classe]; tabout[ir, ic++] = this.perno_acciaio.fy.ToString() + "/" + this.perno_acciaio.fuk.ToString();  tabout[ir, ic++] = "";

            tabout[ir, ic++] = "acciaio piastre [fy/fu N/mm2]";
            sRis = "";
            // Plate class indexes into classi when in range, otherwise classi_tot.
            if (this.piastra.acciaio.classe < this.piastra.acciaio.classi.Length)
                sRis = this.piastra.acciaio.classi[this.piastra.acciaio.classe];
            else sRis = this.piastra.acciaio.classi_tot[this.piastra.acciaio.classe];
            tabout[ir, ic++] = sRis;

            tabout[ir++, ic++] = this.piastra.acciaio.fy.ToString() + "/" + this.piastra.acciaio.fuk.ToString();

            ic = 0;
            tabout[ir, ic++] = "diametro foro piastre"; tabout[ir, ic++] = "d0"; tabout[ir, ic++] = this.piastra_d0.ToString() + " mm"; tabout[ir, ic++] = "";

            tabout[ir, ic++] = "distanza minima netta foro dal bordo piastre"; tabout[ir, ic++] = "ca,min"; tabout[ir++, ic++] = Math.Min(this.piastra_c, this.piastra_a).ToString() + " mm";
            

            tabout[ir++, 0] = "VERIFICA   -  coeff.sic. min = " + Math.Round(this.csic_min[0], 2).ToString();

                        
            ic = 0;            
            tabout[ir, ic++] = "Sollecitazione massima di calcolo"; tabout[ir, ic++] = "Fsd";
            tabout[ir, ic++] = Math.Round(this.Fsd, 2).ToString() + " kN"; tabout[ir, ic++] = "";
            tabout[ir, ic++] = "coeff. parziale sicurezza";   tabout[ir, ic++] = "gMp"; tabout[ir++, ic++] = this.gamma_Mp.ToString();
            
            ic = 0;
            tabout[ir, ic++] = "VERIFICA A TAGLIO";
            tabout[ir, ic++] = "Vsd"; tabout[ir, ic++] = Math.Round(this.Fsd, 1).ToString() + " kN";
            tabout[ir, ic++] = "";
            tabout[ir, ic++] = "VERIFICA A FLESSIONE";
            // Msd is in kNm; times 1000 it prints in Nm.
            tabout[ir, ic++] = "Msd"; tabout[ir++, ic++] = Math.Round(this.Msd * 1000, 0).ToString() + " Nm";

            ic = 0;
            sRis = "OK";
            if (this.csic_min[1] < 1) sRis = "No Ver";
            tabout[ir, ic++] = "    - status verifica : " + sRis;
            tabout[ir, ic++] = "Vrd";
            tabout[ir, ic++] = Math.Round(this.Fvrd_perno, 1).ToString() + " kN";
            tabout[ir, ic++] = "";
            sRis = "OK";
            if (this.csic_min[2] < 1) sRis = "No Ver";
            tabout[ir, ic++] = "    - status verifica : " + sRis;
            tabout[ir, ic++] = "Mrd";
            tabout[ir++, ic++] = Math.Round(this.Mrd_perno * 1000, 0).ToString() + " Nm";

            ic = 0;
            sRis = "OK (<=1)";
            if (this.csic_min[3] < 1) sRis = "No Ver (> 1)";
            tabout[ir, ic++] = "Coeff. Taglio-Flessione : " + sRis;
            tabout[ir, ic++] = "cVM"; tabout[ir, ic++] = Math.Round(this.cVM, 2).ToString();
            tabout[ir, ic++] = "";
            sRis = "OK";
            if (this.csic_min[4] < 1) sRis = "No Ver";
            tabout[ir, ic++] = "Verifica rifollamento : " + sRis;
            tabout[ir, ic++] = "Fb,Rd"; tabout[ir, ic++] = Math.Round(this.Fbrd_rifol, 2).ToString() + " kN"; 
                        
            //intestazione
            XmlDocument xDocOwner = xNod_t.OwnerDocument;
            clFunctionsGen.stampa_xml_crea_tabella(ref xDocOwner, ref xNod_t, n_rig, n_col, "Tabella_verifica_perno_" + this.numero.ToString(), colsw, align, border, tabout[0, 0], "", tabout);
            // The heading rows 0, 1 and 6 are merged and centred; the indices match the
            // single-cell rows written above and must move with them.
            xNod = xNod_t.ChildNodes[0].ChildNodes[0]; ((XmlElement)xNod).SetAttribute("merge", n_col.ToString() + "|1"); ((XmlElement)xNod).SetAttribute("style", "bold"); ((XmlElement)xNod).SetAttribute("align", "c");
            xNod = xNod_t.ChildNodes[1].ChildNodes[0]; ((XmlElement)xNod).SetAttribute("merge", n_col.ToString() + "|1"); ((XmlElement)xNod).SetAttribute("style", "bold"); ((XmlElement)xNod).SetAttribute("align", "c");

            xNod = xNod_t.ChildNodes[6].ChildNodes[0]; ((XmlElement)xNod).SetAttribute("merge", n_col.ToString() + "|1"); ((XmlElement)xNod).SetAttribute("style", "bold"); ((XmlElement)xNod).SetAttribute("align", "c");

            return xNod_t;

        }
    }
}
