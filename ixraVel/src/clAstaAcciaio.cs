/*
 * Holds one structural member: its length, a section object with local size copies b, h and s, a
 * steel material and an optional aluminium one, three rotation values, parameters and a link to an
 * archive profile. Edits arrive as key and text pairs through data_set. data_set writes into the
 * section or the material, and rebuilds the section from the profile archive when tipologia or
 * numero change. For every key that starts with sezione it then copies the section dimensions back
 * into b, h and s. calcola_caratteristiche_meccaniche reads only those local copies. xml_write and
 * xml_read turn the member into an AstaAcciaio element and back.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ixraVel {
	/// <summary>
	/// Fields are public and read directly by clFunctionsGen helpers, which receive the whole
	/// object in asta_acciaio_imposta_da_archivio.
	/// </summary>
	public class clAstaAcciaio {
		/// <summary>
		/// Member number; it is embedded in every block name below and written as the numero
		/// attribute.
		/// </summary>
		public int numero;

		/// <summary>
		/// Length; data_set accepts only positive values and otherwise returns 1 without changing
		/// it.
		/// </summary>
		public double L;

		/// <summary>
		/// Index into materiali_tipi; the value 1 makes inizializza apply the generic aluminium
		/// setup.
		/// </summary>
		public int materiale_tipo;
		/// <summary>
		/// Stays null until inizializza_alluminio or xml_read creates it; xml_write writes it only
		/// when it is not null.
		/// </summary>
		public clMaterialeAlluminio alluminio;

		public int esiste = 1;

		public clSaldatura saldatura;

		/// <summary>
		/// Rotation values set through the data_set keys Rxz, Rxy and Rz and the matching XML
		/// attributes; unlike section dimensions they accept zero and negative numbers.
		/// </summary>
		public double Rxz;

		public double Rxy;

		public double Rz;

		/// <summary>
		/// Holds three values after xml_read: any parsed array of another length is replaced by
		/// three zeros.
		/// </summary>
		public double[] Pins = new double[3];

		public string[] materiali_tipi = new string[] {
			"acciaio",
			"alluminio"
		};


		// Dati sezione
		public string descrizione ="";
		public string nome ="";
		/// <summary>
		/// gruppo is part of every block name, so two members with the same numero need different
		/// gruppo values to get distinct block names.
		/// </summary>
		public string gruppo ="";

		/// <summary>
		/// Local copies of the section size, defaulting to 100×100×6. sezione_imposta pushes them
		/// into sezione for tube types and imposta_da_sezione pulls them back.
		/// calcola_caratteristiche_meccaniche reads only these copies.
		/// </summary>
		public double b = 100;
		public double h = 100;
		public double s = 6;

		public int stampa=1;
		public int disegna=1;

		public string tag = "";
		public clMaterialeAcciaio acciaio = new clMaterialeAcciaio();
		// 0: tubolare circolare; 1 tubolare rettangolare; 2 L; 3 UPN
		public string[] sezione_tipi = new string[] {
			"tubolare circolare",
			"tubolare rettangolare",
			"L",
			"UPN"
		};



		/// <summary>
		/// Archive XML node of the chosen profile; set by data_set on sezione.numero, cleared by
		/// inizializza(0) and copied into the output by xml_write.
		/// </summary>
		public XmlNode xSezione;
		public int tv = 1;
		public int pg = 1;


		/// <summary>
		/// Written by calcola_caratteristiche_meccaniche only for the two tube types; any other
		/// section type leaves the previous values untouched.
		/// </summary>
		public double Welx;
		public double Wely;
		public double A;

		public clSezione sezione = new clSezione();

		public VDProLib5.vdmatrix MatrX;

		public List<double[]> ListClassiSezioni = new List<double[]>();

		public List<clParametro> Parametri = new List<clParametro>();

		public string Rotazioni ="";

		public List<double[]> Simmetria = new List<double[]>();

		public string pg1_show ="";

		/// <summary>
		/// Pipe-separated list of allowed tipologie that data_set indexes after splitting on '|'.
		/// The empty piece before a leading '|' counts, so in "|generica|" index 1 is "generica".
		/// </summary>
		public string sezioni_ammesse ="";

		public List<string[]> ListSezioni = new List<string[]>();
		// array di stringhe che contiene per ogni riga nome, id, numero 
		// dove numero e' la posizione nella lista ordinata

		public string colorstring = "(69,117,122)";
		public bool colorbylayer = true;
		public double colorTransparency = 0.5;
		public string layername = "kip_asta_acciaio";

		/// <summary>
		/// Returns the lowercased name found by indexing sezione.tipi with sezione.tipo, or an
		/// empty string when there is no section. An out-of-range tipo is reset to 0 on the section
		/// itself, so calling this can change sezione. Callers compare the result with "tubot",
		/// "tubor" and "upn".
		/// </summary>
		public string sezione_tipo_da_sezione()
		{
			if (sezione == null) {
				return "";
			}
			if (sezione.tipo < 0 || sezione.tipo >= sezione.tipi.Length) {
				sezione.tipo = 0;
			}
			return sezione.tipi[sezione.tipo].ToLower();
		}

		/// <summary>
		/// Applies one edit given as a key and a text value. Returns 1 for acciaio.classe,
		/// sezione.tipologia, sezione.numero and sezione.tipo when they are applied. It also
		/// returns 1 when a numeric value is zero or negative and is rejected early. Otherwise it
		/// returns 0, including unknown keys, a missing section and the other accepted edits.
		/// Conversion errors are shown in a message box instead of being thrown.
		/// </summary>
		public int data_set(string strdata, string strvalue)
		{
			double vdbl;
			int vint;
			int fatto = 0;
			string strdatashort;

			// Replace removes the prefix wherever it occurs, so prefixed and bare keys reach the
			// same case.
			strdatashort = strdata.Replace("asta_acciaio_data.", "");

			switch (strdatashort) {
				case "acciaio.classe":
					try {
						// The class is stored before calcola_fu_fy runs, so the recomputation sees
						// the new class index.
						vint = clFunctionsGen.func_converti_string_to_int(strvalue);
						acciaio.classe = vint;
						acciaio.calcola_fu_fy();
						fatto = 1;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la classe acciaio \n" + ex.Message);
					}
				break;
				case "acciaio.fy":
					try {
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						// When fy is still 0 it is computed first, so the comparison below is made
						// against the value the current class gives rather than against zero.
						if (acciaio.fy == 0) {
							acciaio.calcola_fu_fy();
						}
						// Only a positive value that differs from the current fy is stored as the
						// explicit value; entering the same number leaves the class alone. The
						// loop then sets the class to the last entry of classi whose trimmed,
						// lowercased name starts with "espl". If no entry matches, the class stays
						// as it was.
						if (vdbl > 0 && vdbl != acciaio.fy) {
							acciaio.fyk_esplicita = vdbl;
							acciaio.calcola_fu_fy();
							for (vint = 0; vint < acciaio.classi.Length; vint++) {
								if (acciaio.classi[vint].ToLower().Trim().StartsWith("espl")) {
									acciaio.classe = vint;
								}
							}
						}
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la classe acciaio \n" + ex.Message);
					}
				break;
				case "acciaio.fuk":
					try {
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						// Same rule as for fy, applied to fuk and fuk_esplicita: compute first
						// when zero, then store only a positive, different value.
						if (acciaio.fuk == 0) {
							acciaio.calcola_fu_fy();
						}
						if (vdbl > 0 && vdbl != acciaio.fuk) {
							acciaio.fuk_esplicita = vdbl;
							acciaio.calcola_fu_fy();
							for (vint = 0; vint < acciaio.classi.Length; vint++) {
								if (acciaio.classi[vint].ToLower().Trim().StartsWith("espl")) {
									acciaio.classe = vint;
								}
							}
						}
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la classe acciaio \n" + ex.Message);
					}
				break;
				case "sezione.tipologia":
					try {
						vint = clFunctionsGen.func_converti_string_to_int(strvalue);
						// The value is an index into the split sezioni_ammesse. An index past the
						// end throws before tipologia is assigned and ends in the message box
						// below.
						sezione.tipologia = sezioni_ammesse.Split(new char[] { '|' })[vint];
						// Order matters here: tipo is derived from the new tipologia, and
						// inizializza(0) empties ListSezioni and the chosen profile. Only then is
						// the list refilled from the archive for that tipologia.
						sezione.tipo_from_tipologia();
						inizializza(0);
						// carica ListSezioni
						clFunctionsGen.asta_acciaio_imposta_da_archivio(this);
						fatto = 1;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.numero":
					try {
						vint = clFunctionsGen.func_converti_string_to_int(strvalue);
						// Mode 1 keeps ListSezioni, which the index check below relies on; for
						// aluminium it still rebuilds the generic section.
						inizializza(1);
						// A negative index passes this check and throws in the list access
						// instead, which also ends in the catch below.
						if (ListSezioni.Count <= vint) {
							System.Windows.Forms.MessageBox.Show("Impossibile aggiornare i dati della sezione", "archivio profili acciaio", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
							return 0;
						}
						// 0: nome, 1 id, 2 numero
						string[] z = ListSezioni[vint];
						sezione.nome = z[0];
						sezione.id = z[1];
						sezione.numero = clFunctionsGen.func_converti_string_to_int(z[2]);
						// The profile is looked up by id first, and by name only when the id finds
						// nothing.
						xSezione = clFunctionsGen.archivio_componenti_get_xml_componente("profili_acciaio", "id", sezione.id);
						if (xSezione == null) {
							xSezione = clFunctionsGen.archivio_componenti_get_xml_componente("profili_acciaio", "name", sezione.nome);
						}
						// imposta sezione e pline
						sezione.imposta_sezione_da_xml(xSezione);
						if (sezione == null) {
							System.Windows.Forms.MessageBox.Show("Impossibile caricare i dati della sezione in acciaio");
							sezione = new clSezione();
						}
						// imposta_Pline runs after the XML has been applied, so the outline is
						// built from the loaded dimensions.
						sezione.imposta_Pline();
						fatto = 1;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "L":
					try {
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						// Zero or negative lengths return 1 with L unchanged; an accepted length
						// leaves fatto at 0.
						if (vdbl <= 0) {
							return 1;
						}
						L = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}

				// sezione properties
				break;
				case "sezione.d":
					try {
						// Each dimension case returns 0 when there is no section and 1 for a value
						// that is zero or negative. Like every early return, this skips the
						// copy-back into b, h and s after the switch.
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.d = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.s":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.s = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.r":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.r = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.r1":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.r1 = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.t":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.t = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.tipo":
					try {
						if (sezione == null) {
							return 0;
						}
						// The type index is stored without a range check; sezione_tipo_da_sezione
						// later resets an out-of-range value to 0.
						sezione.tipo = clFunctionsGen.func_converti_string_to_int(strvalue);
						fatto = 1;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.a":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.a = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.b":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.b = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.b1":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.b1 = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.e":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.e = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.e1":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.e1 = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.h":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.h = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.i":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.i = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.l":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.l = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.l1":
					try {
						if (sezione == null) {
							return 0;
						}
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						if (vdbl <= 0) {
							return 1;
						}
						sezione.l1 = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.nome":
					try {
						if (sezione == null) {
							return 0;
						}
						sezione.nome = strvalue;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "sezione.descrizione":
					try {
						if (sezione == null) {
							return 0;
						}
						sezione.descrizione = strvalue;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "Rxy":
					try {
						// Rotations take any parsed number, including zero and negatives.
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						this.Rxy = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "Rz":
					try {
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						this.Rz = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
				case "Rxz":
					try {
						vdbl = clFunctionsGen.func_converti_string_to_db(strvalue);
						this.Rxz = vdbl;
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show("Impossibile aggiornare la tipologia di profilo \n" + ex.Message);
					}
				break;
            }
            // Every key that starts with sezione ends here, including tipologia and numero.
            // imposta_da_sezione copies the section's b and h (type 0) or d, h and s (type 4) into
            // this object's fields.
            if (strdatashort.StartsWith("sezione")) {
				// SEZIONE
				imposta_da_sezione();
			}

            return fatto;
        }

		// funziona solo per sezioni tubolari
		public void sezione_imposta()
		{
			// Solo le funzioni tubo_r e tubo_t attualmente hanno bisogno di una sezione scatolare o tubolare
			// Solo in questi due casi si controllano le variabili s,b,h
			if (sezione_tipo_da_sezione() == "tubot") {
				// When the type name is tubot, b, h and s are pushed into the section, tipo is
				// forced to 4 and d is set to b, so b acts as the diameter. For tubor the same
				// copy happens with tipo 5 and without d. The type name is read again before the
				// second test, after the first block may have changed tipo. imposta_Pline runs in
				// every case.
				sezione.tipo = 4;
				// tubolare
				sezione.s = s;
				sezione.b = b;
				sezione.h = h;
				sezione.d = b;
			}

			if (sezione_tipo_da_sezione() == "tubor") {
				sezione.tipo = 5;
				// scatolare
				sezione.s = s;
				sezione.b = b;
				sezione.h = h;
			}
			sezione.imposta_Pline();
		}

		/// <summary>
		/// Does the reverse of sezione_imposta, copying section dimensions into b, h and s. Type 0
		/// copies b and h; type 4 copies d into b, plus h and s. Any other type, including 5,
		/// changes nothing, and a missing section returns quietly.
		/// </summary>
		public void imposta_da_sezione()
		{
			if (sezione == null) {
				return;
			}
			if (sezione.tipo == 0) {
				this.b = sezione.b;
				this.h = sezione.h;
			}

			// tubolare
			if (sezione.tipo == 4) {
				this.b = sezione.d;
				this.h = sezione.h;
				this.s = sezione.s;
			}
		}

		/// <summary>
		/// Computes the elastic moduli and area from b, h and s, not from sezione. For tubor, Welx
		/// is the hollow rectangle's second moment (b·h³ − (b−2s)(h−2s)³)/12 divided by h/2. With
		/// b=h=100 and s=6 that is (10⁸ − 88⁴)/600 = 40030464/600 ≈ 66717. Wely swaps b and h in
		/// the same formula.
		/// </summary>
		public void calcola_caratteristiche_meccaniche()
		{
			if (sezione_tipo_da_sezione() == "tubor") {
				Welx = (b * Math.Pow(h, 3) - (b - 2 * s) * Math.Pow(h - 2 * s, 3)) / (6 * h);
				Wely = (h * Math.Pow(b, 3) - (h - 2 * s) * Math.Pow(b - 2 * s, 3)) / (6 * b);
				// Uses the mean perimeter of the wall times its thickness, so for b=h=100 and s=6
				// it gives 2256, equal to the exact ring area of 100² − 88² = 2256.
				A = (b + h - 2 * s) * 2 * s;
			}
			if (sezione_tipo_da_sezione() == "tubot") {
				// Hollow circle with outer diameter b: π(D⁴ − d⁴)/(32D) with d = b − 2s. For b=100
				// and s=6 it gives π·40030464/3200 ≈ 39300. The ring is symmetric, so Wely equals
				// Welx and h is not used.
				Welx = System.Math.PI * (Math.Pow(b, 4) - Math.Pow(b - 2 * s, 4)) / (32 * b);
				Wely = Welx;
				// Equals s·π·(D − s), the mean circumference times the thickness. For D=100 and s=6
				// it gives ≈ 1772, equal to the exact ring area of π(100² − 88²)/4 ≈ 1772.
				A = s * 2 * System.Math.PI * (b - s) / 2;
			}

			// For UPN only a message is shown, and Welx, Wely and A keep their previous values.
			if (sezione_tipo_da_sezione() == "upn") {
				System.Windows.Forms.MessageBox.Show("Calcolo caratteristiche meccaniche UPN non ancora attivo");
			}
		}

		/// <summary>
		/// Mode 0 forgets the archive choice (the list, name, id and XML node) but keeps tipo and
		/// numero; any other mode skips that step. With materiale_tipo 1 the aluminium setup
		/// follows in every mode.
		/// </summary>
		public void inizializza(int mode)
		{
			if (mode == 0) {
				ListSezioni = new List<string[]>();
				// escludo il tipo perche' non cambia la sezione
				// escludo il numero perche' rischio di cancellare ListProfili
				// che e' usata anche per la stampa del cartellino
				sezione.nome = "";
				sezione.id = "";
				xSezione = null;
			}

			if (materiale_tipo == 1) {
				inizializza_alluminio(mode);
			}
		}

		/// <summary>
		/// Replaces the section data with a generic 200×200×10 profile of tipo 7 and limits the
		/// allowed tipologie to "|generica|". It then creates a new aluminium material with its
		/// thickness taken from that section, which discards any earlier aluminium object and its
		/// settings.
		/// </summary>
		public void inizializza_alluminio(int mode)
		{
			if (materiale_tipo == 1) {
				// mode=0 tutto
				// mode=1 sezione (un solo profilo personalizzato)
				sezioni_ammesse = "|generica|";
				sezione.tipo = 7;
				sezione.tipologia = "generica";
				sezione.s = 10;
				sezione.b = 200;
				sezione.h = 200;

				sezione.numero = 1;
				// Profilo bisogna reimpostarlo
				sezione.imposta_Pline();

				alluminio = new clMaterialeAlluminio();
				alluminio.spessore = sezione.s;
				alluminio.imposta_caratteristiche_meccaniche();
			}
		}

		/// <summary>
		/// Block names join numero and gruppo: numero 3 with gruppo "A" gives
		/// "blk2D_astaacciaio_front-3-A", and an empty gruppo leaves a trailing dash. The setters
		/// ignore the value, so the names always follow numero and gruppo.
		/// </summary>
		public string blk2D_name_front {
			get { return "blk2D_astaacciaio_front-" + this.numero.ToString() + "-" + this.gruppo; }
			set { }
		}
		public string blk2D_name_front_quotata {
			get { return "blk2D_astaacciaio_frontQ-" + this.numero.ToString() + "-" + this.gruppo; }
			set { }
		}
		public string blk2D_name_lat {
			get { return "blk2D_astaacciaio_lat-" + this.numero.ToString() + "-" + this.gruppo; }
			set { }
		}
		public string blk3D {
			get { return "blk3D_astaacciaio-" + this.numero.ToString() + "-" + this.gruppo; }
			set { }
		}

		#region "read_write"
		//********************************************************************
		//SCRITTURA
		//********************************************************************
		public XmlNode xml_write(ref XmlDocument xDoc)
		{
			XmlNode xN;
			XmlNode dummy;
			string str = "";

			// The element is created by xDoc but not attached to it; the caller appends the
			// returned node.
			xN = xDoc.CreateElement("AstaAcciaio");
			((XmlElement)xN).SetAttribute("numero", numero.ToString());
			((XmlElement)xN).SetAttribute("descrizione", descrizione);
			((XmlElement)xN).SetAttribute("nome", nome);
			((XmlElement)xN).SetAttribute("esiste", esiste.ToString());
			((XmlElement)xN).SetAttribute("materiale_tipo", materiale_tipo.ToString());

			((XmlElement)xN).SetAttribute("L", L.ToString());
			((XmlElement)xN).SetAttribute("b", b.ToString());
			((XmlElement)xN).SetAttribute("h", h.ToString());
			((XmlElement)xN).SetAttribute("s", s.ToString());
			// Array_to_string turns Pins into a single attribute string; xml_read splits it on '|'
			// and accepts it only when it yields three values.
			str = clFunctionsGen.Array_to_string(Pins);
			((XmlElement)xN).SetAttribute("Pins", str);

			((XmlElement)xN).SetAttribute("stampa", stampa.ToString());
			((XmlElement)xN).SetAttribute("disegna", disegna.ToString());
			((XmlElement)xN).SetAttribute("tag", tag);

			((XmlElement)xN).SetAttribute("pg", pg.ToString());
			((XmlElement)xN).SetAttribute("tv", tv.ToString());
			((XmlElement)xN).SetAttribute("pg1_show", pg1_show);
			// Each child node comes from that part's own xml_write; alluminio and sezione are
			// written only when they exist.
			dummy = acciaio.xml_write(ref xDoc);
			xN.AppendChild(dummy);

			if (alluminio != null) {
				xN.AppendChild(alluminio.xml_write(ref xDoc));
			}

			((XmlElement)xN).SetAttribute("colorstring", colorstring);
			((XmlElement)xN).SetAttribute("colorTransparency", colorTransparency.ToString());
			((XmlElement)xN).SetAttribute("layername", layername);

			// sezioni ammesse: Da clElementoAsta spostato qui
			((XmlElement)xN).SetAttribute("samm", this.sezioni_ammesse);

			((XmlElement)xN).SetAttribute("Rotazioni", Rotazioni);

			if (sezione != null) {
				xN.AppendChild(sezione.xml_write(ref xDoc));
			}

			((XmlElement)xN).SetAttribute("Rxy", Rxy.ToString());
			((XmlElement)xN).SetAttribute("Rxz", Rxz.ToString());
			((XmlElement)xN).SetAttribute("Rz", Rz.ToString());

			// Parameters go under one Parametri element, which is written even when the list is
			// empty.
			dummy = xDoc.CreateElement("Parametri");
			xN.AppendChild(dummy);
			foreach (clParametro par in Parametri) {
				XmlNode xp = par.xml_write(ref xDoc);
				dummy.AppendChild(xp);
			}

			if (xSezione != null) {
				// func_xml_copia_nodo is given xDoc so that the copy is owned by it;
				// XmlNode.AppendChild rejects a node created by a different XmlDocument.
				dummy.AppendChild(clFunctionsGen.func_xml_copia_nodo(xDoc, xSezione.Name, xSezione));
			}
			return xN;
		}

		//********************************************************************
		//LETTURA
		//********************************************************************

		public void xml_read(XmlNode xN)
		{
			XmlNode xDummy;
			string str = "";

			// Each attribute is read only when present, so a missing one keeps the field's current
			// value. A conversion error shows a message and reading carries on with the next
			// attribute.
			if (xN.Attributes.GetNamedItem("numero") != null) {
				try {
					numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("descrizione") != null) {
				try {
					this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("samm") != null) {
				try {
					this.sezioni_ammesse = xN.Attributes.GetNamedItem("samm").Value;
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("nome") != null) {
				try {
					nome = xN.Attributes.GetNamedItem("nome").Value;
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("tag") != null) {
				try {
					tag = xN.Attributes.GetNamedItem("tag").Value;
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("pg1_show") != null) {
				try {
					pg1_show = xN.Attributes.GetNamedItem("pg1_show").Value;
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}

			// A bad materiale_tipo is swallowed without a message, leaving the previous value in
			// place.
			if (xN.Attributes.GetNamedItem("materiale_tipo") != null) {
				try {
					materiale_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("materiale_tipo").Value);
				} catch (Exception) {
				// non e' un errore che finisce nell'xml
				}
			}

			if (xN.Attributes.GetNamedItem("esiste") != null) {
				try {
					esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			// Solo 1, 2 (disteso) o 3 (composto)
			if (xN.Attributes.GetNamedItem("pg") != null) {
				try {
					pg = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("pg").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			// '' Solo 2 o 3 se stampo le viste.
			if (xN.Attributes.GetNamedItem("tv") != null) {
				try {
					tv = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tv").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("Rotazioni") != null) {
				try {
					Rotazioni = xN.Attributes.GetNamedItem("Rotazioni").Value;
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}

			// SEZIONE PROFILO IN ACCIAIO
			xDummy = xN.SelectSingleNode("sezione");
			// A new clSezione replaces the current one only when a sezione child exists; otherwise
			// the existing section object is kept.
			if (xDummy != null) {
				try {
					sezione = new clSezione();
					sezione.xml_read(xDummy);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}

			if (xN.Attributes.GetNamedItem("L") != null) {
				try {
					L = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("L").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}

			if (xN.Attributes.GetNamedItem("Pins") != null) {
				str = xN.Attributes.GetNamedItem("Pins").Value;
				try {
					Pins = clFunctionsGen.Array_db_from_str(str, new char[] { '|' }, false);
					// A Pins string that does not yield exactly three numbers is replaced by three
					// zeros.
					if (Pins.Length != 3) {
						Pins = new double[3];
					}
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("disegna") != null) {
				try {
					disegna = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("disegna").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("stampa") != null) {
				try {
					stampa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampa").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("b") != null) {
				try {
					b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("b").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("h") != null) {
				try {
					h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("s") != null) {
				try {
					s = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("s").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("Rxy") != null) {
				try {
					Rxy = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rxy").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("Rxz") != null) {
				try {
					Rxz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rxz").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}
			if (xN.Attributes.GetNamedItem("Rz") != null) {
				try {
					Rz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rz").Value);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in acciaio.\n Errore in fase di lettura.\n\n" + ex.Message);
				}
			}

			xDummy = xN.SelectSingleNode("acciaio");
			// The steel material is read into the existing object, while aluminium gets a fresh
			// instance only when its element is present.
			if (xDummy != null) {
				this.acciaio.xml_read(xDummy);
			}

			xDummy = xN.SelectSingleNode("MaterialeAlluminio");
			if (xDummy != null) {
				alluminio = new clMaterialeAlluminio();
				alluminio.xml_read(xDummy);
			}

			// Parameters are merged by tag: an entry with the same tag is updated in place,
			// otherwise a new one is appended. A parametro without a tag attribute matches the tag
			// "", and repeated tags in the file update the same entry.
			foreach (XmlNode xp in xN.SelectNodes("Parametri/parametro")) {
				str = "";
				if (xp.Attributes.GetNamedItem("tag") != null) {
					str = xp.Attributes.GetNamedItem("tag").Value;
				}
				clParametro par = Parametri.Find(p => p.tag == str);
				if (par == null) {
					par = new clParametro();
					Parametri.Add(par);
				}
				par.xml_read(xp);
			}

			// The node is kept as a reference into the source document, not copied.
			xDummy = xN.SelectSingleNode("xSezione");
			if (xDummy != null) {
				xSezione = xDummy;
			}
		}
		#endregion
	}
}
