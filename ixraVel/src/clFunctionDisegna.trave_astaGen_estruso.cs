using System;
using System.Collections.Generic;
using AxVDProLib5;
using VDProLib5;

namespace ixraVel
{
    partial class clFunctionDisegna
    {
        /// <summary>Point from its coordinates.</summary>
        static double[] Arr(params double[] coord) { return coord; }

        /// <summary>
        /// Timber member in 3D: its side outline (VertexList_long, length along x, height along y)
        /// extruded for its width b, centred on the axis and placed by MatrX, or from Pin to Pfin
        /// when MatrX is not set. The outline is coloured by layer unless colorbylayer is off;
        /// bevidenzia shows it in the selection colour. Returns the entity, labelled label_3D().
        /// </summary>
        public static vdPolyline disegna_trave(clTrave trave, ref AxVDPro VD, bool bPuntoneCarico, bool bevidenzia, bool flag_assonometria, List<clSolaioLegno> ListSolai)
        {
            if (trave == null || VD == null) return null;
            double[,] prof = trave.disegna_da_profilo > 0 && trave.VertexList_long != null ? trave.VertexList_long : trave.calcola_VertexList_long(false, 0); // a profile of its own (curved beam) kept
            if (prof == null || prof.GetLength(0) < 3) prof = new double[,] { { 0, -trave.h / 2 }, { trave.L, -trave.h / 2 }, { trave.L, trave.h / 2 }, { 0, trave.h / 2 } };
            return disegna_estruso(prof, trave.b, trave.label_3D(), trave.layername, trave.colorbylayer ? "" : trave.colorstring, bevidenzia, trave.MatrX, trave.Pin, trave.Pfin, ref VD);
        }

        /// <summary>
        /// X-Lam member in 3D: one slab per layer of its section (thicknesses stacked on the
        /// height), each L long and b wide, placed as disegna_trave places a member.
        /// </summary>
        public static void disegna_trave_xlam(clTrave trave, ref AxVDPro VD, bool bPuntoneCarico, bool bevidenzia, bool flag_assonometria, List<clSolaioLegno> ListSolai)
        {
            if (trave == null || VD == null) return;
            List<double> strati = (trave.SezXlam != null && trave.SezXlam.strati.Count > 0) ? trave.SezXlam.strati : new List<double> { trave.h };
            double tot = 0;
            foreach (double s in strati) tot += s;
            double y = -tot / 2;
            for (int i = 0; i < strati.Count; i++)
            {
                double[,] prof = new double[,] { { 0, y }, { trave.L, y }, { trave.L, y + strati[i] }, { 0, y + strati[i] } };
                disegna_estruso(prof, trave.b, trave.label_3D() + "-strato-" + (i + 1), trave.layername, trave.colorbylayer ? "" : trave.colorstring, bevidenzia, trave.MatrX, trave.Pin, trave.Pfin, ref VD);
                y += strati[i];
            }
        }

        /// <summary>Generic member (support, bracket...): b x h box along x from Pin for L.</summary>
        public static vdPolyline disegna_astaGen(clAstaGen asta, ref AxVDPro VD)
        {
            if (asta == null || asta.L <= 0) return null;
            double b = asta.b > 0 ? asta.b : 50, h = asta.h > 0 ? asta.h : 50;
            double[,] prof = new double[,] { { 0, -h / 2 }, { asta.L, -h / 2 }, { asta.L, h / 2 }, { 0, h / 2 } };
            double[] pin = asta.Pin ?? new double[3];
            double[] pfin = new double[] { pin[0] + asta.L, pin.Length > 1 ? pin[1] : 0, pin.Length > 2 ? pin[2] : 0 };
            return disegna_estruso(prof, b, "astaGen-" + asta.numero, asta.layername, asta.colorstring, false, null, pin, pfin, ref VD);
        }

