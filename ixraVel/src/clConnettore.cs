/*
 * Models one fastener used in timber joints and runs its design checks. The integer tipo indexes
 * tipi and picks the kind: bolt, nail, screw, dowel, threaded bar, glued rod or Anker nail. It
 * builds designation strings and derives the effective diameter, steel strengths, minimum
 * spacings, effective fastener count, slip modulus, axial and lateral capacities, and XML
 * persistence. All methods share the public fields, so call order matters. calcola_fu_fy fills the
 * strengths read by Myk, Vrdb and Nrdb; calcola_dist_min fills the dist_min_* limits that
 * dist_calcola_status checks; nef() rewrites numero_elementi from foratura. Some getters write
 * fields, and the private str field is scratch space shared by the designation getters and
 * dist_calcola_status.
 */
using System;using System.Collections.Generic;
using System.Text;using VDProLib5;using System.Windows.Forms;using System.Globalization;
using System.Drawing;using System.Xml;using System.Configuration;
using System.Xml.Serialization;using System.IO;using System.Collections;using System.Threading;using AxVDProLib5;
namespace ixraVel
{

	public partial class clConnettore
	{ 	public int numero;        
		/// <summary>
		/// Free text for the fastener. If it contains "autoforant" or "sbd" (case-insensitive) or "
		/// STA ", it replaces the generated designation. A null value is replaced by the generated
		/// text the next time a designation getter runs; an empty string stays empty and then
		/// matches none of those tests.
		/// </summary>
		public string descrizione="";
		public string nome;	    
		public string tag="";
		public int esiste_show;
		public int opt_save;
		/// <summary>
		/// Index of the steel class. For tipo 0, 2 and 4 it indexes classi_bulloni; for the other
		/// kinds it indexes classi_acciaio, whose first three entries match the rows of fyfu.
		/// calcola_fu_fy reads it to set fuk, fy and the derived stresses, and for Anker nails it
		/// sets it to 10, the "esplicito" entry.
		/// </summary>
		public int classe;
		/// <summary>
		/// Fastener kind and index into tipi: 0 bullone, 1 chiodo, 2 vite, 3 spinotto, 4 barra con
		/// filettatura, 5 barra incollata, 6 chiodo Anker. Almost every calculation branches on it,
		/// and tipi_esclusi and opt_Respl store these codes as single digit characters searched
		/// with Contains.
		/// </summary>
		public int tipo;
		public int chiodo_anker_show;
		public int chiodo_anker_inox;
		/// <summary>
		/// Written by both designation getters and by the setters, and saved and restored as the
		/// "_designazione" XML attribute. The getters never read it: they rebuild the text from d,
		/// L and the type fields on every call.
		/// </summary>
		private string _designazione="";/*Designazione codificata del connettore*/
		/// <summary>
		/// The getter composes the short designation from tipo, d and L rounded to whole units,
		/// then lets later rules override earlier ones: archive id, VGZ/VGS screw type, then
		/// special descriptions. Reading it is not free of effects: it may recompute
		/// vite_L_gambo_liscio, stores the result in _designazione and fills a null descrizione.
		/// Example: tipo 0, d=12, L=119.6 gives "bullone M12x120".
		/// </summary>
		public string designazione 
		{
			get
			{
				string d_str="d";
				string d_value=this.d.ToString();
				// Diameters below 10 are formatted with one decimal through the shared helper so
				// that nails and small screws show a decimal part. Larger diameters use plain
				// ToString. Bolts and bars always print d unformatted after "M".
				if (this.d < 10) {d_value=this.d.ToString(clFunctionsGen.string_format_decimale(1));}
				if (this.tipo == 0) {str = "bullone M" + this.d + "x" + System.Math.Round(this.L);}
				if (this.tipo == 1) {str = "chiodo " + d_str + d_value+ "x" + System.Math.Round(this.L);}
				// For screws, vite_gambo 0 inserts " a tutto filetto " and 1 inserts " a gambo
				// liscio ". Value 2 (double-thread WT screws) starts with an empty middle part and
				// is then fully replaced by the "vite WT" line below.
				if (this.tipo == 2) {str = ""; if (this.vite_gambo==0){ str=" a tutto filetto ";}
																	if (this.vite_gambo == 1){ str=" a gambo liscio ";}
																	str = "vite "+str+ "M" + this.d + "x" + System.Math.Round(this.L);
																	// For smooth-shank screws with a known threaded
																	// length, the smooth length is rederived as L minus
																	// threaded length before printing. Example: L=200,
																	// vite_L_filettata=80 gives vite_L_gambo_liscio=120
																	// and the suffix " - Lg=120". This field change
																	// persists after the getter returns.
																	if(this.vite_gambo==1){if(this.vite_L_filettata>0){this.vite_L_gambo_liscio=this.L-this.vite_L_filettata;}
														 				str=str+" - Lg="+System.Math.Round(this.vite_L_gambo_liscio).ToString();}
																 }
				if (this.tipo == 2 && this.vite_gambo == 2) { str = "vite WT " + d_value + "x" + System.Math.Round(this.L); }
				if (this.tipo == 3) {str = "spinotto " + d_str + d_value + "x" + System.Math.Round(this.L);}
				if (this.tipo == 4) {str = "barra con estremità filettata M" + this.d + "x" + System.Math.Round(this.L);}
				if (this.tipo == 5) { str = "barra incollata M" + this.d + "x" + System.Math.Round(this.L); }
				if (this.tipo == 6) { str = "chiodo ader. migliorata (Anker) d" + d_value + "x" + System.Math.Round(this.L); }
				// A screw picked from an archive shows the archive id instead of the built text.
				// The id is applied again after _designazione is stored, and the VGZ/VGS rules
				// below come later, so for those screws vite_tipo wins over the archive id.
				if (this.tipo == 2 && this.vite_archivio_id != "") { str = this.vite_archivio_id; }
				str.Replace(".", "_");
				this._designazione = str; 
				if (this.vite_archivio_id != "" && this.tipo == 2){ str = this.vite_archivio_id; }
				if (this.vite_tipo == "VGZ" && this.tipo == 2) {str = "vite VGZ " +this.d.ToString(clFunctionsGen.string_format_decimale(1)) + "x" + System.Math.Round(this.L); }
				if (this.vite_tipo == "VGS" && this.tipo == 2) {str = "vite VGS "+this.d.ToString(clFunctionsGen.string_format_decimale(1)) + "x" + System.Math.Round(this.L); }
				// A null descrizione is filled with the generated text, so the Contains tests
				// below then compare the designation with itself and change nothing. The three
				// tests give special screw descriptions the last word over every generated form.
				if (this.descrizione== null){ this.descrizione = str;}
				if (this.descrizione.ToLower().Contains("autoforant")){ str = this.descrizione;}
				if (this.descrizione.ToLower().Contains("sbd")) { str = this.descrizione; }
				if (this.descrizione.Contains(" STA ")) { str = this.descrizione; }
				return str;
			}/*Funzione get della proprietà designazione */
			set{this._designazione=value;}/*Funzione set della proprietà designazione */
		}/*PROPRIETA' designazione: auto-gestita */ 
		/// <summary>
		/// Extended designation for reports. It builds the same base text as designazione, then
		/// adds the steel class and switches to the plural "viti" when numero_elementi &gt; 1.
		/// Screw descriptions containing "x" can replace the text. Like designazione, it writes
		/// _designazione, may update vite_L_gambo_liscio and may fill a null descrizione.
		/// </summary>
		public string designazione_full
		{
			get
			{
				string d_str = "d";
				string d_value = this.d.ToString();
				if (this.d < 10) { d_value = this.d.ToString(clFunctionsGen.string_format_decimale(1)); }
				if (this.tipo == 0) { str = "bullone M" + this.d + "x" + System.Math.Round(this.L); }
				if (this.tipo == 1) { str = "chiodo " + d_str + d_value + "x" + System.Math.Round(this.L); }
				if (this.tipo == 2)
				{
					str = "";
					if (this.vite_gambo == 0) { str = " a tutto filetto "; }
					if (this.vite_gambo == 1) { str = " a gambo liscio "; }
					str = "vite " + str + "M" + this.d + "x" + System.Math.Round(this.L);
					if (this.vite_gambo == 1)
					{
						if (this.vite_L_filettata > 0) { this.vite_L_gambo_liscio = this.L - this.vite_L_filettata; }
						str = str + " - Lg=" + System.Math.Round(this.vite_L_gambo_liscio).ToString();
					}
				}
				if (this.tipo == 2 && this.vite_gambo == 2) { str = "vite WT " + d_value + "x" + System.Math.Round(this.L); }
				if (this.tipo == 3) { str = "spinotto " + d_str + d_value + "x" + System.Math.Round(this.L); }
				if (this.tipo == 4) { str = "barra con estremità filettata M" + this.d + "x" + System.Math.Round(this.L); }
				if (this.tipo == 5) { str = "barra incollata M" + this.d + "x" + System.Math.Round(this.L); }
				if (this.tipo == 6) { str = "chiodo ader. migliorata (Anker) d" + d_value + "x" + System.Math.Round(this.L); }
				// A commercial class is appended after a dash, e.g. "bullone M12x120-8.8". An
				// explicit class is recognised by classe_str starting with "esplici", as set to
				// "esplicita" by calcola_fu_fy. When fy is non-zero it appends the stresses
				// instead, e.g. " (fy/fu 640/800)".
				if (this.classe_str != "" && !this.classe_str.StartsWith("esplici")) { str = str +"-"+ this.classe_str; }
				if (this.classe_str != "" && this.classe_str.StartsWith("esplici") && this.fy!=0) { str = str + " (fy/fu " + this.fy.ToString()+"/"+this.fuk.ToString()+")"; }
				if (this.tipo == 2 && this.vite_archivio_id != "") { str = this.vite_archivio_id; }
				str.Replace(".", "_");
				this._designazione = str;
				if (this.vite_archivio_id != "" && this.tipo == 2) { str = this.vite_archivio_id; }
				string nome_vite = "vite";
				// The plural only affects the VGZ/VGS texts and the "vite" prefix added at the
				// end. The other generated texts keep their singular noun.
				if (this.numero_elementi > 1) { nome_vite = "viti"; }
				if (this.vite_tipo == "VGZ" && this.tipo == 2) { str = nome_vite+ " VGZ " + this.d.ToString(clFunctionsGen.string_format_decimale(1)) + "x" + System.Math.Round(this.L); }
				if (this.vite_tipo == "VGS" && this.tipo == 2) { str = nome_vite +" VGS " + this.d.ToString(clFunctionsGen.string_format_decimale(1)) + "x" + System.Math.Round(this.L); }
				if (this.descrizione == null) { this.descrizione = str; }
				if (this.descrizione.ToLower().Contains("autoforant")) { str = this.descrizione; }
				if (this.descrizione.ToLower().Contains("sbd")) { str = this.descrizione; }
				if (this.descrizione.Contains(" STA ")) { str = this.descrizione; }
				// For screws, a description that looks like a size (contains "x") replaces the
				// text. When it also has no "." and the screw has no archive id, the class is
				// appended. Example: descrizione "6x100", classe_str "8.8" gives "6x100 - 8.8";
				// the next rule turns it into "vite 6x100 - 8.8".
				if (this.tipo == 2 && this.descrizione.Contains("x")) { str = this.descrizione; }
				if (this.tipo == 2 && this.descrizione.Contains("x") && !this.descrizione.Contains(".") && this.vite_archivio_id == "") { str = this.descrizione + " - " + this.classe_str; }
				// Any screw text that does not already start with "vit" (case-insensitive) gets
				// the singular or plural noun prefixed. Archive ids and special descriptions are
				// labelled as screws in this way.
				if(this.tipo==2 && !str.ToLower().StartsWith("vit")){ str = nome_vite + " " + str; }
				return str;
			}/*Funzione get della proprietà designazione */
			set { this._designazione = value; }/*Funzione set della proprietà designazione */
		}/*PROPRIETA' designazione: auto-gestita */
		/// <summary>
		/// Effective diameter used by the screw strength formulas (Myk, Vrdb, Nrdb). Every
		/// non-screw kind returns d unchanged. For screws it starts from 1.1·def_coeff_viti·d; with
		/// the default coefficient 0.75 and d=8 this gives 6.6. It can write vite_L_gambo_liscio as
		/// a side effect.
		/// </summary>
		public double def()
		{
			//Diametro efficace
			double def = this.d;
			if (this.tipo == 2)
			{
				def = 1.1 * this.def_coeff_viti * this.d;
				// A given shank diameter vite_ds replaces the coefficient estimate only when it
				// lies strictly between 0 and d. Example: d=8, vite_ds=5.4 gives def=5.4.
				if (this.vite_ds > 0 && this.vite_ds < this.d) { def = this.vite_ds; }
				if (this.vite_gambo == 1)
				{
					// For smooth-shank screws, the engaged smooth length decides whether the full
					// d applies. Without other data it is L minus threaded length minus plate
					// thickness. A known smooth length minus plate replaces it, and a given
					// point-side penetration minus threaded length replaces that. Example: L=200,
					// thread 80, no plate gives 120 > 4·8=32, so def=d=8.
					double L_det = this.L - this.vite_L_filettata - this.vite_t_piastra;
					if (this.vite_L_filettata > 0 && this.vite_L_filettata<=this.L) { this.vite_L_gambo_liscio = this.L - this.vite_L_filettata;}
					if (this.vite_L_gambo_liscio > 0) { L_det = this.vite_L_gambo_liscio - this.vite_t_piastra; }
					if (this.L_penetrazione_gambo_liscio_viti_latopunta > 0)
					{L_det = this.L_penetrazione_gambo_liscio_viti_latopunta-this.vite_L_filettata;}
					if (L_det > 4 * this.d) { def = this.d; }
				}
			}
			// Archive screws of type VGZ or VGS with a positive vite_ds take vite_ds as the
			// effective diameter. This step runs last, so it overrides the smooth-shank rule and
			// the ds < d limit above.
			if(tipo==2 && vite_ds>0)
			{
				if (this.vite_tipo == "VGZ" || this.vite_tipo =="VGS")
				{
					if (vite_archivio_id != "") { def = vite_ds; }
				}
			}
			return def;
		}//funzione per determinare il diametro efficace def
		/// <summary>
		/// Only bolts (tipo 0) and threaded bars (tipo 4) return a value; every other kind gets 0.
		/// </summary>
		public double barra_filettata_dL() // funzione per determinare la sporgenza degli elementi da considerare per il disegno della barra
		{ 
			if (this.tipo != 0 && this.tipo != 4) {return 0;}
			// The projection is one nut plus the washer height, multiplied by rondella.esiste (0
			// or 1). Example: d=16 with a 4 mm washer gives 13.6+4=17.6. L_bull_barra_da_Lnetta
			// calls this but then rebuilds its own total.
			double L_plus = this.dL_dado() + (double)this.rondella.esiste*this.rondella.H;
			return L_plus;
		}
		/// <summary>
		/// Nut projection taken as 0.85·d for bolts and threaded bars, e.g. 10.2 for d=12.
		/// L_incrementa_x_dado and L_bull_barra_da_Lnetta add it once per nut.
		/// </summary>
		public double dL_dado() // funzione per determinare la sporgenza del dado 
		{
			if (this.tipo != 0 && this.tipo != 4) { return 0; }
			double dL_dado = 0.85 * this.d;
			return dL_dado;
		}
		private double _Lfilettatura;
		/// <summary>
		/// An unset (zero) threaded length reads as 0. calcola_FaxRk uses it for smooth-shank
		/// screws only when it is positive. xml_write/xml_read persist the backing field directly.
		/// </summary>
		public double Lfilettatura // PROPRIETA Lfilettatura
		{
			get { if (this._Lfilettatura == 0) { return 0*this.L; } return _Lfilettatura; }
			set { this._Lfilettatura = value; }
		}
		/// <summary>
		/// Minimum anchorage length of a glued rod, max(10·d, 0.5·d²). d=16 gives max(160,
		/// 128)=160; from d=20 upward the quadratic term governs, e.g. d=24 gives 288.
		/// </summary>
		public double barra_incollata_lad_min()//funzione per determinare la minima lunghezza di ancoraggio
		{
			return System.Math.Max(10*this.d,0.5*this.d*this.d);
		}
		/// <summary>
		/// Group tests on tipo. The "chiodo" group holds nails, screws and Anker nails (1, 2, 6).
		/// The "bullone" group holds bolts, threaded bars and glued rods (0, 4, 5).
		/// </summary>
		public bool is_tipo_chiodo(){if(tipo==1 || tipo==2 || tipo==6){return true;}return false;}
		public bool is_tipo_bullone() { if (tipo == 0 || tipo == 4 || tipo == 5) { return true; }return false; }
		/// <summary>
		/// Nut count: bolts have one nut, threaded bars have two. Glued rods count as "bullone"
		/// above but get 0 nuts here.
		/// </summary>
		public int num_dadi() { if(tipo==0){return 1;} if(tipo==4){return 2;} return 0;}//Restituisce 2 se è una barra con estremità filettate come se fosse un bullone con doppio dado
		/// <summary>
		/// Characteristic bond strength of a glued rod, in stress units, from the anchorage length
		/// barra_incollata_lad. Lengths up to 250 give 4. From 250 to 500 it is 5.25-0.005·lad (400
		/// gives 3.25). From 500 to 1000 it is 3.5-0.0015·lad (800 gives 2.3). Longer anchorages
		/// fall through and give 0.
		/// </summary>
		public double barra_incollata_fvk_alfa()
		{
			double fv = 0;
			if (this.barra_incollata_lad <= 500 && this.barra_incollata_lad > 250) { fv = 5.25 - 0.005 * this.barra_incollata_lad; }
			if (this.barra_incollata_lad <= 1000 && this.barra_incollata_lad > 500) { fv = 3.5 - 0.0015 * this.barra_incollata_lad; }
			if (this.barra_incollata_lad <= 250) {fv = 4 ;}
			double alfa = System.Math.Abs(this.barra_incollata_alfa);
			// The angle is taken as radians up to 2π and as degrees above that, where it is
			// converted. Example: 90 becomes π/2, so the factor 1.5·sin²+cos² equals 1.5 and
			// lad=400 yields 3.25·1.5=4.875. At angle 0 the factor is 1.
			if (alfa > 2 * System.Math.PI) { alfa = System.Math.PI * alfa / 180; }
			fv = fv * (1.5 * System.Math.Sin(alfa) * System.Math.Sin(alfa) + System.Math.Cos(alfa) * System.Math.Cos(alfa));
			return fv;			
		}
		/// <summary>
		/// Effective timber area in tension around a glued rod. Each side of the rod gets a strip
		/// 3·d wide, narrowed to half the spacing between rods when there is more than one row and
		/// to the edge distance at the borders. The method also stores barra_incollata_beff and
		/// barra_incollata_heff, which calcola_FaxRk uses for the splitting check.
		/// </summary>
		public double barra_incollata_Aeff()//calcola l'area efficace per verifica a trazione barra incollata
		{
			double B1 = 3 * d; double B2 = 3 * d;
			double B1_bordo = 3 * d; double B2_bordo = 3 * d;
			double Aeff = 0;
			// Dedicated glued-rod spacings a12/a34 are used in both directions when set. A zero
			// value falls back to the ordinary dist_a1/dist_a2 and dist_a3/dist_a4 pairs on the
			// next lines.
			double a12 = barra_incollata_a12;double a21 = barra_incollata_a12;double a34 = barra_incollata_a34; double a43 = barra_incollata_a34;
			if (barra_incollata_a12 == 0) { a12 = this.dist_a1;a21 = this.dist_a2; }
			if (barra_incollata_a34 == 0) { a34 = this.dist_a3; a43 = this.dist_a4; }
			// Example: d=16 gives 48 per strip. With two transverse rows and a12=80, B1 becomes
			// 40. With a43=30, B1_bordo becomes 30, so that direction spans 70.
			if (this.foratura.numero_file_trasv > 1 && 0.5 * a12 < B1) { B1 = 0.5 * a12; }
			if (this.foratura.numero_file_long > 1 && 0.5 * a21 < B2) { B2 = 0.5 * a21; }
			if(a34<B2_bordo){B2_bordo=a34;}
			if(a43<B1_bordo){B1_bordo=a43;}
			Aeff = (B1 + B1_bordo) * (B2 + B2_bordo);
			//b eff e h eff per calcolo fv,90,Rk
			this.barra_incollata_beff = System.Math.Min(B1 + B1_bordo, B2 + B2_bordo);
			// heff adds the smaller inner strip to the anchorage length; beff is the smaller of
			// the two spans. Both feed mode "d" in calcola_FaxRk.
			this.barra_incollata_heff = this.barra_incollata_lad + System.Math.Min(B1, B2);
			return Aeff;
		}
		/// <summary>
		/// Pulls length, diameter and threaded length (sg) from the linked WT screw object. Lsec is
		/// set equal to L. If the WT object gives an empty description, its denominazione() is
		/// used. Nothing happens when no WT screw is linked.
		/// </summary>
		public void copia_dati_da_viteWT()
		{
			if (this.viteWT == null) { return; }//copia dati dal connettore WT esistente
			this.L = this.viteWT.L; this.d = this.viteWT.d; this.vite_L_filettata = this.viteWT.sg;
			this.Lsec = this.L;this.descrizione = this.viteWT.descrizione;
			if (this.descrizione == "") { this.descrizione = this.viteWT.denominazione(); }
		}
		/// <summary>
		/// Gross cross-section of diameter d. For glued rods, calcola_FaxRk multiplies it by
		/// fy/gammaMb to get the steel entry barra_incollata_Faxrk[0].
		/// </summary>
		private double Area()
        {
			return (System.Math.PI) * this.d * this.d / 4;
        }
		/// <summary>
		/// Resisting area for the given kind and diameter, taken from the shared helper. Vrdb uses
		/// it for bolts and threaded bars; Nrdb calls the same helper directly.
		/// </summary>
		private double Ares()
        {
			return clFunctionsGen.connettore_Ares (tipo, d);
		}
		/// <summary>
		/// tipi_esclusi is read as a string of tipo digits. If the current tipo's digit is not in
		/// it, the result is "". Otherwise the message lists the name of every digit in the string,
		/// e.g. tipi_esclusi "01" gives "... mediante bullone, chiodo.".
		/// </summary>
		public string check_tipo_get_msg()
        {
			
		    if(!tipi_esclusi.Contains(tipo.ToString())){return "";}
			if (this.tipi_esclusi == "") {return "";}
			string msg = "La connessione alla trave può essere realizzata solo mediante ";
			// Each character is converted back to an int and used as an index into tipi, so every
			// character must be a digit from 0 to 6. Commas are added between names from the
			// second character on.
			char[] split = this.tipi_esclusi.ToCharArray();
			for (int i = 0; i < split.Length; ++i)
			{
				string s = split[i].ToString();if (s == "") { continue; }
				int itipo = clFunctionsGen.func_converti_string_to_int(s);
				if (i > 0) { msg = msg + ", "; }
				msg = msg + tipi[itipo];
			}
			msg = msg + ".";
						
			return msg;
        }
		/// <summary>
		/// Returns the lowest index of tipi whose digit does not appear in tipi_esclusi. Example:
		/// "012" gives 3. If every code is listed it falls back to 0.
		/// </summary>
		public int tipo_get_first_non_esclusi()
        {
			int tipo = 0;
			for (int i = 0; i < tipi.Length; ++i)
				{
					if (!this.tipi_esclusi.Contains(i.ToString())){return i;}
				}
			return tipo;
		}
		/// <summary>
		/// Copies the settings of another connector onto this one. The flags choose whether
		/// descriptions, distances, resistances, hole layout and parameters are copied. Other
		/// fields are copied every time, and the glued-rod and screw groups only when the copied
		/// tipo is 5 or 2. Any exception stops the copy halfway and is reported in a message box,
		/// so fields assigned before the failure keep their new values.
		/// </summary>
		public void copia_da_connettore(ref clConnettore conn, bool b_descr, bool b_distanze, bool b_resist, bool b_foratura, bool b_parametri)
		{
			try
			{
				//Copia proprietà
				this.tipo = conn.tipo;this.affondamento = conn.affondamento;this.angolo_alfa = conn.angolo_alfa;
				// This test reads tipo just copied from the source, so the glued-rod fields follow
				// the source's kind, not the previous kind of this object.
				if (this.tipo == 5)
				{this.barra_incollata_a12 = conn.barra_incollata_a12;this.barra_incollata_a34 = conn.barra_incollata_a34;
				this.barra_incollata_alfa = conn.barra_incollata_alfa;this.barra_incollata_beff = conn.barra_incollata_beff;
				this.barra_incollata_diff_d_df = conn.barra_incollata_diff_d_df;this.barra_incollata_Faxrk = conn.barra_incollata_Faxrk;
				this.barra_incollata_h = conn.barra_incollata_h;this.barra_incollata_heff = conn.barra_incollata_heff;
				this.barra_incollata_lad = conn.barra_incollata_lad;this.barra_incollata_show = conn.barra_incollata_show;
				}
				this.bullone_calibrato = conn.bullone_calibrato;
				this.chiodo_L_penetrazione = conn.chiodo_L_penetrazione;this.chiodo_tipo = conn.chiodo_tipo;
				this.classe = conn.classe;this.d = conn.d;
				this.def_coeff_viti=conn.def_coeff_viti;this.Lsec = conn.Lsec;this.L = conn.L;this.Lnetta = conn.Lnetta;
				this.effetto_tirante=conn.effetto_tirante;this.fy = conn.fy;this.fuk = conn.fuk;this.gammaM2_instab = conn.gammaM2_instab;
				this.gammaMb = conn.gammaMb;
				this.Myk_espl=conn.Myk_espl;
				// Descriptions are copied only on request, so a copy can keep its own name text
				// while taking the geometry.
				if (b_descr) { this.descrizione = conn.descrizione;this.descrizione_espl = conn.descrizione_espl; }
				this.dh = conn.dh;
				this.disegna_da_fori=conn.disegna_da_fori;
				if (b_distanze)
				{
					this.dist_a1 = conn.dist_a1;this.dist_a1_a2_rot=conn.dist_a1_a2_rot;this.dist_a2 = conn.dist_a2;this.dist_a3 = conn.dist_a3;
					this.dist_a3c = conn.dist_a3c;this.dist_a3t = conn.dist_a3t;this.dist_a4 = conn.dist_a4;this.dist_min_a3t = conn.dist_min_a3t;
					this.dist_min_a3c = conn.dist_min_a3c;this.dist_min_a4t = conn.dist_min_a4t;this.dist_min_a4c = conn.dist_min_a4c;this.dist_min_a1 = conn.dist_min_a1;
					this.dist_min_a2 = conn.dist_min_a2;this.dist_a4c = conn.dist_a4c;this.dist_a4t = conn.dist_a4t;this.dist_across = conn.dist_across;
					this.dist_descrizione = conn.dist_descrizione;this.distanza_da_piastra = conn.distanza_da_piastra;
					this.dist_min_a3_opt=conn.dist_min_a3_opt;this.dist_min_a4_opt=conn.dist_min_a4_opt;this.dist_a1_a2_rot=conn.dist_a1_a2_rot;
				}
				if (b_resist)
				{ this.faxk=conn.faxk;this.FaxkRk=conn.FaxkRk;this.fdN=conn.fdN;this.fdv=conn.fdv;this.Fe=conn.Fe;this.fheadk=conn.fheadk;
					this.Fki=conn.Fki;this.fkN=conn.fkN;this.fkv=conn.fkv;this.Vrk=conn.Vrk;this.Vrk_espl = conn.Vrk_espl;
				}
				if (b_foratura)
				{
					this.foratura.alfa_file = conn.foratura.alfa_file;
					this.foratura.alfamax = conn.foratura.alfamax;
					this.foratura.angolo_x = conn.foratura.angolo_x;
					this.foratura.angolo_xy = conn.foratura.angolo_xy;
					this.foratura.d = conn.foratura.d;
					this.foratura.dist_lato_long = conn.foratura.dist_lato_long;
					this.foratura.dist_lato_trasv = conn.foratura.dist_lato_trasv;
					this.foratura.dmax = conn.foratura.dmax;
					this.foratura.file_uguali = conn.foratura.file_uguali;
					this.foratura.foratura_circolare_opt = conn.foratura.foratura_circolare_opt;
					this.foratura.gioco = conn.foratura.gioco;
					this.foratura.numero_file_long = conn.foratura.numero_file_long;
					this.foratura.numero_file_trasv = conn.foratura.numero_file_trasv;
					this.foratura.numero_fori = conn.foratura.numero_fori;
					this.foratura.passo_long = conn.foratura.passo_long;
					this.foratura.passo_trasv = conn.foratura.passo_trasv;
					this.foratura.sfalsamento_file = conn.foratura.sfalsamento_file;
					this.foratura.simmetrica = conn.foratura.simmetrica;
					// Circular layouts (option > 1) with ring data get a new clForaturaCircolare.
					// Each ring's array is copied element by element, so editing the copy's rings
					// does not touch the source arrays.
					if (this.foratura.foratura_circolare_opt > 1 && conn.foratura.Foratura_circolare != null)
					{
						this.foratura.Foratura_circolare = new clForaturaCircolare();
						this.foratura.Foratura_circolare.a1_min = conn.foratura.Foratura_circolare.a1_min;
						this.foratura.Foratura_circolare.a2_min = conn.foratura.Foratura_circolare.a2_min;
						foreach(double[] dati in conn.foratura.Foratura_circolare.Data_fori)
						{
							double[] copia = new double[dati.Length];
							for (int i=0;i<dati.Length;++i)
							{
								copia[i] = dati[i];
							}
							this.foratura.Foratura_circolare.Data_fori.Add(copia);
						}
					}
					// The hole list is emptied and rebuilt from new clForo objects. Pin gets a new
					// two-element array for the same reason, so the two connectors share no hole
					// objects.
					this.foratura.Fori.Clear();
					foreach(clForo f in conn.foratura.Fori)
                    {
						clForo F = new clForo();
						F.d = f.d;F.dist_lato_long = f.dist_lato_long;F.dist_lato_trasv = f.dist_lato_trasv;
						F.fila = f.fila;F.gioco = f.gioco;F.has_connettore = f.has_connettore;
						F.nome = f.nome;F.numero = f.numero;F.perc_Fm = f.perc_Fm;
						F.Pin = new double[] { f.Pin[0], f.Pin[1] };
						F.pos_file = f.pos_file;
						this.foratura.Fori.Add(F);
					}
				}
				// The XmlDocument only serves as a node factory for the round trips below, which
				// clone parameters and the washer through their own xml_write/xml_read pair.
				XmlDocument doc = new XmlDocument();
				if (b_parametri)
				{
					this.Parametri.Clear();
					foreach (clParametro p in conn.Parametri)
					{
						clParametro P = new clParametro();
						// Each parameter is cloned by writing it to XML and reading it into a
						// fresh clParametro, so the lists hold separate objects.
						P.xml_read(p.xml_write(ref doc));
						this.Parametri.Add(P);
					}
				}
				this.pg1_show = conn.pg1_show;
				this.preforatura=conn.preforatura;
				this.prescrizioni=conn.prescrizioni;
				this.Rloc_x = conn.Rloc_x;
				this.Rloc_y=conn.Rloc_y;
				// The washer is copied only when the source has one. Otherwise this connector's
				// washer data is left as it was.
				if (conn.rondella.esiste == 1)
				{
					this.rondella.xml_read(conn.rondella.xml_write(ref doc));
					this.rondella_dado_dist = conn.rondella_dado_dist;
				}
				this.spinotto_L_tappo=conn.spinotto_L_tappo;
				this.stampa=conn.stampa;
				this.stampa_tab_conn=conn.stampa_tab_conn;
				this.tipi_esclusi=conn.tipi_esclusi;
				this.tipo_connessione=conn.tipo_connessione;
				this.tv=conn.tv;
				// Screw-specific fields are copied only when the copied kind is a screw.
				if (this.tipo == 2)
				{
					this.vite_caricata_assialmente=conn.vite_caricata_assialmente;
					this.vite_disposizione_X=conn.vite_disposizione_X;
					this.vite_fheadk=conn.vite_fheadk;
					this.vite_gambo=conn.vite_gambo;
					this.vite_h_testa=conn.vite_h_testa;
					this.vite_head_roak=conn.vite_head_roak;
					this.vite_L_filettata=conn.vite_L_filettata;
					this.vite_L_gambo_liscio=conn.vite_L_gambo_liscio;
					this.vite_L_gambo_liscio_show=conn.vite_L_gambo_liscio_show;
					this.vite_tipo=conn.vite_tipo;
					this.vite_archivio_id=conn.vite_archivio_id;
					this.vite_X_angolo=conn.vite_X_angolo;
					this.viteWT_id=conn.viteWT_id;
					this.viteWT_opt=conn.viteWT_opt;
				}
			}
			catch (System.Exception err) { MessageBox.Show("Impossibile copiare i dati del connettore "+this.numero.ToString()+" : \n" + err.Message); }
		}
		/// <summary>
		/// Interaction ratio between design actions and resistances. Fsd/Frd is the axial pair and
		/// Vsd/Vrd the shear pair. A result of 999 flags a non-zero action with zero resistance.
		/// Dowels use Vsd/Vrd alone, and smooth nails (chiodo_tipo &lt; 2) use the linear sum of
		/// both ratios.
		/// </summary>
		public double cVN(double Fsd, double Frd, double Vsd, double Vrd)
		{
			double cvn = 0;
			// For dowels the axial pair is ignored. Vsd=0 gives 0, and zero resistance with
			// non-zero shear gives 999.
			if (this.tipo == 3)
				{ cvn = Vsd / Vrd;
					if(Vsd==0){cvn = 0;}
					if (Vrd == 0 && Vsd != 0) { cvn = 999; }
					return cvn;
				}
			if(tipo==1 && chiodo_tipo<2)
				{
					if(Vsd!=0)
					{
						if (Vrd != 0) { cvn = cvn + Vsd / Vrd; } else { return 999; }
					}
					if(Fsd!=0)
					{
						if(Frd!=0) {cvn=cvn+Fsd/Frd;}else {return 999;}						
					}
					return cvn;
				}
			// Other kinds return the sum of squared ratios, without a square root. Example:
			// Vsd/Vrd=0.3 and Fsd/Frd=0.4 give 0.09+0.16=0.25. Vsd2 and Fsd2 are computed before
			// the zero checks only for the dominance test below.
			double Vsd2=System.Math.Pow(Vsd/Vrd,2); double Fsd2 = System.Math.Pow(Fsd / Frd, 2);
			if (Vsd != 0) { if(Vrd!=0){cvn = cvn+System.Math.Pow(Vsd / Vrd, 2);} else {return 999;}}
			if(Fsd!=0)
			{
				if(Frd!=0){cvn = cvn+System.Math.Pow(Fsd / Frd, 2);} else{return 999;}
			}
			// When one squared ratio is under 1% of the other, the result is the larger ratio
			// itself. Example: Vsd/Vrd=0.05 and Fsd/Frd=0.8 give squares 0.0025 < 0.0064, so the
			// result is sqrt(0.64)=0.8.
			if(Vrd>0 && Vsd2<0.01*Fsd2){cvn = System.Math.Sqrt(Fsd2);}
			if (Frd > 0 && Fsd2 < 0.01 * Vsd2) { cvn = System.Math.Sqrt(Vsd2); }
			return cvn;
		}
		/// <summary>
		/// Governing end distance. Option 1 with verification mode 0 or 1 uses only the loaded-end
		/// value a3c. Every other combination returns max(a3c, a3t). Example: a3c=48, a3t=84 gives
		/// 48 with option 1, and 84 with option 0 or with mode 3.
		/// </summary>
		public  double dist_get_a3_min()
		{
			if (this.dist_min_a3_opt == 0 )
			{
				if (this.dist_opt_ver == 0 || this.dist_opt_ver == 1) {return System.Math.Max(this.dist_min_a3c, this.dist_min_a3t);}
			}
			if (this.dist_min_a3_opt == 1)
			{if (this.dist_opt_ver == 0 || this.dist_opt_ver == 1) { return this.dist_min_a3c; }}
			return System.Math.Max(this.dist_min_a3c, this.dist_min_a3t);
		}
		/// <summary>
		/// Same rule as dist_get_a3_min applied to the edge distances a4c and a4t.
		/// </summary>
		public double dist_get_a4_min()
		{
			if (this.dist_min_a4_opt == 0)
			{
				if (this.dist_opt_ver == 0 || this.dist_opt_ver == 1) { return System.Math.Max(this.dist_min_a4c, this.dist_min_a4t); }
			}
			if (this.dist_min_a4_opt == 1)
			{ if (this.dist_opt_ver == 0 || this.dist_opt_ver == 1) { return this.dist_min_a4c; } }
			return System.Math.Max(this.dist_min_a4c, this.dist_min_a4t);
		}
		/// <summary>
		/// Checks spacings and end and edge distances against the dist_min_* limits and sets
		/// dist_status to 1 (passes), 0 (fails) or -1 (not done when dist_opt_ver is 2). The
		/// returned list holds pairs of category and message. When unione is given, a summary and
		/// per-distance rows are also written to its XML log. The private str field is reused
		/// throughout as scratch text.
		/// </summary>
		public System.Collections.Generic.List<string[]> dist_calcola_status(ref clUnione unione, ref clTrave trave)
		{ 
			
			string funzione = "Verifica_distanze_connettore";
			string msginfo = "verifica distanze connettore-legno " + this.nome + " (" + this.descrizione + ")";
			System.Collections.Generic.List<string[]> lisErr = new List<string[]>();
			// The label falls back from nome to descrizione, then to "connettore". The beam label
			// below falls back from nome to descrizione, then to "trave " plus its number. A null
			// beam description is replaced by "".
			str = this.nome; if (this.nome == "" && descrizione != "") { str = this.descrizione; }
			if (str == "") { str = "connettore"; }
			msginfo = "verifica interassi e distanze minime " + str;
			string nomeTrave = "";
			if (trave != null)
				{str = trave.nome;
					if(trave.descrizione==null){trave.descrizione="";}
					if(str==""){str=trave.descrizione;}
					if (str == "") { str = "trave " + trave.numero; }
					nomeTrave = str;
				msginfo = msginfo+" - "+str;}
				string oggverifica = "verifica";
				//Ricalcola i parametri di minima distanza solo se quelli in memoria sono nulli
				if (this.dist_min_a3c * this.dist_min_a3t * this.dist_min_a4c*this.dist_min_a4t== 0 && trave != null)
				{
					// The limits are recomputed only when one of the four end/edge minima is zero
					// and a beam is given. The angle 10000 is over 360, so calcola_dist_min takes
					// |cos|=|sin|=1. The steel-plate flag -1 applies the dist_vite_piastra_rid
					// reduction to nails and screws.
					double alfa = 10000; double rok = trave.legno.rok; int acciaio_legno = -1;
					this.calcola_dist_min(alfa, rok, acciaio_legno);
				}
				string err_sep = "\n     - ";
				string err = "";
				string nomedist = ""; 
				// The status starts as passing, and each failed check below sets it to 0.
				// Informational messages can be added to the list without changing it.
				this.dist_status = 1;
				if (this.vite_disposizione_X == 1)
				{
					// For screws in X pairs, the pair distance a,cross is raised to at least
					// 1.5·d. With more than one longitudinal row it is capped at half the row
					// spacing a2, and the cap is reported. Example: d=8, a2=40, a,cross=25 becomes
					// 20.
					if (this.dist_across < (1.5 * this.d)) { this.dist_across = 1.5 * this.d; }
					if (this.foratura.numero_file_long > 1 && this.dist_across > 0.5*this.dist_a2)
					{
						str = "distanza tra i due connettori della coppia a,cross = " + System.Math.Round(this.dist_across, 1) + " > semidistanza tra le file 0.5 * a2 = " + System.Math.Round(0.5*this.dist_a2, 1).ToString();
						str = str + " mm \n a,cross verrà automaticamente posta = 0.5 * a2 (distanza tra coppie di connettori a X)";
						this.dist_across = 0.5 * this.dist_a2;
						lisErr.Add(new string[] { oggverifica, str });
					}
				}
				// Connections of type "AA" get these checks with p1/p2/e1/e2 wording. Their
				// failures go only into the summary text err, not into the returned list.
				if (this.tipo_connessione=="AA")
				{
					//Verifica interassi -----------------------------------------------------------
					if (this.dist_a1 < this.dist_min_a1)
					{if(foratura.numero_file_trasv>1){
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 3)
						{
							str = "distanza longitudinale tra connettori < distanza minima: p1 = " + System.Math.Round(this.dist_a1, 1) + " < p1 min = " + System.Math.Round(this.dist_min_a1, 1);
							str = str + " mm";
							err = err + err_sep + str + " \n";
							this.dist_status = 0;
						}}
					}
					if (this.dist_a2 < this.dist_min_a2)
					{if (foratura.numero_file_long > 1) {
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 3)
						{
							str = "distanza trasversale tra file di connettori < distanza minima: p2 = " + System.Math.Round(this.dist_a2, 1) + " < p2 min = " + System.Math.Round(this.dist_min_a2, 1);
							str = str + " mm";
							err = err + err_sep + str;
							this.dist_status = 0;
						}}
						
					}
					//Verifica e3,c e e3,t ---------------------------------------------------------
					if (this.dist_a3 < System.Math.Max(this.dist_min_a3t, this.dist_min_a3c))
					{if (this.dist_opt_ver == 0 || this.dist_opt_ver == 1) {
						// End-distance checks run only when dist_opt_ver is 0 or 1. Spacing checks
						// run only when it is 0 or 3. Edge checks run whenever it is not 2.
						str = "distanza e1 dei connettori dal bordo < minimo : e1 = " + System.Math.Round(this.dist_a3, 1) + " < e1min = " + System.Math.Max(this.dist_min_a3t, this.dist_min_a3c);
						str = str + " mm";
						err = err + err_sep + str;
						this.dist_status = 0;
					}}
					if(this.dist_a4<System.Math.Max(this.dist_min_a4t,this.dist_min_a4c))
					{
						if (this.dist_opt_ver != 2)
						{
							str = "distanza e3 dei connettori dal bordo < minimo : e2 = " + System.Math.Round(this.dist_a4, 1) + " < e2min = " + System.Math.Max(this.dist_min_a4t, this.dist_min_a4c);
							str = str + " mm";							
							err = err + err_sep + str;
							this.dist_status = 0;
						}
					}
				}
				// viti Lpenetrazione lato punta
				double Lpu = this.L_penetrazione_gambo_liscio_viti_latopunta;
				// When no point-side penetration is given, the net length stands in for it in the
				// tests. The message still prints the stored penetration value.
				if (Lpu == 0) { Lpu = this.Lnetta; }
				// Axially loaded screws need at least 6·d of point-side penetration, and every
				// screw needs 4·d. An axially loaded screw below 4·d fails both checks and gets
				// two messages.
				if (tipo == 2 && vite_caricata_assialmente == 1 && Lpu < (6 * this.d))
				{
					str = "L penetr. lato punta < 6*d (viti caric.assialm.): Lpen = " + System.Math.Round(this.L_penetrazione_gambo_liscio_viti_latopunta, 1) + " < 6*d = " + System.Math.Round(6 * this.d, 1);
					str = str + " mm";
					err = err + err_sep + str + " \n";
					this.dist_status = 0;
					lisErr.Add(new string[] { oggverifica, str });
				}
				if (tipo == 2 && Lpu < (4 * this.d))
				{
					str = "L penetr. lato punta < 4*d : Lpen = " + System.Math.Round(this.L_penetrazione_gambo_liscio_viti_latopunta, 1) + " < 4*d = " + System.Math.Round(4 * this.d, 1);
					str = str + " mm";err = err + err_sep + str + " \n";
					this.dist_status = 0;
					lisErr.Add(new string[] { oggverifica, str });
				}
				// chiodi profondità minima
				if (this.tipo == 1 && this.chiodo_L_penetrazione < 12 * this.d && chiodo_tipo <2 && chiodo_L_penetrazione > 8 * this.d)
				{
					// Smooth nails penetrating between 8·d and 12·d only produce a note about the
					// reduced withdrawal strength; the status is unchanged. calcola_FaxRk applies
					// the matching factor.
					str = "8*d < profondità del chiodo < 12*d : la resistenza a estrazione verrà ridotta del fattore tpen/4d - 2 (8.3.7.2.2 CNR-DT-206 2018)";					
					lisErr.Add(new string[] { oggverifica, str });
				}
				// The condition reads as (nail with chiodo_tipo 2) or Anker nail. The note covers
				// penetration between 6·d and 8·d.
				if (this.tipo == 1 && chiodo_tipo == 2 || tipo==6)
				{
					if (chiodo_L_penetrazione < 8 * d && chiodo_L_penetrazione > 6 * d)
					{
						str = "6*d < Profondità del chiodo < 8*d : la resistenza a estrazione verrà ridotta del fattore tpen/2d - 3 (8.3.7.2.2 CNR-DT-206 2018)";						
						lisErr.Add(new string[] { oggverifica, str });
					}
				}
				//-----------------Foratura non circolare
				if (this.foratura.foratura_circolare_opt < 2)
				{
					// A staggered layout counts two rows for the rotated spacing check, so the
					// transverse pitch is doubled before it is compared with the along-grain
					// minimum.
					double double_nfileXfila = 1;
					if (foratura.sfalsamento_file != 0) { double_nfileXfila = 2; }//se c'è sfalsamento necessita di dist_min_a1 * 2
					// With "staffaAlu" in pg1_show, the minima are lowered to the actual pitches,
					// so the spacing checks of an aluminium bracket cannot fail. This changes
					// dist_min_a1/a2 permanently on the object. With rotation 1, the second
					// assignment reads the dist_min_a1 just written.
					if(pg1_show.Contains("staffaAlu") && dist_a1_a2_rot==0)
					{dist_min_a1 = System.Math.Min(dist_min_a1, dist_a1);dist_min_a2 = System.Math.Min(dist_min_a2, dist_a2);}//per la staffa in alluminio le distanze minime sono limitate ai passi a1 e a2
					if (pg1_show.Contains("staffaAlu") && dist_a1_a2_rot == 1)
					{ dist_min_a1 = System.Math.Min(dist_min_a2,double_nfileXfila * dist_a2);dist_min_a2 = System.Math.Min(dist_min_a1, dist_a1);}
					// A symmetric layout (simmetrica[0] > 0) has a gap between its two groups,
					// given in simmetrica[1]. It is checked as a longitudinal gap when rotation is
					// 0 and as a transverse gap when rotation is 1. The value -1 marks no gap.
					double dist_file_simm_trasv = -1; double dist_file_simm_long = -1;
					if (foratura.simmetrica[0] > 0 && dist_a1_a2_rot==0) { dist_file_simm_trasv = foratura.simmetrica[1];}
					if (foratura.simmetrica[0] > 0 && dist_a1_a2_rot == 1) { dist_file_simm_long = foratura.simmetrica[1]; }
					// dist_a1_a2_rot selects which pitch is compared with which minimum. 0
					// compares a1 with a1min and a2 with a2min. 1 compares a1 with a2min and a2
					// (doubled when staggered) with a1min. 2 compares a2 with a1min and a1 with
					// a2min.
					if(dist_a2<dist_min_a1 && foratura.numero_file_long>1){
						if(this.dist_opt_ver==0 || this.dist_opt_ver==3)
						{if (this.dist_a1_a2_rot == 2) { 
							str = "distanza longitudinale tra connettori < distanza minima: a1 = " + System.Math.Round(this.dist_a2, 1) + " < a1 min = " + System.Math.Round(this.dist_min_a1, 1);
							str = str + " mm";err = err + err_sep + str + " \n";this.dist_status = 0;lisErr.Add(new string[] { oggverifica, str });
						}
					}
					}
					// Each pitch check applies only when that direction has more than one
					// connector. A single row cannot violate the spacing along it.
					if (this.dist_a1 < this.dist_min_a1 && foratura.numero_file_trasv>1)
					{ 
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 3)
						{if (this.dist_a1_a2_rot == 0) { 
							str = "distanza longitudinale tra connettori < distanza minima: a1 = " + System.Math.Round(this.dist_a1, 1) + " < a1 min = " + System.Math.Round(this.dist_min_a1, 1);
							str = str + " mm";err = err + err_sep + str + " \n";this.dist_status = 0;lisErr.Add(new string[] { oggverifica, str });
						}
					}
					}
					// The group gap is checked against the same minimum as the pitch it replaces.
					// These blocks also require simmetrica[0] to be exactly 1.
					if (dist_file_simm_trasv > 0 && dist_file_simm_trasv < this.dist_min_a1 && foratura.numero_file_trasv > 1)
					{
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 3)
						{
							if (this.dist_a1_a2_rot == 0&& foratura.simmetrica[0]==1)
							{
								str = "distanza longitudinale tra gruppi di connettori < distanza minima: a1 = " + System.Math.Round(dist_file_simm_trasv, 1) + " < a1 min = " + System.Math.Round(this.dist_min_a1, 1);
								str = str + " mm"; err = err + err_sep + str + " \n"; this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
							}
						}
					}
					if (this.dist_a1 < this.dist_min_a2&& foratura.numero_file_trasv>1)
					{
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 3)
						{
							if (this.dist_a1_a2_rot == 2)
							{
								str = "distanza tra file di connettori < distanza minima: a2 = " + System.Math.Round(this.dist_a1, 1) + " < a2 min = " + System.Math.Round(this.dist_min_a2, 1);
								str = str + " mm"; err = err + err_sep + str + " \n"; this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
							}
						}
					}
					if (this.dist_a1 < this.dist_min_a2 && foratura.numero_file_trasv > 1)
					{
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 3)
						{if (this.dist_a1_a2_rot == 1)
						{
							str = "distanza longitudinale tra connettori < distanza minima: a1 = " + System.Math.Round(this.dist_a1, 1) + " < a1 min = " + System.Math.Round(this.dist_min_a2, 1);
							str = str + " mm";err = err + err_sep + str + " \n";this.dist_status = 0;lisErr.Add(new string[] { oggverifica, str });
						}
					}
					}
					if (dist_file_simm_trasv > 0 && dist_file_simm_trasv < this.dist_min_a2 && foratura.numero_file_trasv > 1)
					{
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 3)
						{
							if (this.dist_a1_a2_rot == 1&& foratura.simmetrica[0]==1)
							{
								str = "distanza longitudinale tra gruppo di connettori < distanza minima: a1 = " + System.Math.Round(dist_file_simm_trasv, 1) + " < a1 min = " + System.Math.Round(this.dist_min_a2, 1);
								str = str + " mm"; err = err + err_sep + str + " \n"; this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
							}
						}
					}
					// The normal transverse check (rotation 0). For X-pair screws the limit is
					// named a2,CG, and WT pairs get the "coppie" wording.
					if (dist_a2 < dist_min_a2 && foratura.numero_file_long > 1)
					{
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 3)
						{
							if (this.dist_a1_a2_rot == 0 )
							{
								str = "distanza trasversale tra file di connettori < distanza minima: a2 = ";
								// The wording changes only for double-thread screws (vite_gambo 2)
								// in X arrangement. The numbers compared stay the same.
								if(vite_disposizione_X==1 && vite_gambo==2){ str = "distanza tra coppie di connettori < distanza minima a2 = "; }
								nomedist = "a2";
								if (vite_disposizione_X == 1) { nomedist = "a2,CG"; }
								str = str + System.Math.Round(this.dist_a2, 1) + " < " + nomedist + " min = " + System.Math.Round(this.dist_min_a2, 1);
								str = str + " mm"; err = err + err_sep + str; this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
							}
						}
					}
					// Transverse gap between symmetric groups when rotation is 0, checked against
					// the transverse minimum.
					if (dist_file_simm_long>0 && foratura.simmetrica[0] == 1 && dist_file_simm_long < dist_min_a2 && foratura.numero_file_long > 1)
					{
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 3)
						{
							if (this.dist_a1_a2_rot == 0)
							{
								str = "distanza trasversale tra gruppi di file di connettori < distanza minima: a2 = ";
								if (vite_disposizione_X == 1 && vite_gambo == 2) { str = "distanza tra coppie di connettori < distanza minima a2 = "; }
								str = str + System.Math.Round(dist_file_simm_long, 1) + " < a2 min = " + System.Math.Round(this.dist_min_a2, 1);
								str = str + " mm"; err = err + err_sep + str; this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
							}
						}
					}
					// Rotated case: the transverse pitch, times 2 when staggered, must reach the
					// along-grain minimum. Example: a2=35 with staggering gives 70, which passes
					// against a1min=60.
					if (double_nfileXfila * dist_a2 < dist_min_a1 && foratura.numero_file_long > 1)
					{
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 3)
						{
							if (this.dist_a1_a2_rot == 1)
							{
								str = "distanza trasversale tra file di connettori < distanza minima: a2 = ";
								if (vite_disposizione_X == 1 && vite_gambo == 2) { str = "distanza tra coppie di connettori < distanza minima a2 = "; }
								str = str + System.Math.Round(double_nfileXfila*this.dist_a2, 1) + " < a2 min = " + System.Math.Round(this.dist_min_a1, 1);
								str = str + " mm"; err = err + err_sep + str; this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
							}
						}
					}
					if (dist_file_simm_long > 0 && foratura.simmetrica[0] == 1 && double_nfileXfila * dist_file_simm_long < dist_min_a1 && foratura.numero_file_long > 1)
					{
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 3)
						{
							if (this.dist_a1_a2_rot == 1)
							{
								str = "distanza trasversale tra file di connettori < distanza minima: a2 = ";
								if (vite_disposizione_X == 1 && vite_gambo == 2) { str = "distanza tra coppie di connettori < distanza minima a2 = "; }
								str = str + System.Math.Round(double_nfileXfila*dist_file_simm_long, 1) + " < a2 min = " + System.Math.Round(this.dist_min_a1, 1);
								str = str + " mm"; err = err + err_sep + str; this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
							}
						}
					}
					//Verifica e3,c e e3,t ---ESTREMITà TRAVE
					if (this.dist_a3 < this.dist_min_a3t || this.dist_a3 < this.dist_min_a3c)
					{
						// Option 0 requires the end distance to reach both a3t and a3c. For X-pair
						// screws the message names the limit a1,CG.
						if (this.dist_min_a3_opt == 0)
						{
							if (this.dist_opt_ver == 0 || this.dist_opt_ver == 1)
							{
								str = "distanza dei connettori dall'estremità della " + nomeTrave + " < distanza a3 = ";
								if (this.vite_disposizione_X == 0)
								{
									str = str + System.Math.Round(this.dist_a3, 1) + " < max(a3t, a3c) = " + System.Math.Round(System.Math.Max(this.dist_min_a3t, this.dist_min_a3c), 1);
									str = str + " mm (a3t = " + System.Math.Round(this.dist_min_a3t, 1) + " ; a3c = " + System.Math.Round(this.dist_min_a3c, 1) + ")";
								}
								else
								{
									str = str + System.Math.Round(this.dist_a3, 1) + " < a1,CG = " + System.Math.Round(System.Math.Max(this.dist_min_a3t, this.dist_min_a3c), 1);
								}
								err = err + err_sep + str; this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
							}
						}
					}
					// Option 1 checks only the loaded-end minimum a3c, matching dist_get_a3_min.
					if (this.dist_a3 < this.dist_min_a3c && this.dist_min_a3_opt == 1)
					{
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 1)
						{

							if (this.vite_disposizione_X == 1)
							{
								str = "distanza dei connettori dall'estremità della " + nomeTrave + " < distanza a1,CG = ";
								str = str + System.Math.Round(this.dist_a3, 1) + " < a1,CG,min = " + System.Math.Round(this.dist_min_a3c, 1);
							}
							else
							{
								str = "distanza dei connettori dall'estremità della " + nomeTrave + " < distanza a3 = ";
								str = str + System.Math.Round(this.dist_a3, 1) + " < a3,min = " + System.Math.Round(this.dist_min_a3c, 1);
							}
							str = str + " mm ";
							err = err + err_sep + str; this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
						}
					}
					//BORDO TRAVE
					if (this.dist_a4 < System.Math.Max(this.dist_min_a4t, this.dist_min_a4c) && this.dist_min_a4_opt == 0 && this.dist_opt_ver != 2)
					{
						// Option 0 requires the edge distance to reach max(a4t, a4c). Only option
						// 1 below relaxes it to a4c. X-pair screws are labelled with a2,CG.
						if (this.vite_disposizione_X == 0)
						{
							str = "distanza dei connettori dal bordo della "+nomeTrave+"  < MAX(a4t, a4c) distanza minima: a4 = " + System.Math.Round(this.dist_a4, 1) + " < a4min = " + System.Math.Max(this.dist_min_a4t, this.dist_min_a4c);
							str = str + " - (a4t = " + System.Math.Round(this.dist_min_a4t, 1) + " ; a4c = " + System.Math.Round(this.dist_min_a4c, 1) + ")";
						}
						else
						{
							str = "distanza dei connettori dal bordo della " + nomeTrave + "  < a2,CG = " + System.Math.Round(this.dist_a4, 1) + " < a2,CG,min = " + System.Math.Max(this.dist_min_a4t, this.dist_min_a4c);
						}
						str = str + " mm";err = err + err_sep + str; this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
					}
					if (this.dist_a4 < this.dist_min_a4c && this.dist_min_a4_opt == 1 && this.dist_opt_ver != 2)
					{
						if (this.vite_disposizione_X == 0)
						{
							str = "distanza dei connettori dal bordo della "+nomeTrave+"  < a4c distanza minima: a4 = " + System.Math.Round(this.dist_a4, 1) + " < a4c = " + System.Math.Round(this.dist_min_a4c, 1);
						}
						else
						{
							str = "distanza dei connettori dal bordo della " + nomeTrave + "  < a2,CG: a4 = " + System.Math.Round(this.dist_a4, 1) + " < a2,CG = " + System.Math.Round(this.dist_min_a4c, 1);
						}
						str = str + " mm";err = err + err_sep + str; this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
					}
					// A warning only: staggered layouts whose rows differ, with a row count that
					// func_is_dispari reports as 0, may place the fastener centroid off the member
					// axis. It is filed under "controlli" and leaves the status unchanged.
					if (clFunctionsGen.func_is_dispari(foratura.numero_file_long) == 0 && foratura.file_uguali == 0 && foratura.numero_file_long > 1 && this.foratura.sfalsamento_file > 0)
					{
						str = "Attenzione! Una disposizione di connettori non uguale su tutte le file può comportare un'eccentricità tra ";
						str = str+"il centro di taglio dei connettori e l'asse dell'asta connessa.";
						str = str + "\nTale eccentricità non viene tenuta in conto nel calcolo delle sollecitazioni";
						err = err + err_sep + str;
						lisErr.Add(new string[] { "controlli", str });
					}
				}
				//----------------Foratura circolare
				if (this.foratura.foratura_circolare_opt > 1)
				{
					// For ring layouts the required spacing is the smaller of the two general
					// minima, and the actual one is the smaller of the ring's a1_min/a2_min.
					// Example: minima 60 and 48 give a required 48; ring values 55 and 45 give an
					// actual 45, which fails.
					double a1_min = System.Math.Min(dist_min_a1, dist_min_a2);
					double a2_min = System.Math.Min(this.foratura.Foratura_circolare.a1_min, this.foratura.Foratura_circolare.a2_min);
					if (this.foratura.Foratura_circolare.Data_fori == null)
					{
						str = "Incongruenza dati corone circolari";
						err = err + err_sep + str + " \n"; this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
					}
					// The ring data null test only adds a message, and the ring a1_min/a2_min are
					// read above before it.
					if (a2_min < a1_min)
					{
						str = "distanza tra connettori < distanza minima: a = " + System.Math.Round(a2_min, 1) + " < a min = " + System.Math.Round(a1_min, 1);
						str = str + " mm";
						err = err + err_sep + str + " \n";
						this.dist_status = 0; lisErr.Add(new string[] { oggverifica, str });
					}
					// End and edge checks for ring layouts repeat the rules of the row layout,
					// without the X-pair wording.
					if (this.dist_a3 < this.dist_min_a3t || this.dist_a3 < this.dist_min_a3c)
					{
						if (this.dist_min_a3_opt == 0)
						{
							if (this.dist_opt_ver == 0 || this.dist_opt_ver == 1)
							{
								str = "distanza dei connettori dall'estremità della " + nomeTrave + " < distanza a3 = ";
								str = str + System.Math.Round(this.dist_a3, 1) + " < max(a3t, a3c) = " + System.Math.Round(System.Math.Max(this.dist_min_a3t, this.dist_min_a3c), 1);
								str = str + " mm (a3t = " + System.Math.Round(this.dist_min_a3t, 1) + " ; a3c = " + System.Math.Round(this.dist_min_a3c, 1) + ")";
								err = err + err_sep + str; this.dist_status = 0;  lisErr.Add(new string[] { oggverifica, str });
							}
						}
					}
					if (this.dist_a3 < this.dist_min_a3c && this.dist_min_a3_opt == 1)
					{
						if (this.dist_opt_ver == 0 || this.dist_opt_ver == 1)
						{
							str = "distanza dei connettori dall'estremità della " + nomeTrave + " < distanza a3 = ";
							str = str + System.Math.Round(this.dist_a3, 1) + " < a3c = " + System.Math.Round(this.dist_min_a3c, 1);
							str = str + " mm ";
							err = err + err_sep + str; this.dist_status = 0;  lisErr.Add(new string[] { oggverifica, str });
						}
					}
					//BORDO TRAVE
					if (this.dist_a4 < System.Math.Max(this.dist_min_a4t, this.dist_min_a4c) && this.dist_min_a4_opt == 0 && this.dist_opt_ver != 2)
					{
						str = "distanza dei connettori dal bordo della " + nomeTrave + "  < MAX(a4t, a4c) distanza minima: a4 = " + System.Math.Round(this.dist_a4, 1) + " < a4min = " + System.Math.Max(this.dist_min_a4t, this.dist_min_a4c);
						str = str + " - (a4t = " + System.Math.Round(this.dist_min_a4t, 1) + " ; a4c = " + System.Math.Round(this.dist_min_a4c, 1) + ")";
						str = str + " mm"; err = err + err_sep + str; this.dist_status = 0;  lisErr.Add(new string[] { oggverifica, str });
					}
					if (this.dist_a4 < this.dist_min_a4c && this.dist_min_a4_opt == 1 && this.dist_opt_ver != 2)
					{
						str = "distanza dei connettori dal bordo della " + nomeTrave + "  < a4c distanza minima: a4 = " + System.Math.Round(this.dist_a4, 1) + " < a4c = " + System.Math.Round(this.dist_min_a4c, 1);
						str = str + " mm"; err = err + err_sep + str; this.dist_status = 0;  lisErr.Add(new string[] { oggverifica, str });
					}
				}
				// Summary line: name, description, then the verdict and the accumulated failure
				// texts, closed by a separator line.
				str = this.nome;if (this.descrizione != "") { str = str + " - " + this.descrizione; } str = str + " : ";
				// Mode 2 marks the check as not performed and forces status -1, whatever the
				// checks above set.
				if (this.dist_opt_ver == 2){ this.dist_status = -1; str = str + " Non effettuata"; }
				else
				{
					if (this.dist_status == 0) { str = str + " NON VERIFICA"; }
					if (this.dist_status == 1) { str = str + " VERIFICA"; }
				}
				if (err != "") { str = str + err; }
				str = str + "\n----------------------------------------------";
				// Without a target unione, the list is returned here and the summary and detail
				// rows are not logged.
				if (unione == null) { return lisErr; }
				// The summary goes to the log with the marked flag true on failure and false on
				// success. With status -1 nothing is logged at this point.
				if (this.dist_status == 0) {unione.xml_add_msg_marked(str, funzione, msginfo, oggverifica,true);}
				if (this.dist_status == 1) {unione.xml_add_msg_marked(str, funzione, msginfo, oggverifica, false);}
				//Dettaglio lista: a1,a2
				funzione = "distanze_connettore";str = this.nome;if (this.descrizione != "") { str = str + " - " + this.descrizione; }
				msginfo = "distanze e interassi minimi " + str + " : ";oggverifica = "controlli";
				if (this.tipo_connessione == "AA")
				{
					// For "AA" connections the p1 row goes only to the log, not to the list. The
					// e1/e2 minima shown use min(c, t), the less strict value.
					str = "p1 / p1 min : " + System.Math.Round(this.dist_a1, 1) + " / " + this.dist_min_a1 + " mm "; str = str + "interasse connettori(longitudinale) / minimo"; unione.xml_add_msg(str, funzione, msginfo, oggverifica);
					str = "p2 / p2 min : " + System.Math.Round(this.dist_a2, 1) + " / " + this.dist_min_a2 + " mm "; str = str + "interasse connettori (trasversale) / minimo"; lisErr.Add(new string[] { "controlli", str }); unione.xml_add_msg(str, funzione, msginfo, oggverifica);
					str = "e1 / e1 min : " + System.Math.Round(this.dist_a3, 1) + " / " + System.Math.Min(this.dist_min_a3c, this.dist_min_a3t) + " mm "; str = str + "distanza dal bordo 1 : attuale / minima "; lisErr.Add(new string[] { "controlli", str }); unione.xml_add_msg(str, funzione, msginfo, oggverifica);
					str = "e2 / e2 min : " + System.Math.Round(this.dist_a4, 1) + " / " + System.Math.Min(this.dist_min_a4c, this.dist_min_a4t) + " mm "; str = str + "distanza dal bordo 2 : attuale / minima \n\n"; lisErr.Add(new string[] { "controlli", str });
				}
				else
				{
					str = "a1 / a1 min : " + System.Math.Round(this.dist_a1, 1) + " / " + this.dist_min_a1 + " mm ";str = str + "interasse connettori(longitudinale) / minimo";
					// With rotation 1 the longitudinal minimum shown is a2min, doubled when rows
					// are staggered and there is more than one longitudinal row. The a2 row shows
					// a1min, matching the rotated checks.
					if (this.dist_a1_a2_rot == 1) { str = this.dist_min_a2.ToString();if(this.foratura.sfalsamento_file!=0 && this.foratura.numero_file_long>1){str = (2*this.dist_min_a2).ToString();}
						str = "a1 / a1 min : " + System.Math.Round(this.dist_a1, 1) + " / " + str + " mm " ;
						str = str + "interasse connettori (longit.) / minimo (ortog. fibre)";
					}
					lisErr.Add(new string[] { "controlli", str }); unione.xml_add_msg(str, funzione, msginfo, oggverifica);
					str = "a2 / a2 min : " + System.Math.Round(this.dist_a2, 1) + " / " + this.dist_min_a2 + " mm ";str = str + "interasse connettori (trasversale) / minimo";
					if (this.dist_a1_a2_rot == 1) { str = this.dist_min_a1.ToString();
					str = "a2 / a2 min : " + System.Math.Round(this.dist_a2, 1) + " / " + str + " mm ";
						str = str + "interasse connettori (trasv.) / minimo (// fibre)";
					}
					lisErr.Add(new string[] { "controlli", str }); unione.xml_add_msg(str, funzione, msginfo, oggverifica);
					str = "a3 / a3c / a3t min : " + System.Math.Round(this.dist_a3, 1) + " / " + this.dist_min_a3c + " / "+ this.dist_min_a3t + " mm ";
					str = str + "distanza dall'estremità della trave in legno : attuale / minima estre. caricata / minima estrem. scarica";
					// For screws with a smooth shank, WT thread, X arrangement or axial loading,
					// the end row is relabelled a1,cg, the distance of the thread centroid from
					// the beam end.
					if(this.tipo==2){ if(this.vite_gambo==2 || this.vite_gambo==1||this.vite_disposizione_X==1 || this.vite_caricata_assialmente==1){
						str = "a1,cg / a1,cg,min : " + System.Math.Round(this.dist_a3, 1) + " / " + this.dist_min_a3c;
						if (this.dist_min_a3_opt == 1) { str = "a1,cg / a1,cg,c,min /  a1,cg,tmin: " + System.Math.Round(this.dist_a3, 1) + " / " + this.dist_min_a3c+" / "+this.dist_min_a3t; }
						str = str + " mm = distanza baric. filettatura dall'estremità della trave";
					}}
					if (this.dist_min_a3_opt == 1) { str = str + "    (opzione estremità: scarica)"; }
					lisErr.Add(new string[] { "controlli", str }); unione.xml_add_msg(str, funzione, msginfo, oggverifica);
					str = "a4 / a4c / a4t min : " + System.Math.Round(this.dist_a4, 1) + " / " + this.dist_min_a4c + " / " + this.dist_min_a4t + " mm ";
					str = str + "distanza dal bordo della trave in legno : attuale / minima per compressione / minima per trazione\n\n";
					// The edge row is relabelled a2,cg only for WT screws or axially loaded
					// screws. The "opzione bordo" note is added to whichever text was chosen.
					if (this.tipo == 2){ if(this.vite_gambo==2 || this.vite_caricata_assialmente == 1)
					{
							str = "a2,cg / a2,cg,min : " + System.Math.Round(this.dist_a4, 1) + " / " + this.dist_min_a4c+" mm = distanza baric. filettatura dal bordo della trave";
					}}
					if(this.dist_min_a4_opt==1 ){str = str + "    (opzione bordo: scarico)";}
				}
				// This last row is the e2 row for "AA" and the a4 row otherwise. In both cases it
				// is the first time that row is stored.
				lisErr.Add(new string[] {"controlli", str}); unione.xml_add_msg(str, funzione, msginfo, oggverifica);
				return lisErr;
		}
		/// <summary>
		/// Updates the element count when a positive one is given, recomputes steel strengths, and
		/// derives the connection resistances from FvRk. Mrk ends as FvRk·W2/dmax of foratura, and
		/// Vrk as FvRk·neff. Example: FvRk=5000, W2=40000, dmax=100 gives Mrk=2,000,000; neff=3.2
		/// gives Vrk=16000.
		/// </summary>
		public void calcola_caratteristiche_resistenza(ref clMaterialeLegno legno, int num_elementi,double neff)
		{
			if (num_elementi > 0) { this.numero_elementi = num_elementi; }
			this.calcola_fu_fy();
			this.Mrk = this.FvRk * this.foratura.W * neff / this.numero_elementi;

			this.Mrk = this.FvRk * this.foratura.W2 / (1 * this.foratura.dmax) ;
			this.Vrk = this.FvRk * neff;
		}
		/// <summary>
		/// Fills dist_min_a1..a4 for the current kind. alfa is the load-to-grain angle in degrees,
		/// rok the timber density, and acciaio_legno selects the steel-to-timber reduction for 1 or
		/// -1. Branches run in order, so a later matching branch overwrites an earlier one. All
		/// results are rounded to one decimal at the end.
		/// </summary>
		public void calcola_dist_min(double alfa, double rok, int acciaio_legno)
		{
			double cos_alfa = System.Math.Abs(System.Math.Cos(alfa * System.Math.PI / 180));
			double sin_alfa = System.Math.Abs(System.Math.Sin(alfa * System.Math.PI / 180));
			// Angles above 360, such as the sentinel 10000 passed by dist_calcola_status, set both
			// |cos| and |sin| to 1, giving the largest angle-dependent minima.
			if (alfa>360) { cos_alfa = 1;sin_alfa = 1;}
			// Negative density or connection type "AA"/"A-A" uses a fixed set based on d plus hole
			// clearance and returns at once, so none of the per-kind rules apply.
			if (rok<0 || this.tipo_connessione == "AA" || this.tipo_connessione == "A-A")
			{//Giunto a taglio legno_legno DM2018
                // The clearance is at least 1 mm, and at least 1.5 mm when d > 20. Example: d=12,
                // gioco 0 gives 13, so a1=28.6, a2=31.2 and every a3/a4 value 15.6.
                double gioco = System.Math.Max(1, this.foratura.gioco);
                if (this.d > 20) { gioco = System.Math.Max(1.5, this.foratura.gioco); }
                double d_plus_gioco = (this.d + gioco);
                this.dist_min_a1 = 2.2 * d_plus_gioco;this.dist_min_a2 = 2.4 * d_plus_gioco;this.dist_min_a3t = 1.2 * d_plus_gioco;
                this.dist_min_a3c = 1.2 * d_plus_gioco;this.dist_min_a4t = 1.2 * d_plus_gioco;this.dist_min_a4c = 1.2 * d_plus_gioco;
                return;
            }

			
			//-------------------------Bulloni---------------------------------------------------------
			if (this.tipo == 0 || this.tipo==4)
			{this.dist_min_a1 = (4 + System.Math.Abs(cos_alfa)) * this.d;this.dist_min_a2 = 4 * this.d;
				// Bolts and threaded bars: a1=(4+|cos|)·d, a2=4·d, a3t=max(7·d, 80). Example: d=12
				// at alfa 0 gives a1=60, a2=48, a3t=84, a4t=max(24, 36)=36 and a4c=36.
				this.dist_min_a3t = System.Math.Max(7 * this.d , 80);
				// Only the exact value 1000 takes this formula; since 1000 > 360 forced sin=1, it
				// yields 7·d. Other angles start at 4·d and use (1+6·sin)·d only between 90 and
				// 150 or between 210 and 270 degrees.
				if (alfa == 1000) { this.dist_min_a3c = System.Math.Max((1 + 6 * sin_alfa) * this.d, 4 * this.d); }
				else
				{this.dist_min_a3c = 4 * this.d;
					if(alfa>=90 && alfa<150) {this.dist_min_a3c=(1+6*sin_alfa)*this.d;}
					if(alfa>=150 && alfa<210) {this.dist_min_a3c=4*this.d;}
					if(alfa>=210 && alfa<=270) {this.dist_min_a3c=(1+6*sin_alfa)*this.d;}
				}
				this.dist_min_a4t = System.Math.Max((2 + 2 * sin_alfa) * this.d , 3*this.d);this.dist_min_a4c = 3 * this.d;
			}//Fine bulloni
			double k = 1;
			// Nails, Anker nails and screws that are either thinner than 6 mm or not axially
			// loaded use the nail rules. k stays 1, so the threshold is d < 6.
			if (this.tipo == 1 || (this.tipo == 2 && (k * this.d < 6 || this.vite_caricata_assialmente==0)) || this.tipo==6)
			{
				// Nails not predrilled in timber up to 500 kg/m³. Up to 420 with d=4 at alfa 0:
				// a1=40, a2=20, a3t=60, a3c=40, a4t=20, a4c=20. Denser timber raises the factors,
				// e.g. a1=(7+8·|cos|)·d.
				if (this.preforatura == 0 && rok<=500)
				{
					if(rok<=420)
					{
						if (this.d < 5) { this.dist_min_a1 = (5 + 5 * System.Math.Abs(cos_alfa)) * this.d;this.dist_min_a4t = (5 + 2 * sin_alfa) * this.d; }
						else { this.dist_min_a1 = (5 + 7 * System.Math.Abs(cos_alfa)) * this.d;this.dist_min_a4t = (5 + 5 * sin_alfa) * this.d; }
						this.dist_min_a2 = 5 * this.d;this.dist_min_a3t = (10 + 5 * cos_alfa) * this.d;this.dist_min_a3c = 10 * this.d;this.dist_min_a4c = 5 * this.d;
					}
					else
					{//rok >420 
						this.dist_min_a1 = (7 + 8 * System.Math.Abs(cos_alfa)) * this.d;this.dist_min_a2 = 7 * this.d;
						this.dist_min_a3t = (15 + 5 * cos_alfa) * this.d;this.dist_min_a3c = 15 * this.d;this.dist_min_a4c = 7 * this.d;
						if (this.d < 5) { this.dist_min_a4t = (7 + 2 * sin_alfa) * this.d; }
						else { this.dist_min_a4t = (7 + 5 * sin_alfa) * this.d; }
					}
				}
				else 
				{this.dist_min_a1 = (4 + 1 * System.Math.Abs(cos_alfa)) * this.d;
				this.dist_min_a2 = (3 + 1 * System.Math.Abs(sin_alfa)) * this.d;
				this.dist_min_a3c = 7 * this.d;
				this.dist_min_a3t = (7 + 5 * cos_alfa) * this.d;
				this.dist_min_a4c = 3 * this.d;
				if (this.d < 5) { this.dist_min_a4t = (3 + 2 * sin_alfa) * this.d; }
				else { this.dist_min_a4t = (3 + 4 * sin_alfa) * this.d; }
				}
				if (this.tipo==1 || this.tipo==2)
					{
					// Steel-to-timber nail and screw joints multiply both spacings by
					// dist_vite_piastra_rid (default 0.7), e.g. a1 40 becomes 28. Edge and end
					// minima are not reduced.
					if (acciaio_legno == 1 || acciaio_legno==-1) 
						{
						this.dist_min_a1 = this.dist_min_a1 * this.dist_vite_piastra_rid;
						this.dist_min_a2 = this.dist_min_a2 * this.dist_vite_piastra_rid;
					}
					}
			}
			// Screws of at least 6 mm, or axially loaded ones, replace the nail values with the
			// rules below, including the plate reduction at the end of this block.
			if (this.tipo == 2)
			{
				if (k * this.d >= 6||this.vite_caricata_assialmente==1)
				{//connessione con viti - interasse degli elementi
					if(this.vite_disposizione_X==1 && (this.vite_gambo == 2 || this.vite_gambo == 0)){
						// In X arrangement with full thread or WT thread, the spacings shrink with
						// the cross angle through 1 - angle/180, with a floor of 1.5·d. Example:
						// d=8, angle 45 gives max(12, 30)=30 for a1, a2 and dist_min_a2rid.
						double nmax_riduz_minxdist = (1 - (this.vite_X_angolo / 180));
						this.dist_min_a1 = System.Math.Round(System.Math.Max(1.5 * this.d,5*this.d* nmax_riduz_minxdist),0);
						this.dist_min_a2 = System.Math.Round(System.Math.Max(1.5 * this.d,5*this.d* nmax_riduz_minxdist),0);
						this.dist_min_a2rid = System.Math.Round(System.Math.Max(1.5 * this.d, 5 * this.d * nmax_riduz_minxdist));
						this.dist_min_a3t = System.Math.Round(8 * this.d, 1);
						// The end distance is 8·d by default. dist_a3d_X=5 lowers it to 5·d only
						// without predrilling, and 10 raises it to 10·d. Both end limits take the
						// same value, and both edge limits are 4·d.
						if (this.dist_a3d_X == 5 && this.preforatura==0) { this.dist_min_a3t = System.Math.Round(5 * this.d, 0); }
						if (this.dist_a3d_X == 10) { this.dist_min_a3t = System.Math.Round(10 * this.d, 0); }
						this.dist_min_a3c = this.dist_min_a3t;
						this.dist_min_a4t = System.Math.Round(4 * this.d, 0);
						this.dist_min_a4c = this.dist_min_a4t;
					}
					else
					{
						// Axially loaded screws, not in X arrangement: a1=7·d, a2=5·d, ends 10·d,
						// lowered to 5·d by dist_a3d_X=5 for full-thread or WT screws, edges 4·d.
						if (this.vite_caricata_assialmente == 1)
                        {this.dist_min_a1 = 7 * this.d;this.dist_min_a2 = 5 * this.d;
							this.dist_min_a3t = 10 * this.d;this.dist_min_a3c = 10 * this.d;
							if (this.vite_gambo == 0 || this.vite_gambo==2)
							{
								if (this.dist_a3d_X == 5) { this.dist_min_a3t = 5 * this.d;this.dist_min_a3c = 5 * this.d; }
							}
							if (this.vite_gambo == 0 || this.vite_gambo == 2)
							{
								if (this.dist_a3d_X == 10) { this.dist_min_a3t = 10 * this.d; this.dist_min_a3c = 10 * this.d; }
							}
							this.dist_min_a4t = 4 * this.d;this.dist_min_a4c = 4 * this.d;}
						else
						{this.dist_min_a1 = (3 + 2 * System.Math.Abs(cos_alfa)) * this.d;
						this.dist_min_a2 = 3 * this.d;
						this.dist_min_a3t = System.Math.Max(7 * this.d, 80);
						if (alfa == 1000 && this.dist_min_a3_opt==0) { this.dist_min_a3c = System.Math.Max(this.dist_min_a3t, 3*this.d); }
						else
						{this.dist_min_a3c =3*this.d;
							if(alfa>=90 && alfa<150) {this.dist_min_a3c=System.Math.Max(this.dist_min_a3t*sin_alfa,3*this.d);}
							if(alfa>=150 && alfa<210) {this.dist_min_a3c=3*this.d;}
							if(alfa>=210 && alfa<=270) {this.dist_min_a3c=System.Math.Max(this.dist_min_a3t*System.Math.Abs(sin_alfa),3*this.d);}
						}
							this.dist_min_a4t = System.Math.Max((2 + 2 * sin_alfa) * this.d , 3*this.d); this.dist_min_a4c = 3 * this.d;
						}
					}//chiusura calcolo dist_min
					if (this.tipo == 1 || this.tipo == 2)
					{
						if (acciaio_legno == 1 || acciaio_legno==-1)
						{
							this.dist_min_a1 = this.dist_min_a1 * this.dist_vite_piastra_rid;
							this.dist_min_a2 = this.dist_min_a2 * this.dist_vite_piastra_rid;
						}
					}
				}
			}
            // Dowels: a1=(3+2·|cos|)·d, a2=3·d, a3t=max(7·d, 80). Angles above 360 other than
            // 1000, such as 10000, set a3c to max(a3t, 3·d). d=16 then gives a3t=112 and a3c=112.
            if (this.tipo == 3)
            {
                this.dist_min_a1 = (3 + 2 * System.Math.Abs(cos_alfa)) * this.d;
                this.dist_min_a2 = 3 * this.d;
                this.dist_min_a3t = System.Math.Max(7 * this.d, 80);
                if (alfa > 360 && alfa != 1000){this.dist_min_a3c = System.Math.Max(this.dist_min_a3t, 3*this.d);}
                else
                {this.dist_min_a3c = 3*this.d;
                    if(alfa>=90 && alfa<150) {this.dist_min_a3c=System.Math.Max(this.dist_min_a3t*sin_alfa,3*this.d);}
                    if(alfa>=150 && alfa<210) {this.dist_min_a3c=3*this.d;}
                    if(alfa>=210 && alfa<=270) {this.dist_min_a3c=System.Math.Max(this.dist_min_a3t*System.Math.Abs(sin_alfa),3*this.d);}
                }
                dist_min_a4t = System.Math.Max((2 + 2 * sin_alfa) * this.d , 3*this.d); dist_min_a4c = 3 * this.d;
            }
            if (tipo == 5)//Barra incollata
            {
                // Glued rods parallel to the grain (angle 0): a1=a2=5·d, ends 2.5·d loaded and 4·d
                // unloaded, edges 2.5·d and 4·d.
                if (barra_incollata_alfa == 0)
                {dist_min_a1 = 5 * this.d;dist_min_a2 = dist_min_a1;dist_min_a3c = 2.5 * this.d;dist_min_a3t = 4 * this.d;dist_min_a4c = 2.5 * this.d;dist_min_a4t = 4 * this.d;}//vedi figure 8.6 e 8.7 DT2018.
				else
				{dist_min_a1 = 5 * this.d;dist_min_a2 = dist_min_a1;dist_min_a3c = 4 * this.d;dist_min_a3t = dist_min_a3c;dist_min_a4c = 2.5 * this.d;
					dist_min_a4t = dist_min_a4c;//vedi figure 8.6 e 8.7 DT2018.
					// For inclined glued rods the values from the line above are replaced, so the
					// minima end up equal to the dowel rules.
					this.dist_min_a1 = (3 + 2 * System.Math.Abs(cos_alfa)) * this.d;
					this.dist_min_a2 = 3 * this.d;
					this.dist_min_a3t = System.Math.Max(7 * this.d, 80);
					if (alfa > 360 && alfa != 1000) { this.dist_min_a3c = System.Math.Max(this.dist_min_a3t, 3 * this.d); }
					else
					{
						this.dist_min_a3c = 3 * this.d;
						if (alfa >= 90 && alfa < 150) { this.dist_min_a3c = System.Math.Max(this.dist_min_a3t * sin_alfa, 3 * this.d); }
						if (alfa >= 150 && alfa < 210) { this.dist_min_a3c = 3 * this.d; }
						if (alfa >= 210 && alfa <= 270) { this.dist_min_a3c = System.Math.Max(this.dist_min_a3t * System.Math.Abs(sin_alfa), 3 * this.d); }
					}
					this.dist_min_a4t = System.Math.Max((2 + 2 * sin_alfa) * this.d, 3 * this.d); this.dist_min_a4c = 3 * this.d;
				}//barra incollata
			}
			// One-decimal rounding gives stable values to print and compare, e.g.
			// (4+0.7071)·12=56.485 is stored as 56.5.
			dist_min_a1 = System.Math.Round(dist_min_a1, 1);dist_min_a2 = System.Math.Round(dist_min_a2, 1);
			dist_min_a3t = System.Math.Round(dist_min_a3t, 1);dist_min_a3c = System.Math.Round(dist_min_a3c, 1);
			dist_min_a4t = System.Math.Round(dist_min_a4t, 1);dist_min_a4c = System.Math.Round(dist_min_a4c, 1);
		}
		/// <summary>
		/// Copies the current spacings into the hole layout as its transverse and longitudinal
		/// pitches and resets the transverse side distance to 0.
		/// </summary>
		public void calcola_foratura() 
		{ this.foratura.passo_trasv = this.dist_a2;
			this.foratura.passo_long = this.dist_a1; 
			this.foratura.dist_lato_trasv = 0;
		}
		/// <summary>
		/// Ultimate-limit-state slip modulus: an explicit value when non-zero, otherwise 2/3 of km.
		/// Example: km=3000 gives 2000.
		/// </summary>
		public double km_SLU/*Coefficiente di rigidezza agli SLU*/
		{
			get { if(_km_SLU==0) {int Kmod = 2; return Kmod*km/3;}else {return this._km_SLU;}}
			set{ this._km_SLU = value; }
		}
		/// <summary>
		/// Instantaneous slip modulus from the mean density rom of the first member, or from the
		/// geometric mean with rok2 when that is positive. Bolts, threaded bars, dowels, screws and
		/// predrilled nails use ρ^1.5·d/23. Example: ρ=420, d=12 gives about 4490.8. The result is
		/// also cached in _kser, and a null timber gives 0.
		/// </summary>
		public double Kser(clMaterialeLegno legno1, double rok2)/*Restituisce il kser: rigidezza istantanea a taglio in funzione della massa volumica del legno e del tipo di connettore*/
		{
			if ( legno1 == null) { return 0; }
			double legno_rok = legno1.rom;//rom è la massa volumica media del materiale
			double raggio_medio_fibre_alfa = legno_rok;
			if (rok2>0) { raggio_medio_fibre_alfa = System.Math.Sqrt(legno_rok * rok2); }//se fornito il valore del secondo elemento si usa la media geometrica
			double kser = 0;
			if (this.tipo == 0  || this.tipo == 4)
			{kser = System.Math.Pow(raggio_medio_fibre_alfa, 1.5) * this.d / 23;}
			// && binds tighter than ||, so this reads (calibrated bolt) or (predrilled nail) or
			// screw or dowel. It gives the same formula as the line above.
			if(this.tipo==0 && this.bullone_calibrato==1 || this.tipo==1 && this.preforatura==1 || this.tipo==2  || this.tipo==3)
			{kser = System.Math.Pow(raggio_medio_fibre_alfa, 1.5) * this.d / 23;}
			// Nails not predrilled and Anker nails use ρ^1.5·d^0.8/30. Example: ρ=420, d=4 gives
			// 8607.4·3.031/30≈869.7.
			if (this.tipo == 1 && preforatura == 0 || tipo == 6) { kser = System.Math.Pow(raggio_medio_fibre_alfa, 1.5) * System.Math.Pow(d, 0.8) / 30; }//chiodo infisso
			// Glued rods end with 0.01·ρ^1.5·d, whatever their angle.
			if (this.tipo == 5)
            {kser = 0.05 * System.Math.Pow(raggio_medio_fibre_alfa, 1.5) * this.d;
				kser = 0.01 * System.Math.Pow(raggio_medio_fibre_alfa, 1.5) * this.d;
			if(this.barra_incollata_alfa==0){kser = 0.01 * System.Math.Pow(raggio_medio_fibre_alfa, 1.5) * this.d;}}
			this._kser = kser;
			return kser;
		}
		/// <summary>
		/// Design lateral value FvRk·cw. It is limited by the plate bearing value when that value
		/// is non-negative; the default -1 means no limit.
		/// </summary>
		public double FvRd(double cw)
		{
			double fv = this.FvRk * cw;
			if (this.FvRk_rifollam_piastra >= 0) { fv = System.Math.Min(fv, this.FvRk_rifollam_piastra); }
            return fv;
		}
		/// <summary>
		/// Largest resultant force on a single fastener, by the vector method. The shear components
		/// Vsx/Vsy in kN are shared among the effective counts nef_x/nef_y. The moment Msd in kNm
		/// is spread in proportion to each hole's distance from the centroid PGv, perpendicular to
		/// the radius rotated by Rot_fori. Forces are returned in N.
		/// </summary>
		public double Vsd_max( double Vsx_kN, double Vsy_kN, double Msd_kNm,double Rot_fori,ref AxVDPro VD,int inverti_xy,double nefx,double nefy)//Verifica connessioni con metodo vettoriale
		{
			double a, b; double FTsd = 0;//Max sollecitazione tra i connettori
			// dmax is computed once, through the drawing object VD, when it is still zero and
			// there are several holes.
			if (this.foratura.dmax == 0 && foratura.Fori.Count>1) { this.foratura.calcola_fori_dmax_alfamax(ref this.foratura.Fori, ref VD); }
			double nef=0;double dist_max = foratura.dmax;
			nef = this.nef();
			if(nef==0){nef = this.nef();}
			if(this.tipo==5 && nefx==0 && nefy == 0){nefx=nef;nefy=nef;}
			double nef_x=nefx; double nef_y=nefy;
			// inverti_xy selects the effective counts when both incoming ones are not positive. -1
			// uses the plain element count. 1 uses nef_opt along y only. -2 and -3 use nef_opt on
			// both axes with the row/column roles swapped. 0 reduces along x only. An nef_opt
			// result of 1 falls back to numero_elementi.
			if (inverti_xy == -1 && nef_x <= 0 && nef_y <= 0) { nef = this.numero_elementi; nef_x = nef; nef_y = nef; }//nefx e nefy nulli: viene forzato il numero di elementi
			if (inverti_xy == 1 && nef_x <= 0 && nef_y <= 0) { nef_y = this.nef_opt(foratura.numero_file_long,foratura.numero_file_trasv); nef_x = this.numero_elementi; if (nef_y == 1) { nef_y = this.numero_elementi; } }
			if (inverti_xy == -2 && nef_x <= 0 && nef_y <= 0) { nef_y = this.nef_opt(foratura.numero_file_trasv, foratura.numero_file_long); nef_x = this.nef_opt(foratura.numero_file_long, foratura.numero_file_trasv); if (nef_x == 1) { nef_x = this.numero_elementi; } if (nef_y == 1) { nef_y = this.numero_elementi; } }
			if (inverti_xy == -3 && nef_x <= 0 && nef_y <= 0) { nef_x = this.nef_opt(foratura.numero_file_trasv, foratura.numero_file_long); nef_y = this.nef_opt(foratura.numero_file_long, foratura.numero_file_trasv); if (nef_x == 1) { nef_x = this.numero_elementi; } if (nef_y == 1) { nef_y = this.numero_elementi; } }
			if (inverti_xy == 0 && nef_x == 0 && nef_y == 0) { nef_x = this.nef_opt(foratura.numero_file_long, foratura.numero_file_trasv); if(nef_x==1) { nef_x = this.numero_elementi;}  nef_y = this.numero_elementi;}
			// Any direction still without a positive count gets nef_opt with longitudinal rows for
			// x and transverse rows for y. Ring layouts then override both with the plain element
			// count.
			if (nef_x<= 0) { nef_x = this.nef_opt(foratura.numero_file_long, foratura.numero_file_trasv); }
			if (nef_y <= 0) { nef_y = this.nef_opt(foratura.numero_file_trasv, foratura.numero_file_long); }
			if (this.foratura.foratura_circolare_opt > 1)
			{nef = this.numero_elementi;nef_x = nef;nef_y = nef;}//Nel caso di foratura a corone circolari
			double KiniziLegno = 1;
			// kNm·1e6 gives Nmm, so this is the moment force at the farthest hole. Example: Msd=2,
			// dmax=100, W2=50000 gives 2e6·100/50000=4000 N.
			double Fx_princ1 = KiniziLegno * Msd_kNm * 1000000 * dist_max / this.foratura.W2;
			double Fx1 = Vsx_kN*1000/nef_x;double Fy1 = Vsy_kN*1000/nef_y;
			// A single hole carries only the two shear shares, so the result is their vector sum,
			// e.g. 3000 and 4000 N give 5000 N.
			if (this.foratura.Fori.Count == 1) { return System.Math.Sqrt(Fx1 * Fx1 + Fy1 * Fy1); }
			double alfa_i = 0;double[] A = new double[] {this.foratura.PGv[0],this.foratura.PGv[1]};  double Fx_princ = 0; double FTsd_local = 0;
			if(this.foratura.Fori.Count==1){dist_max = 1;}
			foreach (clForo f in this.foratura.Fori)
			{
				double[] B = new double[] {f.Pin[0],f.Pin[1]};
				FTsd_local = clFunctionsGen.geomDistance(B, A);
				alfa_i = clFunctionsGen.geomAngle(A, B);
				alfa_i = alfa_i + Rot_fori;
				Fx_princ = Fx_princ1 * FTsd_local / dist_max;
				// The moment force at distance r is 4000·r/dmax. It acts along (sin α, -cos α),
				// perpendicular to the radius, and is added to the shear shares. The largest
				// resultant over all holes is kept.
				a = Fx_princ * System.Math.Sin(alfa_i) + Fx1;b = -Fx_princ * System.Math.Cos(alfa_i) + Fy1;a = System.Math.Sqrt(a * a + b * b);
				if (FTsd < a) { FTsd = a; }
			}			
			return FTsd;
		}
		/// <summary>
		/// Sets fuk, fy and the characteristic and design stresses fkN, fkv, fdN and fdv from tipo
		/// and classe. A class name "a.b" gives fuk=a·100 and fy=b·fuk/10. Shear stresses are the
		/// axial value divided by √2. Diameters 0 or below are first reset to 10 (bolts, screws,
		/// threaded bars) or 6 (other kinds).
		/// </summary>
		public void calcola_fu_fy()
        {
			string[] parole;
			double num1 = 0;double num2 = 0;double gamma = 0;
			if (tipo == 0 || tipo == 2 || tipo==4)
			{
				if (d <= 0) { d = 10; }
				// An index past the table is clamped to the last entry, "esplicito", so the
				// explicit branch is used and fuk/fy keep their stored values.
				if (classe >= classi_bulloni.Length) { classe = classi_bulloni.Length - 1; }
				if (classi_bulloni[classe].ToLower()!="esplicito")
                {
					if (classe >= classi_bulloni.Length) { classe = classe - 4; }
					try
					{
						this.classe_str= classi_bulloni[classe];
						parole = classi_bulloni[classe].Split('.'); num1 = 0; num2 = 0;
						try { num1 = clFunctionsGen.func_converti_string_to_db(parole[0]); num2 = clFunctionsGen.func_converti_string_to_db(parole[1]);}
						catch { }
						// Example "8.8": fuk=800, fy=640. The ratio is capped at 7 for fkN when it
						// exceeds 7 and the first number is at least 8, so fkN=560 and fkv≈396.
						// For "4.6": fuk=400, fy=240, fkN=240, fkv≈169.7.
						this.fuk = num1 * 100;this.fy = num2 * this.fuk / 10;
						if (num2 > 7 && num1 >= 8) { num2 = 7; }//Controllo per impedire che la tensione di snervamento scenda al di sotto del 80% della tensione ultima
						this.fkN = num1 * 100 * System.Math.Min(7, num2) / 10;this.fkv = this.fkN / System.Math.Sqrt(2);
						this.fdN = this.fkN;this.fdv = this.fkv;						
					}
					catch (System.Exception err) {}
				}//classe commerciale
				else
                {
					// An explicit class keeps the entered fuk and uses it as fkN. classe_str
					// "esplicita" makes designazione_full print the fy/fu pair.
					this.classe_str = "esplicita";
					this.fkN = this.fuk; this.fkv = this.fkN / System.Math.Sqrt(2); this.fdN = this.fkN; this.fdv = this.fkv;
				}//classe esplicita
			}           
			else
			{
				if (d <= 0) { d = 6; }
				// Anker nails derive fuk from the tensile capacity Ftensk, which
				// chiodo_Anker_imposta presets when missing. Example: d=4, Ftensk=6900 gives
				// round(6900/(0.6·12.566))=915, fy=732. classe 10 is the "esplicito" entry, so
				// fkN=fuk below.
				if(this.tipo==6)
                {
					this.classe_str = "";
					if (this.Ftensk <= 0) { this.chiodo_Anker_imposta(); }
					gamma = System.Math.PI*d * d / 4;
					this.fuk = System.Math.Round(Ftensk / (0.6 * gamma),0);
					this.fy = 0.8 * this.fuk;this.classe = 10;
				}
				// Structural steels S235/S275/S355 (classe 0-2) read fy and fu from fyfu. Classes
				// from 3 up map to bolt grades through classi_bulloni[classe-3]; for example
				// classe 8 is "8.8".
				if (classe<3 &&classi_acciaio[classe].ToLower() != "esplicito")//Specificata la classe con una tra quelle commerciali
				{
					this.classe_str = classi_acciaio[classe];
					this.fuk = fyfu[classe, 1];
					this.fy = fyfu[classe, 0];
				}
				if(classe>=3 &&classi_acciaio[classe].ToLower() != "esplicito")
				{
					try
					{
						this.classe_str = classi_bulloni[classe-3];
						parole = classi_bulloni[classe-3].Split('.');num1 = 0;num2 = 0;
						try{ num1 = clFunctionsGen.func_converti_string_to_db(parole[0]); num2 = clFunctionsGen.func_converti_string_to_db(parole[1]);}
						catch { }
						this.fuk = num1 * 100;this.fy = num2 * this.fuk / 10;
						if (num2 > 7 && num1 >= 8) { num2 = 7; }//Controllo per impedire che la tensione di snervamento scenda al di sotto del 80% della tensione ultima
						this.fkN = num1 * 100 * System.Math.Min(7, num2) / 10;this.fkv = this.fkN / System.Math.Sqrt(2);
						this.fdN = this.fkN;this.fdv = this.fkv;
					}
					catch (System.Exception err) { MessageBox.Show("Errore in fase di calcolo delle caratteristiche di resistenza dell'acciaio:" +"\n"+ err.Message); }
				}//CLASSE COMMERCIALE BULLONI				
				// Structural steel and explicit classes take fkN=fuk. This runs after the table
				// lookup, so for classe < 3 fkN is fu from fyfu.
				if (classe < 3 || classi_acciaio[classe].ToLower() == "esplicito")
				{
					this.fkN = this.fuk;
					this.fkv = this.fkN / System.Math.Sqrt(2);
					this.fdN = this.fkN;
					this.fdv = this.fkv;
				}
			}
			// gammaM2 is 1 here, so the design stresses end equal to the characteristic ones.
			double gammaM2 = 1;if (gammaM2 > 1) { gammaM2 = this.FC; }
			this.fdN = this.fdN / gammaM2;this.fdv = this.fdv / gammaM2;
		}
		/// <summary>
		/// Makes sure the parameter list holds entries tagged kser, rid_gap and kslu, creating the
		/// missing ones with a fresh number. It then resets their titles, units and descriptions.
		/// rid_gap and kslu get the value "0" on every call, while the kser value is left as found.
		/// </summary>
		public void imposta_parametri_solaio_legno_ca(int opt )
		{
			string gruppo_parametri = "Parametri connettore";
			clParametro p = clFunctionsGen.func_Find_parametro("Kser", ref this.Parametri);
			if (p == null) { p = new clParametro(); p.num = clFunctionsGen.get_num_new_parametro(ref this.Parametri); this.Parametri.Add(p); p.tag = "kser"; }
			p.titolo = "kser";p.UM = "N/mm";
			p.categoria = gruppo_parametri;p.descrizione = "modulo di scorrimento istantaneo = rigidezza della connessione";
			p = clFunctionsGen.func_Find_parametro("rid_gap", ref this.Parametri);
			if (p == null) { p = new clParametro(); p.num = clFunctionsGen.get_num_new_parametro(ref this.Parametri); this.Parametri.Add(p); p.tag = "rid_gap"; }
			p.titolo = "rid. gap";p.UM = "%";p.value = "0";
			p.categoria = gruppo_parametri;p.descrizione = "percentuale di riduzione della rigidezza per presenza di gap (es. assito), in generale assunta = 30%";
			p = clFunctionsGen.func_Find_parametro("kslu", ref this.Parametri);
			if (p == null) { p = new clParametro(); p.num = clFunctionsGen.get_num_new_parametro(ref this.Parametri); this.Parametri.Add(p); p.tag = "kslu"; }
			p.titolo = "Kslu";p.UM = "N/mm";p.value = "0";
			p.categoria = gruppo_parametri;p.descrizione = "rigidezza della connessione agli SLU.\n0=calcolato automaticamente = 2/3 * kser";
        }
		/// <summary>
		/// Catalogue lengths for Anker nails of diameter 4 or 6. Any other diameter gives a
		/// one-element array holding 0.
		/// </summary>
		public double[] chiodo_Anker_lunghezze(double dd=0)
        {
			if (dd == 0) { dd = this.d; }
			double[] rest = new double[1];
			if (this.d==4) { rest = new double[] { 40, 50, 60, 75, 100 }; }
			if (this.d == 6) { rest = new double[] { 60, 80, 100 }; }
			return rest;
        }
		/// <summary>
		/// Returns the catalogue length at index ix, or 0 when the index is outside the array.
		/// </summary>
		public double chiodo_Anker_lunghezza(int ix, double dd = 0)
		{
			if (dd == 0) { dd = this.d; }
			double[] rest = chiodo_Anker_lunghezze(dd);
			if (rest == null) { return 0;}
			if (rest.Length <= ix || ix<0) {return 0; }
			return rest[ix];
		}
		/// <summary>
		/// Adds one nut projection of 0.85·d to L for bolts and threaded bars, e.g. 10.2 for d=12,
		/// and copies L to Lsec when opt_Lsec is 1. It returns the amount added; other kinds add 0.
		/// </summary>
		public double L_incrementa_x_dado(int opt_Lsec = 0)
		{
			double L_incremento = 0;
			if(this.tipo==0){L_incremento = L_incremento + 0.85 * d;}
			if(this.tipo == 4){L_incremento = L_incremento + 0.85*d;}
			this.L = this.L+L_incremento;
			if (opt_Lsec == 1){ this.Lsec = this.L;}
			return L_incremento;
		}
		/// <summary>
		/// Sets the total length from the net clamp length. Kinds other than bolts and threaded
		/// bars return 0 and leave L unchanged. The returned extra length counts two washers (when
		/// includi_rondella is 1 and a washer exists) plus one nut, or two nuts for threaded bars.
		/// </summary>
		public double L_bull_barra_da_Lnetta(int opt_Lsec = 0, int includi_rondella = 1)
        {
			double barradL = this.barra_filettata_dL();//ingombro dado + spessore rondella
			if (this.tipo == 4) { barradL = barradL + barradL; }//barra filettata con doppio dado
			if(this.tipo!=0 && this.tipo!=4){return 0;}
			barradL = 2*includi_rondella*this.rondella.esiste * this.rondella.H;
			barradL = barradL + this.dL_dado();
			if (this.tipo == 4) { barradL = barradL + this.dL_dado(); }//barra filettata con doppio dado
			this.L = this.Lnetta + barradL;
			// The total is rounded up to the next 10 mm. Example: bolt d=12, washer H=3,
			// Lnetta=100 gives 6+10.2=16.2 and L=120; the method returns 16.2.
			this.L = System.Math.Ceiling(this.L / 10) * 10;
			return barradL;
        }
		/// <summary>
		/// Snaps L to a catalogue length for the current diameter. A non-positive L takes the first
		/// length, and a too-long one takes the last. A length between two entries drops to the
		/// lower one; for d=4, L=70 becomes 60. A length below the first entry, e.g. 30, becomes
		/// 40.
		/// </summary>
		public void chiodo_Anker_check_L()
		{
			double[] lengths = this.chiodo_Anker_lunghezze(this.d);
			if (this.L <= 0) { this.L = lengths[0]; return; }
			if (this.L > lengths[lengths.Length-1]) { this.L = lengths[lengths.Length-1]; return; }
			double ultimo = 0;
			for(int i=0;i<lengths.Length;++i)
            {
				if (lengths[i] == this.L) { return; }
				// ultimo keeps the lower neighbour of the bracket that contains L. If no bracket
				// matched, the first length is used.
				if (i > 0 && lengths[i] > this.L && lengths[i - 1] < this.L) { ultimo = lengths[i - 1]; }
			}
			if (ultimo == 0) { ultimo = lengths[0];}
			this.L = ultimo;
		}
		/// <summary>
		/// Presets Anker nail data for d=4 or d=6, forcing any other diameter to 4. It sets
		/// Myk_espl, faxk and fax_espl, Ftensk and head diameter dh. It also sets the penetration
		/// from L minus 10, 15 or 20 depending on length. Myk and calcola_fu_fy call it, so those
		/// reads can change d and chiodo_L_penetrazione.
		/// </summary>
		public void chiodo_Anker_imposta()
		{
			if (this.d != 4 && this.d != 6) { this.d = 4; }//diametro consentito 4 o 6mm
			if (this.d == 4)
			{
				// For d=4 the penetration deduction grows with length: L=50 gives 40, L=75 gives
				// 60, L=100 gives 80.
				this.Myk_espl = 6500;this.faxk = 7.5;this.chiodo_L_penetrazione = this.L - 10;
				if (this.L > 60) { this.chiodo_L_penetrazione = this.L - 15; }
				if (this.L > 75) { this.chiodo_L_penetrazione = this.L - 20; }
				this.Ftensk = 6900;this.dh = 8;
				this.fax_espl = this.faxk;
			}
			else if (this.d == 6)
			{
				this.Myk_espl = 19000;this.faxk = 7.5;this.chiodo_L_penetrazione = this.L - 10;
				if (this.L > 80) { this.chiodo_L_penetrazione = this.L - 20; }
				this.Ftensk = 11400;this.dh = 12;
				this.fax_espl = this.faxk;
			}else
            {
				this.fax_espl = 0;
				this.faxk = 0;this.Ftensk = 0;
				this.Myk_espl = 0;
			}
		}
		/// <summary>
		/// Presets the data of a special 5 mm screw (yield moment, withdrawal and head strengths,
		/// tensile capacity, head diameter, penetration). Any other diameter clears the explicit
		/// withdrawal, tensile and moment values to 0.
		/// </summary>
		public void vite_speciale_imposta()
		{
			if (this.d == 5)
			{
				this.Myk_espl = 5417.2;this.faxk = 11.7;this.chiodo_L_penetrazione = this.L - 10;
				if (this.L > 60) { this.chiodo_L_penetrazione = this.L - 15; }
				if (this.L > 75) { this.chiodo_L_penetrazione = this.L - 20; }
				this.Ftensk = 7900;this.fheadk = 10.5;this.dh = 7.8;
				this.fax_espl = this.faxk;
			}
			else 
            {
				this.fax_espl = 0;
				this.faxk = 0; this.Ftensk = 0;
				this.Myk_espl = 0;
			}
		}
		/// <summary>
		/// Characteristic yield moment. A positive Myk_espl always wins. Otherwise the value
		/// depends on tipo, using fuk, so calcola_fu_fy must have run first. The setter does
		/// nothing, so assignments are discarded.
		/// </summary>
		public double Myk //Momento di snervamento caratteristico; se definito restituisce Myk_espl
        {
			get
			{
				if (this.Myk_espl > 0) { return this.Myk_espl; }
				double Myk = 0;
				switch (this.tipo)
				{
					// Bolts, threaded and glued bars and dowels end with 0.30·fuk·d^2.6. Example:
					// fuk=800, d=12 gives 12^2.6≈639.5, so Myk≈153,500 Nmm.
					case 0:/*BULLONE*/Myk = 0.8 * this.fuk * System.Math.Pow(this.d, 3) / 6;Myk = 0.30 * this.fuk * System.Math.Pow(this.d, 2.6);break;
					case 4:/*barra con estremità filettate*/	Myk = 0.8 * this.fuk * System.Math.Pow(this.d, 3) / 6;Myk = 0.30 * this.fuk * System.Math.Pow(this.d, 2.6);break;
					case 5:/*barra incollata*/	Myk = 0.8 * this.fuk * System.Math.Pow(this.d, 3) / 6; Myk = 0.30 * this.fuk * System.Math.Pow(this.d, 2.6); break;
					// Nails with chiodo_tipo 0 end at 0.30·fuk·d^2.6 and type 1 at 0.45·fuk·d^2.6.
					// Type 2 keeps 0 unless Myk_espl is set.
					case 1:/*CHIODO*/	if (this.chiodo_tipo==0){Myk = 180 * System.Math.Pow(this.d, 2.6);Myk = 0.30 * this.fuk * System.Math.Pow(this.d, 2.6);}
										if (this.chiodo_tipo==1) {Myk = 270 * System.Math.Pow(this.d, 2.6);Myk = 0.45 * this.fuk * System.Math.Pow(this.d, 2.6);}
									break;
					// Screws use the effective diameter from def() in the same formula, e.g. d=8
					// with def 6.6.
					case 2:/*VITE*/Myk = 0.30 * this.fuk * System.Math.Pow(this.def(), 2.6);break;
					case 3:/*SPINOTTO/PIOLO*/Myk = 0.8 * this.fuk * System.Math.Pow(this.d, 3) / 6;Myk = 0.30 * this.fuk * System.Math.Pow(this.d, 2.6); break;
					// Anker nails reload their preset, which may reset d to 4, and return the
					// tabulated moment. Because Myk_espl is then positive, later reads return it
					// from the first line.
					case 6:/*chiodo Anker*/ this.chiodo_Anker_imposta();Myk = this.Myk_espl;break;
					default:/*EMPTY*/Myk = 0;break;
				}
				return Myk;
			}
			set { }//Non attiva la funzione set
		}
		/// <summary>
		/// Design shear resistance of one fastener: 0.6·fuk·π·def²/4/gammaMb. Example: screw
		/// def=6.6, fuk=800 gives 0.6·800·34.21/1.25≈13,137 N. Bolts and threaded bars use the
		/// resisting area instead.
		/// </summary>
		public double Vrdb//Resistenza di calcolo a taglio del connettore
        {
			get
			{
				double def = this.def();
				def = System.Math.PI * def * def / 4;def = 0.6 * this.fuk * def / this.gammaMb;
				if(this.tipo==0 || this.tipo==4)
				{
					// Bolt grades 6.8 and 10.9 (fuk 600 and 1000) use the 0.5 factor on the
					// resisting area; the other grades use 0.6.
					if (this.fuk == 600 || this.fuk == 1000) { def = 0.5 * this.fuk * Ares()/ this.gammaMb; }
					else {def = 0.6 * this.fuk * Ares() / this.gammaMb;}
				}
				// A given tensile capacity Ftensk replaces the formula with Ftensk/gammaMb, for
				// example for Anker nails.
				if (this.Ftensk > 0) { def = this.Ftensk / this.gammaMb; }
				return def;
			}
			set { }//Non attiva la funzione set
		}
		/// <summary>
		/// Polar second moment of a solid circular section, π·(k·d/2)^4/4. The diameter is reduced
		/// by k=0.7 for screws and 0.9 for threaded and glued bars. Example: screw d=10 gives
		/// π·3.5^4/4≈117.9.
		/// </summary>
		public double J
        {
			get
			{
				double fattoreJ = 1;
				if (this.tipo == 2) { fattoreJ = 0.7; }
				if (this.tipo == 4 || this.tipo == 5) { fattoreJ = 0.9; }
				return (System.Math.PI) * System.Math.Pow(this.d* fattoreJ / 2, 4) / 4;//Connettore considerato cilindrico
			}
			set { }
		}
		/// <summary>
		/// Plastic axial resistance π·(k·d)²·fy/4, with the same diameter factors as J. Example:
		/// screw d=10, fy=640 gives π·49·640/4≈24,630 N.
		/// </summary>
		public double Nplk
		{
			get
			{
				double fattoreJ = 1;
				if (this.tipo == 2) { fattoreJ = 0.7; }// diametro efficace
				if (this.tipo == 4 || this.tipo == 5) { fattoreJ = 0.9; }
				return (System.Math.PI) * System.Math.Pow(this.d* fattoreJ, 2) * this.fy / 4;
			}
			set { }
		}
		/// <summary>
		/// Design plastic resistance, Nplk divided by the fixed factor 1.05.
		/// </summary>
		public double Npld
		{
			get
			{
				return this.Nplk / 1.05;
			}
			set { }
		}
		/// <summary>
		/// Critical buckling load of a fastener embedded in timber, sqrt(0.32·ρ·206000·J). Here ρ
		/// is the density passed in and J the property above.
		/// </summary>
		public double Ncrit_GEk(double legno_rok)
        {
			return System.Math.Sqrt(0.32 * legno_rok * 206000 * this.J);
		}
		/// <summary>
		/// Relative slenderness sqrt(Nplk/Ncrit). It returns 0 when the critical load is not
		/// positive, which makes instab_kc return 1.
		/// </summary>
		public double instab_lamda_k(double legno_rok)
        {
			double N_Ncrit = this.Ncrit_GEk(legno_rok);
			if(N_Ncrit<=0){return 0;}
			return System.Math.Sqrt(this.Nplk / N_Ncrit);
        }
		/// <summary>
		/// Imperfection term 0.5·(1+0.49·(λ-0.2)+λ²) of the buckling curve with factor 0.49.
		/// Example: λ=1 gives 0.5·(1+0.392+1)=1.196.
		/// </summary>
		public double instab_k(double legno_rok)
        {
			double lamda_k = this.instab_lamda_k(legno_rok);
			double k = 0.5 * (1+0.49*(lamda_k-0.2)+System.Math.Pow(lamda_k,2));
			return k;
        }
		/// <summary>
		/// Buckling reduction 1/(k+sqrt(k²-λ²)), equal to 1 up to λ=0.2. Example: λ=1, k=1.196
		/// gives 1/(1.196+0.656)≈0.540. A negative root or a zero denominator returns 0.
		/// </summary>
		public double instab_kc(double legno_rok)
        {
			double lamda_k = this.instab_lamda_k(legno_rok);
			if (lamda_k <= 0.2) {return 1;}
			double k = this.instab_k(legno_rok);
			double sq = k * k - lamda_k * lamda_k;
			if(sq<0){return 0;}
			double s1 = k + System.Math.Sqrt(sq);
			if(s1==0){return 0;}
			return 1/s1;		
		}
		/// <summary>
		/// Design buckling resistance: the reduction factor times Npld.
		/// </summary>
		public double Nrcd_instab(double legno_rok)
        {
			double rid = this.instab_kc(legno_rok) * this.Npld;
			return rid;
		}
		/// <summary>
		/// Design tensile resistance: 0.6·fuk·π·def²/4/gammaMb. Bolts and threaded bars use 0.9·fuk
		/// times the resisting area instead. A given Ftensk replaces the result.
		/// </summary>
		public double Nrdb//Resistenza di calcolo a trazione del connettore
		{
			get
			{
				double def = this.def();
				def = System.Math.PI * def * def / 4;
				def = 0.6 * this.fuk * def / this.gammaMb;
				if (this.tipo == 0 || this.tipo == 4)
				{
					def = 0.9 * this.fuk * clFunctionsGen.connettore_Ares(this.tipo, this.d)/ this.gammaMb;
				}
				// Ftensk above 1000 is taken as N. Positive values up to 1000 are multiplied by
				// 1000, i.e. taken as kN. Example: 6.9 gives 6900/1.25=5520 N, and 6900 gives the
				// same result.
				if (this.Ftensk > 0 &&  this.Ftensk > 1000) { def = this.Ftensk / this.gammaMb; }
				if (this.Ftensk > 0 &&  this.Ftensk <= 1000) { def = 1000*this.Ftensk / this.gammaMb; }
				return def;
			}
			set { }//Non attiva la funzione set
		}
		/// <summary>
		/// Design yield moment Myk/1.25, independent of gammaMb. It inherits the side effects of
		/// Myk for Anker nails.
		/// </summary>
		public double Myd//PROPRIETA get:restituisce il momento di snervamento con gamma=1.25
		{
			get
			{
				double Myd = this.Myk / 1.25;
				return Myd;
			}
			set { }//Non attiva la funzione set
		}
		/// <summary>
		/// Exponent for the effective number of nails, from the spacing a1. a1 ≥ 14·d gives 1,
		/// exactly 10·d gives 0.85, 7·d gives 0.7, 4·d gives 0 (0.5 when predrilled), and below 4·d
		/// gives 0. Between the tabulated spacings the value is interpolated linearly. Other kinds
		/// return 0.
		/// </summary>
		public double kef()//kef in funzione dell'interasse a1
		{
			double kef = 0;
			if (this.tipo == 1 || this.tipo == 6)
            {
                // The exact 10·d, 7·d and 4·d tests compare doubles for equality. Values close to
                // but not equal to them go through the interpolation instead.
                double[] kefAK = { 1, 0.85, 0.70, 0 };
                if (this.preforatura == 1) { kefAK = new double[] { 1, 0.85, 0.7, 0.5 }; }
				double dist_up=0;double dist_down = 0; double val_up = 0;double val_down = 0;int indice=0;
				if (this.dist_a1 >= 14*d){return kefAK[0];}
				if (this.dist_a1 == 10*d){return kefAK[1];}
				if (this.dist_a1 == 7*d){return kefAK[2];}
				if (this.dist_a1 == 4*d){return kefAK[3];}
				if (this.dist_a1 < 4*d) { return 0; }
				if (this.dist_a1 < 14*d && this.dist_a1 > 10*d) {indice = 1;}
				if (this.dist_a1 < 10*d && this.dist_a1 > 7*d) {indice = 2;}
				if (this.dist_a1 < 7*d && this.dist_a1 > 4*d) {indice = 3;}
                if (indice == 0) { return kef; }
                val_up = kefAK[indice]; val_down = kefAK[indice-1];
				if(indice==1){dist_down = 10 * d; dist_up = 14 * d;}
                if (indice == 2) { dist_down = 7 * d; dist_up = 10 * d; }
                if (indice == 3) { dist_down = 4 * d; dist_up = 7 * d; }
				if (dist_down == 0 || dist_up == 0) { return kef; }
				clFunctionsGen.func_interpolazione_lineare(this.dist_a1, dist_down, dist_up, val_up, val_down);
				// Linear interpolation from val_up at dist_down. Example: d=4, a1=48 lies between
				// 40 and 56 with values 0.85 and 1. The slope is 0.15/16=0.009375, so
				// kef=0.85+8·0.009375=0.925.
				double der = (val_down - val_up) / (dist_up - dist_down);
				double der2 = this.dist_a1 - dist_down;
				kef = der2 * der + val_up;
			}
			return kef;
		}
		/// <summary>
		/// Returns 1 for nails, screws and Anker nails (tipo 1, 2, 6), else 0, so it matches
		/// is_tipo_chiodo as an int.
		/// </summary>
		public int is_tipo_vite()
        {
			if (this.tipo == 1 || this.tipo == 2 || this.tipo == 6){return 1;}
			return 0;
        }
		/// <summary>
		/// Effective number of fasteners in a row. It also rewrites numero_elementi from the hole
		/// list, or from rows×columns when there are no holes. A positive nef_espl wins. Ring
		/// layouts without rings get a default ring added first, and unequal rows are handled by
		/// nef_file_diseguali.
		/// </summary>
		public double nef()//numero di connettori efficaci secondo [8.7.1.7.2]
		{
			double nef = 0;
			if (this.nef_espl > 0) { return this.nef_espl; }
			// When a ring layout has no rings, this call adds one through add_corona, so the
			// object changes just by being read. The count is then taken from the hole list.
			if (this.foratura.foratura_circolare_opt > 1 && this.foratura.Foratura_circolare.Data_fori.Count == 0) { this.foratura.Foratura_circolare.add_corona(6, 100, 0, this.d); }
			if (this.foratura.foratura_circolare_opt > 1) { this.numero_elementi = this.foratura.Fori.Count; }//Nel caso di foratura a corone circolari
			if (this.foratura.foratura_circolare_opt > 1 && this.foratura.Foratura_circolare.Data_fori.Count == 0) { return this.numero_elementi; }
			// In ring layouts whose last ring entry has a second value greater than 4, every
			// fastener counts as effective.
			if (this.foratura.foratura_circolare_opt > 1 && this.foratura.Foratura_circolare.Data_fori[this.foratura.Foratura_circolare.Data_fori.Count - 1][1] > 4) { return this.numero_elementi; }
			if (this.foratura.Fori.Count>0) { this.numero_elementi = this.foratura.Fori.Count; }
			else  { this.numero_elementi = this.foratura.numero_file_trasv * this.foratura.numero_file_long; }
			// Unequal rows (file_uguali 0) in a non-ring layout return the per-row sum, which also
			// recounts numero_elementi.
			if(this.foratura.file_uguali==0 && this.foratura.foratura_circolare_opt<2)  {return nef_file_diseguali();}
			if (this.numero_elementi == 1) { return 1; }
			//Numero di elementi efficaci della connessione
			if (this.nelem_nef == 1) { return this.numero_elementi; }//Viene forzato il numero di elementi efficaci alla totale connessione
			double double_numero_elementi = clFunctionsGen.func_converti_string_to_db(this.numero_elementi.ToString());
			// nelem_nef 1 makes all elements effective. A value above the element count is reset
			// to 0. Another positive value computes nef on that many elements and scales it by
			// numero_elementi/nelem_nef. Example: 6 screws, nelem_nef 3 gives 3^0.9·2≈5.38.
			if (this.nelem_nef > this.numero_elementi) { this.nelem_nef = 0; }
			double rid_nef = 1;
			if (this.nelem_nef > 0) { rid_nef = (double)this.numero_elementi / this.nelem_nef; }
			if (this.tipo == 0 || this.tipo == 3 || this.tipo == 4)
			{//NEF DM2018:8.7.1.7.2 BULLONI Nef = nconn^0.9 * (a1/(13*d))^0.25 <= nconn	
				// Bolts, dowels and threaded bars use n^0.9·(a1/(13·d))^0.25, capped at n.
				// Example: n=4, a1=65, d=10 gives 3.482·0.8409≈2.928. A single transverse row
				// without nelem_nef counts every element.
				nef= System.Math.Pow(this.numero_elementi, 0.9) * System.Math.Pow(this.dist_a1 / (13 * this.d), 0.25);
				if (this.nelem_nef> 0) { nef = System.Math.Pow(this.nelem_nef, 0.9) * System.Math.Pow(this.dist_a1 / (13 * this.d), 0.25)*rid_nef; }
				if (this.foratura.numero_file_trasv == 1 && this.nelem_nef == 0) { nef = this.numero_elementi; }
				return System.Math.Round(System.Math.Min(this.numero_elementi, nef),3);
			}
			// Glued rods count every element. They reach the final return with nef equal to
			// numero_elementi.
			if (this.tipo == 5) {nef = double_numero_elementi;}//8.7.1.9 connessioni Barre incollate in parallelo alla fibratura
			if (this.tipo == 1 || this.tipo == 6)
			{//NEF DM2018:8.7.1.7.2 CHIODI
				// Nails and Anker nails raise the count to the spacing exponent kef. Example: 10
				// nails with kef 0.85 give 10^0.85≈7.08. With a1 below 4·d, kef is 0, so nef is 1.
				nef = System.Math.Pow(double_numero_elementi,this.kef());
				if (this.nelem_nef > 0) { nef = System.Math.Pow(this.nelem_nef, this.kef()) * rid_nef; }
				return nef;
			}
			if (this.tipo == 2)
			{
				// Screws use n^0.9, e.g. 4 screws give about 3.48.
				nef = System.Math.Pow(this.numero_elementi, 0.9);//NEF DM2018: 8.7.1.7.2 VITI Nef = nconn^0.9
				if (this.nelem_nef > 0) { nef = System.Math.Pow(this.nelem_nef, 0.9)*rid_nef; }
				return nef;
			}
			// Reached with 0 only by kinds outside the cases above. The message box signals the
			// missing rule.
			if (nef == 0)
            {MessageBox.Show("nef = 0");}
			return nef;
		}
		/// <summary>
		/// Effective count for staggered layouts with unequal rows. Even rows hold
		/// numero_file_trasv minus the transverse shift and odd rows minus the longitudinal shift.
		/// Each row adds nef_opt(1, n). numero_elementi is recounted as the row sum. Example: 4 per
		/// row, sfalsamento 1, 3 rows gives 3+4+3=10 elements.
		/// </summary>
		public double nef_file_diseguali()
        {
			double rid_fileXnefile = 0;
			int s_trasv = 0;int s_long = 0;
			if (foratura.sfalsamento_file == 1) {s_trasv = 1;}
			if (foratura.sfalsamento_file == 2) {s_long = 1;}
			this.numero_elementi = 0;
			// sfalsamento_file 1 removes one connector from each even row, and 2 removes one from
			// each odd row. Any other value leaves every row full.
			int nconnXfila0 = this.foratura.numero_file_trasv - s_trasv;
			int nconnXfila1 = this.foratura.numero_file_trasv - s_long;
			double nefXfila0 = this.nef_opt(1, nconnXfila0);
			double nefXfila1 = this.nef_opt(1, nconnXfila1);
			for (int i=0;i<this.foratura.numero_file_long;++i)
            {
				int f=clFunctionsGen.func_is_dispari(i);
				if (f == 1) 
				{ 
					this.numero_elementi = this.numero_elementi + nconnXfila1;
					rid_fileXnefile = rid_fileXnefile + nefXfila1;
				}
				else { 
					this.numero_elementi = this.numero_elementi + nconnXfila0;
					rid_fileXnefile = rid_fileXnefile + nefXfila0;
				}
			}
			return rid_fileXnefile;
		}
		/// <summary>
		/// Effective count from the stored numero_elementi, without nef_espl, nelem_nef or
		/// recounting. The formulas are the same as in nef(). It returns 1 for a single element and
		/// n for ring layouts whose last ring has a second value greater than 4.
		/// </summary>
		public double nef2()
        {
			double nef = 0;
			double double_numero_elementi = this.numero_elementi;
			if (this.numero_elementi == 1) { return 1; }
			if (this.foratura.foratura_circolare_opt > 1 && this.foratura.Foratura_circolare.Data_fori[this.foratura.Foratura_circolare.Data_fori.Count - 1][1] > 4) { return this.numero_elementi; }
			if (this.tipo == 0 || this.tipo == 3 ||this.tipo==4) 
			{nef = System.Math.Pow(this.numero_elementi, 0.9) * System.Math.Pow(this.dist_a1 / (13 * this.d), 0.25);
				return System.Math.Round(System.Math.Min(this.numero_elementi, nef),3);}
			if(this.tipo==5){nef = double_numero_elementi;}//8.7.1.9 connessioni Barre incollate in parallelo alla fibratura
			if (this.tipo == 1 || this.tipo == 6)
			{
				double ekv = this.kef();nef = System.Math.Pow(double_numero_elementi, ekv);
				return nef;
			}
			if (this.tipo == 2)
			{nef = System.Math.Pow(this.numero_elementi, 0.9);return nef;}
			if (nef == 0)
            {MessageBox.Show("nef = 0");}
			return nef;
		}
		/// <summary>
		/// Effective count for nfile rows of nconnxfila fasteners. One per row returns nfile.
		/// Example: bolts, 2 rows of 3, a1=65, d=10 gives 3^0.9·0.8409≈2.260 per row; 2·2.260=4.521
		/// is below 6, so the result is 4.521.
		/// </summary>
		public double nef_opt(int nfile,int nconnxfila)
        {
			double nef = 0;
			double double_numero_elementi = nfile*nconnxfila;
			if (nconnxfila == 1) { return nfile; }
			if (this.foratura.foratura_circolare_opt > 1 && this.foratura.Foratura_circolare.Data_fori[this.foratura.Foratura_circolare.Data_fori.Count - 1][1] > 4) { return this.numero_elementi; }
			if (this.tipo == 0 || this.tipo == 3 || this.tipo == 4)
			{
				// For bolts, dowels and threaded bars the reduction is per row, multiplied by the
				// row count and capped at the total. Nails use the whole product raised to kef,
				// and screws use nfile·n^0.9.
				nef = System.Math.Pow(nconnxfila, 0.9) * System.Math.Pow(this.dist_a1 / (13 * this.d), 0.25);
				return System.Math.Round(System.Math.Min(double_numero_elementi, nfile*nef), 3);
			}
			if (this.tipo == 5) { nef = double_numero_elementi; }//8.7.1.9 connessioni Barre incollate in parallelo alla fibratura
			if (this.tipo == 1 || this.tipo == 6)
			{
				double ekv = this.kef(); nef = System.Math.Pow(double_numero_elementi, ekv);
				return nef;
			}
			if (this.tipo == 2)
			{ nef = nfile*System.Math.Pow(nconnxfila, 0.9); return nef; }
			if (nef == 0)
			{ MessageBox.Show("nef = 0"); }
			return nef;
		}
		/// <summary>
		/// Pull-through resistance against a steel plate: 3·fc90k on an annulus with outer diameter
		/// min(12·t, 4·d). Example: t=5, d=12 gives 48. The annulus is π·(2304-144)/4≈1696.5, and
		/// with fc90k=2.5 that is about 4241 N. A null timber or a non-positive thickness gives 0.
		/// </summary>
		public double FaxRk_piastra(clMaterialeLegno legno, double t_piastra)//resistenza a estrazione dovuta alla piastra
		{ double FaxkRk = 0;
			if (legno == null) { return 0; }
			if (t_piastra <= 0) { return 0;}
			double dint = System.Math.Min(12*t_piastra, 4 * d);
			double gamma = System.Math.PI*(dint* dint- d*d) / 4;
			FaxkRk = 3 * legno.fc90k * gamma;
			return FaxkRk;
		}
		/// <summary>
		/// Computes the withdrawal strength faxk and axial capacity FaxkRk for the current kind and
		/// timber. A plate thickness t_piastra replaces head and washer resistance.
		/// vite_L_lato_testa sets the head-side threaded length for screws, and -1 derives it from
		/// the thread. The returned list is filled only by the glued-rod branch, which reports a
		/// zero beam height.
		/// </summary>
		public System.Collections.Generic.List<string> calcola_FaxRk(clMaterialeLegno legno, double t_piastra,double vite_L_lato_testa=0)
		{
			double gamma = 0;
			double dint = 0;
			System.Collections.Generic.List<string> err_msg = new System.Collections.Generic.List<string>();
			this.faxk = 0;this.FaxkRk = 0;
			//restituisce e imposta faxk e FaxkRk sul connettore corrente
			
			if (this.tipo == 0  || this.tipo == 4)
			{//bulloni con presenza di rondella o piastra					
				// Bolts and threaded bars without washer or plate have no axial capacity. With
				// either, only a bearing area under the nut side counts.
				if (this.rondella.esiste==0 && t_piastra==0) { this.FaxkRk = 0; return err_msg; }
				double dind = this.rondella.dext;
				if (this.rondella.dext<0){dind = -this.rondella.dext * this.d;}
				double dint_rond = this.rondella.dint;
				if(this.rondella.dint<0){dind = System.Math.Max(this.d+this.rondella.gioco,-this.rondella.dint*this.d);}
				gamma = System.Math.PI * (dind * dind - dint_rond * dint_rond) / 4;
				if (t_piastra > 0) 
				{dint = System.Math.Min(12 * t_piastra, 4 * this.d); gamma = System.Math.PI * (dint * dint - this.d * this.d) / 4; }
				// The bolt area ends as π·min(12·H, 4·d)²/4 for the washer height H. With a plate,
				// π·min(12·t, 4·d)²/4 replaces it. Example: plate 5 mm, d=12 gives π·48²/4≈1809.6,
				// times 3·fc90k.
				dint = System.Math.Min(12 * this.rondella.H, 4 * this.d);gamma = System.Math.PI * (dint * dint) / 4;
				if (t_piastra > 0) { dint = System.Math.Min(12 * t_piastra, 4 * this.d);gamma = System.Math.PI * (dint * dint - 0 * this.d * this.d) / 4; }
				this.FaxkRk = 3 * legno.fc90k * gamma;
				return err_msg;
			}
			if (this.tipo == 1)
			{//Chiodi				
				// Nails: t_piastra > 0 sets penetration to L minus plate thickness. A negative dh
				// means a multiple of d; for example -2 with d=4 gives a head diameter of 8.
				this.faxk = 0;this.fheadk = 0;this.FaxkRk = 0;
				if (t_piastra > 0) {this.chiodo_L_penetrazione = this.L - t_piastra;}
				double dh = this.dh;
				if (this.dh < 0) {dh = (-this.dh) * this.d;}
				double f = 1;
				// Density-based strengths: faxk=20e-6·ρ² and fheadk=70e-6·ρ². Example: ρ=350 gives
				// 2.45 and 8.575.
				this.faxk = 20 * (0.000001) * System.Math.Pow(legno.rok, 2);
				this.fheadk= 70 * (0.000001) * System.Math.Pow(legno.rok, 2);
				if (this.chiodo_tipo < 2)
				{
					// Smooth nails with penetration t between 8·d and 12·d are reduced by
					// t/(4·d)-2, e.g. d=4, t=40 gives 0.5. Below 8·d the factor is 0.
					if (this.chiodo_L_penetrazione < 12 * this.d && this.chiodo_L_penetrazione >= 8 * this.d) { f = this.chiodo_L_penetrazione / (4 * this.d) - 2; }
					if (this.chiodo_L_penetrazione < 8 * this.d) { f = 0; }
				}
				if (this.chiodo_tipo == 2)
				{
					// Nails with improved bond (chiodo_tipo 2) are reduced by t/(2·d)-3 below 8·d,
					// e.g. d=4, t=28 gives 0.5. Below 6·d the factor is 0.
					if (this.chiodo_L_penetrazione < 8 * this.d) { f = this.chiodo_L_penetrazione / (2 * this.d) - 3; ;}
					if (this.chiodo_L_penetrazione < 6 * this.d) { f = 0; }
				}
					f = System.Math.Max(f, 0);
					this.faxk = f* this.faxk;
					if(fax_espl>0 ){faxk = fax_espl;}
					// Capacity faxk·d·t. An explicit fax_espl replaces the reduced faxk, factor
					// included. Without washer or plate it is capped by head pull-through
					// fheadk·dh². Example: 8.575·64≈549 N.
					this.FaxkRk = this.faxk * this.d * this.chiodo_L_penetrazione;
					if (this.rondella.esiste == 0 && t_piastra <= 0) { this.FaxkRk = System.Math.Min(this.FaxkRk, this.fheadk* dh * dh); }
				}//fine chiodi
			// Screws: faxk=0.52·d^-0.5·L^-0.12·ρ^0.8 on the point-side threaded length. The
			// point-side capacity is stored in vite_FaxRk_punta. The head side combines head
			// pull-through, washer and the threaded part on the head side, stored in
			// vite_FaxRk_testa. The capacity is the smaller of the two.
			if (this.tipo == 2)
			{// viti			
				this.faxk = 0;
				this.fheadk = this.vite_fheadk;
				this.FaxkRk = 0;
				this.vite_FaxRk_punta = 0;this.vite_FaxRk_testa = 0;
				// The point-side length starts at L minus plate thickness. For smooth-shank screws
				// a positive threaded length minus d replaces it. A given point-side penetration
				// minus d caps it, never below 0.
				double L_testa = this.L- t_piastra;
				if(this.Lfilettatura>0 && this.vite_gambo==1)
				{ L_testa = this.Lfilettatura - this.d; }
				if(this.L_penetrazione_gambo_liscio_viti_latopunta>0)
				{L_testa = System.Math.Min(L_testa,this.L_penetrazione_gambo_liscio_viti_latopunta-this.d);L_testa = System.Math.Max(L_testa, 0);}
				double f = 1;
				// Example: d=8, length 60, ρ=350 gives 0.5200·0.3536·0.6118·108.45≈12.20 N/mm².
				// The point capacity is 12.20·8·60≈5856 N.
				this.faxk = 0.52* System.Math.Pow(this.d, -0.5) * System.Math.Pow(L_testa,-0.12) * System.Math.Pow(legno.rok,0.8);
				this.faxk = f * this.faxk;
				if (this.fax_espl > 0) { this.faxk = this.fax_espl; }
				this.fheadk = f*this.fheadk;
				//fattore riduttivo per diametri inferiori a 8 mm
				double rid4_filetto_vite = System.Math.Min(this.d / 8, 1);
				if (L_testa < d) { this.faxk = 0; }
				this.FaxkRk = this.faxk * this.d * L_testa * rid4_filetto_vite;this.vite_FaxRk_punta = this.FaxkRk;
				double testa = 0;
				double dh = this.dh;
				if (this.dh < 0) { dh = (-this.dh) * this.d; }
				// The head pull-through area is the annulus between head and shank,
				// π·((dh/2)²-(d/2)²), and is 0 when the head is not wider than d. The washer
				// bearing replaces it when larger.
				if (dh > d) { testa = System.Math.PI *(System.Math.Pow(dh / 2, 2) - System.Math.Pow(this.d/2,2)); }
				this.vite_FaxRk_testa = System.Math.Max(this.fheadk*testa, this.Fax_rondella(legno,t_piastra));
				double L_gambo = 0;				
				// Head-side thread length for smooth-shank screws. A positive vite_L_lato_testa
				// gives the embedded part beyond the smooth length L-vite_L_filettata. -1 gives
				// threaded length minus point-side penetration. Full-thread screws use L minus
				// plate minus point-side penetration, limited by vite_L_lato_testa. Lengths under
				// d count as 0.
				if (vite_L_lato_testa > 0 && this.vite_gambo == 1)
					{f = this.L - this.vite_L_filettata;L_gambo = System.Math.Max(0, vite_L_lato_testa - f);}
				if (vite_L_lato_testa == -1 && this.vite_gambo == 1)
					{f = this.vite_L_filettata - this.L_penetrazione_gambo_liscio_viti_latopunta;L_gambo = System.Math.Max(0, f);}
				if (this.vite_gambo == 0) {L_gambo = this.L - t_piastra- this.L_penetrazione_gambo_liscio_viti_latopunta;
					if (vite_L_lato_testa > 0) { L_gambo = System.Math.Min(L_gambo, vite_L_lato_testa);}
				}
				if (L_gambo < d) { L_gambo = 0; }
				testa = this.faxk * this.d * L_gambo * rid4_filetto_vite;this.vite_FaxRk_testa = this.vite_FaxRk_testa + testa;
				// With a plate or washer, the head side is set equal to the point side, so the
				// point side alone governs.
				if(t_piastra>0 || this.rondella.esiste==1){this.vite_FaxRk_testa=this.FaxkRk;}
				this.FaxkRk = System.Math.Min(this.vite_FaxRk_testa, this.vite_FaxRk_punta);
			}//fine tipo vite
			// Glued rods: FaxkRk is the smallest of steel tensile (a), bond π·d·lad·fv (b), timber
			// tension on the effective area (c) and, for inclined rods, splitting (d). The letter
			// of the governing mode goes to barra_incollata_modo_collasso. Each candidate is also
			// kept in barra_incollata_Faxrk[0..3].
			if (tipo == 5)
            {
				this.faxk = 0;this.fheadk = 0;this.FaxkRk = 0;
				// Entry 0 stores the gross-area yield value A·fy/gammaMb. The comparison starts
				// from Nrdb, so mode "a" reflects Nrdb.
				gamma = this.Area() * this.fy / this.gammaMb;
				this.barra_incollata_Faxrk[0] = gamma;
				barra_incollata_modo_collasso = "a";
				// The bond diameter is d when the hole allowance barra_incollata_diff_d_df is
				// positive, and d plus the allowance when it is negative.
				double dext = System.Math.Min(1 * this.d, this.d + this.barra_incollata_diff_d_df);
				gamma = this.Nrdb;
				this.FaxkRk = gamma;
				if (gamma < this.FaxkRk)
				{this.FaxkRk = gamma;
					barra_incollata_modo_collasso = "a";
				}
				double lad = this.barra_incollata_lad;
				gamma = this.barra_incollata_fvk_alfa();
				gamma = System.Math.PI * dext * lad*gamma;
				this.barra_incollata_Faxrk[1] = gamma;
				if (gamma < this.FaxkRk)
				{this.FaxkRk = gamma;
					barra_incollata_modo_collasso = "b";
				}
				//verifica a trazione del legno sull'area efficace
				gamma = this.barra_incollata_Aeff();
				// Timber tension uses ft0k on the area from barra_incollata_Aeff, which also sets
				// beff and heff for the splitting term below.
				gamma = legno.ft0k*gamma;
				this.barra_incollata_Faxrk[2] = gamma;
				if (gamma < this.FaxkRk)
				{this.FaxkRk = gamma;
					barra_incollata_modo_collasso = "c";
				}
				if (this.barra_incollata_h == 0){ err_msg.Add("altezza trave barra incollata nulla"); }
				// The splitting term uses the smaller of 0.7·h and the vertical projection of the
				// anchorage. It is set to 0 at angle 0 and only competes for angles above 0.
				dint = System.Math.Min(0.7*this.barra_incollata_h,this.barra_incollata_lad*System.Math.Abs(System.Math.Sin(this.barra_incollata_alfa)));
				gamma = 0.15 * System.Math.Pow(dint, 0.7) * (1/System.Math.Sin(barra_incollata_alfa)) * System.Math.Pow(barra_incollata_beff, 0.7) * System.Math.Pow(dint / barra_incollata_h, 0.2) * legno.rok;
				if (barra_incollata_alfa == 0) { gamma = 0;}
				this.barra_incollata_Faxrk[3] = gamma;
				if (gamma < this.FaxkRk && this.barra_incollata_alfa > 0)
				{this.FaxkRk = gamma;
					barra_incollata_modo_collasso = "d";
				}
				//Verifica rondella
				if (this.rondella.esiste == 0) { this.barra_incollata_Faxrk[4] = 0; }
				else
				{
					// Entry 4 records washer bearing, 3·fc90k on the washer annulus. It is only
					// stored and does not enter the minimum.
					gamma = System.Math.PI * (this.rondella.dext * this.rondella.dext - this.rondella.dint * this.rondella.dint) / 4;
					this.barra_incollata_Faxrk[4] = 3 * legno.fc90k * gamma;
				}

			}
			// Anker nails: faxk=50e-6·ρ², 6.125 at ρ=350, unless fax_espl is given. Penetration is
			// L minus plate. Penetrations under 31 mm or under 6·d cancel the capacity, and from
			// 6·d to 8·d the factor is t/(2·d)-3. The head pull-through cap applies only when
			// fheadk > 0.
			if (tipo == 6)
			{
				this.faxk = 0; this.FaxkRk = 0;
				this.chiodo_L_penetrazione = this.L - t_piastra;
				double dh = this.dh;
				if (this.dh < 0) { dh = (-this.dh) * this.d; }
				double L_testa = System.Math.Min(this.L - t_piastra,this.chiodo_L_penetrazione);
				double f = 1;
				this.faxk = 50 * (0.000001) * System.Math.Pow(legno.rok, 2);
				if (this.fax_espl > 0) { this.faxk = this.fax_espl; }
				if (this.chiodo_L_penetrazione < 31) { f = 0; }
				if (L_testa < 8 * this.d && L_testa >= 6 * this.d) { f = L_testa / (2 * this.d) - 3; }
				if (L_testa < 6 * this.d) { f = 0; }
				this.faxk = f * this.faxk;
				this.fheadk = f * this.fheadk;
				this.FaxkRk = this.faxk * this.d * L_testa;
				if (this.fheadk > 0) { this.FaxkRk = System.Math.Min(this.FaxkRk, this.fheadk * dh * dh); }
			}//fine tipo Anker
			// opt_Respl lists tipo digits whose capacity comes from the explicit Nrk_espl. When
			// the current digit is present and Nrk_espl > 0, it replaces every computed FaxkRk.
			if(this.opt_Respl.Contains(this.tipo.ToString()) && this.Nrk_espl>0){this.FaxkRk = this.Nrk_espl;}//Gestione connettori non esplicitamente previsti dalle norme.
			return err_msg;
		}
		/// <summary>
		/// Washer or plate bearing under a screw head: 0 without a washer, else 3·fc90k on the
		/// bearing area. calcola_FaxRk takes the larger of this and head pull-through.
		/// </summary>
		public double Fax_rondella(clMaterialeLegno legno, double t_piastra)//resistenza a estrazione dovuta alla rondella o alla piastra
		{
			double FaxkRk = 0;
			if (this.rondella.esiste == 0) { return FaxkRk; }
			double dint = 0;
			double dind = this.rondella.dext;
			if (this.rondella.dext < 0) { dind = -this.rondella.dext * this.d; }
			double gamma = this.rondella.dint;
			if (this.rondella.dint < 0) {dind = System.Math.Max(this.d + this.rondella.gioco, -this.rondella.dint * this.d);}
			gamma = System.Math.PI * (dind * dind - gamma * gamma) / 4;
			if (t_piastra > 0) 
			{dint = System.Math.Min(12 * t_piastra, 4 * this.d);gamma = System.Math.PI * (dint * dint - this.d * this.d) / 4; }
			// The area ends as π·min(12·H, 4·d)²/4, or π·min(12·t, 4·d)²/4 when a plate is
			// present. Example: H=3, d=8 gives min(36, 32)=32 and π·1024/4≈804 mm².
			dint = System.Math.Min(12*this.rondella.H, 4 * this.d);
			gamma = System.Math.PI * (dint * dint) / 4;
			if (t_piastra > 0) 
			{dint = System.Math.Min(12 * t_piastra, 4 * this.d);
				gamma = System.Math.PI * (dint * dint - 0 * this.d * this.d) / 4; }
			FaxkRk = 3 * legno.fc90k * gamma;
			return FaxkRk;
		}

		/// <summary>
		/// Serialises the connector as a "connettore" element. Scalars are attributes; rondella,
		/// Parametri and foratura are child nodes. An exception shows a message box and returns the
		/// node as far as it was filled. The "def_coeff" attribute stores the computed def(), not
		/// def_coeff_viti.
		/// </summary>
		public XmlNode xml_write(ref XmlDocument xDoc)
		{
			XmlNode nodo = xDoc.CreateElement("connettore");
			try
			{
				((XmlElement)(object)nodo).SetAttribute("numero", this.numero.ToString());
				((XmlElement)(object)nodo).SetAttribute("descrizione", this.descrizione);
				((XmlElement)(object)nodo).SetAttribute("nome", this.nome);
				((XmlElement)(object)nodo).SetAttribute("_designazione", this._designazione);
				((XmlElement)(object)nodo).SetAttribute("prescrizioni", this.prescrizioni);
				((XmlElement)(object)nodo).SetAttribute("esiste", esiste.ToString());
				((XmlElement)(object)nodo).SetAttribute("esiste_show", esiste_show.ToString());
				((XmlElement)(object)nodo).SetAttribute("tv", tv.ToString());
				((XmlElement)(object)nodo).SetAttribute("pg1_show", pg1_show);
				((XmlElement)(object)nodo).SetAttribute("riferimento_conn", riferimento_conn.ToString());
				((XmlElement)(object)nodo).SetAttribute("tag", tag);
				((XmlElement)(object)nodo).SetAttribute("vaid", this.vite_archivio_id);
				// The washer node is appended as a child, and xml_read looks for it with
				// SelectSingleNode("rondella").
				XmlNode rondella_nodo = this.rondella.xml_write(ref xDoc); nodo.AppendChild(rondella_nodo);
				((XmlElement)(object)nodo).SetAttribute("classe", this.classe.ToString());
				((XmlElement)(object)nodo).SetAttribute("tipo", this.tipo.ToString());
				((XmlElement)(object)nodo).SetAttribute("tipi_esclusi", this.tipi_esclusi);
				((XmlElement)(object)nodo).SetAttribute("tipo_str", tipi[tipo]);
				((XmlElement)(object)nodo).SetAttribute("d", this.d.ToString());
				((XmlElement)(object)nodo).SetAttribute("dh", this.dh.ToString());
				((XmlElement)(object)nodo).SetAttribute("def_coeff", this.def().ToString());
				((XmlElement)(object)nodo).SetAttribute("numero_elementi", this.numero_elementi.ToString());
				((XmlElement)(object)nodo).SetAttribute("angolo_alfa", this.angolo_alfa.ToString());
				((XmlElement)(object)nodo).SetAttribute("_Lfilettatura", this._Lfilettatura.ToString());
				((XmlElement)(object)nodo).SetAttribute("chiodo_tipo", this.chiodo_tipo.ToString());
				((XmlElement)(object)nodo).SetAttribute("chiodo_tipo_str", chiodo_tipi[chiodo_tipo]);
				((XmlElement)(object)nodo).SetAttribute("L", this.L.ToString());
				((XmlElement)(object)nodo).SetAttribute("Lnetta", this.Lnetta.ToString());
				((XmlElement)(object)nodo).SetAttribute("Lsec", this.Lsec.ToString());
				((XmlElement)(object)nodo).SetAttribute("preforatura", this.preforatura.ToString());
				((XmlElement)(object)nodo).SetAttribute("L_penetrazione_gambo_liscio_viti_latopunta", this.L_penetrazione_gambo_liscio_viti_latopunta.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_gambo", this.vite_gambo.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_X_angolo", this.vite_X_angolo.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_disposizione_X", this.vite_disposizione_X.ToString());
				((XmlElement)(object)nodo).SetAttribute("def_coeff_viti", this.def_coeff_viti.ToString());
				((XmlElement)(object)nodo).SetAttribute("spinotto_L_tappo", this.spinotto_L_tappo.ToString());
				((XmlElement)(object)nodo).SetAttribute("affondamento", this.affondamento.ToString());
				((XmlElement)(object)nodo).SetAttribute("Nrk_espl", this.Nrk_espl.ToString());
				((XmlElement)(object)nodo).SetAttribute("Vrk_espl", this.Vrk_espl.ToString());
				((XmlElement)(object)nodo).SetAttribute("Myk_espl", this.Myk_espl.ToString());
				((XmlElement)(object)nodo).SetAttribute("opt_Respl", this.opt_Respl);
				((XmlElement)(object)nodo).SetAttribute("vite_Nrt0", this.vite_Nrt0.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_Vrt0", this.vite_Vrt0.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_caricata_assialmente", this.vite_caricata_assialmente.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_fheadk", this.vite_fheadk.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_L_filettata", this.vite_h_testa.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_tipo", this.vite_tipo);
				((XmlElement)(object)nodo).SetAttribute("vite_head_roak", this.vite_head_roak.ToString());
				((XmlElement)(object)nodo).SetAttribute("fax_espl", this.fax_espl.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_L_filettata", this.vite_L_filettata.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_L_gambo_liscio", this.vite_L_gambo_liscio.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_L_gambo_liscio_show", this.vite_L_gambo_liscio_show.ToString());
				((XmlElement)(object)nodo).SetAttribute("viteWT_id", this.viteWT_id);
				((XmlElement)(object)nodo).SetAttribute("viteWT_opt", this.viteWT_opt.ToString());
				((XmlElement)(object)nodo).SetAttribute("barra_incollata_alfa", this.barra_incollata_alfa.ToString());
				((XmlElement)(object)nodo).SetAttribute("barra_incollata_diff_d_df", this.barra_incollata_diff_d_df.ToString());
				((XmlElement)(object)nodo).SetAttribute("barra_incollata_lad", this.barra_incollata_lad.ToString());
				((XmlElement)(object)nodo).SetAttribute("barra_incollata_show", this.barra_incollata_show.ToString());
				((XmlElement)(object)nodo).SetAttribute("barra_incollata_a12", this.barra_incollata_a12.ToString());
				((XmlElement)(object)nodo).SetAttribute("barra_incollata_a34", this.barra_incollata_a34.ToString());
				((XmlElement)(object)nodo).SetAttribute("disegna_da_fori", this.disegna_da_fori.ToString());
				((XmlElement)(object)nodo).SetAttribute("distanza_da_piastra", this.distanza_da_piastra.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_min_a1", this.dist_min_a1.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_min_a2", this.dist_min_a2.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_min_a3c", this.dist_min_a3c.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_min_a3t", this.dist_min_a3t.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_min_a4c", this.dist_min_a4c.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_min_a4t", this.dist_min_a4t.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_min_a3_opt", this.dist_min_a3_opt.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_min_a4_opt", this.dist_min_a4_opt.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_a3d_X", this.dist_a3d_X.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_a1", this.dist_a1.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_a2", this.dist_a2.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_a3", this.dist_a3.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_a4", this.dist_a4.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_a3c", this.dist_a3c.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_a3t", this.dist_a3t.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_a4c", this.dist_a4c.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_a4t", this.dist_a4t.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_status", this.dist_status.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_a1_a2_rot", this.dist_a1_a2_rot.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_across", this.dist_across.ToString());
				((XmlElement)(object)nodo).SetAttribute("dist_opt_ver", this.dist_opt_ver.ToString());
				((XmlElement)(object)nodo).SetAttribute("opt_save", this.opt_save.ToString());
				if (this.opt_save == 0)
				{nodo.AppendChild(this.foratura.xml_write(ref xDoc));}
				((XmlElement)(object)nodo).SetAttribute("libblk2D", this.libblk2D);
				((XmlElement)(object)nodo).SetAttribute("libblk2D_top", this.libblk2D_top);
				((XmlElement)(object)nodo).SetAttribute("libblk2D_scala_L", this.libblk2D_scala_L.ToString());
				((XmlElement)(object)nodo).SetAttribute("libblk2D_scala_d", this.libblk2D_scala_d.ToString());
				// Parameters go under one "Parametri" child, one node each. xml_read selects them
				// with the path "Parametri/parametro".
				XmlNode myParaNodes = xDoc.CreateElement("Parametri");
				nodo.AppendChild(myParaNodes);
				XmlNode paranodo;
				foreach (clParametro param in this.Parametri)
				{paranodo = param.xml_write(ref xDoc);myParaNodes.AppendChild(paranodo);}
				((XmlElement)(object)nodo).SetAttribute("Rloc_x", this.Rloc_x.ToString());
				((XmlElement)(object)nodo).SetAttribute("Rloc_y", this.Rloc_y.ToString());
				((XmlElement)(object)nodo).SetAttribute("Rloc_trasl", this.Rloc_trasl[0].ToString()+"|"+this.Rloc_trasl[1].ToString()+"|"+this.Rloc_trasl[2].ToString());
				((XmlElement)(object)nodo).SetAttribute("Fe", this.Fe);
				((XmlElement)(object)nodo).SetAttribute("fuk", this.fuk.ToString());
				((XmlElement)(object)nodo).SetAttribute("fy", this.fy.ToString());
				((XmlElement)(object)nodo).SetAttribute("fkN", this.fkN.ToString());
				((XmlElement)(object)nodo).SetAttribute("fkv", this.fkv.ToString());
				((XmlElement)(object)nodo).SetAttribute("fdN", this.fdN.ToString());
				((XmlElement)(object)nodo).SetAttribute("fdv", this.fdv.ToString());
				((XmlElement)(object)nodo).SetAttribute("faxk", this.faxk.ToString());
				((XmlElement)(object)nodo).SetAttribute("faxk", this.faxk.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_d2", this.vite_d2.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_dk", this.vite_dk.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_ds", this.vite_ds.ToString());
				((XmlElement)(object)nodo).SetAttribute("vite_h_testa", this.vite_h_testa.ToString());
				((XmlElement)(object)nodo).SetAttribute("FvRk", this.FvRk.ToString());
				((XmlElement)(object)nodo).SetAttribute("Mrk", this.Mrk.ToString());
				((XmlElement)(object)nodo).SetAttribute("Vrk", this.Vrk.ToString());
				((XmlElement)(object)nodo).SetAttribute("km", this.km.ToString());
				((XmlElement)(object)nodo).SetAttribute("modo_collasso", this.modo_collasso.ToString());
				((XmlElement)(object)nodo).SetAttribute("num_superfici", this.num_superfici.ToString());
				((XmlElement)(object)nodo).SetAttribute("bullone_calibrato", this.bullone_calibrato.ToString());
				((XmlElement)(object)nodo).SetAttribute("chiodo_L_penetrazione", this.chiodo_L_penetrazione.ToString());
				((XmlElement)(object)nodo).SetAttribute("gammaMb", this.gammaMb.ToString());
				((XmlElement)(object)nodo).SetAttribute("gammaM2_instab", clFunctionsGen.Array_to_string(this.gammaM2_instab,"double","|",1));
				((XmlElement)(object)nodo).SetAttribute("effetto_tirante", this.effetto_tirante.ToString());
				((XmlElement)(object)nodo).SetAttribute("Wmax", this.Wmax.ToString());
				// The hole layout is written as a child node; xml_read restores it last through
				// SelectSingleNode("foratura").
				nodo.AppendChild(this.foratura.xml_write(ref xDoc));
			}
			catch (System.Exception err) {MessageBox.Show("Impossibile salvare correttamente i dati del connettore : " + this.nome+"\n\n"+err.Message);}
			return nodo;			 
		}
		/// <summary>
		/// Restores the fields written by xml_write. Each attribute is optional, so a missing one
		/// leaves the current value. Most parse errors pop up a message box and go on with the next
		/// field. The washer and hole layout are read from their child nodes at the end.
		/// </summary>
		public void xml_read(XmlNode xN)
		{
			string str="";
			if (xN.Attributes.GetNamedItem("numero") != null)
			{
				try { this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("descrizione") != null)
			{
				try { this.descrizione = (xN.Attributes.GetNamedItem("descrizione").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("prescrizioni") != null)
			{
				try { this.prescrizioni = xN.Attributes.GetNamedItem("prescrizioni").Value; }
				catch (System.Exception err) {  }
			}
			if (xN.Attributes.GetNamedItem("pg1_show") != null)
			{
				try { this.pg1_show = xN.Attributes.GetNamedItem("pg1_show").Value; }
				catch (System.Exception err) { }
			}			
			if (xN.Attributes.GetNamedItem("dist_opt_ver") != null)
			{
				try { this.dist_opt_ver = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("dist_opt_ver").Value); }
				catch (System.Exception err) {}
			}
			if (xN.Attributes.GetNamedItem("nome") != null)
			{
				try { this.nome = (xN.Attributes.GetNamedItem("nome").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("tag") != null)
			{
				try { this.tag = (xN.Attributes.GetNamedItem("tag").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			clParametro p = null;
			// The parameter list is cleared and rebuilt from the XML, matched through
			// func_Find_parametro with the "tag-" prefix before each tag. A node with no match
			// becomes a new clParametro.
			this.Parametri.Clear();
			foreach (XmlNode nxml in xN.SelectNodes("Parametri/parametro"))
			{
				str = "";
				if (nxml.Attributes.GetNamedItem("tag") != null){ str = nxml.Attributes.GetNamedItem("tag").Value;}
				p = clFunctionsGen.func_Find_parametro("tag-" + str, ref this.Parametri);
				if (p == null) { p = new clParametro(); this.Parametri.Add(p); }
				p.xml_read(nxml);
			}
			if (xN.Attributes.GetNamedItem("_designazione") != null)
			{
				try { this._designazione = (xN.Attributes.GetNamedItem("_designazione").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("esiste") != null)
			{
				try { this.esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("esiste_show") != null)
			{
				try { this.esiste_show = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste_show").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("tv") != null)
			{
				try { this.tv = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tv").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati  della rondella.\n Errore in fase di lettura.\n\n" + err.Message); }
			}			
			if (xN.Attributes.GetNamedItem("riferimento_conn") != null)
			{
				try { this.riferimento_conn = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("riferimento_conn").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati  della rondella.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("classe") != null)
			{
				try { this.classe = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("classe").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("tipo") != null)
			{
				try { this.tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("tipo_str") != null)
			{
				try 
					{string tip_str = xN.Attributes.GetNamedItem("tipo_str").Value;
						// tipo_str is checked, not applied: the stored name is compared with tipi
						// for the tipo already read above. A mismatch only warns, so tipo must be
						// read before this block.
						if(tip_str!=this.tipi[this.tipo]) {MessageBox.Show("Attenzione! tipo connettore non corrispondente conn quelli disponibili.\n Verificare il dato assunto");}}
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("tipi_esclusi") != null)
			{
				try { this.tipi_esclusi = xN.Attributes.GetNamedItem("tipi_esclusi").Value; }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("d") != null)
			{
				try { this.d = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("d").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dh") != null)
			{
				try { this.dh = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dh").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("def_coeff_viti") != null)
			{
				try { this.def_coeff_viti = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("def_coeff_viti").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vite_caricata_assialmente") != null)
			{
				try { this.vite_caricata_assialmente = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vite_caricata_assialmente").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vaid") != null)
			{
				try { this.vite_archivio_id =xN.Attributes.GetNamedItem("vaid").Value; }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("numero_elementi") != null)
			{
				try { this.numero_elementi = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero_elementi").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("angolo_alfa") != null)
			{
				try { this.angolo_alfa = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolo_alfa").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("_Lfilettatura") != null)
			{
				try { this._Lfilettatura = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_Lfilettatura").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("chiodo_tipo") != null)
			{
				try { this.chiodo_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("chiodo_tipo").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vite_gambo") != null)
			{
				try { this.vite_gambo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vite_gambo").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vite_Nrt0") != null)
			{
				try { this.vite_Nrt0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vite_Nrt0").Value); }
				catch {}
			}
			if (xN.Attributes.GetNamedItem("vite_Vrt0") != null)
			{
				try { this.vite_Vrt0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vite_Vrt0").Value); }
				catch { }
			}
			if (xN.Attributes.GetNamedItem("vite_disposizione_X") != null)
			{
				try { this.vite_disposizione_X = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vite_disposizione_X").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vite_X_angolo") != null)
			{
				try { this.vite_X_angolo = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vite_X_angolo").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vite_d2") != null)
			{
				try { this.vite_d2 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vite_d2").Value); }
				catch { }
			}
			if (xN.Attributes.GetNamedItem("vite_dk") != null)
			{
				try { this.vite_dk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vite_dk").Value); }
				catch { }
			}
			if (xN.Attributes.GetNamedItem("vite_ds") != null)
			{
				try { this.vite_ds = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vite_ds").Value); }
				catch { }
			}
			if (xN.Attributes.GetNamedItem("vite_h_testa") != null)
			{
				try { this.vite_h_testa = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vite_h_testa").Value); }
				catch { }
			}
			if (xN.Attributes.GetNamedItem("chiodo_tipo_str") != null)
			{
				try {
					string val = xN.Attributes.GetNamedItem("chiodo_tipo_str").Value;
					// Same check for the nail subtype, against chiodo_tipi at the chiodo_tipo read
					// above.
					if (val != chiodo_tipi[chiodo_tipo])	{MessageBox.Show("Attenzione! tipo chiodo non corrispondente conn quelli disponibili.\n Verificare il dato assunto");}}
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("L") != null)
			{try { this.L = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("L").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("L_penetrazione_gambo_liscio_viti_latopunta") != null)
			{
				try { this.L_penetrazione_gambo_liscio_viti_latopunta = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("L_penetrazione_gambo_liscio_viti_latopunta").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("Lnetta") != null)
			{
				try { this.Lnetta = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Lnetta").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("Lsec") != null)
			{
				try { this.Lsec = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Lsec").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("Nrk_espl") != null)
			{
				try { this.Nrk_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Nrk_espl").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("Vrk_espl") != null)
			{
				try { this.Vrk_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Vrk_espl").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("Myk_espl") != null)
			{
				try { this.Myk_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Myk_espl").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("fax_espl") != null)
			{
				try { this.fax_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fax_espl").Value); }
				catch { }
			}
			if (xN.Attributes.GetNamedItem("opt_Respl") != null)
			{
				try { this.opt_Respl = xN.Attributes.GetNamedItem("opt_Respl").Value; }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vite_L_gambo_liscio_show") != null)
			{
				try { this.vite_L_gambo_liscio_show = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vite_L_gambo_liscio_show").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vite_L_filettata") != null)
			{
				// The threaded length is parsed as an integer; vite_L_gambo_liscio and
				// vite_h_testa below are parsed the same way.
				try { this.vite_L_filettata = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vite_L_filettata").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vite_L_gambo_liscio") != null)
			{
				try { this.vite_L_gambo_liscio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vite_L_gambo_liscio").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vite_fheadk") != null)
			{
				try { this.vite_fheadk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vite_fheadk").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vite_h_testa") != null)
			{
				try { this.vite_h_testa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vite_h_testa").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vite_tipo") != null)
			{
				try { this.vite_tipo = xN.Attributes.GetNamedItem("vite_tipo").Value; }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("vite_head_roak") != null)
			{
				try { this.vite_head_roak = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vite_head_roak").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("viteWT_opt") != null)
			{
				try { this.viteWT_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("viteWT_opt").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("viteWT_id") != null)
			{
				try { this.viteWT_id = xN.Attributes.GetNamedItem("viteWT_id").Value; }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("Rloc_x") != null)
			{
				try { this.Rloc_x = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rloc_x").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("Rloc_y") != null)
			{
				try { this.Rloc_y = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rloc_y").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("Rloc_trasl") != null)
			{
				try
				{str = xN.Attributes.GetNamedItem("Rloc_trasl").Value;
					// The three translations are stored pipe-separated and each part is parsed as
					// an integer. Missing parts raise an exception, which is reported.
					this.Rloc_trasl[0] = clFunctionsGen.func_converti_string_to_int(str.Split('|')[0]);
					this.Rloc_trasl[1] = clFunctionsGen.func_converti_string_to_int(str.Split('|')[1]);
					this.Rloc_trasl[2] = clFunctionsGen.func_converti_string_to_int(str.Split('|')[2]);
				}
				catch (System.Exception err) {MessageBox.Show("Impossibile caricare correttamente i dati Rloc trasl.\n Errore in fase di lettura.\n"+err.Message);}
			}
			if (xN.Attributes.GetNamedItem("barra_incollata_show") != null)
			{
				try { this.barra_incollata_show = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("barra_incollata_show").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("disegna_da_fori") != null)
			{
				try { this.disegna_da_fori = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("disegna_da_fori").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_a1_a2_rot") != null)
			{
				try { this.dist_a1_a2_rot = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("dist_a1_a2_rot").Value); }
				catch {}
			}
			if (xN.Attributes.GetNamedItem("distanza_da_piastra") != null)
			{
				try { this.distanza_da_piastra = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("distanza_da_piastra").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("preforatura") != null)
			{
				try { this.preforatura = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("preforatura").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_min_a1") != null)
			{
				try { this.dist_min_a1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_min_a1").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_min_a2") != null)
			{
				try { this.dist_min_a2 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_min_a2").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_min_a3c") != null)
			{
				try { this.dist_min_a3c = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_min_a3c").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_min_a3t") != null)
			{
				try { this.dist_min_a3t = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_min_a3t").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_min_a4c") != null)
			{
				try { this.dist_min_a4c = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_min_a4c").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_min_a4t") != null)
			{
				try { this.dist_min_a4t = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_min_a4t").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_a3d_X") != null)
			{
				try { this.dist_a3d_X = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a3d_X").Value); }
				catch { }
			}
			if (xN.Attributes.GetNamedItem("dist_min_a3_opt") != null)
			{
				try { this.dist_min_a3_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("dist_min_a3_opt").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_min_a4_opt") != null)
			{
				try { this.dist_min_a4_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("dist_min_a4_opt").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_a1") != null)
			{
				try { this.dist_a1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a1").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_across") != null)
			{
				try { this.dist_across = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_across").Value); }
				catch { }
			}
			if (xN.Attributes.GetNamedItem("dist_a2") != null)
			{
				try { this.dist_a2 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a2").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_a3") != null)
			{
				try { this.dist_a3 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a3").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_a4") != null)
			{
				try { this.dist_a4 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a4").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_a3c") != null)
			{
				try { this.dist_a3c = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a3c").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_a3t") != null)
			{
				try { this.dist_a3t = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a3t").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_a4c") != null)
			{
				try { this.dist_a4c = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a4c").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_a4t") != null)
			{
				try { this.dist_a4t = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_a4t").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("dist_status") != null)
			{
				try { this.dist_status = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("dist_status").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("libblk2D") != null)
			{
				try { this.libblk2D =xN.Attributes.GetNamedItem("libblk2D").Value; }
				catch { }
			}
			if (xN.Attributes.GetNamedItem("libblk2D_top") != null)
			{
				try { this.libblk2D_top =xN.Attributes.GetNamedItem("libblk2D_top").Value; }
				catch { }
			}
			if (xN.Attributes.GetNamedItem("libblk2D_scala_L") != null)
			{this.libblk2D_scala_L = 0;
				try {this.libblk2D_scala_L = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("libblk2D_scala_L").Value); }
				catch {}
			}
			if (xN.Attributes.GetNamedItem("libblk2D_scala_d") != null)
			{this.libblk2D_scala_d = 0;
				try {this.libblk2D_scala_d = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("libblk2D_scala_d").Value); }
				catch{}
			}
			if (xN.Attributes.GetNamedItem("Fe") != null)
			{
				try { this.Fe = xN.Attributes.GetNamedItem("Fe").Value; }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("fuk") != null)
			{
				try { this.fuk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fuk").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("fy") != null)
			{
				try { this.fy = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fy").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("fkN") != null)
			{
				try { this.fkN = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fkN").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("fkv") != null)
			{
				try { this.fkv = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fkv").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("fdN") != null)
			{
				try { this.fdN = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fdN").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("fdv") != null)
			{
				try { this.fdv = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fdv").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("faxk") != null)
			{
				try { this.faxk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("faxk").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("fheadk") != null)
			{
				try { this.fheadk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fheadk").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("FvRk") != null)
			{
				try { this.FvRk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("FvRk").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("Mrk") != null)
			{
				try { this.Mrk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Mrk").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("Vrk") != null)
			{
				try { this.Vrk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Vrk").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("km") != null)
			{
				try { this.km = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("km").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("modo_collasso") != null)
			{
				try { this.modo_collasso = xN.Attributes.GetNamedItem("modo_collasso").Value; }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("num_superfici") != null)
			{
				try { this.num_superfici = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("num_superfici").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("bullone_calibrato") != null)
			{
				try { this.bullone_calibrato = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("bullone_calibrato").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("chiodo_L_penetrazione") != null)
			{
				try { this.chiodo_L_penetrazione = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("chiodo_L_penetrazione").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("spinotto_L_tappo") != null)
			{
				try { this.spinotto_L_tappo = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("spinotto_L_tappo").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("affondamento") != null)
			{
				try { this.affondamento = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("affondamento").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("barra_incollata_lad") != null)
			{
				try { this.barra_incollata_lad = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("barra_incollata_lad").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("barra_incollata_diff_d_df") != null)
			{
				try { this.barra_incollata_diff_d_df = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("barra_incollata_diff_d_df").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("barra_incollata_alfa") != null)
			{
				try { this.barra_incollata_alfa = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("barra_incollata_alfa").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("barra_incollata_a12") != null)
			{
				try { this.barra_incollata_a12 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("barra_incollata_a12").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("barra_incollata_a34") != null)
			{
				try { this.barra_incollata_a34 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("barra_incollata_a34").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("gammaMb") != null){try {this.gammaMb = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gammaMb").Value);}
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }}
			if (xN.Attributes.GetNamedItem("gammaM2_instab") != null)
			{try {str = xN.Attributes.GetNamedItem("gammaM2_instab").Value;this.gammaM2_instab = clFunctionsGen.Array_db_from_str(str, new char[] { '|' }, false);
					// Partial factors stored pipe-separated. Any count other than three resets
					// them to the defaults 1.1, 1.05, 1.05.
					if (this.gammaM2_instab.Length != 3){ this.gammaM2_instab = new double[]{1.1,1.05,1.05}; }}
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("effetto_tirante") != null)
			{
				try { this.effetto_tirante = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("effetto_tirante").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			if (xN.Attributes.GetNamedItem("Wmax") != null)
			{
				try { this.Wmax = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Wmax").Value); }
				catch (System.Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del connettore.\n Errore in fase di lettura.\n\n" + err.Message); }
			}
			// A missing washer node only shows a message; the current washer is kept.
			if (xN.SelectSingleNode("rondella") != null) { this.rondella.xml_read(xN.SelectSingleNode("rondella")); }
			else { MessageBox.Show("Impossibile leggere i dati della rondella del connettore"); }
			if (xN.Attributes.GetNamedItem("opt_save") != null)
			{
				try { this.opt_save = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("opt_save").Value); }
				catch {}
			}
			// The hole layout is read last, and only when its node exists.
			if (xN.SelectSingleNode("foratura") != null) {this.foratura.xml_read(xN.SelectSingleNode("foratura"));}
		}
		
		/// <summary>
		/// Grade names for dowels; "esplicito" marks user-entered strengths.
		/// </summary>
		public string[] classi_spinotti = {"S235","S275","S355","esplicito"};
		/// <summary>
		/// Bolt and screw grades "a.b". calcola_fu_fy reads a·100 as fuk and b·fuk/10 as fy, so
		/// "8.8" gives 800/640. The last entry "esplicito" keeps the entered values.
		/// </summary>
		public string[] classi_bulloni = {"4.6", "4.8", "5.6", "5.8", "6.8", "8.8", "10.9", "esplicito" };			
		/// <summary>
		/// Classes for kinds other than bolts, screws and threaded bars. Indices 0-2 read fyfu and
		/// indices 3-9 map to classi_bulloni[classe-3]. Index 10 "esplicito" is also set for Anker
		/// nails.
		/// </summary>
		public string[] classi_acciaio = { "S235", "S275", "S355", "4.6", "4.8", "5.6", "5.8", "6.8", "8.8", "10.9", "esplicito" };
		public double[,] fyfu = {{235,360},{275,430},{355,510}};//fy e fu per le classi di acciaio S235, S275, S355
		public double[] diametri_bulloni = {8,10,12,14,16,18,20,22,24,27,30};
		public double[] diametri_Anker = { 4, 6};
		/// <summary>
		/// Names indexed by tipo. They also feed the block names and the "tipo_str" attribute
		/// checked on load.
		/// </summary>
		public string[] tipi = { "bullone", "chiodo", "vite", "spinotto", "barra con filettatura","barra incollata","chiodo Anker" };
		public int esiste = 1;
		public int stampa = 1;
		public int tv = 1;
		public int stampa_tab_conn = 1;
		public string descrizione_espl = "";
		public int riferimento_conn = -1;
		public int[] riferimenti_conn = new int[1];
		public string note_2D = "";
		public int disegna_3D = 1;
        /// <summary>
        /// Scratch buffer shared by both designation getters and dist_calcola_status. Reading a
        /// designation overwrites whatever text was held there.
        /// </summary>
        private string str = "";
		/// <summary>
		/// Pipe-delimited list of UI sections; dist_calcola_status also checks it for "staffaAlu"
		/// to relax the spacing minima.
		/// </summary>
		public string pg1_show = "|rond|disposizione|nfile|nconnxfila|a1|a2|a3|a4|sfalsam|";
		public string prescrizioni = "";
		//DATI MECCANICA---------------
		public string gruppo = "";
		public clRondella rondella = new clRondella();
		public double d = 12;//Diametro
		/// <summary>
		/// Negative head diameters are multiples of d: the default -2 with d=8 means 16 mm.
		/// calcola_FaxRk converts them before use.
		/// </summary>
		public double dh = -2;//Diametro della testa: se negativo = -dh volte d
		public double def_coeff_viti = 0.75;//coefficiente per il diametro efficace delle viti
		/// <summary>
		/// String of tipo digits, e.g. "35". check_tipo_get_msg and tipo_get_first_non_esclusi
		/// search it character by character.
		/// </summary>
		public string tipi_esclusi = "";
		public string vite_archivio_id = "";
		public System.Collections.Generic.List<string> Viti_archivio_List = new System.Collections.Generic.List<string>();
		/// <summary>
		/// String of tipo digits, e.g. "2", whose axial capacity comes from Nrk_espl in
		/// calcola_FaxRk.
		/// </summary>
		public string opt_Respl = "";//tipi di connettore per cui si usa la resistenza esplicita Nrk_espl
		public int duttilita = -1;
		public int bullone_calibrato;
		public int barra_filettata_dado = 2;//num dadi per barre filettate
		//Dati connessione
		public int numero_elementi = 1;
		public int numero_elementi_parz = 1;
		public string numero_elementi_str = "";
		public int numero_elementi_tot;
		public double angolo_alfa = 90;//Angolo alfa in gradi tra elementi
		public double affondamento = -1;//Affondamento dalla superficie di taglio
		public double affondamento_delta_fin;
		public double L = 50;
		public double Lnetta = 50;
		/// <summary>
		/// -1 marks no secondary length. copia_dati_da_viteWT and the length helpers set it equal
		/// to L.
		/// </summary>
		public double Lsec = -1;
		public double L_penetrazione_gambo_liscio_viti_latopunta;
		//Barra incollata------------------------------------------------
		public int barra_incollata_show;
		public double barra_incollata_alfa;
		public double barra_incollata_a12;
		public double barra_incollata_a34;
		public double barra_incollata_h;
		public double barra_incollata_beff;
		public double barra_incollata_heff;
		/// <summary>
		/// Anchorage length of a glued rod; the default -1 falls in the first band of
		/// barra_incollata_fvk_alfa (fv 4).
		/// </summary>
		public double barra_incollata_lad = -1;
		/// <summary>
		/// Hole allowance of a glued rod. Positive values keep the bond diameter at d, negative
		/// ones reduce it by that amount.
		/// </summary>
		public double barra_incollata_diff_d_df = 2;
		public string barra_incollata_modo_collasso = "";
		/// <summary>
		/// Candidate glued-rod capacities by failure mode: 0 steel (gross area), 1 bond, 2 timber
		/// tension, 3 splitting, 4 washer bearing.
		/// </summary>
		public double[] barra_incollata_Faxrk = new double[5];
		public double rondella_dado_dist;
		//INIZIO -------Chiodi specifici
		public string[] chiodo_tipi = {"chiodi lisci rotondi","chiodi lisci a gambo quadro","ad aderenza migliorata"};
		/// <summary>
		/// Index into chiodo_tipi. 0 and 1 are smooth nails (round, square shank) and 2 is improved
		/// bond; the penetration rules and Myk branch on it.
		/// </summary>
		public int chiodo_tipo = 0;
		//FINE -------Chiodi specifici
		//INIZIO ------ VITI
		public string[] vite_gambi = { "gambo filettato", "gambo liscio","viti WT a doppio filetto" };
		/// <summary>
		/// Index into vite_gambi: 0 full thread, 1 smooth shank, 2 double-thread WT. It drives the
		/// designation, effective diameter, withdrawal and spacing rules.
		/// </summary>
		public int vite_gambo = 0;
		public double spinotto_L_tappo = 0;
		public int viteWT_opt = 0;
		public string viteWT_id = "";
		public int vite_caricata_assialmente;
		public double vite_d2;
		public double vite_dk;
		public double vite_ds;
		public double vite_t_piastra;
		public double vite_head_roak = 350;
		public string vite_tipo = "";
		//FINE ------ VITI
		public int vite_disposizione_X = 0;
		public double vite_X_angolo = 0;
		public clViteWT viteWT = null;//elemento vite WT di supporto
		public double vite_FaxRk_testa = 0;//resistenza a estrazione lato testa
		public double vite_FaxRk_punta = 0;//resistenza a estrazione lato punta
		public double vite_Nrt0 = 0;
		public double vite_Vrt0 = 0;
		public int preforatura = 0;//0=no 1=sì
		//Distanze dal legno connettore
		public double dist_min_a1 = 0; public double dist_min_a2 = 0;
		public double dist_min_a2rid = 0;
		public double dist_min_a3c = 0; public double dist_min_a3t = 0;
		public double dist_min_a4c = 0; public double dist_min_a4t = 0;
		public int dist_min_a3_opt = 0;//0=max(a3c a3t) 1=a3c
		public int dist_min_a4_opt = 0;//0=max(a4c a4t) 1=a4c
		public double[] L_delta_trasv = new double[2];
		public double[] L_delta_file = new double[2];
		/// <summary>
		/// Spacing factor for steel-to-timber nail and screw joints in calcola_dist_min, applied to
		/// a1 and a2 only.
		/// </summary>
		public double dist_vite_piastra_rid = 0.7;//Rid. interassi per connessioni acciaio-legno
		/// <summary>
		/// End-distance choice for screws in X arrangement or axially loaded screws: 5 or 10 select
		/// 5·d or 10·d. The default 8 keeps 8·d in the X case and 10·d for axial screws.
		/// </summary>
		public double dist_a3d_X = 8;		
		/// <summary>
		/// 0 runs every check, 1 end and edge checks only, 3 spacing and edge checks only, and 2
		/// skips the verification (status -1).
		/// </summary>
		public int dist_opt_ver = 0;//opzione verifica distanze: 2 = non effettuata
		public double dist_a1 = 80; public double dist_a2 = 80; public double dist_a3 = 80;
		public double dist_a4;public double dist_a3c; public double dist_a3t;
		public double dist_a4c; public double dist_a4t;public double dist_across;//distanza X incrociata
		public double dist_a1_simm;
		public double dist_a2_simm;
		/// <summary>
		/// Verification result: 1 passes, 0 fails, -1 not done or not yet run.
		/// </summary>
		public int dist_status = -1;
		/// <summary>
		/// 0 normal, 1 spacings rotated (a1 checked against a2min and vice versa), 2 a1/a2 swapped.
		/// It also changes the staffaAlu limits and the detail rows.
		/// </summary>
		public int dist_a1_a2_rot = 0;//Inverte le distanze a1 e a2 con a2 e a1
		public int dist_descrizione;
		public int distanza_da_piastra = 0;
		public int disegna_da_fori;
		public clForatura foratura = new clForatura();
		public string tipo_connessione = "";
		//Parametri disegno
		public double libblk2D_scala_L;/*Coefficiente di ridimensionamento della lunghezza per la creazione del blocco in 2D*/
		public double libblk2D_scala_d;/*Coefficiente di ridimensionamento del diametro per la creazione del blocco in 2D*/
		public string colorstring = "(128,128,128)";/*Stringa col colore RGBA es (128,128,128,1) costituita da una tupla con 4 valori int es: "128|128|128|1" per ora 4° valore non usato*/
		public bool colorbylayer = true;/*false: usa colore stabilito dalla stringa colorstring*/
		public double colorTransparency = 1;/*0:scuro;1:chiaro*/
		public string layername = "kip_connettore";/*Layer utilizzato per il disegno del connettore*/
		public string libblk2D = ""; /*Nome del blocco di libreria utilizzato per il disegno 2D del connettore*/
		public string libblk2D_top = "";
		public vdmatrix MatrX;
		public vdmatrix MatrXSimm;
		public vdmatrix MatrXLocal;
		public double[] Specchia_vect;
		public System.Collections.Generic.List<double[]> ListMatrX = new System.Collections.Generic.List<double[]>();
		public string blk3Dname/*Nome del blocco utilizzato per il disegno in 3D del connettore*/
		{
			set{}
			// Block names join the kind name (spaces to "_", "barra_con_filettatura" shortened to
			// "barra"), the number, d with "." or "," turned into "_", and rounded L. Example:
			// tipo 4, numero 3, d=12.5, L=150 gives "barra3-12_5x150_blk3D".
			get{string res = this.tipi[this.tipo].Replace(" ", "_").Replace("barra_con_filettatura","barra") + this.numero + "-" + this.d.ToString().Replace(".","_").Replace(",","_") +"x"+System.Math.Round(this.L)+ "_blk3D"; return res;}
		}
		public string blk2Dname/*Nome del blocco utilizzato per il disegno in 2D del connettore*/
		{
			set{}
			get{string res = this.tipi[this.tipo].Replace(" ", "_").Replace("barra_con_filettatura","barra") + this.numero + "-" + this.d.ToString().Replace(".", "_").Replace(",", "_")+"x"+System.Math.Round(this.L) + "_blk2D"; return res;}
		}
		public string blk2DFullname/*Nome del blocco utilizzato per il disegno nelle schede*/
        {
			set{}
			get{string res = this.tipi[this.tipo].Replace(" ", "_").Replace("barra_con_filettatura","barra") + this.numero + "-" + this.d.ToString().Replace(".","_").Replace(",", "_")+ "x"+System.Math.Round(this.L) + "_blk2D_full"; return res;}
		}
		public string blk2Dname_top/*Nome del blocco utilizzato per il disegno in 2D TOP del connettore*/
		{
			set{}
			get
			{string res = this.tipi[this.tipo].Replace(" ", "_").Replace("barra_con_filettatura","barra") + this.numero + "-" + this.d.ToString().Replace(".","_").Replace(",","_")+ "x"+System.Math.Round(this.L)+ "_blk2DTop"; return res;}
		}
		public string blk2D_dettaglio/*Nome del blocco utilizzato per il disegno in 2D dettaglio del connettore*/
		{
			set{}
			// This name keeps "barra_con_filettatura" for threaded bars, e.g.
			// "barra_con_filettatura3-12x150_blk2Ddett".
			get
			{string res = this.tipi[this.tipo].Replace(" ", "_") + this.numero + "-" + this.d.ToString().Replace(".","_").Replace(",","_")+ "x"+System.Math.Round(this.L)+ "_blk2Ddett"; return res;}
		}
		public System.Collections.Generic.List<clParametro> Parametri = new System.Collections.Generic.List<clParametro>();
		//DATI MECCANICA - CALCOLATI ============================================================================================
		public double Rloc_x;
		public double Rloc_y;
		public double[] Rloc_trasl = new double[3];
		public double[] Pins = new double[3];
		public string Fe = "";
		public double fuk;/*Tensione di rottura caratteristica in N/mm²*/
		public double fy;/*Tensione di snervamento in N/mm²*/
		public double fkN;
		public double fkv;
		public double fdN;
		public double fdv;
		public double faxk;/*resistenza caratteristica a estrazione*/
		public double Ftensk;/*Resistenza caratteristica a trazione del connettore*/
		public double fheadk;/*resistenza caratteristica alla penetrazione della testa*/
		public double FC;
		/// <summary>
		/// Plate bearing cap for FvRd; negative values (default -1) mean no cap.
		/// </summary>
		public double FvRk_rifollam_piastra = -1;
		public double FvRk;
		public double Mrk;
		public double Vrk;
		public double Vrk_fune;
		public double Vrd_rifollamento_1p;
		public double km;
		/// <summary>
		/// Explicit ULS slip modulus; 0 makes km_SLU return 2/3 of km.
		/// </summary>
		public double _km_SLU = 0;
		public double chiodo_L_penetrazione = 0;
		public double vite_L_filettata;
		public double vite_L_gambo_liscio;
		public int vite_L_gambo_liscio_show;
		public double vite_fheadk = 0;
		public double vite_h_testa = 0;
		public double fax_espl = 0;//valore esplicito di faxk
		public double Nrk_espl;
		public double Vrk_espl;
		public double Myk_espl;
		public double _kser = 0;
		public double FaxkRk = 0;/*Capacità portante caratteristica a estrazione*/
		/// <summary>
		/// 0 uses the full count, 1 counts every element as effective. Larger values compute nef on
		/// this many elements and scale it up; values above numero_elementi are reset to 0 by
		/// nef().
		/// </summary>
		public int nelem_nef;//1 = tutti gli elementi sono efficaci
		/// <summary>
		/// A positive value is returned by nef() at once, bypassing every formula.
		/// </summary>
		public double nef_espl = 0;
		public double Fki;
		public double Wmax;
		public string modo_collasso = "";
		public int num_superfici = 1;
		public int num_superfici_Joh = 1;
		public double gammaMb = 1.25;
		/// <summary>
		/// Three partial factors; xml_read restores these defaults when a saved list does not have
		/// exactly three values.
		/// </summary>
		public double[] gammaM2_instab = new double[] { 1.1, 1.05, 1.05 };
		public System.Collections.Generic.List<string[]> List_Fvrk_Joh = new System.Collections.Generic.List<string[]>();
		public string classe_str = "";
		public int effetto_tirante = 1;
        public double barra_filettata_L_ancoraggio;
	}
}
