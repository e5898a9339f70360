/*
 * Builds VDPro drawing geometry for beams, walls and hole patterns: blocks of dashed construction
 * lines over a grid of rows and columns, single axis and cut lines, hatched rectangles at wall
 * intersections, and a three-axis reference symbol for each beam. The block builders share one
 * pattern: look up the named block, erase it if it exists, add it again at the origin and fill it
 * with entities, so repeated calls rebuild the block instead of adding to it. Grid lines are first
 * collected as start/end point pairs, and each pair then becomes one polyline extended at both
 * ends by entries of delta_L. The delete methods erase blocks and entities by name and label
 * prefixes, and the reference-system prefixes match the names that disegna_SistRif_Trave gives its
 * block and insert.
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

        //----------------------------------------------------------------------------------------------------------
        public static vdBlock disegna_blk_linee_punti(ref AxVDProLib5.AxVDPro VD,
                                              double[] Pin, double[] delta_L,
                                              double line_scale, string layername, string blkname,
                                              double alfa_fila,
                                              int n_x_fila, double passo_fila, double dist_file, int nfile, double alfa_file)
        {
            vdBlock blk = null;
            vdPolyline pline = null;

            // P0 starts at the origin and is passed as the block base point in step 1, before the
            // loops reuse it for row and column points; reusing it earlier would move the block
            // base.
            double[] P0 = new double[2];
            double[] P1;
            double[] P2;
            int i = 0;
            double dist = 0.0;

            //--------------------------------------------------------------------------------------------------------
            int N_ptot_filepar = nfile * n_x_fila;

            //------------------------
            if (N_ptot_filepar <= 0)
            { return null; }

            //--------------------------------------------------------------------------------------------------------
            // parametri in input
            double default_l1 = 0;
            // Indices 0 to 3 are read in step 4, so an array passed by the caller needs at least
            // four entries. The caller's array is changed in place by the loop below.
            if (delta_L == null) { delta_L = new double[4]; }
            for (i = 0; i < delta_L.Length; i++)
            {
                // default_l1 is zero here, so a zero or negative extension means that end of the
                // line is not extended.
                if (delta_L[i] <= 0) { delta_L[i] = default_l1; }
            }

            if (line_scale <= 0)
            { line_scale = 1; }

            // Only an empty string falls back to the construction-lines layer; a null name is
            // passed through unchanged.
            if (layername == "")
            { layername = Layer_linee_costruzione; }

            // With the fixed default name, every call that passes an empty name rebuilds the same
            // block and replaces what the previous call drew.
            if (blkname == "")
            { blkname = "blk_linee_foratura_temp"; }

            //--------------------------------------------------------------------------------------------------------
            // step 1
            blk = VD.ActiveDocument.Blocks.FindName(blkname);
            // Erasing first keeps lines from an earlier call out of the new block.
            if (blk != null)
            { blk.Erase(); }
            // The block is only defined here and filled below; nothing in this method inserts it
            // into the drawing's entities.
            blk = VD.ActiveDocument.Blocks.Add(blkname, P0);

            //--------------------------------------------------------------------------------------------------------
            // step 2
            var X_lists_par = new List<List<double[]>>();  // lista file parallele all'asse x (array (Pi, Pf))
            // Each inner list holds exactly two points, the start and the end of one line.
            var Y_lists_par = new List<List<double[]>>();  // lista file parallele all'asse y (array (Pi, Pf))

            var currList = new List<double[]>();
            // Row length spans the first to the last point of a row: with n_x_fila = 5 and
            // passo_fila = 100, L = 4 * 100 = 400.
            double L = (n_x_fila - 1) * passo_fila;

            // step 2.1 - disegna in direzione long.e i assi delle file (array (Pi, Pf))
            for (i = 0; i < nfile; i++)
            {
                // Row i starts i * dist_file from Pin along alfa_file and runs L along alfa_fila;
                // with nfile = 3 and dist_file = 50, the rows start at 0, 50 and 100.
                dist = i * dist_file; // distanza asse file
                P0 = clFunctionsGen.geomPolar(Pin, alfa_file, dist);
                P1 = clFunctionsGen.geomPolar(P0, alfa_fila, L);

                currList = new List<double[]>();
                currList.Add(P0);
                currList.Add(P1);

                // aggiungi coppia P0-P1 alla corrispondente lista X_lists
                X_lists_par.Add(currList);
            }

            // step 2.2 - disegna in direzione trasv.e anche le linee di tramezzo (array (Pi, Pf))
            for (i = 0; i < n_x_fila; i++)
            {
                // Column i starts i * passo_fila from Pin along alfa_fila and is long enough to
                // cross every row: with the numbers above, columns at 0, 100, 200, 300 and 400,
                // each 2 * 50 = 100 long.
                dist = i * passo_fila; // distanza verticale file
                P0 = clFunctionsGen.geomPolar(Pin, alfa_fila, dist);
                dist = dist_file * (nfile - 1);
                P1 = clFunctionsGen.geomPolar(P0, alfa_file, dist);

                // aggiungi coppia P0-P1 alla corrispondente lista Y_lists
                currList = new List<double[]>();
                currList.Add(P0);
                currList.Add(P1);
                Y_lists_par.Add(currList);
            }

            //--------------------------------------------------------------------------------------------------------
            //  STEP 4 - prolunga le linee dove previsto
            double alfa_0;
            double[] P3;

            // step 4.1-  aggiungi estensione alle linee file parallele all'asse x
            foreach (var par_line in X_lists_par)
            {
                // The lists built above always hold two points, so this guard only matters if the
                // building steps change.
                if (par_line == null || par_line.Count < 2)
                { continue; }

                P0 = par_line[0]; P1 = par_line[par_line.Count - 1];
                dist = clFunctionsGen.geomDistance(P0, P1);

                // A line is skipped only when it has zero length and neither of its two extensions
                // is set.
                if (dist == 0 && delta_L[1] == 0 && delta_L[3] == 0)
                { continue; }

                alfa_0 = clFunctionsGen.geomAngle(P0, P1);

                // Row lines take delta_L[3] before the start and delta_L[1] past the end; the
                // negative distance steps backwards along the line's own direction.
                P2 = clFunctionsGen.geomPolar(P0, alfa_0, -delta_L[3]);
                P3 = clFunctionsGen.geomPolar(P1, alfa_0, delta_L[1]);

                // The vertices run P2, P0, P1, P3, so the two extensions and the row axis form one
                // dashed entity.
                pline = blk.AddPolyLine(P2);

                // asse file x con prolungamento
                pline.AppendVertex(P2);
                pline.AppendVertex(P0);
                pline.AppendVertex(P1);
                pline.AppendVertex(P3);

                // aggiorna proprieta linea
                pline.LayerName = layername;
                pline.PenStyle = VdConstPen.vdConstDashedPenStyle;
                pline.LineTypeScale = line_scale;
            }

            // step 4.2 aggiungi estensione allinee file parallele all'asse y 
            foreach (var par_line in Y_lists_par)
            {
                if (par_line == null || par_line.Count < 2)
                { continue; }

                P0 = par_line[0]; P1 = par_line[par_line.Count - 1];
                dist = clFunctionsGen.geomDistance(P0, P1);

                // Column lines use the other pair of entries: delta_L[2] before the start and
                // delta_L[0] past the end.
                if (dist == 0 && delta_L[0] == 0 && delta_L[2] == 0)
                { continue; }

                alfa_0 = clFunctionsGen.geomAngle(P0, P1);

                // traccia asse colonne di tramezzo con prolungamento
                P2 = clFunctionsGen.geomPolar(P0, alfa_0, -delta_L[2]);
                P3 = clFunctionsGen.geomPolar(P1, alfa_0, delta_L[0]);

                pline = blk.AddPolyLine(P2);

                pline.AppendVertex(P2);
                pline.AppendVertex(P0);
                pline.AppendVertex(P1);
                pline.AppendVertex(P3);

                // aggiorna proprieta linea
                pline.LayerName = layername;
                pline.PenStyle = VdConstPen.vdConstDashedPenStyle;
                pline.LineTypeScale = line_scale;
            }

            // The block is returned even when the extension settings skip every line, in which
            // case it is empty.
            return blk;
        }

        //----------------------------------------------------------------------------------------------------------
        public static vdBlock disegna_blk_linee_foratura(ref AxVDProLib5.AxVDPro VD, ref clForatura foratura,
                                              double[] Pin, double[] delta_L,
                                              double line_scale, string layername, string blkname,
                                              int opt_diagonale,
                                              double alfa_fila,
                                              double n_x_fila, double passo_fila, double dist_file, int nfile, double alfa_file)
        {
            vdBlock blk = null;
            vdPolyline pline = null;

            double[] P0 = new double[2];
            double[] P1;
            double[] P2;
            int i = 0;
            double dist = 0.0;

            //--------------------------------------------------------------------------------------------------------
            if (foratura == null)
            { return null; }

            // Null hole data or an empty hole list returns null before any block is created or
            // erased.
            if (foratura.Fori.Count == 0)
            { return null; }

            int Nforitot = foratura.Fori.Count;
            // Non-positive extensions default to the d value of the first hole, not to zero as in
            // disegna_blk_linee_punti.
            double default_l1 = foratura.Fori[0].d;

            //--------------------------------------------------------------------------------------------------------
            // parametri in input
            if (delta_L == null) { delta_L = new double[4]; }
            for (i = 0; i < delta_L.Length; i++)
            {
                if (delta_L[i] <= 0) { delta_L[i] = default_l1; }
            }

            if (line_scale <= 0)
            { line_scale = 1; }

            if (layername == "")
            { layername = Layer_linee_costruzione; }

            // Appending the hole pattern's numero gives each pattern its own default block, so
            // drawing one does not erase another.
            if (blkname == "")
            { blkname = "blk_linee_foratura_temp_" + foratura.numero.ToString(); }

            //--------------------------------------------------------------------------------------------------------
            // step 1
            blk = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk != null)
            { blk.Erase(); }
            blk = VD.ActiveDocument.Blocks.Add(blkname, P0);

            //--------------------------------------------------------------------------------------------------------
            // step 2
            var X_lists_par = new List<List<double[]>>();  // lista file parallele all'asse x (array (Pi, Pf))
            var Y_lists_par = new List<List<double[]>>();  // lista file parallele all'asse y (array (Pi, Pf))

            var currList = new List<double[]>();

            // The grid is drawn only for foratura_circolare_opt of 0 or 1 or less; any higher
            // value returns the freshly created empty block.
            if (foratura.foratura_circolare_opt <= 1)
            {
                // Each non-positive grid parameter falls back to the hole pattern: points per row
                // from numero_file_trasv, pitch from passo_long, row count from numero_file_long.
                if (n_x_fila <= 0) { n_x_fila = foratura.numero_file_trasv; }
                if (passo_fila <= 0) { passo_fila = foratura.passo_long; }
                if (nfile <= 0) { nfile = foratura.numero_file_long; }

                // n_x_fila is a double here, so a count such as 3.5 gives L = 2.5 * passo_fila,
                // and the column loop below still draws 4 columns (i = 0 to 3).
                double L = (n_x_fila - 1) * passo_fila;
                // A single point per row (or a count below one) makes L zero or negative, and the
                // row length then comes from ingombro_max_a1().
                if (L <= 0) {  L = foratura.ingombro_max_a1();}

                // dist_file is resolved after L, which does not depend on it; it must be set
                // before both loops, which use it for row offsets and column length.
                if (dist_file <= 0) { dist_file = foratura.passo_trasv; }
                

                // step 2.1 - disegna in direzione long.e i assi delle file (array (Pi, Pf))
                for (i = 0; i < nfile; i++)
                {
                    dist = i * dist_file; // distanza asse file
                    P0 = clFunctionsGen.geomPolar(Pin, alfa_file, dist);
                    P1 = clFunctionsGen.geomPolar(P0, alfa_fila, L);

                    currList = new List<double[]>();
                    currList.Add(P0);
                    currList.Add(P1);

                    // aggiungi coppia P0-P1 alla corrispondente lista X_lists
                    X_lists_par.Add(currList);
                }

                // step 2.2 - disegna in direzione trasv.e anche le linee di tramezzo (array (Pi, Pf))
                for (i = 0; i < n_x_fila; i++)
                {
                    dist = i * passo_fila; // distanza verticale file
                    P0 = clFunctionsGen.geomPolar(Pin, alfa_fila, dist);
                    dist = dist_file * (nfile - 1);
                    P1 = clFunctionsGen.geomPolar(P0, alfa_file, dist);

                    // aggiungi coppia P0-P1 alla corrispondente lista Y_lists
                    currList = new List<double[]>();
                    currList.Add(P0);
                    currList.Add(P1);
                    Y_lists_par.Add(currList);
                }

                //--------------------------------------------------------------------------------------------------------
                //  STEP 4 - prolunga le linee dove previsto
                double alfa_0;
                double[] P3;

                // step 4.1-  aggiungi estensione alle linee file parallele all'asse x
                foreach (var par_line in X_lists_par)
                {
                    if (par_line == null || par_line.Count < 2)
                    { continue; }

                    P0 = par_line[0]; P1 = par_line[par_line.Count - 1];
                    dist = clFunctionsGen.geomDistance(P0, P1);

                    if (dist == 0 && delta_L[1] == 0 && delta_L[3] == 0)
                    { continue; }

                    alfa_0 = clFunctionsGen.geomAngle(P0, P1);

                    P2 = clFunctionsGen.geomPolar(P0, alfa_0, -delta_L[3]);
                    P3 = clFunctionsGen.geomPolar(P1, alfa_0, delta_L[1]);

                    pline = blk.AddPolyLine(P2);

                    // asse file x con prolungamento
                    pline.AppendVertex(P2);
                    pline.AppendVertex(P0);
                    pline.AppendVertex(P1);
                    pline.AppendVertex(P3);

                    // aggiorna proprieta linea
                    pline.LayerName = layername;
                    pline.PenStyle = VdConstPen.vdConstDashedPenStyle;
                    pline.LineTypeScale = line_scale;
                }

                // step 4.2 aggiungi estensione allinee file parallele all'asse y 
                foreach (var par_line in Y_lists_par)
                {
                    if (par_line == null || par_line.Count < 2)
                    { continue; }

                    P0 = par_line[0]; P1 = par_line[par_line.Count - 1];
                    dist = clFunctionsGen.geomDistance(P0, P1);

                    if (dist == 0 && delta_L[0] == 0 && delta_L[2] == 0)
                    { continue; }

                    alfa_0 = clFunctionsGen.geomAngle(P0, P1);

                    // traccia asse colonne di tramezzo con prolungamento
                    P2 = clFunctionsGen.geomPolar(P0, alfa_0, -delta_L[2]);
                    P3 = clFunctionsGen.geomPolar(P1, alfa_0, delta_L[0]);

                    pline = blk.AddPolyLine(P2);

                    pline.AppendVertex(P2);
                    pline.AppendVertex(P0);
                    pline.AppendVertex(P1);
                    pline.AppendVertex(P3);

                    // aggiorna proprieta linea
                    pline.LayerName = layername;
                    pline.PenStyle = VdConstPen.vdConstDashedPenStyle;
                    pline.LineTypeScale = line_scale;
                    // tratteggio per diagonali
                    if (foratura.numero_file_long >= 3 && opt_diagonale != 0)
                    {

                        // se c'è sfalsamento, allora disegna diagonali : le linee sono maggiori di 2  
                        if (foratura.scost_fila != 0 || foratura.sfalsamento_file != 0)
                        {//se linee multiple presenti
                            // Each column list holds only its two end points, so the loop over
                            // inner points adds nothing and this polyline runs straight from P0 to
                            // P1 over the column line.
                            pline = blk.AddPolyLine(P0);
                            pline.AppendVertex(P0);
                            // step finale
                            for (i = 1; i < par_line.Count - 1; i++)
                            {
                                pline.AppendVertex(par_line[i]);
                            }
                            pline.AppendVertex(P1);
                            pline.LayerName = layername;
                            pline.PenStyle = VdConstPen.vdConstDashedPenStyle;
                            pline.LineTypeScale = line_scale;
                        }

                    }
                }
            }

            // For the non-circular case, the block holds one extended polyline for each row and
            // each column, plus any extra lines from the branch above.
            return blk;
        }

        //----------------------------------------------------------------------------------------------------------
        // modifica 15-10-18 : aggiungo prolunga_i e prolunga_f per l'asse in input
        public static double disegna_linea_asse(double[] P1, double[] P2,
                                        string layername, double scostam_in, double scostam_fin,
                                        int opt_tipo_line,
                                        ref vdBlock blk, ref AxVDProLib5.AxVDPro VD)
        {
            // Returns 0 in every case; the value carries no result.
            if (P1 == null || P2 == null)
            { return 0; }

            if (P1.Length < 2 || P2.Length < 2)
            { return 0; }

            // At least one target is needed: blk is used when present, otherwise VD's active
            // document receives the line directly.
            if (blk == null && VD == null)
            { return 0; }
            //---------------------------
            double dist = clFunctionsGen.geomDistance(P1, P2);
            // The direction is taken before either end moves, so both shifts follow the original
            // P1 to P2 line; a negative offset shortens that end instead of extending it.
            double alfa = clFunctionsGen.geomAngle(P1, P2);

            //---------------------------
            if (scostam_in != 0)
            {
                P1 = clFunctionsGen.geomPolar(P1, alfa, -scostam_in);
            }

            if (scostam_fin != 0)
            {
                P2 = clFunctionsGen.geomPolar(P2, alfa, scostam_fin);
            }

            vdLine line;
            if (blk != null)
            {
                line = blk.AddLine(P1, P2);
            }
            else
            {
                line = VD.ActiveDocument.Entities.AddLine(P1, P2);
            }

            // Dashed pen at scale 1 is the default; only opt_tipo_line == 1 replaces it below.
            line.PenStyle = VdConstPen.vdConstDashedPenStyle;
            line.LineTypeScale = 1;
            // assegna layer
            if (layername == "")
            { layername = Layer_linee_costruzione; }
            line.LayerName = layername;

            // 26-11-18 - forza indico se linea e' foratura uso codice a seguire
            if (opt_tipo_line == 1) // linea di foratura (0= non utilizzato)
            {
                line.PenStyle = VdConstPen.vdConstHiddenGapsLinePenStyle;
                line.LineTypeScale = 2;
            }

            return 0;
        }

        //----------------------------------------------------------------------------------------------------------
        // disegna_linea_taglio
        //---------------------------04-09-2018-----------------------------------------------------------------------
        public static double disegna_linea_taglio(double[] P1, double[] P2,
                                                string layername, double scostam, int opt_tipo_line,
                                                ref vdBlock blk)
        {
            // Null or short input returns 0, while a line shorter than 10 returns 1 without
            // drawing; neither is a valid offset, unlike the normal return value.
            if (P1 == null || P2 == null)
            { return 0; }

            if (P1.Length < 2 || P2.Length < 2)
            { return 0; }

            //---------------------------
            double dist = clFunctionsGen.geomDistance(P1, P2);
            double alfa = clFunctionsGen.geomAngle(P1, P2);
            // Lines shorter than 10 get no cut symbol.
            if (dist < 10) { return 1; }


            //------ opzioni per linea taglio, linea diritta x = 0, y= 1
            if (scostam == -1)
            { scostam = dist / 30; }

            // parametri per cerchietto

            double w1; // w1 = 0.40 * scostam
            double d; // d = 0.5 * L(i) - 2 * w1
            double[] P3;

            //------ opzioni per linea taglio, linea curva x = 2, y= 3
            vdPolyline line;

            // The symbol is drawn vertically upward from P1 first. With dist = 300 and scostam =
            // 10: w1 = 4 and d = 150 - 8 = 142, so the zigzag runs through y offsets 142, 146, 154
            // and 158 and is centred on the midpoint 150.
            w1 = 0.40 * scostam;
            d = 0.5 * dist - 2 * w1;

            // blk is used without a null check, so callers must pass an existing block.
            P3 = new double[] { P1[0], P1[1] + d };

            line = blk.AddPolyLine(P1);
            line.AppendVertex(P1);
            line.AppendVertex(P3);


            // The zigzag steps scostam left at d + w1, then scostam right of P1 at d + 3 * w1,
            // then back onto the axis at d + 4 * w1.
            P3 = new double[] { P3[0] - scostam, P3[1] + w1 };
            line.AppendVertex(P3);
            P3 = new double[] { P1[0] + scostam, P3[1] + 2 * w1 };
            line.AppendVertex(P3);
            P3 = new double[] { P1[0], P3[1] + w1 };
            line.AppendVertex(P3);
            // The last vertex sits the full length above P1, so the vertical shape has the same
            // length as P1 to P2.
            P3 = new double[] { P1[0], P1[1] + dist };

            line.AppendVertex(P3);

            // Turning about P1 by alfa minus a quarter turn brings the upward direction onto the
            // angle of P1 to P2, so the far end lands on P2.
            line.Rotate(P1, -PI / 2 + alfa);

            if (layername == "")
            { layername = Layer_linee_costruzione; }
            line.LayerName = layername;
            

            // 26-11-18 - forza indico se linea e' foratura uso codice a seguire
            if (opt_tipo_line == 1) // linea di foratura (0= non utilizzato)
            {
                // Type 1 gives the hidden-gaps pen and type 2 gives the dashed pen, both at scale
                // 2; any other value keeps the polyline's default pen.
                line.PenStyle = VdConstPen.vdConstHiddenGapsLinePenStyle;
                line.LineTypeScale = 2;
            }
            if (opt_tipo_line == 2)
            {
                line.PenStyle = VdConstPen.vdConstDashedPenStyle;
                line.LineTypeScale = 2;
            }

            // The return value is the offset actually used, so a caller that passed -1 receives
            // the computed length / 30.
            return scostam;
        }

        //----------------------------------------------------------------------------------------------------------
        public static vdBlock disegna_intersezioni_parete_blk(ref clParete_PlatformFrame parete, 
                                                ref AxVDProLib5.AxVDPro VD,
                                                string blkname,
                                                int opt_solo_travi,
                                                string layername, int opt_quota, int opt_desc, int opt_contatto)
        {
            // Only a null wall returns null; every later early exit returns the freshly rebuilt
            // empty block.
            if (parete == null)
            { return null; }

            if (blkname == "")
            { blkname = "temp_blk_inters_p" + parete.numero.ToString(); }

            // The default name carries the wall's numero, so each wall rebuilds only its own
            // intersection block.
            vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk != null)
            { blk.Erase(); }

            double[] P0 = new double[2];
            blk = VD.ActiveDocument.Blocks.Add(blkname, P0);

            if (parete.intersezioni_travi_data == null)
            { return blk; }

            if (parete.intersezioni_travi_data.Count == 0 )
            { return blk; }

            // The filtered rows decide what is drawn; opt_solo_travi and opt_contatto are passed
            // straight to intersezioni_filter_data.
            List<double[]> listFiltered = parete.intersezioni_filter_data(opt_solo_travi, opt_contatto);
            if (listFiltered == null)
            { return blk; }

            if (layername == "")
            {
                // An empty layer name falls back to the layer of the wall's trave.
                layername = parete.trave.layername;
            }
            double[] p1, p2, p0;

             vdRect rect;
             string color = color_get_from_str("grey1");
            foreach (double[] row in listFiltered )
            {
                // Each row needs at least six entries: row[5] and row[2] give the reference point,
                // row[3] the width and row[4] the height.
                p0 = new double[] { row[5], row[2] };

                // parametri per disegno rettangoli travi
                p2 = new double[] { row[3], row[4] };
                // The corner sits half the width left of the reference point and a full height
                // below it. Example: reference point (1000, 2500), width 120 and height 240 give
                // corner (940, 2260).
                p1 = new double[] { p0[0] - p2[0] / 2, p0[1] - p2[1] };

                // disegna rettangolo
                rect = blk.AddRect(p1, p2[0], p2[1]);
                rect.LayerName = layername;
                rect.PenColor.StringValue = color;

                // Pen and cross-hatch fill share the same grey colour so each intersection shows
                // as a filled grey rectangle.
                rect.FillMode = VdConstFill.vdConstFillCross;
                rect.hatchScale = 0.5;
                rect.FillColor.StringValue = color;

            }

            return blk;

        }

        //---------------------------12-09-2018--------------------------------
        public static int delete_disegno_sistrifSoll_travi(ref AxVDProLib5.AxVDPro VD)
        {
            // Both prefixes are matched with StartsWith, so every block or labelled entity whose
            // name begins with them is erased, whatever number follows.
            string blk_srif_gen = "blk_soll_t";
            string sist_rif_gen = "soll_t";

            int res = 0;
            // cancella vecchi sistemi di riferimento 

            try
            {

                foreach (vdBlock blk in VD.ActiveDocument.Blocks)
                {
                    if (blk.Name.StartsWith(blk_srif_gen))
                    {
                        blk.Erase();
                    }
                }

                foreach (vdFigure fig in VD.ActiveDocument.Entities)
                {
                    if (fig.Label.StartsWith(sist_rif_gen))
                    {
                        fig.Erase();
                    }
                }
                // Refresh and Redraw run only after both erase loops finish, so the view updates
                // once.
                VD.Refresh();
                VD.Redraw();
                res = 1;
            }

            catch (Exception)
            { return 0; }

            return res;
        }
        //-------------------------------------------------------
        public static int delete_disegno_sistrif_travi_gen(ref AxVDProLib5.AxVDPro VD , int opt)
        {
            // opt 1 clears only the beam reference systems and opt 2 only the entities with the
            // soll_t prefixes; any other value clears both.
            if (opt == 1)
            {
                return delete_disegno_sistrif_travi(ref VD);
            }

            if (opt == 2)
            {
                return delete_disegno_sistrifSoll_travi(ref VD);
            }
            // When both are cleared, only the second call's result is returned; a failure of the
            // first is not reported.
            delete_disegno_sistrif_travi(ref VD);
            return delete_disegno_sistrifSoll_travi(ref VD);
        }


         
        //----------------------------------------------------------------------------------------------------------
        public static int delete_disegno_sistrif_travi(ref AxVDProLib5.AxVDPro VD)
        {
            // These prefixes match the block name blk_srif_t plus numero and the insert label
            // sist_rif_t plus numero that disegna_SistRif_Trave creates.
            string blk_srif_gen = "blk_srif_t";
            string sist_rif_gen = "sist_rif_t";

            int res = 0;
            // cancella vecchi sistemi di riferimento 

            try
            {

                foreach (vdBlock blk in VD.ActiveDocument.Blocks)
                {
                    if (blk.Name.StartsWith(blk_srif_gen))
                    {
                        blk.Erase();
                    }
                }

                foreach (vdFigure fig in VD.ActiveDocument.Entities)
                {
                    if (fig.Label.StartsWith(sist_rif_gen))
                    {
                        fig.Erase();
                    }
                }
                VD.Refresh();
                VD.Redraw();
                res = 1;
            }

            catch (Exception)
            { return 0; }

            return res;
        }

        //---------------------------12-09-2018--------------------------------
        // disegna sistemi di riferimento travi
        //-----------------------------------------------
        public static int disegna_SistRif_Trave(ref clTrave trave,
                                                ref AxVDProLib5.AxVDPro VD,
                                                string Glob_mode,
                                                double scala, List<double[]> GlobalTransformations)
        {
            // Returns 1 for a null beam and after any run, including one that fails, because
            // exceptions are swallowed below.
            if (trave == null)
            { return 1; }

            try
            {

                double[] ref_point = new double[] { 0.0, 0.0, 0.0 };
                //------------------------------------
                // layer
                string str_layer_temp = "assi";
                // All axis lines and letters go on the assi layer set up here, not on the beam's
                // layer.
                layer_imposta(str_layer_temp, ref VD);

                //-----------------------------------------------------
                if (scala <= 0)
                { scala = 2; }

                double[] P0i = new double[] { trave.Pin[0], trave.Pin[1], trave.Pin[2] };
                double[] P1i = new double[] { trave.Pfin[0], trave.Pfin[1], trave.Pfin[2] };
                double[] P2i = new double[] { trave.Prif_x[0], trave.Prif_x[1], trave.Prif_x[2] }; // Prif_x = vedi principale (dopo conformazione solai)
                double[] P3i = new double[] { trave.Prif_y[0], trave.Prif_y[1], trave.Prif_y[2] };
                double[] N0 = new double[] { P2i[0] - P0i[0], P2i[1] - P0i[1], P2i[2] - P0i[2] };

                // trasformazioni globali
                vdmatrix matriceG = null;
                if (GlobalTransformations == null)
                { GlobalTransformations = new List<double[]>(); }
                // Global transformations are combined into matriceG in list order. Codes 0, 1 and
                // 2 rotate about X, Y or Z by par[1]. Code 3 translates by par[1..3] and needs
                // exactly four entries. Entries that are null, shorter than two or carry other
                // codes are ignored.
                if (GlobalTransformations.Count > 0)
                {
                    matriceG = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdInterfaceMatrix);
                    matriceG.Init();

                    foreach (double[] par in GlobalTransformations)
                    {
                        if (par != null && par.Length >= 2)
                        {
                            if (par[0] == 0)
                            { matriceG.RotateX(par[1]); }
                            if (par[0] == 1)
                            { matriceG.RotateY(par[1]); }
                            if (par[0] == 2)
                            { matriceG.RotateZ(par[1]); }
                            if (par[0] == 3 && par.Length == 4)
                            { matriceG.Translate(par[1], par[2], par[3]); }
                        }
                    }
                }

                // Axis lengths come from the beam section. Example: b = 200, h = 300 and scala = 2
                // give px = 200, py = 300, pm = 300. The arrow size is p = 0.1 * 200 = 20.
                double px = trave.b * scala / 2, py = trave.h * scala / 2, pm = Math.Max(px, py), p = 0.1 * Math.Min(px, py);
                double p1;
                double[] Pv, Pa, Pb, Pc;

                vdmatrix matriceT = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdInterfaceMatrix); matriceT.Init();

                vdBlock sistrif;
                vdLine asse;
                vdText testo_fig;
                vdInsert Assi_t;

                // prima deleta
                string sistrif_blk_name = "blk_srif_t" + trave.numero.ToString();
                sistrif = VD.ActiveDocument.Blocks.FindName(sistrif_blk_name);
                if (sistrif != null)
                { sistrif.Erase(); }

                sistrif = VD.ActiveDocument.Blocks.Add(sistrif_blk_name, ref_point);

                //------------------------------------------------------------
                // asse X
                asse = sistrif.AddLine(ref_point, new double[] { px, 0 });
                asse.LayerName = str_layer_temp;

                // punta della freccia
                p1 = 0.5 * p;
                // The arrowhead lines run from p back along the axis, p1 = p / 2 either side, to
                // the tip. With p = 20: from (180, ±10) to (200, 0).
                Pa = new double[] { px - p, p1 };
                Pb = new double[] { px - p, -p1 };
                Pc = new double[] { px, 0 };

                asse = sistrif.AddLine(Pa, Pc);
                asse.LayerName = str_layer_temp;
                asse = sistrif.AddLine(Pb, Pc);
                asse.LayerName = str_layer_temp;

                // The letter sits just beyond the tip at text height p.
                Pv = new double[] { px + p1, -p / 2 };
                testo_fig = sistrif.AddText("X", Pv, p);
                testo_fig.LayerName = str_layer_temp;
                testo_fig.Thickness = 10;
                testo_fig.GetPolyFace(0);

                //------------------------------------------------------------
                // asse Y : rotazione di 90 gradi attorno a z
                matriceT.RotateZ(Math.PI / 2);

                asse = sistrif.AddLine(ref_point, new double[] { py, 0 });
                asse.LayerName = str_layer_temp;
                asse.Transformby(matriceT);

                Pa = new double[] { py - p, p1 };
                Pb = new double[] { py - p, -p1 };
                Pc = new double[] { py, 0 };

                asse = sistrif.AddLine(Pa, Pc);
                asse.LayerName = str_layer_temp;
                asse.Transformby(matriceT);

                asse = sistrif.AddLine(Pb, Pc);
                asse.LayerName = str_layer_temp;
                asse.Transformby(matriceT);

                Pv = new double[] { py + p1, -p / 2 };
                testo_fig = sistrif.AddText("Y", Pv, p);
                testo_fig.LayerName = str_layer_temp;
                testo_fig.Transformby(matriceT);

                //------------------------------------------------------------
                // asse Z : rotazione di -90 gradi attorno a y
                matriceT.Init();
                // Z uses length pm, the larger of the two half sizes, and is rotated a quarter
                // turn about Y in the negative sense.
                matriceT.RotateY(-Math.PI / 2);

                asse = sistrif.AddLine(ref_point, new double[] { pm, 0 });
                asse.LayerName = str_layer_temp;
                asse.Transformby(matriceT);

                Pa = new double[] { pm - p, p1 };
                Pb = new double[] { pm - p, -p1 };
                Pc = new double[] { pm, 0 };

                asse = sistrif.AddLine(Pa, Pc);
                asse.LayerName = str_layer_temp;
                asse.Transformby(matriceT);

                asse = sistrif.AddLine(Pb, Pc);
                asse.LayerName = str_layer_temp;
                asse.Transformby(matriceT);

                Pv = new double[] { pm + p1, -p / 2 };
                testo_fig = sistrif.AddText("Z", Pv, p);
                testo_fig.LayerName = str_layer_temp;
                testo_fig.Transformby(matriceT);

                //------------------------------------------------------------
                // inserisce il blocco nella posizione della trave
                matriceT.Init();

                // The Init call above is overwritten here: the beam's own matrix becomes the
                // insert transform.
                matriceT = trave.MatrX;

                string elName = "sist_rif_t" + trave.numero.ToString();
                // Removing the previous insert with the same label keeps a single symbol for the
                // beam.
                elemento_elimina(elName, ref VD);

                // The insert starts half the section height plus 5 above the local origin, so
                // after the beam transform it sits just above the beam rather than inside it.
                Pv = new double[] { 0.0, 0.5 * trave.h + 5, 0 };
                Assi_t = VD.ActiveDocument.Entities.InsertBlock(Pv, sistrif.Name, 1, 1, 0);

                Assi_t.Label = elName;
                // The beam transform is applied before the global one, so global rotations and
                // translations act on the already placed symbol; swapping them would place it
                // differently.
                Assi_t.Transformby(matriceT);
                if (matriceG != null)
                {
                    Assi_t.Transformby(matriceG);
                }

                Assi_t.Invalidate();

                VD.Refresh();
            }

            catch (Exception) { }
            return 1; 
        }


        //----------------------------------------------------------------------------------------------------------
        public static int disegna_Sollecitazioni_Trave(ref clTrave trave, int i_carico, int ncarico,
                                                ref AxVDProLib5.AxVDPro VD, string Glob_mode, double scala,
                                                List<double[]> GlobalTransformations)
        {
            if (trave == null)
            { return 1; }

            clCarico carico = null;
            // A valid index into trave.carichi takes precedence; ncarico is then ignored.
            if (i_carico >= 0 && i_carico < trave.carichi.Count )
            {
                carico = trave.carichi[i_carico];
                return disegna_Sollecitazioni_Trave(ref trave, carico , ref VD , Glob_mode, scala, GlobalTransformations);
            }
    
         
            
            // With an out-of-range index the load is looked up by ncarico with an empty name, and
            // 0 is returned when no load is found.
            carico = clFunctionsGen.func_find_carico("", ncarico, ref trave.carichi);
            if (carico == null)
            { return 0; }

            // The result is whatever the overload that takes a clCarico returns.
            return disegna_Sollecitazioni_Trave(ref trave, carico, ref VD , Glob_mode, scala, GlobalTransformations);
        }
    }
}
