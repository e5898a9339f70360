/*
 * Counts and checks the elements carried by each floor in Piani, picks free numbers for new walls,
 * fili and floors, and builds the lists of floor slabs in use. It also fills demo snow and wind
 * settings and computes seismic shear on the slabs of SolaiLegno. It computes floor displacements,
 * first per load condition and then per combination, and scales the SLO check from the SLD result.
 * Most methods read and write the shared lists Piani, Pareti, Travi, Pilastri, SolaiLegno,
 * Condizioni_Carico and Combinazioni_Carico. The displacement methods must run in the order set by
 * calcola_spostamenti_piani, because the condition and combination rows are matched to those lists
 * by index.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

using System.Xml.Schema;

using System.Xml.Linq;
namespace ixraVel
{
    public partial class clStruttura_platform_frame
    {
        /// <summary>
        /// Fills piano.numero_elementi (8 slots) for every piano. [1] is the total count, [2]
        /// walls, [3] walls with Klat &gt; 0, [4] and [5] those walls with a nonzero cosine or sine
        /// of alfa, [6] beams and [7] Pilastri. [0] is 1 when the piano has elements acting in both
        /// X and Y, otherwise 0. With breport set, the findings are written as XML messages.
        /// </summary>
        public void piani_calcola_numero_elementi(bool breport)
        { int nel, n;
            List<string> msg;
            string stmp;
            bool breset;
            foreach (var piano in Piani)
            {
                // A fresh array per piano, so counts from an earlier call never carry over.
                piano.numero_elementi = new int[8];
                nel = 0;
                n = 0;
                foreach (var par in Pareti)
                {
                    if (par != null)
                    {
                        // This writes back into the wall, so later calls see the defaulted
                        // piano_sismico as if it had been given.
                        if (par.piano_sismico < 0) par.piano_sismico = par.piano; //portatore sisma non definito
                        // This test runs before the piano match, so a wall with piano_sismico 0
                        // adds to [1] and [2] of whichever piano is being processed.
                        if (par.piano_sismico == 0)//in fondazione
                        {
                            nel++;
                            piano.numero_elementi[2] += 1;
                            continue;
                        }
                        if (par.piano_sismico != piano.numero) continue; //per ora considero solo elementi a carico del mio piano
                        if (par.num_archivio_std == -1 || par.tag == " trave")//travi
                        {
                            nel++;
                            piano.numero_elementi[6] += 1;
                            continue; //trave
                        }
                        // Walls with Klat <= 0 still count as walls in [2], but not in [3], [4] or
                        // [5], so they cannot make the X/Y check pass.
                        if (par.Klat <= 0)//vuol dire che non è tra quelle usate per il calcolo del sisma
                        {
                            nel++;
                            piano.numero_elementi[2] += 1;
                        }
                        else
                        {
                            // Only an exact zero keeps a wall out of a direction. alfa = 0 counts
                            // only in X. Math.PI/2 gives a cosine of about 6e-17, not 0, so that
                            // wall counts in both X and Y.
                            if (Math.Cos(par.alfa) != 0) piano.numero_elementi[4]++;//elementi concorrenti in x
                            if (Math.Sin(par.alfa) != 0) piano.numero_elementi[5]++;//elementi concorrenti in y
                            nel++;
                            piano.numero_elementi[2]++;
                            piano.numero_elementi[3]++;
                        }
                    }
                }
                // Travi and Pilastri are matched on piano, not piano_sismico.
                foreach (var trv in Travi)
                {
                    if (trv == null) continue;
                    if (trv.piano != piano.numero) continue;
                    nel++;
                    piano.numero_elementi[6] += 1;
                }
                foreach (var pil in Pilastri)
                {
                    if (pil == null) continue;
                    if (pil.piano != piano.numero) continue;
                    nel++;
                    piano.numero_elementi[7]++;
                }
                piano.numero_elementi[1] = nel;
                // n starts as 1 and only the empty, no-X and no-Y cases reset it. Missing walls or
                // missing stiff walls only add informative lines.
                n = 1;
                msg = new List<string>();
                if (piano.numero_elementi[1] == 0)
                {
                    n = 0;
                    if (breport) msg.Add("nessun elemento presente");
                }
                else
                {
                    if (piano.numero_elementi[2] == 0)
                    {
                        if (breport) msg.Add("non sono presenti pareti");
                    }
                    if (piano.numero_elementi[2] > 0 && piano.numero_elementi[3] == 0)
                    {
                        if (breport) msg.Add("non sono presenti pareti con rigidezza > 0");
                    }
                    if (piano.numero_elementi[4] == 0)
                    {
                        n = 0;
                        if (breport) msg.Add("nessun elemento con rigidezza > 0 in direzione X");
                    }
                    if (piano.numero_elementi[5] == 0)
                    {
                        n = 0;
                        if (breport) msg.Add("nessun elemento con rigidezza > 0 in direzione Y");
                    }
                }
                piano.numero_elementi[0] = n;
                // Nothing is written when breport is false or when every check passed. A failing
                // piano (n == 0) gets its message twice, once under "controlli" and once under
                // "verifica".
                if (breport && msg.Count > 0)
                {
                    stmp = "";
                    breset = false;
                    foreach (var smg in msg)
                    {
                        stmp += "  - " + smg + "\n";
                    }
                    if (n == 0)
                    {
                        stmp = "Attenzione! Verificare l'input degli almenti al piano " + piano.numero + " : \n" + stmp;
                        breset = true;

                    }
                    else
                    {
                        stmp = "Info elementi al piano " + piano.numero + " : \n" + stmp;
                        breset = false;
                    }
                    xml_add_msg_marked(stmp, "controllo_piani", "Conrollo elementi al piano", "controlli", breset);
                    if (n == 0) xml_add_msg_marked(stmp, "controllo_piani", "Conrollo elementi al piano", "verifica", breset);
                }
            }
        }

        /// <summary>
        /// Returns the smallest positive numero not yet used, from archivio_pareti when tipo is
        /// "std" and from Pareti otherwise. With numbers {1,2,4} it returns 3, with {1,2,3} it
        /// returns 4, and with an empty list it returns 1. The candidates run from 1 to Count+1,
        /// and Count items cannot fill all of them, so the loop always finds a gap before the final
        /// return.
        /// </summary>
        public int get_numero_parete_new(string tipo = "")
        {
            int numero = 0;
            if (tipo == "std")
            {
                for (int i = 1; i < (archivio_pareti.Count + 2); i++)
                {
                    clParete_PlatformFrame p = archivio_pareti.Find(x => (x.numero == i));
                    if (p == null)
                        return i;
                }
            }
            else
            {
                for (int i = 1; i < (Pareti.Count + 2); i++)
                {
                    clParete_PlatformFrame p = Pareti.Find(x => (x.numero == i));
                    if (p == null)
                        return i;
                }
            }
            return numero;
        }
        /// <summary>
        /// Same gap search as get_numero_parete_new, over Fili. Each candidate rescans the list, so
        /// the cost grows with the square of the count.
        /// </summary>
        public int get_numero_filo_new()
        {
            int numero = 0;
            for (int i = 1; i < (Fili.Count + 2); i++)
            {
                clFilo p = Fili.Find(x => (x.numero == i));
                if (p == null)
                    return i;
            }
            return numero;
        }
        /// <summary>
        /// Same gap search over Piani. For floors numbered {1,3} it returns 2.
        /// </summary>
        public int get_numero_piano_new()
        {
            int numero = 0;
            for (int i = 1; i < (Piani.Count + 2); i++)
            {
                clPiano p = Piani.Find(x => (x.numero == i));
                if (p == null)
                    return i;
            }
            return numero;
        }
        /// <summary>
        /// Keeps the slabs from List_solai_usati that still need a load analysis. bok starts from
        /// iasked. Any negative carico_pp or carico_perm, or an automatic slab load, forces bok to
        /// 0. A slab is kept when bok is not -1 and at least one of nPP or nPERM is set.
        /// </summary>
        public List<clSolaioLegno> List_solai_usati_con_analisi_carichi(int opt_verificati)
        {
            List<clSolaioLegno> solai_tmp = List_solai_usati(opt_verificati);
            List<clSolaioLegno> solai = new List<clSolaioLegno>();
            int nPP, nPERM;
            int bok;
            foreach (var solaio in solai_tmp)
            {
                nPP = 0; //di default i carichi sn x calcolo no input
                nPERM = 0;
                bok = solaio.iasked;
                // Example: iasked = -1 and carico_pp = -1 gives bok 0 and nPP 1, so the slab is
                // kept. With iasked = -1 and both loads positive, bok stays -1 and the slab is
                // dropped.
                if (solaio.carico.carico_pp < 0 || solaio.trave.Carico_solaio.solaio_carico_automatico == 1) bok = 0;
                if (solaio.carico.carico_perm < 0 ) bok = 0;
                if (solaio.carico.carico_pp == -1 || solaio.trave.Carico_solaio.solaio_carico_automatico == 1) nPP = 1;
                if (solaio.carico.carico_perm == -1 ) nPERM = 1;
                // A permanent load equal to the one computed from the layers also counts as
                // computed, but only when the slab has layers.
                if (solaio.carico.carico_perm == solaio.permanente_calcolato_kNmq_2() && solaio.List_strati.Count > 0) nPERM = 1;
                if (bok != -1 && nPP + nPERM != 0) solai.Add(solaio);
            }
            return solai;
        }
        /// <summary>
        /// The snow and wind results must be computed before vento_condizioni_imposta. The default
        /// conditions and combinations are generated last, so they are built from the wind
        /// conditions set just above.
        /// </summary>
        public void imposta_vento_neve_demo(ref clProgetto  Progetto)
        {
            //per demo calcola  neve e vento su dati default attenzione ai parametri orografici

            if (Progetto == null) return;
            Progetto.ParametriCalcolo.neve_esiste = 1;
            // A snow zone already set to a positive value is kept. The altitude, wind zone and
            // exposure category are always overwritten.
            if (Progetto.ParametriCalcolo.neve_zona <= 0) Progetto.ParametriCalcolo.neve_zona = 3;
            Progetto.ParametriCalcolo.neve_z_slm = 200;
            Progetto.ParametriCalcolo.neve_calcola();

            Progetto.ParametriCalcolo.vento_esiste = 1;
            Progetto.ParametriCalcolo.vento_zona= 3;
            Progetto.ParametriCalcolo.vento_categoria_esposizione = 3;

            Progetto.ParametriCalcolo.vento_calcola();

            // With nvc = 2 only the 0° and 90° directions are produced.
            int nvc = 2; //condizioni vento: direzioni sempre le stesse
            Progetto.ParametriCalcolo.vento_condizioni_imposta(nvc);

            genera_condizioni_calcolo_default(ref Progetto.ParametriCalcolo);
            genera_combinazioni_calcolo_default(ref Progetto.ParametriCalcolo);
        }

        /// <summary>
        /// Rebuilds, for each piano with nonzero h_fond, one zeroed row [numero, dx, dy, rz] per
        /// load condition and per combination. Row i matches Condizioni_Carico[i] or
        /// Combinazioni_Carico[i], and the two methods that follow rely on this alignment. A piano
        /// with h_fond == 0 keeps whatever rows it had before.
        /// </summary>
        public void imposta_List_spostamenti_piani()
        {
            foreach (var piano in Piani)
            {
                if (piano == null || piano.h_fond == 0) continue;
                piano.Spostamenti_combinazioni.Clear();
                piano.Spostamenti_condizioni.Clear();
                foreach (var cond in Condizioni_Carico)
                {
                    piano.Spostamenti_condizioni.Add(new double[4] { cond.numero, 0, 0, 0 });
                }
                foreach (var cond in Combinazioni_Carico)
                {
                    piano.Spostamenti_combinazioni.Add(new double[4] { cond.numero, 0, 0, 0 });
                }

            }
        }
        /// <summary>
        /// Computes horizontal design actions on each slab and stores them in Fh_versism. [1] comes
        /// from a height-weighted distribution of Fh[2], [2] from the floor shear Ts/TsY shared by
        /// mass, [3] from the wall shears and [4] from the wall resistance Vrk_parete. [0] is the
        /// running maximum of these. Every action is multiplied by CDtq and divided by the strip
        /// factor f. Returns 1 on success, or 0 after showing the error.
        /// </summary>
        public int calcola_sollecitazioni_solai()
        {
            const double CDtq = 1.3;
            try
            {
                //calcola le forze agenti sui solai  tenendo conto solo dei carichi presenti su quel solai 
                double k = Fh[2];
                double pesop = 0;
                double Fhi = 0, My = 0, V = 0, f = 0,pf = 0,pi=0;
                foreach (var piano in Piani)
                {
                    // pesop is the sum of h_fond * massa_sismica over all floors. It is the
                    // denominator of the height distribution. Double division by zero does not
                    // throw, so pesop = 0 yields infinities rather than reaching the catch.
                    pesop += piano.h_fond * piano.massa_sismica;
                    piano.Atot_solai = 0;
                    foreach (var par in Pareti)
                    {
                        if (par == null || par.piano != piano.numero)continue;
                        foreach (var carico in par.carichi)
                        {
                            if (carico.solaio_numero >= 1)
                            {
                                f = carico.solaio_Area;
                                piano.Atot_solai += f;
                            }
                        }
                    }
                }
                // All slabs are reset first, so a slab no wall refers to ends with all zeros. Slot
                // [5] is never written here.
                foreach (var solaio in SolaiLegno)
                {
                    solaio.Fh_versism = new double[6]; //di default sn azzerate
                }
                foreach (var piano in Piani)
                {            
                    Fhi = 0;
                    My = piano.h_fond;
                    pf = piano.Ts[2];
                    pi = piano.TsY[2];
                    double massa_piano = piano.massa_sismica;
                    foreach (var par in Pareti)
                    {
                        if (par.piano != piano.numero) continue;
                        double l = par.get_L_tot_solai();
                        double dtop =par.b_top();
                        // A wall with no slab length is skipped entirely, including the
                        // single-beam step at its end.
                        if (l <= 0) continue;
                        foreach (var carico in par.carichi)
                        {
                            if (carico.solaio_numero == 0) continue;
                            clSolaioLegno solaio = clFunctionsGen.func_find_solaioLegno("", carico.solaio_numero, ref SolaiLegno);
                            if (solaio == null) continue;
                            // f is the load length over the joist spacing. For tipo 1 it is 1000 /
                            // max(1000, L) instead, so L = 4000 gives 0.25 and any L up to 1000
                            // gives 1.
                            f = carico.L / solaio.travi_passo;
                            //approx per ora assegna una fascia
                            if (solaio.tipo == 1) f = 1000 / Math.Max(1000, carico.L); //fa 1 non tiene conto infittimento           
                            if (f == 0) continue;
                            Fhi = carico.massa_sismica; 
                            // Example: k = 100, h_fond = 3, massa_sismica = 10 and pesop = 600
                            // give V = 5. With f = 0.5, the next line makes it 1.3 * 5 / 0.5 = 13.
                            V = k * My * Fhi / pesop;
                             V = CDtq * V / f;

                            // Because of this step the first value is taken as it is, even when
                            // negative; later values only raise it.
                            if (solaio.Fh_versism[1] == 0) solaio.Fh_versism[1] = V;
                            solaio.Fh_versism[1] = Math.Max(solaio.Fh_versism[1], V);
                            solaio.Fh_versism[0] = Math.Max(solaio.Fh_versism[1], solaio.Fh_versism[0]);
                            V = Math.Max(pf,pi)* Fhi / massa_piano;
                            V = CDtq * V / f;

                            solaio.Fh_versism[2] = Math.Max(solaio.Fh_versism[2], V);
                            solaio.Fh_versism[0] = Math.Max(solaio.Fh_versism[2], solaio.Fh_versism[0]);
                            V = 0;
                            // fl is this load's share of the wall's total slab length. It scales
                            // the largest summed combined shear of the wall, and also the parallel
                            // seismic shear when that check is enabled.
                            double fl = carico.L / l;//lungh fascia
                            foreach (var smb in par.Sollecitazioni_combinate)
                            {
                                V = Math.Max(V, fl * clFunctionsGen.func_calcola_somma_Arrdb(smb.V));
                            }
                            if (par.verifica_sisma_parallelo_opt == 1) V = Math.Max(V, fl * par.V_sism_parallelo[2]);
                            V = CDtq * V / f;
                            V= V / 1000;
                            solaio.Fh_versism[3] = Math.Max(solaio.Fh_versism[3], V);
                            solaio.Fh_versism[0] = Math.Max(solaio.Fh_versism[3], solaio.Fh_versism[0]);
                            //anche perpendicolare all'orditura v di parete 
                            double nc = carico.L / dtop;
                            nc = Math.Min(nc, 1);
                            V = par.Vrk_parete * nc / 1000;
                            V = CDtq * V / f;
                            solaio.Fh_versism[4] = Math.Max(solaio.Fh_versism[4], V) ;
                            solaio.Fh_versism[0] = Math.Max(solaio.Fh_versism[4], solaio.Fh_versism[0]);
                        }
                        // Only walls tagged exactly "trave" get a vertical seismic force on their
                        // trave.
                        if (par.tag == "trave" ) //trave singola
                        {
                            Fhi = par.massa_sismica;
                            // For a single beam, the mean Z of its two ends is used as the height
                            // in the same distribution.
                            double zt = 0.5 * (par.Pin[2] + par.Pfin[2]);
                            V = CDtq * k *zt * Fhi / pesop ;
                            par.trave.carico_Fsism.Fz = V;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception inside the loops ends here, and the Fh_versism values written so
                // far stay as they are.
                MessageBox.Show("Impossibile calcolare le sollecitazioni di taglio massime sui solai:\n\n" + e.Message, "sollecitazioni solai", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// Fills dx, dy and rz in each piano's condition rows from the floor stiffnesses.
        /// Conditions tagged "vento-N" use wind entry N. "sismaX" and "sismaY" use the floor shear
        /// and torsion, multiplied by q. Rows with any other tag keep the zeros from
        /// imposta_List_spostamenti_piani.
        /// </summary>
        public void calcola_spostamenti_piani_condizioni()
        {
            try
            {
                double dx, dy, rz;
                foreach (var piano in Piani)
                {
                    // A piano with fewer rows than there are conditions, such as one with h_fond 0
                    // that was never initialised, is skipped rather than indexed out of range.
                    if (piano == null || piano.Spostamenti_condizioni.Count < Condizioni_Carico.Count) continue;
                    for (int i = 0; i < Condizioni_Carico.Count; i++)
                    {
                        clCondizioneCarico c = Condizioni_Carico[i];
                        string t = c.tag;
                        if (t.StartsWith("vento-"))
                        {
                            // The part after "vento-" must be numeric, and it becomes the index
                            // into vento_Tx, vento_Ty and the eccentricities, so "vento-1" reads
                            // entry 1.
                            if (clFunctionsGen.string_is_number(t.Replace("vento-", "")) == false) continue;
                            int n = clFunctionsGen.func_converti_string_to_int(t.Replace("vento-", ""));
                            dx = piano.vento_Tx[n] / piano.Klat_x;
                            dy = piano.vento_Ty[n]/ piano.Klat_y;
                            // The rotation adds the torsion of both wind components: 1000 * (eccTx
                            // * Tx + eccTy * Ty) / Krot.
                            rz = 1000 * piano.vento_eccTx[n] * piano.vento_Tx[n] / piano.Krot;
                            rz += 1000 * piano.vento_eccTy[n] * piano.vento_Ty[n] / piano.Krot;
                            piano.Spostamenti_condizioni[i][1] = dx;
                            piano.Spostamenti_condizioni[i][2] = dy;
                            piano.Spostamenti_condizioni[i][3] = rz;
                        }
                        //per condizioni sisma applico il q
                        if (t == "sismaX")
                        {
                            dx = 1000 * piano.Ts_piano[2] / piano.Klat_x;
                            rz = 1e6 * piano.MtsX[2] / piano.Krot;
                            piano.Spostamenti_condizioni[i][1] = this.q * dx;
                            piano.Spostamenti_condizioni[i][2] = 0;
                            piano.Spostamenti_condizioni[i][3] = this.q * rz;
                        }
                        if (t == "sismaY")
                        {
                            dy = 1000 * piano.Ts_piano[2] / piano.Klat_y;
                            rz = 1e6 * piano.MtsY[2] / piano.Krot;
                            piano.Spostamenti_condizioni[i][1] = 0;
                            piano.Spostamenti_condizioni[i][2] = this.q * dy;
                            piano.Spostamenti_condizioni[i][3] = this.q * rz;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile calcolare gli spostamenti di piano per condizione di carico :\n" + e.Message, "spostam. piano", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Adds coeff_comb[i] times each condition row into the combination row, so each
        /// combination row becomes the linear sum of all conditions. The rows are added to, not
        /// assigned, so they must be zeroed by imposta_List_spostamenti_piani before each run; a
        /// second run alone would double them. k is the list index of the combination, not its
        /// numero.
        /// </summary>
        public void calcola_spostamenti_piani_combinazioni()
        {
            try
            {
                int k = -1;
                foreach (var comb in Combinazioni_Carico)
                {
                    k++;
                    for (int i = 0; i < Condizioni_Carico.Count; i++)
                    {
                        foreach (var piano in Piani)
                        {
                            if (piano == null || piano.h_fond == 0) continue;
                            piano.Spostamenti_combinazioni[k][0] = comb.numero;
                            // Slot 0 holds the number, so only slots 1 to 3 (dx, dy, rz) are
                            // combined.
                            for (int j = 1; j < piano.Spostamenti_condizioni[i].Length; j++)
                            {
                                piano.Spostamenti_combinazioni[k][j] = piano.Spostamenti_combinazioni[k][j] + comb.coeff_comb[i] * piano.Spostamenti_condizioni[i][j];
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile calcolare gli spostamenti di piano per combinazioni di calcolo:\n" + e.Message, "spostam. piano", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The order is required: the rows are rebuilt and zeroed, then the conditions are filled,
        /// then they are combined.
        /// </summary>
        public void calcola_spostamenti_piani()
        {
            imposta_List_spostamenti_piani();
            calcola_spostamenti_piani_condizioni();
            calcola_spostamenti_piani_combinazioni();
        }

        /// <summary>
        /// Sets every wall's SLO status to the SLD status scaled by the ratio of obtained to
        /// admissible displacement ratios. Example: Fh = {2, 3, ...} gives 0.667 admissible, and
        /// Spostam_relativi = {1, 2} gives 0.5 obtained, so an SLD status of 0.8 becomes 0.8 * 0.5
        /// / 0.667 = 0.6. When the limit state is off, or a denominator is not positive, every
        /// status stays -1.
        /// </summary>
        public void verifica_SLO(ref clParCalcolo ParametriCalcolo)
        {
            status_ver_SLO = -1;
            foreach (var par in Pareti) par.status_verifica_SLO = -1;
            if (ParametriCalcolo.Stati_limite_attiva[0] == 0) return;
            // Both ratios are computed before the guards. Double division by zero does not throw,
            // and the guards return before these values are used.
            double rapporto_spostamenti_admissible = Fh[0] / Fh[1];
            double rapporto_spostamenti_ottenuto = ParametriCalcolo.Spostam_relativi[0] / ParametriCalcolo.Spostam_relativi[1];
            //calcolo i max spostamenti  presenti da calcolo e li confronto con il limite imposto tra [0] e [1]
            if (Fh[1] <= 0) return;
            if (ParametriCalcolo.Spostam_relativi[1] <= 0) return;
            foreach (var par in Pareti)
            {
                par.status_verifica_SLO = par.status_verifica_SLD * rapporto_spostamenti_ottenuto / rapporto_spostamenti_admissible;
            }
        }

        /// <summary>
        /// Returns {min, max} of the movement of the wall end points under the displacement of a
        /// condition or combination. For each selected piano, every wall in Pareti is rotated by rz
        /// about piano.Pk and shifted by dx and dy, and both ends are measured against their
        /// original position. npiano &lt;= 0 takes all floors. num_cond and num_comb are list
        /// indices, not numero values.
        /// </summary>
        public double[] spostamenti_calcola_min_max(int num_comb, int num_cond, int npiano)
        {
            double[] M = new double[2];
            double Mmin = -1, Mmax = 0;
            // With neither selection the result is {0, 0}.
            if (num_comb == -1 && num_cond == -1) return M;
            double s, dy, dx;
            double[] p1l = new double[2];
            double[] p2l = new double[2];
            double[] p1l_r, p2l_r;
            double d;
            foreach (var piano in Piani)
            {
                if (piano == null) continue;
                if (piano.numero != npiano && npiano > 0) continue;
                s = 0;
                dx = 0;
                dy= 0;
                if (num_cond >= 0 && num_cond < Condizioni_Carico.Count)
                {
                    dx = piano.Spostamenti_condizioni[num_cond][1];
                    dy = piano.Spostamenti_condizioni[num_cond][2];
                    s = piano.Spostamenti_condizioni[num_cond][3];
                }
              
                // When both indices are valid, the combination values replace the condition
                // values.
                if (num_comb >= 0 && num_comb < Combinazioni_Carico.Count)
                {
                    dx = piano.Spostamenti_combinazioni[num_comb][1];
                    dy = piano.Spostamenti_combinazioni[num_comb][2];
                    s = piano.Spostamenti_combinazioni[num_comb][3];
                }
                foreach (var par in Pareti)
                {
                    if (par == null) continue;
                    double distanza_parete_baricentrica = clFunctionsGen.geomDistance(piano.Pk, par.Pg);
                    p1l = new double[] { par.Pin[0], par.Pin[1] };
                    p2l = new double[] { par.Pfin[0], par.Pfin[1] };
                    p1l_r = clFunctionsGen.geomPoint2D_rotated(p1l, piano.Pk, s);
                    p2l_r = clFunctionsGen.geomPoint2D_rotated(p2l, piano.Pk, s);
                    p1l_r[0] += dx;
                    p1l_r[1] += dy;
                    p2l_r[0] += dx;
                    p2l_r[1] += dy;

                  d = clFunctionsGen.geomDistance(p1l, p1l_r);
                    // Mmin starts at -1 as an unset marker and takes the first distance. If no
                    // wall is processed, the result is {-1, 0}.
                    if (Mmin < 0) Mmin = d;
                    Mmax = Math.Max(Mmax, d);
                    Mmin = Math.Min(Mmin, d);
                    d = clFunctionsGen.geomDistance(p2l, p2l_r);
                    Mmax = Math.Max(Mmax, d);
                    Mmin = Math.Min(Mmin, d);
                }
            }
            //ora in Mmax e Mmin ci sono i valori dello spostam rotato
            M[0] = Mmin;
            M[1] = Mmax;
            return M;
        }
        /// <summary>
        /// The first loop filters on num_comb and the second on num_cond; when both are -1 it takes
        /// the largest Vort[0] over all entries.
        /// </summary>
        public double get_Vort_max(int num_cond, int num_comb)
        {
            //calcola max vert orto parete x tra le combinazion interessate se comb > -1 o condx..
            double v = 0;
            // Matching is on each entry's numero, not on a list position. v starts at 0, so the
            // result is never negative.
            foreach (var par in Pareti)
            {
                foreach (var smb in par.Sollecitazioni_combinate)
                {
                    if (smb.numero == num_comb || (num_comb == -1 && num_cond == -1))
                    {
                        v = Math.Max(v, smb.Vort[0]);
                    }                  
                }
                foreach (var smb in par.Sollecitazioni_condizione)
                {
                    if (smb.numero == num_cond || (num_cond == -1 && num_comb == -1))
                    {
                        v = Math.Max(v, smb.Vort[0]);
                    }
                }
            }
            return v;
        }
        /// <summary>
        /// Each non-null wall gets the h_interpiano of the piano whose numero matches its piano.
        /// Walls with no matching piano are left unchanged.
        /// </summary>
        public void calcola_h_pareti() //calcola h parete dalla quota di piano
        {
            double hi;
            foreach (var piano in Piani)
            {
                hi = piano.h_interpiano;
                foreach (var par in Pareti)
                {
                    if (par == null || par.piano != piano.numero) continue;
                    par.h_calcola_da_interpiano(hi);
                }
            }
        }
        /// <summary>
        /// Collects each distinct slab referenced by a wall load with solaio_numero &gt;= 1 and
        /// solaio_Area &gt;= 0.1, in order of first appearance. Duplicates are found by searching
        /// the result list itself. With opt_verificati == 1, slabs whose status_verifica_gen is
        /// negative are left out.
        /// </summary>
        public List<clSolaioLegno> List_solai_usati(int opt_verificati)
        {
            List<clSolaioLegno> solai = new List<clSolaioLegno>();
            clSolaioLegno solaio,solaio1;
            foreach (var par in Pareti)
            {
                if (par == null) continue;
                foreach (var carico in par.carichi)
                {
                    if (carico.solaio_numero >= 1 &&  carico.solaio_Area >= 0.1)
                    {
                        solaio = (clSolaioLegno)clFunctionsGen.func_find_solaioLegno("", carico.solaio_numero, ref SolaiLegno);
                        if (solaio != null)
                        {
                            solaio1 = (clSolaioLegno)clFunctionsGen.func_find_solaioLegno("", carico.solaio_numero, ref solai);
                            if (solaio1 == null)if (opt_verificati != 1 || solaio.status_verifica_gen >= 0) solai.Add(solaio);
                        }
                    }
                }
            }
            return solai;
        }
        /// <summary>
        /// Returns one pair [slab numero, summed area] per slab loading the walls of npiano. For
        /// example, two loads on slab 5 with areas 10 and 6 give [5, 16].
        /// </summary>
        public List<double[]> List_solai_usati_piano(int npiano)
        {
            //restituisce ogni solaio presente alpiano con superficie totale 
            List<double[]> LS = new List<double[]>();

            clSolaioLegno solaio;
            bool bnew;
            double[] d;
            foreach (var par in Pareti)
            {
                if (par == null || par.piano != npiano) continue;
                foreach (var carico in par.carichi)
                {
                    if (carico.solaio_numero >= 1 && carico.solaio_Area >= 0.1)
                    {
                        solaio = (clSolaioLegno)clFunctionsGen.func_find_solaioLegno("", carico.solaio_numero, ref SolaiLegno);
                        if (solaio != null)
                        {
                            // This also sets carico_psivar on each slab found, from ArrValPsi2 at
                            // cat_var + 2, so calling it changes slab data.
                            solaio.carico.carico_psivar = solaio.carico.ArrValPsi2[solaio.carico.cat_var + 2];
                            bnew = true;
                            d = new double[] { solaio.numero, 0 };
                            for(int i=0;i<LS.Count;i++)
                            {
                                if (LS[i][0] ==  solaio.numero)
                                {
                                    LS[i][1] += carico.solaio_Area;
                                    bnew = false;
                                    break;
                                }
                            }
                            if (bnew)
                            {
                                d[1] += carico.solaio_Area;
                                LS.Add(d);
                            }
                        }
                    }
                }
            }
            return LS;
        }
        /// <summary>
        /// The node is first appended to xMessaggi. With extra "verifica" or "input", AppendChild
        /// on a node already in the tree moves it, so it ends up only in xVerifiche or xDatiInput.
        /// The node is created from XmlDoc, so every target node must belong to that document.
        /// </summary>
        public void xml_add_msg(string msg, string categoria, string titolo, string extra)
        {
            XmlNode x = XmlDoc.CreateElement("messaggio");
            xMessaggi.AppendChild(x);
            x.InnerText = msg;
            ((XmlElement)x).SetAttribute("categoria", categoria);
            ((XmlElement)x).SetAttribute("report", msg);
            ((XmlElement)x).SetAttribute("titolo", titolo);
            //extra tag ulteriori classificazioni
            if (extra == "verifica") xVerifiche.AppendChild(x);
            if (extra == "input") xDatiInput.AppendChild(x);
        }
        /// <summary>
        /// RemoveAll drops both the children and the attributes of each node. Only xData is checked
        /// for null; the other nodes must already exist.
        /// </summary>
        public void xmlData_inizializza()
        {
            xDatiInput.RemoveAll();
            xMessaggi.RemoveAll();
            xVerifiche.RemoveAll();
            xCondizioni_Calcolo.RemoveAll();
            xCondizioni_Calcolo.RemoveAll();
            xStampa.RemoveAll();
            if (xData != null) xData.RemoveAll();
            xInputSemplificato.RemoveAll();
        }
    }
}
