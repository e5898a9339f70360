/*
 * Builds the front 2D outline of a sherpa as a CAD block. Any block with the same name is erased
 * and a new one is added at P0. A closed polyline centred on the block origin is then drawn,
 * either a plain B by H rectangle or, when R_smusso is positive, a rectangle whose four corners
 * are rounded by bulged segments.
 */
using System;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmMain
    {
        public void disegna_sherpa_Blk2D(clSherpa sherpa, ref AxVDProLib5.AxVDPro VD)
        {
            VDProLib5.vdPolyline pl;
            VDProLib5.vdBlock blk = VD.ActiveDocument.Blocks.FindName(sherpa.blkname_2D_front);
            if (blk != null)
            {
                // The old block is removed so the outline is rebuilt from the current dimensions.
                blk.Erase();
            }

            blk = VD.ActiveDocument.Blocks.Add(sherpa.blkname_2D_front, this.P0);
            double[,] v = new double[5, 2];
            double B;
            double H;
            int i = 0;
            double[] bulgardf = null;
            B = sherpa.B;
            H = sherpa.H;

            if (sherpa.R_smusso <= 0)
            {
                // Five vertices, the last repeating the first, e.g. B=100, H=60 gives (-50,-30),
                // (50,-30), (50,30), (-50,30), (-50,-30).
                v[i, 0] = -(B / 2);
                v[i++, 1] = -(H / 2);
                v[i, 0] = (B / 2);
                v[i++, 1] = -(H / 2);
                v[i, 0] = (B / 2);
                v[i++, 1] = (H / 2);
                v[i, 0] = -(B / 2);
                v[i++, 1] = (H / 2);
                v[i, 0] = -(B / 2);
                v[i++, 1] = -(H / 2);
            }
            else
            {
                // Nine vertices: each side is shortened by R at both ends, so B=100, H=60, R=10
                // starts (-40,-30), (40,-30), (50,-20), and the last vertex repeats the first.
                v = new double[9, 2];
                double R = sherpa.R_smusso;
                v[i, 0] = -(B / 2) + R;
                v[i++, 1] = -(H / 2);
                v[i, 0] = (B / 2) - R;
                v[i++, 1] = -(H / 2);
                v[i, 0] = (B / 2);
                v[i++, 1] = -(H / 2) + R;
                v[i, 0] = (B / 2);
                v[i++, 1] = (H / 2) - R;
                v[i, 0] = (B / 2) - R;
                v[i++, 1] = (H / 2);
                v[i, 0] = -(B / 2) + R;
                v[i++, 1] = (H / 2);
                v[i, 0] = -(B / 2);
                v[i++, 1] = (H / 2) - R;
                v[i, 0] = -(B / 2);
                v[i++, 1] = -(H / 2) + R;
                v[i, 0] = v[0, 0];
                v[i++, 1] = v[0, 1];

                bulgardf = new double[v.GetLength(0)];
                double angolo = 0;
                angolo = PI / 2;
                if (angolo < 0) angolo = 2 * PI + angolo;
                angolo = PI / 2;

                // A bulge of tan(angle/4) with angle PI/2, about 0.414, makes a segment a
                // quarter-circle arc.
                double bulgw = Math.Tan((angolo / 4));
                // Bulges go on indices 1, 3, 5 and 7, the segments that cross a corner between two
                // sides; the other entries stay 0, meaning straight.
                i = 1;
                bulgardf[i++] = bulgw;
                i++;
                bulgardf[i++] = bulgw;
                i++;
                bulgardf[i++] = bulgw;
                i++;
                bulgardf[i++] = bulgw;
            }
            pl = blk.AddPolyLine(v);
            pl.Flag = VDProLib5.VdConstPlineFlag.PlFlagCLOSE;
            pl.LayerName = sherpa.piastra_end_grain.layername;
            // Only the rounded outline gets bulges; the plain rectangle keeps straight segments.
            if (sherpa.R_smusso > 0 && bulgardf != null)
            {
                pl.BulgeList = bulgardf;
            }
        }
    }
}
