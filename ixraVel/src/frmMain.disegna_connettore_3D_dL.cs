/*
 * Draws 3D connectors into a VDPro drawing and provides a few small drawing helpers. For each
 * connector, the bar, washer and nut blocks are fetched or built. One copy of the bar and its
 * hardware is inserted per hole into a "_Gruppo" block. Hole positions are either computed from
 * the row/column parameters of connettore.foratura (which also refills its Fori list) or read back
 * from that list. The group is then inserted once with MatrX, plus a second time when MatrXSimm is
 * set. The other methods preview a block in VD1, remove figures by label, draw a load axes block
 * in VD2, add a reference-system block and draw a floor-level diagram.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Xml.Linq;
using AxVDProLib5;
using VDProLib5;
using Microsoft.Win32;

namespace ixraVel
{
    public partial class frmMain : Form
    {

        // =============================================================
        //
        // DISEGNO DEL CONNETTORE 3D
        //
        // =============================================================
        private void disegna_connettore_3D_dL(clConnettore connettore, ref AxVDPro VD)
        {
            vdBlock blk = null;
            vdBlock blkblk = null;
            vdBlock blk_rondella = null;
            vdBlock blk_dado = null;
            vdBlock blk_base_gruppo = null;
            vdInsert newblkref = null;
            // newpoint starts as the origin and serves as the base point of the two helper blocks
            // before it is reassigned per hole. SistRif_R stays at the origin, so every
            // Move(SistRif_R, newpoint) below translates by exactly newpoint.
            double[] newpoint = new double[3];
            double[] SistRif_R = new double[3];
            double ZOffset = 0;

            // The connector's layer is created if needed and made active before anything is drawn.
            if (VD.ActiveDocument.Layers.FindName(connettore.layername) == null)
            {
                crea_layer(connettore.layername, connettore.layername);
            }
            VD.ActiveDocument.ActiveLayer = connettore.layername;

            // An existing bar block with this name is reused; otherwise it is built. If building
            // also yields null, the method returns without adding anything.
            blk = VD.ActiveDocument.Blocks.FindName(connettore.blk3Dname);
            if (blk == null)
            {
                blk = disegna_connettore_blk3D(connettore, ref VD);
            }
            if (blk == null) return;

            double angolo_rad = connettore.angolo_alfa * ixraVel.frmMain.PI / 180;

            // Two helper blocks are named from blk3Dname with a suffix. The "_Blocco" block holds
            // the bar block at the origin, and the "_Gruppo" block gets filled below. The "_Blocco"
            // block is what the mirrored copies in hole mode insert.
            blkblk = VD.ActiveDocument.Blocks.Add(connettore.blk3Dname + "_Blocco", newpoint);
            blkblk.InsertBlock(SistRif_R, blk.Name, 1, 1, 0);
            blk_base_gruppo = VD.ActiveDocument.Blocks.Add(connettore.blk3Dname + "_Gruppo", newpoint);

            ZOffset = 0;
            if (connettore.rondella.esiste > 0) ZOffset = connettore.rondella.H;

            // One-nut flag: true for tipo 0, or tipo 4 with barra_filettata_dado > 0. For tipo 4
            // it enables the lower washer and the extra nut placed below the bar start.
            bool disegna_barra_ad_un_dado = false;
            if (connettore.tipo == 0) disegna_barra_ad_un_dado = true;
            if ((connettore.tipo == 4) && (connettore.barra_filettata_dado > 0)) disegna_barra_ad_un_dado = true;

            // Washer-together flag: true for tipo 0, or tipo 4 with barra_filettata_dado equal to
            // 2 or -1. For tipo 4 it enables the top washer and the top nut.
            bool disegna_rondella_insieme = false;
            if (connettore.tipo == 0) disegna_rondella_insieme = true;
            if (connettore.tipo == 4)
            {
                if ((connettore.barra_filettata_dado == 2) || (connettore.barra_filettata_dado == -1)) disegna_rondella_insieme = true;
            }

            blk_rondella = null;
            // With auto > 0 the washer's outer diameter becomes a multiple of the bar diameter
            // before its block is built. For example, auto 3 and d 12 give dext 36.
            if (connettore.rondella.auto > 0) connettore.rondella.dext = connettore.rondella.auto * connettore.d;
            if (connettore.rondella.esiste > 0)
                blk_rondella = disegna_rondella_blk3D(ref connettore.rondella, ref VD);

            blk_dado = null;
            // A nut block is built for tipo 0, for tipo 5 only when rondella.esiste is exactly 1,
            // and for tipo 4. The same test guards the nut placement in both hole loops.
            if ((connettore.tipo == 0) ||
                 ((connettore.tipo == 5) && (connettore.rondella.esiste == 1)) ||
                  (connettore.tipo == 4))
                blk_dado = disegna_dado_blk3D(connettore.d, ref VD);

            // The starting lengths are kept because connettore.Lnetta, L and Lsec are overwritten
            // for each hole. Each hole's lengths are derived from these values, not from the
            // previous hole's. After the method, the connector holds the last hole's lengths.
            double L_netta_START, L_START, Lsec;
            L_netta_START = connettore.Lnetta;
            Lsec = connettore.Lsec;
            L_START = connettore.L;

            ixraVel.clForo foro;
            // Grid mode: Fori is emptied and refilled with one hole per generated position, row by
            // row along the beam and then across it.
            if (connettore.disegna_da_fori == 0)
            {
                double OFFSET_X_DIST = 0;
                double OFFSET_PRIMA_FILA = 0;
                double OFFSET_SECONDA_FILA = 0;
                double extra_off_y = 0;
                double extra_off_z = 0;
                double extra_vert = 0;

                // Integer half of the row count; for example, 5 rows give 2. Rows with index 2 and
                // above are pushed further by extra_vert.
                int ifile_mezza = connettore.foratura.numero_file_long / 2;
                extra_vert = clFunctionsGen.connettore_calcola_extra_dist_centrale(ref connettore, 0);

                int TEMP_offset_ridotto = 0;
                int TEMP_int_2como_file_ok = 0;

                connettore.foratura.Fori.Clear();
                // The stagger distance defaults to half the transverse spacing dist_a1, unless
                // scost_fila is positive.
                OFFSET_X_DIST = connettore.dist_a1 / 2.0;
                if (connettore.foratura.scost_fila > 0) OFFSET_X_DIST = connettore.foratura.scost_fila;

                // With sfalsamento_file 1, rows for which func_is_dispari returns other than 1
                // (k_file 0, 2, …) are shifted. With sfalsamento_file 2, the other rows are
                // shifted. Either way, a shift happens only when there is more than one row.
                if (connettore.foratura.sfalsamento_file == 1)
                {
                    if (connettore.foratura.numero_file_long > 1)
                    {
                        if (connettore.foratura.file_uguali == 0) TEMP_offset_ridotto = 1;
                        OFFSET_PRIMA_FILA = OFFSET_X_DIST;
                    }
                }
                if (connettore.foratura.sfalsamento_file == 2)
                {
                    if (connettore.foratura.numero_file_long > 1)
                    {
                        if (connettore.foratura.file_uguali == 0) TEMP_int_2como_file_ok = 1;
                        OFFSET_SECONDA_FILA = OFFSET_X_DIST;
                    }
                }

                int k_file_temp = TEMP_int_2como_file_ok;
                /*
                 *   CICLO per la lunghezza della trave in direzione X
                 *      |
                 *      |
                 *      |
                 *         CICLO TRASVERSALE per la larghezza della trave in direzione Y
                 */
                // = for_12.a = for_1_a = trasc i file dispari  / k_file = file dispari 
                // = for_12.b = for_2_a = trasc i file pari  / k_file = file dispari 

                for (int k_file = 0; k_file < connettore.foratura.numero_file_long; k_file++)
                {

                    // Each row picks the first-row offset, or the second-row offset when
                    // func_is_dispari(k_file) returns 1.
                    double offset_fila = OFFSET_PRIMA_FILA;
                    k_file_temp = TEMP_offset_ridotto;
                    int k_file_temp_n_file_trasv_correzione;

                    double dimKfile = k_file / 2d;
                    if (clFunctionsGen.func_is_dispari(k_file) == 1)
                    {
                        k_file_temp = TEMP_int_2como_file_ok;
                        offset_fila = OFFSET_SECONDA_FILA;
                    }
                    k_file_temp_n_file_trasv_correzione = 0;
                    // A shifted row with file_uguali == 0 gets one hole fewer across. For example,
                    // numero_file_trasv 4 gives 3 holes in that row.
                    if (offset_fila > 0.0 && connettore.foratura.file_uguali==0)
                        k_file_temp_n_file_trasv_correzione = 1;

                    // Rows advance in the negative direction by dist_a2; for example, dist_a2 100
                    // and k_file 3 give -300. This value becomes the second coordinate of the hole
                    // point.
                    double X_file = -k_file * connettore.dist_a2;

                    if (k_file >= ifile_mezza)
                    {
                        X_file = -k_file * connettore.dist_a2 - extra_vert;
                    }

                    /*
                     * CICLO TRASVERSALE per la larghezza della trave in direzione Y
                     * le 2 file devono essere sfalsate
                     * le file devono avere in numero di fori uguali
                     * la distanza degli estremi deve essere uguale
                     */
                    for (int h_file_trasv = 0;
                        h_file_trasv < connettore.foratura.numero_file_trasv - k_file_temp_n_file_trasv_correzione;
                        h_file_trasv++)
                    {
                        double delta_off_file_y = 0;
                        double delta_off_file_z = 0;

                        // Per-row and per-column skews: entry 0 of each array adds to the first
                        // coordinate, entry 1 to the second, and entry 2 (used below) to the
                        // third.
                        delta_off_file_y = k_file * connettore.foratura.scost_file[0] + h_file_trasv * connettore.foratura.scost_x_fila[0];
                        delta_off_file_z = k_file * connettore.foratura.scost_file[1] + h_file_trasv * connettore.foratura.scost_x_fila[1];

                        //cambiato, 2017 06 07
                        extra_off_y = k_file * connettore.L_delta_file[0] + h_file_trasv * connettore.L_delta_trasv[0];
                        // extra_off_y and extra_off_z lengthen the bar for this hole. The point's
                        // third coordinate is lowered by extra_off_y, so that part of the extra
                        // length lies below the plane, while extra_off_z only adds to the top.
                        extra_off_z = k_file * connettore.L_delta_file[1] + h_file_trasv * connettore.L_delta_trasv[1];
                        //2017 06 07

                        newpoint = new double[] {offset_fila + h_file_trasv*connettore.dist_a1+ delta_off_file_y,
                                             X_file + delta_off_file_z,
                                             -extra_off_y + k_file*connettore.foratura.scost_file[2] + h_file_trasv*connettore.foratura.scost_x_fila[2]};

                        // Only the first two coordinates are stored as the hole's Pin; the third
                        // coordinate is not kept in Fori.
                        foro = new ixraVel.clForo();
                        foro.Pin = new double[] { newpoint[0], newpoint[1] };
                        connettore.foratura.Fori.Add(foro);


                        double Lnetta_foro, scala_L;
                        // Length ratio for this hole. For example, Lnetta 200 with extras 20 and
                        // 10 gives 230 / 200 = 1.15. A non-positive Lnetta forces a ratio of 1.
                        Lnetta_foro = connettore.Lnetta + extra_off_y + extra_off_z;
                        scala_L = Lnetta_foro / connettore.Lnetta;
                        if (connettore.Lnetta <= 0) scala_L = 1;

                        string blkname = blk.Name;
                        // Math.Round rounds to the nearest integer with ties going to the even
                        // value, so 230.5 becomes 230 and 231.5 becomes 232.
                        connettore.Lnetta = Math.Round(L_netta_START + extra_off_y + extra_off_z,0);
                        connettore.L = Math.Round(L_START + extra_off_y + extra_off_z);
                        if (Lsec > 0)
                        {
                            connettore.Lsec = Math.Round(Lsec + extra_off_y + extra_off_z);
                        }
                        // When either extra is nonzero, the bar is taken from the block named by
                        // blk3Dname after the lengths above have been updated. If that block is
                        // absent, it is drawn from the updated connector. The scale is then reset
                        // to 1.
                        if ((extra_off_y != 0) || (extra_off_z != 0))
                        {
                            if ((VD.ActiveDocument.Blocks.FindName(connettore.blk3Dname)) == null)
                            {
                                
                                disegna_connettore_blk3D(connettore, ref VD);
                            }
                            blkname = connettore.blk3Dname;
                            scala_L = 1;
                        }
                        // From here on, Lnetta_foro is the rounded per-hole net length. The washers and
                        // nuts below are placed against it.
                        Lnetta_foro = connettore.Lnetta;
                        // The bar is inserted at the origin and transformed by MatrXLocal first,
                        // then moved to the hole. Moving first would make the local matrix also
                        // act on the hole position.
                        newblkref = blk_base_gruppo.InsertBlock(SistRif_R, blkname, 1, scala_L, 0);

                        if (connettore.MatrXLocal != null)
                        {
                            newblkref.Transformby(connettore.MatrXLocal);
                        }

                        newblkref.Move(SistRif_R, newpoint);
                        newblkref.Explode(false);
                        newblkref.Invalidate();

                        // BARRE FILETTATE:
                        // ----------------
                        if (connettore.rondella.esiste > 0)
                        {
                            // Washers need both esiste > 0 and a built washer block. The top
                            // washer is placed so that its upper face meets the bar's net end. For
                            // example, z 0, Lnetta 230 and H 5 give a height of 225.
                            if (blk_rondella != null)
                            {
                                if ((connettore.tipo == 0) || (disegna_rondella_insieme))
                                {
                                    // senza dado      rondella, tipo 0
                                    // filettatoTE     rondella, tipo 4 
                                    // tirafondoCR     rondella, dado
                                    // tirafondoCRdado rondella
                                    // connettore normale:
                                    double[] newpoint2 = new double[] { newpoint[0], newpoint[1], newpoint[2] + Lnetta_foro - connettore.rondella.H };
                                    newblkref = blk_base_gruppo.InsertBlock(newpoint2, blk_rondella.Name, 1, 1, 0);
                                    newblkref.Label = blk_rondella.Name;
                                    newblkref.Invalidate();
                                }
                                // The lower washer sits at rondella_dado_dist above the hole
                                // point. For tipo 4 it is added only with the one-nut flag.
                                if ((connettore.tipo != 4) || (disegna_barra_ad_un_dado))
                                {
                                    // filettatoTE     rondella, tipo 4
                                    // tirafondoCR     rondella, dado
                                    // tirafondoCRdado rondella
                                    // rondella inferiore per fil. TE - SA e tirafondi CR. e CR. dado
                                    double[] newpoint2 = new double[] { newpoint[0], newpoint[1], newpoint[2] + connettore.rondella_dado_dist };
                                    newblkref = blk_base_gruppo.InsertBlock(newpoint2, blk_rondella.Name, 1, 1, 0);
                                    newblkref.Invalidate();
                                }
                            }
                        }
                        // FINE BARRE FILETTATE

                        double h_rond = 0; 
                        // The top nut is placed at the bar's net end. For tipo 4 it is placed only
                        // when the washer-together flag is set.
                        if ((connettore.tipo == 0) ||
                            ((connettore.tipo == 5) && (connettore.rondella.esiste == 1)) ||
                            (connettore.tipo == 4))
                        {
                            if (blk_dado != null)
                            {
                                h_rond = 0;
                                if (connettore.rondella.esiste > 0) h_rond = connettore.rondella.H;
                                double[] newpoint2 = new double[] { newpoint[0], newpoint[1], newpoint[2] +Lnetta_foro - 0 * h_rond}; 
                                if ((connettore.tipo != 4) || (disegna_rondella_insieme))
                                {
                                   
                                    newblkref = blk_base_gruppo.InsertBlock(newpoint2, blk_dado.Name, 1, 1, 0);
                                    newblkref.Label = blk_dado.Name;
                                    newblkref.Invalidate();

                                }
                                // For tipo 4 with the one-nut flag, a second nut is placed below
                                // the hole point. It is lowered by the sixth entry of the nut
                                // block's bounding box.
                                if (connettore.tipo == 4) 
                                {
                                    if (disegna_barra_ad_un_dado)
                                    {
                                        double[] BBox3D = (double[])(blk_dado.GetBoundingBox());
                                        newpoint2 = new double[] { 
                                            newpoint[0], 
                                            newpoint[1], 
                                            newpoint[2] - BBox3D[5] - 0 * h_rond};
                                        newblkref = blk_base_gruppo.InsertBlock(newpoint2, blk_dado.Name, 1, 1, 0);
                                        newblkref.Label = blk.Name;
                                        newblkref.Invalidate();
                                    }
                                }
                            }
                        }

                        // Inizio SPECCHIA :

                        if (connettore.Specchia_vect != null)
                        {
                            // In grid mode, a nonzero first or second mirror component shows a
                            // warning and returns during the first hole. The pieces already added
                            // stay in the group block, but the group is never inserted into the
                            // drawing.
                            if (connettore.Specchia_vect.Length >= 2)
                            {
                                if ((connettore.Specchia_vect[0] != 0) ||
                                     (connettore.Specchia_vect[1] != 0))
                                {
                                    MessageBox.Show("Impossibile disegnare i connettori 3D specchiati", "disegno connettori 3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                    
                            }
                        }

                        // FINE SPECCHIA
                    }
                }
                }

            // From-holes mode needs two length extras per stored hole; for example, 3 holes need 6
            // entries in L_delta_trasv. Otherwise the method warns and returns without inserting
            // the group.
            if (connettore.disegna_da_fori == 1)
            {
                if (connettore.L_delta_trasv.Length != 2 * connettore.foratura.Fori.Count)
                {
                    MessageBox.Show("Impossibile disegnare i connettori 3D da fori", "disegno connettori 3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                
                int indice = -1;
                foreach (clForo fora in connettore.foratura.Fori)
                {
                    newpoint = new double[] { fora.Pin[0], fora.Pin[1], 0 };
                    indice = indice + 1;

                    //2017 06 07
                    double extra_off_z1 = 0;
                    double extra_off_z2 = 0;


                    // Hole indice uses entries 2·indice and 2·indice+1; for example, the third
                    // hole uses entries 4 and 5. The first extends the bar downward, the second
                    // upward.
                    extra_off_z1 = connettore.L_delta_trasv[2 * indice];
                    extra_off_z2 = connettore.L_delta_trasv[2 * indice + 1];

                   

                    double Lnetta_foro, scala_L;
                    Lnetta_foro = connettore.Lnetta + extra_off_z1 + extra_off_z2;
                    scala_L = Lnetta_foro / connettore.Lnetta;
                    if (connettore.Lnetta <= 0) scala_L = 1;

                    string blkname = blk.Name;
                    connettore.Lnetta = Math.Round(L_netta_START + extra_off_z1 + extra_off_z2,0);
                    connettore.L = Math.Round(L_START + extra_off_z1 + extra_off_z2);
                    if (Lsec > 0)
                    {
                        connettore.Lsec = Math.Round(Lsec + extra_off_z1 + extra_off_z2);
                    }
                    
                    if ((extra_off_z1 != 0) || (extra_off_z2 != 0))
                    {
                        if ((VD.ActiveDocument.Blocks.FindName(connettore.blk3Dname)) == null)
                        {

                            disegna_connettore_blk3D(connettore, ref VD);
                        }
                        blkname = connettore.blk3Dname;
                        scala_L = 1;
                        // The bar start is lowered by the downward extra, so the extra length lies
                        // below the hole plane.
                        newpoint[2] = -extra_off_z1; 
                    }

                    Lnetta_foro = connettore.Lnetta;
                    newblkref = blk_base_gruppo.InsertBlock(SistRif_R, blkname, 1, scala_L, 0);

                    if (connettore.MatrXLocal != null)
                    {
                        newblkref.Transformby(connettore.MatrXLocal);
                    }

                    newblkref.Move(SistRif_R, newpoint);
                    newblkref.Explode(false);
                    newblkref.Invalidate();

                    // BARRE FILETTATE:
                    // ----------------
                    if (connettore.rondella.esiste > 0)
                    {
                        if (blk_rondella != null)
                        {
                            if ((connettore.tipo == 0) || (disegna_rondella_insieme))
                            {
                                // senza dado      rondella, tipo 0
                                // filettatoTE     rondella, tipo 4 
                                // tirafondoCR     rondella, dado
                                // tirafondoCRdado rondella
                                // connettore normale:
                                double[] newpoint2 = new double[] { newpoint[0], newpoint[1], newpoint[2] + Lnetta_foro - 0*connettore.rondella.H };
                                // In this loop the top washer is placed at the bar's net end
                                // itself, without subtracting the washer height as the grid loop
                                // does.
                                newblkref = blk_base_gruppo.InsertBlock(newpoint2, blk_rondella.Name, 1, 1, 0);
                                newblkref.Label = blk_rondella.Name;
                                newblkref.Invalidate();
                            }
                            if ((connettore.tipo != 4) || (disegna_barra_ad_un_dado))
                            {
                                // filettatoTE     rondella, tipo 4
                                // tirafondoCR     rondella, dado
                                // tirafondoCRdado rondella

                                // rondella inferiore per fil. TE - SA e tirafondi CR. e CR. dado
                                double[] newpoint2 =  new double[] { newpoint[0], newpoint[1], newpoint[2] + connettore.rondella_dado_dist };
                                newblkref = blk_base_gruppo.InsertBlock(newpoint2, blk_rondella.Name, 1, 1, 0);
                                newblkref.Invalidate();
                            }
                        }
                    }
                    // FINE BARRE FILETTATE

                    double h_rond = 0;
                    if ((connettore.tipo == 0) ||
                        ((connettore.tipo == 5) && (connettore.rondella.esiste == 1)) ||
                        (connettore.tipo == 4))
                    {
                        if (blk_dado != null)
                        {
                            h_rond = 0;
                            if (connettore.rondella.esiste > 0) h_rond = connettore.rondella.H;
                            double[] newpoint2 = new double[] { newpoint[0], newpoint[1], newpoint[2] + Lnetta_foro - 0 * h_rond };                            
                            if ((connettore.tipo != 4) || (disegna_rondella_insieme))
                            {
                                newblkref = blk_base_gruppo.InsertBlock(newpoint2, blk_dado.Name, 1, 1, 0);
                                newblkref.Label = blk_dado.Name;
                                newblkref.Invalidate();
                            }
                            if (connettore.tipo == 4)
                            {
                                if (disegna_barra_ad_un_dado)
                                {
                                    double[] BBox3D = (double[])(blk_dado.GetBoundingBox());
                                    newpoint2 = new double[] { 
                                        newpoint[0], 
                                        newpoint[1], 
                                        newpoint[2] - BBox3D[5] - 0 * h_rond};
                                    newblkref = blk_base_gruppo.InsertBlock(newpoint2, blk_dado.Name, 1, 1, 0);
                                    newblkref.Label = blk.Name;
                                    newblkref.Invalidate();
                                }
                            }
                        }
                    }


                    // Inizio SPECCHIA :

                    if (connettore.Specchia_vect != null)
                    {
                        if (connettore.Specchia_vect.Length >= 2)
                        {
                            if ((connettore.Specchia_vect[0] != 0) ||
                                 (connettore.Specchia_vect[1] != 0))
                            {
                                // Each nonzero mirror component c maps the matching coordinate p
                                // to c − p. For example, c 1000 and a hole at x 150 give 850. Zero
                                // components leave the coordinate unchanged.
                                newpoint = new double[] { fora.Pin[0], fora.Pin[1], 0 };
                                if (connettore.Specchia_vect[0] != 0) newpoint[0] = -fora.Pin[0] + connettore.Specchia_vect[0];
                                if (connettore.Specchia_vect[1] != 0) newpoint[1] = -fora.Pin[1] + connettore.Specchia_vect[1];

                                // The mirrored copy inserts the "_Blocco" block: the bar alone at
                                // its starting length, without washers or nuts and without
                                // exploding. It is placed at height 0 whatever the extras are.
                                newblkref = blk_base_gruppo.InsertBlock(SistRif_R, blkblk.Name, 1, 1, 0);
                                if (connettore.MatrXLocal != null)
                                {
                                    newblkref.Transformby(connettore.MatrXLocal);
                                }
                                newblkref.Move(SistRif_R, newpoint);
                                newblkref.Invalidate();

                            }

                        }
                    }

                    // FINE SPECCHIA
                }
            }
            // FINE fori
            
            //Inserisci Gruppo nel disegno

            newblkref = VD.ActiveDocument.Entities.InsertBlock(SistRif_R, blk_base_gruppo.Name, 1, 1, 0);
            // The whole group is placed in the drawing by MatrX and labelled with the connector
            // number; for example, numero 7 gives "connettore-7".
            newblkref.Transformby(connettore.MatrX);
            
            
            newblkref.Label = "connettore-" + connettore.numero.ToString();
            newblkref.Invalidate();

            // The optional symmetric copy applies MatrX and then MatrXSimm, so the symmetry acts
            // on the already placed group.
            if (connettore.MatrXSimm != null)
	        {
                newblkref = VD.ActiveDocument.Entities.InsertBlock(SistRif_R, blk_base_gruppo.Name, 1, 1, 0);
                newblkref.Transformby(connettore.MatrX);
                newblkref.Transformby(connettore.MatrXSimm);
                newblkref.Label = blk.Name;
                newblkref.Invalidate();
	        }
        }

        #region Piccolo visualizzoni, per fortuna

        /// <summary>
        /// Clears VD1 and shows a single block there, zoomed to extents. If the block is not found,
        /// it returns after clearing, leaving VD1 empty.
        /// </summary>
        public void disegna_blocco(string blkname)
        {
            clear_VD1();

            vdBlock blk = VD1.ActiveDocument.Blocks.FindName(blkname);

            if (blk == null) return;
            vdInsert newblkref = VD1.ActiveDocument.Entities.InsertBlock(this.P0, blkname, 1, 1, 0);
            newblkref.Invalidate();
            VD1.CommandAction.Zoom("E", "", "");
            // When the first panel of the split container is visible, it is collapsed and the
            // second panel is shown, which brings the VD1 preview into view.
            if (!this.split_VDRep_scelta.Panel1Collapsed)
            {
                this.split_VDRep_scelta.Panel1Collapsed = true;
                this.split_VDRep_scelta.Panel2Collapsed = false;
            }
        }
        /// <summary>
        /// Removes the first figure whose label equals label, then refreshes and redraws the
        /// control even when nothing matched.
        /// </summary>
        private void remove_figure(string label, ref AxVDPro VD)
        {
            foreach (vdFigure fig in VD.ActiveDocument.Entities)
            {
                if (fig.Label == label)
                {
                    VD.ActiveDocument.Entities.RemoveItem(fig);
                    // The loop stops at the first match, so enumeration does not continue over a
                    // collection that has just been modified.
                    break;
                }
            }
            VD.Refresh();
            VD_redraw(ref VD);
        }

        #endregion Piccolo visualizzoni


        #region Disegno Carico 3D (+ box)

        /// <summary>
        /// Rebuilds the "blk_carico3D" block in VD2 as three labelled axes and inserts it into the
        /// drawing.
        /// </summary>
        private void disegna_carichi_3D_unione(clCarico caricox, int[] Opt_vis_carichi, double[] Transformation, double dist)
        {
            string CARICO3DNAME = "blk_carico3D";
            double[] newpoint = new double[3] { 0, 0, 0 };
            clCarico carico = new ixraVel.clCarico();

            // A missing or wrongly sized options array is replaced by six zeros before
            // carico_get_da_opt reads it.
            if (Opt_vis_carichi == null)
                Opt_vis_carichi = new int[6];
            if (Opt_vis_carichi.Length != 6)
                Opt_vis_carichi = new int[6];
            clFunctionsGen.carico_get_da_opt(caricox, Opt_vis_carichi);

            // An existing block definition is removed and re-added. Any entity labelled with the
            // block name is removed, and the block is added again before anything is drawn into
            // it.
            vdBlock blkcarico = VD2.ActiveDocument.Blocks.FindName(CARICO3DNAME);
            if (blkcarico != null)
            {
                VD2.ActiveDocument.Blocks.RemoveItem(blkcarico);
                blkcarico = VD2.ActiveDocument.Blocks.Add(CARICO3DNAME, P0);
            }

            remove_entity_from_VD(ref VD2, CARICO3DNAME);
            blkcarico = VD2.ActiveDocument.Blocks.Add(CARICO3DNAME, P0);
            VD2.ActiveDocument.ActiveLayer = Layer_carichi;

            // A distance below 1 falls back to 500. Each axis is 1.2 times the distance, so the
            // default gives 600.
            if (dist < 1) dist = 500;
            newpoint[0] = 1.2 * dist;
            vdLine axisX = blkcarico.AddLine(P0, newpoint);
            axisX.LineWeight = VdConstLineWeight.vdLwt5;
            blkcarico.AddText("X", newpoint, 20);

            newpoint[0] = 0;
            newpoint[1] = 1.2 * dist;
            vdLine axisY = blkcarico.AddLine(P0, newpoint);
            blkcarico.AddText("Y", newpoint, 20);

            newpoint[1] = 0;
            newpoint[2] = 1.2 * dist;
            vdLine axisZ = blkcarico.AddLine(P0, newpoint);
            blkcarico.AddText("Z", newpoint, 20);
            newpoint[2] = 0;
            newpoint[1] = -300;

            // The axes block is inserted 300 units down the Y axis, with scale 10 for the first
            // two scale arguments.
            vdInsert blkrefcarico = VD2.ActiveDocument.Entities.InsertBlock(newpoint, blkcarico.Name, 10, 10, 0);
            blkrefcarico.Invalidate();

            VD_redraw(ref VD2);

            // The active layer is set back to "0" after the loads layer was used for drawing.
            VD2.ActiveDocument.ActiveLayer = "0";

        }

        #endregion Disegno Carico 3D (+ box)

        /// <summary>
        /// Removes the first entity whose non-null label equals ename and refreshes the control. It
        /// returns true whether or not anything was removed.
        /// </summary>
        private bool remove_entity_from_VD(ref AxVDPro VD, string ename)
        {
            foreach (vdFigure fig in VD.ActiveDocument.Entities)
            {
                if (fig.Label != null)
                {
                    if (fig.Label == ename)
                    {
                        VD.ActiveDocument.Entities.RemoveItem(fig);
                        VD.Refresh();
                        return (true);
                    }
                }
            }
            return (true);
        }

        #region Disegno sist.rif.

        /// <summary>
        /// Adds the reference-system block to VD2 when the name contains "2", to VD1 when it
        /// contains "1", or to both when it contains both. Any other name adds nothing.
        /// </summary>
        private void disegna_sistema_riferimento_3D_asta_blk3D(string strVDname)
        {
            vdBlock blkasta = null;
            if (strVDname.Contains("2"))
            {
                blkasta = VD2.ActiveDocument.Blocks.Add(blk_sist_rif_asta_name, P0);
            }
            if (strVDname.Contains("1"))
            {
                blkasta = VD1.ActiveDocument.Blocks.Add(blk_sist_rif_asta_name, P0);
            }
        }

        #endregion Disegno sist.rif.

        /// <summary>
        /// Draws a vertical level diagram: a base line, then one labelled horizontal line per floor
        /// at its h_fond height.
        /// </summary>
        private void disegna_albero_quote(ref List<clPiano> Piani, ref AxVDPro VD)
        {
            // A null VD falls back to VD1. Note that clear_VD1 below always clears VD1, whichever
            // control is drawn into.
            if (VD == null) VD = VD1;
            // Interstorey heights are recalculated first, so the h_interpiano values printed below
            // are current.
            this.struttura_platformframe.calcola_h_interpiani();
            layer_imposta("0");
            vdLine line;
            double[] p1 = new double[3];
            double[] p2 = new double[3];
            double[] pnt = new double[3];
            double w = 0;
            double h = 0;
            double H, H_space;
            string testo = "";

            H_space = 1000;
            H = 0;
            foreach (clPiano pt in Piani) H = Math.Max(H, pt.h_fond);
            // H is the highest h_fond. It becomes 1000 when every floor is at 0 or the list is
            // empty, so the lines keep a visible size.
            if (H == 0) H = 1000;
            H_space = H / (10 * Piani.Count);
            H_space = Math.Round(H_space, 0);
            double Textheight = 150;
            clear_VD1();
            p2[1] = H;
            // The vertical axis from P0 up to H is drawn only when there is at least one floor.
            if (Piani.Count > 0) line = VD.ActiveDocument.Entities.AddLine(P0, p2);
            // The base line runs from −H/10 to +H/10 at height 0; for example, H 3000 gives ±300.
            p2[0] = p2[1] / 10;
            p2[1] = 0;
            p1[0] = -p2[0];
            line = VD.ActiveDocument.Entities.AddLine(p2, p1);
            pnt[0] = p2[0];
            pnt[1] = p2[1] + 5;
            testo = "piano fond. ";
            VD.ActiveDocument.Entities.AddText(testo, pnt, Textheight);
            // Each floor line spans ±H/8 at the floor's h_fond height and is labelled "piano-"
            // plus the floor number.
            foreach (clPiano pt in Piani)
            {
                w = H / 8;
                h = pt.h_fond;
                p1[0] = -w;
                p1[1] = h;
                p2[0] = w;
                p2[1] = h;
                line = VD.ActiveDocument.Entities.AddLine(p1, p2);
                line.Label = "piano-" + pt.numero.ToString();

                // Values are divided by 10 and shown with " cm". For example, h_fond 3000 and
                // h_campagna 500 give "300 cm (+50 cm)".
                testo = Math.Round((pt.h_fond / 10), 2) + " cm (";
                if (pt.h_campagna < 0) testo = testo + "-"; else testo = testo + "+";
                testo = testo + Math.Round((pt.h_campagna / 10), 2) + " cm)";
                pnt[0] = p2[0];
                pnt[1] = p2[1] + 5;
                VD.ActiveDocument.Entities.AddText(testo, pnt, Textheight);
                // The interstorey text sits one and a half text heights below the level text.
                testo = "h interp. " + (pt.h_interpiano / 10) + " cm";
                pnt[0] = pnt[0];
                pnt[1] = pnt[1] - 1.5 * Textheight;
                VD.ActiveDocument.Entities.AddText(testo, pnt, Textheight);
            }

            // Ends with a top wireframe view and zoom "A".
            clFunctionDisegna.VD_imposta_vista(ref VD, "VTOP", "WIRE", false);
            VD.CommandAction.Zoom("A", null, null);

            layer_imposta("0");
        }
    }
}
