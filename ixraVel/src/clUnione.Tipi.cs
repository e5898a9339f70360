namespace ixraVel
{
    public partial class clUnione
    {
        /// <summary>
        /// Valori di clFuoco.tipo_verifica (indice in clFuoco.tipi_verifica: 0 = §6.4 UNI EN 1995-1-2)
        /// </summary>
        public static class enumFuocoVerificaTipo
        {
            public const int ht0 = 0;
        }
    }
}