        /// <summary>
        /// Closed outline in the local x-y plane extruded for spessore along local z (centred), then
        /// placed by matrix, or along Pin-Pfin (x on the axis, y kept vertical) without one.
        /// </summary>
        static vdPolyline disegna_estruso(double[,] prof, double spessore, string label, string layer, string color, bool bevidenzia, vdmatrix matrix, double[] Pin, double[] Pfin, ref AxVDPro VD)
        {
            int n = prof.GetLength(0);
            double[,] v = new double[n + 1, 3];
            for (int i = 0; i <= n; i++) { v[i, 0] = prof[i % n, 0]; v[i, 1] = prof[i % n, 1]; v[i, 2] = -spessore / 2; }
            if (layer != "" && VD.ActiveDocument.Layers.FindName(layer) == null) crea_Layer(layer, "", "", ref VD);
            vdPolyline pl = VD.ActiveDocument.Entities.AddPolyLine(v);
            pl.Thickness = spessore;
            pl.Label = label;
            if (layer != "") pl.LayerName = layer;
            if (color != "") pl.PenColor.StringValue = color;
            if (bevidenzia) pl.PenColor.StringValue = color_get_from_str("orange");
            if (matrix != null) { pl.Transformby(matrix); return pl; }
            if (Pin == null || Pfin == null || Pin.Length < 3 || Pfin.Length < 3) return pl;
            double dx = Pfin[0] - Pin[0], dy = Pfin[1] - Pin[1], dz = Pfin[2] - Pin[2];
            vdmatrix m = new vdmatrix();
            m.RotateX(Math.PI / 2);
            m.RotateY(-Math.Atan2(dz, Math.Sqrt(dx * dx + dy * dy)));
            m.RotateZ(Math.Atan2(dy, dx));
            m.Translate(Pin[0], Pin[1], Pin[2]);
            pl.Transformby(m);
            return pl;
        }

        /// <summary>
        /// Plan section of one X-Lam panel L long: the layers of the wall's panel. The joint marks
        /// (bInt, bEst, Lmnt) are drawn by the callers.
        /// </summary>
        public static vdBlock disegna_blk_sezione_XLam_1_pannello(clXLAM xlam, clParete_PlatformFrame parete, string blkname, double L, double Lmnt,
            int bInt, int bEst, string layername, bool btesti, bool bquota, string descrizioni, ref AxVDPro VD)
        {
            if (xlam == null || parete == null) return null;
            if (blkname == "") blkname = "blk_sez_xlam_pannello_" + parete.numero;
            return disegna_blk_sezione_XLam(xlam, blkname, L, 0, layername, btesti, bquota, descrizioni, ref VD);
        }

        /// <summary>
        /// Section of a floor L long: for a timber floor (tipo 0) its joists at their spacing
        /// under the boarding, for an X-Lam floor (tipo 1) the panel layers. The caller only
        /// passes zero offsets and options, which draw the section from the origin.
        /// </summary>
        public static vdBlock disegna_blk_sezione_solaio_legno(clSolaioLegno solaio, int direzione, string blkname, double L,
            double x0, double y0, double opt2, double opt3, double opt4, double opt5, double opt6, string layername,
            bool btesti, bool bquota, int opt7, int opt8, string descrizioni, string extra, ref AxVDPro VD)
        {
            if (solaio == null || L <= 0) return null;
            if (solaio.tipo == 1) return disegna_blk_sezione_XLam(solaio.xlam, blkname, L, 0, layername, btesti, bquota, descrizioni, ref VD);
            vdBlock tav = disegna_blk_tavolato_solaio_legno(solaio, blkname + "_tav", L, layername, ref VD);
            vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk != null) VD.ActiveDocument.Blocks.RemoveItem(blk);
            blk = VD.ActiveDocument.Blocks.Add(blkname, new double[] { 0, 0, 0 });
            clTrave t = solaio.trave;
            double passo = solaio.travi_passo > 0 ? solaio.travi_passo : L;
            for (double x = 0; t != null && x + t.b <= L + 1e-6; x += passo)
            {
                vdRect r = blk.AddRect(new double[] { x0 + x, y0 - t.h }, t.b, t.h);
                r.LayerName = layername;
            }
            if (tav != null)
            {
                vdInsert ins = blk.InsertBlock(new double[] { x0, y0 }, tav.Name, 1, 1, 0);
                ins.Explode(false);
                tav.Erase();
            }
            return blk;
        }

        /// <summary>
        /// Outline of the floor load numero of the wall when it is given by points (ListPt).
        /// </summary>
        public static List<double[,]> parete_list_vertex_solaio(ref clParete_PlatformFrame parete, int numero)
        {
            List<double[,]> res = new List<double[,]>();
            if (parete == null || parete.carichi == null) return res;
            foreach (clSovraccarico c in parete.carichi)
            {
                if (c == null || c.numero != numero || c.ListPt == null || c.ListPt.Count == 0) continue;
                double[,] v = new double[c.ListPt.Count, 2];
                for (int i = 0; i < c.ListPt.Count; i++) { v[i, 0] = c.ListPt[i][0]; v[i, 1] = c.ListPt[i][1]; }
                res.Add(v);
            }
            return res;
        }
    }
}
