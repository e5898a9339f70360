/*
 * Holds a pi constant, a three-element P0 array, an action-tag-object notification event and
 * shared print settings.
 */
using System.Windows.Forms;
using System.DirectoryServices;


namespace ixraVel
{
    class clVerifiche
    {
        public static double PI = 3.141592653589793; //pi greco
        public double[] P0 = new double[3];

        /// <summary>
        /// Subscribers receive an action string, a tag and an object payload.
        /// </summary>
        public delegate void Communicate(string action, string tag, object obj);
        public event Communicate CommunicateEvent;

        public static clStampaSetting StampaSetting_Gen = new clStampaSetting(); //impostazioni di stampa
    }
}
