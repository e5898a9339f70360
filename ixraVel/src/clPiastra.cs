using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;


using VDProLib5;


namespace ixraVel
{
  /// <summary>
  /// L'elemento piastra gestisce le caratteristiche di una piastra di acciaio corredata dalla relativa foratura
  /// </summary>
  public class clPiastra
  {
    /// <summary>
    /// numero progressivo di piastra
    /// </summary>
    public int numero = 0;
    /// <summary>
    /// Discrizione della piastra
    /// </summary>
    public string descrizione = "";
    public string nome
    {
      set { }
      get { return "piastra-" + this.numero.ToString(); }
    }
    /// <summary>
    /// Produttore della piastra: nel caso di elementi standard
    /// consente l'applicazione delle forature associate al produttore
    /// </summary>
    public string produttore = "";
    /// <summary>
    /// codice del gusset - serve per riconoscere quali componenti fanno parte di un gusset ad esempio
    /// </summary>
    public string codeblk = "";
    /// <summary>
    /// nome blocco 2D piastra per chiamata blocco plotter 2D per la schacchiera e Facciata
    /// </summary>
    public string blk2D_name_front{set { } get { string vs = "blk2D_piastra_front-"; if (this.codeblk != "") {vs += this.codeblk + "-";};  vs += this.numero.ToString() + "-" + this.gruppo;  return vs; }}
    /// <summary>
    /// nome blocco 2D piastra per chiamata blocco plotter 2D per la schacchiera e Facciata
    /// </summary>
    public string blk2D_name_front_quotata { set { } get { string vs = "blk2D_piastra_frontQ-"; if (this.codeblk != "") { vs += this.codeblk + "-"; }; vs += this.numero.ToString() + "-" + this.gruppo; return vs; } }
    /// <summary>
    /// nome blocco 2D piastra per chiamata blocco plotter 2D per la schacchiera e Facciata
    /// </summary>
    public string blk2D_name_lat { set { } get { string vs = "blk2D_piastra_lat-"; if (this.codeblk != "") { vs += this.codeblk + "-"; }; vs += this.numero.ToString() + "-" + this.gruppo; return vs; } }
    /// <summary>
    /// nome blocco 3D piastra per chiamata ai fini statica
    /// </summary>
    public string blk3D { set { } get { string vs = "blk3D_piastra-"; if (this.codeblk != "") { vs += this.codeblk + "-"; }; vs += this.numero.ToString() + "-" + this.gruppo; return vs; } }
    /// <summary>
    /// codice nome di riferimento per compatibilità
    /// </summary>
    public string codice = "";
    /// <summary>
    /// tag di riconoscimento dell'elemento piastra
    /// </summary>
    public string tag = "";
    /// <summary>
    /// 0 none
    /// 1 esiste
    /// -1 da eliminare
    /// </summary>
    public int esiste = 1;
    /// <summary>
    /// 0 non stampare
    /// 1 stampa
    /// </summary>
    public int stampa = 1;
    /// <summary>
    /// 0 non disegnare
    /// 1 disegna blocco piastra
    /// 2 disegna layout saldature
    /// </summary>
    public int disegna = 1;
    /// <summary>
    /// disegna la saldatura - care to be visualized during design phase of the connection
    /// </summary>
    public bool disegna_saldatura_2D = true;
    /// <summary>
    /// disegna la saldatura - care to be visualized during design phase of the connection
    /// </summary>
    public bool disegna_saldatura_3D = true;
    /// <summary>
    /// string to define the tipology: gusset
    /// </summary>
    public string disposizione = "";
    /// <summary>
    /// Raggruppamento quotature....
    /// </summary>
    public string quotature_desc = "";
    
    /// <summary>
    /// gruppo di appartenza della piastra: di solito equivalente alla descrizione, ma aiuta il medesimo (la descrizionle) a essr& suddivisa en argomenti di descrizione
    /// </summary>
    public string gruppo = "";
    /// <summary>
    /// Punto di offset di estrusione piastra (x,y)
    /// <decsription>(0,0)->(0,s)->(b,0)->(b,s)->(s,b)->...
    /// (0,b/2) oppure 'inf' - (b/2,0) oppure 'sx' - (b/2,b/2), (b/2,b), (b,b/2);</decsription>
    /// </summary>
    public double[] Pg = new double[2];
    /// <summary>
    /// flag di disegno dei fori
    /// </summary>
    public int disegna_fori = 1;
    /// <summary>
    /// flag da attivare per imporre la lista dei vertici per il disegno del poligono
    /// </summary>
    public int disegna_da_vertici = 0;
    /// <summary>
    /// Lista dei vertici della piastra: questa lista sostituisce la definizione bxh della geometria
    /// laddove occorra utilizuzare un poligono più complesso per ottimizzare geometricamente la piastra
    /// I vertici devono Avere dimensione: array[n,2] = n vertici x2 coord (x,y)
    /// </summary>
    public double[,] VertexList = new double[2, 3];
    /// <summary>
    /// Lista vertici dell'estremità inferiore (per flangie simmetriche) - si aggiunge al vertice www dichiarato in precedenza
    /// Have to be sorted along clokwise direction
    /// </summary>
    public double[,] VertexListLimiteForatura = new double[2, 3];
    /// <summary>
    /// Polilinea limitatrice della zona di foratura della piastra
    /// </summary>
    public vdPolyline plforatura;

    /// <summary>
    /// Matrice di scambio con la definizione delle saldature
    /// </summary>
    public double[,] MatrSaldature;
    /// <summary>
    /// Lista delle saldature disponibili: ogni saldatura può contenere i parametri di calcolo saldatura e orientamento
    /// </summary>
    public List<clSaldatura> Saldature = new List<clSaldatura>();
    /// <summary>
    /// Classe del materiale acciaio della piastra
    /// </summary>
    public clMaterialeAcciaio acciaio = new clMaterialeAcciaio();
    /// <summary>
    /// spessore piastra
    /// </summary>
    public double s = 8;
    /// <summary>
    /// larghezza piastra
    /// </summary>
    public double b = 100;
    /// <summary>
    /// altezza piastra
    /// </summary>
    public double h = 200;
    /// <summary>
    /// definizione composizione piastra:
    /// 1 piastra singola
    /// 2,3 accoppiata continua
    /// 4 accoppiata arretrata 10mm
    /// 5 accoppiata arretrata 20mm
    /// 6 accoppiata arretrata 30mm
    /// 7 accoppiata arretrata 40mm
    /// </summary>
    public int num_piastre = 1;
    /// <summary>
    /// definisce in modo ricorsivo la distanza della piastra dalla prima posta a -(s/2)
    /// costituisce un valore di riferimento per la ricerca delle posizioni x e y dei fori
    /// da non manipolare
    /// </summary>
    public double dist_e_min_calc = 10000;      // [mm] distanza minima di foratura dalla piastra
    /// <summary>
    /// definisce se la piastra possa essere considerata una piastra esterna
    /// (non piastra intermedia o piastra interna di rinforzo
    /// piastra n. 0 e n. N_max sono dette esterne (ad es. piastrine di parecchie piastre aventi stesso numero sono dopunqwue considerate interne
    /// </summary>
    public int esterna = 1;          // [-] definisce la piastra come facente parte di una composizione esterna o interna - limita la dimensioberie minima delle viti in entrambi i sensi da superare)

