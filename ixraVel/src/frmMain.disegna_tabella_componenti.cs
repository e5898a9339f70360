/*
 * Builds two drawing tables as VDPro blocks for DXF output. The first lays out beam
 * cross-sections, with dimensions and text labels, in a temporary block, then inserts and explodes
 * that block into the named result block. The second builds a connector table for a platform-frame
 * wall: a hold-down column, a tie-down column, per-connector details, a title and a border, all
 * drawn straight into the named block. Both methods first remove any block with the same name and
 * add a fresh one, so each call rebuilds the table from scratch. Both end by setting PenWidth on
 * every entity of VD2's active document (not VD) and return the block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        #region funzioni per programmazione DXF
        /// <summary>
        /// Draws one rectangle per existing beam, stacked downward, with a width dimension below, a
        /// height dimension on the left and a text column on the right. A nonzero RotSez swaps the
        /// roles of b and h, so the section is drawn rotated. Zero values of distQuote and textH
        /// fall back to defaults, and distTab falls back to 100.
        /// </summary>
        VDProLib5.vdBlock disegna_tabella_componenti_travi(string titolo, List<clTrave> ListTravi, Double scalaDis, XmlNode xMsgExtra, Double textH, Double distTab, Double RotSez, Double distQuote,
                                                           bool bbordo, bool tratteggio, ref AxVDProLib5.AxVDPro VD)
        {
            if (distTab == 0) distTab = 100;
            if (distQuote == 0) distQuote = 30;

            var dxf_text_H1_main = frmMain.Progetto.settings.dxf_text_H1_main;
            var dxf_text_H2_main = frmMain.Progetto.settings.dxf_text_H2_main;
            var dxf_text_H3_main = frmMain.Progetto.settings.dxf_text_H3_main;

            var dxf_text_H1_sec = frmMain.Progetto.settings.dxf_text_H1_sec;
            var dxf_text_H2_sec = frmMain.Progetto.settings.dxf_text_H2_sec;
            var dxf_text_H3_sec = frmMain.Progetto.settings.dxf_text_H3_sec;

            // A zero text height means the caller wants the project's secondary H2 text height.
            if (textH == 0) textH = dxf_text_H2_sec;

            Double[] res = new double[] { 0, 0, 0, 0, 0, 0 };
            Double[] P00, P01, P02;
            String testo;

            VDProLib5.vdBlock blk = null;
            VDProLib5.vdBlock blkTemp = null;
            VDProLib5.vdFigure fig = null;
            VDProLib5.vdDimension dim = null;
            VDProLib5.vdInsert vdIns = null;

            P00 = new Double[] { 0, 0, 0 };
            P01 = new Double[] { 0, 0, 0 };
            P02 = new Double[] { 0, 0, 0 };

            testo = "";

            String blkName = "blk_tab_comp_travi_par";
            // In "nodi" mode with a current union, the union number is appended, so each union
            // gets its own table block and they don't overwrite each other.
            if (Glob_mode == "nodi" && UnioneGlob != null) blkName += "_U" + UnioneGlob.numero.ToString();

            // Removing the old block before Add means repeated calls replace the table instead of
            // failing on or duplicating the name.
            blk = VD.ActiveDocument.Blocks.FindName(blkName);
            if (blk != null) VD.ActiveDocument.Blocks.RemoveItem(blk);

            blk = VD.ActiveDocument.Blocks.Add(blkName, P0);

            if ((ListTravi != null) && (ListTravi.Count > 0))
            {

                // ricerca sezione più larga
                Double b = 0;
                // The widest side across all beams, including those with esiste == 0, sets one
                // shared x for the text column, so labels line up whatever each beam's width. With
                // RotSez the h side is the horizontal one, so h is used instead.
                foreach (clTrave t in ListTravi)
                {
                    if (RotSez == 0)
                        b = Math.Max(t.b, b);
                    else
                        b = Math.Max(t.h, b);
                }

                // Everything is drawn into a temporary block first and only later inserted and
                // exploded into blk.
                blkTemp = VD.ActiveDocument.Blocks.Add("blktemp67", P0);

                // aggiunta titolo
                if (titolo != "")
                {
                    // The title sits distQuote above the origin, and the first rectangle starts at
                    // y = 0 going down.
                    P01 = new Double[2] { 0, distQuote };
                    fig = blkTemp.AddText(titolo, P01, dxf_text_H1_sec);
                    fig.LayerName = Layer_testi;
                }

                P02 = new Double[3] { 0, 0, 0 };
                // aggiunta componenti
                foreach (clTrave t in ListTravi)
                {
                    // Beams with esiste == 0 draw nothing and take no vertical space.
                    if (t.esiste != 0)
                    {
                        Double w = scalaDis * t.b;
                        Double h = scalaDis * t.h;

                        if (RotSez != 0)
                        {
                            h = scalaDis * t.b;
                            w = scalaDis * t.h;
                        }

                        // P02 is moved down by the height first, so the rectangle's bottom-left
                        // corner is P02 and its top touches the previous y. Example: scalaDis 0.1,
                        // b = 100, h = 200 gives a 10 x 20 rectangle from y 0 down to -20.
                        P02[1] -= h;
                        fig = blkTemp.AddRect(P02, w, h);
                        fig.LayerName = t.layername;

                        if (tratteggio)
                        {
                            // Hatch scale follows the drawn width, e.g. w = 10 gives scale 1, so
                            // the hatch density is similar across sizes.
                            fig.FillMode = VDProLib5.VdConstFill.VdFillModeHatch;
                            ((VDProLib5.vdRect)fig).hatchScale = Math.Round(w / 10, 0);
                        }

                        P01 = new Double[] { P02[0] + w, P02[1] };
                        P00 = new Double[] { P02[0], P02[1] - distQuote };

                        // The width dimension lies distQuote below the rectangle. Its text is w /
                        // scalaDis, so it shows the real size (back to mm) rather than the scaled
                        // drawing length.
                        dim = blkTemp.AddDimAligned(P02, P01, P00);
                        dim.dimText = (w / scalaDis).ToString();
                        dim.StyleName = DimStyle2.StyleName;
                        dim.LayerName = Layer_quote;


                        P01 = new Double[] { P02[0], P02[1] + h };
                        P00 = new Double[] { P02[0] - distQuote, P02[1] };

                        // The height dimension lies distQuote left of the rectangle, and its text
                        // is likewise unscaled by dividing by scalaDis.
                        dim = blkTemp.AddDimAligned(P02, P01, P00);

                        dim.StyleName = DimStyle2.StyleName;
                        dim.LayerName = Layer_quote;
                        dim.dimText = (h / scalaDis).ToString();

                        // The text column starts at b + distQuote from the left edge, and its
                        // first line sits one text height below the rectangle's top.
                        P01 = new Double[] { P02[0] + b + distQuote, P02[1] + h - textH };
                        P00 = new Double[] { P01[0], P01[1] };

                        testo = t.nome;
                        fig = blkTemp.AddText(testo, P00, textH);
                        fig.LayerName = Layer_testi;
                        // Every text line moves the cursor down by 1.5 text heights.
                        P00[1] -= 1.5 * textH;

                        // The description is printed only when it is non-empty and differs from
                        // the name, so the same text is never written twice.
                        if (t.descrizione!="" && t.descrizione != t.nome)
                        {
                            testo = t.descrizione;
                            fig = blkTemp.AddText(testo, P00, textH);
                            fig.LayerName = Layer_testi;
                            P00[1] -= 1.5 * textH;
                        }

                        // The section text uses the raw t.b and t.h, so it is not swapped by
                        // RotSez.
                        testo = "sez. " + t.b.ToString() + "x" + t.h.ToString() + " [mm]";
                        fig = blkTemp.AddText(testo, P00, textH);
                        fig.LayerName = Layer_testi;
                        P00[1] -= 1.5 * textH;

                        testo = "legno " + t.legno.classe;
                        fig = blkTemp.AddText(testo, P00, textH);
                        fig.LayerName = Layer_testi;
                        P00[1] -= 1.5 * textH;

                        // spaziatura
                        P02[1] -= 3 * distQuote;
                    }
                }

                // aggiunta scala
                testo = "(scala 1:" + (1 / scalaDis).ToString() + ")";
                // The scale note goes at P02, after the last beam's spacing. Example: scalaDis
                // 0.05 gives "(scala 1:20)".
                fig = blkTemp.AddText(testo, P02, textH);
                fig.LayerName = Layer_testi;

                // aggiunta messaggio extra
                if (xMsgExtra != null)
                {
                    // impostazione punto base di partenza
                    P01 = new Double[] { P02[0] + distQuote, P02[1] - 3 * distQuote };
                    // The extra message block starts 3·distQuote below the scale note and
                    // distQuote to the right of it.
                    P00 = new Double[] { P01[0], P01[1] };

                    // Each child node of xMsgExtra becomes one text line. A style attribute of
                    // "H1" removes the indent and enlarges the text 1.5 times; any other or
                    // missing style keeps the default indent and height.
                    foreach (XmlNode t in xMsgExtra.ChildNodes)
                    {
                        var rX = distQuote;
                        var rH = textH;
                        var style = "";

                        if (t.Attributes.Count != 0 && t.Attributes.GetNamedItem("style") != null)
                        {
                            style = t.Attributes.GetNamedItem("style").Value;
                        }

                        if (style == "H1")
                        {
                            rX = 0;
                            rH *= 1.5;
                        }

                        testo = t.InnerText;
                        P00[0] = P01[0] + rX;
                        fig = blkTemp.AddText(testo, P00, rH);
                        fig.LayerName = Layer_testi;
                        // The line step is the line's own height plus half the base height.
                        // Example: textH 5 steps 7.5 for a normal line and 10 for an H1 line of
                        // height 7.5.
                        P00[1] -= rH + 0.5 * textH;
                    }
                }

                // inserimento blocco su Viewport selezionato                
                vdIns = blk.InsertBlock(P0, blkTemp.Name, 1, 1, 0);
                // Exploding the insert turns the temporary block's entities into direct entities
                // of blk, which is why blkTemp can be erased afterwards.
                vdIns.Explode(false);
                vdIns.Invalidate();

                blkTemp.Erase();

                res = (Double[])blk.GetBoundingBox();
            }

            // disegno profili costruzione e ridimensionamento colori
            layer_imposta("linee_costruzione");
            // The bounding box is read again outside the if, so the border is also computed when
            // no beams were passed.
            res = (Double[])blk.GetBoundingBox();
            Double d = 20;
            P00 = new Double[2] { res[0] - d, res[1] - d };
            P01 = new Double[2] { res[2] + d, res[3] + d };
            // The optional border has a 20-unit margin around everything drawn. It is added
            // between switching the layer to "linee_costruzione" and back to "0".
            if (bbordo) fig = blk.AddRect(P00, P01[0] - P00[0], P01[1] - P00[1]);
            layer_imposta("0");

            // PenWidth is applied to VD2's document entities, not to the VD control passed in.
            foreach (VDProLib5.vdFigure f in VD2.ActiveDocument.Entities)
            {
                f.PenWidth = PenWidth;

            }

            return blk;
        }

        /// <summary>
        /// Builds the connector table for one wall. Hold-down and tie-down sections are each drawn
        /// inside a try whose empty catch drops any exception, so a failing line silently skips the
        /// rest of that section and the method goes on. Rot is overwritten inside the connector
        /// loop, so the caller's value is not used there.
        /// </summary>
        VDProLib5.vdBlock disegna_tabella_componenti(ref clParete_PlatformFrame parete, Double Rot, ref AxVDProLib5.AxVDPro VD)
        {
            VDProLib5.vdBlock blk = null;
            VDProLib5.vdBlock blkTemp = null;
            VDProLib5.vdCircle Cir = null;
            VDProLib5.vdInsert vdIns = null;
            VDProLib5.vdText Txt = null;
            VDProLib5.vdRect Rect = null;
            VDProLib5.vdLine frLine = null;
            VDProLib5.vdDimension Dim = null;


            var dxf_text_H3_main = frmMain.Progetto.settings.dxf_text_H3_main;
            var dxf_text_H2_main = frmMain.Progetto.settings.dxf_text_H2_main;
            var dxf_text_H1_main = frmMain.Progetto.settings.dxf_text_H1_main;

            var dxf_text_H3_sec = frmMain.Progetto.settings.dxf_text_H3_sec;
            var dxf_text_H2_sec = frmMain.Progetto.settings.dxf_text_H2_sec;
            var dxf_text_H1_sec = frmMain.Progetto.settings.dxf_text_H1_sec;


            Double[] res;
            Double[] P00, P02, trPt, Pt;
            String testo;
            Double offsetX = 0;
            Double offsetY = 0;

            Double d;
            Double H0;

            Double DimV = 100;

            String blkName;

            // costruzione blocco temp contenente tabella
            res = new double[] { 0, 0, 0, 0, 0, 0 };
            P00 = new Double[] { 0, 0, 0 };
            P02 = new Double[] { 0, 0, 0 };
            Pt = new Double[] { 0, 0, 0 };
            testo = "";

            // The block name carries the wall number and floor, so each wall on each floor gets
            // its own table, and a rerun replaces the old one.
            blkName = "blk_tab_componenti_par_" + parete.numero.ToString() + "_p_" + parete.piano.ToString();
            blk = VD.ActiveDocument.Blocks.FindName(blkName);
            if (blk != null) VD.ActiveDocument.Blocks.RemoveItem(blk);
            blk = VD.ActiveDocument.Blocks.Add(blkName, P0);

            offsetX = 0;
            offsetY = 0;

            // H, t_dim and t_misc are the secondary H1, H2 and H3 heights, used for titles,
            // subtitles and body text.
            var H = dxf_text_H1_sec;
            var t_dim = dxf_text_H2_sec;
            var t_misc = dxf_text_H3_sec;

            // impostazione holddown
            if ((parete.posizione_H == 0) || (parete.Blocco_HoldDown.esiste == 1))
            {
                Double[] P001;
                P001 = new Double[2];
                Pt = new Double[2];

                // disegna holddown                
                disegna_angolare_Blk2D(ref parete.Blocco_HoldDown, ref VD, true, false, true, false);
                try
                {
                    blkTemp = VD.ActiveDocument.Blocks.FindName(parete.Blocco_HoldDown.angolare_blk2D_quotato);
                    if (blkTemp != null)
                    {
                        res = (Double[])blkTemp.GetBoundingBox();

                        // Shifting by the negated box corners places the block's left edge at x =
                        // 0 and its top t_misc below the title line at y = 0.
                        P001[0] = -res[0];
                        P001[1] = -res[3] - t_misc;
                        vdIns = blk.InsertBlock(P001, blkTemp.Name, 1, 1, 0);
                        vdIns.Invalidate();
                    }

                    // aggiunta titoli                    
                    trPt = new Double[2] { offsetX, offsetY };
                    Txt = blk.AddText("HOLDOWN", trPt, H);
                    Txt.LayerName = Layer_testi;

                    // aggiunta descrizione holddown
                    testo = parete.Blocco_HoldDown.descrizione;
                    // The description goes 3·t_misc below the inserted block's bottom (P001[1] +
                    // res[1]). Example: box y from -50 to 40 and t_misc 5 give P001[1] = -45, a
                    // block from -95 to -5, and text at -110.
                    trPt[1] = P001[1] + res[1] - 3 * t_misc;
                    Txt = blk.AddText(testo, trPt, t_misc);
                    Txt.LayerName = Layer_testi;

                    // numero holddown a seconda della tipologia
                    d = parete.Blocco_HoldDown.angolare_disposizione + 1;
                    testo = "n. " + (2 * d * parete.Arr_Lx.GetLength(0)).ToString() + " tot. (" + d.ToString() + " x connessione)";
                    trPt[1] = trPt[1] - 2 * t_misc;
                    Txt = blk.AddText(testo, trPt, t_misc);
                    Txt.LayerName = Layer_testi;

                    if (parete.Blocco_HoldDown.angolare_prescrizioni != "")
                    {
                        testo = parete.Blocco_HoldDown.angolare_prescrizioni;
                        trPt[1] = trPt[1] - 1.5 * t_misc;
                        Txt = blk.AddText(testo, trPt, t_misc);
                        Txt.LayerName = Layer_testi;
                    }

                    res = (Double[])blk.GetBoundingBox();

                    // impostazione tirafondo
                    offsetX = res[2] + DimV;
                    testo = "ANCORANTI";
                    trPt[0] = offsetX;
                    trPt[1] = offsetY;
                    Txt = blk.AddText(testo, trPt, t_dim);
                    Txt.LayerName = Layer_testi;

                    blkTemp = disegna_tirafondo_blk2D(parete.Blocco_HoldDown.Ancoraggio.tirafondo, ref VD, true);
                    if (blkTemp != null)
                    {
                        res = (Double[])blkTemp.GetBoundingBox();

                        // The anchor-rod block is placed with its left edge at the column x and
                        // its top 2·t_misc below the "ANCORANTI" title.
                        P001[0] = trPt[0] - res[0];
                        P001[1] = trPt[1] - res[3] - 2 * t_misc;
                        vdIns = blk.InsertBlock(P001, blkTemp.Name, 1, 1, 0);
                        vdIns.Invalidate();

                        Pt = new double[] { P001[0], P001[1] };
                        // aggiunta del tip (dado a avvitamento)
                        try
                        {
                            // The nut library block is scaled by the rod diameter on both axes and
                            // rotated by π. A failure here, such as a missing library block, is
                            // swallowed, so the washer and texts are still drawn.
                            vdIns = blk.InsertBlock(Pt, "libblk_dado_std_d1", parete.Blocco_HoldDown.Ancoraggio.tirafondo.d, parete.Blocco_HoldDown.Ancoraggio.tirafondo.d, Math.PI);
                            vdIns.Invalidate();
                            vdIns.LayerName = parete.Blocco_HoldDown.Ancoraggio.tirafondo.layername;
                        }
                        catch
                        {

                        }

                        // aggiunta rondella
                        if (parete.Blocco_HoldDown.Ancoraggio.tirafondo.rondella.esiste == 1)
                        {
                            // The washer is drawn as a rectangle dext wide and H tall, centred on
                            // the insertion x and directly below the insertion point.
                            Pt[0] = Pt[0] - parete.Blocco_HoldDown.Ancoraggio.tirafondo.rondella.dext / 2;
                            Pt[1] = Pt[1] - parete.Blocco_HoldDown.Ancoraggio.tirafondo.rondella.H;
                            Rect = blk.AddRect(Pt, parete.Blocco_HoldDown.Ancoraggio.tirafondo.rondella.dext, parete.Blocco_HoldDown.Ancoraggio.tirafondo.rondella.H);
                            Rect.LayerName = parete.Blocco_HoldDown.Ancoraggio.tirafondo.layername;
                        }
                    }


                    // The anchor type name is looked up by index; an index outside ancorante_tipi
                    // throws, and that ends the section through the outer catch.
                    testo = "ancorante " + parete.Blocco_HoldDown.Ancoraggio.tirafondo.ancorante_tipi[parete.Blocco_HoldDown.Ancoraggio.tirafondo.ancorante_tipo];
                    // The text column goes 2·t_misc right of the last box's right edge (the anchor
                    // block's box when one was drawn) and steps down 2·t_misc per line.
                    trPt[0] = trPt[0] + res[2] + 2 * t_misc;
                    trPt[1] = trPt[1] - 2 * t_misc;
                    Txt = blk.AddText(testo, trPt, t_misc);
                    Txt.LayerName = Layer_testi;

                    testo = parete.Blocco_HoldDown.Ancoraggio.tirafondo.descrizione;
                    trPt[1] = trPt[1] - 2 * t_misc;
                    Txt = blk.AddText(testo, trPt, t_misc);
                    Txt.LayerName = Layer_testi;

                    testo = "barra filettata/vite M" + parete.Blocco_HoldDown.Ancoraggio.tirafondo.d.ToString() + "x" + parete.Blocco_HoldDown.Ancoraggio.tirafondo.L.ToString();
                    trPt[1] = trPt[1] - 2 * t_misc;
                    Txt = blk.AddText(testo, trPt, t_misc);
                    Txt.LayerName = Layer_testi;

                    testo = "acciaio classe " + parete.Blocco_HoldDown.Ancoraggio.tirafondo.acciaio_classi[parete.Blocco_HoldDown.Ancoraggio.tirafondo.acciaio_classe];
                    trPt[1] = trPt[1] - 2 * t_misc;
                    Txt = blk.AddText(testo, trPt, t_misc);
                    Txt.LayerName = Layer_testi;

                    testo = "Prof. ancoraggio min : " + parete.Blocco_HoldDown.Ancoraggio.tirafondo.Leff_ancoraggio.ToString() + " mm";
                    trPt[1] = trPt[1] - 2 * t_misc;
                    Txt = blk.AddText(testo, trPt, t_misc);
                    Txt.LayerName = Layer_testi;

                    testo = "H min. supoporto cls : " + parete.Blocco_HoldDown.Ancoraggio.tirafondo.Hmin_cls.ToString() + " mm";
                    trPt[1] = trPt[1] - 2 * t_misc;
                    Txt = blk.AddText(testo, trPt, t_misc);
                    Txt.LayerName = Layer_testi;

                    // Tightening torque is printed only when it is positive.
                    if (parete.Blocco_HoldDown.Ancoraggio.tirafondo.Tserr > 0)
                    {
                        testo = "serraggio : " + parete.Blocco_HoldDown.Ancoraggio.tirafondo.Tserr.ToString() + " Nm";
                        trPt[1] = trPt[1] - 2 * t_misc;
                        Txt = blk.AddText(testo, trPt, t_misc);
                        Txt.LayerName = Layer_testi;
                    }
                }
                catch { }
            }

            // impostazione tiedown (e relative piastre e connettori) 
            if ((parete.posizione_H > 0) || (parete.piastra_tiedown.esiste == 1))
            {
                double[] P001;

                P001 = new Double[2];
                Pt = new Double[2];

                // disegna piastra                 
                try
                {
                    blkTemp = VD.ActiveDocument.Blocks.FindName(parete.piastra_tiedown.blk2D_name_front_quotata);
                    if (blkTemp != null)
                    {
                        res = (Double[])blkTemp.GetBoundingBox();

                        // Same placement as the hold-down block: the left edge at x = 0 and the
                        // top t_misc below y = 0.
                        P001[0] = -res[0];
                        P001[1] = -res[3] - t_misc;
                        vdIns = blk.InsertBlock(P001, blkTemp.Name, 1, 1, 0);
                        vdIns.Invalidate();
                    }

                    // aggiunta titoli                    
                    trPt = new Double[2] { offsetX, offsetY };
                    Txt = blk.AddText("TIE-DOWN", trPt, frmMain.Progetto.settings.dxf_text_H1_sec);
                    Txt.LayerName = Layer_testi;

                    res = (Double[])blk.GetBoundingBox();

                    // impostazione piastra tiedown (e relativi chiodi)
                    offsetX = res[2] + DimV;
                    trPt[0] = offsetX;
                    trPt[1] = offsetY;

                    testo = "PIASTRA FORATA";
                    Txt = blk.AddText(testo, trPt, frmMain.Progetto.settings.dxf_text_H2_sec);
                    Txt.LayerName = Layer_testi;

                    testo = parete.piastra_tiedown.descrizione;
                    trPt[1] = trPt[1] - 2 * t_misc;
                    Txt = blk.AddText(testo, trPt, t_misc);
                    Txt.LayerName = Layer_testi;

                    // Plate count wording: 1 or fewer keeps the default, more than 1 gives the
                    // count, and exactly 2 gets a wording that says one per side. Example: 3 gives
                    // "n. 3 piastre x connessione".
                    testo = "n. 1 piastra x connessione";
                    if (parete.piastra_tiedown.num_piastre > 1)
                        testo = "n. " + parete.piastra_tiedown.num_piastre.ToString() + " piastre x connessione";

                    if (parete.piastra_tiedown.num_piastre == 2)
                        testo = "n. 2 piastre per connessione (1 per lato)";

                    trPt[1] = trPt[1] - 2 * t_misc;
                    Txt = blk.AddText(testo, trPt, t_misc);
                    Txt.LayerName = Layer_testi;

                    trPt[1] = trPt[1] - 3 * t_misc;
                    testo = "CHIODATURA";
                    Txt = blk.AddText(testo, trPt, frmMain.Progetto.settings.dxf_text_H2_sec);
                    Txt.LayerName = Layer_testi;

                    testo = "tipo connettore : " + parete.connettore_tiedown.descrizione;
                    trPt[1] = trPt[1] - 2 * t_misc;
                    Txt = blk.AddText(testo, trPt, t_misc);
                    Txt.LayerName = Layer_testi;

                    testo = "chiodatura : n. " + parete.connettore_tiedown.numero_elementi.ToString() + " connettori per montante (sup. e infer.)";
                    trPt[1] = trPt[1] - 2 * t_misc;
                    Txt = blk.AddText(testo, trPt, t_misc);
                    Txt.LayerName = Layer_testi;
                }
                catch { }
            }

            // aggiunta connettori
            d = 100;
            // The current layer is switched to the hold-down connector's layer before the
            // connector drawings.
            layer_imposta(parete.connettore_holdown.layername);
            offsetX = d;

            // Connectors are collected in table order: hold-down when posizione_H is 0 or a
            // hold-down block exists, tie-down when posizione_H is 1 or a plate exists, and the
            // sliding connector when scorrimento_tipo_conn is 0.
            List<clConnettore> connettori = new List<clConnettore>();
            if ((parete.posizione_H == 0) || (parete.Blocco_HoldDown.esiste == 1))
                connettori.Add(parete.connettore_holdown);

            if ((parete.posizione_H == 1) || (parete.piastra_tiedown.esiste == 1))
                connettori.Add(parete.connettore_tiedown);

            if (parete.scorrimento_tipo_conn == 0)
                connettori.Add(parete.connettore_scorrimento);

            connettori = new List<clConnettore>();

            foreach (clConnettore cnt in connettori)
            {
                // Only connectors that exist and are flagged for printing in the connector table
                // get a drawing and a description.
                if ((cnt.stampa_tab_conn != 0) && (cnt.esiste != 0))
                {
                    // disegna linee di costruzione
                    layer_imposta("linee_costruzione");
                    res = (Double[])blk.GetBoundingBox();

                    // This local P0 hides the field P0. Each connector starts 30 above the current
                    // top of the block, so drawings stack upward.
                    double[] P0 = new double[] { 0, res[3] + 30 };
                    double[] P1 = new double[] { offsetX, P0[1] - 50 };

                    // Bolts (tipo 0) are raised further by the larger of twice the diameter and
                    // the washer's outer diameter (0 without a washer). Example: d = 12 with a 40
                    // washer raises by 40.
                    if (cnt.tipo == 0)
                        P0[1] += Math.Max(cnt.d * 2, cnt.rondella.esiste * cnt.rondella.dext);

                    // disegna connettore 2d  
                    double y = 0;
                    Rot = 0;
                    if (cnt.tipo != 2) Rot = 0;

                    if (VD.ActiveDocument.Blocks.FindName(cnt.blk2Dname) != null)
                    {

                        vdIns = blk.InsertBlock(P0, cnt.blk2Dname, 1, 1, Rot);
                        vdIns.Invalidate();
                        
                        // blk.Last is the insert just added. Its box is read before any rotation,
                        // so y and later positions use the unrotated extent.
                        Double[] res2 = (Double[])blk.Last.GetBoundingBox();

                        // An element wider than it is tall is turned by -90° about P0, so it is
                        // shown standing vertically.
                        if ((res2[3] - res2[1]) < (res2[2] - res2[0]))
                        {
                            vdIns.Rotate(P0, -Math.PI / 2);                                                        
                        }

                        y = res2[3];

                        // aggiunta rondella
                        if (cnt.rondella.esiste == 1)
                        {
                            // The washer is an outer rectangle of width dext centred on P0's x,
                            // with an inner rectangle of width dint inside it, both of height H.
                            Pt = new double[2] { P0[0], P0[1] };
                            Pt[0] = Pt[0] - cnt.rondella.dext * 0.5;
                            Pt[1] = Pt[1];

                            Rect = blk.AddRect(Pt, cnt.rondella.dext, cnt.rondella.H);
                            Rect.LayerName = cnt.layername;

                            Pt[0] += cnt.rondella.dext * 0.5 - cnt.rondella.dint * 0.5;
                            Rect = blk.AddRect(Pt, cnt.rondella.dint, cnt.rondella.H);
                            Rect.LayerName = cnt.layername;
                        }                        


                        // aggiunta bullone 
                        if (cnt.tipo == 0)
                        {
                            // The nut is placed L + 10 above Pt[1], plus the washer thickness only
                            // when a washer exists, because esiste is used as a 0/1 multiplier.
                            Pt = new double[2] { P0[0], Pt[1] + cnt.L + 10 + cnt.rondella.esiste * cnt.rondella.H };

                            try
                            {
                                vdIns = blk.InsertBlock(Pt, libblk_dado_std_d1_name, cnt.d, cnt.d, 0);
                                vdIns.Invalidate();
                            }
                            catch
                            {

                            }

                            // aggiunta rondella
                            if (cnt.rondella.esiste == 1)
                            {
                                Pt[0] = Pt[0] - cnt.rondella.dext * 0.5;
                                // The second washer is drawn just under the nut, with a 3-unit
                                // gap.
                                Pt[1] = Pt[1] - cnt.rondella.H - 3;

                                Rect = blk.AddRect(Pt, cnt.rondella.dext, cnt.rondella.H);
                                Rect.LayerName = cnt.layername;

                                Pt[0] += cnt.rondella.dext * 0.5 - cnt.rondella.dint * 0.5;
                                Rect = blk.AddRect(Pt, cnt.rondella.dint, cnt.rondella.H);
                                Rect.LayerName = cnt.layername;
                            }
                        }

                        if (VD.ActiveDocument.Blocks.FindName(cnt.blk2Dname_top) != null)
                        {
                            // The top view is inserted at the field origin this.P0 so its box can
                            // be measured, then moved so its top edge sits 10 below P0. Example:
                            // box top 25 and P0 y 130 place the insert's origin at y 95.
                            Pt = new double[2] { P0[0], P0[1] - 10 };

                            vdIns = blk.InsertBlock(this.P0, cnt.blk2Dname_top, 1, 1, 0);
                            Double[] res1 = (Double[])blk.Last.GetBoundingBox();

                            Pt[1] -= res1[3];
                            
                            vdIns.Move(this.P0, Pt);
                            vdIns.Invalidate();
                        }

                        // aggiunta quotatura 
                        trPt = new double[2] { P0[0], P0[1] + cnt.L };
                        // The length dimension runs from P0 up to P0 + L, offset to the right by
                        // 0.2·DimDist.
                        P1 = new double[2] { trPt[0] + 0.2 * DimDist, trPt[1] };

                        Dim = blk.AddDimAligned(P0, trPt, P1);
                        Dim.LayerName = Layer_quote;
                        Dim.StyleName = DimStyle2.StyleName;

                }
                else
                    {
                        // disegna solo rettangolo                                     
                        Rect = blk.AddRect(P0, cnt.d, cnt.L);
                        Rect.LayerName = cnt.layername;

                        // aggiunta asse
                        trPt = new double[2] { P0[0] + cnt.d / 2, P0[1] - 5 };
                        P1 = new double[2] { P0[0] + cnt.d / 2, P0[1] + cnt.L + 5 };
                        frLine = blk.AddLine(trPt, P1);
                        frLine.LayerName = cnt.layername;
                        frLine.PenStyle = VDProLib5.VdConstPen.VdPenPhantom;
                        frLine.LineTypeScale = 0.5 * linescale;

                        y = cnt.L;
                        Pt = new double[2] { P0[0], P0[1] + y + 10 };

                        // The top view goes 10 above the rectangle. Without a top block, a circle
                        // of radius d/2 is drawn instead, centred on the rectangle's axis.
                        if (VD.ActiveDocument.Blocks.FindName(cnt.blk2Dname_top) != null)
                        {
                            vdIns = blk.InsertBlock(Pt, cnt.blk2Dname_top, 1, 1, 0);
                            vdIns.Invalidate();
                        }
                        else
                        {                            
                            Pt[0] += +cnt.d / 2;
                            Cir = blk.AddCircle(Pt, cnt.d / 2);
                            Cir.LayerName = cnt.layername;                            
                        }


                        // aggiunta quotatura 
                        trPt = new double[2] { P0[0], P0[1] + cnt.L};
                        P1 = new double[2] { trPt[0] + 0.2 * DimDist, trPt[1] };

                        Dim = blk.AddDimAligned(P0, trPt, P1);
                        Dim.LayerName = Layer_quote;
                        Dim.StyleName = DimStyle2.StyleName;
                    }


                    res = (Double[])blk.GetBoundingBox();

                    // aggiunta descr. connettore
                    Pt[0] = offsetX;
                    Pt[1] = res[3] - 20;

                    d = 15;
                    H0 = 20;

                    // Line spacing is 1.5 × the H3 text height; this replaces the literal d and H0
                    // set just above.
                    d = dxf_text_H3_sec * 1.5;

                    testo = cnt.nome;
                    Txt = blk.AddText(testo, Pt, dxf_text_H3_sec);
                    Pt[1] = Pt[1] - d;

                    // This writes designazione into the connector's descrizione, so the change
                    // stays on the shared connector object after this method and the next
                    // comparison is against designazione.
                    cnt.descrizione = cnt.designazione;

                    if (cnt.nome != cnt.descrizione)
                    {
                        // The leading spaces indent the sub-lines under the connector name.
                        testo = "     " + cnt.descrizione;
                        Txt = blk.AddText(testo, Pt, dxf_text_H3_sec);
                        Pt[1] = Pt[1] - d;
                    }

                    if (cnt.descrizione_espl != "")
                    {
                        testo = "     " + cnt.descrizione_espl;
                        Txt = blk.AddText(testo, Pt, dxf_text_H3_sec);
                        Pt[1] = Pt[1] - d;
                    }


                    testo = "";
                    if ((cnt.tipo == 1) || (cnt.tipo == 3) || (cnt.tipo == 5))
                        testo = cnt.classi_acciaio[cnt.classe];

                    if ((cnt.tipo == 0) || (cnt.tipo == 2) || (cnt.tipo == 4))
                        testo = cnt.classi_bulloni[cnt.classe];

                    testo = "     classe acciaio " + cnt.classi_bulloni[cnt.classe];
                    Txt = blk.AddText(testo, Pt, dxf_text_H3_sec);
                    Pt[1] = Pt[1] - d;

                    // The quantity line combines the numeric count with its descriptive suffix
                    // string.
                    testo = "      q.ta :" + cnt.numero_elementi.ToString() + " " + cnt.numero_elementi_str;
                    Txt = blk.AddText(testo, Pt, dxf_text_H3_sec);
                    Pt[1] = Pt[1] - d;

                    if (cnt.tipo == 0)
                    {
                        // Only bolts (tipo 0) list a nut, sized by the diameter.
                        testo = "      dado M" + cnt.d.ToString();
                        Txt = blk.AddText(testo, Pt, dxf_text_H3_sec);
                        Pt[1] = Pt[1] - d;
                    }

                    if (cnt.rondella.esiste == 1)
                    {
                        testo = "      rondella " + cnt.rondella.dint.ToString() + " x " + cnt.rondella.dext.ToString() + " x " + cnt.rondella.H.ToString();
                        Txt = blk.AddText(testo, Pt, dxf_text_H3_sec);
                        Pt[1] = Pt[1] - d;
                    }

                }
            }

            // inserimento titolo unione
            H0 = 20;
            // The title is placed H0 to the right of the left edge and H0 above the top of
            // everything drawn, at twice the H3 height.
            res = (Double[])blk.GetBoundingBox();
            P00 = new Double[] { res[0] + H0, res[3] + H0 };
            testo = "Tabella connettori";
            Txt = blk.AddText(testo, P00, dxf_text_H3_sec * 2);


            // disegna bordo
            layer_imposta("linee_costruzione");
            // The border box is measured after the title, so the title falls inside the 20-unit
            // margin.
            res = (Double[])blk.GetBoundingBox();

            H0 = 20;
            P00 = new Double[2] { res[0] - H0, res[1] - H0 };
            P02 = new Double[2] { res[2] + H0, res[3] + H0 };

            Rect = blk.AddRect(P00, P02[0] - P00[0], P02[1] - P00[1]);


            // The layer is set back to "0" so later drawing doesn't stay on the construction
            // layer.
            layer_imposta("0");

            // As in the beam table, the pen width is applied to VD2's document rather than to VD.
            foreach (VDProLib5.vdFigure f in VD2.ActiveDocument.Entities)
            {
                f.PenWidth = PenWidth;

            }

            return blk;
        }

        #endregion
    }
}
