/*
 * Applies one property-grid edit to a capriata model and reports how it went through an integer
 * result. The event's tag array and type array pick a branch. Connector pages go to the connector
 * handler. The general-data page updates settings on unione0. All other edits go through a long
 * chain of prefix tests and then a switch on the first tag. Most numeric inputs are parsed from
 * the grid item's text and scaled by ten before they are stored. Many left-side members are
 * mirrored onto their right-side counterparts. Rejected values usually put the current model value
 * back into the grid item and return 0.
 */
using System;
using System.Linq;
using AxXtremePropertyGrid;
using System.Windows.Forms;
using VDPro = AxVDProLib5;
using System.DirectoryServices;

namespace ixraVel
{
    public partial class clFunctionExtra
    {
		/// <summary>
		/// Returns 0 when the inputs are null or a range check rejects the value, 1 for a normal
		/// update, 100 after any edit of "tipo", and the connector handler's own result on
		/// connector pages. Edits whose tag matches no branch change nothing and return 1.
		/// </summary>
		public static int PG1_value_changed_capriata(ref clCapriata capriata,ref clProgetto Progetto, ref clStruttura_platform_frame struttura, ref AxPropertyGrid PG1, string[] strTagE, string[] strTipo, string global_mode, ref _DPropertyGridEvents_ValueChangedEvent e, ref VDPro.AxVDPro VD2D, ref VDPro.AxVDPro VD3D)
		{
			// Without a model or an event there is nothing to update, so the caller gets 0 before
			// the grid is touched.
			if (capriata == null || e == null) return 0;

			// Stays 1 unless the "tipo" case raises it to 100, so callers can tell a type change
			// from an ordinary edit.
			int int_out = 1;
			string[] strPos = global_mode.Split('|');
			string str_tag = strPos[0];
			string str_tag1 = "";
			if (global_mode.Contains("|")) str_tag1 = global_mode.Split('|')[1];
			// The first tag element is the key every later branch and case tests; extra elements
			// carry indices for the support and fire-exposure edits.
			string str_tag0 = strTagE[0];


			int i_index = 0;
			double quota = 0;
			// The new value is read once as text here and reused by most branches; the
			// general-data cases re-read it from the item instead.
			string str_value = ((XtremePropertyGrid.IPropertyGridItem)e.item).Value.ToString();

			// Runs before any branch, so it happens for every non-null edit, including ones that
			// are later rejected.
			clFunctionsGen.PG1_write_CategOpenClosed(ref PG1);
			double valore;
			// Connector edits go to the first bolt of the first joint, those of the support reinforcement
			// page to its connector, and that handler's result is returned unchanged.
			if (strTipo[0] == "capriata_connettori" || strTipo[0] == "capriata_connettore_appoggi")
            {
				// The first page edits the first bolt of the first joint, while the support page
				// edits the connector returned by rinforzi_appoggi().
				clConnettore connettore = strTipo[0] == "capriata_connettori" ? capriata.unione0.bulloni[0] : capriata.rinforzi_appoggi();
				return clFunctionExtra.PG1_value_changed_connettore(ref connettore, ref PG1, strTagE, strTipo, global_mode, ref e);
			}
			else if (strTipo[0] == "capriata_dati_generali")
			{
				// Each case has its own try/catch, so a conversion failure shows a message box and
				// leaves the other settings as they were; this page always returns 1.
				switch (str_tag0)
				{
					case "Norma":
						try
						{

							// Only the joint's Norma is set; nothing else is recalculated here.
							capriata.unione0.Norma = clFunctionsGen.func_converti_string_to_int(((XtremePropertyGrid.IPropertyGridItem)e.item).Value.ToString());

						}
						catch (Exception rr) {
							MessageBox.Show("Impossibile aggiornare la norma di riferimento \n" + rr.Message); }
						break;
					case "colonna2018":
						try
						{
							i_index = clFunctionsGen.func_converti_string_to_int(((XtremePropertyGrid.IPropertyGridItem)e.item).Value.ToString());
							// Only 0, 1 and 2 are accepted; a break inside the try leaves the
							// switch, so an out-of-range index changes nothing and shows no
							// message.
							if (i_index < 0 || i_index > 2) break;
							capriata.unione0.colonna2018 = i_index;
							// Copies the column choice into every beam's timber so that the beams
							// match unione0; null beams or beams without timber are skipped.
							foreach (clTrave trave in capriata.travi)
							{
								if (trave != null && trave.legno != null)
									trave.legno.colonna_DM2018 = capriata.unione0.colonna2018;
							}
						}
						catch (Exception ex) { MessageBox.Show("Impossibile aggiornare la norma di riferimento \n" + ex.Message); }
						break;
					case "idurata_carico_min":
						try
						{
							capriata.unione0.idurata_carico_min = clFunctionsGen.func_converti_string_to_int(((XtremePropertyGrid.IPropertyGridItem)e.item).Value.ToString());
							// Kmod is recomputed right after the minimum load duration changes, so
							// the factor never lags behind the new setting.
							capriata.unione0.calcola_Kmod();
						}
						catch (Exception ex) { MessageBox.Show("Impossibile aggiornare la durata del carico minima \n" + ex.Message); }
						break;
					case "classe_servizio":
						try
						{
							capriata.unione0.classe_servizio = clFunctionsGen.func_converti_string_to_int(((XtremePropertyGrid.IPropertyGridItem)e.item).Value.ToString());
							// The service class is pushed into every node load and every load of
							// each non-null beam, so loads created earlier follow the joint's
							// class.
							foreach (clCarico ca in capriata.unione0.carichiNodo)
							{
								ca.classe_servizio = capriata.unione0.classe_servizio;
							}
							foreach (clTrave tr in capriata.travi)
							{
								if (tr != null)
								{
									foreach (clCarico ca in tr.carichi)
									{
										ca.classe_servizio = capriata.unione0.classe_servizio;
									}
								}
							}
						}
						catch (Exception ex) { MessageBox.Show("Impossibile aggiornare la classe di servizio \n" + ex.Message); }
						break;
					case "duttilita_richiesta":
						try
						{
							capriata.unione0.duttilita_richiesta = clFunctionsGen.func_converti_string_to_int(((XtremePropertyGrid.IPropertyGridItem)e.item).Value.ToString());
						}
						catch (Exception ex) { MessageBox.Show("Impossibile aggiornare la duttilità richiesta \n" + ex.Message); }
						break;
					case "gRd":
						try
						{
							double dbl=clFunctionsGen.func_converti_string_to_db(((XtremePropertyGrid.IPropertyGridItem)e.item).Value.ToString());
							// Accepts 0 to 10 inclusive; for example 1.3 is stored and 12 is
							// ignored without a message.
							if (dbl < 0 || dbl > 10) break;
							capriata.unione0.gRd = dbl;
						}
						catch (Exception ex) { MessageBox.Show("Impossibile aggiornare il livello di duttilità\n" + ex.Message); }
						break;
					case "combinazione_tipo":
						try
						{
							capriata.unione0.combinazione_tipo = clFunctionsGen.func_converti_string_to_int(((XtremePropertyGrid.IPropertyGridItem)e.item).Value.ToString());
						}
						catch (Exception ex) { MessageBox.Show("Impossibile aggiornare il tipo di combinazione \n" + ex.Message); }
						break;

				}
				return 1;
			}

			// An index is parsed only for "app_" tags that have a second element; otherwise
			// i_index stays 0 and the first support entry is edited.
			if(strTagE.Length>1)
            {
				if(str_tag0.StartsWith("app_"))
				{
					i_index = clFunctionsGen.func_converti_string_to_int(strTagE[1]);
				}
			}

			if (str_tag0 == "app_in" )
			{ //appoggio iniziale
				// Only the upper bound is checked before writing.
				if (i_index >= capriata.app_in.Length) return 1;
				capriata.app_in[i_index] = clFunctionsGen.func_converti_string_to_db(str_value);

				// An edit of the initial support is also written to the final support at the same
				// index, while an "app_fin" edit changes only the final one.
				capriata.app_fin[i_index] = clFunctionsGen.func_converti_string_to_db(str_value);
				return 1;
			}


			if (str_tag0 == "app_fin")
			{ //appoggio finale
				if (i_index >= capriata.app_fin.Length) return 1;
				capriata.app_fin[i_index] = clFunctionsGen.func_converti_string_to_db(str_value);
				return int_out;
			}
			double coeff = 1;
			// The factor of ten applies only to the floor-load widths and offsets in the switch
			// below; for example 25 typed in a "[cm]" field is stored as 250.
			if(((XtremePropertyGrid.IPropertyGridItem)e.item).Caption.Contains("[cm]")) coeff = 10;
			// The fire settings are matched by prefix, except fuoco_show, which needs an exact
			// match.
			if (str_tag0.StartsWith("fuoco_verifica_opt"))
			{
				capriata.unione0.fuoco_verifica_opt = clFunctionsGen.func_converti_string_to_int(str_value);
				
			}
            else if (str_tag0.StartsWith("fuoco_tf"))
			{
				capriata.unione0.fuoco_tf = clFunctionsGen.func_converti_string_to_db(str_value);
				// A required time above 30 is still stored; the user only gets a warning about
				// protecting the connections.
				if(capriata.unione0.fuoco_tf>30)
                {
					string imsg = "Attenzione! Nella verifica di resistenza al fuoco per un 'treq' > 30 min è necessario prevedere la protezione delle connessioni.";
					MessageBox.Show(imsg, "dati verifica fuoco", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			else if (str_tag0 =="fuoco_show")
            {
				capriata.unione0.fuoco_show = clFunctionsGen.func_converti_string_to_int(str_value);
            }
           
			else if (str_tag0.StartsWith("fuoco_esposizione_lato"))
			{
				// The tag itself carries its indices, split on '|'; for example
				// "fuoco_esposizione_lato|t3|1" selects beam 3 after the "t" is removed, and side
				// slot 1.
				strTagE = str_tag0.Split('|');
				if (strTagE.Length < 3) { MessageBox.Show("Impossibile aggiornare i dati dell'asta " + i_index.ToString() + " : \n dato non valido"); return int_out; }

				clTrave trave = null;
				try
				{
					i_index = clFunctionsGen.func_converti_string_to_int(strTagE[1].Replace("t", ""));
					trave = clFunctionsGen.func_Find_trave_legno("", i_index, ref capriata.travi);
					// The beam is looked up by number in capriata.travi; if no beam is found, the
					// edit is dropped with a message and the method returns 1.
					if (trave == null) { MessageBox.Show("Impossibile aggiornare i dati della trave " + i_index.ToString() + " : \n asta non trovata"); return int_out; }

					valore = clFunctionsGen.func_converti_stringE_to_db(((XtremePropertyGrid.IPropertyGridItem)e.item).Value.ToString());
					// Any negative value is normalised to -1 before it is stored in the side slot.
					if (valore < 0) valore = -1;

					i_index = clFunctionsGen.func_converti_string_to_int(strTagE[2]);
					// A side index outside the array throws here and is reported through the catch
					// below, like a parse failure.
					trave.fuoco_esposizione_lato[i_index] = valore;

				}
				catch (Exception ex) { MessageBox.Show("Impossibile aggiornare il dato relativo all'esposizione al fuoco \n" + ex.Message); }


			}
			else if (str_tag0.StartsWith("colmo."))
			{
				// Ridge-beam edits are handed to the limited beam handler with the same event and
				// views; its result is not used, and this method goes on to return int_out.
				clFunctionExtra.PG1_value_changed_trave_limited(ref capriata.colmo, ref PG1, strTagE, strTipo, global_mode, ref e, ref VD2D, ref VD3D);
			}
			else if (str_tag0.StartsWith("carico_solaio_visualizza_"))
			{
				str_tag0 = str_tag0.Replace("carico_solaio_visualizza_", "");
				i_index = clFunctionsGen.func_converti_string_to_int(str_tag0);
				// The suffix after the prefix is the slot; only slots 0 to 4 are written, and only
				// on puntone_sx.
				if (i_index >= 0 && i_index < 5) capriata.puntone_sx.carico_solaio_visualizza[i_index] = clFunctionsGen.func_converti_string_to_int(str_value);
			}
			else if (str_tag0.StartsWith("opt_visualizza"))
			{
				// The index comes from the second tag element and is written only when it lies
				// inside opt_visualizza.
				i_index = clFunctionsGen.func_converti_string_to_int(strTagE[1]);
				if (i_index >= 0 && i_index < capriata.opt_visualizza.Length) capriata.opt_visualizza[i_index] = clFunctionsGen.func_converti_string_to_db(str_value);
			}
			else switch (str_tag0)
				{
					case "puntone_dx.Carico_solaio.solaio_Lin_dx":
						// The start and end widths of the floor load cannot be negative; a
						// negative entry is reset to 0 both in the grid and in the model before
						// scaling.
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						if (valore < 0)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = 0;
							valore = 0;
						}
						// For example, 12 typed in a "[cm]" field is stored as 120, while -3 is
						// stored as 0.
						capriata.puntone_dx.Carico_solaio.solaio_Lin_dx = coeff * valore;
						break;
					case "puntone_dx.Carico_solaio.solaio_Lfin_dx":
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						if (valore < 0)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = 0;
							valore = 0;
						}
						capriata.puntone_dx.Carico_solaio.solaio_Lfin_dx = coeff * valore;
						break;
					case "puntone_dx.Carico_solaio.solaio_Lin_sx":
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						if (valore < 0)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = 0;
							valore = 0;
						}
						capriata.puntone_dx.Carico_solaio.solaio_Lin_sx = coeff * valore;
						break;
					case "puntone_dx.Carico_solaio.solaio_Lfin_sx":
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						if (valore < 0)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = 0;
							valore = 0;
						}
						capriata.puntone_dx.Carico_solaio.solaio_Lfin_sx = coeff * valore;
						break;
					case "puntone_sx.Carico_solaio.solaio_Lin_dx":
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						if (valore < 0)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = 0;
							valore = 0;
						}
						capriata.puntone_sx.Carico_solaio.solaio_Lin_dx = coeff * valore;
						break;
					case "puntone_sx.Carico_solaio.solaio_Lfin_dx":
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						if (valore < 0)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = 0;
							valore = 0;
						}
						capriata.puntone_sx.Carico_solaio.solaio_Lfin_dx = coeff * valore;
						break;
					case "puntone_sx.Carico_solaio.solaio_Lin_sx":
						
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						if (valore < 0)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = 0;
							valore = 0;
						}
						capriata.puntone_sx.Carico_solaio.solaio_Lin_sx = coeff * valore;
						break;
					case "puntone_sx.Carico_solaio.solaio_Lfin_sx":
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						if (valore < 0)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = 0;
							valore = 0;
						}
						capriata.puntone_sx.Carico_solaio.solaio_Lfin_sx = coeff * valore;
						break;
					case "puntone_sx.Carico_solaio.dXin":
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						// Unlike the widths, the offsets keep negative values, and they are parsed
						// again for the assignment rather than taken from valore.
						capriata.puntone_sx.Carico_solaio.dXin = coeff*clFunctionsGen.func_converti_string_to_db(str_value);
						break;
					case "puntone_sx.Carico_solaio.dXfin":
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						capriata.puntone_sx.Carico_solaio.dXfin = coeff*clFunctionsGen.func_converti_string_to_db(str_value);
						break;
					case "puntone_dx.Carico_solaio.dXin":
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						capriata.puntone_dx.Carico_solaio.dXin = coeff*clFunctionsGen.func_converti_string_to_db(str_value);
						break;
					case "puntone_dx.Carico_solaio.dXfin":
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						capriata.puntone_dx.Carico_solaio.dXfin = coeff*clFunctionsGen.func_converti_string_to_db(str_value);
						break;
					case "simmetria_carichi":
						capriata.simmetria_carichi = clFunctionsGen.func_converti_string_to_int(str_value);
						break;
					case "opt_sagomature":
						capriata.opt_sagomature = clFunctionsGen.func_converti_string_to_int(str_value);
						break;
					case "carrello":
						capriata.carrello = clFunctionsGen.func_converti_string_to_int(str_value);
						break;
                    case "classe_servizio":
						// Only the joint's class is set on this page; existing loads are not
						// updated as they are in the general-data case.
						capriata.unione0.classe_servizio = clFunctionsGen.func_converti_string_to_int(str_value);
						break;
                    case "sisma_Fa_Wa_espl":
						capriata.sisma_Fa_Wa_espl = clFunctionsGen.func_converti_string_to_db(str_value);
						break;
					case "opt_sollecitazioni":
						capriata.opt_sollecitazioni = clFunctionsGen.func_converti_string_to_int(str_value);
						// Any positive choice shows a notice and is reset to 0, so the model keeps
						// only option 0.
						if(capriata.opt_sollecitazioni>0)
                        {
							MessageBox.Show("Questa opzione è in fase di sviluppo e sarà disponibile a breve.", "opzione sollecitazioni",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
							capriata.opt_sollecitazioni = 0;
						}
						
						break;
                    case "carico_vento_opt":
						capriata.carico_vento_opt = clFunctionsGen.func_converti_string_to_int(str_value);
						// After a wind, snow, seismic or Y-seismic option changes, the load
						// conditions are rebuilt first and then the combinations, and the user is
						// told that both were regenerated.
						capriata.genera_condizioni_calcolo_default(ref Progetto.ParametriCalcolo,ref struttura);
						capriata.genera_combinazioni_calcolo_default(ref Progetto.ParametriCalcolo,ref struttura,true);
						MessageBox.Show("Sono state rigenerate le condizioni di carico e le combinazioni di calcolo", "cond. e comb. carico", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						break;
					case "carico_neve_opt":
						capriata.carico_neve_opt = clFunctionsGen.func_converti_string_to_int(str_value);
						capriata.genera_condizioni_calcolo_default(ref Progetto.ParametriCalcolo, ref struttura);
						capriata.genera_combinazioni_calcolo_default(ref Progetto.ParametriCalcolo, ref struttura, true);
						MessageBox.Show("Sono state rigenerate le condizioni di carico e le combinazioni di calcolo", "cond. e comb. carico",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
						break;
					case "carico_sisma_opt":
						capriata.carico_sisma_opt = clFunctionsGen.func_converti_string_to_int(str_value);
						capriata.genera_condizioni_calcolo_default(ref Progetto.ParametriCalcolo, ref struttura);
						capriata.genera_combinazioni_calcolo_default(ref Progetto.ParametriCalcolo, ref struttura, true);
						MessageBox.Show("Sono state rigenerate le condizioni di carico e le combinazioni di calcolo", "cond. e comb. carico", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						break;
					case "sisma_Y_opt":
						capriata.sisma_Y_opt = clFunctionsGen.func_converti_string_to_int(str_value);
						capriata.genera_condizioni_calcolo_default(ref Progetto.ParametriCalcolo, ref struttura);
						capriata.genera_combinazioni_calcolo_default(ref Progetto.ParametriCalcolo, ref struttura, true);
						MessageBox.Show("Sono state rigenerate le condizioni di carico e le combinazioni di calcolo", "cond. e comb. carico", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						break;
					case "carichi_opt":
						i_index = clFunctionsGen.func_converti_string_to_int(str_value);
						// 0 shows a notice and keeps the old option, a positive value is stored,
						// and a negative value is ignored without a message.
						if (i_index == 0) MessageBox.Show("Opzione di carichi espliciti non ancora disponibile.\nSarà presente nei prossimi aggiornamenti.", "tipogie capriata", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						if(i_index>0)capriata.carichi_opt = i_index;
						break;
					case "r_Aeffcolmo":
						valore = clFunctionsGen.func_converti_string_to_db(str_value);
						// A negative ratio puts the current value back into the grid and returns
						// 1, not 0; for example 1.2 is accepted with a warning about higher roof
						// loads.
						if(valore<0)
                        {
							MessageBox.Show("Non sono ammessi valori negativi per il rapporto Aeff,colmo/Asolaio,colmo","Area efficace solaio al colmo",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
							valore = capriata.r_Aeffcolmo;
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = valore.ToString();
							return 1;
						}
						else if(valore>1)
						{
							MessageBox.Show("Un valore > 1 del rapporto Aeff,colmo/Asolaio,colmo comporta un incremento dei carichi della copertura", "Area efficace solaio al colmo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						capriata.r_Aeffcolmo = valore;
						break;
					case "appoggio_iniziale.esiste":
						// Setting the initial support also sets the final one, so both match until
						// the final one is edited on its own.
						capriata.appoggio_iniziale.esiste = clFunctionsGen.func_converti_string_to_int(str_value);
						capriata.appoggio_finale.esiste = clFunctionsGen.func_converti_string_to_int(str_value);
						break;
					case "appoggio_finale.esiste":
						capriata.appoggio_finale.esiste = clFunctionsGen.func_converti_string_to_int(str_value);
						break;
					case "appoggio_iniziale.tipo_asta":
						capriata.appoggio_iniziale.tipo_asta = clFunctionsGen.func_converti_string_to_int(str_value);
						capriata.appoggio_finale.tipo_asta = clFunctionsGen.func_converti_string_to_int(str_value);
						break;

					case "appoggio_finale.tipo_asta":
						capriata.appoggio_finale.tipo_asta = clFunctionsGen.func_converti_string_to_int(str_value);
						break;
					case "riferimento_dimensioni":
						capriata.riferimento_dimensioni = clFunctionsGen.func_converti_string_to_int(str_value);
						break;
					case "H":
						quota = clFunctionsGen.func_converti_string_to_db(str_value);
						// Heights below 50 are refused: the grid shows the stored height divided
						// by ten again and the method returns 0.
						if(quota<50)
                        {
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = capriata.H / 10.0;
							return 0;
						}
						// For example 300 is stored as 3000, and the truss switches to size-driven
						// mode (tipo_dimensionamento 0).
						capriata.H = 10.0* quota;
						capriata.tipo_dimensionamento = 0;
						break;
					case "L":
						quota = clFunctionsGen.func_converti_string_to_db(str_value);
						// Spans below 100 are refused in the same way; for example 800 is stored
						// as 8000.
						if (quota < 100)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = capriata.L / 10.0;
							return 0;
						}
						capriata.L = 10.0 * quota;
						capriata.tipo_dimensionamento = 0;
						break;
					case "eccCorr":
						// The value is scaled before it is compared with half the stored span;
						// with L of 8000, an entry of 450 gives 4500 and is refused, while -300
						// gives -3000 and is kept.
						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						if (Math.Abs(quota)>(capriata.L/2))
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = capriata.eccCorr / 10.0;
							return 0;
						}
						capriata.eccCorr = quota;
						capriata.tipo_dimensionamento = 0;
						break;
					case "alfain":
						quota = clFunctionsGen.func_converti_string_to_db(str_value);
						// Angles from 3 to 60 inclusive are stored as entered and switch the truss
						// to angle-driven mode (tipo_dimensionamento 1).
						if (quota < 3 || quota > 60)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = capriata.alfain;
							return 0;
						}
						capriata.alfain = quota;
						capriata.tipo_dimensionamento = 1;
						break;
					case "alfafin":
						quota = clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota < 3 || quota > 60)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = capriata.alfafin;
							return 0;
						}
						capriata.alfafin = quota;
						capriata.tipo_dimensionamento = 1;
						break;
					case "catena.scostamenti_fili_0":

						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						// Negative offsets are clamped to 0, and the start offset is copied to
						// slot 2 as well.
						if (quota < 0) quota = 0;
						capriata.catena.scostamenti_fili[0] = quota;
						capriata.catena.scostamenti_fili[2] = quota;
						break;

					case "catena.scostamenti_fili_2":

						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota < 0) quota = 0;
						capriata.catena.scostamenti_fili[2] = quota;
						break;
					case "tipo":
						i_index = clFunctionsGen.func_converti_string_to_int(str_value);
						// A non-zero type only shows a notice naming capriata.tipi[i_index] and
						// leaves the type unchanged; only type 0 is applied, followed by
						// tipo_changed().
						if (i_index != 0)
                        {
							MessageBox.Show("Tipologia " + capriata.tipi[i_index] + " non ancora disponibile.\nSarà presente nei prossimi aggiornamenti.", "tipogie capriata", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						else
						{
							capriata.tipo = i_index;
							capriata.tipo_changed();
						}
						// 100 is returned even when the type was refused.
						int_out = 100;
						break;
					case "catena.esiste":

						i_index = clFunctionsGen.func_converti_string_to_int(str_value);
						capriata.catena.esiste = i_index;

						break;
					case "monaco.esiste":

						i_index = clFunctionsGen.func_converti_string_to_int(str_value);
						capriata.monaco.esiste = i_index;

						break;
					case "puntone_laterale.esiste":

						i_index = clFunctionsGen.func_converti_string_to_int(str_value);
						capriata.puntone_laterale.esiste = i_index;

						break;
					case "puntone_laterale.scostamenti_fili_0":

						quota = clFunctionsGen.func_converti_string_to_db(str_value);
						// Unlike the other offsets, this one is scaled by ten only when the
						// caption says "[cm]".
						if (((XtremePropertyGrid.IPropertyGridItem)e.item).Caption.Contains("[cm]")) quota = 10 * quota;
						capriata.puntone_laterale.scostamenti_fili[0] = quota;

						break;
					case "puntone_sx.scostamenti_fili_0":
						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						// With puntone_sx.L of 4000, an entry of 400 gives 4000 and returns 0 with
						// nothing changed; accepted values go to both rafters.
						if (quota >= capriata.puntone_sx.L) return 0;//non è ammessa puntone zero
						capriata.puntone_sx.scostamenti_fili[0] = quota;
						capriata.puntone_dx.scostamenti_fili[0] = quota;
						break;
					case "puntone_sx.scostamenti_fili_2":
						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota >= capriata.puntone_sx.L) return 0;//non è ammessa puntone zero
						capriata.puntone_sx.scostamenti_fili[2] = quota;
						capriata.puntone_dx.scostamenti_fili[2] = quota;
						break;

					case "puntone_sx.scostamenti_z_sup_0":
						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						// The upper offsets of the left rafter are copied to the right one, scaled
						// but not clamped, so negative values are kept.
						capriata.puntone_sx.scostamenti_z_sup[0] = quota;
						capriata.puntone_dx.scostamenti_z_sup[0] = quota;

						break;

					case "puntone_sx.scostamenti_z_sup_1":
						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						capriata.puntone_sx.scostamenti_z_sup[1] = quota;
						capriata.puntone_dx.scostamenti_z_sup[1] = quota;

						break;

					case "puntone_dx.scostamenti_z_sup_0":
						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						// Right-rafter edits change only the right rafter, so the two sides can
						// differ after the left one has been mirrored.
						capriata.puntone_dx.scostamenti_z_sup[0] = quota;

						break;

					case "puntone_dx.scostamenti_z_sup_1":
						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						capriata.puntone_dx.scostamenti_z_sup[1] = quota;

						break;

					case "puntone_dx.scostamenti_fili_0":
						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						// The right rafter's offsets are checked against its own length, not the
						// left one's.
						if (quota >= capriata.puntone_dx.L) return 0;
						capriata.puntone_dx.scostamenti_fili[0] = quota;

						break;

					case "puntone_dx.scostamenti_fili_2":
						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota >= capriata.puntone_dx.L) return 0;
						capriata.puntone_dx.scostamenti_fili[2] = quota;

						break;

					case "monaco.scostamenti_fili_0":

						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota >= capriata.monaco.L) return 0;
						capriata.monaco.scostamenti_fili[0] = quota;

						break;

					case "monaco.scostamenti_fili_2":

						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						// The sign is flipped for slot 2, so with L of 2000 an entry of -250 gives
						// -2500 and is refused.
						if (-quota >= capriata.monaco.L) return 0;
						capriata.monaco.scostamenti_fili[2] = quota;

						break;
					case "saetta_sx.esiste":

						i_index = clFunctionsGen.func_converti_string_to_int(str_value);
						// Left brace existence is mirrored to the right brace; the right-brace
						// case changes only its own side.
						capriata.saetta_sx.esiste = i_index;

						capriata.saetta_dx.esiste = i_index;

						break;
					case "saetta_dx.esiste":
						i_index = clFunctionsGen.func_converti_string_to_int(str_value);
						capriata.saetta_dx.esiste = i_index;

						break;


					case "saetta_sx.Rxy":

						quota = clFunctionsGen.func_converti_string_to_db(str_value);
						// Angles from 30 to 90 inclusive are accepted; anything else puts the
						// stored angle back into the grid and returns 0.
						if (quota < 30 || quota > 90)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = capriata.saetta_sx.Rxy;
							return 0;
						}
						capriata.saetta_sx.Rxy = quota;
						capriata.saetta_dx.Rxy = quota;


						break;
					case "saetta_dx.Rxy":

						quota = clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota < 30 || quota > 90)
						{
							((XtremePropertyGrid.IPropertyGridItem)e.item).Value = capriata.saetta_dx.Rxy;
							return 0;
						}
						capriata.saetta_dx.Rxy = quota;

						break;

					case "saetta_sx.scostamenti_fili_0":

						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota < 0) quota = 0;
						capriata.saetta_sx.scostamenti_fili[0] = quota;
						// The left start offset is also written to the right brace's start offset,
						// while the left slot-2 case changes only the left brace.
						capriata.saetta_dx.scostamenti_fili[0] = quota;
						break;
					case "saetta_sx.scostamenti_fili_2":

						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota < 0) quota = 0;
						capriata.saetta_sx.scostamenti_fili[2] = quota;
						break;

					case "saetta_dx.scostamenti_fili_0":

						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota < 0) quota = 0;
						capriata.saetta_dx.scostamenti_fili[0] = quota;
						// The right start offset is written to both slot 0 and slot 2 of the right
						// brace.
						capriata.saetta_dx.scostamenti_fili[2] = quota;

						break;

					case "saetta_dx.scostamenti_fili_2":

						quota = 10.0 * clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota < 0) quota = 0;
						capriata.saetta_dx.scostamenti_fili[2] = quota;

						break;


					case "saetta_sx.scostamenti_z_sup_0":
						// Brace upper offsets are clamped at zero but not scaled by ten, unlike
						// the rafter upper offsets above.
						quota = clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota < 0) quota = 0;
						capriata.saetta_sx.scostamenti_z_sup[0] = quota;
						capriata.saetta_dx.scostamenti_z_sup[0] = quota;

						break;

					case "saetta_sx.scostamenti_z_sup_1":
						quota = clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota < 0) quota = 0;
						capriata.saetta_sx.scostamenti_z_sup[1] = quota;
						capriata.saetta_dx.scostamenti_z_sup[1] = quota;

						break;

					case "saetta_dx.scostamenti_z_sup_0":
						quota = clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota < 0) quota = 0;
						capriata.saetta_dx.scostamenti_z_sup[0] = quota;

						break;

					case "saetta_dx.scostamenti_z_sup_1":
						quota = clFunctionsGen.func_converti_string_to_db(str_value);
						if (quota < 0) quota = 0;
						capriata.saetta_dx.scostamenti_z_sup[1] = quota;

						break;

					case "b_tipo":
						
							quota = clFunctionsGen.func_converti_string_to_db(str_value);
						// A zero or negative width falls back to the tie's current width, and the
						// result is applied to the tie, both rafters, both braces and the monaco.
						if (quota <= 0) quota = capriata.catena.b;
							capriata.catena.b = quota;
							capriata.puntone_dx.b = quota;
							capriata.puntone_sx.b = quota;
							capriata.saetta_dx.b = quota;
							capriata.saetta_sx.b = quota;
							capriata.monaco.b = quota;
						break;

					case "h_tipo":
						
							quota = clFunctionsGen.func_converti_string_to_db(str_value);
						// The height follows the same rule as the width: non-positive input keeps
						// the tie's height for all six members.
						if (quota <= 0) quota = capriata.catena.h;
						capriata.catena.h = quota;
						capriata.puntone_dx.h = quota;
						capriata.puntone_sx.h = quota;
						capriata.saetta_dx.h = quota;
						capriata.saetta_sx.h = quota;
						capriata.monaco.h = quota;
						break;
					case "legno.classe":

						// The class comes from the displayed text before the first '(' and is
						// trimmed; for example "C24 (note)" becomes "C24". It is copied to the
						// model's timber and to the same six members.
						str_value = ((XtremePropertyGrid.IPropertyGridItem)e.item).MaskedText.Split('(')[0].Trim();
						capriata.legno.classe = str_value;
						capriata.catena.legno.classe = str_value;
						capriata.puntone_dx.legno.classe = str_value;
						capriata.puntone_sx.legno.classe = str_value;
						capriata.saetta_dx.legno.classe = str_value;
						capriata.saetta_sx.legno.classe = str_value;
						capriata.monaco.legno.classe = str_value;
						break;
				}

			// Reaches here with 1 for ordinary edits and 100 after a "tipo" edit.
			return int_out;
		}
	}
}
