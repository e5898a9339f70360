/*
 * Builds a CAD block holding the data table for one wall and returns it. Any previous table block
 * for the same wall and floor is removed, then a fresh block is filled column by column. The
 * columns, in order, are: panel and framing data with hatched section rectangles; the sliding
 * connection detail (either an angle bracket with its anchor, or a connector); an optional
 * beam-to-stud bracket sketch; the sorted stud position list; and the panel sizes followed by the
 * material take-off. Each new column starts at the right edge of the block's current bounding box
 * plus a fixed gap, so columns never overlap whatever their height. The drawing steps sit inside a
 * try with an empty catch, so a failure stops the remaining rows but the frame is still drawn and
 * the block still returned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VDProLib5;
using System.Security.Policy;
using AxVDProLib5;

namespace ixraVel
{
    public partial class frmMain
    {
        /// <summary>
        /// funzione che disegna la tabella dei dati di parete sul disegno della parete (2D)
        /// </summary>
        private vdBlock disegna_tabella_datiparete(ref clParete_PlatformFrame parete, double Rot, ref AxVDPro VD)
        {
            vdBlock blk, blk2; vdInsert ins; vdText txt;
            vdRect rect;
            vdLine line;
            int n;
            string descrizione = "";
            double R;
            double[] pt1, pt2, pt2s, pt;
            // Holds box coordinates reused many times. For GetBoundingBox results it is read as
            // [xmin, ymin, xmax, ymax]. For GetTextBox only the fourth value is read, and it is
            // used as a horizontal advance.
            double[] rettnew = { 0f, 0f, 0f, 0f };

            //rimuove blocco tabella dati parete
            blk = VD.ActiveDocument.Blocks.FindName("blk_tabella_datiparete_" + parete.numero.ToString() + "_" + parete.piano.ToString());
            if (blk != null)
            {
                VD.ActiveDocument.Blocks.RemoveItem(blk);
            }

            //blocco tabella dati parete
            blk = VD.ActiveDocument.Blocks.Add("blk_tabella_datiparete_" + parete.numero.ToString() + "_" + parete.piano.ToString(), P0);
            // The counter n is reused later for stud numbering and for the panel count.
            n = 0;

            double x0 = 0, y0 = 0;

            double y, x, h, z;

            // All spacing derives from the section text height h. For example, h = 10 gives a
            // column gap of 110, y = 20 (step under a heading and gap after a label) and z = 15
            // (row pitch).
            h = Progetto.settings.dxf_text_H3_sec;
            double spazio_cambio_colonna = 100 + h;
            y = 2 * h;
            z = 1.5 * h;

            // Any exception from here on skips the rest of the table silently. The frame and pen
            // widths after the catch still run on whatever was drawn.
            try
            {
                //quota di riferimento tabella
                pt2 = new double[]{ x0, y0 };

                //nome pannello
                txt = blk.AddText("DATI PARETE", pt2, Progetto.settings.dxf_text_H1_sec);
                txt.LayerName = Layer_testi;
                // The first column runs downward from the title. pt2 keeps the column's left edge,
                // and pt1 is a separate copy that moves along rows.
                pt2[1] = pt2[1] - y;
                pt1 = new double[]{ pt2[0], pt2[1] };

                //titolo tabella
                descrizione = "pannello :";
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;
                // The label's text box is read so the wood class can be written on the same row,
                // right after the label, separated by y.
                rettnew = (double[])txt.GetTextBox();
                pt1[0] = pt1[0] + rettnew[3] + y;

                descrizione = "classe " + parete.legno_pannello.classe;
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;

                //dimensioni
                pt1[1] = pt1[1] - z;
                // pt1 still carries the x shift from the class text. This row and the following
                // rows of this group are therefore indented to the class text's position, not back
                // at the column's left edge.
                descrizione = "dimensioni b x s = " + parete.b_max_pannello.ToString() + " x " + parete.s_pannello.ToString() + " mm";
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;

                //disposizione
                pt1[1] = pt1[1] - z;
                descrizione = "su un lato";
                // Only the value 1 means two-sided sheathing; any other value prints the one-side
                // text.
                if (parete.pannello_doppio == 1)
                {
                    descrizione = "su due lati";
                }
                descrizione = "disposizione : " + descrizione;
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;

                //chiodatura
                if (parete.chiodo.descrizione == "")
                {
                    // When the nail has no description, its designation is copied into it. Because
                    // parete is passed by ref, this change stays on the wall object after the
                    // call.
                    parete.chiodo.descrizione = parete.chiodo.designazione;
                }
                string descrizione2 = parete.chiodo.descrizione;
                // A non-empty explanatory description takes priority over the plain one for the
                // printed text.
                if (parete.chiodo.descrizione_espl != "")
                {
                    descrizione2 = parete.chiodo.descrizione_espl;
                }
                pt1[1] = pt1[1] - z;
                // The steel class text comes from indexing classi_acciaio with the nail's class
                // number.
                descrizione = "chiodatura : connettore " + descrizione2 + " - " + parete.chiodo.classi_acciaio[parete.chiodo.classe];
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;

                //passo chiodatura trasverasle
                pt1[1] = pt1[1] - z;
                descrizione = "     passo chiodatura su traversi : " + (parete.chiodo.dist_a1).ToString() + " mm";
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;

                //passo chiodatura verticale, su montanti di estremità
                pt1[1] = pt1[1] - z;
                // Vertical nail spacing is a ratio times the transverse spacing dist_a1, rounded
                // to whole millimetres. For example, a ratio of 2 and dist_a1 = 60 prints 120 mm.
                descrizione = "     passo chiodatura su montanti di bordo pannello : " + Math.Round(parete.r_passo_chiod_vertic_bordo * parete.chiodo.dist_a1, 0) + " mm";
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;

                //passo chiodatura verticale, su montanti centrali
                pt1[1] = pt1[1] - z;
                descrizione = "     passo chiodatura su montanti centrali : " + Math.Round(parete.r_passo_chiod_vertic * parete.chiodo.dist_a1, 0) + " mm";
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;

                //rettangolo montante
                pt2[1] = pt1[1] - z;
                // A new array starts the section sketches back at the column's left edge, one row
                // below the last text.
                pt1 = new double[]{ pt2[0], pt2[1] };
                // A negative height is passed so the rectangle hangs down from its insertion
                // point. It is b wide and h tall, drawn as a hatched section of the stud.
                rect = blk.AddRect(pt1, parete.montante.b, -parete.montante.h);
                rect.LayerName = parete.montante.layername;
                rect.FillMode = VdConstFill.VdFillModeHatch;
                // The hatch scale is the stud width divided by 10 and rounded. Every hatched
                // rectangle in this method, beams included, uses the stud width for this.
                rect.hatchScale = Math.Round(parete.montante.b / 10, 0); ;
                // Each label is placed z to the right of its rectangle and one text height lower,
                // so it sits beside the section.
                pt1[0] = pt1[0] + rect.Width + z;
                pt1[1] = pt1[1] - h;

                //nome montante
                descrizione = "montante " + parete.montante.b.ToString() + "x" + parete.montante.h.ToString() + " mm - " + parete.montante.legno.classe;
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;

                //montante unico giunzione tra 2 pannelli
                if (parete.montante_unico_b > 0)
                {
                    // The next section is stacked under the previous rectangle. It starts from
                    // that rectangle's insertion point and moves down by the stud height plus the
                    // gap z.
                    pt1 = (double[])rect.InsertionPoint;
                    pt1[1] = pt1[1] - parete.montante.h - z;
                    rect = blk.AddRect(pt1, parete.montante_unico_b, -parete.montante.h);
                    rect.LayerName = parete.montante.layername;
                    rect.FillMode = VdConstFill.VdFillModeHatch;
                    rect.hatchScale = Math.Round(parete.montante.b / 10, 0); ;
                    pt1[0] = pt1[0] + rect.Width + z;
                    pt1[1] = pt1[1] - h;

                    //nome montante unico
                    descrizione = "montante unico intermedio";
                    txt = blk.AddText(descrizione, pt1, h);
                    txt.LayerName = Layer_testi;
                    // Multi-line labels step down h + z per line, which is larger than the plain
                    // row pitch z.
                    pt1[1] = pt1[1] - h - z;

                    //nome montante unico , 2 riga
                    descrizione = "di giunzione pannelli";
                    txt = blk.AddText(descrizione, pt1, h);
                    txt.LayerName = Layer_testi;
                    pt1[1] = pt1[1] - h - z;

                    //dimensioni montante unico
                    descrizione = parete.montante_unico_b.ToString() + "x" + parete.montante.h.ToString() + " mm - " + parete.montante.legno.classe;
                    txt = blk.AddText(descrizione, pt1, h);
                    txt.LayerName = Layer_testi;
                }

                //montante tonificato di estremità, prima di un giunto di estremità
                if (parete.montante_lat_b > 0)
                {
                    //rettangoli
                    pt1 = (double[])rect.InsertionPoint;
                    // The end stud section is stacked under whichever rectangle was drawn last, so
                    // it follows the shared-stud section when both exist.
                    pt1[1] = pt1[1] - parete.montante.h - z;
                    rect = blk.AddRect(pt1, parete.montante_lat_b, -parete.montante.h);
                    rect.LayerName = parete.montante.layername;
                    rect.FillMode = VdConstFill.VdFillModeHatch;
                    rect.hatchScale = Math.Round(parete.montante.b / 10, 0); ;
                    pt1[0] = pt1[0] + rect.Width + z;
                    pt1[1] = pt1[1] - h;

                    //nome montante
                    descrizione = "montante di estremità ";
                    txt = blk.AddText(descrizione, pt1, h);
                    txt.LayerName = Layer_testi;
                    pt1[1] = pt1[1] - h - z;

                    //dimensioni montante di estremità
                    descrizione = parete.montante_lat_b.ToString() + "x" + parete.montante.h.ToString() + " mm - " + parete.montante.legno.classe;
                    txt = blk.AddText(descrizione, pt1, h);
                    txt.LayerName = Layer_testi;
                }

                //traverso                
                pt2[1] = pt1[1] - z + rect.Height;
                pt1 = new double[] { pt2[0], pt2[1] };
                // By default the beam section is drawn h wide and b tall. When Rz is 90 the two
                // dimensions are swapped so the sketch matches the rotated beam.
                rect = blk.AddRect(pt1, parete.trave.h, -parete.trave.b);
                if (parete.trave.Rz == 90)
                {
                    rect.Width = parete.trave.b;
                    rect.Height = -parete.trave.h;
                }
                rect.LayerName = parete.trave.layername;
                rect.FillMode = VdConstFill.VdFillModeHatch;
                rect.hatchScale = Math.Round(parete.montante.b / 10, 0);
                pt1[0] = pt1[0] + rect.Width + z;
                pt1[1] = pt1[1] - h;

                //nome traversi
                descrizione = "traversi " + parete.trave.b.ToString() + "x" + parete.trave.h.ToString() + " mm - " + parete.trave.legno.classe;
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;

                //rotazione traversi
                descrizione = "rotazione 90%%d - chiodatura pannello lato b (base)";
                if (parete.trave.Rz == 90)
                {
                    descrizione = "rotazione 0%%d - chiodatura pannello lato h (altezza)";
                }
                pt1[1] = pt1[1] - z;
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;

                //altezza capochiave
                if (parete.trave_0_h > 0 && parete.posizione_H == 0)
                {
                    // The first frame beam is drawn only on a ground-level wall (posizione_H 0)
                    // with a positive trave_0_h. Its section height is trave_0_h instead of the
                    // normal beam depth.
                    pt2[1] = pt1[1] - z + rect.Height;
                    pt1 = new double[] { pt2[0], pt2[1] };
                    rect = blk.AddRect(pt1, parete.trave.h, -parete.trave_0_h);
                    if (parete.trave.Rz == 90)
                    {
                        rect.Width = parete.trave.b;
                        rect.Height = -parete.trave_0_h;
                    }
                    rect.LayerName = parete.trave.layername;
                    rect.FillMode = VdConstFill.VdFillModeHatch;
                    rect.hatchScale = Math.Round(parete.montante.b / 10, 0); ;
                    pt1[0] = pt1[0] + rect.Width + z;
                    pt1[1] = pt1[1] - h;

                    //nome prima trave di telaio
                    descrizione = "prima trave di telaio " + parete.trave.b.ToString() + "x" + parete.trave_0_h.ToString() + " mm - " + parete.trave.legno.classe;
                    // When rotated, the printed size uses the beam's h instead of b as its first
                    // dimension, matching the swapped rectangle.
                    if (parete.trave.Rz == 90)
                    {
                        descrizione = "prima trave di telaio " + parete.trave.h.ToString() + "x" + parete.trave_0_h.ToString() + " mm - " + parete.trave.legno.classe;
                    }
                    txt = blk.AddText(descrizione, pt1, h);
                    txt.LayerName = Layer_testi;
                    descrizione = "rotazione 90%%d - chiodatura pannello lato b (base)";
                    if (parete.trave.Rz == 90)
                    {
                        descrizione = "rotazione 0%%d - chiodatura pannello lato h (altezza)";
                    }
                    pt1[1] = pt1[1] - z;
                    txt = blk.AddText(descrizione, pt1, h);
                    txt.LayerName = Layer_testi;
                }

                //altezza capochiave elevato
                if (parete.trave_0_h_elev > 0 && parete.posizione_H == 1)
                {
                    // This is the elevated-wall counterpart (posizione_H 1), using trave_0_h_elev.
                    // Since posizione_H selects between the two, at most one of these two blocks
                    // is drawn.
                    pt2[1] = pt1[1] - z + rect.Height;
                    pt1 = new double[] { pt2[0], pt2[1] };
                    rect = blk.AddRect(pt1, parete.trave.h, -parete.trave_0_h_elev);
                    if (parete.trave.Rz == 90)
                    {
                        rect.Width = parete.trave.b;
                        rect.Height = -parete.trave_0_h_elev;
                    }
                    rect.LayerName = parete.trave.layername;
                    rect.FillMode = VdConstFill.VdFillModeHatch;
                    rect.hatchScale = Math.Round(parete.montante.b / 10, 0); ;
                    pt1[0] = pt1[0] + rect.Width + z;
                    pt1[1] = pt1[1] - h;

                    //nome prima trave di telaio
                    descrizione = "prima trave di telaio " + parete.trave.b.ToString() + "x" + parete.trave_0_h_elev.ToString() + " mm - " + parete.trave.legno.classe;
                    if (parete.trave.Rz == 90)
                    {
                        descrizione = "prima trave di telaio " + parete.trave.h.ToString() + "x" + parete.trave_0_h_elev.ToString() + " mm - " + parete.trave.legno.classe;
                    }
                    txt = blk.AddText(descrizione, pt1, h);
                    txt.LayerName = Layer_testi;
                    descrizione = "rotazione 90%%d - chiodatura pannello lato b (base)";
                    if (parete.trave.Rz == 90)
                    {
                        descrizione = "rotazione 0%%d - chiodatura pannello lato h (altezza)";
                    }
                    pt1[1] = pt1[1] - z;
                    txt = blk.AddText(descrizione, pt1, h);
                    txt.LayerName = Layer_testi;
                }

                //banchina: pezzo radice
                if (parete.trave_banchina.esiste == 1 && parete.posizione_H == 0)
                {
                    // The sill root piece is listed only when it exists (esiste == 1) and the wall
                    // is at ground level.
                    pt2[1] = pt1[1] - z + rect.Height;
                    pt1 = new double[] { pt2[0], pt2[1] };
                    rect = blk.AddRect(pt1, parete.trave_banchina.b, -parete.trave_banchina.h);
                    rect.LayerName = parete.trave.layername;
                    rect.FillMode = VdConstFill.VdFillModeHatch;
                    rect.hatchScale = Math.Round(parete.montante.b / 10, 0); ;
                    pt1[0] = pt1[0] + rect.Width + z;
                    pt1[1] = pt1[1] - h;

                    //nome dormiente
                    descrizione = "dormiente radice " + Math.Min(parete.trave_banchina.b, parete.trave_banchina.h).ToString() + " x " + Math.Max(parete.trave_banchina.b, parete.trave_banchina.h).ToString();
                    // The description is appended in parentheses only when it is non-null and not
                    // blank.
                    if (parete.trave_banchina.descrizione != null)
                    {
                        if (parete.trave_banchina.descrizione.Trim() != "")
                        {
                            descrizione = descrizione + " (" + parete.trave_banchina.descrizione + ")";
                        }
                    }

                    descrizione = descrizione + " - " + parete.trave_banchina.legno.classe;
                    // This row drops one more z before writing, so its text sits lower relative to
                    // its rectangle than the other rows.
                    pt1[1] = pt1[1] - z;
                    txt = blk.AddText(descrizione, pt1, h);
                    txt.LayerName = Layer_testi;
                }

                //banchina: pezzi extra
                if (parete.trave_banchina.esiste == 1 && parete.posizione_H == 0 && parete.travi_banchina_extra.Count > 0)
                {
                    // j is incremented before use, so the first extra beam is numbered 2 and the
                    // root piece counts as number 1.
                    int j = 1;
                    foreach (clTrave tr in parete.travi_banchina_extra)
                    {
                        j++;
                        pt2[1] = pt1[1] - z + rect.Height;
                        pt1 = new double[] { pt2[0], pt2[1] };
                        // Each extra beam is drawn h wide and b tall below the previous one.
                        rect = blk.AddRect(pt1, tr.h, -tr.b);
                        rect.LayerName = parete.trave.layername;
                        rect.FillMode = VdConstFill.VdFillModeHatch;
                        rect.hatchScale = Math.Round(parete.montante.b / 10, 0); ;
                        pt1[0] = pt1[0] + rect.Width + z;
                        pt1[1] = pt1[1] - h;

                        //nome trave radice
                        descrizione = "trave radice n. " + j.ToString() + " " + Math.Min(tr.b, tr.h).ToString() + " x " + Math.Max(tr.b, tr.h).ToString();
                        if (tr.descrizione.Trim() != "")
                        {
                            descrizione = descrizione + " (" + tr.descrizione + ")";
                        }

                        descrizione = descrizione + " - " + tr.legno.classe;
                        txt = blk.AddText(descrizione, pt1, h);
                        txt.LayerName = Layer_testi;
                    }
                }

                //dormiente solaio
                if (parete.cordolo_solaio.esiste == 1)
                {
                    // The floor curb row uses its own b and h but is drawn on the main beam's
                    // layer.
                    pt2[1] = pt1[1] - z + rect.Height;
                    pt1 = new double[] { pt2[0], pt2[1] };
                    rect = blk.AddRect(pt1, parete.cordolo_solaio.b, -parete.cordolo_solaio.h);
                    rect.LayerName = parete.trave.layername;
                    rect.FillMode = VdConstFill.VdFillModeHatch;
                    rect.hatchScale = Math.Round(parete.montante.b / 10, 0); ;
                    pt1[0] = pt1[0] + rect.Width + z;
                    pt1[1] = pt1[1] - h;

                    //nome cordolo
                    descrizione = "trave/cordolo di solaio : " + parete.cordolo_solaio.b.ToString() + "x" + parete.cordolo_solaio.h.ToString() + " mm - " + parete.cordolo_solaio.legno.classe;
                    txt = blk.AddText(descrizione, pt1, h);
                    txt.LayerName = Layer_testi;
                }

                // The second column starts at the right edge of everything drawn so far plus the
                // column gap.
                rettnew = (double[])blk.GetBoundingBox();
                x = rettnew[2] + spazio_cambio_colonna;

                //contatti pannelli-montanti 
                if (parete.posizione_H == 0 && parete.scorrimento_tipo_conn > 0)
                {
                    // disegna matafora del connettore
                    descrizione = "(CS) ANGOLARE A SCORRIMENTO";
                    // The angle-bracket branch is used only for ground-level walls with a positive
                    // sliding connection type. Every other case falls to the connector branch.
                    pt2[0] = x;
                    pt2[1] = y0;
                    txt = blk.AddText(descrizione, pt2, h * 1.2);
                    txt.LayerName = Layer_testi;

                    // The call draws the bracket's 2D blocks. The dimensioned one is then looked
                    // up by the name stored in angolare_blk2D_quotato, and nothing more is drawn
                    // in this branch if it is missing.
                    clBloccoPiastre angl = struttura_platformframe.angolare_scorrimento;
                    disegna_angolare_Blk2D(ref angl, ref VD, true, false, true, false);
                    blk2 = VD.ActiveDocument.Blocks.FindName(angl.angolare_blk2D_quotato);
                    if (blk2 != null)
                    {
                        rettnew = (double[])blk2.GetBoundingBox();
                        pt2s = new double[2];
                        // This aligns the block's left edge with x and its top 2h below the
                        // heading. For example, a bounding box [-40, -200, 60, 30], pt2 = (500, 0)
                        // and h = 10 give pt2s = (540, -50). The block then spans x 500 to 600
                        // with its top at -20.
                        pt2s[0] = pt2[0] - rettnew[0];
                        pt2s[1] = pt2[1] - rettnew[3] - 2 * h;
                        ins = blk.InsertBlock(pt2s, blk2.Name, 1, 1, 0f);
                        ins.Invalidate();
                        // The insert is exploded so its entities join the table block directly.
                        ins.Explode(false);

                        clRondella rondellatf = angl.Ancoraggio.tirafondo.rondella;
                        clTirafondo tirafondo = angl.Ancoraggio.tirafondo;
                        clPiastra piastra = new clPiastra();

                        // The anchor bolt's 2D block is built here and inserted further down by
                        // name.
                        vdBlock blk1 = disegna_tirafondo_blk2D(tirafondo, ref VD, true);

                        //disegna tavola x connettore                    
                        descrizione = "angolare " + struttura_platformframe.angolare_scorrimento.descrizione;
                        pt2[0] = pt2s[0];
                        // The text list starts 2h below the bottom of the inserted bracket,
                        // because rettnew[1] is the bracket block's lowest y. Each following line
                        // steps down a further 2h.
                        pt2[1] = pt2s[1] - 2 * h + rettnew[1];
                        txt = blk.AddText(descrizione, pt2, h);
                        txt.LayerName = Layer_testi;
                        descrizione = "dim. (L1xL2xbxs) : " + struttura_platformframe.angolare_scorrimento.angolare_L1.ToString() + "x";
                        descrizione = descrizione + struttura_platformframe.angolare_scorrimento.angolare_L2.ToString() + "x";
                        descrizione = descrizione + struttura_platformframe.angolare_scorrimento.angolare_b.ToString() + "x";
                        descrizione = descrizione + struttura_platformframe.angolare_scorrimento.angolare_s.ToString() + " mm";
                        pt2[0] = pt2s[0];
                        pt2[1] = pt2[1] - 2 * h;
                        txt = blk.AddText(descrizione, pt2, h);
                        txt.LayerName = Layer_testi;
                        descrizione = "disposizione : su un lato";
                        if (struttura_platformframe.angolare_scorrimento.angolare_disposizione == 1)
                        {
                            descrizione = "disposizione : su 2 lati";
                        }
                        pt2[1] = pt2[1] - 2 * h;
                        txt = blk.AddText(descrizione, pt2, h);
                        txt.LayerName = Layer_testi;
                        descrizione = "connettori lato legno : ";
                        pt2[1] = pt2[1] - 2 * h;
                        txt = blk.AddText(descrizione, pt2, h);
                        txt.LayerName = Layer_testi;
                        descrizione = "  " + struttura_platformframe.angolare_scorrimento.angolare_connettori[struttura_platformframe.angolare_scorrimento.angolare_connettore];
                        pt2[1] = pt2[1] - 2 * h;
                        txt = blk.AddText(descrizione, pt2, h);
                        txt.LayerName = Layer_testi;
                        // The nail count is read at index angolare_chiodatura_totale * 2, so full
                        // nailing (1) reads index 2 and partial nailing (0) reads index 0.
                        descrizione = "  n. " + struttura_platformframe.angolare_scorrimento.angolare_connettori_numero[struttura_platformframe.angolare_scorrimento.angolare_chiodatura_totale * 2];
                        descrizione = descrizione + " x angolare (chiodatura ";
                        // A closing suffix is added only for the values 0 and 1.
                        if (struttura_platformframe.angolare_scorrimento.angolare_chiodatura_totale == 1)
                        {
                            descrizione = descrizione + "totale)";
                        }
                        if (struttura_platformframe.angolare_scorrimento.angolare_chiodatura_totale == 0)
                        {
                            descrizione = descrizione + "parziale)";
                        }
                        pt2[1] = pt2[1] - 2 * h;
                        txt = blk.AddText(descrizione, pt2, h);
                        txt.LayerName = Layer_testi;
                        descrizione = "ANCORAGGIO : ";
                        pt2[1] = pt2[1] - 2 * h;
                        txt = blk.AddText(descrizione, pt2, h);
                        txt.LayerName = Layer_testi;

                        //disegna tirafondi e rondelle
                        int j = 0;
                        // The loop body runs exactly once, for a single anchor.
                        for (j = 0; j < 1; j++)
                        {
                            // R is the washer diameter. It is zero when no washer exists,
                            // otherwise the explicit outer diameter. When dext is 0 it becomes
                            // auto times the bolt diameter, so esiste 1, auto 3 and d 16 give R =
                            // 48.
                            R = rondellatf.esiste * rondellatf.dext;
                            if (rondellatf.dext == 0)
                            {
                                R = rondellatf.esiste * rondellatf.auto * tirafondo.d;
                            }
                            pt1 = new double[2];
                            // The anchor is placed left of the current text line by the larger of
                            // the bolt and washer half-widths plus 50. For example, d = 16 and R =
                            // 48 give 74.
                            pt1[0] = pt2[0] - Math.Max(tirafondo.d / 2, R / 2) - 50;
                            pt1[1] = pt2[1];
                            ins = blk.InsertBlock(pt1, blk1.Name, 1, 1, 0f);
                            ins.Invalidate();
                            ins.Explode(false);

                            // A new array is lifted by the plate thickness s, so the nut and
                            // washer sit on top of the bracket plate.
                            pt1 = new double[] { pt1[0], pt1[1] + angl.angolare_s };
                            if (rondellatf.esiste == 1)
                            {
                                pt1[0] = pt1[0] - rondellatf.dext / 2;
                                pt1[1] = pt1[1] - rondellatf.H;
                                // The washer is a rectangle R wide and H tall whose top sits at
                                // the raised point.
                                rect = blk.AddRect(pt1, R, rondellatf.H);
                                rect.LayerName = tirafondo.layername;
                                // After a washer is drawn, the nut point switches to the bracket
                                // block's insertion point raised by s. Without a washer, the nut
                                // stays at the anchor's own x.
                                pt1 = new double[] { pt2s[0], pt2s[1] + angl.angolare_s };
                            }

                            //disegna solo dadi
                            try
                            {
                                double d_dado = angl.Ancoraggio.tirafondo.d;
                                // The library nut block is scaled by the bolt diameter in both
                                // axes and rotated by PI. Any exception here is swallowed so the
                                // table continues.
                                ins = blk.InsertBlock(pt1, "libblk_dado_std_d1", d_dado, d_dado, PI);
                                ins.Invalidate();
                                ins.LayerName = parete.tirafondo.layername;
                            }
                            catch { }
                        }

                        descrizione = "  n. " + struttura_platformframe.angolare_scorrimento.Ancoraggio.tirafondi_numero_X.ToString();
                        descrizione = descrizione + " " + struttura_platformframe.angolare_scorrimento.Ancoraggio.tirafondo.descrizione;
                        descrizione = descrizione + " x angolare";
                        pt2[1] = pt2[1] - 2 * h;
                        txt = blk.AddText(descrizione, pt2, h);
                        txt.LayerName = Layer_testi;
                        descrizione = "  prof. inf. min cls : " + struttura_platformframe.angolare_scorrimento.Ancoraggio.tirafondo.Hmin_cls.ToString() + " mm";
                        pt2[1] = pt2[1] - 2 * h;
                        txt = blk.AddText(descrizione, pt2, h);
                        txt.LayerName = Layer_testi;
                        // The format "0" prints the effective anchorage length with no decimals.
                        descrizione = "  Leff,min ancor. : " + struttura_platformframe.angolare_scorrimento.Ancoraggio.tirafondo.Leff_ancoraggio.ToString("0") + " mm";
                        pt2[1] = pt2[1] - 2 * h;
                        txt = blk.AddText(descrizione, pt2, h);
                        txt.LayerName = Layer_testi;
                    }
                }
                else
                {
                    // disegna matafora del connettore
                    descrizione = "(CS) CONNETTORE A SCORRIMENTO";
                    pt2[0] = x;
                    pt2[1] = y0;
                    txt = blk.AddText(descrizione, pt2, h * 1.2);
                    txt.LayerName = Layer_testi;
                    // The connector's 2D block is (re)drawn and then looked up by blk2Dname.
                    // Unlike the bracket, it is inserted without being exploded.
                    disegna_blk_connettore_2D(ref parete.connettore_scorrimento, true, ref VD);
                    blk2 = VD.ActiveDocument.Blocks.FindName(parete.connettore_scorrimento.blk2Dname);
                    if (blk2 != null)
                    {
                        rettnew = (double[])blk2.GetBoundingBox();
                        pt2s = new double[2];
                        pt2s[0] = pt2[0] - rettnew[0];
                        pt2s[1] = pt2[1] - rettnew[3] - 2 * h;
                        ins = blk.InsertBlock(pt2s, blk2.Name, 1, 1, 0f);
                        ins.Invalidate();

                        //tirafondo
                        pt1 = new double[2];
                        pt1[0] = pt2s[0];
                        pt1[1] = pt2s[1];

                        //disegna solo dadi
                        try
                        {
                            // The nut block is scaled by the connector diameter, with no rotation.
                            ins = blk.InsertBlock(pt1, "libblk_dado_std_d1", parete.connettore_scorrimento.d, parete.connettore_scorrimento.d, 0);
                            ins.Invalidate();
                            ins.LayerName = parete.tirafondo.layername;
                        }
                        catch { }

                        //rondella
                        if (parete.connettore_scorrimento.rondella.esiste == 1)
                        {
                            // When an automatic washer factor is set, the wall's anchor washer
                            // dext is overwritten with factor times bolt diameter. This change
                            // persists on parete.
                            if (parete.tirafondo.rondella.auto > 0)
                            {
                                parete.tirafondo.rondella.dext = parete.tirafondo.rondella.auto * parete.tirafondo.d;
                            }
                            // The washer is offset left by half the anchor washer's dext and down
                            // by its H. The rectangle size itself comes from the connector's own
                            // washer.
                            pt1[0] = pt1[0] - parete.tirafondo.rondella.dext / 2;
                            pt1[1] = pt1[1] - parete.tirafondo.rondella.H;
                            rect = blk.AddRect(pt1, parete.connettore_scorrimento.rondella.dext, parete.connettore_scorrimento.rondella.H);
                            rect.LayerName = parete.tirafondo.layername;
                        }
                    }

                    //disegna tavola x connettore                    
                    descrizione = parete.connettore_scorrimento.designazione;
                    // The connector text column begins to the right of the connector sketch, at x
                    // plus the block's right bounding-box value plus 2h.
                    pt2[0] = pt2[0] + rettnew[2] + 2 * h;
                    pt2[1] = pt2[1] - 2 * h;
                    txt = blk.AddText(descrizione, pt2, h);
                    txt.LayerName = Layer_testi;
                    // The bolt steel class text comes from indexing classi_bulloni with the
                    // connector's class number.
                    descrizione = "acciaio classe " + parete.connettore_scorrimento.classi_bulloni[parete.connettore_scorrimento.classe];
                    pt2[1] = pt2[1] - 2 * h;
                    txt = blk.AddText(descrizione, pt2, h);
                    txt.LayerName = Layer_testi;
                    descrizione = "numero minimo per tratto/maschio parete : ";
                    // One count is printed per wall segment, joined by " - ". For example, counts
                    // [3, 4] with minima [4, 2] print 4 - 4.
                    for (int i = 0; i < parete.connettore_scorrimento_num_min.Length; i++)
                    {
                        if (i > 0)
                        {
                            descrizione = descrizione + " - ";
                        }
                        if (parete.posizione_H == 0 && parete.trave_banchina.esiste == 1)
                        {
                            // For a ground-level wall with a sill, the count comes instead from
                            // the first element of each segment's list in the XLam root-beam data.
                            descrizione = descrizione + parete.XLam.connscorr_radice_ca.ListElementi_x_tratto[i][0];
                        }
                        else
                        {
                            descrizione = descrizione + Math.Max(parete.connettore_scorrimento_num[i], parete.connettore_scorrimento_num_min[i]).ToString();
                        }
                    }
                    pt2[1] = pt2[1] - 2 * h;
                    txt = blk.AddText(descrizione, pt2, h);
                    txt.LayerName = Layer_testi;
                }

                //angolare trave-montante
                if (parete.angolare_PF_trave_montante != null)
                {
                    if (parete.angolare_PF_trave_montante.esiste != 0 && parete.angolare_PF_trave_montante.angolare == 1)
                    {
                        // A temporary block is assembled here, inserted into the table, exploded,
                        // then erased.
                        vdBlock bl2 = VD.ActiveDocument.Blocks.Add("blktempTM", P0);
                        clBloccoPiastre piastra = parete.angolare_PF_trave_montante;
                        disegna_angolare_Blk2D(ref piastra, ref VD, true, false, true, false);
                        blk2 = VD.ActiveDocument.Blocks.FindName(piastra.angolare_blk2D_quotato);

                        double L2, hc;
                        // L2 is the depth of the beam under the stud. It matches the beam printed
                        // above: the normal depth, or the first frame beam for the wall's level.
                        L2 = parete.trave.h;
                        if (parete.trave_0_h > 0 && parete.posizione_H == 0)
                        {
                            L2 = parete.trave_0_h;
                        }
                        if (parete.trave_0_h_elev > 0 && parete.posizione_H == 1)
                        {
                            L2 = parete.trave_0_h_elev;
                        }
                        // The sketched beam is as wide as the stud plus the bracket's two L2 legs
                        // plus 100. For example, b = 100 and L2 = 90 give 380.
                        hc = parete.montante.b + 2 * piastra.angolare_L2;
                        hc = hc + 100;

                        pt1 = new double[2];
                        // The beam rectangle is centred on x = 0 and spans y from -L2 to 0. The
                        // stud is centred on it and rises from 0 by the bracket leg plus 100.
                        pt1[0] = -hc / 2;
                        pt1[1] = -L2;
                        double[] rectc;
                        rect = bl2.AddRect(pt1, hc, L2);
                        rect.LayerName = parete.trave.layername;
                        pt1[0] = -parete.montante.b / 2;
                        pt1[1] = pt1[1] + L2;
                        rect = bl2.AddRect(pt1, parete.montante.b, piastra.angolare_L2 + 100);
                        rect.LayerName = parete.montante.layername;

                        //inserisce a destra
                        pt1[0] = pt1[0] + parete.montante.b;
                        pt = pt1;
                        blk2 = VD.ActiveDocument.Blocks.FindName(piastra.angolare_blk2D_lat);
                        if (blk2 != null)
                        {
                            ins = bl2.InsertBlock(pt, blk2.Name, 1, 1, 0f);
                            ins.Invalidate();
                            ins.Explode(false);
                            // For two-sided brackets, a second copy is rotated by PI about the Y
                            // axis. This flips x around the stud's centre line, so the copy lands
                            // on the left face.
                            if (piastra.angolare_disposizione == 1)
                            {
                                ins = bl2.InsertBlock(pt, blk2.Name, 1, 1, 0f);
                                vdmatrix trafoV88 = (vdmatrix)VD1.CreateInstance(VdConstObjectType.VdObjMatrix);
                                trafoV88.Init();
                                trafoV88.RotateY(PI);
                                ins.Transformby(trafoV88);
                                ins.Invalidate();
                                ins.Explode(false);
                            }
                        }

                        //inserisce nel blocco principale
                        rectc = (double[])bl2.GetBoundingBox();
                        pt = new double[2];
                        // The sketch's left edge is aligned with the column x, at y = ymin - ymax
                        // + 50. For example, a box [-190, -120, 190, 190] is inserted at (x + 190,
                        // -260).
                        pt[0] = x - rectc[0];
                        pt[1] = rectc[1] - rectc[3] + 50;
                        ins = blk.InsertBlock(pt, bl2.Name, 1, 1, 0f);
                        ins.Invalidate();
                        ins.Explode(false);
                        // The temporary block is erased once its exploded copy is in the table.
                        bl2.Erase();
                    }
                }

                // The stud table column starts to the right of everything drawn so far.
                rettnew = (double[])blk.GetBoundingBox();
                x = rettnew[2] + spazio_cambio_colonna;

                //="DATI TECNICI MONTANTI
                descrizione = "TABELLA DATI MONTANTI";
                pt2 = new double[] { x, y0 };
                txt = blk.AddText(descrizione, pt2, h * 1.2);
                txt.LayerName = Layer_testi;

                //disegna quote montanti
                descrizione = "prog. x Lun.(+ L. extra sup) [cm]";
                pt1 = new double[2];
                pt1[0] = pt2[0] + 50;
                pt1[1] = pt2[1] - 2 * h;
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;
                pt1[1] = pt1[1] - 1.5 * h;
                //testo montanti
                //ordina montanti
                List<double[]> PosMontanti = new List<double[]>();
                foreach (double[] coord in parete.PosMontanti)
                {
                    // Only values 0, 2 and 6 of each stud entry are kept and printed. They are
                    // sorted on the first kept value before numbering.
                    PosMontanti.Add(new double[]{ coord[0], coord[2], coord[6] });
                }
                clFunctionsGen.func_ordina_List_array_double(PosMontanti, 0, true);
                n = 1;
                foreach (double[] vett_montante in PosMontanti)
                {
                    pt1[1] = pt1[1] - 1.5 * h;
                    // Numbers below 10 get a trailing space so single- and double-digit rows
                    // align.
                    descrizione = n.ToString("0");
                    if (n < 10)
                    {
                        descrizione = descrizione + " ";
                    }
                    // Values are converted from mm to cm with one decimal. For example, [1250,
                    // 2700, 300] prints 125 x 270 (30) cm. The bracketed extra appears only when
                    // the third value is positive.
                    descrizione = descrizione + " : " + Math.Round(vett_montante[0] / 10, 1).ToString() + " x " + Math.Round(vett_montante[1] / 10, 1).ToString();
                    if (vett_montante[2] > 0)
                    {
                        descrizione = descrizione + " (" + Math.Round(vett_montante[2] / 10, 1).ToString() + ")";
                    }
                    descrizione = descrizione + " cm";
                    txt = blk.AddText(descrizione, pt1, h);
                    txt.LayerName = Layer_testi;
                    n = n + 1;
                }
                // A separator line runs halfway into the gap left of this column, from the top
                // down to 50 below the last stud row.
                pt2[0] = x - spazio_cambio_colonna / 2;
                pt2[1] = y0;
                pt = new double[2];
                pt[0] = pt2[0];
                pt[1] = pt1[1] - 50;
                line = blk.AddLine(pt2, pt);
                line.LayerName = Layer_linee_costruzione;

                //disegna quote pannelli
                rettnew = (double[])blk.GetBoundingBox();
                x = rettnew[2] + spazio_cambio_colonna;
                //="DATI TECNICI PANNELLI
                descrizione = "TABELLA DIMENSIONI PANNELLI";
                pt2 = new double[] { x, y0 };
                txt = blk.AddText(descrizione, pt2, h * 1.2);
                txt.LayerName = Layer_testi;
                n = parete.Punti_pannello.Count;
                // The total is the panel count times (1 + pannello_doppio). For example, 5 panels
                // on two sides print 10 (5x2).
                descrizione = "numero pannelli tot : " + (n * (1 + parete.pannello_doppio)).ToString();
                if (parete.pannello_doppio == 1)
                {
                    descrizione = descrizione + " (" + n.ToString() + "x2)";
                }
                pt1 = new double[2];
                pt1[0] = pt2[0] + 50;
                pt1[1] = pt2[1] - 2 * h;
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;

                //scrive i pannelli
                descrizione = "pos/progress. : b x h [mm] (num. pannelli)";
                pt1[1] = pt1[1] - 1.5 * h;
                txt = blk.AddText(descrizione, pt1, h);
                txt.LayerName = Layer_testi;
                pt1[0] = pt1[0] + 20;
                pt1[1] = pt1[1] - 1.2 * h;
                int k = 0;
                foreach (List<double[]> vet_punti_pannello in parete.Punti_pannello)
                {
                    k = k + 1;
                    pt1[1] = pt1[1] - 1.5 * h;
                    descrizione = k.ToString("0");
                    if (k < 10)
                    {
                        descrizione = descrizione + " ";
                    }
                    // Panels with fewer than three points still advance the number and the row,
                    // but print nothing.
                    if (vet_punti_pannello.Count >= 3)
                    {
                        // Here rettnew is reused in a different order, [minX, maxX, minY, maxY],
                        // built by scanning every panel point.
                        rettnew = new double[] { vet_punti_pannello[0][0], vet_punti_pannello[0][0], vet_punti_pannello[0][1], vet_punti_pannello[0][1] };
                        foreach (double[] c in vet_punti_pannello)
                        {
                            rettnew[0] = Math.Min(rettnew[0], c[0]);
                            rettnew[1] = Math.Max(rettnew[1], c[0]);
                            rettnew[2] = Math.Min(rettnew[2], c[1]);
                            rettnew[3] = Math.Max(rettnew[3], c[1]);
                        }
                        double bb = rettnew[1] - rettnew[0];
                        double hh = rettnew[3] - rettnew[2];
                        // Each row prints the panel's minimum x in mm, then width x height rounded
                        // to whole mm. For example, a 1250 by 2800 panel starting at 0 prints 1 /
                        // 0 : 1250 x 2800.
                        descrizione = descrizione + "/ " + Math.Round(rettnew[0] / 1, 1).ToString();
                        descrizione = descrizione + " : " + Math.Round(bb, 1).ToString("0") + " x " + Math.Round(hh, 1).ToString("0");
                        if (parete.pannello_doppio == 1)
                        {
                            descrizione = descrizione + " (x2)";
                        }
                        txt = blk.AddText(descrizione, pt1, h);
                        txt.LayerName = Layer_testi;

                    }
                }
                // A short vertical line is drawn at the column's x, from 2h to 50 below the last
                // panel row.
                pt2[1] = pt1[1] - 2 * h;
                pt = new double[2];
                pt[0] = pt2[0];
                pt[1] = pt1[1] - 50;
                line = blk.AddLine(pt2, pt);
                line.LayerName = Layer_linee_costruzione;

                //disegna dati di computo materiali
                descrizione = "COMPUTO MATERIALI";
                pt1 = new double[2];
                pt1[0] = pt2[0];
                // The take-off heading starts 3h below that line's lower end, in the same column.
                pt1[1] = pt[1] - 3 * h;
                txt = blk.AddText(descrizione, pt1, h * 1.2);
                pt1[0] = pt1[0] + 50;
                pt1[1] = pt1[1] - 2 * h;
                txt.LayerName = Layer_testi;
                foreach(clcomputo_voce voce in parete.computo.List_voci){
                    descrizione = voce.descrizione;
                    // An item is skipped only when it is the shared-studs entry and both the
                    // shared stud width and its total quantity are zero.
                    if (descrizione != "montanti unici" || parete.montante_unico_b != 0 || voce.qta_tot != 0)
                    {
                        if (voce.descr_2 != "")
                        {
                            descrizione = descrizione + " (" + voce.descr_2 + ")";
                        }
                        // Quantities in mm are shown in metres with two decimals, so 12340 prints
                        // 12.34 m (tot). Other units print as stored.
                        if (voce.UM == "mm")
                        {
                            descrizione = descrizione + "  :  " + Math.Round(voce.qta_tot / 1000, 2).ToString() + " m (tot)";
                        }
                        else
                        {
                            descrizione = descrizione + "  :  " + Math.Round(voce.qta_tot, 2).ToString() + " " + voce.UM + " (tot)";
                        }
                        txt = blk.AddText(descrizione, pt1, h);
                        txt.LayerName = Layer_testi;
                        pt1[1] = pt1[1] - 1.5 * h;
                    }
                }
                rettnew = (double[])blk.GetBoundingBox();
                x = rettnew[2] + spazio_cambio_colonna;
            }
            catch { }

            // The frame is drawn on the construction-lines layer, and the current layer is reset
            // to "0" afterwards.
            layer_imposta("linee_costruzione");
            rettnew = (double[])blk.GetBoundingBox();
            // The frame extends 50 beyond the content on the left, right and top, and 30 below.
            // The top also gets one H2 text height. For example, a box [0, -900, 2000, 40] with H2
            // = 25 gives corners (-50, -930) and (2050, 115).
            R = 50;
            double spezzdx = 30;
            pt1 = new double[2];
            pt1[0] = rettnew[0] - R;
            pt1[1] = rettnew[1] - spezzdx;
            pt2 = new double[2];
            pt2[0] = rettnew[2] + R;
            pt2[1] = rettnew[3] + R + Progetto.settings.dxf_text_H2_sec;
            rect = blk.AddRect(pt1, pt2[0] - pt1[0], pt2[1] - pt1[1]);

            layer_imposta("0");
            // The pen width is applied to every entity of VD2's active document, not only to this
            // block.
            foreach(vdFigure figgg in VD2.ActiveDocument.Entities)
            {
                figgg.PenWidth = PenWidth;
            }

            // The finished block is returned to the caller; this method itself does not insert it
            // anywhere.
            return blk;
        }
    }
}
