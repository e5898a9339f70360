/*
 * Works out the structural figures of one timber member: section area and inertia, fire-reduced
 * sizes, the size factor kh, end stiffness and the lowest safety coefficient. Deflection is
 * computed two ways: calcolo_freccia_max_da_file combines per-condition deflections read from a
 * text file, while calcolo_freccia sums psi-weighted end moments and loads and calls
 * clFunctionExtra.deformata_trave_max. Both write the shared fields freccia_inst, freccia_net,
 * freccia_lim_el and freccia_lim. The same partial class also builds and edits the 2D side outline
 * VertexList_long and the plan outline VertexList_top, sets connector spacings a1…a4c, and copies
 * load conditions into the carichi list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VDProLib5;
using System.IO;
using System.Windows.Forms;


namespace ixraVel
{
    public partial class clTrave : IDisposable
    {
        /// <summary>
        /// Returns the smallest non-negative value among SLU entries 0 and 3, the SLE coefficient
        /// and fuoco_verifica_status; a negative value counts as not computed and is skipped.
        /// Example: SLU[0]=1.4, SLE=-1, SLU[3]=0.9, fire=-1 gives 0.9.
        /// </summary>
        public double coeff_sic_minimo()
        {
            double CS = 9999;
            if (coeff_sicurezza_SLU[0] >= 0)
            {
                CS = coeff_sicurezza_SLU[0];
            }
            if (coeff_sicurezza_SLE >= 0)
            {
                CS = Math.Min(CS, coeff_sicurezza_SLE);
            }
            if (coeff_sicurezza_SLU[3] >= 0)
            {
                CS = Math.Min(CS,coeff_sicurezza_SLU[3]);
            }
            if (fuoco_verifica_status >= 0)
            {
                CS = Math.Min(CS, fuoco_verifica_status);
            }
            // When nothing contributed, the 9999 seed becomes -1; a real minimum of exactly 9999
            // is also reported as -1.
            if (CS == 9999) { CS = -1; }
            return CS;
        }

        /// <summary>
        /// Width left after charring for exposure time treq. A non-positive treq falls back to
        /// fuoco_treq, and if that is also non-positive the full b is returned. Depth def is
        /// subtracted once for each of sides 1 and 3 whose flag equals 0. Example: b=120, def=35,
        /// both flags 0 gives 50; with b=60 the result would be -10 and is clamped to 0.
        /// </summary>
        public double fuoco_b_ridotta(double treq)
        {
            if(treq<=0)
            {
                treq = fuoco_treq;
            }
            if (treq <= 0)
            {
                return b;
            }
            // The clFuoco object gets treq and the wood through beta_n_calcola before sezione_def
            // is asked for the depth def.
            clFuoco Fuoco = new clFuoco();
            Fuoco.treq = treq;
            Fuoco.beta_n_calcola(legno);
            double def = Fuoco.sezione_def(treq);
            double bF=b;
            if (fuoco_esposizione_lato[1] == 0)
            {
                bF = bF - def;
            }
            if (fuoco_esposizione_lato[3] == 0)
            {
                bF = bF - def;
            }
            if (bF <= 0)
            {
                bF = 0;
            }
            return bF;
        }
        /// <summary>
        /// Same scheme as fuoco_b_ridotta, applied to h and using side flags 0 and 2.
        /// </summary>
        public double fuoco_h_ridotta(double treq)
        {
            if (treq <= 0)
            {
                treq = fuoco_treq;
            }
            if (treq <= 0)
            {
                return h;
            }
            clFuoco Fuoco = new clFuoco();
            Fuoco.treq = treq;
            Fuoco.beta_n_calcola(legno);
            double def = Fuoco.sezione_def(treq);
            double hF = h;
            if (fuoco_esposizione_lato[0] == 0)
            {
                hF = hF - def;
            }
            if (fuoco_esposizione_lato[2] == 0)
            {
                hF = hF - def;
            }
            if (hF <= 0)
            {
                hF = 0;
            }
            return hF;
        }
        /// <summary>
        /// Derived name "base-numero-gruppo", for example "trave-5-A". The setter discards its
        /// value, so the name always follows the current fields.
        /// </summary>
        public string blkname {
            get { return (filebasename_from_name + "-" + numero.ToString() + "-" + gruppo); }
            set { ; } }
        /// <summary>
        /// Size factor from the depth h. It returns 1 when b or h is non-positive. Because max(h,b)
        /// &lt; 150 already implies h &lt; 150, the first test reduces to h &lt; 150 (600 for
        /// glulam). The factor is (150/h)^0.2 capped at 1.3, or (600/h)^0.1 capped at 1.1, and
        /// never less than 1. Example: sawn timber with h=100 gives 1.5^0.2 ≈ 1.084, and h=20 gives
        /// 1.496, capped to 1.3. Glulam with h=400 gives 1.5^0.1 ≈ 1.041.
        /// </summary>
        public double kh
        {
            get  {
                double i = 1;
                if (b <= 0 || h <= 0)
                {
                    return 1;
                }
                    if (legno.is_lamellare() == false)
                    {
                        if (h < 150 || Math.Max(h, b) < 150)
                        {
                            i = Math.Min(Math.Pow(150 / h, 0.2), 1.3);
                            i = Math.Max(1, i);
                            return i;
                        }
                        return 1;
                    }
                    if (legno.is_lamellare() == true)
                    {
                        if (h < 600 || Math.Max(h, b) < 600)
                        {
                            i = Math.Min(Math.Pow(600 / h, 0.1), 1.1);
                            i = Math.Max(1, i);
                            return i;
                        }
                        return 1;
                    }
                    return 1;
                    } set {; } }
        /// <summary>
        /// Returns E0m·I/length/1e6 for both axes. Index 0 uses b·h³/12 divided by h, and index 1
        /// uses h·b³/12 divided by b. Example: E0m=11000, b=100, h=200 gives
        /// 11000·100·8e6/12/200/1e6 ≈ 3666.7.
        /// </summary>
        public double[] Krot()
        {
            double[] vKrot = new double[2];
                double uin = 0;
                
                uin = legno.E0m * b * Math.Pow(h, 3) / 12;
                uin /= h;
                uin /= 1000000; 
               vKrot[0] = uin;
                uin = legno.E0m * h * Math.Pow(b, 3) / 12;
                uin /= b;
                uin /= 1000000;
                vKrot[1] = uin;
            return vKrot;
        }
        public string blk2Dname { get { return (filebasename_from_name + "-2D-" + numero.ToString() + "-" + gruppo); } set { ; } }
        public string blk2DFrontalename { get { return (filebasename_from_name + "-2D-front-" + numero.ToString() + "-" + gruppo); } set { ; } }
        /// <summary>
        /// Only the base name has its spaces replaced by underscores; gruppo is used as it is.
        /// </summary>
        public string blkprofilo_quotato_name { get { return (filebasename_from_name.Replace(" ","_") + "-2D_profilo-" + numero.ToString() + "-" + gruppo); } set { ; } }

        public void calcola_L_daPunti()
		{
			double dx = Pfin[0] - Pin[0];
			double dy = Pfin[1] - Pin[1];
			double dz = Pfin[2] - Pin[2];

			L = Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}
		/// <summary>
		/// MatrX is created as a matrix-filter object through the VDPro control's CreateInstance
		/// and cast to vdmatrix.
		/// </summary>
		public void inizializza(ref AxVDProLib5.AxVDPro VD)
		{
			MatrX=(vdmatrix)VD.CreateInstance(VdConstObjectType.VD_ELM_MATRIXFILTERX);
		}

		/// <summary>
		/// Rectangle b·h unless b or h is negative; then the section is circular with radius -b, so
		/// the radius is expected as a negated b. Example: b=-50 gives π·2500 ≈ 7854.
		/// </summary>
		public double sezA()
		{
			double i = b * h;
			if (this.b < 0 || this.h < 0)
			{
				//sezione circolare
				double raggio = -b;
                i = Math.PI * Math.Pow(raggio,2);
			}
			return i;
		}
		/// <summary>
		/// Inertia about x: b·h³/12, or π·r⁴/4 with r=-b for a circle. For tipo 2 with SezXlam set,
		/// SezXlam.Jx overrides both. Example: b=100, h=200 gives 6.667e7.
		/// </summary>
		public double sezIx()
		{
			double i = b * Math.Pow(h, 3) / 12;
			if (this.b < 0 || this.h < 0)
			{
				//sezione circolare
                i = Math.PI * Math.Pow(-b, 4) / 4;
			}
            if(tipo==2 && SezXlam!=null)
            {
                i = SezXlam.Jx;
            }
            return i;
		}
		/// <summary>
		/// Inertia about y: h·b³/12, or the same circular formula. There is no SezXlam override
		/// here, unlike sezIx.
		/// </summary>
		public double sezIy()
		{
			double i = h * Math.Pow(b, 3) / 12;
			if (this.b < 0 || this.h < 0)
			{
				//sezione circolare
                i = Math.PI*Math.Pow(-b, 4)/4;

            }
			return i;
		}
        /// <summary>
        /// Returns [minX, minY, maxX, maxY] of the side outline. With no outline or fewer than
        /// three vertices it falls back to the nominal rectangle 0..L by ±h/2.
        /// </summary>
        public double[] BBox_long()
        {
            if (this.VertexList_long == null)
            {
                return new double[4] { 0, -this.h / 2, this.L, this.h / 2 };
            }
            if (this.VertexList_long.GetLength(0) < 3)
            {
                return new double[4] { 0, -this.h / 2, this.L, this.h / 2 };
            }
            // The box is seeded with the first vertex, so every bound is an actual vertex
            // coordinate.
            double[] box = new double[4] { VertexList_long[0, 0], VertexList_long[0, 1], VertexList_long[0, 0], VertexList_long[0, 1] };
            for (int i = 1; i < this.VertexList_long.GetLength(0); i++)
            {
                box[0] = Math.Min(box[0], VertexList_long[i, 0]);
                box[1] = Math.Min(box[1], VertexList_long[i, 1]);
                box[2] = Math.Max(box[2], VertexList_long[i, 0]);
                box[3] = Math.Max(box[3], VertexList_long[i, 1]);
            }
            return box;
        }
		/// <summary>
		/// Only mode "trave_curva" does anything: it adds parameters L1 and L2 (default "1000" mm)
		/// to Parametri when no parameter with that tag exists. Parameters that already exist keep
		/// their values.
		/// </summary>
		public void parametri_verifica(string mode, int opt)
		{
			
			if (mode == "trave_curva")
			{
                    clParametro p;
                    string categoria = "";
                    categoria = "parametri geometria";
                    p = clFunctionsGen.func_Find_parametro("L1", ref Parametri);
                    if (p == null)
                    {
                        p = new clParametro();
                        // The number is taken before Add, so L2, when added after L1, gets a
                        // number computed with L1 already in the list.
                        p.num = clFunctionsGen.get_num_new_parametro(ref Parametri);
                        p.descrizione = "Lunghezza del tratto rettilineo iniziale dell'asta";
                        p.titolo = "Lrett,in.";
                        p.tag = "L1";
                        p.UM = "mm";
                        p.value = "1000";
                        p.categoria = categoria;
                        Parametri.Add(p);

                    }
                    p = clFunctionsGen.func_Find_parametro("L2", ref Parametri);
                    if (p == null)
                    {
                        p = new clParametro();
                        p.num = clFunctionsGen.get_num_new_parametro(ref Parametri);
                        p.descrizione = "Lunghezza del tratto rettilineo finale dell'asta";
                        p.titolo = "Lrett,fin.";
                        p.tag = "L2";
                        p.UM = "mm";
                        p.value = "1000";
                        p.categoria = categoria;
                        Parametri.Add(p);


                    }
                }
	
		}
		/// <summary>
		/// Reads a deflection file. A line starting "condizione" opens a new group, whose numeric
		/// id sits between that word and the first ':'. Each "x=" line adds a station (abscissa,
		/// |Dz|) to the current group. For each station index, the deflections of all groups are
		/// weighted by this element's psi0 (rare) and psi2 (quasi-permanent) and summed. The
		/// largest sums and their abscissae give [rare, qp·(1+kdef), x rare, x qp]. A null list or
		/// missing file returns {999,999}; no groups returns zeros; a psi/group count mismatch
		/// returns {999,999,0,0}.
		/// </summary>
		public double[] calcolo_freccia_max_da_file(string filename, List<clCombinazioneCarico> CombinazioniSLE, List<clSollecitazioni_SLE> ListSollSLE)
		{
			double[] risultato = new double[4];
			if (ListSollSLE == null) { return new double[2] { 999, 999 }; }
			if (System.IO.File.Exists(filename) == false) { return new double[2] { 999, 999 }; }

			string righe;
			string[] dati;
			double ascissa;
			double dz;
			int i=0;

			// A zero service class is replaced by 3 and written back to the field, so the change
			// persists after the call.
			if (classe_servizio == 0) { classe_servizio = 3; }
			double kdef = legno.kdef(classe_servizio);

			List<double[]> LISTedef = new List<double[]>();
            List<List<double[]>> LISTedef_by_tipo = new List<List<double[]>>();
            double tipocarico = 0;

            using (System.IO.StreamReader file = new System.IO.StreamReader(filename))
            {
			// "x=" lines that come before the first "condizione" line go into the initial list,
			// which is never added to LISTedef_by_tipo, so they are ignored.
			while ((righe = file.ReadLine()) != null)
			{
				if (righe.StartsWith("condizione"))
				{
					dati = righe.Split(':');
					tipocarico = clFunctionsGen.func_converti_string_to_db(dati[0].Replace("condizione", "").Trim());
					LISTedef = new List<double[]>();
                    LISTedef_by_tipo.Add(LISTedef);
                }
                else if(righe.StartsWith("x="))
                {
                    // For members whose tag starts with "mensola", only rows beginning "x=-1" or
                    // "x=1" are kept. mensolaI keeps only the first kind and mensolaF only the
                    // second.
                    if(this.tag.StartsWith("mensola") && (!righe.StartsWith("x=-1")) && (!righe.StartsWith("x=1")))
                    {
                        continue;
                    }
                       if(this.tag=="mensolaI" && (!righe.StartsWith("x=-1")) )
                    {
                        continue;
                    }
                    if (this.tag == "mensolaF" && (!righe.StartsWith("x=1")))
                    {
                        continue;

                    }
					dati = righe.Split(';');
					ascissa = clFunctionsGen.func_converti_string_to_db(dati[0].Replace("x=", ""));
                    double ascissa2 = clFunctionExtra.trave_pos_x_abs(-1, ascissa, L);

					dz = 0;
					for (i=1;i<dati.Length;i++)
					{
						if(dati[i].StartsWith("Dz="))
                        {
							// Only the first Dz= field is read, and its sign is dropped, so every
							// stored deflection is non-negative.
							dz = Math.Abs(clFunctionsGen.func_converti_string_to_db(dati[i].Replace("Dz=", "")));break;
						}
					}

					LISTedef.Add(new double[] { tipocarico, ascissa, dz });

				}
			}
			file.Close(); file.Dispose();
            }
			if (LISTedef_by_tipo.Count == 0) { return risultato; }
            // The number of stations comes from the first group; the other groups are indexed by
            // position against it.
            int num_tipi_carichi = LISTedef_by_tipo[0].Count;
            double[] max_az = new double[2];
            double[] max_az1 = new double[2];

            List<double[]> ListPsi = new List<double[]>();
            foreach (clSollecitazioni_SLE soll in ListSollSLE)
            {
                if (soll != null && soll.elemento_num == numero)
                {
                    ListPsi.Add(new double[] { soll.psi0, soll.psi2 });
                }
            }
            // Psi pairs are matched to file groups by position. This requires one SLE record for
            // this element per condition, in file order.
            if (ListPsi.Count != LISTedef_by_tipo.Count)
            {
                return new double[4] { 999, 999, 0, 0 };
            }
            for (i = 0; i < num_tipi_carichi; i++)
            {
                double somma_rara = 0;
                double somma_qp = 0;
                for (int icond = 0; icond < LISTedef_by_tipo.Count; icond++)
                {
                    List<double[]> List_i = LISTedef_by_tipo[icond];
                    // Because this is a break, a shorter group and every group after it are left
                    // out of this station's sums.
                    if (List_i.Count < num_tipi_carichi)
                    {
                        break;
                    }
                    // Example: two groups with def 2 and 3, psi0 1 and 0.7, psi2 1 and 0.3 give
                    // rare 2+2.1=4.1 and qp 2+0.9=2.9.
                    double def_i = List_i[i][2];
                    somma_rara = somma_rara + def_i * ListPsi[icond][0];
                    somma_qp = somma_qp + def_i * ListPsi[icond][1];
                }
                // The comparison is strict, so ties keep the earlier station. Because the maxima
                // start at 0, all-zero sums leave the abscissa at 0.
                if (Math.Abs(somma_rara) > max_az[0])
                {
                    max_az[0] = somma_rara;
                    max_az[1] = LISTedef_by_tipo[0][i][1];
                }
                if (Math.Abs(somma_qp) > max_az1[0])
                {
                    max_az1[0] = somma_qp;
                    max_az1[1] = LISTedef_by_tipo[0][i][1];
                }
            }

            risultato[0] = max_az[0];
            // Creep applies only to the quasi-permanent sum. Example: 2.9 with kdef=0.6 gives
            // 4.64.
            risultato[1] = max_az1[0] * (1 + kdef);
            risultato[2] = max_az[1];
            risultato[3] = max_az1[1];

            freccia_inst = risultato[0];
            freccia_net = risultato[1];

            bool mensola = false;
            if (this.tag.Contains("mensola"))
            {
                mensola = true;
            }
            // Limit = L / ratio, for example 5000/300 ≈ 16.67. A non-positive ratio is replaced by
            // the sentinel 999.
            freccia_lim_el = L / freccia_rLsplim_el;
            if (freccia_rLsplim_el <= 0)
            {
                freccia_lim_el = 999;
            }
            freccia_lim = L / freccia_rLsplim;
            if (freccia_rLsplim <= 0)
            {
                freccia_lim = 999;
            }

            // A tag containing "mensola" swaps in the cantilever ratios, still as L / ratio with
            // the same 999 fallback.
            if (mensola)
            {
                freccia_lim_el = L / freccia_rLsplim_sbalzo_el;
                if (freccia_rLsplim_sbalzo_el <= 0)
                {
                    freccia_lim_el = 999;
                }
                freccia_lim = L / freccia_rLsplim_sbalzo;
                if (this.freccia_rLsplim_sbalzo <= 0)
                {
                    freccia_lim = 999;
                }

            }
            return risultato;
        }
		/// <summary>
		/// Analytical deflection. With bar_number ≤ 0 the records of this element (numero) are
		/// used; with bar_number &gt; 0 only the records of that bar are used. Rounded end moments
		/// and qy are summed with psi0 into the rare set and with psi2 into the quasi-permanent
		/// set. Returns [instantaneous, net, x rare, x qp, creep part]. A null list returns
		/// {999,999,0,0,0}.
		/// </summary>
		public double[] calcolo_freccia(List<clSollecitazioni_SLE> ListSollSLE, List<clCombinazioneCarico> CombinazioniSLE = null, int bar_number = 0)
        {
            double[] risultato = new double[5];
            if (ListSollSLE == null) { return new double[5] { 999, 999, 0, 0, 0 }; }

            if (this.classe_servizio == 0) { this.classe_servizio = 3; }
            double kdef = legno.kdef(this.classe_servizio);

			double Mi1 = 0;
			double Mi2 = 0;
			double Mfi1 = 0;
			double Mfi2 = 0;
			double qi = 0;
			double qf = 0;

			foreach (clSollecitazioni_SLE soll in ListSollSLE)
			{
				if (soll != null)
				{
					if (soll.elemento_num == numero || bar_number>0)
					{
						if (soll.elemento_num == bar_number ||  bar_number <= 0)
						{
							// Moments are rounded to 1 decimal for the psi0 sums and to 2 decimals
							// for the psi2 sums before weighting.
							Mi1 = Mi1 + soll.psi0 * Math.Round(soll.Mx_start,1);

							Mi2 = Mi2 + soll.psi0 * Math.Round(soll.Mx_end,1);
							qi = qi + soll.psi0 * soll.qy;
							Mfi1 = Mfi1 + soll.psi2 * Math.Round(soll.Mx_start, 2);

							Mfi2 = Mfi2 + soll.psi2 * Math.Round(soll.Mx_end, 2) ;
							qf = qf + soll.psi2 * soll.qy;
                        }
					}
				}
			}

            int vincoloI = 1;
			int vincoloF = 1;
			// Free span: L, or Ltravever for a truss member with Ltravever > 0, minus the
			// non-negative rigid end lengths. A non-positive span returns the four-value
			// {999,999,L/2,L/2}.
			double L1 = this.L - Math.Max(this.tratto_rigido_in, 0) - Math.Max(0, tratto_rigido_fin);
            if(capriata_numero>0 && Ltravever>0)
            {
                L1 = Ltravever - Math.Max(this.tratto_rigido_in, 0) - Math.Max(0, tratto_rigido_fin);

            }
			if (L1 <= 0)
			{
				return new double[4] { 999, 999, this.L / 2, this.L / 2 };
			}
			
            double Arig = 1;

			// Shear factor c is Kv/(Gm·A) for tipo 2 sections with SezXlam, and 1 otherwise. It
			// goes to deformata_trave_max together with freccia_def_taglio.
			double c = 1;
			if (this.tipo == 2 && this.SezXlam != null)
			{
				c = this.SezXlam.Kv / (legno.Gm * this.sezA());
			}
			// The same section and span are solved once per load set. Element 0 is used as the
			// deflection and element 1 as its abscissa.
			double[] str_def = clFunctionExtra.deformata_trave_max(L1, legno.E0m, legno.Gm, this.sezA(), this.sezIx(), Mi1, Mi2, qi, null, vincoloI, vincoloF, freccia_def_taglio, Arig,c);
			double[] str_defB = clFunctionExtra.deformata_trave_max(L1, legno.E0m, legno.Gm, this.sezA(), this.sezIx(), Mfi1, Mfi2, qf, null, vincoloI, vincoloF, freccia_def_taglio, Arig, c);

			// Creep share = quasi-permanent deflection × kdef, and net = rare deflection + creep
			// share. Example: 10 and 6 with kdef=0.6 give 3.6 and 13.6.
			double A_ist = str_defB[0] * kdef;
			double A_ist_max = str_def[0];

			double A_netta = A_ist_max + A_ist;
            double A_netta_max = A_netta;

            risultato[0] = A_ist_max;
            risultato[1] = A_netta_max;
            risultato[2] = str_def[1];
            risultato[3] = str_defB[1];
            risultato[4] =A_ist;

            freccia_inst = A_ist_max;
			freccia_net = A_ist_max + A_ist;

			bool mensola = false;
			// Here the cantilever case is chosen by schema_carichi == 1, not by the tag as in the
			// file-based method.
			if (this.schema_carichi == 1)
			{
				mensola = true;
			}
			freccia_lim_el = L1 / freccia_rLsplim_el;
			if (freccia_rLsplim_el <= 0)
			{
				freccia_lim_el = 999;
			}
			freccia_lim = L1 / freccia_rLsplim;
			if (freccia_rLsplim <= 0)
			{
				freccia_lim = 999;
			}
			// The cantilever branch recomputes both limits from the sbalzo ratio fields and L1,
			// again using 999 for a non-positive ratio.
			if (mensola)
			{
				freccia_lim_el = freccia_rLsplim_sbalzo_el / L1;
				if (freccia_rLsplim_sbalzo_el <= 0)
				{
					freccia_lim_el = 999;
				}
				freccia_lim = freccia_rLsplim_sbalzo / L1;
				if (freccia_rLsplim_sbalzo <= 0)
				{
					freccia_lim = 999;
				}
			}
			return risultato;
		}
		/// <summary>
		/// Returns the side outline as a point list. A missing outline or one with fewer than three
		/// vertices is rebuilt. When disegna_da_profilo is 0 it is always rebuilt from the
		/// geometry, so any custom vertices are replaced.
		/// </summary>
		public List<double[]> get_ListPt_Vertex(bool ruotata, double Rot_PI)
        {
            if (this.VertexList_long == null)
            {
                this.calcola_VertexList_long(ruotata, Rot_PI);
            }
            if (this.VertexList_long.GetLength(0) < 3)
            {
                this.calcola_VertexList_long(ruotata, Rot_PI);
            }
            if (disegna_da_profilo == 0)
            {
                calcola_VertexList_long(ruotata, Rot_PI);
            }
            return clFunctionsGen.get_List_db_from_Array(this.VertexList_long);
        }
        /// <summary>
        /// Stores a custom side outline. It returns 0 without changes for null or fewer than three
        /// points, and 1 after storing. When ruotata is set and Rot_PI is non-zero, the points are
        /// rotated about the origin.
        /// </summary>
        public int set_Vertex_long_from_List(List<double[]> ListPt,bool ruotata,double Rot_PI)
        {
            if (ListPt == null)
            {
                return 0;
            }
            if (ListPt.Count < 3)
            {
                return 0;
            }
            this.VertexList_long = clFunctionsGen.get_array_db_from_List_double(ListPt);
            if (ruotata && Rot_PI != 0)
            {
                VertexList_long = clFunctionsGen.get_Vertex_array_rotated_moved(VertexList_long, null, Rot_PI, new double[2], null);
            }
            return 1;

        }
        /// <summary>
        /// Returns vertex (x, y) at index; a negative index gives null. An outline that is missing
        /// or too short is rebuilt unrotated. An index past the end is clamped to the last vertex,
        /// so with four vertices index 9 returns vertex 3.
        /// </summary>
        public double[] get_Pt_Vertex_long_at(int index)
        {
            if (index < 0)
            {
                return null;
            }
            if (this.VertexList_long == null)
            {
                this.calcola_VertexList_long(false, 0);
            }
            if (this.VertexList_long == null)
            {
                return null;
            }
            if (this.VertexList_long.GetLength(0) < 3)
            {
                this.calcola_VertexList_long(false, 0);
            }
            if (this.VertexList_long.GetLength(0) <= index)
            {
                index = this.VertexList_long.GetLength(0) - 1;
            }
            double[] Pt = new double[2] { VertexList_long[index, 0], VertexList_long[index, 1] };
            return Pt;
        }
        /// <summary>
        /// Inserts a point at index: a negative index becomes 0, and an index at or past the count
        /// appends. Because the list comes from get_ListPt_Vertex, an outline with
        /// disegna_da_profilo 0 is regenerated first. Returns set_Vertex_long_from_List's 0 or 1.
        /// </summary>
        public int VertexLong_add_point(bool bricalcola, double[] Pto, int index)
        {
            if (Pto == null)
            {
                return 0;
            }
            if (Pto.Length < 2)
            {
                return 0;
            }
            var ListPt = this.get_ListPt_Vertex(false, 0);
            if (index < 0) { index = 0; }

            if (index>= ListPt.Count)
            {
                ListPt.Add(Pto);
            } else
            {
                ListPt.Insert(index, Pto);
            }
            return this.set_Vertex_long_from_List(ListPt, false, 0);
        }
        /// <summary>
        /// Builds the four-corner side outline: 0 top-start, 1 top-end, 2 bottom-end, 3
        /// bottom-start. The end cuts lean by ±tan(angle)·h/2 using Rfxi and Rfxf. Example: h=200,
        /// L=3000, Rfxi=0, Rfxf=0.1 give (0,100), (3010.03,100), (2989.97,-100), (0,-100).
        /// </summary>
        public double[,] calcola_VertexList_long(bool ruotata, double Rot_PI)
        {

            this.VertexList_long = new double[4, 2];


            double angolo = this.Rfxi;
            this.VertexList_long[0, 0] = Math.Tan(angolo) * this.h / 2;
            this.VertexList_long[0, 1] = this.h / 2;

            this.VertexList_long[3, 0] = -this.VertexList_long[0, 0];
            this.VertexList_long[3, 1] = -this.VertexList_long[0, 1];

            angolo = this.Rfxf;
            this.VertexList_long[1, 0] = L + Math.Tan(angolo) * this.h / 2;
            this.VertexList_long[1, 1] = this.h / 2;

            this.VertexList_long[2, 0] = L - Math.Tan(angolo) * this.h / 2;
            this.VertexList_long[2, 1] = -this.h / 2;
            if (ruotata)
            {
                // A Rot_PI of -1 asks for the angle Rxy·piano/180 in place of the given value.
                if(Rot_PI==-1)
                {
                    Rot_PI=Rxy*piano / 180;
               
                }
                // Each vertex is rotated about the origin, the start of the axis. Coordinates are
                // rounded to 1 decimal only after the rotation.
                double[] po = new double[] { 0, 0 };
                for (int i = 0; i < this.VertexList_long.GetLength(0); i++)
                {
                    var PtA = new double[] { VertexList_long[i, 0], VertexList_long[i, 1] };
                    var p = clFunctionsGen.geomPoint2D_rotated(PtA, po, Rot_PI);
                    VertexList_long[i, 0] = p[0];
                    VertexList_long[i, 1] = p[1];
                }
            }
            VertexList_long = clFunctionsGen.Round_array_db(VertexList_long, 1);
            return this.VertexList_long;
        }
        /// <summary>
        /// Builds the plan outline: four corners, plus one extra vertex per start chamfer, plus
        /// four vertices per groove cut at the start. The vertex count is 4 + 4·grooves + chamfers.
        /// End corners lean by tan(-Rfyf)·b/2, start corners by tan(-Rfyi)·b/2.
        /// </summary>
        public double[,] calcola_VertexList_top(bool ruotata = false, double Rot_PI = 0,int num_fresature = 0,double s_fresatura = 0,double b_fresatura = 0,double passo_fresature = 0,
            double extra = 0,double scala_L = 1)
		{
            // Grooves are turned off when their thickness or width is non-positive. Several
            // grooves with a non-positive pitch are reduced to one.
            if (s_fresatura <= 0)
            {
                num_fresature = 0;
            }
            if (b_fresatura <= 0)
            {
                num_fresature = 0;
            }
            if (passo_fresature <= 0 && num_fresature > 1)
            {
                num_fresature = 1;
            }
            // scala_L is kept in (0,1] and rounded to 2 decimals; it scales only the x of the end
            // corners.
            if (scala_L <= 0)
            {
                scala_L = 1;
            }
            if(scala_L>1)
            {
                scala_L = 1;
            }
			scala_L = Math.Round(scala_L,2);

            // Width of the groove band across b. Example: 3 grooves, pitch 40, thickness 10 give
            // 90; with b=80 all grooves are dropped.
            double delta_fresatura_spessore=(num_fresature-1) * passo_fresature +s_fresatura;
            if(delta_fresatura_spessore>b)
            {
                num_fresature = 0;
            }
            int nump = 4 + 4 * num_fresature;
			double dz = 0;
            double[] smussat_dx = null;
            double[] smussat_sx = null;
            int smus_dx=0;
            int smus_sx = 0;
            double angolo = -this.Rfyi;
            double tanang = Math.Tan(angolo);
            
            // A chamfer is active only when its two sizes have the same sign. Its depth is capped
            // at half of the width left beside the groove band, and this cap is written back to
            // the field.
            if (this.smussatura_dx_dx*smussatura_dx_dz>0)
            {
                dz = 0.5 * (b - delta_fresatura_spessore);
                this.smussatura_dx_dz = Math.Min(this.smussatura_dx_dz, dz);
                nump = nump + 1;
                smus_dx = 1;
                smussat_dx = new double[2] { this.smussatura_dx_dx, -b / 2 + this.smussatura_dx_dz };
            }
            if (this.smussatura_sx_dx * smussatura_sx_dz > 0)
            {
                dz = 0.5 * (b - delta_fresatura_spessore);
                this.smussatura_sx_dz = Math.Min(this.smussatura_sx_dz, dz);
                nump = nump + 1;
                smus_sx = 1;
                smussat_sx = new double[2] { this.smussatura_sx_dx, b / 2 - this.smussatura_sx_dz };
            }
			this.VertexList_top = new double[nump, 2];
            this.VertexList_top[0, 0] = Math.Round(tanang * b / 2, 2);
            this.VertexList_top[0, 1] = b / 2;
            // With the sx chamfer, vertex 0 moves to (0, b/2-dz) on the start face and vertex 1 to
            // (dx, b/2); every later corner index shifts by one.
            if (smus_sx == 1 && smussat_sx != null)
            {
                VertexList_top[0, 0] = 0;
                VertexList_top[0, 1] = smussat_sx[1];
                VertexList_top[1, 0] = smussat_sx[0];
                VertexList_top[1, 1] = b / 2;
            }
            this.VertexList_top[3 + smus_sx, 0] = -Math.Round(tanang * b / 2, 2);
			this.VertexList_top[3 + smus_sx, 1] = -b / 2;
            // With the dx chamfer, the bottom-start slot becomes (dx, -b/2) and the next slot
            // closes the cut at (0, -b/2+dz).
            if (smus_dx == 1 && smussat_dx != null)
            {
                VertexList_top[3 + smus_sx, 0] = smussat_dx[0];
                VertexList_top[3 + smus_sx, 1] = -b / 2;

                VertexList_top[4 + smus_sx, 0] = 0;
                VertexList_top[4 + smus_sx, 1] = smussat_dx[1];
            }
            angolo =-this.Rfyf;
			this.VertexList_top[1 + smus_sx, 0] = L * scala_L + Math.Round(Math.Tan(angolo) * b / 2,2);
            this.VertexList_top[1 + smus_sx, 1] = b / 2 ;

			this.VertexList_top[2 + smus_sx, 0] = L * scala_L - Math.Round(Math.Tan(angolo) * b / 2, 2);
			this.VertexList_top[2 + smus_sx, 1] = -b / 2 ;

            angolo = -this.Rfyi;
            // Each groove adds four points from index 4 + chamfers: (tan·Z1, Z1), (Xl+b_fres, Z1),
            // (Xl+b_fres, Z1+s), (tan·(Z1+s), Z1+s). Z1 starts at -band/2 and steps by the pitch,
            // so the band is centred on the axis; a 90 band starts its first groove at -45..-35.
            if (num_fresature>0)
            {
                int icount = 4+smus_sx+smus_dx;
                double sT = -delta_fresatura_spessore / 2;
                int iv = 0;
                double incremento = 0;
                for(iv=0;iv<num_fresature;iv++)
                {
                    double Z1 = sT + iv * passo_fresature;
                    double Xl = tanang * Z1;
                    VertexList_top[icount, 0] = Xl;
                    VertexList_top[icount, 1] = Z1;
                    // When a groove point lies beyond the chamfer's start coordinate on that side,
                    // its x is raised to at least chamfer_dx·Z1/chamfer_z.
                    if (smus_sx == 1 && smussat_sx != null && smussat_sx[1] < Z1 && smussat_sx[1] > 0)
                    {
                        incremento = smussat_sx[0] * Z1 / smussat_sx[1];
                        VertexList_top[icount, 0] = Math.Max(VertexList_top[icount, 0], incremento);
                    }
                    if (smus_dx == 1 && smussat_dx != null && smussat_dx[1] > Z1 && smussat_dx[1] < 0)
                    {
                        incremento = smussat_dx[0] * Z1 / smussat_dx[1];
                        VertexList_top[icount, 0] = Math.Max(VertexList_top[icount, 0], incremento);
                    }
                    icount = icount + 1;
                    VertexList_top[icount, 0] = Xl + b_fresatura;
                    VertexList_top[icount, 1] = Z1;
                    if (smus_sx == 1 && smussat_sx != null && smussat_sx[1] < Z1 && smussat_sx[1] > 0)
                    {
                        incremento = smussat_sx[0] * Z1 / smussat_sx[1];
                        VertexList_top[icount, 0] = Math.Max(VertexList_top[icount, 0], incremento);
                    }
                    if (smus_dx == 1 && smussat_dx != null && smussat_dx[1] > Z1 && smussat_dx[1] < 0)
                    {
                        incremento = smussat_dx[0] * Z1 / smussat_dx[1];
                        VertexList_top[icount, 0] = Math.Max(VertexList_top[icount, 0], incremento);
                    }
                    icount = icount + 1;
                    Z1 = Z1 + s_fresatura ;
                    VertexList_top[icount, 0] = Xl + b_fresatura;
                    VertexList_top[icount, 1] = Z1;
                    if (smus_sx == 1 && smussat_sx != null && smussat_sx[1] < Z1 && smussat_sx[1] > 0)
                    {
                        incremento = smussat_sx[0] * Z1 / smussat_sx[1];
                        VertexList_top[icount, 0] = Math.Max(VertexList_top[icount, 0], incremento);
                    }
                    if (smus_dx == 1 && smussat_dx != null && smussat_dx[1] > Z1 && smussat_dx[1] < 0)
                    {
                        incremento = smussat_dx[0] * Z1 / smussat_dx[1];
                        VertexList_top[icount, 0] = Math.Max(VertexList_top[icount, 0], incremento);
                    }
                    icount = icount + 1;
                    Xl = tanang * Z1;
                    VertexList_top[icount, 0] = Xl;
                    VertexList_top[icount, 1] = Z1;
                    if (smus_sx == 1 && smussat_sx != null && smussat_sx[1] < Z1 && smussat_sx[1] > 0)
                    {
                        incremento = smussat_sx[0] * Z1 / smussat_sx[1];
                        VertexList_top[icount, 0] = Math.Max(VertexList_top[icount, 0], incremento);
                    }
                    if (smus_dx == 1 && smussat_dx != null && smussat_dx[1] > Z1 && smussat_dx[1] < 0)
                    {
                        incremento = smussat_dx[0] * Z1 / smussat_dx[1];
                        VertexList_top[icount, 0] = Math.Max(VertexList_top[icount, 0], incremento);
                    }
                    icount = icount + 1;
                }
            }
            // Same optional rotation about the origin as the side outline. Unlike that outline,
            // these coordinates get no final rounding.
            if (ruotata)
            {
                if (Rot_PI == -1)
                {
                    Rot_PI = Rxy * piano / 180;
                }
                double[] po = new double[] { 0, 0 };
                for (int i = 0; i < this.VertexList_top.GetLength(0); i++)
                {
                    var PtA = new double[] { VertexList_top[i, 0], VertexList_top[i, 1] };
                    var p = clFunctionsGen.geomPoint2D_rotated(PtA, po, Rot_PI);
                    VertexList_top[i, 0] = p[0];
                    VertexList_top[i, 1] = p[1];
                }
            }
            return this.VertexList_top;
		}


		/// <summary>
		/// Sets the minimum spacings a1…a4c as multiples of diameter d for the connector tipo;
		/// other tipo values leave them unchanged. Tipo 0/4 and tipo 3 differ only in a2 (4d vs
		/// 3d), and a3t is at least 80. Example: tipo 0, d=8 gives a1=56, a2=32, a3t=80.
		/// </summary>
		public void calcola_dist_a(ref clConnettore connettore, bool acciaio_legno)
		{
			double d = connettore.d;
			double kp = 1;
			if (connettore.tipo == 0 | connettore.tipo == 4)
			{
				this.a1 = 7 * d;
				this.a2 = 4 * d;
				this.a3t = Math.Max(7*d,80);
				this.a3c = 7 * d;
				this.a4t = 4 * d;
				this.a4c = 3 * d;
			}
			if (connettore.tipo == 3)
            {
				this.a1 = 7 * d;
				this.a2 = 3 * d;
				this.a3t = Math.Max(7d * d, 80);
				this.a3c = 7 * d;
				this.a4t = 4 * d;
				this.a4c = 3 * d;
			}
			// Tipo 1 and 2 use three tables: predrilled (preforatura 1), unpredrilled with rok >
			// 420, or unpredrilled otherwise. The last two also split at d = 5.
			if (connettore.tipo == 1 || connettore.tipo == 2)
			{
				kp = 0.85;
				if (connettore.preforatura == 1)
				{
					this.a1 = 5 * d;
					this.a2 = 4 * d;
					this.a3t = 12 * d;
					this.a3c = 7 * d;
					if (d < 5)
					{
						this.a4t = 4 * d;
					}
					else
					{
						this.a4t = 7 * d;
					}
					this.a4c = 3 * d;
				}
				else
				{
					if (this.legno.rok > 420)
					{
						this.a1 = 15 * d;
						this.a2 = 7 * d;
						this.a3t = 20 * d;
						this.a3c = 15 * d;
						if (d < 5)
						{
							this.a4t = 9 * d;
						}
						else
						{
							this.a4t = 12 * d;
						}
						this.a4c = 7 * d;
					}
					else
					{
						if (d < 5)
						{
							this.a1 = 10 * d;
						}
						else
						{
							this.a1 = 12 * d;
						}
						this.a2 = 5 * d;
						this.a3t = 15 * d;
						this.a3c = 10 * d;
						if (d < 5)
						{
							this.a4t = 7 * d;
						}
						else
						{
							this.a4t = 10 * d;
						}
						this.a4c = 5 * d;

					}
				}
				// Tipo 1 scales a1 and a2 by 0.85, or by 0.7 when acciaio_legno is set. Example:
				// rok 380, d=4 gives a1=40 and a2=20, which become 34 and 17.
				if (connettore.tipo == 1)
				{
                    kp = 0.85;
					if (acciaio_legno)
					{
						kp = 0.7;
					}
                    
					this.a1 = kp * a1;
					this.a2 = kp * a2;
				}
				if (connettore.tipo == 2)
				{
					// Tipo 2 keeps the table values and also sets the four axial spacings.
					a1_ass = 7 * d; a2_ass = 5 * d; a1cg_ass = 10 * d; a2cg_ass = 4 * d;
				}
			}
		}

		/// <summary>
		/// Copies each load condition into carichi, reusing the carico found for its number or
		/// adding a new one. A null list returns 1 before clear is applied, so carichi stays
		/// untouched. With clear set and an empty list, the result is an empty carichi. Any
		/// exception is shown in a message box and the method returns 0.
		/// </summary>
		public int carichi_imposta_da_condizioni(List<clCondizioneCarico> Condizioni_carico,bool clear)
		{
			try
			{
				if (Condizioni_carico == null) { return 1; }
				if (clear) { this.carichi = new List<clCarico>(); }
				if (Condizioni_carico.Count == 0 ) { return 1; }
				clCarico car;
				foreach (var CondCar in Condizioni_carico)
				{
					// The lookup passes an empty tag together with the condition number.
					car = clFunctionsGen.func_find_carico("", CondCar.numero, ref carichi);
					if (car == null)
					{
						car = new clCarico();
						carichi.Add(car);
					}
					car.numero = CondCar.numero;
					car.tag = CondCar.tag;
					car.nome = CondCar.tag;
					car.descrizione = CondCar.descrizione;
					car.combinazione_tipo = CondCar.tipo;
					car.cat_var = CondCar.ncat;
					// A condition whose carico is null throws here; the catch reports it and the
					// method returns 0, keeping any carichi already updated.
					car.durata = CondCar.carico.durata;
				}
				return 1;

			}
			catch (Exception errec)
			{
                MessageBox.Show("Impossibile creare le condizioni di carico per l'asta " + this.numero.ToString() + ":\n" + errec.Message, "genera carichi asta legno", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return 0;

		}
	}

}
