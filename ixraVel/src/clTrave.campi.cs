using System;
using System.Collections.Generic;

namespace ixraVel
{
	public partial class clTrave: IDisposable
	{
		public string descrizione = "";
		public string nome = "trave";
		public int esiste = 1;
		public clMaterialeLegno legno = new clMaterialeLegno();
		public int tv = 1;
		public int pg = 1;
		public int stampa = 1;
		public string tag = "";
		/// <summary>
		/// Holds the unique identifier, which the existing comment gives as "B" followed by the bar
		/// number.
		/// </summary>
		public string id = "";     // Identificativo univoco --> "B" + N°bar
		public string gruppo = "";
		public double FC = 1.0;             // coeff. di combinazione di NRd (eurocodice 1 e NTC2008) dei carichi di lunga durata (Q1 e Qk del vento)
		public double rifollamento_rid = 1.0;    // indica se avere un + beneficio all'appoggio --> solo per travi semplicemente appoggiate
		//---------------------------------------------------------------------
		public string status_verifica = "";
		/// <summary>
		/// Four slots, each starting at -1, in the order bending, shear, torsion, tension; -1 marks
		/// a check that has not been given a value.
		/// </summary>
		public double[] coeff_sicurezza_SLU = new double[4] { -1,-1,-1,-1 }; //--> 0:flessione; 1:taglio; 2:torsione; 3:trazione
		/// <summary>
		/// Starts at -1, the same marker as the SLU coefficients.
		/// </summary>
		public double coeff_sicurezza_SLE = -1;
		public List<string> status_ver_MsgList = new List<string>();
		public bool Carichi_da_CDS = true;
		public int forma = -1;
		public double forma_t = 20;
		
		public string pg1_show = "";
		//--->>> VINCOLI INIZIO --------
		public string constrainI = "";
		public string constrainF = "";
		//<<<--- VINCOLI FINE --------
		
		//--->>> INSTABILITA' INIZIO --------
		public double inst_beta = 1.0;
		//<<<--- INSTABILITA' FINE --------
		public List<clParametro> Parametri = new List<clParametro>();
		//--->>> LISTA CARICHI INIZIO --------
		public List<clCarico> carichi = new List<clCarico>();
		public List<clCarico> carichiCDS = new List<clCarico>();
		public int CDS_nodoIn = 1;
		/// <summary>
		/// Each of these pairs holds one entry for the start end and one for the end end of the
		/// member.
		/// </summary>
		public string[] CDS_Alt = new string[2];
		public string[] CDS_Nodi = new string[2];
		public string[] CDS_Fili = new string[2];
		public string CDS_sezione_num = "";
		public string CDS_sezione_sigla = "";
		public string CDS_asta3D_num = "";
		public string CDS_asta2D_num = "";
		public string CDS_asta3D_tratto = "";
		public string CDS_asta3D_tratti = "";
		public string CDS_asta3D_piano = "";
		public string CDS_asta3D_tipo = "";
		public int CDS_modest_snd = 1;
		public string CDS_asta3D_num_multiselect = "";
		//<<<--- LISTA CARICHI FINE --------
		public List<clSovraccarico> sovraccarichi = new List<clSovraccarico>() ;
		public double[] CDS_coord_nodo_in = new double[2];
		public double[] CDS_coord_nodo_fin = new double[2];
		public string CDS_mat_num = "";
		public int CDS_geom_auto = 1;

