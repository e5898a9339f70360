using System;
using System.Collections.Generic;

namespace ixraVel
{
    /// <summary>
    /// Classe per la gestione dei singoli carichi agenti sulle travi
    /// </summary>
    public class clSchemaCarico
    {
        public int numero;//numero
        public int case_number;//numero condizione carico
        public int bar_number;//numero asta
        public string descrizione = "";

        /// <summary>
        /// The lists stay null until add_q first adds to that axis, so every reader must check for
        /// null.
        /// </summary>
        public List<double[]> List_qx;
        public List<double[]> List_qy;
        public List<double[]> List_qz;

        /// <summary>
        /// aggiunge un carico all'asta secondo gli assi specificati
        /// </summary>
        /// <param name="tipo">stringa nome asse</param>
        /// <param name="riferimento_globale">riferimento globale</param>
        /// <param name="data_string">stringa dati(separata here da |)</param>
        /// <returns></returns>
        public int add_q(string tipo,int riferimento_globale,double x1,double q1,double x2,double q2,double alfa, string data_string)
        {
            // If data_string is non-empty and has at least 6 "|"-separated fields, those fields
            // override the numeric arguments in the order x1|q1|x2|q2|reference|alfa. Extra fields
            // are ignored, and fewer than 6 leave the arguments as passed.
            if (data_string == null)
                data_string = "";

            string[] sdata;
            if (data_string != "")
            {                
                sdata = data_string.Split(new char[] { '|' });
                if (sdata.Length > 5)
                {
                    x1 = clFunctionsGen.func_converti_string_to_db(sdata[0]);
                    q1 = clFunctionsGen.func_converti_string_to_db(sdata[1]);
                    x2 = clFunctionsGen.func_converti_string_to_db(sdata[2]);
                    q2 = clFunctionsGen.func_converti_string_to_db(sdata[3]);
                    riferimento_globale = clFunctionsGen.func_converti_string_to_int(sdata[4]);
                    alfa = clFunctionsGen.func_converti_string_to_db(sdata[5]);
                }
            }

            // Layout used throughout this class: [0] x1, [1] q1, [2] x2, [3] q2, [4] global
            // reference, [5] alfa.
            double[] qnow = new double[] { x1, q1, x2, q2, riferimento_globale, alfa };//vettore con i dati delle singole aste per ogni condizione di carico

            // tipo is compared case-sensitively here, while the getters lower-case it. An unknown
            // tipo adds nothing but still returns 1.
            if (tipo == "x")//se il tipo corrisponde a quello dell'azione di carico...
            {                
                if (List_qx == null)//...e se ancora non ci sono dati associati,... 
                    List_qx = new List<double[]>();//...istanzio la lista...
                
                List_qx.Add(qnow);//...e aggiungo alla lista
            }

            if (tipo == "y")
            {
                if (List_qy == null)
                    List_qy = new List<double[]>();

                List_qy.Add(qnow);
            }

            if (tipo == "z")
            {
                if (List_qz == null)
                    List_qz = new List<double[]>();

                List_qz.Add(qnow);
            }
            return 1;
        }
        /// <summary>
        /// genra una stringa piena (cioè contentne la descr dell'oggetto + i singoli oggetti nn omogenei) descrivente l'oggetto
        /// </summary>
        /// <returns>stringa contentne la descrizione</returns>
        public List<string> write_data()
        {
            List<string> lstr = new List<string>();

            try
            {

                // Output starts with a "schemacarico:" header and ends with "]sc". Entries with
                // fewer than 6 values are skipped. If an exception occurs, the partial list is
                // returned without the terminator.
                string tmp = "schemacarico:" + this.numero.ToString();
                lstr.Add(tmp);
                lstr.Add("descrizione:" + this.descrizione);

                if (List_qx != null)
                {
                    foreach (double[] var in List_qx)
                        if (var != null)
                            if (var.Length >= 6)
                            {
                                tmp = "qx:" + clFunctionsGen.Array_to_string(var, "db", "|", 1);
                                lstr.Add(tmp);
                            }
                }
                if (List_qy != null)
                {
                    foreach (double[] var in List_qy)
                        if (var != null)
                            if (var.Length >= 6)
                            {
                                tmp = "qy:" + clFunctionsGen.Array_to_string(var, "db", "|", 1);
                                lstr.Add(tmp);
                            }
                }
                if (List_qz != null)
                {
                    foreach (double[] var in List_qz)
                        if (var != null)
                            if (var.Length >= 6)
                            {
                                tmp = "qz:" + clFunctionsGen.Array_to_string(var, "db", "|", 1);
                                lstr.Add(tmp);
                            }
                }

                lstr.Add("]sc");
            }
            catch (Exception)
            {                
            }
            return lstr;
        }

