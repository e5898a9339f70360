using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Management;
using System.Xml.Linq;


namespace ixraVel { 
 public partial class clStruttura_platform_frame
{
    /// <summary>
    /// These start as empty strings rather than null, so they can be read or concatenated before
    /// any value is assigned.
    /// </summary>
    public string descrizione = ""; //descrizione del progetto
    public string tag = ""; //per recupero dati esterni

    /// <summary>
    /// Every collection starts as an empty list, so a freshly built structure can be iterated
    /// without null checks.
    /// </summary>
    public List<clParete_PlatformFrame> Pareti = new List<clParete_PlatformFrame>(); //lista delle pareti di piano
    public List<clPiano> Piani = new List<clPiano>(); //piao e altezza dei solai

    public List<clSolaioLegno> SolaiLegno = new List<clSolaioLegno>();
    
    public List<clFilo> Fili= new List<clFilo>(); //fili che nodalizzano la struttura 3D.
    public List<clNodo3D> Nodi3D = new List<clNodo3D>(); //nodi che nodalizzano la struttura 3D.

    public List<clTrave> Travi= new List<clTrave>(); //travi
    public List<clTrave> Pilastri= new List<clTrave>(); //pilastri
    public List<clCapriata> Capriate= new List<clCapriata>(); //Capriate presenti in coperura

    public clAstaCA fondazione_ca = new clAstaCA(); //fondazione

    public List<clSezione> ListCrossSections_LOG = new List<clSezione>();
    public clcomputo computo = new clcomputo();

    public clParete_PlatformFrame parete_std = new clParete_PlatformFrame();
    public int parete_std_active_num=1; //rappresenta il codice della parete_std ca figlia in archivio
    public List<clParete_PlatformFrame> archivio_pareti = new List<clParete_PlatformFrame>();

    public clTrave trave_tipo = new clTrave();
    public clTrave pilastro_tipo = new clTrave();
    public clTrave cordolo_fondazione = new clTrave();


    public clBloccoPiastre angolare_scorrimento = new clBloccoPiastre();

    //Nuovi codici che verranno serializzati nel tempo, la linea sotto rimuove le warning da compilatore
#pragma warning disable 0219

    public List<clConnettore> Archivio_connettori_htd = new List<clConnettore>();
    public List<clTirafondo> Archivio_connettori_scorrimento = new List<clTirafondo>();
    public List<clTirafondo> Archivio_tirafondi = new List<clTirafondo>();
    public List<clPiastra> Archivio_tiedown = new List<clPiastra>();
    public List<clBloccoPiastre> Archivio_HoldDown = new List<clBloccoPiastre>();
    public List<clBloccoPiastre> Archivio_piastre_taglio = new List<clBloccoPiastre>();
    public List<clBloccoPiastre> Archivio_Angolari_scorrimento = new List<clBloccoPiastre>();

    //Carichi parete aggiuntivi
    public List<clCondizioneCarico> Condizioni_Carico = new List<clCondizioneCarico>();
    public List<clCombinazioneCarico> Combinazioni_Carico = new List<clCombinazioneCarico>();
    /// <summary>
    /// The position in this array is the meaning of q_opzione. Keep the order of these labels in
    /// step with any code that branches on that index.
    /// </summary>
    public string[] q_opzioni = new string[] { "non dissipativa (q=1.5)", "dissip. ridotta", "dissipativa", "q esplicito" };
    /// <summary>
    /// This is an index into q_opzioni, so it must stay within 0..3. The default of 2 selects
    /// "dissipativa".
    /// </summary>
    public int q_opzione = 2;
    /// <summary>
    /// These are the default behaviour factors for the dissipative case. q starts equal to q0
    /// (4.0), q_sld starts at 1, and kr at 0.8.
    /// </summary>
    public double q0 = 4.0d, q = 4, q_sld = 1, kr = 0.8;

    public int regH = 1;
    public int regPianta = 1;

 

    // PARAMETRI GENERALI SOLLECITAZIONI
    /// <summary>
    /// Azioni di piano X,Yp,Yin,Yfin
    /// </summary>
    public double[] Fh = new double[4];
    /// <summary>
    /// Spostamenti massimi per le 4 verifiche
    /// </summary>
    public double[,] spost_max = new double[4, 4];

    /// <summary>
    /// Sviluppo della diagonale minima che l asup e il suo basso
    /// </summary>
    public double[] pianta_max_ingombri = new double[2];
    // PARAMETRI DXF
    public double dxf_ug = 1, dxf_h_porta = 2200, dxf_dist_fili_min = 50, dxf_h_sottofinestra = 900, dxf_h_finestra = 1400, dxf_h_travi = 240;

    //Punti in generale nel sistema globale
    public double[] P_colmo_in = new double[3];
    /// <summary>
    /// Each point has three components and pairs with P_colmo_in to define a segment in the global
    /// system.
    /// </summary>
    public double[] P_colmo_fin = new double[3];

