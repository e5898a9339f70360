/*
 * Holds one floor layer: its thickness, its density or weight per square metre, its kind and its
 * position number. It converts the layer to and from the pipe-separated text stored in
 * clSolaioLegno's XML. peso_tot_kN_m2 supplies the weight used by the floor load routines, and
 * copy_from_strato duplicates a layer when it is moved.
 */
using System;


namespace ixraVel
{
    /// <summary>
    /// stratigrafia solai
    ///
    /// posizione :int
    /// -1 inferiore basso		(sotto in 3D)
    /// 0  inf. alto
    /// 1  sup. basso
    /// 2  sup. alto		(sopra in 3D)
    /// 				x 2D : < 0 = basso  > 0 alto
    /// 
    /// tipo:int: 0 : permanente  1:transetto
    /// 
    /// </summary>
    public class clStratoSolaio
    {
        #region variabili
        /// <summary>
        /// clSolaioLegno treats negative numbers as layers below the structure and 0 or positive
        /// ones as above, and renumbers them.
        /// </summary>
        public int numero = 1;
        public double spessore;
        public string descrizione = "";
        public string note = "";
        public double peso_sp;
        public double peso_mq;
        /// <summary>
        /// clSolaioLegno adds tipo 0 layers to self weight and tipo 1 layers to permanent load.
        /// </summary>
        public int tipo = 1; //0 strato continuo, 1 : transetto discontinuo
        public int posizione = 1;
        #endregion


        public double peso_tot_kN_m2()
        {
            // Example: peso_sp 1800 and spessore 40 give 0.01*1800*40/1000 = 0.72; a positive
            // peso_mq such as 150 overrides this and gives 1.5.
            double pp = 0.01 * peso_sp * spessore / 1000;
            
            if (peso_mq > 0)//se impostato peso mq
                return peso_mq / 100;
            
            return pp;
        }

        public void copy_from_strato(clStratoSolaio strato, bool bnum)
        {
            // numero is copied only when requested, and posizione is never copied, so a fresh
            // target keeps posizione 1.
            if (bnum && strato != null)
                numero = strato.numero;
            if (strato == null)
                return;

            spessore = strato.spessore;
            descrizione = strato.descrizione;
            note = strato.note;
            peso_sp = strato.peso_sp;
            peso_mq = strato.peso_mq;
            tipo = strato.tipo;
        }
        //serializzazioni
        public string get_string()
        {
            string s = "";
            // Fields are written as key:value| in a fixed order; pipes in free text become '-' so
            // they cannot split fields, and numbers use the current culture through ToString.
            s = "num:" + numero.ToString() + "|";
            s = s + "spess:" + spessore.ToString() + "|";
            s = s + "descr:" + descrizione.Replace("|", "-") + "|";
            s = s + "note:" + note.Replace("|", "-") + "|";
            s = s + "psp:" + peso_sp.ToString() + "|";
            s = s + "pmq:" + peso_mq.ToString() + "|";
            s = s + "tipo:" + tipo.ToString() + "|";
            s = s + "posizione:" + posizione.ToString() + "|";

            return s;
        }
        /// <summary>
        /// Returns 0 for any text that Convert.ToInt32 rejects.
        /// </summary>
        private int convert_str_to_int(string str)
        {
            int ireq = 0;
            try
            {
                ireq = Convert.ToInt32(str);
                return ireq;
            }
            catch (Exception)
            {

            }
            return 0;
        }
        public void set_value(string str)
        {
            // Fields are matched by key prefix, so their order and any missing keys do not matter.
            // Numbers take the text after the last colon, while descr and note strip their key and
            // keep colons in the text. A bad integer becomes 0 silently, but a failing
            // double.Parse jumps to the catch and skips every later field.
            string[] split = str.Split('|');

            int kount = split.Length;

            string varstruct = "";
            try
            {
                for (int i = 0; i < kount; i++)
                {
                    string mystr = split[i].Trim();

                    string[] splitvar = mystr.Split(':');

                    varstruct = splitvar[splitvar.Length - 1].Trim();

                    if (mystr.StartsWith("num:"))
                    {
                        numero = convert_str_to_int(varstruct);
                    }
                    if (mystr.StartsWith("spess:"))
                    {
                        spessore = double.Parse(varstruct);
                    }

                    if (mystr.StartsWith("descr:"))
                    {
                        descrizione = mystr.Replace("descr:", "").Trim();
                    }
                    if (mystr.StartsWith("note:"))
                    {
                        note = mystr.Replace("note:", "").Trim();
                    }

                    if (mystr.StartsWith("psp:"))
                    {
                        peso_sp = double.Parse(varstruct);
                    }

                    if (mystr.StartsWith("pmq:"))
                    {
                        peso_mq = double.Parse(varstruct);
                    }

                    if (mystr.StartsWith("tipo:"))
                    {
                        tipo = convert_str_to_int(varstruct);
                    }

                    if (mystr.StartsWith("posizione:"))
                    {
                        posizione = convert_str_to_int(varstruct);
                    }


                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore in fase di lettura strati solaio " + numero.ToString()
                    + " in archivio solai (" + varstruct + ") :\n" + ex.Message, "archivio solai",
                   System.Windows.Forms.MessageBoxButtons.OK,
                   System.Windows.Forms.MessageBoxIcon.Hand);
            }

        }//set value
    }
}
