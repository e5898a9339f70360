/*
 * Builds seismic response spectra for four limit-state rows and evaluates their ordinates at a
 * given period. calcola_punti_spettro fills MatrSpettri from a clParCalcolo. Sed and Sed_verticale
 * then compute the horizontal or vertical ordinate for one row, taking ag, Ss and corner periods
 * mostly from clParCalcolo. The *_gen helpers rebuild corner periods and soil factor from raw
 * parameters, and Sed_gen combines them for any ag, Tcstar and F0. get_PGA_Tr uses Sed_gen on a
 * copy of the parameters to bisect for the return period whose elastic ordinate matches a scaled
 * target.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ixraVel
{
    public class clSpettro
    {
        #region membri dati
        //-- MEMBRI DATI ----------------------------------------------
        //numero di parametri descrittivi dello spettro
        public int numero = 0;

        //parametri elastici *100 e duttili *100
        //0=ag
        //1=tb
        //2=tc
        //3=td
        //4=Ed (elastico)
        //5=Ed (duttile)
        public double[,] MatrSpettri = new double[4, 6];

        //0=S.L.O.
        //1=S.L.D.
        //2=S.L.V.
        //3=S.L.C.
        #endregion

        #region metodi membri
        public void calcola_punti_spettro(ref clParCalcolo ParCalcolo)
        {
            int i = 0;					//indice degli spettri
            double agg = 0;				//accelerazione di base
            double q = 1;				//fattore di struttura
            double eta = 1;

            #region loop di aggiornamento
            // q stays 1 for rows 0 and 1 and only changes from row 2 on. eta is assigned only for
            // rows 0 and 1, so rows 2 and 3 reuse the value left by row 1.
            q = 1;
            i = 0;
            for (i = 0; i < 4; i++)
            {
                switch (i)
                {
                    case 0:
                        agg = ParCalcolo.AgSLO;
                        eta = ParCalcolo.eta;
                        break;
                    case 1:
                        i = 1;
                        agg = ParCalcolo.AgSLD;
                        eta = ParCalcolo.eta;
                        break;
                    case 2:
                        i = 2;
                        agg = ParCalcolo.AgSLV;
                        q = ParCalcolo.q;
                        break;
                    case 3:
                        i = 3;
                        agg = ParCalcolo.AgSLC;
                        q = ParCalcolo.q;
                        break;
                    default:
                        eta = 1d;
                        break;
                }
                #endregion

                #region periodi TB,TC e Td

                // Tc is Cc*Tcstar for this row and Tb is a third of it. Td grows with ag: ag=0.2
                // gives Td=4*0.2+1.6=2.4 s.
                double Tc = ParCalcolo.Cc[i] * ParCalcolo.Tcstar[i];
                double Tb = Tc / 3d; //<0.50    secondi
                double Td = 4d * agg + 1.6;//0.3 secondi
                #endregion

                #region da risposta sismica locale ?

                // With tipo_dati equal to 1, any positive local-response value replaces the
                // computed period; zero or negative entries keep the computed one.
                if (ParCalcolo.tipo_dati == 1 && ParCalcolo.rsl_Tb[i] > 0) { Tb = ParCalcolo.rsl_Tb[i]; }
                if (ParCalcolo.tipo_dati == 1 && ParCalcolo.rsl_Tc[i] > 0) { Tc = ParCalcolo.rsl_Tc[i]; }
                if (ParCalcolo.tipo_dati == 1 && ParCalcolo.rsl_Td[i] > 0) { Td = ParCalcolo.rsl_Td[i]; }
                #endregion

                //calcola Ss e salva il parametro in Ss
                ParCalcolo.calcola_Ss();
                // calcola_Ss runs on every pass before Ss is read. A nonzero entry at i+4 takes
                // precedence over the base value, and both are multiplied by St, while a positive
                // local-response Ss replaces the product without St.
                double Ss = ParCalcolo.Ss[i] * ParCalcolo.St;
                if (ParCalcolo.Ss[i + 4] != 0) Ss = ParCalcolo.Ss[i + 4] * ParCalcolo.St;
                if (ParCalcolo.tipo_dati == 1 && ParCalcolo.rsl_Ss[i] > 0) { Ss = ParCalcolo.rsl_Ss[i]; }

                #region da risposta sismica locale?
                double F0 = ParCalcolo.F0[i];
                if (ParCalcolo.tipo_dati == 1 && ParCalcolo.rsl_F0[i] > 0) { F0 = ParCalcolo.rsl_F0[i]; }
                #endregion
                //stampa spettro elastico
                double Ee = agg * Ss * eta * F0 / q;
                // Ee is the plateau ordinate divided by q, and Ed equals Ee*Tc/Td, the descending
                // value reached at Td. Example: ag=0.2, Ss=1.2, eta=1, F0=2.5, q=1 gives Ee=0.6;
                // with Tc=0.45 and Td=2.4, Ed=0.1125.
                double Ed = agg * Ss * (eta / q) * F0 * Tc / Td;

                //salva i dati nella struttura dati
                MatrSpettri[i, 0] = agg * Ss;
                MatrSpettri[i, 1] = Tb;
                MatrSpettri[i, 2] = Tc;
                MatrSpettri[i, 3] = Td;
                MatrSpettri[i, 4] = Ee;
                MatrSpettri[i, 5] = Ed;
            }
        }

        /// <summary>
        /// Returns A*Tcstar^B with A and B chosen by CatTerr; any category other than 2 to 5 gives
        /// A=1, B=0 and so Cc=1. Example: category 3 with Tcstar=0.3 gives 1.05*0.3^-0.33, about
        /// 1.56.
        /// </summary>
        public double Cc_gen(int CatTerr,double Tcstar)
        {
            double Cc = 1;
            //calcola Cc
            double A=1d;
            double B=0d;
            
            switch (CatTerr)
            {
                //calcola A e B per l'interpolazione
                case 2: //catergia
                    A = 1.10;
                    B = -0.20;
                    break;
                case 3: //catergia
                    A = 1.05;
                    B = -0.33;
                    break;
                case 4: //catergia
                    A = 1.25;
                    B = -0.50;
                    break;
                case 5: //catergia
                    A = 1.15;
                    B = -0.40;
                    break;
                default://catergia A e Roccia
                    A = 1;
                    B = 0;
                    break;
            }
            Cc = A * Math.Pow(Tcstar, B);

            return Cc;

        }

        /// <summary>
        /// With the category 3 example of Cc_gen, Tc is about 1.56*0.3 = 0.47 s.
        /// </summary>
        public double Tc_gen(int CatTerr,double Tcstar)
        {
            double Tc = Cc_gen(CatTerr, Tcstar) * Tcstar;
            return Tc;
        }

        public double Tb_gen(double Tcx)
        {
            return Tcx / 3d;
        }

        /// <summary>
        /// Same rule as calcola_punti_spettro; ag=0 still gives 1.6 s.
        /// </summary>
        public double Td_gen(double agg)
        {
            return 4d * agg + 1.6;
        }

        /// <summary>
        /// Soil factor from the product F0*ag, clamped per category. Category 1 is fixed at 1, and
        /// a category outside 1 to 5 returns 0. Example: category 2 with F0=2.5, ag=0.2 gives
        /// 1.40-0.40*0.5=1.20, exactly the upper clamp.
        /// </summary>
        public double Ss_gen(double aggx, double F0x, int CatTerr)
        {
            double Ss = 0;
            switch (CatTerr)
            {
                case 1:
                    Ss = 1;
                    break;
                case 2:
                    Ss = 1.40 - 0.40 * F0x * aggx;
                    if (Ss < 1.0) Ss = 1.0;
                    if (Ss > 1.20) Ss = 1.20;
                    break;
                case 3:
                    Ss = 1.70 - 0.60 * F0x * aggx;
                    if (Ss < 1.0) Ss = 1;
                    if (Ss > 1.50) Ss = 1.50;
                    break;
                case 4:
                    Ss = 2.4 - 1.5 * F0x * aggx;
                    if (Ss < 0.90) Ss = 0.90;
                    if (Ss > 1.80) Ss = 1.80;
                    break;
                case 5:
                    Ss = 2 - 1.1 * F0x * aggx;
                    if (Ss < 1.0) Ss = 1;
                    if (Ss > 1.60) Ss = 1.6;
                    break;
            }
            return Ss;
        }

        /// <summary>
        /// Ordinate at period T for arbitrary ag, Tcstar and F0. It recomputes the corner periods
        /// and Ss through the *_gen helpers, taking only category, St, eta and q from ParCalcolo,
        /// and never reads MatrSpettri.
        /// </summary>
        public double Sed_gen(double T, double agg, double Tcstar, double F0, bool elastico, ref clParCalcolo ParCalcolo)
        {
            double Tc = 0, Tb = 0, Td = 0, Ss = 0, eta = 0;
            double SSed = 0;
            int CatTerr = ParCalcolo.CatTerr;

            eta = ParCalcolo.eta;
            double Cc = Cc_gen(CatTerr,Tcstar);
            Tc = Tc_gen(CatTerr, Tcstar);
            Tb = Tb_gen(Tc);
            Td = Td_gen(agg);

            Ss = Ss_gen(agg, F0, CatTerr);

            double St = ParCalcolo.St;
            double aSs = Ss * St;

            double q = ParCalcolo.q;
            // In the design case eta is replaced by 1/q, so Ee becomes ag*Ss*St*F0/q. A q below 1
            // shows a warning and yields 0.
            if (elastico) q = 1;

            if (!elastico)
            {
                if (q < 1)
                {
                    MessageBox.Show("Attenzione! q<1");
                    return 0.0;
                }
                eta = 1d / q;
            }

            // The ascending branch runs from Ee/(eta*F0) = ag*Ss*St at T=0 up to Ee at Tb. Then
            // comes the plateau to Tc, Ee*Tc/T up to Td, and Ee*Tc*Td/T^2 beyond. A negative T
            // also falls into the first branch.
            double Ee = agg * aSs * eta * F0;


            //BISOGNA CONSIDERARE SOLO TRATTI LINEARI

            if (T <= Tb)
            {
                //tratto ascendente
                //periodi tra 0 ed 1
                
                SSed = Ee * (T / Tb + 1 / (eta * F0) * (1 - T / Tb));
            }

            if (T > Tb && T <= Tc)
            {
                //tratto costante (elastico)
                
                SSed = Ee;
            }

            if (T > Tc && T <= Td)
            {
                //tratto corto				
                SSed = Ee * (Tc / T);
            }

            if (T > Td)
            {
                //tratto lungo				
                SSed = Ee * (Tc * Td) / (T * T);
            }

            //stampa spettro duttile
            if(!elastico)SSed = Math.Max(SSed, 0.2 * agg);

            return SSed;
        }

        /// <summary>
        /// Ordinate of row nspettro at period T. ag comes from the AgSL* field of the row, and any
        /// index other than 1-3 uses AgSLO and is forced elastic. Ss, Tb, Tc and Td are read from
        /// clParCalcolo arrays, overwriting the MatrSpettri values loaded first.
        /// </summary>
        public double Sed(double T, int nspettro, bool elastico, ref clParCalcolo ParCalcolo)
        {
            double F0 = 0, Tc = 0, Tb = 0, Td = 0, Ss = 0, St = 0, agg = 0, Ee = 0, aSs=0,eta=0,q=0;
            double Ed=0;
            double Sed = 0;

            double CatTerr = ParCalcolo.MatrixParSis[nspettro, 0];

            agg = MatrSpettri[nspettro, 0];
            Tb = MatrSpettri[nspettro, 1];
            Tc = MatrSpettri[nspettro, 2];
            Td = MatrSpettri[nspettro, 3];
            Ee = MatrSpettri[nspettro, 4];
            Ed = MatrSpettri[nspettro, 5];


            F0 = ParCalcolo.F0[nspettro];
            eta = ParCalcolo.eta;

            switch (nspettro)
            {
                case 1:
                    agg = ParCalcolo.AgSLD;
                    break;
                case 2:
                    agg = ParCalcolo.AgSLV;
                    break;
                case 3:
                    agg = ParCalcolo.AgSLC;
                    break;
                default:
                    agg = ParCalcolo.AgSLO;
                    elastico = true;
                    break;
            }




            //aggiornamento Ss, St e Tb,Tc,Td
            Ss = ParCalcolo.Ss[nspettro];
            // A positive entry at nspettro+4 overrides the base Ss; St multiplies either one.
            if (ParCalcolo.Ss[nspettro + 4] > 0) Ss = ParCalcolo.Ss[nspettro + 4];
            St = ParCalcolo.St;
            aSs = Ss * St;
            Tb = ParCalcolo.Tb[nspettro];
            Td = ParCalcolo.Td[nspettro];
            Tc = ParCalcolo.Tc[nspettro];
            q = ParCalcolo.q;
            // In the design case row 1 uses q_sld instead of q. An elastic call resets q to 1
            // right after.
            if (!elastico && nspettro==1) q = ParCalcolo.q_sld;

            if (elastico) q = 1;

            if (!elastico)
            {
                if (q < 1)
                {
                    System.Windows.Forms.MessageBox.Show("Attenzione! q<1");
                    return 0;
                }
                eta = 1 / q;
            }


            Ee = agg * aSs * eta * F0;

            //BISOGNA CONSIDERARE SOLO TRATTI LINEARI
            double Ed1 = 0;

            // This branch requires T >= 0, so a negative T matches none of the four branches and
            // is handled at the end.
            if (T <= Tb && T >= 0)
            {
                //tratto ascendente
                //periodi tra 0 ed 1
                Sed = Ee * (T / Tb + 1 / (eta * F0) * (1 - T / Tb));
            }

            if (T > Tb && T <= Tc)
            {
                //tratto costante 
                Sed = Ee;
            }

            if (T > Tc && T <= Td)
            {
                //tratto corto				
                Sed = Ee * (Tc / T);
            }

            if (T > Td)
            {
                //tratto lungo				
                Sed = Ee * (Tc * Td) / (T * T);
            }

            // The 0.2·ag lower bound is applied to the design spectrum for indices 2 and 3.
            if (!elastico && nspettro >= 2) Sed = Math.Max(Sed, 0.2 * agg);

            // For a negative T, Ed1 is the zero-period value ag*Ss*St raised to Ee if smaller, so
            // the result is the larger of the two.
            if (T < 0)
            {
                Ed1 = Ee * (0 / Tb + 1 / (eta * F0) * (1 - 0 / Tb));
                Ed1 = Math.Max(Ed1, Ee);
                Sed = Math.Max(Sed, Ed1);
            }

            return Sed;
        }

        /// <summary>
        /// Vertical ordinate with fixed corners Tb=0.05, Tc=0.15, Td=1 s, with Ss=St=1 and
        /// 1.35*F0*sqrt(ag) in place of F0. Rows 0 and 1 are forced elastic. Because q is then set
        /// to 1, the design case only sets eta to 1. Example: F0=2.5, ag=0.25 gives 1.6875 and,
        /// with eta=1, Ee of about 0.42.
        /// </summary>
        public double Sed_verticale(double T, int nspettro, bool elastico, ref clParCalcolo ParCalcolo)
        {
            double F0 = 0, Tc = 0, Tb = 0, Td = 0, Ss = 0, St = 0, agg = 0, Ee = 0, aSs = 0, eta = 0, q = 0;
            double arrsed=0;
            double Ed = 0;
            double Sed = 0;

            double CatTerr = ParCalcolo.MatrixParSis[nspettro, 0];

            agg = MatrSpettri[nspettro, 0];
            Tb = 0.05;
            Tc = 0.15;
            Td = 1;
            Ee = MatrSpettri[nspettro, 4];
            Ed = MatrSpettri[nspettro, 5];


            F0 = ParCalcolo.F0[nspettro];
            eta = ParCalcolo.eta;

            switch (nspettro)
            {
                case 1:
                    agg = ParCalcolo.AgSLD;
                    elastico=true;
                    break;
                case 2:
                    agg = ParCalcolo.AgSLV;
                    break;
                case 3:
                    agg = ParCalcolo.AgSLC;
                    break;
                default:
                    agg = ParCalcolo.AgSLO;
                    elastico = true;
                    break;
            }

            arrsed = 1.35 * F0 * Math.Pow(agg, 0.5);

            //aggiornamento Ss, St e Tb,Tc,Td
            Ss = 1;
            St = 1;
            aSs = Ss * St;
            Tb = 0.05;
            Tc = 0.15;
            Td = 1;
            q = ParCalcolo.q;
            
            q = 1;

            if (!elastico)
            {
                if (q < 1)
                {
                    System.Windows.Forms.MessageBox.Show("Attenzione! q<1");
                    return 0;
                }
                eta = 1 / q;
            }


            Ee = agg * aSs * eta * arrsed;

            //BISOGNA CONSIDERARE SOLO TRATTI LINEARI

            if (T < 0)
            {
                //tratto ascendente
                //periodi tra 0 ed 1
                Sed = Ee;
            }
            else
            {
                // At T=0 this gives Ee/(eta*arrsed) = ag, while a negative T takes the plateau Ee.
                if (T <= Tb)
                {
                    //tratto ascendente
                    //periodi tra 0 ed 1
                    Sed = Ee * (T / Tb + 1 / (eta * arrsed) * (1 - T / Tb));
                }

                if (T > Tb && T <= Tc)
                {
                    //tratto costante 
                    Sed = Ee;
                }

                if (T > Tc && T <= Td)
                {
                    //tratto corto				
                    Sed = Ee * (Tc / T);
                }

                if (T > Td)
                {
                    //tratto lungo				
                    Sed = Ee * (Tc * Td) / (T * T);
                }
            }

            return Sed;

        }

        /// <summary>
        /// Returns {PGA in g, Tr} for row nspettro. Without a usable coefficient array, or with a
        /// coefficient of exactly 1, it returns the row's stored ag and Tr. Otherwise it scales the
        /// target ordinate and searches for Tr. A zero pair marks an invalid index or period, a
        /// missing target, or a non-positive ordinate.
        /// </summary>
        public double[] get_PGA_Tr(
            double Sedx, double[] arr_coeff_sic_sism,
            int nspettro, bool elastico, ref clParCalcolo Parcalcolo,
            double q, double T1_struttura)
        {
            double[] arr = new double[2];
            //arr[0]= PGA [g]
            //arr[1]= Tr 

            if (nspettro < 0 || nspettro>3) return arr;

            double T1 = T1_struttura;

            // A negative argument falls back to Parcalcolo.T1, and if that is negative too the
            // result is a zero pair. Periods above 4 s are evaluated at 4 s.
            if (T1 < 0) T1 = Parcalcolo.T1;
            if (T1 < 0) return arr;
            if (T1 > 4) T1 = 4; //4 sec max


           
            if (q <= 1) q = 1;

            // Either a positive Sedx or an array of at least four coefficients is needed. A
            // negative Sedx is then replaced by the elastic ordinate at T1 from Sed.
            if (arr_coeff_sic_sism == null && Sedx <= 0) return arr;
            if (arr_coeff_sic_sism != null && arr_coeff_sic_sism.Length < 4 && Sedx <= 0) return arr;
            double Sed = Sedx;

            if (Sedx < 0) Sed = this.Sed(T1, nspettro, true, ref Parcalcolo);
            


            double agg = 0;
            if (nspettro == 0) agg = Parcalcolo.AgSLO;
            if (nspettro == 1) agg = Parcalcolo.AgSLD;
            if (nspettro == 2) agg = Parcalcolo.AgSLV;
            if (nspettro == 3) agg = Parcalcolo.AgSLC;

            double Tr = 0;
            if (nspettro >= 0 && nspettro < 4) Tr = Parcalcolo.Tr[nspettro];


            //eventuale correzione per il Tr dello spettro
            if (arr_coeff_sic_sism == null) return new double[] { agg, Tr };
            if (arr_coeff_sic_sism.Length < 4) return new double[] { agg, Tr };
            double coeff_sic_sism = arr_coeff_sic_sism[nspettro];
            if (coeff_sic_sism == 1) return new double[] { agg, Tr };

            Sed *= arr_coeff_sic_sism[nspettro];
            if (Sed <= 0) return new double[2];


            double agg1;
            double Tcstar = Parcalcolo.Tcstar[nspettro];
            double F0 = Parcalcolo.F0[nspettro];
            double delta_Tr = 0;
            double delta_Tr_est = 30; //estemo inferiore
            double delta_Tr_est2 = 2475; //estremo superiore
            double delta_Tr_prec = 5;
            double delta_Tr_inf, delta_Tr_sup;
            double Sed0;
            double errore;
            double epsilon = 0.005;
            int num_cicli = 0;

            double Tr_spettro = Parcalcolo.Tr[nspettro] ;
            delta_Tr = Tr_spettro + delta_Tr_prec;
            delta_Tr_inf = delta_Tr;
            delta_Tr_sup = delta_Tr_est2;

            // The bracket depends on the coefficient. Above 1 the search starts 5 years above the
            // row's Tr and is bounded by 2475; below 1 it starts 5 years below and is bounded by
            // 30. Example: Tr=475 with coefficient 1.2 starts at 480 in [480, 2475].
            if (arr_coeff_sic_sism[nspettro] < 1)
            {
                delta_Tr = Tr_spettro - delta_Tr_prec;
                delta_Tr_inf = delta_Tr_est;
                delta_Tr_sup = delta_Tr;
            }

            //gstione della convergenza

            Sed0 = 0;

            //parametri sismici di base preliminari
            System.Collections.Generic.Dictionary<string, double> arr_param_sismici = null;

            clParCalcolo myParCalcolo = new clParCalcolo();

            //lettura parametro xml
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // Parcalcolo is written to XML and read into a new instance, and
            // Calcola_param_sismici_da_Tr is then called on that instance.
            myParCalcolo.xml_read(Parcalcolo.xml_write(ref doc), 0);

            // Without loaded map data only a warning is shown; the computation continues.
            if (Parcalcolo.MatrixParSis[nspettro, 0] == 0)
            {
                string msg = "Attenzione! Impossibile calcolare i valori dello spettro:\n dati mappe sismiche non caricati.\n\n";
                msg += "Accedere alla gestione delle 'mappe sismiche INGV' per caricare i dati";
                MessageBox.Show(msg, "parametri spettri", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            arr_param_sismici = myParCalcolo.Calcola_param_sismici_da_Tr(delta_Tr, false);
            agg1 = arr_param_sismici["agg"] / clFunctionsGen.g;

            // Each pass derives ag (divided by g), Tcstar and F0 for the trial Tr, evaluates the
            // elastic ordinate at T1 and moves one bound to the midpoint. It stops within 0.005 of
            // the target, after 100 passes, or once Tr leaves the open range (30, 2475). Example:
            // an ordinate below target at 480 makes 480 the lower bound, so the next trial is
            // 1477.5.
            while (delta_Tr > delta_Tr_est && delta_Tr < delta_Tr_est2)
            {
                num_cicli++;
                if (num_cicli > 100) break;

                arr_param_sismici = myParCalcolo.Calcola_param_sismici_da_Tr(delta_Tr, false);
                agg1 = arr_param_sismici["agg"] / clFunctionsGen.g;
                Tcstar = arr_param_sismici["Tcstar"];
                F0 = arr_param_sismici["F0"];

                Sed0 = Sed_gen(T1, agg1, Tcstar, F0, true, ref Parcalcolo);
                if (Sed0 <= 0) return new double[2];

                errore = Sed0-Sed;
                if (Math.Abs(errore) <= epsilon) break;

                if (Sed0 > Sed)
                {
                    //abbasso il periodo di ritorno
                    delta_Tr_sup = delta_Tr;

                }
                else
                {
                    //aumento il periodo di ritorno
                    delta_Tr_inf = delta_Tr;
                }

                delta_Tr = 0.5*(delta_Tr_sup+ delta_Tr_inf);
                //man mano che mi avvicino restringo la finestra
            }

            // Below the 30-year bound with the target under the last ordinate, Tr is scaled
            // linearly from 30 and kept at least 10: Sed=0.3, Sed0=0.4 gives 22.5. If the loop
            // never ran, Sed0 is 0 and this is skipped.
            if (delta_Tr <= delta_Tr_est && Sed<Sed0)
            {
                delta_Tr = delta_Tr_est * Sed / Sed0;
                delta_Tr = Math.Max(10, delta_Tr);                
            }

            Tr = delta_Tr;

            arr[1] = Tr;
            // agg1 is in g (the grid ag divided by g), the same unit as the stored ag.
            arr[0] = agg1;

            return arr;
            
        }

        #endregion
    }
}
