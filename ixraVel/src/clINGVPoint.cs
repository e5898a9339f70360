/*
 * Represents one point with longitude, latitude and nine ag/F0/Tc values, one for each entry of
 * Tr. get_from_array_str fills a point from a split text row. interpola_da_punti fills this
 * point's arrays from a list of other points by inverse-distance weighting, and it writes each
 * listed point's dist as a side effect. xml_write emits only the identifier, the coordinates and
 * ag0.
 */
using System;
using System.Collections.Generic;

namespace ixraVel
{
    public class clINGVPoint
    {
        public int ID;
        public double LON = 0;
        public double LAT = 0;
        public double ag0;
        public int indTr;
        public double[] Tr = { 30, 50, 72, 101, 140, 201, 475, 975,2475 }; // PERIODI DI RITORNO TABELLATI
        public double[] ag = new double[9];
        public double[] F0 = new double[9];
        public double[] Tc = new double[9];

        public double peso = 1;

        /// <summary>
        /// The string is built by plain concatenation. The ag, F0 and Tc arrays are not written.
        /// </summary>
        public string xml_write()
        {
            string res = "";
            res = "<INGVPoint ID='"+ID.ToString()+"'>";
            res = res + "<ID>" + ID.ToString() + "</ID>";
            res = res + "<LON>" + LON.ToString() + "</LON>";
            res = res + "<LAT>" + LAT.ToString() + "</LAT>";
            res = res + "<ag0>" + (ag0).ToString() + "</ag0>";
            res = res + "</INGVPoint>";
            return res;
        }
        /// <summary>
        /// The row is expected to hold the ID, LON and LAT, followed by nine ag, F0, Tc triples,
        /// which makes 30 fields. A null or shorter row returns 0 with nothing changed, and a
        /// filled row returns 1.
        /// </summary>
        public int get_from_array_str(string[] arr_data)
        {
            if (arr_data == null) return 0;
            if (arr_data.Length < 30) return 0;
            ID  = clFunctionsGen.func_converti_string_to_int(arr_data[0]);
            LON = clFunctionsGen.func_converti_string_to_db(arr_data[1]);
            LAT = clFunctionsGen.func_converti_string_to_db(arr_data[2]);
            for (int ii = 0; ii < 9; ii++)
            {
                // Each period takes three consecutive fields after the first three. For example,
                // ii = 2 reads fields 9, 10 and 11.
                int jj = ii*3+3;
                ag[ii] = clFunctionsGen.func_converti_string_to_db(arr_data[jj]);
                jj++;
                F0[ii] = clFunctionsGen.func_converti_string_to_db(arr_data[jj]);
                jj++;
                Tc[ii] = clFunctionsGen.func_converti_string_to_db(arr_data[jj]);
            }
            return 1;
        }
        /// <summary>
        /// Set on the listed points by interpola_da_punti. It is the plain Euclidean distance in
        /// LON/LAT units.
        /// </summary>
        public double dist = 0;

        /// <summary>
        /// A point is skipped when it is null or when its LON or LAT is zero or negative. peso only
        /// acts as an on/off switch, and any nonzero value weighs the same. Returns 0 when no point
        /// is usable and 1 when the arrays were filled.
        /// </summary>
        public int interpola_da_punti(List<clINGVPoint> ListPt)
        {
            if (ListPt == null) return 0;
            if (ListPt.Count == 0) return 0;
            double dx = 0;
            double dy = 0;
            double tot = 0;
            clINGVPoint Pti = null;
            foreach(clINGVPoint Pt in ListPt)
            {
                if(Pt!=null)
                {
                    if (!(Pt.LON <= 0) && !(Pt.LAT <= 0))
                    {
                        dx = this.LON - Pt.LON;
                        dy = this.LAT - Pt.LAT;
                        // dist is also stored for points with peso 0, although the sums ignore
                        // them.
                        Pt.dist = System.Math.Sqrt(dx * dx + dy * dy);
                        if (Pt.peso != 0) tot = tot + 1 / Pt.dist;
                        // If several points lie at zero distance, the last one in the list is the
                        // one copied.
                        if (Pt.peso != 0 && Pt.dist == 0) Pti = Pt;
                    }
                }
            }
            // A point at zero distance (the same coordinates) is copied as is, because the
            // inverse-distance weights below would divide by zero.
            if (Pti != null)
            {
                // In the coincident case the ID and coordinates are also taken from the matched
                // point. ag0 is left untouched in both branches.
                this.ID = Pti.ID;
                this.LAT = Pti.LAT;
                this.LON = Pti.LON;
                this.dist = 0;
                for (int ii = 0; ii < this.ag.Length; ii++)
                {
                    this.ag[ii]  = Pti.ag[ii];
                    this.F0[ii]  = Pti.F0[ii];
                    this.Tc[ii]  = Pti.Tc[ii];
                }
                return 1;
            }
            // A zero total means no point was usable.
            if (tot==0) return 0;
            double to1 = 0;
            double to2 = 0;
            double to3 = 0;
            // The loop is bounded by ag.Length, so F0 and Tc must be at least as long as ag.
            for (int jj = 0; jj < this.ag.Length; jj++)
            {
                to1 = 0;
                to2 = 0;
                to3 = 0;
                foreach (clINGVPoint Pt in ListPt)
                {
                    if (Pt != null)
                    {
                        if (!(Pt.LON <= 0) && !(Pt.LAT <= 0) && Pt.peso!=0)
                        {
                            to1 = to1 + Pt.ag[jj] / Pt.dist;
                            to2 = to2 + Pt.F0[jj] / Pt.dist;
                            to3 = to3 + Pt.Tc[jj] / Pt.dist;                            
                        }
                    }
                }
                // This divides by the sum of 1/dist values. For example, distances 1 and 3 with ag
                // 0.1 and 0.2 give (0.1/1 + 0.2/3) / (1 + 1/3) = 0.125.
                this.ag[jj]  = to1 / tot;
                this.F0[jj]  = to2 / tot;
                this.Tc[jj]  = to3 / tot;
            }
            return 1;
        }


    }
}
