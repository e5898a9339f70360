/*
 * Applies one property-grid edit to a timber material object, setting the single field named by
 * voce from the edited value. The first method picks the target material itself: from its num
 * argument, from the number after a dash in PG1.Tag when num is 0, or from MatLegnoTmp when num is
 * 1000. The second method makes the same field update on a material the caller passes by ref, and
 * reports any exception in a message box. In both methods, setting classe puts utente to 0 and
 * setting any numeric property puts it to 1. Renaming rebuilds the "archivio materiali" tree view.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
namespace ixraVel
{
    public partial class frmMain : Form
    {
        #region Property grid
        /// <summary>
        /// Applies one property-grid edit, identified by the property name in voce, to the timber
        /// material numbered num in the archive. A num of 1000 selects the temporary material held
        /// in MatLegnoTmp instead of an archive entry.
        /// </summary>
        private void PG1_change_MaterialeLegno(string voce, int num, object value)
        {
            // A num of 0 means the caller gave no number, so it is read from the grid's Tag text.
            // A Tag of "legno-12" splits into "legno" and "12", giving num 12. Only the second
            // piece is used, so "a-3-7" gives 3. A Tag with no dash leaves num at 0.
            if (num == 0)
            {
                string[] nd = PG1.Tag.ToString().Split('-');

                if (nd.Length > 1)
                {
                    num = clFunctionsGen.func_converti_string_to_int(nd[1]);
                }
            }
            // Looks up the first archive entry whose numero equals num. The lookup runs even when
            // num is 1000.
            clMaterialeLegno mat = frmMain.ArchivioMaterialeLegno.Find(m => m.numero == num);
            // The temporary material replaces whatever the lookup returned. An archive entry
            // numbered 1000 is therefore never edited through this method.
            if (num == 1000)
                mat = MatLegnoTmp;
            // voce is compared exactly and case-sensitively with the names below. A name that
            // matches no case leaves the material unchanged.
            switch (voce)
            {
                case "descrizione":
                    // Text properties store value.ToString() directly, so value must not be null.
                    mat.descrizione = value.ToString();
                    break;
                case "nome":
                    // The name is assigned before the tree is rebuilt, so the rebuilt tree already
                    // shows the new name. The grid is then refilled for the same material number.
                    mat.nome = value.ToString();
                    compila_TV("archivio materiali");
                    TV1.Nodes.Find(mat.nome, true);
                    compila_PG1_matlegno(num, 0);
                    break;
                case "famiglia":
                    mat.famiglia = value.ToString();
                    break;
                case "tipo":
                    mat.tipo = value.ToString();
                    break;
                case "lamellare_famiglia":
                    // lamellare_famiglia is stored as an integer converted from the text, unlike
                    // the text-valued fields around it.
                    mat.lamellare_famiglia = clFunctionsGen.func_converti_string_to_int(value.ToString());
                    break;
                case "classe":
                    // Choosing a class sets utente to 0, while editing any numeric property sets
                    // it to 1. The flag therefore records which kind of edit came last. For
                    // example, editing fmk and then classe leaves utente at 0.
                    mat.classe = value.ToString();
                    mat.utente = 0;
                    break;
                case "E005":
                    // Each numeric case below converts the text through
                    // func_converti_string_to_db, stores it in the field of the same name, and
                    // sets utente to 1.
                    mat.E005 = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "E0m":
                    mat.E0m = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "E90m":
                    mat.E90m = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "fc0k":
                    mat.fc0k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "fc90k":
                    mat.fc90k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "fmk":
                    mat.fmk = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "ft0k":
                    mat.ft0k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "ft90k":
                    mat.ft90k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "fvk":
                    mat.fvk = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "Gm":
                    mat.Gm = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "rok":
                    mat.rok = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "frk":
                    mat.frk = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "E9005":
                    mat.E9005 = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "G05":
                    mat.G05 = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "Gr05":
                    mat.Gr05 = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "Grm":
                    mat.Grm = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
                case "rom":
                    mat.rom = clFunctionsGen.func_converti_string_to_db(value.ToString());
                    mat.utente = 1;
                    break;
            }
            // Writes the edited temporary material back to the field, keeping MatLegnoTmp as the
            // single owner of the unsaved material.
            if (num == 1000)
                MatLegnoTmp = mat;
        }
        /// <summary>
        /// Makes the same field updates as PG1_change_MaterialeLegno on a material supplied by the
        /// caller, with no lookup by number. Because mat is passed by ref, the caller's variable
        /// sees the changes whether clMaterialeLegno is a class or a struct.
        /// </summary>
        private void PG1_change_MaterialeLegno_legno(string voce, ref clMaterialeLegno mat, object value)
        {
            // Any exception raised while converting or assigning a value is caught below and not
            // rethrown, so the caller carries on after the message box closes.
            try
            {
                switch (voce)
                {
                    case "descrizione":
                        mat.descrizione = value.ToString();
                        break;
                    case "nome":
                        // Renaming here rebuilds only the tree. Unlike the first method, it does
                        // not call compila_PG1_matlegno to refill the grid.
                        mat.nome = value.ToString();
                        compila_TV("archivio materiali");
                        TV1.Nodes.Find(mat.nome, true);
                        break;
                    case "famiglia":
                        mat.famiglia = value.ToString();
                        break;
                    case "lamellare_famiglia":
                        // This list has the same cases as the first method's switch. Changing one
                        // list without the other makes the two edit paths behave differently.
                        mat.lamellare_famiglia = clFunctionsGen.func_converti_string_to_int(value.ToString());
                        break;
                    case "tipo":
                        mat.tipo = value.ToString();
                        break;
                    case "classe":
                        // As in the first method, classe resets utente to 0, and the numeric cases
                        // below set it to 1.
                        mat.classe = value.ToString();
                        mat.utente = 0;
                        break;
                    case "E005":
                        // In each numeric case the converted value is assigned before utente. If
                        // conversion throws, neither the field nor the flag changes.
                        mat.E005 = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "E0m":
                        mat.E0m = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "E90m":
                        mat.E90m = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "fc0k":
                        mat.fc0k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "fc90k":
                        mat.fc90k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "fmk":
                        mat.fmk = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "ft0k":
                        mat.ft0k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "ft90k":
                        mat.ft90k = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "fvk":
                        mat.fvk = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "Gm":
                        mat.Gm = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "rok":
                        mat.rok = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "frk":
                        mat.frk = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "E9005":
                        mat.E9005 = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "G05":
                        mat.G05 = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "Gr05":
                        mat.Gr05 = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "Grm":
                        mat.Grm = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                    case "rom":
                        mat.rom = clFunctionsGen.func_converti_string_to_db(value.ToString());
                        mat.utente = 1;
                        break;
                }
            }
            catch (Exception ex)
            {
                // The message puts the exception text on a new line after the fixed Italian
                // prefix.
                MessageBox.Show("impossibile aggiornare i dati del legno \n" + ex.Message);
            }
        }
        #endregion
    }
}
