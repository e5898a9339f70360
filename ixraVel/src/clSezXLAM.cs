/*
 * Models a cross-laminated timber panel section as a list of layer thicknesses (strati) whose
 * fibre direction alternates, and derives per-width section properties from it.
 * calcola_parametri_meccanici has to run first. It rebuilds Layers from strati and the material,
 * then fills the inertias, static moments, areas, bending stiffness Kfless, shear factors and the
 * shear-stress coefficients that the tau methods read. For fire checks, imposta_strati_fuoco swaps
 * strati for thicknesses reduced by charring and snapshots the originals, which reset_strati_SLU
 * puts back; calcola_parametri_meccanici has to be rerun after either. CltTimoshenkoCalculator is
 * a separate layered-beam stiffness routine fed with CltLayer lists.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace ixraVel
{
    /// <summary>
    /// Lengths are in mm and b is the panel width (1000 mm by default), so areas, static moments
    /// and inertias come out for that width. The result fields below stay at zero until
    /// calcola_parametri_meccanici fills them.
    /// </summary>
    [Serializable()]
    public class clSezXLAM
    {
        /// <summary>
        /// Written as the "numero" attribute by xml_write; xml_read does not load it.
        /// </summary>
        public int numero = 1;
        public string descrizione = "";
        public string sez_num = "1";
        /// <summary>
        /// tavola_legno_classe derives the board strength-class string from this value.
        /// </summary>
        public string legno_classe = "C24";
        /// <summary>
        /// Layer thicknesses in mm, ordered from the bottom face (y = -h/2) upward; the
        /// calculations walk them in this order. Non-positive entries are dropped when they are
        /// loaded from XML.
        /// </summary>
        public List<double> strati = new List<double>();
        public List<double> strati_E = new List<double>();
        public List<double> strati_G = new List<double>();
        /// <summary>
        /// Together with a layer's 1-based index this decides each layer's direction, both in
        /// strato_is_effective and in the Layers that calcola_parametri_meccanici builds.
        /// imposta_strati_fuoco can toggle it when charring removes the bottom layers.
        /// </summary>
        public int primo_strato_verticale = 1; //0 se lo strato 0 è orizzontale, 1 se lo strato 0 è verticale
        public double tavola_h = 200;

        /// <summary>
        /// Set by tavola_s_set.
        /// </summary>
        public double tavola_s = 20;
        /// <summary>
        /// A positive bsez passed to calcola_parametri_meccanici overwrites this, and every later
        /// method uses the overwritten value.
        /// </summary>
        public double b = 1000;
        /// <summary>
        /// Recomputed by calcola_parametri_meccanici as min(1.1, 1 + 0.025·n), where n counts the
        /// layers effective in the analysed direction: 3 layers give 1.075, and 4 or more give 1.1.
        /// </summary>
        public double ksys = 1.1;//sistematicita: 1.1 se > 3
        public int fuoco_colla_resistente = 0; //0 se nessuno, 1 se colla resistente e reazione al fuoco compiuta e positiva
        /// <summary>
        /// Read by fuoco_def, which multiplies it by the required time to get a char depth.
        /// </summary>
        public double fuoco_beta0 = 0.75;//velocità di carbonizazione nominale mm/min

        /// <summary>
        /// Sx,max
        /// </summary>
        public double Sx;//mmc
        /// <summary>
        /// Sy al baricentro
        /// </summary>
        public double Sy;//mmc
        /// <summary>
        /// Sx in funzione della semialtezza tau_max(y=0)=V*Sx05/(Jx*bef)
        /// </summary>
        public double Sx05;//mmc
        /// <summary>
        /// Static moment, about mid-thickness, of the part above y = 0 of the layers whose fibres
        /// run in the y direction; tau_max_y and k_tau90_max use it.
        /// </summary>
        public double Sy05;//mmc
        /// <summary>
        /// Sum over the x-direction layers of b·t³/12 + A·y², with y measured from mid-thickness
        /// rather than from a stiffness-weighted axis.
        /// </summary>
        public double Jx;//mm4/m
        public double Jy;//mm4
        /// <summary>
        /// Overwritten on every run of calcola_parametri_meccanici with the value returned by
        /// CalculateShearFactorCowper.
        /// </summary>
        public double tag_kx = 1; //1.2 for a rectangular cross section
        public double tag_ky = 1; //1.2 for a rectangular cross section
        /// <summary>
        /// area anima per tagli x (1 metro di lunghezza)
        /// </summary>
        public double Ax;
        /// <summary>
        /// area anima per tagli y (1 metro di lunghezza)
        /// </summary>
        public double Ay;
        /// <summary>
        /// Gross area b·h over all layers, whatever their direction.
        /// </summary>
        public double A;
        /// <summary>
        /// E0m times Jx, or times Jy when dir is 1. The same E0m is applied to every counted layer.
        /// </summary>
        public double Kfless;
        /// <summary>
        /// deformabilita' dovuto a taglio
        /// </summary>
        public double Kv;
        /// <summary>
        /// Multiplying by a shear force in N gives a stress in N/mm²; tau_max does exactly that.
        /// </summary>
        public double k_tau0_max;
        public double k_tau90_max;
        /// <summary>
        /// A non-positive spess is replaced by the total thickness divided by the layer count (by 5
        /// when there are no layers, which gives 0). Example: layers 40,20,40,20,40 give 160/5 =
        /// 32. The result is stored in tavola_s and returned.
        /// </summary>
        public double tavola_s_set(double spess)
        {
            if (spess <= 0)
            {
                int num_strati = strati.Count;
                if (num_strati == 0) num_strati = 5;
                spess = spessore() / num_strati;
            }
            tavola_s = spess;
            return spess;
        }
        /// <summary>
        /// Returns sp unchanged when 0 &lt; sp &lt; total thickness. Otherwise it returns the first
        /// layer's thickness when that is positive, and failing that the average layer thickness.
        /// Nothing is stored.
        /// </summary>
        public double tavola0_s_set(double sp)
        {
            if (sp > 0 && sp < spessore()) return sp;
            if (strati.Count > 0 && strati[0] > 0) return strati[0];
            int num_strati = strati.Count;
            if (num_strati == 0) num_strati = 5;
            return spessore() / num_strati;
        }
        /// <summary>
        /// Lower-cases first, so only the "gl" prefix becomes an upper-case "C". After that every
        /// "h", "o" and space is removed. "GL24h" becomes "C24", whereas "C24" comes back as "c24".
        /// An input left empty by these steps falls back to "C24".
        /// </summary>
        public string tavola_legno_classe()
        {
            string q = legno_classe.ToLower();
            q = q.Replace("gl", "C");
            q = q.Replace("h", "");
            q = q.Replace("o", "");
            q = q.Replace(" ", "");
            if (q == "") q = "C24";
            return q;
        }


        /// <summary>
        /// Snapshot of strati taken by imposta_strati_fuoco; null means reset_strati_SLU has
        /// nothing to restore.
        /// </summary>
        private double[] strati_orig = null;
        /// <summary>
        /// Returns 1 when layer istrato (0-based) runs in direction dir. It combines
        /// func_is_dispari of the 1-based number with primo_strato_verticale across four matching
        /// cases and returns 0 otherwise. For func_is_dispari results of 0 or 1 it agrees with
        /// Layers[istrato].IsEffective(dir) on layers built by calcola_parametri_meccanici.
        /// </summary>
        public double strato_is_effective(int istrato, int dir)
        {
            int inum = istrato + 1;
            int ib = clFunctionsGen.func_is_dispari(inum);
            if (ib == 1 && dir == 0 && primo_strato_verticale == 1)
            {
                return 1;
            }
            if (ib == 0 && dir == 1 && primo_strato_verticale == 1)
            {
                return 1;
            }
            if (ib == 1 && dir == 1 && primo_strato_verticale == 0)
            {
                return 1;
            }
            if (ib == 0 && dir == 0 && primo_strato_verticale == 0)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Orientation flag saved with strati_orig so reset_strati_SLU can restore both together.
        /// </summary>
        private int primo_strato_verticale_orig = 1;
        /// <summary>
        /// One entry per layer of strati as it stood at the last calcola_parametri_meccanici. The
        /// shear-factor and tau methods index it in step with strati, so it has to be rebuilt after
        /// strati changes.
        /// </summary>
        public List<XLamLayer> Layers = new List<XLamLayer>();
        /// <summary>
        /// Rebuilds Layers, then accumulates section properties layer by layer with dxeff/dyeff
        /// masks so that each layer counts for x or y quantities. After that it sets ksys, Kfless,
        /// the shear factors, Kv and the tau coefficients. It returns 0, with properties left at
        /// zero, when strati is null or the total thickness is 0; otherwise it returns 1.
        /// </summary>
        public int calcola_parametri_meccanici(int dir, double bsez, double E0m, clMaterialeLegno legno, bool bfuoco = false)
        {
            if (strati == null) return 0;
            // A non-positive bsez falls back to the stored width, and a positive one replaces it.
            if (bsez <= 0) bsez = b;
            if (bsez > 0) b = bsez;
            int numstrati = strati.Count;
            // A non-positive E0m is replaced by the material's E0m; every layer then gets this
            // same value.
            if (E0m <= 0) E0m = legno.E0m;
            this.Layers = new List<XLamLayer>();
            for (int i = 0; i < strati.Count; i++)
            {
                double sp = strati[i];
                XLamLayer xla = new XLamLayer();
                // Direction 1 goes to layers where func_is_dispari gives 0 with
                // primo_strato_verticale 1, or gives 1 with it 0; all other layers get 0.
                int ib1 = clFunctionsGen.func_is_dispari(i + 1);
                xla.FiberOrientation = 0;
                if (ib1 == 0 && primo_strato_verticale == 1)
                {
                    xla.FiberOrientation = 1;
                }
                if (ib1 == 1 && primo_strato_verticale == 0)
                {
                    xla.FiberOrientation = 1;
                }
                xla.Thickness = sp;
                xla.G0Modulus = legno.Gm;
                xla.G90Modulus = legno.Grm;
                // A material without a rolling shear modulus gets G0/10.
                if (legno.Grm == 0)
                {
                    xla.G90Modulus = xla.G0Modulus / 10;//valore consigliato dallo studio fatto
                }
                if (E0m <= 0) E0m = legno.E0m;
                xla.E0mModulus = E0m;
                xla.E90mModulus = legno.E90m;
                // Without a transverse modulus E90 falls back to E0/30; for example, 11000 gives
                // about 366.7 N/mm².
                if (xla.E90mModulus == 0)
                    xla.E90mModulus = xla.E0mModulus / 30;
                this.Layers.Add(xla);
            }

            // The fields are accumulated with +=, so they start again from zero on each call.
            Jx = 0;
            Jy = 0;
            Ax = 0;
            Ay = 0;
            A = 0;
            Sx = 0;
            Sy = 0;
            Sx05 = 0;
            Sy05 = 0;
            double spess_totale = this.spessore();
            // With zero total thickness the method stops here and the zeroed properties stay as
            // they are.
            if (spess_totale == 0) return 0;
            if (this.strati.Count == 0)
            {
                crea_strati_da_spessore(0, -1);
            }
            double spessor_orig = this.strati[0];
            double spessorm =0;
            double spessorm_calc = 0;
            double spessor = 0;

            double ysup = spess_totale / 2;
            double yinf = -spess_totale / 2;
            double ymaxinf = spess_totale / 2;
            double ymax = spess_totale / 2;
            double Sy0_sup = 0;
            double Sy0_200 = 0;
            // Counts the layers whose orientation equals dir; this count feeds ksys.
            int numstrati_eff = 0;

            // yinf starts at -h/2 and moves half a layer before and after each layer's terms, so
            // inside the body it is the layer centroid measured from mid-thickness. For 40,20,40
            // (h = 100) the centroids are -30, 0 and 30.
            for (int i = 0; i < this.strati.Count; i++)
            {
                double sp = this.strati[i];
                // Layer area for width b.
                spessor = sp * this.b;// consideriamo 1m
                yinf += sp / 2;
                spessorm_calc = sp / 2;
                spessorm = sp / 2;
                double dxeff = 1;
                double dyeff = 1;
                if (yinf >= 0)
                {
                    ymax = Math.Min(yinf, ymax);
                }


                // Exactly one of dxeff and dyeff is zeroed for func_is_dispari results of 0 or 1.
                // With primo_strato_verticale = 1, a result of 1 keeps the layer in the x sums.
                int ib1 = clFunctionsGen.func_is_dispari(i + 1);
                if (ib1 == 1 && this.primo_strato_verticale == 0)
                {
                    dxeff = 0;
                }
                if (ib1 == 1 && this.primo_strato_verticale == 1)
                {
                    dyeff = 0;
                }
                if (ib1 == 0 && this.primo_strato_verticale == 0)
                {
                    dyeff = 0;
                }
                if (ib1 == 0 && this.primo_strato_verticale == 1)
                {
                    dxeff = 0;
                }
                if (Layers[i].IsEffective(dir))
                    numstrati_eff++;
                // Sums G·A with G0 for x-direction layers and G90 for the others; Kv uses this
                // sum.
                double Gmodulus = Layers[i].G0Modulus;
                if (dxeff == 0)
                    Gmodulus = Layers[i].G90Modulus;
                Sy0_200 += Gmodulus*spessor;

                if (yinf >= 0 && dxeff == 1)
                {
                    ysup = Math.Min(ysup, yinf);
                }
                if (yinf >= 0 && dxeff == 1)
                {
                    ysup = Math.Min(ysup, yinf);
                }

                // Parallel-axis term. For a 40 mm layer at y = -30 and b = 1000: 1000·40³/12 =
                // 5.33e6, plus 40000·900 = 3.6e7, gives 4.13e7 mm⁴.
                Jx += dxeff * ((Math.Pow(sp, 3)) * this.b / 12 + spessor * yinf * yinf);
                Jy += dyeff * ((Math.Pow(sp, 3)) * this.b / 12 + spessor * yinf * yinf);
                // Sum of area times |centroid distance| over all layers of that direction, on both
                // sides of mid-thickness.
                Sx += dxeff * (spessor * Math.Abs(yinf));
                Sy += dyeff * (spessor * Math.Abs(yinf));
                Ax += dxeff * spessor;
                Ay += dyeff * spessor;
                A += spessor;
                {
                    // Clips the layer to the region above y = 0; a layer lying wholly below gives
                    // y1 = 0 and adds nothing. The middle 20 mm layer of 40,20,40 gives dy = 10
                    // and yavg = 5, so 50000 mm³. The top one gives dy = 40 and yavg = 30, so
                    // 1.2e6 mm³.
                    double y1 = Math.Max(0, yinf + spessorm_calc);
                    double y0 = Math.Max(0, yinf - spessorm_calc);
                    if (y1 > 0)
                    {
                        double yavg = 0.5 * (y1 + y0);
                        double dy = y1 - y0;
                        Sx05 += dxeff * dy * yavg * this.b;
                        Sy05 += dyeff * dy * yavg * this.b;
                    }
                    if (y1 > 0)
                    {
                        int ndetform = 10;
                        double E0eff = dxeff * Layers[i].E0mModulus + dyeff * Layers[i].E90mModulus;
                        double s1 = 0;
                        double y00 = Math.Max(0, y0);
                        double dy1 = (y1 - y00) / ndetform;
                        double yn = y00 + dy1 / 2;
                        for (int ji = 0; ji < ndetform; ji++)
                        {
                            double dA = dy1 * this.b;
                            s1 += E0eff * yn * dA;
                            yn += dy1;
                        }
                        Sy0_sup += s1;
                    }
                }
                // The second half-step brings yinf to the bottom of the next layer.
                yinf += sp / 2;
            }

            this.ksys = Math.Min(1.1, 1 + (0.025) * numstrati_eff);

            double Jlocal = Jx;
            if (dir == 1) Jlocal = Jy;
            // EI of the analysed direction. Dividing by it in the tau formulas cancels E0m,
            // leaving V·S/(J·b).
            Kfless = E0m * Jlocal;//E*I
            // Both factors come from the layer-count table in CalculateShearFactorCowper, so they
            // are equal.
            this.tag_kx = CalculateShearFactorCowper(0);
            this.tag_ky = CalculateShearFactorCowper(1);
            Kv = this.tag_kx * Sy0_200;

            // The values that remain are set on the last two lines. k_tau90_max =
            // Sy05*E0m/(Kfless*b), which simplifies to Sy05/(J*b). k_tau0_max = 1.5/Ax. For Ax =
            // 120000 mm2 and V = 10 kN, tau = 10000*1.5/120000 = 0.125 N/mm2.
            k_tau0_max = Sy0_sup / (Kfless * b);
            k_tau90_max = Sy0_sup / (Kfless * b);
            k_tau90_max = Sy05 * E0m / (Kfless * b);
            k_tau0_max = 1.5 / Ax;
            return 1;

        }
        /// <summary>
        /// Returns a char depth in mm for a required time treq (in minutes, going by the rate
        /// unit). When fuoco_colla_resistente is non-zero the result is simply beta0·treq, e.g. 60
        /// · 0.75 = 45 mm. Otherwise the depth is built piece by piece from the layer list.
        /// </summary>
        public double fuoco_def(double treq)
        {
            double ofuoco = treq * this.fuoco_beta0;
            if (this.fuoco_colla_resistente == 0)
            {
                double resid = 0;//residuo_treq
                double spessefficaci = 0;//spessori efficaci
                double tempo_rimanente = treq;//differenza tra treq e t
                double f_diminuzione_beta0 = 2;//fattore 2 per le tavole interne
                List<double> stratifinali = new List<double>();
                // Walks the layers from the last one. The last two are added whole. Each earlier
                // layer is split into a leading piece of min(25, t) and the rest. For
                // 40,20,40,20,40 this gives pieces 40,20,25,15,20,0,25,15.
                for (int ist = this.strati.Count - 1; ist >= 0; ist--)
                {
                    // principio dalla fine
                    double spess = this.strati[ist];
                    if (ist < this.strati.Count - 2)
                    {
                        //salto il penultimo
                        //controllo se devo mettere qui un sottile di 25 mm
                        double dsp = Math.Min(25, spess);
                        stratifinali.Add(dsp);
                        spess = spess - dsp;
                        if (spess < 0) spess = 0;
                    }
                    stratifinali.Add(spess);
                }
                // Pieces are consumed in pairs. The first of each pair chars at beta0 and the
                // second at 2*beta0. Each step subtracts spess_e divided by its rate from the remaining time,
                // and the loop stops once the time is used up or the pieces run out.
                for (int ist = 0; ist < stratifinali.Count; ist++)
                {
                    // Trace for treq = 60 and beta0 = 0.75 with first piece 40: the reach is 45,
                    // so all 40 mm burn, using 53.33 min and leaving 6.67. The second piece at 1.5
                    // mm/min reaches 10 mm and uses the rest, so the total is 50 mm.
                    double spessf = this.fuoco_beta0 * tempo_rimanente;
                    double spess_e = Math.Min(spessf, stratifinali[ist]);
                    //lo su beta0 * t
                    resid = spess_e / this.fuoco_beta0;
                    spessefficaci += spess_e;
                    tempo_rimanente = tempo_rimanente - resid;
                    //salto il penultimo
                    if (tempo_rimanente <= 0 || ist == stratifinali.Count - 1) break;
                    ist++;
                    spessf = f_diminuzione_beta0 * this.fuoco_beta0 * tempo_rimanente;
                    spess_e = Math.Min(spessf, stratifinali[ist]);
                    //lo su beta0 * t
                    resid = spess_e / (f_diminuzione_beta0 * this.fuoco_beta0);
                    spessefficaci += spess_e;
                    tempo_rimanente = tempo_rimanente - resid;
                    if (tempo_rimanente <= 0) break;
                }

                // Sum of the consumed piece thicknesses; it replaces the plain beta0·treq value.
                ofuoco = spessefficaci;
            }
            return ofuoco;
        }
        /// <summary>
        /// Snapshots strati and the orientation flag, then trims Layers to the band left after
        /// charring. A face is trimmed by fuoco_def(treq) when its entry in fuoco_esposizione_lato
        /// is 0: index 0 for the upper face, index 2 for the lower. The array therefore needs at
        /// least three entries. Layers have to match strati.
        /// </summary>
        public void imposta_strati_fuoco(clFuoco fuoco, double treq, double[] fuoco_esposizione_lato)
        {
            this.strati_orig = new double[this.strati.Count];
            this.primo_strato_verticale_orig = this.primo_strato_verticale;
            double fuocolocal = this.fuoco_def(treq);
            double fuoco_in = 0;
            double fuoco_out = 0;
            if (fuoco_esposizione_lato[0] == 0)
                fuoco_in = fuocolocal;
            if (fuoco_esposizione_lato[2] == 0)
                fuoco_out = fuocolocal;
            List<XLamLayer> Layers_new = new List<XLamLayer>();
            double zinf = -this.spessore() / 2;
            double zinf_new = -this.spessore() / 2 + fuoco_out;
            // Layers are walked from the bottom, and only the part inside [zinf_new, zsup_new] is
            // kept. Example: five 40 mm layers charred 50 mm on top only give zsup_new = 50. The
            // fourth layer (20..60) shrinks to 30 and the fifth is dropped, so strati becomes
            // 40,40,40,30.
            double zsup_new = this.spessore() / 2 - fuoco_in;            
            for (int i = 0; i < this.strati.Count; i++)
                this.strati_orig[i] = this.strati[i];
            for (int i=0; i<this.Layers.Count; i++)
            {
                double sp = this.Layers[i].Thickness;
                XLamLayer xla = new XLamLayer();
                xla.FiberOrientation = this.Layers[i].FiberOrientation;
                xla.Thickness = sp;
                xla.E0mModulus = this.Layers[i].E0mModulus;
                xla.G0Modulus = this.Layers[i].G0Modulus;
                xla.G90Modulus = this.Layers[i].G90Modulus;
                double zsup = zinf + sp; 
                if (zsup <= zinf_new) xla.Thickness = 0;
                if (zinf >= zsup_new) xla.Thickness = 0;
                if (zsup > zinf_new && zinf < zinf_new) 
                {
                    xla.Thickness = zsup - zinf_new;
                    if(xla.Thickness<0)xla.Thickness=0;
                }
                // A layer crossing both cut lines keeps only the part between them, hence the Max
                // with zinf_new.
                if (zsup > zsup_new && zinf < zsup_new) 
                {
                    xla.Thickness = zsup_new - Math.Max(zinf, zinf_new);
                    if (xla.Thickness < 0) xla.Thickness = 0;
                }
                if (xla.Thickness > 0)
                {
                    Layers_new.Add(xla);
                }
                zinf = zsup; 
            }
            // When charring consumes every layer, strati and the flag are left unchanged, although
            // the snapshot has already been taken.
            if(Layers_new.Count==0)
            {
                return; 
            }
            this.strati = new List<double>();
            foreach (XLamLayer xla in Layers_new)
            {
                if (xla.Thickness > 0)
                {
                    this.strati.Add(xla.Thickness);
                }
            }
            // When the bottom layers have burnt away and the new first layer runs the other way,
            // the flag is toggled (1 to 0, 0 to 1). The index-based alternation then still gives
            // each surviving layer its original direction.
            if(this.Layers.Count > 0 && Layers_new[0].FiberOrientation != this.Layers[0].FiberOrientation)
            {
                this.primo_strato_verticale = this.primo_strato_verticale + 1;
                if (this.primo_strato_verticale > 1) this.primo_strato_verticale = 0;
            }
        }
        /// <summary>
        /// Returns 0 when no snapshot exists. Otherwise it copies the snapshot back and returns 1,
        /// keeping the snapshot so the call can be repeated. Layers is not rebuilt here.
        /// </summary>
        public int reset_strati_SLU()
        {
            if (this.strati_orig == null) return 0;
            this.strati = new List<double>();
            foreach (double spess in this.strati_orig)
            {
                this.strati.Add(spess);
            }
            this.primo_strato_verticale = this.primo_strato_verticale_orig;
            return 1;
        }
        /// <summary>
        /// Plain sum of layer thicknesses; an empty list gives 0.
        /// </summary>
        public double spessore()
        {
            double o = 0;
            foreach (double spess in this.strati)
            {
                o += spess;
            }
            return o;
        }

        /// <summary>
        /// Converts kN to N and applies V·Sx05·E/(Kfless·b). Since Kfless = E0m·J and every layer
        /// carries that E0m, E cancels, leaving V·Sx05/(J·b) with J of the last analysed direction.
        /// For 10 kN, Sx05 = 1.25e6, J = 1e8 and b = 1000 this gives 0.125 N/mm².
        /// </summary>
        public double tau_max_x(double V_kN)
        {
            double V = 1000 * Math.Abs(V_kN);
            double E = this.Layers[0].E0mModulus;
            //V[N] * Sx05[mm3] * E[N/mm2] / (Jx[mm4] *b[mm])
            return V * this.Sx05 * E / (this.Kfless * this.b);
        }

        /// <summary>
        /// Same as tau_max_x but with Sy05, the static moment of the y-direction layers.
        /// </summary>
        public double tau_max_y(double V_kN)
        {
            double V = 1000 * Math.Abs(V_kN);
            double E = this.Layers[0].E0mModulus;
            return V * this.Sy05 * E / (this.Kfless * this.b);
        }

        /// <summary>
        /// Returns |V|·1000 times k_tau0_max, or times k_tau90_max when dir is 1. For -20 kN with
        /// Ax = 120000 mm² this is 20000·1.5/120000 = 0.25 N/mm².
        /// </summary>
        public double tau_max(double V_kN, int dir)
        {
            double V = 1000 * Math.Abs(V_kN);
            double E = this.Layers[0].E0mModulus;
            //V[N] * Sx05[mm3] * E[N/mm2] / (Jx[mm4] *b[mm])
            double o = V * this.Sx05 * E / (this.Kfless * this.b);
            if (dir == 1)
                o = V * this.Sy05 * E / (this.Kfless * this.b);
            o = V * this.k_tau0_max;
            if (dir == 1)
                o = this.k_tau90_max * V;
            return o;
        }
        /// <summary>
        /// Negative arguments fall back to 5 layers and 40 mm. A zero count or thickness returns 0
        /// and leaves strati unchanged. Otherwise strati becomes equal layers, e.g. (-1, -1) gives
        /// five 40 mm layers.
        /// </summary>
        public int inzializza_default(int num_strati, double tavola_spess)
        {
            if (num_strati < 0) num_strati = 5;
            if (tavola_spess < 0) tavola_spess = 40;
            if (num_strati * tavola_spess == 0) return 0;

            double sp_ris = num_strati * tavola_spess;
            crea_strati_da_spessore(num_strati, sp_ris);
            return 1;
        }

        /// <summary>
        /// A non-positive sp takes the current total thickness, and 200 mm if that is also 0; a
        /// count of 0 becomes 5. Each layer is sp/n rounded to 3 decimals, so 200 over 3 layers
        /// gives 66.667 each and a total of 200.001. A negative count leaves strati empty.
        /// </summary>
        public void crea_strati_da_spessore(int numstrati, double sp)
        {
            if (sp <= 0) sp = this.spessore();
            if (sp == 0) sp = 200;
            if (numstrati == 0) numstrati = 5;

            double spess_tel = Math.Round((sp / numstrati), 3);
            strati = new List<double>();
            for (int ii = 0; ii < numstrati; ii++)
            {
                strati.Add(spess_tel);
            }
        }

        /// <summary>
        /// Cowper (1966) pag. 433 approccio qualitativo.
        /// </summary>
        /// <returns></returns>
        public double CalculateShearFactorCowper(int dir)
        {
            int strati_num = strati.Count;
            double ALeff_500b2 = 0;
            double y_cur = -spessore() / 2;
            double y_next = y_cur;
            double integrale = 0;
            double sum_GA = 0;
            double Kfless2 = Math.Pow(Kfless, 2);

            for (int i = 0; i < strati.Count; i++)
            {
                double strato_is_e = strato_is_effective(i, dir);
                double sp_strato = strati[i];
                double Gi = this.Layers[i].G0Modulus;
                if (strato_is_e == 0) Gi = this.Layers[i].G90Modulus;
                double ai = this.b * sp_strato;
                ALeff_500b2 = ALeff_500b2 + Gi * ai;
                sum_GA += Gi * ai;
                double Ei = this.Layers[i].E0mModulus;
                if (strato_is_e == 0) Ei = this.Layers[i].E90mModulus;
                double dy = 1;
                // Splits each layer into 1 mm strips, rounding the thickness to a whole count.
                int n_sub = (int)Math.Round(sp_strato / dy);
                y_next = y_cur + sp_strato;
                for (int k = 0; k < n_sub; k++)
                {
                    double y0 = y_cur + k * dy;
                    double y1 = y0 + dy;
                    double y_bar = 0.5 * (y0 + y1);
                    ai = this.b * Math.Abs(y1 - y0);
                    double Si = ai * y_bar;
                    integrale += Math.Pow(Ei * Si, 2) * dy / (Gi * this.b);
                }
                y_cur = y_next;
            }
            ALeff_500b2 /= Math.Pow(Kfless, 2);
            double kappa = ALeff_500b2 / integrale;
            double kappa_inv = integrale * sum_GA / Kfless2;
            double kappa2 = 1 / kappa_inv;
            kappa_inv = sum_GA / (Kfless2 * integrale);

            CalculateShearFactorCowper_Gemini(dir);
            CalculateShearFactorCowper_Claude(dir);
            CalculateShearFactor_Timoshenko(dir);

            if (strati_num < 3) return 0.2;
            if (strati_num == 3) return 0.21;
            if (strati_num == 4) return 0.225;
            if (strati_num == 5) return 0.24;
            if (strati_num == 6) return 0.25;
            if (strati_num == 7) return 0.26;
            if (strati_num == 8) return 0.265;
            if (strati_num < 14) return 0.27;
            if (strati_num >= 14) return 0.3;
            return 0.25;
        }
        /// <summary>
        /// Returns the fraction of the gross area taken by layers running in the given direction:
        /// Ax/A for 0, Ay/A for 1, and 0.3 for any other dir. For 40,20,40,20,40 with the outer
        /// layers in x, the result is 120000/160000 = 0.75 for dir 0.
        /// </summary>
        public double CalculateShearFactorCowper_Claude(int dir)
        {
            double ALeff_500b2 = 0;
            double y_cur = -spessore() / 2;

            for (int i = 0; i < strati.Count; i++)
            {
                double strato_is_e = strato_is_effective(i, dir);
                double sp_strato = strati[i];
                double Gi = this.Layers[i].G0Modulus;
                if (strato_is_e == 0) Gi = this.Layers[i].G90Modulus;
                double y_base = y_cur;
                int n_sub = 10;
                double h_sub = sp_strato / n_sub;

                for (int k = 0; k < n_sub; k++)
                {
                    double y_bar = y_base + (k + 0.5) * h_sub;
                    double Qf = CalculateStaticMoment(y_bar);
                    double B_width = this.GetEffectiveWidth(y_bar, dir);
                    B_width = sp_strato;

                    if (B_width > 0)
                    {
                        ALeff_500b2 += (Qf * Qf) / (B_width * B_width) * h_sub;// Qf/(b(y))
                    }
                }
                y_cur += sp_strato;
            }

            if (ALeff_500b2 > 0)
            {
                double Jt = this.b * Math.Pow(this.spessore(), 3) / 12;
                double A_sec = this.A;
                double kappa = Jt * Jt / (A_sec * ALeff_500b2);
            }

            if (dir == 0) return this.Ax / this.A;
            if (dir == 1) return this.Ay / this.A;
            return 0.3;
        }
        /// <summary>
        /// Returns the same area fractions as the routine above, Ax/A or Ay/A, but 1 for any other
        /// dir.
        /// </summary>
        public double CalculateShearFactorCowper_Gemini(int dir)
        {
            double ALeff_500b2 = 0;
            double y_cur = -spessore() / 2;

            double sum_EI = 0.0;
            double sum_GA = 0.0;

            for (int i = 0; i < strati.Count; i++)
            {
                double strato_is_e = strato_is_effective(i, dir);
                double sp_strato = strati[i];
                var l = Layers[i];
                double Gi = l.G0Modulus;
                if (strato_is_e == 0) Gi = l.G90Modulus;
                sum_GA += Gi * this.b * l.Thickness;
                if (strato_is_e > 0)
                {
                    sum_EI += l.E0mModulus * this.b * Math.Pow(l.Thickness, 3) / 12;
                    double y_base = y_cur;
                    int n_sub = 10;
                    double h_sub = sp_strato / n_sub;

                    for (int k = 0; k < n_sub; k++)
                    {
                        double y_bar = y_base + (k + 0.5) * h_sub;
                        double Qf = CalculateStaticMoment(y_bar);
                        double B_width = this.GetEffectiveWidth(y_bar, dir);
                        B_width = sp_strato;

                        if (B_width > 0)
                        {
                            ALeff_500b2 += (Qf * Qf) / (B_width * B_width) * h_sub;// Qf/(b(y))
                        }
                    }
                }
                y_cur += sp_strato;
            }

            if (ALeff_500b2 > 0)
            {
                double Jt = this.b * Math.Pow(this.spessore(), 3) / 12;
                double A_sec = this.A;
                double kappa = Jt * Jt / (A_sec * ALeff_500b2);
            }

            if (dir == 0) return this.Ax / this.A;
            if (dir == 1) return this.Ay / this.A;
            return 1;
        }
        public double CalculateShearFactor_Timoshenko(int dir)
        {

            List<CltLayer> layers = new List<CltLayer>();
            // Converts each layer into a CltLayer of width b with its E0 and G0 moduli, flagging
            // it by whether it runs in dir.
            foreach (XLamLayer xla in this.Layers)
            {
                bool iseff=xla.IsEffective(dir);
                CltLayer clt = new CltLayer(xla.Thickness, this.b, xla.E0mModulus, xla.G0Modulus, iseff);
                layers.Add(clt);
            }
            CltTimoshenkoCalculator calc = new CltTimoshenkoCalculator(layers);
            TimoshenkoStiffnessResults results = calc.CalculateStiffness();

            double EI_eff = results.EI_eff;
            double k_factor = results.k;
            return 1;
        }

        /// <summary>
        /// Calcola il momento statico Qf della parte del pannello aldi là della linea y_ref computato al baricentro del paniello
        /// </summary>
        /// <param name="y_ref"></param>
        /// <returns></returns>
        private double CalculateStaticMoment(double y_ref)
        {
            // Area-only first moment about mid-thickness of all material above y_ref, ignoring
            // direction and moduli. For 40,20,40 and y_ref = 0: 40000·30 + 10000·5 = 1.25e6 mm³.
            double Qf = 0;
            double y_current_layer_bottom = -this.spessore() / 2.0;

            foreach (var layer in Layers)
            {
                double y_layer_bottom = y_current_layer_bottom;
                double y_layer_top = y_current_layer_bottom + layer.Thickness;

                // Caso 1: Lo strato è interamente nella zona da integrare (> y_ref)
                if (y_layer_bottom >= y_ref)
                {
                    double y_layer_center = (y_layer_bottom + y_layer_top) / 2.0;
                    double Area = this.b * layer.Thickness;
                    Qf += Area * y_layer_center;
                }
                // Caso 2: Lo strato è tagliato (intersezione col punto y_ref)
                else if (y_layer_bottom < y_ref && y_layer_top > y_ref)
                {
                    double partial_height = y_layer_top - y_ref;
                    double y_center_partial = (y_ref + y_layer_top) / 2.0;
                    double Area_partial = this.b * partial_height;
                    Qf += Area_partial * y_center_partial;
                }
                y_current_layer_bottom += layer.Thickness;
            }
            return Qf;
        }

        /// <summary>
        /// ritorna spessore o 0
        /// </summary>
        /// <param name="y"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        private double GetEffectiveWidth(double y, int dir)
        {
            // Returns the thickness of the layer containing y when that layer runs in dir, and 0
            // when it does not or when y is at or above the top face.
            double current_y = -this.spessore() / 2.0;
            foreach (var l in Layers)
            {
                double y_bottom = current_y;
                double y_top = current_y + l.Thickness;

                // Usiamo >= per y_bottom e < per y_top per evitare doppi conteggi alle interfacce
                if (y >= y_bottom && y < y_top)
                {
                    if (l.IsEffective(dir))
                        return l.Thickness;
                    else
                        return 0.0; // Strato ineffettivo a questo livello
                }
                current_y += l.Thickness;
            }
            return 0.0;
        }


        /// <summary>
        /// Every attribute is optional, and a missing one keeps the current field value. strati is
        /// split on '|' and non-positive entries are dropped. Any exception is swallowed, so fields
        /// read before the failure stay updated and the rest keep their old values.
        /// </summary>
        public void xml_read(XmlNode xNode)
        {
            try
            {
                if (xNode.Attributes.GetNamedItem("descrizione") != null) descrizione = xNode.Attributes.GetNamedItem("descrizione").Value;

                if (xNode.Attributes.GetNamedItem("sez_num") != null) sez_num = xNode.Attributes.GetNamedItem("sez_num").Value;
                if (xNode.Attributes.GetNamedItem("legno_classe") != null) legno_classe = xNode.Attributes.GetNamedItem("legno_classe").Value;
                if (xNode.Attributes.GetNamedItem("primo_strato_verticale") != null) primo_strato_verticale = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("primo_strato_verticale").Value);
                if (xNode.Attributes.GetNamedItem("strati") != null)
                {
                    string sdim = xNode.Attributes.GetNamedItem("strati").Value;
                    double[] strati_local = clFunctionsGen.Array_db_from_str(sdim, new char[] { '|' }, false);
                    this.strati = new List<double>();
                    for (int ii = 0; ii < strati_local.Length; ii++)
                    {
                        if (strati_local[ii] > 0) this.strati.Add(strati_local[ii]);
                    }
                }
                if (xNode.Attributes.GetNamedItem("tavola_h") != null) tavola_h = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("tavola_h").Value);
            }
            catch
            {
            }

        }

        /// <summary>
        /// A null node is ignored, and the node is cast to XmlElement. strati is joined with the
        /// same '|' separator that xml_read splits on.
        /// </summary>
        public void xml_write(XmlNode xNode)
        {
            if (xNode == null) return;
            ((XmlElement)xNode).SetAttribute("descrizione", descrizione);
            ((XmlElement)xNode).SetAttribute("sez_num", sez_num);
            ((XmlElement)xNode).SetAttribute("legno_classe", legno_classe);
            ((XmlElement)xNode).SetAttribute("numero", numero.ToString());
            ((XmlElement)xNode).SetAttribute("primo_strato_verticale", this.primo_strato_verticale.ToString());
            string sdim = clFunctionsGen.Array_to_string(this.strati.ToArray(), "db", "|", 1);
            ((XmlElement)xNode).SetAttribute("strati", sdim);
            ((XmlElement)xNode).SetAttribute("tavola_h", tavola_h.ToString());
        }

    }
    /// <summary>
    /// One layer as used by the section calculations; FiberOrientation holds 0 or 1, matching the
    /// dir codes.
    /// </summary>
    public class XLamLayer
    {
        public double Thickness { get; set; }
        public int FiberOrientation { get; set; } // 0 = Transversal/Weak, 1 = Longitudinal/Strong
        public double G0Modulus { get; set; }     // Shear Modulus Parallel (Strong)
        public double G90Modulus { get; set; }    // Shear Modulus Perpendicular (Weak)
        public double E0mModulus { get; set; }    // E Parallel (Strong)
        public double E90mModulus { get; set; }   // E Perpendicular (Weak)
        /// <summary>
        /// A dir other than 0 or 1 never matches a layer built by calcola_parametri_meccanici.
        /// </summary>
        public bool IsEffective(int dir)
        {
            return this.FiberOrientation == dir;
        }
    }
    /// <summary>
    /// Input record for CltTimoshenkoCalculator; every layer is expected to carry the same Width.
    /// </summary>
    public class CltLayer
    {
        public double Thickness { get; set; } // t_i
        public double Width { get; set; }     // b (Global width of the panel)
        public double E { get; set; }         // E_i (Longitudinal Young's Modulus)
        public double G { get; set; }         // G_i (Shear Modulus)
        public bool IsLongitudinal { get; set; } // Orientation E1

        public CltLayer(double thickness, double width, double E, double G, bool isLongitudinal)
        {
            Thickness = thickness;
            Width = width;
            this.E = E;
            this.G = G;
            IsLongitudinal = isLongitudinal;
        }
    }
    /// <summary>
    /// Container for the calculation results
    /// </summary>
    public class TimoshenkoStiffnessResults
    {
        public double EI_eff { get; set; }    // Bending Rigidity [N*mm^2]
        public double GA_s { get; set; }      // Effective Shear Rigidity [N]
        /// <summary>
        /// Measured downward from the top face of the first layer in the list, in mm.
        /// </summary>
        public double Zs { get; set; }        // Neutral Axis position (from top)
        public double TotalHeight { get; set; }

        /// <summary>
        /// Shear correction factor; GA_s is divided by it.
        /// </summary>
        public double k { get; set; }
        // Detailed decomposition per layer
        public List<LayerProperties> LayerProps { get; set; }
    }

    public class LayerProperties
    {
        public int LayerNumber { get; set; }
        public double Zi { get; set; }        // Distance from Neutral Axis
        public double Zi_fromTop { get; set; }        // Distance from top
        /// <summary>
        /// Zi_u is the signed distance of the layer face nearer the neutral axis and Zi_o that of
        /// the farther face, so Zi_o² ≥ Zi_u².
        /// </summary>
        public double Zi_u { get; set; }        // Distance from Neutral Axis
        public double Zi_o { get; set; }        // Distance from Neutral Axis
        public double Area { get; set; }      // A_i
    }

    /// <summary>
    /// Implements Timoshenko effective stiffness and shear correction factor calculation
    /// for CLT cross-sections as per Ceri (2024).
    /// </summary>
    public class CltTimoshenkoCalculator
    {
        /// <summary>
        /// Layer order defines "top": index 0 is the face from which Zs and all Zi_fromTop are
        /// measured.
        /// </summary>
        private List<CltLayer> layers;
        private double totalWidth;

        public CltTimoshenkoCalculator(List<CltLayer> layers)
        {
            // The list has to hold at least one layer, since the width is read from layers[0].
            this.layers = layers;
            // Assuming constant width for all layers as standard CLT panel
            this.totalWidth = layers[0].Width;
        }

        /// <summary>
        /// Executes the stiffness calculation
        /// </summary>
        public TimoshenkoStiffnessResults CalculateStiffness()
        {
            // Runs in fixed order: stiffness-weighted neutral axis Zs, per-layer distances, EI_eff
            // about Zs, the shear factor k from those results, and finally GA_s = ΣG·A / k.
            var results = new TimoshenkoStiffnessResults();
            results.LayerProps = new List<LayerProperties>();

            // ---------------------------------------------------------
            // 1. Geometric Properties & Neutral Axis (Steiner's Theorem)
            // ---------------------------------------------------------

            double totalH = 0;
            foreach (var l in layers) totalH += l.Thickness;
            results.TotalHeight = totalH;

            // Calculate Neutral Axis (Zs distance from TOP)
            double Sum_E_A_y_from_top = 0; // E_i * A_i * z_i (where z_i is from TOP)
            double Sum_E_A = 0;

            double currentY_from_top = 0;

            foreach (var layer in layers)
            {
                // z_i is the distance from the top reference point to the layer's center
                double zi_from_top = currentY_from_top + (layer.Thickness / 2);
                double area = layer.Width * layer.Thickness;

                Sum_E_A_y_from_top += layer.E * area * zi_from_top;
                Sum_E_A += layer.E * area;

                currentY_from_top += layer.Thickness;
            }

            // E-weighted centroid from the top; a layup symmetric in thickness and E gives
            // totalH/2. If every E is zero this is 0/0, i.e. NaN.
            double Zs = Sum_E_A_y_from_top / Sum_E_A;
            results.Zs = Zs;

            // ---------------------------------------------------------
            // 2. Calculate EI_eff and Layer Decomposition Properties
            // ---------------------------------------------------------

            currentY_from_top = 0;
            for (int i = 0; i < layers.Count; i++)
            {
                var layer = layers[i];
                var prop = new LayerProperties();
                prop.LayerNumber = i + 1;

                double zi_from_top = currentY_from_top + (layer.Thickness / 2);
                prop.Zi_fromTop = zi_from_top;
                prop.Zi = zi_from_top - Zs;        // Distance from Neutral Axis
                prop.Area = layer.Width * layer.Thickness;
                // The layer's centre decides the side, even for a layer that straddles Zs.
                if (zi_from_top < Zs)
                {
                    prop.Zi_u = (currentY_from_top + layer.Thickness) - Zs; // Distance from Neutral Axis
                    prop.Zi_o = (currentY_from_top - Zs);
                }
                else
                {
                    prop.Zi_u = (currentY_from_top - Zs); // Distance from Neutral Axis
                    prop.Zi_o = (currentY_from_top + layer.Thickness - Zs);
                }
                results.LayerProps.Add(prop);

                currentY_from_top += layer.Thickness;
            }

            // Effective Bending Stiffness EI_eff (Parallel Axis Theorem)
            double EI_eff_sum = 0;
            // Parallel-axis sum about Zs with each layer's own E. A 40 mm layer, b = 1000, 30 mm
            // from Zs adds E·(5.33e6 + 3.6e7).
            for (int i = 0; i < layers.Count; i++)
            {
                var layer = layers[i];
                var prop = results.LayerProps[i];

                // I_local = (b * t^3) / 12
                double I_local = (layer.Width * Math.Pow(layer.Thickness, 3)) / 12.0;

                // Term = E_i * ( I_local + A_i * zi^2 )
                double term = layer.E * (I_local + prop.Area * Math.Pow(prop.Zi, 2));
                EI_eff_sum += term;

            }
            results.EI_eff = EI_eff_sum;

            // ---------------------------------------------------------
            // 3. Calculate Shear Correction Factor (k)
            // ---------------------------------------------------------

            double k = CalculateShearCorrectionFactor(results);
            results.k = k;

            // ---------------------------------------------------------
            // 4. Calculate Effective Shear Rigidity GA_s
            //    Formula: GA_s = G_bar * b * W / k
            // ---------------------------------------------------------

            double Total_Area = totalWidth * totalH; // Area of the whole panel project
            double k_inv = 1.0 / k;

            // Calculate weighted average Shear Modulus (G_bar)
            // G_bar = Sum(G_i * A_i) / Sum(A_i)
            double Sum_G_A = 0;

            foreach (var layer in layers)
            {
                Sum_G_A += layer.G * layer.Width * layer.Thickness;
            }

            // Area-weighted mean G. Since all widths equal totalWidth, G_bar·Total_Area equals
            // ΣG·A, so GA_s = ΣG·A/k.
            double G_bar = Sum_G_A / Total_Area;

            results.GA_s = k_inv * G_bar * Total_Area;

            return results;
        }

        /// <summary>
        /// Shear correction factor k = b * (EI_eff / E_medio)^2 / Σ(ES^2 / G)
        /// </summary>
        /// <returns></returns>
        private double CalculateShearCorrectionFactor(TimoshenkoStiffnessResults results)
        {
            // k_num is EI_eff divided by the area-weighted mean E. The denominator sums, for each
            // layer, the square of the running total of E·S terms divided by G. Layers above Zs
            // are accumulated from the top down and the others from the bottom up, giving k =
            // b·k_num²/Σ.
            double k_num = results.EI_eff / GetWeightedElasticModulus();
            double k_den1 = 0; // Accumulator for Σ(ES^2 / G)

            double ES_term_sup = 0.0; // Accumulator for ES_i term (Superior)
            double ES_term_inf = 0.0; // Accumulator for ES_i term (Inferior)

            for (int i = 0; i < layers.Count; i++)
            {
                if (results.LayerProps[i].Zi_fromTop < results.Zs)
                {
                    double Gi_ES_over_G_i = CalculateES_Term(i, results, true);
                    ES_term_sup = ES_term_sup + Gi_ES_over_G_i;
                    k_den1 += (Math.Pow(ES_term_sup, 2) / layers[i].G);
                }
            }
            for (int i = layers.Count - 1; i >= 0; i--)
            {
                if (results.LayerProps[i].Zi_fromTop >= results.Zs)
                {
                    double Gi_ES_over_G_i = CalculateES_Term(i, results, false);
                    ES_term_inf = ES_term_inf + Gi_ES_over_G_i;
                    k_den1 += (Math.Pow(ES_term_inf, 2) / layers[i].G);
                }
            }

            double k = this.totalWidth * Math.Pow(k_num, 2) / k_den1;
            return k;
        }

        /// <summary>
        /// Helper function for calculating the ES_i terms.
        /// </summary>
        private double CalculateES_Term(int layerIndex, TimoshenkoStiffnessResults results, bool aboveCG)
        {
            // E·b·(Zi_o² − Zi_u²)/2 is E times the layer's first moment of area about the neutral
            // axis. For a 40 mm layer lying 10 to 50 mm from the axis with b = 1000, this is
            // E·1.2e6 mm³.
            var layer = layers[layerIndex];
            var prop = results.LayerProps[layerIndex];

            // ESi: Area of strips between Zi_o and Zi_u
            double ESi = layer.E * layer.Width * (Math.Pow(prop.Zi_o, 2) - Math.Pow(prop.Zi_u, 2))/2.0;
            return ESi;
        }

        /// <summary>
        /// Area-weighted mean E. Layers 40,20,40 with E 11000, 370, 11000 give (11000·80 +
        /// 370·20)/100 = 8874 N/mm².
        /// </summary>
        private double GetWeightedElasticModulus()
        {
            double num = 0;
            double den = 0;

            foreach (CltLayer layer in layers)
            {
                double area = layer.Width * layer.Thickness;
                num += layer.E * area;
                den += area;
            }
            return num / den;
        }
    }
}
