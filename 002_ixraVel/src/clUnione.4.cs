using System.Collections.Generic;

namespace ixraVel
{
    public partial class clUnione
    {
        /// <summary>
        /// New joint: its XML report tree and, when it has none yet, the timber members its type
        /// needs, named as the callers look them up (LL2 three beams, AL1 one, truss joints their
        /// rafter/tie or king-post/rafters, any other two), and one default connector.
        /// </summary>
        public void inizializza_default()
        {
            inizializza_unione();
            if (travi.Count == 0)
            {
                List<string> nomi = new List<string> { "trave 1", "trave 2" };
                if (tipo == "LL2") nomi.Add("trave 3");
                if (tipo == "AL1") nomi = new List<string> { "trave 1" };
                if (tipo.StartsWith("CAPR")) nomi = new List<string> { "puntone", "catena" };
                if (tipo == "Capriata" && tipo2 == "mon_punt") nomi = new List<string> { "monaco", "puntone sx", "puntone dx" };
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
            if (bulloni.Count == 0)
            {
                clConnettore c = new clConnettore();
                c.numero = 1;
                bulloni.Add(c);
            }
        }
    }
}
