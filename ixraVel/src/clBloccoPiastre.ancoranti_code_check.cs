using System;
using System.Collections.Generic;

namespace ixraVel
{
    public partial class clBloccoPiastre
    {
        /// <summary>
        /// Anchor data of the bracket code: one row per anchor type of the catalogue entry
        /// {type, concrete resistance, catalogue data}; bsolo_selezionato keeps only the chosen one.
        /// </summary>
        public List<string[]> List_ancoranti_get_by_codice(bool bsolo_selezionato)
        {
            List<string[]> l = new List<string[]>();
            for (int i = 0; i < angolare_ancoraggi_tipi.Length; i++)
            {
                if (bsolo_selezionato && i != angolare_ancoraggi_tipo) continue;
                string rk = i < angolare_Rk_cls.Length ? angolare_Rk_cls[i].ToString() : "";
                string data = i < angolare_ancoraggi_tipi_data.Length ? angolare_ancoraggi_tipi_data[i] : "";
                l.Add(new string[] { angolare_ancoraggi_tipi[i], rk, data });
            }
            return l;
        }

        /// <summary>
        /// Consistency of the loaded bracket: a description (the code when missing) and an anchor
        /// choice that indexes the concrete resistances.
        /// </summary>
        public void code_check()
        {
            if (string.IsNullOrEmpty(angolare_descrizione)) angolare_descrizione = angolare_codice;
            if (string.IsNullOrEmpty(descrizione)) descrizione = angolare_descrizione;
            if (angolare_ancoraggi_tipo < 0 || angolare_ancoraggi_tipo >= angolare_Rk_cls.Length) angolare_ancoraggi_tipo = 0;
        }
    }
}
