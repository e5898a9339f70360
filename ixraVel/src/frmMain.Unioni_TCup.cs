/*
 * Checks and draws a timber beam resting on a column, where the two are joined by glued-in
 * threaded rods; the second member can be a timber column (configuration 1) or a member taken from
 * asteCA (configuration 2). The work runs in a fixed order. Joint parameters are read and
 * normalised, then both members and the rod group are placed in space. The contact area and rod
 * lengths are derived, and spacing and edge distances are checked into a print table.
 * Characteristic resistances follow, and with automatic checking on, each load combination is
 * verified into a second table. Finally plan, elevation and side views are drawn into VD1 and laid
 * out. Results travel through the joint object's messages, print XML and status fields, and the
 * form-level report list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Linq;
using System.Net;
using System.Management;
using VDProLib5;
using ixraVel;

namespace ixraVel {
    public partial class frmMain : Form {
        /// <summary>
        /// Returns false only from the early input checks: null joint, no asteCA entry, fewer than
        /// two travi, or configuration "0". Every later outcome, passing or failing, returns true
        /// and is left in unione's messages, tables and status fields. VD creates the placement
        /// matrices and computes the hole pattern, while all drawing goes into the form's VD1
        /// control.
        /// </summary>
        private bool verifica_geometria_unione_TCup(ref clUnione unione, ref AxVDProLib5.AxVDPro VD) {

            string txt = "";
            string ssy = "";
            // Each early failure is written both to the report list and to a message box before
            // returning, so no geometry or drawing is produced for an incomplete joint.
            if (unione == null) {
                ssy = "unione non impostata correttamente.\n impossibile proseguire con la verifica e il disegno";
                report.Add(ssy);
                System.Windows.Forms.MessageBox.Show(ssy);
                return false;
            }
            // asteCA[0] is read further down no matter which configuration is chosen, so at least
            // one entry is required even when the column is timber.
            if (unione.asteCA.Count < 1) {
                ssy = "numero di travi non congruente con il tipo di unione";
                report.Add(ssy);
                System.Windows.Forms.MessageBox.Show(ssy);
                return false;
            }
            // Index 0 is the inclined beam and index 1 the column; everything below reads both
            // without checking the count again.
            if (unione.travi.Count < 2) {
                ssy = "unione non impostata correttamente.\n manca la definizione delle aste in legno";
                report.Add(ssy);
                System.Windows.Forms.MessageBox.Show(ssy);
                return false;
            }

            clTrave trave0 = unione.travi[0];
            clTrave trave1 = unione.travi[1];
            clAstaCA asta0 = unione.asteCA[0];
            clForatura forat0 = new clForatura();
            // Guarantees a hole pattern exists before index 0 is read. When the list already has
            // entries, the freshly created object is dropped and forat0 points at the existing
            // first one.
            if (trave0.Forature.Count == 0) trave0.Forature.Add(forat0);
            forat0 = trave0.Forature[0];
            clConnettore conn0 = new clConnettore();
            // Same guarantee for the connector: conn0 becomes the joint's first bolt entry, and
            // every later assignment to conn0 works on that entry.
            if (unione.bulloni.Count < 1) unione.bulloni.Add(conn0);
            conn0 = unione.bulloni[0];
            // Six ones switch on display of every load option for the column and for the joint.
            trave1.Carichi_opt_verifica_show = new int[] { 1, 1, 1, 1, 1, 1 };
            unione.Carichi_opt_verifica_show = new int[] { 1, 1, 1, 1, 1, 1 };
            double []Pins = new double[3];

            double Xs = 0, Ys = 0, Xt, Yt, Zt = 0;
            System.Xml.XmlNode nodo1, nodo2;
            int ci, ri;
            int ncolsw = 9;
            int nrighe = 0;
            string bordi = StampaSetting_Gen.tabella_borders;
            string allineamentoTabella = "l";
            string colsw = "";
            string[,] ArData;
            ((System.Xml.XmlElement)unione.xStampa).SetAttribute("imgDG",  "3D|VISW|WIRE|2D|");


            string nomeparam = "";
            clParametro param = null;
            //
            //  verifica configurazione 
            trave0.Rotazioni = "Rxy";
            // The beam inclination is converted from degrees to radians once, and its cosine,
            // tangent and sine are reused for every projection below. For example, Rxy = 15° gives
            // cRxy ≈ 0.966, tRxy ≈ 0.268 and sRxy ≈ 0.259.
            double Rxy = trave0.Rxy * PI / 180;
            double cRxy = Math.Cos(Rxy);
            double tRxy = Math.Tan(Rxy);
            double sRxy = Math.Sin(Rxy);

            // Defaults to "1" when the parameter is missing. "1" marks the timber column as
            // present, "2" marks asta0 present and gives trave1 its section, and "0" stops the
            // method after asking the user.
            string config = "1";

            nomeparam = "configurazione";
            param = func_Find_parametro(nomeparam, ref unione.Parametri);
            if (param != null) config = param.value;
            if (config == "0") {
                System.Windows.Forms.MessageBox.Show("Indicare la configurazione dell'unione");
                // Refreshes the joint property grid so the user can pick a configuration, then
                // aborts.
                compila_PG1_DG_unione(0, "");
                return false;
            }

            // Read as an integer. 0 puts a washer and nut on the beam's upper face, and the
            // beam-side distances are then checked through dist_calcola_status. 1 treats the beam
            // side as glued too, so it gets its own row in the distance table and its resistances
            // are scaled from the glued values.
            int tipo_connessione = 0;
            nomeparam = "connessione_trave";
            param = func_Find_parametro(nomeparam, ref unione.Parametri);
            if (param != null) {
                tipo_connessione = clFunctionsGen.func_converti_string_to_int(param.value);
            }

            // The string chooses the load source for the checks: containing "c" or equal to "1"
            // takes the column's loads, containing "n" or equal to "0" takes the nodal loads. The
            // option table is rewritten only when its first code is "n". Any exception from a
            // missing or smaller option table is ignored by the empty catch.
            string configcarichi = "";
            nomeparam = "carichi_verifica";
            param = func_Find_parametro(nomeparam, ref unione.Parametri);
            if (param != null) {
                configcarichi = param.value;
                try {
                    if (param.opzioni[0, 0] == "n") {
                        param.opzioni = new string[2, 2] {
                        {
                            "0",
                            "nodali globali"
                        },
                        {
                            "1",
                            "soll. colonna"
                        }
                    };
                    }
                }
                catch { }
            }

            // When the parameter is found, its option list is reset to the single hinge choice,
            // then the parameter is removed from unione.Parametri and vincolo is set to an empty
            // string. When it is not found, vincolo keeps "c" and only ssy records the problem,
            // without a report entry.
            string vincolo = "c";
            nomeparam = "vincolo";
            param = func_Find_parametro(nomeparam, ref unione.Parametri);
            if (param == null) {
                ssy = "impossibile definire il vincolo";
            }
            else {
                vincolo = param.value;
                try {
                    if (param.opzioni[0, 0] == "c") {
                        param.opzioni = new string[1, 2] {
                        {
                            "0",
                            "cerniera"
                        }
                    };
                    }
                }
                catch { }
                unione.Parametri.Remove(param);
                vincolo = "";
            }

            if (vincolo == "0") vincolo = "c";
            if (vincolo == "1") vincolo = "i";

            nomeparam = "trave_Rx";
            param = func_Find_parametro(nomeparam, ref trave0.Parametri);
            if (param == null) {
                ssy = "manca parametro unione trave_Rx";
            }
            else {
                clFunctionsGen.func_converti_string_to_db(param.value);
            }
            // Longitudinal offset of the beam along its own axis. The values -1 and -2 are
            // sentinels handled where the beam start point is computed.
            double olong = 0;
            nomeparam = "trave_dlong";
            param = func_Find_parametro(nomeparam, ref trave0.Parametri);
            if (param == null) {
                ssy = "manca parametro unione trave_dlong";
                report.Add(ssy);
            }
            else {
                olong = clFunctionsGen.func_converti_string_to_db(param.value);
            }
            // Transverse offset of the beam. The values -1 and -2 are sentinels that align a beam
            // side face with the corresponding column face.
            double otrasv = 0;
            nomeparam = "trave_dtrasv";
            param = func_Find_parametro(nomeparam, ref trave0.Parametri);
            if (param == null) {
                ssy = "manca parametro unione trave_dtrasv";
                report.Add(ssy);
            }
            else {
                otrasv = clFunctionsGen.func_converti_string_to_db(param.value);
            }

            double nx = 0;
            double aconn = 0;
            double p;
            double a1, a2;

            // parametri di definizione dellìunione
            nomeparam = "vite_alfa";
            // The rod angle is mirrored to 180 - aconn so it falls on the same side of 90° as the
            // beam inclination, and the corrected value is written back into the parameter. For
            // example, Rxy = 30 with aconn = 120 becomes 60. This runs before the ±65° clamp
            // below, so it sees the unclamped inclination.
            param = func_Find_parametro(nomeparam, ref conn0.Parametri);
            if (param == null) {
                ssy = "manca parametro unione vite_alfa";
                report.Add(ssy);
            }
            else {
                aconn = clFunctionsGen.func_converti_string_to_db(param.value);
                if (trave0.Rxy > 90 && aconn < 90) {
                    aconn = 180 - aconn;
                    param.value = aconn.ToString();
                }
                if (trave0.Rxy < 90 && aconn > 90) {
                    aconn = 180 - aconn;
                    param.value = aconn.ToString();
                }
            }
            nomeparam = "vite_dist_trave";
            param = func_Find_parametro(nomeparam, ref conn0.Parametri);
            if (param == null) {
                ssy = "manca parametro unione vite_dist_trave";
                report.Add(ssy);
            }
            else {
                clFunctionsGen.func_converti_string_to_db(param.value);
            }

            // A beam inclination outside ±65° is not accepted. It is replaced by 15° and the user
            // is told, and Rxy, cRxy, tRxy and sRxy are recomputed from the new value.
            if (trave0.Rxy < -65 || trave0.Rxy > 65) {
                System.Windows.Forms.MessageBox.Show("Attenzione! inclinazione della trave eccessiva.\n Verrà assunto un angolo di 15°");
                trave0.Rxy = 15;
                Rxy = trave0.Rxy * PI / 180;
                cRxy = Math.Cos(Rxy);
                tRxy = Math.Tan(Rxy);
                sRxy = Math.Sin(Rxy);
            }

            // Both presence flags are cleared first, so a configuration other than "1" or "2"
            // leaves neither member present. For "2", trave1 takes asta0's section, so the
            // geometry code that reads trave1.b and trave1.h also serves a member that is not
            // timber.
            trave1.esiste = 0;
            asta0.esiste = 0;
            if (config == "1" ) {
                trave1.esiste = 1;

            }
            if (config == "2" ) {
                asta0.esiste = 1;
                trave1.b = asta0.b;
                trave1.h = asta0.h;
            }
            trave1.Rotazioni = "";
            if (trave0 == null) return false;
            if (trave1 == null) return false;

            // Material data for both members is set up here, before any strength value (rok, fvk,
            // fc90k, E90m and so on) is read below.
            func_verifica_legno_trave(trave0);
            func_verifica_legno_trave(trave1);

            string p1 = "", popup1 = "", titolo1 = "";
            
            string oper = "";
            string cat = "";
			// Service classes above 2 only add a flagged warning; the check still continues.
			if (unione.classe_servizio>2) {
				p1   = "controllo_unione";
				popup1  = "Verifica classe di servizio";
				titolo1  = "verifica";
                ssy = "ATTENZIONE! le unioni con barre incollate devono essere limitate a strutture in classe di servizio 1 e 2";
                ssy += " su legno già in equilibrio igrometrico con l’ambiente (CNR-DT 206/2018)";
                unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, true);
            }

            // The column is turned 90° about Z and pushed down by its length plus half the beam's
            // vertical depth. Its top therefore sits at z = -0.5·h0/cRxy, the underside of the
            // inclined beam at the origin. For example, h0 = 400, Rxy = 15° and L = 3000 give
            // Pin[2] ≈ -3207, so the top is at about -207.
            if (trave1.esiste == 1) {
                trave1.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
                trave1.MatrX.Init();
                trave1.MatrX.RotateZ(PI / 2);
                trave1.Rfxf = -Rxy;
                trave1.Pin[0] = 0;
                trave1.Pin[1] = 0;
                trave1.Pin[2] = -trave1.L - 0.5 * trave0.h / cRxy;
                trave1.MatrX.Translate(trave1.Pin[0], trave1.Pin[1], trave1.Pin[2]);
            }

            // The beam is turned 90° about Z and then by 90° - Rxy about Y, which tilts its axis
            // to the inclination Rxy before it is translated to its start point.
            trave0.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
            trave0.MatrX.Init();
            trave0.MatrX.RotateZ(PI / 2);
            trave0.MatrX.RotateY(PI / 2 - Rxy);

            // Xs is the start of the beam measured along its own axis. By default the beam is
            // centred on the origin and shifted by olong. With -1 the beam starts h1/2 before the
            // origin, at the column's near face; with -2 its far end lies h1/2 past the origin.
            Xs = -trave0.L / 2 + olong;
            if (olong == -1) Xs = -trave1.h / 2;
            if (olong == -2) Xs = -trave0.L + trave1.h / 2;
            // Ys is half the width difference, and the sentinels use it to line up side faces. For
            // example, b1 = 200 and b0 = 160 give Ys = 20; with -1 the beam centre goes to y =
            // -20, so its face at -100 matches the column face at -100. The chosen value is
            // written back into otrasv.
            Ys = 0.5 * (trave1.b - trave0.b);
            Zt = otrasv;
            if (otrasv == -1) Zt = -Ys;
            if (otrasv == -2) Zt = Ys;
            otrasv = Zt;
            Pins = new double[2];
            // geomPolar walks Xs from the origin at angle Rxy to give the beam start in x and z.
            // The lateral offset goes into Pin[1].
            Pins = clFunctionsGen.geomPolar(new double[2], Rxy, Xs);

            trave0.Pin[0] = Pins[0];
            trave0.Pin[1] = Zt;
            trave0.Pin[2] = Pins[1];
            trave0.MatrX.Translate(trave0.Pin[0], trave0.Pin[1], trave0.Pin[2]);



            // The overlap of beam and column in plan. Row 0 is the minimum corner and row 1 the
            // maximum; column 0 is x and column 1 is y. For example, a column with h1 = 300
            // centred at 0 and a beam spanning x from -150 to 3000 give an x overlap from -150 to
            // 150, so xsec = 300.
            double[,] xysec = new double[2, 2];
            double xsec, ysec;
            xysec[0, 0] = Math.Max(trave0.Pin[0], trave1.Pin[0] - trave1.h / 2);
            xysec[1, 0] = Math.Min(trave0.Pin[0] + trave0.L * cRxy, trave1.Pin[0] + trave1.h / 2);
            xysec[0, 1] = Math.Max(trave0.Pin[1] - trave0.b / 2, trave1.Pin[1] - trave1.b / 2);
            xysec[1, 1] = Math.Min(trave0.Pin[1] + trave0.b / 2, trave1.Pin[1] + trave1.b / 2);
            ysec = xysec[1, 1] - xysec[0, 1];
            Xs = trave0.Pin[0] + trave0.L * cRxy;
            xsec = xysec[1, 0] - xysec[0, 0];
            // The plan overlap length is converted to a length along the inclined beam: 300 /
            // 0.966 ≈ 310.6 at 15°. htrave0 is the bearing length used in every later area and
            // stress formula.
            double htrave0 = xsec / cRxy;
            double ltrave0 = htrave0;
            // Ys is the distance between the column face and the beam's start corner, corrected by
            // the horizontal projection of half the beam depth. lunghezza_efficace_appoggio_trave
            // turns it into an effective bearing length. areaContatto, that length times the
            // overlap width, is the area used for the pure-compression check.
            Xs = 0.5 * trave0.h * sRxy;
            Ys = trave1.Pin[0] - trave1.h / 2 - (trave0.Pin[0] - Xs);
            ltrave0 = clFunctionsGen.lunghezza_efficace_appoggio_trave(trave0.h, htrave0, Ys, 1000);
            double areaContatto = ltrave0 * ysec;

            p1 = "controllo_travi";
            popup1 = "Controllo geometria aste";
            titolo1 = "verifica";
            // An empty overlap is reported as a flagged message only; the method carries on with
            // zero or negative sizes.
            if (xsec <= 0 || ysec <= 0) {
                ssy = "ATTENZIONE!  contatto nullo tra trave e colonna";
                unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, true);
            }

            // verifica geometria del connettore
            //################     connettori tipo barre     ##################
            if (conn0.affondamento < 0) conn0.affondamento = 0;
            if (conn0.affondamento > trave0.h / cRxy) conn0.affondamento = 0;

            double[] P1 = new double[2] { 0, trave0.h / 2 };
            double[] P2 = new double[2] { 0, 1000 };
            double[] P3 = new double[2] { trave1.Pin[0], trave1.Pin[2] };
            P3 = clFunctionsGen.geomPolar(P3, PI / 2 + Rxy, trave1.h / 2);
            double[] P4 = clFunctionsGen.geomPolar(P3, Rxy, 1000);
            double[] PMid;
            PMid = clFunctionsGen.geomInters(0, P1, P2, P3, P4);
            // Only glued threaded rods (tipo 5) are accepted here. Any other type is overwritten
            // and the connector grid is refreshed. As a result, the later checks guarded by tipo
            // == 5 all apply.
            if (conn0.tipo != 5) {
                conn0.tipo = 5;
                System.Windows.Forms.MessageBox.Show("La connessione tra le travi può essere realizzata solo mediante barre filettate ancorate\n");
                compila_PG1_connettore(conn0.numero, NumActiveUnione);
            }

            p1 = "controllo_connettore";
            popup1 = "Controllo geometria connettore";
            titolo1 = "verifica";
            // A missing or non-positive anchorage length defaults to 20 rod diameters: d = 16
            // gives 320 mm.
            if (conn0.barra_incollata_lad <= 0) {
                conn0.barra_incollata_lad = 20 * conn0.d;
            }
            // p is the depth taken up by a washer sitting on the sloped beam face: tan(Rxy) times
            // half the washer diameter, and no less than the set embedment. For example, Rxy = 15°
            // and dext = 48 give about 6.4 mm.
            p = 0;
            if (Rxy != 0) p = tRxy * conn0.rondella.esiste * conn0.rondella.dext / 2;
            p = Math.Max(p, conn0.affondamento);

            // The rod length is the column anchorage plus the beam's vertical depth minus p. For
            // example, 320 + 400/0.966 - 6.4 ≈ 727.7 mm. A value of -1 is a sentinel that measures
            // through the beam length instead.
            conn0.Lsec = conn0.barra_incollata_lad + trave0.h / cRxy - p;
            conn0.L = conn0.Lsec;
            if (conn0.Lsec == -1) conn0.L = conn0.barra_incollata_lad + trave0.L / cRxy - conn0.affondamento;


            // When the length is still negative, it is reset to twice the beam depth below the
            // embedment, half of it anchored, and a flagged message is added.
            if (conn0.L < 0) {
                conn0.Lsec = 2 * (trave0.h / cRxy - conn0.affondamento);
                conn0.L = conn0.Lsec;
                conn0.barra_incollata_lad = conn0.L / 2;
                ssy = "Valore negativo della lunghezza: verrà assunto il doppio dell'altezza della trave";
                unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, true);
            }
            // When only the anchorage is negative, it is recovered from the length. If it is still
            // not positive, it becomes the larger of 15·d and the beam's vertical depth, and Lsec
            // is rebuilt from it.
            if (conn0.barra_incollata_lad < 0) {
                conn0.L = conn0.Lsec;
                conn0.barra_incollata_lad = conn0.L - trave0.h / cRxy + conn0.affondamento;
                if (conn0.barra_incollata_lad <= 0) {
                    conn0.barra_incollata_lad = Math.Max(15 * conn0.d, trave0.h / cRxy);
                    conn0.Lsec = conn0.barra_incollata_lad + trave0.h / cRxy - conn0.affondamento;
                }
            }
            // The diameter limits of 6 and 30 mm are reported but not corrected.
            if (conn0.tipo == 5 && conn0.d < 6) {
                ssy = "diametro della barra incollata inferiore al minimo (dmin = 6 mm)";
                unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, true);
            }
            if (conn0.tipo == 5 && conn0.d > 30) {
                ssy = "diametro della barra incollata superiore al massimo (dmax = 30 mm)";
                unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, true);
            }
            // A rod shorter than its anchorage is lengthened to 1.5 times the anchorage.
            if (conn0.tipo == 5 && conn0.L < conn0.barra_incollata_lad) {
                ssy = "lunghezza di aderenza superiore alla lunghezza del connettore\n Verrà aumentata la lunghezza totale del connettore";
                conn0.L = conn0.barra_incollata_lad * 1.5;
                unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, true);
            }
            // The minimum anchorage is the larger of 0.5·d² and 10·d. For example, d = 16 gives
            // max(128, 160) = 160 mm, and d = 24 gives max(288, 240) = 288 mm. Shortfalls are
            // reported only.
            Yt = Math.Max(0.5 * conn0.d * conn0.d, 10 * conn0.d);
            if (conn0.tipo == 5 && conn0.barra_incollata_lad < Yt) {
                ssy = "lunghezza di aderenza inferiore al minimo:\n";
                ssy += " Lad,min = max(0.5*d*d, 10*d) = " + Math.Round(Yt, 2) + " mm";
                unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, true);
            }

            conn0.rondella_dado_dist = 0;
            // Lnetta keeps the rod length up to the washer seat. For connection type 0 a washer is
            // forced (height 2 if unset), and the total length grows by 1.5·d for the nut plus the
            // washer height: d = 16 adds 26 mm. A negative outer diameter is read as a multiple of
            // d, so -3 becomes 3·d. An outer diameter below d becomes 3·d, and an inner one below
            // d becomes d + 1.
            if (conn0.tipo == 5) {
                conn0.Lnetta = conn0.L;
                if (tipo_connessione == 0) {
                    conn0.rondella.esiste = 1;
                    if (conn0.rondella.H == 0) conn0.rondella.H = 2;
                    conn0.rondella_dado_dist = conn0.L;

                    conn0.L += conn0.d * 1.5 + conn0.rondella.esiste * conn0.rondella.H;
                    if (conn0.rondella.dext < 0) conn0.rondella.dext = -conn0.rondella.dext * conn0.d;
                    if (conn0.rondella.dext < conn0.d) conn0.rondella.dext = 3 * conn0.d;
                    if (conn0.rondella.dint < conn0.d) conn0.rondella.dint = 1 + conn0.d;
                }
                else {
                    conn0.rondella.esiste = 0;
                }
                // The rod length that lies outside the column anchorage.
                conn0.barra_incollata_h = conn0.Lnetta - conn0.barra_incollata_lad;
            }

            conn0.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
            conn0.MatrX.Init();
            // a1 is the span of the rows spaced by dist_a2 (across the beam, along y), and a2 is
            // the span of the files spaced by dist_a1 (along x). For example, two rows 80 apart
            // give a1 = 80.
            a1 = (conn0.foratura.numero_file_long - 1) * conn0.dist_a2;
            a2 = (conn0.foratura.numero_file_trasv - 1) * conn0.dist_a1;
            // By default the rods start inside the column, one anchorage length below its top.
            Zt = trave1.Pin[2] + trave1.L - conn0.barra_incollata_lad;
            // On an inclined beam the start moves down by tRxy times half the file span (plus half
            // any central gap, plus 1) before subtracting the anchorage. For example, three files
            // at 100 give p = 101, and at 15° the start drops about 27 mm. scost_x_fila[2] stores
            // the rise of the sloped face per file spacing.
            if (Rxy != 0) {
                p = (conn0.foratura.numero_file_trasv - 1) * conn0.dist_a1;
                if (conn0.foratura.numero_file_trasv > 1 && conn0.foratura.dist_centrale_file > 0) p += conn0.foratura.dist_centrale_file / 2;
                p = 0.5 * p + 1;
                PMid = new double[2] { trave1.Pin[0] - p, trave1.Pin[2] + trave1.L - tRxy * p };
                p = conn0.rondella.esiste * conn0.rondella.dext / 2;
                p *= tRxy;
                PMid[1] = PMid[1] - conn0.barra_incollata_lad;
                Zt = PMid[1];
                conn0.foratura.scost_x_fila[2] = tRxy * conn0.dist_a1;
            }

            // The group is centred in the plan overlap. The stored point is the first rod, half a
            // span toward -x and half a span toward +y, because the drawing loops step files in +x
            // and rows in -y.
            Xs = (xysec[0, 0] + xysec[1, 0]) / 2 - a2 / 2;
            Ys = (xysec[0, 1] + xysec[1, 1]) / 2 + a1 / 2;
            conn0.Pins = new double[3] { Xs, Ys, Zt };
            conn0.MatrX.Translate(conn0.Pins[0], conn0.Pins[1], conn0.Pins[2]);
            double ad1, ad2;
            // Edge margins between the overlap boundary and the outer rods. For example, htrave0 =
            // 310 with a2 = 200 gives ad1 = 55.
            ad1 = (htrave0 - a2) / 2;
            ad2 = (ysec - a1) / 2;

            // These compare the rod group spans with the contact width and bearing length and
            // report any overrun; nothing is moved.
            if (conn0.tipo == 5 && a1 > ysec) {
                ssy = "le barre fuoriescono dalla zona di contatto tra trave e colonna in direzione trasversale alla trave";
                unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, true);
            }
            if (conn0.tipo == 5 && a2 > htrave0) {
                ssy = "le barre fuoriescono dalla zona di contatto tra trave e colonna in direzione longitudinale alla trave";
                unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, true);
            }



            // A copy of the rod group with type 3. Its effective count replaces conn0's when the
            // connection type is 0.
            clConnettore connAnc = new clConnettore();
            connAnc.d = conn0.d;
            connAnc.L = conn0.L;
            connAnc.tipo = 3;
            connAnc.Lnetta = conn0.Lnetta;
            connAnc.foratura.numero_file_long = conn0.foratura.numero_file_long;
            connAnc.foratura.numero_file_trasv = conn0.foratura.numero_file_trasv;
            connAnc.dist_a1 = conn0.dist_a1;
            connAnc.dist_a2 = conn0.dist_a2;
            connAnc.dist_a3 = conn0.dist_a3;
            connAnc.dist_a4 = conn0.dist_a4;
            connAnc.classe = conn0.classe;

            p1 = "Verifiche_connessioni";
            popup1 = "\n Verifica distanze barre trave/colonna";
            titolo1 = "verifica";
            // Beam-side distances for the rods: dist_a4 from the outer row to the beam side, and
            // dist_a3 from the beam end to the nearest rod. The latter is measured in plan and
            // converted along the beam axis.
            conn0.dist_a4 = trave0.b / 2 - a1 / 2;
            Xs = Math.Min(xysec[0, 0] - trave0.Pin[0], trave0.Pin[0] + trave0.L * cRxy - xysec[1, 0]) + ad1;
            conn0.dist_a3 = Xs / cRxy;
            // The distance table is produced only when a timber column exists or the beam side is
            // glued (type 1). The heading text shows which sides are covered.
            if (trave1.esiste == 1 || tipo_connessione == 1) {
                if (trave1.esiste == 1 && tipo_connessione == 0) popup1 = "\n Verifica distanze barre incollate lato colonna";
                if (trave1.esiste == 0 && tipo_connessione == 1) popup1 = "\n Verifica distanze barre incollate lato trave";
                // An existing table node is reused. Otherwise a heading and an empty table element
                // are appended to the extra print section.
                nodo1 = unione.xStampaExtra.SelectSingleNode("tabella[@nome='tabella_distanze_connessioni']");
                if (nodo1 == null) {
                    txt = "VERIFICA DISTANZE BARRE INCOLLATE";
                    nodo2 = stampa_xml_addText(txt, ref unione.xStampaExtra, "", "H1", 0, "", "l", null);
                    ((System.Xml.XmlElement)nodo2).SetAttribute("insertafter", "");
                    nodo1 = unione.XmlDoc.CreateElement("tabella");
                    unione.xStampaExtra.AppendChild(nodo1);
                }
                ((System.Xml.XmlElement)nodo1).SetAttribute("align", allineamentoTabella);
                ((System.Xml.XmlElement)nodo1).SetAttribute("border", bordi);

                // Seven columns: a wide label column followed by six 40-wide columns for spacing
                // and edge values with their status.
                ncolsw = 7;
                colsw = "";
                colsw = "100|";
                for (ci = 1; ci < ncolsw; ci++) {
                    colsw += "40|";
                }
                ((System.Xml.XmlElement)nodo1).SetAttribute("colsw", colsw);
                // Three heading rows plus one row per checked side: column, beam, or both (5
                // rows).
                nrighe = 4;
                if (tipo_connessione == 1 && trave1.esiste == 1) nrighe++;
                ArData = new string[nrighe, ncolsw];
                ri = 0;
                ArData[0, 0] = "verifica distanze barre incollate";
                ci = 0;
                ri++;
                ArData[ri, ci++] = "";
                ArData[ri, ci++] = "intersasse";
                ArData[ri, ci++] = "";
                ArData[ri, ci++] = "";
                ArData[ri, ci++] = "distanze dal bordo";
                ArData[ri, ci++] = "";
                ArData[ri, ci++] = "";
                ci = 0;
                ri++;
                ArData[ri, ci++] = "dist. in mm";
                ArData[ri, ci++] = "a2,min";
                ArData[ri, ci++] = "a2,lim";
                ArData[ri, ci++] = "status";
                ArData[ri, ci++] = "a2,min";
                ArData[ri, ci++] = "a2,lim";
                ArData[ri, ci++] = "status";

                List<string> listError = new List<string>();


                if (trave1.esiste == 1) {
                    // Column side: alfa = 0 because the rods run along the column grain, and the
                    // minimum distances come from the column's rok. Xs is the actual smaller
                    // spacing and Ys the required one. Zt is the actual edge distance, the smaller
                    // x/y gap from the overlap to the column faces plus the margin. p is the
                    // smallest required edge distance.
                    conn0.barra_incollata_alfa = 0;
                    conn0.calcola_dist_min(0, trave1.legno.rok, 0);
                    Xs = Math.Min(conn0.dist_a1, conn0.dist_a2);
                    Ys = Math.Min(conn0.dist_min_a1, conn0.dist_min_a2);
                    Xt = Math.Min(xysec[0, 0] - (trave1.Pin[0] - trave1.h / 2), trave1.Pin[0] + trave1.h / 2 - xysec[1, 0]) + ad1;
                    Yt = Math.Min(xysec[0, 1] - (trave1.Pin[1] - trave1.b / 2), trave1.Pin[1] + trave1.b / 2 - xysec[1, 1]) + ad2;
                    Zt = Math.Min(Xt, Yt);
                    conn0.barra_incollata_a12 = Xs;
                    Xt = Math.Min(conn0.dist_min_a3c, conn0.dist_min_a3t);
                    Yt = Math.Min(conn0.dist_min_a4c, conn0.dist_min_a4t);
                    p = Math.Min(Xt, Yt);
                    conn0.barra_incollata_a34 = Zt;

                    ci = 0;
                    ri++;
                    ArData[ri, ci++] = "colonna";
                    ArData[ri, ci++] = Math.Round(Xs, 0).ToString();
                    ArData[ri, ci++] = Math.Round(Ys, 0).ToString();
                    txt = "OK";
                    if (Ys > Xs) {
                        txt = "NoVer";
                        listError.Add("interasse a2 = " + Xs.ToString() + " < a2 limite = " + Ys.ToString() + " lato colonna");
                    }
                    ArData[ri, ci++] = txt;
                    ArData[ri, ci++] = Math.Round(Zt, 0).ToString();
                    ArData[ri, ci++] = Math.Round(p, 0).ToString();

                    txt = "OK";
                    if (p > Zt) {
                        txt = "NoVer";
                        listError.Add("distanza dal bordo minima a2,min = " + Zt.ToString() + " < a2,limite = " + p.ToString() + " lato colonna");
                    }
                    ArData[ri, ci++] = txt;
                }

                if (tipo_connessione == 1) {
                    // Beam side: the angle between rod and beam grain is 90° - Rxy, so 75° for a
                    // 15° beam. When both sides are checked, the stored spacing and edge values
                    // keep the smaller of the two sides.
                    conn0.barra_incollata_alfa = PI / 2 - Rxy;
                    conn0.calcola_dist_min(0, trave0.legno.rok, 0);
                    Xs = Math.Min(conn0.dist_a1, conn0.dist_a2);
                    Ys = Math.Min(conn0.dist_min_a1, conn0.dist_min_a2);
                    Xt = Math.Min(xysec[0, 0] - trave0.Pin[0], trave0.Pin[0] + trave0.L * cRxy - xysec[1, 0]) + ad1;
                    Zt = Math.Min(xysec[0, 1] - (trave0.Pin[1] - trave0.b / 2), trave0.Pin[1] + trave0.b / 2 - xysec[1, 1]) + ad2;
                    conn0.dist_a3 = Xt / cRxy;
                    Zt = Math.Min(Xt, Zt);
                    p = Math.Min(conn0.dist_min_a3c, conn0.dist_min_a3t);
                    Yt = Math.Min(conn0.dist_min_a4c, conn0.dist_min_a4t);
                    p = Math.Min(p, Yt);
                    if (trave1.esiste == 1) {
                        conn0.barra_incollata_a12 = Math.Min(conn0.barra_incollata_a12, Xs);
                        conn0.barra_incollata_a34 = Math.Min(conn0.barra_incollata_a34, Zt);
                    }
                    else {
                        conn0.barra_incollata_a12 = Xs;
                        conn0.barra_incollata_a34 = Zt;
                    }
                    ci = 0;
                    ri++;
                    ArData[ri, ci++] = "trave";
                    ArData[ri, ci++] = Math.Round(Xs, 0).ToString();
                    ArData[ri, ci++] = Math.Round(Ys, 0).ToString();
                    txt = "OK";
                    if (Ys > Xs) {
                        txt = "NoVer";
                        listError.Add("interasse a2 = " + Xs.ToString() + " < a2 limite = " + Ys.ToString() + " lato trave");
                    }
                    ArData[ri, ci++] = txt;
                    ArData[ri, ci++] = Math.Round(Zt, 0).ToString();
                    ArData[ri, ci++] = Math.Round(p, 0).ToString();

                    txt = "OK";
                    if (p > Zt) {
                        txt = "NoVer";
                        listError.Add("distanza dal bordo minima a2,min = " + Zt.ToString() + " < a2,limite = " + p.ToString() + " lato trave");
                    }
                    ArData[ri, ci++] = txt;
                }

                // A pass sets dist_status to 1 with an unflagged message. A failure sets it to 0,
                // adds a flagged heading and then every collected error line.
                if (listError.Count == 0) {
                    ssy = "";
                    popup1 += "  :  VERIFICA ";
                    unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, false);
                    conn0.dist_status = 1;
                }
                else {
                    popup1 += "  :  NON VERIFICA ";
                    unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, true);
                    conn0.dist_status = 0;
                    foreach (string ch in listError) {
                        unione.xml_add_msg_marked(ch, p1, popup1, titolo1, true);
                    }
                }
                listError.Clear();
                stampa_xml_crea_tabella(ref unione.XmlDoc, ref nodo1, nrighe, ncolsw, "tabella_distanze_connessioni",
                                                                           colsw, "c",
                                                                           bordi,
                                                                           "verifica distanze e interassi barre incollate",
                                                                           "", ArData);
                // The first cell of the title row is merged across all columns, and the second
                // row's two group headings are each merged across three cells.
                nodo2 = nodo1.ChildNodes[0].ChildNodes[0];
                ((System.Xml.XmlElement)nodo2).SetAttribute("merge", ncolsw.ToString() + "|1");
                ((System.Xml.XmlElement)nodo2).SetAttribute("style", "bold");

                nodo2 = nodo1.ChildNodes[1].ChildNodes[4];
                ((System.Xml.XmlElement)nodo2).SetAttribute("merge", "3|1");
                nodo2 = nodo1.ChildNodes[1].ChildNodes[1];
                ((System.Xml.XmlElement)nodo2).SetAttribute("merge", "3|1");
            }
            // dist_calcola_status sets conn0.dist_status. For connection type 0 that status is
            // reported here as the beam-side connector check.
            conn0.dist_calcola_status(ref unione, ref trave0);

            if (tipo_connessione == 0) {
                conn0.dist_calcola_status(ref unione, ref trave0);
                if (conn0.dist_status == 1) {
                    ssy = "";
                    popup1 = "Verifica distanze connettore lato trave  :  VERIFICA ";
                    unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, false);
                }
                else {
                    popup1 = "Verifica distanze connettore lato trave  :  NON VERIFICA ";
                    unione.xml_add_msg_marked(ssy, p1, popup1, titolo1, true);
                }
            }
            conn0.calcola_fu_fy();
            // The rod count is files across times rows: 3 × 2 gives 6. The load-duration and Kmod
            // values are refreshed on the global joint before the hole pattern is copied from the
            // connector and computed.
            conn0.numero_elementi = conn0.foratura.numero_file_trasv * conn0.foratura.numero_file_long;
            UnioneGlob.calcola_idurata_carico_min();
            UnioneGlob.calcola_Kmod();
            conn0.foratura.copia_da_connettore(ref conn0, 0);
            conn0.foratura.calcola_fori(1000, 0, ref VD, 0, 0);

            double[] asseNeutro = new double[3];

            // f24rk is the bearing enhancement factor for compression perpendicular to the grain
            // under the beam, from its depth and bearing length. It is also reused as a cap in the
            // column enhancement below.
            double f24rk = clFunctionsGen.kc90(ref trave0.legno, trave0.h, htrave0, -1, Rxy, false);
            double nef = conn0.nef();
            if (tipo_connessione == 0) nef = connAnc.nef();
            Zt = trave0.legno.E90m;
            Xt = f24rk * trave0.legno.fc90k;
            // A plate of size ysec by htrave0 stands for the contact face. It is passed by
            // reference to the neutral-axis routine with the beam's E90m and enhanced fc90k, and
            // later to the steel-timber strength routine.
            clPiastra p1piastra = new clPiastra();
            p1piastra.b = ysec;
            p1piastra.h = htrave0;
            p1piastra.s = 100;
            p1piastra.esterna = 1;
            func_calcola_asse_neutro(Zt, Xt, ref p1piastra, 0, 0, 0, 0, 0, 0, 0, 0, 0);
            double fvkR = conn0.barra_incollata_fvk_alfa();
            double AeffR = conn0.barra_incollata_Aeff();
            double beffR = conn0.barra_incollata_beff;
            double heffR = conn0.barra_incollata_heff;
            double Vrk = 0;
            double Vrk_trave1 = 0, Faxrk_vite1 = 0;
            double Vrk_gruppo = 0, Vrk_gruppo_lato_colonna = 0, legnoR_rok = 0;
            double Lp;
            // Lp is the rod length between the end of the column anchorage and the washer seat.
            Lp = conn0.Lnetta - conn0.barra_incollata_lad;
            // With a timber column, withdrawal comes from the column wood. Per-rod shear is
            // fvk·beff·heff, capped by the timber-to-timber result left in conn0.Vrk. Group shear
            // is per-rod shear times nef, and the column-side values are listed as messages.
            if (trave1.esiste == 1) {
                conn0.calcola_FaxRk(trave1.legno, 0, 0);
                Vrk = trave1.legno.fvk * beffR * heffR;
                legnoR_rok = conn0.FaxkRk;
                Vrk_gruppo = Vrk * conn0.numero_elementi;

                clTrave trave_crb=null;

                trave1.rifollamento_rid = 0.1;
                calcolo_Rd_UB_legno_legno(ref trave0, ref trave1, ref trave_crb, Lp, Lp, 0, ref conn0, ref unione, 999, 999, 999);
              
                Vrk = Math.Min(Vrk, conn0.Vrk);
                Vrk_gruppo = Vrk * nef;
                p1 = "dati_ancoraggi_colonna";
                titolo1 = "controlli";
                popup1 = "\n Dati resistenza connessione lato colonna";
                txt = "     resistenza caratteristica a taglio : fvk = " + Math.Round(fvkR, 2) + " Nmm2";
                unione.xml_add_msg(txt, p1, popup1, titolo1);
                txt = "     larghezza efficace  : beff = " + Math.Round(beffR, 2) + " mm";
                unione.xml_add_msg(txt, p1, popup1, titolo1);
                txt = "     larghezza efficace  : beff = " + Math.Round(beffR, 2) + " mm";
                unione.xml_add_msg(txt, p1, popup1, titolo1);
                txt = "     altezza efficace  : heff = " + Math.Round(heffR, 2) + " mm";
                unione.xml_add_msg(txt, p1, popup1, titolo1);
                txt = "     area efficace  : Aeff = " + Math.Round(AeffR, 2) + " mm2";
                unione.xml_add_msg(txt, p1, popup1, titolo1);
                txt = "     resist. caratteristica a taglio della singola barra  : Vrk,barra = " + Math.Round(Vrk / 1000, 2) + " kN";
                txt += " \n(mecc. collasso tipo " + conn0.modo_collasso + ")";
                unione.xml_add_msg(txt, p1, popup1, titolo1);
                txt = "     resist. caratteristica a estrazione della singola barra   : Nrk,barra = " + Math.Round(legnoR_rok / 1000, 2) + " kN";
                unione.xml_add_msg(txt, p1, popup1, titolo1);
                txt = "     numero barre efficaci  : neff = " + Math.Round(nef, 2) + " kN";
                unione.xml_add_msg(txt, p1, popup1, titolo1);

            }
            else {
                // Without a timber column (configuration 2, a concrete member) the rods' withdrawal
                // and shear values are taken from the beam's timber.
                conn0.calcola_FaxRk(trave0.legno, 0, 0);
                Vrk = trave0.legno.fvk * beffR * heffR;
                legnoR_rok = conn0.FaxkRk;
                Vrk_gruppo = Vrk * nef;
            }

            // For type 0 the beam side is treated as a bolted connection: steel-timber when no
            // column exists, timber-timber otherwise. Its withdrawal and shear per rod come from
            // the connector's results. For type 1 the glued values are scaled by Lp / lad; for
            // example, 50 kN with Lp = 400 and lad = 320 gives 62.5 kN.
            if (tipo_connessione == 0) {
                if (trave1.esiste == 0) {
                    calcolo_Rd_UB_acciaio_legno(ref trave0, trave0.h, 0, ref p1piastra,  1, ref conn0, ref unione, 1);
                }
                else {
                    clTrave trave_crb = null;
                    calcolo_Rd_UB_legno_legno(ref trave0, ref trave1, ref trave_crb, Lp, Lp, 0, ref conn0, ref unione, 999, 999, 999);
                }
                Vrk_trave1 = conn0.barra_incollata_Faxrk[4];
                Faxrk_vite1 = conn0.FvRk;
                Vrk_gruppo_lato_colonna = Faxrk_vite1 * conn0.numero_elementi;

            }
            else {
                Vrk_trave1 = legnoR_rok * Lp / conn0.barra_incollata_lad;
                Faxrk_vite1 = Vrk * Lp / conn0.barra_incollata_lad;
                Vrk_gruppo_lato_colonna = Vrk * conn0.numero_elementi;
            }
            
            p1 = "dati_ancoraggi_trave";
            titolo1 = "controlli";
            popup1 = "\n Dati resistenza connettori lato trave";
            txt = "     resist. caratteristica a taglio della singola barra  : Vrk,barra = " + Math.Round(Faxrk_vite1 / 1000, 2) + " kN";
            unione.xml_add_msg(txt, p1, popup1, titolo1);
            txt = "     resist. caratteristica a taglio complessiva   : Vrk,tot = " + Math.Round(Vrk_gruppo_lato_colonna / 1000, 2) + " kN";
            unione.xml_add_msg(txt, p1, popup1, titolo1);
            txt = "     resist. caratteristica a estrazione della singola barra   : Nrk,barra = " + Math.Round(Vrk_trave1 / 1000, 2) + " kN";
            unione.xml_add_msg(txt, p1, popup1, titolo1);
            // Recomputes the connector's resistance figures from the beam timber, the number of
            // holes and nef.
            conn0.calcola_caratteristiche_resistenza(ref trave0.legno, conn0.foratura.Fori.Count, nef);

            // Joint shear is the smaller of the group's glued shear and the beam-side per-rod
            // shear times nef. Compression is fc90k·ysec·htrave0·f24rk, or the angle-dependent
            // strength when inclined; for example, 2.5·160·310·1.5 ≈ 186 kN. Tension is the
            // smaller per-rod withdrawal times the rod count.
            Yt = Math.Min(Vrk_gruppo, Faxrk_vite1 * nef);

            Zt = trave0.legno.fc90k * ysec * htrave0 * f24rk;
            double fck_alfa = trave0.legno.fck_alfa(Rxy, f24rk);
            if (Rxy != 0) Zt = fck_alfa * ysec * htrave0 * f24rk;
            Xt = Math.Min(legnoR_rok, Vrk_trave1) * conn0.numero_elementi;
          
            p1 = "dati_ancoraggi_min";
            titolo1 = "controlli";
            popup1 = "\n Dati resistenze caratteristiche";
            txt = "     resist. caratteristica a taglio unione  : Vrk= " + Math.Round(Yt / 1000, 2) + " kN";
            unione.xml_add_msg(txt, p1, popup1, titolo1);

            txt = "     resist. caratteristica a trazione unione : Nrk,t = " + Math.Round(Xt / 1000, 2) + " kN";
            unione.xml_add_msg(txt, p1, popup1, titolo1);

            txt = "     resist. caratteristica a compressione unione : Nrk,c = " + Math.Round(Zt / 1000, 2) + " kN";
            unione.xml_add_msg(txt, p1, popup1, titolo1);


            p1 = "Verifiche_connessioni";
            popup1 = "\n\n Caratteristiche di resistenza";
            titolo1 = "verifica";

            List<clCarico> carichi = new List<clCarico>();

            // The adhesive requirements text is appended to the extra print section every time the
            // check runs.
            txt = "CARATTERISTCICHE ADESIVO DI INCOLLAGGIO";
            nodo1 = stampa_xml_addText(txt, ref unione.xStampaExtra, "", "H1", 0, "", "l", null);
            ((System.Xml.XmlElement)nodo1).SetAttribute("insertafter", "");
            txt = "Adesivo come da norme UNI EN 301 (fenolici ed amminoplastici) e UNI EN 15425 (poliuretanici monocomponente).\n";
            txt += "In alterantiva è possibile utilizzare adesivi equivalenti che forniscono prestazioni non peggiori di quelle di un adesivo fenolico";
            txt += "od amminoplastico approvato secondo la norma UNI EN 301, anche in relazione allo scorrimento viscoso (da verificare tramite idonee prove comparative";
            txt += "o evidenze bibliografiche)";
            nodo1 = stampa_xml_addText(txt, ref unione.xStampaExtra, "", "p", 0, "", "l", null);
            ((System.Xml.XmlElement)nodo1).SetAttribute("insertafter", "");

            // The per-combination checks run only with automatic checking on. Otherwise the method
            // goes straight to drawing, and the status fields are not touched.
            if (VerificaAutomatica) {
                trave1.carichi_stampa = 0;
                trave0.carichi_stampa = 0;

                // Column loads are rotated into the joint axes by swapping Fx with Fy and Mx with
                // My, while Fz and Mz stay. When the display flags do not already show the column
                // loads they are switched and the tree is rebuilt with compila_TV.
                if (configcarichi.Contains("c") || configcarichi =="1" ) {
                    foreach (clCarico carico in trave1.carichi) {
                        carico.classe_servizio = unione.classe_servizio;
                        clCarico cl = clFunctionsGen.carico_get_da_opt(carico, trave1.Carichi_opt_verifica_carichi);
                        clCarico sec = new clCarico();
                        sec.copia_da_carico(cl);
                        sec.Fx = cl.Fy;
                        sec.Fy = cl.Fx;
                        sec.Fz = cl.Fz;
                        sec.Mx = cl.My;
                        sec.My = cl.Mx;
                        sec.Mz = cl.Mz;
                        carichi.Add(sec);
                    }
                    trave1.carichi_stampa = 1;
                    unione.carichi_tipo = 1;
                    unione.carichi_nodo_stampa = 0;
                    if (trave1.carichi_show == 0 ) {
                        trave0.carichi_show = 0;
                        unione.carichi_nodo_show = 0;
                        trave1.carichi_show = 1;
                        unione.carichi_tipo = 1;
                        compila_TV("");
                    }
                }
                // Nodal loads are copied unchanged. A configcarichi string containing both "c" and
                // "n" adds both sets, so each is checked.
                if (configcarichi.Contains("n") || configcarichi == "0") {
                    foreach (clCarico carico in unione.carichiNodo) {
                        clCarico cl = new clCarico();
                        cl.copia_da_carico(carico);
                        cl.Fx = carico.Fx;
                        cl.Fy = carico.Fy;
                        cl.Fz = carico.Fz;
                        cl.Mx = carico.Mx;
                        cl.My = carico.My;
                        cl.Mz = carico.Mz;
                        carichi.Add(cl);
                    }
                    trave1.carichi_stampa = 0;
                    unione.carichi_nodo_stampa = 1;
                    unione.carichi_tipo = 0;
                    if (trave1.carichi_show == 1 || unione.carichi_tipo == 1 || unione.carichi_nodo_show == 0) {
                        trave0.carichi_show = 0;
                        unione.carichi_nodo_show = 1;
                        unione.carichi_tipo = 0;
                        trave1.carichi_show = 0;
                        compila_TV("");
                    }
                }
                if (carichi.Count > 0) {
                    p1 = "Verifiche_connessioni";
                    popup1 = "\n\n Verifica resistenza unione";
                    titolo1 = "verifica";
                    txt = "verifica connessioni : ";
                    ci = 0;
                    ri = 0;
                    double status = 1000;
                    // AeffCont is the plain geometric contact area. areaContatto, built on the
                    // effective bearing length, is used only for pure compression.
                    double AeffCont = htrave0 * ysec;

                    nodo1 = unione.xStampaExtra.SelectSingleNode("tabella[@nome='tabella_verifiche_connessioni']");
                    if (nodo1 == null) {
                        txt = "VERIFICA RESISTENZA CONNESSIONI";
                        nodo2 = stampa_xml_addText(txt, ref unione.xStampaExtra, "", "H1", 0, "", "l", null);
                        ((System.Xml.XmlElement)nodo2).SetAttribute("insertafter", "");
                        // The 14-row legend is written only the first time the table is created;
                        // later runs reuse the existing node and only refill the data.
                        ArData = new string[14, 2];
                        ri = 0;
                        ci = 0;
                        ArData[ri++, ci] = "cmb";
                        ArData[ri++, ci] = "Fst";
                        ArData[ri++, ci] = "Fax,d";
                        ArData[ri++, ci] = "sd,c";
                        ArData[ri++, ci] = "fcd,c";
                        ArData[ri++, ci] = "sd,t";
                        ArData[ri++, ci] = "fcd,t";
                        ArData[ri++, ci] = "Ac";
                        ArData[ri++, ci] = "Vsd";
                        ArData[ri++, ci] = "Vrd";
                        ArData[ri++, ci] = "cVN";
                        ArData[ri++, ci] = "c.sic";
                        ArData[ri++, ci] = "status";
                        ArData[ri++, ci] = "nota";

                        ci = 1;
                        ri = 0;
                        ArData[ri++, ci] = "numero della combinazione di carico";
                        ArData[ri++, ci] = "sollecitazione di trazione di progetto massima sulla barra più sollecitata [kN]";
                        ArData[ri++, ci] = "resistenza di progetto a trazione/estrazione della singola barra [kN]";
                        ArData[ri++, ci] = "tensione sigma di compressione parallela alle fibre nella colonna [N/mm2]\n Nel caso di compressione semplice viene confrontata con fcd,c";
                        ArData[ri++, ci] = "resistenza di progetto a compressione parallela alle fibre nella colonna [N/mm2]";
                        ArData[ri++, ci] = "tensione sigma di compressione  ortogonale alle fibre nella trave [N/mm2]";
                        ArData[ri++, ci] = "resistenza di progetto a compressione ortogonale alle fibre nella trave [N/mm2]";
                        txt = "area della zona compressa [cm2] \n (Nel caso di presso-flessione si assume per  il legno in compressione un comportamento tipo \"stress-block\"";
                        txt += " e il coeff. di sicurezza della verifica è rappresentato dal rapportto tra";
                        txt += " Acontatto / Ac, \n dove Acontatto = area superficie di contatto tra elementi =";
                        txt += " (bxh) = " + Math.Round(ysec, 0) + "x" + Math.Round(htrave0, 0) + " = " + Math.Round(AeffCont, 0) + " mm2";
                        if (ltrave0 > htrave0) txt += "\nPer la trave si considera una lungh. appoggio efficace Leff = " + Math.Round(ltrave0, 0) + " mm\n" + " (Aeff = " + Math.Round(areaContatto, 0) + " mm2)";
                        ArData[ri++, ci] = txt;
                        ArData[ri++, ci] = "Taglio risultante complessivo di progetto (taglio+torsione) agente sulla barra più sollecitata [kN] calcolato dividendo per il numero totale di barre (il numero efficace lato trave è tenuto in conto nel calcolo della resistenza a taglio lato trave : Vrk,trave = Vrh * nef / num.tot)";
                        ArData[ri++, ci] = "Taglio resistente di progetto della singola barra, calcolato come minimo tra le resistenze a taglio :\n - Vrk, res = " + Math.Round(Vrk_gruppo / (1000 * conn0.numero_elementi), 2) + " kN : ";
                        ArData[ri - 1, ci] += "lato resinatura (n.conn.eff = " + conn0.numero_elementi + ")\n";

                        ArData[ri - 1, ci] += "- Vrk,trave,eff = Vrk,trave * nef / num.tot barre = " + Math.Round(Faxrk_vite1 * nef / (conn0.numero_elementi * 1000), 2) + " kN ";
                        ArData[ri - 1, ci] += "lato trave (n.conn.eff = " + Math.Round(nef, 3) + ", Vrk,trave = " + Math.Round(Vrk_gruppo_lato_colonna / 1000, 2) + " kN)\n";

                        ArData[ri++, ci] = "coeff. di combinazione taglio-trazione (verif. <= 1)";
                        ArData[ri++, ci] = "coeff. di sicurezza della combinazione";
                        ArData[ri++, ci] = "risultato verifiche";
                        ArData[ri++, ci] = "nel caso di compressione pura Ac = area di contatto e le sigma calcolate = Nsd/Ac \nnel presenza di flessione Mx e/My si assume un comportamento tipo stress-block e le tensioni corrispondono a fcd agenti su un area ridotta Ac";
                    
                        nodo2 = stampa_xml_tab_legenda_gen(ref unione, ref unione.xStampaExtra, ArData, "legenda verifica unione", "verifica_unione",
                                                                               "legenda verifica unione");
                        unione.xStampaExtra.AppendChild(nodo2);

                        if (unione.stampa_num_max_verifiche > 0) {
                            txt = "Si riportano di seguito i risultati delle verifiche per la combinazione di calcolo più gravosa (inviluppo).\n";
                            nodo2 = stampa_xml_addText(txt, ref unione.xStampaExtra, "", "p", 0, "", "l", null);
                            ((System.Xml.XmlElement)nodo2).SetAttribute("insertafter", "");
                        }

                        nodo1 = unione.XmlDoc.CreateElement("tabella");
                        unione.xStampaExtra.AppendChild(nodo1);
                    }
                    ((System.Xml.XmlElement)nodo1).SetAttribute("align", allineamentoTabella);
                    ((System.Xml.XmlElement)nodo1).SetAttribute("border", bordi);
                    ncolsw = 13;
                    colsw = "";
                    colsw = "30|";
                    for (ci = 0; ci < ncolsw - 1; ci++) {
                        colsw += "40|";
                    }
                    colsw += "50|";
                    ((System.Xml.XmlElement)nodo1).SetAttribute("colsw", colsw);
                    // One row per combination after three heading rows; RigaPartenza marks the
                    // first data row. num_cmb_crit = -1 forces the first combination to be taken
                    // as critical.
                    nrighe = carichi.Count + 3;
                    int RigaPartenza = 3;
                    unione.num_cmb_crit = -1;
                    ArData = new string[nrighe, ncolsw];
                    ri = 0;
                    ArData[ri, 0] = "verifica connessioni";
                    ci = 0;
                    ri++;
                    ArData[ri, ci++] = "cmb";
                    ArData[ri, ci++] = "Fst";
                    ArData[ri, ci++] = "Fax,d";
                    ArData[ri, ci++] = "sd,c";
                    ArData[ri, ci++] = "fcd,c";
                    ArData[ri, ci++] = "sd,t";
                    ArData[ri, ci++] = "fcd,t";
                    ArData[ri, ci++] = "Ac";
                    ArData[ri, ci++] = "Vsd";
                    ArData[ri, ci++] = "Vrd";
                    ArData[ri, ci++] = "cVN";
                    ArData[ri, ci++] = "c.sic";
                    ArData[ri, ci++] = "status";
                    ci = 0;
                    ri++;
                    ArData[ri, ci++] = "n.";
                    ArData[ri, ci++] = "[kN]";
                    ArData[ri, ci++] = "[kN]";
                    ArData[ri, ci++] = "[N/mm2]";
                    ArData[ri, ci++] = "";
                    ArData[ri, ci++] = "[kN]";
                    ArData[ri, ci++] = "[kN]";
                    ArData[ri, ci++] = "[cm2]";
                    ArData[ri, ci++] = "[kN]";
                    ArData[ri, ci++] = "[kN]";
                    ArData[ri, ci++] = "";
                    ArData[ri, ci++] = "";
                    ArData[ri, ci++] = "verif.";


                    // Column bearing enhancement: 1 + min(f24rk - 1, 0.5·p/h), where p is the
                    // column material left beyond the contact on each side; the smaller side wins.
                    // For example, h1 = 300 with contact from -80 to 80 gives p = 70 and a factor
                    // of about 1.117. The same is done across y with b.
                    p = trave1.h / 2 - xysec[1, 0];
                    double fcdt90fati_x = 1 + Math.Min(f24rk - 1, 0.5 * p / trave1.h);
                    p = trave1.h / 2 + xysec[0, 0];
                    fcdt90fati_x = Math.Min(fcdt90fati_x, 1 + Math.Min(f24rk - 1, 0.5 * p / trave1.h));

                    p = trave1.b / 2 - xysec[1, 1];
                    double fcdt90fati_y = 1 + Math.Min(f24rk - 1, 0.5 * p / trave1.b);
                    p = trave1.b / 2 + xysec[0, 1];
                    fcdt90fati_y = Math.Min(fcdt90fati_y, 1 + Math.Min(f24rk - 1, 0.5 * p / trave1.b));

                    // Per-rod design bases: the smaller tension resistance, and the joint shear
                    // divided by the rod count.
                    Xt = Math.Min(legnoR_rok, Vrk_trave1);
                    Yt = Math.Min(Vrk_gruppo, Faxrk_vite1 * nef) / conn0.numero_elementi;

                    // xBarre is the lever from the compressed edge to the farthest file: the file
                    // span plus one margin. For example, htrave0 = 310 with three files at 100
                    // gives 200 + 55 = 255. yBarre is the same across the width.
                    Xs = conn0.dist_a1 * (conn0.foratura.numero_file_trasv - 1);
                    Ys = (htrave0 - Xs) / 2;
                    double xBarre = Xs + Ys;
                    double nFileLong = conn0.foratura.numero_file_long;

                    double fl = 1d * ysec;

                    Xs = conn0.dist_a2 * (conn0.foratura.numero_file_long - 1);
                    Ys = (ysec - Xs) / 2;
                    double yBarre = Xs + Ys;

                    double nFileTrasv = conn0.foratura.numero_file_trasv;
                    double fb = 1d * htrave0;

                    // The stiffness for the neutral-axis solve is the smaller of the column's E005
                    // and the beam's E90m.
                    double EcRk = Math.Min(trave1.legno.E005, trave0.legno.E90m);


                    // A plate of contact size with the rod pattern centred on it. It is used with
                    // VD2 and the neutral-axis routine to get the rod tension under bending.
                    clPiastra pf = new clPiastra();
                    pf.b = fl;
                    pf.h = fb;
                    clForatura forp = new clForatura();
                    forp.copia_da_connettore(ref conn0, 0);
                    pf.Forature.Add(forp);
                    Ys = conn0.dist_a1 * (conn0.foratura.numero_file_trasv - 1);
                    Xs = conn0.dist_a2 * (conn0.foratura.numero_file_long - 1);
                    conn0.foratura.copia_da_connettore(ref conn0, 0);
                    Xs = 0.5 * (pf.b - Xs);
                    Ys = 0.5 * (pf.h - Ys);
                    forp.Pin = new double[2] { Xs, Ys };
                    forp.calcola_fori(10000, PI / 2, ref VD2, 0, 0);

                    double statusParz = 999;
                    double minMaxStatus = 999;
                    status = 999;
                    List<string> errorlist = new List<string>();

                    // The class string passed to the safety factor is kept only if every present
                    // member's class contains "gl". The DM2018 column is zeroed if any present
                    // member has 0.
                    string classeTravi = trave0.legno.classe;
                    int colonnaDM2018 = trave0.legno.colonna_DM2018;
                    foreach (clTrave t in unione.travi) {
                        if (t != null && t.esiste != 0) {
                            if (!t.legno.classe.ToLower().Contains("gl")) {
                                classeTravi = "";
                            }
                            if (t.legno.colonna_DM2018 == 0) {
                                colonnaDM2018 = 0;
                            }
                        }
                    }
                    foreach (clCarico carico in carichi) {
                        oper = "";
                        cat = "";
                        carico.classe_servizio = unione.classe_servizio;
                        // kw combines kmod, the material safety factor and the seismic/ductility
                        // settings into a single design multiplier. It is applied to every
                        // characteristic strength below.
                        double kmod = carico.Kmod(unione.Norma);
                        double gamma_m = carico.gammaMu(unione.Norma, classeTravi, colonnaDM2018, unione.gM_sism_2018, 1);
                        double kw = clFunctionsGen.cw(kmod, gamma_m, unione.beta_cicl_sism, carico.combinazione_tipo, unione.duttilita_richiesta, unione.FC);
                        double fcd_min = Math.Min(trave0.legno.fc90k, trave1.legno.fc0k) * kw;
                        double Vrd = Yt * kw / 1000;
                        statusParz = 999;
                        minMaxStatus = 999;
                        ci = 0;
                        ri++;
                        ArData[ri, ci++] = carico.numero.ToString();
                        double fcd_t = trave0.legno.fc90k * kw;
                        double fcd_c = trave1.legno.fc0k * kw;
                        double sd_c = 0;
                        double sd_t = 0;
                        // Fz below zero is compression (nx), and Fz above zero is tension (Nsdt),
                        // both in kN.
                        nx = Math.Max(0, -carico.Fz);
                        double Nsdt = Math.Max(0, carico.Fz);
                        double Faxd = Xt * kw / 1000;
                        double statusCompr = 999;
                        double Acomp;
                        // Pure axial load: tension is shared equally by the rods. Beam stress is
                        // compression over areaContatto·f24rk, and column stress uses the contact
                        // enlarged by both column factors. For example, 100 kN on 160·310 with
                        // f24rk = 1.5 gives about 1.34 N/mm².
                        if (carico.Mx == 0 && carico.My == 0) {
                            Nsdt /= conn0.numero_elementi;
                            Acomp = areaContatto;
                            Xs = Acomp * f24rk;
                            sd_t = nx * 1000 / Xs;
                            Xs = ysec * fcdt90fati_x * htrave0 * fcdt90fati_y;
                            sd_c = nx * 1000 / Xs;
                            if (sd_c > 0) statusCompr = fcd_c / sd_c;
                            if (sd_t > 0) statusCompr = Math.Min(statusCompr, fcd_t / sd_t);
                        }
                        else {
                            // With bending, the compression is taken as a stress block. Solving
                            // the moment balance gives a compressed depth xc = xBarre·(1 - sqrt(1
                            // - r)), with r capped at 1. For example, M = 5 kNm, N = 0, fcd = 2,
                            // fl = 160 and xBarre = 255 give r ≈ 0.48 and xc ≈ 71, so the file
                            // tension is about 22.8 kN spread over the rows.
                            double Nc = -carico.Fz * 1000;
                            double Msd = Math.Abs(carico.Mx) * 1e6;
                            Xs = 2 * Msd + Nc * (2 * xBarre - fb);
                            Ys = fcd_min * fl * xBarre * xBarre;
                            Xs = Math.Sqrt(1 - Math.Min(1, Xs / Ys));
                            double xc = xBarre * (1 - Xs);
                            double Ft_x = fcd_min * fl * xc - Nc;
                            Ft_x /= nFileLong;
                            Msd = Math.Abs(carico.My) * 1e6;
                            Xs = 2 * Msd + Nc * (2 * yBarre - fl);
                            Ys = fcd_min * fb * yBarre * yBarre;
                            Xs = Math.Sqrt(1 - Math.Min(1, Xs / Ys));
                            double yc = yBarre * (1 - Xs);
                            double Ft_y = fcd_min * fb * yc - Nc;
                            Ft_y /= nFileTrasv;
                            Nsdt = (Ft_x + Ft_y) / 1000;
                            // The compressed area is xc·yc. The neutral-axis routine's force then
                            // replaces the stress-block tension whenever its text is not "NaN",
                            // clamped at zero.
                            Acomp = xc * yc;
                            asseNeutro = func_calcola_asse_neutro(EcRk, fcd_min, ref pf, 0, 0, 0, 0, Faxd, carico.My, carico.Mx, carico.Fz, 0);
                            Xs = asseNeutro[1] / 1000;
                            if (clFunctionsGen.string_is_number(Xs.ToString()) && Xs > Nsdt) Nsdt = Xs;
                            if (!Xs.ToString().ToLower().StartsWith("n")) Nsdt = Math.Max(0, Xs);
                            // Under bending the safety is contact area over compressed area. The
                            // column stress is shown at fcd,c, raised in proportion when the
                            // compressed area exceeds the contact. With no contact area at all the
                            // check is forced to fail, with 9999 stresses.
                            if (Acomp > 0) statusCompr = AeffCont / Acomp;
                            sd_c = fcd_c;
                            sd_t = fcd_t / f24rk;
                            if (Acomp > AeffCont) sd_c = fcd_c * Acomp / AeffCont;
                            if (AeffCont == 0 && Acomp > 0) {
                                statusCompr = 0;
                                sd_c = 9999;
                                sd_t = 9999;
                            }
                        }
                        Nsdt = Math.Max(0, Nsdt);
                        if (Nsdt > 0) {
                            // Each partial check's safety ratio feeds minMaxStatus, the smallest
                            // ratio for this combination. Any ratio below 1 adds a reason line to
                            // cat.
                            statusParz = Faxd / Nsdt;
                            if (statusParz < minMaxStatus) minMaxStatus = statusParz;
                            if (statusParz < 1) {
                                cat += "\n    - trazione eccessiva nella singola barra : Nsdt = " + Math.Round(Nsdt, 2) + " > Fax,d = " + Math.Round(Faxd, 2) + " [kN]";
                            }
                        }
                        ArData[ri, ci++] = Math.Round(Nsdt, 2).ToString();
                        ArData[ri, ci++] = Math.Round(Faxd, 2).ToString();
                        statusParz = Math.Min(999, statusCompr);
                        minMaxStatus = Math.Min(minMaxStatus, statusParz);
                        if (statusParz < 1) {
                            cat += "\n    - compressione eccessiva nella zona di contatto : \n";
                            if (sd_c > fcd_c) {
                                cat += "           colonna -> sigma,c = " + Math.Round(sd_c, 2) + " | fcd,c = " + Math.Round(fcd_c, 2) + " [N/mm2] \n";
                            }
                            if (sd_t > fcd_t) {
                                cat += "           trave   -> sigma,t = " + Math.Round(sd_t, 2) + " | fcd,t = " + Math.Round(fcd_t, 2) + " [N/mm2] \n";
                            }
                            if (Acomp > AeffCont) {
                                cat += "           Acomp = " + Math.Round(Acomp / 100, 1) + " | A contatto = " + Math.Round(AeffCont / 100, 2) + " | Aeff = " + Math.Round(areaContatto / 100, 2) + " cm2";
                            }
                        }
                        ArData[ri, ci++] = Math.Round(sd_c, 2).ToString();
                        ArData[ri, ci++] = Math.Round(fcd_c, 2).ToString();
                        ArData[ri, ci++] = Math.Round(sd_t, 2).ToString();
                        ArData[ri, ci++] = Math.Round(fcd_t, 2).ToString();
                        ArData[ri, ci++] = Math.Round(Acomp / 100, 2).ToString();
                        // Vsd_max returns the shear on the most loaded rod from in-plane forces
                        // and torsion, in newtons, converted here to kN.
                        double Vsd = conn0.Vsd_max(carico.Fx, carico.Fy, carico.Mz, 0, ref VD, -1, 0, 0) / 1000;
                        if (Vsd > 0) {
                            statusParz = Math.Min(999, Vrd / Vsd);
                            minMaxStatus = Math.Min(minMaxStatus, statusParz);
                            if (statusParz < 1) {
                                cat += "\n    - taglio sulla singola barra eccessivo : Vsd = " + Math.Round(Vsd, 2) + " > Vrd = " + Math.Round(Vrd, 2) + " [kN]";
                            }
                        }
                        ArData[ri, ci++] = Math.Round(Vsd, 2).ToString();
                        ArData[ri, ci++] = Math.Round(Vrd, 2).ToString();
                        // Tension-shear interaction is (N/Nr)² + (V/Vr)², each term capped at 999.
                        // For example, 0.6 and 0.5 give 0.61, so the ratio is 1.64. It is applied
                        // only when both tension resistance and shear are nonzero.
                        Xs = Math.Min(999, Nsdt / Faxd);
                        Ys = Math.Min(999, Vsd / Vrd);
                        if (Vrd == 0) cat += "\n    - Vrd = 0";
                        if (Faxd == 0) cat += "\n    - Faxd = 0";
                        double cVN = Xs * Xs + Ys * Ys;
                        if (Faxd * Vsd != 0) {
                            statusParz = Math.Min(999, 1 / cVN);
                            minMaxStatus = Math.Min(minMaxStatus, statusParz);
                            if (statusParz < 1) {
                                cat += "\n    - non verifica per azione combinata trazione/taglio : cVN = " + Math.Round(cVN, 2) + " > 1";
                            }
                        }
                        ArData[ri, ci++] = Math.Round(cVN, 2).ToString();
                        // The combination with the lowest safety becomes the critical one; the
                        // first combination is always taken because of the -1 start.
                        if (minMaxStatus < status || unione.num_cmb_crit == -1) {
                            status = minMaxStatus;
                            unione.num_cmb_crit = carico.numero;
                        }
                        if (carico.combinazione_tipo == 2) {
                            // Seismic combinations (type 2) track their own minimum, where a
                            // negative stored value means none has been recorded yet.
                            if (unione.status_verifica_csic_sism < 0 || (unione.status_verifica_csic_sism > minMaxStatus && minMaxStatus >= 0)) {
                                unione.status_verifica_csic_sism = minMaxStatus;
                            }
                        }
                        txt = "OK";
                        if (cat.Length > 0 && oper.Length > -1) {
                            cat = "comb. num. " + carico.numero.ToString() + " NON VERIFICA : " + cat;
                        }
                        // Any reason line marks the combination as failed and keeps its text for
                        // the message list below.
                        if (oper.Length + cat.Length > 0) {
                            txt = "No verif.";
                            errorlist.Add(oper + cat);
                        }
                        ArData[ri, ci++] = Math.Round(minMaxStatus, 2).ToString();
                        ArData[ri, ci++] = txt;
                    }


                    // The overall safety is the lowest over all combinations, and
                    // status_verifica_str is 1 only when it reaches 1.
                    unione.status_verifica_csic = status;

                    unione.status_verifica_str = 1;
                    if (unione.status_verifica_csic < 1) unione.status_verifica_str = 0;

                    // sintesi delle sollecitazioni
                    if (unione.stampa_num_max_verifiche > 0) {
                        // When a print limit is set, the table is condensed around the critical
                        // combination.
                        ArData = clFunctionsGen.ArrData_Tabulato_sintesi(ArData, RigaPartenza, 1, unione.num_cmb_crit, 0);
                    }
                    txt = "VERIFICA";
                    if (status < 1) txt = "Non Verifica";

                    ArData[0, 0] += "   status verifica  :  " + txt + "   |   coeff. sic. min = " + Math.Round(status, 2);
                    stampa_xml_crea_tabella(ref unione.XmlDoc, ref nodo1, ArData.GetLength(0), ncolsw,
                                                                           "tabella_verifica_sollecitazioni",
                                                                           colsw, "c",
                                                                           bordi,
                                                                           "verifica sollecitazioni",
                                                                           "",
                                                                           ArData);
                    // The title cell spans the whole row, and the unit cell in the fourth column
                    // of the third row spans two columns.
                    nodo2 = nodo1.ChildNodes[0].ChildNodes[0];
                    ((System.Xml.XmlElement)nodo2).SetAttribute("merge", ncolsw.ToString() + "|1");
                    ((System.Xml.XmlElement)nodo2).SetAttribute("style", "bold");
                    nodo2 = nodo1.ChildNodes[2].ChildNodes[3];
                    ((System.Xml.XmlElement)nodo2).SetAttribute("merge", "2|1");

                    if (errorlist.Count > 0) {
                        txt = " verifica connessione : NON VERIFICA (c. sic. min = " + Math.Round(status, 2) + ")";
                        unione.xml_add_msg_marked(txt, p1, popup1, titolo1, true);
                        foreach (string ch in errorlist) {
                            unione.xml_add_msg_marked(ch, p1, popup1, titolo1, true);
                        }
                    }
                    else {
                        txt = " verifica connessione : VERIFICA (c. sic. min = " + Math.Round(status, 2) + ")";
                        unione.xml_add_msg(txt, p1, popup1, titolo1);
                    }

                }
            }

            // Drawing starts here. VD1 is cleared and separate blocks are created for the plan
            // (Vxy), the elevation (Vxz) and the side view (Vyz), which are inserted and laid out
            // at the end.
            VD1.CreateInstance(VdConstObjectType.vdObjectMatrix);
            clear_VD1();

            VD1.ActiveDocument.Blocks.Add("blktemp", P0);
            vdBlock blockcss = VD1.ActiveDocument.Blocks.Add("blk_Vxy", P0);
            vdBlock blockConn = VD1.ActiveDocument.Blocks.Add("blk_Vxz", P0);
            vdBlock blockVyz = VD1.ActiveDocument.Blocks.Add("blk_Vyz", P0);

            // The pen style applied below to the edges that lie under the beam in plan and to the
            // washer seat lines.
            const VdConstPen penTratteggio = (VdConstPen)102;

            double ad, ay;
            ad = 10d;
            ay = 30;
            // Shared dimension style: text height 10, no arrows, and extension lines reaching ay -
            // 3 toward the offset line.
            DimStyle2.TextVerJust = VdConstDimTextVerJust.vdJust_Above;
            DimStyle2.TextHeight = ad;
            DimStyle2.ArrowSize = 2;
            DimStyle2.ArrowName = "VDDIM_NONE";
            DimStyle2.ExtLineDist1 = 3;
            DimStyle2.ExtLineDist2 = ay - 3;


            // Plan corners: P1tav and P2tav span the beam, P3tav and P4tav the column. Pins is
            // left on the column's minimum corner for the rectangle below.
            Pins[0] = trave0.Pin[0];
            Pins[1] = trave0.Pin[1] - trave0.b / 2;
            double[] P1tav = new double[2] { Pins[0], Pins[1] };
            Pins[0] = trave0.Pin[0] + trave0.L * cRxy;
            Pins[1] = trave0.Pin[1] + trave0.b / 2;
            double[] P2tav = new double[2] { Pins[0], Pins[1] };
            Pins[0] = trave1.Pin[0] - trave1.h / 2;
            Pins[1] = trave1.Pin[1] - trave1.b / 2;
            double[] P3tav = new double[2] { Pins[0], Pins[1] };
            Pins[0] = trave1.Pin[0] + trave1.h / 2;
            Pins[1] = trave1.Pin[1] + trave1.b / 2;
            double[] P4tav = new double[2] { Pins[0], Pins[1] };
            Pins[0] = trave1.Pin[0] - trave1.h / 2;
            Pins[1] = trave1.Pin[1] - trave1.b / 2;

            vdRect rect0tavella = blockcss.AddRect(Pins, trave1.h, trave1.b);
            if (trave1.esiste == 1) rect0tavella.LayerName = trave1.layername;
            if (asta0.esiste == 1) rect0tavella.LayerName = asta0.layername;

            double Lb = trave0.L * cRxy;
            Pins[0] = trave0.Pin[0];
            Pins[1] = trave0.Pin[1] - trave0.b / 2;
            vdRect rect1trave = blockcss.AddRect(Pins, Lb, trave0.b);
            rect1trave.LayerName = trave0.layername;

            // The plan outlines of column and beam are intersected. With no crossing and the
            // column's lower edge inside the beam width, the column is hidden and drawn dashed.
            double[,] int2 = (double[,])rect0tavella.IntersectWith((vdFigure)rect1trave, 0);
            if (int2 == null && P3tav[1] < P2tav[1] && P3tav[1] > P1tav[1]) rect0tavella.PenStyle = penTratteggio;
            vdPolyline pliners;
            double i3double, i4double;
            if (int2 != null) {
                // Four crossing points mean the beam passes fully over the column. The column is
                // redrawn as four polylines, solid outside the beam and dashed beneath it, and the
                // original rectangle is erased.
                if (int2.GetLength(0) == 4) {
                    Pins = new double[2] { P3tav[0], P2tav[1] };
                    pliners = blockcss.AddPolyLine(Pins);
                    pliners.AppendVertex(Pins);
                    pliners.AppendVertex(new double[2] { P3tav[0], P4tav[1] });
                    pliners.AppendVertex(new double[2] { P4tav[0], P4tav[1] });
                    pliners.AppendVertex(new double[2] { P4tav[0], P2tav[1] });
                    pliners.LayerName = rect0tavella.LayerName;

                    Pins = new double[2] { P4tav[0], P2tav[1] };
                    pliners = blockcss.AddPolyLine(Pins);
                    pliners.LayerName = rect0tavella.LayerName;
                    pliners.AppendVertex(Pins);
                    Pins = new double[2] { P4tav[0], P1tav[1] };
                    pliners.AppendVertex(Pins);
                    pliners.PenStyle = penTratteggio;
                    pliners.LineTypeScale = trave0.b / 10;

                    pliners = blockcss.AddPolyLine(Pins);
                    pliners.AppendVertex(Pins);
                    pliners.AppendVertex(new double[2] { P4tav[0], P3tav[1] });
                    pliners.AppendVertex(new double[2] { P3tav[0], P3tav[1] });
                    Pins = new double[2] { P3tav[0], P1tav[1] };
                    pliners.AppendVertex(Pins);
                    pliners.LayerName = rect0tavella.LayerName;

                    pliners = blockcss.AddPolyLine(Pins);
                    pliners.LayerName = rect0tavella.LayerName;
                    pliners.AppendVertex(Pins);
                    Pins = new double[2] { P3tav[0], P2tav[1] };
                    pliners.AppendVertex(Pins);
                    pliners.PenStyle = penTratteggio;
                    pliners.LineTypeScale = trave0.b / 10;

                    rect0tavella.Erase();
                }
                else if (int2.GetLength(0) == 2) {
                    // uno spigolo complanare all asta perpendicolare
                    i3double = Math.Round(int2[0, 1], 2);
                    // Two crossing points mean a column edge lines up with a beam edge. The column
                    // is split at the rounded crossing points into a solid part and a dashed part,
                    // depending on which side lies under the beam.
                    i4double = Math.Round(int2[1, 1], 2);
                    if (i3double == i4double && P3tav[0] == i3double) {
                        Pins = new double[2] { Math.Round(int2[1, 0], 2), Math.Round(int2[1, 1], 2) };
                        pliners = blockcss.AddPolyLine(Pins);
                        pliners.LayerName = rect0tavella.LayerName;
                        pliners.AppendVertex(Pins);
                        pliners.AppendVertex(new double[2] { P3tav[0], P4tav[1] });
                        pliners.AppendVertex(new double[2] { P4tav[0], P4tav[1] });
                        pliners.AppendVertex(new double[2] { Math.Round(int2[0, 0], 2), Math.Round(int2[0, 1], 2) });
                        if (P4tav[1] <= int2[0, 1]) {
                            pliners.PenStyle = penTratteggio;
                            pliners.LineTypeScale = trave0.b / 10;
                        }
                        Pins = new double[2] { Math.Round(int2[0, 0], 2), Math.Round(int2[0, 1], 2) };
                        pliners = blockcss.AddPolyLine(Pins);
                        pliners.LayerName = rect0tavella.LayerName;
                        pliners.AppendVertex(Pins);
                        pliners.AppendVertex(new double[2] { P4tav[0], P3tav[1] });
                        pliners.AppendVertex(new double[2] { P3tav[0], P3tav[1] });
                        Pins = new double[2] { Math.Round(int2[1, 0], 2), Math.Round(int2[1, 1], 2) };
                        pliners.AppendVertex(Pins);
                        if (P4tav[1] > int2[0, 1]) {
                            pliners.PenStyle = penTratteggio;
                            pliners.LineTypeScale = trave0.b / 10;
                        }
                        rect0tavella.Erase();
                    }
                    else {
                        i3double = Math.Round(int2[0, 0], 2);
                        i4double = Math.Round(int2[1, 0], 2);
                        if (i3double == i4double && P3tav[0] == i3double) {
                            Pins = new double[2] { Math.Round(int2[1, 0], 2), Math.Round(int2[1, 1], 2) };
                            pliners = blockcss.AddPolyLine(Pins);
                            pliners.LayerName = rect0tavella.LayerName;
                            pliners.AppendVertex(Pins);
                            pliners.AppendVertex(new double[2] { P3tav[0], P4tav[1] });
                            pliners.AppendVertex(new double[2] { P4tav[0], P4tav[1] });
                            pliners.AppendVertex(new double[2] { P4tav[0], P3tav[1] });
                            pliners.AppendVertex(new double[2] { P3tav[0], P3tav[1] });
                            Pins = new double[2] { Math.Round(int2[0, 0], 2), Math.Round(int2[0, 1], 2) };
                            pliners.AppendVertex(Pins);
                            pliners = blockcss.AddPolyLine(Pins);
                            pliners.LayerName = rect0tavella.LayerName;
                            pliners.AppendVertex(Pins);
                            Pins = new double[2] { Math.Round(int2[1, 0], 2), Math.Round(int2[1, 1], 2) };
                            pliners.AppendVertex(Pins);
                            pliners.PenStyle = penTratteggio;
                            pliners.LineTypeScale = trave0.b / 10;
                            rect0tavella.Erase();
                        }
                        else if (i3double == i4double && P4tav[0] == i3double) {
                            Pins = new double[2] { Math.Round(int2[0, 0], 2), Math.Round(int2[0, 1], 2) };
                            pliners = blockcss.AddPolyLine(Pins);
                            pliners.LayerName = rect0tavella.LayerName;
                            pliners.AppendVertex(Pins);
                            pliners.AppendVertex(new double[2] { P4tav[0], P3tav[1] });
                            pliners.AppendVertex(new double[2] { P3tav[0], P3tav[1] });
                            pliners.AppendVertex(new double[2] { P3tav[0], P4tav[1] });
                            pliners.AppendVertex(new double[2] { P4tav[0], P4tav[1] });
                            Pins = new double[2] { Math.Round(int2[1, 0], 2), Math.Round(int2[1, 1], 2) };
                            pliners.AppendVertex(Pins);
                            pliners = blockcss.AddPolyLine(Pins);
                            pliners.LayerName = rect0tavella.LayerName;
                            pliners.AppendVertex(Pins);
                            Pins = new double[2] { Math.Round(int2[0, 0], 2), Math.Round(int2[0, 1], 2) };
                            pliners.AppendVertex(Pins);
                            pliners.PenStyle = penTratteggio;
                            pliners.LineTypeScale = trave0.b / 10;
                            rect0tavella.Erase();
                        }
                    }
                }
            }

            // Rods in plan: rows step by dist_a2 toward -y and files by dist_a1 toward +x. Row
            // dimensions chain from the column's +y face, and the last row also dimensions to the
            // -y face. In the first row each file is dimensioned from the first file, and from the
            // column faces at either end.
            Pins[0] = conn0.Pins[0];
            Pins[1] = conn0.Pins[1];
            double[] Pini = new double[2] { Pins[0], Pins[1] };
            double[] PFin = new double[2] { Pini[0], Pini[1] };
            for (int fi = 0; fi < conn0.foratura.numero_file_long; fi++) {
                Pins[0] = Pini[0];
                Pins[1] = Pini[1] - fi * conn0.dist_a2;
                double[] P1ts = new double[2] { Pins[0], Pins[1] };
                Pins[0] = Pini[0];
                Pins[1] = Pini[1] - (fi - 1) * conn0.dist_a2;
                double[] P2ts = new double[2] { Pins[0], Pins[1] };
                if (fi == 0) P2ts[1] = trave1.Pin[1] + trave1.b / 2;
                vdDimension cir2dim = blockcss.AddDimAligned(P1ts, P2ts, new double[2] { P2ts[0] - ay, P2ts[1] });
                cir2dim.StyleName = DimStyle2.StyleName;
                cir2dim.LayerName = Layer_quote;
                if (fi == conn0.foratura.numero_file_long - 1) {
                    P2ts[1] = trave1.Pin[1] - trave1.b / 2;
                    vdDimension cir2dim1 = blockcss.AddDimAligned(P1ts, P2ts, new double[2] { P2ts[0] - ay, P2ts[1] });
                    cir2dim1.StyleName = DimStyle2.StyleName;
                    cir2dim1.LayerName = Layer_quote;
                }
                for (ci = 0; ci < conn0.foratura.numero_file_trasv; ci++) {
                    Pins[0] = Pini[0] + ci * conn0.dist_a1;
                    Pins[1] = Pini[1] - fi * conn0.dist_a2;
                    vdCircle cir1 = blockcss.AddCircle(Pins, conn0.d / 2);
                    cir1.LayerName = conn0.layername;
                    if (fi == 0) {
                        double[] p2 = new double[2];
                        p2[0] = Pins[0] - ci * conn0.dist_a1;
                        p2[1] = Pins[1];
                        if (ci == 0) p2[0] = trave1.Pin[0] - trave1.h / 2;
                        vdDimension cir2 = blockcss.AddDimAligned(Pins, p2, new double[2] { p2[0], p2[1] + ay });
                        cir2.StyleName = DimStyle2.StyleName;
                        cir2.LayerName = Layer_quote;

                        if (ci == conn0.foratura.numero_file_trasv - 1) {
                            p2[0] = trave1.Pin[0] + trave1.h / 2;
                            vdDimension cir2dim1 = blockcss.AddDimAligned(Pins, p2, new double[2] { p2[0], p2[1] + ay });
                            cir2dim1.StyleName = DimStyle2.StyleName;
                            cir2dim1.LayerName = Layer_quote;

                        }
                    }
                    // Connection type 0 shows the nut symbol scaled by d and, when present, the
                    // washer's inner (dashed) and outer circles.
                    if (tipo_connessione == 0) {
                        vdInsert inserito = blockcss.InsertBlock(Pins, libblk_dado_std_d1_top_name, conn0.d, conn0.d, 0);

                        inserito.Invalidate();
                        inserito.LayerName = conn0.layername;

                        if (conn0.rondella.esiste == 1) {
                            cir1 = blockcss.AddCircle(Pins, conn0.rondella.dint / 2);
                            cir1.LayerName = conn0.layername;
                            cir1.PenStyle = penTratteggio;
                            cir1 = blockcss.AddCircle(Pins, conn0.rondella.dext / 2);
                            cir1.LayerName = conn0.layername;
                        }
                    }
                }

            }
            // The 2D rod block created here is inserted in the elevation and side views.
            disegna_blk_connettore_2D(ref conn0, true, ref VD1);
            string nome_blbk_bulloni = conn0.blk2Dname;
            // A leader runs from the opposite corner of the rod group to a point 80 units at -60°
            // from the column's lower plan corner, then 300 units horizontally. The label gives
            // the designation, total count and, for more than one file, the rows × files layout.
            Pins[0] = conn0.Pins[0] + a2;
            Pins[1] = conn0.Pins[1] - a1;
            double[] PSup = new double[2] { Pins[0], Pins[1] };
            Pins[0] = trave1.Pin[0] + trave1.h / 2;
            Pins[1] = Math.Min(trave1.Pin[1] - trave1.b / 2, trave0.Pin[1] - trave0.b / 2);
            double[] POr = new double[2] { Pins[0], Pins[1] };
            string txt1 = conn0.designazione + " : n. tot " + conn0.numero_elementi.ToString();
            if (conn0.foratura.numero_file_trasv > 1) txt1 += " (" + conn0.foratura.numero_file_long + " x " + conn0.foratura.numero_file_trasv + " file)";
            double[] Pint = clFunctionsGen.geomPolar(POr, -PI / 3, 80);
            vdLine cirdx = blockcss.AddLine(PSup, Pint);
            cirdx.LayerName = Layer_testi;
            cirdx = blockcss.AddLine(Pint, clFunctionsGen.geomPolar(Pint, 0, 300));
            cirdx.LayerName = Layer_testi;
            Pint = new double[2] { Pint[0] + 5, Pint[1] + 5 + 20 };
            vdText cirtx = blockcss.AddText(txt1, Pint, 10);
            cirtx.LayerName = Layer_testi;

            // With a timber column the anchorage depth and hole diameter (d plus the set
            // clearance) are added below the label, 12 units apart.
            if (trave1.esiste == 1) {
                txt1 = "profondità ancoraggio su colonna Lad = " + Math.Round(conn0.barra_incollata_lad, 2) + " mm";
                Pint[1] = Pint[1] - 12;
                cirtx = blockcss.AddText(txt1, Pint, 10);
                cirtx.LayerName = Layer_testi;
                txt1 = "diametro fori colonna df = " + Math.Round(conn0.d + conn0.barra_incollata_diff_d_df, 2) + " mm";

                Pint[1] = Pint[1] - 12;
                cirtx = blockcss.AddText(txt1, Pint, 10);
                cirtx.LayerName = Layer_testi;
            }

            Pins[0] = trave0.Pin[0];
            Pins[1] = trave0.Pin[2];
            double[] Pmin = new double[2] { Pins[0], Pins[1] };
            // The beam rectangle is placed with its axis through the start point and rotated by
            // Rxy about its lower corner.
            Pint = clFunctionsGen.geomPolar(Pmin, -PI / 2 + Rxy, trave0.h / 2);
            vdRect rect2trave = blockConn.AddRect(Pint, trave0.L, trave0.h);
            rect2trave.LayerName = trave0.layername;
            rect2trave.Rotate(Pint, Rxy);

            trave1.disegna_da_profilo = 0;
            // The column top follows the beam slope: the right corner rises and the left drops by
            // h·tRxy/2. For example, h1 = 300 at 15° gives about ±40.
            Pint[0] = trave1.Pin[0] - trave1.h / 2;
            Pint[1] = trave1.Pin[2];
            vdPolyline pl = blockConn.AddPolyLine(Pint);
            Pint[0] = trave1.Pin[0] + trave1.h / 2;
            pl.AppendVertex(Pint);
            Pint[1] = trave1.Pin[2] + trave1.L + trave1.h * tRxy / 2;
            pl.AppendVertex(Pint);
            Pint[0] = trave1.Pin[0] - trave1.h / 2;
            Pint[1] = trave1.Pin[2] + trave1.L - trave1.h * tRxy / 2;
            pl.AppendVertex(Pint);
            Pint[0] = trave1.Pin[0] - trave1.h / 2;
            Pint[1] = trave1.Pin[2];
            pl.AppendVertex(Pint);
            pl.LayerName = trave1.layername;
            pl.Flag = VdConstPlineFlag.vdPlineClosed;

            Pmin = new double[2] { conn0.Pins[0], conn0.Pins[2] };
            // In elevation each file steps dist_a1 in x and dist_a1·tRxy in z, so the rods follow
            // the sloped seat.
            double l1z = conn0.dist_a1 * tRxy;
            double l0 = conn0.dist_a1;
            double[] PinO = new double[2] { trave0.Pin[0], trave0.Pin[2] + 0.5 * trave0.h / cRxy };
            double[] PinD = clFunctionsGen.geomPolar(PinO, Rxy, 1000);
            double[] PinM;
            for (ci = 0; ci < conn0.foratura.numero_file_trasv; ci++) {
                Pins = new double[2] { Pmin[0] + ci * l0, Pmin[1] + ci * l1z };
                vdInsert inserito = blockConn.InsertBlock(Pins, nome_blbk_bulloni, 1, 1, 0);
                inserito.Invalidate();
                inserito.Label = "connettore-" + conn0.numero;
                // For type 0, the washer sits at Lnetta with the nut above it. A dashed seat line
                // is projected up to the beam's upper face line (PinO to PinD), and only the first
                // file gets a dimension between seat and face.
                if (conn0.rondella.esiste == 1 && tipo_connessione==0) {
                    PFin[1] = Pins[1] + conn0.Lnetta;
                    PFin[0] = Pins[0] - conn0.rondella.dext / 2;
                    vdRect rectconn = blockConn.AddRect(PFin, conn0.rondella.dext, conn0.rondella.H);
                    rectconn.LayerName = conn0.layername;
                    if (conn0.tipo == 5) {
                        PFin = new double[2] { Pins[0], PFin[1] + conn0.rondella.esiste * conn0.rondella.H };
                        inserito = blockConn.InsertBlock(PFin, libblk_dado_std_d1_name, conn0.d, conn0.d, 0);
                        inserito.Invalidate();
                    }
                    PFin[1] = Pins[1] + conn0.Lnetta;
                    PFin[0] = Pins[0] - conn0.rondella.dext / 2 - 1;
                    PinM = new double[2] { PFin[0] + conn0.rondella.dext + 2, PFin[1] };
                    vdLine cird = blockConn.AddLine(PFin, PinM);
                    cird.LayerName = trave0.layername;
                    cird.PenStyle = penTratteggio;
                    cird.LineTypeScale = trave0.h / 10;

                    double[] Pinters1 = clFunctionsGen.geomInters(0, (double[])cird.StartPoint, new double[2] { PFin[0], PFin[1] + 100 }, PinO, PinD);
                    if (Pinters1 != null) {
                        vdLine cird2 = blockConn.AddLine(cird.StartPoint, Pinters1);

                        cird2.LayerName = trave0.layername;
                        cird2.PenStyle = penTratteggio;
                        cird2.LineTypeScale = trave0.h / 10;
                    }
                    double[] Pinters2 = clFunctionsGen.geomInters(0, (double[])cird.EndPoint, new double[2] { PinM[0], PinM[1] + 100 }, PinO, PinD);
                    if (Pinters2 != null) {
                        vdLine cird1 = blockConn.AddLine(cird.EndPoint, Pinters2);
                        cird1.LayerName = trave0.layername;
                        cird1.PenStyle = penTratteggio;
                        cird1.LineTypeScale = trave0.h / 10;
                    }
                    if (Pinters1 != null && Pinters2 != null && ci == 0) {
                        PFin = clFunctionsGen.geomMidPoint((double[])cird.StartPoint, (double[])cird.EndPoint);
                        PinM[0] = PFin[0];
                        PinM[1] = 0.5 * Pinters1[1] + 0.5 * Pinters2[1];
                        vdDimension cirdim = blockConn.AddDimAligned(PFin, PinM, new double[2] { PinM[0] - ay - conn0.rondella.dext / 2, PinM[1] });
                        cirdim.StyleName = DimStyle2.StyleName;
                        cirdim.LayerName = Layer_quote;
                    }
                }
            }
            // Side view: the beam section is drawn at its vertical depth h0/cRxy on top of the
            // column. oy2 is the beam's upper face, used as the end of the dashed seat
            // projections.
            double[] P = new double[2] { trave0.Pin[1] - trave0.b / 2, trave1.Pin[2] + trave1.L };
            double oy2 = P[1] + trave0.h / cRxy;
            vdRect rec5trav = blockVyz.AddRect(P, trave0.b, trave0.h / cRxy);
            rec5trav.LayerName = trave0.layername;
            P = new double[2] { trave1.Pin[1] - trave1.b / 2, trave1.Pin[2] };
            vdRect rec5trat = blockVyz.AddRect(P, trave1.b, trave1.L);
            rec5trat.LayerName = trave1.layername;

            Pint[0] = conn0.Pins[1];
            Pint[1] = conn0.Pins[2];
            // On an inclined beam the side view places the rods from the column top minus the
            // anchorage, leaving out the slope shift applied in the stored start point.
            if (Rxy != 0) Pint[1] = trave1.Pin[2] + trave1.L - conn0.barra_incollata_lad;
            l0 = conn0.dist_a2;
            for (ci = 0; ci < conn0.foratura.numero_file_long; ci++) {
                Pins = new double[2] { Pint[0] - ci * l0, Pint[1] };
                vdInsert inserito = blockVyz.InsertBlock(Pins, nome_blbk_bulloni, 1, 1, 0);
                inserito.Invalidate();
                inserito.Label = "connettore-" + conn0.numero;
                // With a timber column each rod shows its hole rectangle, of width d plus
                // clearance and anchorage depth, dimensioned vertically as "Lad" and horizontally
                // at its base.
                if (trave1.esiste == 1) {
                    PFin[0] = Pins[0] - (conn0.d + conn0.barra_incollata_diff_d_df) / 2;
                    PFin[1] = Pins[1];
                    vdRect rect3vin = blockVyz.AddRect(PFin, conn0.d + conn0.barra_incollata_diff_d_df, conn0.barra_incollata_lad);
                    rect3vin.LayerName = trave1.layername;
                    PinM = new double[2] { PFin[0], PFin[1] + conn0.barra_incollata_lad };
                    PinO = new double[2] { PinM[0] - ay, PinM[1] };
                    vdDimension cirdim = blockVyz.AddDimAligned(PFin, PinM, PinO);
                    cirdim.StyleName = DimStyle2.StyleName;
                    cirdim.LayerName = Layer_quote;
                    cirdim.dimText = "Lad = " + cirdim.DimLength + " mm";

                    PinM = new double[2] { PFin[0] + conn0.d + conn0.barra_incollata_diff_d_df, PFin[1] };
                    PinO = new double[2] { PinM[0], PinM[1] - ay };
                    cirdim = blockVyz.AddDimAligned(PFin, PinM, PinO);
                    cirdim.StyleName = DimStyle2.StyleName;
                    cirdim.LayerName = Layer_quote;

                }

                if (conn0.rondella.esiste == 1 && tipo_connessione ==0) {
                    PFin[1] = Pins[1] + conn0.Lnetta;
                    PFin[0] = Pins[0] - conn0.rondella.dext / 2;
                    vdRect rect3ddd = blockVyz.AddRect(PFin, conn0.rondella.dext, conn0.rondella.H);
                    rect3ddd.LayerName = conn0.layername;
                    if (conn0.tipo == 5) {
                        PFin = new double[2] { Pins[0], PFin[1] + conn0.rondella.esiste * conn0.rondella.H };
                        inserito = blockVyz.InsertBlock(PFin, libblk_dado_std_d1_name, conn0.d, conn0.d, 0);
                        inserito.Invalidate();
                    }

                    PFin[1] = Pins[1] + conn0.Lnetta;
                    PFin[0] = Pins[0] - conn0.rondella.dext / 2 - 1;
                    PinM = new double[2] { PFin[0] + conn0.rondella.dext + 2, PFin[1] };
                    vdLine line6 = blockVyz.AddLine(PFin, PinM);
                    line6.LayerName = trave0.layername;
                    line6.PenStyle = penTratteggio;
                    line6.LineTypeScale = trave0.h / 10;
                    double[] PinV = new double[2] { PFin[0], oy2 };

                    vdLine line7 = blockVyz.AddLine(line6.StartPoint, PinV);
                    line7.LayerName = trave0.layername;
                    line7.PenStyle = penTratteggio;
                    line7.LineTypeScale = trave0.h / 10;
                    PinV[0] = PinM[0];

                    vdLine line8 = blockVyz.AddLine(line6.EndPoint, PinV);
                    line8.LayerName = trave0.layername;
                    line8.PenStyle = penTratteggio;
                    line8.LineTypeScale = trave0.h / 10;
                }
            }

            // Bounding boxes are read as min x, min y, max x, max y. The elevation is inserted at
            // the origin and exploded. The side view follows 100 units to the right of the
            // elevation, and the plan is placed with its top 100 units below the elevation's
            // bottom.
            double[] pinMax1 = (double[])blockVyz.GetBoundingBox();
            double[] pinMax2 = (double[])blockcss.GetBoundingBox();
            double[] pinMax3 = (double[])blockConn.GetBoundingBox();
            double[] Pin2 = new double[3];
            vdInsert block = VD1.ActiveDocument.Entities.InsertBlock(Pin2, blockConn.Name, 1, 1, 0);
            block.Invalidate();
            // adesso trovo le misure per tutti e tre i gli elementi da stampare
            pinMax3 = (double[])block.GetBoundingBox();
            block.Explode(false);

            double valx = pinMax3[2] - pinMax1[0] + 100;
            Pin2 = new double[3];
            Pin2[0] = valx;
            block = VD1.ActiveDocument.Entities.InsertBlock(Pin2, blockVyz.Name, 1, 1, 0);
            block.Invalidate();
            pinMax1 = (double[])block.GetBoundingBox();
            block.Explode(false);

            double valy = pinMax3[1] - pinMax2[3] - 100;
            Pin2 = new double[3];
            Pin2[1] = valy;
            block = VD1.ActiveDocument.Entities.InsertBlock(Pin2, blockcss.Name, 1, 1, 0);
            block.Invalidate();
            pinMax2 = (double[])block.GetBoundingBox();
            block.Explode(false);
            double[] Pint1;


            // When requested, the connector table block is placed 100 units right of the plan and
            // 100 units below the lower of the side view and elevation.
            if (chkTabConn.Checked) {
                string vBlkName = disegna_tabella_connettori(ref unione, 90, ref VD1).Name;
                vdBlock blockTabella2D;
                blockTabella2D = VD1.ActiveDocument.Blocks.FindName(vBlkName);
                if (blockTabella2D != null) {
                    double[] pinMax4 = new double[3] { 0, 0, 0 };
                    pinMax4 = (double[])blockTabella2D.GetBoundingBox();
                    P = new double[3] { 0, 0, 0 };
                    P[0] = pinMax2[2] - pinMax4[0] + 100;
                    P[1] = Math.Min(pinMax1[1], pinMax3[1]) - pinMax4[3] - 100;
                    Pint1 = P;
                    block = VD1.ActiveDocument.Entities.InsertBlock(Pint1, blockTabella2D.Name, 1, 1, 0);
                    block.Invalidate();
                    block.Explode(false);
                }
            }
            // explode2D is reset, and unless no-zoom is checked the view zooms to extents. The
            // method returns true whatever the checks concluded.
            unione.explode2D = 0;
            if (!tsbNoZoom2D_U.Checked) {
                VD1.CommandAction.Zoom("E", null, null);
            }
            return true;

        }
    }

}
