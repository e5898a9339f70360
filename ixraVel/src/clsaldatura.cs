/*
 * Models a welded joint as a group of weld beads and checks it against the steel's design weld
 * strength. imposta_cordoni_da_sezione builds the beads for an HEA section, verifica_dati enforces
 * the minimum throat, calcola_geometria derives group areas, centroids, inertias and extreme
 * distances, and calcola_sig_id turns the six load components into a governing equivalent stress.
 * The beads share state through public fields: calcola_geometria writes Pg, Av, Avx, Avy, Ixg,
 * Iyg, Ip, Ipx, Ipy and cordoni_dJ, and calcola_sig_id reads them after recomputing them itself. A
 * bead whose effective length falls below max(6a, 30) has zero area and adds nothing to any sum.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Win32.SafeHandles;

using System.Windows.Forms;

using VDProLib5;

namespace ixraVel
{
    /// <summary>
    /// Weld group: input geometry and loads, plus the derived section properties and check results.
    /// </summary>
    public class clSaldatura
    {
        //***************************************
        //INPUT RICHIESTO AL CALCOLATORE
        public int numero = 1;
        public string nome = "saldatura";
        public string descrizione = "";
        public string tag = "";
        /// <summary>
        /// Indexed by tipo; verifica_dati acts only when tipo is 0, the first entry.
        /// </summary>
        public string[] tipi = { "cordoni angolo", "completa penetrazione", "parziale penetrazione" };
        public string[] metodi_verifica = { "metodo direzionale", "sezione ribaltata" };
        /// <summary>
        /// While this is 0, verifica_dati returns without checking anything.
        /// </summary>
        public int esiste = 0;
        /// <summary>
        /// calcola_geometria and calcola_sig_id raise this to 2 when any bead is a pair; neither
        /// sets it back to 1.
        /// </summary>
        public int numero_cordoni = 1;

        public string colorstring = "(111,130,149)";
        public bool colorbylayer = true;
        public double colorTransparency = 1;
        public string layername = "kip_saldatura";

        /// <summary>
        /// Filled by CDS_copia_carichi_da_asta from the loads of asta.
        /// </summary>
        public List<clCarico> Carichi = new List<clCarico>(); //potrei usare direttamente quelli dell'asta collegata!
        public List<clParametro> Parametri = new List<clParametro>();

        public clMaterialeAcciaio acciaio = new clMaterialeAcciaio();

        /// <summary>
        /// The beads of the group; calcola_geometria and calcola_sig_id both walk this list in
        /// order.
        /// </summary>
        public List<clSaldaturaCordone> Cordoni = new List<clSaldaturaCordone>();
        //**************************************
        //OUTPUT

        //risultati verifiche
        public int tv = 1;

        public int tipo = 0;
        public int metodo_verifica = 0;

        public int pg = 1;
        public int stampa = 1;

        /// <summary>
        /// After calcola_geometria, the sum of Leff times numero_cordoni over the effective beads.
        /// </summary>
        public double Ltot = 0;
        /// <summary>
        /// If it is 0, verifica_dati replaces it with the smallest positive bead throat;
        /// calcola_geometria then leaves it equal to the last bead's throat.
        /// </summary>
        public double a; //gola media efficace sul gruppo di cordoni
        public double cordoni_dist;
        public vdmatrix MatrX;

        //matrice connessione per analisi grafica
        public List<string[]> ListMatrX = new List<string[]>();

        /// <summary>
        /// Sum over beads of each bead's own inertia, split by direction, plus area times the
        /// squared y distance from Pg.
        /// </summary>
        public double Ixg; //inerzia rispetto al baricentro del gruppo di cordoni
        public double Iyg; //..
        /// <summary>
        /// Sum of horizontally projected area times squared y distance plus vertically projected
        /// area times squared x distance, both taken from Pg.
        /// </summary>
        public double Ip;
        /// <summary>
        /// Horizontally projected areas times squared y distances from noT, the centroid of those
        /// projections; Ipy does the same with poT.
        /// </summary>
        public double Ipx;
        public double Ipy;
        /// <summary>
        /// Total effective area of all beads, used for the axial and direct shear stresses.
        /// </summary>
        public double Av;
        /// <summary>
        /// Sum of A·|cos(Rxy)| over the beads, each term rounded to a whole number; for A = 500 at
        /// 30°, Avx gains 433 and Avy gains 250.
        /// </summary>
        public double Avx;
        public double Avy;

        public double n_ort; //normali asse ortogonale cordone
        public double n_par; //normali asse parallelo cordone
        public double t_ort; //taglio perpendicolare asse cordone
        public double t_par; //taglio parallelo asse cordone

        public double sig_ort; //normali dei cordoni asse ortogonale cordone
        public double sig_par; //normali dei cordoni asse parallelo cordone
        public double tau_ort; //tagli dei cordoni perpendicolare asse cordone
        public double tau_par; //tagli dei cordoni parallelo asse cordone
        public double sig_id;
        public double fwd;

        //save results
        public XmlNode xVerifiche;
        public XmlNode xStampa;

        // rif aste collegate
        public double[] Pin = new double[3];  //punto inserimento 3d
        /// <summary>
        /// Source of the loads copied into Carichi.
        /// </summary>
        public clTrave asta = new clTrave();

        public string[] Carichi_opt_verifica_descr = { "completa", "solo positivo", "solo negativo", "nessuna" };

        public int Carichi_opt_verifica_rif = 1; // 1=completa, 2=solo positivo, 3=solo negativo, 4=nessuna
        public int[] Carichi_opt_verifica_carichi = { 0, 0, 1, 0, 0, 2 }; //controlla se il carico è accttto o no ai fini verifica

        public int carichi_show = 1;

        //tmp DXF
        public string FileDXF_import = "";

        //tmp variabili varie
        public double[] Pg = new double[2];
        /// <summary>
        /// Extremes of the bead end points around Pg: [0] largest x, [1] most negative x, [2]
        /// largest y, [3] most negative y, stored as magnitudes. Each starts at zero, so a side
        /// with no points stays 0.
        /// </summary>
        public double[] cordoni_dJ = new double[4];

        /// <summary>
        /// Partial factor in fw,d = fuk / (beta · gamma_w).
        /// </summary>
        public double gamma_w = 1.25;

        /// <summary>
        /// [1] counts beads with a non-negligible cosine, [2] those with a non-negligible sine, and
        /// [0] their sum, so a 45° bead is counted twice.
        /// </summary>
        public int[] num_cordoni_eff = new int[3]; // totale, verticali, orizzontali 

        /// <summary>
        /// Copies the geometry of a bead into a new bead numbered Count + 1 and appends it to
        /// Cordoni. A null source returns a fresh bead that is not appended. Stress results,
        /// distances, P_text and Parametri are not carried over, and Pin gets its own two-element
        /// array.
        /// </summary>
        public clSaldaturaCordone cordone_copy(clSaldaturaCordone cordoneOr)
        {
            clSaldaturaCordone cord = new clSaldaturaCordone();
            if (cordoneOr == null) return cord;

            cord.a = cordoneOr.a;
            cord.dist_cordoni = cordoneOr.dist_cordoni;
            cord.L = cordoneOr.L;
            cord.numero = this.Cordoni.Count + 1;
            cord.numero_cordoni = cordoneOr.numero_cordoni;
            cord.piastra_dx = cordoneOr.piastra_dx;
            cord.piastra_lato = cordoneOr.piastra_lato;
            cord.Pin = new double[] { cordoneOr.Pin[0], cordoneOr.Pin[1] };
            cord.Rxy = cordoneOr.Rxy;
            cord.tag = cordoneOr.tag;
            cord.verso = cordoneOr.verso;
            this.Cordoni.Add(cord);
            return cord;
        }
        public string blkname_2D
        {
            // With nome "saldatura" and numero 1 this gives "blk_saldatura-1_2D"; the setter
            // discards any value.
            get { return ("blk_" + nome + "-" + numero.ToString() + "_2D"); }
            set { }
        }

        public string blkname_3D
        {
            get { return ("blk_" + nome + "-" + numero.ToString() + "_3D"); }
            set { }
        }


        /// <summary>
        /// Replaces Carichi with new clCarico objects filled by copia_da_carico from each load of
        /// asta, in the same order.
        /// </summary>
        public void CDS_copia_carichi_da_asta()
        {
            this.Carichi.Clear();
            clCarico curCar;
            foreach (clCarico newcar in this.asta.carichi)
            {
                curCar = new clCarico();
                curCar.copia_da_carico(newcar);
                this.Carichi.Add(curCar);
            }
        }

        /// <summary>
        /// Checks only welds with tipo 0 and esiste not 0. A warning is written only when
        /// b_write_warning is set and xmessaggi is not null. With b_auto_correct set, low throats
        /// are raised and the geometry is recomputed.
        /// </summary>
        public void verifica_dati(ref XmlNode xmessaggi,bool b_write_warning,bool b_auto_correct,string title,string extra_msg)
        {

            //valori od else min accettabili
            if (this.tipo>0|| this.esiste==0) return;

            string verifica_name= title;
            // An empty title gets a default name built from descrizione.
            if(title=="") verifica_name= "controllo saldatura "+ this.descrizione; 
            string testcase="controllo_saldatura";
            string txt = "";
            if (extra_msg == "") extra_msg = "verifiche";


            bool b_correct = false;
            double amin = this.a;
            // A zero group throat is derived from the beads; with bead throats 5, 0 and 4 the
            // result is 4, and with no positive throat it stays 0 and falls into the check below.
            if (this.a == 0)
            {
                //calcolo gola come il modulo del piu piccolo tra gli spessori dei
                //cordoni facenti parte della saldatura
                amin = -1;
                foreach (clSaldaturaCordone cord in this.Cordoni)
                {
                    if (cord != null)
                    {
                        // The first positive throat seeds amin, and later ones can only lower it.
                        if (cord.a > 0 && amin == -1) amin = cord.a;
                        if (cord.a > 0) amin = Math.Min(cord.a, amin);
                    }
                }
                if (amin == -1) amin = 0;
                this.a = amin;
            }

            //check generali valore min elementi geometrici di saldatura.
            //almeno Amin>3mm (EN 1993-1-8 Fig.4.2-4.4 par. 4.5.2)
            if (this.a < 3)
            {
                txt = "altezza di gola efficace < 3 mm ";
                // Both the group throat and every bead throat below 3 are set to 3.
                if (b_auto_correct)
                {
                    txt = txt + ", verrà automaticamente posta aw=3 mm";
                    this.a = 3;
                    foreach (clSaldaturaCordone cord in this.Cordoni)
                    {
                        if (cord.a < 3) cord.a = 3;
                    }
                    b_correct = true;
                }
                txt = txt + " [UNI EN 1993-1-8[4], par 4.5.2]";
                if (b_write_warning == true && xmessaggi != null)
                    clFunctionsGen.xml_add_msg_marked(xmessaggi, txt, testcase, verifica_name, extra_msg, true);
            }

            foreach (clSaldaturaCordone cord in this.Cordoni)
            {
            }

            //se ho eseguito correzioni ricalcolo
            if (b_correct == true)
            {
                this.calcola_geometria();
            }

        }



        /// <summary>
        /// Works in two passes over Cordoni. The first sums areas, first moments of the reference
        /// points and the projected areas, which gives Pg, noT and poT. The second needs those
        /// centroids to accumulate distances, inertias and the extreme offsets in cordoni_dJ.
        /// </summary>
        public void calcola_geometria()
        {

            double Sx, Sy, MSg, nx, ny, rx, ry, cosalfa, sinalfa, L, A_cordone, lato, A2;

            double[] PP = new double[2];
            double[] dPgcor = new double[2];
            double[] dPgcor_x = new double[2];
            double[] dPgcor_y = new double[2];

            //calcolo caratteristiche di inerzia set di puntamenti
            //inizializzazione
            //cordoni su asse y=verticali, x=orizzontali
            MSg = 0;
            Sx = 0; Sy = 0;
            Ipx = 0; Ipy = 0;
            Avx = 0; Avy = 0;

            double rxt, ryt, rxsd;
            double[] noT = new double[2];
            double[] poT = new double[2];
            double[] quG = new double[2];
            double[] ruG = new double[2];

            // Counts are rebuilt from zero on every call.
            this.num_cordoni_eff = new int[3];

            foreach (clSaldaturaCordone cord in this.Cordoni)
            {
                if (cord.numero_cordoni == 2) this.numero_cordoni = 2;
                this.a = cord.a;
                // Rxy is stored in degrees.
                double alfa = Math.PI * cord.Rxy / 180;
                cosalfa = Math.Cos(alfa);
                sinalfa = Math.Sin(alfa);

                // Ltot gathers here too but is zeroed before the second pass and rebuilt there.
                this.Ltot = this.Ltot + cord.Leff();
                L = cord.Leff();

                // Beads with zero effective length contribute to no sum.
                if (L > 0)
                {
                    lato = cord.dist_cordoni;
                    A_cordone = cord.A();

                    // Rounding to one decimal treats |cos| or |sin| below 0.05 as zero; an 88°
                    // bead has cos ≈ 0.035 and is not counted in [1].
                    if (Math.Round(Math.Abs(cosalfa), 1) > 0) this.num_cordoni_eff[1] = this.num_cordoni_eff[1] + 1;
                    if (Math.Round(Math.Abs(sinalfa), 1) > 0) this.num_cordoni_eff[2] = this.num_cordoni_eff[2] + 1;
                    Avx = Avx + Math.Round((A_cordone * Math.Abs(cosalfa)), 0);
                    Avy = Avy + Math.Round((A_cordone * Math.Abs(sinalfa)), 0);

                    MSg = MSg + A_cordone;
                    // Reference point: the point geomPolar gives from Pin along alfa at half the
                    // nominal length L, not Leff.
                    PP = clFunctionsGen.geomPolar(cord.Pin, alfa, cord.L / 2);
                    Sx = Sx + A_cordone * PP[0];
                    Sy = Sy + A_cordone * PP[1];

                    // First moments of the horizontally projected areas, giving their centroid
                    // noT; ruG does the same for the vertical projections and poT.
                    quG[0] = quG[0] + A_cordone * Math.Abs(cosalfa) * PP[0];
                    quG[1] = quG[1] + A_cordone * Math.Abs(cosalfa) * PP[1];

                    ruG[0] = ruG[0] + A_cordone * Math.Abs(sinalfa) * PP[0];
                    ruG[1] = ruG[1] + A_cordone * Math.Abs(sinalfa) * PP[1];
                }
            }



            num_cordoni_eff[0] = num_cordoni_eff[1] + num_cordoni_eff[2];
            Pg[0] = Sx / MSg;
            Pg[1] = Sy / MSg;

            Avx = Math.Round(Avx, 0);
            Avy = Math.Round(Avy, 0);

            // Dividing by a zero projected area gives NaN or infinity, so the centroid is reset to
            // the origin in that case.
            noT[0] = quG[0] / Avx;
            noT[1] = quG[1] / Avx;
            if (Avx == 0) noT = new double[2];
            poT[0] = ruG[0] / Avy;
            poT[1] = ruG[1] / Avy;
            if (Avy == 0) poT = new double[2];


            // Properties are zeroed before the second pass, so repeated calls do not accumulate.
            Av = MSg;
            Ixg = 0;
            Iyg = 0;
            Ipx = 0;
            Ipy = 0;
            Ip = 0;
            this.cordoni_dJ = new double[4];
            Ltot = 0;


            foreach (clSaldaturaCordone cord in this.Cordoni)
            {
                double alfa = Math.PI * cord.Rxy / 180;
                cosalfa = Math.Cos(alfa);
                sinalfa = Math.Sin(alfa);
                L = cord.L;
                double LL = cord.Leff();
                double l1;
                // Fresh distance arrays make skipped beads report zeros instead of values from an
                // earlier call.
                cord.dist_Pg = new double[2];
                cord.dist_Pgx = new double[2];
                cord.dist_Pgy = new double[2];

                if (LL > 0)
                {
                    // A paired bead adds its effective length twice.
                    Ltot = Ltot + LL * cord.numero_cordoni;

                    A_cordone = cord.A();
                    // Sx and Sy are reused here as the bead's horizontally and vertically
                    // projected areas.
                    Sx = A_cordone * Math.Abs(cosalfa);
                    Sy = A_cordone * Math.Abs(sinalfa);
                    PP = clFunctionsGen.geomPolar(cord.Pin, alfa, cord.L / 2);
                    cord.dist_Pg[0] = Math.Abs(Pg[0] - PP[0]);
                    cord.dist_Pg[1] = Math.Abs(Pg[1] - PP[1]);

                    cord.dist_Pgx[0] = Math.Abs(noT[0] - PP[0]); //distanza coporrasione cordoni bariceno asse perpendicolare
                    cord.dist_Pgx[1] = Math.Abs(noT[1] - PP[1]); //distanza coporrasione cordoni ordinata perpendicolare
                    cord.dist_Pgy[0] = Math.Abs(poT[0] - PP[0]);
                    cord.dist_Pgy[1] = Math.Abs(poT[1] - PP[1]);

                    // Horizontally projected areas act with y distances from noT and vertical ones
                    // with x distances from poT.
                    Ipx = Ipx + Sx * cord.dist_Pgx[1] * cord.dist_Pgx[1];
                    Ipy = Ipy + Sy * cord.dist_Pgy[0] * cord.dist_Pgy[0];

                    // The same projected areas, this time with distances from the overall centroid
                    // Pg.
                    rx = Sx * cord.dist_Pg[1] * cord.dist_Pg[1];
                    ry = Sy * cord.dist_Pg[0] * cord.dist_Pg[0];
                    Ip = Ip + rx + ry;

                    // The offset is multiplied by 0, so this is the start point Pin.
                    PP[0] = cord.Pin[0] + 0 * cosalfa * L / 2;
                    PP[1] = cord.Pin[1] + 0 * sinalfa * L / 2;

                    // The start point updates the extreme offsets around Pg.
                    nx = PP[0] - Pg[0];
                    ny = PP[1] - Pg[1];
                    if (nx > cordoni_dJ[0]) cordoni_dJ[0] = nx;
                    if (nx < cordoni_dJ[1]) cordoni_dJ[1] = nx;
                    if (ny > cordoni_dJ[2]) cordoni_dJ[2] = ny;
                    if (ny < cordoni_dJ[3]) cordoni_dJ[3] = ny;

                    PP[0] = cord.Pin[0] + cosalfa * L;
                    PP[1] = cord.Pin[1] + sinalfa * L;
                    // The end point at full length L from geomPolar replaces the value computed
                    // just above, then updates the extremes.
                    PP = clFunctionsGen.geomPolar(cord.Pin, alfa, L);
                    nx = PP[0] - Pg[0];
                    ny = PP[1] - Pg[1];
                    if (nx > cordoni_dJ[0]) cordoni_dJ[0] = nx;
                    if (nx < cordoni_dJ[1]) cordoni_dJ[1] = nx;
                    if (ny > cordoni_dJ[2]) cordoni_dJ[2] = ny;
                    if (ny < cordoni_dJ[3]) cordoni_dJ[3] = ny;

                    // The x distance feeds Iyg and the y distance feeds Ixg.
                    rxsd = cord.dist_Pg[0];
                    ryt = cord.dist_Pg[1];

                    // The bead's own inertia is split by direction with |cos|³ and |sin|³ weights.
                    // At 0°, rx is Ilong and ry is Itrasv; at 90° they swap. The steady term
                    // A_cordone·r² is then added.
                    rx = cord.Ilong() * Math.Abs(Math.Pow(cosalfa, 3)) + cord.Itrasv() * Math.Abs(Math.Pow(sinalfa, 3));
                    ry = cord.Ilong() * Math.Abs(Math.Pow(sinalfa, 3)) + cord.Itrasv() * Math.Abs(Math.Pow(cosalfa, 3));
                    // Parallel-axis terms: with A = 400 and an x distance of 50, Iyg gains 400 ·
                    // 2500 = 1,000,000 on top of the bead's own part.
                    Iyg = Iyg + rx + A_cordone * (rxsd * rxsd);
                    Ixg = Ixg + ry + A_cordone * (ryt * ryt);

                }
            }

            // Minima are stored as magnitudes so calcola_sig_id can use them as lever arms.
            this.cordoni_dJ[0] = Math.Abs(cordoni_dJ[0]);
            this.cordoni_dJ[1] = Math.Abs(cordoni_dJ[1]);
            this.cordoni_dJ[2] = Math.Abs(cordoni_dJ[2]);
            this.cordoni_dJ[3] = Math.Abs(cordoni_dJ[3]);

        }

        /// <summary>
        /// Rebuilds Cordoni from the section. The list is cleared first, so a null section or an
        /// unsupported type leaves it empty and returns 0. The section type is read from
        /// sezione.tipi at index sezione.tipo.
        /// </summary>
        public int imposta_cordoni_da_sezione(clSezione sezione,int opt_interna,int opt_esterna,double dL)
        {

            this.Cordoni.Clear();

            if (sezione == null) return 0;

            // The section type name is looked up in sezione.tipi.
            string sz = sezione.tipi[sezione.tipo];
            // Positive dL is ignored. A negative dL shortens the web bead by |dL|, each inner
            // flange bead by |dL| and each outer bead by 2|dL|, and moves the flange start points
            // inward; with b = 300 and dL = −10, the outer beads are 280 long and start at x =
            // −140.
            if(dL>0) dL=0;

            switch (sz)
            {
                case "HEA":

                    double y;
                    double s1 = sezione.spessore_ala_lato(0, 0);
                    double s2 = sezione.spessore_anima(0)[0];
                    clSaldaturaCordone cord;

                    cord = new clSaldaturaCordone();
                    // Web bead: a pair spaced by the web thickness, running at 90° and centred on
                    // the origin; with h = 190, r = 18 and e = 10 it is 134 long and starts at (0,
                    // −67).
                    y = sezione.h - 2 * (sezione.r + sezione.e);
                    if(dL<0) y = y + dL;
                    if (y > 0)
                    {

                        cord.Pin = new double[] { 0, -y / 2 };
                        cord.L = y;
                        cord.a = this.a;
                        cord.dist_cordoni = sezione.spessore_anima(0)[0];
                        cord.numero_cordoni = 2;
                        cord.Rxy = 90;
                        this.Cordoni.Add(cord);
                    }

                    // Four single beads on the inner faces of the flanges, each from a flange edge
                    // toward the web: Rxy 0 from the left edge, 180 from the right. The length
                    // uses sezione.a while the y position uses this.a.
                    if (opt_interna == 1)
                    {
                        y = sezione.b / 2 - sezione.a / 2 - sezione.r;
                        if(dL<0) y = y + dL;

                        if (y > 0)
                        {

                            cord = new clSaldaturaCordone();
                            cord.numero = Cordoni.Count + 1;
                            cord.Pin = new double[] { -sezione.b / 2-dL, -sezione.h / 2 + s1 + a / 2 };
                            cord.L = y;
                            cord.a = this.a;
                            cord.numero_cordoni = 1;
                            cord.Rxy = 0;
                            cord.P_text = new double[] { -1, 1 };
                            this.Cordoni.Add(cord);

                            cord = new clSaldaturaCordone();
                            cord.numero = Cordoni.Count + 1;
                            cord.Pin = new double[] { sezione.b / 2+dL, -sezione.h / 2 + s1 + a / 2 };
                            cord.L = y;
                            cord.a = this.a;
                            cord.numero_cordoni = 1;
                            cord.Rxy = 180;
                            cord.P_text = new double[] { 1, 1 };
                            this.Cordoni.Add(cord);

                            cord = new clSaldaturaCordone();
                            cord.numero = Cordoni.Count + 1;
                            cord.Pin = new double[] { -sezione.b / 2-dL, sezione.h / 2 - s1 - a / 2 };
                            cord.L = y;
                            cord.a = this.a;
                            cord.numero_cordoni = 1;
                            cord.Rxy = 0;
                            cord.P_text = new double[] { -1, -1 };
                            this.Cordoni.Add(cord);

                            cord = new clSaldaturaCordone();
                            cord.numero = Cordoni.Count + 1;
                            cord.Pin = new double[] { sezione.b / 2+dL, sezione.h / 2 - s1 - a / 2 };
                            cord.L = y;
                            cord.a = this.a;
                            cord.numero_cordoni = 1;
                            cord.Rxy = 180;
                            cord.P_text = new double[] { 1, -1 };
                            this.Cordoni.Add(cord);
                        }
                    }
                    // Two single beads along the outer faces of the flanges, full width, both
                    // drawn left to right at y = ±(h/2 + a/2).
                    if (opt_esterna == 1)
                    {
                        y = sezione.b;
                        if(dL<0) y = y + 2 * dL;
                        if (y > 0)
                        {

                            cord = new clSaldaturaCordone();
                            cord.numero = Cordoni.Count + 1;
                            cord.Pin = new double[] { -sezione.b / 2-dL, -sezione.h / 2 - a / 2 };
                            cord.L = y;
                            cord.a = this.a;
                            cord.numero_cordoni = 1;
                            cord.Rxy = 0;
                            cord.P_text = new double[] { 1, -1 };
                            this.Cordoni.Add(cord);

                            cord = new clSaldaturaCordone();
                            cord.numero = Cordoni.Count + 1;
                            cord.Pin = new double[] { -sezione.b / 2-dL, sezione.h / 2 + a / 2 };
                            cord.L = y;
                            cord.a = this.a;
                            cord.numero_cordoni = 1;
                            cord.Rxy = 0;
                            cord.P_text = new double[] { 1, 1 };
                            this.Cordoni.Add(cord);
                        }
                    }
                    break;

                // Other section types leave Cordoni empty and report 0.
                default:
                    return 0;

            }

            //verifica dati
            XmlNode xmessaggi = null;
            this.acciaio.calcola_fu_fy();
            this.verifica_dati(ref xmessaggi, true, true, "", "verifiche");

            //calcolo
            this.calcola_geometria();
            return 1;
        }


        /// <summary>
        /// ricava beta dalle caratteristiche dell'acciaio
        /// </summary>
        /// <param name="acciaio">stringa nome acciaio</param>
        /// <returns>valore di beta</returns>
        public double beta(string acciaio)
        {

            // Name match ignores case, and any name not listed gets the default; "S355" gives 0.9.
            double beta = 0.8;
            if (acciaio.ToLower() == "s275") beta = 0.85;
            if (acciaio.ToLower() == "s355") beta = 0.9;
            if (acciaio.ToLower() == "s420") beta = 1;
            if (acciaio.ToLower() == "s460") beta = 1;
            return beta;
        }

        public double beta1(string acciaio)
        {
            // Same lookup style, default 0.85; s275 and s355 give 0.7, s420 and s460 give 0.62.
            double beta = 0.85;
            if (acciaio.ToLower() == "s275") beta = 0.7;
            if (acciaio.ToLower() == "s355") beta = 0.7;
            if (acciaio.ToLower() == "s420") beta = 0.62;
            if (acciaio.ToLower() == "s460") beta = 0.62;
            return beta;
        }

        public double beta2(string acciaio)
        {
            // Same lookup style, default 1.00; s275 and s355 give 0.85, s420 and s460 give 0.75.
            double beta = 1.00;
            if (acciaio.ToLower() == "s275") beta = 0.85;
            if (acciaio.ToLower() == "s355") beta = 0.85;
            if (acciaio.ToLower() == "s420") beta = 0.75;
            if (acciaio.ToLower() == "s460") beta =0.75;
            return beta;
        }


        ////////////////
        //verifiche sui cordoni
        ////////////////
        public double[] calcola_sig_id(double Fx_kN,double Fy_kN, double Fz_kN, double Mx_kN, double My_kN, double Mz_kN,bool N_solo_traz)
        {

            double sig;
            double Tw;
            double ff;
            double dov, ott, dox, otx, spx, spy, sptot;
            double[] Xtmp = new double[4];

            // √2/2 ≈ 0.707 splits a normal stress on the throat equally into σ⊥ and τ⊥.
            double r2 = Math.Sqrt(2) / 2;


            //calcolo delle caratteristiche.
            this.calcola_geometria();

            double r1 = Avx / (Avx + Avy);
            // Fx and Fy are summed with their signs and spread over the whole area; Fx = 10, Fy =
            // 5 and Av = 1000 give 15.
            double tau_Fxy = 1000 * (Fx_kN + Fy_kN) / Av; //calcoliamo sempre le tensioni sulla sigola gola per un fattore cons
            double sig_Fz = 1000 * (Fz_kN) / Av;

            // The axial stress is dropped when Fx_kN is negative and only tension is requested.
            if (N_solo_traz == true && Fx_kN < 0) sig_Fz = 0;


            //sollecitazioni valutate sui cordoni Longitudinali e Trasversali
            //spx = kN/m * m * rad
            spx = -1 * ((Mx_kN * 1000) / Ixg) * 1000 * cordoni_dJ[3];
            spy = ((Mx_kN * 1000) / Ixg) * 1000 * cordoni_dJ[2];

            dox = -1 * ((My_kN * 1000) / Iyg) * 1000 * cordoni_dJ[1];
            dov = ((My_kN * 1000) / Iyg) * 1000 * cordoni_dJ[0];

            // A zero moment forces zero stress, so a zero inertia cannot produce 0/0 = NaN.
            if (Mx_kN == 0)
            {
                spy = 0;
                spx = 0;
            }

            if (My_kN == 0)
            {
                dov = 0;
                dox = 0;
            }


            /////////////////
            //calcolo della sigid
            /////////////////

            sptot = Math.Max(Math.Abs(spx + dox + sig_Fz), Math.Abs(spx + dov + sig_Fz));
            sptot = Math.Max(sptot, Math.Abs(spy + dox + sig_Fz));
            sptot = Math.Max(sptot, Math.Abs(spy + dov + sig_Fz));

            // σ⊥ = τ⊥ = 0.707·s; a combined 100 with no shear gives √(5000 + 3·5000) ≈ 141.4.
            sptot = sptot * r2;
            ott = sptot;
            sig_id = Math.Sqrt(sptot * sptot + 3 * (ott * ott + tau_Fxy * tau_Fxy));

            //calcolo della fw,d
            ff = beta(acciaio.classi[acciaio.classe]);
            acciaio.calcola_fu_fy();
            Tw = acciaio.fuk / (ff * gamma_w);

            Xtmp[0] = sig_id;
            Xtmp[1] = Tw;
            // [2] keeps its initial 0 when the check fails.
            if (sig_id <= Tw) Xtmp[2] = 1;
            if (sig_id == 0) Xtmp[3] = 999;
            else Xtmp[3] = Tw / sig_id;
            if (Av == 0)
            {
                Xtmp[3] = 0;
                Xtmp[0] = 9999;
            }

            // The rounded value is what the final re-evaluation compares against.
            this.fwd = Math.Round(Tw, 2);

            //verifico i singoli cordoni
            foreach (clSaldaturaCordone cord in this.Cordoni)
            {
                if (cord.numero_cordoni == 2) this.numero_cordoni = 2;
                double alfa = Math.PI * cord.Rxy / 180;
                double cosalfa = Math.Cos(alfa);
                double sinalfa = Math.Sin(alfa);
                double L = cord.Leff();

                // Bead stresses are rebuilt from zero on each call.
                cord.tau_ort = 0;
                cord.sigma_ort = 0;
                cord.tau_p = 0;
                
                if(L > 0)
                {
                    double A_cordone = cord.A();
                    if (A_cordone != 0)
                    {
                        double coseffettivo = A_cordone * Math.Abs(cosalfa);
                        double sinseffettivo = A_cordone * Math.Abs(sinalfa);

                        double[] PP = clFunctionsGen.geomPolar(cord.Pin, alfa, cord.L / 2);
                        // Direct shear: a bead with a horizontal projection takes |Fx|·1000/Avx
                        // and one with a vertical projection takes |Fy|·1000/Avy; a 45° bead takes
                        // both.
                        if (Avx > 0 && coseffettivo > 0) cord.tau_p = cord.tau_p + (Math.Abs(Fx_kN) * 1000) / Avx;

                        if (Avy > 0 && sinseffettivo > 0) cord.tau_p = cord.tau_p + (Math.Abs(Fy_kN) *1000) / Avy;

                        //solo se ho calcolato il baricentro del gruppo!
                        if (Math.Round(this.Ipx, 0) + Math.Round(this.Ipy) > 10)
                        {

                            double tmp1 = cord.dist_Pgx[1] / this.Ipx;
                            if (this.Ipx == 0) tmp1 = 0;

                            double tmp2 = cord.dist_Pgy[0] / this.Ipy;
                            if (this.Ipy == 0) tmp2 = 0;

                            cord.tau_p = cord.tau_p + 1000 * 1000 * Math.Abs(Mz_kN) * (tmp1 + tmp2);
                        }
                        else
                        {

                            // Otherwise torsion uses Ip; if that is also 0, each bead resists Mz
                            // through its own inertia, scaled by its share of the projected area.
                            if (Math.Abs(Mz_kN) > 0)
                            {
                                if (Ip > 0)
                                {

                                    double tmp1 = cord.dist_Pg[1] / this.Ip;
                                    double tmp2 = cord.dist_Pg[0] / this.Ip;

                                    cord.tau_p = cord.tau_p + 1000 * 1000 * Math.Abs(Mz_kN) * (tmp1 + tmp2);
                                }
                                else
                                {

                                    if (Avx == 0 && Avy > 0 && sinseffettivo > 0)
                                    {
                                        double n = 1000 * 1000 * Math.Abs(Mz_kN) * 0.5 * L / cord.Ilong();
                                        if (Avy > sinseffettivo) n = n * sinseffettivo / Avy;
                                        cord.sigma_ort = cord.sigma_ort + r2 * n;
                                        cord.tau_ort = cord.tau_ort + r2 * n;
                                    }

                                    if (Avx > 0 && Avx > 0 && coseffettivo > 0)
                                    {
                                        double n = 1000 * 1000 * Math.Abs(Mz_kN) * 0.5 * L / cord.Ilong();
                                        if(Avx>coseffettivo) n=n*coseffettivo/Avx;
                                        cord.sigma_ort = cord.sigma_ort + r2 * n ;
                                        cord.tau_ort = cord.tau_ort + r2 * n ;
                                    }
                                }
                            }
                        }

                        // With all group inertias zero, torsion is carried through the bead's own
                        // longitudinal inertia.
                        if (Ipx + Ipy == 0 && Ip == 0)
                        {
                            double n = A_cordone / this.Av;
                            if (Av == 0) n = 0;

                            double I_long = cord.Ilong();
                            if (I_long > 0)
                            {
                                n = 1000 * 1000 * Math.Abs(Mz_kN) * 0.5 * L / I_long;
                                cord.sigma_ort = cord.sigma_ort + r2 * n ;
                                cord.tau_ort = cord.tau_ort + r2 * n ;
                            }
                        }

                       
                        // Signed distance of the bead's reference point from Pg, so bending acts
                        // per bead instead of at the group extremes.
                        double dy = Math.Sign(PP[1] - Pg[1]) * cord.dist_Pg[1];
                        spx = -1 * ((Mx_kN * 1000) / Ixg) * 1000 * dy;
                        spy = ((Mx_kN * 1000) / Ixg) * 1000 * dy;

                        double dx = Math.Sign(PP[0] - Pg[0]) * cord.dist_Pg[0];
                        dox = -1 * ((My_kN * 1000) / Iyg) * 1000 * dx;
                        dov = ((My_kN * 1000) / Iyg) * 1000 * dx;

                        if (Mx_kN == 0)
                        {
                            spy = 0;
                            spx = 0;
                        }

                        if (My_kN == 0)
                        {
                            dov = 0;
                            dox = 0;
                        }

                        // ff is reused here for the axial stress, with the same tension-only rule
                        // as above.
                        ff = 1000 * Fz_kN / Av;
                        if (N_solo_traz == true && Fx_kN < 0) ff = 0;

                        sptot = Math.Max(Math.Abs(spx + dox + ff), Math.Abs(spx + dov + ff));
                        sptot = Math.Max(sptot, Math.Abs(spy + dox + ff));
                        sptot = Math.Max(sptot, Math.Abs(spy + dov + ff));
                        sptot = sptot * r2;

                        // The normal stress from bending and axial load adds equally to σ⊥ and τ⊥.
                        cord.sigma_ort = cord.sigma_ort + sptot;
                        cord.tau_ort = cord.tau_ort + sptot;


                        sig = cord.sigma_id();
                        // The larger of the group value and this bead's value is kept.
                        sig_id = Math.Max(sig_id, sig); //metto quella piu gravosa tra il calcolo con baricentri statici e calcolo con la sigma id.


                        // 999 marks beads that cannot carry the loads: forces or torsion with no
                        // projected area, or torsion with Ipx equal to 0.
                        if (Avx == 0 && Avy == 0 && (Fx_kN != 0 || Fy_kN != 0 || Mz_kN != 0)) cord.sigma_ort = 999;
                        if (Ipx == 0 && Mz_kN != 0) cord.sigma_ort = 999;  
                    }
                }
            }

            //ricalcolo verifica su caratteristiche globali
            Xtmp[0] = sig_id;
            Xtmp[2] = (sig_id <= this.fwd) ? 1 : 0;
            if (sig_id == 0) Xtmp[3] = 999;
            else Xtmp[3] = this.fwd / sig_id;
            if (Av == 0)
            {
                Xtmp[3] = 0;
                Xtmp[0] = 9999;
            }

           

            return Xtmp;
        }


        public void calcola_sig_tau_da_n_t()
        {

        }


        //********************************************
        //ECPORT IMPORT VALUES
        //********************************************

        public int data_set(string strdata, string strvalue)
        {
            double dbl;
            int len;

            int ris = 0;
            string st = strdata.Replace("asta_acciaio_data.", "");
            st = st.Replace("saldatura.", "");

            switch (st)
            {

                case "a":
                    try
                    {
                        dbl = clFunctionsGen.func_converti_string_to_db(strvalue);
                        if (dbl <= 0) return 1;
                        this.a = dbl;
                    }
                    catch (Exception ex)
                    { }
                    break;

            }
            return ris;
        }

       

    }


    /// <summary>
    /// A single weld bead, or a pair of parallel beads when numero_cordoni is 2.
    /// </summary>
    public class clSaldaturaCordone
    {
        /// <summary>
        /// Throat thickness.
        /// </summary>
        public double a;
        /// <summary>
        /// Nominal length; Leff removes the end craters.
        /// </summary>
        public double L;
        /// <summary>
        /// Direction angle in degrees from Pin.
        /// </summary>
        public double Rxy;
        /// <summary>
        /// Gap between the two beads of a pair, used only by Itrasv.
        /// </summary>
        public double dist_cordoni;
        public int piastra_lato = 0;
        public double piastra_dx;

        /// <summary>
        /// Stresses written by calcola_sig_id: shear parallel to the axis, shear across it and
        /// normal stress across it.
        /// </summary>
        public double tau_p;
        public double tau_ort;
        public double sigma_ort;

        /// <summary>
        /// Sign pair set for each flange bead, pointing to one side in x and y.
        /// </summary>
        public double[] P_text;

        public double sigma_id()
        {
            // √(σ⊥² + 3(τ⊥² + τ∥²)); with σ⊥ = τ⊥ = 50 and τ∥ = 30 this gives √12700 ≈ 112.7.
            double sigid = Math.Sqrt(sigma_ort * sigma_ort + 3 * (Math.Pow(tau_ort, 2) + Math.Pow(tau_p,2)));
            return sigid;
        }

        public double A()   //area cordone
        {
            // With a = 5 and L = 200, Leff is 190; a pair gives 5 · 190 · 2 = 1900.
            return a * Leff()*numero_cordoni;
        }

        public double Ilong()
        {
            // In-plane inertia about the bead's own centre; a single bead with a = 5 and Leff =
            // 190 gives 5 · 190³ / 12 ≈ 2,857,917.
            return numero_cordoni * a * Math.Pow(Leff(), 3) / 12;
        }
        
        public double Leff()
        {
            // Removes one throat at each end; the result is zeroed if it falls below max(6a, 30).
            // With a = 5, L = 50 keeps 40, while L = 35 gives 25 and becomes 0.
            double LL = L - 2 * a;
            if (LL<Math.Max(6*a,30)) LL = 0;
            return LL;
        }

        public double Itrasv()
        {
            double J = 0;
            // For a pair, the two throat areas at half the spacing from the middle: a = 5, Leff =
            // 190 and dist_cordoni = 10 give 950 · 7.5² = 53,437.5. A single bead gets 0.
            J =(numero_cordoni-1)*a * Leff() * (a / 2 + dist_cordoni / 2) * (a / 2 + dist_cordoni / 2);
            if (numero_cordoni != 2) J = 0;
            return J;
        }

        public int numero = 1;
        /// <summary>
        /// Start point in the section plane; the bead runs from here along Rxy.
        /// </summary>
        public double[] Pin = new double[2];
        public string tag = "";
        public int verso = 1;
        /// <summary>
        /// Set to 2 for a pair, which doubles the area and inertias and enables Itrasv.
        /// </summary>
        public int numero_cordoni = 1;

        /// <summary>
        /// Filled by calcola_geometria as absolute x and y distances of the reference point from
        /// Pg; dist_Pgx uses noT and dist_Pgy uses poT.
        /// </summary>
        public double[] dist_Pg = new double[2];
        public double[] dist_Pgx = new double[2];
        public double[] dist_Pgy = new double[2];

        public List<clParametro> Parametri = new List<clParametro>();

    }

    
}
