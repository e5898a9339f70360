/*
 * Static entry points of clFunctionDisegna that start joint checks, draw a structure mesh into a
 * drawing control and record memory use around a bulk drawing, plus a Bitmap extension that crops
 * white borders. The verifica_unione_* methods share one guard order: joint, then VD2D, then VD3D,
 * then the material archive. They return a short code for the first missing input, "" on success,
 * or "err" after showing an exception in a message box. Along the way they create empty lists on
 * the joint they receive. Mesh_disegna_3D clears the 3D view, asks clMath.mesh_from_struttura for
 * a UnifiedMesh and adds its nodes, quads, triangles and lines as labelled entities. The static
 * fields hold layer names, block names and drawing settings shared across the partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml.Resolvers;
using System.Windows;
using System.Security.Cryptography;
namespace ixraVel
{
    partial class clFunctionDisegna
    {
        double[] P0 = new double[3];
        /// <summary>
        /// Per-instance view settings. VisZoom holds "E", the same argument TestMemoryRef passes to
        /// CommandAction.Zoom.
        /// </summary>
        internal string VisRender = "SHADEON";
        internal string Vis3D = "VISW";
        internal string VisZoom = "E";
        ///<summary>
        ///Funzioni che disegnano particolari, anche in VD3D
        /// </summary>

        #region "global variabiles"
        public static string Glob_mode = "";
        public static string Glob_mode2 = "";
        public static double DimDist = 0;
        public static string FileDataDrawig = "";
        /// <summary>
        /// Block names are plain mutable statics, so changing one at run time affects every later
        /// drawing that looks the block up by that name.
        /// </summary>
        public static string blkHatchConcrete_name = "blkHatchConcrete";
        public static string blk_sist_rif_asta_name = "blkSistRifAsta";
        public static string blkvite_2D_filetto_name = "libblk_vite_00";
        public static string blkvite_2D_testa_name = "";
        public static string blkCarico_forza_name = "libblk_forza_01";
        public static string blkCarico_momento_name = "libblk_momento_01";
        public static string libblk_dado_std_d1_name = "libblk_dado_std_d1_2";
        public static string libblk_dado_std_d1_top_name = "libblk_dado_std_d1_top";
        public static string libblk_testa_bullone_top_std_d1_name = "libblk_testa_bullone_top_std_d1";
        public static string libblk_testa_bullone_std_d1_name = "libblk_testa_bullone_std_d1";
        public static string blkdadoname = "LIBBLK_DADO_STD_1";
        public static int Text_size = 50;
        public static double distDis = 500;
        public static double scala_dis_Forze = 100;

        public static double PenWidth = 0; //largezza linee
        public static double linescale = 30; //scala tipo di linea

        /// <summary>
        /// Layer names assigned to an entity's LayerName. Mesh_disegna_3D puts every mesh entity it
        /// adds on Layer_pareti.
        /// </summary>
        public static string Layer_quote = "quote";
        public static string Layer_linee_costruzione = "linee_costruzione";
        public static string Layer_tratteggio = "campiture";
        public static string Layer_testi = "testi";
        public static string Layer_sezioni = "sezioni";
        public static string Layer_carichi = "carichi";
        public static string Layer_fili = "fili_fissi";
        public static string Layer_pannelli = "pannelli";
        public static string Layer_pareti = "pareti";
        public static string Layer_pilastri = "pilastri";
        public static string Layer_travi = "travi";
        public static string Layer_solai = "solai";
        public static string Layer_fondazioni = "fondazioni";
        public static string Layer_aste_acciaio = "profili acciaio";
        public static string Layer_resina = "adesivo";
        #endregion

        #region "global constant variabiles"
        public static int bPF_disegna_paretePF_sup = 0;
        /// <summary>
        /// Holds the same double value as Math.PI.
        /// </summary>
        public static double PI = 3.1415926535897931d;
        #endregion

        #region "private declarations"

        #endregion

        #region "functions and procedures"
        /// <summary>
        /// Marks which beam of the joint is under check and runs verifica_asta_particolare on it.
        /// The status string stays "" even after a check runs, so only the guard codes ("null",
        /// "nullVD2", "nullVD3", "nullAM") and "err" report trouble.
        /// </summary>
        public static string verifica_unione_aste_particolari(ref clUnione unione, int num_asta, ref AxVDProLib5.AxVDPro VD3D, ref AxVDProLib5.AxVDPro VD2D, ref List<clMaterialeLegno> ArchivioMaterialeLegno, bool bdisegna2D, bool bzoom2D)
        {
            clTrave selTrave;
            string strRitorno = "";

            try
            {
                if (unione == null)
                {
                    return "null";
                }
                else
                {
                    if (VD2D == null)
                    {
                        return "nullVD2";
                    }
                    if (VD3D == null)
                    {
                        return "nullVD3";
                    }
                    if (ArchivioMaterialeLegno == null)
                    {
                        return "nullAM";
                    }
                    if (unione.travi == null)
                    {
                        // A null travi list is replaced on the caller's joint itself, because
                        // unione is passed by ref and the list is assigned to its field.
                        unione.travi = new List<clTrave>();
                    }

                    selTrave = null;
                    // Each beam has esiste reset to 0 before its number is compared, so after the
                    // loop only beams numbered num_asta have esiste 1. If several beams share that
                    // number, each one triggers its own lookup through func_Find_trave_legno and
                    // its own check.
                    foreach (clTrave selTrave2 in unione.travi)
                    {
                        selTrave2.esiste = 0;
                        if (selTrave2.numero == num_asta)
                        {
                            selTrave2.esiste = 1;
                            selTrave = clFunctionsGen.func_Find_trave_legno("", num_asta, ref unione.travi);
                            if (selTrave != null)
                            {
                                // The four true flags and bzoom2D are passed through unchanged,
                                // and the joint's own travi list goes by ref.
                                verifica_asta_particolare(ref selTrave, ref unione, ref VD3D, ref VD2D, ref ArchivioMaterialeLegno, true, true, true, true, bzoom2D, ref unione.travi);
                            }
                        }
                    }

                }
                return strRitorno;

            }
            catch (Exception ex)
            {
                // After the message box, execution falls through to the "err" return below.
                System.Windows.Forms.MessageBox.Show("Impossibile effettuare la verifica dell'asta:\n" + ex.Message, "verifica asta particolare", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return "err";
        }

        /// <summary>
        /// Runs the shared guards, makes sure both travi and blocchiPiastre exist as lists, and
        /// clears the 2D view when bdisegna2D is set. It returns "" once those steps finish.
        /// </summary>
        public static string verifica_unione_tool_perno(ref clUnione unione, ref AxVDProLib5.AxVDPro VD3D, ref AxVDProLib5.AxVDPro VD2D, ref List<clMaterialeLegno> ArchivioMaterialeLegno, bool bdisegna2D)
        {
            string strRitorno = "";

            try
            {
                if (unione == null)
                {
                    return "null";
                }
                else
                {
                    if (VD2D == null)
                    {
                        return "nullVD2";
                    }
                    if (VD3D == null)
                    {
                        return "nullVD3";
                    }
                    if (ArchivioMaterialeLegno == null)
                    {
                        return "nullAM";
                    }
                    if (unione.travi == null)
                    {
                        unione.travi = new List<clTrave>();
                    }
                    if (unione.blocchiPiastre == null)
                    {
                        unione.blocchiPiastre = new List<clBloccoPiastre>();
                    }

                    if (bdisegna2D)
                    {
                        clear_VD(ref VD2D);
                    }
                }
                return strRitorno;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile effettuare la verifica dell'unione:\n" + ex.Message, "verifica unione", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return "err";
        }

        /// <summary>
        /// Adds one rule to the shared guards for joints whose tipo2 is "TA": they need at least
        /// one beam (otherwise "notravi") and a non-null first beam. A null first beam returns
        /// "null", the same code as a null joint.
        /// </summary>
        public static string verifica_unione_base(ref clUnione unione, ref AxVDProLib5.AxVDPro VD3D, ref AxVDProLib5.AxVDPro VD2D, ref List<clMaterialeLegno> ArchivioMaterialeLegno, bool bdisegna2D)
        {
            clTrave trave = new clTrave();


            string strRitorno = "";

            try
            {
                if (unione == null)
                {
                    return "null";
                }
                else
                {
                    if (VD2D == null)
                    {
                        return "nullVD2";
                    }
                    if (VD3D == null)
                    {
                        return "nullVD3";
                    }
                    if (ArchivioMaterialeLegno == null)
                    {
                        return "nullAM";
                    }
                    if (unione.travi == null)
                    {
                        unione.travi = new List<clTrave>();
                    }

                    
                    // The count test comes before travi[0] is read, so an empty list yields
                    // "notravi" instead of an index exception.
                    if (unione.tipo2 == "TA" && unione.travi.Count == 0)
                    {
                        return "notravi";
                    }
                    if (unione.tipo2 == "TA")
                    {
                        trave = unione.travi[0];
                        if (trave == null)
                        {
                            return "null";
                        }

                    }

                    // Clearing happens only after every guard passes, so a failed check leaves the
                    // 2D view as it was.
                    if (bdisegna2D)
                    {
                        clear_VD(ref VD2D);
                    }
                }
                return strRitorno;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile effettuare la verifica dell'unione:\n" + ex.Message, "verifica unione", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return "err";
        }

        /// <summary>
        /// Follows the same sequence as verifica_unione_base, except that a null first beam of a
        /// "TA" joint returns "nullT", which callers can tell apart from a null joint.
        /// </summary>
        public static string verifica_unione_FUOCO(ref clUnione unione, ref AxVDProLib5.AxVDPro VD3D, ref AxVDProLib5.AxVDPro VD2D, ref List<clMaterialeLegno> ArchivioMaterialeLegno, bool bdisegna2D)
        {
            clTrave trave = new clTrave();


            string strRitorno = "";

            try
            {
                if (unione == null)
                {
                    return "null";
                }
                else
                {
                    if (VD2D == null)
                    {
                        return "nullVD2";
                    }
                    if (VD3D == null)
                    {
                        return "nullVD3";
                    }
                    if (ArchivioMaterialeLegno == null)
                    {
                        return "nullAM";
                    }
                    if (unione.travi == null)
                    {
                        unione.travi = new List<clTrave>();
                    }


                    if (unione.tipo2 == "TA" && unione.travi.Count == 0)
                    {
                        return "notravi";
                    }
                    if (unione.tipo2 == "TA")
                    {
                        trave = unione.travi[0];
                        if (trave == null)
                        {
                            return "nullT";
                        }

                    }

                    if (bdisegna2D)
                    {
                        clear_VD(ref VD2D);
                    }
                }
                return strRitorno;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile effettuare la verifica dell'unione:\n" + ex.Message, "verifica unione", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return "err";
        }

        #region bella
        /// <summary>
        /// Takes a memory snapshot before drawing, one after adding 10000 random lines and one
        /// after zoom and refresh. It then writes the three snapshot lines to dataTest.dat in
        /// frmMain.DirTmp, replacing any earlier file of that name.
        /// </summary>
        public static void TestMemoryRef(AxVDProLib5.AxVDPro VD1)
        {
            clear_VD(ref VD1);
            List<string> memory = new List<string>();
            memory.Add(clFunctionExtra.Process_memory_data("start"));
            Random rand = new Random();
            for (int i = 0; i < 10000; i++)
            {          
                // Random.Next excludes its upper bound, so each coordinate lies in -1000..999, and
                // the points are two-element arrays.
                double[] p1 = { rand.Next(-1000,1000), rand.Next(-1000, 1000) };
                double[] p2 = { rand.Next(-1000,1000), rand.Next(-1000, 1000) };
                VDProLib5.vdLine oLine1 = VD1.ActiveDocument.Entities.AddLine(p1, p2);
            }
            memory.Add(clFunctionExtra.Process_memory_data("step 1"));
            VD1.CommandAction.Zoom("E", null, null);
            VD1.Refresh();
            memory.Add(clFunctionExtra.Process_memory_data("step 2"));

            string FileDataTest = Path.Combine(frmMain.DirTmp, "dataTest.dat");
            StreamWriter sw = new StreamWriter(FileDataTest);
            try
            {
                foreach (string s in memory)
                {
                    sw.WriteLine(s);
                }
            }
            finally
            {
                // The finally block disposes the writer, flushing what was written, even when a
                // write throws.
                sw?.Dispose();
            }

            memory = null;
        }
        #endregion

        /// <summary>
        /// An opt_disegna_schema_o_mesh of 0 selects schema mode, which is passed to
        /// mesh_from_struttura together with the fixed 200 and the view. In that mode this method
        /// adds no mesh entities itself and only zooms and refreshes. Any other value draws the
        /// mesh elements here.
        /// </summary>
        public static void Mesh_disegna_3D(clStruttura_platform_frame struttura, ref AxVDProLib5.AxVDPro VD3D, int opt_disegna_schema_o_mesh)
        {
            // The view is cleared before the null check, so a null struttura still leaves the view
            // empty.
            clear_VD(ref VD3D);

            if (struttura == null) { return; }

            bool bDisegnaSchema = false;
            if (opt_disegna_schema_o_mesh == 0)
            {
                bDisegnaSchema = true;
            }
            UnifiedMesh mesh = clMath.mesh_from_struttura(struttura, 200, ref VD3D, bDisegnaSchema);

            VDProLib5.vdPolyline oPline;
            VDProLib5.vdLine oLine;

            string strColorLine = "(218,179,150)";
            string strTxt = "";
            // A null mesh shows a message and returns before the zoom and refresh at the end.
            if (mesh == null)
            {
                System.Windows.Forms.MessageBox.Show("impossibile generare la mesh");
                return;
            }
            if (!bDisegnaSchema)
            {
               

                // Each node gets a text of height 50 at its position showing its Id, with the
                // label "meshnode-" plus that Id.
                for (int I = 0; I < mesh.Nodes.Count; I++)
                {
                    double[] Pins = { mesh.Nodes[I].Position.X, mesh.Nodes[I].Position.Y, mesh.Nodes[I].Position.Z };
                    double[] Pi = Pins;
                    strTxt = mesh.Nodes[I].Id.ToString();
                    VDProLib5.vdText oTxt = VD3D.ActiveDocument.Entities.AddText(strTxt, Pi, 50d);
                    oTxt.Label = "meshnode-" + mesh.Nodes[I].Id.ToString();
                }

                foreach (QuadElement seg in mesh.Quads)
                {


                    double[] P1 = { seg.Node1.Position.X, seg.Node1.Position.Y, seg.Node1.Position.Z }; ;
                    double[] P2 = {
                        seg.Node2.Position.X,
                        seg.Node2.Position.Y,
                        seg.Node2.Position.Z
                    };
                    double[] P3 = {
                        seg.Node3.Position.X,
                        seg.Node3.Position.Y,
                        seg.Node3.Position.Z
                    };
                    double[] P4 = {
                        seg.Node4.Position.X,
                        seg.Node4.Position.Y,
                        seg.Node4.Position.Z
                    };

                    // Each quad becomes a closed polyline through Node1 to Node4 in order. The
                    // label packs Id, Origine and node Ids: Id 7 with nodes 1, 2, 3, 4 gives
                    // "meshquad-7|" + Origine + "|Nodes:1-2-3-4".
                    oPline = VD3D.ActiveDocument.Entities.AddPolyLine(P1);
                    oPline.AppendVertex(P1);
                    oPline.AppendVertex(P2);
                    oPline.AppendVertex(P3);
                    oPline.AppendVertex(P4);
                    oPline.Flag = VDProLib5.VdConstPlineFlag.vdFlagPlClosed;
                    oPline.LayerName = Layer_pareti;
                    oPline.Label = "meshquad-" + seg.Id.ToString() + "|" + seg.Origine;
                    oPline.Label = oPline.Label + "|Nodes:" + seg.Node1.Id.ToString() + "-" + seg.Node2.Id.ToString() + "-" + seg.Node3.Id.ToString() + "-" + seg.Node4.Id.ToString();
                }
                // Triangles are drawn the same way as quads, with three vertices and the
                // "meshtriangle-" prefix, and they also receive a fill.
                foreach (TriangleElement seg in mesh.Triangles)
                {


                    double[] P1 = { seg.Node1.Position.X, seg.Node1.Position.Y, seg.Node1.Position.Z }; ;
                    double[] P2 = {
                        seg.Node2.Position.X,
                        seg.Node2.Position.Y,
                        seg.Node2.Position.Z
                    };
                    double[] P3 = {
                        seg.Node3.Position.X,
                        seg.Node3.Position.Y,
                        seg.Node3.Position.Z
                    };

                    oPline = VD3D.ActiveDocument.Entities.AddPolyLine(P1);
                    oPline.AppendVertex(P1);
                    oPline.AppendVertex(P2);
                    oPline.AppendVertex(P3);

                    oPline.Flag = VDProLib5.VdConstPlineFlag.vdFlagPlClosed;
                    oPline.LayerName = Layer_pareti;
                    oPline.Label = "meshtriangle-" + seg.Id.ToString() + "|" + seg.Origine;
                    oPline.Label = oPline.Label + "|Nodes:" + seg.Node1.Id.ToString() + "-" + seg.Node2.Id.ToString() + "-" + seg.Node3.Id.ToString();

                    // strColorLine is a fixed non-empty string, so every triangle is filled with
                    // the colour (218,179,150) in both FillColor and FillBkColor. Quads get no
                    // fill.
                    if (strColorLine != "")
                    {
                        oPline.FillBkColor.StringValue = strColorLine;
                        oPline.FillColor.StringValue = strColorLine;
                        oPline.FillMode = VDProLib5.VdConstFill.vdFillModeColor;
                    }
                }


                // Line elements become single vdLine entities between their two nodes, labelled
                // "meshline-" with Id, Origine and both node Ids.
                foreach (LineElement seg in mesh.Lines)
                {


                    double[] P1 = { seg.Node1.Position.X, seg.Node1.Position.Y, seg.Node1.Position.Z }; ;
                    double[] P2 = {
                        seg.Node2.Position.X,
                        seg.Node2.Position.Y,
                        seg.Node2.Position.Z
                    };

                    oLine = VD3D.ActiveDocument.Entities.AddLine(P1, P2);

                    oLine.LayerName = Layer_pareti;
                    oLine.Label = "meshline-" + seg.Id.ToString() + "|" + seg.Origine;
                    oLine.Label = oLine.Label + "|Nodes:" + seg.Node1.Id.ToString() + "-" + seg.Node2.Id.ToString();
                }
            }

            // The zoom to extents and a single refresh run once, after all entities are added, in
            // both schema and mesh mode.
            VD_zoom_E(ref VD3D, 0d, 0d);
            VD3D.Refresh();
        }

       
        #endregion
        /// <summary>
        /// Returns 1 whatever polygon is passed.
        /// </summary>
        public int mesh_disegna_polygon(PolygonRegion polygon)
        {
            return 1;
        }
    }
}

/// <summary>
/// Holds an extension method for System.Drawing.Bitmap.
/// </summary>
public static class BitmapExtensions
{
    /// <summary>
    /// Finds the bounding box of every pixel that is not exactly opaque white (any of A, R, G, B
    /// below 255) and copies that box into a new bitmap with the source pixel format. Transparent
    /// pixels count as content, so a transparent border is kept. A bitmap with no content pixels
    /// yields a new 1×1 bitmap, and null input yields null. The scan calls GetPixel once per pixel,
    /// so its time grows with width × height.
    /// </summary>
    public static System.Drawing.Bitmap TrimWhiteSpace(this System.Drawing.Bitmap sourceBitmap)
    {
        if (sourceBitmap == null)
        {
            return null;
        }
        else
        {
            try
            {
                // Starting the minimums at the image size and the maximums at 0 means xMin stays
                // greater than xMax when no content pixel is found. The test below uses that to
                // detect an all-white image.
                int xMin = sourceBitmap.Width;
                int yMin = sourceBitmap.Height;
                int xMax = 0;
                int yMax = 0;
                for (int y = 0; y < sourceBitmap.Height; y++)
                {
                    for (int x = 0; x < sourceBitmap.Width; x++)
                    {
                        System.Drawing.Color pixelColor = sourceBitmap.GetPixel(x, y);
                        if (pixelColor.A != 255 || pixelColor.R != 255 || pixelColor.G != 255 || pixelColor.B != 255)
                        {
                            xMin = Math.Min(xMin, x);
                            yMin = Math.Min(yMin, y);
                            xMax = Math.Max(xMax, x);
                            yMax = Math.Max(yMax, y);
                        }
                    }
                }

                // If actual image data was found...
                if (xMin <= xMax && yMin <= yMax)
                {
                    // The bounds are inclusive. In a 100×50 image with content from x 10..19 and y
                    // 5..9, width is 10 and height is 5, and the copy takes source rectangle (10,
                    // 5, 10, 5). When the box covers the whole image, the source instance itself
                    // is returned rather than a copy.
                    int width = (xMax - xMin) + 1;
                    int height = (yMax - yMin) + 1;
                    // If no white space then return the original bitmap
                    if (width == sourceBitmap.Width && height == sourceBitmap.Height)
                        return sourceBitmap;

                    // Copy and return the non-white space.
                    System.Drawing.Bitmap newBitmap = new System.Drawing.Bitmap(width, height, sourceBitmap.PixelFormat);
                    // Graphics.FromImage throws for indexed pixel formats. That exception is
                    // caught below, and the source is returned untrimmed.
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(newBitmap))
                    {
                        g.DrawImage(
                            sourceBitmap,
                            new System.Drawing.Rectangle(0, 0, width, height),
                            new System.Drawing.Rectangle(xMin, yMin, width, height),
                            System.Drawing.GraphicsUnit.Pixel
                            );
                    }
                    // The cropped bitmap is a separate object that the caller owns; the source is
                    // left undisposed.
                    return newBitmap;
                }
                else
                {
                    // Messed up not findings any pixels other than white.
                    return new System.Drawing.Bitmap(1, 1);
                }
            }
            catch (Exception)
            {

            }
        }
        // Reached only after an exception, because both branches inside the try return. The source
        // comes back unchanged.
        return sourceBitmap;
    }
}
