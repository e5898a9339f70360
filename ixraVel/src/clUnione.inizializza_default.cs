using System.Collections.Generic;

namespace ixraVel
{
    public partial class clUnione
    {
        /// <summary>
        /// New joint: its XML report tree and, when it has none yet, the timber members its type
        /// needs, named as the callers look them up (LL2 three beams, AL1 one, truss joints their
        /// rafter/tie, king-post/rafters or tie/king-post/struts, any other two), one default
        /// connector, and the data the type's own check reads before anything else.
        /// </summary>
        public void inizializza_default()
        {
            inizializza_unione();
            // the joints of verifica_geometria_unione_base: timber-timber (LL) and with a steel plate (A)
            bool tipo_base = new List<string> { "LL1", "LL2", "AL1", "AL2", "A2L", "AML" }.Contains(tipo);
            if (travi.Count == 0)
            {
                List<string> nomi = new List<string> { "trave 1", "trave 2" };
                if (tipo == "LL2") nomi.Add("trave 3");
                if (tipo == "AL1") nomi = new List<string> { "trave 1" };
                if (tipo.StartsWith("CAPR")) nomi = new List<string> { "puntone", "catena" };
                if (tipo == "Capriata" && tipo2 == "mon_punt") nomi = new List<string> { "monaco", "puntone sx", "puntone dx" };
                // the truss's king-post foot on the continuous tie, named as clCapriata.genera_unioni links them
                if (tipo == "Capriata" && tipo2 == "mon_saette") nomi = new List<string> { "catena", "montante", "diagonale sx", "diagonale dx" };
                foreach (string n in nomi)
                {
                    clTrave t = new clTrave();
                    t.numero = travi.Count + 1;
                    t.nome = n;
                    t.descrizione = n;
                    t.tag = n;
                    travi.Add(t);
                }
            }
            // a truss's unione0 already holds the support reinforcement connector (clCapriata.rinforzi_appoggi):
            // its own connector comes first (bulloni[0]), with the next free number
            if (bulloni.TrueForAll(x => x.tag == "connettore_appoggi"))
            {
                clConnettore c = new clConnettore();
                c.numero = clFunctionsGen.get_num_new_connettore(ref bulloni, 1);
                if (tipo == "TCup") c.tipo = 5; // a bonded threaded rod, the only connector its check takes
                // spacings left at 0 are set to the minimums by the check of the timber and plate joints
                if (tipo_base) c.dist_a1 = c.dist_a2 = c.dist_a3 = c.dist_a4 = 0;
                bulloni.Insert(0, c);
            }
            // the overlap of the base joints, the plate block of the plate joints, the concrete
            // member, the anchorage
            if (tipo_base) Parametri.Add(new clParametro { num = Parametri.Count + 1, tag = "L_sovrapposizione", titolo = "L sovrapp.", UM = "mm", value = "400", categoria = "geometria" });
            if (((tipo_base && tipo.StartsWith("A")) || tipo == "T_CA_dorm_01" || tipo == "capriata_tipo") && blocchiPiastre.Count == 0) // the truss's unione0: its plates page
            {
                clBloccoPiastre b = new clBloccoPiastre();
                for (int i = tipo == "T_CA_dorm_01" ? 0 : 1; i < 2; i++)
                {
                    clPiastra p = new clPiastra();
                    p.numero = b.piastre.Count + 1;
                    if (tipo != "T_CA_dorm_01") p.Forature.Add(new clForatura()); // its check drills no plate
                    // covering the overlap of the members; the 100 wide default leaves no room for the
                    // rounded end of its default pin hole (the outline comes out NaN)
                    p.b = 200;
                    p.h = 800;
                    b.piastre.Add(p);
                }
                // the anchor rods of the concrete joint: one across the beam, one every 500 mm along it
                // (none across, or no pitch, leaves each rod an infinite or NaN share of the load)
                if (tipo == "T_CA_dorm_01") { b.Ancoraggio.tirafondi_numero_Y = 1; b.Ancoraggio.tirafondi_passo_X = 500; }
                blocchiPiastre.Add(b);
            }
            if ((tipo == "TCup" || tipo == "T_CA_dorm_01") && asteCA.Count == 0) asteCA.Add(new clAstaCA());
            // the concrete joint's beam at the side (0) or on top (1) of the concrete member, a column (0) or a beam (1):
            // the sill on a concrete beam ("sup") and the beam on a column ("trapil") rest on top
            if (tipo == "T_CA_dorm_01" && travi[0].Parametri.Count == 0) { travi[0].Parametri.Add(new clParametro { num = 1, tag = "posizione", titolo = "posizione", value = tipo2 == "" ? "0" : "1", categoria = "geometria" }); asteCA[0].Parametri.Add(new clParametro { num = 1, tag = "tipo_elem_ca", titolo = "tipo elemento c.a.", value = tipo2 == "sup" ? "1" : "0", categoria = "geometria" }); }
            // the loads TCup checks: the column's forces (without the choice it checks none)
            if (tipo == "TCup") Parametri.Add(new clParametro { num = Parametri.Count + 1, tag = "carichi_verifica", titolo = "carichi verifica", value = "1", opzioni = new string[,] { { "0", "nodali globali" }, { "1", "soll. colonna" } }, categoria = "carichi" });
            if (tipo == "LOG_0" && BlocchiAncoraggio.Count == 0)
            {
                clBloccoAncoraggio ba = new clBloccoAncoraggio();
                ba.Parametri.Add(new clParametro { num = 1, tag = "ntravi", titolo = "n. travi in presa", value = "1", categoria = "geometria" });
                ba.tirafondo.L = 500;
                ba.contropiastra.esiste = 0; // the rod is clamped by its nut and washer
                BlocchiAncoraggio.Add(ba);
                Parametri.Add(new clParametro { num = Parametri.Count + 1, tag = "ancoraggio_esiste", titolo = "ancoraggio", value = "1", categoria = "geometria" });
                travi[0].Parametri.Add(new clParametro { num = 1, tag = "L_sporg", titolo = "sporgenza", UM = "mm", value = "-0.5", categoria = "geometria" });
            }
        }
    }
}
