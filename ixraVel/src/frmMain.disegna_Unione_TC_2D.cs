/*
 * Draws a two-beam joint into a VDPro CAD document and keeps the verification tree and image files
 * in step with the project objects. The main routine, disegna_Unione_TC_2D, assembles a 2D
 * container block from beam profiles and plate views, inserts it at P0 and explodes it, then
 * places the plate block to the right in a rotated 3D orientation. layer_imposta, layer_crea,
 * disegna_dado_rondella_laterale and pl_intersect work on the form's VD1 control, its P0 origin
 * and the shared report list. The treeview helpers find nodes by keys built from object numbers
 * and UnioneGlob. The remaining helpers resize image files and average polyline vertices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Linq;

namespace ixraVel
{
    /// <summary>
    /// Description of frmMain.
    /// </summary>
    public partial class frmMain : Form
    {
        #region funzioni_disegna
        /// <summary>
        /// Exits early when there is no joint, fewer than two beams or no plate block; the report
        /// message stays in the list, because the print loop at the end is not reached on these
        /// paths. The container blocks are added through VD1, while the plate blocks and the final
        /// inserts go through the VD argument. The two target the same document only when the
        /// caller passes VD1.
        /// </summary>
        private void disegna_Unione_TC_2D(ref clUnione unione, ref AxVDProLib5.AxVDPro VD)
        {
            if (unione == null) return;
            if (unione.travi.Count < 2)
            {
                report.Add("Attenzione, numero di travi < 2");
                return;
            }
            // Only the first two beams and the first plate block take part; trave2's profile is
            // drawn before trave's.
            clTrave trave = unione.travi[0];
            clTrave trave2 = unione.travi[1];
            if (unione.blocchiPiastre.Count == 0)
            {
                report.Add("Nessun blocco piastre definito");
                return;

            }
            clBloccoPiastre blocco = unione.blocchiPiastre[0];
            //
            VD.ActiveDocument.Blocks.Add("blktemp", P0); // creo un blocco temporaneo
            //
            //  aggiungo un blocco con i piani di riferimento delle travi
            VDProLib5.vdBlock blk2d_nodo_container = VD1.ActiveDocument.Blocks.Add("blk_nodo", P0);
            VDProLib5.vdBlock blk3D_nodo_container = VD1.ActiveDocument.Blocks.Add("blk_piastra_3D", P0);
            //cambio vista
            clFunctionDisegna.VD_imposta_vista(ref VD1, "VTOP", "WIRE", true);
            //
            VDProLib5.vdInsert ins = null;
            //
            clParametro par = new clParametro();
            double Hd1_main = Progetto.settings.dxf_text_H1_main;
            double Hd2_main = Progetto.settings.dxf_text_H2_main;
            double Hd3_main = Progetto.settings.dxf_text_H3_main;
            double Hd1_sec = Progetto.settings.dxf_text_H1_sec;
            double Hd2_sec = Progetto.settings.dxf_text_H2_sec;
            double Hd3_sec = Progetto.settings.dxf_text_H3_sec;
            //
            par = trave2.Parametri.Find(p => p.tag == "Ry");
            if (par != null)
            {
                try { double Ry = clFunctionsGen.func_converti_string_to_db(par.value); }
                catch (Exception ee) { }
            }
            par = trave2.Parametri.Find(p => p.tag == "Ry");
            if (par != null)
            {
                try { double Ry = clFunctionsGen.func_converti_string_to_db(par.value); }
                catch (Exception ee) { }
            }
            par = trave2.Parametri.Find(p => p.tag == "gioco");
            if (par != null)
            {
                try { double gioco = clFunctionsGen.func_converti_string_to_db(par.value); }
                catch (Exception ee) { }
            }

            //
            double[] pa = new double[2];
            double[] pb = new double[2];
            //
            layer_imposta("linee_costruzione");
            // The construction layer is made active before the line is added; layer_imposta
            // creates the layer first if it does not exist.
            VDProLib5.vdLine lin = blk2d_nodo_container.AddLine(pa, pb);
            lin.PenStyle = (VDProLib5.VdConstPen)101;
            //
            lin.LineTypeScale = linescale;
            //
            // inserisco in una schermata il profilo di ciascuna trave : questo da usare nella schermata 2D verifica nodo per disegnare angoli e intestazioni
            //
            VDProLib5.vdBlock blktrave1 = disegna_blk_trave_profilo_dettaglio_semplice(trave2, trave2.blk2Dname, true, false, true, false, 361, false, ref VD1);
            double[] Point1 = new double[3];
            Point1[0] = trave2.Pin[0];
            Point1[1] = trave2.Pin[2];
            if (blktrave1 != null)
            {
                ins = blk2d_nodo_container.InsertBlock(Point1, blktrave1.Name, 1, 1, 0);
                ins.Invalidate();
            }
            //
            VDProLib5.vdBlock blktrave2 = disegna_blk_trave_profilo_dettaglio_semplice(trave, trave.blk2Dname, true, false, true, false, 361, false, ref VD1);
            double[] Point2 = new double[3];
            Point2[0] = trave.Pin[0];
            Point2[1] = trave.Pin[2];
            if (blktrave2 != null)
            {
                ins = blk2d_nodo_container.InsertBlock(Point2, blktrave2.Name, 1, 1, 0);
                ins.Invalidate();
            }
            //
            //
            disegna_bloccoPiastre(blocco, ref VD, "U" + unione.numero.ToString());
            //
            //
            // disegno viste 2d delle piastre
            if (unione.tipo == "tc01")
            {
                // A tc01 joint indexes two plates, so its plate block must hold at least two. The
                // side view of the first plate and the front view of the second are combined into
                // one block, which is then placed in the node container at the plate block's 2D
                // position (X and Z again).
                clPiastra piastra1 = blocco.piastre[0];
                clPiastra piastra2 = blocco.piastre[1];
                //
                VD.ActiveDocument.Blocks.Add(blocco.blkname_2D_front, P0);
                // This block collects both plate views so they can be positioned in the container
                // as one insert.
                VDProLib5.vdBlock blk2d_teste_calastrelli = VD.ActiveDocument.Blocks.Add(blocco.blkname_2D_lat, P0);
                //
                Point1[0] = piastra1.Pins2D[0];
                Point1[1] = piastra1.Pins2D[2];
                ins = blk2d_teste_calastrelli.InsertBlock(Point1, piastra1.blk2D_name_lat, 1, 1, 0);
                ins.Invalidate();
                //
                Point2[0] = piastra2.Pins2D[0];
                Point2[1] = piastra2.Pins2D[2];
                ins = blk2d_teste_calastrelli.InsertBlock(Point2, piastra2.blk2D_name_front, 1, 1, 0);
                ins.Invalidate();
                //
                double[] Point3 = new double[3];
                Point3[0] = blocco.Pins2D[0];
                Point3[1] = blocco.Pins2D[2];
                ins = blk2d_nodo_container.InsertBlock(Point3, blk2d_teste_calastrelli.Name, 1, 1, 0);
                ins.Invalidate();
            }
            //
            //inserisco blocco nel disegno principale
            ins = VD.ActiveDocument.Entities.InsertBlock(P0, blk2d_nodo_container.Name, 1, 1, 0);
            // The container is placed at the origin and exploded, breaking it into its component
            // entities in the drawing. The bounding box below is read from the block definition,
            // not from the exploded entities.
            ins.Invalidate();
            // esplodo
            ins.Explode(false);
            //
            double[] limiti_shape_nodo = blk2d_nodo_container.GetBoundingBox();
            //
            // inserico blocco blocco piastre
            double[] pp = new double[3];
            // Index 2 of the bounding box is used as the container's right edge. With a right edge
            // of 850 and distDis of 200, the plate block is shifted to x = 1050 with y = 0.
            pp[0] = limiti_shape_nodo[2] + distDis; // l'origine sar spostata sulla destra nel disegno 2D
            pp[1] = 0;
            // The block is inserted at P0 because the matrix below carries the whole placement,
            // translation included.
            ins = VD.ActiveDocument.Entities.InsertBlock(P0, blocco.blkname, 1, 1, 0);
            //
            VDProLib5.vdmatrix m2 = (VDProLib5.vdmatrix)VD.CreateInstance(VDProLib5.VdConstObjectType.vdobjectmatrix);
            //Initializes the System.Double array and identity matrix.
            m2.Init();
            // 3π/4 is 135°. Rotations are applied about X, then Z, then Y, and the order matters
            // because rotations do not commute. The translation comes last, so the offset to the
            // right is not itself rotated.
            double angolo = 3 * PI / 4;
            //Rotates the system about the X axis by the angle specified.
            m2.RotateX(angolo);
            //Rotates the system about the Z axis
            m2.RotateZ(angolo);
            //Rotates the system about the Y axis by the angle specified.
            m2.RotateY(angolo);
            //Applies a translation transformation and returns the result in a new matrix.
            m2.Translate(pp[0], pp[1], pp[2]);
            //Apply the transformation matrix to the figure
            ins.Transformby(m2);
            // A zoom to extents runs only when the no-zoom toolbar toggle is unchecked.
            ins.Invalidate();
            //
            if(!tsbNoZoom2D_U.Checked)
                VD1.CommandAction.Zoom("E", "", "");
            //
            RTB_report.Text += "REPORT\n\n";
            // The report box is appended to, not cleared, so each call adds a new "REPORT" header
            // followed by one line per collected message.
            foreach (string rep in report)
            {
                RTB_report.Text += rep + "\n";
            }
        }

        /// <summary>
        /// Draws the side view of a connector's washer and nut. Each piece is built at the origin,
        /// rotated by Rot about P0 and then moved by Pins taken as a vector from P0. The entities
        /// go into blkDest when it is given, otherwise straight into the document's model entities.
        /// The washer is drawn only when the connector has one (esiste == 1) and b_rondella is set.
        /// </summary>
        private void disegna_dado_rondella_laterale(ref AxVDProLib5.AxVDPro VD, bool b_rondella, ref clConnettore connettore, double[] Pins, double Rot, ref VDProLib5.vdBlock blkDest)
        {
            double[] pt = new double[2];
            VDProLib5.vdRect rect;
            VDProLib5.vdInsert ins;
            if (connettore.rondella.esiste == 1)
            {
                if (b_rondella)
                {
                    // The washer rectangle sits behind the insertion point and is centred on the
                    // axis. With H = 4 and dext = 24, its corner is (-4, -12) and it spans 4 by
                    // 24.
                    pt[0] = -connettore.rondella.H;
                    pt[1] = -connettore.rondella.dext / 2;
                    if (blkDest != null)
                    {
                        rect = blkDest.AddRect(pt, connettore.rondella.H, connettore.rondella.dext);
                        rect.Rotate(P0, Rot);
                        rect.Move(P0, Pins);
                        rect.LayerName = connettore.layername;
                    }

                    else
                    {
                        rect = VD.ActiveDocument.Entities.AddRect(pt, connettore.rondella.H, connettore.rondella.dext);
                        rect.Rotate(P0, Rot);
                        rect.Move(P0, Pins);
                    }

                }
            }
            // pt[0] is left as it is: after a washer it still holds -H, so the nut is pushed back
            // by the washer thickness (H = 4 puts the nut at (-4, 0)); with no washer drawn it is
            // still 0 from the array's creation.
            pt[1] = 0;
            if (blkDest != null)
            {
                try
                {
                    // The library nut block is scaled by the connector diameter d in X and Y and
                    // turned a quarter turn before the same offset, rotate and move steps. Any
                    // exception is swallowed, so a nut that cannot be drawn does not stop the
                    // caller.
                    ins = blkDest.InsertBlock(P0, this.libblk_dado_std_d1_name, connettore.d, connettore.d, PI / 2);
                    ins.Move(P0, pt);
                    ins.Rotate(P0, Rot);
                    ins.Move(P0, Pins);
                    ins.Invalidate();
                    ins.LayerName = connettore.layername;
                }
                catch { }
            }
            else
            {
                try
                {
                    ins = VD.ActiveDocument.Entities.InsertBlock(P0, this.libblk_dado_std_d1_name, connettore.d, connettore.d, PI / 2);
                    ins.Move(P0, pt);
                    ins.Rotate(P0, Rot);
                    ins.Move(P0, Pins);
                    ins.Invalidate();
                    ins.LayerName = connettore.layername;
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Adds a fixed polyface lying in the YZ plane (every x is 0) and switches VD1 to the 3D
        /// render view. The vertex array has ten rows but only eight are filled, so the last two
        /// stay at the origin. f lists the vertex numbers of two faces, each group of four followed
        /// by 0.
        /// </summary>
        private void disegna_pf_test()
        {
            VDProLib5.vdPolyface pf;
            double[,] v = new double[10, 3]; // coordinate vertici
            int count = 0;
            v[count, 0] = 0; v[count, 1] = 0; v[count, 2] = 0; count++;
            v[count, 0] = 0; v[count, 1] = 10; v[count, 2] = 0; count++;
            v[count, 0] = 0; v[count, 1] = 10; v[count, 2] = 10; count++;
            v[count, 0] = 0; v[count, 1] = 0; v[count, 2] = 10; count++;
            v[count, 0] = 0; v[count, 1] = 10; v[count, 2] = 20; count++;
            v[count, 0] = 0; v[count, 1] = 0; v[count, 2] = 20; count++;
            v[count, 0] = 0; v[count, 1] = 10; v[count, 2] = 10; count++;
            v[count, 0] = 0; v[count, 1] = 0; v[count, 2] = 10; 
            double[] f = { 1, 2, 3, 4, 0, 4, 3, 5, 6, 0 }; // coordinate vertici
            pf = VD1.ActiveDocument.Entities.AddPolyFace(v, f);
            pf.Thickness = 0.0;
            // The colour is given as an RGB triple in string form.
            pf.PenColor.StringValue = "(152,142,32)";

            VD1.ShowWCSAxis = (VDProLib5.VdConstUCSIcon)2;
            clFunctionDisegna.VD_imposta_vista(ref VD1, Vis3D, VisRender, false);

        }
        #endregion funzioni_disegna
        #region funzioni_gestione_connettori

        #endregion funzioni_gestione_connettori
        #region layers
        /// <summary>
        /// Creates the layer from the "0" model through crea_layer if it is missing, then makes it
        /// the active layer, so later entities added to the document land on it.
        /// </summary>
        public void layer_imposta(string nome)
        {
            VDProLib5.vdLayer lay1 = VD1.ActiveDocument.Layers.FindName(nome);
            if (lay1 == null)
            {
                crea_layer(nome, "0");
                lay1 = VD1.ActiveDocument.Layers.FindName(nome);
            }

            VD1.ActiveDocument.ActiveLayer = nome;

        }
        //
        public void layer_crea(string nome, string modello)
        {
            VDProLib5.vdLayer lay1;
            // Asking for a layer modelled on "bullone" under another name also adds the default
            // connector layer, with the name and colour of a freshly built clConnettore. The named
            // layer is then added only if it does not exist yet, with colour index 0.
            if (modello == "bullone" && nome != "bullone")
            {
                clConnettore con = new clConnettore();
                lay1 = VD1.ActiveDocument.Layers.Add(con.layername);
                lay1.Label = con.layername;
                lay1.LayerName = con.layername;
                lay1.PenColor.StringValue = con.colorstring;
            }

            VDProLib5.vdLayer lay = VD1.ActiveDocument.Layers.FindName(modello);
            if (VD1.ActiveDocument.Layers.FindName(nome) == null)
            {
                // The new layer is added whenever no layer named nome exists yet.
                lay1 = VD1.ActiveDocument.Layers.Add(nome);
                lay1.Label = nome;
                lay1.LayerName = nome;
                lay1.PenColor.ColorIndex = 0;
            }
        }
        #endregion layers
        #region funzioni_appoggio
        /// <summary>
        /// Returns a polyline made of the points where each segment of pl1 crosses pl2. Points are
        /// listed in the order of pl1's segments, then in the order IntersectWith returns them. The
        /// work happens inside a temporary block named "temp", which is erased before returning. A
        /// polyline with n vertices gives n - 1 segments.
        /// </summary>
        private VDProLib5.vdPolyline pl_intersect(VDProLib5.vdPolyline pl1, VDProLib5.vdPolyline pl2)
        {
            VDProLib5.vdPolyline pl;
            VDProLib5.vdLine l1;
            VDProLib5.vdBlock blk_origin = VD1.ActiveDocument.Blocks.Add("temp", P0);
            double[] p1 = new double[3];
            double[] p2 = new double[3];
            double[] pt = new double[3];
            double[,] arr = new double[2, 3];
            double[,] ints;
            // The two seed vertices are (0,0,0) and (0,10,0), two distinct points, so the polyline
            // starts with two vertices for the insertions to go between.
            arr[1, 1] = 10;
            //
            pl = blk_origin.AddPolyLine(arr);
            //
            int i, j;
            for (i = 0; i < pl1.GetNumVerticies() - 1; i++)
            {
                p1 = pl1.GetVertexAt((short)i);
                j = i + 1;
                p2 = pl1.GetVertexAt((short)j);
                //
                l1 = blk_origin.AddLine(p1, p2);
                //
                ints = (double[,])pl2.IntersectWith(l1, VDProLib5.VdConstInters.VdIntOnBothOperands);
                //
                if (ints != null)
                {
                    // Each row of ints is one intersection point and its columns are the
                    // coordinates.
                    for (int ii = 0; ii < ints.GetLength(0); ii++)
                    {
                        for (int ij = 0; ij < ints.GetLength(1); ij++) pt[ij] = ints[ii, ij];
                        j = pl.GetNumVerticies() - 1;
                        // Inserting at index count-1 keeps the two seed vertices at the two ends,
                        // so the first and the last vertex are stripped afterwards.
                        pl.InsertVertex(j, pt);
                    }
                }
            }
            //
            blk_origin.Erase();
            // With k intersections the polyline holds k + 2 vertices, and removing both seeds
            // leaves exactly the k intersection points.
            pl.RemoveVertex(0);
            pl.RemoveVertex(pl.GetNumVerticies() - 1);
            //
            double[,] vertici = (double[,])pl.VertexList;
            //
            return pl;
        }
        //
        private double[,] ArrVertex_ordina(double[,] ArrOrig, bool clockwise)
        {
            // riordina un array di vertici di un poligono (plr) per avere un poligono plr ordinato dal punto piu' vicino fra tutti a origine[0]
            // prende il primo vertice e cerca il vettore piu' vicino verso il centro fra quelli che partono da v1 e gli altri vertici
            // memorizza quindi il vertice in un altro array pe r costruire un poligono ordinato
            double[,] ArrNew = new double[ArrOrig.GetLength(0), ArrOrig.GetLength(1)];
            // Reorders polygon vertices around a reference point: each pass picks, from the
            // vertices not yet placed, the one whose geomAngle from pold is smallest (in degrees,
            // below 360). That vertex is removed and written to the next output row, so the result
            // lists each input vertex once in ascending angle. Arrays with fewer than three rows
            // are returned as the same array object.
            double angolo = 0;
            double mangolo = 0; // mangolo minore
            double[] phor = new double[3]; // punto vertici da salvrae in nuovo poligono in posizione j nell'array di output
            double[] pp1 = new double[3];
            double[] pp2 = new double[3];
            List<double[]> lstVertici = new List<double[]>();
            int i;
            int j;
            int mangolo_i = -1;
            int items = ArrOrig.GetLength(0);
            if (items < 3) return ArrOrig;
            pp1[0] = ArrOrig[0, 0]; pp1[1] = ArrOrig[0, 1]; pp1[2] = ArrOrig[0, 2];
            pp2[0] = ArrOrig[0, 0]; pp2[1] = ArrOrig[0, 1]; pp2[2] = ArrOrig[0, 2];
            double[] pold = { ArrOrig[0, 0], ArrOrig[0, 1], ArrOrig[0, 2] };
            //
            pp2[0] = ArrOrig[0, 0]; pp2[1] = ArrOrig[0, 1]; pp2[2] = ArrOrig[0, 2];
            pp1[0] = ArrOrig[1, 0]; pp1[1] = ArrOrig[1, 1]; pp1[2] = ArrOrig[1, 2];
            double[] pmid = clFunctionsGen.geomMidPoint(pp2, pp1);   // restiuisce il punto medio fra pp1 e pp2
            pp1[0] = ArrOrig[2, 0]; pp1[1] = ArrOrig[2, 1]; pp1[2] = ArrOrig[2, 2];
            // The reference point is the midpoint of (midpoint of vertex 0 and vertex 1) and
            // vertex 2. For (0,0,0), (4,0,0), (4,4,0) that gives pmid = (2,0,0) and pold =
            // (3,2,0), inside the first triangle.
            pold = clFunctionsGen.geomMidPoint(pmid, pp1);
            //
            for (i = 0; i < items; i++)
            {
                double[] p = new double[3];
                p[0] = ArrOrig[i, 0];
                p[1] = ArrOrig[i, 1];
                p[2] = ArrOrig[i, 2];
                lstVertici.Add(p);
            }
            bool fine = true;
            j = 0;
            while (fine)
            {
                i = 0;
                mangolo = 360;
                mangolo_i = -1;
                foreach (double[] lp in lstVertici)
                {
                    // geomAngle's radians are converted to degrees. The strict comparison keeps
                    // the earliest vertex on ties.
                    angolo = 180 * clFunctionsGen.geomAngle(pold, lp) / PI;
                    if (angolo < mangolo)
                    {
                        mangolo = angolo;
                        mangolo_i = i;
                    }
                    i++;
                }
                //
                if (mangolo_i > -1)
                {
                    // Removing the chosen vertex shrinks the list by one per pass, and the loop
                    // stops once it is empty, after items rows have been written.
                    phor = lstVertici[mangolo_i];
                    lstVertici.RemoveAt(mangolo_i);
                    ArrNew[j, 0] = phor[0];
                    ArrNew[j, 1] = phor[1];
                    ArrNew[j, 2] = phor[2];
                }
                j++;
                if (lstVertici.Count == 0) break;
            }
            //
            return ArrNew;
        }
        //
        #endregion funzioni_appoggio
        #region funzioni_aggiorna_nodi_treeview
        private bool func_update_treenode_capriata(ref clCapriata capriata)

        {
            // A null argument is replaced by Capriata_glob, and because it is passed by ref, the
            // caller's variable is replaced too. The node key repeats the truss number: truss 7
            // looks for "capriata_verifica-7-7". Returns false only when there is no truss or no
            // node.
            TreeNode tnode = null;
            if (capriata == null) capriata = Capriata_glob;
            if (capriata == null) return false;
            string nn = "capriata_verifica-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
            tnode = TV1_find_nodo(nn);
            if (tnode == null) return false;
            if (tnode != null)
            {
                // The three status checks run in sequence and the last match wins. When SLU[0] is
                // -1, this branch first sets the failed icon, and the "not run" branch below then
                // overrides it with no icon.
                if (capriata.coeff_sicurezza_SLU[0] < 1 || (capriata.coeff_sicurezza_SLE < 1 && capriata.coeff_sicurezza_SLE >= 0))
                {
                    tnode.SelectedImageIndex = 6;
                    tnode.ImageIndex = 6;
                    tnode.ToolTipText = "capriata " + capriata.numero.ToString() + " : NON verifica";
                }

            }
            if (tnode != null && capriata.coeff_sicurezza_SLU[0] >= 1 && capriata.coeff_sicurezza_SLE >= 1)
            {
                tnode.ImageIndex = 3;
                tnode.SelectedImageIndex = 3;
                tnode.ToolTipText = "capriata " + capriata.numero.ToString() + " : VERIFICA";
                //
            }
            //
            if (tnode != null && capriata.coeff_sicurezza_SLU[0] == -1)
            {
                tnode.ImageIndex = -1;
                tnode.SelectedImageIndex = -1;
                tnode.ToolTipText = "capriata " + capriata.numero.ToString() + " : verifica non eseguita";
                //
            }
            //
            return true;

        }
        private bool func_update_treenode_parete(ref clParete_PlatformFrame parete)
        {
            TreeNode tnode = null;

            // Walls tagged "std" are looked up under the "parete_tipo-" key, all others under
            // "paretePF-".
            if (parete.tag != "std")
            {
                tnode = TV1_seleziona_nodo("paretePF-" + parete.numero.ToString());
                    
            }
            if (parete.tag == "std")
            {
                tnode = TV1_seleziona_nodo("parete_tipo-" + parete.numero.ToString());

            }

            //
            //
            if (tnode != null && parete.status_verifica_gen < 1 && parete.status_verifica_gen != -1 )
            {
                tnode.ImageIndex = 6;
                tnode.SelectedImageIndex = 6;
                tnode.ToolTipText = "parete " + parete.numero.ToString() + " : NON verifica";
            }
            if (tnode != null && parete.status_verifica_gen >=1)
            {
                tnode.ImageIndex = 3;
                tnode.SelectedImageIndex = 3;
                tnode.ToolTipText = "parete " + parete.numero.ToString() + " : VERIFICA";
                //
            }
            //
            if (tnode != null && parete.status_verifica_gen ==-1)
            {
                tnode.ImageIndex = -1;
                tnode.ToolTipText = "parete " + parete.numero.ToString() + " : verifica non eseguita";
                //
            }
            
            return true;

        }
        
        private bool func_update_treenode_connettore(ref clConnettore connettore)
        {
            TreeNode tnode = null;
            if (UnioneGlob == null) return false;
            if (connettore == null) return false;
            // The node is used only when exactly one match exists anywhere in the tree.
            string nn = "connettore-" + connettore.numero.ToString() + "-" + UnioneGlob.numero.ToString();
            if (TV1.Nodes.Find(nn, true).Length == 1)
            {
                tnode = TV1.Nodes.Find(nn, true)[0];
            }
            // The description is recomputed on the connector even when no node is found: the
            // diameter symbol is replaced by "d", and a non-empty descrizione_espl takes its
            // place.
            connettore.descrizione = connettore.designazione.Replace(Progetto.settings.dxf_symbol_fi, "d");
            if (connettore.descrizione_espl != "") connettore.descrizione = connettore.descrizione_espl;
            //
            if (tnode != null)
            {
                nn = connettore.nome;
                // Builds "name (details)". For name "C1", designation "S12" and an empty
                // descrizione_espl, the text becomes "C1 (S12)".
                if (connettore.descrizione != "" || connettore.descrizione_espl != "")
                {
                    nn = nn + " (";
                    if (connettore.descrizione_espl != "") nn = nn + connettore.descrizione_espl + " ";
                    if (connettore.descrizione != "") nn = nn + connettore.descrizione + ")";
                }
                tnode.Text = nn;
                TV1.Refresh();
                //
                return true;
            }
            return false;
        }
        //
        private bool func_update_treenode_trave_legno_U(ref clTrave trave_legno)
        {
            if (UnioneGlob == null) return false;
            if (trave_legno == null) return false;
            // The key pairs the beam number with the current joint number, for example
            // "trave-2-5", and only a unique match is updated.
            string nn = "trave-" + trave_legno.numero.ToString() + "-" + UnioneGlob.numero.ToString();
            TreeNode tnode = null;
            if (TV1.Nodes.Find(nn, true).Length == 1)
            {
                tnode = TV1.Nodes.Find(nn, true)[0];
            }
            string newNodeText = trave_legno.nome;
            if (trave_legno.descrizione != "") newNodeText = newNodeText + " (" + trave_legno.descrizione + ")";
            //
            if (tnode != null)
            {
                tnode.Text = newNodeText;
                //
                if (trave_legno.carico_solaio_opt > -1)
                {
                    nn = "carsoltrave-" + trave_legno.numero.ToString() + "-" + UnioneGlob.numero.ToString();
                    TreeNode tnode2 = null;
                    if (tnode.Nodes.Find(nn, true).Length > 0)
                    {
                        tnode2 = tnode.Nodes.Find(nn, true)[0];
                    }
                    if (tnode2 == null)
                    {
                        newNodeText = "dati verifica trave solaio";
                        tnode2 = tnode.Nodes.Add(nn, newNodeText);
                        tnode2.Tag = nn;
                        tnode2.ImageIndex = 19;
                        tnode2.SelectedImageIndex = 19;
                        tnode.Expand();
                    }
                    if (((Control)PG1).Tag.ToString().StartsWith("carsoltrave") &&  tnode2!=null)
                    {
                        TV1.SelectedNode = tnode2;
                    }
                }
                //
                tnode.ImageIndex = 15;
                // Beams flagged as not existing get a different icon from the default one set just
                // above.
                if (trave_legno.esiste == 0)
                {
                    tnode.ImageIndex = 18;
                }
                TV1.Refresh();
                //
                return true;
            }
            return false;
        }
        //
        private bool func_update_treenode_asta_ca(ref clAstaCA asta)
        {
            if (asta == null) return false;
            if (UnioneGlob == null) return false;
            // Same lookup as for beams. Only the node text is updated, as name plus the
            // description in parentheses.
            string nn = "astaCA-" + asta.numero.ToString() + "-" + UnioneGlob.numero.ToString();
            TreeNode tnode = null;
            if (TV1.Nodes.Find(nn, true).Length == 1)
            {
                tnode = TV1.Nodes.Find(nn, true)[0];
            }
            string newNodeText = asta.nome;
            if (asta.descrizione != "") newNodeText = newNodeText + " (" + asta.descrizione + ")";
            //
            if (tnode != null)
            {
                tnode.Text = newNodeText;
                TV1.Refresh();
                //
                return true;
            }
            return false;
        }
        #endregion funzioni_aggiorna_nodi_treeview
       
        #region funzioni di appoggio
        private void func_resize_bitmap(string fileOr, int maxW, int maxH)
        {
            // Only files whose extension is exactly ".bmp" are processed; the comparison is
            // case-sensitive, so ".BMP" is skipped. The scale starts at 1, so images are shrunk
            // and never enlarged, and a limit of 0 or less disables that dimension.
            if (!System.IO.File.Exists(fileOr)) return;
            System.IO.FileInfo fi = new System.IO.FileInfo(fileOr);
            if (fi.Extension != ".bmp") return;
            //
            Bitmap bmp = new Bitmap(fileOr, true);
            Size mSize = bmp.Size;
            double rapp = 1;
            double WRapp;
            double HRapp;
            double NewW;
            double NewH;
            int intNewW;
            int intNewH;
            System.Drawing.Bitmap newBmp;
            if (mSize.Width > maxW && maxW > 0)
            {
                // For 2000×1000 with limits 800×600, the width ratio is 0.4, the height ratio 0.6
                // and 0.4 is kept, giving 800×400.
                WRapp = maxW / (double)mSize.Width;
                rapp = WRapp;
            }
            if (mSize.Height > maxH && maxH > 0)
            {
                HRapp = maxH / (double)mSize.Height;
                // The smaller of the two ratios wins, so both limits are respected.
                if (HRapp < rapp) rapp = HRapp;
            }
            NewW = mSize.Width * rapp;
            NewH = mSize.Height * rapp;
            //
            intNewW = (int)NewW;
            intNewH = (int)NewH;
            // Truncation can reduce a dimension to 0; the file is then left untouched.
            if ((intNewW * intNewH) == 0)
            {
                bmp.Dispose();
                return;
            }
            //
            newBmp = new Bitmap(bmp, intNewW, intNewH);
            // A Bitmap created from a file keeps that file locked, so the source must be disposed
            // before the resized copy is saved over the same path.
            bmp.Dispose();
            //
            newBmp.Save(fileOr);
            newBmp.Dispose();

        }
        //
        private void ResizeImage(string OriginalFile, string NewFile, int NewWidth, int MaxHeight, bool OnlyResizeIfWider)
        {
            // Sizes are computed with integer division, which truncates. First the width is
            // brought to NewWidth and the height scaled to match. Unless only wider images are to
            // be resized, a height above MaxHeight is then capped and the width is recomputed from
            // the original proportions.
            if (!System.IO.File.Exists(OriginalFile)) return;
            try
            {
                System.Drawing.Image FullsizeImage = System.Drawing.Image.FromFile(OriginalFile);
                //
                FullsizeImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
                FullsizeImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
                int H = FullsizeImage.Height;
                int L = FullsizeImage.Width;
                decimal divide = 0;
                //
                int Bigger_W = L;
                int Bigger_H = H;
                //  only resize if the image is bigger than the cutoff point.
                if (L > NewWidth || StampaSetting_Gen.resize_ifbigger == 0)
                {
                    Bigger_W = NewWidth;
                    // For a 1600×1200 image with NewWidth 800, the height becomes 1200·800/1600 =
                    // 600.
                    divide = (H * Bigger_W) / L;
                    divide = Math.Floor(divide);
                    Bigger_H = clFunctionsGen.func_converti_string_to_int(divide.ToString());
                }
                if (!OnlyResizeIfWider && Bigger_H > MaxHeight)
                {
                    Bigger_H = MaxHeight;
                    // With MaxHeight 500 the width becomes 1600·500/1200 = 666 after truncation.
                    divide = (L * Bigger_H) / H;
                    divide = Math.Floor(divide);
                    Bigger_W = clFunctionsGen.func_converti_string_to_int(divide.ToString());
                }

                System.Drawing.Image RedusedImage = FullsizeImage.GetThumbnailImage(Bigger_W, Bigger_H, null, System.IntPtr.Zero);

                // The source image is disposed before saving, releasing the file lock
                // Image.FromFile holds, so NewFile may be the same path as OriginalFile. Failures
                // are shown in a message box instead of being thrown.
                FullsizeImage.Dispose();
                RedusedImage.Save(NewFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile salvare l'immagine.\n " + ex.Message);
            }
        }
        //
        private double[] func_calcola_baricentro_pl(VDProLib5.vdPolyline pl)
        {
            // Returns the plain average of the vertices, not the area centroid. A 4×4 square from
            // the origin gives (2, 2, 0), and a closed outline that repeats its first vertex
            // counts that vertex twice. With no vertices the divisions give NaN.
            double[] pBari = new double[3];
            int i;
            double[] p7;
            //
            int items = pl.GetNumVerticies();
            {
                pBari[0] = 0; pBari[1] = 0; pBari[2] = 0;
                for (i = 0; i < items; i++)
                {
                    p7 = (double[])pl.GetVertexAt((short)i);
                    pBari[0] = pBari[0] + p7[0];
                    pBari[1] = pBari[1] + p7[1];
                    pBari[2] = pBari[2] + p7[2];
                }
                //
                pBari[0] = pBari[0] / items;
                pBari[1] = pBari[1] / items;
                pBari[2] = pBari[2] / items;
            }
            return pBari;

        }
        #endregion funzioni di appoggio




    }
}
