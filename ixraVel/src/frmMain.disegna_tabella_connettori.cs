/*
 * Builds a CAD block that tabulates the printable connectors of one joint. Each connector gets a
 * drawing with dimension lines and a column of text rows. Any earlier block with the same name is
 * removed and recreated, and an empty block is returned when nothing is printable. Otherwise each
 * connector is drawn on the scratch block "blktemp" and placed below everything already in the
 * table, and the scratch block is then erased. The rows therefore stack downward in the order of
 * unione.bulloni. A title and a 20-unit border go around the finished table, and last the pen
 * width is set across VD2's entities.
 */
using System;
using System.Windows.Forms;
using VDProLib5;
using System.Collections.Generic;
using System.Net.NetworkInformation;
namespace ixraVel
{
	public partial class frmMain : System.Windows.Forms.Form
	{
        #region stampaDisegnoTAbTappiOccultatori_APISO
        /// <summary>
        /// Returns the table block for unione. It also overwrites descrizione on each printed
        /// connector. Call it once per joint, because the block name depends only on unione.numero.
        /// </summary>
        VDProLib5.vdBlock disegna_tabella_connettori(ref clUnione unione, int allineamento, ref AxVDProLib5.AxVDPro VD)
        {
            // Of these six text heights, the rows use only text_H2_sec (through DT2) and the title
            // uses text_H1_sec.
            double text_H1_main = Progetto.settings.dxf_text_H1_main;
            double text_H2_main = Progetto.settings.dxf_text_H2_main;
            double text_H3_main = Progetto.settings.dxf_text_H3_main;
            double text_H1_sec = Progetto.settings.dxf_text_H1_sec;
            double text_H2_sec = Progetto.settings.dxf_text_H2_sec; // dimensioni testo riquadro connettori
            double text_H3_sec = Progetto.settings.dxf_text_H3_sec;
            // DT2 sets the height of every row text, the line pitch (1.5 * DT2) and the gap
            // between connectors (2 * DT2).
            double DT2 = text_H2_sec;
            vdBlock blk, blk2;
            vdText Txt;
            vdInsert ins2;
            vdRect r2; vdLine segm;
            vdDimension mcota2;
            double[] PL = new double[3];
            double[] PLp = new double[3];
            double[] P2p = new double[3];
            double[] PM, PC, P2, PB;
            string blkname2;
            double x0, dy, x_tab;
            // Deleting any block already named after this joint keeps a rebuild from drawing over
            // the previous table.
            blk = VD.ActiveDocument.Blocks.FindName("blk_tabella_connettori_U" + unione.numero.ToString());
            if (blk != null)
            {
                VD.ActiveDocument.Blocks.RemoveItem(blk);
            }
            blk = VD.ActiveDocument.Blocks.Add("blk_tabella_connettori_U" + unione.numero.ToString(), P0);
            // With no connectors, the freshly created empty block is returned.
            if (unione.bulloni.Count == 0)
            {
                return blk;
            }
            // Sum of stampa_tab_conn * esiste over all connectors. For example, flags (1,1) and
            // (1,0) give 1, so one connector will be printed.
            int numero_prese = 0;
            foreach (clConnettore A in unione.bulloni)
            {
                if (A == null) continue;
                numero_prese += A.stampa_tab_conn * A.esiste;
            }
            if (numero_prese == 0)
            {
                return blk;
            }
            // dezy is the distance of the dimension lines from the connector axis; the overall
            // length of a threaded bar uses 1.5 * dezy.
            double dezy = 50, rien1, dx;
            x0 = 0; x_tab = 100;
            // These four lines are printed under the "CARATTERISTICHE ADESIVO" heading for each
            // connector of tipo 5.
            List<string> notebulloni = new List<string>();
            notebulloni.Add("Adesivo come da norme UNI EN 301");
            notebulloni.Add("(fenolici ed amminoplastici) e");
            notebulloni.Add("UNI EN 15425 (poliuretanici");
            notebulloni.Add(" monocomponente) o equivalenti.");
            {
                string blk2Dname;
                {
                    blk2Dname = "";
                    foreach (clConnettore A in unione.bulloni)
                    {
                        // Connectors that are null, have stampa_tab_conn 0 or have esiste 0 are
                        // skipped, which matches the numero_prese count.
                        if (A == null) continue; if (A.stampa_tab_conn == 0) continue; if (A.esiste==0) continue;
                        {
                            // blktemp is removed and recreated on every pass, so each connector is
                            // laid out on an empty scratch block in its own local coordinates.
                            blk2 = VD.ActiveDocument.Blocks.FindName("blktemp");
                            if(blk2 != null)
                            {
                                VD.ActiveDocument.Blocks.RemoveItem(blk2);
                            }
                            blk2 = VD.ActiveDocument.Blocks.Add("blktemp", P0);
                            layer_imposta("linee_costruzione");
                            PM = (double[])blk.GetBoundingBox();
                            P2 = new double[2];
                            P2[1] = PM[3] + 30;
                            PB = new double[] { x_tab, P2[1] - 50 };
                            if (allineamento == 1)
                            {
                                P2 = new double[2];
                                P2[0] = PM[2] + 30;
                                PB = new double[] { x_tab, P2[1] - 50 };
                            }
                            if (allineamento == 2)
                            {
                                P2 = new double[2];
                                P2[0] = PM[2] + 30;
                                PB = new double[] { x_tab, P2[1] - 50 };
                            }
                            if (A.tipo == 0) P2[1] = P2[1] + Math.Max(A.d * 2, A.rondella.esiste * A.rondella.dext);
                            dy = 0;
                            // x0 is the rotation angle passed to InsertBlock: PI / 2 for tipo 3,
                            // -PI / 2 for tipo 4, and 0 for every other tipo.
                            x0 = 0; // angolo =  0
                            if (A.tipo != 2 || A.tipo != 3) x0 = 0; // angolo =  0
                            if (A.tipo == 3) x0 = PI / 2; // angolo =  PI/2
                            if (A.tipo == 4) x0 = -PI / 2;
                            blk2Dname = A.blk2Dname;
                            // For tipo 6 the detail block is used only when it exists in the
                            // document; otherwise the standard blk2Dname is kept.
                            if (A.tipo == 6)//blk dettaglio a cadere
                            {
                                if (VD.ActiveDocument.Blocks.FindName(A.blk2D_dettaglio) != null)
                                {
                                    blk2Dname = A.blk2D_dettaglio;
                                }
                            }
                            // From here the connector is drawn with its base at the scratch
                            // block's origin; everything below is measured from P2.
                            P2 = new double[2] { 0, 0 };
                            // When blk2Dname is missing, the else branch draws a plain rectangle,
                            // an axis and a top symbol instead.
                            if (VD.ActiveDocument.Blocks.FindName(blk2Dname) != null)
                            {
                                ins2 = blk2.InsertBlock(P2, blk2Dname, 1, 1, x0);
                                if (A.tipo == 4)
                                {
                                    // For tipo 4 the insert is shifted along x by 2 * dL - L,
                                    // where dL is barra_filettata_dL(). For example, L 200 and dL
                                    // 20 give a shift of -160.
                                    ins2.Move(P0, new double[] { -A.L - 0 * A.barra_filettata_L_ancoraggio + 2 * A.barra_filettata_dL(), 0 });
                                }
                                ins2.Invalidate();
                                PC = (double[])blk2.GetBoundingBox();
                                // If the inserted drawing is wider than it is tall, it is turned
                                // by -PI / 2 about P2 so the connector stands vertically like the
                                // others.
                                if (PC[3] - PC[1] < PC[2] - PC[0])
                                {
                                    ins2.Rotate(P2, -PI / 2);
                                } dy = PC[3];
                                // Washer flags per end. For tipo 4, rondella_x survives only when
                                // barra_filettata_dado is 2 or 1, and rondella_A only when it is 2
                                // or -1. So 2 keeps both washers, 1 keeps only the upper one and
                                // -1 keeps only the lower one.
                                int rondella_A = A.rondella.esiste, rondella_x = A.rondella.esiste;
                                if (A.tipo == 4 && A.barra_filettata_dado != 2 && A.barra_filettata_dado != 1) rondella_x = 0;
                                if (A.tipo == 4 && A.barra_filettata_dado != 2 && A.barra_filettata_dado != -1) rondella_A = 0;
                                if (rondella_A == 1)// inserisco rondella sotto al connettore
                                {
                                    // The washer is drawn as two rectangles centred on P2[0], the
                                    // outer one dext wide and the inner one dint wide. For
                                    // example, dext 24 and dint 13 put the left edges at -12 and
                                    // -6.5.
                                    PL[0] = P2[0] - A.rondella.dext * 0.5;
                                    PL[1] = P2[1];
                                    // For a threaded bar, the lower washer drops below the
                                    // anchorage by dL + 2H + 0.12d.
                                    if (A.tipo == 4) PL[1] = PL[1] - A.barra_filettata_dL() - A.rondella.H * 2 - 0.12 * A.d;
                                    r2 = blk2.AddRect(PL, A.rondella.dext, A.rondella.H);
                                    r2.LayerName = A.layername;
                                    PL[0] = PL[0] + A.rondella.dext * 0.5 - A.rondella.dint * 0.5;
                                    r2 = blk2.AddRect(PL, A.rondella.dint, A.rondella.H);
                                    r2.LayerName = A.layername;
                                }
                                if (A.tipo == 4 && rondella_A == 1)//dado sopra al connettore
                                {
                                    // The lower nut sits 1.5d below the washer just drawn and is
                                    // scaled by d on both axes; it is skipped if the nut library
                                    // block is absent.
                                    PLp = new double[2] { P2[0], PL[1] - 1.5 * A.d };
                                    if (VD.ActiveDocument.Blocks.FindName(libblk_dado_std_d1_name) != null)
                                    {
                                        ins2 = blk2.InsertBlock(PLp, libblk_dado_std_d1_name, A.d, A.d, 0);
                                        ins2.Invalidate();
                                    }
                                }
                                if (A.tipo == 0 || A.tipo == 4)//dado a destra
                                {
                                    // The upper nut goes 10 units above the connector's top end,
                                    // plus one washer height when a washer exists.
                                    PL = new double[] { P2[0], P2[1] + A.L + 10 + A.rondella.esiste * A.rondella.H };
                                    if (A.tipo == 4 && rondella_x == 0)
                                    { PL[1] = P2[1] + A.L + 0 * A.d + 10 + A.rondella.esiste * A.rondella.H; }
                                    // Any exception from this insert is swallowed, so the row is
                                    // still finished without the upper nut.
                                    try
                                    {
                                        ins2 = blk2.InsertBlock(PL, libblk_dado_std_d1_name, A.d, A.d, 0);
                                        ins2.Invalidate();
                                    }
                                    catch { }
                                    // The upper washer is drawn H + 3 below the nut's insertion
                                    // point, using the same centring as the lower one.
                                    if ((A.rondella.esiste == 1) && (rondella_x == 1))
                                    {
                                        PL[0] = PL[0] - A.rondella.dext * 0.5;
                                        PL[1] = PL[1] - A.rondella.H - 3;
                                        r2 = blk2.AddRect(PL, A.rondella.dext, A.rondella.H);
                                        r2.LayerName = A.layername;
                                        PL[0] = PL[0] + A.rondella.dext * 0.5 - A.rondella.dint * 0.5;
                                        r2 = blk2.AddRect(PL, A.rondella.dint, A.rondella.H);
                                        r2.LayerName = A.layername;
                                    }
                                }
                                // The top view is inserted at P0 first so its bounding box can be
                                // measured. PL then subtracts that top y, which makes the move
                                // place the view below the connector's base with a 10-unit gap.
                                if (VD.ActiveDocument.Blocks.FindName(A.blk2Dname_top) != null && A.tipo == 0)
                                {
                                    PL = new double[2] { P2[0], P2[1] - 10 };
                                    ins2 = blk2.InsertBlock(P0, A.blk2Dname_top, 1, 1, 0);
                                    PC = (double[])blk2.Last.GetBoundingBox();
                                    PL[1] = PL[1] - PC[3];
                                    ins2.Move(P0, PL);
                                    ins2.Invalidate();
                                }
                                if (A.tipo == 4)
                                {
                                    // When an anchorage length is set, rien is how far it exceeds
                                    // dL. For example, anchorage 30 and dL 20 give rien 10, and
                                    // the first dimension then spans 30.
                                    double barra_filettata_dL = A.barra_filettata_dL();
                                    double rien = 0;
                                    if (A.barra_filettata_L_ancoraggio > 0)
                                    {
                                        barra_filettata_dL = A.barra_filettata_L_ancoraggio;
                                        rien = barra_filettata_dL - A.barra_filettata_dL();
                                    }
                                    PB = new double[] { P2[0], P2[1] - A.barra_filettata_dL() };
                                    PL = new double[] { PB[0], P2[1] + rien };
                                    P2p = new double[] { PB[0] + dezy, PB[1] };
                                    // The first dimension runs from the anchorage end (P2 + rien)
                                    // down to -dL. The second and third share the offset dezy and
                                    // measure up to L - 2dL and the length dL between L - 2dL and
                                    // L - dL.
                                    mcota2 = blk2.AddDimAligned(PL, PB, P2p);
                                    mcota2.LayerName = Layer_quote;
                                    mcota2.StyleName = DimStyle2.StyleName;
                                    PB = new double[] { P2[0], P2[1] + A.L - 2 * A.barra_filettata_dL() };
                                    mcota2 = blk2.AddDimAligned(PL, PB, P2p);
                                    mcota2.LayerName = Layer_quote;
                                    mcota2.StyleName = DimStyle2.StyleName;
                                    PL = new double[] { P2[0], P2[1] + A.L - A.barra_filettata_dL() };
                                    mcota2 = blk2.AddDimAligned(PL, PB, P2p);
                                    mcota2.LayerName = Layer_quote;
                                    mcota2.StyleName = DimStyle2.StyleName;
                                    PB = new double[] { P2[0], P2[1] - A.barra_filettata_dL() };
                                    PL = new double[] { PB[0], P2[1] + A.L - A.barra_filettata_dL() };
                                    // The overall bar length L, from -dL to L - dL, sits at 1.5 *
                                    // dezy so it clears the three dimensions above.
                                    P2p = new double[] { PB[0] + dezy * 1.5, PB[1] };
                                    mcota2 = blk2.AddDimAligned(PL, PB, P2p);
                                    mcota2.LayerName = Layer_quote;
                                    mcota2.StyleName = DimStyle2.StyleName;
                                }
                                else
                                {
                                    PL = new double[] { P2[0], P2[1] + A.L }; PB = new double[] { PL[0] + dezy, PL[1] };
                                    // For a screw of tipo 2 with vite_gambo 1 and a threaded
                                    // length, the threaded part (L - vite_L_filettata up to L)
                                    // gets its own dimension. The overall length is then pushed
                                    // out to 2 * dezy so the two do not overlap.
                                    if (A.tipo == 2 && A.vite_gambo == 1 && A.vite_L_filettata > 0)
                                    {
                                        PC = new double[] { P2[0], P2[1] + A.L - A.vite_L_filettata };
                                        PL = new double[] { P2[0], P2[1] + A.L }; PB = new double[] { PL[0] + dezy, PL[1] };
                                        mcota2 = blk2.AddDimAligned(PC, PL, PB);
                                        mcota2.LayerName = Layer_quote;
                                        mcota2.StyleName = DimStyle2.StyleName;
                                        PB = new double[] { PL[0] + dezy * 2, PL[1] };
                                    }
                                    mcota2 = blk2.AddDimAligned(P2, PL, PB);
                                    mcota2.LayerName = Layer_quote;
                                    mcota2.StyleName = DimStyle2.StyleName;
                                }
                            }
                            else
                            {
                                // Fallback body: a rectangle d wide and L long, with a dash-dot
                                // axis at its centre that runs 5 units past each end.
                                r2 = blk2.AddRect(P2, A.d, A.L);
                                r2.LayerName = A.layername;
                                PL = new double[] { P2[0] + A.d / 2, P2[1] - 5 }; PLp = new double[] { P2[0] + A.d / 2, P2[1] + A.L + 5 };
                                segm = blk2.AddLine(PL, PLp);
                                segm.LayerName = A.layername;
                                { segm.PenStyle = VDProLib5.VdConstPen.VdDash_Dot_Gap; }
                                // The axis dashes use half the global line type scale.
                                segm.LineTypeScale = 0.5 * linescale;
                                dy = A.L;
                                PL = new double[] { P2[0], P2[1] + dy + 10 };
                                // The top symbol sits 10 units above the body's end; without a
                                // top-view block, a circle of diameter d centred on the axis is
                                // drawn instead.
                                if (VD.ActiveDocument.Blocks.FindName(A.blk2Dname_top) != null)
                                {
                                    ins2 = blk2.InsertBlock(PL, A.blk2Dname_top, 1, 1, 0);
                                    ins2.Invalidate();
                                }
                                else
                                {
                                    PL[0] = PL[0] + A.d / 2;
                                    vdCircle cerchio;
                                    cerchio = blk2.AddCircle(PL, A.d / 2);
                                    cerchio.LayerName = A.layername;
                                }
                                PL = new double[] { P2[0], P2[1] + A.L }; PB = new double[] { PL[0] + dezy, PL[1] };
                                mcota2 = blk2.AddDimAligned(P2, PL, PB);
                                mcota2.LayerName = Layer_quote;
                                mcota2.StyleName = DimStyle2.StyleName;
                            }
                            PM = (double[])blk2.GetBoundingBox();
                            // The text column starts 10 units right of the drawing, one text
                            // height below its top. Each printed row moves PB down by dx.
                            PB = new double[] { PM[2] + 10, PM[3] - DT2 };
                            dx = 15;
                            // The line pitch is 1.5 text heights. For example, DT2 2.5 gives rows
                            // 3.75 apart.
                            dx = DT2 * 1.5;
                            blkname2 = A.nome + " (C" + A.numero.ToString() + ")";
                            Txt = blk2.AddText(blkname2, PB, DT2);
                            Txt.LayerName = Layer_testi;
                            PB[1] = PB[1] - dx;
                            // This changes the connector object itself, so descrizione keeps the
                            // table's value after the method returns.
                            A.descrizione = A.designazione;
                            // For tipo 2 with vite_tipo starting "VG", the description is rebuilt
                            // from the type, d and L. For example, d 9 and L 300 end in "9x300".
                            if (A.tipo == 2 && (A.vite_tipo.StartsWith("VG"))) // vite adesiva con perno metallico
                            {
                                A.descrizione = "vite " + A.vite_tipo + " " + A.d.ToString() + "x" + A.L.ToString();
                            }
                            blkname2 = "";
                            // The description row is printed, indented, only when it differs from
                            // the name already printed on the first row.
                            if (A.nome != A.descrizione)
                            {
                                blkname2 = "     " + A.descrizione;
                            }
                            if (blkname2 != "")
                            {
                                Txt = blk2.AddText(blkname2, PB, DT2);
                                Txt.LayerName = Layer_testi;
                                PB[1] = PB[1] - dx;
                            }
                            if (A.descrizione_espl.Trim() != "")
                            {
                                blkname2 = "     " + A.descrizione_espl;
                                Txt = blk2.AddText(blkname2, PB, DT2);
                                Txt.LayerName = Layer_testi;
                                PB[1] = PB[1] - dx;
                            }
                            blkname2 = "";//classe acciaio
                            // The steel class comes from classi_acciaio for tipo 1, 3 and 5 and
                            // from classi_bulloni for tipo 0, 2 and 4. Other tipi get the label
                            // with an empty class.
                            if (A.tipo == 1 || A.tipo == 3 || A.tipo == 5)
                            {
                                blkname2 = A.classi_acciaio[A.classe];
                            }
                            if (A.tipo == 0 || A.tipo == 2 || A.tipo == 4)
                            {
                                blkname2 = A.classi_bulloni[A.classe];
                            }
                            blkname2 = "     classe acciaio " + blkname2;
                            // Screws with a non-empty vite_archivio_id get no class row; every
                            // other connector does.
                            if (A.tipo != 2 || (A.vite_archivio_id == ""))
                            {
                                Txt = blk2.AddText(blkname2, PB, DT2);
                                Txt.LayerName = Layer_testi;
                                PB[1] = PB[1] - dx;
                            }
                            // Later assignments win. numero_elementi_tot replaces the base count
                            // when positive, and a crossed arrangement then overrides both with 2
                            // * numero_elementi. For example, numero_elementi 4,
                            // vite_disposizione_X 1 and an empty numero_elementi_str give "q.ta :8
                            // (2 x 4)".
                            blkname2 = "      q.ta :" + A.numero_elementi.ToString() + " " + A.numero_elementi_str;
                            if (A.numero_elementi_tot > 0) blkname2 = "      q.ta :" + A.numero_elementi_tot.ToString() + " " + A.numero_elementi_str;
                            if (A.vite_disposizione_X == 1) blkname2 = "      q.ta :" + (2 * A.numero_elementi).ToString() + " " + A.numero_elementi_str;
                            if ((A.vite_disposizione_X == 1) && A.numero_elementi_str == "") blkname2 = "      q.ta :" + (2 * A.numero_elementi).ToString() + " (2 x " + A.numero_elementi.ToString() + ")";
                            Txt = blk2.AddText(blkname2, PB, DT2);
                            Txt.LayerName = Layer_testi;
                            PB[1] = PB[1] - dx;
                            if (A.tipo == 0 || A.tipo == 4)
                            {
                                blkname2 = "      dado M" + A.d.ToString();
                                // A threaded bar lists two nuts, and a bolt of tipo 0 lists one.
                                if (A.tipo == 4) { blkname2 = blkname2 = "      n. 2 dadi M" + A.d.ToString(); }
                                Txt = blk2.AddText(blkname2, PB, DT2);
                                Txt.LayerName = Layer_testi;
                                PB[1] = PB[1] - dx;
                            }
                            if (A.rondella.esiste == 1)
                            {
                                blkname2 = "      rondella " + A.rondella.dint.ToString() + " x " + A.rondella.dext.ToString() + " x " + A.rondella.H.ToString();
                                Txt = blk2.AddText(blkname2, PB, DT2);
                                Txt.LayerName = Layer_testi;
                                PB[1] = PB[1] - dx;
                            }
                            if (A.tipo == 1 || A.tipo == 2)
                            {
                                if (A.preforatura == 1)
                                {
                                    blkname2 = "      eseguire preforatura";
                                    Txt = blk2.AddText(blkname2, PB, DT2);
                                    Txt.LayerName = Layer_testi;
                                    PB[1] = PB[1] - dx;
                                }
                            }
                            if (A.tipo == 2)
                            {
                                // The spacing note appears only for screws whose minimum a3
                                // distance is under 10d and that are either crossed with
                                // vite_gambo 2 or 0 or loaded axially. For example, 50 / 8 = 6.25
                                // prints "6d". An extra line step leaves a blank row before it.
                                if (A.dist_get_a3_min() < 10 * A.d)
                                {
                                    if ((A.vite_disposizione_X == 1 && (A.vite_gambo == 2 || A.vite_gambo == 0)) || A.vite_caricata_assialmente == 1)
                                    {
                                        rien1 = A.dist_get_a3_min() / A.d;
                                        blkname2 = "      NOTA: usare vite garantita per distanza minime a1,CG=" + rien1.ToString("0") + "d";
                                        PB[1] = PB[1] - dx;
                                        Txt = blk2.AddText(blkname2, PB, DT2);
                                        Txt.LayerName = Layer_testi;
                                        PB[1] = PB[1] - dx;
                                    }
                                }
                            }
                            // The adhesive heading is preceded by a blank row, and the fixed lines
                            // follow at the normal pitch.
                            if (A.tipo == 5)// adesivo
                            {
                                blkname2 = "CARATTERISTICHE ADESIVO";
                                PB[1] = PB[1] - dx;
                                Txt = blk2.AddText(blkname2, PB, DT2);
                                Txt.LayerName = Layer_testi;
                                PB[1] = PB[1] - dx;
                                foreach (string ss in notebulloni)
                                {
                                    Txt = blk2.AddText(ss, PB, DT2);
                                    Txt.LayerName = Layer_testi;
                                    PB[1] = PB[1] - dx;
                                }
                            }
                            if (A.note_2D != "")//note all'utente
                            {
                                blkname2 = "NOTE: ";
                                PB[1] = PB[1] - dx;
                                Txt = blk2.AddText(blkname2, PB, DT2);
                                Txt.LayerName = Layer_testi;
                                PB[1] = PB[1] - dx;
                                // User notes are split on '\n' only, and each piece becomes its
                                // own text row under a "NOTE: " heading.
                                string[] aa = A.note_2D.Split('\n');
                                for (int i = 0; i <= aa.Length - 1; i++)
                                {
                                    Txt = blk2.AddText(aa[i], PB, DT2);
                                    Txt.LayerName = Layer_testi;
                                    PB[1] = PB[1] - dx;
                                }
                            }
                            PM = (double[])blk.GetBoundingBox();
                            PC = (double[])blk2.GetBoundingBox();
                            // The scratch drawing is placed so its top lands 2 * DT2 below the
                            // current bottom of the table. For example, bottom -120, top 80 and
                            // DT2 2.5 give an insertion y of -205, which puts the top at -125.
                            PB = new double[] { 0, PM[1] - PC[3] - 2 * DT2};
                            ins2 = blk.InsertBlock(PB, blk2.Name, 1, 1, 0);
                            ins2.Invalidate();
                            // Exploding the insert turns the row into entities within blk, which
                            // is why blktemp can then be erased and rebuilt for the next
                            // connector.
                            ins2.Explode(false);
                            blk2.Erase();
                        }
                    }
                    #region aggiunta_testo_tabella
                    dx = 20;
                    // The title is placed 20 units right of the table's left edge and 20 units
                    // above its top, at text_H1_sec height.
                    PL = (double[])blk.GetBoundingBox();
                    PB = new double[] { PL[0] + dx, PL[3] + dx };
                    double altezza = text_H1_sec;
                    blkname2 = "Tabella connettori";
                    Txt = blk.AddText(blkname2, PB, altezza);
                    Txt.LayerName = Layer_testi;
                    #endregion
                    #region aggiunta_bordo
                    layer_imposta("linee_costruzione");
                    // The border's bounding box is taken after the title is added, so the 20-unit
                    // margin frames the title as well as the rows.
                    PL = (double[])blk.GetBoundingBox();
                    dx = 20;
                    P2p = new double[] { PL[0] - dx, PL[1] - dx };
                    P2 = new double[] { PL[2] + dx, PL[3] + dx };
                    r2 = blk.AddRect(P2p, P2[0] - P2p[0], P2[1] - P2p[1]);
                    // The active layer is reset to "0" after drawing the border on the
                    // construction layer.
                    layer_imposta("0");
                    #endregion
                    #region cambia_pen
                    // This runs once after the table is complete and sets PenWidth on every figure
                    // of VD2's active document, not only on the entities in blk.
                    foreach (vdFigure A in VD2.ActiveDocument.Entities)
                    {
                        A.PenWidth = PenWidth;
                    }
                    #endregion
                    return blk;
                }
            }
        }
        #endregion
    }
}
