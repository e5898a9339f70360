/*
 * Builds table blocks in a vector-drawing document that describe the anchors, screw connectors and
 * timber members of a connection. Each method first deletes any block with its table name, then
 * adds it again empty and fills it. The anchor table draws each entry into a temporary block, and
 * the member table draws all beams into one. That temporary block is inserted at a computed point,
 * exploded into the table and erased. Text heights come from the static Progetto settings,
 * dimensions use DimStyle2's style, and every method ends by applying PenWidth to each entity of
 * VD2's active document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Layer name assigned to every dimension these table methods create.
        /// </summary>
        private string Layer_quote = "quote";
        /// <summary>
        /// Layer name assigned to the table texts; the anchor table title does not set a layer
        /// explicitly.
        /// </summary>
        private string Layer_testi = "testi";

        /// <summary>
        /// Multiplier for the anchor centreline's line-type scale (0.5 × linescale); left at its
        /// initial 0, that scale is 0.
        /// </summary>
        private double linescale = 0;
        /// <summary>
        /// Sets the sideways offset of the plain-rectangle length dimension as 0.2 × DimDist + 50;
        /// at its initial 0 the offset is 50.
        /// </summary>
        private double DimDist = 0;


        //----------------------------------
        //**********************************************
        //          PROGETTO
        //**********************************************
        public static clProgetto Progetto = new clProgetto();
        //**********************************************
        //                       DISEGNO
        //**********************************************
        VDProLib5.vdBlock disegna_tabella_ancoraggi(List<clBloccoAncoraggio> ListAncoraggi, List<clTirafondo> ListTirafondi, ref AxVDProLib5.AxVDPro VD)
        {

            //-----------------------------------------
            VDProLib5.vdBlock block = null, block2 = null, blockDettaglio;
            // Returns "blk_tabella_ancoraggi" with one entry per printable anchor group. Each
            // entry has a side view of the anchor (a detail block, or a d × L rectangle), its
            // dimensions, nut, washer, concrete hatching, the stack of plates, and a column of
            // text on the right. ListTirafondi only enters the emptiness count; the anchors drawn
            // are those reached through each group's tirafondo.
            VDProLib5.vdInsert insB;
            VDProLib5.vdText testo;
            VDProLib5.vdRect rett;
            VDProLib5.vdLine line;
            VDProLib5.vdDimension cota;
            VDProLib5.vdPolyline PLine;
            double[] M;
            string text = "";
            
            //---------------------------------------
            block = VD.ActiveDocument.Blocks.FindName("blk_tabella_ancoraggi");
            // Removing the old block before Blocks.Add frees the name, so a redraw replaces the
            // table instead of failing or duplicating it.
            if (block != null)
                VD.ActiveDocument.Blocks.RemoveItem(block);
            block = VD.ActiveDocument.Blocks.Add("blk_tabella_ancoraggi", P0);

            // Even with nothing to draw, the caller gets a valid, empty block.
            if (ListAncoraggi == null && ListTirafondi==null) return block;

            int num = 0;
            if (ListAncoraggi != null) num += ListAncoraggi.Count;
            if (ListTirafondi != null) num += ListTirafondi.Count;
            if (num == 0) return block;


            double[] P0b;
            double[] Pins;
            double[] Pfine;
            double[] Pa, Pc;
            double[] Psx, Pdx;
            double[] P1 = { 0, 0, 0 };
            double[] P2 = { 0, 0, 0 };
            double[] P3 = { 0, 0, 0 };
            double[] P4 = { 0, 0, 0 };
            double rotazione;
            double passo, dimTratto;
            clAstaCA asta;
            clTrave traveRif;
            clPiastra piastraRif;
            string[] righeNote;

            // H5 is the text line pitch, 1.5 × H2_sec; for example, H2_sec = 2.5 gives rows 3.75
            // apart.
            double H1 = Progetto.settings.dxf_text_H1_main;
            double H2 = Progetto.settings.dxf_text_H2_main;
            double H3 = Progetto.settings.dxf_text_H3_main;
            double H1_sec = Progetto.settings.dxf_text_H1_sec;
            double H2_sec = Progetto.settings.dxf_text_H2_sec;
            double H3_sec = Progetto.settings.dxf_text_H3_sec;
            double H4 = H2_sec;
            double H5 = H4 * 1.5;

            //-----------------------------------------
            //          disegno tabella ancoraggi

            int numero_tabella = 0;
            // A null list is treated as empty. Groups that are null, not marked for printing, or
            // without an anchor are skipped and do not advance numero_tabella.
            foreach (clBloccoAncoraggio ba in ListAncoraggi ?? new List<clBloccoAncoraggio>())
            {
                if (ba == null || ba.stampa == 0 || ba.tirafondo == null) continue;

                clTirafondo tf = ba.tirafondo;

                // The rounding is written back into the shared clTirafondo, so the rounded lengths
                // stay on the object and feed the dimensions and texts below.
                tf.L = Math.Round(tf.L);
                tf.Lsvett = Math.Round(tf.Lsvett);
                tf.Lnetta = Math.Round(tf.Lnetta);

                numero_tabella += 1;
                layer_imposta("0");
                P0b = new double[2];
                // The running number gives each entry's temporary block its own name; the block is
                // erased at the end of the iteration.
                block2 = VD.ActiveDocument.Blocks.Add("blk_anc_temp_" + numero_tabella.ToString(), P0);

                double totale_piastre = 0, spes;
                // The stack height adds absolute values because the sign of a thickness only picks
                // the layer later; for example, {10, -20} gives 30.
                foreach (double spess1 in tf.piastre_s)
                {
                    spes = spess1;
                    totale_piastre += Math.Abs(spes);
                }

                rotazione = 0;

                //disegno tirafondo
                disegna_tirafondo_blk2D(tf, ref VD, true);
                // Pins is the anchor head: the top of the plate stack above the origin.
                Pins = new double[] { P0b[0], P0b[1] + totale_piastre };

                // If a block named tf.blk2D_dettaglio exists, the anchor is drawn from it with
                // dimensions on both sides; otherwise a plain rectangle is used.
                if ((object)VD.ActiveDocument.Blocks.FindName(tf.blk2D_dettaglio) != null)
                {
                    blockDettaglio = VD.ActiveDocument.Blocks.FindName(tf.blk2D_dettaglio);
                    M = (double[])blockDettaglio.GetBoundingBox();
                    Pins = new double[2];
                    Pins[1] = P1[1] - 0 * tf.Leff_ancoraggio + totale_piastre;
                    insB = block2.InsertBlock(Pins, tf.blk2D_dettaglio, 1, 1, rotazione);
                    insB.Invalidate();
                    insB.LayerName = tf.layername;

                    // M is read as min x, min y, max x, max y, so P3 starts at the bottom of the
                    // detail. For type 0, P3 is set L − Lsvett below the head instead; for
                    // example, L = 200 and Lsvett = 50 put it 150 below Pins.
                    P3 = new double[] { Pins[0], Pins[1] + M[1] };
                    if (tf.ancoraggio_tipo == 0)
                    {
                        P3[1] = Pins[1] + tf.Lsvett - tf.L;
                    }
                    // The dimension line lies 20 + d/2 + 50 to the right of the axis; for example,
                    // d = 16 gives 78.
                    P4 = new double[] { P3[0] + 20 + tf.d / 2 + 50, P3[1] };
                    cota = block2.AddDimAligned(Pins, P3, P4);
                    cota.LayerName = Layer_quote;
                    cota.StyleName = DimStyle2.StyleName;

                    // For type 0, P2 = P3 + L, so this dimension spans the full length (200 in the
                    // example) and sits 50 further out than the first one.
                    if (tf.Lsvett > 0)
                    {
                        P2 = new double[] { Pins[0], Pins[1] + M[3] };
                        if (tf.ancoraggio_tipo == 0)
                        {
                            P2[1] = P3[1] + tf.L;
                        }
                        P4 = new double[] { P4[0] + 50, P4[1] };
                        cota = block2.AddDimAligned(P2, P3, P4);
                        cota.LayerName = Layer_quote;
                        cota.StyleName = DimStyle2.StyleName;
                    }

                    // For type 0 with an embedment depth, two dimensions go on the left: Leff from
                    // the tip up, and from that point to the head.
                    if (tf.Leff_ancoraggio > 0 && tf.ancoraggio_tipo == 0)
                    {
                        P2 = new double[] { P3[0], P3[1] + tf.Leff_ancoraggio };
                        P4 = new double[] { P3[0] - 20 - tf.d / 2 - 50, P3[1] };
                        cota = block2.AddDimAligned(P2, P3, P4);
                        cota.LayerName = Layer_quote;
                        cota.StyleName = DimStyle2.StyleName;
                        cota = block2.AddDimAligned(P2, Pins, P4);
                        cota.LayerName = Layer_quote;
                        cota.StyleName = DimStyle2.StyleName;
                    }
                }
                else
                {
                    // Fallback drawing: a d-wide, L-tall rectangle at Pins, a centreline at x =
                    // d/2 reaching 5 past both ends, and an L dimension from the origin.
                    rett = block2.AddRect(Pins, tf.d, tf.L);
                    rett.LayerName = tf.layername;
                    P3 = new double[] { P0b[0] + tf.d / 2, P0b[1] - 5 };
                    P4 = new double[] { P0b[0] + tf.d / 2, P0b[1] + tf.L + 5 };
                    line = block2.AddLine(P3, P4);
                    line.LayerName = tf.layername;
                    line.PenStyle = (VDProLib5.VdConstPen)102;
                    line.LineTypeScale = 0.5 * linescale;

                    P3 = new double[] { P0b[0], P0b[1] + tf.L };
                    P4 = new double[] { P3[0] + 0.2 * DimDist + 50, P3[1] };
                    cota = block2.AddDimAligned(P0b, P3, P4);
                    cota.LayerName = Layer_quote;
                    cota.StyleName = DimStyle2.StyleName;
                }

                // disegno dado e rondella
                P1 = new double[] { Pins[0], Pins[1] + tf.rondella.H * tf.rondella.esiste };
                // The library nut block is scaled by d in both axes and turned by PI. Any
                // exception is swallowed, so a failure only leaves the nut out and the table still
                // completes.
                try
                {
                    insB = block2.InsertBlock(P1, "libblk_dado_std_d1", tf.d, tf.d, PI);
                    insB.Invalidate();
                    insB.LayerName = tf.layername;
                }
                catch { }

                if (tf.rondella.esiste == 1)
                {
                    // The washer rectangle runs from the nut point down by H and is centred by
                    // dext/2, so it fills the gap between Pins and the nut.
                    P1[0] = P1[0] - tf.rondella.dext / 2;
                    P1[1] = P1[1] - tf.rondella.H;
                    rett = block2.AddRect(P1, tf.rondella.dext, tf.rondella.H);
                    rett.LayerName = tf.layername;
                }

                //──────────────────────────────────────────────────
                //      tratteggio supporto in cls
                //──────────────────────────────────────────────────
                asta = new clAstaCA();
                // The concrete edge sits 1 unit clear of the bar at the base of the plate stack.
                // Each of its four 50-long edges gets 45° ticks of length 10, every 10 units. The
                // break stops at offset 50, so each edge draws 6 of the at most 10 ticks.
                passo = 10;
                dimTratto = 10;

                // lato sinistro, orizzontale
                P0b = new double[] { -tf.d / 2 - 1, Pins[1] - totale_piastre };
                Pfine = new double[] { P0b[0] - 50, P0b[1] };
                line = block2.AddLine(P0b, Pfine);
                line.LayerName = asta.layername;
                for (int j = 0; j < 10; j++)
                {
                    Pa = new double[] { P0b[0] - j * passo, P0b[1] };
                    if (Pa[0] < Pfine[0]) break;
                    Pc = new double[] { Pa[0] - dimTratto, Pa[1] - dimTratto };
                    line = block2.AddLine(Pa, Pc);
                    line.LayerName = asta.layername;
                }

                // lato sinistro, verticale
                Pfine = new double[] { P0b[0], P0b[1] - 50 };
                line = block2.AddLine(P0b, Pfine);
                line.LayerName = asta.layername;
                for (int j = 0; j < 10; j++)
                {
                    Pa = new double[] { P0b[0], P0b[1] - j * passo };
                    if (Pa[1] < Pfine[1]) break;
                    Pc = new double[] { Pa[0] - dimTratto, Pa[1] - dimTratto };
                    line = block2.AddLine(Pa, Pc);
                    line.LayerName = asta.layername;
                }

                // lato destro, orizzontale
                P0b = new double[] { tf.d / 2 + 1, P0b[1] };
                Pfine = new double[] { P0b[0] + 50, P0b[1] };
                line = block2.AddLine(P0b, Pfine);
                line.LayerName = asta.layername;
                for (int j = 0; j < 10; j++)
                {
                    Pa = new double[] { P0b[0] + j * passo, P0b[1] };
                    if (Pa[0] > Pfine[0]) break;
                    Pc = new double[] { Pa[0] + dimTratto, Pa[1] - dimTratto };
                    line = block2.AddLine(Pa, Pc);
                    line.LayerName = asta.layername;
                }

                // lato destro, verticale
                Pfine = new double[] { P0b[0], P0b[1] - 50 };
                line = block2.AddLine(P0b, Pfine);
                line.LayerName = asta.layername;
                for (int j = 0; j < 10; j++)
                {
                    Pa = new double[] { P0b[0], P0b[1] - j * passo };
                    if (Pa[1] < Pfine[1]) break;
                    Pc = new double[] { Pa[0] + dimTratto, Pa[1] - dimTratto };
                    line = block2.AddLine(Pa, Pc);
                    line.LayerName = asta.layername;
                }

                //──────────────────────────────────────────────────
                //   piastre e spessori
                //──────────────────────────────────────────────────
                if (tf.piastre_s.Count > 0)
                {
                    // These fresh instances serve only to supply their layer names.
                    traveRif = new clTrave();
                    piastraRif = new clPiastra();
                    Psx = new double[] { -tf.d / 2 - 1, P0b[1] };
                    Pdx = new double[] { tf.d / 2 + 1, P0b[1] };
                    foreach (double spess1 in tf.piastre_s)
                    {
                        spes = spess1;
                        if (spes == 0) continue;

                        passo = 40;
                        P1 = new double[] { Psx[0] - passo, Psx[1] };
                        PLine = block2.AddPolyLine(P1);
                        PLine.AppendVertex(P1);
                        P1 = new double[] { P1[0] + passo, P1[1] };
                        PLine.AppendVertex(P1);
                        P1 = new double[] { P1[0], P1[1] + Math.Abs(spes) };
                        PLine.AppendVertex(P1);
                        P1 = new double[] { P1[0] - passo, P1[1] };
                        PLine.AppendVertex(P1);
                        PLine.Flag = default(VDProLib5.VdConstPlineFlag);
                        if (spes > 0) PLine.LayerName = piastraRif.layername;
                        if (spes < 0) PLine.LayerName = traveRif.layername;

                        // The right outline takes its height from Psx[1], because only Psx[1] is
                        // advanced through the stack.
                        P1 = new double[] { Pdx[0] + passo, Psx[1] };
                        PLine = block2.AddPolyLine(P1);
                        PLine.AppendVertex(P1);
                        P1 = new double[] { P1[0] - passo, P1[1] };
                        PLine.AppendVertex(P1);
                        P1 = new double[] { P1[0], P1[1] + Math.Abs(spes) };
                        PLine.AppendVertex(P1);
                        P1 = new double[] { P1[0] + passo, P1[1] };
                        PLine.AppendVertex(P1);
                        PLine.Flag = default(VDProLib5.VdConstPlineFlag);
                        if (spes > 0) PLine.LayerName = piastraRif.layername;
                        if (spes < 0) PLine.LayerName = traveRif.layername;

                        // Moving the base up by the absolute thickness makes the next element
                        // start on top of this one.
                        Psx[1] += Math.Abs(spes);
                    }
                }

                //──────────────────────────────────────────────────
                //      testi tabella ancoraggio
                //──────────────────────────────────────────────────
                M = (double[])block2.GetBoundingBox();
                P1[0] = M[2] + 20;
                P1[1] = M[3] - H4;

                // The type names are looked up by index in the anchor's arrays. Type 0 replaces
                // the heading with the fastener type, and type 4 appends the size, e.g. "
                // M16x200".
                text = tf.nome + " tipo " + tf.ancoraggio_tipi[tf.ancoraggio_tipo];
                if (tf.ancoraggio_tipo == 0)
                {
                    text = "ancorante " + tf.ancorante_tipi[tf.ancorante_tipo];
                }
                if(tf.ancoraggio_tipo == 4)
                {
                    text += " M"+ tf.d.ToString() + "x"+tf.L.ToString();
                }
                testo = block2.AddText(text, P1, H2_sec);
                testo.LayerName = Layer_testi;
                P1[1] = P1[1] - H5;

                if (tf.ancoraggio_tipo == 0 && tf.ancorante_descr != "")
                {
                    text = tf.ancorante_descr;
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;
                }

                if (tf.ancoraggio_tipo == 0 && tf.ancorante_produttore != "")
                {
                    text = "produttore : " + tf.ancorante_produttore;
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;
                }
                text = "";

                if (tf.ancoraggio_tipo == 0)
                {
                    text = "barra filettata/vite M" + tf.d.ToString() + "x" + tf.L.ToString();
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;
                }

                if (tf.ancoraggio_tipo == 2)//barra chimica
                {
                    text = "barra M" + tf.d.ToString() + "x" + tf.L.ToString();
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;
                }

                // The steel class is printed for every anchor type.
                text = " acciaio classe " + tf.acciaio_classi[tf.acciaio_classe];
                testo = block2.AddText(text, P1, H2_sec);
                testo.LayerName = Layer_testi;
                P1[1] = P1[1] - H5;

                if (tf.ancoraggio_tipo == 0)
                {
                    text = "prof. ancoraggio min : " + tf.Leff_ancoraggio.ToString() + " mm";
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;

                    if (tf.Hmin_cls>0)
                    {
                        text = "H min. supoporto cls : " + tf.Hmin_cls.ToString() + " mm";
                        testo = block2.AddText(text, P1, H2_sec);
                        testo.LayerName = Layer_testi;
                        P1[1] = P1[1] - H5;
                    }
                }

                // The tightening torque row appears only when a positive value is set.
                if (tf.Tserr > 0)
                {
                    text = "serraggio : " +tf.Tserr.ToString() + " Nm";
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;
                }

                if (tf.rondella.esiste == 1)
                {
                        text = "rondella "
                            + tf.rondella.dint.ToString() + " x "
                            + tf.rondella.dext.ToString() + " x "
                            + tf.rondella.H.ToString();
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;
                }

                // For type 2 with a collar wider than the bar, dint is overwritten with d + 1 on
                // the shared object before printing; for example, d = 16 gives 17.
                if (tf.ancoraggio_tipo == 2 && tf.rosetta.dext > tf.d)
                {
                    tf.rosetta.dint = tf.d + 1;
                    text = "rosetta " + tf.rosetta.dint + " x " + tf.rosetta.dext + " x " + tf.rosetta.H;
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;
                }

                if (tf.ancoraggio_tipo == 0)
                {
                    text = "Resistenze di progetto minime singolo ancor. : ";
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;

                    // The design resistances are rounded to 2 decimals only for display.
                    text = "  - Nrd,min : " + Math.Round(tf.ancorante_Nrd, 2) + " kN (traz.)";
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;

                    text = "  - Vrd,min : " + Math.Round(tf.ancorante_Vrd, 2) + " kN (taglio)";
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;
                }

                // For example, 8 anchors on a 2 × 2 grid with symmetries 1 + 1 read "num. ancor.:
                // 8 (2 x 2 x 2)".
                text = "num. ancor.: " 
                    + ba.tirafondi_numero.ToString() 
                    + " (" 
                    + ba.tirafondi_numero_X.ToString() + " x " 
                    + ba.tirafondi_numero_Y.ToString();
                if (ba.tirafondi_simmetria_X + ba.tirafondi_simmetria_Y > 0)
                {
                    text += " x " + (ba.tirafondi_simmetria_X+ ba.tirafondi_simmetria_Y).ToString();
                }
                text += ")";
                // With no symmetry and a total that is not the grid product, only the total is
                // shown; for example, 5 anchors on 2 × 2 give "num. ancor.: 5".
                if(ba.tirafondi_simmetria_X + ba.tirafondi_simmetria_Y == 0 && ba.tirafondi_numero != ba.tirafondi_numero_X*ba.tirafondi_numero_Y)
                {
                    text = "num. ancor.: " + ba.tirafondi_numero.ToString();
                }
                testo = block2.AddText(text, P1, H2_sec);
                testo.LayerName = Layer_testi;
                P1[1] = P1[1] - H5;

                // Types 4 and above get the cast-in-place installation row.
                if (tf.ancoraggio_tipo >= 4)
                {
                    text = "Installazione : barre gettate in opera nel cls";
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;
                }

                // An extra H5 gap comes before the NOTE heading, then each '\n'-separated line of
                // the note gets its own row.
                if (ba.note_2D != "")
                {
                    text = "NOTE: ";
                    P1[1] = P1[1] - H5;
                    testo = block2.AddText(text, P1, H2_sec);
                    testo.LayerName = Layer_testi;
                    P1[1] = P1[1] - H5;
                    righeNote = ba.note_2D.Split(new char[] { '\n' });
                    for (int ir = 0; ir < righeNote.Length; ir++)
                    {
                        testo = block2.AddText(righeNote[ir], P1, H2_sec);
                        testo.LayerName = Layer_testi;
                        P1[1] = P1[1] - H5;
                    }
                }

                //──────────────────────────────────────────────────
                //      inserimento nel blocco tabella
                //──────────────────────────────────────────────────
                M = (double[])block.GetBoundingBox();
                P1 = (double[])block2.GetBoundingBox();
                P0b = new double[2];
                P0b[1] = M[1] - 50 - P1[3];
                insB = block.InsertBlock(P0b, block2.Name, 1, 1, 0);
                insB.Explode(false);
                insB.Invalidate();
                block2.Erase();
            }

            //──────────────────────────────────────────────────
            //      titolo e bordo
            //──────────────────────────────────────────────────
            passo = 20;
            M = (double[])block.GetBoundingBox();
            P0b = new double[] { M[0] + passo, M[3] + passo };
            text = "Tabella ancoranti";
            testo = block.AddText(text, P0b, H1_sec);

            layer_imposta("linee_costruzione");
            // The bounding box is read again after the title so the border, with a 20 margin, also
            // encloses the title.
            M = (double[])block.GetBoundingBox();
            passo = 20;
            P0b = new double[] { M[0] - passo, M[1] - passo };
            Pfine = new double[] { M[2] + passo, M[3] + passo };
            rett = block.AddRect(P0b, Pfine[0] - P0b[0], Pfine[1] - P0b[1]);

            layer_imposta("0");

            // Pen widths are applied to VD2's entities, not to those of the VD document passed in.
            foreach (VDProLib5.vdFigure fig in VD2.ActiveDocument.Entities)
            {
                fig.PenWidth = PenWidth;
            }
            return block;
        }


        /// <summary>
        /// Draws side and top views of screw connectors into "blk_tabella_connettori". Only
        /// connectors marked for printing and existing, with tipo 2, vite_gambo 2 and a viteWT, are
        /// drawn, each placed 30 above the current top of the table.
        /// </summary>
        private VDProLib5.vdBlock disegna_tabella_connettori_WT(ref clUnione unione,double Rot, ref AxVDProLib5.AxVDPro VD)
        {
            VDProLib5.vdBlock block;
            VDProLib5.vdInsert insB;
            VDProLib5.vdText testo;

            //---------------------------------------
            double H1 = Progetto.settings.dxf_text_H1_main;
            double H2 = Progetto.settings.dxf_text_H2_main;
            double H3 = Progetto.settings.dxf_text_H3_main;
            double H1_sec = Progetto.settings.dxf_text_H1_sec;
            double H2_sec = Progetto.settings.dxf_text_H2_sec;
            double H3_sec = Progetto.settings.dxf_text_H3_sec;
            //---------------------------------------
            double[] M, BB, PM;
            double[] PT = new double[3];
            string text = "";
            //---------------------------------
            block = VD.ActiveDocument.Blocks.FindName("blk_tabella_connettori");
            if (block != null)
                VD.ActiveDocument.Blocks.RemoveItem(block);
            block = VD.ActiveDocument.Blocks.Add("blk_tabella_connettori", P0);

            // A connection without connectors returns the empty block.
            if (unione.bulloni.Count == 0) return block;



            int num = 0;
            // The product is non-zero only when both flags are non-zero, so num counts printable
            // existing connectors; with none, the block stays empty.
            foreach (clConnettore con in unione.bulloni)
            {
                num += con.stampa_tab_conn * con.esiste;
            }

            if (num == 0) return block;

            layer_imposta(unione.bulloni[0].layername);
            //───────────────────────────────────────────────
            //  disegno tabella connettori
            //───────────────────────────────────────────────
            foreach (clConnettore bullone in unione.bulloni)
            {
                if (bullone.stampa_tab_conn == 0 || bullone.esiste == 0) continue;
                // The view is drawn only for this one connector kind; all others are skipped
                // silently.
                if (bullone.tipo != 2 || bullone.vite_gambo != 2 || bullone.viteWT==null)continue;

                layer_imposta("linee_costruzione");
                M = (double[])block.GetBoundingBox();
                // PM is the insertion point of this connector: x = 0, 30 above the table's current
                // top.
                PM = new double[2];
                PM[1] = M[3] + 30;

                double teta = 0;

                if ((object)VD.ActiveDocument.Blocks.FindName(bullone.blk2Dname) != null)
                {

                    insB = block.InsertBlock(PM, bullone.blk2Dname, 1, 1, teta);
                    insB.Invalidate();
                    // block.Last is the insert just added, so BB is the extent of this connector's
                    // side view.
                    BB = (double[])block.Last.GetBoundingBox();

                    // A view wider than tall is turned −90° about PM so the screw stands upright.
                    if ((BB[3]- BB[1])< (BB[2] - BB[0]))
                    {
                        insB.Rotate(PM, -PI / 2);
                    }

                    // The description is created at P0, turned 90° so it reads along the screw,
                    // and moved by PT − P0. PT[0] grows by d + 2 × text height from whatever the
                    // previous connector left in it; PT[1] is 10 above PM.
                    text = bullone.viteWT.descrizione;
                    testo = block.AddText(text, P0, H2_sec);
                    testo.LayerName = Layer_testi;
                    testo.Rotate(P0, PI / 2);
                    PT[0] = PT[0] + bullone.d + 2 * testo.Height;
                    PT[1] = PM[1] + 10;
                    testo.Move(P0, PT);

                    // The top view is inserted at P0 and then moved by PT − P0. PT[1] is lowered
                    // by the view's own top, so the view hangs below PM[1] − 10, measured from P0.
                    if ((object)VD.ActiveDocument.Blocks.FindName(bullone.blk2Dname_top) != null)
                    {
                        PT = new double[] { PM[0], PM[1] - 10 };
                        insB = block.InsertBlock(P0, bullone.blk2Dname_top, 1, 1, 0);
                        BB = (double[])block.Last.GetBoundingBox();
                        PT[1] = PT[1] - BB[3];
                        insB.Move(P0, PT);
                        insB.Invalidate();
                    }
                }
            }

            layer_imposta("0");

            foreach (VDProLib5.vdFigure fig in VD2.ActiveDocument.Entities)
            {
                fig.PenWidth = PenWidth;
            }
            return block;
        }

        /// <summary>
        /// Builds a per-connection table named with unione.numero. It draws each beam's
        /// cross-section at scalaTravi, with dimensions labelled in real sizes and a text column
        /// beside it. The beams are stacked downward and the table gets an optional border.
        /// </summary>
        private VDProLib5.vdBlock disegna_tabella_componenti_unione
                        (ref clUnione unione, 
                        double Rot, 
                        List<clTrave> ListTravi, 
                        List<clConnettore> ListConnettori, 
                        List<clPiastra> ListPiastre, 
                        List<clBloccoAncoraggio> ListBlocchiAncoraggio, 
                        List<clTirafondo> ListTirafondi, 
                        double scalaTravi,
                        XmlNode xMsgExtra,
                        bool bbordo, 
                        ref AxVDProLib5.AxVDPro VD)
        {
            //-----------------------------------------
            VDProLib5.vdBlock block = null, bl;
            VDProLib5.vdInsert insB;
            VDProLib5.vdText testo;
            VDProLib5.vdRect rett;
            VDProLib5.vdDimension cota;
            double disp = 20;
            double H0 = 30;

            double[] M = new double[6];
            double L, H;
            string text = "";
            double[] Pbase = new double[3];

            //---------------------------------------
            string keyBLock = "blk_tab_comp_unione_par_" + unione.numero.ToString();

            block = VD.ActiveDocument.Blocks.FindName(keyBLock);
            if (block != null)
                VD.ActiveDocument.Blocks.RemoveItem(block);
            block = VD.ActiveDocument.Blocks.Add(keyBLock, P0);
            //-----------------------------------------
            //          TRAVI
            //-----------------------------------------
            if (ListTravi!=null && ListTravi.Count> 0)
            {
                // maxbase is the widest real beam width; every text column is placed at Pbase[0] +
                // maxbase + H0, so the columns line up.
                double maxbase = 0;
                foreach(clTrave trave in ListTravi)
                {
                    maxbase = Math.Max(trave.b,maxbase);
                }

                // All beams are drawn into this temporary block, which is exploded into the table
                // and erased afterwards.
                bl = VD.ActiveDocument.Blocks.Add("blktemp67", P0);

                Pbase = new double[3];
                foreach (clTrave trave in ListTravi)
                {
                    L = scalaTravi * trave.b;
                    H = scalaTravi * trave.h;


                    // Pbase is lowered before drawing, so each rectangle hangs below the current
                    // point, under the previous beam and its gap.
                    Pbase[1] -= H;
                    rett = bl.AddRect(Pbase, L, H);
                    rett.LayerName= trave.layername;
                    rett.FillMode = VDProLib5.VdConstFill.VdFilMod_Hatch;
                    // The hatch scale is the scaled width / 10, rounded; for example, scalaTravi
                    // 0.5 and b = 120 give L = 60 and a scale of 6.
                    rett.hatchScale = Math.Round(scalaTravi * trave.b / 10, 0);

                    double[] P1 = { Pbase[0] + L, Pbase[1] };
                    double[] P2 = { Pbase[0], Pbase[1] - H0 };
                    cota = bl.AddDimAligned(Pbase,P1,P2);
                    // dimText replaces the measured, scaled length with the real width; the
                    // dimension sits H0 = 30 below.
                    cota.dimText = trave.b.ToString();
                    cota.StyleName = DimStyle2.StyleName; ;
                    cota.LayerName = Layer_quote;

                    P1[0] = Pbase[0];
                    P1[1] = Pbase[1] + H;
                    P2[0] = Pbase[0] - H0;
                    P2[1] = Pbase[1];

                    // The height dimension sits 30 to the left and is labelled with the real h.
                    cota = bl.AddDimAligned(Pbase, P1, P2);
                    cota.StyleName = DimStyle2.StyleName;
                    cota.LayerName = Layer_quote; 
                    cota.dimText =  trave.h.ToString();

                    P1[0] = Pbase[0] + maxbase + H0;
                    // The first text row is disp below the rectangle's top; each row moves down
                    // 1.5 × disp = 30.
                    P1[1] = Pbase[1] + trave.h * scalaTravi - disp;

                    P2 = (double[])P1.Clone();   
                    text = trave.nome;
                    testo = bl.AddText(text,P2,disp);
                    testo.LayerName = Layer_testi;
                    P2[1] = P2[1] - 1.5 * disp;
                    // The description row is added only when it is non-empty and differs from the
                    // name.
                    if ( trave.descrizione != "" && trave.descrizione!=trave.nome)
                    {
                        text = trave.descrizione;
                        testo = bl.AddText(text,P2,disp);
                        testo.LayerName = Layer_testi;
                        P2[1] = P2[1] - 1.5 * disp;
                    }

                    text = "sez. " + trave.b + "x" + trave.h + " [mm]";
                    testo = bl.AddText(text,P2,disp);
                    testo.LayerName = Layer_testi;
                    P2[1] = P2[1] - 1.5 * disp;

                    text = "legno " + trave.legno.classe;
                    testo = bl.AddText(text,P2,disp);
                    testo.LayerName = Layer_testi;
                    P2[1] = P2[1] - 1.5 * disp;

                    // Each beam leaves a gap of 3 × H0 = 90 before the next one.
                    Pbase[1] -= 3 * H0;
                }

                // For example, scalaTravi = 0.05 prints "(scala 1:20)".
                text = "(scala 1:"+ (1/scalaTravi).ToString()+")";
                testo = bl.AddText(text,Pbase,disp);
                testo.LayerName = Layer_testi;
                // The temporary block is inserted at Pbase, the point reached below the last beam,
                // then exploded and erased.
                insB = block.InsertBlock(Pbase, bl.Name, 1, 1, 0);
                insB.Explode(false);
                insB.Invalidate();
                bl.Erase();

                M = (double[])block.GetBoundingBox();
            }
            //─────────────────────────────────────────────
            //      BORDO
            //─────────────────────────────────────────────
            layer_imposta("linee_costruzione");


            M = (double[])block.GetBoundingBox();
            L = 20;
            double[] p = { M[0] - L, M[1] - L };
            double[] Q = { M[2] + L, M[3] + L };

            // The border, with a 20 margin around the table's extent, is added only when bbordo is
            // true.
            if (bbordo)
                rett = block.AddRect(p, Q[0]-p[0], Q[1]-p[1]);

            layer_imposta("0");

            // As in the other tables, the pen width is applied to every entity of VD2's document.
            foreach (VDProLib5.vdFigure fig in VD2.ActiveDocument.Entities)
            {
                fig.PenWidth = PenWidth;
            }
            return block;
        }




    }
}
