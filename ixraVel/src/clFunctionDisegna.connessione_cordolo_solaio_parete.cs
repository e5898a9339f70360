/*
 * Draws a scaled detail of the screwed or bolted connection between a wall's frame beam and the
 * slab curb above it, as a block in the VDProLib5 document, and returns that block. The single
 * method draws two views into temporary blocks. The first is an elevation with several connectors
 * at their spacing. The second is a cross-section with one connector. The section is exploded to
 * the right of the elevation, and titles and a frame are added. The whole is then exploded into
 * the result block below anything already in it. The connector's 2D symbol block, a nut block and
 * shared layer and dimension-style names come from elsewhere in the class.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using VDProLib5;

using AxVDProLib5;

 

using System.Management;
using System.Data.Sql;
using System.Runtime.CompilerServices;



using ixraVel;


namespace ixraVel
{
    partial class clFunctionDisegna
    {

        /// <summary>
        /// Returns null when there is nothing to draw. Otherwise returns the named block, rebuilt
        /// from scratch on every call. The text flags and descrizioni are accepted but not read in
        /// this body. Htext sizes the detail labels, and the project setting dxf_text_H1_sec sizes
        /// the two titles.
        /// </summary>
        public static VDProLib5.vdBlock disegna_blk_connessione_cordolo_solaio_parete(ref clParete_PlatformFrame parete, 
                                                                                      ref clStruttura_platform_frame struttura,
                                                                                      ref clProgetto Progetto, 
                                                                                      string blkname, bool btesti, 
                                                                                      double Htext, 
                                                                                      bool bquota, 
                                                                                      bool bdescrizioni,
                                                                                      string descrizioni,
                                                                                      ref AxVDPro VD)
        {
            if (parete == null) return null;
            if (parete.connettore_cordolo_parete == null) return null;
            // esiste acts as a numeric flag on both the connector and the curb, so a zero on
            // either one makes the product zero and skips the drawing.
            if ((parete.connettore_cordolo_parete.esiste * parete.cordolo_solaio.esiste) == 0) return null;

            VDProLib5.vdBlock blk_result, blk_tmp1, blk_tmp2;
            VDProLib5.vdLine line;
            VDProLib5.vdRect rett;
            VDProLib5.vdText text;
            VDProLib5.vdInsert insert;
            VDProLib5.vdPolyline poly;
            VDProLib5.vdDimension dim1;
            
    

            string tmp_str = "";
           

            // If the style cannot be obtained under this name, the shared DimStyle2 is used, so
            // later StyleName assignments always have a style.
            VDProLib5.vdDimstyle DimStyle_quote = VD.ActiveDocument.DimStyles.Add("Stile_quota2_cm");
            if (DimStyle_quote == null) DimStyle_quote = DimStyle2;
            double Htext1 = frmMain.Progetto.settings.dxf_text_H1_sec;

            double[] pt, pt1, pt2, origine, pt_tmp, pt_tmp1, pt_tmp2, pt_tmp3;
            // This zero array is the base point for the new blocks, and is later reused to hold
            // bounding boxes read as minimum x, minimum y, maximum x, maximum y.
            double[] bb = new double[3];
            origine = new double[3];


            double dist1, h_travi, b_travi;
            double h_cordolo, b_cordolo;
            string blk_name2D;



            // An empty name gets a default built from the wall number, so details of different
            // walls do not overwrite each other.
            if (blkname == "") blkname = "blk_connCSP_tmp_" + parete.numero.ToString();
            VDProLib5.vdBlock blk_result_tmp = VD.ActiveDocument.Blocks.FindName(blkname);
            // Removing an existing block of the same name before adding it means repeated calls
            // replace the detail instead of adding a duplicate.
            if (blk_result_tmp != null) VD.ActiveDocument.Blocks.RemoveItem(blk_result_tmp);
            blk_result = VD.ActiveDocument.Blocks.Add(blkname, bb);

            // definisco i block temporanei
            blk_tmp1 = VD.ActiveDocument.Blocks.Add("blktemp", bb);
            // blktemp holds the elevation and blktemp2 the cross-section. Both are erased before
            // returning, so the fixed names can be reused on the next call.
            blk_tmp2 = VD.ActiveDocument.Blocks.Add("blktemp2", bb);



            clConnettore conn = parete.connettore_cordolo_parete;
            // angle rotates the connector symbols in the elevation and angle2 rotates them in the
            // section, both in radians.
            double angle = 0;
            double angle2 = 0;
            double rad_angle_alfa_conn = Math.PI * conn.angolo_alfa / 180;


            string descr_tipo_parete = "trave di telaio";
            if (parete.tipo == 2) descr_tipo_parete = " parete XLAM";
            if (parete.tipo == 1) descr_tipo_parete = "log";

            clTrave trave1 = new clTrave();
            // Log walls (tipo 1) take their beam from the loghouse data, and every other type
            // takes parete.trave. This beam's wood class goes into the beam label.
            if (parete.tipo == 1) trave1 = parete.loghouse.trave;
            if (parete.tipo != 1) trave1 = parete.trave;

            // Crossed screws start with angle2 set to their X angle in radians, which the angle
            // corrections below may turn into PI minus that angle.
            if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) && (conn.vite_disposizione_X == 1))
                angle2 = Math.PI * conn.vite_X_angolo / 180;


            double s0 = Math.Sin(angle);
            blk_name2D = conn.blk2Dname;

            // Makes sure the connector's 2D symbol exists before it is inserted, creating it on
            // demand.
            if (VD.ActiveDocument.Blocks.FindName(blk_name2D) == null) disegna_blk_connettore_2D(ref conn, false, ref VD);

            string blk_dado_name = libblk_dado_std_d1_name;
            // An empty nut name switches off the washer-and-nut drawing in the loop, which checks
            // for a non-empty name.
            if (VD.ActiveDocument.Blocks.FindName(blk_dado_name) == null) blk_dado_name = "";

            // testo dimensioni trave
            h_travi = parete.trave.h;
            b_travi = parete.trave.b;
            clTrave trave_tmp1 = parete.trave;

            // Log walls use the log beam's size for both the label and the vertical extent of the
            // beam.
            if (parete.tipo == 1)
            {
                h_travi = parete.loghouse.trave.h;
                b_travi = parete.loghouse.trave.b;
                trave_tmp1 = new clTrave();
                trave_tmp1 = parete.loghouse.trave;
            }

            // The beam is drawn from y = -b_cordolo up to y = 0, and b_cordolo equals the beam
            // height, so the beam's top face lies on y = 0 and the curb sits on it from 0 to
            // h_cordolo.
            b_cordolo = h_travi;

            // dimensioni cordolo  
            h_cordolo = parete.cordolo_solaio.h;
            int n = 4;
            // Connector count in the elevation is 4, or 3 when the spacing exceeds 300, which
            // keeps the view from growing too long.
            if (conn.dist_a1 > 300) n = 3; // se il passo è superiore a 30 cm riduco il disegno

            // The elevation spans one spacing more than the connectors, for example dist_a1 = 250
            // gives n = 4 and dist1 = 1250, with connectors at x = 250, 500, 750 and 1000.
            dist1 = (n + 1) * conn.dist_a1;

            // The two dash-dot end lines run 80 past the bottom of the beam and past the top of
            // the curb.
            pt1 = new double[] { 0, -b_cordolo - 80 };
            pt2 = new double[] { 0, h_cordolo + 80 };

            pt = new double[] { pt1[0] + dist1, pt1[1] };
            pt_tmp = new double[] { pt2[0] + dist1, pt2[1] };

            // definisco la linea di mezzo temporanea
            line = blk_tmp1.AddLine(pt1, pt2);
            line.LayerName = Layer_linee_costruzione;
            line.PenStyle = VdConstPen.vdPenDashDot;
            line.LineTypeScale = 2;

            line = blk_tmp1.AddLine(pt, pt_tmp);
            line.LayerName = Layer_linee_costruzione;
            line.PenStyle = VdConstPen.vdPenDashDot;
            line.LineTypeScale = 2;

            // definizione della trave superiore
            pt_tmp1 = new double[] { pt1[0], -b_cordolo };
            pt_tmp = new double[] { pt_tmp1[0] + dist1, pt_tmp1[1] };
            line = blk_tmp1.AddLine(pt_tmp1, pt_tmp);
            line.LayerName = parete.trave.layername;
            // The section rectangle of the beam is centred on x = 0, so the section view's axis is
            // x = 0.
            rett = blk_tmp2.AddRect(new double[] { -b_travi / 2, -b_cordolo }, b_travi, h_travi);
            rett.LayerName = trave_tmp1.layername;
            tmp_str = parete.trave.descrizione;
            if ((parete.trave.descrizione == "") || (parete.trave.descrizione == null)) tmp_str = "trave di telaio";
            // The label placed is the wall-type text, plus b x h for every type except XLAM walls
            // (tipo 2), plus trave1's wood class.
            tmp_str = descr_tipo_parete;
            if (parete.tipo !=2) tmp_str = tmp_str + " " + b_travi.ToString() + "x" + h_travi.ToString();

            tmp_str = tmp_str + " " + trave1.legno.classe;
            text = blk_tmp2.AddText(tmp_str, new double[] { b_travi / 2 + 50, -b_cordolo + 5 }, Htext);
            text.LayerName = ixraVel.clFunctionDisegna.Layer_testi;

            // definisco la linea di mezzo temporanea
            pt_tmp = new double[2];
            pt_tmp[0] = pt1[0];
            pt_tmp[1] = 0;
            pt_tmp1 = new double[] { pt_tmp[0] + dist1, pt_tmp[1] };
            // This line at y = 0 marks the contact face between beam and curb along the full
            // elevation length.
            line = blk_tmp1.AddLine(pt_tmp, pt_tmp1);
            line.LayerName = parete.trave.layername;


            //definizione del cordolo di solaio inferiore
            rett = blk_tmp2.AddRect(new double[] { -parete.cordolo_solaio.b / 2, 0 }, parete.cordolo_solaio.b, parete.cordolo_solaio.h);
            rett.LayerName = trave_tmp1.layername;
            tmp_str = "cordolo di solaio ";
            tmp_str = tmp_str + " " + parete.cordolo_solaio.b.ToString() + "x" + parete.cordolo_solaio.h.ToString();

            tmp_str = tmp_str + " " + parete.cordolo_solaio.legno.classe;
            text = blk_tmp2.AddText(tmp_str, new double[] { parete.cordolo_solaio.b / 2 + 50, h_cordolo / 2 }, Htext);
            text.LayerName = ixraVel.clFunctionDisegna.Layer_testi;
            pt_tmp = new double[2];
            pt_tmp[0] = pt1[0];
            pt_tmp[1] = h_cordolo;
            pt_tmp1 = new double[2];
            pt_tmp1[0] = pt_tmp[0] + dist1;
            pt_tmp1[1] = pt_tmp[1];
            line = blk_tmp1.AddLine(pt_tmp, pt_tmp1);
            line.LayerName = parete.cordolo_solaio.layername;
            
            // definizione della rondella inferiore
            pt = new double[2];
            pt[0] = pt1[0];
            // Pins[2] is the connector's insertion height. The elevation inserts start here at x =
            // 0 and are shifted right by one spacing per iteration.
            pt[1] = conn.Pins[2];
            pt2 = new double[2];
            pt2[0] = pt[0] + conn.dist_a1;
            pt2[1] = pt[1];

            // dd is the hole or recess width, one unit larger than the connector diameter.
            double dd = conn.d + 1;
            double dd2 = conn.rondella.dext;

            // A zero washer diameter with a positive auto factor means the diameter is auto times
            // d. For example auto = 3 and d = 12 give 36.
            if ((conn.rondella.dext == 0) && (conn.rondella.auto > 0)) dd2 = conn.rondella.auto * conn.d;
            // se è una barra inferiore devo adattare la rondella / lastra di acciaio
            if (conn.tipo == 2) dd = Math.Max(dd, Math.Max(-conn.dh * conn.d, conn.dh)+1) ;
            if (conn.tipo == 4) dd = Math.Max(dd, dd2 + 1 );


            bool b_affondamento = false;
            // b_affondamento decides whether the recess outlines and the pre-drilling note are
            // drawn.
            if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_ROTHOBLAAS_SBD) && (conn.affondamento > 0)) b_affondamento = true;

            //se la connessione è con viti e riferimento intradosso trave affondamento non supportato 
            if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) && (conn.affondamento > 0) &&
                conn.vite_disposizione_X == 0 && conn.riferimento_conn == 0) b_affondamento = true;

            double sin_Xangolo_da_verticale = 1;
            double sin_alfa = 1;

            if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) && (conn.vite_disposizione_X == 1))
            {
                // Used as the Y scale of the elevation inserts for crossed screws, sin of the X
                // angle from vertical.
                sin_Xangolo_da_verticale = Math.Sin(conn.vite_X_angolo * ixraVel.clFunctionDisegna.PI / 180);
            }
            if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) && (conn.vite_disposizione_X == 0) && (conn.angolo_alfa != 0))
                sin_alfa = Math.Sin(conn.angolo_alfa * ixraVel.clFunctionDisegna.PI / 180);


            // correzioni angoli se riferimento superiore trave
            if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) && (conn.riferimento_conn == 1)) angle -= ixraVel.clFunctionDisegna.PI;
            // For screw connectors these two blocks overwrite angle whenever vite_disposizione_X
            // is 0 or 1.
            if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) && (conn.vite_disposizione_X == 1))
            {
                if (conn.riferimento_conn == 1) angle = 0;
                else { angle = ixraVel.clFunctionDisegna.PI; angle2 = ixraVel.clFunctionDisegna.PI - angle2; }
            }
            if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) && (conn.vite_disposizione_X == 0))
            {
                // Example with alfa = 60: reference 1 gives -90 + 60 = -30 degrees, and reference
                // 0 gives -90 - 60 = -150 degrees with the section symbol turned 180 degrees.
                if (conn.riferimento_conn == 1) angle = -ixraVel.clFunctionDisegna.PI / 2 + rad_angle_alfa_conn;
                else { angle = -ixraVel.clFunctionDisegna.PI / 2 - rad_angle_alfa_conn; angle2 = ixraVel.clFunctionDisegna.PI; }
            }
            if (conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_ROTHOBLAAS_SBD)
            {
                // Bars are drawn rotated 180 degrees in both views.
                angle = ixraVel.clFunctionDisegna.PI; angle2 = ixraVel.clFunctionDisegna.PI;
            }




            // Outline of the recess as a four-point open polyline: down the left side from the top
            // of the curb to the insertion height, across, and back up the right side.
            double[,] points = {{-dd / 2, h_cordolo}, {-dd / 2, conn.Pins[2]},
                              {dd / 2, conn.Pins[2]}, {dd / 2, h_cordolo}};


            // A separate copy is kept for the section view, which is never tilted by the angle
            // correction below.
            double[,] points2 = {{-dd / 2, h_cordolo}, {-dd / 2, conn.Pins[2]},
                              {dd / 2, conn.Pins[2]}, {dd / 2, h_cordolo}};


            if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) && (conn.vite_disposizione_X == 0) &&
                (conn.angolo_alfa != 90))
            {
                // For inclined screws the recess follows the screw axis. The bottom corners are
                // taken by geomPolar from the screw point at angle -90 degrees - alfa with +dd/2
                // and -dd/2. From each corner a 1000-long line along 180 degrees - alfa is cut by
                // geomInters with the top face of the curb between x = -100 and 100.
                if (b_affondamento)
                {
                    pt_tmp = new double[] { 0, conn.Pins[2] };
                    pt1 = new double[] { -100, h_cordolo };
                    pt_tmp2 = new double[] { 100, h_cordolo };


                    pt_tmp1 = clFunctionsGen.geomPolar(pt_tmp, -ixraVel.clFunctionDisegna.PI / 2 - rad_angle_alfa_conn, dd / 2);
                    points[1, 0] = pt_tmp1[0]; points[1, 1] = pt_tmp1[1];
                    pt_tmp3 = clFunctionsGen.geomPolar(pt_tmp1, (ixraVel.clFunctionDisegna.PI - rad_angle_alfa_conn), 1000);
                    pt_tmp3 = clFunctionsGen.geomInters(0, pt_tmp3, pt_tmp1, pt1, pt_tmp2);
                    // When no intersection is returned, the vertical top corner is kept for that
                    // side.
                    if (pt_tmp3 != null) { points[0, 0] = pt_tmp3[0]; points[0, 1] = pt_tmp3[1]; }

                    pt_tmp1 = clFunctionsGen.geomPolar(pt_tmp, -ixraVel.clFunctionDisegna.PI / 2 - rad_angle_alfa_conn, -dd / 2);
                    points[2, 0] = pt_tmp1[0]; points[2, 1] = pt_tmp1[1];
                    pt_tmp3 = clFunctionsGen.geomPolar(pt_tmp1, (ixraVel.clFunctionDisegna.PI - rad_angle_alfa_conn), 1000);
                    pt_tmp3 = clFunctionsGen.geomInters(0, pt_tmp3, pt_tmp1, pt1, pt_tmp2);
                    if (pt_tmp3 != null) { points[3, 0] = pt_tmp3[0]; points[3, 1] = pt_tmp3[1]; }

                } //fine affondamento

            }  //fine inclinazione

            for (int i = 0; i < n; i++)
            {
                // pt is advanced before the insert, so the first connector sits one spacing from
                // the left end line.
                pt[0] += conn.dist_a1;

                if (VD.ActiveDocument.Blocks.FindName(conn.blk2Dname) != null)
                {
                    // The 1 and sin_Xangolo_da_verticale arguments act as X and Y scales, so
                    // crossed screws appear shortened in the elevation.
                    insert = blk_tmp1.InsertBlock(pt, conn.blk2Dname, 1, sin_Xangolo_da_verticale, angle);
                    insert.Invalidate();

                    // The section view gets exactly one connector, added during the first
                    // iteration only.
                    if (i == 0)
                    {
                        pt_tmp1 = new double[2];
                        pt_tmp1[1] = pt[1];
                        if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) && (conn.vite_disposizione_X == 1))
                        {
                            // Crossed screws are shown in section as a mirrored pair at x =
                            // +Pins[0] and -Pins[0] with opposite rotations.
                            pt_tmp1[0] = conn.Pins[0];
                            insert = blk_tmp2.InsertBlock(pt_tmp1, conn.blk2Dname, 1, sin_alfa, angle2);
                            insert.Invalidate();
                            pt_tmp1[0] = -conn.Pins[0];
                            insert = blk_tmp2.InsertBlock(pt_tmp1, conn.blk2Dname, 1, sin_alfa, -angle2);
                            insert.Invalidate();
                        }
                        else
                        {
                            insert = blk_tmp2.InsertBlock(pt_tmp1, conn.blk2Dname, 1, sin_alfa, angle2);
                            insert.Invalidate();
                        }  
                    }   
                  
                }


                if (b_affondamento)
                {
                    // disegna rettangolo (di affondamento) inferiore

                    poly = blk_tmp1.AddPolyLine(points);
                    // The recess outline is defined around x = 0 and is moved to each connector's
                    // x.
                    poly.Move(origine, new double[] { pt[0], 0 });
                    poly.LayerName = trave_tmp1.layername;

                    if (i == 0)
                    {
                        poly = blk_tmp2.AddPolyLine(points2);
                        poly.LayerName = trave_tmp1.layername;

                    } // inizializzazione cordolo di solaio

                    // The pre-drilling note is added once, on the last iteration, in the section
                    // view. A leader runs from inside the recess, a quarter of dd left of the axis
                    // and half the depth below the top face, up to 30 above the curb, followed by
                    // a 10-long tick and the text.
                    if (i == n - 1)
                    {
                        if (b_affondamento)
                        {
                            pt_tmp = new double[2];
                            pt_tmp[0] = -dd / 4;
                            pt_tmp[1] = h_cordolo - conn.affondamento / 2;
                            pt1 = new double[2];
                            pt1[0] = pt_tmp[0] - 20;
                            pt1[1] = h_cordolo + 30;
                            line = blk_tmp2.AddLine(pt1, pt_tmp);
                            line.LayerName = ixraVel.clFunctionDisegna.Layer_linee_costruzione;

                            pt2 = new double[2];
                            pt2[0] = pt1[0] + 10;
                            pt2[1] = pt1[1];
                            line = blk_tmp2.AddLine(pt1, pt2);
                            line.LayerName = ixraVel.clFunctionDisegna.Layer_linee_costruzione;

                            pt_tmp = new double[2];
                            pt_tmp[0] = pt2[0] + 2;
                            pt_tmp[1] = pt2[1] - 5;

                            // The text reports the minimum hole diameter dd and the depth,
                            // prefixed by the project's diameter symbol.
                            tmp_str = "pre-foro : " + Progetto.settings.dxf_symbol_fi + dd.ToString() + " (min.) - prof. " + conn.affondamento.ToString() + " mm";

                            text = blk_tmp2.AddText(tmp_str, pt_tmp, Htext);
                            text.LayerName = ixraVel.clFunctionDisegna.Layer_testi;
                        }   // disegna prefori


                    }

                } //fine if affondamento

                // se la connessione è mediante barre inferiore disegno le rondelle / lastre di acciaio sopra e sotto le travi di telaio di parete
                if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_ROTHOBLAAS_SBD) && (blk_dado_name != ""))
                {
                    pt1 = new double[2];
                    pt1[0] = pt[0] - dd2 / 2;
                    pt1[1] = pt[1];
                    // Washer plate dd2 wide and rondella.H high, resting on top of the insertion
                    // point, with a nut scaled by d above it turned 180 degrees.
                    rett = blk_tmp1.AddRect(pt1, dd2, conn.rondella.H);
                    rett.LayerName = conn.layername;

                    pt_tmp = new double[2];
                    pt_tmp[0] = pt[0];
                    pt_tmp[1] = pt[1] + conn.rondella.H;
                    insert = blk_tmp1.InsertBlock(pt_tmp, blk_dado_name, conn.d, conn.d, ixraVel.clFunctionDisegna.PI);
                    insert.Invalidate();

                    // lastra / rondella sotto trave di telaio

                    pt1 = new double[2];
                    pt1[0] = pt[0] - dd2 / 2;
                    // The second plate hangs below the bottom of the beam at y = -b_cordolo, with
                    // its nut underneath.
                    pt1[1] = -b_cordolo - conn.rondella.H;
           
                    rett = blk_tmp1.AddRect(pt1, dd2, conn.rondella.H);
                    rett.LayerName = conn.layername;

                    pt_tmp = new double[2];
                    pt_tmp[0] = pt[0];
                    pt_tmp[1] = pt1[1];

                    insert = blk_tmp1.InsertBlock(pt_tmp, blk_dado_name, conn.d, conn.d, 0);
                    insert.Invalidate();
                    // The same plate-and-nut pair is repeated once in the section view at x = 0.
                    // The new arrays start at zero, so the nuts sit on the axis.
                    if (i == 0)
                    {
                       pt1 = new double[2];
                       pt1[0] = -dd2 / 2;
                       pt1[1] = pt[1];
            
                       rett = blk_tmp2.AddRect(pt1, dd2, conn.rondella.H);
                       rett.LayerName = conn.layername;

                        pt_tmp = new double[2];
                        pt_tmp[1] = pt[1] + conn.rondella.H;
                        insert = blk_tmp2.InsertBlock(pt_tmp, blk_dado_name, conn.d, conn.d, ixraVel.clFunctionDisegna.PI);
                        insert.Invalidate();

                        // lastra /rondella sotto cordolo di solaio
                        pt1 = new double[2];
                        pt1[0] = -dd2 / 2;
                        pt1[1] = -b_cordolo - conn.rondella.H;
                        rett = blk_tmp2.AddRect(pt1, dd2, conn.rondella.H);
                        rett.LayerName = conn.layername;
                        pt_tmp = new double[2];
                        pt_tmp[1] = pt1[1];
                        insert = blk_tmp2.InsertBlock(pt_tmp, blk_dado_name, conn.d, conn.d, 0);
                        insert.Invalidate();
                    }  
                }    //fine disegna dado di rondella


                // disegno la quota della connessione solo per la prima trave
                if (i == 0)
                {   
                    pt_tmp1 = new double[2];
                    pt_tmp1[0] = pt2[0];
                    // The spacing dimension is drawn only between the first and second connectors
                    // at insertion height, offset 100 above, or 100 below when screws are
                    // referenced from the upper side.
                    pt_tmp1[1] = pt2[1] + 100;

                    if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) && (conn.riferimento_conn == 1))
                    {
                        pt_tmp1 = new double[2]; 
                        pt_tmp1[0] = pt2[0];
                        pt_tmp1[1] = pt2[1] - 100;
                    }

                   
                    dim1 = blk_tmp1.AddDimAligned(pt, new double[] { pt[0] + conn.dist_a1, pt2[1] }, pt_tmp1);
                    dim1.LayerName = ixraVel.clFunctionDisegna.Layer_quote;
                    
                    dim1.StyleName = DimStyle_quote.StyleName;

                    // quota interasse connessori
                    bb = (double[])blk_tmp1.GetBoundingBox();
                    
                    pt_tmp = new double[2];
                    
                    pt_tmp[0] = 0.5 * conn.dist_a1; pt_tmp[1] = bb[1] - (2.5) * Htext;

                    // The designation is turned into the plural. When the class string contains
                    // "esplicit", explicit yield and ultimate strengths rounded to two decimals
                    // are shown instead of the class.
                    tmp_str = conn.designazione.Replace("vite", "viti");
                    tmp_str = tmp_str.Replace("barra", "barre");
                    if (conn.classe_str.Contains("esplicit") == false)
                        tmp_str = tmp_str + " - " + conn.classe_str;
                    else
                        tmp_str = tmp_str + " - fyk/fuk=" + Math.Round(conn.fy, 2).ToString() + "/" + Math.Round(conn.fuk, 2).ToString() + " N/mm2";

                    tmp_str = tmp_str + " - passo " + conn.dist_a1.ToString() + " mm";
                    
                    text = blk_tmp1.AddText(tmp_str, pt_tmp, Htext);
                    text.LayerName = ixraVel.clFunctionDisegna.Layer_testi;

                    if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) && (conn.riferimento_conn == 1) && (parete.tipo == (int)clParete_PlatformFrame.enum_TIPO_parete.NORMALE))
                    {
                        // Each extra caption line goes 1.8 text heights below the previous one,
                        // reusing pt_tmp.
                        pt_tmp[1] = pt_tmp[1] - 1.8 * Htext;

                        string str_tmp = " - inserimento da intradosso trave di telaio";
                        text = blk_tmp1.AddText(str_tmp, pt_tmp, Htext);
                        text.LayerName = ixraVel.clFunctionDisegna.Layer_testi;
                    }

                    // se necessario scrivo l'inclinazione del connettore
                    if ((conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) && (conn.vite_disposizione_X == 0) &&
                        (conn.angolo_alfa != 90))
                    {
                        pt_tmp[1] = pt_tmp[1] - 1.8 * Htext;

                        // %%d in the text is the degree sign code used by CAD text.
                        string str_tmp = " - inclinazione viti rispetto asse cordolo : " + Math.Round(conn.angolo_alfa,0).ToString() + "%%d";
                        text = blk_tmp1.AddText(str_tmp, pt_tmp, Htext);
                        text.LayerName = ixraVel.clFunctionDisegna.Layer_testi;
                    }
                } // if

                // The angular dimension is placed at the third connector. With n always 3 or 4
                // that connector always exists.
                if ((i == 2) && (conn.angolo_alfa != 90) && (conn.tipo == (int)clConnettore.enum_tipi_connessione.TC_VTCD_SCREWS) &&
                    (conn.vite_disposizione_X == 0))
                {
                    // quota angolare

                    if (conn.riferimento_conn == 0)
                    {
                       
                        // Reference 0: the vertex is the screw point moved along the screw
                        // direction by the recess depth, then put on the top of the curb. One arm
                        // runs 150 left along the top face and the other 150 along 180 degrees -
                        // alfa.
                        pt_tmp1 = clFunctionsGen.geomPolar(pt, ixraVel.clFunctionDisegna.PI - rad_angle_alfa_conn, 
                                                           conn.affondamento);
                        pt_tmp1 = new double[2] { pt_tmp1[0], h_cordolo };

                        pt2 = clFunctionsGen.geomPolar(pt_tmp1, ixraVel.clFunctionDisegna.PI - rad_angle_alfa_conn, 150);
                        pt1 = new double[2] { pt_tmp1[0] - 150, h_cordolo };

                        dim1 = blk_tmp1.AddDimAngular(pt_tmp1, pt1, pt2, clFunctionsGen.geomMidPoint(pt1, pt2));
                        dim1.LayerName = ixraVel.clFunctionDisegna.Layer_quote;

                        dim1.StyleName = DimStyle_quote.StyleName;

                    }
                    else
                    {
                        // Reference 1: the vertex is on the bottom of the beam below the
                        // connector, with the inclined arm at 180 degrees + alfa.
                        pt_tmp1 = new double[2] { pt[0], -b_cordolo};

                        pt2 = clFunctionsGen.geomPolar(pt_tmp1, ixraVel.clFunctionDisegna.PI + rad_angle_alfa_conn, 150);
                        pt1 = new double[2] { pt_tmp1[0] - 150, -b_cordolo };

                        dim1 = blk_tmp1.AddDimAngular(pt_tmp1, pt1, pt2, clFunctionsGen.geomMidPoint(pt1, pt2));
                        dim1.LayerName = ixraVel.clFunctionDisegna.Layer_quote;

                        dim1.StyleName = DimStyle_quote.StyleName;
                    }


                    // A construction line marks the inclined arm that the angular dimension
                    // measures against.
                    line = blk_tmp1.AddLine(pt_tmp1, pt2);
                    line.LayerName = ixraVel.clFunctionDisegna.Layer_linee_costruzione;

                }  // if (i == 2)


            } // fine for (int i = 0; i < n; i++)




            
            double tmp = parete.b / conn.dist_a1;
            if (conn.dist_a1 <= 0)
                tmp = 999;
       
         

            bb = (double[])blk_tmp1.GetBoundingBox();
            pt2 = (double[])blk_tmp2.GetBoundingBox();

            pt1 = new double[2];
            // The section block is placed to the right of the elevation with a gap of 100. For
            // example, an elevation right edge of 1400 and a section left edge of -150 give an
            // insertion x of 1650, so the section's left edge lands at 1500. Its Y stays 0, so
            // both views share the same levels.
            pt1[0] = bb[2] - pt2[0] + 100;
        
            insert = blk_tmp1.InsertBlock(pt1, blk_tmp2.Name, 1, 1, 0);
            // Exploding copies the section entities into the elevation block, after which the
            // temporary section block can be erased.
            insert.Explode(false);
            blk_tmp2.Erase();

            bb = (double[])blk_tmp1.GetBoundingBox();

            pt = new double[2];
            // Only the y of this point is used for the first title, which is placed one text
            // height above the top of the combined views at x = 100.
            pt[0] = parete.b / 2;
            pt[1] = bb[3] + Htext;

            string tmp_str_1 = "trave di telaio della parete";

            if (parete.tipo > 0)
            {
                tmp_str_1 = "parete";
            }

            tmp_str = "Connessione con viti tra trave di cordolo di solaio e " + tmp_str_1;

            // The wording changes from screws to bars when the connector type is SBD.
            if (parete.connettore_cordolo_parete.tipo == (int)clConnettore.enum_tipi_connessione.TC_ROTHOBLAAS_SBD)
                tmp_str = "Connessione con barre tra trave di cordolo di solaio e " + tmp_str_1;

            

            text = blk_tmp1.AddText(tmp_str, new double[] { 100, pt[1] }, Htext1);
            text.LayerName = ixraVel.clFunctionDisegna.Layer_testi;
            
            // The main title goes three detail text heights above the first one, starting at x =
            // 0.
            pt[1] += Htext * 3;
            pt[0] = 0;
            tmp_str_1 = "CONNESSIONE A SCORRIMENTO TRAVE DI CORDOLO DI SOLAIO SU PARETE";
            text = blk_tmp1.AddText(tmp_str_1, pt, Htext1);
            text.LayerName = ixraVel.clFunctionDisegna.Layer_testi;

            
            double[] aa;
            aa = (double[])text.GetBoundingBox();

            tmp = aa[2] - aa[0];


            bb = (double[])blk_tmp1.GetBoundingBox();

            //disegno di un riquadro 
            tmp = 50;
            // The frame leaves a margin of 50 on the left and right and 100 above and below. For
            // example, contents spanning y from -400 to 800 give a rectangle from -500 up to 900.
            pt1 = new double[] {bb[0] - tmp, bb[1] - 2 * tmp };
            double w = bb[2] - bb[0] + 2 * tmp, h = bb[3] - bb[1] + 4 * tmp;


            rett = blk_tmp1.AddRect(pt1, w, h);
            rett.LayerName = ixraVel.clFunctionDisegna.Layer_testi;


             bb = (double[])blk_tmp1.GetBoundingBox();
             // w is the top of the framed drawing and h the bottom of whatever the result block
             // already holds. The insertion y h - w - 200 puts the frame's top 200 below that
             // bottom.
             w = bb[3];

             bb = (double[])blk_result.GetBoundingBox();
             h = bb[1];

             pt2 = new double[2];
             pt2[1] =  h - w - 200;
             pt = pt2;


             insert = blk_result.InsertBlock(pt, blk_tmp1.Name, 1, 1, 0);
             // Exploding puts the entities directly into the result block, so the temporary
             // elevation block can be erased afterwards.
             insert.Explode(false);
             insert.Invalidate();
             
             blk_tmp1.Erase();
            


              // The caller receives the block definition, and no insert of it is made here.
              return blk_result;


        }  //fine disegna_blk_connessione_cordolo_solaio_parete

      

    }

}
