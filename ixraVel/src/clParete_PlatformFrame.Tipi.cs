namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        // tipo: 0 = platform-frame (telaio), 1 = blockhaus, 2 = X-Lam
        public enum enum_TIPO_parete { NORMALE = 0 }
    }
}
