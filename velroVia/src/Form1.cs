/*
 * Main window of a structural test tool built on BriefFiniteElementNet, working on the shared
 * model Draw.modelB. The constructor splits the launch arguments on '|' into a destination folder,
 * a file name, a calling program and an authorization level, and shows them in the window title.
 * Menu handlers call static Draw methods. The "test 1", "test 2" and "capriata 1" handlers then
 * call write_report, which writes node displacements and per-bar data, internal forces and
 * displacements into richTextBox1. disegna_fem draws each bar of a model as a line on the upper
 * model panel, and salva_dati_csv writes a short .dat file into the temp folder under the startup
 * path and opens that folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;                  //serve xdebug start process
using System.Globalization;
using System.Drawing.Imaging;
using BriefFiniteElementNet; using BriefFiniteElementNet.Elements;  //terzo
using BriefFiniteElementNet.Loads;
using BriefFiniteElementNet.Materials;

namespace velroVia
{
    public partial class Form1 : Form
    {

        #region internal class

        /// <summary>
        /// Holds no fields, and its constructor does nothing.
        /// </summary>
        internal class obj_async
        {
            public obj_async()
            {

            }
        }

        #endregion

        #region new event for CommunicateEvent

        /// <summary>
        /// Signature of CommunicateEvent: an action string, a tag string and a payload of any type.
        /// </summary>
        public delegate void Communicate(string action, string tag, object Obj);

        /// <summary>
        /// The constructor subscribes Form1_CommunicateEvent to this event, and that handler has an
        /// empty body.
        /// </summary>
        public event Communicate CommunicateEvent;

        #endregion

        string Global_mode = "";

        /// <summary>
        /// Starts as "." and is replaced by inizializza with the decimal separator of the current
        /// culture.
        /// </summary>
        public string Virgoladecimale = ".";

        /// <summary>
        /// Appended to the window title at the end of argument parsing.
        /// </summary>
        public string release = "25.03.14 beta";

        /// <summary>
        /// Becomes 1 only when the fourth '|' segment of the launch arguments, trimmed, equals the
        /// fixed token tested in the constructor. Any other value, or fewer segments, leaves 0 and
        /// the title reports the light/demo version.
        /// </summary>
        public int Auth = 0;    //0 non autenticato (versione demo) ; 1 autenticato (versione full)

        /// <summary>
        /// Set by inizializza to FemInputData.xml inside the temp folder under the startup path.
        /// </summary>
        public string fileDataInput = "";

        string status = "";

        public string PathDest = "";        //path file dati di input richiamati da ksw in fase di calcolo

        /// <summary>
        /// Cleared whenever PathDest does not name an existing directory, because the constructor
        /// tests the directory and not the file.
        /// </summary>
        public string FileNameDest = "";    //nome file dati di input richiamati da ksw in fase di calcolo

        /// <summary>
        /// Third '|' segment of the launch arguments, trimmed.
        /// </summary>
        public string parent_software = "";

        /// <summary>
        /// Pixels per model unit used by disegna_fem. That method recomputes it on every call and
        /// falls back to 1 when the result is not positive.
        /// </summary>
        public double scala_draw = 1;

        /// <summary>
        /// Arguments are first joined and then split on '|', so segments do not follow the
        /// command-line word boundaries. For example, args {"dir", "a|b.xml|sw"} become "dir
        /// a|b.xml|sw ", giving the segments "dir a", "b.xml" and "sw ", which are trimmed to "dir
        /// a", "b.xml" and "sw".
        /// </summary>
        public Form1(string[] args)
        {
            InitializeComponent();
            // Subscribed before argument parsing, so the handler is attached even when args is
            // null.
            CommunicateEvent += new Communicate(Form1_CommunicateEvent);

            //**** parametri avvio
            if (args != null)
            {
                // A space follows each argument, so the text keeps the spaces that separated the
                // original arguments.
                string allargs = "";
                foreach (string s in args)
                    allargs = allargs + s + " ";

                // Split always returns at least one segment, so the first branch below runs
                // whenever args is not null, even for an empty array.
                string[] admittedargs = allargs.Split('|');
                //arg[0] PathDest , arg[1] FileNameDest , arg[2] probabile software di lancio 
                if (admittedargs.Length > 0)
                {
                    // An empty or non-existent folder resets PathDest to "", but the separator " -
                    // " is still added to the title.
                    PathDest = admittedargs[0].Trim();
                    if (!Directory.Exists(PathDest))
                        PathDest = "";

                    this.Text = this.Text + PathDest + " - ";
                }
                if (admittedargs.Length > 1)
                {
                    FileNameDest = admittedargs[1].Trim();
                    // Checks PathDest again, so a valid file name is dropped when the folder
                    // segment is missing or wrong.
                    if (!Directory.Exists(PathDest))
                        FileNameDest = "";

                    this.Text = this.Text + FileNameDest + " - ";
                }
                if (admittedargs.Length > 2)
                {
                    parent_software = admittedargs[2].Trim();
                    // The title gets the untrimmed segment, while parent_software keeps the
                    // trimmed one.
                    this.Text = this.Text + "sw " + admittedargs[2];
                }
                if (admittedargs.Length > 3)
                {
                    // The comparison is made after Trim, so trailing spaces added by the join do
                    // not prevent a match.
                    if (admittedargs[3].Trim() == "A21j55m")
                    {
                        Auth = 1;
                        this.Text = this.Text + " - versione Full ";
                    }
                }

                // Runs only when args is not null, so a null array leaves the designer title
                // "kipSolver" unchanged.
                this.Text = this.Text + " " + release;
                if (Auth == 0) this.Text = this.Text + "  - versione light/demo ";


                string s0 = allargs + "\n\n";

                foreach (string v in admittedargs)
                {
                    s0 = s0 + "- " + v + "\n";
                }
                s0 = s0 + "PathDest : " + PathDest;
            }
            //******************

        }

        /// <summary>
        /// Sets the input file path and the decimal separator, hides the report panel, and checks
        /// whether the input XML file exists.
        /// </summary>
        private void inizializza()
        {
            string path = System.IO.Path.Combine(Application.StartupPath, "temp");
            fileDataInput = Path.Combine(path, "FemInputData.xml");
            string mess = "";
            // For example, this gives "," under an Italian culture and "." under an English one.
            Virgoladecimale = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // Per the designer, this panel holds splitContainer_model2D with richTextBox1, so
            // collapsing it hides the text report.
            splitContainer2.Panel2Collapsed = true;


            # region lettura dati di input a calcolo

            if (System.IO.File.Exists(fileDataInput))
            {
                bool retval;
                retval = true;

                if (!retval)
                {
                    mess = "Impossibile leggere i dati di input dal file dati";
                    MessageBox.Show(mess, "lettura dati input calcolo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                }
            }


            # endregion
        }

        /// <summary>
        /// Target of the CommunicateEvent subscription made in the constructor. Its body is empty.
        /// </summary>
        void Form1_CommunicateEvent(string action, string tag, object Obj)
        {
        }

        void FrmFem_CommunicateEvent(string action, string tag, object Obj)
        {
        }


        private void testDbToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Collapses splitContainer_model2D.Panel1, which holds no controls, and
        /// splitContainer1.Panel2, which holds splitContainerTV_PG. The base call comes last, so
        /// handlers of the Shown event see the collapsed layout.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {

            splitContainer_model2D.Panel1Collapsed = true;
            splitContainer1.Panel2Collapsed = true;
            


            base.OnShown(e);
        }


        private void button1_Click(object sender, EventArgs e)
        {
            
        }

        private void capriata_test(int opt_vert)        //modello test con modello a telaio di capriata  
        {
           
        }

        private void simulation3D_WorkCancelled(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rewrites richTextBox1 from Draw.modelB. When the model is null, the box is simply left
        /// empty. The load combination is taken from the first loaded bar, and the node and bar
        /// values are read from the solved model.
        /// </summary>
        private void write_report() 
        {

            richTextBox1.Text = "";

            double E, G;

            // Number of decimals used for the node displacements.
            int dd = 5;
            string s;

            if (Draw.modelB != null)             //brief model
            {
                // A case built here from a name and a type, used only for the node displacement
                // query below.
                LoadCase lc = new LoadCase("permanente 1", LoadType.Dead);
                LoadCombination l_combo=new LoadCombination();
                List<LoadCase> list_load = new List<LoadCase>();
                BarElement bar;
                // Scans the elements in order. Non-bar elements and bars without loads are
                // skipped, and the loop stops at the first bar that has at least one load.
                foreach (var el in Draw.modelB.Elements)
                {
                    bar = el as BarElement;
                    if (bar == null)
                        continue;

                    if (bar.Loads.Count  == 0)
                        continue;

                    list_load.Add(bar.Loads[0].Case);

                    break;
                }
                // That case gets factor 1. With no loaded bar, l_combo stays empty and every force
                // and displacement query that uses it receives an empty combination.
                if (list_load.Count>0)
                    l_combo[list_load[0]] = 1;

                richTextBox1.Text = "=======================================\n Brief DATA:\n";

                LoadCase load_case;
                Displacement disp_node;
                double dz;

                foreach (var N in Draw.modelB.Nodes)
                {
                    load_case = LoadCase.DefaultLoadCase;

                    // The displacement is asked for lc, not for the default case or for l_combo.
                    disp_node = N.GetNodalDisplacement(lc);
                    dz = disp_node.DZ;
                    // The constraints are written in parentheses after the coordinates, rounded to
                    // 2 decimals, through the ToString_01 extension.
                    s = "(" + N.Constraints.ToString_01() + ")";

                     
                    richTextBox1.Text +=
                        
                          "Node " + N.Label + " : " + Math.Round(N.Location.X, 2).ToString() + " ; " + Math.Round(N.Location.Y, 2).ToString() + " ; " + Math.Round(N.Location.Z, 2).ToString() + "  " + s  + "\n"

                        + "   disp. z = "
                        + Math.Round(dz, dd).ToString() + " mm\n";
                }
                    
                // Writes one block per BarElement and skips other element types.
                foreach (var elem in Draw.modelB.Elements)
                {
                    BarElement bb = elem as BarElement;

                    if (bb == null)
                        continue;

                    richTextBox1.Text += "---------------------------\n" + bb.Label + ":\n";
                    // Local/global transformation of the element, used below to bring the nodal
                    // displacements into the bar's local axes.
                    TransformManagerL2G tr = elem.GetTransformationManager();

                    // Length is the distance between the start and end node locations.
                    double L = (bb.StartNode.Location - bb.EndNode.Location).Length;

                    richTextBox1.Text += "L : " + Math.Round(L, 3).ToString() + " mm \n";

                    s = "";

                    richTextBox1.Text+= "hinge,i : " + bb.StartNode.Constraints.ToString_01() + "\n";
                    richTextBox1.Text += "hinge,f : " + bb.EndNode.Constraints.ToString_01() + "\n";
                    richTextBox1.Text += "EndReleaseCondition: " + bb.EndReleaseCondition.ToString_01() + "\n";
                    richTextBox1.Text += "StartReleaseCondition: " + bb.StartReleaseCondition.ToString_01() + "\n";

                    // Only a UniformLoad as first load is reported. A bar with no loads, or with
                    // another load type first, shows an empty value.
                    UniformLoad ul = bb.Loads.Count > 0 ? bb.Loads[0] as UniformLoad : null;             //funziona con travi taglio ed elasiche
                    s = ul != null ? ul.Magnitude.ToString() : "";
                    richTextBox1.Text += "loads : " + s + " [N/m]\n";

                    // A bar with a different material type makes this cast throw. No handler
                    // surrounds it, so the report stays partly written.
                    UniformIsotropicMaterial ut = (UniformIsotropicMaterial)bb.Material;


                    richTextBox1.Text += "   - E = " + ut.YoungModulus.ToString() + " N/mm2 \n";
                    // Shear modulus G = E / (2(1+ν)). For example, E = 11000 and ν = 0.25 give G =
                    // 4400.
                    G = (ut.YoungModulus) / (2 * (1 + ut.PoissonRatio));
                    richTextBox1.Text += "   - G = " + Math.Round(G, 1).ToString() + " N/mm2\n";
                    richTextBox1.Text += "   - Poisson = " + ut.PoissonRatio.ToString() + " \n";

                    // Section properties are read at isoparametric coordinate 0 (midspan).
                    double A = bb.Section.GetCrossSectionPropertiesAt(0).A;
                    double I = bb.Section.GetCrossSectionPropertiesAt(0).Iy;
                    // G is reused as a scratch value. For a rectangle b×h, A³/(12·Iy) = b², so
                    // xSecA = b and xSecB = A/b = h. For example, b = 100 and h = 200 give A =
                    // 20000 and Iy ≈ 6.667e7, so the ratio is 1e4, xSecA is 100 and xSecB is 200.
                    G = Math.Pow(A, 3) / (12 * I);
                    double xSecA = Math.Sqrt(G);
                    double xSecB = A / xSecA;
                    richTextBox1.Text += "section : " + xSecA.ToString() + "x" + xSecB.ToString() + "\n";

                    // Internal displacements are sampled just inside each end (isoparametric
                    // -0.999 and 0.999, with -1 at the start node and 1 at the end node). The
                    // nodal displacements, moved into local axes, are then subtracted from them.
                    Displacement u1 = bb.GetInternalDisplacementAt(-0.999, LoadCase.DefaultLoadCase);
                    Displacement u2 = bb.GetInternalDisplacementAt(0.999, LoadCase.DefaultLoadCase);
                    Displacement local_disp1 = tr.TransformGlobalToLocal(bb.StartNode.GetNodalDisplacement(LoadCase.DefaultLoadCase));
                    Displacement local_disp2 = tr.TransformGlobalToLocal(bb.EndNode.GetNodalDisplacement(LoadCase.DefaultLoadCase));
                    Displacement LocalDiff_disp1 = local_disp1 - u1;
                    Displacement LocalDiff_disp2 = local_disp2 - u2;

                    var val_disp = Math.Max(LocalDiff_disp1.Displacements.Length, LocalDiff_disp2.Displacements.Length);
                    var val_roto = Math.Max(LocalDiff_disp1.Rotations.Length, LocalDiff_disp2.Rotations.Length);

                    int d = 10;

                    Matrix m = bb.GetLocalStifnessMatrix();

                    Matrix U=new Matrix(12,1);
                    double[] locDisp1 = Displacement.ToVector(local_disp1);
                    double[] locDisp2 = Displacement.ToVector(local_disp2);

                    // Samples are taken eps away from the exact ends or the middle, so each query
                    // falls inside the bar.
                    double eps = 0.000000000000001;
                    double d2 = -1 + eps;

                    // f1 is near the start, f2 at midspan, and f3 and f4 within 1e-10 of the two
                    // ends. f4 is printed later beside the end moment.
                    Force f1 = bb.GetExactInternalForceAt(d2, l_combo);
                    Force f2 = bb.GetExactInternalForceAt(0, l_combo);
                    Force f3 = bb.GetExactInternalForceAt(-0.9999999999, l_combo);
                    Force f4 = bb.GetExactInternalForceAt(0.9999999999, l_combo);


                    double dd2 = f1.Mx;

                    int nd = 5;

                    // These calls pass no load case.
                    Displacement bbua = bb.StartNode.GetNodalDisplacement();
                    Displacement bbub = bb.EndNode.GetNodalDisplacement();
                    richTextBox1.Text += "u,i : " + Math.Round(bbua.DZ, nd).ToString() + " - u,f :  " + Math.Round(bbub.DZ, nd).ToString() + " N \n";

                    // The labels follow the report's own convention: the Mx lines print the
                    // library's My, the My line prints Mx, and the Vy lines print Fz.
                    richTextBox1.Text += "N,i : " + Math.Round(f1.Fx, nd).ToString() + " /  " + Math.Round(f1.Fx, nd).ToString() + " N \n";
                    richTextBox1.Text += "Mx,i : " + Math.Round(f1.My, nd).ToString() + " kNm \n";
                    richTextBox1.Text += "My,i : " + Math.Round(f1.Mx, nd).ToString() + " kNm \n";
                    richTextBox1.Text += "Mz,i : " + Math.Round(f1.Mz, nd).ToString() + " kNm \n";
                    richTextBox1.Text += "Vy,i : " + Math.Round(f1.Fz, nd).ToString() + " kN \n";

                    // Moves the sample to just past midspan (coordinate eps).
                    d2 = eps;
                    f1 = bb.GetExactInternalForceAt(d2, l_combo);
                    richTextBox1.Text += "N,m : " + Math.Round(f1.Fx, nd).ToString() + " kN \n";
                    richTextBox1.Text += "Mx,m : " + Math.Round(f1.My, nd).ToString() + " kNm \n";
                    richTextBox1.Text += "Vy,m : " + Math.Round(f1.Fz, nd).ToString() + " kN \n";


                    // The midspan displacement is printed twice: once at exactly 0 and once at
                    // eps.
                    Displacement D = bb.GetInternalDisplacementAt(0.0, l_combo);
                    richTextBox1.Text += "Uz,m : " + Math.Round(D.DZ, 10).ToString() + " mm \n";

                    D = bb.GetInternalDisplacementAt(d2, l_combo);
                    richTextBox1.Text += "Uz,m : " + Math.Round(D.DZ, 10).ToString() + " mm \n";

                    // Moves the sample to just inside the end node.
                    d2 = 1 - eps;
                    f1 = bb.GetExactInternalForceAt(d2, l_combo);
                    richTextBox1.Text += "N,f : " + Math.Round(f1.Fx, 10).ToString() + " kN \n";
                    // The value in parentheses is f4.My at 0.9999999999, shown for comparison with
                    // the value at 1 - eps.
                    richTextBox1.Text += "Mx,f : " + Math.Round(f1.My, 10).ToString() + " kNm (" + Math.Round(f4.My, nd).ToString() + "\n";
                    richTextBox1.Text += "Vy,f : " + Math.Round(f1.Fz, 10).ToString() + " kN \n";

                    D = bb.GetInternalDisplacementAt(d2, l_combo);
                    richTextBox1.Text += "Uz,f : " + Math.Round(D.DZ, 10).ToString() + " mm \n";

                    // calcolo componente antisimmetrica approssimata ((dz*nz+dx*dx)^0.5
                    E = Math.Sqrt(D.DZ * D.Displacements.Z + D.DX * D.DX);
                    richTextBox1.Text += "Uzx,f : " + Math.Round(E, 10).ToString() + " mm \n";

                    //**************
                    richTextBox1.Text += " \n";
                    // Nodal displacement of the end node for l_combo, shown with 5 decimals for
                    // each axis.
                    Displacement endDisp=bb.EndNode.GetNodalDisplacement(l_combo);
                    E = 1000 * endDisp.Displacements.X;
                    
                    
                    richTextBox1.Text += "Nodal U,f : " + Math.Round(endDisp.Displacements.X, 5).ToString();
                    richTextBox1.Text += " ; " + Math.Round(endDisp.Displacements.Y, 5).ToString();
                    richTextBox1.Text += " ; " + Math.Round(endDisp.Displacements.Z, 5).ToString() + " \n";
                }
            }
        }

        private void disegna_capriata()
        {
            


        }



        private void traveAppoggioToolStripMenuItem_Click(object sender, EventArgs e)       // (trave a doppio appoggio di legno)
        {
           
        }

        /// <summary>
        /// Negative num_comb is clamped to 0, so -3 writes result_fem_solver_comb_0.dat. The temp
        /// folder under the startup path is created if missing, and an existing file with the same
        /// name is overwritten.
        /// </summary>
        private void salva_dati_csv(string voci, int num_comb) // - salvataggio file .csv con dati di output della fem
        {

            if (num_comb < 0)
                num_comb = 0;

            string filecsv = "result_fem_solver_comb_" + num_comb.ToString() +".dat";

            string path = System.IO.Path.Combine(Application.StartupPath, "temp");
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);

            string filename = System.IO.Path.Combine(path, filecsv);

            int i;

            List<string> titoli = new List<string>();

            // Holds 21 column titles: element, the two nodes, then nine "prog" and value pairs.
            titoli.Add("element");  //== i titoli potrebbero essere indovinati dalla prima riga dell vettore values ma se son prepotenti?????
            titoli.Add("nodo in");
            titoli.Add("nodo fin");
            titoli.Add("prog");
            titoli.Add("Ux");
            titoli.Add("prog");
            titoli.Add("Uy");
            titoli.Add("prog");
            titoli.Add("Uz");
            titoli.Add("prog");
            titoli.Add("N");
            titoli.Add("prog");
            titoli.Add("Vx");
            titoli.Add("prog");
            titoli.Add("Vy");
            titoli.Add("prog");
            titoli.Add("Mx");
            titoli.Add("prog");
            titoli.Add("My");
            titoli.Add("prog");
            titoli.Add("Mt");

            string[] vCOL = new string[titoli.Count];
            for (i = 0; i < vCOL.Length; i++)
            {
                vCOL[i] = titoli[i];
            }

            int num_row = 0;

            // The using block closes the file before the folder is opened below.
            using (StreamWriter OUTPUT = new System.IO.StreamWriter(filename))
            {
                string dash = "------------------------";  //(0 A 24)
                OUTPUT.WriteLine("Vertices [m]");
                OUTPUT.WriteLine(dash);

                OUTPUT.WriteLine("");
            }

            // Passes the folder path to the shell, which opens it in a file browser window.
            Process.Start(path);
        }

        /// <summary>
        /// Passes opt_vert = 1 to capriata_test.
        /// </summary>
        private void verticaleToolStripMenuItem_Click(object sender, EventArgs e)  // capriata con vincoli alle estremià che schiacciano
        {
            capriata_test(1);
        }

        /// <summary>
        /// Passes opt_vert = 0 to capriata_test.
        /// </summary>
        private void orizzontaleToolStripMenuItem_Click(object sender, EventArgs e)  // capriata con vincoli alle estremià che schiacciano
        {
            capriata_test(0);
        }
        private void simulation3D_Click(object sender, EventArgs e)
        {

        }

        private void symbolSizeTrackBar_Scroll_1(object sender, EventArgs e)
        {

        }

        private void salvaFileDatiCsvToolStripMenuItem_Click(object sender, EventArgs e)   //dichiarato in Form
        {
            // Uses combination 0, so the file is result_fem_solver_comb_0.dat.
            salva_dati_csv("",0 );
        }

        private void validation1ToolStripMenuItem_Click(object sender, EventArgs e)
        { 
            Draw.Brief_Validation_1();
        }

        private void structBinToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void wBToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Draw.Test_Brief_1 runs first, because write_report and disegna_fem both read Draw.modelB
        /// afterwards.
        /// </summary>
        private void test1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Draw.Test_Brief_1(1,1, true, ref pictureBox1);
            write_report();
            disegna_fem(ref Draw.modelB,0,0);
        }

        private void test2mensola2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as test 1 with 0 as the first argument. Only the text report follows, with no
            // 2D drawing.
            Draw.Test_Brief_1(0,1, true, ref pictureBox1);
            write_report();
        }

        private void capriata1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            // Followed by the text report only.
            Draw.Capriata_Brief_1(0,1);
            write_report();
        }

        private void importa3DToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
        }

        private void splitContainer_Model3D_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Draws every bar of model as a straight black line on the upper model panel. It returns 0
        /// for a null model and 1 otherwise, even when a drawing error was caught and shown in a
        /// message box.
        /// </summary>
        private int disegna_fem(ref BriefFiniteElementNet.Model model, int  condcomb , int opt_graf)
        {


            if (model==null)
                return 0;

            try
            {

                //qui - disegno CANVAS 2D ++++++++++++++++++++++++


                splitContainer_Model3D.Panel1.Refresh();    //ncessario per la cancellazione della schermato precedentemente, non c'è cancella documento
                // Drawing on a Graphics from CreateGraphics is not kept, so the next repaint of
                // the panel erases the lines.
                Graphics g = splitContainer_Model3D.Panel1.CreateGraphics();

                System.Drawing.Point my_PointA = new System.Drawing.Point();
                System.Drawing.Point my_PointB = new System.Drawing.Point();
                Pen pen = new Pen(Color.Blue);
                Brush brus = new SolidBrush(Color.Red);
                int i1 = 0;


                //  scala_draw
                scala_draw = Math.Min(splitContainer_Model3D.Panel1.Width / 800d, splitContainer_Model3D.Panel1.Height / 500d);
                if (scala_draw <= 0) scala_draw = 1;

                double spost_x = 50d;
                double spost_y = 50d;



                double[,] limit = new double[2, 2];  //0 - xmin - ycan , 1 - xmax - ymax       
                // -1 marks that no node has been read yet, so the first node sets all four limits.
                // With no nodes, the limits stay at 0.
                i1 = -1;                              //contatore coordinate nodi

                #region calcolo dei valori limite di ascissa e ordinata x=minX_mm , x=maxX_mm,y=minY_mm, y=maxY_mm
                if (model != null)
                {
                    foreach (var node in model.Nodes)
                    {
                        if (i1 < 0 || limit[0, 0] > node.Location.X)
                            limit[0, 0] = node.Location.X;
                        if (i1 < 0 || limit[0, 1] > node.Location.Y)
                            limit[0, 1] = node.Location.Y;
                        if (i1 < 0 || limit[1, 0] < node.Location.X)
                            limit[1, 0] = node.Location.X;
                        if (i1 < 0 || limit[1, 1] < node.Location.Y)
                            limit[1, 1] = node.Location.Y;

                        i1 = 0;       //da qui in poi si lavora con punti singoli
                    }
                }
                #endregion


                // Extent of the model along X and Y. A zero extent gives an infinite ratio in
                // double arithmetic, so Min falls back to the other axis.
                double Dx = limit[1, 0] - limit[0, 0];
                double Dy = limit[1, 1] - limit[0, 1];

                // 90% of the tighter fit. For example, a 746×460 panel with Dx = 6000 and Dy =
                // 1500 gives 0.9 × min(0.1243, 0.3067) ≈ 0.112.
                scala_draw = 0.9 * Math.Min(splitContainer_Model3D.Panel1.Width / Dx, splitContainer_Model3D.Panel1.Height / Dy);
                if (scala_draw <= 0) scala_draw = 1;

                #region disegno flange superiori ed inferiori e montanti/taglieri
                if (model != null)
                {
                    // The foreach casts every element to BarElement. Any other element type
                    // throws, and the catch below shows the message.
                    foreach (BarElement el in model.Elements)
                    {

                        // Points are scale × coordinate + 50 pixels, without subtracting the
                        // minimum. Screen Y grows downward, so larger model Y values are drawn
                        // lower.
                        my_PointA.X = (int)(scala_draw * el.Nodes[0].Location.X + spost_x);
                        my_PointA.Y = (int)(scala_draw * el.Nodes[0].Location.Y + spost_y);

                        my_PointB.X = (int)(scala_draw * el.Nodes[1].Location.X + spost_x);
                        my_PointB.Y = (int)(scala_draw * el.Nodes[1].Location.Y + spost_y);


                        pen.Color = Color.Black;  //mode 0
                        g.DrawLine(pen, my_PointA, my_PointB);

                        continue;
                    }
                }
                #endregion

            }
            catch (Exception  ex)
            {
                // Reports drawing errors in a message box.
                MessageBox.Show("Errore in fase di rappresentazione 2D del modello:\n" +  ex.Message,"disegno 2D",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }


            return 1;
        }

        /// <summary>
        /// Draws Draw.modelB on the upper model panel through disegna_fem with combination 0 and
        /// graphic option 0.
        /// </summary>
        private void disegna_esempio(bool bclear)   //disegno manuale
        {
            Graphics g = splitContainer_Model3D.Panel1.CreateGraphics();
            disegna_fem(ref Draw.modelB  , 0,0);   //uso il modello brief nato da standard model fem 
        }

        private void disegnaEsempioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            disegna_esempio(false);
        }

        private void cancellaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Calls disegna_esempio with true.
            disegna_esempio(true);
        }

        private void PB1_Click(object sender, EventArgs e)
        {

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        private void PictureBox1_Resize(object sender, EventArgs e)
        {
            // Passes the shared model and the picture box to Draw.draw_model.
            Draw.draw_model(ref Draw.modelB, ref pictureBox1);
        }

        private void trave3AppoggiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes richTextBox1 by reference along with four numeric arguments.
            Draw.Test_Brief_trave_3_appoggi(3,1,3,2, ref richTextBox1);
        }

        private void PB1_Resize(object sender, EventArgs e)
        {

        }
    }
}
