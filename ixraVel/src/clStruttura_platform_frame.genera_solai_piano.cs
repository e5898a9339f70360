using System;
using System.Collections.Generic;
using System.Linq;

namespace ixraVel
{
    public partial class clStruttura_platform_frame
    {
        /// <summary>
        /// Floor loads of floor npiano from archive floor nsolaio, with joists along alfa_orditura
        /// (radians): every wall across the joists gets one automatic load whose width on each
        /// side is half the distance to the next wall across the joists on that side, or the eave
        /// gronda where there is none; at the ends of the plan the load runs sbalzo past the wall
        /// end (as the simplified-input generation does for roofs). Earlier automatic loads of the
        /// same floor on those walls are replaced. Returns the number of loads made.
        /// </summary>
        public int genera_solai_piano(int npiano, int nsolaio, double alfa_orditura, double sbalzo, double gronda)
        {
            clSolaioLegno solaio = clFunctionsGen.func_find_solaioLegno("", nsolaio, ref SolaiLegno);
            if (solaio == null) return 0;
            List<clParete_PlatformFrame> portanti = Pareti.Where(p => p != null && p.piano == npiano && p.num_archivio_std != -2 && p.Pin != null && p.Pfin != null && p.b > 0
                && Math.Abs(Math.Sin(p.alfa - alfa_orditura)) >= Math.Cos(Math.PI / 4)).ToList();
            if (portanti.Count == 0) return 0;
            double xmin = portanti.Min(p => Math.Min(p.Pin[0], p.Pfin[0])), xmax = portanti.Max(p => Math.Max(p.Pin[0], p.Pfin[0]));
            double ymin = portanti.Min(p => Math.Min(p.Pin[1], p.Pfin[1])), ymax = portanti.Max(p => Math.Max(p.Pin[1], p.Pfin[1]));
            int n = 0;
            foreach (clParete_PlatformFrame W in portanti)
            {
                double[] mid = clFunctionsGen.geomMidPoint(W.Pin, W.Pfin);
                double[] larg = new double[2];
                // lato 0 = destro (alfa - 90°, solaio_L..._dx), lato 1 = sinistro (solaio_L..._sx)
                for (int lato = 0; lato < 2; lato++)
                {
                    double[] fine = clFunctionsGen.geomPolar(mid, W.alfa + (lato == 0 ? -1 : 1) * Math.PI / 2, 1e6);
                    double dmin = -1;
                    foreach (clParete_PlatformFrame V in portanti)
                    {
                        if (ReferenceEquals(V, W)) continue;
                        double[] ip = clFunctionsGen.geomInters(3, mid, fine, V.Pin, V.Pfin);
                        if (ip == null) continue;
                        double d = clFunctionsGen.geomDistance(mid, ip);
                        if (d > W.s && (dmin < 0 || d < dmin)) dmin = d;
                    }
                    larg[lato] = dmin > 0 ? dmin / 2 : gronda;
                }
                W.carichi.RemoveAll(c => c != null && c.solaio_numero == solaio.numero && c.solaio_carico_automatico == 1);
                clSovraccarico car = new clSovraccarico();
                car.solaio_numero = solaio.numero;
                car.descrizione = solaio.descrizione;
                car.solaio_carico_automatico = 1;
                car.carico.copia_da_carico(solaio.carico);
                if (car.carico.carico_pp == -1 || solaio.trave.Carico_solaio.solaio_carico_automatico == 1)
                    car.carico.carico_pp = solaio.peso_proprio_KNmq();
                car.solaio_alfa = Math.Round(Math.Asin(Math.Min(1, Math.Abs(Math.Sin(W.alfa - alfa_orditura)))) * 180 / Math.PI, 1);
                // estremi della parete sul contorno della pianta: il solaio sporge di sbalzo
                double tol = 1.5 * W.s;
                Func<double[], bool> bordo = q => q[0] - xmin <= tol || xmax - q[0] <= tol || q[1] - ymin <= tol || ymax - q[1] <= tol;
                car.dXin = bordo(W.Pin) ? -sbalzo : 0;
                car.dXfin = bordo(W.Pfin) ? -sbalzo : 0;
                clParete_PlatformFrame Wr = W;
                car.calcola_L_da_parete(ref Wr);
                car.numero = W.carichi.Count + 1;
                car.solaio_Lin_dx = larg[0];
                car.solaio_Lfin_dx = larg[0];
                car.solaio_Lin_sx = larg[1];
                car.solaio_Lfin_sx = larg[1];
                W.carichi.Add(car);
                n++;
            }
            return n;
        }
    }
}