        /// <summary>
        /// Estrae i dati associati al tipo di azione di carico selezionato e il riferimento globale (se è <0 --> tutti i riferimenti globali)
        /// </summary>
        /// <param name="tipo"></param>
        /// <param name="riferimento_globale"></param>
        public List<double[]> get_ListData(string tipo, int riferimento_globale)
        {
            // A null tipo throws here. An unknown axis returns an empty list.
            tipo = tipo.ToLower();//metto il tipo tutto in caratteri minuscoli

            List<double[]> lq_tmp = new List<double[]>();//inizializzo un vettore (non parametrico) che andrò a riempire con i dati estratti
            List<double[]> lq = null;

            if (tipo == "x")//se l'utente richiede i dati associati al carico x
                lq = List_qx;//copio
            if (tipo == "y")
                lq = List_qy;
            if (tipo == "z")
                lq = List_qz;
            
            if (lq == null)//verifico che il dato non sinaliziato correttamente e propago il bool
                return lq_tmp;

            foreach (double[] vi in lq)
                if (vi != null)
                    if (vi.Length >= 6)//se il vettore ha un numero sufficiente di dati
                        if (vi[4] == riferimento_globale || riferimento_globale < 0)//se il riferimento globale tmp è uguale a quello selezionato o se quello richiesto è "tutti" (<0)
                            lq_tmp.Add(vi);//estraggo il dato

            return lq_tmp;
        }
        /// <summary>
        /// restituisce il valore massimo dell'azione richiesta, assieme all'angolo e al riferimento globale di riferimeno
        /// </summary>
        /// <param name="tipo"></param>
        /// <param name="riferimento_globale"></param>
        /// <returns></returns>
        public double[] get_max_F(string tipo, int riferimento_globale)
        {
            // Returns {q1, alfa, reference} of the entry whose q1 has the largest absolute value.
            // If there are no matches, or all values are 0, it returns {0, 0, 0}.
            double[] qmax = new double[3]; //valore, angolo, riferimento

            tipo = tipo.ToLower();//metto il tipo tutto in caratteri minuscoli

            List<double[]> lq_tmp = new List<double[]>();//inizializzo un vettore (non parametrico) che andrò a riempire con i dati estratti
            List<double[]> lq = null;

            if (tipo == "x")//se l'utente richiede i dati associati al carico x
                lq = List_qx;//copio
            if (tipo == "y")
                lq = List_qy;
            if (tipo == "z")
                lq = List_qz;

            if (lq == null)//verifico che il dato non sinaliziato correttamente e propago il bool
                return qmax;

            double Fmax = 0;
            
            foreach (double[] vi in lq)
                if (vi != null)
                    if (vi.Length >= 6)//se il vettore ha un numero sufficiente di dati
                        if (vi[4] == riferimento_globale || riferimento_globale < 0)//se il riferimento globale tmp è uguale a quello selezionato o se quello richiesto è "tutti" (<0)
                        {
                            // The strict > keeps the first entry on ties. For example, q1 values
                            // 3, -5, 5 return -5. Only q1 is compared, q2 is not.
                            if (Math.Abs(vi[1]) > Fmax)
                            {
                                Fmax = Math.Abs(vi[1]);
                                qmax[0] = vi[1];//copio il massimo valore
                                qmax[1] = vi[5];//copio l'angolo
                                qmax[2] = vi[4];//copio il riferimento
                            }
                        }
                
            return qmax;
        }

    }
}
