/*
 * Menu, toolbar and checkbox handlers for the main form, plus a few test drawing routines that use
 * the VDProLib5 viewers VD1 and VD2. Several wall commands follow the same sequence: reset
 * parete_PF_glob and ListIndexSelectedElements, then open a single non-modal frmCopy with an
 * s_option string and route its CommunicateEvent back to ComminicateFrm. Joint drop-down menus
 * pass the clicked item's Tag string to inserisci_nuova_unione. The license helpers return integer
 * codes built from the Auth flags and Glob_mode, and can show an explanatory message. DXF export
 * runs only after those flags pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Linq;

using WindowsForms = System.Windows.Forms;
using ixraVel;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Prepares a new parete_PF_glob tagged "unifyVmode" and an empty selection list, then
        /// opens frmCopy in "pareti_unisci_vert" mode.
        /// </summary>
        private void pareti_PF_unisci_verticalmente()
        {
            // The wall object and selection list are replaced before the open-form check, so they
            // are reset even when an existing frmCopy is only brought to the front.
            parete_PF_glob = new clParete_PlatformFrame();
            parete_PF_glob.tag = "unifyVmode";


            ListIndexSelectedElements = new List<int>();

            // Application.OpenForms looks forms up by Name; a non-null result means a frmCopy is
            // already showing, and only one instance is opened at a time.
            Form openForm = Application.OpenForms["frmCopy"];

            if (openForm != null) { openForm.Activate(); return; }

            frmCopy f = new frmCopy();
            // frmCopy reports back through CommunicateEvent to ComminicateFrm; s_option is
            // assigned before Show, so the mode is already set when the form loads.
            f.CommunicateEvent += ComminicateFrm;
            int x1 = PG1.Location.X;
            int x2 = splitContainer2.Location.X;
            int x3 = splitContainer2.Parent.Location.X;
            int wprop = splitContainer2.SplitterDistance;

            int y1 = PG1.Location.Y;
            int y2 = splitContainer2.Location.Y;
            int y3 = splitContainer2.Parent.Location.Y;
            f.s_option = "pareti_unisci_vert";
            f.Show();
            // Location is set after Show. PointToScreen(Point.Empty) converts VD1's client origin
            // to screen coordinates, so the dialog's top-left corner sits on the viewer's top-left
            // corner.
            f.Location = VD1.PointToScreen(Point.Empty);

        }

        /// <summary>
        /// Same flow as the vertical variant, with option "pareti_unisci_orizz"; the new
        /// parete_PF_glob gets no tag here.
        /// </summary>
        private void pareti_PF_unisci_orizzontalmente()
        {
            
            parete_PF_glob = new clParete_PlatformFrame();
  

            ListIndexSelectedElements = new List<int>();

            Form openForm = Application.OpenForms["frmCopy"];

            if (openForm != null) { openForm.Activate(); return; }

            frmCopy f = new frmCopy();
            f.CommunicateEvent += ComminicateFrm;
            int x1 = PG1.Location.X;
            int x2 = splitContainer2.Location.X;
            int x3 = splitContainer2.Parent.Location.X;
            int wprop = splitContainer2.SplitterDistance;

            int y1 = PG1.Location.Y;
            int y2 = splitContainer2.Location.Y;
            int y3 = splitContainer2.Parent.Location.Y;
            f.s_option = "pareti_unisci_orizz";
            f.Show();
            f.Location = VD1.PointToScreen(Point.Empty);
        }

        /// <summary>
        /// Same flow with tag "deleteCarichiSolaio" and option "delete_carichi_solaio".
        /// </summary>
        private void pareti_PF_delete_solai()
        {
            parete_PF_glob = new clParete_PlatformFrame();
            parete_PF_glob.tag = "deleteCarichiSolaio";

            ListIndexSelectedElements = new List<int>();

            Form openForm = Application.OpenForms["frmCopy"];

            if (openForm != null) { openForm.Activate(); return; }

            frmCopy f = new frmCopy();
            f.CommunicateEvent += ComminicateFrm;
            int x1 = PG1.Location.X;
            int x2 = splitContainer2.Location.X;
            int x3 = splitContainer2.Parent.Location.X;
            int wprop = splitContainer2.SplitterDistance;

            int y1 = PG1.Location.Y;
            int y2 = splitContainer2.Location.Y;
            int y3 = splitContainer2.Parent.Location.Y;
            f.s_option = "delete_carichi_solaio";
            f.Show();
            f.Location = VD1.PointToScreen(Point.Empty);
        }

        /// <summary>
        /// Same flow with tag "deletemode" and option "delete_elementi".
        /// </summary>
        private void pareti_PF_delete()
        {
            parete_PF_glob = new clParete_PlatformFrame();
            parete_PF_glob.tag = "deletemode";

            ListIndexSelectedElements = new List<int>();

            Form openForm = Application.OpenForms["frmCopy"];

            if (openForm != null) { openForm.Activate(); return; }

            frmCopy f = new frmCopy();
            f.CommunicateEvent += ComminicateFrm;
            int x1 = PG1.Location.X;
            int x2 = splitContainer2.Location.X;
            int x3 = splitContainer2.Parent.Location.X;
            int wprop = splitContainer2.SplitterDistance;

            int y1 = PG1.Location.Y;
            int y2 = splitContainer2.Location.Y;
            int y3 = splitContainer2.Parent.Location.Y;
            f.s_option = "delete_elementi";
            f.Show();


            f.Location = VD1.PointToScreen(Point.Empty);
        }

        private void creaDBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes the fixed key "scarpe" to crea_Database_xml_from_csv.
            crea_Database_xml_from_csv("scarpe");
        }

        private void archivioProfiliToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Fills the tree view for the "archivio_profili" key.
            compila_TV("archivio_profili");
        }

      
        /// <summary>
        /// Draws a section's outer and inner loops as outlines in VD1 and collects the same loops
        /// as paths of one polyhatch in VD2. The hatch is given a thickness, converted to a
        /// polyface, and replaced by that polyface in VD2. Outer loops are added with first
        /// argument 0 and inner loops with 16.
        /// </summary>
        public void test_disegna_sezione(clSezione sezione)
        {
            // A null section returns before the viewers are cleared, so the previous drawings stay
            // on screen.
            if (sezione == null) return;
            clear_VD1();
            clear_VD2();

            double[] pt;
            double x0;
          
            // The same 500 value is used as the hatch thickness below.
            double h_hh = 500.0;
            double thick = h_hh;



            // The hatch is created in VD2's document, but its paths come from entities added to
            // VD1.
            VDProLib5.vdPolyhatch VDphatch = VD2.ActiveDocument.Entities.AddPolyHatch();

         
            foreach (List<double[]> pl_loop in sezione.Pline_ext)
            {
                // Empty loops are skipped because the first point is read right after.
                if (pl_loop.Count < 1) continue;

                pt = new double[] { pl_loop[0][0], pl_loop[0][1] };

           
                // A loop holding one three-value point is a circle given as X, Y, radius. For
                // example, {100, 50, 20} draws a circle centred at (100, 50) with radius 20, and
                // its sampled points become the hatch path.
                if (pl_loop.Count == 1 && pl_loop[0].Length == 3)
                {
                    pt = new double[] { pl_loop[0][0], pl_loop[0][1] };
                    x0 = pl_loop[0][2];
                    // The circle stays in VD1 as a visible outline; only its GetSamplePoints
                    // output goes into the hatch.
                    VDProLib5.vdCircle cerchio0 = VD1.ActiveDocument.Entities.AddCircle((Object)pt, x0);
                
               
                    VDphatch.AddPolyPath(0,
                        cerchio0.GetSamplePoints(16, 0));

                    continue;
                }

                VDProLib5.vdPolyline pl0 = VD1.ActiveDocument.Entities.AddPolyLine((Object)pt);


                // pl_from_ListPt appends the loop's vertices and bulges, so VertexList read on the
                // next statement already holds the full loop.
                pl_from_ListPt(pl_loop, pl0);

                VDphatch.AddPolyPath(0, 
                    pl0.VertexList);
            }

            // Inner loops use the same circle and polyline handling, but they are added to the
            // hatch with 16 instead of 0.
            foreach (List<double[]> pl_loop in sezione.Pline_int)
            {
                if (pl_loop.Count < 1) continue;


                pt = new double[] { pl_loop[0][0], pl_loop[0][1] };
                if (pl_loop.Count == 1 && pl_loop[0].Length == 3)
                {
                    pt = new double[] { pl_loop[0][0], pl_loop[0][1] };
                    x0 = pl_loop[0][2];
                    VDProLib5.vdCircle cerchio0 = VD1.ActiveDocument.Entities.AddCircle((Object)pt, x0);

                    VDphatch.AddPolyPath(16,
                         cerchio0.GetSamplePoints(16, 0));
                    continue;
                }


                VDProLib5.vdPolyline pl0 = VD1.ActiveDocument.Entities.AddPolyLine((Object)pt);


                pl_from_ListPt(pl_loop, pl0);

                VDphatch.AddPolyPath(16, 
                    pl0.VertexList);
            }


            // The extents are read after all outlines are in VD1, and are used as min corner
            // (lim[0], lim[1]) and max corner (lim[2], lim[3]).
            double[] lim = (double[])VD1.ActiveDocument.GetBoundExtends();


            // The margin is a tenth of lim[2] - lim[1]. With lim = {0, 0, 400, 200} it is 40, and
            // the zoom window runs from (-40, -40) to (440, 240).
            double marg = (lim[2] - lim[1]) / 10;

            double[] pt1 = { lim[0] - marg, lim[1] - marg };
            double[] pt2 = { lim[2] + marg, lim[3] + marg };

            VD1.CommandAction.Zoom((Object)"W", (Object)pt1, (Object)pt2);




            // Thickness and solid fill are set before GetPolyFace(32) is called. The hatch is then
            // erased, and only the returned polyface is added to VD2.
            VDphatch.Thickness = thick;
            VDphatch.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;

            VDProLib5.vdPolyface pphatch = VDphatch.GetPolyFace(32);

            VDphatch.Erase();

            VD2.ActiveDocument.Entities.AddItem(pphatch);

            VD2.CommandAction.Zoom((Object)"E", (Object)"", (Object)"");
        }

        /// <summary>
        /// Builds a polyline from point arrays of two values (X, Y) or five values (X, Y, offset,
        /// start angle, end angle). A two-value point appends a vertex. A five-value point appends
        /// nothing; it stores a bulge at the index of the last vertex appended so far, which curves
        /// the segment that starts at that vertex.
        /// </summary>
        private void pl_from_ListPt(List<double[]> ListPt, VDProLib5.vdPolyline pl)
        {
            double[] pt;
            double bulge, alfa, offs;

            // The array has one slot per input point, which is at least the number of vertices.
            // Slots never written stay 0, and a 0 bulge is a straight segment.
            double[] BulgeArray = new double[ListPt.Count];


            foreach (double[] P in ListPt)
            {
                pt = new double[] { P[0], P[1] };
                if (P.Length == 2)
                    pl.AppendVertex(pt);
                if (P.Length == 5)
                {
                    // The included angle is the absolute difference of the two angles, and the
                    // sign of the offset chooses the arc direction. Math.Tan works in radians, so
                    // the angles must be in radians.
                    alfa = Math.Abs(P[4] - P[3]);
                    offs = P[2];
                    double[]  ptprima = clFunctionsGen.geomPolar(pt, P[3], Math.Abs(offs));
                    double[] ptdopo = clFunctionsGen.geomPolar(pt, P[4], Math.Abs(offs));

                    bulge = alfa * Math.Sign(offs);
                    // Bulge = tan(angle / 4). For example, P = {x, y, -10, 0, π/2} gives alfa =
                    // π/2 and a bulge of tan(-π/8) ≈ -0.414.
                    bulge = Math.Tan(bulge / 4);
                    BulgeArray[pl.GetNumVerticies() - 1] = bulge;
                }



            }

            // The whole bulge array is assigned once, after every vertex has been appended.
            pl.BulgeList = BulgeArray;
        }

   

        /// <summary>
        /// Needs UnioneGlob. Reads TestStampa.xml from a "cancella" folder on the desktop and sends
        /// the element named like xStampaExtra to PDF_CreateDocument_XML. The method returns
        /// silently if the file is missing or the element is absent, and shows any exception from
        /// the PDF step in a message box.
        /// </summary>
        private void stampePdfUnioniToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (UnioneGlob == null) return;

            XmlDocument xmlDoc0 = new XmlDocument();
            // The in-memory copy of xStampaExtra built here is discarded when Load replaces the
            // whole document content below.
            XmlNode stampaextra_node = xmlDoc0.CreateElement(UnioneGlob.xStampaExtra.Name);
            stampaextra_node.InnerXml = UnioneGlob.xStampaExtra.InnerXml;
            xmlDoc0.AppendChild(stampaextra_node);

            string xstampe_dir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            xstampe_dir = System.IO.Path.Combine(xstampe_dir, "cancella");

            string s_percorso = "TestStampa.xml";


            s_percorso = System.IO.Path.Combine(xstampe_dir, s_percorso);

            if (System.IO.File.Exists(s_percorso) == false) return;

            
            xmlDoc0.Load(s_percorso);
            // The element name is used as an XPath from the document node, so it matches only a
            // root element with that name.
            stampaextra_node = xmlDoc0.SelectSingleNode(UnioneGlob.xStampaExtra.Name);

            if (stampaextra_node == null) return;


            try
            {
                PDF_CreateDocument_XML(stampaextra_node, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Toggles splitContainer4 between horizontal and vertical layout and renames the menu item
        /// after the next action. Each branch returns so that the second test cannot undo the
        /// first. Example: a horizontal container becomes vertical with width 530 and splitter
        /// distance 280.
        /// </summary>
        private void allineaVerticalmenteToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            if (splitContainer4.Orientation == Orientation.Horizontal)
            {
                splitContainer4.Width = 530;
                splitContainer4.Orientation = Orientation.Vertical;
                allineaVerticalmenteToolStripMenuItem.Text = "allinea orizzontalmente";
                splitContainer4.SplitterDistance = 280;
                return;
            }

            if (splitContainer4.Orientation == Orientation.Vertical)
            {
                splitContainer4.Width = 290;
                splitContainer4.Orientation = Orientation.Horizontal;
                allineaVerticalmenteToolStripMenuItem.Text = "allinea verticalmente";
                // The splitter is placed at half the height measured after the orientation change.
                splitContainer4.SplitterDistance = splitContainer4.Height / 2;
                return;
            }
        }

        private void splitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }






        /// <summary>
        /// Loads ArchivioComponentiFile and, for every staffaalu under STAFFEALU, makes sure a
        /// resistenze child exists, empties it and sets pg="0". A missing STAFFEALU node gives null
        /// here, and the loop then throws.
        /// </summary>
        private void archivioAluModificaToolStripMenuItem_Click(object sender, EventArgs e)
        {

            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(ArchivioComponentiFile);

            XmlNode xStaffeAlu = xDoc.SelectSingleNode("*/STAFFEALU");

            // Keys are the H value followed by "n". For example, H "95" looks up "95n" and gets
            // {5.6, 5.6}.
            Dictionary<string, double[]> rd_alu = new Dictionary<string, double[]>(); 
            rd_alu.Add("65n", new double[] { 2.2, 2.2 });
            rd_alu.Add("95n", new double[] { 5.6, 5.6 });
            rd_alu.Add("125n", new double[] { 10.3, 10.3 });
            rd_alu.Add("155n", new double[] { 16.1, 16.1 });
            rd_alu.Add("185n", new double[] { 20.1, 23.0 });


            foreach (XmlNode xStaffe in xStaffeAlu.SelectNodes("staffaalu"))
            {
                // Each staffaalu must have an id attribute and a geometria/H child, otherwise
                // these reads throw.
                string idProf = xStaffe.Attributes.GetNamedItem("id").Value;
                string H_prof = xStaffe.SelectSingleNode("geometria/H").InnerText;

                XmlNode xResist = xStaffe.SelectSingleNode("resistenze");
                if(xResist == null)
                {
                    xResist = xStaffe.OwnerDocument.CreateElement("resistenze");
                    xStaffe.AppendChild(xResist);
                }

                // XmlNode.RemoveAll clears both the child nodes and the attributes, so every run
                // starts from an empty element before pg is set.
                xResist.RemoveAll();
                ((XmlElement)xResist).SetAttribute("pg", "0");


                // The id test is case-insensitive because of ToLower. An H value missing from the
                // table makes the indexer throw KeyNotFoundException.
                if (idProf.ToLower().Contains("mini"))
                {
                    double[] valres = rd_alu[H_prof + "n"];

                }
            }
        }

        private void logoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Resets the auth level to 0, redraws the header with an empty string and hides the
            // logout item until the next login.
            Auth = 0;
            imposta_header("");
            logoutToolStripMenuItem.Visible = false;
        }

        private void filmatiOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_web_componenti( "filmati");
        }

        private void toolStripMenuItem10_Click(object sender, EventArgs e)
        {
            
        }

        private void toolStripMenuItem14_Click(object sender, EventArgs e)
        {
            // Items 14, 15 and 16 differ only in the last argument (1, 2, 3). asta_legno_glob is
            // passed as null by reference, so verifica_aste_legno can assign it.
            asta_legno_glob = new clTrave();
            asta_legno_glob = null;
            verifica_aste_legno(ref aste_legno, ref asta_legno_glob, true, true, 0, 1);
        }

        private void toolStripMenuItem15_Click(object sender, EventArgs e)
        {
            asta_legno_glob = new clTrave();
            asta_legno_glob = null;
            verifica_aste_legno(ref aste_legno, ref asta_legno_glob, true, true, 0, 2);
        }

        private void toolStripMenuItem16_Click(object sender, EventArgs e)
        {
            asta_legno_glob = new clTrave();
            asta_legno_glob = null;
            verifica_aste_legno(ref aste_legno, ref asta_legno_glob, true, true, 0, 3);
        }

        private void chkTabConn_Click(object sender, EventArgs e)
        {
            // Redraws the current joint unless VD1 shows a truss, detected by "capriata-" in its
            // Tag. VD1.Tag must not be null here. The same rule is repeated in the other tab
            // checkboxes.
            if (UnioneGlob != null && !VD1.Tag.ToString().Contains("capriata-"))
                disegna_unione(UnioneGlob);
        }

        private void chkTabConn_CheckedChanged(object sender, EventArgs e)
        {
            if (UnioneGlob != null && !VD1.Tag.ToString().Contains("capriata-"))
                disegna_unione(UnioneGlob);
        }

        private void chkTabTravi_Click(object sender, EventArgs e)
        {
            
        }

        private void chkTabTravi_CheckedChanged(object sender, EventArgs e)
        {
            if (UnioneGlob != null && !VD1.Tag.ToString().Contains("capriata-"))
                disegna_unione(UnioneGlob);
        }

        private void chkTabPiastre_Click(object sender, EventArgs e)
        {
            
        }

        private void chkTabPiastre_CheckedChanged(object sender, EventArgs e)
        {
            if (UnioneGlob != null && !VD1.Tag.ToString().Contains("capriata-"))
                disegna_unione(UnioneGlob);
        }

        private void impostazioniDiStampaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The settings mode is "stampe_" plus Glob_mode; for example, "nodi" gives
            // "stampe_nodi".
            apri_frmStampe("stampe_" + Glob_mode);
        }

        /// <summary>
        /// Opens a non-modal frmStampa wired to ComminicateFrm and stores the mode in SettingMode.
        /// In "nodi" mode the form receives voci, the print format and the maximum number of
        /// checks. In any other mode it receives only the single-file flag.
        /// </summary>
        private void apri_frmStampe(string mode)
        {
            frmStampa f = new frmStampa();
            f.CommunicateEvent += ComminicateFrm;
            SettingMode = mode;
            f.voci = "";

            if (Glob_mode == "nodi")
            {
                f.voci = StampaSetting_Gen.stampaU_voci;
                f.formato_stampe = Progetto.settings.formato_stampe;
                f.stampa_num_max_verifiche = StampaSetting_Gen.stampa_num_max_verifiche;
            }
            else
            {
                // stampa_unica starts as true and becomes false only when stampa_file_unico is 0;
                // any other value keeps it true.
                f.stampa_unica = true;
                if (StampaSetting_Gen.stampa_file_unico == 0)
                    f.stampa_unica = false;
            }
            
            // TopMost keeps the settings window above the main form after Show.
            f.Activate();
            f.TopMost = true;
            f.Show();
        }

        /// <summary>
        /// Test drawing of one connector in VD2 with fixed sizes: length 100, net length 75,
        /// diameter 20, and a washer of height 2 and outer diameter 50. Exceptions from the 3D
        /// drawing are shown in a message box.
        /// </summary>
        private void bulloneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clConnettore connettore = new clConnettore();
            clear_VD2();

            connettore.L = 100;
            connettore.Lnetta = 75;
            connettore.d = 20;
            connettore.tipo = 0;
            
            connettore.rondella.esiste = 1;
            connettore.rondella.H = 2;
            connettore.rondella.dext = 50;

            
            // Pins starts as three zeros, the default values of a new double array.
            connettore.Pins = new double[3];

            // The placement matrix is created by VD2 itself, so it belongs to the same viewer that
            // draws the connector.
            connettore.MatrX = (VDProLib5.vdmatrix)VD2.CreateInstance(
                VDProLib5.VdConstObjectType.VD_MATRIX);

            try
            {
                disegna_connettore_3D(connettore, ref VD2);

                foreach (VDProLib5.vdBlock block in VD2.ActiveDocument.Blocks)
                {
                    string nome = block.Name;
                }
                VD2.CommandAction.Zoom((Object)"E", (Object)"", (Object)"");
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void blocchiVD2ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Opens VD2's own insert-block dialog.
            VD2.CommandAction.CmdInsertBlockDialog();
        }

        private void toolStrip_unioni_new_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items without a Tag are ignored. Only "import_dati_sw" is routed; any other tag
            // falls through the switch and does nothing.
            if (e.ClickedItem.Tag == null) return;
            string tag1 = e.ClickedItem.Tag.ToString();

            switch (tag1)
            {
                case "import_dati_sw":
                    frmImportCDS_Show("");
                    break;
            }
        }

        /// <summary>
        /// Closes the drop-down before inserting the joint whose type is the item's Tag string. Any
        /// exception, including one from inserisci_nuova_unione, is swallowed without a message;
        /// the other joint menus below behave the same way.
        /// </summary>
        private void mnu_unioni_base_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Tag == null)
                    return;
                mnu_unioni_base.HideDropDown();
                inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
            }
            catch
            {
            }
        }

      

        /// <summary>
        /// Returns 1 when not in "struttura_PF" mode, when no structure exists, or when the flag
        /// matching the structure's tipo is 1 (0 uses Auth_PF, 1 uses Auth_BH, 2 uses Auth_XLam).
        /// Otherwise it returns 0 and, if bmessage is true, names the module in a message. For
        /// example, tipo 1 with Auth_BH 0 shows the blockhaus message. A tipo outside 0 to 2 gets a
        /// message with no module name.
        /// </summary>
        private int check_auth_struttura(bool bmessage)
        {

            if (Glob_mode != "struttura_PF" || struttura_platformframe == null)
                return 1;

            int result = 0;
            if(struttura_platformframe.tipo == 0 && Auth_PF == 1)
            {
                return 1;
            }

            if (struttura_platformframe.tipo == 1 && Auth_BH == 1)
            {
                return 1;
            }

            if (struttura_platformframe.tipo == 2 && Auth_XLam == 1)
            {
                return 1;
            }

            if (bmessage == false)
                return result;

            string message = "Modulo ";
            if (struttura_platformframe.tipo == 0)
                message += "strutture platform-frame";
            if (struttura_platformframe.tipo == 1)
                message += "strutture blockhaus";
            if (struttura_platformframe.tipo == 2)
                message += "connessioni pareti XLAM";
            message += " in versione FREE:\n\nnon è possibile stampare esecutivi 2D in formato dxf e tabulati di calcolo.\n\n";
            
            message += clFunctionsGen.string_get_message_info(1);

            MessageBox.Show(message, "Modulo non attivo",
                   MessageBoxButtons.OK, MessageBoxIcon.Question);

            return result;

        }



        /// <summary>
        /// Builds a code: -3 for an "aste_particolari" joint in "nodi" mode, -1 for a 2D truss view
        /// without Auth_CP, -2 for a joint taken from a truss, and -1 whenever VD1.Tag starts with
        /// "capriata-" (any case). Later tests overwrite earlier ones. The result is 1 when
        /// allowed, 0 in some Auth_CP cases, and the negative code when blocked, with a message if
        /// bmessage is true.
        /// </summary>
        private int check_auth_CP_VD1(bool bmessage)
        {
            int result = 0;

            if (Glob_mode == "nodi" && UnioneGlob != null)
            {
                if (UnioneGlob.tipo == "aste_particolari")
                {
                    result = -3;
                }
            }
            
            if(VD1.Tag != null && VD1.Tag.ToString().StartsWith("capriata2D-") && Capriata_glob != null)
            {
                if(Auth_CP != 1) result = -1;
            }

            // With no trusses and nothing flagged yet, 0 is returned before the Auth test is
            // reached.
            if ((capriate == null) && result == 0) return 0;
            if (capriate.Count == 0 && result == 0) return 0;

            if (Auth_CP != 1 && result == 0) result = -result;

            if (Glob_mode == "nodi" && UnioneGlob != null)
            {
                if (UnioneGlob.capriata_num > 0) result = -2;
            }

            

            if (VD1.Tag != null && VD1.Tag.ToString().ToLower().StartsWith("capriata-"))
            {
                result = -1;
            }

            // With Auth 0 the raw code is returned and no message is shown.
            if (Auth == 0) return result;



            if (result >= 0)
                return 1;

            // With Auth_CP set, -2 and -3 become 0, while -1 becomes 1.
            if (Auth_CP == 1 && result != -1) return 0;
            if (Auth_CP == 1 && result == -1) return 1;

            if (result < 0)
            {
                if (bmessage)
                {
                    // Codes -1, -2 and -3 each replace this whole text with their own message and
                    // support text.
                    string message = "Attenzione! Modulo connessioni avanzate non attivo sulla licenza" + ":\n\n";
                    message = message + "impossibile salvare il file esecutivi in formato dxf per l'unione " + UnioneGlob.numero.ToString() + ".";

                    if (result == -1)
                    {
                        message = "Attenzione! Modulo EXTRA non attivo sulla licenza" + ":\n\n";
                        message += "impossibile salvare il disegno della la capriata in formato dxf.\n";
                        message += clFunctionsGen.string_get_message_assistenza(1);
                    }
                    if (result == -2)
                    {
                        message = "Attenzione! Modulo EXTRA non attivo sulla licenza" + ":\n\n";
                        message += "impossibile salvare il disegno dell'unione in formato dxf.\n";
                        message += clFunctionsGen.string_get_message_assistenza(1);
                    }

                    if (result == -3)
                    {
                        message = "Attenzione! Modulo EXTRA non attivo sulla licenza" + ":\n\n";
                        message += "impossibile salvare il disegno in formato dxf.\n";
                        message += clFunctionsGen.string_get_message_assistenza(1);
                    }


                    message += "\n\n";
                    MessageBox.Show(message, "stampa dxf",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }

            }

            return result;

        }


        /// <summary>
        /// Starts from Auth and forces 0 when a module flag for the current mode is off. Auth 0 and
        /// Auth 3 both show the license prompt; a Yes answer starts check_login("stampaDXFDWGVD1"),
        /// and the method returns without exporting in either case. Only the remaining cases save
        /// VD1 via salva_DWG.
        /// </summary>
        private void stampaEsecutivoUnioneAttualeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int bauth = Auth;
            if (Auth == 1 && Auth_U == 0 && Glob_mode == "nodi") bauth = 0;
            if (Auth == 1 && Auth_PF == 0 && Glob_mode == "strutturaPF" && struttura_platformframe != null)
            {
                if (struttura_platformframe.tipo == 0) bauth = 0;
            }

            if (Auth == 1 && Auth_BH == 0 && Glob_mode == "strutturaPF" && struttura_platformframe != null)
            {
                if (struttura_platformframe.tipo == 1) bauth = 0;
            }

            if (bauth == 0)
            {
                string message = "La stampa dei dxf/dwg è disponibile solo per le versioni con licenza\n o nelle versioni Demo 48h (attivabili dal menu '?'->'registrati').\n Vuoi effettuare il login?";
                message = "La stampa dei disegni in formato DXF è dsponibile solo per le versioni con licenza.\n Vuoi effettuare il login per l'attivazione della licenza ON-LINE?";
                DialogResult result1 = MessageBox.Show(message, "Versione demo",
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (result1 == DialogResult.Yes)
                {
                    check_login("stampaDXFDWGVD1");
                }
                return;
            }

            if (Auth == 3)
            {
                string message = "La stampa dei dxf/dwg è disponibile solo per le versioni con licenza\n o nelle versioni Demo 48h (attivabili dal menu '?'->'registrati').\n Vuoi effettuare il login?";
                message = "La stampa dei disegni in formato DXF è dsponibile solo per le versioni con licenza.\n Vui effettuare il login per l'attivazione della licenza ON-LINE?";
                DialogResult result1 = MessageBox.Show(message, "Versione demo",
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (result1 == DialogResult.Yes)
                {
                    check_login("stampaDXFDWGVD1");
                }
                return;
            }

            salva_DWG("dwgdxf", ref VD1, "", true, true, false, true);
        }

        /// <summary>
        /// Same routing for the column-base joint menu.
        /// </summary>
        private void mnu_unioni_piede_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Tag == null)
                    return;
                mnu_unioni_piede.HideDropDown();
                inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same routing for the beam-to-beam menu; an empty Tag is also skipped.
        /// </summary>
        private void mnu_unioni_travetrave_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Tag == null || e.ClickedItem.Tag == "")
                    return;
                mnu_unioni_travetrave.HideDropDown();
                inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same routing for the concrete joint menu.
        /// </summary>
        private void mnu_unioni_ca_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Tag == null)
                    return;
                mnu_unioni_ca.HideDropDown();
                inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Routes the steel joint menu through the same insert call.
        /// </summary>
        private void mnu_unioni_acciaio_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Tag == null)
                    return;
                mnu_unioni_ca.HideDropDown();
                inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
            }
            catch
            {
            }

           
        }

        /// <summary>
        /// Some truss tags are remapped to an equivalent joint type before insertion.
        /// "Capriata|saet_punt" becomes "CAPR_01|tradizionale_01|saet_punt" only after a Yes
        /// answer; No or Cancel ends without inserting. "Capriata|mon_saette" becomes
        /// "Capriata|mon_punt|mon_saette" with no prompt.
        /// </summary>
        private void mnu_unioni_capriata_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Tag == null)
                    return;

                string strtag = e.ClickedItem.Tag.ToString();
                if (strtag == "Capriata|saet_punt")
                {
                    string message = "La connessione saetta puntone può essere progettata usando la tipologia 'catena-puntone'*.\n\nVuoi usare questa tipologia?";
                    message += "\n\n(*) Si tratta della stessa connessione semplicemente ruotata nello spazio.\n";
                    message += "La rappresentazione 3D non verrà ruotata, mentre il disegno 2D dei dettagli andrà poi ruotato manualmente al CAD";
                    DialogResult dlgRes = MessageBox.Show(message, "unioni capriata", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dlgRes != DialogResult.Yes)
                        return;
                    strtag = "CAPR_01|tradizionale_01|saet_punt";
                }
                if (strtag == "Capriata|mon_saette")
                {
                    string message = "La connessione monaco-saette può essere progettata usando la tipologia 'monaco-puntoni'*.\n\nVuoi usare questa tipologia?";
                    message += "\n\n(*) Si tratta della stessa connessione semplicemente ruotata nello spazio.\n";
                    message += "La rappresentazione 3D non verrà ruotata, mentre il disegno 2D dei dettagli andrà poi ruotato manualmente al CAD";
             
                    strtag = "Capriata|mon_punt|mon_saette";
                }

                mnu_unioni_capriata.HideDropDown();
                inserisci_nuova_unione(strtag);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same routing for the beam-to-column menu.
        /// </summary>
        private void mnu_unioni_travecolonna_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Tag == null)
                    return;
                mnu_unioni_travecolonna.HideDropDown();
                inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
            }
            catch
            {
            }
        }



        /// <summary>
        /// Test drawing: a 200 by 400 rectangle at P0 with hatch fill at scale 20, then zoom to
        /// extents.
        /// </summary>
        private void hatchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clear_VD1();
            clear_VD2();

            double larghezza = 200;
            
            VDProLib5.vdRect rect_0 = VD1.ActiveDocument.Entities.AddRect(
                (Object)P0, larghezza, 400);
            
            rect_0.FillMode = VDProLib5.VdConstFill.vdFillHatch;
            rect_0.hatchScale = 20;
            
            VD1.CommandAction.Zoom((Object)"E", (Object)"", (Object)"");

        }

        private void SetIE10KeyforWebBrowserControl()
        {
        }




        private void mnu_unioni_travetrave_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Glob_mode and UnioneGlob are replaced before the confirmation, so they stay changed even
        /// when the user declines. Only Yes continues, creating a new clSaldatura with
        /// CDS_geom_auto 0 and importing it from DXF.
        /// </summary>
        private void verificaSaldaturaCordoniDangoloToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Glob_mode = "saldatura";

            UnioneGlob = new clUnione();
            UnioneGlob.inizializza_unione();


            if (SaldaturaGlob != null)
            {
                DialogResult result = MessageBox.Show(
                    "Attenzione! la saldatura definita precedentemente sarà inizializzata e i dati finora inseriti saranno persi.\n Vuoi procedere?", "warning",
                    MessageBoxButtons.YesNoCancel);

                if (result == DialogResult.No || result == DialogResult.Cancel)
                {
                    return;
                }
            }

            SaldaturaGlob = new clSaldatura();

            SaldaturaGlob.asta.CDS_geom_auto = 0;

              Importa_saldatura_da_DXF("");
        }

        /// <summary>
        /// Sets up a new structure of tipo 1 and then asks for the working folder. Unlike
        /// nuovo_progetto_tipo("BH", true), it leaves Glob_mode unchanged.
        /// </summary>
        private void newStrutturaLOgHouse_Click(object sender, EventArgs e)
        {
            struttura_platformframe = new clStruttura_platform_frame();
            struttura_platformframe.tipo = 1;
            Glob_mode2 = "BH";
            nuova_struttura_PF("");
            select_diwrk_progetto();
        }

        /// <summary>
        /// "PF" creates a structure of tipo 0 and "BH" one of tipo 1; both set Glob_mode to
        /// "struttura_PF". Any other string does nothing. bselectdir decides whether the working
        /// folder is requested afterwards.
        /// </summary>
        private void nuovo_progetto_tipo(string tipo_progetto, bool bselectdir)
        {
            if (tipo_progetto == "PF")
            {
                Glob_mode = "struttura_PF";
                struttura_platformframe = new clStruttura_platform_frame();

                struttura_platformframe.tipo = 0;
                Glob_mode2 = "PF";

                nuova_struttura_PF("");
                if (bselectdir)
                {
                    select_diwrk_progetto();
                }
            }

            if (tipo_progetto == "BH")
            {
                Glob_mode = "struttura_PF";
                struttura_platformframe = new clStruttura_platform_frame();

                struttura_platformframe.tipo = 1;
                Glob_mode2 = "BH";

                nuova_struttura_PF("");
                if (bselectdir)
                {
                    select_diwrk_progetto();
                }
            }

        }

        private void caricaPtiCrossSectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            file_apri("dxf", "");
            // An empty FileName means no file was chosen, so VD1 is not cleared.
            if (openFileDialog1.FileName == "") return;
            string path_dxf = openFileDialog1.FileName;
            clear_VD1();
            VD1.ActiveDocument.Open(path_dxf, 0, 0);
            VD1.CommandAction.Zoom((Object)"E", null, null);
            // The Tag is set after loading, presumably for later layer handling.
            VD1.Tag = "reset_layers";

            double x = 0.0;
            double z = 0.0;

            // Collects every vertex of every polyline in the opened DXF as <pto X Y> under <punti
            // um="mm">, rounded to one decimal. ToString follows the current culture, so 12.345 is
            // written as "12,3" where the decimal separator is a comma.
            XmlDocument xmlTemp = new XmlDocument();
            XmlNode xPunti = xmlTemp.CreateElement("punti");
            xmlTemp.AppendChild(xPunti);
            ((XmlElement)xPunti).SetAttribute("um",  "mm");

            string out_ind = "";
            XmlNode xPunto;
            foreach (VDProLib5.vdFigure obj in VD1.ActiveDocument.Entities)
            {
                if (obj.Type != "VDPOLYLINE") continue;
                // VertexList is read as rows of coordinates; column 0 is stored as X and column 1
                // as Y.
                double[,] verdb = (double[,])((VDProLib5.vdPolyline)obj).VertexList;
                for (int i = 0; i < verdb.GetLength(0); i++)
                {
                    x = verdb[i, 0];
                    z = verdb[i, 1];

                    xPunto = xmlTemp.CreateElement("pto");
                    xPunti.AppendChild(xPunto);
                    ((XmlElement)xPunto).SetAttribute("X", Math.Round(x, 1).ToString());
                    ((XmlElement)xPunto).SetAttribute("Y", Math.Round(z, 1).ToString());
                    out_ind += "<pto X=\"" + Math.Round(x, 1).ToString() + "\" Y=\"" + Math.Round(z, 1).ToString() + "\"></pto>\n"; 
                }
                out_ind = xPunti.InnerXml;
                // The file is saved after each polyline and holds all points gathered so far, so
                // the last save has every polyline. A drawing without polylines writes no file.
                xmlTemp.Save(DirTmp + "/temp.xml");                
            }


        }

        private void mapsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a non-modal frmMappaINGV that reports back through ComminicateFrm.
            frmMappaINGV f = new frmMappaINGV();
            f.CommunicateEvent += ComminicateFrm;
            f.Show();
        }

        private void importaSobstrutturaLegnoSISMICADToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes "ask" as the mode for importa_substruttura_SISMICAD.
            importa_substruttura_SISMICAD("ask");
        }

      


        private void toolStripMenuItem49_Click(object sender, EventArgs e)
        {
            // Starts the license activation request with an empty argument.
            licenza_richiedi_attivazione("");
        }

        private void toolStripMenuItem50_Click(object sender, EventArgs e)
        {
            // Reads the license through licenza_leggi.
            licenza_leggi();
        }
    }
}
