using BriefFiniteElementNet.Elements;

namespace velroVia
{
    // A bar of the model read by frmSolver: its number in the file and its solver element.
    public class clBeam
    {
        public int numero;
        public BarElement bar;
        public double L;

        // Copies from the finished bar what the record keeps: its length.
        public void set_from_bar()
        {
            L = clFunctionGen.bar_get_Length(bar);
        }
    }
}