    /// <summary>
    /// definisce l'inclinazione del piastrone e quindi le escursioni pos x negativo e neg y negativo
    /// </summary>
    public double[] simmetria = new double[6];
    /// <summary>
    /// definisce l'inclinazione del piastrone e quindi le escursioni pos x negativo e neg y negativo
    /// </summary>
    public double[] simmetria_loc = new double[6];
    /// <summary>
    /// Lista dei punti estremi dello spigolo della flangia (in caso di giunzione, spigolo della flangia accoppiata)
    /// </summary>
    public double dist_a1_p1;    // [mm] distanze dall'estremo nei confronti dei connettori in giunzione a testa (area di contributo)
    /// <summary>
    /// valori di limite di foratura: ovvero definisce le distanze minime ai bordi del connettore definito per la piastra nei confronti dei connettori in giunzione a testa concentrata nel centro della piastra (area di contributo)
    /// </summary>
    public double dist_a2_p2;    // [mm] distanze dall'estremo nei confronti dei connettori in giunzione a testa (area di contributo)
    /// <summary>
    /// definisce le distanze minime dal bordo della piastra nei confronti dei connettori all'asse dei connettori (LATO PIASTRA)
    /// </summary>
    public double dist_a3_e1;    // [mm] distanze dall'estremo nei confronti dei connettori in giunzione a sovrapposizione
    /// <summary>
    /// definisce le distanze minime dal bordo della piastra nei confronti dei connettori all'asse trasversale dei connettori (LATO PIASTRA)
    /// </summary>
    public double dist_a4_e2;    // [mm] distanze dall'estremo nei confronti dei connettori in giunzione a sovrapposizione
    /// <summary>
    /// definisce lo stato delle distanze minime:
    /// 1 calcolato
    /// 0 da calcolare
    /// </summary>
    public int dist_status = 0;                 // [-] stato del calcolo delle distanze minime 1/0 true/false

    /// <summary>
    /// Lista delle forature previste per la piastra
    /// </summary>
    public List<clForatura> Forature = new List<clForatura>();

    /// <summary>
    /// Lunghezza perforabile massima considerata per il layout di foratura
    /// </summary>
    public double Lx_foratura = 0d;
    /// <summary>
    /// Larghezza perforabile massima considerata per il layout di foratura
    /// </summary>
    public double Ly_foratura = 0d;

    /// <summary>
    /// Diametro di base fisso o minimo - per consentire trasformazioni circolari
    /// </summary>
    public double perno_d0 = 16;
    /// <summary>
    /// distanza del connettore calcolata automaticamente in base a verifiche di piastra
    /// </summary>
    public double perno_dist = 0;
    /// <summary>
    /// distanza minima del connettore per fissarne la minima posizione possibile
    /// </summary>
    public double perno_dist_min = 50;
    /// <summary>
    /// distanza minima del connettore per fissarne la minima posizione possibile
    /// </summary>
    public int perno_lato = 0;
    /// <summary>
    /// regolarizzazione diamente foro
    /// </summary>
    public int perno_rounded = 1;
    
    //distanze minime da estremo piastra
    /// <summary>
    /// lunghezza areale soggetto a forze di taglio svergolante su piastra in direzione X
    /// </summary>
    public double AVx = 0;             // [mmq] area resistente a tgascorrimento in direzione x
    /// <summary>
    /// lunghezza areale soggetto a forze di taglio svergolante su piastra in direzione Y
    /// </summary>
    public double Avy = 0;             // [mmq] area resistente a tgascorrimento in direzione y
    /// <summary>
    /// Resistenza al taglio della forza x 
    /// </summary>
    public double Vrx = 0;              // [N] resistenza a taglio forza x
    /// <summary>
    /// Resistenza al taglio della forza y 
    /// </summary>
    public double Vry = 0;              // [N] resistenza a taglio forza y
    /// <summary>
    /// Valore minimo fra Vrx e Vry che pu&ograve; darsi anche come valore predeterminato
    /// </summary>
    public double Vrrif = 0;            // [N] taglio minimo

    /// <summary>
    /// Resistenza al flessione piastra
    /// </summary>
    public double Mrd_unit = 0;
    /// <summary>
    /// area piastra a trazione lorda in direzione x
    /// </summary>
    public double AVx_L;
    /// <summary>
    /// area piastra a trazione lorda in direzione y
    /// </summary>
    public double Avy_L;
    /// <summary>
    /// area verifica resistenza a taglio agente su superficie lorda in direzione x
    /// </summary>
    public double Vrx_L;
    /// <summary>
    /// area verifica resistenza a taglio agente su superficie lorda in direzione y
    /// </summary>
    public double Vry_L;

    /// <summary>
    /// Area di resistenza a trazione e taglio nel caso di rottura concentrata x tangenziale
    /// </summary>
    public double Abt_t_x;
    /// <summary>
    /// Area di resistenza a trazione e taglio nel caso di rottura concentrata x normale
    /// </summary>
    public double Abt_n_x;
    /// <summary>
    /// Area di resistenza a trazione e taglio nel caso di rottura concentrata y tangenziale
    /// </summary>
    public double Abt_t_y;
    /// <summary>
    /// Area di resistenza a trazione e taglio nel caso di rottura concentrata y normale
    /// </summary>
    public double Abt_n_y;
    /// <summary>
    /// Resitenza a bt - caso forza x
    /// </summary>
    public double Rd_bt_x;
    /// <summary>
    /// Resitenza a bt - caso forza y
    /// </summary>
    public double Rd_bt_y;

    /// <summary>
    /// 1 status calcolo - definisce se il valore di Nrk sia da calcolare o meno
    /// 0 da calcolare
    /// x altrimenti
    /// </summary>
    public int Nrk_auto = 1;
    /// <summary>
    /// resistenza minima calcolata di un connettore di riferimento rispetto al layout corrente
    /// </summary>
    public double Nrk = -1;
    /// <summary>
    /// resistenza di taglio di piastra sotto carico Ft
    /// </summary>
    public double Nrkpl = -1;
    /// <summary>
    /// valore indicativo di taglio perpendicolare alla fibratura di riferimento es: NFT = L x W x2 / (m+2)
    /// (L lungezza in metri, W Larghezza in metri)
    /// </summary>
    public double R1k_timber;

    /// <summary>
    /// colore dell'elemento connettore: rud, ser, tlh, gif in formato testuale (rb,nb,lb,gb) o (rb,gb,bb)
    /// </summary>
    public string colorstring = "(69,117,122)";   
    /// <summary>
    /// colore dell'elemento chiave : 1 by layername, 0 by colorvtech
    /// </summary>
    public bool colorbylayer = true;          
    /// <summary>
    /// Trasparenza elemento piastra
    /// </summary>
    public double colorTransparency = 0.5;
    /// <summary>
    /// colore dell'elemento chiave : 1 by layername, 0 by colorvtech
    /// </summary>
    public string layername = "kip_piastra";
    /// <summary>
    /// Polilinea bordo piastra
    /// </summary>
    public VDProLib5.vdPolyline pl;
    /// <summary>
    /// Faccia 3D della piastra
    /// </summary>
    public VDProLib5.vdPolyface pf;

