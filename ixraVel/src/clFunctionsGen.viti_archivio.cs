/*
 * Computes timber-screw quantities: reinforced-support data, screw properties from built-in tables
 * or from a parsed archive id, archive-file listings of diameters and lengths, axial withdrawal
 * resistance at tip and head, washer-bearing resistance, effective bearing length, the kc90 factor
 * and compression strength at an angle to the grain. The archive id "TYPE-dxL-(Lg n)" links the
 * archive functions. Viti_archivio_get_list builds ids from rows returned by
 * Viti_archivio_get_list_LdLg. Viti_archivio_imposta_vite splits an id back into d and L and hands
 * VG-prefixed types to vite_VGZS_imposta_dati. The withdrawal functions read screw fields those
 * setters fill, such as fax_espl, fheadk, vite_head_roak, dh and vite_gambo.
 */
using ixraVel;
using Microsoft.Win32;
using System.Data.OleDb;
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ixraVel
{
    partial class clFunctionsGen
    {

        //Calcola i dati necessari per il rinforzo
        //[0] = resistenza a compressione in appoggio sull'area efficace A2
        //[1] = resistenza a compressione in appoggio sull'area A1
        //[2] = resistenza a trazione fax viti (nef viti)
        //[3] = resistenza instabilità bejtka2003 (nef viti)
        //[4] = numero efficace viti
        //[5] = resistenza a trazione fax singola vite
        //[6] = resistenza instabilità bejtka2003 singola vite
        public static double[] rinforzo_appoggio_calcola_dati(ref clUnione unione,ref clConnettore vite, ref clTrave trave,double L1,double L2, double b,double alfa_fibre, double kc90 , int opt_msg = 0)
        {
            // Every early return below hands back this all-zero seven-element array, so a caller
            // sees zero resistances for invalid input rather than an exception.
            double[] res = new double[7];
            if (vite == null) { return res; }
            if (trave == null) { return res; }
            // A zero sum of the two lengths, which includes both being zero, means there is no
            // bearing area to work with.
            if (L1 + L2 == 0) { return res; }
            if (b == 0) { return res; }
            // A zero kc90 falls back to 1, so the forces below reduce to area times strength. A
            // negative kc90 is passed through unchanged.
            if (kc90 == 0) {kc90 = 1; }

            string s = "";
            string opt = "";
            string tit = "";
            //aree di appoggio
            double A2 = L2 * b;
            // A2 uses the effective length L2 and A1 the actual length L1, both times width b. For
            // example, L1 = 100, L2 = 140 and b = 120 give A1 = 12000 and A2 = 16800 mm2.
            double A1 = L1 * b;
            double nef = vite.nef();
            // The strength is taken at the grain angle alfa_fibre. For example, fck = 2.5, kc90 =
            // 1.5 and A2 = 16800 give Fck2 = 63000 N.
            double fck =trave.legno.fck_alfa(alfa_fibre);
            double Fck2 = kc90 * A2 * fck;
            double Fck1 = kc90 * A1 * fck;

            //resistenza a trazione delle viti
            vite.calcola_FaxRk(trave.legno,0,0);
            double Fax = vite.vite_FaxRk_punta;
            // Because vite is passed by ref, the caller's screw object keeps this tip value in
            // FaxkRk after the method returns.
            vite.FaxkRk = Fax;
            double Rbd = vite.Nrcd_instab(trave.legno.rok);
            res[0] = Fck2;
            res[1] = Fck1;
            // Group values are the single-screw values times nef. For example, Fax = 10000 N with
            // nef = 3.2 gives 32000 N, while res[5] keeps the 10000.
            res[2] = Fax * nef;
            res[3] = Rbd * nef;
            res[4] = nef;
            res[5] = Fax;
            res[6] = Rbd;

            //messaggi marcati per controlli
            if (opt_msg > 0 && unione != null)
            {
                // All marked messages share this key, this title and the "controlli" target, so
                // they are grouped as one block.
                opt = "dati_rinforzo";
                tit = "DATI RINFORZO APPOGGIO/COMPRESSIONE";
                s = "Calcolo effettuato secondo DIN 1052 e Modello di calcolo di Bejtka (2003)";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);
                s = "Lunghezza di appoggio L1 = " + Math.Round(L1, 0).ToString() + " mm";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);
                s = "Area di appoggio Af1 = " + Math.Round(A1, 0).ToString() + " mm2";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);
                s = "Lunghezza di appoggio effic. Leff = " + Math.Round(L2, 0).ToString() + " mm";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);
                s = "Area di appoggio efficace Af2 = " + Math.Round(A2, 0).ToString() + " mm2";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);
                s = "Resist. caratt. compressione sull'area A1 Fck,1 = " + Math.Round(Fck1, 1).ToString() + " N";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);
                s = "Resist. caratt. compressione sull'area A2 Fck,2 = " + Math.Round(Fck2, 1).ToString() + " N";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);
                s = "numero efficace viti : nef = " + Math.Round(nef, 3).ToString() + " ";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);
                s = "resist. caratt. estraz. vite : Fax,Rk = " + Math.Round(Fax, 1).ToString() + " N";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);
                s = "resist. instabilità vite (Bejtka 2003-2005) : Rb,d = " + Math.Round(Rbd, 1).ToString() + " N";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);
                // This line and the next two only write the design formulas as text. No kmod or gM
                // is applied in this method, so every value in res is returned without those
                // factors.
                s = "resistenza progetto a compressione meccanismo 1 : Rcd,1 = kmod * Fck,2 / gM";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);
                s = "resistenza progetto a compressione meccanismo 2 : Rcd,2 = kmod * Fck,1 / gM + nef * MIN(kmod * Fax / gM ; Rbd) ";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);
                s = "resistenza a compressione di progetto con rinforzo Rcd = MIN (Rcd,1, Rcd,2)";
                unione.xml_add_msg_marked(s, opt, tit, "controlli", false);

            }

            return res;
        }

        //Assegna ad una vite delle VGS/VGZ i dati relativi al db
        public static void vite_VGZS_imposta_dati(ref clConnettore vite, string id, int num)
        {
            // A screw whose tipo is not 2, or a num of -1, is reset to plain defaults. Its
            // description is rebuilt from the current d and L. A dh of -2 is read by the
            // withdrawal functions as twice the diameter.
            if (vite.tipo != 2 || num == -1)
            {
                vite.libblk2D = "";
                vite.vite_tipo = "";
                vite.fheadk = 0;
                vite.vite_h_testa = 0;
                vite.dh = -2;
                vite.descrizione = "vite " + vite.d.ToString() + "x" + vite.L.ToString();
                vite.descrizione_espl = "";
                vite.vite_ds = 0;
                vite.vite_d2 = 0;
                vite.Myk_espl = 0;
                vite.faxk = 0;
                vite.faxk = 0;
                vite.Ftensk = 0;
                connettore_inizializza_dati(vite);
                return;
            }
            // Initialisation runs before the id is parsed, so every value assigned below is
            // written after it.
            connettore_inizializza_dati(vite);
            List<string> lis;
            //ottengo l'ID
            if (id == "")
            {
                // An empty id is replaced by the num-th entry of the VGZ/VGS list. If num is out
                // of range, the method returns with the screw only initialised.
                lis = Viti_VGZ_S_get_list();
                if (lis.Count <= num) { return; }
                id = lis[num];
            }

            // The id must have the form "TYPE-dxL", with exactly one 'x' in the second part and a
            // type of exactly VGS or VGZ. Any other shape returns with the screw only initialised.
            string[] stx = id.Split('-');
            if (stx.Length < 2) return;
            if (stx[1].Split('x').Length != 2) { return; }
            string tipo = stx[0].Trim();
            if (tipo != "VGS" && tipo != "VGZ") { return; }

            // After the split, stx[0] is the diameter and stx[1] the length. For example,
            // "VGZ-7x180" gives d = 7, L = Lsec = 180 and dh = 13.
            stx = stx[1].Split('x');
            vite.vite_gambo = 0;
            vite.vite_tipo = tipo;
            vite.vite_archivio_id = id;
            vite.L = func_converti_string_to_db(stx[1]);
            vite.Lsec = func_converti_string_to_db(stx[1]);
            vite.d = func_converti_string_to_db(stx[0]);
            // dh is used squared in the head pull-through term of the withdrawal functions. It is
            // set here only for the listed diameters.
            if (vite.d == 7) { vite.dh = 13; }
            if (vite.d == 9) { vite.dh = 16; }
            if (vite.d == 11) { vite.dh = 19; }
            if (vite.d == 13) { vite.dh = 19; }

            if (tipo == "VGZ") { vite.vite_h_testa = 5.5; }
            if (tipo == "VGS" && vite.d == 9) { vite.vite_h_testa = 6.5; }
            if (tipo == "VGS" && vite.d == 9) { vite.vite_h_testa = 8.2; }
            vite.vite_L_gambo_liscio = 25;
            if (tipo == "VGS" && vite.d == 9) { vite.vite_L_gambo_liscio = 35; }

            // vite_head_roak is the reference density in the head term (rok / vite_head_roak)^0.8.
            // fheadk is the strength that multiplies dh squared.
            vite.fheadk = 10.5;
            vite.vite_head_roak = 350;
            vite.vite_fheadk = 10.5;
            vite.descrizione = "vite " + tipo + " " + vite.d.ToString() + " x " + vite.L.ToString();
            vite.descrizione_espl = vite.descrizione;
            // The block name is built from type, d and L, for example "libblk_vite_VGZ_7x180".
            vite.libblk2D = "libblk_vite_" + tipo + "_" + vite.d.ToString() + "x" + vite.L.ToString();
            vite.libblk2D_scala_d = 1;
            vite.libblk2D_scala_L = 1;

            // Every table row below matches d by exact double equality, so d must parse to exactly
            // one of the listed values for a row to apply.
            if (tipo == "VGZ")
            {
                //Viti VGZ archivio
                //dati per vite femmina
                if (vite.d == 5.3) { vite.vite_ds = 3.95; }
                if (vite.d == 5.6) { vite.vite_ds = 4.15; }
                if (vite.d == 7) { vite.vite_ds = 5.00; }
                if (vite.d == 9) { vite.vite_ds = 6.50; }
                if (vite.d == 11) { vite.vite_ds = 7.70; }
                //dati per vite maschio
                if (vite.d == 5.3) { vite.vite_d2 = 3.60; }
                if (vite.d == 5.6) { vite.vite_d2 = 3.80; }
                if (vite.d == 7) { vite.vite_d2 = 4.60; }
                if (vite.d == 9) { vite.vite_d2 = 5.90; }
                if (vite.d == 11) { vite.vite_d2 = 6.60; }
                //dati per modello di calcolo esplicito
                if (vite.d == 5.3) { vite.Myk_espl = 6876; }
                if (vite.d == 5.6) { vite.Myk_espl = 7935; }
                if (vite.d == 7) { vite.Myk_espl = 14174; }
                if (vite.d == 9) { vite.Myk_espl = 27244; }
                if (vite.d == 11) { vite.Myk_espl = 45905; }
                // A positive fax_espl makes vite_calcola_faxk return this constant instead of its
                // density formula.
                vite.faxk = 11.7;
                vite.fax_espl = 11.7;
                if (vite.d == 5.3) { vite.Ftensk = 11.0; }
                if (vite.d == 5.6) { vite.Ftensk = 12.3; }
                if (vite.d == 7) { vite.Ftensk = 15.4; }
                if (vite.d == 9) { vite.Ftensk = 25.4; }
                if (vite.d == 11) { vite.Ftensk = 38.0; }
                // The table is in kN and is stored in N: 15.4 becomes 15400.
                vite.Ftensk = 1000 * vite.Ftensk;
                // classe points at the last entry of classi_acciaio.
                vite.classe = vite.classi_acciaio.Length - 1;
                vite.fy = 1000;
                vite.fuk = 1100;
            }
            if (tipo == "VGS")
            {
                //dati geometrici
                if (vite.d == 9) { vite.vite_ds = 6.50; }
                if (vite.d == 11) { vite.vite_ds = 7.70; }
                if (vite.d == 13) { vite.vite_ds = 9.60; }
                //dati per vite maschio
                if (vite.d == 9) { vite.vite_d2 = 5.90; }
                if (vite.d == 11) { vite.vite_d2 = 6.60; }
                if (vite.d == 13) { vite.vite_d2 = 8.00; }
                //dati per modello di calcolo esplicito
                if (vite.d == 9) { vite.Myk_espl = 27244; }
                if (vite.d == 11) { vite.Myk_espl = 45905; }
                if (vite.d == 13) { vite.Myk_espl = 70900; }
                vite.faxk = 11.7;
                vite.fax_espl = 11.7;
                if (vite.d == 9) { vite.Ftensk = 25.4; }
                if (vite.d == 11) { vite.Ftensk = 38; }
                if (vite.d == 13) { vite.Ftensk = 53; }
                vite.Ftensk = 1000 * vite.Ftensk;
                vite.classe = vite.classi_acciaio.Length - 1;
                vite.fy = 1000;
                vite.fuk = 1100;
            }


        }

        /// <summary>
        /// Returns a built-in diameter list for "hbs" or "wbs", matched case-insensitively, and an
        /// empty list for any other type. A max of zero or less means no upper bound. For example,
        /// hbs with min 5 and max 10 gives 5, 6, 8, 10.
        /// </summary>
        public List<double> Viti_archivio_get_list_diam(string tipo, double min, double max, string extra)
        {
            List<double> lis = new List<double>();
            double[] ds = null;
            //------------------------- hbs
            if (tipo.ToLower() == "hbs") { ds = new double[] { 3, 3.5, 4, 4.5, 5, 6, 8, 10, 12 }; }
            //---------------------- wbs
            if (tipo.ToLower() == "wbs") { ds = new double[] { 5, 6, 8, 10, 12 }; }
            if (ds == null) { return lis; }

            int k;
            for (k = 0; k < ds.Length; k++)
            {
                if (ds[k] < min) { continue; }
                if (max > 0 && ds[k] > max) { continue; }
                lis.Add(ds[k]);
            }
            return lis;
        }



        /// <summary>
        /// The density formula gives about 11.5 N/mm2 for d = 8, leff = 100 and rok = 350. It is
        /// evaluated first, but the guards that follow still return 0 for a non-positive leff or d.
        /// </summary>
        public static double vite_calcola_faxk(ref clConnettore vite, double d, double leff, double rok)
        {
            //restituisce la resistenza a enstrazione di una vite CONSIDERANDO LA PUNTA CONSIDERATA
            //sulla base delle prove e dei dati estrapolabili dalle NTC2008
            if(d == 0) { d = vite.d; }
            double y = 0.52 * Math.Pow(d, -0.5) * Math.Pow(leff, -0.12) * Math.Pow(rok, 0.8);
            if (leff <= 0) { return 0; }
            if (d <= 0) { return 0; }
            if (vite.fax_espl > 0) { y = vite.fax_espl; return y; }
            return y;
        }

        //Imposta i dati di una vite rispetto alla lista viti da archivio
        public static void Viti_archivio_imposta_vite(clConnettore vite,string tipo, double d = 0,double L = 0, string fileArchivio = "", string extradata = "")
        {
            // The id is read from vite.vite_archivio_id, not from a parameter. An empty tipo takes
            // the id's first segment.
            if (vite == null) { return; }
            string s = "";
            double del;
            int k;

            string[] lis = vite.vite_archivio_id.Split('-');
            if (lis.Length < 2) return;
            if (tipo == "") { tipo = lis[0]; }

            vite.descrizione = vite.vite_archivio_id;
            vite.descrizione_espl = "";
            vite.vite_ds = 0;
            vite.vite_d2 = 0;
            vite.Myk_espl = 0;
            vite.faxk = 0;
            vite.Ftensk = 0;

            // When the second segment is "dxL", the d and L parameters are overwritten with the
            // parsed values. The passed d and L only matter when that segment has no 'x'.
            if (lis[1].Contains("x"))
            {
                vite.d = func_converti_string_to_db(lis[1].Split('x')[0]);
                vite.L = func_converti_string_to_db(lis[1].Split('x')[1]);
                vite.Lsec = vite.L;
                d = vite.d;
                L = vite.L;
                vite.classe = 3;
            }

            //------------------- hbs

            if (tipo.ToLower() == "hbs")
            {
                // A third segment such as "(Lg 60)" is stripped to "60" and becomes the threaded
                // length. Only a positive value replaces Lfilettatura.
                if (lis.Length > 2)
                {
                    s = lis[2].Replace("(", "").Replace(")", "").Replace("Lg", "").Trim();
                    del = func_converti_string_to_db(s);
                    if (del > 0) { vite.Lfilettatura = del; }
                    vite.vite_L_filettata = vite.Lfilettatura;
                }

                vite.vite_gambo = 1;

                // The switch key is ten times the diameter, so two-digit keys are plain screws (d
                // = 6 gives 60). "inox" multiplies the key by ten again (d = 6 gives 600). A
                // diameter such as 5.3 gives 53 and falls to default.
                k = (int)(vite.d * 10);
                if (extradata.Contains("inox")) { k = 10 * k; }
                vite.classe = vite.classi_bulloni.Length - 1;
                vite.fy = 1000;
                vite.fuk = 1100;

                // Keys 70, 90 and 110 set only Ftensk. Their vite_d2 and vite_ds keep the zero
                // written at the start of the method.
                switch (k)
                {
                    case 350: { vite.Ftensk = 1.5; vite.vite_d2 = 2.25; vite.vite_ds = 2.45; vite.vite_dk = 7; } break;
                    case 400: { vite.Ftensk = 2; vite.vite_d2 = 2.55; vite.vite_ds = 2.75; vite.vite_dk = 8; } break;
                    case 450: { vite.Ftensk = 3; vite.vite_d2 = 2.80; vite.vite_ds = 3.15; vite.vite_dk = 9; } break;
                    case 500: { vite.Ftensk = 5; vite.vite_d2 = 3.4; vite.vite_ds = 3.65; vite.vite_dk = 10; } break;
                    case 600: { vite.Ftensk = 8; vite.vite_d2 = 3.95; vite.vite_ds = 4.3; vite.vite_dk = 12; } break;
                    case 800: { vite.Ftensk = 18; vite.vite_d2 = 5.4; vite.vite_ds = 5.8; vite.vite_dk = 14.5; } break;
                    case 30: { vite.Ftensk = 2.8; vite.vite_d2 = 2.0; vite.vite_ds = 2.165; vite.vite_dk = 6; } break;
                    case 35: { vite.Ftensk = 3.8; vite.vite_d2 = 2.25; vite.vite_ds = 2.45; vite.vite_dk = 7; } break;
                    case 40: { vite.Ftensk = 5.0; vite.vite_d2 = 2.55; vite.vite_ds = 2.75; vite.vite_dk = 8; } break;
                    case 45: { vite.Ftensk = 6.4; vite.vite_d2 = 2.8; vite.vite_ds = 3.15; vite.vite_dk = 9; } break;
                    case 50: { vite.Ftensk = 7.9; vite.vite_d2 = 3.4; vite.vite_ds = 3.65; vite.vite_dk = 10; } break;
                    case 60: { vite.Ftensk = 11.3; vite.vite_d2 = 3.95; vite.vite_ds = 4.3; vite.vite_dk = 12; } break;
                    case 70: { vite.Ftensk = 15.4; } break;
                    case 80: { vite.Ftensk = 20.1; vite.vite_d2 = 5.4; vite.vite_ds = 5.8; vite.vite_dk = 14.5; } break;
                    case 90: { vite.Ftensk = 25.4; } break;
                    case 100: { vite.Ftensk = 31.4; vite.vite_d2 = 6.4; vite.vite_ds = 7.0; vite.vite_dk = 18.25; } break;
                    case 110: { vite.Ftensk = 38.0; } break;
                    case 120: { vite.Ftensk = 33.9; vite.vite_d2 = 6.8; vite.vite_ds = 8.0; vite.vite_dk = 20.75; } break;
                    default: vite.Ftensk = 0; vite.vite_d2 = 0; vite.vite_ds = 0; vite.vite_dk = 0; break;
                }
                vite.dh = vite.vite_dk;
                // Converts kN to N, as in the VG tables.
                vite.Ftensk = 1000 * vite.Ftensk;
                vite.fheadk = 10.5;
                vite.vite_fheadk = vite.fheadk;
                // Myk_espl uses the local d, which is the parsed diameter when the id carried one.
                // For d = 8: 90 × 8^2.6 ≈ 90 × 222.9 ≈ 20060. "inox" replaces any band with 33 ×
                // d^2.6.
                if (d <= 5) { vite.Myk_espl = 82.5 * Math.Pow(d, 2.6); }
                if (d > 5 && d <= 11)
                {
                    vite.Myk_espl = 90 * Math.Pow(d, 2.6);
                }
                if (d > 11)
                {
                    vite.Myk_espl = 75 * Math.Pow(d, 2.6);
                }


                if (extradata.Contains("inox")) { vite.Myk_espl = 33 * Math.Pow(d, 2.6); }
            }

            //------------------- lbs
            if (tipo.ToLower() == "lbs")
            {
                // Type lbs is treated as threaded along the whole length L, with vite_gambo = 0.
                vite.Lfilettatura = vite.L;
                vite.vite_L_filettata = vite.Lfilettatura;
                vite.vite_gambo = 0;

                k = (int)(vite.d * 10);
                if (extradata.Contains("inox")) { k = 10 * k; }
                vite.classe = vite.classi_bulloni.Length - 1;
                vite.fy = 1000;
                vite.fuk = 1100;
                // Only keys 50 and 70 carry values. Inox 3.5 (key 350) keeps the zeros from the
                // start of the method.
                switch (k)
                {
                    case 50: { vite.Ftensk = 7.9; vite.vite_d2 = 3.0; vite.vite_ds = 5.0; vite.vite_dk = 7.8; } break;
                    case 70: { vite.Ftensk = 15.4; vite.vite_d2 = 4.4; vite.vite_ds = 7.0; vite.vite_dk = 11; } break;
                    case 350: break;

                    default: vite.Ftensk = 0; vite.vite_d2 = 0; vite.vite_ds = 0; vite.vite_dk = 0; break;
                }
                vite.dh = vite.vite_dk;


                vite.Ftensk = 1000 * vite.Ftensk;
                vite.fheadk = 10.5;
                vite.vite_fheadk = vite.fheadk;

                // Diameters other than below 5, exactly 5 or exactly 7 keep Myk_espl at zero.
                if (d < 5) { vite.Myk_espl = 82.5 * Math.Pow(d, 2.6); }
                if (d == 5) { vite.Myk_espl = 5400; }
                if (d == 7) { vite.Myk_espl = 14200; }

            }

            //----------- VGS - VGZ
            if (tipo.ToLower().StartsWith("vg"))
            {
                // The full id is passed with num 0. That method resets to defaults when vite.tipo
                // is not 2, and vite_gambo is forced to 0 afterwards.
                vite_VGZS_imposta_dati(ref vite, vite.vite_archivio_id, 0);
                vite.vite_gambo = 0;
            }


        }

        //Legge da archivio ed elenca tutte le lunghezze disponibili per un certo diametro
        public static List<double[]> Viti_archivio_get_list_LdLg(string tipo, double d, string file_archivio)
        {

            List<double[]> lis = new List<double[]>();
            // A missing file gives null rather than an empty list, so callers must test for null
            // as Viti_archivio_get_list does.
            if (!System.IO.File.Exists(file_archivio)) return null;
            System.IO.StreamReader myreader2;

            bool err = true;
            try
            {
                using (myreader2 = new System.IO.StreamReader(file_archivio))
                {
                    myreader2.Close();
                    myreader2.Dispose();

                }
                myreader2 = new System.IO.StreamReader(file_archivio);
                try
                {
                    myreader2 = new System.IO.StreamReader(file_archivio);
                    err = false;
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("impossibile aprire il file di archivio delle viti. \n" + e.Message);
                }
                // When the inner open fails, a message box has already been shown and the method
                // returns null.
                if (err)
                {
                    myreader2.Close();
                    myreader2.Dispose();
                    return null;
                }


                string s = "";
                string[] ds;
                string[] lgs;
                int k;
                double d1;
                double d2;
                double d3;
                try
                {
                    //esaminiamo tutto il file
                    s = myreader2.ReadLine();
                    while (s != null)
                    {

                        ds = s.Split(';');

                        //ha trovato la definizione del tipo di connettore
                        if (ds[0].Trim().ToLower() == tipo)
                        {
                            s = myreader2.ReadLine();
                            if (s == null) break;
                            ds = s.Split(';');
                            // The line after a type line must start with "d1" to be the column
                            // header. Otherwise that line is simply consumed by the read at the
                            // bottom of the loop.
                            if (ds[0].Trim() == "d1")
                            {
                                lgs = s.Split(';');
                                while (true)
                                {
                                    s = myreader2.ReadLine();
                                    if (s == null) { break; }
                                    ds = s.Split(';');

                                    // Only rows with the same field count as the header are read,
                                    // and the loop stops one field before the end, so lgs[k + 1]
                                    // and ds[k + 1] stay inside the row.
                                    if (ds[0].Trim() == "end" || ds.Length != lgs.Length) break;

                                    // Header field k+1 gives the diameter for the pair (ds[k],
                                    // ds[k+1]), which is length and threaded length. For header
                                    // "d1;6;0;8" and row "100;60;120;80", this adds {6,100,60} and
                                    // {8,120,80}. A valid pair advances k by two. A zero value
                                    // advances it by one.
                                    for (k = 0; k < ds.Length - 1; k++)
                                    {

                                        d3 = func_converti_string_to_db(lgs[k + 1]);
                                        d1 = func_converti_string_to_db(ds[k]);
                                        if (d1 != 0 && d3 != 0)
                                        {
                                            if (d == 0 || d3 == d)
                                            {
                                                d1 = func_converti_string_to_db(ds[k]);
                                                d2 = func_converti_string_to_db(ds[k + 1]);
                                                lis.Add(new double[] { d3, d1, d2 });
                                            }
                                            k++;
                                        }
                                    }
                                }

                                //gestiamo il danno ha già letto qualcosa!
                                if (s == null) { break; }
                            }
                        }

                        //riga successiva
                        s = myreader2.ReadLine();
                        if (s == null) { break; }

                    }


                }
                catch (Exception)
                {
                }




                myreader2.Close();
                myreader2.Dispose();
            }
            catch (Exception)
            {
            }

            // Only the all-diameter request is sorted, on column 0, which holds the diameter.
            if (d == 0) { func_ordina_List_array_double(lis,0,true); }
            return lis;
        }


        //Ottiene la lista delle stringhe codifica vite per una determinata tipologia
        public static List<string> Viti_archivio_get_list(string file_archivio, string tipo, double dmin, double dmax, double Lmin, double Lmax)
        {
            List<double[]> vis = new List<double[]>();
            List<string> lis = new List<string>();
            // A d of 0 fetches every diameter of the type so that the range filters below can be
            // applied here.
            vis = Viti_archivio_get_list_LdLg(tipo, 0, file_archivio);
            if (vis == null) { return lis; }
            string s;
            double d;
            double L;
            foreach (double[] vit in vis)
            {
                if (vit == null || vit.Length < 2) { continue; }
                d = vit[0];
                L = vit[1];
                // Entries with a zero or negative diameter or length are skipped. A dmax or Lmax
                // of zero or less means no upper bound.
                if (d * L <= 0) { continue; }
                if (d < dmin) { continue; }
                if (d > dmax && dmax > 0) { continue; }
                if (L < Lmin) { continue; }
                if (L > Lmax && Lmax > 0) { continue; }


                //aggiungiamo la forma codificata della vite
                s = tipo.ToUpper() + "-" + d.ToString(string_format_decimale(1)) + "x" + L.ToString() + "-(Lg " + vit[2].ToString() + ")";
                lis.Add(s);
            }

            return lis;
        }



        //Calcola la tenuta a trazione delle viti
        public static double[] vite_calcola_Faxk_testa_punta(ref clConnettore vite, double d, double Lfilett_punta,double Lfilett_testa, clMaterialeLegno legno_testa, clMaterialeLegno legno_punta, double t_piastra, double alfa_punta, double alfa_testa, double nef, double dh)
        {
            //restituisce a resistenza a trazione di una vite semplice.
            //è un array contenente nell'ordine: Fax_Rk, risptettivamente quella ridotta e quella non ridotta e alle teste punta
            //in questo modo si considerano eventuali viti gambo liscio considerando la parte di filettatura nella punta

            double[] res;
            double F1;
            double F2;
            double Fp;
            double Fh;
            double var;
            double var2;
            double Fht;
            double s;
            double s1;
            double s2;
            double Ng;
            double rok_punta;
            double rok_testa;
            double Lft_p;
            double Lft_t;
            double[] x = { 0, 0, 0, 0 };
            res = x;

            F1 = 0;
            F2 = 0;
            // Fp is the screw's Nrdb, returned unchanged as element 3.
            Fp = vite.Nrdb; //per verificare viti a trazione

            if (d == 0) { d = vite.d; }
            if (nef == 0) { nef = 1; }
            rok_punta = 0;
            if (legno_punta != null) { rok_punta = legno_punta.rok; }

            rok_testa = 0;
            if (legno_testa != null) { rok_testa = legno_testa.rok; }

            // The clamp leaves -1 intact. For a partially threaded screw (vite_gambo == 1), -1
            // then means the smaller of threaded length and tip penetration.
            if (Lfilett_punta > vite.L) { Lfilett_punta = vite.L; }
            if (Lfilett_punta == -1 && vite.vite_gambo == 1)
            {
                Lfilett_punta = Math.Min(vite.vite_L_filettata,vite.L_penetrazione_gambo_liscio_viti_latopunta);
            }


            // For partially threaded screws, the tip thread is also capped by L minus the threaded
            // length and by the threaded length itself.
            if (vite.vite_gambo == 1 && vite.vite_L_gambo_liscio > 0)
            {
                Lfilett_punta = Math.Min(Lfilett_punta, vite.L - vite.vite_L_filettata);
            }

            if (vite.vite_gambo == 1 && vite.vite_L_filettata > 0)
            {
                Lfilett_punta = Math.Min(Lfilett_punta, vite.vite_L_filettata);
            }

            //tolgo il puntale centrale
            Lft_p = Lfilett_punta - vite.d;
            if (Lft_p < 0) { Lft_p = 0; }

            //faxk
            Fht = vite_calcola_faxk(ref vite, d, Lft_p, rok_punta);

            //passo 1: consideriamo solo l'estensione delle viti a trazione
            var = 1.2 * Math.Pow(Math.Cos(alfa_punta), 2) + Math.Pow(Math.Sin(alfa_punta), 2);

            var2 = Math.Min(1, d / 8);
            // The tip side counts only at 30° or more to the grain and with a known density.
            // Otherwise F1 stays 0. For example, nef 1, Fht 11.5, d 8, Lft_p 72 and both factors 1
            // give 6624 N.
            if (alfa_punta >= Math.PI / 6 && rok_punta > 0)
            {
                F1 = (nef * Fht * d * Lft_p * var2 / var);
            }

            //faxk

            Lft_t = 0;
            //filettatura viti gambo liscio in testa
            if (vite.vite_gambo == 0 && Lfilett_testa > 0) { Lfilett_testa = Math.Min(vite.L - Lfilett_punta, Lfilett_testa); }

            // A head length of -1 on a partially threaded screw means threaded length minus tip
            // penetration, floored at zero.
            if (Lfilett_testa == -1 && vite.vite_gambo == 1)
            {
                Ng = vite.vite_L_filettata - vite.L_penetrazione_gambo_liscio_viti_latopunta;
                Ng = Math.Max(Ng, 0);
                Lfilett_testa = Ng;
            }

            if (vite.vite_gambo == 1 && Lfilett_testa > 0)
            {
                Lfilett_testa = Math.Min(vite.L - Lfilett_punta, Lfilett_testa);
                Lfilett_testa = Math.Min(vite.L - vite.vite_L_gambo_liscio - Lfilett_punta, Lfilett_testa);
            }

            Lft_t = Math.Max(0, Lfilett_testa);
            // var2 is reused from the tip side because it depends only on d.
            Fh = vite_calcola_faxk(ref vite, d, Lft_t, rok_testa);

            //passo 1: consideriamo solo l'estensione delle viti a trazione
            var = 1.2 * Math.Pow(Math.Cos(alfa_testa), 2) + Math.Pow(Math.Sin(alfa_testa), 2);

            // The same 30° and density rule applies at the head. F2 starts as thread withdrawal on
            // the head side only.
            if (alfa_testa >= Math.PI / 6 && rok_testa > 0)
            {
                F2 = (nef * Fh * d * Lft_t * var2 / var);
            }



            // s keeps this thread-only head value. The head, washer and plate terms below are
            // added to F2, not to s, and s is returned as element 4.
            s = F2;

            if (dh == -1) { dh = vite.dh; }
            // A negative dh is a multiple of d. -1 first takes the screw's dh, so a screw dh of -2
            // with d = 8 becomes 16.
            if (dh < 0) { dh = -d * dh; }
            //contributo della testa
            if (vite.vite_fheadk == 0)
            {
                vite.vite_fheadk = vite.fheadk;
            }
            if (vite.vite_head_roak > 0 && vite.vite_fheadk > 0 && dh > 0)
            {
                // For example, nef 1, fheadk 10.5, dh 16 and rok equal to vite_head_roak give 10.5
                // × 256 = 2688 N. Fully threaded screws add it to the thread value. Partially
                // threaded screws take the larger of the two.
                s1 = nef * vite.fheadk * dh * dh * Math.Pow(rok_testa / vite.vite_head_roak, 0.8);
                if (vite.vite_gambo == 0)
                {
                    F2 += s1;
                }
                else
                {
                    F2 = Math.Max(F2, s1);
                }



            }

            //contributo della rondella
            if (vite.rondella.esiste == 1)
            {
                // The washer term is combined by the same rule: added for vite_gambo 0, maximum
                // otherwise.
                s1 = vite.Fax_rondella(legno_testa, vite.rondella.H);
                if (vite.vite_gambo == 0)
                {
                    F2 += s1;
                }
                else
                {
                    F2 = Math.Max(F2, s1);
                }

            }



            //contributo della piastra
            if (t_piastra > 0)
            {
                // The plate term also follows the add-or-maximum rule.
                s2 = vite.FaxRk_piastra(legno_testa, t_piastra);
                if (vite.vite_gambo == 0)
                {
                    F2 += s2;
                }
                else
                {
                    F2 = Math.Max(F2, s2);
                }

            }

            // With a plate and no head-side resistance at all, F2 takes F1 so the minimum below
            // does not drop to zero.
            if (t_piastra > 0 && F2 == 0)
            {
                F2 = Math.Max(F2, F1);
            }

            // The governing withdrawal resistance is the weaker of the tip and head sides. Element
            // 0 holds it, followed by F1, F2, Fp and s.
            Fht = Math.Min(F1, F2);
            res = new double[] { Fht, F1, F2, Fp, s };
            return res;
        }



        //Calcola lo sfilamento assiale di una vite singola
        public static double vite_calcola_Faxk(ref clConnettore vite,double d, double leff, clMaterialeLegno legno, double t_piastra, double alfa_rad, double nef, double dh)
        {
            if (d == 0) { d = vite.d; }
            if (nef == 0) { nef = 1; }
            //restituisce la resistenza a enstrazione di una vite considerando anche l'inclinazione con le fibre
            if (alfa_rad < Math.PI / 6) { return 0; }
            double rok = 0;
            if (legno != null)
            {
                rok = legno.rok;
            }
            double y = vite_calcola_faxk(ref vite, d, leff, rok);

            //passo 1: consideriamo solo l'estensione delle viti a trazione
            double var = 1.2 * Math.Pow(Math.Cos(alfa_rad), 2) + Math.Pow(Math.Sin(alfa_rad), 2);
            double var2 = Math.Min(1, d / 8);

            // For example, nef 2, y 11.5, d 8, leff 100 at 90° gives 2 × 11.5 × 8 × 100 = 18400 N.
            double res = nef * y * d * leff * var2 / var;

            //testa
            if (dh < 0) { dh = -d * dh; }
            double s;
            if (vite.vite_head_roak > 0 && vite.vite_fheadk > 0 && dh > 0)
            {
                s = nef * vite.fheadk * dh * dh  * Math.Pow(rok / vite.vite_head_roak, 0.8);
                res += s;
            }

            return res;

        }




        //calcola la resistenza di una rondella pressasagoma con piastrina aggiuntiva eventuale
        public static double Fax_rondella(ref clConnettore connettore,clMaterialeLegno legno,double t_piastra)
        {

            //la norma dice: 
            //L √A >=12t: A = π*(dext^2-dint^2)/4
            double res = 0;

            // Connectors without a washer contribute nothing.
            if (connettore.rondella.esiste == 0)
            {
                return res;
            }

            double s = 0;
            double d = connettore.d; //diametro interno della rondella [mm]
            clRondella ron = connettore.rondella;
            double dext = connettore.rondella.dext; //diametro esterno in presenza di intaglio [mm]
            if (connettore.rondella.dext < 0)
            {
                dext = -connettore.rondella.dext * d;
            }

            double dint = connettore.rondella.dint; //diametro interno in presenza di intaglio [mm]
            if (connettore.rondella.dint < 0)
            {
                dext = Math.Max(connettore.d + connettore.rondella.gioco, -connettore.rondella.dint * connettore.d);
            }


            double  A = (Math.PI * (dext * dext - dint * dint) / 4.0); //area rondella/piastra

            //piastra in aggiunta
            if (t_piastra > 0)
            {
                //verifichiamo se si forma un cono
                s = Math.Min(12 * t_piastra, 4 * d);
                A = Math.PI * (s * s - d * d) / 4.0;
            }

            // The effective diameter is the smaller of 12 times the washer thickness H and 4d. For
            // d = 12 and H = 5 this gives min(60, 48) = 48.
            s = Math.Min(12 * ron.H, 4 * d);
            A = Math.PI * (s * s) / 4.0;



            //piastra in aggiunta
            if (t_piastra > 0)
            {
                //verifichiamo se si forma un cono
                s = Math.Min(12 * t_piastra, 4 * d);
                A = Math.PI * (s * s - 0 * d * d) / 4.0;
            }




            // The result uses the last area set. For example, s = 48 gives A ≈ 1809.6 mm2, and
            // with fc90k = 2.5 the result is 3 × 2.5 × 1809.6 ≈ 13572 N.
            res = 3 * legno.fc90k * A;
            return res;
        }



        //Funzioni di legno

        public static double lunghezza_efficace_appoggio_trave(double htrave, double L_appoggio, double dL_in, double dL_fin)
        {
            //calcola la lunghezza efficace di appoggio in una trave rispetto alle estremità
            double L2 = L_appoggio;
            // Lengths of 400 or more are returned unchanged.
            if (L_appoggio >= 400) return L_appoggio;

            //minimi valori di estensione a tenere conto
            double dx1 = Math.Min(dL_in, htrave / 6);
            double dx2 = Math.Min(dL_fin, htrave / 6);
            double dx = dx1 + dx2;

            if (dx == 0) { return L2; }


            // With room on both sides, the length is capped at twice L and at 400. For L = 150 and
            // dx = 150, the result is min(300, 300, 400) = 300.
            if (dx1 * dx2 > 0)
            {
                L2 = Math.Min(L_appoggio + dx, 2 * L_appoggio);
                L2 = Math.Min(L2, 400.0);
                return L2;
            }

            //appoggio terminale
            if (dL_fin == 0 || dL_in == 0)
            {
                L2 = Math.Min(L_appoggio + dx, 1.5 * L_appoggio);
                L2 = Math.Min(L2, 400.0);
            }



            return L2;
        }

        public static double kc90(ref clMaterialeLegno legno, double h, double l, double l1, double alfa, bool appoggio_continuo)
        {
            double kc90 = 1.5;
            if (legno.classe.ToLower().StartsWith("d"))
            {
                kc90 = 1; //non si usa in caso di legno duro
            }

            if (legno.famiglia == "lamellare" && appoggio_continuo == false)
            {
                kc90 = 1.75;
            }

            if (appoggio_continuo && kc90 == 1.5)
            {
                kc90 = 1.25;
            }



            if (l == 0 || l > 400)
            {
                kc90 = 1.5;
            }

            if (l1 >= 0 && l1 < 2 * h)
            {
                kc90 = 1.0;
            }

            // The result is set from here on. It starts at 1.5, and 1 is returned at once when l1
            // lies strictly between 0 and 2h, before any angle scaling.
            kc90 = 1.5;
            if (l1 < 2 * h && l1 > 0) { return 1; }



            if (legno.famiglia == "lamellare")
            {
                if (appoggio_continuo)
                {
                    kc90 = 1.5;
                }
            }

            // Glulam ("lamellare") on discrete supports of length up to 400 gives 1.75. Classes
            // starting with "c" give 1.25 on continuous supports and 1.5 otherwise.
            if (legno.famiglia == "lamellare" && appoggio_continuo == false)
            {
                if (l <= 400)
                {
                    kc90 = 1.75;
                }
            }
            if (legno.classe.ToLower().StartsWith("c"))
            {
                if (appoggio_continuo)
                {
                    kc90 = 1.25;
                }
            }
            if (legno.classe.ToLower().StartsWith("c") && appoggio_continuo == false)
            {
                kc90 = 1.5;
            }


            if (l1 < 2 * h && l1 > 0)
            {
                kc90 = 1.0;
            }

            // Classes starting with "d" always end at 1 before angle scaling.
            if (legno.classe.ToLower().StartsWith("d"))
            {
                kc90 = 1;
            }

            // The factor is scaled towards 1 as the load turns towards the grain. For example,
            // 1.75 at 30° gives 1 + 0.75 × 0.5 = 1.375.
            if (alfa != 0)
            {
                kc90 = 1 + (kc90 - 1) * Math.Abs(Math.Sin(alfa));
            }




            return kc90;
        }

        //calcola la resistenza a compressione per un certo angolo rispetto alle fibre
        public static double fc_alfa_d(ref clMaterialeLegno legno, double alfa, double cw, double kc90)
        {
            // A zero kc90 means no enhancement of the perpendicular strength.
            if (kc90 == 0)
            {
                kc90 = 1.0;
            }

            double fc0 = legno.fc0k * cw;
            double fc90 = legno.fc90k * cw * kc90;
            double s = Math.Pow(Math.Sin(alfa), 2);
            double c = Math.Pow(Math.Cos(alfa), 2);


            // Interpolates between fc0 and fc90 with sin² and cos². For fc0k 24, fc90k 2.5, cw 1
            // and kc90 1.5: fc90 is 3.75, 0° gives 24, 90° gives 3.75, and 45° gives 24 / 3.7 ≈
            // 6.49.
            return fc0 / (fc0 / fc90 * s + c);
        }






    }
}
