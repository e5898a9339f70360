/*
 * Plain report record with public fields and no behaviour; callers read and set them directly.
 */
using System;
using System.Collections.Generic;


namespace ixraVel
{
    public class clReport
    {
        public int numero;
        public String tipo;
        public int ver_num;
        public String titolo;
        /// <summary>
        /// Both lists start empty rather than null, so callers can add lines without first creating
        /// them.
        /// </summary>
        public List<string> datiInput = new List<string>();     
        public List<string> datiVerifica = new List<string>();
    }
}