    /// <summary>
    /// matrice di scambio per la definizione della disposizione piastra
    /// </summary>
    public VDProLib5.vdmatrix MatrX;       // matrice di scambio
    /// <summary>
    /// Lista delle matrici per definizione disposizione
    /// </summary>
    public List<double[]> ListMatrX = new List<double[]>();            // lista di matrici per definizione disposizione
    /// <summary>
    /// Lista punto di origine piastra
    /// </summary>
    public double[] P0 = new double[3];                // punto di origine piastra
    /// <summary>
    /// Punto di offset inserimento fori in coordinate spaziali
    /// </summary>
    public double[] Pins = new double[3];
    /// <summary>
    /// Punto di offset piastra in coordinate 2D
    /// </summary>
    public double[] Pins2D=new double[3];
    /// <summary>
    /// Classe di caratterizzazione del connettore da assegnare alla piastra
    /// </summary>
    public clConnettore connettore = new clConnettore();
    /// <summary>
    /// Parametri associati alla classe Piastra
    /// </summary>
    public List<clParametro> Parametri = new List<clParametro>(); //lista parametri disponibili
    /// <summary>
    /// Funzione di calcolo della lunghezza e larghezza fori perforabili effettiva - delle dimensioni massime utilizzabili nella piastra
    /// date il numero massimo di righe e colonne possibile nella piastra
    /// </summary>
    /// <param name="dir_trasversale"></param>
    public void calcola_Lx_Ly(double dir_trasversale, ref clForatura foratura)
    {
      double val=0;       //verifica su distanza centro foro in entro
      int jj=0;
      double hx=0, bx=0, hf=0;
      double passo_trasv, passo_long,deh;
      int numero_file_trasv, numero_file_long;
      int[] simmetria ;

      numero_file_trasv = foratura.numero_file_trasv;
      numero_file_long = foratura.numero_file_long;

      simmetria = foratura.simmetrica;

      passo_trasv = foratura.passo_trasv;
      passo_long= foratura.passo_long;

      double dy = passo_trasv;
      double dx=passo_long;

      bx = b;
      if (dir_trasversale == 1)
        bx = h;
      // The usable width is divided by (1 + simmetria[0]) so the hole layout is computed on one
      // half when the pattern is mirrored, then multiplied back at the end; with simmetria[0] = 0
      // the full width is used unchanged.
      bx = bx / (1 + simmetria[0]);
      // Net width left after removing one hole diameter per longitudinal row, e.g. bx = 100, 3
      // rows of d = 18 gives hx = 100 - 54 = 46.
      hx = bx - numero_file_long * foratura.d;
      hf = bx - (numero_file_long - 1) * dy;
      if (dir_trasversale == 1)
        hf = bx - (numero_file_trasv - 1) * dx;
      // Staggered rows only shorten the net width when there is more than one row over the whole
      // (mirrored) plate; a single row keeps the straight-line value.
      if (foratura.sfalsamento_file > 0 && numero_file_long * (1 + simmetria[0]) > 1)
      {
        jj = numero_file_long;
        // deh is half the row count rounded up, e.g. 3 rows gives (3 + 1) / 2 = 2 holes crossed by
        // a straight section through staggered rows.
        deh = (jj + clFunctionsGen.func_is_dispari(jj)) / 2;
        hx = bx - deh * foratura.d;
        // Diagonal distance between holes of adjacent staggered rows, with the longitudinal pitch
        // halved by the offset: dy = 40, dx = 60 gives sqrt(1600 + 900) = 50.
        val = Math.Sqrt(dy * dy + dx* dx/ 4) ;
        val = 2 * val - dy - foratura.d;
        val =  hx + val * ((jj + clFunctionsGen.func_is_dispari(jj)) / 2 - clFunctionsGen.func_is_dispari(jj));

        // This assignment overwrites the value just computed above, so only the zig-zag path
        // through all rows enters the minimum below.
        if (dir_trasversale == 0)
        { val = Math.Sqrt(dy * dy + dx * dx / 4); val -= foratura.d; val = val * (foratura.numero_file_long - 1) + hf - foratura.d; }
        else
        { val = Math.Sqrt(dy * dy / 4 + dx * dx); val -= foratura.d; val = val * (foratura.numero_file_trasv - 1) + hf - foratura.d; }

        // The net width is the smaller of the straight section and the zig-zag section, with the
        // zig-zag rounded to 0.1 mm.
        hx = Math.Min(hx, Math.Round(val, 1));
      }
      // Restores the full-plate width after the half-width computation for mirrored patterns.
      hx = hx * (1 + simmetria[0]);

      if (dir_trasversale == 0) Lx_foratura = hx; else Ly_foratura = hx;

      // Second pass: the other plate dimension gives the width for the opposite direction, with no
      // symmetry reduction.
      bx = h;
      if (dir_trasversale == 1)
        bx = b;
      hx = bx - numero_file_trasv * foratura.d;
      // The stagger test here uses numero_file_long while the path length uses numero_file_trasv.
      if (foratura.sfalsamento_file > 0 && numero_file_long > 1)
      {
        jj = numero_file_trasv;
        val = Math.Sqrt(dy * dy + dx * dx / 4);
        val = val - dx / 2- foratura.d/2;
        val = hx + val * (2 * jj - 1);
        hx = Math.Min(hx, val);
      }
      if (dir_trasversale == 0) Ly_foratura = hx; else Lx_foratura = hx;

      // For circular layouts (option above 1) both lengths are replaced by the circle radius,
      // discarding the rectangular values.
      if (foratura.foratura_circolare_opt > 1)
      {
        Lx_foratura = foratura.Foratura_circolare.Rmax();
        Ly_foratura = Lx_foratura;
      }

    }
    /// <summary>
    /// Funzione di calcolo della distanza minima delle forature rispetto all'asse di applicazione definito dall'angolo dir
    /// </summary>
    /// <param name="dir_grad">Gradi di rotazione</param>
    /// <returns></returns>
    public double calcola_dist_min_forature(double dir_grad)
    {
      // With fewer than two hole groups there is no pair to compare, so the distance is 0.
      if (Forature.Count < 2)
        return 0;

      double dt = -999;
      int jit, kit;
      clForatura foratura=null;

      // Only axis directions 0 and 90 are handled; any other angle returns 0 even though 180 and
      // 270 are tested inside the loop.
      if ((dir_grad != 0) && (dir_grad != 90))
        return 0;

      for (jit = 0; jit < Forature.Count; jit++)
      {
        foratura = Forature[jit];

        if (foratura.Fori.Count != 0)
        {
          // Group data are computed on demand when the reference point is still at the origin.
          if ((foratura.PGv[0] == 0) && (foratura.PGv[1] == 0))
          { foratura.calcola_fori_dmax_alfamax(); }

          for (kit = 0; kit < Forature.Count; kit++)
          {
            clForatura foratura2 = Forature[kit];
            double dk=0;
            // Only pairs with kit > jit are compared so each pair of groups is measured once.
            if (kit > jit)
            {
              // An empty later group is skipped and the scan goes on with the following groups.
              if (foratura2.Fori.Count == 0)
                continue;
              foreach (clForo Fori in foratura.Fori)
              {
                foreach (clForo Fori2 in foratura2.Fori)
                {
                  dk = 0;
                  if ((dir_grad == 0) || (dir_grad == 180))
                    dk = Math.Abs(Fori.Pin[0] - Fori2.Pin[0]);

                  if ((dir_grad == 90) || (dir_grad == 270))
                    dk = Math.Abs(Fori.Pin[1] - Fori2.Pin[1]);

                  // -999 marks "no distance yet"; the first pair seeds the minimum.
                  if (dt == -999)
                    dt = dk;

                  dt = Math.Min(dt, dk);
                }
              }
            }
          }
        }
      }
      // If no pair was measured dt stays -999 and is clamped to 0.
      if (dt < 0)
        dt = 0;
      return dt;
    }
    /// <summary>
    /// Funzione di calcolo della distanza minima delle forature dai bordi della piastra - in base al numero di fori effettivo
    /// </summary>
    public double calcola_dist_minime_forature_dai_bordi()
    {
      double ret = 1000;
      int n;
      double[,] Matr;
      double[] P_i;
      double[] P_0;
      double[] P_1;
      double dist;

      Matr = this.VertexList;
      // Without a vertex list, or with fewer than three vertices, the plate outline falls back to
      // the b x h rectangle with origin at the lower left corner.
      if (this.VertexList == null)
        Matr = new double[4, 2] {
                                     { 0, 0 }
                                   , { this.b , 0 }
                                   , { this.b , this.h }
                                   , { 0, this.h }
                                 };

      if(Matr.GetLength(0)<3)
        Matr = new double[4, 2] {
                                     { 0, 0 }
                                   , { this.b , 0 }
                                   , { this.b , this.h }
                                   , { 0, this.h }
                                 };


      n = Matr.GetLength(0); 
      
      for (int jjt = 0; jjt < n;jjt++ )
      {
        P_i = new double[2] { Matr[jjt, 0], Matr[jjt, 1]};
        // Each edge runs from the previous vertex to the current one; for the first vertex the
        // previous one wraps to the last, closing the polygon.
        if (jjt > 0)
          P_0 = new double[2] { Matr[jjt - 1, 0], Matr[jjt - 1, 1] };
        else
          P_0 = new double[2] { Matr[n - 1, 0], Matr[n - 1, 1]};
 
        foreach (clForatura forature in this.Forature)
          foreach (clForo fori in forature.Fori)
          {
            // The group insertion point is multiplied by 0, so hole coordinates are taken as
            // already in plate coordinates.
            P_1 = new double[2] { 0 * forature.Pin[0] + fori.Pin[0],
                                  0 * forature.Pin[1] + fori.Pin[1] };
            dist = clFunctionsGen.geomDistance_Pt_fromRetta2Pti_interno(P_1, P_i, P_0,1);
            // A negative distance from the helper is skipped, so only edges that project onto the
            // hole count toward the minimum.
            if (dist >= 0)
            {
              ret = Math.Min(dist, ret);
              // A hole whose centre lies closer than its radius to an edge cuts the border, and
              // the method returns 0 at once.
              if (dist < 1 * forature.d/2)
                return 0;
            }
          }
      }
      
      // Returns 1000 when no hole was measured.
      return ret;
    }
    /// <summary>
    /// Funzione di calcolo della distanza minima tra i fori
    /// </summary>
    /// <param name="foratura">Oggetto di foratura</param>
    /// <param name="bassegna">Flag di assegnazione del valore alle distanze dist_a1_p1 e dist_a2_p2</param>
    /// <returns></returns>
    public double calcola_interassi_minimi_foratura(clForatura foratura,bool bassegna)
    {
      // 999 is returned as "no spacing limit" when there is nothing to measure.
      if (this.Forature == null)
        return 999;

      if (this.Forature.Count == 0)
        return 999;

      if (foratura == null)
        return 999;

      double imin=999;
      // Without generated holes but with a defined grid, the smaller grid pitch is used as the
      // spacing.
      if ((foratura.Fori.Count < 1) && (foratura.numero_file_long * foratura.numero_file_trasv > 0))
      {
        return Math.Min(foratura.passo_long,foratura.passo_trasv);
      }
      else
        if ((foratura.Fori.Count < 1) && (foratura.numero_file_long*foratura.numero_file_trasv==0))
          return 999;

      // Only consecutive holes in list order are compared, so the result depends on the order of
      // Fori.
      for (int jjt = 1; jjt < foratura.Fori.Count; jjt++)
      {
        double dt = clFunctionsGen.geomDistance(foratura.Fori[jjt].Pin, foratura.Fori[jjt - 1].Pin);
        // Distances of half a diameter or less are ignored so overlapping or duplicated holes do
        // not drive the minimum to zero.
        if ((dt > foratura.d / 2) && (dt < imin))
          imin = dt;
      }
      // The same minimum is stored for both the a1/p1 and a2/p2 spacings.
      if (bassegna)
      { this.dist_a2_p2 = imin; this.dist_a1_p1 = imin; }
      return imin ;
    }
    /// <summary>
    /// Funzione di definizione delle distanze minime dai bordi
    /// </summary>
    /// <param name="norma">riferimento a EuroCodici o a NTC</param>
    /// <param name="esposizione">Classe di esposizione 0 a 3 n.b.: la 4 (sotto mare al momento non implementata)</param>
    public void calcola_distanza_min_fori(int norma,int esposizione)
    {
      foreach (clForatura forature in this.Forature)
      {
        // Exposure 0 and 1 cap the maximum spacing at 200 mm, moist exposures 2 and 3 at 175 mm;
        // in both cases it is at most 14 times the thickness, e.g. s = 10 gives 140.
        if (esposizione < 2)//esterno, interno
          forature.piastra_p_compr_long[1] = Math.Min(14d * this.s, 200d);
        if (esposizione > 1)//esposizione umidità
          forature.piastra_p_compr_long[1] = Math.Min(14d * this.s, 175d);
        // Minimum longitudinal pitch 2.2 d, e.g. d = 18 gives 39.6 mm; tension pitches copy the
        // compression ones.
        forature.piastra_p_compr_long[0] = 2.2 * forature.d;//10db

        forature.piastra_p_traz_long[1] = forature.piastra_p_compr_long[1];
        forature.piastra_p_traz_long[0] = forature.piastra_p_compr_long[0];

        forature.piastra_p_compr_trasv[1] = forature.piastra_p_compr_long[1];
        // Minimum transverse pitch is 2.4 d, larger than the longitudinal 2.2 d.
        forature.piastra_p_compr_trasv[0] = 2.4 * forature.d;

        forature.piastra_p_traz_trasv[1] = forature.piastra_p_compr_trasv[1];
        forature.piastra_p_traz_trasv[0] = forature.piastra_p_compr_trasv[0];

        // Maximum edge distance by exposure; an exposure outside 0 to 3 leaves the previous value
        // in place.
        switch (esposizione)
        {
          case 0://esterno
            forature.piastra_a_long[1] = 4 * this.s + 40;
            break;
          case 1://interno
            // 999 means no upper limit on the edge distance for the indoor case.
            forature.piastra_a_long[1] = 999;
            break;
          case 2://esposizione umidità ridotta
            forature.piastra_a_long[1] = Math.Min(8 * this.s,125d);
            break;
          case 3://esposizione umidità totale
            // Example with s = 10: min(80, 125, 80) = 80 mm.
            forature.piastra_a_long[1] = Math.Min(8 * this.s,Math.Min(125d,4*this.s+40));
            break;
        }
        // Minimum edge distance 1.2 d in both directions, e.g. d = 18 gives 21.6 mm.
        forature.piastra_a_long[0] = 1.2 * forature.d;

        forature.piastra_a_trasv[1] = forature.piastra_a_long[1];
        forature.piastra_a_trasv[0] = 1.2 * forature.d;

        //aggiornamento posizione fori rispetto ai bordi
        foreach (clForo foro in forature.Fori)
        {
          // Edge distances assume the rectangular b x h plate with origin at a corner, ignoring
          // any vertex list.
          foro.dist_lato_long = Math.Min(foro.Pin[0], this.b - foro.Pin[0]);
          foro.dist_lato_trasv = Math.Min(foro.Pin[1], this.h - foro.Pin[1]);
        }
      }
    }
    /// <summary>
    /// Funzione di calcolo della resistenza elastica a flessione della piastra
    /// </summary>
    /// <param name="hx"></param>
    /// <param name="sx"></param>
    public double Mrd(double hx,double sx)
    {
      //momento resistente descrizione:
      double Mrd=0;
      // Yield strength is computed on demand when still zero, so callers need not initialise the
      // steel first.
      if (this.acciaio.fy == 0)
        this.acciaio.calcola_fu_fy();

      // A negative thickness means "use the plate thickness".
      if (sx < 0)
        sx=this.s;  
             
      // Elastic modulus of a rectangle per unit thickness, hx^2 / 6; e.g. hx = 100, s = 8 gives W
      // = 13333 mm3.
      double Wy = hx*hx/6;
      Mrd = acciaio.fy * Wy * sx / this.acciaio.gammaM0;

      return Mrd;
    }
    /// <summary>
    /// Resistenza a trazione data la geometria di piastra
    /// </summary>
    /// <param name="dir"></param>
    /// <returns></returns>
    public double Nrd_lorda(int dir)
    {
      // Any dir other than 0 is treated as the y direction.
      if (dir == 0)
        return this.AVx_L * this.acciaio.fy / this.acciaio.gammaM0;
      return this.Avy_L * this.acciaio.fy / this.acciaio.gammaM0;
    }
    /// <summary>
    /// Resistenza a trazione della piastra
    /// </summary>
    /// <param name="dir"></param>
    /// <returns></returns>
    public double Nrd_netta(int dir)
    { 
      // Net section uses 0.9 times the net area at ultimate strength with gammaM2, against the
      // gross area at yield with gammaM0 above.
      if(dir==0)
        return 0.9 * this.AVx * this.acciaio.fuk/ this.acciaio.gammaM2;
      return 0.9 * this.Avy * this.acciaio.fuk/ this.acciaio.gammaM2;
    }
    /// <summary>
    /// Nrd piastra restituisce le verifiche di resistenza a trazione in direzione x
    /// </summary>
    /// <returns></returns>
    public double[] Nrd_x()
    {
      // Index 0 holds the governing minimum, 1 the gross and 2 the net resistance.
      double[] Nrdx = new double[3];
      Nrdx[1] = this.Nrd_lorda(0);
      Nrdx[2] = this.Nrd_netta(0);
      Nrdx[0] = Math.Min(Nrdx[1],Nrdx[2]);
      return Nrdx;
    }

