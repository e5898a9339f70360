/*
 * Holds a per-instance three-element array, an event carrying action, tag and object, and print
 * settings shared statically across instances.
 */
using System;
using System.Windows.Forms;
using SWFC = System.Windows.Forms.Control;

namespace ixraVel
{
    class clVeririche
    {
        public delegate void Communicate(string action, string tag, object obj);
        public event Communicate CommunicateEvent;
        /// <summary>
        /// Each instance gets its own array of three doubles, all zero at creation.
        /// </summary>
        public double[] P0 = new double[3];

        public clVeririche()
        {
        }
        public static clStampaSetting StampaSetting_Gen = new clStampaSetting();

        public static double PI = Math.PI;
    }
}
