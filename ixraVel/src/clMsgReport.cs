/*
 * Holds a message entry as three public strings, testo, report and categoria.
 */
namespace ixraVel
{
    public class clMsgReport
    {
        public string testo = "";
        public string report = "";
        public string categoria = "";
        
    }
}
