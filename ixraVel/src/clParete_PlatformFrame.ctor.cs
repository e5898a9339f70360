/*
 * Gives every field of clParete_PlatformFrame a starting value, so a newly built wall already has
 * default geometry, design settings, empty component objects, empty result collections and
 * sentinel check statuses. No assignment reads another field, so the order of the lines can change
 * without changing the result.
 */
using System.Collections.Generic;
using System.Xml;
namespace ixraVel {
	public partial class clParete_PlatformFrame {
        public clParete_PlatformFrame()
		{
			// Text fields start as empty strings rather than null, so they can be concatenated or
			// compared before any data is loaded.
			this.descrizione = "";
			this.piano_sismico = -1;
			this.piano_inferiore = -1;
			this.tag = "";
			this.num_archivio_std = 1;
			this.extradata = "";
			// Component objects are created through their parameterless constructors, so later
			// code can set their members directly without checking for null first.
			this.XLam = new clXLAM();
			// The array has seven slots, and each slot holds null until it is assigned; only the
			// length is fixed here.
			this.appoggio_tipo = new string[7];
			this.posizioni_H = new string[] { "piano terra", "elevato" };
			this.computo = new clcomputo();
			this.esterna = -100;
			this.trave_solaio = new clTrave();
			// The default wall is 1200 wide and 2700 high, and b matches b_max_pannello further
			// down, so 1200 / 1200 gives the single panel set by n_pannelli = 1.
			this.b = 1200.000;
			this.h = 2700.000;
			// Pin and Pfin each hold three coordinates, all starting at 0.0, so a new wall has
			// both end points at the origin until its geometry is set.
			this.Pin = new double[3];
			this.Pfin = new double[3];
			this.filo_in = new clFilo();
			this.filo_fin = new clFilo();
			// Collections start empty rather than null, so code that loops over them before any
			// data is loaded simply runs zero times.
			this.fili_interni = new System.Collections.Generic.List<int>();
			this.scostamenti_fili = new double[4];
			this.scostamenti_z_sup = new double[2];
			this.scostamenti_z_inf = new double[2];
			this.Trasla_2D = new double[3];
			this.verso = 1;
			this.colmo_x = -1;
			this.cTsMs = new double[2];
			this.montante = new clTrave();
			this.trave = new clTrave();
			this.carichi = new System.Collections.Generic.List<clSovraccarico>();
			this.cordolo_solaio = new clTrave();
			this.Solai = new System.Collections.Generic.List<clSolaioLegno>();
			this.montante_spigolo_esiste = 1;
			this.montante_spigolo_startend = 1;
			this.trave_banchina = new clTrave();
			this.travi_banchina_extra = new System.Collections.Generic.List<clTrave>();
			this.chiodatura_dista4_min = new double[4];
			this.vento_cp_diretto = new System.Collections.Generic.List<double>();
            this.vento_cp_copertura_falda_in = new System.Collections.Generic.List<double>();
            this.vento_cp_copertura_falda_fin = new System.Collections.Generic.List<double>();
            this.vento_aree_falda = new double[2];
            // NOrme has three entries, so the Norma value of 2 is the last index that is valid for
            // it.
            this.Norma = 2;
			this.NOrme = new string[] { "EC5", "DM 14/01/2008", "NTC 2018" };
			this.FC = 1;
			this.classe_servizio = 1;
			this.s_pannello = 18;
			this.pannello_doppio = 1;
			this.b_max_pannello = 1200;
			this.L_max_traverso = -3;
			this.n_pannelli = 1;
			this.vincolo_testa = 3;
			this.rbh_min = 0.25;
			this.V_sism_parallelo = new double[4];
			this.V_sism_parallelo_tot = new double[4];
			this.verifica_sisma_parallelo_opt = 1;
			this.verifica_sisma_ort_opt = 1;
			this.tavolato_45_s = 20;
			this.tavolato_45_h = 200;
			this.tavolato_45_classe = "C24";
			this.verifica_pf_platform_opt = 2;
			this.verifica_cordoli_architravi_cerchiature_opt = 1;
			this.chiodo = new clConnettore();
			this.connettore_holdown = new clConnettore();
			this.connettore_tiedown = new clConnettore();
			this.connettore_scorrimento = new clConnettore();
			this.connettore_cordolo_parete = new clConnettore();
			this.tirafondo = new clTirafondo();
			this.tirafondo_scorrimento = new clTirafondo();
			// Both arrays have one element with the value 0, which matches the single element of
			// angolari_x_tratti and piastre_x_tratti below.
			this.connettore_scorrimento_num_min = new int[1];
			this.connettore_scorrimento_num = new int[1];
			this.connettore_scorrimento_passo = 1200;
			this.scorrimento_ca = 1;
			// This creates an array holding one list reference, not a list; that element is null,
			// so it must be assigned before any list member is used on it.
			this.angolari_x_tratti = new System.Collections.Generic.List<double[]>[1];
			this.piastre_x_tratti = new System.Collections.Generic.List<double[]>[1];
			this.viti_dormiente_fondazione = new clConnettore();
			this.viti_dormiente_fondazione_05 = new clConnettore();
			this.Nrk_thd = new double[2];
			this.piastra_tiedown = new clPiastra();
			this.Blocco_HoldDown = new clBloccoPiastre();
			this.klat_montanti_esiste = 1;
			this.legno_pannello = new clMaterialeLegno();
			this.Parametri = new System.Collections.Generic.List<clParametro>();
			this.Aperture = new System.Collections.Generic.List<clApertura>();
			this.Sollecitazioni = new System.Collections.Generic.List<clSollecitazione>();
			this.Sollecitazioni_Scarichi = new System.Collections.Generic.List<clSollecitazione>();
			this.Sollecitazioni_condizione = new System.Collections.Generic.List<clSollecitazione>();
			this.Sollecitazioni_combinate = new System.Collections.Generic.List<clSollecitazione>();
			this.Sollecitazioni_combinate_SLD = new System.Collections.Generic.List<clSollecitazione>();
			this.Sollecitazioni_SLD = new System.Collections.Generic.List<clSollecitazione>();
			this.Sollecitazioni_combinate_espl = new System.Collections.Generic.List<clSollecitazione>();
			this.Sollecitazioni_combinate_cordoli = new System.Collections.Generic.List<clSollecitazione>();
			this.Sollecitazioni_condizione_diretti = new System.Collections.Generic.List<clSollecitazione>();
			this.Sollecitazioni_combinate_aperture_sbalzi = new System.Collections.Generic.List<clSollecitazione>();
			this.Sollecitazioni_condizione_aperture_sbalzi = new System.Collections.Generic.List<clSollecitazione>();
			this.Sollecitazioni_aperture_sbalzi = new System.Collections.Generic.List<clSollecitazione>();
			this.Sollecitazioni_combinate_cerchiature = new System.Collections.Generic.List<clSollecitazione>();
			// With a spacing of 600 across a panel 1200 wide, 1200 / 600 gives two gaps and three
			// positions counting both ends, which agrees with numero_montanti_x_pannello = 3.
			this.passo_montanti = 600;
			this.numero_montanti_x_pannello = 3;
			this.r_passo_chiod_vertic = 2.000;
			this.r_passo_chiod_vertic_bordo = 1.000;
			this.klat_opt_connessioni = 1;
			this.Pg_parete = new double[2];
			this.Pg = new double[3];
			this.Pg_glob = new double[3];
			this.intersezioni_travi_data = new System.Collections.Generic.List<double[]>();
			this.drift_SLD = new double[4];
			this.drift_limite_rapp = new double[4];
			this.ListaPorte = new System.Collections.Generic.List<double[]>();
			// Arr_Lx starts as one row of two values, { -1, 0 }. Klat_arr, Klat_arr_joint and
			// klat_arr_normalized also have one row or element each, so all of them have the same
			// length at the start. The normalized entry is 1 while the raw Klat_arr entry is 0.
			this.Arr_Lx = new double[1, 2] { { -1, 0 } };
			this.Klat_arr = new double[1];
			this.Klat_arr_joint = new double[1, 4];
			this.klat_arr_normalized = new double[1] { 1 };
			this.pannello_polylines = new System.Collections.Generic.List<VDProLib5.vdPolyline>();
			this.pannello_rect = new System.Collections.Generic.List<VDProLib5.vdRect>();
			this.PosMontanti = new System.Collections.Generic.List<double[]>();
			this.PosTieHoldDown = new System.Collections.Generic.List<double[]>();
			this.Punti_pannello = new System.Collections.Generic.List<System.Collections.Generic.List<double[]>>();
			// Every status_verifica_ field listed from here on starts at 999, except
			// status_verifica_SLO and the general status, which start at -1. Code that tests these
			// fields must allow for both starting values.
			this.status_verifica_taglio = 999;
			this.status_verifica_scorrimento = 999;
			this.status_verifica_scorrimento_dormfond = 999;
			this.status_verifica_scorrimento_fond = 999;
			this.status_verifica_ribaltamento = 999;
			this.status_verifica_pressoflessione = 999;
			this.status_verifica_N = 999;
			this.status_verifica_duttilità = 999;
			this.status_verifica_ingobbamento = 999;
			this.status_verifica_distanze_hold = 999;
			this.status_verifica_distanze_tie = 999;
			this.status_verifica_distanze_scorrim = 999;
			this.status_verifica_SLD = 999;
			this.status_verifica_SLO = -1;
			this.status_verifica_flessione = 999;
			this.status_verifica_SisOrt = 999;
			this.status_verifica_SisOrt_PD = 999;
			this.status_verifica_dist_chiodatura = 999;
			this.status_verifica_connessioni_pannelli_xlam = 999;
			this.status_verifica_connessione_montanti = 999;
			this.status_verifica_connessione_solaio = 999;
			this.status_verifica_connessione_PF_trave_montante = 999;
			this.status_verifica_GR = 999;
			// The cordolo, architravi and cerchiature statuses are one-element arrays holding -1,
			// not scalars, so readers index them instead of comparing them directly.
			this.status_verifica_cordolo_solaio = new double[] { -1 };
			this.status_verifica_architravi = new double[] { -1 };
            this.coeff_sic_min_sisma_parall = 999;
            this.coeff_sic_min_sisma_parall_tag = 999;
            this.status_verifica_cerchiature = new double[] { -1 };
			this.status_verifica_gen = -1;
			this.sovrares_scorr_min = -1;
			this.sovrares_rib_min = -1;
			// Each ListVer_ collection holds two-dimensional arrays and starts empty. The size of
			// each array is set wherever the arrays are added, not here.
			this.ListVer_gen = new System.Collections.Generic.List<double[,]>();
			this.ListVer_taglio = new System.Collections.Generic.List<double[,]>();
			this.ListVer_scorrimento = new System.Collections.Generic.List<double[,]>();
			this.ListVer_scorrimento_dorm = new System.Collections.Generic.List<double[,]>();
			this.ListVer_pf = new System.Collections.Generic.List<double[,]>();
			this.ListVer_ribaltamento = new System.Collections.Generic.List<double[,]>();
			this.ListVer_SLD = new System.Collections.Generic.List<double[,]>();
			this.ListVer_SismOrto = new System.Collections.Generic.List<double[,]>();
			this.ListVer_Fless_orizz = new System.Collections.Generic.List<double[,]>();
			this.ListVer_flessione = new System.Collections.Generic.List<double[,]>();
			this.ListVer_cordsolaio = new System.Collections.Generic.List<double[,]>();
			this.ListVer_conn_pann_xlam = new System.Collections.Generic.List<double[,]>();
			this.ListVer_conn_solaio_parete = new System.Collections.Generic.List<double[,]>();
			this.ListVer_architravi_sbalzi = new System.Collections.Generic.List<double[,]>();
			this.ListVer_cerchiature = new System.Collections.Generic.List<double[,]>();
			// The XmlDocument starts with no root element, so reading from it gives no nodes until
			// content is loaded or built.
			this.XmlDoc = new System.Xml.XmlDocument();
		}
	}
}
