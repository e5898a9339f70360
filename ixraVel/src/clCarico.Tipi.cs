namespace ixraVel
{
    public partial class clCarico
    {
        /// <summary>
        /// Tipo di combinazione (indice in combinazione_tipi), convertibile da e in int come il
        /// campo combinazione_tipo
        /// </summary>
        public struct combinazione_tipo_ENUM
        {
            private readonly int valore;
            private combinazione_tipo_ENUM(int v) { valore = v; }

            public static readonly combinazione_tipo_ENUM SLU = new combinazione_tipo_ENUM(0);
            public static readonly combinazione_tipo_ENUM SIS = new combinazione_tipo_ENUM(2);

            public static implicit operator int(combinazione_tipo_ENUM c) { return c.valore; }
            public static explicit operator combinazione_tipo_ENUM(int v) { return new combinazione_tipo_ENUM(v); }
        }
    }
}
