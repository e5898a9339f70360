/*
 * Builds, in the VectorDraw document, a named block that holds a drawn data table for one
 * platform-frame wall. The table has panel and nailing data with hatched member sections, a
 * sliding-connection detail, an optional beam-stud bracket detail, a numbered stud list, a
 * panel-size list and a material take-off. Columns run left to right: after each column the
 * block's bounding box is read, and the next column starts larg_tabella past its right edge. Rows
 * inside a column step downward in multiples of the text height settings.dxf_text_H3_sec. Detail
 * drawings are built in temporary blocks, inserted into the table block, exploded and erased. All
 * drawing runs inside a try, and afterwards a border is drawn round whatever was built and the
 * block is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VDProLib5;

namespace ixraVel
{
    partial class clFunctionDisegna
    {
        /// <summary>
        /// Apart from the returned block, the call also writes two values back into the wall model:
        /// an empty nail description is filled from designazione, and the connector washer diameter
        /// is recomputed when its auto factor is set.
        /// </summary>
        public static VDProLib5.vdBlock disegna_tabella_datiparete(ref clProgetto Progetto, ref clStruttura_platform_frame struttura_platformframe, ref clParete_PlatformFrame parete, double Rot, ref AxVDProLib5.AxVDPro VD)
        {
            VDProLib5.vdBlock blk_tabella;
            VDProLib5.vdRect rettangolo;
            // The row text height is the unit of the whole layout: the column gap larg_tabella,
            // the title step h_modulo and the row step h_sottofascia all derive from it.
            double fascia_dxf = Progetto.settings.dxf_text_H3_sec;
            double larg_tabella = 100 + fascia_dxf;
            // pt stays at the origin until the border is drawn at the end; it is the base point of
            // every block created here and the insertion point of the connection column.
            double[] pt = new double[3];
            double[] min_pt;
            double max_y, dist_x;
            double[] pt0, pt1, pt2;
            string stringa;
            int k;
            double xb, yb, yyb;
            double h_modulo, h_sottofascia;

            stringa = "";

            // The block name is built from the wall number and floor. A later call for the same
            // wall removes the previous table before a new empty block of that name is added.
            blk_tabella = VD.ActiveDocument.Blocks.FindName("blk_tabella_datiparete_" + parete.numero.ToString() + "_" + parete.piano.ToString());
            if (blk_tabella != null)
            {
                VD.ActiveDocument.Blocks.RemoveItem(blk_tabella);
            }
            blk_tabella = VD.ActiveDocument.Blocks.Add("blk_tabella_datiparete_" + parete.numero.ToString() + "_" + parete.piano.ToString(), pt);

            // inizio del disegno
            k = 0;
            xb = 0;
            yb = 0;
            // yyb stays zero and is the common top edge of every column, so all column titles line
            // up on y = 0.
            yyb = 0;

            // With a text height of 10, a title step is 20, a row step is 15 and larg_tabella is
            // 110.
            h_modulo = 2 * fascia_dxf;
            h_sottofascia = 1.5 * fascia_dxf;

            pt0 = new double[2];
            try
            {
                // Both coordinates are zero, so the title DATI PARETE sits at the block origin;
                // pt1 is reused later as the cursor for each column title.
                pt1 = new double[] { yyb, xb };
                VDProLib5.vdText txt;
                VDProLib5.vdLine linea;
                VDProLib5.vdBlock blk2;
                VDProLib5.vdInsert ins;
                
                // DATI PARETE
                txt = blk_tabella.AddText("DATI PARETE", pt1, Progetto.settings.dxf_text_H1_sec);
                txt.LayerName = Layer_testi;

                // Rows move down by negative y steps; the first data row sits one h_modulo below
                // the title.
                pt1[1] += -h_modulo;
                pt0 = new double[] { pt1[0], pt1[1] };
                stringa = "pannello :";
                txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                txt.LayerName = Layer_testi;
                // The value starts after the label by the fourth value returned by GetTextBox for
                // the label plus one h_modulo, so the gap follows the measured label text rather
                // than a fixed width.
                min_pt = (double[])txt.GetTextBox();
                pt0[0] += min_pt[3] - 0 * min_pt[0] + h_modulo;
                // This value shares the row of its label; the following rows keep this x and only
                // move y.
                stringa = "classe " + parete.legno_pannello.classe;
                txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                txt.LayerName = Layer_testi;

                pt0[1] += -h_sottofascia;
                stringa = "dimensioni b x s = " + parete.b_max_pannello.ToString() + " x " + parete.s_pannello.ToString() + " mm";
                txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                txt.LayerName = Layer_testi;
                
                pt0[1] += -h_sottofascia;
                stringa = "su un lato";
                // pannello_doppio equal to 1 selects the two-sides text; any other value keeps the
                // one-side text.
                if (parete.pannello_doppio == 1)
                {
                    stringa = "su due lati";
                }
                stringa = "disposizione : " + stringa;
                txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                txt.LayerName = Layer_testi;

                string chiodi_descr = parete.chiodo.descrizione;
                // An empty descrizione is replaced in the model object itself by designazione, so
                // the change outlives this call. A non-empty descrizione_espl then takes
                // precedence for the printed text.
                if (parete.chiodo.descrizione == "")
                {
                    parete.chiodo.descrizione = parete.chiodo.designazione;
                }
                chiodi_descr = parete.chiodo.descrizione;
                if(parete.chiodo.descrizione_espl!=""){
                    chiodi_descr = parete.chiodo.descrizione_espl;
                }

                pt0[1] += -h_sottofascia;
                // classi_acciaio is indexed by the integer chiodo.classe; an out-of-range index
                // throws, and the catch below ends the drawing with the later rows missing.
                stringa = "chiodatura : connettore " + chiodi_descr + " - " + parete.chiodo.classi_acciaio[parete.chiodo.classe];
                txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                txt.LayerName = Layer_testi;

                
                pt0[1] += -h_sottofascia;
                stringa = "     passo chiodatura su traversi : " + parete.chiodo.dist_a1.ToString() + " mm";
                txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                txt.LayerName = Layer_testi;

                pt0[1] += -h_sottofascia;
                // The spacing on studs is the rail spacing dist_a1 times the ratio
                // r_passo_chiod_vertic, rounded to whole mm: 50 mm times 1.5 prints 75 mm.
                stringa = "     passo chiodatura su montanti : " + Math.Round(parete.r_passo_chiod_vertic * parete.chiodo.dist_a1, 0).ToString() + " mm";
                txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                txt.LayerName = Layer_testi;


                // disegno di sezione montante
                pt1[1] = pt0[1] - h_sottofascia;
                // Each member section is drawn with a negative height so the rectangle hangs below
                // the cursor. Its caption goes to the right by the rectangle width plus one row
                // step, one text height lower.
                pt0 = new double[] { pt1[0], pt1[1] };
                rettangolo = blk_tabella.AddRect(pt0, parete.montante.b, -parete.montante.h);
                rettangolo.LayerName = parete.montante.layername;
                rettangolo.FillMode = VdConstFill.vdConstFillHatch;
                // The hatch scale is the stud width over 10, rounded by Math.Round to even on a
                // tie: 120 mm gives 12, 45 mm gives 4. Every section in this table, beams and
                // sills included, takes its hatch scale from the stud width.
                rettangolo.hatchScale = Math.Round(parete.montante.b / 10);
                pt0[0] += rettangolo.Width + h_sottofascia;
                pt0[1] += -fascia_dxf;

                stringa = "montante " + parete.montante.b.ToString() + "x" + parete.montante.h.ToString() + " mm" + " - " + parete.montante.legno.classe;
                txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                txt.LayerName = Layer_testi;

                // A single intermediate joining stud is drawn under the previous rectangle. That
                // rectangle's insertion point is read back and moved down by the stud depth plus
                // one row step, so the left edges line up.
                if (parete.montante_unico_b > 0) { 
                    pt1[1] = pt0[1] - h_sottofascia;
                    pt1 = new double[] { pt1[0], pt1[1] };
                    pt0 = (double[])rettangolo.InsertionPoint;
                    pt0[1] -= (parete.montante.h + h_sottofascia);

                    rettangolo = blk_tabella.AddRect(pt0, parete.montante_unico_b, -parete.montante.h);
                    rettangolo.LayerName = parete.montante.layername;
                    rettangolo.FillMode = VdConstFill.vdConstFillHatch;
                    rettangolo.hatchScale = Math.Round(parete.montante.b / 10);
                    pt0[0] += rettangolo.Width + h_sottofascia;
                    pt0[1] += -fascia_dxf;

                    stringa = "montante unico intermedio";
                    txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                    txt.LayerName = Layer_testi;
                    // These three caption lines each step down by one text height plus one row
                    // step, more than the single-line captions above.
                    pt0[1] += -fascia_dxf - h_sottofascia;
                    stringa = "di giunzione pannelli";
                    txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                    txt.LayerName = Layer_testi;
                    pt0[1] += -fascia_dxf - h_sottofascia;
                    stringa = parete.montante_unico_b.ToString() + "x" + parete.montante.h.ToString() + " mm" + " - " + parete.montante.legno.classe;
                    txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                    txt.LayerName = Layer_testi;

                }
                // The end stud follows the same stacking, under whichever rectangle was drawn
                // last: the joining stud if present, otherwise the standard stud.
                if (parete.montante_lat_b > 0)
                {
                    pt1[1] = pt0[1] - h_sottofascia;
                    pt0 = (double[])rettangolo.InsertionPoint;
                    pt0[1] -= (parete.montante.h + h_sottofascia);

                    rettangolo = blk_tabella.AddRect(pt0, parete.montante_lat_b, -parete.montante.h);
                    rettangolo.LayerName = parete.montante.layername;
                    rettangolo.FillMode = VdConstFill.vdConstFillHatch;
                    rettangolo.hatchScale = Math.Round(parete.montante.b / 10);
                    pt0[0] += rettangolo.Width + h_sottofascia;
                    pt0[1] += -fascia_dxf;

                    stringa = "montante di estremità ";
                    txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                    txt.LayerName = Layer_testi;
                    pt0[1] += -fascia_dxf - h_sottofascia;
                    stringa = parete.montante_lat_b.ToString() + "x" + parete.montante.h.ToString() + " mm" + " - " + parete.montante.legno.classe;
                    txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                    txt.LayerName = Layer_testi;
                }
                
                
                // disegno di sezione Trave
                pt1[1] = pt0[1] - h_sottofascia + rettangolo.Height;
                pt0 = new double[] { pt1[0], pt1[1] };
                // By default the beam is drawn h wide and b tall. A beam with Rz equal to 90 is
                // reset to b wide and h tall through Width and Height, with Height kept negative.
                rettangolo = blk_tabella.AddRect(pt0, parete.trave.h, -parete.trave.b);
                if (parete.trave.Rz == 90)
                {
                    rettangolo.Width = parete.trave.b;
                    rettangolo.Height = -parete.trave.h;
                }
                rettangolo.LayerName = parete.trave.layername;
                rettangolo.FillMode = VdConstFill.vdConstFillHatch;
                rettangolo.hatchScale = Math.Round(parete.montante.b / 10);
                pt0[0] += rettangolo.Width + h_sottofascia;
                pt0[1] += -fascia_dxf;

                stringa = "traversi " + parete.trave.b.ToString() + "x" + parete.trave.h.ToString() + " mm" + " - " + parete.trave.legno.classe;
                txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                txt.LayerName = Layer_testi;
                // %%d is the DXF-style control code for the degree sign. Rz of 90 selects the
                // 0-degree text about nailing on side h; any other Rz keeps the 90-degree text
                // about side b.
                stringa = "rotazione 90%%d - chiodatura pannello lato b (base)";
                if (parete.trave.Rz == 90)
                {
                    stringa = "rotazione 0%%d - chiodatura pannello lato h (altezza)";
                }
                pt0[1] += -h_sottofascia;
                txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                txt.LayerName = Layer_testi;

                // trave di fondo
                if (parete.trave_0_h > 0 && parete.posizione_H == 0)
                {
                    // disegno di sezione Trave
                    pt1[1] = pt0[1] - h_sottofascia + rettangolo.Height;
                    // trave_0_h is drawn only with posizione_H 0 and trave_0_h_elev only with
                    // posizione_H 1, so at most one of the two first-beam sections appears.
                    pt0 = new double[] { pt1[0], pt1[1] };
                    rettangolo = blk_tabella.AddRect(pt0, parete.trave.h, -parete.trave_0_h);
                    if (parete.trave.Rz == 90)
                    {
                        rettangolo.Width = parete.trave.b;
                        rettangolo.Height = -parete.trave_0_h;
                    }
                    rettangolo.LayerName = parete.trave.layername;
                    rettangolo.FillMode = VdConstFill.vdConstFillHatch;
                    rettangolo.hatchScale = Math.Round(parete.montante.b / 10);
                    pt0[0] += rettangolo.Width + h_sottofascia;
                    pt0[1] += -fascia_dxf;
                    
                    // The first number of the label follows the drawn width: trave.b normally and
                    // trave.h when Rz is 90. The second number is always the first-beam height.
                    stringa = "prima trave di telaio " + parete.trave.b.ToString() + "x" + parete.trave_0_h.ToString() + " mm" + " - " + parete.trave.legno.classe;
                    if (parete.trave.Rz == 90)
                    {
                        stringa = "prima trave di telaio " + parete.trave.h.ToString() + "x" + parete.trave_0_h.ToString() + " mm" + " - " + parete.trave.legno.classe;
                    }
                    txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                    txt.LayerName = Layer_testi;
                    stringa = "rotazione 90%%d - chiodatura pannello lato b (base)";
                    if (parete.trave.Rz == 90)
                    {
                        stringa = "rotazione 0%%d - chiodatura pannello lato h (altezza)";
                    }
                    pt0[1] += -h_sottofascia;
                    txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                    txt.LayerName = Layer_testi;
                }

                if (parete.trave_0_h_elev > 0 && parete.posizione_H == 1)
                {

                    // disegno di trave di testa elev.altezza
                    pt1[1] = pt0[1] - h_sottofascia + rettangolo.Height;
                    pt0 = new double[] { pt1[0], pt1[1] };
                    rettangolo = blk_tabella.AddRect(pt0, parete.trave.h, -parete.trave_0_h_elev);
                    if (parete.trave.Rz == 90)
                    {
                        rettangolo.Width = parete.trave.b;
                        rettangolo.Height = -parete.trave_0_h_elev;
                    }
                    rettangolo.LayerName = parete.trave.layername;
                    rettangolo.FillMode = VdConstFill.vdConstFillHatch;
                    rettangolo.hatchScale = Math.Round(parete.montante.b / 10);
                    pt0[0] += rettangolo.Width + h_sottofascia;
                    pt0[1] += -fascia_dxf;

                    stringa = "prima trave di telaio " + parete.trave.b.ToString() + "x" + parete.trave_0_h_elev.ToString() + " mm" + " - " + parete.trave.legno.classe;
                    if (parete.trave.Rz == 90)
                    {
                        stringa = "prima trave di telaio " + parete.trave.h.ToString() + "x" + parete.trave_0_h_elev.ToString() + " mm" + " - " + parete.trave.legno.classe;
                    }
                    txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                    txt.LayerName = Layer_testi;
                    stringa = "rotazione 90%%d - chiodatura pannello lato b (base)";
                    if (parete.trave.Rz == 90)
                    {
                        stringa = "rotazione 0%%d - chiodatura pannello lato h (altezza)";
                    }
                    pt0[1] += -h_sottofascia;
                    txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                    txt.LayerName = Layer_testi;
                }

                // disegno di eventuale dormiente trave radice
                if (parete.trave_banchina.esiste == 1 && parete.posizione_H == 0)
                {
                    pt1[1] = pt0[1] - h_sottofascia + rettangolo.Height;
                    pt0 = new double[] { pt1[0], pt1[1] };
                    // The sill beam uses its own b and h, but the layer of the wall beams and the
                    // hatch scale of the stud.
                    rettangolo = blk_tabella.AddRect(pt0, parete.trave_banchina.b, -parete.trave_banchina.h);

                    rettangolo.LayerName = parete.trave.layername;
                    rettangolo.FillMode = VdConstFill.vdConstFillHatch;
                    rettangolo.hatchScale = Math.Round(parete.montante.b / 10);
                    pt0[0] += rettangolo.Width + h_sottofascia;
                    pt0[1] += -fascia_dxf;

                    // The smaller side is printed first whatever the stored order: b 160 and h 120
                    // print 120 x 160. The description is added only when it is neither null nor
                    // blank.
                    stringa = "dormiente radice " + (Math.Min(parete.trave_banchina.b, parete.trave_banchina.h)).ToString() + " x " + Math.Max(parete.trave_banchina.b, parete.trave_banchina.h);
                    if (parete.trave_banchina.descrizione != null && parete.trave_banchina.descrizione.Trim() != "")
                    {
                        stringa += " (" + parete.trave_banchina.descrizione + ")";
                    }
                    stringa += " - " + parete.trave_banchina.legno.classe;

                    // This extra row step puts the sill caption one row lower than the captions of
                    // the earlier sections.
                    pt0[1] += -h_sottofascia;
                    txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                    txt.LayerName = Layer_testi;
                }

                //trave extra di banchina
                if (parete.trave_banchina.esiste == 1 && parete.posizione_H == 0 && parete.travi_banchina_extra.Count > 0)
                {
                    // The counter is raised before use, so numbering starts at 2 and the first
                    // extra beam reads n. 2, after the sill beam above.
                    int ii_trave_extra = 1;
                    foreach (var trave in parete.travi_banchina_extra)
                    {
                        ii_trave_extra++;
                        pt1[1] = pt0[1] - h_sottofascia + rettangolo.Height;
                        pt0 = new double[] { pt1[0], pt1[1] };
                        // Extra beams are drawn h wide and b tall, the reverse of the sill beam's
                        // b by h.
                        rettangolo = blk_tabella.AddRect(pt0, trave.h, -trave.b);

                        rettangolo.LayerName = parete.trave.layername;
                        rettangolo.FillMode = VdConstFill.vdConstFillHatch;
                        rettangolo.hatchScale = Math.Round(parete.montante.b / 10);
                        pt0[0] += rettangolo.Width + h_sottofascia;
                        pt0[1] += -fascia_dxf;

                        stringa = "trave radice n. " + ii_trave_extra.ToString() + " " + (Math.Min(trave.b, trave.h)).ToString() + " x " + Math.Max(trave.b, trave.h);
                        if (trave.descrizione.Trim() != "")
                        {
                            stringa += " (" + trave.descrizione + ")";
                        }
                        stringa += " - " + trave.legno.classe;

                        txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                        txt.LayerName = Layer_testi;
                    }
                }

                //trave di cordolo in sommità parete
                if (parete.cordolo_solaio.esiste == 1)
                {
                    // The top chord is drawn whenever esiste is 1, whatever posizione_H is.
                    pt1[1] = pt0[1] - h_sottofascia + rettangolo.Height;
                    pt0 = new double[] { pt1[0], pt1[1] };
                    rettangolo = blk_tabella.AddRect(pt0, parete.cordolo_solaio.b, -parete.cordolo_solaio.h);
                    
                    rettangolo.LayerName = parete.trave.layername;
                    rettangolo.FillMode = VdConstFill.vdConstFillHatch;
                    rettangolo.hatchScale = Math.Round(parete.montante.b / 10);
                    pt0[0] += rettangolo.Width + h_sottofascia;
                    pt0[1] += -fascia_dxf;

                    stringa = "trave/cordolo di solaio : " + parete.cordolo_solaio.b.ToString() + "x" + parete.cordolo_solaio.h.ToString() + " mm" + " - " + parete.cordolo_solaio.legno.classe;
                    txt = blk_tabella.AddText(stringa, pt0, fascia_dxf);
                    txt.LayerName = Layer_testi;
                }

                // spostamento a 100 di prima quota
                min_pt = (double[])blk_tabella.GetBoundingBox();
                dist_x = min_pt[2] + larg_tabella;

                VDProLib5.vdBlock blk_temp2;
                // The sliding-connection column is built in a separate block so its lowest point
                // can be measured once placed; the block is inserted, exploded and erased further
                // down.
                blk_temp2 = VD.ActiveDocument.Blocks.Add("blktemp2", pt);
                // The bracket branch runs only for posizione_H 0 with scorrimento_tipo_conn above
                // zero. Every other case, posizione_H 1 included, draws the bolt connector branch.
                if (parete.posizione_H == 0 && parete.scorrimento_tipo_conn > 0)
                {

                    #region ANGOLARE A SCORRIMENTO

                    stringa = "(CS) ANGOLARE A SCORRIMENTO";
                    // Type 2 prints the plate title; type 1 and any other positive value print the
                    // angle bracket title.
                    if (parete.scorrimento_tipo_conn == 2)
                    {
                        stringa = "(CS) PIASTRA A SCORRIMENTO";
                    }
                    pt1[0] = dist_x; pt1[1] = yyb;
                    txt = blk_temp2.AddText(stringa, pt1, 1.2 * fascia_dxf);
                    txt.LayerName = Layer_testi;

                    clBloccoPiastre angolare = struttura_platformframe.angolare_scorrimento;
                    // After disegna_angolare_Blk2D runs, the dimensioned bracket block is looked
                    // up by the name in angolare_blk2D_quotato. If it is not found, only the
                    // column title is drawn.
                    disegna_angolare_Blk2D(ref angolare, ref VD, true , false, true, false);
                    blk2 = VD.ActiveDocument.Blocks.FindName(angolare.angolare_blk2D_quotato);

                    if (blk2 != null)
                    {
                        min_pt = (double[])blk2.GetBoundingBox();
                        pt2 = new double[2];
                        // The insertion point shifts the block so its left edge lands on the
                        // column x and its top sits two text heights below the title. With xmin
                        // -40 and a column x of 910, the block goes in at 950.
                        pt2[0] = pt1[0] - min_pt[0];
                        pt2[1] = pt1[1] - min_pt[3] - 2 * fascia_dxf;
                        ins = blk_temp2.InsertBlock(pt2, blk2.Name, 1, 1, 0);
                        ins.Invalidate();
                        ins.Explode(false);

                        // disegno bullone/tirafondo di ancoraggio
                        clRondella rondella = angolare.Ancoraggio.tirafondo.rondella;
                        clTirafondo tirafondo = angolare.Ancoraggio.tirafondo;
                        clPiastra piastra = new clPiastra();
                        // This is the edge distance of the anchors across the bracket width, half
                        // of what the X spacing leaves over: b 200 with 2 anchors at spacing 100
                        // gives 50.
                        double passo_tirafondi_lato_corto = 0.5 * (angolare.angolare_b - (angolare.Ancoraggio.tirafondi_numero_X - 1) * angolare.Ancoraggio.tirafondi_passo_X);
                        pt0 = new double[2];
                        pt0[0] = pt2[0] + passo_tirafondi_lato_corto;
                        pt0[1] = pt2[1] + angolare.angolare_s + rondella.esiste * rondella.H;
                        VDProLib5.vdBlock blktir;
                        blktir = disegna_tirafondo_blk2D(tirafondo, ref VD, true, true);
                        stringa = "angolare " + struttura_platformframe.angolare_scorrimento.descrizione;
                        pt1[0] = pt2[0];
                        // Captions start two text heights below the inserted bracket's lowest
                        // point, which is the bracket block's ymin shifted by the insertion point.
                        pt1[1] = pt2[1] - 2 * fascia_dxf + min_pt[1];
                        txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                        txt.LayerName = Layer_testi;
                        stringa = "dim. (L1xL2xbxs) : " + struttura_platformframe.angolare_scorrimento.angolare_L1.ToString() + "x";
                        stringa += struttura_platformframe.angolare_scorrimento.angolare_L2.ToString() + "x";
                        stringa += struttura_platformframe.angolare_scorrimento.angolare_b.ToString() + "x";
                        stringa += struttura_platformframe.angolare_scorrimento.angolare_s.ToString() + " mm";
                        pt1[0] = pt2[0];
                        pt1[1] = pt1[1] - 2 * fascia_dxf;
                        txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                        txt.LayerName = Layer_testi;
                        stringa = "disposizione : su un lato";
                        if (struttura_platformframe.angolare_scorrimento.angolare_disposizione == 1)
                        {
                            stringa = "disposizione : su 2 lati";
                        }
                        pt1[1] = pt1[1] - 2 * fascia_dxf;
                        txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                        txt.LayerName = Layer_testi;
                        stringa = "connettori lato legno : ";
                        pt1[1] = pt1[1] - 2 * fascia_dxf;
                        txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                        txt.LayerName = Layer_testi;
                        stringa = "  " + struttura_platformframe.angolare_scorrimento.angolare_connettori[struttura_platformframe.angolare_scorrimento.angolare_connettore];
                        pt1[1] = pt1[1] - 2 * fascia_dxf;
                        txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                        txt.LayerName = Layer_testi;
                        // The connector count is read at index 0 for partial nailing and at index
                        // 2 for full nailing. Only chiodatura_totale values 0 and 1 close the
                        // parenthesis with a word.
                        stringa = "  n. " + struttura_platformframe.angolare_scorrimento.angolare_connettori_numero[struttura_platformframe.angolare_scorrimento.angolare_chiodatura_totale * 2];
                        stringa += " x angolare (chiodatura ";
                        if (struttura_platformframe.angolare_scorrimento.angolare_chiodatura_totale == 1)
                        {
                            stringa += "totale)";
                        }
                        if (struttura_platformframe.angolare_scorrimento.angolare_chiodatura_totale == 0)
                        {
                            stringa += "parziale)";
                        }
                        pt1[1] = pt1[1] - 2 * fascia_dxf;
                        txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                        txt.LayerName = Layer_testi;
                        stringa = "ANCORAGGIO : ";
                        pt1[1] = pt1[1] - 2 * fascia_dxf;
                        txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                        txt.LayerName = Layer_testi;

                        // The body runs exactly once and draws one anchor beside the ANCORAGGIO
                        // caption.
                        for (int ii = 0; ii < 1; ii++)
                        {
                            // The washer diameter is the stored dext when non-zero, otherwise auto
                            // times the anchor diameter. Both are multiplied by esiste, so no
                            // washer gives zero: esiste 1, auto 3 and d 12 give 36.
                            double dext_rondella = rondella.esiste * rondella.dext;
                            if (rondella.dext == 0)
                            {
                                dext_rondella = rondella.esiste * rondella.auto * tirafondo.d;
                            }
                            pt0 = new double[2];
                            // The anchor goes left of the caption by the larger of the anchor and
                            // washer radius, plus 50: d 12 with a 36 washer puts it 68 to the
                            // left.
                            pt0[0] = pt1[0] - Math.Max(tirafondo.d / 2, dext_rondella / 2) - 50; pt0[1] = pt1[1];
                            ins = blk_temp2.InsertBlock(pt0, blktir.Name, 1, 1, 0);
                            ins.Invalidate();
                            ins.Explode(false);
                            // The point is raised by the bracket thickness s, the level where the
                            // washer and nut sit.
                            pt0[0] = pt0[0]; pt0[1] += angolare.angolare_s;
                            // The washer rectangle is shifted left by half the stored dext and
                            // lowered by H, then drawn dext_rondella wide and H tall.
                            if (rondella.esiste == 1)
                            {
                                pt0[0] = pt0[0] - rondella.dext / 2;
                                pt0[1] = pt0[1] - rondella.H;
                                rettangolo = blk_temp2.AddRect(pt0, dext_rondella, rondella.H);
                                rettangolo.LayerName = tirafondo.layername;
                                // With a washer, the cursor then jumps to the bracket insertion
                                // point raised by its thickness, so the nut goes there. Without
                                // one, the nut stays at the raised anchor point.
                                pt0[0] = pt2[0]; pt0[1] = pt2[1] + angolare.angolare_s;
                            }
                            try
                            {
                                double lato_testa_tirafondo = angolare.Ancoraggio.tirafondo.d;
                                // The nut library block is scaled by the anchor diameter on both
                                // axes and rotated by PI. Any exception here is swallowed, so a
                                // missing library block only leaves the nut out.
                                ins = blk_temp2.InsertBlock(pt0, "libblk_dado_std_d1", lato_testa_tirafondo, lato_testa_tirafondo, PI);
                                ins.Invalidate();
                                ins.LayerName = parete.tirafondo.layername;
                            }
                            catch { }
                        }

                        stringa = "  n. " + struttura_platformframe.angolare_scorrimento.Ancoraggio.tirafondi_numero_X.ToString();
                        stringa += " " + struttura_platformframe.angolare_scorrimento.Ancoraggio.tirafondo.descrizione;
                        stringa += " x angolare";
                        pt1[1] = pt1[1] - 2 * fascia_dxf;
                        txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                        txt.LayerName = Layer_testi;
                        stringa = "  prof. inf. min cls : " + struttura_platformframe.angolare_scorrimento.Ancoraggio.tirafondo.Hmin_cls.ToString() + " mm";
                        pt1[1] = pt1[1] - 2 * fascia_dxf;
                        txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                        txt.LayerName = Layer_testi;
                        // Format "0" prints the effective anchorage length rounded to whole mm.
                        stringa = "  Leff,min ancor. : " + struttura_platformframe.angolare_scorrimento.Ancoraggio.tirafondo.Leff_ancoraggio.ToString("0") + " mm";
                        pt1[1] = pt1[1] - 2 * fascia_dxf;
                        txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                        txt.LayerName = Layer_testi;
                    }
                    max_y = pt1[1];

                    #endregion ANGOLARE A SCORRIMENTO
                }
                else
                {
                    #region CONNETTORE A SCORRIMENTO
                    stringa = "(CS) CONNETTORE A SCORRIMENTO";
                    pt1[0] = dist_x; pt1[1] = yyb;
                    txt = blk_temp2.AddText(stringa, pt1, 1.2 * fascia_dxf);
                    txt.LayerName = Layer_testi;

                    // disegna_blk_connettore_2D runs first, and the block named by blk2Dname is
                    // then looked up. Unlike the bracket block, this insert is rotated by PI and
                    // is not exploded.
                    disegna_blk_connettore_2D(ref parete.connettore_scorrimento, true, ref VD);
                    blk2 = VD.ActiveDocument.Blocks.FindName(parete.connettore_scorrimento.blk2Dname);                    

                    if (blk2 != null)
                    {
                        min_pt = (double[])blk2.GetBoundingBox();
                        pt2 = new double[2];
                        pt2[0] = pt1[0] - min_pt[0];
                        // Only the left edge is aligned to the column here. The top offset is two
                        // text heights below the title, whatever the block's height.
                        pt2[1] = pt1[1] - 0 * min_pt[3] - 2 * fascia_dxf;
                        ins = blk_temp2.InsertBlock(pt2, blk2.Name, 1, 1, PI);
                        ins.Invalidate();

                        // disegno bullone/tirafondo di ancoraggio
                        pt0 = new double[2];
                        pt0[0] = pt2[0]; 
                        pt0[1] = pt2[1] + 0*parete.connettore_scorrimento.Lnetta; 
                        try
                        {
                            // The nut is placed at the connector insertion point and scaled by the
                            // connector diameter; failures are ignored, as in the bracket branch.
                            ins = blk_temp2.InsertBlock(pt0, "libblk_dado_std_d1", parete.connettore_scorrimento.d, parete.connettore_scorrimento.d, PI);
                            ins.Invalidate();
                            ins.LayerName = parete.tirafondo.layername;
                        }
                        catch { }

                        if (parete.connettore_scorrimento.rondella.esiste == 1)
                        {
                            // When auto is above zero, the washer diameter is recomputed as auto
                            // times d and written into the model: auto 2.5 with d 16 stores 40.
                            if (parete.connettore_scorrimento.rondella.auto > 0)
                            {
                                parete.connettore_scorrimento.rondella.dext = parete.connettore_scorrimento.rondella.auto * parete.connettore_scorrimento.d;
                            }
                            pt0[0] = pt0[0] - parete.connettore_scorrimento.rondella.dext / 2;
                            pt0[1] = pt0[1] - parete.connettore_scorrimento.rondella.H;
                            rettangolo = blk_temp2.AddRect(pt0, parete.connettore_scorrimento.rondella.dext, parete.connettore_scorrimento.rondella.H);
                            rettangolo.LayerName = parete.tirafondo.layername;
                        }


                    }
                    stringa = parete.connettore_scorrimento.designazione;
                    // Connector captions start two text heights right of the connector block's
                    // xmax and two text heights below the title.
                    pt1[0] = pt1[0] + min_pt[2] + 2 * fascia_dxf;
                    pt1[1] = pt1[1] - 2 * fascia_dxf;

                    txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                    txt.LayerName = Layer_testi;
                    stringa = "acciaio classe " + parete.connettore_scorrimento.classi_bulloni[parete.connettore_scorrimento.classe];
                    pt1[1] = pt1[1] - 2 * fascia_dxf;
                    txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                    txt.LayerName = Layer_testi;
                    stringa = "numero minimo per tratto/maschio parete : ";
                    // One count is printed per wall stretch, joined with dashes. With a sill beam
                    // on a posizione_H 0 wall, the count comes from the XLam radice list.
                    // Otherwise the larger of the computed and minimum counts is printed: num {3,
                    // 5} with min {4, 4} prints 4 - 5.
                    for (int pp = 0; pp < parete.connettore_scorrimento_num_min.Length; pp++)
                    {
                        if (pp > 0)
                        {
                            stringa += " - ";
                        }
                        if (parete.posizione_H == 0 && parete.trave_banchina.esiste == 1)
                        {
                            stringa += parete.XLam.connscorr_radice_ca.ListElementi_x_tratto[pp][0];
                        }
                        else
                        {
                            stringa += Math.Max(parete.connettore_scorrimento_num[pp], parete.connettore_scorrimento_num_min[pp]);
                        }
                    }
                    pt1[1] = pt1[1] - 2 * fascia_dxf;
                    txt = blk_temp2.AddText(stringa, pt1, fascia_dxf);
                    txt.LayerName = Layer_testi;
                    max_y = pt1[1];
                    #endregion CONNETTORE A SCORRIMENTO
                }
                // inserimento in blocco generale
                ins = blk_tabella.InsertBlock(pt, blk_temp2.Name, 1, 1, 0);
                ins.Invalidate();
                min_pt = (double[])ins.GetBoundingBox();
                max_y = min_pt[1];
                ins.Explode(false);
                blk_temp2.Erase();

                // The beam-stud detail is drawn only when the bracket object exists, esiste is
                // non-zero and its angolare flag is 1.
                if (parete.angolare_PF_trave_montante != null && parete.angolare_PF_trave_montante.esiste != 0)
                    if(  parete.angolare_PF_trave_montante.angolare==1) {

                    #region ROMPITRATTA TIRAFONDATO
                    VDProLib5.vdBlock blk_temp3;
                    blk_temp3 = VD.ActiveDocument.Blocks.Add("blktempTM", pt);

                    clBloccoPiastre angolare = parete.angolare_PF_trave_montante;
                    disegna_angolare_Blk2D(ref angolare, ref VD, true , false, true, false);

                    double l_mont, h_trav;
                    l_mont = parete.montante.b;
                    h_trav = parete.trave.h;
                    // The beam height in the detail follows the first-beam height that matches the
                    // wall's posizione_H, the same choice as in the section list above; otherwise
                    // it is trave.h.
                    if (parete.trave_0_h > 0 && parete.posizione_H == 0)
                    {
                        h_trav = parete.trave_0_h;
                    }
                    if (parete.trave_0_h_elev > 0 && parete.posizione_H == 1)
                    {
                        h_trav = parete.trave_0_h_elev;
                    }

                        // disegno rompitratta trave-montante
                        l_mont = parete.montante.b + 2*angolare.angolare_L2 + 100;
                        // The front-view beam is long enough for the stud, a bracket leg L2 on
                        // each side and 100 more: stud 120 and L2 90 give 400. It is centred on x
                        // 0 with its top on y 0.
                        pt0 = new double[2]; pt0[0] = -l_mont/2 ; pt0[1] = -h_trav;
                        rettangolo = blk_temp3.AddRect(pt0, l_mont, h_trav);
                        rettangolo.LayerName = parete.trave.layername;

                        // The side view of the beam is drawn 50 to the right of the front view, as
                        // wide as the beam depth.
                        pt1 = new double[2]; pt1[0] = pt0[0] + l_mont + 50; pt1[1] = pt0[1];
                        rettangolo = blk_temp3.AddRect(pt1, parete.trave.h, h_trav );
                        rettangolo.LayerName = parete.trave.layername;

                        // The stud stands on the beam, centred on x 0, as tall as the bracket leg
                        // plus 100; its side view sits above the side-view beam.
                        pt0 = new double[] { -parete.montante.b / 2, pt0[1] + h_trav };
                        rettangolo = blk_temp3.AddRect(pt0, parete.montante.b, angolare.angolare_L2+100);
                        rettangolo.LayerName = parete.montante.layername;
                        pt1 = new double[] { pt1[0], pt0[1] };
                        rettangolo = blk_temp3.AddRect(pt1, parete.montante.h, angolare.angolare_L2 + 100);
                        rettangolo.LayerName = parete.trave.layername;

                        // In the side view the bracket is centred on the stud depth: depth 160 and
                        // bracket width 100 leave 30 on each side. Two rectangles show the
                        // vertical leg L1 and the thickness s.
                        pt1 = new double[] { pt1[0] + 0.5 * (parete.montante.h - angolare.angolare_b), pt0[1] };
                        rettangolo = blk_temp3.AddRect(pt1, angolare.angolare_b, angolare.angolare_L1);
                        rettangolo.LayerName= angolare.piastre[0].layername;
                        rettangolo = blk_temp3.AddRect(pt1, angolare.angolare_b, angolare.angolare_s);
                        rettangolo.LayerName = angolare.piastre[0].layername;

                        // The lateral bracket block is placed on the stud's right face at x = b/2.
                        // Because the stud is centred on x 0, the second copy, rotated by PI about
                        // the Y axis, lands on the left face when angolare_disposizione is 1.
                        pt1 = new double[2]; pt1[0] = pt0[0]+parete.montante.b; pt1[1] = pt0[1];
                        blk2 = VD.ActiveDocument.Blocks.FindName(angolare.blkname_2D_lat);
                        if (blk2 != null)
                        {
                            ins = blk_temp3.InsertBlock(pt1, blk2.Name, 1, 1, 0);
                            ins.Invalidate();
                            ins.Explode(false);
                            if (angolare.angolare_disposizione == 1)
                            {
                                ins = blk_temp3.InsertBlock(pt1, blk2.Name, 1, 1, 0);
                                VDProLib5.vdmatrix mtx;
                                mtx=(vdmatrix) VD.CreateInstance(VdConstObjectType.vdConstObjMatrix);
                                mtx.Init();
                                mtx.RotateY(PI);
                                ins.Transformby(mtx);
                                ins.Invalidate();
                                ins.Explode(false);
                            }
                        }

                        blk2 = VD.ActiveDocument.Blocks.FindName(angolare.angolare_blk2D_quotato);
                        min_pt = (double[])blk2.GetBoundingBox();

                        pt2 = new double[2];
                        pt2[0] = l_mont + 50; pt2[1] = pt0[1];
                        double[] box;
                        box = (double[])blk_temp3.GetBoundingBox();
                        // The description lines start 1.5 text heights above the detail's top and
                        // move upward, so the last dscr entry, the CONNESSIONE TRAVE-MONTANTE
                        // title, ends up on top.
                        pt0 = new double[2]; pt0[0] = box[0]; pt0[1] = box[3]+1.5*fascia_dxf;

                        string[] dscr = new string[4];
                        
                        dscr[0] = "connettori : n. ";

                        // The connector count per bracket leg is indexed by the connector choice
                        // and printed as a sum, such as 6+6.
                        k = parete.angolare_PF_trave_montante.angolare_connettori_numero[parete.angolare_PF_trave_montante.angolare_connettore];
                        stringa = k.ToString() + "+" + k.ToString();
                        string m1=(parete.angolare_PF_trave_montante.angolare_connettori[parete.angolare_PF_trave_montante.angolare_connettore]);
                        dscr[0] += stringa + " " + m1 + " per angolare";

                        dscr[1] = "disposizione : sui 2 lati";
                        // disposizione 0 prints one bracket per connection; any other value prints
                        // both sides.
                        if (parete.angolare_PF_trave_montante.angolare_disposizione == 0)
                        {
                            dscr[1] = "disposizione : 1 per connessione";
                        }

                        dscr[2] =  parete.angolare_PF_trave_montante.angolare_descrizione;
                        dscr[3] = "CONNESSIONE TRAVE-MONTANTE";

                        foreach(string dd in dscr)
                        {
                            txt = blk_temp3.AddText(dd, pt0, fascia_dxf);
                            txt.LayerName = Layer_testi;
                            pt0[1] += 1.5*fascia_dxf;
                        }


                        min_pt = (double[])blk_tabella.GetBoundingBox();
                        box = (double[])blk_temp3.GetBoundingBox();
                        // The detail goes in with its left edge at dist_x and its top 150 below
                        // the lowest point of the sliding column. With max_y -600 and a local top
                        // of 220, it is inserted at y -970, with its top at -750.
                        pt2[0] = dist_x- box[0];
                        pt2[1] = max_y - box[3] - 150;

                        ins = blk_tabella.InsertBlock(pt2, blk_temp3.Name, 1, 1, 0);
                        ins.Invalidate();
                        ins.Explode(false);
                        blk_temp3.Erase();

                    #endregion
                }
                // This is recomputed whether or not the detail was drawn, so the stud table starts
                // past whatever is now widest.
                min_pt = (double[])blk_tabella.GetBoundingBox();

                dist_x = min_pt[2] + larg_tabella;

                // TABELLA DATI MONTANTI
                stringa = "TABELLA DATI MONTANTI";
                pt1[0] = dist_x; pt1[1] = yyb;
                txt = blk_tabella.AddText(stringa, pt1, 1.2 * fascia_dxf);
                txt.LayerName = Layer_testi;

                stringa = "prog. x Lun.(+ L. extra sup) [cm]";
                // Rows of this table are indented 50 from the title and spaced 1.5 text heights
                // apart.
                pt2 = new double[2]; pt2[0] = pt1[0] +50; pt2[1] = pt1[1] - 2 * fascia_dxf;
                txt = blk_tabella.AddText(stringa, pt2, fascia_dxf);
                txt.LayerName = Layer_testi;
                pt2[1] -= 1.5 * fascia_dxf;

                // ordino posizioni e lunghezze e rettangoli
                List<double[]> rettan = new List<double[]>();
                k = 1;
                double[,] mat;
                mat = new double[parete.PosMontanti.Count, 3];
                k = 0;
                // Only indices 0, 2 and 6 of each stud entry are used, printed below as position,
                // length and extra top length; each entry must hold at least seven values.
                foreach (double[] app1 in parete.PosMontanti)
                {
                    mat[k, 0] = app1[0]; mat[k, 1] = app1[2]; mat[k, 2] = app1[6];
                    rettan.Add(new double[] { app1[0], app1[2], app1[6] });
                    k += 1;
                }
                clFunctionsGen.func_ordina_List_array_double(rettan, 0, true);

                k = 1;

                foreach (var montante in rettan)
                {
                    pt2[0] = pt1[0] + 50; pt2[1] = pt2[1] - 1.5 * fascia_dxf;
                    stringa = k.ToString("0");
                    // Single-digit numbers get a trailing space so the colons line up for up to 99
                    // rows.
                    if (k < 10)
                    {
                        stringa = stringa + " ";
                    }
                    // Values in mm are printed in cm to one decimal, and the extra length only
                    // when it is above zero: [2450, 2700, 150] at row 3 prints 3  : 245 x 270 (15)
                    // cm.
                    stringa = stringa + " : " + Math.Round(montante[0]/10, 1).ToString() + " x " + Math.Round(montante[1]/10, 1).ToString();
                    if (montante[2] > 0)
                    {
                        stringa = stringa + " (" + Math.Round(montante[2]/10, 1).ToString() + ")";
                    }
                    stringa += " cm";
                    txt = blk_tabella.AddText(stringa, pt2, fascia_dxf);
                    txt.LayerName = Layer_testi;

                    k += 1;

                }
                // disegno linea di lunghezza lista montanti
                pt1[0] = dist_x - larg_tabella/2; pt1[1] = yyb;
                // A vertical construction line halfway across the gap before this column separates
                // it from the previous one. It runs from the top edge to 50 below the last stud
                // row.
                pt2[0] = pt1[0]; pt2[1] = pt2[1] - 50;
                linea = blk_tabella.AddLine(pt1, pt2);
                linea.LayerName = Layer_linee_costruzione;
                // FINE TABELLA DATI MONTANTI

                min_pt = (double[])blk_tabella.GetBoundingBox();
                dist_x = min_pt[2] + larg_tabella;

                // TABELLA DIMENSIONI PANNELLI
                stringa = "TABELLA DIMENSIONI PANNELLI";
                pt1[0] = dist_x; pt1[1] = yyb;
                txt = blk_tabella.AddText(stringa, pt1, 1.2 * fascia_dxf);
                txt.LayerName = Layer_testi;

                k= parete.Punti_pannello.Count;
                stringa = "numero pannelli tot : ";
                pt2 = new double[2]; pt2[0] = pt1[0] + 50; pt2[1] = pt1[1] - 2 * fascia_dxf;
                // The total doubles when panels are on both sides: 4 outlines print 8 (4x2).
                stringa += (k* (1+parete.pannello_doppio)).ToString();
                if(parete.pannello_doppio == 1){
                    stringa = stringa + " ("+ k.ToString() + "x2)";
                }
                txt = blk_tabella.AddText(stringa, pt2, fascia_dxf);
                txt.LayerName = Layer_testi;

                stringa = "pos/progress. : b x h [mm] (num. pannelli)";
                pt2[0] = pt2[0]; pt2[1] = pt2[1]-1.5*fascia_dxf;
                txt = blk_tabella.AddText(stringa, pt2, fascia_dxf);
                txt.LayerName = Layer_testi;
                // Panel rows are indented a further 20 and start 1.2 text heights below the
                // header.
                pt2 = new double[] { pt2[0] + 20, pt2[1] - 1.2 * fascia_dxf };

                k = 0;
                foreach (var pannello in parete.Punti_pannello)
                {
                    // The counter rises for every outline, so an outline with fewer than three
                    // points is skipped but still uses up its number.
                    k += 1;
                    pt2[0] = pt2[0]; pt2[1] = pt2[1] - 1.5 * fascia_dxf;
                    stringa = k.ToString("0");
                    if (k < 10)
                    {
                        stringa = stringa + " ";
                    }

                    if (pannello.Count >= 3)
                    {
                        // The extents of the outline points give the panel's bounding rectangle;
                        // the width and height are its x and y spans.
                        double[] limiti = new double[] { pannello[0][0], pannello[0][0], pannello[0][1], pannello[0][1] };
                        foreach (double[] punto in pannello)
                        {
                            limiti[0] = Math.Min(limiti[0], punto[0]);
                            limiti[1] = Math.Max(limiti[1], punto[0]);
                            limiti[2] = Math.Min(limiti[2], punto[1]);
                            limiti[3] = Math.Max(limiti[3], punto[1]);
                        }
                        double bf, hf;
                        bf = limiti[1] - limiti[0];
                        hf = limiti[3] - limiti[2];

                        // The row format is number / left x : width x height, with width and
                        // height rounded to whole mm by format "0". An outline with x from 0 to
                        // 1250 and y from 0 to 2800 prints 1 / 0 : 1250 x 2800.
                        stringa = stringa + "/ " + Math.Round(limiti[0] / 1, 1).ToString();
                        stringa = stringa + " : " + Math.Round(bf, 1).ToString("0") +  " x " + Math.Round(hf, 1).ToString("0");

                        if (parete.pannello_doppio == 1)
                        {
                            stringa += " (x2)";
                        }
                        txt = blk_tabella.AddText(stringa, pt2, fascia_dxf);
                        txt.LayerName = Layer_testi;
                    }
                }

                // disegno linea di lunghezza lista pannelli
                pt1[1] = pt2[1] - 2 * fascia_dxf;
                // This short vertical line runs at the column's left x, from two text heights to
                // 50 below the last panel row.
                pt2[0] = pt1[0]; pt2[1] = pt2[1] - 50;
                linea = blk_tabella.AddLine(pt1, pt2);
                linea.LayerName = Layer_linee_costruzione;
                // FINE TABELLA DIMENSIONI PANNELLI

                // TABELLA COMPUTO METRICO            

                stringa = "COMPUTO MATERIALI";
                // The material take-off goes in the same column as the panel table, three text
                // heights below the last row, not in a new column.
                pt2 = new double[] { pt1[0], pt2[1] - 3 * fascia_dxf };
                txt = blk_tabella.AddText(stringa, pt2, 1.2 * fascia_dxf);
                txt.LayerName = Layer_testi;

                pt2 = new double[] { pt2[0] + 50, pt2[1] - 2 * fascia_dxf };
                double x_testo_computo = 520;
                if (fascia_dxf > 20)
                {
                    x_testo_computo = 520 * Math.Max(1, (fascia_dxf / 20 - 1));
                }
                foreach (var computovoce in parete.computo.List_voci)
                {
                    stringa = computovoce.descrizione;
                    // The single-stud entry is left out only when the wall has no joining stud and
                    // its total quantity is zero; skipped entries do not move the row cursor.
                    if (!(stringa == "montanti unici" && parete.montante_unico_b == 0 && computovoce.qta_tot == 0))
                    {
                        if (computovoce.descr_2 != "")
                        {
                            stringa = stringa + " (" + computovoce.descr_2 + ")";
                        }
                        // Quantities in mm are printed in metres to two decimals, so 12500 becomes
                        // 12.5 m. Other units are rounded to two decimals and printed with their
                        // own unit.
                        if (computovoce.UM == "mm")
                        {
                            stringa = stringa + "  :  " + Math.Round(computovoce.qta_tot/1000, 2).ToString() + " m" + " (tot)";
                        }
                        else {
                            stringa = stringa + "  :  " + Math.Round(computovoce.qta_tot, 2).ToString() + " " + computovoce.UM + " (tot)";
                        }
                        txt = blk_tabella.AddText(stringa, pt2, fascia_dxf);
                        txt.LayerName = Layer_testi;

                        pt0 = new double[2]; pt0[0] = pt2[0] + x_testo_computo; pt0[1] = pt2[1];
                        pt2[1] += -1.5 * fascia_dxf;
                    }
                }

                min_pt = (double[])blk_tabella.GetBoundingBox();
                dist_x = min_pt[2] + larg_tabella;
            }
            catch (Exception err)
            {
                // After an error the user is told, and the partly built table is still bordered and returned.
                MessageBox.Show("Impossibile disegnare la tabella dati parete:\n" + err.Message, "tabella dati parete", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // fine disegno

            layer_imposta("linee_costruzione", ref VD);

            // The bounding box is read after layer_imposta has set linee_costruzione; the layer is
            // set back to 0 once the border is added.
            min_pt = (double[])blk_tabella.GetBoundingBox();
            double offset_x = 50, offset_y = 30;

            // The border leaves 50 at the left and right, 30 below, and 50 plus the H2 text height
            // above. A box from (0, -2000) to (3000, 30) with H2 10 gives corners (-50, -2030) and
            // (3050, 90).
            pt = new double[2] { min_pt[0] - offset_x, min_pt[1] - offset_y };
            pt2 = new double[2] { min_pt[2] + offset_x, min_pt[3] + offset_x + Progetto.settings.dxf_text_H2_sec };
            rettangolo = blk_tabella.AddRect(pt, pt2[0] - pt[0], pt2[1] - pt[1]);

            layer_imposta("0", ref VD);

            // PenWidth is applied to every figure in the active document's Entities collection,
            // not only to the figures of this block.
            foreach (VDProLib5.vdFigure fig in VD.ActiveDocument.Entities)
            {
                fig.PenWidth = PenWidth;
            }

            // The block is returned as a definition in the document's Blocks collection; this
            // method itself adds no insert of it to the document's entities.
            return blk_tabella;
        }
    }
}
