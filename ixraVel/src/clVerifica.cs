/*
 * Holds one check result (a number, a csic value and text fields) and sorts or trims lists of
 * them. Both static methods reorder the caller's list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ixraVel
{
    public class clVerifica
    {
        public int numero;
        public double csic;
        public string[] Datastring;

        // ORDINA o ricava il vettore delle singole verfiche (di tutti gli elementi) ordinate dalla piu' bassa
        public static void ordina(ref List<clVerifica> ListVerifiche, bool decrescente, string by)
        {
            // Sorting is ascending, and descending order comes from reversing afterwards. A by
            // value other than "csic" or "numero" leaves the list untouched.
            if (by == "csic")
            {
                ListVerifiche.Sort((f1, f2) => Comparer<double>.Default.Compare(f1.csic, f2.csic));
                if (decrescente) { ListVerifiche.Reverse(); }
            }
            if (by == "numero")
            {
                ListVerifiche.Sort((f1, f2) => Comparer<double>.Default.Compare(f1.numero, f2.numero));
                if (decrescente) { ListVerifiche.Reverse(); }
            }
        }

        /// <summary>
        /// Returns the caller's own list, unsorted, when nummax is 0 or less, or not below its
        /// count. Otherwise the caller's list is sorted by csic and the nummax lowest entries are
        /// copied: csic 0.8, 1.2, 0.5 with nummax 2 gives 0.5 then 0.8. That copy can then be
        /// reordered by numero.
        /// </summary>
        public static List<clVerifica> GetWorstList(ref List<clVerifica> ListVerifiche, bool crescente_numcomb, int nummax)
        {
            List<clVerifica> ListVerif_lim = new List<clVerifica>();
            if (nummax >= ListVerifiche.Count||nummax<=0) { return ListVerifiche; }
            ListVerifiche.Sort((f1, f2) => Comparer<double>.Default.Compare(f1.csic, f2.csic));
            ListVerif_lim = ListVerifiche.GetRange(0, nummax);
            if (crescente_numcomb)
            {
                ListVerif_lim.Sort((f1, f2) => Comparer<double>.Default.Compare(f1.numero, f2.numero));
            }
            return ListVerif_lim;
        }
    }
}
