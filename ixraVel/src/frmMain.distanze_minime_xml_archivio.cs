/*
 * Supports the timber structure editor form with geometry, drawing and archive helpers: signed
 * hole-to-edge distances on plates, point-to-segment distances, transformation matrices built from
 * step lists, shear on the most loaded fastener under forces and moment, and timber class lookup
 * for beams. Drawing helpers work on the VD1 drawing control: they load a floor's DXF plan, pick
 * points for aligned dimensions, insert center-mark blocks and turn a polyline the user draws into
 * a platform-frame wall. The XML helpers create, edit and check bracket and component entries in
 * the archive at ArchivioComponentiFile. Each archive edit reloads the document, changes nodes in
 * memory and saves it back, often with a second copy ending in "_temp.xml". The center-mark insert
 * builds its block on first use, so the two center-mark methods share the block name
 * "libblk_center_point".
 */
namespace ixraVel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Management;
    using System.Windows.Forms;
    using System.Xml;
    using VDProLib5;

    public partial class frmMain : Form
    {
        /// <summary>
        /// Returns one value per vertex row: entry k-1 holds the distance from edge (k-1 → k) to
        /// the nearest hole of foratura n_foratura. The last entry is never written and stays 0. A
        /// value is negative when a hole lies outside the plate outline. addPin = 1 adds the
        /// foratura insertion point to each hole position, and 0 uses the holes' own coordinates.
        /// Returns null for a null plate or an index past the end of Forature.
        /// </summary>
        private double[] func_calcola_distanze_minime_fori_lati_piastra(clPiastra piastra, int n_foratura, int addPin)
        {
            if (piastra == null) { return null; }
            if (piastra.Forature.Count <= n_foratura) { return null; }
            clForatura fr = piastra.Forature[n_foratura];

            // With fewer than 3 vertices there is no usable outline, so a b × h rectangle from the
            // origin is used instead. Its first point is repeated as a fifth row, so the loop
            // below sees exactly 4 edges.
            double[,] ListVertex = piastra.VertexList;
            int k = 0;

            if (piastra.VertexList.GetLength(0) < 3)
            {
                ListVertex = new double[5, 2];
                k = 0; ListVertex[k, 0] = 0; ListVertex[k++, 1] = 0;
                ListVertex[k, 0] = piastra.b; ListVertex[k++, 1] = 0;
                ListVertex[k, 0] = piastra.b; ListVertex[k++, 1] = piastra.h;
                ListVertex[k, 0] = 0; ListVertex[k++, 1] = piastra.h;
                ListVertex[k, 0] = 0; ListVertex[k++, 1] = 0;
            }

            double[] Pini, Pfin;

            double[] LstDist = new double[ListVertex.GetLength(0)];

            // The outline is added as a closed polyline in a block of the active document only so
            // the inside test below has an entity to test against.
            vdBlock blkTemp = this.VD1.ActiveDocument.Blocks.Add("temp", this.P0);
            vdPolyline PltTemp = blkTemp.AddPolyLine(ListVertex);
            PltTemp.Flag = VdConstPlineFlag.PlFlagCLOSE;

            int mdist;
            double dmin, dist;

            // The loop starts at k = 1 because each pass measures the edge from row k-1 to row k.
            mdist = 1;
            k = 1;
            for (; k < ListVertex.GetLength(0); k++)
            {

                Pini = new double[2] { ListVertex[k - 1, 0], ListVertex[k - 1, 1] };
                Pfin = new double[2] { ListVertex[k, 0], ListVertex[k, 1] };

                // Sentinel start value: if the foratura has no holes, every edge reports 10000000.
                dmin = 10000000;

                foreach (clForo fro in fr.Fori)
                {

                    // The sign is reset for each hole, so an outside hole does not make the next
                    // hole's distance negative.
                    mdist = 1;
                    // Example: foratura Pin (100, 50) and hole Pin (20, 10) with addPin 1 give Pp
                    // = (120, 60); with addPin 0 they give (20, 10).
                    double[] Pp = new double[2] { addPin * fr.Pin[0] + fro.Pin[0], addPin * fr.Pin[1] + fro.Pin[1] };

                    // The inside test uses Pp, the same position that is measured below.
                    if (!clFunctionsGen.func_Verifica_punto_interno_pl(Pp, PltTemp, ref this.VD1))
                    {
                        // Outside holes get a negative distance, so any outside hole makes the
                        // edge minimum negative and that edge shows up first.
                        mdist = -1;
                    }

                    dist = func_calcola_distanza_Pto_retta(Pp, Pini, Pfin, false);

                    // The absolute value drops whatever sign the distance routine returns, so only
                    // the inside/outside test decides the sign.
                    dist = mdist * Math.Abs(dist);

                    if (dist < dmin) { dmin = dist; }
                }

                LstDist[k - 1] = dmin;
            }

            return LstDist;

        }
        /// <summary>
        /// Drops a 10000-unit line from Pto perpendicular to P1–P2 and measures the distance from
        /// Pto to where it meets P1–P2. When estendi is false, mode 5 is passed to geomInters
        /// instead of 0. If no intersection comes back, the distance to P1 is used. The result is
        /// rounded to a whole number.
        /// </summary>
        private double func_calcola_distanza_Pto_retta(double[] Pto, double[] P1, double[] P2, bool estendi)
        {
            double dist;
            double angle = clFunctionsGen.geomAngle(P1, P2);
            double[] Int = clFunctionsGen.geomPolar(Pto, angle + PI / 2, 10000);
            short mode_intersect = 0;
            if (!estendi) { mode_intersect = 5; }
            Int = clFunctionsGen.geomInters(mode_intersect, Pto, Int, P1, P2);
            dist = clFunctionsGen.geomDistance(Pto, Int);
            if (Int == null) { dist = clFunctionsGen.geomDistance(Pto, P1); }

            // Math.Round with 0 digits rounds halves to even: 12.5 gives 12 and 13.5 gives 14.
            return Math.Round(dist, 0);
        }

        /// <summary>
        /// Looks the value up by exact equality against the listed diameters. Any other input, such
        /// as 7.0 or 8.0001, returns 0, so callers must pass the exact tabulated value.
        /// </summary>
        private double func_d_AC_vite(double d)
        {
            double res = 0;

            if (d == 3.0) { res = 6.4; }
            if (d == 4.0) { res = 8.1; }
            if (d == 5.0) { res = 9.2; }
            if (d == 6.0) { res = 11.5; }
            if (d == 8.0) { res = 15.0; }
            if (d == 10.0) { res = 19.6; }
            if (d == 12.0) { res = 22.1; }
            if (d == 16.0) { res = 27.7; }
            if (d == 20.0) { res = 34.6; }
            if (d == 24.0) { res = 41.6; }
            if (d == 30.0) { res = 53.1; }
            if (d == 36.0) { res = 63.5; }

            return res;
        }

        /// <summary>
        /// Replaces MatrX with a fresh matrix, then applies each {type, value} pair in list order:
        /// 1–3 rotate about X, Y and Z, and 4–6 translate along X, Y and Z. Order matters because
        /// each step composes onto the previous ones, so rotating then translating differs from the
        /// reverse.
        /// </summary>
        private void func_calcola_MatrX(ref vdmatrix MatrX, List<double[]> ListMatrX, ref AxVDProLib5.AxVDPro VD, string id)
        {

            // The caller's matrix reference is replaced before any step runs, so even after an
            // error the caller gets the new matrix with only the steps applied so far.
            MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
            MatrX.Init();

            double mattype = -1;
            double param = 0.0;
            try
            {
                foreach (double[] MX in ListMatrX)
                {
                    mattype = MX[0];
                    param = MX[1];
                    double p1 = 0.0;
                    double p2 = 0.0;
                    // The type is matched through its text form: 1.0 becomes "1" and matches,
                    // while a non-integer type such as 1.5 becomes "1.5", matches no case and is
                    // skipped.
                    switch (mattype.ToString())
                    {
                        //case 1-> RotX
                        case "1":
                            MatrX.RotateX(param);
                            break;

                        // case 2 -> RotY
                        case "2":
                            MatrX.RotateY(param);
                            break;

                        // case 3 -> RotZ
                        case "3":
                            MatrX.RotateZ(param);
                            break;

                        // case 4 -> Trax
                        case "4":
                            p1 = param;
                            MatrX.Translate(p1, 0, 0);
                            break;

                        // case 5 -> Tray
                        case "5":
                            p2 = param;
                            MatrX.Translate(0, p2, 0);
                            break;
                        // case 6 -> Traz
                        case "6":

                            double p3 = param;
                            MatrX.Translate(0, 0, p3);
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A pair shorter than two elements throws here. Steps already applied stay in
                // MatrX and the rest of the list is not processed.
                MessageBox.Show("Errore nella conversione della matrice " + id + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Only acts in "struttura_PF" mode, where the floor with the given number is found in the
        /// platform-frame structure. The DXF chosen in the dialog is stored on that floor and
        /// loaded into VD1.
        /// </summary>
        private void func_scegli_dxf_piano(int numero)
        {
            clPiano PianoX=null;
            if (this.Glob_mode == "struttura_PF")
            {
                PianoX = clFunctionsGen.func_Find_piano("", numero, ref this.struttura_platformframe.Piani);
            }

            if (PianoX == null) { return; }

            OpenFileDialog mySelectDialog = new OpenFileDialog();

            string Directory_used = this.DirPrj;
            // A missing project folder falls back to an empty initial folder and leaves the choice
            // to the dialog.
            if (!System.IO.Directory.Exists(Directory_used)) { Directory_used = ""; };

            string filter = "file DXF(*.dxf)|*.dxf";

            mySelectDialog.FileName = "";
            mySelectDialog.InitialDirectory = Directory_used;
            mySelectDialog.Filter = filter;
            mySelectDialog.Multiselect = false;

            // The dialog opens preset to the floor's current plan. Its result is not checked, so
            // if it closes while the name still points to an existing file, that file is reloaded.
            mySelectDialog.FileName = PianoX.file_pianta_dxf;
            mySelectDialog.ShowDialog();
            if (!System.IO.File.Exists(mySelectDialog.FileName)) { return;}

            PianoX.file_pianta_dxf = mySelectDialog.FileName;
            // VD1 is cleared before the file is opened, so the plan replaces whatever drawing was
            // shown.
            this.clear_VD1();
            this.VD1.ActiveDocument.Open(PianoX.file_pianta_dxf, 0, 0);
            this.VD1.CommandAction.Zoom("E");

            this.VD1.Tag = "reset_layers";
        }

        /// <summary>
        /// Replaces the beam's timber material with a copy of the archive entry for its class. It
        /// keeps the family and DM2018 column, and does nothing for class "utente" or for a valid
        /// user-defined material.
        /// </summary>
        private void func_verifica_legno_trave(clTrave trave)
        {
            if (trave == null) { return; }
            if (trave.legno == null) { return; }
            if (trave.legno.classe == "utente") { return; }

            // se il materiale definito dall'utente è valido allora non si aggiorna
            if (trave.legno.utente == 1)
            {
                if (trave.legno.fc0k <= 0) { trave.legno.utente = 0; }
                if (trave.legno.fc90k <= 0) { trave.legno.utente = 0; }
                if (trave.legno.fmk <= 0) { trave.legno.utente = 0; }
                if (trave.legno.ft0k <= 0) { trave.legno.utente = 0; }
                if (trave.legno.ft90k <= 0) { trave.legno.utente = 0; }
                if (trave.legno.fvk <= 0) { trave.legno.utente = 0; }
                if (trave.legno.E005 <= 0) { trave.legno.utente = 0; }
                if (trave.legno.E0m <= 0) { trave.legno.utente = 0; }
                if (trave.legno.utente == 1) { return; }
            }

            // The archive is loaded lazily the first time it is needed.
            if (frmMain.ArchivioMaterialeLegno.Count == 0) { leggi_ArchivioLegno_XML(); }
            string classe = trave.legno.classe;

            clMaterialeLegno MatLegno = null;

            // verifica istanazione materiale definito dall'utente
            int tipo = trave.legno.lamellare_famiglia;
            int col_0 = trave.legno.colonna_DM2018;
            if (trave.legno.utente == 1) { return; }

            int k;
            // Up to five lookups. After each miss the class text is normalized: "EN" and ":"
            // become "-", a leading "-" is removed and only the part before the first "-" is kept.
            // Example: "C24-EN338" misses, becomes "C24--338" and then "C24", and the next pass
            // looks up "C24".
            for (k = 0; k < 5; k++)
            {
                MatLegno = clFunctionsGen.legno_definisci_materiale_da_classe(classe, 0, ref frmMain.ArchivioMaterialeLegno);

                if (MatLegno != null)
                {
                    if (MatLegno.tipo == null) { MatLegno.determina_tipo(); }
                    trave.legno = clFunctionsGen.materiale_legno_get_copy(MatLegno);
                    trave.legno.lamellare_famiglia = tipo;
                    trave.legno.colonna_DM2018 = col_0;
                    // frk defaults to 2·ft90k and is capped there: ft90k = 0.4 gives frk at most
                    // 0.8.
                    if (trave.legno.frk == 0) { trave.legno.frk = 2 * trave.legno.ft90k; }
                    trave.legno.frk = Math.Min(trave.legno.frk, 2 * trave.legno.ft90k);
                    trave.legno.classe_servizio = trave.classe_servizio;
                    // For service class 3 the warning does not stop the assignment, and the
                    // material is still applied.
                    if (MatLegno.limitazioni.Contains("noclasse3") && trave.classe_servizio == 3)
                    {
                        MessageBox.Show("Attenzione! Il legno classe '" + MatLegno.classe +
                            "' non è ammesso in classe di servizio 3.", "verifica materiale legno",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return;
                }
                else
                {
                    char sep = '-';

                    classe = classe.Replace("EN", "-");
                    classe = classe.Replace("en", "-");
                    classe = classe.Replace("En", "-");
                    classe = classe.Replace(":", "-");
                    classe = classe.Trim();

                    if (classe.StartsWith("-")) { classe = classe.Substring(1, classe.Length - 1);  }
                    if (classe.Contains("-") && !classe.StartsWith("-"))
                    {
                        classe = classe.Split(sep)[0];
                    }
                }
            }

            // After five misses the beam gets a default material and the user is warned with the
            // beam name.
            if (MatLegno == null) 
            {
                trave.legno = new clMaterialeLegno();
                MessageBox.Show("Attenzione! verificare materiale legno " + trave.nome);
            }

        }
        /// <summary>
        /// Asks for three points. Object snap is on for the two measured points and off for the
        /// third, which only places the dimension line. The aligned dimension uses the DimStyle2
        /// style.
        /// </summary>
        private void func_disegna_quota_lineare(ref AxVDProLib5.AxVDPro VD)
        {
            VD.ActiveDocument.OsnapMode = 1687;
            this.statusbar_VD1_label.Text = "Indica il primo punto...";
            double[] p1 = (double[])VD.Utility.GetPoint();

            this.statusbar_VD1_label.Text = "Indica il secondo punto...";
            double[] p2 = (double[])VD.Utility.GetPoint();
            VD.ActiveDocument.OsnapMode = 0;

            this.statusbar_VD1_label.Text = "Indica il terzo punto per definire la quotatura lineare";
            double[] p3 = (double[])VD.Utility.GetPoint();

            try
            {
                vdDimension dim2 = VD.ActiveDocument.Entities.AddDimAligned(p1, p2, p3);
                dim2.StyleName = DimStyle2.StyleName; 
            }
            catch (System.Exception ex)
            {
                // If the dimension cannot be created, the message is shown and the view is still
                // refreshed below.
                MessageBox.Show("Impossibile leggere la quota:" + "\n" + ex.Message, "quota lineare", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            VD.Refresh();
            this.VD_redraw(ref VD);
        }

        /// <summary>
        /// Defines the center-mark block: a circle of radius 10 at P0 with a cross whose arms reach
        /// 12 (1.2·r) from the center, so each arm sticks out 2 beyond the circle.
        /// </summary>
        private void func_disegna_blkcentro(ref AxVDProLib5.AxVDPro VD)
        {
            vdBlock blk;
            double r = 10;
            double k = 1.2 * r;
            double[] p1, p2;
            p1 = new double[] { 0, k };
            p2 = new double[] { 0, -k };

            blk = VD.ActiveDocument.Blocks.Add("libblk_center_point", P0);
            blk.AddCircle((object)P0, r);
            blk.AddLine(p1, p2);
            p1 = new double[] { -k, 0 };
            p2 = new double[] { k, 0 };
            blk.AddLine(p1, p2);

        }

        /// <summary>
        /// Inserts the center mark at Pins, building the block first if the document does not have
        /// it. Inside blkMain the scale is applied, with 0 treated as 1. Directly in the document
        /// the scale is always 1, whatever scala is.
        /// </summary>
        private void func_disegna_Insertcentro(ref AxVDProLib5.AxVDPro VD, ref vdBlock blkMain, double[] Pins, double scala)
        {

            vdBlock blk = VD.ActiveDocument.Blocks.FindName("libblk_center_point");
            if (blk == null)
            {
                func_disegna_blkcentro(ref VD);
                blk = VD.ActiveDocument.Blocks.FindName("libblk_center_point");
            }

            // Covers the case where building the block did not make it findable by name.
            if (blk == null) { return; }

            vdInsert insBlk;
            if (blkMain != null)
            {
                if (scala == 0) { scala = 1; }
                insBlk = (vdInsert)blkMain.InsertBlock(Pins, blk.Name, scala, scala, 0);
                insBlk.Invalidate();

            }
            else
            {
                insBlk = VD.ActiveDocument.Entities.InsertBlock(Pins, blk.Name, 1, 1, 0);
                insBlk.Invalidate();
            }

            // Both branches put the mark on the text layer.
            insBlk.LayerName = this.Layer_testi;

        }

        /// <summary>
        /// Elastic split of the load over the fasteners: each gets Fx/n_ef and Fy/n_ef plus a
        /// moment part d·M/W2 perpendicular to its radius from the fastener centroid. Returns
        /// {largest resultant, its direction}, where the direction is the radius angle plus 90°.
        /// With no fasteners it returns {0, 0}.
        /// </summary>
        private double[] func_calcola_Vsmax_connettore(ref clConnettore connettore, double Fx, double Fy, double M)
        {
            double Vsmax, Vs, alpha_V, Vxn, Vyn, d_max, M_Vs, n_ef, W2;
            double d = 0, alpha = 0, x_Gv = 0;

            n_ef = connettore.nef();
            W2 = connettore.foratura.W2;
            d_max = connettore.foratura.dmax;

            d = 0;
            alpha = 0;
            alpha_V = 0;
            d_max = 0;

            foreach (clForo fro in connettore.foratura.Fori)
            {
                d = clFunctionsGen.geomDistance(connettore.foratura.PGv, fro.Pin);
                x_Gv = clFunctionsGen.geomDistance(connettore.foratura.PGv, fro.Pin);
                d_max = d_max + d / W2;
            }

            // The centroid is the plain mean of the fastener positions. With an empty list it
            // stays at the origin and the loop below does nothing.
            double[] PGt = new double[] { 0, 0 };
            int n = 0;
            foreach (clForo fro in connettore.foratura.Fori)
            {
                PGt[0] = PGt[0] + fro.Pin[0]; PGt[1] = PGt[1] + fro.Pin[1];
                n++;
            }
            if (connettore.foratura.Fori.Count > 0) { PGt[0] /= n; PGt[1] /= n; }

            Vsmax = 0; alpha_V = 0;
            foreach (clForo fro in connettore.foratura.Fori)
            {
                d = clFunctionsGen.geomDistance(PGt, fro.Pin);
                alpha = clFunctionsGen.geomAngle(PGt, fro.Pin);
                // Rotating the radius angle by 90° makes the moment part tangent to the circle
                // around the centroid.
                alpha += PI / 2;

                // Example: d = 50, M = 1000000 and W2 = 5000 give a moment part of 10000. With W2
                // = 0 the moment part is set to 0, so only the direct forces count.
                M_Vs = d * M / W2;
                if (W2 == 0) { M_Vs = 0; }
                Vxn = Fx / n_ef + M_Vs * (Math.Cos(alpha));
                Vyn = Fy / n_ef + M_Vs * (Math.Sin(alpha));
                Vs = Math.Sqrt(Vxn * Vxn + Vyn * Vyn);

                // The comparison is strict, so among equal resultants the first fastener keeps the
                // maximum.
                if (Vs > Vsmax)
                {
                    Vsmax = Vs;
                    alpha_V = alpha;
                }
            }

            return new double[] { Vsmax, alpha_V };

        }

        /// <summary>
        /// Same distribution as the overload above, but Fx and Fy are divided by separate effective
        /// counts for each direction. A zero count falls back to n_ef.
        /// </summary>
        private double[] func_calcola_Vsmax_connettore(ref clConnettore connettore, double Fx, double Fy, double M, double nefx, double nefy)
        {
            double Vsmax, Vs, alpha_V, Vxn, Vyn, d_max, M_Vs, n_ef, W2;
            double d = 0, alpha = 0, x_Gv = 0;

            n_ef = connettore.nef();
            W2 = connettore.foratura.W2;

            // Without a moment, and with both counts nonzero and of the same sign, every fastener
            // carries the same load, so the result comes straight from the forces. Example: Fx =
            // 600, nefx = 2, Fy = 1200, nefy = 3 give components 300 and 400, Vsmax = 500 and
            // alpha ≈ 0.927 rad.
            if (M == 0 && nefx * nefy > 0)
            {
                double valoreX = Fx / nefx;
                double valoreY = Fy / nefy;

                Vsmax = Math.Sqrt(valoreX * valoreX + valoreY * valoreY);
                // Atan gives an angle in (-π/2, π/2). When valoreX is 0 the division has no finite
                // result, so the angle is overwritten with π/2.
                alpha_V = Math.Atan(valoreY / valoreX);
                if (valoreX == 0) { alpha_V = PI / 2; }
                return new double[] { Vsmax, alpha_V };
            }

            // The zero fallbacks apply only when the shortcut above was not taken.
            if (nefx == 0) { nefx = n_ef; }
            if (nefy == 0) { nefy = n_ef; }

            d_max = connettore.foratura.dmax;

            d = 0;
            alpha = 0;
            alpha_V = 0;
            d_max = 0;

            foreach (clForo fro in connettore.foratura.Fori)
            {
                d = clFunctionsGen.geomDistance(connettore.foratura.PGv, fro.Pin);
                alpha = clFunctionsGen.geomAngle(connettore.foratura.PGv, fro.Pin);
                d_max = d_max + d / W2;
            }

            // The centroid is the plain mean of the fastener positions, or the origin when there
            // are no fasteners.
            double[] PGt = new double[] { 0, 0 };
            int n = 0;
            foreach (clForo fro in connettore.foratura.Fori)
            {
                PGt[0] = PGt[0] + fro.Pin[0]; PGt[1] = PGt[1] + fro.Pin[1];
                n++;
            }
            if (connettore.foratura.Fori.Count > 0) { PGt[0] /= n; PGt[1] /= n; }

            Vsmax = 0; alpha_V = 0;
            foreach (clForo fro in connettore.foratura.Fori)
            {
                d = clFunctionsGen.geomDistance(PGt, fro.Pin);
                alpha = clFunctionsGen.geomAngle(PGt, fro.Pin);
                alpha += PI / 2;

                // The moment part is d·M/W2, set to 0 when W2 is 0.
                M_Vs = d * M / W2;
                if (W2 == 0) { M_Vs = 0; }
                Vxn = Fx / nefx + M_Vs * (Math.Cos(alpha));
                Vyn = Fy / nefy + M_Vs * (Math.Sin(alpha));
                Vs = Math.Sqrt(Vxn * Vxn + Vyn * Vyn);

                // The strict comparison keeps the first fastener among ties.
                if (Vs > Vsmax)
                {
                    Vsmax = Vs;
                    alpha_V = alpha;
                }
            }

            return new double[] { Vsmax, alpha_V };

        }
        /// <summary>
        /// Lets the user draw a polyline in top view and turns its first two or three vertices into
        /// a new wall on the active floor, then checks and redraws it.
        /// </summary>
        private void func_disegna_parete_PF_manuale(ref AxVDProLib5.AxVDPro VD)
        {
            // disegno direttamente polilinea su VD1
            VD.ActiveDocument.OsnapMode = 1687;

            clFunctionDisegna.VD_imposta_vista(ref VD, "VTOP");

            // The last entity is saved before the command so that a cancelled command, which adds
            // nothing, can be recognized by reference.
            object ultimaPrima = VD.ActiveDocument.Entities.Last;
            VD.CommandAction.CmdPolyLine("user");

            // The last entity is used only when it is a polyline added by this command.
            vdPolyline PlineX = VD.ActiveDocument.Entities.Last as vdPolyline;
            if (PlineX == null || ReferenceEquals(PlineX, ultimaPrima)) { return; }

            double[,] PlinePoints = (double[,])PlineX.VertexList;
            // A polyline with fewer than two vertices cannot define a wall, so it is erased.
            if (PlinePoints.GetLength(0) < 2) { PlineX.Erase(); return; }

            
            double[] pmin = new double[] { PlinePoints[0, 0], PlinePoints[0, 1] };
            double[] pmax = new double[] { PlinePoints[1, 0], PlinePoints[1, 1] };

            // The wall goes on the active floor. Without one, nothing is added.
            clPiano PianoX = struttura_platformframe.Piani.Find(p => p.numero == struttura_platformframe.piano_attivo);
            if (PianoX == null) { MessageBox.Show("Impossibile inserire la parete. \n Nessun piano definito"); return; }

            double d1 = clFunctionsGen.geomDistance(pmin, pmax);

            double d2 = 0;

            double[] pmid; pmid = new double[2];

            if (PlinePoints.GetLength(0) > 2)
            {
                pmid = new double[] { PlinePoints[2, 0], PlinePoints[2, 1] };
                d2 = clFunctionsGen.geomDistance(pmax, pmid);
            }

            // With a zero-length first side and no non-zero second side there is no wall length,
            // so nothing is created.
            if (d1 == 0 && d2 == 0) { return; }
            clParete_PlatformFrame ParetePfX = new clParete_PlatformFrame();
            ParetePfX.inizializza_default(struttura_platformframe.tipo);
            ParetePfX.numero = struttura_platformframe.get_numero_parete_new("");
            // The wall length is the longer of the two drawn sides, rounded to a whole number.
            ParetePfX.b = Math.Round(Math.Max(d1, d2), 0);
            // esiste acts as a 0/1 factor: the floor beam height is subtracted from the storey
            // height only when the beam exists.
            ParetePfX.h = PianoX.h_interpiano - ParetePfX.trave_solaio.esiste * ParetePfX.trave_solaio.h;
            ParetePfX.piano = PianoX.numero;
            ParetePfX.classe_servizio = PianoX.classe_servizio;
            // The wall is added to the structure before its end points are set. The branches below
            // fill them in before anything is checked or drawn.
            struttura_platformframe.Pareti.Add(ParetePfX);

            // With two points the wall runs exactly along them, at height h_fond − h_interpiano.
            if (d2 == 0)
            {
                ParetePfX.Pin = new double[] { pmin[0], pmin[1], PianoX.h_fond - PianoX.h_interpiano };
                ParetePfX.Pfin = new double[] { pmax[0], pmax[1], PianoX.h_fond - PianoX.h_interpiano };
            }
            else
            {

                // With three points the shorter side gives the wall's position (its midpoint) and
                // the longer side gives its direction and length. Example: (0,0), (0,200),
                // (3000,200) give d1 = 200 and d2 = 3000, so Pin = (0,100) and Pfin = (3000,100).
                if (d1 < d2)
                {
                    ParetePfX.Pin = clFunctionsGen.geomMidPoint(pmin, pmax);
                    double a1 = clFunctionsGen.geomAngle(pmax, pmid);
                    ParetePfX.Pfin = clFunctionsGen.geomPolar3D(ParetePfX.Pin, 0, a1, ParetePfX.b);
                }
                else
                {
                    ParetePfX.Pfin = clFunctionsGen.geomMidPoint(pmax, pmid);
                    double a1 = clFunctionsGen.geomAngle(pmin, pmax);
                    // Here the wall ends at the second side's midpoint and is projected backwards
                    // by b along the first side's direction.
                    ParetePfX.Pin = clFunctionsGen.geomPolar3D(ParetePfX.Pfin, 0, a1 + Math.PI, ParetePfX.b);
                }

            }

            // The wall's geometry is checked first, then the whole structure is redrawn, then the
            // new wall is drawn in 2D on VD1.
            verifica_geometria_parete_PF(ParetePfX, ref VD, false);
            disegna_struttura_platform_frame(ref this.struttura_platformframe, ref VD, false);
            disegna_parete_PF_2D(ParetePfX, ref VD1, true, true, false);
        }

        /// <summary>
        /// Returns the bracket with id 'new', creating it from the 'std' template when needed. A
        /// pending one can be discarded (Yes), reused (No) or left as it is with nothing returned
        /// (Cancel).
        /// </summary>
        private XmlNode func_xml_archivioangolari_addnew()
        {

            // Each call reloads the archive from disk, so unsaved changes to earlier node objects
            // are not seen here.
            XmlNode ANGOLARI = this.func_xml_archivioangolari_apri();
            if (ANGOLARI == null) { return null; }
            DialogResult res;
            XmlNode ANGOLARE_new = null;
            // The id "new" marks the single bracket still being entered.
            XmlNode exist_ANGOLARE_new = ANGOLARI.SelectSingleNode("angolare[@id='new']");
            if (exist_ANGOLARE_new != null)
            {
                res = MessageBox.Show("Esiste già un nuovo angolare non salvato in archivio.\n Vuoi eliminarlo (SI) o terminarne l'input dei dati e salvarlo (NO)?", "warning", MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.Yes) { exist_ANGOLARE_new.ParentNode.RemoveChild(exist_ANGOLARE_new); }
                if (res == DialogResult.No) { ANGOLARE_new = exist_ANGOLARE_new; }
                if (res == DialogResult.Cancel) { return null; }
            }

            // The "std" template must exist even when a pending bracket is being reused, because
            // this check comes before that return.
            XmlNode ANGOLARE_std = ANGOLARI.SelectSingleNode("angolare[@id='std']");
            if (ANGOLARE_std == null)
            {
                MessageBox.Show("Impossibile impostare correttamente l'archivio." + "\n" + " contattare l'assistenza allo 00 00000 0000 o info@assistenza.example");
                return null;
            }

            if (ANGOLARE_new != null) { return ANGOLARE_new; }

            // The copy takes the template's attributes and children, then its id is overwritten
            // with "new" so it is not a second "std".
            ANGOLARE_new = ANGOLARI.OwnerDocument.CreateElement("angolare");
            ANGOLARI.AppendChild(ANGOLARE_new);

            foreach (XmlAttribute Att in ANGOLARE_std.Attributes)
            {
                ((XmlElement)ANGOLARE_new).SetAttribute(Att.Name, Att.Value);
            }

            ANGOLARE_new.InnerXml = ANGOLARE_std.InnerXml;
            ((XmlElement)ANGOLARE_new).SetAttribute("id", "new");

            // Saving here also keeps the removal of a discarded pending bracket.
            ANGOLARI.OwnerDocument.Save(ArchivioComponentiFile);

            return ANGOLARE_new;

        }

        /// <summary>
        /// Adds a copy of the archive's "std" element under a new free id and marks it with
        /// new="1". It saves the archive, refreshes the tree (and the screw list for VITI_WT) and
        /// returns the id, or null when the archive or its template is missing.
        /// </summary>
        private string func_xml_componenti_addnew(string archivio)
        {

            XmlNode ARCHIVIO = this.func_xml_archivio_componenti_apri(archivio);
            if (ARCHIVIO == null) { return null; }
            XmlNode ELEMENTO_new = null;

            string child_name = "componente";
            // New elements take the name of the archive's first child, so every archive keeps one
            // element type. "componente" is used only when the archive is empty.
            if (ARCHIVIO.HasChildNodes) { child_name = ARCHIVIO.FirstChild.Name; }

            // The '*' step matches a template of any element name.
            XmlNode ELEMENTO_std = ARCHIVIO.SelectSingleNode("*[@id='std']");
            if (ELEMENTO_std == null)
            {
                MessageBox.Show("Impossibile impostare correttamente l'archivio." 
                    + "\n" + " contattare l'assistenza allo 00 00000 0000 o info@assistenza.example");
                return null;
            }


            string new_id = "";
            bool assegnato = false;
            // Takes the first unused name among child_name_1 … child_name_n, where n is the number
            // of pg='1' children, or child_name_(n+1) if all are taken. Example: with three such
            // children whose ids are componente_1, componente_3 and x, the result is componente_2.
            int n = ARCHIVIO.SelectNodes(child_name + "[@pg='1']").Count;

            for (int k = 0; k < n; k++)
            {
                new_id = child_name + "_" + (k + 1).ToString();
                if (ARCHIVIO.SelectSingleNode(child_name + "[@pg='1' and @id='" + new_id + "']") == null)
                {
                    assegnato = true;
                    break;
                }
            }

            if (!assegnato)
            {
                new_id = child_name + "_" + (ARCHIVIO.SelectNodes(child_name + "[@pg='1']").Count + 1).ToString();
            }

            // creo nuovo elemento

            ELEMENTO_new = ARCHIVIO.OwnerDocument.CreateElement(child_name);
            ARCHIVIO.AppendChild(ELEMENTO_new);

            foreach (XmlAttribute Att in ELEMENTO_std.Attributes)
            {
                ((XmlElement)ELEMENTO_new).SetAttribute(Att.Name, Att.Value);
            }

            // The attributes are copied first and the template id is then replaced by the new one.
            ELEMENTO_new.InnerXml = ELEMENTO_std.InnerXml;

            ((XmlElement)ELEMENTO_new).SetAttribute("id", new_id);
            ((XmlElement)ELEMENTO_new).SetAttribute("new", "1");

            ARCHIVIO.OwnerDocument.Save(ArchivioComponentiFile);

            this.compila_msTV("new_componente");
            if (archivio == "VITI_WT") { frmMain.Archivio_Viti_WT_List = func_xml_archivio_componenti_getList("VITI_WT", "nome"); }
            return new_id;
        }
        /// <summary>
        /// The voce path picks what to change: one part sets an attribute on the bracket;
        /// "xpath|attr" sets it on a child; "a|b|attr" sets it on a grandchild; and
        /// "a|b|attr|index" sets it on the indexed match. Five or more parts reach the last branch,
        /// which compares the whole string against fixed '|'-delimited lists. Every change is saved
        /// to the archive and its _temp copy.
        /// </summary>
        private void func_xml_archivioangolari_update(string id, string voce, string value)
        {
            XmlNode Xnd = this.func_xml_archivioangolari_cerca_angolare("", id);
            if (Xnd == null) { MessageBox.Show("Impossibile trovare l'angolare " + id + " in archivio"); return; }
            Boolean numero_connettori_changed = false;

            string[] arrStr = voce.Split('|');

            if (arrStr.Length == 1)
            {
                ((XmlElement)Xnd).SetAttribute(voce, value);
            }
            else if (arrStr.Length == 2)
            {
                string xpath = arrStr[0];
                voce = arrStr[1];
                XmlNode NodeX = Xnd.SelectSingleNode(xpath);
                if (NodeX == null) { return; }
                // "numero" only adds connectors. A smaller count changes nothing, and 0 only shows
                // a message.
                if (voce == "numero")
                {
                    try
                    {
                        int new_n = clFunctionsGen.func_converti_string_to_int(value);

                        if (new_n > NodeX.SelectNodes("connettore").Count)
                        {
                            int old_n = NodeX.SelectNodes("connettore").Count;
                            // Each new connector is copied from the first child and numbered from
                            // the old count: going from 2 to 4 connectors adds conn2 and conn3.
                            for (int j = old_n; j < new_n; j++)
                            {
                                XmlNode newConnettore = func_xml_copia_nodo(NodeX.OwnerDocument, NodeX.FirstChild.Name, NodeX.FirstChild, true, false, true, "");
                                NodeX.AppendChild(newConnettore);
                                ((XmlElement)newConnettore).SetAttribute("id", "conn" + j.ToString());
                            }
                            numero_connettori_changed = true;
                        }

                        if (new_n == 0)
                        {
                            MessageBox.Show("Impossibile eliminare tutti i connettori");
                        }

                    }
                    catch (System.Exception ex)
                    {

                    }
                }
                else
                {
                    ((XmlElement)NodeX).SetAttribute(voce, value);
                }
            }
            else if (arrStr.Length == 3)
            {
                string xpath = arrStr[0] + "/" + arrStr[1];
                voce = arrStr[2];
                XmlNode NodeX = Xnd.SelectSingleNode(xpath);
                if (NodeX == null) { return; }
                ((XmlElement)NodeX).SetAttribute(voce, value);
            }
            else if (arrStr.Length == 4)
            {
                string xpath = arrStr[0] + "/" + arrStr[1];
                voce = arrStr[2];
                try
                {
                    int k = clFunctionsGen.func_converti_string_to_int(arrStr[3]);
                    // An index past the end gives a null node, so nothing is written. A value that
                    // fails conversion is ignored by the catch.
                    XmlNode NodeX = Xnd.SelectNodes(xpath)[k];
                    if (NodeX == null) { return; }
                    ((XmlElement)NodeX).SetAttribute(voce, value);
                }
                catch (Exception ex1)
                {

                }
            }
            else
            {
                string voci1 = "|name|id|type|descrizione|codice|produttore|id_temp||||||";
                string voci1b = "|eta|etag|acciaio|img_2D|img_3D||||||||";
                string voci2 = "|scheda_tecnica|web_site|||||||";

                // The pending bracket keeps "new" as its id, so an id typed for it is stored as
                // id_temp instead.
                if (voce == "id" && id == "new") { voce = "id_temp"; }

                if (voci1.Contains("|" + voce + "|")) { ((XmlElement)Xnd).SetAttribute(voce, value); }
                if (voci2.Contains("|" + voce + "|")) { ((XmlElement)Xnd).SetAttribute("name", value); }

                XmlNode NodeX = null;

                if (voci1b.Contains("|" + voce + "|")) { NodeX = Xnd.SelectSingleNode("dati_ganerali"); }
                if (NodeX != null) { ((XmlElement)Xnd).SetAttribute("name", value); }

            }

            // The archive and a copy with "_temp.xml" in place of ".xml" are written after every
            // change.
            Xnd.OwnerDocument.Save(ArchivioComponentiFile);
            Xnd.OwnerDocument.Save(ArchivioComponentiFile.Replace(".xml", "_temp.xml"));
            // The property grid is rebuilt only when connectors were added, so the new rows
            // appear.
            if (numero_connettori_changed) { this.compila_PG1_ArchivioAngolare(id, "ANGOLARI"); }

        }
        /// <summary>
        /// Writes value into a component's data node. voce is a '|' list of indices that walks down
        /// pg='1' children level by level: "2|0" takes the third pg='1' child, then that child's
        /// first pg='1' child.
        /// </summary>
        private void func_xml_archivio_componenti_update(string archivio, string id, string voce, string value)
        {
            // restituisce il nodo
            XmlNode Xnd = clFunctionsGen.archivio_componenti_get_xml_componente(archivio, "id", id);
            if (Xnd == null) { return; }

            int[] LevelStep = null;
            string[] arrStr2 = null ;

            // se utilizzato "|" come separatore è possibile cambiare attributi di undici livelli di profondità nel file xml
            bool step_ok = true;

            XmlNode PGX = null;

            // esamina i livelli disponibili  0 -> root-node; 1...undici livelli istanze componente
            try
            {
                arrStr2 = voce.Split('|'); 
                LevelStep = new int[arrStr2.Length];

                for (int k = 0; k < arrStr2.Length; k++)
                {
                    LevelStep[k] = clFunctionsGen.func_converti_string_to_int(arrStr2[k]);
                }

                step_ok = true;
            }
            catch { }

            if (!step_ok) { return; }

            try
            {
                // If an index is past the end, this level or a lower one gives null, and the null
                // check below ends the update without writing.
                PGX = Xnd.SelectNodes("*[@pg='1']")[LevelStep[0]];
                try
                {                    
                    for (int k = 1; k < LevelStep.Length ; k++)
                    {
                        PGX = PGX.SelectNodes("*[@pg='1']")[LevelStep[k]];
                    }

                }catch { }
                
            }
            catch
            {
                MessageBox.Show("Impossibile aggornare i dati del componente: \n Err c5866");
                return;
            }
            if (PGX == null) { return; }

            // conversione del dato a seconda del formato
            string valType = "";
            // The node's "format" attribute decides the conversion. A double is written back in
            // its ToString form. A bad double keeps the typed text, while a bad int is written as
            // 0 after the message.
            if (PGX.Attributes.GetNamedItem("format") != null) { valType = PGX.Attributes.GetNamedItem("format").Value; }
            string valCorrettoForTipo = value;
            if (valType=="double" || valType=="db")
            {
                try
                {
                    double d1 = clFunctionsGen.func_converti_string_to_db(value);
                    valCorrettoForTipo = d1.ToString();
                }
                catch
                {
                    MessageBox.Show("valore " + value + " non corretto (valore non numerico)");
                }
            }
            if (valType == "int")
            {
                int d1 = 0;
                try
                {
                    d1 = clFunctionsGen.func_converti_string_to_int(value);
                }
                catch
                {
                    MessageBox.Show("valore " + value + " non corretto (valore non numerico)");
                }
                valCorrettoForTipo = d1.ToString();
            }


            // Name and id nodes are mirrored onto the component's attribute of the same name, with
            // "nome" written as "name". Then the tree and grid are rebuilt and the method returns
            // early.
            if (PGX.Name == "name" || PGX.Name == "id" || PGX.Name == "nome")
            {
                if (PGX.Name == "id")
                {
                    // rimpiazza i caratteri "-" e "|" con "_".

                    valCorrettoForTipo = valCorrettoForTipo.Replace("-", "_").Replace("|", "_");

                    // il valore non può corrispondere ad un id preesistente
                    XmlNode PGX_exist = Xnd.ParentNode.SelectSingleNode(Xnd.Name + "[@id='" + value.Trim() + "']");
                    // A sibling with the same element name and that id stops the update before
                    // anything is written.
                    if (PGX_exist != null)
                    {
                        MessageBox.Show("Id già esistente. Assegnare un altro valore all'identificativo");
                        return;
                    }
                    // The new id is used so that the grid reloads the renamed component.
                    id = valCorrettoForTipo;
                }

                // nest attribute nome or id
                PGX.InnerText = valCorrettoForTipo;
                ((XmlElement)Xnd).SetAttribute(PGX.Name.Replace("nome", "name"), PGX.InnerText);
                Xnd.OwnerDocument.Save(ArchivioComponentiFile);
                Xnd.OwnerDocument.Save(ArchivioComponentiFile.Replace(".xml", "_temp.xml"));

                this.compila_TV("archivio_componenti_" + archivio);
                if (id != "") { this.compila_PG1_ArchivioComponente(id, archivio); }
                return;
            }

            // "tipo" is mirrored onto the component element as a trimmed attribute as well as
            // stored as the node text.
            if (PGX.Name == "tipo") { ((XmlElement)Xnd).SetAttribute(PGX.Name, valCorrettoForTipo.Trim()); }

            PGX.InnerText = valCorrettoForTipo;

            Xnd.OwnerDocument.Save(ArchivioComponentiFile);
            Xnd.OwnerDocument.Save(ArchivioComponentiFile.Replace(".xml", "_temp.xml"));
            // The screw list is rebuilt from the saved archive so it shows the new value.
            if (archivio == "VITI_WT") { frmMain.Archivio_Viti_WT_List = func_xml_archivio_componenti_getList("VITI_WT", "nome"); }
        }

        /// <summary>
        /// Checks a pending bracket ("temp" or "new") before it is kept. Every geometry attribute
        /// must be non-blank and convert to a number. Other ids and missing brackets pass. It
        /// writes nothing to the file.
        /// </summary>
        private bool func_xml_archivioangolari_save(string id)
        {
            if (id != "temp" && id != "new") { return true; }
            XmlNode Xnd = this.func_xml_archivioangolari_cerca_angolare("id", id);
            if (Xnd == null) { return true; }

            int k = 0;
            bool Ok = true;

            // geometria
            XmlNode NodeX = Xnd.SelectSingleNode("geometria");
            if (NodeX == null) { MessageBox.Show("impossibile aggiornare la geometria"); return false; }
            // The first blank or non-numeric attribute stops the scan and makes the check fail.
            foreach (XmlAttribute att in NodeX.Attributes)
            {
                if (att.Value.ToString().Trim() == "") { Ok = false; }
                k = 0;
                try
                {
                    clFunctionsGen.func_converti_string_to_db(att.Value.ToString());
                    k = 1;
                }
                catch { }
                if (k == 0) { Ok = false; }
                if (!Ok) { break; }
            }

            if (!Ok)
            {
                MessageBox.Show("impossibile aggiornare la geometria"
                    + "\n" + " verificare che tutti i campi non abbiano valore nullo");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the whole components file and returns its ANGOLARI node, or null when the file or
        /// node is missing.
        /// </summary>
        private XmlNode func_xml_archivioangolari_apri()
        {
            XmlDocument dom = new XmlDocument();
            // With no resolver set, external references in the file are not fetched while loading.
            dom.XmlResolver = null;

            if (System.IO.File.Exists(ArchivioComponentiFile) == false)
            {
                MessageBox.Show("Nessun archivio componenti trovato");
                return null;
            }

            dom.Load(ArchivioComponentiFile);

            // The document's last child is taken as the root element, after any declaration.
            XmlNode nodo = dom.LastChild;
            if (nodo == null) { return null; }

            XmlNode ANGOLARI = nodo.SelectSingleNode("ANGOLARI");

            return ANGOLARI;
        }

        /// <summary>
        /// Passes the archive name to the shared opener and returns whatever node it gives back.
        /// </summary>
        private XmlNode func_xml_archivio_componenti_apri(string archivio)
        {
            return clFunctionsGen.Archivio_componenti_apri(archivio);
        }
    }
}
