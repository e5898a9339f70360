/*
 * Builds VDPro block definitions that draw section views. These are a steel sill beam ("trave
 * banchina") in long view and top view, with optional stiffener plates and chained dimensions; a
 * wall cross-section, either as a panel frame or as stacked log courses; an XLam layer build-up;
 * and the boarding layers of a timber floor. Each method fills in defaults for an empty block
 * name, layer or dimension style, removes any block already registered under that name in VD's
 * active document, adds a fresh block at the origin, and draws rectangles, lines, dimensions and
 * text into it. The long beam view also rewrites two quantity items in the wall's computo list as
 * a side effect. Captions are placed from the block's bounding box, so they are added after the
 * geometry. The beam views return the block name and the other methods return the block, with an
 * empty string or null when the input is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Windows.Forms;
using AxVDProLib5;
using VDProLib5;

namespace ixraVel
    {
    partial class clFunctionDisegna
        {

        /// <summary>
        /// Draws the sill beam in elevation. Each stretch from trave_banchina_get_List_tratti
        /// becomes an outline of height h0 plus two flange lines. With b_alette, stiffener plates
        /// go on both sides of each tie hold-down and in between, at spacing no larger than
        /// passo_alette. Returns the block name, or an empty string when the wall or its steel data
        /// is null or anything throws, so callers must test for "".
        /// </summary>
        public static string disegna_blk_trave_banchina_acciaio_long(
                    clParete_PlatformFrame parete,
                    string blkname,
                    string layername,
                    bool btesti,
                    bool bquota,
                    bool b_alette,
                    double dist_alette_HD,
                    double passo_alette,
                    string dimStyleName,
                    string descrizioni,
                    ref AxVDPro VD
            )
            {
            string r = "";
            try
                {
                if(parete == null)
                    { return "";}

                if (parete.trave_banchina.asta_acciaio_data == null)
                    { return ""; }

                // Only empty strings select the defaults; a null layername or blkname is passed on
                // as it is.
                if (layername == "")
                    layername = parete.trave_banchina.asta_acciaio_data.layername;

                // The default name is per wall number, so redrawing the same wall replaces its
                // previous long-view block.
                if (blkname == "")
                    blkname = "blk_sez_tbslong_" + parete.numero.ToString();

                double[] ip = new double[] { 0, 0, 0 };



                if (dimStyleName == "")
                    dimStyleName = VD.ActiveDocument.DimStyles[0].StyleName;

                // An unknown style name falls back to the document's first dimension style; ds is
                // needed below for the dimension offset h even when bquota is false.
                vdDimstyle ds = VD.ActiveDocument.DimStyles.FindName(dimStyleName);
                if (ds == null)
                    {
                    dimStyleName = VD.ActiveDocument.DimStyles[0].StyleName;
                    ds = VD.ActiveDocument.DimStyles.FindName(dimStyleName);
                    }


                // Deleting a same-named block before adding it means each call rebuilds the block
                // from scratch instead of appending to old geometry.
                vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
                if (blk != null)
                    VD.ActiveDocument.Blocks.RemoveItem(blk);

                blk = VD.ActiveDocument.Blocks.Add(blkname, ip);

                double[] pt1 = new double[] { 0, 0, 0 };
                double[] pt2 = new double[] { 0, 0, 0 };
                double[] pt3 = new double[] { 0, 0, 0 };

                int j = 0;
                double dd;


                double h0 = 0;
                double sp_asta_acc = 0;
                double h1 = 0;
                double l0 = 0;
                double xc = 0;


                // h0 is the section depth; e is used both as the flange thickness for the inner
                // lines and as the stiffener plate thickness l0.
                h0 = parete.trave_banchina.asta_acciaio_data.sezione.h;
                sp_asta_acc = parete.trave_banchina.asta_acciaio_data.sezione.e;



                //carica le alette di rinforzo nel computo con l'unita' di misura corretta
                clcomputo_voce alette_tb_acciaio;
                // The item is looked up by tag, and it is created and appended to
                // parete.computo.List_voci only when missing, so repeated draws reuse one item.
                alette_tb_acciaio = parete.computo.find_voce(0, "alette_tb_acciaio_alette", "");
                if (alette_tb_acciaio == null)
                    {
                    alette_tb_acciaio = new clcomputo_voce();
                    alette_tb_acciaio.tag = "alette_tb_acciaio_alette";
                    parete.computo.List_voci.Add(alette_tb_acciaio);
                    }
                alette_tb_acciaio.descrizione = "alette rinforzo trave banchina in acciaio";
                // inizializza runs before the segment loop adds to qta_tot; the stiffener count is
                // left without a unit, while the beam item below is in m.
                alette_tb_acciaio.inizializza();
                alette_tb_acciaio.UM = "";


                clcomputo_voce voce_tb_acciaio;
                voce_tb_acciaio = parete.computo.find_voce(0, "tb_acciaio", "");
                if (voce_tb_acciaio == null)
                    {
                    voce_tb_acciaio = new clcomputo_voce();
                    voce_tb_acciaio.tag = "tb_acciaio";
                    parete.computo.List_voci.Add(voce_tb_acciaio);
                    }
                // The description joins the section name and steel class, so the computo line
                // identifies the profile.
                voce_tb_acciaio.descrizione = "trave banchina acciaio " +
                                              parete.trave_banchina.asta_acciaio_data.sezione.nome +
                                              " - " + parete.trave_banchina.asta_acciaio_data.acciaio.classe_get_str();
                voce_tb_acciaio.inizializza();
                voce_tb_acciaio.UM = "m";

                // Each stiffener position counts once, or twice when the lower-cased tipologia
                // contains "he" or "ipe".
                int num_alette = 1;

                string s = parete.trave_banchina.asta_acciaio_data.sezione.tipologia.ToLower();
                if ((s.Contains("he")) || (s.Contains("ipe")))
                    {
                        num_alette = 2;
                    }






                // Each entry p holds a stretch's start x in p[0] and its length in p[1]; stretches
                // are laid along x with y=0 on the beam's edge.
                List<double[]> tratti = parete.trave_banchina_get_List_tratti();
                // Offset of the dimension line below the beam: two text heights plus text gaps of
                // the style, e.g. TextHeight 25 and TextDist 10 give 70.
                double h = 2 * (ds.TextDist + ds.TextHeight);



                foreach (double[] p in tratti)
                {


                    double[] ip1 = new double[] { p[0], 0, 0 };

                    dd = p[1];

                    // Dividing by 1000 matches the m unit set on this item, e.g. a stretch 2500
                    // long adds 2.5.
                    voce_tb_acciaio.qta_tot += dd / 1000;

                    vdRect rc;
                    // Outline of the stretch from (p[0], 0), dd wide and h0 high.
                    rc = blk.AddRect(ip1, dd, h0);
                    rc.LayerName = layername;



                    //asse superiore
                    pt1 = new double[] { ip1[0], ip1[1] + sp_asta_acc, 0 };
                    pt2 = new double[] { ip1[0] + dd, pt1[1], 0 };

                    vdLine ln;
                    // This line sits at y=e, the inner face of the first flange; the next one sits
                    // at y=h0-e.
                    ln = blk.AddLine(pt1, pt2);
                    ln.LayerName = layername;

                    //asse inferiore
                    pt1 = new double[] { ip1[0], ip1[1] + h0 - sp_asta_acc, 0 };
                    pt2 = new double[] { ip1[0] + dd, pt1[1], 0 };

                    ln = blk.AddLine(pt1, pt2);
                    ln.LayerName = layername;


               
                    //inserimento alette di rinforzo
                    if (b_alette)
                    {
                       
                        // A non-positive hold-down spacing becomes 100; since the parameter itself
                        // is overwritten, that value also holds for later stretches.
                        if (dist_alette_HD <=0)
                            dist_alette_HD = 100;

                         // h1 is the clear height between the flanges, so each plate rect spans y
                         // from l0 to h0-l0 because l0 equals e.
                         h1 = h0 - 2 * sp_asta_acc;
                         l0 = sp_asta_acc;

                        //blocchetto esterno
                        pt1 = new double[] { ip1[0] + l0 / 2 , ip1[1] + (l0) };
                        // The first plate starts with its left edge at p[0]+l0/2; it is not put in
                        // Xd, so it is neither counted in the computo nor dimensioned.
                        rc = blk.AddRect(pt1, l0, h1);
                        rc.LayerName = layername;


                        // pt_base is the stretch start on the beam edge; pt_prec carries the
                        // previous dimension point, so the dimensions form a chain from p[0]
                        // through each plate.
                        double[] pt_base = new double[] { ip1[0], ip1[1] + 0 * l0, 0 };
                        double[] pt_prec;
                        double[] pt_lato;


                        pt_prec = new double[] { pt_base[0], pt_base[1] + 0 * l0, 0 };
                        pt_lato = new double[] { pt_base[0], pt_base[1] + 0 * l0, 0 };
                        pt3 = new double[] { pt_base[0], pt_base[1] - h, 0 };

                        List<double> Xa = new List<double>();
                        // Keeps hold-down x values within [p[0]+l0/2, p[0]+l0/2+dd], a window
                        // based on the first plate's x.
                        foreach(double[] pp in parete.PosTieHoldDown) {
                            double xh = pp[0];
                            if ((xh >= pt1[0]) && (xh <= (pt1[0] + dd)))
                                Xa.Add(xh);
                        } 

                       
                        // Xd collects plate centre x values in the order of Xa, which is the order
                        // of PosTieHoldDown; the dimension chain below follows this order, not
                        // sorted x.
                        List<double> Xd = new List<double>();
                        j = -1;
                        double xh2;
                        double dhd;
                        int ka;
                        double dy;



                        foreach (double xh1 in Xa)
                            {
                            xh2 = xh1;
                            j += 1;
                            if (j > 0)
                                {
                                // Free gap between consecutive hold-downs after removing the
                                // dist_alette_HD band taken by their two flanking plates.
                                dhd = xh2 - Xa[j - 1];
                                dhd = dhd - dist_alette_HD;
                                if ((dhd > passo_alette) && (passo_alette>0))
                                    {
                                     // The gap is split into ka equal intervals dy no larger than
                                     // passo, giving ka-1 intermediate plates. Example: hold-downs
                                     // at 1000 and 2000, dist 100, passo 300 give gap 900, ka 3
                                     // and dy 300, with plates at 1350 and 1650 between the
                                     // flanking ones at 1050 and 1950.
                                     ka = (int)Math.Ceiling(dhd / passo_alette);
                                     dy = (dhd) / ka;


                                     for (int k = 1; k < ka; k++)
                                         {
                                         Xd.Add(Xa[j - 1] + dist_alette_HD/2+dy * k);
                                         }
                                    }
                                }
                            // Two plates flank each hold-down at ±dist/2, clamped to stay l0/2
                            // inside the stretch ends; e.g. a hold-down 20 from the start with l0
                            // 10 gives p[0]+5 instead of p[0]-30.
                            xc = Math.Max(p[0] + l0 / 2, xh2 - dist_alette_HD / 2);
                            Xd.Add(xc); 
                            xc = Math.Min(p[0] + dd - l0 / 2, xh2 + dist_alette_HD / 2);
                            Xd.Add(xc);
                            
                           
                        }

                        // A closing plate at p[0]+dd-l0/2 is added when there are no plates, or
                        // when the last listed one (not necessarily the rightmost) is more than
                        // 10*l0 from the stretch end.
                        if (Xd.Count>0)
                            {
                            xc = Xd[Xd.Count - 1];
                            if ((p[0] + dd - xc) > (10*l0 ))
                                Xd.Add(p[0]+dd-l0/2);
                            }
                            else
                            Xd.Add(p[0] + dd - l0 / 2);


                       foreach (double xd1 in Xd)
                        {
                            double xd = xd1;
                            // Plates are centred on xd and sit between the flanges.
                            pt2 = new double[] { xd - l0 / 2, ip1[1] + l0, 0 };
                            rc = blk.AddRect(pt2, l0, h1);
                            rc.LayerName = layername;

                            if (bquota)
                            {
                                pt_lato = new double[] { pt2[0] + l0 / 2, pt_lato[1] };
                                pt3 = new double[] { pt_lato[0], pt_base[1] - h };
                                vdDimension dimsg;

                                // Aligned dimension from the previous point to this plate centre,
                                // both on y=0, with its line at y=-h; pt_prec then moves on, so
                                // each dimension measures one spacing.
                                dimsg = blk.AddDimAligned(pt_prec, pt_lato, pt3);
                                dimsg.LayerName = Layer_quote;
                                dimsg.StyleName = dimStyleName;

                                pt_prec = new double[] { pt_lato[0], pt_lato[1], 0 };
                            }
                        }
                        // Adds num_alette per position in Xd to the stiffener item.
                        alette_tb_acciaio.qta_tot += num_alette * Xd.Count;
                    }

                }

                if (btesti)
                {
                    double xt = 50;
                    // The caption sits 50 and 100 units off the first and fourth bounding-box
                    // values; it has to follow the geometry so that the box covers all of it.
                    double[] ipp = (double[])blk.GetBoundingBox();

                    pt1 = new double[] { ipp[0] + 50, ipp[3] + 100 };
                    string d = "sezione parete " + parete.numero.ToString();
                    vdText txt;
                    // Text height is xt*2, i.e. 100.
                    txt = blk.AddText(d, pt1, xt * 2);
                    txt.LayerName = Layer_testi;


                }

                r = blkname;
                }
            catch (Exception e)
                {
                // Any exception is caught and reported as an empty string, the same value the
                // early null checks return.
                return "";
                }
            return r;
            }

        /// <summary>
        /// Draws the sill beam seen from above. For each stretch it draws an outline b wide centred
        /// on y=0, the web as one or two lines, and with b_alette plate pairs on either side of the
        /// web at positions from parete.trave_banchina_acciaio_get_List_pos_alette. Unlike the long
        /// view, it does not touch the computo. It has the same return contract: the block name, or
        /// an empty string on null input or exception.
        /// </summary>
        public static string disegna_blk_trave_banchina_acciaio_top(
                                                clParete_PlatformFrame parete,
                                                string blkname,
                                                bool b_tratteggio,
                                                string layername,
                                                bool btesti,
                                                bool bquota,
                                                bool b_alette,
                                                double dist_alette_HD,
                                                double passo_alette,
                                                string dimStyleName,
                                                string descrizioni,
                                                ref AxVDPro VD
                        )
                {
                string r = "";
                try
                    {
                    if (parete == null)
                        { return ""; }

                    if (parete.trave_banchina.asta_acciaio_data == null)
                        { return ""; }

                    if (layername == "")
                        layername = parete.trave_banchina.asta_acciaio_data.layername;

                    // The default name uses "tbstop", so the long and top views of one wall can
                    // exist side by side.
                    if (blkname == "")
                        blkname = "blk_sez_tbstop_" + parete.numero.ToString();

                    double[] ip = new double[] { 0, 0, 0 };



                    if (dimStyleName == "")
                        dimStyleName = VD.ActiveDocument.DimStyles[0].StyleName;

                    vdDimstyle ds = VD.ActiveDocument.DimStyles.FindName(dimStyleName);
                    if (ds == null)
                        {
                        dimStyleName = VD.ActiveDocument.DimStyles[0].StyleName;
                        ds = VD.ActiveDocument.DimStyles.FindName(dimStyleName);
                        }


                    vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
                    if (blk != null)
                        VD.ActiveDocument.Blocks.RemoveItem(blk);

                    blk = VD.ActiveDocument.Blocks.Add(blkname, ip);

                    double[] pt1 = new double[] { 0, 0, 0 };
                    double[] pt2 = new double[] { 0, 0, 0 };
                    double[] pt3 = new double[] { 0, 0, 0 };



                    double h0 = 0;
                    double l0 = 0;


                    double b = 0;
                    double hpr = 0;
                    double dd = 0;



                    List<double[]> tratti = parete.trave_banchina_get_List_tratti();
                    // Dimension line offset below the beam, derived from the style as in the long
                    // view.
                    double h = 2 * (ds.TextDist + ds.TextHeight);

                    h0 = parete.trave_banchina.asta_acciaio_data.sezione.h;
                    // Here e serves only as the plate thickness l0.
                    l0 = parete.trave_banchina.asta_acciaio_data.sezione.e;
                    string s = parete.trave_banchina.asta_acciaio_data.sezione.tipologia.ToLower();
                    if ((s.Contains("he")) || (s.Contains("ipe")))
                        {

                        }

                    // b is the drawn width; sezione.a sets the distance hpr between the two web
                    // lines.
                    b = parete.trave_banchina.asta_acciaio_data.b;
                    hpr = parete.trave_banchina.asta_acciaio_data.sezione.a;
                    // ysup centres the web; with b 100 and hpr 6 it is 47, so the lines fall at
                    // y=-3 and y=3. For names starting with "upn" ysup is 0, putting the web
                    // against the y=-b/2 edge.
                    double ysup = b / 2 - hpr / 2;

                    if (parete.trave_banchina.asta_acciaio_data.sezione.nome.ToLower().StartsWith("upn"))
                        { ysup = 0; }



                    foreach (double[] p in tratti)
                    {
                        pt3 = new double[] { p[0], -b / 2, 0 };

                        pt1 = new double[] { p[0], -b / 2+0, 0 };

                        dd = p[1];

                        vdRect rc;
                        rc = blk.AddRect(pt1, dd, b);
                        rc.LayerName = layername;



                        //asse superiore
                        pt1 = new double[] { pt3[0], pt3[1] + ysup, 0 };
                        pt2 = new double[] { pt3[0] + dd, pt1[1], 0 };

                        vdLine ln;
                        // With ysup 0 this line would lie on the outline edge, so it is drawn only
                        // for ysup > 0.
                        if (ysup > 0)
                            {
                            ln = blk.AddLine(pt1, pt2);
                            ln.LayerName = layername;
                            // b_tratteggio switches both web lines to a dotted pen.
                            if (b_tratteggio)
                                ln.PenStyle =VdConstPen.vdPenDotted;
                            }

                        //asse inferiore
                        pt1 = new double[] { pt3[0], pt3[1] + ysup + hpr, 0 };
                        pt2 = new double[] { pt3[0] + dd, pt1[1], 0 };

                        ln = blk.AddLine(pt1, pt2);
                        ln.LayerName = layername;
                        if (b_tratteggio)
                            ln.PenStyle = VdConstPen.vdPenDotted;


                      
                        //inserimento alette di rinforzo
                        if (b_alette)
                            {

                            // A non-positive spacing becomes 100, as in the long view.
                            if (dist_alette_HD <= 0)
                                dist_alette_HD = 100;

                            // Start plate pair at x = p[0]+l0/2: one rect from the outer edge up
                            // to the web (height ysup) and one from the far side of the web to the
                            // other edge (height b-ysup-hpr). Each is skipped when its height is
                            // not positive, e.g. the first one for UPN.
                            pt1 = new double[] { p[0] + l0 / 2, -b / 2, 0 };
                            double hr = ysup;
                            if (ysup > 0)
                            {
                                rc = blk.AddRect(pt1, l0, hr);
                                rc.LayerName = layername;
                            }

                            pt2 = new double[] { pt1[0], -b / 2 + ysup + hpr, 0 };
                            hr = b - ysup - hpr;
                            if (hr>0)
                            {
                                rc = blk.AddRect(pt2, l0, hr);
                                rc.LayerName = layername;
                            }



                            // yb is the outer edge y=-b/2, where each plate pair starts and where
                            // the dimension points lie.
                            double[] pt_base = new double[] { p[0], -b / 2 + 0 * l0, 0 };
                            double[] pt_prec;
                            double[] pt_lato;
                            double yb = -b / 2 + 0 * l0;

                            pt_prec = new double[] { pt_base[0], pt_base[1] + 0 * l0, 0 };
                            pt_lato = new double[] { pt_base[0], pt_base[1] + 0 * l0, 0 };
                            pt3 = new double[] { pt_base[0], pt_base[1] - h, 0 };

                            List<double> Xa = new List<double>();
                            foreach (double[] pp in parete.PosTieHoldDown)
                                {
                                double xh = pp[0];
                                if ((xh >= pt1[0]) && (xh <= (pt1[0] + dd)))
                                    Xa.Add(xh);
                                }

                            List<double[]> Xd;
                            // Positions come for the whole wall as double[] entries with x in [0],
                            // built by the wall from the spacing, passo and l0.
                            Xd = parete.trave_banchina_acciaio_get_List_pos_alette(dist_alette_HD, passo_alette,l0);


                            foreach(double[] xd2 in Xd)
                                {
                                double xd = xd2[0];
                                // Positions outside [p[0], p[0]+dd] belong to other stretches and
                                // are skipped, so each stretch draws only its own plates.
                                if ((xd < p[0]) || (xd > p[0] + dd))
                                    continue;
                                pt1 = new double[] { xd - l0 / 2, yb, 0 };
                                hr = ysup;
                                if (ysup > 0)
                                    {
                                    rc = blk.AddRect(pt1, l0, hr);
                                    rc.LayerName = layername;
                                    }

                                // The second plate of the pair starts just past the web, at
                                // yb+ysup+hpr, and runs to the far edge.
                                pt2 = new double[] { pt1[0], yb + ysup + hpr, 0 };
                                hr = b - ysup - hpr;
                                if (hr > 0)
                                    {
                                    rc = blk.AddRect(pt2, l0, hr);
                                    rc.LayerName = layername;
                                    }

                                // Chained dimensions as in the long view, from the stretch start
                                // along y=-b/2 to each plate centre, with the line offset h below.
                                if (bquota)
                                {
                                    pt_lato = new double[] { pt2[0] + l0 / 2, pt_lato[1] };
                                    pt3 = new double[] { pt_lato[0], pt_base[1] - h };
                                    vdDimension dimsg;

                                    dimsg = blk.AddDimAligned(pt_prec, pt_lato, pt3);
                                    dimsg.LayerName = Layer_quote;
                                    dimsg.StyleName = dimStyleName;

                                    pt_prec = new double[] { pt_lato[0], pt_lato[1], 0 };
                                }
                            }

                        }

                    }

                    // Caption placed from the bounding box once all geometry exists, with height
                    // 100.
                    if (btesti)
                    {
                        double xt = 50;
                        double[] ipp = (double[])blk.GetBoundingBox();

                        pt1 = new double[] { ipp[0] + 50, ipp[3] + 100 };
                        string d = "sezione parete " + parete.numero.ToString();
                        vdText txt;
                        txt = blk.AddText(d, pt1, xt * 2);
                        txt.LayerName = Layer_testi;


                    }

                    r = blkname;
                    }
                catch (Exception e)
                    {
                    return "";
                    }
                return r;
                }
       

        /// <summary>
        /// Draws a vertical wall cross-section as stacked rectangles centred on x=0: an optional
        /// bottom cordolo of height Hbot, courses of height b, an optional top cordolo of height
        /// Htop, and for panel walls (tipo 0) the panel on one or both faces. Negative Htop and
        /// Hbot act as codes for heights taken or computed from the wall data. Returns the new
        /// block, or null for a null wall or tipo 2.
        /// </summary>
        public static vdBlock disegna_blk_sezione_parete(
                    clParete_PlatformFrame parete,
                    string blkname,
                    double H,
                    double Hbot,
                    double Htop,
                    int opt_log,
                    int opt_cordolo,
                    double rotazione,
                    string layername,
                    bool btesti,
                    bool bquota,
                    string descrizioni,
                    ref AxVDPro VD
            )
            {
            if (parete == null)
                { return null; }
            // Walls with tipo 2 get no section block.
            if (parete.tipo == 2)
                { return null; }
            if (layername == "")
                layername = parete.trave.layername;

            if (blkname == "")
                blkname = "blk_sez_p_" + parete.numero.ToString();

            double[] ip = new double[] { 0, 0, 0 };
            vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk != null)
                VD.ActiveDocument.Blocks.RemoveItem(blk);

            blk = VD.ActiveDocument.Blocks.Add(blkname, ip);

            double[] pt = new double[] { 0, 0, 0 };


            int i = 0;
            double h = 0;
            double b = 0;
            double bpar = 0;
            // The log-house beam supplies b and bpar first; the panel branch overwrites both.
            b = parete.loghouse.trave.h; //dimensioni e colori sono orientare per Z - b = X, h = Z
            bpar = parete.loghouse.trave.b; // dim y

            // For panels, a negative Htop means the beam's b, a positive Htop drops the bottom
            // cordolo, and any remaining nonzero Hbot is replaced by the beam's b. The single
            // course then takes the rest: with H 2700, Htop -1 and beam b 120, Htop becomes 120,
            // Hbot 0 and b 2580.
            if (parete.tipo == 0)
                {
                // pannello
                if (Htop < 0)
                    Htop = parete.trave.b;
                if (Htop > 0)
                    Hbot = 0;
                if (Hbot != 0)
                    Hbot = parete.trave.b;

                bpar = parete.trave.h;
                b = H - Htop - Hbot;
                }
            // For log houses, -1 asks for last_log_h_calcola for Htop and log_0_h for Hbot, while
            // -2 for Hbot takes what remains after whole courses. Example: H 2700, Htop 100, b 160
            // gives floor(2600/160)=16 courses or 2560, so Hbot is 40.
            if (parete.tipo == 1)
                {
                // Log House
                if (Htop == -1)
                    Htop = parete.last_log_h_calcola(-1, 0);
                if (Hbot == -1)
                    Hbot = parete.loghouse.log_0_h;
                if (Hbot == -2)
                    {
                    h = Math.Floor((H - Htop) / b) * b;
                    Hbot = H - Htop - h;
                    }
                // Heights reaching H are dropped, and if together they exceed H both are dropped,
                // which keeps h = H-Hbot-Htop from going negative for non-negative inputs.
                if (Hbot >= H)
                    Hbot = 0;
                if (Htop >= H)
                    Htop = 0;
                if (Hbot + Htop > H)
                    { Hbot = 0; Htop = 0; }
                }

            // H of 0 means a default height of five courses.
            if (H == 0)
                H = 5 * b;

            h = H - Hbot - Htop;
            // n counts whole courses only, so a remainder h-n*b is not drawn; panels (tipo 0) use
            // one course whose b already equals h.
            int n = (int)Math.Floor(h / b);
            if (parete.tipo == 0)
                n = 1;

            int pol0 = 1;
            double xt = 30;
            // actpattern toggles 0/1 across cordoli and courses alike, so consecutive pieces
            // alternate between no fill and line hatching; courses get a fill mode only for tipo
            // 1.
            int actpattern = 0;
            double[] ipr;
            // mettere la base a ip-b/2  ...  per appoggio di cordolo e piastra
            ip = new double[]{
                                -bpar / 2,
                                0
                                };
            // pt is the lower-left corner of the next piece and moves up by each piece's height;
            // starting at x=-bpar/2 centres the wall on x=0.
            pt = ip;
            vdRect rec;
            // -------------------------------
            //   CORDOLO inferiore
            // -------------------------------
            if (Hbot > 0)
                {
                rec = blk.AddRect(pt, bpar, Hbot);
                rec.LayerName = layername;
                if (actpattern == 0)
                    rec.FillMode = VdConstFill.vdFillNone;
                if (actpattern == 1)
                    rec.FillMode = VdConstFill.vdFillLines;
                rec.hatchScale = 100;
                pt = new double[] { ip[0], ip[1] + Hbot, 0 };
                actpattern += 1;
                if (actpattern > 1)
                    { actpattern = 0; }
                }

            // -------------------------------
            //   MURO  - LOG HOUSE
            // -------------------------------
            for (i = 0; i < n; i++)
                {
                // One rectangle per course, bpar wide and b high.
                rec = blk.AddRect(pt, bpar, b);
                rec.LayerName = layername;
                if ((actpattern == 0) && (parete.tipo == 1))
                    rec.FillMode = VdConstFill.vdFillNone;
                if ((actpattern == 1) && (parete.tipo == 1))
                    rec.FillMode = VdConstFill.vdFillLines;
                rec.hatchScale = 100;
                pt = new double[] { pt[0], pt[1] + b, 0 };
                actpattern += 1;
                if (actpattern > 1)
                    { actpattern = 0; }
                };
            

            // -------------------------------
            //   CORDOLO  superiore
            // -------------------------------
            if (Htop > 0)
                {
                rec = blk.AddRect(pt, bpar, Htop);
                rec.LayerName = layername;
                if (actpattern == 0)
                    rec.FillMode = VdConstFill.vdFillNone;
                if (actpattern == 1)
                    rec.FillMode = VdConstFill.vdFillLines;
                rec.hatchScale = 100;
                pt = new double[] { ip[0], ip[1] + Hbot, 0 };
                actpattern += 1;
                if (actpattern > 1)
                    { actpattern = 0; }
                }





            // -------------------------------
            //   PANNELLO - FRAMEWALL
            // -------------------------------
            if (parete.tipo == 0)
                {
                //pannello
               
                    pt = new double[]{ bpar/2,
                                    0
                                    };
                // Panel on the right face: it starts at x=bpar/2, is s_pannello wide and spans the
                // full height H, on the panel layer without fill.
                rec = blk.AddRect(pt, parete.s_pannello, H);
                rec.LayerName = Layer_pannelli;
                rec.FillMode = VdConstFill.vdFillNone;
                rec.hatchScale = 100;

                //eventuale doppio pannello
                if (parete.pannello_doppio == 1)
                    {
                    // pannello_doppio 1 adds a second panel whose negative width from -bpar/2
                    // extends it over the left face.
                    pt = new double[] {
                                        -bpar/2,
                                        0
                                        };
                    rec = blk.AddRect(pt, -parete.s_pannello, H);
                    rec.LayerName = Layer_pannelli;
                    rec.FillMode = VdConstFill.vdFillNone;
                    rec.hatchScale = 100;
                    }

                }

            // -------------------------------
            //   MESSAGGIO ID SEZ PARETE
            // -------------------------------
            if (btesti)
                {
                xt = 50;
                // Caption placed from the bounding box after the geometry, as in the beam views.
                double[] ipp = (double[])blk.GetBoundingBox();

                ipr = new double[] {
                                    ipp[0] + 50,
                                    ipp[3] + 100
                                    };
                string d = "sezione parete " + parete.numero.ToString();
                vdText txt;
                txt = blk.AddText(d, ipr, xt * 2);
                txt.LayerName = Layer_testi;
                }
            return blk;
            }
        /// <summary>
        /// Draws an XLam cross-section of length L as layers stacked from y=0 in the order of
        /// xlam.strati, each entry being a layer thickness. Layers matched by the onda test, and
        /// the first one when primo_strato_verticale is 1, are single rectangles over the full
        /// length; the others are split into boards of width tavola_h. Returns the new block, or
        /// null for a null section.
        /// </summary>
        public static vdBlock disegna_blk_sezione_XLam(
                    clSezXLAM xlam,
                    string blkname,
                    double L,
                    double rotazione,
                    string layername,
                    bool btesti,
                    bool bquota,
                    string descrizioni,
                    ref AxVDPro VD
            )
            {
            if (xlam == null)
                { return null; }
            clTrave t;
            // An empty layername takes the default layer of a new clTrave.
            if (layername == "")
            {
                t = new clTrave();
                layername = t.layername;
            }
            if (blkname == "")
                blkname = "blk_sez_xlam_" + xlam.numero.ToString();


            double[] ip = new double[] { 0, 0, 0 };
            vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk != null)
                VD.ActiveDocument.Blocks.RemoveItem(blk);

            blk = VD.ActiveDocument.Blocks.Add(blkname, ip);

            double[] pt = new double[] { 0, 0, 0 };
            double[] ip0 = new double[] { 0, 0, 0 };


            int i = 0;
            double h = 0;

            int i0 = xlam.strati.Count;
            int i1 = 1;

            double y;
            double xt = 30;
            if (i0 == 0)
                i0 = 5;
            h = xlam.spessore() / i0;
            y = xlam.spessore();

            // onda picks which layers are drawn whole by comparison with func_is_dispari(i): it is
            // 1 unless primo_strato_verticale is 1, in which case it is 0.
            int onda;
            onda = 1;
            if (xlam.primo_strato_verticale == 1)
                onda = 0;
            // s is the running top of the layers drawn so far and gives each layer's y.
            double s = 0;
            i = 0;
            // The do-while runs i up to strati.Count inclusive; the i < Count check skips that
            // last pass, so an empty list draws nothing.
            do { if (i < xlam.strati.Count)
                    {
                    h = xlam.strati[i];
                    // Non-positive thicknesses are skipped without moving s.
                    if (h > 0)
                        {
                        h = xlam.tavola_h;
                        if (h <= 0)
                            h = 200;

                        int pol;
                        pol = clFunctionsGen.func_is_dispari(i);
                        vdRect rec;
                        vdRect tav;
                        if ((pol == onda) || ((xlam.primo_strato_verticale == 1) && (i == 0)))
                            {
                            // disegna unico blocco
                            h = L - 0 * ip0[0];
                            pt = new double[] {
                                              ip0[0],
                                              ip0[1] + s
                                              };
                            // Whole layer: one rectangle L long and strati[i] thick at height s.
                            rec = blk.AddRect(pt, h, xlam.strati[i]);
                            rec.LayerName = layername;
                            }
                        else
                            {
                            // per tavoleee
                            pt = new double[] {
                                              ip0[0],
                                              ip0[1] + s
                                              };
                            // Board width comes from tavola_h, or 200 when that is not positive; a
                            // width under 10 leaves the layer without boards, since the loop needs
                            // h >= 10.
                            h = xlam.tavola_h;
                            if (h <= 0)
                                h = 200;
                            while (h >= 10)
                                {
                                pt = new double[] {
                                                    pt[0],
                                                    pt[1]
                                                    };
                                // The last board is clipped to L; e.g. L 1000 and width 300 give
                                // three 300 boards at 0, 300 and 600 and one 100 board at 900,
                                // after which dx is negative and the loop ends.
                                double dx = Math.Min(h, L - pt[0]);
                                if (dx <= 0) break;
                                tav = blk.AddRect(pt, dx, xlam.strati[i]);
                                tav.LayerName = layername;
                                tav.FillMode = VdConstFill.vdFillNone;
                                tav.hatchScale = 100;
                                pt[0] = pt[0] + h;
                                double xa = pt[0] + 0;
                                }
                            }

                        // s advances only for layers with positive thickness.
                        s = s + xlam.strati[i];
                        }
                    }


                i = i + 1;
                } while (!(i > xlam.strati.Count));


            if (btesti)
                {
                xt = 50;
                double[] ipp = (double[])blk.GetBoundingBox();

                ip = new double[] {
                                    ipp[0] + 50,
                                    ipp[3] + 100
                                    };
                string d = "sezione XLam " + xlam.numero.ToString() + " - " + xlam.descrizione; ;
                vdText txt;
                txt = blk.AddText(d, ip, xt * 2);
                txt.LayerName = Layer_testi;

                // The second caption line shows the total spessore() at half the title height, at
                // the same insertion point ip.
                d = "spessore " + xlam.spessore().ToString() + " mm ";
                txt = blk.AddText(d, ip, xt);
                txt.LayerName = Layer_testi;
                }
            return blk;
            }

        /// <summary>
        /// Same drawing as the clSezXLAM overload, applied to a clXLAM: the same layer order, onda
        /// rule, board splitting and captions.
        /// </summary>
        public static vdBlock disegna_blk_sezione_XLam(
                    clXLAM xlam,
                    string blkname,
                    double L,
                    double rotazione,
                    string layername,
                    bool btesti,
                    bool bquota,
                    string descrizioni,
                    ref AxVDPro VD
            )
            {
            if (xlam == null)
                { return null; }

            clTrave t;
            if (layername == "")
                {
                t = new clTrave();
                layername = t.layername;
                }

            if (blkname == "")
                blkname = "blk_sez_xlam_" + xlam.numero.ToString();


            double[] ip = new double[] { 0, 0, 0 };
            vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk != null)
                VD.ActiveDocument.Blocks.RemoveItem(blk);

            blk = VD.ActiveDocument.Blocks.Add(blkname, ip);

            double[] pt = new double[] { 0, 0, 0 };
            double[] ip0 = new double[] { 0, 0, 0 };


            int i = 0;
            double h = 0;

            int i0=xlam.strati.Count;
                int i1=1;
                double y, pl=0, ps=0, xt=30;

            if (i0 == 0)
                i0 = 5;
            h =xlam.spessore() / i0;

            y = xlam.spessore();

            int onda;
            onda  = 1;
            if (xlam.primo_strato_verticale==1)
                onda=0;
            double s=0;

                pl=0;
                
            i = 0;
            // As in the other overload, the last pass with i == strati.Count is skipped by the
            // bounds check.
            do { if (i < xlam.strati.Count)
                    {
                    h = xlam.strati[i];
                    if (h > 0)
                        {
                        h = xlam.tavola_h;
                        if (h <= 0)
                            h = 200;

                        int pol;
                        pol = clFunctionsGen.func_is_dispari(i);
                        vdRect rec;
                        vdRect tav;
                        if ((pol == onda) || ((xlam.primo_strato_verticale == 1) && (i == 0)))
                            {
                            // disegna unico blocco
                            h = L - 0 * ip0[0];
                            pt = new double[] {
                                              ip0[0],
                                              ip0[1] + s
                                              };
                            rec = blk.AddRect(pt, h, xlam.strati[i]);
                            rec.LayerName = layername;
                            }
                        else
                            {
                            // per tavoleee
                            pt = new double[] {
                                              ip0[0],
                                              ip0[1] + s
                                              };
                            h = xlam.tavola_h;
                            if (h <= 0)
                                h = 200;
                            while (h >= 10)
                                {
                                pt = new double[] {
                                                    pt[0],
                                                    pt[1]
                                                    };
                                // Boards step by the full width h, and the final one is clipped so
                                // none goes past L.
                                double dx = Math.Min(h, L - pt[0]);
                                if (dx <= 0)
                                    break;
                                tav = blk.AddRect(pt, dx, xlam.strati[i]);
                                tav.LayerName = layername;
                                tav.FillMode = VdConstFill.vdFillNone;
                                tav.hatchScale = 100;
                                pt[0] = pt[0]+h;
                                double xa = pt[0] + 0;
                                }
                            }

                        s = s + xlam.strati[i];
                        }
                    }


                i = i + 1;
                } while (!(i > xlam.strati.Count));

      
            if (btesti)
                {
                xt = 50;
                double[] ipp = (double[])blk.GetBoundingBox();

                ip = new double[] {
                                ipp[0] + 50,
                                ipp[3] + 100
                                };
                string d = "sezione XLam " + xlam.numero.ToString() + " - " + xlam.descrizione; ;
                vdText txt;
                txt = blk.AddText(d, ip, xt * 2);
                txt.LayerName = Layer_testi;

                d = "spessore " + xlam.spessore().ToString() + " mm ";
                txt = blk.AddText(d, ip, xt);
                txt.LayerName = Layer_testi;
                }
            return blk;
            }

        /// <summary>
        /// Draws the boarding of a timber floor as closed polylines L long, stacked from y=0 by the
        /// thicknesses in solaio.List_strati, or as one layer of s_tot() minus the joist height
        /// when there are none. Returns the new block, which is empty when L ≤ 0 or tipo is not 0,
        /// or null for a null floor.
        /// </summary>
        public static vdBlock disegna_blk_tavolato_solaio_legno(
                                                    clSolaioLegno solaio,
                                                    string blkname,
                                                    double L,
                                                    string layername,
                                                    ref AxVDPro VD
                                                )
            {
            if (solaio == null)
                { return null; }

            clTrave t;
            if (layername == "")
                {
                t = new clTrave();
                layername = t.layername;
                }
            // A floor without a beam gets a default 120 by 160 clTrave assigned to it, which
            // changes the solaio object passed in.
            if (solaio.trave == null)
                {
                solaio.trave = new clTrave();
                solaio.trave.b = 120;
                solaio.trave.h = 160;
                }
            clTrave clt = solaio.trave;
            double[] ip = new double[] { 0, 0, 0 };
            double h = solaio.trave.h;

            if (blkname == "")
                blkname = "blk_tavolato_tmp_" + solaio.numero.ToString();
            // Creates Layer_solai through layer_imposta when the document lacks it, since the
            // polylines are put on that layer.
            if (VD.ActiveDocument.Layers.FindName(Layer_solai)==null)
                layer_imposta(Layer_solai, ref VD);
            vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk != null)
                VD.ActiveDocument.Blocks.RemoveItem(blk);

            blk = VD.ActiveDocument.Blocks.Add(blkname, ip);

            // The block is registered before these checks, so callers get an empty block rather
            // than null for L ≤ 0 or a non-zero tipo.
            if (L <= 0)
                { return blk; }

            if (solaio.tipo!= 0)
                { return blk; }

            vdPolyline pl;
            double[] ip1;
            int num;
            double su;
            double[,] vertex;

            ip = new double[] { 0, 0, 0 };
            ip1 = new double[] { 0, 0, 0 };
            num = 0;
            su = 0;
            int start_with_hor = 1;
            solaio.s_tot();
            if (solaio.tipo== 0)
                {
                // su is the boarding depth left above the joist, used only when the floor has no
                // strati; e.g. s_tot 200 with joist h 160 gives 40.
                su = solaio.s_tot() - clt.h;

                // tavole di solaio
                List<double> Sizes = new List<double>();
                foreach(clStratoSolaio ss in solaio.List_strati)
                    {
                    Sizes.Add(ss.spessore);
                    }

                if (Sizes.Count == 0)
                    Sizes.Add(su);

                ip = new double[] { 0, 0 };
                num = 0;
                double l1, l2;
                l1 = L;
                double dx;
                foreach (double s in Sizes)
                    {
                    l2 = s;
                    num = num + 1;
                    ip1 = new double[] { ip[0], ip[1] };
                    dx = l1;
                    // Each layer is a rectangle L by its thickness at ip1, built as vertices by
                    // the shared helper and added as a polyline.
                    vertex = clFunctionsGen.get_array_Vertex_from_rectange(dx, l2, ip1, 0, PI / 2-0);
                    pl = blk.AddPolyLine(vertex);
                
                    pl.LayerName = Layer_solai;
                    // The fill is line hatching when func_is_dispari(num) is 1 and none otherwise;
                    // num counts layers from 1.
                    if (clFunctionsGen.func_is_dispari(num) == 1)
                        pl.FillMode = VdConstFill.vdFillLines;
                    else
                        pl.FillMode = VdConstFill.vdFillNone;
                    // Marks the polyline closed; its hatch scale is 50, against 100 in the other
                    // sections.
                    pl.Flag = VdConstPlineFlag.vdPLineClosed;
                    pl.hatchScale = 50;
                    // The next layer starts on top of this one.
                    ip[1] += l2;
                    }
                }

            return blk;
            }


        }
    }
