namespace ixraVel
{
    /// <summary>
    /// Codici generali del progetto
    /// </summary>
    public class clGenerale
    {
        // clStruttura_platform_frame.tipo: 0 = platform-frame, 1 = blockhaus, 2 = X-Lam
        public enum enum_Tipo_PlatformFrame { Platform_frame_X_LAM = 2 }

        // clProgetto.stampe_import_tipo: indice in clProgetto.stampe_import_tipi
        public enum enum_stampe_import_tipo { struttura_X_LAM = 0, sismicad = 3, iperspace = 4, mastersap = 6, Jasp = 8, EC5_Dolmen = 9 }

        // clApertura.cerchiatura
        public enum enum_tipo_cerchiatura_apertura { senza_cerchiatura = 0 }
    }
}
