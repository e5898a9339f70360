using System.Collections.Generic;

namespace ixraVel
{
    /// <summary>
    /// Dati della verifica di una piastra in acciaio per una combinazione: coefficiente di
    /// sicurezza minimo e valori per nome (sollecitazioni, resistenze, csic)
    /// </summary>
    public class clVerificaAcciaio
    {
        public int numero = 0;
        public string descrizione = "";
        public int stampa = 1;
        public double csic_min = 999;
        public Dictionary<string, double> Values = new Dictionary<string, double>();
    }
}