    /// <summary>
    /// sigma di Werner per forza normale concentrata - n.b.: azioni espresse in kN
    /// N.B.: verifica non definita dalle norme ma utilizzabile per verificare il livello di sollecitazione della piastra
    /// </summary>
    /// <param name="b_sez"></param>
    /// <param name="h_sez"></param>
    /// <param name="N_kN">forza assiale kN</param>
    /// <param name="Mx_kNm">momento x kN</param>
    /// <param name="My_kNm">momento y kN</param>
    public double sigma_id(double b_sez, double h_sez, double N_kN, double Mx_kNm, double My_kNm)
    {
      double sig_id=0;
      double sig_, sig_n, sig_mx, sig_my;
      double A;
      if (this.acciaio.fy == 0)
        this.acciaio.calcola_fu_fy();

      A = b_sez * h_sez;
      // Forces in kN become N (x1000) and moments in kNm become Nmm (x1e6), so stresses come out
      // in N/mm2 when sizes are in mm.
      sig_n = Math.Abs(1000 * N_kN / A);
      sig_mx = 1000000 * 6 * Mx_kNm / (h_sez * h_sez * b_sez);
      sig_my = 1000000 * 6 * My_kNm / (b_sez * b_sez * h_sez);

      // Absolute values are summed, giving the worst corner stress regardless of signs.
      sig_ = Math.Abs(sig_n) + Math.Abs(sig_mx) + Math.Abs(sig_my);
      sig_id = Math.Abs(sig_);

      return sig_id;
    }
    /// <summary>
    /// sigma ideale per sforzo normale, flessione e taglio - n.b.: azioni espresse in kN
    /// </summary>
    /// <param name="b_sez"></param>
    /// <param name="h_sez"></param>
    /// <param name="N_kN"></param>
    /// <param name="Mx_kNm"></param>
    /// <param name="My_kNm"></param>
    /// <param name="Vx_kN"></param>
    /// <param name="Vy_kN"></param>
    /// <param name="Mt_kNm"></param>
    /// <returns>valore di sigma ideale</returns>
    public double sigma_id_tot(double b_sez, double h_sez, double N_kN, double Mx_kNm, double My_kNm,double Vx_kN, double Vy_kN, double Mt_kNm)
    {
      double sig_id = 0;
      double sig_, sig_n, sig_mx, sig_my, tau;
      double A;
      if (this.acciaio.fy == 0)
        this.acciaio.calcola_fu_fy();

      A = b_sez * h_sez;
      sig_n = Math.Abs(1000 * N_kN / A);
      sig_mx = 1000000 * 6 * Mx_kNm / (h_sez * h_sez * b_sez);
      sig_my = 1000000 * 6 * My_kNm / (b_sez * b_sez * h_sez);

      sig_ = Math.Abs(sig_n) + Math.Abs(sig_mx) + Math.Abs(sig_my);

      // Shear is averaged over the full section with both components combined as a vector.
      tau = 1000 * Math.Sqrt(Vx_kN * Vx_kN + Vy_kN * Vy_kN) / A;

      // Von Mises style combination, sqrt(sigma^2 + 3 tau^2).
      sig_id = Math.Sqrt(sig_ * sig_ + 3 * tau * tau);

      return sig_id;
    }
    /// <summary>
    /// momento resistente plastico data altezza attuale e spessore
    /// </summary>
    /// <param name="hx"></param>
    /// <param name="sx"></param>
    public double Mrd_pl(double hx, double sx)
    {
      //momento resistente descrizione:
      double Mrd = 0;

      if (sx < 0)
        sx = this.s;

      // Plastic modulus of a rectangle per unit thickness, hx^2 / 4, 1.5 times the elastic one; fy
      // is not refreshed here, unlike Mrd.
      double Wy = hx * hx / 4;
      Mrd = acciaio.fy  * Wy * sx / this.acciaio.gammaM0;

      return Mrd;
    }
    /// <summary>
    /// W plastico
    /// </summary>
    /// <param name="hx"></param>
    /// <param name="sx"></param>
    /// <returns></returns>
    public double W_pl(double hx, double sx)
    {
      double W;
      if (acciaio.fy == 0)
        acciaio.calcola_fu_fy();

      if (sx < 0)
        sx = this.s;

      W = hx * hx  * sx / 4;
      return W;
    }
    /// <summary>
    /// W elastico
    /// </summary>
    /// <param name="hx"></param>
    /// <param name="sx"></param>
    /// <returns></returns>
    public double W_el(double hx, double sx)
    {
      double W;
      if (sx < 0)
        sx = this.s;
      W = hx * hx * sx/6;
      return W;
    }
    /// <summary>
    /// Resistenza flessionale a ftmax piastra su connettori
    /// </summary>
    /// <param name="m">diametro connettori</param>
    /// <returns>Ftmax di piastra</returns>
    public double Ftmax_imbutimento(double m)
    {
      double Ftmax = 0;
      // Failure perimeter is a circle of radius m, so Ftmax = 2 pi m Mrd_unit / m = 2 pi Mrd_unit,
      // independent of m when m is nonzero.
      double perimetro_di_rottura = 2 * Math.PI * m;
      if (acciaio.fy == 0)
        acciaio.calcola_fu_fy();
      
      calcola_Mrd_unit();
      // The local Mrd_unit and b shadow the fields of the same name.
      double Mrd_unit = this.Mrd_unit;
    
      double b = perimetro_di_rottura * Mrd_unit;

      Ftmax = 1 * b / m;

      // With m = 0 the division yields NaN, which this check replaces with 0.
      if (perimetro_di_rottura == 0)
        Ftmax = 0;

      return Ftmax;
    }
    /// <summary>
    /// Resistenza a punzonamento di piastra su connettori
    /// </summary>
    /// <param name="dm">diametro connettori</param>
    /// <param name="gammaMb">fattore di sicurezza in giunzioni ad attrito</param>
    /// <returns></returns>
    public double BtRd_connettore(double dm, double gammaMb)
    {
      if (dm <= 0)
        return 0;

      if (acciaio.fy == 0)
        acciaio.calcola_fu_fy();

      // A non-positive safety factor falls back to the connector's gammaMb.
      if (gammaMb <= 0)
      {
        gammaMb = this.connettore.gammaMb;
      }
      // Example: dm = 16 gives 0.6 pi 16 = 30.2 mm.
      double perimetro_di_rottura = 0.6 * Math.PI * dm;

      double Btrd = perimetro_di_rottura * acciaio.fuk / gammaMb;


      return Btrd;
    }
    /// <summary>
    /// Momento di verifica unitario
    /// </summary>
    public void calcola_Mrd_unit()
    {
      if (acciaio.fy == 0)
        acciaio.calcola_fu_fy();

      // Elastic moment per unit length of plate, fy s^2 / 6 / gammaS; e.g. fy = 235, s = 8, gammaS
      // = 1 gives 2507 Nmm/mm.
      Mrd_unit = acciaio.fy * this.s * this.s/6/acciaio.gammaS;
    }
    /// <summary>
    /// calcola la resistenza a taglio della piastra
    /// </summary>
    /// <param name="sx">spessore</param>
    /// <param name="mensola_L">altezza piastra effettiva</param>
    /// <param name="mensola_sbalzo">braccio del momento flettente</param>
    /// <param name="elastico_plastico">0:elastico;1:plastico</param>
    /// <param name="opt_carico">0 carico isolato in estremita mensola,1 carico distribuito linearmente con estremita sollevata dal piano d'appoggio di 0 come in detail10, 2 carico isolato nel mezzo</param>
    public double calcola_Frd_max_mensola_kN(double sx, double mensola_L, double mensola_sbalzo, int elastico_plastico, int opt_carico)
    {
      double frd = 0;
      double mrd = 0;
      if (elastico_plastico == 0)
      {
        // Thickness is passed as the section height and the cantilever length as the width, so the
        // bending section is L wide and sx deep.
        mrd = Mrd(sx, mensola_L);
      }
      else
      {
        mrd = Mrd_pl(sx, mensola_L);
      }

      if (opt_carico == 0)
      {
        // Result in kN for options 0 to 2; any other option returns 0.
        frd = 2 * mrd / mensola_sbalzo;
        return frd/1000;

      }
      else
        if (opt_carico == 1)
        {
          frd = 6 * mrd / mensola_sbalzo;
          return frd/1000;
        }
        else
          if (opt_carico == 2)
          {
            frd = 1 * mrd / mensola_sbalzo;
            return frd / 1000;
          }
      return frd;
    }

