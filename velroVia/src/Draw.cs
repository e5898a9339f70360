/*
 * Builds small BriefFiniteElementNet models and solves each for one dead load case with Solve_MPC.
 * The models are a one- or two-bar strut, a two-rafter truss, a continuous beam with a text
 * report, and a random validation grid. Test_Brief_1 and draw_model render a model into a
 * PictureBox. They project nodes onto the XY plane, fit the drawing to the box with an integer
 * scale, draw circles, labels and bar outlines, crop, save drawk.bmp under the temp folder and
 * reload it into the control. The builders share the static modelB, and each one replaces it when
 * it starts. Errors are caught and shown in a MessageBox.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using BriefFiniteElementNet.Loads;
using BriefFiniteElementNet;
using BriefFiniteElementNet.Elements;
using BriefFiniteElementNet.Materials;
using BriefFiniteElementNet.Sections;

namespace velroVia
{
    /// <summary>
    /// Static helpers only; every method works on the shared modelB, on a model passed in, or on a
    /// local model, and reports problems through MessageBox instead of throwing.
    /// </summary>
    internal class Draw
    {
        #region variabili

        /// <summary>
        /// Colore primo piano
        /// </summary>
        public static Color Color = Color.Black;
        /// <summary>
        /// Holds the model last built by Test_Brief_1, Capriata_Brief_1 or
        /// Test_Brief_trave_3_appoggi; each assigns a fresh Model at its start, so after any of
        /// them returns this field is the model that method solved, while draw_model and
        /// Brief_Validation_1 leave it alone.
        /// </summary>
        public static Model modelB;
        #endregion
        #region file_test
        /// <summary>
        /// Modello di prova a puntone: risolve il modello e, se richiesto, lo disegna nella PictureBox
        /// </summary>
        public static void Test_Brief_1(int opt, int opt_verticale, bool bdisegna, ref PictureBox pb) // Test_Brief_1
        {
            #region locali

            // Replaces whatever model an earlier call left in modelB, so nodes and elements from a
            // previous run cannot leak into this one.
            modelB = new Model();
            string nomefile = "drawk.bmp";
            // The temp folder sits under the executable's folder; draw_model uses the same folder
            // and the same file name, so the two methods overwrite each other's image.
            string pathTemp = Path.Combine(Application.StartupPath, "temp");

            // assicuro che esista la cartella temp
            if (!Directory.Exists(pathTemp))
                Directory.CreateDirectory(pathTemp);

            string filename = Path.Combine(pathTemp, nomefile);
            Image immagine; //nuova immagine
            Bitmap bmp; //crea il bitmap
            Graphics draw; // il tavolo da disegno

            // Set to true only at the end of the drawing branch; it is local and not returned.
            bool TestBrief = false; //risultato Brief

            // Scratch variable reused below as swap temp, displacement holder, pixel margin, scale
            // ratio and crop padding, so its value depends on which step last wrote it.
            double dummy = 0;
            //materiale e sezione
            double c = 350;     //base
            double e = 11500;   //young
            double g = 650;     //Peso specifico materiale
            double h = 0; //coefficiente di Poisson lim{-1;0.5}
            // The Poisson coefficient is taken from clFunctionGen.coeff_Poisson with Young's
            // modulus e and the value g; an isotropic material needs it between -1 and 0.5.
            h = clFunctionGen.coeff_Poisson(e, g);
            double n = 200; //altezza 
            double o = 400;
            // Scale from the millimetre-style literals below to the model's units: 2000 * 0.001
            // gives a length of 2.0.
            double p = 0.001;   //coefficiente conversione differente da MM


            // Swaps n and o through dummy, so with opt_verticale == 1 the pair becomes n = 400, o
            // = 200.
            if (opt_verticale == 1)
            {
                dummy = n;
                n = o;
                o = dummy;
            }
            // nodi puntone
            double x1 = 2000 * p; //=> lunghezza effettiva = x1 (effettivo==piano)
            // Rise of the strut; with opt == 0 it drops to 1000 * 0.001 = 1.0, otherwise it stays
            // 2.0.
            double y1 = 2000 * p; //=> lunghezza effettiva = h(effettivo==inclinato da terra)
            if (opt == 0) y1 = 1000 * p;

            //posizione corde (dal basso alto)
            double v1 = (0.5 * x1) / 3;
            // With x1 = 2.0, v1 = (0.5 * 2.0) / 3 ≈ 0.333 and v2 = (2 * 2.0) / 3 ≈ 1.333, or ≈
            // 0.667 when opt == 0 makes y1 = 1.0.
            double v2 = (2 * y1) / 3;

            //limitazioni spinte
            double spinta_x_massima_consentita_in_dan = 500 * p;
            // Thrust limits scaled by p: 500 * 0.001 = 0.5 and 300 * 0.001 = 0.3.
            double spinta_z_massima_consentita_in_dan = 300 * p;

            //limitazione spostamento
            double spostamento_massimo_consentito_mm = 300 * p;
            // Displacement limits, both 300 * 0.001 = 0.3 in model units.
            double spostamento_rotazionale_massimo_consentito_mm = 300 * p;
            #endregion
            #region def_donofrio_pilastro

            // creo la section
            BaseMaterial mat = UniformIsotropicMaterial.CreateFromYoungPoisson(e, h);
            // Rectangle 0.2 by 0.4 in model units, fixed here regardless of the swapped n and o.
            UniformGeometric1DSection sec = new UniformGeometric1DSection(
                  SectionGenerator.GetRectangularSection(0.2, 0.4));

            int start_node_index = 0;
            int count = 0;
            bool appoggio_fisso_sx = true, appoggio_intermedio = true, appoggio_fisso_dx = true;
            int tipo_carico = 0;    //=> 0 tipo self_weight
            int avarage = 0;
            int num_nodi_pilastri = 1 + 2; // solo considero i 1+ tipo nodi
            int num_cavi = 2;

            #endregion
            #region mio_capriataUno

            // quota del secondo nodo di appoggio
            double z_appoggio = 0;
            // With opt == 1 the second support is raised to Z = y1 (2.0); otherwise it stays at
            // ground level.
            if (opt == 1) z_appoggio = y1;

            modelB.Nodes.Add(new Node(0, 0, 0)); //nodo appoggio
            // Node index 1; its Z comes from z_appoggio, which does not show in the drawing
            // because only X and Y are plotted.
            modelB.Nodes.Add(new Node(x1, 0, z_appoggio)); //nodo appoggio
            // The third node exists only for opt == 1, at (2 * x1, y1, 0) = (4.0, 2.0, 0); later
            // code checks Nodes.Count > 2 or Elements.Count > 1 before touching it.
            if (opt == 1)
                modelB.Nodes.Add(new Node(2 * x1, y1, 0));


            // Order is DX, DY, DZ, RX, RY, RZ; this mixed pattern is replaced a few lines below,
            // where node 0 becomes fully fixed.
            modelB.Nodes[0].Constraints = new Constraint(DofConstraint.Fixed, DofConstraint.Fixed, DofConstraint.Fixed,
                                                         DofConstraint.Released, DofConstraint.Fixed, DofConstraint.Released);

            // All six degrees of freedom of node 1 are free; the node is held only through the
            // bars attached to it.
            modelB.Nodes[1].Constraints = new Constraint(DofConstraint.Released, DofConstraint.Released, DofConstraint.Released,
                                                         DofConstraint.Released, DofConstraint.Released, DofConstraint.Released);

            if (opt == 1)
                modelB.Nodes[2].Constraints = new Constraint(DofConstraint.Released, DofConstraint.Released, DofConstraint.Released,
                                                             DofConstraint.Released, DofConstraint.Released, DofConstraint.Released);


            // Repeats the release of the third node in shorthand, so when it exists it ends up
            // fully released either way.
            if (modelB.Nodes.Count > 2)
                modelB.Nodes[2].Constraints = Constraints.Released;  // nodo superiore 

            //vincolo di nodo appoggio in modelB.Nodes[0] serve per forza
            modelB.Nodes[0].Constraints = Constraints.Fixed;

            #region andata

            // One variable reused for every bar created and later for the element fetched by label
            // for results.
            BarElement ss;

            // For opt == 0 the model has two nodes: node 0 fully fixed and node 1 fully free,
            // which makes a cantilever.
            if (opt == 0)
            {   // appoggio fisso solo nel primo nodo
                modelB.Nodes[0].Constraints = Constraints.Fixed;
                modelB.Nodes[1].Constraints = new Constraint(DofConstraint.Released, DofConstraint.Released, DofConstraint.Released,
                                                            DofConstraint.Released, DofConstraint.Released, DofConstraint.Released);
            }


            // Counts the nodes actually created (2 or 3) so the labelling loop matches the model.
            num_nodi_pilastri = modelB.Nodes.Count;
            for (int i = 0; i < num_nodi_pilastri; i++)
            {
                Node nd = modelB.Nodes[i];
                // Label and Tag are "1", "2", "3"; the label is what the drawing writes next to
                // each circle.
                nd.Label = (i + 1).ToString();
                nd.Tag = (i + 1).ToString();
            }


            #region trave1

            int endvalue = 1;
            // Picks the end node of the first bar: index 1 unless opt is 100 and a third node exists.
            if (opt == 100 && modelB.Nodes.Count > 2)  // se non usi il carrellone in alto
                endvalue = 2;
            // With the indices above this is node 0 to node 1 in every case except opt == 100 with
            // a third node present, where it runs to node 2.
            ss = (new BarElement(modelB.Nodes[0], modelB.Nodes[endvalue]));
            modelB.Elements.Add(ss);
            ss.Section = sec;
            ss.Material = mat;
            // The load and result code finds this bar by the label "puntone11", so the label text
            // must match exactly.
            ss.Label = "puntone11";
            // Fixed release conditions at both ends mean the bar is rigidly connected to its nodes
            // and transmits moments.
            ss.StartReleaseCondition = Constraints.Fixed;
            ss.EndReleaseCondition = Constraints.Fixed;
            // Frees every degree of freedom of the end node again, overriding any support set on
            // it earlier.
            ss.EndNode.Constraints = Constraints.Released;


            if (opt == 1)
            {
                // Second bar from node 1 to node 2, created only when the third node exists; it
                // keeps the release conditions BarElement starts with.
                ss = (new BarElement(modelB.Nodes[1], modelB.Nodes[2]));
                modelB.Elements.Add(ss);
                ss.Section = sec;
                ss.Material = mat;
                ss.Label = "puntone12";
            }
            #endregion

            // carico e sigla
            // è un asta che in estrema sintesi riceve solo t_z
            double v_c = -35; // in Dan/m oppure Dan/mm
            // Factor 1 keeps the magnitude at -35; with the +Z local direction below the load acts
            // along the bar's local -Z.
            double v_mag = 1 * v_c;



            //preparo carico definito
            LoadCase lc1 = new LoadCase("permanente 1", LoadType.Dead);
            // Built but not filled or used later in this method.
            LoadCombination cmb1 = new LoadCombination();

            Vector direzione = new Vector(0, 0, 1);
            // The load is expressed in the bar's local axes, so its direction follows each bar's
            // orientation and not the global Z.
            UniformLoad uload1 = new UniformLoad(lc1, direzione, v_mag,
                                            CoordinationSystem.Local);


            //sistemo carico in fase di andata
            if (opt_verticale == 1)
            {
                //applico carico
                modelB.Elements["puntone11"].Loads.Add(uload1);
                // Loads are added only when opt_verticale == 1; in other runs the model is solved
                // without any load. The same UniformLoad instance is shared by both bars.
                if (modelB.Elements.Count > 1) modelB.Elements["puntone12"].Loads.Add(uload1);
            }

            #endregion

            #region Calculatedative

            // A solver failure is reported in a MessageBox, and the method then goes on to the
            // drawing block.
            try
            {
                // Solves the model with the multi-point-constraint solver; the results below are
                // read per load case.
                modelB.Solve_MPC();

                //sollecitazioni
                LoadCombination myCombination2 = new LoadCombination();
                // A combination with factor 1 on lc1; the result calls below use lc1 directly.
                myCombination2[lc1] = 1;
                //resultati M0 er puntone 11
                ss = (modelB.Elements["puntone11"] as BarElement);
                // The bar's isoparametric coordinate runs from -1 at the start node to +1 at the
                // end node, so 0.01 is just past mid-length.
                Force m0_1 = ss.GetExactInternalForceAt(0.01, lc1);
                double mm_1 = m0_1.Mx;
                // Node 0 is fully fixed, so this reads the displacement of the support node.
                Displacement disp1 = modelB.Nodes[0].GetNodalDisplacement(lc1);

                // spostamento verticale del secondo nodo
                dummy = modelB.Nodes[1].GetNodalDisplacement(lc1).DZ;
                if (opt == 1)
                {
                    // Read only when the third node exists; the value stays in a local of this
                    // block.
                    double dz_nodo3 = modelB.Nodes[2].GetNodalDisplacement(lc1).Displacements.Z;
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show("Error solution brief:\n" + ee.Message);
            }

            #endregion
            #endregion

            #region draw
            try
            {
                int raporto = 1000;
                // Initial pixels per model unit: a node at X = 2.0 maps to 20 before the fit
                // factor is applied.
                double fattduez = 10;
                // Bounding box in the order min X, min Y, max X, max Y, as the
                // "bottom_left_top_right" note says.
                double[] confini = new double[4];
                double prima = 0;
                // Used as the circle diameter when drawing and as the box margin around each node.
                double draw_raggio_nodo = 10; //raggio in pixel 
                // bottom_left_top_right

                foreach (Node nd in modelB.Nodes)
                {
                    if (nd == null) continue;

                    // Only X and Y enter the box, so the picture is a projection onto the XY plane
                    // and Z offsets do not show.
                    double[] pt_sample = new double[] { nd.Location.X * fattduez, nd.Location.Y * fattduez };
                    // When prima is 0 the box is set to the degenerate box at this point before
                    // Box_from_Point widens it.
                    if (prima == 0) confini = new double[] { pt_sample[0], pt_sample[1], pt_sample[0], pt_sample[1] };
                    // Box_from_Point returns the box widened to take in the point plus the given
                    // margins.
                    confini = clFunctionGen.Box_from_Point(confini, pt_sample, draw_raggio_nodo, draw_raggio_nodo, draw_raggio_nodo);
                }
                // bottom_left_top_right


                foreach (Element st in modelB.Elements)
                {
                    if (st == null) continue;
                    // For two-node elements the margin grows with the section depth; other
                    // elements get a zero margin.
                    int nnodi = st.Nodes.Length;
                    dummy = 0;

                    // draw the brief bar
                    if (nnodi == 2)
                    {
                        double m1 = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).Iy);
                        double m2 = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).Iz);
                        double m3 = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).A);
                        // Recovers base and height from area and the two second moments; with a
                        // 0.2 by 0.4 rectangle the larger side 0.4 times 10 gives a margin of 4.
                        double[] pt_sample = clFunctionGen.section_get_b_h_from_AJyJz(m3, m1, m2, 0);
                        dummy = fattduez * Math.Max(pt_sample[0], pt_sample[1]);
                    }

                    for (int i = 0; i < nnodi; i++)
                    {
                        double[] pt_sample = new double[] { st.Nodes[i].Location.X * fattduez, st.Nodes[i].Location.Y * fattduez };

                        // Each element end widens the box by the section margin computed above.
                        confini = clFunctionGen.Box_from_Point(confini, pt_sample, dummy, dummy, dummy);
                    }

                }

                //coordinate nodi finali
                double dx = -confini[0] + 50;
                double dy = -confini[1] + 50;


                // Box height and width in pre-fit pixels; either can be 0 when all nodes share a
                // coordinate.
                double hw = confini[3] - confini[1];
                double bw = confini[2] - confini[0];
                double ddd = 0.05 * bw;         //senza questa aggiunta il disegno è tangente al bordo immagine


                //raporto di fattibilità draw_bmp
                dummy = (float)(pb.Width) / bw;
                if (bw == 0) dummy = 1;

                // Height fit ratio, with the same fallback to 1 when the height is 0.
                double hh = (float)(pb.Height) / hw;
                if (!(hw != 0)) hh = 1;

                // raporto
                int raporto_TBH = (int)(Math.Floor(Math.Min(dummy, hh)));
                if (raporto_TBH < 1) raporto_TBH = 1;
                // sfrutto l'effetto scala su tutto il resto

                fattduez *= raporto_TBH;

                // The scale above has already been computed from pb.Width and pb.Height; only the
                // rendering and file steps depend on bdisegna.
                if (bdisegna && (pb != null))
                {
                    // draw the brief model
                    try
                    {
                        float size_text = 20;
                        // Pixel-based 20 px font for node labels, so the text size does not change
                        // with the fit factor.
                        Font font = new Font(FontFamily.GenericSansSerif, size_text, FontStyle.Regular, GraphicsUnit.Pixel);
                        Brush brush = Brushes.Black;
                        bool logo_fatto = false;
                        // test u=> bitmap

                        bmp = new Bitmap(pb.Width, pb.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

                        // svuoto il file
                        if (File.Exists(filename))
                        {
                            // Opening and closing a reader leaves the existing file unchanged; an
                            // exception here, such as another process holding the file, goes to
                            // the catch below.
                            using (var stream = new System.IO.StreamReader(filename))
                            {
                                stream.Close();
                                stream.Dispose();
                            }

                        }

                        Graphics dr;
                        // The Graphics object draws onto the in-memory bitmap and is disposed when
                        // the using block ends.
                        using (draw = dr = (Graphics.FromImage(bmp)))
                        {
                            // Fills the bitmap white, since a new 32bpp ARGB bitmap starts
                            // transparent.
                            draw.FillRectangle(Brushes.White, 0, 0, bmp.Width, bmp.Height);

                            #region draw_nodo
                            // disegno ciascun nodo nodo della cls
                            Pen myPen = new Pen(System.Drawing.Color.Black);
                            foreach (Node nd in modelB.Nodes)
                            {
                                if (nd == null) continue;

                                // disegno il cerchietto corrispondente 
                                hw = pb.Height - (nd.Location.Y * fattduez + dy);
                                // Subtracting half the diameter from both coordinates centres the
                                // circle of size draw_raggio_nodo on the node.
                                double[] pt_sample = new double[] { nd.Location.X * fattduez + dx - draw_raggio_nodo / 2, hw - draw_raggio_nodo / 2 };
                                draw.DrawEllipse(myPen, (float)pt_sample[0], (float)pt_sample[1],
                                                          (float)draw_raggio_nodo, (float)draw_raggio_nodo);

                                // disegno la label
                                string label = nd.Label;
                                // Label placed 10 px to the right of the circle's corner and one
                                // text height above it.
                                draw.DrawString(label, font, brush, (float)(pt_sample[0] + 10), (float)pt_sample[1] - size_text);

                            }
                            #endregion

                            #region draw_trave
                            //disegno lo scheletro dell'elemento

                            Pen maroonPen = new Pen(System.Drawing.Color.Maroon);

                            // Despite their names, H_stz and b_stz first hold Iy and Iz and are
                            // then overwritten with the recovered height and base.
                            double H_stz = 0;
                            double b_stz = 0;
                            double Area = 0;

                            foreach (Element st in modelB.Elements)
                            {
                                if (st == null) continue;
                                int nnodi = st.Nodes.Length;
                                dummy = 0;

                                // draw the brief bar
                                if (nnodi == 2)
                                {
                                    H_stz = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).Iy);
                                    b_stz = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).Iz);
                                    Area = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).A);
                                    // Returns base in slot 0 and height in slot 1, as the two
                                    // assignments below read them.
                                    double[] bh_beam_section = clFunctionGen.section_get_b_h_from_AJyJz(Area, H_stz, b_stz, 0);
                                    b_stz = bh_beam_section[0];
                                    H_stz = bh_beam_section[1];

                                    // End points in shifted pixel units with Y not yet flipped;
                                    // beam_get_points_long receives pb.Height together with them.
                                    double[] smp = new double[] { st.Nodes[0].Location.X * fattduez + dx,
                                                              st.Nodes[0].Location.Y * fattduez + dy};
                                    double[] smp1 = new double[] { st.Nodes[1].Location.X * fattduez + dx,
                                                              st.Nodes[1].Location.Y * fattduez + dy};
                                    // Outline points of the bar drawn as a strip of depth H_stz
                                    // scaled by the current pixel factor.
                                    System.Drawing.Point[] tr_points = clFunctionGen.beam_get_points_long(smp, smp1, H_stz, (float)fattduez, true, pb.Height);

                                    // disegno il contorno
                                    draw.DrawPolygon(maroonPen, tr_points);
                                }

                                // adjust the limits
                                for (int i = 0; i < nnodi; i++)
                                {
                                    // Divides by raporto_TBH to bring points back to the pre-fit
                                    // scale, because the box is multiplied by raporto_TBH just
                                    // below.
                                    double[] pt_sample = new double[] { st.Nodes[i].Location.X * fattduez / raporto_TBH, st.Nodes[i].Location.Y * fattduez / raporto_TBH };

                                    confini = clFunctionGen.Box_from_Point(confini, pt_sample, dummy, dummy, dummy);
                                }
                            }
                            #endregion

                            // sistemo i confini

                            dummy = 0.1 * pb.Width;
                            // Converts the box to fitted pixels and pads each side by 10% of the
                            // control width, e.g. 80 px for an 800 px box.
                            confini[0] = confini[0] * raporto_TBH - dummy;
                            confini[1] = confini[1] * raporto_TBH - dummy;
                            confini[2] = confini[2] * raporto_TBH + dummy;
                            confini[3] = confini[3] * raporto_TBH + dummy;

                            //coordinate nodi finali
                            int x, y;
                            // Crop origin: left edge shifted by dx, and top row flipped from the
                            // box's max Y; both are clamped to 0 so the crop starts inside the
                            // bitmap.
                            x = Math.Max(0, (int)(confini[0] + dx));
                            y = Math.Max(0, (int)(pb.Height - (confini[3] + dy)));

                            // size del crop x-w
                            int w = Math.Min((int)(confini[2] + dx), bmp.Width) - x;
                            int h_crop = Math.Min((int)(pb.Height - (confini[1] + dy)), bmp.Height) - y;

                            // porto allo intorno
                            bmp = clFunctionGen.Bitmap_crop(bmp, x, y, w, h_crop);
                            #region salvataggio_temp

                            try
                            {
                                // A failed delete is ignored; FileMode.Create below truncates an
                                // existing file anyway.
                                if (File.Exists(filename)) File.Delete(filename);
                            }
                            catch { };
                            bool salvato = true;

                            // Writes the cropped image as BMP, then frees the bitmap inside the
                            // same using block.
                            using (System.IO.FileStream stream = new System.IO.FileStream(filename, FileMode.Create))
                            {
                                bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                                bmp.Dispose();
                                stream.Dispose();
                                stream.Close();

                            }
                            #endregion

                            #region lettura_immagine

                            // faccio il refresh della immagine
                            bool immagine_letta = false;

                            // Reads the file back through a stream; copying into a new Bitmap
                            // detaches the image from the stream, which GDI+ otherwise needs kept
                            // open for the image's lifetime.
                            using (System.IO.FileStream stream = new System.IO.FileStream(filename, FileMode.Open))
                            {
                                using (Image letta = Image.FromStream(stream))
                                    immagine = new Bitmap(letta);     // importo l'immagine dal file locale
                            }

                            // The PictureBox takes the copied bitmap and Invalidate schedules a
                            // repaint.
                            pb.Image = immagine;

                            pb.Invalidate();
                            // FileMode.Create on the existing file truncates it, so drawk.bmp is
                            // left empty on disk once the image is shown.
                            using (System.IO.FileStream stream = new System.IO.FileStream(filename, FileMode.Create))
                            {
                                stream.Close();
                            }

                            // faccio pulizia 
                            draw.Dispose();
                            bmp = null;
                            #endregion
                        }
                    }
                    catch (Exception ee)
                    {
                        // Any drawing or file error is shown with its message alone, and execution
                        // continues to the lines below.
                        MessageBox.Show(ee.Message);

                    }

                    // If drawk.bmp does not exist at this point, StreamReader throws and the outer
                    // catch reports it.
                    using (System.IO.StreamReader stream = new System.IO.StreamReader(filename))
                    {
                        stream.Close();
                        stream.Dispose();
                    }

                    TestBrief = true;
                }

                // Hands the temp folder path to the shell, which opens the folder; this runs
                // whether or not anything was drawn.
                System.Diagnostics.Process.Start(pathTemp);
            }
            catch (Exception ee)
            {
                // Catches failures from the scale computation and the file checks outside the
                // inner try.
                System.Windows.Forms.MessageBox.Show("Impossibile disegnare l'elemento:\n" + ee.Message);
            }
            #endregion

        }


        // modello capriata
        public static void Capriata_Brief_1(int opt, int opt_verticale) //Capriata_Brief_1
        {
            #region locali

            // Starts a new shared model for the two-rafter truss.
            modelB = new Model();
            // caratteristiche puntone
            double b = 0;   //larghezza

            //materiale e sezione
            double c = 350;     //base
            double e = 11500;   //young
            double g = 650;     //Peso specifico materiale
            double h = 0; //coefficiente di Poisson lim{-1;0.5}
            h = clFunctionGen.coeff_Poisson(e, g);
            double n = 200; //altezza 
            double o = 400;
            double p = 0.001;   //coefficiente conversione differente da MM


            // Uses b as swap temp, so n and o become 400 and 200 when opt_verticale == 1.
            if (opt_verticale == 1)
            {
                b = n;
                n = o;
                o = b;
            }
            // nodi puntone
            double x1 = 4000 * p; //=> lunghezza effettiva = x1 (effettivo==piano)
            double x2 = 1000 * p;
            if (opt == 55550) x2 = 1000 * p;

            //posizione corde (dal basso alto)
            double v1 = (0.5 * x1) / 3;
            double v2 = (2 * x2) / 3;

            //limitazioni spinte
            double spinta_x_massima_consentita_in_dan = 500 * p;
            double spinta_z_massima_consentita_in_dan = 300 * p;

            //limitazione spostamento
            double spostamento_massimo_consentito_mm = 300 * p;
            double spostamento_rotazionale_massimo_consentito_mm = 300 * p;
            #endregion
            #region def_donofrio_pilastro

            // creo la section
            UniformGeometric1DSection sec = new UniformGeometric1DSection(
                                                        SectionGenerator.GetRectangularSection(p * n, p * o));
            // The section just above is p * n by p * o, 0.2 by 0.4, or 0.4 by 0.2 after the swap.
            BaseMaterial mat = UniformIsotropicMaterial.CreateFromYoungPoisson(e, h);

            int start_node_index = 0;
            int count = 0;
            bool appoggio_fisso_sx = true, appoggio_intermedio = true, appoggio_fisso_dx = true;
            int tipo_carico = 0;    //=> 0 tipo self_weight
            int avarage = 0;
            int num_nodi_pilastri = 1 + 2; // solo considero i 1+ tipo nodi
            int num_cavi = 2;

            #endregion
            #region mio_capriataUno

            // opt = 150 => colmo alla quota degli appoggi
            if (opt == 150) x2 = 0;

            // Supports at X = 0 and X = 4.0; the apex is at (2.0, 0, 1.0), raised in Z, or at
            // support level when opt == 150.
            modelB.Nodes.Add(new Node(0, 0, 0)); //nodo appoggio
            modelB.Nodes.Add(new Node(x1, 0, 0)); //nodo appoggio
            modelB.Nodes.Add(new Node(x1 / 2, 0, x2));


            // These mixed patterns are replaced a few lines below: both supports fully fixed, apex
            // fully free.
            modelB.Nodes[0].Constraints = new Constraint(DofConstraint.Fixed, DofConstraint.Fixed, DofConstraint.Fixed,
                                                         DofConstraint.Fixed, DofConstraint.Released, DofConstraint.Fixed);

            modelB.Nodes[1].Constraints = new Constraint(DofConstraint.Released, DofConstraint.Fixed, DofConstraint.Fixed,
                                                         DofConstraint.Fixed, DofConstraint.Fixed, DofConstraint.Fixed);

            modelB.Nodes[2].Constraints = new Constraint(DofConstraint.Released, DofConstraint.Fixed, DofConstraint.Released,
                                                         DofConstraint.Fixed, DofConstraint.Released, DofConstraint.Fixed);


            //vincolo di nodo appoggio in modelB.Nodes[0] serve per forza
            modelB.Nodes[0].Constraints = Constraints.Fixed;
            // Both supports are clamped, so the truss is held only at indices 0 and 1 and node 2
            // relies on the rafters.
            modelB.Nodes[1].Constraints = Constraints.Fixed;
            modelB.Nodes[2].Constraints = Constraints.Released;  // nodo superiore 

            #region andata
            BarElement ss;

            // Three nodes here, so the labels are "1", "2" and "3".
            num_nodi_pilastri = modelB.Nodes.Count;

            for (int i = 0; i < num_nodi_pilastri; i++)
            {
                Node nd = modelB.Nodes[i];
                nd.Label = (i + 1).ToString();
                nd.Tag = (i + 1).ToString();
            }


            #region trave1


            //trasferisco il vincolo
            Constraint release_da_attribuire = new Constraint(DofConstraint.Fixed, DofConstraint.Fixed,
                                                DofConstraint.Fixed, DofConstraint.Fixed,
                                                DofConstraint.Released, DofConstraint.Fixed);

            int endvalue = 1;
            if (opt == 100)  // se non usi il carrellone in alto
                endvalue = 2;
            // First rafter from the left support to the apex, labelled "puntone11" for lookup in
            // the load and result code.
            ss = (new BarElement(modelB.Nodes[0], modelB.Nodes[2]));
            modelB.Elements.Add(ss);
            ss.Section = sec;
            ss.Material = mat;
            ss.Label = "puntone11";
            // Both ends of the first rafter release only RY, the rotation about the local y axis,
            // so it acts as pinned at both ends for in-plane bending.
            ss.StartReleaseCondition = release_da_attribuire;
            ss.EndReleaseCondition = release_da_attribuire;



            // Second rafter from the right support to the apex; only its start end gets the RY
            // release, and its apex end keeps the condition BarElement starts with.
            ss = (new BarElement(modelB.Nodes[1], modelB.Nodes[2]));
            modelB.Elements.Add(ss);
            ss.Section = sec;
            ss.Material = mat;
            ss.Label = "puntone21";
            ss.StartReleaseCondition = release_da_attribuire;


            #endregion

            // carico e sigla
            // è un asta che in estrema sintesi riceve solo t_z
            bool opt_h = false;
            // Positive magnitude along local -Z, the same sense as the -35 along +Z used in the
            // other builders.
            double v_c = 35; // in Dan/m oppure Dan/mm
            double v_mag = 1 * v_c;



            //preparo carico definito
            LoadCase lc1 = new LoadCase("permanente 1", LoadType.Dead);
            LoadCombination cmb1 = new LoadCombination();

            Vector direzione = new Vector(0, 0, -1);
            UniformLoad uload1 = new UniformLoad(lc1, direzione, v_mag,
                                            CoordinationSystem.Local);

            UniformLoad uload2 = new UniformLoad(lc1, direzione, 0,
                                            CoordinationSystem.Local);

            //applico carico
            modelB.Elements["puntone11"].Loads.Add(uload1);
            // Both rafters share one UniformLoad instance of magnitude 35 on case lc1.
            modelB.Elements["puntone21"].Loads.Add(uload1);


            #region Calculatedative

            try
            {
                // Solver errors are caught below and shown in a MessageBox.
                modelB.Solve_MPC();

                //sollecitazioni
                LoadCombination myCombination2 = new LoadCombination();
                myCombination2[lc1] = 1;
                //resultati M0 er puntone 11
                BarElement ee = (modelB.Elements["puntone11"] as BarElement);
                // Internal force just past mid-length of the left rafter, with the coordinate
                // running from -1 to +1 along the bar.
                Force m0_1 = ee.GetExactInternalForceAt(0.01, lc1);
                double mm_1 = m0_1.Mx;
                Displacement disp1 = modelB.Nodes[0].GetNodalDisplacement(lc1);


                Displacement disp2 = modelB.Nodes[1].GetNodalDisplacement(lc1);

                // Displacement of the apex, the only free node; the vertical part is read into ds
                // below.
                Displacement disp3 = modelB.Nodes[2].GetNodalDisplacement(lc1);

                // No node tests opt == 1 elsewhere in this method; the apex Z read here is kept in
                // a local.
                if (opt == 1)
                {
                    double dz_nodo3 = modelB.Nodes[2].GetNodalDisplacement(lc1).Displacements.Z;
                }

                // ritorno spostamento node top (tutt. ms)
                double ds = disp3.DZ;
                // Apex vertical displacement turned into text and kept in a local; the method
                // returns nothing.
                string valore = ds.ToString();
            }
            catch (Exception ee)
            {
                MessageBox.Show("Error solution brief:\n" + ee.Message);
            }

            #endregion
            #endregion
            #endregion

        }



        #region funzioni_varie
        /// <summary>
        /// Puts a hinge on the end of beam that sits at node index start_node and clamps the other
        /// end; if the beam runs start_node to end_node the start gets the hinge, and if it runs
        /// the other way the end gets it. If neither orientation matches, the release conditions
        /// stay as they are, and any exception is swallowed.
        /// </summary>
        public static void beam_set_constraints__plane_hinge(int start_node, int end_node, ref BarElement beam)
        {
            // A null beam leaves nothing to change.
            if (beam == null) return;

            // Order DX, DY, DZ, RX, RY, RZ: only RY is released, the rest fixed.
            Constraint release = new Constraint(DofConstraint.Fixed, DofConstraint.Fixed,
                                             DofConstraint.Fixed, DofConstraint.Fixed,
                                             DofConstraint.Released, DofConstraint.Fixed);

            // Node.Index is compared with the two indices passed in; a mismatch on both orders
            // changes nothing.
            try
            {
                //verifico quale è s e e
                if (beam.StartNode.Index == start_node && beam.EndNode.Index == end_node)
                {
                    beam.StartReleaseCondition = release;
                    beam.EndReleaseCondition = Constraints.Fixed;
                }
                else
                if (beam.StartNode.Index == end_node && beam.EndNode.Index == start_node)
                {
                    beam.EndReleaseCondition = release;
                    beam.StartReleaseCondition = Constraints.Fixed;

                }

            }
            catch { }
        }


        #endregion

        #region validazione
        /// <summary>
        /// Self-check on a random 3D grid: for each bar, the internal displacement at the two ends
        /// is compared with the nodal displacements turned into local axes. The differences are
        /// kept in locals, and nothing is shown or returned.
        /// </summary>
        public static void Brief_Validation_1()
        {
            int m = 2, n = 2, p = 1;
            // Grid of m by n by p cells with m = 2, n = 2, p = 1, built entirely from bar
            // elements.
            Model model1 = StructureGenerator.Generate3DBarElementGrid(m, n, p);

            //define randomized section for each bar
            StructureGenerator.SetRandomiseSections(model1);

            //apply random nodal load
            StructureGenerator.AddRandomiseNodalLoads(model1, new LoadCase[] { LoadCase.DefaultLoadCase });

            //apply random uniform load on beams
            StructureGenerator.AddRandomiseBeamUniformLoads(model1, new LoadCase[] { LoadCase.DefaultLoadCase });

            // Adds random support displacements with the given 0.1 scale, so the check also covers
            // prescribed movements.
            StructureGenerator.AddRandomDisplacements(model1, 0.1);

            //solve the system
            model1.Solve_MPC();

            //prepare local results for beams
            foreach (var el in model1.Elements)
            {
                var bar = el as BarElement;
                // Non-bar elements, if any, are skipped since the checks below call bar methods.
                if (bar == null) continue;

                // Provides the rotation between global and local axes for this bar.
                var tm = bar.GetTransformationManager();
                var len = (bar.StartNode.Location - bar.EndNode.Location).Length;

                //compare results on both ends of element
                Displacement left = bar.GetInternalDisplacementAt(-1, LoadCase.DefaultLoadCase),
                             right = bar.GetInternalDisplacementAt(+1, LoadCase.DefaultLoadCase);

                //get local results
                Displacement ldi = tm.TransformGlobalToLocal(bar.StartNode.GetNodalDisplacement(LoadCase
                    .DefaultLoadCase));
                // End node displacement in local axes; the start node is handled the same way just
                // above.
                Displacement rdi = tm.TransformGlobalToLocal(bar.EndNode.GetNodalDisplacement(LoadCase
                    .DefaultLoadCase));

                //compute difference
                Displacement dil = ldi - left;
                // A zero difference at both ends means the interpolated displacement matches the
                // nodal solution at the bar ends.
                Displacement dir = rdi - right;

                // The larger of the two end errors, taken separately for translations and
                // rotations.
                double displacementPrecision = Math.Max(dil.Displacements.Length, dir.Displacements.Length);
                double rotationPrecision = Math.Max(dil.Rotations.Length, dir.Rotations.Length);

                int nDigits = 10;

                var localStiffness = bar.GetLocalStifnessMatrix();
                var ldv = Displacement.ToVector(ldi);
                var rdv = Displacement.ToVector(rdi);
                // 12 rows because a two-node bar has 6 degrees of freedom at each end.
                Matrix r1 = new Matrix(12, 1);
                // Internal force at coordinate 0, the bar's mid-length.
                Force lf = bar.GetInternalForceAt(0);


                var my = lf.Mx;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Disegna il modello corrente nella PictureBox
        /// </summary>
        public static int draw_model(ref Model model, ref PictureBox pb) //draw_model
        {
            #region locali
            // A null model returns at once; every path of this method returns 1.
            if (!(model != null)) return 1;
            // Same temp folder and file as Test_Brief_1, so a call here overwrites that method's
            // image.
            string nomefile = "drawk.bmp";
            string pathTemp = Path.Combine(Application.StartupPath, "temp");

            string filename = Path.Combine(pathTemp, nomefile);
            Image immagine; //nuova immagine
            Bitmap bmp; //crea il bitmap
            Graphics draw; // il tavolo da disegno


            // assicuro che esista la cartella temp
            if (!Directory.Exists(pathTemp))
                Directory.CreateDirectory(pathTemp);

            bool TestBrief = false; //risultato Brief

            double dummy = 0;
            #endregion
            #region draw
            // Starting defaults; nnodi0 is overwritten with the real node count on the next
            // statement.
            int nnodi0 = 3;     //no giunti interni
            int nnodi1 = 2;     //no nodi estr

            // Overwrites the default of 3 with the real node count of model.
            nnodi0 = model.Nodes.Count;

            try
            {
                int raporto = 1000;
                // 10 pixels per model unit before the integer fit factor is applied.
                double fattduezero = 10;
                double[] confini = new double[4];
                // When prima is 0, each node starts the box at its own point before the margin is
                // added.
                double prima = 0;
                double draw_raggio_nodo = 10; //raggio in pixel
                // bottom_left_top_right

                foreach (var nd in model.Nodes)
                {
                    if (nd == null) continue;
                    // X and Y only, so the drawing of this model is also a projection onto the XY
                    // plane.
                    double[] pt_sample = new double[] { nd.Location.X * fattduezero,
                                                      nd.Location.Y *fattduezero };
                    if (prima == 0)
                        confini = new double[] { pt_sample[0], pt_sample[1], pt_sample[0], pt_sample[1] };

                    // Widens the box by the node circle size on each side.
                    confini = clFunctionGen.Box_from_Point(confini, pt_sample, draw_raggio_nodo,
                        draw_raggio_nodo, draw_raggio_nodo);
                }
                // bottom_left_top_right


                foreach (var st in model.Elements)
                {
                    if (st == null) continue;
                    int nnodi = st.Nodes.Length;
                    dummy = 0;

                    // draw the brief bar
                    if (nnodi == 2)
                    {
                        double m1 = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).Iy);
                        double m2 = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).Iz);
                        double m3 = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).A);
                        double[] pt_sample = clFunctionGen.section_get_b_h_from_AJyJz(m3, m1, m2, 0);
                        // Margin equal to the larger section side times the scale, e.g. 0.4 * 10 =
                        // 4 pixels.
                        dummy = fattduezero * Math.Max(pt_sample[0], pt_sample[1]);
                    }

                    for (int i = 0; i < nnodi; i++)
                    {
                        double[] pt_sample = new double[] { st.Nodes[i].Location.X * fattduezero,
                                           st.Nodes[i].Location.Y *fattduezero };

                        confini = clFunctionGen.Box_from_Point(confini, pt_sample, dummy, dummy, dummy);
                    }
                }

                //coordinate nodi finali
                double dx = -confini[0] + 50;
                double dy = -confini[1] + 50;


                double hw = confini[3] - confini[1];
                double bw = confini[2] - confini[0];
                double ddd = 0.05 * bw;         //senza questa aggiunta il disegno è tangente al bordo immagine


                //raporto di fattibilità draw_bmp
                dummy = (float)(pb.Width) / bw;
                if (bw == 0) dummy = 1;

                double hh = (float)(pb.Height) / hw;
                if (!(hw != 0)) hh = 1;

                // raporto
                int raporto_TBH = (int)(Math.Floor(Math.Min(dummy, hh)));
                if (raporto_TBH < 1) raporto_TBH = 1;
                // sfrutto l'effetto scala su tutto il resto

                fattduezero *= raporto_TBH;

                // pb has already been read above, so this check guards only the rendering that
                // follows.
                if (pb != null)
                {
                    #region drawbrief
                    // draw the brief model
                    try
                    {
                        float size_text = 20;
                        Font font = new Font(FontFamily.GenericSansSerif, size_text, FontStyle.Regular, GraphicsUnit.Pixel);
                        Brush brush = Brushes.Black;
                        bool logo_fatto = false;
                        // test u=> bitmap

                        bmp = new Bitmap(pb.Width, pb.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

                        // svuoto il file
                        if (File.Exists(filename))
                        {
                            // Opening and closing a reader leaves the file's bytes unchanged; a
                            // locked file sends control to the catch below.
                            using (var stream = new System.IO.StreamReader(filename))
                            {
                                stream.Close();
                                stream.Dispose();
                            }

                        }

                        Graphics dr;
                        using (draw = dr = (Graphics.FromImage(bmp)))
                        {
                            // White background over the whole bitmap before nodes and bars are
                            // drawn.
                            draw.FillRectangle(Brushes.White, 0, 0, bmp.Width, bmp.Height);

                            #region draw_nodo
                            // disegno ciascun nodo nodo della cls
                            Pen myPen = new Pen(System.Drawing.Color.Black);
                            foreach (var nd in model.Nodes)
                            {
                                if (nd == null) continue;

                                // disegno il cerchietto corrispondente 
                                hw = pb.Height - (nd.Location.Y * fattduezero + dy);
                                double[] pt_sample = new double[] { nd.Location.X * fattduezero + dx - draw_raggio_nodo / 2,
                                                                    hw - draw_raggio_nodo / 2 };
                                draw.DrawEllipse(myPen, (float)pt_sample[0], (float)pt_sample[1],
                                                          (float)draw_raggio_nodo, (float)draw_raggio_nodo);

                                // disegno la label
                                string label = nd.Label;
                                // Node labels come from Node.Label, so a model without labels
                                // shows circles with no text.
                                draw.DrawString(label, font, brush, (float)(pt_sample[0] + 10), (float)pt_sample[1] - size_text);

                            }
                            #endregion

                            #region draw_trave
                            //disegno lo scheletro dell'elemento

                            Pen maroonPen = new Pen(System.Drawing.Color.Maroon);

                            double H_stz = 0;
                            double b_stz = 0;
                            double Area = 0;

                            foreach (var st in model.Elements)
                            {
                                if (st == null) continue;
                                int nnodi = st.Nodes.Length;
                                dummy = 0;

                                // draw the brief bar
                                if (nnodi == 2)
                                {
                                    // Iy and Iz are read into these names and then replaced with
                                    // the recovered base and height.
                                    H_stz = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).Iy);
                                    b_stz = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).Iz);
                                    Area = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).A);
                                    double[] bh_beam_section = clFunctionGen.section_get_b_h_from_AJyJz(Area, H_stz, b_stz,0);
                                    b_stz = bh_beam_section[0];
                                    H_stz = bh_beam_section[1];

                                    double[] smp = new double[]
                                        {
                                                                  st.Nodes[0].Location.X *fattduezero + dx,
                                                                  st.Nodes[0].Location.Y * fattduezero + dy
                                            };
                                    double[] smp1 = new double[]
                                    {
                                                                  st.Nodes[1].Location.X * fattduezero + dx,
                                                                  st.Nodes[1].Location.Y *fattduezero + dy
                                        };
                                    // The strip polygon for the bar uses the recovered height
                                    // H_stz and the fitted pixel scale.
                                    System.Drawing.Point[] tr_points = clFunctionGen.beam_get_points_long(smp, smp1, H_stz, (float)fattduezero, true, pb.Height);

                                    // disegno il contorno
                                    draw.DrawPolygon(maroonPen, tr_points);
                                }

                                // adjust the limits
                                for (int i = 0; i < nnodi; i++)
                                {
                                    // Back to the pre-fit scale so the multiplication by
                                    // raporto_TBH below is not applied twice.
                                    double[] pt_sample = new double[] { st.Nodes[i].Location.X*fattduezero / raporto_TBH,
                                                    st.Nodes[i].Location.Y*fattduezero / raporto_TBH };

                                    confini = clFunctionGen.Box_from_Point(confini, pt_sample, dummy, dummy, dummy);
                                }
                            }
                            #endregion

                            // sistemo i confini

                            dummy = 0.1 * pb.Width;
                            // Box to fitted pixels, plus 10% of the control width as padding on
                            // each side.
                            confini[0] = confini[0] * raporto_TBH - dummy;
                            confini[1] = confini[1] * raporto_TBH - dummy;
                            confini[2] = confini[2] * raporto_TBH + dummy;
                            confini[3] = confini[3] * raporto_TBH + dummy;

                            //coordinate nodi finali
                            int x, y;
                            x = Math.Max(0, (int)(confini[0] + dx));
                            // Top row of the crop, obtained by flipping the box's max Y; clamped
                            // at 0.
                            y = Math.Max(0, (int)(pb.Height - (confini[3] + dy)));

                            // size del crop x-w
                            int w = Math.Min((int)(confini[2] + dx), bmp.Width) - x;
                            // Crop height, clipped to the bitmap's bottom edge.
                            int h = Math.Min((int)(pb.Height - (confini[1] + dy)), bmp.Height) - y;

                            // porto allo intorno
                            bmp = clFunctionGen.Bitmap_crop(bmp, x, y, w, h);
                            #region salvataggio_temp

                            try
                            {
                                // Delete errors are ignored because the FileStream below uses
                                // FileMode.Create.
                                if (File.Exists(filename)) File.Delete(filename);
                            }
                            catch { };
                            bool salvato = true;

                            using (System.IO.FileStream stream = new System.IO.FileStream(filename, FileMode.Create))
                            {
                                // Saves the cropped image in BMP format, then frees it.
                                bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                                bmp.Dispose();
                                stream.Dispose();
                                stream.Close();

                            }
                            #endregion

                            #region lettura_immagine

                            // faccio il refresh della immagine
                            bool immagine_letta = false;

                            // The copy made through new Bitmap lets the file stream close while
                            // the image stays usable.
                            using (System.IO.FileStream stream = new System.IO.FileStream(filename, FileMode.Open))
                            {
                                using (Image letta = Image.FromStream(stream))
                                    immagine = new Bitmap(letta);     // importo l'immagine dal file locale
                            }

                            pb.Image = immagine;

                            // Schedules a repaint; Refresh below forces it right away.
                            pb.Invalidate();
                            // Truncates drawk.bmp to zero bytes after it has been shown.
                            using (System.IO.FileStream stream = new System.IO.FileStream(filename, FileMode.Create))
                            {
                                stream.Close();
                            }

                            // faccio pulizia 
                            draw.Dispose();
                            bmp = null;
                            #endregion
                        }
                    }
                    catch (Exception ee)
                    {
                        MessageBox.Show(ee.Message);

                    }

                    // Throws when drawk.bmp is missing, and the outer catch then shows the
                    // message.
                    using (System.IO.StreamReader stream = new System.IO.StreamReader(filename))
                    {
                        stream.Close();
                        stream.Dispose();
                    }

                    TestBrief = true;
                    #endregion
                }
                // Opens the temp folder through the shell after each drawing attempt that gets
                // this far.
                System.Diagnostics.Process.Start(pathTemp);
                // Forces the PictureBox to repaint now instead of waiting for the queued
                // invalidation.
                pb.Refresh();
            }
            catch(Exception ee)
            {
                MessageBox.Show("Impossibile disegnare l'elemento:\n" + ee.Message);
            }


            #endregion

            return 1;
        }

        /// <summary>
        /// Builds a straight beam along X on num_appoggi supports spaced passo apart, with optional
        /// left and right cantilevers. It loads every bar, solves, and writes nodes, bars, end and
        /// mid moments, reactions and displacements into RTB as plain text.
        /// </summary>
        public static void Test_Brief_trave_3_appoggi(int num_appoggi, double passo, double Lsbalzo_sx,
            double Lsbalzo_dx, ref RichTextBox RTB)
        {
            // Outer guard; errors outside the inner blocks are reported with the "(2)" message at
            // the end.
            try
            {

            modelB = new Model();

            RTB.Clear();
            // The report starts with the number of supports; every later section appends to
            // RTB.Text.
            RTB.Text = "CALCOLO TRAVE SU " + num_appoggi.ToString() + "\n\n";    //mezzaria senza sbalzi

            #region variabili_locali

            // Ends up as the X of the last support, which positions the right cantilever; the
            // drawing block later reuses it as a pixel margin.
            double duezero = 0;

            //materiale e sezione
            double c = 350;     //base
            double e = 11500;   //young
            double g = 650;     //Peso specifico materiale
            double h = 0; //coefficiente di Poisson lim{-1;0.5}
            h = clFunctionGen.coeff_Poisson(e, g);
            double n = 200; //altezza 
            double o = 400;
            double p = 0.001;
            #endregion

            // Input clamping: at least 2 supports, a spacing of 4 when passo is not positive, and
            // negative cantilever lengths treated as 0.
            if (num_appoggi < 2) num_appoggi = 2;
            if (passo <= 0) passo = 4;
            if (Lsbalzo_dx < 0) Lsbalzo_dx = 0;
            if (Lsbalzo_sx < 0) Lsbalzo_sx = 0;
            //condizioni di vincolo e caratteristiche del carico
            #region prep_dati

            //preparo carico definito
            BaseMaterial mat = UniformIsotropicMaterial.CreateFromYoungPoisson(e, h);
            // n / 1000 by o / 1000 gives the same 0.2 by 0.4 rectangle as the other builders.
            UniformGeometric1DSection sec = new UniformGeometric1DSection(
                                                        SectionGenerator.GetRectangularSection(n / 1000, o / 1000));

            // mito piano vuol rappresentare l'intradosso di una struttura
            // quindi devo tenere conto dell'altezza per trovare il suo reale effetto sul
            // telaio

            bool mito_piano = true;


            // numero delle travi
            int ntravi = num_appoggi - 1;

            // Each cantilever adds one bar; for example 3 supports with both cantilevers give 2 +
            // 2 = 4 bars.
            if (Lsbalzo_sx > 0) ntravi++;
            if (Lsbalzo_dx > 0) ntravi++;

            //numero nodi
            int nnodi1 = ntravi + 1;
            int nnodi = ntravi;


            // Every degree of freedom fixed except RY, so each support acts as a pin for bending
            // in the XZ plane.
            Constraint nodo_dofreio = new Constraint(DofConstraint.Fixed, DofConstraint.Fixed,
                                             DofConstraint.Fixed, DofConstraint.Fixed,
                                             DofConstraint.Released, DofConstraint.Fixed);
            Constraint nodo_senza_dofreio = new Constraint(DofConstraint.Fixed, DofConstraint.Fixed,
                                             DofConstraint.Fixed, DofConstraint.Fixed,
                                             DofConstraint.Fixed, DofConstraint.Fixed);
            #endregion

           
            #region def_trave

            // nodi estremali
            if (Lsbalzo_sx > 0)
            {
                // The left cantilever node comes first, at X = -Lsbalzo_sx, so node order follows
                // increasing X.
                modelB.Nodes.Add(new Node(-Lsbalzo_sx, 0, 0)); // nodo di partenza x
                // Index 0 is the node just added; the cantilever tip is fully free.
                modelB.Nodes[0].Constraints = Constraints.Released;         
            }
            duezero = 0;
            // The first support's index is 1 when a left cantilever exists and 0 otherwise.
            int index_appoggio = modelB.Nodes.Count;
            for (int i = 0; i < num_appoggi; i++)
            {
                duezero = i * passo;
                // Supports at X = 0, passo, 2 * passo and so on; with passo 4 and 3 supports they
                // are at 0, 4 and 8, and duezero ends at 8.
                modelB.Nodes.Add(new Node(i * passo, 0, 0));        //=> unghezza effettiva = x1 (effettivo==piano)
                modelB.Nodes[index_appoggio].Constraints = nodo_dofreio;
                index_appoggio++;
            }

            if (Lsbalzo_dx > 0)
            {
                // Right tip at the last support's X plus the cantilever length, e.g. 8 + 1.5 =
                // 9.5.
                modelB.Nodes.Add(new Node(duezero + Lsbalzo_dx, 0, 0)); // nodo di partenza x
                modelB.Nodes[index_appoggio].Constraints = Constraints.Released;
            }

            // The real node count, e.g. 3 supports plus both cantilevers gives 5 nodes.
            nnodi1 = modelB.Nodes.Count;
            RTB.Text += "NODI tot : " + nnodi1.ToString() + "\n";

            for (int i = 0; i < nnodi1; i++)
            {
                var nd = modelB.Nodes[i];
                // Labels start at "1" while the report also prints the zero-based index in
                // brackets.
                nd.Label = (i + 1).ToString();
                nd.Tag = (i + 1).ToString();
                RTB.Text += "- nodo (" + i.ToString() + ") " + nd.Tag + " - X=";
                RTB.Text += nd.Location.X.ToString() + " ; Y = " + nd.Location.Y.ToString() + " ; Z = " +
                nd.Location.Z.ToString() + "\n";
            }
            // travi
            nnodi = 1;
            // One bar between each pair of consecutive nodes, which relies on nodes having been
            // added in increasing X.
            nnodi = nnodi1 - 1;

            RTB.Text += "\n TRAVI tot : " + nnodi.ToString() + "\n";
            for (int i = 0; i < nnodi; i++)
            {
                // Bar i joins node i to node i + 1; with fixed release conditions at both ends the
                // beam is continuous through every node.
                var ss = new BarElement(modelB.Nodes[i], modelB.Nodes[i + 1]);
                modelB.Elements.Add(ss);
                ss.Section = sec;
                ss.Material = mat;
                // Bars are labelled "asta1", "asta2" and so on, but the load and result loops
                // reach them by index.
                ss.Label = "asta" + (i + 1).ToString();
                ss.StartReleaseCondition = Constraints.Fixed;
                ss.EndReleaseCondition = Constraints.Fixed;
                RTB.Text += "\n- trave (" + i.ToString() + ") " + ss.Label + ") nodo I : " +
                    ss.StartNode.Tag + " - nodo F = " + ss.EndNode.Tag;
            }


            #endregion

            #region carico

            // Factor 1 keeps -35; with the +Z local direction below the load acts along local -Z.
            double v_c = -35; // in Dan/m oppure Dan/mm
            double v_mag = 1 * v_c;



            //preparo carico definito
            LoadCase lc1 = new LoadCase("permanente 1", LoadType.Dead);
            LoadCombination cmb1 = new LoadCombination();

            Vector direzione = new Vector(0, 0, 1);
            UniformLoad uload1 = new UniformLoad(lc1, direzione, v_mag,
                                            CoordinationSystem.Local);

            // applico carico
            for (int i = 0; i < nnodi; i++)
            {
                // Every bar gets the same UniformLoad instance of load case lc1.
                modelB.Elements[i].Loads.Add(uload1);
            }



            #endregion

            #region Calculatedative
            // Set true only when the solve and the report both complete.
            bool TestBrief = false;
            #region str_calcolo
            try
            {
                // A solver failure skips the whole report section and shows a MessageBox; the
                // drawing block still runs.
                modelB.Solve_MPC();

                //sollecitazioni
                LoadCombination myCombination2 = new LoadCombination();
                myCombination2[lc1] = 1;
                //resultati M0 er puntone 11


                double mm_1 = 0;

                BarElement ee;
                for (int i=0;i<nnodi;i++)
                { ee = (modelB.Elements[i] as BarElement);

                    // -0.999999 lies just inside the start end on the -1 to +1 coordinate, and
                    // 0.999999 below lies just inside the far end.
                    mm_1 = ee.GetExactInternalForceAt(-0.999999, lc1).My;
                    Force m0_1 = ee.GetExactInternalForceAt(0, lc1);
                    Force m0_2 = ee.GetExactInternalForceAt(0.999999, lc1);

                    // All three printed values are My, read at the start, the middle and the end
                    // of the bar.
                    RTB.Text += "\n- My (" + i.ToString() + ") " + ee.Label +
                        " My,i : " + (Math.Round(mm_1, 2)).ToString();
                    RTB.Text += " ; Mx,m = " + (Math.Round(m0_1.My, 2)).ToString();
                    RTB.Text += " ; Mx,f = " + (Math.Round(m0_2.My, 2)).ToString() + "\n";

                }

                for (int i = 0; i < modelB.Nodes.Count; i++)
                {
                    var nd = modelB.Nodes[i];
                    // Support reaction of the node for lc1, printed as My, Mx and the vertical
                    // force Fz.
                    Force d1 = nd.GetSupportReaction(lc1);
                    RTB.Text += "\n- nodo (" + i.ToString() + ") " + nd.Label +
                                  " : My : " + (Math.Round(d1.My, 4)).ToString();
                    RTB.Text += " ; Mx = " + (Math.Round(d1.Mx, 4)).ToString();
                    RTB.Text += " ; Vz = " + (Math.Round(d1.Fz, 4)).ToString() + "\n";

                    // Vertical displacement and rotation about Y, rounded to 4 decimals for the
                    // report.
                    Displacement disp1 = nd.GetNodalDisplacement(lc1);
                    RTB.Text += " displac. dz = " + (Math.Round(disp1.DZ, 4)).ToString();
                    RTB.Text += " rot. Ry = " + (Math.Round(disp1.RY, 4)).ToString();
                }

                // Reached only when every bar and node line has been written.
                TestBrief = true;

                // ritorno spostamento node top (tutt. ms)
                double ds = modelB.Nodes[2].GetNodalDisplacement(lc1).Displacements.Z;
            }
            catch (Exception ee)
            {
                // Solver or result errors end the report section here.
                MessageBox.Show("Error solution brief:\n" + ee.Message);
            }
            #endregion
            #endregion

            #region draw_brief
            try
            {
                int raporto = 1000;
                // Starting scale of 10 pixels per model unit, as in the other drawing blocks.
                double fattduezero = 10;
                double[] confini = new double[4];
                // bottom_left_top_right
                #region limiti_schema

                double prima = 0;
                // Node circle size used as the box margin around each node.
                double draw_raggio_nodo = 10; //raggio in pixel

                foreach (Node nd in modelB.Nodes)
                {
                    if (nd == null) continue;
                    // X and Y only, so a beam lying on the X axis gives a box with no height apart
                    // from the margins.
                    double[] pt_sample = new double[] { nd.Location.X * fattduezero, nd.Location.Y * fattduezero };
                    // When prima is 0 the box is set to this node's point before it is widened.
                    if (prima == 0) confini = new double[] { pt_sample[0], pt_sample[1], pt_sample[0], pt_sample[1] };
                    confini = clFunctionGen.Box_from_Point(confini, pt_sample, draw_raggio_nodo, draw_raggio_nodo, draw_raggio_nodo);
                }
                // bottom_left_top_right

                foreach (Element st in modelB.Elements)
                {
                    if (st == null) continue;
                    int nnodi_el = st.Nodes.Length;
                    duezero = 0;

                    // draw the brief bar
                    if (nnodi_el == 2)
                    {
                        double m1 = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).Iy);
                        double m2 = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).Iz);
                        double m3 = (((((st as BarElement).Section).GetCrossSectionPropertiesAt(0))).A);
                        double[] pt_sample = clFunctionGen.section_get_b_h_from_AJyJz(m3, m1, m2, 0);
                        // duezero now holds the section margin, e.g. 0.4 * 10 = 4 pixels.
                        duezero = fattduezero * Math.Max(pt_sample[0], pt_sample[1]);
                    }

                    for (int i = 0; i < nnodi_el; i++)
                    {
                        double[] pt_sample = new double[] { st.Nodes[i].Location.X * fattduezero, st.Nodes[i].Location.Y * fattduezero };

                        // Each bar end widens the box by the section margin.
                        confini = clFunctionGen.Box_from_Point(confini, pt_sample, duezero, duezero, duezero);
                    }

                }

                //coordinate nodi finali
                double dx = -confini[0] + 50;
                double dy = -confini[1] + 50;


                // Box height and width in pre-fit pixels.
                double hw = confini[3] - confini[1];
                double bw = confini[2] - confini[0];
                double ddd = 0.05 * bw;         //senza questa aggiunta il disegno è tangente al bordo immagine


                //raporto di fattibilità
                double hh = 1;
                // hh stays 1 in both cases.
                if (hw == 0) hh = 1;

                // raporto
                int raporto_TBH = (int)(Math.Floor(Math.Min(duezero, hh)));
                // floor(min(duezero, 1)) is at most 1, e.g. min(4, 1) gives 1, and the check keeps
                // it at 1 when the margin is below 1.
                if (raporto_TBH < 1) raporto_TBH = 1;
                // sfrutto l'effetto scala su tutto il resto

                fattduezero *= raporto_TBH;
                #endregion

                bool dis_duezero = true;

                try
                {
                    // The label font is created inside its own try, and a failure there is only
                    // reported.
                    float size_text = 20;
                    Font font = new Font(FontFamily.GenericSansSerif, size_text, FontStyle.Regular, GraphicsUnit.Pixel);
                    Brush brush = Brushes.Black;
                    bool logo_fatto = false;
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.Message);

                }

                // Clears the margin value.
                duezero = 0;
            }
            catch(Exception ee2)
            {
                // Reports failures from the box and scale steps.
                MessageBox.Show("Impossibile disegnare la trave su più appoggi:\n" + ee2.Message);
            }
            #endregion
        
            // Normal exit once the report and the drawing steps are done.
            return;
            }
        catch (Exception ee)
            {
                // Catches errors outside the inner blocks, such as a null RTB or a failure while
                // building nodes and bars.
                MessageBox.Show("(2) Impossibile calcolare la trave su più appoggi:\n" + ee.Message);

            }
        }


    }
}
