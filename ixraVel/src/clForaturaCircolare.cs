/*
 * Models a circular drilling pattern as concentric rings of holes, one Data_fori row per ring, and
 * turns it into point coordinates. Rings come from add_corona, or from a rectangular grid through
 * imposta_raggiere_default_da_file. Update sorts the rings by radius and fills each row's derived
 * spacings and the minimums a1_min and a2_min; Get_Point_List runs it before placing holes.
 * xml_write and xml_read store each row as pipe-separated text.
 */
using System;
using System.Collections.Generic;
using System.Xml;
namespace ixraVel
{
    public class clForaturaCircolare
    {
        public int numero = 1;
        /// <summary>
        /// Row layout: radius, connector count, start angle, angular step, spacing along the ring,
        /// gap to the next smaller ring, gap to the next larger ring, and the smaller of those two
        /// gaps. Update recomputes indices 3 to 7.
        /// </summary>
        public List<double[]> Data_fori = new List<double[]>();
        public double a1_min=-1;
        public double a2_min=-1;
        public double[] Ing_max = new double[4];
        public clForaturaCircolare()
        {

        }
        /// <summary>
        /// Update runs before the row is added, so the new ring's derived values and the minimums
        /// stay stale until the next Update. A negative count or radius, or radius 0 with several
        /// connectors, adds nothing.
        /// </summary>
        public void add_corona(int num_conn, double radius, double alfa_in, double d)
        {
            Update();
            if (num_conn < 0) return;
            if (radius < 0) return;
            if ((radius == 0) && (num_conn > 1)) return;
            if (this.Data_fori == null) { this.Data_fori = new List<double[]>(); }
            double alfa_step = Math.PI * 2 / num_conn;// angolo gradiente delle raggiere
            // This stores arc length. Update replaces it with the chord 2·r·sin(step/2), so 4
            // connectors on r=100 give 157.08 here and 141.4 after Update.
            double a1 = (Math.PI * 2 * radius / num_conn);
            Data_fori.Add(new double[] {
                radius,//raggio
                num_conn,//numero elementi (connettori)
                alfa_in,//angolo di inizio
                alfa_step,
                a1,// a1
                0,// a2
                0,//a2_dx
                0
            });
        }

        public void Update()
        {
            Ordina_raggiere("");
            // 999 is a sentinel meaning no spacing was found. A single ring leaves a2_min at 999.
            a1_min = 999;
            a2_min = 999;
            for (int i = 0; i < Data_fori.Count; i++)
            {
                // Rows read from XML may be shorter than eight values. Copying them into a
                // zero-filled array of eight lets indices 3 to 7 be written below.
                if (Data_fori[i].GetLength(0) < 8)
                {
                    double[] s = new double[8];
                    for (int j = 0; j < Data_fori[i].Length; j++)
                    {
                        s[j] = Data_fori[i][j];
                    }
                    Data_fori[i] = new double[s.Length];
                    for (int j = 0; j < s.Length; j++)
                    {
                        Data_fori[i][j] = s[j];
                    }
                }

                int num_in_corona = (int)Data_fori[i][1];
                double radius = Data_fori[i][0];
                double alfa_interasse = Math.PI * 2 / num_in_corona;// angolo gradiente delle raggiere
                // This uses sin of half the step, giving the chord. For 6 on r=100 it gives
                // the chord of 100.
                double a1 = 2 * radius * Math.Sin(alfa_interasse / 2);//2*radius*sen(alfa/num)
                // A single centre hole or an empty ring has no spacing; without this a1 would be
                // 2r·sin(π) or NaN.
                if ((num_in_corona) * (radius) == 0) { alfa_interasse = 0; a1 = 0; }

                Data_fori[i][3] = alfa_interasse;
                Data_fori[i][4] = Math.Round(a1, 1);
                // The minimum uses the unrounded chord and is rounded to whole units after the
                // loop. A centre hole contributes 0, which makes a1_min 0.
                a1_min = Math.Min(a1_min, a1);

                // Because the list is sorted by increasing radius, a2 is the gap inward and a22
                // the gap outward, with 999 where there is no neighbour. For radii 50, 100 and
                // 180, the middle ring gets 50, 80 and 50, and a2_min ends at 50.
                double a2 = 999;
                if (i > 0)
                {
                    a2 = radius - Data_fori[i - 1][0];
                }
                Data_fori[i][5] = a2;

                double a22 = 999;
                if (i < Data_fori.Count - 1)
                {
                    a22 = Data_fori[i + 1][0] - radius;
                }
                Data_fori[i][6] = a22;

                double a20 = a2;
                if (a22 >= 0) { a20 = Math.Min(Math.Abs(a20), (a22)); }
                Data_fori[i][7] = a20;

                a2_min = Math.Min(a2_min, a20);
            }
            a1_min = Math.Round(a1_min, 0);
            a2_min = Math.Round(a2_min, 0);
        }


        /// <summary>
        /// Any mode but "decr", in any letter case, sorts by increasing radius, which is the order
        /// Update needs for its neighbour gaps. List.Sort is unstable, so rings of equal radius may
        /// swap places.
        /// </summary>
        public void Ordina_raggiere(string mode)
        {
            if (mode.ToLower() == "decr")
            {
                Data_fori.Sort((f1, f2) =>
                    System.Collections.Generic.Comparer<double>.Default.Compare(-f1[0], -f2[0]));
            }
            else
            {
                Data_fori.Sort((f1, f2) =>
                System.Collections.Generic.Comparer<double>.Default.Compare(f1[0], f2[0]));
            }
        }

