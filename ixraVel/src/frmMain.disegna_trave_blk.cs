/*
 * Builds VectorDraw blocks for the structural drawing: a 2D beam detail with axis, holes, end
 * section and dimensions; 3D beam solids; a weld callout; a grid-point marker; and 3D connector
 * and anchor-bolt blocks. Each builder adds a named block to the active document's Blocks
 * collection, fills it with entities and returns it, so callers can insert it or keep it as a
 * definition. The builders share form state: the origin P0, Text_size, the layer names,
 * DimStyle/DimStyle2, DimDist and the report list. Some beam builders draw into the VD1 field
 * rather than the VD argument. The anchor-bolt builder depends on disegna_dado_blk3D and
 * disegna_rondella_blk3D for its nut and washer blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Net;
using System.Drawing.Printing;
using System.Net.Mail;
using System.Management;
using System.DirectoryServices;


using VDProLib5;
using AxVDProLib5;
using Microsoft.Win32;



namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Draws the side view of a beam as a block named blkname. The outline comes from
        /// disegna_pl_trave_2D, and the block also gets an axis through the two end centres, a
        /// circle and dimensions for each hole, a filled end-section rectangle at the far end of
        /// the axis, and width, height and length dimensions. angolo is in degrees.
        /// </summary>
        private vdBlock disegna_blk_trave_profilo_dettaglio(ref clTrave trave, string blkname, bool sezione, bool quotatura, bool b_hatch, bool b_asse, double angolo, bool b_descrizione, ref AxVDPro VD)
        {
            vdBlock blk = VD.ActiveDocument.Blocks.Add(blkname, P0);
            // Requires an outline of at least four vertices, since vertices 0..3 are read below;
            // it is closed explicitly in the next lines.
            vdPolyline pl = blk.AddPolyLine(disegna_pl_trave_2D(trave, 1, false, ref VD).VertexList);
            pl.Flag = VdConstPlineFlag.VD_POLY_CLOSE;
			pl.LayerName = trave.layername;
            clParametro param = new clParametro(); ;
            List<clParametro> lsparam = trave.Parametri;
            param = lsparam.Find(p => p.tag == "gioco");
            if (param != null)
            {
                try
                {
                    double gioco = clFunctionsGen.func_converti_string_to_db(param.value);
                }
                catch { }
            }
            double[] pt1, pt2, pmid, pcentr = new double[3], Pt1, Pt2, pmidBot = new double[3];
            double[] bb;
            double dbl;
            // Vertices 0 and 3 are taken as the corners of one beam end and 1 and 2 as the other,
            // so their midpoints give the two ends of the axis.
            pt1 = pl.GetVertexAt(0);
            pt2 = pl.GetVertexAt(3);
            pmid = clFunctionsGen.geomMidPoint(pt1, pt2);
            // Kept as a separate array because pmid is reassigned for the other end; pmidBot is
            // the origin for all hole, dimension and axis points below.
            pmidBot = new double[] { pmid[0], pmid[1], pmid[2] };
            // The axis is extended by h/2 beyond each end centre, one end with a negative distance
            // and the other with a positive one, along angolo converted to radians.
            Pt1 = clFunctionsGen.geomPolar(pmid, angolo * PI / 180.0, -trave.h / 2.0);
            pt1 = pl.GetVertexAt(1);
            pt2 = pl.GetVertexAt(2);
            pmid = clFunctionsGen.geomMidPoint(pt1, pt2);
            pcentr = new double[] { pmid[0], pmid[1], pmid[2] }; 
            Pt2 = clFunctionsGen.geomPolar(pmid, angolo * PI / 180.0, trave.h / 2.0);
            vdLine l = blk.AddLine(Pt1, Pt2);
            l.LayerName = "linee_costruzione";
            l.Label = "asse_" + trave.nome;
            l.PenStyle = VdConstPen.VD_STYLE_CENTER;
            l.LineTypeScale = linescale;
            // calcolo distanza punto medio asse da punto iniziale asse prolungato all'estremita trave
            // deve essere uguale a lunghezza trave
            double dist = clFunctionsGen.geomDistance(pmidBot, pcentr);
            // The drawn length is checked against the nominal trave.L. A mismatch is only written
            // to report and drawing continues.
            if (dist != trave.L)
                report.Add("Lunghezza trave imposta diversa distanz calcolata : " +
                    dist.ToString() + "/" + trave.L.ToString());
            // Shifts the outline and the axis by the vector P0→pmidBot. pmidBot and pcentr keep
            // their earlier values, and every later point is computed from them.
            pl.Move(P0, pmidBot);
            l.Move(P0, pmidBot);
            // disegno eventuali forature di sezione
            layer_imposta(trave.layername);
            // Each hole of each drilling group gets a circle, a leader with a horizontal tail, and
            // up to two dimensions.
            foreach (clForatura foratura in trave.Forature)
            {
                foreach (clForo foro in foratura.Fori)
                {
                    // The hole centre is pmidBot plus the hole's Pin x/y offset. Pt1 is
                    // overwritten in place, and its z is left as it was.
                    Pt1[0] = pmidBot[0] + foro.Pin[0];
                    Pt1[1] = pmidBot[1] + foro.Pin[1];
                    vdCircle c = blk.AddCircle(Pt1, foro.d / 2.0);
                    // Leader length is capped by half the beam height. With Text_size 10 and h 200
                    // it is min(30, 100) = 30; with h 40 it becomes 20.
                    dist = Math.Min(3 * this.Text_size, trave.h / 2);
                    pt1 = clFunctionsGen.geomPolar(Pt1, 135 * PI / 180.0, -dist);
                    vdLine lr = blk.AddLine(Pt1, pt1);
                    lr.LayerName = Layer_testi;
                    pt2 = clFunctionsGen.geomPolar(pt1, 45*PI/180.0, 5);
                    string strdato = "";
                    vdText txt = blk.AddText(strdato, pt2, Text_size / 2);
                    txt.LayerName = Layer_testi;
                    // The tail length is the label's bounding-box width plus 5 units.
                    bb = (double[])txt.GetBoundingBox();
                    dbl = bb[2] - bb[0] + 5;
                    pt2 = clFunctionsGen.geomPolar(pt1, 0 * PI / 180.0, dbl);
                    lr = blk.AddLine(pt1, pt2);
                    lr.LayerName = Layer_testi;
                    lr.EndPoint = pt2;
                    pt1 = (double[])c.CenterPoint;
                    dbl = clFunctionsGen.geomDistance(pt1, pmidBot);
                    pt2 = clFunctionsGen.geomPolar(pt1, 90 * PI / 180.0, 50);
                    // The dimension from the axis start to the hole is skipped when the hole
                    // centre coincides with pmidBot, because a zero-length aligned dimension is
                    // meaningless.
                    if (dbl > 0)
                    {
                        vdDimension dim = blk.AddDimAligned(pmidBot, pt1, pt2);
                        dim.StyleName = DimStyle2.StyleName;
                        dim.LayerName = Layer_quote;
                    }
                    // distanza verso testa foro dall'asse trave
                    if (foro.Pin[1] != 0)
                    {
                         dbl = clFunctionsGen.geomAngle(pmidBot, pcentr);

                         pt2 = clFunctionsGen.geomPolar(pmidBot, dbl, foro.Pin[0]);
                        pmid = clFunctionsGen.geomPolar(pt1, 0 * PI / 180.0,50);
                        vdDimension dim = blk.AddDimAligned(pt1, pt2, pmid);
                        dim.StyleName = DimStyle2.StyleName;
                        dim.LayerName = Layer_quote;
                    }
                }
            }
            // disegno sezione trave : rettangolo
            pt1 = clFunctionsGen.geomPolar((double[])l.EndPoint, 0, trave.h / 2.0);
            pt2 = clFunctionsGen.geomPolar(pt1, -PI / 2.0, trave.h / 2.0);
            // Width b and height h; the filled hatch uses scale 40 at 45°.
            vdRect r = blk.AddRect(pt2, trave.b, trave.h);
            r.FillMode = VdConstFill.VD_FILL_FILLED;
            r.hatchScale = 40;
            r.hatchAngle = 45 * PI / 180.0;
            r.LayerName = trave.layername;
            // quotatura testa della trave
            Pt1 = (double[])r.InsertionPoint;
            Pt2 = clFunctionsGen.geomPolar(Pt1, 0, r.Width);
            pt1 = clFunctionsGen.geomPolar(Pt2, 90 * PI / 180.0, -DimDist / 2.0);
            vdDimension dim1 = blk.AddDimAligned(Pt1, Pt2, pt1);
            dim1.StyleName = DimStyle2.StyleName;
            dim1.LayerName = Layer_quote;
            // Pt1 becomes the corner h above Pt2, so this dimension measures the section height on
            // the side of Pt2, offset DimDist/2.
            Pt1[0] = Pt2[0]; Pt1[1] = Pt2[1] + trave.h;
            pt1 = clFunctionsGen.geomPolar(Pt2, 0 , DimDist / 2.0);
            dim1 = blk.AddDimAligned(Pt1, Pt2, pt1);
            dim1.StyleName = DimStyle2.StyleName;
            dim1.LayerName = Layer_quote;
            // quotatura lunghezza trave
            dbl = clFunctionsGen.geomAngle(pmidBot, pcentr);
            // Both end centres are shifted h/2 at 90° and the dimension line sits DimDist further
            // out. This one uses DimStyle, while the section and hole dimensions use DimStyle2.
            Pt1 = clFunctionsGen.geomPolar(pmidBot, PI / 2, trave.h / 2.0);
            Pt2 = clFunctionsGen.geomPolar(pcentr, PI / 2, trave.h / 2.0);
            pt1 = clFunctionsGen.geomPolar(Pt1, PI / 2, DimDist);
            dim1 = blk.AddDimAligned(Pt1, Pt2, pt1);
            dim1.StyleName = DimStyle.StyleName;
            dim1.LayerName = Layer_quote;
            // scrivo descrizione trave in TS
            if (b_descrizione)
            {
                // The description is placed under everything drawn so far. It starts DimDist right
                // of the block's left edge and Text_size+10 below its bottom; the wood-class line
                // sits 1.5·Text_size lower.
                bb = (double[])blk.GetBoundingBox();
                Pt1[0] = bb[0] + DimDist;
                Pt1[1] = bb[1] - Text_size - 10;
                dist = trave.h / 2.0 + Text_size + DimDist;

                string strtxt = trave.nome;
                vdText txt = blk.AddText(strtxt, Pt1, Text_size);
                txt.LayerName = Layer_testi;
                Pt1 = clFunctionsGen.geomPolar(Pt1, PI / 2.0, -1.5 * Text_size);
                strtxt = "classe legno : " + trave.legno.classe;
                txt = blk.AddText(strtxt, Pt1, Text_size);
                txt.LayerName = Layer_testi;
            }
            // The axis is erased only at the end because the section placement above reads its
            // EndPoint.
            if (!b_asse)
                l.Erase();
            return blk;
        }
        /// <summary>
        /// Builds the beam as a 3D solid: a b×h rectangle centred on the origin is extruded by L
        /// and turned into a polyface. The polyface is stored in trave.pf and added to the block.
        /// Draws into VD1, not the VD argument.
        /// </summary>
        private vdBlock disegna_trave_blk_sez(clTrave trave, ref AxVDPro VD)
        {
            vdBlock blk;
            vdRect r;
            vdPolyface pf;
            double[] p0 = new double[3];
            string nome;
            double lun, alt, spes;
            int i;
            VD1.ActiveDocument.ActiveLayer = trave.layername;
            vdLayer layer = VD1.ActiveDocument.Layers.FindName(trave.layername);
            // creo trave parallelepipedo
            nome = trave.blkname;
            // Looks for an unused block name by appending the loop index to trave.nome, and leaves
            // the loop by setting i to 200. The suffixes accumulate: "T" becomes "T1", then "T12",
            // then "T123". After 100 failed tries the last name is used as is.
            for (i = 0; i < 100; i++)
            {
                if (i > 0) trave.nome = trave.nome + i.ToString();
                nome = trave.blkname;
                if (VD1.ActiveDocument.Blocks.FindName(nome) == null)
                    i = 200;
            }
            lun = trave.b;
            alt = trave.h;
            spes = trave.L;
            blk = VD1.ActiveDocument.Blocks.Add(nome, p0);
            p0[0] = -trave.b/2;
            p0[1] = -trave.h / 2;
            // Rectangle from (-b/2, -h/2), so the section is centred on the block origin and the
            // extrusion (Thickness) is the beam length.
            r = blk.AddRect(p0, lun, alt);
            r.Thickness = trave.L;
            r.FillMode = VdConstFill.VD_FILL_SOLID;
            r.FillColor.StringValue = "(53,27,0)";
            r.PenColor.StringValue = trave.colorstring;
            r.SolidFillTransparency = 100;
            VD1.SetColorTrasparency(2, 0.3);
            // The rectangle is converted into a polyface and then erased, so the block keeps only
            // the solid. The volume is read from the rectangle first; for b 100, h 200 and L 3000
            // it is 20000·3000 = 6,000,000.
            pf = r.GetPolyFace(0);
            trave.pf = pf;
            blk.AddItem((vdFigure)pf);
            trave.Volume = r.Area * trave.L;
            r.Erase();
            return blk;
        }
        /// <summary>
        /// Draws a weld callout as block "blkW_&lt;weld number&gt;-&lt;bead number&gt;". It has an
        /// arrowhead at the origin, a leader to Ptext, the text "a &lt;throat&gt;", a weld-head
        /// symbol, the rounded bead length, a reference line and a dashed line below it. Returns
        /// null when the weld is null, has no beads, or has no bead with the requested number.
        /// </summary>
        private vdBlock disegna_saldatura_indicazione(clSaldatura saldatura, int num_cordone, double Htext, double[] Ptext, ref AxVDPro VD)
        {
            if (saldatura == null) return null;
            if (saldatura.Cordoni.Count == 0) return null;
            vdBlock blk = VD.ActiveDocument.Blocks.Add("blkW_" + saldatura.numero.ToString() +
                    "-" + num_cordone.ToString(), P0);
            // A text height of 0 falls back to 10.
            if (Htext == 0) Htext = 10;
            vdPolyline pl;
            clSaldaturaCordone saldcord = null;
            // num_cordone 0 means the first bead in the list; any other value is matched against
            // the bead's numero.
            if (num_cordone == 0) 
                 saldcord = saldatura.Cordoni[0];
            else
                foreach (clSaldaturaCordone wd in saldatura.Cordoni)
                {
                    if (wd.numero == num_cordone) { saldcord = wd; break; }
                }
            if (saldcord == null) return null;
            // The point is copied to a new 2D array, so the caller's array is not changed. A point
            // at (0,0) is moved to (40,40) so the leader has a direction.
            Ptext = new double[] { Ptext[0], Ptext[1] };
            if (Ptext[0] == 0 && Ptext[1]==0) { Ptext[0] = 40; Ptext[1] = 40; }
            double angolo = clFunctionsGen.geomAngle(P0, Ptext);
            double[] pt;
            // Arrowhead triangle: apex at the origin, base at y = 1.5·dim and half-width dim/2.
            // With Htext 10, dim is 5 and the base corners are (±2.5, 7.5).
            double dim = Htext/2;
            pt = new double[2];
            pl = blk.AddPolyLine(pt);
            pl.AppendVertex(pt);
            pt = new double[] { dim/2, 1.5*dim };
            pl.AppendVertex(pt);
            pt[0] = -pt[0]; pt[1] = pt[1];
            pl.AppendVertex(pt);
            pl.LayerName = Layer_testi; pl.Flag = VdConstPlineFlag.VD_POLY_CLOSE;
            pl.FillMode = VdConstFill.VD_FILL_SOLID;
            // The triangle is built pointing along +Y (angle π/2), so rotating by angolo−π/2
            // aligns it with the leader from P0 to Ptext.
            pl.Rotate(P0, angolo - PI/2);
            // valuto lunghezza testo che spostera la linea di richiamo
            pt = new double[2];
            double dist = 1;
            vdLine l = blk.AddLine(pt, Ptext);
            l.LayerName = Layer_testi;
            pt = new double[] { Ptext[0]+dist, Ptext[1]+dist };
            string stext = "a " + saldcord.a.ToString();
            vdText txt = blk.AddText(stext, pt, Htext);
            double[] bb =(double[]) txt.GetBoundingBox();
            // pt acts as a cursor that moves right after each piece. Each next item starts past
            // the bounding box of the previous one plus a small gap.
            pt = new double[] { bb[2] + dist, pt[1] };
            if (saldatura.tipo == 0) // testa a Ipsilon
            {
                pl = blk.AddPolyLine(P0);
                pl.AppendVertex(P0);
                // Symbol legs are 1.2·Htext, for example 12 units for Htext 10. The polyline
                // returns to P0 to close the triangle.
                double lato = 1.2 * Htext;
                double[] pv = new double[2];
                pv[0] = lato; pl.AppendVertex(pv);
                pv = new double[2];
                pv[1] = lato; pl.AppendVertex(pv);
                pl.AppendVertex(P0);
                pl.LayerName = Layer_testi;
                pv = new double[] { pt[0]+dist, pt[1]};
                pl.Move(P0, pv);
                bb = (double[])pl.GetBoundingBox();
                pt = new double[] { bb[2] + 2, pt[1] };
            }
            else  //testa a v
            {
                double lato = 1.2 * Htext;
                // Two legs rising to ±lato/3 at height lato, meeting at the origin before being
                // moved after the text.
                double[] pv = new double[] { -lato/3, lato };
                pl = blk.AddPolyLine(pv);
                pl.AppendVertex(pv);
                pl.AppendVertex(P0);
                pv = new double[] { -pv[0], pv[1] };
                pl.AppendVertex(pv);
                pl.LayerName = Layer_testi;
                pv = new double[] { pt[0] + dist, pt[1] };
                pl.Move(P0, pv);
                bb = (double[])pl.GetBoundingBox();
                pt = new double[] { bb[2] +dist, pt[1] };
            }
            pt = new double[] { pt[0] , pt[1] };
            // The bead length is rounded to whole units, so 123.6 is written as "124".
            double L = Math.Round(saldcord.L, 0); string strdato = L.ToString();
            txt = blk.AddText(strdato, pt, Htext);
            bb = (double[])txt.GetBoundingBox();
            // The reference line runs horizontally from Ptext to 10 units past the length text.
            pt = new double[] { bb[2] + 10, Ptext[1] };
            l = blk.AddLine(Ptext, pt);
            l.LayerName = Layer_testi;
            // The dashed line lies 2 units below the reference line. It starts at the point
            // geomInters returns for the leader and this lower line, or at Ptext.x+dist when that
            // returns null.
            pt = new double[] { pt[0], pt[1] - 2 };
            double[] pf = new double[] { Ptext[0] + dist, pt[1] };
            double[] inters = clFunctionsGen.geomInters( 0, this.P0, Ptext, pt, pf);
            if (inters == null) inters = new double[] { Ptext[0] + dist, pt[1] };
            l = blk.AddLine(inters, pt);
            l.LayerName = Layer_testi;
            l.PenStyle = VdConstPen.VD_STYLE_HIDDEN2; l.LineTypeScale = 1;
            return blk;
        }
        private vdBlock disegna_trave_blk_sagomato(clTrave trave, ref AxVDPro VD)
        {
            vdBlock blk, blk1;
            vdPolyface pf;
            vdPolyline pln;
            double[] p0 = new double[3];
            string nome;
            double lun, alt, spes;
            VD1.ActiveDocument.ActiveLayer = trave.layername;
            vdLayer layer = VD1.ActiveDocument.Layers.FindName(trave.layername);
            nome = trave.blkname;
            lun = trave.b;
            alt = trave.h;
            spes = trave.L;
            blk = VD1.ActiveDocument.Blocks.Add(nome, p0);
            pln = blk.AddPolyLine(trave.pl.VertexList);
            pln.Thickness = trave.b;
            pln.FillMode = VdConstFill.VD_FILL_SOLID;
            pln.FillColor.StringValue = "(53,27,0)";
            pln.PenColor.StringValue = trave.colorstring;
            pln.SolidFillTransparency = 100;
            VD1.SetColorTrasparency(2, 0.3);
            pf = pln.GetPolyFace(0);
            blk.AddItem((vdFigure)pf);
            trave.Volume = pln.Area * pln.Thickness;
            pln.Erase();
            return blk;
        }
        private vdBlock  disegna_trave_blk_sezione_pm(clTrave trave, ref AxVDPro VD)
        {
            vdBlock blk;
            vdPolyline pln;
            double[] p0 = new double[3];
            string nome;
            double lun, alt, spes;
            VD1.ActiveDocument.ActiveLayer = trave.layername;
            vdLayer layer = VD1.ActiveDocument.Layers.FindName(trave.layername);
            nome = trave.blkname;
            lun = trave.b;
            alt = trave.h;
            spes = trave.L;
            blk = VD1.ActiveDocument.Blocks.Add(nome, p0);
            pln = blk.AddPolyLine(trave.pl.VertexList);
            pln.Thickness = trave.b;
            pln.FillMode = VdConstFill.VD_FILL_SOLID;
            pln.FillColor.StringValue = "(53,27,0)";
            pln.PenColor.StringValue = trave.colorstring;
            pln.SolidFillTransparency = 100;
            VD1.SetColorTrasparency(2, 0.3);
            trave.Volume = pln.Area * pln.Thickness;
            return blk;
        }
        /// <summary>
        /// Draws the marker of grid point filo: a shared cross block, its number and, optionally,
        /// its coordinates in thousands. With BlkIns null everything goes into document entities;
        /// otherwise into BlkIns, which is then inserted at the origin. Returns 0 for a null filo
        /// and 1 otherwise.
        /// </summary>
        private int disegna_filofisso(ref AxVDPro VD, vdBlock BlkIns, ref clFilo filo, bool bzoom, double z, bool b_testo_coord)
        {
            if (filo == null) return 0;
            string strid = "filofisso-" + filo.numero.ToString();
            double[] p0 ={ 0, 0, 0 };
            double[] pt = new double[3], pt1 = new double[3];
            double d = 50;
            double altezza = 0;
            string testo;
            vdInsert ins; vdBlock blk;
            vdText txt; vdFigure fig;
            vdLine ln;
            // When drawing straight into the document, earlier entities labelled "filofisso-<n>"
            // are removed first, so redrawing a point replaces its previous marker instead of
            // adding a second one.
            if (BlkIns == null)
            {
                foreach (vdFigure e in VD.ActiveDocument.Entities)
                {
                    testo = e.Label;
                    if (testo == strid)
                    {
                        VD.ActiveDocument.Entities.RemoveItem(e);
                        VD.ReFresh();
                    }
                }
                fig = VD.ActiveDocument.Entities.FindName(strid);
                if (fig != null) fig.Erase();
            }
            // The cross block is created once and reused by every marker. It holds two lines of
            // length 2d (100) crossing at its origin, on the grid layer.
            blk = VD.ActiveDocument.Blocks.FindName("blk_filofisso");
            d = 50;
            if (blk == null)
            {
                blk = VD.ActiveDocument.Blocks.Add("blk_filofisso", p0);
                pt1 = new double[2]; pt1[0] = -d;
                ln = blk.AddLine(pt1, new double[] { d, 0 });
                ln.LayerName = this.Layer_fili;
                pt1 = new double[2]; pt1[1] = -d;
                ln = blk.AddLine(pt1, new double[] { 0, d });
                ln.LayerName = this.Layer_fili;
            }
            // The marker is inserted at the point's x, y and the elevation z given by the caller.
            pt1 = new double[] { filo.x, filo.y, z };
            if (BlkIns != null)
            {
                ins = BlkIns.InsertBlock(pt1, blk.Name, 1, 1, 0);
                ins.Invalidate();
                ins.Label = strid;
                // disegno numero filo
                if(altezza == 0) altezza = 200;
                // The number text is offset by d (50) in both x and y from the point, with height
                // 200.
                pt1 = new double[] { filo.x + d, filo.y + d };
                txt = BlkIns.AddText(filo.numero.ToString(), pt1, altezza);
                txt.LayerName = this.Layer_fili;
                txt.Label = strid;
            }
            else
            {
                ins = VD.ActiveDocument.Entities.InsertBlock(pt1, blk.Name, 1, 1, 0);
                ins.Invalidate();
                ins.Label = strid;
                // disegno numero filo
                if(altezza == 0) altezza = 200;
                pt1 = new double[] { filo.x + d, filo.y + d };
                txt = VD.ActiveDocument.Entities.AddText(filo.numero.ToString(), pt1, altezza);
                txt.LayerName = this.Layer_fili;
                txt.Label = strid;
            }
            // disegno coordinate filo
            if (b_testo_coord)
            {
                double[] bb = (double[])txt.GetBoundingBox();
                double x = bb[2] - bb[0];
                // Coordinates are divided by 1000 and rounded to two decimals. x 5000 and y 12500
                // become 5 and 12.5, formatted by string_format_decimale(2) and separated by ";".
                testo = "(" +
                    Math.Round(filo.x / 1000, 2).ToString(clFunctionsGen.string_format_decimale(2)) + ";" +
                       Math.Round(filo.y / 1000, 2).ToString(clFunctionsGen.string_format_decimale(2)) + ")";
                // This text starts right of the number by the number text's width plus d, and half
                // d higher. Its height is round(2·200/3) = 133.
                pt1 = new double[] { pt1[0] + x + d, pt1[1] + 0.5 * d };
                if (BlkIns == null)
                {
                    txt = VD.ActiveDocument.Entities.AddText(testo, pt1, Math.Round(2 * altezza / 3, 0));
                    txt.LayerName = this.Layer_fili;
                    txt.Label = strid;
                }
                else
                {
                    txt = BlkIns.AddText(testo, pt1, Math.Round(2 * altezza / 3, 0));
                    txt.LayerName = this.Layer_fili;
                    txt.Label = strid;
                }
            }
            // inserisco blocco filo
            if (BlkIns != null)
            {
                ins = VD.ActiveDocument.Entities.InsertBlock(p0, BlkIns.Name, 1, 1, 0);
                ins.Invalidate();

            }
            // Refreshes and redraws the view; with bzoom it also zooms to extents.
            VD.ReFresh(); this.VD_redraw(ref VD);
            if (bzoom) VD.CommandAction.Zoom("E");
            return 1;
        }
        /// <summary>
        /// Returns the 3D block of a connector, building it if no block with its blk3Dname exists.
        /// The shank is a circle of diameter d extruded by L; type 0 adds a hexagonal head, and
        /// nail types add a point disc. An existing block is returned unchanged, so geometry
        /// changes with an unchanged name are not redrawn.
        /// </summary>
        private vdBlock disegna_connettore_blk3D(clConnettore connettore, ref AxVDPro VD)
        {
            vdBlock blk;
            vdPolyface pf;
            vdPolyline pl;
            vdLayer lay;
            vdCircle cr;
            string nome;
            double[] pt;
            double r, rt; int i;
            if (VD.ActiveDocument.Layers.FindName(connettore.layername) == null)
            {
                crea_layer(connettore.layername, connettore.layername);
            }
            VD.ActiveDocument.ActiveLayer = connettore.layername;
            lay = VD.ActiveDocument.Layers.FindName(connettore.layername);
            // For type 4 the total length is recomputed on the connector before the cache check.
            // It is Lnetta plus two dL, or Lnetta plus the anchorage length plus one dL when an
            // anchorage is set. With Lnetta 200 and dL 10 that is 220, or 260 with anchorage 50.
            if (connettore.tipo == 4)
                connettore.L = connettore.Lnetta + connettore.barra_filettata_dL() * 2.0;
            if (connettore.tipo == 4 && connettore.barra_filettata_L_ancoraggio > 0)
                connettore.L = connettore.Lnetta + connettore.barra_filettata_L_ancoraggio + connettore.barra_filettata_dL();
            // creo connettore
            nome = connettore.blk3Dname;
            r = connettore.d / 2;
            blk = VD.ActiveDocument.Blocks.FindName(connettore.blk3Dname);
            if (blk != null) return blk;
            blk = VD.ActiveDocument.Blocks.Add(nome, P0);
            cr = blk.AddCircle(P0, r);
            cr.FillMode = VdConstFill.VD_FILL_SOLID;
            cr.FillColor.StringValue = lay.PenColor.StringValue;
            // For type 4 the shank is lowered by dL along z before extrusion, so it starts dL
            // below the block origin.
            if (connettore.tipo == 4) cr.Move(P0, new double[] { 0, 0, -connettore.barra_filettata_dL() });
            cr.Thickness = connettore.L;
            VD.SetColorTrasparency(2, 1d);
            // The extruded circle becomes a 16-segment polyface, and both the block and the
            // polyface are labelled "connettore-<n>".
            pf = cr.GetPolyFace(16);
            blk.AddItem((vdFigure)pf);
            blk.Label = "connettore-" + connettore.numero.ToString();
            pf.Label = "connettore-" + connettore.numero.ToString();
            if (connettore.tipo == 0)
            {
                // creo testa esagonale
                {
                    pl = blk.AddPolyLine(pt = new double[3]);
                    double D, alfa;
                    // Hexagon vertices lie every 60° at radius 0.866·d. The seed vertex used to
                    // create the polyline is removed so only the six corners remain.
                    D = 0.866 * connettore.d;
                    alfa = 60 * PI / 180;
                    for (i = 0; i < 6; i++)
                    {
                        pt = clFunctionsGen.geomPolar(P0, alfa * i, D);
                        pl.AppendVertex(pt);
                    }
                    pl.RemoveVertex(0);
                    pl.Flag= VdConstPlineFlag.VD_POLY_CLOSE;
                    pl.FillMode = VdConstFill.VD_FILL_SOLID;
                    // The negative thickness extrudes the head in the opposite direction to the
                    // shank, 0.625·d deep; for d 16 that is 10 units.
                    pl.Thickness = -0.625 * connettore.d;
                    pf = pl.GetPolyFace(0);
                    blk.AddItem((vdFigure)pf);
                    pl.Erase();
                }
            }
            if (connettore.is_tipo_chiodo())
            {
                // creo punta
                cr = blk.AddCircle(P0, 2*r);
                cr.FillMode = VdConstFill.VD_FILL_SOLID;
                cr.FillColor.StringValue = lay.PenColor.StringValue;
                cr.Thickness = -2;
            }
            return blk;
        }
        /// <summary>
        /// Builds the 3D block of an anchor bolt. A circle of diameter d is swept along a path of
        /// length L, optionally with a hook, and the resulting solid is turned upright. Nut and
        /// washer inserts are then added. Any existing block with the same name is erased and
        /// rebuilt. Returns null after a warning when the length or diameter is 0.
        /// </summary>
        private vdBlock disegna_tirafondo_blk3D(clTirafondo tirafondo, ref AxVDPro VD, bool dis2D)
        {
            vdBlock blk, blk1 = null;
            vdPolyface pf;
            vdPolyline pl;
            vdLayer lay;
            vdCircle cr;
            vdInsert ins;
            string nome;
            double[] pt;
            double r, rt, R, L = 0; int i;
            double[,] m3d = new double[2, 3];
            vdmatrix mat;
            vdPolyface pfu;
            vdBlock blkpf, blk2;
            double x, alfa;
            double rint;
            double[] pt1;
            if (VD.ActiveDocument.Layers.FindName(tirafondo.layername) == null)
            {
                crea_layer(tirafondo.layername, tirafondo.layername);
            }
            VD.ActiveDocument.ActiveLayer = tirafondo.layername;
            lay = VD.ActiveDocument.Layers.FindName(tirafondo.layername);
            // creo tirafondo
            nome = tirafondo.blk3Dname;
            r = tirafondo.d / 2;
            if (tirafondo.ancoraggio_tipo == 1) r = tirafondo.d / 2;
            L = tirafondo.L;
            // A zero length is filled in on the bolt itself as Lnetta + Lsvett before the zero
            // checks.
            if (tirafondo.L == 0)
                tirafondo.L = tirafondo.Lnetta + tirafondo.Lsvett;
            L = tirafondo.L;
            if (tirafondo.L == 0)
            {
                MessageBox.Show("Attenzione! Impossibile disegnare il tirafondo:\n lunghezza = 0",
                    "disegno 3D tirafondi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            if (tirafondo.d == 0)
            {
                MessageBox.Show("Attenzione! Impossibile disegnare il tirafondo:\n diametro = 0",
                    "disegno 3D tirafondi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            blk = VD.ActiveDocument.Blocks.FindName(tirafondo.blk3Dname);
            if (blk != null) blk.Erase();
            blk = VD.ActiveDocument.Blocks.Add(nome, P0);
            cr = blk.AddCircle(P0, r);
            cr.FillMode = VdConstFill.VD_FILL_SOLID;
            cr.FillColor.StringValue = lay.PenColor.StringValue;
            pt1 = new double[3]; m3d[0, 0] = pt1[0]; m3d[0, 1] = pt1[1]; m3d[0, 2] = pt1[2];
            // The sweep path starts as a straight segment from the origin to (L,0,0), passed as a
            // 2×3 array of points.
            pt = new double[3]; pt[0] = L; m3d[1, 0] = pt[0]; m3d[1, 1] = pt[1]; m3d[1, 2] = pt[2];
            pl = blk.AddPolyLine(m3d);
            if (tirafondo.ancoraggio_tipo == 1)
            {
                rint = 0;
                // A hook radius ≤ 0 is read as a multiple of the diameter and a positive one as an
                // absolute radius. With d 20 and uncino_r −2 the radius is 40.
                if (tirafondo.uncino_r <= 0)
                    rint = -tirafondo.uncino_r * tirafondo.d;
                else
                    rint = tirafondo.uncino_r;
                // The hook rises 2·rint and then runs back uncino_L1. The bulge of tan(π/4) = 1 on
                // the middle segment turns that rise into a semicircle of radius rint.
                pt[1] += 2 * rint;
                pl.AppendVertex(pt);
                pt[0] += -tirafondo.uncino_L1;
                pl.AppendVertex(pt);
                pl.BulgeList = new double[] { 0, Math.Tan(PI / 4), 0 };
                pl.Flag = VdConstPlineFlag.VD_POLY_OPEN;
            }
            VD.SetColorTrasparency(2, 0.3);
            pf = cr.GetPolyFace(16);
            // Sweeps the circle along the path with 16 segments to produce the bar as a polyface.
            pf = VD.Utility.Generate3dPathSection((vdFigure)pl, (vdFigure)cr, pt1, 16, 1);
            pt = new double[] { 0, 0, tirafondo.Lsvett };
            // svetta superiore
            mat = (vdmatrix)VD.CreateInstance(VdConstObjectType.VD_OBJ_MATRIX);
            mat.Init();
            // Shifts the bar by Lsvett along X and rotates it a quarter turn about Y, so the
            // X-built bar becomes vertical with Lsvett of it lying on the other side of the block
            // origin.
            mat.Translate(-pt[2], 0, 0);
            mat.RotateY(PI / 2);
            pf.Transformby(mat);
            // The transformed solid is copied into the block as a new polyface on the same layer.
            // The temporary polyface, the section circle and the path are then erased.
            pfu = blk.AddPolyFace(pf.VertexList, pf.FaceList);
            pfu.LayerName = pf.LayerName;
            pf.Erase();
            if (pf != null)
            {
                cr.Erase(); pl.Erase();
            }
            // dado esagonale su punta tirafondo
            blk1 = disegna_dado_blk3D(tirafondo.d, ref VD);
            // inserisco testa esagonale
            if (tirafondo.ancoraggio_tipo == 2)
            {
                pl = blk.AddPolyLine(pt = new double[3]);
                double D;
                D = 0.866 * tirafondo.d;
                alfa = 60 * PI / 180;
                for (i = 0; i < 6; i++)
                {
                    pt = clFunctionsGen.geomPolar(P0, alfa * i, D);
                    pl.AppendVertex(pt);
                }
                pl.RemoveVertex(0);
                pl.Flag = VdConstPlineFlag.VD_POLY_CLOSE;
                pl.FillMode = VdConstFill.VD_FILL_SOLID;
                pl.Thickness = -0.625 * tirafondo.d;
                pl.Erase();
                pt = new double[3]; pt[2] = -tirafondo.Lnetta + tirafondo.d ;
                ins = blk.InsertBlock(pt, blk1.Name, 1, 1, 0);
                ins.Invalidate();
                blk2 = disegna_rondella_blk3D(ref tirafondo.rosetta, ref VD);
                pt[2] = pt[2] + 0.875*tirafondo.d;
                ins = blk.InsertBlock(pt, blk2.Name, 1, 1, 0);
                ins.Invalidate();
            }
            // The top nut sits at z 0 when the washer's esiste is 0. Otherwise it is raised by
            // esiste·H so it rests on the washer.
            pt = new double[3]; pt[2] = 0 * tirafondo.Lsvett + tirafondo.rondella.esiste * tirafondo.rondella.H;
            ins = blk.InsertBlock(pt, blk1.Name, 1, 1, 0);
            ins.Invalidate();
            return blk;
        }
    }
}