		//--->>> CARICHI-VERIFICHE INIZIO --------
		public string[] Carichi_opt_verifica_descr = new string[]{"completa","solo positivo","solo negativo","nessuna",};
		public int Carichi_opt_verifica_rif = 1;
		/// <summary>
		/// Six slots, in the order given in the next line; the array starts as all zeros.
		/// </summary>
		public int[] Carichi_opt_verifica_carichi = new int[6];   //--> array dei tassi di utilizzo per le varie verifiche:
		//0:taglio; 1:flessione_x; 2:torsione-taglio; 3:trazione; 4:compressione; 5:fyd.ssd.ed.twist
		public int[] Carichi_opt_verifica_show = new int[]{1,1,1,1,1,1,}; //--> array per visualizzare i tassi di utilizzo per le varie verifiche
		public int carichi_show = 1;
		public int carichi_opt_verifica_show_categ = 1;
		public int carichi_num_max_verifica = -1; //--> combinazione che ha maggior tasso di utilizzo
		public int carichi_cmb_crit = -1;
		public int opt_ver_print = 2;
		//<<<--- CARICHI-VERIFICHE FINE --------
		//--->>> SOVRACCARICHI E BRACCI DI CARICO INIZIO --------
		public int carico_solaio_opt = -1;  // -1:non attivo; 1:largh.riduz;2:sbalzi;3:staffe o doppia trave;4:brac carico SLU fissi;5:brac.carico+passo travi
		public double[] carico_solaio_sbalzi = new double[2];
		public int[] carico_solaio_visualizza = new int[5];
		public double solaio_passo_travi = 600;
		public clSovraccarico Carico_solaio = new clSovraccarico();
		public List<Dictionary<string,string>> ListDataVer = new List<Dictionary<string,string>>() ;
		public string verifica_solaio_comb_opt = "";
		public List<double[]> Listcmbcarsolaio = new List<double[]>();
		//--->>> CARICO VIA DI FUOCO INIZIO --------
		public clCarico carico_fuoco = new clCarico();
		public double[] fuoco_esposizione_lato = new double[6];
		/// <summary>
		/// Shares its face index order with fuoco_esposizione_opts and fuoco_esposizione_lato; a 1
		/// marks a face exposed to fire.
		/// </summary>
		public int[] fuoco_esposizione_opt_show = new int[]{0,0,0,0,0,0}; //--> 1 --> significa che la trave è esposta all'incendio sulla faccia che ha quell'indice --> 0:DxZ; 1:DxY; 2:SxY; 3:SxZ; 4:INFERIORE; 5:SUPERIORE;
		public string[] fuoco_esposizione_opts = new string[]{"", "", "", "", "", "",};  //--> 0:DxZ; 1:DxY; 2:SxY; 3:SxZ; 4:INFERIORE; 5:SUPERIORE;
		/// <summary>
		/// Starts at 0.60, the factor applied to the SLU loads for the fire check.
		/// </summary>
		public double fuoco_crid_carichi_SLU = 0.60;
		public int fuoco_opt_verifica = -1;   //--> 1:attiva; //--> 2:copia da trave attiva copiata o studiata per verifica stabilità a fuoco;
		public double fuoco_verifica_status = -1.00;
		public double fuoco_treq = 30;  //--> Tempo di resistenza richiesto nella verifica a fuoco;
		//<<<--- CARICO VIA DI FUOCO FINE --------
		public clCarico carico_Fsism = new clCarico();
		//<<<--- SOVRACCARICHI E BRACCI DI CARICO FINE --------
		//--->>> VERIFICHE--GEOMETRIA INIZIO --------
		public double b = 200, h = 300; //-->larghezza ed altezza
		/// <summary>
		/// L is measured in the same unit as b and h, so the default 5000 is 25 times the default
		/// width of 200.
		/// </summary>
		public double L = 5000; //-->luncghezza asta
		public double dzc = -100; //--> scosatmento del trave rispetto alla poszione CDG dai fili
		public clFilo filo_in = new clFilo();
		public clFilo filo_fin = new clFilo();
		public double[] scostamenti_fili = new double[4];
		public double[] scostamenti_z_sup = new double[2];
		public clFilo nodo2D_in = new clFilo();
		public clFilo nodo2D_fin = new clFilo();
		public clNodo3D nodo3D_in = new clNodo3D();
		public clNodo3D nodo3D_fin = new clNodo3D();
    	public List<clNodo3D> NodiInterni = new List<clNodo3D>();
		//<<<--- VERIFICHE--GEOMETRIA FINE --------
		//COEFF E LIMITI DEFORMAZIONE
		public double freccia_rLsplim = 250; //--> rapporto L/250
		public double freccia_rLsplim_el = 300; //--> rapporto L/300						
		/// <summary>
		/// The deflection results start at -1 until a value is assigned to them.
		/// </summary>
		public double freccia_net = -1;
		public double freccia_inst = -1;
		public double freccia_lim = -1;
		public double freccia_lim_el = -1;
		/// <summary>
		/// The cantilever ratios are half of the span ratios (125 against 250, 150 against 300), so
		/// their limits are twice as large.
		/// </summary>
		public double freccia_rLsplim_sbalzo = 125; //--> rapporto L/125
		public double freccia_rLsplim_sbalzo_el = 150; //--> rapporto L/150						
		public double freccia_net_sbalzo = -1;
		public double freccia_inst_sbalzo = -1;
		public double freccia_lim_sbalzo = -1;
		public int freccia_def_taglio = 1;
		public double[] freccia_x_ist = new double[2];
		public double[] freccia_x_qp = new double[2];
		//--->>> VERIFICHE--PILASTRI INIZIO --------
		public double delta_lim_pilastri = 300;  //---> rapporto per Delta_lim tra brina nodo pilastro e fondazione
		//<<<--- VERIFICHE--PILASTRI FINE --------
		//--->>> VERIFICHE--FORATURE INIZIO --------
		public int priorita_taglio = -1; //--> 0:Non considera
		public string Rotazioni = "Rxy"; //  Rxy, Rzw, Rzy
		public double smussatura_dx_dx = -1;  //--> do: x positivo +
		public double smussatura_sx_dx = -1;  //--> do: x positivo +
		public List<clForatura> Forature = new List<clForatura>();
		//<<<--- VERIFICHE--FORATURE FINE --------
		public double[] Pin = new double[3];
		/// <summary>
		/// The default end point sits 500 along y from the start point, which is all zeros.
		/// </summary>
		public double[] Pfin = new double[] { 0,500,0 };
		public double[] Prif_x = new double[3]; //--> Riferimento locale X
		public double[] Prif_y = new double[3];
		public int pl_auto = 1;
		                          //--> IMPOSTAZIONI X RENDERING
		public string colorstring = "(221,111,0)"; // "(R,G,B)"
		public bool colorbylayer = true; // oppure no e ci sono i parametri x rendering
		public double colorTransparency = 0.5;
		public string layername = "kip_trave_legno";
		public List<string[]> ListMatrX = new List<string[]>() ;
		public List<double[]> Transformations = new List<double[]>();
		public List<double[]> Simmetria = new List<double[]>();
		public double alfa_rifollamento = 90;
	    public clTrave()
	    {
	    }
	}
}
