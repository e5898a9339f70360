/*
 * Computes the ultimate-limit-state safety factors of one timber beam from a text model file plus
 * one combined-forces file per bar, and writes the results to two output files. The input file is
 * read once, in sections: load cases, ULS and SLE combinations, the bars that belong to this beam,
 * and the loads on those bars. Then, for each bar and each ULS combination, the forces at each
 * listed point are checked for combined axial force with bending and for combined shear with
 * torsion. Each check ratio is inverted into a safety factor, and the lowest factors, with their
 * combination and position, are kept in running minima shared by all bars. Those minima are stored
 * on each bar and on the beam, appended to the results file and written as a data block, and the
 * overall minimum is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
//
namespace ixraVel
{
    public partial class clFunctionExtra
    {
        //
        //metodo che calcola i fattori di sicurezza a partire da un file di input e di output
        //
        //nata il 22/11/18
        //
        //31/01/19
        //
        public static double trave_verifica_da_file(ref clTrave trave, string basename, string fileinput, string fileout, double dxin, double dxfin)
        {
            // A null beam returns -1 before anything is allocated, so the caller's beam object is
            // left unchanged.
            if (trave == null) return -1;
            //
            //inizializzo a -1 i parametri di sicurezza
            //
            trave.coeff_sicurezza_SLU = new double[8];
            // The first three slots are set to -1 before the input file is checked, so a missing
            // file still leaves the beam marked as not verified.
            trave.coeff_sicurezza_SLU[0] = -1;
            trave.coeff_sicurezza_SLU[1] = -1;
            trave.coeff_sicurezza_SLU[2] = -1;
            //
            if (!System.IO.File.Exists(fileinput)) return -1;
            //
            //nel caso in cui non si trovi una soluzione alle varie condizioni imposte, la sezione non viene verificata !!!!!
            //
            // INIZIALIZZAZIONE
            //
            //nome del file di output delle caratteristich calcolate per ogni combinazione di verifica
            string outfiledata = clFunctionsGen.filename_dativerifica_travi("", basename);
            //
            double sicminpressoflessione = 999.0;
            //
            string s_lx = "0";
            string strtemp;
            int iTemp;
            int iTemp2;
            string[] fieldsStri;
            string[] fieldsStr;
            // Ordinary (ULS) combinations, SLE combinations and load cases parsed from the input
            // file; only combOrd drives the checks below.
            List<clCombinazioneCarico> combOrd = new List<clCombinazioneCarico>();
            List<clCombinazioneCarico> combSle = new List<clCombinazioneCarico>();
            List<clCondizioneCarico> lCondLoad = new List<clCondizioneCarico>();
            clCombinazioneCarico comb;
            clCondizioneCarico lc;
            //lista degli elementi bar
            List<clBeam> lBeams = new List<clBeam>();
            //lista dei carichi sulla trave
            List<clBar_Load> lLoads = new List<clBar_Load>();

            string[] fieldsStrLoad;
            clBeam b1;
            clBar_Load barLoad;
            //==========================================
            //
            iTemp = trave.numero;
            // Gates the rigid-end handling further down, which runs only when this value equals 1.
            int iVerTrave = 0;
            // The input is scanned line by line; each section header starts an inner loop that
            // consumes lines until its own terminator.
            using (StreamReader srlx = new StreamReader(fileinput))
            {
                while (true)
                {
                    strtemp = srlx.ReadLine();
                    if (strtemp == null) break;
                    // Blank lines between sections are skipped.
                    if (strtemp == "") continue;
                    //
                    if (strtemp.StartsWith("LOAD_CASES:["))
                    {
                        //casi di carico
                        while (true)
                        {
                            strtemp = srlx.ReadLine();
                            // The load-case list ends at a line whose trimmed text is "]" or at
                            // end of file; lines inside it that do not start with "case:" are
                            // skipped rather than ending the list.
                            if (strtemp == null || strtemp.Trim() == "]") break;
                            //
                            if (strtemp.StartsWith("case:"))
                            {
                                //condizione di carico
                                lc = new clCondizioneCarico();
                                // Each record is split on ';': the first field, with its prefix
                                // removed, gives the number, and every later field is read as
                                // key=value.
                                fieldsStr = strtemp.Split(';');
                                //
                                iTemp2 = clFunctionsGen.func_converti_string_to_int(fieldsStr[0].Replace("case:", ""));
                                lc.numero = iTemp2;
                                //
                                for (iTemp = 1; iTemp < fieldsStr.Length; iTemp++)
                                {
                                    s_lx = fieldsStr[iTemp];
                                    fieldsStri = s_lx.Split('=');
                                    // A field whose value itself contains '=' splits into more
                                    // than two parts and is ignored, as is a field with no '='.
                                    if (fieldsStri.Length == 2)
                                    {
                                        // Both "name" and "description" write the same property,
                                        // so whichever comes later on the line wins.
                                        if (fieldsStri[0] == "name") lc.descrizione = fieldsStri[1].Trim();
                                        if (fieldsStri[0] == "description") lc.descrizione = fieldsStri[1].Trim();
                                        if (fieldsStri[0] == "tag") lc.tag = fieldsStri[1].Trim();
                                        if (fieldsStri[0] == "duration") lc.carico.durata =clFunctionsGen.func_converti_string_to_int(fieldsStri[1]);
                                        if (fieldsStri[0] == "psi0") lc.psi0 = clFunctionsGen.func_converti_string_to_db(fieldsStri[1]);
                                        if (fieldsStri[0] == "psi1") lc.psi1 = clFunctionsGen.func_converti_string_to_db(fieldsStri[1]);
                                        if (fieldsStri[0] == "psi2") lc.psi2 = clFunctionsGen.func_converti_string_to_db(fieldsStri[1]);
                                    }
                                }
                                //
                                lCondLoad.Add(lc);
                            }
                        }
                    }
                    //
                    if (strtemp.StartsWith("COMBINATIONS:["))
                    {
                        //combinazioni SLU
                        while (true)
                        {
                            strtemp = srlx.ReadLine();
                            // Unlike the load-case list, this list also ends at the first line
                            // that does not start with "comb:". That line stays in strtemp and is
                            // still tested against the later section headers in this same pass, so
                            // a header that directly follows the list is not lost.
                            if (strtemp == null || strtemp.Trim() == "]" || !strtemp.StartsWith("comb:")) break;
                            //
                            //comb:knum=1;name=#1;description=;duration=2;comb_type=1;attiva=1;tag=#MAX_PS;ccomb=1|0|-1|0|0|0|0|0
                            comb = new clCombinazioneCarico();
                            fieldsStr = strtemp.Split(';');
                            iTemp2 = clFunctionsGen.func_converti_string_to_int(fieldsStr[0].Replace("comb:", ""));
                            comb.numero = iTemp2;
                            //
                            for (iTemp = 1; iTemp < fieldsStr.Length; iTemp++)
                            {
                                s_lx = fieldsStr[iTemp];
                                fieldsStri = s_lx.Split('=');
                                if (fieldsStri.Length == 2)
                                {
                                    if (fieldsStri[0] == "name") comb.descrizione = fieldsStri[1].Trim();
                                    if (fieldsStri[0] == "description") comb.descrizione = fieldsStri[1].Trim();
                                    if (fieldsStri[0] == "duration") comb.idurata_car_min =clFunctionsGen.func_converti_string_to_int( fieldsStri[1]);
                                    if (fieldsStri[0] == "comb_type") comb.tipo =clFunctionsGen.func_converti_string_to_int( fieldsStri[1]);
                                    if (fieldsStri[0] == "tag") comb.tag = fieldsStri[1];
                                    if (fieldsStri[0] == "attiva") comb.attiva =clFunctionsGen.func_converti_string_to_int( fieldsStri[1]);
                                    if (fieldsStri[0] == "ccomb")
                                    {
                                        strtemp = fieldsStri[1];
                                        // The coefficient string is split on '|', giving one value
                                        // per field; the sample line above gives eight values.
                                        comb.coeff_comb =clFunctionsGen.Array_db_from_str(strtemp, new char[] { '|' }, false);
                                    }
                                }
                            }
                            //
                            combOrd.Add(comb);
                        }
                    }
                    //
                    if (strtemp.StartsWith("COMBINATIONS_SLE:["))
                    {
                        //combinazioni SLE
                        while (true)
                        {
                            strtemp = srlx.ReadLine();
                            // SLE combinations are parsed exactly like the ULS ones but kept in a
                            // separate list.
                            if (strtemp == null || strtemp.Trim() == "]" || !strtemp.StartsWith("comb:")) break;
                            //
                            //comb:knum=1;name=#1;description=;duration=2;comb_type=1;attiva=1;tag=#MAX_PS;ccomb=1|0|-1|0|0|0|0|0
                            comb = new clCombinazioneCarico();
                            fieldsStr = strtemp.Split(';');
                            iTemp2 = clFunctionsGen.func_converti_string_to_int(fieldsStr[0].Replace("comb:", ""));
                            comb.numero = iTemp2;
                            //
                            for (iTemp = 1; iTemp < fieldsStr.Length; iTemp++)
                            {
                                s_lx = fieldsStr[iTemp];
                                fieldsStri = s_lx.Split('=');
                                if (fieldsStri.Length == 2)
                                {
                                    if (fieldsStri[0] == "name") comb.descrizione = fieldsStri[1].Trim();
                                    if (fieldsStri[0] == "description") comb.descrizione = fieldsStri[1].Trim();
                                    if (fieldsStri[0] == "duration") comb.idurata_car_min =clFunctionsGen.func_converti_string_to_int( fieldsStri[1]);
                                    if (fieldsStri[0] == "comb_type") comb.tipo =clFunctionsGen.func_converti_string_to_int( fieldsStri[1]);
                                    if (fieldsStri[0] == "tag") comb.tag = fieldsStri[1];
                                    if (fieldsStri[0] == "attiva") comb.attiva =clFunctionsGen.func_converti_string_to_int( fieldsStri[1]);
                                    if (fieldsStri[0] == "ccomb")
                                    {
                                        strtemp = fieldsStri[1];
                                        comb.coeff_comb =clFunctionsGen.Array_db_from_str(strtemp, new char[] { '|' }, false);
                                    }
                                }
                            }
                            //
                            combSle.Add(comb);
                        }
                    }
                    //
                    if (strtemp.StartsWith("BARS:["))
                    {
                        //barre strutturali
                        while (true)
                        {
                            strtemp = srlx.ReadLine();
                            // Only bar records whose text contains ";trave=<this beam number>;"
                            // are kept; bars of other beams are skipped.
                            if (strtemp == null || strtemp.Trim() == "]") break;
                            if (strtemp.StartsWith("bar:"))
                            {
                                //"bar:1;trave=3;L=0.0;fori_n=0;Ni=3;Nf=4;Ai=0.120000;Af=0.120000;Fo=0.000000;"
                                if (strtemp.Contains(";trave=" + trave.numero.ToString() + ";"))
                                {
                                    // Each kept bar starts as a copy of the parent beam's data
                                    // through trave_from_trave, and its own L, Ni and Nf fields
                                    // then override length and end-node numbers.
                                    b1 = new clBeam();
                                    fieldsStri = strtemp.Split(';');
                                    iTemp2 = clFunctionsGen.func_converti_string_to_int(fieldsStri[0].Replace("bar:", ""));
                                    b1.numero = iTemp2;
                                    b1.trave_from_trave(ref trave, -1, 1, trave.numero);
                                    //parametri modificati
                                    for (iTemp = 1; iTemp < fieldsStri.Length; iTemp++)
                                    {
                                        s_lx = fieldsStri[iTemp];
                                        fieldsStrLoad = s_lx.Split('=');
                                        if (fieldsStrLoad.Length == 2)
                                        {
                                            if (fieldsStrLoad[0] == "L") b1.trave.L =clFunctionsGen.func_converti_string_to_db( fieldsStrLoad[1]);
                                            if (fieldsStrLoad[0] == "Ni") b1.trave.nodo3D_in.numero =clFunctionsGen.func_converti_string_to_int(fieldsStrLoad[1]);
                                            if (fieldsStrLoad[0] == "Nf") b1.trave.nodo3D_fin.numero =clFunctionsGen.func_converti_string_to_int(fieldsStrLoad[1]);
                                        }
                                    }
                                    // lBeams keeps the file order of the bars. The loop below
                                    // relies on this order to build absolute positions along the
                                    // beam.
                                    lBeams.Add(b1);
                                }
                            }
                        }
                    }
                    //
                    if (strtemp.StartsWith("BARS_LOADS:["))
                    {
                        //carichi sulle barre
                        while (true)
                        {
                            strtemp = srlx.ReadLine();
                            if (strtemp == null || strtemp.Trim() == "]") break;
                            if (strtemp.StartsWith("bar:"))
                            {
                                //bar:109;11/11/2018 15.26.0;type=11/11/2018 15.26.0;sr=linear_Z;descr=;case=1;qx_0=0.000000;qx_L=0.000000;qy_0=0.000000;qy_L=0.000000;qz_0=0.000000;qz_L=-0.5000000;qy_sle_0=0.000000;qy_sle_L=0.000000;qz_sle_0=0.000000;qz_sle_L=-0.5000000;
                                fieldsStr = strtemp.Split(';');
                                // iTemp holds the bar number here and is then reused as the field
                                // index in the loop below.
                                iTemp = clFunctionsGen.func_converti_string_to_int(fieldsStr[0].Replace("bar:", ""));
                                //
                                //cerco l'elemento barra collegato al carico
                                b1 = clFunctionsGen.find_beam("", iTemp, ref lBeams);
                                if (b1 != null)
                                {
                                    barLoad = new clBar_Load();
                                    fieldsStrLoad = strtemp.Split(';');
                                    for (iTemp = 1; iTemp < fieldsStrLoad.Length; iTemp++)
                                    {
                                        s_lx = fieldsStrLoad[iTemp];
                                        fieldsStr = s_lx.Split('=');
                                        if (fieldsStr.Length == 2)
                                        {
                                            if (fieldsStr[0] == "type") barLoad.type = fieldsStr[1];
                                            // "type" and "sr" both write barLoad.type, so the
                                            // later field on the line wins.
                                            if (fieldsStr[0] == "sr") barLoad.type = fieldsStr[1];
                                            if (fieldsStr[0] == "descr") barLoad.descr = fieldsStr[1];
                                            if (fieldsStr[0] == "case") barLoad.case_num =clFunctionsGen.func_converti_string_to_int(fieldsStr[1]);
                                            if (fieldsStr[0] == "qx")
                                            {
                                                barLoad.qx_in = clFunctionsGen.func_converti_string_to_db(fieldsStr[1]);
                                                // A bare "qx" sets both ends to the same value, and
                                                // a later "qx_fin" then overrides the end value. If
                                                // "qx_fin" comes first on the line, the following
                                                // "qx" overwrites it.
                                                barLoad.qx_fin = barLoad.qx_in;
                                            }
                                            if (fieldsStr[0] == "qx_fin") barLoad.qx_fin = clFunctionsGen.func_converti_string_to_db(fieldsStr[1]);

                                            if (fieldsStr[0] == "qy")
                                            {
                                                barLoad.qy_in = clFunctionsGen.func_converti_string_to_db(fieldsStr[1]);
                                                barLoad.qy_fin = barLoad.qx_in;
                                            }
                                            if (fieldsStr[0] == "qy_fin") barLoad.qy_fin = clFunctionsGen.func_converti_string_to_db(fieldsStr[1]);

                                            if (fieldsStr[0] == "qz")
                                            {
                                                barLoad.qz_in = clFunctionsGen.func_converti_string_to_db(fieldsStr[1]);
                                                barLoad.qz_fin = barLoad.qx_in;
                                            }
                                            if (fieldsStr[0] == "qz_fin") barLoad.qz_fin = clFunctionsGen.func_converti_string_to_db(fieldsStr[1]);

                                            if (fieldsStr[0] == "qy_sle")
                                            {
                                                barLoad.qysle_in = clFunctionsGen.func_converti_string_to_db(fieldsStr[1]);
                                                barLoad.qysle_fin = barLoad.qx_in;
                                            }
                                            if (fieldsStr[0] == "qzsle_fin") barLoad.qzsle_fin = clFunctionsGen.func_converti_string_to_db(fieldsStr[1]);

                                            if (fieldsStr[0] == "qz_sle")
                                            {
                                                barLoad.qzsle_in = clFunctionsGen.func_converti_string_to_db(fieldsStr[1]);
                                                barLoad.qzsle_fin = barLoad.qx_in;
                                            }
                                            if (fieldsStr[0] == "qzsle_fin") barLoad.qzsle_fin = clFunctionsGen.func_converti_string_to_db(fieldsStr[1]);
                                        }
                                    }
                                    // Only loads attached to a bar of this beam reach this list.
                                    lLoads.Add(barLoad);
                                }
                            }
                        }
                    }
                }
            }
            //
            //carico dati del file delle forze !//
            //
            #region VERIFICA TRAVE
            //
            List<string> colSic = new List<string>();
            // Holds the force points of the current bar and combination, and is refilled on each
            // pass of the combination loop.
            List<clCarico> lCar = null;
            //
            //calcolo le caratteristiche della trave
            trave.inst_calcola_parametri();
            // Service class 0 is taken as class 3, as calcolo_freccia does, so kmod is defined.
            if (trave.classe_servizio == 0) trave.classe_servizio = 3;
            //
            //inizializzo ad un valore molto basso
            int icombMN = -1;
            // Index -1 means no point has been checked yet. While it is negative, the checks below
            // run even on all-zero forces, so the minima are always seeded from the first point.
            int icombVM = -1;
            // Element 0 is the lowest factor found so far and element 1 is its absolute position
            // along the beam. fs_min belongs to the bending check and fs_min1 to the shear-torsion
            // check.
            double[] fs_min = new double[2];
            double[] fs_min1 = new double[2];
            // Records the forces of the critical point. Its unused force slots also carry kmod and
            // gammaM for the output lines.
            clCarico load_minMN = new clCarico();
            clCarico load_minVM = new clCarico();
            // Running start position of the current bar along the beam; it grows by each bar's
            // length.
            double xpos_start = 0;
            // Scale factors for forces (dDelta) and moments (dnDelta). Both are 1 here, so values
            // pass through unchanged.
            double dDelta = 1;
            double dnDelta = 1;
            //
            trave.coeff_sicurezza_SLU[0] = -1;
            //
            if (lBeams.Count == 0) return 0;
            //
            int iSeq = 0;
            // Counts bars whose results have already been merged into the beam's array. Zero means
            // the next merge must overwrite the beam's values outright.
            int iSeqVer = 0;
            //
            int iseqmax = lBeams.Count;
            //
            if (trave.tratto_rigido_in > 0 && lBeams.Count > 0 && iVerTrave == 1)
            {
                //il tratto rigido viene aggiunto al primo tratto
                lBeams[0].trave.tratto_rigido_in = trave.tratto_rigido_in;
            }
            //
            if (trave.tratto_rigido_fin > 0 && lBeams.Count > 0 && iVerTrave == 1)
            {
                //il tratto rigido viene aggiunto all'ultimo tratto
                lBeams[iseqmax - 1].trave.tratto_rigido_fin = trave.tratto_rigido_fin;

            }
            //
            if (combOrd.Count == 0)
            {
                // Missing combinations only raise a warning. The bar loop still runs, but with no
                // combinations the minima keep their initial values (999 and zeros).
                MessageBox.Show("Impossibile eseguire la verifica della trave " + trave.numero.ToString() + ":\n mancano le combinazioni di carico", "verifica trave", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            //
            trave.carichiCDS = new List<clCarico>();
            //
            foreach (clBeam b in lBeams)
            {
                iSeq++;
                //
                // A truss member's bars are named after the truss output (basename), a beam's after
                // its own solver output file.
                string fileinbarLoadcom = trave.capriata_numero > 0 ? clFunctionsGen.filename_bar_combined_forces("", basename, b.numero)
                    : trave.filedati_carico_solaio_out_combined_f_bar_sec(b.numero, 0);
                //
                if (!System.IO.File.Exists(fileinbarLoadcom))
                {
                    // A missing forces file sets the return value to -1 and stops the bar loop.
                    // The envelope and data block below are still written with whatever was
                    // gathered before.
                    MessageBox.Show("Impossibile eseguire la verifica della trave " + trave.numero.ToString() + ":\n manca il file delle sollecitazioni combinate \n(" + fileinbarLoadcom + ")", "verifica trave", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    sicminpressoflessione = -1;
                    break;
                }
                //
                //calcolo le caratteristiche del singolo elemento trave
                b.trave.inst_calcola_parametri();
                // The bar takes the parent beam's stability factors instead of values computed for
                // its own length.
                b.trave.inst_Kcy = trave.inst_Kcy;
                b.trave.inst_Kmy = trave.inst_Kmy;
                //
                //scorro le combinazioni slu per questa trave
                foreach (clCombinazioneCarico comslu in combOrd)
                {
                    // Reads the force points of this bar for the combination comslu.numero from
                    // the bar's combined-forces file, passing dxin and dxfin through.
                    lCar = trave_get_sollecitazioni_combinate_da_file(ref b.trave, ref combOrd, fileinbarLoadcom, 0, comslu.numero, dxin, dxfin);

                    int nloadscosider = lCar.Count;
                    //
                    if (nloadscosider == 0)
                    {
                        MessageBox.Show("Impossibile eseguire la verifica della trave " + trave.numero.ToString() + ":\n mancano le sollecitazioni di calcolo", "verifica trave", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    //
                    //delta di momento su panna tratto rigido iniziale
                    double dvFx = 0;
                    double dvFy = 0;
                    double dvDeltaV = 0;
                    // The rigid-end correction needs at least two points.
                    if (lCar.Count > 1)
                    {
                        dvDeltaV = lCar[1].xpos_abs - lCar[0].xpos_abs;
                        //
                        double dv_Myloca = lCar[1].Mx - lCar[0].Mx;
                        //
                        if (dvDeltaV > 0 && iVerTrave == 1)
                        {
                            // Linearly extrapolates Mx to the end of the rigid segment, and the
                            // result is subtracted from every point. For example, with points at x
                            // = 0 and 100 with Mx = 10 and 30, and a rigid length of 20, dvFx = 10
                            // + 20 * 20 / 100 = 14.
                            dvFx = lCar[0].Mx + dv_Myloca * b.trave.tratto_rigido_in / dvDeltaV;
                        }
                    }
                    //
                    //coefficiente kmod e gammaM
                    double dkmod = clFunctionsGen.kmod(frmMain.Progetto.ParametriCalcolo.Norma, "", trave.classe_servizio, comslu.idurata_car_min);
                    double dgammaM = clFunctionsGen.gammaM(frmMain.Progetto.ParametriCalcolo.Norma, trave.legno.classe, trave.legno.colonna_DM2018, comslu.tipo, frmMain.Progetto.ParametriCalcolo.gM_sism_2018, 0);
                    //
                    string strMinCoeffCs_declar_MxN = "";
                    string strMinCoeffCs_declar_VMmax = "";
                    double sicMinPF = 999;
                    double sicMinPF1 = 999;
                    //
                    strtemp = "bar:" + b.numero.ToString() + ";trave=" + trave.numero.ToString() + ";L=" + Math.Round(b.trave.L,0).ToString() + ";";
                    strtemp += "comb=" + comslu.numero.ToString() + ";kmod=" + dkmod.ToString() + ";gm=" + dgammaM.ToString() + ";";
                    //
                    int i1 = 0;
                    // The last index is needed to recognise the final point of the final bar in
                    // the end-of-beam test below.
                    int i_max = lCar.Count;
                    //
                    foreach (clCarico load_cs in lCar)
                    {
                        i1++;
                        //
                        double Mxk = dnDelta * load_cs.Mx;
                        double Myk = dnDelta * load_cs.My;
                        double Mzk = dnDelta * load_cs.Mz;
                        double Fzk = dDelta * load_cs.Fx;
                        double Fyk = dDelta * load_cs.Fy;
                        // The axial force for the bending check is read from the Fz component, and
                        // Fx goes to the shear-torsion check as Vx.
                        double Fxk = dDelta * load_cs.Fz;
                        //
                        Mxk = Mxk - dvFx;
                        Myk = Myk - dvFy;

                        //
                        if (Fxk != 0 || Mxk != 0 || Myk != 0 || icombMN < 0)
                        {
                            //Verifico la presso flessione
                            double[] dv123 = clFunctionsGen.calcola_cver_presso_flessione2(b.trave, Mxk, Myk, Fxk, dkmod, dgammaM, frmMain.Progetto.ParametriCalcolo.Norma);
                            // The safety factor is the inverse of the ratio; for example, a ratio
                            // of 0.8 gives 1.25. A zero ratio would give infinity in double
                            // arithmetic, so it is replaced by 999.
                            double d123 = 1 / dv123[0];
                            if (dv123[0] == 0) d123 = 999.0;
                            //
                            if (icombMN < 0 || d123 < fs_min[0])
                            {
                                fs_min[0] = d123;
                                fs_min[1] = xpos_start + load_cs.xpos_abs;
                                //
                                load_minMN.numero = load_cs.numero;
                                // The stored index is the point's own number field, not the
                                // combination loop's counter.
                                icombMN = load_cs.numero;
                                load_minMN.Fz = Fxk / 1000;
                                load_minMN.Mx = Mxk / 1000;
                                load_minMN.My = Myk / 1000;
                                load_minMN.durata = load_cs.durata;
                                load_minMN.descrizione = load_cs.descrizione;
                                load_minMN.combinazione_tipo = load_cs.combinazione_tipo;
                                load_minMN.Fx = dkmod;
                                load_minMN.Fy = dgammaM;
                                load_minMN.xpos_abs = xpos_start + load_cs.xpos_abs;
                            }
                            //
                            if (sicMinPF > d123 || icombMN < 0)
                            {
                                sicMinPF = d123;
                                strMinCoeffCs_declar_MxN = strtemp + "Mx=" + Math.Round(Mxk / 1000, 1).ToString() + ";My=" + Math.Round(Myk / 1000, 1).ToString() + ";N=" + Math.Round(Fxk / 1000, 1).ToString() + ";";
                                strMinCoeffCs_declar_MxN += "rPF=" + Math.Round(dv123[0], 2).ToString() + ";ciscPF=" + Math.Round(d123, 3).ToString() + ";xpos=" + Math.Round(load_cs.xpos_abs + xpos_start, 0).ToString() + ";";
                                strMinCoeffCs_declar_MxN += "bar=" + b.numero.ToString() + ";xposbar=" + load_cs.xpos_abs.ToString();
                            }


                            //
                            sicminpressoflessione = Math.Min(sicminpressoflessione, d123);
                        }
                        //
                        //**************** VERIFICA DI SICUREZZA A TAGLIO E TORSIONE COMBINATI

                        if (Mzk != 0 || Fzk != 0 || Fyk != 0 || icombVM < 0)
                        {
                            //
                            double[] dv321 = clFunctionsGen.calcola_cver_tag_tors2(trave, Fzk, Fyk, Mzk, dkmod, dgammaM, frmMain.Progetto.ParametriCalcolo.Norma);
                            double d123 = 1 / dv321[0];
                            if (dv321[0] == 0) d123 = 999.0;
                            //
                            if (icombVM < 0 || d123 < fs_min1[0])
                            {
                                fs_min1[0] = d123;
                                fs_min1[1] = xpos_start + load_cs.xpos_abs;
                                //
                                load_minVM.numero = load_cs.numero;
                                load_minVM.Fx = Fzk / 1000;
                                load_minVM.Fy = Fyk / 1000;
                                load_minVM.Mz = Mzk / 1000;
                                load_minVM.durata = load_cs.durata;
                                load_minVM.descrizione = load_cs.descrizione;
                                load_minVM.combinazione_tipo = load_cs.combinazione_tipo;
                                load_minVM.Mx = dkmod;
                                load_minVM.My = dgammaM;
                                load_minVM.xpos_abs = xpos_start + load_cs.xpos_abs;
                                icombVM = load_cs.numero;
                            }
                            //
                            if (sicMinPF1 > d123 || icombVM < 0)
                            {
                                sicMinPF1 = d123;
                                strMinCoeffCs_declar_VMmax = strtemp + "Vx=" + Math.Round(Fzk / 1000, 1).ToString() + ";" +
                                    "Vy=" + Math.Round(Fyk / 1000, 1).ToString() + ";" +
                                    "Mt=" + Math.Round(Mzk / 1000, 1).ToString() + ";";
                                strMinCoeffCs_declar_VMmax += "rVTF=" + Math.Round(dv321[0], 2).ToString() +
                                    ";ciscVT=" + Math.Round(d123, 3).ToString() + ";xpos=" + Math.Round(load_cs.xpos_abs + xpos_start, 0).ToString() + ";";
                            }

                            //
                            sicminpressoflessione = Math.Min(sicminpressoflessione, d123);
                        }
                        //
                        //sollecitazioni alle estremita' della trave
                        if (xpos_start + load_cs.xpos_abs == 0 || (i1 == i_max && iSeq == iseqmax))
                        {
                            clCarico loadTemp = new clCarico();
                            loadTemp.copia_da_carico( load_cs);
                            loadTemp.xpos_abs = xpos_start + load_cs.xpos_abs;
                            //
                            if(loadTemp.xpos_abs>trave.L/2)
                                loadTemp.xpos_abs = trave.L;
                            //
                            trave.carichiCDS.Add(loadTemp);

                            // Scales the copy by 0.001 after it is added to trave.carichiCDS.
                            loadTemp.scala(0.001);
                        }
                    }
                    //
                    colSic.Add(strMinCoeffCs_declar_MxN + "PF");
                    colSic.Add(strMinCoeffCs_declar_VMmax + "VT");
                }
                //
                //aggiorno la posizione di partenza per uno degli elementi della trave composta
                xpos_start = xpos_start + b.trave.L;
                //

                //
                b.trave.coeff_sicurezza_SLU = new double[8];
                // The minima are not reset between bars, so each bar stores the running minimum
                // over itself and all earlier bars. Slots are: 0 overall minimum, 1 bending, 2
                // shear-torsion, 4-5 bending point index and position, 6-7 shear-torsion point
                // index and position; slot 3 is left at zero.
                b.trave.coeff_sicurezza_SLU[0] = Math.Round(sicminpressoflessione, 2);
                b.trave.coeff_sicurezza_SLU[1] = Math.Round(fs_min[0], 2);
                b.trave.coeff_sicurezza_SLU[2] = Math.Round(fs_min1[0], 2);
                b.trave.coeff_sicurezza_SLU[4] = Math.Round((double)icombMN, 2);
                b.trave.coeff_sicurezza_SLU[5] = Math.Round(fs_min[1], 2);
                b.trave.coeff_sicurezza_SLU[6] = Math.Round((double)icombVM, 2);
                b.trave.coeff_sicurezza_SLU[7] = Math.Round(fs_min1[1], 2);
                //
                if (trave.coeff_sicurezza_SLU.Length < 8)
                {
                    trave.coeff_sicurezza_SLU = new double[8];
                }
                //
                if (trave.coeff_sicurezza_SLU[0] < 0 || trave.coeff_sicurezza_SLU[1] < 0 || trave.coeff_sicurezza_SLU[1] > b.trave.coeff_sicurezza_SLU[1] || iSeqVer == 0)
                {
                    trave.coeff_sicurezza_SLU[1] = Math.Round(fs_min[0], 2);
                    b.trave.coeff_sicurezza_SLU[4] = Math.Round((double)icombMN, 2);
                    b.trave.coeff_sicurezza_SLU[5] = Math.Round(fs_min[1], 2);
                }
                //
                if (trave.coeff_sicurezza_SLU[0] < 0 || trave.coeff_sicurezza_SLU[2] < 0 || trave.coeff_sicurezza_SLU[2] > b.trave.coeff_sicurezza_SLU[2] || iSeqVer == 0)
                {
                    trave.coeff_sicurezza_SLU[2] = Math.Round(fs_min1[0], 2);
                    b.trave.coeff_sicurezza_SLU[6] = Math.Round((double)icombVM, 2);
                    b.trave.coeff_sicurezza_SLU[7] = Math.Round(fs_min1[1], 2);
                }
                //
                if (trave.coeff_sicurezza_SLU[0] < 0 || iSeqVer == 0)
                {
                    // On the first bar, the overall slot is taken directly from the running
                    // minimum.
                    trave.coeff_sicurezza_SLU[0] = Math.Round(sicminpressoflessione, 2);
                }
                //
                trave.coeff_sicurezza_SLU[0] = Math.Min(trave.coeff_sicurezza_SLU[0], Math.Round(sicminpressoflessione, 2));
                //
                iSeqVer++;
                //
                //scrivo il file di output sul risultato finale
                try
                {
                    // Opens fileout in append mode, so each bar adds its own block after earlier
                    // content. Write errors are caught below and do not stop the bar loop.
                    using (StreamWriter comwri = new StreamWriter(fileout, true))
                    {
                        //
                        comwri.WriteLine("RESULTS BAR " + b.numero.ToString() + " - " + trave.nome);
                        //
                        strtemp = "PF:ncomb=" + icombMN.ToString() + ";";
                        strtemp += "Mx=" + Math.Round(load_minMN.Mx, 2).ToString("0.00") + ";";
                        strtemp += "My=" + Math.Round(load_minMN.My, 2).ToString("0.00") + ";";
                        strtemp += "N=" + Math.Round(load_minMN.Fz, 2).ToString("0.00") + ";";
                        strtemp += "durata=" + load_minMN.durata.ToString() + ";";
                        strtemp += "descr=" + load_minMN.descrizione + ";";
                        strtemp += "combinazione_tipo=" + load_minMN.combinazione_tipo.ToString() + ";";
                        strtemp += "kmod=" + load_minMN.Fx.ToString() + ";";
                        strtemp += "gM=" + load_minMN.Fy.ToString() + ";";
                        strtemp += "xpos=" + load_minMN.xpos_abs.ToString() + ";";
                        // The PF line reports the global critical bending point. The kmod and gM
                        // values come from the reused force slots.
                        comwri.WriteLine(strtemp);
                        //
                        strtemp = "VT:ncomb=" + icombVM.ToString() + ";";
                        strtemp += "Vx=" + Math.Round(load_minVM.Fx, 2).ToString("0.00") + ";";
                        strtemp += "Vy=" + Math.Round(load_minVM.Fy, 2).ToString("0.00") + ";";
                        strtemp += "Mt=" + Math.Round(load_minVM.Mz, 2).ToString("0.00") + ";";
                        strtemp += "durata=" + load_minVM.durata.ToString() + ";";
                        strtemp += "descr=" + load_minVM.descrizione + ";";
                        strtemp += "combinazione_tipo=" + load_minVM.combinazione_tipo.ToString() + ";";
                        strtemp += "kmod=" + load_minVM.Mx.ToString() + ";";
                        strtemp += "gM=" + load_minVM.My.ToString() + ";";
                        strtemp += "xpos=" + load_minVM.xpos_abs.ToString() + ";";
                        // Same layout for the global critical shear-torsion point.
                        comwri.WriteLine(strtemp);
                        //
                    }
                }
                catch (Exception ) { }
            }
            //
            //
            //++++++++++++++++++++++++++++++++++
            //
            try
            {
                // Collects the two envelope lines, so the same text goes both to fileout and to
                // the data file.
                List<string> colFinalCdS = new List<string>();
                //
                //scrivo il file di output sul risultato finale
                using (StreamWriter comwri = new StreamWriter(fileout, true))
                {
                    //
                    comwri.WriteLine("RESULTS TRAVE " + trave.numero.ToString() + " - " + trave.nome);
                    //
                    strtemp = "PF:ncomb=" + icombMN.ToString() + ";" + "Mx=" + Math.Round(load_minMN.Mx, 2).ToString("0.00") + ";";
                    strtemp += "My=" + Math.Round(load_minMN.My, 2).ToString("0.00") + ";";
                    strtemp += "N=" + Math.Round(load_minMN.Fz, 2).ToString("0.00") + ";";
                    strtemp += "durata=" + load_minMN.durata.ToString() + ";";
                    strtemp += "descr=" + load_minMN.descrizione + ";";
                    strtemp += "combinazione_tipo=" + load_minMN.combinazione_tipo.ToString() + ";";
                    strtemp += "kmod=" + load_minMN.Fx.ToString() + ";";
                    strtemp += "gM=" + load_minMN.Fy.ToString() + ";";
                    strtemp += "xpos=" + load_minMN.xpos_abs.ToString() + ";";
                    // The envelope lines add the lowest factor (element 0) and its absolute
                    // position (element 1) to the per-bar fields.
                    strtemp += "csicPF=" + Math.Round(fs_min[0], 3).ToString() + ";";
                    strtemp += "csicPF1=" + Math.Round(fs_min[1], 3).ToString() + ";";
                    comwri.WriteLine(strtemp);
                    colFinalCdS.Add(strtemp);
                    //
                    strtemp = "VT:ncomb=" + icombVM.ToString() + ";" + "Vx=" + Math.Round(load_minVM.Fx, 2).ToString("0.00") + ";";
                    strtemp += "Vy=" + Math.Round(load_minVM.Fy, 2).ToString("0.00") + ";";
                    strtemp += "Mt=" + Math.Round(load_minVM.Mz, 2).ToString("0.00") + ";";
                    strtemp += "durata=" + load_minVM.durata.ToString() + ";";
                    strtemp += "descr=" + load_minVM.descrizione + ";";
                    strtemp += "combinazione_tipo=" + load_minVM.combinazione_tipo.ToString() + ";";
                    strtemp += "kmod=" + load_minVM.Mx.ToString() + ";";
                    strtemp += "gM=" + load_minVM.My.ToString() + ";";
                    strtemp += "xpos=" + load_minVM.xpos_abs.ToString() + ";";
                    strtemp += "csicVT=" + Math.Round(fs_min1[0], 3).ToString() + ";";
                    strtemp += "csicVT1=" + Math.Round(fs_min1[1], 3).ToString() + ";";
                    //
                    comwri.WriteLine(strtemp);
                    colFinalCdS.Add(strtemp);
                    //
                }
                //
                using (StreamWriter comwri = new StreamWriter(outfiledata, true))
                {
                    //
                    strtemp = "DATA VERIFICA TRAVE:" + trave.numero.ToString();
                    comwri.WriteLine(strtemp);
                    //
                    foreach (string s2 in colSic)
                    {
                        comwri.WriteLine(s2);
                    }
                    comwri.WriteLine("]dvt_gen");
                    //
                    comwri.WriteLine("INVILUPPO[");
                    //
                    foreach (string s2 in colFinalCdS)
                    {
                        comwri.WriteLine(s2);
                    }
                    comwri.WriteLine("]dvt");
                }
                colFinalCdS = null;
                //
            }
            catch (Exception ) { }
            //
            combOrd = null;
            combSle = null;
            lCondLoad = null;
            //
            lBeams = null;
            lLoads = null;
            colSic = null;
            lCar = null;
            //
            return sicminpressoflessione;

            //+++++++++++++++++++++++++++++++++++++++++++++++++++++
            #endregion //VERIFICA TRAVE
        }
    }
}
