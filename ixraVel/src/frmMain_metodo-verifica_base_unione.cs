/*
 * Checks and lays out one timber connection of the types the code tests by name (LL1, LL2, AL1,
 * AL2, A2L, AML), changing the connection, its beams, plate block, plates and first fastener in
 * place. Parameters are read or created first; then beams, plates, weld and fastener are
 * positioned through matrices from the VD drawing control, and fastener spacings, drilling
 * patterns, length and distance statuses follow. When VerificaAutomatica is set, beam loads are
 * merged into node combinations, the fastener shear strength comes from the Johansen helpers, and
 * each active combination is checked. Legend, result and plate tables and messages are then
 * written into the connection's XML nodes. The order matters, because later steps read plate
 * strengths, hole patterns, viti_opposte and flag_lunghezza_ok set by earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

using System.Xml; 
using System.Xml.Linq; 

using VDProLib5;
using AxVDProLib5;







namespace ixraVel
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Checks the geometry of a beam connection, places beams, plates and fasteners in the
        /// drawing, and, when VerificaAutomatica is set, builds the load combinations and checks
        /// every active one. It returns false only when the beam count or plate block count does
        /// not match the connection type, when there are no fasteners, when trave_1 is null, or
        /// when the AML plate pitch or count is rejected. Otherwise it returns true, and the
        /// outcome of the checks is written to unione and its XML report nodes.
        /// </summary>
        private bool verifica_geometria_unione_base(clUnione unione, ref AxVDPro VD)
        {
            // The matrix object type is passed to VD.CreateInstance as a raw enum value; every
            // MatrX and MatrXSimm below is built from it.
            const VdConstObjectType tipo_matrice = (VdConstObjectType)25;
            // str1 carries text for the XML report messages. str2 carries text for message boxes
            // and the report list, and later collects the failure reasons of one load combination.
            string str1 = "";
            string str2 = "";
            // flag1 marks a beam count mismatch first; the method returns as soon as it is true,
            // so it is still false when the plate hole checks reuse it to note values over a
            // maximum.
            bool flag1 = false;
            DialogResult dialogResult;
            // curr_sub_fn stays empty until the spacing checks, so the overlap length warnings are
            // filed with an empty sub-category; from then on it names the report section for each
            // group of messages.
            string curr_sub_fn = "";
            // viti_opposte becomes true only in the screw and nail length check of a three-member
            // joint. It then changes the drawn mirror copy, the member thicknesses for the
            // Johansen call and the halving of the shear per fastener.
            bool viti_opposte = false;
            // Beam count per type: LL1 and AL2 need exactly 2 beams, LL2 needs 3, AL1 needs 1.
            // Types not listed here pass this check with any count.
            if (unione.tipo == "LL1" || unione.tipo == "AL2")
            {
                if (unione.travi.Count != 2)
                    flag1 = true;
            }
            if (unione.tipo == "LL2" && unione.travi.Count != 3)
                flag1 = true;
            if (unione.tipo == "AL1" && unione.travi.Count != 1)
                flag1 = true;
            // The mismatch text goes both to the report list and to a message box, and the method
            // stops before any parameter, beam or plate is touched.
            if (flag1)
            {
                str2 = "numero di travi non congruente con il tipo di unione";
                report.Add(str2);
                MessageBox.Show(str2);
                return false;
            }
            // This reads travi[0] without a count check, so a type not listed above that arrives
            // with an empty beam list throws here.
            clTrave trave_1 = unione.travi[0];
            // trave_2 stays null for AL1, which has a single beam. The later steps that place,
            // drill or sum a second beam test it for null first.
            clTrave trave_2 = null;
            if (unione.travi.Count > 1)
                trave_2 = unione.travi[1];
            // For LL types, where no plate block is required, these three stay null, and every
            // plate step below is skipped through a null test on piastra_1.
            clPiastra piastra_1 = null;
            clPiastra piastra_2 = null;
            clBloccoPiastre bloccoPiastre = null;
            // Any type containing "AL" or "A2" must have exactly one plate block. Every type
            // containing "A" reads the block from index 0 below.
            if (unione.tipo.Contains("AL") && unione.blocchiPiastre.Count != 1)
            {
                str2 = "piastra non definita o numero di piastre non corretto";
                report.Add(str2);
                MessageBox.Show(str2);
                return false;
            }
            if (unione.tipo.Contains("A2") && unione.blocchiPiastre.Count != 1)
            {
                str2 = "piastra non definita o numero di piastre non corretto";
                report.Add(str2);
                MessageBox.Show(str2);
                return false;
            }
            // An empty plate list receives a default plate, so piastra_1 is never null once a
            // block exists. piastra_2 is taken only for types other than AML, because AML replaces
            // its extra plates with generated copies further down.
            if (unione.tipo.Contains("A") && unione.blocchiPiastre.Count > 0)
            {
                bloccoPiastre = unione.blocchiPiastre[0];
                if (bloccoPiastre.piastre.Count < 1)
                {
                    piastra_1 = new clPiastra();
                    bloccoPiastre.piastre.Add(piastra_1);
                }
                piastra_1 = bloccoPiastre.piastre[0];
                if (bloccoPiastre.piastre.Count > 1 && unione.tipo != "AML")
                    piastra_2 = bloccoPiastre.piastre[1];
            }
            // With the counts enforced above, LL2 is the only listed type with a third beam.
            // trave_3 is placed beside trave_2, drilled with trave_1's pattern position and may
            // add its loads to the node loads.
            clTrave trave_3 = null;
            if (unione.travi.Count > 2)
                trave_3 = unione.travi[2];
            // parametro is a shared slot reused for every lookup below. This first instance is
            // replaced by the first lookup and never written into a list.
            clParametro parametro = new clParametro();
            // The beams need at least one drilling pattern, because Forature[0] is read
            // unconditionally later on.
            if (trave_1.Forature.Count < 1)
                trave_1.Forature.Add(new clForatura());
            // With no fasteners nothing can be checked. This exit comes after the default drilling
            // pattern has already been added to trave_1.
            if (unione.bulloni.Count == 0)
                return false;
            // Every fastener check below uses this first entry of unione.bulloni; further entries
            // in the list are not read.
            clConnettore connettore = unione.bulloni[0];
            if (trave_2 != null && trave_2.Forature.Count < 1)
                trave_2.Forature.Add(new clForatura());
            // Each existing beam passes through func_verifica_legno_trave before its dimensions
            // are used for placement.
            func_verifica_legno_trave(trave_1);
            if (trave_2 != null)
                func_verifica_legno_trave(trave_2);
            if (trave_3 != null)
                func_verifica_legno_trave(trave_3);
            // trave_1 holds at least one drilling pattern thanks to the default added above. This
            // first pattern is refilled from the fastener's data once the spacings are known.
            clForatura foratura1 = trave_1.Forature[0];
            // num3 keeps 0 unless the connection is LL2, where opt_trave_carichi sets it to 0, 1
            // or 2.
            int num3 = 0;

            // pt is a scratch point, used with three slots here and replaced by two-slot arrays
            // for the radial pattern origin, the centroid shift and the rotated layout.
            double[] pt = new double[3];
            // px, py and pz are scratch values whose meaning changes from step to step: positions,
            // lengths, strengths, ratios. Read each use from its nearest assignment.
            double px = 0.0;
            double py = 0.0;
            double pz = 0.0;
            double tmp = 0.0;
            // spessore_tot is the summed width along x of all beams and plates that a fastener
            // crosses. It drives the computed fastener length and the test for opposite screws
            // overlapping.
            double spessore_tot = 0.0;
            string curr_fn = "";
            string curr_fn_titolo = "";
            string status = "";
            // w_esiste is read as a number; the weld geometry is built when it is above 0, while
            // the weld table rows, columns and checks require it to equal exactly 1.
            double w_esiste = 0.0;
            // w_acciaio stays -1 when no weld steel parameter exists; a parameter value of -1 is
            // replaced below by the plate's steel class.
            int w_acciaio = -1;
            double w_a = 0.0;
            double w_L = 0.0;
            // A default weld object exists from the start, so its esiste flag can be set to 0 on
            // every path without a plate or without a weld.
            clSaldatura saldatura = new clSaldatura();
            clSaldaturaCordone cordone = new clSaldaturaCordone();
            // perno is assigned only for AML. For every other type it stays null, and the pin
            // rows, columns and checks are skipped.
            clPerno perno = null;
            double L_min_vite = 0.0;
            int n_diametri;
            // flag_lunghezza_ok turns false when a screw, nail or penetration length is too short.
            // This later zeroes the fastener's distance status and its shear strength.
            bool flag_lunghezza_ok = true;

            // -100 marks "no angle given". The angle is then read from trave_1.Rfxf further down.
            // A given angle is clamped to ±75°, and the clamped value is written back to the
            // parameter.
            parametro = func_Find_parametro("trave_angolo", ref trave_1.Parametri);
            double trave_angolo = -100.0;
            if (parametro != null)
            {
                try
                {
                    // A value that does not convert leaves the -100 marker through the empty
                    // catch, so the angle then falls back to trave_1's stored end rotation.
                    trave_angolo = clFunctionsGen.func_converti_string_to_db(parametro.value);
                    if (Math.Abs(trave_angolo) > 75.0)
                    {
                        unione.xml_add_msg_marked("Angolo di attacco trave eccessivo:\n verrà posto pari a 75°", "ver_geom", "geometria trave", "verifiche", true);
                        // Math.Sign keeps the direction: -80 becomes -75 and 90 becomes 75. The
                        // clamped text replaces the user's value, so the next run reads 75
                        // directly.
                        trave_angolo = Math.Sign(trave_angolo) * 75;
                        parametro.value = trave_angolo.ToString();
                    }
                }
                catch
                {
                }
            }
            // opt_My stays 0 except for LL1, where the My_opt_trave2 parameter supplies 0 (off) or
            // 1 (on).
            int opt_My = 0;
            parametro = null;
            // For LL1 the My option parameter is created on trave_2 if it is missing. With opt_My
            // = 1, five extra columns and rows appear in the tables and the My checks run.
            if (unione.tipo == "LL1" && trave_2 != null)
                parametro = func_Find_parametro("My_opt_trave2", ref trave_2.Parametri);
            // If this is LL1 and trave_2 is null, parametro is null and this branch dereferences
            // trave_2. The beam count check above ensures LL1 has two beams.
            if (unione.tipo == "LL1" && parametro == null)
            {
                parametro = new clParametro();
                // The new parameter takes the next number in trave_2's list, counting from 1.
                parametro.num = trave_2.Parametri.Count + 1;
                parametro.descrizione = "opzione per tener conto anche di un momento My sulla trave 2.\n";
                parametro.descrizione += "\n il momento My è quello con asse vettore parallelo all'asse Y del sist.rif. globale.\n";
                parametro.descrizione += "\n SI: nvisualizza la componente My delle sollecitazioni nella gestione carichi e effettua la verifica";
                parametro.tag = "My_opt_trave2";
                parametro.titolo = "verif. My";
                parametro.UM = "";
                parametro.value = "0";
                parametro.categoria = "criteri di calcolo";
                // Each option row pairs the stored code with its label, so the stored value "0" or
                // "1" is what the conversion below reads.
                parametro.opzioni = new string[2, 2]
                  {
                    {
                      "0",
                      "NO"
                    },
                    {
                      "1",
                      "SI"
                    }
                  };
                // Adding the parameter to trave_2's list means later runs find it instead of
                // creating it again.
                trave_2.Parametri.Add(parametro);
            }
            if (parametro != null)
            {
                try
                {
                    // If the value does not convert, opt_My keeps 0 and the My checks stay off.
                    opt_My = clFunctionsGen.func_converti_string_to_int(parametro.value);
                }
                catch
                {
                }
            }
            // Any "Ry" parameter on trave_2 is removed on every run.
            if (trave_2 != null)
            {
                parametro = func_Find_parametro("Ry", ref trave_2.Parametri);
                if (parametro != null)
                {
                    try
                    {
                        trave_2.Parametri.Remove(parametro);
                    }
                    catch
                    {
                    }
                }
            }
            // opt_Mecc keeps 0 for LL types, so no eccentricity moment is added there.
            int opt_Mecc = 0;
            // Every plate type gets an optMecc parameter on the plate block. 0 means no extra
            // moment. With 1 or 2, Mecc = Fy·ecc is added to Mx in each combination.
            if (unione.tipo.Contains("A"))
            {
                parametro = func_Find_parametro("optMecc", ref bloccoPiastre.Parametri);
                if (parametro == null)
                {
                    parametro = new clParametro();
                    // num is taken from the connection's parameter count even though the parameter
                    // is added to the block's list.
                    parametro.num = unione.Parametri.Count + 1;
                    // The description is built by concatenation; only tag, value, UM, options and
                    // category take part in the calculation.
                    parametro.descrizione = "opzione per tener conto di un momento aggiuntivo dovuto al taglio Vy * ecc, \n";
                    parametro.descrizione += " con ecc = eccentricità del centro di taglio, calcolata come distanza tra il";
                    parametro.descrizione += " bordo esterno della piastra e il centro di taglio dei connettori.\n";
                    parametro.descrizione += "\n Mecc = Vy * ecc \n";
                    parametro.descrizione += "\n Vy * ecc, concorde Mx -> il momento aggiuntivo viene sempre considerato concorde con eventuale momento Mx \n";
                    parametro.titolo = "Mx agg. eccV";
                    parametro.tag = "optMecc";
                    parametro.UM = "";
                    parametro.value = "0";
                    parametro.categoria = "criteri di calcolo";
                    // Three options exist, 0, 1 and 2, each stored as text and converted below.
                    parametro.opzioni = new string[3, 2]
                      {
                        {
                          "0",
                          "nessuno"
                        },
                        {
                          "1",
                          "Vy * ecc"
                        }, 
                        {
                          "2",
                          "Vy * ecc, concorde Mx"
                        }
                      };
                    bloccoPiastre.Parametri.Add(parametro);
                }
                if (parametro != null)
                {
                    try
                    {
                        // A value that does not convert leaves opt_Mecc at 0, which disables the
                        // extra moment.
                        opt_Mecc = clFunctionsGen.func_converti_string_to_int(parametro.value);
                    }
                    catch
                    {
                    }
                }
            }
            // dL_ecc is subtracted from the lever arm of Mecc in every combination, and the result
            // is floored at 0.
            double dL_ecc = 0.0;
            // dLeccMecc reduces the eccentricity used for Mecc. A negative input is made positive
            // and written back, so the value used is always ≥ 0.
            if (unione.tipo.Contains("A"))
            {
                parametro = func_Find_parametro("dLeccMecc", ref bloccoPiastre.Parametri);
                if (parametro == null)
                {
                    parametro = new clParametro();
                    parametro.num = unione.Parametri.Count + 1;
                    parametro.descrizione = "Riduzione dell'eccentricità 'ecc' con cui è calcolato il momento aggiuntivo Mecc = Vy * ecc \n";
                    parametro.descrizione += "\nValido solo se si considera il momento aggiuntivo Mecc";
                    parametro.descrizione = parametro.descrizione ?? "";
                    parametro.titolo = "dist ecc.";
                    parametro.tag = "dLeccMecc";
                    parametro.UM = "mm";
                    parametro.value = "0";
                    parametro.categoria = "criteri di calcolo";
                    bloccoPiastre.Parametri.Add(parametro);
                }
                if (parametro != null)
                {
                    try
                    {
                        // For example, an input of -5 becomes 5 and the text "5" is written back;
                        // an input of 20 stays 20.
                        dL_ecc = clFunctionsGen.func_converti_string_to_db(parametro.value);
                        if (dL_ecc < 0.0)
                        {
                            dL_ecc = -dL_ecc;
                            parametro.value = dL_ecc.ToString();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // L_sovrapposizione is looked up on the connection first and then on the block. If
            // bloccoPiastre is null (LL types) and the connection lacks the parameter, this line
            // dereferences null.
            parametro = func_Find_parametro("L_sovrapposizione", ref unione.Parametri);
            if (parametro == null)
                parametro = func_Find_parametro("L_sovrapposizione", ref bloccoPiastre.Parametri);
            // Without the parameter on either list the overlap length is 0, which the h_emerg step
            // below can still replace.
            double L_sovrapposizione = 0.0;
            if (parametro != null)
            {
                try
                {
                    L_sovrapposizione = clFunctionsGen.func_converti_string_to_db(parametro.value);
                }
                catch
                {
                }
            }
            // piastra_angolo is in degrees. It stays 0 unless the block parameter sets it or an
            // AL1 beam end angle supplies it further down.
            double piastra_angolo = 0.0;
            if (piastra_1 != null)
            {
                parametro = func_Find_parametro("piastra_angolo", ref bloccoPiastre.Parametri);
                if (parametro != null)
                {
                    try
                    {
                        piastra_angolo = clFunctionsGen.func_converti_string_to_db(parametro.value);
                    }
                    catch
                    {
                    }
                }
                // Each plate dimension is looked up on the connection first and on the plate block
                // second. A thickness found here is copied to piastra_2 as well.
                parametro = func_Find_parametro("piastra_s", ref unione.Parametri);
                if (parametro == null && bloccoPiastre != null)
                    parametro = func_Find_parametro("piastra_s", ref bloccoPiastre.Parametri);
                if (parametro != null)
                {
                    try
                    {
                        piastra_1.s = clFunctionsGen.func_converti_string_to_db(parametro.value);
                        if (piastra_2 != null)
                            piastra_2.s = piastra_1.s;
                    }
                    catch
                    {
                    }
                }
                // The width applies to piastra_1 here; piastra_2 receives the same width and
                // height when its matrix is first built.
                parametro = func_Find_parametro("piastra_b", ref unione.Parametri);
                if (parametro == null && bloccoPiastre != null)
                    parametro = func_Find_parametro("piastra_b", ref bloccoPiastre.Parametri);
                if (parametro != null)
                {
                    try
                    {
                        piastra_1.b = clFunctionsGen.func_converti_string_to_db(parametro.value);
                    }
                    catch
                    {
                    }
                }
                parametro = func_Find_parametro("piastra_h", ref unione.Parametri);
                if (parametro == null && bloccoPiastre != null)
                    parametro = func_Find_parametro("piastra_h", ref bloccoPiastre.Parametri);
                if (parametro != null)
                {
                    try
                    {
                        piastra_1.h = clFunctionsGen.func_converti_string_to_db(parametro.value);
                    }
                    catch
                    {
                    }
                }
                parametro = func_Find_parametro("piastra_acciaio", ref unione.Parametri);
                if (parametro == null && bloccoPiastre != null)
                    parametro = func_Find_parametro("piastra_acciaio", ref bloccoPiastre.Parametri);
                if (parametro != null)
                {
                    try
                    {
                        // The steel class comes from the option code; calcola_fu_fy recomputes
                        // strengths for that class, and the block shares the same steel object as
                        // piastra_1.
                        piastra_1.acciaio.classe = clFunctionsGen.func_converti_string_to_int(parametro.value);
                        piastra_1.acciaio.calcola_fu_fy();
                        bloccoPiastre.acciaio_piastre = piastra_1.acciaio;
                    }
                    catch
                    {
                    }
                }
                // When h_emerg exists, the overlap length is overridden: L = plate h − h_emerg.
                // For example, h = 300 and h_emerg = 100 give L = 200. Without h_emerg, h_emerg is
                // derived from the overlap instead.
                parametro = func_Find_parametro("h_emerg", ref bloccoPiastre.Parametri);
                // h_emerg stays 0 when its parameter exists but does not convert, and the overlap
                // then equals the full plate height.
                double h_emerg = 0.0;
                if (parametro != null)
                {
                    try
                    {
                        h_emerg = clFunctionsGen.func_converti_string_to_db(parametro.value);
                    }
                    catch
                    {
                    }
                    L_sovrapposizione = piastra_1.h - h_emerg;
                }
                else
                    h_emerg = piastra_1.h - L_sovrapposizione;
                // w_esiste stays 0 when the parameter is missing, so no weld is built.
                parametro = func_Find_parametro("w_esiste", ref bloccoPiastre.Parametri);
                if (parametro != null)
                {
                    try
                    {
                        w_esiste = clFunctionsGen.func_converti_string_to_db(parametro.value);
                    }
                    catch
                    {
                    }
                }
                parametro = func_Find_parametro("w_tipo", ref bloccoPiastre.Parametri);
                if (parametro != null)
                {
                    try
                    {
                        clFunctionsGen.func_converti_string_to_int(parametro.value);
                    }
                    catch
                    {
                    }
                }
                // If both option codes read "0", the first is recoded to "-1". A value of -1 means
                // the weld steel is the same class as the plate steel.
                parametro = func_Find_parametro("w_acciaio", ref bloccoPiastre.Parametri);
                if (parametro != null)
                {
                    if (parametro.opzioni.GetLength(0) > 1 && parametro.opzioni.GetLength(1) > 1 && parametro.opzioni[0, 0] == "0" && parametro.opzioni[1, 0] == "0")
                        parametro.opzioni[0, 0] = "-1";
                    try
                    {
                        // A value of -1 after conversion is replaced by the plate steel's class,
                        // so the weld class follows piastra_1.
                        w_acciaio = clFunctionsGen.func_converti_string_to_int(parametro.value);
                        if (w_acciaio == -1)
                            w_acciaio = piastra_1.acciaio.classe;
                    }
                    catch
                    {
                    }
                }
                // w_a is the throat thickness; a negative value is replaced by the plate thickness
                // when the weld is built.
                parametro = func_Find_parametro("w_a", ref bloccoPiastre.Parametri);
                if (parametro != null)
                {
                    try
                    {
                        w_a = clFunctionsGen.func_converti_string_to_db(parametro.value);
                    }
                    catch
                    {
                    }
                }
                // w_L is the weld length; a negative value shortens the weld at both ends by its
                // absolute value.
                parametro = func_Find_parametro("w_L", ref bloccoPiastre.Parametri);
                if (parametro != null)
                {
                    try
                    {
                        w_L = clFunctionsGen.func_converti_string_to_db(parametro.value);
                    }
                    catch
                    {
                    }
                }
            }
            // The two angle offsets are kept in degrees here and converted to radians only in the
            // rotated layout.
            double delta_alfa_file = 0.0;
            double delta_alfa_conn = 0.0;
            double delta_a3 = 0.0;
            // For LL types the row and fastener angle offsets are clamped to [-45, 45]° and
            // written back. They are applied only when trave_2 is rotated (flag_rotazione).
            if (unione.tipo.Contains("LL"))
            {
                parametro = clFunctionsGen.func_Find_parametro("connettori_delta_alfa_file", ref connettore.Parametri);
                if (parametro == null)
                {
                    parametro = new clParametro();
                    parametro.num = connettore.Parametri.Count + 1;
                    parametro.descrizione = "Variazione di angolo delle file di connettori rispetto al valore di default.\n";
                    parametro.descrizione += "[-45;+45°]\n Dato valido SOLO per trave 2 con rotazione non nulla";
                    parametro.tag = "connettori_delta_alfa_file";
                    parametro.titolo = "d.alfa file";
                    parametro.UM = "°";
                    parametro.value = "0";
                    parametro.categoria = "disposizione connettori";
                    connettore.Parametri.Add(parametro);
                }
                tmp = clFunctionsGen.func_converti_string_to_db(parametro.value);
                // For example, 60 is stored back as 45 and -50 as -45, so the parameter grid shows
                // the value actually used.
                if (tmp < -45.0)
                    tmp = -45.0;
                if (tmp > 45.0)
                    tmp = 45.0;
                parametro.value = tmp.ToString();
                delta_alfa_file = tmp;
                // Unlike the other new parameters, connettori_rotazione is created but not added
                // to connettore.Parametri, so it is rebuilt on every run.
                parametro = func_Find_parametro("connettori_rotazione", ref connettore.Parametri);
                if (parametro == null)
                {
                    parametro = new clParametro();
                    parametro.num = connettore.Parametri.Count + 1;
                    parametro.descrizione = "Variazione di angolo tra due connettori inziali di una fila.\n";
                    parametro.descrizione += "[-45;+45°]\nDato valido SOLO per trave 2 con rotazione non nulla";
                    parametro.tag = "connettori_rotazione";
                    parametro.titolo = "d.alfa conn.";
                    parametro.UM = "°";
                    parametro.value = "0";
                    parametro.categoria = "disposizione connettori";
                }
                // Same clamping as for the row angle: values outside [-45, 45] are cut to the
                // nearer bound.
                tmp = clFunctionsGen.func_converti_string_to_db(parametro.value);
                if (tmp < -45.0)
                    tmp = -45.0;
                if (tmp > 45.0)
                    tmp = 45.0;
                parametro.value = tmp.ToString();
                delta_alfa_conn = tmp;
                if (trave_2 != null)
                {
                    parametro = func_Find_parametro("trave2_delta_a3", ref trave_2.Parametri);
                    if (parametro == null)
                    {
                        parametro = new clParametro();
                        parametro.num = trave_2.Parametri.Count + 1;
                        parametro.descrizione = "Scostamento aggiuntivo longitudinale della trave.\n";
                        parametro.descrizione += "\nDato valido SOLO per trave 2 con rotazione non nulla\n solo >= 0";
                        parametro.tag = "trave2_delta_a3";
                        parametro.titolo = "scost. long.";
                        parametro.UM = "mm";
                        parametro.value = "0";
                        parametro.categoria = "posizione e geometria";
                        trave_2.Parametri.Add(parametro);
                    }
                    // The longitudinal offset accepts only positive values. Zero or a negative
                    // input is stored back as 0.
                    tmp = clFunctionsGen.func_converti_string_to_db(parametro.value);
                    if (tmp > 0.0)
                        delta_a3 = tmp;
                    // For example, an input of -10 is stored back as "0" and 15 stays 15, because
                    // delta_a3 starts at 0 and is replaced only by a positive value.
                    parametro.value = delta_a3.ToString();
                }
                if (unione.tipo == "LL2")
                {
                    // num3 selects the load source for LL2: 0 means the central beam, 1 means one
                    // outer beam with its loads doubled, 2 means the outer beams already summed.
                    parametro = clFunctionsGen.func_Find_parametro("opt_trave_carichi", ref unione.Parametri);
                    if (parametro == null)
                    {
                        parametro = new clParametro();
                        // This parameter takes its number from get_num_new_parametro, unlike the
                        // count-plus-one numbering used for the others.
                        parametro.num = clFunctionsGen.get_num_new_parametro(ref unione.Parametri);
                        parametro.descrizione = "Opzione sui carichi da considerare ai fini delle verifiche:\n";
                        parametro.descrizione += "- trave centrale\n";
                        parametro.descrizione += "- 1 trave esterna : le sollecitazioni assegnate o importate per la trave 1 si riferiscono a una delle 2 travi esterne e nella verifica verranno raddoppiate considerando le 2 travi esterne caricate simmetricamente\n";
                        parametro.descrizione += "- Ris. travi esterne: le sollecitazioni assegnate alla trave 1 (esterna) sono considerate già come la risultante delle 2 travi esterne simmetriche\n";
                        parametro.tag = "opt_trave_carichi";
                        parametro.titolo = "opt. carichi";
                        parametro.UM = "";
                        parametro.opzioni = new string[3, 2]
                          {
                            {
                              "0",
                              "trave centrale"
                            },
                            {
                              "1",
                              "1 trave esterna"
                            },
                            {
                              "2",
                              "Ris. travi esterne"
                            }
                          };
                        parametro.value = "0";
                        parametro.categoria = "opzioni carichi verifica";
                        unione.Parametri.Add(parametro);
                    }
                    // num3 is read here without a try block, unlike most conversions in this
                    // method.
                    num3 = clFunctionsGen.func_converti_string_to_int(parametro.value);
                }
            }
            if (trave_1 == null)
                return false;

            // tipi_esclusi is a "|"-delimited list of excluded fastener types. It is reset every
            // run and then extended by connection type. AL1 and A2L overwrite it again further
            // down.
            connettore.tipi_esclusi = "|5|";
            if (unione.tipo == "LL1")
                connettore.tipi_esclusi = connettore.tipi_esclusi ?? "";
            // For example, AL1 gives "|5|3|" here and AL2 gives "|5|1|2|6|"; AL1 and A2L are
            // replaced by "35" later.
            if (unione.tipo == "AL1" || unione.tipo == "A2L")
                connettore.tipi_esclusi += "3|";
            if (unione.tipo == "AL2" || unione.tipo == "AML")
                connettore.tipi_esclusi += "1|2|6|";
            // flag_rotazione is true only for LL types whose trave_2 has a nonzero Rxy. It
            // switches off the regular spacing checks and turns on the rotated pattern layout.
            bool flag_rotazione = false;

            // Every beam loses its rotation labels. For LL types the Fx, My and Mz load filters
            // are zeroed before the loads are collected.
            foreach (clTrave trave in unione.travi)
            {
                if (trave != null)
                {
                    trave.Rotazioni = "";
                    if (unione.tipo.StartsWith("LL"))
                    {
                        trave.Carichi_opt_verifica_carichi[0] = 0;
                        trave.Carichi_opt_verifica_carichi[4] = 0;
                        trave.Carichi_opt_verifica_carichi[5] = 0;
                    }
                }
            }
            if (unione.tipo.Contains("LL"))
            {
                // trave_2 is the only beam given a rotation label here. Its Rxy, read as degrees,
                // is the rotation that later tilts trave_2 and its hole pattern.
                trave_2.Rotazioni = "Rxy";
                if (trave_2.Rxy != 0.0)
                    flag_rotazione = true;
            }

            double rad_2 = 0.0;
            if (trave_2 != null)
                rad_2 = Math.PI * trave_2.Rxy / 180.0;

            // The tree view and parameter grid are refreshed only when the beam that shows loads
            // changes: trave_2 normally, or trave_1 when num3 > 0.
            int y_opt_verif_carichi_principale = 0;
            if (unione.tipo.Contains("LL"))
            {
                // The flag compares the previous carichi_show state with the one about to be set:
                // a change of the load beam triggers the refresh below.
                if (num3 == 0 && trave_2.carichi_show == 0)
                    y_opt_verif_carichi_principale = 1;
                if (num3 > 0 && trave_2.carichi_show == 1)
                    y_opt_verif_carichi_principale = 1;
                trave_1.carichi_show = 0;
                trave_2.carichi_show = 1;
            }
            if (unione.tipo.Contains("LL2") && trave_3 != null)
                trave_3.carichi_show = 0;
            if (num3 > 0 && unione.tipo.StartsWith("LL"))
            {
                trave_1.carichi_show = 1;
                trave_2.carichi_show = 0;
            }
            if (y_opt_verif_carichi_principale > 0)
            {
                // compila_TV and compila_PG1_parametriunione are called only when the load beam
                // changed. This avoids a refresh on each run.
                compila_TV("");
                compila_PG1_parametriunione(unione.numero);
            }
            // Only the Fy, Fz and Mx columns are shown by default. Fx is added for AL1 when the
            // reference is 0, and My is added on trave_2 when opt_My is set.
            foreach (clTrave t in unione.travi)
            {
                if (t != null)
                    t.Carichi_opt_verifica_show = new int[] { 0, 1, 1, 1, 0, 0 };
            }
            if (unione.tipo == "AL1" && trave_1.Carichi_opt_verifica_rif == 0)
                trave_1.Carichi_opt_verifica_show[0] = 1;
            if (trave_2 != null)
                trave_2.Carichi_opt_verifica_show[4] = opt_My;
            // A circular pattern option of 0 is normalised to 1. Values above 1 mean radial
            // patterns, and R_max is their largest radius.
            if (connettore.foratura.foratura_circolare_opt == 0)
                connettore.foratura.foratura_circolare_opt = 1;
            // R_max stays 0 for row patterns, so it adds nothing to the radial offsets used below.
            double R_max = 0.0;
            if (connettore.foratura.foratura_circolare_opt > 1)
                R_max = connettore.foratura.Foratura_circolare.Rmax();
            // ingombro_a1 is read from the fastener's pattern before the patterns are recomputed.
            // Together with dist_a3, it is subtracted from each beam or plate end to place the
            // first row.
            double ingombro_a1 = connettore.foratura.ingombro_max_a1(ref connettore);
            // A beam or plate shorter than the overlap gets only a warning here. trave_1 is
            // lengthened to the overlap further down.
            if (trave_1.L < L_sovrapposizione)
            {
                str1 = "ATTENZIONE! La trave 1 ha una lunghezza < lunghezza di sovrapposizione. \n ";
                str1 += "    Aumentare la lunghezza della trave o ridurre la lunghezza di sovrapposizione \n ";
                unione.xml_add_msg(str1, "controllo geometria", "", curr_sub_fn);
            }
            if (trave_2 != null && trave_2.L < L_sovrapposizione)
            {
                str1 = "ATTENZIONE! La trave 2 ha una lunghezza < lunghezza di sovrapposizione. \n ";
                str1 += "    Aumentare la lunghezza della trave o ridurre la lunghezza di sovrapposizione \n ";
                unione.xml_add_msg(str1, "controllo geometria", "", curr_sub_fn);
            }
            if (trave_3 != null && trave_3.L < L_sovrapposizione)
            {
                str1 = "ATTENZIONE! La trave 3 ha una lunghezza < lunghezza di sovrapposizione. \n ";
                str1 += "    Aumentare la lunghezza della trave o ridurre la lunghezza di sovrapposizione \n ";
                unione.xml_add_msg(str1, "controllo geometria", "", curr_sub_fn);
            }
            if (piastra_1 != null && piastra_1.h < L_sovrapposizione)
            {
                str1 = "ATTENZIONE! La piastra ha un'altezza < lunghezza di sovrapposizione. \n ";
                str1 += "    Aumentare l'altezza della piastra o ridurre la lunghezza di sovrapposizione \n ";
                unione.xml_add_msg(str1, "controllo geometria", "", curr_sub_fn);
            }

            // AL1 is the only type whose trave_1 gets end rotation labels, since the plate angle
            // follows that end.
            if (unione.tipo == "AL1")
                trave_1.Rotazioni = "Rfxf|Rfyf";
            // With no angle parameter the current end rotation is reused. Rfxf is then set again
            // from the degrees value, so it is stored in radians.
            if (trave_angolo == -100.0)
                trave_angolo = trave_1.Rfxf * 180.0 / PI;
            // The start rotation is reset and the end rotation is stored in radians: a 30° angle
            // becomes about 0.5236.
            trave_1.Rfxi = 0.0;
            trave_1.Rfxf = trave_angolo * PI / 180.0;
            if (trave_1.L < L_sovrapposizione)
                trave_1.L = L_sovrapposizione;
            // A fresh matrix is created on each run, so translations from earlier runs do not add
            // up.
            trave_1.MatrX = (vdmatrix)VD.CreateInstance(tipo_matrice);
            trave_1.MatrX.Init();
            // trave_1 is the x origin of the layout; its Pin[1] keeps whatever value it already
            // had.
            trave_1.Pin[0] = 0.0;
            // Places trave_1 so that the overlap is centred on z = 0. For example, L = 2000 and
            // overlap 200 give Pin z = −1900, so the beam spans −1900 to +100.
            trave_1.Pin[2] = -trave_1.L + L_sovrapposizione / 2.0;
            // For example, a 30° end on a 200 mm deep beam lifts trave_1 by sin 30°·100 = 50 mm; a
            // skew adds |sin Rfyf|·b/2.
            double dz_inclinazione = 0.0;
            if (unione.tipo == "AL1")
            {
                // For AL1, a tilted or skewed beam end is lifted by half the projected depth and
                // width. The same dz is later subtracted from the fastener z.
                if (trave_angolo != 0.0)
                    dz_inclinazione += Math.Abs(Math.Sin(trave_angolo * PI / 180.0) * trave_1.h / 2.0);
                if (trave_1.Rfyf != 0.0)
                    dz_inclinazione += Math.Abs(Math.Sin(trave_1.Rfyf) * trave_1.b / 2.0);
                trave_1.Pin[2] += dz_inclinazione;
            }
            trave_1.MatrX.Translate(trave_1.Pin[0], trave_1.Pin[1], trave_1.Pin[2]);
            // spessore_tot starts from trave_1's width and grows as each further member is placed.
            spessore_tot = trave_1.b;
            if (trave_2 != null)
            {
                trave_2.MatrX = (vdmatrix)VD.CreateInstance(tipo_matrice);
                trave_2.MatrX.Init();
                // trave_2 sits beside trave_1 in x, with their centres b1/2 + b2/2 apart plus the
                // plate thickness for AL2. In z it starts where trave_1's overlap begins, except
                // for AL2, which aligns both beams.
                trave_2.Pin[0] = trave_1.Pin[0] + trave_1.b / 2.0 + trave_2.b / 2.0;
                if (piastra_1 != null && unione.tipo == "AL2")
                    trave_2.Pin[0] += piastra_1.s;
                trave_2.Pin[1] = 0.0;
                // Continuing the example L = 2000 and overlap 200: trave_1 starts at z = −1900, so
                // trave_2 starts at −1900 + 2000 − 200 = −100, and both beams share the span from
                // −100 to +100.
                trave_2.Pin[2] = trave_1.Pin[2] + trave_1.L - L_sovrapposizione;
                if (unione.tipo == "AL2")
                    trave_2.Pin[2] = trave_1.Pin[2];
                trave_2.MatrX.Translate(trave_2.Pin[0], trave_2.Pin[1], trave_2.Pin[2]);
                spessore_tot += trave_2.b;
            }
            // Each plate thickness counts once, so a two-plate joint adds both s values to the
            // crossed width.
            if (piastra_1 != null)
                spessore_tot += piastra_1.s;
            if (piastra_2 != null)
                spessore_tot += piastra_2.s;
            // trave_3 takes trave_1's length and z. It is placed on the far side of trave_2, so
            // trave_2 must exist whenever trave_3 does.
            if (trave_3 != null)
            {
                trave_3.L = trave_1.L;
                trave_3.MatrX = (vdmatrix)VD.CreateInstance(tipo_matrice);
                trave_3.MatrX.Init();
                // For example, widths 100, 120 and 100 give 50 + 120 + 50 = 220 from trave_1's
                // centre. No plate thickness enters this sum.
                trave_3.Pin[0] = trave_1.Pin[0] + trave_1.b / 2.0 + trave_2.b + trave_3.b / 2.0;
                trave_3.Pin[1] = trave_1.Pin[1];
                trave_3.Pin[2] = trave_1.Pin[2];
                trave_3.MatrX.Translate(trave_3.Pin[0], trave_3.Pin[1], trave_3.Pin[2]);
                spessore_tot += trave_3.b;
            }
            foreach (clTrave trave in unione.travi)
            {
                // The SistRif marker is appended once to each beam's display list; the Contains
                // test prevents a second copy.
                if (trave != null && !trave.pg1_show.Contains("|SistRif|"))
                    trave.pg1_show += "|SistRif|";
            }

            // For AML only the first plate is kept. The remaining plates are regenerated from
            // piastre_numero and piastre_passo.
            int piastre_numero = 0;
            double piastre_passo = 0.0;
            double piastre_dist_bordo = 0.0;
            if (unione.tipo.Contains("AML") && bloccoPiastre.piastre.Count > 1)
            {
                for (int idx = bloccoPiastre.piastre.Count - 1; idx > 0; idx--)
                    bloccoPiastre.piastre.RemoveAt(idx);
            }
            if (unione.tipo == "AML")
            {
                parametro = func_Find_parametro("piastre_numero", ref bloccoPiastre.Parametri);
                if (parametro != null)
                {
                    try
                    {
                        piastre_numero = clFunctionsGen.func_converti_string_to_int(parametro.value);
                    }
                    catch
                    {
                    }
                }
                parametro = func_Find_parametro("piastre_passo", ref bloccoPiastre.Parametri);
                if (parametro != null)
                {
                    try
                    {
                        piastre_passo = clFunctionsGen.func_converti_string_to_db(parametro.value);
                    }
                    catch
                    {
                    }
                }
                // A plate count below 1 becomes 1, so the pitch checks and the strength sum below
                // have at least one plate.
                if (piastre_numero < 1)
                    piastre_numero = 1;
                // With a single plate the pitch is not checked, since there is no gap between
                // plates.
                if (piastre_passo < piastra_1.s && piastre_numero > 1)
                {
                    MessageBox.Show("passo piastre < spessore.\n aumentare il passo");
                    return false;
                }
                for (int idx = bloccoPiastre.piastre.Count - 1; idx > 0; idx--)
                    bloccoPiastre.piastre.Remove(bloccoPiastre.piastre[idx]);
                // For AML the plates are centred in the beam width. For example, b = 200 with 3
                // plates at a 60 pitch gives an edge distance of (200 − 120)/2 = 40, which must be
                // at least s/2.
                piastre_dist_bordo = (trave_1.b - (piastre_numero - 1) * piastre_passo) / 2.0;
                if (piastre_dist_bordo < piastra_1.s / 2.0)
                {
                    MessageBox.Show("passo piastre o numero di piastre eccessivo");
                    return false;
                }
            }
            if (unione.tipo == "AML")
            {
                // The pin object is created if missing, so perno is non-null for each AML
                // connection from here on, even when the pin does not exist.
                if (bloccoPiastre.perno == null)
                    bloccoPiastre.perno = new clPerno();
                perno = bloccoPiastre.perno;
                // perno_d0 is reset on each run, so a pin hole diameter is set again only when the
                // pin exists.
                piastra_1.perno_d0 = 0.0;
                if (perno.esiste == 1)
                {
                    perno.imposta_connettore();
                    perno.imposta_piastra_da_piastra(piastra_1);
                    piastra_1.perno_lato = 2;
                }
            }

            // The first block of placements (piastra_1, piastra_2 and the block) is rebuilt from
            // scratch right after, so only the Pins set there for external plates survive.
            if (piastra_1 != null)
            {
                // Minimum hole distances for the plate depend on the code chosen in unione.Norma
                // and the hole exposure option.
                piastra_1.calcola_distanza_min_fori(unione.Norma, unione.piastre_esposizione_fori);
                piastra_1.MatrX = (vdmatrix)VD.CreateInstance(tipo_matrice);
                piastra_1.MatrX.Init();
                px = -piastra_1.b / 2.0;
                piastra_1.MatrX.Translate(px, 0.0, 0.0);
                piastra_1.MatrX.RotateX(PI / 2.0);
                piastra_1.MatrX.RotateZ(-PI / 2.0);
                if (piastra_1.esterna == 1 && piastra_2 != null)
                {
                    piastra_1.MatrX.Translate(trave_1.b / 2.0 + piastra_1.s, 0.0, 0.0);
                    piastra_1.Pins = new double[3] { trave_1.b / 2.0 + piastra_1.s, 0.0, 0.0 };
                }
                if (piastra_1.esterna == 1 && piastra_2 == null)
                {
                    piastra_1.MatrX.Translate(-trave_1.b / 2.0, 0.0, 0.0);
                    piastra_1.Pins = new double[3] { -trave_1.b / 2.0, 0.0, 0.0 };
                }
                if (piastra_2 != null)
                {
                    piastra_2.b = piastra_1.b;
                    piastra_2.h = piastra_1.h;
                    piastra_2.MatrX = (vdmatrix)VD.CreateInstance(tipo_matrice);
                    piastra_2.MatrX.Init();
                    px = -piastra_1.b / 2.0;
                    piastra_2.MatrX.Translate(px, 0.0, 0.0);
                    piastra_2.MatrX.RotateX(PI / 2.0);
                    piastra_2.MatrX.RotateZ(-PI / 2.0);
                    piastra_2.MatrX.Translate(-trave_1.b / 2.0, 0.0, 0.0);
                    piastra_2.Pins = new double[3] { -trave_1.b / 2.0, 0.0, 0.0 };
                }
                px = trave_1.Pin[0] + trave_1.b / 2.0 + piastra_1.s;
                py = 0.0;
                pz = -L_sovrapposizione / 2.0;
                // This block position is replaced in full a few steps later, so only the matrix
                // built there counts.
                bloccoPiastre.Pins[0] = trave_1.b / 2.0;
                if (piastra_2 != null)
                {
                    bloccoPiastre.Pins[0] = 0.0;
                    px = trave_1.Pin[0];
                }
                bloccoPiastre.Pins[1] = 0.0;
                bloccoPiastre.Pins[2] = -L_sovrapposizione / 2.0;
                bloccoPiastre.MatrX = (vdmatrix)VD.CreateInstance(tipo_matrice);
                bloccoPiastre.MatrX.Init();
                bloccoPiastre.MatrX.Translate(px, py, pz);
                bloccoPiastre.Pins = new double[3] { px, py, pz };
                // piastra_1's matrix is built again from scratch: the local origin moves to half
                // the width and half the thickness, then the two quarter-turns carry the plate's
                // axes into the drawing frame.
                piastra_1.MatrX = (vdmatrix)VD.CreateInstance(tipo_matrice);
                piastra_1.MatrX.Init();
                px = -piastra_1.b / 2.0;
                piastra_1.MatrX.Translate(px, 0.0, -piastra_1.s / 2.0);
                piastra_1.MatrX.RotateX(PI / 2.0);
                piastra_1.MatrX.RotateZ(-PI / 2.0);
                // The plate is drawn from VertexList. Row 4 stays at (0, 0) and closes the outline
                // back on row 0, so five rows describe a four-sided plate.
                piastra_1.disegna_da_vertici = 1;
                piastra_1.VertexList = new double[5, 2];
                // The plate's top edge is cut at the plate angle, which comes from the beam end
                // angle in AL1 when not given. For example, at 10° on b = 100 the corners rise and
                // drop by tan(10°)·50 ≈ 8.8.
                if (unione.tipo == "AL1" && trave_1.Rfxf != 0.0 && piastra_angolo == 0.0)
                    piastra_angolo = 180.0 * trave_1.Rfxf / PI;
                px = Math.Tan(piastra_angolo * PI / 180.0) * piastra_1.b / 2.0;
                // For example, b = 100, h = 300 and a 10° angle give px ≈ 8.8: the right top
                // corner sits at 291.2 and the left one at 308.8.
                piastra_1.VertexList[1, 0] = piastra_1.b;
                piastra_1.VertexList[2, 0] = piastra_1.b;
                piastra_1.VertexList[2, 1] = piastra_1.h - px;
                piastra_1.VertexList[3, 1] = piastra_1.h + px;
                // AL1 marks the plate as external here; the steel-timber strength step later sets
                // esterna back to 0 before the Johansen call.
                if (unione.tipo == "AL1")
                    piastra_1.esterna = 1;
                if (unione.tipo == "AML")
                {
                    // For example, b = 200 and an edge distance of 40 put the first plate at x =
                    // −60; with a 60 pitch the others follow at 0 and +60.
                    px = -trave_1.b / 2.0 + piastre_dist_bordo;
                    piastra_1.Pins = new double[3] { px, 0.0, 0.0 };
                    piastra_1.MatrX.Translate(px, 0.0, 0.0);
                    piastra_1.esterna = 0;
                    for (int idx = 1; idx < piastre_numero; idx++)
                    {
                        // Each extra plate is a new object added to the block; its dimensions
                        // follow piastra_1 at the time of this run.
                        clPiastra piastra_n = new clPiastra();
                        bloccoPiastre.piastre.Add(piastra_n);
                        piastra_n.s = piastra_1.s;
                        piastra_n.b = piastra_1.b;
                        piastra_n.h = piastra_1.h;
                        piastra_n.stampa = 0;
                        piastra_n.esterna = 0;
                        piastra_n.acciaio = piastra_1.acciaio;
                        piastra_n.disegna_da_vertici = piastra_1.disegna_da_vertici;
                        // The generated AML plates share piastra_1's vertex array and steel object
                        // rather than copying them.
                        piastra_n.VertexList = piastra_1.VertexList;
                        piastra_n.MatrX = (vdmatrix)VD.CreateInstance(tipo_matrice);
                        piastra_n.MatrX.Init();
                        px = -piastra_1.b / 2.0;
                        piastra_n.MatrX.Translate(px, 0.0, -piastra_1.s / 2.0);
                        piastra_n.MatrX.RotateX(PI / 2.0);
                        piastra_n.MatrX.RotateZ(-PI / 2.0);
                        // Plate idx sits idx pitches beyond piastra_1 along x.
                        px = piastra_1.Pins[0] + idx * piastre_passo;
                        piastra_n.Pins = new double[3] { px, 0.0, 0.0 };
                        piastra_n.MatrX.Translate(px, 0.0, 0.0);
                    }
                }
                if (unione.tipo == "AL1")
                {
                    // For AL1 and AL2 the plate's own offset is zero, so the block translation
                    // alone places it.
                    px = 0.0;
                    piastra_1.Pins = new double[3];
                    piastra_1.MatrX.Translate(0.0, 0.0, 0.0);
                }
                if (unione.tipo == "AL2")
                {
                    px = 0.0;
                    piastra_1.Pins = new double[3];
                    piastra_1.MatrX.Translate(0.0, 0.0, 0.0);
                }
                if (unione.tipo == "A2L")
                {
                    // For A2L the plate sits outside trave_1's negative face: b = 100 and s = 10
                    // give x = −55.
                    px = -trave_1.b / 2.0 - piastra_1.s / 2.0;
                    piastra_1.Pins = new double[3] { px, 0.0, 0.0 };
                    piastra_1.MatrX.Translate(px, 0.0, 0.0);
                }
                if (piastra_2 != null && unione.tipo != "AML")
                {
                    piastra_2.MatrX = (vdmatrix)VD.CreateInstance(tipo_matrice);
                    piastra_2.MatrX.Init();
                    px = -piastra_2.b / 2.0;
                    piastra_2.MatrX.Translate(px, 0.0, -piastra_1.s / 2.0);
                    piastra_2.MatrX.RotateX(PI / 2.0);
                    piastra_2.MatrX.RotateZ(-PI / 2.0);
                    // piastra_2 sits outside trave_1's positive face, mirroring the A2L position.
                    px = trave_1.b / 2.0 + piastra_2.s / 2.0;
                    piastra_2.Pins = new double[3] { px, 0.0, 0.0 };
                    piastra_2.MatrX.Translate(px, 0.0, 0.0);
                    // piastra_2 shares piastra_1's vertex array, so the angled top edge is the
                    // same on both plates.
                    piastra_2.VertexList = piastra_1.VertexList;
                    piastra_2.disegna_da_vertici = piastra_1.disegna_da_vertici;
                    if (piastra_2.Forature.Count == 0)
                        piastra_2.Forature.Add(new clForatura());
                    // The second plate's drilling is replaced by an empty pattern, which is filled
                    // from piastra_1's holes further down.
                    piastra_2.Forature[0] = new clForatura();
                }
                py = 0.0;
                pz = -L_sovrapposizione / 2.0;
                // The block x is trave_1's centre, moved to the plate mid-plane for AL2 and AL1:
                // with b = 100 and s = 10, +55 for AL2 and −55 for AL1.
                px = trave_1.Pin[0];
                if (unione.tipo == "AL2")
                    px += trave_1.b / 2.0 + piastra_1.s / 2.0;
                if (unione.tipo == "AL1")
                    px += -trave_1.b / 2.0 - piastra_1.s / 2.0;
                bloccoPiastre.Pins[0] = px;
                bloccoPiastre.MatrX = (vdmatrix)VD.CreateInstance(tipo_matrice);
                bloccoPiastre.MatrX.Init();
                bloccoPiastre.MatrX.Translate(px, py, pz);
                bloccoPiastre.Pins = new double[3] { px, py, pz };
                // A weld has 2 fillets along the plate width, which is divided by cos(angle) for a
                // tilted end. A negative w_L shortens each end by |w_L|. A negative w_a means the
                // plate thickness is used as the throat.
                if (w_esiste > 0.0)
                {
                    // MatrSaldature holds the raw inputs, including a negative w_a or w_L, since
                    // the replacements for those come a few steps later.
                    piastra_1.MatrSaldature = new double[1, 4];
                    piastra_1.MatrSaldature[0, 0] = 2.0;
                    piastra_1.MatrSaldature[0, 1] = w_L;
                    piastra_1.MatrSaldature[0, 2] = w_a;
                    piastra_1.MatrSaldature[0, 3] = w_a;
                    piastra_1.Saldature.Clear();
                    saldatura = new clSaldatura();
                    cordone = new clSaldaturaCordone();
                    piastra_1.Saldature.Add(saldatura);
                    saldatura.Cordoni.Add(cordone);
                    cordone.piastra_lato = 2;
                    cordone.numero_cordoni = 2;
                    if (w_a < 0.0)
                        w_a = piastra_1.s;
                    // px is the weld run along the tilted plate edge: b = 200 at 10° gives about
                    // 203.1.
                    px = piastra_1.b / Math.Cos(piastra_angolo * PI / 180.0);
                    if (w_L < 0.0)
                        cordone.L = px + 2.0 * w_L;
                    else
                        cordone.L = Math.Min(w_L, piastra_1.b / Math.Cos(piastra_angolo * PI / 180.0));
                    cordone.a = w_a;
                    cordone.dist_cordoni = piastra_1.s;
                    cordone.numero = 1;
                    // piastra_dx centres the fillets on the edge: (203.1 − 183.1)/2 = 10 mm from
                    // each end.
                    cordone.piastra_dx = (px - cordone.L) / 2.0;
                    cordone.Rxy = 90.0;
                    // The fillet start sits half its length below the local origin, so it is
                    // symmetric about the plate centre.
                    cordone.Pin = new double[2] { 0.0, -cordone.L / 2.0 };
                    saldatura.acciaio.classe = w_acciaio;
                    saldatura.esiste = 1;
                    // verifica_dati writes into unione.xVerifiche before calcola_geometria derives
                    // the section of the weld for the later stress checks.
                    saldatura.verifica_dati(ref unione.xVerifiche, true, true, "", "verifiche");
                    saldatura.calcola_geometria();
                }
                else
                    saldatura.esiste = 0;
                // The pin data of piastra_1 is copied to each generated AML plate, so the whole
                // block reports the same pin hole.
                if (perno != null && bloccoPiastre.perno.esiste == 1)
                {
                    for (int idx = 1; idx < bloccoPiastre.piastre.Count; idx++)
                    {
                        if (bloccoPiastre.piastre[idx] != null)
                        {
                            bloccoPiastre.piastre[idx].perno_d0 = piastra_1.perno_d0;
                            bloccoPiastre.piastre[idx].perno_dist = piastra_1.perno_dist;
                            bloccoPiastre.piastre[idx].perno_dist_min = piastra_1.perno_dist_min;
                            bloccoPiastre.piastre[idx].perno_lato = piastra_1.perno_lato;
                        }
                    }
                }
            }
            else
                saldatura.esiste = 0;

            // For nail or anchor style plate connections, types 3 and 5 are excluded, and a
            // selected type 3 or 5 is reset to 0.
            if (unione.tipo == "AL1" || unione.tipo == "A2L")
            {
                // The string is replaced in full, dropping the "|" format built above.
                connettore.tipi_esclusi = "35";
                connettore.chiodo_anker_show = 1;
                if (connettore.tipo == 3 || connettore.tipo == 5)
                    connettore.tipo = 0;
            }
            UnioneGlob.calcola_Kmod();
            // Plate connections use a 0.7 reduction on fastener spacing near the plate.
            // Timber-only connections use 1.
            connettore.dist_vite_piastra_rid = 1.0;
            if (unione.tipo.Contains("A"))
                connettore.dist_vite_piastra_rid = 0.7;
            // Minimum spacings are computed from trave_1's timber rok only, before any default
            // spacing is filled in.
            connettore.calcola_dist_min(10000.0, trave_1.legno.rok, 0);
            curr_fn = "controllo distanze minime connettori";
            curr_fn_titolo = "controllo distanza minime connettori";
            curr_sub_fn = "verifica";
            // A spacing left at 0 gets a default: the minimum + 10 mm for a1 and a2, and the
            // larger of the loaded and unloaded end and edge minimums for a3 and a4.
            if (connettore.dist_a1 == 0.0)
                connettore.dist_a1 = connettore.dist_min_a1 + 10.0;
            if (connettore.dist_a2 == 0.0)
                connettore.dist_a2 = connettore.dist_min_a2 + 10.0;
            if (connettore.dist_a3 == 0.0)
                connettore.dist_a3 = Math.Max(connettore.dist_min_a3c, connettore.dist_min_a3t);
            if (connettore.dist_a4 == 0.0)
                connettore.dist_a4 = Math.Max(connettore.dist_min_a4c, connettore.dist_min_a4t);
            // px ends as the smallest depth of all existing beams, for example min(200, 180) =
            // 180.
            px = trave_1.h;
            if (trave_2 != null)
                px = Math.Min(trave_2.h, px);
            if (trave_3 != null)
                px = Math.Min(trave_3.h, px);
            // For radial patterns, the usable radius is half the smallest beam depth minus the
            // edge distance, limited by the plate edge distance. A larger Rmax clamps the pattern
            // extent to ±h/2.
            if (connettore.foratura.foratura_circolare_opt > 1)
            {
                if (piastra_1 != null)
                    piastra_1.calcola_distanza_min_fori(unione.Norma, unione.piastre_esposizione_fori);
                connettore.foratura.Foratura_circolare.Ing_max = new double[4];
                tmp = connettore.dist_min_a4t;
                if (connettore.dist_min_a4_opt > 0)
                    tmp = Math.Max(tmp, connettore.dist_min_a4c);
                // For example, depth 180 and an edge minimum of 40 give a usable radius of 50.
                tmp = px / 2.0 - tmp;
                if (piastra_1 != null && piastra_1.esiste == 1 && piastra_1.Forature.Count > 0 && piastra_1.dist_e_min_calc < 999.0)
                    tmp = Math.Min(tmp, piastra_1.b / 2.0 - piastra_1.dist_e_min_calc);
                if (connettore.foratura.Foratura_circolare.Rmax() > tmp)
                    connettore.foratura.Foratura_circolare.Ing_max = new double[4] { 0.0, 0.0, -px / 2.0, px / 2.0 };
            }
            // py is the spare depth on each side of the pattern: depth 180 with a 100 mm wide
            // pattern gives 40, which becomes dist_a4.
            py = px / 2.0 - connettore.foratura.ingombro_max_a2(ref connettore, 0) / 2.0;
            // These spacing checks run only without a rotated second beam. The rotated case
            // computes its own a4 further down.
            if (!flag_rotazione)
            {
                if (py < 0.0 && connettore.foratura.foratura_circolare_opt < 2)
                {
                    str1 = "ATTENZIONE! numero di file di connettori eccessivo o passo trasversale eccessivo. \n Alcuni connettori fuoriescono dall'area di sovrapposizione \n ";
                    unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                }
                if (py < 0.0 && connettore.foratura.foratura_circolare_opt > 1)
                {
                    str1 = "ATTENZIONE! Raggi massimo delle raggiere di connettori eccessivo. \n Alcuni connettori fuoriescono dall'area di sovrapposizione \n ";
                    unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                }
                connettore.dist_a4 = py;
                // For example, a pattern 120 long with a3 = 80 needs 200 mm of overlap; a
                // timber-only joint with two beams needs 280, since both beam ends fall inside the
                // overlap.
                px = ingombro_a1 + connettore.dist_a3;
                if (trave_2 != null && !unione.tipo.Contains("A"))
                    px += connettore.dist_a3;
                if (px > L_sovrapposizione)
                {
                    // tmp is the end distance left after the rows and one a3; the message shows
                    // the smaller of it and both minimum values.
                    tmp = L_sovrapposizione - (connettore.foratura.numero_file_trasv - 1) * connettore.dist_a1 - connettore.dist_a3;
                    str1 = "numero di connettori per fila eccessivo. Aumentare la lunghezza di sovrapposizione o ridurre l'interasse connettori. ";
                    str1 += "distanza minima dalle estremità : a3 = " + Math.Min(Math.Min(connettore.dist_min_a3c, connettore.dist_min_a3t), tmp).ToString() + " / a3 min = " + connettore.dist_a3.ToString();
                    unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                }
                px = connettore.foratura.ingombro_max_a2(ref connettore, 0);
                // The pattern width must fit inside trave_1's depth less both edge distances.
                if (px > trave_1.h - 2.0 * connettore.dist_a4)
                {
                    str1 = "numero di file di connettori eccessivo. Ridurre la distanza tra  le file o il numero di file ";
                    unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                }
                if (trave_2 != null)
                {
                    // The transverse extent of the rows is the row count less one, times a2.
                    px = (connettore.foratura.numero_file_long - 1) * connettore.dist_a2;
                    if (px > trave_2.h - 2.0 * connettore.dist_a4)
                    {
                        str1 = "numero di file di connettori eccessivo. Ridurre il passo trasv. ";
                        unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                    }
                }
                if (piastra_1 != null)
                {
                    px = (connettore.foratura.numero_file_long - 1) * connettore.dist_a2;
                    if (px > piastra_1.b)
                    {
                        str1 = "numero di file di connettori eccessivo (ingombro superiore alla larghezza della piastra). Ridurre il passo trasv. ";
                        unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                    }
                }
                // viti_opposte is set only further down, with the length checks; the same test
                // (too short to cross two beams and reach n d into the third) is made here.
                bool opposte = connettore.is_tipo_chiodo() && trave_2 != null && trave_3 != null && trave_2.esiste * trave_3.esiste > 0
                    && connettore.rondella.H * connettore.rondella.esiste + (piastra_1 != null && piastra_1.esiste == 1 ? piastra_1.s : 0.0)
                    + (connettore.tipo != 1 ? 6 : connettore.chiodo_tipo < 2 ? 12 : 8) * connettore.d + trave_1.b + trave_2.b > connettore.L;
                // tipo2 is read here, while every other check in this block reads tipo.
                if (opposte || unione.tipo2 == "A2L")
                {
                    if (connettore.foratura.sfalsamento_file == 0)
                    {
                        px = 0.0;
                        if (piastra_1 != null)
                            px = piastra_1.esiste * piastra_1.s;
                        // Opposite screws overlap when the total thickness is at most twice the
                        // embedded length (L − countersink − plate − washer). The check applies
                        // only when rows are not staggered.
                        if (spessore_tot <= 2.0 * (connettore.L - connettore.affondamento - px - connettore.rondella.esiste * connettore.rondella.H))
                        {
                            str1 = "La lunghezza delle viti opposte genera sovrapposizione : \n assegnare uno sfalsamento delle file o diminuire la lunghezza ";
                            unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                        }
                    }
                }
            }
            // The fastener's pattern is reset to zero row angle and regular drawing before being
            // refreshed from its own data.
            connettore.foratura.alfa_file = 0.0;
            connettore.disegna_da_fori = 0;
            connettore.calcola_fu_fy();
            connettore.foratura.copia_da_connettore(ref connettore, 0);
            // Row patterns use a 90° hole angle; radial patterns use 0, and the pattern is then
            // built around its own origin.
            double alfa_fori = PI / 2.0;
            if (connettore.foratura.foratura_circolare_opt > 1)
                alfa_fori = 0.0;
            if (connettore.foratura.foratura_circolare_opt > 1)
            {
                connettore.disegna_da_fori = 1;
                connettore.foratura.Foratura_circolare.Update();
                pt = new double[2];
                connettore.foratura.imposta_Fori_raggiere(pt, 0.0);
            }
            else
                connettore.foratura.calcola_fori(L_sovrapposizione, alfa_fori, ref VD, 0.0, 0.0);
            // numero_elementi is the hole count of the fastener's pattern; the per-fastener
            // divisions in the combination checks use it.
            connettore.numero_elementi = connettore.foratura.Fori.Count;
            foratura1.copia_da_connettore(ref connettore, 0);
            foratura1.Pin[0] = connettore.dist_a4;
            // For example, L = 2000, a3 = 80 and a 120 mm pattern put the first row 1800 along
            // trave_1.
            foratura1.Pin[1] = trave_1.L - (connettore.dist_a3 + ingombro_a1);
            // For radial patterns the centre is h/2 across and the largest radius plus a3 back
            // from the beam end.
            if (foratura1.foratura_circolare_opt > 1)
                foratura1.Pin = new double[2] { trave_1.h / 2.0, trave_1.L - connettore.dist_a3 - R_max };
            foratura1.calcola_fori(L_sovrapposizione, alfa_fori, ref VD, 0.0, 0.0);
            if (trave_2 != null)
            {
                clForatura foratura_t2 = trave_2.Forature[0];
                foratura_t2.copia_da_connettore(ref connettore, 0);
                if (unione.tipo == "AL2")
                {
                    // For AL2 both beams share the same pattern position, since they are aligned
                    // in z.
                    foratura_t2.Pin[0] = foratura1.Pin[0];
                    foratura_t2.Pin[1] = foratura1.Pin[1];
                }
                else
                {
                    // trave_2's pattern is shifted by half the depth difference so the holes stay
                    // aligned with trave_1's holes in global y.
                    foratura_t2.Pin[0] = connettore.dist_a4 - (trave_1.h - trave_2.h) / 2.0;
                    // trave_2's pattern is measured from its own end inside the overlap; L = 2000
                    // with overlap 200, a3 80 and extent 120 gives 1600.
                    foratura_t2.Pin[1] = trave_2.L - L_sovrapposizione - (connettore.dist_a3 + ingombro_a1);
                }
                if (foratura_t2.foratura_circolare_opt > 1)
                    foratura_t2.Pin = new double[2] { trave_2.h / 2.0, trave_2.L - connettore.dist_a3 - R_max };
                foratura_t2.calcola_fori(L_sovrapposizione, alfa_fori, ref VD, 0.0, 0.0);
            }
            if (trave_3 != null)
            {
                if (trave_3.Forature.Count == 0)
                    trave_3.Forature.Add(new clForatura());
                clForatura foratura_t3 = trave_3.Forature[0];
                foratura_t3.copia_da_connettore(ref connettore, 0);
                // trave_3 copies trave_1's pattern position, since both share the same length and
                // z.
                foratura_t3.Pin[0] = foratura1.Pin[0];
                foratura_t3.Pin[1] = foratura1.Pin[1];
                if (foratura_t3.foratura_circolare_opt > 1)
                    foratura_t3.Pin = new double[2] { trave_3.h / 2.0, trave_3.L - connettore.dist_a3 - R_max };
                foratura_t3.calcola_fori(L_sovrapposizione, alfa_fori, ref VD, 0.0, 0.0);
            }
            clForatura foratura_piastra = null;
            if (piastra_1 != null)
            {
                foratura_piastra = piastra_1.Forature[0];
                piastra_1.calcola_distanza_min_fori(unione.Norma, unione.piastre_esposizione_fori);
                foratura_piastra.copia_da_connettore(ref connettore, 1);
                px = (connettore.foratura.numero_file_long - 1) * connettore.foratura.passo_trasv;
                // The rows are centred across the plate width: b = 200 with 3 rows at 60 gives
                // (200 − 120)/2 = 40.
                foratura_piastra.Pin[0] = (piastra_1.b - px) / 2.0;
                // Along the plate the first row is a3 plus the pattern extent back from the
                // overlap end.
                foratura_piastra.Pin[1] = L_sovrapposizione - (connettore.dist_a3 + ingombro_a1);
                if (foratura_piastra.foratura_circolare_opt > 1)
                    foratura_piastra.Pin = new double[2] { piastra_1.b / 2.0, L_sovrapposizione - connettore.dist_a3 - R_max };
                foratura_piastra.calcola_fori(L_sovrapposizione, alfa_fori, ref VD, 0.0, 0.0);
                // Staggered rows that are not identical are mirrored about the plate's centre
                // line, so the plate holes match the beam's holes.
                if (foratura_piastra.sfalsamento_file != 0 && foratura_piastra.file_uguali == 0 && foratura_piastra.numero_file_long > 1)
                {
                    foreach (clForo foro in foratura_piastra.Fori)
                    {
                        px = piastra_1.b / 2.0 - foro.Pin[0];
                        // Each x becomes b − x: with b = 200, a hole at 40 moves to 160.
                        foro.Pin[0] = piastra_1.b / 2.0 + px;
                    }
                }
                piastra_1.calcola_distanza_min_fori(unione.Norma, unione.piastre_esposizione_fori);
                double[] dist_min_lati = func_calcola_distanze_minime_fori_lati_piastra(piastra_1, 0, 0);
                piastra_1.dist_a1_p1 = foratura_piastra.passo_long;
                piastra_1.dist_a2_p2 = foratura_piastra.passo_trasv;
                // The side distances come in four values; e1 takes the smaller of the first and
                // third, e2 the smaller of the second and fourth.
                piastra_1.dist_a3_e1 = Math.Min(dist_min_lati[0], dist_min_lati[2]);
                piastra_1.dist_a4_e2 = Math.Min(dist_min_lati[1], dist_min_lati[3]);
                func_verifica_distanze_piastra(ref unione, piastra_1, foratura_piastra);
                if (piastra_2 != null)
                {
                    // piastra_2 receives new hole objects with their own diameter and position, so
                    // moving a hole on one plate leaves the other unchanged. Only d and Pin are
                    // copied.
                    piastra_2.Forature[0].copia_da_connettore(ref connettore, 0);
                    piastra_2.Forature[0].Pin = new double[2] { piastra_1.Forature[0].Pin[0], piastra_1.Forature[0].Pin[1] };
                    piastra_2.Forature[0].Fori = new List<clForo>();
                    foreach (clForo foro in piastra_1.Forature[0].Fori)
                    {
                        clForo foro_nuovo = new clForo();
                        foro_nuovo.d = foro.d;
                        foro_nuovo.Pin = new double[2] { foro.Pin[0], foro.Pin[1] };
                        piastra_2.Forature[0].Fori.Add(foro_nuovo);
                    }
                }
            }
            if (connettore.rondella.H == 0.0)
                connettore.rondella.H = Math.Ceiling(connettore.d * 0.2);
            // L starts from the user value Lsec, which is -1 when the length is to be computed.
            connettore.L = connettore.Lsec;
            // An Lsec of −1 means the length is computed. For bolts and threaded bars it is the
            // full thickness plus two washers, less two countersinks for LL types, plus the
            // threaded extra (counted twice for type 4). For other types it is the thickness
            // itself.
            if (connettore.Lsec == -1.0)
            {
                // AML plates lie within trave_1's width, so only that width counts as crossed
                // thickness.
                if (unione.tipo == "AML")
                    spessore_tot = trave_1.b;
                if (connettore.tipo == 0 || connettore.tipo == 4)
                {
                    if (connettore.affondamento < 0.0 && (unione.tipo == "LL1" || unione.tipo == "LL2"))
                        connettore.affondamento = 0.0;
                    // For example, 230 mm of members and a 3 mm washer give 236; a 10 mm
                    // countersink on LL types removes 20, leaving 216.
                    connettore.Lnetta = spessore_tot + 2 * connettore.rondella.esiste * connettore.rondella.H;
                    if (connettore.affondamento > trave_1.b)
                        connettore.affondamento = 0.0;
                    if (trave_2 != null && connettore.affondamento >= trave_2.b)
                        connettore.affondamento = 0.0;
                    if (trave_3 != null && connettore.affondamento > trave_3.b)
                        connettore.affondamento = 0.0;
                    if ((unione.tipo == "LL1" || unione.tipo == "LL2") && connettore.affondamento > 0.0)
                        connettore.Lnetta -= 2.0 * connettore.affondamento;
                    connettore.L = connettore.Lnetta + connettore.barra_filettata_dL();
                    if (connettore.tipo == 4)
                        connettore.L += connettore.barra_filettata_dL();
                }
                if (connettore.tipo > 0 && connettore.tipo != 4)
                {
                    connettore.Lnetta = spessore_tot;
                    if (connettore.tipo == 3)
                    {
                        // For example, 230 mm of members and 10 mm plugs give a dowel of 210; the
                        // result is floored at 0.
                        connettore.Lnetta = Math.Max(0.0, spessore_tot - 2.0 * connettore.spinotto_L_tappo);
                        connettore.L = connettore.Lnetta;
                    }
                    if (unione.tipo != "AL1" && unione.tipo != "AL2")
                        connettore.L = connettore.Lnetta;
                }
            }
            else
            {
                // With a given Lsec, a bolt's length is its net length plus the threaded extra and
                // both washers.
                if (connettore.tipo == 0)
                    connettore.L = connettore.Lnetta + connettore.barra_filettata_dL() + 2 * connettore.rondella.esiste * connettore.rondella.H;
                // For dowels with a given Lsec, the length is capped at the total thickness, and
                // the leftover is split equally into two end plugs.
                if (connettore.tipo == 3 && connettore.Lsec > 0.0)
                {
                    connettore.Lsec = Math.Min(spessore_tot, connettore.Lsec);
                    // For example, 230 mm of members and Lsec = 200 leave 15 mm for each plug;
                    // Lsec = 260 is capped at 230 with no plugs.
                    connettore.spinotto_L_tappo = 0.5 * (spessore_tot - connettore.Lsec);
                    connettore.L = connettore.Lsec;
                    connettore.Lnetta = connettore.Lsec;
                }
            }
            if (connettore.tipo > 0 && connettore.tipo != 4)
                connettore.Lnetta = connettore.L;
            // The length is rounded to whole millimetres: 235.6 becomes 236.
            connettore.L = Math.Round(connettore.L, 0);
            // Screws and nails need the plate, the washer and n diameters of embedment: 12 d for
            // nail types below 2, 8 d for other nails, 6 d for screws. For example, a 6 mm screw
            // through a 10 mm plate needs at least 46 mm.
            if (connettore.tipo == 1 || connettore.tipo == 2 || connettore.tipo == 6)
            {
                L_min_vite = connettore.rondella.H * connettore.rondella.esiste;
                if (piastra_1 != null && piastra_1.esiste == 1)
                    L_min_vite += piastra_1.s;
                n_diametri = 6;
                if (connettore.tipo == 1)
                    n_diametri = 8;
                if (connettore.tipo == 1 && connettore.chiodo_tipo < 2)
                    n_diametri = 12;
                double L_infissione = n_diametri * connettore.d;
                L_min_vite += L_infissione;
                double b_extra = 0.0;
                // In three-member joints, screws too short to cross the extra beam are treated as
                // opposite pairs, one from each side. Later steps halve the force per screw for
                // such pairs.
                if (trave_2 != null && trave_3 != null && trave_2.esiste * trave_3.esiste > 0)
                {
                    // For example, b1 = 80, b2 = 100 and a 6 mm screw with no plate or washer:
                    // L_min_vite = 36 + 80 = 116, and 216 would cross the middle beam. L = 180
                    // marks opposite screws, L = 100 fails.
                    L_min_vite += trave_1.b;
                    b_extra = trave_2.b;
                }
                if (trave_2 != null && trave_3 != null && trave_2.esiste * trave_3.esiste > 0 && L_min_vite + b_extra > connettore.L)
                    viti_opposte = true;
                if (connettore.L < L_min_vite)
                {
                    flag_lunghezza_ok = false;
                    connettore.dist_status = 0;
                    str1 = "Lunghezza vite/chiodo insufficiente ";
                    unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                }
                if (connettore.L < L_min_vite + b_extra && !viti_opposte)
                {
                    flag_lunghezza_ok = false;
                    connettore.dist_status = 0;
                    str1 = "Lunghezza vite/chiodo insufficiente ";
                    unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                }
            }
            if (connettore.tipo == 1)
            {
                // Nails use 8 d here, and 6 d for chiodo_tipo 2, which differs from the n used in
                // the length check above.
                n_diametri = 8;
                if (connettore.chiodo_tipo == 2)
                    n_diametri = 6;
                px = 0.0;
                if (trave_2 != null)
                    px += trave_1.b;
                if (trave_3 != null && !viti_opposte)
                    px += trave_2.b;
                if (piastra_1 != null)
                    px += piastra_1.s;
                // For example, a net length of 160 through an 80 mm first beam leaves 80 mm of
                // penetration; with d = 4 the minimum is 32.
                connettore.chiodo_L_penetrazione = connettore.Lnetta - px;
                if (connettore.chiodo_L_penetrazione < n_diametri * connettore.d)
                {
                    flag_lunghezza_ok = false;
                    str1 = "Profondità del chiodo insufficiente : prof, inf = " + connettore.chiodo_L_penetrazione.ToString() + " mm < ";
                    str1 += (n_diametri * connettore.d).ToString() + " mm = " + n_diametri.ToString() + " diametri per " + connettore.chiodo_tipi[connettore.chiodo_tipo];
                    unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                }
                // A penetration between 8 d and 12 d is only flagged, and the withdrawal strength
                // is reduced elsewhere.
                if (connettore.chiodo_L_penetrazione < 12.0 * connettore.d && connettore.chiodo_tipo < 2 && connettore.chiodo_L_penetrazione > 8.0 * connettore.d)
                {
                    str1 = "8*d < Profondità del chiodo < 12*d : la resistenza a estrazione verrà ridotta (8.3.7.2.2 CNR-DT-206 2018)";
                    unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, false);
                }
            }
            if (connettore.tipo == 2)
            {
                n_diametri = 6;
                px = 0.0;
                if (trave_2 != null)
                    px += trave_1.b;
                if (trave_3 != null && !viti_opposte)
                    px += trave_2.b;
                if (piastra_1 != null)
                    px += piastra_1.s;
                // For screws one diameter is also subtracted, and a countersink is added back
                // because the head sits deeper.
                px += connettore.d;
                if (connettore.affondamento > 0.0)
                    px -= connettore.affondamento;
                connettore.chiodo_L_penetrazione = connettore.Lnetta - px;
                if (connettore.chiodo_L_penetrazione < n_diametri * connettore.d)
                {
                    str1 = "Profondità di infissione della vite insufficiente : prof, inf = " + connettore.chiodo_L_penetrazione.ToString() + " mm < ";
                    str1 += (n_diametri * connettore.d).ToString() + " mm = " + n_diametri.ToString() + " diametri ";
                    unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                    flag_lunghezza_ok = false;
                }
            }
            if (connettore.rondella.esiste == 1)
            {
                if (connettore.rondella.dext < 3.0 * connettore.d)
                {
                    str2 = "diametro esterno della rondella < 3*d_bullone, dmin consigliato = " + (3.0 * connettore.d).ToString() + " mm";
                    // Answering No keeps the small washer and adds the note to the report list;
                    // Yes sets the outer diameter to 3 d.
                    dialogResult = MessageBox.Show(str2 + "\n Vuoi adeguare il diametro automaticamente?", "warning", MessageBoxButtons.YesNo);
                    if (dialogResult == DialogResult.No)
                        report.Add(str2);
                    else
                        connettore.rondella.dext = 3.0 * connettore.d;
                }
                // The washer hole is forced to d + 1 mm whenever it differs from d by more than 1
                // mm.
                if (connettore.rondella.dint < connettore.d + 1.0)
                    connettore.rondella.dint = connettore.d + 1.0;
                if (Math.Abs(connettore.rondella.dint - connettore.d) > 1.0)
                    connettore.rondella.dint = connettore.d + 1.0;
            }
            connettore.MatrX = (vdmatrix)VD.CreateInstance(tipo_matrice);
            connettore.MatrX.Init();
            if (connettore.foratura.foratura_circolare_opt > 1)
                connettore.MatrX.RotateZ(-PI / 2.0);
            // Beams are stacked along x, so the quarter-turn about Y points the fastener axis
            // across them; radial patterns also turn first about Z.
            connettore.MatrX.RotateY(PI / 2.0);
            py = trave_1.h - connettore.foratura.ingombro_max_a2(ref connettore, 0);
            // a4 is recomputed from trave_1's depth alone, replacing the value set by the spacing
            // checks: depth 200 with a 100 mm pattern gives 50.
            connettore.dist_a4 = py / 2.0;
            // The fastener starts on trave_1's negative face; b = 100 gives −50.
            px = -trave_1.b / 2.0 + trave_1.Pin[0];
            if (connettore.tipo == 3 && unione.tipo == "AML")
                px = trave_1.Pin[0] - connettore.L / 2.0;
            // AL2 dowels are centred on the plate mid-plane between the two beams.
            if (connettore.tipo == 3 && unione.tipo == "AL2")
                px = trave_1.Pin[0] + trave_1.b / 2.0 + piastra_1.s / 2.0 - connettore.L / 2.0;
            // In AL1 and A2L the fastener head starts outside the plate, so the start moves back
            // by s, and by the washer height when there is a washer.
            if (unione.tipo == "AL1" || unione.tipo == "A2L")
                px -= piastra_1.s;
            if (connettore.rondella.esiste == 1)
            {
                px -= connettore.rondella.H;
                // The automatic washer size is applied after the diameter checks above, so it
                // replaces what those checks set.
                if (connettore.rondella.auto > 0)
                {
                    connettore.rondella.dext = connettore.rondella.auto * connettore.d;
                    connettore.rondella.dint = connettore.d + connettore.rondella.gioco;
                }
            }
            // py is the first row's offset from the beam axis: depth 200 with a4 = 50 gives 50.
            py = trave_1.h / 2.0 - connettore.dist_a4;
            // For example, Pin z = −1900, L = 2000, extent 120 and a3 = 80 give −100 for the first
            // row.
            pz = trave_1.Pin[2] + trave_1.L - ingombro_a1 - connettore.dist_a3;
            if (connettore.foratura.foratura_circolare_opt > 1)
            {
                py = 0.0;
                pz = trave_1.Pin[2] + trave_1.L - R_max - connettore.dist_a3;
            }
            else
                connettore.MatrX.Translate(0.0, 0.0, ingombro_a1);
            if (connettore.affondamento > 0.0)
                px += connettore.affondamento;
            pz -= dz_inclinazione;
            connettore.MatrX.Translate(px, py, pz);
            // Pins keeps the same point as the translation; the rotated layout and the virtual
            // plate read it later.
            connettore.Pins = new double[3] { px, py, pz };
            connettore.MatrXSimm = null;
            // Opposite screws are drawn through a mirror matrix that turns them 180° about Z and
            // shifts them across the beams.
            if (viti_opposte)
            {
                connettore.MatrXSimm = (vdmatrix)VD.CreateInstance(tipo_matrice);
                connettore.MatrXSimm.Init();
                connettore.MatrXSimm.RotateZ(PI);
                // The mirror copy is shifted across trave_2, and trave_3 when present, so it
                // starts on the far outer face.
                px = -trave_1.Pin[0] + trave_2.b;
                if (trave_3 != null)
                    px += trave_3.b;
                connettore.MatrXSimm.Translate(px, 0.0, 0.0);
            }
            // The box holds minimum x, minimum y, maximum x and maximum y. It starts at zeros, so
            // it includes the centroid origin in all cases.
            double[] ingombro = new double[4];
            // With a rotated trave_2, the pattern is laid out at the row angle and re-centred on
            // its centroid. trave_1 and trave_3 are then pulled back so a3 holds from the top
            // hole.
            if (flag_rotazione)
            {
                delta_alfa_file = Math.PI * delta_alfa_file / 180.0;
                delta_alfa_conn = Math.PI * delta_alfa_conn / 180.0;
                // alfa_file is 90° plus the row offset, in radians.
                double alfa_file = PI / 2.0 + delta_alfa_file;
                if (connettore.foratura.foratura_circolare_opt < 2)
                {
                    connettore.foratura.alfa_file = alfa_file;
                    // The holes turn by 90° less the beam rotation plus the fastener offset: a 30°
                    // rotation with no offset gives 60°.
                    alfa_fori = Math.PI / 2.0 - rad_2 + delta_alfa_conn;
                    // Below 25° of rotation (0.436 rad) the holes keep the default orientation
                    // plus the fastener offset.
                    if (Math.Abs(rad_2) < 0.4363323129985824)
                        alfa_fori = delta_alfa_conn;
                    connettore.foratura.calcola_fori_2(1000.0, alfa_fori, ref VD, 0.0, 0.0);
                    connettore.disegna_da_fori = 1;
                    // Every hole is shifted by the centroid, so the pattern is centred on its own
                    // origin before the box is measured.
                    pt = new double[2] { connettore.foratura.PGv[0], connettore.foratura.PGv[1] };
                    foreach (clForo foro in connettore.foratura.Fori)
                    {
                        foro.Pin[0] -= pt[0];
                        foro.Pin[1] -= pt[1];
                        ingombro[0] = Math.Min(ingombro[0], foro.Pin[0]);
                        ingombro[1] = Math.Min(ingombro[1], foro.Pin[1]);
                        ingombro[2] = Math.Max(ingombro[2], foro.Pin[0]);
                        ingombro[3] = Math.Max(ingombro[3], foro.Pin[1]);
                    }
                    // The centroid is reset to zero, so the later uses of PGv, in pt_G and the
                    // report, treat the pattern origin as the centroid.
                    connettore.foratura.PGv = new double[2];
                }
                else
                {
                    px = connettore.foratura.Foratura_circolare.Rmax();
                    ingombro[0] = -px;
                    ingombro[1] = -px;
                    ingombro[2] = px;
                    ingombro[3] = px;
                }
                // The fastener now starts Lnetta further along x with y and z at 0; its matrix is
                // rebuilt with a −π/2 turn about Y and a π/2 turn about X.
                connettore.Pins = new double[3] { connettore.Pins[0] + connettore.Lnetta, 0.0, 0.0 };
                connettore.MatrX.Init();
                if (connettore.foratura.foratura_circolare_opt > 1)
                    connettore.MatrX.RotateZ(-PI / 2.0);
                connettore.MatrX.RotateY(-PI / 2.0);
                connettore.MatrX.RotateX(PI / 2.0);
                connettore.MatrX.Translate(connettore.Pins[0], connettore.Pins[1], connettore.Pins[2]);
                // In the rotated layout the beams' own hole lists are emptied; the fastener draws
                // from its own holes instead.
                trave_1.Forature[0].Fori.Clear();
                if (trave_2 != null)
                    trave_2.Forature[0].Fori.Clear();
                if (trave_3 != null)
                    trave_3.Forature[0].Fori.Clear();
                // For example, a box top of 90, a3 = 80 and L = 2000 put trave_1 at z = −1830, so
                // its end sits at 170.
                trave_1.Pin[2] = ingombro[3] + connettore.dist_a3 - trave_1.L;
                trave_1.MatrX.Init();
                trave_1.MatrX.Translate(trave_1.Pin[0], trave_1.Pin[1], trave_1.Pin[2]);
                px = trave_1.Pin[1] + trave_1.h / 2.0 - ingombro[2];
                py = trave_1.Pin[1] + trave_1.h / 2.0 + ingombro[0];
                // a4 for trave_1 is the smaller gap from the box to either face: depth 200 with
                // holes from −60 to +60 gives 40.
                connettore.dist_a4 = Math.Min(px, py);
                // Each hole's distance to trave_2's axis gives the edge distance a4. The hole
                // farthest along the axis sets how far trave_2 is pushed out. The tan(Rfxi) term
                // adds room for a skewed beam end, and delta_a3 adds the user's offset.
                if (trave_2 != null)
                {
                    double dist_min_bordo = 999.0;
                    double dist_a3_t2 = connettore.dist_a3;
                    // pt_G works in a 2D frame of the joint plane, with the first coordinate taken
                    // from the negated y and the second from z.
                    double[] pt_G = new double[2] { -connettore.Pins[1] - connettore.foratura.PGv[0], connettore.Pins[2] + connettore.foratura.PGv[1] };
                    // A–B follows trave_2's axis through the pattern centre; A–C is turned a
                    // further 90° plus Rfxi, giving trave_2's end-cut line.
                    px = PI / 2.0 - rad_2;
                    double[] pt_A = clFunctionsGen.geomPolar(pt_G, px, 0.0);
                    double[] pt_B = clFunctionsGen.geomPolar(pt_A, px, trave_2.L);
                    px += Math.PI / 2.0 + trave_2.Rfxi;
                    double[] pt_C = clFunctionsGen.geomPolar(pt_A, px, 1000.0);
                    double dist_max = -9999.0;
                    double dist_extra = 0.0;
                    foreach (clForo foro in connettore.foratura.Fori)
                    {
                        double[] pt_foro = new double[2] { -connettore.Pins[1] + foro.Pin[0], connettore.Pins[2] + foro.Pin[1] };
                        px = clFunctionsGen.geomDistance_Pt_fromRetta2Pti(pt_foro, pt_A, pt_B);
                        // Each hole's edge distance is half of trave_2's depth less its distance
                        // from the axis.
                        px = trave_2.h / 2.0 - px;
                        if (dist_min_bordo > px)
                            dist_min_bordo = px;
                        py = clFunctionsGen.geomDistance_Pt_fromRetta2Pti(pt_foro, pt_A, pt_C);
                        if (dist_max == -9999.0 || py > dist_max)
                        {
                            dist_max = py;
                            // The hole farthest from the end line sets dist_max, and its edge
                            // distance times |tan Rfxi| adds room for a skewed end.
                            dist_extra = Math.Abs(Math.Tan(trave_2.Rfxi)) * px;
                            if (dist_extra < 0.0)
                                dist_extra = 0.0;
                        }
                    }
                    // a4 ends as the smallest of trave_1's gaps and trave_2's hole edge distances,
                    // rounded to 0.1 mm.
                    connettore.dist_a4 = Math.Min(connettore.dist_a4, Math.Round(dist_min_bordo, 1));
                    // For example, a3 = 80, dist_max = 60, no skew and delta_a3 = 20 push trave_2
                    // back 160 along its axis.
                    py = dist_a3_t2 + dist_max + dist_extra + delta_a3;
                    pt = clFunctionsGen.geomPolar(pt_G, PI / 2.0 - rad_2 + PI, py);
                    trave_2.Pin = new double[3] { trave_2.Pin[0], -pt[0], pt[1] };
                    trave_2.MatrX = (vdmatrix)VD.CreateInstance(tipo_matrice);
                    trave_2.MatrX.Init();
                    // The rotation is applied before the translation, so trave_2 turns about its
                    // own origin.
                    trave_2.MatrX.RotateX(rad_2);
                    trave_2.MatrX.Translate(trave_2.Pin[0], trave_2.Pin[1], trave_2.Pin[2]);
                }
                if (trave_3 != null)
                {
                    // trave_3 is pulled back the same way as trave_1, and its gaps can lower a4
                    // further.
                    trave_3.Pin[2] = ingombro[3] + connettore.dist_a3 - trave_3.L;
                    trave_3.MatrX.Init();
                    trave_3.MatrX.Translate(trave_3.Pin[0], trave_3.Pin[1], trave_3.Pin[2]);
                    px = trave_3.Pin[1] + trave_3.h / 2.0 - ingombro[2];
                    py = trave_3.Pin[1] + trave_3.h / 2.0 + ingombro[0];
                    connettore.dist_a4 = Math.Min(connettore.dist_a4, px);
                    connettore.dist_a4 = Math.Min(connettore.dist_a4, py);
                }
            }
            // A failed length check overrides the distance status, so the global check fails on
            // distances too.
            connettore.dist_calcola_status(ref unione, ref trave_1);
            if (!flag_lunghezza_ok)
                connettore.dist_status = 0;

            if (piastra_1 != null)
            {
                // The plate distances are checked again against the current hole pattern.
                func_verifica_distanze_piastra(ref unione, piastra_1, piastra_1.Forature[0]);
                curr_fn = "Verifica_distanze_piastra";
                curr_fn_titolo = "Verifica distanze e interassi minimi fori piastra attacco trave : ";
                status = "VERIFICA";
                curr_sub_fn = "controlli";
                // dist_lato_long is the plate pattern's start along the plate.
                foratura_piastra.dist_lato_long = foratura_piastra.Pin[1];
                // Index 0 of each pair holds a minimum and index 1 a maximum; the smaller minimum
                // of the compression and tension cases is used.
                px = Math.Min(foratura_piastra.piastra_p_compr_long[0], foratura_piastra.piastra_p_traz_long[0]);
                // Only holes below the minimum set NON VERIFICA. Holes over a maximum only set
                // flag1, which adds a note to the status.
                if (px > foratura_piastra.passo_long)
                {
                    str1 = "passo long fori < passo minimo : " + "p1 = " + foratura_piastra.passo_long.ToString() + " mm < p1min = " + px.ToString();
                    str1 += " mm";
                    unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                    status = "NON VERIFICA";
                }
                px = Math.Max(foratura_piastra.piastra_p_compr_long[1], foratura_piastra.piastra_p_traz_long[1]);
                if (px < foratura_piastra.passo_long)
                {
                    str1 = "passo long fori  > passimo massimo : " + "p1 = " + foratura_piastra.passo_long.ToString() + " mm > p1max = " + px.ToString();
                    str1 += " mm";
                    unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                    flag1 = true;
                }
                px = Math.Max(foratura_piastra.piastra_p_compr_trasv[1], foratura_piastra.piastra_p_traz_trasv[1]);
                if (px < foratura_piastra.passo_trasv)
                {
                    str1 = "passo trasv fori > passo massimo : " + "d = " + foratura_piastra.passo_trasv.ToString() + " mm > p2max = " + px.ToString();
                    str1 += " mm";
                    unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                }
                // A transverse pitch below the minimum sets NON VERIFICA, while its message is
                // written unmarked.
                px = Math.Min(foratura_piastra.piastra_p_compr_trasv[0], foratura_piastra.piastra_p_traz_trasv[0]);
                if (px > foratura_piastra.passo_trasv)
                {
                    str1 = "passo long fori < passo minimo : " + "d = " + foratura_piastra.passo_trasv.ToString() + " mm < p2min = " + px.ToString();
                    str1 += " mm";
                    unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                    status = "NON VERIFICA";
                }
                // Each plate hole is checked against both edges: below a minimum fails, above a
                // maximum only sets flag1.
                foreach (clForo foro in foratura_piastra.Fori)
                {
                    px = foratura_piastra.piastra_a_long[0];
                    if (px > foro.dist_lato_long)
                    {
                        str1 = "distanza foro +" + foro.numero.ToString() + " dal bordo laterale < minimo : " + "d = " + foro.dist_lato_long.ToString() + " mm < e1min = " + px.ToString();
                        str1 += " mm";
                        unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                        status = "NON VERIFICA";
                    }
                    px = foratura_piastra.piastra_a_long[1];
                    if (px < foro.dist_lato_long)
                    {
                        str1 = "distanza foro +" + foro.numero.ToString() + " dal bordo laterale > massimo : " + "d = " + foro.dist_lato_long.ToString() + " mm > e1max = " + px.ToString();
                        str1 += " mm";
                        unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                        flag1 = true;
                    }
                    px = foratura_piastra.piastra_a_trasv[1];
                    if (px < foro.dist_lato_trasv)
                    {
                        str1 = "distanza foro +" + foro.numero.ToString() + " dal bordo di base > massimo : " + "d = " + foro.dist_lato_trasv.ToString() + " mm > e2max = " + px.ToString();
                        str1 += " mm";
                        unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                        flag1 = true;
                    }
                    px = foratura_piastra.piastra_a_trasv[0];
                    if (px > foro.dist_lato_trasv)
                    {
                        str1 = "distanza foro +" + foro.numero.ToString() + " dal bordo di base < minimo : " + "d = " + foro.dist_lato_trasv.ToString() + " mm < e2min = " + px.ToString();
                        str1 += " mm";
                        unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                        status = "NON VERIFICA";
                    }
                }
                // The status line goes to two places: the VERIFICHE section and, with a divider,
                // the detail section.
                str1 = "\n status verifica distanze foratura piastra : " + status;
                if (flag1)
                    str1 += "\n        Nota: ai fini dell'esito della verifica sono stati considerati solo eventuali valori < minimo.";
                unione.xml_add_msg(str1, curr_fn, "VERIFICHE", "verifica");
                str1 += div_report;
                unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                // All existing plates in the block take piastra_1's dist_status, so piastra_2 and
                // the generated AML plates report the same distance result.
                foreach (clPiastra piastra in bloccoPiastre.piastre)
                {
                    if (piastra != null && piastra.esiste != 0)
                        piastra.dist_status = piastra_1.dist_status;
                }
            }
            // t1Thk, t2Thk and t3Thk are the member thicknesses that a fastener crosses, passed to
            // the Johansen calls.
            double t1Thk = 0.0;
            double t2Thk = 0.0;
            double t3Thk = 0.0;
            // Fmax_perno is the largest resultant of Fy and Fz over all active combinations, and
            // Fmax_perno_ser is the largest service value scaled by r_ser.
            double Fmax_perno = 0.0;
            double Fmax_perno_ser = 0.0;
            double eccF = 0.0;
            // eccF is the distance from the plate end to the hole centroid. It is used as the
            // lever arm of Fx in the plate stress checks.
            if (piastra_1 != null)
                eccF = piastra_1.h - foratura_piastra.PGv[1];
            // Everything from the load merge to the Johansen summary runs only with
            // VerificaAutomatica; otherwise only the pin message after this block is written.
            if (VerificaAutomatica)
            {
                // When the first load of trave_1 or trave_2 has a different service class, all
                // beam loads are set to the connection's class before the loads are combined.
                if (trave_1.carichi.Count > 0 && trave_1.carichi[0].classe_servizio != unione.classe_servizio)
                {
                    foreach (clCarico carico in trave_1.carichi)
                        carico.classe_servizio = unione.classe_servizio;
                    if (trave_2 != null)
                    {
                        foreach (clCarico carico in trave_2.carichi)
                            carico.classe_servizio = unione.classe_servizio;
                    }
                    if (trave_3 != null)
                    {
                        foreach (clCarico carico in trave_3.carichi)
                            carico.classe_servizio = unione.classe_servizio;
                    }
                }
                if (trave_2 != null && trave_2.carichi.Count > 0 && trave_2.carichi[0].classe_servizio != unione.classe_servizio)
                {
                    foreach (clCarico carico in trave_1.carichi)
                        carico.classe_servizio = unione.classe_servizio;
                    foreach (clCarico carico in trave_2.carichi)
                        carico.classe_servizio = unione.classe_servizio;
                    if (trave_3 != null)
                    {
                        foreach (clCarico carico in trave_3.carichi)
                            carico.classe_servizio = unione.classe_servizio;
                    }
                }
                // With carichi_tipo 1 the node loads are rebuilt from the beam loads; otherwise
                // unione.carichiNodo is used as it is.
                if (unione.carichi_tipo == 1)
                {
                    unione.carichiNodo.Clear();
                    clCarico clCarico1;
                    clCarico clCarico2;
                    int[] optArr;
                    // For LL types the node loads come from a single beam, trave_2 by default or
                    // trave_1 when num3 > 0, and are not summed. One outer LL2 beam is doubled
                    // when num3 = 1.
                    if (unione.tipo.Contains("LL"))
                    {
                        // If neither beam shows loads, trave_2 is switched on and the tree is
                        // refreshed, so one beam always supplies the node loads here.
                        if (trave_1.carichi_show == 0 && trave_2.carichi_show == 0)
                        {
                            trave_2.carichi_show = 1;
                            compila_TV("");
                        }
                        if (trave_2.carichi_show == 1)
                        {
                            foreach (clCarico carico in trave_2.carichi)
                            {
                                // For LL types inactive beam loads are skipped; the other types
                                // copy each trave_1 load and rely on the attiva flag later.
                                if (carico.attiva != 0)
                                {
                                    carico.classe_servizio = unione.classe_servizio;
                                    // Each load passes through carico_get_da_opt with the beam's
                                    // filter codes, and the node list receives the resulting load.
                                    clCarico1 = clFunctionsGen.carico_get_da_opt(carico, trave_2.Carichi_opt_verifica_carichi);
                                    clCarico1.durata = carico.durata;
                                    clCarico1.classe_servizio = unione.classe_servizio;
                                    unione.carichiNodo.Add(clCarico1);
                                }
                            }
                        }
                        if (trave_1.carichi_show == 1 && trave_2.carichi_show == 0)
                        {
                            foreach (clCarico carico in trave_1.carichi)
                            {
                                if (carico.attiva != 0)
                                {
                                    carico.classe_servizio = unione.classe_servizio;
                                    clCarico1 = clFunctionsGen.carico_get_da_opt(carico, trave_1.Carichi_opt_verifica_carichi);
                                    // For example, Fy = 10 kN on one outer LL2 beam becomes 20 kN
                                    // for the node.
                                    if (num3 == 1 && unione.tipo == "LL2")
                                        clCarico1.scala(2.0);
                                    clCarico1.durata = carico.durata;
                                    clCarico1.classe_servizio = unione.classe_servizio;
                                    unione.carichiNodo.Add(clCarico1);
                                }
                            }
                        }
                    }
                    else
                    {
                        // For other types the trave_1 loads are the base. The loads of trave_2 are
                        // added index by index, up to the shorter list, and the shortest load
                        // duration wins.
                        foreach (clCarico carico in trave_1.carichi)
                        {
                            carico.classe_servizio = unione.classe_servizio;
                            clCarico1 = clFunctionsGen.carico_get_da_opt(carico, trave_1.Carichi_opt_verifica_carichi);
                            unione.carichiNodo.Add(clCarico1);
                        }
                        if (trave_2 != null)
                        {
                            // The warning appears only when both beams have combinations and their
                            // counts differ.
                            if (trave_2.carichiCDS.Count != trave_1.carichiCDS.Count && trave_2.carichiCDS.Count * trave_1.carichiCDS.Count > 0)
                            {
                                curr_fn = "verifica_sollecitazioni";
                                curr_fn_titolo = "Verifiche per sollecitazioni di progetto\n";
                                status = "";
                                curr_sub_fn = "verifica";
                                str1 = "ATTENZIONE! numero di combinazioni diverse tra trave 1 e trave 2!";
                                unione.xml_add_msg(str1, curr_fn, "", curr_sub_fn);
                            }
                            if (trave_2.carichiCDS.Count == trave_1.carichiCDS.Count && trave_2.carichiCDS.Count * trave_1.carichiCDS.Count > 0 && trave_2.carichi_show > 0)
                            {
                                curr_fn = "verifica_sollecitazioni";
                                curr_fn_titolo = "Verifiche per sollecitazioni di progetto\n";
                                status = "";
                                curr_sub_fn = "verifica";
                                str1 = "ATTENZIONE! Sono presenti sollecitazioni su più aste. Le sollecitazioni di verifica saranno ottenute come somma delle sollecitazioni di ogni singola asta.";
                                str1 += "Per non tener conto delle sollecitazioni di alcune aste porre il numero di com. carichi dell'asta = 0 \n ---------------------------------";
                                unione.xml_add_msg(str1, curr_fn, "", curr_sub_fn);
                            }
                            if (trave_2.carichi_show > 0)
                            {
                                // For example, Fy = 5 on trave_1 and 3 on trave_2 give 8;
                                // durations 2 and 1 give 1.
                                for (int index = 0; index < Math.Min(unione.carichiNodo.Count, trave_2.carichi.Count); ++index)
                                {
                                    clCarico1 = unione.carichiNodo[index];
                                    clCarico1.classe_servizio = unione.classe_servizio;
                                    clCarico2 = clFunctionsGen.carico_get_da_opt(trave_2.carichi[index], trave_2.Carichi_opt_verifica_carichi);
                                    clCarico1.Fx += clCarico2.Fx;
                                    clCarico1.Fy += clCarico2.Fy;
                                    clCarico1.Fz += clCarico2.Fz;
                                    clCarico1.Mx += clCarico2.Mx;
                                    clCarico1.My += clCarico2.My;
                                    clCarico1.Mz += clCarico2.Mz;
                                    if (clCarico2.durata < clCarico1.durata)
                                        clCarico1.durata = clCarico2.durata;
                                }
                            }
                        }
                        if (trave_3 != null)
                        {
                            // This warning fires whenever the counts differ, including when one of
                            // them is 0.
                            if (trave_3.carichiCDS.Count != trave_1.carichiCDS.Count)
                            {
                                curr_fn = "verifica_sollecitazioni";
                                curr_fn_titolo = "Verifiche per sollecitazioni di progetto\n";
                                status = "";
                                curr_sub_fn = "verifica";
                                str1 = "ATTENZIONE! numero di combinazioni diverse tra trave 1 e trave 3!";
                                unione.xml_add_msg(str1, curr_fn, "", curr_sub_fn);
                            }
                            if (trave_3.carichiCDS.Count == trave_1.carichiCDS.Count && trave_3.carichiCDS.Count * trave_1.carichiCDS.Count > 0 && trave_2.carichiCDS.Count * trave_1.carichiCDS.Count == 0 && trave_3.carichi_show > 0)
                            {
                                curr_fn = "verifica_sollecitazioni";
                                curr_fn_titolo = "Verifiche per sollecitazioni di progetto\n";
                                status = "";
                                curr_sub_fn = "verifica";
                                str1 = "ATTENZIONE! Sono presenti sollecitazioni su più aste. Le sollecitazioni di verifica saranno ottenute come somma delle sollecitazioni di ogni singola asta.";
                                str1 += "Per non tener conto delle sollecitazioni di alcune aste porre il numero di com. carichi dell'asta = 0 \n ---------------------------------";
                                unione.xml_add_msg(str1, curr_fn, "", curr_sub_fn);
                            }
                            // The trave_3 sum runs only when carichi_show is negative.
                            if (trave_3.carichi_show < 0)
                            {
                                for (int index1 = 0; index1 < Math.Min(unione.carichiNodo.Count, trave_3.carichi.Count); ++index1)
                                {
                                    clCarico1 = unione.carichiNodo[index1];
                                    clCarico clCarico3 = trave_3.carichi[index1];
                                    clCarico3.classe_servizio = unione.classe_servizio;
                                    if (clCarico3.durata > clCarico1.durata)
                                        clCarico1.durata = clCarico3.durata;
                                    // Filter codes per component: 1 drops negative values, 2 drops
                                    // positive values, 3 drops all values. With reference 1 the
                                    // load itself is zeroed. Otherwise a 0/1 mask is used, so the
                                    // trave_3 load stays unchanged.
                                    optArr = new int[6] { 1, 1, 1, 1, 1, 1 };
                                    if (trave_3.Carichi_opt_verifica_rif == 1)
                                    {
                                        int index2 = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index2] == 1 && clCarico3.Fx < 0.0)
                                            clCarico3.Fx = 0.0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index2] == 2 && clCarico3.Fx > 0.0)
                                            clCarico3.Fx = 0.0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index2] == 3)
                                            clCarico3.Fx = 0.0;
                                        int index3 = index2 + 1;
                                        if (trave_3.Carichi_opt_verifica_carichi[index3] == 1 && clCarico3.Fy < 0.0)
                                            clCarico3.Fy = 0.0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index3] == 2 && clCarico3.Fy > 0.0)
                                            clCarico3.Fy = 0.0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index3] == 3)
                                            clCarico3.Fy = 0.0;
                                        int index4 = index3 + 1;
                                        if (trave_3.Carichi_opt_verifica_carichi[index4] == 1 && clCarico3.Fz < 0.0)
                                            clCarico3.Fz = 0.0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index4] == 2 && clCarico3.Fz > 0.0)
                                            clCarico3.Fz = 0.0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index4] == 3)
                                            clCarico3.Fz = 0.0;
                                        int index5 = index4 + 1;
                                        if (trave_3.Carichi_opt_verifica_carichi[index5] == 1 && clCarico3.Mx < 0.0)
                                            clCarico3.Mx = 0.0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index5] == 2 && clCarico3.Mx > 0.0)
                                            clCarico3.Mx = 0.0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index5] == 3)
                                            clCarico3.Mx = 0.0;
                                        int index6 = index5 + 1;
                                        if (trave_3.Carichi_opt_verifica_carichi[index6] == 1 && clCarico3.My < 0.0)
                                            clCarico3.My = 0.0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index6] == 2 && clCarico3.My > 0.0)
                                            clCarico3.My = 0.0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index6] == 3)
                                            clCarico3.My = 0.0;
                                        int index7 = index6 + 1;
                                        if (trave_3.Carichi_opt_verifica_carichi[index7] == 1 && clCarico3.Mz < 0.0)
                                            clCarico3.Mz = 0.0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index7] == 2 && clCarico3.Mz > 0.0)
                                            clCarico3.Mz = 0.0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index7] == 3)
                                            clCarico3.Mz = 0.0;
                                    }
                                    else
                                    {
                                        int index2 = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index2] == 1 && clCarico3.Fx < 0.0)
                                            optArr[index2] = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index2] == 2 && clCarico3.Fx > 0.0)
                                            optArr[index2] = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index2] == 3)
                                            optArr[index2] = 0;
                                        int index3 = index2 + 1;
                                        if (trave_3.Carichi_opt_verifica_carichi[index3] == 1 && clCarico3.Fy < 0.0)
                                            optArr[index3] = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index3] == 2 && clCarico3.Fy > 0.0)
                                            optArr[index3] = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index3] == 3)
                                            optArr[index3] = 0;
                                        int index4 = index3 + 1;
                                        if (trave_3.Carichi_opt_verifica_carichi[index4] == 1 && clCarico3.Fz < 0.0)
                                            optArr[index4] = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index4] == 2 && clCarico3.Fz > 0.0)
                                            optArr[index4] = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index4] == 3)
                                            optArr[index4] = 0;
                                        int index5 = index4 + 1;
                                        if (trave_3.Carichi_opt_verifica_carichi[index5] == 1 && clCarico3.Mx < 0.0)
                                            optArr[index5] = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index5] == 2 && clCarico3.Mx > 0.0)
                                            optArr[index5] = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index5] == 3)
                                            optArr[index5] = 0;
                                        int index6 = index5 + 1;
                                        if (trave_3.Carichi_opt_verifica_carichi[index6] == 1 && clCarico3.My < 0.0)
                                            optArr[index6] = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index6] == 2 && clCarico3.My > 0.0)
                                            optArr[index6] = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index6] == 3)
                                            optArr[index6] = 0;
                                        int index7 = index6 + 1;
                                        if (trave_3.Carichi_opt_verifica_carichi[index7] == 1 && clCarico3.Mz < 0.0)
                                            optArr[index7] = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index7] == 2 && clCarico3.Mz > 0.0)
                                            optArr[index7] = 0;
                                        if (trave_3.Carichi_opt_verifica_carichi[index7] == 3)
                                            optArr[index7] = 0;
                                    }
                                    int index8 = 0;
                                    // An inactive trave_3 load gets an all-zero mask, so it adds
                                    // nothing: Fy = 12 still adds 12·0 = 0.
                                    if (clCarico3.attiva == 0)
                                        optArr = new int[6];
                                    clCarico1.Fx += clCarico3.Fx * optArr[index8++];
                                    clCarico1.Fy += clCarico3.Fy * optArr[index8++];
                                    clCarico1.Fz += clCarico3.Fz * optArr[index8++];
                                    clCarico1.Mx += clCarico3.Mx * optArr[index8++];
                                    clCarico1.My += clCarico3.My * optArr[index8++];
                                    clCarico1.Mz += clCarico3.Mz * optArr[index8++];
                                    if (clCarico3.durata < clCarico1.durata)
                                        clCarico1.durata = clCarico3.durata;
                                }
                            }
                        }
                    }
                }
                // alfv_min_cmb_index multiplies the plate bearing strength per fastener: 1 by
                // default, 2 for the A2 types.
                int alfv_min_cmb_index = 1;
                // The Johansen node is created once and reused, and each call below returns it
                // again.
                XmlNode nodeJohansen = unione.xRoot.SelectSingleNode("Verifica_Johansen");
                if (nodeJohansen == null)
                {
                    nodeJohansen = unione.XmlDoc.CreateElement("Verifica_Johansen");
                    unione.xRoot.AppendChild(nodeJohansen);
                }
                connettore.numero_elementi_str = "";
                // t1Thk is still 0 at this point, so L_circ is 0 when calcola_FaxRk is called.
                double L_circ = t1Thk;
                px = connettore.angolo_alfa * PI / 180.0;
                if (px > 0.0)
                    L_circ /= Math.Sin(px);
                // Timber-only joints take the withdrawal strength from trave_1's timber with no
                // plate thickness.
                if (unione.tipo == "LL1" || unione.tipo == "LL2")
                {
                    connettore.calcola_FaxRk(trave_1.legno, 0.0, L_circ);
                    if (connettore.tipo == 0 || connettore.tipo == 4)
                    {
                        if (trave_2 != null)
                        {
                            // For bolts, the withdrawal strength is the lower of the values from
                            // the two timbers.
                            px = connettore.FaxkRk;
                            connettore.calcola_FaxRk(trave_2.legno, 0.0, L_circ);
                            if (px < connettore.FaxkRk)
                                connettore.FaxkRk = px;
                        }
                    }
                    t3Thk = 0.0;
                    if (unione.travi.Count > 2)
                    {
                        trave_3 = unione.travi[2];
                        // For example, L = 280 with b1 = 80 and b2 = 100 leaves 100, so a 90 mm
                        // trave_3 gives t3 = 90.
                        px = connettore.L - trave_1.b - trave_2.b;
                        t3Thk = Math.Min(trave_3.b, px);
                    }
                    if (viti_opposte)
                        t3Thk = 0.0;
                    px = connettore.L - trave_1.b;
                    // t2 is trave_2's width, capped by the length left after trave_1.
                    t2Thk = Math.Min(trave_2.b, px);
                    tmp = 0.0;
                    if (connettore.affondamento >= trave_1.b)
                        connettore.affondamento = 0.0;
                    if (connettore.spinotto_L_tappo >= trave_1.b)
                        connettore.spinotto_L_tappo = 0.0;
                    if (connettore.tipo == 0 || connettore.tipo == 4)
                        tmp = connettore.affondamento;
                    if (connettore.tipo == 3)
                        tmp = connettore.spinotto_L_tappo;
                    tmp = Math.Max(0.0, tmp);
                    // t1 is trave_1's width less any countersink or plug, capped by the net length
                    // minus the washer. For dowels without trave_3 it is also capped at half the
                    // length.
                    t1Thk = Math.Min(trave_1.b - tmp, connettore.Lnetta - connettore.rondella.esiste * connettore.rondella.H);
                    if (connettore.tipo == 3 && trave_3 == null)
                        t1Thk = Math.Min(t1Thk, connettore.L / 2.0);
                    if (connettore.tipo == 3 && trave_3 != null)
                        t1Thk = Math.Min(t1Thk, connettore.L / 2.0 - trave_3.b / 2.0);
                    if (connettore.tipo == 1 || connettore.tipo == 2 || connettore.tipo == 6)
                    {
                        // For screws and nails t2 is the point-side length: L = 180 through b1 =
                        // 80 gives 100.
                        t2Thk = connettore.L - tmp - trave_1.b;
                        if (trave_3 != null && !viti_opposte)
                            t2Thk -= trave_2.b;
                    }
                    if (connettore.tipo == 0 || connettore.tipo == 4 || connettore.tipo == 3)
                        t2Thk = trave_2.b - tmp;
                    if (connettore.tipo == 3)
                        t2Thk = Math.Min(t2Thk, connettore.L / 2.0);
                    // With trave_3 present, this replaces the half-length cap just set.
                    if (connettore.tipo == 3 && trave_3 != null)
                        t2Thk = Math.Min(connettore.L, trave_2.b);
                    if (t2Thk <= 0.0)
                    {
                        connettore.FvRk = 0.0;
                        unione.xml_add_msg_marked("t2 = " + t2Thk.ToString() + " < 0", "verifica_connessione", "calcolo Vrk", "controlli", true);
                    }
                    else
                    {
                        double alfa_rifollamento_3 = 0.0;
                        if (trave_3 != null)
                            alfa_rifollamento_3 = trave_3.alfa_rifollamento;
                        // calcolo_Rd_UB_legno_legno writes its result into connettore.FvRk, which
                        // every later step reads.
                        nodeJohansen = calcolo_Rd_UB_legno_legno(ref trave_1, ref trave_2, ref trave_3, t1Thk, t2Thk, t3Thk, ref connettore, ref unione, trave_1.alfa_rifollamento, trave_2.alfa_rifollamento, alfa_rifollamento_3);
                        // When the outer beams differ in width, opposite screws are computed again
                        // from the trave_3 side and the lower FvRk is kept. Each side then counts
                        // as one shear plane with twice the elements.
                        if (viti_opposte && trave_3 != null)
                        {
                            if (trave_3.b != trave_1.b)
                            {
                                t1Thk = Math.Min(connettore.L, trave_3.b - tmp);
                                t2Thk = Math.Min(connettore.L - t1Thk, trave_2.b);
                                // pz holds the first FvRk, so the smaller of the two sides is
                                // kept.
                                pz = connettore.FvRk;
                                nodeJohansen = calcolo_Rd_UB_legno_legno(ref trave_1, ref trave_2, ref trave_3, t1Thk, t2Thk, t3Thk, ref connettore, ref unione, trave_1.alfa_rifollamento, trave_2.alfa_rifollamento, alfa_rifollamento_3);
                                connettore.FvRk = Math.Min(connettore.FvRk, pz);
                            }
                            connettore.num_superfici = 1;
                            connettore.numero_elementi_tot = 2 * connettore.numero_elementi;
                            connettore.numero_elementi_str = connettore.numero_elementi_tot.ToString() + " (n. " + connettore.numero_elementi.ToString() + " x lato)";
                        }
                    }
                }
                if (unione.tipo == "AL1" || unione.tipo == "AL2")
                {
                    connettore.calcola_FaxRk(trave_1.legno, piastra_1.s, L_circ);
                    // For AL2 the withdrawal strength is computed again with no plate thickness,
                    // replacing the first result.
                    if (unione.tipo == "AL2")
                        connettore.calcola_FaxRk(trave_1.legno, 0.0, L_circ);
                    // For AL1 t1 is the length past the plate, capped at trave_1's width.
                    t1Thk = Math.Min(connettore.L - piastra_1.s, trave_1.b);
                    t2Thk = 0.0;
                    connettore.num_superfici = 1;
                    if (unione.tipo == "AL2")
                    {
                        connettore.num_superfici = 2;
                        // For AL2 the plate sits between two beams. Each side gets half of the
                        // length that crosses the plate, and both sides take the lower of the two
                        // values.
                        px = Math.Min(connettore.L, trave_1.b + trave_2.b + piastra_1.s);
                        px -= piastra_1.s;
                        py = trave_1.b;
                        t1Thk = Math.Min(px / 2.0, py);
                        t2Thk = Math.Min(t1Thk, trave_2.b);
                        if (connettore.tipo == 0 || connettore.tipo == 4)
                            t1Thk = trave_1.b - Math.Max(0.0, connettore.affondamento);
                        if (connettore.tipo == 0 || connettore.tipo == 4)
                            t2Thk = trave_2.b - Math.Max(0.0, connettore.affondamento);
                        t1Thk = Math.Min(t1Thk, t2Thk);
                        t2Thk = t1Thk;
                    }
                    if (unione.tipo.Contains("A2"))
                        alfv_min_cmb_index = 2;
                    // esterna is cleared before the steel-timber call, including the AL1 plate
                    // marked external above.
                    piastra_1.esterna = 0;
                    nodeJohansen = calcolo_Rd_UB_acciaio_legno(ref trave_1, t1Thk, t2Thk, ref piastra_1, alfv_min_cmb_index, ref connettore, ref unione, 1);
                }
                if (unione.tipo == "A2L")
                {
                    connettore.calcola_FaxRk(trave_1.legno, piastra_1.s, L_circ);
                    connettore.num_superfici = 1;
                    t1Thk = trave_1.b;
                    t2Thk = 0.0;
                    alfv_min_cmb_index = 2;
                    if (connettore.is_tipo_chiodo())
                    {
                        t1Thk = Math.Min(connettore.L - piastra_1.s, trave_1.b);
                        piastra_1.esterna = 0;
                        // A2L nails count two shear planes, set again after the call since the
                        // call may change num_superfici.
                        connettore.num_superfici = 2;
                    }
                    nodeJohansen = calcolo_Rd_UB_acciaio_legno(ref trave_1, t1Thk, t2Thk, ref piastra_1, alfv_min_cmb_index, ref connettore, ref unione, 1);
                    if (connettore.is_tipo_chiodo())
                        connettore.num_superfici = 2;
                }
                if (unione.tipo == "AML")
                {
                    connettore.calcola_FaxRk(trave_1.legno, piastra_1.s, L_circ);
                    // For AML, the two outer members each give FvRk, the inner pitches give one
                    // FvRk each, and the total is scaled by the plate count. For example, 3 plates
                    // give 2·FvRk(outer) + 1·FvRk(inner).
                    pz = (piastre_numero - 1) * piastre_passo - piastra_1.s;
                    // For example, b = 200 and 3 plates at 60 with s = 10: pz = 110, so (200 −
                    // 110)/2 = 45 for t1 and t2 = 60.
                    pz = 0.5 * (Math.Min(connettore.Lnetta, trave_1.b) - pz);
                    t1Thk = Math.Max(0.0, pz);
                    t2Thk = piastre_passo;
                    if (piastre_numero < 2)
                        t2Thk = t1Thk;
                    alfv_min_cmb_index = 1;
                    nodeJohansen = calcolo_Rd_UB_acciaio_legno(ref trave_1, t1Thk, t2Thk, ref piastra_1, alfv_min_cmb_index, ref connettore, ref unione, 1);
                    px = connettore.FvRk;
                    // With one plate only one FvRk counts; with two, twice the outer value and no
                    // inner value.
                    if (piastre_numero > 1)
                        px = 2.0 * px;
                    tmp = 0.0;
                    if (piastre_numero > 2)
                    {
                        t1Thk = piastre_passo;
                        t2Thk = piastre_passo;
                        nodeJohansen = calcolo_Rd_UB_acciaio_legno(ref trave_1, t1Thk, t2Thk, ref piastra_1, alfv_min_cmb_index, ref connettore, ref unione, 1);
                        tmp = connettore.FvRk;
                    }
                    tmp *= piastre_numero - 2;
                    connettore.FvRk = px + tmp;
                    // A pattern of plates wider than the timber leaves no outer thickness, and the
                    // shear strength becomes 0.
                    if (pz <= 0.0)
                        connettore.FvRk = 0.0;
                }
                // Two plates with nail-type fasteners double the total count, and the count string
                // then shows the per-side number.
                if (piastra_1 != null && piastra_1.esiste * piastra_1.num_piastre == 2 && connettore.is_tipo_chiodo())
                    connettore.numero_elementi_tot = 2 * connettore.numero_elementi;
                if (connettore.numero_elementi_tot == 2 * connettore.numero_elementi)
                    connettore.numero_elementi_str = " (n. " + connettore.numero_elementi.ToString() + " x lato)";
                if (piastra_1 != null && piastra_1.esiste == 1)
                    connettore.Vrd_rifollamento_1p = piastra_1.Vrrif;
                // A fastener length failure zeroes FvRk. csic_min then becomes 0 and the
                // connection fails.
                if (!flag_lunghezza_ok)
                    connettore.FvRk = 0.0;
                double dmax = connettore.foratura.dmax;
                px = 0.0;
                if (trave_2 != null)
                    px = trave_2.legno.rok;
                // kser uses trave_1's timber and trave_2's density, or 0 when there is no second
                // beam.
                double kser = connettore.Kser(trave_1.legno, px);
                double w2 = connettore.foratura.W2;
                // The rotational stiffness is kser times the polar term W2 times the shear planes.
                double Krot_ser = kser * w2 * connettore.num_superfici;
                connettore.nelem_nef = connettore.foratura.numero_file_trasv;
                double nef = connettore.nef();
                double numero_elementi = connettore.numero_elementi;
                double kmod = unione.kmod;
                double gamma_mu = unione.gammaMu;
                double W = connettore.foratura.W;
                connettore.nef_opt(1, connettore.foratura.numero_file_trasv);
                // nef comes from the row counts along and across the pattern, and scales both Mrk
                // and Vrk.
                nef = connettore.nef_opt(connettore.foratura.numero_file_long, connettore.foratura.numero_file_trasv);
                // The rotation strength is FvRk times the polar modulus W, scaled by nef per
                // fastener. The shear strength is FvRk times nef.
                connettore.Mrk = connettore.FvRk * W;
                connettore.Mrk = connettore.Mrk * nef / connettore.numero_elementi;
                // For example, FvRk = 5000 N and nef = 8.5 give Vrk = 42,500 N.
                connettore.Vrk = connettore.FvRk * nef;
                if (unione.tipo == "A2L")
                {
                    if (connettore.tipo == 1 || connettore.tipo == 2 || connettore.tipo == 6)
                    {
                        // A2L screws and nails count both sides, so both strengths are doubled.
                        connettore.Mrk = 2.0 * connettore.Mrk;
                        connettore.Vrk = 2.0 * connettore.Vrk;
                    }
                }
                double cw_coeff;
                // Mrk used later is FvRk·W2/dmax converted to kNm. It is set to 0 when dmax is 0,
                // which marks a hinged connection, and then F_Mx is 0.
                px = connettore.FvRk * w2 / (1.0 * dmax);
                // For example, FvRk = 5000 N, W2 = 20,000 mm² and dmax = 100 mm give 1,000,000
                // N·mm, which is 1 kNm.
                if (dmax == 0.0)
                    px = 0.0;
                double Mrk = px / 1000000.0;
                // Vrd uses the connection kmod and γM; it is read later only in the shear-tension
                // ratio for My.
                double Vrd = kmod * connettore.Vrk / gamma_mu;
                curr_fn = "verifica_duttilita";
                curr_fn_titolo = "Verifiche di duttilità";
                status = "VERIFICA";
                curr_sub_fn = "alta duttilità";
                str1 = "";
                // A diameter above 12 mm changes the local status to NON DISSIPATIVA; only the
                // text is written to the two sections.
                if (connettore.d > 12.0)
                {
                    str1 += "diametro connettore > 12mm \n";
                    status = "NON DISSIPATIVA";
                }
                unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, "controlli");
                curr_fn = "verifica_valori_resistenti";
                curr_fn_titolo = "Resistenze caratteristiche e di progetto dell'unione \n";
                status = "VERIFICA";
                curr_sub_fn = "controlli";
                str1 = "Vrk,j = " + Math.Round(connettore.Vrk / 1000.0, 2).ToString() + " kN    :   Resistenza caratteristica a taglio dell'unione";
                unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);

                // kmod is recomputed from the shortest load duration class and the connection's
                // service class for the summary lines.
                kmod = clFunctionsGen.kmod(unione.Norma, "", unione.classe_servizio, unione.idurata_carico_min);
                clCarico carico_durate = new clCarico();
                gamma_mu = unione.gammaMu;
                // cw combines kmod, γM and the seismic terms; combination type 0 is passed here,
                // and each combination gets its own cw in the loop.
                cw_coeff = clFunctionsGen.cw(kmod, gamma_mu, unione.beta_cicl_sism, 0, unione.duttilita_richiesta, unione.FC);
                str1 = "Vrd,j = " + Math.Round(cw_coeff * connettore.Vrk / 1000.0, 2).ToString() + " kN    :   Resistenza di progetto a taglio dell'unione";
                unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                str1 = "     calcolata per kmod = " + kmod.ToString() + " (" + carico_durate.Arr_durate_carico[unione.idurata_carico_min] + "), classe servizio : " + unione.classe_servizio.ToString() + ", gm = " + gamma_mu.ToString();
                str1 += "\n nef/num conn. = " + Math.Round(nef, 3).ToString() + " / " + numero_elementi.ToString() + "  :   numero connettori efficaci / numero connettori";
                str1 = str1 + "\n gammaU = " + gamma_mu.ToString() + "   :  coeff. parziale sicurezza dell'unione";
                unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                str1 = "modo = " + connettore.modo_collasso + " :   modo di collasso secondo le formule di Johansen - livello di duttilità";
                unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                str1 = "PGv = " + connettore.foratura.PGv[0].ToString() + ";" + connettore.foratura.PGv[1].ToString() + " : coordinate baricentro dell'insieme dei connettori";
                unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                str1 = "Kser = " + Math.Round(kser, 0).ToString() + " kN/m    :    rigidezza del singolo connettore";
                if (connettore.tipo == 0 && connettore.bullone_calibrato == 0)
                    str1 += " * bullone non calibrato kser = 0";
                unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                str1 = "Krot,ser = " + Math.Round(Krot_ser / 1000000.0, 0).ToString() + " kNm    :    rigidezza alla rotazione dell'unione con asse parallelo all'asse dei connettori";
                unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                // The ULS rotational stiffness is 2/3 of the service value. The division by 3e6
                // includes the unit change.
                str1 = "Krot,slu = " + Math.Round(2.0 * Krot_ser / 3000000.0, 0).ToString() + " kNm    :    rigidezza SLU alla rotazione dell'unione con asse parallelo all'asse dei connettori";
                unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);

                XmlElement xElement;
                if (unione.tipo.Contains("A"))
                {
                    xElement = unione.XmlDoc.CreateElement("verifica_unione_acciaio_legno");
                    // Plate strengths are computed before the tables, since the legend and the
                    // checks read Vrrif, Vrx, Vrx_L and the section strengths.
                    piastra_1.calcola_Resistenza_Piastra(connettore.foratura.numero_file_long, connettore.foratura.numero_file_trasv, 0, connettore.d, connettore.fuk, 0.0, 0.0);
                    xElement.SetAttribute("verifica_saldatura", "0");
                }
                else
                    xElement = unione.XmlDoc.CreateElement("verifica_unione_legno_legno");
                // With a weld a verifica_saldature node is appended to unione.xData and the flag
                // on the element becomes 1.
                if (w_esiste == 1.0)
                {
                    XmlElement xmlElement = unione.XmlDoc.CreateElement("verifica_saldature");
                    unione.xData.AppendChild(xmlElement);
                    xElement.SetAttribute("verifica_saldatura", "1");
                }
                xElement.SetAttribute("descrizione", "");
                xElement.SetAttribute("blocco", "");
                curr_fn = "verifica_sollecitazioni";
                curr_fn_titolo = "Verifiche per sollecitazioni di progetto\n";
                status = "VERIFICA";
                curr_sub_fn = "verifica";
                double Vrd_b = 0.0;
                double Vsd_b = 0.0;
                double F_Mx = 0.0;
                string status_cmb = "";
                double Nsd_j = 0.0;
                // cos_p and sin_p turn the Fy and Fz of each combination into the tilted plate's
                // frame for the weld check.
                double cos_p = Math.Cos(piastra_angolo * PI / 180.0);
                double sin_p = Math.Sin(piastra_angolo * PI / 180.0);
                str1 = "\n " + div_report + " \n ";
                unione.xml_add_msg(str1, curr_fn, "", curr_sub_fn);
                List<string> lista_messaggi = new List<string>();
                double csic = 0.0;
                // csic_min starts at 999, so a connection with no active combination reports 999
                // unless a zero strength forces 0.
                double csic_min = 999.0;
                double csic_cmb = 999.0;
                double csic_sism_min = 999.0;
                bool flag_cerniera = false;
                int num_cmb = 0;
                int num_righe = 9;
                string titolo = "";
                int num_colonne = 0;
                string xml_stampa_tabella_borders = StampaSetting_Gen.tabella_borders;
                string align = "l";
                string colsw = "";
                string[,] arrDati_tabella;
                int riga;
                int col;

                XmlNode nodeCella;
                // The legend table is looked up by name; when missing, a heading is inserted and a
                // new table element is appended.
                XmlNode nodeTabella = unione.xStampaExtra.SelectSingleNode("tabella[@nome='tabella_verifiche_connessioni_legenda']");
                if (nodeTabella == null)
                {
                    titolo = "VERIFICA RESISTENZA CONNESSIONI LEGNO-LEGNO";
                    if (unione.tipo.Contains("A"))
                        titolo = "VERIFICA RESISTENZA CONNESSIONI ACCIAIO-LEGNO";
                    nodeCella = stampa_xml_addText(titolo, ref unione.xStampaExtra, "", "H1", 0, "", "l", null);
                    ((XmlElement)nodeCella).SetAttribute("insertafter", "");
                    nodeTabella = unione.XmlDoc.CreateElement("tabella");
                    unione.xStampaExtra.AppendChild(nodeTabella);
                }
                ((XmlElement)nodeTabella).SetAttribute("align", align);
                ((XmlElement)nodeTabella).SetAttribute("border", xml_stampa_tabella_borders);
                num_colonne = 2;
                colsw = "";
                // With two columns the loop runs once, giving widths "60|400".
                for (int idx = 0; idx < num_colonne - 1; idx++)
                    colsw += "60|400";
                ((XmlElement)nodeTabella).SetAttribute("colsw", colsw);
                // The legend needs 11 rows, plus 2 for a weld, 1 for a pin, 1 for a plate and 5
                // for My. The rows filled below must match this count exactly.
                num_righe = 11;
                if (w_esiste == 1.0)
                    num_righe += 2;
                if (perno != null)
                    num_righe += perno.esiste;
                if (piastra_1 != null)
                    ++num_righe;
                if (opt_My == 1)
                    num_righe += 5;

                arrDati_tabella = new string[num_righe, num_colonne];
                arrDati_tabella[0, 0] = "verifica connessioni - legenda";
                col = 0;
                riga = 1;
                arrDati_tabella[riga++, col] = "cmb";
                arrDati_tabella[riga++, col] = "kmod";
                arrDati_tabella[riga++, col] = "gM";
                // LL types with trave_2 referred to its own axes get beam-local labels; other
                // cases use the global labels.
                if (unione.tipo.StartsWith("LL") && trave_2.Carichi_opt_verifica_rif == 1)
                {
                    arrDati_tabella[riga++, col] = "Nsd";
                    arrDati_tabella[riga++, col] = "Vysd";
                    arrDati_tabella[riga++, col] = "Mxsd";
                }
                else
                {
                    arrDati_tabella[riga++, col] = "Fz,sd";
                    arrDati_tabella[riga++, col] = "Fy,sd";
                    arrDati_tabella[riga++, col] = "Mx,sd";
                }
                arrDati_tabella[riga++, col] = "Vsd,b";
                arrDati_tabella[riga++, col] = "Vrd,b";
                if (w_esiste == 1.0)
                {
                    arrDati_tabella[riga++, col] = "sid,w";
                    arrDati_tabella[riga++, col] = "fwd";
                }
                if (perno != null && perno.esiste == 1)
                    arrDati_tabella[riga++, col] = "csp";
                if (piastra_1 != null && piastra_1.esiste == 1)
                    arrDati_tabella[riga++, col] = "dati piastra";
                if (opt_My == 1)
                {
                    arrDati_tabella[riga++, col] = "sig,My";
                    arrDati_tabella[riga++, col] = "fc90d";
                    arrDati_tabella[riga++, col] = "Nsdj";
                    arrDati_tabella[riga++, col] = "Nrdj";
                    arrDati_tabella[riga++, col] = "cVN";
                }
                arrDati_tabella[riga++, col] = "c.sic";
                arrDati_tabella[riga++, col] = "status verif";
                col = 1;
                riga = 1;
                arrDati_tabella[riga++, col] = "numero combinazione di calcolo";
                arrDati_tabella[riga++, col] = "coeff. di modifica relativo alla classe di servizio e durata del carico minimo";
                arrDati_tabella[riga++, col] = "coeff. sicurezza parziale del materiale per la combinazione di verifica";
                if (unione.tipo.StartsWith("LL") && trave_2.Carichi_opt_verifica_rif == 1)
                {
                    arrDati_tabella[riga++, col] = "Sforzo normale di progetto dell'asta (" + trave_2.descrizione + ")";
                    arrDati_tabella[riga++, col] = "Taglio Vy di progetto progetto dell'asta (" + trave_2.descrizione + ")";
                    arrDati_tabella[riga++, col] = "Momento Mx di progetto progetto dell'asta (" + trave_2.descrizione + ")";
                }
                else
                {
                    arrDati_tabella[riga++, col] = "Azione di progetto risultante agente sulla connessione secondo l'asse Z del sistema di rif. globale";
                    arrDati_tabella[riga++, col] = "Azione di progetto risultante agente sulla connessione secondo l'asse Y del sistema di rif. globale";
                    arrDati_tabella[riga++, col] = "Momento di progetto risultante con asse vettore secondo l'asse X del sistema di rif. globale";
                }
                arrDati_tabella[riga++, col] = "Massima sollecitazione tagliante agente sul singolo connettore (risultante della distribuzione di forze precedenti)";
                str1 = "Resistenza di progetto a taglio relativa al singolo connettore";
                if (piastra_1 != null && piastra_1.esiste == 1)
                {
                    // With a plate the shear row lists both the fastener shear and the plate
                    // bearing strength, in kN per shear plane.
                    str1 = str1 + ". Include:\n   - resistenza a taglio del connettore Vrdb=" + Math.Round(connettore.Vrdb / 1000.0, 1).ToString() + " kN (per piano di taglio)";
                    str1 = str1 + "\n   - resistenza a rifollamento della piastra Vrd,rif=" + Math.Round(piastra_1.Vrrif / 1000.0, 1).ToString() + " kN (per piano di taglio)";
                }
                arrDati_tabella[riga++, col] = str1;
                if (w_esiste == 1.0)
                {
                    arrDati_tabella[riga++, col] = "tensione ideale massima agente sulla saldatura";
                    arrDati_tabella[riga++, col] = "resistenza di progetto della saldatura";
                }
                if (perno != null && perno.esiste == 1)
                    arrDati_tabella[riga++, col] = "coeff. di sicurezza di verifica del perno";
                if (piastra_1 != null && piastra_1.esiste == 1)
                {
                    str1 = "coeff. di sicurezza di verifica della piastra (vedi tabella dettagli verifica):\n";
                    px = piastra_1.Nrd_lorda(0);
                    str1 = str1 + " - resistenza a trazione sezione lorda Nrd,p = " + Math.Round(px / 1000.0, 2).ToString() + " kN (per singola piastra)";
                    px = piastra_1.Nrd_netta(0);
                    str1 = str1 + " - resistenza a trazione sezione netta Nrd,p,net = " + Math.Round(px / 1000.0, 2).ToString() + " kN (per singola piastra)";
                    str1 = str1 + "\n   - resistenza a taglio sezione netta Vrd,p,net = " + Math.Round(piastra_1.Vrx / 1000.0, 1).ToString() + " kN (per piano di taglio)";
                    str1 = str1 + "\n   - resistenza a taglio sezione lorda Vrd,p = " + Math.Round(piastra_1.Vrx_L / 1000.0, 1).ToString() + " kN (per piano di taglio)";
                    str1 += "\n   - sig.id : tensione ideale agente nella piastra (N, Vx, Vy, Mx)";
                    str1 += "\ncriteri di verifica:\n - Nsd <= MIN(Nrd, p ; Nrd,p, net) ;\n Vsd <= MIN(Vrd,p,net ; Vrd,p) ;\n sig.id <= fy ;";
                    arrDati_tabella[riga++, col] = str1;
                }
                if (opt_My == 1)
                {
                    arrDati_tabella[riga++, col] = "tensione di compressione massima ortogonale alle fibre [N/mm2]";
                    arrDati_tabella[riga++, col] = "resistenza di progetto a compressione ortogonale alle fibre [N/mm2]";
                    arrDati_tabella[riga++, col] = "massima sollecitazione di trazione nel singolo connettore [kN]";
                    arrDati_tabella[riga++, col] = "resistenza di progetto a trazione/estrazione del singolo connettore [kN]";
                    arrDati_tabella[riga++, col] = "rapporto di impegno massimo a taglio-trazione del singolo connettore (<= 1 OK)";
                }
                arrDati_tabella[riga++, col] = "coeff. sicurezza";
                arrDati_tabella[riga++, col] = "status di verifica di resistenza dell’unione";

                // The table is built from the array; its first cell is then merged across all
                // columns and set in bold.
                stampa_xml_crea_tabella(ref unione.XmlDoc, ref nodeTabella, num_righe, num_colonne, "tabella_verifica_sollecitazioni_legenda", colsw, "l", xml_stampa_tabella_borders, "verifica sollecitazioni - legenda", "", arrDati_tabella);
                nodeCella = nodeTabella.ChildNodes[0].ChildNodes[0];
                ((XmlElement)nodeCella).SetAttribute("merge", num_colonne.ToString() + "|1");
                ((XmlElement)nodeCella).SetAttribute("style", "bold");

                nodeTabella = unione.xStampaExtra.SelectSingleNode("tabella[@nome='tabella_verifiche_connessioni']");
                if (nodeTabella == null)
                {
                    titolo = "VERIFICA RESISTENZA CONNESSIONI";
                    nodeCella = stampa_xml_addText(titolo, ref unione.xStampaExtra, "", "H1", 0, "", "l", null);
                    ((XmlElement)nodeCella).SetAttribute("insertafter", "");
                    if (unione.stampa_num_max_verifiche > 0)
                    {
                        titolo = "Si riportano di seguito i risultati delle verifiche per la combinazione di calcolo più gravosa (inviluppo).\n";
                        nodeCella = stampa_xml_addText(titolo, ref unione.xStampaExtra, "", "p", 0, "", "l", null);
                        ((XmlElement)nodeCella).SetAttribute("insertafter", "");
                    }
                    nodeTabella = unione.XmlDoc.CreateElement("tabella");
                    unione.xStampaExtra.AppendChild(nodeTabella);
                }
                ((XmlElement)nodeTabella).SetAttribute("align", align);
                ((XmlElement)nodeTabella).SetAttribute("border", xml_stampa_tabella_borders);
                // The results table needs 10 columns plus the same optional groups, plus 2 for
                // axial AL1. The header, unit row and data rows must fill the same columns in the
                // same order.
                num_colonne = 10;
                if (w_esiste == 1.0)
                    num_colonne += 2;
                if (perno != null)
                    num_colonne += perno.esiste;
                if (opt_My == 1)
                    num_colonne += 5;
                if (unione.tipo == "AL1" && trave_1.Carichi_opt_verifica_rif == 0)
                    num_colonne += 2;
                // For example, 10 columns give "25|" plus eight "40|" plus "35|"; a weld or My
                // switches the inner widths to 35.
                colsw = "25|";
                str1 = "40|";
                if (w_esiste == 1.0)
                    str1 = "35|";
                if (opt_My == 1)
                    str1 = "35|";
                for (int idx = 0; idx < num_colonne - 2; idx++)
                    colsw += str1;
                colsw += "35|";
                ((XmlElement)nodeTabella).SetAttribute("colsw", colsw);
                // The table starts with 4 header rows, plus one row per active combination.
                // Inactive combinations still advance num_cmb but get no row.
                num_righe = 4;
                int num_righe_header = num_righe;
                // For example, 5 combinations with 3 active give 4 + 3 = 7 rows.
                foreach (clCarico carico in unione.carichiNodo)
                {
                    if (carico.attiva == 1)
                        ++num_righe;
                }
                arrDati_tabella = new string[num_righe, num_colonne];
                riga = 0;
                arrDati_tabella[0, 0] = "verifica connessioni";
                col = 0;
                riga++;
                // Row 1 stays blank here; after the loop it receives the overall status and
                // minimum factor.
                arrDati_tabella[riga, col++] = "";
                col = 0;
                riga++;
                // Row 2 holds headings and row 3 units, so data rows start at row 4.
                arrDati_tabella[riga, col++] = "cmb";
                arrDati_tabella[riga, col++] = "kmod";
                arrDati_tabella[riga, col++] = "gM";
                if (unione.tipo.StartsWith("LL") && trave_2.Carichi_opt_verifica_rif == 1)
                {
                    arrDati_tabella[riga, col++] = "Nsd";
                    arrDati_tabella[riga, col++] = "Vysd";
                    arrDati_tabella[riga, col++] = "Mxsd";
                }
                else
                {
                    arrDati_tabella[riga, col++] = "Fz,sd";
                    arrDati_tabella[riga, col++] = "Fy,sd";
                    arrDati_tabella[riga, col++] = "Mx,sd";
                }
                if (unione.tipo == "AL1" && trave_1.Carichi_opt_verifica_rif == 0)
                {
                    arrDati_tabella[riga, col++] = "Nsd,j";
                    arrDati_tabella[riga, col++] = "Fax,Rd";
                }
                arrDati_tabella[riga, col++] = "Vsd,b";
                arrDati_tabella[riga, col++] = "Vrd,b";
                if (w_esiste == 1.0)
                {
                    arrDati_tabella[riga, col++] = "sid,w";
                    arrDati_tabella[riga, col++] = "fyd";
                }
                if (perno != null && perno.esiste == 1)
                    arrDati_tabella[riga, col++] = "csp";
                if (opt_My == 1)
                {
                    arrDati_tabella[riga, col++] = "sig,My";
                    arrDati_tabella[riga, col++] = "fc90d";
                    arrDati_tabella[riga, col++] = "Nsdj";
                    arrDati_tabella[riga, col++] = "Nrdj";
                    arrDati_tabella[riga, col++] = "cVN";
                }
                arrDati_tabella[riga, col++] = "c.sic";
                arrDati_tabella[riga, col++] = "status";
                col = 0;
                riga++;
                arrDati_tabella[riga, col++] = "n.";
                arrDati_tabella[riga, col++] = "";
                arrDati_tabella[riga, col++] = "";
                arrDati_tabella[riga, col++] = "[kN]";
                arrDati_tabella[riga, col++] = "[kN]";
                arrDati_tabella[riga, col++] = "[kNm]";
                if (unione.tipo == "AL1" && trave_1.Carichi_opt_verifica_rif == 0)
                {
                    arrDati_tabella[riga, col++] = "[kN]";
                    arrDati_tabella[riga, col++] = "[kN]";
                }
                arrDati_tabella[riga, col++] = "[kN]";
                arrDati_tabella[riga, col++] = "[kN]";
                if (w_esiste == 1.0)
                {
                    arrDati_tabella[riga, col++] = "[N/mm2]";
                    arrDati_tabella[riga, col++] = "";
                }
                if (perno != null && perno.esiste == 1)
                    arrDati_tabella[riga, col++] = "";
                if (opt_My == 1)
                {
                    arrDati_tabella[riga, col++] = "[N/mm2]";
                    arrDati_tabella[riga, col++] = "";
                    arrDati_tabella[riga, col++] = "[kN]";
                    arrDati_tabella[riga, col++] = "";
                    arrDati_tabella[riga, col++] = "";
                }
                arrDati_tabella[riga, col++] = "";
                arrDati_tabella[riga, col++] = "verif.";
                // num_cmb_crit starts at −1, so the first active combination becomes the critical
                // one.
                unione.num_cmb_crit = -1;
                string classe_legno = trave_1.legno.classe;
                int colonna_DM2018 = trave_1.legno.colonna_DM2018;
                foreach (clTrave trave in unione.travi)
                {
                    if (trave != null && trave.esiste != 0)
                    {
                        // The timber class stays glulam for γM only if every existing beam is
                        // glulam. The DM2018 column is kept only if every beam has one.
                        if (!trave.legno.classe.ToLower().Contains("gl"))
                            classe_legno = "";
                        if (trave.legno.colonna_DM2018 == 0)
                            colonna_DM2018 = 0;
                    }
                }
                double b_virt = 0.0;
                if (trave_2 != null)
                    b_virt = Math.Min(trave_1.b, trave_2.b);
                if (piastra_1 != null && piastra_1.esiste == 1)
                    b_virt = Math.Min(trave_1.b, piastra_1.b);
                double h_virt = 0.0;
                clPiastra piastra_virt = null;
                double FaxRk_kN = 0.0;
                double E_min = 0.0;
                // For the My check the overlap is modelled as a virtual plate, with the fastener
                // pattern placed relative to trave_2.
                if (opt_My == 1 && trave_2 != null)
                {
                    piastra_virt = new clPiastra();
                    b_virt = Math.Min(trave_1.b, trave_2.b);
                    // For example, trave_1 ending at z = 100 and trave_2 starting at −100 give
                    // h_virt = 200.
                    h_virt = Math.Min(trave_1.L, trave_1.Pin[2] + trave_1.L - trave_2.Pin[2]);
                    piastra_virt.b = b_virt;
                    piastra_virt.h = h_virt;
                    clForatura foratura_virt = new clForatura();
                    foratura_virt.copia_da_connettore(ref connettore, 0);
                    piastra_virt.Forature.Add(foratura_virt);
                    pt = new double[2] { connettore.Pins[1], connettore.Pins[2] };
                    // The pattern is placed relative to trave_2's origin: its y is the fastener's
                    // z less trave_2's z.
                    py = pt[1] - trave_2.Pin[2];
                    px = -pt[0];
                    foratura_virt.Pin = new double[2] { px, py };
                    foratura_virt.calcola_fori(10000.0, PI / 2.0, ref VD2, 0.0, 0.0);
                    // E_min is the lower of trave_1's E005 and trave_2's E90m, used for the
                    // neutral axis under My.
                    E_min = Math.Min(trave_1.legno.E005, trave_2.legno.E90m);
                    FaxRk_kN = connettore.FaxkRk / 1000.0;
                }
                // A zero shear strength sets the minimum factor to 0 before the loop; no
                // combination can raise it, since later values enter through minimums.
                if (connettore.FvRk == 0.0)
                {
                    csic_min = 0.0;
                    unione.xml_add_msg_marked("Resistenza a taglio della connessione nulla!", "controllo", "Resistenza unione", "verifiche", true);
                    unione.xml_add_msg_marked("Resistenza a taglio della connessione nulla!", "controllo", "Resistenza unione", "controlli", true);
                }
                List<string[]> lista_righe_piastre = new List<string[]>();
                double csic_min_piastre = 999.0;
                if (piastra_1 != null && piastra_1.esiste == 1)
                {
                    lista_righe_piastre.Add(new string[11]
                    {
                        "cmb",
                        "Nsd",
                        "Vy,sd",
                        "Mx,sd",
                        "Mecc",
                        "c.sic N",
                        "c.sic V",
                        "sig.id",
                        "c.sic S",
                        "c.sic",
                        "status"
                    });
                    // The plate table starts with a heading row and a unit row; one row per active
                    // combination follows.
                    lista_righe_piastre.Add(new string[11]
                    {
                        "n.",
                        "[kN]",
                        "[kN]",
                        "[kNm]",
                        "[kNm]",
                        "",
                        "",
                        "[N/mm2]",
                        "",
                        "min",
                        "verif."
                    });
                }
                // The pin's stored checks are reset before the loop, so maxima from earlier runs
                // do not carry over.
                if (perno != null)
                    perno.inizializza_verifiche();
                foreach (clCarico carico in unione.carichiNodo)
                {
                    // num_cmb counts each combination, inactive ones too, and appears as "k/total"
                    // in the message.
                    ++num_cmb;
                    if (carico.attiva == 0)
                        continue;
                    csic = 999.0;
                    csic_cmb = 999.0;
                    col = 0;
                    riga++;
                    // γM depends on the combination, the timber class (glulam or not) and the
                    // DM2018 column.
                    gamma_mu = carico.gammaMu(unione.Norma, classe_legno, colonna_DM2018, unione.gM_sism_2018, 1);
                    carico.classe_servizio = unione.classe_servizio;
                    kmod = carico.Kmod(unione.Norma);
                    arrDati_tabella[riga, col++] = carico.numero.ToString();
                    arrDati_tabella[riga, col++] = kmod.ToString();
                    arrDati_tabella[riga, col++] = gamma_mu.ToString();
                    arrDati_tabella[riga, col++] = Math.Round(carico.Fz, 2).ToString();
                    arrDati_tabella[riga, col++] = Math.Round(carico.Fy, 2).ToString();
                    arrDati_tabella[riga, col++] = Math.Round(carico.Mx, 2).ToString();
                    // The design shear per fastener is FvRk times cw, which combines kmod/γM and
                    // the seismic terms. With a plate it is also limited by the plate bearing
                    // strength per plane, or by the number of plates for AML.
                    cw_coeff = clFunctionsGen.cw(kmod, gamma_mu, unione.beta_cicl_sism, carico.combinazione_tipo, unione.duttilita_richiesta, unione.FC);
                    // For example, FvRk = 5000 N and cw = 0.6 give 3000 N; a plate bearing
                    // strength of 2500 N lowers it to 2500.
                    Vrd_b = connettore.FvRk * cw_coeff;
                    if (piastra_1 != null)
                    {
                        if (piastra_1.esiste == 1 && unione.tipo2 != "AML")
                            Vrd_b = Math.Min(Vrd_b, piastra_1.Vrrif * alfv_min_cmb_index);
                        if (piastra_1.esiste == 1 && unione.tipo2 == "AML")
                            Vrd_b = Math.Min(Vrd_b, piastra_1.Vrrif * piastre_numero);
                    }
                    F_Mx = 1000.0 * connettore.FvRk * Math.Abs(carico.Mx) / Mrk;
                    if (Mrk == 0.0)
                        F_Mx = 0.0;
                    status_cmb = "VERIFICA";
                    str2 = "";
                    if (unione.tipo == "AL1" && trave_1.Carichi_opt_verifica_rif == 0)
                    {
                        // Tension per fastener comes only from compressive Fx, i.e. pull-out. For
                        // example, Fx = −20 kN on 10 fasteners gives 2000 N each.
                        Nsd_j = 1000.0 * Math.Max(-carico.Fx, 0.0) / numero_elementi;
                        double Fax_Rd = Math.Min(connettore.FaxkRk * cw_coeff, connettore.Nrdb);
                        // With no tension and a positive Fax_Rd the division gives +∞, which the
                        // minimum with csic_cmb's starting 999 reduces to 999.
                        csic = Fax_Rd / Nsd_j;
                        if (Fax_Rd == 0.0 && Nsd_j > 0.0)
                            csic = 0.0;
                        if (Nsd_j == 0.0 && Fax_Rd == 0.0)
                            csic = 999.0;
                        csic_cmb = Math.Min(csic_cmb, csic);
                        if (csic < 1.0)
                        {
                            status_cmb = "NON VER.";
                            str2 = str2 + "   - trazione eccessiva per singolo connettore :  Nsd,max = " + Math.Round(Nsd_j / 1000.0, 3).ToString() + " kN > ";
                            str2 = str2 + "Fax,Rd,b = " + Math.Round(Fax_Rd / 1000.0, 3).ToString() + " kN \n";
                        }
                        arrDati_tabella[riga, col++] = Math.Round(Nsd_j / 1000.0, 2).ToString();
                        arrDati_tabella[riga, col++] = Math.Round(Fax_Rd / 1000.0, 2).ToString();
                    }
                    double Mecc = 0.0;
                    // Mode 2 keeps Mecc with the sign of Mx, and mode 1 or Mx = 0 makes it 0. A
                    // nonzero mode then overwrites Mecc with Fy·ecc, so the sign set here is
                    // replaced.
                    if (opt_Mecc == 2)
                        Mecc = Math.Sign(carico.Mx);
                    if (opt_Mecc == 1 || carico.Mx == 0.0)
                        Mecc = 0.0;
                    if (piastra_1 != null)
                        Mecc = piastra_1.esiste * Mecc;
                    if (opt_Mecc != 0)
                    {
                        try
                        {
                            // For example, h = 300, a centroid at 120 and dL_ecc = 30 give 150 mm;
                            // Fy = 10 kN then gives 1.5 kNm.
                            tmp = piastra_1.h - piastra_1.Forature[0].PGv[1] - dL_ecc;
                            tmp = Math.Max(0.0, tmp);
                            Mecc = carico.Fy * tmp / 1000.0;
                        }
                        catch
                        {
                        }
                    }
                    double Mxsd = carico.Mx + Mecc;
                    // Fmax_perno is tracked for all active combinations, whether or not a pin
                    // exists.
                    Fmax_perno = Math.Max(Fmax_perno, Math.Sqrt(carico.Fy * carico.Fy + carico.Fz * carico.Fz));
                    // Only combination type 0 with durata below 2 feeds the service pin force,
                    // scaled by r_ser.
                    if (perno != null && carico.combinazione_tipo == 0 && carico.durata < 2 && perno.r_ser > 0.0)
                        Fmax_perno_ser = Math.Max(Fmax_perno_ser, perno.r_ser * Math.Sqrt(carico.Fy * carico.Fy + carico.Fz * carico.Fz));
                    // A pure force without a plate recomputes FvRk at the actual load angle when
                    // rifollam_alfa_min is 0. This changes connettore.FvRk for the following
                    // combinations.
                    if (unione.rifollam_alfa_min == 0 && Mxsd == 0.0 && piastra_1 == null)
                    {
                        pt = new double[2] { carico.Fz, carico.Fy };
                        px = clFunctionsGen.geomAngle(P0, pt) * 180 / Math.PI;
                        // The recomputation uses trave_1's full width and the force angle for all
                        // three bearing angles.
                        calcolo_Rd_UB_legno_legno(ref trave_1, ref trave_2, ref trave_3, trave_1.b, t2Thk, t3Thk, ref connettore, ref unione, px, px, px);
                        Vrd_b = connettore.FvRk * cw_coeff;
                    }
                    // Vsd_max returns the peak shear on one fastener from Fz, Fy and the total
                    // moment.
                    Vsd_b = connettore.Vsd_max(carico.Fz, carico.Fy, Mxsd, 0.0, ref VD, 0, 0.0, 0.0);
                    // Unless trave_2 has Rxz = 90°, the lower of two estimates is used: the vector
                    // model, or Fy per fastener plus Fz per effective fastener plus the moment
                    // part.
                    if (trave_2 != null && trave_2.Rxz != 90.0)
                    {
                        // For example, Fy = 10 kN on 10 fasteners gives 1000 N, and Fz = 20 kN on
                        // nef = 8 gives 2500 N; their resultant, about 2693 N, is added to the
                        // moment part.
                        double Vy_conn = 1000.0 * Math.Abs(carico.Fy) / numero_elementi;
                        double Vz_conn = 1000.0 * Math.Abs(carico.Fz) / nef;
                        py = connettore.Vsd_max(0.0, 0.0, Mxsd, 0.0, ref VD, 0, 0.0, 0.0);
                        px = Math.Sqrt(Vy_conn * Vy_conn + Vz_conn * Vz_conn);
                        Vsd_b = Math.Min(px + py, Vsd_b);
                    }
                    // A2L nails and opposite screws share the load between two sides, so the peak
                    // shear per fastener is halved.
                    if (unione.tipo == "A2L" && connettore.is_tipo_chiodo())
                        Vsd_b /= 2.0;
                    if (unione.tipo != "A2L" && viti_opposte)
                        Vsd_b /= 2.0;
                    arrDati_tabella[riga, col++] = Math.Round(Vsd_b / 1000.0, 1).ToString();
                    arrDati_tabella[riga, col++] = Math.Round(Vrd_b / 1000.0, 2).ToString();
                    // If Vsd is 0 the check passes with 999. If Vrd is 0 or less, the factor is 0,
                    // which takes precedence.
                    csic = Math.Abs(Vrd_b / Vsd_b);
                    if (Vsd_b == 0.0)
                        csic = 999.0;
                    if (Vrd_b <= 0.0)
                        csic = 0.0;
                    csic_cmb = Math.Min(csic_cmb, csic);
                    if (Vsd_b > Vrd_b)
                    {
                        status_cmb = "NON VER.";
                        str2 = str2 + "   - taglio max eccessivo per singolo connettore :  Fdb,max = " + Math.Round(Vsd_b / 1000.0, 2).ToString() + " kN > ";
                        str2 = str2 + "Fvrd,b = " + Math.Round(Vrd_b / 1000.0, 2).ToString() + " kN \n";
                    }
                    // A moment on a connection with no rotation strength sets the hinge flag; a
                    // marked warning is written after the loop.
                    if (carico.Mx != 0.0 && Mrk == 0.0)
                    {
                        str2 += "   - unione non resistente alla rotazione e presenza di sollecitazione Mx <>0 \n";
                        flag_cerniera = true;
                    }
                    if (piastra_1 != null)
                    {
                        px = piastra_1.Vrrif;
                        // A2L doubles the plate bearing strength, which counts two sides.
                        if (unione.tipo == "A2L")
                            px = 2.0 * px;
                        if (Vsd_b > px)
                        {
                            str2 = str2 + "   - taglio nel singolo connettore > Vrd, rif piastra = " + Math.Round(px / 1000.0, 2).ToString() + " > 1 \n";
                            status_cmb = "NON VER.";
                        }
                        csic = px / Vsd_b;
                        if (Vsd_b == 0.0)
                            csic = 999.0;
                        csic_cmb = Math.Min(csic, csic_cmb);
                    }
                    if (opt_My == 1)
                    {
                        // Nrd_j, in kN, is the lower of the design withdrawal strength and the
                        // bolt tension strength.
                        double Nrd_j = Math.Min(FaxRk_kN * cw_coeff, connettore.Nrdb / 1000.0);
                        double fc90d = cw_coeff * Math.Min(trave_1.legno.fc90k, trave_2.legno.fc90k);
                        // The neutral-axis call returns the peak stress across the grain in slot 0
                        // and the largest fastener tension, in N, in slot 1.
                        double[] asse_neutro = func_calcola_asse_neutro(E_min, fc90d, ref piastra_virt, 0.0, 0.0, 0.0, 0.0, Nrd_j, carico.My, 0.0, 0.0, 0);
                        double sig_My = Math.Round(asse_neutro[0], 2);
                        double Nsd_j_My = Math.Round(asse_neutro[1] / 1000.0, 2);
                        csic = fc90d / sig_My;
                        if (sig_My == 0.0)
                            csic = 999.0;
                        csic_cmb = Math.Min(csic_cmb, csic);
                        if (csic < 1.0)
                        {
                            str2 += "   - compressione ortogonale alle fibre per momento My eccessiva:\n";
                            str2 += "sig,My = " + Math.Round(sig_My, 2).ToString() + " > fc,d,90,min = " + Math.Round(fc90d, 2).ToString() + " [N/mm2]\n";
                            status_cmb = "NON VER.";
                        }
                        arrDati_tabella[riga, col++] = Math.Round(sig_My, 2).ToString();
                        arrDati_tabella[riga, col++] = Math.Round(fc90d, 2).ToString();
                        csic = Nrd_j / Nsd_j_My;
                        if (Nsd_j_My == 0.0)
                            csic = 999.0;
                        csic_cmb = Math.Min(csic_cmb, csic);
                        if (csic < 1.0)
                        {
                            str2 += "   - trazione massima nel singolo connettore per momento My eccessiva:\n";
                            str2 += "Nsd,j,max = " + Math.Round(Nsd_j_My, 2).ToString() + " > Nrd,j = " + Math.Round(Nrd_j, 2).ToString() + " kN\n";
                            status_cmb = "NON VER.";
                        }
                        arrDati_tabella[riga, col++] = Math.Round(Nsd_j_My, 2).ToString();
                        arrDati_tabella[riga, col++] = Math.Round(Nrd_j, 2).ToString();
                        // The ratio combines tension and shear use; its inverse is the factor, so
                        // a ratio of 0.8 gives 1.25.
                        tmp = connettore.cVN(Nsd_j_My, Nrd_j, Vsd_b / 1000.0, Vrd / 1000.0);
                        csic = 1.0 / tmp;
                        if (tmp == 0.0)
                            csic = 999.0;
                        csic_cmb = Math.Min(csic_cmb, csic);
                        if (csic < 1.0)
                        {
                            str2 += "   - la connessione non verifica per azione congiunta a taglio/trazione eccessiva:\n";
                            str2 = str2 + "cVN = " + Math.Round(tmp, 2).ToString() + " > 1 (rapporto impegno taglio-trazione)";
                            status_cmb = "NON VER.";
                        }
                        arrDati_tabella[riga, col++] = Math.Round(tmp, 2).ToString();
                    }
                    if (piastra_1 != null)
                    {
                        string[] riga_piastra = new string[11];
                        int col_p = 0;
                        double csic_piastra = 999.0;
                        riga_piastra[col_p++] = carico.numero.ToString();
                        // Forces are split evenly over the plates: Fz = 30 kN on 2 plates gives 15
                        // kN per plate.
                        riga_piastra[col_p++] = Math.Round(carico.Fz / piastra_1.num_piastre, 2).ToString();
                        riga_piastra[col_p++] = Math.Round(carico.Fx / piastra_1.num_piastre, 2).ToString();
                        // tmp is computed here but not used. The Mecc column uses it, while the
                        // stress check uses eccF.
                        tmp = piastra_1.h - foratura_piastra.PGv[1] / 2.0;
                        riga_piastra[col_p++] = Math.Round(Math.Abs(carico.My / piastra_1.num_piastre), 2).ToString();
                        riga_piastra[col_p++] = Math.Round(Math.Abs(carico.Fx / piastra_1.num_piastre) * tmp / 1000.0, 2).ToString();
                        // Both plate strengths take the lower of the net and gross section values,
                        // in kN.
                        double Vrd_p = Math.Min(piastra_1.Vrx_L, piastra_1.Vrx) / 1000.0;
                        double Nrd_p = Math.Min(piastra_1.Nrd_netta(0), piastra_1.Nrd_lorda(0)) / 1000.0;
                        csic = Nrd_p / Math.Abs(carico.Fz / piastra_1.num_piastre);
                        if (carico.Fz == 0.0)
                            csic = 999.0;
                        if (csic < 1.0)
                        {
                            status_cmb = "NON VER.";
                            str2 = str2 + "   - sforzo assiale eccessivo nella piastra :  Nsd = " + Math.Round(carico.Fz / piastra_1.num_piastre, 2).ToString() + " kN > ";
                            str2 = str2 + "Nrd,p = " + Math.Round(Nrd_p, 2).ToString() + " kN \n";
                        }
                        // Factors of 10 or more show one decimal and smaller ones two: 12.345
                        // gives "12.3" and 3.456 gives "3.46".
                        str1 = Math.Round(csic, 1).ToString();
                        if (csic < 10.0)
                            str1 = Math.Round(csic, 2).ToString();
                        riga_piastra[col_p++] = str1;
                        csic_piastra = Math.Min(csic_piastra, csic);
                        csic = Vrd_p / Math.Abs(carico.Fx / piastra_1.num_piastre);
                        if (carico.Fx == 0.0)
                            csic = 999.0;
                        if (csic < 1.0)
                        {
                            status_cmb = "NON VER.";
                            str2 = str2 + "   - taglio eccessivo nella piastra :  Vsd = " + Math.Round(carico.Fx / piastra_1.num_piastre, 2).ToString() + " kN > ";
                            str2 = str2 + "Vrd,p = " + Math.Round(Vrd_p, 2).ToString() + " kN \n";
                        }
                        str1 = Math.Round(csic, 1).ToString();
                        if (csic < 10.0)
                            str1 = Math.Round(csic, 2).ToString();
                        riga_piastra[col_p++] = str1;
                        csic_piastra = Math.Min(csic_piastra, csic);
                        // For example, My = 2 kNm and Fx = 10 kN on 2 plates with eccF = 180 give
                        // 1 + 5·0.18 = 1.9 kNm per plate.
                        py = Math.Abs(carico.My / piastra_1.num_piastre) + Math.Abs(carico.Fx / piastra_1.num_piastre) * eccF / 1000.0;
                        // The ideal stress takes the plate section, the axial force, this moment
                        // and the shears, and is divided by the plate count.
                        px = piastra_1.sigma_id_tot(piastra_1.s, piastra_1.b, carico.Fz, py, 0.0, carico.Fy, carico.Fx, 0.0) / piastra_1.num_piastre;
                        csic = piastra_1.acciaio.fy / px;
                        if (px == 0.0)
                            csic = 999.0;
                        riga_piastra[col_p++] = Math.Round(px, 1).ToString();
                        str1 = Math.Round(csic, 1).ToString();
                        if (csic < 10.0)
                            str1 = Math.Round(csic, 2).ToString();
                        riga_piastra[col_p++] = str1;
                        csic_piastra = Math.Min(csic_piastra, csic);
                        if (px > piastra_1.acciaio.fy)
                        {
                            status_cmb = "NON VER.";
                            str2 = str2 + "   - tensione ideale nella piastra :  sigma,id = " + Math.Round(px, 2).ToString() + " N/mm2 > ";
                            str2 = str2 + "fy,d = " + Math.Round(piastra_1.acciaio.fy, 2).ToString() + " N/mm2 \n";
                        }
                        str1 = Math.Round(csic_piastra, 1).ToString();
                        if (csic_piastra < 10.0)
                            str1 = Math.Round(csic_piastra, 2).ToString();
                        riga_piastra[col_p++] = str1;
                        str1 = "OK";
                        if (csic_piastra < 1.0)
                            str1 = "NoVer";
                        riga_piastra[col_p++] = str1;
                        lista_righe_piastre.Add(riga_piastra);
                        csic_min_piastre = Math.Min(csic_min_piastre, csic_piastra);
                    }
                    if (w_esiste == 1.0)
                    {
                        // At least one plate carries the weld; the forces are turned by the plate
                        // angle and then split over the plates. At 0° F_w_y equals Fy and F_w_z
                        // equals −Fz.
                        int n_piastre_saldate = Math.Max(1, piastre_numero);
                        double F_w_x = carico.Fx;
                        double F_w_y = carico.Fy * cos_p + carico.Fz * sin_p;
                        double F_w_z = -carico.Fz * cos_p + carico.Fy * sin_p;
                        double M_w = carico.Fy * foratura_piastra.PGv[1] / 1000.0;
                        F_w_x /= n_piastre_saldate;
                        F_w_y /= n_piastre_saldate;
                        F_w_z /= n_piastre_saldate;
                        M_w /= n_piastre_saldate;
                        double[] sig_w = saldatura.calcola_sig_id(F_w_x, F_w_y, F_w_z, M_w, 0.0, 0.0, false);
                        px = sig_w[0];
                        py = sig_w[1];
                        // Slot 1 holds the weld strength and slot 0 the stress, so the factor is
                        // strength over stress.
                        csic = py / px;
                        if (px == 0.0)
                            csic = 999.0;
                        if (csic < 1.0)
                        {
                            str2 = str2 + "\n verifica saldatura: non verifica => sig,id,w = " + Math.Round(sig_w[0], 2).ToString() + " > tfd,w = " + Math.Round(sig_w[1], 2).ToString() + " N/mm2";
                            status_cmb = "NON VER.";
                        }
                        csic_cmb = Math.Min(csic_cmb, csic);
                        arrDati_tabella[riga, col++] = Math.Round(px, 2).ToString();
                        arrDati_tabella[riga, col++] = Math.Round(py, 2).ToString();
                    }
                    if (perno != null && perno.esiste == 1)
                    {
                        px = Math.Sqrt(carico.Fy * carico.Fy + carico.Fz * carico.Fz);
                        // perno.Fsd keeps the largest resultant of all combinations, while
                        // verifica_perno checks this combination's own values.
                        perno.Fsd = Math.Max(px, perno.Fsd);
                        double Fsd_ser = 0.0;
                        if (carico.combinazione_tipo == 0 && carico.durata < 2 && bloccoPiastre.perno.r_ser > 0.0)
                            Fsd_ser = bloccoPiastre.perno.r_ser * Math.Sqrt(carico.Fy * carico.Fy + carico.Fz * carico.Fz);
                        perno.Fsd_ser = Math.Max(perno.Fsd_ser, Fsd_ser);
                        perno.verifica_perno(px, Fsd_ser);
                        csic = perno.csic_min[0];
                        if (csic < 1.0)
                        {
                            str2 += "   - non verifica il perno:\n";
                            foreach (string msg in perno.ListMsgVerifica)
                                str2 = str2 + msg + "\n";
                        }
                        arrDati_tabella[riga, col++] = Math.Round(csic, 2).ToString();
                        csic_cmb = Math.Min(csic_cmb, csic);
                    }
                    str1 = "Verifica combinazione di carico : " + carico.descrizione + " (comb. n. " + carico.numero.ToString() + " - " + num_cmb.ToString() + "/" + unione.carichiNodo.Count.ToString() + ") : ";
                    str1 += status_cmb + " - c.sic = " + Math.Round(csic_cmb, 2).ToString() + " \n" + str2 + div_report;
                    // Only failing combinations are kept; their messages are written after the
                    // hinge note.
                    if (csic_cmb < 1.0)
                        lista_messaggi.Add(str1);
                    // The first active combination always sets the critical one. After that, the
                    // lowest safety factor wins, including among seismic combinations.
                    if (csic_cmb < csic_min || unione.num_cmb_crit < 1)
                    {
                        csic_min = csic_cmb;
                        unione.num_cmb_crit = carico.numero;
                    }
                    if (carico.combinazione_tipo > 0)
                    {
                        // A negative stored seismic factor lets the first seismic combination set
                        // it; later ones replace it only when lower.
                        if (csic_cmb < csic_sism_min || unione.status_verifica_csic_sism < 0.0)
                        {
                            csic_sism_min = csic_cmb;
                            unione.status_verifica_csic_sism = csic_cmb;
                        }
                    }
                    str1 = "OK";
                    if (csic_cmb < 1.0)
                        str1 = "NoVer";
                    arrDati_tabella[riga, col++] = Math.Round(csic_cmb, 2).ToString();
                    arrDati_tabella[riga, col++] = str1;
                }
                if (perno != null && perno.esiste == 1)
                {
                    // The pin is checked once more with the maxima over all combinations, and its
                    // factor can lower the overall minimum.
                    perno.verifica_perno(Fmax_perno, Fmax_perno_ser);
                    csic_min = Math.Min(csic_min, perno.csic_min[0]);
                    status = "Verifica";
                    bool flag_marked = false;
                    if (perno.csic_min[0] < 1.0)
                    {
                        status = "Non verifica";
                        flag_marked = true;
                    }
                    curr_fn = "Verifica perno";
                    curr_fn_titolo = "Verifica perno";
                    curr_sub_fn = "verifica";
                    str1 = "Verifica perno : " + status + "  - coeff. sic. min = " + Math.Round(perno.csic_min[0], 2).ToString() + "\n";
                    unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, flag_marked);
                    foreach (string msg in perno.ListMsgVerifica)
                        unione.xml_add_msg_marked("    - " + msg, curr_fn, curr_fn_titolo, curr_sub_fn, flag_marked);
                    unione.xml_add_msg("-------------------------------------------", curr_fn, curr_fn_titolo, curr_sub_fn);
                }
                if (unione.stampa_num_max_verifiche > 0)
                {
                    // With a print limit only the critical combination row is kept after the
                    // header.
                    arrDati_tabella = clFunctionsGen.ArrData_Tabulato_sintesi(arrDati_tabella, num_righe_header, 1, unione.num_cmb_crit, 0);
                    num_righe = Math.Min(num_righe_header + 1, num_righe);
                }
                // The column count is read from the array, which the print limit may have
                // reshaped.
                stampa_xml_crea_tabella(ref unione.XmlDoc, ref nodeTabella, num_righe, arrDati_tabella.GetLength(1), "tabella_verifica_connessioni", colsw, "c", xml_stampa_tabella_borders, "verifica sollecitazioni", "", arrDati_tabella);
                nodeCella = nodeTabella.ChildNodes[0].ChildNodes[0];
                ((XmlElement)nodeCella).SetAttribute("merge", num_colonne.ToString() + "|1");
                ((XmlElement)nodeCella).SetAttribute("style", "bold");
                nodeCella = nodeTabella.ChildNodes[1].ChildNodes[0];
                ((XmlElement)nodeCella).SetAttribute("merge", num_colonne.ToString() + "|1");
                ((XmlElement)nodeCella).SetAttribute("style", "bold");
                str1 = "VERIFICA";
                if (csic_min < 1.0)
                    str1 = "NON VERIFICA ";
                // Row 1's merged cell shows the overall status and the minimum factor.
                nodeCella.InnerText = "status verifica : " + str1 + "   |   coeff. sic. minimo :  " + Math.Round(csic_min, 2).ToString();
                if (w_esiste == 1.0)
                {
                    // These fixed column indices assume that the weld group starts at column 8 and
                    // the My group at column 10.
                    nodeCella = nodeTabella.ChildNodes[3].ChildNodes[8];
                    ((XmlElement)nodeCella).SetAttribute("merge", "2|1");
                    ((XmlElement)nodeCella).SetAttribute("style", "bold");
                }
                if (opt_My == 1)
                {
                    nodeCella = nodeTabella.ChildNodes[3].ChildNodes[10];
                    ((XmlElement)nodeCella).SetAttribute("merge", "2|1");
                    ((XmlElement)nodeCella).SetAttribute("style", "bold");
                    nodeCella = nodeTabella.ChildNodes[3].ChildNodes[8];
                    ((XmlElement)nodeCella).SetAttribute("merge", "2|1");
                    ((XmlElement)nodeCella).SetAttribute("style", "bold");
                }
                // The unit row and its inner cells get size 9; the first and last cells keep the
                // default.
                nodeCella = nodeTabella.ChildNodes[3];
                ((XmlElement)nodeCella).SetAttribute("size", "9");
                for (int index1 = 1; index1 < arrDati_tabella.GetLength(1) - 1; ++index1)
                    ((XmlElement)nodeTabella.ChildNodes[3].ChildNodes[index1]).SetAttribute("size", "9");
                status = "VERIFICA";
                str1 = "";
                // The global result also fails when the fastener or plate hole distances fail,
                // even if all safety factors are at least 1.
                bool flag_verifica = true;
                if (csic_min < 1.0)
                    flag_verifica = false;
                if (connettore.dist_status < 1)
                    flag_verifica = false;
                if (piastra_1 != null && piastra_1.esiste == 1 && piastra_1.dist_status == 0)
                    flag_verifica = false;
                status = "VERIFICA";
                if (!flag_verifica)
                    status = "NON VERIFICA";
                str1 = "  - coeff. sic. min = " + Math.Round(csic_min, 2).ToString();
                if (connettore.dist_status < 1)
                    str1 += "\n ---  Non verif. distanza minime connettore";
                if (piastra_1 != null && piastra_1.esiste == 1 && piastra_1.dist_status == 0)
                    str1 += "\n ---  Non verif. distanza minime fori piastre";
                if (perno != null && perno.esiste == 1 && perno.csic_min[0] < 1.0)
                    str1 = str1 + "\n ---  Non verif. perno (c.sic min = " + Math.Round(perno.csic_min[0], 2).ToString() + ")";
                str1 += "\n-----------------------------------------\n";
                // The global message is updated only if it already exists in xVerifiche.
                XmlNode xTabDett = unione.xVerifiche.SelectSingleNode("messaggio[@categoria='verifica_globale_unione']");
                if (xTabDett != null)
                {
                    xTabDett.InnerText = str1;
                    if (!flag_verifica)
                        ((XmlElement)xTabDett).SetAttribute("marked", "1");
                    ((XmlElement)xTabDett).SetAttribute("report", str1);
                    ((XmlElement)xTabDett).SetAttribute("titolo", "VERIFICA GLOBALE UNIONE : " + status);
                }
                if (piastra_1 != null && piastra_1.esiste == 1)
                {
                    List<string[]> lista_strings_report_piastre = new List<string[]>();
                    str1 = "Momento aggiuntivo di verifica della piastra = Vsd,y * eccF ; dove eccF = distanza centro di taglio dalla sezione di estremità della piastra = " + Math.Round(eccF, 0).ToString() + " mm\n";
                    lista_strings_report_piastre.Add(new string[2] { "Mecc", str1 });
                    px = piastra_1.Nrd_lorda(0) / 1000.0;
                    py = piastra_1.Nrd_netta(0) / 1000.0;
                    str1 = "coeff. di sicurezza a sforzo assiale = Nrd / Nsd , \n dove Nrd = " + Math.Round(Math.Min(px, py), 2).ToString() + " kN = minimo (Nrd,sez,lorda ; Nrd.pl,sez.netta)\n";
                    str1 = str1 + "   Nrd,sez,lorda = " + Math.Round(px, 2).ToString() + " kN (per singola piastra)\n";
                    str1 = str1 + "   Nrd,sez,netta = " + Math.Round(py, 2).ToString() + " kN (per singola piastra)\n";
                    lista_strings_report_piastre.Add(new string[2] { "c.sic N", str1 });
                    px = piastra_1.Vrx / 1000.0;
                    py = piastra_1.Vrx_L / 1000.0;
                    str1 = "coeff. di sicurezza a taglio = Vrd / Vsd , \n dove Vrd = " + Math.Round(Math.Min(px, py), 2).ToString() + " kN = minimo (Vrd,sez,lorda ; Vrd.pl,sez.netta)\n";
                    str1 = str1 + "   Vrd,sez,lorda = " + Math.Round(px, 2).ToString() + " kN (per singola piastra)\n";
                    str1 = str1 + "   Vrd,sez,netta = " + Math.Round(py, 2).ToString() + " kN (per singola piastra)\n";
                    lista_strings_report_piastre.Add(new string[2] { "c.sic V", str1 });
                    str1 = "coeff. di sicurezza tensione ideale* = fy,d  / sigma,id, \n dove fy,d = " + Math.Round(piastra_1.acciaio.fy / piastra_1.acciaio.gammaM0, 2).ToString() + " N/mm2 = fy / gM0 = " + piastra_1.acciaio.fy.ToString() + " / " + piastra_1.acciaio.gammaM0.ToString() + "\n";
                    str1 += "(*) calcolata tenedo conto delle sollecitazioni N, Vysd, Mxsd, Mecc";
                    lista_strings_report_piastre.Add(new string[2] { "c.sic V", str1 });
                    str1 = "si riportano di seguito le verifiche aggiuntive effettuate per la piastra in acciaio:\n";
                    // The plate table and its legend texts are written by stampa_xml_tabella_gen,
                    // titled with the lowest plate factor.
                    stampa_xml_tabella_gen(ref unione, 2, unione.stampa_num_max_verifiche, 9, "tabella_verifica_piastre", str1, "", "Tabella verifica piastra/e : c.sic. min = " + Math.Round(csic_min_piastre, 2).ToString(), ref unione.xStampaExtra, lista_righe_piastre, lista_strings_report_piastre, true);
                }
                // A zero shear strength forces the stored safety factor to 0.
                if (connettore.FvRk == 0.0)
                    csic_min = 0.0;
                // status_verifica_str is 1 for a pass and 0 for a fail, and follows the safety
                // factor alone, without the distance checks.
                unione.status_verifica_csic = csic_min;
                unione.status_verifica_str = 1;
                if (unione.status_verifica_csic < 1.0)
                    unione.status_verifica_str = 0;
                if (flag_cerniera)
                {
                    str1 = div_report + "\n Attenzione! connessione con vincolo cerniera e presenza di sollecitazione Mx<>0 (verranno ignorate nella verifica) " + div_report;
                    unione.xml_add_msg_marked(str1, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                }
                foreach (string msg in lista_messaggi)
                    unione.xml_add_msg_marked(msg, curr_fn, curr_fn_titolo, curr_sub_fn, true);
                if (piastra_1 != null)
                {
                    curr_fn = "Verifica_resistenze_piastre";
                    curr_fn_titolo = "Verifica resistenza piastra:";
                    status = "VERIFICA";
                    curr_sub_fn = "verifica";
                    str1 = "piastra:\n Vrx: " + Math.Round(piastra_1.Vrx / 1000.0, 0).ToString() + " ";
                    str1 = str1 + " | Vry: " + Math.Round(piastra_1.Vry / 1000.0, 0).ToString() + " ";
                    str1 = str1 + " | Vr,rif: " + Math.Round(piastra_1.Vrrif / 1000.0, 0).ToString() + " [kN]";
                    unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                }
                curr_fn = "Dati_connettore";
                curr_fn_titolo = "dati connettore \n";
                status = "";
                curr_sub_fn = "input";
                // The diameter symbol in the designation is replaced by "d" for the report.
                unione.xml_add_msg("designazione = " + connettore.designazione.Replace(Progetto.settings.dxf_symbol_fi, "d"), curr_fn, curr_fn_titolo, curr_sub_fn);
                unione.xml_add_msg("numero bulloni : " + connettore.numero_elementi.ToString(), curr_fn, curr_fn_titolo, curr_sub_fn);
                unione.xml_add_msg("nef : " + nef.ToString() + "   :   numero bulloni efficaci", curr_fn, curr_fn_titolo, curr_sub_fn);
                unione.xml_add_msg("Myk [kNm] : " + connettore.Myk.ToString() + "   :   momento plastico caratteristico del connettore", curr_fn, curr_fn_titolo, curr_sub_fn);
                unione.xml_add_msg("kser : " + kser.ToString() + "   :   modulo di scorrimento del singolo connettore", curr_fn, curr_fn_titolo, curr_sub_fn);
                curr_fn = "verifica_Johansen";
                curr_fn_titolo = "Sintesi dati calcolo unione secondo Johansen \n";
                status = "VERIFICA";
                curr_sub_fn = "controlli";
                str1 = "\n " + div_report + " \n ";
                unione.xml_add_msg(str1, curr_fn, "", curr_sub_fn);
                // Each grandchild of the Johansen node that carries a report attribute adds one
                // message to the summary.
                foreach (XmlNode nodeGruppo in nodeJohansen.ChildNodes)
                {
                    if (nodeGruppo.HasChildNodes)
                    {
                        foreach (XmlNode nodeVerifica in nodeGruppo.ChildNodes)
                        {
                            str1 = "";
                            if (nodeVerifica.Attributes.GetNamedItem("report") != null)
                                str1 = nodeVerifica.Attributes.GetNamedItem("report").Value;
                            if (str1 != "")
                                unione.xml_add_msg(str1, curr_fn, curr_fn_titolo, curr_sub_fn);
                        }
                    }
                }
            }

            // This message is written even without the automatic checks, in which case Fmax_perno
            // is still 0.
            unione.xml_add_msg("Fmax perno = " + Math.Round(Fmax_perno, 2).ToString() + " kN - Taglio risultante massimo per dimensionamento perno", "Taglio perno", "", "controlli");
            // The pin print table is added only when a pin exists and took a positive force.
            if (perno != null && perno.esiste == 1 && perno.Fsd > 0.0)
                perno.xml_StampaVerifica(unione.xStampaExtra, StampaSetting_Gen.tabella_borders, "l");
            // Reaching the end means the layout was built; pass or fail is stored on unione, not
            // in this return value.
            return true;
        }

    }
}
