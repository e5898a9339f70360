/*
 * Loads data from one XML element into the current clParete_PlatformFrame object, overwriting
 * fields attribute by attribute and rebuilding child collections from nested elements. The single
 * method walks the element in a fixed order: scalar attributes, nested beams and connectors (each
 * read by its own xml_read), loads, Sollecitazioni lists, floors, parameters and openings, then
 * log-house, XLam and extra XML data. Recoverable problems are collected as text messages in the
 * returned list, so loading carries on past a bad value; a few sections report through a modal
 * MessageBox instead, and some ignore failures. Later blocks read fields set by earlier ones
 * (numero, tipo, tag, trave.h, connettore_scorrimento.d), so the order of the blocks matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;



namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        /// <summary>
        /// Fills this existing instance from xN and returns the collected error messages. The
        /// object is not reset first, so any field whose attribute or child element is absent keeps
        /// the value it had before the call; a caller that needs a clean load must start from a
        /// fresh object. The returned list is never null. An empty list only means that no message
        /// was collected, since MessageBox dialogs raised inside the method may still have
        /// appeared.
        /// </summary>
        public List<String> xml_read(XmlNode xN)
        {
            // Scratch string shared by the Parametri loop, for each node's tag, and by the two
            // V_sism_parallelo blocks, for the raw attribute text.
            string str;
             
            // Messages are appended in the order the problems are met, and this list is the
            // method's only return value.
            List<string> list_errors = new List<string>();
            // Counter used only in the messages of the per-attribute catch blocks. Because it is
            // post-incremented, the first conversion failure is labelled 0, the next 1, and so on.
            // Missing-element and wrong-length messages do not advance it, so a label is not a
            // list position. For example, a bad numero gives entry 0 labelled 0, a missing
            // trave_solaio gives entry 1 with no label, and a bad b then gives entry 2 labelled 1.
            int i_errori = 0;
                       
            // Every scalar attribute follows this pattern. When present, it is converted and
            // assigned; when absent, the field is left untouched and nothing is reported. An
            // exception from the conversion is caught for that attribute alone, so one malformed
            // value adds a numbered message and reading continues with the next attribute. numero
            // is read first because many later messages append numero.ToString() to identify the
            // object.
            if (xN.Attributes.GetNamedItem("numero") != null) {try {  this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("num_archivio_std") != null) {try {  this.num_archivio_std = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("num_archivio_std").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }

            if (xN.Attributes.GetNamedItem("descrizione") != null) { try { this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value; } catch (Exception err) {  list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } };
            if (xN.Attributes.GetNamedItem("_nome") != null) { try { this._nome = xN.Attributes.GetNamedItem("_nome").Value; } catch (Exception err) {  list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } };
            if (xN.Attributes.GetNamedItem("nome") != null) { try { this.nome = xN.Attributes.GetNamedItem("nome").Value; } catch (Exception err) {  list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } };
            // Unlike its neighbours, a failure while reading extradata is swallowed without adding
            // any message.
            if (xN.Attributes.GetNamedItem("extradata") != null) { try { this.extradata = xN.Attributes.GetNamedItem("extradata").Value; } catch (Exception err) { }; }
            if (xN.Attributes.GetNamedItem("piano") != null) {try {  this.piano = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("piano").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            // tipo is read here, well before the L_max_parete_new block, which checks it to decide
            // whether L_max_parete is zeroed.
            if (xN.Attributes.GetNamedItem("tipo") != null) {try {  this.tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("piano_sismico") != null) {try {  this.piano_sismico = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("piano_sismico").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("piano_inferiore") != null) {try {  this.piano_inferiore = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("piano_inferiore").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("allineamento") != null) {try {  this.allineamento = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("allineamento").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            // tag has to be set before the PARAMETRI block near the end, which creates an element
            // only when tag equals "std".
            if (xN.Attributes.GetNamedItem("tag") != null) {try {  this.tag = xN.Attributes.GetNamedItem("tag").Value; } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("posizione_H") != null) {try {  this.posizione_H = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("posizione_H").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }

            // Required child element. When it is missing, a message is added and trave_solaio
            // keeps its previous contents; when present, reading is handed to the child's own
            // xml_read, whose result is not inspected here. The same required-element pattern
            // recurs for filo_in, filo_fin, montante, trave, cordolo_solaio, chiodo, the three
            // connectors, tirafondo, piastra_tiedown, Blocco_HoldDown and legno_pannello.
            XmlNode xN1 = xN.SelectSingleNode("trave_solaio");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else { this.trave_solaio.xml_read(xN1); }

            // trave_banchina is optional: when the element is absent, no message is added and the
            // existing object is left as it is.
            xN1 = xN.SelectSingleNode("trave_banchina");
            if (xN1 != null)
            {
                trave_banchina.xml_read(xN1);
                // After reading, a width of exactly 3000 is replaced by the height just read; for
                // example, b = 3000 and h = 120 leave b = 120. Any other width is kept, and the
                // check runs only when the element was present.
                if (trave_banchina.b == 3000) trave_banchina.b = trave_banchina.h;
            }
            xN1 = xN.SelectSingleNode("travi_banchina_extra");
            // The extra beam list is emptied before its element is examined, so a file without
            // travi_banchina_extra yields an empty list rather than the beams held before the
            // call.
            travi_banchina_extra.Clear();
            if (xN1 != null)
            {
                foreach (XmlNode xNtb in xN1.SelectNodes("trave"))
                {
                    try
                    {
                        // Each trave child builds a fresh clTrave from the attributes num, b, h,
                        // esiste, classeL and sf; absent attributes keep the constructor's values.
                        // Add is the last statement in the try, so a beam that throws anywhere in
                        // its parsing is not added: a MessageBox is shown for it and the loop
                        // moves on to the next trave.
                        clTrave rsx = new clTrave();
                        if (xNtb.Attributes.GetNamedItem("num") != null) rsx.numero = clFunctionsGen.func_converti_string_to_int(xNtb.Attributes.GetNamedItem("num").Value);
                        if (xNtb.Attributes.GetNamedItem("b") != null) rsx.b = clFunctionsGen.func_converti_string_to_db(xNtb.Attributes.GetNamedItem("b").Value);
                        if (xNtb.Attributes.GetNamedItem("h") != null) rsx.h = clFunctionsGen.func_converti_string_to_db(xNtb.Attributes.GetNamedItem("h").Value);
                        if (xNtb.Attributes.GetNamedItem("esiste") != null) rsx.esiste = clFunctionsGen.func_converti_string_to_int(xNtb.Attributes.GetNamedItem("esiste").Value);
                        if (xNtb.Attributes.GetNamedItem("classeL") != null) rsx.legno.classe = xNtb.Attributes.GetNamedItem("classeL").Value;
                        if (xNtb.Attributes.GetNamedItem("sf") != null) { rsx.scostamenti_fili = clFunctionsGen.Array_db_from_str(xNtb.Attributes.GetNamedItem("sf").Value, new char[] { '|' }, true); }
                        // This length check runs whether or not sf was present. Any array that
                        // does not hold exactly four values, including one parsed from a malformed
                        // sf, is replaced by four zeros without adding a message.
                        if ((rsx.scostamenti_fili.Length) != 4) { rsx.scostamenti_fili = new double[4]; }
                        this.travi_banchina_extra.Add(rsx);
                    }
                    catch (Exception errxml)
                    {
                        MessageBox.Show("Errore in fase di lettura delle travi di banchina extra:\n\n" + errxml.Message);
                    }
                }
            }

            // The object's own b and h are read after the beam elements; the trave_banchina
            // adjustment above works on the beam's b and h, not on these.
            if (xN.Attributes.GetNamedItem("b") != null) {try {  this.b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("b").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("h") != null) {try {  this.h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("dh_inf_extra") != null) { try { this.dh_inf_extra = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dh_inf_extra").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }

            if (xN.Attributes.GetNamedItem("colmo_x") != null) { try { this.colmo_x = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("colmo_x").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("colmo_h") != null) { try { this.colmo_h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("colmo_h").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("colmo_timpano") != null) { try { this.colmo_timpano = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("colmo_timpano").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }

            // Pin must parse to exactly three values. Any other count is replaced by three zeros
            // and reported with the "err Pin" suffix, while an absent attribute gets the plain
            // message. These array reads are not wrapped in try, so an exception raised while
            // parsing propagates to the caller. Pfin, scostamenti_fili, scostamenti_z_sup and
            // Trasla_2D follow the same scheme, with expected lengths of 3, 4, 2 and 3.
            if (xN.Attributes.GetNamedItem("Pin") != null) { this.Pin = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Pin").Value, new char[] { '|' }, false); if ((Pin.Length) != 3) { Pin = new double[3]; list_errors.Add("Impossibile leggere i dati della parete " + numero.ToString() + " err Pin"); } }
            else { list_errors.Add("Impossibile leggere i dati della parete " + numero.ToString()); }
            if (xN.Attributes.GetNamedItem("Pfin") != null) { this.Pfin = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Pfin").Value, new char[] { '|' }, false); if ((Pfin.Length) != 3) { Pfin = new double[3]; list_errors.Add("Impossibile leggere i dati della parete " + numero.ToString() + " err PPfinin"); } }
            else { list_errors.Add("Impossibile leggere i dati della parete " + numero.ToString()); }

            xN1 = xN.SelectSingleNode("filo_in");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else { this.filo_in.xml_read(xN1); }

            xN1 = xN.SelectSingleNode("filo_fin");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else { this.filo_fin.xml_read(xN1); }
            if (xN.Attributes.GetNamedItem("scostamenti_fili") != null) { this.scostamenti_fili = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("scostamenti_fili").Value, new char[] { '|' }, false); if ((scostamenti_fili.Length) != 4) { scostamenti_fili = new double[4]; list_errors.Add("Impossibile leggere i dati della parete " + numero.ToString() + " err scostamenti_filiin"); } }
            else { list_errors.Add("Impossibile leggere i dati della parete " + numero.ToString()); }
            if (xN.Attributes.GetNamedItem("scostamenti_z_sup") != null) { this.scostamenti_z_sup = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("scostamenti_z_sup").Value, new char[] { '|' }, false); if ((scostamenti_z_sup.Length) != 2) { scostamenti_z_sup = new double[2]; list_errors.Add("Impossibile leggere i dati della parete " + numero.ToString() + " err scostamenti_z_sup"); } }
            else { list_errors.Add("Impossibile leggere i dati della parete " + numero.ToString()); }
            // scostamenti_z_inf has no else branch. An absent attribute keeps the previous array
            // and adds no message, while a wrong length is still replaced by two zeros and
            // reported.
            if (xN.Attributes.GetNamedItem("scostamenti_z_inf") != null) { this.scostamenti_z_inf = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("scostamenti_z_inf").Value, new char[] { '|' }, false); if ((scostamenti_z_inf.Length) != 2) { scostamenti_z_inf = new double[2]; list_errors.Add("Impossibile leggere i dati della parete " + numero.ToString() + " err scostamenti_z_inf"); } }
            if (xN.Attributes.GetNamedItem("Trasla_2D") != null) { this.Trasla_2D = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Trasla_2D").Value, new char[] { '|' }, false); if ((Trasla_2D.Length) != 3) { Trasla_2D = new double[3]; list_errors.Add("Impossibile leggere i dati della parete " + numero.ToString() + " err Trasla_2D"); } }
            else { list_errors.Add("Impossibile leggere i dati della parete " + numero.ToString()); }

            if (xN.Attributes.GetNamedItem("verso") != null) { try { this.verso = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("verso").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            // cTsMs is optional in the same way: when absent, it stays unchanged and unreported; a
            // count other than 2 becomes two zeros with an "err cTsMs" message.
            if (xN.Attributes.GetNamedItem("cTsMs") != null) { cTsMs = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("cTsMs").Value, new char[] { '|' }, false); if ((cTsMs.Length) != 2) { cTsMs = new double[2]; list_errors.Add("Impossibile leggere i dati della parete " + numero.ToString() + " err cTsMs"); } }

            xN1 = xN.SelectSingleNode("montante");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else { this.montante.xml_read(xN1); }

            if (xN.Attributes.GetNamedItem("montante_unico_b") != null) {try {  this.montante_unico_b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("montante_unico_b").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            // From here on, several attribute names differ from the field they fill (tr0h into
            // trave_0_h, tr0he into trave_0_h_elev, monlatb into montante_lat_b, traintb into
            // trave_intermedia_b, and the montsp_ group). Renaming a field therefore does not
            // change the attribute looked up in the file.
            if (xN.Attributes.GetNamedItem("tr0h") != null) {try {  this.trave_0_h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tr0h").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("tr0he") != null) {try {  this.trave_0_h_elev = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tr0he").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("monlatb") != null) {try {  this.montante_lat_b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("monlatb").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("traintb") != null) {try {  this.trave_intermedia_b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("traintb").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("montsp_b") != null) {try {  this.montante_spigolo_b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("montsp_b").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("montsp_bt") != null) {try {  this.montante_spigolo_b_travi = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("montsp_bt").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("montsp_se") != null) {try {  this.montante_spigolo_startend = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("montsp_se").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("montsp_e") != null) {try {  this.montante_spigolo_esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("montsp_e").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }

            xN1 = xN.SelectSingleNode("trave");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else { this.trave.xml_read(xN1); }

            xN1 = xN.SelectSingleNode("cordolo_solaio");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else { this.cordolo_solaio.xml_read(xN1); }

            // When sovraccarichi is missing, a message is added and carichi is not cleared, so the
            // loads from before the call remain. When it is present, the list is rebuilt in three
            // stages: collect the loads, drop entries marked for removal, then renumber.
            xN1 = xN.SelectSingleNode("sovraccarichi");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else
            {
                this.carichi.Clear();
                foreach (XmlNode xN2 in xN1.SelectNodes("sovraccarico"))
                {
                    // A load is appended directly only if its numero is not 1 and its tag is not
                    // "sovr_parete". A load with numero 1 and any other tag is read and then
                    // discarded.
                    clSovraccarico sov = new clSovraccarico();
                    sov.xml_read(xN2);
                    if (sov.numero != 1 && sov.tag != "sovr_parete") carichi.Add(sov);
                    if (sov.tag == "sovr_parete")
                    {
                        // Loads tagged "sovr_parete" are looked up among those already collected,
                        // through func_find_sovraccarico with their numero. If an entry is
                        // returned, it is re-read from the same node, so this node's values land
                        // on it; otherwise the new load is appended. Because carichi was cleared
                        // above, only loads collected earlier in this loop can match.
                        clSovraccarico sov1 = clFunctionsGen.func_find_sovraccarico(String.Empty, sov.numero, ref carichi);
                        if (sov1 != null) sov1.xml_read(xN2); else this.carichi.Add(sov);
                    }
                }
                // The clean-up and renumbering run only when more than one load was collected;
                // with zero or one entry, the numbers stay as read.
                if (carichi.Count > 1)
                {
                    //cancello ultimo sovraccarico (sempre creato di default)
                    for (int i = carichi.Count - 1; i > 0; i--)
                    {
                        // The loop runs backwards so that RemoveAt never shifts an index still to
                        // be visited. It stops at i > 0, so the first load is never removed or
                        // renumbered here. An entry is removed only when its descrizione contains
                        // "parete" and its tag is "sovr_parete".
                        clSovraccarico sov = carichi[i];
                        if (sov.descrizione.Contains("parete") && sov.tag == "sovr_parete")
                        {
                            carichi.RemoveAt(i);
                        }
                        else
                        {
                            // Surviving entries with numero 0 get a number from
                            // get_numero_sovraccarico_new. That call sees the list as it stands at
                            // that moment, with the later indices already processed.
                            if (sov.numero == 0) sov.numero = this.get_numero_sovraccarico_new();
                        }
                    }
                    // The final renumbering overwrites every numero with its position plus one,
                    // including values assigned just above. For example, three surviving loads
                    // numbered 4, 0 and 7 end up as 1, 2 and 3, in list order.
                    for (int i = 0; i < carichi.Count; i++) carichi[i].numero = i + 1;
                }
            }
            xN1 = xN.SelectSingleNode("Sollecitazioni");
            // Each of the six Sollecitazioni lists is cleared unconditionally and refilled from
            // its sollecitazione children in document order. An absent element leaves the list
            // empty and adds no message.
            Sollecitazioni.Clear();
            if (xN1 != null)
            {
                foreach (XmlNode xN2 in xN1.SelectNodes("sollecitazione"))
                {
                    clSollecitazione sov = new clSollecitazione();
                    sov.xml_read(xN2);
                    Sollecitazioni.Add(sov);
                }
            }
            xN1 = xN.SelectSingleNode("Sollecitazioni_combinate");
            Sollecitazioni_combinate.Clear();
            if (xN1 != null)
            {
                foreach (XmlNode xN2 in xN1.SelectNodes("sollecitazione"))
                {
                    clSollecitazione sov = new clSollecitazione();
                    sov.xml_read(xN2);
                    Sollecitazioni_combinate.Add(sov);
                }
            }
            xN1 = xN.SelectSingleNode("Sollecitazioni_combinate_espl");
            Sollecitazioni_combinate_espl.Clear();
            if (xN1 != null)
            {
                foreach (XmlNode xN2 in xN1.SelectNodes("sollecitazione"))
                {
                    clSollecitazione sov = new clSollecitazione();
                    sov.xml_read(xN2);
                    Sollecitazioni_combinate_espl.Add(sov);
                }
            }
            xN1 = xN.SelectSingleNode("Sollecitazioni_condizione");
            Sollecitazioni_condizione.Clear();
            if (xN1 != null)
            {
                foreach (XmlNode xN2 in xN1.SelectNodes("sollecitazione"))
                {
                    clSollecitazione sov = new clSollecitazione();
                    sov.xml_read(xN2);
                    Sollecitazioni_condizione.Add(sov);
                }
            }
            xN1 = xN.SelectSingleNode("Sollecitazioni_combinate_SLD");
            Sollecitazioni_combinate_SLD.Clear();
            if (xN1 != null)
            {
                foreach (XmlNode xN2 in xN1.SelectNodes("sollecitazione"))
                {
                    clSollecitazione sov = new clSollecitazione();
                    sov.xml_read(xN2);
                    Sollecitazioni_combinate_SLD.Add(sov);
                }
            }
            xN1 = xN.SelectSingleNode("Sollecitazioni_SLD");
            Sollecitazioni_SLD.Clear();
            if (xN1 != null)
            {
                foreach (XmlNode xN2 in xN1.SelectNodes("sollecitazione"))
                {
                    clSollecitazione sov = new clSollecitazione();
                    sov.xml_read(xN2);
                    Sollecitazioni_SLD.Add(sov);
                }
            }
            // Solai differs from the lists above. A missing element adds a message and keeps the
            // previous floors, because Clear is only reached when the element exists. Only
            // SolaioLegno children are selected.
            xN1 = xN.SelectSingleNode("Solai");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else
            {
                this.Solai.Clear();
                foreach (XmlNode xN2 in xN1.SelectNodes("SolaioLegno"))
                {
                    clSolaioLegno sov = new clSolaioLegno();
                    sov.xml_read(xN2);
                    Solai.Add(sov);
                }
            }

            if (xN.Attributes.GetNamedItem("_gammaMu") != null) {try {  this._gammaMu = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_gammaMu").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }

            // FC falls back to 1 when the parsed value is zero or negative; for example, FC="0" or
            // FC="-2" both give 1. Conversion errors for FC and LC are swallowed without a
            // message, so an unreadable value keeps the current one.
            if (xN.Attributes.GetNamedItem("FC") != null) { try { this.FC = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("FC").Value); if (FC <= 0) FC = 1; } catch (Exception err) { } }
            if (xN.Attributes.GetNamedItem("LC") != null) { try { this.LC = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("LC").Value); } catch (Exception err) { } }

            if (xN.Attributes.GetNamedItem("Norma") != null) {try {  this.Norma = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Norma").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("classe_servizio") != null) {try {  this.classe_servizio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("classe_servizio").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("combinazione_tipo") != null) {try {  this.combinazione_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("combinazione_tipo").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }

            xN1 = xN.SelectSingleNode("MatrGammaM");

            if (xN.Attributes.GetNamedItem("s_pannello") != null) {try {  this.s_pannello = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("s_pannello").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("pannello_doppio") != null) {try {  this.pannello_doppio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("pannello_doppio").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            // pannello_opt, the three tavolato_45 values, conn_rib_opt and conn_rib_aggiuntive
            // ignore conversion failures silently, unlike the surrounding attributes, which add
            // numbered messages.
            if (xN.Attributes.GetNamedItem("pannello_opt") != null) { try { this.pannello_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("pannello_opt").Value); } catch (Exception err) { } };

            if (xN.Attributes.GetNamedItem("tavolato_45_h") != null) { try { this.tavolato_45_h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tavolato_45_h").Value); } catch (Exception err) { }; }
            if (xN.Attributes.GetNamedItem("tavolato_45_s") != null) { try { this.tavolato_45_s = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tavolato_45_s").Value); } catch (Exception err) { }; }
            if (xN.Attributes.GetNamedItem("tavolato_45_classe") != null) { try { this.tavolato_45_classe = (xN.Attributes.GetNamedItem("tavolato_45_classe").Value); } catch (Exception err) { }; }
            
            if (xN.Attributes.GetNamedItem("numero_montanti_portanti") != null) {try {  this.numero_montanti_portanti = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero_montanti_portanti").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            
            if (xN.Attributes.GetNamedItem("conn_rib_opt") != null) { try { this.conn_rib_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("conn_rib_opt").Value); } catch (Exception err) { } }
            if (xN.Attributes.GetNamedItem("conn_rib_aggiuntive") != null) { try { this.conn_rib_aggiuntive = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("conn_rib_aggiuntive").Value); } catch (Exception err) { } }
                       
            if (xN.Attributes.GetNamedItem("b_max_pannello") != null) {try {  this.b_max_pannello = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("b_max_pannello").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("h_max_pannello") != null) {try {  this.h_max_pannello = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h_max_pannello").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("L_max_parete") != null) {try {  this.L_max_parete = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("L_max_parete").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            // When L_max_parete_new is present, it overwrites the L_max_parete read on the line
            // above, so the newer attribute wins when both exist. When it is absent and tipo is 0,
            // L_max_parete is forced to 0 even if the older attribute supplied a value. For any
            // other tipo, the value from L_max_parete stays.
            if (xN.Attributes.GetNamedItem("L_max_parete_new") != null) {try {  this.L_max_parete = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("L_max_parete_new").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } ; }
            else { if (this.tipo == 0) this.L_max_parete = 0; }
            if (xN.Attributes.GetNamedItem("L_max_traverso") != null) {try {  this.L_max_traverso = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("L_max_traverso").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("pannello_X0") != null) {try {  this.pannello_X0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("pannello_X0").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("massa_sismica") != null) {try {  this.massa_sismica = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("massa_sismica").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("n_pannelli") != null) {try {  this.n_pannelli = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("n_pannelli").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("vincolo_testa") != null) {try {  this.vincolo_testa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vincolo_testa").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("q0") != null) {try {  this.q0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("q0").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }

            if (xN.Attributes.GetNamedItem("dissipativa") != null) {try {  this.dissipativa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("dissipativa").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }

            xN1 = xN.SelectSingleNode("chiodo");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else { this.chiodo.xml_read(xN1); }

            xN1 = xN.SelectSingleNode("connettore_holdown");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else { this.connettore_holdown.xml_read(xN1); }

            xN1 = xN.SelectSingleNode("connettore_tiedown");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati del connettore tie-down " + numero.ToString()); }
            else { this.connettore_tiedown.xml_read(xN1); }

            xN1 = xN.SelectSingleNode("connettore_scorrimento");
            // connettore_scorrimento must be read before the tirafondo_scorrimento block, which
            // copies its d into the default anchor when that element is missing.
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else { this.connettore_scorrimento.xml_read(xN1); }

            // Failures in these two integer arrays are shown at once in a modal MessageBox rather
            // than added to list_errors, so the returned list does not record them.
            if (xN.Attributes.GetNamedItem("connettore_scorrimento_num") != null) {try { {  this.connettore_scorrimento_num = clFunctionsGen.Array_int_from_str(xN.Attributes.GetNamedItem("connettore_scorrimento_num").Value, new char[] { '|' }); }; } catch (Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n" + " Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("connettore_scorrimento_num_min") != null) {try { {  this.connettore_scorrimento_num_min = clFunctionsGen.Array_int_from_str(xN.Attributes.GetNamedItem("connettore_scorrimento_num_min").Value, new char[] { '|' }); }; } catch (Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n" + " Errore in fase di lettura.\n\n" + err.Message); } }

            xN1 = xN.SelectSingleNode("tirafondo");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else { this.tirafondo.xml_read(xN1); }

            xN1 = xN.SelectSingleNode("tirafondo_scorrimento");
            // When tirafondo_scorrimento is absent, no message is added. Instead a new object is
            // built with fixed defaults, and the previous object is replaced.
            if (xN1 == null)
            {
                this.tirafondo_scorrimento = new clTirafondo();
                tirafondo_scorrimento.numero = 1;
                tirafondo_scorrimento.ancorante_tipo = 1;
                // d is taken from connettore_scorrimento as it stands after its own read above. If
                // that element was missing, this is the value the connector held before the call.
                tirafondo_scorrimento.d = connettore_scorrimento.d; 
                tirafondo_scorrimento.Leff_ancoraggio = 125;
                // L adds Leff_ancoraggio and 30 to trave.h, so trave must already have been read;
                // for example, trave.h = 160 gives L = 160 + 125 + 30 = 315.
                tirafondo_scorrimento.L = trave.h + tirafondo_scorrimento.Leff_ancoraggio + 30;
                tirafondo_scorrimento.Hmin_cls = 170;
                tirafondo_scorrimento.Tserr = 0;
                tirafondo_scorrimento.ancorante_Nrd = 17.1;
                tirafondo_scorrimento.ancorante_Vrd = 18.6;
                tirafondo_scorrimento.acciaio_classe = 8;
                
                tirafondo_scorrimento.prescrizioni = "calcestruzzo fessurato e non fessurato";
                tirafondo_scorrimento.nome = "M12 HIT-RE 500 con HIS-(R)N";
                tirafondo_scorrimento.descrizione = "M12 HIT-RE 500 con HIS-(R)N";
                tirafondo_scorrimento.ancorante_descr = "ancorante chimico Hilti : vedi scheda produttore";

                this.tirafondo_scorrimento.auto_L = 0;
            }
            else { this.tirafondo_scorrimento.xml_read(xN1); }
            
            xN1 = xN.SelectSingleNode("piastra_tiedown");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else { this.piastra_tiedown.xml_read(xN1); }
            // nptdwn is applied after piastra_tiedown.xml_read, so this attribute on the parent
            // element overrides any num_piastre supplied by the piastra_tiedown element itself. If
            // piastra_tiedown was missing, the value is written onto the existing object.
            if (xN.Attributes.GetNamedItem("nptdwn") != null) {try { {  this.piastra_tiedown.num_piastre = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("nptdwn").Value); } } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }

            xN1 = xN.SelectSingleNode("Blocco_HoldDown");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else { this.Blocco_HoldDown.xml_read(xN1); }

            xN1 = xN.SelectSingleNode("angolare_PF_trave_montante");
            if (xN1 != null)
            {
                // angolare_PF_trave_montante is created only when its element is present. When the
                // element is absent, the field is left untouched, whatever it held, possibly null.
                if (this.angolare_PF_trave_montante == null) this.angolare_PF_trave_montante = new clBloccoPiastre();
                this.angolare_PF_trave_montante.xml_read(xN1);
            }

            if (xN.Attributes.GetNamedItem("klat_montanti_esiste") != null)
            {
                try
                {
                    {  
                        this.klat_montanti_esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("klat_montanti_esiste").Value);
                    };
                }
                catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); }
            }
            // aperture_opt is optional, and an unreadable value is ignored without a message.
            if (xN.Attributes.GetNamedItem("aperture_opt") != null) { try { this.aperture_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("aperture_opt").Value); } catch (Exception err) { } }

            xN1 = xN.SelectSingleNode("legno_pannello");
            if (xN1 == null) { list_errors.Add("Impossibile leggere i dati della trave del solaio " + numero.ToString()); }
            else {this.legno_pannello.xml_read(xN1); }

            clParametro par = null;
            // Parametri is rebuilt from the Parametri/parametro children. Each node is matched by
            // tag against entries already added in this pass. A repeated tag re-reads into the
            // same object, so the last node with that tag wins for the attributes it carries.
            this.Parametri.Clear();
            foreach (XmlNode xN2 in xN.SelectNodes("Parametri/parametro"))
            {
                // str is reset for every node, so a parametro without a tag attribute does not
                // reuse the previous node's tag in the lookup.
                str = String.Empty;
                if (xN2.Attributes.GetNamedItem("tag") != null) str = xN2.Attributes.GetNamedItem("tag").Value;
                par = this.Parametri.Find(p => p.tag == str);
                if (par == null)
                {
                    par = new clParametro();
                    this.Parametri.Add(par);
                }
                par.xml_read(xN2);
            }

            // Aperture is emptied and refilled in document order. An absent Aperture element
            // leaves it empty, with no message.
            this.Aperture.Clear();
            foreach (XmlNode xN2 in xN.SelectNodes("Aperture/apertura"))
            {
                clApertura ap = new clApertura();
                ap.xml_read(xN2);
                this.Aperture.Add(ap);
            }

            if (xN.Attributes.GetNamedItem("passo_montanti") !=null) {try {  this.passo_montanti = clFunctionsGen.func_converti_string_to_int(  xN.Attributes.GetNamedItem("passo_montanti").Value); } catch (Exception err) {list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); }; }
            if (xN.Attributes.GetNamedItem("pmi") !=null) {try {  this.passo_montanti_interni = clFunctionsGen.func_converti_string_to_int(  xN.Attributes.GetNamedItem("pmi").Value); } catch (Exception err) {list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); }; }
            if (xN.Attributes.GetNamedItem("r_passo_chiod_vertic") != null) {try {  this.r_passo_chiod_vertic = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("r_passo_chiod_vertic").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("numero_montanti_x_pannello") !=null) {try {  this.numero_montanti_x_pannello = clFunctionsGen.func_converti_string_to_int(  xN.Attributes.GetNamedItem("numero_montanti_x_pannello").Value); } catch (Exception err) {list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); }; }
            if (xN.Attributes.GetNamedItem("Klat") != null) {try {  this.Klat = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Klat").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } };
            if (xN.Attributes.GetNamedItem("Vrk_parete") != null) {try {  this.Vrk_parete = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Vrk_parete").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } };
            if (xN.Attributes.GetNamedItem("delta_X") != null) {try {  this.delta_X = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("delta_X").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } };
            if (xN.Attributes.GetNamedItem("delta_Y") != null) {try {  this.delta_Y = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("delta_Y").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } };
            if (xN.Attributes.GetNamedItem("Xk") != null) {try {  this.Xk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Xk").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } };
            if (xN.Attributes.GetNamedItem("idurata_carico_min") != null) {try {  this.idurata_carico_min = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("idurata_carico_min").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("_kmod") != null) {try {  this._kmod = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_kmod").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("rbh_min") != null) {try {  this.rbh_min = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("rbh_min").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("csp") != null) {try {  this.connettore_scorrimento_passo = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("csp").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("opt_calc_rig") != null) {try {  this.opt_calc_rig = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("opt_calc_rig").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("optqaf") != null) {try {  this.opt_quota_aperture_fond = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("optqaf").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("b_pannello_collab") != null) {try {  this.b_pannello_collab = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("b_pannello_collab").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("Nsd_agg_rib") != null) {try {  this.Nsd_agg_rib = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Nsd_agg_rib").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("vspo") != null) {try {  this.verifica_sisma_parallelo_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vspo").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("vsoo") != null) {try {  this.verifica_sisma_ort_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vsoo").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            // vpfpfopt reports a failure through a MessageBox and vcacopt ignores it, so neither
            // adds to list_errors.
            if (xN.Attributes.GetNamedItem("vpfpfopt") != null) {try {  this.verifica_pf_platform_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vpfpfopt").Value); } catch (Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n" + " Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("vcacopt") != null) {try {  this.verifica_cordoli_architravi_cerchiature_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vcacopt").Value); } catch (Exception err) { } }

            // Both V_sism_parallelo arrays must hold four values; any other count silently becomes
            // four zeros. Only an exception during parsing adds a numbered message.
            if (xN.Attributes.GetNamedItem("V_sism_parallelo") != null) { try { str = xN.Attributes.GetNamedItem("V_sism_parallelo").Value; this.V_sism_parallelo = clFunctionsGen.Array_db_from_str(str, new char[] { '|' }, false); if ((V_sism_parallelo.Length) != 4) { V_sism_parallelo = new double[4]; } } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }
            if (xN.Attributes.GetNamedItem("V_sism_parallelo_tot") != null) { try { str = xN.Attributes.GetNamedItem("V_sism_parallelo_tot").Value; this.V_sism_parallelo_tot = clFunctionsGen.Array_db_from_str(str, new char[] { '|' }, false); if ((V_sism_parallelo_tot.Length) != 4) { V_sism_parallelo_tot = new double[4]; } } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } }

            // Each of the three vento lists is refilled only when its attribute exists. The array
            // is parsed before Clear, so if parsing throws, the list keeps its earlier contents
            // and the failure appears in a MessageBox instead of being collected.
            if (xN.Attributes.GetNamedItem("vento_cp_diretto")  != null) { try { { double[] db_array = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("vento_cp_diretto").Value, new char[] { '|' }); vento_cp_diretto.Clear(); for (int i = 0; i < db_array.Length; i++) { this.vento_cp_diretto.Add(db_array[i]); }; } } catch (Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n" + " Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("vento_cp_copertura_falda_in") != null) { try { { double[] db_array = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("vento_cp_copertura_falda_in").Value, new char[] { '|' }); vento_cp_copertura_falda_in.Clear(); for (int i = 0; i < db_array.Length; i++) { this.vento_cp_copertura_falda_in.Add(db_array[i]); }; } } catch (Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n" + " Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("vento_cp_copertura_falda_fin") != null) { try { { double[] db_array = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("vento_cp_copertura_falda_fin").Value, new char[] { '|' }); vento_cp_copertura_falda_fin.Clear(); for (int i = 0; i < db_array.Length; i++) { this.vento_cp_copertura_falda_fin.Add(db_array[i]); }; } } catch (Exception err) { MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n" + " Errore in fase di lettura.\n\n" + err.Message); } }

            XmlNode xNLogHouse = xN.SelectSingleNode("Parete_LogHouse");
            if (xNLogHouse != null)
            {
                // When Parete_LogHouse exists, loghouse is created if needed and reset through
                // inizializza_default before reading, so values from an earlier load do not carry
                // over into this one.
                if (this.loghouse == null) this.loghouse = new clParete_LogHouse();
                this.loghouse.inizializza_default();
                this.loghouse.xml_read(xNLogHouse);
                // stc on the Parete_LogHouse element sets scorrimento_tipo_conn. The stc attribute
                // on the parent element is applied further down, so it wins when both are present.
                if (xNLogHouse.Attributes.GetNamedItem("stc") != null) 
                { 
                    try { this.scorrimento_tipo_conn = clFunctionsGen.func_converti_string_to_int(xNLogHouse.Attributes.GetNamedItem("stc").Value); } 
                    catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } 
                }
            }
            // Whether or not Parete_LogHouse was present, loghouse and its three Tacco0 members
            // are made non-null here, because the Tacco0 block below writes straight into them.
            if (this.loghouse == null) loghouse = new clParete_LogHouse();
            if (this.loghouse.Tacco0_montante_legno == null)this.loghouse.Tacco0_montante_legno = new clTrave();
            if (this.loghouse.Tacco0_connettore == null) this.loghouse.Tacco0_connettore = new clConnettore();
            if (this.loghouse.Tacco0_angolare == null) this.loghouse.Tacco0_angolare = new clPiastra();

            xN1 = xN.SelectSingleNode("Tacco0");
            if (xN1 == null) { list_errors.Add("Impossibile leggere le caratteristiche log-house (tacco 0) della parete " + numero.ToString()); }
            else
            {
                // Tacco0 needs mont and ang children carrying b, h and classe, with s also on ang;
                // only esiste is optional. If any of these is missing, the resulting exception
                // ends the rest of the block. Assignments already made stay, later ones are
                // skipped, and an error dialog is shown instead of a list entry.
                try {
                // xNt is reused in turn for the mont, ang and Tacco0_connettore children.
                XmlNode xNt = xN1.SelectSingleNode("mont");
                this.loghouse.Tacco0_montante_legno.b = clFunctionsGen.func_converti_string_to_db(xNt.Attributes.GetNamedItem("b").Value); 
                this.loghouse.Tacco0_montante_legno.h = clFunctionsGen.func_converti_string_to_db(xNt.Attributes.GetNamedItem("h").Value); 
                this.loghouse.Tacco0_montante_legno.legno.classe = xNt.Attributes.GetNamedItem("classe").Value;                 
                xNt = xN1.SelectSingleNode("ang");
                this.loghouse.Tacco0_angolare.b = clFunctionsGen.func_converti_string_to_db(xNt.Attributes.GetNamedItem("b").Value); 
                this.loghouse.Tacco0_angolare.h = clFunctionsGen.func_converti_string_to_db(xNt.Attributes.GetNamedItem("h").Value); 
                this.loghouse.Tacco0_angolare.s = clFunctionsGen.func_converti_string_to_db(xNt.Attributes.GetNamedItem("s").Value);
                // The classe on ang is converted to an integer, whereas the classe on mont is
                // stored as text.
                this.loghouse.Tacco0_angolare.acciaio.classe = clFunctionsGen.func_converti_string_to_int(xNt.Attributes.GetNamedItem("classe").Value); 
                if (xNt.Attributes.GetNamedItem("esiste") != null) { this.loghouse.Tacco0_angolare.esiste = clFunctionsGen.func_converti_string_to_int(xNt.Attributes.GetNamedItem("esiste").Value); }
                xNt = xN1.SelectSingleNode("Tacco0_connettore"); this.loghouse.Tacco0_connettore.xml_read(xNt);
                } catch (Exception err) { MessageBox.Show("Errore in fase di lettura dei dati log-house (Tacco 0).\nContattare il servizio di assistenza (000 0000 0000 o assistenza@support.example\n\n\ncodice errore:\n" + err.Message, "errore lettura dati", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
            // Both screw sets are looked for first directly under xN and then under
            // Parete_LogHouse. When neither path matches, the existing objects are left unchanged
            // and no message is added.
            xN1 = xN.SelectSingleNode("viti_dormiente_fondazione");
            if (xN1 == null) { xN1 = xN.SelectSingleNode("Parete_LogHouse/viti_dormiente_fondazione"); }
            if (xN1 != null) { this.viti_dormiente_fondazione.xml_read(xN1); }

            xN1 = xN.SelectSingleNode("viti_dormiente_fondazione_05");
            if (xN1 == null) { xN1 = xN.SelectSingleNode("Parete_LogHouse/viti_dormiente_fondazione_05"); }
            if (xN1 != null) { this.viti_dormiente_fondazione_05.xml_read(xN1); }

            xN1 = xN.SelectSingleNode("connettore_cordolo_parete");
            // Unlike the other optional children, a missing connettore_cordolo_parete sets the
            // field to null, so code that uses it afterwards has to check for null.
            if (xN1 != null) { this.connettore_cordolo_parete.xml_read(xN1); } else { connettore_cordolo_parete = null; }
            
            // This stc is read after the one on Parete_LogHouse, so its value overrides that one
            // whenever both attributes exist. ribtc failures are ignored silently.
            if (xN.Attributes.GetNamedItem("stc") != null) {try {  scorrimento_tipo_conn = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stc").Value); } catch (Exception err) { list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } };
            if (xN.Attributes.GetNamedItem("ribtc") != null) { try { { ribaltamento_tipo_conn = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("ribtc").Value); } } catch (Exception err) { } };

            if (xN.Attributes.GetNamedItem("appoggio_tipo") != null) 
            { 
                try
                {
                    // appoggio_tipo is rebuilt as seven strings whenever the attribute exists. Up
                    // to seven '|'-separated parts are copied into the first positions, and the
                    // rest become "0". With more than seven parts, the split result replaces the
                    // array and keeps them all. For example, "1|2" gives 1, 2 and five "0"
                    // entries, while nine parts give a nine-element array.
                    appoggio_tipo = new string[7]; 
                    string[] apptp = xN.Attributes.GetNamedItem("appoggio_tipo").Value.ToString().Split(new char[] { '|' }); 
                    if (apptp != null){if (apptp.Length <= appoggio_tipo.Length){for (int i = 0; i < apptp.Length; i++) { appoggio_tipo[i] = apptp[i]; }} else { appoggio_tipo = apptp; } }
                    for (int i = 0; i < appoggio_tipo.Length; i++) if (appoggio_tipo[i] == null) appoggio_tipo[i] = "0";
                } 
                catch (Exception err){ list_errors.Add("Impossibile caricare correttamente i dati della parete.\n" + " Errore in fase di lettura.\n\n" + (i_errori++).ToString() + " : " + err.Message); } 
            };

            if (xN.SelectSingleNode("XLam") != null)
            {
                // XLam is read only when its element exists, creating the object first if it is
                // null. Otherwise the current value, possibly null, stays.
                if (this.XLam == null) XLam = new clXLAM();
                XLam.xml_read(xN.SelectSingleNode("XLam"));
            }

            // EXTRA_DATA is taken into the wall's own document, and is null when the file does not
            // contain it.
            this.xExtraData = xN.SelectSingleNode("EXTRA_DATA");
            // ImportNode makes a deep copy owned by XmlDoc, so the stored node no longer belongs
            // to the source document. When XmlDoc is null, the node taken from xN is kept as it
            // is.
            if (this.xExtraData != null && this.XmlDoc != null) this.xExtraData = this.XmlDoc.ImportNode(this.xExtraData, true);
            if (this.xExtraData==null && this.XmlDoc != null)
            {
                if (this.xRoot != null) { }
            }
            this.xParametri = xN.SelectSingleNode("PARAMETRI");
            // A missing PARAMETRI element is replaced by a new empty one only when XmlDoc and
            // xRoot both exist and tag is "std". CreateElement does not attach the element to any
            // parent, so xParametri is its only holder. In every other case, xParametri stays null
            // when the element is absent.
            if (this.xParametri == null && this.XmlDoc != null && this.xRoot!=null && this.tag=="std")
            {
                this.xParametri = this.XmlDoc.CreateElement("PARAMETRI");
            }

            if (xN.Attributes.GetNamedItem("ptn") != null) {try {  this.piastra_taglio_numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("ptn").Value); } catch (Exception err) { } }
            if (xN.Attributes.GetNamedItem("anges") != null) {try {  this.angolare_esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("anges").Value); } catch (Exception err) { } }

            // cro is read after conn_rib_opt, so when both are present, cro's value replaces the
            // earlier one. These last attributes are all optional and ignore conversion failures
            // without a message.
            if (xN.Attributes.GetNamedItem("cro") != null) { try { this.conn_rib_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("cro").Value); } catch (Exception err) { } };
            if (xN.Attributes.GetNamedItem("xstn") != null) { try { this.xlam_solaio_testa_numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("xstn").Value); } catch (Exception err) { } };
            if (xN.Attributes.GetNamedItem("xstvg") != null) { try { this.xlam_solaio_testa_verifica_giunto = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("xstvg").Value); } catch (Exception err) { } };

            // Only the messages collected above are returned. Problems reported by MessageBox
            // along the way, and failures swallowed silently, leave no trace in this list.
            return list_errors;
        }
    }
}
