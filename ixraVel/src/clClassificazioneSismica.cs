using System;
using System.Collections.Generic;
using System.Linq;

namespace ixraVel
{
    /// <summary>
    /// Seismic risk class: derives the PAM and IS-V indices and their letter classes from the
    /// structure's safety coefficients and the site hazard.
    /// </summary>
    public class clClassificazioneSismica
    {

        public int numero = 1;
        
        /// <summary>
        /// Report lines filled by verifiche_calcola_classe_sismica. They are cleared at every call,
        /// even when it returns false.
        /// </summary>
        public List<string> commenti = new List<string>();



        //parametri intermedi per la classificazione sismica CG 8.3
        public double lamda_SLR = 0;
        public double lamda_SLC = 0;
        public double lamda_SLV = 0;
        public double lamda_SLD = 0;
        public double lamda_SLO = 0;
        public double lamda_SLID = 0;

        public double CR_SLR = 0; //probabilita di superamento in occorrenza dell'evento
        public double CR_SLC = 0; //probabilita di superamento in occorrenza dell'evento
        public double CR_SLV = 0; //probabilita di superamento in occorrenza dell'evento
        public double CR_SLD = 0; //probabilita di superamento in occorrenza dell'evento
        public double CR_SLO = 0; //probabilita di superamento in occorrenza dell'evento
        public double CR_SLID = 0; //probabilita di superamento in occorrenza dell'evento

        //accelerazioni a TR 
        public double PGA_SLV = 0;
        public double PGA_SLD = 0;
        public double Tr_SLV = 0; //tempo di ritorno in funzione di PGQ SLV
        public double Tr_SLD = 0; //tempo di ritorno in funzione di PGQ SLD

        //parametro PAM indicatore pericolosità (CG 8.3.4.1)
        public double PAM = 0;
        //Indice di sicurezza verifica (CG 8.3.4.2)
        public double Isv = 0;


        //classi classificazione bonus sismico
        public int sismabonus_classe_RS = 100; //classe di sicurezza secondo risposta spettrale  CG C8.7.1.1
        public int sismabonus_classe_PAM = 100; //classe di pericolosità secondo PAM   CG C8.7.1.2
        //risultato finale (diverso dal prodotto delle due classi)
        public int sismabonus_classe = 100;  // CG C8.7.1.4

        public string classe_sisma_bonus_ISV(int classe)
        {

//     0 : " A+ " if(IS-V > 1)
//     1 : " A "  if(0.8 <= IS-V < 1)
//     2 : " B "  if(0.6 <= IS-V < 0.8)
//     3 : " C "  if(0.45 <= IS-V < 0.6)
//     4 : " D "  if(0.3 <= IS-V < 0.45)
//     5 : " E "  if(0.15 <= IS-V < 0.3)
//     6 : " F "  if(IS-V < 0.15)
            string[] strclassi = new string[] { "A+", "A", "B", "C", "D", "E", "F" };
            string strout = "N/A";
            // Passing -1 selects the stored class. Any other value outside 0..6 gives "N/A".
            if (classe == -1) { classe = sismabonus_classe_RS; }
            if (classe < 0) { return strout; }
            if (classe > strclassi.Length - 1) { return strout; }
            strout = strclassi[classe];
            return strout;
        }

        public string classe_sisma_bonus_PAM(int classe)
        {
            string[] strclassi = new string[] { "A+", "A", "B", "C", "D", "E", "F","G" };
            string strout = "N/A";
            if (classe == -1) { classe = sismabonus_classe_PAM; }
            if (classe < 0) { return strout; }
            if (classe > strclassi.Length - 1) { return strout; }
            strout = strclassi[classe];
            return strout;
        }

        /// <summary>
        /// PAM is in percent. Example: 0.75 gives 1 ("A"), 2.0 gives 3 ("C"), and above 7.5 it
        /// gives 7 ("G"). Only the PAM and overall scales have "G".
        /// </summary>
        public static int classe_sisma_bonus_PAM_get_class_num(double PAM)
        {
            if (PAM > 7.5) { return 7; }
            if (PAM > 4.5) { return 6; }
            if (PAM > 3.5) { return 5; }
            if (PAM > 2.5) { return 4; }
            if (PAM > 1.5) { return 3; }
            if (PAM > 1.0) { return 2; }
            if (PAM > 0.5) { return 1; }
            return 0;
        }
        /// <summary>
        /// Expects IS-V as a percentage (100 * Isv). Exactly 100 gives class 1 ("A"), and only
        /// above 100 gives 0 ("A+").
        /// </summary>
        public static int classe_sisma_bonus_ISV_get_class_num(double Isv)
        {
            if (Isv > 100) { return 0; }
            if (Isv >= 80) { return 1; }
            if (Isv >= 60) { return 2; }
            if (Isv >= 45) { return 3; }
            if (Isv >= 30) { return 4; }
            if (Isv >= 15) { return 5; }
            return 6;
        }



