/*
 * Form-side helpers for the platform-frame structure editor, in five groups. The import-menu setup
 * reads `struttura_platformframe.tipo`, its `tag` and `Progetto.stampe_import_tipo`, and keeps the
 * tag and the import type in step. Two builders add a new opening or a new overload to a wall,
 * passed by ref, and take their defaults from existing data. Drawing helpers highlight entities in
 * a VDPro control by label, exploding figures and recolouring them, and the deletion routine asks
 * for confirmation before it changes `struttura_platformframe`. The other methods are numeric
 * routines for base plates, bolt groups and notched beams: effective lengths, plate resistance,
 * resisting moment and the kv reduction factor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using System.IO;
using System.Data;
using Microsoft.Win32;
using System.Management;

using VDProLib5;
using System.DirectoryServices;
using System.Security.Principal;

namespace ixraVel
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Resets the import menus and toolbar buttons, then shows and enables them to match the
        /// structure type, its tag and the project's import source. It must run after
        /// `struttura_platformframe` and `Glob_mode` are set, because every later branch reads
        /// them.
        /// </summary>
        private void imposta_menu_importa_Xlam()
        {
            // Start from a state where everything is hidden and disabled, so a structure or mode
            // that matches no branch below leaves no import command active.
            ImportaParetiXLAMDaCDSToolStripMenuItem.Enabled = false;
            ImportaParetiXLAMDaCDSToolStripMenuItem.Visible = false;
            rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Visible = false;
            rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Enabled = false;
            reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Enabled = false;
            reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Visible = false;
            toolStripButton23.Visible = false;
            toolStripButton27.Visible = false;
            toolStripButton28.Visible = false;
            tsbVentoAutom.Visible = false;
            toolStripButton28.Visible = false;

            if (struttura_platformframe != null)
            {
                if (struttura_platformframe.tipo == (int)clGenerale.enum_Tipo_PlatformFrame.Platform_frame_X_LAM)
                {
                    kipToolsToolStripMenuItem.Visible = true;
                    kipToolsToolStripMenuItem.Text = "Importa Dati";
                    try
                    {
                        // The loop casts each drop-down entry to `ToolStripMenuItem`. An entry of
                        // any other type throws inside the outer try, and that ends the hiding
                        // loop early without an error.
                        foreach (ToolStripMenuItem mnu in kipToolsToolStripMenuItem.DropDownItems)
                        {
                            try
                            {
                                mnu.Visible = false;
                            }
                            catch
                            { }
                        }
                    }
                    catch
                    { }

                    // These items become visible here but stay disabled. Only the blocks below,
                    // which require `Glob_mode == "struttura_PF"`, enable them.
                    ImportaParetiXLAMDaCDSToolStripMenuItem.Visible = true;
                    rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Visible = true;

                    reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Visible = true;
                }

                if (struttura_platformframe.tag != null)
                {
                    // A "CDS" tag takes precedence: it forces the import type to `struttura_X_LAM`
                    // before the type is used to rewrite the tag below.
                    if (struttura_platformframe.tag == "CDS")
                        Progetto.stampe_import_tipo = (int)clGenerale.enum_stampe_import_tipo.struttura_X_LAM;
                }
            }
            // The import type is written back into the tag. For example, a project with type
            // `iperspace` and a structure with no tag ends up tagged "Iperspace".
            if (Progetto.stampe_import_tipo == (int)clGenerale.enum_stampe_import_tipo.struttura_X_LAM && struttura_platformframe != null)
                struttura_platformframe.tag = "CDS";
            if (Progetto.stampe_import_tipo == (int)clGenerale.enum_stampe_import_tipo.iperspace && struttura_platformframe != null)
                struttura_platformframe.tag = "Iperspace";
            if (Progetto.stampe_import_tipo == (int)clGenerale.enum_stampe_import_tipo.mastersap && struttura_platformframe != null)
                struttura_platformframe.tag = "Mastersap";
            if (Progetto.stampe_import_tipo == (int)clGenerale.enum_stampe_import_tipo.sismicad && struttura_platformframe != null)
                struttura_platformframe.tag = "Sismicad";

            // Only the CDS source keeps the "re-import stresses only" command available. The
            // Iperspace, Mastersap and Sismicad blocks below enable the two import commands and
            // hide that one.
            if (Progetto.stampe_import_tipo == (int)clGenerale.enum_stampe_import_tipo.struttura_X_LAM && struttura_platformframe != null && Glob_mode == "struttura_PF")
            {

                ImportaParetiXLAMDaCDSToolStripMenuItem.Enabled = true;
                ImportaParetiXLAMDaCDSToolStripMenuItem.Visible = true;
                ImportaParetiXLAMDaCDSToolStripMenuItem.Text = "Re-importa pareti X-LAM da dati CDS";

                rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Visible = true;
                rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Enabled = true;
                rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Text = "Rileggi dati XLAM da stampe CDS";

                reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Enabled = true;
                reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Visible = true;


            }
            if (Progetto.stampe_import_tipo == (int)clGenerale.enum_stampe_import_tipo.iperspace && struttura_platformframe != null && Glob_mode == "struttura_PF")
            {

                ImportaParetiXLAMDaCDSToolStripMenuItem.Enabled = true;
                ImportaParetiXLAMDaCDSToolStripMenuItem.Visible = true;
                ImportaParetiXLAMDaCDSToolStripMenuItem.Text = "Re-importa pareti X-LAM da dati Iperspace";

                rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Visible = true;
                rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Enabled = true;
                rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Text = "Rileggi dati XLAM da stampe Iperspace";

                reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Enabled = false;
                reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Visible = false;

            }
            if (Progetto.stampe_import_tipo == (int)clGenerale.enum_stampe_import_tipo.mastersap && struttura_platformframe != null && Glob_mode == "struttura_PF")
            {

                ImportaParetiXLAMDaCDSToolStripMenuItem.Enabled = true;
                ImportaParetiXLAMDaCDSToolStripMenuItem.Visible = true;
                ImportaParetiXLAMDaCDSToolStripMenuItem.Text = "Re-importa pareti X-LAM da dati Mastersap";

                rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Visible = true;
                rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Enabled = true;
                rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Text = "Rileggi dati XLAM da stampe Mastersap";

                reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Enabled = false;
                reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Visible = false;

            }
            if (Progetto.stampe_import_tipo == (int)clGenerale.enum_stampe_import_tipo.sismicad && struttura_platformframe != null && Glob_mode == "struttura_PF")
            {

                ImportaParetiXLAMDaCDSToolStripMenuItem.Enabled = true;
                ImportaParetiXLAMDaCDSToolStripMenuItem.Visible = true;
                ImportaParetiXLAMDaCDSToolStripMenuItem.Text = "Re-importa pareti X-LAM da dati Sismicad";

                rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Visible = true;
                rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Enabled = true;
                rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Text = "Rileggi dati XLAM da stampe Sismicad";

                reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Enabled = false;
                reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Visible = false;

            }


        }


        /// <summary>
        /// Appends a new opening to the wall, with its position and size copied from the wall's
        /// last opening, from an opening of the same standard wall in the archive, or from fixed
        /// defaults. It returns the wall number, not the opening number, and returns 0 when
        /// `parete` is null.
        /// </summary>
        private int func_add_new_apertura_parete(ref clParete_PlatformFrame parete)
        {
            int returnValue = 0;
            if (parete == null)
                return returnValue;

            //dichiaro un oggetto apertura
            clApertura apertura = new clApertura();
            // This is the number used when the wall has no gap in its numbering. The search
            // further down may replace it with a lower free number.
            apertura.numero = parete.get_numero_apertura_new();
            // se la parete non ha aperture mi guardo qualche caratteristica nelle altre pareti dello stesso categoria
            clApertura tmp_ap_altre = null;
            // The template is the first opening of the archive wall whose `numero` equals this
            // wall's `num_archivio_std`, taken only when that wall has at least one opening. The
            // lookup runs only in `struttura_PF` mode.
            if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
            {
                foreach (clParete_PlatformFrame par in struttura_platformframe.archivio_pareti)
                {
                    if (par == null)
                        continue;
                    if (par.numero == parete.num_archivio_std && par.Aperture.Count > 0)
                    {
                        tmp_ap_altre = par.Aperture[0];
                        break;
                    }
                }

            }


            if (parete.Aperture.Count > 0)
            {
                // se ho già delle aperture definite copio dall'ultima
                clApertura aperturain = parete.Aperture[parete.Aperture.Count - 1];

                // The new opening is placed one stud spacing to the right of the last opening. For
                // example, last x=600, b=1200 and passo_montanti=600 give x=2400.
                apertura.x = aperturain.x + aperturain.b + parete.passo_montanti;
                apertura.b = aperturain.b;
                apertura.y = aperturain.y;
                apertura.h = aperturain.h;
                apertura.cerchiatura = aperturain.cerchiatura;

                // Jamb and lintel beams are copied only when the opening has framing
                // (`cerchiatura` other than `senza_cerchiatura`). A source opening without a jamb
                // beam is given an empty `clTrave` first, so that opening is changed as well.
                if (apertura.piedritti == null && apertura.cerchiatura != (int)clGenerale.enum_tipo_cerchiatura_apertura.senza_cerchiatura)
                {
                    if (aperturain.piedritti == null)
                        aperturain.piedritti = new clTrave();
                    apertura.piedritti = new clTrave();
                    apertura.piedritti.b = aperturain.piedritti.b;
                    apertura.piedritti.h = aperturain.piedritti.h;
                    apertura.piedritti.Rz = aperturain.piedritti.Rz;
                    apertura.piedritti.legno.classe = aperturain.piedritti.legno.classe;
                }
                if (apertura.architrave == null && apertura.cerchiatura != (int)clGenerale.enum_tipo_cerchiatura_apertura.senza_cerchiatura)
                {
                    if (aperturain.architrave == null)
                        aperturain.architrave = new clTrave();
                    apertura.architrave = new clTrave();
                    apertura.architrave.b = aperturain.architrave.b;
                    apertura.architrave.h = aperturain.architrave.h;
                    apertura.architrave.Rz = aperturain.architrave.Rz;
                    apertura.architrave.legno.classe = aperturain.architrave.legno.classe;
                }

                // When the copied opening has y equal to 0 and a template exists, the template's
                // y, b, h and framing replace the copied values, while the x computed above is
                // kept. Beams already copied from the last opening are not overwritten.
                if (apertura.y == 0 && tmp_ap_altre != null)
                {
                    apertura.y = tmp_ap_altre.y;
                    apertura.b = tmp_ap_altre.b;
                    apertura.h = tmp_ap_altre.h;
                    apertura.cerchiatura = tmp_ap_altre.cerchiatura;

                    if (apertura.piedritti == null && apertura.cerchiatura != (int)clGenerale.enum_tipo_cerchiatura_apertura.senza_cerchiatura)
                    {
                        if (tmp_ap_altre.piedritti == null)
                            tmp_ap_altre.piedritti = new clTrave();
                        apertura.piedritti = new clTrave();
                        apertura.piedritti.b = tmp_ap_altre.piedritti.b;
                        apertura.piedritti.h = tmp_ap_altre.piedritti.h;
                        apertura.piedritti.Rz = tmp_ap_altre.piedritti.Rz;
                        apertura.piedritti.legno.classe = tmp_ap_altre.piedritti.legno.classe;
                    }
                    if (apertura.architrave == null && apertura.cerchiatura != (int)clGenerale.enum_tipo_cerchiatura_apertura.senza_cerchiatura)
                    {
                        if (tmp_ap_altre.architrave == null)
                            tmp_ap_altre.architrave = new clTrave();
                        apertura.architrave = new clTrave();
                        apertura.architrave.b = tmp_ap_altre.architrave.b;
                        apertura.architrave.h = tmp_ap_altre.architrave.h;
                        apertura.architrave.Rz = tmp_ap_altre.architrave.Rz;
                        apertura.architrave.legno.classe = tmp_ap_altre.architrave.legno.classe;
                    }

                }

                // Looks for the first unused number from 1 to Count. With openings numbered 1 and
                // 3, i=2 finds nothing and the new opening takes number 2. When 1..Count are all
                // used, the number from `get_numero_apertura_new` stays.
                for (int i = 1; i < (parete.Aperture.Count + 1); i++)
                {
                    clApertura apex = func_find_apertura(i, ref parete.Aperture);
                    if (apex == null)
                    {
                        apertura.numero = i;
                        break;
                    }
                }

            }
            else
            {
                // se la parete non ha aperture definisco un default
                apertura.x = (parete.passo_montanti);
                // Default width is two stud spacings, starting one spacing from the wall's origin.
                // For example, passo_montanti=600 gives x=600 and b=1200.
                apertura.b = (2 * parete.passo_montanti);


                apertura.h = (1200);
                apertura.y = (900);
                apertura.numero = (1);
                // The archive template overrides y, b, h and framing but keeps the default x.
                if (tmp_ap_altre != null)
                {
                    apertura.y = tmp_ap_altre.y;
                    apertura.b = tmp_ap_altre.b;
                    apertura.h = tmp_ap_altre.h;
                    apertura.cerchiatura = tmp_ap_altre.cerchiatura;

                    if (apertura.piedritti == null && apertura.cerchiatura != (int)clGenerale.enum_tipo_cerchiatura_apertura.senza_cerchiatura)
                    {
                        if (tmp_ap_altre.piedritti == null)
                            tmp_ap_altre.piedritti = new clTrave();
                        apertura.piedritti = new clTrave();
                        apertura.piedritti.b = tmp_ap_altre.piedritti.b;
                        apertura.piedritti.h = tmp_ap_altre.piedritti.h;
                        apertura.piedritti.Rz = tmp_ap_altre.piedritti.Rz;
                        apertura.piedritti.legno.classe = tmp_ap_altre.piedritti.legno.classe;
                    }
                    if (apertura.architrave == null && apertura.cerchiatura != (int)clGenerale.enum_tipo_cerchiatura_apertura.senza_cerchiatura)
                    {
                        if (tmp_ap_altre.architrave == null)
                            tmp_ap_altre.architrave = new clTrave();
                        apertura.architrave = new clTrave();
                        apertura.architrave.b = tmp_ap_altre.architrave.b;
                        apertura.architrave.h = tmp_ap_altre.architrave.h;
                        apertura.architrave.Rz = tmp_ap_altre.architrave.Rz;
                        apertura.architrave.legno.classe = tmp_ap_altre.architrave.legno.classe;
                    }

                }
            }

            //aggiungo l'apertura alla lista di aperture di questa parete
            parete.Aperture.Add(apertura);
            //riorganizzo le aperture in modo che non si accavallino
            parete.verifica_aperture();

            return parete.numero;
        }

        /// <summary>
        /// Adds a distributed overload to the wall, linked to the first timber floor if one exists,
        /// and returns the wall number, or 0 when `parete` is null.
        /// </summary>
        private int func_add_new_sovraccarico_parete(ref clParete_PlatformFrame parete)
        {
            int returnValue = 0;

            if (parete == null)
                return returnValue;

            //dichiaro un oggetto carico
            clSovraccarico carico = new clSovraccarico();
            carico.numero = parete.get_numero_sovraccarico_new();
            // default è il numero del solaio primo
            carico.solaio_numero = 0;
            // `solaio_numero` stays 0 when the structure has no timber floors, and in that case no
            // automatic description is set.
            if (struttura_platformframe.SolaiLegno.Count > 0)
                carico.solaio_numero = struttura_platformframe.SolaiLegno[0].numero;
            carico.carico.distribuito = true;
            //calcolo l
            carico.calcola_L_da_parete(ref parete);
            //metto una descrizione automatica
            if (carico.solaio_numero > 0)
                carico.descrizione = "sovraccarico solaio/copertura";

            //aggiungo il carico alla lista di carichi di questa parete
            parete.carichi.Add(carico);

            return parete.numero;
        }


        /// <summary>
        /// Colours every drawing entity whose label matches `label`, or its exploded form `label +
        /// "_expl"`, with `colorstring`. An empty string selects "(120,120,60)", "red" maps to
        /// "(220,0,0)", and any other text is passed to the pen colour unchanged. Exceptions from
        /// the drawing control are swallowed, and the view is still redrawn afterwards.
        /// </summary>
        private void func_disegna_evidenzia_elemento(string label, ref AxVDProLib5.AxVDPro VD, string colorstring = "", bool clearall = true)
        {
            if (colorstring == "")
                colorstring = "(120,120,60)";
            if (colorstring == "red")
                colorstring = "(220,0,0)";

            clTrave trave = new clTrave();
            // The layer name comes from a new `clTrave` and is matched below together with
            // `Layer_pannelli` and `Layer_travi`.
            string layer = trave.layername;

            string label_expl = label + "_expl";

            try
            {
                //elimino tutti gli elementi precedentemente evidenziati
                if (clearall)
                {
                    foreach (vdFigure f in VD.ActiveDocument.Entities)
                    {
                        if (f == null)
                            continue;
                        // When `clearall` is set, every entity with an explicit pen colour goes
                        // back to its layer colour. Any of those not yet labelled "_expl" is also
                        // exploded, and the pieces are given the "_expl" label so the next call
                        // can match them through `label_expl`.
                        if (f.PenColor.ByLayer == false)
                        {
                            f.PenColor.ByLayer = true;
                            // Entities that are not yet exploded are exploded again and relabelled
                            // with their own label plus "_expl", so the next highlight can match
                            // them.
                            if (f.Label.EndsWith("_expl") == false)
                            {
                                object returnValue = f.Explode(false);
                                returnValue.GetType().ToString();

                                foreach (vdFigure explFigure in (Array)returnValue)
                                {
                                    if (explFigure == null)
                                        continue;

                                    explFigure.PenColor.ByLayer = true;
                                    explFigure.Label = f.Label + "_expl";
                                }

                            }

                        }

                    }

                }

                // Walls are handled separately: each matching entity is exploded, and only the
                // pieces on the panel, beam or `clTrave` layer are recoloured. Every piece is
                // relabelled with "paretePF" replaced by "paretePF_expl". This branch redraws and
                // returns, so the generic label loop below never runs for walls.
                if (label.StartsWith("paretePF-"))
                {
                    //esplode le entità della parete e ne modifica il colore
                    foreach (vdFigure f in VD.ActiveDocument.Entities)
                    {
                        if (f.Label == label)
                        {

                            object explFig = f.Explode(false);
                            explFig.GetType().ToString();

                            foreach (vdFigure explFigure in (Array)explFig)
                            {
                                if (explFigure == null)
                                    continue;

                                if (
                                    (explFigure.LayerName == Layer_pannelli)
                                    || (explFigure.LayerName == Layer_travi)
                                    || (explFigure.LayerName == layer)
                                    )
                                {
                                    explFigure.PenColor.ByLayer = false;
                                    explFigure.PenColor.StringValue = colorstring;
                                }
                                explFigure.Label = label.Replace("paretePF", "paretePF_expl");
                            }

                        }
                    }
                    VD_redraw(ref VD);
                    ((Control)VD).Refresh();
                    return;
                }

                foreach (vdFigure f in VD.ActiveDocument.Entities)
                {
                    if (f == null) continue;
                    if (f.Label != null)
                    {
                        if (f.Label == label || f.Label == label_expl)
                        {
                            f.PenColor.ByLayer = false;
                            f.PenColor.StringValue = colorstring;
                            // A per-entity redraw happens only for non-exploded matches. Exploded
                            // pieces rely on the final redraw.
                            if (f.Label.EndsWith("_expl") == false)
                                VD.Redraw();
                        }
                    }
                }


            }
            catch (Exception)
            {

            }


            VD_redraw(ref VD);
            ((Control)VD).Refresh();



        }

        /// <summary>
        /// Asks the user to pick points in the drawing and looks up the entity under the second
        /// pick. If that pick returns null the method returns 0, and the return value is also 0 on
        /// the path that reaches the end.
        /// </summary>
        private int func_get_closest_filo(ref AxVDProLib5.AxVDPro VD)
        {
            int returnValue = 0;
            double[] pt = (double[])VD.Utility.GetPoint();

            object dgis_pt = VD.Utility.GetPoint();
            if (dgis_pt == null)
                return returnValue;

            vdFigure fig_pelo = VD.Utility.GetEntity(ref dgis_pt);

            if (fig_pelo != null)
                if (fig_pelo.Label != null)
                    fig_pelo.Label.ToString();

            foreach (object f in VD.ActiveDocument.Entities)
            {
                //primo test
                vdFigure fig = (vdFigure)f;
            }


            return returnValue;
        }


        /// <summary>
        /// Builds the L-shaped outline of an angle section from leg lengths L1 and L2 and thickness
        /// s, mirrored by `versoX` and `versoY`. Any direction value other than 1 or -1, including
        /// 0, is treated as 1. Rows 0 and 6 stay at (0,0), so the outline starts and ends at the
        /// corner.
        /// </summary>
        private double[,] func_get_vertex_angolare(ref clBloccoPiastre angolare, int versoX, int versoY)
        {
            double[,] returnValue = new double[7, 2];

            double L1 = angolare.angolare_L1;
            double L2 = angolare.angolare_L2;
            double s = angolare.angolare_s;

            if ((versoY != 1) && (versoY != -1))
                versoY = 1;
            if ((versoX != 1) && (versoX != -1))
                versoX = 1;

            //vertici interni 0 sul lato L1, 5 sul latoL2
            double[,] ver_int2 = new double[7, 2];
            //p0,p1 1 p 2 appartengono al lato L1
            ver_int2[1, 0] = L1 * versoX;
            // For example, L1=100, L2=80, s=10 and versoX=-1 give p1(-100,0), p2(-100,10),
            // p3(-10,10), p4(-10,80) and p5(0,80).
            ver_int2[2, 0] = L1 * versoX;
            ver_int2[2, 1] = s * versoY;
            ver_int2[3, 0] = s * versoX;
            ver_int2[3, 1] = s * versoY;
            ver_int2[4, 0] = s * versoX;
            ver_int2[4, 1] = L2 * versoY;
            ver_int2[5, 1] = L2 * versoY;

            returnValue = ver_int2;


            return returnValue;
        }


        /// <summary>
        /// Loads the component archive XML on every call and returns the `tipocomponente` element
        /// whose id attribute equals `id`, under the `tipoArchivio` section. It returns null when
        /// the file is missing (after a message box), when the document has no last child, when the
        /// section is absent or when no element matches.
        /// </summary>
        private XmlNode func_apri_archivio_componenti(string tipoArchivio, string tipocomponente, string id)
        {

            XmlDocument X = new XmlDocument();
            // With a null resolver, no external resources referenced by the document are fetched
            // while loading.
            X.XmlResolver = null;

            if (File.Exists(ArchivioComponentiFile) == false)
            {
                MessageBox.Show("Nessun archivio componenti trovato");
                return null;
            }


            X.Load(ArchivioComponentiFile);


            // The document's last child is taken as the root, which is the root element when
            // nothing follows it in the file.
            XmlNode root = X.LastChild;
            if (root == null)
                return null;

            //trovo il primo nodo Parete 
            XmlNode N = root.SelectSingleNode(tipoArchivio);

            if (N == null)
                return null;

            //trovo il nodo parete con argomento classe
            return N.SelectSingleNode(tipocomponente + @"[@id='" + id + @"']");
        }


        /// <summary>
        /// Deletes a fixed wire, a floor or a column after a Yes/No confirmation, and only in
        /// `struttura_PF` mode. The return value is true whenever the element was found, even if
        /// the user answered No. It is false for unknown element names or when nothing matches
        /// `num` and `tag`.
        /// </summary>
        private bool func_delete_elemento(string elemento, int num, string tag)
        {
            string ss = "";
            bool success = false;

            if (elemento == "filofisso" && Glob_mode == "struttura_PF")
            {
                //trovo il filo
                clFilo fil = clFunctionsGen.func_Find_filofisso(tag, num, ref struttura_platformframe.Fili);
                if (fil != null)
                {
                    ss = "Eliminando il filo fisso " + num.ToString() + " verranno eliminate anche tutte le pareti \n e gli elementi ad esso connessi. Vuoi procedere?";
                    DialogResult res = MessageBox.Show(ss, "eliminazione filo fisso", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (res == DialogResult.Yes)
                    {

                        //elimino tutte le pareti definite su questo filo
                        foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti.Cast<clParete_PlatformFrame>().ToList())
                        {
                            // Walls match by reference on `filo_fin`. The loop iterates over a
                            // `ToList` copy, so removing from `Pareti` while looping does not
                            // break the enumeration.
                            if (par.filo_fin == fil)
                            {
                                struttura_platformframe.Pareti.Remove(par);
                            }
                        }

                        //elimino il filo
                        struttura_platformframe.Fili.Remove(fil);

                        //forzo il ridisegno
                        disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2);
                        //rigenero il treeview
                        compila_TV("");

                        // modifico la scheda del fisso con i dati della parete corrente
                        compila_PG1("filifissi", 0);

                    }
                    success = true;
                    success = true;
                }
            }


            if (elemento == "piano" && Glob_mode == "struttura_PF")
            {
                //trovo il piano
                clPiano fil = clFunctionsGen.func_Find_piano(tag, num, ref struttura_platformframe.Piani);
                if (fil != null)
                {
                    ss = "Eliminando il piano " + num.ToString() + " verranno eliminate anche tutte le pareti \n e i dati relativi al piano. Vuoi procedere?";
                    DialogResult res = MessageBox.Show(ss, "eliminazione piano", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (res == DialogResult.Yes)
                    {
                        // `piano_delete` receives the number `num`, not the found `clPiano`
                        // object.
                        struttura_platformframe.piano_delete(num);
                        //forzo il ridisegno
                        disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2);
                        //rigenero il treeview
                        compila_TV("");

                        // modifico la scheda del piano con i dati di quello corrente
                        compila_PG1("piani", 0);
                    }
                    success = true;
                }
            }


            // ELIMINO IL PILASTRO
            if (elemento == "pilastro" && Glob_mode == "struttura_PF")
            {
                //trovo il pilastro trave
                clTrave ast = clFunctionsGen.func_Find_asta("", num, 0, 0, 0, 0, ref struttura_platformframe.Pilastri);
                if (ast != null)
                {
                    // The confirmation text reads `ast.filo_in.numero`, so the found column is
                    // expected to have a start wire.
                    ss = "Sei sicuro di voler eliminare il pilastro " + ast.numero.ToString() + " al piano " + ast.piano.ToString() + " / filo " + ast.filo_in.numero.ToString() + "?";
                    DialogResult res = MessageBox.Show(ss, "eliminazione pilastro", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (res == DialogResult.Yes)
                    {
                        // The global beam being edited is replaced with a blank one before the
                        // column is removed, so the property grid refreshed below shows no data
                        // from the deleted column.
                        asta_legno_glob = new clTrave();
                        struttura_platformframe.Pilastri.Remove(ast);

                        //rigenero il treeview
                        compila_TV("");

                        // modifico la scheda della trave con i dati della trave corrente
                        compila_PG1("");
                    }
                    success = true;
                }
            }

            return success;
        }


        /// <summary>
        /// Passes the call through unchanged to `clFunctionsGen.func_calcola_asse_neutro`, which
        /// works out the result.
        /// </summary>
        private double[] func_calcola_asse_neutro(double Ec, double frcd, ref clPiastra piastra, double es, double b, double h, double dheff, double Frtd_1b_kN, double Msdx_kNm, double Msdy_kNm, double Nsd_kN, int option)
        {
            return clFunctionsGen.func_calcola_asse_neutro(Ec, frcd, ref piastra, es, b, h, dheff, Frtd_1b_kN, Msdx_kNm, Msdy_kNm, Nsd_kN, option);
        }


        /// <summary>
        /// Same as the method above but without the `Msdy_kNm` moment, and forwarded to
        /// `func_calcola_asse_neutro_exec`.
        /// </summary>
        private double[] func_calcola_asse_neutro_exec(double Ec, double frcd, ref clPiastra piastra, double es, double b, double h, double dheff, double Frtd_1b_kN, double Msdx_kNm, double Nsd_kN, int option)
        {
            return clFunctionsGen.func_calcola_asse_neutro_exec(Ec, frcd, ref piastra, es, b, h, dheff, Frtd_1b_kN, Msdx_kNm, Nsd_kN, option);
        }



        /// <summary>
        /// Returns ten values: [0] is the governing effective length, [1] is the minimum of the
        /// circular-pattern lengths in [3]..[5], and [2] is the minimum of the non-circular lengths
        /// in [6]..[9]. Because `pos` starts at 3 and increments after each write, the slots are
        /// filled in order, so adding or reordering a formula shifts every later index.
        /// </summary>
        private double[] func_calcola_leff_bullonatura(double ep, double ex, double mx, double w, double bp)
        {
            //ep=avanzamento dal bordo della piastra
            //ex= interasse bulloni in direzione di possibile rotazione piastra
            //mx=distanza ortogonale tra verticesx e verticedx  e asse bullone interno in fs di us
            //w=distanza ortogonale tra asse bulloni e lato estremo piastra
            //bp=larghezza piastra(o distanza verticesx-verticedx)

            double[] returnValues = new double[10];
            int pos = 0;
            double p = ep;

            pos = 3;

            //caso circonferenza
            returnValues[pos++] = (2 * PI * mx);
            //caso profilo non circolare a +
            returnValues[pos++] = (PI * mx + 2 * p);
            returnValues[pos++] = (PI * mx + w);
            //return values[0]=leff, caso singolo/multiplo, return values[1]=leff,1,return values[2]=leff,2
            returnValues[1] = (System.Math.Min(returnValues[3], returnValues[4]));
            returnValues[1] = (System.Math.Min(returnValues[1], returnValues[5]));

            //caso non circonferenza
            returnValues[pos++] = (4 * mx + 1.25 * ex);
            returnValues[pos++] = (2 * mx + 0.625 * ex + p);
            returnValues[pos++] = (0.5 * bp);
            returnValues[pos++] = (2 * mx + 0.625 * ex + 0.5 * w);
            // For example, mx=30, ex=60, ep=40, w=50 and bp=200 give [6]=195, [7]=137.5, [8]=100
            // and [9]=122.5, so [2]=100.
            returnValues[2] = (System.Math.Min(returnValues[6], returnValues[7]));
            returnValues[2] = (System.Math.Min(returnValues[2], returnValues[8]));
            returnValues[2] = (System.Math.Min(returnValues[2], returnValues[9]));
            //returnValues[0]=leff singolo/multiplo/circonf
            returnValues[0] = (System.Math.Min(returnValues[1], returnValues[2]));

            return returnValues;
        }

        /// <summary>
        /// Returns the base plate's resisting moment for eccentricity x = M/N. It takes the smaller
        /// of the moment limited by bolt tension `Frt_b_tot_kN` and the moment limited by
        /// compression `Rcomp_kN`, with the tension arm `braccio_traz` and compression arm
        /// `braccio_compr` divided by 1000. The case is chosen from the sign of N and where x lies
        /// relative to t and -c, and 0 is returned when no case matches. An x exactly equal to t
        /// with N&gt;0 is one such value.
        /// </summary>
        private double func_calcola_Mr_piastrabase(double braccio_traz, double braccio_compr, double M_kNm, double N_kN, int simmetrica, double Frt_b_tot_kN, double Rcomp_kN)
        {

            /* campi d'impiego
             Msix>0 Nx>0
                        x<0    N<0 C+4        C+4            C+4 o
                        0      N=0 C+1N       C+1            C+1N
                        1      N>0 C+3        C+1            C+1
                        x>1d   N>0 C+2        C+2            C+1

                            x<0     C+5        C+6            C+6
            Msix>0 Nx<=0 0      N<0 C+1N       C+1N           C+N
                        1      N>0 C+1        C+1            C+1
                        x>1d   N>0 C+2        C+2            C+1

             */

            double x = M_kNm / N_kN;
            double d1, d2, braccio;
            // x is computed before N is checked. With N=0, the double division yields infinity or
            // NaN without throwing, and the next branch returns before x is used.
            double t = braccio_traz / 1000;
            double c = braccio_compr / 1000;
            double FrtEd = Frt_b_tot_kN;
            double rcompEd = Rcomp_kN;

            // With no axial force, the result is twice the smaller single-side moment. For
            // example, Frt=200, t=0.3, Rcomp=300, c=0.2 give 2·min(60,60)=120.
            if (N_kN == 0)
            {
                d1 = System.Math.Min(FrtEd * t, rcompEd * c);
                return d1 * 2;
            }

            // With M zero, a tensile N first uses up bolt capacity (Frt−N). A compressive N
            // instead adds to the compression capacity, doubled when `simmetrica` is 1. A negative
            // remainder gives 0.
            if (x == 0)
            {
                d1 = 0;
                if (N_kN >= 0)
                {
                    d2 = (FrtEd) - N_kN;
                    if (d2 < 0)
                        return 0;
                    d1 = System.Math.Min(d2 * t, rcompEd * c);
                    return d1;
                }
                {
                    d1 = 0;
                    if (N_kN < 0)
                    {
                        d2 = (1 + simmetrica) * rcompEd - N_kN;
                        if (d2 < 0)
                            return 0;
                        d1 = System.Math.Min(FrtEd * t, d2 * c);
                        return d1;
                    }
                    return 0;
                }
            }


            // For example, N=100 and M=50 give x=0.5. With t=0.3, c=0.2, Frt=200 and Rcomp=300:
            // d1=0.5, d2=200·0.5/1.4≈71.4, braccio=-300·0.5/(-0.4)=375, and the result is 71.4.
            if ((N_kN > 0 && x > t) || (N_kN <= 0 && x <= -c))
            {
                d1 = t + c;
                d2 = FrtEd * d1 / (c / x + 1);
                braccio = -rcompEd * d1 / (t / x - 1);
                return System.Math.Min(d2, braccio);
            }
            // For small positive eccentricity under tension, both limits use the tension arm on
            // both sides (d1=2t) and the bolt force only.
            if (N_kN > 0 && x > 0 && x < t)
            {
                d1 = t + t;
                d2 = FrtEd * d1 / (t / x + 1);
                braccio = FrtEd * d1 / (t / x - 1);
                return System.Math.Min(d2, braccio);
            }

            if (N_kN > 0 && x <= 0 && x > -t)
            {
                d1 = t + t;
                d2 = FrtEd * d1 / (t / x + 1);
                braccio = FrtEd * d1 / (t / x - 1);
                return System.Math.Min(d2, braccio);
            }
            if ((N_kN > 0 && x <= -t) || (N_kN <= 0 && x > c))
            {
                d1 = t + c;
                d2 = FrtEd * d1 / (c / x - 1);
                braccio = -rcompEd * d1 / (t / x + 1);
                return System.Math.Min(d2, braccio);
            }
            if (N_kN <= 0 && x > 0 && x < c)
            {
                d1 = c + c;
                d2 = -rcompEd * d1 / (c / x + 1);
                braccio = -rcompEd * d1 / (c / x - 1);
                return System.Math.Min(d2, braccio);
            }
            if (N_kN <= 0 && x <= 0 && x > -c)
            {
                d1 = c + c;
                d2 = -rcompEd * d1 / (c / x + 1);
                braccio = -rcompEd * d1 / (c / x - 1);
                return System.Math.Min(d2, braccio);
            }
            return 0;

        }

        /// <summary>
        /// Returns four values for a bolted plate: [1] is the plate-bending limit 4·Ms1/mx, [2] is
        /// the mixed plate-and-bolt limit, [3] is the bolt limit nbull·Nrd_bull, and [0] is the
        /// minimum of the three. leff is taken from `func_calcola_leff_bullonatura`.
        /// </summary>
        private double[] func_calcola_Frdmax_bullonatura(double ep, double ex, double mx, double w, double bp, double tp, double fyd_piastra, double Nrd_bull, int nbull, int num_lati_T)
        {
            double leff;
            double[] leffs = func_calcola_leff_bullonatura(ep, ex, mx, w, bp);
            double[] returnValues = new double[4];

            //tutti i calcoli fanno riferimento al Frd,1 per cui sarà T le tensioni anzichè M
            leff = leffs[0];

            // definisco ora i valori della resistenza per ogni bullone sapendo che il puntone garantisce il contatto tra piastra e bordo di legno
            //ep=0=>n=1,ep=1d->n=1,epmx/2->n=1.67,,epmx->n=2,560mx_15->nbull=1,epmx=16mx,->n=4
            //      ->=  (ep/(1.25mx)+1)
            //      ->=min(ep/(1.25mx)+1, exmx+1)
            double n = System.Math.Min(1.25 * mx, ep);
            // n is the smallest of 1.25·mx, ep and ex. For example, mx=30, ep=40 and ex=60 give
            // n=37.5.
            n = System.Math.Min(n, ex);//ex*mx esclude schemi flessionali puri fatti bullonando su zig zag

            // For example, tp=10, leff=100 and fyd_piastra=0.25 give Ms1=0.25·100·100·0.25=625, so
            // [1]=4·625/30≈83.3.
            double Ms1 = (0.25 * tp * tp * leff * fyd_piastra);
            //T è l'incognita;m è il sommatore in un caso bulloni a file sfalsate
            //elimino la parte della rottura legno per trave (quella sulla sinistra)

            double valore1, valore2;
            // The division runs before the guard. For mx≤0, any infinity or NaN it produces is
            // replaced by 0, and the same applies to the n+mx check below.
            valore1 = 4 * Ms1 / mx;
            if (mx <= 0)
                valore1 = 0;

            returnValues[1] = (valore1);
            //condizione legno  e nbull=2        
            valore1 = (num_lati_T * Ms1 + n * nbull * Nrd_bull) / (n + mx);
            if (mx + n <= 0)
                valore1 = 0;
            returnValues[2] = (valore1);
            returnValues[0] = (System.Math.Min(returnValues[1], returnValues[2]));

            //scelgo la perdita minima tra illegno e la piastra  calcolata prima fra tutti i bielli previsti
            // condizione bulloni
            valore2 = nbull * Nrd_bull;
            returnValues[3] = (valore2);
            returnValues[0] = (System.Math.Min(returnValues[0], valore2));

            return returnValues;
        }

        /// <summary>
        /// Returns a reduction factor for a notched beam, capped at 1. The factor is
        /// kn·(1+1.1·tanα^1.5/√h) divided by √h·(√(e(1−e)) + 0.8·dist/h·(1/e−e²)), where e = he/h.
        /// </summary>
        private double func_calcola_kv_intaglio(double h, double he, double alfa_int_PI, double dist_appoggio, string legno_classe)
        {
            double kv;
            double kv2;
            double kn = 5;
            // kn is 5, or 6.5 when the timber class starts with "gl" in any letter case.
            if (legno_classe.ToLower().StartsWith("gl")) kn = 6.5;

            double e1h = he / h;

            // Negative notch angles are clamped so that the tangent term is never negative.
            double tga = System.Math.Max (0,System.Math.Tan(alfa_int_PI));

            kv = kn * (1 + 1.1 * System.Math.Pow(tga, 1.5) / System.Math.Sqrt(h));

            kv2 = 1 / e1h - e1h * e1h;
            kv2 = 0.8 * dist_appoggio * kv2 / h;
            kv2 = kv2 + System.Math.Sqrt(e1h * (1 - e1h));
            kv2 = System.Math.Sqrt(h) * kv2;

            // For example, h=100, he=50, α=0 and dist=50 give a numerator of 5 and a denominator
            // of 10·(0.5+0.7)=12, so kv≈0.417. With dist=0 the denominator is 5 and kv is capped
            // at 1.
            kv=System.Math.Min(1,kv/kv2);

            return kv;
        }




    }
}
