/*
 * Static helpers for timber connection design and for the program's text handling. The engineering
 * part does four things. It computes a notch tension force. It checks notch taper and
 * reinforcement screws, writing messages into the given clUnione and storing a penetration length
 * on the connector. It returns embedment strengths as a three-value array. It looks up kmod from
 * tables chosen by norm, panel class and service class. Other helpers format and parse numbers
 * through the shared Virgoladecimale separator and func_converti_string_to_db, read key/value rows
 * from List<string[]>, and derive unit conversion factors via func_convert_dim_to_mm. They also
 * parse bracket-delimited sections of text files into dictionaries or load schemes, sort lists in
 * place or into new lists, and map integers to 0 or 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Linq;



//classe delle funzioni generali
namespace ixraVel
{
    partial class clFunctionsGen
    {
        /* 
         * funzione che ritorna il coefficiente moltiplicativo dell'intaglio
         * 1.3*(3*(1-h/h0)^2 - 2*(1-h/h0)^3) = 1.3*(1-fact)^2*(3-2(1-fact))
         */
        public static double intaglio_Ft90d(double Vy_kN, double h_trave, double h_dente)
        {
            // fact = (h_trave − h_dente) / h_trave and ksi = 3(1−fact)² − 2(1−fact)³, and the
            // result is 1.3·Vy_kN·ksi in the units of Vy_kN. Example: h_trave 300 and h_dente 60
            // give fact 0.8 and 1−fact 0.2, so ksi = 0.12 − 0.016 = 0.104 and Vy_kN 10 returns
            // 1.352. A non-positive beam height returns 0 before any division.
            double v = 0;
            // trave senza dentatura
            if (h_trave <= 0) return 0;
            //altezza della zona sana della parte rastremata nel punto di appoggio
            double h1 = h_trave - h_dente;
            // fact is the share of the section left at the support; the division is reached only
            // after h_trave has been checked to be positive.
            double fact = h1 / h_trave;
            // A zero or negative notch depth makes h1 reach the full height, so there is no notch
            // and the force is 0.
            if (h1 >= h_trave) return 0;
            // norma Cnr
            double ksi = 3 * Math.Pow(1 - fact, 2) - 2 * Math.Pow(1 - fact, 3);

            v = 1.3 * Vy_kN * ksi;
            return v;

        }


        /// <summary>
        /// Funzione che ritorna True se il connettore è in grado di sopperire al momento di trazione da solo
        /// </summary>
        /// <param name="connettore_intaglio">Connettore di rinforzo all'intaglio - conviene inserire solo connettori tipo viti</param>
        /// <param name="dente_h">Profondita del dente in mm</param>
        /// <param name="angolo_e">angolo dell'intaglio in gradi</param>
        /// <param name="h_trave">Altezza della zona non rastremata della trave</param>
        /// <returns></returns>
        public static bool intaglio_verifica_connettore(clUnione unione, clConnettore connettore_intaglio,
            double dente_h, double angolo_e, double h_trave, double L_rastremato)
        {

            // A missing beam height counts as verified and returns before any message is added or
            // the connector is read.
            if (h_trave <= 0) return true;
            string stxt, classe, codice, brief_descr;
            double Lrast2 = 0;
            // Angles above 3 are read as degrees and turned into radians, so 30 becomes about
            // 0.5236; values up to 3 are taken as already in radians.
            if ((angolo_e > 0 && angolo_e > 3))
            {
                angolo_e = Math.PI * angolo_e / 180;
            }
            // When no taper length is supplied it is derived from the notch depth and slope: depth
            // 50 mm at 30 degrees gives 50 / tan(0.5236) ≈ 86.6 mm. A zero angle leaves the length
            // at 0.
            if (angolo_e > 0 && L_rastremato == 0)
            {
                L_rastremato = dente_h / Math.Tan(angolo_e);
            }
            // This runs after the taper length is settled but before the connector's fields are
            // read, which happens below without further null checks.
            if (connettore_intaglio == null) return false;

            // A taper longer than ten notch depths on a notch shallower than half the beam passes
            // without messages: depth 40, height 300 and taper 500 (> 400) return true.
            if (L_rastremato > 10 * dente_h && dente_h < 0.5 * h_trave) return true;

            double L_mancante = 0;
            double Pen_gambo = 0;
            // verifica connettore
            classe = "Verifiche_connessioni";
            brief_descr = "Controllo intaglio";
            codice = "verifica";
            stxt = "verifica connessioni : ";
            // Type 2 with preforatura 1 only adds an advisory note. The last argument of
            // xml_add_msg_marked is false here and true for the missing-length and short-taper
            // messages below.
            if (connettore_intaglio.tipo == 2 && connettore_intaglio.preforatura == 1 && connettore_intaglio.esiste == 1)
            {
                stxt = "Per il rinforzo dell'intaglio è consigliato utilizzare viti autofilettanti (preforatura = 'NO') \n";
                unione.xml_add_msg_marked(stxt, classe, brief_descr, codice, false);
            }


            // Head-side penetration is the notch depth less the countersink depth and, when
            // rondella.esiste is 1, less the washer height, floored at 0. Example: depth 60,
            // affondamento 5 and washer 3 give 52.
            Pen_gambo = Math.Max(0, (dente_h - connettore_intaglio.affondamento - connettore_intaglio.rondella.esiste * connettore_intaglio.rondella.H));
            // The rest of the screw length reaches past the notch: L 160 with 52 on the head side
            // leaves 108 for the point side.
            L_mancante = connettore_intaglio.L - Pen_gambo;

            // Only existing type 2 connectors get their point-side length stored and checked. The
            // value is written into the connector object passed in, so the caller sees it.
            if (connettore_intaglio.tipo == 2 && connettore_intaglio.esiste == 1)
            {
                    // calcola la Lf del connettore sul lato corto
                    connettore_intaglio.L_penetrazione_gambo_liscio_viti_latopunta = Math.Min(L_mancante,connettore_intaglio.Lfilettatura); 
                    // The stored length first becomes the smaller of the remaining length and the
                    // thread length, so 108 and 80 give 80. With vite_gambo 0 it is replaced by
                    // the whole remaining length.
                    if (connettore_intaglio.vite_gambo == 0)
                    {
                        connettore_intaglio.L_penetrazione_gambo_liscio_viti_latopunta = L_mancante;
                    }
                    else
                    {
                        // These checks each add a message but do not stop the method; execution
                        // continues to the head-side and taper checks.
                        if (connettore_intaglio.Lfilettatura == 0)
                        {
                            stxt = "Lunghezza filettatura della vite di rinforzo a taglio = 0 \nLa vite non ha resistenza a estrazione";
                            unione.xml_add_msg_marked(stxt, classe, brief_descr, codice, true);
                        }

                        if (L_mancante <= 0)
                        {
                            stxt = "Lunghezza di penetrazione lato punta della vite di rinforzo a taglio = 0 \n";
                            unione.xml_add_msg_marked(stxt, classe, brief_descr, codice, true);
                        }
                    }
                    // A notch no deeper than countersink plus washer leaves no head-side length,
                    // and this is reported the same way.
                    if (Pen_gambo <= 0)
                    {
                        stxt = "Lunghezza di penetrazione lato testa della vite di rinforzo a taglio = 0 \n";
                        unione.xml_add_msg_marked(stxt, classe, brief_descr, codice, true);
                    }
            }

            // The three taper checks below apply only to a real notch and compare the taper with
            // ten notch depths. Each adds one message and returns false.
            if (dente_h > 0 && connettore_intaglio.esiste == 0 && L_rastremato <= 0)
            {
                // Example: depth 50 gives a required taper of 500 mm, shown in the message rounded
                // to whole millimetres.
                Lrast2 = 10 * dente_h;
                stxt = "Controllo intaglio/dente : lunghezza del tratto rastremato = 0 mm < 10*(h - he) = " + Math.Round(Lrast2, 0) + " mm \n";
                stxt += "E' fortemente consigliato l'uso dei connettori di rinforzo dell'intaglio per evitare l'apertura ";
                stxt += "di fessure in zona tesa.\n(Vedi parametro 'esiste' del connettore intaglio)";
                unione.xml_add_msg_marked(stxt, classe, brief_descr, codice, true);
                return false;


            }
            // Without a connector, a taper shorter than ten depths is reported: 300 mm against
            // depth 50 fails the 500 mm requirement.
            if (dente_h > 0 && connettore_intaglio.esiste == 0 && L_rastremato > 0 && L_rastremato < 10 * dente_h)
            {
                Lrast2 = 10 * dente_h;
                stxt = "Controllo intaglio/dente : lunghezza del tratto rastremato insufficiente = " + Math.Round(L_rastremato, 0) + " mm < 10*(h - he) = " + Math.Round(Lrast2, 0) + " mm \n";
                stxt += "Aumentare la lunghezza del tratto rastremato o, in alternativa, inserire elementi di rinforzo dell'intaglio per evitare l'apertura ";
                stxt += "di fessure in zona tesa.\n(Vedi parametro 'esiste' del connettore intaglio).";
                unione.xml_add_msg_marked(stxt, classe, brief_descr, codice, true);
                return false;

            }
            // With a connector present and a taper of at least ten depths, the message is flagged
            // false and states that reinforcement is not needed. The method still returns false.
            if (dente_h > 0 && connettore_intaglio.esiste == 1 && L_rastremato >= 10 * dente_h)
            {
                Lrast2 = 10 * dente_h;
                stxt = "Controllo intaglio/dente : lunghezza del tratto rastremato sufficiente (Lrastr = " + Math.Round(L_rastremato, 0) + " mm > 10*(h - he) = "
                    + Math.Round(Lrast2, 0) + " mm), \n";
                stxt += "non sono necessari elementi di rinforzo dell'intaglio.";
                stxt += "\n(Vedi parametro 'esiste' del connettore intaglio).";
                unione.xml_add_msg_marked(stxt, classe, brief_descr, codice, false);
                return false;
            }

            // This is reached, for example, when an existing connector sits on a taper shorter
            // than ten depths, or when the notch depth is zero. Any messages added above stay in
            // the unione.
            return true;
        }
        /// <summary>
        /// Calcola la resistenza caratteristica a rifollamento per i legni
        /// </summary>
        /// <param name="legno"></param>
        /// <param name="alfa_deg"></param>
        /// <param name="connettore"></param>
        /// <returns></returns>
        public static double[] legno_get_fh_alfa(clMaterialeLegno legno, double alfa_deg, clConnettore connettore)
        {
            // The result packs three values: [0] is the embedment strength at the given angle, [1]
            // the strength along the grain (kdef) and [2] the k90 factor. A null wood or null
            // connector returns all zeros.
            double[] ret = new double[3];
            if (legno == null || connettore == null) return ret;
            double d = connettore.d;
            double alfa = alfa_deg * Math.PI / 180;

            // Type 2 connectors use the diameter from def() in the general formulas. The nail test
            // below and the xlam branch still read connettore.d.
            if (connettore.tipo == 2)
            {
                d = connettore.def();
            }

            //altre viti o barre o chiodi
            double kdef = 0.082 * (1 - 0.01 * d) * legno.rok;
            // chiodi
            if (connettore.tipo == 1 || (connettore.tipo == 2 && connettore.d <= 6))
            {
                // Nails, and type 2 connectors of nominal d up to 6, keep the pre-drilled formula
                // only when preforatura is 1; otherwise they use 0.082·rok·d^−0.3. Example: rok
                // 350 and d 4 without pre-drilling give 28.7 × 0.660 ≈ 18.9. A pre-drilled d of 12
                // gives 0.082 × 0.88 × 350 ≈ 25.3.
                if (connettore.preforatura == 1)
                {
                    kdef = 0.082 * (1 - 0.01 * d) * legno.rok;
                }
                else
                {
                    kdef = 0.082 * legno.rok * Math.Pow(d, (-0.3));
                }
              }
            double fh = kdef;

            double k90 = 1;

            // k90 grows with diameter and depends on the wood family. Unknown families keep 1,
            // which makes the strength independent of the angle. Example: conifere with d 12 gives
            // 1.35 + 0.18 = 1.53.
            switch (legno.famiglia)
            {
                case "conifere":
                    k90 = 1.35 + 0.015 * d;
                    break;
                case "LVL":
                    k90 = 1.30 + 0.015 * d;
                    break;

                case "latifoglie":
                    k90 = 0.9 + 0.015 * d;
                    break;

                default :
                    break;
            }

            // Glulam is treated as solid wood of its group: lamellare_famiglia 1 takes the
            // hardwood factor and any other value the softwood one. The tipo field of the passed
            // material is overwritten here, so the caller sees the change, and the xlam test below
            // no longer matches this material.
            if (legno.famiglia == "lamellare")
            {
                legno.tipo = "conifere";
                if (legno.lamellare_famiglia == 1)
                    legno.tipo = "latifoglie";
                //faccio finta di avere legno massiccio
                // solo per il lamellare vedi EC5 8.1.1

                if (legno.lamellare_famiglia == 1)
                {
                    k90 = 0.9 + 0.015 * d;
                }
                else
                {
                    k90 = 1.35 + 0.015 * d;
                }
            }
            // ret[1] and ret[2] are stored before the angle correction and are replaced only in
            // the xlam branch.
            ret[2] = k90;
            ret[1] = kdef;
            // 999 and -1 mean no angle was given and are read as 90 degrees.
            if (alfa_deg == 999 || alfa_deg == -1 ) alfa = Math.PI / 2;
            // Angle reduction fh = kdef / (k90·sin²α + cos²α). With kdef 25.3 and k90 1.53, α = 0
            // gives 25.3 and α = 90° gives about 16.5.
            double denom = k90 * Math.Pow(Math.Sin(alfa), 2) + Math.Pow(Math.Cos(alfa), 2);
            fh = kdef / denom;
            
            // Cross-laminated timber discards the values above: k90 is fixed at 2.5, sine and
            // cosine swap places and the nominal diameter is used. Example: d 8 gives 32 × 8^−0.3
            // ≈ 17.15, so α = 0 gives 17.15 / 2.5 ≈ 6.86 and α = 90° gives 17.15. kdef is stored
            // as 6.86.
            if (legno.tipo == "xlam")
            {
                k90 = 2.5;
                denom = k90 * Math.Pow(Math.Cos(alfa), 2) + Math.Pow(Math.Sin(alfa), 2);
                kdef = 32 * Math.Pow(connettore.d, -0.3) / k90;
                fh = 32 * Math.Pow(connettore.d, -0.3) / denom;
                ret[2] = k90;
                ret[1] = kdef;
            }


            ret[0] = fh;

            return ret;
        }
        /// <summary>
        /// Looks up the modification factor in a 3×5 table whose row is the service class (1 to 3)
        /// and whose column is the load-duration index (0 to 4). The table is chosen by Norma and
        /// by the panel class, and a lookup outside the table returns 0.
        /// </summary>
        public static double kmod(int Norma, string classe_pannello, int cl_serv, int idurata_car_min)
        {
            double kmod = 0;
            /*
	Norma= EC5 attuale
<Classe di servizio 1>
	1	0.6			permanente (durata > 10 anni)
	2	0.7			Classi di FS1
	3	0.8			durata del carico
	4	0.9
	5	1.1 *
<Classe di servizio 2>
	1	0.6			permanente (durata > 10 anni)
	2	0.7			Classi di FS1
	3	0.8			durata del carico
	4	0.9
	5	1.1 *
<Classe di servizio 3>
	1	0.5			permanente (durata > 10 anni)
	2	0.55		Classi di FS1
	3	0.65		durata del carico
	4	0.7
	5	0.9 *
*/


             double[,] Carray = new double[,]{
                {0.6,0.7,0.8,0.9,1},
                {0.6,0.7,0.8,0.9,1 },
                {0.5,0.55,0.65,0.7,0.9}};


            // Norma 0 and 2 raise the last entry for service classes 1 and 2 from 1 to 1.1. Other
            // Norma values keep the first table.
            if (Norma == 0)
            {
             Carray = new double[,]{
                {0.6,0.7,0.8,0.9,1.1},
                {0.6,0.7,0.8,0.9,1.1 },
                {0.5,0.55,0.65,0.7,0.9}};
            }
            if (Norma == 2)
            {
                Carray = new double[,]{
                {0.6,0.7,0.8,0.9,1.1},
                {0.6,0.7,0.8,0.9,1.1 },
                {0.5,0.55,0.65,0.7,0.9}};
            }


            // OSB/2 has values only for service class 1, so classes 2 and 3 give 0. Norma 1 keeps
            // the last entry at 1; other norms use 1.1.
            if (classe_pannello == "OSB/2")
            {
                if (Norma == 1)
                {
                    Carray = new double[,]{
                {0.3,0.45,0.65,0.85,1},
                {0.00,0.00,0.00,0.00,0},
                {0.00,0.00,0.00,0.00,0}};
                }
                else
                {
                    Carray = new double[,]{
                {0.3,0.45,0.65,0.85,1.1},
                {0.00,0.00,0.00,0.00,0},
                {0.00,0.00,0.00,0.00,0}};

                }
            }

            // OSB/3 and OSB/4 share a table filled for classes 1 and 2, and class 3 gives 0.
            // Example: Norma 1, cl_serv 2 and index 4 return 0.9.
            if (classe_pannello == "OSB/3" || classe_pannello == "OSB/4")
            {
                if (Norma == 1)
                    Carray = new double[,]{
                {0.4,0.5,0.7,0.9,1},
                {0.3,0.4,0.55,0.7,0.9},
                {0.00,0.00,0.00,0.00,0}};
                else
                    Carray = new double[,]{
                {0.4,0.5,0.7,0.9,1.1},
                {0.3,0.4,0.55,0.7,0.9},
                {0.00,0.00,0.00,0.00,0}};

            }
            try
            {
            // Service classes outside 1 to 3, or duration indexes of 5 or more, skip the lookup
            // and return 0. Example with the Norma 0 table: cl_serv 2 and index 3 give 0.9.
            if (cl_serv < 4 && cl_serv > 0 && idurata_car_min < 5)
                kmod = Carray[cl_serv - 1, idurata_car_min];
            }
            catch (Exception e)
            {
                // A negative duration index passes the check above and fails on the array index.
                // The exception is reported in a message box and kmod stays 0.
                MessageBox.Show("errore 778");
            }

            return kmod;
        }

        // STRINGHE
        /// <summary>
        /// funzione che ritorna una stringa estratta da un double (x)
        /// con la eventuale forzatura della lunghezza del decimale (dec)
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="dec"></param>
        /// <returns></returns>
        public static string func_db_to_str(double x, int dec)
        {
            // Rounds first and then converts with the current culture, so the decimal separator
            // follows the machine settings and trailing zeros are dropped: 2.50 with dec 2 gives
            // 2.5.
            string v = Math.Round(x, dec).ToString();
            // Where the culture writes NaN as 'NaN', the letter a reveals it and the text becomes
            // 'err'.
            if (v.Contains("a"))
            {
                v = "err";
            }
            return v;
        }
        /// <summary>
        /// Fixed-decimal variant: the format shows exactly dec decimals. When the rounded integer
        /// text is longer than max_char, dec is first recomputed as that length minus dec.
        /// </summary>
        public static string func_db_to_str(double x, int dec, int max_char)
        {
            // Example: 123456.789 with dec 2 and max_char 4 gives '123457', which has 6
            // characters. Since 6 > 4, dec becomes 4 and the output is 123456.7890 in the
            // culture's format. The minus sign of a negative number counts as a character.
            double xm = Math.Round(x, 0);
            string vd = xm.ToString("0");
            int nc = vd.Length;
            if (nc > max_char)
            {
                dec = Math.Max(0, nc - dec);
            }

            // Builds a custom format such as '0.00' for dec 2, or '0' for dec 0, which forces
            // trailing zeros: 12.3 with dec 2 prints 12.30.
            string par = "0";
            if (dec > 0)
            {
                par += ".";
            }

            for (int i = 0; i < dec; i++)
            {
                par += "0";
            }

            string v = Math.Round(x, dec).ToString(par);


            return v;
        }
        /// <summary>
        /// funzione che ritorna il numero privato delle migliaia
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static int func_get_num_no_migliaia(int num)
        {
            // Values up to and including 1000, and any negative value, come back unchanged.
            if (num <= 1000)
            {
                return num;
            }
            // num / 1000 is integer division, so the rounding has nothing to round and the
            // thousands are removed exactly. For example, 12345 gives 12 and then 345, and 2000
            // gives 0.
            double residuo = num / 1000;
            residuo = num - Math.Round(residuo) * 1000;
            return (int)residuo;
        }
        /// <summary>
        /// Ritorna tru se un punto è stato reso intelligente tramite bulges
        /// </summary>
        /// <param name="ListPt"></param>
        /// <returns></returns>
        public static bool func_ListPt_has_bulge(List<double[]> ListPt)
        {
            // Reports whether any point carries more than four values. A null list, null points
            // and points of four or fewer values count as plain.
            if (ListPt == null)
            {
                return false;
            }

            foreach (double[] p in ListPt)
            {
                if (p == null)
                {
                    continue;
                }
                if (p.Length <= 4)
                {
                    continue;
                }
                return true;

            }
            return false;
        }
        /// <summary>
        /// Estrae dalla List<string[]> un double
        /// </summary>
        /// <param name="ExtraData"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static double extraData_get_value_db(List<string[]> ExtraData, string key)
        {
            // Returns the value of the first row whose trimmed first element equals key, converted
            // by func_converti_string_to_db. The key itself is not trimmed. A missing list or key
            // gives 0, which cannot be told apart from a stored 0.
            if (ExtraData == null)
            {
                return 0;
            }
            if (ExtraData.Count == 0)
            {
                return 0;
            }
            // Null rows and rows with fewer than two elements are skipped rather than ending the
            // search.
            foreach (string[] s in ExtraData)
            {
                if (s == null)
                {
                    continue;
                }
                if (s.Length < 2)
                {
                    continue;
                }
                if (s[0].Trim() != key)
                {
                    continue;
                }
                double v = func_converti_string_to_db(s[1]);
                return v;
            }
            return 0;
        }
        /// <summary>
        /// Estrae dalla List<string[]> un int
        /// </summary>
        /// <param name="ExtraData"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int extraData_get_value_int(List<string[]> ExtraData, string key)
        {
            // Same lookup as the double version, converting the first match with
            // func_converti_string_to_int.
            if (ExtraData == null)
            {
                return 0;
            }
            if (ExtraData.Count == 0)
            {
                return 0;
            }
            foreach (string[] s in ExtraData)
            {
                if (s == null)
                {
                    continue;
                }
                if (s.Length < 2)
                {
                    continue;
                }
                if (s[0].Trim() != key)
                {
                    continue;
                }
                int v = func_converti_string_to_int(s[1]);
                return v;
            }
            return 0;
        }
        /// <summary>
        /// Estrae dalla List<string[]> una stringa
        /// </summary>
        /// <param name="ExtraData"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string extraData_get_value_str(List<string[]> ExtraData, string key)
        {
            // Same lookup, returning the stored text untrimmed; no match gives an empty string.
            if (ExtraData == null)
            {
                return "";
            }
            if (ExtraData.Count == 0)
            {
                return "";
            }
            foreach (string[] s in ExtraData)
            {
                if (s == null)
                {
                    continue;
                }
                if (s.Length < 2)
                {
                    continue;
                }
                if (s[0].Trim() != key)
                {
                    continue;
                }

                return s[1];
            }
            return "";
        }
        /// <summary>
        /// Funzione che ritorna la conversione per metri lineari in mm lineari
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public static double func_get_um_dimension_converted(string from, string to)
        {
            // Returns how many 'to' units make one 'from' unit by expressing both as
            // millimetre-based factors: m to mm gives 1000, and cm to m gives 10 / 1000 = 0.01.
            // Each unit may be a ratio written with a slash, and both sides must have the same
            // number of parts.
            double v = 1;
            // An empty unit on either side means no conversion and gives factor 1.
            if (to == "")
            {
                return 1;
            }
            if (from == "")
            {
                return 1;
            }
            bool um_base = false;
            // A target of mm needs no second factor, because the source factor is already
            // expressed in millimetres.
            if (to == "mm" || to == "")
            {
                um_base = true;
                to = "mm";
            }
            // * è il doppio apice
            to = to.ToLower().Replace("\"", "/");
            // Both units are lowercased and a double quote is turned into a slash, so it splits
            // the unit in the same way.
            from = from.ToLower().Replace("\"", "/");

            string[] a_from = from.Split(new char[] { '/' });
            string[] a_to = to.Split(new char[] { '/' });
            // incompatibili
            if (a_from.Length != a_to.Length)
            {
                // A plain unit against a ratio cannot be converted, so the factor falls back to 1
                // instead of failing.
                return 1;
            }

            double db_fromnum = func_convert_dim_to_mm(a_from[0]);
            double db_fromden = 1;

            if (a_from.Length > 1)
            {
                db_fromden = func_convert_dim_to_mm(a_from[1]);
            }

            // The source factor is the numerator factor over the denominator factor, so 'm/cm'
            // gives 1000 / 10 = 100.
            double vvvv = db_fromnum / db_fromden;
            if (um_base)
            {
                return vvvv;
            }

            double db_tonum = func_convert_dim_to_mm(a_to[0]);
            double db_toden = 1;


            if (a_to.Length > 1)
            {
                db_toden = func_convert_dim_to_mm(a_to[1]);
            }

            double vvvvd = db_tonum / db_toden;

            // Example cm to m: source 10, target 1000, result 0.01. A zero target factor yields 0
            // instead of an infinite value.
            v = vvvv / vvvvd;
            if (vvvvd == 0)
            {
                v = 0;
            }



            return v;
        }
        /// <summary>
        /// Funzione ritorna il fattore di conversione in mm delle unità di misura
        /// </summary>
        public static double func_convert_dim_to_mm(string dim)
        {
            // Gives the size of one unit in millimetres, raised to the unit's power for area and
            // volume names: cmq 100, mq 10^6, cmc 1000 and mc 10^9.
            double dvv = 1;
            dim = dim.ToLower().Trim();

            // casi semplici
            if (dim == "cm") { return 10; }
            if (dim == "m") { return 1000; }
            if (dim == "mm") { return 1; }
            if (dim == "km")
            {
                return Math.Pow(10, 6);
            }
            if (dim == "cmq")
            {
                return 100;
            }
            if (dim == "mq")
            {
                return Math.Pow(1000, 2);
            }
            if (dim == "cmc")
            {
                return Math.Pow(10, 3);
            }
            if (dim == "mc")
            {
                return Math.Pow(1000, 3);
            }

            // Other names are read as a base length followed by an exponent. A leading mm gives
            // base 1, and anything else gives base 1000. The base's letters are removed everywhere
            // in the name, leaving the exponent text.
            dvv = 1;
            string ta = "";

            if (dim.StartsWith("mm"))
            {
                dvv = 1;
                ta = dim.Replace("mm", "");
            }
            else
            {
                dvv = 1000;
                ta = dim.Replace("m", "");
            }

            // The cm test comes after the m branch and overrides its result, because a cm name
            // also contains m.
            if (dim.StartsWith("cm"))
            {
                dvv = 10;
                ta = dim.Replace("cm", "");
            }
            // Example 'cm3': base 10 and exponent text '3', so the factor is 10 raised to the
            // parsed exponent.
            dvv = Math.Pow(dvv, func_converti_string_to_db(ta));
            return dvv;
        }

        /// <summary>
        /// La funzione riceve una stringa contenente un numero scritto nel formato fortran/latex/... e lo converte in un float è un numero in stringa nel formato ##,##e+##
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static double func_converti_stringE_to_db(string str)
        {
            // Parses numbers written with an exponent letter, such as 1,5e-03. Mantissa and
            // exponent are parsed separately and combined as mantissa × 10^(sign·exponent). An
            // empty string gives 0.
            if (str == "") { return 0; }
            str = str.ToLower();
            // Lowercasing first lets 'E' split as well; any part after a second e is ignored.
            string[] arstr = str.Split(new char[] { 'e' });
            NumberFormatInfo nfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;

            double v = 0;
            double vE = 0;
            int pm = 1;
            // The exponent sign comes from its first character, and no sign means positive.
            if (arstr.Length > 1)
            {
                if (arstr[1].StartsWith("-"))
                {
                    pm = -1;
                }
                if (arstr[1].StartsWith("+"))
                {
                    pm = 1;
                }
            }


            // Without an exponent, the current-culture conversion only acts as a gate: if it
            // throws, v stays 0; otherwise its value is replaced by func_converti_string_to_db.
            if (arstr.Length == 1)
            {
                try
                {
                    string x = arstr[0].Replace(".", ",");
                    v = System.Convert.ToDouble(x.Replace(",", nfi.NumberDecimalSeparator), nfi);
                    v = func_converti_string_to_db(arstr[0]);
                }
                catch
                {
                }
            }

            else
            {
                try
                {
                    // Removes signs and up to ten leading zeros from the exponent. Setting j to
                    // 100 ends the loop at the first non-zero character.
                    string sexp = arstr[1].Replace("-", "");
                    sexp = sexp.Replace("+", "");
                    for (int j = 0; j < 10; j++)
                    {
                        if (sexp.StartsWith("0"))
                        {
                            sexp = sexp.Substring(1, sexp.Length - 1);
                        }
                        else
                        {
                            j = 100;
                        }
                    }

                    v = System.Convert.ToDouble(arstr[0].Replace(",", Virgoladecimale)
                        .Replace(".", Virgoladecimale), nfi);
                    vE = System.Convert.ToDouble(sexp.Replace(",", nfi.NumberDecimalSeparator)
                        .Replace(".", Virgoladecimale), nfi);
                    v = func_converti_string_to_db(arstr[0]);
                    // Example '2.5e+02': the exponent text '02' becomes '2' and pm is 1, so v is
                    // the parsed mantissa times 10^2.
                    v *= Math.Pow(10, pm * vE);

                }
                catch
                {

                }

            }
            return v;
        }
        /// <summary>
        /// Estrae dalla List<string[]> una stringa concatenando tutto con tipo = tipo
        /// se narr < 0 vengono concatenati tutti i valori in caso contrario solo quello specificato
        /// </summary>
        /// <param name="ExtraData"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string string_get_from_List(List<string[]> ListMsg, int narr, string tipo)
        {
            // Concatenates row elements, each followed by a newline. A non-empty tipo keeps only
            // rows whose trimmed first element equals it and leaves that element out. A narr of 0
            // or more keeps only the element at that index. Example row {W, a, b}: tipo W with
            // narr −1 gives a and b on separate lines, narr 2 gives b alone, and narr 0 gives
            // nothing because index 0 is the skipped type.
            string ret = "";
            if (ListMsg == null)
            {
                return ret;
            }
            if (ListMsg.Count == 0)
            {
                return ret;
            }
            foreach (string[] s in ListMsg)
            {
                if (s == null)
                {
                    continue;
                }
                if (s.Length == 0)
                {
                    continue;
                }
                if (tipo != "" && s[0].Trim() != tipo)
                {
                    continue;
                }


                for (int j = 0; j < s.Length; j++)
                {
                    if (tipo != "" && j == 0)
                    {
                        continue;
                    }
                    if (narr >= 0 && j != narr)
                    {
                        continue;
                    }

                    ret += s[j] + "\n";

                }
            }
            return ret;
        }
        #region menu "carichi"
        // estrae "blocchi di carichi" dal file
        public static clCarico carico_from_file(string filename, int index, int tipo)
        {
            // Walks the file line by line. With tipo 1, a line reading exactly carichi_combinati[
            // makes the inner loop consume lines up to the closing ] or the end of the file. A
            // missing file returns at once, and exceptions are swallowed before v is returned.
            clCarico v = null;
            try
            {
                if (!File.Exists(filename))
                {
                    return v;
                }

                using (StreamReader sr = new StreamReader(filename))
                {
                    string fuori = "";
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        fuori = line;
                        if (fuori.Trim() == "") { continue; }
                        if (fuori == "carichi[")
                        {
                        }
                        if (fuori == "carichi_combinati[" && tipo == 1)
                        {
                            // salto
                            while (true)
                            {
                                fuori = sr.ReadLine();
                                if (fuori == null) { break; }
                                if (fuori.Trim() == "") { continue; }
                                if (fuori.Trim() == "]") { break; }
                            }
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception e)
            {

            }
            return v;
        }

        /// <summary>
        /// Estrae un "blocco carico" dal file
        ///  i parametri da associare sono nella classe carico
        /// </summary>
        public static Dictionary<string, string> carico_data_from_file(string filename, int numero, int tipo)
        {
            // Returns the key/value pairs of one combined load block. The result is null when the
            // file is missing, when tipo is not 1 or when the block is not found; exceptions are
            // swallowed and whatever v holds is returned. Layout: a carichi_combinati[ line opens
            // a section closed by ]. Inside it, [carico:N opens block N and ]fc closes it, and
            // each line in between is key:value.
            Dictionary<string, string> v = null;
            try
            {
                if (!File.Exists(filename))
                {
                    return v;
                }

                using (StreamReader sr = new StreamReader(filename))
                {
                    string fuori = "";
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        fuori = line;
                        if (fuori.Trim() == "") { continue; }

                        if (fuori == "carichi[")
                        {
                        }
                        
                        if (fuori == "carichi_combinati[" && tipo == 1)
                        {
                            // salto
                            while (true)
                            {
                                // Lines inside the section are trimmed before comparing, so
                                // indentation is allowed. The section header itself must match
                                // with no surrounding spaces.
                                fuori = sr.ReadLine().Trim();
                                if (fuori == null) { break; }
                                if (fuori == "") { continue; }
                                if (fuori == "]") { break; }
                                // The block number must match as written, so numero 3 matches
                                // [carico:3 but not [carico:03.
                                if (fuori == "[carico:" + numero.ToString() )
                                {
                                    v = new Dictionary<string, string>();
                                    while (true)
                                    {
                                        fuori = sr.ReadLine().Trim();
                                        if (fuori == null) { break; }
                                        if (fuori == "") { continue; }
                                        if (fuori == "]fc") { break; }
                                        // Only the first colon separates key from value, and later
                                        // pieces are joined back: 'ora:12:30' stores key 'ora'
                                        // with value '12:30'. Lines without a colon are ignored,
                                        // and a repeated key keeps its last value.
                                        string[] s = fuori.Split(new char[] { ':' });
                                        if (s.Length >= 2)
                                        {
                                            string db = s[1];
                                            if (s.Length > 2)
                                            {
                                                for (int h = 2; h < s.Length; h++)
                                                {
                                                    db += ":" + s[h];
                                                }
                                            }
                                            v[s[0]] = db;
                                        }
                                    }
                                    
                                }
                                // The first matching block ends both loops, so later blocks with
                                // the same number are never read.
                                if (v != null)
                                {
                                    break;
                                }
                                
                            }
                        }
                        if (v != null)
                        {
                            break;
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception e)
            {

            }
            return v;
        }
        #endregion

        #region menu "travi edificio"
        /// <summary>
        /// Returns an empty string on each path. The solaio passed by reference is only read, never
        /// replaced.
        /// </summary>
        public static string verifica_solaio_xlam(ref clSolaioLegno solaio)
        {
            if (solaio == null) { return ""; }
            if (solaio.xlam == null) { return ""; }
            // senza xlam non si può verificare nulla
            return "";
        }

        #endregion
        #region menu "travi in legno"

        /// <summary>
        /// Result codes: '0' for a null beam, '-1' when fileout is named but missing, and '-2' when
        /// fileinput is missing. Otherwise the result is an empty string, also after an exception
        /// has been reported in a message box. An empty fileout is accepted.
        /// </summary>
        public static string verifica_trave_solaio_da_file(ref clTrave trave,
             string fileout, string fileinput, int tratto, int num_nodo_import)
        {



            // This reads a fixed scratch file in the temp folder. The file is read when present
            // and deleted afterwards.
            string infilepath = Path.Combine(frmMain.DirTmp, "tmpVerTravedata.dat");

            try
            {

                if (trave == null)
                {
                    return "0";
                }
                if (!File.Exists(fileout) && fileout != "")
                {
                    return "-1";
                }
                if (!File.Exists(fileinput))
                {
                    return "-2";
                }
                // The scratch file is read to its end inside the using block, so the reader is
                // closed before File.Delete. Deleting a file that is still open for reading would
                // throw on Windows.
                if (File.Exists(infilepath))
                {
                    using (StreamReader sr = new StreamReader(infilepath))
                    {

                        while (true)
                        {
                            string dv = sr.ReadLine();
                            if (dv == null) { break; }
                        }
                    }
                    File.Delete(infilepath);
                }


            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile effettuare la verifica della trave:\n\n" + e.Message,
                         "verifica trave", MessageBoxButtons.OK, MessageBoxIcon.Hand);



            }

            return "";
        }

        /// <summary>
        /// estrae uno schema di carico da file
        /// se numero < 0 estrae il primo di qualsiasi tipo
        /// </summary>
        public static clSchemaCarico schemacarico_from_file(string filename, int numero, int tipo, int num_bar)
        {
            // Reads one load scheme. With tipo 0 it searches a BAR_LOADS:[ section of lines such
            // as bar:N;case=M;key=value. With tipo 1 it searches a schemacarichi_combinati[
            // section of schemacarico:N blocks that are closed by ]sc and hold key:value lines.
            // The result is null when nothing matches, when the file is missing, or when parsing
            // fails before a scheme is created.
            clSchemaCarico v = null;
            string fuori = "";
            try
            {
                if (!File.Exists(filename))
                {
                    return v;
                }

                using (StreamReader sr = new StreamReader(filename))
                {
                    while (true)
                    {
                        fuori = sr.ReadLine();
                        if (fuori == null) { break; }
                        if (fuori.Trim() == "") { continue; }

                        if (fuori == "BAR_LOADS:[" && tipo == 0)
                        {
                            while (true)
                            {
                                string ln = sr.ReadLine().Trim();
                                if (ln == null) { break; }
                                if (ln == "") { continue; }
                                if (ln == "]") { break; }
                                if (ln.StartsWith("bar:"))
                                {
                                    string[] sar = ln.Split(new char[] { ';' });

                                    // The bar filter compares text: num_bar 7 matches 'bar:7' but
                                    // not 'bar:07'.
                                    fuori = sar[0].Replace("bar:", "").Trim();

                                    #region filtri bar case e default
                                    // num_bar and numero act as filters only when positive. Zero
                                    // or negative accepts any bar or case, so the first bar line
                                    // of the section is taken.
                                    if (num_bar > 0)
                                    {
                                        if (num_bar.ToString() != fuori) { continue; }
                                    }
                                    // The case field is expected in second position. A bar line
                                    // without a semicolon throws here, and the swallowed exception
                                    // ends the search.
                                    fuori = sar[1].Replace("case=", "").Trim();
                                    if (numero > 0)
                                    {
                                        if (numero.ToString() != fuori) { continue; }
                                    }
                                    #endregion


                                    v = new clSchemaCarico();
                                    v.numero = func_converti_string_to_int(
                                        sar[1].Replace("case=", "").Trim());

                                    // sr_ind stays 1 unless the first sr= field holds a value
                                    // without the letter g, which sets it to 0: sr=G keeps 1 and
                                    // sr=L gives 0.
                                    int sr_ind = 1;
                                    for (int i = 2; i < sar.Length; i++)
                                    {
                                        if (sar[i].StartsWith("sr="))
                                        {
                                            fuori = sar[i].Replace("sr=", "").ToLower();
                                            if (fuori.Contains("g"))
                                            {
                                                break;
                                            }
                                            sr_ind = 0;
                                            break;
                                        }
                                    }
                                    // descr sets the description. A non-zero qx, qy or qz value is
                                    // passed to add_q for that axis with the sr_ind above, and
                                    // zero values add nothing. Other keys are ignored.
                                    for (int i = 2; i < sar.Length; i++)
                                    {
                                        string[] s = sar[i].Split(new char[] { '=' });
                                        if (s.Length >= 2)
                                        {
                                            if (s[0] == "descr")
                                            {
                                                v.descrizione = s[1];
                                            }
                                            if (s[0] == "qx" || s[0] == "qy" || s[0] == "qz")
                                            {
                                                double db = func_converti_string_to_db(s[1]);
                                                if (db != 0)
                                                {
                                                    if (s[0] == "qy")
                                                    {
                                                        v.add_q("y", sr_ind,
                                                            0, db, 0, db,
                                                            0, null);

                                                    }
                                                    if (s[0] == "qx")
                                                    {
                                                        v.add_q("x", sr_ind,
                                                            0, db, 0, db,
                                                            0, null);

                                                    }
                                                    if (s[0] == "qz")
                                                    {
                                                        v.add_q("z", sr_ind,
                                                            0, db, 0, db,
                                                            0, null);

                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // v is always set by this point, so the first bar line passing
                                    // both filters ends the search.
                                    if (v != null)
                                    {
                                        break;
                                    }

                                }
                            }
                        }
                        // Combined schemes pass each q line's raw text as the last add_q argument
                        // instead of a parsed number.
                        if (fuori == "schemacarichi_combinati[" && tipo == 1)
                        {
                            while (true)
                            {
                                string ln = sr.ReadLine().Trim();
                                if (ln == null) { break; }
                                if (ln == "") { continue; }
                                if (ln == "]") { break; }
                                // Here numero must match the header text exactly; unlike the bar
                                // section, zero or negative values do not accept any block.
                                if (ln == "schemacarico:" + numero.ToString())
                                {
                                    v = new clSchemaCarico();
                                    v.numero = func_converti_string_to_int(ln.Replace("schemacarico:", ""));
                                    while (true)
                                    {
                                        string lns = sr.ReadLine().Trim();
                                        if (lns == null) { break; }
                                        if (lns == "") { continue; }
                                        if (lns == "]sc") { break; }
                                        string[] s = lns.Split(new char[] { ':' });
                                        if (s.Length >= 2)
                                        {
                                            if (s[0] == "descrizione")
                                            {
                                                v.descrizione = s[1];
                                            }
                                            if (s[0] == "qy")
                                            {
                                                v.add_q("y", 0, 0, 0, 0, 0, 0, s[1]);
                                            }
                                            if (s[0] == "qx")
                                            {
                                                v.add_q("x", 0, 0, 0, 0, 0, 0, s[1]);
                                            }
                                            if (s[0] == "qz")
                                            {
                                                v.add_q("z", 0, 0, 0, 0, 0, 0, s[1]);
                                            }
                                        }
                                    }
                                }
                                if (v != null)
                                {
                                    break;
                                }
                            }
                        }
                        // The outer loop stops at the first scheme built in either section.
                        if (v != null)
                        {
                            break;
                        }
                    }

                    sr.Close();
                }
            }
            catch (Exception e)
            {

            }




            return v;
        }
        //funzioni di test
        public static clCombinazioneCarico combinazione_fuoco(ref List<clCondizioneCarico> Condizioni)
        {
            // Builds combination 101 whose coefficients are the psi2 values of the conditions in
            // list order: psi2 values 1, 0.3 and 0 give coefficients 1, 0.3 and 0. A null list
            // returns null.
            clCombinazioneCarico v = new clCombinazioneCarico();
            if (Condizioni == null) { return null; }
            v.numero = 101;
            int ncond = Condizioni.Count;
            v.coeff_comb = new double[ncond];
            v.descrizione = "verifica fuoco";
            for (int i = 0; i < ncond; i++)
            {
                v.coeff_comb[i] = Condizioni[i].psi2;
            }

            return v;
        }

        #endregion


        #region greaca
        /// <summary>
        /// toglie gli 0 a sinistra
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string string_strip_0_in(string str)
        {
            // Removes at most 20 leading zeros and turns an all-zero or empty string into '0':
            // '000450' gives '450' and '0000' gives '0'.
            string v = str;
            for (int i = 0; i < 20; i++)
            {
                if (!v.StartsWith("0"))
                {
                    break;
                }
                v = v.Substring(1, v.Length - 1);
            }
            if(v=="") { v = "0"; }
            return v;
        }
        /// <summary>
        /// Ordina i sotto array double in una List<> in base al indice indicato
        /// asc= true => ordine crescente
        /// </summary>
        /// <param name="ListArrdb"></param>
        /// <param name="index"></param>
        public static void func_ordina_List_array_double(List<double[]> ListArrdb, int index, bool asc)
        {
            // Sorts the list in place by the element at index. A list with fewer than two rows is
            // left as it is.
            if (ListArrdb == null)
            {
                return;
            }
            if (ListArrdb.Count < 2)
            {
                return;
            }
            // If any row is too short for index, the whole list is left unsorted instead of
            // failing inside the comparer.
            foreach (double[] d in ListArrdb)
            {
                if (d.Length <= index)
                {
                    return;
                }
            }
            // List.Sort is not stable, so rows with equal keys may swap. Descending order is made
            // by reversing the ascending result, which reverses ties as well.
            ListArrdb.Sort(delegate(double[] f1, double[] f2)
            {
                return Comparer<double>.Default.Compare(f1[index], f2[index]);
            });
            if (!asc)
            {
                ListArrdb.Reverse();
            }
        }
        /// <summary>
        /// Ordina i sotto array double in una List<> in base al indice indicato
        /// asc= true => ordine crescente
        /// </summary>
        /// <param name="ListArrdb"></param>
        /// <param name="index"></param>
        public static void func_ordina_List_array_string(List<string[]> ListArrString, int index, bool asc)
        {
            // Same in-place sort for string rows. Comparer<string>.Default compares with the
            // current culture, so numeric text sorts as text and '10' comes before '9'.
            if (ListArrString == null)
            {
                return;
            }
            if (ListArrString.Count < 2)
            {
                return;
            }
            foreach (string[] s in ListArrString)
            {
                if (s.Length <= index)
                {
                    return;
                }
            }
            ListArrString.Sort(delegate(string[] f1, string[] f2)
            {
                return Comparer<string>.Default.Compare(f1[index], f2[index]);
            });
            if (!asc)
            {
                ListArrString.Reverse();
            }
        }
        public static void array_ordina_double_2D(double[,] Arrdb, int index, bool asc)
        {
        }
        /// <summary>
        /// Ordina i sotto array double in una List<> in base al indice indicato
        /// asc= true => ordine crescente
        /// </summary>
        /// <param name="ListArrdb"></param>
        /// <param name="index"></param>
        public static void func_ordina_List_double(List<double> ListArrdb, bool asc)
        {
            // In-place sort of plain doubles; descending order is the reversed ascending order.
            if (ListArrdb == null)
            {
                return;
            }
            if (ListArrdb.Count < 2)
            {
                return;
            }
            ListArrdb.Sort(delegate(double f1, double f2)
            {
                return Comparer<double>.Default.Compare(f1, f2);
            });
            if (!asc)
            {
                ListArrdb.Reverse();
            }
        }
        /// <summary>
        /// Ordina i sotto array double in una List<> in base al indice indicato
        /// asc= true => ordine crescente
        /// </summary>
        /// <param name="ListArrdb"></param>
        /// <param name="index"></param>
        public static List<double[]> func_ordina_List_double(List<double[]> ListArrdb, int index, bool asc)
        {
            // Unlike the in-place sorts, this overload returns a new list. Null rows and rows too
            // short for index are dropped, and OrderBy keeps equal keys in input order before any
            // reversal. A null list, or one with fewer than two rows, is returned as the same
            // instance without filtering, so callers must use the return value.
            if (ListArrdb == null)
            {
                return ListArrdb;
            }
            if (ListArrdb.Count < 2)
            {
                return ListArrdb;
            }

            List<double[]> Lx = new List<double[]>();
            foreach (double[] d in ListArrdb)
            {

                // Example with index 1: the rows [3], [1, 2] and null leave only [1, 2].
                if (d == null || d.Length <= index)
                {
                    continue;
                }
                Lx.Add(d);
            }
            Lx = Lx.OrderBy(f => f[index]).ToList();
            if (!asc)
            {
                Lx.Reverse();
            }
            return Lx;
        }
        /// <summary>
        /// Ordina i sotto array double in una List<> in base al indice indicato
        /// asc= true => ordine crescente
        /// </summary>
        /// <param name="ListArrdb"></param>
        /// <param name="index"></param>
        public static void func_ordina_List_int(List<int> List, bool asc)
        {
            // In-place sort of integers, reversed afterwards for descending order.
            if (List == null)
            {
                return;
            }
            if (List.Count < 2)
            {
                return;
            }
            List.Sort(delegate(int f1, int f2)
            {
                return Comparer<int>.Default.Compare(f1, f2);
            });
            if (!asc)
            {
                List.Reverse();
            }
        }



        /// <summary>
        /// Ordina i numeri (e subnumeri) delle unioni
        /// </summary>
        /// <param name="unioniList"></param>
        /// <param name="order_by"></param>
        /// <param name="order_asc"></param>
        public static void unioni_sort_by(List<clUnione> unioniList, string order_by = "", string order_asc = "")
        {
            //ordina per numero
            unioniList.Sort(delegate(clUnione f1, clUnione f2)
            {
                // Unions are ordered by numero alone. Only order_asc 'desc' reverses the order;
                // any other value, including empty, keeps ascending order.
                return Comparer<int>.Default.Compare(f1.numero, f2.numero);
            });
            if (order_asc == "desc")
            {
                unioniList.Reverse();
            }
        }
        /// <summary>
        /// Ordina i carichi per posizione crescente
        /// </summary>
        /// <param name="List"></param>
        public static void carichi_sort_by_xpos(List<clCarico> List)
        {
            // Sorts in place by xpos_abs in ascending order; equal positions may swap because
            // List.Sort is not stable.
            List.Sort(delegate(clCarico f1, clCarico f2)
            {
                return Comparer<double>.Default.Compare(f1.xpos_abs, f2.xpos_abs);
            });
        }
        /// <summary>
        /// Ordina le maschiature nell'ordine di inserimento
        /// </summary>
        /// <param name="Maschiature"></param>
        public static void loghouse_ordina_maschiature(List<double[]> Maschiature)
        {
            // Entries whose first value is negative are mapped to 10^8, so they sort after
            // positions below that value. Afterwards they are written back as −1, whatever their
            // original negative value was. Example: first values −5, 30 and 10 end as 10, 30 and
            // −1.
            double grande = Math.Pow(10, 8);
            foreach (double[] d in Maschiature)
            {
                if (d[0] < 0)
                {
                    d[0] = grande;
                }
            }
            func_ordina_List_array_double(Maschiature, 0, true);

            foreach (double[] d in Maschiature)
            {
                if (d[0] == grande)
                {
                    d[0] = -1;
                }
            }
        }

        #endregion

        #region gestione numeri
        /// <summary>
        /// Ritorna solo 0 o l
        /// </summary>

        public static int func_number_get_0_1(int num)
        {
            // Any non-zero value, negative included, becomes 1.
            if (num == 0)
            {
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// Ritorna solo 0 o l
        /// </summary>

        public static int func_number_inverti_0_1(int num)
        {
            // Zero becomes 1, and any other value becomes 0.
            if (num == 0)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Ritorna solo 0 o 1
        /// </summary>
        public static double func_db_inverti_0_1(double num)
        {
            // Uses an exact comparison with zero: 0 and −0.0 give 1, while a tiny value such as
            // 1e-12 gives 0.
            if (num == 0)
            {
                return 1;
            }
            return 0;
        }


        /// <summary>
        /// Funzione ritorn true se il numero è dispari
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static int func_is_dispari(int num)
        {
            // Returns 1 for odd and 0 for even numbers; 0 and ±1 are answered directly.
            if (num == 0) { return 0; }
            if (Math.Abs(num) == 1) { return 1; }
            // toglie il segno
            int v = 0;

            try
            {
                // The absolute value is taken through the string form. Then div = floor(n / 2),
                // and n − 2·div is the remainder. For example, 7 gives div 3 and remainder 1, so
                // 1; −8 gives div 4 and remainder 0, so 0.
                double num1 = Math.Abs(func_converti_string_to_db(num.ToString()));
                v = 0; //pari
                double div = Math.Floor(num1 / 2);
                // ritorna zero se il numero è pari
                if (num1 - 2 * div > 0)
                {
                    v = 1;// dispari
                }
                if (div == 0) { v = 0; }

                return v;
            }
            catch (Exception e)
            {
                MessageBox.Show("Errore pd5869 : " + e.Message);

            }
            return v;
        }
        #endregion kf
        /// <summary>
        /// Tratta il testo di input per il separatore decimale in base al paese definito nel PC cliente
        /// se in input passa un valore con la virgola reimposta il virgola
        /// else
        /// reimposta o lascia il punto
        /// </summary>
        /// <param name="instr"></param>
        /// <returns></returns>
        public static string kf_format_str_number(string instr)
        {

            // Normalises a number string to Virgoladecimale in two steps. Every dot and comma
            // first becomes that separator; then all separators but the last are removed, so only
            // the last one marks decimals. Example with ',': '1.234,56' becomes '1,234,56' and
            // then '1234,56'. With '.', '1,234.5' becomes '1234.5'.
            string vv = instr;
            vv = vv.Replace(".", Virgoladecimale);
            vv = vv.Replace(",", Virgoladecimale);
            // vp is the separator as a char; any value of Virgoladecimale other than ',' splits on
            // '.'.
            char vp = (char)'.';
            if (Virgoladecimale == ",")
            {
                vp = (char)',';
            }
            if (vv.Split(new char[] { vp }).Length > 1)
            {
                string[] vr = vv.Split(new char[] { vp });
                string vvv = vr[0];
                try
                {
                    for (int i = 1; i < vr.Length; i++)
                    {
                        // The separator is put back only before the last part, which removes the
                        // thousands separators.
                        if (i == vr.Length - 1)
                        {
                            vvv += Virgoladecimale;
                        }
                        vvv += vr[i];
                    }
                }
                catch
                {
                }
                vv = vvv;
            }


            return vv;
        }


    }
}
