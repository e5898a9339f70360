/*
 * Applies one edited property value to a connector object and then adjusts the fields that depend
 * on it. The string key picks the target field. The value is converted with the clFunctionsGen
 * helpers and stored. Some keys cascade into other fields: the type resets the class and the
 * washer presence, the diameter recomputes the washer dimensions, and the hole clearance toggles
 * the calibrated-bolt flag. The form fields Glob_mode and BulloneDimAuto are read to decide on
 * warnings and on automatic bolt length. A failure is reported in a message box, and any fields
 * already written stay changed.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;


using System.Xml.Schema;


namespace ixraVel
{
    public partial class frmMain : Form
    {
//METODO PER L'AGGIORNAMENTO DEI PARAMETRI IN FUNZIONE DEI CAMPI MODIFICATI
        private void PG1_change_connettore_ref_old(ref clConnettore connettore, string voce,  object Value)
        {
            // A null connector has nothing to update, so the method leaves before any conversion.
            if (connettore == null)
                return;

                // Holds the converted number in the cases that must inspect it before or after
                // storing it (d, Lsec, foratura.gioco).
                double x=0;
            // Catches failures from ToString on a null Value, from conversion and from table
            // indexing, and shows them in one message box. Assignments made before the throw are
            // not undone.
            try
            {
                // The key names the field being edited. An unknown key reaches the default case
                // and changes nothing.
                switch (voce)
                {
                    case "classe":
                        connettore.classe = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        break;
                    case "tipo":
                        // Changing the type resets the class to 0 and sets washer presence by
                        // type. Types 1, 2 and 3 get no washer and type 0 gets one. Other types
                        // keep the current setting.
                        connettore.tipo = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        connettore.classe = 0;
                        if (connettore.tipo == 1 || connettore.tipo == 3) connettore.rondella.esiste = 0; 
                        if (connettore.tipo == 0) connettore.rondella.esiste = 1;
                        if (connettore.tipo == 2)
                        {
                            // Type 2 caps the diameter at 6. For example, d = 8 becomes 6, and d =
                            // 5 stays 5.
                            connettore.d = Math.Min(connettore.d, 6);
                            connettore.rondella.esiste = 0; 
                        }
                        
                        // A negative length, such as the -1 written in the Lsec case for automatic
                        // bolts, is replaced with 80 for types 1 and 2.
                        if ((connettore.tipo == 1 || connettore.tipo == 2) && connettore.Lsec < 0) connettore.Lsec = 80;
                        break;
                    case "effetto_tirante":
                        connettore.effetto_tirante = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        break;
                    case "bullone_calibrato":
                        connettore.bullone_calibrato = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        // A calibrated bolt has no hole clearance. The foratura.gioco case applies
                        // the reverse rule for type 0.
                        if (connettore.bullone_calibrato == 1) connettore.foratura.gioco = 0;
                        break;
                    case "d":
                        x = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        // For types 0 and 6 the value is an index into a diameter table, not a
                        // diameter, so the x converted above is overwritten. An index outside the
                        // table throws and is reported by the outer catch.
                        if (connettore.tipo == 0 || connettore.tipo ==6)
                        {
                            if (connettore.tipo == 0)
                            {
                                // For example, the value "2" selects diametri_bulloni[2] as the
                                // diameter.
                                x = connettore.diametri_bulloni[clFunctionsGen.func_converti_string_to_int(Value.ToString())];
                                connettore.d = x;
                                // In "nodi" mode a diameter above 16 only raises a warning. The
                                // chosen diameter is kept.
                                if (Glob_mode == "nodi" && x > 16)
                                {
                                    string msg = "Attenzione! Per le strutture progettate come dissipative le connessioni soggette ad azioni sismiche non possono ";
                                    msg += " essere realizzate con perni e bulloni di diametro d superiore a 16 mm ";
                                    msg += " (pto 7.7.7..1. D.M. 14/01/2008)";
                                    
                                    System.Windows.Forms.MessageBox.Show(msg,"D.M. 14/01/2008", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }

                            }
                            if (connettore.tipo == 6)
                            {
                                x = connettore.diametri_Anker[clFunctionsGen.func_converti_string_to_int(Value.ToString())];
                                connettore.d = x;
                            }
                        }
                        else
                        {
                            // Other types take the value as the diameter itself. x still holds
                            // that same number from the conversion above, so the check below tests
                            // the stored diameter.
                            connettore.d = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                            if (Glob_mode == "nodi" && x > 16)
                            {
                                string msg = "Attenzione! Nelle connessioni soggette ad azioni sismiche perni e bulloni di diametro d superiore a 16 mm ";
                                msg += " non devono essere utilizzati nei collegamenti legno-legno e legno-acciaio progettare secondo le NTC 2008 (D.M. 14/01/2008)";

                                // The message is rebuilt from here, so the dialog shows this text
                                // with the note about dissipative structures (q > 1.5).
                                msg = "Attenzione! Per le strutture progettate come dissipative le connessioni soggette ad azioni sismiche non possono ";
                                msg += " essere realizzate con perni e bulloni di diametro d superiore a 16 mm ";
                                msg += " (pto 7.7.7..1. D.M. 14/01/2008)\n\n\n";
                                msg += "Se le sollecitazioni di progetto derivano da un calcolo sismico con struttura dissipativa (q > 1,5) ";
                                msg += "il diametro del connettore andrebbe posto <= 16 mm in accordo con quanto previsto dalle Norme";

                                System.Windows.Forms.MessageBox.Show(msg, "D.M. 14/01/2008", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            }
                        }
                        // Washer dimensions are recomputed for every diameter change. For d = 12
                        // this gives an outer diameter of 36 and an inner diameter of 12.5.
                        connettore.rondella.dext = 3 * connettore.d;
                        connettore.rondella.dint = connettore.d + 0.5;
                        // With auto at 1 or more, the outer diameter scales with auto and the
                        // thickness is derived from d. For d = 12 and auto = 2, the outer diameter
                        // is 24 and H = ceil(3.6) = 4.
                        if (connettore.rondella.auto >= 1)
                        {
                            connettore.rondella.dext = connettore.rondella.auto * connettore.d;
                            connettore.rondella.H = Math.Ceiling( 0.3 * connettore.d);

                        }
                        break;
                    case "Lsec":
                        // For type 6 the value is an index into the length list returned by
                        // chiodo_Anker_lunghezze(0).
                        if (connettore.tipo == 6)
                        {
                            double[] L = connettore.chiodo_Anker_lunghezze(0);
                           x = L [clFunctionsGen.func_converti_string_to_int(Value.ToString())];
                            connettore.Lsec = x;
                        }
                        else
                        {

                            connettore.Lsec = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                            // For a bolt type with automatic sizing enabled, the entered length is
                            // discarded and -1 is stored in its place.
                            if (connettore.tipi[connettore.tipo] == "bullone" && BulloneDimAuto) connettore.Lsec = -1;
                        }
                        break;
                    case "dist_a1":
                        connettore.dist_a1 = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        break;
                    case "dist_a2":
                        connettore.dist_a2 = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        break;
                    case "dist_min_a3_opt":
                        connettore.dist_min_a3_opt = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        break;
                    case "dist_min_a4_opt":
                        connettore.dist_min_a4_opt = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        break;
                    case "dist_opt_ver":
                        try
                        {
                            int opt;
                            opt = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                            // Confirmation is asked only when switching from full checking (0) to
                            // a nonzero option. Option 1 adds the a1/a2 wording to the message.
                            if (connettore.dist_opt_ver == 0 && opt > 0)
                            {
                                string mes = "Attenzione! Con questa opzione non verrà effettuata nessuna verifica sulle distanze minime ";
                                if (opt == 1) { mes += " a1 e a2 (dist. connettorei e distanze file) "; }
                                mes += "dei connettori.\n\n";
                                mes += "Se sicuro di voler adottare questa opzione?";
                                DialogResult r;
                                r = MessageBox.Show(mes, "warning verifiche distanze minime", MessageBoxButtons.YesNoCancel);
                                // Any answer other than Yes returns from the whole method, so the
                                // option keeps its old value.
                                if (r != DialogResult.Yes) return;
                            }
                            connettore.dist_opt_ver = opt;
                        }
                        catch (Exception ex)
                        {
                            // This inner catch reports the failure here, so the outer catch is not
                            // reached for this key.
                            MessageBox.Show("Impossibile aggiornare l'opzione di verifiche distanze minime connettori \n\n" + ex.Message);
                        }
                        break;
                    case "vite_caricata_assialmente":
                        try
                        {
                            int opt;
                            opt = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                            connettore.vite_caricata_assialmente  = opt;
                        }
                        catch (Exception ex)
                        {
                            // A conversion failure is reported with the same message text as the
                            // distance-check option.
                            MessageBox.Show("Impossibile aggiornare l'opzione di verifiche distanze minime connettori \n\n" + ex.Message);
                        }
                        break;
                    case "dist_a3":
                        connettore.dist_a3 = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        break;
                    case "dist_a4":
                        connettore.dist_a4 = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        break;
                    case "rondella.esiste":
                        connettore.rondella.esiste = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        break;
                    case "rondella.dext":
                        connettore.rondella.dext = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        break;
                    case "rondella.dint":
                        connettore.rondella.dint = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        break;
                    case "rondella.H":
                        connettore.rondella.H = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        break;
                    case "rondella.gioco":
                        connettore.rondella.gioco = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        break;
                    case "rondella.auto":
                        connettore.rondella.auto = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        // Only multipliers above 1 are kept. A value of 1 or below sets auto to 0,
                        // so later diameter changes use the default 3·d outer diameter.
                        if (connettore.rondella.auto > 1)
                        {
                            connettore.rondella.dext = connettore.rondella.auto * connettore.d ;
                            // If d plus the clearance would reach the outer diameter, the
                            // clearance is dropped. For example, with d = 10, auto = 2 and
                            // clearance 1, the outer diameter is 20 and the inner diameter is 11.
                            if (connettore.d + connettore.rondella.gioco >= connettore.rondella.dext) connettore.rondella.gioco = 0;
                            connettore.rondella.dint = connettore.d + connettore.rondella.gioco;
                        }
                        else
                            connettore.rondella.auto = 0;
                       break;
                    case "foratura.gioco":
                            x = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                            // A negative entry is read as a multiple of the diameter. With x =
                            // -0.1 and d = 20 the clearance becomes 2. A positive entry is taken
                            // as an absolute clearance.
                            if (x < 0) connettore.foratura.gioco = - connettore.d * x;
                            if (x > 0) connettore.foratura.gioco = x;
                            if (x == 0) connettore.foratura.gioco = 0;
                            // For type 0 bolts, zero clearance marks the bolt as calibrated and
                            // any nonzero clearance clears the mark. This keeps both fields
                            // consistent with the bullone_calibrato case.
                            if (connettore.tipo == 0 && x == 0) connettore.bullone_calibrato = 1;
                            if (connettore.tipo == 0 && x != 0) connettore.bullone_calibrato = 0;
                        break;
                    case "foratura.numero_file_long":
                        connettore.foratura.numero_file_long = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        break;
                    case "foratura.numero_file_trasv":
                        connettore.foratura.numero_file_trasv = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        break;
                    case "foratura.sfalsamento_file":
                        connettore.foratura.sfalsamento_file = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        break;
                    case "foratura.file_uguali":
                        connettore.foratura.file_uguali = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        break;
                    case "foratura.passo_long":
                        connettore.foratura.passo_long = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        break;
                    case "foratura.passo_trasv":
                        connettore.foratura.passo_trasv = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        break;
                    case "foratura.dist_lato_long":
                        connettore.foratura.dist_lato_long = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        break;
                    case "foratura.dist_lato_trasv":
                        connettore.foratura.dist_lato_trasv = clFunctionsGen.func_converti_string_to_db(Value.ToString());
                        break;
                    case "foratura.foratura_circolare_opt":
                        try
                        {
                            // A failed conversion is ignored here and the previous value stays.
                            connettore.foratura.foratura_circolare_opt = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        }
                        catch (Exception )
                        {
                        }
                        break;
                    case "disegna_3D":
                        connettore.disegna_3D = clFunctionsGen.func_converti_string_to_int(Value.ToString());
                        break;
                    // Keys not listed above leave the connector unchanged.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Reports the failure of any case without its own catch.
                MessageBox.Show("Impossibile aggiornare i dati del connettore.\n" + ex.Message);
            }
        }
    }
        
    
    
}
