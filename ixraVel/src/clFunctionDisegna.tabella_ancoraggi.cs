/*
 * Builds a drawing block that tabulates anchor entries, one row per printable anchor, and returns
 * it. For each row the method draws into a temporary block: a 2D sketch of the rod with its
 * dimensions, the `libblk_dado_std_d1` block, an optional rondella, hatched ground marks and the
 * stack of plate and beam layers. It then writes a column of descriptive text beside the sketch.
 * Each finished row is inserted below the rows already in the result block, exploded into it and
 * erased, so the table grows downward. A header and an optional border are added last. Text
 * heights come from `frmMain.Progetto.settings`, and layer and dimension-style names come from
 * members of the partial class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ixraVel;


using VDProLib5;
using AxVDProLib5;


namespace ixraVel
{
    partial class clFunctionDisegna
    {
        /// <summary>
        /// Either a list or a single item (or both) may be passed for anchors and tirafondi; a
        /// single item is appended to the list. Rows are drawn only from `ListAncoraggi`, while
        /// `ListTirafondi` only counts toward the emptiness check. With `bordo` equal to 1 a frame
        /// is drawn around the table. The returned block is the one named `blkTabname` in the
        /// active document.
        /// </summary>
        public static vdBlock disegna_tabella_ancoraggi(string blkTabname, List<clBloccoAncoraggio> ListAncoraggi, clBloccoAncoraggio Ancoraggio1, List<clTirafondo> ListTirafondi, clTirafondo tirafondo1, ref AxVDPro VD, string header, int bordo = 0)
        {
            vdBlock blk = null;

            vdInsert ins = null;

            vdText txt = null;
            vdRect rect = null;
            vdLine line = null;

            vdDimension  quota = null;
            vdPolyline Pline = null;

            double[] bbox = null;

            double[] punto = new double[3];
            double[] punto0 = new double[3];
            double[] punto0s = new double[3];
            double[] puntos = new double[3];
            double[] punto2 = new double[2];
            double[] origine = new double[2];

            string stringa = "";

            double th1 = frmMain.Progetto.settings.dxf_text_H1_main;
            double th2 = frmMain.Progetto.settings.dxf_text_H2_main;
            double th3 = frmMain.Progetto.settings.dxf_text_H3_main;

            double th1s = frmMain.Progetto.settings.dxf_text_H1_sec;
            double th2s = frmMain.Progetto.settings.dxf_text_H2_sec;
            double th3s = frmMain.Progetto.settings.dxf_text_H3_sec;

            double th2b = th2s;
            double th3b = th2b *1.5;

            int n;
            double L = 0;

            // When the caller passes its own list together with `Ancoraggio1`, that list object
            // itself gains the item, so the caller sees it afterwards.
            if (ListAncoraggi == null && Ancoraggio1 != null) { ListAncoraggi = new List<clBloccoAncoraggio>(); }
            if (Ancoraggio1 != null) { ListAncoraggi.Add(Ancoraggio1); }

            if (ListTirafondi == null && tirafondo1 != null) { ListTirafondi = new List<clTirafondo>(); }
            if (tirafondo1 != null) { ListTirafondi.Add(tirafondo1); }

            // Only an empty string is replaced by the default name; a null name is passed on as
            // is.
            if (blkTabname == "") { blkTabname = "blk_tabella_ancoraggi"; }

            // Any block already carrying this name is removed and recreated empty at the origin,
            // so redrawing the table replaces the old content instead of stacking new rows onto
            // it.
            blk = VD.ActiveDocument.Blocks.FindName(blkTabname);
            
            try
            {
                if (blk != null)
                {
                    VD.ActiveDocument.Blocks.RemoveItem(blk);
                }
                blk = VD.ActiveDocument.Blocks.Add(blkTabname, origine);

                // With nothing to draw, the freshly created empty block is returned rather than
                // null.
                if (ListAncoraggi == null && ListTirafondi == null) { return blk; ; }
                
                n = 0;
                if (ListAncoraggi != null) { n = n + ListAncoraggi.Count; }
                if (ListTirafondi != null) { n = n + ListTirafondi.Count; }
                if (n == 0) { return blk;  }
                

                int riga = 0;
                foreach (clBloccoAncoraggio a in ListAncoraggi)
                {
                    // Anchors with `stampa` equal to 0 or without a tirafondo produce no row, and
                    // `riga` is not advanced for them.
                    if (a.stampa == 0) { continue; }

                    clTirafondo t = a.tirafondo;
                    if (t == null) { continue; }
                    
                                        
                    // The lengths are rounded on the tirafondo object itself, so the text below
                    // shows whole numbers and the rounded values stay on the object after this
                    // call.
                    t.L = Math.Round(t.L);
                    t.Lsvett = Math.Round(t.Lsvett);
                    t.Lnetta = Math.Round(t.Lnetta);

                    riga++;
                    double[] posizione = new double[2];
                    
                    // disegno rappresetazione ancorante

                    //block contenitore singola riga                
                    vdBlock blkanc = VD.ActiveDocument.Blocks.Add("blk_anc_temp_"+riga.ToString(), origine);

                    // `dtot` is the total height of the plate stack drawn further down. For
                    // example, `piastre_s` {10, -20} gives 30. The rod sketch starts `dtot` above
                    // the row's base, so the stack fills exactly the space below it.
                    double dtot = 0;
                    foreach(double d in t.piastre_s ) { dtot = dtot + Math.Abs(d); }
                    
                    int tipo_ancoraggio = t.ancoraggio_tipo;

                    L = 0;

                    vdBlock blkdettaglio = VD.ActiveDocument.Blocks.FindName(t.blk2D_dettaglio);

                    // The detail block is looked up again only after this call, so a block this
                    // call creates under `t.blk2D_dettaglio` is picked up by the check below.
                    disegna_tirafondo_blk2D(t, ref VD, true, true);

                    double[] p0 = new double[] { posizione[0], posizione[1] + dtot };
                    
                    double angolo = 0;
                    
                    // With a detail block, its bounding box (xmin, ymin, xmax, ymax) drives the
                    // dimensions; otherwise a plain rectangle of width `d` and height `L` stands
                    // in for the rod.
                    if (VD.ActiveDocument.Blocks.FindName(t.blk2D_dettaglio) != null)
                    {
                        
                        vdBlock blk2dsotto = VD.ActiveDocument.Blocks.FindName(t.blk2D_dettaglio);
                        bbox = (double[])blk2dsotto.GetBoundingBox();

                        p0 = new double[] { 0, punto[1] - (0 * t.Leff_ancoraggio) + dtot };
                        
                        ins = blkanc.InsertBlock(p0, t.blk2D_dettaglio, 1, 1, angolo);
                        ins.Invalidate();
                        ins.LayerName = t.layername;

                                               
                        // `punto0` is the lower end of the first dimension: the bottom of the
                        // detail block, or for `ancoraggio_tipo` 0 the point `Lsvett - L` from
                        // `p0`. For example, `Lsvett` 150 and `L` 200 put it 50 below `p0`.
                        punto0[0] = p0[0];
                        punto0[1] = p0[1] + bbox[1];

                        if (a.tirafondo.ancoraggio_tipo == 0) //barra filettata
                        {
                            punto0[1] = p0[1] + t.Lsvett-t.L;
                        }

                        // The dimension line sits right of the rod at 20 + d/2 + 50; for `d` = 16
                        // that is 78 right of `punto0`.
                        puntos[0] = punto0[0] + 20 + a.tirafondo.d / 2 + 50;
                        puntos[1] = punto0[1];                        
                        quota = blkanc.AddDimAligned(p0, punto0, puntos);  
                        quota.LayerName = Layer_quote;
                        quota.StyleName = DimStyle2.StyleName;

                        
                        // The second dimension runs from the detail's top (for type 0, from `L`
                        // above `punto0`) down to `punto0`. It is pushed a further 50 to the right
                        // so it does not overlap the first.
                        if (a.tirafondo.Lsvett > 0 )
                        {
                            punto[0] = p0[0];
                            punto[1] = p0[1] + bbox[3];
                            punto0s = (double[])punto.Clone();

                            if (a.tirafondo.ancoraggio_tipo == 0 ) //barra filettata
                            {
                                punto0s[1] = punto0[1] + t.L;
                            }
                                                        

                            puntos[0] = puntos[0] + 50;
                            puntos[1] = puntos[1];
                            quota = blkanc.AddDimAligned(punto0s, punto0, puntos);
                            quota.LayerName = Layer_quote;
                            quota.StyleName = DimStyle2.StyleName;
                        }


                        // For type 0, two dimensions on the left side measure `Leff_ancoraggio` up
                        // from `punto0`, and the span from that same top point down to `p0`.
                        if (a.tirafondo.Leff_ancoraggio > 0 && t.ancoraggio_tipo == 0)
                        {
                            punto[0] = punto0[0];
                            punto[1] = punto0[1] + a.tirafondo.Leff_ancoraggio;

                            puntos[0] = punto0[0] - 20 - a.tirafondo.d / 2 - 50;
                            puntos[1] = punto0[1];
                            quota = blkanc.AddDimAligned(punto, punto0, puntos);
                            quota.LayerName = Layer_quote;
                            quota.StyleName = DimStyle2.StyleName;

                            quota = blkanc.AddDimAligned(punto, p0, puntos);
                            quota.LayerName = Layer_quote;
                            quota.StyleName = DimStyle2.StyleName;
                        }
                    }
                    else
                    {   
                        // Fallback sketch: the rectangle starts at `p0`, a centre line overruns it
                        // by 5 at both ends, and one dimension gives `L`.
                        rect = blkanc.AddRect(p0, a.tirafondo.d, a.tirafondo.L);
                        rect.LayerName = a.tirafondo.layername;

                        puntos[0] = posizione[0] + a.tirafondo.d / 2;
                        puntos[1] = posizione[1] - 5;

                        //linea di mezza
                        punto0s[0] = posizione[0] + a.tirafondo.d / 2;
                        punto0s[1] = posizione[1] + a.tirafondo.L + 5;
                        line = blkanc.AddLine(puntos, punto0s);
                        line.LayerName = a.tirafondo.layername; 
                        line.PenStyle = VdConstPen.vdPenBLACK;
                        line.LineTypeScale = 0.5 * linescale;

                        L = a.tirafondo.L ;
                        puntos[0] = posizione[0];
                        puntos[1] = posizione[1] + L + 10;

                        puntos[0] = posizione[0];
                        puntos[1] = posizione[1] + a.tirafondo.L ;

                        // The overall length dimension is offset 0.2·`DimDist` + 50 to the right
                        // of the rod's left edge.
                        punto0[0] = puntos[0] + 0.2 * DimDist + 50;
                        punto0[1] = puntos[1];

                        quota = blkanc.AddDimAligned(posizione, puntos, punto0);
                        quota.LayerName = Layer_quote; ;
                        quota.StyleName = DimStyle2.StyleName;
                    }

                    // `esiste` acts as a 0/1 multiplier, so the insertion point is raised by the
                    // rondella height only when one exists. For example, H = 3 with `esiste` 1
                    // puts it 3 above `p0`.
                    puntos[0] = p0[0];
                    puntos[1] = p0[1] + a.tirafondo.rondella.H * a.tirafondo.rondella.esiste;


                    // provo il blocco pre personalizzato
                    try
                    {
                        // The block is scaled by the rod diameter on both axes and rotated by PI.
                        // The empty catch lets the row continue if this insert throws for any
                        // reason.
                        ins = blkanc.InsertBlock(puntos, ("libblk_dado_std_d1"), a.tirafondo.d, a.tirafondo.d, PI);
                        ins.Invalidate();
                        ins.LayerName = a.tirafondo.layername;
                    }
                    catch { }

                    // The rondella rectangle is centred on the rod and spans from the raised
                    // insertion point down by H. For example, `dext` 30 and H 3 give a 30-wide
                    // band starting 15 left of the axis.
                    if (a.tirafondo.rondella.esiste == 1)
                    {
                        puntos[0] = puntos[0] - a.tirafondo.rondella.dext / 2;
                        puntos[1] = puntos[1] - a.tirafondo.rondella.H;

                        rect = blkanc.AddRect(puntos, a.tirafondo.rondella.dext, a.tirafondo.rondella.H);
                        rect.LayerName = a.tirafondo.layername; ;
                    }

                    // The instance is created only to read its `layername` for the ground marks.
                    clAstaCA astaCA = new clAstaCA();

                    //gancio sotto
                    puntos[0] = -t.d / 2 - 1;
                    // The ground marks start at the base of the plate stack, 1 beyond the rod's
                    // left edge. Each arm is 50 long.
                    puntos[1] = p0[1] - dtot;
                    punto0 = (double[])puntos.Clone(); ;

                    puntos[0] = punto0[0] - 50;
                    puntos[1] = punto0[1];

                    line = blkanc.AddLine(punto0, puntos);
                    line.LayerName = astaCA.layername;

                    double Lpasso = 10;
                    double Ldelta = 10;
                    // Ticks are 10 apart and drawn as 10×10 diagonals, stopping once past the arm
                    // end. Offsets 0 to 50 give 6 ticks; at i = 6 the offset of 60 breaks the
                    // loop.
                    for (int i = 0; i < 10; i++)
                    {
                        punto[0] = punto0[0] - i * Lpasso;
                        punto[1] = punto0[1];

                        if (punto[0] < puntos[0]) { break; }

                        punto2[0] = punto[0] - Ldelta;
                        punto2[1] = punto[1] - Ldelta;

                        line = blkanc.AddLine(punto, punto2);
                        line.LayerName = astaCA.layername;
                    }
                    
                    puntos[0] = punto0[0];
                    puntos[1] = punto0[1] - 50;

                    line = blkanc.AddLine(punto0, puntos);
                    line.LayerName = astaCA.layername;

                    // gancio sinistra
                    for (int i = 0; i < 10; i++)
                    {
                        punto[0] = punto0[0];
                        punto[1] = punto0[1] - i * Lpasso;

                        if (punto[1] < puntos[1]) { break; }

                        punto2[0] = punto[0] - Ldelta;
                        punto2[1] = punto[1] - Ldelta;

                        line = blkanc.AddLine(punto, punto2);
                        line.LayerName = astaCA.layername;
                    }

                    // Mirror of the left marks at the rod's right edge, with ticks slanting the
                    // other way.
                    puntos[0] = t.d / 2 + 1;
                    puntos[1] = punto0[1];
                    punto0 = (double[])puntos.Clone(); ;

                    puntos[0] = punto0[0] + 50;
                    puntos[1] = punto0[1];

                    line = blkanc.AddLine(punto0, puntos);
                    line.LayerName = astaCA.layername;

                    for (int i = 0; i < 10; i++)
                    {
                        punto[0] = punto0[0] + i * Lpasso;
                        punto[1] = punto0[1];

                        if (punto[0] > puntos[0]) { break; }

                        punto2[0] = punto[0] + Ldelta;
                        punto2[1] = punto[1] - Ldelta;

                        line = blkanc.AddLine(punto, punto2);
                        line.LayerName = astaCA.layername;
                    }

                    puntos[0] = punto0[0];
                    puntos[1] = punto0[1] - 50;

                    line = blkanc.AddLine(punto0, puntos);
                    line.LayerName = astaCA.layername;

                    for (int i = 0; i < 10; i++)
                    {
                        punto[0] = punto0[0];
                        punto[1] = punto0[1] - i * Lpasso;
                        
                        if (punto[1] < puntos[1]) { break; }

                        punto2[0] = punto[0] + Ldelta;
                        punto2[1] = punto[1] - Ldelta;

                        line = blkanc.AddLine(punto, punto2);
                        line.LayerName = astaCA.layername;
                    }

                    // Each nonzero entry of `piastre_s` becomes one layer, `|d|` high, stacked
                    // upward from the base. Positive values go on the piastra layer and negative
                    // ones on the trave layer; zeros are skipped. For example, {15, -200} draws a
                    // 15-high piastra layer, then a 200-high trave layer above it.
                    if (t.piastre_s.Count > 0)
                    {
                        clTrave trave = new clTrave();
                        clPiastra piastra = new clPiastra();

                        punto[0] = - t.d/2 - 1;
                        punto[1] = punto0[1];

                        punto2[0] = t.d/2 + 1;
                        punto2[1] = punto0[1];

                        foreach (object o in t.piastre_s)
                        {
                            double d = (double)o;

                            if (d != 0)
                            {
                                // Each layer is drawn as two open outlines, 40 wide, left and
                                // right of the rod. Each outline starts at the outer bottom
                                // corner, runs in to the rod, up by `|d|` and back out, leaving
                                // the rod side open.
                                Lpasso = 40;

                                puntos[0] = punto[0] - Lpasso;
                                puntos[1] = punto[1];
                                punto0 = (double[])puntos.Clone();

                                Pline = blkanc.AddPolyLine(punto0); ;
                                Pline.AppendVertex(puntos);

                                puntos[0] = punto0[0] + Lpasso;
                                puntos[1] = punto0[1];
                                punto0 = (double[])puntos.Clone();

                                Pline.AppendVertex(punto0);

                                puntos[0] = punto0[0];
                                puntos[1] = punto0[1] + Math.Abs(d);
                                punto0 = (double[])puntos.Clone();

                                Pline.AppendVertex(punto0);
                                
                                puntos[0] = punto0[0] - Lpasso;
                                puntos[1] = punto0[1];
                                punto0 = (double[])puntos.Clone(); 

                                Pline.AppendVertex(punto0);
                                
                                Pline.Flag = VdConstPlineFlag.VdPlFlagOPEN;

                                if (d > 0) { Pline.LayerName = piastra.layername; }
                                if (d < 0) { Pline.LayerName = trave.layername; }
                                
                                puntos[0] = punto2[0];
                                puntos[1] = punto[1];
                                punto0 = (double[])puntos.Clone();

                                puntos[0] = punto2[0] + Lpasso;
                                puntos[1] = punto[1];
                                punto0 = (double[])puntos.Clone();

                                Pline = blkanc.AddPolyLine(punto0); ;
                                Pline.AppendVertex(puntos);

                                puntos[0] = punto0[0] - Lpasso;
                                puntos[1] = punto0[1];
                                punto0 = (double[])puntos.Clone();

                                Pline.AppendVertex(punto0);

                                puntos[0] = punto0[0];
                                puntos[1] = punto0[1] + Math.Abs(d);
                                punto0 = (double[])puntos.Clone();

                                Pline.AppendVertex(punto0);

                                puntos[0] = punto0[0] + Lpasso;
                                puntos[1] = punto0[1];
                                punto0 = (double[])puntos.Clone();

                                Pline.AppendVertex(punto0);

                                Pline.Flag = VdConstPlineFlag.VdPlFlagOPEN;

                                if (d > 0) { Pline.LayerName = piastra.layername; }
                                if (d < 0) { Pline.LayerName = trave.layername; }

                                // Moving the base up by `|d|` makes the next layer start on top of
                                // this one. The last layer ends at the height of `p0`.
                                punto[1] = punto[1] + Math.Abs(d);
                            }
                        }
                    }

                    // The text column starts 20 right of the row's drawn extent. Its first line is
                    // placed one text height below the row's top.
                    bbox = (double[])blkanc.GetBoundingBox();

                    punto[0] = bbox[2] + 20;
                    punto[1] = bbox[3] - th2s;

                    L = 15;
                    Lpasso = 20;

                    th3b = th2s*1.5;

                    // The title line uses `ancoraggio_tipo` as an index into `ancoraggio_tipi`, or
                    // for type 0 `ancorante_tipo` into `ancorante_tipi`. Type 4 appends the size;
                    // for example, `d` 16 and `L` 300 add " M16x300".
                    stringa = a.tirafondo.nome + " tipo " + t.ancoraggio_tipi[t.ancoraggio_tipo];
                    if (a.tirafondo.ancoraggio_tipo == 0) { stringa = "ancorante " + t.ancorante_tipi[t.ancorante_tipo]; }
                    if (t.ancoraggio_tipo == 4 ) { stringa = stringa + " M" + t.d.ToString() + "x" + t.L.ToString(); }

                    txt = blkanc.AddText(stringa, punto, th2b);
                    txt.LayerName = Layer_testi;
                    punto[1] = punto[1] - th3b;

                    // Each optional line below is written at `punto` and then moves `punto` down
                    // by `th3b`, so skipped lines leave no gap.
                    if (a.tirafondo.ancoraggio_tipo == 0 & t.ancorante_descr != "")
                    {
                        stringa = t.ancorante_descr;

                        txt = blkanc.AddText(stringa, punto, th2b);
                        txt.LayerName = Layer_testi;
                        punto[1] = punto[1] - th3b;
                    }
                    if (a.tirafondo.ancoraggio_tipo == 0)
                    {
                        if ( t.ancorante_produttore != "")
                        { 
                            stringa = "produttore : " + t.ancorante_produttore;

                            txt = blkanc.AddText(stringa, punto, th2b);
                            txt.LayerName = Layer_testi;
                            punto[1] = punto[1] - th3b;
                        }
                    }

                    stringa = "";
                    if (a.tirafondo.ancoraggio_tipo == 0)
                    {
                        stringa = "barra filettata/vite M" + t.d.ToString() + "x" + t.L.ToString();
                        txt = blkanc.AddText(stringa, punto, th2b);
                        txt.LayerName = Layer_testi;
                        punto[1] = punto[1] - th3b;
                    }
                    stringa = "";
                    if (a.tirafondo.ancoraggio_tipo == 2 )
                    {
                        stringa = "barra M" + t.d.ToString() + "x" + t.L.ToString();
                        txt = blkanc.AddText(stringa, punto, th2b);
                        txt.LayerName = Layer_testi;
                        punto[1] = punto[1] - th3b;
                    }
                    
                    // The steel-class line is written for every row; `acciaio_classe` indexes
                    // `acciaio_classi`.
                    stringa = " acciaio classe "+ t.acciaio_classi[t.acciaio_classe] ;
                    
                    txt = blkanc.AddText(stringa, punto, th2b);
                    txt.LayerName = Layer_testi;
                    punto[1] = punto[1] - th3b;

                    if (a.tirafondo.ancoraggio_tipo == 0)
                    {
                        stringa = "prof. ancoraggio min : " + t.Leff_ancoraggio.ToString() + " mm";
                        txt = blkanc.AddText(stringa, punto, th2b);
                        txt.LayerName = Layer_testi;
                        punto[1] = punto[1] - th3b;
                        if (t.Hmin_cls > 0)
                        {
                            stringa = "H min. supoporto cls : " + t.Hmin_cls.ToString() + " mm";
                            txt = blkanc.AddText(stringa, punto, th2b);
                            txt.LayerName = Layer_testi;
                            punto[1] = punto[1] - th3b;
                        }
                    }

                    if (t.Tserr > 0)
                    {

                        stringa = "serraggio : " + t.Tserr.ToString() + " Nm";
                        txt = blkanc.AddText(stringa, punto, th2b);
                        txt.LayerName = Layer_testi;
                        punto[1] = punto[1] - th3b;
                    }

                    if (a.tirafondo.rondella.esiste == 1)
                    {
                        stringa = "rondella " + t.rondella.dint.ToString() + " x " + t.rondella.dext.ToString() + " x " + t.rondella.H.ToString();
                        txt = blkanc.AddText(stringa, punto, th2b);
                        txt.LayerName = Layer_testi;
                        punto[1] = punto[1] - th3b;
                    }

                    // Type 0 rows list the design resistances `ancorante_Nrd` and `ancorante_Vrd`
                    // rounded to two decimals.
                    if (a.tirafondo.ancoraggio_tipo == 0)
                    {
                        stringa = "Resistenze di progetto minime singolo ancor. : ";
                        txt = blkanc.AddText(stringa, punto, th2b);
                        txt.LayerName = Layer_testi;
                        punto[1] = punto[1] - th3b;

                        stringa = "  - Nrd,min : " + Math.Round(t.ancorante_Nrd, 2).ToString() + " kN (traz.)";
                        txt = blkanc.AddText(stringa, punto, th2b);
                        txt.LayerName = Layer_testi;
                        punto[1] = punto[1] - th3b;

                        stringa = "  - Vrd,min : " + Math.Round(t.ancorante_Vrd,2).ToString() + " kN (taglio)";
                        txt = blkanc.AddText(stringa, punto, th2b);
                        txt.LayerName = Layer_testi;
                        punto[1] = punto[1] - th3b;

                    }

                    // The count reads as total (X x Y), with the symmetry sum as a third factor
                    // when it is positive. For example, 8, X 2, Y 2, symmetry 1 + 1 gives "num.
                    // ancor.: 8 (2 x 2 x 2)".
                    stringa = "num. ancor.: " + a.tirafondi_numero.ToString() + " (" + a.tirafondi_numero_X.ToString() + " x " + a.tirafondi_numero_Y.ToString();
                    if ((a.tirafondi_simmetria_X) + (a.tirafondi_simmetria_Y) > 0)
                    {
                        stringa = stringa + " x " + (a.tirafondi_simmetria_X + a.tirafondi_simmetria_Y).ToString();
                    }
                    stringa = stringa + ")";

                    // Without symmetry, a total that differs from X·Y shows only the total. For
                    // example, 5 with X 2, Y 2 gives "num. ancor.: 5".
                    if (a.tirafondi_simmetria_X + a.tirafondi_simmetria_Y == 0 && a.tirafondi_numero != a.tirafondi_numero_X*a.tirafondi_numero_Y)
                    {
                        stringa = "num. ancor.: " + a.tirafondi_numero.ToString();
                    }

                    txt = blkanc.AddText(stringa, punto, th2b);
                    txt.LayerName = Layer_testi;
                    punto[1] = punto[1] - th3b;
                    

                    // Every `ancoraggio_tipo` of 4 or more gets the installation line.
                    if ( t.ancoraggio_tipo >= 4) // gettata in opera
                    { 
                        stringa = "Installazione : barre gettate in opera nel cls";
                        
                        txt = blkanc.AddText(stringa, punto, th2b);
                        txt.LayerName = Layer_testi;
                        punto[1] = punto[1] - th3b;
                    }

                    // An extra step before "NOTE:" leaves a blank line. Each segment of `note_2D`
                    // split on '\n' then becomes its own text line.
                    if (a.note_2D != "")
                    {
                        stringa = "NOTE: ";
                        punto[1] = punto[1] - th3b;

                        txt = blkanc.AddText(stringa, punto, th2b);
                        txt.LayerName = Layer_testi;
                        punto[1] = punto[1] - th3b;

                        string[] righe = a.note_2D.Split('\n');
                        for (int r = 0; r < righe.Length; r++)
                        {
                            txt = blkanc.AddText(righe[r], punto, th2b);
                            txt.LayerName = Layer_testi;
                            punto[1] = punto[1] - th3b;
                        }
                    }

                    // The row is inserted so that its top (`punto[3]` of its own box) lands 50
                    // below the lowest point already in the table. Each new row therefore sits
                    // under the previous ones.
                    bbox = (double[])blk.GetBoundingBox();
                    punto = (double[])blkanc.GetBoundingBox();

                    punto2[0] = 0;
                    punto2[1] = bbox[1] - 50 - punto[3];
                    
                    ins = blk.InsertBlock(punto2, blkanc.Name, 1, 1, 0);
                    // Exploding copies the row's entities into the table block, which lets the
                    // temporary row block be erased right after.
                    ins.Explode(false);
                    ins.Invalidate();

                    blkanc.Erase();
                }


                // The header is placed 20 right of the table's left edge and 20 above its top. The
                // default text is used when `header` is empty.
                L = 20;
                bbox = (double[])blk.GetBoundingBox() ;

                punto2[0] = bbox[0] + L;
                punto2[1] = bbox[3] + L;

                stringa = "Tabella ancoranti";
                if (header != "") { stringa = header; }
                txt = blk.AddText(stringa, punto2, th1s);
                txt.LayerName = Layer_testi;


                // The frame is measured after the header is added, so it encloses the header too,
                // with a 20 margin on every side.
                if ( bordo == 1 )
                {
                    bbox = (double[])blk.GetBoundingBox();

                    L = 20;
                    punto[0] = bbox[0] - L;
                    punto[1] = bbox[1] - L;
                    
                    punto2[0] = bbox[2] + L;
                    punto2[1] = bbox[3] + L;

                    rect = blk.AddRect(punto, punto2[0]-punto[0], punto2[1]-punto[1]);
                    rect.LayerName = Layer_linee_costruzione;
                    
                    foreach(vdFigure fig in VD.ActiveDocument.Entities)
                    {
                    }
                }
                

                return blk;
            }
            catch (Exception err)
            {
                // Any exception during drawing shows this message and returns the block with
                // whatever was drawn before the failure.
                MessageBox.Show("Impossibile disegnare la tabella connettori:\n" + err.Message, "tabella connettori", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return blk;
            }
        }

    }
}
