/*
 * Sets up the dimension styles of the active VDPro document, loads drawing settings from a
 * "key:value" text file into class-level fields, erases entities by label and builds the vertex
 * table of a small polyline. imposta_DimStyle and imposta_DimStylePiante fill the static style
 * fields that later dimensioning code reads. Glob_mode is written both by imposta_DimStyle and by
 * file_leggi_dati_drawing, so whichever runs last sets it. Both erase methods walk the whole
 * entity collection, then redraw and refresh the control.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ixraVel
{
    partial class clFunctionDisegna
    {

        public static clParete_PlatformFrame parete_PF_glob;

        /// <summary>
        /// These three styles are set by imposta_DimStyle; the "_cm" and "_m" styles it also
        /// creates are kept in no field and can only be reached by name in the document.
        /// </summary>
        public static VDProLib5.vdDimstyle DimStyle;
        public static VDProLib5.vdDimstyle DimStyle2;
        public static VDProLib5.vdDimstyle DimStyle3;
        /// <summary>
        /// Set by imposta_DimStylePiante.
        /// </summary>
        public static VDProLib5.vdDimstyle DimStylePiante;

        /// <summary>
        /// Copies just the ten properties listed below, not the name or any other setting; if
        /// either style is null it returns and changes nothing.
        /// </summary>
        public static void DimStyleCopy(VDProLib5.vdDimstyle DimOrig, VDProLib5.vdDimstyle DimSDest)
        {
            if (DimOrig == null) return;
            if (DimSDest == null) return;
            DimSDest.TextDist = DimOrig.TextDist;
            DimSDest.TextHeight = DimOrig.TextHeight;
            DimSDest.ArrowSize = DimOrig.ArrowSize;
            DimSDest.ExtLineDist2 = DimOrig.ExtLineDist2;
            DimSDest.ExtLineDist1 = DimOrig.ExtLineDist1;
            DimSDest.DecimalPrecision = DimOrig.DecimalPrecision;
            DimSDest.ScaleFactor = DimOrig.ScaleFactor;
            DimSDest.LinearScaleFactor = DimOrig.LinearScaleFactor;
            
            DimSDest.TextVerJust = DimOrig.TextVerJust;
            DimSDest.ArrowName = DimOrig.ArrowName;
        }

        public static void imposta_DimStyle(ref AxVDProLib5.AxVDPro VD, string global_mode)
        {
            // FindName before Add means a repeated call reuses the existing named style and
            // overwrites its values instead of adding a duplicate.
            DimStyle = VD.ActiveDocument.DimStyles.FindName("stile_quota");
            if (DimStyle == null)
                DimStyle = VD.ActiveDocument.DimStyles.Add("stile_quota");
            DimStyle.TextDist = (2);
            DimStyle.TextHeight = (10);
            // The mode is stored in the class field before the checks below, which test the field
            // and not the parameter.
            Glob_mode = global_mode;
            // In "struttura_PF" mode the text height becomes 100 instead of 10; every other mode
            // keeps 10.
            if (Glob_mode == "struttura_PF")
                DimStyle.TextHeight = (100);
            DimStyle.ArrowSize = (5);
            DimStyle.ExtLineDist2 = (1);
            DimStyle.ExtLineDist1 = (10);
            DimStyle.DecimalPrecision = 0;
            DimStyle.ScaleFactor = 1;
            DimStyle.LinearScaleFactor = 1;

            DimStyle2 = VD.ActiveDocument.DimStyles.FindName("stile_quota2");
            if (DimStyle2 == null)
                DimStyle2 = VD.ActiveDocument.DimStyles.Add("stile_quota2");
            DimStyle2.TextDist = (5);
            DimStyle2.TextHeight = (20);
            // Same mode switch for the second style: height 50 instead of 20. The third style has
            // no mode switch.
            if (Glob_mode == "struttura_PF")
                DimStyle2.TextHeight = (50);
            DimStyle2.ArrowSize = (5);
            DimStyle2.ExtLineDist2 = (20);
            DimStyle2.ExtLineDist1 = (5);
            DimStyle2.DecimalPrecision = 0;
            DimStyle2.ScaleFactor = 1;
            DimStyle2.LinearScaleFactor = 1;
            DimStyle2.TextVerJust = VDProLib5.VdConstDimTextVerJust.VdTextJustUnderDimLine;
            DimStyle2.ArrowName = "VDDIM_NONE";

            DimStyle3 = VD.ActiveDocument.DimStyles.FindName("stile_quota3");
            if (DimStyle3 == null)
                DimStyle3 = VD.ActiveDocument.DimStyles.Add("stile_quota3");
            DimStyle3.TextDist = (2);
            DimStyle3.TextHeight = (10);
            DimStyle3.ArrowSize = (2);
            DimStyle3.ExtLineDist2 = (20);
            DimStyle3.ExtLineDist1 = (2);
            DimStyle3.DecimalPrecision = 0;
            DimStyle3.ScaleFactor = 1;
            DimStyle3.LinearScaleFactor = 1;
            DimStyle3.TextVerJust = VDProLib5.VdConstDimTextVerJust.VdTextJustUnderDimLine;
            DimStyle3.ArrowName = "VDDIM_NONE";

            VDProLib5.vdDimstyle DimStyle1_cm;
            DimStyle1_cm = VD.ActiveDocument.DimStyles.FindName("stile_quota_cm");
            if (DimStyle1_cm == null)
                DimStyle1_cm = VD.ActiveDocument.DimStyles.Add("stile_quota_cm");
            // The copy runs after the base style is fully set, so the centimetre style inherits
            // whatever text height the mode chose.
            DimStyleCopy(DimStyle, DimStyle1_cm);
            // Lengths are scaled by 0.1 and shown with one decimal, so a measured 1234 displays as
            // 123.4.
            DimStyle1_cm.LinearScaleFactor = 0.1;
            DimStyle1_cm.DecimalPrecision = 1;

            VDProLib5.vdDimstyle DimStyle2_cm;
            DimStyle2_cm = VD.ActiveDocument.DimStyles.FindName("stile_quota2_cm");
            if (DimStyle2_cm == null)
                DimStyle2_cm = VD.ActiveDocument.DimStyles.Add("stile_quota2_cm");
            DimStyleCopy(DimStyle2, DimStyle2_cm);
            DimStyle2_cm.LinearScaleFactor = 0.1;
            DimStyle2_cm.DecimalPrecision = 1;

            VDProLib5.vdDimstyle DimStyle3_cm;
            DimStyle3_cm = VD.ActiveDocument.DimStyles.FindName("stile_quota3_cm");
            if (DimStyle3_cm == null)
                DimStyle3_cm = VD.ActiveDocument.DimStyles.Add("stile_quota3_cm");
            DimStyleCopy(DimStyle3, DimStyle3_cm);
            DimStyle3_cm.LinearScaleFactor = 0.1;
            DimStyle3_cm.DecimalPrecision = 1;

            // The metre style is not copied from another; it has its own values, including text
            // height 100 in every mode.
            VDProLib5.vdDimstyle DimStyle_m;
            DimStyle_m = VD.ActiveDocument.DimStyles.FindName("stile_quota_m");
            if (DimStyle_m == null)
                DimStyle_m = VD.ActiveDocument.DimStyles.Add("stile_quota_m");
            DimStyle_m.TextDist = (2);
            DimStyle_m.TextHeight = (100);
            DimStyle_m.ArrowSize = (2);
            DimStyle_m.ExtLineDist2 = (40);
            DimStyle_m.ExtLineDist1 = (2);
            DimStyle_m.DecimalPrecision = 2;
            DimStyle_m.ScaleFactor = 1;
            // Scale 0.001 with two decimals: a measured 1234 displays as 1.23.
            DimStyle_m.LinearScaleFactor = 0.001;
            DimStyle_m.TextVerJust = VDProLib5.VdConstDimTextVerJust.VdTextJustUnderDimLine;
            DimStyle_m.ArrowName = "VDDIM_NONE";
        }

        /// <summary>
        /// Find-or-add as in imposta_DimStyle, then fixed values are written.
        /// </summary>
        public static void imposta_DimStylePiante(ref AxVDProLib5.AxVDPro VD, double scala)
        {

            DimStylePiante = VD.ActiveDocument.DimStyles.FindName("stile_quota_piante");
            if (DimStylePiante == null)
                DimStylePiante = VD.ActiveDocument.DimStyles.Add("stile_quota_piante");
            DimStylePiante.TextDist = (5);
            DimStylePiante.TextHeight = (20);
            DimStylePiante.ArrowSize = (10);
            DimStylePiante.ExtLineDist2 = (40);
            DimStylePiante.ExtLineDist1 = (5);
            DimStylePiante.DecimalPrecision = 0;
            DimStylePiante.ScaleFactor = 1;
            DimStylePiante.LinearScaleFactor = 1;
        }

        public static void file_leggi_dati_drawing(string filename)
        {
            string filenameex;

            filenameex = filename;
            // The default parameter path is rebuilt under the startup "temp" folder only when no
            // name is given and the stored path does not exist. A file still missing after that
            // falls through to the existence check below and shows the error.
            if ((filename == "") && (!File.Exists(FileDataDrawig)))
                FileDataDrawig = Path.Combine(Path.Combine(Application.StartupPath, "temp"), "data_drawing.dat");
            // A non-empty filename is used as given and the stored default path is left untouched.
            if (filenameex == "")
                filenameex = FileDataDrawig;
            if (!File.Exists(filenameex))
            {
                // On a missing file the method shows the error and returns, so every setting keeps
                // its previous value.
                MessageBox.Show("Impossibile leggere i parametri di disegno dal file " + filenameex, "parametri disegno", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            using (StreamReader fstr = new StreamReader(filenameex))
            {

                string line = "";
                // The loop really ends through the break on null at end of file.
                do
                {

                    line = fstr.ReadLine();
                    if (line == null)
                        break;

                    // The line is split at every colon and only the first two pieces are read, so
                    // a value holding a colon is cut there: "Layer_quote:a:b" yields "a". Lines
                    // without a colon are skipped.
                    string[] ss = line.Split(':');
                    if (ss.Length >= 2)
                    {
                        // Keys are compared exactly, case-sensitive and without trimming; unknown
                        // keys are ignored, and a key repeated later in the file overwrites the
                        // earlier value.
                        if (ss[0] == "Glob_mode")
                        {
                            // Text values are trimmed of surrounding spaces; numeric values below
                            // are passed untrimmed to the clFunctionsGen converters.
                            Glob_mode = ss[1].Trim();
                        }
                        else
                        {
                            if (ss[0] == "Glob_mode2")
                            {
                                Glob_mode2 = ss[1].Trim();
                            }
                            else
                            {
                                if (ss[0] == "Layer_quote")
                                {
                                    Layer_quote = ss[1].Trim();
                                }
                                else
                                {
                                    if (ss[0] == "DimDist")
                                    {
                                        DimDist = clFunctionsGen.func_converti_string_to_db(ss[1]);
                                    }
                                    else
                                    {
                                        if (ss[0] == "distDis")
                                        {
                                            distDis = clFunctionsGen.func_converti_string_to_db(ss[1]);
                                        }
                                        else
                                        {
                                            // The key in the file is "tsbPF_disegna_paretePF_sup",
                                            // while the field it sets is bPF_disegna_paretePF_sup.
                                            if (ss[0] == "tsbPF_disegna_paretePF_sup")
                                            {
                                                bPF_disegna_paretePF_sup = clFunctionsGen.func_converti_string_to_int(ss[1]);
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                while (line != null);
                fstr.Close();
                fstr.Dispose();
            }
        }

        /// <summary>
        /// Erases every entity whose Label equals label or label + "_expl" and returns 1 if at
        /// least one was erased, otherwise 0.
        /// </summary>
        public static int elemento_onoff(string label,
                                    ref AxVDProLib5.AxVDPro VD,
                                    string colorstring,
                                    bool clearall)
        {
            if (colorstring == "")
                colorstring = "(120,120,60)";
            if (colorstring == "red")
                colorstring = "(220,0,0)";

            clTrave trave = new clTrave();
            string layername = trave.layername;

            string labelexpl = label + "_expl";
            int fl = 0;

            try
            {

                // Every entity in the document is checked, so all matching copies are erased, not
                // just the first.
                foreach (VDProLib5.vdFigure oEntity in VD.ActiveDocument.Entities)
                {
                    if (oEntity != null)
                    {
                        if ((oEntity.Label == label) || (oEntity.Label == labelexpl))
                        {
                            // segmento già esistente: lo cancello!
                            oEntity.Erase();
                            fl = 1;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // The redraw runs even when nothing matched or the loop was cut short by an exception;
            // any exception is swallowed, and fl then reflects only the erases done before it.
            VD.Redraw();
            ((Control)VD).Refresh();
            return fl;
        }

        /// <summary>
        /// Like elemento_onoff but matches only the exact label; returns 1 if anything was erased,
        /// else 0.
        /// </summary>
        public static int elemento_elimina(string label,
                                    ref AxVDProLib5.AxVDPro VD)
        {
            int fl = 0;

            try
            {

                foreach (VDProLib5.vdFigure oEntity in VD.ActiveDocument.Entities)
                {
                    if (oEntity != null)
                    {
                        if (oEntity.Label == label)
                        {
                            // entità esistente: la cancello!
                            oEntity.Erase();
                            fl = 1;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            VD.Redraw();
            ((Control)VD).Refresh();
            return fl;
        }
    
    
    
        /// <summary>
        /// Returns six (x, y) rows for a horizontal line from 0 to L with a zig-zag at its
        /// midpoint: up to +h, down to -h, back to 0. Row 0 stays (0, 0).
        /// </summary>
        public static double[,] get_vertici_pl_linea_di_taglio(double L,
                                                               double h)
        {
            double[,] vertici = new double[6, 2];
            int j;
            double smussod2;

            // For L <= 0 the all-zero table is returned.
            if (L <= 0)
                return vertici;
            // A missing or negative height defaults to a tenth of the length.
            if (h <= 0)
                h = L / 10;
            smussod2 = h / 2;
            // j++ moves to the next row only after its y is written; row 1 sets only x, so its y
            // keeps the default 0. Example L = 100, h = 0: h becomes 10, half-width 5, rows (0,0),
            // (45,0), (47.5,10), (52.5,-10), (55,0), (100,0).
            j = 1;
            vertici[j++, 0] = L / 2 - smussod2;
            vertici[j, 0] = L / 2 - smussod2 / 2;
            vertici[j++, 1] = h;
            vertici[j, 0] = L / 2 + smussod2 / 2;
            vertici[j++, 1] = -h;
            vertici[j, 0] = L / 2 + smussod2;
            vertici[j++, 1] = 0;
            vertici[j, 0] = L;
            vertici[j++, 1] = 0;

            return vertici;
        }
    
    }
}
