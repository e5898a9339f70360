/*
 * Holds print layout defaults as public, freely changeable fields: page and image widths, four
 * margins, table cell widths and padding, border and image options.
 */
namespace clClassi
{
    public class clStampaSetting
    {
        public string relazione = "default";
        public int Wimg = 580;
        public int page_W = 600;

        public int Margini_T = 20;
        public int Margini_B = 20;
        public int Margini_L = 20;
        public int Margini_R = 20;

        public double[] w_cell_intestazione = new double[] { 200, 180, 50 };
        public double w_cell_std = 100;
        public int cell_paddings = 2;

        /// <summary>
        /// Stores two border values in one string, separated by '|'.
        /// </summary>
        public string tabella_borders = "1|-1";
        public bool resize_images = true;
        public int imgs_posizione = 1;

        public bool stampa_img_2D_bw = true;
    }
}
