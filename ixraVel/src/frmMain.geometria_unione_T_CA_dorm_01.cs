/*
 * Checks that a joint between a timber member and a reinforced-concrete element is fully defined,
 * reads its geometric and anchoring parameters, and places both members and the anchor rods with
 * VectorDraw matrices. It then sizes the anchor rod and builds two connector objects that supply
 * the timber-side and steel-side resistances. When the timber member has loads and
 * VerificaAutomatica is set, it checks every load combination per rod and writes a legend table, a
 * results table and the status values into the joint's XML print data. Last, it draws an
 * elevation, a cross-section and an anchor table into blocks of VD1 and places them on the sheet.
 * The early checks return false, and the method otherwise returns true once the drawing is placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
//---ADD XML
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Xsl;
//---ADD .dll
using VDProLib5;
using Microsoft.Win32;
using System.Windows.Forms;

namespace ixraVel
{
	public partial class frmMain 
    {
		/// <summary>
		/// Works on the first timber member, the first concrete member and the first plate block of
		/// unione, and changes them as well as the anchor rod, the bolt list and the parameter
		/// lists. Missing required parts are written to report and shown in a message box, and the
		/// method then returns false. The geometry must be fully set before the verification runs,
		/// and the verification must finish before the drawing, because both read the positions and
		/// rod lengths computed earlier.
		/// </summary>
		private bool verifica_geometria_unione_T_CA_dorm_01(ref clUnione unione, ref AxVDProLib5.AxVDPro VD)
		{
			// Scratch text reused for every message the method builds; it is only shown or stored
			// where a report, MessageBox or xml_add_msg call follows.
			string msg = "";
			bool nonVerifica = false;
			clParametro par;
			double dext=0;
			double H=0;
			double Dtrasv_trave=0, Dlong_trave=0;
			double dz_trave;
			double smussatura_sup, dz_smussatura;
			double Rz_tot;
			int tipo_ancoraggio;
			double ancoraggio_prof;
			int tipo_CA;
			int posizione;
			int i, j;
			// Pi starts with three elements but is later replaced by two-element points, because
			// the drawing works in 2D block coordinates.
			double[] Pi = new double[3];
			double[] Pa = new double[2];
			double[] Pb = new double[2];
			double[] Pc = new double[2];
			double[] Pd = new double[2];
			double[] P1 = new double[2];
			double[] P2 = new double[2];
			double[] P3 = new double[2];
			double[] P4 = new double[2];

			//--------------------------GEOMETRIA ARCO CA-----------------
			if (unione == null)
			{
				msg = "unione non impostata correttamente.\n impossibile proseguire con la verifica e il disegno";
				report.Add(msg);
				MessageBox.Show(msg);
				return false;
			}
			// The code below reads travi[0] and asteCA[0] directly, so each list needs at least
			// one entry.
			if (unione.travi.Count < 1)
			{
				msg = "unione non impostata correttamente.\n manca la definizione delle aste in legno";
				report.Add(msg);
				MessageBox.Show(msg);
				return false;
			}
			if (unione.asteCA.Count < 1)
			{
				msg = "unione non impostata correttamente.\n manca la definizione dell'asta in c.a.";
				report.Add(msg);
				MessageBox.Show(msg);
				return false;
			}
			// Only the first timber member, the first concrete member and the first plate block
			// are used; any further entries are ignored here.
			clTrave trave = unione.travi[0];
			clBloccoPiastre piastra = new clBloccoPiastre();
			// If no plate block exists, an empty one is added to unione so that index 0 is valid;
			// this changes the joint passed in.
			if (unione.blocchiPiastre.Count < 1)
			{
				unione.blocchiPiastre.Add(piastra);
			}
			piastra = unione.blocchiPiastre[0];
			clAstaCA trave2 = unione.asteCA[0];
			// The anchorage is read before the null test; the test goes through
			// piastra.Ancoraggio, which is the same reference.
			clBloccoAncoraggio ancoraggio_base = piastra.Ancoraggio;
			if (piastra.Ancoraggio == null)
			{
				msg = "unione non impostata correttamente.\n manca la definizione dell'ancoraggio";
				report.Add(msg);
				MessageBox.Show(msg);
				return false;
			}
			clTirafondo tirafondo = ancoraggio_base.tirafondo;
			// Resistances are computed here from the current rod data and again after the geometry
			// has set the rod length.
			tirafondo.calcola_resistenza_tirafondo();
			// Fewer than two plates only fills msg, so processing continues without stopping.
			if (piastra.piastre.Count < 2)
			{
				msg = "unione non impostata correttamente.\n manca la definizione delle 2 piastre del blocco di attacco alla base";
			}
			string tab_border = StampaSetting_Gen.tabella_borders;
			string tab_align = "l";
			string colsw = "";
			string[,] tab;
			((XmlElement)unione.xStampa).SetAttribute("imgDG", "3D|VISW|SHADEON");
			//---------------------------------------------------------------------
			
			//-----------------------ALTRI PARAMETRI-------------
			par = func_Find_parametro("dlong_trave", ref trave.Parametri);
			// Each parameter lookup follows the same pattern: a missing tag keeps the default
			// assigned just before it (usually 0), and a present tag is converted from its string
			// value.
			if (par == null)
			{
				msg = "manca parametro unione dlong_trave";
			}
			else
			{
				Dlong_trave = clFunctionsGen.func_converti_string_to_db(par.value);
			}
			Dtrasv_trave = 0;
			par = func_Find_parametro("dtrasv_trave", ref trave.Parametri);
			if (par == null)
			{
				msg = "manca parametro unione dlong_trave";
			}
			else
			{
				Dtrasv_trave = clFunctionsGen.func_converti_string_to_db(par.value);
			}
			// dz_trave is a vertical offset when the timber sits beside the element (posizione 0)
			// and a transverse offset when it sits on top of an upright element.
			dz_trave = 0;
			par = func_Find_parametro("dz_trave", ref trave.Parametri);
			if (par == null)
			{
				msg = "manca parametro unione dz_trave";
			}
			else
			{
				dz_trave = clFunctionsGen.func_converti_string_to_db(par.value);
			}
			par = func_Find_parametro("Rz_tot", ref trave.Parametri);
			if (par == null)
			{
				msg = "manca parametro unione Rz_tot";
			}
			else
			{
				Rz_tot = clFunctionsGen.func_converti_string_to_db(par.value);
			}

			smussatura_sup = 0;
			par = func_Find_parametro("smussatura_sup", ref trave.Parametri);
			if (par == null)
			{
				msg = "manca parametro unione smussatura_sup";
			}
			else
			{
				smussatura_sup = clFunctionsGen.func_converti_string_to_db(par.value);
			}

			par = func_Find_parametro("tipo_ancoraggio", ref piastra.Parametri);
			if (par == null)
			{
				msg = "manca parametro unione tipo_ancoraggio";
			}
			else
			{
				tipo_ancoraggio = clFunctionsGen.func_converti_string_to_int(par.value);
			}

			// The depth may be stored with either sign; it is made positive later, before it is
			// used.
			ancoraggio_prof = 0;
			par = func_Find_parametro("ancoraggio_prof", ref piastra.Parametri);
			if (par == null)
			{
				msg = "manca parametro unione ancoraggio_prof";
			}
			else
			{
				ancoraggio_prof = clFunctionsGen.func_converti_string_to_db(par.value);
			}
			// tipo_CA chooses the concrete element: 0 is handled as upright, where its length runs
			// along Z, and any value above 0 is rotated so that its length runs along Y; 0, 1 and
			// 2 also rename trave2.
			tipo_CA = 0;
			par = func_Find_parametro("tipo_elem_ca", ref trave2.Parametri);
			if (par == null)
			{
				msg = "manca parametro unione tipo_elem_ca";
			}
			else
			{
				tipo_CA = clFunctionsGen.func_converti_string_to_int(par.value);
			}
			if (tipo_CA == 0)
			{
				trave2.nome = "pilastro c.a.";
			}
			// Values other than 0, 1 and 2 leave trave2.nome as it was, but any positive value
			// still follows the rotated geometry branch.
			if (tipo_CA == 1)
			{
				trave2.nome = "trave/cordolo c.a.";
			}
			if (tipo_CA == 2)
			{
				trave2.nome = "soletta c.a.";
			}
			// posizione chooses the timber face that bears on the concrete: 0 places the timber
			// beside the element and 1 places it on top; other values leave trave.Pin at the
			// origin.
			posizione = 0;
			par = func_Find_parametro("posizione", ref trave.Parametri);
			if (par == null)
			{
				msg = "manca parametro unione posizione";
			}
			else
			{
				posizione = clFunctionsGen.func_converti_string_to_int(par.value);
			}

			double ancoraggio_dlong = 0;
			// The longitudinal offset of the rod group exists only for the "trapil" joint type;
			// for other types ancoraggio_dlong stays 0.
			if (unione.tipo2 == "trapil")
			{
				par = func_Find_parametro("ancoraggio_dlong", ref piastra.Parametri);
				if (par == null)
				{
					// A temporary joint with the same tipo and tipo2 is filled with defaults so
					// the default parameter can be copied; any exception, for example from an
					// empty blocchiPiastre list, is ignored and leads to the branch that builds
					// the parameter by hand.
					clUnione clU_tmp = new clUnione();
					clU_tmp.tipo = unione.tipo;
					clU_tmp.tipo2 = unione.tipo2;
					clU_tmp.inizializza_default();
					try
					{
						par = func_Find_parametro("ancoraggio_dlong", ref clU_tmp.blocchiPiastre[0].Parametri);
						if (par != null)
						{
							// The parameter object from the temporary joint is added to this
							// plate's list, so later edits change this plate's value.
							piastra.Parametri.Add(par);
						}
					}
					catch
					{
					}
				}
				if (par != null)
				{
					ancoraggio_dlong = clFunctionsGen.func_converti_string_to_db(par.value);
				}
				else
				{
					// When no default could be found, a parameter with value "0" (centred) is
					// created and numbered after the parameters already present.
					par = new clParametro();
					par.descrizione = "scostamento baricentro connettori rispetto al centro dell'elemento in c.a. nella direzione longitudinale della trave in legno\n 0 = centrato";
					par.num = piastra.Parametri.Count + 1;
					par.tag = "ancoraggio_dlong";
					par.titolo = "scost. long.";
					par.UM = "mm";
					par.value = "0";
					piastra.Parametri.Add(par);
				}
			}

			// The washer diameter is absolute when positive and a multiple of the rod diameter
			// when negative; zero leaves the current value. Example: -2.5 with d = 12 gives 30.
			par = func_Find_parametro("rondella_dext", ref piastra.Ancoraggio.Parametri);
			if (par == null)
			{
				msg = "manca parametro unione rondella_dext";
			}
			else
			{
				dext = clFunctionsGen.func_converti_string_to_db(par.value);
				if (dext > 0)
				{
					tirafondo.rondella.dext = dext;
				}
				if (dext < 0)
				{
					tirafondo.rondella.dext = -dext * tirafondo.d;
				}
			}

			par = func_Find_parametro("rondella_H", ref piastra.Ancoraggio.Parametri);
			if (par == null)
			{
				msg = "manca parametro unione rondella_H";
			}
			else
			{
				// A thickness of 0 is accepted here and is replaced by 4 later, when the anchorage
				// is set up.
				H = clFunctionsGen.func_converti_string_to_db(par.value);
				tirafondo.rondella.H = H;
			}


			//----------------------------------------------------------------
			if (trave == null)
			{
				return false;
			}
			
			// The timber check runs before the load-display options below are overwritten.
			func_verifica_legno_trave(trave);
			// A negative floor-load option is reset to 0 first only when tipo2 is empty, then for
			// any tipo2 in the second test, which also refreshes the tree view through compila_TV.
			if (trave.carico_solaio_opt < 0 && unione.tipo2 == "")
			{
				trave.carico_solaio_opt = 0;
			}
			// Sets the display and selection options for the verification loads: slots 3 to 5 are
			// hidden and load slots 4 and 5 are set to 3.
			trave.carichi_opt_verifica_show_categ = 1;
			trave.Carichi_opt_verifica_show[3] = 0;
			trave.Carichi_opt_verifica_show[4] = 0;
			trave.Carichi_opt_verifica_show[5] = 0;
			trave.Carichi_opt_verifica_carichi[4] = 3;
			trave.Carichi_opt_verifica_carichi[5] = 3;
			if (trave.carico_solaio_opt < 0)
			{
				trave.carico_solaio_opt = 0;
				compila_TV("");
			}

//-- rotazione 3d trave
			double h_smussatura = Math.Abs(Math.Tan(smussatura_sup * PI / 180.0)) * trave.b;
			// Despite its name, cos_dz is trave.Rxy converted from degrees to radians, and
			// cos_dz_cos is its cosine. Example: Rxy = 15 gives 0.2618 rad and a cosine of 0.9659.
			double cos_dz = Math.PI * trave.Rxy / 180.0;
			double cos_dz_cos = Math.Cos(cos_dz);
			
			bool IsCurvo = false;
			// The inclined layout applies only to "trapil" joints with the timber on top of an
			// upright element and a non-zero Rxy.
			if (unione.tipo2 == "trapil" && posizione == 1 && cos_dz != 0 && tipo_CA == 0)
			{
				IsCurvo = true;
			}

            // A fresh identity matrix is built for the concrete element on every call, and Rfxf is
            // reset so that only the inclined case sets a rotation.
            trave2.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
            trave2.MatrX.Init();
            trave.Pin = new double[3] { 0.0, 0, 0 };
            trave2.Rfxf = 0;
			if (IsCurvo)
			{
				// In the inclined case the upright element is shifted down by its full length so
				// that its top lies at z = 0, and the timber is first placed at half its length
				// and half its height above that top; it is rotated onto the slope later.
				trave2.Pins[0] = 0;
				trave2.Pins[1] = 0;
				trave2.Pins[2] = -trave2.L;
				trave2.MatrX.Translate(trave2.Pins[0], trave2.Pins[1], trave2.Pins[2]);
				trave.Pin = new double[3]{trave2.Pins[0] + Dtrasv_trave, Dlong_trave + trave.L / 2.0, trave.h / 2.0};

                    if (IsCurvo) {
                        trave2.Rfxf = cos_dz;
                    }

            }
            else
            {
				// Upright, not inclined: the element is centred on the origin with Pins z = -L/2,
				// so its top is at +L/2. Timber beside it (posizione 0) sits against the face at x
				// = -b2/2 with its side at -b/2; timber on top (posizione 1) has z = L/2 + h/2.
				if (tipo_CA == 0)
				{
					trave2.Pins[1] = 0;
					trave2.Pins[0] = 0*trave2.b/2;
					trave2.Pins[2] = -trave2.L / 2;
					trave2.MatrX.Translate(trave2.Pins[0], trave2.Pins[1], trave2.Pins[2]);
					if (posizione == 0)
					{
						trave.Pin = new double[3] { trave2.Pins[0] - trave2.b / 2 - trave.b / 2, Dlong_trave + trave.L / 2.0, dz_trave };
					}
					if (posizione == 1)
					{
						trave.Pin = new double[3] { trave2.Pins[0] + dz_trave,  + Dlong_trave + trave.L / 2.0, trave2.Pins[2] + trave2.L + trave.h / 2.0 };
					}
				}
				if (tipo_CA > 0)
				{
					// Horizontal element: it is rotated -90° about X so that its length lies along
					// Y, and shifted so that Pins marks one end at x = -b2/2.
					trave2.MatrX.RotateX(-PI / 2);
					trave2.Pins[0] = -trave2.b / 2;
					trave2.Pins[1] = -trave2.L / 2;
					trave2.Pins[2] = 0;
					trave2.MatrX.Translate(trave2.Pins[0], trave2.Pins[1], trave2.Pins[2]);
					if (posizione == 0)
					{
						trave.Pin = new double[3] { trave2.Pins[0] - trave2.b / 2 - trave.b / 2, Dlong_trave + trave.L / 2.0, dz_trave };
					}
					if (posizione == 1)
					{
						// Timber on top of a horizontal element: its centre is half the element's
						// height plus half the timber height above the element's axis.
						trave.Pin = new double[3] { trave2.Pins[0] + Dtrasv_trave, Dlong_trave + trave.L / 2.0, trave2.Pins[2] + trave2.h / 2 + trave.h / 2 };
					}
				}

			}

			// Closed five-point section polygon centred on the timber axis, ending where it began:
			// bottom-left, bottom-right, top-right, top-left. A positive chamfer angle lowers the
			// top-right corner and a negative one lowers the top-left. Example: b = 120 and 10°
			// give dz ≈ 21.2, so the top-right corner moves down from h/2 to h/2 - 21.2.
			trave.VertexList_sez = new double[5, 2];

				trave.VertexList_sez[0, 0] = -trave.b / 2;
				trave.VertexList_sez[0, 1] = -trave.h / 2;

				trave.VertexList_sez[1, 0] = trave.b / 2;
				trave.VertexList_sez[1, 1] = -trave.h / 2;

				double dh_vert = 0;
				dz_smussatura = trave.b * Math.Tan(PI * smussatura_sup / 180);
				if (dz_smussatura > 0)
				{
					dh_vert = dz_smussatura;
				}
				trave.VertexList_sez[2, 0] = trave.b / 2;
				trave.VertexList_sez[2, 1] = (trave.h / 2) - dh_vert;

				dh_vert = 0;
				if (dz_smussatura < 0)
				{
					dh_vert = -dz_smussatura;
				}
				trave.VertexList_sez[3, 0] = -trave.b / 2;
				trave.VertexList_sez[3, 1] = (trave.h / 2) - dh_vert;

				trave.VertexList_sez[4, 0] = -trave.b / 2;
				trave.VertexList_sez[4, 1] = -trave.h / 2;

			trave.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
			trave.MatrX.Init();

			// The timber is turned a quarter turn about X plus the inclination angle; with Rxy = 0
			// this is a plain quarter turn.
			trave.MatrX.RotateX((PI / 2) + cos_dz);

			double newZ_1 = 0;
			double newX_1 = 0;
			// Inclined case: the Y and Z of the timber insertion are turned through the
			// inclination by two geomPolar steps from P0, first along cos_dz by the old Y and then
			// along cos_dz + π/2 by the old Z.
			if (IsCurvo)
			{
				newX_1 = trave.Pin[1];
				newZ_1 = trave.Pin[2];
				Pi = clFunctionsGen.geomPolar(P0, cos_dz, newX_1);
				Pi = clFunctionsGen.geomPolar(Pi, cos_dz + PI / 2, newZ_1);
				
				trave.Pin[1] = Pi[0];
				trave.Pin[2] = Pi[1];
			}
			trave.MatrX.Translate(trave.Pin[0], trave.Pin[1], trave.Pin[2]);

            // Centre-to-centre span of the rod row across X. Example: 3 rods at a pitch of 100
            // give 200.
            double dim_trasv = (ancoraggio_base.tirafondi_numero_X - 1) * ancoraggio_base.tirafondi_passo_X;

            //---------------------------------------------
            //     SETTAGGI TIRAFONDI/ANCORAGGI BASE
            //---------------------------------------------
				ancoraggio_base.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
				// A washer thickness of 0 becomes 4, the anchoring depth is made positive, and a
				// washer is always assumed present for the length and drawing code below.
				if (tirafondo.rondella.H == 0)
				{
					tirafondo.rondella.H = 4;
				}
				if (ancoraggio_prof < 0)
					ancoraggio_prof = -ancoraggio_prof;
				tirafondo.rondella.esiste = 1;

			// The depth grows by (1 + dext/2)·|tan(angle)| and is then floored to a whole value.
			// Example: dext = 40 and Rxy = 15° add 21 × 0.268 ≈ 5.6, so a depth of 30 becomes 35.6
			// and then 35; with Rxy = 0 nothing is added.
			ancoraggio_prof = ancoraggio_prof + (1 + tirafondo.rondella.dext / 2) * Math.Abs(Math.Tan(cos_dz));

			ancoraggio_prof = Math.Floor(ancoraggio_prof);

			// sporgenza is the timber left between the bottom of the recess and the far face.
			// Beside the element it is b - depth; on top it is h minus the chamfer drop minus
			// depth; inclined, h is divided by the cosine. Example: h = 200, b = 120, 10° and
			// depth 35 give 200 - 21.2 - 35 = 143.8.
			double sporgenza = trave.b-ancoraggio_prof;
			if (posizione == 1)
			{
				sporgenza = trave.h-trave.b*Math.Abs(Math.Tan(PI * smussatura_sup / 180))-ancoraggio_prof;
			}
			if (IsCurvo)
			{
				sporgenza = trave.h/cos_dz_cos-trave.b*Math.Abs(Math.Tan(PI*smussatura_sup/180))-ancoraggio_prof;
			}
			if (ancoraggio_base.tirafondo.ancoraggio_tipo == 0)
			{
				// Projecting part of the rod: counterplate thickness if present, plus washer
				// thickness, plus 1.3·d, plus d per lock nut. Example: d = 12, no counterplate, H
				// = 4 and controdado = 1 give 4 + 15.6 + 12 = 31.6.
				tirafondo.Lsvett = 0 * trave.b + ancoraggio_base.contropiastra.esiste * ancoraggio_base.contropiastra.s;
				tirafondo.Lsvett += tirafondo.rondella.esiste * tirafondo.rondella.H;
				tirafondo.Lsvett += tirafondo.d*1.3;
				tirafondo.Lsvett += 1*tirafondo.d*tirafondo.controdado; 
				// For anchoring type 0 the total length is projection + timber thickness +
				// effective anchoring length; other types keep the L already set on the rod.
				tirafondo.L = tirafondo.Lsvett + sporgenza + tirafondo.Leff_ancoraggio;

			}
			else
			{
				tirafondo.Lsvett = 0 * trave.b + ancoraggio_base.contropiastra.esiste * ancoraggio_base.contropiastra.s;
				tirafondo.Lsvett += tirafondo.rondella.esiste * tirafondo.rondella.H;
				tirafondo.Lsvett += tirafondo.d * 1.3;
				tirafondo.Lsvett += 1 * tirafondo.d * tirafondo.controdado; 
			}
			if (tirafondo.ancoraggio_tipo == 0)
			{
				tirafondo.L = Math.Max(tirafondo.L,tirafondo.Leff_ancoraggio + tirafondo.Lsvett + sporgenza);
			}
			// Only one entry is stored: the negative of the timber thickness crossed by the rod.
			tirafondo.piastre_s = new List<double>();
			tirafondo.piastre_s.Add(-sporgenza);
			// For type 0 this reduces to Leff_ancoraggio, because L was built from those three
			// terms.
			tirafondo.Lnetta = tirafondo.L - tirafondo.Lsvett - sporgenza;

			// The anchoring points are cleared before calcola_punti_ancoraggi_generici runs;
			// numero_elementi later takes the count of this list.
			tirafondo.Punti_Ancoraggio.Clear();

			double DistTrasv = (ancoraggio_base.tirafondi_numero_X - 1) * ancoraggio_base.tirafondi_passo_X;
			double DistLong = (ancoraggio_base.tirafondi_numero_Y - 1) * ancoraggio_base.tirafondi_passo_Y;

			// The rod insertion is the corner of the rod grid, so the grid is centred on the plate
			// axis, and it is raised by the projecting length.
			tirafondo.Pins[0] = -DistTrasv / 2;
			tirafondo.Pins[1] = -DistLong / 2;
			tirafondo.Pins[2] = tirafondo.Lsvett;


			piastra.MatrX=(vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
			piastra.MatrX.Init();

			double DxPza = 0;
			// Beside the element: the plate is turned to stand on the timber side face, set in by
			// the anchoring depth, and lowered by half of the chamfer drop scaled to that depth
			// (DxPza).
			if (posizione == 0)
			{
				DxPza = h_smussatura*(trave.b-ancoraggio_prof)/trave.b;
				piastra.MatrX.RotateX(PI / 2);
				piastra.MatrX.RotateZ(-PI / 2);
				piastra.Pins = new double[3] { trave.Pin[0] - trave.b / 2 + ancoraggio_prof, Dlong_trave, trave.Pin[2] - 0.5*DxPza };
				piastra.MatrX.Translate(piastra.Pins[0], piastra.Pins[1], piastra.Pins[2]);
			}

			// On top: DxPza first holds the anchoring depth less the chamfer drop over the part
			// outside the rod rows; the final value is the plate height, either the
			// chamfer-reduced top face less the depth along the slope (inclined) or the timber top
			// less chamfer drop less that first value.
			if (posizione == 1)
			{
				piastra.MatrX.RotateY(0*PI);
				piastra.MatrX.RotateZ(PI / 2);
				DxPza = 0.5 * trave.b - 0.5 * DistLong;
				DxPza = Math.Abs(Math.Tan(smussatura_sup * PI / 180)) * DxPza;
				DxPza = ancoraggio_prof - DxPza;
				if (IsCurvo)
				{
					//distanza ancoraggio al bordo
					DxPza = (trave.h - Math.Abs(Math.Tan(PI * smussatura_sup / 180)) * trave.b) / cos_dz_cos - ancoraggio_prof;
				}
				else
				{
					DxPza = trave.Pin[2] + 0.5 * trave.h - Math.Abs(Math.Tan(PI * smussatura_sup / 180)) * trave.b - DxPza;
				}
				// Only the timber X and the longitudinal offset ancoraggio_dlong place the plate;
				// the zero-weighted terms add nothing.
				piastra.Pins = new double[3] {trave.Pin[0]- 0 * DistLong,  0*DistTrasv + 0* Dlong_trave+ancoraggio_dlong, DxPza	};
				piastra.MatrX.Translate(piastra.Pins[0], piastra.Pins[1], piastra.Pins[2]);
			}

			// The plate height DxPza and the grid corner are handed to the anchorage, which sets
			// out the rod points from them.
			ancoraggio_base.calcola_punti_ancoraggi_generici(ref VD, DxPza, tirafondo.Pins, 0, 0);
			ancoraggio_base.tirafondo.rondella.numero = 100;
			ancoraggio_base.tirafondo.rosetta.numero = 101;
			// Anchoring type 0 needs the pull-out and shear resistances of the anchor; a zero
			// value gives a message box and a warning in the joint XML, but the calculation
			// continues.
			if (tirafondo.ancoraggio_tipo == 0 && tirafondo.ancorante_Nrd == 0)
			{
				msg = "Attenzione! Non è stata indicata la resistenza a estrazione dell'ancorante chimico/tassello di ancoraggio";
				MessageBox.Show(msg);
				unione.xml_add_msg(msg, "warning", "", "controlli");

			}
			if (tirafondo.ancoraggio_tipo == 0 && tirafondo.ancorante_Vrd == 0)
			{
				msg = "Attenzione! Non è stata indicata la resistenza a taglio dell'ancorante chimico/tassello di ancoraggio";
				MessageBox.Show(msg);
				unione.xml_add_msg(msg, "warning", "", "controlli");

			}

			//area di contatto trave - elemento in c.a.
			double y1, y2, x1, x2;
			// Contact length along Y. For "trapil" joints with tipo_CA other than 1 it is the
			// overlap of the timber span [Pin1 - L, Pin1] with the element depth around its axis.
			// Otherwise it is the overlap with the element length from Pins1. The absolute value
			// keeps it positive if the bounds cross.
			y1 = Math.Min(trave.Pin[1], trave2.Pins[1] + 0.5 * trave2.h);
			y1 = Math.Max(y1, Math.Min(trave.Pin[1], trave2.Pins[1] - 0.5 * trave2.h));
			y2 = Math.Max(trave.Pin[1] - trave.L, trave2.Pins[1] - 0.5 * trave2.h);
			if (tipo_CA == 1 || unione.tipo2 != "trapil")
			{
				y1 = Math.Max(trave.Pin[1] - trave.L, trave2.Pins[1]);
				y2 = Math.Min(trave.Pin[1], trave2.Pins[1] + trave2.L);
			}
			double L_contatto = Math.Abs(y1 - y2);
			// Contact width along X is the overlap of the two widths; x1 is clamped to x2, so
			// members with no overlap give a width of 0 rather than a negative one.
			x1 = Math.Max(trave.Pin[0] - trave.b / 2, trave2.Pins[0] - 0.5 * trave2.b);
			x2 = Math.Min(trave.Pin[0] + trave.b / 2, trave2.Pins[0] + 0.5 * trave2.b);
			x1 = Math.Min(x1, x2);
			x2 = Math.Min(trave.Pin[0] + trave.b / 2, trave2.Pins[0] + 0.5 * trave2.b);
			double b_contatto = Math.Abs(x2 - x1);
			double area_contatto = b_contatto * L_contatto;
			// On a slope the bearing surface is longer by 1/cos. Example: cos 15° = 0.966 raises
			// the area by about 3.5%.
			if (IsCurvo)
			{
				area_contatto = area_contatto / cos_dz_cos;
			}

			// The shortest load duration and kmod are computed globally first, before the
			// per-combination values are used.
			UnioneGlob.calcola_idurata_carico_min();
			UnioneGlob.calcola_Kmod();

			// The joint's first bolt entry is reused, or a new one is added, and set as not
			// printed and not present; it carries the rod diameter and spacing so that the edge
			// and spacing distance checks run against the timber.
			clConnettore connettore = new clConnettore();
			if (unione.bulloni.Count > 0)
			{
				connettore = unione.bulloni[0];
			}
			else
			{
				unione.bulloni.Add(connettore);
			}
			connettore.tv = 0;
			connettore.tipo = 0;
			connettore.stampa = 0;
			connettore.esiste = 0;
			connettore.blk2D_dettaglio = tirafondo.blk2D_dettaglio;
			connettore.blk2Dname = tirafondo.blk2Dname;
			connettore.stampa_tab_conn = 0;
			connettore.descrizione = tirafondo.descrizione;
			connettore.nome = tirafondo.nome;
			connettore.d = tirafondo.d;
			connettore.dist_a1 = ancoraggio_base.tirafondi_passo_X;
			connettore.dist_a2 = ancoraggio_base.tirafondi_passo_Y;

			DistLong = 0;
			if (posizione == 0)
			{
				// Edge distance across the rod rows. Beside the element the timber height is used,
				// less half the rod spread and half the chamfer drop at the anchoring depth; on
				// top the timber width is used.
				double rid_smussatura = h_smussatura * (trave.b - ancoraggio_prof) / trave.b;
				DistLong = 0.5 * trave.h - 0.5 * (ancoraggio_base.tirafondi_passo_Y * (ancoraggio_base.tirafondi_numero_Y - 1)) - 0.5 * rid_smussatura;
			}
			if (posizione == 1)
			{
				DistLong = 0.5 * trave.b - 0.5 * (ancoraggio_base.tirafondi_passo_Y * (ancoraggio_base.tirafondi_numero_Y - 1));
			}
			// dist_a3 is the smaller of the distances from the rod group to the two timber ends.
			connettore.dist_a3 = trave.Pin[1] - piastra.Pins[1] - dim_trasv / 2;
			connettore.dist_a3 = Math.Min(connettore.dist_a3, -trave.Pin[1] + trave.L - (-piastra.Pins[1] + dim_trasv / 2));
            connettore.dist_a4 = DistLong;
            connettore.foratura.numero_file_long = ancoraggio_base.tirafondi_numero_Y;
            connettore.foratura.numero_file_trasv = ancoraggio_base.tirafondi_numero_X;
            // The long pitch is taken from the X spacing and the transverse pitch from the Y
            // spacing, while the file counts are taken the other way round.
            connettore.foratura.passo_long=ancoraggio_base.tirafondi_passo_X;
            connettore.foratura.passo_trasv=ancoraggio_base.tirafondi_passo_Y;
            connettore.foratura.copia_da_connettore(ref connettore, 0);
			connettore.dist_vite_piastra_rid = 0.7;
			// The minimum distances use the timber's characteristic density and are then compared
			// with the joint's actual values.
			connettore.calcola_dist_min(0, trave.legno.rok, 1);
			connettore.dist_calcola_status(ref unione, ref trave);

			// flangia has the washer thickness, so the rod is treated as a steel-to-timber dowel
			// through a plate of that thickness; connettore2 uses the last bolt class index and
			// the rod steel strengths, and shares the rod's washer object.
			clPiastra flangia = new clPiastra();
			clConnettore connettore2 = new clConnettore();
			connettore2.tipo = 4;
			connettore2.d = tirafondo.d;
			connettore2.classe = connettore2.classi_bulloni.Length-1;
			connettore2.fy = tirafondo.fyk;
			connettore2.fuk = tirafondo.fuk;
			connettore2.rondella = tirafondo.rondella;
			connettore2.numero_elementi = 1;

			flangia.esterna = 0;
			// DistTrasv now holds the timber thickness crossed by the rod, which is passed to the
			// steel-to-timber resistance calculation.
			DistTrasv = sporgenza;
			flangia.s = connettore2.rondella.H;

			calcolo_Rd_UB_acciaio_legno(ref trave, DistTrasv, 0, ref flangia, 1, ref connettore, ref unione, 1);
			connettore2.calcola_FaxRk(trave.legno,flangia.s,0);
			
			// The resistance and the axial withdrawal are computed for connettore2, whose FvRk and
			// FaxkRk give the timber-side values used below.
			calcolo_Rd_UB_acciaio_legno(ref trave, DistTrasv, 0, ref flangia, 1, ref connettore2, ref unione, 1);
			connettore2.calcola_FaxRk(trave.legno,flangia.s,0);
			connettore2.dist_a1 = ancoraggio_base.tirafondi_passo_X ;
			connettore2.dist_a2 = ancoraggio_base.tirafondi_passo_Y ;
			clForatura f = connettore2.foratura;
			f.numero_file_long = ancoraggio_base.tirafondi_numero_Y;
			f.numero_file_trasv = ancoraggio_base.tirafondi_numero_X;
			f.passo_long = ancoraggio_base.tirafondi_passo_X;
			f.passo_trasv = ancoraggio_base.tirafondi_passo_Y;
			f.copia_da_connettore(ref connettore2,0);
			// Any holes set earlier are cleared before the explicit grid of rod X count by rod Y
			// count at their pitches is defined.
			f.Fori.Clear();
			f.imposta_fori_espliciti(tirafondo.d,0,0,0,"", false, ancoraggio_base.tirafondi_numero_X, ancoraggio_base.tirafondi_numero_Y, 0, 0, ancoraggio_base.tirafondi_passo_X, ancoraggio_base.tirafondi_passo_Y);
			connettore.d = connettore2.d;

			// Effective number of rods from the hole grid; per-rod forces are divided by it.
			double nef = connettore2.nef();

			//rigidezza rotazionale connessione trave
			connettore2.km = connettore2.num_superfici * connettore2.Kser(trave.legno, 0) * connettore2.foratura.W2;

			flangia.acciaio.calcola_fu_fy();
			tirafondo.calcola_resistenza_tirafondo();
			unione.calcola_Kmod();
			double kfatt = 1;

			// The rod count is the number of anchoring points set out by
			// calcola_punti_ancoraggi_generici.
			tirafondo.numero_elementi = tirafondo.Punti_Ancoraggio.Count;
			connettore2.calcola_FaxRk(trave.legno, 0, 0);
			// These values are divided by 1000 to fill the kN columns; Faxrk and Vrk_conn are
			// characteristic, while Vrd_j and Nrd_c are the rod's design values.
			double Faxrk = connettore2.FaxkRk / 1000;
			double Vrd_j = tirafondo.fdv / 1000;
			double Nrd_c = tirafondo.fdN / 1000;
			double Vrk_conn = connettore2.FvRk / 1000;

			string p = "";
			string q = "";
			string s = "";
			// When ductility is required, a note is added that ductility counts only the
			// timber–connector mechanism.
			if (unione.duttilita_richiesta > 0)
			{
				p = "Verifica_duttilita";
				q = "Verifiche duttilità";
				s = "verifica";
				msg = "Il calcolo e la verifica di duttilità tengono conto del solo meccanismo connettore-legno, non dell'ancoraggio ";
				msg += "nel c.a. che è da considerarsi non duttile.";
				unione.xml_add_msg_marked(msg, p, q, s, true);
			}

			// The verification tables are built only when the timber has at least one load
			// combination and automatic verification is on; otherwise no status is written.
			if (trave.carichi.Count > 0 && VerificaAutomatica)
			{
				p = "Verifiche_connessioni";
				q = "\n\n Verifica unione";
				s = "verifica";
				int nNonVerif = 0;
				int row, col, ncol, nrow;
				double csic_min = 999;
				string titolo;
				XmlNode tabNode, node;

				//---------- legenda
				tabNode = unione.xStampaExtra.SelectSingleNode("tabella[@nome='tabella_verifiche_connessioni_legenda']");
				if (tabNode == null)
				{
					titolo = "VERIFICA RESISTENZA CONNESSIONI";
					node = stampa_xml_addText(titolo, ref unione.xStampaExtra, "", "H1", 0, "", "l", null);
					((XmlElement)node).SetAttribute("insertafter", "");
					tabNode = unione.XmlDoc.CreateElement("tabella");
					unione.xStampaExtra.AppendChild(tabNode);
				}
				((XmlElement)tabNode).SetAttribute("align", tab_align);
				((XmlElement)tabNode).SetAttribute("border", tab_border);
				ncol = 2;
				colsw = "60|400";
				((XmlElement)tabNode).SetAttribute("colsw", colsw);
				// 19 rows: one title row and 18 symbols, with two more for the bearing check of
				// "trapil" joints.
				nrow = 19;
				if (unione.tipo2 == "trapil")
				{
					nrow += 2;
				}
				tab = new string[nrow, ncol];
				tab[0, 0] = "verifica connessioni - legenda";
				col = 0;
				row = 1;
				tab[row++, col] = "cmb";
				tab[row++, col] = "kmod";
				tab[row++, col] = "gm";
				tab[row++, col] = "Vsd,x";
				tab[row++, col] = "Vsd,y";
				tab[row++, col] = "Nsd";
				tab[row++, col] = "Nsd,b";
				tab[row++, col] = "Vsd,b";
				tab[row++, col] = "Nrd,b";
				tab[row++, col] = "Nrd,j";
				tab[row++, col] = "Vrd,b";
				tab[row++, col] = "Vrd,j";
				tab[row++, col] = "xNV";
				if (unione.tipo2 == "trapil")
				{
					tab[row++, col] = "Nsd,c";
					tab[row++, col] = "Nrd,c";
				}
				tab[row++, col] = "c.sic";
				tab[row++, col] = "status";
				tab[row++, col] = "";
				tab[row++, col] = "Faxrk";
				tab[row++, col] = "Vrk,conn";
				col = 1;
				row = 1;
				tab[row++, col] = "numero combinazione di calcolo";
				tab[row++, col] = "fattore di modifica per la durata min. carico";
				tab[row++, col] = "coeff. parziale materiale legno per combinazione";
				msg = "taglio di progetto agente sull'asta in dir. X (sist. locale : parall. base trave)";
				if (trave.carico_distribuito == 1)
				{
					msg = "taglio di progetto distribuito agente sull'asta in dir. X (sist. locale: parall. base trave)";
				}
				tab[row++, col] = msg + ". Corrisponde alla sollecitazione di estrazione (>0)/ compressione sull'ancoraggio.";
				msg = "taglio di progetto agente sull'asta in dir. Y (sist. locale)";
				if (trave.carico_distribuito == 1)
				{
					msg = "taglio di progetto distribuito agente sull'asta in dir. Y (sist. locale)";
				}
				tab[row++, col] = msg;
				msg = "sforzo normale di progetto agente sull'asta (sist. locale)";
				if (trave.carico_distribuito == 1)
				{
					msg = "sforzo normale distribuito agente sull'asta (sist. locale)";
				}
				tab[row++, col] = msg;
				tab[row++, col] = "sforzo normale di estrazione sul singolo ancoraggio";
				tab[row++, col] = "taglio risultante di progetto agente sul singolo ancoraggio";
				tab[row++, col] = "resistenza di progetto a trazione del singolo ancoraggio (resist. estraz. lato legno)";
				tab[row++, col] = "resistenza di progetto a estrazione del singolo ancoraggio lato cls";
				tab[row++, col] = "taglio resistente di progetto del singolo ancoraggio (lato legno)";
				tab[row++, col] = "taglio resistente di progetto del singolo ancoraggio (lato ancoraggio cls)";
				tab[row++, col] = "rapporto di verifica a taglio e sf. normale (<=1 Verifica)";
				if (unione.tipo2 == "trapil")
				{
					tab[row++, col] = "carico di compressione all'appoggio";
					tab[row++, col] = "resistenza di progetto a compressione legno nella zona di appoggio";
				}
				tab[row++, col] = "coeff. di sicurezza";
				tab[row++, col] = "status di verifica";
				tab[row++, col] = "";
				tab[row++, col] = Math.Round(Faxrk, 2).ToString() + " kN resistenza caratteristica a estrazione lato legno";
				tab[row++, col] = Math.Round(Vrk_conn, 2).ToString() + " kN resistenza caratteristica a taglio connessione acciaio/legno";
				// Writes the array into the table node; the first cell is then merged across both
				// columns and set in bold.
				stampa_xml_crea_tabella(ref unione.XmlDoc, ref tabNode, nrow, ncol, "tabella_verifica_sollecitazioni_legenda", colsw, "l", tab_border, "verifica sollecitazioni - legenda", "", tab);
				node = tabNode.ChildNodes[0].ChildNodes[0];
				((XmlElement)node).SetAttribute("merge", ncol.ToString() + "|1");
				((XmlElement)node).SetAttribute("style", "bold");

				//---------- tabella verifiche
				tabNode = unione.xStampaExtra.SelectSingleNode("tabella[@nome='tabella_verifiche_connessioni']");
				if (tabNode == null)
				{
					titolo = "VERIFICA RESISTENZA CONNESSIONI";
					node = stampa_xml_addText(titolo, ref unione.xStampaExtra, "", "H1", 0, "", "l", null);
					((XmlElement)node).SetAttribute("insertafter", "");
					if (unione.stampa_num_max_verifiche > 0)
					{
						titolo = "Si riportano di seguito i risultati delle verifiche per la combinazione di calcolo più gravosa (inviluppo).\n";
						node = stampa_xml_addText(titolo, ref unione.xStampaExtra, "", "p", 0, "", "l", null);
						((XmlElement)node).SetAttribute("insertafter", "");
					}
					tabNode = unione.XmlDoc.CreateElement("tabella");
					unione.xStampaExtra.AppendChild(tabNode);
				}
				((XmlElement)tabNode).SetAttribute("align", tab_align);
				((XmlElement)tabNode).SetAttribute("border", tab_border);
				// 15 columns: 13 symbols, c.sic and status, with two bearing columns for "trapil".
				ncol = 15;
				if (unione.tipo2 == "trapil")
				{
					ncol += 2;
				}
				colsw = "";
				string colw = "35|";
				if (unione.tipo2 == "trapil")
				{
					colw = "32|";
				}
				// Every column except the last gets the same width, and the status column gets 50.
				// Example: 15 columns give fourteen "35|" and then "50|".
				for (col = 0; col < ncol - 1; col++)
				{
					colsw += colw;
				}
				colsw += "50|";
				((XmlElement)tabNode).SetAttribute("colsw", colsw);
				// Three header rows (title, symbols, units) come before one row per load
				// combination.
				nrow = trave.carichi.Count + 3;
				int nrighe_intestazione = 3;
				// -1 marks that no critical combination is chosen yet, so the first combination is
				// always taken.
				unione.num_cmb_crit = -1;
				tab = new string[nrow, ncol];
				row = 0;
				tab[0, 0] = "verifica connessioni";
				col = 0;
				row++;
				tab[row, col++] = "cmb";
				tab[row, col++] = "kmod";
				tab[row, col++] = "gm";
				tab[row, col++] = "Vsdx";
				tab[row, col++] = "Vsdy";
				tab[row, col++] = "Nsd";
				tab[row, col++] = "Nsd,b";
				tab[row, col++] = "Nrd,b";
				tab[row, col++] = "Nrd,j";
				tab[row, col++] = "Vsd,b";
				tab[row, col++] = "Vrd,b";
				tab[row, col++] = "Vrd,j";
				tab[row, col++] = "xNV";
				if (unione.tipo2 == "trapil")
				{
					tab[row, col++] = "Nsd,c";
					tab[row, col++] = "Nrd,c";
				}
				tab[row, col++] = "c.sic";
				tab[row, col++] = "status";
				string um = "";
				if (trave.carico_distribuito == 1)
				{
					um = "/m";
				}
				col = 0;
				row++;
				tab[row, col++] = "n.";
				tab[row, col++] = "";
				tab[row, col++] = "";
				tab[row, col++] = "[kN" + um + "]";
				tab[row, col++] = "[kN" + um + "]";
				tab[row, col++] = "[kN" + um + "]";
				tab[row, col++] = "[kN]";
				tab[row, col++] = "[kN]";
				tab[row, col++] = "[kN]";
				tab[row, col++] = "[kN]";
				tab[row, col++] = "[kN]";
				tab[row, col++] = "[kN]";
				tab[row, col++] = "";
				if (unione.tipo2 == "trapil")
				{
					tab[row, col++] = "[kN]";
					tab[row, col++] = "[kN]";
				}
				tab[row, col++] = "";
				tab[row, col++] = "verif.";
				// The hole grid is reset to one longitudinal file of rod Y count before nef is
				// computed again for the per-rod division.
				connettore2.foratura.numero_file_long = 1;
				connettore2.foratura.numero_file_trasv = ancoraggio_base.tirafondi_numero_Y;
				connettore2.foratura.imposta_fori_espliciti(tirafondo.d, 0, 0, 0, "", false, 1, ancoraggio_base.tirafondi_numero_Y, ancoraggio_base.tirafondi_passo_X, ancoraggio_base.tirafondi_numero_Y, ancoraggio_base.tirafondi_passo_X, ancoraggio_base.tirafondi_passo_Y);
				nef = connettore2.nef();
				// Bearing resistance perpendicular to the grain over the contact area, in kN
				// before kfatt is applied per combination.
				double Rc_appoggio = trave.legno.fc90k * area_contatto / 1000;
				double Nrd_c_appoggio = 0;
				double Nsd_c = 0;
				double csic = 999;
				double csic_cmb = 999;
				csic_min = 999;
				// For "trapil" joints whose distributed-load option is hidden, loads are always
				// treated as concentrated.
				if (unione.tipo2 == "trapil" && trave.carico_distribuito_opt_show == 0)
				{
					trave.carico_distribuito = 0;
				}
				foreach (clCarico car in trave.carichi)
				{
					car.classe_servizio = unione.classe_servizio;
					// Each combination is mapped through the option selection to the load actually
					// checked, with the joint's service class; kmod, γM and the combined factor
					// kfatt come from it.
					clCarico carico = clFunctionsGen.carico_get_da_opt(car, trave.Carichi_opt_verifica_carichi);
					carico.distribuito = true;
					carico.classe_servizio = unione.classe_servizio;
					double kmod = carico.Kmod(unione.Norma);
					double gm = carico.gammaMu(unione.Norma, trave.legno.classe, trave.legno.colonna_DM2018, unione.gM_sism_2018, 1);
					kfatt = clFunctionsGen.cw(kmod, gm, unione.beta_cicl_sism, carico.combinazione_tipo, unione.duttilita_richiesta, unione.FC);
					csic = 999;
					csic_cmb = 999;
					Nrd_c_appoggio = Rc_appoggio * kfatt;
					// fatt_distr is chosen before carico.distribuito is overwritten by the
					// timber's own flag. For a distributed load it is the X pitch in metres,
					// turning a per-metre force into the force on one rod strip. Example: a pitch
					// of 250 gives 0.25.
					double fatt_distr = 1;
					if (unione.tipo2 == "trapil" && trave.carico_distribuito == 0)
					{
						carico.distribuito = false;
					}
					if (carico.distribuito)
					{
						fatt_distr = ancoraggio_base.tirafondi_passo_X / 1000;
					}
					if (trave.carico_distribuito == 1)
					{
						carico.distribuito = true;
					}
					if (trave.carico_distribuito == 0)
					{
						carico.distribuito = false;
					}
					double Fx = carico.Fx * fatt_distr;
					double Fy = carico.Fy * fatt_distr;
					double Fz = carico.Fz * fatt_distr;
					// The defaults are replaced for posizione 0 and 1; any other value keeps shear
					// from Fy and Fz and tension from a positive Fx.
					double Vsd = Math.Sqrt(Fz * Fz + Fy * Fy);
					double Nsd = Math.Max(Fx, 0);
					// On top, shear comes from Fx and Fz, a negative Fy pulls the rods, and a
					// positive Fy presses on the bearing. Example: Fy = -8 gives Nsd = 8 and Nsd_c
					// = 0.
					if (posizione == 1)
					{
						Vsd = Math.Sqrt(Fx * Fx + Fz * Fz);
						Nsd = Math.Max(-Fy, 0);
						Nsd_c = Math.Max(Fy, 0);
					}
					if (posizione == 0)
					{
						// Beside the element, shear comes from Fy and Fz and Fx counts as rod
						// tension whatever its sign.
						Vsd = Math.Sqrt(Fy * Fy + Fz * Fz);
						Nsd = Math.Abs(Fx);
					}
					// Concentrated forces are shared among the rods in the X row; a distributed
					// force is already per strip, so it goes to one rod.
					int n_conn = ancoraggio_base.tirafondi_numero_X;
					if (carico.distribuito)
					{
						n_conn = 1;
					}
					// Per-rod forces. Example: Vsd = 12 kN, 3 rods and nef = 2 give Vsd_b = 2 kN.
					double Vsd_b = Vsd / (n_conn * nef);
					double Nsd_b = Nsd / (n_conn * nef);
					double Nrd_j = tirafondo.Frtd / 1000;
					// For seismic combinations (combinazione_tipo 2), the concrete-side pull-out
					// is the smaller of the reduced bond resistance and FdN/1000.
					if (carico.combinazione_tipo == 2)
					{
						Nrd_j = Math.Min(tirafondo.FtRd_ader * unione.rid_cls_sisma, tirafondo.FdN / 1000);
					}
					// Timber-side values are scaled by kfatt, and the governing resistance is the
					// smaller of the timber side and the anchor side.
					double Nrd_b = Faxrk * kfatt;
					double Nrd = Math.Min(Nrd_j, Nrd_b);
					double Vrd_b = Vrk_conn * kfatt;
					double Vrd = Math.Min(Vrd_j, Vrd_b);
					string msgCmb = "";
					string msgNonVerif = "";
					nonVerifica = false;
					if (Vsd_b > Vrd)
					{
						nonVerifica = true;
					}
					if (Nsd_b > Nrd)
					{
						nonVerifica = true;
					}
					// N–V interaction with shear divided by 1.4·Vrd, or plain V/Vrd without
					// tension. Example: 3/6 + 2/(1.4 × 5) = 0.5 + 0.29 = 0.79, which passes.
					double xNV = Nsd_b / Nrd + Vsd_b / (1.4 * Vrd);
					if (Nsd_b == 0)
					{
						xNV = Vsd_b / (1 * Vrd);
					}
					if (xNV > 1)
					{
						nonVerifica = true;
					}
					// Safety factor is the smallest resistance/force ratio, limited by 1/xNV; a
					// zero force gives an infinite double ratio, so the other ratio governs.
					csic = Math.Min(Nrd / Nsd_b, Vrd / Vsd_b);
					if (xNV > 0)
					{
						csic = Math.Min(csic, 1 / xNV);
					}
					if (unione.tipo2 == "trapil")
					{
						if (Nsd_c > Nrd_c_appoggio)
						{
							nonVerifica = true;
						}
						// For "trapil" joints the bearing ratio of the contact area also limits
						// the factor.
						csic = Math.Min(Nrd_c_appoggio / Nsd_c, csic);
					}
					// csic_cmb is reset for each combination and capped at 999 for printing.
					csic_cmb = Math.Min(Math.Min(csic_cmb, csic), 999);
					if (nonVerifica)
					{
						msgCmb = "comb. n. " + carico.numero.ToString() + " : NON VERIFICA";
						// The cause is named by comparing the two sides: the side with the smaller
						// resistance is the one reported as failing.
						if (Vsd_b > Vrd)
						{
							msgCmb = msgCmb + "\n          - taglio eccessivo sul singolo connettore: Vsd = " + Math.Round(Vsd_b, 2).ToString() + " kN > Vrd = " + Math.Round(Vrd, 2).ToString() + " kN";
							if (Vrd_b < Vrd_j)
							{
								msgCmb += " (crisi lato legno)";
							}
							if (Vrd_b > Vrd_j)
							{
								msgCmb += " (crisi taglio ancoraggio lato cls)";
							}
						}
						if (Nsd_b > Nrd)
						{
							msgCmb = msgCmb + "\n          - N eccessiva sul singolo connettore: " + Math.Round(Nsd_b, 2).ToString() + " > " + Math.Round(Nrd, 2).ToString() + " kN";
							if (Nrd_b < Nrd_c)
							{
								msgCmb += " (crisi estrazione lato legno)";
							}
							if (Nrd_b > Nrd_c)
							{
								msgCmb += " (crisi per estrazione ancoraggio lato cls)";
							}
						}
						if (xNV > 1 && Nsd != 0)
						{
							msgCmb = msgCmb + "\n          - azione combinata N-V massima eccessiva sul singolo connettore cNV: " + Math.Round(xNV, 2).ToString() + " > 1";
						}
						if (unione.tipo2 == "trapil" && Nsd_c > Nrd_c_appoggio)
						{
							msgCmb = msgCmb + "\n          - compressione eccessiva nella zona di appoggio: Nsd,c = " + Math.Round(Nsd_c, 2).ToString() + " > Nrd,c = " + Math.Round(Nrd_c_appoggio, 2).ToString() + " kN";
						}
						msgNonVerif += msgCmb;
					}
					row++;
					col = 0;
					tab[row, col++] = carico.numero.ToString();
					tab[row, col++] = kmod.ToString();
					tab[row, col++] = gm.ToString();
					// The row prints the combination's own Fx, Fy and Fz, not the values scaled by
					// fatt_distr.
					tab[row, col++] = Math.Round(carico.Fx, 2).ToString();
					tab[row, col++] = Math.Round(carico.Fy, 2).ToString();
					tab[row, col++] = Math.Round(carico.Fz, 2).ToString();
					tab[row, col++] = Math.Round(Nsd_b, 2).ToString();
					tab[row, col++] = Math.Round(Nrd_b, 2).ToString();
					tab[row, col++] = Math.Round(Nrd_j, 2).ToString();
					tab[row, col++] = Math.Round(Vsd_b, 2).ToString();
					tab[row, col++] = Math.Round(Vrd_b, 2).ToString();
					tab[row, col++] = Math.Round(Vrd_j, 2).ToString();
					tab[row, col++] = Math.Round(xNV, 2).ToString();
					if (unione.tipo2 == "trapil")
					{
						tab[row, col++] = Math.Round(Nsd_c, 2).ToString();
						tab[row, col++] = Math.Round(Nrd_c_appoggio, 2).ToString();
					}
					tab[row, col++] = Math.Round(csic_cmb, 2).ToString();
					msg = "OK";
					if (nonVerifica)
					{
						msg = "No VERIF";
					}
					tab[row, col++] = msg;
					// nNonVerif counts failed combinations; each failure text goes to the joint
					// messages in the connections section.
					if (msgNonVerif.Length > 0)
					{
						nNonVerif++;
						unione.xml_add_msg(msgNonVerif, p, q, s);
					}
					// Keeps the combination with the lowest factor as the critical one for the
					// summary.
					if (csic_cmb < csic_min || unione.num_cmb_crit == -1)
					{
						csic_min = csic_cmb;
						unione.num_cmb_crit = carico.numero;
					}
					if (carico.combinazione_tipo == 2)
					{
						// The seismic factor starts negative and takes the lowest non-negative
						// value among seismic combinations.
						if (unione.status_verifica_csic_sism < 0 || (unione.status_verifica_csic_sism > csic_cmb && csic_cmb >= 0))
						{
							unione.status_verifica_csic_sism = csic_cmb;
						}
					}
				}
				// Overall status is 1 when the lowest factor is at least 1 and 0 otherwise.
				unione.status_verifica_csic = csic_min;
				unione.status_verifica_str = 1;
				if (unione.status_verifica_csic < 1)
				{
					unione.status_verifica_str = 0;
				}
				if (unione.stampa_num_max_verifiche > 0)
				{
					// With a print limit set, the table is reduced around the critical
					// combination, keeping the three header rows.
					tab = clFunctionsGen.ArrData_Tabulato_sintesi(tab, nrighe_intestazione, 1, unione.num_cmb_crit, 0);
				}
				stampa_xml_crea_tabella(ref unione.XmlDoc, ref tabNode, tab.GetLength(0), ncol, "tabella_verifica_sollecitazioni", colsw, "c", tab_border, "verifica sollecitazioni", "", tab);
				node = tabNode.ChildNodes[0].ChildNodes[0];
				((XmlElement)node).SetAttribute("merge", ncol.ToString() + "|1");
				((XmlElement)node).SetAttribute("style", "bold");
				// The bold title cell also shows the lowest safety factor, rounded to two
				// decimals.
				node.InnerText = node.InnerText + "  : c.sic.min = " + Math.Round(csic_min, 2);
				// A single success message is added only if no combination failed.
				if (nNonVerif == 0)
				{
					msg = " verifica connessione a taglio e trazione : VERIFICA";
					unione.xml_add_msg(msg, p, q, s);
				}
			}

			//---------------------------------------------------------------------+
			// STAMPA GRAFICA
			//---------------------------------------------------------------------+
			string blkname2D = "";
			double DimTesto = Progetto.settings.dxf_text_H2_main;
			double DimTesto1 = 1.5 * DimTesto;
			vdRect rect;
			vdPolyline pline;
			vdLine tmpline;
			vdInsert ins;
			vdText txt;
			vdCircle circle;
			vdDimension dim;
			double dim_long_0, dim_trasv_0, dist, rot = 0;
			double[] bbox;

			// Clears VD1 and creates empty blocks at P0; blkxz receives the elevation along the
			// timber, blkyz the cross-section and blktabcomp the anchor table.
			this.clear_VD1();
			VD1.ActiveDocument.Blocks.Add("blktemp", P0);
			vdBlock blkxy = VD1.ActiveDocument.Blocks.Add("blk_Vxy", P0);
			vdBlock blkxz = VD1.ActiveDocument.Blocks.Add("blk_Vxz", P0);
			vdBlock blkyz = VD1.ActiveDocument.Blocks.Add("blk_Vyz", P0);
			vdBlock blktabcomp = VD1.ActiveDocument.Blocks.Add("blk_tabcomp", P0);
			bbox = (double[])blkxy.GetBoundingBox();

			//------BLOCCO XY
			dim_long_0 = trave2.L;
			dim_trasv_0 = trave2.h;
			Pa = new double[] { trave2.Pins[1], trave2.Pins[2] - trave2.h / 2 };
			// An upright element is drawn with width h and height L, starting at its lower face.
			if (tipo_CA == 0)
			{
				Pa = new double[] { trave2.Pins[1] - trave2.h / 2, trave2.Pins[2] };
				dim_long_0 = trave2.h;
				dim_trasv_0 = trave2.L;
			}
			if (!IsCurvo)
			{
				rect = blkxz.AddRect(Pa, dim_long_0, dim_trasv_0);
				rect.LayerName = trave2.layername;
			}
			else
			{
				// Inclined case: the element outline is closed with a sloped top,
				// ±0.5·h·tan(angle) from its length on each side.
				pline = blkxz.AddPolyLine(Pa);
				Pi = new double[] { Pa[0] + trave2.h, Pa[1] };
				pline.AppendVertex(Pi);
				Pi = new double[] { Pi[0], Pa[1] + trave2.L + 0.5 * trave2.h * Math.Tan(cos_dz) };
				pline.AppendVertex(Pi);
				Pi = new double[] { Pa[0], Pa[1] + trave2.L - 0.5 * trave2.h * Math.Tan(cos_dz) };
				pline.AppendVertex(Pi);
				pline.AppendVertex(Pa);
				pline.LayerName = trave2.layername;
				pline.Flag = VdConstPlineFlag.vdPolyClosed;
			}
			// The timber elevation is drawn with its length along negative block X; in the
			// inclined case its corner is found by polar steps back along the slope and down half
			// the height, and the rectangle is then rotated.
			Pb = new double[] { -trave.Pin[1], trave.Pin[2] - trave.h / 2 };
			if (IsCurvo)
			{
				Pb = new double[] { trave.Pin[1], trave.Pin[2] };
				Pb = clFunctionsGen.geomPolar(Pb, cos_dz + PI, trave.L);
				Pb = clFunctionsGen.geomPolar(Pb, cos_dz - PI / 2, trave.h / 2);
			}
			rect = blkxz.AddRect(Pb, trave.L, trave.h);
			rect.LayerName = trave.layername;
			if (IsCurvo)
			{
				rect.Rotate(Pb, cos_dz);
			}
			// Line of the chamfered top edge, at h less the full chamfer drop; it is dashed only
			// for a positive chamfer angle.
			dist = trave.h - Math.Abs(Math.Tan(smussatura_sup * PI / 180)) * trave.b;
			Pc = new double[] { Pb[0], Pb[1] + dist };
			Pd = new double[] { Pb[0] + trave.L, Pc[1] };
			if (IsCurvo)
			{
				Pc = clFunctionsGen.geomPolar(Pb, cos_dz + PI / 2, dist);
				Pd = clFunctionsGen.geomPolar(Pc, cos_dz, trave.L);
			}
			tmpline = blkxz.AddLine(Pc, Pd);
			tmpline.LayerName = trave.layername;
			if (smussatura_sup > 0)
			{
				tmpline.PenStyle = VdConstPen.vdPenEqual10;
				tmpline.LineTypeScale = 40;
			}

			//Tirafondi
			vdBlock blkAnc = disegna_tirafondo_blk2D(tirafondo, ref VD1, false);
			Pi[0] = 0;
			Pi[1] = 0;
			if (tirafondo.rondella.esiste == 1)
			{
				Pi[0] = -tirafondo.rondella.dext / 2;
				rect = blkAnc.AddRect(Pi, tirafondo.rondella.dext, tirafondo.rosetta.H);
			}

			DistTrasv = (ancoraggio_base.tirafondi_numero_X - 1) * ancoraggio_base.tirafondi_passo_X;
			// Start of the rod row: centred on the timber length and at the anchoring height below
			// the chamfered top; the plate height then replaces that Y.
			Pc = new double[] { Pb[0] + trave.L / 2 - DistTrasv / 2, Pb[1] + trave.h - 0.5 * Math.Abs(Math.Tan(smussatura_sup * PI / 180)) * trave.b - ancoraggio_prof };
			if (tipo_CA > 0 && trave.Pin[1] > trave2.Pins[1] + trave2.L)
			{
				Pc[0] = -piastra.Pins[1] - (connettore.foratura.numero_file_trasv - 1) * connettore.dist_a1 / 2;
			}
			Pc[1] = piastra.Pins[2];
			if (posizione == 0)
			{
				Pc = new double[] { Pb[0] + trave.L / 2 - DistTrasv / 2, piastra.Pins[2] + tirafondo.Pins[1] };
			}
			// Timber beside the element is seen from above in this view, so the top-view rod block
			// is used.
			blkname2D = tirafondo.blk2Dname;
			if (posizione == 0)
			{
				blkname2D = tirafondo.blk2Dname_top;
			}

			if (posizione == 1)
			{
				double[] Pvert1 = new double[2];
				double[] Pvert2 = new double[2];
				if (IsCurvo)
				{
					Pvert1 = new double[] { trave.Pin[1], trave.Pin[2] };
					Pvert1 = clFunctionsGen.geomPolar(Pvert1, cos_dz + PI / 2, trave.h / 2);
					Pvert2 = clFunctionsGen.geomPolar(Pvert1, cos_dz + PI, trave.L);
				}
				for (i = 0; i < ancoraggio_base.tirafondi_numero_X; i++)
				{
					Pi[0] = Pc[0] + i * ancoraggio_base.tirafondi_passo_X;
					Pi[1] = Pc[1];
					if (unione.tipo2 == "trapil")
					{
						// For "trapil" joints the rod row is centred on the concrete element and
						// shifted by ancoraggio_dlong; a horizontal element (tipo_CA 1) also adds
						// half its length.
						Pi[0] = trave2.Pins[1] - dim_trasv / 2 - ancoraggio_dlong + i * ancoraggio_base.tirafondi_passo_X;
						if (tipo_CA == 1)
						{
							Pi[0] = trave2.Pins[1] + trave2.L / 2 - dim_trasv / 2 - ancoraggio_dlong + i * ancoraggio_base.tirafondi_passo_X;
						}
					}
					ins = blkxz.InsertBlock(Pi, blkname2D, 1.0, 1.0, 0);
					ins.Invalidate();
					//dado
					if (tirafondo.rondella.esiste == 1)
					{
						// The nut sits on the washer, so it is raised by the washer thickness.
						Pi[1] = Pi[1] + tirafondo.rondella.H;
					}
					ins = blkxz.InsertBlock(Pi, libblk_dado_std_d1_name, tirafondo.d, tirafondo.d, 0.0);
					ins.Invalidate();
					//quote orizz
					if (i > 0)
					{
						// From the second rod on, the pitch to the previous rod is dimensioned
						// above the timber, clear of the chamfer and recess.
						dist = 0.5 * DimDist + 0.5 * Math.Abs(Math.Tan(smussatura_sup * PI / 180)) * trave.b + ancoraggio_prof;
						P1 = new double[] { Pi[0] - ancoraggio_base.tirafondi_passo_X, Pi[1] };
						P2 = new double[] { Pi[0], P1[1] + dist };
						dim = blkxz.AddDimAligned(Pi, P1, P2);
						dim.StyleName = DimStyle2.StyleName;
						dim.LayerName = Layer_quote;
					}
					//rosetta/rondella
					if (tirafondo.rondella.esiste == 1)
					{
						Pi[0] = Pi[0] - tirafondo.rondella.dext / 2;
						Pi[1] = Pi[1] - tirafondo.rondella.H;
						rect = blkxz.AddRect(Pi, tirafondo.rondella.dext, tirafondo.rondella.H);
						rect.LayerName = tirafondo.layername;
					}
					// The recess is outlined 0.5 to the left and 1 past the washer on the right,
					// down to the anchoring depth; in the inclined case its sides stop where they
					// meet the sloped top face, or keep the plain depth if there is no crossing.
					if (ancoraggio_prof > 0)
					{
						P1 = new double[] { Pi[0] - 0.5, Pi[1] };
						P2 = new double[] { Pi[0] + tirafondo.rondella.dext + 1, Pi[1] };
						P3 = new double[] { P1[0], P1[1] + ancoraggio_prof };
						P4 = new double[] { P2[0], P2[1] + ancoraggio_prof };
						if (IsCurvo)
						{
							P3 = clFunctionsGen.geomInters(0, Pvert1, Pvert2, P1, P3);
							if (P3 == null)
							{
								P3 = new double[] { P1[0], P1[1] + ancoraggio_prof };
							}
							P4 = clFunctionsGen.geomInters(0, Pvert1, Pvert2, P2, P4);
							if (P4 == null)
							{
								P4 = new double[] { P2[0], P2[1] + ancoraggio_prof };
							}
						}
						pline = blkxz.AddPolyLine(P3);
						pline.AppendVertex(P3);
						pline.AppendVertex(P1);
						pline.AppendVertex(P2);
						pline.AppendVertex(P4);
						pline.LayerName = trave.layername;
						pline.LayerName = trave.layername;
						tmpline = blkxz.AddLine(P3, P4);
						tmpline.LayerName = trave.layername;
					}
				}
			}
			if (posizione==0)
			{
				// Timber beside the element: the rods are drawn as a plan grid, with a washer
				// circle and a recess circle of radius max(d, dext/2) + 1.
				for (i = 0; i < ancoraggio_base.tirafondi_numero_X; i++)
				{
					Pi[0] = Pc[0] + i * ancoraggio_base.tirafondi_passo_X;
					Pi[1] = Pc[1];
					for (j = 0; j < ancoraggio_base.tirafondi_numero_Y; j++)
					{
						P1 = new double[] { Pi[0], Pi[1] + j * ancoraggio_base.tirafondi_passo_Y };
						ins = blkxz.InsertBlock(P1, blkname2D, 1.0, 1.0, 0);
						ins.Invalidate();
						if (tirafondo.rondella.esiste == 1)
						{
							circle = blkxz.AddCircle(P1, tirafondo.rondella.dext / 2);
							circle.LayerName = tirafondo.layername;
						}
						if (ancoraggio_prof > 0)
						{
							double r = Math.Max(tirafondo.d, tirafondo.rondella.dext / 2);
							r = r + 1;
							circle = blkxz.AddCircle(P1, r);
							circle.LayerName = trave.layername;
						}
					}
					if (i > 0)
					{
						// When the timber top lies below the top of a horizontal element (y < 0),
						// the dimension line is moved up by that difference so it clears the
						// concrete.
						dist = 0.5 * DimDist + 0.5 * trave.h;
						if (posizione == 0 && tipo_CA > 0)
						{
							double y = trave.h / 2 + trave.Pin[2] - trave2.h / 2 - trave2.Pins[2];
							if (y < 0)
							{
								dist = dist - y;
							}
						}
						P2 = new double[] { P1[0] - ancoraggio_base.tirafondi_passo_X, P1[1] };
						P3 = new double[] { P2[0], P2[1] + dist };
						dim = blkxz.AddDimAligned(P1, P2, P3);
						dim.StyleName = DimStyle2.StyleName;
						dim.LayerName = Layer_quote;
					}
				}
			}

			//---------------------------------------------------------------

			dim_long_0 = trave2.b;
			dim_trasv_0 = trave2.h;
			Pa = new double[] { trave2.Pins[0] - trave2.b / 2, trave2.Pins[2] - trave2.h / 2 };
			// The section of an upright element shows its width against its length, starting at
			// its lower end.
			if (tipo_CA == 0)
			{
				Pa = new double[] { trave2.Pins[0] - trave2.b / 2, trave2.Pins[2] };
				dim_long_0 = trave2.b;
				dim_trasv_0 = trave2.L;
			}

			rect = blkyz.AddRect(Pa, dim_long_0, dim_trasv_0);
			rect.LayerName = trave2.layername;

			Pb = new double[] { trave.Pin[0], trave.Pin[2] };
			// The section polygon from VertexList_sez is moved from P0 to the timber axis; in the
			// inclined case its heights are divided by the cosine and it is placed on top of the
			// element outline.
			pline = blkyz.AddPolyLine(trave.VertexList_sez);
			pline.LayerName = trave.layername;
			pline.Flag = VdConstPlineFlag.vdPolyClosed;
			if (IsCurvo)
			{
				for (i = 0; i < 5; i++)
				{
					Pi = (double[])pline.GetVertexAt((short)i);
					Pi[1] = Pi[1] / cos_dz_cos;
					pline.SetVertexAt((short)i, Pi);
				}
				Pi = (double[])pline.GetVertexAt((short)0);
				Pb[1] = Pa[1] + rect.Height + 0.5 * trave.h / cos_dz_cos;
			}
			pline.Move(P0, Pb);
			
			double[] Pt = new double[2];
			// First rod in the section: beside the element it is the side face plus the anchoring
			// depth; on top it is the plate position.
			Pt[0] = Pb[0] - trave.b / 2 + ancoraggio_prof;
			Pt[1] = trave.Pin[2] + tirafondo.Pins[1];
			if (posizione == 1)
			{
				Pt[0] = piastra.Pins[0] + tirafondo.Pins[1];
				Pt[1] = piastra.Pins[2] + 0 * tirafondo.Pins[2];
			}
			blkname2D = tirafondo.blk2Dname;
			// Rods across the section are horizontal (rotated π/2) beside the element and vertical
			// on top, spaced at the Y pitch.
			for (i = 0; i < ancoraggio_base.tirafondi_numero_Y; i++)
			{
				if (posizione == 0)
				{
					Pi[0] = Pt[0];
					Pi[1] = Pt[1] + i * ancoraggio_base.tirafondi_passo_Y;
					rot = PI / 2;
				}
				if (posizione == 1)
				{
					Pi[0] = Pt[0] + i * ancoraggio_base.tirafondi_passo_Y;
					Pi[1] = Pt[1];
					rot = 0;
				}
				ins = blkyz.InsertBlock(P0, blkname2D, 1.0, 1.0, rot);
				ins.Move(P0, Pi);
				ins.Invalidate();
				//dado
				P2 = new double[] { Pi[0], Pi[1] };
				if (posizione == 0)
				{
					P2[0] = Pi[0] - tirafondo.rondella.H * tirafondo.rondella.esiste;
				}
				if (posizione == 1)
				{
					P2[1] = Pi[1] + tirafondo.rondella.H * tirafondo.rondella.esiste;
				}
				ins = blkyz.InsertBlock(P0, libblk_dado_std_d1_name, tirafondo.d, tirafondo.d, rot);
				ins.Move(P0, P2);
				ins.Invalidate();
				//quote verticali

				if (i > -1)
				{
					//quote tra i tirafondi
					dist = 0.6 * DimDist + ancoraggio_prof;
					// Each rod is dimensioned to the previous one, and the first to the timber
					// edge; after the last rod a second dimension runs to the opposite edge.
					if (posizione == 0)
					{
						P1 = new double[] { Pi[0], Pi[1] - ancoraggio_base.tirafondi_passo_Y };
						if (i == 0)
						{
							P1[1] = trave.Pin[2] - 0.5 * trave.h;
						}
						P2 = new double[] { Pi[0] - dist, Pi[1] };
					}
					if (posizione == 1)
					{
						P1 = new double[] { Pi[0] - ancoraggio_base.tirafondi_passo_Y, Pi[1] };
						if (i == 0)
						{
							P1[0] = trave.Pin[0] - 0.5 * trave.b;
						}
						P2 = new double[] { Pi[0], Pi[1] + dist };
					}
					dim = blkyz.AddDimAligned(Pi, P1, P2);
					dim.StyleName = DimStyle2.StyleName;
					dim.LayerName = Layer_quote;
					if (i == ancoraggio_base.tirafondi_numero_Y - 1)
					{
						//quote filo travi
						if (posizione == 0)
						{
							P1 = new double[] { Pi[0], trave.Pin[2] + 0.5 * trave.h };
							P2 = new double[] { Pi[0] - dist, Pi[1] };
						}
						if (posizione == 1)
						{
							P1[0] = trave.Pin[0] + 0.5 * trave.b;
							P2 = new double[] { Pi[0], Pi[1] + dist };
						}
						dim = blkyz.AddDimAligned(Pi, P1, P2);
						dim.StyleName = DimStyle2.StyleName;
						dim.LayerName = Layer_quote;
					}
				}
				//rosetta/rondella
				if (tirafondo.rondella.esiste == 1)
				{
					// The washer rectangle lies across the rod axis: thickness along X beside the
					// element and along Y on top.
					if (posizione == 0)
					{
						P2[0] = Pi[0] - tirafondo.rondella.H;
						P2[1] = Pi[1] - tirafondo.rondella.dext / 2;
						dim_long_0 = tirafondo.rondella.H;
						dim_trasv_0 = tirafondo.rondella.dext;
					}
					if (posizione == 1)
					{
						P2[0] = Pi[0] - tirafondo.rondella.dext / 2;
						P2[1] = Pi[1];
						dim_trasv_0 = tirafondo.rondella.H;
						dim_long_0 = tirafondo.rondella.dext;
					}
					rect = blkyz.AddRect(P2, dim_long_0, dim_trasv_0);
					rect.LayerName = tirafondo.layername;
				}

				if (ancoraggio_prof > 0)
				{
					// Half-width of the recess is the larger of the rod diameter and the washer
					// radius.
					double dy_w = Math.Max(tirafondo.d, 0.5*tirafondo.rondella.dext*tirafondo.rondella.esiste);

					if (posizione == 0)
					{
						// Beside the element, the recess is clipped where it meets the chamfered
						// top edge, from section vertices 3 and 2; the first rod also gets a depth
						// dimension.
						Pa = new double[] { trave.VertexList_sez[3, 0] + trave.Pin[0], trave.VertexList_sez[3, 1] + trave.Pin[2] };
						Pb = new double[] { trave.VertexList_sez[2, 0] + trave.Pin[0], trave.VertexList_sez[2, 1] + trave.Pin[2] };
						P1 = new double[] { Pi[0], Pi[1] - dy_w - 0.5 };
						P2 = new double[] { Pi[0], Pi[1] + dy_w + 0.5 };
						P3 = new double[] { P1[0] - ancoraggio_prof, P1[1] };
						P4 = new double[] { P2[0] - ancoraggio_prof, P2[1] };
						Pc = clFunctionsGen.geomInters(0, Pa, Pb, P1, P2);
						if (Pc[1] < P2[1])
						{
							P2[1] = Pc[1];
							P4[0] = P2[0];
							P4[1] = P2[1];
						}
						Pc = clFunctionsGen.geomInters(0, Pa, Pb, P4, P2);
						if (Pc != null && Pc[0] > P4[0])
						{
							P4[0] = Pc[0];
						}
						if (i == 0)
						{
							Pb = new double[] { P3[0], P3[1] - 0.4 * DimDist - dy_w - connettore.dist_a4 };
							dim = blkyz.AddDimAligned(P1, P3, Pb);
							dim.StyleName = DimStyle2.StyleName;
							dim.LayerName = Layer_quote;
						}
					}
					if (posizione == 1 && !IsCurvo)
					{
						P1 = new double[] { Pi[0] - dy_w - 0.5, Pi[1] };
						// On top, the recess edges are clamped to the timber width and their depth
						// is cut by the chamfered top edge when the lines cross.
						if (P1[0] < trave.Pin[0] - trave.b / 2)
						{
							P1[0] = trave.Pin[0] - trave.b / 2;
						}
						P2 = new double[] { Pi[0] + dy_w + 0.5, Pi[1] };
						if (P2[0] > trave.Pin[0] + trave.b / 2)
						{
							P2[0] = trave.Pin[0] + trave.b / 2;
						}
						P3 = new double[] { P1[0], P1[1] + ancoraggio_prof };
						P4 = new double[] { P2[0], P2[1] + ancoraggio_prof };
						Pa = new double[] { trave.VertexList_sez[3, 0] + trave.Pin[0], trave.VertexList_sez[3, 1] + trave.Pin[2] };
						Pb = new double[] { trave.VertexList_sez[2, 0] + trave.Pin[0], trave.VertexList_sez[2, 1] + trave.Pin[2] };
						Pc = clFunctionsGen.geomInters(0, Pa, Pb, P1, P3);
						Pd = clFunctionsGen.geomInters(0, Pa, Pb, P2, P4);
						if (Pc != null)
						{
							P3[1] = Pc[1];
						}
						if (Pd != null)
						{
							P4[1] = Pd[1];
						}
						Pc = new double[] { Pi[0], Pi[1] + ancoraggio_prof };
						Pd = clFunctionsGen.geomInters(0, Pa, Pb, Pi, Pc);
						if (Pd != null)
						{
							Pc[1] = Pd[1];
						}
						// With a single rod row the depth dimension is offset by the edge
						// distance; otherwise a fixed text-based offset is used.
						if (ancoraggio_base.tirafondi_numero_Y == 1)
						{
							dist = 0.4 * DimDist + dy_w + connettore.dist_a4;
						}
						else
						{
							dist = dy_w + 0.5 * DimStyle2.TextHeight + 10;
						}
						Pb = new double[] { Pc[0] + dist, Pc[1] };
						dim = blkyz.AddDimAligned(Pi, Pc, Pb);
						dim.StyleName = DimStyle2.StyleName;
						dim.LayerName = Layer_quote;
					}
					if (posizione == 1)
					{
						if (IsCurvo)
						{
							P1 = new double[] { Pi[0] - dy_w - 0.5, Pi[1] };
							if (P1[0] < trave.Pin[0] - trave.b / 2)
							{
								P1[0] = trave.Pin[0] - trave.b / 2;
							}
							P2 = new double[] { Pi[0] + dy_w + 0.5, Pi[1] };
							if (P2[0] > trave.Pin[0] + trave.b / 2)
							{
								P2[0] = trave.Pin[0] + trave.b / 2;
							}
							P3 = new double[] { P1[0], P1[1] + ancoraggio_prof };
							P4 = new double[] { P2[0], P2[1] + ancoraggio_prof };
							// Inclined case: the top-edge points are shifted up by h/2 and divided
							// by the cosine, to match the scaled section polygon.
							Pa = new double[] { trave.VertexList_sez[3, 0] + trave.Pin[0], (trave.VertexList_sez[3, 1] + trave.h / 2) / cos_dz_cos };
							Pb = new double[] { trave.VertexList_sez[2, 0] + trave.Pin[0], (trave.VertexList_sez[2, 1] + trave.h / 2) / cos_dz_cos };
							Pc = clFunctionsGen.geomInters(0, Pa, Pb, P1, P3);
							Pd = clFunctionsGen.geomInters(0, Pa, Pb, P2, P4);
							if (Pc != null)
							{
								P3[1] = Pc[1];
							}
							if (Pd != null)
							{
								P4[1] = Pd[1];
							}
							Pc = new double[] { Pi[0], Pi[1] + ancoraggio_prof };
							Pd = clFunctionsGen.geomInters(0, Pa, Pb, Pi, Pc);
							if (Pd != null)
							{
								Pc[1] = Pd[1];
							}
							if (ancoraggio_base.tirafondi_numero_Y == 1)
							{
								dist = 0.4 * DimDist + dy_w + connettore.dist_a4;
							}
							else
							{
								dist = dy_w + 0.5 * DimStyle2.TextHeight + 10;
							}
							Pb = new double[] { Pc[0] + dist, Pc[1] };
							dim = blkyz.AddDimAligned(Pi, Pc, Pb);
							dim.StyleName = DimStyle2.StyleName;
							dim.LayerName = Layer_quote;
						}
					}

					pline = blkyz.AddPolyLine(P3);
					pline.AppendVertex(P3);
					pline.AppendVertex(P1);
					pline.AppendVertex(P2);
					pline.AppendVertex(P4);
					pline.LayerName = trave.layername;
					pline.LayerName = trave.layername;
				}
				//quota lunghezza di ancoraggio
				if (ancoraggio_prof > 0)
				{
					// Dimension of the rod length inside the concrete, L less projection less
					// timber thickness, drawn from the timber face outward.
					if (posizione == 0)
					{
						Pa = new double[] { trave.b / 2 + trave.Pin[0], trave.Pin[2] };
						Pb = new double[] { Pa[0] + tirafondo.L - tirafondo.Lsvett - sporgenza, Pa[1] };
						Pc = new double[] { Pb[0], Pb[1] + 0.4 * DimDist };
					}
					if (posizione == 1)
					{
						Pa = new double[] { trave.Pin[0], trave.Pin[2] - trave.h / 2 };
						Pb = new double[] { Pa[0], Pa[1] - (tirafondo.L - tirafondo.Lsvett - sporgenza) };
						Pc = new double[] { Pb[0] + 0.4 * DimDist, Pb[1] };
					}
					if (IsCurvo)
					{
						Pa = new double[] { trave.Pin[0], 0 };
						Pb = new double[] { Pa[0], Pa[1] - (tirafondo.L - tirafondo.Lsvett - sporgenza) };
						Pc = new double[] { Pb[0] + 0.4 * DimDist, Pb[1] };
					}
					dim = blkyz.AddDimAligned(Pa, Pb, Pc);
					dim.StyleName = DimStyle2.StyleName;
					dim.LayerName = Layer_quote;
				}
			}
			// The anchor table is drawn only for anchoring type 0, with the rod length floored to
			// a whole value. msg is cleared only if the drawing succeeds, so an exception leaves
			// the error text, which is then added to the joint messages.
			if (ancoraggio_base.tirafondo.ancoraggio_tipo == 0)
			{
				Pb = new double[2];
				tirafondo.L = Math.Floor(tirafondo.L);
				msg = "Errore in fase di disegno della tabella ancoranti";
				try
				{
					Pa[0] = Pb[0];
					Pa[1] = Pb[1] - 2 * DimTesto;
					ins = blktabcomp.InsertBlock(Pa, blkname2D, 1.0, 1.0, 0);
					ins.Invalidate();
					Pi = new double[] { Pa[0], Pa[1] };
					try
					{
						ins = blktabcomp.InsertBlock(Pi, "libblk_dado_std_d1", tirafondo.d, tirafondo.d, PI);
						ins.Invalidate();
						ins.LayerName = tirafondo.layername;
					}
					catch (Exception)
					{
					}
					if (tirafondo.rondella.esiste == 1)
					{
						Pi[0] = Pi[0] - tirafondo.rondella.dext / 2;
						Pi[1] = Pi[1] - tirafondo.rondella.H;
						rect = blktabcomp.AddRect(Pi, tirafondo.rondella.dext, tirafondo.rondella.H);
						rect.LayerName = tirafondo.layername;
					}
					msg = "";
				}
				catch (Exception)
				{
				}
				if (msg != "")
				{
					unione.xml_add_msg_marked(msg, "disegno 2D", "disegno esec. 2D:", "verifica", true);
				}
				// Text lines start 20 to the right of the drawn anchor and move down by 1.5 text
				// heights each.
				bbox = (double[])blktabcomp.GetBoundingBox();
				Pb[0] = bbox[2] + 20;
				Pb[1] = bbox[3] - 10 - DimTesto;
				msg = "ancorante " + tirafondo.ancorante_tipi[tirafondo.ancorante_tipo] + " " + tirafondo.ancorante_descr;
				Pb[0] = Pb[0] + 0;
				Pb[1] = Pb[1] - DimTesto1;
				txt = blktabcomp.AddText(msg, Pb, DimTesto);
				txt.LayerName = Layer_testi;

				msg = tirafondo.descrizione + " : barra filettata-vite M" + tirafondo.d.ToString() + "x" + tirafondo.L.ToString();
				msg = msg + " - acciaio classe " + tirafondo.acciaio_classi[tirafondo.acciaio_classe];
				Pb[1] = Pb[1] - DimTesto1;
				txt = blktabcomp.AddText(msg, Pb, DimTesto);
				txt.LayerName = Layer_testi;

				msg = "prof. ancoraggio min : " + tirafondo.Leff_ancoraggio.ToString() + " mm";
				Pb[1] = Pb[1] - DimTesto1;
				txt = blktabcomp.AddText(msg, Pb, DimTesto);
				txt.LayerName = Layer_testi;

				if (tirafondo.Hmin_cls > 0)
				{
					msg = "H min. supoporto cls : " + tirafondo.Hmin_cls.ToString() + " mm";
					Pb[1] = Pb[1] - DimTesto1;
					txt = blktabcomp.AddText(msg, Pb, DimTesto);
					txt.LayerName = Layer_testi;
				}
				if (tirafondo.Tserr > 0)
				{
					msg = "serraggio : " + tirafondo.Tserr.ToString() + " Nm";
					Pb[1] = Pb[1] - DimTesto1;
					txt = blktabcomp.AddText(msg, Pb, DimTesto);
					txt.LayerName = Layer_testi;
				}
				// A frame is drawn around the whole table with a margin of 10.
				bbox = (double[])blktabcomp.GetBoundingBox();
				Pi = new double[] { bbox[0] - 10, bbox[1] - 10 };
				dim_long_0 = bbox[2] - bbox[0] + 20;
				dim_trasv_0 = bbox[3] - bbox[1] + 20;
				rect = blktabcomp.AddRect(Pi, dim_long_0, dim_trasv_0);
				rect.LayerName = Layer_testi;
			}


			//------INSERIMENTO SUL DISEGNO ALTRI BLOCCHI

			double[] blkyz_bbox = (double[])blkyz.GetBoundingBox();
			// Bounding boxes are read before insertion so that the views can be laid out next to
			// one another.
			double[] blkxy_bbox = (double[])blkxy.GetBoundingBox();
			double[] blkxz_bbox = (double[])blkxz.GetBoundingBox();
			Pa = new double[3] { 0, 0, 0 };
			// The elevation is inserted at the origin and exploded, so its entities become drawing
			// entities.
			ins = VD1.ActiveDocument.Entities.InsertBlock(Pa, blkxz.Name, 1.0, 1.0, 0);
			ins.Invalidate();
			ins.Explode(false);

			// The section is placed 200 to the right of the elevation, aligned on its own left
			// edge.
			double pos_ref = blkxz_bbox[2] + 0 * blkyz_bbox[2] - blkyz_bbox[0] + 200;
			Pb = new double[3] { pos_ref, 0, 0 };
			ins = VD1.ActiveDocument.Entities.InsertBlock(Pb, blkyz.Name, 1.0, 1.0, 0);
			ins.Invalidate();
			bbox = (double[])ins.GetBoundingBox();
			ins.Explode(false);

            // When requested, the connector table is placed to the right of the section, below its
            // top.
            if (chkTabConn.Checked) {
                P1[0] = bbox[2] + 0 * Pb[0];
                P1[1] = bbox[3] + 0 * Pb[1];
                msg = disegna_tabella_connettori(ref unione, 90, ref VD1).Name;
                vdBlock blkConn = VD1.ActiveDocument.Blocks.FindName(msg);
                if (blkConn != null) {
                    bbox = (double[])blkConn.GetBoundingBox();
                    P1[0] = P1[0] + bbox[0] + 0.5 * distDis;
                    P1[1] = P1[1] + bbox[1] - bbox[3] + 0 * distDis;
                    ins = VD1.ActiveDocument.Entities.InsertBlock(P1, blkConn.Name, 1.0, 1.0, 0);
                    ins.Invalidate();
                    ins.Explode(false);
                }
            }

			Pc[0] = Pa[0];
			// blkxy is placed 200 below, measured from the section's lower edge.
			dist = blkxy_bbox[3] - 0 * blkxy_bbox[1] - blkyz_bbox[1];
			Pc[1] = Pa[1] - dist - 200;
			ins = VD1.ActiveDocument.Entities.InsertBlock(Pc, blkxy.Name, 1.0, 1.0, 0);
			ins.Invalidate();
            ins.Explode(false);

            // The anchor table is placed below the current drawing extents and shifted so that its
            // top-left corner lands at that point.
            bbox = (double[])VD1.ActiveDocument.GetBoundExtends();
            Pi = new double[] { bbox[0], bbox[1] - 0.5 * distDis };
            if (chkTabConn.Checked) {
                bbox = (double[])blktabcomp.GetBoundingBox();
                Pi = new double[2] { Pi[0] - bbox[0], Pi[1] - bbox[3] };
                ins = VD1.ActiveDocument.Entities.InsertBlock(Pi, blktabcomp.Name, 1.0, 1.0, 0);
                ins.Invalidate();
                ins.Explode(false);
                Pi = new double[2] { Pi[0] + bbox[2] + distDis, Pi[1] + bbox[3] };
            }
			double sc = 1;
			XmlNode msgList = unione.XmlDoc.CreateElement("msgList");
			if (chkTabTravi.Checked)
			{
				// The timber components table is placed after it, and its source block is erased
				// once it has been exploded into the drawing.
				vdBlock blk05 = disegna_tabella_componenti_travi("Tabella travi", unione.travi, sc, msgList, 0, 0, 0, 0, true, true, ref VD1);
				bbox = (double[])blk05.GetBoundingBox();
				Pi = new double[2] { Pi[0] - bbox[0], Pi[1] - bbox[3] };
				ins = VD1.ActiveDocument.Entities.InsertBlock(Pi, blk05.Name, 1.0, 1.0, 0);
				ins.Invalidate();
				ins.Explode(false);
				blk05.Erase();
			}

			// explode2D is reset, and the view zooms to the drawing extents unless the no-zoom
			// button is checked.
			unione.explode2D = 0;
			if (!tsbNoZoom2D_U.Checked)
			{
				VD1.CommandAction.Zoom("E", null, null);
			}
			return true;
		}
    }
}
