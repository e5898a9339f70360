namespace ixraVel
{
    /// <summary>
    /// Costanti globali: indici e codici interi salvati nei file e confrontati nel codice
    /// </summary>
    public class clGlobals
    {
        // livelli di Auth (frmMain.Auth): 0 = free; ESTESA = versione demo estesa
        public enum eAuth { ESTESA = 3000 }

        // indici di clCarico.Arr_durate_carico: la verifica al fuoco è istantanea
        public enum eDurataCarico { FUOCO = 4 }

        // indici di clCarico.combinazione_tipi: il fuoco è una combinazione eccezionale
        public enum eTipoVerifica { FUOCO = 2 }

        // indici delle sollecitazioni (Carichi_opt_verifica_show / _carichi): Fx, Fy, Fz, Mx, My, Mz
        public enum eSollecitazione { FX = 0, FY, FZ, MX, MY, MZ, NUM }

        // valori di Carichi_opt_verifica_show: 0 = nascosta, 1 = usata, nu = non utilizzata (sola lettura)
        public enum eSollecitazioneStato { nu = 2 }

        // valori di clTrave.carico_distribuito
        public enum eTipoCarico { concentrato = 0, distribuito = 1 }

        public enum eVal { NO = 0, YES = 1 }
    }
}
