/*
 * Holds the data of a base-plate anchor block and turns its bolt layout into bolt positions,
 * bolt-group dimensions, a peak bolt load and XML. The data covers a bolt type, the counterplate
 * it sits on, the grid counts, pitches, edge distances and symmetry flags, and check values.
 * Either point generator rebuilds tirafondo.Punti_Ancoraggio from the counterplate sizes b and h
 * and the grid fields, then resets tirafondi_numero to the number of points it made; the first one
 * centres the rows on the plate and may shrink a pitch field. calcola_Fmax_Mom reads those points,
 * so one of the generators has to run before it. xml_write and xml_read exchange the scalar
 * settings as attributes and the parameters, bolt and counterplate as child nodes; xml_read merges
 * into the current object rather than resetting it, except for the counterplate, which it
 * rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;
using System.Xml;
using VDPRO = AxVDProLib5.AxVDPro;

namespace ixraVel
{
    /// <summary>
    /// classe per gestione blocchi di ancoraggio
    /// </summary> 
    [Serializable]
    public class clBloccoAncoraggio
    {
        /// <summary>
        /// Appended to nome in all three block names, so two blocks with the same nome need
        /// different numbers to get distinct names.
        /// </summary>
        public int numero = 1;
        public string nome = "blocco_ancoraggio";        // nome del blocco, uguale al nome del tipo di tirafondo
        public string descrizione = "blocco ancoraggio";
        /// <summary>
        /// Its Punti_Ancoraggio list is the output of both point generators and the input of
        /// calcola_Fmax_Mom.
        /// </summary>
        public clTirafondo tirafondo = new clTirafondo();
        public int tirafondi_numero = 1;                 // numero complessivo di tirafondi 
        /// <summary>
        /// Starts at -1 and is written to and read from XML as is; xml_read ignores any error
        /// reading it and keeps the current value.
        /// </summary>
        public int totale = -1;
       
        public int tirafondi_numero_X = 1;               // numero di tirafondi presenti sulla direzione x della piastra
        /// <summary>
        /// Defaults to 0, so by default calcola_punti_tirafondi adds no side rows, and
        /// calcola_punti_ancoraggi_generici makes no points at all until this is set.
        /// </summary>
        public int tirafondi_numero_Y;                   // numero di tirafondi presenti sulla direzione y della piastra
        /// <summary>
        /// calcola_punti_tirafondi may overwrite the pitches when a row would not fit, so after a
        /// call the stored value can differ from what was entered.
        /// </summary>
        public double tirafondi_passo_X;
        public double tirafondi_passo_Y;
        /// <summary>
        /// tirafondi_dbordo_Y is subtracted from half of contropiastra.b and tirafondi_dbordo_X
        /// from half of contropiastra.h, so each pairs with the other plate size than its suffix
        /// suggests.
        /// </summary>
        public double tirafondi_dbordo_X;
        public double tirafondi_dbordo_Y;
        /// <summary>
        /// The flags are saved and loaded here, but the generic generator takes its own simmX and
        /// simmY arguments, with 1 meaning on.
        /// </summary>
        public int tirafondi_simmetria_X;
        public int tirafondi_simmetria_Y;
        public List<double[]> tirafondi_Pins = new List<double[]>();         // array colonna con coordinate punti piani dei tirafondi rispetto al baricentro bb delle aste bc della trave equivalente
        /// <summary>
        /// Its b and h set the bolt rectangle in the generators and in calcola_Fmax_Mom; xml_read
        /// replaces it with a fresh object.
        /// </summary>
        public clPiastra contropiastra = new clPiastra();
        public clAstaCA fondazione;
        public int esiste;
        public int stampa = 1;                          // parametro: stampa si (1) no (0) in report 
        public string note_2D = "";

        public double FcfcRdx;
        public double FcfcRdy;

        public double csic_min = 999;
        public int comb_csic_min;
        public double[] Pins = new double[3];    // parametro di rotazione
        public VDProLib5.vdmatrix MatrX;

        public List<clParametro> Parametri = new List<clParametro>();        // elenco di parametri funzionali (data_entry) - solo i parametri di influenza che possono variare, che possono ridurre la verifica di FCFC
       
        public double[] tirafondi_PG = new double[2];

        public clBloccoAncoraggio()
        {
            
        }

       
        /// <summary>
        /// Built from nome and numero, e.g. with the defaults "blk3D_blocco_ancoraggio-1"; the
        /// setter is empty, so assigning it has no effect and the name always follows nome and
        /// numero.
        /// </summary>
        public string blkname_3D // solo per il blocco completo, non separato

        {
            get
            {
                return "blk3D_" + this.nome + "-" + this.numero.ToString();
            }
            set
            {
            }
        }

        /// <summary>
        /// E.g. nome "blocco_ancoraggio" and numero 1 give "blocco_ancoraggio-2D-1"; as with the
        /// other names, the empty setter discards assignments.
        /// </summary>
        public string blk2Dname 
        { 
            get{return this.nome + "-2D-" + this.numero.ToString();}
            set{}
        }

        /// <summary>
        /// With the defaults this gives "blocco_ancoraggio-2D-front-1".
        /// </summary>
        public string blk2DFrontalename 
        { 
            get{return this.nome + "-2D-front-" + this.numero.ToString();}
            set{}
        }
      
        /// <summary>
        /// subroutine ggenerazione punti di ancoraggio in coordinate rispetto al baricentro della piastra - versione "base" che costruisce la griglia a partire dallo spigolo in basso a sinistra
        /// outputs: lista dei punti di ancoraggio in coordinate piane rispetto al baricentro della piastra
        /// </summary>
        public void calcola_punti_tirafondi(ref VDPRO VD, double z)
        {
            // Clearing first makes the call repeatable: the list is rebuilt from the current
            // fields instead of growing, and tirafondi_numero is then reset from its count.
            this.tirafondo.Punti_Ancoraggio.Clear();
            
            double[] P = new double[3];
            P[2] = z;      // piano di inserimento dei tirafondi

            double length_X = 0;
            double length_Y = 0;
            double dx = 0;

            // Half-extents of the bolt rectangle, plate half-size minus edge distance; e.g. b=400
            // with dbordo_Y=50 gives length_Y=150, and h=300 with dbordo_X=50 gives length_X=100,
            // so the corners below are (±150, ±100). The first coordinate always spans ±length_Y,
            // the second ±length_X.
            length_Y = this.contropiastra.b / 2 - this.tirafondi_dbordo_Y;
            length_X = this.contropiastra.h / 2 - this.tirafondi_dbordo_X;

            dx= 0;       // offset di centramento del gruppo di tirafondi, determinato solo dal primo blocco tirafondi (asse x)
            
            // The four corners are always added, even when both row counts are zero, so this
            // method yields at least four points.
            P = new double[] { -length_Y, -length_X };        // INIZIO 0  primo punto nello spigolo in basso a sinistra del rettangolo i cui punti hanno coordinate x tra -def_alloggiamento/2 e +def_alloggiamento/2 e x tra -def_alloggiamento/2 e +def_alloggiamento/2
            this.tirafondo.Punti_Ancoraggio.Add(P);
            P = new double[] { -length_Y, length_X };         // INIZIO 1 secondo punto spostato su xmin, ymin+def_alloggiamento
            this.tirafondo.Punti_Ancoraggio.Add(P);
            P = new double[] { length_Y, length_X };          // INIZIO 2 terzo punto spostato su ymin, xmin+def_alloggiamento
            this.tirafondo.Punti_Ancoraggio.Add(P);
            P = new double[] { length_Y, -length_X };         // INIZIO 3 quarto punto spostato su xmin+def_alloggiamento, ymin
            this.tirafondo.Punti_Ancoraggio.Add(P);

            if (this.tirafondi_numero_X > 0)
            {
                // If the row would be longer than its side, the pitch field itself is overwritten
                // so that n bolts divide 2·length_Y into n+1 gaps; e.g. n=4, pitch 120, length_Y
                // 150: 360 > 300, so the pitch becomes 60.
                if ((this.tirafondi_numero_X - 1) * this.tirafondi_passo_X > 2 * length_Y)
                {
                    this.tirafondi_passo_X = (2 * length_Y) / (this.tirafondi_numero_X + 1);
                }

                // dx is half the row length, which centres the row on zero; with n=4 and pitch 60,
                // dx=90 and the first coordinates are -90, -30, 30, 90. Each position is added on
                // both edges, at -length_X and +length_X, giving 2n points.
                dx = (this.tirafondi_numero_X - 1) * this.tirafondi_passo_X / 2;
                for (int i = 0; i < this.tirafondi_numero_X; i++)
                {
                    P = new double[] { -dx + i * this.tirafondi_passo_X, -length_X };
                    this.tirafondo.Punti_Ancoraggio.Add(P);       
                    P = new double[] { -dx + i * this.tirafondi_passo_X, length_X };
                    this.tirafondo.Punti_Ancoraggio.Add(P);       
                }   
            }

            if (this.tirafondi_numero_Y > 0)
            {
                // Same rule for the side rows: the pitch field is overwritten when (n-1)·pitch
                // exceeds 2·length_X, and these rows sit at first coordinate ±length_Y, centred on
                // zero along the second.
                if ((this.tirafondi_numero_Y - 1) * this.tirafondi_passo_Y > 2 * length_X)
                {
                    this.tirafondi_passo_Y = (2 * length_X) / (this.tirafondi_numero_Y + 1);
                }

                dx = (this.tirafondi_numero_Y - 1) * this.tirafondi_passo_Y / 2;
                for (   int i = 0; i < this.tirafondi_numero_Y; i++)
                {
                    P = new double[] { - length_Y, -dx + i * this.tirafondi_passo_Y };
                    this.tirafondo.Punti_Ancoraggio.Add(P);       
                    P = new double[] { length_Y , -dx + i * this.tirafondi_passo_Y };
                    this.tirafondo.Punti_Ancoraggio.Add(P);       
                }   
            }

            // In the example above, 4 corners plus 2·4 row points and no side rows give
            // tirafondi_numero = 12.
            this.tirafondi_numero = this.tirafondo.Punti_Ancoraggio.Count;
        }

        /// <summary>
        /// subroutine ggenerazione punti di ancoraggio in coordinate rispetto al baricentro della piastra - versione generali che costruisce la griglia a partire da P0
        /// </summary>
        public void calcola_punti_ancoraggi_generici(ref VDPRO VD, double z, double[] P0, int simmX, int simmY)
        {
            // Builds a plain grid from P0 instead of centred rows: tirafondi_numero_X by
            // tirafondi_numero_Y points, with P0 as the point for i = j = 0, plus optional
            // mirrored copies; if either count is zero no points are made.
            this.tirafondo.Punti_Ancoraggio.Clear();

            double[] P = new double[3];
            P[2] = z;      // piano di inserimento dei tirafondi

            double x = 0;
            double y = 0;

            // Outer loop on the first coordinate, inner on the second, so points are stored column
            // by column; with 2×3 points, P0=(-150,-100) and pitches 50 the order is (-150,-100),
            // (-150,-50), (-150,0), (-100,-100), and so on.
            for (int i = 0; i < this.tirafondi_numero_X; i++ )
            {
                x = P0[0] + i * tirafondi_passo_X;
                for (int j = 0 ; j < this.tirafondi_numero_Y; j++)
                {
                    y = P0[1] + j * tirafondi_passo_Y;
                    P = new double[] { x,  y};
                    this.tirafondo.Punti_Ancoraggio.Add(P);
                }
            }

            // The mirrored copy runs back from P0[0] + b - 2·dbordo_Y; with b=400, dbordo_Y=50,
            // P0[0]=-150 and pitch 50 that is 150, 100, …, the reflection about zero when P0[0] =
            // -b/2 + dbordo_Y. The second coordinate is copied unchanged.
            if (simmX == 1)
            {
                for (int i = 0; i < this.tirafondi_numero_X; i++)
                {                    
                    x = P0[0] + this.contropiastra.b - i * tirafondi_passo_X - 2 * tirafondi_dbordo_Y;
                    for (int j = 0; j < this.tirafondi_numero_Y; j++)
                    {
                        y = P0[1] + j * tirafondi_passo_Y;
                        P = new double[] { x, y };
                        this.tirafondo.Punti_Ancoraggio.Add(P);
                    }
                }
            }

            
            // Same as above for the second coordinate, using h and dbordo_X. The two copies are
            // independent: with both flags set the list holds three copies of the grid, none
            // mirrored on both axes, and any value other than 1 turns a flag off.
            if (simmY == 1)
            {
                for (int i = 0; i < this.tirafondi_numero_X; i++)
                {
                    x = P0[0] + i * tirafondi_passo_X;
                    for (int j = 0; j < this.tirafondi_numero_Y; j++)
                    {
                        y = P0[1] + this.contropiastra.h - j * tirafondi_passo_Y - 2 * tirafondi_dbordo_X;
                        P = new double[] { x, y };
                        this.tirafondo.Punti_Ancoraggio.Add(P);
                    }
                }
            }

            // E.g. a 2×3 grid with both flags set gives 18 points.
            this.tirafondi_numero = this.tirafondo.Punti_Ancoraggio.Count;

        }

        #region Subroutine


        /// <summary>
        /// funzione ingombro tirafondi  asse x in base a parametri simmX e dist_simmetrici - per impostare misure contropiastra
        /// </summary>
        public double ingombro_X(double dist_simmetrici)
        {
            // A count below 1 means no bolts on this axis, so the extent is zero whatever the
            // pitch.
            if (this.tirafondi_numero_X < 1)
            {
                return 0;
            }

            // The distance from first to last bolt, (n-1)·pitch; e.g. 3 bolts at 100 give 200.
            double length = (double)(this.tirafondi_numero_X - 1) * this.tirafondi_passo_X;
            
            // A positive dist_simmetrici adds a second row of the same length plus that gap: 200
            // with a distance of 150 gives 550. Zero or a negative value leaves the single row.
            if (dist_simmetrici > 0)
            {
                length = length + length + dist_simmetrici;
            }
            
            return length;
        }

        /// <summary>
        /// funzione ingombro tirafondi  asse y in base a parametri simmY e dist_simmetrici - per impostare misure contropiastra
        /// </summary>
        public double ingombro_Y(double dist_simmetrici)
        {
            // Same rule as ingombro_X with the second-axis count and pitch; a single bolt gives 0,
            // or just the gap when dist_simmetrici is positive.
            if (this.tirafondi_numero_Y < 1)
            {
                return 0;
            }

            double length = (double)(this.tirafondi_numero_Y - 1) * this.tirafondi_passo_Y;

            if (dist_simmetrici > 0)
            {
                length = length + length + dist_simmetrici;
            }

            return length;
        }

        /// <summary>
        /// funzione calcola max sollecitazione in daN sui singoli tirafondi di ancoraggio in funzione della direzione di Mx e My,  se Mx positivo (dalla parte +x)  allora FcfcRdy positivo
        /// </summary>
        public double calcola_Fmax_Mom(double Mx, double My, double dx, double dy)                   // approcio frontale
        {
            double[] P1 = new double[] { Mx + tirafondi_PG[0], My + tirafondi_PG[1] };

            double T = Math.Sqrt(Mx * Mx + My * My);

            double Pmax = 0;
            double distanza = 0;
            double m = 0; double q = 0;

            double length_Y = this.contropiastra.b / 2 - this.tirafondi_dbordo_Y;
            double length_X = this.contropiastra.h / 2 - this.tirafondi_dbordo_X;

            double sum_d2 = 0;
               
            if (P1[0] == tirafondi_PG[0])                                                           // calcolo distanza massima 
            {
                Pmax = length_Y;                                                                    // solo caso di momento con braccio su x
                foreach (double[] P in tirafondo.Punti_Ancoraggio)
                {
                    sum_d2 = sum_d2 + Math.Pow(P[0], 2);
                }  
            }
            else
            {
                m = (P1[1] - tirafondi_PG[1]) / (P1[0] - tirafondi_PG[0]);
                q = P1[1] - m * P1[0];

                foreach (double[] P in tirafondo.Punti_Ancoraggio)
                {
                    distanza = (P[1] - m * P[0] - q) / Math.Sqrt(1 + m * m);
                    distanza = Math.Abs(distanza);
                    if (distanza > Pmax)
                    {
                        Pmax = distanza;
                    }
                    sum_d2 = sum_d2 + distanza * distanza;
                }
            }

            Pmax = 1000 * T * Pmax / sum_d2;

            // The result comes from the current Punti_Ancoraggio shifted by (dx, dy), so a point
            // generator must have run first; an empty list returns 0.
            double sum_dx_2 = 0;
            double sum_dy_2 = 0;
            double Pmaxx = 0;
            double Pmaxy = 0;


            // sum_dy_2 collects the squared shifted first coordinates and sum_dx_2 the squared
            // shifted second ones. Pmaxx and Pmaxy start at 0 and keep the largest shifted value,
            // so only offsets on the positive side count, and an all-negative set leaves them at
            // 0.
            foreach (double[] P in tirafondo.Punti_Ancoraggio)
            {
                sum_dy_2 = sum_dy_2 + Math.Pow((P[0] + dx), 2);
                sum_dx_2 = sum_dx_2 + Math.Pow((P[1] + dy), 2);
                Pmaxx = Math.Max(Pmaxx, P[0]+dx);
                Pmaxy = Math.Max(Pmaxy, P[1] + dy);            
            }

            // Each moment gives a term |M·dmax/Σd²|, Mx with the second-coordinate sums and My
            // with the first, and the two are added. E.g. four points at (±100, ±100), dx=dy=0,
            // Mx=10, My=0: sum_dx_2=40000 and Pmaxy=100, so 10·100/40000=0.025, and times 1000
            // gives 25.
            Pmax = 0;
            // A term whose sum of squares is zero, e.g. when every shifted coordinate on that axis
            // is zero, is skipped rather than divided by zero.
            if (sum_dx_2 > 0)
            {
               Pmax = Pmax + Math.Abs(Mx * Pmaxy /sum_dx_2);
            }
            if (sum_dy_2 > 0)
            {
               Pmax = Pmax + Math.Abs(My * Pmaxx / sum_dy_2);
            }

            Pmax = 1000 * Pmax;

            return Pmax;
        }


        
         /// <summary>
        /// scrittura dati xml tirafondi
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // Scalar settings go in attributes and the parameters, bolt and counterplate go in
            // child nodes made by their own xml_write; xDoc only creates the nodes, and the
            // element is returned unattached for the caller to append.
            XmlNode xN = xDoc.CreateElement("BloccoAncoraggio");

            ((XmlElement)xN).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)xN).SetAttribute("descrizione", this.descrizione);
            ((XmlElement)xN).SetAttribute("nome", this.nome);

            XmlNode xNpars = xDoc.CreateElement("Parametri");
            xN.AppendChild(xNpars);
            // All parameters go under one Parametri node; xml_read finds them again through the
            // path Parametri/parametro, so the element name made by clParametro.xml_write has to
            // match it.
            foreach(clParametro par in this.Parametri)
            {
                XmlNode xNpar = par.xml_write(ref xDoc);
                xNpars.AppendChild(xNpar);
            }

            xN.AppendChild(tirafondo.xml_write(ref xDoc));
            
            ((XmlElement)xN).SetAttribute("tirafondi_numero", this.tirafondi_numero.ToString());

            ((XmlElement)xN).SetAttribute("tirafondi_passo_X", this.tirafondi_passo_X.ToString());

            ((XmlElement)xN).SetAttribute("tirafondi_passo_Y", this.tirafondi_passo_Y.ToString());
           
            ((XmlElement)xN).SetAttribute("tirafondi_numero_X", this.tirafondi_numero_X.ToString());

            ((XmlElement)xN).SetAttribute("tirafondi_numero_Y", this.tirafondi_numero_Y.ToString());

            ((XmlElement)xN).SetAttribute("tirafondi_dbordo_X", this.tirafondi_dbordo_X.ToString());

            ((XmlElement)xN).SetAttribute("tirafondi_dbordo_Y", this.tirafondi_dbordo_Y.ToString());
            
            ((XmlElement)xN).SetAttribute("tirafondi_simmetria_X", this.tirafondi_simmetria_X.ToString());

            ((XmlElement)xN).SetAttribute("tirafondi_simmetria_Y", this.tirafondi_simmetria_Y.ToString());

            xN.AppendChild(contropiastra.xml_write(ref xDoc));

            ((XmlElement)xN).SetAttribute("esiste", this.esiste.ToString());

            ((XmlElement)xN).SetAttribute("totale", this.totale.ToString());

            ((XmlElement)xN).SetAttribute("stampa", this.stampa.ToString());

            ((XmlElement)xN).SetAttribute("FcfcRdx", this.FcfcRdx.ToString());

            ((XmlElement)xN).SetAttribute("FcfcRdy", this.FcfcRdy.ToString());

            xN.AppendChild(contropiastra.xml_write(ref xDoc));

            return xN;
        }


        /// <summary>
        /// lettura dati xml tirafondi       
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            // Each attribute is read in its own try block, so one bad value shows a message and
            // the rest still load. An absent attribute leaves the field as it was, so reading into
            // a used object keeps the old value of anything the node lacks.
            try
            {
                if (xN.Attributes.GetNamedItem("numero") != null)
                { this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value); }
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + err.Message);
            }

            try
            {
                if (xN.Attributes.GetNamedItem("descrizione") != null)
                { this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;}
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + err.Message);
            }
  
            try
            {
                if (xN.Attributes.GetNamedItem("nome") != null)
                { this.nome = xN.Attributes.GetNamedItem("nome").Value; }
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + err.Message);
            }
            
            clParametro par = null;
            { 
                string str = "";
                // Parameters are merged by tag: a node whose tag matches an existing entry updates
                // that entry, any other node appends a new clParametro, and entries absent from
                // the XML stay in the list unchanged.
                foreach (XmlNode xNpar in xN.SelectNodes("Parametri/parametro"))
                {
                    str = "";
                    if (xNpar.Attributes.GetNamedItem("tag") != null) { str = xNpar.Attributes.GetNamedItem("tag").Value; }
                    par = this.Parametri.Find(p => p.tag == str);

                    if (par == null)
                    {
                        par = new clParametro();
                        this.Parametri.Add(par);
                    }

                    par.xml_read(xNpar);
                }
            }
           
            {
                string str = "";

                try
                {
                    if (xN.Attributes.GetNamedItem("tirafondi_numero") != null)
                        this.tirafondi_numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tirafondi_numero").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco di ancoraggio.\n Errore in fase di lettura.\n\n" + err.Message);
                }

                try
                {
                    if (xN.Attributes.GetNamedItem("tirafondi_passo_X") != null)
                        this.tirafondi_passo_X = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tirafondi_passo_X").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco di ancoraggio.\n Errore in fase di lettura.\n\n" + err.Message);
                }

                try
                {
                    if (xN.Attributes.GetNamedItem("tirafondi_passo_Y") != null)
                        this.tirafondi_passo_Y = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tirafondi_passo_Y").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco di ancoraggio.\n Errore in fase di lettura.\n\n" + err.Message);
                }

                try
                {
                    if (xN.Attributes.GetNamedItem("tirafondi_numero_X") != null)
                        this.tirafondi_numero_X = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tirafondi_numero_X").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco di ancoraggio.\n Errore in fase di lettura.\n\n" + err.Message);
                }

                try
                {
                    if (xN.Attributes.GetNamedItem("tirafondi_numero_Y") != null)
                        this.tirafondi_numero_Y = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tirafondi_numero_Y").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco di ancoraggio.\n Errore in fase di lettura.\n\n" + err.Message);
                }

                try
                {
                    if (xN.Attributes.GetNamedItem("tirafondi_dbordo_X") != null)
                        this.tirafondi_dbordo_X = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tirafondi_dbordo_X").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco di ancoraggio.\n Errore in fase di lettura.\n\n" + err.Message);
                }

                try
                {
                    if (xN.Attributes.GetNamedItem("tirafondi_dbordo_Y") != null)
                        this.tirafondi_dbordo_Y = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tirafondi_dbordo_Y").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco di ancoraggio.\n Errore in fase di lettura.\n\n" + err.Message);
                }

                try
                {
                    if (xN.Attributes.GetNamedItem("tirafondi_simmetria_X") != null)
                        this.tirafondi_simmetria_X = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tirafondi_simmetria_X").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco di ancoraggio.\n Errore in fase di lettura.\n\n" + err.Message);
                }

                try
                {
                    str = "";
                    if (xN.Attributes.GetNamedItem("tirafondi_simmetria_Y") != null)
                    {
                        str = xN.Attributes.GetNamedItem("tirafondi_simmetria_Y").Value;
                        this.tirafondi_simmetria_Y = clFunctionsGen.func_converti_string_to_int(str);
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco di ancoraggio.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }

  

            try
            {
                if (xN.Attributes.GetNamedItem("esiste") != null)
                    this.esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value);
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + err.Message);
            }

            // Unlike the other attributes, a failure reading totale is swallowed with no message,
            // and the field keeps its value.
            try
            {
                if (xN.Attributes.GetNamedItem("totale") != null)
                    this.totale = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("totale").Value);
            }
            catch (Exception)
            {
            }

            try
            {
                if (xN.Attributes.GetNamedItem("stampa") != null)
                    this.stampa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampa").Value);
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + err.Message);
            }

            try
            {
                if (xN.Attributes.GetNamedItem("FcfcRdx") != null)
                    this.FcfcRdx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("FcfcRdx").Value);
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile caricare correttamente i dati del blocco di ancoraggio.\n Errore in fase di lettura.\n\n" + err.Message);
            }

            try
            {
                if (xN.Attributes.GetNamedItem("FcfcRdy") != null)
                    this.FcfcRdy = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("FcfcRdy").Value);
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile caricare correttamente i dati del blocco di ancoraggio.\n Errore in fase di lettura.\n\n" + err.Message);
            }           

            // legge i dati della contro_piastra
            this.contropiastra = new clPiastra();
            // The counterplate was just replaced by a new clPiastra, so a missing piastra node
            // leaves default plate values after the message, not the earlier ones;
            // SelectSingleNode takes the first matching child.
            XmlNode xN_cp = xN.SelectSingleNode("piastra");
            if (xN_cp == null)
            {
                MessageBox.Show("Impossibile leggere i dati della contropiastra");
            }
            else
            {
                this.contropiastra.xml_read(xN_cp);
            }

            // legge i dati del tirafondo
            XmlNode xN_tirafondo = xN.SelectSingleNode("tirafondo");
            // Unlike the counterplate, the bolt object is not recreated, so without a tirafondo
            // node it keeps its earlier data.
            if (xN_tirafondo == null)
            {
                MessageBox.Show("Impossibile leggere i dati del tirafondo");
            }
            else
            {
                this.tirafondo.xml_read(xN_tirafondo);
            }

        }

        #endregion

    }

   }
