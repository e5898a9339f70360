/*
 * Draws a 2D elevation of one parete into a VDPro document and fills in the text descriptions of
 * its computo entries. disegna_parete_2D_generica first prepares the named blocks, the dimension
 * styles and 17 computo entries. It then builds the outline in the front block: for a "trave" (or
 * num_archivio_std -1) this is a sloped beam with level marks, an angle dimension and a hatched
 * section; otherwise it is the top edge of the wall, with an optional ridge. Each load that points
 * to a found solaio adds beams and boarding or an XLAM section, drawn in temporary blocks and
 * placed with one shared matrix. Dimensions, fili labels and a title follow, and unless
 * b_parete_sup is set the front block is inserted into the document and exploded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ixraVel
{
    partial class clFunctionDisegna
    {
        /// <summary>
        /// Returns 0 only when parete is null. Otherwise it returns 1, even when the drawing stage
        /// throws, because that exception is caught and shown in a message box. The ref parameters
        /// are read and also changed in place: parete gets defaults and computo text,
        /// struttura_platformframe's solai may get a default travi_passo, and VD receives blocks,
        /// layers and entities. b_parete_sup keeps most output inside the front block rather than
        /// the document, and b_posiziona_allineamento moves the inserted result by
        /// parete.Trasla_2D.
        /// </summary>
        public static int disegna_parete_2D_generica(ref clParete_PlatformFrame parete, ref clProgetto Progetto, ref clStruttura_platform_frame struttura_platformframe, ref AxVDProLib5.AxVDPro VD,  bool clearALL, bool dettagli_esecutivi,  bool b_posiziona_allineamento, bool b_parete_sup, bool b_ShowTabComponenti) {
            // Glob_mode is shared class state. It is set before the null check, so even a call
            // with a null parete leaves it at "struttura_PF", and the fili texts further down test
            // for this value.
            Glob_mode = "struttura_PF";
            // The dimension styles are only set up the first time, or after DimStyle or DimStyle2
            // has been cleared elsewhere.
            if (DimStyle == null || DimStyle2 == null) {
                imposta_DimStyle(ref VD, "struttura_PF");
            }
            if (parete == null) {
                return 0;
            }
            // VD.Tag is overwritten again below with the parete number once the computo setup is
            // done.
            VD.Tag = "parete2D";
            clTrave trave = parete.trave;
            // This one matrix is reused for every block insertion below. Each use starts with
            // m.Init(), so no earlier rotation or translation carries over.
            VDProLib5.vdmatrix m = (VDProLib5.vdmatrix)VD.CreateInstance(VDProLib5.VdConstObjectType.VDMatrix);
            VDProLib5.vdInsert d;
            VDProLib5.vdBlock blk;
            VDProLib5.vdBlock blk_solaio, blk_a;
            VDProLib5.vdBlock blk_l;
            VDProLib5.vdRect r1;
            VDProLib5.vdDimension DimSetAnguar;
            VDProLib5.vdLine quota;
            VDProLib5.vdPolyline pl, pl2;
            VDProLib5.vdText testi;
            // Scale factor for hatching: the section rectangle of a beam gets hatchScale 20 * k17
            // = 40.
            double k17 = 2;
            double[] r = new double[3];
            double[] s = new double[3];
            double[] t = new double[3];
            double[] u = new double[3];
            string z, kLoc;
            double hTxtBlocco = 100;
            // With clearALL false, the new drawing is added on top of whatever VD already shows.
            if (clearALL) {
                clear_VD(ref VD);
            }
            double[] p0 = new double[3];
            string blk2D;
            blk2D = parete.blk2Dname_front;
            // blk is the front block that receives almost all geometry; blk_l is inserted beside
            // it near the end. The "_rid", "_ridScorr" and top blocks are only created here.
            blk = VD.ActiveDocument.Blocks.Add(blk2D, p0);
            blk_l = VD.ActiveDocument.Blocks.Add(parete.blk2Dname_laterale, p0);
            VD.ActiveDocument.Blocks.Add(parete.blk2Dname_laterale + "_rid", p0);
            VD.ActiveDocument.Blocks.Add(parete.blk2Dname_front + "_rid", p0);
            VD.ActiveDocument.Blocks.Add(parete.blk2Dname_front + "_ridScorr", p0);
            // Colour string used as the fill colour of every timber floor beam rectangle drawn
            // below.
            string colorLegni = "(215,197,176)";

            // A non-positive banchina width is replaced by parete.s. This is written back to
            // parete.trave_banchina, so it stays after the call.
            if (parete.trave_banchina.b <= 0) {
                parete.trave_banchina.b = parete.s;
            }

            double hfond;
            // The foundation cordolo height counts only when fondazione_ca.esiste is non-zero,
            // since it is multiplied by that flag. It later lowers the horizontal opening
            // dimensions.
            hfond = struttura_platformframe.fondazione_ca_cordolo_h * struttura_platformframe.fondazione_ca.esiste;
            VD.ActiveDocument.Blocks.Add(parete.blk2Dname_top, p0);

            // Resets the start point of parete.trave to an empty array. The trave branch below
            // gives it a 3-element value again.
            trave.Pin = new double[0];
            double gapLam;

            parete.computo.inzializza("pf");
            int ncmp;
            ncmp = parete.computo.List_voci.Count;
            // Pads the computo list up to 17 entries, because the 17 fixed references taken next
            // index it directly. For example, if inzializza leaves 5 entries, 12 new
            // clcomputo_voce are appended; a list that is already longer is left as it is.
            for (int i = ncmp; i < (17 + 0); i++) {
                parete.computo.List_voci.Add(new clcomputo_voce());

            }
            ncmp = 0;
            clcomputo_voce cmp0, cmp1, cmp2, cmp3, cmp4, cmp5, cmpFond, cmp6, cmp7, cmp8, cmp9, cmp10, cmp11, cmp12, cmp13, cmp14, cmp15;
            // The entries are taken in fixed order: index 6 is cmpFond, so cmp6 to cmp15 sit at
            // indices 7 to 16.
            cmp0 = parete.computo.List_voci[ncmp++];
            cmp1 = parete.computo.List_voci[ncmp++];
            cmp2 = parete.computo.List_voci[ncmp++];
            cmp3 = parete.computo.List_voci[ncmp++];
            cmp4 = parete.computo.List_voci[ncmp++];
            cmp5 = parete.computo.List_voci[ncmp++];
            cmpFond = parete.computo.List_voci[ncmp++];
            cmp6 = parete.computo.List_voci[ncmp++];
            cmp7 = parete.computo.List_voci[ncmp++];
            cmp8 = parete.computo.List_voci[ncmp++];
            cmp9 = parete.computo.List_voci[ncmp++];
            cmp10 = parete.computo.List_voci[ncmp++];
            cmp11 = parete.computo.List_voci[ncmp++];
            cmp12 = parete.computo.List_voci[ncmp++];
            cmp13 = parete.computo.List_voci[ncmp++];
            cmp14 = parete.computo.List_voci[ncmp++];
            cmp15 = parete.computo.List_voci[ncmp++];
            // Every entry in the list is reset, including any beyond the first 17. The
            // descriptions are filled after this, so the reset does not clear them.
            foreach (clcomputo_voce c in parete.computo.List_voci) {
                c.inizializza();

            }
            clcomputo_voce cv = cmp0;
            // Descriptions have the form b "x" h, a space, then legno.classe. For example, a
            // montante with b 60 and h 160 gives "60x160 " followed by its classe.
            cv.descr_2 = parete.montante.b.ToString() + "x" + parete.montante.h.ToString() + " " +
                parete.montante.legno.classe;
            // cmp1 gets a text only when montante_unico_b is set. Its height is still taken from
            // parete.montante.h.
            if (parete.montante_unico_b > 0) {
                clcomputo_voce cv4 = cmp1;
                cv4.descr_2 = parete.montante_unico_b.ToString() + "x" + parete.montante.h.ToString() + " " +
                parete.montante.legno.classe;
            }
            clcomputo_voce cv5 = cmp2;
            cv5.descr_2 = parete.trave.b.ToString() + "x" + parete.trave.h.ToString() + " " +
                parete.trave.legno.classe;

            cv5 = cmp4;
            cv5.descr_2 = parete.legno_pannello.classe + " sp=" + parete.s_pannello.ToString() + " mm";
            // The intermediate beam uses parete.trave.b unless trave_intermedia_b is positive. The
            // height always comes from parete.trave.
            double b_trave_intermedia = parete.trave.b;
            if (parete.trave_intermedia_b > 0) {
                b_trave_intermedia = parete.trave_intermedia_b;
            }
            cv5 = cmp3;
            cv5.descr_2 = b_trave_intermedia.ToString() + "x" + parete.trave.h.ToString() + " " +
            parete.trave.legno.classe;
            if (parete.trave_solaio.esiste == 1) {
                cv5 = cmp5;
                cv5.descr_2 = parete.trave_solaio.b.ToString() + "x" + parete.trave_solaio.h.ToString() + " " +
                    parete.trave_solaio.legno.classe;
                // The quantity of the solaio beam is the rounded result of parete.b_top(). The
                // banchina beam at cmp7 gets the rounded parete.b instead.
                cmp5.qta_tot = Math.Round(parete.b_top());
            }
            // This test reads posizione_H before the "std" rule just below may force it to 0, so
            // that order decides whether cmp7 is filled.
            if (parete.posizione_H == 0 && parete.trave_banchina.esiste == 1) {
                cv5 = cmp7;
                cv5.descr_2 = parete.trave_banchina.b.ToString() + "x" + parete.trave_banchina.h.ToString() + " " +
                    parete.trave_banchina.legno.classe;
                cmp7.qta_tot = Math.Round(parete.b);
            }
            // Standard walls that are not tipo 2 are treated as starting at height 0. The value is
            // written back to parete.
            if (parete.tag == "std" && parete.tipo != 2) {
                parete.posizione_H = 0;
            }
            VD.CommandAction.Zoom("E", null, null);
            VD.CommandAction.View3D("VTOP");
            layer_imposta("0",  ref VD);
            VD.Tag = "paretePF-" + parete.numero.ToString();
            VDProLib5.VdConstFill styleFill;
            styleFill = VDProLib5.VdConstFill.parallela;

            double vdH1, vdH2;
            double dxScost;
            double dz_min;

            dxScost = 0;
            dz_min = 0;
            vdH1 = Progetto.settings.dxf_text_H1_main;
            vdH2 = Progetto.settings.dxf_text_H2_main;
            // The banchina heights add up and the widths take the largest value, each counted only
            // when its esiste factor is non-zero. For example, a main banchina with h 80 plus one
            // extra with h 40 gives spartini_H 120.
            double spartini_H = parete.trave_banchina.esiste * parete.trave_banchina.h;
            double spartini_W = parete.trave_banchina.esiste * parete.trave_banchina.b;
            foreach (clTrave tb in parete.travi_banchina_extra) {
                spartini_H += tb.esiste * tb.h;
                spartini_W = Math.Max(tb.esiste * tb.b, spartini_W);
            }
            // A wall raised above the base (posizione_H > 0) has no banchina contribution to the
            // opening dimensions.
            if (parete.posizione_H > 0) {
                spartini_H = 0;
                spartini_W = 0;
            }
            // Each element describes one block of the wall. Index 1 is used below as the x where
            // that block ends.
            List<double[]> blk_Arr = parete.ListBlocchi(false);
            clPiano piano = null;
            if (struttura_platformframe != null) {
                // piano stays null if struttura_platformframe is null, and the trave branch reads
                // piano.h_fond.
                piano = clFunctionsGen.func_Find_piano("", parete.piano, ref struttura_platformframe.Piani);
            }
            clAstaCA fond = struttura_platformframe.fondazione_ca;
            clPiastra piaTrazione;
            piaTrazione = new clPiastra();
            clConnettore connettoreFond;
            connettoreFond = new clConnettore();
            // Studs and panel are recomputed for every parete except "std" ones and "trave" ones
            // with a negative num_archivio_std.
            if (parete.tag == "trave" && parete.num_archivio_std < 0) {
            } else {
                if (parete.tag != "std") {
                    parete_calcola_pannello_montanti(parete, ref VD, ref struttura_platformframe);
                    parete.PF_verifica_posMontanti_intersezioni();
                }
            }

            // Index 0 is the top slope angle on the left, index 1 on the right. gapLam starts as
            // the left angle, and the trave branch replaces it with the angle from PPin to PPfin.
            double[] alfa_trave_top = parete.alfa_top();
            double alfa_dx, cos_alfa_sx, cos_alfa_dx;
            gapLam = alfa_trave_top[0];
            alfa_dx = alfa_trave_top[1];

            cos_alfa_sx = Math.Cos(gapLam);
            cos_alfa_dx = Math.Cos(alfa_dx);
            // A cosine below 0.05, meaning an angle close to a right angle or an obtuse one, is
            // replaced by 1. This keeps the heights divided by it below finite: for example, 160 /
            // 0.02 would otherwise give 8000.
            if (cos_alfa_sx < 0.05) {
                cos_alfa_sx = 1;
            }
            if (cos_alfa_dx < 0.05) {
                cos_alfa_dx = 1;
            }
            double htrave0;

            // htrave0 is the beam size seen in elevation: b normally, or h when the beam is turned
            // with Rz = 90.
            htrave0 = parete.trave.b;
            if (parete.trave.Rz == 90) {
                htrave0 = parete.trave.h;
            }
            parete.htrave0_get();
            // Counts the rows of horizontal dimensions under the wall. It rises to 2 when there
            // are openings, which moves the overall width dimension one distDis lower.
            int iddq = 1;
            try {

                string blkname_loc = "LIBBLK_DADO_STD_1";
                VD.ActiveDocument.Blocks.FindName(blkname_loc);
                // The hold-down anchor block is drawn only when the wall has one, before any
                // geometry goes into blk.
                if (parete.Blocco_HoldDown.esiste == 1) {
                    clFunctionDisegna.disegna_tirafondo_blk2D(parete.Blocco_HoldDown.Ancoraggio.tirafondo, ref VD, true, true);
                }

                // DimDist is class-level state, not a local. It is 300 for this drawing and is set
                // to 150 before the method ends.
                DimDist = 300;
                VDProLib5.vdDimstyle dsQuota, dsQuota2, dsQuota3, dsQuotaCm, dsQuota2Cm, DimStyleCM;
                // Each named style is reused when it is already in the document and added
                // otherwise.
                dsQuota = VD.ActiveDocument.DimStyles.FindName("Stile_quota");
                if (dsQuota == null) {
                    dsQuota = VD.ActiveDocument.DimStyles.Add("Stile_quota");
                }
                dsQuota2 = VD.ActiveDocument.DimStyles.FindName("Stile_quota2");
                if (dsQuota2 == null) {
                    dsQuota2 = VD.ActiveDocument.DimStyles.Add("Stile_quota2");
                }
                dsQuota3 = VD.ActiveDocument.DimStyles.FindName("Stile_quota3");
                if (dsQuota3 == null) {
                    dsQuota3 = VD.ActiveDocument.DimStyles.Add("Stile_quota3");
                }
                dsQuotaCm = VD.ActiveDocument.DimStyles.FindName("Stile_quota_cm");
                if (dsQuotaCm == null) {
                    dsQuotaCm = VD.ActiveDocument.DimStyles.Add("Stile_quota_cm");
                }
                dsQuota2Cm = VD.ActiveDocument.DimStyles.FindName("Stile_quota2_cm");
                if (dsQuota2Cm == null) {
                    dsQuota2Cm = VD.ActiveDocument.DimStyles.Add("Stile_quota2_cm");
                }
                DimStyleCM = VD.ActiveDocument.DimStyles.Add("Stile_quota_cm");

                double bxl, bxr;
                bxl = 0;
                bxr = 0;
                double[] bxxMAX;
                // The largest overhangs at the start and the end of the wall. They are used only
                // when the cordolo exists but has no offset on that side.
                bxxMAX = parete.max_sporgenze_in_fin(0);

                double bx1 = 0, bx2 = 0;

                // bx1 and bx2 begin as the cordolo offsets at the start and the end of the wall,
                // and each load can later increase them. They shift the floor beams and boarding
                // sideways.
                if (parete.cordolo_solaio.esiste == 1) {
                    bx1 = parete.cordolo_solaio.scostamenti_fili[0];
                    bx2 = parete.cordolo_solaio.scostamenti_fili[2];

                    if (bx1 == 0) {
                        bxl = bxxMAX[0];
                    }
                    if (bx2 == 0) {
                        bxr = bxxMAX[1];
                    }
                }
                // Total right-hand shift that is subtracted from the x of the first beam on the
                // right side.
                double bxAll = bx2 + bxr;

                double hCord_sup_ok = 0;
                double[] hCord_sup_ok_inc = new double[2];
                // The cordolo counts only when esiste, b and h give a positive product. Its height
                // is then measured vertically on the slope: h / cos(angle). For example, h 200 at
                // 0.3 rad gives about 209.4.
                if (parete.cordolo_solaio != null && parete.cordolo_solaio.esiste * parete.cordolo_solaio.b * parete.cordolo_solaio.h > 0) {
                    hCord_sup_ok = parete.cordolo_solaio.h;
                    hCord_sup_ok_inc = new double[] { hCord_sup_ok, hCord_sup_ok };
                    // Without a ridge position the left angle is used for both ends. With one,
                    // each end uses its own slope.
                    if (parete.colmo_x == 0 && alfa_trave_top[0] != 0) {
                        double hd;
                        hd = hCord_sup_ok / Math.Cos(alfa_trave_top[0]);
                        hCord_sup_ok_inc[0] = hd;
                        hCord_sup_ok_inc[1] = hd;

                    }

                    if (parete.colmo_x != 0) {
                        hCord_sup_ok_inc[0] = hCord_sup_ok / Math.Cos(alfa_trave_top[0]);
                        hCord_sup_ok_inc[1] = hCord_sup_ok / Math.Cos(alfa_trave_top[1]);
                    }
                }

                // PPin and PPfin are the top-left and top-right corners of the wall in block
                // coordinates. For example, h 2700, b 4000 and scostamenti_z_sup {0, 300} give (0,
                // 2700) and (4000, 3000).
                double hpan = parete.h;
                double[] PPin, PPfin;
                PPin = new double[2];
                PPin[1] = hpan + parete.scostamenti_z_sup[0];
                PPfin = new double[2] { parete.b, hpan + parete.scostamenti_z_sup[1] };
                double[] qa = new double[2];
                double[] qx = new double[2];
                double[] qy = new double[2];
                double[] bbox;
                double[] PMax;

                // Beam mode: the same branch is taken for tag "trave" and for num_archivio_std -1.
                if (parete.tag == "trave" || parete.num_archivio_std == -1) {
                    // trave_temp is the same object as parete.trave, so the Pin and Pfin set here
                    // stay on parete.trave after the call.
                    clTrave trave_temp = trave;
                    trave_temp.Pin = new double[3] { parete.Pin[0], parete.Pin[1], piano.h_fond + parete.scostamenti_z_sup[0] };
                    trave_temp.Pfin = new double[3] { parete.Pfin[0], parete.Pfin[1], piano.h_fond + parete.scostamenti_z_sup[1] };
                    // The angle from PPin to PPfin replaces the angle from alfa_top for everything
                    // that follows, including the floor insertions.
                    gapLam = clFunctionsGen.geomAngle(PPin, PPfin);
                    // qy is the bottom-left corner of the beam: the level of its top end minus its
                    // height.
                    qy = new double[2] { 0, trave_temp.Pin[2] - trave_temp.h };
                    // The beam is drawn either from its profile polyline or as a plain L by h
                    // rectangle. Either way it is then rotated about qy by the slope angle.
                    if (trave_temp.disegna_da_profilo == 1) {
                        pl2 = blk.AddPolyLine(disegna_pl_trave_2D(trave_temp, 0, true, ref VD).VertexList);
                        pl2.Flag = VDProLib5.VdConstPlineFlag.plCLOSED;
                        try {
                            pl2.LayerName = trave_temp.layername;
                        } catch { }
                        r = new double[2] { qy[0], qy[1] };
                        pl2.Rotate(r, gapLam);
                    } else {
                        r1 = blk.AddRect(qy, trave_temp.L, trave_temp.h);

                        try {
                            r1.LayerName = trave_temp.layername;
                        } catch { }
                        r = new double[2] { qy[0], qy[1] };
                        r1.Rotate(r, gapLam);
                    }

                    DimDist = 300;
                    dsQuota = VD.ActiveDocument.DimStyles.Add("Stile_quota");
                    // Level marks at the left end: a short horizontal line at the bottom and at
                    // the top of the beam, each with "q." and the level in metres. For example, a
                    // y of 2850 gives 2.85, with two decimals and the decimal separator of the
                    // current culture.
                    s = new double[] { -50, qy[1] };
                    t = new double[] { -250, s[1] };
                    quota = blk.AddLine(s, t);
                    quota.LayerName = Layer_quote;
                    kLoc = "q.";
                    z = kLoc + Math.Round(qy[1] / 1000, 2).ToString("0.00") + "m";
                    r = new double[] { t[0] - 6 * vdH2, t[1] - vdH2 / 2 };
                    testi = blk.AddText(z, r, vdH2);
                    testi.LayerName = Layer_testi;
                    // The second mark sits trave_temp.h away from the first, perpendicular to the
                    // slope, so it is the top edge of the beam at that end.
                    s = clFunctionsGen.geomPolar(s, gapLam + Math.PI / 2, trave_temp.h);
                    t = new double[] { -250, s[1] };
                    quota = blk.AddLine(s, t);
                    quota.LayerName = Layer_quote;
                    kLoc = "q.";
                    z = kLoc + Math.Round(s[1] / 1000, 2).ToString("0.00") + "m";
                    r = new double[] { t[0] - 6 * vdH2, t[1] - vdH2 / 2 };
                    testi = blk.AddText(z, r, vdH2);
                    testi.LayerName = Layer_testi;

                    // The same two marks at the far end, L along the slope from qy. Their lines
                    // run 250 to the right and the text is placed after them.
                    s = clFunctionsGen.geomPolar(qy, gapLam, trave_temp.L);
                    t = new double[] { s[0] + 250, s[1] };
                    quota = blk.AddLine(s, t);
                    quota.LayerName = Layer_quote;
                    kLoc = "q.";
                    z = kLoc + Math.Round(s[1] / 1000, 2).ToString("0.00") + "m";
                    r = new double[] { t[0] + 20, t[1] - vdH2 / 2 };
                    testi = blk.AddText(z, r, vdH2);
                    testi.LayerName = Layer_testi;
                    s = clFunctionsGen.geomPolar(s, gapLam + Math.PI / 2, trave_temp.h);
                    t = new double[] { s[0] + 250, s[1] };
                    quota = blk.AddLine(s, t);
                    quota.LayerName = Layer_quote;
                    kLoc = "q.";
                    z = kLoc + Math.Round(s[1] / 1000, 2).ToString("0.00") + "m";
                    r = new double[] { t[0] + 20, t[1] - vdH2 / 2 };
                    testi = blk.AddText(z, r, vdH2);
                    testi.LayerName = Layer_testi;

                    // The angle dimension is drawn only for a sloped beam. Its horizontal leg is
                    // at most 400 long and points the same way as the slope's sign.
                    if (gapLam != 0) {
                        s = clFunctionsGen.geomPolar(qy, gapLam, trave_temp.L / 2);
                        s = new double[2] { s[0], s[1] - 50 };
                        double bin = Math.Min(trave_temp.L / 2, 400);
                        t = clFunctionsGen.geomPolar(s, 0, Math.Sign(gapLam) * bin);
                        quota = blk.AddLine(s, t);
                        quota.LayerName = Layer_quote;
                        double php2 = gapLam;

                        // For a negative slope the second leg uses PI + gapLam, so both legs point
                        // to the same side. For example, gapLam -0.2 gives a horizontal leg to the
                        // left and a leg at PI - 0.2, leaning up to the left, which encloses 0.2
                        // rad.
                        if (gapLam < 0) {
                            php2 = PI + gapLam;
                        }
                        u = clFunctionsGen.geomPolar(s, php2, bin);
                        double[] pmed = clFunctionsGen.geomMidPoint(t, u);
                        quota = blk.AddLine(s, u);
                        quota.LayerName = Layer_quote;
                        DimSetAnguar = blk.AddDimAngular(s, t, u, pmed);
                        DimSetAnguar.StyleName = DimStyleCM.StyleName;
                        DimSetAnguar.LayerName = Layer_quote;
                    }
                    // Vertical dashed lines mark the fili, at -scostamenti_fili[0] and at b -
                    // scostamenti_fili[2]. Each starts 200 above the top and drops 400 + 1.5 *
                    // vdH2 + beam height, with its number written next to it.
                    if (parete.filo_in != null) {
                        s = new double[] { -parete.scostamenti_fili[0], parete.h + parete.scostamenti_z_sup[0] + 200 };
                        t = new double[] { s[0], s[1] - 400 - 1.5 * vdH2 - trave_temp.h };
                        quota = blk.AddLine(s, t);
                        quota.LayerName = Layer_quote;
                        quota.PenStyle = VDProLib5.VdConstPen.ph3;
                        quota.LineTypeScale = 5;
                        r = new double[] { t[0] + 50, t[1] + 0.5 * vdH2 };
                        z = "filo in. " + parete.filo_in.numero.ToString();
                        testi = blk.AddText(z, r, vdH2);
                        testi.LayerName = Layer_testi;
                    }

                    if (parete.filo_fin != null) {
                        s = new double[] { parete.b - parete.scostamenti_fili[2], parete.h + parete.scostamenti_z_sup[1] + 200 };
                        t = new double[] { s[0], s[1] - 400 - 1.5 * vdH2 - trave_temp.h };
                        quota = blk.AddLine(s, t);
                        quota.LayerName = Layer_quote;
                        quota.PenStyle = VDProLib5.VdConstPen.ph3;
                        quota.LineTypeScale = 5;
                        r = new double[] { t[0] + 50, t[1] + 0.5 * vdH2 };
                        z = "filo fin. " + parete.filo_fin.numero.ToString();
                        testi = blk.AddText(z, r, vdH2);
                        testi.LayerName = Layer_testi;
                    }
                    // The beam cross-section is drawn past the far end, at L + 800 plus any
                    // positive end offset along the slope. It is hatched, rotated with the slope,
                    // and given aligned dimensions for b and h.
                    r = clFunctionsGen.geomPolar(qy, gapLam, trave_temp.L + 800 + Math.Max(0, parete.scostamenti_fili[2]));
                    r1 = blk.AddRect(r, trave_temp.b, trave_temp.h);
                    r1.LayerName = trave_temp.layername;
                    r1.FillMode = styleFill;
                    r1.hatchAngle = PI / 4;
                    r1.hatchScale = 20 * k17;
                    r1.Rotate(r, gapLam);
                    s = clFunctionsGen.geomPolar(r, gapLam, trave_temp.b);
                    t = clFunctionsGen.geomPolar(r, gapLam - PI / 2, 200);
                    DimSetAnguar = blk.AddDimAligned(r, s, t);
                    DimSetAnguar.StyleName = DimStyleCM.StyleName;
                    DimSetAnguar.LayerName = Layer_quote;
                    u = clFunctionsGen.geomPolar(s, gapLam + PI / 2, trave_temp.h);
                    t = clFunctionsGen.geomPolar(u, gapLam, 200);
                    DimSetAnguar = blk.AddDimAligned(s, u, t);
                    DimSetAnguar.StyleName = DimStyleCM.StyleName;
                    DimSetAnguar.LayerName = Layer_quote;
                    // Title texts are written only for the globally selected parete or when the
                    // drawing is not a supporting wall.
                    if (ReferenceEquals(parete, parete_PF_glob) || b_parete_sup == false) {

                        string szAlign = "";
                        // The text with the fili numbers and their coordinates in metres is built
                        // only when both fili exist, the tag is not "std" and Glob_mode is still
                        // "struttura_PF".
                        if (parete.filo_fin != null && parete.filo_in != null
                            && parete.tag != "std" && Glob_mode == "struttura_PF") {
                            szAlign = "- filo in. : " + parete.filo_in.numero.ToString() +
                                                                  " (" + Math.Round(parete.filo_in.x / 1000, 2).ToString() +
                                  " ; " + Math.Round(parete.filo_in.y / 1000, 2).ToString()
                                  + " m)";
                            string szAlign2 = szAlign;
                            szAlign = szAlign2 + " ; filo fin. : " + parete.filo_fin.numero.ToString() +
                                                                  " (" + Math.Round(parete.filo_fin.x / 1000, 2).ToString() +
                                  " ; " + Math.Round(parete.filo_fin.y / 1000, 2).ToString()
                                  + " m)";
                        }

                        // The title sits DimDist below the lowest point of what has been drawn so
                        // far, and the section and alignment lines follow 1.5 * vdH1 lower each.
                        bbox = (double[])blk.GetBoundingBox();
                        s = new double[2];
                        s[1] = bbox[1] - DimDist;
                        z = "TRAVE N. " +
                        parete.numero.ToString() +
                        "  - piano " +
                        parete.piano.ToString() +
                        " - quota : " + (piano.h_fond / 1000).ToString("0.00") + " m  ";
                        r = new double[2];
                        r[1] = s[1] - DimDist;

                        testi = blk.AddText(z, r, vdH1);
                        testi.LayerName = Layer_testi;

                        // The length is shown in cm: L in mm divided by 10 and rounded to one
                        // decimal. For example, L 4235 gives 423.50.
                        z = "sez. " + trave_temp.b.ToString() + " x " + trave_temp.h.ToString() + " mm  - " + trave_temp.legno.classe + "  -  Lungh. = " +
                            Math.Round(trave_temp.L / 10.0, 1).ToString("0.00") + " cm";
                        r = new double[] { 100, r[1] - 1.5 * vdH1 };
                        testi = blk.AddText(z, r, vdH1);
                        testi.LayerName = Layer_testi;

                        r = new double[] { 0, r[1] - 1.5 * vdH1 };
                        testi = blk.AddText(szAlign, r, vdH1);
                        testi.LayerName = Layer_testi;
                    }
                    // An empty placeholder polyline, so that pl exists for the Erase calls made at
                    // the end of the method.
                    pl = blk.AddPolyLine(p0);
                } else {
                    // Wall mode: the top edge of the wall runs from PPin, through the ridge point
                    // when colmo_h > 0, to PPfin.
                    pl = blk.AddPolyLine(PPin);
                    pl.AppendVertex(PPin);

                    if (parete.colmo_h > 0) {
                        // A ridge outside 0..b is moved to mid-width, and this is written back to
                        // parete. For example, b 6000 with colmo_x 7000 gives 3000.
                        if (parete.colmo_x < 0 || parete.colmo_x > parete.b) {
                            parete.colmo_x = parete.b / 2;
                        }
                        qa = new double[2];
                        qa[0] = parete.colmo_x;
                        // The ridge point is colmo_h above the left top corner, not above the
                        // right one.
                        qa[1] = parete.h + parete.scostamenti_z_sup[0] + parete.colmo_h;
                        pl.AppendVertex(qa);
                    }
                    pl.AppendVertex(PPfin);

                    double hmeta_pan;
                    // The beam height measured vertically uses the slope of the side it applies
                    // to. For example, htrave0 160 with cos 0.98 gives about 163.3. The right side
                    // falls back to the plain height when its cosine is below 0.1.
                    if (parete.colmo_x > parete.b / 2 || (parete.colmo_h == 0 && gapLam != 0)) {
                        hmeta_pan = htrave0 / cos_alfa_sx;
                    } else {
                        hmeta_pan = htrave0 / cos_alfa_dx;
                        if (Math.Cos(alfa_dx) < 0.1) {
                            hmeta_pan = htrave0;
                        }

                    }
                    // Without a ridge the whole top line is lowered by that vertical beam height.
                    if (parete.colmo_h == 0) {
                        pl.Move(p0, new double[] { 0, -hmeta_pan });
                    }
                    // When colmo_h * colmo_x > 0, the vertex list is rebuilt just under the beams:
                    // each end lowered by trave.b / cos, and the apex where the two slopes meet.
                    // geomInters may return null, and then the apex is left out.
                    if (parete.colmo_h * parete.colmo_x > 0) {
                        s = new double[] { PPin[0], PPin[1] - trave.b / cos_alfa_sx };
                        pl.VertexList = s;
                        pl.AppendVertex(s);
                        t = new double[] { PPfin[0], PPfin[1] - trave.b / cos_alfa_dx };
                        u = clFunctionsGen.geomPolar(s, gapLam, 100);
                        r = clFunctionsGen.geomPolar(t, alfa_dx, 100);
                        r = clFunctionsGen.geomInters(0, s, u, t, r);
                        if (r != null) {
                            pl.AppendVertex(r);
                        }
                        pl.AppendVertex(t);
                    }

                    // For tag "altro" or num_archivio_std -2, a closed outline of the whole wall
                    // is drawn on the "altre pareti" layer. The layer is created with its pen
                    // colour if it is missing, and each opening is added as a rectangle at (ap.x,
                    // ap.y).
                    if (parete.tag == "altro" || parete.num_archivio_std == -2) {
                        layer_imposta("altre pareti", ref VD);
                        pl2 = blk.AddPolyLine(p0);
                        VDProLib5.vdLayer layALTPAR = VD.ActiveDocument.Layers.FindName("altre pareti");
                        if (layALTPAR == null) {
                            layALTPAR = VD.ActiveDocument.Layers.Add("altre pareti");
                            layALTPAR.Label = "altre pareti";
                            layALTPAR.PenColor.StringValue = "(120,32,6)";
                        }
                        pl2.LayerName = "altre pareti";
                        pl2.AppendVertex(PPin);
                        if (parete.colmo_h > 0) {
                            pl2.AppendVertex(qa);
                        }
                        pl2.AppendVertex(PPfin);
                        double[] PF = new double[2];
                        PF[0] = parete.b;
                        pl2.AppendVertex(PF);
                        pl2.AppendVertex(p0);
                        //disegna aperture
                        foreach (clApertura ap in parete.Aperture) {
                            r = new double[2];
                            r[0] = ap.x;
                            r[1] = ap.y;
                            r1 = blk.AddRect(r, ap.b, ap.h);
                            r1.LayerName = pl2.LayerName;
                        }
                    }
                }

                // Only loads with a positive solaio_numero that is found in SolaiLegno produce
                // floor drawings. Others are skipped silently.
                foreach (clSovraccarico carico in parete.carichi) {
                    // disegna solai singoli
                    if (carico.solaio_numero > 0) {

                        clSolaioLegno sol_temp = clFunctionsGen.func_find_solaioLegno("", carico.solaio_numero, ref struttura_platformframe.SolaiLegno);
                        if (sol_temp != null) {

                            double w1_carico_add;
                            double angleLeftS1, angleRightS1, angleLeftS2;
                            double wcar, hres_sx;
                            // wcar is the floor length drawn on the left slope, and w1_carico_add
                            // the length on the right. hres_sx lengthens the boarding by trave.h *
                            // tan(slope), and is zeroed when solaio_dz and solaio_dz_orizz have
                            // opposite signs.
                            wcar = carico.L;
                            w1_carico_add = 0;
                            hres_sx = trave.h * Math.Tan(gapLam);
                            if (carico.solaio_dz * carico.solaio_dz_orizz < 0) {
                                hres_sx = 0;
                            }
                            // With a ridge and a zero dz product, the left length is cut to the
                            // slope length from PPin to the ridge, minus dXin plus bx1. For
                            // example, PPin (0, 2700), ridge (3000, 3500) and dXin 100 give about
                            // 3004.8, so a load with L 5000 draws 3004.8 on the left.
                            if (parete.colmo_h > 0 && carico.solaio_dz * carico.solaio_dz_orizz == 0) {
                                double d1temp = clFunctionsGen.geomDistance(PPin, qa) - carico.dXin + bx1;
                                if (wcar < d1temp) {
                                    hres_sx = 0;
                                }
                                wcar = Math.Min(d1temp, wcar);

                                // A ridge within 10 of the left edge leaves no left slope, so
                                // nothing is drawn on that side.
                                if (parete.colmo_x < 10) {
                                    wcar = 0; hres_sx = 0;
                                }
                                r = new double[2] { qa[0], qa[1] };
                                // If the left cut is negative, the end point moves past the ridge
                                // down the right slope by that amount before the right length is
                                // measured from PPfin.
                                if (d1temp < 0) {
                                    r = clFunctionsGen.geomPolar(qa, alfa_trave_top[1], -d1temp);
                                }
                                double d2temp = clFunctionsGen.geomDistance(PPfin, r) - carico.dXfin + bx2;
                                w1_carico_add = Math.Max(0, carico.L - wcar);
                                w1_carico_add = Math.Max(0, d2temp);

                                // A ridge within 10 of the right edge leaves no right side.
                                if (parete.colmo_x > parete.b - 10) {
                                    w1_carico_add = 0;
                                }
                            }

                            // With a positive dz product, both lengths also grow by solaio_dz *
                            // tan of the slopes, which accounts for the floor sitting higher or
                            // lower on a sloped edge.
                            if (parete.colmo_h > 0 && carico.solaio_dz * carico.solaio_dz_orizz > 0) {
                                double d1temp = clFunctionsGen.geomDistance(PPin, qa) - carico.dXin + bx1;
                                if (wcar < d1temp) {
                                    hres_sx = 0;
                                }
                                wcar = Math.Min(d1temp, wcar);
                                wcar = wcar + carico.solaio_dz * Math.Tan(alfa_trave_top[0]);
                                if (parete.colmo_x < 10) {
                                    wcar = 0; hres_sx = 0;
                                }
                                r = new double[2] { qa[0], qa[1] };
                                if (d1temp < 0) {
                                    r = clFunctionsGen.geomPolar(qa, alfa_trave_top[1], -d1temp);
                                }
                                double d2temp = clFunctionsGen.geomDistance(PPfin, r) - carico.dXfin;
                                w1_carico_add = Math.Max(0, carico.L - wcar);
                                w1_carico_add = Math.Max(0, d2temp);
                                w1_carico_add = w1_carico_add + Math.Abs(carico.solaio_dz * Math.Tan(alfa_trave_top[1])) + carico.solaio_dz * Math.Tan(alfa_trave_top[0]);

                                if (parete.colmo_x > parete.b - 10) {
                                    w1_carico_add = 0;
                                }
                            }
                            // These angles rotate the inserted floor blocks. Opposite-sign dz
                            // settings lay both sides flat.
                            angleLeftS1 = gapLam;
                            angleRightS1 = alfa_dx;
                            if (carico.solaio_dz * carico.solaio_dz_orizz < 0) {
                                angleLeftS1 = 0;
                                angleRightS1 = 0;
                            }

                            //calcola e disegna i solai

                            if (sol_temp.tipo == 0) { //solaio legno

                                // A missing beam spacing defaults to 500. This is written to the
                                // shared solaio object, so later loads and drawings see it too.
                                if (sol_temp.travi_passo <= 0) {
                                    sol_temp.travi_passo = 500;
                                }

                                // zres1 is a raise applied only to positive solaio_dz. A value of
                                // exactly 10 is replaced by the floor beam height: for std walls
                                // only when a cordolo exists, and for num_archivio_std -1 in any
                                // case.
                                double zres1 = 0;
                                if (carico.solaio_dz > 0) {
                                    zres1 = carico.solaio_dz;
                                }
                                if (zres1 == 10 && parete.num_archivio_std > 0) {
                                    zres1 = parete.cordolo_solaio.esiste * sol_temp.trave.h;
                                }
                                if (zres1 == 10 && parete.num_archivio_std == -1) {
                                    zres1 = sol_temp.trave.h;
                                }
                                // zres is a negative shift when the floor beam is lower than the
                                // cordolo of a std wall. For num_archivio_std -1 it is the
                                // difference from parete.trave.h, of either sign.
                                double zres = 0;
                                if (parete.cordolo_solaio.esiste * parete.cordolo_solaio.h > 0 && parete.num_archivio_std > 0) {
                                    zres = Math.Min(0, sol_temp.trave.h - parete.cordolo_solaio.h);
                                }
                                if (parete.num_archivio_std == -1) {
                                    zres = sol_temp.trave.h - parete.trave.h;
                                }

                                // The left floor is drawn only when a positive length remains
                                // after the ridge cuts.
                                if (wcar > 0) {  //disegna solaio lato sx
                                    clFunctionsGen.get_array_points_from_rect(p0, sol_temp.trave.b, sol_temp.trave.h);
                                    // num1_temp centres the beam row: n = floor((wcar - b) /
                                    // spacing), margin = (wcar - n * spacing - b) / 2. For
                                    // example, wcar 3000, b 100 and spacing 500 give n 5 and a
                                    // margin of 200.
                                    double num1_temp = 0;
                                    if (sol_temp.travi_passo > 0) {
                                        double n2_temp = (wcar - sol_temp.trave.b) / sol_temp.travi_passo;
                                        n2_temp = Math.Floor(n2_temp);
                                        num1_temp = (wcar - n2_temp * sol_temp.travi_passo - sol_temp.trave.b) / 2;
                                    }

                                    // bx1 is zeroed when the load starts inside the wall. Because
                                    // bx1 is shared across loads, the zero carries on until the
                                    // update at the end of this load.
                                    if (carico.dXin > 0) {
                                        bx1 = 0;
                                    }
                                    num1_temp = num1_temp - bx1;
                                    blk_solaio = VD.ActiveDocument.Blocks.Add("blk_solaio_p" + parete.numero.ToString() + "-" + carico.numero.ToString(), p0);
                                    // An extra hatched beam is placed at the start when the first
                                    // beam offset is larger than one beam width.
                                    if (carico.solaio_trave_X0 > sol_temp.trave.b) {
                                        r = new double[] { -carico.dXin + num1_temp, 0 * parete.h + 0 * zres1 };
                                        r1 = blk_solaio.AddRect(r, sol_temp.trave.b, sol_temp.trave.h);
                                        r1.LayerName = Layer_solai;
                                        r1.FillMode = styleFill;
                                        r1.hatchAngle = PI / 4;
                                    }
                                    // dxScost and dz_min keep the largest overhang past the left
                                    // and right edges over all loads, projected horizontally. They
                                    // push the side dimensions outward and trigger the overhang
                                    // dimensions.
                                    double swres1 = Math.Max(0, carico.dXin);
                                    double swres2 = Math.Min(0, carico.dXin);
                                    dxScost = Math.Max(dxScost, -swres2 * Math.Cos(angleLeftS1));
                                    dz_min = Math.Max(dz_min, -Math.Min(0, carico.dXfin) * Math.Cos(angleRightS1));
                                    s = new double[] { swres1 + Math.Min(0, carico.dXin) + carico.solaio_trave_X0 + num1_temp, 0 * parete.h + 0 * zres1 };
                                    int k;
                                    k = 0;
                                    // Beams are placed every travi_passo until the next one would
                                    // pass the end of the span, with at most 501 of them. For
                                    // example, wcar 3000, dXin 100, margin 200 and b 100 put beams
                                    // at 300, 800, ... 2800, which is six beams.
                                    while (s[0] <= wcar + swres1 + swres2 + 0 * carico.dXin + 0 * carico.L - sol_temp.trave.b - bx1) {
                                        r1 = blk_solaio.AddRect(s, sol_temp.trave.b, sol_temp.trave.h);
                                        r1.LayerName = Layer_solai;
                                        r1.FillMode = VDProLib5.VdConstFill.dotted2;
                                        r1.hatchScale = 50;
                                        r1.FillColor.StringValue = colorLegni;
                                        r1.Label = "ts" + k.ToString();
                                        s[0] = s[0] + sol_temp.travi_passo;
                                        k++;
                                        if (k > 500) {
                                            break;
                                        }
                                    }
                                    // The boarding lies on top of the beams, starting at dXin -
                                    // bx1. Its length is wcar plus the slope extra hres_sx.
                                    s = new double[] { carico.dXin - bx1, 0 * parete.h + sol_temp.trave.h + 0 * zres1 };
                                    r1 = blk_solaio.AddRect(s, wcar + 0 * carico.L + hres_sx, sol_temp.tavolato_h);
                                    r1.LayerName = Layer_pannelli;
                                    r1.Label = "ts20" + k.ToString();
                                    r1.FillMode = VDProLib5.VdConstFill.SolidHatch;
                                    r1.hatchScale = 50;

                                    // Without a cordolo a closed end profile is added. It runs
                                    // along the bottom for wcar and closes at beam-height level.
                                    // The far edge is slanted by PI/2 minus the slope when the
                                    // right side exists, and is upright otherwise.
                                    if (parete.cordolo_solaio.esiste == 0) {
                                        s = clFunctionsGen.geomPolar(p0, 0 * gapLam, carico.dXin);
                                        s = clFunctionsGen.geomPolar(s, PI / 2 + 0 * gapLam, sol_temp.trave.h);
                                        t = clFunctionsGen.geomPolar(s, 0 * gapLam, 1000);
                                        r = clFunctionsGen.geomPolar(p0, 0 * gapLam, carico.dXin);
                                        pl2 = blk_solaio.AddPolyLine(r);
                                        pl2.AppendVertex(r);
                                        r = clFunctionsGen.geomPolar(r, 0 * gapLam, wcar);
                                        pl2.AppendVertex(r);
                                        angleLeftS2 = PI / 2;
                                        if (w1_carico_add > 0) {
                                            angleLeftS2 = PI / 2 - angleLeftS1;
                                        }
                                        u = clFunctionsGen.geomPolar(r, angleLeftS2, 1000);
                                        u = clFunctionsGen.geomInters(0, s, t, r, u);
                                        if (u != null) {
                                            r = u;
                                        }
                                        pl2.AppendVertex(r);
                                        pl2.AppendVertex(s);
                                        pl2.AppendVertex(pl2.GetVertexAt(0));
                                        pl2.Flag = VDProLib5.VdConstPlineFlag.plCLOSED;
                                        // The profile takes the beam's layer only if that layer
                                        // already exists in the document.
                                        VDProLib5.vdLayer layTemp = VD.ActiveDocument.Layers.FindName(sol_temp.trave.layername);
                                        if (layTemp != null) {
                                            pl2.LayerName = sol_temp.trave.layername;
                                        }
                                        if (zres < 0) {
                                            pl2.Move(p0, new double[] { 0, zres });
                                        }
                                    }
                                    double h_sol;
                                    // h_sol is the insertion height on the left. A negative
                                    // solaio_dz lowers it for std walls; a solaio_dz of -10 with
                                    // solaio_dz_orizz 0 is lowered by 10 and raised by 10 again,
                                    // so it ends unchanged. A negative zres raises it by -zres /
                                    // cos.
                                    h_sol = PPin[1];
                                    if (parete.num_archivio_std > 0 && carico.solaio_dz < 0 && -carico.solaio_dz < h_sol) {
                                        h_sol = h_sol + carico.solaio_dz;
                                    }
                                    if (parete.num_archivio_std > 0 && carico.solaio_dz == -10 && carico.solaio_dz_orizz == 0) {
                                        h_sol = h_sol - carico.solaio_dz;
                                    }
                                    if (zres < 0) {
                                        h_sol = h_sol + (-zres) / Math.Cos(alfa_trave_top[0]);
                                    }
                                    // For a standalone drawing the floor is inserted into the
                                    // document, rotated by the left angle and placed at PPin,
                                    // offset perpendicular to the slope by zres1. Beam mode places
                                    // it from qy instead. Otherwise it goes into the front block,
                                    // rotated by gapLam.
                                    if (!b_parete_sup) {
                                        d = VD.ActiveDocument.Entities.InsertBlock(p0, blk_solaio.Name, 1, 1, 0);
                                        m.Init();
                                        m.RotateZ(angleLeftS1);

                                        double[] coords_aggiunta = new double[2];
                                        if (zres1 > 0) {
                                            coords_aggiunta = clFunctionsGen.geomPolar(p0, angleLeftS1 + PI / 2, zres1);
                                        }
                                        s = new double[] { PPin[0] + coords_aggiunta[0], h_sol + coords_aggiunta[1] };

                                        if (parete.tag == "trave" || parete.num_archivio_std == -1) {
                                            double htemp = -zres + zres1;
                                            s = clFunctionsGen.geomPolar(qy, angleLeftS1 + PI / 2, htemp);
                                        }
                                        m.Translate(s[0], s[1], 0);
                                        d.Transformby(m);
                                        d.Explode(false);
                                        d.Invalidate();
                                    } else {
                                        d = blk.InsertBlock(p0, blk_solaio.Name, 1, 1, 0);
                                        m.Init();
                                        m.RotateZ(gapLam);
                                        m.Translate(PPin[0], h_sol, 0);
                                        d.Transformby(m);
                                        d.Explode(false);
                                        d.Invalidate();

                                    }
                                }
                                // The right floor is built in its own block and then mirrored.
                                // Here the margin does not subtract a beam width: w1 2000, b 100
                                // and spacing 500 give n 3 and a margin of 250.
                                if (w1_carico_add > 0) {  //disegna solaio lato dx
                                    double num1r = 0;
                                    if (sol_temp.travi_passo > 0) {
                                        double n2_temp = Math.Floor((w1_carico_add - sol_temp.trave.b) / sol_temp.travi_passo);
                                        num1r = (w1_carico_add - n2_temp * sol_temp.travi_passo) / 2;
                                    }

                                    // Unlike the left block, this block name carries only the load
                                    // number.
                                    blk_solaio = VD.ActiveDocument.Blocks.Add("blk_solaio_" + carico.numero.ToString() + "_2", p0);
                                    if (carico.solaio_trave_X0 > sol_temp.trave.b) {
                                        r = new double[] { -carico.dXfin + num1r + bx2, 0 * parete.h + zres1 };
                                        r1 = blk_solaio.AddRect(r, sol_temp.trave.b, sol_temp.trave.h);
                                        r1.LayerName = Layer_solai;
                                        r1.FillMode = styleFill;
                                        r1.hatchAngle = PI / 4;
                                    }
                                    double swres1 = Math.Max(0, carico.dXfin);
                                    double swres2 = Math.Min(0, carico.dXfin);
                                    // Only the right overhang is tracked here, projected with the
                                    // right slope.
                                    dz_min = Math.Max(dz_min, -swres2 * Math.Cos(alfa_dx));
                                    s = new double[] { swres1 + 0 * carico.dXfin + carico.solaio_trave_X0 + num1r - bxAll, 0 * parete.h + zres1 };
                                    int k;
                                    k = 0;
                                    while (s[0] <= w1_carico_add - bx2 + swres2 + 0 * carico.dXfin + 0 * carico.L - sol_temp.trave.b + 0 * Math.Max(0, -wcar)) {
                                        r1 = blk_solaio.AddRect(s, sol_temp.trave.b, sol_temp.trave.h);
                                        r1.LayerName = Layer_solai;
                                        r1.FillMode = VDProLib5.VdConstFill.dotted2;
                                        r1.hatchScale = 50;
                                        r1.FillColor.StringValue = colorLegni;
                                        s[0] = s[0] + sol_temp.travi_passo;
                                        k++;
                                        if (k > 500) {
                                            break;
                                        }
                                    }
                                    s = new double[] { carico.dXfin - bx2, 0 * parete.h + sol_temp.trave.h + zres1 };
                                    r1 = blk_solaio.AddRect(s, w1_carico_add + 0 * carico.L + hres_sx, sol_temp.tavolato_h);
                                    r1.LayerName = Layer_pannelli;
                                    r1.FillMode = VDProLib5.VdConstFill.SolidHatch;
                                    r1.hatchScale = 50;
                                    if (parete.cordolo_solaio.esiste == 0) {
                                        s = clFunctionsGen.geomPolar(p0, 0 * gapLam, carico.dXfin);
                                        s = clFunctionsGen.geomPolar(s, PI / 2 + 0 * gapLam, sol_temp.trave.h);
                                        t = clFunctionsGen.geomPolar(s, 0 * gapLam, 1000);
                                        r = clFunctionsGen.geomPolar(p0, 0 * gapLam, carico.dXfin);
                                        pl2 = blk_solaio.AddPolyLine(r);
                                        pl2.AppendVertex(r);
                                        r = clFunctionsGen.geomPolar(r, 0 * gapLam, w1_carico_add);
                                        pl2.AppendVertex(r);
                                        angleLeftS2 = PI / 2;
                                        if (w1_carico_add > 0) {
                                            angleLeftS2 = PI / 2 - gapLam;
                                        }
                                        u = clFunctionsGen.geomPolar(r, angleLeftS2, 1000);
                                        u = clFunctionsGen.geomInters(0, s, t, r, u);
                                        if (u != null) {
                                            r = u;
                                        }
                                        pl2.AppendVertex(r);
                                        pl2.AppendVertex(s);
                                        pl2.AppendVertex(pl2.GetVertexAt(0));
                                        pl2.Flag = VDProLib5.VdConstPlineFlag.plCLOSED;
                                        pl2.PenColor.StringValue = sol_temp.trave.layername;
                                    }
                                    double h_sol;
                                    h_sol = PPfin[1];
                                    if (parete.num_archivio_std > 0 && carico.solaio_dz < 0 && -carico.solaio_dz < h_sol) {
                                        h_sol = h_sol + carico.solaio_dz;
                                    }
                                    if (zres < 0) {
                                        h_sol = h_sol + (-zres) / Math.Cos(alfa_trave_top[0]);
                                    }
                                    if (!b_parete_sup) {
                                        d = VD.ActiveDocument.Entities.InsertBlock(p0, blk_solaio.Name, 1, 1, 0);
                                        m.Init();
                                        // RotateY(PI) turns the block so that its +x points to -x.
                                        // Rotating by alfa_dx then runs the floor from PPfin back
                                        // along the right slope.
                                        m.RotateY(PI);
                                        m.RotateZ(alfa_dx);
                                        m.Translate(PPfin[0], h_sol, 0);
                                        d.Transformby(m);
                                        d.Explode(false);
                                        d.Invalidate();
                                    } else {
                                        d = blk.InsertBlock(p0, blk_solaio.Name, 1, 1, 0);
                                        m.Init();
                                        m.RotateY(PI);
                                        m.RotateZ(alfa_dx);
                                        m.Translate(PPfin[0], h_sol, 0);
                                        d.Transformby(m);
                                        d.Explode(true);
                                        d.Invalidate();
                                    }
                                }

                            } else { //solaio in XLAM
                                //create block solaio
                                blk_solaio = VD.ActiveDocument.Blocks.Add("blk_solaio_p" + parete.numero.ToString() + "-" + carico.numero.ToString(), p0);
                                double swres2 = Math.Min(0, carico.dXin);
                                dxScost = Math.Max(dxScost, -swres2 * Math.Cos(angleLeftS1));
                                s = clFunctionsGen.geomPolar(p0, 0 * angleLeftS1, carico.dXin);
                                s = clFunctionsGen.geomPolar(s, PI / 2 + 0 * gapLam, sol_temp.trave.h);
                                t = clFunctionsGen.geomPolar(s, 0 * angleLeftS1, 1000);

                                r = clFunctionsGen.geomPolar(p0, 0 * angleLeftS1, carico.dXin);
                                pl2 = blk_solaio.AddPolyLine(r);
                                pl2.AppendVertex(r);
                                r = clFunctionsGen.geomPolar(r, 0 * angleLeftS1, wcar);
                                pl2.AppendVertex(r);
                                angleLeftS2 = PI / 2;
                                if (w1_carico_add > 0) {
                                    angleLeftS2 = PI / 2 - angleLeftS1;
                                }
                                u = clFunctionsGen.geomPolar(r, angleLeftS2, 1000);
                                u = clFunctionsGen.geomInters(0, s, t, r, u);
                                if (u != null) {
                                    r = u;
                                }
                                pl2.AppendVertex(r);
                                pl2.AppendVertex(s);
                                pl2.AppendVertex(pl2.GetVertexAt(0));
                                pl2.Flag = VDProLib5.VdConstPlineFlag.plCLOSED;
                                pl2.PenColor.StringValue = sol_temp.trave.layername;

                                if (sol_temp.tipo == 1) {// xlam
                                    blk_a = disegna_blk_sezione_XLam_smussata(sol_temp.xlam, "blktemp", wcar, 1, 0, 0, gapLam, Layer_solai, false, false, "", ref VD);
                                    r = (double[])pl2.GetVertexAt(0);

                                    d = blk_solaio.InsertBlock(r, blk_a.Name, 1, 1, 0);
                                    d.Invalidate();
                                    d.Explode(false);
                                    blk_a.Erase();
                                }

                                // This branch always inserts into the document entities, whatever
                                // b_parete_sup says.
                                double h_sol;
                                h_sol = PPin[1];
                                if (parete.num_archivio_std > 0 && carico.solaio_dz < 0 && -carico.solaio_dz < h_sol) {
                                    h_sol = h_sol + carico.solaio_dz;
                                }
                                d = VD.ActiveDocument.Entities.InsertBlock(p0, blk_solaio.Name, 1, 1, 0);
                                m.Init();
                                m.RotateZ(angleLeftS1);

                                m.Translate(PPin[0], h_sol, 0);
                                d.Transformby(m);
                                d.Explode(false);
                                d.Invalidate();
                                // The right side is mirrored in the same way as the timber case.
                                // Its section is drawn with -alfa_dx, and it is placed with
                                // angleRightS1 at PPfin.
                                if (w1_carico_add > 0) {  //disegna solaio lato dx
                                    //create block solaio
                                    blk_solaio = VD.ActiveDocument.Blocks.Add("blk_solaio_" + carico.numero.ToString() + "_2", p0);
                                    double swres2dx = Math.Min(0, carico.dXfin);
                                    dxScost = Math.Max(dxScost, -swres2dx * Math.Cos(angleLeftS1));

                                    s = clFunctionsGen.geomPolar(p0, 0 * angleLeftS1, carico.dXfin);
                                    s = clFunctionsGen.geomPolar(s, PI / 2 + 0 * angleLeftS1, sol_temp.trave.h);
                                    t = clFunctionsGen.geomPolar(s, 0 * angleLeftS1, 1000);
                                    r = clFunctionsGen.geomPolar(p0, 0 * angleLeftS1, carico.dXfin);
                                    pl2 = blk_solaio.AddPolyLine(r);
                                    pl2.AppendVertex(r);
                                    r = clFunctionsGen.geomPolar(r, 0 * angleLeftS1, w1_carico_add);
                                    pl2.AppendVertex(r);
                                    angleLeftS2 = PI / 2;
                                    if (w1_carico_add > 0) {
                                        angleLeftS2 = PI / 2 - angleLeftS1;
                                    }
                                    u = clFunctionsGen.geomPolar(r, angleLeftS2, 1000);
                                    u = clFunctionsGen.geomInters(0, s, t, r, u);
                                    if (u != null) {
                                        r = u;
                                    }
                                    pl2.AppendVertex(r);
                                    pl2.AppendVertex(s);
                                    pl2.AppendVertex(pl2.GetVertexAt(0));
                                    pl2.Flag = VDProLib5.VdConstPlineFlag.plCLOSED;
                                    pl2.PenColor.StringValue = sol_temp.trave.layername;

                                    h_sol = PPfin[1];
                                    if (parete.num_archivio_std > 0 && carico.solaio_dz < 0 && -carico.solaio_dz < h_sol) {
                                        h_sol = h_sol + carico.solaio_dz;
                                    }
                                    if (sol_temp.tipo == 1) {// xlam
                                        blk_a = disegna_blk_sezione_XLam_smussata(sol_temp.xlam, "blktemp", w1_carico_add, 1, 0, 0, -alfa_dx, Layer_solai, false, false, "", ref VD);
                                        r = (double[])pl2.GetVertexAt(0);

                                        d = blk_solaio.InsertBlock(r, blk_a.Name, 1, 1, 0);
                                        d.Invalidate();
                                        d.Explode(false);
                                        blk_a.Erase();
                                    }
                                    d = VD.ActiveDocument.Entities.InsertBlock(p0, blk_solaio.Name, 1, 1, 0);
                                    m.Init();

                                    m.RotateY(PI);
                                    m.RotateZ(angleRightS1);
                                    m.Translate(PPfin[0], h_sol, 0);
                                    d.Transformby(m);
                                    d.Explode(true);
                                    d.Invalidate();
                                }
                            }
                            // bx1 and bx2 grow to the largest overhang past the start or end over
                            // the loads seen so far. The next load is shifted by them.
                            bx1 = Math.Max(bx1, -carico.dXin);
                            bx2 = Math.Max(bx2, -carico.dXfin);

                        }
                    }
                }

                // In beam mode the placeholder polyline is erased here and no wall dimensions are
                // drawn.
                if (parete.tag == "trave" || parete.num_archivio_std == -1) {
                    pl.Erase();
                } else {
                    //quote
                    s = new double[] { 0, parete.h + parete.scostamenti_z_sup[0] };
                    t = new double[2];
                    PMax = new double[] { -DimDist - dxScost, 0 };
                    DimSetAnguar = blk.AddDimAligned(s, t, PMax);
                    PMax[0] = PMax[0] - DimDist;
                    DimSetAnguar.StyleName = DimStyleCM.StyleName;
                    DimSetAnguar.LayerName = Layer_quote;
                    double cordAll = 0;
                    // When a cordolo exists, a construction line is drawn up to its top and the
                    // height to that top is dimensioned 200 farther out.
                    if (parete.cordolo_solaio.esiste * parete.cordolo_solaio.h > 0 && hCord_sup_ok_inc[0] > 0) {
                        // linea costruzione
                        quota = blk.AddLine(s, new double[] { s[0], s[1] + hCord_sup_ok_inc[0] });
                        quota.LayerName = Layer_quote;
                        s = new double[] { 0, parete.h + parete.scostamenti_z_sup[0] + hCord_sup_ok_inc[0] };
                        t = new double[2];
                        PMax[0] = PMax[0] - 200;
                        DimSetAnguar = blk.AddDimAligned(s, t, PMax);
                        PMax[0] = PMax[0] - 200;
                        DimSetAnguar.StyleName = DimStyleCM.StyleName;
                        DimSetAnguar.LayerName = Layer_quote;

                    }

                    // quota centrale
                    if (parete.colmo_h > 0) {
                        s = new double[] { 0, parete.h + parete.scostamenti_z_sup[0] };
                        t[1] = s[1] + parete.colmo_h;
                        PMax = new double[] { PMax[0], s[1] };
                        DimSetAnguar = blk.AddDimAligned(s, t, PMax);
                        PMax[0] = PMax[0] - 200;
                        DimSetAnguar.StyleName = DimStyleCM.StyleName;
                        DimSetAnguar.LayerName = Layer_quote;
                        //quota colmo
                        DimSetAnguar = blk.AddDimAligned(p0, t, new double[] { PMax[0] - DimDist, 0 });
                        DimSetAnguar.StyleName = DimStyleCM.StyleName;
                        DimSetAnguar.LayerName = Layer_quote;
                    }

                    // The right wall height is dimensioned at b + DimDist + dz_min, so it clears
                    // any right floor overhang.
                    s = new double[] { parete.b, parete.h + parete.scostamenti_z_sup[1] };
                    t = new double[] { parete.b, 0 };
                    PMax = new double[] { parete.b + DimDist + dz_min, 0 };
                    r = new double[] { PMax[0], 0 };
                    DimSetAnguar = blk.AddDimAligned(s, t, r);
                    DimSetAnguar.StyleName = DimStyleCM.StyleName;
                    DimSetAnguar.LayerName = Layer_quote;
                    PMax[0] = PMax[0] + DimDist;
                    // On the right the cordolo height uses the right slope: h / cos_alfa_dx. For
                    // example, h 200 with cos 0.95 gives about 210.5.
                    if (parete.cordolo_solaio.esiste * parete.cordolo_solaio.h > 0) {

                        cordAll = parete.cordolo_solaio.h / cos_alfa_dx;
                        s = new double[] { parete.b, parete.h + parete.scostamenti_z_sup[1] + cordAll };
                        t = new double[] { parete.b, 0 };
                        r = new double[] { PMax[0], 0 };
                        DimSetAnguar = blk.AddDimAligned(s, t, r);
                        DimSetAnguar.StyleName = DimStyleCM.StyleName;
                        DimSetAnguar.LayerName = Layer_quote;
                        /*quota colmo*/
                        if (parete.colmo_h > 0) {
                            PMax[0] = PMax[0] + DimDist;
                            r = new double[] { PMax[0], 0 };
                            DimSetAnguar = blk.AddDimRotated(t, qx, r, PI / 2);
                            DimSetAnguar.StyleName = DimStyleCM.StyleName;
                            DimSetAnguar.LayerName = Layer_quote;

                        }

                        PMax[0] = PMax[0] + DimDist;
                    }
                    // The left floor overhang gets its own dimension, drawn back along the slope
                    // from the top-left corner with length dxScost / cos_alfa_sx.
                    if (dxScost > 0) {
                        double hc = dxScost / cos_alfa_sx;
                        s = new double[] { 0, parete.h + parete.scostamenti_z_sup[0] };
                        t = clFunctionsGen.geomPolar(s, gapLam - PI, hc);
                        s[1] = t[1];
                        r = new double[] { s[0], s[1] - 200 };
                        DimSetAnguar = blk.AddDimAligned(s, t, r);
                        DimSetAnguar.StyleName = DimStyleCM.StyleName;
                        DimSetAnguar.LayerName = Layer_quote;
                    }

                    // The same for the right overhang, drawn forward along the right slope from
                    // the top-right corner.
                    if (dz_min > 0) {
                        double hc = dz_min / cos_alfa_dx;
                        s = new double[] { parete.b, parete.h + parete.scostamenti_z_sup[1] };
                        t = clFunctionsGen.geomPolar(s, alfa_dx, hc);
                        s[1] = t[1];
                        r = new double[] { s[0], s[1] - 200 };
                        DimSetAnguar = blk.AddDimAligned(s, t, r);
                        DimSetAnguar.StyleName = DimStyleCM.StyleName;
                        DimSetAnguar.LayerName = Layer_quote;
                    }

                    // Opening dimensions, block dimensions and the title are drawn only for a
                    // standalone drawing.
                    if (!b_parete_sup) {

                        // Quote  aperture
                        double hpannellofond;
                        // The total foundation height under the wall lowers the horizontal
                        // dimension rows, so that they clear the foundation.
                        hpannellofond = hfond + fond.esiste * fond.h;
                        if (parete.Aperture.Count > 0) {
                            iddq++;
                        }
                        foreach (clApertura ap in parete.Aperture) {
                            // Each opening gets a vertical dimension at its centre. Its base is
                            // raised by spartini_H times opt_quota_aperture_fond, and for openings
                            // at y 0 on a base wall it is moved down by hfond or up by spartini_H
                            // again, depending on quota_aperture_opt.
                            s = new double[] { ap.x + ap.b / 2, ap.y + spartini_H * parete.opt_quota_aperture_fond };
                            t = new double[] { s[0], s[1] + ap.h };

                            if (struttura_platformframe.quota_aperture_opt == -1 && parete.posizione_H == 0 && ap.y == 0) {
                                s[1] = s[1] - hfond;
                            }

                            if (struttura_platformframe.quota_aperture_opt == 1 && parete.posizione_H == 0 && ap.y == 0) {
                                s[1] = s[1] + spartini_H;
                            }

                            DimSetAnguar = blk.AddDimAligned(s, t, s);
                            DimSetAnguar.StyleName = DimStyleCM.StyleName;
                            DimSetAnguar.LayerName = Layer_quote;
                            // Raised openings also get their sill height, measured from the
                            // banchina level.
                            if (ap.y > 0) {
                                t = new double[] { s[0], spartini_H * parete.opt_quota_aperture_fond };
                                DimSetAnguar = blk.AddDimAligned(s, t, s);
                                DimSetAnguar.StyleName = DimStyleCM.StyleName;
                                DimSetAnguar.LayerName = Layer_quote;
                            }
                        }
                        // Quote orizzontali parziali aperture
                        if (parete.Aperture.Count > 0) {
                            double xc0 = 0;
                            double xc = 0;
                            double xcf = 0;
                            int h;
                            // Each Arr_Lx row holds a width in column 0 and a start x in column 1.
                            // Widths are dimensioned on one row and the gaps from the previous end
                            // on another. For example, rows (900, 500) and (1200, 2000) give gaps
                            // of 500 and 600.
                            for (h = 0; h < parete.Arr_Lx.GetLength(0); h++) {
                                xc0 = parete.Arr_Lx[h, 1];
                                xc = parete.Arr_Lx[h, 0];
                                if (xc > 0) {
                                    s = new double[] { xc0, 0 };
                                    r = new double[] { s[0], -1.5 * DimDist - hpannellofond };
                                    u = new double[] { s[0] + xc, 0 };
                                    DimSetAnguar = blk.AddDimAligned(s, u, r);
                                    DimSetAnguar.StyleName = DimStyleCM.StyleName;
                                    DimSetAnguar.LayerName = Layer_quote;
                                }
                                if (xc0 - xcf > 0) {
                                    s = new double[] { xc0, 0 };
                                    r = new double[] { s[0], -1.5 * DimDist };
                                    u = new double[] { xcf, 0 };
                                    DimSetAnguar = blk.AddDimAligned(s, u, r);
                                    DimSetAnguar.StyleName = DimStyleCM.StyleName;
                                    DimSetAnguar.LayerName = Layer_quote;
                                }
                                xcf = xc0 + xc;

                            }
                        }
                        if (ReferenceEquals(parete, parete_PF_glob) || b_parete_sup == false) {
                            // With a ridge, the horizontal distances from each edge to the ridge
                            // are dimensioned above it. They go 2 * distDis higher when the wall
                            // is split into blocks, to leave room for the block dimensions.
                            if (parete.colmo_h > 0) {
                                s = new double[] { 0, qa[1] };
                                t = new double[] { parete.colmo_x, qa[1] };
                                r = new double[] { parete.colmo_x, s[1] + distDis };
                                if (blk_Arr.Count > 1) {
                                    r[1] = r[1] + 2 * distDis;
                                }

                                DimSetAnguar = blk.AddDimAligned(s, t, r);
                                DimSetAnguar.StyleName = DimStyleCM.StyleName;
                                DimSetAnguar.LayerName = Layer_quote;
                                //quota a dx
                                s = new double[] { parete.b, qa[1] };
                                DimSetAnguar = blk.AddDimAligned(s, t, r);
                                DimSetAnguar.StyleName = DimStyleCM.StyleName;
                                DimSetAnguar.LayerName = Layer_quote;
                            }

                            // lay output blocco
                            if (blk_Arr.Count > 1) {
                                hpan = qa[1];
                                // Without a ridge the block dimensions sit distDis above the top
                                // of everything drawn so far.
                                if (parete.colmo_h == 0) {
                                    hpan = ((double[])blk.GetBoundingBox())[3] + distDis;
                                }

                                s = new double[] { 0, hpan };
                                t = new double[2];
                                for (int n = 0; n < blk_Arr.Count; n++) {
                                    //linea aiuto
                                    t = new double[] { blk_Arr[n][1], hpan };
                                    u = new double[] { blk_Arr[n][1], -300 };
                                    quota = blk.AddLine(t, u);
                                    quota.LayerName = Layer_linee_costruzione;
                                    quota.PenStyle = VDProLib5.VdConstPen.ph6;
                                    quota.LineTypeScale = 10;
                                    r = new double[] { s[0], s[1] + distDis };
                                    DimSetAnguar = blk.AddDimAligned(s, t, r);
                                    DimSetAnguar.StyleName = DimStyleCM.StyleName;
                                    DimSetAnguar.LayerName = Layer_quote;
                                    r = new double[] { (s[0] + t[0]) / 2 - 50, r[1] + 1.2 * DimStyleCM.TextHeight };
                                    z = "BLOCCO " + (n + 1).ToString();
                                    testi = blk.AddText(z, r, hTxtBlocco);
                                    s = new double[] { t[0], s[1] };
                                }

                            }

                            //quota piu grande
                            s = new double[2];
                            t = new double[] { parete.b, 0 };
                            r = new double[] { 0, -iddq * distDis - hpannellofond };
                            DimSetAnguar = blk.AddDimAligned(s, t, r);
                            DimSetAnguar.StyleName = DimStyleCM.StyleName;
                            DimSetAnguar.LayerName = Layer_quote;
                            r = new double[] { 0, -iddq * 1.2 * distDis };

                        }

                        if (ReferenceEquals(parete, parete_PF_glob) || b_parete_sup == false) {
                            // The side view block is placed to the right of the front drawing: its
                            // left edge lands distDis past the drawing's right extent.
                            if (blk_l != null) {
                                bbox = (double[])blk.GetBoundingBox();
                                hpan = bbox[2];
                                bbox = (double[])blk_l.GetBoundingBox();
                                double[] pmin_loc = new double[2];
                                pmin_loc[0] = hpan + distDis - bbox[0];

                                d = blk.InsertBlock(pmin_loc, blk_l.Name, 1, 1, 0);
                                d.Invalidate();
                                d.Explode(false);

                            }

                            string szAlign = "";

                            if (parete.filo_fin != null && parete.filo_in != null
                                && parete.tag != "std" && Glob_mode == "struttura_PF") {
                                szAlign = "   - filo in. : " + parete.filo_in.numero.ToString() +
                                                                      " (" + Math.Round(parete.filo_in.x / 1000, 2).ToString() +
                                      " ; " + Math.Round(parete.filo_in.y / 1000, 2).ToString()
                                      + " m)";
                                string szAlign2 = szAlign;
                                szAlign = szAlign2 + " ; filo fin. : " + parete.filo_fin.numero.ToString() +
                                                                      " (" + Math.Round(parete.filo_fin.x / 1000, 2).ToString() +
                                      " ; " + Math.Round(parete.filo_fin.y / 1000, 2).ToString()
                                      + " m)";
                            }

                            bbox = (double[])blk.GetBoundingBox();
                            hpan = bbox[1];

                            // Fili numbers are written just below the two bottom corners; the hpan
                            // term is multiplied by 0 and has no effect.
                            if (Glob_mode == "struttura_PF" && parete.tag != "std") {
                                double hsDx = vdH2;
                                if (parete.filo_in != null) {
                                    s = new double[2];
                                    s[0] = -6 * hsDx;
                                    s[1] = -4 * hsDx + 0 * hpan;
                                    z = "filo " + parete.filo_in.numero.ToString();
                                    testi = blk.AddText(z, s, hsDx);
                                    testi.LayerName = Layer_testi;
                                }
                                if (parete.filo_fin != null) {
                                    s = new double[2];
                                    s[0] = parete.b + 4 * hsDx;
                                    s[1] = -4 * hsDx + 0 * hpan;
                                    z = "filo " + parete.filo_fin.numero.ToString();
                                    testi = blk.AddText(z, s, hsDx);
                                    testi.LayerName = Layer_testi;
                                }

                            }
                            // The title sits DimDist below the lowest point drawn, starting at x
                            // 0.
                            r[1] = 0 * r[1] - DimDist + hpan;
                            z = "PARETE N. " +
                             parete.numero.ToString() +
                               "  - piano " +
                                            parete.piano.ToString() +
                                             " - quota : " + (parete.Pin[2] / 1000).ToString() + " m  ";
                            // Long walls (over 5000) get the fili text in the title line. Shorter
                            // ones get it on a separate line below.
                            if (parete.b > 5000) {
                                z = z + szAlign;
                            }
                            // Std walls replace the whole title; num_archivio_std -2 appends the
                            // descrizione, or a fixed text when it is empty.
                            if (parete.tag == "std") {
                                z = "PARETE TIPO N." + parete.numero.ToString();

                            }
                            if (parete.num_archivio_std == -2 && parete.descrizione != "") {
                                z = z + " - PARETE TIPO : " + parete.descrizione;

                            }
                            if (parete.num_archivio_std == -2 && parete.descrizione == "") {
                                z = z + " - PARETE TIPO X-Lam o altro materiale";

                            }

                            testi = blk.AddText(z, r, vdH1);
                            testi.LayerName = Layer_testi;

                            if (parete.b < 5000 && szAlign != "") {
                                r = new double[] { 0, r[1] - 1.5 * vdH2 };
                                testi = blk.AddText(szAlign, r, vdH2);
                                testi.LayerName = Layer_testi;
                            }
                        }

                    }

                    // DimDist is left at 150 for whatever draws next, since it is class-level
                    // state.
                    DimStyleCM = VD.ActiveDocument.DimStyles.Add("Stile_quota2_cm");
                    DimDist = 150;
                }

                // For a standalone drawing the front block is inserted at the origin, exploded,
                // moved by Trasla_2D when requested, and labelled with the parete number.
                if (!b_parete_sup) {
                    d = VD.ActiveDocument.Entities.InsertBlock(p0, blk.Name, 1, 1, 0);
                    d.Invalidate();
                    d.Explode(false);
                    if (b_posiziona_allineamento == true) {

                        d.Move(p0, parete.Trasla_2D);
                    }
                    d.Label = "paretePF-" + parete.numero.ToString();
                }

                // The view is reset to a top wireframe zoomed to extents, and the current layer
                // goes back to "0".
                pl.Erase();
                VD.CommandAction.View3D("VTOP");
                VD.CommandAction.View3D("WIRE");
                VD.CommandAction.Zoom("E", null, null);
                VD.Refresh();
                VD.Redraw();
                layer_imposta("0",  ref VD);

                // After the drawing, the verification summary node of the parete is rebuilt and
                // merged with its message node.
                clFunctionsGen.parete_get_xmlnode_sintesi_verifiche(ref parete, struttura_platformframe.bcalcolata);
                clFunctionsGen.xml_merge_nodes(parete.xVerifiche, parete.xMsgVerifiche);

            } catch (Exception err) {
                // Any exception thrown after the setup stops the rest of the drawing and is shown
                // to the user. The method still returns 1.
                System.Windows.Forms.MessageBox.Show("Errore in fase di disegno 2D della parete " + parete.numero.ToString() + " : " + "\n" + err.Message, "disegno 2D parete", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return 1;
        }
    }
}
