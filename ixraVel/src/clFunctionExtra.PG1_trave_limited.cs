/*
 * Applies one edited value from a property grid to a beam object and tells the caller what to do
 * next through a returned token. The edited key comes from the first tag entry and loses any
 * leading name or tag prefix. It then goes through these stages in order: steel data, the two
 * offset arrays, a large switch on the bare key, and three later blocks for verification-load
 * indices, parameter keys and timber keys prefixed "legno_". The returned string is "" in most
 * cases, "compila_PG1_trave(numTrave, numUnione)" to ask for the grid to be refilled, or
 * "cerca_dati_trave_Gen" after a start-node change. Many edits rerun calcola_carichi_da_solaio on
 * the 2D view so that floor loads follow the new geometry or load values.
 */
using System;
using System.Windows.Forms;


namespace ixraVel
{
  public partial class clFunctionExtra
  {
    /// <summary>
    /// The beam, the grid, the event and the views are passed by ref. Only the beam's fields and
    /// the edited grid item's Value are written back, and the solaio_passo_travi case is the only
    /// place that writes the item. Returning early from a case skips every later block.
    /// </summary>
    public static string PG1_value_changed_trave_limited(ref clTrave trave,
        ref AxXtremePropertyGrid.AxPropertyGrid PG1,
        string[] strTagE,
        string[] strTipo,
        string global_mode,
        ref AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e,
        ref AxVDProLib5.AxVDPro VD2D,
        ref AxVDProLib5.AxVDPro VD3D
        )
    {
      // A missing beam or event ends the call with the same empty token as the normal end, before
      // anything is read or written.
      if (trave == null || e == null) { return ""; }
      int i = 1;
      // For a mode such as "A|B", modeGr becomes "A" and modeUnione becomes "B". Without a '|',
      // Split returns the whole string as element 0, so modeGr is the full mode and modeUnione
      // stays "".
      string modeGr = global_mode.Split('|')[0].ToString();
      string modeUnione = "";
      if (global_mode.Contains("|")) { modeUnione = global_mode.Split('|')[1].ToString(); }

      // The routing key is the first tag entry, so strTagE must hold at least one element.
      string field = strTagE[0];
      int id = 0;
      double val = 0.0;
      // The raw value is kept as text. Each case picks its own int or double converter, and the
      // offset arrays use the "E" variant.
      string strVal = e.item.Value.ToString();

      // This is called before any key is examined, so it runs even when a case returns early or
      // rejects the value.
      clFunctionsGen.PG1_write_CategOpenClosed(ref PG1);
      double um = 1.0;
      // um converts centimetre input to the stored unit. A caption with "[cm]" and input "12.5"
      // stores 125 for b, h, L, Ltravever and solaio_passo_travi. These are the only cases that
      // multiply by um.
      if (e.item.Caption.Contains("[cm]")) { um = 10.0; }
      // Replace removes every occurrence of the name, not only the leading one. For a beam named
      // "T1", the key "T1.b" becomes "b". The name is stripped before the tag, so a key carrying
      // both prefixes loses both.
      if (field.StartsWith(trave.nome + ".")) { field = field.Replace(trave.nome + ".", ""); }
      if (field.StartsWith(trave.tag + ".")) { field = field.Replace(trave.tag + ".", ""); }


      // data_set handles steel keys. A result of 1 asks for a grid refill. Any other result lets
      // the full key continue into the later checks.
      if (field.StartsWith("asta_acciaio_data.") && trave.asta_acciaio_data != null)
      {
        i = trave.asta_acciaio_data.data_set(field, strVal);
        if (i == 1) { return "compila_PG1_trave(numTrave, numUnione)"; }
      }

      // For a key like "scostamenti_fili_2", slot 2 gets the number times 10 if the caption has
      // "[cm]", or times 1 otherwise. An index at or above the array length stores nothing. The
      // branch returns "" either way.
      if (field.StartsWith("scostamenti_fili_"))
      {
        val = 1.0;
        if (e.item.Caption.Contains("[cm]")) { val = 10.0; }
        id = clFunctionsGen.func_converti_string_to_int(field.Replace("scostamenti_fili_", ""));
        if (id < trave.scostamenti_fili.Length)
        {
          trave.scostamenti_fili[id] = val * clFunctionsGen.func_converti_stringE_to_db(strVal);
        }
        return "";
      }
      // Works the same way as the block above, but for the upper z offsets. The index is parsed
      // before the unit factor is chosen.
      if (field.StartsWith("scostamenti_z_sup_"))
      {
        id = clFunctionsGen.func_converti_string_to_int(field.Replace("scostamenti_z_sup_", ""));
        val = 1.0;
        if (e.item.Caption.Contains("[cm]")) { val = 10.0; }
        if (id < trave.scostamenti_z_sup.Length)
        {
          trave.scostamenti_z_sup[id] = val * clFunctionsGen.func_converti_stringE_to_db(strVal);
        }
        return "";
      }

      // Cases that break fall through to the later blocks. Those blocks only act when the key
      // contains their markers, so ordinary keys end with "".
      switch (field)
      {
        case "descrizione":
          trave.descrizione = strVal;
          break;
        case "nome":
          trave.nome = strVal;
          break;
        // No beam field is written for this key. The user sees the warning and the call returns.
        case "classe":
          MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno", MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
          return "";
        case "tipo_materiale":
          trave.tipo_materiale = clFunctionsGen.func_converti_string_to_int(strVal);
          break;
        case "tipo":
          trave.tipo = clFunctionsGen.func_converti_string_to_int(strVal);
          break;
        // The family value is stored first, then the warning is shown and the call returns without
        // running the later blocks.
        case "lamellare_famiglia":
          trave.legno.lamellare_famiglia = clFunctionsGen.func_converti_string_to_int(strVal);
          MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno", MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
          return "";
        // The four end rotations are entered in degrees and stored in radians. For example, 90
        // becomes π·90/180 ≈ 1.5708.
        case "Rfxi":
          trave.Rfxi = Math.PI * clFunctionsGen.func_converti_string_to_db(strVal) / 180.0;
          break;
        case "Rfyi":
          trave.Rfyi = Math.PI * clFunctionsGen.func_converti_string_to_db(strVal) / 180.0;
          break;
        case "Rfxf":
          trave.Rfxf = Math.PI * clFunctionsGen.func_converti_string_to_db(strVal) / 180.0;
          break;
        case "Rfyf":
          trave.Rfyf = Math.PI * clFunctionsGen.func_converti_string_to_db(strVal) / 180.0;
          break;
        // Rxy is stored as entered, with no radian conversion. When floor-load calculation is on
        // (option 1), the user chooses whether to recompute loads. Answering No keeps the old
        // loads with the new rotation.
        case "Rxy":
          trave.Rxy = clFunctionsGen.func_converti_string_to_db(strVal);
          if (trave.carico_solaio_opt == 1)
          {
            string msgRotazione = "Per la trave è attiva l'opzione di calcolo dei carichi da solaio.\nVuoi ricalcolare automaticamente ";
            msgRotazione += "i carichi in base alla rotazione della trave?";
            DialogResult scelta = MessageBox.Show(msgRotazione, "carichi da solaio", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (scelta == DialogResult.Yes)
            {
              trave.calcola_carichi_da_solaio(ref VD2D);
            }

          }



          break;
        // Both keys write the same Rz field with no conversion.
        case "Rz90":
          trave.Rz = clFunctionsGen.func_converti_string_to_db(strVal);
          break;
        case "Rz":
          trave.Rz = clFunctionsGen.func_converti_string_to_db(strVal);
          break;
        case "Rxz":
          trave.Rxz = clFunctionsGen.func_converti_string_to_db(strVal);
          break;
        // The width is scaled by um. Floor loads are recomputed for any positive option value, not
        // only 1, and the same holds for h below.
        case "b":
          trave.b = um * clFunctionsGen.func_converti_string_to_db(strVal);
          if (trave.carico_solaio_opt > 0) { trave.calcola_carichi_da_solaio(ref VD2D); }
          break;
        case "h":
          trave.h = um * clFunctionsGen.func_converti_string_to_db(strVal);
          if (trave.carico_solaio_opt > 0) { trave.calcola_carichi_da_solaio(ref VD2D); }
          break;

        case "esiste":
          trave.esiste = clFunctionsGen.func_converti_string_to_int(strVal);
          break;
        // A non-positive length returns before storing, so L keeps its previous value. For
        // example, "0" or "-5" leaves the beam unchanged.
        case "L":
          val = um * clFunctionsGen.func_converti_string_to_db(strVal);
          if (val <= 0) { return ""; }
          trave.L = val;
          if (trave.carico_solaio_opt > 0) { trave.calcola_carichi_da_solaio(ref VD2D); }
          break;

        // This key writes Rxy. Loads are recomputed only when the option is 1 and
        // carico_solaio_opt_N is non-zero.
        case "Ry":
          trave.Rxy = clFunctionsGen.func_converti_string_to_db(strVal);
          if (trave.carico_solaio_opt == 1 && trave.carico_solaio_opt_N != 0) { trave.calcola_carichi_da_solaio(ref VD2D); }
          break;

        case "alfa_rifollamento":
          trave.alfa_rifollamento = clFunctionsGen.func_converti_string_to_db(strVal);
          break;

        // The typed text goes to both the 3D and 2D bar numbers. If it contains ';', the same text
        // also becomes the multiselect value, otherwise the multiselect value is cleared. The
        // stored segment is reset and the grid is refreshed.
        case "CDS_asta3D_num":
          {
            id = clFunctionsGen.func_converti_string_to_int(strVal);

            string newTrasto = strVal;
            string newMulti = "";
            if (clFunctionsGen.string_check_if_contains_characters(strVal, ";"))
            {
              string msgMulti = "Attenzione! Nel caso di assegnazione di più aste contemporaneamente le sollecitazioni faranno ";
              msgMulti += "sempre riferimento all'estremo iniziale (o finale) per tutte le aste.";
              newMulti = newTrasto;
            }
            trave.CDS_asta3D_num = newTrasto;
            trave.CDS_asta2D_num = newTrasto;
            trave.CDS_asta3D_num_multiselect = newMulti;
            trave.CDS_asta3D_tratto = "";
            PG1.Refresh();
            break;
          }
        // Each node key stores its entry of CDS_Nodi, clears the bar number and the multiselect,
        // shows the warning and returns.
        case "CDS_Nodi_0":
          trave.CDS_Nodi[0] = strVal;
          trave.CDS_asta3D_num = "";
          trave.CDS_asta3D_num_multiselect = "";
          MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno", MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
          return "";
        case "CDS_Nodi_1":
          trave.CDS_Nodi[1] = strVal;
          trave.CDS_asta3D_num = "";
          trave.CDS_asta3D_num_multiselect = "";
          MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno", MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
          return "";
        // The segment is stored and the multiselect is cleared before the warning and the return.
        case "CDS_asta3D_tratto":
          trave.CDS_asta3D_tratto = strVal;
          trave.CDS_asta3D_num_multiselect = "";
          MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno", MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
          return "";
        case "CDS_modest_snd":
          trave.CDS_modest_snd = clFunctionsGen.func_converti_string_to_int(strVal);
          trave.CDS_asta3D_num_multiselect = "";
          MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno", MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
          return "";

        // "0" maps to "trave" and "1" maps to "pilastro". Any other value leaves the type as "".
        // The multiselect is cleared, then the warning and the return follow.
        case "CDS_asta3D_tipo":
          {
            trave.CDS_asta3D_tipo = "";
            if (strVal == "0") { trave.CDS_asta3D_tipo = "trave"; }
            if (strVal == "1") { trave.CDS_asta3D_tipo = "pilastro"; }
            trave.CDS_asta3D_num_multiselect = "";

            MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno", MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
            return "";
          }
        // Uses the same mapping as CDS_asta3D_tipo and writes the same field.
        case "asta_tipo":
          {
            trave.CDS_asta3D_tipo = "";
            if (strVal == "0") { trave.CDS_asta3D_tipo = "trave"; }
            if (strVal == "1") { trave.CDS_asta3D_tipo = "pilastro"; }
            trave.CDS_asta3D_num_multiselect = "";

            MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno", MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
            return "";
          }
        // The 3D number follows the 2D number unless the project's import type is 11. Segments,
        // the current segment and the multiselect are always cleared.
        case "CDS_asta2D_num":
          if (frmMain.Progetto.stampe_import_tipo != 11)
          {
            trave.CDS_asta3D_num = strVal;
          }

          trave.CDS_asta2D_num = strVal;
          trave.CDS_asta3D_tratti = "";
          trave.CDS_asta3D_tratto = "";
          trave.CDS_asta3D_num_multiselect = "";

          MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno", MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
          return "";

        case "asta_numero":
          trave.numero = clFunctionsGen.func_converti_string_to_int(strVal);
          break;
        case "asta_piano":
          trave.piano = clFunctionsGen.func_converti_string_to_int(strVal);
          break;
        // The int floor is stored and its text copy is rebuilt from it, so the two stay consistent
        // before the warning.
        case "CDS_asta3D_piano":
          trave.piano = clFunctionsGen.func_converti_string_to_int(strVal);
          trave.CDS_asta3D_piano = trave.piano.ToString();
          trave.CDS_asta3D_num_multiselect = "";

          MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno", MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
          return "";

        // The start node is stored and the search token is returned at once, skipping every later
        // block.
        case "CDS_nodoIn":
          trave.CDS_nodoIn = clFunctionsGen.func_converti_string_to_int(strVal);
          return "cerca_dati_trave_Gen";
        // A negative value returns the refill token without storing anything. Accepted input is
        // always multiplied by 10, whatever the caption says, so 2.5 stores 25.
        case "forma_r_m":
          val = clFunctionsGen.func_converti_string_to_db(strVal);
          if (val < 0) { return "compila_PG1_trave(numTrave, numUnione)"; }
          trave.forma_r_m = 10.0 * val;
          break;
        // The accepted range is 0 up to but not including 360. For example, 360 returns the refill
        // token and 359.9 is stored.
        case "forma_alfa":
          val = clFunctionsGen.func_converti_string_to_db(strVal);
          if (val < 0 || val >= 360) { return "compila_PG1_trave(numTrave, numUnione)"; }
          trave.forma_alfa = val;
          break;
        // Zero or negative thickness asks for a refill and leaves forma_t unchanged.
        case "forma_t":
          val = clFunctionsGen.func_converti_string_to_db(strVal);
          if (val <= 0) { return "compila_PG1_trave(numTrave, numUnione)"; }
          trave.forma_t = val;
          break;

        case "Carichi_opt_verifica_rif":
          trave.Carichi_opt_verifica_rif = clFunctionsGen.func_converti_string_to_int(strVal);
          MessageBox.Show("Impossibile aggiornare i dati della trave", "dati trave legno", MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
          return "";
        // The scaled input is stored as an absolute value, so -300 becomes 300. Floor loads are
        // always recomputed, whatever the option is.
        case "Ltravever":
          {

            val = Math.Abs(um * clFunctionsGen.func_converti_string_to_db(strVal));
            if (val < 0) { val = 0; }
            trave.Ltravever = val;
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }

        // A negative input is made positive, for example -30 becomes 30. Any result above 90 keeps
        // the previous angle, for example 120 keeps the old value. Loads are recomputed in both
        // cases.
        case "carico_solaio_Rz":
          {

            val = Math.Abs(clFunctionsGen.func_converti_string_to_db(strVal));
            if (val < 0) { val = 0; }
            if (val > 90) { val = trave.carico_solaio_Rz; }
            trave.carico_solaio_Rz = val;
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }

        // Input goes through Math.Abs. A result above 90 falls back to the stored angle before
        // loads are recomputed.
        case "carico_solaio_Rx_glob":
          {

            val = Math.Abs(clFunctionsGen.func_converti_string_to_db(strVal));
            if (val < -90) { val = trave.carico_solaio_Rx_glob; }
            if (val > 90) { val = trave.carico_solaio_Rx_glob; }
            trave.carico_solaio_Rx_glob = val;
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }
        // Turning the option from off (≤0) to 1 while loads exist asks Yes/No/Cancel. Yes clears
        // those loads. No or Cancel returns at once and leaves the option unchanged.
        case "carico_solaio_opt":
          {

            int newVal = clFunctionsGen.func_converti_string_to_int(strVal);
            if (trave.carico_solaio_opt <= 0 && newVal == 1)
            {
              if (trave.carichi.Count > 0)
              {
                string msgCds = "Attenzione! Le sollecitazioni assegnate all'estremità della trave per la verifica della connessione verranno cancellate e ";
                msgCds += "ricalcolate in base ai carichi solaio/copertura assegnati alla trave.\n\nVuoi procedere?";
                DialogResult result_msgCds = MessageBox.Show(msgCds, "Carichi trave", MessageBoxButtons.YesNoCancel,
                  MessageBoxIcon.Warning);
                if (result_msgCds == DialogResult.Yes) { trave.carichi.Clear(); }
                else { return ""; }
              }
            }
            // Turning the option from 1 back to 0 while imported loads exist lets the user copy
            // those imported loads back. Answering No keeps the automatically computed ones.
            if (trave.carico_solaio_opt == 1 && newVal == 0 && trave.carichiCDS.Count > 0)
            {
              string msgCDS = "Sono presenti dei carichi importati precedentemente da un progetto esterno.\n";
              msgCDS += "Vuoi ricaricare questi dati (SI) o continuare a utilizzare quelli calcolati in automatico come";
              msgCDS += " carichi di solaio (NO)?";
              DialogResult rMSGCds = MessageBox.Show(msgCDS, "carichi asta", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
              if (rMSGCds == DialogResult.Yes) { trave.CDS_copia_carichi_da_carichiCDS(); }
            }
            // With no verification length set, the automatic floor-load flag is cleared before the
            // new option is stored. Loads are recomputed only when the new value is 1.
            if (trave.Ltravever <= 0) { trave.Carico_solaio.solaio_carico_automatico = 0; }
            trave.carico_solaio_opt = newVal;
            if (trave.carico_solaio_opt == 1) { trave.calcola_carichi_da_solaio(ref VD2D); }

            break;
          }
        // A non-positive spacing is not stored. The grid item gets the old value back in the
        // caption's unit, so a stored 600 under "[cm]" shows as 60.
        case "solaio_passo_travi":
          {

            val = um * clFunctionsGen.func_converti_string_to_db(strVal);
            if (val <= 0)
            {
              e.item.Value = trave.solaio_passo_travi / um;
              return "";
            }
            trave.solaio_passo_travi = val;
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }
        // The count is always stored, but loads are recomputed only while the floor-load option is
        // 1.
        case "carico_solaio_opt_N":
          {
            trave.carico_solaio_opt_N = clFunctionsGen.func_converti_string_to_int(strVal);
            if (trave.carico_solaio_opt == 1)
            {
              trave.calcola_carichi_da_solaio(ref VD2D);
            }

            break;
          }
        // A value of zero or more clears the automatic load flag. The value is stored and loads
        // are recomputed whatever its sign.
        case "Carico_solaio.carico.carico_pp":
          {

            val = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.Carico_solaio.carico.carico_pp = val;
            if (val >= 0) { trave.Carico_solaio.solaio_carico_automatico = 0; }
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }
        // Here the automatic flag is cleared before the value is stored. The end state matches the
        // self-weight case.
        case "Carico_solaio.carico.carico_perm":
          {

            val = clFunctionsGen.func_converti_string_to_db(strVal);
            if (val >= 0) { trave.Carico_solaio.solaio_carico_automatico = 0; }
            trave.Carico_solaio.carico.carico_perm = val;
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }
        // The variable, snow, wind and seismic values, along with their categories and durations,
        // are stored as converted and always followed by a recompute.
        case "Carico_solaio.carico.carico_var":
          {

            val = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.Carico_solaio.carico.carico_var = val;
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }
        case "Carico_solaio.carico.carico_neve":
          {

            val = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.Carico_solaio.carico.carico_neve = val;
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }
        case "Carico_solaio.carico.cat_var":
          {

            trave.Carico_solaio.carico.cat_var = clFunctionsGen.func_converti_string_to_int(strVal);
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }
        case "Carico_solaio.carico.carico_var_durata":
          {

            trave.Carico_solaio.carico.carico_var_durata = clFunctionsGen.func_converti_string_to_int(strVal);
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }
        case "Carico_solaio.carico.carico_neve_durata":
          {

            trave.Carico_solaio.carico.carico_neve_durata = clFunctionsGen.func_converti_string_to_int(strVal);
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }
        case "Carico_solaio.carico.carico_neve_cat":
          {

            trave.Carico_solaio.carico.carico_neve_cat = clFunctionsGen.func_converti_string_to_int(strVal);
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }
        case "Carico_solaio.carico.carico_vento":
          {

            val = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.Carico_solaio.carico.carico_vento = val;
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }
        case "Carico_solaio.carico.carico_sisma":
          {

            val = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.Carico_solaio.carico.carico_sisma = val;
            trave.calcola_carichi_da_solaio(ref VD2D);
            break;
          }
        // Zero or negative input is rejected without storing. The limit is the span divided by the
        // ratio, using Ltravever when it is positive. For example, L 4000 with ratio 300 gives
        // 13.33, and Ltravever 4500 gives 15.
        case "freccia_rLsplim":
          {

            val = clFunctionsGen.func_converti_string_to_db(strVal);
            if (val <= 0) { return ""; }
            trave.freccia_rLsplim = val;
            trave.freccia_lim = trave.L / val;
            if (trave.Ltravever > 0)
            {
              trave.freccia_lim = trave.Ltravever / val;
            }
            if (val == 0) { trave.freccia_lim = -1; }
            break;
          }
        // The print option is stored and then loads are recomputed.
        case "opt_ver_print":
          trave.opt_ver_print = clFunctionsGen.func_converti_string_to_int(strVal);
          trave.calcola_carichi_da_solaio(ref VD2D);
          break;

        // Keys with no case here reach the later blocks unchanged.
        default: break;

      }

      // The match uses Contains, so any key containing this marker is handled. The number after it
      // selects the array slot. Any exception, such as an index out of range, is swallowed and the
      // array is left as it was.
      if (field.Contains("Carichi_opt_verifica_carichi_"))
      {
        try
        {
          id = clFunctionsGen.func_converti_string_to_int(field.ToString().Replace("Carichi_opt_verifica_carichi_", "").Trim());
          int nCDS = trave.carichiCDS.Count;
          int nCaricoAcc = trave.carichi.Count;
          trave.Carichi_opt_verifica_carichi[id] = clFunctionsGen.func_converti_string_to_int(strVal);
        }
        catch
        {

        }

      }
      // For "paramtrave|X" or "param|X", the key becomes "X". A key without '|' returns "". After
      // this reassignment, the legno_ test below checks the suffix only.
      if (field.Contains("paramtrave") || field.Contains("param|"))
      {
        if (field.Split('|').Length < 2) { return ""; }
        field = field.Split('|')[1];

        // A matching parameter in the beam's list gets the raw text. The switch below also writes
        // dedicated fields for a few names.
        clParametro par = clFunctionsGen.func_Find_parametro(field, ref trave.Parametri);
        if (par != null)
        {
          par.value = strVal;
        }


        switch (field)
        {
          // The degrees are converted to radians only for the rotation about Y. Rxy keeps the
          // entered degrees through the "E" converter, so 90 rotates by π/2 and stores 90.
          case "Ry":
            {
              val = clFunctionsGen.func_converti_string_to_db(strVal) * Math.PI / 180;
              trave.Rxy = clFunctionsGen.func_converti_stringE_to_db(strVal);
              trave.MatrX.RotateY(val);
              break;
            }
          // A chamfer depth is taken only when it is below h. A conversion failure is swallowed
          // and the old value stays.
          case "smussatura_dx_dz":
            {
              try
              {
                val = clFunctionsGen.func_converti_string_to_db(strVal);
                if (val < trave.h) { trave.smussatura_dx_dz = val; }
              }
              catch
              {
              }
              break;
            }
          // A width is taken when it is below b, or when it is exactly -1 or -2. Exceptions keep
          // the previous value.
          case "smussatura_dx_dx":
            {
              try
              {
                val = clFunctionsGen.func_converti_string_to_db(strVal);
                if (val < trave.b) { trave.smussatura_dx_dx = val; }
                if (val == -1) { trave.smussatura_dx_dx = val; }
                if (val == -2) { trave.smussatura_dx_dx = val; }

              }
              catch
              {
              }
              break;
            }
          // Works like the right-hand depth, checked against h.
          case "smussatura_sx_dz":
            {
              try
              {
                val = clFunctionsGen.func_converti_string_to_db(strVal);
                if (val < trave.h) { trave.smussatura_sx_dz = val; }

              }
              catch
              {
              }
              break;
            }
          // Works like the right-hand width: the value must be below b, or be -1 or -2.
          case "smussatura_sx_dx":
            {
              try
              {
                val = clFunctionsGen.func_converti_string_to_db(strVal);
                if (val < trave.b) { trave.smussatura_sx_dx = val; }
                if (val == -1) { trave.smussatura_sx_dx = val; }
                if (val == -2) { trave.smussatura_sx_dx = val; }

              }
              catch
              {
              }
              break;
            }
        }
      }

      // Replace removes every "legno_" in the key. Numeric material properties set utente to 1.
      // The famiglia, lamellare_famiglia, tipo, nome and fhk_alfa keys leave that flag as it was.
      if (field.StartsWith("legno_"))
      {
        field = field.Replace("legno_", "");

        switch (field)
        {
          case "famiglia":
            trave.legno.famiglia = strVal;
            break;
          case "lamellare_famiglia":
            trave.legno.lamellare_famiglia = clFunctionsGen.func_converti_string_to_int(strVal);
            break;
          case "tipo":
            trave.legno.tipo = strVal;
            break;
          // Both "ro" and "rok" write the characteristic density rok.
          case "ro":
            trave.legno.rok = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "E005":
            trave.legno.E005 = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "E0m":
            trave.legno.E0m = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "E90m":
            trave.legno.E90m = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "fc0k":
            trave.legno.fc0k = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "fc90k":
            trave.legno.fc90k = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "fh0k":
            trave.legno.fh0k = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "fhk_alfa":
            trave.legno.fhk_alfa = clFunctionsGen.func_converti_string_to_db(strVal);
            break;
          case "fmk":
            trave.legno.fmk = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "ft0k":
            trave.legno.ft0k = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "ft90k":
            trave.legno.ft90k = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "fvk":
            trave.legno.fvk = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "Gm":
            trave.legno.Gm = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "nome":
            trave.legno.nome = strVal;
            break;
          case "rok":
            trave.legno.rok = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "frk":
            trave.legno.frk = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "E9005":
            trave.legno.E9005 = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "G05":
            trave.legno.G05 = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "Gr05":
            trave.legno.Gr05 = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;
          case "Grm":
            trave.legno.Grm = clFunctionsGen.func_converti_string_to_db(strVal);
            trave.legno.utente = 1;
            break;

          // Here the flag is set before the value, which gives the same end state as the other
          // cases.
          case "rom":
            trave.legno.utente = 1;
            trave.legno.rom = clFunctionsGen.func_converti_string_to_db(strVal);
            break;
        }
      }

      // Every path that reaches here returns the empty token, including unknown keys.
      return "";
    }


  }
}