    /// <summary>
    /// Calcola la resistenza della piastra per l'assegnato numero di foratura e connettore
    /// </summary>
    /// <param name="nfx">numero di fori disposti in direzione x</param>
    /// <param name="nfy">numero di fori disposti in direzione y</param>
    /// <param name="num_foratura">indice della foratura su cui verificare la resistenza</param>
    /// <param name="db">diametro connettore, se non si utilizza num_foratura</param>
    /// <param name="fub">Nota: fub e fuk (tensioni di rottura) sono la medesima tensione in riferimento ad un determinato materiale: l'acciaio - essendo fub cosi' definite: tensione ultima del materiale - mentre fuk la definisce quale tensione caratteristica del medesimo</param>
    /// <param name="Lx">lunghezza sezione perforata</param>
    /// <param name="Ly">larghezza sezione perforata</param>
    public void calcola_Resistenza_Piastra(int nfx, int nfy, int num_foratura, double db, 
                                            double fub, double Lx, double Ly)
    {
      clForatura foratura=null;
      double d = 0.0;
      // An index beyond the list leaves no hole group, so d = 0 and the net areas equal the gross
      // ones.
      if (num_foratura<this.Forature.Count)
        foratura = this.Forature[num_foratura];
      if (foratura != null)
      {
        d = foratura.d;
        // With no stored diameter the hole is the connector diameter plus clearance.
        if (d == 0)
          d = db + foratura.gioco;
      }
      else
        d = 0;

      this.acciaio.calcola_fu_fy();
      double fuk = this.acciaio.fuk;

      this.AVx = (this.b - nfx * d) * this.s;     // [mmq] area resistente a taglio in direzione x
      // A positive perforated length overrides the b - nfx d net width.
      if (Lx > 0)
        this.AVx = (Lx) * this.s;
      this.Avy = (this.h - nfy * d) * this.s;     // [mmq] area resistente a taglio in direzione y
      if (Ly > 0)
        this.Avy= (Ly) * this.s;

      // These values are overwritten on the next two lines; the stored shear resistance is the Av
      // fuk / (sqrt(3) gammaM2) form.
      this.Vrx = 0.9 * this.AVx * fuk / this.acciaio.gammaJ;	  // taglio resistente piastra in direzione x
      this.Vry = 0.9 * this.Avy * fuk / this.acciaio.gammaJ;	  // taglio resistente piastra in direzione y
      this.Vrx = (this.AVx) * this.acciaio.fuk / (Math.Sqrt(3) * this.acciaio.gammaM2);	  // taglio resistente piastra in direzione x
      this.Vry = (this.Avy) * this.acciaio.fuk / (Math.Sqrt(3) * this.acciaio.gammaM2);

      this.AVx_L = this.b * this.s;     // [mmq] area resistente a taglio in direzione x
      // The gross area is replaced by Lx only when holes are present in that direction.
      if ((Lx > 0) && (nfx > 0))
        this.AVx_L = (Lx) * this.s;
      this.Avy_L = this.h * this.s;     // [mmq] area resistente a taglio in direzione y
      if ((Ly > 0) && (nfy > 0))
        this.Avy_L = (Ly) * this.s;


      this.Vrx_L = (this.AVx_L) * this.acciaio.fy / (Math.Sqrt(3) * this.acciaio.gammaM0);	  // taglio resistente piastra in direzione x
      this.Vry_L = (this.Avy_L) * this.acciaio.fy / (Math.Sqrt(3) * this.acciaio.gammaM0);

      double k1 = 0;
      double a1b = 0;
      if (foratura != null)
      {
        // Fills piastra_e_min and piastra_p_min, which the k1 and alpha factors below need, so it
        // must run first.
        this.calcola_distanza_minime_fori(ref foratura);
        // k1 = e / (3 d0), capped by fub / fuk and by 1; e.g. e = 40, d = 18 gives 0.74.
        k1 = foratura.piastra_e_min / (3 * d);
        // sotto tagli svergolanti si usa il valore minimo tra (e=piastra_e1,interasse dei connettori piastra_p_min)
        if (foratura.piastra_e1 > 0)
          k1=foratura.piastra_e1 / (3 * d);
        if ((fub > 0) && (fuk > 0))
          k1 = Math.Min(k1, fub / fuk);
        k1 = Math.Min(k1, 1);
        k1 = Math.Min(foratura.piastra_p_min / (3 * d), k1);

        // Example: e = 40, d = 18 gives 2.8 x 40 / 18 - 1.7 = 4.52, capped at 2.5.
        a1b = Math.Min(2.8 * foratura.piastra_e_min / d - 1.7, 2.5);
        if (foratura.numero_fori > 1)
          a1b = Math.Min(1.4 * foratura.piastra_p_min / d - 1.7, a1b);

        // Non-negative clamp so very short distances give zero resistance rather than a negative
        // one.
        a1b = Math.Max(a1b, 0);

        // Uses the connector diameter db, not the hole diameter d; db = 0 gives zero.
        this.Vrrif = a1b * k1 * fuk * db * this.s / acciaio.gammaJ; //limite scorrimento sotto taglio trasverso al bordo ma in arrivo lungo l'asse 0,5*alfab*k1*fub*d*t/Gmb
      
      }

      if (Vrrif < 0)
        Vrrif = 0;


      //resistenza a flessione di piastra
      this.Mrd_unit = acciaio.fy * this.s * this.s/ 6 / acciaio.gammaS;

      // Results are rounded to whole N and mm2 after all values above are computed.
      Vrrif = Math.Round(Vrrif,0);
      this.Vrx = Math.Round(this.Vrx);
      this.Vry = Math.Round(this.Vry);

      this.AVx = Math.Round(this.AVx);
      this.Avy = Math.Round(this.Avy);




    }
    /// <summary>
    /// trova le distanze minime dei fori dai bordi della piastra e le memorizza nei valori piastra_e_min e piastra_p_min
    /// </summary>
    public void calcola_distanza_minime_fori(ref clForatura foratura)
    {
      if (foratura == null)
        return;
      // 999 on both is the "no holes" result left when the list is empty.
      foratura.piastra_p_min = 999;
      foratura.piastra_e_min = 999;

      if (foratura.Fori.Count == 0)
        return;

      double pmin = 999, emin = 999;
      double dist=999;
      int j = 0;



      int numv = 0;
      // The vertex outline is used only when drawing from vertices is active and has more than two
      // points; otherwise the b x h rectangle is used.
      if ((this.disegna_da_vertici == 1) && (this.VertexList.GetLength(0) > 2))
        numv = this.VertexList.GetLength(0);

      double[] P0;
      double[] P1;
      int n;

      double[] pt; 
      int count = foratura.Fori.Count;
      foreach (clForo foro in foratura.Fori)
      {
        if (numv > 2)
        {
          for (int kt = 0; kt < numv; kt++)
          {
            P0 = new double[2] { this.VertexList[kt, 0], this.VertexList[kt, 1]};
            n = kt+1; if (n == numv) 
              n = 0;
            P1 = new double[2] { this.VertexList[n, 0], this.VertexList[n, 1]};

            dist = clFunctionsGen.geomDistance(P0, P1);
            // Edges shorter than 10 mm are skipped so tiny segments do not set the edge distance.
            if (dist < 10)
              continue;

            dist = clFunctionsGen.geomDistance_Pt_fromRetta2Pti_interno(foro.Pin, P0, P1, 1);
            // Only edges onto which the hole projects count, signalled by a non-negative distance.
            if (dist >= 0)
              emin = Math.Min(emin, dist);
          }
        }
        else
        {
          //calcola le distanze minime nel caso di disposizioni orizzontali e verticali lungo gli assi dalla piastra
          dist = foro.Pin[0];
          emin = Math.Min(emin, dist);
          emin = Math.Min(emin, this.b - foro.Pin[0]);
          emin = Math.Min(emin, foro.Pin[1]);
          emin = Math.Min(emin, this.h - foro.Pin[1]);
        }

        //p_min
        if (j > 0)//secondo foro e successivi
        {
          // Pitch is measured only between consecutive holes in list order.
          pt = foratura.Fori[j - 1].Pin;
          dist = clFunctionsGen.geomDistance(foro.Pin, pt);
          pmin = Math.Min(pmin, dist);
        }

        j++;
      }
      // When no pitch was measured, the grid pitch is used; pmin stays 999 for a single hole.
      if (pmin == 999)
        if(count>1)
        {
          if(foratura.numero_file_long==1)
            pmin=foratura.passo_long;
          if(foratura.numero_file_long>1)
            pmin=Math.Min(foratura.passo_trasv,foratura.passo_long);
        }

      //assegna alla piastra l'effettiva
      foratura.piastra_e_min = emin;
      foratura.piastra_p_min = pmin;
    }
    /// <summary>
    /// assegnata una lunghezza di coinvolgimento e una dimensione di studio nella forza trasmessa dal connettore calcola la resistenza a block tearing in L
    /// </summary>
    /// <param name="nfile">numero di file di connettori</param>
    /// <param name="nconn">numero di connettori per fila</param>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="d0">diametro foro</param>
    /// <param name="e2"></param>
    /// <param name="e1"></param>
    /// <param name="eccV"></param>
    /// <param name="dir">0 forza x, 1 forza y</param>
    public void calcola_Resistenza_block_tearing(int nfile, int nconn, double p1, double p2, double d0, double e2, double e1, int eccV, int dir)
    {
      double Abt_tx, Abt_nx;


      // Tension area across the rows, net of holes with a half hole at the end, on two planes (x2)
      // times thickness.
      Abt_tx = (e2 + (nfile - 1) * p2 - (nfile - 0.5) * d0) * 2 * this.s;
      // Shear area along the rows; e.g. e1 = 40, 3 connectors, p1 = 60, d0 = 18: (40 + 120 - 45) x
      // 2 x 8 = 1840 mm2.
      Abt_nx = (e1 + (nconn - 1) * p1 - (nconn - 0.5) * d0) * 2 * this.s;

      // Tension part 0.5 fu At / gammaM2 plus shear part fy Av / (sqrt(3) gammaM0).
      double a = 0.5 * Abt_tx * acciaio.fuk / acciaio.gammaM2;
      double c = (Abt_nx) * acciaio.fy / (Math.Sqrt(3) * acciaio.gammaM0);
      // Only dir 0 or 1 stores results; other values compute but save nothing.
      if (dir == 0)
      {
        Abt_t_x = Abt_tx ;
        Abt_n_x = Abt_nx;
        Rd_bt_x = a + c;
      }
      if (dir == 1)
      { 
        Abt_t_y = Abt_tx;
        Abt_n_y = Abt_nx;
        Rd_bt_y = a + c;
      }
      
    }

