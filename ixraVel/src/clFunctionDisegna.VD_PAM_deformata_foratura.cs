/*
 * Draws into a VD drawing control: it scales dimension styles to a drawing scale, clears entities
 * and non-library blocks, switches view and render mode, plots a PAM chart from a project's
 * seismic classification, plots original and amplified deformed wall rectangles for one floor, and
 * builds named blocks for hole-row axis lines, support symbols and polylines through point lists.
 * disegna_PAM and disegna_deformata_struttura each zoom, set a top wireframe view and call
 * clear_VD before drawing. They then put their entities on the document's first layer or on the
 * class's named layers. The block builders look a block up by name, erase it and add a fresh one,
 * so a repeated call with the same name replaces the earlier content instead of stacking on it.
 * Errors in the scaling, PAM and deformation routines are shown in a message box and are not
 * thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace ixraVel
{
    partial class clFunctionDisegna
    {
        //
        /// <summary>
        /// funzione di impostazione delle quote grafiche, in modo da adattarle alla scala di visualizzazione
        /// </summary>
        /// <param name="VD"></param>
        /// <param name="scala">1/100 indica 1:100, 100 indica 1:100, il valore per default è 1</param>
        /// <param name="global_mode"></param>
        /// <param name="options">"piante = per applicare le modifiche anche a "stile_quota_piante", 
        /// noth = per non applicare le modifiche al fontsize della quota (corrispondente a "stile_dimensioni")</param>
        public static bool VD_imposta_quote_scala(ref AxVDProLib5.AxVDPro VD, double scala, string global_mode, string options)
        {
            try
            {
                // A zero or negative scale is rejected before any style is touched, because the
                // value is later inverted and used as a divisor.
                if (scala <= 0.0) return false;

                double scala_ok = scala;
                // Both ways of writing the scale become a factor of 1 or less: 100 gives 0.01,
                // 0.01 stays 0.01 and 1 stays 1. A value between 0 and 1 is taken as already
                // inverted.
                if (scala > 1.0) scala_ok = 1.0 / scala;

                //adatto quotatura alla scala di inserimento poiche' utilizzo un fattore di scala relativo ma non un font relativo
                foreach (VDProLib5.vdDimstyle dimx in VD.ActiveDocument.DimStyles)
                {
                    string name = dimx.StyleName;
                    // Only "stile_quota_piante" is filtered, and it is skipped unless options
                    // contains "piante". Every other style is always scaled. A null options string
                    // throws at the first Contains call, and the catch then reports the error and
                    // returns false.
                    switch (name)
                    {
                        case "stile_quota_piante":
                            if (!options.Contains("piante")) continue;
                            break;
                        default:
                            break;
                    }

                    // Every call multiplies the style's current values, so the changes compound:
                    // calling twice with 100 shrinks the arrows by 1/10000. Call it once per fresh
                    // set of styles.
                    dimx.ArrowSize = dimx.ArrowSize * scala_ok;
                    dimx.ExtLineDist1 = dimx.ExtLineDist1 * scala_ok;
                    dimx.ExtLineDist2 = dimx.ExtLineDist2 * scala_ok;
                    // The linear factor moves the opposite way to the sizes. With scale 100, an
                    // arrow of 2.5 becomes 0.025 while a LinearScaleFactor of 1 becomes 100.
                    dimx.LinearScaleFactor = dimx.LinearScaleFactor / scala_ok;

                    dimx.TextDist = dimx.TextDist * scala_ok;
                    // With "noth" the text height is kept, but TextDist above is still scaled.
                    if (!options.Contains("noth"))
                    {
                        dimx.TextHeight = dimx.TextHeight * scala_ok;
                    }
                }
                return true;
                //
            }
            catch (Exception err)
            {
                // The error text is shown, and control then falls through to return false.
                MessageBox.Show("Impossibile impostare correttamente i fonts grafici:\n" + err.Message,
                        "impostazione dxf", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return false;
        }//chiude funzione

        //
        public static void clear_VD(ref AxVDProLib5.AxVDPro VD)
        {
            // Model entities are erased first, then every block except the two default dimension
            // blocks and any block whose name starts with "libblk_" in any letter case.
            VD.ActiveDocument.Entities.EraseAll();//cancello vecchi disegni
            //elimino anche blocchi tranne i default
            foreach (VDProLib5.vdBlock blkx in VD.ActiveDocument.Blocks)//versione VD5
            {
                if (blkx.Name != "VDDIM_DEFAULT" &&
                    blkx.Name != "VDDIM_NONE" &&
                    !(blkx.Name.ToLower().StartsWith("libblk_")))
                {
                    blkx.Erase();
                }
            }
            //
            VD.Redraw();

            // The control's Tag is reset to an empty string. The overload that takes ninterop does
            // not do this.
            VD.Tag = "";
        }//chiude clear VD

        //
        /// <summary>
        /// imposta la vista (dall'alto o 3D), la modalità di rendering e la visualizzazione degli assi
        /// </summary>
        public static void VD_imposta_vista(ref AxVDProLib5.AxVDPro VD, string view_mode, string render_mode = "", bool bshowaxis = false)
        {
            bool cambia_vista = false;
            string vista_attuale = VD.ActiveDocument.View3DMode.ToString();
            // The view is changed only when it differs: "VTOP" is applied only while the current
            // mode reads "vdc_3D", and any other non-empty mode only while it does not. An empty
            // view_mode never changes the view.
            if (view_mode == "VTOP" && vista_attuale == "vdc_3D" && view_mode != "")
            {
                cambia_vista = true;
            }
            if (view_mode != "VTOP" && vista_attuale != "vdc_3D" && view_mode != "")
            {
                cambia_vista = true;
            }
            if (cambia_vista)
            {
                VD.CommandAction.View3D(view_mode);
            }
            // The axis icon is only ever switched on here. Passing false leaves whatever setting
            // the control already has.
            if (bshowaxis)
            {
                VD.ShowWCSAxis = VDProLib5.VdConstUCSIcon.VdUCSIconShowAll;
            }
            // The render mode goes through the same View3D command after any view change, for
            // example "WIRE" as used by disegna_PAM.
            if (render_mode != "")
            {
                VD.CommandAction.View3D(render_mode);
            }
            VD.Refresh();
        }//chiude imposta vista

        //
        /// <summary>
        /// cancella il disegno e inizializza il controllo disegnando e cancellando ninterop linee
        /// </summary>
        public static void clear_VD(ref AxVDProLib5.AxVDPro VD, int ninterop)
        {
            // The clearing steps match the one-argument overload, except that Tag is left as it
            // is.
            VD.ActiveDocument.Entities.EraseAll();//cancello vecchi disegni
            //elimino anche blocchi tranne i default
            foreach (VDProLib5.vdBlock blkx in VD.ActiveDocument.Blocks)//versione VD5
            {
                if (blkx.Name != "VDDIM_DEFAULT" &&
                    blkx.Name != "VDDIM_NONE" &&
                    !(blkx.Name.ToLower().StartsWith("libblk_")))
                {
                    blkx.Erase();
                }
            }
            //
            VD.Redraw();

            // ninterop lines with integer coordinates from -1000 to 999 are added and shown by
            // Refresh, then erased again. Blocks are not cleared a second time, and a zero or
            // negative ninterop adds no lines.
            Random rnd = new Random();
            double[] P1;
            double[] P2;
            for (int n = 0; n < ninterop; n++)
            {
                P1 = new double[] { rnd.Next(-1000, 1000), rnd.Next(-1000, 1000) };
                P2 = new double[] { rnd.Next(-1000, 1000), rnd.Next(-1000, 1000) };
                VD.ActiveDocument.Entities.AddLine(P1, P2);
            }
            VD.Refresh();
            VD.ActiveDocument.Entities.EraseAll();
        }//chiude clear VD

        /// <summary>
        /// Disegna PAM schema
        /// </summary>
        public static bool disegna_PAM(ref AxVDProLib5.AxVDPro VD, clProgetto Progetto)
        {
            // Colours are "(r,g,b)" strings assigned to PenColor.StringValue.
            string color1 = "(200,0,0)";//rosso solo x pam
            string color2 = "(0,0,0)";//nero
            string colorC2 = "(200,200,200)";//grigio chiaro
            // Sxy is the base text height. Titles use 1.5 times this value and the info block uses
            // 1 times it.
            double Sxy = 3.0;//spess xy

            // Nothing is drawn and false is returned when there is no classification, or when its
            // PAM class value is exactly 100.
            if (Progetto.ParametriCalcolo.classificazione_sismica == null) return false;
            if (Progetto.ParametriCalcolo.classificazione_sismica.sismabonus_classe_PAM == 100) return false;//caso pam=100%

            try
            {
                // Zoom, top view and wireframe are set before clear_VD empties the document.
                VD.CommandAction.Zoom("E", null, null);
                VD.CommandAction.View3D("VTOP");//vista dall'alto
                VD.CommandAction.View3D("WIRE");//solo i bordi degli oggetti non ombreggiati

                //cancello e imposto i default
                clear_VD(ref VD);
                // If the document has no layer, a layer "0" is created. If there is still none,
                // the method gives up. Otherwise every chart entity uses the first layer found.
                if (VD.ActiveDocument.Layers.Count < 1)
                {
                    crea_Layer("0", "", "", ref VD);
                }
                if (VD.ActiveDocument.Layers.Count < 1) return false;

                //lista layer
                List<string> ListaNomiLayer = new List<string>();
                foreach (VDProLib5.vdLayer layerx in VD.ActiveDocument.Layers)
                {
                    ListaNomiLayer.Add(layerx.LayerName);
                }
                string LayerName = ListaNomiLayer[0];

                //vd_layer
                VDProLib5.vdLine lineVD;
                VDProLib5.vdCircle circleVD;
                VDProLib5.vdText txtVD;
                string txt;
                double[] InsPt;
                // Both axes are 110 units long, 10% past the 0–100 range that the ticks and labels
                // cover.
                double asseX_max = 100 * 1.1;
                //asse x
                double[] daltroPt = new double[] { 0, 0 };
                double[] Pt = new double[] { asseX_max, 0 };
                lineVD = VD.ActiveDocument.Entities.AddLine(daltroPt, Pt);
                lineVD.LayerName = LayerName;
                lineVD.PenColor.StringValue = color2;
                //
                int ndiv1 = 5;//ogni 5 tacche una tacca lunga
                int ndiv = 0;//num div attuale
                double dx = 2.0;//spaziatura tacche
                double h_tacca = 1.0;//altezza tacche

                daltroPt = new double[] { dx, 0 };
                Pt = new double[] { daltroPt[0], h_tacca };
                // Ticks run every dx = 2 from x = 2 to x = 100, which makes 50 ticks. Every fifth
                // tick (x = 10, 20, … 100) starts at -h_tacca, so it crosses the axis. The
                // do-while stops once x reaches 102.
                do
                {
                    ndiv = ndiv + 1;
                    if (ndiv == ndiv1)//tacca lunga
                    {
                        daltroPt[1] = -Pt[1];//vado sotto
                        ndiv = 0;
                    }
                    lineVD = VD.ActiveDocument.Entities.AddLine(daltroPt, Pt);
                    lineVD.LayerName = LayerName;
                    lineVD.PenColor.StringValue = color2;
                    daltroPt = new double[] { daltroPt[0] + dx, 0 };//incremento x
                    Pt = new double[] { daltroPt[0], h_tacca };
                } while (daltroPt[0] <= 100);

                //etichette asse x
                daltroPt = new double[] { 20 - 0.5 * Sxy, -h_tacca - 1.5 * Sxy };
                // The labels sit at x = 18.5, 38.5, … 98.5 and read 2%, 4%, … 10%. Ten x units
                // therefore stand for 1%, which matches the 1000·lamda plotting below: lamda 0.02
                // lands at x = 20 under "2%".
                for (ndiv = 0; ndiv < 5; ndiv++)//da 5 stampo
                {
                    InsPt = new double[] { daltroPt[0] + ndiv * 20, daltroPt[1] };
                    string testo = ((ndiv + 1) * 2).ToString() + "%";
                    VDProLib5.vdText textVD = VD.ActiveDocument.Entities.AddText(testo, InsPt, Sxy);
                    textVD.LayerName = LayerName;
                    textVD.PenColor.StringValue = color2;
                }//for

                //titolo
                double[] Extension = (double[])VD.ActiveDocument.GetBoundExtends();
                // The title is read from the extents after the axis and labels exist. Extension[1]
                // is used as the lower y bound, as in the height [3]−[1] used later, so the title
                // lands 2·Sxy below everything drawn so far.
                daltroPt = new double[] { asseX_max / 3, Extension[1] - 2 * Sxy };
                txt = "lamda = 1/Tr";
                txtVD = VD.ActiveDocument.Entities.AddText(txt, daltroPt, 1.5 * Sxy);
                txtVD.LayerName = LayerName;
                txtVD.PenColor.StringValue = color2;

                //asse y
                daltroPt = new double[] { 0, 0 };
                Pt = new double[] { 0, asseX_max };
                lineVD = VD.ActiveDocument.Entities.AddLine(daltroPt, Pt);
                lineVD.LayerName = LayerName;
                lineVD.PenColor.StringValue = color2;
                //
                daltroPt = new double[] { 0, dx };
                Pt = new double[] { h_tacca, daltroPt[1] };
                ndiv = 0;
                // The y ticks mirror the x ticks at 2-unit steps up to y = 100. Each long tick
                // also gets a light grey grid line from x = 105 back to the tick's right end at x
                // = 1, so a grid line appears every 10%.
                do
                {
                    ndiv = ndiv + 1;
                    if (ndiv == ndiv1)//tacca lunga e linea di griglia
                    {
                        daltroPt[0] = -Pt[0];//vado dall'altra parte
                        InsPt = new double[] { asseX_max - 5, daltroPt[1] };
                        lineVD = VD.ActiveDocument.Entities.AddLine(InsPt, Pt);
                        lineVD.LayerName = LayerName;
                        lineVD.PenColor.StringValue = colorC2;
                        ndiv = 0;
                    }

                    lineVD = VD.ActiveDocument.Entities.AddLine(daltroPt, Pt);
                    lineVD.LayerName = LayerName;
                    lineVD.PenColor.StringValue = color2;
                    daltroPt = new double[] { 0, daltroPt[1] + dx };//incremento y
                    Pt = new double[] { h_tacca, daltroPt[1] };
                } while (daltroPt[1] <= 100);
                //etichette asse y ogni 20%
                daltroPt = new double[] { -h_tacca - 3 * Sxy, 20 - 0.5 * Sxy };
                // Labels 20%…100% sit at y = 18.5, 38.5, … One y unit is 1%. The three-digit
                // "100%" is shifted a further Sxy to the left.
                for (ndiv = 0; ndiv < 5; ndiv++)//da 5 stampo
                {
                    InsPt = new double[] { daltroPt[0], daltroPt[1] + ndiv * 20 };
                    string testo = ((ndiv + 1) * 20).ToString() + "%";
                    if (ndiv == 4)
                    {
                        InsPt[0] = InsPt[0] - Sxy;//da usare quando simbolo di %
                    }
                    VDProLib5.vdText textVD = VD.ActiveDocument.Entities.AddText(testo, InsPt, Sxy);
                    textVD.LayerName = LayerName;
                    textVD.PenColor.StringValue = color2;
                }//for

                //titolo asse y
                daltroPt = new double[] { daltroPt[0] - Sxy, 50 };
                txt = "%CR";
                txtVD = VD.ActiveDocument.Entities.AddText(txt, daltroPt, 1.5 * Sxy);
                // The y-axis title is rotated 90° about its own insertion point, left of the
                // labels at mid height y = 50.
                txtVD.Rotate(daltroPt, 0.5 * Math.PI);
                txtVD.LayerName = LayerName;
                txtVD.PenWidth = 2.0;
                txtVD.PenColor.StringValue = color2;

                //punti pam
                List<double[]> ListaPunti = new List<double[]>();
                List<string> ListaNomi = new List<string>();

                // The curve starts at (0, 100) with an empty name. Each later point pairs a lamda
                // from the classification with a fixed ordinate: 100, 80, 50, 15, 7 and finally 0
                // at lamda 0.1. The list order is the drawing order.
                double lamda = Progetto.ParametriCalcolo.classificazione_sismica.lamda_SLC;
                double PAM = 100;//SLR
                daltroPt = new double[] { 0, PAM };
                Pt = new double[] { lamda, PAM };
                ListaPunti.Add(daltroPt);
                ListaPunti.Add(Pt);
                ListaNomi.Add("");
                ListaNomi.Add("SLR");
                lamda = Progetto.ParametriCalcolo.classificazione_sismica.lamda_SLR;
                PAM = 80;
                ListaPunti.Add(new double[] { lamda, PAM });
                ListaNomi.Add("SLC");
                lamda = Progetto.ParametriCalcolo.classificazione_sismica.lamda_SLV;
                PAM = 50;//SLV
                ListaPunti.Add(new double[] { lamda, PAM });
                ListaNomi.Add("SLV");
                lamda = Progetto.ParametriCalcolo.classificazione_sismica.lamda_SLD;
                PAM = 15;//SLD
                ListaPunti.Add(new double[] { lamda, PAM });
                ListaNomi.Add("SLD");
                lamda = Progetto.ParametriCalcolo.classificazione_sismica.lamda_SLO;
                PAM = 7;//SLO
                ListaPunti.Add(new double[] { lamda, PAM });
                ListaNomi.Add("SLO");
                lamda = 0.1;
                PAM = 0;//SLID
                ListaPunti.Add(new double[] { lamda, PAM });
                ListaNomi.Add("SLID");

                //disegno pam
                //puntino iniziale
                double R = 1.0;//raggio punti
                // daltroPt is the same (0, 100) array stored as the first list entry. It is drawn
                // without the 1000 scale because its x is 0.
                circleVD = VD.ActiveDocument.Entities.AddCircle(daltroPt, R);
                circleVD.FillBkColor.StringValue = color1;
                circleVD.PenColor.StringValue = color1;
                circleVD.FillMode = VDProLib5.VdConstFill.VdFillModeHatch;

                // The loop starts at 1 because each point draws a segment back to the previous
                // one. For example, lamda 0.004 is plotted at x = 4, the 0.4% position. The red
                // segments get no layer name.
                for (int nu = 1; nu < ListaPunti.Count; nu++)
                {
                    InsPt = new double[] { 1000 * ListaPunti[nu][0], ListaPunti[nu][1] };
                    circleVD = VD.ActiveDocument.Entities.AddCircle(InsPt, R);
                    circleVD.FillBkColor.StringValue = color1;
                    circleVD.PenColor.StringValue = color1;
                    circleVD.FillMode = VDProLib5.VdConstFill.VdFillModeHatch;

                    Pt = new double[] { 1000 * ListaPunti[nu - 1][0], ListaPunti[nu - 1][1] };
                    lineVD = VD.ActiveDocument.Entities.AddLine(InsPt, Pt);
                    lineVD.PenColor.StringValue = color1;

                    txt = ListaNomi[nu];
                    // Each name is placed 2R right of and 2R above its dot.
                    InsPt = new double[] { InsPt[0] + 2 * R, InsPt[1] + 2 * R };
                    txtVD = VD.ActiveDocument.Entities.AddText(txt, InsPt, 1.5 * Sxy);
                    txtVD.LayerName = LayerName;
                    txtVD.PenColor.StringValue = color1;
                }//for
                //testo su sisma attuale
                lamda = Progetto.ParametriCalcolo.classificazione_sismica.lamda_SLV;
                PAM = 50;
                Pt = new double[] { 1000 * lamda + 4 * Sxy, PAM + 5 * Sxy };
                InsPt = new double[] { Pt[0], Pt[1] };
                txt = "classe IS-V = " + Progetto.ParametriCalcolo.classificazione_sismica.classe_sisma_bonus_ISV(-1);
                txtVD = VD.ActiveDocument.Entities.AddText(txt, InsPt, 1 * Sxy);
                txtVD.LayerName = LayerName;
                txtVD.PenColor.StringValue = color2;
                InsPt[1] = InsPt[1] + 1.5 * Sxy;
                // Isv is shown multiplied by 100 and rounded to 2 decimals. PAM further down is
                // only rounded, with no scaling.
                txt = "IS-V = " + Math.Round(100.0 * Progetto.ParametriCalcolo.classificazione_sismica.Isv, 2).ToString() + "%";
                txtVD = VD.ActiveDocument.Entities.AddText(txt, InsPt, 1 * Sxy);
                txtVD.LayerName = LayerName;
                txtVD.PenColor.StringValue = color2;
                InsPt[1] = InsPt[1] + 1.5 * Sxy;
                txt = "classe PAM = " + Progetto.ParametriCalcolo.classificazione_sismica.classe_sisma_bonus_PAM(-1);
                txtVD = VD.ActiveDocument.Entities.AddText(txt, InsPt, 1 * Sxy);
                txtVD.LayerName = LayerName;
                txtVD.PenColor.StringValue = color1;
                InsPt[1] = InsPt[1] + 1.5 * Sxy;
                txt = "PAM(%CR) = " + Math.Round(Progetto.ParametriCalcolo.classificazione_sismica.PAM, 2).ToString() + "%";
                txtVD = VD.ActiveDocument.Entities.AddText(txt, InsPt, 1 * Sxy);
                txtVD.LayerName = LayerName;
                txtVD.PenColor.StringValue = color1;

                VD.CommandAction.Zoom("E", null, null);
            }//try
            catch (Exception err)
            {
                // The message box reports the failure. Entities drawn before the error stay in the
                // document.
                MessageBox.Show("Impossibile disegnare lo schema PAM:\n" + err.Message,
                        "disegna PAM", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return true;
        }//chiude PAMs

        //
        /// <summary>
        /// disegna le posizioni deformate in direzione x e y
        /// restituisce la scala di amplif e lo spostamento max
        /// </summary>
        public static double[] disegna_deformata_struttura(ref clStruttura_platform_frame struttura, ref AxVDProLib5.AxVDPro VD,
            clProgetto Progetto, int npiano, int cond_comb, int num_cond_comb, double amplif, bool btesti)
        {
            // viewMode is a local fixed at 0, so the style blocks below always run and both
            // rectangles end up black with pen width 10.
            string color1 = "(200,0,0)";//stile 2 disegno dekta x
            string color2 = "(0,0,0)";//stile 0 disegno iniziale
            string color1f = "(150,150,150)";// vista della stazione vista dall'alto;
            string colorint = color1f;
            string color1int = color1;
            int viewMode = 0;
            double line_scale0 = 10;
            VDProLib5.vdRect rectVD;
            double[] Pt;
            VDProLib5.vdText textVD;
            string txt;

            // The result holds [0] = the amplification used and [1] = the largest unamplified
            // displacement. Early returns inside the try leave both at 0.
            double[] extensions = new double[2];
            double[] Extension;
            double SizeTxt = 3.0;//default font size

            try
            {
                VD.CommandAction.Zoom("E", null, null);
                VD.CommandAction.View3D("VTOP");//vista dall'alto
                VD.CommandAction.View3D("WIRE");//solo i bordi degli oggetti non ombreggiati

                //cancello e imposto i default
                clear_VD(ref VD);
                if (VD.ActiveDocument.Layers.Count < 1)
                {
                    crea_Layer("0", "", "", ref VD);
                }
                // Missing layers, a null structure or a structure with no floors all return the
                // zeroed result before any geometry is read.
                if (VD.ActiveDocument.Layers.Count < 1) return extensions;

                //
                if (struttura == null) return extensions;
                if (struttura.Piani.Count == 0) return extensions;
                //
                //trovo piano selezionato
                clPiano pianoc = clFunctionsGen.func_Find_piano("", npiano, ref struttura.Piani);

                // When npiano matches no floor, the last floor in the list is used. npiano is then
                // overwritten with that floor's number so the displacement query uses the floor
                // that is actually drawn.
                if (pianoc == null)
                {
                    pianoc = struttura.Piani[struttura.Piani.Count - 1];//ultimo piano
                }

                npiano = pianoc.numero;
                //
                //lista layer
                List<string> ListaNomiLayer = new List<string>();
                foreach (VDProLib5.vdLayer layerx in VD.ActiveDocument.Layers)
                {
                    ListaNomiLayer.Add(layerx.LayerName);
                }
                string layer2 = ListaNomiLayer[0];
                //
                //ottengo coordinate rispetto a Pg e aggiungo gli spostamenti relativi al piano
                int cond_carico = -1;
                int cond_combinaz = -1;
                if (cond_comb == 0) cond_carico = num_cond_comb;
                if (cond_comb == 1) cond_combinaz = num_cond_comb;

                double[] Spostamenti = struttura.spostamenti_calcola_min_max(cond_combinaz, cond_carico, npiano);
                //
                //calcolo lunghezze per rappresentazione su grafici
                double Lunghezza = Math.Max(pianoc.pianta_max_D_X, pianoc.pianta_max_D_Y);//lunghezza max per rappresentazione
                if (Lunghezza <= 0.0) return extensions;
                // When no amplification is given, the largest displacement is drawn as a tenth of
                // the larger plan size. For example, a length of 10000 and a displacement of 5
                // give 0.1·10000/5 = 200. If that displacement is not positive, the given amplif
                // is kept.
                if (amplif <= 0.0 && Spostamenti[1] > 0.0)
                {
                    amplif = 0.1 * Lunghezza / Spostamenti[1];
                }
                //
                clCondizioneCarico ccx = null;
                double spost_x = 0;
                double spost_y = 0;
                double spost_alfa = 0;
                // Columns 1, 2 and 3 of the floor's displacement row are read as x shift, y shift
                // and rotation. The row is read only when the index is inside the matching list.
                if (cond_carico >= 0 && cond_carico < struttura.Condizioni_Carico.Count)
                {
                    spost_x = pianoc.Spostamenti_condizioni[cond_carico][1];
                    spost_y = pianoc.Spostamenti_condizioni[cond_carico][2];
                    spost_alfa = pianoc.Spostamenti_condizioni[cond_carico][3];
                    ccx = struttura.Condizioni_Carico[cond_carico];
                }
                if (cond_combinaz >= 0 && cond_combinaz < struttura.Combinazioni_Carico.Count)
                {
                    spost_x = pianoc.Spostamenti_combinazioni[cond_combinaz][1];
                    spost_y = pianoc.Spostamenti_combinazioni[cond_combinaz][2];
                    spost_alfa = pianoc.Spostamenti_combinazioni[cond_combinaz][3];
                    clCombinazioneCarico cct = struttura.Combinazioni_Carico[cond_combinaz];
                }
                //

                double Max_Sposta = 0;
                double[] Origine = new double[2];
                double[] P1;
                double[] P2;
                foreach (clParete_PlatformFrame muroctrl in struttura.Pareti)
                {
                    // Null walls are skipped. Each remaining wall is drawn twice: once in place
                    // and once deformed.
                    if (muroctrl != null)
                    {
                        //calcolo spostamenti e deformate rispetto a Pg
                        double Distanza = clFunctionsGen.geomDistance(pianoc.Pk, muroctrl.Pg);
                        //linea 1
                        P1 = new double[] { muroctrl.Pin[0], muroctrl.Pin[1] };
                        P2 = new double[] { muroctrl.Pfin[0], muroctrl.Pfin[1] };
                        //calcolo nuova posizione punto x rotazione piano U0=Pmiddle+R*(UP-Pmiddle)
                        double[] P1def = clFunctionsGen.geomPoint2D_rotated(P1, pianoc.Pk, spost_alfa);
                        double[] P2def = clFunctionsGen.geomPoint2D_rotated(P2, pianoc.Pk, spost_alfa);
                        //calcolo spostamento solo traslazionale
                        P1def[0] = P1def[0] + spost_x;
                        P1def[1] = P1def[1] + spost_y;
                        P2def[0] = P2def[0] + spost_x;
                        P2def[1] = P2def[1] + spost_y;

                        //Max_Sposta
                        Distanza = clFunctionsGen.geomDistance(P1, P1def);
                        Max_Sposta = Math.Max(Distanza, Max_Sposta);
                        double alfa_xPL = clFunctionsGen.geomAngle(P1, P1def);

                        //deformo la linea iniziale e quella finale a partire dalle rispettive origini
                        P1def = clFunctionsGen.geomPolar(P1, alfa_xPL, Distanza * amplif);
                        //
                        //deformata per il muro fin
                        //calcolo
                        Distanza = clFunctionsGen.geomDistance(P2, P2def);
                        Max_Sposta = Math.Max(Distanza, Max_Sposta);
                        double alfa_yPL = clFunctionsGen.geomAngle(P2, P2def);
                        //deformo la linea iniziale e quella finale a partire dalle rispettive origini
                        P2def = clFunctionsGen.geomPolar(P2, alfa_yPL, Distanza * amplif);

                        //posizione iniziale
                        Pt = new double[] { 0, -muroctrl.s / 2 };
                        rectVD = VD.ActiveDocument.Entities.AddRect(Pt, muroctrl.b, muroctrl.s);
                        rectVD.LayerName = Layer_pareti;
                        rectVD.PenColor.StringValue = colorint;
                        rectVD.Rotate(Origine, muroctrl.alfa);
                        rectVD.Move(Origine, muroctrl.Pin);

                        if (viewMode == 0)//stile grafico
                        {
                            rectVD.PenColor.StringValue = color2;//
                            rectVD.PenWidth = line_scale0;
                            rectVD.PenStyle = VDProLib5.VdConstPen.VD_ACAD;
                            rectVD.LineTypeScale = 10;
                        }
                        //spostamento totale della parete
                        //trovo angolo della parete deformata
                        double alfaPL = clFunctionsGen.geomAngle(P1def, P2def);//vertice
                        double[] Pc1 = new double[] { 0, -muroctrl.s / 2 };//C1
                        rectVD = VD.ActiveDocument.Entities.AddRect(Pc1, muroctrl.b, muroctrl.s);
                        rectVD.LayerName = Layer_pareti;
                        rectVD.PenColor.StringValue = color1int;
                        rectVD.Rotate(Origine, alfaPL);
                        rectVD.Move(Origine, P1def);

                        if (viewMode == 0)//stile grafico
                        {
                            rectVD.PenColor.StringValue = color2;//
                            rectVD.PenWidth = line_scale0;
                        }
                    }//if parctrl
                }//for parctrl
                extensions[1] = Max_Sposta;
                if (btesti)
                {
                    //titolo del grafico
                    Extension = (double[])VD.ActiveDocument.GetBoundExtends();//versione VD5    
                    // The text size grows with the drawing height, counted in thousands and
                    // rounded. For example, a height of 8400 gives round(8.4) = 8, so the size is
                    // 280. A height up to 500 rounds to 0, which gives zero-height text.
                    SizeTxt = 35 * Math.Round((Extension[3] - Extension[1]) / 1000, 0);
                    // The title starts one text size right of the left bound and four sizes below
                    // the lower bound. The info line follows two sizes lower.
                    Pt = new double[] { Extension[0] + 1 * SizeTxt, Extension[1] - 4 * SizeTxt };
                    txt = "DEFORMATE PIANO " + pianoc.numero.ToString();
                    //
                    if (cond_comb == 0)
                    {
                        // The condition's description is appended only when a valid load condition
                        // was found above.
                        txt = txt + " - CONDIZIONE DI CARICO " + num_cond_comb.ToString();
                        if (ccx != null) txt = txt + " - " + ccx.descrizione;
                    }
                    if (cond_comb == 1)
                    {
                        txt = txt + " - COMBINAZIONE DI CALCOLO " + num_cond_comb.ToString();
                    }
                    textVD = VD.ActiveDocument.Entities.AddText(txt, Pt, SizeTxt);
                    textVD.LayerName = Layer_testi;

                    //info amplificazione e spostamento
                    Pt = new double[] { Pt[0] + 0.5 * SizeTxt, Pt[1] - 2 * SizeTxt };
                    txt = "spostamenti max : " + Math.Round(Max_Sposta, 1).ToString() + " mm";
                    txt = txt + " (fatt. amplif = " + Math.Round(amplif, 1).ToString() + ")";
                    textVD = VD.ActiveDocument.Entities.AddText(txt, Pt, SizeTxt);
                    textVD.LayerName = Layer_testi;
                    extensions[1] = Max_Sposta;
                }
                //
                VD.CommandAction.Zoom("E", null, null);
            }//try
            catch (Exception err)
            {
                MessageBox.Show("Impossibile disegnare la deformata:\n" + err.Message,
                        "disegna deformata", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // The amplification is written even after an error, so the caller gets the computed
            // factor together with whatever displacement was reached.
            extensions[0] = amplif;
            return extensions;
        }//chiude disegna_deformata_struttura

        /// <summary>
        /// Builds a named block of axis lines through rows and columns of holes, each line extended
        /// by delta_L past the end holes. It returns null when there is no boring or no hole. It
        /// returns an empty block when the holes are not all in numbered rows, or when
        /// foratura_circolare_opt is above 1.
        /// </summary>
        public static VDProLib5.vdBlock disegna_blk_linee_foratura(ref AxVDProLib5.AxVDPro VD, ref clForatura foratura,
            double[] Pin, double delta_L, double line_scale, string layername, string blkname, int opt_diagonale)
        {
            //int opt_diagonale= 0 = no diagonale
            //int opt_diagonale= 1 = in base a foratura foratura_ombra

            if (foratura == null) return null;
            if (foratura.Fori.Count == 0) return null;
            int nfori = foratura.Fori.Count;
            //parametri
            if (delta_L <= 0) delta_L = 30;
            if (line_scale <= 0) line_scale = 1;

            if (layername == "")
            {
                layername = Layer_linee_costruzione;
            }
            //check x diagonale
            bool check_griglia = false;//true se foratura in griglia par diagonale
            // Row grouping is used only when every hole has a non-negative fila. A single
            // unnumbered hole disables both row and column lines.
            if (foratura.Fori[0].fila >= 0) check_griglia = true;
            foreach (clForo foro in foratura.Fori)
            {
                if (foro.fila < 0)
                {
                    check_griglia = false;
                    break;
                }
            }

            //
            if (blkname == "")
            {
                // Without a given name, the block name carries the boring's number, so each boring
                // gets its own block.
                blkname = "blk_linee_foratura_temp_" + foratura.numero.ToString();
            }
            VDProLib5.vdBlock Blockfori;
            // An existing block with the same name is erased and re-added, so calling twice
            // replaces the lines instead of duplicating them.
            Blockfori = VD.ActiveDocument.Blocks.FindName(blkname);//serve per erasare eventuali disegni
            if (Blockfori != null)
            {
                Blockfori.Erase();
            }
            //

            //creo un oggetto temporaneo per poi erasarlo a fine calcolo
            Blockfori = VD.ActiveDocument.Blocks.Add(blkname, new double[] { 0, 0 });

            //var punti sulla stessa fila
            List<List<double[]>> ListaFileTrasv = new List<List<double[]>>();//lista x trasv
            List<List<double[]>> ListaFileLong = new List<List<double[]>>();//lista x long
            if (foratura.foratura_circolare_opt <= 1)
            {
                // Consecutive holes with the same fila form one transverse row. A new list starts
                // whenever fila changes, so holes must be ordered by row. For example, fila
                // 0,0,0,1,1,1 gives two lists of three points, while a row number that reappears
                // later opens a separate list.
                if (foratura.numero_file_trasv > 1)//trasv
                {
                    //numero di file e lunghezza linea
                    if (check_griglia)
                    {
                        int fila0 = foratura.Fori[0].fila;
                        double[] Pc = new double[] { foratura.Fori[0].Pin[0], foratura.Fori[0].Pin[1] };
                        double[] Pc_fine0 = new double[] { foratura.Fori[0].Pin[0], foratura.Fori[0].Pin[1] };
                        int num_lunghezze = -1;
                        int current_fila = -1;
                        //numero foro sulla stessa fila
                        List<double[]> ListaFiloFori = new List<double[]>();
                        foreach (clForo forox in foratura.Fori)
                        {
                            if (current_fila != forox.fila)
                            {
                                ListaFiloFori = new List<double[]>();
                                ListaFileTrasv.Add(ListaFiloFori);
                                current_fila = forox.fila;
                            }
                            Pc = new double[] { forox.Pin[0], forox.Pin[1] };
                            ListaFiloFori.Add(Pc);
                        }//for                    
                    }
                }
                //
                if (foratura.numero_file_long > 1)//long
                {
                    //numero di file e lunghezza linea
                    if (check_griglia)
                    {
                        int fila0 = foratura.Fori[0].fila;
                        // Each hole of the first row starts its own column list. For example,
                        // 0,0,0,1,1,1 gives three lists with one point each, and the count of
                        // these lists fixes the number of columns.
                        foreach (clForo forox in foratura.Fori)
                        {
                            if (forox.fila < 0) break;
                            if (forox.fila != fila0) break;//cambio fila
                            double[] Pfila = new double[] { forox.Pin[0], forox.Pin[1] };
                            List<double[]> ListaFiloFori = new List<double[]>();
                            ListaFiloFori.Add(Pfila);
                            ListaFileLong.Add(ListaFiloFori);
                        }//for se foro della stessa fila, messo in ListaFileLong
                        //devo cambiare le file (posso anche non aveer questi dati)
                        double[] Pc = new double[] { foratura.Fori[0].Pin[0], foratura.Fori[0].Pin[1] };
                        double[] Pc_fine0 = new double[] { foratura.Fori[0].Pin[0], foratura.Fori[0].Pin[1] };
                        int num_lunghezze = 0;
                        int current_fila = fila0;
                        num_lunghezze = ListaFileLong.Count;//file per long
                        // Each later row is added column by column: its k-th hole joins the k-th
                        // column list. For example, rows 0,0,1,1,2,2 give two columns of three
                        // points. Holes beyond the first row's count are left out of every column.
                        for (int u = num_lunghezze; u < nfori; u++)
                        {
                            clForo forox = foratura.Fori[u];
                            if (forox.fila != current_fila)//aggiorno
                            {
                                int nfile_c = 0;
                                for (int t = u; t < nfori; t++)//rileggo dalla fine
                                {
                                    clForo forox1 = foratura.Fori[u];
                                    if (forox1.fila != forox.fila || nfile_c >= ListaFileLong.Count)
                                    {
                                        u = u - 1;
                                        current_fila = forox.fila; break;
                                    }
                                    Pc_fine0 = new double[] { forox1.Pin[0], forox1.Pin[1] };
                                    ListaFileLong[nfile_c].Add(Pc_fine0);
                                    nfile_c = nfile_c + 1;
                                    u = u + 1;
                                }
                            }//fine
                        }//for in u
                    }//if check griglia

                }//if
                //
                //disegno ListaFileTrasv
                VDProLib5.vdPolyline polyline;
                double du;
                // The transverse rows, then the longitudinal ones, each drawn as its axis line.
                foreach (List<double[]> ListaTrasv in ListaFileTrasv.Concat(ListaFileLong))
                {
                    if (ListaTrasv != null)
                    {
                        // A line needs at least two points and a non-zero span. Only the first and
                        // last points shape it, so intermediate holes do not bend it. P1 comes
                        // from Pos1 with -delta_L and P2 from Pos2 with +delta_L, both along the
                        // Pos1→Pos2 angle.
                        if (ListaTrasv.Count >= 2)
                        {
                            double[] Pos1 = ListaTrasv[0];
                            double[] Pos2 = ListaTrasv[ListaTrasv.Count - 1];
                            du = clFunctionsGen.geomDistance(Pos1, Pos2);
                            if (du != 0)//posso sommare le lunghezze
                            {
                                double alfa2 = clFunctionsGen.geomAngle(Pos1, Pos2);
                                double[] P1 = clFunctionsGen.geomPolar(Pos1, alfa2, -delta_L);
                                double[] P2 = clFunctionsGen.geomPolar(Pos2, alfa2, delta_L);
                                polyline = Blockfori.AddPolyLine(P1);
                                polyline.AppendVertex(P1);
                                polyline.AppendVertex(Pos1);
                                polyline.AppendVertex(Pos2);
                                polyline.AppendVertex(P2);
                                polyline.LayerName = layername;
                                // The border line type is scaled by line_scale, so the dash
                                // pattern follows the caller's drawing scale.
                                polyline.PenStyle = VDProLib5.VdConstPen.VD_BORDER;
                                polyline.LineTypeScale = line_scale;
                            }
                        }
                    }
                }//asse trasv
            }

            //
            return Blockfori;
        }//chiude funzione linee foratura

        //
        /// <summary>
        /// disegno la mensola/ puntone di vincolo
        /// tipo=0 carrello incastro
        /// tipo=1 carrello a rotolamento
        /// tipo=2 carrello a rotolamento
        /// </summary>        
        public static VDProLib5.vdBlock disegna_blk_vincolo(int tipo, int mode, double Rotaz, double dim,
           string layername, string blkname, ref AxVDProLib5.AxVDPro VD)
        {
            if (blkname == "")
            {
                // Without a given name, the block name carries tipo, so each support type is
                // cached in its own block, and a new call rebuilds it.
                blkname = "blkVincolo_" + tipo.ToString();
            }
            if (layername == "")//placeholder
            {
                layername = Layer_linee_costruzione;
            }
            if (dim <= 0) dim = 1;//placeholder
            //
            VDProLib5.vdBlock Blockfori;//oggetto temporaneo
            //
            Blockfori = VD.ActiveDocument.Blocks.FindName(blkname);//serve per erasare eventuali disegni
            if (Blockfori != null)
            {
                Blockfori.Erase();
            }
            //
            VDProLib5.vdLine lineVD;
            VDProLib5.vdCircle circleVD;
            double R;
            double[] Pincr = new double[] { 0, 0 };//placeholder
            // The block is rebuilt around base point (0, 0), which is also the apex of the
            // triangular symbols.
            Blockfori = VD.ActiveDocument.Blocks.Add(blkname, Pincr);
            double[] P1 = clFunctionsGen.geomPolar(Pincr, PI / 3, -dim);
            double[] P2 = clFunctionsGen.geomPolar(Pincr, -PI / 3, dim);
            // tipo 2 replaces the two base points with points along angle 0 at -dim/2 and +dim/2
            // from the origin.
            if (tipo == 2)
            {
                P1 = clFunctionsGen.geomPolar(Pincr, 0, -dim / 2);
                P2 = clFunctionsGen.geomPolar(Pincr, 0, dim / 2);
            }
            VDProLib5.vdPolyline polylineVD = Blockfori.AddPolyLine(P1);//vertice
            polylineVD.AppendVertex(P1);
            polylineVD.AppendVertex(P2);
            // tipo 0 and 1 close the polyline back through the origin to form a triangle. Any
            // other tipo leaves an open segment from P1 to P2.
            if(tipo==0 || tipo==1)
            {
                polylineVD.AppendVertex(Pincr);
                polylineVD.Flag = VDProLib5.VdConstPlineFlag.VD_CLOSED;
            }
            polylineVD.LayerName = layername;

            if (tipo == 1)//stampo anche i rulli
            {
                // The rollers have radius dim/10 and sit 3R inside each base point and R below it.
                // For example, dim 10 gives R = 1 and centres at P1 + (3, −1) and P2 + (−3, −1).
                R = dim / 10;
                double[] Pc = new double[] { P1[0] + 3*R, P1[1] - R };
                circleVD = Blockfori.AddCircle(Pc,R);
                circleVD.LayerName = layername;
                Pc = new double[] { P2[0] - 3 * R, P2[1] - R };
                circleVD = Blockfori.AddCircle(Pc, R);
                circleVD.LayerName = layername;
                //aggiorno le coordinate dei rulli per far toccare i themi
                P2[1] = P2[1] - 2*R;
                P1[1] = P1[1] - 2*R;
                //
                lineVD = Blockfori.AddLine(P1, P2); 
                lineVD.LayerName = layername;
            }
            
            //riempimento
            int nfile = 6;
            // The hatch strokes are dim/3 long at PI/4, read with -R from each start point. The
            // starts step dim/5 along x from P1 up to P1.x + dim, all at P1's height.
            R = dim / 3;
            double[] Pc0 = new double[] { P1[0], P1[1] };
            for (int u = 0; u <= nfile; u++)
            {
                double[] Pc1 = clFunctionsGen.geomPolar(Pc0, PI / 4, -R);
                lineVD = Blockfori.AddLine(Pc0, Pc1);
                lineVD.LayerName = layername;
                Pc0 = new double[] { P1[0] + u * dim / (nfile-1), Pc0[1] };
            }

            return Blockfori;
        }//chiude mensola

        //
        public static VDProLib5.vdBlock disegna_blk_linee_ListPunti(ref AxVDProLib5.AxVDPro VD,
            List<List<double[]>> ListPt, double[] delta_L, double line_scale, string layername, string blkname)
        {
            // A null list returns null and creates no block.
            if (ListPt == null) return null;
            VDProLib5.vdBlock Blockfori;
            VDProLib5.vdPolyline polyline;
            double[] Pc= new double[2];
            double[] Pc_fine;
            int cont=0;
            //parametri
            if (delta_L == null)
            {
                // A missing array becomes four zeros. A given array is changed in place: negative
                // entries are clamped to 0. It needs at least four entries, because [3] extends
                // the start and [1] extends the end.
                delta_L = new double[4];
            }
            for (cont=0;cont<delta_L.Length; cont++)
            {
                if (delta_L[cont] <= 0) delta_L[cont] = 0;
            }
            if (line_scale <= 0) line_scale = 1;

            if (layername == "")
            {
                layername = Layer_linee_costruzione;
            }
            if (blkname == "")
            {
                blkname = "blk_linee_temp";
            }
            
            // The same erase-and-add as the other block builders, so the default "blk_linee_temp"
            // is overwritten by every call that gives no name.
            Blockfori = VD.ActiveDocument.Blocks.FindName(blkname);//serve per erasare eventuali disegni
            if (Blockfori != null)
            {
                Blockfori.Erase();                
            }
            //
            //creo un oggetto temporaneo per poi erasarlo a fine calcolo
            Blockfori = VD.ActiveDocument.Blocks.Add(blkname, new double[] { 0, 0 });
            
                                
            //
            List<double[]> ListaFileTrasv = new List<double[]>();
            //disegno ListaFileTrasv
            double du;
            foreach (List<double[]> ListaTrasv in ListPt)
            {
                if (ListaTrasv != null)
                {
                    // Lists with fewer than two points are skipped. Only the first and last points
                    // shape the line.
                    if (ListaTrasv.Count >= 2)
                    {
                        Pc = ListaTrasv[0];
                        Pc_fine = ListaTrasv[ListaTrasv.Count - 1];
                        du = clFunctionsGen.geomDistance(Pc, Pc_fine);
                        // A zero-length span is still drawn when either extension is set. For
                        // example, delta_L {0, 10, 0, 5} gives a line from 5 before Pc to 10
                        // beyond Pc_fine.
                        if (du != 0 ||  delta_L[1]!=0 || delta_L[3]!=0 )//posso sommare le lunghezze
                        {                            
                            double alfa2 = clFunctionsGen.geomAngle(Pc, Pc_fine);
                            double[] P1 = clFunctionsGen.geomPolar(Pc, alfa2, -delta_L[3]);
                            double[] P2 = clFunctionsGen.geomPolar(Pc_fine, alfa2, delta_L[1]);
                            polyline = Blockfori.AddPolyLine(P1);
                            polyline.AppendVertex(P1);                            
                            polyline.AppendVertex(Pc);
                            polyline.AppendVertex(Pc_fine);
                            polyline.AppendVertex(P2);
                            polyline.LayerName = layername;
                            // As in the boring block, the border line type is scaled by
                            // line_scale.
                            polyline.PenStyle = VDProLib5.VdConstPen.VD_BORDER;
                            polyline.LineTypeScale = line_scale;
                        }
                    }
                }
            }//asse trasv

            //
            return Blockfori;
        }//chiude funz
    }//chiude classe
}//chiude namespace
