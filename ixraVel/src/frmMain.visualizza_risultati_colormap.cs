/*
 * Colours each wall segment of the frame structure by its verification results and draws a
 * matching legend bitmap. visualizza_risultati_struttura_XLAM makes two passes over the walls on
 * the active floor. The first finds the overall maximum and minimum verification ratio. The second
 * recomputes each segment's ratio, turns it into a colour and draws the wall into VD1, so the
 * first pass must finish before any gradient colour is chosen. It then paints the legend into
 * pictureBox1, refreshes the report and resets the 3D view. visualizza_colormap_struttura sets the
 * report title and redraws the walls into VD2.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Drawing;

namespace ixraVel
{
    public partial class frmMain
    {
        // crea il rapporto su pagina web
        private void visualizza_risultati_struttura_XLAM(int mode, int num_combinazione, string verifica)
        {
            string name = fileXML_DatiCalcolo;

            // When the calculation XML is missing the method returns here, before VD1 is cleared,
            // so the previous drawing stays on screen.
            if (File.Exists(fileXML_DatiCalcolo) == false)
            {
                MessageBox.Show("Struttura non calcolata");
                return ;
            }

            // apertura file XML verifiche
            XmlDocument fileP = new XmlDocument();
            // This load sits outside the try block, so a malformed file raises to the caller
            // instead of reaching the message boxes below.
            fileP.Load(fileXML_DatiCalcolo);
            // The document's last child is taken as the root. Each wall is looked up under PARETI
            // by its numero attribute; if PARETI is absent, Nscorr is null and the first lookup
            // raises inside the outer try.
            XmlNode rootNode = fileP.LastChild;
            XmlNode Nscorr = rootNode.SelectSingleNode("PARETI");

            // 999 is the "no result" sentinel used throughout: minimo starts there and massimo
            // starts at 0, so with no results at all the scale stays at 0 to 999.
            double massimo = 0;
            double minimo = 999;

            string objectPath = "parete";
            int num_comb = num_combinazione;

            XmlNode nodoPar;
            clParete_PlatformFrame parete;
            int i;
            int j;

            // Colours are kept as "(r,g,b)" strings, the same form verifica_get_color returns, so
            // the legend can parse both the same way; col_9999 marks segments with no result.
            string col_0 = "(200,0,0)";
            string col_1 = "(0,200,0)";
            string col_9999 = "(250,250,250)";
            int num_tratti = 0;

            string[] colori;
            double[] soll_verif;


            // The viewport is emptied first because every wall, coloured or not, is redrawn by
            // disegna_maschi in the second pass.
            clear_VD1();

            // Kept only for the error message at the end; it is updated in the first pass.
            int numero_parete = 0;

            try
            {
                // primo passaggio: calcola i valori di massimo e minimo delle verifiche
                foreach (clParete_PlatformFrame par in this.struttura_platformframe.Pareti)
                {
                    // verifica se l'elemento appartiene al piano attivo
                    if (this.tsb_strutturaPF_VD2_3D_1piano.Checked == false || par.piano == this.struttura_platformframe.piano_attivo)
                    {
                        // Beams and walls with num_archivio_std -1 are skipped in both passes; the
                        // two filters must stay identical so the range found here matches the
                        // walls drawn later.
                        if( par.tag != "trave" && par.num_archivio_std != -1 )
                        {
                            // Walls without combined loads add nothing to the range, though the
                            // second pass still draws them in the neutral colour.
                            if (par.Sollecitazioni_combinate.Count > 0)
                            {
                                numero_parete = par.numero;
                                num_tratti = par.XLam.ListTratti.Count;
                                // prende l'XML corrispondente alla parete
                                objectPath = "parete[@numero='" + par.numero + "']";
                                // One entry per segment in XLam.ListTratti; the colours computed
                                // in this pass are not drawn, only the ratios feed the range.
                                colori = new string[num_tratti];
                                nodoPar = Nscorr.SelectSingleNode(objectPath);

                                soll_verif = new double[num_tratti];

                                // Every segment starts at the 999 sentinel, and the Math.Min calls
                                // below can only lower it, so the smallest ratio among the
                                // selected checks wins.
                                for (j = 0; j < num_tratti; j++)
                                {
                                    colori[j] = col_9999;
                                    soll_verif[j] = 999;
                                }
                                // carica in questo elemento temporaneo tutti i dati della parete
                                parete = par;

                                // verifica se l'XML è vuoto
                                if (nodoPar != null && par.num_archivio_std != -2 )
                                {
                                    for (j = 0; j < num_tratti; j++)
                                    {
                                        // "generale" enters every branch below and so keeps the
                                        // worst ratio across all check types; any other value of
                                        // verifica enters only its own branch.
                                        if (verifica == "generale" || verifica == "scorrimento")
                                        {
                                            // The guard compares the number of stored combinations
                                            // with the segment index j, and the result array is
                                            // then read at row j, column 0.
                                            if (par.ListVer_scorrimento.Count > j)
                                            {
                                                // The selected combination is clamped to the last
                                                // stored one: VisRis_combn_num 5 with 3 stored
                                                // arrays reads index 2.
                                                num_comb = Math.Min(this.VisRis_combn_num, par.ListVer_scorrimento.Count-1 );
                                                soll_verif[j] = Math.Min(soll_verif[j], par.ListVer_scorrimento[ num_comb ][j, 0]);
                                            }
                                        }
                                        if (verifica == "generale" || verifica == "ribaltamento")
                                        {
                                            if (par.ListVer_ribaltamento.Count > j)
                                            {
                                                num_comb = Math.Min(this.VisRis_combn_num, par.ListVer_ribaltamento.Count - 1);
                                                soll_verif[j] = Math.Min(soll_verif[j], par.ListVer_ribaltamento[ num_comb ][j, 0]);
                                            }
                                        }
                                        if (verifica == "generale" || verifica == "giunzione pannelli")
                                        {
                                            // se la parete ha solo un pannello non ha senso fare questo test
                                            if (par.ListVer_conn_pann_xlam.Count > 1 && par.b_max_pannello > 0 )
                                            {
                                                num_comb = Math.Min(this.VisRis_combn_num, par.ListVer_conn_pann_xlam.Count - 1);
                                                soll_verif[j] = Math.Min(soll_verif[j], par.ListVer_conn_pann_xlam[ num_comb ][j, 0]);
                                            }
                                        }
                                        if (verifica == "generale" || verifica == "conn. solaio-parete")
                                        {
                                            if (par.ListVer_conn_solaio_parete.Count > 0)
                                            {
                                                // Math.Min with 0 gives 0 for any non-negative
                                                // VisRis_combn_num, so the first stored array's
                                                // [0,0] value applies to every segment of the wall.
                                                num_comb = Math.Min(this.VisRis_combn_num, 0);
                                                soll_verif[j] = Math.Min(soll_verif[j], par.ListVer_conn_solaio_parete[ num_comb ][0, 0]);
                                            }
                                        }
                                        if (verifica == "generale" || verifica == "scorrimento trave radice")
                                        {
                                            if (par.ListVer_scorrimento.Count > j )
                                            {
                                                // One wall-level status, rounded to 3 decimals, is
                                                // applied to each segment that passes the guard.
                                                soll_verif[j] = Math.Min(soll_verif[j], Math.Round(par.status_verifica_scorrimento_dormfond, 3) );
                                            }
                                        }

                                        // At level 1 a segment is red below 1 and green from 1
                                        // upward; a segment left at the 999 sentinel therefore
                                        // also turns green.
                                        if (this.VisRis_liv == 1 && verifica != "instab. kc" && verifica != "archiutravi/cordoli")
                                        {
                                            if (soll_verif[j] < 1)
                                            {
                                                colori[j] = col_0;
                                            }
                                            if (soll_verif[j] >= 1)
                                            {
                                                colori[j] = col_1;
                                            }
                                        }
                                        // deve riempire i valori di massimo e minimo generale
                                        if (Math.Max(massimo, soll_verif[j]) < 999)
                                            massimo = Math.Max(massimo, soll_verif[j]);

                                        minimo = Math.Min(minimo, soll_verif[j]);

                                    }
                                }
                            }
                        }
                    }
                }

                // secondo passaggio: disegna le pareti con i colori delle verifiche
                foreach (clParete_PlatformFrame par in this.struttura_platformframe.Pareti)
                {
                    // verifica se l'elemento appartiene al piano attivo
                    if (this.tsb_strutturaPF_VD2_3D_1piano.Checked == false || par.piano == this.struttura_platformframe.piano_attivo)
                    {
                        // Unlike the first pass, every wall passing the filter is drawn here, with
                        // or without results.
                        if ( par.tag != "trave" && par.num_archivio_std != -1 )
                        {
                            num_tratti = par.XLam.ListTratti.Count;
                            objectPath = "parete[@numero='" + par.numero + "']";
                            colori = new string[num_tratti];
                            nodoPar = Nscorr.SelectSingleNode(objectPath);

                            soll_verif = new double[num_tratti];

                            for (j = 0; j < num_tratti; j++)
                            {
                                colori[j] = col_9999;
                                soll_verif[j] = 999;
                            }
                            // carica in questo elemento temporaneo tutti i dati della parete
                            parete = par;

                            // Walls without an XML node or without combined loads are drawn with
                            // every segment in the neutral col_9999.
                            if (nodoPar == null || par.Sollecitazioni_combinate.Count == 0)
                            {
                                disegna_maschi(ref parete, 0, colori, null, null, ref this.VD1);
                            }
                            else
                            {
                                // verifica se l'XML è vuoto
                                if ( par.num_archivio_std != -2)
                                {
                                    for (j = 0; j < num_tratti; j++)
                                    {
                                        if (verifica == "generale" || verifica == "scorrimento")
                                        {
                                            if (par.ListVer_scorrimento.Count > j)
                                            {
                                                num_comb = Math.Min(this.VisRis_combn_num, par.ListVer_scorrimento.Count - 1);
                                                soll_verif[j] = Math.Min(soll_verif[j], par.ListVer_scorrimento[ num_comb ][j, 0]);
                                                // In this pass the scorrimento check also folds in
                                                // the matching ListVer_scorrimento_dorm entry at the
                                                // same combination index.
                                                soll_verif[j] = Math.Min(soll_verif[j], par.ListVer_scorrimento_dorm[ num_comb ][j, 0]);
                                            }
                                        }
                                        if (verifica == "generale" || verifica == "ribaltamento")
                                        {
                                            if (par.ListVer_ribaltamento.Count > j)
                                            {
                                                num_comb = Math.Min(this.VisRis_combn_num, par.ListVer_ribaltamento.Count - 1);
                                                soll_verif[j] = Math.Min(soll_verif[j], par.ListVer_ribaltamento[ num_comb ][j, 0]);
                                            }
                                        }
                                        if (verifica == "generale" || verifica == "scorrimento trave radice")
                                        {
                                            // Here the wall-level status is applied to every
                                            // segment with no count guard.
                                            soll_verif[j] = Math.Min(soll_verif[j], Math.Round(par.status_verifica_scorrimento_dormfond, 3));
                                        }
                                        if (verifica == "generale" || verifica == "giunzione pannelli")
                                        {
                                            // The panel-joint guard here is the segment index
                                            // against the stored count, so a single stored entry
                                            // still colours segment 0.
                                            if (par.ListVer_conn_pann_xlam.Count > j )
                                            {
                                                num_comb = Math.Min(this.VisRis_combn_num, par.ListVer_conn_pann_xlam.Count - 1);
                                                soll_verif[j] = Math.Min(soll_verif[j], par.ListVer_conn_pann_xlam[ num_comb ][j, 0]);
                                            }
                                        }
                                        if (verifica == "generale" || verifica == "conn. solaio-parete")
                                        {
                                            if (par.ListVer_conn_solaio_parete.Count > 0)
                                            {
                                                num_comb = Math.Min(this.VisRis_combn_num, 0);
                                                soll_verif[j] = Math.Min(soll_verif[j], par.ListVer_conn_solaio_parete[ num_comb ][0, 0]);
                                            }
                                        }

                                        if (this.VisRis_liv == 1 && verifica != "instab. kc" && verifica != "archiutravi/cordoli")
                                        {
                                            if (soll_verif[j] < 1)
                                            {
                                                colori[j] = col_0;
                                            }
                                            if (soll_verif[j] >= 1)
                                            {
                                                colori[j] = col_1;
                                            }
                                        }

                                        // In gradient mode the colour scales against the massimo
                                        // found in the first pass; segments still at the sentinel
                                        // are reset to neutral after the lookup.
                                        if (this.VisRis_liv == 2 || verifica == "instab. kc")
                                        {
                                            colori[j] = clFunctionsGen.verifica_get_color(soll_verif[j], massimo);
                                            if (soll_verif[j] == 999)
                                            {
                                                colori[j] = col_9999;
                                            }
                                        }

                                    } // fine loop sui tratti delle pareti
                                }

                                // The colour array is indexed like ListTratti, one colour per
                                // segment, and the wall is drawn with it.
                                disegna_maschi(ref parete, 0, colori, null, null, ref this.VD1);
                            }
                        }
                    }
                }

                // === disegna la legenda con colormap
                pictureBox1.Visible = true;
                // The gradient legend uses 8 bands; pass/fail mode at level 1 needs only two.
                int num_scala = 8;
                pictureBox1.Image = null;
                if (this.VisRis_liv == 1 && verifica != "instab. kc")
                {
                    num_scala = 2;
                }
                try
                {
                    // Each band is given 46 px of height. The gradient adds one extra row for the
                    // 999 entry: 8 bands give 46 × 9 = 414 px.
                    int LHEIGHT = 46 * num_scala;

                    if (this.VisRis_liv == 2 || verifica == "instab. kc")
                    {
                        LHEIGHT = 46 * (num_scala + 1);
                    }
                    // The legend width follows PG1's parent but never drops below 160 px.
                    i = PG1.Parent.Width ;
                    if (i < 160)
                    {
                        i = 160 ;
                    }
                    Size dimensioni = new Size(i - 0, LHEIGHT - 0);


                    if (this.VisRis_liv == 1 && verifica != "instab. kc")
                    {
                        // The two-row pass/fail legend uses a fixed 170 px height in place of the
                        // computed one.
                        dimensioni.Height = 170;
                    }

                    Bitmap immagine = new System.Drawing.Bitmap(dimensioni.Width, dimensioni.Height);
                    pictureBox1.ClientSize = new Size(dimensioni.Width, dimensioni.Height);
                    pictureBox1.Image = immagine;

                    Color c = new Color();

                    // The initial brush colour comes from the colour at 1.2. If the reply has
                    // fewer than three parts, the swallowed exception leaves the missing channels
                    // at 0.
                    double val1 = 1.2;
                    string strcol = clFunctionsGen.verifica_get_color(val1, massimo);
                    strcol = strcol.Replace("(", "").Replace(")", "");
                    string[] strcols = strcol.Split(new Char[] { ',' });
                    int rr = 0;
                    int ll = 0;
                    int qq = 0;
                    try
                    {
                        rr = clFunctionsGen.func_converti_string_to_int(strcols[0].Trim());
                        ll = clFunctionsGen.func_converti_string_to_int(strcols[1].Trim());
                        qq = clFunctionsGen.func_converti_string_to_int(strcols[2].Trim());
                    }
                    catch { }

                    c = System.Drawing.Color.FromArgb(rr, ll, qq);
                    Rectangle rect = new Rectangle();

                    Brush b = new SolidBrush(c);
                    Pen p = new Pen(b, 1);
                    Font f = new Font("Arial", 10);
                    double myDouble = 50;
                    double altezza_banda = 30;
                    // Rows advance 34 px while bands are 30 px tall, leaving a 4 px gap between
                    // them.
                    double Double_NextY = 34;
                    string stringa = "";
                    double posY = 10;
                    pictureBox1.BorderStyle = BorderStyle.None;
                    pictureBox1.Top = 100;
                    pictureBox1.Left = 0;

                    using (Graphics gfx = Graphics.FromImage(immagine))
                    {
                        // pulisce il rettangolo
                        gfx.Clear(System.Drawing.Color.White);
                        // bordo
                        Rectangle boundsRect = new Rectangle(1, 1, dimensioni.Width - 2, dimensioni.Height - 2);
                        // The pen is switched to black so the border and every band outline are
                        // black, whatever colour it was created with.
                        p.Color = System.Drawing.Color.FromArgb(0, 0, 0);
                        gfx.DrawRectangle(p, boundsRect);

                        // titolo
                        stringa = "VERIFICA " + this.VisRis_Verifiche_tipi[this.VisRis_verifica].ToUpper();

                        // The title shown is the upper-cased name of the selected check, with
                        // "FLESSIONE" replaced by a longer label.
                        stringa = this.VisRis_Verifiche_tipi[this.VisRis_verifica].ToUpper();
                        if (stringa == "FLESSIONE")
                        {
                            stringa = "Presso-Fless. fuori piano";
                        }
                        gfx.DrawString(stringa, f, Brushes.Black, new PointF(9, (int)posY));
                        posY = posY + 15;

                        // combinazione
                        stringa = "inviluppo";
                        // A combination number of 0 or below is labelled as the envelope.
                        if (this.VisRis_combn_num > 0) stringa = this.VisRis_combn_num.ToString();
                        stringa = "comb. : " + stringa;
                        gfx.DrawString(stringa, f, Brushes.Black, new PointF(9, (int)posY));
                        posY = posY + 15;

                        // coeff. sicurezza
                        stringa = "coeff. sicurezza";
                        // The header names what the colours mean: pass/fail status at level 1,
                        // safety factor otherwise.
                        if (this.VisRis_liv == 1)
                        {
                            stringa = "status verifiche";
                        }
                        gfx.DrawString(stringa, f, Brushes.Black, new PointF(9, (int)posY));
                        posY = posY + Double_NextY;

                        for (i = 0; i < num_scala; i++)
                        {
                            rect.Width = 80;
                            rect.Height = (int)altezza_banda;
                            rect.X = 50;
                            rect.Y = (int)posY;
                            // scrive il valore accanto alla colormap
                            if (this.VisRis_liv == 2 || verifica == "instab. kc")
                            {

                                // With a single band there is no interval to divide, so the guard
                                // avoids a division by zero.
                                if (num_scala > 1)
                                {
                                    // Labels interpolate linearly from minimo to massimo. With
                                    // minimo 0.5, massimo 2.0 and 8 bands the step is 1.5/7 ≈
                                    // 0.214, giving 0.5, 0.71, … 2.0.
                                    val1 = minimo + i * (massimo - minimo) / (num_scala - 1);
                                }
                                else
                                {
                                    val1 = minimo;
                                }
                                stringa = Math.Round(val1, 2).ToString();
                                gfx.DrawString(stringa, f, Brushes.Black, new PointF(5, (int)posY));
                                posY += Double_NextY;

                                strcol = clFunctionsGen.verifica_get_color(val1, massimo);
                            }
                            else
                            {
                                // In pass/fail mode row 0 shows "VERIF." in green and row 1 shows
                                // "NON Ver." in red; the band is narrower and shifted right to
                                // make room for the labels.
                                rect.X = 80;
                                rect.Width = 60;
                                stringa = "VERIF.";
                                strcol = col_1;
                                if (i == 1)
                                {
                                    stringa = "NON Ver.";
                                    strcol = col_0;
                                }
                                gfx.DrawString(stringa, f, Brushes.Black, new PointF(2, (int)posY));
                                posY += Double_NextY;
                            }
                            // The "(r,g,b)" string is stripped of parentheses and split on commas.
                            // Unparsable or missing parts leave their channel at 0 because the
                            // exception is swallowed.
                            strcol = strcol.Replace("(", "").Replace(")", "");
                            strcols = strcol.Split(new Char[] { ',' });
                            rr = 0;
                            ll = 0;
                            qq = 0;
                            try
                            {
                                rr = clFunctionsGen.func_converti_string_to_int(strcols[0].Trim());
                                ll = clFunctionsGen.func_converti_string_to_int(strcols[1].Trim());
                                qq = clFunctionsGen.func_converti_string_to_int(strcols[2].Trim());
                            }
                            catch { }

                            c = new Color();
                            c = System.Drawing.Color.FromArgb(rr, ll, qq);

                            b = new SolidBrush(c);
                            gfx.FillRectangle(b, rect);
                            gfx.DrawRectangle(p, rect);

                        }
                        // An extra gradient row labelled 999 shows the neutral grey used for
                        // segments with no result.
                        if (this.VisRis_liv == 2 || verifica == "instab. kc")
                        {
                            rect.Width = 80;
                            rect.Height = (int)altezza_banda;
                            rect.X = 50;
                            rect.Y = (int)posY;

                            stringa = "999";
                            gfx.DrawString(stringa, f, Brushes.Black, new PointF(5, (int)posY));
                            posY += Double_NextY;

                            strcol = col_1;
                            strcol = strcol.Replace("(", "").Replace(")", "");
                            strcols = strcol.Split(new Char[] { ',' });
                            rr = 0;
                            ll = 0;
                            qq = 0;
                            try
                            {
                                // Its channels are set directly to 250, matching col_9999.
                                rr = 250;
                                ll = 250;
                                qq = 250;
                            }
                            catch { }

                            c = new Color();
                            c = System.Drawing.Color.FromArgb(rr, ll, qq);

                            b = new SolidBrush(c);
                            gfx.FillRectangle(b, rect);
                            gfx.DrawRectangle(p, rect);
                        }
                    }

                }
                catch (Exception ee)
                {
                    // A legend failure is only reported; the report below and the view setup still
                    // run.
                    MessageBox.Show("impossibile creare la tabella della colormap: \n" + ee.Message);
                }
                // The verification report is shown after the legend, using the structure's
                // xVerifiche document.
                show_report_WB(ref this.struttura_platformframe.xVerifiche, true, ref this.RTB_verifica, "") ;
            }
            catch (Exception e)
            {
                // numero_parete is set only in the first pass, so an error in the second pass or
                // the legend shows the last wall reached there.
                MessageBox.Show("Errore in fase di visualizzazione dei risultati (" + verifica + ")" + "\n(parete n." + numero_parete + "):\n" + e.Message);
            }

            // imposta la visualizzazione
            clFunctionDisegna.VD_imposta_vista(ref this.VD1, "VISW", "SHADEON", false);
            this.VD1.CommandAction.Zoom("A", null, null);
            this.tsbVD1Rotate.Visible = true;
        }

        private void visualizza_colormap_struttura(string mode)
        {
            // The count of the thirteen listed colour strings, 13.
            int num_scale_colormap = new System.Collections.Generic.List<string> { "(228,189,175)", "(205,131,105)", "(204,0,0)", "(255,0,0)", "(255,132,9)", "(255,255,0)",
                                                                                     "(51,153,51)", "(51,204,102)", "(102,255,153)", "(153,255,255)", "(51,153,255)", "(51,51,255)", "(0,0,153)" }.Count;
            // The count of stored wall types, raised to at least 1.
            int numero_scale_grafiche = this.struttura_platformframe.archivio_pareti.Count;
            if (numero_scale_grafiche == 0)
            {
                numero_scale_grafiche = 1;
            }

            string titolo = "Colormap pareti";
            RTB_report.Text = titolo;

            try
            {
                foreach (clParete_PlatformFrame c in this.struttura_platformframe.Pareti)
                {
                    // Walls with a negative tipo and beams are not drawn; the first exception
                    // stops the loop and is reported below.
                    if (c.tipo >= 0 && c.tag != "trave")
                    {
                        disegna_parete_PF_3D(c, ref this.VD2, false, false);
                    }
                }
            }
            catch (Exception e)
            {
                // Walls drawn before the failure stay in VD2.
                MessageBox.Show("Errore in fase di disegno colormap pareti:\n" + e.Message);
            }
        }
    }
}