    /// <summary>
    /// momento di inerrzia in base all'altezza
    /// </summary>
    /// <param name="hIp">quando non specificato utilizzare la variabile h come valore per il calcolo</param>
    /// <returns></returns>
    public double Ip(double hIp)
    {
      double hx = this.h;
      if (hIp > 0)
        hx = hIp;
      return this.s * Math.Pow(hx, 3) /12;
    }
    /// <summary>
    /// momento di inerzia in base all'altezza
    /// </summary>
    /// <param name="hIp">quando non specificato utilizzare la variabile h come valore per il calcolo</param>
    /// <returns></returns>
    public double Wp(double hIp)
    {
      double hx = this.h;
      if (hIp > 0)
        hx = hIp;
      // W = I / (h/2); e.g. s = 8, h = 200 gives I = 5.33e6 and W = 53333 mm3.
      return Ip(hIp) / (0.5 * hx);
    }
    /// <summary>
    /// verifica i fori disegnati che abbiano il punto interno al limete dei vertici
    /// </summary>
    /// <returns></returns>
    public bool verifica_fori_interni()
    {
      if (this.Forature.Count == 0)
        return true;

      double[,] VertexList = this.VertexList;

      // Missing or malformed vertex lists fall back to the b x h rectangle centred on (b/2, h/2).
      if(VertexList==null)
        VertexList=this.get_VertexList_from_bh(null);

      if (VertexList.GetLength(0) < 3)
        VertexList = this.get_VertexList_from_bh(null);
      if (VertexList.GetLength(1) < 2)
        VertexList = this.get_VertexList_from_bh(null);
      
      int n = VertexList.GetLength(0);
      int m = VertexList.GetLength(1);

      foreach (clForatura forature in Forature)
      {
        // Hole groups flagged as not existing are not checked.
        if (forature.esiste == 0)
          continue;

        foreach (clForo foro in forature.Fori)
        {
          // The tolerance is the hole radius plus 1 mm, so a hole must sit fully inside the
          // outline with some margin.
          bool ret= clFunctionsGen.func_Verifica_punto_interno_poligono(foro.Pin, VertexList, forature.d / 2 + 1);
          if (ret == false)
            return false;
        }
      }

      return true;
    }
    /// <summary>
    /// Calcola la lista dei vertici basandosi sulla larghezza e l'altezza del poligono di piastra
    /// </summary>
    /// <param name="Pcentre">registra la lista dei vertici in base alla larghezza e lìaltezza raportata ad un punto Pcentre</param>
    public void set_VertexList_from_bh(double[] Pcentre)
    {
      VertexList = get_VertexList_from_bh(Pcentre);
    }
    /// <summary>
    /// Calcola la lista dei vertici basandosi sulla larghezza e l'altezza del poligono di piastra
    /// </summary>
    /// <param name="Pcentre">registra la lista dei vertici in base alla larghezza e lìaltezza raportata ad un punto Pcentre</param>
    public double[,] get_VertexList_from_bh(double[] Pcentre)
    {
      if (Pcentre == null)
        Pcentre = new double[2] { this.b/2, this.h/2 };
      double[,] Matr_V = new double[4, 2];

      Matr_V[0, 0] = -this.b / 2 + Pcentre[0]; Matr_V[0, 1] = -this.h / 2 + Pcentre[1];
      Matr_V[1, 0] = +this.b / 2 + Pcentre[0]; Matr_V[1, 1] = -this.h / 2 + Pcentre[1];
      Matr_V[2, 0] = +this.b / 2 + Pcentre[0]; Matr_V[2, 1] = +this.h / 2 + Pcentre[1];
      Matr_V[3, 0] = -this.b / 2 + Pcentre[0]; Matr_V[3, 1] = +this.h / 2 + Pcentre[1];

      return Matr_V;
    }
    /// <summary>
    /// Genera in formato xml la rappresentazione del vdBlock nel modello
    /// </summary>
    /// <param name="xDoc">riferimento xmldocument</param>
    /// <returns></returns>
    public XmlNode xml_write(ref XmlDocument xDoc)
    {
      XmlElement xR = xDoc.CreateElement("piastra");

      try
      {
        //assegnazione attributi
        xR.SetAttribute("numero", this.numero.ToString());
        xR.SetAttribute("descrizione", this.descrizione);
        xR.SetAttribute("produttore", this.produttore);
        xR.SetAttribute("nome", this.nome);
        xR.SetAttribute("disposizione", this.disposizione);
        xR.SetAttribute("esiste", this.esiste.ToString());
        xR.SetAttribute("stampa", this.stampa.ToString());
        xR.SetAttribute("tag", this.tag);
        xR.SetAttribute("codeblk", this.codeblk);
        xR.SetAttribute("codice", this.codice);
        xR.SetAttribute("acciaio_classe", this.acciaio.classe.ToString());
        // Throws if acciaio.classe is outside the class list; the catch below shows a message and
        // the partially filled node is still returned.
        xR.SetAttribute("acciaio_classe_str", this.acciaio.classi[acciaio.classe]);
		
        xR.SetAttribute("s", this.s.ToString());
        xR.SetAttribute("b", this.b.ToString());
        xR.SetAttribute("h", this.h.ToString());

        xR.SetAttribute("num_piastre", this.num_piastre.ToString());
        xR.SetAttribute("esterna", esterna.ToString());
        xR.SetAttribute("dist_a1_p1", this.dist_a1_p1.ToString());
        xR.SetAttribute("dist_a2_p2", this.dist_a2_p2.ToString());
        xR.SetAttribute("dist_a3_e1", this.dist_a3_e1.ToString());
        xR.SetAttribute("dist_a4_e2", this.dist_a4_e2.ToString());
        xR.SetAttribute("dist_status", this.dist_status.ToString());

        xR.AppendChild(this.acciaio.xml_write(ref xDoc));

        XmlNode nxR;

        nxR = xDoc.CreateElement("Parametri");
        xR.AppendChild(nxR);

        XmlNode xR_par;
        foreach (clParametro par in this.Parametri)
        {
          xR_par = par.xml_write(ref xDoc);
          nxR.AppendChild(xR_par);
        }
        
        
        
        nxR = xDoc.CreateElement("forature");
        xR.AppendChild(nxR);
        
        foreach (clForatura forature in this.Forature)
          nxR.AppendChild(forature.xml_write(ref xDoc));



      }
      catch (Exception e)
      {

        // Errors are reported to the user and not rethrown, so callers always get a node.
        MessageBox.Show("Impossibile salvare correttamente i dati della piastra : " + this.nome + "\n\n" + e.Message);
      }

      return xR;
    }
    /// <summary>
    /// legge la descrizione del nodo xml assegnato
    /// </summary>
    /// <param name="xN"></param>
    public void xml_read(XmlNode xN)
    {
      // c counts attributes read so the error message identifies which field failed.
      string str="";
      int c = 0;
      //assegnazione attributi
      if (xN.Attributes.GetNamedItem("numero") != null)
      {
        try
        {
          this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }

      c++;
      if (xN.Attributes.GetNamedItem("descrizione") != null)
      {
        try
        {
          this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }

      c++;
      if (xN.Attributes.GetNamedItem("produttore") != null)
      {
        try
        {
          this.produttore = xN.Attributes.GetNamedItem("produttore").Value;
        }
        catch (Exception)
        {
        }
      }

      c++;
      if (xN.Attributes.GetNamedItem("disposizione") != null)
      {
        try
        {
          this.disposizione = xN.Attributes.GetNamedItem("disposizione").Value;
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }

      c++;
      if (xN.Attributes.GetNamedItem("nome") != null)
      {
        try
        {
          // The nome setter is empty, so the stored name is discarded and always rebuilt from
          // numero.
          this.nome = xN.Attributes.GetNamedItem("nome").Value;
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }

      c++;
      if (xN.Attributes.GetNamedItem("codeblk") != null)
      {
        try
        {
          this.codeblk = xN.Attributes.GetNamedItem("codeblk").Value;
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }

      c++;
      if (xN.Attributes.GetNamedItem("codice") != null)
      {
        try
        {
          this.codice = xN.Attributes.GetNamedItem("codice").Value;
        }
        catch (Exception)
        {
        }
      }

      c++;
      if (xN.Attributes.GetNamedItem("esiste") != null)
      {
        try
        {
          this.esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
             + "\n" + e.Message);
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("stampa") != null)
      {
        try
        {
          this.stampa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampa").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
             + "\n" + e.Message);
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("tag") != null)
      {
        try
        {
          this.tag = xN.Attributes.GetNamedItem("tag").Value;
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
             + "\n" + e.Message);
        }
      }

      c++;
      if (xN.Attributes.GetNamedItem("acciaio_classe") != null)
      {
        try
        {
          this.acciaio.classe = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("acciaio_classe").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("acciaio_classe_str") != null)
      {
        try
        {
          str=xN.Attributes.GetNamedItem("acciaio_classe_str").Value;
          // An empty stored class name skips the consistency check.
          if (str != "")
            if (str != acciaio.classi[acciaio.classe])
              MessageBox.Show("Attenzione la classe acciaio della piastra non congruente.\n Verificare la correttezza dei dati");
        }
        catch (Exception)
        {
        }
      }


      c++;
      if (xN.Attributes.GetNamedItem("s") != null)
      {
        try
        {
          this.s = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("s").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("b") != null)
      {
        try
        {
          this.b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("b").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("h") != null)
      {
        try
        {
          this.h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }
      c++;
      // Nrk, Nrkpl and Nrk_auto are read but xml_write never saves them, so they keep defaults on
      // a file written by this class.
      if (xN.Attributes.GetNamedItem("Nrk") != null)
      {
        try
        {
          this.Nrk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Nrk").Value);
        }
        catch (Exception)
        {
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("Nrkpl") != null)
      {
        try
        {
          this.Nrkpl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Nrkpl").Value);
        }
        catch (Exception)
        {
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("Nrk_auto") != null)
      {
        try
        {
          this.Nrk_auto = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Nrk_auto").Value);
        }
        catch (Exception)
        {
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("num_piastre") != null)
      {
        try
        {
          this.num_piastre = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("num_piastre").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("esterna") != null)
      {
        try
        {
          this.esterna = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esterna").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("dist_a1_p1") != null)
      {
        try
        {
          this.dist_a1_p1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a1_p1").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("dist_a2_p2") != null)
      {
        try
        {
          this.dist_a2_p2 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a2_p2").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("dist_a3_e1") != null)
      {
        try
        {
          this.dist_a3_e1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a3_e1").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("dist_a4_e2") != null)
      {
        try
        {
          this.dist_a4_e2 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a4_e2").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }
      c++;
      if (xN.Attributes.GetNamedItem("dist_status") != null)
      {
        try
        {
          this.dist_status = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("dist_status").Value);
        }
        catch (Exception e)
        {
          MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + c.ToString()
            + "\n" + e.Message);
        }
      }
      
      
      // Hole groups are replaced entirely; each is added before reading so the list order matches
      // the file.
      this.Forature.Clear();
      clForatura fori = null;
      foreach (XmlNode xR_foratura in xN.SelectNodes("forature/foratura"))
      {
        fori = new clForatura();
        this.Forature.Add(fori);
        fori.xml_read(xR_foratura);
      }
      // Steel is read after the class index so the file's steel node overrides it.
      if (xN.SelectSingleNode("acciaio") != null)
      {
        this.acciaio.xml_read(xN.SelectSingleNode("acciaio"));
      }
      //composizione lista dei parametri associati al connettore
      //se trova una corrispondenza nei parametri della classe piastra già presente li modifica con i valori del file
      clParametro parametro = null;
      foreach (XmlNode xC_par in xN.SelectNodes("Parametri/parametro"))
      {
        str="";
        if (xC_par.Attributes.GetNamedItem("tag") != null)
        {
          str = xC_par.Attributes.GetNamedItem("tag").Value;
        }
        // Parameters are merged by tag: existing ones are updated, unknown tags appended;
        // parameters absent from the file keep their current values.
        parametro = this.Parametri.Find(p => p.tag == str); 
        if (parametro == null)//non esiste: crea
        {
          parametro = new clParametro();
          this.Parametri.Add(parametro);
        }
        parametro.xml_read(xC_par);

      }



    }
    /// <summary>
    /// Costruttore vuoto di default
    /// </summary>
    public clPiastra()
    {

    }

    /// <summary>
    /// Characteristic tensile resistance of the plate in kN: the lesser of the gross section at
    /// yield (b s fy) and the net section at 0.9 fu (EC3 6.2.3), the net width losing the holes
    /// of one row across b.
    /// </summary>
    public double calcola_R1t()
    {
      if (this.acciaio.fy == 0)
        this.acciaio.calcola_fu_fy();
      double A = b * s;
      double fori = 0;
      foreach (clForatura f in Forature)
        if (f != null && f.esiste != 0) fori += Math.Max(1, f.numero_file_trasv) * f.d;
      double Anet = Math.Max(0, b - fori) * s;
      return Math.Min(A * acciaio.fy, 0.9 * Anet * acciaio.fuk) / 1000;
    }
  }
}