    /// <summary>
    /// This is an integer option (default 1) rather than a bool.
    /// </summary>
    public int opt_fori_taglio_montanti = 1; //se vero elimina i centrali in corrispondenza di pareti tagliate o forate

    public double rbh_min = 0.25;//Coefficiente minimo rigidezza hold-down, se rigid.<3H/hmax allora oppure rigid.<0.2*tot_rig or rigid<0.25


    //Insieme strutturale (generazione parametrica)
    public int IS_npiani = 1;
    public double IS_dimX = 8, IS_dimY = 8;
    /// <summary>
    /// These counts start at 3 per direction and are used with IS_dimX and IS_dimY by the
    /// parametric generation.
    /// </summary>
    public int IS_nparetiX = 3, IS_nparetiY = 3;
    public double IS_copertura_alfa = 15, IS_copertura_sporgenza = 750, IS_copertura_spiovente = 750;
    /// <summary>
    /// This is an integer switch (1 = on) rather than a bool, like the other option fields here.
    /// </summary>
    public int IS_copertura_genera_carichi = 1;
    public double IS_parete_max_len = 10000; // lunghezza massima delle pareti generate
    /// <summary>
    /// These are integer flags and counts; 1 switches an option on.
    /// </summary>
    public int IS_apertura_esiste = 1, IS_aperture_numero = 2;
    public double IS_aperture_distanza_In = 1200, IS_aperture_passo = 2400;
    public clApertura IS_apertura = new clApertura();

    //PARAMETRI VERIFICA COMPRESI NEGATIVI SE NON ESEGUITA LA  VERIFICA

    public double status_ver_generale = -1;
    public double status_ver_taglio = -1;
    public double status_ver_ribalt = -1;
    public double status_ver_ribalt_glob = -1;
    public double status_ver_scorrim = -1;
    public double status_ver_scorrim_fond = -1;
    public double status_ver_scorrim_dormfond = -1;
    public double status_ver_pf = -1;
    public double status_ver_SLD = -1;
    public double status_ver_SLO = -1;
    public double status_ver_N = -1;
    public double status_ver_sis_ort = -1;
    public double status_ver_fless = -1;
    public double status_ver_conn_trave_montante = -1;
    public double status_verifica_connessioni_pannelli_xlam = -1;
    public double status_verifica_connessioni_solai = -1;
    public double status_verifica_connessioni_cordolosolaio_travetelaio = -1;
    public double status_verifica_connessioni_montanti = -1;

    /// <summary>
    /// This holds two values instead of a single status. Only the first one uses the -1 "not run"
    /// marker; the second starts at 0.
    /// </summary>
    public double[] status_ver_ingobbam = new double[] { -1, 0 };
    public double status_ver_dist_chiodature = -1;
    public double status_ver_distHD = -1;//Distanza hold-down dai pannelli attigui
    public double status_ver_distTD = -1;//Distanza tiedown dalle aperture
    public double status_ver_dist_conn_gen = -1; // se gia' calcolato vale 1, se non calcolato vale -1




    /// <summary>
    /// Classi di servizio della struttura GenerazioneParametrica
    /// </summary>
    public double status_ver_cl_serv = -1;

    /// <summary>
    /// Durabilità GenerazioneParametrica
    /// </summary>
    public double status_ver_dutt = -1;

    /// <summary>
    /// Livello di durabilità minimo per potersi qualificare strutturale leggero
    /// G1: Struttura interna a secco non esposta alle intemperie
    /// G2: Struttura interna riscaldata in ambiente umido
    /// G3: struttura esterna esposta alle intemperie e non protetta
    /// </summary>
    public string status_liv_dutt_msg = "";


    public double status_ver_geometria = -1;

    /// <summary>
    /// Verifica interna di capacità del solaio
    /// </summary>
    public double status_ver_solai = -1;
    public double status_ver_cordoli_solai = -1;


    /// <summary>
    /// Verifica di capacità architravi
    /// </summary>
    public double status_verifica_architravi = -1;
    


    // Capacità del sistema strutturale
    public double csic_sisma_orto = 999; //Coeff. sicurezza 3D - sisma ortogonale
    public double csic_sisma_paral = 999; //Coeff. sicurezza 3D -  sisma parallelo

    /// <summary>
    /// This uses the same -1 "not computed" convention as the status fields.
    /// </summary>
    public double Teta_max = -1; //angolo massimo tra pareti in corrispondeanza delle intersezioni (vedi TIA) v131
    /// <summary>
    /// This is an integer flag that is separate from Teta_max and also starts at -1.
    /// </summary>
    public int Teta_print = -1; //indica se il valore di Teta deve essere stampato in basso a sx sul prospetto
    /// <summary>
    /// The default "all" selects every item for printing.
    /// </summary>
    public string stampa_voci = "all"; //voci da stampare ad ogni piano




    /// <summary>
    /// Struttura
    /// </summary>
    public XmlDocument XmlDoc = new XmlDocument();






}}
