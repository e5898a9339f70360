namespace ixraVel
{
    /// <summary>
    /// Enumerazioni del progetto
    /// </summary>
    public class Enumerazioni
    {
        // Id delle voci della griglia "cerca asta nel progetto Jasp" (compila_PG1_trave)
        public enum TipoVoce_Trave { CDS_asta3D_tipo_2 = 814682, CDS_asta3D_num_2 = 814683 }
    }

    // clConnettore.tipo
    public enum enumTipoConnettore { bullone = 0, chiodo = 1, vite = 2, spinotto = 3, barra_filett = 4, barra_incollata = 5, corrugato = 6 }

    // clConnettore.duttilita / clUnione.duttilita_richiesta (-1 = non richiesta)
    public enum enumDuttilita { ND = 0, DR = 1, D = 2 }

    // clTrave.tipo
    public enum enum_tipo_elemento { trave = 0, pilastro = 1 }

    // tipo di condizione/sollecitazione (clSollecitazione.tipo: 4 = sisma)
    public enum TIPOLOGIACARICO_SISMA { SISMA = 4 }

    /// <summary>
    /// clSherpa.tipo: indice in clSherpa.tipi
    /// </summary>
    public static class TIPI
    {
        public const int sherpa = 0;
        public const int uv_t = 1;
        public const int generic = 2;
        public const int lock_t = 3;
    }
}
