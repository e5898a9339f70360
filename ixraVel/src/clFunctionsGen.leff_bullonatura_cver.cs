/*
 * Computes bolted-plate effective lengths and bolt resistances, rotates a plate with its hole
 * layout, and runs interpolation, deflection, composite-stiffness and timber section checks. Most
 * results come back as fixed-slot double arrays, so callers read them by index.
 * piastra_calcola_Nrd_max_bullone calls func_calcola_leff_bullonatura and uses its slot 0 as
 * effective length and slot 10 as lever arm. func_calcola_leff_bullonatura calls
 * piastra_calcola_coeff_irrigidimento_alfa for position codes 2 and 3. The two methods ending in
 * "2" forward to the ref versions, and calcola_cver_presso_flessione must call
 * asta.inst_calcola_parametri before it reads the inst_ factors.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Runtime.InteropServices;  //direttiva per import di funzioni win


namespace ixraVel
{
#region class gen functions

    partial class clFunctionsGen
    {


        /// <summary>
        /// Returns 14 slots: [0] total length, [1] minimum of the single-bolt patterns [3..5], [2]
        /// minimum of the pair patterns [6..8], [10] mx, [11] and [12] bolt counts, [13] average
        /// per bolt; slot 9 stays zero.
        /// </summary>
        public static double[] leff_piastra_bullone_ala_esterna(double e, double ex, double mx, double p, int num_bulloni)
        {
            double[] coefficienti_calcolo = new double[0 + 14];
            // At most two bolts count as flange bolts and the rest as web bolts; with 5 bolts that
            // gives 2 and 3.
            int num_bulloni_in_ala = System.Math.Min(2, num_bulloni);
            int num_bulloni_in_anima = num_bulloni - num_bulloni_in_ala;
            // With no flange bolts the all-zero array is returned, which also keeps the average at
            // the end from dividing by num_bulloni = 0.
            if (num_bulloni_in_ala == 0)
            {
                return coefficienti_calcolo;
            }
            int index = 3;

            // circ. pura
            coefficienti_calcolo[index] = p;
            // With p = 100, mx = 30, ex = 40 the three single-bolt values are 100, 170 and 188.5,
            // so slot 1 becomes 100.
            coefficienti_calcolo[index + 1] = 4 * mx + 1.25 * ex;
            coefficienti_calcolo[index + 2] = 2 * System.Math.PI * mx;

            // circ. due bulloni nn confinati riinf bordo
            index = 6;
            // With the same inputs the pair values are 135, 170 and 188.5, so slot 2 becomes 135.
            coefficienti_calcolo[index] = (0.50 * p) + (2 * mx) + (0.625 * ex);
            coefficienti_calcolo[index + 1] = (4 * mx) + (1.25 * ex);
            coefficienti_calcolo[index + 2] = 2 * System.Math.PI * mx;
            coefficienti_calcolo[10] = mx;

            // Two chained Min calls keep the smallest of three patterns; the same is done for slot
            // 2.
            coefficienti_calcolo[1] = System.Math.Min(coefficienti_calcolo[3], coefficienti_calcolo[4]);
            coefficienti_calcolo[1] = System.Math.Min(coefficienti_calcolo[1], coefficienti_calcolo[5]);
            coefficienti_calcolo[2] = System.Math.Min(coefficienti_calcolo[6], coefficienti_calcolo[7]);
            coefficienti_calcolo[2] = System.Math.Min(coefficienti_calcolo[2], coefficienti_calcolo[8]);

            // Flange bolts take the pair length and web bolts the single length; 5 bolts with the
            // example values give 2·135 + 3·100 = 570, and slot 13 = 114.
            double leff_contrib_ala = (num_bulloni_in_ala * coefficienti_calcolo[2]) + (num_bulloni_in_anima * coefficienti_calcolo[1]);
            coefficienti_calcolo[0] = leff_contrib_ala;
            coefficienti_calcolo[11] = num_bulloni_in_ala;
            coefficienti_calcolo[12] = num_bulloni_in_anima;
            coefficienti_calcolo[13] = (leff_contrib_ala) / num_bulloni;

            return coefficienti_calcolo;
        }


        /// <summary>
        /// Returns 11 slots: [1] from the first switch, [2] from the second, [0] the smaller of the
        /// two, [10] the lever arm that the bolt resistance divides by; slots 3 to 9 keep
        /// intermediate patterns and stay zero where a case writes nothing.
        /// </summary>
        public static double[] func_calcola_leff_bullonatura(double e, double ex, double mx,
                                                double w, double bp, double bp_a, double m_ala_int,
                                                double m_nerv, double m_anima, int num_bulloni, int opt_posizione)
        {
            double delta_bullone_ala_esterna; double alfa; double PI = System.Math.PI;
            double[] leff = new double[0 + 11]; int index = 0;
            double me = m_ala_int;
            double m = m_nerv; double m2 = m_anima;

            double alfa_opt;
            double[] vett_coeff;
            // Slots 0 to 2 are reserved for results. Every first-switch case leaves index at 6, so
            // the second switch writes from slot 6 and never reaches slot 10.
            index = 3;
            //'ev anche a+b<=p + irrigidimenti

            switch (opt_posizione)
            {
                // Codes 2 and 3 use a plain circular pattern around the web or stiffener distance,
                // which also becomes the lever arm.
                case 2://'anima           
                    leff[index] = 2 * PI * m2; index += 1;
                    leff[1] = 2 * PI * m2;
                    index += 1;
                    index += 1;
                    leff[10] = m2;
                    break;
                case 3://'nervatura          
                    leff[index] = 2 * PI * m; index += 1;
                    leff[1] = 2 * PI * m;
                    leff[10] = m;
                    index += 1;
                    index += 1;
                    break;
                case 4://   'confinata tra 2 irrgidimenti
                    // Slot 3 shows 2·w, but slot 1 takes 2·π·m, and the lever arm is w/4.
                    leff[index] = 2 * w; index += 1;
                    leff[1] = 2 * PI * m;
                    leff[10] = (w / 4);
                    index += 1;
                    index += 1;
                    break;
                case 5: //'sovrapposta al sup nervo superiore
                    leff[index] = 2 * mx; index += 1;
                    leff[1] = 2 * mx;
                    leff[10] = mx;
                    index += 1;
                    index += 1;
                    break;
                default:
                    //'ala priva di irrigidimenti 
                    leff[index] = 2 * PI * mx; index += 1;//'circonferenza C.
                    // With mx = 30, w = 100, e = 40 the three patterns are 188.5, 194.2 and 174.2,
                    // so slot 1 becomes 174.2.
                    leff[index] = (PI * mx + w); index += 1;//'2 mezze circ +plsstra limite orizz C.
                    leff[index] = (PI * mx + (2 * e)); index += 1;//'2 semi-circ + piastra limite vert  C.
                    leff[10] = mx;
                    leff[1] = System.Math.Min(leff[3], leff[4]); leff[1] = System.Math.Min(leff[1], leff[5]);//  'contributo ala     
                    break;

            }


            // ACCOPPIAMENTO  //'confine xxx con e

            switch (opt_posizione)
            {

                case 2://'anima
                    // alfa is interpolated from the web distance, the inner flange distance and e.
                    // Slot 6 only records alfa·m2, while slot 2 uses 4·m2 + 1.25·e.
                    vett_coeff = piastra_calcola_coeff_irrigidimento_alfa(m2, me, e);
                    alfa_opt = vett_coeff[0];
                    delta_bullone_ala_esterna = alfa_opt * m2;

                    leff[index] = delta_bullone_ala_esterna; index += 1;
                    leff[2] = ((4 * m2) + (1.25 * e));

                    index += 1;
                    index += 1;
                    index += 1;
                    break;

                case 3://'nervatura
                    vett_coeff = piastra_calcola_coeff_irrigidimento_alfa(m, mx, e);
                    alfa_opt = vett_coeff[0];
                    // The interpolated pattern is reduced by the half-pair length and increased by
                    // ex; alfa = 5, m = 30, e = 40, ex = 40 gives 150 − 85 + 40 = 105, used for
                    // both slot 6 and slot 2.
                    delta_bullone_ala_esterna = (alfa_opt * m) - (2 * m + 0.625 * e) + ex;


                    leff[index] = delta_bullone_ala_esterna; index += 1;
                    leff[2] = delta_bullone_ala_esterna;

                    index += 1;
                    index += 1;
                    index += 1;
                    break;

                case 4://'confinata tra 2 irrgidimenti
                    // Code 4 rewrites slot 10 with the same w/4 that the first switch already
                    // stored.
                    leff[index] = 2 * w; index += 1;
                    leff[2] = 2 * PI * m;

                    leff[10] = (w / 4);
                    index += 1;
                    index += 1;
                    index += 1;
                    break;

                case 5://'sovrapposta al sup nervo superiore
                    leff[index] = 2 * mx; index += 1;
                    leff[2] = 2 * mx;

                    leff[10] = mx;
                    index += 1;
                    index += 1;
                    index += 1;
                    break;

                default:
                    leff[index] = (4 * mx + (1.25 * ex)); index += 1;//'bulloni contigui stessa fila
                    leff[index] = (2 * mx + (0.625 * ex) + e); index += 1;//'2 semi-circ + incrocio sul nerv superiore D.
                    // The pitch is bp, or bp_a when that is positive and smaller, shared by at
                    // least two bolts: bp = 300 with 4 bolts gives 75, with 1 bolt it gives 150.
                    alfa = bp; if (bp_a > 0) alfa = System.Math.Min(bp_a, alfa);
                    alfa = alfa / System.Math.Max(2, num_bulloni);
                    leff[index] = (alfa); index += 1;//' A cavallo del passo, se bulloni sono 2 C. 'AA
                    leff[index] = (2 * mx + (0.625 * ex) + (w / 2)); index += 1;//'Incrocio sotto nerv superiore 

                    // Slot 2 ends as the smallest of the four patterns in slots 6 to 9.
                    leff[2] = System.Math.Min(leff[6], leff[7]);//'aggiorna contrib. anima
                    leff[2] = System.Math.Min(leff[2], leff[8]); leff[2] = System.Math.Min(leff[2], leff[9]);//'aggiorna contrib. anima
                    break;

            }


            //'sceglie prevalenza
            leff[0] = System.Math.Min(leff[1], leff[2]);

            // Slot 0 holds the smaller of the flange and web contributions.
            return leff;
        }


        /// <summary>
        /// Resistance per bolt is effective length × unit plate moment / lever arm: leff = 174.2,
        /// Mrd_unit = 500, mx = 30 give 87100 and 2903.3. It returns resistance, leff·Mrd, leff,
        /// lever arm and Mrd_unit in that order.
        /// </summary>
        public static double[] piastra_calcola_Nrd_max_bullone(clPiastra piastra, double e, double ex, double mx,
                                                    double w, double bp, double bp_a, double m_ala_int,
                                                    double m_nerv, double m_anima, int num_bulloni, int opt_posizione)
        {
            double Nrd_max_bullone = 0; double mrd;

            double[] vett_leff = func_calcola_leff_bullonatura(e, ex, mx, w, bp, bp_a, m_ala_int, m_nerv, m_anima,
                num_bulloni, opt_posizione);

            mrd = piastra.Mrd_unit;
            double leff_calcolo = vett_leff[0];
            double mx_calcolo = vett_leff[10];

            double mrdlef = leff_calcolo * mrd;

            Nrd_max_bullone = 1.00 * mrdlef / mx_calcolo;
            // A zero effective length forces zero, which also replaces the NaN from 0/0 when the
            // lever arm is zero too.
            if (leff_calcolo == 0) Nrd_max_bullone = 0;

            return new double[] { Nrd_max_bullone, mrdlef, leff_calcolo, mx_calcolo, mrd };
        }




        //restituisce piastra ruotata da orizzontale
        public static clPiastra piastra_get_rotated(clPiastra piastra_orig, int ivert_orig_new)
        {

            // A null plate gives null, and a code outside 1..3 returns the same instance rather
            // than a new plate.
            if (piastra_orig == null)
            {
                return null;
            }

            if (ivert_orig_new < 1 || ivert_orig_new > 3)
            {
                return piastra_orig;
            }

            // Width and height swap, and thickness and steel carry over.
            clPiastra piastra_new = new clPiastra();
            piastra_new.b = piastra_orig.h;
            piastra_new.h = piastra_orig.b;
            piastra_new.s = piastra_orig.s;
            piastra_new.acciaio.copia_da_acciaio(piastra_orig.acciaio);  //copia direttamente i riferimenti senna + reset classe


            double nuova_ascissa = 0;
            double nuova_ordinata = 0;

            clForatura foraturanew; clForo foronew;
            clForatura forat;
            // Null drilling groups are skipped; every hole of the other groups gets new
            // coordinates.
            for (int index_forat = 0; index_forat < piastra_orig.Forature.Count; index_forat++)
            {

                forat = piastra_orig.Forature[index_forat];
                if (forat != null)
                {
                    foraturanew = new clForatura();
                    foraturanew.numero = forat.numero;
                    foraturanew.copia_da_foratura(ref forat, false, 0);
                    piastra_new.Forature.Add(foraturanew);  //aggiunge forature

                    foreach (clForo fororesult in forat.Fori)  //aggiunge fori
                    {
                        foronew = new clForo();
                        foronew.d = fororesult.d; foronew.numero = fororesult.numero;
                        foronew.tag = fororesult.tag;

                        // The new x comes from the old y; except for code 3 it is mirrored against
                        // the new width. With b_new = 200 and y = 50 the new x is 150.
                        nuova_ascissa = piastra_new.b - fororesult.Pin[1];
                        if (ivert_orig_new == 3)
                        {
                            nuova_ascissa = fororesult.Pin[1];
                        }
                        // The new y comes from the old x; except for code 1 it is mirrored against
                        // the new height.
                        nuova_ordinata = piastra_new.h - fororesult.Pin[0];
                        if (ivert_orig_new == 1)
                        {
                            nuova_ordinata = fororesult.Pin[0];
                        }
                        // A plate of b = 300, h = 200 becomes b = 200, h = 300, and a hole at (50,
                        // 80) maps to (120, 50) for code 1, (120, 250) for code 2 and (80, 250)
                        // for code 3.
                        foronew.Pin = new double[] { nuova_ascissa, nuova_ordinata };

                        foraturanew.Fori.Add(foronew);

                    }


                }  //chiusa if    

            }


            return piastra_new;
        }



        /// <summary>
        /// Scans alfa from 4.45 towards 8 in steps of 0.1 and keeps the value whose curve value gg
        /// lies closest to beta. It returns that alfa and the difference computed at the last
        /// scanned step.
        /// </summary>
        public static double[] piastra_calcola_coeff_irrigidimento_alfa(double m, double m2, double e)
        {
            /*  alfa calcolato per interpolazione					   */
            
            double alfa = 0; 
            double alfa_bb_mono = 999; 
            double diff = 0; 
            double diff_old = 999;
            double cc_min = 0.1; 

            // m = 30 and e = 40 give beta = 0.4286; beta2 uses the second distance over the same m
            // + e.
            double beta = m / (m + e);//'a/a+b
            double beta2 = m2 / (m + e);//'a/a+b

            double alfaok = 4.45;

            alfa = 4.45;
            // Adding 0.1 from 4.45 gives about 36 values, the last near 7.95.
            while (alfa <= 8)
            {

                // At alfa = 4.45, rapp = 0.735 and beta_alfa = 1.636.
                double rapp = 1.25 / (alfa - 2.75);
                double beta_alfa = alfa * rapp / 2;
                double beta2_alfa = (beta_alfa - beta2) / beta_alfa;
                double dd = 0.185 * System.Math.Pow(alfa, 1.785);
                // When beta2 exceeds beta_alfa the base is negative, and Math.Pow with a
                // fractional exponent gives NaN; the NaN difference then fails the comparison and
                // that alfa is never chosen.
                double nn = System.Math.Pow(beta2_alfa, dd);
                double gg = rapp + (1 - rapp) * nn;

                if (alfa_bb_mono == 999)
                {
                    alfa_bb_mono = beta - gg;
                }
                diff = beta - gg;

                // The strict comparison keeps the earlier, smaller alfa on ties, and 4.45 remains
                // if no step qualifies.
                if (System.Math.Abs(diff) < diff_old)
                {
                    diff_old = System.Math.Abs(diff);
                    alfaok = alfa;
                }
                alfa = alfa + cc_min;

            }
            alfa = alfaok;



            return new double[] { alfa, diff };
        }

        /// <summary>
        /// Returns 0 when Em or Jx is not positive. It returns the bare bending coefficient when A,
        /// Gm or L is missing, and otherwise the ratio of bending plus shear deflection to bending
        /// alone.
        /// </summary>
        public static double fattore_deformabilita_equivalente_L4_freccia(double L_mm, double Em, double Gm, double Jx, double A, int opt_def_taglio, int opt_mensola)
        {

            //'calcolo 5/384 vero
            if (Em <= 0)
            {
                return 0;
            }
            if (Jx <= 0)
            {
                return 0;
            }
            double f5_384_vero = (5.0 / (384.0 * Em * Jx));
            if (opt_mensola == 1)
            {
                // For a cantilever the 5/384 coefficient becomes 5/40, that is 1/8.
                f5_384_vero = f5_384_vero * 384 / 40; //'fondamentale
            }
            if (A <= 0 || Gm <= 0)
            {
                return f5_384_vero;
            }
            if (L_mm <= 0)
            {
                return f5_384_vero;
            }
            //'calcolo cerniera
            //'stima a Y unitaria con termine taglio
            double a_taglio_vero = 6.0 / (5.0 * 8.0 * Gm * A);
            double c_flesso = f5_384_vero * System.Math.Pow(L_mm, 4) + (a_taglio_vero) * System.Math.Pow(L_mm, 2);
            double deformabilita_vera_reale = c_flesso / System.Math.Pow(L_mm, 4);
            // Em = 10000, Jx = 1e8, Gm = 600, A = 1e4, L = 4000 give 1 + 2.5e-8/2.083e-7 = 1.12.
            double coeff_ratio_deformazione = deformabilita_vera_reale / f5_384_vero;
            if (f5_384_vero <= 0)
            {
                return 1;
            }
            // Ratios above 2 or below 1 return 1, not the nearest bound.
            if (coeff_ratio_deformazione > 2)
            {
                return 1;
            }
            if (coeff_ratio_deformazione < 1)
            {
                return 1;
            }
            return coeff_ratio_deformazione;

        }



        /// <summary>
        /// Effective bending stiffness of the member joined to a second rectangular layer b2 × h2,
        /// using a connection efficiency gamma. The member uses its own b, h and the E005 modulus
        /// of its timber.
        /// </summary>
        public static double EI_eff(ref clTrave asta, double L, double E2, double b2, double h2, double kser, double s_conn_mm, bool bsimm)
        {

            double EI_eff = 0;

            double A1 = (asta.b * asta.h);  //'sezione non unitaria
            double E1 = asta.legno.E005;
            double J1_rett = asta.b * System.Math.Pow(asta.h, 3) / 12.0;  //'sezione rett non unitaria
            double J1_rett_E1 = E1 * J1_rett;


            double J2_rett = b2 * System.Math.Pow(h2, 3) / 12.0;  //'sezione rett non unitaria
            double A2 = b2 * h2;
            double h0 = asta.h / 2 + h2 / 2;

            // E2 = 10000, b2·h2 = 5000, spacing 200, kser = 5000, L = 4000 give 9.87e10 over 8e10,
            // so gamma = 0.448.
            double gamma_num = System.Math.Pow(System.Math.PI, 2) * E2 * A2 * s_conn_mm;
            double gamma_den = kser * L * L;
            double gamma_coeff = System.Math.Pow(1 + gamma_num / gamma_den, -1);
            // A zero denominator sets gamma to 0, avoiding the NaN that 0/0 would give, so the
            // second layer adds only its own E2·J2.
            if (gamma_den == 0) gamma_coeff = 0;
            // h0 is split in proportion to the axial stiffnesses; with gamma = 0, as1 = h0 and e1
            // = 0.
            double as1 = E1 * A1 * h0 / (gamma_coeff * E2 * A2 + E1 * A1);
            double e1 = h0 - as1;
            // In the symmetric case e1 = 0 and as1 = h0. The extra term below makes E2·J2 appear
            // twice plus gamma·E2·J2.
            if (bsimm)
            {
                e1 = 0;
                as1 = h0;  //'braccio coppia limite (con cx=ex interna=0 !!)
            }
            EI_eff = J1_rett_E1 + (E2 * J2_rett + E1 * A1 * e1 * e1 + gamma_coeff * E2 * A2 * as1 * as1);
            if (bsimm)
            {
                EI_eff = EI_eff + (gamma_coeff * E2 * J2_rett + E2 * J2_rett);  //'b2 braccio 0; a2 0->
            }

            return EI_eff;
        }

        //normali - momento resistente - sezione unitaria
        public static double Mrd_sezione_rett_Nmm(double b_mm, double h_mm, double ft_Nmm2, double N_N)
        {
            // Resisting moment is (|ft| − |N|/A)·J/(h/2), floored at zero: 100 × 200 mm, ft = 20,
            // N = 100000 give (20 − 5)·6.667e7/100 = 1e7 N·mm.
            double Mrd_Nm_unit = 0;
            double b = b_mm;  //'è già in mm !!
            double h = h_mm;
            double Ax = b * h;
            double Jx = b * h * h * h / 12;
            if (b < 0 || h < 0)
            {
                // A negative b or h switches to a circular section that uses −b as the radius.
                Ax = System.Math.PI * System.Math.Pow(-b, 2);
                Jx = System.Math.PI * System.Math.Pow(-b, 4) / 4;  //circolare	
            }
             
            double sigma_x_diretta_x_nord = System.Math.Abs(N_N) / Ax;
            double frattura_fless_sola_plt = System.Math.Abs(ft_Nmm2) - System.Math.Abs(sigma_x_diretta_x_nord);
            if (frattura_fless_sola_plt < 0)
                frattura_fless_sola_plt = 0;
            Mrd_Nm_unit = frattura_fless_sola_plt * Jx / (0.5 * h);

            return Mrd_Nm_unit;


        }


        //asta DA VERIFICA PRESS.INFLESSA in classe 1 EC5-1.1 4.4.2 (1)
        //ritorna i coefficienti di verifica buckl Km
        public static double[] calcola_cver_presso_flessione(ref clTrave asta, 
                                        double Mx_Nm, double My_Nm, double N_N,
                                        double kmod, double gm, int norma) {

            // Slots: [0] governing value, [1] and [2] the two interaction checks, [3..5] axial and
            // bending stresses, [6..8] the Km and Kc factors used, [9..11] strengths; [12..14]
            // stay zero.
            double[] ret_res_safe = new double[15];

            double verCpresso = 999; double verCflex = 999;
            double b = asta.b;
            double h = asta.h;
            double Ax = b * h;
            double Jx = b * h * h * h / 12;
            double Jy = h * b * b * b / 12;
            // A negative b or h makes the section circular with radius −b, and Jy then equals Jx.
            if (b < 0 || h < 0)
            {
                Ax = System.Math.PI * System.Math.Pow(-b, 2);
                Jx = System.Math.PI * System.Math.Pow(-b, 4) / 4;  //circolare
                Jy = Jx;
            }

            //'xlam
            if (asta.tipo == 2)
            {
                // Type 2 takes Jx and Ax from the layered section; Jy keeps the rectangle value.
                if (asta.SezXlam != null)
                {
                    Jx = asta.SezXlam.Jx;
                    Ax = asta.SezXlam.Ax;  //'
                }
            }



            if (asta.tag == "test")
            {
                Jx = 1 * Jx;
            }

            //'centro - fless+comp EC5-1.1 6.3.2 (6.11)-(6.12)
            double sigma_x_flessionale_x_nord = 1000.0 * System.Math.Abs(Mx_Nm) * 0.5 * h / Jx;
            // Moments in N·m are scaled by 1000 to N·mm before dividing by the section modulus.
            double sigma_x_flessionale_y_nord = 1000.0 * System.Math.Abs(My_Nm) * 0.5 * b / Jy;  //'proietta con X unitaria
            double sigma_x_diretta_x_nord = System.Math.Abs(N_N) / Ax;


            //'VERIFICA Kcrit * FC
            double kcrit = 1.0;
            // An FC above 1 divides every design strength in this check.
            if (asta.FC > 1)
                kcrit = asta.FC;


            double ss_x_kmod_gm_1x_d = asta.legno.fc0k * kmod / (gm * kcrit);
            //'defomabilita azioni esterne
            double kh = asta.kh;
            // Tension uses kh·ft0k; compression and N = 0 use fc0k.
            if (N_N > 0)   //'facciamo trazione
                ss_x_kmod_gm_1x_d = kh * asta.legno.ft0k * kmod / (gm * kcrit);
            else  //'facciamo compressione
                ss_x_kmod_gm_1x_d = asta.legno.fc0k * kmod / (gm * kcrit);
            // The design bending strength includes kh; ss_flexx_k is only reported, scaled by ksys
            // for layered sections.
            double ss_x_kmod_gm_1x_k = kh * asta.legno.fmk * kmod / (gm * kcrit);
            double ss_flexx_k = asta.legno.fmk;
            if (asta.tipo == 2 && asta.SezXlam != null && asta.SezXlam.ksys > 0)
            {
                ss_x_kmod_gm_1x_k = asta.SezXlam.ksys * ss_x_kmod_gm_1x_k;
                ss_flexx_k = asta.SezXlam.ksys * ss_flexx_k;
            }

            // The weaker-axis bending term is weighted 0.7 for rectangles and 1 for circles.
            double alfa_bb = 0.7;
            if (asta.b < 0 || asta.h < 0) alfa_bb = 1;


            // Must run before the inst_ factors are read, which would otherwise hold earlier
            // values.
            asta.inst_calcola_parametri();
            double Kmx_vp = asta.inst_Kmx;
            double Kmy_vp = asta.inst_Kmy;
            double Kcx = asta.inst_Kcx;
            double Kcy = asta.inst_Kcy;
            // Later lines override earlier ones: with no Mx only Kcy applies, with no My only Kcx,
            // and any tension sets 1. When both moments are zero, Kcx wins.
            double Kcmin_vp = System.Math.Min(Kcx, Kcy);
            if (Mx_Nm == 0){  Kcmin_vp = Kcy; }
            if (My_Nm == 0) { Kcmin_vp = Kcx; }
            if (N_N > 0) { Kcmin_vp = 1; }

            if (asta.tipo == 2 && asta.SezXlam != null)
            {
                // Layered sections drop the bending reduction factors.
                Kmx_vp = 1; Kmy_vp = 1;
            }

            //'verifica npfless + nptags convenzionali
           
            double ctr_np = sigma_x_diretta_x_nord / (Kcmin_vp * ss_x_kmod_gm_1x_d);
            double ctr_fx = sigma_x_flessionale_x_nord / (Kmx_vp * ss_x_kmod_gm_1x_k);//'flessione lavoro y
            double ctr_fy = sigma_x_flessionale_y_nord / (Kmy_vp * ss_x_kmod_gm_1x_k);

            // ctr_np = 0.5, ctr_fx = 0.3, ctr_fy = 0.2 give 0.94 and 0.91 in tension. In
            // compression the squared axial term gives 0.69 and 0.66, so slot 0 = 0.69.
            verCflex = ctr_np + ctr_fx + alfa_bb * ctr_fy;
            verCpresso = ctr_np + alfa_bb * ctr_fx + ctr_fy;
            if (N_N < 0)  //'trattasi di pressione
            {
                verCflex = (ctr_np * ctr_np) + ctr_fx + alfa_bb * ctr_fy;
                verCpresso = (ctr_np * ctr_np) + alfa_bb * ctr_fx + ctr_fy;

            }
            double vert = System.Math.Max(verCflex, verCpresso);

            ret_res_safe[0] = vert;  
            ret_res_safe[1] = verCflex;
            ret_res_safe[2] = verCpresso;
            ret_res_safe[3] = sigma_x_diretta_x_nord;
            ret_res_safe[4] = sigma_x_flessionale_x_nord;
            ret_res_safe[5] = sigma_x_flessionale_y_nord;

            ret_res_safe[6] = Kmx_vp;
            ret_res_safe[7] = Kmy_vp;
            ret_res_safe[8] = Kcmin_vp;
            ret_res_safe[9] = ss_x_kmod_gm_1x_k;
            ret_res_safe[10] = ss_x_kmod_gm_1x_d;
            ret_res_safe[11] = ss_flexx_k;



            if (ret_res_safe[0] > 1)
                verCflex = 1 * verCflex;
            return ret_res_safe;

        }

        /// <summary>
        /// Forwards to the ref overload through its own parameter, so the caller's variable cannot
        /// be rebound by the call.
        /// </summary>
        public static double[] calcola_cver_presso_flessione2(clTrave asta,
                                        double Mx_Nm, double My_Nm, double N_N,
                                        double kmod, double gm, int norma) {


            return calcola_cver_presso_flessione(ref asta, 
                Mx_Nm, My_Nm, N_N, kmod, gm,  norma);

        }




        /// <summary>
        /// For non-glued-laminated timber the width is reduced to 0.67·b: b = 100, h = 200, fvk = 4
        /// give 4·13400/1.5 = 35733.
        /// </summary>
        public static double asta_legno_Vrk(clMaterialeLegno legno, double b, double h)
        {

            if (legno == null)
                return 0;
            double A = b;
            if (!legno.is_lamellare())
            {
                A = 0.67 * b;
            }
            double Ax = A * h;
            // A negative h or b is used here as a diameter, and b overrides h. Circles use a
            // factor of 1 instead of 1.5.
            if (h < 0)
                Ax = System.Math.PI * h * h / 4;
            if (b < 0)
                Ax = System.Math.PI * A * A / 4;

            double gm = 1.5;
            if (b < 0 || h < 0)
                gm = 1;

            double Vrk = legno.fvk * Ax / gm;

            return Vrk;



        }


        public static double asta_legno_Mrkx(clMaterialeLegno legno, double b, double h)
        {
            if (legno == null)
                return 0;
            // A non-positive b·h returns zero; otherwise Mrk = fmk·b·h²/6.
            if (b * h <= 0) return 0;

            double Mrk = legno.fmk * h * h * b / 6;

            return Mrk;

        }


        public static double Vmax_from_Mrk(double Mrk, double L)
        {
            if (L <= 0) return 0;
            // Mrk = 1e7 over L = 4000 gives 5000.
            double Vrk = 2*Mrk/L;
            return Vrk;
        }
        

        //'asta DA VERIFICA  taglio EC5-1.1 6.1.7 (6.60)-(6)- solo gewometria e materiali
        //'ritorna i coefficienti di verifica ctr
        public static double[] calcola_cver_tag_tors(ref clTrave asta, double Vx_N, double Vy_N, double Mt_Nm, 
                                    double kmod, double gm, int norma) {

            // Slots: [0] governing value, [1] shear, [2] torsion, [3] combined, [4] kcr, [5] Jo,
            // [6] and [7] stresses, [8] design strength, [9] a resistance scaled by 1/1000, [10]
            // fvk; [11..14] stay zero.
            double[] ret_res_safe = new double[15];


            //'resistenza vince *FC
            //'(come su gamma inverso a tutte le azoni !!)
            double Kcrit = 1.0;
            if (asta.FC > 1)
                Kcrit = asta.FC;

            double ss_x_kmod_gm_1x_d_tau = asta.legno.fvk * kmod / (gm * Kcrit);

            double b = asta.b;  //'havamo io visione dorsale
            double h = asta.h;
            // Negative dimensions are diameters, and a negative b overrides a negative h.
            double Ax = b * h;
            if (h < 0)
                Ax = System.Math.PI * h * h / 4;
            if (b < 0)
                Ax = System.Math.PI * b * b / 4;

            // Mean shear stress is raised by 1.5 for rectangles and left unchanged for circles.
            double fsd_len_ratio = 1.5; //'forfait semplificativo EC5 1-1
            if (asta.b < 0 || asta.h < 0) fsd_len_ratio = 1;

            double sigma_x_diretta_x = (((fsd_len_ratio) * System.Math.Abs(Vx_N)) / Ax);  //'ok
            double sigma_x_diretta_y = (((fsd_len_ratio) * System.Math.Abs(Vy_N)) / Ax);  //'ok

            // Both shear components combine as a resultant before the check.
            double sigma_x_tag_nord = (((fsd_len_ratio) * System.Math.Sqrt((Vx_N * Vx_N) + (Vy_N * Vy_N))) / Ax);  //'ok
            // h/b = 2 gives 1.3, capped at 2; circles use 1.2.
            double kcr = System.Math.Min(2.0, 1 + (0.15) * (h / b));
            if (asta.b < 0 || asta.h < 0) { kcr = 1.2; }
            // b = 100 and h = 200 give Cc = 3.9 and Jo = 5.128e7, so torsional stress =
            // 1000·Mt·100/Jo.
            double Cc = 3 * (1 + (0.6 * b / h));
            double Jo = (Math.Pow(b,3) * h / Cc);  //'e.c5-1.1 6.55 + est
            double sigma_x_tors_nord = (1000.0 * System.Math.Abs(Mt_Nm) * b / (Jo));  //'ok

            double fvk = asta.legno.fvk;
            // Layered sections skip torsion and take the strength from frk, or from 2·ft90k when
            // frk is zero.
            if (asta.tipo == 2 && asta.SezXlam != null)
            {
                sigma_x_tors_nord = 0;
                kcr = 1;
                asta.SezXlam.tau_max((Vy_N / 1000), 1);
                asta.SezXlam.tau_max((Vy_N / 1000), 0);
                fvk = asta.legno.frk; if (fvk == 0) { fvk = 2 * asta.legno.ft90k; }//'fratura perp. ortog           
                ss_x_kmod_gm_1x_d_tau = fvk * kmod / (gm * Kcrit);
            }
            double ctau = sigma_x_tag_nord / ss_x_kmod_gm_1x_d_tau;

            double ctor = sigma_x_tors_nord / (kcr * ss_x_kmod_gm_1x_d_tau);
            ret_res_safe[1] = ctau;
            ret_res_safe[2] = ctor;
            // Slot 3 starts as ctau because it is still zero; with both stresses present it
            // becomes ctor + ctau², so 0.6 and 0.3 give 0.66.
            ret_res_safe[3] = System.Math.Max(ret_res_safe[1], ret_res_safe[3]);
            if (sigma_x_tors_nord != 0 && sigma_x_tag_nord != 0)
                ret_res_safe[3] = ret_res_safe[2] + (ret_res_safe[1] * ret_res_safe[1]);
            ret_res_safe[0] = System.Math.Max(ret_res_safe[1], System.Math.Max(ret_res_safe[2], ret_res_safe[3]));

            ret_res_safe[4] = kcr;
            ret_res_safe[5] = Jo;
            ret_res_safe[6] = sigma_x_tag_nord;
            ret_res_safe[7] = sigma_x_tors_nord;
            ret_res_safe[8] = ss_x_kmod_gm_1x_d_tau;
            ret_res_safe[10] = fvk;


            //'fratura taglio       
            Cc = asta.legno.fvk * Ax / (1000.0 * fsd_len_ratio);
            ret_res_safe[9] = Cc * kmod / (gm * Kcrit);//'resist 


            return ret_res_safe;


        }



        /// <summary>
        /// Forwards to the ref overload through its own parameter copy.
        /// </summary>
        public static double[] calcola_cver_tag_tors2(clTrave asta,
                                    double Vx_N, double Vy_N, double Mt_Nm,
                                    double kmod, double gm, int norma) {


            return calcola_cver_tag_tors(ref asta, Vx_N, Vy_N, Mt_Nm, kmod, gm, norma);

        
        }




    }



#endregion











}
