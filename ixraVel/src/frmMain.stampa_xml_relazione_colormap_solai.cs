using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmMain : Form
    {









        /// <summary>
        /// Adds to xStampa a 3D view of the walls coloured by wall type, plus a legend image of the
        /// types in use. Any failure shows a message and keeps the nodes added so far.
        /// </summary>
        private void stampa_xml_relazione_struttura_colormap_pareti_tipo(bool blegenda, ref System.Xml.XmlNode xStampa,  string dirImages, string align, string border, string styleH1, string voci)
        {
            try
            {
                 System.Xml.XmlDocument xmlDoc = xStampa.OwnerDocument;

                 // Colormap 1 is selected before VD2 is redrawn, so the view and the legend below
                 // use the same mode. The selection is kept afterwards.
                 cmbColormapVD2.SelectedIndex = 1;
                 string lo_mode = Glob_mode2;
                    // Glob_mode2 is switched only for this redraw and set back after it.
                    Glob_mode2 = "stampa_relazione";
                    this.disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, false );
                    Glob_mode2 =lo_mode;
                    clFunctionsGen.imposta_stampa_img_VD("", 1, false, "SHADEON", "VISW", ref VD2);
                    string fileJPG = salva_IMG("jpg", ref VD2, "colormap_3D_pareti_tipo.jpg", false, false, dirImages);
                    System.Xml.XmlNode img = xmlDoc.CreateElement("img");
                    xStampa.AppendChild(img);
                    ((System.Xml.XmlElement)img).SetAttribute("img", fileJPG);
                    ((System.Xml.XmlElement)img).SetAttribute("align", "c");

                  

                    string k= "colormap pareti tipo";
                    img   = stampa_xml_addText(k, ref xStampa, "", "p", 0, "", "c", null);
                    xStampa.AppendChild(img);

                   

                  

                    // Each archive type used by at least one wall is listed once, in archive
                    // order; unused types get no legend row.
                    List<clParete_PlatformFrame> archivio = new List<clParete_PlatformFrame>();
                 foreach (clParete_PlatformFrame arch in struttura_platformframe.archivio_pareti)
                 {
                     foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti)
                     {
                         if (parete.num_archivio_std == arch.numero)
                         {
                             archivio.Add(arch);
                             break;
                         }
                     }
                 }
                 
                 List<string[]> colori = new List<string[]>();
                 // Index 1 was set above, so the legend rows are built for that colormap.
                 if (cmbColormapVD2.SelectedIndex == 1)
                 {
                     for (int i = 0; i < archivio.Count; i++)
                     {
                        string strUsXType = archivio[i].numero.ToString();
                        // The archive entry's num_archivio_std is set to its own numero, so the
                        // colour looked up by num_archivio_std follows the type number.
                        archivio[i].num_archivio_std = Convert.ToInt32(strUsXType);
                         lo_mode = clFunctionsGen.parete_get_color((clParete_PlatformFrame)archivio[i], 0, 0, "num_archivio_std");
                         colori.Add(new[] { "parete tipo n. " + archivio[i].numero.ToString(), lo_mode });
                    } 
                 }

                // Legend swatches are 150 wide and 100 high, and the text starts at x = 250. Rows
                // step down by 1.5 × max(100, 100) = 150, at y = 0, -150, -300, leaving 50 between
                // swatches.
                double altTesto = 100;
                double lungPallino = 150;
                double spaz = 100;
                // VD1 is cleared and reused as a scratch drawing for the legend.
                clear_VD1();
                double ylast = 1.5 * Math.Max(spaz, altTesto);
                VDProLib5.vdText vdt;
                VDProLib5.vdRect vdr;
                double[] pLowerLeft = new double[2];
                double[] pUpperRight = new double[2];


                double[] pt = new double[2];
                pt[0] = lungPallino + spaz;
                foreach (string[] col in colori)
                {
                    string colore = col[1];

                    vdr = VD1.ActiveDocument.Entities.AddRect((object)pLowerLeft, lungPallino, altTesto);
                    vdr.FillMode = VDProLib5.VdConstFill.VdFillModeSolid;
                    vdr.FillColor.StringValue = colore;

                    vdt = VD1.ActiveDocument.Entities.AddText(col[0], pt, spaz);
                   
                    vdt.LayerName = Layer_testi;

                    pLowerLeft[1] -= ylast;
                    pt[1] -= ylast;



                }

                double[] extends = (double[])VD1.ActiveDocument.GetBoundExtends();
                // The zoom window pads the extents by a tenth of their width, and x runs to twice
                // the right edge. Extents 0..1000 in x give -100..2100.
                double aggx = (extends[2] - extends[0]) / 10;
                pLowerLeft = new double[] { (extends[0] - aggx), (extends[1] - aggx) };
                pUpperRight = new double[] { (2 * extends[2] + aggx), (extends[3] + aggx) };

                VD1.CommandAction.View3D("WIRE");
                VD1.CommandAction.View3D("VTOP");
                VD1.CommandAction.Zoom("W", pLowerLeft, pUpperRight);

                fileJPG = salva_IMG("jpg", ref VD1, "testi_colormap_3D_pareti_tipo.jpg", false, false, dirImages);

                string nomefile = fileJPG;
                 int px = 200;
                 // The legend image is resized in place to 200 × 200 px, with the same file as
                 // source and target.
                 ResizeImage(fileJPG, nomefile, px, px, true);

                 img = xmlDoc.CreateElement("img");
                 xStampa.AppendChild(img);
                 ((System.Xml.XmlElement)img).SetAttribute("img", nomefile);
                 ((System.Xml.XmlElement)img).SetAttribute("align", "c");
            }
            catch ( Exception er)
             {
                 MessageBox.Show("Errore in fase di stampa colormap pareti tipo:\n\n" + er.Message);
             }
            
        }

        /// <summary>
        /// The floors in use are checked again on VD1 before their archive is printed. Errors show
        /// a message and add nothing more.
        /// </summary>
        private void stampa_xml_relazione_struttura_archivio_solai( bool blegenda, bool ball,ref System.Xml.XmlNode xStampa, string align, string border , string styleH1,  string voci)
        {

            try
            {
           
                List<clSolaioLegno> archivio_utilizzati = struttura_platformframe.List_solai_usati(0);
                struttura_platformframe.solai_verifica(ref archivio_utilizzati, ref VD1);
                
                clFunctionStampa.stampa_xml_relazione_struttura_archivio_solai(ref struttura_platformframe, ball, blegenda, ref Progetto, ref xStampa, align, border, styleH1, voci);

            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di stampa dell'archivio solai:\n\n" + er.Message);
            }
        }


    }



}
