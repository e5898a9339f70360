namespace ixraVel
{
    public partial class clConnettore
    {
        // valori di tipo per le connessioni cordolo di solaio-parete: 2 = viti, 4 = barre
        public enum enum_tipi_connessione { TC_VTCD_SCREWS = 2, TC_ROTHOBLAAS_SBD = 4 }

        /// <summary>
        /// Valori di tipo (come enumTipoConnettore) usati come etichette case di switch su tipo
        /// </summary>
        public static class tipologia_connettore
        {
            public const int FUNE = 0;     // bullone
            public const int FUSTELLE = 1; // chiodo
            public const int VGZ = 2;      // vite
            public const int PERNO = 3;    // spinotto
            public const int REDANCE = 4;  // barra filettata
            public const int KNUBBE = 5;   // barra incollata
            public const int LIRA = 6;     // chiodo ad aderenza migliorata
        }
    }
}
