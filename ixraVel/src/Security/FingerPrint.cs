using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Security
{
    /// <summary>
    /// Codice macchina: hash dei codici hardware (processore, BIOS, scheda madre, disco, scheda
    /// video, MAC) nel formato XXXX-XXXX-XXXX-XXXX-XXXX-XXXX-XXXX-XXXX. Se non si legge nessun
    /// codice restituisce "" e clFunctionsGen.fingerprint usa la procedura alternativa.
    /// </summary>
    public class FingerPrint
    {
        private static string fingerPrint = "";

        public string Value()
        {
            if (fingerPrint != "") return fingerPrint;
            string ids = identifier("Win32_Processor", "ProcessorId")
                + identifier("Win32_BIOS", "SerialNumber")
                + identifier("Win32_BaseBoard", "SerialNumber")
                + identifier("Win32_DiskDrive", "SerialNumber")
                + identifier("Win32_VideoController", "PNPDeviceID")
                + identifier("Win32_NetworkAdapterConfiguration", "MACAddress");
            if (ids == "") return "";
            byte[] h;
            using (MD5 md5 = MD5.Create()) h = md5.ComputeHash(Encoding.ASCII.GetBytes(ids));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < h.Length; i += 2)
            {
                if (i > 0) sb.Append('-');
                sb.Append(h[i].ToString("X2")).Append(h[i + 1].ToString("X2"));
            }
            fingerPrint = sb.ToString();
            return fingerPrint;
        }

        // primo valore non vuoto della proprietà nella classe WMI, "" se non disponibile
        private static string identifier(string wmiClass, string property)
        {
            try
            {
                using (ManagementObjectSearcher s = new ManagementObjectSearcher("Select " + property + " From " + wmiClass))
                    foreach (ManagementObject mo in s.Get())
                    {
                        object v = mo[property];
                        if (v != null && v.ToString().Trim() != "") return v.ToString().Trim();
                    }
            }
            catch (Exception) { }
            return "";
        }
    }
}
