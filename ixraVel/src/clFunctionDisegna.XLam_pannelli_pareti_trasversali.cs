/*
 * Builds two CAD blocks in the active document of an AxVDPro drawing control. The first is a
 * sectional strip of an X-Lam wall drawn piece by piece. The second is a detail of the connection
 * between two X-Lam walls at right angles, with a plan, descriptions and an elevation. Both
 * methods remove any block already holding the target name, recreate it at the origin, and add
 * lines, rectangles, texts and dimensions to it. Sub-drawings are made as separate blocks by other
 * methods of the class, then inserted and exploded into the target block. The second method also
 * writes attributes into the wall's XML node, logs errors there, and briefly changes the wall's
 * first-layer flag while it draws.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using AxVDProLib5;
using VDProLib5;
using Microsoft;


using System.Drawing.Imaging;


namespace ixraVel
{
    //  Used for easier functions management
    partial class clFunctionDisegna
    {
        // SEZIONE PARETE IN X-LAM disegnata con pannelli
        // inserisco il tutto nel blk indicato
        public static vdBlock disegna_blk_sezione_XLam_x_pannelli(
            clXLAM xlam, 
            clParete_PlatformFrame parete, 
            string blkname, 
            double xin,
            double xfin,
            string layername, 
            bool btesti, 
            bool bquota, 
            string descrizioni, 
            ref AxVDPro VD)
        {
            // Returns null only for missing X-Lam data or a missing wall; every later exit returns
            // the block, possibly with no entities.
            if (xlam == null) return null;
            if (parete == null) { return null; }
            clTrave trave;
            // An empty layer name falls back to the default layer of a freshly built clTrave.
            if (layername == "")
            {
                trave = new clTrave();
                layername = trave.layername;
            }
            string T = "";
            double[] pt = new double[] { 0, 0, 0 };
            // The range is normalised: a negative start becomes 0 and a non-positive end becomes
            // the wall length parete.b. Their difference dx decides below whether any pieces are
            // drawn.
            if (xin < 0d) { xin = 0d; }
            if (xfin <= 0d) { xfin = parete.b; }
            double dx = xfin - xin;
            if (blkname == "")
                blkname =
                "blk_sez_xlam_pann_" +
                xlam.numero.ToString();
            // Any block already holding this name is removed and a new empty one is created at the
            // origin, so a repeated call redraws from scratch instead of adding to old entities.
            vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk != null)
            {
                VD.ActiveDocument.Blocks.RemoveItem(blk);
            }
            blk = VD.ActiveDocument.Blocks.Add(blkname, pt);
            // An empty or inverted range returns the new block with no entities; e.g. xin 500 and
            // xfin 300 give dx = -200.
            if (dx <= 0d) 
            { return blk; }
            vdBlock blk2;
            vdInsert blkins;
            vdLine line;
            vdRect rect;
            vdText txt;
            vdDimension dim;
            vdCircle cerchio;
            double dimSez = 0;
            double[] P1 = new double[]{0, 0, 0};
            double[] P2 = new double[]{0, 0, 0};
            double[] P3 = new double[]{0, 0, 0};
            double[] P4 = new double[]{0, 0, 0};
            int j;
            // TexH, from the project settings, sizes the texts, leader offsets and label circles
            // of this section.
            double TexH = frmMain.Progetto.settings.dxf_text_H2_sec;
            double L;
            // DimDist is a class member set here to 400; dimension lines are drawn that far above
            // y = parete.s.
            vdDimstyle myDimStyle2 = VD.ActiveDocument.DimStyles.Add("Stile_quota");
            DimDist = 400d;
            // Each entry describes one piece. Index 0 is read as its x start and 2 as its length.
            // Index 3 is a number used in labels. Indexes 4 and 5 are flags for symbols at its
            // start and end. An optional index 6 selects the label kind.
            List<double[]> Tratti = clFunctionsGen.parete_get_List_Tratti_x_pannelli(ref parete, 1);
            if (Tratti == null)
            { return blk; }
            if (Tratti.Count < 1)
            {
                return blk;
            }
            int num = Tratti.Count;
            // Joint width used for the symbols and for the option 3 extension: the wall's
            // trave_0_h, else the X-Lam tavola_h, else 200.
            double hPannello = parete.trave_0_h;
            if (hPannello <= 0) hPannello = parete.XLam.tavola_h;
            if (hPannello <= 0) hPannello = 200;
            double Lmnt = 0;
            // Lmnt is the height of each joint symbol rectangle and is also passed to the
            // single-piece drawing.
            Lmnt = parete.XLam.tavola0_s_set(parete.montante_unico_b);
            // dimSez starts at 0, so it equals the X-Lam thickness; option 1 uses it to centre the
            // joint symbol across the section.
            dimSez += xlam.spessore();
            // dist is the gap between the section and an option 2 joint symbol; at 20, the dist >
            // 0 tests below always pass.
            double dist = 20d;
            // bx accumulates the drawn lengths and becomes the start of each piece under option 3.
            double bx = 0;
            double[] pp;
            int bInt, bEst;
            //stampo il nr del pannello
            for (j = 0; j < num; j++)
            {
                pp = Tratti[j];
                // Entries with fewer than five values are skipped without drawing anything.
                if (pp.Length >= 5)
                {
                    P1 = new double[] { pp[0], 0d };
                    L = pp[2];
                    bInt = (int)pp[4];
                    bEst = (int)pp[5];
                    double diff_Int = 0d;
                    double diff_Est = 0d;
                    // With joint option 3, each flagged end lengthens the piece by half the joint
                    // width. Pieces are then laid end to end from x = 0 using bx instead of their
                    // stored start. E.g. pp[2] = 1000, hPannello = 200 and both flags set give L =
                    // 1200, and the next piece starts 1200 further on.
                    if (parete.XLam.giunz_pannelli_opt == 3)
                    {
                        if (bInt > 0) diff_Int = hPannello / 2d;
                        if (bEst > 0) diff_Est = hPannello / 2d;
                    }
                    L = L + diff_Int + diff_Est;
                    if (parete.XLam.giunz_pannelli_opt == 3)
                    {
                        P1 = new double[] { bx, 0d };
                    }
                    bx += L;
                    // The piece is drawn as its own block, inserted at P1, exploded into blk and
                    // then erased, so only its entities remain in the section block.
                    blk2 = disegna_blk_sezione_XLam_1_pannello
                           (xlam, parete,  "", L, Lmnt, bInt, bEst, layername, btesti, bquota, "", ref VD);
                    blkins = blk.InsertBlock(P1, blk2.Name, 1, 1, 0);
                    blkins.Invalidate();
                    blkins.Explode(false);
                    blk2.Erase();
                    // Simbolo giunzione del pannello
                    if (bInt == 1)
                    {
                        if (parete.XLam.giunz_pannelli_opt == 1 ||
                            parete.XLam.giunz_pannelli_opt == 2)
                        {
                            if (j == 0)
                            {
                                P2 = new double[]
                                {
                                    P1[0] - hPannello / 2d, 0d
                                };
                                if (dist > 0d) P2[1] -= Lmnt + dist;
                                if (parete.XLam.giunz_pannelli_opt == 1)
                                {
                                    P2[1] = 0.5 * (dimSez - Lmnt);
                                }
                                rect = blk.AddRect(P2, hPannello, Lmnt);
                                rect.LayerName = parete.trave.layername;
                                rect.FillBkColor.ByLayer = false;
                                rect.FillBkColor.StringValue = "(255,0,0)";
                                rect.FillMode = VdConstFill.VdFillModeSolid;
                                // Leader: from 5 below the rectangle at its centre, a diagonal
                                // TexH right and 2*TexH down, then a 20 long horizontal segment.
                                // The text starts 10 further right and is lowered by half its
                                // height to sit on that segment.
                                P3 = new double[]
                                {
                                    P2[0] + hPannello / 2d, P2[1] - 5d
                                };
                                P4 = new double[]
                                {
                                    P3[0] + TexH, P3[1] - 2d * TexH,
                                };
                                line = blk.AddLine(P3, P4);
                                line.LayerName = Layer_testi;
                                P3 = new double[]
                                {
                                    P4[0] + 20d, P4[1]
                                };
                                line = blk.AddLine(P3, P4);
                                line.LayerName = Layer_testi;
                                P4 = new double[]
                                {
                                    P3[0] + 10d, P3[1] - 0.5 * TexH
                                };
                                T = "Conn.";
                                txt = blk.AddText(T, P4, TexH);
                                txt.LayerName = Layer_testi;
                                // Option 2 adds a twin red rectangle at the piece's far end, with
                                // its bottom at parete.s + Lmnt + dist, on the other side of the
                                // section.
                                if (parete.XLam.giunz_pannelli_opt == 2)
                                {
                                    P2 = new double[]
                                    {
                                        P1[0] + L - hPannello / 2d, parete.s + Lmnt
                                    };
                                    if (dist > 0d) P2[1] += dist;
                                    rect = blk.AddRect(P2, hPannello, Lmnt);
                                    rect.LayerName = parete.trave.layername;
                                    rect.FillBkColor.ByLayer = false;
                                    rect.FillBkColor.StringValue = "(255,0,0)";
                                    rect.FillMode = VdConstFill.VdFillModeSolid;
                                }
                            }
                        }
                    }
                    // End-joint symbol: unlike the start one, it is drawn for every piece whose
                    // end flag is 1. It is centred on P1[0] + L and uses the same placement,
                    // leader and option 2 twin as the start symbol.
                    if (bEst == 1)
                    {
                        if (parete.XLam.giunz_pannelli_opt == 1 ||
                            parete.XLam.giunz_pannelli_opt == 2)
                        {
                            P2 = new double[]
                            {
                                P1[0] + L - hPannello / 2d, 0d
                            };
                            if (dist > 0d) P2[1] -= Lmnt + dist;
                            if (parete.XLam.giunz_pannelli_opt == 1)
                            {
                                P2[1] = 0.5 * (dimSez - Lmnt);
                            }
                            rect = blk.AddRect(P2, hPannello, Lmnt);
                            rect.LayerName = parete.trave.layername;
                            rect.FillBkColor.ByLayer = false;
                            rect.FillBkColor.StringValue = "(255,0,0)";
                            rect.FillMode = VdConstFill.VdFillModeSolid;
                            P3 = new double[]
                            {
                                P2[0] + hPannello / 2d, P2[1] - 5d
                            };
                            P4 = new double[]
                            {
                                P3[0] + TexH, P3[1] - 2d * TexH,
                            };
                            line = blk.AddLine(P3, P4);
                            line.LayerName = Layer_testi;
                            P3 = new double[]
                            {
                                P4[0] + 20d, P4[1]
                            };
                            line = blk.AddLine(P3, P4);
                            line.LayerName = Layer_testi;
                            P4 = new double[]
                            {
                                P3[0] + 10d, P3[1] - 0.5 * TexH
                            };
                            T = "Conn.";
                            txt = blk.AddText(T, P4, TexH);
                            txt.LayerName = Layer_testi;
                            if (parete.XLam.giunz_pannelli_opt == 2)
                            {
                                P2 = new double[]
                                {
                                    P1[0] + L - hPannello / 2d, parete.s + Lmnt
                                };
                                if (dist > 0d) P2[1] += dist;
                                rect = blk.AddRect(P2, hPannello, Lmnt);
                                rect.LayerName = parete.trave.layername;
                                rect.FillBkColor.ByLayer = false;
                                rect.FillBkColor.StringValue = "(255,0,0)";
                                rect.FillMode = VdConstFill.VdFillModeSolid;
                            }
                        }
                    }
                    // Each piece is dimensioned at y = parete.s. Without option 3 the dimension
                    // spans the stored length pp[2] from the stored start. With option 3 it runs
                    // from the previous bx to the updated bx, so it covers the lengthened piece.
                    if (bquota)
                    {
                            P2 = new double[]
                            {
                                P1[0], P1[1] + parete.s
                            };
                            P3 = new double[]
                            {
                                P1[0] + pp[2], P1[1] + parete.s
                            };
                            if (parete.XLam.giunz_pannelli_opt == 3)
                            {
                                P3[0] = bx;
                            }
                            P4 = new double[]
                            {
                                P3[0], P3[1] + DimDist
                            };
                            // Quota
                            dim = blk.AddDimAligned(P2, P3, P4);
                            dim.LayerName = Layer_quote;
                            dim.StyleName = myDimStyle2.StyleName;

                            // A dash-dot construction line rises to the dimension line at the
                            // piece's right end; the first piece also gets one at its left end.
                            line = blk.AddLine(P3, P4);
                            line.LineTypeScale = 1;
                            line.PenStyle = VdConstPen.VdPenDashDot;
                            line.LayerName = Layer_linee_costruzione;
                            if (j == 0)
                            {
                                P4 = new double[]
                                {
                                    P2[0], P3[1] + DimDist
                                };
                                line = blk.AddLine(P2, P4);
                                line.LineTypeScale = 1;
                                line.PenStyle = VdConstPen.VdPenDashDot;
                                line.LayerName = Layer_linee_costruzione;
                            }
                            if (btesti)
                            {
                                // Pn
                                P1 = clFunctionsGen.geomMidPoint(P2, P3);
                                // Label at mid-span, raised by DimDist/2 - TexH/2 to sit about
                                // half way up to the dimension line. It is "P" plus the 1-based
                                // index, or "A", "AS" or "AR" plus pp[3] + 1 when pp[6] is 1, 2 or
                                // 3. E.g. j = 0 gives "P1", and pp[6] = 2 with pp[3] = 2 gives
                                // "AS3".
                                T = "P" + (j + 1).ToString();
                                if (pp.Length > 6)
                                {
                                    if (pp[6] == 1) T = "A" + (pp[3] + 1).ToString();
                                    if (pp[6] == 2) T = "AS" + (pp[3] + 1).ToString();
                                    if (pp[6] == 3) T = "AR" + (pp[3] + 1).ToString();
                                }
                                P1[1] += (DimDist / 2d - TexH / 2d);
                                txt = blk.AddText(T, P1, TexH);
                                txt.LayerName = Layer_testi;
                                // The circle centre is 0.9*TexH right and up from the text
                                // insertion point, and its radius is 1.5*TexH.
                                P1 = new double[] { P1[0] + 0.9 * TexH, P1[1] + 0.9 * TexH };
                                cerchio = blk.AddCircle(P1, 1.5 * TexH);
                                cerchio.LayerName = Layer_testi;
                            }
                    }
                }
            }
            return blk;
        }

        // SEZIONE DI AMMORSAMENTO ORIZZONTALE PER TAGLIO TRA PARETI in X-LAM
        public static vdBlock disegna_blk_Xlam_connessione_pareti_trasversali(
            clParete_PlatformFrame parete,
            string blkname,
            bool btesti,
            double Htext,
            bool bquota,
            bool bdescrizioni,
            string descrizioni, ref AxVDPro VD)
        {
            string msg = "";
            // Only a missing wall returns before the named block is replaced. The later null
            // returns happen after it has been recreated, so it stays in the document without
            // entities.
            if (parete == null) return null;
            double[] pt = new double[] { 0, 0, 0 };
            if (blkname == "")
                blkname =
                "blk_sezCT_xlam_tmp_"
                + parete.numero.ToString();
            vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk != null)
            {
                VD.ActiveDocument.Blocks.RemoveItem(blk);
            }
            blk = VD.ActiveDocument.Blocks.Add(blkname, pt);
            vdInsert blkins;
            vdLine line;
            vdPolyline pline;
            vdRect rect;
            vdText txt;
            vdDimension dim;
            double[] P1 = new double[] { 0, 0, 0 };
            double[] P2 = new double[] { 0, 0, 0 };
            double[] P3 = new double[] { 0, 0, 0 };
            double[] P4;
            double[] Lsec_xlam, Lsec_elev;
            string T = "";
            string ms;
            double L, H, A, n, dimSez, Larg, Hmnt;
            // Htext sizes and spaces the labels and description lines, with 0 meaning 30; TexH is
            // used only for the title.
            if (Htext == 0d) { Htext = 30d; }
            double TexH = frmMain.Progetto.settings.dxf_text_H1_sec;
            // xn receives the tipo, descrizione, disposizione, passo, connettore and nc attributes
            // written below.
            XmlElement xn = parete.xmlNode_get_type("pareti_trasversali") as XmlElement;
            // The bracket's esiste value selects the layout. A value of 0 or less draws nothing
            // and 1 gives direct screws only. A value of 2 gives a bracket without direct screws,
            // and anything above 2 gives a bracket plus screws.
            if (parete.loghouse.Tacco0_angolare.esiste <= 0) return null;
            // The plan is drawn into the named block; the fixed-name elevation scratch block is
            // removed first if an older copy exists, and erased at the end.
            vdBlock blk_plan = blk;
            vdBlock blk_elev = VD.ActiveDocument.Blocks.FindName("blktemp3");
            if (blk_elev != null) VD.ActiveDocument.Blocks.RemoveItem(blk_elev);
            blk_elev = VD.ActiveDocument.Blocks.Add("blktemp3", pt);
            clConnettore conn = parete.loghouse.Tacco0_angolare.connettore;
            clConnettore connVerticale = parete.loghouse.Tacco0_connettore;
            // Without a connector on the wall, a default is built: tipo 2, diameter 7, vite_gambo
            // 0, and a length of twice the wall thickness, e.g. 200 for s = 100.
            if (connVerticale == null)
            {
                connVerticale = new clConnettore();
                connVerticale.tipo = 2;
                connVerticale.Lsec = 2d * parete.s;
                connVerticale.d = 7;
                connVerticale.L = connVerticale.Lsec;
                connVerticale.vite_gambo = 0;
            }
            int angolare = 0;
            if (parete.loghouse.Tacco0_angolare.esiste > 1)
            {           //Angolare presente
                angolare = 1;
            }

            connVerticale.esiste = 1;
            if (parete.loghouse.Tacco0_angolare.esiste == 2)
            {            //Angolare senza viti dirette
                connVerticale.esiste = 0;                
            }

            // A missing connector with a bracket is logged as an error and stops the drawing.
            // Without a bracket, a missing connector is skipped below.
            if (conn == null && angolare == 1)
            {
                msg = "Errore in fase di disegno del dettaglio della connessione di ammorsamento verticale tra pareti:\n- dati connettore mancanti";
                parete.xml_add_msg_marked
                    (msg, "controllo_connessioni",
                     "connessioni trasversali",
                    "verifiche", true);
                return null;
            }
            vdBlock blk_conn = null;
            if (conn != null)
            {
                // The connector's 2D block is built first, then looked up by conn.blk2Dname for
                // the check below.
                disegna_blk_bullone_2D
                    (ref conn, true, ref VD);
                blk_conn
                    = VD.ActiveDocument.Blocks.FindName(
                        conn.blk2Dname);
            }
            if (blk_conn == null && angolare == 1)
            {
                msg = "Errore in fase di disegno del dettaglio della connessione di ammorsamento verticale tra pareti:\n- disegno 2D vite mancante";
                parete.xml_add_msg_marked
                    (msg, "controllo_connessioni",
                     "connessioni trasversali",
                    "verifiche", true);
                return null;
            }
            // Diameters below 1 become 5, and the pitch dist_a1 is raised to at least four
            // diameters and never below 4; e.g. d = 7 gives a minimum of 28. This also keeps the
            // screw-spacing division in the elevation away from zero.
            if (connVerticale.d < 1)
            {
                connVerticale.d = 5;
            }
            L = Math.Max(4d, 4d * connVerticale.d);
            if (connVerticale.dist_a1 <= L) connVerticale.dist_a1 = L;
            // stampo la sezione in pianta
            n = parete.s + angolare * parete.loghouse.Tacco0_angolare.b + 300d;
            // The plan section is drawn with primo_strato_verticale swapped between 0 and 1, while
            // other values stay unchanged. The stored value is restored right after. The elevation
            // later uses the stored value, so the two views get opposite settings of this flag.
            int parete_primo_strato_verticale = parete.XLam.primo_strato_verticale;
            if (parete_primo_strato_verticale == 1) parete.XLam.primo_strato_verticale = 0;
            if (parete_primo_strato_verticale == 0) parete.XLam.primo_strato_verticale = 1;
            vdBlock blktemp = disegna_blk_sezione_XLam(
                parete.XLam, "blktempsezG", n, 0, parete.trave.layername, false, false, "", ref VD);
            parete.XLam.primo_strato_verticale = parete_primo_strato_verticale;

            // The first copy is unrotated and starts at (-n/2, -s), e.g. (-230, -100) for n = 460
            // and s = 100. The second is rotated a quarter turn and inserted at x = s/2.
            P2 = new double[]
            {
                -n/2d,
                -parete.s
            };
            blkins = blk_plan.InsertBlock(P2, blktemp.Name, 1, 1, 0);
            blkins.Invalidate();
            blkins.Explode(false);
            P2 = new double[] { parete.s/2d,0  };
            blkins = blk_plan.InsertBlock(P2, blktemp.Name, 1, 1, PI/2d);
            blkins.Invalidate();
            blkins.Explode(false);
            // Disegno piastra ad angolo
            if (angolare == 1)
            {
                // Missing bracket sizes default to a 60 leg, 120 height and 3 thickness. They are
                // written back to the wall's bracket data, so the description and elevation use
                // the same values.
                if (parete.loghouse.Tacco0_angolare.b <= 0d)
                    parete.loghouse.Tacco0_angolare.b = 60d;
                if (parete.loghouse.Tacco0_angolare.h <= 0d)
                    parete.loghouse.Tacco0_angolare.h = 120d;
                if (parete.loghouse.Tacco0_angolare.s <= 0d)
                    parete.loghouse.Tacco0_angolare.s = 3d;
                L = parete.loghouse.Tacco0_angolare.b;
                H = parete.loghouse.Tacco0_angolare.h;
                A = parete.loghouse.Tacco0_angolare.s;
                // The plan profile has two equal legs of b and thickness s. It is built at the
                // origin and then translated to (s/2, 0).
                double[,] vertici = clFunctionsGen.get_array_points_from_angolare(pt, L, L, A, 0);
                P2 = new double[] { parete.s / 2d, 0 };
                pline = blk_plan.AddPolyLine(vertici);
                pline.LayerName = parete.loghouse.Tacco0_angolare.layername;
                pline.Move(pt, P2);
                // Leader for label (1): it starts 2*s up and right of the profile's placement
                // point and runs 2*Htext diagonally up and right, then 100 horizontally. The text
                // begins 10 further on and is lowered by half its height.
                P3 = new double[]
                {
                    P2[0] + 2d * parete.loghouse.Tacco0_angolare.s,
                    P2[1] + 2d * parete.loghouse.Tacco0_angolare.s
                };
                P1 = new double[]
                {
                    P3[0] + 2d * Htext,
                    P3[1] + 2d * Htext
                };
                line = blk_plan.AddLine(P3, P1);
                line.LayerName = Layer_linee_costruzione;
                P3 = new double[]
                {
                    P1[0] + 100d, P1[1]
                };
                line = blk_plan.AddLine(P3, P1);
                line.LayerName = Layer_linee_costruzione;
                P3 = new double[]
                {
                    P3[0] + 10d, P3[1] - 0.5 * Htext
                };
                T = "(1)";
                txt = blk_plan.AddText(T, P3, Htext);
                txt.LayerName = Layer_testi;
                // When num_piastre exceeds 1, a second profile is drawn, rotated a quarter turn
                // and moved to (-s/2, 0); it gets no label of its own.
                if (parete.loghouse.Tacco0_angolare.num_piastre > 1)
                {
                    vertici = clFunctionsGen.get_array_points_from_angolare(pt, L, L, A, PI / 2d);
                    P2 = new double[] { -parete.s / 2d, 0 };
                    pline = blk_plan.AddPolyLine(vertici);
                    pline.LayerName = parete.loghouse.Tacco0_angolare.layername;
                    pline.Move(pt, P2);
                }
                xn.SetAttribute("tipo", "angolare");
                xn.SetAttribute("descrizione", "angolare");
            }
            // Vite(i) diretta
            string Nblk = "";
            // The direct screw's 2D block is inserted at (0, -s) under the name read from
            // blk2Dname before disegna_blk_connettore_2D is called. Its label is (2) beside a
            // bracket and (1) otherwise.
            if (connVerticale.esiste == 1)
            {
                Nblk = connVerticale.blk2Dname;
                disegna_blk_connettore_2D(ref connVerticale, true, ref VD);
                P2 = new double[] { 0d, -parete.s };
                blkins = blk_plan.InsertBlock(P2, Nblk, 1, 1, 0);
                blkins.Invalidate();
                blkins.Explode(false);
                // This leader goes down and right, starting 5 below the insertion point.
                P3 = new double[]
                {
                    P2[0], P2[1] - 5d
                };
                P1 = new double[]
                {
                    P3[0] + 2d * Htext,
                    P3[1] - 2d * Htext
                };
                line = blk_plan.AddLine(P3, P1);
                line.LayerName = Layer_linee_costruzione;
                P3 = new double[]
                {
                    P1[0] + 100d, P1[1]
                };
                line = blk_plan.AddLine(P3, P1);
                line.LayerName = Layer_linee_costruzione;
                P3 = new double[]
                {
                    P3[0] + 10d, P3[1] - 0.5 * Htext
                };
                T = "(1)";
                if (angolare > 0) T = "(2)";
                txt = blk_plan.AddText(T, P3, Htext);
                txt.LayerName = Layer_testi;
            }
            // descrizioni
            Lsec_xlam = (double[])blk_plan.GetBoundingBox();
            P4 = new double[]
            {
                Lsec_xlam[2] + 100d, Lsec_xlam[3] + 10d
            };
            T = " (1) : ";
            if (angolare == 1)
            {
                xn.SetAttribute("tipo", "angolare");
                L = parete.loghouse.Tacco0_angolare.b;
                H = parete.loghouse.Tacco0_angolare.h;
                A = parete.loghouse.Tacco0_angolare.s;
                // Bracket designation: leg x leg, the height only when a pitch perno_dist is set,
                // then the thickness and steel class name. E.g. b 60, h 120, s 3 with a pitch give
                // "angolare 60x60x120x3 - " followed by the class.
                T = T + "angolare " + L.ToString() + "x" + L.ToString();
                if (parete.loghouse.Tacco0_angolare.perno_dist > 0d)
                {
                    T = T + "x" + H.ToString();
                }
                T = T + "x" + A.ToString() + " - " +
                    parete.loghouse.Tacco0_angolare.acciaio.classi[parete.loghouse.Tacco0_angolare.acciaio.classe];
                xn.SetAttribute("descrizione", T);
                txt = blk_plan.AddText(T, P4, Htext);
                txt.LayerName = Layer_testi;
                P4 = new double[]
                {
                    P4[0], P4[1] - 2d * Htext
                };
                // Without a pitch the text reports the full wall height and passo is written as
                // "1". Otherwise the pitch is shown rounded to whole millimetres and stored
                // unrounded.
                if (parete.loghouse.Tacco0_angolare.perno_dist <= 0d)
                {
                    T = "  (a tutta altezza della parete)";
                }
                else
                {
                    T = "dist. angolari (passo) : " +
                        Math.Round(parete.loghouse.Tacco0_angolare.perno_dist, 0).ToString() + " mm";
                }
                txt = blk_plan.AddText(T, P4, Htext);
                txt.LayerName = Layer_testi;
                xn.SetAttribute("disposizione", T);
                if (parete.loghouse.Tacco0_angolare.perno_dist <= 0d)
                {
                    xn.SetAttribute("passo", "1");
                }
                else
                {
                    xn.SetAttribute("passo", parete.loghouse.Tacco0_angolare.perno_dist.ToString());
                }
                P4 = new double[]
                {
                    P4[0], P4[1] - 2d * Htext
                };
                // The connector line names the bracket's connector. It appends "a tutto filetto"
                // for vite_gambo 0 or the rounded thread length for 1; other values add nothing.
                T = " connettore : " + parete.loghouse.Tacco0_angolare.connettore.designazione_full;
                if (conn.vite_gambo == 0)
                {
                    T += " (a tutto filetto)";
                }
                if (conn.vite_gambo == 1)
                {
                    T = T + " (Lfilett. = " + Math.Round(conn.Lfilettatura, 0).ToString() + " mm)";
                }
                txt = blk_plan.AddText(T, P4, Htext);
                txt.LayerName = Layer_testi;
                xn.SetAttribute("connettore", T);
                P4 = new double[]
                {
                    P4[0], P4[1] - 2d * Htext
                };
                // Zero hole rows in either direction become 2 and are stored back into the
                // drilling data. The count per side is their product and the bracket total is
                // twice that; e.g. 2 x 2 gives "num. 4 x lato (tot .8 per angolare)".
                if (conn.foratura.numero_file_trasv == 0) conn.foratura.numero_file_trasv = 2;
                if (conn.foratura.numero_file_long == 0) conn.foratura.numero_file_long = 2;
                parete.loghouse.Tacco0_angolare.connettore.numero_elementi =
                    conn.foratura.numero_file_trasv * conn.foratura.numero_file_long;
                int nc = parete.loghouse.Tacco0_angolare.connettore.numero_elementi;
                T = "   num. " + nc.ToString() + " x lato (tot ." + (2 * nc).ToString() + " per angolare)";
                txt = blk_plan.AddText(T, P4, Htext);
                txt.LayerName = Layer_testi;
                xn.SetAttribute("nc", T);
            }
            // The screw description is placed 3*Htext below the previous line. It is written after
            // the bracket attributes, so when both exist its tipo, descrizione and passo replace
            // the bracket's values.
            if (connVerticale.esiste == 1)
            {
                P4 = new double[]
                {
                    P4[0], P4[1] - 3d * Htext
                };
                T = " (1) : ";
                if (angolare == 1) T = " (2) : ";
                T = T + "viti dirette : " + connVerticale.designazione_full +
                    " - passo " + connVerticale.dist_a1.ToString() + " mm";
                txt = blk_plan.AddText(T, P4, Htext);
                txt.LayerName = Layer_testi;
                xn.SetAttribute("tipo", "viti");
                xn.SetAttribute("descrizione", connVerticale.designazione_full);
                xn.SetAttribute("passo", connVerticale.dist_a1.ToString());
            }
            // Elev
            dimSez = 1000.0;
            if (angolare == 1)     //Angolare più viti
            {
                dimSez = Math.Max(dimSez, parete.loghouse.Tacco0_angolare.perno_dist
                     + 2d * parete.loghouse.Tacco0_angolare.h + 300d);
            }
            // The same section routine draws a strip of length dimSez, inserted rotated a quarter
            // turn at x = s.
            blktemp = disegna_blk_sezione_XLam(
                parete.XLam, "blktempsezG", dimSez, 0, parete.trave.layername, false, false, "", ref VD);
            P2 = new double[]
            {
                parete.s,0
            };
            blkins = blk_elev.InsertBlock(P2, blktemp.Name, 1, 1, PI/2d);
            blkins.Invalidate();
            blkins.Explode(false);
            // Vertical lines spaced tavola_h apart, or 200 if unset, fill the full height
            // leftwards from x = -L. A positive L keeps the loop finite.
            L = parete.XLam.tavola_h;
            if (L <= 0) L = 200;
            P1 = new double[]
            {
                    -L, 0
            };
            P2 = new double[]
            {
                    -L, dimSez
            };
            // Each pass draws at P1 and moves one step left, stopping once the position passes -n;
            // e.g. L = 200 and n = 460 give lines at -200 and -400 only.
            while (true)
            {
                line = blk_elev.AddLine(P1, P2);
                line.LayerName = parete.trave.layername;
                P1[0] -= L;
                if (P1[0] < -n)
                {
                    break;
                }
                P2[0] = P1[0];
            }           //STRATI elev dritti

            // disegno simboli
            P1 = new double[]
            {
                    -n,  0
            };
            P2 = new double[]
            {
                    -n, dimSez
            };
            // The same cut-line polyline, built for length n, is placed at the bottom (y = 0) and
            // the top (y = dimSez), both starting at x = -n.
            double[,] list = get_vertici_pl_linea_di_taglio(n, 0d);
            pline = blk_elev.AddPolyLine(list);
            pline.LayerName = Layer_linee_costruzione;
            pline.Move(pt, P1);
            pline = blk_elev.AddPolyLine(list);
            pline.LayerName = Layer_linee_costruzione;
            pline.Move(pt, P2);
            if (angolare == 1)     //Angolare più viti
            {
                // The lower bracket starts at dimSez/2 - (perno_dist + h)/2 and the upper one at
                // dimSez minus that minus h. Their bottoms are therefore perno_dist apart and the
                // pair is centred. E.g. dimSez 1140, perno_dist 600 and h 120 give 210 and 810,
                // while perno_dist 0 with dimSez 1000 puts both at 440.
                L = 0.5 * dimSez -
                    ((parete.loghouse.Tacco0_angolare.perno_dist
                      + parete.loghouse.Tacco0_angolare.h) / 2d);
                P1 = new double[]
                {
                        -parete.loghouse.Tacco0_angolare.b, L
                };
                P2 = new double[]
                {
                        -parete.loghouse.Tacco0_angolare.s, L
                };
                // Each bracket appears as a rectangle spanning -b to 0 and another spanning -s to
                // 0, both h high.
                rect = blk_elev.AddRect(P1,
                                    parete.loghouse.Tacco0_angolare.b,
                                    parete.loghouse.Tacco0_angolare.h);
                rect.LayerName = parete.loghouse.Tacco0_angolare.layername;
                rect = blk_elev.AddRect(P2,
                                    parete.loghouse.Tacco0_angolare.s,
                                    parete.loghouse.Tacco0_angolare.h);
                rect.LayerName = parete.loghouse.Tacco0_angolare.layername;
                L = dimSez - L - parete.loghouse.Tacco0_angolare.h;
                P3 = new double[]
                {
                        -parete.loghouse.Tacco0_angolare.b, L
                };
                P4 = new double[]
                {
                        -parete.loghouse.Tacco0_angolare.s, L
                };
                rect = blk_elev.AddRect(P3,
                                    parete.loghouse.Tacco0_angolare.b,
                                    parete.loghouse.Tacco0_angolare.h);
                rect.LayerName = parete.loghouse.Tacco0_angolare.layername;
                rect = blk_elev.AddRect(P4,
                                    parete.loghouse.Tacco0_angolare.s,
                                    parete.loghouse.Tacco0_angolare.h);
                rect.LayerName = parete.loghouse.Tacco0_angolare.layername;
                // The leader runs from the upper bracket's centre to a point 200 left of it and
                // 100 above the elevation top, where label (1) is placed.
                P4 = new double[]
                {
                        P3[0] + parete.loghouse.Tacco0_angolare.b / 2d,
                        P3[1] + parete.loghouse.Tacco0_angolare.h / 2d
                };
                P2 = new double[]
                {
                        P4[0] - 200d,
                        dimSez + 100d
                };
                line = blk_elev.AddLine(P4, P2);
                line.LayerName = Layer_linee_costruzione;
                P4 = new double[]
                {
                        P2[0] - 100d , P2[1] + 20d
                };
                T = "(1)";
                txt = blk_elev.AddText(T, P4, Htext);
                txt.LayerName = Layer_testi;
                // Both points are raised by h/2, so the dimension measures between the bracket
                // mid-heights, which is the pitch. Its line is offset left by the larger of
                // 1.1*tavola_h and 1.5*b.
                if (bquota)
                {
                    P1[1] += 0.5 * parete.loghouse.Tacco0_angolare.h;
                    P3[1] += 0.5 * parete.loghouse.Tacco0_angolare.h;
                    L = Math.Max(1.1*parete.XLam.tavola_h,
                            1.5*parete.loghouse.Tacco0_angolare.b);
                    P2 = new double[]
                    {
                            P1[0] - L, P1[1]
                    };
                    dim = blk_elev.AddDimAligned(P1, P3, P2);
                    dim.LayerName = Layer_quote;
                    dim.StyleName = DimStyle2.StyleName;
                }
            }           //if ANGOLARE ELEV
            if (connVerticale.esiste == 1)     //Viti dirette
            {
                Nblk = connVerticale.blk2Dname;
                // Screw row: yy1 pitches fit in dimSez - 50, there are num2 = yy1 + 1 screws, and
                // the first sits at x1 so the row is centred. E.g. dimSez 1000 and pitch 200 give
                // yy1 = 4 and five screws at 100, 300, 500, 700 and 900.
                double yy1 = Math.Floor((dimSez - 50) / connVerticale.dist_a1);
                int num2 = (int)yy1 + 1;
                double x1 = 0.5 * (dimSez - yy1 * connVerticale.dist_a1);
                // P2 starts one pitch below x1 because the loop adds the pitch before every
                // insertion; after the loop it holds the topmost screw.
                P2 = new double[] { parete.s, x1 - connVerticale.dist_a1 };
                for (int i2 = 0; i2 < num2; i2++)
                {
                    P2[1] = P2[1] + connVerticale.dist_a1;
                    blkins = blk_elev.InsertBlock(P2, Nblk, 1, 1, PI / 2d);
                    blkins.Invalidate();
                    blkins.Explode(false);
                }
                // With two or more screws, the pitch is dimensioned between the top two, 100 to
                // the right.
                if (num2 > 1)
                {
                    P4 = new double[] { P2[0], P2[1] };
                    P1 = new double[] { P4[0], P4[1] - connVerticale.dist_a1 };
                    P3 = new double[] { P4[0] + 100, P4[1] };
                    dim = blk_elev.AddDimAligned(P4, P1, P3);
                    dim.LayerName = Layer_quote;
                    dim.StyleName = DimStyle2.StyleName;
                }
                // The label leader starts 5 right of the top screw and rises 100 diagonally before
                // a 20 long horizontal segment.
                P1 = new double[]
                {
                        P2[0] + 5d,
                        P2[1]
                };
                P3 = new double[]
                {
                        P1[0] + 100d,
                        P1[1] + 100d
                };
                line = blk_elev.AddLine(P1, P3);
                line.LayerName = Layer_linee_costruzione;
                P1 = new double[]
                {
                        P3[0] + 20d , P3[1]
                };
                line = blk_elev.AddLine(P1, P3);
                line.LayerName = Layer_linee_costruzione;
                P4 = new double[]
                {
                        P1[0] + 10d , P1[1] - 0.5* Htext
                };
                P1 = P4;
                T = "(1)";
                if (angolare > 0) T = "(2)";
                txt = blk_elev.AddText(T, P1, Htext);
                txt.LayerName = Layer_testi;
            }
            // Pianta Elev
            Lsec_xlam = (double[])blk_plan.GetBoundingBox();
            Lsec_elev = (double[])blk_elev.GetBoundingBox();
            P1 = new double[] {
                    Lsec_xlam[2]-Lsec_elev[0]+50,
                    Lsec_xlam[3]-Lsec_elev[3]
            };
            blkins = blk_plan.InsertBlock(P1, blk_elev.Name, 1, 1, 0);
            blkins.Invalidate();
            blkins.Explode(false);
            Lsec_xlam = (double[])blk_plan.GetBoundingBox();
            // The title sits at x = 0, Htext above the combined drawing, at the settings text
            // height TexH.
            P2 = new double[] {
                    0,
                    Lsec_xlam[3]+Htext

            };
            ms = "CONNESSIONE DI AMMORSAMENTO TRASVERSALE PARETI";
            txt = blk_plan.AddText(ms, P2, TexH);
            txt.LayerName = Layer_testi;
            // The frame comes from the bounding box that includes the title, with a 50 margin on
            // every side.
            Lsec_xlam = (double[])blk_plan.GetBoundingBox();
            L = 50; // margine bordi
            P1 = new double[]
            {
                    Lsec_xlam[0] - L, Lsec_xlam[1] - L
            };
            Larg = Lsec_xlam[2] - Lsec_xlam[0] + 2d * L;
            Hmnt = Lsec_xlam[3] - Lsec_xlam[1] + 2d * L;
            rect = blk_plan.AddRect(P1, Larg, Hmnt);
            rect.LayerName = Layer_testi;
            blk_elev.Erase();
            // The returned block is the one named by blkname or its default, now holding the plan,
            // descriptions, elevation, title and frame.
            return blk_plan;
        }
    }
}
