/*
 * Checks a timber beam for fire resistance. It builds the fire load combination and reads the
 * beam's internal forces for it. It shrinks the section by the charring depth on the sides chosen
 * by fuoco_esposizione_lato, then runs axial-bending and shear-torsion checks on every force
 * sample. The lowest safety factor goes into fuoco_verifica_status, a summary block may be
 * appended to a data file, and the beam's original b and h are restored. An empty return string
 * means the check ran or was skipped; any other string is an error message.
 */
using System;
using System.Collections.Generic;

namespace ixraVel
{
    public partial class clFunctionExtra
    {
        public static string trave_verifica_fuoco_da_file(ref clTrave trave, string basename, string fileinput, string fileout, double dxin, double dxfin,
                            List<clCondizioneCarico> Condizioni_carico, clFuoco FuocoData, string filewritedata)
        {            
            if (trave == null) { return "trave inesistente"; }
            // The status is set to -1 before any early return, so a skipped or failed check leaves
            // -1 for callers.
            trave.fuoco_verifica_status = -1;
            // A negative option skips the check and returns an empty string while the status stays
            // at -1.
            if (trave.fuoco_opt_verifica < 0) { return ""; }
            clFunctionsGen.filename_dativerifica_travi( "", basename);
            double csmin = 999;
            string str;
            List<string> filenames = new List<string>();
            System.IO.StreamWriter writer = null;
            trave.inst_calcola_parametri();
            clCombinazioneCarico Combinazione_fuoco;
            double csic;
            

            Combinazione_fuoco = clFunctionsGen.combinazione_fuoco(ref Condizioni_carico);
            if (Combinazione_fuoco == null) { return "combinazione fuoco non generata"; }
            // Without fire data, a default object is used, with the required time taken from the
            // beam.
            if (FuocoData == null) { FuocoData = new clFuoco(); FuocoData.treq = trave.fuoco_treq; }
            FuocoData.beta_n_calcola(trave.legno);
            double betan = FuocoData.beta_n;
            
            // def is the charring depth at the required fire time; the error message below reports
            // it in mm.
            double def = FuocoData.sezione_def(FuocoData.treq);
            List<clCarico> SollecitazioniFinite;
            SollecitazioniFinite = trave.get_sollecitazioni_combinate_da_file(Combinazione_fuoco, ref Condizioni_carico);
            // When capriata_numero is zero or less, the combined forces read above are replaced by
            // forces read directly for the combination number.
            if (trave.capriata_numero <= 0) { SollecitazioniFinite = trave.get_sollecitazioni_da_file(-1, Combinazione_fuoco.numero, 1); }
            double b_orig = trave.b;
            double h_orig = trave.h;
            double b_rid = b_orig;
            double h_rid = h_orig;
            // Each side whose flag is 0 loses def from the matching dimension. Sides 1 and 3
            // reduce b, and sides 0 and 2 reduce h. With b=120, h=240, def=30 and all flags 0, the
            // result is b_rid=60 and h_rid=180.
            if (trave.fuoco_esposizione_lato[1] == 0) b_rid = b_rid - def;
            if (trave.fuoco_esposizione_lato[3] == 0) b_rid = b_rid - def;
            if (trave.fuoco_esposizione_lato[0] == 0) h_rid = h_rid - def;
            if (trave.fuoco_esposizione_lato[2] == 0) h_rid = h_rid - def;
            if (h_rid <= 0 || b_rid <= 0)
            {
                // A vanished section gives status 0, and b and h are still untouched at this
                // point.
                trave.fuoco_verifica_status = 0;
                return "sezione ridotta di dimensioni nulle: def=" + (Math.Round(def, 1)).ToString() + " mm";
            }
            //calcola parametri
            trave.b = b_rid;
            trave.h = h_rid;
            trave.inst_calcola_parametri(); 
            csmin = 999;
            double kmod = FuocoData.kmod;
            double gM = FuocoData.gM;
            // A non-positive kmod or gM falls back to 1, which leaves the resistance unscaled.
            if (kmod <= 0) kmod = 1;
            if (gM <= 0) gM = 1;
            // -1 means no check has run yet. It forces the first sample to be checked even when
            // all its forces are zero, so each check records a governing sample.
            double csmin_Pf = -1;
            double csmin_Vt = -1;
            clCarico Ned_Mxd_Myd = new clCarico();
            clCarico Vxd_Vyd_Mzd = new clCarico();
            double Nd, Mxd, Myd, Mzd, Vxd, Vyd;
            double[] Cver_array, Cver_array2;
            foreach (clCarico carico in SollecitazioniFinite)
            {
                // Forces are scaled by 1000 before the checks and divided back when the governing
                // sample is stored.
                Nd = (carico.Fz) * 1000; Mxd = (carico.Mx) * 1000; Myd = (carico.My) * 1000; Mzd = (carico.Mz) * 1000; Vxd = (carico.Fx) * 1000; Vyd = (carico.Fy) * 1000;
                if (Nd != 0 || Mxd != 0 || Myd != 0 || csmin_Pf < 0)
                {
                    Cver_array = clFunctionsGen.calcola_cver_presso_flessione2(trave, Mxd, Myd, Nd, kmod, gM, frmMain.Progetto.ParametriCalcolo.Norma);
                    // The safety factor is the reciprocal of the utilisation in element 0, so a
                    // utilisation of 0.5 gives 2. A utilisation of zero is mapped to 999 instead
                    // of infinity.
                    csic = (1 / Cver_array[0]);
                    if (Cver_array[0] == 0) csic = 999;
                    // Only the sample with the lowest factor is kept, along with its position, for
                    // the summary.
                    if (csmin_Pf < 0 || csic < csmin_Pf)
                    {
                        csmin_Pf = csic;
                        Ned_Mxd_Myd.Fz = Nd / 1000; Ned_Mxd_Myd.Mx = Mxd / 1000; Ned_Mxd_Myd.My = Myd / 1000;
                        Ned_Mxd_Myd.xpos_abs = carico.xpos_abs;
                    }
                    csmin = Math.Min(csmin, csic);
                }
                if (Mzd != 0 || Vxd != 0 || Vyd != 0 || csmin_Vt < 0)
                {
                    Cver_array2 = clFunctionsGen.calcola_cver_tag_tors2(trave, Vxd, Vyd, Mzd, kmod, gM, frmMain.Progetto.ParametriCalcolo.Norma);
                    csic = (1 / Cver_array2[0]);
                    if (Cver_array2[0] == 0) csic = 999;
                    if (csmin_Vt < 0 || csic < csmin_Vt)
                    {
                        csmin_Vt = csic;
                        Vxd_Vyd_Mzd.Fx = Vxd / 1000; Vxd_Vyd_Mzd.Fy = Vyd / 1000; Vxd_Vyd_Mzd.Mz = Mzd / 1000;
                        Vxd_Vyd_Mzd.xpos_abs = carico.xpos_abs;
                    }
                   
                    csmin = Math.Min(csmin, csic);
                }
            }

            // The status is the minimum over both checks, or 999 if the force list was empty.
            trave.fuoco_verifica_status = csmin; 



            //scrive riepilogo verifiche
            if (System.IO.File.Exists(filewritedata))
            {
                using (writer = new System.IO.StreamWriter(filewritedata, true))
                {
                    str = "TRAVE " + trave.numero.ToString() + "[";
                    writer.WriteLine(str);

                    str = "data:beta_n=" + betan.ToString() + ";";
                    str = str + "def=" + def.ToString() + ";"; 
                    str = str + "b_rid=" + b_rid.ToString() + ";";
                    str = str + "h_rid=" + h_rid.ToString() + ";";
                    str = str + "kmod=" + kmod.ToString() + ";";
                    str = str + "gm=" + gM.ToString() + ";";
                    writer.WriteLine(str);

                    str = "instab:inst_Kcx=" + Math.Round(trave.inst_Kcx, 2).ToString() + ";";
                    str = str + "inst_Kcy=" + Math.Round(trave.inst_Kcy, 2).ToString() + ";";
                    str = str + "inst_Kmx=" + Math.Round(trave.inst_Kmx, 2).ToString() + ";";
                    str = str + "inst_Kmy=" + Math.Round(trave.inst_Kmy, 2).ToString() + ";";
                    str = str + "inst_lamda_rel_x=" + Math.Round(trave.inst_lamda_rel_x, 2).ToString() + ";";
                    str = str + "inst_lamda_rel_x_m=" + Math.Round(trave.inst_lamda_rel_x_m, 2).ToString() + ";";
                    writer.WriteLine(str);

                    // csmin_Pf and csmin_Vt print -1 when no sample was checked.
                    str = "PF:csic=" + Math.Round(csmin_Pf, 3).ToString() + ";";
                    str = str + "N=" + Ned_Mxd_Myd.Fz.ToString() + ";";
                    str = str + "Mx=" + Ned_Mxd_Myd.Mx.ToString() + ";";
                    str = str + "My=" + Ned_Mxd_Myd.My.ToString() + ";";
                    str = str + "xpos=" + Ned_Mxd_Myd.xpos_abs.ToString() + ";";
                    writer.WriteLine(str);

                    str = "VT:csic=" + Math.Round(csmin_Vt, 3).ToString() + ";";
                    str = str + "Vx=" + Vxd_Vyd_Mzd.Fx.ToString() + ";";
                    str = str + "Vy=" + Vxd_Vyd_Mzd.Fy.ToString() + ";";
                    str = str + "Mz=" + Vxd_Vyd_Mzd.Mz.ToString() + ";";
                    str = str + "xpos=" + Vxd_Vyd_Mzd.xpos_abs.ToString() + ";";
                    writer.WriteLine(str);

                    writer.WriteLine("]");
                }
            }

            // The section and its instability parameters are restored, so later checks on this
            // beam use the full section.
            trave.b = b_orig;
            trave.h = h_orig;
            trave.inst_calcola_parametri();

            return "";
        }
    }
}