        public double Rmax()
        {
            double res = 0;
            for (int i = 0; i < Data_fori.Count; i++)
            {
                res = Math.Max(res, Data_fori[i][0]);
            }
            return res;
        }

        /// <summary>
        /// num indexes the list in its current order, which is by radius after any Update. An index
        /// past the end returns false.
        /// </summary>
        public bool remove_corona(int num)
        {
            if (num >= Data_fori.Count) { return false; }
            Data_fori.RemoveAt(num);
            return true;
        }

        public int get_num_connettori_tot()
        {
            int numtot = 0;
            for (int j = 0; j < Data_fori.Count; j++)
            {
                if (Data_fori[j].GetLength(0) >= 5)
                {
                    numtot += ((int)Data_fori[j][1]);
                }
            }
            return numtot;
        }

        /// <summary>
        /// After Update, each ring's holes are spaced by 2π/n from its start angle plus alfa0,
        /// placed around the origin by geomPolar and shifted by P0. For 4 holes on radius 100 with
        /// zero start angles, the angles are 0, π/2, π and 3π/2. Points come ring by ring in order
        /// of increasing radius.
        /// </summary>
        public List<double[]> Get_Point_List(double[] P0, double alfa0)
        {
            List<double[]> L = new List<double[]>();
            double[] C;
            double raggio = 0;
            int n_fori = 0;
            double[] pt0 = new double[2];
            if (Data_fori == null) return L;
            Update();
            for (int i = 0; i < Data_fori.Count; i++)
            {
                if (Data_fori[i].GetLength(0) >= 5)
                {
                    n_fori = (int)Data_fori[i][1];
                    raggio = Data_fori[i][0];
                    double angolo1 = Data_fori[i][2] + alfa0;
                    double delta = Math.PI * 2 / n_fori;
                    for (int j = 0; j < n_fori; j++)
                    {
                        double angolo = angolo1 + j * delta;
                        C = clFunctionsGen.geomPolar(pt0, angolo, raggio);
                        if ((C != null) && (C.Length >= 2))
                        {
                            C[0] += P0[0];
                            C[1] += P0[1];
                            L.Add(C);
                        }
                    }
                }
            }
            return L;
        }

        /// <summary>
        /// Turns a grid of num_file rows by num_conn_fila columns into rings. The first radius is
        /// half the smaller grid size and each further ring is a2 smaller. With 3 rows, 4 columns,
        /// a1 100 and a2 80, the sizes are 300 and 160 and rmin is 80; 2 rings of 12 give radii 80
        /// and 0, and add_corona drops the ring at 0.
        /// </summary>
        public void imposta_raggiere_default_da_file(int num_raggiere, int num_file, int num_conn_fila, double a1, double a2, double d)
        {
            if (num_file == 0) return;
            double a1_x = (num_conn_fila - 1) * a1;
            double a1_y = (num_file - 1) * a2;
            if (a1_x == 0) a1_x = a1_y;
            if ((a1_x * a1_y) == 0) return;
            double rmin = Math.Min(a1_x, a1_y) / 2;
            this.Data_fori = new List<double[]>();

            if (rmin <= 0)
            {
                add_corona(1, 0, 0, d);
                return;
            }
            double angOrigine = 0;
            a1_x = 0;
            int num_conn_fila_2 = num_conn_fila;
            // When fewer rings than rows are requested, each ring takes the connectors of all the
            // rows.
            if (num_raggiere < num_file) { num_conn_fila_2 = num_conn_fila * num_file; }
            for (int i = 0; i < num_raggiere; i++)
            {

                a1_y = rmin - i * a2;
                if (a1_y < 0)
                {
                    return;
                }
                this.add_corona(num_conn_fila_2, a1_y, angOrigine, d);
            }
        }


        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode root = xDoc.CreateElement("ForaturaCircolare");
            ((XmlElement)root).SetAttribute("numero", numero.ToString());
            string str1 = "";
            XmlNode xndata = xDoc.CreateElement("Data_fori");
            root.AppendChild(xndata);
            foreach (double[] d in this.Data_fori)
            {
                XmlNode xndata2 = xDoc.CreateElement("data");
                xndata.AppendChild(xndata2);
                xndata2.InnerText = clFunctionsGen.Array_to_string(d, "double", "|", 1);
            }
            str1 = "";
            for (int i = 0; i < this.Ing_max.Length; i++)
            {
                str1 = str1 + Math.Round(this.Ing_max[i], 0).ToString() + "|";
            }
            ((XmlElement)root).SetAttribute("Ing_max", str1);
            return root;
        }
        /// <summary>
        /// Data_fori is replaced even when no Data_fori node exists. Entries without a '|', and
        /// rows for which Array_db_from_str returns null, are skipped. Rows keep their stored
        /// length until Update pads them.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            string str1 = "";
            int num = 0;
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + num.ToString() + "\n" + exc.Message);
                }
            }
            XmlNode xndata = xN.SelectSingleNode("Data_fori");
            this.Data_fori = new List<double[]>();
            if (xndata != null)
            {
                foreach (XmlNode xn in xndata.SelectNodes("data"))
                {
                    str1 = xn.InnerText.Trim();
                    if (!(str1.Contains("|"))) continue;
                    double[] d = clFunctionsGen.Array_db_from_str(str1, new char[] { '|' }, true);
                    if (d != null) this.Data_fori.Add(d);
                }
            }
        }
    }
}
