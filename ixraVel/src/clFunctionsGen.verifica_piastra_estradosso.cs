/*
 * Locates the DXF drawings of a bracket profile, estimates an axially loaded screw's buckling
 * resistance, builds a list of screw sizes, runs the top-plate check of a beam connection under
 * negative bending, and resets connector data. The plate check does most of the work. It computes
 * connector and plate resistances on the supported-beam side and on either a supporting timber
 * beam or a concrete member. It then walks every load combination of the beam and compares the
 * top-plate tension and the bottom compression with those resistances, writing a legend and a
 * result table into the connection's print XML. The connector and plate objects store results of
 * calls made in a fixed order that later steps read back, and the minimum safety factors and
 * critical combination are kept on the connection object.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.DirectoryServices;
using System.Drawing.Drawing2D;//SmoothingMode
using System.Management;//identificazione utente Windows

namespace ixraVel
{
    partial class clFunctionsGen
    {
        /// <summary>
        /// Returns six drawing paths for a profile code in this fixed order: section, section_q,
        /// long, long_q, top, top_q. A slot whose file is not on disk stays null. If the folder
        /// itself is missing, all six slots are null. tipo is matched case-insensitively by its
        /// "airtech" prefix, and a null tipo throws on ToLower.
        /// </summary>
        public static string[] AluStart_file_dxf_blk(string codice, string tipo)
        {
            // The folder is built under the application's startup directory as files/auxbk/Airtech
            // or files/auxbk/Alustart, so the files must ship beside the executable.
            string fpth = Application.StartupPath;

            fpth = Path.Combine(fpth, "files");
            fpth = Path.Combine(fpth, "auxbk");
            if (tipo.ToLower().StartsWith("airtech"))
                fpth = Path.Combine(fpth, "Airtech");
            else
                fpth = Path.Combine(fpth, "Alustart");
            // Callers get a six-element array even here, so they can index slots 0 to 5 without
            // checking the length.
            if (!Directory.Exists(fpth))
                return new string[6];

            string[] dxf_list = new string[6];
            // The prefix differs by family. For example, with codice "X", the Alustart section
            // file is alustartX_sez.dxf and the Airtech one is AirTech_X_sez.dxf.
            string csz = "alustart" + codice;
            if (tipo.ToLower().StartsWith("airtech"))
                csz = "AirTech_" + codice; //nomi file aircap_39x0_45_sez ecc.
            string fn = csz + "_sez.dxf";
            string fpthn = Path.Combine(fpth, fn);
            // Each of the six probes joins prefix plus suffix with the folder and fills its slot
            // only when File.Exists confirms the file.
            if (File.Exists(fpthn))
                dxf_list[0] = fpthn;//profilo_sez.dxf
            fn = csz + "_sez_q.dxf";
            fpthn = Path.Combine(fpth, fn);
            if (File.Exists(fpthn))
                dxf_list[1] = fpthn;//profilo_q_sez.dxf
            fn = csz + "_long.dxf";
            fpthn = Path.Combine(fpth, fn);//profilo_long.dxf
            if (File.Exists(fpthn))
                dxf_list[2] = fpthn;
            fn = csz + "_long_q.dxf";
            fpthn = Path.Combine(fpth, fn);// profilo_q_long.dxf
            if (File.Exists(fpthn))
                dxf_list[3] = fpthn;
            fn = csz + "_top.dxf";
            fpthn = Path.Combine(fpth, fn);// profilo_top.dxf
            if (File.Exists(fpthn))
                dxf_list[4] = fpthn;
            fn = csz + "_top_q.dxf";
            fpthn = Path.Combine(fpth, fn);// profilo_q_top.dxf
            if (File.Exists(fpthn))
                dxf_list[5] = fpthn;

            return dxf_list;
        }

        /// <summary>
        /// Estimates the characteristic axial buckling resistance of a screw. A lateral bedding
        /// stiffness k90 is derived from the diameter, the timber density and the angle. With the
        /// steel modulus this gives an elastic critical value My. The slenderness lam = sqrt(Af/My)
        /// then feeds a buckling-curve reduction kc, which scales the plastic axial force Af.
        /// </summary>
        public static double viteWT_calcola_Fki(double alfa_gradi, double fyk, double dint, double rok_legno)
        {
            double Fki = 0.0;
            // Only a non-positive dint enters this branch, so a positive diameter passed in is
            // used unchanged in every formula below.
            if (dint <= 0) //prendo solo la filettatura
                dint = 0.75 * dint;

            // Example with dint = 8, rok_legno = 350 and alfa_gradi = 90: k90 = (0.19 + 0.096) *
            // 350 * 180/180 = 100.1.
            double k90 = (0.19 + 0.012 * dint) * rok_legno * (90 + alfa_gradi) / 180.0;
            double E = 210000.0;
            // Imh is the second moment of area of a solid circular section of diameter dint.
            double Imh = Math.PI * Math.Pow(dint, 4) / 64.0;
            double My = Math.Sqrt(k90 * E * Imh);
            // Af is the cross-section area times fyk, the squash load of the screw core.
            double Af = Math.PI * dint * dint * fyk / 4.0;
            double lam = Math.Sqrt(Af / My);
            // phik uses a constant 0.49 imperfection term and a 0.2 plateau on lam. It feeds the
            // usual 1/(phi + sqrt(phi^2 - lam^2)) reduction below.
            double phik = 0.5 * (1 + 0.49 * (lam - 0.2) + lam * lam);
            double kc = 1.0;
            // When phik does not exceed 0.2, kc stays 1.0 and the full Af is returned.
            if (phik > 0.2)
                kc = 1 / (phik + Math.Sqrt(phik * phik - lam * lam));

            Fki = kc * Af;
            return Fki;
        }


        /// <summary>
        /// Returns 92 screw labels in this order: VGZ-7, VGZ-9, VGS-9, VGS-11, VGZ-11, VGS-13. Each
        /// label is the family name, "x" and a length. Lengths follow stepped series, so some loops
        /// change their step part way through.
        /// </summary>
        public static List<string> Viti_VGZ_S_get_list()
        {
            //metodo che ritorna la lista VGZ-7 ecc
            List<string> lst = new List<string>();
            // dtd2 is reused below, sometimes as a step size and sometimes as the running length
            // itself.
            double dtd2 = 0; //gradini
            int i;

            //viti da legno VGZ-7 80:20:340 (12)
            for (i = 0; i < 12; i++)
                lst.Add("VGZ-7x" + (80 + 20 * i).ToString());
            // The first loop gives VGZ-7 lengths 80 to 300 in steps of 20. These two add 340 and
            // 380.
            for (i = 0; i < 2; i++)
                lst.Add("VGZ-7x" + (340 + 40 * i).ToString());
            dtd2 = 20;
            for (i = 0; i < 16; i++)
            {
                // Before i = 13 the step is 20, giving 160 to 400. From i = 13 on, the step is 40,
                // so the values jump to 680, 720 and 760.
                if (i == 13) dtd2 = 40;
                lst.Add("VGZ-9x" + (160.0 + dtd2 * i).ToString());
            }
            dtd2 = 100;
            // Here dtd2 is the length itself. The list gets 100 to 420 in steps of 20, then 460
            // and 500, for 19 entries.
            for (i = 0; i < 19; i++)
            {
                lst.Add("VGS-9x" + (dtd2).ToString());
                if (i > 15) dtd2 += 40.0;
                else dtd2 += 20.0;
            }
            dtd2 = 100;
            for (i = 0; i < 19; i++)
            {
                lst.Add("VGS-11x" + (dtd2).ToString());
                // For i up to 11 the step is 25, giving 100 to 400. It then becomes 50, and from i
                // = 16 an extra 50 is added, so the tail reads 450, 500, 550, 600, 700, 800.
                if (i > 11) dtd2 += 50.0;
                else dtd2 += 25.0;
                if (i > 15) dtd2 += 50.0;
            }
            dtd2 = 50;
            // Eight VGZ-11 lengths, 250 to 600 in steps of 50.
            for (i = 0; i < 8; i++)
                lst.Add("VGZ-11x" + (250.0 + dtd2 * i).ToString());
            dtd2 = 100;
            for (i = 0; i < 16; i++)
            {
                lst.Add("VGS-13x" + (dtd2).ToString());
                // The step is 50 up to i = 8 and 100 after. That gives 100 to 550 and then 650 to
                // 1150, for 16 entries.
                if (i > 8) dtd2 += 100.0;
                else dtd2 += 50.0;
            }
            return lst;
        }//Viti_VGZ_S_get_list

        //metodo abbinato ad unione - per verifiche e creazione stampe;
        //Restituisce 0 se errore; 1 se ok;
        //scrive in unione.xStampaExtra.
        public static int verifica_piastra_estradosso_unione(ref clUnione unione,
                                                             ref clPiastra piastra_sup,
                                                             ref clTrave trave,
                                                             clTrave trave_portante,
                                                             clAstaCA astaCA,
                                                             ref clConnettore connettore_sup,
                                                             clConnettore connettore_sup_portante,
                                                             clBloccoAncoraggio ancoraggio_sup,
                                                             bool btabulato,
                                                             bool bcsicmin,
                                                             double eccFz_m,
                                                             int rotazione_rigida)
        {
            // Any exception in the check is caught below, shown to the user in a message box, and
            // reported as a 0 return.
            try
            {
                // Missing connection, beam or plate data fails the check. A plate flagged as not
                // existing passes with 1 and writes nothing.
                if (unione == null)
                    return 0;
                if (trave == null) return 0;
                if (piastra_sup == null) return 0;
                if (piastra_sup.esiste == 0) return 1;
                string TabellaBorders = frmMain.StampaSetting_Gen.tabella_borders;
                //5.3-000 - preparo la lista di connettori di trave principale e secondaria
                int i_portante = -1;
                if (astaCA != null && ancoraggio_sup != null)
                    i_portante = 1;
                if (trave_portante != null && connettore_sup_portante != null)
                    i_portante = 0;
                if (i_portante < 0) return 0;


                double Fvrdw_ap = 0; //resistenza acciaio/legno dei connettori
                double nelem_nef_other = 0;
                if (i_portante == 1)//nelem_nef_other : numero connettori efficaci lato ca
                {
                    // On the concrete side the effective count is the number of anchor rods.
                    nelem_nef_other = ancoraggio_sup.tirafondi_numero; //essendo uno per singola staffa
                }
                if (i_portante == 0)
                    nelem_nef_other = connettore_sup_portante.numero_elementi;//confettatura standard rho-k-rho !
                //ricalcolo neff x le forature "ri-studiate" ad hoc
                double nef1 = connettore_sup.nef_opt(connettore_sup.foratura.numero_file_long, connettore_sup.foratura.numero_file_trasv);
                connettore_sup.nelem_nef = connettore_sup.foratura.numero_file_trasv;//per disegno foratura scomoda
                double Frd_f_apac = 0;// .01-10
                double Frd_f_tot = 0;
                double Frd_w = 0;
                double Frd_s = 0;
                double Rd_f_apac = 0;
                double Rd_f_ppc = 0;
                double Rd_caps = 0;
                // ci sono 4 tipologie di meccanismi:
                // - rifollamento lastra
                // - rifollamento connettori
                // - trazione piastra
                // - collasso lato legno

                piastra_sup.acciaio.calcola_fu_fy();

                // The plate is marked as external before any resistance is computed from it.
                piastra_sup.esterna = 1;//piastra esterna

                if (connettore_sup_portante == null)
                {
                    // In the concrete case a local placeholder connector takes the anchor-rod
                    // diameter. Later lines then read FvRk, angles and counts from it without a
                    // null check. Being a value parameter, the new object does not reach the
                    // caller.
                    connettore_sup_portante = new clConnettore();
                    connettore_sup_portante.d = ancoraggio_sup.tirafondo.d;
                }
                //LATO TRAVE PORTATA
                connettore_sup.calcola_FaxRk(trave.legno, piastra_sup.s, 0);//qui calcola FvRk, FaxRk
                connettore_sup.calcola_caratteristiche_resistenza(ref trave.legno,
                                                                  connettore_sup.foratura.numero_fori,
                                                                  nef1);
                connettore_sup.dist_min_a3_opt = 0; //prima ero a 1 - di solito facevo prima a chiedere se d<=10
                connettore_sup.dist_vite_piastra_rid = 0.7;

                connettore_sup.calcola_dist_min(0, trave.legno.rok, 1);//serve x rifollamento piastra
                connettore_sup.dist_calcola_status(ref unione, ref trave);
                //SeguonoVerifiche
                calcolo_Rd_UB_acciaio_legno(trave, trave.h, 0, piastra_sup, 1.0, 1.0, 1, connettore_sup, 1,
                                            unione.duttilita_richiesta, unione.XmlDoc);
                //LATO TRAVE PORTANTE - xora PORTANTE va da solo - non portante vuol dire CA
                if (i_portante == 0)
                {
                    connettore_sup_portante.calcola_FaxRk(trave_portante.legno, piastra_sup.s, 0);
                    //5.3-005 - occorre calcolare il numero di fori nella piastra
                    connettore_sup_portante.foratura.numero_fori = connettore_sup_portante.foratura.Fori.Count;
                    connettore_sup_portante.calcola_caratteristiche_resistenza(ref trave_portante.legno,
                                                                               connettore_sup_portante.foratura.numero_fori,
                                                                               nelem_nef_other);
                    connettore_sup_portante.dist_min_a4_opt = 0; //5.3-007 :a4,t non lo vogliamo come asd e in 39x200 mi da errore
                    connettore_sup_portante.dist_vite_piastra_rid = 0.7;
                    // The spacing status is saved before it is recomputed. A previous value of 2
                    // is reset to 0 afterwards, so that state does not survive the new spacing
                    // evaluation.
                    int bdistst = connettore_sup_portante.dist_status;
                    connettore_sup_portante.calcola_dist_min(0, trave_portante.legno.rok, 1);
                    connettore_sup_portante.dist_calcola_status(ref unione, ref trave_portante);
                    if (bdistst == 2) //:esc.forzato
                        connettore_sup_portante.dist_status = 0;
                    calcolo_Rd_UB_acciaio_legno(trave_portante, trave_portante.h, 0, piastra_sup, 1.0, 1.0, 1,
                                                connettore_sup_portante, 1,
                                                unione.duttilita_richiesta, unione.XmlDoc);
                }//Inizio verifiche
                // The plate object is reused for both flanges. Its width, lengths and results are
                // overwritten by each calcola_Resistenza_Piastra call, so Vrrif and Vrx are copied
                // out immediately after each call.
                clForatura forperpl = piastra_sup.Forature[0];
                // The top-flange width is twice the x coordinate of vertex 2. The bottom flange
                // below uses twice the y coordinate of vertex 1.
                piastra_sup.b = 2 * piastra_sup.VertexList[2, 0];//ala sup.
                piastra_sup.calcola_Lx_Ly(0, ref forperpl);
                piastra_sup.calcola_Resistenza_Piastra(connettore_sup.foratura.numero_file_long,
                                                       connettore_sup.foratura.numero_file_trasv,
                                                       0,
                                                       connettore_sup.d, connettore_sup.fuk,
                                                       piastra_sup.Lx_foratura, 0);

                // Vrrif is the plate bearing resistance at the holes and Vrx the plate resistance
                // read for the supported-beam side. The same bearing value is also stored on the
                // connector.
                Frd_f_apac = piastra_sup.Vrrif;
                Rd_f_apac = piastra_sup.Vrx;
                connettore_sup.Vrd_rifollamento_1p = piastra_sup.Vrrif; //5.2-004 -OPSS era porta
                //ALA INFERIORE
                forperpl = piastra_sup.Forature[1];
                piastra_sup.b = 2 * piastra_sup.VertexList[1, 1];//ala inf.
                piastra_sup.calcola_Lx_Ly(0, ref forperpl);
                // The bottom-flange resistance uses the supporting connector's rows, diameter and
                // strength for a timber support. For concrete it uses the anchor-rod grid and rod
                // properties.
                if (i_portante == 0)
                {
                    piastra_sup.calcola_Resistenza_Piastra(connettore_sup_portante.foratura.numero_file_long,
                                                           connettore_sup_portante.foratura.numero_file_trasv,
                                                           1,
                                                           connettore_sup_portante.d,
                                                           connettore_sup_portante.fuk,
                                                           piastra_sup.Lx_foratura,
                                                           0);
                    Frd_w = piastra_sup.Vrrif;
                    Rd_f_ppc = piastra_sup.Vrx;
                    connettore_sup_portante.Vrd_rifollamento_1p = piastra_sup.Vrrif; //5.2-004 -OPSS era porta
                }
                else
                {
                    // The rod strengths and resistance must be computed before the plate routine
                    // and the later Vrd call read them.
                    ancoraggio_sup.tirafondo.calcola_fu_fy();
                    ancoraggio_sup.tirafondo.calcola_resistenza_tirafondo();
                    piastra_sup.calcola_Resistenza_Piastra(ancoraggio_sup.tirafondi_numero_X,
                                                           ancoraggio_sup.tirafondi_numero_Y,
                                                           1,
                                                           ancoraggio_sup.tirafondo.d,
                                                           ancoraggio_sup.tirafondo.fuk,
                                                           piastra_sup.Lx_foratura,
                                                           0);
                    Frd_w = piastra_sup.Vrrif;
                    Rd_f_ppc = piastra_sup.Vrx;
                }
                //Singole resistenze di riferimento
                string csr = "caratteristiche resistenza:";
                //Resistenza taglio singolo connettore, portata
                Rd_caps = connettore_sup.FvRk;
                if (connettore_sup.vite_caricata_assialmente * connettore_sup.angolo_alfa > 0) //solo pos
                    Rd_caps = (connettore_sup.FaxkRk) / Math.Sqrt(2);
                // A zero resistance does not stop the check. It is logged as a marked message, and
                // the later ratios simply come out at 0.
                if (Rd_caps <= 0)
                    unione.xml_add_msg_marked("Resistenza a taglio connettore acciaio/legno lato trave portata = 0",
                                              "cat", csr, "verifiche", true);
                //Resistenza taglio singolo connettore, portante (assunta = lato c.a.)
                if (connettore_sup_portante.vite_caricata_assialmente * connettore_sup_portante.angolo_alfa > 0) //solo pos
                    Frd_s = (connettore_sup_portante.FaxkRk) / Math.Sqrt(2);
                // For a timber support the single resistance is the supporting connector's FvRk.
                // For concrete it is the shear resistance of one anchor rod.
                if (i_portante == 0)
                    Frd_s = connettore_sup_portante.FvRk;
                if (i_portante == 1) //assumo resistenza a taglio della singola barra
                    Frd_s = ancoraggio_sup.tirafondo.Vrd();
                if (Frd_s <= 0)
                    unione.xml_add_msg_marked("Resistenza a taglio connettore/ancoraggio lato trave portante = 0",
                                              "cat", csr, "verifiche", true);

                // The group resistance is connector count times single resistance. For example,
                // nef1 = 3.2 and 6000 N give 19200 N.
                Fvrdw_ap = nef1 * Rd_caps;//taglio connettori nella trave portata
                if (i_portante == 0)
                {
                    // With a timber support the weaker side governs. For example, 4 * 5000 = 20000
                    // N on the supporting side against 19200 N on the supported side gives 19200
                    // N.
                    Fvrdw_ap = Math.Min(nelem_nef_other * Frd_s, nef1 * Rd_caps);//la min tra possibili ncoll. in entrambi i lati
                }

                if (Fvrdw_ap <= 0)
                    unione.xml_add_msg_marked("Resistenza a trazione collasso lato legno = 0",
                                              "cat", csr, "verifiche", true);


                // Total bearing is the per-hole bearing times connector count on each side, taking
                // the smaller. In the concrete case the second count comes from the placeholder
                // connector.
                Frd_f_tot = connettore_sup.numero_elementi * Frd_f_apac;//contributo dei fori lato trave portata x l'IPE (rifollamento piastra)
                Frd_f_tot = Math.Min(connettore_sup_portante.numero_elementi * Frd_w, Frd_f_tot);
                //contributo dei fori all'ipe (rifollamento piastra)

                if (Frd_f_apac <= 0)
                    unione.xml_add_msg_marked("Resistenza a rifollamento piastra lato trave portata = 0",
                                              "cat", csr, "verifiche", true);
                // Both messages share one condition, so a zero Rd_f_ppc produces two entries.
                if (Rd_f_ppc <= 0)
                    unione.xml_add_msg_marked("Resistenza a rifollamento piastra lato trave portante = 0",
                                              "cat", csr, "verifiche", true);
                if (Rd_f_ppc <= 0)
                    unione.xml_add_msg_marked("Resistenza a trazione piastra = 0",
                                              "cat", csr, "verifiche", true);


                //riduco per poi dimensionarla in spessore ...fermo restando il NON SU ME per la verifica della piastra!!! e x i flussi del pdf arrivare alla lamiera correttamente assunta s.
                Rd_caps = Math.Min(Rd_f_ppc, Rd_f_apac); //minimo tra forature nella piastra
                Rd_caps = Math.Min(Rd_caps, Frd_f_tot);//minimo tra le forature nella piastra e rifollamento perme
                // Frd_c, the anchorage-side resistance, is fixed here before Frd_s is overwritten
                // in the legend block.
                double Frd_c = nelem_nef_other * Frd_s; //resistenza ancoraggi lato c.a.

                // With no load combinations, the resistances above are still stored on the
                // objects, but the check passes without any print output.
                if (trave.carichi.Count == 0)
                    return 1;

                #region 5.4-014
                //////////////////////// ALA SUPERIORE ANIMA ALA INFERIORE
                /////////////////////VERIFICA 3: ant (compressione max effetto piastra)
                clPiastra pl_app = new clPiastra();
                double sig_lam_act = 0;//5.4-000
                pl_app.s = piastra_sup.s;
                pl_app.b = trave.b;
                pl_app.h = trave.h;
                clForatura pl_fr = new clForatura();
                pl_app.Forature.Add(pl_fr);
                pl_fr.Pin = new double[2] { 0, 0 };
                clForo pl_foro = new clForo();
                pl_foro.Pin = new double[2] { pl_app.b / 2, pl_app.h };
                pl_fr.Fori.Add(pl_foro);
                string legname_class = trave.legno.classe;
                int legname_colonna_DM18 = trave.legno.colonna_DM2018;
                // Factor 1.5 raises the perpendicular compression strength of a timber support.
                // The legend prints it as kc90.
                double red_L_x = 1.5;//compressione maggiorata

                //5.3-009 - verifiche con trave portante
                double fcdy2 = 0; //compressione a 90 gradi trave portante
                double[] nz_intra;

                if (i_portante == 0)
                {
                    //onde evitare sfallamenti consistenti per compressione a 90 (spesso ev beam_csx_gl24)
                    //ma solo se il legno è lamellare
                    if (!trave_portante.legno.classe.ToLower().Contains("gl"))
                        legname_class = "";

                    if (trave_portante.legno.colonna_DM2018 == 0)//x fai da te
                        legname_colonna_DM18 = 0;
                    // fcdy2 is still characteristic. It becomes a design value only when
                    // multiplied by the per-combination factor in the loop.
                    fcdy2 = red_L_x * trave_portante.legno.fc90k;//ant stress a 90 gradi
                }
                double fcdz = 0;
                if (i_portante == 1)
                {
                    //calcestruzzo
                    fcdz = astaCA.cls_fcd;
                }
                string fk = "";
                string descr = "";
                string cpa = "";
                int ftw = 3;
                string w1 = "";
                double Fszc=0;
                double Ftzc=0;
                double Mxsd = 0;
                int i;
                int n_rows;
                int n_cols;
                XmlNode xNd;
                XmlNode xNd_tab_row;


                // The explanatory text and legend are printed only when btabulato is set. The
                // result table below is always produced.
                if (btabulato)
                {
                    //5.3-000 -verifica manuale
                    cpa = "\n\n";
                    xNd = stampa_xml_addText(cpa, ref unione.xStampaExtra, "", "p");
                    descr = "VERIFICA PIASTRA ALL'ESTRADOSSO";
                    xNd = stampa_xml_addText(descr, ref unione.xStampaExtra, "", "H1", 0, "b");
                    descr = "Si riporta di seguito la verifica della piastra a trazione posta all'estradosso " +
                            "per sollecitazione di momento negativo della trave.\n";
                    xNd = stampa_xml_addText(descr, ref unione.xStampaExtra, "", "p");
                    n_cols = 3;
                    n_rows = 12;
                    string[,] legenda_dati = new string[n_rows, 2];
                    List<string[]> lg_dati = new List<string[]>();
                    string[] ar = new string[n_cols];
                    ar[0] = "legenda dati";
                    lg_dati.Add(ar);
                    ar = new string[] { "Mx,sd", "Momento Mx di progetto ", "" };
                    lg_dati.Add(ar);
                    // The eccentricity is printed in mm, so eccFz_m, in metres, is multiplied by
                    // 1000 and rounded.
                    descr = "Momento aggiuntivo da eccentricità => Mx,ecc = Vy * eccZ ;\n dove eccZ = " +
                            (Math.Round(eccFz_m * 1000.0, 0)).ToString() +
                            " mm => ecc. centro taglio connettori staffa (lato trave portata)";
                    ar = new string[] { "Mx,ecc", descr, "" };
                    lg_dati.Add(ar);
                    ar = new string[] {"Fsd,p",
                                           "Forza di trazione all'estradosso agente sulla piastra per momento Mx,sd + Mx,ecc\n>0 solo se momento risultante è negativo.",
                                           ""
                                          };
                    lg_dati.Add(ar);
                    descr = "resistenza di progetto a trazione della piastra, determinata come minimo tra i seguenti valori:\n" +
                            "  - Frd,w,s = kmod * Vrk,s * neff,s / gm = resistenza di progetto per rottura lato legno trave secondaria\n";
                    if (i_portante == 0)
                    {
                        descr += "  - Frd,w,p = kmod * Vrk,p * neff,p / gm = resistenza di progetto per rottura lato legno trave principale\n";
                    }

                    descr = "resistenza minima di progetto a trazione dell'insieme dei connettori acciaio-legno:\n";
                    if (i_portante == 1)
                    {
                        descr += "- Rsd,w = kmod * neff,1 * Vrkj / gM \n" +
                                 " con Vrkj = " + Math.Round(connettore_sup.FvRk, 0).ToString() +
                                 " N => resist. a taglio acciaio/legno singolo connettore";
                        descr += " neff = num. connettori efficaci = " + Math.Round(nef1, 3).ToString();
                    }
                    if (i_portante == 0)
                    {
                        descr += "Rsd,w = MIN(Rsdw,1, Rsdw,2) (1: lato trave portata, 2 lato trave portante)\n";
                        descr += "- Rsdw,i = kmod * neff,i * Vrkj,i / gM  ;   con :\n";
                        descr += " Vrkj,1 = " + Math.Round(connettore_sup.FvRk, 0).ToString() + " N - resist. a taglio acciaio/legno singolo connettore\n";
                        descr += " Vrkj,2 = " + Math.Round(connettore_sup_portante.FvRk, 0).ToString() + " N \n";
                        descr += " neff,1 = " + Math.Round(nef1, 3).ToString() + " ; ";
                        descr += " neff,2 = " + Math.Round(nelem_nef_other, 3).ToString() + " num. connettori efficaci";
                    }

                    ar = new string[] { "Rsd,w", descr, "" };
                    lg_dati.Add(ar);
                    descr = "resistenza minima di progetto a trazione per rottura della piastra, considerandi i meccanismi di:\n";
                    descr += "Frd,rif,1 = " + (Math.Round(Frd_f_apac / 1000.0, 2)).ToString() +
                            " kN (per rifollamento foratura lato trave portata) \n";
                    descr += "Frd,rif,2 = " + (Math.Round(Frd_w / 1000.0, 2)).ToString() +
                            " kN (per rifollamento foratura lato trave portante) \n";
                    // Frd_s is reused as the plate tension resistance for the legend only. Frd_c
                    // already holds the anchorage value used in the loop.
                    Frd_s = Math.Min(Rd_f_ppc, Rd_f_apac);
                    descr += "Nrd,p = " + (Math.Round(Frd_s / 1000.0, 2)).ToString() + " kN (per trazione piastra) \n";
                    ar = new string[] { "Rsd,s", descr, "" };
                    lg_dati.Add(ar);
                    if (i_portante == 1)
                    {
                        descr = "resistenza minima di progetto a trazione per rottura degli ancoraggi lato c.a.:\n";
                        descr += "Nrd,c = " + (Math.Round(Frd_w / 1000.0, 2)).ToString() +
                                " kN (per rifollamento foratura lato trave portante) \n";
                        descr += "Nrd,p = " + (Math.Round(Frd_s / 1000.0, 2)).ToString() + " kN (per trazione piastra) \n";
                        ar = new string[] { "Rsd,s", descr, "" };
                        lg_dati.Add(ar);
                    }
                    descr = "tensione massima di compressione all'intradosso";
                    if (rotazione_rigida == 1)
                        descr += " (=0 perchè si è considerato il meccanismo di rotazione rigida)";
                    ar = new string[] { "sig,c", descr, "" };
                    lg_dati.Add(ar);

                    descr = "Resistenza di progetto a compressione lato legno : fcd = kmod * fc0,k / gM  ; con fc0,k = " +
                            (Math.Round(trave.legno.fc0k, 2)).ToString() + " N/mm2";
                    if (i_portante == 0)
                    {
                        descr = "Resistenza minima di progetto a compressione lato legno : fcd = MIN(fcd,1, fcd,2) \n";
                        descr += "- fcd,1 = kmod * fc0,k / gM  ; con fc0,k = " +
                                 (Math.Round(trave.legno.fc0k, 2)).ToString() + " N/mm2 (trave portata)";
                        descr += "- fcd,2 = kmod * fc90,k / gM * kc90  ; con fc90,k = " +
                                 (Math.Round(trave_portante.legno.fc90k, 2)).ToString() +
                                 " N/mm2 (trave portante) ; kc90 = " + red_L_x.ToString();
                    }
                    ar = new string[] { "fcd,min", descr, "" };
                    lg_dati.Add(ar);
                    // Only the first two columns of each legend row are copied into the
                    // rectangular array. Null entries, such as the unused cells of the header row,
                    // stay null.
                    int nr = lg_dati.Count;
                    n_cols = 2;
                    legenda_dati = new string[nr, n_cols];
                    int k;
                    for (i = 0; i < nr; i++)
                        for (k = 0; k < n_cols; k++)
                            if (lg_dati[i][k] != null)
                                legenda_dati[i, k] = lg_dati[i][k];
                    xNd = clFunctionExtra.stampa_xml_tab_legenda_gen(ref unione.xStampaExtra,
                                                                     legenda_dati,
                                                                    "legenda verifica piastra sup",
                                                                    "verifica_unione",
                                                                    "legenda verifica piastra sup",
                                                                    ref frmMain.StampaSetting_Gen);
                    // The helper returns null for an empty legend. Otherwise the legend node is
                    // appended, and its first row is merged across both columns and set bold.
                    if (xNd != null) //null se vuota
                    {
                        unione.xStampaExtra.AppendChild(xNd);
                        XmlNode xNd_legenda = xNd.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)xNd).SetAttribute("merge", n_cols.ToString() + "|1");
                        ((XmlElement)xNd).SetAttribute("style", "bold");
                    }
                }
                XmlNode xNd_tab = unione.XmlDoc.CreateElement("tabella");
                // The table node is looked up by name in the print XML, so a repeated call reuses
                // the same node. A new node is created and appended only when none exists.
                xNd_tab = unione.xStampaExtra.SelectSingleNode("tabella[@nome='tabella_verifiche_piastra_sup']");
                if (xNd_tab == null)
                {
                    xNd_tab = unione.XmlDoc.CreateElement("tabella");
                    unione.xStampaExtra.AppendChild(xNd_tab);
                    ((XmlElement)xNd_tab).SetAttribute("nome", "tabella_verifiche_piastra_sup");
                }

                // There are 12 columns, plus one Rsd,c column for a concrete support. Rows are the
                // title, the headers, the units and one row per load combination.
                n_cols = 12 + i_portante;
                n_rows = trave.carichi.Count + 3;
                string[,] tabella = new string[n_rows, n_cols];
                // The widths string starts at 30 and adds "|40" for each further column. With 12
                // columns that is 30 followed by eleven 40s.
                w1 = "30";//w
                for (i = 1; i < n_cols; i++) w1 += "|40";
                tabella[0, 0] = "Verifica conn. piastra superiore a momento negativo";
                i = 1;
                int j = 0;
                tabella[i, j++] = "cmb";
                tabella[i, j++] = "kmod";
                tabella[i, j++] = "gM";
                tabella[i, j++] = "Mx,sd";
                tabella[i, j++] = "Mx,ecc";
                tabella[i, j++] = "Fsd,p";
                tabella[i, j++] = "Rsd,w";
                tabella[i, j++] = "Rsd,s";
                if (i_portante == 1)
                    tabella[i, j++] = "Rsd,c";
                tabella[i, j++] = "sig,c";
                tabella[i, j++] = "fcd";
                tabella[i, j++] = "c.sic";
                tabella[i, j++] = "status";
                i++; j = 0;
                tabella[i, j++] = "";
                tabella[i, j++] = "";
                tabella[i, j++] = "";
                tabella[i, j++] = "[kNm]";
                tabella[i, j++] = "[kNm]";
                tabella[i, j++] = "[kN]";
                tabella[i, j++] = "[kN]";
                tabella[i, j++] = "[kN]";
                if (i_portante == 1)
                    tabella[i, j++] = "[kN]";
                tabella[i, j++] = "[N/mm2]";
                tabella[i, j++] = "";
                tabella[i, j++] = "min.";
                tabella[i, j++] = "verif.";
                fk = "Verifica a trazione piastra superiore a momento negativo";
                ftw = 3;
                // The minimums start from the values already stored on the connection, so this
                // check can only lower a safety factor found by earlier checks.
                double csic_min = unione.status_verifica_csic;
                double csic_min_s = unione.status_verifica_csic_sism;
                foreach (clCarico cr in trave.carichi)
                {
                    //40.040 - aggiunto momento negativo
                    double Mx_inf = cr.Mx;
                    // Shear Fy acting at the eccentricity adds -Fy * ecc. For example, Mx = -20
                    // and Fy = 50 with ecc = 0.1 give -5 and Mxsd = -25.
                    double Mx = -cr.Fy * eccFz_m; //taglio per eccentricità rispetto al centro taglio dei connettori
                    Mxsd = Mx_inf + Mx;
                    // Only negative bending loads the top plate, so a positive total is clamped to
                    // 0 and no tension check follows for that combination.
                    if (Mxsd > 0)
                        Mxsd = 0;
                    cr.classe_servizio = unione.classe_servizio;
                    descr = "Analisi sollecitazioni - comb n° " + cr.numero.ToString();
                    double kmod = cr.Kmod(unione.Norma);
                    double gm_1 = cr.gammaMu(unione.Norma, legname_class, legname_colonna_DM18, unione.gM_sism_2018,
                                             1);
                    // fc_risk is the per-combination factor from kmod, gammaM and the seismic and
                    // ductility settings. Characteristic strengths and resistances are multiplied
                    // by it.
                    double fc_risk = cw(kmod, gm_1, unione.beta_cicl_sism, cr.combinazione_tipo, unione.duttilita_richiesta,
                                         unione.FC);
                    // The compression strength used at the bottom is the smallest of the
                    // supported-beam strength, the raised perpendicular strength of a timber
                    // support, and the concrete fcd.
                    double FCD_intra = fc_risk * trave.legno.fc0k;
                    if (i_portante == 0)
                        FCD_intra = Math.Min(FCD_intra, fc_risk * fcdy2);
                    if (i_portante == 1)
                        FCD_intra = Math.Min(FCD_intra, fcdz);
                    // Element 0 of the returned array is the peak bottom compression stress and
                    // element 1 the top tension force. The tension is divided by 1000 just after.
                    nz_intra = func_calcola_Ft_stress_block(FCD_intra, trave.h, trave.b, Mxsd, 0, 0);
                    sig_lam_act = nz_intra[0];
                    // Rigid rotation puts the whole moment on a lever arm equal to the beam depth
                    // and drops the compression check. For example, Mxsd = -25 and h = 400 give
                    // 62500, that is Ftz = 62.5.
                    if (rotazione_rigida == 1)
                    {
                        nz_intra[1] = -1000000.0 * Mxsd / trave.h;
                        sig_lam_act = 0;
                    }
                    double Ftz = nz_intra[1] / 1000.0;

                    // The connector group resistance becomes a design value through fc_risk. Plate
                    // and anchorage resistances are only converted to kN.
                    Fszc = fc_risk * Fvrdw_ap / 1000.0;
                    Ftzc = Rd_caps / 1000.0;
                    double Rsd_c = Frd_c / 1000.0;
                    ftw = 3;
                    // The value 999 is the ratio kept when a check does not apply. A combination
                    // with no tension and no compression reports 999 and OK.
                    double CSIC_w3 = 999;
                    double CSIC_nt = 999;
                    double CSIC_nc = 999;
                    double CSIC_ant = 999;
                    if (Ftz > 0) //trazione-estradosso->compressione lato intradosso
                    {
                        // Each ratio is resistance over action and is folded into CSIC_w3 with
                        // Min, so CSIC_w3 ends as the lowest active ratio. For example, 80/62.5 =
                        // 1.28 and then 50/62.5 = 0.8 give 0.8.
                        CSIC_ant = Fszc / Ftz;
                        if (CSIC_ant < 1)
                        {
                            descr = "Trazione eccessiva sulla piastra di estradosso:\n rottura lato connettori legno: Rsd,w = " +
                                    (Math.Round(Fszc, 2)).ToString() +
                                    " < Fsd,p = " +
                                    (Math.Round(Ftz, 2)).ToString() +
                                    " kN";
                            unione.xml_add_msg_marked(descr, "verifica_psup", fk, "verifiche", true);
                        }
                        CSIC_ant = Math.Min(CSIC_ant, CSIC_w3);
                        CSIC_w3 = CSIC_ant;
                        CSIC_nt = Ftzc / Ftz;
                        if (CSIC_nt < 1)
                        {
                            descr = "Trazione eccessiva sulla piastra di estradosso:\n rottura piastra acciaio: Rsd,s = " +
                                    (Math.Round(Ftzc, 2)).ToString() +
                                    " < Fsd,p = " +
                                    (Math.Round(Ftz, 2)).ToString() +
                                    " kN";
                            unione.xml_add_msg_marked(descr, "verifica_psup", fk, "verifiche", true);
                        }
                        CSIC_nt = Math.Min(CSIC_nt, CSIC_w3);
                        CSIC_w3 = CSIC_nt;
                        if (i_portante == 1)
                        {
                            // The anchorage ratio is checked only for a concrete support. For a
                            // timber support, the supporting connectors already limit the group
                            // resistance Fszc.
                            CSIC_nc = Rsd_c / Ftz;
                            if (CSIC_nc < 1)
                            {
                                string xrt = "";
                                if (i_portante == 0)
                                    xrt = "connettori legno trave portante";
                                if (i_portante == 1)
                                    xrt = "ancoraggi c.a.";
                                descr = "Trazione eccessiva sulla piastra di estradosso:\n rottura lato " +
                                        xrt +
                                        ": Rsd,c = " +
                                        (Math.Round(Rsd_c, 2)).ToString() +
                                        " < Fsd,p = " +
                                        (Math.Round(Ftz, 2)).ToString() +
                                        " kN";
                                unione.xml_add_msg_marked(descr, "verifica_psup", fk, "verifiche", true);
                            }
                        }
                        CSIC_nc = Math.Min(CSIC_nc, CSIC_w3);
                        CSIC_w3 = CSIC_nc;
                    }
                    double CSIC_comp = 999;
                    if (sig_lam_act > 0) //compressione - intradosso
                    {
                        // Compression is checked as design strength over peak stress. It runs only
                        // when the stress block returned a positive stress.
                        CSIC_comp = FCD_intra / sig_lam_act;
                        if (CSIC_comp < 1)
                        {
                            descr = "Compressione eccessiva all'intradosso della trave in legno:\n sigma,c = " +
                                    (Math.Round(sig_lam_act, 2)).ToString() +
                                    " > fcd = " +
                                    (Math.Round(FCD_intra, 2)).ToString() +
                                    " N/mm2";
                            unione.xml_add_msg_marked(descr, "verifica_psup", fk, "verifiche", true);
                        }
                        CSIC_comp = Math.Min(CSIC_comp, CSIC_w3);
                        CSIC_w3 = CSIC_comp;
                    }

                    i++;
                    j = 0;
                    tabella[i, j++] = cr.numero.ToString();
                    tabella[i, j++] = kmod.ToString();
                    tabella[i, j++] = gm_1.ToString();
                    tabella[i, j++] = (Math.Round(Mx_inf, 2)).ToString();
                    tabella[i, j++] = (Math.Round(Mx, 2)).ToString();
                    tabella[i, j++] = (Math.Round(Ftz, 2)).ToString();
                    tabella[i, j++] = (Math.Round(Fszc, 2)).ToString();
                    tabella[i, j++] = (Math.Round(Ftzc, 2)).ToString();
                    if (i_portante == 1)
                        tabella[i, j++] = (Math.Round(Rsd_c, 2)).ToString();
                    tabella[i, j++] = (Math.Round(sig_lam_act, 1)).ToString();
                    tabella[i, j++] = (Math.Round(FCD_intra, 2)).ToString();
                    tabella[i, j++] = (Math.Round(CSIC_w3, 2)).ToString();
                    string xtest = "OK";
                    // Any governing ratio below 1 marks the row as failed, while the row is still
                    // written.
                    if (CSIC_w3 < 1)
                        xtest = "NoVer";
                    tabella[i, j++] = xtest;
                    // A new overall minimum also records the combination number as critical and
                    // stores the value on the connection.
                    if (CSIC_w3 < csic_min)
                    {
                        csic_min = CSIC_w3;
                        unione.num_cmb_crit = cr.numero;
                        unione.status_verifica_csic = csic_min;
                    }
                    // A negative stored seismic minimum means none is set yet. Only combinations
                    // of type 2 update it, and they name the critical combination when they are
                    // below the overall minimum.
                    if (CSIC_w3 < csic_min_s || csic_min_s < 0)
                    {
                        if (cr.combinazione_tipo == 2)
                        {
                            csic_min_s = CSIC_w3;
                            unione.status_verifica_csic_sism = csic_min_s;
                            if (csic_min_s < csic_min)
                                unione.num_cmb_crit = cr.numero;
                        }
                    }
                }//next cr
                // When a maximum number of printed checks is set, the table is condensed around
                // the critical combination before it is written.
                if (unione.stampa_num_max_verifiche != 0)
                    tabella = ArrData_Tabulato_sintesi(tabella, ftw, 1, unione.num_cmb_crit, 0);
                stampa_xml_crea_tabella(ref unione.XmlDoc,
                                        ref xNd_tab,
                                        n_rows,
                                        n_cols,
                                        "tabella_verifica_sollecitazioni",
                                        w1,
                                        "c",
                                        TabellaBorders,
                                        "verifica sollecitazioni",
                                        "",
                                        tabella);
                // The title row is merged across all columns and set bold, and the minimum safety
                // factor is appended to its text.
                xNd_tab_row = xNd_tab.ChildNodes[0].ChildNodes[0];
                ((XmlElement)xNd_tab_row).SetAttribute("merge", n_cols.ToString() + "|1");
                ((XmlElement)xNd_tab_row).SetAttribute("style", "bold");
                xNd_tab_row.InnerText = xNd_tab_row.InnerText + " - c.sic. min = " + (Math.Round(csic_min, 2)).ToString();
                i = 0;
                // The units row is scanned for the "[N/mm2]" cell. That cell is merged over two
                // columns, so sig,c and fcd share one unit label.
                for (i = 0; i < n_cols; i++)
                    if (tabella[2, i].Trim() == "[N/mm2]")
                    {
                        //setto la colonna j1-2
                        xNd_tab_row = xNd_tab.ChildNodes[2].ChildNodes[i];
                        ((XmlElement)xNd_tab_row).SetAttribute("merge", "2|1");
                        break;
                    }
                #endregion

                return 1;
            }
            catch (Exception ex)
            {
                // The message shows the exception text. The method then falls through to return 0.
                MessageBox.Show("Impossibile effettuare la verifica della piastra di estradosso a momento negativo:\n" + ex.Message,
                                "Verifica piastra sup.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return 0;
        }

        /// <summary>
        /// Resets a connector's computed strength values in all cases. For tipo 2 it also clears
        /// the drawing block, type, head and shank sizes, sets dh to -2, and rebuilds the
        /// description as "vite dxL" from the current d and L.
        /// </summary>
        public static void connettore_inizializza_dati(clConnettore vite)
        {
            if (vite == null) return;
            //inizializza vite se è vtipo=2 x dati calcolati
            vite.Myk_espl = 0;
            vite.Ftensk = 0;
            vite.faxk = 0;
            vite.fax_espl = 0;
            // Connectors of other types keep their descriptive and geometric data. Only the four
            // computed values above are cleared.
            if (vite.tipo != 2) return;

            vite.libblk2D = "";
            vite.vite_tipo = "";
            vite.fheadk = 0;
            //5.3-009
            vite.vite_h_testa = 0;
            vite.dh = -2;
            vite.descrizione = "vite " + vite.d.ToString() + "x" + vite.L.ToString();
            vite.descrizione_espl = "";//nuova
            vite.vite_ds = 0;
            vite.vite_d2 = 0;
        }



    }
}
