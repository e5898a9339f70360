/*
 * Builds the 3D VectorDraw model of one platform-frame wall and inserts it into the active
 * document. In the struttura_PF view it first removes the wall's earlier drawing, then rebuilds
 * the block named by parete.blk3Dname. At detail level 0 that block gets the extruded panel
 * outline with its openings, the stacked base beams, the head beams (one per pitch for a gable
 * head) and a floor slab for each floor load; at detail level 2 it gets panels, studs and plates
 * drawn in the wall plane. One block reference is then inserted, turned along Pin to Pfin and
 * labelled so a later redraw can find it. The method reads form state such as Glob_mode,
 * parete_PF_glob, cmbColormapVD2 and struttura_platformframe, writes lengths, matrices and areas
 * back into parete, its head beam and its loads, and keeps a phase string for the error message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VDProLib5;
using AxVDProLib5;

namespace ixraVel
{
  
    public partial class frmMain : Form
    {
        /// <summary>
        /// Rebuilds the wall block from nothing on every call and adds one reference to it to VD's
        /// entities. Beam solids come from disegna_trave_pf called with VD2, while the block,
        /// layers and matrices belong to VD; those faces are added to the VD block afterwards.
        /// Besides drawing, the method changes its input: an out-of-range colmo_x is clamped,
        /// vento_aree_falda is reset and refilled, and each floor load gets new solaio_Area values.
        /// </summary>
        private void disegna_parete_PF_3D(clParete_PlatformFrame parete, ref AxVDPro VD, bool clearALL = false, bool dettagli_esecutivi = false)
        {
            // A null wall is only reported in RTB_report; the zoom, render, layer reset and
            // refresh at the end do not run.
            if (parete == null)
            {
                RTB_report.Text += "\n parete nulla \n";
                return;
            }
            // Walls tagged "new" are left undrawn, and this happens before any block or entity is
            // touched.
            if (parete.tag == "new")  return;

            // trave_mont is the stud section, used only in the frame view. trave_30x4 is the head
            // member drawn along the wall top. trave_30x8 is always the floor ring beam
            // (cordolo_solaio), and its esiste and scostamenti_fili drive the overhangs and
            // setbacks below.
            clTrave  trave_mont = parete.montante, trave_30x4, trave_30x8;
            vdInsert BlkRef;

            // matrice_y0 is used twice: first to stand the panel solid upright, then, after
            // re-initialising, to place the block reference on the wall line.
            vdmatrix matrice_y0 = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);
            vdmatrix matrice_x0;
            vdBlock blk, blk_asta;
            vdPolyface face;
            vdPolyhatch hatch;
            vdPolyline pline;
            vdRect rect;
            vdLine line;
            vdFigure fig;
            // Pen colours as RGB strings. colore_inf and colore_sup tint studs coded -1 and 2 and
            // the plates around openings in the frame view; colore_sel marks the wall currently
            // selected in parete_PF_glob.
            string colore_inf = "(215,197,176)";
            string colore_sup = "(120,84,7)";
            string colore_sel = "(250,50,20)";

            double[] pt1 = new double[3],pt2 = new double[3]; ;
            // These points are later reused as scratch 2D points. Their first meaning is the left
            // corner of the wall top, the ridge and the right corner of the wall top.
            double[] pt_sup = new double[2], pt_sup2 = new double[2], pt_sup3= new double[2];
            // Both angles are in radians. angolo_top_sx is the slope of the left part of the head,
            // or of the whole head when there is no ridge. angolo is the right pitch, stays 0
            // without a ridge, and is later reused for other directions, the last being the wall
            // direction.
            double angolo =0;
            double angolo_top_sx = 0;
            // Setbacks of the floor outlines at the start and at the end of the wall, taken from
            // the ring beam further down.
            double L_min_ext = 0;
            double L_min_ext2 = 0;
            double L1 = 0, L1t = 0, L1c=0;
            double L2 = 0, L2t = 0;
            int i = 0;
            double banchina_Htot = 0;
            // Set only for walls with num_archivio_std == -2; it skips the head beams and floor
            // slabs, so only the panel solid is drawn.
            bool salta_travi = false;

            clPiano piano;

            double dx, dy, dt;
            string txt;

            // With num_archivio_std == -1 the wall's own trave is the head member; otherwise the
            // ring beam is. Because trave_30x8 is the ring beam either way, for ordinary walls
            // both names refer to the same clTrave, so setting L, MatrX, b or Pin through one is
            // visible through the other.
            if (parete.num_archivio_std == -1)
                trave_30x4 = parete.trave;
            else
                trave_30x4= parete.cordolo_solaio;
            trave_30x8 = parete.cordolo_solaio;

            // phase is advanced stage by stage and printed by the outer catch, so the error
            // message shows which stage failed. Update it when you add stages.
            string phase = "00";
            try
            {
                // Only in the struttura_PF view are earlier drawings of this wall removed, found
                // by their paretePF-<numero> and paretePF_expl-<numero> labels; the reference
                // inserted at the end carries the first of these labels. Hold-down positions are
                // recalculated first on the shared struttura_platformframe.
                if (Glob_mode == "struttura_PF")
                {
                    phase = "010";
                    parete.calcola_pos_tieHolDown(ref struttura_platformframe);

                    foreach (vdFigure figura in VD.ActiveDocument.Entities)
                    {
                        txt = figura.Label;
                        if (txt == "paretePF-" + parete.numero.ToString())
                        {
                            VD.ActiveDocument.Entities.RemoveItem(figura);
                            VD.Refresh();
                        }
                        if (txt == "paretePF_expl-" + parete.numero.ToString())
                        {
                            VD.ActiveDocument.Entities.RemoveItem(figura);
                            VD.Refresh();
                        }
                    }
                    // Also erases any figure found under the name paretePF-<numero>, in addition
                    // to the label matches above.
                    fig = VD.ActiveDocument.Entities.FindName("paretePF-" + parete.numero.ToString());
                    if (fig != null) fig.Erase();
                }
                phase = "011";
                // Any block with the wall's block name is erased and a new empty one is added at
                // P0. Everything below adds to this block.
                blk = VD.ActiveDocument.Blocks.FindName(parete.blk3Dname);  if (blk != null) blk.Erase();
                blk = VD.ActiveDocument.Blocks.Add(parete.blk3Dname, P0);


                // The head beam's Pin is emptied; its placement below comes entirely from MatrX.
                trave_30x4.Pin = new double[0];
                piano = new clPiano();
                if (Glob_mode != "nodi" && struttura_platformframe != null)
                {
                    clFunctionsGen.func_Find_piano("", parete.piano, ref struttura_platformframe.Piani);
                }
                // Corners of the wall head in the wall's own plane, with x along the wall and y
                // upward. pt_sup is the start corner at height h plus scostamenti_z_sup[0].
                // pt_sup3 is the end corner at h plus scostamenti_z_sup[1]. pt_sup2 is the ridge
                // at colmo_x, colmo_h above the start height.
                pt_sup = new double[2] { 0, parete.h+ parete.scostamenti_z_sup[0] };
                pt_sup3 = new double[2] { parete.b, parete.h + parete.scostamenti_z_sup[1] };
                pt_sup2 = new double[2] { parete.colmo_x, parete.h + parete.scostamenti_z_sup[0] + parete.colmo_h };
                angolo_top_sx = clFunctionsGen.geomAngle(pt_sup, pt_sup3);
                angolo = 0.0;
                // For a gable head, a ridge position outside 0..b is moved to mid-length and
                // written back into parete; for example, b = 6000 and colmo_x = 7000 gives colmo_x
                // = 3000. angolo_top_sx then becomes the left pitch from the start corner to the
                // ridge. angolo becomes the right pitch from the ridge to the end corner, reduced
                // by 2π: the direction is unchanged and only the number moves by a full turn.
                if(parete.colmo_h>0)
                {
                    if (parete.colmo_x < 0 || parete.colmo_x >parete.b)
                        parete.colmo_x = parete.b / 2;
                    pt_sup2 = new double[2] { parete.colmo_x, parete.h + parete.scostamenti_z_sup[0] + parete.colmo_h };
                    angolo_top_sx = clFunctionsGen.geomAngle(pt_sup, pt_sup2);
                    angolo = clFunctionsGen.geomAngle(pt_sup2, pt_sup3) - 2 * Math.PI;
                }
                // Wind areas per roof pitch are accumulated from zero by the floor-slab loops
                // below: index 0 is the first pitch, index 1 the second.
                parete.vento_aree_falda = new double[2] { 0, 0 };

                banchina_Htot = 0;
                // The base beam is drawn only if it exists and the wall is not at posizione_H 1. A
                // wall whose first support type is "1" and which has no wall below gets it back.
                // Example: posizione_H = 1, appoggio_tipo[0] = "1" and no lower wall; the flag is
                // first zeroed, then restored to trave_banchina.esiste.
                clParete_PlatformFrame parete_inf = clFunctionsGen.find_pareteInf(ref parete, ref struttura_platformframe, 0);
                int esiste_trave_banchina = parete.trave_banchina.esiste;
                if (parete.posizione_H == 1) esiste_trave_banchina = 0;
                if (parete.appoggio_tipo[0] == "1" && parete_inf == null) esiste_trave_banchina = parete.trave_banchina.esiste;

                // Detail level 0 draws solid members: the panel as an extruded outline, the base
                // and head beams, and the floor slabs. Level 2 draws the framing further down. Any
                // other level goes straight to the final insertion of the block.
                if (strutturaPF_dettaglio3D == 0)
                {
                    phase = "012";
                    if (parete.tag != "trave" && parete.num_archivio_std != -1)
                        trave_30x4 = trave_30x8;

                    // banchina_Htot is the total height of the base-beam stack and becomes the
                    // bottom of the panel, so the panel starts on top of the stack. Example: base
                    // beam h = 100 with extras of 60 (esiste 1) and 40 (esiste 0) gives 100 + 60 +
                    // 0 = 160.
                    if (parete.tag != "trave" && parete.num_archivio_std != -1)
                    {
                        if (esiste_trave_banchina * parete.trave_banchina.h > 0 && parete.posizione_H == 0)
                        {
                            banchina_Htot = parete.trave_banchina.h;
                            foreach (clTrave trave in parete.travi_banchina_extra)
                                banchina_Htot += trave.esiste * trave.h;
                        }

                        phase = "013";
                        // The polyhatch works as a 2D profile. Its first path is the wall
                        // perimeter above banchina_Htot, and each raised opening adds another
                        // path. Extruding it by the wall thickness then gives the panel solid.
                        hatch = blk.AddPolyHatch();
                        double[,] points = { { 0, banchina_Htot, 0 }, { parete.b, banchina_Htot, 0 }, 
                                            { parete.b, parete.h + parete.scostamenti_z_sup[1], 0 }, {  0, parete.h + parete.scostamenti_z_sup[0], 0 }, 
                                            { 0, banchina_Htot, 0 } };
                        if (parete.colmo_h > 0)
                        {
                            L1 = parete.colmo_x;
                            if (L1 < 0 || L1 > parete.b)
                                L1 = parete.b / 2;
                            points = new double[6, 3] { { 0, banchina_Htot, 0 }, { parete.b, banchina_Htot, 0 }, 
                                            { parete.b, parete.h + parete.scostamenti_z_sup[1], 0 }, {  L1, parete.h + parete.scostamenti_z_sup[0]+parete.colmo_h, 0 },
                                            { 0, parete.h + parete.scostamenti_z_sup[0], 0 }, { 0, banchina_Htot, 0 } };
                        }

                        if (parete.tipo == 1)
                        {
                            points[0, 0] -= parete.loghouse.dL[0];
                            points[1, 0] += parete.loghouse.dL[1];
                            points[2, 0] = points[1, 0];

                            points[points.GetLength(0)-2, 0] = points[0, 0];
                            points[points.GetLength(0)-1, 0] = points[0, 0];
                        }

                        hatch.AddPolyPath(0, clFunctionsGen.Array_db_from_list(parete.List_pt_perimetro_esterno(banchina_Htot)));
                        // Only openings with y != 0 are added here. An opening whose bottom lies
                        // below the base-beam stack is moved up with its height kept. Example: y =
                        // 50, h = 1200, banchina_Htot = 160 gives a path from 160 to 1360.
                        foreach (clApertura apertura in parete.Aperture)
                        {
                            if (apertura.y != 0)
                            {
                                L1 = apertura.x;
                                L2 = Math.Max(banchina_Htot, apertura.y);
                                L1t = apertura.b;
                                L2t = apertura.h;
                                points = new double[5, 3] { { L1, L2, 0 }, { L1 + L1t, L2, 0 }, { L1 + L1t, L2 + L2t, 0 }, { L1, L2 + L2t, 0 }, { L1, L2, 0 } };
                                hatch.AddPolyPath(16, points);
                            }
                        }

                        // The thickness s is the extrusion depth, and GetPolyFace produces the
                        // solid from it. If no face comes back the method returns at once, so no
                        // block reference is inserted and the zoom, render and refresh at the end
                        // are skipped.
                        L2 = parete.s;
                        hatch.Thickness = parete.s;
                        hatch.FillMode = VdConstFill.VdFillModeEnabled;

                        face = hatch.GetPolyFace(0);
                        if (face == null) return;

                        blk.AddItem(face);
                        // Default layers are created when the panels layer is missing, before the
                        // face is assigned to it.
                        if (VD.ActiveDocument.Layers.FindName(Layer_pannelli) == null)
                            imposta_layers_default(ref VD);

                        // Errors while setting the layer or colour are shown in a message box, and
                        // drawing continues with the face as it is.
                        try
                        {
                            // Walls with num_archivio_std == -2 go on their own layer, "altre
                            // pareti", which is created with its pen colour on first use. Those
                            // whose description contains "c.a." get a grey pen.
                            if (parete.num_archivio_std == -2)
                            {
                                vdLayer layer = VD.ActiveDocument.Layers.FindName("altre pareti");
                                if (layer == null)
                                {
                                    layer = VD.ActiveDocument.Layers.Add("altre pareti");
                                    layer.Label = "altre pareti";
                                    layer.PenColor.StringValue = "(120,32,6)";
                                }
                                face.LayerName = "altre pareti";
                                if(parete.num_archivio_std==-2 && parete.descrizione.Contains("c.a."))
                                    face.PenColor.StringValue = "(140,140,140)";
                            }
                            else
                            {
                                face.LayerName = Layer_pannelli;
                            }

                            // A colour map applies only when one is chosen in cmbColormapVD2
                            // (index above 0) and the wall's archive number is above 0. Indices 1
                            // to 6 pick a key by position, three more maps are picked by their
                            // item text, and the cp wind map uses VisVentoCp_tipo and
                            // VisVentoCp_cond, but only when the condition index is 0 or more;
                            // errors in that map are ignored. The pen changes only if a non-empty
                            // colour comes back.
                            if(cmbColormapVD2.SelectedIndex>0 && parete.num_archivio_std>0)
                            {
                                string mappa = cmbColormapVD2.Items[cmbColormapVD2.SelectedIndex].ToString();
                                string colore = "";
                                if (cmbColormapVD2.SelectedIndex == 1) colore = clFunctionsGen.parete_get_color(parete, 0, 0, "num_archivio_std");
                                if (cmbColormapVD2.SelectedIndex == 2) colore = clFunctionsGen.parete_get_color(parete, 0, 0, "classe_servizio");
                                if (cmbColormapVD2.SelectedIndex == 3) colore = clFunctionsGen.parete_get_color(parete, 0, 0, "carico_vento_dir");
                                if (cmbColormapVD2.SelectedIndex == 4) colore = clFunctionsGen.parete_get_color(parete, 0, 0, "carico_vento_falda");
                                if (cmbColormapVD2.SelectedIndex == 5) colore = clFunctionsGen.parete_get_color(parete, 0, 0, "carico_solaio");
                                if (cmbColormapVD2.SelectedIndex == 6) colore = clFunctionsGen.parete_get_color(parete, 0, 0, "esterna_interna");
                                if (mappa == "giunz.pannelli") colore = clFunctionsGen.parete_get_color(parete, 0, 0, "giunz.pannelli");
                                if (mappa == "giunz.estremità") colore = clFunctionsGen.parete_get_color(parete, 0, 0, "giunz.estremità");
                                if (mappa == "tipo appoggio") colore = clFunctionsGen.parete_get_color(parete, 0, 0, "tipo appoggio");
                                if(cmbColormapVD2.SelectedIndex>6)
                                {
                                    mappa = cmbColormapVD2.Items[cmbColormapVD2.SelectedIndex].ToString();
                                    if (mappa == "coeff. cp vento")
                                    {
                                        try
                                        {
                                            txt = "vento_cp-";
                                            i = VisVentoCp_cond;
                                            if(i>=0)
                                            {
                                                txt = "vento_cp-" + VisVentoCp_tipo.ToString() + "-" + VisVentoCp_cond.ToString();
                                                colore = clFunctionsGen.parete_get_color(parete, 0, 0, txt);
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                if(colore!="") face.PenColor.StringValue = colore;
                            }

                            // The wall whose numero and tag match parete_PF_glob is highlighted in
                            // the struttura_PF view, except while the report is being printed
                            // (Glob_mode2 "stampa_relazione"). When a colour map is active, the
                            // map colour is kept. disegna_parete_verso is called for this wall as
                            // well.
                            if (parete_PF_glob != null && Glob_mode2!="stampa_relazione")
                            if (Glob_mode == "struttura_PF"
                                && parete.numero == parete_PF_glob.numero && parete.tag == parete_PF_glob.tag)
                            {
                                if(cmbColormapVD2.SelectedIndex<=0) face.PenColor.StringValue = colore_sel;
                                disegna_parete_verso(ref parete, ref VD);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);

                        }
                       
                       
                        // The profile was drawn flat, with height along y and extruded along z.
                        // Shifting it by half the thickness and then turning it a quarter turn
                        // about X stands it upright with the thickness centred on the wall line;
                        // without the shift the panel would lie wholly on one side of that line.
                        matrice_y0 = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix); 
                        matrice_y0.Translate(0, 0, -parete.s / 2);
                        matrice_y0.RotateX(PI / 2);
                        face.Transformby(matrice_y0);


                        // The hatch only served as the profile for the face, so it is removed from
                        // the block once the face exists.
                        hatch.Erase();

                        blk.GetBoundingBox();
                        face.GetBoundingBox();

                        // Every wall except those numbered -2 continues to the base beams; -2
                        // walls set salta_travi instead.
                        if (parete.num_archivio_std != -2)
                        {
                            phase = "014";
                            // Base beams are drawn segment by segment. After L is set to the wall
                            // length, trave_banchina_get_List_tratti returns pairs that are used
                            // as start x and length. A separate clTrave carries each segment's
                            // section and length. Its width falls back to the wall thickness when
                            // it is 0; for steel (tipo_materiale 1) the width comes from the steel
                            // profile instead.
                            if (esiste_trave_banchina == 1 && parete.num_archivio_std >= 0)
                            {
                                parete.trave_banchina.L = parete.b;
                                List<double[]> points_tratti = parete.trave_banchina_get_List_tratti();

                                clTrave trave_banchina_in = new clTrave();
                                trave_banchina_in.b = parete.trave_banchina.b;
                                if (parete.trave_banchina.b == 0) trave_banchina_in.b = parete.s;

                                trave_banchina_in.h = parete.trave_banchina.h;
                                if (parete.trave_banchina.tipo_materiale == 1)
                                {
                                    trave_banchina_in.tipo_materiale = parete.trave_banchina.tipo_materiale;
                                    trave_banchina_in.asta_acciaio_data = parete.trave_banchina.asta_acciaio_data;
                                    trave_banchina_in.b = parete.trave_banchina.asta_acciaio_data.b;
                                }

                                trave_banchina_in.L = parete.b;

                                int iii = -1;
                                foreach (double[] pt in points_tratti)
                                {
                                    iii++;
                                    L2 = pt[1];
                                    // Segments with zero or negative length are skipped.
                                    if (L2 <= 0) continue;

                                    L1 = pt[0];
                                    L1t = 0;
                                    // On log-house walls (tipo 1), the first segment grows by
                                    // loghouse.dL[0] and the last segment's length grows by
                                    // loghouse.dL[1].
                                    if (parete.tipo == 1 && iii == 0) L1t = parete.loghouse.dL[0];
                                    if (parete.tipo == 1 && iii == points_tratti.Count - 1) L2 += 0 * parete.loghouse.dL[0] + parete.loghouse.dL[1];

                                    trave_banchina_in.L = L2 + L1t;
                                    // disegna_trave_pf builds the beam solid along its own axis. A
                                    // quarter turn about Z and then about Y brings it into the
                                    // wall's frame. The translation sets its start x and lifts its
                                    // centre to h/2, so the beam stands on z = 0.
                                    face = disegna_trave_pf(trave_banchina_in, ref VD2);

                                    trave_banchina_in.Pin = new double[3] { parete.Pin[0], parete.Pin[1], parete.Pin[2] - trave_banchina_in.h / 2 };
                                    trave_banchina_in.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);
                                    trave_banchina_in.MatrX.Init();
                                    trave_banchina_in.MatrX.RotateZ(PI / 2);
                                    trave_banchina_in.MatrX.RotateY(PI / 2);

                                    dx = 0;
                                    dy = trave_banchina_in.h / 2;
                                    // On the first log-house segment, dx = -dL[0] - L1t with L1t =
                                    // dL[0], so the start x becomes L1 - dL[0]. Example: L1 = 0,
                                    // dL[0] = 200 and segment length 3000 give a beam 3200 long
                                    // starting at x = -200.
                                    if (parete.tipo == 1 && iii == 0) dx = -parete.loghouse.dL[0]- L1t;
                                    dt = 0;
                                    trave_banchina_in.MatrX.Translate(dx+ L1 + L1t, dt, dy);
                                    face.Transformby(trave_banchina_in.MatrX);

                                    // A steel base beam is drawn as a profile block, inserted into
                                    // the wall block with the same matrix, exploded into it, and
                                    // then the temporary block is erased. A timber beam adds its
                                    // face directly.
                                    if (parete.trave_banchina.tipo_materiale == 1)
                                    {
                                        parete.trave_banchina.asta_acciaio_data.L = trave_banchina_in.L;
                                        blk_asta = clFunctionDisegna.disegna_astaAcciaio_blk(parete.trave_banchina.asta_acciaio_data, ref VD);
                                        BlkRef= blk.InsertBlock(P0,blk_asta.Name,1,1,0);
                                        BlkRef.Transformby(trave_banchina_in.MatrX);
                                        BlkRef.Explode(false);
                                        blk_asta.Erase();
                                    }
                                    else
                                        blk.AddItem(face);

                                    // Extra base beams are stacked on the main one, and dy tracks
                                    // the height. It moves from the main beam's centre to its top,
                                    // then, for each existing extra, to that beam's centre (where
                                    // it is placed) and on to its top. Example: main h = 100 and
                                    // one extra h = 60 take dy through 50, 100, 130 and 160, which
                                    // matches banchina_Htot.
                                    dy += trave_banchina_in.h / 2;
                                    clTrave trave_banchina_main = trave_banchina_in;
                                    foreach (clTrave trave_in_extra in parete.travi_banchina_extra)
                                    {
                                        if (trave_in_extra != null && trave_in_extra.esiste != 0)
                                        {
                                            trave_banchina_in = new clTrave();
                                            trave_banchina_in.b = trave_in_extra.b;
                                            trave_banchina_in.h = trave_in_extra.h;
                                            trave_banchina_in.L = L2+ L1t;

                                            face = disegna_trave_pf(trave_banchina_in, ref VD2);

                                            trave_banchina_in.Pin = new double[3] { parete.Pin[0], parete.Pin[1],
                                            parete.Pin[2] + trave_banchina_in.h / 2 };
                                            trave_banchina_in.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);
                                            trave_banchina_in.MatrX.Init();
                                            trave_banchina_in.MatrX.RotateZ(PI / 2);
                                            trave_banchina_in.MatrX.RotateY(PI / 2);

                                            dx = 0;
                                            dy += trave_banchina_in.h / 2;
                                            dt = 0;
                                            trave_banchina_in.MatrX.Translate(dx+ L1 + L1t, dt, dy);
                                            face.Transformby(trave_banchina_in.MatrX);
                                            blk.AddItem(face);
                                            dy += trave_banchina_in.h / 2;
                                        }
                                    }
                                    // The main beam object is restored so the next segment uses
                                    // the main section again rather than the last extra.
                                    trave_banchina_in = trave_banchina_main;
                                }

                            }

                            phase = "015";
                            int caso_sp_HD = 0;
                            if (parete.posizione_H == 0 && struttura_platformframe.cordolo_fondazione.esiste == 1)
                            {
                                caso_sp_HD = 1;
                            }
                            if (parete.posizione_H == 0 && struttura_platformframe.fondazione_ca.esiste == 1 &&
                                struttura_platformframe.fondazione_ca.colonna==0)
                            {
                                caso_sp_HD += 2;
                            }
                        }
                        else
                            salta_travi = true;
                    }

                    // Head members come next unless salta_travi is set. They are drawn when the
                    // head beam exists, or for walls tagged "trave" or with archive number -1.
                    if (!salta_travi)
                    {
                    phase = "016";
                    txt = "";
                    if (trave_30x4.esiste == 1 || parete.tag == "trave" || parete.num_archivio_std == -1)
                    {
                        phase = "017";
                        // Overhangs of the head beam past the wall ends. The ring beam's own
                        // offsets scostamenti_fili[0] and [2] are used when they are non-zero;
                        // otherwise the start and end values returned by max_sporgenze_in_fin(0)
                        // are used.
                        double[] sporgenze_fino_in_fin = parete.max_sporgenze_in_fin(0);
                        double sp_x = parete.cordolo_solaio.scostamenti_fili[0];
                        if (sp_x == 0) sp_x = sporgenze_fino_in_fin[0];
                        double sp_x2 = parete.cordolo_solaio.scostamenti_fili[2];
                        if (sp_x2 == 0) sp_x2 = sporgenze_fino_in_fin[1];

                        // Gable head: one inclined beam per pitch, each cut at the ridge.
                        if (parete.colmo_h > 0)
                        {
                            phase = "018";

                            // angle_end is π minus the difference between the two stored pitch
                            // angles. It supplies the default end cut when the ridge intersection
                            // below is not found.
                            double angle_end = PI - (angolo_top_sx - angolo);
                            double L_tot = 0, L_tot2 = 0;
                            double colmo_y_pt1 = 999, colmo_y_pt2 = 999;
                            L1 = Math.Cos(angolo_top_sx);
                            // The left beam is drawn only when there is a left pitch (colmo_x > 0)
                            // and its cosine exceeds 0.25, which means a slope below about 75.5
                            // degrees.
                            if (parete.colmo_x > 0 && L1 > 0.25)
                            {
                                phase = "0181";
                                // Each beam axis is parallel to its pitch and half a beam depth
                                // above the wall top; measured vertically, that offset is
                                // (h/2)/cos(pitch). Example: h = 200 on a 30 degree pitch gives
                                // 100 / 0.866 = 115.5. The two axes, each given by a point and a
                                // second point 100 away along the pitch, are intersected to find
                                // where the beams meet.
                                L1 = (trave_30x4.h / 2) / Math.Cos(angolo_top_sx);
                                double[] pt_falda1 = new double[2] { pt_sup[0], pt_sup[1] + L1 };
                                pt2 = clFunctionsGen.geomPolar(pt_falda1, angolo_top_sx, 100);

                                L1 = (trave_30x4.h / 2) / Math.Cos(angolo);
                                double[] pt_falda2 = new double[2] { pt_sup3[0], pt_sup3[1] + L1 };
                                pt1 = clFunctionsGen.geomPolar(pt_falda2, angolo, -100);

                                double[] pt_colmo = clFunctionsGen.geomInters(0, pt_falda1, pt2, pt_falda2, pt1);
                                if (pt_colmo != null)
                                {
                                    // Beam lengths run from each axis start to that meeting point.
                                    // The end cuts colmo_y_pt1 and colmo_y_pt2 are angles at the
                                    // meeting point between the wall ridge pt_sup2 and the
                                    // perpendicular of each pitch. The value 999 means they were
                                    // not computed.
                                    L_tot = clFunctionsGen.geomDistance(pt_falda1, pt_colmo);
                                    L_tot2 = clFunctionsGen.geomDistance(pt_falda2, pt_colmo);

                                    pt2 = clFunctionsGen.geomPolar(pt_colmo, angolo_top_sx - (PI / 2), 100);
                                    colmo_y_pt1 = clFunctionsGen.geomAngle3Pti(pt_colmo, pt_sup2, pt2);
                                    pt2 = clFunctionsGen.geomPolar(pt_colmo, angolo - (PI / 2), 100);
                                    colmo_y_pt2 = clFunctionsGen.geomAngle3Pti(pt_colmo, pt_sup2, pt2);
                                }
                                else
                                    L_tot = Math.Sqrt(parete.colmo_x * parete.colmo_x + parete.colmo_h * parete.colmo_h);

                                // An overhang lengthens a beam only where the ring beam exists,
                                // the overhang is non-zero and the archive number is above 0.
                                if (trave_30x8.esiste == 1 && sp_x != 0 && parete.num_archivio_std > 0) L_tot += sp_x;
                                if (trave_30x8.esiste == 1 && sp_x2 != 0 && parete.num_archivio_std > 0) L_tot2 += sp_x2;

                                trave_30x4.L = Math.Round(L_tot,2);
                                // Placement: lift by half the depth, make a quarter turn about Z
                                // and tilt about Y by π/2 minus the pitch. Then move up to the
                                // start corner height and back along the pitch by the overhang;
                                // pt2 is the polar offset of length sp_x at -angolo_top_sx, or
                                // zero. Rfxi and Rfxf are the start and end cut angles, and the
                                // end cut takes the ridge angle when one was found.
                                if (parete.tag != "trave" || parete.num_archivio_std > -1)
                                {
                                    if (trave_30x4.b == 0) trave_30x4.b = parete.s;

                                    trave_30x4.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);
                                    trave_30x4.MatrX.Init();
                                    trave_30x4.MatrX.Translate(0, trave_30x4.h / 2, 0);
                                    trave_30x4.MatrX.RotateZ(PI / 2);
                                    trave_30x4.MatrX.RotateY(PI / 2 - angolo_top_sx);
                                    L1 = trave_30x4.h / 2 / Math.Cos(angolo_top_sx) + pt_sup[1];
                                    pt2 = new double[2] { 0, 0 };
                                    if (trave_30x8.esiste == 1 && sp_x != 0 && parete.num_archivio_std > 0) pt2 = clFunctionsGen.geomPolar(P0, -angolo_top_sx, sp_x);
                                    L1 = pt_sup[1];
                                    trave_30x4.MatrX.Translate(0 - pt2[0], 0 * (trave_30x4.b / 2), L1 + pt2[1]);
                                    trave_30x4.Rfxi = angolo_top_sx;
                                    trave_30x4.Rfxf = -(PI / 2 - angle_end);
                                    if (colmo_y_pt1 != 999)
                                    {
                                      trave_30x4.Rfxf = colmo_y_pt1;
                                    }
                                }
                                else
                                {
                                    trave_30x4.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);
                                    trave_30x4.MatrX.Init();
                                    trave_30x4.MatrX.RotateZ(PI / 2);
                                    trave_30x4.MatrX.RotateY(PI / 2 - angolo_top_sx);
                                    trave_30x4.MatrX.Translate(0, -trave_30x4.b / 2, -(trave_30x4.h / 2) / Math.Cos(angolo_top_sx) + pt_sup[1]);
                                }
                                face = disegna_trave_pf(trave_30x4, ref VD2);

                                blk.AddItem(face);
                                // The matrix is applied through blk.Last, which relies on the face
                                // being the most recent item added to the block.
                                blk.Last.Transformby(trave_30x4.MatrX);
                                if (parete_PF_glob != null && Glob_mode == "struttura_PF")
                                if (parete.numero == parete_PF_glob.numero  && parete.tag == parete_PF_glob.tag)
                                {
                                        if (cmbColormapVD2.SelectedIndex <= 0) face.PenColor.StringValue = colore_sel;
                                        disegna_parete_verso(ref parete, ref VD);
                                }
                            }
                            // The right beam is drawn when the ridge lies before the wall end and
                            // cos(angolo) exceeds 0.1, which means a slope below about 84 degrees.
                            if (parete.colmo_x < parete.b && Math.Cos(angolo) > 0.1)
                            {
                                phase = "0182";
                                // When the left branch left no length (because it was skipped or
                                // found no intersection), the length is the slope of the right
                                // edge. Its horizontal run is b - colmo_x and its vertical drop is
                                // colmo_h plus the start offset minus the end offset. Example: b =
                                // 6000, colmo_x = 3000, colmo_h = 1000 and equal offsets give
                                // 3162.3, plus sp_x2 where it applies.
                                if (L_tot2 == 0)
                                {
                                    L1 = parete.b - parete.colmo_x;
                                    L2 = parete.colmo_h + parete.scostamenti_z_sup[0] - parete.scostamenti_z_sup[1];
                                    L1c = L1 * L1 + L2 * L2;
                                    L_tot2 = Math.Sqrt(L1c);
                                    if (trave_30x8.esiste == 1 && sp_x2 != 0 && parete.num_archivio_std > 0) L_tot2 += sp_x2;
                                }

                                // This length is rounded to one decimal.
                                trave_30x4.L = Math.Round(L_tot2,1);

                                // The right beam is placed from the wall end. After the quarter
                                // turn it is tilted by -angolo about Y and anchored at (b, h + end
                                // offset), moved along angolo by sp_x2 when the overhang applies.
                                // Its start cut is angolo; its end cut is the ridge angle when
                                // found, otherwise π/2 - angle_end.
                                L1 = -angolo;
                                trave_30x4.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);
                                trave_30x4.MatrX.Init();
                                trave_30x4.MatrX.Translate(0, -trave_30x4.h / 2, 0);
                                trave_30x4.MatrX.RotateZ(PI / 2);
                                trave_30x4.MatrX.RotateY(-PI / 2 + L1);
                                L1 = parete.colmo_x;
                                pt2 = new double[2] { 0, 0 };
                                if (trave_30x8.esiste == 1 && sp_x2 != 0 && parete.num_archivio_std > 0) pt2 = clFunctionsGen.geomPolar(P0, angolo, sp_x2);
                                pt1 = new double[2] { parete.b + pt2[0], (parete.h + parete.scostamenti_z_sup[1]) + 0 * trave_30x4.h / Math.Cos(angolo) + pt2[1] };
                                trave_30x4.MatrX.Translate(pt1[0], 0 * (trave_30x4.b / 2), pt1[1]);
                                trave_30x4.Rfxi = angolo;
                                trave_30x4.Rfxf = PI / 2 - angle_end;
                                if (colmo_y_pt2 != 999)
                                {
                                  trave_30x4.Rfxf = colmo_y_pt2;
                                }
                                face = disegna_trave_pf(trave_30x4, ref VD2);

                                blk.AddItem(face);
                                blk.Last.Transformby(trave_30x4.MatrX);
                                if (parete_PF_glob != null && Glob_mode == "struttura_PF")
                                if (parete.numero == parete_PF_glob.numero && parete.tag == parete_PF_glob.tag)
                                {
                                        if (cmbColormapVD2.SelectedIndex <= 0) face.PenColor.StringValue = colore_sel;
                                        disegna_parete_verso(ref parete, ref VD);
                                }
                            }
                        }
                        else if (parete.tag == "trave" || parete.num_archivio_std == -1)
                        {
                            // Walls tagged "trave" or numbered -1 without a ridge get a single
                            // beam. Its slope is the atan of the end-height difference over the
                            // wall length, and its length is the 3D distance from Pin to Pfin with
                            // the two head offsets as heights. Example: offsets 0 and 300 over b =
                            // 4000 give atan(0.075), about 4.29 degrees.
                            phase = "019";
                            angolo = parete.scostamenti_z_sup[1] - parete.scostamenti_z_sup[0];
                            angolo = Math.Atan(angolo / parete.b);

                            trave_30x4.L = clFunctionsGen.geomDistance(  
                                  new double[3] { parete.Pin[0], parete.Pin[1], parete.scostamenti_z_sup[0] },
                                  new double[3] { parete.Pfin[0], parete.Pfin[1], parete.scostamenti_z_sup[1] } );

                            trave_30x4.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);
                            trave_30x4.MatrX.Init();
                            trave_30x4.MatrX.RotateZ(PI / 2);
                            trave_30x4.MatrX.RotateY(PI / 2 - angolo);
                            trave_30x4.MatrX.Translate(0, 0 * (trave_30x4.b / 2), -(trave_30x4.h / 2) / Math.Cos(angolo_top_sx) + parete.h + parete.scostamenti_z_sup[0]);
                            face = disegna_trave_pf(trave_30x4, ref VD2);

                            blk.AddItem(face);
                            blk.Last.Transformby(trave_30x4.MatrX);
                            if (Glob_mode == "struttura_PF" && parete_PF_glob != null)
                                if (parete.numero == parete_PF_glob.numero && parete.tag == parete_PF_glob.tag)
                                {
                                    // Here the selected beam takes colore_sel whether or not a
                                    // colour map is active.
                                    face.PenColor.StringValue = colore_sel;
                                    disegna_parete_verso(ref parete, ref VD);
                                }
                        }
                        else
                        {
                            // Ordinary walls without a ridge get one head beam over the whole
                            // length, rounded to a whole unit, plus both overhangs where they
                            // apply. Example: b = 4000, equal offsets and sp_x = sp_x2 = 300 give
                            // 4600. The beam sits on the wall top (centre at h + start offset +
                            // depth/2), is shifted back by sp_x along angolo_top_sx, and has both
                            // end cuts at angolo_top_sx.
                            phase = "0191";
                            double L_tot = parete.scostamenti_z_sup[1] - parete.scostamenti_z_sup[0];
                            L_tot = L_tot * L_tot + parete.b * parete.b; L_tot = Math.Round(Math.Sqrt(L_tot));
                            if (trave_30x8.esiste == 1 && sp_x != 0 && parete.num_archivio_std > 0) L_tot += sp_x;
                            if (trave_30x8.esiste == 1 && sp_x2 != 0 && parete.num_archivio_std > 0) L_tot += sp_x2;                           
                            trave_30x4.L = L_tot;

                            angolo = parete.scostamenti_z_sup[1] - parete.scostamenti_z_sup[0];
                            angolo = Math.Atan(angolo / parete.b);

                            trave_30x4.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);
                            trave_30x4.MatrX.Init();
                            trave_30x4.MatrX.RotateZ(PI / 2);
                            trave_30x4.MatrX.RotateY(PI / 2 - angolo);

                            pt2 = new double[2] { 0, 0 };
                            if (trave_30x8.esiste == 1 && sp_x != 0 && parete.num_archivio_std > 0) pt2 = clFunctionsGen.geomPolar(P0, angolo_top_sx, -sp_x);
                            trave_30x4.MatrX.Translate(0 + pt2[0], 0 * (trave_30x4.b / 2), trave_30x4.h / 2 + parete.h + parete.scostamenti_z_sup[0]+ pt2[1]);
                            trave_30x4.Rfxi = angolo_top_sx;
                            trave_30x4.Rfxf = angolo_top_sx;
                            face = disegna_trave_pf(trave_30x4, ref VD2);

                            blk.AddItem(face);
                            blk.Last.Transformby(trave_30x4.MatrX);
                        }
                    }

                    // Each setback is the ring-beam offset multiplied by the ring beam's esiste
                    // flag.
                    L_min_ext = trave_30x8.esiste * trave_30x8.scostamenti_fili[0];
                    L_min_ext2 = trave_30x8.esiste * trave_30x8.scostamenti_fili[2];
                    // Floor slabs for walls without a ridge. Each load tied to a floor
                    // (solaio_numero != 0) whose floor is found in SolaiLegno becomes one or two
                    // extruded slabs. Their plan areas are stored on the load and summed into the
                    // wall's wind areas.
                    if (parete.colmo_h == 0)
                    {
                        phase = "020";
                        foreach (clSovraccarico carico in parete.carichi)
                        {
                            if (carico.solaio_numero != 0)
                            {
                                clSolaioLegno solaio = func_find_solaioLegno("", carico.solaio_numero, ref  struttura_platformframe.SolaiLegno);
                                if (solaio != null)
                                {
                                    double[,] list_vertex_top = null;
                                    // For a load defined by points (geom_da_punti 1), the first
                                    // vertex list from parete_list_vertex_solaio later replaces
                                    // the computed outline.
                                    if (carico.ListPt != null && (carico.geom_da_punti == 1))
                                    {
                                        List<double[,]> solai_pt = clFunctionDisegna.parete_list_vertex_solaio(ref parete, carico.numero);
                                        if (solai_pt != null)
                                        {
                                            if (solai_pt.Count > 0) list_vertex_top = solai_pt[0];
                                        }
                                    }

                                    double dz_asse_solaio = 0;
                                    if (parete.num_archivio_std > 0 && carico.solaio_dz < 0 && carico.solaio_dz < (parete.h + parete.scostamenti_z_sup[0]))
                                        dz_asse_solaio = carico.solaio_dz;
                                    if (parete.num_archivio_std > 0 && carico.solaio_dz > 0)
                                        dz_asse_solaio = carico.solaio_dz; 

                                    // A positive solaio_dz is the starting offset. A value of
                                    // exactly 10 is replaced by the floor beam height, scaled by
                                    // the ring beam's esiste flag for archive numbers above 0 and
                                    // unscaled for -1. For -1 walls, a solaio_dz under 10 becomes
                                    // at least the floor thickness minus the head beam depth.
                                    // Example: solaio_dz = 5, floor s = 300 and head beam h = 200
                                    // give max(5, 100) = 100.
                                    double dx_asse_solaio = 0, dx_asse_solaio2 = 0;
                                    if (carico.solaio_dz > 0)
                                        dx_asse_solaio = carico.solaio_dz;
                                    if (dx_asse_solaio == 10 && parete.num_archivio_std > 0)
                                        dx_asse_solaio = parete.cordolo_solaio.esiste * solaio.trave.h;
                                    if (dx_asse_solaio == 10 && parete.num_archivio_std == -1)
                                        dx_asse_solaio = solaio.trave.h;
                                    if (carico.solaio_dz < 10 && parete.num_archivio_std == -1)
                                    {
                                        dx_asse_solaio = Math.Max(carico.solaio_dz, solaio.s - trave_30x4.h);
                                    }

                                    // dx_asse_solaio2 is the floor thickness minus the ring-beam
                                    // height, capped at 0, for ordinary walls with a ring beam; it
                                    // is 0 for -1 walls. The symmetric slab below adds it to its
                                    // base height.
                                    if (parete.cordolo_solaio.esiste * parete.cordolo_solaio.h > 0 && parete.num_archivio_std > 0)
                                        dx_asse_solaio2 = Math.Min(0, solaio.s - parete.cordolo_solaio.h);
                                    if (parete.num_archivio_std == -1) dx_asse_solaio2 = 0;

                                    // Whatever was set above, dz_asse_solaio now equals
                                    // dx_asse_solaio, because the second term is multiplied by
                                    // zero.
                                    dz_asse_solaio = dx_asse_solaio - 0 * dx_asse_solaio2;

                                    // Symmetric pitches (alfa_dx equal to -alfa_sx) give one
                                    // closed plan outline. It is built on the load's start dXin
                                    // and end dXin + L and reaches out on one side by the spans
                                    // Lin_sx and Lfin_sx and on the other by Lfin_dx and Lin_dx.
                                    // Each span is divided by sin(alfa), so its perpendicular
                                    // depth is kept when the side runs at solaio_alfa. Example: a
                                    // 1000 span at 60 degrees becomes 1000 / 0.866 = 1154.7; at 90
                                    // degrees it stays 1000.
                                    if (carico.solaio_alfa_dx == -carico.solaio_alfa_sx)
                                    {
                                        pt_sup = new double[2] { carico.dXin, 0 };
                                        pline = blk.AddPolyLine(pt_sup);
                                        pline.AppendVertex(pt_sup);
                                        L1 = Math.Max(0 * parete.s, carico.solaio_Lin_sx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup, (carico.solaio_alfa * PI) / 180, L1);
                                        pline.AppendVertex(pt2);
                                        pt_sup2 = new double[2] { carico.dXin + carico.L, 0 };
                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lfin_sx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup2, (carico.solaio_alfa * PI) / 180, L2);
                                        pline.AppendVertex(pt2);
                                        pline.AppendVertex(pt_sup2);
                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lfin_dx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup2, (carico.solaio_alfa * PI) / 180, -L2);
                                        pline.AppendVertex(pt2);
                                        pt_sup2 = new double[2] { carico.dXin, 0 };
                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lin_dx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup2, (carico.solaio_alfa * PI) / 180, -L2);
                                        pline.AppendVertex(pt2);
                                        pline.AppendVertex(pt_sup2);
                                        // A point-defined outline replaces the vertex list. The
                                        // polyline is then closed, filled and given the floor
                                        // thickness, so GetPolyFace returns a slab solid.
                                        if (list_vertex_top != null)
                                            pline.VertexList = list_vertex_top;
                                        pline.LayerName = Layer_solai;
                                        pline.Thickness = solaio.s;
                                        pline.Flag = VdConstPlineFlag.VdFCLOSEDLINE;
                                        pline.FillMode = VdConstFill.VdFillModeEnabled;
                                        face = pline.GetPolyFace(0);

                                        face.LayerName = Layer_solai;
                                        face.PenColor.StringValue = solaio.color(-1);
                                        // The slab is moved back by the start setback and down by
                                        // the floor beam height, tilted by the head slope about Y
                                        // and by alfa_sx about X, and raised. It goes up to the
                                        // wall height, plus the ring-beam height and
                                        // dx_asse_solaio2 for walls with a ring beam and an
                                        // archive number above 0, plus the start offset and
                                        // dz_asse_solaio.
                                        face.Move(P0, new double[3] { -L_min_ext, 0, -solaio.trave.h });
                                       
                                        matrice_x0 = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);
                                        if (angolo_top_sx != 0)
                                            matrice_x0.RotateY(-angolo_top_sx);
                                        if (carico.solaio_alfa_sx != 0)
                                            matrice_x0.RotateX(carico.solaio_alfa_sx * Math.PI / 180);

                                        L1 = trave_30x4.h - pline.Thickness;
                                        if (trave_30x4.esiste == 0)
                                            L1 = 0;
                                        L1 = L1 / Math.Cos(angolo_top_sx);

                                        // A negative solaio_dz replaces dz_asse_solaio here for
                                        // archive numbers above 0, as long as it is below the head
                                        // height plus L1.
                                        if (parete.num_archivio_std > 0 && carico.solaio_dz < 0 && carico.solaio_dz < (parete.h + parete.scostamenti_z_sup[0] + L1))
                                            dz_asse_solaio = carico.solaio_dz;

                                        dt = parete.h;
                                        if (parete.tipo==0 && parete.cordolo_solaio.esiste == 1 && parete.num_archivio_std > 0)
                                            dt += parete.cordolo_solaio.h + dx_asse_solaio2;
                                        if (parete.tipo == 1 && parete.cordolo_solaio.esiste == 1 && parete.num_archivio_std > 0)
                                            dt += parete.cordolo_solaio.h + dx_asse_solaio2;
                                        matrice_x0.Translate(0 * parete.s / 2, 0, dt + parete.scostamenti_z_sup[0] + 0 * L1 + dz_asse_solaio);
                                        face.Transformby(matrice_x0);
                                        blk.AddItem(face);

                                        // The plan area is divided by 1,000,000, which turns mm²
                                        // into m² at the millimetre lengths used here, and is
                                        // rounded to six decimals. A symmetric slab counts
                                        // entirely toward the first pitch.
                                        carico.solaio_Area = Math.Round(pline.Area / 1000000, 6);
                                        carico.solaio_Area_falda1 = carico.solaio_Area;
                                        carico.solaio_Area_falda2 = 0;

                                        // The polyline was only a profile and is erased once its
                                        // area has been read.
                                        pline.Erase();


                                    }
                                    // Asymmetric pitches give two slabs along the load line: one
                                    // on the alfa_sx side tilted by alfa_sx about X, and one on
                                    // the alfa_dx side tilted by -alfa_dx. Both are raised to the
                                    // wall height, plus the ring-beam height for ordinary tipo 0
                                    // walls. The first slab's area goes to falda1, the second's to
                                    // falda2, and their sum to solaio_Area.
                                    if (carico.solaio_alfa_dx != -carico.solaio_alfa_sx)
                                    {
                                        phase = "022";
                                        pt_sup = new double[2] { carico.dXin, 0 };
                                        pline = blk.AddPolyLine(pt_sup);
                                        pline.AppendVertex(pt_sup);
                                        L1 = Math.Max(0 * parete.s, carico.solaio_Lin_sx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup, (carico.solaio_alfa * PI) / 180, L1);

                                        pline.AppendVertex(pt2);
                                        pt_sup2 = new double[2] { carico.dXin + carico.L, 0 };
                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lfin_sx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup2, (carico.solaio_alfa * PI) / 180, L2);
                                        pline.AppendVertex(pt2);

                                        pline.AppendVertex(pt_sup2);
                                        if (list_vertex_top != null)
                                            pline.VertexList = list_vertex_top;
                                        pline.LayerName = Layer_solai;
                                        pline.Thickness = solaio.s;
                                        pline.Flag = VdConstPlineFlag.VdFCLOSEDLINE;
                                        pline.FillMode = VdConstFill.VdFillModeEnabled;
                                        face = pline.GetPolyFace(0);

                                        face.LayerName = Layer_solai;
                                        face.PenColor.StringValue = solaio.color(-1);
                                        face.Move(P0, new double[3] { 0, 0, -solaio.trave.h });
                                    
                                        matrice_x0 = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);
                                        if (carico.solaio_alfa_sx != 0)
                                            matrice_x0.RotateX(carico.solaio_alfa_sx * Math.PI / 180);
                                        if (angolo_top_sx != 0)
                                            matrice_x0.RotateY(-angolo_top_sx);

                                        L1 = trave_30x4.h - pline.Thickness;
                                        if (trave_30x4.esiste == 0)
                                            L1 = 0;
                                        L1 = L1 / Math.Cos(angolo_top_sx);

                                        double L_tot = parete.h;
                                        if (parete.tipo==0 && parete.cordolo_solaio.esiste == 1 && parete.num_archivio_std > 0)
                                            L_tot += parete.cordolo_solaio.h;
                                        matrice_x0.Translate(0 * parete.s / 2 - L_min_ext, 0, L_tot + parete.scostamenti_z_sup[0] + 0 * L1 + dz_asse_solaio);
                                        face.Transformby(matrice_x0);
                                        blk.AddItem(face);

                                        carico.solaio_Area = Math.Round(pline.Area / 1000000, 6);
                                        carico.solaio_Area_falda1 = carico.solaio_Area;
                                        pline.Erase();

                                        pt_sup = new double[2] { carico.dXin, 0 };
                                        pline = blk.AddPolyLine(pt_sup);
                                        pline.AppendVertex(pt_sup);
                                        L1 = Math.Max(0 * parete.s, carico.solaio_Lin_dx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup, (carico.solaio_alfa * PI) / 180, -L1);

                                        pline.AppendVertex(pt2);
                                        pt_sup2 = new double[2] { carico.dXin + carico.L, 0 };
                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lfin_dx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup2, (carico.solaio_alfa * PI) / 180, -L2);
                                        pline.AppendVertex(pt2);
                                        pline.AppendVertex(pt_sup2);

                                        if (list_vertex_top != null)
                                            pline.VertexList = list_vertex_top;
                                        pline.LayerName = Layer_solai;
                                        pline.Thickness = solaio.s;
                                        pline.Flag = VdConstPlineFlag.VdFCLOSEDLINE;
                                        pline.FillMode = VdConstFill.VdFillModeEnabled;
                                        face = pline.GetPolyFace(0);

                                        face.LayerName = Layer_solai;
                                        face.Move(P0, new double[3] { 0, 0, -solaio.trave.h });
                                        face.PenColor.StringValue = solaio.color(-1);
                                        matrice_x0 = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);
                                        if (carico.solaio_alfa_dx != 0)
                                            matrice_x0.RotateX(-carico.solaio_alfa_dx * Math.PI / 180);
                                        if (angolo_top_sx != 0)
                                            matrice_x0.RotateY(-angolo_top_sx);
                                        L1 = trave_30x4.h - pline.Thickness;
                                        if (trave_30x4.esiste == 0)
                                            L1 = 0;
                                        L1 = L1 / Math.Cos(angolo_top_sx);

                                        matrice_x0.Translate(0 * parete.s / 2 - L_min_ext, 0, L_tot + parete.scostamenti_z_sup[0] + 0 * L1 + dz_asse_solaio);
                                        face.Transformby(matrice_x0);
                                        blk.AddItem(face);

                                        L1 = Math.Round(pline.Area / 1000000, 6);
                                        carico.solaio_Area += L1;
                                        carico.solaio_Area_falda2 = L1;
                                        pline.Erase();
                                    }
                                    // On a head without a ridge whose first top slope from
                                    // alfa_top is negative, falda2 takes the falda1 value and
                                    // falda1 becomes 0; any earlier falda2 value is replaced.
                                    if (parete.colmo_h == 0 && parete.alfa_top()[0] < 0)
                                    {
                                        carico.solaio_Area_falda2 = carico.solaio_Area_falda1;
                                        carico.solaio_Area_falda1 = 0;
                                    }

                                    // Each load that has a slab adds its pitch areas to the wall's
                                    // wind areas.
                                    parete.vento_aree_falda[0] += carico.solaio_Area_falda1;
                                    parete.vento_aree_falda[1] += carico.solaio_Area_falda2;
                                }
                            }

                        }
                    }
               
                    phase = "023";
                    if (parete.colmo_h > 0)
                    {
                        phase = "024";
                        // Floor slabs for gable walls. Each load first recomputes its length from
                        // the wall; its areas are then zeroed and rebuilt, with the slabs clipped
                        // at the ridge.
                        foreach (clSovraccarico carico in parete.carichi)
                        {
                            carico.calcola_L_da_parete(ref parete);
                            if (carico.solaio_numero != 0)
                            {
                                clSolaioLegno solaio = func_find_solaioLegno("", carico.solaio_numero, ref  struttura_platformframe.SolaiLegno);
                                if (solaio != null)
                                {
                                    double[,] list_vertex_top = null, list_vertex_bot = null;
                                    carico.solaio_Area = 0; carico.solaio_Area_falda1 = 0; carico.solaio_Area_falda2 = 0;
                                    if (carico.ListPt != null && (carico.geom_da_punti == 1))
                                    {
                                        List<double[,]> solai_pt = clFunctionDisegna.parete_list_vertex_solaio(ref parete, carico.numero);
                                        if (solai_pt != null)
                                        {
                                            if (solai_pt.Count > 0) list_vertex_top = solai_pt[0];
                                            // When a first list exists, a second point list
                                            // supplies the outline of the right-pitch slab.
                                            if (solai_pt.Count > 1) list_vertex_bot = solai_pt[1];
                                        }
                                    }

                                    double dz_asse_solaio = 0;
                                    // In this branch a negative solaio_dz is used only when its
                                    // magnitude is below the head height.
                                    if (parete.num_archivio_std > 0 && carico.solaio_dz < 0 && (-carico.solaio_dz) < (parete.h + parete.scostamenti_z_sup[0]))
                                        dz_asse_solaio = carico.solaio_dz;

                                    // z_forza_in is the base height of the slabs: the wall height,
                                    // plus the ring beam for ordinary tipo 0 walls that have one.
                                    double z_forza_in = parete.h;
                                    if (parete.tipo == 0 && parete.cordolo_solaio.esiste == 1 && parete.num_archivio_std > 0)
                                        z_forza_in += parete.cordolo_solaio.h;

                                    // When solaio_dz_orizz and solaio_dz have opposite signs, the
                                    // slab is drawn flat over the whole load. It is one outline
                                    // from dXin - L_min_ext of length L, raised by the head beam
                                    // depth minus the slab thickness (0 without a head beam), and
                                    // all its area goes to falda1.
                                    if (carico.solaio_dz_orizz * carico.solaio_dz < 0)
                                    {
                                        pt_sup = new double[2] { carico.dXin - L_min_ext, 0 };
                                        pline = blk.AddPolyLine(pt_sup);
                                        pline.AppendVertex(pt_sup);

                                        L1 = Math.Max(0 * parete.s, carico.solaio_Lin_sx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup, (carico.solaio_alfa * PI) / 180, L1);

                                        pline.AppendVertex(pt2);
                                        L2 = carico.L + 0 * carico.dXin;
                                        pt_sup2 = new double[2] { carico.dXin + L2 - L_min_ext, 0 };
                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lfin_sx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup2, (carico.solaio_alfa * PI) / 180, L2);
                                        pline.AppendVertex(pt2);

                                        pline.AppendVertex(pt_sup2);
                                        if (list_vertex_top != null)
                                            pline.VertexList = list_vertex_top;
                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lfin_dx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup2, (carico.solaio_alfa * PI) / 180, -L2);
                                        pline.AppendVertex(pt2);

                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lin_dx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(new double[2] { carico.dXin - L_min_ext, 0 }, (carico.solaio_alfa * PI) / 180, -L2);
                                        pline.AppendVertex(pt2);

                                        pline.AppendVertex(new double[2] { carico.dXin - L_min_ext, 0 });
                                        pline.LayerName = Layer_solai;
                                        pline.Thickness = solaio.s;
                                        pline.Flag = VdConstPlineFlag.VdFCLOSEDLINE;
                                        pline.FillMode = VdConstFill.VdFillModeEnabled;
                                        face = pline.GetPolyFace(0);

                                        face.LayerName = Layer_solai;
                                        face.PenColor.StringValue = solaio.color(-1);

                                        matrice_x0 = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);

                                        L1 = trave_30x4.h - pline.Thickness;
                                        if (trave_30x4.esiste == 0)
                                            L1 = 0;

                                        matrice_x0.Translate(0, 0 * parete.s / 2, z_forza_in + parete.scostamenti_z_sup[0] + L1 + dz_asse_solaio);
                                        face.Transformby(matrice_x0);
                                        blk.AddItem(face);

                                        carico.solaio_Area = Math.Round(pline.Area / 1000000, 6);
                                        carico.solaio_Area_falda1 = carico.solaio_Area;
                                        pline.Erase();

                                    }
                                    // A left-pitch slab is drawn when the load starts before the
                                    // ridge, measured along the slope as colmo_x /
                                    // cos(angolo_top_sx). Example: colmo_x = 3000 with a 1000 rise
                                    // gives about 3162.3.
                                    if ((carico.dXin - L_min_ext) < (parete.colmo_x / Math.Cos(angolo_top_sx)) && 
                                        carico.solaio_dz_orizz * carico.solaio_dz >= 0)
                                    {
                                        pt_sup = new double[2] { carico.dXin - L_min_ext, 0 };
                                        pline = blk.AddPolyLine(pt_sup);
                                        pline.AppendVertex(pt_sup);

                                        L1 = Math.Max(0 * parete.s, carico.solaio_Lin_sx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup, (carico.solaio_alfa * PI) / 180, L1);

                                        pline.AppendVertex(pt2);

                                        // The outline is clipped at the ridge. Example: ridge
                                        // distance 3162.3, dXin = 1000, L_min_ext = 0 and L = 4000
                                        // give L2 = 2162.3, which is smaller than L, so the slab
                                        // stops at the ridge.
                                        L2 = (parete.colmo_x / Math.Cos(angolo_top_sx)) - carico.dXin + L_min_ext;
                                        if(carico.L< L2)
                                            L2 = carico.L;
                                        pt_sup2 = new double[2] { carico.dXin + L2 - L_min_ext, 0 };

                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lfin_sx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup2, (carico.solaio_alfa * PI) / 180, L2);
                                        pline.AppendVertex(pt2);

                                        pline.AppendVertex(pt_sup2);

                                        if (list_vertex_top != null)
                                            pline.VertexList = list_vertex_top;

                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lfin_dx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup2, (carico.solaio_alfa * PI) / 180, -L2);
                                        pline.AppendVertex(pt2);

                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lin_dx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(new double[2] { carico.dXin - L_min_ext, 0 }, (carico.solaio_alfa * PI) / 180, -L2);
                                        pline.AppendVertex(pt2);

                                        pline.AppendVertex(new double[2] { carico.dXin - L_min_ext, 0 });
                                        pline.LayerName = Layer_solai;
                                        pline.Thickness = solaio.s;
                                        pline.Flag = VdConstPlineFlag.VdFCLOSEDLINE;
                                        pline.FillMode = VdConstFill.VdFillModeEnabled;
                                        face = pline.GetPolyFace(0);

                                        face.LayerName = Layer_solai;
                                        face.PenColor.StringValue = solaio.color(-1);

                                        matrice_x0 = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);

                                        // The slab is tilted by the left pitch and lifted by (head
                                        // depth - slab thickness) / cos(pitch), which is that
                                        // perpendicular gap measured vertically.
                                        if (angolo_top_sx != 0)
                                            matrice_x0.RotateY(-angolo_top_sx);

                                        L1 = trave_30x4.h - pline.Thickness;
                                        if (trave_30x4.esiste == 0)
                                            L1 = 0;
                                        L1 = L1 / Math.Cos(angolo_top_sx);

                                        matrice_x0.Translate(0, 0 * parete.s / 2, z_forza_in + parete.scostamenti_z_sup[0] + L1 + dz_asse_solaio);
                                        face.Transformby(matrice_x0);
                                        blk.AddItem(face);

                                        carico.solaio_Area = Math.Round(pline.Area / 1000000, 6);
                                        carico.solaio_Area_falda1 = carico.solaio_Area;
                                        pline.Erase();

                                    }

                                    // A right-pitch slab is drawn when the load ends past the
                                    // ridge and cos(angolo) exceeds 0.15. Its outline is measured
                                    // back from the wall end: it starts at -dXfin + L_min_ext2 and
                                    // runs toward negative x. The slab is then tilted by -angolo
                                    // and moved to x = b at the end height.
                                    if ((carico.dXin + carico.L - L_min_ext) > (parete.colmo_x / Math.Cos(angolo_top_sx)) && 
                                        Math.Cos(angolo) > 0.15 && 
                                        carico.solaio_dz_orizz * carico.solaio_dz >= 0)
                                    {
                                        L1 = parete.b_top();
                                        pt_sup = new double[2] { -carico.dXfin + L_min_ext2, 0 };
                                        pline = blk.AddPolyLine(pt_sup);
                                        pline.AppendVertex(pt_sup);

                                        L1 = Math.Max(0 * parete.s, carico.solaio_Lfin_sx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup, (carico.solaio_alfa * PI) / 180, L1);

                                        pline.AppendVertex(pt2);

                                        // This is the length left to the ridge from the end,
                                        // capped at L. Example: b - colmo_x = 3000 on a 1000 rise
                                        // gives a slope of 3162.3; with dXfin = 500 and L_min_ext2
                                        // = 0, L2 = 2662.3 unless L is smaller.
                                        L2 = (parete.b - parete.colmo_x) / Math.Cos(angolo) - carico.dXfin + L_min_ext2;
                                        if(carico.L< L2)
                                            L2 = carico.L;

                                        pt_sup2 = new double[2] { -carico.dXfin - L2 + L_min_ext2, 0 };

                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lfin_sx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup2, (carico.solaio_alfa * PI) / 180, L2);
                                        pline.AppendVertex(pt2);

                                        pline.AppendVertex(pt_sup2);

                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lfin_dx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup2, (carico.solaio_alfa * PI) / 180, -L2);
                                        pline.AppendVertex(pt2);

                                        pt_sup = new double[2] { -carico.dXfin + L_min_ext2, 0 };
                                        L2 = Math.Max(0 * parete.s, carico.solaio_Lin_dx) / Math.Sin((carico.solaio_alfa * PI) / 180);
                                        pt2 = clFunctionsGen.geomPolar(pt_sup, (carico.solaio_alfa * PI) / 180, -L2);
                                        pline.AppendVertex(pt2);

                                        pline.AppendVertex(pt_sup);
                                        if (list_vertex_top != null)
                                            pline.VertexList = list_vertex_bot;
                                        pline.LayerName = Layer_solai;
                                        pline.Thickness = solaio.s;
                                        pline.Flag = VdConstPlineFlag.VdFCLOSEDLINE;
                                        pline.FillMode = VdConstFill.VdFillModeEnabled;
                                        face = pline.GetPolyFace(0);

                                        face.LayerName = Layer_solai;
                                        face.PenColor.StringValue = solaio.color(-1);

                                        matrice_x0 = (vdmatrix)VD.CreateInstance(VdConstObjectType.VdObjectMatrix);
                                        if (angolo != 0)
                                            matrice_x0.RotateY(-angolo);

                                        L1 = trave_30x4.h - pline.Thickness;
                                        if (trave_30x4.esiste == 0)
                                            L1 = 0;
                                        L1 = L1 / Math.Cos(angolo);

                                        matrice_x0.Translate(0 * parete.s / 2 + parete.b, 0, z_forza_in + parete.scostamenti_z_sup[1] + L1 + dz_asse_solaio);
                                        face.Transformby(matrice_x0);
                                        blk.AddItem(face);

                                        // The right slab's area is added to solaio_Area and stored
                                        // as falda2.
                                        L1 = Math.Round(pline.Area / 1000000, 6);
                                        carico.solaio_Area += L1;
                                        carico.solaio_Area_falda2 = L1;
                                        pline.Erase();
                                    }

                                    parete.vento_aree_falda[0] += carico.solaio_Area_falda1;
                                    parete.vento_aree_falda[1] += carico.solaio_Area_falda2;
                                }
                            }
                        }
                    }
                    }
                }
                phase = "030";
                // Detail level 2 draws the framing in the wall plane: panel outlines, studs, top
                // and bottom plates, and plates at openings. A message box is shown first, and
                // this branch draws no floor slabs.
                if (strutturaPF_dettaglio3D == 2)
                {
                    MessageBox.Show("Verificare carichi solai");
                    // Each entry of Punti_pannello becomes a closed outline on the panels layer.
                    // Outlines reporting four vertices also get a diagonal from vertex 0 to vertex
                    // 2.
                    foreach (List<double[]> pts in parete.Punti_pannello)
                    {
                        pline = blk.AddPolyLine(pts[0]);
                        for (i = 0; i < pts.Count; i++)
                        {
                            pt_sup = pts[i];
                            pline.AppendVertex(pt_sup);
                            pline.LayerName = Layer_pannelli;
                        }
                        pline.Flag = VdConstPlineFlag.VdFCLOSEDLINE;
                        if (pline.GetNumVerticies() == 4)
                        {
                            pt1 = pline.GetVertexAt(0);
                            pt2 = pline.GetVertexAt(2);
                            line = blk.AddLine(pt1, pt2);
                            line.LayerName = Layer_pannelli;
                        }
                    }

                    // Studs: each PosMontanti entry with at least four values becomes a rectangle
                    // of stud width and length m[2], starting at x = -b/2 so it is centred on the
                    // origin. It is turned by m[3] and moved to (m[0], m[1]). A fifth value
                    // colours it, -1 with colore_inf and 2 with colore_sup; an entry without a
                    // fifth value is caught and left uncoloured.
                    pt2 = new double[2] { -trave_mont.b / 2, 0 };
                    foreach (double[] m in parete.PosMontanti)
                    {
                        if (m.Length >= 4)
                        {
                            pt_sup = new double[2] { m[0], m[1] };
                            L1 = m[2];
                            angolo = m[3];
                            rect = blk.AddRect(pt2, trave_mont.b, L1);
                            rect.Rotate(P0, angolo);
                            rect.Move(P0, pt_sup);
                            rect.LayerName = trave_30x4.layername;
                            try
                            {
                                if (m[4] == -1) rect.PenColor.StringValue = colore_inf;
                                if (m[4] == 2) rect.PenColor.StringValue = colore_sup;
                            }
                            catch
                            { }
                        }
                    }

                    // The top plate runs along y = h - stud width, split into pieces of length L1.
                    // A negative L_max_traverso is multiplied by the largest panel width. Example:
                    // -2 and 1250 give 2500; with b = 6000 the pieces are 2500, 2500 and a last
                    // one of 1000, and the loop then stops. At most 100 pieces are drawn.
                    pt_sup = new double[2] { 0, parete.h - trave_mont.b };
                    L1 = parete.L_max_traverso;
                    if (L1 < 0) 
                        L1 = -parete.L_max_traverso * parete.b_max_pannello;
                    pt2[1] = pt_sup[1];
                    for (i = 0; i < 100; i++)
                    {
                        pt2[0] = pt_sup[0] + i * L1;
                        if ((pt2[0] + L1) >= parete.b)
                        {
                            L2 = parete.b - pt2[0];
                            rect = blk.AddRect(pt2, L2, trave_mont.b);
                            rect.LayerName = trave_30x4.layername;
                            break;
                        }
                        L2 = Math.Min(parete.b - pt2[0], L1);
                        rect = blk.AddRect(pt2, L2, trave_mont.b);
                        rect.LayerName = trave_30x4.layername;
                    }

                    // Openings at y = 0 interrupt the bottom plate, so their x ranges from start
                    // to end are collected.
                    List<double[]> ApertSenzaRasamenti = new List<double[]>();
                    foreach(clApertura apertura in parete.Aperture)
                    {
                        if(apertura.y==0)
                            ApertSenzaRasamenti.Add(new double[2] { apertura.x,apertura.x+apertura.b});
                    }
                    // Without such openings, the bottom plate at y = 0 is split exactly like the
                    // top plate.
                    if (ApertSenzaRasamenti.Count == 0)
                    {
                        pt_sup = new double[2] { 0, 0 };
                        L1 = parete.L_max_traverso;
                        if (L1 < 0) L1 = -parete.L_max_traverso * parete.b_max_pannello;
                        pt2[1] = pt_sup[1];
                        for (i = 0; i < 100; i++)
                        {
                            pt2[0] = pt_sup[0] + i * L1;
                            if ((pt2[0] + L1) >= parete.b)
                            {
                                L2 = parete.b - pt2[0];
                                rect = blk.AddRect(pt2, L2, trave_mont.b);
                                rect.LayerName = trave_30x4.layername;
                                break;
                            }
                            L2 = Math.Min(parete.b - pt2[0], L1);
                            rect = blk.AddRect(pt2, L2, trave_mont.b);
                            rect.LayerName = trave_30x4.layername;
                        }
                    }
                    else
                    {
                        // Otherwise, plate pieces run from the previous end (0 at first) to each
                        // opening's start, in the order of parete.Aperture, and a last piece runs
                        // from the last opening's end to b. Example: b = 5000 and one opening from
                        // 1000 to 2000 give pieces 0-1000 and 2000-5000.
                        pt_sup = new double[2] { 0, 0 };
                        pt2 = new double[2] { 0, 0 };
                        for (i = 0; i < ApertSenzaRasamenti.Count; i++)
                        {
                            pt2[0] = ApertSenzaRasamenti[i][0];
                            L2 = pt2[0] - pt_sup[0];
                            rect = blk.AddRect(pt_sup, L2, trave_mont.b);
                            rect.LayerName = trave_30x4.layername;
                            pt_sup[0] = ApertSenzaRasamenti[i][1];
                        }
                        pt2[0] = parete.b;
                        L2 = pt2[0] - pt_sup[0];
                        rect = blk.AddRect(pt_sup, L2, trave_mont.b);
                        rect.LayerName = trave_30x4.layername;
                    }

                    // An opening gets a plate just below it when its bottom is higher than one
                    // stud width, and a plate just above it when more than two stud widths remain
                    // up to the wall top. Both take colore_inf.
                    foreach (clApertura ap in parete.Aperture)
                    {
                        if (ap.y > trave_mont.b)
                        {
                            pt_sup = new double[2] { ap.x, ap.y - trave_mont.b };
                            rect = blk.AddRect(pt_sup, ap.b, trave_mont.b);
                            rect.LayerName = trave_30x4.layername;
                            rect.PenColor.StringValue = colore_inf;
                        }
                        if (parete.h - ap.y - ap.h - 2 * trave_mont.b > 0)
                        {
                            pt_sup = new double[2] { ap.x, ap.y + ap.h };
                            rect = blk.AddRect(pt_sup, ap.b, trave_mont.b);
                            rect.LayerName = trave_30x4.layername;
                            rect.PenColor.StringValue = colore_inf;
                        }
                    }
                }
            
          
            
            phase = "040";
            // Reached at any detail level unless an earlier step threw or returned. One reference
            // to the wall block is inserted at P0 and placed by re-initialising matrice_y0,
            // rotating about Z by the direction from Pin to Pfin, and moving to Pin, so the
            // block's x axis lies along the wall. The paretePF-<numero> label is what the removal
            // loop in the struttura_PF view looks for.
            BlkRef = VD.ActiveDocument.Entities.InsertBlock(P0, blk.Name, 1, 1, 0);

            BlkRef.Invalidate();
            matrice_y0.Init();
            matrice_y0.Translate(0, 0 * parete.s / 2, 0);
            angolo =clFunctionsGen. geomAngle(parete.Pin, parete.Pfin);
            matrice_y0.RotateZ(angolo);
            matrice_y0.Translate(parete.Pin[0], parete.Pin[1], parete.Pin[2]);
            BlkRef.Transformby(matrice_y0);
            BlkRef.Invalidate();
            BlkRef.Label = "paretePF-" + parete.numero.ToString();

            // Stud-spacing check: a spacing over 100 times the panel thickness adds a message
            // under "verifiche geometriche". Example: s_pannello = 15 allows at most 1500 mm.
            if(parete.passo_montanti> 100*parete.s_pannello)
            {
                txt = "passo montanti > 100*spess. pannello. Passo massimo ammesso : "+ (parete.s_pannello*100)+" mm";
                parete.xml_add_msg(txt, "verifiche geometriche");
            }
            }
            catch (System.Exception ex)
            {
                // An exception not caught earlier stops the remaining stages and reports the last
                // phase code with the wall number; the view updates below still run.
                MessageBox.Show("Errore in fase di disegno 3D della parete ("+phase+")" + parete.numero.ToString() + ":\n"+ex.Message, 
                    "disegno 3D parete", MessageBoxButtons.OK,MessageBoxIcon.Error);
            }

            // The view zooms to extents unless the no-zoom button is checked, then VD2's 3D view
            // is refreshed with the VisRender mode, and errors there are ignored.
            if(!tsbNoZoom_3D.Checked) VD.CommandAction.Zoom("E");
            try
            {
                VD2.CommandAction.View3D(VisRender);
            }
            catch (System.Exception ex)
            {

            }
            // The current layer is set back to "0" and VD is redrawn.
            layer_imposta("0");
            VD.Refresh();
        }
    }
}
