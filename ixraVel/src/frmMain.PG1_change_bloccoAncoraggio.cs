/*
 * Applies one property-grid edit to the anchorage block with the given number in the current
 * global union. It finds the block, converts the edited value from text, and writes it to the
 * matching field of the block or its anchor bolt. For a few keys it also keeps linked fields or
 * grid rows in step, or rebuilds and refreshes the grid. After the switch, keys that contain
 * "param|" or "paramancoraggio|" are sent to the block's parameter list, using the text after the
 * first '|'. Most cases swallow exceptions from conversion or assignment, so the field stays as it
 * was.
 */
using System;


using System.Windows.Forms;


namespace ixraVel
{
	//***************************************************************************
	/// <summary>
	/// Main Form Application
	/// </summary>
	public partial class frmMain : Form
	{
        //---------------------------------------------------------------------------------------
        private void PG1_change_bloccoAncoraggio(string voce, int numAncoraggio, System.Object value)
        {
            clBloccoPiastre bloccoGlob;

            //....in caso di bloccoAncoraggio, devo ricalcolarmi l'array di validit
            bloccoGlob = new clBloccoPiastre();
            // All edits act on the global union. With no union there is no block to update, so the
            // method returns before touching the grid.
            clUnione uu = UnioneGlob;
            if (uu == null) { return; }
            string[] split = voce.Split(new char[] { '|' });
            // Looks up the block by its number in the union's block array. If no block matches,
            // the edit is dropped, including any parameter routing further down.
            clBloccoAncoraggio b = func_Find_bloccoAncoraggio(numAncoraggio, ref uu.BlocchiAncoraggio);
            if (b == null) { return; }

            //....in caso di bloccoAncoraggio, aggiorno la sua geometria con il set che ho fatto sulla Property Grid
            if (b == null) { return; }
            // The switch matches the whole key. Parameter keys such as "param|name" match no case,
            // fall through default, and are handled after the switch.
            switch (voce)
            {
                // Net length and effective anchorage length are kept equal, and the companion grid
                // row is found by its numeric id and set to the same text. This case and the next
                // have no try, so a conversion exception leaves the method.
                case "tirafondo.Lnetta":
                    b.tirafondo.Lnetta = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    b.tirafondo.Leff_ancoraggio = b.tirafondo.Lnetta;
                    XtremePropertyGrid.IPropertyGridItem gi;
                    gi = PG1.FindItem(Convert.ToInt32("556688"));
                    if (gi != null) { gi.Value = value.ToString(); }
                    break;
                // This is the mirror of the case above: the effective length is copied back into
                // the net length and the other grid row is updated.
                case "tirafondo.Leff_ancoraggio":
                    b.tirafondo.Leff_ancoraggio = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    b.tirafondo.Lnetta = b.tirafondo.Leff_ancoraggio;
                    gi = PG1.FindItem(Convert.ToInt32("556689"));
                    if (gi != null) { gi.Value = value.ToString(); }
                    break;
                case "tirafondo.L":
                    try { b.tirafondo.L = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.Ftrd_ader_espl_descr":
                    try { b.tirafondo.Ftrd_ader_espl_descr = value.ToString(); }
                    catch { }
                    break;
                case "tirafondo.ancorante_Mrk0":
                    // The stored value is 1000 times the entered number, so an entry of 2.5 is
                    // stored as 2500.
                    try { b.tirafondo.ancorante_Mrk0 = 1000 * clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.ancorante_Nrd":
                    try { b.tirafondo.ancorante_Nrd = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.ancorante_Vrd":
                    try { b.tirafondo.ancorante_Vrd = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.ancorante_tipo":
                    try { b.tirafondo.ancorante_tipo = clFunctionsGen.func_converti_string_to_int(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.Ftrd_ader_espl":
                    try { b.tirafondo.Ftrd_ader_espl = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.d":
                    try
                    {
                        // The diameter is set first because both default methods and the
                        // resistance calculation run afterwards. Any ancorante_cmin or
                        // ancorante_smin entered earlier is overwritten by the defaults.
                        b.tirafondo.d = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        b.tirafondo.ancorante_cmin = b.tirafondo.ancorante_cmin_default(0);
                        b.tirafondo.ancorante_smin = b.tirafondo.ancorante_smin_default(0);
                        b.tirafondo.calcola_resistenza_tirafondo();
                    }
                    catch { }
                    break;
                case "tirafondo.uncino_L1":
                    try { b.tirafondo.uncino_L1 = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.uncino_r":
                    try { b.tirafondo.uncino_r = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.ancoraggio_tipo":
                    try
                    {
                        b.tirafondo.ancoraggio_tipo = clFunctionsGen.func_converti_string_to_int(value.ToString());
                        // Type 2 sets up the washer from the diameter. For example, with d = 20,
                        // dint becomes 21; dext is set to 60 only if it is below 30; H is set to 6
                        // only if it is below 6. With d = 16, H is raised to the ceiling of 4.8,
                        // which is 5.
                        if (b.tirafondo.ancoraggio_tipo == 2)       //vite singola, inizializzo rosetta
                        {
                            b.tirafondo.rondella.dint = b.tirafondo.d + 1;
                            if (b.tirafondo.rondella.dext < 1.5 * b.tirafondo.d)
                            {
                                b.tirafondo.rondella.dext = 3 * b.tirafondo.d;
                            }
                            if (b.tirafondo.rondella.H < 0.3 * b.tirafondo.d)
                            {
                                b.tirafondo.rondella.H = Math.Ceiling(0.3 * b.tirafondo.d);
                            }
                            b.tirafondo.rondella.esiste = 1;
                        }
                        // The grid is rebuilt after every type change, not only for type 2, so the
                        // rows shown match the new type. Unlike the class cases below, the first
                        // argument is -1 rather than the union number.
                        compila_PG1_bloccoancoraggio(-1, 1000, numAncoraggio);
                    }
                    catch { }
                    break;
                // These two cases write the rosetta object, which is separate from the rondella
                // that the type-2 branch sets up.
                case "tirafondo.rosetta.dext":
                    try { b.tirafondo.rosetta.dext = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.rosetta.H":
                    try { b.tirafondo.rosetta.H = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                // Edge distances, counts and pitches are stored only. Nothing is recalculated and
                // no grid row is refreshed here.
                case "tirafondi_dbordo_X":
                    try { b.tirafondi_dbordo_X = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondi_dbordo_Y":
                    try { b.tirafondi_dbordo_Y = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondi_numero_X":
                    try { b.tirafondi_numero_X = clFunctionsGen.func_converti_string_to_int(value.ToString()); }
                    catch { }
                    break;
                case "tirafondi_numero_Y":
                    try { b.tirafondi_numero_Y = clFunctionsGen.func_converti_string_to_int(value.ToString()); }
                    catch { }
                    break;
                case "tirafondi_passo_X":
                    try { b.tirafondi_passo_X = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondi_passo_Y":
                    try { b.tirafondi_passo_Y = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.cls_classe":
                    try
                    {
                        b.tirafondo.cls_classe = clFunctionsGen.func_converti_string_to_int(value.ToString());
                        // The grid is rebuilt from the union number and block number and then
                        // refreshed, so the rows that depend on the class show values for the new
                        // class.
                        compila_PG1_bloccoancoraggio(UnioneGlob.numero, 1000, b.numero);
                        PG1.Refresh();
                    }
                    catch { }
                    break;
                case "tirafondo.fck":
                    try { b.tirafondo.fck = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.acciaio_classe":
                    try
                    {
                        // Same rebuild-and-refresh as the concrete class case, here for the steel
                        // class.
                        b.tirafondo.acciaio_classe = clFunctionsGen.func_converti_string_to_int(value.ToString());
                        compila_PG1_bloccoancoraggio(UnioneGlob.numero, 1000, b.numero);
                        PG1.Refresh();
                    }
                    catch { }
                    break;
                case "tirafondo.fyk":
                    try { b.tirafondo.fyk = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.fuk":
                    try { b.tirafondo.fuk = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                // esiste is an integer flag; the type-2 branch above sets it to 1 when it
                // initialises the washer.
                case "tirafondo.rondella.esiste":
                    try { b.tirafondo.rondella.esiste = clFunctionsGen.func_converti_string_to_int(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.rondella.H":
                    try { b.tirafondo.rondella.H = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.ancorante_cmin":
                    // Any negative value other than -1 is rejected: the selected row goes back to
                    // the stored value and the method returns, skipping parameter routing. For
                    // example, -5 restores the old value, while -1 asks for the default.
                    double val = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    if (val < 0 && val != -1)
                    {
                        val = b.tirafondo.ancorante_cmin;
                        PG1.Selected.Value = val.ToString();
                        return;
                    }
                    if (val == -1)
                    {
                        // -1 stands for "use the default", so the value is recomputed and then
                        // shown in the row in place of -1.
                        val = b.tirafondo.ancorante_cmin_default(0);
                    }
                    b.tirafondo.ancorante_cmin = val;
                    PG1.Selected.Value = val.ToString();
                    break;
                case "tirafondo.ancorante_smin":
                    // Unlike the cmin case, this one parses the text of the selected grid row
                    // instead of the value argument. The rules are the same: negatives other than
                    // -1 are rejected, and -1 gives the default.
                    val = clFunctionsGen.func_converti_string_to_db(PG1.Selected.Value.ToString());
                    if (val < 0 && val != -1)
                    {
                        val = b.tirafondo.ancorante_smin;
                        PG1.Selected.Value = val.ToString();
                        return;
                    }
                    if (val == -1)
                    {
                        val = b.tirafondo.ancorante_smin_default(0);
                    }
                    b.tirafondo.ancorante_smin = val;
                    PG1.Selected.Value = val.ToString();
                    break;
                case "tirafondo.rondella.dext":
                    try { b.tirafondo.rondella.dext = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.rondella.dint":
                    try { b.tirafondo.rondella.dint = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.rondella.gioco":
                    try { b.tirafondo.rondella.gioco = clFunctionsGen.func_converti_string_to_db(value.ToString()); }
                    catch { }
                    break;
                // The washer type is stored as an integer. Changing it does not rebuild the grid.
                case "tirafondo.rondella.tipo":
                    try { b.tirafondo.rondella.tipo = clFunctionsGen.func_converti_string_to_int(value.ToString()); }
                    catch { }
                    break;
                case "tirafondo.rondella.descrizione":
                    try { b.tirafondo.rondella.descrizione = value.ToString(); }
                    catch { }
                    break;
                default:
                    break;
            }

            // Contains matches the marker anywhere in the key. This step runs after the switch,
            // even when a switch case has already handled the key.
            if ((voce.Contains("param|")) || (voce.Contains("paramancoraggio|")))
            {
                if (voce.Split(new char[] { '|' }).Length < 2) { return; }
                // Only the second segment is used as the parameter name. For example,
                // "paramancoraggio|k1|x" looks up "k1" and ignores "x".
                voce = voce.Split(new char[] { '|' })[1];
                clParametro pp = func_Find_parametro(voce, ref b.Parametri);
                // The parameter value is stored as text. If no parameter in the block has that
                // name, the edit is ignored.
                if (pp != null) { pp.value = value.ToString(); }
            }
        }
        //---------------------------------------------------------------------------------------
    }
}