        public string classe_sisma_bonus(int classe)
        {
            string[] strclassi = new string[] { "A+", "A", "B", "C", "D", "E", "F","G" };
            string strout = "N/A";
            if (classe == -1) { classe = sismabonus_classe; }
            if (classe < 0) { return strout; }
            if (classe > strclassi.Length - 1) { return strout; }
            strout = strclassi[classe];
            return strout;
        }

        /// <summary>
        /// Returns false without results if the project is missing, the option is off, Vn is not
        /// 50, the seismic maps are not loaded, no safety coefficients are given, or a return
        /// period is not positive.
        /// </summary>
        public bool verifiche_calcola_classe_sismica(clProgetto Progetto, clStruttura_platform_frame struttura,double[] arr_coeff_sic_simica)
        {
            commenti.Clear();
            if (Progetto == null) { return false; }

            if (Progetto.ParametriCalcolo.Calcola_classe_sisma_bonus == 0) { return false; }



            //parametri intermedi per la classificazione sismica CG 8.3
            PAM = 0;
            Isv = 0;

            sismabonus_classe_RS = 100; //classe di sicurezza secondo risposta spettrale  CG C8.7.1.1
            sismabonus_classe_PAM = 100; //classe di pericolosità secondo PAM   CG C8.7.1.2
            //risultato finale (diverso dal prodotto delle due classi)
            sismabonus_classe = 100;  // CG C8.7.1.4


            //1 *************************************
            // verifico Vn	- Vita nominale
            if (Progetto.ParametriCalcolo.Vn != 50)
            {
                System.Windows.Forms.MessageBox.Show("Classificazione sismica attualmente disponibile solo per strutture di classe II (Vn=50 anni)", "classif. sismica", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }


            //3 *************************************
            Progetto.ParametriCalcolo.parametri_sismici_INGV_da_coordinate(Progetto.ParametriCalcolo.latitudine,Progetto.ParametriCalcolo.longitudine,"");
            // A zero first hazard value means the INGV grid data are not available for the site.
            if (Progetto.ParametriCalcolo.MatrixParSis[0,0]==0)
            {
                string str = "Attenzione! Impossibile calcolare la classe di rischio sismico (impossibile determinare i valori dello spettro):\n dati mappe sismiche non caricati.\n\n";
                str = str +  "Accedere alla gestione delle 'mappe sismiche INGV' per caricare i dati";
                System.Windows.Forms.MessageBox.Show(str, "parametri spettri", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }




            //4 *************************************
            //calcolo accelerazioni SLD e SLV spettro no focal
            if ( (struttura == null) && (arr_coeff_sic_simica==null )) { return false; } 
            // Without a structure, the array must hold either [SLD, SLV] or four values with SLD
            // at index 1 and SLV at index 2. Other lengths leave both coefficients at 0.
            if ((struttura == null) && (arr_coeff_sic_simica.Length<2)) { return false; }


            double csic_simica_SLD = 0;
            if (struttura != null) { csic_simica_SLD = struttura.status_ver_SLD; }
            if ((arr_coeff_sic_simica!=null)&& (struttura == null) && (arr_coeff_sic_simica.Length == 2)) { csic_simica_SLD = arr_coeff_sic_simica[0]; }
            if ((arr_coeff_sic_simica != null) && (struttura == null) && (arr_coeff_sic_simica.Length == 4)) { csic_simica_SLD = arr_coeff_sic_simica[1]; }

            double csic_simica_SLV = 0;
            if (struttura != null)
            {
                //devo prendere minimo coefficiente di sicurezza SLV
                if (struttura.csic_sisma_orto>0) { csic_simica_SLV = struttura.csic_sisma_orto; }
                if ((struttura.csic_sisma_paral > 0) && (struttura.csic_sisma_orto > 0)) { csic_simica_SLV = Math.Min(csic_simica_SLV, struttura.csic_sisma_paral); }
                if ((struttura.csic_sisma_paral > 0) && (struttura.csic_sisma_orto < 0)) { csic_simica_SLV = struttura.csic_sisma_paral; }
            }
            if ((arr_coeff_sic_simica != null) && (struttura == null) && (arr_coeff_sic_simica.Length == 2)) { csic_simica_SLV = arr_coeff_sic_simica[1]; }
            if ((arr_coeff_sic_simica != null) && (struttura == null) && (arr_coeff_sic_simica.Length == 4)) { csic_simica_SLV = arr_coeff_sic_simica[2]; }
            

            double PGA_SLD_0 = -1;
            double PGA_SLV_0 = -1;
            // Slot 1 holds SLD and slot 2 holds SLV, which matches the limit-state index (1 or 2)
            // passed to get_PGA_Tr.
            double[] strutturasl = new double[] { 0, csic_simica_SLD,csic_simica_SLV, 0 };

            double T1 = Progetto.ParametriCalcolo.T1;
            double[] arr_out = new double[] { };
            arr_out = Progetto.ParametriCalcolo.spettro.get_PGA_Tr(PGA_SLD_0, strutturasl, 1, true, ref Progetto.ParametriCalcolo, 1, T1);
            PGA_SLD = arr_out[0]; Tr_SLD = arr_out[1];
            arr_out = Progetto.ParametriCalcolo.spettro.get_PGA_Tr(PGA_SLV_0, strutturasl, 2, true, ref Progetto.ParametriCalcolo, 1, T1);
            PGA_SLV = arr_out[0]; Tr_SLV = arr_out[1];

            // Cost ratios CR in percent of the reconstruction cost for each limit state, from SLR
            // down to SLID.
            CR_SLR=100; CR_SLC=80; CR_SLV=50; CR_SLD=15; CR_SLO=7; CR_SLID=0;

            // The return periods are divided into 1/Tr below, so zero or negative values stop
            // here.
            if (Tr_SLV<=0) { return false; }
            if (Tr_SLD<=0) { return false; }
	
	
            //lambda=1/Tr Circolare Esplicativa par.C8.3 (eq. C8.3.5)
            lamda_SLID=0.1;
            // Annual rates are capped at 0.1 (SLID) and kept in order: lamda_SLV <= lamda_SLD <=
            // lamda_SLO <= 0.1.
            lamda_SLV=Math.Min(lamda_SLID,1.0/Tr_SLV);

            lamda_SLD =Math.Max(1.0/Tr_SLD,lamda_SLV);
            lamda_SLD=Math.Min(lamda_SLID,lamda_SLD);

            // SLC and SLR take 0.49 times the SLV rate. Example: Tr_SLV = 475 gives SLV = 0.002105
            // and SLC = 0.001032.
            lamda_SLC=0.49*lamda_SLV; //se assente determinabile tramite formula 
            lamda_SLO=Math.Min(lamda_SLID,1.67*lamda_SLD);
            lamda_SLO=Math.Max(lamda_SLO,lamda_SLD);
            lamda_SLR=lamda_SLC;

            //PAM – Parametro di pericolosità (CG 8.3.4.1)
            PAM=0;
            double S=0;
            // First term of the area under the CR–lambda curve: the SLR rectangle. Example:
            // 0.001032 * 100 = 0.1032.
            double r=lamda_SLR*CR_SLR;
            S=r;

            double[] CR = new double[]{CR_SLR,CR_SLC,CR_SLV,CR_SLD,CR_SLO,CR_SLID};
            double[] lamda = new double[]{lamda_SLR,lamda_SLC,lamda_SLV,lamda_SLD,lamda_SLO,lamda_SLID};


            double CRm = 0;
            // fi runs 1..4, so trapezoids cover SLC-SLV, SLV-SLD, SLD-SLO and SLO-SLID. Example,
            // Tr_SLV = 475, Tr_SLD = 50: 0.1032 + 0.0698 + 0.5816 + 0.1474 + 0.2331 gives PAM =
            // 1.135%, class "B".
            for (int fi = 1; fi < CR.Length - 1; fi += 1)
            {
                CRm = (CR[fi] + CR[fi + 1]) / 2;
                double dlamda = lamda[fi + 1] - lamda[fi];
                dlamda = dlamda * CRm;
                // Zero-width steps, where the caps made two rates equal, add nothing.
                if (dlamda>0) { S += dlamda; }
            }
            
            PAM = Math.Round(S,4);
            sismabonus_classe_PAM=classe_sisma_bonus_PAM_get_class_num(PAM);

            // IS-V is the smaller ratio of capacity PGA to demand PGA. Example: 0.20/0.25 and
            // 0.9/1.0 give 0.8, so 80% is class "A".
            double k=PGA_SLD / Progetto.ParametriCalcolo.AgSLD;
            double n=PGA_SLV / Progetto.ParametriCalcolo.AgSLV;
            Isv = Math.Min(k, n);
            sismabonus_classe_RS=classe_sisma_bonus_ISV_get_class_num(100.0 * Isv); 

            // Higher numbers are worse classes, so the overall class is the worse of the two.
            sismabonus_classe=Math.Max(sismabonus_classe_PAM,sismabonus_classe_RS) ; //Dal 1 Novembre 2017 sismabonus devono essere scollegati 

            string strsp = "";

            commenti.Add(strsp);
            strsp = "CLASSIFICAZIONE RISCHIO SISMICO";
            commenti.Add(strsp);
            
            strsp = "classe : "+classe_sisma_bonus(sismabonus_classe);
            commenti.Add(strsp);
            strsp = "  - PAM(%CR) : "+(Math.Round(PAM,2)).ToString()+"%";
            commenti.Add(strsp);
            strsp = "  - classe PAM : "+classe_sisma_bonus_PAM(sismabonus_classe_PAM); 
            commenti.Add(strsp);
            strsp = "  - IS-V : " +(Math.Round( 100.0*Isv,2)).ToString()+"%";
            commenti.Add(strsp);
            strsp = "  - classe IS-V : "+classe_sisma_bonus_ISV(sismabonus_classe_RS);
            commenti.Add(strsp);

            return true;
        }
    }
    //class clClassificazioneSismica
}
