/*
 * Applies one property-grid edit to the matching object: a generic bar or a concrete bar inside a
 * joint, or a timber beam. Each handler takes the edited key (voce) and the raw grid value. It
 * finds the target object, turns the value into a string and converts it with the clFunctionsGen
 * helpers, then writes the field. Some keys then refresh derived data: the tree node, the grid
 * (the compila_PG1 family), floor loads through VD1, or the 3D view in VD2. The joint handlers
 * also reset the shared UnioneGlob on every lookup. The beam handler reads and writes
 * asta_legno_glob, PG1 and Glob_mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;


using System.Net.Mail;

namespace ixraVel
{
	/// <summary>
	/// Description of frmMain.
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{

        /// <summary>
        /// Finds the generic bar numTrave inside joint numUnione, then hands the edit to
        /// clFunctionsGen.PG1_change_astaGen along with the joint and the grid event. If numUnione
        /// is zero or negative, no lookup runs and caGen and unione reach that call as null.
        /// </summary>
        private void PG1_change_astaGen(string voce, int numTrave, int numUnione, object value, ref AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            clAstaGen caGen = null;
            clUnione unione = null;

            // Joint lookup: the joint is searched by number in unioni, and UnioneGlob is used if
            // the search fails. The handler stops silently when neither yields a joint.
            if (numUnione > 0)
            {
                unione = func_Find_unione(numUnione, ref unioni);
                if (unione == null) unione = UnioneGlob;
                if (unione == null) return;
                // UnioneGlob is reassigned from unioni using the found joint's number. Later
                // handlers that fall back on UnioneGlob therefore see the last joint edited here.
                UnioneGlob = func_Find_unione(unione.numero, ref unioni);

                caGen = clFunctionsGen.find_astaGen("", numTrave, ref unione.aste_gen);
                if (caGen == null) return;
            }

            // Both caGen and unione are passed by ref, so the callee may replace either object.
            clFunctionsGen.PG1_change_astaGen(ref caGen, voce, value, ref unione, ref e);
        }

        /// <summary>
        /// Writes one property of the concrete bar numTrave inside joint numUnione. The lookup and
        /// the fallback to UnioneGlob work as in PG1_change_astaGen. Keys of the form "param|name"
        /// update a named parameter instead of a fixed field.
        /// </summary>
        private void PG1_change_astaCA(string voce, int numTrave, int numUnione, object value)
        {
            clAstaCA ca = null;
            clUnione unione = null;

            if (numUnione > 0)
            {
                unione = func_Find_unione(numUnione, ref unioni);
                if (unione == null) unione = UnioneGlob; 
                if (unione == null) return;
                UnioneGlob = func_Find_unione(unione.numero, ref unioni);

                // The bar is matched by number only; the empty string is passed for the name. A
                // missing bar ends the edit with no message.
                ca = clFunctionsGen.func_Find_astaCA("", numTrave, ref unione.asteCA);
                if (ca == null) return;
            }

            // Any exception in the switch or the parameter block is swallowed, so the grid shows
            // no error. One case is numUnione <= 0, which leaves ca null, so the first field
            // access throws.
            try
            {

                // Each case converts value to text first. Numeric fields go through
                // func_converti_string_to_db or func_converti_string_to_int. Unknown keys match no
                // case and fall through to the parameter check below.
                switch (voce)
                {
                    // Name and description changes are copied to the tree node only in "nodi"
                    // mode, where the tree shows joints and their bars.
                    case "descrizione":
                        ca.descrizione = value.ToString();
                        if (Glob_mode == "nodi") func_update_treenode_asta_ca(ref ca);
                        break;
                    case "nome":
                        ca.nome = value.ToString();
                        if (Glob_mode == "nodi") func_update_treenode_asta_ca(ref ca);
                        break;
                    // The concrete class is set on the bar first. The grid is then refilled from
                    // the bar, and the class is copied to every anchor bolt (tirafondo) in the
                    // joint. This covers the standalone anchorage blocks and the anchorage of each
                    // plate block, so the whole joint ends up with one class.
                    case "cls_classe":
                        ca.cls_classe = clFunctionsGen.func_converti_string_to_int(value.ToString());
                        compila_PG1_astaCA(ca.numero);

                        // unione is null only when numUnione <= 0; in that case ca is also null
                        // and the earlier line has already thrown.
                        if (unione != null)
                        {
                            foreach (clBloccoAncoraggio blocco in unione.BlocchiAncoraggio)
                            {
                                blocco.tirafondo.cls_classe = ca.cls_classe;
                            }

                            foreach (clBloccoPiastre bloccoPiastre in unione.blocchiPiastre)
                            {
                                bloccoPiastre.Ancoraggio.tirafondo.cls_classe = ca.cls_classe;
                            }
                        }

                        break;
                    // fck follows the same pattern as the class. The bar's value is copied into
                    // each anchor bolt's fck. Unlike the class, the grid is not refilled, and its
                    // own catch keeps a failed copy from ending the method.
                    case "cls_fck":
                        try
                        {
                            ca.cls_fck = clFunctionsGen.func_converti_string_to_db(value.ToString());
                            if (unione != null)
                            {
                                foreach (clBloccoAncoraggio blocco in unione.BlocchiAncoraggio)
                                {
                                    blocco.tirafondo.fck = ca.cls_fck;
                                }

                                foreach (clBloccoPiastre bloccoPiastre in unione.blocchiPiastre)
                                {
                                    bloccoPiastre.Ancoraggio.tirafondo.fck = ca.cls_fck;
                                }
                            }                            
                        }
                        catch { }
                        break;
                    case "Rxy":
                        ca.Rxy = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        break;
                    case "b":
                        ca.b = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        break;
                    case "h":
                        ca.h = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        break;
                    case "esiste":
                        ca.esiste = clFunctionsGen.func_converti_string_to_int(value.ToString());
                        break;
                    case "L":
                        ca.L = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        break;
                    case "Ry":
                        ca.Rxy = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        break;
                    case "colonna":
                        ca.colonna = clFunctionsGen.func_converti_string_to_int(value.ToString());
                        break;
                }

                // Parameter keys look like "param|name". The part after the bar names an entry in
                // ca.Parametri, whose value is stored as text. If no parameter has that name,
                // nothing changes.
                if (voce.Contains("param|"))
                {
                    if (voce.Split('|').Length < 2) return;
                    voce = voce.Split('|')[1];

                    clParametro parametro1;

                    parametro1 = func_Find_parametro(voce, ref ca.Parametri);
                    if (parametro1 != null) parametro1.value = value.ToString();
                }                

            }
            catch { }

        }

        /// <summary>
        /// Writes one edited property of a timber beam, or of its wood material. It can also search
        /// for a bar by number, or rebuild the choice list of a grid cell. After most edits, when
        /// the grid is showing a timber bar in "nodi" mode, the beam is verified again and the view
        /// and grid are refreshed.
        /// </summary>
        private void PG1_change_trave_ref(string voce, ref clTrave trave, object value) 
        {
            if (trave == null) return;

            double a = 0; 

            // The second analysis-model link list is rebuilt from the members on the chosen
            // floor: the beams (Travi) for type "0", the posts (Pilastri) for type "1".
            if (voce == "CDS_asta3D_piano_2")
            {
                XtremePropertyGrid.PropertyGridItem item;
                XtremePropertyGrid.PropertyGridItem item2;
                int piano;

                // Both grid items are found by their numeric ids from Enumerazioni.TipoVoce_Trave.
                // One is the cell holding the member number, the other the cell holding the member
                // type.
                item = PG1.FindItem((int)(Enumerazioni.TipoVoce_Trave.CDS_asta3D_num_2));
                item2 = PG1.FindItem((int)(Enumerazioni.TipoVoce_Trave.CDS_asta3D_tipo_2));
                // An unboxing cast, so value must hold a boxed int. Anything else throws
                // InvalidCastException, and no catch covers it in this branch.
                piano = (int)value;

                if (struttura_platformframe != null && item != null && item2 != null)
                {
                    // The old choices are removed before the list is built, so an early return
                    // below leaves the number cell with none.
                    item.Constraints.Clear();

                    List<string> lst = new List<string>();

                    // The type cell holds "0" or "1" as text. Any other value adds nothing, and
                    // the list stays empty.
                    if (item2.Value.ToString() == "0")
                    {
                        foreach (clTrave trave2 in struttura_platformframe.Travi)
                        {
                            if (trave2.piano == piano)
                            {
                                lst.Add(trave2.CDS_asta2D_num);
                            }
                        }
                    }

                    if (item2.Value.ToString() == "1")
                    {
                        foreach (clTrave trave2 in struttura_platformframe.Pilastri)
                        {
                            if (trave2.piano == piano)
                            {
                                lst.Add(trave2.CDS_asta2D_num);
                            }
                        }
                    }

                    // If the floor has no such members, or more than 30, no choices are offered. The type
                    // cell is cleared and the number cell keeps no constraints.
                    if (lst.Count == 0 || lst.Count > 30)
                    {
                        item2.Value = "";
                        return;
                    }

                    // Each member number is added as both the shown text and the stored value of a
                    // choice. For example, floor 2 with beams "12" and "15" offers exactly those
                    // two entries.
                    foreach (string num in lst)
                    {
                        item.Constraints.Add(num, num);
                    }
                }

            }
            else if (voce == "CDS_asta3D_numero_2")
            {
            }
            else if (voce == "tipo_2")
            {
            }
            else
            {
                // Every key other than the three checked above lands here. The keys
                // CDS_asta3D_numero_2 and tipo_2 change nothing, and matching them keeps them out
                // of this branch.
                int indice;
                List<clTrave> travi;

                // A search key: the entered number selects a timber bar from aste_legno, and trave
                // is not changed. The found bar becomes asta_legno_glob, then it is verified,
                // shown in the grid and drawn in VD2. The method returns early, so the
                // end-of-method refresh is skipped.
                if (voce == "asta.numero_search")
                {
                    indice = clFunctionsGen.func_converti_string_to_int(value.ToString());
                    // The search is by number alone; the empty name and the four zeros leave the
                    // other criteria unset.
                    asta_legno_glob = clFunctionsGen.func_Find_asta("", indice, 0, 0, 0, 0, ref aste_legno);
                    if (asta_legno_glob == null)
                    {
                        MessageBox.Show("Asta " + indice.ToString() + " non presente.");
                        return;
                    }

                    travi = null;
                    // The null list passed by ref is the beam list argument the verifier expects
                    // here. The flags select a full check without the extra step that the final
                    // refresh requests with 1.
                    verifica_aste_legno(ref travi, ref asta_legno_glob, true, false, 0, 0);
                    compila_PG1_asta_legno(ref asta_legno_glob, 0);
                    disegna_asta_3D(asta_legno_glob, ref VD2, false, false, true);
                    return;
                }

                // Any exception in the switches below is shown to the user. Execution then
                // continues to the final refresh rather than returning.
                try
                {

                    switch (voce)
                    {
                        
                        // The service class is stored on the beam and also on its wood material,
                        // keeping both in step.
                        case "classe_servizio":
                            trave.classe_servizio = clFunctionsGen.func_converti_string_to_int(value.ToString());
                            trave.legno.classe_servizio = trave.classe_servizio;
                            break;

                        case "descrizione":
                            trave.descrizione = value.ToString();
                            if (Glob_mode == "nodi" && UnioneGlob != null) func_update_treenode_trave_legno_U(ref trave);
                            break;
                        case "nome":
                            // Dots are removed from the name, so "T.1.2" is stored as "T12".
                            trave.nome = value.ToString().Replace(".","");
                            if (Glob_mode == "nodi" && UnioneGlob != null) func_update_treenode_trave_legno_U(ref trave);
                            break;
                        case "esiste":
                            trave.esiste = clFunctionsGen.func_converti_string_to_int(value.ToString());
                            // Unlike name and description, this refresh runs regardless of mode or
                            // UnioneGlob.
                            func_update_treenode_trave_legno_U(ref trave);
                            break;
                        case "forma":
                            trave.forma = clFunctionsGen.func_converti_string_to_int(value.ToString());
                            break;
                        case "priorita_taglio":
                            trave.priorita_taglio = clFunctionsGen.func_converti_string_to_int(value.ToString());
                            break;
                        case "classe":
                            // The warning compares text with spaces removed and lowercased, so "GL
                            // 36h" and "gl36c" both trigger it. The class is still applied
                            // afterwards.
                            if (value.ToString().Replace(" ", "").ToLower().StartsWith("gl36")) 
                            {
                                MessageBox.Show("Attenzione! La classe " + value.ToString() + " non è più prevista nella classificazione secondo la nuova norma EN 14080:2013 attualmente in vigore"); 
                            }
                            // utente is cleared on the current material, then the whole material
                            // is replaced by one built from the class number and
                            // ArchivioMaterialeLegno. Any per-field edits made before are
                            // discarded.
                            trave.legno.utente = 0;
                            // aggiorno anche se mancano alcune caratteristiche
                            trave.legno = clFunctionsGen.legno_definisci_materiale_da_classe("", clFunctionsGen.func_converti_string_to_int(value.ToString()),
                                                                                             ref ArchivioMaterialeLegno);
                            break;
                        case "legno.classe":
                            if (value.ToString().Replace(" ", "").ToLower().StartsWith("gl36"))
                            {
                                MessageBox.Show("Attenzione! La classe " + value.ToString() + " non è più prevista nella classificazione secondo la nuova norma EN 14080:2013 attualmente in vigore");
                            }
                            trave.legno.utente = 0;
                            // aggiorno anche se mancano alcune caratteristiche
                            trave.legno = clFunctionsGen.legno_definisci_materiale_da_classe("", clFunctionsGen.func_converti_string_to_int(value.ToString()), 
                                                                                             ref ArchivioMaterialeLegno);
                            // Only the "legno.classe" key re-checks the wood data after the
                            // material is replaced; "classe" does not.
                            func_verifica_legno_trave(trave);
                            break;
                        case "Rxy":
                            trave.Rxy = clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "Rxz":
                            trave.Rxz = clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "b":
                            trave.b = clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "h":
                            trave.h = clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "L":
                            trave.L = clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "alfa_rifollamento":
                            trave.alfa_rifollamento = clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        // The entered member reference goes into both the 3D and 2D number fields.
                        // For example, "12;15" is kept as the multi-select list too, while "12"
                        // clears that list. The segment (tratto) is cleared, and
                        // cerca_dati_trave_Gen reloads the beam data from the new reference.
                        case "CDS_asta3D_num":
                            {
                                int indice2;
                                string valorenew;
                                string valorenew_multiselect = "";

                                indice2 = clFunctionsGen.func_converti_string_to_int(value.ToString());
                                valorenew = value.ToString();

                                if (clFunctionsGen.string_check_if_contains_characters(value.ToString(), ";"))
                                {
                                    valorenew_multiselect = valorenew;
                                }

                                trave.CDS_asta3D_num = valorenew;
                                trave.CDS_asta2D_num = valorenew;
                                trave.CDS_asta3D_num_multiselect = valorenew_multiselect;
                                trave.CDS_asta3D_tratto = "";
                                cerca_dati_trave_Gen(trave, true);
                            }
                            break;
                        // Changing the floor invalidates the segment and the multi-selection, so
                        // both are cleared before the data is reloaded.
                        case "CDS_asta3D_piano":
                            trave.CDS_asta3D_piano = value.ToString();
                            trave.CDS_asta3D_tratto = "";
                            trave.CDS_asta3D_num_multiselect = "";

                            cerca_dati_trave_Gen(trave, true);
                            break;
                        case "CDS_asta3D_tipo":
                            {
                                // Grid code "0" maps to "trave" and "1" to "pilastro". Any other
                                // code leaves the type empty before the reload.
                                trave.CDS_asta3D_tipo = "";
                                if (value.ToString() == "0") trave.CDS_asta3D_tipo = "trave";
                                if (value.ToString() == "1") trave.CDS_asta3D_tipo = "pilastro";
                                trave.CDS_asta3D_num_multiselect = "";

                                cerca_dati_trave_Gen(trave, true);
                            }
                            break;
                        // Same as CDS_asta3D_num, except the multi-selection is always cleared,
                        // even when the text contains ';'.
                        case "CDS_asta2D_num":
                            trave.CDS_asta3D_num = value.ToString();
                            trave.CDS_asta2D_num = value.ToString();
                            trave.CDS_asta3D_tratto = "";
                            trave.CDS_asta3D_num_multiselect = "";

                            cerca_dati_trave_Gen(trave, true);
                            break;
                        case "CDS_nodoIn":
                            trave.CDS_nodoIn = clFunctionsGen.func_converti_string_to_int(value.ToString());

                            cerca_dati_trave_Gen(trave, true);
                            break;
                        case "Ry":
                            trave.Rxy = clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "scostamenti_fili_0":
                            // Offsets are stored at ten times the entered number; for example, 2.5
                            // becomes 25.
                            trave.scostamenti_fili[0] = 10 * clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "scostamenti_fili_1":
                            trave.scostamenti_fili[1] = 10 * clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "scostamenti_fili_2":
                            trave.scostamenti_fili[2] = 10 * clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "scostamenti_fili_3":
                            trave.scostamenti_fili[3] = 10 * clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "scostamenti_z_sup_0":
                            trave.scostamenti_z_sup[0] = 10 * clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "scostamenti_z_sup_1":
                            trave.scostamenti_z_sup[1] = 10 * clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "PinX":
                            // Start and end coordinates are stored at 1000 times the entered
                            // number; for example, 1.2 becomes 1200.
                            trave.Pin[0] = 1000 * clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "PinY":
                            trave.Pin[1] = 1000 * clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "PinZ":
                            trave.Pin[2] = 1000 * clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "PfinX":
                            trave.Pfin[0] = 1000 * clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "PfinY":
                            trave.Pfin[1] = 1000 * clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        case "PfinZ":
                            trave.Pfin[2] = 1000 * clFunctionsGen.func_converti_string_to_db(value.ToString());
                            break;
                        // The entered ratio sets the deflection limit as span divided by ratio.
                        // For example, L = 5000 with 300 gives 16.67, and when Ltravever is
                        // positive it replaces L (4800 / 300 = 16). A ratio of 0 gives an infinite
                        // double and then the marker -1. Floor loads are then recomputed and the
                        // loads grid is refilled.
                        case "freccia_rLsplim":
                            double frecciarlspim;
                            frecciarlspim = clFunctionsGen.func_converti_string_to_db(value.ToString());
                            // A negative entry is stored as 0 in the ratio field.
                            if (frecciarlspim < 0) 
                            {
                                trave.freccia_rLsplim = 0;
                            }
                            else
                            {
                                trave.freccia_rLsplim = frecciarlspim;
                            }

                            // Double division does not throw; dividing by 0 gives infinity or NaN,
                            // which the zero check below replaces.
                            trave.freccia_lim = trave.L / frecciarlspim;

                            if (trave.Ltravever > 0)
                            {
                                trave.freccia_lim = trave.Ltravever / frecciarlspim;
                            }

                            if (frecciarlspim == 0)
                            {
                                trave.freccia_lim = -1;
                            }

                            trave.calcola_carichi_da_solaio(ref VD1);
                            compila_PG1("carsoltrave", trave.numero, 0);

                            break;
                        // Same steps as freccia_rLsplim, applied to the fields with the _el
                        // suffix.
                        case "freccia_rLsplim_el":
                            double frecciarlspimel;
                            frecciarlspimel = clFunctionsGen.func_converti_string_to_db(value.ToString());
                            if (frecciarlspimel < 0)
                            {
                                trave.freccia_rLsplim_el = 0; 
                            }
                            else
                            {
                                trave.freccia_rLsplim_el = frecciarlspimel;
                            }                            

                            trave.freccia_lim_el = trave.L / frecciarlspimel;

                            if (trave.Ltravever > 0)
                            {
                                trave.freccia_lim_el = trave.Ltravever / frecciarlspimel;
                            }

                            if (frecciarlspimel == 0)
                            {
                                trave.freccia_lim_el = -1;
                            }

                            trave.calcola_carichi_da_solaio(ref VD1);
                            compila_PG1("carsoltrave", trave.numero, 0);

                            break;
                        // The shear-deformation option is an integer. Changing it recomputes floor
                        // loads and refills the loads grid in the same way as the deflection
                        // ratios.
                        case "freccia_def_taglio":
                            trave.freccia_def_taglio = clFunctionsGen.func_converti_string_to_int(value.ToString());

                            trave.calcola_carichi_da_solaio(ref VD1);
                            compila_PG1("carsoltrave", trave.numero, 0);

                            break;
                    }

                    // Keys look like "paramtrave|name". A key without a bar returns before any
                    // change or refresh. Otherwise voce becomes the name alone, and the "legno_"
                    // and "AstaU_" checks below test that name. For example,
                    // "paramtrave|legno_fmk" sets both the parameter and the material's fmk.
                    if (voce.Contains("paramtrave"))
                    {
                        if (voce.Split('|').Length < 2) return;
                        voce = voce.Split('|')[1];

                        clParametro parametro1;

                        // The parameter text is stored before the checks below, so it keeps the
                        // entered value even when a bevel size is rejected.
                        parametro1 = func_Find_parametro(voce, ref trave.Parametri);
                        if (parametro1 != null) parametro1.value = value.ToString();

                        switch (voce)
                        {
                            case "Ry":
                                // Degrees are converted to radians, so 90 gives π/2, and the beam
                                // matrix is rotated about Y by that angle.
                                a = clFunctionsGen.func_converti_string_to_db(value.ToString()) * PI / 180; 
                                // An unboxing cast that requires value to be a boxed double.
                                // Otherwise it throws before the rotation, and the outer catch
                                // shows the message.
                                trave.Rxy = (double)value;
                                trave.MatrX.RotateY(a);
                                break;
                            case "smussatura_dx_dz":
                                // A bevel depth is accepted only when it is below the section
                                // height h. Other values leave the field unchanged with no
                                // message.
                                try
                                {
                                    a = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                    if (a < trave.h) trave.smussatura_dx_dz = a;                                    
                                }
                                catch
                                { }
                                break;
                            case "smussatura_dx_dx":
                                try
                                {
                                    a = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                    if (a < trave.b) trave.smussatura_dx_dx = a;
                                    // Widths are bounded by b, except that -1 and -2 are always
                                    // accepted whatever b is.
                                    if (a == -1) trave.smussatura_dx_dx = a; 
                                    if (a == -2) trave.smussatura_dx_dx = a; 
                                }
                                catch
                                { }
                                break;
                            case "smussatura_sx_dz":
                                try
                                {
                                    a = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                    if (a < trave.h) trave.smussatura_sx_dz = a; 
                                }
                                catch
                                { }
                                break;
                            case "smussatura_sx_dx":
                                try
                                {
                                    a = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                    if (a < trave.b) trave.smussatura_sx_dx = a;
                                    if (a == -1) trave.smussatura_sx_dx = a; 
                                    if (a == -2) trave.smussatura_sx_dx = a; 
                                }
                                catch
                                { }
                                break;
                        }
                    }

                    // Keys beginning "legno_" set wood properties. Each case takes the entered
                    // value, parsed as a number where the property is numeric.
                    if (voce.StartsWith("legno_"))
                    {
                        // The prefix is removed, and the rest picks the material property. Text
                        // properties are stored as entered, and the others are parsed as double or
                        // int.
                        voce = voce.Replace("legno_", "");

                        switch (voce)
                        {
                            case "famiglia":
                                trave.legno.famiglia = value.ToString();
                                break;
                            case "lamellare_famiglia":
                                trave.legno.lamellare_famiglia = clFunctionsGen.func_converti_string_to_int(value.ToString());
                                break;
                            case "tipo":
                                trave.legno.tipo = value.ToString();
                                break;      
                            // "ro" and "rok" both write rok.
                            case "ro":
                                trave.legno.rok = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "E005":
                                trave.legno.E005 = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "E0m":
                                trave.legno.E0m = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "E90m":
                                trave.legno.E90m = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "fc0k":
                                trave.legno.fc0k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "fc90k":
                                trave.legno.fc90k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "fh0k":
                                trave.legno.fh0k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "fhk_alfa":
                                trave.legno.fhk_alfa = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "fmk":
                                trave.legno.fmk = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "ft0k":
                                trave.legno.ft0k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "ft90k":
                                trave.legno.ft90k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "fvk":
                                trave.legno.fvk = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "Gm":
                                trave.legno.Gm = clFunctionsGen.func_converti_string_to_db(value.ToString());
                                break;
                            case "nome":
                                trave.legno.nome = value.ToString(); 
                                break;
                            case "rok":
                                trave.legno.rok = clFunctionsGen.func_converti_string_to_db(value.ToString()); 
                                break;
                            case "frk":
                                trave.legno.frk = clFunctionsGen.func_converti_string_to_db(value.ToString()); 
                                break;
                            case "E9005":
                                trave.legno.E9005 = clFunctionsGen.func_converti_string_to_db(value.ToString()); 
                                break;
                            case "G05":
                                trave.legno.G05 = clFunctionsGen.func_converti_string_to_db(value.ToString()); 
                                break;
                            case "Gr05":
                                trave.legno.Gr05 = clFunctionsGen.func_converti_string_to_db(value.ToString()); 
                                break;
                            case "Grm":
                                trave.legno.Grm = clFunctionsGen.func_converti_string_to_db(value.ToString()); 
                                break;                      
                            case "rom":
                                 trave.legno.rom = clFunctionsGen.func_converti_string_to_db(value.ToString()); 
                                break;   
                        }

                    }

                    // The key suffix selects a slot in Carichi_opt_verifica_carichi. For example,
                    // "..._3" sets slot 3, and suffixes outside 0–5 return with no change. The
                    // option is stored on trave, but the check and the grid refill run on
                    // asta_legno_glob. The early return then skips the final refresh.
                    if (voce.StartsWith("AstaU_Carichi_opt_verifica_carichi_"))
                    {
                        voce = voce.Replace("AstaU_Carichi_opt_verifica_carichi_", "");

                        indice = clFunctionsGen.func_converti_string_to_int(voce);
                        if (indice < 0 || indice > 5) return; 

                        trave.Carichi_opt_verifica_carichi[indice] = 
                            clFunctionsGen.func_converti_string_to_int(value.ToString());

                        travi = null;
                        verifica_aste_legno(ref travi, ref asta_legno_glob, true, false, 1, 0);
                        compila_PG1_asta_legno(ref asta_legno_glob, 0);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // The message includes the exception text; the final refresh below still runs.
                    MessageBox.Show("Impossibile aggiornare i dati della trave.\n " + ex.Message);
                }

                // verifico le aste
                if (PG1.Tag != null && PG1.Tag.ToString().StartsWith("asta_legno") && Glob_mode == "nodi")
                {
                    // The refresh runs only when the grid's Tag shows a timber bar and the mode is
                    // "nodi". It verifies trave with option 1 and redraws asta_legno_glob in VD2.
                    // Last, it refills the grid from trave.
                    travi = null;
                    verifica_aste_legno(ref travi, ref trave, true, false, 1, 0);

                    disegna_asta_3D(asta_legno_glob, ref VD2, false, false, true);
                    compila_PG1_asta_legno(ref trave, 0);
                }

            }
        }

	}	

}
