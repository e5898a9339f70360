/*
 * Runs the structural check of a platform-frame timber building from the main form, and writes an
 * XML data file and a pass/fail text report. After the shared set-up, structure types 1 and 2 go
 * to other routines. The rest go through a fixed order: storey masses and stiffness centres,
 * torsional stiffness, seismic shares per wall, wind resultants carried down from the top storey,
 * load combinations, per-wall verifications, and the minima of the safety coefficients. The
 * building object, the calculation parameters and the XML document are shared by every step. The
 * stop button is polled between steps and jumps to the closing label sfcalcolo.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Management;
using System.Security.Cryptography;

namespace ixraVel
{
	public partial class frmMain :System.Windows.Forms.Form
	{/*CalcoloStruttura*/	
		/// <summary>
		/// Runs the full platform-frame structural check: it derives storey masses and stiffnesses,
		/// spreads seismic and wind shears over the walls, combines load cases, verifies each wall
		/// and writes the pass/fail report. It returns 0 when the run stops early on missing
		/// storeys, invalid load conditions or an error that ends the calculation (no report is
		/// built then), and 1 otherwise, including after a user stop.
		/// </summary>
		private int verifica_struttura_PF()
		{
			string ss = "";
			// titls starts as the title for timing messages and is rebuilt later as the ductility
			// result line that goes into LstMes_error.
			string titls = "calcolo struttura";

			string tsp = "calcolo";
			string sres = "";
			// The stopwatch is stopped and restarted around each phase. LstMsec collects one label
			// per phase, and those labels reach the message list only in modeTest, at the very
			// end.
			Stopwatch sw = Stopwatch.StartNew();
			List<string> LstMsec = new List<string>();

			struttura_platformframe.xmlData_inizializza();
			string modoBon = "";

			// With the seismic-bonus class option on, the report is set up with the "-SB-" mode
			// tag, and the class and the PAM image are produced after the verifications.
			if(Progetto.ParametriCalcolo.Calcola_classe_sisma_bonus == 1)
			modoBon = "-SB-";
			struttura_platformframe.xmlData_inizializza_report(modoBon); 
			struttura_platformframe.inizializza_status_verifica();
			struttura_platformframe.bcalcolata = false;
			
			verifica_struttura_calcolo_travi_fili_interni();


			//gestione scostamenti da fili
			if(struttura_platformframe.fondazione_ca.scostamenti_fili == null)
			struttura_platformframe.fondazione_ca.scostamenti_fili = new double[4];
			
			// With the null check above, this makes sure the offset array has four entries. A
			// shorter array is replaced by a zeroed one rather than extended, so its old values
			// are lost.
			if(struttura_platformframe.fondazione_ca.scostamenti_fili.Length < 4)
			struttura_platformframe.fondazione_ca.scostamenti_fili = new double[4];

			// Snow and wind loads are processed on the building, with mode argument 1, before the
			// floors and walls are examined.
			clFunctionsGen.struttura_verifica_carico_neve(struttura_platformframe, Progetto,1);
			clFunctionsGen.struttura_verifica_carico_vento(struttura_platformframe, Progetto,1);

			
			// The list of floors in use is passed by reference through the load consistency check
			// and the floor verification. Wall heights are computed after the floors.
			List<clSolaioLegno> LstSolai = struttura_platformframe.ListSolai_usati();

			struttura_platformframe.solai_controllo_congruenza_carichi(ref LstSolai);
			struttura_platformframe.solai_verifica(ref LstSolai, ref VD1);
			struttura_platformframe.calcola_h_pareti();
			// Every wall gets the project's lateral-connection option before any geometry check
			// reads it.
			foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
			{
				P.klat_opt_connessioni = Progetto.ParametriCalcolo.klat_opt_connessioni;
			}

			
			struttura_platformframe.imposta_List_spostamenti_piani();
			sw.Stop();
			// ElapsedMilliseconds/1000 is whole-number division on a long, so these labels show
			// whole seconds: 2750 ms is reported as 2, and as "2.00" where a format is given.
			LstMsec.Add("inzializzazione dati (" + (sw.ElapsedMilliseconds/1000).ToString() + ")");
			sw = Stopwatch.StartNew();
			
			// 3D nodes are generated first, and then the geometry of every wall in the archive is
			// checked with VD1 as the target.
			struttura_platformframe.genera_nodi_3D(false);
			foreach(clParete_PlatformFrame P in struttura_platformframe.archivio_pareti)
			{
				verifica_geometria_parete_PF(P, ref VD1,false);
			}
			
			// Structure types 1 and 2 end here with the result of their own routines. Any other
			// type value goes on with the platform-frame path below.
			if(struttura_platformframe.tipo == 1)
			{
				return verifica_struttura_LH();
			}
			if(struttura_platformframe.tipo == 2)
			{
				return verifica_struttura_XLAM();
			}
			
			int m=0;
			
			List<string> LstMes_error = new List<string>();
			// Entries set to 999 are running minima of safety coefficients: any wall value below
			// 999 replaces them. Entries set to -1 mark checks that no wall has reported yet and
			// print as "not done". minIngobbamentoPannelloCmp is a running maximum that starts at
			// 0.
			double minS = 999;
			double minP = 999;
			double minBulloniRadCA = -1;
			double minBulloniSolaio = 999;
			double minR = 999;
			double minPF = 999;
			double minD_SLO = 999;
			double minD_SLD = 999;
			double minN = 999;
			double minOrtogonale = 999;
			double minIngobbamentoPannello = 999;
			double cmpAngolarePF_TM = -1;
			double minMontMont = -1;
			double minIngobbamentoPannelloCmp = 0;
			double minBulloniConnMontanti = -1;
			double minMontMontradici = -1;
			// These texts start as passing and are switched to "NON VERIFICA" by the first wall
			// that fails the matching check.
			string sIngobbamento = "VERIFICATO";
			string sDistanzeConnettori = "VERIFICATO";
			string sLimitiInvarianza = "VERIFICATO";
			string sDistanzaConnettori = "VERIFICATO";
			string[] sClasseServizio = new string[3]{"","",""};
			this.RTB_verifica.Text = "CALCOLO IN CORSO....";
			List<clPiano> lstPiani = new List<clPiano>();
			
			//velocizzo ordinando una sola volta
			foreach(clPiano p in struttura_platformframe.Piani)
			lstPiani.Add(p);
			clFunctionsGen.piani_ordina(ref lstPiani, true);
			
			// With no storeys the method returns 0 before the stop button is shown, so no report
			// is produced.
			if(lstPiani.Count == 0)
			return 0;
			// The stop button is made visible and cleared. Every later check of
			// tsb_stopCalc.Checked jumps to sfcalcolo, which hides it again.
			this.tsb_stopCalc.Visible = true;
			tsb_stopCalc.Checked = false;
			try
			{
				// An XML skeleton with general, storey and wall sections is built and saved at
				// once. Until the final save after the verifications, the file on disk holds only
				// these empty sections.
				XmlDocument xDocument = new XmlDocument();
				XmlNode xDatiCalcolo = (XmlElement)xDocument.CreateElement("DATI_CALCOLO");
				xDocument.AppendChild(xDatiCalcolo);
				XmlNode xDati_gen = (XmlElement)xDocument.CreateElement("DATI_GENERALI");
				xDatiCalcolo.AppendChild(xDati_gen);
				XmlNode xPiani = (XmlElement)xDocument.CreateElement("PIANI");
				xDatiCalcolo.AppendChild(xPiani);
				XmlNode xPareti = (XmlElement)xDocument.CreateElement("PARETI");
				xDatiCalcolo.AppendChild(xPareti);


				xDocument.Save(fileXML_DatiCalcolo);

				if(struttura_platformframe == null)
					return 0;
				
				// A result of 0 from the congruence check of conditions and combinations stops the
				// run with 0, before the wait cursor is set.
				m = struttura_platformframe.verifica_congruenza_condizioni_combinazioni(ref Progetto.ParametriCalcolo);
				if(m == 0)
					return 0;

				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				double Hedif = struttura_platformframe.H_edif()/1000;
				

				// A wall's seismic storey falls back to its own storey when it is negative or
				// larger than the number of storeys. For example, a wall on storey 2 with
				// piano_sismico 5 in a three-storey building gets 2.
				foreach(clParete_PlatformFrame p in struttura_platformframe.Pareti)
				{
					if(p.piano_sismico<0)
					{
						p.piano_sismico = p.piano;
					}
					if(p.piano_sismico > lstPiani.Count)
					{
						p.piano_sismico = p.piano;
					}
				}
				// In explicit mode (option 2), only the wall geometry is refreshed with the
				// current standard, and everything up to the verifications is skipped. Those
				// verifications use the explicit combined actions.
				if(Progetto.ParametriCalcolo.calcolo_sismico_opt == 2)
				{
					foreach(clParete_PlatformFrame p in struttura_platformframe.Pareti)
					{
						p.Norma = Progetto.ParametriCalcolo.Norma;
						p.colonna2018 = Progetto.ParametriCalcolo.colonna2018;
						verifica_geometria_parete_PF(p, ref VD2,false);
					}
					goto GotoVrifiche;
				}
				// Code 2 means the conditions or combinations are invalid, and the run stops with
				// a message. Code 1 opens the load-combination data form instead. Both reset the
				// cursor and return 0.
				m = struttura_platformframe.verifica_condizioni_calcolo(ref Progetto.ParametriCalcolo);
				if(m == 2)
				{
					MessageBox.Show("Impossibile eseguire il calcolo! \n condizioni o combinazioni di carico non valide");
					this.Cursor = System.Windows.Forms.Cursors.Default;
					return 0;
				}
				if(m == 1)
				{
					apri_frmData("combinazioni_carico");
					this.Cursor = System.Windows.Forms.Cursors.Default;
					return 0;
				}

				// Each wall's geometry is recomputed with the current standard and column setting,
				// so the stiffness values used below match the chosen code.
				foreach(clParete_PlatformFrame p in struttura_platformframe.Pareti)
				{
					if(tsb_stopCalc.Checked)
					{goto sfcalcolo;}
					p.Norma = Progetto.ParametriCalcolo.Norma;
					p.colonna2018 = Progetto.ParametriCalcolo.colonna2018;
					verifica_geometria_parete_PF(p, ref VD2,false);
				}
			
				struttura_platformframe.calcola_baricentri(ref VD1, ref Progetto.ParametriCalcolo);
				sw.Stop();
				sres = "controllo dati generali (" + (sw.ElapsedMilliseconds/1000).ToString("0.00") + ")";
				LstMsec.Add(sres);
				sw = Stopwatch.StartNew();
									
				if(tsb_stopCalc.Checked)
				{goto sfcalcolo;}

				foreach(clParete_PlatformFrame p in struttura_platformframe.Pareti)
				{
					if(tsb_stopCalc.Checked)
					{goto sfcalcolo;}
					
					if(p.piano_sismico < 0 )
						{p.piano_sismico = p.piano;}
					
					
					// alfa is the angle of the wall from its start point to its end point in plan.
					// Every projection of stiffness and shear below uses it.
					p.alfa = clFunctionsGen.geomAngle(new double[2]{p.Pin[0], p.Pin[1]}, new double[2]{p.Pfin[0], p.Pfin[1]});
					calcola_sollecitazioni_paretePF(p);
				}
				sw.Stop();
				sres = "calcolo sollecitazioni pareti (" + (sw.ElapsedMilliseconds/1000).ToString("0.00") + ")";
				struttura_platformframe.xml_add_msg_marked(sres, tsp, titls, "messaggi", false); 
				sw = Stopwatch.StartNew();

				
				//VERIFICA PIANI!
				for(m= 0; m< lstPiani.Count;m++)
				{
					clPiano p = lstPiani[m];
					
					p.massa_sismica = 0;
					p.Peso = 0;
					p.Peso_tot = 0;
					p.Klat_x = 0;
					p.Klat_y = 0;
					p.Krot = 0;

					p.Klat_x_sld = 0;
					p.Klat_y_sld = 0;
					p.Krot_sld = 0;
					double[] P1 = new double[2];
					double[] P2 = new double[2];
					double ctrl_y=0;
					double ctrl_x=0;
					double ctrl_y_sld = 0;
					double ctrl_x_sld=0;
					double[] Km = new double[2];
					int nTipo = 1;
					clPiano pSup_master = null;
					// The storey above is the previous one of lstPiani, sorted from the top.
					if(m>0)
					pSup_master = lstPiani[m-1];
					
					// nTipo is set to 1 just above, so the factor is 0.5: a storey takes half the
					// self weight and wall mass of its own walls. The loop after this adds half of
					// those of the walls of the storey above.
					double pesoSupFactor = 1;
					if(nTipo == 1)
					{pesoSupFactor = 0.5;}

					foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
					{
						if(tsb_stopCalc.Checked == true)
						{goto sfcalcolo;}
						// The normalized stiffness distribution later splits a wall's total shear
						// among its segments. The SLD stiffness is reset to Klat before
						// Klat_SLU_calcola derives the SLU value.
						P.klat_arr_normalized = clFunctionsGen.Array_get_normalized(P.Klat_arr);
						P.Klat_sld = P.Klat;

						if(P.piano_sismico == p.numero)
						{
							// Walls with archive number -2 keep their seismic mass, but their
							// weight and carried loads are zeroed. They count toward the mass
							// centre but not toward storey weight.
							if(P.num_archivio_std == -2)
							{
								P.massa_sismica = P.massa_sismica * 1.0;
								P.peso = 0; 
								P.peso_carichi_tot = 0;
							}
							// For example, a wall with seismic mass 2.0 and wall mass 1.2 adds 2.0
							// + 0.5·1.2 = 2.6 to the storey. Km collects mass times midpoint, so
							// Pg becomes the mass-weighted mean of the wall midpoints.
							double massaPar = P.massa_sismica + (P.massa_sismica_parete * pesoSupFactor);
							p.massa_sismica += massaPar;
							p.Peso += (P.peso *pesoSupFactor) + P.peso_carichi_tot;
							P1 = P.Pin;
							P2 = P.Pfin;
							double[] P0 = clFunctionsGen.geomMidPoint(P1,P2);
							Km[0] += massaPar*P0[0];
							Km[1] += massaPar*P0[1];
							double alfa = P.alfa;
							
							//Klat nelle due direzioni
							P.Klat_SLU_calcola();
							double Klat = P.Klat_slu;
							double Klat_sld = P.Klat_sld;

							// The stiffness is split with cos² and sin² of the wall angle, so the
							// two parts add up to Klat. At 30°, Klat 1000 gives Klat_x 750 and
							// Klat_y 250.
							double Klat_x = Klat*Math.Pow(Math.Cos(alfa),2);
							double Klat_y = Klat*Math.Pow(Math.Sin(alfa),2);
							p.Klat_x = p.Klat_x + Klat_x;
							p.Klat_y = p.Klat_y + Klat_y;
							// ctrl_x sums X stiffness times the midpoint's Y, and ctrl_y sums Y
							// stiffness times its X. Dividing them by the storey sums later gives
							// the Y and X coordinates of the stiffness centre.
							ctrl_x = ctrl_x + (Klat_x*P0[1]);
							ctrl_y = ctrl_y + (Klat_y*P0[0]);

							Klat_x = Klat_sld*Math.Pow(Math.Cos(alfa),2);
							Klat_y = Klat_sld*Math.Pow(Math.Sin(alfa),2);
							p.Klat_x_sld = p.Klat_x_sld + Klat_x;
							p.Klat_y_sld = p.Klat_y_sld + Klat_y;

							ctrl_x_sld = ctrl_x_sld + (Klat_x*P0[1]);
							ctrl_y_sld = ctrl_y_sld + (Klat_y*P0[0]);
							clParete_PlatformFrame P_new = P;
							// The wall's actions for each load condition are computed here, inside
							// the storey loop, once its mass and stiffness have been taken into
							// the storey sums.
							clFunctionsGen.paretePF_calcola_sollecitazioni_x_condizioni(ref P_new,ref struttura_platformframe);
						}
					}
							
					//Cordoli dalla parete soprastante
					if(nTipo == 1 && pSup_master != null)
					{
						foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
						{
							if(P.piano == pSup_master.numero)
							{
								if(tsb_stopCalc.Checked == true)
								{goto sfcalcolo;}
								
								double massaPar = 0 * P.massa_sismica + (P.massa_sismica_parete * pesoSupFactor);
								p.massa_sismica += massaPar;
								p.Peso += (P.peso *pesoSupFactor) + 0*P.peso_carichi_tot;
								P1 = P.Pin;
								P2 = P.Pfin;
								double[] P0 = clFunctionsGen.geomMidPoint(P1,P2);
								Km[0] += massaPar*P0[0];
								Km[1] += massaPar*P0[1];
							}
						}
					}

					// An explicit storey mass given without explicit centres is only flagged as a
					// warning. The calculation still uses the centres computed from the walls.
					if(Progetto.ParametriCalcolo.calcolo_sismico_opt == 1&& p.Ts_espl_opt ==1 && p.massa_sismica_espl >0 && p.Pgk_opt == 0)
					{
						ss = "Attenzione! E' stata assegnata un peso (massa sismica) esplicita al piano " + p.numero.ToString();
						ss += ".\nE' consigliabile assegnare anche i baricentri di massa e di rigidezza in modo esplicito";
						struttura_platformframe.xml_add_msg_marked(ss, "controllo baricentri","controllo baricentri", "verifica", true);
					}
					// Dividing by a zero mass gives NaN or infinity for doubles rather than an
					// exception. The check that follows resets each coordinate to 0.
					p.Pg[0] = Km[0]/p.massa_sismica;
					if(p.massa_sismica == 0)
					{p.Pg[0] = 0;}

					p.Pg[1] = Km[1]/p.massa_sismica;
					if(p.massa_sismica == 0)
					{p.Pg[1] = 0;}

					// The explicit mass replaces the computed one only after the mass centre has
					// been taken from the computed distribution. The centre position is therefore
					// unaffected by it.
					if(Progetto.ParametriCalcolo.calcolo_sismico_opt == 1 && p.Ts_espl_opt ==1 && p.massa_sismica_espl >0)
					{
						p.massa_sismica = p.massa_sismica_espl;
					}
					

					// When a storey has no stiffness in one direction, that coordinate of the
					// stiffness centre falls back to the mass centre, so a zero division does not
					// reach the torsion formulas. For example, X walls of 500 at y=0 and y=4000
					// give Pk[1] = 2,000,000/1000 = 2000.
					p.Pk[0] = ctrl_y/p.Klat_y;
					p.Pk[1] = ctrl_x/p.Klat_x;
					if(p.Klat_y == 0)
					{p.Pk[0] = p.Pg[0];}
					if(p.Klat_x == 0)
					{p.Pk[1] = p.Pg[1];}

					p.Pk_sld[0] = ctrl_y_sld/p.Klat_y_sld;
					p.Pk_sld[1] = ctrl_x_sld/p.Klat_x_sld;
					if(p.Klat_y_sld == 0)
					{p.Pk_sld[0] = p.Pg[0];}
					if(p.Klat_x_sld == 0)
					{p.Pk_sld[1] = p.Pg[1];}
					
					// Explicit centres override the computed ones. The SLD stiffness centre is set
					// to the same explicit stiffness centre, because there is no separate explicit
					// SLD value.
					if(Progetto.ParametriCalcolo.calcolo_sismico_opt == 1 && p.Pgk_opt == 1)
					{
						p.Pg = new double[2]{p.Pg_espl[0], p.Pg_espl[1]};
						p.Pk = new double[2]{p.Pk_espl[0], p.Pk_espl[1]};
						p.Pk_sld = new double[2]{p.Pk_espl[0], p.Pk_espl[1]};
					}
					
				}
				
				sw.Stop();
				sres = "calcolo dati piani (" + (sw.ElapsedMilliseconds/1000).ToString("0.00") + ")";
				LstMsec.Add(sres);
				sw = Stopwatch.StartNew();
				
				if(tsb_stopCalc.Checked)
				{goto sfcalcolo;}

				//Rigidezze nei piani dalla somma parziale
				for(m=struttura_platformframe.Piani.Count-1;m>=0;m--)
				{
					clPiano p = struttura_platformframe.Piani[m];
					double[] P1 = new double[2];
					double[] P2 = new double[2];
					double[] P0 = new double[2];
					double S1=0;
					double S2=0;

					p.Ip = 0;
					p.Ip_sld = 0;
					
					foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
					{
						// Only walls of type 0 with an archive number of 0 or more, assigned to
						// this seismic storey, add to the torsional stiffness.
						if(P.piano_sismico == p.numero&&P.tipo == 0 && P.num_archivio_std>=0)
						{
							if(tsb_stopCalc.Checked)
							{goto sfcalcolo;}
							P1 = P.Pin;
							P2 = P.Pfin;
							P0 = clFunctionsGen.geomMidPoint(P1,P2);
							
							double alfa = P.alfa;
							double Klat1 = P.Klat_slu;
							// These are projections with |cos| and |sin|, not the squared split
							// used for Klat_x and Klat_y. Each is multiplied by the square of the
							// midpoint's offset across its direction: a wall at 0° with Klat 1000,
							// lying 2000 above Pk, adds 1000·2000² = 4e9.
							S1 = Klat1*Math.Abs(Math.Cos(alfa));
							S2 = Klat1*Math.Abs(Math.Sin(alfa));
							
							double DX = Math.Abs(P0[1]-p.Pk[1]);
							double DY = Math.Abs(P0[0]-p.Pk[0]);
							p.Ip = p.Ip + (S1*DX*DX);
							p.Ip = p.Ip + (S2*DY*DY);
							double Klat2 = P.Klat_sld;
							S1 = Klat2*Math.Abs(Math.Cos(alfa));
							S2 = Klat2*Math.Abs(Math.Sin(alfa));
							
							double DX_sld = Math.Abs(P0[1]-p.Pk_sld[1]);
							double DY_sld = Math.Abs(P0[0]-p.Pk_sld[0]);
							p.Ip_sld = p.Ip_sld + (S1*DX_sld*DX_sld);
							p.Ip_sld = p.Ip_sld + (S2*DY_sld*DY_sld);
						}
						
					}
					// Krot is simply a copy of Ip, and Krot_sld a copy of Ip_sld.
					p.Krot = p.Ip;
					p.Krot_sld = p.Ip_sld;
				}
				
				// The calculation conditions are checked again now that storey stiffnesses exist.
				// The returned code is not used here.
				if(Progetto.ParametriCalcolo.calcolo_sismico_opt != 2)
				struttura_platformframe.verifica_condizioni_calcolo(ref Progetto.ParametriCalcolo);

				sw.Stop();
				sres = "calcolo rigidezze piani (" + (sw.ElapsedMilliseconds/1000).ToString("0.00") + ")";
				LstMsec.Add(sres);
				sw = Stopwatch.StartNew();
				List<string> LstMez = new List<string>();
				// A geometry error in one wall is caught so that the others are still checked. The
				// failing walls are listed in one message afterwards, and the run goes on.
				foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
				{
					P.Norma = Progetto.ParametriCalcolo.Norma;
					P.colonna2018 = Progetto.ParametriCalcolo.colonna2018;
					try
					{
						verifica_geometria_parete_PF(P, ref VD2,false);
					}
					catch(Exception)
					{
						LstMez.Add(P.numero.ToString() + " (piano " + P.piano.ToString() + ")");
					}
					
				}
				sw.Stop();
				sres = "verifiche pareti (" + (sw.ElapsedMilliseconds/1000).ToString("0.00") + ")";
				LstMsec.Add(sres);
				sw = Stopwatch.StartNew();
				if(LstMez.Count > 0)
				{
					string msg = "Attenzione! Errore in fase di calcolo della geometria delle seguenti pareti/travi:\n\n";
					foreach(string smegs in LstMez)
					{
						msg += smegs + "\n";
					}
					LstMez = new List<string>();
					MessageBox.Show(msg, "Verifica geometria pareti", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				struttura_platformframe.calcola_baricentri(ref VD1, ref Progetto.ParametriCalcolo);

				if(tsb_stopCalc.Checked)
				{goto sfcalcolo;}

				// The building height comes from H_edif divided by 1000 and is stored in the
				// parameters. T1_npiani is the storey count minus one, and both feed the storey
				// shear calculation that follows.
				Hedif = struttura_platformframe.H_edif()/1000;
				Progetto.ParametriCalcolo.H = Hedif;

				Progetto.ParametriCalcolo.T1_npiani = struttura_platformframe.Piani.Count - 1;
				calcola_taglianti_piano(ref xPiani);

				try
				{
				// Storeys are walked from the top, so the wall above (from find_pareteSup) already
				// holds its own total. Each of the four entries is the absolute own shear plus the
				// absolute total above: own 3 and above 5 give 8.
				foreach (clPiano p in lstPiani)
				{
					foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
					{
						if(P.piano == p.numero)
						{
							P.V_sism_parallelo_tot = new double[4];
							clParete_PlatformFrame P_sup = P;
							clParete_PlatformFrame P_sup_2 = clFunctionsGen.find_pareteSup(ref P_sup,ref struttura_platformframe);
							P.V_sism_parallelo_tot = new double[4];

							for(int nx=0; nx<P.V_sism_parallelo_tot.Length;nx++)
							{
								P.V_sism_parallelo_tot[nx] = Math.Abs(P.V_sism_parallelo[nx]);
								if(P_sup_2 != null)
								P.V_sism_parallelo_tot[nx] += Math.Abs(P_sup_2.V_sism_parallelo_tot[nx]);
							}
						}
					}
				}
				}
				catch(Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("Impossibile calcolare i taglianti per sisma parallelo:\n " + ex.Message);
				}

				sw.Stop();
				sres = "calcolo grandezze sismiche (" + (sw.ElapsedMilliseconds/1000).ToString("0.00") + ")";
				LstMsec.Add(sres);
				sw = Stopwatch.StartNew();
				if(tsb_stopCalc.Checked)
				{goto sfcalcolo;}

				// Per-wall seismic shares are built only when seismic calculation is on. Index 2
				// of Ts and the torques is the SLV value and index 1 the SLD value. A zero or
				// negative Y shear takes the X value.
				if (Progetto.ParametriCalcolo.calcolo_sismico == 1)
				{
					double coeff_comb = 1;
					foreach(clPiano p in struttura_platformframe.Piani)
					{
						double Ts = p.Ts[2];
						double Ts0 = p.Ts[1];
						double TsY = p.TsY[2];
						double TsY0 = p.TsY[1];
						if(TsY <= 0)
						TsY = Ts;

						if(TsY0 <= 0)
						TsY0 = Ts0;

						double Msx = p.MtsX[2]*coeff_comb;
						double Msy = p.MtsY[2]*coeff_comb;
						double Msx0 = p.MtsX[1]*coeff_comb;
						double Msy0 = p.MtsY[1]*coeff_comb;
						double Ip = p.Ip;
						// accidental torque of the storey (eccsismaX/Y): the storeys' own, summed from the top
						double[] Macc = new double[4];
						// Index 0 and 1 of Macc hold the X torques (SLV, SLD), and index 2 and 3
						// the Y torques (SLV, SLD). Storeys at the same foundation height or
						// higher are summed.
						foreach(clPiano q in struttura_platformframe.Piani)
							if(q.h_fond >= p.h_fond) { Macc[0] += q.MtsX_acc_piano[2]; Macc[1] += q.MtsX_acc_piano[1]; Macc[2] += q.MtsY_acc_piano[2]; Macc[3] += q.MtsY_acc_piano[1]; }
						
						
						XmlNode xP = (XmlElement)xDocument.CreateElement("piano");
						((XmlElement)xP).SetAttribute("numero", p.numero.ToString());
						((XmlElement)xP).SetAttribute("Ts_sld", p.Ts[1].ToString());
						((XmlElement)xP).SetAttribute("Ts_slv", p.Ts[2].ToString());
						((XmlElement)xP).SetAttribute("klatX", p.Klat_x.ToString());
						((XmlElement)xP).SetAttribute("klatY", p.Klat_y.ToString());
						((XmlElement)xP).SetAttribute("Ip", p.Ip.ToString());

						foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
						{
							// Walls with a negative seismic storey are included for every storey.
							if(P.piano_sismico == p.numero  || P.piano_sismico < 0)
							{
								// The wall's XML node is reused or created. Its geometry and
								// seismic-action children are emptied first, so that attributes
								// from earlier storeys or runs do not remain.
								XmlNode xPar = xPareti.SelectSingleNode("parete[@numero='"+ P.numero.ToString() +"']");
								if(xPar == null)
								{
									xPar = (XmlElement)xDocument.CreateElement("parete");
									((XmlElement)xPar).SetAttribute("numero", P.numero.ToString()); 
									((XmlElement)xPar).SetAttribute("piano", P.piano.ToString());
									xPareti.AppendChild(xPar);
								}

								XmlNode xGeom = xPar.SelectSingleNode("geometria");
								if(xGeom == null)
								{
									xGeom = (XmlElement)xDocument.CreateElement("geometria");
									xPar.AppendChild(xGeom);
								}
								xGeom.RemoveAll();
								
								XmlNode xPar_V  = xPar.SelectSingleNode("sollecitazioni_sismiche");
								if(xPar_V == null)
								{
									xPar_V = (XmlElement)xDocument.CreateElement("sollecitazioni_sismiche");
									xPar.AppendChild(xPar_V);
								}
								xPar_V.RemoveAll();
								
								//sollecitazioni SLV
								clSollecitazione S_sismaX = clFunctionsGen.func_find_sollecitazione("tag-sismaX", 0, ref P.Sollecitazioni);
								if(S_sismaX == null)
								{
									System.Windows.Forms.MessageBox.Show("sollecitazione non trovata");
									continue;
								}
								clSollecitazione S_sismaY = clFunctionsGen.func_find_sollecitazione("tag-sismaY", 0, ref P.Sollecitazioni);
								if(S_sismaY == null)
								{
									System.Windows.Forms.MessageBox.Show("sollecitazione non trovata");
									continue;
								}
								clSollecitazione S_sismaExX = clFunctionsGen.func_find_sollecitazione("tag-eccsismaX", 0, ref P.Sollecitazioni);
								if(S_sismaExX == null && Progetto.ParametriCalcolo.sisma_ecc_acc_tipo == 1)
								{
									System.Windows.Forms.MessageBox.Show("sollecitazione di correzione torsionale non trovata");
									continue;
								}
								if(S_sismaExX == null)
								S_sismaExX = new clSollecitazione();

								clSollecitazione S_sismaEXY = clFunctionsGen.func_find_sollecitazione("tag-eccsismaY", 0, ref P.Sollecitazioni);
								if(S_sismaEXY == null && Progetto.ParametriCalcolo.sisma_ecc_acc_tipo == 1)
								{
									System.Windows.Forms.MessageBox.Show("sollecitazione di correzione torsionale non trovata");
									continue;
								}
								if(S_sismaEXY == null)
								S_sismaEXY = new clSollecitazione();
								
								//sollecitazioni SLD
								clSollecitazione S_sismaX_sld = clFunctionsGen.func_find_sollecitazione("tag-sismaX", 0, ref P.Sollecitazioni_SLD);
								if(S_sismaX_sld == null)
								{
									System.Windows.Forms.MessageBox.Show("sollecitazione non trovata");
									continue; 
								}
								clSollecitazione S_sismaY_sld = clFunctionsGen.func_find_sollecitazione("tag-sismaY", 0, ref P.Sollecitazioni_SLD);
								if(S_sismaY_sld == null)
								{
									System.Windows.Forms.MessageBox.Show("sollecitazione non trovata");
									continue;
								}
								
								clSollecitazione S_sismaExX_sld = clFunctionsGen.func_find_sollecitazione("tag-eccsismaX", 0, ref P.Sollecitazioni_SLD);
								if(S_sismaExX_sld == null && Progetto.ParametriCalcolo.sisma_ecc_acc_tipo == 1)
								{
									System.Windows.Forms.MessageBox.Show("sollecitazione di correzione torsionale non trovata");
									continue;
								}
								if(S_sismaExX_sld == null)
								S_sismaExX_sld = new clSollecitazione();

								clSollecitazione S_sismaEXY_sld = clFunctionsGen.func_find_sollecitazione("tag-eccsismaY", 0, ref P.Sollecitazioni_SLD);
								if(S_sismaEXY_sld == null && Progetto.ParametriCalcolo.sisma_ecc_acc_tipo == 1)
								{
									System.Windows.Forms.MessageBox.Show("sollecitazione di correzione torsionale non trovata");
									continue;
								}
								if(S_sismaEXY_sld == null)
								S_sismaEXY_sld = new clSollecitazione();
								
								// A zero SLD drift limit on the wall takes the project's
								// relative-displacement limit.
								if(P.drift_limite_rapp[1] == 0)
								{P.drift_limite_rapp[1] = Progetto.ParametriCalcolo.Spostam_relativi[1];}

								// sgnX is the sign of the wall's X run from start to end. segnoM
								// is +1 or -1 depending on whether the end point's angle from the
								// stiffness centre exceeds the start point's, and 0 when the two
								// are equal. Both signs are applied to the shares below.
								int sgnX = Math.Sign(P.Pfin[0]  - P.Pin[0]);
								double segnoM = 0;
								double alfa1 = clFunctionsGen.geomAngle(p.Pk, new double[2]{P.Pin[0], P.Pin[1]});
								double alfa2 = clFunctionsGen.geomAngle(p.Pk, new double[2]{P.Pfin[0], P.Pfin[1]});
								if(alfa2 > alfa1)
								{segnoM = 1;}
								if(alfa2 < alfa1)
								{segnoM = -1;}
								// Kpx and Kpy project the wall stiffness with |cos| and |sin|, as
								// in Ip, so the torsional share of each wall follows the same
								// weighting as the storey's torsional stiffness.
								double Kpx = P.Klat_slu*Math.Abs(Math.Cos(P.alfa));
								double Kpy = P.Klat_slu*Math.Abs(Math.Sin(P.alfa));
								double Kpx_sld = P.Klat_sld*Math.Abs(Math.Cos(P.alfa));
								double Kpy_sld = P.Klat_sld*Math.Abs(Math.Sin(P.alfa));
								
								((XmlElement)xGeom).SetAttribute("Kpx", Math.Round(Kpx,4).ToString());
								((XmlElement)xGeom).SetAttribute("Kpy", Math.Round(Kpy,4).ToString());
								((XmlElement)xGeom).SetAttribute("alfa", Math.Round(P.alfa*180/PI,4).ToString());
								((XmlElement)xGeom).SetAttribute("L", Math.Round(P.b,4).ToString());
								((XmlElement)xGeom).SetAttribute("Larr", clFunctionsGen.Array_to_string(P.Arr_Lx, "double", "|", 2));
								((XmlElement)xGeom).SetAttribute("Klat_arr", clFunctionsGen.Array_to_string(P.Klat_arr, "double", "|", 1));
								((XmlElement)xGeom).SetAttribute("versoX", sgnX.ToString());
								((XmlElement)xGeom).SetAttribute("versoM", segnoM.ToString());
								// The offsets are measured from the storey stiffness centre to the
								// wall's own global centroid Pg_glob, not to its midpoint, and
								// only as absolute values.
								double deltaX = Math.Abs(p.Pk[0] - P.Pg_glob[0]);
								double deltaY = Math.Abs(P.Pg_glob[1] - p.Pk[1]);
								
								double deltaX_sld = Math.Abs(p.Pk_sld[0] - P.Pg_glob[0]);
								double deltaY_sld = Math.Abs(P.Pg_glob[1] -p.Pk_sld[1]);

								((XmlElement)xPar).SetAttribute("dx", Math.Round(deltaX,4).ToString());
								((XmlElement)xPar).SetAttribute("dy", Math.Round(deltaY,4).ToString());

							
								//sismaParallelo SLV
								double Vx = 1000 * Ts * Math.Abs(Math.Cos(P.alfa))*P.Klat_slu/p.Klat_x;
								// The torsional share is Msx × 1e6 × distance × stiffness / Ip.
								double Vxmx = 1e+6 * Msx*(Math.Abs(deltaY)*Kpx + Math.Abs(deltaX)*Kpy)/Ip;

								// cTsMs[0] stores the ratio of torsional to translational share
								// after optMecc. With 2000 against 12500 and optMecc 1 it is 0.16.
								P.cTsMs[0] = p.optMecc* Vxmx/Vx;
								Vxmx = p.optMecc* Vxmx;

								((XmlElement)xPar_V).SetAttribute("Vexv", Math.Round(sgnX*Vx,4).ToString());
								((XmlElement)xPar_V).SetAttribute("Vemx", Math.Round(segnoM*Vxmx,4).ToString());
								
								// The signed translational and torsional parts are added. With
								// eccentricity type 0 the total is amplified by the wall's delta_X
								// instead of getting a separate eccentric action. The Vexv
								// attribute is then rewritten with this final value.
								Vx = sgnX*Vx + ((segnoM*Vxmx));

								if(Progetto.ParametriCalcolo.sisma_ecc_acc_tipo == 0)
								{
									Vx = Vx * P.delta_X;
								}
								
								((XmlElement)xPar_V).SetAttribute("Vexv", Math.Round(Vx,4).ToString());

								if(Vx==0)
								P.cTsMs[0]=0;

								// The total X shear is spread over the wall's segments by the
								// normalized stiffness. Walls with a negative archive number and
								// walls with zero Klat get 0. An index error shows a message for
								// that segment and the loop goes on.
								for(int j=0;j<S_sismaX.V.Length;j++)
								{
									try
									{
										double val = 0;
										if(P.num_archivio_std > -1)
										val = Math.Round(Vx*P.klat_arr_normalized[j],4);

										S_sismaX.V[j] = val;
										if(P.Klat == 0)
										{S_sismaX.V[j] = 0;}
									}
									catch
									{
										System.Windows.Forms.MessageBox.Show("Err. soll");
									}
								}
								((XmlElement)xPar_V).SetAttribute("Vx_arr", clFunctionsGen.Array_to_string(S_sismaX.V, "double", "|", 1));
								// accidental eccentricity: the storey's accidental torque shared as the torsion above, on the side of the wall's action
								for(int j=0;j<S_sismaExX.V.Length && j<P.klat_arr_normalized.Length;j++)
									S_sismaExX.V[j] = P.num_archivio_std > -1 && P.Klat != 0 ? Math.Round((Vx < 0 ? -1 : 1)*1e+6*Macc[0]*(deltaY*Kpx + deltaX*Kpy)/Ip*P.klat_arr_normalized[j],4) : 0;


								//sismaParallelo SLD
								Vx = 1000 * Ts0 * Math.Abs(Math.Cos(P.alfa))*P.Klat_sld/p.Klat_x_sld;

								Vxmx = 1e+6 * Msx0 * (deltaY_sld*Kpx_sld + deltaX_sld*Kpy_sld)/p.Ip_sld;
								Vxmx = p.optMecc*Vxmx;
								Msy = p.optMecc*Msy;

								((XmlElement)xPar_V).SetAttribute("Vexv_sld", Math.Round(sgnX*Vx,4).ToString());
								((XmlElement)xPar_V).SetAttribute("Vemx_sld", Math.Round(segnoM*Vxmx,4).ToString());

								Vx =sgnX*Vx + ((segnoM*Vxmx));
								// The SLD total is amplified by delta_X_sld whatever the
								// eccentricity type.
								Vx = Vx * P.delta_X_sld;
								((XmlElement)xPar_V).SetAttribute("Vexv_sld", Math.Round(Vx,4).ToString());

								if(Vx==0)
								P.cTsMs[0]=0;

								try
								{
									S_sismaX_sld.V[0] = Math.Round(Vx,4);
									S_sismaExX_sld.V[0] = Math.Round((Vx < 0 ? -1 : 1)*1e+6*Macc[1]*(deltaY_sld*Kpx_sld + deltaX_sld*Kpy_sld)/p.Ip_sld,4);
								}
								catch
								{
									System.Windows.Forms.MessageBox.Show("Err. soll");
								}
								((XmlElement)xPar_V).SetAttribute("Vx_sld", clFunctionsGen.Array_to_string(S_sismaX_sld.V, "double", "|", 1));

								// sgnX is reused for the Y direction and becomes the sign of the
								// wall's Y run from start to end.
								sgnX = Math.Sign(P.Pfin[1] - P.Pin[1]);
								((XmlElement)xGeom).SetAttribute("versoY", sgnX.ToString());
								
								// The Y translational share uses sin of the angle and the storey's
								// Y stiffness. The Y torsional share uses the same offsets and
								// projections as X, with the Y torque.
								double Vy = 1000*TsY*Math.Abs(Math.Sin(P.alfa))*P.Klat_slu/p.Klat_y;
								double Vymx = 1e+6*Msy*(deltaY*Kpx + deltaX*Kpy)/Ip;


								((XmlElement)xPar_V).SetAttribute("Veyv", Math.Round(sgnX*Vy,4).ToString());
								((XmlElement)xPar_V).SetAttribute("Vemy", Math.Round(segnoM*Vymx,4).ToString());

								Vy = sgnX*Vy + (segnoM*Vymx);
								// In Y, the amplification delta_Y is applied without regard to the
								// eccentricity type, and cTsMs[1] stores the torsional ratio after
								// it.
								Vy = Vy*P.delta_Y;
								((XmlElement)xPar_V).SetAttribute("Vey", Math.Round(Vy,4).ToString());
								P.cTsMs[1] = p.optMecc*Vymx/Vy;

								for(int j=0;j<S_sismaY.V.Length;j++)
								{
									try
									{
										double val =Math.Round(Vy*P.klat_arr_normalized[j],4);
										
										S_sismaY.V[j] = val;
										if(P.Klat == 0)
										{S_sismaY.V[j] = 0;}
									}
									catch
									{
										System.Windows.Forms.MessageBox.Show("Err. soll");
									}
								}
								((XmlElement)xPar_V).SetAttribute("Vy_arr", clFunctionsGen.Array_to_string(S_sismaY.V, "double", "|", 1));
								for(int j=0;j<S_sismaEXY.V.Length && j<P.klat_arr_normalized.Length;j++)
									S_sismaEXY.V[j] = P.Klat != 0 ? Math.Round((Vy < 0 ? -1 : 1)*1e+6*Macc[2]*(deltaY*Kpx + deltaX*Kpy)/Ip*P.klat_arr_normalized[j],4) : 0;

								sgnX = Math.Sign(P.Pfin[1] - P.Pin[1]);

								// In SLD Y, optMecc is multiplied directly into the torsional
								// share, and the result is rounded into V[0] of the SLD Y action.
								Vy = 1000*TsY0*Math.Abs(Math.Sin(P.alfa))*P.Klat_sld/p.Klat_y_sld;
								Vymx = p.optMecc*1000000*Msy0*(deltaY_sld*Kpx_sld + deltaX_sld*Kpy_sld)/p.Ip_sld;
								
								((XmlElement)xPar_V).SetAttribute("Veyv_sld", Math.Round(sgnX*Vy,4).ToString());
								((XmlElement)xPar_V).SetAttribute("Vemy_sld", Math.Round(segnoM*Vymx,4).ToString());

								Vy = sgnX*Vy + ((segnoM*Vymx));
								Vy=Vy*P.delta_Y_sld;
								((XmlElement)xPar_V).SetAttribute("Vey_sld", Math.Round(Vy,4).ToString());

								try
								{
									S_sismaY_sld.V[0] = Math.Round(Vy,4);
									S_sismaEXY_sld.V[0] = Math.Round((Vy < 0 ? -1 : 1)*1e+6*Macc[3]*(deltaY_sld*Kpx_sld + deltaX_sld*Kpy_sld)/p.Ip_sld,4);
								}
								catch
								{
									System.Windows.Forms.MessageBox.Show("Err. soll");
								}

								((XmlElement)xPar_V).SetAttribute("Vy_sld", clFunctionsGen.Array_to_string(S_sismaY_sld.V, "double", "|", 1));
							}
						}
						
					}
				}
				if(tsb_stopCalc.Checked)
				{goto sfcalcolo;}

				#region vento
				// vento_esiste works as a 0/1 multiplier, so without wind there are no conditions.
				// The storey loop then stops at its first storey, and the later wind loops do
				// nothing.
				int nVentocond = Progetto.ParametriCalcolo.vento_condizioni.Count*Progetto.ParametriCalcolo.vento_esiste;
				clPiano pSup = null;
				int nPiSup=0;
				double[] TxArr_sup = new double[nVentocond];
				double[] TyArr_sup = new double[nVentocond];
				double[] MxArr_sup = new double[nVentocond]; //Mxi
				double[] MyArr_sup = new double[nVentocond];
				double Fz=0;
				clSollecitazione S_V = null;
				for(int i=0;i<struttura_platformframe.Piani.Count;i++)
				{
					
					clPiano P = struttura_platformframe.Piani[i];
					P.vento_eccTy = new double[nVentocond];
					P.vento_eccTx = new double[nVentocond];
					P.vento_Tx = new double[nVentocond];
					P.vento_Ty = new double[nVentocond];



					m = P.numero;
					
					if(nVentocond==0)
					{break;}
					
					TxArr_sup = new double[nVentocond]; //Txi
					TyArr_sup = new double[nVentocond]; //Tyi
					MxArr_sup = new double[nVentocond]; //Mxi
					MyArr_sup = new double[nVentocond]; //Myi
					
					pSup = clFunctionsGen.find_piano_sup(ref P,ref struttura_platformframe.Piani);
					nPiSup=0;
					if(pSup != null)
					nPiSup=pSup.numero;
					
					foreach(clParete_PlatformFrame P0 in struttura_platformframe.Pareti)
					{
						// A storey collects the out-of-plane wind of its own walls and of the
						// walls of the storey directly above it.
						if((P0.piano == m || P0.piano == nPiSup))
						{
							double alfa = P0.alfa;
							double[] P2 = new double[] {(P0.Pin[0]+P0.Pfin[0])/2, (P0.Pin[1]+P0.Pfin[1])/2};
						
							// Area is divided by 1e6, from mm² to m² if the area is in mm². Fz is
							// the wall's out-of-plane pressure for this condition, taken from
							// Vort[0], times that area.
							double Area = P0.Area/(1E+6);

							for(int j=0;j<nVentocond;j++)
							{
								S_V = null;
								S_V = clFunctionsGen.func_find_sollecitazione("tag-vento-" + j.ToString(), 0, ref P0.Sollecitazioni_condizione);
								if(S_V != null)
								{
									Fz=0;
									Fz = S_V.Vort[0]*Area;

									// The force acts normal to the wall, at angle plus 90°, and
									// half of it is taken. A wall at 0° gives Tx 0 and Ty =
									// 0.5·|Fz| with the sign of the wall's direct cp.
									double alfa1 = alfa + (PI/2);
									double Tx0 = 0.5*Math.Cos(alfa1)*Math.Abs(Fz)*Math.Sign(P0.vento_cp_diretto[j]);
									double Ty0 = 0.5*Math.Sin(alfa1)*Math.Abs(Fz)*Math.Sign(P0.vento_cp_diretto[j]);
									Tx0 = Math.Round(Tx0, 4);
									Ty0 = Math.Round(Ty0, 4);
									// The sign is set again after rounding, so that both
									// components follow the sign of the direct pressure
									// coefficient and not that of the trigonometric projection.
									Tx0 = Math.Abs(Tx0)*Math.Sign(P0.vento_cp_diretto[j]);
									Ty0 = Math.Abs(Ty0)*Math.Sign(P0.vento_cp_diretto[j]);
									// This sums the moments of the forces, divided by the force
									// sums below, so forces that cancel on the way lose nothing.
									// MxArr holds the Y line of action of the X forces (it becomes
									// the eccentricity of Tx), and MyArr holds the X line of action
									// of the Y forces (that of Ty).
									if(Tx0 != 0)
									MxArr_sup[j] = MxArr_sup[j] + Tx0*P2[1];
									if(Ty0 != 0)
									MyArr_sup[j] = MyArr_sup[j] + Ty0*P2[0];
									TxArr_sup[j] = TxArr_sup[j] + Tx0;
									TyArr_sup[j] = TyArr_sup[j] + Ty0; 
								} //S_V == nothing
							} //J=0:nVentocond - 1
						} //P0.piano = m or P0.piano = nPiSup
					} //P0 IN struttura_platformframe.Pareti
					for(int j=0;j<nVentocond;j++)
					{
						// The stiffness centre is read here because the line of action found just
						// below is turned into an eccentricity from it.
						double Px = P.Pk[0];
						double Py = P.Pk[1];
						MxArr_sup[j] = MxArr_sup[j]/TxArr_sup[j];
						MyArr_sup[j] = MyArr_sup[j]/TyArr_sup[j];
						
						TxArr_sup[j] = Math.Round(TxArr_sup[j], 2);
						TyArr_sup[j] = Math.Round(TyArr_sup[j], 2);
						
						// The centroid is turned into an eccentricity from the stiffness centre
						// and converted with /1000. It is zeroed when the matching force is zero
						// (the division above means nothing there).
						MxArr_sup[j] = Py - MxArr_sup[j];
						MyArr_sup[j] = MyArr_sup[j] - Px;
							
						MxArr_sup[j] = Math.Round(MxArr_sup[j]/1000, 2);
						MyArr_sup[j] = Math.Round(MyArr_sup[j]/1000, 2);
						if(TxArr_sup[j] == 0)
						MxArr_sup[j] = 0;
						if(TyArr_sup[j] == 0)
						MyArr_sup[j] = 0;
					}
					P.vento_Tx = TxArr_sup;
					P.vento_Ty = TyArr_sup;
					P.vento_eccTx = MxArr_sup;
					P.vento_eccTy = MyArr_sup;
				} //P in struttura_platformframe.Piani
				
				if(tsb_stopCalc.Checked)
				{goto sfcalcolo;}

				// Adds the wind resultants of the storey directly above to each storey. Each
				// eccentricity is recomputed as the mean of the two of its force, weighted by
				// it, the upper one first moved from the upper stiffness centre to this one.
				for(int k=0;k<lstPiani.Count;k++)
				{
					clPiano P = lstPiani[k];
					
					pSup = clFunctionsGen.find_piano_sup(ref P,ref struttura_platformframe.Piani);
					nPiSup = 0;
					if(pSup != null)
					{
						double[] TxArr = pSup.vento_Tx;
						double[] TyArr = pSup.vento_Ty;
						double[] MxArr = pSup.vento_eccTx;
						double[] MyArr = pSup.vento_eccTy;
						// The storeys are walked from the top, so the upper storey's values are
						// already the sums of every storey above it.
						for(int j=0;j<nVentocond;j++)
						{
							double Txi = P.vento_Tx[j] + TxArr[j];
							if(Txi != 0) 
							P.vento_eccTx[j] = (TxArr[j]*(MxArr[j] + (P.Pk[1] - pSup.Pk[1])/1000) + P.vento_eccTx[j]*P.vento_Tx[j])/Txi;
							
							double Tyi = P.vento_Ty[j] + TyArr[j];
							if(Tyi != 0)
							P.vento_eccTy[j] = (TyArr[j]*(MyArr[j] + (pSup.Pk[0] - P.Pk[0])/1000) + P.vento_eccTy[j]*P.vento_Ty[j])/Tyi;
								
							P.vento_Tx[j] = Txi;
							P.vento_Ty[j] = Tyi;
						} //Next j
					} //pSup <> nothing
				} //P in struttura_platformframe.Piani
				
				if(tsb_stopCalc.Checked)
				{goto sfcalcolo;}

				// Each storey's total wind force for each condition is split over the walls of
				// that storey in proportion to their projected stiffness, in the same way as the
				// seismic translational share, with no torsional part.
				foreach(clPiano P in struttura_platformframe.Piani)
				{
					for(int j=0;j<nVentocond;j++)
					{
						double Txi = P.vento_Tx[j];
						double Tyi = P.vento_Ty[j];

						foreach(clParete_PlatformFrame P_x in struttura_platformframe.Pareti)
						{
							if(P_x.piano == P.numero)
							{
								double alfa = P_x.alfa;
								// SgnK is the sign of cos of the angle, but for walls along X the
								// sign of their X run is used. SgnM is the sign of sin, and for
								// walls along Y the sign of their Y run is used.
								double SgnK = Math.Sign(Math.Cos(alfa));
								if(Math.Round(Math.Sin(alfa),5) == 0)
								{
									SgnK = Math.Sign(P_x.Pfin[0] - P_x.Pin[0]);
								}
								double SgnM = Math.Sign(Math.Sin(alfa));
								if(Math.Round(Math.Cos(alfa),5) == 0)
								{
									SgnM = Math.Sign(P_x.Pfin[1] - P_x.Pin[1]);
								}
								
								double Kpx = P_x.Klat_slu*Math.Abs(Math.Cos(P_x.alfa));
								double Kpy = P_x.Klat_slu*Math.Abs(Math.Sin(P_x.alfa));
									
								S_V = clFunctionsGen.func_find_sollecitazione("tag-vento-" + j.ToString(), 0, ref P_x.Sollecitazioni_condizione);
								clSollecitazione S_V1 = clFunctionsGen.func_find_sollecitazione("tag-vento-" + j.ToString(), 0, ref P_x.Sollecitazioni);
								// For example, Tx 10, Kpx 500 and storey Klat_x 4000 give
								// 1000·10·500/4000 = 1250 from X. The Y part is added the same
								// way, and the sum is rounded to one decimal.
								double vsx = 1000 *SgnK* Txi*Kpx/P.Klat_x;
								vsx += 1000 *SgnM* Tyi*Kpy/P.Klat_y;

								vsx = Math.Round(vsx,1);
								
								// The condition action in Sollecitazioni_condizione gets the
								// segment values. The same values are copied into the matching
								// action of Sollecitazioni, which is enlarged first if it is
								// shorter.
								if(P_x.Klat>0)
								{
									for(int s=0;s<S_V.V.Length;s++)
									{
										try
										{
											S_V.V[s] = vsx*P_x.klat_arr_normalized[s];
											if(S_V1 != null)
											{
												if(S_V1.V.Length <S_V.V.Length)
												{
													S_V1.V = new double[S_V.V.Length];
												}
												S_V1.V[s] = S_V.V[s];
											}
										}
										catch
										{
											System.Windows.Forms.MessageBox.Show("Err. soll");
										}
								
									}
								}
								else
								{
									// Walls with no positive stiffness get zeroed wind arrays, one
									// entry per segment row of Arr_Lx, in both action lists.
									S_V.V = new double[P_x.Arr_Lx.GetLength(0)];
									if(S_V1 != null)
									{
										if(S_V1.V.Length <S_V.V.Length)
										{
											S_V1.V = new double[S_V.V.Length];
										}
										S_V1.V = new double[P_x.Arr_Lx.GetLength(0)];
									}
								}
							}
						}
					}
				}
				sw.Stop();
				sres = "calcolo dati vento (" + (sw.ElapsedMilliseconds/1000).ToString("0.00") + ")";
				LstMsec.Add(sres);
				sw = Stopwatch.StartNew();
				#endregion
				if(tsb_stopCalc.Checked)
					{goto sfcalcolo;}

				if(tsb_stopCalc.Checked)
					{goto sfcalcolo;}

				// Each wall's node records its seismic mass, its end grid lines and its loads. It
				// also records the actions from discharges and from the conditions, and one
				// attribute set per action in Sollecitazioni.
				foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
				{
					XmlNode xP_par = xPareti.SelectSingleNode("parete[@numero='"+ P.numero.ToString() +"']");
					if(xP_par == null)
					{
						xP_par = (XmlElement)xDocument.CreateElement("parete");
						((XmlElement)xP_par).SetAttribute("numero", P.numero.ToString());
						((XmlElement)xP_par).SetAttribute("piano", P.piano.ToString());
						xPareti.AppendChild(xP_par);
					}

					((XmlElement)xP_par).SetAttribute("massa_sismica", Math.Round(P.massa_sismica, 2).ToString());
					XmlNode xGeom = xP_par.SelectSingleNode("geometria");
					if(xGeom == null)
					{
						xGeom = (XmlElement)xDocument.CreateElement("geometria");
						xP_par.AppendChild(xGeom);
					}

					((XmlElement)xGeom).SetAttribute("filo_in",  P.filo_in.numero.ToString());
					((XmlElement)xGeom).SetAttribute("filo_fin",  P.filo_fin.numero.ToString());
					XmlNode xArr = (XmlElement)xDocument.CreateElement("Sollecitazioni");

					foreach(clSollecitazione S in P.Sollecitazioni)
					{
						xArr.AppendChild(S.xml_write(ref xDocument));
					}
					XmlNode xSov = (XmlElement)xDocument.CreateElement("sovraccarichi");
					xP_par.AppendChild(xSov);
					foreach(clSovraccarico SOV in P.carichi)
					{
						xSov.AppendChild(SOV.xml_write(ref xDocument));
					}

					XmlNode xArrS = (XmlElement)xDocument.CreateElement("Sollecitazioni_Scarichi");
					xP_par.AppendChild(xArrS);
					foreach(clSollecitazione S in P.Sollecitazioni_Scarichi)
					{
						xArrS.AppendChild(S.xml_write(ref xDocument));
					}

					xArrS = (XmlElement)xDocument.CreateElement("Sollecitazioni_condizione");
					xP_par.AppendChild(xArrS);
					foreach(clSollecitazione S in P.Sollecitazioni_condizione)
					{
						xArrS.AppendChild(S.xml_write(ref xDocument));
					}

					xArrS = (XmlElement)xDocument.CreateElement("sollecitazioni_x_condizioni");
					xP_par.AppendChild(xArrS);
					int nCC = struttura_platformframe.Condizioni_Carico.Count;
					foreach(clSollecitazione S in P.Sollecitazioni)
					{
						XmlNode xS = (XmlElement)xDocument.CreateElement("sollecitazione");
						xArrS.AppendChild(xS);
						((XmlElement)xS).SetAttribute("tag", S.tag);
						((XmlElement)xS).SetAttribute("numero", S.numero.ToString());
						
						((XmlElement)xS).SetAttribute("M_arr", clFunctionsGen.Array_to_string(S.M, "double", "|", 1));
						string sTest = clFunctionsGen.Array_to_string(S.N, "double", "|", 1);
						((XmlElement)xS).SetAttribute("N_arr", sTest);
						((XmlElement)xS).SetAttribute("e_arr", clFunctionsGen.Array_to_string(S.e, "double", "|", 1));
						((XmlElement)xS).SetAttribute("Ni_arr", clFunctionsGen.Array_to_string(S.Ni, "double", "|", 1));
						((XmlElement)xS).SetAttribute("Nf_arr", clFunctionsGen.Array_to_string(S.Nf, "double", "|", 1));
						((XmlElement)xS).SetAttribute("V_arr", clFunctionsGen.Array_to_string(S.V, "double", "|", 1));
						((XmlElement)xS).SetAttribute("Vort_arr", clFunctionsGen.Array_to_string(S.Vort, "double", "|", 1));
						((XmlElement)xS).SetAttribute("tipo", S.tipo.ToString() );
						((XmlElement)xS).SetAttribute("durata_carico_min", S.idurata_carico_min.ToString() );
					}

					//combinate;

					xArrS = (XmlElement)xDocument.CreateElement("sollecitazioni_combinate");
					xP_par.AppendChild(xArrS);
					nCC = struttura_platformframe.Condizioni_Carico.Count;
					// The combined lists are emptied first, so a repeated run rebuilds them
					// instead of appending. Their numbers run from 1 in combination order.
					P.Sollecitazioni_combinate.Clear();
					P.Sollecitazioni_combinate_SLD.Clear();
					foreach(clCombinazioneCarico C in struttura_platformframe.Combinazioni_Carico)
					{
						XmlNode xS = (XmlElement)xDocument.CreateElement("sollecitazione_combinata");
						xArrS.AppendChild(xS);
						
						// With a coefficient count that differs from the number of conditions, the
						// combinations of this wall stop at this point and the lists keep only
						// those built before.
						if(C.coeff_comb.Length != nCC)
						{
							System.Windows.Forms.MessageBox.Show("Errore in fase di calcolo:\n numero condizioni non corretto");
							this.Cursor = System.Windows.Forms.Cursors.Default;
							break;
						}
						int nDim = C.coeff_comb.Length;
				
						clSollecitazione S_cmb = new clSollecitazione();
						P.Sollecitazioni_combinate.Add(S_cmb);
						S_cmb.numero = P.Sollecitazioni_combinate.Count;
						// The combined action has one entry per segment row of Arr_Lx, and its
						// type and minimum load duration come from the combination.
						S_cmb.inizializza(P.Arr_Lx.GetLength(0));

						((XmlElement)xS).SetAttribute("combinazione", S_cmb.numero.ToString());
						S_cmb.tipo = C.tipo;
						S_cmb.idurata_carico_min = C.idurata_car_min;
						try
						{
							// Sollecitazioni_condizione and Sollecitazioni are both indexed by
							// load condition. A zero V, Ni or Nf in the condition action is first
							// filled from the same entry of Sollecitazioni.
							for(int i=0;i<nCC;i++)
							{
								double coeff2 = C.coeff_comb[i];
								for(int j=0;j<S_cmb.M.Length;j++)
								{
									if(P.Sollecitazioni_condizione[i].V[j] == 0)
									{
										P.Sollecitazioni_condizione[i].V[j] = P.Sollecitazioni[i].V[j];
									}
									if(P.Sollecitazioni_condizione[i].Ni[j] == 0)
									{
										P.Sollecitazioni_condizione[i].Ni[j] = P.Sollecitazioni[i].Ni[j];
									}
									if(P.Sollecitazioni_condizione[i].Nf[j] == 0)
									{
										P.Sollecitazioni_condizione[i].Nf[j] = P.Sollecitazioni[i].Nf[j];
									}

									// Each component is summed as coefficient times condition
									// value. With coefficients 1.3 and 1.5 and V values 2 and 4, V
									// becomes 2.6 + 6 = 8.6. Ni is processed again with the
									// segment lengths after each condition.
									S_cmb.M[j] = S_cmb.M[j] + P.Sollecitazioni_condizione[i].M[j]*coeff2;
									S_cmb.N[j] = S_cmb.N[j] + P.Sollecitazioni_condizione[i].N[j]*coeff2;
									S_cmb.e[j] = S_cmb.e[j] + P.Sollecitazioni_condizione[i].e[j]*coeff2;
									S_cmb.Nf[j] = S_cmb.Nf[j] + P.Sollecitazioni_condizione[i].Nf[j]*coeff2;
									S_cmb.Ni[j] = S_cmb.Ni[j] + P.Sollecitazioni_condizione[i].Ni[j]*coeff2;
									S_cmb.V[j] = S_cmb.V[j] + P.Sollecitazioni_condizione[i].V[j]*coeff2;
									S_cmb.Vort[j] = S_cmb.Vort[j] + P.Sollecitazioni_condizione[i].Vort[j]*coeff2;
								}
								 clFunctionsGen.func_calcola_Ni_soll(S_cmb, P.Arr_Lx);
							}
						}
						catch(Exception ex)
						{
							System.Windows.Forms.MessageBox.Show("impossibile calcolare le sollecitazioni combinate per la parete " + P.numero.ToString() + "\n " + ex.Message);
						}

						((XmlElement)xS).SetAttribute("M_arr", clFunctionsGen.Array_to_string(S_cmb.M, "double", "|", 1));
						((XmlElement)xS).SetAttribute("N_arr", clFunctionsGen.Array_to_string(S_cmb.N, "double", "|", 1));
						((XmlElement)xS).SetAttribute("e_arr", clFunctionsGen.Array_to_string(S_cmb.e, "double", "|", 1));
						((XmlElement)xS).SetAttribute("Ni_arr", clFunctionsGen.Array_to_string(S_cmb.Ni, "double", "|", 1));
						((XmlElement)xS).SetAttribute("Nf_arr", clFunctionsGen.Array_to_string(S_cmb.Nf, "double", "|", 1));
						((XmlElement)xS).SetAttribute("V_arr", clFunctionsGen.Array_to_string(S_cmb.V, "double", "|", 1));
						((XmlElement)xS).SetAttribute("Vort_arr", clFunctionsGen.Array_to_string(S_cmb.Vort, "double", "|", 1));
						((XmlElement)xS).SetAttribute("tipo", S_cmb.tipo.ToString() );
						((XmlElement)xS).SetAttribute("durata_carico_min", S_cmb.idurata_carico_min.ToString());

						//sollecitazioni della combinazione sld;
						S_cmb = new clSollecitazione();
						// The SLD combination keeps only one shear value, combined from V[0] of
						// each SLD condition action with the same coefficients.
						P.Sollecitazioni_combinate_SLD.Add(S_cmb);
						S_cmb.numero = P.Sollecitazioni_combinate_SLD.Count;
						S_cmb.inizializza(1);

						S_cmb.tipo = C.tipo;
						S_cmb.idurata_carico_min = C.idurata_car_min;
						try
						{
							for(int i=0;i<nCC;i++)
							{
								double coeff2 = C.coeff_comb[i];
								S_cmb.V[0] = S_cmb.V[0] + P.Sollecitazioni_SLD[i].V[0]*coeff2;
							}
						}
						catch(Exception ex)
						{
							System.Windows.Forms.MessageBox.Show("impossibiel calcolare le sollecitazioni combinate SLD per la parete " + P.numero.ToString() + "\n " + ex.Message);
						}
					}
				}

				// Lintel combined actions are generated after all walls have their combined
				// actions, and they are written into the wall section of the XML.
				struttura_platformframe.genera_sollecitazioni_combinate_architravi(xPareti);
				sw.Stop();
				sres = "calcolo dati pareti (" + (sw.ElapsedMilliseconds/1000).ToString("0.00") + ")";
				LstMsec.Add(sres);
				sw = Stopwatch.StartNew();
				
				if(tsb_stopCalc.Checked)
					{goto sfcalcolo;}

			// Explicit mode (option 2) joins the normal path here. sTIPO_o starts at the highest
			// ductility level, 2, and drops to the lowest level that any wall reports.
			GotoVrifiche:		int sTIPO_o = 2;

				foreach(clParete_PlatformFrame P in struttura_platformframe.archivio_pareti)
				{
					if(tsb_stopCalc.Checked)
						{goto sfcalcolo;}
					if(P.num_archivio_std >= 0)
					{
					P.Norma = Progetto.ParametriCalcolo.Norma;
					P.colonna2018 = Progetto.ParametriCalcolo.colonna2018;
					verifica_geometria_parete_PF(P, ref VD2,false);
					}
				}

				//verifica duttilità pareti strutturali
				foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
				{
					if(P.num_archivio_std >= 0)
					{
						if(tsb_stopCalc.Checked)
							{goto sfcalcolo;}

						// The drift limits are reset from the project parameters before each
						// wall's ductility check, replacing any per-wall value set earlier.
						P.drift_limite_rapp[0] = Progetto.ParametriCalcolo.Spostam_relativi[0];
						P.drift_limite_rapp[1] = Progetto.ParametriCalcolo.Spostam_relativi[1];
						P.verifica_duttilita(ref Progetto.ParametriCalcolo);
						if(P.dissipativa < sTIPO_o)
						{
							sTIPO_o = P.dissipativa;
						}
					}
				}

				
				if(struttura_platformframe.tipo == 0)
				{
					struttura_platformframe.status_liv_dutt = sTIPO_o;

					titls = "VERIFICA DUTTILITA'  :  ";
					
					// For requested levels 1 or 2, the check fails when the lowest wall level is
					// below the request and is not 2. For example, a request of 2 with a lowest
					// level of 1 fails as reduced ductility, while a request of 1 with level 1
					// passes.
					if(struttura_platformframe.q_opzione > sTIPO_o && sTIPO_o!=2 && 
						struttura_platformframe.q_opzione > 0 && struttura_platformframe.q_opzione <3)
					{
						struttura_platformframe.status_ver_dutt = 0;
						titls = titls + "NON VERIFICATA ";
						if(sTIPO_o == 1)
						titls = titls + "  (struttura a duttilità ridotta)";
						if(sTIPO_o == 0)
						titls = titls + "  (struttura non dissipativa)";
					}
					if(struttura_platformframe.q_opzione <= sTIPO_o &&  
					struttura_platformframe.q_opzione > 0 &&  struttura_platformframe.q_opzione <3)
					{
						struttura_platformframe.status_ver_dutt = 1;
						titls = titls + "VERIFICATA ";
						if(sTIPO_o == 1)
						titls = titls + "  (struttura a duttilità ridotta)";
						if(sTIPO_o == 2)
						titls = titls + "  (struttura dissipativa)";
						if(sTIPO_o == 0)
						titls = titls + "  (struttura non dissipativa)";
					}
					
					// Option 3 means the ductility level is given explicitly, so the check is
					// marked as not performed. Option 0 passes when any dissipative level is
					// reached, and is marked as not required when the structure is
					// non-dissipative.
					if(struttura_platformframe.q_opzione == 3)
					{
						struttura_platformframe.status_ver_dutt = -1;
						titls = titls + "NON EFFETTUATA (livello di duttilità esplicito)";
					}
					
					if(struttura_platformframe.q_opzione == 0)
					{
						if(sTIPO_o > 0)
						{
							struttura_platformframe.status_ver_dutt = 1;
							titls = titls + "VERIFICATA ";
							if(sTIPO_o == 1)
							titls = titls + "  (struttura a duttilità ridotta)";
							if(sTIPO_o == 2)
							titls = titls + "  (struttura dissipativa)";
							if(sTIPO_o == 0)
							titls = titls + "  (struttura non dissipativa)";
						}
						else
						{
							struttura_platformframe.status_ver_dutt = -1;
							titls = titls + "NON RICHIESTA (struttura non dissipativa)";
						}
					}

					struttura_platformframe.status_liv_dutt_msg = "";
					if(sTIPO_o == 0)
						struttura_platformframe.status_liv_dutt_msg = "(struttura non dissipativa)";

					if(sTIPO_o == 2)
						struttura_platformframe.status_liv_dutt_msg = "(struttura dissipativa)";

					if(sTIPO_o == 1)
						struttura_platformframe.status_liv_dutt_msg = "(struttura a duttilità ridotta)";

					LstMes_error.Add(titls);
				}


				// SLVds is the SLV ground acceleration times the soil and topography factors. It
				// feeds the out-of-plane pressure and the orthogonal seismic check of each wall,
				// together with the building height and a reference period of 2.
				double SLVds = Progetto.ParametriCalcolo.AgSLV*Progetto.ParametriCalcolo.Ss[2]*Progetto.ParametriCalcolo.St;

				double Hdiff = 0;
				double Ts_rif = 2;

				// The SLV spectral ordinate is taken at the midpoint between Tb and Tc and scaled
				// by the same soil and topography factors.
				double TbTc = (Progetto.ParametriCalcolo.Tb[2] + Progetto.ParametriCalcolo.Tc[2])/2;
			
				Hdiff = Progetto.ParametriCalcolo.spettro.Sed(TbTc, 2, true ,ref Progetto.ParametriCalcolo);
				Hdiff = Hdiff*Progetto.ParametriCalcolo.Ss[2]*Progetto.ParametriCalcolo.St;
				
				// In explicit mode the earlier action loop was skipped, so the wall actions are
				// computed here, before the verifications read them.
				if(Progetto.ParametriCalcolo.calcolo_sismico_opt == 2)
				{
					foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
					{
						if(P.num_archivio_std >= 0)
						{
							if(tsb_stopCalc.Checked)
								{goto sfcalcolo;}
							calcola_sollecitazioni_paretePF(P);
						}
					}
				}

				if(Progetto.ParametriCalcolo.calcolo_sismico  > 0)
				{
					if(Progetto.ParametriCalcolo.q>1.5)
					{
						// The height-regularity check runs only for a behaviour factor above 1.5.
						// A first result other than "OK" is reported as failing only when regH is
						// 1, and otherwise the check is logged as passing.
						List<string[]> LstRegolarita = verifica_regolarita_altezza(struttura_platformframe.Piani,ref struttura_platformframe);
						
						if(LstRegolarita.Count > 0)
						{
							string sRegolarita = LstRegolarita[0][0];
							if(Progetto.ParametriCalcolo.regH == 1 && sRegolarita != "OK" && sRegolarita != null)
							{
								LstMes_error.Add("VERIFICA REG. ALTEZZA : NON VERIFICATO");
								struttura_platformframe.xml_add_msg_marked("verifica regolarità in altezza : NON VERIFICATO", "ver_reg_alt","VERIFICA REG. ALTEZZA", "verifica", true);
							}
							else
							{
								struttura_platformframe.xml_add_msg_marked("verifica regolarità in altezza : VERIFICATO", "ver_reg_alt","VERIFICA REG. ALTEZZA", "verifica", false);
							}
						}
					}
				}
				
				// 999 is the starting value for the minimum coefficient of the floor ring beams.
				// It stays 999 when no wall reports one.
				struttura_platformframe.status_ver_cordoli_solai = 999;
				foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
				{
					if(P.num_archivio_std >= 0)
					{
						if(tsb_stopCalc.Checked)
						{goto sfcalcolo;}
						try
						{
							if(P.num_archivio_std >= 0)
							{
								XmlNode xP_x0 = xDocument.CreateElement("verifiche");
								
								if(Progetto.ParametriCalcolo.calcolo_sismico_opt == 2)
								{
									// In explicit mode, the wall uses its explicit combined
									// actions in place of the computed list.
									P.Sollecitazioni_combinate = P.Sollecitazioni_combinate_espl;
								} 
								// Beam discharge loads are added before the out-of-plane pressure
								// and the general verification, so both see the full loads. The
								// verification fills the status fields read just below.
								parete_carichi_add_scarichi_travi(P);

								P.pso_kNm2_calcola(SLVds, Hedif, Ts_rif);
								P.verifica_generale(true, ref Progetto.ParametriCalcolo,ref struttura_platformframe);

								XmlNode xP_par = xPareti.SelectSingleNode("parete[@numero='"+ P.numero.ToString() +"']");
								if(xP_par == null)
								{
									xP_par = (XmlElement)xDocument.CreateElement("parete");
									((XmlElement)xP_par).SetAttribute("numero", P.numero.ToString());
									((XmlElement)xP_par).SetAttribute("piano", P.piano.ToString());
									xPareti.AppendChild(xP_par);
								}
								
								// A previous VERIFICHE_STR child is removed before the copy of the
								// wall's verification node is appended.
								xP_x0 = xP_par.SelectSingleNode("VERIFICHE_STR");
								if(xP_x0 != null)
								{
									xP_par.RemoveChild(xP_x0);
								}
								xP_x0 = clFunctionsGen.func_xml_copia_nodo(xDocument,"verifica",P.xVerifiche, true, true,true,"");
								xP_par.AppendChild(xP_x0);
								
								// A bnet/t ratio above 100 in any wall makes the buckling check
								// fail. The largest ratio among the walls is kept for the report.
								if(P.status_verifica_ingobbamento > 100)
									sIngobbamento = "NON VERIFICA";
								
								minIngobbamentoPannelloCmp = Math.Max(minIngobbamentoPannelloCmp, P.status_verifica_ingobbamento);

								// Each status is a safety coefficient, and the building keeps the
								// smallest over all walls. A value of 1 or more passes in the
								// report below.
								if(P.status_verifica_taglio < minS)
									minS = P.status_verifica_taglio;

								if(P.status_verifica_ribaltamento < minR)
									minR = P.status_verifica_ribaltamento;

								if(P.status_verifica_pressoflessione < minPF)
									minPF = P.status_verifica_pressoflessione;

								if(P.status_verifica_scorrimento < minP)
									minP = P.status_verifica_scorrimento;

								if(P.status_verifica_SLD < minD_SLD)
									minD_SLD = P.status_verifica_SLD;

								if(P.status_verifica_N < minN)
									minN = P.status_verifica_N;
								
								// The -1 starting value is replaced by the first wall that has the
								// sill-to-foundation check. After that only smaller values replace
								// it.
								if(P.status_verifica_scorrimento_dormfond != -1)
								{
									if(minBulloniRadCA == -1)
									minBulloniRadCA = P.status_verifica_scorrimento_dormfond;
								
									minBulloniRadCA = Math.Min(minBulloniRadCA,P.status_verifica_scorrimento_dormfond);
								}

								if(P.status_verifica_scorrimento_dormfond != -1)
								{
									if(minBulloniSolaio == -1)
									minBulloniSolaio = P.status_verifica_scorrimento_fond;
								
									minBulloniSolaio = Math.Min(minBulloniSolaio,P.status_verifica_scorrimento_fond);
								}

								minBulloniRadCA = System.Math.Round(minBulloniRadCA,4);
								minBulloniSolaio = System.Math.Round(minBulloniSolaio,4);
								if(P.status_verifica_cordolo_solaio[0] != -1)
								{
									struttura_platformframe.status_ver_cordoli_solai = Math.Min(struttura_platformframe.status_ver_cordoli_solai, P.status_verifica_cordolo_solaio[0]);
								}
							
								minBulloniRadCA = Math.Round(minBulloniRadCA, 4);

								// The orthogonal seismic minimum takes both the returned
								// coefficient and the first entry of the wall's orthogonal seismic
								// verification list.
								double d_T0 = P.verifica_sisma_ortogonale(SLVds, Hedif, Ts_rif);
								if(d_T0 < minOrtogonale)
								minOrtogonale = d_T0;
							
								minIngobbamentoPannello = Math.Min(minIngobbamentoPannello,P.status_verifica_flessione);
								
								minOrtogonale = Math.Min(minOrtogonale,P.ListVer_SismOrto[0][0,0]);
							
								// Connection checks report -1 when not done. The first value of 0
								// or more replaces the -1 start, and only smaller ones replace it
								// after that.
								if(P.angolare_PF_trave_montante != null && P.status_verifica_connessione_PF_trave_montante >= 0)
								{
									if(P.status_verifica_connessione_PF_trave_montante < cmpAngolarePF_TM || cmpAngolarePF_TM < 0)
										cmpAngolarePF_TM = P.status_verifica_connessione_PF_trave_montante;
								}
								if(P.status_verifica_connessione_montanti >= 0)
								{
									if(P.status_verifica_connessione_montanti < minMontMont || minMontMont < 0)
										minMontMont = P.status_verifica_connessione_montanti;
								}
								
								if(P.status_verifica_connessione_solaio >= 0)
								{
									if(minBulloniConnMontanti < 0)
										minBulloniConnMontanti = P.status_verifica_connessione_solaio;
								
									if(P.status_verifica_connessione_solaio < minBulloniConnMontanti)
										minBulloniConnMontanti = Math.Round(P.status_verifica_connessione_solaio,4);
								}
								
								if(P.XLam.connscorr_cordolo_parete.csic>=0)
								{
									if(minMontMontradici < 0)
										minMontMontradici = P.XLam.connscorr_cordolo_parete.csic;
								
									if(P.XLam.connscorr_cordolo_parete.csic < minMontMontradici)
										minMontMontradici = Math.Round(P.XLam.connscorr_cordolo_parete.csic,4); 
								}
								
								// A failed nail spacing, or a failed hold-down or tie-down spacing
								// on a wall that has that device, sets the building status flags
								// to 0. Those flags are multiplied together later.
								if(P.status_verifica_dist_chiodatura == 0)
								{
									sDistanzeConnettori = "NON VERIFICA";
									sDistanzaConnettori = "NON VERIFICA";
									struttura_platformframe.status_ver_dist_conn_gen = 0; //verifica Generale
									struttura_platformframe.status_ver_dist_chiodature = 0; 
								}
								
								if(P.status_verifica_distanze_hold == 0 && P.Blocco_HoldDown.esiste == 1)
								{
									struttura_platformframe.status_ver_distHD = 0;
									struttura_platformframe.status_ver_dist_conn_gen = 0; //verifica Generale 
									sLimitiInvarianza = "NON VERIFICA";
									sDistanzaConnettori = "NON VERIFICA";
								}
								
								if(P.status_verifica_distanze_tie == 0 && P.piastra_tiedown.esiste == 1)
								{
									struttura_platformframe.status_ver_distTD = 0;
									struttura_platformframe.status_ver_dist_conn_gen = 0;
									sDistanzaConnettori = "NON VERIFICA";
								}
							}
						}
						catch(Exception ex)
						{
							// An exception in one wall's verification is shown and that wall is
							// skipped. Its coefficients do not reach the minima.
							MessageBox.Show("Errore in fase di verifica della parete: " + P.numero.ToString() + " (piano " + P.piano.ToString() + "):\n\n" + ex.Message, "Errore in fase di verifica", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
				sw.Stop();
				sres = "verifiche (" + (sw.ElapsedMilliseconds/1000).ToString("0.00") + ")";
				LstMsec.Add(sres);
				sw = Stopwatch.StartNew();

				foreach(clPiano P in struttura_platformframe.Piani)
				{
					if(tsb_stopCalc.Checked)
					goto sfcalcolo;

					// Each storey's floor area is the sum of the floor areas carried by loads with
					// a floor number of 1 or more on its walls, counted once per load.
					P.Atot_solai = 0;
					foreach(clParete_PlatformFrame Pw in struttura_platformframe.Pareti)
					{
						if(Pw != null && Pw.piano == P.numero )
						{
							if(tsb_stopCalc.Checked)
							goto sfcalcolo;

							foreach(clSovraccarico SOVW in Pw.carichi)
							{
								if(SOVW.solaio_numero >=1)
								{
									double tess1=SOVW.solaio_Area;
									P.Atot_solai= P.Atot_solai + tess1;
								}
							}
						}
					}
				}

				int nret = struttura_platformframe.calcola_sollecitazioni_solai();
				sw.Stop();
				sres = "calcolo solai e travi (" + (sw.ElapsedMilliseconds/1000).ToString("0.00") + ")";
				LstMsec.Add(sres);
				sw = Stopwatch.StartNew();
					
				// Storey displacements are computed before the SLO check and the maximum
				// displacements, and the storey centre checks come last.
				struttura_platformframe.calcola_spostamenti_piani();
				struttura_platformframe.verifica_SLO(ref Progetto.ParametriCalcolo);
				clFunctionsGen.struttura_calcola_spostamenti_massimi(struttura_platformframe, Progetto);
				clFunctionsGen.struttura_verifica_baricentri_piani(struttura_platformframe,Progetto);
				sw.Stop();
				sres = "baricentri e spostamenti di piano (" + (sw.ElapsedMilliseconds/1000).ToString("0.00") + ")";
				LstMsec.Add(sres);
				sw = Stopwatch.StartNew();
				
				// The full XML replaces the skeleton saved at the start. The building is marked as
				// calculated only when no exception has occurred up to this point.
				xDocument.Save(fileXML_DatiCalcolo);

				struttura_platformframe.bcalcolata = true;

				struttura_platformframe.spostamenti_calcola_min_max(10,-1,1);
			}
			catch(Exception ex0)
			{
				// Any exception in the main block ends the run with a message and 0. The building
				// stays marked as not calculated, and no report is built.
				System.Windows.Forms.MessageBox.Show("Errore in fase di verifica della struttura :\n\n" + ex0.Message, "calcolo struttura", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Cursor = System.Windows.Forms.Cursors.Default;
				return 0;
			}

			this.Cursor = System.Windows.Forms.Cursors.Default;

			this.RTB_verifica.Text = "CALCOLO EFFETTUATO\n";
			string sgsl = "";
			string sgsl2="";
			string sgsl3="";

			List<string> LstRis = new List<string>();
			LstRis.Add("CALCOLO EFFETTUATO");

			foreach(clPiano P in struttura_platformframe.Piani)
			{
				// A storey with no positive stiffness in X or Y is listed, unless the mode is
				// explicit. The main minima are then forced to 0, so those checks fail in the
				// report.
				if(! (P.Klat_x > 0 && P.Klat_y > 0))
				{
					if(Progetto.ParametriCalcolo.calcolo_sismico_opt != 2)
					{
						sgsl3 = sgsl3 + " - il piano " + P.numero.ToString() + " ha rigidezza nulla in direzione ";
						if(P.Klat_x <= 0 && P.Klat_y >0)
							sgsl3+= "X";
						if(P.Klat_x> 0 && P.Klat_y <=0)
							sgsl3+= "Y";
						if(P.Klat_x <= 0 && P.Klat_y <=0)
							sgsl3+= "X e Y";

						sgsl3+= "\n";

						minPF = 0;
						minR = 0;
						minP = 0;
						minD_SLD = 0;
						minS = 0;
					}
				}	
			}
			if(sgsl3 != "")
			{
				sgsl3 = "ATTENZIONE! La struttura ha rigidezza nulla in una o entrambi le direzioni:\n" + sgsl3;
				sgsl3+= "\nLa verifica si considera non soddisfatta";

				struttura_platformframe.xml_add_msg_marked(sgsl3, "verifica_rigidezza", "Controllo rigidezze", "verifica", true);
				struttura_platformframe.xml_add_msg_marked(sgsl3, "verifica_rigidezza", "Controllo rigidezze", "controlli", true);

				string sMotivo0 = "Le cause possono essere:\n- assenza di pareti in una delle 2 direzioni\n";
				sMotivo0+= "- rigidezza materiali nulla\n";
				sMotivo0+= "- presenza di aperture che determinano tutti maschi parete con rapporto b/h < b/h min (vedi parete tipo)\n";
				sMotivo0+= "- dimensioni foglio OSB con b troppo basso (=>b/h < b/h min)\n";
				struttura_platformframe.xml_add_msg_marked(sMotivo0, "verifica_rigidezza", "Controllo rigidezze", "verifica", false);
				struttura_platformframe.xml_add_msg_marked(sMotivo0, "verifica_rigidezza", "Controllo rigidezze", "controlli", false);
			}
			tsb_stopCalc.Checked = false;
			// Beams and columns (archive number -1), or any column in the building, add the note
			// that they are not verified. Non-platform-frame walls (-2) with zero stiffness add a
			// second note.
			foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
			{
				
				if(P.num_archivio_std == -1)
				{
					sgsl = "- per le travi e i pilastri in legno non verrà effettuata nessuna verifica";
				}
				if(P.num_archivio_std == -2)
				{
					if(P.Klat == 0)
					{sgsl2 = "- presenza di pareti non in platform-frame con rigidezza Klat nulla";}
				}
			}
			if(struttura_platformframe.Pilastri.Count>0)
			{
				sgsl = "- per le travi e i pilastri in legno non verrà effettuata nessuna verifica";
			}
			if(sgsl !=  "" || sgsl2 != "")
			{
				ss = "-----------------------------------------------\n ATTENZIONE : ";
				if(sgsl != "")
				{ss = ss + "\n" + sgsl;}
				if(sgsl2 != "")
				{ss = ss + "\n" + sgsl2;}
				ss = ss + "\n-----------------------------------------------";
				LstRis.Add(ss);
				struttura_platformframe.xml_add_msg_marked(ss, "ver_aste", "Verifica aste legno", "verifica", true);
			}

			string ssFa = "";
			bool Bverifica = true;

			LstRis.Add("RISULTATO GENERALE VERIFICHE");
			foreach(string S in LstMes_error)
			{
				this.RTB_verifica.Text+= "\n" +S;
			}
			ssFa = "VERIFICA CLASSE DI SERVIZIO : ";
			// Entry 2 of the service-class texts marks a failure, and entries 0 and 1 carry the
			// reasons shown.
			if(sClasseServizio[2] != "")
			{
				ssFa += " NON VERIFICA \n";
				if(sClasseServizio[0] != "")
				{ssFa += sClasseServizio[0] + "\n";}
				if(sClasseServizio[1] != "")
				{ssFa += sClasseServizio[1] + "\n";}

				Bverifica = false;
				struttura_platformframe.status_ver_cl_serv = 0;
				struttura_platformframe.status_ver_generale = 0;
			}
			else
			{
				ssFa += "  VERIFICA";
			}
			LstRis.Add(ssFa);
			// When the status marks a geometry-only check, the strength and SLD minima are set to
			// 0, so those lines report failure.
			if(struttura_platformframe.status_ver_geometria == 0) //solo verifica geometrica
			{
				minD_SLD = 0;
				minPF = 0;
				minS = 0;
				if(minBulloniSolaio > 0)
				minBulloniSolaio = 0;

				if(minBulloniRadCA >0)
				minBulloniRadCA = 0;

				minP = 0;
				minR = 0;
			}
			ssFa = "VERIFICA A TAGLIO : ";
			// Each check line follows the same rule: the minimum coefficient is stored in the
			// building status and is "VERIFICA" from 1 up. A failed shear check also clears the
			// general status at once.
			struttura_platformframe.status_ver_taglio = minS;
			if(minS<1)
			{ssFa = ssFa + "  NON VERIFICA";Bverifica = false; struttura_platformframe.status_ver_generale = 0;}
			if(minS>=1)
			{ssFa = ssFa + "  VERIFICA";}

			ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(minS,3).ToString();
			LstRis.Add(ssFa);

			ssFa = "VERIFICA A PRESSO-FLESSIONE : ";
			struttura_platformframe.status_ver_pf = minPF;
			if(minPF<1)
			{ssFa = ssFa + "  NON VERIFICA";Bverifica = false;}
			if(minPF>=1)
			{ssFa = ssFa + "  VERIFICA";}
			ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(minPF,3).ToString();
			LstRis.Add(ssFa);

			ssFa = "VERIFICA A RIBALTAMENTO : ";
			struttura_platformframe.status_ver_ribalt = minR;
			if(minR<1)
			{ssFa = ssFa + "  NON VERIFICA";Bverifica = false;}
			if(minR>=1)
			{ssFa = ssFa + "  VERIFICA";}
			ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(minR,3).ToString();
			LstRis.Add(ssFa);

			ssFa = "VERIFICA A SCORRIMENTO : ";
			struttura_platformframe.status_ver_scorrim = minP;
			if(minP<1)
			{Bverifica = false;ssFa = ssFa + "  NON VERIFICA";}
			if(minP>=1)
			{ssFa = ssFa + "  VERIFICA";}
			ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(minP,3).ToString();
			LstRis.Add(ssFa);

			ssFa = "VERIFICA A SCORRIM. RADICE/CA : ";
			// The sill line and the following wall-on-sill line appear only when some wall ran the
			// sill-to-foundation check, because both test minBulloniRadCA.
			if(minBulloniRadCA !=-1)
			{
				struttura_platformframe.status_ver_scorrim_dormfond = minBulloniRadCA;
				if(minBulloniRadCA<1)
					{ssFa = ssFa + "  NON VERIFICA";Bverifica = false;}
				if(minBulloniRadCA>=1)
					{ssFa = ssFa + "  VERIFICA";}

				ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(minBulloniRadCA,3).ToString();
				LstRis.Add(ssFa);
			}

			ssFa = "VERIFICA A SCORRIM. PARETE SU T.RADICE : ";
			if(minBulloniRadCA !=-1)
			{
				struttura_platformframe.status_ver_scorrim_fond = minBulloniSolaio;
				if(minBulloniSolaio<1)
					{ssFa = ssFa + "  NON VERIFICA";Bverifica = false;}
				if(minBulloniSolaio>=1)
					{ssFa = ssFa + "  VERIFICA";}

				ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(minBulloniSolaio,3).ToString();
				LstRis.Add(ssFa);
			}

			ssFa = "VERIFICA A FLESSIONE (fuori piano) : ";
			struttura_platformframe.status_ver_fless = minIngobbamentoPannello;
			if(minIngobbamentoPannello<1)
			{ssFa = ssFa + "  NON VERIFICA";Bverifica = false;}
			if(minIngobbamentoPannello>=1)
			{ssFa = ssFa + "  VERIFICA";}
			ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(minIngobbamentoPannello,3).ToString();
			LstRis.Add(ssFa);

			ssFa = "VERIFICA CONN. TRAVE-MONTANTE : ";
			struttura_platformframe.status_ver_conn_trave_montante = cmpAngolarePF_TM;
			// For connection checks, -1 prints "NON EFFETTUATA". Values from 0 up to just below 1
			// fail, and only values of 0 or more print a coefficient.
			if(cmpAngolarePF_TM <1 && cmpAngolarePF_TM >= 0)
				{ssFa = ssFa + "  NON VERIFICA";Bverifica = false;}
			if(cmpAngolarePF_TM ==-1)
				{ssFa = ssFa + "  NON EFFETTUATA";}
			if(cmpAngolarePF_TM>=1)
				{ssFa = ssFa + "  VERIFICA";}

			if(cmpAngolarePF_TM>=0)
				{ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(cmpAngolarePF_TM,3).ToString();}

			LstRis.Add(ssFa);

			ssFa = "VERIFICA CONN. MONTANTE-MONTANTE : ";
			struttura_platformframe.status_verifica_connessioni_montanti = minMontMont;
			if(minMontMont <1 && minMontMont >= 0)
				{ssFa = ssFa + "  NON VERIFICA";Bverifica = false;}
			if(minMontMont ==-1)
				{ssFa = ssFa + "  NON EFFETTUATA";}
			if(minMontMont>=1)
				{ssFa = ssFa + "  VERIFICA";}

			if(minMontMont>=0)
				{ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(minMontMont,3).ToString();}

			LstRis.Add(ssFa);
				
			// The SLO minimum is rebuilt over the walls with an SLO status of 0 or more, and only
			// when the SLO limit state is active.
			if(Progetto.ParametriCalcolo.Stati_limite_attiva[0] == 1)
			{
				ssFa = "VERIFICA SLO : ";
				minD_SLO = 999;
				foreach(clParete_PlatformFrame P in struttura_platformframe.Pareti)
				{
					if(P.status_verifica_SLO >=0)
					minD_SLO = Math.Min(minD_SLO, P.status_verifica_SLO);
				}

				struttura_platformframe.status_ver_SLO = minD_SLO;
				if(minD_SLO<1)
				{ssFa = ssFa + "  NON VERIFICA";Bverifica = false;}
				if(minD_SLO>=1)
				{ssFa = ssFa + "  VERIFICA";}
				ssFa = ssFa + "  - c.sic minimo " + System.Math.Round(minD_SLO,3).ToString();
				LstRis.Add(ssFa);
			}
			ssFa = "VERIFICA SLD : ";
			struttura_platformframe.status_ver_SLD = minD_SLD;
			if(minD_SLD <1)
			{ssFa = ssFa + "  NON VERIFICA";Bverifica = false;}
			if(minD_SLD>=1)
			{ssFa = ssFa + "  VERIFICA";}
			ssFa = ssFa + "  - c.sic minimo " + System.Math.Round(minD_SLD,3).ToString();
			LstRis.Add(ssFa);
				
			ssFa = "VERIFICA A SISMA ORTOGONALE : ";
			struttura_platformframe.status_ver_sis_ort = minOrtogonale;
			if(minOrtogonale<1)
			{ssFa = ssFa + "  NON VERIFICA";Bverifica = false;}
			if(minOrtogonale>=1)
			{ssFa = ssFa + "  VERIFICA";}

			ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(minOrtogonale,3).ToString();
			LstRis.Add(ssFa);
				
			ssFa = "VERIFICA INGOBBAMENTO PANNELLO : " + sIngobbamento + "  (min bnet/t = " + Math.Round(minIngobbamentoPannelloCmp,0).ToString() + " < 100)";
			LstRis.Add(ssFa);
			if(sIngobbamento.ToLower().Contains("non"))
			{
				Bverifica = false;
				struttura_platformframe.status_ver_ingobbam[0] = 0;
			}
			struttura_platformframe.status_ver_ingobbam[1] = minIngobbamentoPannelloCmp;

			ssFa = "VERIFICA DISTANZE CONNETTORI : " + sDistanzaConnettori;
			
			// The general distance flag is the product of the tie-down, hold-down and nailing
			// flags, so any one 0 makes it 0. A failed distance text also forces it to 0.
			struttura_platformframe.status_ver_dist_conn_gen = struttura_platformframe.status_ver_distTD* struttura_platformframe.status_ver_distHD * struttura_platformframe.status_ver_dist_chiodature;
			
			if(sDistanzaConnettori.ToLower().Trim().StartsWith("non"))
			{
				struttura_platformframe.status_ver_dist_conn_gen = 0;
				ssFa += "   \n     - dist. chiodatura : " + sDistanzeConnettori;
				ssFa += "   \n     - dist. conn. holdown/tie-down : " + sLimitiInvarianza;
				Bverifica = false;
			}
			LstRis.Add(ssFa);
			
			// The general status comes from the building's minimum coefficient, and it is cleared
			// further down when any check has failed.
			struttura_platformframe.status_ver_generale = struttura_platformframe.status_verif_csic_min();


			ssFa = "COEFF. SICUREZZA SISMICO : ";
			// The seismic safety coefficients for parallel and orthogonal action are listed only
			// when the sill check exists.
			if(minBulloniRadCA !=-1)
			{
				ssFa+= "  - sisma parall = " + System.Math.Round(struttura_platformframe.csic_sisma_paral,3).ToString();
				ssFa+= "\n - sisma ortog. = " + System.Math.Round(struttura_platformframe.csic_sisma_orto,3).ToString();
				LstRis.Add(ssFa);
			}

			if(Progetto.ParametriCalcolo.Calcola_classe_sisma_bonus == 1)
			{
				Progetto.ParametriCalcolo.classificazione_sismica.verifiche_calcola_classe_sismica(Progetto, struttura_platformframe, null);
				clear_VD1();
				// The old PAM image is deleted first, so a failed drawing leaves no image from an
				// earlier run. The new one is saved only when the drawing succeeds.
				string sImgPam = System.IO.Path.Combine(DirImg, "PAM.jpg");
				if(System.IO.File.Exists(sImgPam))
				{
					System.IO.File.Delete(sImgPam);
				}
				if(clFunctionDisegna.disegna_PAM(ref VD1, Progetto))
				{
					salva_IMG("img",ref VD1, "PAM.jpg", false,false,DirImg);
				}	
			}

			ssFa = "VERIFICA TRAVI CORDOLO SOLAI : ";
			// With no wall reporting a ring-beam check, the value stays 999 and the line reads as
			// passing.
			if(struttura_platformframe.status_ver_cordoli_solai < 1)
			{ssFa = ssFa + "  NON VERIFICA";Bverifica = false;}
			if(struttura_platformframe.status_ver_cordoli_solai >= 1)
			{ssFa = ssFa + "  VERIFICA";}
			ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(struttura_platformframe.status_ver_cordoli_solai,3).ToString();
			LstRis.Add(ssFa);

			struttura_platformframe.status_verifica_connessioni_solai = minBulloniConnMontanti;
			ssFa = "VERIFICA CONNESS. SOLAI/PARETI: ";
			if(minBulloniConnMontanti < 1 && minBulloniConnMontanti >= 0)
			{Bverifica = false;ssFa = ssFa + "  NON VERIFICA";}
			if(minBulloniConnMontanti<0)
			{ssFa = ssFa + "  non effettuata";}
			if(minBulloniConnMontanti >= 1)
			{ssFa = ssFa + "  VERIFICA";}
			if(minBulloniConnMontanti >=0)
			{ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(minBulloniConnMontanti,3).ToString();}
			LstRis.Add(ssFa);

			struttura_platformframe.status_verifica_connessioni_cordolosolaio_travetelaio = minMontMontradici;
			ssFa = "VERIFICA CONNESS. CORDOLO SOLAIO/TRAVE TELAIO: ";
			if(minMontMontradici <1 && minMontMontradici >= 0)
			{Bverifica = false;ssFa = ssFa + "  NON VERIFICA";}
			if(minMontMontradici <0)
			{ssFa = ssFa + "  non effettuata";}
			if(minMontMontradici >=1)
			{ssFa = ssFa + "  VERIFICA";}
			if(minMontMontradici >=0)
			{ssFa = ssFa + "  - c.sic minimo = " + System.Math.Round(minMontMontradici,3).ToString();}
			LstRis.Add(ssFa);

			sw.Stop();
			string sres1 = "report risultati calcolo (";
			string s0 = (sw.ElapsedMilliseconds/1000).ToString("0.00");
			string s1 = sres1 + s0 + ")";
			LstMsec.Add(s1);
			sw = Stopwatch.StartNew();
			for(int j=0;j<LstRis.Count;j++)
			{
				string s = LstRis[j];
				if(s.Contains(" : "))
				{
					// Labels are padded with tabs by the length of the text before the first
					// colon. "VERIFICA A TAGLIO" has 17 characters and gets two tabs, while labels
					// of 28 or more get none.
					string sx = s.Split(':')[0].Trim();
					int DD = sx.Length;
					if(DD>=28)
						LstRis[j] = s.Replace(" : ", " : ");
					if(DD>=22 && DD < 28)
						LstRis[j] = s.Replace(" : ", " : \t");
					if(DD>=13 && DD < 22)
						LstRis[j] = s.Replace(" : ", " : \t\t");
					if(DD< 13)
						LstRis[j] = s.Replace(" : ", " : \t\t\t");
				}
			}
			this.RTB_verifica.Text = "";
			for(int i=0;i<LstRis.Count;i++)
			{
				string s = LstRis[i];
				// The general result line gets its overall verdict from Bverifica, which any
				// failed check has cleared.
				if(s == "RISULTATO GENERALE VERIFICHE")
				{
					if(Bverifica)
					s+= "\t:\tVERIFICA \n";
				}
				if(s == "RISULTATO GENERALE VERIFICHE" && !Bverifica)
				{
					s+= "\t:\tNON VERIFICA\n";
				}
				this.RTB_verifica.Text += s + " \n";
			}

			if(!Bverifica)
				struttura_platformframe.status_ver_generale = 0;
			try
			{
				// Display errors after a successful calculation are only shown in a message. They
				// do not change the return value.
				verifica_struttura_imposta_report_verifiche(null);
				show_report_WB(ref struttura_platformframe.xVerifiche, true, ref RTB_verifica, "");
				compila_PG1("VisRis_1", 0, 0);
				visualizza_risultati_struttura_PF(VisRis_liv, VisRis_combn_num, VisRis_Verifiche_tipi[VisRis_verifica]);
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("Attenzione! Errore in fase di visualizzazione dei risultati:\n" + ex.Message, "post calcolo", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			
		// Both the normal end and every stop jump reach this label. After a stop, the report text
		// is replaced by the interruption notice, and the stop button is hidden and cleared in
		// either case.
		sfcalcolo:
			if(tsb_stopCalc.Checked)
			{
				
				this.RTB_verifica.Text = "IL CALCOLO E' STATO INTERROTTO"; 
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
			this.tsb_stopCalc.Visible = false;
			tsb_stopCalc.Checked = false;



			// The phase timings are written as messages only in test mode.
			if(modeTest)
			{
				string stit0 = "elaborazione \n";
				foreach(string s in LstMsec)
				{
					struttura_platformframe.xml_add_msg_marked(s,"suggerimenti", stit0,"controlli", false);
				}
			}
			// 1 is returned both after a full run and after a user stop. Only the early exits and
			// the main exception handler return 0.
			return 1;
		}
	}
}
