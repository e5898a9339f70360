/*
 * Holds the properties of one timber or wood-panel material (class, family, type, density,
 * strengths and moduli) and derives design values from them: partial safety factors by code, creep
 * factor by service class, a shear crack factor, compressive strength at an angle to the grain,
 * and fire charring depth. Data come in three ways: update_data sets one field from text, xml_read
 * applies whatever attributes and child elements a node carries, and caricadati_daArchivioXML
 * finds the archive entry with the same classe and loads it through xml_read_Archivio. xml_write
 * builds the element that xml_read reads back, and copia_da_legno uses that round trip to copy
 * another instance. Most derived values branch on the lower-case prefix of classe, so classe must
 * be set before they are asked for.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Linq;

namespace ixraVel
{
/// <summary>
/// One material record whose public fields are read and written directly by other code; nothing
/// here keeps famiglia and tipo in step with classe except determina_famiglia and determina_tipo
/// when they are called.
/// </summary>
public class clMaterialeLegno
{
	// contatore dei materiali nell'archivio
	public int numero;
	
	public String descrizione = "";
	public String nome = "";
	/// <summary>
	/// With this default a fresh instance counts as glued laminated in is_lamellare, gammaM_fond
	/// and kcr_taglio until classe is replaced.
	/// </summary>
	public String classe = "GL24h";
	/// <summary>
	/// kdef takes its own parameter with this name, which hides this field inside that method, so
	/// the field does not affect kdef.
	/// </summary>
	public int classe_servizio = 1;
	public String limitazioni = "";
	
	// layer e color dell'oggetto
	public VDProLib5.vdLayer layer;
	public VDProLib5.vdColor color;
	
	// valori caratteristici DM2008
	public String famiglia;
	/// <summary>
	/// A value of 1 makes a glued laminated class count as hardwood type in determina_famiglia and
	/// determina_tipo; any other value leaves it softwood type. It travels through XML as the GLfam
	/// attribute or element.
	/// </summary>
	public int lamellare_famiglia;
	/// <summary>
	/// Used only by gammaM_fond when Norma is 2, where it lowers the factor step by step; xml_read
	/// accepts it as col18 or colonna_DM2018.
	/// </summary>
	public int colonna_DM2018;
	public String tipo; // tipo strutturale per i lamellari equivale alla famiglia ( = 0 o conifere)
	
	/// <summary>
	/// Compared against fixed thresholds (290, 450, 480) in fuoco_get_betan_legno to pick the
	/// charring rate, and copied into rom by xml_read when rom is still zero.
	/// </summary>
	public double rok; // massa volumica caratteristica
	public double rom; // massa volumica media
	public double fmk; // resitenza caratteristica a flessione
	public double ft0k; // resistenza caratteristica a trazione parallela
	public double ft90k; // res. caratteristica a trazione ortogonale
	/// <summary>
	/// fck_alfa returns this value at an angle of 0 and falls toward kc90 * fc90k as the angle
	/// approaches a right angle.
	/// </summary>
	public double fc0k; // res. caratter. a compress. parallela
	public double fc90k; // res. caratter. a compress. ortogonale
	/// <summary>
	/// kcr_taglio divides a fixed value by this, so a zero here is handled there as a separate case
	/// returning 1.
	/// </summary>
	public double fvk; // res. caratter. a taglio parallelo alla fibratura
	/// <summary>
	/// When an archive load leaves this at zero, caricadati_daArchivioXML fills it as 2 * ft90k.
	/// </summary>
	public double frk; // res. caratter. di rotolamento
	public double E0m; // modulo medio E parallelo
	public double E90m; // modulo medio E ortogonale
	public double E005; // modulo dei 5% di confidenza E parallelo
	public double E9005; // modulo dei 5% di confidenza E ortogonale
	public double Gm; // modulo medio G integra
	public double G05; // modulo al 5% di confidenza G 
	public double Gr05; // modulo al 5% di confidenza G di rotolamento
	public double Grm; // modulo medio G di rotolamento
	public double fh0k; // resistenza caratteristica a rifollamento
	/// <summary>
	/// Read by xml_read and settable through update_data, but not written by xml_write, so it does
	/// not pass through copia_da_legno.
	/// </summary>
	public double fhk_alfa; // valore di riferimento rifollamento
	/// <summary>
	/// Like gammaM_serv, read by xml_read only from an attribute and not written by xml_write, so a
	/// copy keeps the target's own value.
	/// </summary>
	public double gammaM_ecc = 1.0; // momento aggiuntivo per eccentricità realizzativa del collegamento
	public double gammaM_serv = 1.0; // per le verifiche allo SLE = 1 per il momento
	/// <summary>
	/// Index into tipi_pannello; xml_read checks a tipo_pannello_str entry against the label at
	/// this index, for example 1 gives "OSB/3".
	/// </summary>
	public int tipo_pannello = 0; // il tipo di tegola in generale serve per determinare kcr tra le altre cose
	public String[] tipi_pannello = {"OSB/4", "OSB/3", "compensato", "LVL", "di particelle", "di fibre"};
	
	/// <summary>
	/// Not written by xml_write, so copia_da_legno keeps the target's value; xml_read and
	/// xml_read_Archivio read it from an element, and xml_read also from an attribute.
	/// </summary>
	public int utente;
	// il parametro utente serve d'ora in avanti per determinare 
	// se un elemento del db legno e' caricato dall'utente o e' interna (per modificare o meno la presentazione nella dialog)
	// se utente = 0 dato interno al programma
	// se utente = 1 dato inserito dall'utente -> modificabile
	
	// copia in this tutti i dati di legno origine
	public void copia_da_legno(clMaterialeLegno legno_origine)
	{
		// A null source leaves every field of this instance unchanged.
		if (legno_origine == null) { return; }
		// The scratch document only supplies the factory for the new element; the element is never
		// appended to it, and xml_read reads from the detached node.
		XmlDocument xml_destinazione = new XmlDocument();
		XmlNode xNode = legno_origine.xml_write(ref xml_destinazione);
		// Fields that xml_write does not emit (utente, fhk_alfa, gammaM_ecc, gammaM_serv, layer,
		// color) keep their current values here.
		this.xml_read(xNode);
	}
	
	/// <summary>
	/// Returns the fixed factor 1.2 whatever sigma_c is passed.
	/// </summary>
	public double frk_increm_compr(double sigma_c)
	{
		// incremento della res a rotol per compressione verticale
		return 1.2;
	}
	
	/// <summary>
	/// Norma selects the code: 0 and 1 give one value for solid timber and one for any classe
	/// containing "gl" in any case; 2 adjusts by colonna_DM2018; any other Norma leaves the result
	/// at 0.
	/// </summary>
	public double gammaM_fond(int Norma)
	{
		double gamma_val = 0;
		// DM14/09/2005, par.4.4.5
		// tab. 4.6: per elementi in legno massiccio gm = 1.3 
		//           per elementi in legno lamellare gm = 1.25
		if (Norma == 0)
		{
			gamma_val = 1.3;
			if (classe.ToLower().Contains("gl"))
			{ gamma_val = 1.25; }
		}
		
		// DM08, par.4.4.6, tab. 4.22 (gammaM per le combinazioni fondamentali)
		if (Norma == 1)
		{
			gamma_val = 1.5;
			if (classe.ToLower().Contains("gl"))
			{ gamma_val = 1.45; }
		}
		
		if (Norma == 2)
		{
			// Worked values: solid timber with column 0 gives 1.5 and column 1 gives 1.45; a "gl"
			// class gives 1.45 for column 0 and 1.35 for column 1.
			gamma_val = 1.5 - 0.05 * colonna_DM2018;
			if (classe.ToLower().Contains("gl"))
			{ gamma_val = 1.45 - 0.1 * colonna_DM2018; }
			// This check runs last, so column 2 yields 1.5 for every class, overriding the two
			// formulas above.
			if (colonna_DM2018 == 2)
			{ gamma_val = 1.5;}
		}	
		return gamma_val;
	}
	
	/// <summary>
	/// Sets one field named by what from the text valstr; the text is converted to a double once
	/// before the switch, and only the numeric cases use that result. Keys are exact,
	/// case-sensitive field names; an unknown key changes nothing, and fh0k, tipo_pannello,
	/// limitazioni and utente have no case here.
	/// </summary>
	public void update_data(String what, String valstr)
	{
		// this methods must be used to update data in running program
		// example: updating field of legno from dialog before updating the program variables
		
		double valdouble = clFunctionsGen.func_converti_stringE_to_db(valstr); 
		
		switch (what)
		{

			// Text and integer fields take valstr as given or through the integer conversion, with
			// no range check.
			case "descrizione":
				this.descrizione = valstr;
				break;

			case "numero":
				this.numero = clFunctionsGen.func_converti_string_to_int(valstr);
				break;

			case "nome":
				this.nome = valstr;
				break;

			case "classe":
				this.classe = valstr;
				break;
			case "famiglia":
				this.famiglia = valstr;
				break;
			case "colonna_DM2018":
				this.colonna_DM2018 = clFunctionsGen.func_converti_string_to_int(valstr);
				break;
			case "lamellare_famiglia":
				this.lamellare_famiglia = clFunctionsGen.func_converti_string_to_int(valstr);
				break;
			case "tipo":
				this.tipo = valstr;
				break;

			case "rok":
				// Every numeric case skips negative input and keeps the old value; zero is
				// accepted, so "0" clears a property.
				if (valdouble < 0.0) { break; }
				rok = valdouble;
				break;
			case "rom":
				if (valdouble < 0.0) { break; }
				rom = valdouble;
				break;
			case "fmk":
				if (valdouble < 0.0) { break; }
				fmk = valdouble;
				break;
			case "ft0k":
				if (valdouble < 0.0) { break; }
				ft0k = valdouble;
				break;
			case "ft90k":
				if (valdouble < 0.0) { break; }
				ft90k = valdouble;
				break;
			case "fc0k":
				if (valdouble < 0.0) { break; }
				fc0k = valdouble;
				break;
			case "fc90k":
				if (valdouble < 0.0) { break; }
				fc90k = valdouble;
				break;
			case "fvk":
				if (valdouble < 0.0) { break; }
				fvk = valdouble;
				break;
			case "frk":
				if (valdouble < 0.0) { break; }
				frk = valdouble;
				break;
			case "E0m":
				if (valdouble < 0.0) { break; }
				E0m = valdouble;
				break;
			case "E90m":
				if (valdouble < 0.0) { break; }
				E90m = valdouble;
				break;
			case "E005":
				if (valdouble < 0.0) { break; }
				E005 = valdouble;
				break;
			case "E9005":
				if (valdouble < 0.0) { break; }
				E9005 = valdouble;
				break;
			case "Gm":
				if (valdouble < 0.0) { break; }
				Gm = valdouble;
				break;
			case "G05":
				if (valdouble < 0.0) { break; }
				G05 = valdouble;
				break;
			case "Gr05":
				if (valdouble < 0.0) { break; }
				Gr05 = valdouble;
				break;
			case "Grm":
				if (valdouble < 0.0) { break; }
				Grm = valdouble; // rotolamento dello 0,005
				break;
				
			case "fhk_alfa":
				if (valdouble < 0.0) { break; }
				fhk_alfa = valdouble; // rifollamento dello 0,005
				break;
				
			// gammaM_fond is computed by the method of that name from classe and colonna_DM2018,
			// so this key is accepted and has no effect.
			case "gammaM_fond":
				break;	
			case "gammaM_serv":
				if (valdouble < 0) { break;}
				gammaM_serv = valdouble;
				break;
			case "gammaM_ecc":
				if (valdouble < 0.0) { break;}
				gammaM_ecc = valdouble;
				break;	
		}
		
	}
	
	/// <summary>
	/// Derives famiglia and tipo from the classe prefix; the checks are separate ifs, so a later
	/// match overwrites an earlier one. Example: "C24" gives conifere/massiccio, "D30" gives
	/// latifoglie/latifoglie, "GL28h" gives lamellare/conifere (or latifoglie when
	/// lamellare_famiglia is 1). A classe matching none, such as "LVL", leaves both fields as they
	/// were.
	/// </summary>
	public void determina_famiglia()
	{
		// determina tipo e classe dal campo classe
		
		if (classe.ToLower().StartsWith("c"))
		{
			famiglia = "conifere";
			tipo = "massiccio";
		}
		
		if (classe.ToLower().StartsWith("d"))
		{
			famiglia = "latifoglie";
			tipo = famiglia;
		}
		
		if (classe.ToLower().StartsWith("gl") || classe.ToLower().StartsWith("gh"))
		{
			
			famiglia = "lamellare";
			tipo = "conifere"; // i lamellari sono considerati tipo conifere
			// eccetto quando indicato come lamellare tipo latifoglie
			if (lamellare_famiglia == 1)
			{
				tipo = "latifoglie";
			}
				
		}
		
		// Unlike the prefix checks this test is case-sensitive and matches "OSB" anywhere, and it
		// copies classe into tipo, for example "OSB/3".
		if (classe.Contains("OSB"))
		{
			tipo = classe;
			famiglia = "OSB";
		}
	}
	
	/// <summary>
	/// Same "gl"/"gh" prefix test used in determina_famiglia and kcr_taglio, case-insensitive.
	/// </summary>
	public bool is_lamellare()
	{
		if (classe.ToLower().StartsWith("gl") || classe.ToLower().StartsWith("gh"))
		{ return true; }
		return false;
	}
	
	/// <summary>
	/// The constant 7 mm is scaled by fuoco_k0 inside fuoco_def.
	/// </summary>
	public double fuoco_d0()
	{
		// spessore teorico di carbonizzazione (mm) indipendente dai materiali
		return 7;
	}
	
	/// <summary>
	/// Adds the char layer betan * t to k0(t) * d0. Example for softwood glulam with rok 380 (rate
	/// 0.7): t = 30 gives 21 + 1 * 7 = 28 mm, t = 10 gives 7 + 0.5 * 7 = 10.5 mm. The rate is taken
	/// from this instance's own classe and rok; legno only matters through the null check, where
	/// null gives rate 0 and leaves just k0 * d0.
	/// </summary>
	public double fuoco_def(ref clMaterialeLegno legno, int is_xlam, double t)
	// restituisce lo spessore di carbonizzazione efficace del layer oggetto
	// pesso in profondita' dall'esterno verso l'interno
	{
		double betan_l;
		double dchar;

		// Calling this first refreshes famiglia and tipo from classe as a side effect on this
		// instance.
		betan_l = fuoco_get_betan_legno(ref legno, is_xlam);
		dchar = fuoco_dchar(betan_l, t);

		return dchar + fuoco_k0(t) * fuoco_d0();
	}
	
	/// <summary>
	/// Linear ramp from 0 at t = 0 to 1 at t = 20 minutes, constant 1 after that.
	/// </summary>
	public double fuoco_k0(double t)
	{
		// fattore di correzione che permette di tener conto delle fessure
		// iniziali lungo il bordo tra la carbonizzazione e il legno
		
		if (t < 0) { return 0; }
		
		// Example: t = 5 gives 0.25, t = 15 gives 0.75.
		if (t < 20) { return t / 20; }
		
		return 1.0;
	}
	
	/// <summary>
	/// No clamping, so a negative t gives a negative depth; fuoco_k0 on the other hand returns 0
	/// for negative t.
	/// </summary>
	public double fuoco_dchar(double betan, double t)
	{
		// calcola la profondita' di carbonizzazione (mm)
		// dipendentemente dalla velocita' di char e dal tempo di esposizione
		// betan in in mm/min -> (mm/h / 60)
		// t tempo di esposizione in minuti
		
		return betan * t;
	}
	
	
	/// <summary>
	/// Returns the charring rate in mm/min from a fixed sequence of checks where the first match
	/// wins; anything that matches none, including softwood below rok 290, gets the default 0.8.
	/// Example: "D30" with rok 530 becomes latifoglie and returns 0.55; "GL24h" with rok 385
	/// returns 0.7.
	/// </summary>
	public double fuoco_get_betan_legno(ref clMaterialeLegno legno, int is_xlam)
	{
		// determina la velocita' di combustione del materiale
		// in base alla famiglia e alla densita
		// betan e' la velocita di combustione misurato in mm/min
		
		if (legno == null) { return 0.0; }
		// Overwrites famiglia and tipo from classe before they are tested, so values loaded from
		// XML for these fields are replaced whenever classe has a recognised prefix.
		determina_famiglia();
		
		double betan = 0.8;
		
		if (famiglia == "conifere" && rok >= 290)
		{
			return 0.8;
		}
		
		if (famiglia == "conifere" && rok >= 290)
		{
			return 0.8;
		}
		
		// Reached only by laminated classes, whose tipo determina_famiglia sets to conifere unless
		// lamellare_famiglia is 1.
		if (famiglia == "lamellare" && rok >= 290 && tipo == "conifere")
		{
			return 0.7;
		}
		// Because the checks above return first, the xlam flag only changes the result when
		// neither of the earlier softwood conditions matched.
		if (is_xlam == 1)
		{
			if (tipo == "conifere" || famiglia == "conifere")
			{
				if (rok >= 290.0)
				{
					return 0.75;
				}
			}
		}
		// Exact, case-sensitive match on "LVL"; determina_famiglia does not change famiglia or
		// tipo for this class.
		if (this.classe == "LVL" && this.rok >= 480)
		{
			return 0.7;
		}
		
		// Denser hardwood is tested first so that rok 450 or above gets 0.55 and only 290 up to
		// 450 falls to 0.7 in the next block.
		if (famiglia == "latifoglie" || tipo == "latifoglie")
		{
			if (rok >= 450)
			{
				return 0.55;
			}
		}
		
		if (famiglia == "latifoglie" || tipo == "latifoglie")
		{
			if (rok >= 290)
			{
				return 0.7;
			}
		}
		// per materiali sconosciuti il valore di default e' il piu' precauzionale
		return betan;

	}
	
	/// <summary>
	/// Returns min(1, limit / fvk), with limit 2.5 for "gl"/"gh" classes and 2.0 for classes
	/// starting with "c" or "d"; other classes return 1. Example: fvk 3.5 for glulam gives 0.714,
	/// fvk 4.0 for C24 gives 0.5, fvk 2.0 for glulam gives 1.25 capped to 1.
	/// </summary>
	public double kcr_taglio()
	{
		// estrae il fattore di incremento della res. a taglio per fessurazioni
		string cp = this.classe.ToLower();
		
		// Returns 1 before any division when fvk is zero.
		if (this.fvk == 0.0)
		{ return 1.0;}
		
		double kcr = 1.0;
		// per i legni lamellari
		if (cp.StartsWith("gl") || cp.StartsWith("gh"))
		{
			kcr = 2.5 / this.fvk;
		}
		if (cp.StartsWith("c") || cp.StartsWith("d"))
		{
			kcr = 2.0 / this.fvk;
		}
		
		// The cap keeps the factor from raising the shear strength when fvk is below the limit.
		kcr = Math.Min(1.0, kcr);
		return kcr;
	}
	
	/// <summary>
	/// Sets only tipo, leaving famiglia alone; for a "d" class it copies whatever famiglia already
	/// holds, so famiglia must be loaded first. Classes matching none of the prefixes, including
	/// OSB, keep their tipo.
	/// </summary>
	public void determina_tipo()
	{
		if (classe.ToLower().StartsWith("c"))
		{
			tipo = "massiccio";
		}
		if (classe.ToLower().StartsWith("d"))
		{
			tipo = this.famiglia;
		}
		
		if (this.classe.ToLower().StartsWith("gl") || this.classe.ToLower().StartsWith("gh"))
		{
			tipo = "conifere";
			if (this.lamellare_famiglia == 1)
			{
				tipo = "latifoglie";
			}
		}
	}
	/// <summary>
	/// Strength for a load at angle alfa (radians) to the grain: fc0k / (sin² alfa * fc0k / (kc90 *
	/// fc90k) + cos² alfa). Example with fc0k 24, fc90k 2.5, kc90 1, alfa = π/4: rap = 9.6, dn =
	/// 0.5 * 9.6 + 0.5 = 5.3, result 4.53. At 0 the result is fc0k, at π/2 it is kc90 * fc90k.
	/// </summary>
	public double fck_alfa(double alfa, double kc90 = 1)
	{
		// A negative angle is made positive on the first pass, so the loop body runs at most once.
		while (alfa < 0.0)
		{
			alfa = Math.Abs(alfa);
		}
		if (alfa < 0.0) { return  0.0; } // legno disallineato fortemente -> non e' possibile schiacciare orizzontalmente
		
		// Angles of 10 radians or more return 0 before the reduction loop runs.
		if (alfa >= 10.0)
		{ return 0.0; }
		
		// Subtracts π/2 until the angle lies in [0, π/2]; example: 2.0 becomes 2.0 - 1.5708 =
		// 0.429.
		while (true)
		{
			if (alfa >= 0.0 && alfa <= Math.PI/2) { break; }
			alfa = alfa - Math.PI/2;
		}
		
		double rap = this.fc0k / (kc90 * this.fc90k);
		double dn = Math.Pow(Math.Sin(alfa), 2) * rap + Math.Pow(Math.Cos(alfa), 2);
		double fck = this.fc0k / dn;
		return fck;
	}
	
	/// <summary>
	/// Creep factor by service class 1 to 3: timber uses {0.6, 0.8, 2.0}, "OSB/3" and "OSB/4" use
	/// {1.5, 2.25, 0}, "OSB/2" uses {2.25, 0, 0}, matched exactly and case-sensitively. Example:
	/// C24 in class 2 gives 0.8.
	/// </summary>
	public double kdef(int classe_servizio)
	{
		double kdef0 = 0.0;
		try
		{
			double[] kdef3d = {0.6, 0.8, 2.0};
			
			if (classe == "OSB/3" || classe == "OSB/4")
			{
				kdef3d = new double[] {1.5, 2.25, 0.0};
			}
			
			if (classe == "OSB/2")
			{
				kdef3d = new double[] { 2.25, 0.0, 0.0};
			}
				
			// A class outside 1..3 throws an index exception, which the empty catch turns into a
			// return of 0.
			kdef0 = kdef3d[classe_servizio-1];
		}
		catch
		{
			
		}
		return kdef0;
	}
	
	/// <summary>
	/// Loads the archive entry whose classe equals this.classe into this instance; an empty
	/// filename points to files/ArchivioLegno.xml under the application start folder.
	/// </summary>
	public void caricadati_daArchivioXML(String filename = "")
	{
		// utilizza un file di archivio xml per determinare le proprietà di un materiale legno scegliendo tra le varie classi
				
		if (filename == "")
		{
			filename = System.IO.Path.Combine(Application.StartupPath, System.IO.Path.Combine("files", "ArchivioLegno.xml"));
		}
		
		// A missing file shows an error box and returns with every field unchanged.
		if (!File.Exists(filename))
		 {
		 	MessageBox.Show("Impossibile leggere i dati del materiale legno dal file " + filename + ":\n file non trovato!", "lettura file legno", 
		 	                MessageBoxButtons.OK, MessageBoxIcon.Error);
		 	return;
		 }
		
		XmlDocument docfilexml = new XmlDocument();
		// With no resolver, external resources such as a DTD are not fetched while loading.
		docfilexml.XmlResolver = null;
		docfilexml.Load(filename);
		
		//dalla versione 1.5.8345 e' prevista la rinomina di
		// archivio in ArchivioMateriali
		XmlNode node = docfilexml.SelectSingleNode("archivio");
		
		// Either root name is accepted; with neither the method returns silently.
		if (node == null)
			node = docfilexml.SelectSingleNode("ArchivioMateriali");
		
		if (node == null)
		{ return; }
		
		// cicla sull'intera lista di materiali archiviati nel file che abbiano etichetta legno
		// dalla versione 1.5.8345 viene rinominata la voce nell'archivio da legno a Legno/MaterialeLegno
		XmlNodeList nodelist = node.SelectNodes("legno");
		
		// Entries are looked up first as direct legno children, then as MaterialeLegno under
		// Legno.
		if (nodelist.Count == 0)
			nodelist = node.SelectNodes("Legno/MaterialeLegno");
		
		// Only the first entry whose classe text equals this.classe exactly is loaded. An entry
		// without a classe child throws out of this method, since that lookup is outside the try.
		foreach (XmlNode xnodematerialelegno in nodelist)
		{
			// verifica il materiale
			if (xnodematerialelegno.SelectSingleNode("classe").InnerText == this.classe)
			{
				// legge il materiale e intanto cambia i dati
				try 
				{
					// xml_read_Archivio catches its own exceptions, so control normally reaches
					// the break even when loading stopped midway.
					this.xml_read_Archivio(xnodematerialelegno);
					
					// Fills a missing rolling shear strength from the transverse tensile one;
					// example ft90k 0.5 gives frk 1.0. An archive entry without frk leaves the
					// previous frk, and this fires only if that is zero.
					if (frk == 0.0)
					{
						frk = 2.0 * ft90k;
					}
					
					// A tipo that was never assigned is null, which does not equal the empty
					// string, so determina_tipo runs only when tipo holds "".
					if (tipo == "")
					{
						this.determina_tipo();
					}
					// Stops at the first matching entry; a later duplicate classe is never read.
					break;
				}
				catch (Exception ee)
				{
					MessageBox.Show("Impossibile leggere i dati del materiale legno per la classe " + classe + " :\n " + ee.Message
					                , "lettura file legno",
					                MessageBoxButtons.OK, MessageBoxIcon.Error);
					
				}
			}
			
		}
		
	}
	 	
	/// <summary>
	/// Builds a detached MaterialeLegno element in xDoc; the caller must append it. numero,
	/// descrizione and nome go out both as attributes and as child elements, while utente,
	/// fhk_alfa, gammaM_ecc and gammaM_serv are not written.
	/// </summary>
	public XmlNode xml_write(ref XmlDocument xDoc)
	{
		XmlElement xitem = xDoc.CreateElement("MaterialeLegno");
		
		xitem.SetAttribute("numero", numero.ToString());
		xitem.SetAttribute("descrizione", descrizione);
		xitem.SetAttribute("nome", nome);
		// Trasferisce tutti i parametri in un xmlnode
		
		XmlNode xsubitem = xDoc.CreateElement("nome");
		xsubitem.InnerText = nome;
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("classe");
		xsubitem.InnerText = this.classe;
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("numero");
		xsubitem.InnerText = this.numero.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("descrizione");
		xsubitem.InnerText = this.descrizione;
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("famiglia");
		xsubitem.InnerText = this.famiglia;
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("colonna_DM2018");
		xsubitem.InnerText = this.colonna_DM2018.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("tipo");
		xsubitem.InnerText = this.tipo;
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("lamellare_famiglia");
		xsubitem.InnerText = this.lamellare_famiglia.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("limitazioni");
		xsubitem.InnerText = this.limitazioni;
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("rok");
		// Doubles are formatted with the default ToString, which follows the current culture's
		// number format.
		xsubitem.InnerText = this.rok.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("rom");
		xsubitem.InnerText = this.rom.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("fmk");
		xsubitem.InnerText = this.fmk.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("ft0k");
		xsubitem.InnerText = this.ft0k.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("ft90k");
		xsubitem.InnerText = this.ft90k.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("fc0k");
		xsubitem.InnerText = this.fc0k.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("fc90k");
		xsubitem.InnerText = this.fc90k.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("fvk");
		xsubitem.InnerText = this.fvk.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("frk");
		xsubitem.InnerText = this.frk.ToString();
		xitem.AppendChild(xsubitem);

		xsubitem = xDoc.CreateElement("E0m");
		xsubitem.InnerText = this.E0m.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("E90m");
		xsubitem.InnerText = this.E90m.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("E005");
		xsubitem.InnerText = this.E005.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("E9005");
		xsubitem.InnerText = this.E9005.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("Gm");
		xsubitem.InnerText = this.Gm.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("G05");
		xsubitem.InnerText = this.G05.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("Gr05");
		xsubitem.InnerText = this.Gr05.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("Grm");
		xsubitem.InnerText = this.Grm.ToString();
		xitem.AppendChild(xsubitem);
		
		xsubitem = xDoc.CreateElement("fh0k");
		xsubitem.InnerText = this.fh0k.ToString();
		xitem.AppendChild(xsubitem);
		
		// Only the index is written; the tipo_pannello_str label that xml_read can check is not
		// produced here.
		xsubitem = xDoc.CreateElement("tipo_pannello");
		xsubitem.InnerText = this.tipo_pannello.ToString();
		xitem.AppendChild(xsubitem);
		
		// xml_read restores lamellare_famiglia from this GLfam attribute; it does not read the
		// lamellare_famiglia child element written above.
		xitem.SetAttribute("GLfam", this.lamellare_famiglia.ToString());
				
		return xitem;
	}

	/// <summary>
	/// Applies whatever the node supplies and leaves every other field unchanged, so it also works
	/// as a partial update. Each field is read first from an attribute and then from a child
	/// element, so the element wins when both exist. A conversion error shows a message box and
	/// reading goes on with the next field.
	/// </summary>
	public void xml_read(XmlNode xN)
	// legge tutti i dati che possono essere specificati in ingresso ad xN
	{
		String tmps = "";
		
		// Conversion is done by clFunctionsGen; errors thrown there are shown to the user and the
		// field keeps its previous value.
		if (xN.Attributes.GetNamedItem("numero") != null)
		{
			try
			{ numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value); } 
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		
		if (xN.SelectSingleNode("numero") != null)
		{
			try
			{numero = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("numero").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		
		if (xN.Attributes.GetNamedItem("descrizione") != null)
		{
			try
			{ descrizione = xN.Attributes.GetNamedItem("descrizione").Value; }
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("descrizione") != null)
		{
			try
			{ descrizione = xN.SelectSingleNode("descrizione").InnerText; }
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);	
			}
		}
		
		if (xN.Attributes.GetNamedItem("nome") != null)
		{
			try
			{ nome = xN.Attributes.GetNamedItem("nome").Value;}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);	
			}
		}
		if (xN.SelectSingleNode("nome") != null)
		{	
			try
			{ nome = xN.SelectSingleNode("nome").InnerText; }
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.Attributes.GetNamedItem("classe") != null)
		{
			try
			{ classe = xN.Attributes.GetNamedItem("classe").Value; }
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.SelectSingleNode("classe") != null)
		{
			try
			{ classe = xN.SelectSingleNode("classe").InnerText;}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.Attributes.GetNamedItem("famiglia") != null)
		{
			try
			{famiglia = xN.Attributes.GetNamedItem("famiglia").Value;}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.SelectSingleNode("famiglia") != null)
		{
			try
			{famiglia = xN.SelectSingleNode("famiglia").InnerText;}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		
		// The GLfam name, not lamellare_famiglia, is the one this reader recognises for that
		// field.
		if (xN.Attributes.GetNamedItem("GLfam") != null)
		{
			try
			{lamellare_famiglia = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("GLfam").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.SelectSingleNode("GLfam") != null)
		{
			try
			{lamellare_famiglia = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("GLfam").InnerText);}
			catch (Exception ee)
			{ 
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		
		// Unlike most fields, errors for limitazioni and utente are dropped without a message.
		if (xN.Attributes.GetNamedItem("limitazioni") != null)
		{
			try
			{ limitazioni = xN.Attributes.GetNamedItem("limitazioni").Value;}
			catch (Exception)
			{
			}
		}
		if (xN.SelectSingleNode("limitazioni") != null)
		{
			try
			{ limitazioni = xN.SelectSingleNode("limitazioni").InnerText;}
			catch (Exception)
			{
			}
		}
		
		if (xN.Attributes.GetNamedItem("utente") != null)
		{
			try
			{ utente = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("utente").Value); }
			catch (Exception)
			{
			}
		}
		if (xN.SelectSingleNode("utente") != null)
		{
			try
			{ utente = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("utente").InnerText);}
			catch (Exception)
			{
			}
		}
		
		
		if (xN.Attributes.GetNamedItem("tipo") != null)
		{
			try
			{tipo = xN.Attributes.GetNamedItem("tipo").Value;}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("tipo") != null)
		{
			try
			{tipo = xN.SelectSingleNode("tipo").InnerText;}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		
		// Three sources are read in turn (col18 attribute, col18 element, colonna_DM2018 element);
		// the last present wins, and xml_write uses the colonna_DM2018 element.
		if (xN.Attributes.GetNamedItem("col18") != null)
		{
			try
			{ colonna_DM2018 = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("col18").Value); }
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("col18") != null)
		{
			try
			{ colonna_DM2018 = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("col18").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		
		if (xN.SelectSingleNode("colonna_DM2018") != null)
		{
			try
			{ colonna_DM2018 = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("colonna_DM2018").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		
		if (xN.Attributes.GetNamedItem("rok") != null)
		{
			try
			{ rok = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("rok").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.SelectSingleNode("rok") != null)
		{
			try
			{rok = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("rok").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.Attributes.GetNamedItem("rom") != null)
		{
			try
			{rom = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("rom").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.SelectSingleNode("rom") != null)
		{
			try
			{rom = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("rom").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		
		// Runs after both densities are read, so a node with rok 385 and no rom, or rom 0, gives
		// rom 385; a zero rom already held before the call is filled too.
		if (rom == 0)
		{
			rom = rok;
		}
		
		if (xN.Attributes.GetNamedItem("fmk") != null)
		{
			try
			{ fmk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fmk").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
						
		}
		if (xN.SelectSingleNode("fmk") != null)
		{
			try
			{fmk = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("fmk").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.Attributes.GetNamedItem("ft0k") != null)
		{
			try
			{ft0k = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ft0k").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.SelectSingleNode("ft0k") != null)
		{
			try
			{ft0k = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("ft0k").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.Attributes.GetNamedItem("ft90k") != null)
		{
			try
			{ft90k = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ft90k").Value);}
			catch(Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.SelectSingleNode("ft90k") != null)
		{
			try
			{ft90k = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("ft90k").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.Attributes.GetNamedItem("fc0k") != null)
		{
			try
			{fc0k = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fc0k").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("fc0k") != null)
		{
			try
			{fc0k = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("fc0k").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.Attributes.GetNamedItem("fc90k") != null)
		{
			try
			{fc90k = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fc90k").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
			
		}
		if (xN.SelectSingleNode("fc90k") != null)
		{
			try
			{fc90k = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("fc90k").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.Attributes.GetNamedItem("fvk") != null)
		{
			try
			{fvk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fvk").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("fvk") != null)
		{
			try
			{fvk = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("fvk").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.Attributes.GetNamedItem("frk") != null)
		{
			try
			{frk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("frk").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("frk") != null)
		{
			try
			{frk = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("frk").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.Attributes.GetNamedItem("E0m") != null)
		{
			try
			{E0m = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("E0m").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("E0m") != null)
		{
			try
			{E0m = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("E0m").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.Attributes.GetNamedItem("E90m") != null)
		{
			try
			{
				E90m = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("E90m").Value);
			}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("E90m") != null)
		{
			try
			{E90m = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("E90m").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.Attributes.GetNamedItem("E9005") != null)
		{
			try
			{E9005 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("E9005").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("E9005") != null)
		{
			try
			{E9005 = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("E9005").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.Attributes.GetNamedItem("E005") != null)
		{
			try
			{E005 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("E005").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("E005") != null)
		{
			try
			{E005 = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("E005").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.Attributes.GetNamedItem("Gm") != null)
		{
			try
			{Gm = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Gm").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("Gm") != null)
		{
			try
			{Gm = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("Gm").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.Attributes.GetNamedItem("G05") != null)
		{
			try
			{G05 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("G05").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("G05") != null)
		{
			try
			{G05 = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("G05").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.Attributes.GetNamedItem("Gr05") != null)
		{
			try
			{Gr05 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Gr05").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("Gr05") != null)
		{
			try
			{Gr05 = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("Gr05").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.Attributes.GetNamedItem("Grm") != null)
		{
			try
			{Grm = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Grm").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("Grm") != null)
		{
			try
			{Grm = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("Grm").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		
		if (xN.Attributes.GetNamedItem("fh0k") != null)
		{
			try
			{ fh0k = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fh0k").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("fh0k") != null)
		{
			try
			{ fh0k = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("fh0k").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		
		if (xN.Attributes.GetNamedItem("fhk_alfa") != null)
		{
			try
			{ fhk_alfa = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fhk_alfa").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("fhk_alfa") != null)
		{
			try
			{fhk_alfa = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("fhk_alfa").InnerText);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		
		// gammaM_ecc and gammaM_serv are read only from attributes; child elements with these
		// names are ignored.
		if (xN.Attributes.GetNamedItem("gammaM_ecc") != null)
		{
			try
			{gammaM_ecc = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gammaM_ecc").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		
		if (xN.Attributes.GetNamedItem("gammaM_serv") != null)
		{
			try
			{gammaM_serv = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gammaM_serv").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		
		// Read before tipo_pannello_str so that the label check below compares against the index
		// just loaded.
		if (xN.Attributes.GetNamedItem("tipo_pannello") != null)
		{
			try
			{ tipo_pannello = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo_pannello").Value);}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("tipo_pannello") != null)
		{
			try
			{
				tipo_pannello = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("tipo_pannello").InnerText);
			}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		// The label is only checked, never stored: a mismatch shows a warning and tipo_pannello
		// stays as read. An index outside 0..5 throws, which is caught and shown as a reading
		// error.
		if (xN.Attributes.GetNamedItem("tipo_pannello_str") != null)
		{
			try
			{ 
				tmps = xN.Attributes.GetNamedItem("tipo_pannello_str").Value;
				if (tmps != tipi_pannello[tipo_pannello])
				{
					MessageBox.Show("Verificare i dati del tipo di pannello del materiale legno.\n Valore non presente in archivio");
				}
			}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
		if (xN.SelectSingleNode("tipo_pannello_str") != null)
		{
			try
			{ 
				tmps = xN.SelectSingleNode("tipo_pannello_str").InnerText;
				if (tmps != tipi_pannello[tipo_pannello])
				{
					MessageBox.Show("Verificare i dati del tipo di pannello del materiale legno.\n Valore non presente in archivio");
				}
			}
			catch (Exception ee)
			{
				MessageBox.Show("Impossibile caricare correttamente i dati del materiale (legno).\n" + " Errore in fase di lettura.\n\n" + ee.Message);
			}
		}
	}
	
	/// <summary>
	/// Reads one archive entry in a fixed layout: numero, descrizione, nome, famiglia, classe, rok,
	/// fmk, ft0k, ft90k, fc0k, fc90k, fvk, E0m, E90m, E005 and Gm must exist as child elements,
	/// while utente, GLfam, rom, frk, E9005, G05, Grm and Gr05 are optional. tipo, fh0k, fhk_alfa
	/// and tipo_pannello are not touched.
	/// </summary>
	public void xml_read_Archivio(XmlNode xN)
	{
		double tmpval = 0.0;
		
		// A missing required element throws at its lookup and jumps to the catch, so fields
		// assigned before it keep their new values and the rest keep their old ones.
		try
		{
			// materiale
			numero = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("numero").InnerText);
			descrizione = xN.SelectSingleNode("descrizione").InnerText;
			nome = xN.SelectSingleNode("nome").InnerText;
			famiglia = xN.SelectSingleNode("famiglia").InnerText;
			classe = xN.SelectSingleNode("classe").InnerText;
			
			if (xN.SelectSingleNode("utente") != null)
			{
				utente = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("utente").InnerText);
			}
			
			// limitazioni comes only from an attribute here, whereas xml_read also accepts a child
			// element.
			if (xN.Attributes.GetNamedItem("limitazioni") != null)
			{
				limitazioni = xN.Attributes.GetNamedItem("limitazioni").Value;
			}
			
			// Reset first so an entry without GLfam always counts as softwood type, instead of
			// inheriting the previous material's setting.
			lamellare_famiglia = 0;
			if (xN.SelectSingleNode("GLfam") != null)
			{
				lamellare_famiglia = clFunctionsGen.func_converti_string_to_int (xN.SelectSingleNode("GLfam").InnerText);
			}
			
			// materiale legno
			
			tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("rok").InnerText);
			// Each value zeroes its field first and keeps the parsed number only when it is below
			// 123456; example: 420 gives rok 420, while 200000 leaves rok 0 and shows a warning.
			// Negative numbers are below the limit and are accepted.
			rok = 0.0;
			if (tmpval < 123456)
			{ rok = tmpval; }
			else { MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di rok nell'archivio"); }
			
			// An absent rom keeps its previous value; there is no fallback to rok here as there is
			// in xml_read.
			if (xN.SelectSingleNode("rom") != null)
			{
				tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("rom").InnerText);
				rom = 0.0;
				if (tmpval < 123456)
				{ rom = tmpval; }
				else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di rom nell'archivio");}
			}
			
			tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("fmk").InnerText);
			fmk = 0.0;
			if (tmpval < 123456)
			{ fmk = tmpval; }
			else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di fmk nell'archivio");}
			
			tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("ft0k").InnerText);
			ft0k = 0.0;
			if (tmpval < 123456)
			{ ft0k = tmpval; }
			else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di ft0k nell'archivio");}
			
			tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("ft90k").InnerText);
			ft90k = 0.0;
			if (tmpval < 123456)
			{ ft90k = tmpval; }
			else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di ft90k nell'archivio");}
			
			tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("fc0k").InnerText);
			fc0k = 0.0;
			if (tmpval < 123456)
			{ fc0k = tmpval; }
			else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di fc0k nell'archivio");}
			
			tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("fc90k").InnerText);
			fc90k = 0.0;
			if (tmpval < 123456)
			{ fc90k = tmpval; }
			else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di fc90k nell'archivio");}
			
			tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("fvk").InnerText);
			fvk = 0.0;
			if (tmpval < 123456)
			{ fvk = tmpval; }
			else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di fvk nell'archivio");}
			
			// When frk is absent it keeps its previous value, and caricadati_daArchivioXML derives
			// it from ft90k if that value is zero.
			if (xN.SelectSingleNode("frk") != null)
			{
				tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("frk").InnerText);
				frk = 0.0;
				if (tmpval < 123456)
				{frk= tmpval; }
				else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di frk nell'archivio");}
			}
			
			tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("E0m").InnerText);
			E0m = 0.0;
			if (tmpval < 123456)
			{ E0m = tmpval; }
			else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di E0m nell'archivio");}
			
			tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("E90m").InnerText);
			E90m = 0.0;
			if (tmpval < 123456)
			{ E90m = tmpval; }
			else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di E90m nell'archivio");}

			tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("E005").InnerText);
			E005 = 0.0;
			if (tmpval < 123456)
			{ E005 = tmpval; }
			else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di E005 nell'archivio");}
			
			// E9005, G05, Grm and Gr05 follow the same optional pattern: present values pass
			// through the limit check, absent ones keep the previous material's values.
			if (xN.SelectSingleNode("E9005") != null)
			{
				tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("E9005").InnerText);
				E9005 = 0.0;
				if (tmpval < 123456)
				{ E9005 = tmpval; }
				else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di E9005 nell'archivio");}
			}
			
			tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("Gm").InnerText);
			Gm = 0.0;
			if (tmpval < 123456)
			{ Gm = tmpval; }
			else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di Gm nell'archivio");}
			
			if (xN.SelectSingleNode("G05") != null)
			{
				tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("G05").InnerText);
				G05 = 0.0;
				if (tmpval < 123456)
				{ G05 = tmpval; }
				else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di G05 nell'archivio");}
			}
			
			if (xN.SelectSingleNode("Grm") != null)
			{
				tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("Grm").InnerText);
				Grm = 0.0;
				if (tmpval < 123456)
				{ Grm = tmpval; }
				else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di Grm nell'archivio");}
			}
			
			if (xN.SelectSingleNode("Gr05") != null)
			{
				tmpval = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("Gr05").InnerText);
				Gr05 = 0.0;
				if (tmpval < 123456)
				{ Gr05 = tmpval; }
				else {MessageBox.Show("Attenzione! impossibile leggere correttamente il valore di Gr05 nell'archivio");}
			}		
		}
		catch (Exception ee)
		{
			// The message replaces any exception, so the caller does not learn that the load was
			// incomplete.
			MessageBox.Show("Errore in fase di caricamento archivio legno\n\n" + ee.Message);
		}
	}
	
}

}
