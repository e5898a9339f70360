/*
 * Holds the data of one anchor, both as input and as results: geometry, steel class, concrete
 * class, anchorage type and anchor-point coordinates. From these it computes material strengths,
 * bond and anchorage lengths, tension and shear resistances, and edge-distance and spacing checks.
 * Many property getters compute from the current fields and write their results back into backing
 * fields. Some of them also change inputs such as uncino_r, gammaC, Lnetta and L, so the order in
 * which values are read matters. calcola_resistenza_tirafondo (which calls calcola_fu_fy first)
 * fills fdN, fdv and the screw values that Frtd, Vrd and calcola_ancoraggio_auto later use.
 * xml_write and xml_read move the same fields to and from an XML element, and copia_dati copies
 * most of them from another instance.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
#endregion

namespace ixraVel
{
	#region << clTirafondo >>
	/// <summary>
	/// The computed properties (Leq_ancoraggio, designazione, fck, fctk, fbd, fcd, fRdu, fjd,
	/// FtRd_ader, Frtd, FdN) store each result in their underscore field when read. Those fields
	/// therefore hold whatever was last computed or loaded from XML, not a value kept in step with
	/// the inputs.
	/// </summary>
	[Serializable()]
	public class clTirafondo
	{
		/// <summary>
		/// Defaults to 1; in this class it is only copied to and from XML.
		/// </summary>
		public int esiste = 1;
	
		public int numero;

		public double d = 12;		
		public double L;		
		/// <summary>
		/// Leq_ancoraggio treats a negative Lnetta as 0. For ancoraggio_tipo 2, a negative Lnetta
		/// makes the FtRd_ader getter solve for Lnetta and rewrite L.
		/// </summary>
		public double Lnetta;

		double _Leq_ancoraggio;
		/// <summary>
		/// Shared scratch value. Leq_ancoraggio, fctk, cmax and calcola_ancoraggio_auto each
		/// overwrite it, so its content between calls carries no meaning.
		/// </summary>
		double x;
		public int auto_L;
		/// <summary>
		/// Equivalent anchorage length. For every type except 1 it is Lnetta clamped at 0. For type
		/// 1 the straight part, the bend length π·r and the tail uncino_L1 are summed and divided
		/// by 0.7.
		/// </summary>
		public double Leq_ancoraggio
		{
			get
			{
				// Reading this property changes uncino_r: a zero radius is replaced by 3·d in the
				// field itself, not only in the local copy.
				if (uncino_r == 0) uncino_r = 3 * d;
				double dd = uncino_r;
				
				// Negative net lengths give 0 here, so types other than 1 never return a negative
				// length.
				x = Lnetta;
				if (x <= 0) x = 0;
	
				if (ancoraggio_tipo == 1)
				{
                    // A negative radius is read as a multiple of d. The default −3 with d = 12
                    // gives dd = 36.
                    if (dd < 0) dd = -dd * d;
                    if (dd == 0) dd = 3 * d;
					x = Lnetta;
					x += Math.PI * dd;
					x += uncino_L1;
					// Example with d = 12, uncino_r = −3, Lnetta = 200 and uncino_L1 = 20: 200 +
					// π·36 (113.1) + 20 = 333.1, and 333.1 / 0.7 ≈ 475.9.
					x /= 0.7;
				}
				_Leq_ancoraggio = x;

				return _Leq_ancoraggio;
			}
			set
			{
				// The stored value lasts only until the next read, because the getter recomputes
				// _Leq_ancoraggio.
				_Leq_ancoraggio = value;
			}
		}
		
		/// <summary>
		/// Sums the absolute values of piastre_s, so signs do not reduce the total: {10, −5, 8}
		/// gives 23, and an empty list gives 0.
		/// </summary>
		public double piastre_somma_s()
		{
            double db = 0;
            double ss;
			foreach (double s in piastre_s)
			{
                ss = s;
                db += Math.Abs(ss);
			}
			return db;
		}		
		public int numero_elementi=1;
	
		/// <summary>
		/// xml_read matches incoming parametro elements to these entries by tag. It updates a match
		/// or appends a new entry, so reading into a filled list merges rather than replaces.
		/// </summary>
		public List<clParametro> Parametri = new List<clParametro>();
		public string descrizione = "tirafondo";
		public string nome = "tirafondo";
		public string tag = "";
		public string codice = "";

		public string _designazione = "";
		/// <summary>
		/// Builds the displayed designation from ancoraggio_tipo, d and L rounded to whole units.
		/// For type 0 it combines the anchor kind with ancorante_descr. For other types it uses the
		/// type name from ancoraggio_tipi. A type outside the array throws
		/// IndexOutOfRangeException.
		/// </summary>
		public string designazione
		{
			get
			{
				string ss = d.ToString();
				ss = d.ToString(clFunctionsGen.string_format_decimale(1));
				string ds = "";

				if (ancoraggio_tipo == 0)
				{
					ds = "ancorante " + ancorante_tipi[ancorante_tipo];
					// The kind prefix is dropped when the description already contains it,
					// compared in lower case. With the default description and ancorante_tipo 1,
					// "ancorante chimico" is found, so the result starts directly with the
					// description, then " - M12x" and the rounded L.
					if (ancorante_descr.ToLower().Contains(ds)) ds = "";
					if (ds != "") ds += " ";
					ds += ancorante_descr + " - M" + d.ToString() + "x" + Math.Round(L, 0).ToString();
				}
				if (ancoraggio_tipo > 0)
				{
					// For example, type 1 with d = 12 and L = 299.6 gives "uncino 12x300".
					ds = ancoraggio_tipi[ancoraggio_tipo] + " " + d.ToString() + "x" + Math.Round(L, 0).ToString();
				}					
				_designazione = ds;
				return ds;
			}
			set
			{
				_designazione = value;
			}
		}

		/// <summary>
		/// Defaults to 125. imposta_da_angolare sets it together with L for recognised catalogue
		/// names.
		/// </summary>
		public double Leff_ancoraggio = 125;
		/// <summary>
		/// Plate thicknesses summed by piastre_somma_s. xml_write joins them with '|', and xml_read
		/// splits on '|' and skips empty pieces.
		/// </summary>
		public List<double> piastre_s = new List<double>();
		public string colorstring = "(128,128,128)";
		public bool colorbylayer = true;
		public double colorTransparency = 0.5;        
		public string layername = "kip_connettore";		
		/// <summary>
		/// Block name built from numero, d and L, both rounded to 0 decimals. numero 2, d 12 and L
		/// 300 give "tirafondo_2-M12x300_blk3D". The setter discards its value.
		/// </summary>
		public string blk3Dname
		{
			get
			{
				return "tirafondo_" + numero.ToString() + "-M" + Math.Round(d, 0).ToString() + "x" + Math.Round(L, 0).ToString() + "_blk3D";
			}	
			set
			{
			}			
		}
		/// <summary>
		/// Same pattern as blk3Dname but without the "M" before d, giving for example
		/// "tirafondo_2-12x300_blk2D". The setter discards its value.
		/// </summary>
		public string blk2Dname
		{
			get
			{			
				return "tirafondo_" + numero.ToString() + "-" + Math.Round(d, 0).ToString() + "x" + Math.Round(L, 0).ToString() + "_blk2D";
			}		
			set
			{
			}		
		}
	
		public string blk2Dname_top
		{
			get
			{			
            return "tirafondo_" + numero.ToString() + "-" + Math.Round(d, 0).ToString() + "x" + Math.Round(L, 0).ToString() + "_blk2DTop";
			}
			set
			{
			}			
		}		
		
		public string blk2D_dettaglio
		{
			get
			{			
            return "tirafondo_" + numero.ToString() + "-" + Math.Round(d, 0).ToString() + "x" + Math.Round(L, 0).ToString() + "_blk2Ddett";
			}
			set
			{
			}			
		}
		
		public clRondella rondella = new clRondella();
		public clRondella rosetta = new clRondella();
		/// <summary>
		/// Pipe-separated string copied and serialized as it is; nothing in this class splits it.
		/// </summary>
		public string pg = "cp|anc|cls|disp";
		/// <summary>
		/// The array index is the ancoraggio_tipo code. This class branches on 0 (anchor with
		/// catalogue resistances), 1 (hook), 2 (washer plate) and 4 (connector area). Codes 3 and 5
		/// fall through to the default bond formulas.
		/// </summary>
		public string[] ancoraggio_tipi = new string[] { "ancorante", "uncino", "rosetta", "martello", "barra filettata", "barra ad. migl. saldata" };	
		/// <summary>
		/// Used directly as an index into ancoraggio_tipi in designazione and xml_write, so it must
		/// stay within 0 to 5.
		/// </summary>
		public int ancoraggio_tipo;		
		/// <summary>
		/// Sign convention: a negative value is a multiple of d, a positive value is a length, and
		/// zero becomes 3·d when Leq_ancoraggio is read. calcola_ancoraggio_auto does not apply the
		/// zero rule.
		/// </summary>
		public double uncino_r = -3.0;
		/// <summary>
		/// Added to the anchorage length in Leq_ancoraggio and subtracted from the required length
		/// in calcola_ancoraggio_auto.
		/// </summary>
		public double uncino_L1 = 20;
		
		public XmlNode xmlAncorante;
		public XmlNode xResistenzaTassello;
		public VDProLib5.vdmatrix MatrX;
		
		public int acciaio_classe;        
		/// <summary>
		/// acciaio_classe indexes this array. calcola_fu_fy splits entries containing '.' into two
		/// numbers, maps those containing "S" to fyfu, and matches "Feb44k" and "B450C" exactly.
		/// "esplicito" matches no branch, so the stored strengths stay unchanged.
		/// </summary>
		public string[] acciaio_classi = new string[] { "S235", "S275", "S355", "4.6", "4.8", "5.6", "5.8", "6.8", "8.8", "10.9", "B450C", "Feb44k", "esplicito" };
		double _fyk;
        double _fyd;
		double _fuk;
		/// <summary>
		/// Used only by the fyd getter (fyk / gammam). The bolt resistances use gammaMb instead.
		/// </summary>
		public double gammam = 1.1;	
		/// <summary>
		/// Rows correspond to S235, S275 and S355; column 0 is fyk and column 1 is fuk.
		/// </summary>
		public double[,] fyfu = new double[3, 2] {{235,360},{275,430}, {355,510}};	
        /// <summary>
        /// calcola_fu_fy first sets these as stresses. calcola_resistenza_tirafondo then overwrites
        /// them with forces (stress × area, divided by gammaMb for the design values). Their
        /// meaning depends on which method ran last.
        /// </summary>
        public double fdN;
		public double fkv;
		public double fdv;	
		public double fkN;
		public double[] Pins = new double[3];
		public double[] P3D_scost = new double[3];
		/// <summary>
		/// Index 0 means the value is given explicitly: the fck getter then returns the stored _fck
		/// instead of parsing the class name.
		/// </summary>
		public string[] cls_classi = new string[15] {"ESPLICITO", "C20/25", "C25/30", "C28/35", "C30/37", "C32/40",
		    "C35/45", "C40/50", "C45/55", "C50/60", "C55/67", "C60/75", "C70/85", "C80/95", "C90/105"};
		/// <summary>
		/// The default 1 selects "C20/25", which gives fck = 20.
		/// </summary>
		public int cls_classe = 1;
		/// <summary>
		/// Used as a multiplier in dL_dado: 0 counts one nut height, 1 counts two.
		/// </summary>
		public int controdado;
		
		public double As;
		double _fck;
		double _fctk;
		double _fbd;
		double _fcd;
		double _fjd;
		double _fRdu;
		
		double _FtRd_ader;
		public double Ftrd_ader_espl;
		public string Ftrd_ader_espl_descr = "ancorante";
		public double ancorante_0_Nrkp_espl;	
		public string ancorante_produttore = "";
 		public string ancorante_descr = "Ancorante chimico Vrd/Nrd,min=18 kN";
		public int ancorante_tipo = 1;
		public string[] ancorante_tipi = new string[] {"meccanico", "chimico"};
		public double ancorante_Nrd = 18;
		public double ancorante_Vrd = 18;
		public double ancorante_Mrk0 = 310;
		public double ancorante_smin;
		public double ancorante_cmin;			
		/// <summary>
		/// Both start at −1, and every check in verifica_distanze needs a positive value, so they
		/// disable their check until set. verifica_distanze fills ancorante_s from Punti_Ancoraggio
		/// when points exist.
		/// </summary>
		public double ancorante_s = -1;
		public double ancorante_c = -1;

		double _Frtd;
		double _FdN;

		public double Ac;
		double _cmax;
		public double mx;
		public double my;
		public string prescrizioni = "";
		
		/// <summary>
		/// The getters and calcola_resistenza_tirafondo reset gammaC and gammaMb to 1.5 and 1.25
		/// when they exceed 10. calcola_resistenza_tirafondo may raise gammaMb for type 2.
		/// </summary>
		public double gammaM0 =1.05;
		public double gammaC = 1.5;
		public double gammaMb = 1.25;
		
		public double Hmin_cls;
		public double Tserr;
		public double Lsvett;        
		public double affondamento;

		public double Vrd_vite;
		public double Vrk_vite;
		public double Nrd_vite;
		public double Nrk_vite;

		/// <summary>
		/// −1 means no check was made (type other than 0, or calcola_resistenza_tirafondo has just
		/// reset it). 0 means a distance check failed, and 1 means the edge check passed.
		/// </summary>
		public int dist_status = -1;
		public string note_2D = "";
		public List<string> dist_msg_ver = new List<string>();
		/// <summary>
		/// Each entry is {x, y, z}, filled by copia_punti_da_List_o_foratura. It is not written to
		/// XML.
		/// </summary>
		public List<double[]> Punti_Ancoraggio = new List<double[]>();

		public double fyk
		{
			get { return _fyk; }
			set { _fyk = value; }
		}

		public double fuk
		{
			get { return _fuk; }
			set { _fuk = value; }
		}

		/// <summary>
		/// Recomputed from fyk each time, for example 235 / 1.1 ≈ 213.6. The setter only stores
		/// _fyd, which the getter does not read.
		/// </summary>
		public double fyd
		{
			get { return _fyk / gammam; }
			set { _fyd = value; }
		}

		/// <summary>
		/// Derives fuk, fyk and the unit stresses fkN, fkv, fdN and fdv from the name of the
		/// selected steel class. The branches are tested in order, and each class name matches at
		/// most one of them.
		/// </summary>
		public void calcola_fu_fy()
		{
			string ss = acciaio_classi[acciaio_classe];

			if (ss.Contains("."))
			{
				// For "8.8": n1 = 8 and n2 = 8, giving fuk = 800 and fyk = 8·800/10 = 640. For
				// "4.6": fuk = 400 and fyk = 240. A parse error leaves the failed part at 0.
				string[] parti = ss.Split('.');
				double n1 = 0;
				double n2 = 0;
				try
				{
					n1 = clFunctionsGen.func_converti_string_to_db(parti[0]);
					n2 = clFunctionsGen.func_converti_string_to_db(parti[1]);
				}
				catch { }
				_fuk = n1 * 100;
				_fyk = n2 * _fuk / 10;
				// For classes with n1 ≥ 8 the second digit is capped at 7 before computing fkN.
				// "8.8" gives fkN = 800·7/10 = 560 and "10.9" gives 700, while "4.6" keeps
				// 400·6/10 = 240. fkv is fkN/√2, so 560 gives about 396.
				if (n2 > 7 && n1 >= 8) n2 = 7;
				fkN = n1 * 100 * Math.Min(7, n2) / 10;
				fkv = fkN / Math.Sqrt(2);
				fdN = fkN;
				fdv = fkv;
			}

			if (ss.Contains("S"))
			{
				// Names other than "S275" and "S355" that contain "S" use row 0 (235/360).
				int idx = 0;
				if (ss == "S275") idx = 1;
				if (ss == "S355") idx = 2;
				fuk = fyfu[idx, 1];
				fyk = fyfu[idx, 0];
				fkN = fuk;
				fkv = fkN / Math.Sqrt(2);
				fdN = fkN;
				fdv = fkv;
			}

			if (ss.ToLower() == "feb44k")
			{
				// For these two classes fkN is set to fuk rather than being derived from a yield
				// ratio.
				fuk = 540;
				fyk = 430;
				fkN = fuk;
				fkv = fkN / Math.Sqrt(2);
				fdN = fkN;
				fdv = fkv;
			}

			if (ss.ToLower() == "b450c")
			{
				fuk = 540;
				fyk = 450;
				fkN = fuk;
				fkv = fkN / Math.Sqrt(2);
				fdN = fkN;
				fdv = fkv;
			}
		}
		
		/// <summary>
		/// Returns the concrete bearing strength under a plate. It scales fcd by the square root of
		/// the ratio between an enlarged area and the plate area, and caps the factor at 3. The
		/// enlargement on each side is at most h·tan 27°. A distance of −1 means "use that
		/// maximum".
		/// </summary>
		public double fRdu_calcola(double h, 
        	double b_piastra, double h_piastra,
        	double db1, double db2, double dh1, double dh2
        )
    	{
    		double ret = fcd;
    		double kj=1;
    		    		
    		double piastra_area = b_piastra * h_piastra;
    		
    		// A plate with no area returns fcd. A negative h returns 3·fcd and a zero h returns
    		// fcd. These early returns do not touch fRdu.
    		if (piastra_area <= 0)return ret;       
    		
    		if (h < 0) return 3 * fcd; //precompresso
			
			if (h == 0) return fcd;
    		
            double angol=27;//angolo acciaio_cls
            double angolRad=Math.PI * angol / 180;
            double tg=Math.Tan(angolRad);
    		// tan 27° ≈ 0.5095, so h = 100 allows about 50.95 on each side and h = 400 allows
    		// about 203.8.
    		double db=h*tg;
    		             
            // distanze uguali per tutti e 4 i lati
            if (db1 == -1 || db1 > db) db1 = db;
            if (db2 == -1 || db2 > db) db2 = db;

            if (dh1 == -1 || dh1 > db) dh1 = db;
            if (dh2 == -1 || dh2 > db) dh2 = db;

            //controllo area piastra
            double piastrax = b_piastra + db1 + db2;
            double piastray = h_piastra + dh1 + dh2;

            double piastra_area1 = piastrax * piastray;            
            // A 200×200 plate with h = 100 and all distances at −1: 301.9² / 40000 ≈ 2.279, and
            // √2.279 ≈ 1.51, so the result is 1.51·fcd. With h = 400 the factor reaches about 3.04
            // and is capped at 3.
            kj = Math.Sqrt(piastra_area1 / piastra_area);
            kj = Math.Min(3,kj);

            ret = Math.Round(kj*fcd, 3);
            // This only stores _fRdu. The fRdu getter recomputes 3·fcd on each read, so later
            // reads of fRdu do not return this value.
            fRdu = ret;
            return ret;
    	}
    		
		/// <summary>
		/// When cls_classe is not 0, it parses the number before '/' after removing "C": "C25/30"
		/// gives 25. If the index or the parse fails, the exception is swallowed and the last
		/// stored _fck is returned.
		/// </summary>
		public double fck
		{
            get
            {
				try
				{
                  if (cls_classe == 0) return _fck; 
                  string ss = cls_classi[cls_classe].Split('/')[0].Replace("C", "").Trim();
                 _fck = clFunctionsGen.func_converti_string_to_db(ss);
				}  
			  catch { }          
			return _fck;
            }
            set { _fck = value; }
		}
		
		/// <summary>
		/// For fck ≤ 50 the result is 0.21·fck^(2/3): 25 gives 0.21·8.55 ≈ 1.80, and 20 gives about
		/// 1.55. Above 50 it is 2.12·ln(1 + (fck+8)/10): 60 gives 2.12·ln 7.8 ≈ 4.35.
		/// </summary>
		public double fctk
		{
			get
			{
				x = Math.Pow(fck, 0.6666666666666666);
				x = 0.21 * x;
				if (fck > 50)
				{
					x = 2.12 * Math.Log(1 + (fck + 8) / 10);
				}
				_fctk = x;
				return _fctk;
			}
			set
			{
				_fctk = value;
			}
		}
		/// <summary>
		/// The factor kj is 1 up to d = 32 and (132 − d)/100 above it, so d = 40 gives 0.92. With
		/// fck = 20 and gammaC = 1.5, fbd = 2.25·1.55/1.5 ≈ 2.32.
		/// </summary>
		public double fbd
		{
			get
			{
				
				double kj = 1;
				if (d > 32) kj = (132-d)/100;
						
				_fbd = (2.25 * kj * fctk) / gammaC ;
				return _fbd;
			}
			set
			{
				_fbd = value;
			}
		}
		/// <summary>
		/// 0.85·fck/gammaC: fck 20 gives about 11.33 and fck 25 gives about 14.17. A gammaC above
		/// 10 is rewritten to 1.5 in the field before use.
		/// </summary>
		public double fcd
		{
			get
			{
				if (gammaC > 10) gammaC = 1.5;
				
				_fcd = (0.85 * fck) / gammaC;
				return _fcd;
			}
			set
			{
				_fcd = value;
			}
		}
		
		/// <summary>
		/// Always 3·fcd when read, whatever fRdu_calcola or the setter stored.
		/// </summary>
		public double fRdu
		{
			get
			{
				_fRdu = 3 * fcd;
				return _fRdu;
			}
			
			set
			{
				_fRdu = value;
			}
		}
		
		/// <summary>
		/// Because fRdu reads as 3·fcd, this equals 2·fcd; fck 20 gives about 22.67.
		/// </summary>
		public double fjd
		{
			get
			{
				_fjd = (2 * fRdu) / 3;
				return _fjd;
			}
			
			set
			{
				_fjd = value;
			}
		}
		
		/// <summary>
		/// Tensile resistance of the anchorage. The default is the bond force
		/// π·d·fbd·Leq_ancoraggio; type 0 replaces it with the catalogue value and type 2 uses
		/// washer bearing. Reading it goes through Leq_ancoraggio, so uncino_r may change, and for
		/// type 2 Lnetta and L may change too.
		/// </summary>
		public double FtRd_ader
		{ 
			get
			{
				double rr = 0;
				rr = Math.PI * d * fbd * Leq_ancoraggio;
				// The catalogue value is scaled by 1000, so the default 18 becomes 18000.
				if (ancoraggio_tipo == 0) rr = 1000 * ancorante_Nrd;				
				if (ancoraggio_tipo == 4) rr = Math.PI * d * fbd * Leq_ancoraggio;	
				if (ancoraggio_tipo == 1) rr = Math.PI * d * fbd * Leq_ancoraggio;        

				if (ancoraggio_tipo == 2)
				{
					// Bearing on the ring between dext and dint: with dext 60, dint 14 and fRdu
					// 34, (3600 − 196)·π/4 ≈ 2673.5, times 34 ≈ 90900.
					rr = rosetta.dext * rosetta.dext - rosetta.dint * rosetta.dint;
                    rr = rr * Math.PI / 4;
                    rr *= fRdu;
					
					//verifica congruenza ld della cls
					double fbd_rosetta = 0.25 * fctk;
                    // Second limit: bond along the washer perimeter with a reduced bond stress of
                    // 0.25·fctk. The result is the smaller of the two limits.
                    double ftrd_rosetta_cls = Math.PI * rosetta.dext*fbd_rosetta*Leq_ancoraggio;

					// The part of L outside Lnetta is kept so that L can be rebuilt after Lnetta
					// is solved.
					double delta_L = L - Lnetta;

                    // A negative Lnetta asks for the length that carries the bearing force in bond
                    // over the washer perimeter. L then becomes that length plus the saved part,
                    // rounded up. When the perimeter term is zero, Lnetta is set to 0 instead of
                    // the division result.
                    if (Lnetta < 0)
                    {
                        Lnetta = (rr / (Math.PI * rosetta.dext * fbd));
                        if ((Math.PI * rosetta.dext * fbd) == 0) Lnetta = 0;
                        L = Math.Ceiling(Lnetta + delta_L);                        
                    }   
					
					rr=Math.Min(rr, ftrd_rosetta_cls);

                    // If the washer is not wider than its hole, the ring area is not positive, so
                    // the plain bond formula on d is used instead.
                    if (rosetta.dext <= rosetta.dint)
                    {
                        rr = Math.PI * d * fbd * Leq_ancoraggio;
                    }                  
				}
	
				_FtRd_ader = rr;
			return _FtRd_ader;
			}
			set
			{
				_FtRd_ader = value;
			}
		}

		/// <summary>
		/// For type 0 the getter first reruns calcola_resistenza_tirafondo, so reading Frtd changes
		/// fdN, fdv, gammaMb, dist_status and the screw values. For other types it uses whatever
		/// fdN was last computed or loaded.
		/// </summary>
		public double Frtd
		{
			get
			{
				if (ancoraggio_tipo == 0) calcola_resistenza_tirafondo();
                
                // The result is the smaller of the anchorage and the steel design resistance. Type
                // 0 with Nrd 18 and a screw design resistance of 15000 gives 15000.
                _Frtd = Math.Min(FtRd_ader, FdN);                
                
                // A zero steel resistance would make the minimum 0, so type 0 falls back to the
                // catalogue value × 1000.
                if (ancoraggio_tipo == 0 && FdN == 0) _Frtd = 1000 * ancorante_Nrd;
				
				return _Frtd;
			}
			set
			{
				_Frtd = value;
			}
			
		}
		/// <summary>
		/// Mirrors the field fdN on every read; the setter's value is overwritten by the next read.
		/// </summary>
		public double FdN
		{
			get
			{
				_FdN = fdN;
				return _FdN;
			}
			set
			{
				_FdN = value;
			}
		}
		
		/// <summary>
		/// spiastra·√(fyd / (3·fjd·gammaM0)). S235 (fyd ≈ 213.6) with C20/25 (fjd ≈ 22.67) and
		/// gammaM0 = 1.05 gives √(213.6/71.4) ≈ 1.73, so spiastra 20 returns about 34.6. It also
		/// overwrites the scratch x.
		/// </summary>
		public double cmax(double spiastra)
		{
			x = spiastra * Math.Sqrt((fyd) / (3 * fjd * gammaM0));
			return x;
		}
		
		public double dL_dado()//LLd
		{
            // 0.9·d per nut: d 12 gives 10.8 without controdado and 21.6 with controdado = 1.
            return (0.9 * d) * (1 + controdado);		
		}

		/// <summary>
		/// Checks edge distance and spacing only for type 0 anchors. Each call starts with a new
		/// dist_msg_ver list. When none of the conditions apply (for example ancorante_c still −1),
		/// dist_status keeps the value it had on entry.
		/// </summary>
		public int verifica_distanze()
		{
			dist_msg_ver = new List<string>();
			if (ancoraggio_tipo > 0)
			{
				dist_status = -1;
				return dist_status;
			}

			// Finds the smallest distance between any two distinct anchor points, checking each
			// pair in both orders. Points (0,0), (100,0) and (0,150) give 100.
			if (Punti_Ancoraggio.Count > 0)
			{
				double smin = -1;
				// With a single point no pair exists, so the spacing is set to 999 and the spacing
				// check cannot fail for usual minimums.
				if (Punti_Ancoraggio.Count == 1) smin = 999;
				for (int i = 0; i < Punti_Ancoraggio.Count; i++)
				{
					for (int j = 0; j < Punti_Ancoraggio.Count; j++)
					{
						if (j != i)
						{
							double[] p1 = Punti_Ancoraggio[i];
							double[] p2 = Punti_Ancoraggio[j];
							double dist = clFunctionsGen.geomDistance(p1, p2);
							if (smin == -1) smin = dist;
							smin = Math.Min(smin, dist);
						}
					}
				}
				ancorante_s = smin;
			}

			string msg = "";
			// A −1 minimum is replaced by the table for d. A d outside 10/12/16/20 gives 0, and
			// every check below requires ancorante_cmin > 0, so both checks are then skipped.
			if (ancorante_cmin == -1) ancorante_cmin = ancorante_cmin_default(0);
			if (ancorante_smin == -1) ancorante_smin = ancorante_smin_default(0);

			// With d = 12 the edge minimum is 100, so ancorante_c = 80 fails and sets status 0.
			if (ancorante_cmin > 0 && ancorante_cmin > ancorante_c && ancorante_c > 0)
			{
				msg = "- non verifica la distanza dal bordo : dist,min = " + Math.Round(ancorante_c, 0).ToString() + " mm < ";
				msg += " c,min = " + Math.Round(ancorante_cmin, 0).ToString() + " mm";
				dist_status = 0;
			}
			// The spacing check also depends on ancorante_cmin being positive. With d = 12 the
			// minimum spacing is 125, so points 100 apart fail.
			if (ancorante_cmin > 0 && ancorante_smin > ancorante_s && ancorante_s > 0)
			{
				msg = "- non verifica l'interasse minimo : dist,min = " + Math.Round(ancorante_s, 0).ToString() + " mm < ";
				msg += " c,min = " + Math.Round(ancorante_smin, 0).ToString() + " mm";
				dist_status = 0;
			}
			// The edge result decides the status unless the spacing failed. A spacing failure left
			// at 0 is not raised back to 1.
			if (ancorante_cmin > 0 && ancorante_cmin <= ancorante_c && ancorante_c > 0 && !(ancorante_smin > ancorante_s && ancorante_s > 0)) dist_status = 1;
			// An edge failure overrides the line above, even though the spacing result was already
			// tested there.
			if (ancorante_cmin > 0 && ancorante_cmin > ancorante_c && ancorante_c > 0) dist_status = 0;
			if (ancorante_cmin > 0 && ancorante_cmin <= ancorante_c && ancorante_c > 0 && dist_status != 0) dist_status = 1;

			return dist_status;
		}

        /// <summary>
        /// Shear resistance 0.5·d²·√(fck·fyk)/gammaMb. d 12, fck 20 and fyk 240 give √4800 ≈ 69.28,
        /// then 0.5·144·69.28 ≈ 4988, and 4988/1.25 ≈ 3990.
        /// </summary>
        public double Vsd_VitZTassios()
        {
            double Hr = 0.5 * Math.Pow(d,2) * Math.Sqrt(fck * fyk);
            // 13.1.2.1
            return (Hr / gammaMb );
        }

        /// <summary>
        /// The local d hides the field d. Here d is As·√(fck·fyk), so the result depends on As from
        /// the last calcola_resistenza_tirafondo, not on the field d.
        /// </summary>
        public double Vsd_ModelCode2010()
        {
            // (7.7-38) 
            double d;
            d = As * Math.Sqrt(fck * fyk);
            return(d / gammaMb );
        }

        /// <summary>
        /// Shear resistance reduced for the offset e. The term 3·(e/d)·(fcd/fyd) lowers a factor
        /// that is 1 at e = 0, where the result is 1.3·d²·√(fck·fyk)/gammaMb.
        /// </summary>
        public double Vsd_LM(double e)
        {
            double dd;
            double Hr;
            
            // (7.7-40) 
            dd = 3 * (e/d) * (fcd/fyd);
            
            // (7.7-40) 
            dd = Math.Sqrt(1 - 1.69 * Math.Pow(dd,2)) - 1.3 * dd;

            // (7.7-48) 
            Hr = 1.3 * dd * Math.Pow(d,2) * Math.Sqrt(fck * fyk);
            return (Hr / gammaMb);
        }        
        
		/// <summary>
		/// Central resistance routine. It refreshes the steel strengths, computes the steel tension
		/// and shear resistances as forces, and for type 0 applies the catalogue values, the
		/// distance check and the limits of the screw itself. Frtd and calcola_ancoraggio_auto call
		/// it, so its side effects on gammaMb and dist_status also occur when those run.
		/// </summary>
		public void calcola_resistenza_tirafondo()
		{
			calcola_fu_fy();
			dist_status = -1;
			
			// d 12 gives about 113.1, replaced for type 4 by the helper's connector area.
			double Ares = (Math.PI * d * d)/4;
			As = Ares;
			
			// acciai per connettori
			if (ancoraggio_tipo == 4)
			{
				As = clFunctionsGen.connettore_Ares(0, d);
			}
						
			if (gammaMb > 10) gammaMb = 1.25;
			
			// Class 8.8 with d 12: 0.9·800·113.1 ≈ 81430, and with gammaMb 1.25 fdN ≈ 65144.
			fkN = 0.9 * fuk * As;
         
            // Type 2 uses fyk instead of 0.9·fuk and raises gammaMb to max(1.4, 1.2·fuk/fyk): 8.8
            // gives 1.2·800/640 = 1.5. The field keeps this value for later calls and for other
            // types, until it is changed or exceeds 10.
            if (ancoraggio_tipo == 2)
            {
                fkN = 1 * fyk * As;
                gammaMb = Math.Max(1.4, 1.2 * fuk/fyk);
            }

			fdN =  fkN/gammaMb;

			// Characteristic shear is fkN/√2 unless type 4 replaces it below.
			fkv = fkN / Math.Sqrt(2) ;
			if (ancoraggio_tipo == 4)
			{
				fkv = 0.6 * As * fuk; //4.3.2(4) la verifica per il Vk  alla rottura del connettore e' calcolata in 4.9.
				
				if (fuk == 600 || fuk == 1000) fkv = 0.5 * fuk * As; //allegato LIN-15
			} 						
			fdv =  fkv / gammaMb;

			Vrd_vite = fdv;
			Nrd_vite = fdN;

			// Reset again, so only the verifica_distanze call below can set a status in this run.
			dist_status = -1;
			
			// --- tassello meccanico/barre filettate
			if (ancoraggio_tipo == 0)
			{
                fdN = 1000 * ancorante_Nrd;
                fdv = 1000 * ancorante_Vrd;

                Nrk_vite = fdN;
                Nrd_vite = fdN;

                Vrk_vite = fkv;     
                Vrd_vite = fkv / gammaMb;

                verifica_distanze();
				
			}
			
			// --- tassello meccanico/barre filettate: resistenza vite
			if (ancoraggio_tipo == 0)
			{
				// The screw's own steel limits apply only when fuk is known. Each one replaces the
				// catalogue value when it is lower, so fdN and fdv end as the smaller of catalogue
				// and screw.
				if (fuk > 0)
				{
					double k7;
					string ss = acciaio_classi[acciaio_classe];
					k7 = 0.5;
					// The shear factor k7 is 0.6 for 4.6, 5.6 and 8.8 and 0.5 for every other
					// class. For example, Vrk = 0.6·A·800 for 8.8 with area A from the helper.
					if (ss == "4.6" || ss == "5.6" || ss == "8.8") k7 = 0.6;
					double vite_Ares = clFunctionsGen.vite_Ares(d, 0);					
					Vrk_vite = k7*vite_Ares * fuk;
					Vrd_vite = Vrk_vite / gammaMb;
					if (Vrd_vite < fdv)
					{
						fkv = Vrk_vite;
						fdv = Vrd_vite;
					}
					
					// Tension uses the full helper area times fuk without the 0.9 factor. With 8.8
					// it becomes the design value when A·800/gammaMb is below 1000·ancorante_Nrd.
					Nrk_vite = vite_Ares * fuk;
					Nrd_vite = Nrk_vite / gammaMb;
					if (Nrd_vite < fdN)
					{
						fkN = Nrk_vite;
                        fdN =  Nrd_vite;
					}					
				}
			}			
		}
		
		/// <summary>
		/// The smaller of the design shear from the last resistance run and the screw shear. Both
		/// are fields, so calcola_resistenza_tirafondo must have run for the result to match the
		/// current inputs.
		/// </summary>
		public double Vrd()
		{
			return Math.Min(fdv, Vrd_vite);
		}
		
		public void calcola_resistenza_tassello()
		{
			 XmlNode xN, xN1;
			
            XmlDocument xDoc1 = new XmlDocument();
                
            xN1 = xDoc1.CreateElement("Dati_Tassello");
            xDoc1.AppendChild(xN1);
 
            xN = xDoc1.CreateElement("Rottura_Acciaio");			
            xN1.AppendChild(xN);
                
			double Ares = (Math.PI * d * d)/4;			
		    ((XmlElement)(object)xN).SetAttribute("As", Math.Round(Ares,3).ToString()); 
			                  
		}
		
		/// <summary>
		/// Sizes L (or the washer) to carry the force Nd, using Lsvett as the part of L outside the
		/// anchorage. A zero Nd means "use the steel design resistance" after the resistances are
		/// recomputed.
		/// </summary>
		public void calcola_ancoraggio_auto(double Nd)
		{
			calcola_resistenza_tirafondo();

			if (Nd == 0) Nd=fdN;

			double ftrd1;
			// Bond force per unit length: d 12 and fbd 2.32 give about 87.5.
			ftrd1 = Math.PI * d * fbd;

			// The default keeps the current anchorage length, so types other than 0, 1 and 2 leave
			// L unchanged.
			x= L - Lsvett; 
			
			if (ancoraggio_tipo == 0)
			{				
				// Nd 18000 with ftrd1 ≈ 87.5 needs about 205.8 of anchorage.
				x = Nd / ftrd1;				
			}	
				
			if (ancoraggio_tipo == 1)
			{				
				double rr = uncino_r;
				// Unlike Leq_ancoraggio, a zero radius stays 0 here rather than becoming 3·d.
				if (rr < 0) rr = -rr * d;
				
				// The hook counts for 0.7 of the straight length, minus the tail and π·r. The
				// result is never less than 10·d.
				x = 0.7 * Nd / ftrd1 - uncino_L1 - Math.PI * rr;
                // Continuing the example with uncino_r −3 (36) and uncino_L1 20: 0.7·205.8 − 20 −
                // 113.1 ≈ 11.0, which is raised to 10·12 = 120.
                x = Math.Max(10 * d, x);
			}
			
			if (ancoraggio_tipo==2)
			{
				x=4/Math.PI;
				x=x* Nd/fRdu;
				// Chooses dext so that the ring area π/4·(dext² − dint²) equals Nd/fRdu, solved as
				// dext = √(4·Nd/(π·fRdu) + dint²).
				rosetta.dext=Math.Sqrt(x + rosetta.dint * rosetta.dint );
			}
			
			// L is the computed x plus Lsvett for every type.
			L= x + Lsvett;			
			
		}
          
        public double[] PG=new double[2];
		
		/// <summary>
		/// Replaces Punti_Ancoraggio with offset copies of the input points, each set at height z.
		/// When foratura is not null, its holes' first two Pin coordinates are used and ListPt is
		/// ignored. When foratura is null, ListPt must not be null, or the foreach throws. Points
		/// (0,0) and (100,0) with dx 10, dy 5, z 0 give (10,5,0) and (110,5,0), and numero_elementi
		/// becomes 2.
		/// </summary>
		public void copia_punti_da_List_o_foratura(List<double[]> ListPt, ref clForatura foratura, double dx, double dy, double z)
		{			
			Punti_Ancoraggio.Clear();
			if (foratura != null)
			{
				ListPt = new List<double[]>();
				foreach (clForo foro in foratura.Fori)
				{
					ListPt.Add(new double[] { foro.Pin[0], foro.Pin[1] });
				}
			}
			foreach (double[] pts in ListPt)
			{
				Punti_Ancoraggio.Add(new double[] { pts[0] + dx, pts[1] + dy, z });
			}
			numero_elementi = Punti_Ancoraggio.Count;
		}
		
		/// <summary>
		/// Edge minimum by d: 10 → 80, 12 → 100, 16 → 150, 20 → 200, and any other d → 0, which
		/// turns the edge check off.
		/// </summary>
		public double ancorante_cmin_default(int opt)
		{
		
			double kk = 0;

			if (d == 10) kk = 80;
			if (d == 12) kk = 100;
                        if (d == 16) kk = 150;
                        if (d == 20) kk = 200;
			return kk;
		}
		
		/// <summary>
		/// Spacing minimum by d: 10 → 100, 12 → 125, 16 → 190, 20 → 250, and any other d → 0. The
		/// spacing check in verifica_distanze is gated on the edge minimum, not on this one.
		/// </summary>
		public double ancorante_smin_default(int opt)
		{
			
			double kk = 0;

			if (d == 10) kk =100;
			if (d == 12) kk = 125;
                        if (d == 16) kk = 190;
                        if (d == 20) kk = 250;
			return kk;
		}	

		/// <summary>
		/// Configures the anchor from the selected anchor name of the plate block. It returns false
		/// only when there is no block, no name list or an empty name. Known catalogue names set
		/// the steel class, d and L; other names containing " M…x…" are parsed for d and L.
		/// Unrecognised names show a warning but still return true.
		/// </summary>
		public bool imposta_da_angolare(clBloccoPiastre angolare)
		{
			if (angolare == null) return false;
			if (angolare.angolare_ancoraggi_tipi == null) return false;
			if (angolare.angolare_ancoraggi_tipi.Length < 1) return false;
		
			
			// An out-of-range selection is reset to 0 on the block object itself, not only
			// locally.
			if (angolare.angolare_ancoraggi_tipo >= angolare.angolare_ancoraggi_tipi.Length)	angolare.angolare_ancoraggi_tipo = 0;
			
			string ss = angolare.angolare_ancoraggi_tipi[angolare.angolare_ancoraggi_tipo].Trim();
			if (ss == "") return false;	
			
			// d is taken from the block first. The branches below overwrite it only when they
			// recognise the name.
			d = angolare.angolare_ancoraggi_d;
			
			ancorante_descr = ss;
			descrizione = ancorante_descr;

            string sss = "";
            string[] kk = new string[1];

            // This exact name is handled before the prefix branch below. It sets fixed sizes and
            // returns without touching the Nrd and Vrd values.
            if (ss == "HYB-FIX 8.8 - M12 x 140")
            {
                L = 140;
                Leff_ancoraggio = 140;
                for (int i = 0; i < acciaio_classi.Length; i++) if (acciaio_classi[i] == "8.8") acciaio_classe = i;
                d = 12;
                descrizione = ancorante_descr;
                return true;
            }

            // Removes the prefix and all spaces, then splits on '-'. "PREFIX 5.8 - M16 x 125"
            // becomes "5.8-M16x125": the first part selects the steel class and the second,
            // without "M" and split on 'x', gives d = 16 and L = 125. A class not in
            // acciaio_classi leaves acciaio_classe unchanged.
            if (ss.StartsWith("HYB-FIX"))
            {
                sss = ss.Replace("HYB-FIX", "").Replace(" ", "");

                kk = sss.Split('-');
                for (int i = 0; i < acciaio_classi.Length; i++) if (acciaio_classi[i] == kk[0].Trim()) acciaio_classe = i;
                if (kk.Length > 1)
                {
                    sss = kk[1].Replace("M", "");
                    kk = sss.Split('x');

                    d = clFunctionsGen.func_converti_string_to_db(kk[0]);
                    if (kk.Length > 1)
                    {
                        L = clFunctionsGen.func_converti_string_to_db(kk[1]);
                        Leff_ancoraggio = L;
                    }
                }
                // Both catalogue resistances are set from the block's concrete value on the
                // block's own tirafondo, so the same number serves as Nrd and Vrd.
                angolare.Ancoraggio.tirafondo.ancorante_Nrd = angolare.angolare_R1k_cls();
                angolare.Ancoraggio.tirafondo.ancorante_Vrd = angolare.angolare_R1k_cls();
                return true;
            }			
			
            if (ss == "HYB-FIX 8.8 - M12 x 195") 
            {
                L = 195;
                Leff_ancoraggio = 195;
                for (int i = 0; i < acciaio_classi.Length; i++) if (acciaio_classi[i] == "8.8") acciaio_classe = i;
                d = 12;
            }

            if (ss == "EPO-FIX PLUS 5.8 - M12 x 130") 
            {
                L = 130;
                Leff_ancoraggio = 130;
                for (int i = 0; i < acciaio_classi.Length; i++) if (acciaio_classi[i] == "5.8") acciaio_classe = i;
                d = 12;
                return true;
            }

            if (ss == "EPO-FIX PLUS 5.8 - M12 x 180") 
            {
                L = 180;
                for (int i = 0; i < acciaio_classi.Length; i++) if (acciaio_classi[i] == "5.8") acciaio_classe = i;
                d = 12;
                return true;
            }
			
			// Generic parse of " M<d> x <L>". " x " is first collapsed to "x". The scan finds " M"
			// followed by a digit, reads digits, ',' and '.' as d, and then after 'x' reads the
			// same characters as L.
			if (ss.Contains(" M") && ss.Contains("x")) //angolare senza vite
			{
				sss = ss.Replace(" x ", "x");
				int kkl = sss.Length;
				int dim0 = -1;
				int dim1 = -1;
				string dim0str = "";
				string dim1str = "";
				// Trace for "Angolare M10x80": " M" is found at 8 and k skips to 'M'. The inner
				// loop collects "10" and stops at 'x' (index 12). The digit at 13 marks L, "80" is
				// collected, and the scan ends, so d = 10 and L = 80.
				for (int k = 0; k < kkl - 1; k++)
				{
					string sk= sss.Substring(k,2);
					if(sk==" M" && clFunctionsGen.string_is_number(sss.Substring(k+2,1))) dim0 = k;
	
					if (dim0 >= 0 && dim1 < 0)
					{
						k++;
						while (true)
						{
							k++;
							if (k >= kkl) break;
							string tempstr=sss.Substring(k, 1);
							if (clFunctionsGen.string_is_number(tempstr) ==false && tempstr!="," && tempstr!=".") break;
							else dim0str+=tempstr;
						}
						if (sss.Substring(k, 1) == "x")
						{
							k++;
							if (clFunctionsGen.string_is_number(sss.Substring(k, 1))) dim1 = k;
						}

						if (dim1 >= 0)
						{
							string tempstr;
							do
							{
								tempstr=sss.Substring(k, 1);
								if (clFunctionsGen.string_is_number(tempstr) ==false && tempstr!="," && tempstr!=".") break;
								dim1str += sss.Substring(k,1);
								k++;
							}while(k<kkl);

						}						
						if (dim1 >= 0 && dim0 >= 0) break;
					}
				}
			 	L = clFunctionsGen.func_converti_string_to_db(dim1str);
			 	d = clFunctionsGen.func_converti_string_to_db(dim0str);
				return true;
			}
			
			// Names left unrecognised warn unless the block code contains "generic". The method
			// still returns true, so callers cannot tell a match from a miss by the return value.
			if (ss != "" && angolare.angolare_codice.Contains("generic")==false)
			{				
				MessageBox.Show("Impossibile impostare l'ancorante: " + ss + "\n\nAncoraggio non trovato", "ancoraggi e tirafondi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return true;
		}			
		
		#region >> XML functions

		/// <summary>
		/// Builds a "tirafondo" element holding the inputs, the stored results and the Parametri,
		/// rondella and rosetta children. It reads computed properties such as fck, FtRd_ader and
		/// Frtd, so their getters run. For type 0, Frtd reruns calcola_resistenza_tirafondo after
		/// fdN and the screw values are written, so those attributes can differ from the object's
		/// state afterwards. For type 2, FtRd_ader can change L after L is written.
		/// </summary>
		public XmlNode xml_write(ref XmlDocument xDoc)
		{			
			XmlNode xN;
			XmlNode xN1;
			string ss="";
			xN = xDoc.CreateElement("tirafondo");		
			((XmlElement)(object)xN).SetAttribute("numero", numero.ToString());
			((XmlElement)(object)xN).SetAttribute("descrizione", descrizione);
			((XmlElement)(object)xN).SetAttribute("esiste", esiste.ToString());
			((XmlElement)(object)xN).SetAttribute("nome", nome);
			((XmlElement)(object)xN).SetAttribute("codice", codice);
			((XmlElement)(object)xN).SetAttribute("tag", tag);
			((XmlElement)(object)xN).SetAttribute("prescrizioni", prescrizioni);
			((XmlElement)(object)xN).SetAttribute("_designazione", _designazione);
			((XmlElement)(object)xN).SetAttribute("colorstring", colorstring);
			((XmlElement)(object)xN).SetAttribute("layername", layername);
			((XmlElement)(object)xN).SetAttribute("colorTransparency", colorTransparency.ToString());
				
			xN1 = xDoc.CreateElement("Parametri");
			xN.AppendChild(xN1);
		   	
			foreach (clParametro p in Parametri)
			{
				XmlNode xN2 = p.xml_write(ref xDoc);
				xN1.AppendChild(xN2);
			}					
			
			((XmlElement)(object)xN).SetAttribute("d", d.ToString());
			((XmlElement)(object)xN).SetAttribute("L", L.ToString());
			((XmlElement)(object)xN).SetAttribute("Lnetta", Lnetta.ToString());			
			((XmlElement)(object)xN).SetAttribute("_Leq_ancoraggio", _Leq_ancoraggio.ToString());
			((XmlElement)(object)xN).SetAttribute("Leff_ancoraggio", Leff_ancoraggio.ToString());
			
			((XmlElement)(object)xN).SetAttribute("numero_elementi", numero_elementi.ToString());
			((XmlElement)(object)xN).SetAttribute("auto_L", auto_L.ToString());
				
			((XmlElement)(object)xN).SetAttribute("Lsvett", Lsvett.ToString());
			((XmlElement)(object)xN).SetAttribute("Hmin_cls", Hmin_cls.ToString());			
			((XmlElement)(object)xN).SetAttribute("Tserr", Tserr.ToString());
			
			if (piastre_s!=null)
			{		        
				// Thicknesses are joined with '|' by the helper, which xml_read undoes by
				// splitting on the same character.
				ss=clFunctionsGen.Array_to_string(piastre_s.ToArray(), "db", "|", 1);
				((XmlElement)(object)xN).SetAttribute("piastre_s", ss);	
		   	}
			((XmlElement)(object)xN).SetAttribute("pg", pg);
			
			// The tag attribute tells the two washer children apart. xml_read selects rondella
			// elements by tag, with the values "rondella" and "rosetta".
			xN1 = rondella.xml_write(ref xDoc);
			((XmlElement)(object)xN1).SetAttribute("tag", "rondella");				
			xN.AppendChild(xN1);
			
			xN1 = rosetta.xml_write(ref xDoc);
			((XmlElement)(object)xN1).SetAttribute("tag", "rosetta");				
			xN.AppendChild(xN1);
			
			((XmlElement)(object)xN).SetAttribute("ancoraggio_tipo", ancoraggio_tipo.ToString());
			((XmlElement)(object)xN).SetAttribute("ancoraggio_tipo_str", ancoraggio_tipi[ancoraggio_tipo]);
			
			if (xmlAncorante!=null)
			{
				// The helper copies the stored node into xDoc under the given name, so a node that
				// belongs to another document can be attached.
				xN1 = clFunctionsGen.func_xml_copia_nodo(xDoc, "xmlAncorante", xmlAncorante, true,  true,  true, "");
          		xN.AppendChild(xN1);
			}
			if (xResistenzaTassello!=null)
			{
			
				xN1 = clFunctionsGen.func_xml_copia_nodo(xDoc, "xResistenzaTassello", xResistenzaTassello, true,  true,  true, "");
          		xN.AppendChild(xN1);
			}
			((XmlElement)(object)xN).SetAttribute("uncino_r", uncino_r.ToString());
			((XmlElement)(object)xN).SetAttribute("uncino_L1", uncino_L1.ToString());


			((XmlElement)(object)xN).SetAttribute("acciaio_classe", acciaio_classe.ToString());
			((XmlElement)(object)xN).SetAttribute("acciaio_classe_str", acciaio_classi[acciaio_classe]);
            ((XmlElement)(object)xN).SetAttribute("_fyk", _fyk.ToString());
            ((XmlElement)(object)xN).SetAttribute("_fyd", _fyd.ToString());            
            ((XmlElement)(object)xN).SetAttribute("_fuk", _fuk.ToString());

            ((XmlElement)(object)xN).SetAttribute("fdN", fdN.ToString());
			((XmlElement)(object)xN).SetAttribute("fkv", fkv.ToString());
			((XmlElement)(object)xN).SetAttribute("fdv", fdv.ToString());
            ((XmlElement)(object)xN).SetAttribute("gammam", gammam.ToString());

            ((XmlElement)(object)xN).SetAttribute("fyk", fyk.ToString());
			((XmlElement)(object)xN).SetAttribute("fuk", fuk.ToString());			
			((XmlElement)(object)xN).SetAttribute("fkN", fkN.ToString());
			((XmlElement)(object)xN).SetAttribute("fyd", fyd.ToString());

		   	((XmlElement)(object)xN).SetAttribute("controdado", controdado.ToString());
			
			((XmlElement)(object)xN).SetAttribute("cls_classe", cls_classe.ToString());
			((XmlElement)(object)xN).SetAttribute("cls_classe_str", cls_classi[cls_classe]);
			((XmlElement)(object)xN).SetAttribute("gammaC", gammaC.ToString());
			((XmlElement)(object)xN).SetAttribute("gammaMb", gammaMb.ToString());

			((XmlElement)(object)xN).SetAttribute("As", As.ToString());
			((XmlElement)(object)xN).SetAttribute("Ac", Ac.ToString());						
			
			((XmlElement)(object)xN).SetAttribute("_fck", _fck.ToString());
			((XmlElement)(object)xN).SetAttribute("_fctk", _fctk.ToString());
			((XmlElement)(object)xN).SetAttribute("_fbd", _fbd.ToString());
			((XmlElement)(object)xN).SetAttribute("_fcd", _fcd.ToString());
			((XmlElement)(object)xN).SetAttribute("_fjd", _fjd.ToString());
			((XmlElement)(object)xN).SetAttribute("_fRdu", _fRdu.ToString());
			
			((XmlElement)(object)xN).SetAttribute("fck", fck.ToString());
			((XmlElement)(object)xN).SetAttribute("fctk", fctk.ToString());
			((XmlElement)(object)xN).SetAttribute("fcd", fcd.ToString());
			((XmlElement)(object)xN).SetAttribute("fRdu", fRdu.ToString());

	    	((XmlElement)(object)xN).SetAttribute("_FtRd_ader", _FtRd_ader.ToString());
		   	((XmlElement)(object)xN).SetAttribute("FtRd_ader", FtRd_ader.ToString());
		   	((XmlElement)(object)xN).SetAttribute("Ftrd_ader_espl", Ftrd_ader_espl.ToString());
		   	((XmlElement)(object)xN).SetAttribute("Ftrd_ader_espl_descr", Ftrd_ader_espl_descr);
   	
	    	((XmlElement)(object)xN).SetAttribute("_Frtd", _Frtd.ToString());
		   	((XmlElement)(object)xN).SetAttribute("Frtd", Frtd.ToString());
		   	((XmlElement)(object)xN).SetAttribute("_FdN", _FdN.ToString());

			((XmlElement)(object)xN).SetAttribute("ancorante_Mrk0", ancorante_Mrk0.ToString());			
			((XmlElement)(object)xN).SetAttribute("ancorante_Nrd", ancorante_Nrd.ToString());
			((XmlElement)(object)xN).SetAttribute("ancorante_0_Nrkp_espl", ancorante_0_Nrkp_espl.ToString());						
			((XmlElement)(object)xN).SetAttribute("ancorante_Vrd", ancorante_Vrd.ToString());
			((XmlElement)(object)xN).SetAttribute("ancorante_tipo", ancorante_tipo.ToString());
			((XmlElement)(object)xN).SetAttribute("ancorante_descr", ancorante_descr); 
			((XmlElement)(object)xN).SetAttribute("ancorante_produttore", ancorante_produttore);     
			((XmlElement)(object)xN).SetAttribute("ancorante_cmin", ancorante_cmin.ToString());
			((XmlElement)(object)xN).SetAttribute("ancorante_smin", ancorante_smin.ToString());
			
			((XmlElement)(object)xN).SetAttribute("_cmax", _cmax.ToString());
			((XmlElement)(object)xN).SetAttribute("mx", mx.ToString());
			((XmlElement)(object)xN).SetAttribute("my", my.ToString());	
			
			((XmlElement)(object)xN).SetAttribute("gammaM0", gammaM0.ToString());
			((XmlElement)(object)xN).SetAttribute("Vrd_vite", Vrd_vite.ToString());
			((XmlElement)(object)xN).SetAttribute("Vrk_vite", Vrk_vite.ToString());
			((XmlElement)(object)xN).SetAttribute("Nrd_vite", Nrd_vite.ToString());
			((XmlElement)(object)xN).SetAttribute("Nrk_vite", Nrk_vite.ToString());
			
			// The element is created by xDoc but not attached; the caller must append it.
			return xN;
		}
		
		/// <summary>
		/// Reads the attributes written by xml_write. Each attribute is optional and keeps the
		/// current value when absent. Most parse errors show a message box and reading continues,
		/// while a few fields (esiste, ancorante_0_Nrkp_espl, ancorante_produttore, ancorante_smin,
		/// ancorante_cmin) fail silently.
		/// </summary>
		public void xml_read(XmlNode xN)
		{
			XmlNode xN1;
			
			{
				string tnod = "";

				if (xN.Attributes.GetNamedItem("numero") != null)
				{
					try
					{
						numero = clFunctionsGen.func_converti_string_to_int (xN.Attributes.GetNamedItem("numero").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}
				
				if (xN.Attributes.GetNamedItem("esiste") != null)
				{
					try
					{
						esiste = clFunctionsGen.func_converti_string_to_int (xN.Attributes.GetNamedItem("esiste").Value);
					}
					catch {}
				}	
				
				if (xN.Attributes.GetNamedItem("descrizione") != null)
				{
					try
					{
						descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}
				
				if (xN.Attributes.GetNamedItem("codice") != null)
				{
					try
					{
						codice = xN.Attributes.GetNamedItem("codice").Value;
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}
				
                if (xN.Attributes.GetNamedItem("tag") != null)
                {
                    try
                    {
                        tag = xN.Attributes.GetNamedItem("tag").Value;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
				}
					
				if (xN.Attributes.GetNamedItem("prescrizioni") != null)
					try
						{
							prescrizioni = xN.Attributes.GetNamedItem("prescrizioni").Value;
						}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}					
					
					
				if (xN.Attributes.GetNamedItem("_designazione") != null)
					try
						{
							_designazione = xN.Attributes.GetNamedItem("_designazione").Value;
						}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}		
					
                if (xN.Attributes.GetNamedItem("nome") != null)
                {
                    try
                    {
                        nome = xN.Attributes.GetNamedItem("nome").Value;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                
				clParametro kk = null;

				// Each parametro updates the entry with the same tag or is appended as a new one.
				// An element without a tag matches an entry whose tag is the empty string.
				foreach (XmlNode xN2 in xN.SelectNodes("Parametri/parametro"))
				{	
					 tnod = "";	
					if (xN2.Attributes.GetNamedItem("tag") != null)
					{
						tnod = xN2.Attributes.GetNamedItem("tag").Value;
					}

					kk = Parametri.Find(delegate(clParametro p) { return p.tag == tnod; });

					if (kk == null)
					{
						kk = new clParametro();
						Parametri.Add(kk);
					}
					kk.xml_read(xN2);
				}
				
				if (xN.Attributes.GetNamedItem("colorstring") != null)
				{
					try
					{
						colorstring = xN.Attributes.GetNamedItem("colorstring").Value;
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}
				
				if (xN.Attributes.GetNamedItem("colorTransparency") != null)
				{
					try
					{
						colorTransparency = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("colorTransparency").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}	
																
				if (xN.Attributes.GetNamedItem("layername") != null)
				{
					try
					{
						layername = xN.Attributes.GetNamedItem("layername").Value;
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}			
				
				if (xN.Attributes.GetNamedItem("d") != null)
				{
					try
					{
						d = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("d").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}			
		   		
				if (xN.Attributes.GetNamedItem("L") != null)
				{
					try
					{
						L = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("L").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}
				
				if (xN.Attributes.GetNamedItem("Lnetta") != null)
				{
					try
					{
						Lnetta = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Lnetta").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}				
				if (xN.Attributes.GetNamedItem("Leff_ancoraggio") != null)
				{
					try
					{
						Leff_ancoraggio = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Leff_ancoraggio").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}				
				if (xN.Attributes.GetNamedItem("_Leq_ancoraggio") != null)
				{
					try
					{
						_Leq_ancoraggio = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_Leq_ancoraggio").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}

				if (xN.Attributes.GetNamedItem("numero_elementi") != null)
				{
					try
					{
						numero_elementi = clFunctionsGen.func_converti_string_to_int (xN.Attributes.GetNamedItem("numero_elementi").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}				
				
				if (xN.Attributes.GetNamedItem("auto_L") != null)
				{
					try
					{
						auto_L = clFunctionsGen.func_converti_string_to_int (xN.Attributes.GetNamedItem("auto_L").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}
				
				if (xN.Attributes.GetNamedItem("Lsvett") != null)
				{
					try
					{
						Lsvett = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Lsvett").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}	
				
				if (xN.Attributes.GetNamedItem("Hmin_cls") != null)
				{
					try
					{
						Hmin_cls = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Hmin_cls").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}

				if (xN.Attributes.GetNamedItem("Tserr") != null)
				{
					try
					{
						Tserr = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Tserr").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}

		   		string[] ss;
				int k;
				if (xN.Attributes.GetNamedItem("piastre_s") != null)
					try
						{
							// Rebuilds the list from scratch. Empty pieces, such as one left by a
							// trailing '|', are skipped.
							ss = xN.Attributes.GetNamedItem("piastre_s").Value.Split('|');
					
							piastre_s = new List<double>();
							for (k = 0; k < ss.Length; k++)
							{
								if (ss[k].Trim() != "")
								{
									piastre_s.Add(clFunctionsGen.func_converti_string_to_db(ss[k]));
                            	}
                            }						  
                    }
						catch (Exception ex)
						{
							MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
						}
				
				if (xN.Attributes.GetNamedItem("pg") != null)
					try
						{
							pg = xN.Attributes.GetNamedItem("pg").Value;
						}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				// A missing washer child is not an error: a default clRondella replaces the
				// current one and a message is shown. The same applies to the rosetta below.
				xN1 = xN.SelectSingleNode("rondella[@tag='rondella']");
				if (xN1 == null)
				{
					rondella = new clRondella();
					MessageBox.Show("Impossibile leggere i dati della rondella del tirafondo.\n Verranno assunti i valori di default");
				}
				else
				{
					rondella = new clRondella();
					rondella.xml_read(xN1);
				}

				xN1 = xN.SelectSingleNode("rondella[@tag='rosetta']");
				if (xN1 == null)
				{
					rosetta = new clRondella();
					MessageBox.Show("Impossibile leggere i dati della rosetta del tirafondo.\n Verranno assunti i valori di default");
				}
				else
				{
					rosetta = new clRondella();
					rosetta.xml_read(xN1);
				}
				
				
				if (xN.Attributes.GetNamedItem("ancoraggio_tipo") != null)
				{
					try
					{
						ancoraggio_tipo = clFunctionsGen.func_converti_string_to_int (xN.Attributes.GetNamedItem("ancoraggio_tipo").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}
				
				if (xN.Attributes.GetNamedItem("ancoraggio_tipo_str") != null)
					try
						{
							tnod = xN.Attributes.GetNamedItem("ancoraggio_tipo_str").Value;
							// The name is only compared with the name of the numeric code, and a
							// mismatch warns without changing ancoraggio_tipo. A code outside the
							// array throws, and the generic message is shown.
							if (tnod != ancoraggio_tipi[ancoraggio_tipo]) MessageBox.Show("Impossibile leggere correttamente il tipo di ancoraggio.\n verificare i dati");
						}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}					
				
				if (xN.Attributes.GetNamedItem("uncino_r") != null)
				{
					try
					{
						uncino_r = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("uncino_r").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}
				
				if (xN.Attributes.GetNamedItem("uncino_L1") != null)
				{
					try
					{
						uncino_L1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("uncino_L1").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}
				
				xN1 = xN.SelectSingleNode("xmlAncorante");				
				// The node is kept by reference and still belongs to the source document.
				// copia_dati clones it instead.
				if (xN1 != null) xmlAncorante = xN1;

				xN1 = xN.SelectSingleNode("xResistenzaTassello");				
				if (xN1 != null) xResistenzaTassello = xN1;

				if (xN.Attributes.GetNamedItem("acciaio_classe") != null)
				{
					try
					{
						acciaio_classe = clFunctionsGen.func_converti_string_to_int (xN.Attributes.GetNamedItem("acciaio_classe").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}				
				
				if (xN.Attributes.GetNamedItem("acciaio_classe_str") != null)
					try
						{
							tnod = xN.Attributes.GetNamedItem("acciaio_classe_str").Value;
							// As with the anchorage type, the stored class name only triggers a
							// warning when it disagrees with the numeric index.
							if (tnod != acciaio_classi[acciaio_classe]) MessageBox.Show("Impossibile leggere correttamente il tipo di acciaio.\n verificare i dati");
						}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}					
				
				if (xN.Attributes.GetNamedItem("_fyk") != null)
				{
					try
					{
						_fyk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_fyk").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}
                if (xN.Attributes.GetNamedItem("_fyd") != null)
                {
                    try
                    {
                        _fyd = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_fyd").Value);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                if (xN.Attributes.GetNamedItem("_fuk") != null)
				{
					try
					{
						_fuk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_fuk").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}	
				
				if (xN.Attributes.GetNamedItem("fdN") != null)
				{
					try
					{
						fdN = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fdN").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}			
				
				if (xN.Attributes.GetNamedItem("fkv") != null)
				{
					try
					{
						fkv = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fkv").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}	
				
				if (xN.Attributes.GetNamedItem("fdv") != null)
				{
					try
					{
						fdv = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fdv").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}				
				if (xN.Attributes.GetNamedItem("gammam") != null)
				{
					try
					{
						gammam = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gammam").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}					
				
				if (xN.Attributes.GetNamedItem("fyk") != null)
					try
						{
							// fyk and fuk are read after _fyk and _fuk, so when both attribute
							// pairs are present these values win.
							fyk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fyk").Value);
						}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}				
				
				if (xN.Attributes.GetNamedItem("fuk") != null)
					try
						{
							fuk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fuk").Value);
						}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				
				if (xN.Attributes.GetNamedItem("fkN") != null)
				{
					try
					{
						fkN = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fkN").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}	
				
				if (xN.Attributes.GetNamedItem("fyd") != null)
				{
					try
					{
						// The fyd setter only stores _fyd, and the fyd getter keeps returning
						// fyk/gammam.
						fyd = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fyd").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}					

				if (xN.Attributes.GetNamedItem("controdado") != null)
				{
					try
					{
						controdado = clFunctionsGen.func_converti_string_to_int (xN.Attributes.GetNamedItem("controdado").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}
				
          		if (xN.Attributes.GetNamedItem("cls_classe") != null)
				{
					try
					{
						cls_classe = clFunctionsGen.func_converti_string_to_int (xN.Attributes.GetNamedItem("cls_classe").Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}
				}	

                if (xN.Attributes.GetNamedItem("cls_classe_str") != null)
					try
						{
							tnod = xN.Attributes.GetNamedItem("cls_classe_str").Value;
							// The concrete class name is checked against the index in the same
							// way, with a warning on mismatch only.
							if (tnod != cls_classi[cls_classe]) MessageBox.Show("Impossibile leggere correttamente il tipo di cls.\n verificare i dati");
						}
					catch (Exception ex)
					{
						MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
					}	
			}		
			
			if (xN.Attributes.GetNamedItem("gammaC") != null)
				try
					{
						gammaC = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gammaC").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}	
				
			if (xN.Attributes.GetNamedItem("gammaMb") != null)
				try
					{
						gammaMb = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gammaMb").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
			
			if (xN.Attributes.GetNamedItem("As") != null)
				try
					{
						As = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("As").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}		
			
			if (xN.Attributes.GetNamedItem("Ac") != null)
				try
					{
						Ac = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Ac").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}			
			
			if (xN.Attributes.GetNamedItem("_fck") != null)
				try
					{
						_fck = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_fck").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}	
				
			if (xN.Attributes.GetNamedItem("_fctk") != null)
				try
					{
						_fctk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_fctk").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}	
				
			if (xN.Attributes.GetNamedItem("_fbd") != null)
				try
					{
						_fbd = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_fbd").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
			if (xN.Attributes.GetNamedItem("_fcd") != null)
				try
					{
						_fcd = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_fcd").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
			if (xN.Attributes.GetNamedItem("_fjd") != null)
				try
					{
						_fjd = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_fjd").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
			
			if (xN.Attributes.GetNamedItem("_fRdu") != null)
				try
					{
						_fRdu = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_fRdu").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}															
		
		   	if (xN.Attributes.GetNamedItem("fck") != null)
				try
					{
						// The fck setter stores _fck, which the getter returns only when
						// cls_classe is 0. For other classes the class name decides fck.
						fck = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fck").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
			if (xN.Attributes.GetNamedItem("fctk") != null)
				try
					{
						// fctk, fcd and fRdu are recomputed from fck and gammaC on each read, so
						// these loaded values survive only in their backing fields.
						fctk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fctk").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
			if (xN.Attributes.GetNamedItem("fcd") != null)
				try
					{
						fcd = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fcd").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
			
			if (xN.Attributes.GetNamedItem("fRdu") != null)
				try
					{
						fRdu = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fRdu").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
			
		   	if (xN.Attributes.GetNamedItem("_FtRd_ader") != null)
				try
					{
						_FtRd_ader = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_FtRd_ader").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
		   	if (xN.Attributes.GetNamedItem("FtRd_ader") != null)
				try
					{
						// The anchorage and overall resistances are likewise recomputed when read,
						// so loading them does not fix later results.
						FtRd_ader = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("FtRd_ader").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}

			if (xN.Attributes.GetNamedItem("Ftrd_ader_espl") != null)
				try
					{
						Ftrd_ader_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Ftrd_ader_espl").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}	
				
			if (xN.Attributes.GetNamedItem("Ftrd_ader_espl_descr") != null)
                try
                {
                    Ftrd_ader_espl_descr = xN.Attributes.GetNamedItem("Ftrd_ader_espl_descr").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
			
			if (xN.Attributes.GetNamedItem("ancorante_Vrd") != null)
				try
					{
						ancorante_Vrd = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ancorante_Vrd").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
			if (xN.Attributes.GetNamedItem("ancorante_Mrk0") != null)
				try
					{
						ancorante_Mrk0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ancorante_Mrk0").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
			if (xN.Attributes.GetNamedItem("ancorante_Nrd") != null)
				try
					{
						ancorante_Nrd = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ancorante_Nrd").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
			if (xN.Attributes.GetNamedItem("ancorante_0_Nrkp_espl") != null)
				try
					{
						ancorante_0_Nrkp_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ancorante_0_Nrkp_espl").Value);
					}
				catch{}

			if (xN.Attributes.GetNamedItem("ancorante_tipo") != null)
				try
					{
						ancorante_tipo = clFunctionsGen.func_converti_string_to_int (xN.Attributes.GetNamedItem("ancorante_tipo").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
			if (xN.Attributes.GetNamedItem("ancorante_descr") != null)
				try
					{
						ancorante_descr = xN.Attributes.GetNamedItem("ancorante_descr").Value;
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}

			if (xN.Attributes.GetNamedItem("ancorante_produttore") != null)
				try
					{
						ancorante_produttore = xN.Attributes.GetNamedItem("ancorante_produttore").Value;
					}
				catch{}

			if (xN.Attributes.GetNamedItem("ancorante_smin") != null)
				try
					{
						ancorante_smin = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ancorante_smin").Value);
					}
				catch{}
				
			if (xN.Attributes.GetNamedItem("ancorante_cmin") != null)
				try
					{
						ancorante_cmin = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ancorante_cmin").Value);
					}
				catch {}
				
			if (xN.Attributes.GetNamedItem("_Frtd") != null)
				try
					{
						_Frtd = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_Frtd").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
		   	if (xN.Attributes.GetNamedItem("Frtd") != null)
				try
					{
						// Stored in _Frtd only. For type 0, the next read of Frtd reruns the full
						// resistance calculation.
						Frtd = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Frtd").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
			if (xN.Attributes.GetNamedItem("_cmax") != null)
				try
					{
						_cmax = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_cmax").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
			if (xN.Attributes.GetNamedItem("mx") != null)
				try
					{
						mx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("mx").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
			if (xN.Attributes.GetNamedItem("my") != null)
				try
					{
						my = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("my").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
			if (xN.Attributes.GetNamedItem("gammaM0") != null)
				try
					{
						gammaM0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gammaM0").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}
				
				if (xN.Attributes.GetNamedItem("Vrd_vite") != null)
				try
					{
						Vrd_vite = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Vrd_vite").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}	
				
			if (xN.Attributes.GetNamedItem("Vrk_vite") != null)
				try
					{
						Vrk_vite = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Vrk_vite").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}	
				
			if (xN.Attributes.GetNamedItem("Nrd_vite") != null)
				try
					{
						Nrd_vite = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Nrd_vite").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}				
				
			if (xN.Attributes.GetNamedItem("Nrk_vite") != null)
				try
					{
						Nrk_vite = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Nrk_vite").Value);
					}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile caricare correttamente i dati del tirafondo.\n Errore in fase di lettura.\n\n"+ ex.Message);
				}													
		}
		#endregion
        /// <summary>
        /// With an empty mode it copies the geometry, anchorage, steel and catalogue data and the
        /// stored results from another instance, and returns true. Any other mode copies nothing
        /// but still returns true, and a null source returns true without changes. Fields not
        /// assigned here, including Parametri, piastre_s, Punti_Ancoraggio, gammaC, gammaMb, the
        /// distance minimums and the colour settings, keep this object's values. An exception
        /// during copying is swallowed and the method returns false.
        /// </summary>
        public bool copia_dati(clTirafondo tirafondo_from, string mode)
        {
            bool b = false;
            if (tirafondo_from == null) return true;
            try
            {
                if (mode == "")
                {
                    numero = tirafondo_from.numero;
                    d = tirafondo_from.d;
                    L = tirafondo_from.L;
                    Lnetta = tirafondo_from.Lnetta;
                    _Leq_ancoraggio = tirafondo_from._Leq_ancoraggio;

                    numero_elementi = tirafondo_from.numero_elementi;
                    descrizione = tirafondo_from.descrizione;
                    nome = tirafondo_from.nome;
                    tag = tirafondo_from.tag;
                    _designazione = tirafondo_from._designazione;
                    Leff_ancoraggio = tirafondo_from.Leff_ancoraggio;

                    Hmin_cls = tirafondo_from.Hmin_cls;
                    Tserr = tirafondo_from.Tserr;
                    Lsvett = tirafondo_from.Lsvett;
                    pg = tirafondo_from.pg;

                    if (tirafondo_from.rondella != null)
                    {
                        // New washer objects are created before copying with "geom", so this
                        // instance never shares the source's rondella or rosetta.
                        rondella = new clRondella();
                        rondella.copia_dati(tirafondo_from.rondella, "geom");
                    }
                    if (tirafondo_from.rosetta != null)
                    {
                        rosetta = new clRondella();
                        rosetta.copia_dati(tirafondo_from.rosetta, "geom");
                    }
                    ancoraggio_tipo = tirafondo_from.ancoraggio_tipo;
                    // The XML nodes are cloned, so later edits to the source's nodes do not reach
                    // this copy.
                    xmlAncorante = tirafondo_from.xmlAncorante != null ? (XmlNode)tirafondo_from.xmlAncorante.Clone() : null;
                    xResistenzaTassello = tirafondo_from.xResistenzaTassello != null ? (XmlNode)tirafondo_from.xResistenzaTassello.Clone() : null;
                    uncino_r = tirafondo_from.uncino_r;
                    uncino_L1 = tirafondo_from.uncino_L1;
                    acciaio_classe = tirafondo_from.acciaio_classe;
				
					// The backing fields are copied directly, so this copy's values for fyd and
					// similar properties are recomputed from the copied inputs when read, not
					// taken from the source's getters.
					_fyk=tirafondo_from._fyk;
                    _fyd = tirafondo_from._fyd;			
					_fuk=tirafondo_from._fuk;
					
					fdN = tirafondo_from.fdN;
					fkv = tirafondo_from.fkv;					
					fdv= tirafondo_from.fdv;	
					
					gammam = tirafondo_from.gammam;

					cls_classe = tirafondo_from.cls_classe;
					
					controdado=tirafondo_from.controdado;
					
					_FtRd_ader = tirafondo_from._FtRd_ader;
					
					Ftrd_ader_espl = tirafondo_from.Ftrd_ader_espl;
                    Ftrd_ader_espl_descr = tirafondo_from.Ftrd_ader_espl_descr;
                    ancorante_descr = tirafondo_from.ancorante_descr;
					ancorante_tipo = tirafondo_from.ancorante_tipo;
					ancorante_Nrd = tirafondo_from.ancorante_Nrd;
					ancorante_Vrd = tirafondo_from.ancorante_Vrd;
					ancorante_Mrk0 = tirafondo_from.ancorante_Mrk0;

                    prescrizioni = tirafondo_from.prescrizioni;
					_Frtd=tirafondo_from._Frtd;
					_FdN=tirafondo_from._FdN;
					Vrd_vite=tirafondo_from.Vrd_vite;
					Vrk_vite=tirafondo_from.Vrk_vite;
					Nrd_vite=tirafondo_from.Nrd_vite;
					Nrk_vite=tirafondo_from.Nrk_vite;
                }
                b =true;
            }
            catch (Exception)
            {
            }
            return b;
        }
}		
#endregion

}
