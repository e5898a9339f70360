/*
 * Saves an image of the VD drawing control by capturing the process's main window with
 * PrintWindow, cropping the capture to the control's on-screen area, optionally trimming white
 * space, and writing the result as PNG to the given file name. Before the capture it hides the WCS
 * axis and the grid status option, zooms, and can recolour the layers black. Afterwards it
 * restores the axis and the layer colours and redraws. It returns the file name on success, ""
 * when the window has no area or an error occurs, and null when the crop area is empty.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Diagnostics;


namespace ixraVel
{
    public class clBitmap
    {
        /// <summary>
        /// Sequential layout matches the Win32 RECT so GetWindowRect can fill it; the edges are in
        /// screen coordinates.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;        // x position of upper-left corner
            public int Top;         // y position of upper-left corner
            public int Right;       // x position of lower-right corner
            public int Bottom;      // y position of lower-right corner
        }

        [DllImport("user32.dll")]

        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// With flag 0, PrintWindow renders the whole window, frame included, into the supplied
        /// device context rather than only its client area.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool PrintWindow(IntPtr hwnd, IntPtr hdcBlt, int nFlags);

        /// <summary>
        /// iblack of -1 defers to the print setting, and 1 forces black layers. The dist_*
        /// arguments are recomputed inside the method before they are used.
        /// </summary>
        public static string Create_Bitmap_VD(string filename, ref AxVDProLib5.AxVDPro VD, clStampaSetting StampaSetting_Gen, int tstop_VD1_strutturaPF_h, int tstop_VD1_unioni_h, int iblack, int dist_top, int dist_bottom, int dist_right, int dist_left, bool bTrimWhiteSpaces)
        {
            try
            {
                //i bitmapblt dei wnd non tengono conto dei controlli dskgraph
                bool DO_PrintScreen = false;

                // The current axis mode is kept so it can be put back once the image is saved.
                VDProLib5.VdConstUCSIcon iCS = (VDProLib5.VdConstUCSIcon)VD.ShowWCSAxis;
                VD.ShowWCSAxis = (VDProLib5.VdConstUCSIcon)0;

                VD.StatusBarOptionGrid = false;
                VD.CommandAction.Zoom("E", null, null);


                // Example: with iblack -1 and stampa_img_2D_bw true, iblack becomes 1, so the
                // layers are painted black and their colours are reloaded from file later.
                if (iblack == -1 && StampaSetting_Gen.stampa_img_2D_bw)
                    iblack = 1;
                if (iblack == 1)
                    clFunctionDisegna.imposta_colorlayers_nero_VD(ref VD, "");



                IntPtr windowHandle = VD.Handle;
                RECT rct;
                // The crop offsets below are all measured from this window's rectangle, so the
                // capture and the offsets must refer to the same window.
                IntPtr wnd_parent = Process.GetCurrentProcess().MainWindowHandle;
                GetWindowRect(wnd_parent, out rct);
                int width = rct.Right - rct.Left;
                int height = rct.Bottom - rct.Top;
                // A zero width or height returns "" before a Bitmap is created, since a zero-sized
                // Bitmap cannot be constructed.
                if (width * height == 0)
                {
                    return "";
                }


                Bitmap parentBmp = new Bitmap(width, height);
                using (Graphics graphics = Graphics.FromImage(parentBmp))
                {
                    // The borrowed HDC must be released before the Graphics is disposed; the
                    // finally releases it even if PrintWindow throws.
                    IntPtr hdc = graphics.GetHdc();
                    try
                    {
                        PrintWindow(wnd_parent, hdc, 0);  //PW_CLIENTONLY =0x00000001
                    }
                    finally
                    {
                        graphics.ReleaseHdc(hdc);
                    }
                }


                double[] bound = (double[])VD.ActiveDocument.GetBoundExtends();
                int Wwidth = VD.Width;
                int Wheight = VD.Height;
                int x1 = VD.Location.X; int y1 = VD.Location.X;
                x1 += VD.Parent.Parent.Parent.Location.X; y1 += VD.Parent.Parent.Parent.Location.Y;
                dist_top = y1; dist_left = x1;
                dist_bottom = height - VD.Height;
                dist_right = width - VD.Width - dist_left;
                if (dist_right < 0) dist_right = 0; if (dist_right > width) dist_right = 0;
                if (dist_left < 0) dist_left = 0; if (dist_left > width) dist_left = 0;
                if (dist_top < 0) dist_top = 0; if (dist_top > height) dist_top = 0;
                if (dist_bottom < 0) dist_bottom = 0; if (dist_bottom > height) dist_bottom = 0;



                // The control's screen origin minus the window's top-left gives its offset inside
                // the capture. Example: window at (100,50), control at (300,150), window 1200×900,
                // control 800×600 gives dist_left 200, dist_top 100, dist_right 200 and
                // dist_bottom 200.
                Point prTopLeft = VD.PointToScreen(Point.Empty);
                VD.PointToClient(prTopLeft);

                dist_top = prTopLeft.Y - rct.Top;
                dist_left = prTopLeft.X - rct.Left;
                dist_bottom = height - VD.Height - dist_top;
                dist_right = width - VD.Width - dist_left;



                // The two given heights are cut from the top of the crop and 20 pixels from the
                // bottom. Continuing the example with heights summing to 60, dist_top becomes 160
                // and dist_bottom 220.
                int distH_unioni = tstop_VD1_strutturaPF_h + tstop_VD1_unioni_h;
                int distH_status = 20;

                dist_top = dist_top + distH_unioni;
                dist_bottom = dist_bottom + distH_status;

                // Index 0 and 1 are the drawing's minimum x and y, and 2 and 3 its maximum, so
                // these differences give its size.
                double disegnoH = bound[3] - bound[1];
                double disegnoW = bound[2] - bound[0];

                double relDa = disegnoH / height;
                if (height == 0) relDa = 1;
                double relA = disegnoW / width;
                if (width == 0) relA = 1;
                double fattore, diffy;
                if (relDa > relA)
                {
                    // relDa e' quello che deve dominare , 
                    // il diseg deve coprire tutta altezza
                    fattore = relA / relDa;
                    diffy = Math.Floor(0.5 * height * fattore);
                }
               

                // The crop size is the window size less the margins, clamped to between 0 and the
                // control's size. In the example, tr_h = 900 − 160 − 220 = 520.
                int tr_h = height - dist_top - dist_bottom;
                int tr_w = width - dist_left - dist_right;
                if (tr_h < 0) tr_h = 0;
                if (tr_w < 0) tr_w = 0;
                if (tr_h > VD.Size.Height) tr_h = VD.Size.Height;
                if (tr_w > VD.Size.Width) tr_w = VD.Size.Width;
                // null, unlike "", signals that the margins leave nothing to crop.
                if (tr_w == 0 || tr_h == 0)
                    return null;

                Rectangle cloneRect = new Rectangle(dist_left, dist_top, tr_w, tr_h);

                Bitmap bmpImage = null;
                try
                {
                    // Clone throws when the rectangle reaches outside the capture. DO_PrintScreen
                    // is false here, so the catch shows no message and bmpImage stays null, which
                    // gives "" below.
                    bmpImage = parentBmp.Clone(cloneRect, parentBmp.PixelFormat);
                }
                catch (Exception ex)
                {
                    if (DO_PrintScreen)
                        MessageBox.Show("Errore durante il ritaglio dello screenshot del controllo:\n " + ex.Message);
                }
                finally
                {
                    // The full capture is no longer needed once the crop exists, whether or not
                    // cloning succeeded.
                    parentBmp.Dispose();
                }

                if (bmpImage == null) return "";

                System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Png;
                string nome = "";
                if (filename != "")
                    nome = filename;


                if (nome.ToLower().EndsWith(".bmp"))
                    format = System.Drawing.Imaging.ImageFormat.Bmp;
                if (nome.ToLower().EndsWith(".jpg"))
                    format = System.Drawing.Imaging.ImageFormat.Jpeg;
                if (nome.ToLower().EndsWith(".jpeg"))
                    format = System.Drawing.Imaging.ImageFormat.Jpeg;
                if (nome.ToLower().EndsWith(".gif"))
                    format = System.Drawing.Imaging.ImageFormat.Gif;
                if (nome.ToLower().EndsWith(".giff"))
                    format = System.Drawing.Imaging.ImageFormat.Gif;
                if (nome.ToLower().EndsWith(".png"))
                    format = System.Drawing.Imaging.ImageFormat.Png;

                Bitmap bmpImageTrim = null;
                bool bSalvata = false;

                try
                {
                    // bSalvata records that the trimmed image was written. If trimming returns
                    // null or throws, the untrimmed crop is saved instead at the !bSalvata check.
                    if (bTrimWhiteSpaces)
                    {
                        bmpImageTrim = bmpImage.TrimWhiteSpace();

                        if (bmpImageTrim != null)
                        {
                            bmpImageTrim.Save(nome, System.Drawing.Imaging.ImageFormat.Png);
                            bmpImageTrim.Dispose();
                            bmpImage.Dispose();
                            bSalvata = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (DO_PrintScreen)
                        MessageBox.Show("Errore durante il TRIM dello screenshot del controllo:\n " + ex.Message);

                }

                if (!bSalvata)
                {
                    bmpImage.Save(nome, System.Drawing.Imaging.ImageFormat.Png);
                    bmpImage.Dispose();
                }



                // The layer colours are restored only when they were blackened above.
                VD.ShowWCSAxis = iCS;
                if (iblack == 1)
                    clFunctionsGen.VD_layers_colorstring_set_from_file(ref VD);

                VD.Refresh();
                VD.Redraw();


                return nome;

            }
            catch (Exception ex)
            {
                // Any failure in the steps above ends here. After the message, the layer colours
                // are restored, the control is redrawn, and "" is returned.
                MessageBox.Show("Impossibile salvare l'immagine:\n" + ex.Message, "salva immagine VD1", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            if (iblack == 1)
                clFunctionsGen.VD_layers_colorstring_set_from_file(ref VD);



            VD.Refresh();
            VD.Redraw();
            return "";
        }



    }
}
