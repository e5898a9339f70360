/*
 * Shows the parameters of an unione in the PG1 property grid, looked up by number with a fallback
 * to UnioneGlob, and leaves UnioneGlob set to that unione.
 */
using System.Windows.Forms;
namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        public void compila_PG1_parametriunione(int numUnione)
        {
            clUnione unione = new clUnione();
            unione = func_Find_unione(numUnione, ref unioni);
            // If the number is not found, the current UnioneGlob is used; if that is also null,
            // the grid is left untouched.
            if (unione == null)
            {
                unione = UnioneGlob;
            }
            if (unione == null)
            {
                return;
            }
            UnioneGlob = func_Find_unione(unione.numero, ref unioni);

            butPG1.Visible    = false;
            buttonPG1.Visible = false;
            PG1.Verbs.Clear();
            PG1.Categories.Clear();
            PG1.HelpVisible = true;
            PG1.Visible = true;
            // The tag holds the requested numUnione, even when the fallback unione has a different
            // numero.
            PG1.Tag = "parametriunione-" + numUnione.ToString();
            XtremePropertyGrid.PropertyGridItem v = PG1.AddCategory("Parametri geometrici e di verifica");
            v.Expanded = true;

            // The parameters are passed by ref, so the grid code can change the unione's own
            // Parametri.
            compila_PG1_parametri(ref  unione.Parametri, "paramUnione" );

        }
    }
}
