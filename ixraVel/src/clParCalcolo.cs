/*
 * Holds one project's calculation settings and derives from them the seismic spectrum parameters,
 * the snow load and the wind pressure, then saves and restores the whole set as XML. Seismic data
 * come either from a nine-column hazard grid or from a per-site series. They are log-interpolated
 * at each limit state's return period into AgSL*, F0 and Tcstar, and calcola_Ss then refreshes Ss.
 * The Tb, Tc, Td, Cc and Tr properties recompute from those fields on every read, and with
 * tipo_dati 1 positive rsl_* entries replace the computed values. Snow and wind have their own
 * chains: neve_calcola fills neve_qsk and neve_qs, while vento_calcola runs velocity, reference
 * pressure, exposure and friction in that order. xml_write and xml_read share attribute names, so
 * a renamed or added field must change in both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    /// <summary>
    /// Holds every calculation setting for one project: seismic parameters for the four limit
    /// states, snow and wind inputs, load factors and check options. Arrays indexed 0..3 follow the
    /// limit-state order SLO, SLD, SLV, SLC throughout.
    /// </summary>
    public class clParCalcolo
    {
        /// <summary>
        /// Selects between two sets of formulas. Value 2 picks the table and branches used in
        /// vento_zona_elenco, vento_velocita_calcola and vento_calcola_cpe_default, and any other
        /// value takes their else branches. The constructor sets 2, which is the position of the
        /// third entry in Norme.
        /// </summary>
        public int Norma;
        /// <summary>
        /// Display names for the code variants, three entries from index 0. xml_write saves only
        /// the Norma index, never this list.
        /// </summary>
        public string[] Norme;

        public int colonna2018;

        /// <summary>
        /// xml_write stores this value under two attributes, gM_sism_2018 and gM_sism_2018_opt. On
        /// reading, the second acts only as a presence marker: when it is absent, xml_read forces
        /// the value to 1 whatever the first attribute held.
        /// </summary>
        public int gM_sism_2018;  // 0-non valido 1-sempre valido
        public int opt_BH_EAD;
        /// <summary>
        /// Site coordinates. parametri_sismici_INGV_da_coordinate sets them only after
        /// interpolation succeeds, and xml_read restores them from the file. Until then the
        /// constructor values stay.
        /// </summary>
        public double latitudine;
        public double longitudine;

        /// <summary>
        /// Value 1 turns on the rsl_* site-response overrides in calcola_Ss and in the Tb, Tc and
        /// Td getters. Any other value, including the default 0, ignores them.
        /// </summary>
        public int tipo_dati;  // 0-da VDP  1-da EDUC 

        /// <summary>
        /// Peak ground acceleration per limit state as a fraction of g, because
        /// ParametriSismici_da_ptoINGV divides the grid value by g before storing it. Td and
        /// calcola_Ss read these fields directly, so changing one shifts both the corner period and
        /// the amplification for that state.
        /// </summary>
        public double AgSLO;
        public double AgSLD;
        public double AgSLV;
        public double AgSLC;
        public double Agmin;
        /// <summary>
        /// Overwritten with MatrixParSis[0, 8], taken as stored, by every
        /// Calcola_param_sismici_da_Tr call that passes the grid checks. The constructor's value of
        /// 1 lasts only until the first such call.
        /// </summary>
        public double Agmax;



        /// <summary>
        /// Tc* per limit state, four entries, read by Cc and Tc. xml_read replaces a stored list of
        /// any other length with zeros.
        /// </summary>
        public double[] Tcstar;
        /// <summary>
        /// Amplification factor per limit state, written by ParametriSismici_da_ptoINGV and read by
        /// calcola_Ss. xml_read requires exactly four values, and both methods index it up to 3.
        /// </summary>
        public double[] F0;
        /// <summary>
        /// Only indices 0 to 3 are ever computed. Entries 4 to 7 are carried through the XML
        /// round-trip exactly as read, because xml_write saves the whole array and xml_read
        /// requires eight values.
        /// </summary>
        public double[] Ss;
        /// <summary>
        /// Four per-limit-state values, kept apart from the scalar St. xml_read replaces a list of
        /// any other length with zeros.
        /// </summary>
        public double[] St_arrVal;
        /// <summary>
        /// Flags per limit state. The constructor enables indices 1 and 2 only. Unlike the other
        /// per-limit-state arrays, xml_read takes whatever length the file holds, with no check.
        /// </summary>
        public int[]    Stati_limite_attiva;
        /// <summary>
        /// Drift limits per limit state. The constructor uses 1/300 and 1/200 for the first two
        /// entries, but xml_read substitutes 1/375 and 1/250 when the stored list is not four long.
        /// A reload can therefore change these limits.
        /// </summary>
        public double[] Spostam_relativi;
        public int Calcola_classe_sisma_bonus;
        public int sisma_verticale_opt;

        /// <summary>
        /// Four labels aligned with LC. Index 0 is the unspecified level, and 1 to 3 are the levels
        /// that FC turns into 1.35, 1.20 and 1.0.
        /// </summary>
        public string[] LC_arr;
        public int      LC;//0-non specificato 1-LC1 2-LC2 3-LC3 (in realtà LC_AD = LC1)
        /// <summary>
        /// Explicit partial factor. Zero or a negative value hands the choice back to LC in FC.
        /// Example: FC_espl 1.1 with LC 1 gives 1.1, not 1.35.
        /// </summary>
        public double   FC_espl;

        public int optRibLoc; //2022.09.16

        /// <summary>
        /// Created by the constructor and not written or read by xml_write or xml_read, so it is
        /// not saved with the other settings.
        /// </summary>
        public clClassificazioneSismica classificazione_sismica;

        //Opzioni generali
        public int opt_genera_cmb_SLU_default; //0/null 1-da carichi di progetto elementari
        public int duttilita_richiesta_unioni; //2022.09.16
        public int calcolo_sismico; //0-no 1-sismico
        public int calcolo_sismico_opt; //1.000.000.000.000  //-1-spettri da da file SNALL  -121-da acc. strato  0-automatico - 110-da accelerogrammi
        public int verifica_sisma_parallelo;
        public int verifica_orto_piano_def;

        //verifica GR
        public int verifica_GR_opt;
        public double verifica_GR_gRd;
        public int verifica_GR_opt_rib;   //0 - disattiva  1-nulla 2-proporzionale all area G-rib/G

        public int verifica_compr_telaio_opt;
        public int verifica_dist_conn_pannello_opt;
        public double beta_cicl_sism;
        public double EAD_beff_rid;
        public int verifica_pf_platform_opt;
        public int verifica_rib_platform_opt;
        public int verifica_cordoli_architravi_cerchiature_opt;
        /// <summary>
        /// Three flags by default. They are saved and reloaded with whatever length the file holds.
        /// </summary>
        public int[] spostam_relativi_opt_rigidezza;
        /// <summary>
        /// Created by the constructor and not part of the XML written by xml_write.
        /// </summary>
        public clSpettro spettro;

        public int klat_opt_connessioni;








        

        /// <summary>
        /// Site-response values per limit state, four entries each. They take effect only with
        /// tipo_dati 1, and only entries above zero replace a computed value. xml_read resets a
        /// list that is not four long to zeros, which switches those overrides off.
        /// </summary>
        public double[] rsl_F0;
        public double[] rsl_Tcstar;
        public double[] rsl_Tb;
        public double[] rsl_Tc;
        public double[] rsl_Td;
        public double[] rsl_Ss;
        /// <summary>
        /// Caches of the last computed Tb, Tc and Td, filled by each getter read before any rsl_*
        /// override. xml_write saves them under _Tb, _Tc and _Td.
        /// </summary>
        public double[] _Tb;
        public double[] _Tc;
        public double[] _Td;
        public double St;
        public int nSt;
        public double I;
        public double H;
        public double q0;
        /// <summary>
        /// Behaviour factor used by mi_7333 and mid, both of which cap their result at 5q - 4. The
        /// default 5 gives a cap of 21. A q of 1 gives a cap of 1, so mi_7333 then returns 1
        /// whatever the period.
        /// </summary>
        public double q;
        /// <summary>
        /// Behaviour factor at SLD. xml_read turns a stored zero or negative value into 1, so a
        /// file holding 0 loads as 1.
        /// </summary>
        public double q_sld; //fattore q allo sld 
        /// <summary>
        /// Seismic-side kr, default 0.8. vento_ce keeps its own local kr table and does not read
        /// this field.
        /// </summary>
        public double kr;
        public int regH;
        public int regPianta;
        /// <summary>
        /// Damping ratio in percent, read only by eta. The default 5 gives eta 1. A value of -5
        /// divides by zero inside eta and yields infinity.
        /// </summary>
        public double Xi;
        public double sisma_ecc_acc;
        public int sisma_ecc_acc_tipo;  //0=no 1=accidentale +-5% 2=spettri ortogonali
        public int classe_servizio;
        public double freccia_rLwlim;
        public double delta_lim_pilastri;
        /// <summary>
        /// Coefficient C1 of the height formula, used by T1 when T1rif is -1. Example: 0.05 with a
        /// 12 m height gives 0.05 * 12^0.75 = 0.322.
        /// </summary>
        public double T1_c1; //2022.04.09
        /// <summary>
        /// Nominal life in years. Vr multiplies it by cu, and Tr derives the return periods from
        /// that product unless Vrmod is set.
        /// </summary>
        public int Vn;
        public int Cluso;
        public double spostam_max_dir0;

        /// <summary>
        /// Modified reference life. When it is above zero, Tr uses it in place of Vn * cu. Example:
        /// Vrmod 100 with Pvr 0.10 gives -100 / ln(0.9) = 949.1, rounded to 949.
        /// </summary>
        public double Vrmod;
        /// <summary>
        /// Partial factor from an explicit value or the knowledge level. FC_espl greater than zero
        /// wins; otherwise LC 1 gives 1.35, LC 2 gives 1.20, LC 3 gives 1.0, and anything else
        /// gives 1.
        /// </summary>
        public double FC()
        {
            if (FC_espl > 0) return FC_espl;
            if (LC == 1) return 1.35;
            if (LC == 2) return 1.20;
            if (LC == 3) return 1.0;
            return 1;
        }
        /// <summary>
        /// Ductility factor at SLV (index 2). It is q when T1 is at or above Tc, or when T1 is zero
        /// or less. Otherwise it is 1 + (q - 1) * Tc / T1. The result is capped at 5q - 4 and
        /// floored at 1. Example: q 5, Tc 0.44, T1 0.22 give 1 + 4 * 2 = 9, capped to 21, so 9.
        /// </summary>
        public double mi_7333()
        {
            double val = q;
            // The T1 > 0 guard keeps a zero or negative period from dividing by zero or turning
            // the factor negative. T1rif -4 makes T1 return -1, so that selector keeps val at q.
            if (T1 < Tc[2] && T1 > 0)
            {
                val = 1 + (q - 1) * Tc[2] / T1;
            }
            // The cap matters only for short periods. Example: q 2, Tc 0.5 and T1 0.05 give 1 + 1
            // * 10 = 11, and the cap 5 * 2 - 4 = 6 brings it down to 6.
            val = Math.Min(val, 5 * q - 4);
            // The floor matters when q is below 1. Example: q 0.5 gives val 0.5, the cap 5 * 0.5 -
            // 4 = -1.5 lowers it to -1.5, and this line raises it back to 1.
            val = Math.Max(val, 1);
            return val;
        }
        /// <summary>
        /// Nothing else refreshes Ss, so this must run whenever AgSL*, F0, CatTerr or the rsl_*
        /// values change. Calcola_param_sismici_da_Tr and ParametriSismici_da_ptoINGV call it at
        /// their end. F0, rsl_F0 and rsl_Ss need at least four entries, and Ss at least four.
        /// </summary>
        public void calcola_Ss()
        {
            // Computes the stratigraphic amplification for each limit state from the site
            // category, F0 and ag. With tipo_dati 1, positive site-response values replace F0
            // before the computation and replace Ss after it.
            double[] S = { 1, 1, 1, 1 };
            double[] S1 = { 1, 1, 1, 1 };

            // Lower and upper bounds applied after the switch. Each handled category sets its own
            // pair, and the starting values of 1 remain for any other category.
            double SS = 1;
            double S_max = 1;


            double[] F0c = new double[4];
            for (int i = 0; i < 4; i++)
            {
                // Copies F0 so that the rsl_F0 override never modifies the stored F0.
                F0c[i] = F0[i];
            }
            // With tipo_dati 1, a positive rsl_F0 feeds the amplification formula itself. A
            // site-response F0 therefore changes the computed Ss even when no rsl_Ss override is
            // given.
            if (tipo_dati == 1)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (rsl_F0[i] > 0) F0c[i] = rsl_F0[i];
                }
            }
            // Categories 2 to 5 each have a linear formula in F0 * ag with its own intercept,
            // slope and bounds. Any other value, such as 1, falls to the default branch.
            switch (CatTerr)
            {
                case 2:
                    // Category 2 example: F0 2.72 and ag 0.091 give 1.4 - 0.4 * 2.72 * 0.091 =
                    // 1.30.
                    S1[0] = 1.4 - 0.4 * F0c[0] * AgSLO;
                    S1[1] = 1.4 - 0.4 * F0c[1] * AgSLD;
                    S1[2] = 1.4 - 0.4 * F0c[2] * AgSLV;
                    S1[3] = 1.4 - 0.4 * F0c[3] * AgSLC;
                    SS = 1;
                    S_max = 1.2;
                    break;
                // Category 3 example: F0 2.72 and ag 0.091 give 1.7 - 0.6 * 0.2475 = 1.55, which
                // the later cap of 1.5 reduces to 1.5.
                case 3:
                    S1[0] = 1.7 - 0.6 * F0c[0] * AgSLO;
                    S1[1] = 1.7 - 0.6 * F0c[1] * AgSLD;
                    S1[2] = 1.7 - 0.6 * F0c[2] * AgSLV;
                    S1[3] = 1.7 - 0.6 * F0c[3] * AgSLC;
                    SS = 1;
                    S_max = 1.5;
                    break;
                // Category 4 example: F0 2.72 and ag 0.091 give 2.4 - 1.5 * 0.2475 = 2.03, later
                // capped to 1.8. A larger product such as F0 * ag = 1.12 gives 0.72, later raised
                // to the 0.9 floor.
                case 4:
                    S1[0] = 2.4 - 1.5 * F0c[0] * AgSLO;
                    S1[1] = 2.4 - 1.5 * F0c[1] * AgSLD;
                    S1[2] = 2.4 - 1.5 * F0c[2] * AgSLV;
                    S1[3] = 2.4 - 1.5 * F0c[3] * AgSLC;
                    SS = 0.9;
                    S_max = 1.8;
                    break;
                // Category 5 example: F0 2.72 and ag 0.091 give 2.0 - 1.1 * 0.2475 = 1.73, later
                // capped to 1.6.
                case 5:
                    S1[0] = 2.0 - 1.1 * F0c[0] * AgSLO;
                    S1[1] = 2.0 - 1.1 * F0c[1] * AgSLD;
                    S1[2] = 2.0 - 1.1 * F0c[2] * AgSLV;
                    S1[3] = 2.0 - 1.1 * F0c[3] * AgSLC;
                    SS = 1;
                    S_max = 1.6;
                    break;
                // For any other category S1 stays 1 and the bound is min(1, 1), so Ss = 1.
                default:
                    break;
            }
            // Clamping happens per limit state, so the four entries can land on different bounds.
            // The lower bound is applied first. That order would matter only if SS exceeded S_max,
            // which none of the pairs set above does.
            S[0] = Math.Max(SS, S1[0]);
            // The second line caps S[i] at S_max, so both the lower bound SS and the upper bound
            // S_max take effect. In the example, min(1.2, 1.30) = 1.2.
            S[0] = Math.Min(S_max, S[0]);

            S[1] = Math.Max(SS, S1[1]);
            S[1] = Math.Min(S_max, S[1]);

            S[2] = Math.Max(SS, S1[2]);
            S[2] = Math.Min(S_max, S[2]);

            S[3] = Math.Max(SS, S1[3]);
            S[3] = Math.Min(S_max, S[3]);

            // Writes only the first four entries. Ss is allocated with 8 entries, and xml_read
            // expects 8.
            Ss[0] = S[0];
            Ss[1] = S[1];
            Ss[2] = S[2];
            Ss[3] = S[3];
            // An rsl_Ss override is applied after clamping, so it can lie outside the SS to S_max
            // range of the category.
            if (tipo_dati == 1)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (rsl_Ss[i] > 0) Ss[i] = rsl_Ss[i];
                }
            }
        }
        /// <summary>
        /// Coefficient Cc = CcG * Tc*^CcE per limit state, from CatTerr and Tcstar. Example:
        /// category 3 with Tc* 0.32 gives 1.05 * 0.32^-0.33 = 1.05 * 1.457 = 1.53.
        /// </summary>
        public double[] Cc
        {
            get
            {
                double[] C = { 1, 1, 1, 1 };
                double CcG = 1;
                double CcE = 0;
                // Each read recomputes all four values. Tc evaluates Cc four times per call.
                switch (CatTerr)
                {
                    case 2:
                        CcG = 1.1;
                        CcE = -0.20;
                        break;
                    case 3:
                        CcG = 1.05;
                        CcE = -0.33;
                        break;
                    case 4:
                        CcG = 1.25;
                        CcE = -0.5;
                        break;
                    case 5:
                        CcG = 1.15;
                        CcE = -0.4;
                        break;
                    default:
                        break;
                }
                // Categories other than 2 to 5 fall to the default branch, where CcG = 1 and CcE =
                // 0, so Cc is 1. A Tc* of 0 with a negative exponent gives infinity.
                C[0] = CcG * Math.Pow(Tcstar[0], CcE);
                C[1] = CcG * Math.Pow(Tcstar[1], CcE);
                C[2] = CcG * Math.Pow(Tcstar[2], CcE);
                C[3] = CcG * Math.Pow(Tcstar[3], CcE);
                return C;
            }
            set { }
        }
        /// <summary>
        /// Reading Tc overwrites _Tc each time, so a value assigned through the setter lasts only
        /// until the next read. CatTerr or Tcstar changes show up on the next read without any
        /// explicit recompute.
        /// </summary>
        public double[] Tc
        {
            get
            {
                // Tc = Cc * Tc*. With CatTerr 2 (CcG 1.1, CcE -0.20) and Tc* 0.32: Cc = 1.1 *
                // 0.32^-0.2 = 1.38, so Tc = 0.44.
                double[] C = { Cc[0] * Tcstar[0], Cc[1] * Tcstar[1], Cc[2] * Tcstar[2], Cc[3] * Tcstar[3] };
                // The computed values are cached in _Tc before any site-response override, so _Tc
                // never holds the rsl_Tc values.
                _Tc = C;
                if (tipo_dati == 1)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        // With tipo_dati 1, each positive rsl_Tc entry replaces the computed
                        // value. Zero or negative entries keep the computed one.
                        if (rsl_Tc[i] > 0) C[i] = rsl_Tc[i];
                    }
                }
                return C;
            }
            set { _Tc = value; }
        }
        /// <summary>
        /// Each read evaluates the Tc getter four times, and each of those evaluates Cc four times.
        /// One Tb read therefore recomputes Cc sixteen times and overwrites _Tc as well as _Tb.
        /// Example: Tc 0.44 gives Tb 0.147.
        /// </summary>
        public double[] Tb
        {
            get
            {
                // Tb = Tc / 3 and reads the final Tc, so an rsl_Tc override also shifts Tb unless
                // rsl_Tb overrides it too.
                double[] C = { Tc[0] / 3, Tc[1] / 3, Tc[2] / 3, Tc[3] / 3 };
                _Tb = C;
                if (tipo_dati == 1)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (rsl_Tb[i] > 0) C[i] = rsl_Tb[i];
                    }
                }
                return C;
            }
            set { _Tb = value; }
        }
        /// <summary>
        /// Depends only on AgSL* and the optional rsl_Td, not on CatTerr or Tcstar. Each read also
        /// overwrites _Td.
        /// </summary>
        public double[] Td
        {
            get
            {
                // Td = 4 * ag / g + 1.6. Example: AgSLV 0.091 gives 1.964.
                double[] C = { 4.0 * AgSLO + 1.6, 4.0 * AgSLD + 1.6, 4.0 * AgSLV + 1.6, 4.0 * AgSLC + 1.6 };
                _Td = C;
                if (tipo_dati == 1)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (rsl_Td[i] > 0) C[i] = rsl_Td[i];
                    }
                }
                return C;
            }
            set { _Td = value; }
        }
        public double eta
        {
            // Damping correction eta = sqrt(10 / (5 + Xi)). Xi 5 gives 1; Xi 10 gives 0.816.
            get { return Math.Pow(10 / (5 + Xi), 0.5); }
            set { }
        }
        /// <summary>
        /// Use-class coefficient: Cluso 1 gives 0.7, 3 gives 1.5, 4 gives 2.0, and any other value
        /// gives 1. The default Cluso 2 with Vn 50 gives VR 50.
        /// </summary>
        public double cu
        {
            get
            {
                double val = 1;
                if (Cluso == 1) val = 0.7;//inferiore a 10
                if (Cluso == 3) val = 1.5;
                if (Cluso == 4) val = 2.0;
                return val;
            }
            set { }
        }
        /// <summary>
        /// The same formula as mi_7333 but on SLC (index 3). It has no T1 &gt; 0 guard and no floor
        /// at 1. A T1 of 0 below Tc gives infinity before the cap, so the cap of 5q - 4 applies. A
        /// negative T1 gives a value below 1.
        /// </summary>
        public double mid
        {
            get
            {
                double val = 1;

                // Tc is a property, so each evaluation here recomputes the whole SLC spectrum.
                // With T1rif -3, T1 itself reads Tb and Tc at index 1, so mid then mixes SLD and
                // SLC periods.
                if (T1 >= Tc[3])
                {
                    val = q;
                }
                else {
                    val = 1 + (q - 1) * Tc[3] / T1;
                }

                val = Math.Min(val, 5 * q - 4);
                return val;
            }
            set { }
        }
        /// <summary>
        /// Reference life VR = Vn * cu. Example: Vn 50 with Cluso 3 gives 75, and with Cluso 1
        /// gives 35.
        /// </summary>
        public double Vr
        {
            get
            {
                return Vn * cu;
            }
            set { }
        }
        /// <summary>
        /// Exceedance probabilities per limit state, as fractions and not percentages. A value of 1
        /// gives ln(0), so the period comes out 0, and a value of 0 gives division by zero and
        /// minus infinity. In both cases the floor in Tr raises the result to 30.
        /// </summary>
        public double[] Pvr;
        public double[] _Tr;
        /// <summary>
        /// Explicit return periods per limit state, where zero means none. xml_read accepts exactly
        /// four values and otherwise resets them to zeros, which returns Tr to the computed
        /// periods.
        /// </summary>
        public double[] Tr_espl;
        /// <summary>
        /// CSV rows from the last nearest-point search in parametri_sismici_INGV_da_coordinate.
        /// They stay on the object after the call, including when a later step of that method
        /// fails.
        /// </summary>
        public List<string[]> Punti_INGV;
        /// <summary>
        /// Used by T1 when T1rif is -2, where the period is 0.1 times this value. Example: 3 gives
        /// 0.3.
        /// </summary>
        public double T1_npiani;
        /// <summary>
        /// Either a period given directly, when 0 or more, or a selector -1 to -4 for T1. A
        /// negative value outside that range is returned unchanged. The constructor sets -1, so the
        /// height formula is the default.
        /// </summary>
        public double T1rif;
        /// <summary>
        /// Hazard grid of three rows (ag, F0, Tc*) by nine return-period columns.
        /// parametri_sismici_INGV_da_coordinate copies the site series in as given, so row 0 is not
        /// divided by g, unlike AgSL*. Calcola_param_sismici_da_Tr returns its agg on the same
        /// scale as this row.
        /// </summary>
        public double[,] MatrixParSis;
        /// <summary>
        /// Site category, default 2. Values 2 to 5 select the Ss and Cc formulas, and anything else
        /// gives Ss 1 and Cc 1. Cc, Tc and Tb follow a change on their next read, while Ss waits
        /// for calcola_Ss.
        /// </summary>
        public int CatTerr;
        public int NcatCarichi;
        /// <summary>
        /// Load combination matrix, saved both as a flat attribute and as comb/cond child nodes.
        /// The constructor starts it at 1 x 1.
        /// </summary>
        public double[,] MatrCombinazioni;
        /// <summary>
        /// Partial load factors, by default two rows of three: 1.3, 1.5, 1.5 and then 1, 1, 1. They
        /// are saved as tipo/gamma child nodes.
        /// </summary>
        public double[,] MatrGammaCarichi;
        /// <summary>
        /// The getter writes into _Tr on every read, so _Tr and Tr always hold the same array
        /// reference. Pvr, Tr_espl and _Tr must each have at least four elements.
        /// </summary>
        public double[] Tr
        {
            get
            {
                // A Vrmod greater than zero takes precedence over Vn * cu.
                double val = Vr;
                if (Vrmod > 0) val = Vrmod;
                // Only indices 0 to 3 are computed, so longer Pvr, Tr_espl or _Tr arrays keep
                // their extra entries untouched. The default Pvr with VR 50 gives 30 at index 0
                // only through rounding: -50 / ln(0.19) = 30.1, which rounds to 30.
                for (int i = 0; i < 4; i++)
                {
                    // Return period from the reference life and the exceedance probability: Tr =
                    // -VR / ln(1 - PVR). Example: VR = 50 and PVR = 0.10 give -50 / ln(0.90) =
                    // 474.6, which rounds to 475.
                    _Tr[i] = Math.Round(-val / Math.Log(1.0 - Pvr[i]), 0);
                    // Results are floored at 30. An explicit Tr_espl value greater than zero then
                    // replaces the computed one, even when it is below 30.
                    if (_Tr[i] < 30) _Tr[i] = 30;
                    if (Tr_espl[i] > 0) _Tr[i] = Tr_espl[i];
                }
                // The returned array is _Tr itself. A caller that changes an entry changes _Tr,
                // but only until the next read recomputes it.
                return _Tr;
            }
            set { _Tr = value; }
        }
        public double Tr_calcola_da_PGA_NOOOOO(double Pga, int iSL)
        {
            double Val = 0;
            if (Pga <= 0) return 0;
            if (MatrixParSis[0,0]==0) return 0;

            return Val;
        }
        /// <summary>
        /// Returns ag, F0 and Tc* for a return period from the nine-column grid in MatrixParSis
        /// (rows 0, 1, 2 = ag, F0, Tc*). Columns correspond to Tr 30, 50, 72, 101, 140, 201, 475,
        /// 975 and 2475. Tb, Tc and Td in the result are always 0.
        /// </summary>
        public Dictionary<string, double> Calcola_param_sismici_da_Tr(double Tr, bool limit_30)
        {
            // All six keys are added with 0 first, so both early returns below still give a
            // complete dictionary of zeros.
            Dictionary<string, double> dic = new Dictionary<string, double>();
            double agg = 0;
            double F0 = 0;
            double Tcs = 0;
            double Tb = 0;
            double Tc = 0;
            double Td = 0;
            dic.Add("agg", agg);
            dic.Add("F0", F0);
            dic.Add("Tcstar", Tcs);
            dic.Add("Tb", Tb);
            dic.Add("Tc", Tc);
            dic.Add("Td", Td);
            // A missing grid or one with fewer than three rows returns all zeros. A grid with
            // fewer than nine columns throws an index error further on.
            if (MatrixParSis==null) return dic;
            // Only rows 0, 1 and 2 are read. Extra rows are ignored.
            if(MatrixParSis.GetLength(0)<3) return dic;

            // Periods up to 30 take the first column. With limit_30 true it is used unscaled, so
            // Tr 20 then returns the 30-year values.
            if (Tr <= 30)
            {
                agg = MatrixParSis[0, 0];
                F0 = MatrixParSis[1, 0];
                Tcs = MatrixParSis[2, 0];
            }
            // With limit_30 false, periods below 30 scale the first column linearly: factor Tr /
            // 30 with Tr floored at 10. Example: Tr 10 gives 1/3 of the column-0 values, and
            // Tr 30 gives the column-0 values.
            if (Tr <= 30 && limit_30 == false)
            {
                // The floor changes only the local Tr used for scaling. A Tr of 0 or a negative Tr
                // still scales by 10 / 30, giving one third of the column-0 values.
                if (Tr < 10) Tr = 10;

                agg = agg * Tr / 30.0;
                F0 = F0 * Tr / 30.0;
                Tcs = Tcs * Tr / 30.0;
            }
            // Exact grid periods are matched with ==, so a non-integer Tr such as 50.0001 takes
            // the interpolation branch instead.
            if (Tr == 50)
            {
                agg = MatrixParSis[0, 1];
                F0 = MatrixParSis[1, 1];
                Tcs = MatrixParSis[2, 1];
            }
            if (Tr == 72)
            {
                agg = MatrixParSis[0, 2];
                F0 = MatrixParSis[1, 2];
                Tcs = MatrixParSis[2, 2];
            }
            if (Tr == 101)
            {
                agg = MatrixParSis[0, 3];
                F0 = MatrixParSis[1, 3];
                Tcs = MatrixParSis[2, 3];
            }
            if (Tr == 140)
            {
                agg = MatrixParSis[0, 4];
                F0 = MatrixParSis[1, 4];
                Tcs = MatrixParSis[2, 4];
            }
            if (Tr == 201)
            {
                agg = MatrixParSis[0, 5];
                F0 = MatrixParSis[1, 5];
                Tcs = MatrixParSis[2, 5];
            }
            if (Tr == 475)
            {
                agg = MatrixParSis[0, 6];
                F0 = MatrixParSis[1, 6];
                Tcs = MatrixParSis[2, 6];
            }
            if (Tr == 975)
            {
                agg = MatrixParSis[0, 7];
                F0 = MatrixParSis[1, 7];
                Tcs = MatrixParSis[2, 7];
            }
            // Periods at or above 2475 take the last column with no extrapolation, so 5000 returns
            // the same values as 2475.
            if (Tr >= 2475)
            {
                agg = MatrixParSis[0, 8];
                F0 = MatrixParSis[1, 8];
                Tcs = MatrixParSis[2, 8];
            }
            // Side effect: every call with a valid grid overwrites Agmax with the 2475-year ag.
            Agmax = MatrixParSis[0, 8];

            // The interpolation ranges are open at both ends. A grid period never falls into them
            // and keeps the values set by the exact-match blocks above.
            double val1, val2, TR1, TR2, val;
            int i1, i2;
            // Between grid nodes, each parameter is interpolated by INGV_interpolazione_log on the
            // two bracketing columns.
            if (Tr > 30 && Tr < 50)
            {
                // INGV_interpolazione_log receives the two bracketing values, the two bracketing
                // periods and Tr, in that order. Every range below keeps the same argument order,
                // with i1 and i2 being adjacent columns.
                i1 = 0; i2 = 1;
                val1 = MatrixParSis[0, i1];
                val2 = MatrixParSis[0, i2];
                TR1 = 30;
                TR2 = 50;
                agg = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[1, i1];
                val2 = MatrixParSis[1, i2];
                F0 = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);



                val1 = MatrixParSis[2, i1];
                val2 = MatrixParSis[2, i2];
                Tcs = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

            }
            if (Tr > 50 && Tr < 72)
            {
                i1 = 1; i2 = 2;
                val1 = MatrixParSis[0, i1];
                val2 = MatrixParSis[0, i2];
                TR1 = 50;
                TR2 = 72;
                agg = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[1, i1];
                val2 = MatrixParSis[1, i2];
                F0 = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[2, i1];
                val2 = MatrixParSis[2, i2];
                Tcs = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);
            }
            if (Tr > 72 && Tr < 101)
            {
                i1 = 2; i2 = 3;
                val1 = MatrixParSis[0, i1];
                val2 = MatrixParSis[0, i2];
                TR1 = 72;
                TR2 = 101;
                agg = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[1, i1];
                val2 = MatrixParSis[1, i2];
                F0 = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[2, i1];
                val2 = MatrixParSis[2, i2];
                Tcs = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);
            }
            if (Tr > 101 && Tr < 140)
            {
                i1 = 3; i2 = 4;
                val1 = MatrixParSis[0, i1];
                val2 = MatrixParSis[0, i2];
                TR1 = 101;
                TR2 = 140;
                agg = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[1, i1];
                val2 = MatrixParSis[1, i2];
                F0 = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[2, i1];
                val2 = MatrixParSis[2, i2];
                Tcs = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);
            }
            if (Tr > 140 && Tr < 201)
            {
                i1 = 4; i2 = 5;
                val1 = MatrixParSis[0, i1];
                val2 = MatrixParSis[0, i2];
                TR1 = 140;
                TR2 = 201;
                agg = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[1, i1];
                val2 = MatrixParSis[1, i2];
                F0 = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[2, i1];
                val2 = MatrixParSis[2, i2];
                Tcs = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);
            }
            if (Tr > 201 && Tr < 475)
            {
                i1 = 5; i2 = 6;
                val1 = MatrixParSis[0, i1];
                val2 = MatrixParSis[0, i2];
                TR1 = 201;
                TR2 = 475;
                agg = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[1, i1];
                val2 = MatrixParSis[1, i2];
                F0 = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[2, i1];
                val2 = MatrixParSis[2, i2];
                Tcs = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);
            }
            if (Tr > 475 && Tr < 975)
            {
                i1 = 6; i2 = 7;
                val1 = MatrixParSis[0, i1];
                val2 = MatrixParSis[0, i2];
                TR1 = 475;
                TR2 = 975;
                agg = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[1, i1];
                val2 = MatrixParSis[1, i2];
                F0 = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[2, i1];
                val2 = MatrixParSis[2, i2];
                Tcs = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);
            }
            if (Tr > 975 && Tr < 2475)
            {
                i1 = 7; i2 = 8;
                val1 = MatrixParSis[0, i1];
                val2 = MatrixParSis[0, i2];
                TR1 = 975;
                TR2 = 2475;
                agg = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[1, i1];
                val2 = MatrixParSis[1, i2];
                F0 = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);

                val1 = MatrixParSis[2, i1];
                val2 = MatrixParSis[2, i2];
                Tcs = clFunctionsGen.INGV_interpolazione_log(val1, val2, TR1, TR2, Tr);
            }

            dic["agg"] = agg;
            dic["F0"] = F0;
            dic["Tcstar"] = Tcs;
            // Refreshes Ss with the current AgSL* fields and the stored F0, not with the values
            // returned here.
            calcola_Ss();
            return dic;
        }
        /// <summary>
        /// Fills AgSL*, F0 and Tc* for the four current return periods from one hazard point. It
        /// returns 1 on success. It returns 0 and leaves the fields unchanged if the point is null,
        /// does not have exactly nine values per series, or has any value of zero or less.
        /// </summary>
        public int ParametriSismici_da_ptoINGV(clINGVPoint Pto)
        {
            if (Pto == null) return 0;
            int i = 0;
            // The lengths of all three series are checked before any value is read. A series of
            // eight or ten values returns 0 without its contents being inspected.
            if (Pto.ag.Length != 9 || Pto.F0.Length != 9 || Pto.Tc.Length != 9) return 0;
            for (i = 0; i < Pto.ag.Length; i++)
            {
                if (Pto.ag[i] <= 0) return 0;
                if (Pto.F0[i] <= 0) return 0;
                if (Pto.Tc[i] <= 0) return 0;
            }
            // Tr is a property that recomputes _Tr on every read, so this loop recomputes it many
            // times. Vn, Cluso, Pvr and Tr_espl must not change during the call.
            if (Tr == null) return 0;
            if (Tr.Length < 4) return 0;
            // Pto.Tr gives the nine reference periods and must be ascending with at least nine
            // entries.
            double[] rif = Pto.Tr;
            double grav = clFunctionsGen.g;
            double[] _ag = new double[4];
            double[] _F0 = new double[4];
            double[] _Tc = new double[4];
            // First pass handles the ends and exact inner nodes. A Tr at or below the first
            // reference period takes node 0, and one at or above the last takes node 8, with no
            // extrapolation either way.
            for (i = 0; i < 4; i++)
            {
                if(Tr[i]<=rif[0])
                {
                    _ag[i] = Pto.ag[0];
                    _F0[i] = Pto.F0[0];
                    _Tc[i] = Pto.Tc[0];
                }
                else if(Tr[i] >= rif[8])
                {
                    _ag[i] = Pto.ag[8];
                    _F0[i] = Pto.F0[8];
                    _Tc[i] = Pto.Tc[8];
                }
                else
                {
                    // An exact match on an inner node copies the node values. A Tr strictly
                    // between nodes matches nothing here and is filled by the interpolation loop
                    // below.
                    for(int j = 1; j < 8; j++)
                    {
                        // Nodes are matched by exact double equality. Computed Tr values are whole
                        // numbers because Tr rounds them, so they can match integer reference
                        // periods exactly. A fractional Tr_espl falls to the interpolation pass
                        // instead.
                        if (Tr[i]==rif[j])
                        {
                            _ag[i] = Pto.ag[j];
                            _F0[i] = Pto.F0[j];
                            _Tc[i] = Pto.Tc[j];
                        }
                    }
                }
            }
            // Second pass fills periods strictly between two nodes. Its ranges are open, so the
            // end and exact-node values from the first pass are never overwritten. Example: a Tr
            // between rif[5] and rif[6] is interpolated from nodes 5 and 6.
            for (i = 0; i < 4; i++)
            {
                for (int j = 1; j < 9; j++)
                {
                    if (Tr[i] > rif[j-1] && Tr[i] < rif[j])
                    {
                        _ag[i] = clFunctionsGen.INGV_interpolazione_log(Pto.ag[j-1], Pto.ag[j], rif[j-1], rif[j], Tr[i]);
                        _F0[i] = clFunctionsGen.INGV_interpolazione_log(Pto.F0[j - 1], Pto.F0[j], rif[j - 1], rif[j], Tr[i]);
                        _Tc[i] = clFunctionsGen.INGV_interpolazione_log(Pto.Tc[j - 1], Pto.Tc[j], rif[j - 1], rif[j], Tr[i]);
                    }
                }
            }
            // The grid ag is divided by g, so AgSL* are stored as fractions of g.
            AgSLO = _ag[0] / grav;
            AgSLD = _ag[1] / grav;
            AgSLV = _ag[2] / grav;
            AgSLC = _ag[3] / grav;
            // F0 and Tcstar are written in place, so they must already hold four entries. Neither
            // array is reallocated here.
            for (i = 0; i < 4; i++)
            {
                F0[i] = _F0[i];
                Tcstar[i] = _Tc[i];
            }
            calcola_Ss();
            return 1;
        }
        /// <summary>
        /// Locates the hazard grid points near the coordinates, interpolates a point at the site,
        /// and applies it to this object. Every failure shows a message and returns 0. An empty
        /// file name falls back to files\INGV_allB.csv under the startup folder.
        /// </summary>
        public int parametri_sismici_INGV_da_coordinate(double lat,double lon, string fileINGV)
        {
            int i = 0;
            // Only an exactly empty string triggers the default path. A null file name is passed
            // on to the search as it is.
            if (fileINGV == "") fileINGV = System.IO.Path.Combine(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "files"), "INGV_allB.csv");
            Punti_INGV = clFunctionsGen.INGV_get_4_closest_pt(lat, lon, fileINGV);
            if(Punti_INGV==null)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile calcolare i parametri sismici (err 51)!", "parametri sismici", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return 0;
            }
            // Fewer than five rows is rejected, except two: the header and the grid point at the
            // site itself, which the Count == 2 block below checks.
            if (Punti_INGV.Count < 5 && Punti_INGV.Count != 2)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile calcolare i parametri sismici (err 52)!", "parametri sismici", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return 0;
            }
            // In the two-row case, both rows must hold at least thirty fields before they are
            // parsed as points.
            if (Punti_INGV.Count == 2) 
            {
                if (Punti_INGV[0] == null)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile calcolare i parametri sismici (err 53)!", "parametri sismici", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return 0;
                }
                if (Punti_INGV[0].Length < 30 || Punti_INGV[1].Length < 30)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile calcolare i parametri sismici (err 54)!", "parametri sismici", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return 0;
                }
            }
            List<clINGVPoint> Punti = new List<clINGVPoint>();
            // Row 0 is skipped; the points are read from index 1 on.
            for (i = 1; i < Punti_INGV.Count; i++)
            {
                clINGVPoint pto = new clINGVPoint();
                pto.get_from_array_str(Punti_INGV[i]);
                Punti.Add(pto);
            }
            // The target point starts with only LAT and LON. interpola_da_punti builds its series
            // from the parsed neighbours and returns 0 on failure, and its ag, F0 and Tc arrays
            // are then read below.
            clINGVPoint _Pto = new clINGVPoint();
            _Pto.LAT = lat; _Pto.LON = lon;
            int val = _Pto.interpola_da_punti(Punti);
            if (val == 0)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile calcolare i parametri sismici (err 55)!", "parametri sismici", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return 0;
            }
            // Coordinates are stored only after interpolation has succeeded, but before
            // ParametriSismici_da_ptoINGV, which can still fail.
            latitudine = lat;
            longitudine = lon;
            val = ParametriSismici_da_ptoINGV(_Pto);
            if (val == 0)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile calcolare i parametri sismici (err 56)!", "parametri sismici", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return 0;
            }
            // Copies the full 9-value series into the grid. MatrixParSis must have at least three
            // rows and nine columns.
            for (i = 0; i < _Pto.ag.Length; i++)
            {
                MatrixParSis[0, i] = _Pto.ag[i];
            }
            for (i = 0; i < _Pto.F0.Length; i++)
            {
                MatrixParSis[1, i] = _Pto.F0[i];
            }
            for (i = 0; i < _Pto.Tc.Length; i++)
            {
                MatrixParSis[2, i] = _Pto.Tc[i];
            }
            // Returns 1 only after the grid has been overwritten. Every failure path returns
            // before the copy, leaving MatrixParSis as it was.
            return 1;
        }
        /// <summary>
        /// Loads seismic parameters from a saved file into this object. It returns 1 only when a
        /// root/ParametriINGV node is found. It returns 0 for a missing file, a failed decryption
        /// or any read error.
        /// </summary>
        public int parametri_sismici_INGV_da_file(string filename)
        {
            // A missing file returns 0 without a message, unlike the coordinate lookup, which
            // reports each failure.
            if (File.Exists(filename) == false) return 0;
            // Both the encrypted and the plain path end up reading through filename. After
            // decryption it points at the temp copy, so the caller's file is never opened by the
            // XML loader.
            string folderName = Path.Combine(Application.StartupPath, "temp");
            string temoFileName = Path.Combine(folderName, "tmpOFA.kleg");
            bool isAes = false;
            // An encrypted file is decrypted into temp\tmpOFA.kleg, and that copy is read instead
            // of the original.
            string crypted = clFunctionsGen.file_check_if_encrypted(filename, "", "<?xml", 0, 0);
            // file_check_if_encrypted is told that a plain file starts with "<?xml". A result of
            // "1" takes the decryption path, and any other result reads the file directly.
            if (crypted == "1")
            {
                // This starts true and is cleared only when DecryptFile reports success and the
                // temp file exists. An exception therefore also ends in return 0, after its
                // message.
                bool fileCompromesso = true;
                try
                {
                    // The temp copy is removed before and again just after creating the decryptor,
                    // so DecryptFile never starts from an old copy.
                    if (File.Exists(temoFileName)) File.Delete(temoFileName);
                    NorvaVio.clCripta Cripta = new NorvaVio.clCripta();
                    if (File.Exists(temoFileName)) File.Delete(temoFileName);
                    isAes = Cripta.DecryptFile(filename, temoFileName, folderName);
                    filename = temoFileName;
                    if (isAes == true && File.Exists(temoFileName) == true) fileCompromesso = false;
                }
                catch (Exception excp)
                {
                    MessageBox.Show("Impossibile aprire il file (errore 8484):\n\n" + excp.Message, "apertura file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (fileCompromesso) return 0;
            }
            try
            {
                // Opening and closing a reader first makes an unreadable or locked file throw
                // here. The outer catch turns that into a return of 0 before any setting is
                // touched.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(filename))
                {
                    sr.Close();
                    sr.Dispose();
                }
                XmlDocument xDoc = new XmlDocument();
                // With XmlResolver null, no external entities or DTDs are fetched while loading.
                xDoc.XmlResolver = null;
                xDoc.Load(filename);
                XmlNode xNode;
                XmlNode xN = xDoc.SelectSingleNode("root");
                // Both missing-node checks return 0 from inside the try, leaving every setting
                // unchanged.
                if (xN == null) return 0;
                xNode = xN.SelectSingleNode("ParametriINGV");
                if (xNode == null) return 0;
                // Goes through the full settings reader with messages off, so any attribute
                // present in the node overwrites the current setting.
                this.xml_read(xNode, 0);
                return 1;
            }
            catch (Exception) { }
            return 0;
        }
        /// <summary>
        /// Rewrites the file as &lt;root&gt; containing the ParCalcolo node. It returns 1 on
        /// success and 0 on any exception.
        /// </summary>
        public int parametri_sismici_INGV_write_file(string filename)
        {
            try
            {
                // Opening a reader first makes a locked file throw before the delete, so in that
                // case the old file is kept and 0 is returned.
                if (File.Exists(filename) == true)
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(filename))
                    { sr.Close(); sr.Dispose(); }
                }
                // The old file is deleted before the new document is built, so a failure while
                // writing leaves no file at all.
                File.Delete(filename);
                // The document is built fresh, so nothing else from the old file is kept.
                XmlDocument xDoc = new XmlDocument();
                XmlNode xNodeRoot = xDoc.CreateElement("root");
                xDoc.AppendChild(xNodeRoot);
                if (xNodeRoot == null) return 0;
                // Writes the same ParCalcolo element that xml_read reads. The reader in this class
                // looks for a ParametriINGV node, not this one.
                xNodeRoot.AppendChild(this.xml_write(ref xDoc));
                xDoc.Save(filename);
                return 1;
            }
            catch(Exception) { }
            return 0;
        }
        /// <summary>
        /// Fundamental period. T1rif of 0 or more is used as given. -1 gives C1 * h^0.75, -2 gives
        /// 0.1 * T1_npiani, -3 gives the SLD mean of Tb and Tc, and -4 gives -1. Example: C1 0.05
        /// and h 9 give 0.05 * 5.196 = 0.26.
        /// </summary>
        public double T1
        {
            set { }
            get
            {
                // Val starts as T1rif, so a non-negative T1rif, or a negative one outside -1 to
                // -4, is returned as it is.
                double Val = T1rif;
                double h = H;
                // A height above 100 is taken as centimetres and divided by 100. Example: 900
                // becomes 9.
                if (H > 100) h = H / 100; if (h > 100) h = Math.Abs(H) / 100;  //II metodo - se impostato male 2/3/4
                if (T1rif == -1) Val = T1_c1 * Math.Pow(h, 0.75);//edifici in acciaio T1_c1 = 0,085    
                if (T1rif == -2) Val = 0.1 * T1_npiani;
                // T1rif -3 reads Tb and Tc at index 1, the SLD values, so T1 then depends on
                // CatTerr, Tcstar and any rsl overrides. Example: Tb 0.13 and Tc 0.39 give 0.26.
                // mi_7333 and mid read T1 in turn.
                if (T1rif == -3) Val = (Tb[1] + Tc[1]) / 2.0;
                // The -1 result is a marker that mi_7333 treats as no period, keeping the factor
                // at q.
                if (T1rif == -4) Val = -1;
                return Val;
            }
        }

        //ANALISI PARAMETRIZZATA NEVE e VENTO
        public int neve_esiste;
        public int neve_auto;
        /// <summary>
        /// Zone 1 to 4 selects the ground snow formula. neve_zona_elenco lists the labels at the
        /// same indices, with index 0 as the unselected entry.
        /// </summary>
        public int neve_zona;
        public string[] neve_zona_elenco;
        /// <summary>
        /// Returns the same labels as neve_zona_elenco for 1 to 4, and the unselected text for any
        /// other number.
        /// </summary>
        public string neve_zona_elenco_old(int n)
        {
            string Val = "non selezionata";
            if (n == 1) return "I Alpina";
            if (n == 2) return "I Mediterranea";
            if (n == 3) return "II";
            if (n == 4) return "III";
            return Val;
        }
        /// <summary>
        /// Altitude in metres. Up to 200 m each zone uses its fixed base value, and above that the
        /// zone's quadratic formula applies.
        /// </summary>
        public double neve_z_slm;
        public double neve_cf_espl;
        /// <summary>
        /// Values 1, 2 and 3 set neve_ce to 0.9, 1.0 and 1.1. Any other value leaves neve_ce as it
        /// was, including a value loaded from XML.
        /// </summary>
        public int neve_esposizione_tipo;
        public string[] neve_esposizione_tipi;
        public double neve_ce;
        public double neve_ct;
        /// <summary>
        /// Roof pitch in degrees. Every formula that reads it takes the absolute value, so -30 and
        /// 30 give the same snow load.
        /// </summary>
        public double neve_alfa_falda;
        public double neve_cf;
        public double neve_qsk;
        public double neve_qs;
        /// <summary>
        /// Snow load for a different roof pitch. It recomputes neve_calcola() with that pitch, then
        /// restores the stored pitch and recomputes again, so neve_qs, neve_cf and neve_qsk match
        /// the stored pitch afterwards. The sign of the pitch is ignored.
        /// </summary>
        public double neve_calcola(double alfa_falda)
        {
            alfa_falda = Math.Abs(alfa_falda);
            // Returns the cached neve_qs when the pitch matches the stored one, without
            // recomputing it.
            if (alfa_falda == Math.Abs(neve_alfa_falda)) return neve_qs;
            double falda_corrente = neve_alfa_falda;
            neve_alfa_falda = alfa_falda;
            // With neve_auto 0 or a zone outside 1 to 4, both inner calls do nothing. res is then
            // just the current neve_qs, whatever pitch was asked for.
            neve_calcola();
            double res = neve_qs;
            neve_alfa_falda = falda_corrente;
            neve_calcola();
            return res;
        }//2022.09.13 nuova neve con controvento
        /// <summary>
        /// Returns Italian messages for invalid input. An empty list means the zone and exposure
        /// passed these checks.
        /// </summary>
        public List<string> neve_check_parametri()
        {
            List<string> errori = new List<string>();
            if (neve_zona < 1 || neve_zona > 4) errori.Add("indicare la zona");
            // The second condition tests neve_zona, not the exposure, so an exposure above range
            // is not reported.
            if (neve_esposizione_tipo < 0 || neve_zona > 4) errori.Add("indicare l'esposizione");
            return errori;
        }
        /// <summary>
        /// Does nothing when neve_auto is 0 or the zone is outside 1..4, so manually entered values
        /// survive.
        /// </summary>
        public void neve_calcola()
        {
            if (neve_auto == 0) return;
            if (neve_zona < 1 || neve_zona > 4) return;
            //carico neve al knt
            if (neve_zona == 1)
            {
                // Zone 1 just above 200 m gives 1.39 * (1 + (201 / 728)^2) = 1.496, so the formula
                // joins the flat 1.50 almost without a step.
                neve_qsk = 1.50;
                // Ground snow load above 200 m. Zone 1 at 1000 m: 1.39 * (1 + (1000 / 728)^2) =
                // 4.01.
                if (neve_z_slm > 200) neve_qsk = 1.39 * (1 + Math.Pow(neve_z_slm / 728, 2));
            }
            if (neve_zona == 2)
            {
                // Zone 2 example: 800 m gives 1.35 * (1 + (800 / 602)^2) = 1.35 * 2.766 = 3.73.
                neve_qsk = 1.50;
                if (neve_z_slm > 200) neve_qsk = 1.35 * (1 + Math.Pow(neve_z_slm / 602, 2));
            }
            if (neve_zona == 3)
            {
                // Zone 3 example: 800 m gives 0.85 * (1 + (800 / 481)^2) = 0.85 * 3.766 = 3.20.
                neve_qsk = 1.00;
                if (neve_z_slm > 200) neve_qsk = 0.85 * (1 + Math.Pow(neve_z_slm / 481, 2));
            }
            if (neve_zona == 4)
            {
                // Zone 4 shares the divisor 481 with zone 3 but has a lower base. Example: 500 m
                // gives 0.51 * (1 + 1.081) = 1.06.
                neve_qsk = 0.60;
                if (neve_z_slm > 200) neve_qsk = 0.51 * (1 + Math.Pow(neve_z_slm / 481, 2));
            }
            //calcolo del coeff. di esposizione E1 ventoso, E2 normale, E3 riparato;
            if (neve_esposizione_tipo == 1) neve_ce = 0.9;
            if (neve_esposizione_tipo == 2) neve_ce = 1.0;
            if (neve_esposizione_tipo == 3) neve_ce = 1.1;
            //coeff riduzione delle falde
            neve_cf = 0.8;
            // The shape coefficient is 0.8 up to 30 degrees and falls linearly to 0 at 60.
            // Example: 45 degrees gives 0.4. A positive neve_cf_espl overrides it.
            if (Math.Abs(neve_alfa_falda) > 30) neve_cf = 0.8 * (60 - Math.Abs(neve_alfa_falda)) / 30;
            // At exactly 60 degrees the linear formula already gives 0. This line covers steeper
            // pitches, where the formula would turn negative.
            if (Math.Abs(neve_alfa_falda) >= 60) neve_cf = 0.0;
            if (neve_cf_espl > 0) neve_cf = neve_cf_espl;
            //carico neve
            neve_qs = neve_qsk * neve_cf * neve_ct * neve_ce;
            // neve_qs is computed from the unrounded qsk before either value is rounded.
            neve_qsk = Math.Round(neve_qsk, 3);
            // Example: qsk 1.5, cf 0.8, ct 1 and ce 0.9 give neve_qs 1.08, stored to three
            // decimals.
            neve_qs = Math.Round(neve_qs, 3);
        }//2022.09.13 nuova neve con controvento
        public int vento_esiste;

        /// <summary>
        /// Zone 1 to 9 picks a row of vento_zona_elenco. A value of 0 or anything outside that
        /// range stops vento_velocita_calcola before any field changes.
        /// </summary>
        public int vento_zona;
        /// <summary>
        /// Each entry is "description|vb0|a0|ks". vento_velocita_calcola splits on '|' and reads
        /// fields 1 to 3, so the field order must stay. Norma 2 and other codes use different ks
        /// values.
        /// </summary>
        public string vento_zona_elenco()
        {
            string Val = "";
            // Both branches share the same descriptions and the same vb0 and a0 values. Only the
            // last field differs: under Norma 2 it feeds the ratio in the altitude factor, and
            // otherwise it is a velocity gain per metre.
            if (Norma == 2)
            {
                if (vento_zona == 0) return "non selezionata";
                if (vento_zona == 1) return "Valle d’Aosta, Piemonte, Lombardia, Trentino Alto Adige, Veneto,Friuli Venezia Giulia (con l’eccezione della provincia di Trieste)|25|1000|0.40";
                if (vento_zona == 2) return "Emilia Romagna|25|750|0.45";
                if (vento_zona == 3) return "Toscana, Marche, Umbria, Lazio, Abruzzo, Molise, Puglia, Campania,Basilicata, Calabria (esclusa la provincia di Reggio Calabria)|27|500|0.37";
                if (vento_zona == 4) return "Sicilia e provincia di Reggio Calabria|28|500|0.36";
                if (vento_zona == 5) return "Sardegna (zona a oriente della retta congiungente Capo Teulada con l’Isola di Maddalena)|28|750|0.40";
                if (vento_zona == 6) return "Sardegna (zona a occidente della retta congiungente Capo Teulada con l’Isola di Maddalena)|28|500|0.36";
                if (vento_zona == 7) return "Liguria|28|1000|0.54";
                if (vento_zona == 8) return "Provincia di Trieste|30|1500|0.50";
                if (vento_zona == 9) return "Isole (con l’eccezione di Sicilia e Sardegna) e mare aperto|31|500|0.32";
            }
            else
            {
                if (vento_zona == 0) return "non selezionata";
                if (vento_zona == 1) return "Valle d’Aosta, Piemonte, Lombardia, Trentino Alto Adige, Veneto,Friuli Venezia Giulia (con l’eccezione della provincia di Trieste)|25|1000|0.010";
                if (vento_zona == 2) return "Emilia Romagna|25|750|0.015";
                if (vento_zona == 3) return "Toscana, Marche, Umbria, Lazio, Abruzzo, Molise, Puglia, Campania,Basilicata, Calabria (esclusa la provincia di Reggio Calabria)|27|500|0.020";
                if (vento_zona == 4) return "Sicilia e provincia di Reggio Calabria|28|500|0.020";
                if (vento_zona == 5) return "Sardegna (zona a oriente della retta congiungente Capo Teulada con l’Isola di Maddalena)|28|750|0.015";
                if (vento_zona == 6) return "Sardegna (zona a occidente della retta congiungente Capo Teulada con l’Isola di Maddalena)|28|500|0.020";
                if (vento_zona == 7) return "Liguria|28|1000|0.015";
                if (vento_zona == 8) return "Provincia di Trieste|30|1500|0.010";
                if (vento_zona == 9) return "Isole (con l’eccezione di Sicilia e Sardegna) e mare aperto|31|500|0.020";
            }
            // Zone values outside 0 to 9 return the empty string, which splits into a single
            // field.
            return Val;
        }
        /// <summary>
        /// Site altitude in metres, compared against the zone's a0 to decide whether the altitude
        /// correction applies.
        /// </summary>
        public double vento_z_slm;
        /// <summary>
        /// Height above ground used by vento_ce. It is raised to the category's zmin before the
        /// logarithm is taken.
        /// </summary>
        public double vento_z;
        public double vento_dist_costa;
        /// <summary>
        /// Return period passed to vento_cr_2018 under Norma 2. The default 50 gives cr close to
        /// 1.0, so the velocity keeps its base value.
        /// </summary>
        public double vento_Tempo_rit;
        public int vento_classe_rug;
        public string[] vento_classi_rug;
        public int vento_classe_aperture;
        public string[] vento_classi_aperture;
        /// <summary>
        /// Returns the Italian description of opening class 1 to 3. Any other value gives the empty
        /// string.
        /// </summary>
        public string vento_classi_aperture_descrizione(int num)
        {
            string Val = "";

            if (num == 1) return "per costruzioni che hanno (o possono anche avere in condizioni eccezionali) una parete con aperture di superficie minore di 1/3 di quella totale: cpi = ± 0,2";
            if (num == 2) return "per costruzioni che hanno (o possono anche avere in condizioni eccezionali) una parete con aperture di superficie non minore di 1/3 di quella totale: cpi = + 0,8 quando la parete aperta è sopravento, cpi = - 0,5 quando la parete aperta è sottovento o parallela al vento;";
            if (num == 3) return "per costruzioni che presentano su due pareti opposte, normali alla direzione del vento, aperture di superficie non minore di 1/3 di quella totale: cpe + cpi = ± 1,2 per gli elementi normali alla direzione del vento, cpi = ± 0,2 per i rimanenti elementi.";
            return Val;
        }
        /// <summary>
        /// Return-period coefficient cr = 0.75 * sqrt(1 - 0.2 * ln(-ln(1 - 1/Tr))). Tr 50 gives
        /// 1.0. Tr 1 gives ln(0) = -infinity and a NaN result. Tr of 0 or less gives ln(1) = 0 and
        /// an infinite result.
        /// </summary>
        public double vento_cr_2018(double Tr)
        {
            double _cr = 1 - 1 / Tr;
            // For Tr of zero or less, the value 1 - 1/Tr would be minus infinity or above 1.
            // Setting 1 routes those periods to the infinite result described above.
            if (Tr <= 0) _cr = 1;
            _cr = Math.Log(_cr);
            // Example: Tr 100 gives ln(0.99) = -0.01005, then 1 - 0.2 * ln(0.01005) = 1.920 and
            // 0.75 * sqrt(1.920) = 1.039.
            double _B = 1 - 0.2 * Math.Log(-_cr);
            return 0.75 * Math.Sqrt(_B);
        }
        /// <summary>
        /// Topography coefficient. vento_ce uses it twice, once as a factor and once inside the
        /// bracket, so it enters the exposure coefficient nonlinearly.
        /// </summary>
        public double vento_ct;
        public double vento_cp;
        public double vento_ca_2018;
        /// <summary>
        /// A value above zero replaces the computed altitude factor, but only under Norma 2. The
        /// other branch never reads it.
        /// </summary>
        public double vento_ca_2018_espl;
        public double vento_vb_2018;
        public double vento_cdinam;
        /// <summary>
        /// Index into vento_coeff_attrito_arr, valid from 0 to 3. The default 0 selects a friction
        /// coefficient of 0, so vento_pf is 0.
        /// </summary>
        public int vento_coeff_attrito;
        public string[] vento_coeff_attrito_arr;
        /// <summary>
        /// Result of vento_calcola, or vento_pressione_espl when that is positive. xml_read
        /// restores the saved value without recomputing it.
        /// </summary>
        public double vento_pressione;
        public double vento_velocita;
        public double vento_velocita_rif_vb;
        public double vento_alfa_falda;
        public double[] vento_cpe_falda;
        public double[] vento_cpe_verticali;
        public double vento_rHD;
        public double vento_pressione_espl;
        public int vento_categoria_esposizione;
        public string[] vento_categorie_esposizione;
        public double vento_pf;
        public clCarico vento_carico;
        /// <summary>
        /// Rebuilt from scratch by vento_condizioni_imposta and by xml_read. Both start a new or
        /// cleared list, so no earlier condition survives either call.
        /// </summary>
        public List<clVentoCondizione> vento_condizioni;
        public clCoeffParziali CoeffParziali;
        /// <summary>
        /// Sets default external pressure coefficients for the roof (vento_cpe_falda) and walls
        /// (vento_cpe_verticali) from vento_alfa_falda and the rHD argument. Under Norma 2 the roof
        /// needs two entries and the walls three. The other branch sets only the first roof entry
        /// and all three wall entries.
        /// </summary>
        public void vento_calcola_cpe_default(double rHD)
        {
            // Under Norma 2 each later condition overwrites earlier ones, so the last matching
            // range wins. vento_cpe_falda[1] ends as -0.3 for any pitch of 45 or more. A negative rHD
            // argument gives rHD_cor 0, and the stored vento_rHD is never used.
            if (Norma == 2)
            {
                vento_cpe_falda[0] = 0.2;
                vento_cpe_falda[1] = 0.2;
                // Example under Norma 2: a pitch of 20 first gets 20/75 = 0.27 here, but the later
                // -15 to 30 range overwrites it with -1.0 + 35/75 = -0.53.
                if (vento_alfa_falda > 5 && vento_alfa_falda <= 45) vento_cpe_falda[0] = vento_alfa_falda / 75;
                if (vento_alfa_falda >= 45 && vento_alfa_falda <= 75) vento_cpe_falda[0] = 0.6 + (vento_alfa_falda - 45) / 150;
                if (vento_alfa_falda <= -60) vento_cpe_falda[0] = -0.5;
                if (vento_alfa_falda <= -15 && vento_alfa_falda >= -60) vento_cpe_falda[0] = -0.5 - (vento_alfa_falda + 60) / 90;
                if (vento_alfa_falda <= 30 && vento_alfa_falda >= -15) vento_cpe_falda[0] = -1.0 + (vento_alfa_falda + 15) / 75;
                // Example: a pitch of 40 gives -0.4 + 10/37.5 = -0.13. At exactly 45 this gives
                // 0.0 and overwrites the 0.6 of the 45 to 75 range.
                if (vento_alfa_falda <= 45 && vento_alfa_falda >= 30) vento_cpe_falda[0] = -0.4 + (vento_alfa_falda - 30) / 37.5;

                // Example: -30 gives -0.85 + 30/180 = -0.68 for the second roof coefficient.
                if (vento_alfa_falda <= -15 && vento_alfa_falda >= -75) vento_cpe_falda[1] = -0.85 + (vento_alfa_falda + 60) / 180;
                if (vento_alfa_falda <= 15 && vento_alfa_falda >= -15) vento_cpe_falda[1] = -0.6;
                // Example: a pitch of 25 gives -0.6 + 10/100 = -0.5.
                if (vento_alfa_falda <= 45 && vento_alfa_falda >= 15) vento_cpe_falda[1] = -0.6 + (vento_alfa_falda - 15) / 100;
                if (vento_alfa_falda >= 45) vento_cpe_falda[1] = -0.3;
                double rHD_cor = vento_rHD;
                if (rHD >= 0) rHD_cor = rHD;
                if (rHD < 0) rHD_cor = 0;
                vento_cpe_verticali[0] = 0.8;
                // Windward wall: 0.7 + 0.1 * rHD up to rHD 1, then a flat 0.8. Example: rHD 0.5
                // gives 0.75.
                if (rHD_cor <= 1) vento_cpe_verticali[0] = 0.7 + 0.1 * rHD_cor;

                vento_cpe_verticali[1] = -0.5;
                if (rHD_cor <= 1) vento_cpe_verticali[1] = -0.3 - 0.2 * rHD_cor;
                // Leeward wall between rHD 1 and 5. Example: rHD 3 gives -0.5 - 0.05 * 2 = -0.6,
                // and the line below holds -0.7 beyond 5.
                if (rHD_cor > 1 && rHD_cor <= 5) vento_cpe_verticali[1] = -0.5 - 0.05 * (rHD_cor - 1);
                if (rHD_cor > 5) vento_cpe_verticali[1] = -0.7;

                vento_cpe_verticali[2] = -0.9;
                // Side walls: rHD 0.25 gives -0.5 - 0.2 = -0.7, and above 0.5 the value stays at
                // -0.9.
                if (rHD_cor <= 0.5) vento_cpe_verticali[2] = -0.5 - 0.8 * rHD_cor;
            }
            else
            {
                // Other codes: -0.4 up to 20 degrees, 0.03 * alpha - 1 between 20 and 60, and 0.8
                // from 60 on. Example: 40 degrees gives 0.2.
                if (vento_alfa_falda <= 20) vento_cpe_falda[0] = -0.4;
                if (vento_alfa_falda > 20) vento_cpe_falda[0] = 0.03 * vento_alfa_falda - 1.0; //da 20 a 60
                if (vento_alfa_falda >= 60) vento_cpe_falda[0] = 0.8;
                vento_cpe_verticali[0] = 0.8; //sopravento
                vento_cpe_verticali[1] = -0.4;//sottrovento
                vento_cpe_verticali[2] = 0; // xparete
            }
        }
        /// <summary>
        /// Computes the reference wind velocity from the zone row and the site altitude, and copies
        /// it into vento_velocita. Run it before vento_pressione_rif, which squares
        /// vento_velocita_rif_vb.
        /// </summary>
        public void vento_velocita_calcola()
        {
            if (vento_zona < 1 || vento_zona > 9) return;

            string[] riga = vento_zona_elenco().Split('|');
            // A row with fewer than four fields leaves every wind velocity field unchanged.
            if (riga.Length < 4) return;
            double vb0 = clFunctionsGen.func_converti_string_to_db(riga[1]);
            double a0 = clFunctionsGen.func_converti_string_to_db(riga[2]);
            double ks = clFunctionsGen.func_converti_string_to_db(riga[3]);
            double kap = ks;
            // Reset to 1 on every call. A site at or below a0, or above 1500 m under Norma 2,
            // therefore uses 1 unless the explicit value is set.
            vento_ca_2018 = 1;
            if (Norma == 2)
            {
                // Altitude factor ca = 1 + ks * (as / a0 - 1) for a0 < as <= 1500. Example: zone 1
                // at 1500 m gives 1 + 0.40 * 0.5 = 1.2.
                if (vento_z_slm > a0 && vento_z_slm <= 1500)
                {
                    // The altitude factor applies only above a0 and up to 1500 m. Above 1500 m the
                    // factor stays at 1, not at its 1500 m value.
                    vento_ca_2018 = 1 + kap * (vento_z_slm / a0 - 1);
                }
                //2022.09.25
                if (vento_ca_2018_espl > 0) vento_ca_2018 = vento_ca_2018_espl; 

                double ca = vento_ca_2018; if (vento_ca_2018_espl > 0) ca = vento_ca_2018_espl;//2022.09.25
                // Example: zone 3 (vb0 27) at sea level gives vb 27. With Tr 50, cr is about 1, so
                // vento_velocita_rif_vb is about 27.
                vento_vb_2018 = ca * vb0;
                double cr = vento_cr_2018(vento_Tempo_rit);
                vento_velocita_rif_vb = cr * vento_vb_2018;

            }
            else
            {
                // For other codes the velocity grows linearly with altitude: vb0 + ks * (as - a0).
                // Example: zone 3 at 1000 m gives 27 + 0.020 * 500 = 37.
                if (vento_z_slm > a0) vento_velocita_rif_vb = vb0 + ks * (vento_z_slm - a0);
                else vento_velocita_rif_vb = vb0;
            }
            // vento_velocita always mirrors the reference velocity after this method. Neither
            // value is changed when the method returns early.
            vento_velocita = vento_velocita_rif_vb;
        }
        public double vento_pressione_rif()
        {
            // Reference pressure qb = 0.625 * vb^2, in N/m2 with vb in m/s. Example: 25 m/s gives
            // 390.6.
            return 0.625 * vento_velocita_rif_vb * vento_velocita_rif_vb;
        }
        /// <summary>
        /// Exposure coefficient Ce = kr^2 * ct * ln(z/z0) * (7 + ct * ln(z/z0)), with z floored at
        /// zmin. The category must be 1..5; any value below 1 returns 0. Example: category 2 at 10
        /// m gives 0.19^2 * 5.298 * 12.298 = 2.35.
        /// </summary>
        public double vento_ce()
        {
            if (vento_categoria_esposizione < 1) return 0;
            double kr, z0, zmin, Ce;
            // The tables are indexed by category 1 to 5, and index 0 is padding because categories
            // start at 1.
            double[] K = { 0, 0.17, 0.19, 0.20, 0.22, 0.23 };
            double[] z0_arr = { 0, 0.01, 0.05, 0.10, 0.30, 0.70 };
            double[] zmin_arr = { 0, 2, 4, 5, 8, 12 };
            kr = K[vento_categoria_esposizione];
            z0 = z0_arr[vento_categoria_esposizione];
            zmin = zmin_arr[vento_categoria_esposizione];
            double z = vento_z;
            // Example: category 4 with vento_z 5 m is raised to zmin 8 m before the logarithm.
            if (vento_z < zmin) z = zmin;
            double ct = vento_ct;
            // The result of this call is discarded.
            Math.Log10(z / z0);
            // Example: category 3 at 10 m with ct 1 gives 0.2^2 * ln(100) * (7 + ln(100)) = 0.04 *
            // 4.605 * 11.605 = 2.14.
            Ce = kr * kr * ct * (Math.Log(z / z0)) * (7 + ct * Math.Log(z / z0));
            return Ce;
        }
        /// <summary>
        /// The wind conditions, nvc of them numbered from 1, each with its direction and
        /// description. The branches for 45°, 180° and 270° apply only when nvc is 3 or 4.
        /// </summary>
        public void vento_condizioni_imposta(int nvc)
        {
            vento_condizioni.Clear();
            // Example: nvc 4 gives directions 0, 90, 180 and 270, and nvc 3 gives 0, 90 and 45.
            // For nvc above 4, the fifth and later conditions get no direction assigned here.
            for (int i = 0; i < nvc; i++)
            {
                clVentoCondizione condiz = new clVentoCondizione();
                // The number is taken before Add, so the conditions are numbered from 1.
                condiz.numero = vento_condizioni.Count + 1;
                if (i == 0) condiz.direzione = 0;
                if (i == 1) condiz.direzione = 90;
                if (i == 2 && nvc == 3) condiz.direzione = 45;
                if (i == 2 && nvc > 3) condiz.direzione = 180;
                if (i == 3) condiz.direzione = 270;
                vento_condizioni.Add(condiz);

                // The description is set after Add. This still updates the listed condition,
                // because the list holds a reference to the same object.
                condiz.descrizione = "vento dir. " + condiz.direzione.ToString() + "°";
            }
        }
        /// <summary>
        /// The order matters: velocity first, then pressure and friction. A positive
        /// vento_pressione_espl replaces the pressure at the end but leaves vento_pf computed.
        /// </summary>
        public void vento_calcola()
        {
            vento_velocita_calcola();
            double vp = vento_pressione_rif();
            double vce = vento_ce();
            // Example: qb 390.6, Ce 2.35, cp 1 and cd 1 give 918 N/m2.
            vento_pressione = vp * vce * vento_cp * vento_cdinam;
            // The friction coefficient is parsed from the text list, and vento_coeff_attrito
            // indexes it. The index must be 0..3.
            double cf = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.kf_format_str_number(vento_coeff_attrito_arr[vento_coeff_attrito]));
            // Friction pressure uses the same qb and Ce but not cp or cdinam. Example: index 2
            // gives cf 0.02, so 390.6 * 2.35 * 0.02 = 18.4.
            vento_pf = vp * vce * cf;
                                     //2018.04.16
            if (vento_pressione_espl > 0) vento_pressione = vento_pressione_espl;
        }
        /// <summary>
        /// Serialises all settings as attributes and child nodes of a "ParCalcolo" element. Numbers
        /// use ToString() with the current culture, so the decimal separator depends on the machine
        /// locale. Arrays are joined with a trailing '|'.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode Xn, Xn2, Xn3; int i; string s;
            // Attribute names must match those looked up in xml_read. Several use short forms
            // (vopd, opt_GCD, ccsb, sisvopt, vpfpfopt, vribpfopt, vcacopt), so renaming a field
            // does not rename its attribute.
            Xn = xDoc.CreateElement("ParCalcolo");
            (Xn as XmlElement).SetAttribute("Norma", Norma.ToString());
            (Xn as XmlElement).SetAttribute("classe_servizio", classe_servizio.ToString());
            (Xn as XmlElement).SetAttribute("colonna2018", colonna2018.ToString());
            (Xn as XmlElement).SetAttribute("opt_BH_EAD", opt_BH_EAD.ToString());
            (Xn as XmlElement).SetAttribute("gM_sism_2018", gM_sism_2018.ToString());
            (Xn as XmlElement).SetAttribute("gM_sism_2018_opt", gM_sism_2018.ToString());
            (Xn as XmlElement).SetAttribute("LC", LC.ToString());
            (Xn as XmlElement).SetAttribute("latitudine", latitudine.ToString());
            (Xn as XmlElement).SetAttribute("longitudine", longitudine.ToString());
            (Xn as XmlElement).SetAttribute("AgSLO", AgSLO.ToString());
            (Xn as XmlElement).SetAttribute("AgSLD", AgSLD.ToString());
            (Xn as XmlElement).SetAttribute("AgSLV", AgSLV.ToString());
            (Xn as XmlElement).SetAttribute("AgSLC", AgSLC.ToString());
            (Xn as XmlElement).SetAttribute("Agmin", Agmin.ToString());
            (Xn as XmlElement).SetAttribute("Agmax", Agmax.ToString());
            (Xn as XmlElement).SetAttribute("duttilita_richiesta_unioni", duttilita_richiesta_unioni.ToString());
            (Xn as XmlElement).SetAttribute("beta_cicl_sism", beta_cicl_sism.ToString());
            (Xn as XmlElement).SetAttribute("calcolo_sismico", calcolo_sismico.ToString());
            (Xn as XmlElement).SetAttribute("calcolo_sismico_opt", calcolo_sismico_opt.ToString());
            (Xn as XmlElement).SetAttribute("verifica_sisma_parallelo", verifica_sisma_parallelo.ToString());
            (Xn as XmlElement).SetAttribute("vopd", verifica_orto_piano_def.ToString());
            (Xn as XmlElement).SetAttribute("verifica_GR_opt", verifica_GR_opt.ToString());
            (Xn as XmlElement).SetAttribute("verifica_GR_gRd", verifica_GR_gRd.ToString());
            (Xn as XmlElement).SetAttribute("verifica_GR_opt_rib", verifica_GR_opt_rib.ToString());
            (Xn as XmlElement).SetAttribute("opt_GCD", opt_genera_cmb_SLU_default.ToString());
            (Xn as XmlElement).SetAttribute("ccsb", Calcola_classe_sisma_bonus.ToString());
            (Xn as XmlElement).SetAttribute("sisvopt", sisma_verticale_opt.ToString());
            (Xn as XmlElement).SetAttribute("optRibLoc", optRibLoc.ToString());
            (Xn as XmlElement).SetAttribute("verifica_compr_telaio_opt", verifica_compr_telaio_opt.ToString());
            (Xn as XmlElement).SetAttribute("verifica_dist_conn_pannello_opt", verifica_dist_conn_pannello_opt.ToString());
            (Xn as XmlElement).SetAttribute("vpfpfopt", verifica_pf_platform_opt.ToString());
            (Xn as XmlElement).SetAttribute("vribpfopt", verifica_rib_platform_opt.ToString());
            (Xn as XmlElement).SetAttribute("vcacopt", verifica_cordoli_architravi_cerchiature_opt.ToString());
            (Xn as XmlElement).SetAttribute("klat_opt_connessioni", klat_opt_connessioni.ToString());
            (Xn as XmlElement).SetAttribute("smaxa0", spostam_max_dir0.ToString());

            (Xn as XmlElement).SetAttribute("EAD_beff_rid", EAD_beff_rid.ToString());

            // Each array becomes its values each followed by '|'. Example: Tcstar 0.25, 0.27,
            // 0.32, 0.34 gives "0.25|0.27|0.32|0.34|" on a dot-decimal locale.
            s = "";
            for (i = 0; i < Tcstar.Length; i++) s = s + Tcstar[i].ToString() + "|"; (Xn as XmlElement).SetAttribute("Tcstar", s);
            s = "";
            for (i = 0; i < Tr_espl.Length; i++) s = s + Tr_espl[i].ToString() + "|"; (Xn as XmlElement).SetAttribute("Tr_espl", s);
            s = "";
            for (i = 0; i < F0.Length; i++) s = s + F0[i].ToString() + "|"; (Xn as XmlElement).SetAttribute("F0", s);
            s = "";
            for (i = 0; i < Ss.Length; i++) s = s + Ss[i].ToString() + "|"; (Xn as XmlElement).SetAttribute("Ss", s);
            s = "";
            for (i = 0; i < St_arrVal.Length; i++) s = s + St_arrVal[i].ToString() + "|"; (Xn as XmlElement).SetAttribute("St_arrVal", s);
            s = "";
            for (i = 0; i < Stati_limite_attiva.Length; i++) s = s + Stati_limite_attiva[i].ToString() + "|"; (Xn as XmlElement).SetAttribute("Stati_limite_attiva", s);
            s = "";
            for (i = 0; i < spostam_relativi_opt_rigidezza.Length; i++) s = s + spostam_relativi_opt_rigidezza[i].ToString() + "|";
            (Xn as XmlElement).SetAttribute("spostam_relativi_opt_rigidezza", s);
            s = "";
            for (i = 0; i < Spostam_relativi.Length; i++) s = s + Spostam_relativi[i].ToString() + "|"; (Xn as XmlElement).SetAttribute("Spostam_relativi", s);
            s = "";
            // The cached _Tb, _Tc and _Td are written, so the file holds the values from the last
            // getter read, before any rsl override.
            for (i = 0; i < _Tb.Length; i++) s = s + _Tb[i].ToString() + "|"; (Xn as XmlElement).SetAttribute("_Tb", s);
            s = "";
            for (i = 0; i < _Tc.Length; i++) s = s + _Tc[i].ToString() + "|"; (Xn as XmlElement).SetAttribute("_Tc", s);
            s = "";
            for (i = 0; i < _Td.Length; i++) s = s + _Td[i].ToString() + "|"; (Xn as XmlElement).SetAttribute("_Td", s);
            s = "";
            for (i = 0; i < Pvr.Length; i++) s = s + Pvr[i].ToString() + "|"; (Xn as XmlElement).SetAttribute("Pvr", s);
            s = "";
            // The saved _Tr is what the last Tr read produced. After loading, the next Tr read
            // overwrites it.
            for (i = 0; i < _Tr.Length; i++) s = s + _Tr[i].ToString() + "|"; (Xn as XmlElement).SetAttribute("_Tr", s);


            (Xn as XmlElement).SetAttribute("tipo_dati", tipo_dati.ToString());
            (Xn as XmlElement).SetAttribute("rsl_Ss", clFunctionsGen.Array_to_string(rsl_Ss, "double" ,"|", 1));
            (Xn as XmlElement).SetAttribute("rsl_F0", clFunctionsGen.Array_to_string(rsl_F0, "double", "|", 1));
            (Xn as XmlElement).SetAttribute("rsl_Tb", clFunctionsGen.Array_to_string(rsl_Tb, "double", "|", 1));
            (Xn as XmlElement).SetAttribute("rsl_Tc", clFunctionsGen.Array_to_string(rsl_Tc, "double", "|", 1));
            (Xn as XmlElement).SetAttribute("rsl_Td", clFunctionsGen.Array_to_string(rsl_Td, "double", "|", 1));
            (Xn as XmlElement).SetAttribute("rsl_Tcstar", clFunctionsGen.Array_to_string(rsl_Tcstar, "double", "|", 1));


            (Xn as XmlElement).SetAttribute("sisma_ecc_acc", sisma_ecc_acc.ToString());
            (Xn as XmlElement).SetAttribute("sisma_ecc_acc_tipo", sisma_ecc_acc_tipo.ToString());
            
            (Xn as XmlElement).SetAttribute("St", St.ToString());
            (Xn as XmlElement).SetAttribute("nSt", nSt.ToString());
            (Xn as XmlElement).SetAttribute("I", I.ToString());
            (Xn as XmlElement).SetAttribute("H", H.ToString());
            (Xn as XmlElement).SetAttribute("q", q.ToString());
            (Xn as XmlElement).SetAttribute("q_sld", q_sld.ToString());
            (Xn as XmlElement).SetAttribute("q0", q0.ToString());
            (Xn as XmlElement).SetAttribute("kr", kr.ToString());
            (Xn as XmlElement).SetAttribute("regH", regH.ToString());
            (Xn as XmlElement).SetAttribute("regPianta", regPianta.ToString());
            (Xn as XmlElement).SetAttribute("Xi", Xi.ToString());
            (Xn as XmlElement).SetAttribute("Vn", Vn.ToString());
            (Xn as XmlElement).SetAttribute("Vrmod", Vrmod.ToString());
            (Xn as XmlElement).SetAttribute("Cluso", Cluso.ToString());
            (Xn as XmlElement).SetAttribute("T1rif", T1rif.ToString());
            (Xn as XmlElement).SetAttribute("T1_c1", T1_c1.ToString());
            (Xn as XmlElement).SetAttribute("CatTerr", CatTerr.ToString());
            (Xn as XmlElement).SetAttribute("NcatCarichi", NcatCarichi.ToString());
            (Xn as XmlElement).SetAttribute("MatrCombinazioni", clFunctionsGen.Array_to_string(MatrCombinazioni, "double", "|", 2));
            (Xn as XmlElement).SetAttribute("MatrGammaCarichi", clFunctionsGen.Array_to_string(MatrGammaCarichi, "double", "|", 2));
            (Xn as XmlElement).SetAttribute("MatrixParSis", clFunctionsGen.Array_to_string(MatrixParSis, "double", "|", 2));

            // Each matrix is written both as a flat attribute and as nested child nodes. xml_read
            // uses only the child nodes. A failure in one block drops that block silently.
            try
            {//MatrCombinazioni
                Xn2 = xDoc.CreateElement("MatrCombinazioni");
                // Rows become comb elements and entries become cond elements, in row-major order.
                // xml_read rebuilds the matrix size from these counts.
                for (i = 0; i < MatrCombinazioni.GetLength(0); i++)
                {
                    Xn3 = xDoc.CreateElement("comb");
                    for (int j = 0; j < MatrCombinazioni.GetLength(1); j++)
                    {
                        XmlNode Xnn = xDoc.CreateElement("cond"); Xnn.InnerText = MatrCombinazioni[i, j].ToString(); Xn3.AppendChild(Xnn);
                    }
                    Xn2.AppendChild(Xn3);
                }
                Xn.AppendChild(Xn2);
            }
            catch { }
            try
            {//MatrGammaCarichi
                // Same layout as MatrCombinazioni, with tipo for rows and gamma for entries.
                Xn2 = xDoc.CreateElement("MatrGammaCarichi");
                for (i = 0; i < MatrGammaCarichi.GetLength(0); i++)
                {
                    Xn3 = xDoc.CreateElement("tipo");
                    for (int j = 0; j < MatrGammaCarichi.GetLength(1); j++)
                    {
                        XmlNode Xnn = xDoc.CreateElement("gamma"); Xnn.InnerText = MatrGammaCarichi[i, j].ToString(); Xn3.AppendChild(Xnn);
                    }
                    Xn2.AppendChild(Xn3);
                }
                Xn.AppendChild(Xn2);
            }
            catch { }
            try
            {//MatrixParSis
                // Same layout with row and col. A 3 x 9 grid produces three row nodes of nine col
                // nodes each.
                Xn2 = xDoc.CreateElement("MatrixParSis");
                for (i = 0; i < MatrixParSis.GetLength(0); i++)
                {
                    Xn3 = xDoc.CreateElement("row");
                    for (int j = 0; j < MatrixParSis.GetLength(1); j++)
                    {
                        XmlNode Xnn = xDoc.CreateElement("col"); Xnn.InnerText = MatrixParSis[i, j].ToString(); Xn3.AppendChild(Xnn);
                    }
                    Xn2.AppendChild(Xn3);
                }
                Xn.AppendChild(Xn2);
            }
            catch { }
            (Xn as XmlElement).SetAttribute("neve_esiste", neve_esiste.ToString());
            (Xn as XmlElement).SetAttribute("neve_zona", neve_zona.ToString());
            (Xn as XmlElement).SetAttribute("neve_z_slm", neve_z_slm.ToString());
            (Xn as XmlElement).SetAttribute("neve_cf_espl", neve_cf_espl.ToString());
            (Xn as XmlElement).SetAttribute("neve_esposizione_tipo", neve_esposizione_tipo.ToString());
            (Xn as XmlElement).SetAttribute("neve_ce", neve_ce.ToString());
            (Xn as XmlElement).SetAttribute("neve_ct", neve_ct.ToString());
            (Xn as XmlElement).SetAttribute("neve_alfa_falda", neve_alfa_falda.ToString());
            (Xn as XmlElement).SetAttribute("neve_cf", neve_cf.ToString());
            (Xn as XmlElement).SetAttribute("neve_qsk", neve_qsk.ToString());
            (Xn as XmlElement).SetAttribute("neve_qs", neve_qs.ToString());
            (Xn as XmlElement).SetAttribute("neve_auto", neve_auto.ToString());


            (Xn as XmlElement).SetAttribute("vento_esiste", vento_esiste.ToString());
            (Xn as XmlElement).SetAttribute("vento_zona", vento_zona.ToString());
            (Xn as XmlElement).SetAttribute("vento_z_slm", vento_z_slm.ToString());
            (Xn as XmlElement).SetAttribute("vento_z", vento_z.ToString());
            (Xn as XmlElement).SetAttribute("vento_dist_costa", vento_dist_costa.ToString());
            (Xn as XmlElement).SetAttribute("vento_Tempo_rit", vento_Tempo_rit.ToString());
            (Xn as XmlElement).SetAttribute("vento_classe_rug", vento_classe_rug.ToString());
            (Xn as XmlElement).SetAttribute("vento_classe_aperture", vento_classe_aperture.ToString());
            (Xn as XmlElement).SetAttribute("vento_ca_2018_espl", vento_ca_2018_espl.ToString());
            (Xn as XmlElement).SetAttribute("vento_ct", vento_ct.ToString());
            (Xn as XmlElement).SetAttribute("vento_cp", vento_cp.ToString());
            (Xn as XmlElement).SetAttribute("vento_cdinam", vento_cdinam.ToString());
            (Xn as XmlElement).SetAttribute("vento_coeff_attrito", vento_coeff_attrito.ToString());
            (Xn as XmlElement).SetAttribute("vento_pressione", vento_pressione.ToString());
            (Xn as XmlElement).SetAttribute("vento_pf", vento_pf.ToString());
            (Xn as XmlElement).SetAttribute("vento_pressione_espl", vento_pressione_espl.ToString());
            (Xn as XmlElement).SetAttribute("vento_velocita", vento_velocita.ToString());
            (Xn as XmlElement).SetAttribute("vento_velocita_rif_vb", vento_velocita_rif_vb.ToString());
            (Xn as XmlElement).SetAttribute("vento_categoria_esposizione", vento_categoria_esposizione.ToString());
            (Xn as XmlElement).SetAttribute("vento_alfa_falda", vento_alfa_falda.ToString());
            (Xn as XmlElement).SetAttribute("vento_cpe_falda", vento_cpe_falda[0].ToString()+"|" + vento_cpe_falda[1].ToString());
            // Wind conditions and the wind load are optional: an exception skips them without
            // aborting the write.
            try
            {
                // Each condition writes its own node. The container is appended only if every
                // condition is written without an exception, so one failing condition drops them
                // all.
                Xn2 = xDoc.CreateElement("vento_condizioni");
                foreach (clVentoCondizione cvt in vento_condizioni)
                {
                    Xn2.AppendChild(cvt.xml_write(ref xDoc));
                }
                Xn.AppendChild(Xn2);
            }
            catch { }
            try
            {
                // Appended as a direct child of ParCalcolo under whatever element name
                // clCarico.xml_write creates.
                Xn.AppendChild(vento_carico.xml_write(ref xDoc));
              
            }
            catch { }
          

            (Xn as XmlElement).SetAttribute("freccia_rLwlim", freccia_rLwlim.ToString());
            (Xn as XmlElement).SetAttribute("delta_lim_pilastri", delta_lim_pilastri.ToString());
            // Not guarded, so a null CoeffParziali throws out of xml_write.
            Xn2 = CoeffParziali.xml_write(ref xDoc);
            Xn.AppendChild(Xn2);
            return Xn;
        }
        /// <summary>
        /// Restores settings from a ParCalcolo node. Missing attributes leave current values
        /// unchanged. Parse errors show a message only when opt_msg is 1. Some fields have no
        /// handler, and some parse without a try, so a bad value in those throws.
        /// </summary>
        public void xml_read(XmlNode xN, int opt_msg)
        {
            string s = "";
            XmlNode Xn,Xn2;
            // Each scalar follows the same pattern: look up the attribute, parse it, and on
            // failure keep the old value. Some blocks report the failure when opt_msg is 1, and
            // others stay silent whatever opt_msg is.
            if (xN.Attributes.GetNamedItem("Norma") != null)
            {
                try { Norma = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Norma").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            // Silent block: a bad value is dropped without a message even when opt_msg is 1, and
            // the previous opt_BH_EAD stays.
            if (xN.Attributes.GetNamedItem("opt_BH_EAD") != null)
            {
                try { opt_BH_EAD = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("opt_BH_EAD").Value); }
                catch (Exception) { }
            }
            if (xN.Attributes.GetNamedItem("EAD_beff_rid") != null)
            {
                try { EAD_beff_rid = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("EAD_beff_rid").Value); }
                catch (Exception) { }
            }
            if (xN.Attributes.GetNamedItem("classe_servizio") != null)
            {
                try { classe_servizio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("classe_servizio").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            
            if (xN.Attributes.GetNamedItem("colonna2018") != null)
            {
                try { colonna2018 = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("colonna2018").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tipo_dati") != null)
            {
                try { tipo_dati = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo_dati").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("LC") != null)
            {
                try { LC = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("LC").Value); }
                catch (Exception) { }
            }
            if (xN.Attributes.GetNamedItem("gM_sism_2018") != null)//2022.09.16
            {
                try
                {
                    int val = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("gM_sism_2018").Value);
                    // Any positive value is normalised to 1.
                    if (val > 0) val = 1;
                    gM_sism_2018 = val;
                }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            // Files without the _opt marker are forced to gM_sism_2018 = 1.
            if (xN.Attributes.GetNamedItem("gM_sism_2018_opt") == null) gM_sism_2018 = 1;//2022.09.16
            if (xN.Attributes.GetNamedItem("opt_GCD") != null)
            {
                try { opt_genera_cmb_SLU_default = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("opt_GCD").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("duttilita_richiesta_unioni") != null)
            {
                try { duttilita_richiesta_unioni = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("duttilita_richiesta_unioni").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("beta_cicl_sism") != null)
            {
                try { beta_cicl_sism = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("beta_cicl_sism").Value); }
                catch (Exception) { }
            }

            if (xN.Attributes.GetNamedItem("sisma_ecc_acc") != null)
            {
                try { sisma_ecc_acc = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("sisma_ecc_acc").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("sisma_ecc_acc_tipo") != null)
            {
                try { sisma_ecc_acc_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("sisma_ecc_acc_tipo").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }


            if (xN.Attributes.GetNamedItem("latitudine") != null)
            {
                try { latitudine = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("latitudine").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("longitudine") != null)
            {
                try { longitudine = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("longitudine").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("AgSLO") != null)
            {
                try { AgSLO = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("AgSLO").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("AgSLD") != null)
            {
                try { AgSLD = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("AgSLD").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("AgSLV") != null)
            {
                try { AgSLV = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("AgSLV").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("AgSLC") != null)
            {
                try { AgSLC = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("AgSLC").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Agmin") != null)
            {
                try { Agmin = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Agmin").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Agmax") != null)
            {
                try { Agmax = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Agmax").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            // Array attributes follow a different pattern. A length other than four replaces the
            // current array with zeros, so a malformed list loses the previous values instead of
            // keeping them.
            if (xN.Attributes.GetNamedItem("Tcstar") != null)
            {
                Tcstar = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Tcstar").Value, new char[] { '|' }, false);
                if (Tcstar.Length != 4)
                {
                    Tcstar = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo: \n Parametri di calcolo -> Tcstar");
                }
            }
            else if (opt_msg == 1) MessageBox.Show("Impossibile leggere i dati di calcolo: \n Parametri di calcolo -> Tcstar");

            // The rsl_* overrides are optional. A missing attribute keeps the current array and
            // shows no message, unlike Tcstar, F0 and Ss.
            if (xN.Attributes.GetNamedItem("rsl_Tcstar") != null)
            {
                rsl_Tcstar = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("rsl_Tcstar").Value, new char[] { '|' }, false);
                if (rsl_Tcstar.Length != 4)
                {
                    rsl_Tcstar = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo: \n Parametri di calcolo -> rsl_Tcstar");
                }
            }

            if (xN.Attributes.GetNamedItem("rsl_F0") != null)
            {
                rsl_F0 = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("rsl_F0").Value, new char[] { '|' }, false);
                if (rsl_F0.Length != 4)
                {
                    rsl_F0 = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo: \n Parametri di calcolo -> rsl_F0");
                }
            }
            if (xN.Attributes.GetNamedItem("rsl_Ss") != null)
            {
                rsl_Ss = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("rsl_Ss").Value, new char[] { '|' }, false);
                if (rsl_Ss.Length != 4)
                {
                    rsl_Ss = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo: \n Parametri di calcolo -> rsl_Ss");
                }
            }
            if (xN.Attributes.GetNamedItem("rsl_Tb") != null)
            {
                rsl_Tb = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("rsl_Tb").Value, new char[] { '|' }, false);
                if (rsl_Tb.Length != 4)
                {
                    rsl_Tb = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo: \n Parametri di calcolo -> rsl_Tb");
                }
            }
            if (xN.Attributes.GetNamedItem("rsl_Tc") != null)
            {
                rsl_Tc = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("rsl_Tc").Value, new char[] { '|' }, false);
                if (rsl_Tc.Length != 4)
                {
                    rsl_Tc = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo: \n Parametri di calcolo -> rsl_Tc");
                }
            }
            if (xN.Attributes.GetNamedItem("rsl_Td") != null)
            {
                rsl_Td = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("rsl_Td").Value, new char[] { '|' }, false);
                if (rsl_Td.Length != 4)
                {
                    rsl_Td = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo: \n Parametri di calcolo -> rsl_Td");
                }
            }

            if (xN.Attributes.GetNamedItem("Tr_espl") != null)//2022.09.21
            {
                Tr_espl = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Tr_espl").Value, new char[] { '|' }, false);
                if (Tr_espl.Length != 4)
                {
                    Tr_espl = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err Tr_espl");
                }
            }


            if (xN.Attributes.GetNamedItem("F0") != null)
            {
                F0 = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("F0").Value, new char[] { '|' }, false);
                if (F0.Length != 4)
                {
                    F0 = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err F0");
                }
            }
            else if (opt_msg == 1) MessageBox.Show("Impossibile leggere i dati di calcolo : F0");

            // Ss is loaded as saved. calcola_Ss is not called here, so Ss can disagree with the
            // loaded ag, F0 and CatTerr until something recomputes it.
            if (xN.Attributes.GetNamedItem("Ss") != null)
            {
                Ss = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Ss").Value, new char[] { '|' }, false);
                // Ss must hold 8 values. The four written by calcola_Ss into an 8-slot array
                // round-trip. A 4-value string is reset to zeros.
                if (Ss.Length != 8)
                {
                    Ss = new double[] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err Ss");
                }
            }
            else if (opt_msg == 1) MessageBox.Show("Impossibile leggere i dati di calcolo : Ss");


            if (xN.Attributes.GetNamedItem("St_arrVal") != null)
            {
                St_arrVal = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("St_arrVal").Value, new char[] { '|' }, false);
                if (St_arrVal.Length != 4)
                {
                    St_arrVal = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err St_arrVal");
                }
            }
            else if (opt_msg == 1) MessageBox.Show("Impossibile leggere i dati di calcolo : St (arr) ");

            if (xN.Attributes.GetNamedItem("Stati_limite_attiva") != null)
            {
                // No length check here, unlike the other per-limit-state arrays, so the loaded
                // flag count follows the file.
                Stati_limite_attiva = clFunctionsGen.Array_int_from_str(xN.Attributes.GetNamedItem("Stati_limite_attiva").Value, new char[] { '|' }, false);
            }
            else if (opt_msg == 1) MessageBox.Show("Impossibile leggere i dati di calcolo : stati limite attivi");

            if (xN.Attributes.GetNamedItem("spostam_relativi_opt_rigidezza") != null)
            {
                spostam_relativi_opt_rigidezza = clFunctionsGen.Array_int_from_str(xN.Attributes.GetNamedItem("spostam_relativi_opt_rigidezza").Value, new char[] { '|' }, false);
            }
            if (xN.Attributes.GetNamedItem("Spostam_relativi") != null)
            {
                Spostam_relativi = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Spostam_relativi").Value, new char[] { '|' }, false);
                if (Spostam_relativi.Length != 4)
                {
                    Spostam_relativi = new double[] { 1.0 / 375, 1.0 / 250, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err Spostam_relativi");
                }
                // A stored SLD drift limit of 4/100 is replaced by the defaults 1/375 and 1/250.
                if (Spostam_relativi[1] == 4.0 / 100) //update vecchio...poi si elimina...
                {
                    Spostam_relativi = new double[] { 1.0 / 375, 1.0 / 250, 0, 0 };
                }
            }
            else if (opt_msg == 1) MessageBox.Show("Impossibile leggere i dati di calcolo :\n - spostamenti relativi ");


            if (xN.Attributes.GetNamedItem("_Tb") != null)
            {
                _Tb = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("_Tb").Value, new char[] { '|' }, false);
                if (_Tb.Length != 4)
                {
                    _Tb = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err _Tb");
                }
            }
            else if (opt_msg == 1) MessageBox.Show("Impossibile leggere i dati di calcolo : \n - Tb");

            if (xN.Attributes.GetNamedItem("_Tc") != null)
            {
                _Tc = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("_Tc").Value, new char[] { '|' }, false);
                if (_Tc.Length != 4)
                {
                    _Tc = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err _Tc");
                }
            }
            else if (opt_msg == 1) MessageBox.Show("Impossibile leggere i dati di calcolo : \n  - Tc ");


            if (xN.Attributes.GetNamedItem("_Td") != null)
            {
                _Td = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("_Td").Value, new char[] { '|' }, false);
                if (_Td.Length != 4)
                {
                    _Td = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err _Td");
                }
            }
            else if (opt_msg == 1) MessageBox.Show("Impossibile leggere i dati di calcolo : \n  - Td ");

            // A Pvr list of the wrong length resets to zeros. With zeros, Tr computes minus
            // infinity for every state and the floor makes all four periods 30, unless Tr_espl
            // overrides them.
            if (xN.Attributes.GetNamedItem("Pvr") != null)
            {
                Pvr = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Pvr").Value, new char[] { '|' }, false);
                if (Pvr.Length != 4)
                {
                    Pvr = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err Pvr");
                }
            }
            else if (opt_msg == 1) MessageBox.Show("Impossibile leggere i dati di calcolo : \n  - Pvr");

            if (xN.Attributes.GetNamedItem("_Tr") != null)
            {
                _Tr = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("_Tr").Value, new char[] { '|' }, false);
                if (_Tr.Length != 4)
                {
                    _Tr = new double[] { 0, 0, 0, 0 };
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err _Tr");
                }
            }
            else if (opt_msg == 1) MessageBox.Show("Impossibile leggere i dati di calcolo  : \n  - _Tr");

            if (xN.Attributes.GetNamedItem("St") != null)
            {
                try { St = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("St").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("nSt") != null)
            {
                try { nSt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("nSt").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("I") != null)
            {
                try { I = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("I").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("H") != null)
            {
                try { H = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("H").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("q") != null)
            {
                // q, q0, regH, regPianta and kr fail silently. A bad value keeps the previous one
                // with no message.
                try { q = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("q").Value); }
                catch (Exception )
                {
                   
                }
            }
            if (xN.Attributes.GetNamedItem("q_sld") != null)//2022.09.16
            {
                try {
                    q_sld = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("q_sld").Value);
                    if (q_sld <= 0) q_sld = 1;
                }
                catch (Exception )
                {

                }
            }
            if (xN.Attributes.GetNamedItem("q0") != null)
            {
                try { q0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("q0").Value); }
                catch (Exception)
                {
                   
                }
            }
            if (xN.Attributes.GetNamedItem("regH") != null)
            {
                try { regH = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("regH").Value); }
                catch (Exception)
                {
                    
                }
            }
            if (xN.Attributes.GetNamedItem("regPianta") != null)
            {
                try { regPianta = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("regPianta").Value); }
                catch (Exception)
                {
                   
                }
            }
            if (xN.Attributes.GetNamedItem("kr") != null)
            {
                try { kr = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("kr").Value); }
                catch (Exception)
                {
                    
                }
            }
            if (xN.Attributes.GetNamedItem("Xi") != null)
            {
                try { Xi = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Xi").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Vn") != null)
            {
                try { Vn = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Vn").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("calcolo_sismico_opt") != null)
            {
                try { calcolo_sismico_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("calcolo_sismico_opt").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("verifica_sisma_parallelo") != null)
            {
                try { verifica_sisma_parallelo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("verifica_sisma_parallelo").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vopd") != null)
            {
                try { verifica_orto_piano_def = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vopd").Value); }
                catch (Exception)
                {
                   
                 }
            }

            if (xN.Attributes.GetNamedItem("verifica_GR_opt") != null)
            {
                try { verifica_GR_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("verifica_GR_opt").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("verifica_GR_gRd") != null)
            {
                try { verifica_GR_gRd = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("verifica_GR_gRd").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("verifica_GR_opt_rib") != null)
            {
                try { verifica_GR_opt_rib = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("verifica_GR_opt_rib").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
           

            if (xN.Attributes.GetNamedItem("verifica_compr_telaio_opt") != null)
            {
                try { verifica_compr_telaio_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("verifica_compr_telaio_opt").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("verifica_dist_conn_pannello_opt") != null)
            {
                try { verifica_dist_conn_pannello_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("verifica_dist_conn_pannello_opt").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vpfpfopt") != null)
            {
                try { verifica_pf_platform_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vpfpfopt").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vribpfopt") != null)
            {
                try { verifica_rib_platform_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vribpfopt").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vcacopt") != null)
            {
                try { verifica_cordoli_architravi_cerchiature_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vcacopt").Value); }
                catch (Exception)
                {

                }
            }
            if (xN.Attributes.GetNamedItem("klat_opt_connessioni") != null)
            {
                // Unlike the other option fields, a parse error here resets the value to 0 instead
                // of keeping the previous one.
                try { klat_opt_connessioni = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("klat_opt_connessioni").Value); }
                catch (Exception)
                {
                    klat_opt_connessioni = 0;
                }
            }

            if (xN.Attributes.GetNamedItem("Vrmod") != null)
            {
                try { Vrmod = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Vrmod").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Cluso") != null)
            {
                try { Cluso = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Cluso").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            // Parsed as a double, so the selectors -1 to -4 and an explicit period share one
            // attribute.
            if (xN.Attributes.GetNamedItem("T1rif") != null)
            {
                try { T1rif = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("T1rif").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("T1_c1") != null)
            {
                try { T1_c1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("T1_c1").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            // After CatTerr loads, Cc, Tc and Tb follow it on their next read, but Ss keeps its
            // saved values until calcola_Ss runs.
            if (xN.Attributes.GetNamedItem("CatTerr") != null)
            {
                try { CatTerr = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("CatTerr").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("NcatCarichi") != null)
            {
                try { NcatCarichi = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("NcatCarichi").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }

            Xn = xN.SelectSingleNode("MatrCombinazioni");
            // SelectSingleNode("comb") can return null, and this check sits outside the try, so an
            // empty matrix node throws. The column count is taken from the first row only; shorter
            // later rows throw, and the catch leaves a partly filled new matrix.
            if (Xn != null && Xn.SelectSingleNode("comb").SelectNodes("cond").Count > 0)
            {
                try
                {
                    // Rows are counted from the comb children and columns from the first comb's
                    // cond children. Example: three comb nodes of five cond each give a 3 x 5
                    // matrix.
                    MatrCombinazioni = new double[Xn.SelectNodes("comb").Count, Xn.SelectSingleNode("comb").SelectNodes("cond").Count];
                    for (int i = 0; i < MatrCombinazioni.GetLength(0); i++)
                    {
                        for (int j = 0; j < MatrCombinazioni.GetLength(1); j++)
                        {
                            MatrCombinazioni[i, j] =
                                clFunctionsGen.func_converti_string_to_db(
                                Xn.SelectNodes("comb")[i].SelectNodes("cond")[j].InnerText);
                        }//for j
                    }//for i
                }//try
                catch { }
            }//if xn
          
            Xn = xN.SelectSingleNode("MatrGammaCarichi");
            if (Xn != null && Xn.SelectSingleNode("tipo").SelectNodes("gamma").Count > 0)
            {
                try
                {
                    // Same sizing rule with tipo rows and gamma entries. The default 2 x 3 matrix
                    // comes back as 2 x 3.
                    MatrGammaCarichi = new double[Xn.SelectNodes("tipo").Count, Xn.SelectSingleNode("tipo").SelectNodes("gamma").Count];
                    for (int i = 0; i < MatrGammaCarichi.GetLength(0); i++)
                    {
                        for (int j = 0; j < MatrGammaCarichi.GetLength(1); j++)
                        {
                            MatrGammaCarichi[i, j] =
                                clFunctionsGen.func_converti_string_to_db(
                                Xn.SelectNodes("tipo")[i].SelectNodes("gamma")[j].InnerText);
                        }//for j
                    }//for i
                }//try
                catch { }
            }//if xn

            Xn = xN.SelectSingleNode("MatrixParSis");
            if (Xn != null && Xn.SelectSingleNode("row").SelectNodes("col").Count > 0)
            {
                try
                {
                    // Replaces the grid with whatever size was stored. Later code indexes columns
                    // up to 8, so a saved grid with fewer than nine columns breaks lookups.
                    MatrixParSis = new double[Xn.SelectNodes("row").Count, Xn.SelectSingleNode("row").SelectNodes("col").Count];
                    // Values are parsed one by one. If one fails, the catch keeps the new matrix
                    // with zeros from that point on.
                    for (int i = 0; i < MatrixParSis.GetLength(0); i++)
                    {
                        for (int j = 0; j < MatrixParSis.GetLength(1); j++)
                        {
                            MatrixParSis[i, j] =
                                clFunctionsGen.func_converti_string_to_db(
                                Xn.SelectNodes("row")[i].SelectNodes("col")[j].InnerText);
                        }//for j
                    }//for i
                }//try
                catch { }
            }//if xn
            // Snow fields load as stored. neve_calcola is not called here, so neve_qsk, neve_cf
            // and neve_qs keep their saved values until the next recompute.
            if (xN.Attributes.GetNamedItem("neve_esiste") != null)
            {
                try { neve_esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("neve_esiste").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_auto") != null)
            {
                try { neve_auto = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("neve_auto").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_zona") != null)
            {
                try { neve_zona = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("neve_zona").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_z_slm") != null)
            {
                try { neve_z_slm = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_z_slm").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_cf_espl") != null)
            {
                try { neve_cf_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_cf_espl").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_esposizione_tipo") != null)
            {
                try { neve_esposizione_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("neve_esposizione_tipo").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_ce") != null)
            {
                try { neve_ce = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_ce").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_ct") != null)
            {
                try { neve_ct = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_ct").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_alfa_falda") != null)
            {
                try { neve_alfa_falda = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_alfa_falda").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("neve_cf") != null)
            {
                try { neve_cf = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_cf").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_qsk") != null)
            {
                try { neve_qsk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_qsk").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_qs") != null)
            {
                try { neve_qs = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_qs").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }

            // Wind results such as vento_pressione, vento_pf and the velocities load as saved.
            // vento_calcola is not run here.
            if (xN.Attributes.GetNamedItem("vento_esiste") != null)
            {
                try { vento_esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vento_esiste").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("vento_zona") != null)
            {
                try { vento_zona = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vento_zona").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_z_slm") != null)
            {
                try { vento_z_slm = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_z_slm").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_z") != null)
            {
                try { vento_z = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_z").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_ca_2018_espl") != null)
            {
                try { vento_ca_2018_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_ca_2018_espl").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_dist_costa") != null)
            {
                try { vento_dist_costa = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_dist_costa").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_Tempo_rit") != null)
            {
                try { vento_Tempo_rit = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_Tempo_rit").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_classe_rug") != null)
            {
                try { vento_classe_rug = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vento_classe_rug").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_classe_aperture") != null)
            {
                try { vento_classe_aperture = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vento_classe_aperture").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_ct") != null)
            {
                try { vento_ct = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_ct").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_cp") != null)
            {
                try { vento_cp = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_cp").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_cdinam") != null)
            {
                try { vento_cdinam = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_cdinam").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_coeff_attrito") != null)
            {
                try { vento_coeff_attrito = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vento_coeff_attrito").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_pressione") != null)
            {
                try { vento_pressione = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_pressione").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_pf") != null)
            {
                try { vento_pf = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_pf").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }

            // Parsed with true, unlike the other arrays, and takes whatever length the string
            // gives. xml_write stores only two values joined by one '|' with no trailing
            // separator.
            if (xN.Attributes.GetNamedItem("vento_cpe_falda") != null)
            {
                try 
                {
                    string vl = xN.Attributes.GetNamedItem("vento_cpe_falda").Value;
                    vento_cpe_falda = clFunctionsGen.Array_db_from_str(vl, new char[] { '|' }, true);
                }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_pressione_espl") != null)
            {
                try { vento_pressione_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_pressione_espl").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("vento_velocita") != null)
            {
                try { vento_velocita = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_velocita").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_velocita_rif_vb") != null)
            {
                try { vento_velocita_rif_vb = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_velocita_rif_vb").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_categoria_esposizione") != null)
            {
                try { vento_categoria_esposizione = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vento_categoria_esposizione").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }

            Xn2 = xN.SelectSingleNode("vento_condizioni");
            // Existing conditions are always discarded, even when the node is absent.
            vento_condizioni = new List<clVentoCondizione>();
            if (Xn2 != null)
            {
               
                // A child that fails to read is skipped with an optional message, and the
                // remaining conditions still load.
                foreach (XmlNode Xnp in Xn2.ChildNodes)
                {
                    try
                    {
                        clVentoCondizione cvt = new clVentoCondizione();
                        cvt.xml_read(Xnp);
                        vento_condizioni.Add(cvt);
                    }
                    catch (Exception excp)
                    {
                        if (opt_msg == 1)
                            MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                    }
                }
            }

            
            // The node name must match the element produced by clCoeffParziali.xml_write.
            Xn = xN.SelectSingleNode("coeffparziale");
            // CoeffParziali must already exist, and the constructor creates it. This call then
            // updates it in place.
            if (Xn != null)
                CoeffParziali.xml_read(Xn);

            if (xN.Attributes.GetNamedItem("freccia_rLwlim") != null)
            {
                try { freccia_rLwlim = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("freccia_rLwlim").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("delta_lim_pilastri") != null)
            {
                try { delta_lim_pilastri = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("delta_lim_pilastri").Value); }
                catch (Exception excp)
                {
                    if (opt_msg == 1)
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + excp.Message);
                }
            }
            // These three attributes are parsed without a try, so a malformed value throws out of
            // xml_read.
            if (xN.Attributes.GetNamedItem("ccsb") != null)
            {
                s = xN.Attributes.GetNamedItem("ccsb").Value;
                this.Calcola_classe_sisma_bonus = clFunctionsGen.func_converti_string_to_int(s);
            }
            if (xN.Attributes.GetNamedItem("sisvopt") != null)
            {
                s = xN.Attributes.GetNamedItem("sisvopt").Value;
                this.sisma_verticale_opt = clFunctionsGen.func_converti_string_to_int(s);
            }

            if (xN.Attributes.GetNamedItem("optRibLoc") != null)//2022.09.16
            {
                s = xN.Attributes.GetNamedItem("optRibLoc").Value;
                this.optRibLoc = clFunctionsGen.func_converti_string_to_int(s);
            }

           

        }
        /// <summary>
        /// The defaults give a usable NTC 2018 (Norma 2) setup: the four SL arrays are sized 4, Ss
        /// is sized 8, and MatrixParSis is 3 x 9 of zeros, so seismic lookups return zeros until a
        /// grid is loaded.
        /// </summary>
        public clParCalcolo()
        {
            Norma = 2;
            Norme = new string[] { "EC5", "DM 14/01/2008", "NTC 2018" };
            opt_BH_EAD = 1; //1 bloccante-corregge riquadro  2 aggiorna ngh e nghg 
            // Default site coordinates. They stay until a coordinate lookup succeeds or a loaded
            // file supplies others.
            latitudine = 41.9102251;
            longitudine = 12.4470326;

            // Default ag per limit state as fractions of g, increasing from SLO to SLC. Tcstar and
            // F0 below give the matching defaults for the same four states.
            AgSLO = 0.039;
            AgSLD = 0.047;
            AgSLV = 0.091;
            AgSLC = 0.108;
            // Calcola_param_sismici_da_Tr replaces this 1 with MatrixParSis[0, 8]. On the all-zero
            // default grid that gives 0 after the first lookup.
            Agmax = 1.000;
            Tcstar = new double[] { 0.25, 0.27, 0.32, 0.34 };
            F0 = new double[] { 2.54, 2.54, 2.72, 2.77 };
            // Ss starts as eight zeros and is filled only by calcola_Ss, which the constructor
            // does not call.
            Ss = new double[8];
            St_arrVal = new double[] { 1, 1.2, 1.2, 1.4 };
            Stati_limite_attiva = new int[] { 0, 1, 1, 0 };
            // Defaults 1/300 and 1/200. These differ from the 1/375 and 1/250 that xml_read
            // substitutes for a malformed or legacy list.
            Spostam_relativi = new double[] { 1.0 / 300, 1.0 / 200, 0, 0 };
            LC_arr = new string[] { "nuovo", "LC1", "LC2", "LC3" };

            optRibLoc = 1;
            classificazione_sismica = new clClassificazioneSismica();
            opt_genera_cmb_SLU_default = 1;

            duttilita_richiesta_unioni = 2;
            calcolo_sismico = 1;
            verifica_sisma_parallelo = 1;
            verifica_GR_opt = 2;
            verifica_GR_gRd = 1.30;
            verifica_GR_opt_rib = 1;
            verifica_dist_conn_pannello_opt = 1;
            beta_cicl_sism = 0.8;//sisma esist d abruzzo
            EAD_beff_rid = 0.75;
            verifica_pf_platform_opt = 2;
            verifica_cordoli_architravi_cerchiature_opt = 1;
            spostam_relativi_opt_rigidezza = new int[] { 1, 1, 1 };
            spettro = new clSpettro();
           
            klat_opt_connessioni = 1;

            // All rsl_* arrays start as zeros, so no override applies, even with tipo_dati 1,
            // until positive values are set.
            rsl_F0 = new double[4];
            rsl_Tcstar = new double[4];
            rsl_Tb = new double[4];
            rsl_Tc = new double[4];
            rsl_Td = new double[4];
            rsl_Ss = new double[4];
            _Tb = new double[4] { 0, 0, 0, 0 };
            _Tc = new double[4] { 0, 0, 0, 0 };
            _Td = new double[4] { 0, 0, 0, 0 };
            // q and q0 default to 5, so mi_7333 and mid cap at 21. q_sld 1 is also what xml_read
            // forces for non-positive stored values.
            St = 1.0; I = 1.0; q0 = 5.0; q = 5.0; q_sld = 1.0;  kr = 0.8; regH = 1; regPianta = 1;
            Xi = 5;
            sisma_ecc_acc = 0.05;//2022.04.09 
            sisma_ecc_acc_tipo = 1;
            classe_servizio = 1;
            freccia_rLwlim = 200;
            delta_lim_pilastri = 300;
            T1_c1 = 0.05;//edifici in acciaio T1_c1 = 0,085 
            // Vn 50 with Cluso 2 gives cu 1 and Vr 50, the reference life that the default Pvr
            // turns into return periods.
            Vn = 50;
            Cluso = 2;
            // Exceedance probabilities 81%, 63%, 10% and 5%. With VR 50 these give Tr 30, 50, 475
            // and 975.
            Pvr = new double[] { 81.0 / 100, 63.0 / 100, 10.0 / 100, 5.0 / 100 };
            _Tr = new double[] { 0, 0, 0, 0 };
            Tr_espl = new double[] { 0, 0, 0, 0 };
            Punti_INGV = new List<string[]>();
            // With T1_c1 0.05, T1rif -1 selects the height formula. Example: H 12 gives 0.05 *
            // 12^0.75 = 0.322.
            T1rif = -1;//-2 = 0.1*Nr-1; //-3=media
            //ANALISI PARAMETRIZZATE
            MatrixParSis = new double[3, 9];
            CatTerr = 2;
            MatrCombinazioni = new double[1, 1];
            //default neve vento
            MatrGammaCarichi = new double[2, 3] { { 1.3, 1.5, 1.5 }, { 1, 1, 1 } };
            //NEVE al KNT.........
            neve_auto = 1;
            // neve_zona is left at 0, so neve_calcola does nothing until a zone from 1 to 4 is
            // chosen, even though neve_auto is 1.
            neve_zona_elenco = new string[] { "non selezionata", "I Alpina", "I Mediterranea", "II", "III" };
            neve_esposizione_tipo = 1;
            neve_esposizione_tipi = new string[] { "non selezionata", "ventosa", "normale", "riparata" };
            neve_ct = 1;
            // A pitch of 15 lies in the flat range up to 30, which matches the default neve_cf of
            // 0.8.
            neve_alfa_falda = 15;
            neve_cf = 0.8;
            // Return period for the wind cr coefficient. 50 gives cr close to 1.0.
            vento_Tempo_rit = 50;
            vento_classi_rug = new string[] { "A", "B", "C", "D" };
            vento_classi_aperture = new string[] { "A", "B", "C" };
            vento_ct = 1.0;

            vento_cp = 1.0;
            vento_ca_2018 = 1;
            vento_vb_2018 = 1.0;
            vento_cdinam = 1.0;
            // Values use a comma decimal. vento_calcola passes them through kf_format_str_number
            // before parsing.
            vento_coeff_attrito_arr = new string[] { "0", "0,01", "0,02", "0,04" };
            vento_alfa_falda = 15;
            // Three entries, of which only the first two are saved. A reload replaces the array
            // with the parsed length.
            vento_cpe_falda = new double[] { -0.4, -0.4, 0 };
            // Three wall coefficients in the order windward, leeward and side, as set by
            // vento_calcola_cpe_default.
            vento_cpe_verticali = new double[] { 0.8, 0.30, 0.5 };
            // Negative ratio stored by default. vento_calcola_cpe_default uses its argument for
            // the wall coefficients, not this field.
            vento_rHD = -1;
            vento_categorie_esposizione = new string[] { "I", "II", "III", "IV", "V" };
            vento_carico = new clCarico();
            vento_condizioni = new List<clVentoCondizione>();
            // Created here because xml_write and xml_read both call its methods directly without a
            // null check.
            CoeffParziali = new clCoeffParziali();

        }
    }
}
