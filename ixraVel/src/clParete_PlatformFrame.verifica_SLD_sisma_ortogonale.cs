/*
 * Runs three checks on the platform-frame wall and stores the results in the wall's fields, in
 * lists of result arrays, and, for the damage-limit checks, in child elements of xVerifiche. The
 * two damage-limit methods turn each combination's shear into a drift. That drift is shear over
 * wall stiffness, plus, in verifica_SLD only, shear over a stiffness built from the joints, and is
 * compared with a limit drift proportional to height to give the ratio csic = limit / drift. The
 * out-of-plane method loads each panel's stud span uniformly and takes the inverse of its bending
 * utilisation. Each method lowers status_verifica_gen with its own minimum ratio.
 * verifica_sisma_ortogonale also rewrites FC and LC, which both damage-limit methods read.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ixraVel
{	
	/// <summary>
	/// Dichiarazione classe madre della parete platform frame
	/// </summary>
	public partial class clParete_PlatformFrame {
		
	/// <summary>
	/// metodo di verifica allo stato limite di danno
	/// </summary>
	public void verifica_SLD(ref clParCalcolo ParamCalcolo){
		// stat_min starts at 999 so the first ratio lowers it; if no combination qualifies it
		// stays 999 and the status comes out "ok".
		double ff,csic,stat_min=999;
		int i,db;
		double d_out,d_tot,dtot_max;
		double somma_inv_k;
		double hm = h_media;
		status_verifica_SLD = 999;
				
        //-------------------------------------------------
		//				Verifiche allo SLD
		//-------------------------------------------------
		//Trattamento xml esistente
		XmlNode C3 = xVerifiche.SelectSingleNode("SLD");
		// An existing SLD node is reused; service class, standard and unit attributes are set only
		// when the node is created.
		if(C3 == null){
			C3 =  xVerifiche.OwnerDocument.CreateElement("SLD");
			xVerifiche.AppendChild(C3);
			((XmlElement)C3).SetAttribute("cl_serv"  ,classe_servizio.ToString());
			((XmlElement)C3).SetAttribute("norma"    ,NOrme[Norma]);
			((XmlElement)C3).SetAttribute("UM", "kN");
		}
		// Setting InnerText to empty replaces all child nodes, so the combinazione elements are
		// rebuilt below while the attributes of SLD stay.
		C3.InnerText = "";

		dtot_max = 0.0;
		// ListVer_SLD[0] is a 1×11 summary row for the worst combination, and -1 in [0,0] marks it
		// as not yet filled; each checked combination then appends its own array.
		ListVer_SLD = new List<double[,]>();
		double[,] Arr1 = new double[1 ,10];
		double[,] Arr2 = new double[1 ,11];
		ListVer_SLD.Add(Arr2);
		ListVer_SLD[0][0,0] = -1;
		// The local Klat shadows the field: it becomes Klat_sld, divided by FC when LC and FC are
		// both positive (1200 / 1.2 = 1000). The zero tests below read the field this.Klat, not
		// this local.
		double Klat = this.Klat;
		Klat = Klat_sld;
		if(LC>0 && FC>0){ Klat /= FC; }
		double ks=0,dj=0,dp=0;
		try{
			db=0;
			foreach(clSollecitazione comb in Sollecitazioni_combinate_SLD){
				if(comb.tipo == 1){//SLD
					XmlNode C5 = C3.SelectSingleNode("combinazione[@numero='"+comb.numero.ToString()+"']");
					if(C5 == null){
						C5 = xVerifiche.OwnerDocument.CreateElement("combinazione");
						C3.AppendChild(C5);
						((XmlElement)C5).SetAttribute("numero" ,comb.numero.ToString());
						((XmlElement)C5).SetAttribute("tag"    ,comb.tag.ToString());
						((XmlElement)C5).SetAttribute("idurata_carico_min" ,comb.idurata_carico_min.ToString());
						((XmlElement)C5).SetAttribute("tipo"   ,comb.tipo.ToString());
					}
					d_tot=0; dj=0; dp=0;
					// The shear is the larger of |V[0]| and, when the parallel seismic option is
					// 1, |V_sism_parallelo_tot[1]|; the latter counts as 0 when the field Klat is
					// 0.
					ff = Math.Abs(comb.V[0]);
					double Vsic = 0;
					if(this.verifica_sisma_parallelo_opt == 1){
						Vsic         = Math.Abs(this.V_sism_parallelo_tot[1]);
						if(this.Klat == 0){
							Vsic         = 0;
						}
						ff           = Math.Max(Vsic,ff);
					}
					// Example: 5 kN over a stiffness of 1000 gives a wall drift of 0.005.
					dp           = Math.Abs(ff)/Klat;																		//Deriva parete
					// The limit drift is the ratio drift_limite_rapp[1] times the mean height,
					// e.g. 0.005 × 2700 = 13.5.
					d_out     = this.drift_limite_rapp[1]*hm;														//Deriva limite
					if(this.Klat == 0){
						dp = 0;
						csic = 999;
					}
					// db is the same for every combination, so when it is 0 ks keeps its starting
					// 0 and the joint drift stays 0.
					db = clFunctionsGen.func_calcola_somma_Arrint(ParamCalcolo.spostam_relativi_opt_rigidezza);		// 0 -> no verifica	sposam relativo di piano
					if(db > 0){  																															// 1 -> verif sposam relativo di piano
					ks = 0;somma_inv_k = 0;
					// For each panel row with nonzero stiffness, the selected joint stiffnesses
					// Klat_arr_joint[i,1..3] are combined in series and the panels added in
					// parallel. Selected values 2000 and 3000 give 1/(1/2000+1/3000) = 1200, and
					// two such panels give ks = 2400. A selected zero stiffness sets the inverse
					// sum to 0.1, so that panel adds 10.
					for(i=0;i<this.Arr_Lx.GetLength(0);i++){
						if(this.Klat_arr[i]!=0){
							somma_inv_k = 0;double somma_inv_q=0;
							for(int j=0;j<3;j++){
								if(ParamCalcolo.spostam_relativi_opt_rigidezza[j]!=0){
									somma_inv_q      =  Klat_arr_joint[i,j+1];
									if(somma_inv_q == 0) {
										somma_inv_k = 0.1;
										break;
									}
									somma_inv_k      = somma_inv_k + 1/somma_inv_q;
								}
							}
							ks          += 1/somma_inv_k;																			//rigidezza pannello diviso nelle zone
						}
					}
					}
					// The joint drift is added only when ks and the field Klat are both positive.
					if(ks > 0 && this.Klat > 0){
						dj           = Math.Abs(ff)/ks;																			//Deriva unione
					}
					d_tot        = dj+dp;
					dtot_max     = Math.Max(d_tot,dtot_max);															//Deriva totale parete
					// For example, 13.5 / 0.01 = 1350 is capped to 999, while 13.5 / 27 = 0.5
					// fails. A zero drift with a positive limit divides to infinity and is also
					// capped at 999.
					csic         = Math.Min(999,d_out/d_tot);
					// The array has one row per panel, but only row 0 is written: csic, drift,
					// limit, combination number, shear, ks, wall drift and joint drift.
					double[,] Arr0 = new double[this.Arr_Lx.GetLength(0) ,8];
					ListVer_SLD.Add(Arr0);
					Arr0[0,0] = csic;
					Arr0[0,1] = Math.Round(d_tot,3);
					Arr0[0,2] = Math.Round(d_out,3);
					Arr0[0,3] = comb.numero;
					Arr0[0,4] = Math.Round(ff ,3);
			    Arr0[0,5] = Math.Round(ks ,3);
					Arr0[0,6] = Math.Round(dp ,3);
					Arr0[0,7] = Math.Round(dj ,3);
					// The summary row takes the first combination with a positive local Klat, then
					// any later one with a lower csic, so it ends on the worst combination.
					if(this.ListVer_SLD[0][0,0] == -1 && Klat >0 ){
						ListVer_SLD[0][0,0] = csic;
						ListVer_SLD[0][0,1] = Arr0[0,1];
						ListVer_SLD[0][0,2] = Arr0[0,2];
						ListVer_SLD[0][0,3] = comb.numero;
						ListVer_SLD[0][0,4] = Arr0[0,4];
						ListVer_SLD[0][0,5] = Math.Round(ks ,3);
						ListVer_SLD[0][0,6] = Math.Round(dp ,3);
						ListVer_SLD[0][0,7] = Math.Round(dj ,3);
					}
					else if(csic <ListVer_SLD[0][0,0] && Klat >0 ){
						ListVer_SLD[0][0,0] = csic;
						ListVer_SLD[0][0,1] = Arr0[0,1];
						ListVer_SLD[0][0,2] = Arr0[0,2];
						ListVer_SLD[0][0,3] = comb.numero;
						ListVer_SLD[0][0,4] = Arr0[0,4];
						ListVer_SLD[0][0,5] = Math.Round(ks ,3);
						ListVer_SLD[0][0,6] = Math.Round(dp ,3);
						ListVer_SLD[0][0,7] = Math.Round(dj ,3);
					}
					db ++;
					((XmlElement)C5).SetAttribute("Vsd"     ,Math.Round(ff,3  ).ToString());
					((XmlElement)C5).SetAttribute("drift"   ,Math.Round(d_tot,3).ToString());
					((XmlElement)C5).SetAttribute("drift_lim",Math.Round(d_out,3).ToString());
					((XmlElement)C5).SetAttribute("drift_parete",Math.Round(dp,3).ToString());
					((XmlElement)C5).SetAttribute("drift_j",Math.Round(dj,3).ToString());
					((XmlElement)C5).SetAttribute("kj"      ,Math.Round(ks ,3).ToString());
					((XmlElement)C5).SetAttribute("csic"    ,Math.Round(csic,3).ToString());
					// stat_min follows the lowest csic and feeds both the SLD status and csic_min.
					if(csic<stat_min){
						stat_min = csic;
					}
					if(csic<1){
						((XmlElement)C5).SetAttribute("status"  ,"ko");
					}else{
						((XmlElement)C5).SetAttribute("status"  ,"ok");
					}
				}
			}
			if(stat_min<1){
				((XmlElement)C3).SetAttribute("status"     ,"ko");
			}else{
				((XmlElement)C3).SetAttribute("status"     ,"ok");
			}
		} catch {
			// Any exception in the loop marks the whole check failed, with ratio 0.
			stat_min = 0;
			((XmlElement)C3).SetAttribute("status"     ,"ko");
		}
		status_verifica_SLD = stat_min;
		drift_SLD[1] = dtot_max;
		// status_verifica_gen can only decrease here, so it keeps the worst result over all checks
		// run.
		status_verifica_gen = Math.Min(status_verifica_gen,status_verifica_SLD);
		((XmlElement)C3).SetAttribute("csic_min"     ,Math.Round(stat_min ,3).ToString());
		((XmlElement)C3).SetAttribute("drift_max"    ,Math.Round(dtot_max ,3).ToString());
		// A second pass over Sollecitazioni_combinate (tipo other than 0, shear from
		// V_sism_parallelo_tot[2]) recomputes drift the same way, with no ratio and no XML.
		// dtot_max is reset only after drift_max has been written.
		double ghh=0;
		try {
			ghh = ParamCalcolo.mid;
			dtot_max = 0;
			foreach(clSollecitazione comb in Sollecitazioni_combinate){
				if(comb.tipo != 0){
					d_tot=0; dj=0; dp=0;
					ff = Math.Abs(comb.V[0]);
					double Vsic =0;
					if(this.verifica_sisma_parallelo_opt == 1){
						Vsic         = Math.Abs(this.V_sism_parallelo_tot[2]);
						if(this.Klat == 0){
							Vsic         = 0;
						}
						ff           = Math.Max(Vsic,ff);
					}
					dp           = Math.Abs(ff)/Klat;
					if(this.Klat == 0){dp = 0;}
					db = clFunctionsGen.func_calcola_somma_Arrint(ParamCalcolo.spostam_relativi_opt_rigidezza);
					if(db > 0){
					ks = 0;somma_inv_k = 0;
					for(i=0;i<this.Arr_Lx.GetLength(0);i++){
						if(this.Klat_arr[i]!=0){
							somma_inv_k = 0;double somma_inv_q=0;
							for(int j=0;j<3;j++){
								if(ParamCalcolo.spostam_relativi_opt_rigidezza[j]!=0){
									somma_inv_q      =  Klat_arr_joint[i,j+1];
									if(somma_inv_q == 0) {
										somma_inv_k = 0.1;
										break;
									}
									somma_inv_k      = somma_inv_k + 1/somma_inv_q;
								}
							}
							ks          += 1/somma_inv_k;																//rigidezza pannello diviso nelle zone
						}
					}
					}
					if(ks > 0 && this.Klat > 0){
						dj           = Math.Abs(ff)/ks;																		//Deriva unione
					}
					d_tot        = dj+dp;
					dtot_max     = Math.Max(d_tot,dtot_max);															//Deriva totale parete
				}
			}
			// With mid 3 and a largest drift of 4, drift_SLD[2] becomes 12. An exception in this
			// pass is swallowed, and drift_SLD[2] then keeps its earlier value.
			drift_SLD[2] = ghh*dtot_max;
		} catch {;}
		return;
	}

	/// <summary>
	/// Follows verifica_SLD, except that every combination with tipo other than 0 is checked and
	/// the height and stiffness are taken differently, as noted below.
	/// </summary>
	public void verifica_SLD_LH(ref clParCalcolo ParamCalcolo){
		double ff,csic,stat_min=999;
		int db;
		double d_out,d_tot,dtot_max,ks,dj,dp,Vsic;
		// The height is h plus the smaller upper offset, e.g. 2700 with offsets 100 and -50 gives
		// 2650.
		double hm = h + Math.Min(scostamenti_z_sup[0],scostamenti_z_sup[1]);
		status_verifica_SLD = 999;
		XmlNode C3 = xVerifiche.SelectSingleNode("SLD");
		if(C3 == null){
			C3 =  xVerifiche.OwnerDocument.CreateElement("SLD");
			xVerifiche.AppendChild(C3);
			((XmlElement)C3).SetAttribute("cl_serv"  ,classe_servizio.ToString());
			((XmlElement)C3).SetAttribute("norma"    ,NOrme[Norma]);
			((XmlElement)C3).SetAttribute("UM", "kN");
		}
		C3.InnerText = "";
		dtot_max = 0.0;
		ListVer_SLD = new List<double[,]>();
		double[,] Arr1 = new double[1 ,8];
		double[,] Arr2 = new double[1 ,9];
		ListVer_SLD.Add(Arr2);
		ListVer_SLD[0][0,0] = -1;
		// Klat_sld is used directly, divided by FC under the same LC and FC rule.
		double Klat = this.Klat_sld;
		if(LC>0 && FC>0){ Klat /= FC; }
		// ks is not recomputed anywhere in this method, so the joint drift stays 0 and the total
		// drift equals the wall drift.
		ks=0; dj=0; d_tot=0;
		try{
			db=0;
			foreach(clSollecitazione comb in Sollecitazioni_combinate_SLD){
				if(comb.tipo != 0){
					XmlNode C5 = C3.SelectSingleNode("combinazione[@numero='"+comb.numero.ToString()+"']");
					if(C5 == null){
						C5 = xVerifiche.OwnerDocument.CreateElement("combinazione");
						C3.AppendChild(C5);
						((XmlElement)C5).SetAttribute("numero" ,comb.numero.ToString());
						((XmlElement)C5).SetAttribute("tag"    ,comb.tag.ToString());
						((XmlElement)C5).SetAttribute("idurata_carico_min" ,comb.idurata_carico_min.ToString());
						((XmlElement)C5).SetAttribute("tipo"   ,comb.tipo.ToString());
					}
					d_tot=0; dj=0; dp=0;
					ff = Math.Abs(comb.V[0]);
					Vsic = 0;
					if(this.verifica_sisma_parallelo_opt == 1){
						Vsic         = Math.Abs(this.V_sism_parallelo_tot[1]);
						if(this.Klat == 0){
							Vsic         = 0;
						}
						ff           = Math.Max(Vsic,ff);
					}
					dp           = Math.Abs(ff)/Klat;																		//Deriva parete
					d_out     = this.drift_limite_rapp[1]*hm;														//Deriva limite
					if(this.Klat == 0){
						dp = 0;
						csic = 999;
					}
					db = clFunctionsGen.func_calcola_somma_Arrint(ParamCalcolo.spostam_relativi_opt_rigidezza);		// 0 -> no verifica	sposam relativo di piano
					if(ks > 0 && this.Klat > 0){
						dj           = Math.Abs(ff)/ks;																			//Deriva unione
					}
					d_tot        = dj+dp;
					dtot_max     = Math.Max(d_tot,dtot_max);															//Deriva totale parete
					csic         = Math.Min(999,d_out/d_tot);
					double[,] Arr0 = new double[this.Arr_Lx.GetLength(0) ,8];
					ListVer_SLD.Add(Arr0);
					Arr0[0,0] = csic;
					Arr0[0,1] = Math.Round(d_tot      ,3);
					Arr0[0,2] = Math.Round(d_out      ,3);
					Arr0[0,3] = comb.numero;
					Arr0[0,4] = Math.Round(ff               ,3);
					Arr0[0,5] = Math.Round(ks               ,3);
					Arr0[0,6] = Math.Round(dp               ,3);
					Arr0[0,7] = Math.Round(dj               ,3);
					// The summary row follows the same first-then-lowest rule as in verifica_SLD.
					if(this.ListVer_SLD[0][0,0] == -1 && Klat >0 ){
						ListVer_SLD[0][0,0] = csic;
						ListVer_SLD[0][0,1] = Arr0[0,1];
						ListVer_SLD[0][0,2] = Arr0[0,2];
						ListVer_SLD[0][0,3] = comb.numero;
						ListVer_SLD[0][0,4] = Arr0[0,4];
						ListVer_SLD[0][0,5] = Math.Round(ks ,3);
						ListVer_SLD[0][0,6] = Math.Round(dp ,3);
						ListVer_SLD[0][0,7] = Math.Round(dj ,3);
					}
					else if(csic <ListVer_SLD[0][0,0] && Klat >0 ){
						ListVer_SLD[0][0,0] = csic;
						ListVer_SLD[0][0,1] = Arr0[0,1];
						ListVer_SLD[0][0,2] = Arr0[0,2];
						ListVer_SLD[0][0,3] = comb.numero;
						ListVer_SLD[0][0,4] = Arr0[0,4];
						ListVer_SLD[0][0,5] = Math.Round(ks ,3);
						ListVer_SLD[0][0,6] = Math.Round(dp ,3);
						ListVer_SLD[0][0,7] = Math.Round(dj ,3);
					}
					db ++;
					((XmlElement)C5).SetAttribute("Vsd"     ,Math.Round(ff,3  ).ToString());
					((XmlElement)C5).SetAttribute("drift"   ,Math.Round(d_tot,3).ToString());
					((XmlElement)C5).SetAttribute("drift_lim",Math.Round(d_out,3).ToString());
					((XmlElement)C5).SetAttribute("drift_parete",Math.Round(dp,3).ToString());
					((XmlElement)C5).SetAttribute("drift_j",Math.Round(dj,3).ToString());
					((XmlElement)C5).SetAttribute("kj"      ,Math.Round(ks ,3).ToString());
					((XmlElement)C5).SetAttribute("csic"    ,Math.Round(csic,3).ToString());
					if(csic<stat_min){
						stat_min = csic;
					}
					if(csic<1){
						((XmlElement)C5).SetAttribute("status"  ,"ko");
					}else{
						((XmlElement)C5).SetAttribute("status"  ,"ok");
					}
				}
			}
			if(stat_min<1){
				((XmlElement)C3).SetAttribute("status"     ,"ko");
			}else{
				((XmlElement)C3).SetAttribute("status"     ,"ok");
			}
		} catch {
			stat_min = 0;
			((XmlElement)C3).SetAttribute("status"     ,"ko");
		}
		status_verifica_SLD = stat_min;
		status_verifica_gen = Math.Min(status_verifica_gen,status_verifica_SLD);
		drift_SLD[1] = dtot_max;
		((XmlElement)C3).SetAttribute("csic_min"     ,Math.Round(stat_min ,3).ToString());
		((XmlElement)C3).SetAttribute("drift_max"    ,Math.Round(dtot_max ,3).ToString());
		double ghh=0;
		try {
			ghh = ParamCalcolo.mid;
			dtot_max = 0;
			// The second pass mirrors verifica_SLD and scales the largest drift by
			// ParamCalcolo.mid.
			foreach(clSollecitazione comb in Sollecitazioni_combinate){
				if(comb.tipo != 0){
					d_tot=0; dj=0; dp=0;
					ff = Math.Abs(comb.V[0]);
					Vsic =0;
					if(this.verifica_sisma_parallelo_opt == 1){
						Vsic         = Math.Abs(this.V_sism_parallelo_tot[2]);
						if(this.Klat == 0){
							Vsic         = 0;
						}
						ff           = Math.Max(Vsic,ff);
					}
					dp           = Math.Abs(ff)/Klat;
					if(this.Klat == 0){dp = 0;}
					db = clFunctionsGen.func_calcola_somma_Arrint(ParamCalcolo.spostam_relativi_opt_rigidezza);
					if(ks > 0 && this.Klat > 0){
						dj           = Math.Abs(ff)/ks;																		//Deriva unione
					}
					d_tot        = dj+dp;
					dtot_max     = Math.Max(d_tot,dtot_max);															//Deriva totale parete
				}
			}
			drift_SLD[2] = ghh*dtot_max;
		} catch {;}
		return;
	}
	/// <summary>
	/// metodo di verifica al sisma ortogonale (fuori piano)
	/// </summary>
	/// <param name="AgSg">accelerazione di progetto agSG</param>
	/// <param name="H">altezza della parete</param>
///<param name="qa">qa progetto</param>
	public double verifica_sisma_ortogonale(double AgSg,double H,double qa){

		// Walls with tipo 1 are handed to the LH variant, whose result is returned as is.
		if(this.tipo == 1){
			return(verifica_sisma_ortogonale_LH(AgSg,H,qa));
		}
		double gammaM,csic,stat_min=999;
		status_verifica_SisOrt = 999;
		// num_archivio_std of -2 returns 999 before any XML or status_verifica_gen change.
		if(this.num_archivio_std == -2) {
			return(999);
		}
		//-------------------------------------------------
		//		Verifiche allo Stato limite sisma ortogonale 	 fuori piano
		//-------------------------------------------------
		XmlNode C4 = xVerifiche.SelectSingleNode("sisma_ortogonale");
		if(C4 == null){
			C4 = xVerifiche.OwnerDocument.CreateElement("sisma_ortogonale");
			xVerifiche.AppendChild(C4);
			((XmlElement)C4).SetAttribute("cl_serv"  ,classe_servizio.ToString());
			((XmlElement)C4).SetAttribute("norma"    ,NOrme[Norma]);
			((XmlElement)C4).SetAttribute("UM", "kN");
		}
		// This clears the node's children; nothing further is written to it in this method.
		C4.InnerText = "";
		// z_baric is the height of the wall's mid-point: the base Pin[2] plus half of h.
		double z_baric = this.Pin[2]+this.h/2;
		clSovraccarico pc = clFunctionsGen.func_find_sovraccarico("tag-sovr_parete",0,ref carichi);
		// With no wall overload found, 0 is returned, while status_verifica_SisOrt stays 999 and
		// ListVer_SismOrto is left untouched.
		if(pc == null){return(0.0);}
		csic = 0;
		ListVer_SismOrto = new List<double[,]>();
		// One row per panel with 12 columns; column 5 is never written.
		double[,] Arr1 = new double[Arr_Lx.GetLength(0) ,12];
		this.ListVer_SismOrto.Add(Arr1);
		double pp = pc.carico.carico_pp;
		// A value of -1 marks a missing self weight, which is then derived as peso_proprio over
		// the area in m² (mm² / 10^6).
		if(pp == -1){
			pp = this.peso_proprio/(this.Area/1000000);//kN/m3 corrispondenti al peso specifico, Area mm^2, area in mm^2, 1 m^2=10^6 mm^2
		}
		// pgk = self weight + permanent load + variable load × psi.
		double pgk = pp + pc.carico.carico_perm  + (pc.carico.carico_var*pc.carico.carico_psivar);  //sovraccarico
		// z is in mm and H is scaled by 1000: z_baric 1500 with H 3 gives 3 × 1.5 − 0.5 = 4.0, so
		// Se = 4·AgSg. Z drops below the floor of 1 only when z_baric < −0.5·1000·H.
		double Z   = 3.0*(1+z_baric/(1000.0*H))-0.5;
		double Se  = Math.Max(1,Z)*AgSg;																				  //Coeff. S della risposta elastica si = agsg
		double w1  = Se*pgk/qa;																										 //carico sismico
		// The spacing is the panel width over the gaps between studs, e.g. 1250 with 3 studs gives
		// 625.
		double eac =  b_max_pannello/(numero_montanti_x_pannello-1);           //interasse fra montanti
		double w2  = eac*w1;																											 //carico agente su un singolo montante in kN/m3
		double MEd = 0.0;
		// Without an angle bracket R2k_giun stays -1, so M2k is negative and csic_cab stays 999
		// for a positive S.
		double R2k_giun=-1;
		if(this.angolare_PF_trave_montante!=null){
			R2k_giun = angolare_PF_trave_montante.angolare_R2k_tot[0];
		}
		//Verifica del montante ai sensi p.to 4.4.3.d Norma NTC2008
		gammaM = clFunctionsGen.gammaM(this.Norma, "", this.colonna2018, 1,this.gM_sism_2018, 0);
		if(this.gM_sism_2018 > 0){gammaM = (double)this.gM_sism_2018;}
		if(FC<=0)  FC = 1.0;
		if(LC<1)   LC = 0;
		if(LC>0 && FC>0){ gammaM *= FC; }
		double kmod_cls = kmod(0,classe_servizio,4);
		double lung=0;
		for(int j1=0;j1<Arr_Lx.GetLength(0);j1++){
			// The span is the panel length less two stud thicknesses, in m, e.g. (2700 −
			// 2×100)/1000 = 2.5. trave.h is used instead when Rz is 90.
			lung = (Arr_Lx[j1,2]-trave.b*2)/1000.0;         //lunghezza del pannello in m tolti 2 spessori del montante
			if(trave.Rz == 90.0){
				lung = (Arr_Lx[j1,2]-trave.h*2)/1000.0;       //lunghezza del pannello in m tolti 2 spessori del montante
			}
			// These are the simply supported values wL²/8 and wL/2: w2 = 0.8 with L = 2.5 gives M
			// = 0.625 and S = 1.0.
			double M  = w2*lung*lung/8.0;                      //kNm
			double S  = w2*lung/2.0;                           //kN
			double M2k = 1000.0*R2k_giun*kmod_cls/gammaM;      //Nmm	//angolare.R2k=valore caratteristico tensione di snervamento acciaio in N/mm2, 1000*angolare.R2k=valore caratteristico tensione di snervamento acciaio in kN/m2 che utilizzo per ottenere M2k=-> M2k = valore di progetto per la tensione di snervamento acciaio per l'analisi plastica in in kNm/m
			// The stud gets this span's length in mm and recomputes its parameters before the
			// check receives it by ref; after the loop it keeps the last span's length.
			montante.L = 1000.0*lung;
			montante.inst_calcola_parametri();
			// Axial force and MEd are both 0 here; resu[0] is inverted below to give the ratio.
			double[] resu = clFunctionsGen.calcola_cver_presso_flessione( ref montante, M, 0.0, MEd, 1, 1,this.Norma);
			double EI_eff_tot;//Rigidezza flessionale EI effettiva
			double sigma_eff_x; //da EC5 allegato E.9
			double Wy;
			// For a composite panel, Kser is 2/3 of the fastener's Kser. Since MEd is 0,
			// sigma_eff_x is 0 and resu[0] is scaled by E005·b·h³/12 over EI_eff_tot; a
			// non-positive EI_eff_tot leaves it as it is.
			if(this.b_pannello_collab > 0 && this.pannello_doppio == 1){
				double Kser = 2.0* chiodo.Kser(legno_pannello, montante.legno.rom)/3.0;
				EI_eff_tot = clFunctionsGen.EI_eff(ref montante, montante.L, this.legno_pannello.E005 , b_pannello_collab, s_pannello, Kser, r_passo_chiod_vertic*chiodo.dist_a1,true);
				sigma_eff_x = MEd/(montante.b*montante.h);
				Wy = montante.b * Math.Pow(montante.h,3)/12.0;
				if(EI_eff_tot > 0)  resu[0] = (resu[0]-sigma_eff_x)* (montante.legno.E005 * Wy/EI_eff_tot) + sigma_eff_x;
			}
			// For example, a utilisation of 0.8 gives 1.25. Spans under 0.01 m are set to 999.
			csic = Math.Min(999,(1/resu[0]));
			if(lung<0.01){csic = 999;}
			//verifica sforzo assiale
			double csic_cab = 999;
			// csic_cab is M2k/S when the product is positive, 0 when M2k is 0 and S is positive,
			// and 999 otherwise. It is stored but does not affect stat_min.
			if((M2k*S)>0){
				csic_cab = M2k/S;
			}
			if(M2k==0 && S >0){
				csic_cab = 0;
			}
			Arr1[j1,0]   = csic;
			Arr1[j1,1]   = Math.Round(M ,3);
			Arr1[j1,2]   = Math.Round(MEd ,3);
			Arr1[j1,3]   = kmod_cls;
			Arr1[j1,4]   = gammaM;
			Arr1[j1,6]   = lung;
			Arr1[j1,7]   = montante.inst_Kmx;
			Arr1[j1,8]   = montante.inst_Kcx;
			Arr1[j1,9]   = S;
			Arr1[j1,10]  = M2k;
			Arr1[j1,11]  = Math.Round(csic_cab,4);
			if (csic<stat_min) stat_min = csic;
		}
		// The lowest stud ratio becomes the check status, lowers status_verifica_gen, and is
		// returned.
		status_verifica_SisOrt = stat_min;
		status_verifica_gen = Math.Min(status_verifica_gen,status_verifica_SisOrt);
		return(stat_min);
	}
}
}
