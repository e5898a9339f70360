/*
 * Computes a punching shear check for a column area in a slab and serializes the check's settings
 * as a "tag:value|" string. verifica takes the design load in kN and a clMateriale. It combines
 * the effective depth from d(), the perimeters u0 and u1 and the factor beta, all selected by
 * posizione, and fills the two status ratios. save_data and read_data carry the bar sizes,
 * spacings, cover, position, shape, flag, axial values and description, so the owner stores these
 * fields through them.
 */
using System;
using static System.Math;
using System.Linq;


namespace ixraVel
{
    public class clverifica_punzonamento
    {
        public int numero = 1;
        public string descrizione = "verifica a punzonamento";
        public int esiste = -1;
        private double c1, c2;
        private double coprif = 20; //in mm
        private double arm_fi_y = 8; // in mm
        private double arm_fi_z = 8; // in mm
        private double h;
        private int posizione;
        private int forma_punzonante;
        public double arm_passo_y;
        public double arm_passo_z;
        public double status_idoneita_geometrica = -1;
        public double status_verifica_no_armature = -1;
        private double vRdmax;
        double Ned_y, Ned_z;




        /// <summary>
        /// Perimeter at the loaded area by posizione: 0 gives 2(c1+c2), and 1 and 2 are capped at
        /// 3d. Other values give 0, which makes verifica return 0 early. Example: c1 300 and c2 400
        /// at position 0 give 1400.
        /// </summary>
        private double u0()
        {
            if (posizione == 0)
            {
                return 2 * (c1 + c2);
            }
            else if (posizione == 1)
            {
                return Math.Min(3 * d(), c2 + 2 * c1);
            }
            else if (posizione == 2)
            {
                return Math.Min(3 * d(), c2 + c1);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Perimeter at distance 2d: position 0 adds 4*pi*d. Example: c1 300, c2 400 and d 222 give
        /// 1400 + 2789.7, about 4189.7.
        /// </summary>
        private double u1()
        {
            double a = Math.PI * d();
            if (posizione == 0)
            {
                return 2 * (c1 + c2) + 4 * a;
            }
            else if (posizione == 1)
            {
                return c2 + 2 * c1 + 2 * a;
            }
            else if (posizione == 2)
            {
                return c2 + c1 + a;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Effective depth to the y bars is h minus cover minus half the y bar, never below 0.
        /// Example: 250 - 20 - 4 = 226.
        /// </summary>
        private double dy()
        {
            double a = h - coprif - arm_fi_y / 2.0;
            return Math.Max(0, a);
        }
        /// <summary>
        /// The z depth also subtracts the whole y bar diameter; with the same numbers, 250 - 20 - 8
        /// - 4 = 218, so d() is 222.
        /// </summary>
        private double dz()
        {
            double a = h - coprif - arm_fi_y - arm_fi_z / 2.0;
            return Math.Max(0, a);
        }
        private double d()
        {
            return (dy() + dz()) / 2.0;
        }
        /// <summary>
        /// Position 1 gives 1.4, position 2 gives 1.5, and any other position gives 1.15.
        /// </summary>
        private double beta()
        {
            if (posizione == 1)
            {
                return 1.4;
            }
            if (posizione == 2)
            {
                return 1.5;
            }
            return 1.15;
        }
        /// <summary>
        /// Example: fck 25 gives 0.6 * 0.9 = 0.54, and any fck above 250 gives 0.
        /// </summary>
        private double v(double fck)
        {
            if (fck > 250)
            {
                return 0;
            }
            return 0.6 * (1 - fck / 250);
        }
        /// <summary>
        /// Returns status_verifica_no_armature, or 0 when the perimeter or the first ratio is zero.
        /// The load in kN is multiplied by 1000 and divided by a perimeter times depth in mm, so
        /// the stress is in N/mm2.
        /// </summary>
        public double verifica(double Ved_kN, clMateriale calcestruzzo)
        {
            status_idoneita_geometrica = 0;

            double fck = calcestruzzo.fk;

            double beta1 = beta();
            double u = u0();
            double d1 = d();
            double fd = calcestruzzo.fd;
            double v1 = v(fck);

            double VRd1 = beta1 * 1000 * Ved_kN / (u * d1);
            // Double division by zero above does not throw, so this guard can still return 0 after
            // it.
            if (u * d1 <= 0)
            {
                return 0;
            }

            vRdmax = 0.5 * v1 * fd;

            // Capacity over stress at u0. Example: v 0.54 and fd 14.17 give a vRdmax of about
            // 3.83.
            status_idoneita_geometrica = vRdmax / VRd1;
            if (status_idoneita_geometrica == 0)
            {
                status_verifica_no_armature = 0;
                return 0;
            }

            double u1 = this.u1();
            double C_cls = 0.18 / calcestruzzo.gm;
            // Example: d 222 gives 1 + sqrt(0.9) = 1.949, and depths below 200 reach the cap of 2.
            double k = 1 + Math.Sqrt(200 / d1);
            if (d1 <= 0)
            {
                k = 0;
            }

            k = Math.Min(k, 2);
            // Each area is the spacing value times one bar's area, for example 5 * 50.27 = 251.3
            // for 8 mm bars.
            double Asw1 = arm_passo_y * Math.PI * arm_fi_y * arm_fi_y / 4;
            double Asw2 = arm_passo_z * Math.PI * arm_fi_z * arm_fi_z / 4;
            double ro1 = Asw1 / ((c1 + 6 * d1) * d1);
            double ro2 = Asw2 / ((c2 + 6 * d1) * d1);

            // The reinforcement ratio is never taken above 0.02.
            double ro = Math.Min(0.02, Sqrt(ro1 * ro2));

            double sigma_cpd = 0.1;

            double sigma_y = Ned_y / Asw1;
            double sigma_z = Ned_z / Asw2;
            double sigma_cpx = (sigma_y + sigma_z) / 2.0;


            double vRd2 = 0.035 * Math.Pow(k, 1.5) * Math.Pow(fck, 0.5);

            double VRd1_2 = beta1 * Ved_kN * 1000 / (u1 * d1);

            double _VRd1_ap1 = C_cls * k * Math.Pow(100.0 * ro * fck, 1.0 / 3.0) + sigma_cpd * sigma_cpx;
            double _VRd1_ap2 = vRd2 + sigma_cpd * sigma_cpx;

            // The larger of the two resistances is used, compared below with the stress at u1.
            double VRd1_2_min = Math.Max(_VRd1_ap1, _VRd1_ap2);

            if (u1 * d1 < 0)
            {
                return status_verifica_no_armature;
            }

            // Ratio of the higher of the two resistances to the stress at u1; 999 marks a demand
            // that is not positive.
            status_verifica_no_armature = VRd1_2_min / VRd1_2;
            if (VRd1_2 <= 0)
            {
                status_verifica_no_armature = 999;
            }

            return status_verifica_no_armature;
        }

        /// <summary>
        /// Values are rounded to 2 decimals. Text in descrizione containing ':' or '|' is cut at
        /// that character when read_data splits the string.
        /// </summary>
        public string save_data()
        {
            string s = "";
            s = s + "arm_fi_y:" + Round(this.arm_fi_y, 2).ToString() + "|";
            s = s + "arm_fi_z:" + Round(this.arm_fi_z, 2).ToString() + "|";
            s = s + "arm_passo_y:" + Round(this.arm_passo_y, 2).ToString() + "|";
            s = s + "arm_passo_z:" + Round(this.arm_passo_z, 2).ToString() + "|";
            s = s + "coprif:" + Round(this.coprif, 2).ToString() + "|";
            s = s + "posizione:" + posizione.ToString() + "|";
            s = s + "forma_punzonante:" + forma_punzonante.ToString() + "|";
            s = s + "esiste:" + esiste.ToString() + "|";
            s = s + "Ned_y:" + Round(this.Ned_y, 2).ToString() + "|";
            s = s + "Ned_z:" + Round(this.Ned_z, 2).ToString() + "|";
            s = s + "descrizione:" + descrizione + "|";
            return s;
        }
        /// <summary>
        /// Pieces without ':' and unknown tags are skipped, and fields whose tags are absent keep
        /// their values, so the tag order does not matter.
        /// </summary>
        public void read_data(string s)
        {
            string[] st1 = s.Split('|');

            string[] st;
            string tag;
            foreach (var s1 in st1)
            {
                st = s1.Split(':');
                if (st.Length >= 2)
                {
                    tag = st[0];
                    switch (tag)
                    {
                        case "arm_fi_y":
                            arm_fi_y = clFunctionsGen.func_converti_string_to_db(st[1]);
                            break;
                        case "arm_fi_z":
                            arm_fi_z = clFunctionsGen.func_converti_string_to_db(st[1]);
                            break;
                        case "arm_passo_y":
                            arm_passo_y = clFunctionsGen.func_converti_string_to_db(st[1]);
                            break;
                        case "arm_passo_z":
                            arm_passo_z = clFunctionsGen.func_converti_string_to_db(st[1]);
                            break;
                        case "coprif":
                            coprif = clFunctionsGen.func_converti_string_to_db(st[1]);
                            break;
                        case "posizione":
                            posizione = clFunctionsGen.func_converti_string_to_int(st[1]);
                            break;
                        case "forma_punzonante":
                            forma_punzonante = clFunctionsGen.func_converti_string_to_int(st[1]);
                            break;
                        case "esiste":
                            esiste = clFunctionsGen.func_converti_string_to_int(st[1]);
                            break;
                        case "Ned_y":
                            this.Ned_y = clFunctionsGen.func_converti_string_to_db(st[1]);
                            break;
                        case "Ned_z":
                            this.Ned_z = clFunctionsGen.func_converti_string_to_db(st[1]);
                            break;
                        case "descrizione":
                            descrizione = st[1];
                            break;
                    }
                }
            }
        }




    }
}
