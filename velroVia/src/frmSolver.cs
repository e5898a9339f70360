/*
 * Reads a structural model from a line-based text file into a BriefFiniteElementNet Model, solves
 * it, and writes bar internal forces, bar displacements, support reactions and nodal displacements
 * for every load case and combination to a results file, with optional per-bar and per-node side
 * files. The constructor runs the whole job through Esegui, which parses '|'-separated options
 * from the command line, calls calculate_from_file and then sets a named system event so a waiting
 * caller knows the run has ended. calculate_from_file chains model_from_file, modelB.Solve and
 * write_modelB_results in that order. The three share the static modelB plus the material,
 * section, load-case and combination dictionaries that model_from_file refills on each read.
 * Messages go to the RTB1 text box and are appended to a log beside the executable that Esegui
 * deletes at the start of each run, and menu items repeat the run with the stored arguments or
 * with fixed test files.
 */
using BriefFiniteElementNet;
using BriefFiniteElementNet.Elements;
using BriefFiniteElementNet.Loads;
using BriefFiniteElementNet.Materials;
using BriefFiniteElementNet.Sections;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace velroVia
{
    public partial class frmSolver : Form
    {
        
        /// <summary>
        /// Static, so one model is shared by every instance of the form; model_from_file replaces
        /// it when asked to initialize or when it is null, and the printing and result-writing
        /// methods read whatever it holds at that moment.
        /// </summary>
        public static BriefFiniteElementNet.Model modelB;

        public event frmSolver.Communicate CommunicateEvent;
        private string Global_mode = "";
        public string Virgoladecimale = ".";
        public string release = "25.08.29";
        public int Auth = 0;
        public string fileDataInput = "";
        private string status = "";
        public string PathDest = "";
        public string FileNameDest = "";
        public string parent_software = "";
        public string fileReadDati = "";
        public double scala_draw = 1;
        /// <summary>
        /// Set from the closeafter: option; the value close makes Esegui end the process and
        /// importa_calcola_modello close the form, in both cases only after the named event has
        /// been signalled.
        /// </summary>
        public string closeafter = "";
        /// <summary>
        /// Name of the named EventWaitHandle that is set when a calculation finishes; the evento:
        /// option replaces it, and an empty value falls back to this default in Esegui.
        /// </summary>
        private string evento = "kipsolvercall";
        /// <summary>
        /// Per-run records of load cases, combinations and bars kept next to the library objects;
        /// model_from_file replaces every one of these with an empty list before reading, so
        /// nothing carries over from an earlier file.
        /// </summary>
        private List<clCondizioneCarico> CondizioniCarico = new List<clCondizioneCarico>();
        private List<clCombinazioneCarico> CombinazioniCalcolo = new List<clCombinazioneCarico>();
        private List<clCombinazioneCarico> CombinazioniCalcoloSLE = new List<clCombinazioneCarico>();
        private List<clBeam> Beams = new List<clBeam>();
        /// <summary>
        /// Cleared by calculate_from_file when the model file cannot be read.
        /// </summary>
        private bool bsolevd = true;
        /// <summary>
        /// Marker file beside the executable: when it exists, Esegui opens the results file after
        /// the run unless bopenout: says otherwise, and a start with no arguments goes on with the
        /// default paths instead of ending the process.
        /// </summary>
        private string filetest = System.IO.Path.Combine(Application.StartupPath, "test.klg");
        /// <summary>
        /// Mirrors the marker file check made at the start of Esegui; the test menu handlers pass
        /// it on as their open-after-writing flag.
        /// </summary>
        private bool bopenOut = false;
        /// <summary>
        /// When 1, write_modelB_results also writes each bar's results and each group of node
        /// results to separate files in the output folder, next to the main output file.
        /// </summary>
        private int isinglefiles = 1;
        /// <summary>
        /// Library objects built from the file, keyed by their number as text (material 3 is stored
        /// under "3"), so bars can look up material and section by number; load-case keys come from
        /// clFunctionGen.condizione_get_key and combination keys are combinazione followed by the
        /// number. Result sections follow the enumeration order of these dictionaries.
        /// </summary>
        private Dictionary<string, BaseMaterial> ListMaterials = new Dictionary<string, BaseMaterial>();
        private Dictionary<string, UniformGeometric1DSection> ListSections = new Dictionary<string, UniformGeometric1DSection>();
        private Dictionary<string, LoadCase> ListLoadCases = new Dictionary<string, LoadCase>();
        private Dictionary<string, LoadCombination> ListCombinations = new Dictionary<string, LoadCombination>();
        /// <summary>
        /// Debug level: a value above 0 adds message boxes with intermediate results; the
        /// read-failure warning in calculate_from_file appears at the starting value 0 as well.
        /// </summary>
        private int modetest = 0;
        /// <summary>
        /// Command-line arguments kept by the constructor so the ripeti menu item can run Esegui
        /// again with exactly the same options.
        /// </summary>
        private string[] ArgsGlob = new string[6];
        /// <summary>
        /// Log beside the executable; Esegui deletes it at the start of a run and the read, model
        /// check and result-writing steps append to it, so it holds only the messages of the latest
        /// run.
        /// </summary>
        private string ErrorsFilename = System.IO.Path.Combine(Application.StartupPath, "logE.dax");
       
        public frmSolver(string[] args)
        {
            // The controls must exist before Esegui runs, because the calculation writes into RTB1
            // while the form is still being constructed.
            InitializeComponent();
            ArgsGlob = args;
            // The whole calculation runs synchronously inside the constructor, before the form is
            // shown; Esegui may end the process from here through Environment.Exit.
            Esegui(args);

        }
        /// <summary>
        /// Parses the options, runs one calculation and signals the caller. Options arrive as
        /// key:value segments separated by '|': fileread:, fileout:, evento:, closeafter:,
        /// bopenout: and singlefiles:. Any path not given keeps its default, and the event is set
        /// whether or not the calculation succeeded.
        /// </summary>
        public void Esegui(string[] args)
        {
            // Default input and output paths; the second assignment of each replaces the first,
            // and both are replaced by a valid fileread: or fileout: option.
            string fnameIN = @"F:/cancella/capriata_input_1.dax";
            fnameIN = @"F:/cancella/datacarsol_trave su appoggi-1-u9999.dat";
            string fnameOut = @"F:/cancella/capriata_out_1.dax";
            fnameOut = @"F:/cancella/datacarsol_trave su appoggi-1-u9999_out.dat";
            string s1 = "";
            string bopen = "";
            string ssinglefiles = "";

            //------------

            try
            {
                // The log is deleted first because every later writer opens it in append mode; a
                // delete that throws, for instance while another program holds the file, is
                // ignored and the run continues with the old log.
                if (System.IO.File.Exists(ErrorsFilename)) System.IO.File.Delete(ErrorsFilename);
            }
            catch (Exception)
            {
            }
            //---------------
         
            
            bopenOut = false;
            // The marker file sets the default for opening the results file; binitopen carries
            // that choice and the bopenout: option can only turn it off.
            if (System.IO.File.Exists(filetest)) bopenOut = true;
            bool binitopen = bopenOut;
            // Without arguments the process ends here unless the marker file exists, in which case
            // the run continues with the default input and output paths.
            if (args == null) Environment.Exit(0);
            if (args.Length < 1)
            {
                if(!System.IO.File.Exists(filetest)) Environment.Exit(0);
            }
            if (args != null)
            {
                string sini = "";
                // The arguments are joined with single spaces and then split on '|', so a path
                // that the shell split at a space is put back together. For arguments
                // {"fileread:my", "data.dat|fileout:out.dat"} the joined text is "fileread:my
                // data.dat|fileout:out.dat " and the segments are "fileread:my data.dat" and
                // "fileout:out.dat ", whose trailing space Trim removes.
                for (int i = 0; i < args.Length; i++) sini += args[i] + " ";
                string[] cmdval = sini.Split(new char[] { '|' });
                // Each segment is tested against every prefix; StartsWith is case-sensitive, so a
                // key written as FileRead: matches nothing and is ignored without a message.
                for (int i = 0; i < cmdval.Length; i++)
                {

                    if (cmdval[i].StartsWith("fileread:"))
                    {
                        // A fileread: path is taken only if the file exists; otherwise the default
                        // input path stays in place and nothing reports the rejected value.
                        s1 = cmdval[i].Replace("fileread:", "").Trim();
                        if(System.IO.File.Exists(s1)) fnameIN = s1;
                    }
                    if (cmdval[i].StartsWith("fileout:"))
                    {
                        // Any non-empty fileout: value is accepted as it is; write_modelB_results
                        // later deletes and recreates that file.
                        s1 = cmdval[i].Replace("fileout:", "").Trim();
                        if (s1 != "") fnameOut = s1;
                    }
                    if (cmdval[i].StartsWith("evento:")) evento = cmdval[i].Replace("evento:", "").Trim();

                    if (cmdval[i].StartsWith("closeafter:")) closeafter = cmdval[i].Replace("closeafter:", "").Trim();
                    if (cmdval[i].StartsWith("bopenout:")) bopen = cmdval[i].Replace("bopenout:", "").Trim();
                    if (cmdval[i].StartsWith("bopenout:")) bopen = cmdval[i].Replace("bopenout:", "").Trim();
                    if (cmdval[i].StartsWith("singlefiles:")) ssinglefiles = cmdval[i].Replace("singlefiles:", "").Trim();
                }
            }
            // An evento: option with nothing after the colon would leave an empty event name,
            // which is replaced by the default here.
            if (evento == "") evento = "kipsolvercall"; 
            // Only 0 or no turns off opening the results file; any other bopenout: value leaves
            // the choice made from the marker file.
            if (bopen == "0" || bopen == "no") binitopen = false;
            if (ssinglefiles == "1") isinglefiles = 1;
            // The chosen paths are kept in public fields; the menu test handlers reuse
            // FileNameDest as their output file.
            fileReadDati = fnameIN;
            FileNameDest = fnameOut;
            // Returns 1 when the model was read, solved and written and 0 otherwise; the event
            // below is set in both cases, so the caller has to inspect the output or the log to
            // tell success from failure.
            int icalcolato = calculate_from_file(fnameIN, fnameOut, binitopen,isinglefiles);
                       
            if(modetest>0) MessageBox.Show("calcolate from file : " + icalcolato.ToString());
            EventWaitHandle ewh = null;
            // The caller is expected to have created a named event with this name and to wait on
            // it. The handle is opened a second time for the Set, and both handles are released
            // afterwards.
            if (EventWaitHandle.TryOpenExisting(evento, out ewh))
            {
                using (EventWaitHandle evewh = EventWaitHandle.OpenExisting(evento))
                    evewh.Set();                
                ewh.Dispose();
               
            }
            else
            {
                // Without a waiting caller the result is noted only in the text box; the files
                // already written stay on disk.
                RTB1.Text += "Impossibile trasmettere i dati di calcolo";
            }
            //=================
            if (closeafter == "close") Environment.Exit(0);
        }


        #region "FUNZIONI di CALCOLO"
        /// <summary>
        /// Reads the file into a fresh modelB, solves it and writes the results, returning 1 when
        /// all three steps succeed and 0 when reading fails, solving throws or writing reports an
        /// error. Both outcomes leave a record in RTB1, and the failures are also appended to the
        /// log.
        /// </summary>
        public int calculate_from_file(string filename, string fileResultDest, bool bopen,int isingle)
        {
            // Passing true forces a new Model, so nodes, bars and loads from an earlier run are
            // never mixed into this one.
            string errcode = model_from_file(filename,true);
            string staus = "";
            // A non-empty string from model_from_file is an error message: the model is not
            // solved, and the message goes to the text box, a warning box and the log.
            if (errcode != "")
            {
                bsolevd = false;
                
                RTB1.Text = "IMPOSSIBILE RISOLVERE IL MODELLO:\n\nlettura dei dati dal file \n" + filename + "\n non riuscita!\n\n" + errcode;
                RTB1_add_riferimenti(errcode);
                
                // modetest starts at 0, so this warning is shown unless modetest has been set to a
                // negative value.
                if(modetest>=0)  
                {
                    staus = "IMPOSSIBILE CALCOLARE IL MODELLO:\n\n" + errcode;
                    MessageBox.Show(staus, "calcolo modello", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(ErrorsFilename, true))
                {
                    file.WriteLine(RTB1.Text);                    
                    file.Write(errcode);
                }

                return 0;
            }
            else
            {
               RTB1.Text += "DATI INPUT MODELLO DI CALCOLO";
                
                // The parsed model is echoed into the text box before solving, so the input can be
                // checked even when the solve fails.
                RTB1_write_modelB_data("");
                try
                {
                    // staus holds the name of the step being attempted, so the exception message
                    // shown in the catch tells whether solving or writing failed; it is cleared
                    // only after every step has passed.
                    staus = "Impossibile eseguire il calcolo";
                    modelB.Solve();
                    staus = "Impossibile creare il file dei risultati";
                    // write_modelB_results returns an empty string on success; any other text
                    // replaces the step name in staus and is appended to the log.
                    errcode = write_modelB_results("",fileResultDest,filename);
                    staus = errcode;
                    if (errcode != "")
                    {
                        using (System.IO.StreamWriter file = new System.IO.StreamWriter(ErrorsFilename, true))
                        {
                            file.WriteLine("model write results:");
                            file.WriteLine(errcode);
                            file.WriteLine("-------");
                        }
                    }
                    // The results file is handed to the shell for opening only when writing
                    // succeeded and opening was requested.
                    if (errcode == "" & bopen) System.Diagnostics.Process.Start(fileResultDest);
                    if(modetest>0) MessageBox.Show("solve : ires write model result = " + errcode + " ;\n filename = " + filename);
                    staus = "";
                }
                catch (Exception e)
                {
                    // Exceptions from Solve or from writing the results land here; the box pairs
                    // the step name with the exception text, and staus stays non-empty, so the
                    // method returns 0 below.
                    MessageBox.Show("Impossibile risolvere il modello:\n\n" + staus + "\n\n" + e.Message, "soluzione modello", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    
                }
                              
                // A non-empty staus, either a step name left by an exception or an error text from
                // writing, marks the run as failed.
                if(staus!="")
                {
                    RTB1.Text += "\n\nCALCOLO:\n" + staus;
                    errcode += "\n" + staus;
                    return 0;
                }
                else
                {
                    //risolto
                    RTB1.Text += "\n\nCALCOLO ESEGUITO CORRETTAMENTE\n==================================================\n\n";
                    return 1;
                }
            }
        }

        /// <summary>
        /// Menu-driven form of the run: clears the text box, calculates the given file, signals the
        /// named event, and closes the form rather than ending the process when closeafter is
        /// close. Returns the value of calculate_from_file.
        /// </summary>
        public int importa_calcola_modello(string filedati, string fileout, bool binizializza, bool bopenout)
        {
            RTB1.Text = "";

            int icalc = calculate_from_file(filedati, fileout, bopenout,isinglefiles);
            //--------------------            
            EventWaitHandle ewh = null;
            if (EventWaitHandle.TryOpenExisting(evento, out ewh))
            {
                using (EventWaitHandle evewh = EventWaitHandle.OpenExisting(evento))
                    evewh.Set();
                ewh.Dispose();
               
            }
            else
            {
                RTB1.Text += "Impossibile comunicare con la chiamata";
            }
            
            // This path closes the form instead of calling Environment.Exit as Esegui does.
            if(closeafter=="close")this.Close();
            return icalc;
        }

        /// <summary>
        /// Parses the input file into modelB and the lookup dictionaries, returning an empty string
        /// on success or an error message otherwise. Unit lines may appear anywhere, and a line
        /// equal to a block header (NODES:[, MATERIALS:[, SECTIONS:[, BARS:[, LOAD_CASES:[,
        /// COMBINATIONS:[, BAR_LOADS:[, NODAL_LOADS:[) starts an inner loop that reads up to ']'.
        /// Blocks are handled in the order they occur in the file, and lookups need earlier blocks:
        /// bars need nodes, materials and sections, while combinations and all loads need load
        /// cases.
        /// </summary>
        public string model_from_file(string filename, bool binizializza)
        {
            string s = "";
            string[] args;
            string s1 = "";
            int ik;
            double x, y, z;
            // Unit factors: UM_scala_L for node coordinates and absolute load positions,
            // UM_scala_F for forces, UM_scala_M for moments. Each starts at 1, meaning values are
            // used as written.
            double UM_scala_L = 1;
            double UM_scala_F = 1;
            double UM_scala_M = 1;
            // Factor from mm to the model's length unit: 1 while lengths are taken as written,
            // 0.001 once a UMm= line takes node coordinates to metres.
            double UM_scala_mm = 1;
            // With binizializza false an existing model is kept, so the nodes and bars read now
            // are added to those already present.
            if (binizializza || modelB == null) modelB = new Model();

            List<string> lstout = new List<string>();
            try
            {
                if (!System.IO.File.Exists(filename))
                {
                    s = "File " + filename + " non trovato!";
                    return s;
                }
                //azzera le liste di supporto
                
                ListMaterials = new Dictionary<string, BaseMaterial>();
                // New dictionaries mean that numbers used in an earlier file can't trigger the
                // duplicate checks below.
                ListSections = new Dictionary<string, UniformGeometric1DSection>();
                ListLoadCases = new Dictionary<string, LoadCase>();
                ListCombinations = new Dictionary<string, LoadCombination>();
                CombinazioniCalcolo = new List<clCombinazioneCarico>();
                CondizioniCarico = new List<clCondizioneCarico>();
                CombinazioniCalcoloSLE = new List<clCombinazioneCarico>();
                Beams = new List<clBeam>();
                //-- lettura parametri principali
                using (StreamReader reader = new StreamReader(filename))
                {
                    string input;

                    while ((input = reader.ReadLine()) != null)
                    {
                        input = input.Trim();
                        // s1 names the current phase and is appended to any exception message; it
                        // returns to UM on each outer line and is set to the block name while a
                        // block is read, so an error inside a block reports that block.
                        s1 = "UM";
                        
                        //-----------------------
                        if (input.StartsWith("UMm="))
                        {
                            // UMm= takes lengths in the model to metres: mm gives factor 0.001
                            // (X=2500 is stored as 2.5), cm gives 0.01, and any other unit, such
                            // as m, leaves 1. It also sets the mm factor that SECTIONS uses for
                            // its own UM= line.
                            s = input.Replace("UMm=", "").Trim().ToLower();
                            UM_scala_mm = 0.001;
                            if (s == "mm") UM_scala_L = 0.001;//il dato è in UM mm
                            if (s == "cm") UM_scala_L = 0.01;//il dato è in UM cm
                        }
                        if (input.StartsWith("UMF="))
                        {
                            // UMF= scales forces: kN input is multiplied by 1000 (Fx=2 is stored
                            // as 2000) and kg input by 10; any other value leaves the factor
                            // unchanged.
                            s = input.Replace("UMF=", "").Trim().ToLower();
                            if (s == "kn") UM_scala_F = 1000;//il dato è in UM kN
                            if (s == "kg") UM_scala_F = 10;//il dato è in UM kg
                        }
                        // StartsWith is case-sensitive, so UMm= (lengths) and UMM= (moments) are
                        // different keys. Moments in kgm are multiplied by 10 and in knm by 1000;
                        // the lowering makes kNm match knm.
                        if (input.StartsWith("UMM="))
                        {
                            s = input.Replace("UMM=", "").Trim().ToLower();
                            if (s == "kgm") UM_scala_M = 10;//il dato è in UM kgm
                            if (s == "knm") UM_scala_M = 1000;//il dato è in UM knm
                        }
                        //------------ nodi
                        if (input == "NODES:[")
                        {
                            s1 = "Nodes";
                            // Reads lines until ']' ends the block; lines that don't start with
                            // node: are skipped.
                            while ((input = reader.ReadLine().Trim()) != null)
                            {
                                if (input == "]") break;
                                if (input.StartsWith("node:"))
                                {
                                    // Each node line is split on ';' into fields that may come in
                                    // any order; coordinates that are absent stay 0, and a
                                    // constrain= field sets the fixities through
                                    // clFunctionGen.Brief_constrain_from_string.
                                    args = input.Split(new char[] { ';' });
                                    Node nd = new Node();
                                    // The node is added to the model before its fields are
                                    // checked, so the count test below is always true and a node
                                    // whose number is absent or 0 ends the read with an error.
                                    modelB.Nodes.Add(nd);

                                    int tag = 0;
                                    x = 0; y = 0; z = 0; ik = 0;
                                    for (int i = 0; i < args.Length; i++)
                                    {
                                        // Numbers go through
                                        // clFunctionGen.func_converti_string_to_int and
                                        // coordinates through func_converti_string_to_db, then are
                                        // multiplied by the length factor set by any UMm= line
                                        // read so far.
                                        if (args[i].StartsWith("node:")) tag = clFunctionGen.func_converti_string_to_int(args[i].Replace("node:",""));
                                        if (args[i].StartsWith("X=")) x = UM_scala_L * clFunctionGen.func_converti_string_to_db(args[i].Replace("X=", ""));
                                        if (args[i].StartsWith("Y=")) y = UM_scala_L * clFunctionGen.func_converti_string_to_db(args[i].Replace("Y=", ""));
                                        if (args[i].StartsWith("Z=")) z = UM_scala_L * clFunctionGen.func_converti_string_to_db(args[i].Replace("Z=", ""));
                                        if (args[i].StartsWith("constrain="))
                                        {
                                            s = args[i].Replace("constrain=", "");
                                            nd.Constraints = clFunctionGen.Brief_constrain_from_string(s);
                                            
                                        }
                                    }
                                    if(tag==0 & modelB.Nodes.Count>0)
                                    {
                                        s = "Impossibile leggere i dati del nodo 0"; return s;
                                    }
                                    // Tag holds the number as text and Label is n followed by it
                                    // (node 7 becomes n7); clFunctionGen.Brief_find_node later
                                    // finds nodes by number, and the results print the label.
                                    nd.Label = "n" + tag.ToString();
                                    nd.Tag = tag.ToString();
                                    nd.Location = new BriefFiniteElementNet.Point(x, y, z);
                                }
 
                            }
                        }
                        // End of file ends the outer loop; the same check follows every block.
                        if (input == null) break;

                        //------------ materiali
                        if (input == "MATERIALS:[")
                        {
                            s1 = "MATERIALS";
                            while ((input = reader.ReadLine().Trim()) != null)
                            {
                                if (input == "]") break;
                                if (input.StartsWith("mat:"))
                                {
                                    // Material lines carry E=, G= and P= (the Poisson ratio) among
                                    // other key=value fields that may come in any order.
                                    args = input.Split(new char[] { ';' });
                                    BarElement be = new BarElement();
                                    int tag = 0;
                                    double EL = 0; double G = 0; double Poisson = 0; double Rok = 0; double Rom = 0;
                                    string descrizione = ""; string nome = ""; string gruppo = ""; string sType = ""; string sclasse = "";
                                    for (int i = 0; i < args.Length; i++)
                                    {
                                        if (args[i].StartsWith("mat:")) tag = clFunctionGen.func_converti_string_to_int(args[i].Replace("mat:", ""));
                                        if (args[i].StartsWith("E=")) EL = clFunctionGen.func_converti_string_to_db(args[i].Replace("E=", ""));
                                        if (args[i].StartsWith("G=")) G = clFunctionGen.func_converti_string_to_db(args[i].Replace("G=", ""));
                                        if (args[i].StartsWith("P=")) Poisson = clFunctionGen.func_converti_string_to_db(args[i].Replace("P=", ""));
                                        if (args[i].StartsWith("name=")) nome = args[i].Replace("name=", "");
                                        if (args[i].StartsWith("description=")) descrizione = args[i].Replace("description=", "");
                                        if (args[i].StartsWith("group=")) gruppo = args[i].Replace("group=", "");
                                        if (args[i].StartsWith("type=")) sType = args[i].Replace("type=", "");
                                        if (args[i].StartsWith("classe=")) sclasse = args[i].Replace("classe=", "");
                                        if (args[i].StartsWith("rok=")) Rok = clFunctionGen.func_converti_string_to_db(args[i].Replace("rok=", ""));
                                        if (args[i].StartsWith("rom=")) Rom = clFunctionGen.func_converti_string_to_db(args[i].Replace("rom=", ""));

                                    }
                                    // Unlike nodes, a material whose number is 0 or absent is
                                    // rejected outright, and so is a number already used in this
                                    // file.
                                    if (tag == 0)
                                    {
                                        s = "Impossibile leggere i dati del materiale 0"; return s;
                                    }
                                    // A P that is absent or not positive is derived from E and G,
                                    // then a G that is absent or not positive is derived from E
                                    // and P; if E, P or G is still zero after that, the read stops
                                    // with a message naming the material.
                                    if (Poisson <= 0) Poisson = clFunctionGen.Material_Poisson_fromEG(EL, G);
                                    if(G<=0) G = clFunctionGen.Materiale_G_from_PE(EL, Poisson);
                                    if (Poisson*EL*G == 0)
                                    {
                                        s = "Impossibile leggere i moduli elastici del materiale " + tag.ToString(); return s;
                                    }
                                    if(ListMaterials.ContainsKey(tag.ToString()))
                                    {
                                        s = "Materiale n." + tag.ToString() + " duplicato in archivio"; return s;
                                    }
                                    // The library material is built from E and the Poisson ratio
                                    // only; G takes part in the derivation and the check above.
                                    BaseMaterial mat = UniformIsotropicMaterial.CreateFromYoungPoisson(EL, Poisson);
                                    ListMaterials.Add(tag.ToString(), mat);
                                }
                            }
                        }
                        if (input == null) break;
                        //----------------- sezioni
                        if (input == "SECTIONS:[")
                        {
                            s1 = "SECTIONS";
                            // Section sizes have their own scale, set by a "UM=" line inside the
                            // block, that brings them to the length unit of the nodes: mm gives 1,
                            // cm gives 10, m gives 1000 while nodes are taken as written (b=30 with
                            // UM=cm is stored as 300), and 0.001, 0.01, 1 after a UMm= line, which
                            // takes the nodes to metres. Without such a line the length factor of
                            // UMm= is used.
                            double UM_s_scala = UM_scala_L;
                            // Reads section lines until ']'; a UM= line changes the scale for
                            // section lines that follow it, not for sections already read.
                            while ((input = reader.ReadLine().Trim()) != null)
                            {
                                if (input == "]") break;
                                if (input.StartsWith("UM="))
                                {
                                    // Semicolons are removed so UM=cm; also matches; a unit other
                                    // than mm, cm or m leaves the scale as it was.
                                    s = input.Replace("UM=", "").Replace(";", "");
                                    if (s == "mm") UM_s_scala = UM_scala_mm;
                                    if (s == "cm") UM_s_scala = 10 * UM_scala_mm;
                                    if (s == "m") UM_s_scala = 1000 * UM_scala_mm;
                                }
                                if (input.StartsWith("section:"))
                                {
                                    // Section lines carry shape=, b= and h=; only b and h feed the
                                    // section, so every section is built as a solid rectangle.
                                    args = input.Split(new char[] { ';' });
                                    BarElement be = new BarElement();
                                    int tag = 0;
                                    double b = 0; double h = 0;
                                    string snome = ""; string sdescriz = ""; string sTyped = ""; string sshaped = ""; string sgrouped = "";

                                    for (int i = 0; i < args.Length; i++)
                                    {
                                        if (args[i].StartsWith("section:")) tag = clFunctionGen.func_converti_string_to_int(args[i].Replace("section:", ""));
                                        if (args[i].StartsWith("shape=")) sshaped = args[i].Replace("shape=", "");
                                        if (args[i].StartsWith("b=")) b = clFunctionGen.func_converti_string_to_db(args[i].Replace("b=", ""));
                                        if (args[i].StartsWith("h=")) h = clFunctionGen.func_converti_string_to_db(args[i].Replace("h=", ""));
                                    }
                                    
                                    // Both sizes are scaled before the checks, so a size that is
                                    // absent, zero or negative fails below whatever the unit.
                                    b = UM_s_scala * b; h = UM_s_scala * h;
                                    if (tag == 0)
                                    {
                                        s = "Impossibile leggere i dati della sezione 0";
                                        return s;
                                    }
                                    if(b<=0)
                                    {
                                        s = "base sezione " + tag.ToString() + " = 0 "; return s;
                                    }
                                    if (h <= 0)
                                    {
                                        s = "altezza sezione " + tag.ToString() + " = 0";  return s;
                                    }
                                    if (ListSections.ContainsKey(tag.ToString()))
                                    {
                                        s = "Sezione n." + tag.ToString() +" duplicata in archivio"; return s;
                                    }
                                    // The rectangle from SectionGenerator is wrapped in a section
                                    // that is the same along the whole bar; the height is passed
                                    // first, then the width.
                                    UniformGeometric1DSection be_sec = new UniformGeometric1DSection(SectionGenerator.GetRectangularSection(h, b));                                    
                                    _1DCrossSectionGeometricProperties p = be_sec.GetCrossSectionPropertiesAt(0);
                                    ListSections.Add(tag.ToString(), be_sec);

                                }

                            }
                        }
                        if (input == null) break;

                        //--------- aste
                        if (input == "BARS:[")
                        {
                            s1 = "BARS";
                            // Bar lines carry bar:N, Ni=, Nf=, mat= or mat:, section= or section:,
                            // constrainI=, constrainF= and Rax_deg= or Rax_rad=.
                            while ((input = reader.ReadLine().Trim()) != null)
                            {
                                if (input == "]") break;
                                if (input.StartsWith("bar:"))
                                {
                                    clBeam clb = new clBeam();
                                    args = input.Split(new char[] { ';' });
                                    BarElement be = new BarElement();
                                    // FullFrame behaviour is set on every bar read here.
                                    be.Behavior = BarElementBehaviours.FullFrame;
                                    int tag = 0;
                                    int n1 = 0; int n2 = 0; int imat = 0; int isez = 0;
                                    double rax = 0; x = 0; y = 0; z = 0;
                                    string sconstr_start = ""; string sconstr_end = "";

                                    for (int i = 0; i < args.Length; i++)
                                    {
                                        if (args[i].StartsWith("bar:")) tag = clFunctionGen.func_converti_string_to_int(args[i].Replace("bar:", ""));
                                        if (args[i].StartsWith("Ni=")) n1 = clFunctionGen.func_converti_string_to_int(args[i].Replace("Ni=", ""));
                                        if (args[i].StartsWith("Nf=")) n2 = clFunctionGen.func_converti_string_to_int(args[i].Replace("Nf=", ""));
                                        if (args[i].StartsWith("mat=")) imat = clFunctionGen.func_converti_string_to_int(args[i].Replace("mat=", ""));
                                        if (args[i].StartsWith("mat:")) imat = clFunctionGen.func_converti_string_to_int(args[i].Replace("mat:", ""));
                                        if (args[i].StartsWith("section=")) isez = clFunctionGen.func_converti_string_to_int(args[i].Replace("section=", ""));
                                        if (args[i].StartsWith("section:")) isez = clFunctionGen.func_converti_string_to_int(args[i].Replace("section:", ""));
                                        if (args[i].StartsWith("constrainI=")) sconstr_start = args[i].Replace("constrainI=", "");
                                        if (args[i].StartsWith("constrainF=")) sconstr_end = args[i].Replace("constrainF=", "");
                                        if (args[i].StartsWith("Rax_deg=")) rax = clFunctionGen.func_converti_string_to_db(args[i].Replace("Rax_deg=", ""));
                                        // Rax_rad= is converted to degrees and rounded to two
                                        // decimals, so 0.5236 becomes 30; when both angle keys are
                                        // on one line, the later one wins.
                                        if (args[i].StartsWith("Rax_rad=")) rax = Math.Round(180 * clFunctionGen.func_converti_string_to_db(args[i].Replace("Rax_rad=", "")) / Math.PI,2);
                                    }
                                    
                                    
                                    // Because the bar is added only after this check, the first
                                    // bar may have number 0, while any later bar with number 0 or
                                    // none is rejected.
                                    if (tag == 0 & modelB.Elements.Count > 0)
                                    {
                                        s = "Impossibile leggere i dati dell'asta 0"; return s;
                                    }
                                    // The label bar followed by the number (bar 3 becomes bar3) is
                                    // what the results print and what the per-bar file names
                                    // contain.
                                    be.Label = "bar" + tag.ToString();
                                    be.Tag = tag.ToString();
                                    // A start node, end node or material that is absent or 0 stops
                                    // the read with a message naming the bar.
                                    if (n1 == 0)
                                    {
                                        s = "Impossibile leggere il nodo iniziale dell'asta " + tag.ToString();   return s;
                                    }
                                    if (n2 == 0)
                                    {
                                        s = "Impossibile leggere il nodo finale dell'asta " + tag.ToString(); return s;
                                    }
                                    if (imat == 0)
                                    {
                                        s = "Impossibile leggere il materiale dell'asta " + tag.ToString();  return s;
                                    }
                                    if (!ListMaterials.ContainsKey(imat.ToString()))
                                    {
                                        s = "Il materiale dell'asta " + tag.ToString() + " non è presente nel file"; return s;
                                    }
                                    //----
                                    Node ns = clFunctionGen.Brief_find_node("", n1, ref modelB);
                                    if (ns == null)
                                    {
                                        s = "Impossibile trovare il nodo " + n1.ToString() + " (iniziale) dell'asta " + tag.ToString(); return s;
                                    }
                                    Node ne = clFunctionGen.Brief_find_node("", n2, ref modelB);
                                    if (ne == null)
                                    {
                                        s = "Impossibile trovare il nodo " + n2.ToString() + " (finale) dell'asta " + tag.ToString(); return s;
                                    }
                                    be.StartNode = ns; be.EndNode = ne;
                                    // WebRotation takes degrees, which is why Rax_rad= is
                                    // converted above.
                                    be.WebRotation =  rax;
                                    be.Material = ListMaterials[imat.ToString()];
                                    // constrainI= and constrainF= become end releases, parsed by
                                    // the same helper as node constraints; when a field is absent
                                    // the helper receives an empty string.
                                    be.StartReleaseCondition = clFunctionGen.Brief_constrain_from_string(sconstr_start);
                                    be.EndReleaseCondition = clFunctionGen.Brief_constrain_from_string(sconstr_end);
                                    //------------------------------
                                    if (!ListSections.ContainsKey(isez.ToString()))
                                    {
                                        // The section is checked only after nodes and material are
                                        // assigned, and an unknown section number stops the read.
                                        s = "La sezione dell'asta " + tag.ToString() + " non è presente nel file";  return s;
                                    }
                                    
                                    be.Section = ListSections[isez.ToString()];
                                    //----
                                    modelB.Elements.Add(be);
                                    //------------------------
                                    clb.numero = tag;
                                    // clBeam keeps the library bar and its number; set_from_bar is
                                    // called only after every property of the bar has been
                                    // assigned.
                                    clb.bar = be;
                                    clb.set_from_bar();
                                    Beams.Add(clb);
                                }
                            }
                        }
                        if (input == null) break;
                        //-------- condizioni di carico
                        if (input == "LOAD_CASES:[")
                        {
                            s1 = "LOAD_CASES";
                            // Load-case lines carry case:N, name=, description=, LoadType=, rs=,
                            // vector= and psi0= to psi2=.
                            while ((input = reader.ReadLine().Trim()) != null)
                            {
                                if (input == "]") break;
                                if (input.StartsWith("case:"))
                                {
                                    args = input.Split(new char[] { ';' });
                                    BarElement be = new BarElement();
                                    string nome = ""; string sdescriz="";
                                    int icaso = 0; string stypecase = "";
                                    string sgrp_c = ""; string sgrp_s = "";
                                    double psi0 = 0; double psi1 = 0; double psi2 = 0;

                                    for (int i = 0; i < args.Length; i++)
                                    {
                                        if (args[i].StartsWith("case:")) icaso = clFunctionGen.func_converti_string_to_int(args[i].Replace("case:", ""));
                                        if (args[i].StartsWith("name=")) nome = args[i].Replace("name=", "").Trim();
                                        if (args[i].StartsWith("description=")) sdescriz = args[i].Replace("description=", "").Trim();
                                        if (args[i].StartsWith("LoadType=")) stypecase = args[i].Replace("LoadType=", "").Trim().ToLower(); //da mettere a minuscolo x confronto sotto
                                        if (args[i].StartsWith("rs=")) sgrp_c = args[i].Replace("rs=", "").Trim();
                                        if (args[i].StartsWith("vector=")) sgrp_s = args[i].Replace("vector=", "").Trim();
                                        if (args[i].StartsWith("psi0=")) psi0 = clFunctionGen.func_converti_string_to_db(args[i].Replace("psi0=", ""));
                                        if (args[i].StartsWith("psi1=")) psi1 = clFunctionGen.func_converti_string_to_db(args[i].Replace("psi1=", ""));
                                        if (args[i].StartsWith("psi2=")) psi2 = clFunctionGen.func_converti_string_to_db(args[i].Replace("psi2=", ""));


                                    }

                                    // This test looks at the element count, so a case number of 0
                                    // is accepted when no bars have been read yet and rejected
                                    // otherwise.
                                    if (icaso == 0 & modelB.Elements.Count > 0)
                                    {
                                        s = "Impossibile leggere i dati della condizione di carico 0"; return s;
                                    }
                                    if (nome == "") nome = "condizione " + icaso.ToString();
                                    //----
                                    //viene generata la lista dei caricopr
                                    string skeyload = clFunctionGen.condizione_get_key(icaso);
                                    if (ListLoadCases.ContainsKey(skeyload))
                                    {
                                        s = "Caso di carico " + icaso.ToString() + " duplicato";
                                        return s;
                                    }
                                    // LoadType is lowered before
                                    // clFunctionGen.Load_type_from_string reads it, and the
                                    // library load case is named by the key.
                                    LoadCase WLs = new LoadCase(skeyload, clFunctionGen.Load_type_from_string(stypecase));
                                    ListLoadCases.Add(skeyload, WLs);

                                    //aggiungo la condizione di carico come variabile
                                    clCondizioneCarico ccd = new clCondizioneCarico();
                                    // A parallel record keeps number, description and psi
                                    // coefficients, in the same order as the library cases.
                                    ccd.numero = icaso;
                                    ccd.descrizione = sdescriz;
                                    ccd.psi0 = psi0;
                                    ccd.psi1 = psi1;
                                    ccd.psi2 = psi2;
                                    CondizioniCarico.Add(ccd);
                                }
                            }
                        }
                        if (input == null) break;
                        //------------- combinazioni di carico 
                        if (input == "COMBINATIONS:[")
                        {
                            s1 = "COMBINATIONS";
                            
                            // The case count is fixed when the block starts, so COMBINATIONS must
                            // follow LOAD_CASES; each combination gets one coefficient for every
                            // case counted here.
                            int nrc = ListLoadCases.Count;
                            if (nrc == 0) nrc = 1;
                            
                            while ((input = reader.ReadLine().Trim()) != null)
                            {
                                if (input == "]") break;
                                if (input.StartsWith("comb:"))
                                {
                                    args = input.Split(new char[] { ';' });
                                    BarElement be = new BarElement();
                                    string scomb = ""; string sdescriz = ""; int icomb=0;
                                    string stypecase = ""; int idurata = 0; int itipo_comb = 0;
                                    string sccomb = "";

                                    for (int i = 0; i < args.Length; i++)
                                    {
                                        if (args[i].StartsWith("comb:")) icomb = clFunctionGen.func_converti_string_to_int(args[i].Replace("comb:", ""));
                                        if (args[i].StartsWith("name=")) scomb = args[i].Replace("name=", "").Trim();
                                        if (args[i].StartsWith("description=")) sdescriz = args[i].Replace("description=", "").Trim();
                                        if (args[i].StartsWith("LoadType=")) stypecase = args[i].Replace("LoadType=", "").Trim().ToLower(); //da mettere a minuscolo x confronto sotto
                                        if (args[i].StartsWith("duration=")) idurata = clFunctionGen.func_converti_string_to_int(args[i].Replace("duration=", ""));
                                        if (args[i].StartsWith("comb_type=")) itipo_comb = clFunctionGen.func_converti_string_to_int(args[i].Replace("comb_type=", ""));
                                        if (args[i].StartsWith("ccomb=")) sccomb = args[i].Replace("ccomb=", "").Trim().ToLower();
                                    }

                                    if (scomb == "") scomb = "combinazione " + icomb.ToString();
                                    // The dictionary key is combinazione plus the number whatever
                                    // name= says, and a repeated number stops the read.
                                    string skeycomb = "combinazione " + icomb.ToString();
                                    if (ListCombinations.ContainsKey(skeycomb))
                                    {
                                        s = "Combinazione di calcolo " + icomb.ToString() + " duplicata";
                                        return s;
                                    }
                                    LoadCombination lcm = new LoadCombination();
                                    //-- leggere i coefficienti di combinazione e costituire la combinazione
                                    double[] coeffs = new double[nrc];
                                    // ccomb= lists coefficients separated by '|', matched by
                                    // position to the load cases in the dictionary's enumeration
                                    // order. With three cases and ccomb=1.3|1.5 the combination is
                                    // 1.3 times the first case, 1.5 times the second and 0 times
                                    // the third; coefficients beyond the case count are ignored.
                                    args = sccomb.Split(new char[] { '|' });
                                    int icc = Math.Min(nrc, args.Length);
                                    for (int i = 0; i < icc; i++)
                                    {
                                        x = clFunctionGen.func_converti_string_to_db( args[i]);
                                        lcm.Add(ListLoadCases.Values.ElementAt(i), x);
                                    }
                                    for (int i = icc; i < nrc; i++) lcm.Add(ListLoadCases.Values.ElementAt(i), 0);
                                    //-----
                                    ListCombinations.Add(skeycomb, lcm);
                                    clCombinazioneCarico ccd = new clCombinazioneCarico();
                                    ccd.numero = icomb;
                                    ccd.descrizione = sdescriz;
                                    // The same coefficients are also kept as an array sized by the
                                    // number of case records, through
                                    // clFunctionGen.array_db_from_string.
                                    ccd.coeff_comb = clFunctionGen.array_db_from_string(sccomb, '|', CondizioniCarico.Count);
                                    ccd.idurata_car_min = idurata;
                                    ccd.tipo = itipo_comb;
                                    CombinazioniCalcolo.Add(ccd);
                                }
                            }
                        }
                        if (input == null) break;

                        //------------------ carichi distribuiti sulle aste - vanno aggiunti dopo il modello già caricato
                        if (input == "BAR_LOADS:[")
                        {
                            s1 = "BAR_LOADS";
                            int nrc = ListLoadCases.Count;
                            if (nrc == 0) nrc = 1;

                            while ((input = reader.ReadLine().Trim()) != null)
                            {
                                if (input == "]") break;
                                // A UM= line containing kN sets both the force and the moment
                                // factor to 1000; the change lasts to the end of the file, so it
                                // also applies to NODAL_LOADS read later.
                                if (input.StartsWith("UM=") && input.Contains("kN"))
                                {
                                    UM_scala_F = 1000;
                                    UM_scala_M = 1000;
                                }
                                // Bar-load lines carry bar:, case=, type=, qx=, qy=, qz=, sr=,
                                // xpos=, Fx= to Mz=, pos_iso= and pos_abs=.
                                if (input.StartsWith("bar:"))
                                {
                                    args = input.Split(new char[] { ';' });
                                    int ictabar=0; string sbar = ""; int icaso = 0; string sTipoCar = "";
                                    double[] xpos = null; double[] qx1s=new double[1]; double[] qy1s= new double[1];
                                    double[] qz1s = new double[1]; double[] Fx0s = new double[6];
                                    string sqx0=""; string sqy0 = ""; string sqz0 = ""; string sposx0 = ""; string save = "";
                                    double pos_iso = -100; double pos_abs = -1;
                                    string sref = "";

                                    for (int i = 0; i < args.Length; i++)
                                    {
                                        if (args[i].StartsWith("bar:")) sbar = args[i].Replace("bar:", "").ToLower();
                                        if (args[i].StartsWith("case=")) icaso = clFunctionGen.func_converti_string_to_int(args[i].Replace("case=", ""));
                                        if (args[i].StartsWith("type=")) sTipoCar = args[i].Replace("type=", "").ToLower();

                                        if (args[i].StartsWith("qx=")) sqx0 = args[i].Replace("qx=", "");
                                        if (args[i].StartsWith("qy=")) sqy0 = args[i].Replace("qy=", "");
                                        if (args[i].StartsWith("qz=")) sqz0 = args[i].Replace("qz=", "");
                                        if (args[i].StartsWith("sr=")) sref = args[i].Replace("sr=", "");


                                        if (args[i].StartsWith("xpos=")) sposx0 = args[i].Replace("xpos=", "");

                                        // Only the concentrated components, and pos_abs by the
                                        // length factor of the nodes, are multiplied by the unit
                                        // factors; qx, qy and qz go to the helpers as read.
                                        if (args[i].StartsWith("Fx=")) Fx0s[0] = UM_scala_F * clFunctionGen.func_converti_string_to_db(args[i].Replace("Fx=", ""));
                                        if (args[i].StartsWith("Fy=")) Fx0s[1] = UM_scala_F * clFunctionGen.func_converti_string_to_db(args[i].Replace("Fy=", ""));
                                        if (args[i].StartsWith("Fz=")) Fx0s[2] = UM_scala_F * clFunctionGen.func_converti_string_to_db(args[i].Replace("Fz=", ""));
                                        if (args[i].StartsWith("Mx=")) Fx0s[3] = UM_scala_M * clFunctionGen.func_converti_string_to_db(args[i].Replace("Mx=", ""));
                                        if (args[i].StartsWith("My=")) Fx0s[4] = UM_scala_M * clFunctionGen.func_converti_string_to_db(args[i].Replace("My=", ""));
                                        if (args[i].StartsWith("Mz=")) Fx0s[5] = UM_scala_M * clFunctionGen.func_converti_string_to_db(args[i].Replace("Mz=", ""));
                                        if (args[i].StartsWith("pos_iso=")) pos_iso = clFunctionGen.func_converti_string_to_db(args[i].Replace("pos_iso=", ""));
                                        if (args[i].StartsWith("pos_abs=")) pos_abs = UM_scala_L * clFunctionGen.func_converti_string_to_db(args[i].Replace("pos_abs=", ""));
                                    }
                                    // type= selects u for a uniform load (the default when
                                    // absent), nup for a non-uniform partial load and f for a
                                    // concentrated load.
                                    if (sTipoCar == "") sTipoCar = "u";
                                    // qx, qy and qz may each hold several values separated by '|';
                                    // a uniform load uses only the first value of each.
                                    qx1s = clFunctionGen.array_db_from_string(sqx0, '|', 1);
                                    qy1s = clFunctionGen.array_db_from_string(sqy0, '|', 1);
                                    qz1s = clFunctionGen.array_db_from_string(sqz0, '|', 1);
                                    if(sposx0!="")xpos = clFunctionGen.array_db_from_string(sposx0, '|', 1);
                                    // A nup load needs xpos= with at least two positions;
                                    // otherwise the read stops.
                                    if (sTipoCar=="nup" && xpos == null)
                                    {
                                        s = "Carichi parziali non uniformi non definiti correttamente!"; return s; 
                                    }
                                    if (sTipoCar == "nup" && xpos.Length<2)
                                    {
                                        s = "Carichi parziali non uniformi non definiti correttamente!"; return s;
                                    }
                                    //---
                                    string skeyload = clFunctionGen.condizione_get_key(icaso);
                                    if(!ListLoadCases.ContainsKey(skeyload))
                                    {
                                        s = "Impossibile trovare la condizione di carico " + icaso.ToString() + " (carichi aste)"; return s;
                                    }
                                    // Types other than u, nup and f are skipped only after the
                                    // case check, so a line with an unknown type still stops the
                                    // read when its case is unknown.
                                    if (sTipoCar != "u" && sTipoCar != "nup" && sTipoCar != "f") continue;

                                    LoadCase lds = ListLoadCases[skeyload];
                                    // A bar number above 0 loads that bar only; a value that
                                    // converts to 0 or less puts the same load on every element of
                                    // the model.
                                    ictabar = clFunctionGen.func_converti_string_to_int(sbar);
                                    if (ictabar > 0)
                                    {
                                        // The bar is found by number among the elements already
                                        // read, so BAR_LOADS must come after BARS.
                                        Element bel = clFunctionGen.Brief_find_element("", ictabar, ref modelB);
                                        if (bel == null)
                                        {
                                            s = "Impossibile assegnare il carico all'asta " + ictabar.ToString() + " : elemento non presente"; return s;
                                        }
                                        if(sTipoCar=="u")clFunctionGen.bar_define_Uniformload(sTipoCar,ref bel,lds,qx1s[0], qy1s[0], qz1s[0], sref);
                                        if(sTipoCar=="nup") clFunctionGen.bar_define_NonUniform_partial_load(sTipoCar,bel, lds, xpos, qx1s, qy1s, qz1s, sref);
                                        if (sTipoCar == "f") clFunctionGen.bar_define_Concentratedload(sTipoCar,ref bel, lds, Fx0s[0], Fx0s[1], Fx0s[2], Fx0s[3], Fx0s[4], Fx0s[5],pos_iso,pos_abs, sref);
                                    }
                                    else
                                    {
                                        int nele = modelB.Elements.Count;
                                        for (int iel = 0; iel < nele; iel++)
                                        {
                                            // Each element is taken as a BarElement; every element
                                            // this reader creates is one.
                                            Element bel = modelB.Elements[iel] as BarElement;
                                            if (sTipoCar == "u") clFunctionGen.bar_define_Uniformload(sTipoCar, ref bel, lds, qx1s[0], qy1s[0], qz1s[0], sref);
                                            if (sTipoCar == "nup") clFunctionGen.bar_define_NonUniform_partial_load(sTipoCar, bel, lds, xpos, qx1s, qy1s, qz1s, sref);
                                            if (sTipoCar == "f") clFunctionGen.bar_define_Concentratedload(sTipoCar, ref bel, lds, Fx0s[0], Fx0s[1], Fx0s[2], Fx0s[3], Fx0s[4], Fx0s[5], pos_iso,pos_abs, sref);
                                        }
                                    }
                                    
                                }
                            }
                        }
                        if (input == null) break;

                        //----------------------- carichi concentrati sui nodi
                        if (input == "NODAL_LOADS:[")
                        {
                            s1 = "NODAL_LOADS";
                            int nrc = ListLoadCases.Count;
                            if (nrc == 0) nrc = 1;

                            while ((input = reader.ReadLine().Trim()) != null)
                            {
                                if (input == "]") break;
                                if (input.StartsWith("UM=") && input.Contains("kN"))
                                {
                                    UM_scala_F = 1000;
                                    UM_scala_M = 1000;
                                }
                                if (input.StartsWith("node:"))
                                {
                                    args = input.Split(new char[] { ';' });
                                    int ictanod = 0; string snod = ""; int icaso = 0;
                                    // One NodalLoad per line, carrying all six components for one
                                    // case; components not on the line stay 0 from default(Force).
                                    NodalLoad nds = new NodalLoad();
                                    Force fr;
                                    fr = default(Force);
                                    for (int i = 0; i < args.Length; i++)
                                    {
                                        if (args[i].StartsWith("node:")) snod = args[i].Replace("node:", "").ToLower();
                                        if (args[i].StartsWith("case=")) icaso = clFunctionGen.func_converti_string_to_int(args[i].Replace("case=", ""));
                                        // Forces use UM_scala_F and moments UM_scala_M, whichever
                                        // of UMF=, UMM= or a kN UM= line last set them before this
                                        // line.
                                        if (args[i].StartsWith("Fx=")) fr.Fx = UM_scala_F * clFunctionGen.func_converti_string_to_db(args[i].Replace("Fx=", ""));
                                        if (args[i].StartsWith("Fy=")) fr.Fy = UM_scala_F * clFunctionGen.func_converti_string_to_db(args[i].Replace("Fy=", ""));
                                        if (args[i].StartsWith("Fz=")) fr.Fz = UM_scala_F * clFunctionGen.func_converti_string_to_db(args[i].Replace("Fz=", ""));
                                        if (args[i].StartsWith("Mx=")) fr.Mx = UM_scala_M * clFunctionGen.func_converti_string_to_db(args[i].Replace("Mx=", ""));
                                        if (args[i].StartsWith("My=")) fr.My = UM_scala_M * clFunctionGen.func_converti_string_to_db(args[i].Replace("My=", ""));
                                        if (args[i].StartsWith("Mz=")) fr.Mz = UM_scala_M * clFunctionGen.func_converti_string_to_db(args[i].Replace("Mz=", ""));

                                    }
                                    string skeyload = clFunctionGen.condizione_get_key(icaso);
                                    if (!ListLoadCases.ContainsKey(skeyload))
                                    {
                                        s = "Impossibile trovare la condizione di carico " + icaso.ToString() + " (carichi aste)"; return s;
                                    }
                                    LoadCase lds = ListLoadCases[skeyload];
                                    ictanod = clFunctionGen.func_converti_string_to_int(snod);
                                    // The node is found by number, so NODES must come before
                                    // NODAL_LOADS; the load is attached to that node and tied to
                                    // its case.
                                    Node ndl = clFunctionGen.Brief_find_node("", ictanod, ref modelB);
                                    if (ndl == null)
                                    {
                                        s = "Impossibile assegnare il carico concentrato al nodo " + ictanod.ToString() + " : elemento non presente"; return s;
                                    }
                                    bool bfound = false;
                                    nds.Force = new Force(fr.Fx, fr.Fy, fr.Fz, fr.Mx, fr.My, fr.Mz);
                                    nds.Case = lds;
                                    ndl.Loads.Add(nds);
                                }

                            }
                        }
                        if (input == null) break;



                    }
                }
                //-------------------
                //alcune verifiche di assegnazione dei gradi di vincolo per complanarietà

                List<string> sret = clFunctionGen.Brief_check_model(modelB);
                // Messages from clFunctionGen.Brief_check_model are shown and logged, but they
                // don't stop anything: the method can still return success and the model is then
                // solved.
                if (sret.Count > 0)
                {
                    using (System.IO.StreamWriter file = new System.IO.StreamWriter(ErrorsFilename, true))
                    {
                        file.WriteLine("CONTROLLO MODELLO:");
                        RTB1.Text += "\n\nCONTROLLO MODELLO:\n";
                        for (int i = 0; i < sret.Count; i++)
                        {
                            if (sret[i].Trim() == "") continue;
                            RTB1.Text += "\n" + sret[i];
                            file.WriteLine(sret[i]);
                        }
                        RTB1.Text += "\n---------------------------------------------------\n";
                        file.WriteLine("----------------------");
                        file.WriteLine("messages:");
                        for (int i = 0; i < lstout.Count; i++)
                        {
                            file.WriteLine(lstout[i]);
                        }
                        file.WriteLine("-----------------------");
                    }
                }
                //---
                s = "";
                // The returned text gathers the non-empty lines of lstout and names the last
                // phase; an empty result lets calculate_from_file go on to solve.
                for (int i = 0; i < lstout.Count; i++)
                {
                    if (lstout[i].Trim() == "") continue;
                    s += lstout[i] + "\n";

                }
                if (s != "") s += "\nfase " + s1;
                return s;
            }
            catch (Exception e)
            {
                // Any exception, such as one from a helper call, becomes a message with the phase
                // name and is returned as an error.
                s = e.Message + "\n fase: " + s1;
            }
            return s;

        }
        #endregion

        #region "INFO e COMUNICAZIONI"
        /// <summary>
        /// Appends the error code, when there is one, followed by a fixed support contact line to
        /// the text box.
        /// </summary>
        public void RTB1_add_riferimenti(string coderr)
        {
            if (coderr != "")
            {
                RTB1.Text += "codice errore:\n\n" + coderr + "\n\n";
            }
            RTB1.Text += "Contattare il servizio di assistenza tecnica allo 000 000 0000 o via mail a assistenza@support.example.";
        }
        #endregion

        #region "stampe su RTB1 e su files"
        /// <summary>
        /// Writes a readable listing of modelB to the text box; sdata picks the part, empty or all
        /// for everything, or nodes, bars or loads for one section. Returns at once when there is
        /// no model.
        /// </summary>
        public void RTB1_write_modelB_data(string sdata)
        {
            if (modelB == null) return;
            if (sdata == "" | sdata == "all" | sdata == "nodes")
            {
                RTB1.Text += "\n\n NODI:";
                foreach (Node nd in modelB.Nodes)
                {
                    string ss = "nodo " + nd.Tag + " (label " + nd.Label + ")"; ;
                    ss += " X:" + Math.Round(nd.Location.X, 3).ToString();
                    ss += " ; Y:" + Math.Round(nd.Location.Y, 3).ToString();
                    ss += " ; Z:" + Math.Round(nd.Location.Z, 3).ToString();
                    ss += " ; constrains: Dx=";
                    // Each fixity prints 1 when fixed and 0 when released, so a node fixed in
                    // translation only reads Dx=1 ; Dy=1 ; Dz=1 ; Rx=0 ; Ry=0 ; Rz=0.
                    if (nd.Constraints.DX == DofConstraint.Fixed) ss += "1";
                    if (nd.Constraints.DX == DofConstraint.Released) ss += "0";
                    ss += " ; Dy=";
                    if (nd.Constraints.DY == DofConstraint.Fixed) ss += "1";
                    if (nd.Constraints.DY == DofConstraint.Released) ss += "0";
                    ss += " ; Dz=";
                    if (nd.Constraints.DZ == DofConstraint.Fixed) ss += "1";
                    if (nd.Constraints.DZ == DofConstraint.Released) ss += "0";
                    ss += " ; Rx=";
                    if (nd.Constraints.RX == DofConstraint.Fixed) ss += "1";
                    if (nd.Constraints.RX == DofConstraint.Released) ss += "0";
                    ss += " ; Ry=";
                    if (nd.Constraints.RY == DofConstraint.Fixed) ss += "1";
                    if (nd.Constraints.RY == DofConstraint.Released) ss += "0";
                    ss += " ; Rz=";
                    if (nd.Constraints.RZ == DofConstraint.Fixed) ss += "1";
                    if (nd.Constraints.RZ == DofConstraint.Released) ss += "0";
                    RTB1.Text += "\n" + ss;
                }
                RTB1.Text += "\n";
            }
            if (sdata == "" || sdata == "all" || sdata == "bars")
            {
                RTB1.Text += "\n\n BARS:";
                foreach (
                         BarElement be in modelB.Elements)
                {
                    string scurva = "bar " + be.Tag + " (label " + be.Label + ")";
                    scurva += " - Ni:" + be.StartNode.Label + " ; Nf:" + be.EndNode.Label;
                    scurva += " - constranints:";
                    UniformIsotropicMaterial mat;
                    UniformGeometric1DSection sec;
                    // The loop runs over the bar's two end nodes and prints their support fixities
                    // one after the other; the bar's own end releases are not on this line.
                    for (int i = 0; i < 2; i++)
                    {
                        scurva += " ; Dx=";
                        if (be.Nodes[i].Constraints.DX == DofConstraint.Fixed) scurva += "1";
                        if (be.Nodes[i].Constraints.DX == DofConstraint.Released) scurva += "0";
                        scurva += " ; Dy=";
                        if (be.Nodes[i].Constraints.DY == DofConstraint.Fixed) scurva += "1";
                        if (be.Nodes[i].Constraints.DY == DofConstraint.Released) scurva += "0";
                        scurva += " ; Dz=";
                        if (be.Nodes[i].Constraints.DZ == DofConstraint.Fixed) scurva += "1";
                        if (be.Nodes[i].Constraints.DZ == DofConstraint.Released) scurva += "0";
                        scurva += " ; Rx=";
                        if (be.Nodes[i].Constraints.RX == DofConstraint.Fixed) scurva += "1";
                        if (be.Nodes[i].Constraints.RX == DofConstraint.Released) scurva += "0";
                        scurva += " ; Ry=";
                        if (be.Nodes[i].Constraints.RY == DofConstraint.Fixed) scurva += "1";
                        if (be.Nodes[i].Constraints.RY == DofConstraint.Released) scurva += "0";
                        scurva += " ; Rz=";
                        if (be.Nodes[i].Constraints.RZ == DofConstraint.Fixed) scurva += "1";
                        if (be.Nodes[i].Constraints.RZ == DofConstraint.Released) scurva += "0";
                    }
                    RTB1.Text += "\n" + scurva;
                    // The casts hold for models built by model_from_file, which creates
                    // UniformIsotropicMaterial and UniformGeometric1DSection objects.
                    mat = (UniformIsotropicMaterial)be.Material;
                    sec = (UniformGeometric1DSection)be.Section;
                    RTB1.Text += "\n material: Y=" + mat.YoungModulus.ToString() + " ; Poisson=" + mat.PoissonRatio.ToString();
                    RTB1.Text += "\n section: " + sec.Geometry.ToString();
                }
                RTB1.Text += "\n";

            }
            if (sdata == "" || sdata == "all" || sdata == "loads")
            {
                RTB1.Text += "\n\n LOADS:";
                foreach (Element curva in modelB.Elements)
                {
                    BarElement be = (BarElement)curva;
                    string scurva = "bar " + curva.Tag + " (label " + curva.Label + "):\n";
                    RTB1.Text += "\n" + scurva;
                    for (int i = 0; i < curva.Loads.Count; i++)
                    {
                        scurva = curva.Loads[i].Case.CaseName;

                        scurva += curva.Loads[i].ToString();
                        // The type name replaces the text built on the two lines above, so each
                        // load prints its type name, except a uniform load, which prints case,
                        // magnitude, direction and coordinate system.
                        scurva = curva.Loads[i].GetType().ToString();
                        if (scurva.ToLower().Contains(".uniform"))
                        {
                            UniformLoad qld = (UniformLoad)curva.Loads[i];
                            scurva = qld.Case.CaseName + " ; ";
                            scurva += "mgm: " + qld.Magnitude.ToString() + " ; dir : " + qld.Direction.ToString() + " ; rif : " + qld.CoordinationSystem.ToString();
                        }
                        RTB1.Text += "\n" + scurva;
                    }
                }
                RTB1.Text += "\n";
            }
        }
        /// <summary>
        /// Writes the results to fileout and returns an empty string when done; exceptions
        /// propagate to calculate_from_file, whose message uses the step it set. The output begins
        /// as a copy of the input file, to which an OUTPUT:[ block is appended: node data, bar
        /// properties, bar forces and displacements per case and per combination, support reactions
        /// per combination and per case, and nodal displacements per case and per combination. An
        /// empty fileout skips all writing and also returns an empty string.
        /// </summary>
        public string write_modelB_results(string sdata, string fileout, string filedatainput)
        {
            // Without a model, an error text is returned instead of writing anything.
            if (modelB == null) return "modello non generato";
            // Counts are taken once; cases and combinations come from the dictionaries filled by
            // model_from_file, so their results follow those dictionaries' enumeration order.
            int nAste = modelB.Elements.Count;
            int nCom = ListCombinations.Count;
            int nCasi = ListLoadCases.Count;
            double x = 0;
            int i0 = 0;
            List<string> lsta = new List<string>();
            for (int ia = 0; ia < 100; ia++) lsta.Add("a");
            
            List<string> itemout = new List<string>();
            string filename = "";
            string filenameout = "";
            string itemFase = "";
            if (fileout != "")
            {
                // Deleting first lets File.Copy below succeed, since that overload does not
                // overwrite an existing file.
                if (System.IO.File.Exists(fileout)) System.IO.File.Delete(fileout);
                //----- scrivi su file         
                string[] cdatack = new string[] { "Fx", "Fy", "Fz", "Mx", "My", "Mz", "DX", "DY", "DZ", "RX", "RY", "RZ" };
                string sr = "";
                // xst is the step along the bar's coordinate from -1 to 1; 0.1 gives the points
                // -1, -0.9 to -0.1, 0, 0.1 to 0.9 and 1, which is 21 rows per bar and case.
                double xst = 0.1; //incrementi di scrittura nel file
                double xstcar = 100;
                itemFase = "delete file out";
                if (System.IO.File.Exists(filedatainput))
                {
                    // The results are appended after a copy of the input, so the output file holds
                    // both the data and the OUTPUT block.
                    System.IO.File.Copy(filedatainput, fileout);
                }
                itemFase = "file info " + fileout;
                System.IO.FileInfo fih = new System.IO.FileInfo(fileout);
                // The extension and name of the output file form the side-file names: for out.dat,
                // Replace strips .dat from the name, giving out_lcf_bar3.dat for bar3.
                filenameout = fih.Extension;
                filename = fih.Name;
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(fileout, true))
                {
                    file.WriteLine("");
                    file.WriteLine("OUTPUT:[");
                    sr = "NODES:";
                    file.WriteLine(sr);
                    for (int inod = 0; inod < modelB.Nodes.Count; inod++)
                    {
                        // Coordinates are rounded to one decimal; constraints are written twice,
                        // through ToString_01 and through ToString.
                        sr = "node " + modelB.Nodes[inod].Label + " (" + Math.Round(modelB.Nodes[inod].Location.X, 1).ToString() + ";" + Math.Round(modelB.Nodes[inod].Location.Y, 1).ToString() + ";" + Math.Round(modelB.Nodes[inod].Location.Z, 1).ToString() + ");";
                        sr += "constraints:" + modelB.Nodes[inod].Constraints.ToString_01() + ":" + modelB.Nodes[inod].Constraints.ToString();
                        file.WriteLine(sr);
                    }
                    file.WriteLine("]");
            //--------
                    sr = "BARS:";
                    file.WriteLine(sr);
                    for (int iel = 0; iel < nAste; iel++)
                    {
                        BarElement be = (BarElement)modelB.Elements[iel];
                        _1DCrossSectionGeometricProperties prp = be.Section.GetCrossSectionPropertiesAt(0);
                        // Second moments of area Iy and Iz taken at the bar start, and the
                        // material's Ey, are listed for each bar.
                        sr = "bar:" + be.Label.ToString() + ";section Iy:" + prp.Iy.ToString() + ";";
                        sr += "section Iz:" + prp.Iz.ToString() + ";";
                        sr += "E=" + be.Material.GetMaterialPropertiesAt(new double[] { 0 }).Ey.ToString();
                        file.WriteLine(sr);
                    }
                    file.WriteLine("]");
            //-------
                    sr = "BAR LOAD CASES FORCES:";
                    itemFase = sr;
                    file.WriteLine(sr);
                    for (int iel = 0; iel < nAste; iel++)//elemento asta Brief
                    {
                        itemout = new List<string>();
                        // When isinglefiles is 1, the lines for one bar are also collected in
                        // itemout and written to that bar's own file once the bar is done.
                        if(isinglefiles==1) itemout.Add("BAR LOAD CASES FORCES:");
                        
                        BarElement be = (BarElement)modelB.Elements[iel];
                        sr = "bar:" + be.Label;
                        file.WriteLine(sr);
                        if(isinglefiles==1) itemout.Add(sr);
                        //--- tipo di sezione per le aste
                        UniformGeometric1DSection sez = (UniformGeometric1DSection)be.Section;
                        //---- stampa le sollecitazioni
                        for (int ic = 0; ic < nCasi; ic++)
                        {
                            LoadCase lds = ListLoadCases.Values.ElementAt(ic);
                            // Case header: dictionary key, a colon, then the index in enumeration
                            // order.
                            sr = ListLoadCases.Keys.ElementAt(ic) + ":" + ic.ToString();
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                        
                            // The first and last rows are evaluated at -0.99999 and 0.99999 but
                            // labelled -1 and 1; the displacement sections below use -1 and 1
                            // themselves.
                            x = -0.99999;
                            Force fr = be.GetExactInternalForceAt(x, lds);
                            sr = clFunctionGen.Brief_force_data_to_line(fr, "", -1, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                            if (xst > 0)
                            {
                                x = -1;
                                i0 = 0;
                                while (true)
                                {
                                    x += xst;
                                    // Rounding to four places after each step keeps the sums
                                    // exact, so adding 0.1 nine times to -1 gives -0.1 and the
                                    // tenth step gives exactly 0, which ends the loop before 0 is
                                    // written twice; i0 caps the loop at 1000 passes.
                                    x = Math.Round(x, 4);
                                    i0++;
                                    if (i0 > 1000) break;
                                    if (x >= 0) break;
                                    fr = be.GetExactInternalForceAt(x, lds);
                                    sr = clFunctionGen.Brief_force_data_to_line(fr, "", x, "", 4, ";");
                                    file.WriteLine(sr);
                                    if (isinglefiles == 1) itemout.Add(sr);
                                
                                }
                            }
                            // The midpoint 0 is written on its own, then the second loop walks 0.1
                            // to 0.9 and stops when x reaches 1.
                            x = 0;
                            fr = be.GetExactInternalForceAt(x, lds);
                            sr = clFunctionGen.Brief_force_data_to_line(fr, "", 0, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                            if (xst > 0)
                            {
                                i0 = 0;
                                while (true)
                                {
                                    x += xst;
                                    i0++;
                                    x = Math.Round(x, 4);
                                    if (i0 > 1000) break;
                                    if (x >= 1) break;
                                    fr = be.GetExactInternalForceAt(x, lds);
                                    sr = clFunctionGen.Brief_force_data_to_line(fr, "", x, "", 4, ";");
                                    file.WriteLine(sr);
                                    if (isinglefiles == 1) itemout.Add(sr);
                                }
                            }
                            x = 0.99999;
                            fr = be.GetExactInternalForceAt(x, lds);
                            sr = clFunctionGen.Brief_force_data_to_line(fr, "", 1, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                            //fine cantulazione singolo caso di carico
                            file.WriteLine("]");
                        }
                        //------fine blocco stampa barra
                        sr = "]b";
                        file.WriteLine(sr);
                        if (isinglefiles == 1) itemout.Add(sr);
                        //------------------testo su file
                        if (isinglefiles == 1)
                        {
                            // Per-bar file of load-case forces: with output out.dat and bar3 it is
                            // out_lcf_bar3.dat in the output folder, overwritten on each run.
                            string s = filename.Replace(filenameout, "") + "_lcf_" + be.Label + filenameout;
                            s = System.IO.Path.Combine(fih.DirectoryName, s);
                            using (StreamWriter file2 = new StreamWriter(s, false))
                            {
                                foreach (string s2 in itemout) 
                                {
                                    file2.WriteLine(s2);
                                }
                                file2.Close();
                                file2.Dispose();
                            }
                            itemout = new List<string>();

                        }
                //fine stampa barre con caricamenti
                    }
                    // End markers: ] closes a case, ]b a bar and ]blcf the load-case force
                    // section; the combined sections below use ]ecc, ]eccb and ]ebcf.
                    file.WriteLine("]blcf");
                    sr = "BAR COMBINED FORCES:";
                    itemFase = sr;
                    file.WriteLine(sr);
                    for (int iel = 0; iel < nAste; iel++)//elemento asta Brief
                    {
                        itemout = new List<string>();
                        if(isinglefiles==1) itemout.Add("BAR COMBINED FORCES:");
                        BarElement be = (BarElement)modelB.Elements[iel];
                        _1DCrossSectionGeometricProperties prp = be.Section.GetCrossSectionPropertiesAt(0);
                        sr = "bar:" + be.Label;
                        file.WriteLine(sr);
                        if(isinglefiles==1) itemout.Add(sr);
                        //--- tipo di sezione per le aste
                        UniformGeometric1DSection sez = (UniformGeometric1DSection)be.Section;
                        //---
                        int restype_count = modelB.LastResult.ElementForces.Count;
                        for (int ic = 0; ic < nCom; ic++)
                        {
                            // Combinations are sampled at the same points; each LoadCombination
                            // weights the case results with the coefficients set in
                            // model_from_file.
                            LoadCombination lds = ListCombinations.Values.ElementAt(ic);
                            sr = ListCombinations.Keys.ElementAt(ic) + ":" + ic.ToString();
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                        
                            x = -0.99999;
                            Force fr = be.GetExactInternalForceAt(x, lds);
                            sr = clFunctionGen.Brief_force_data_to_line(fr, "", -1, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                            if (xst > 0)
                            {
                                x = -1;
                                i0 = 0;
                                while (true)
                                {
                                    x += xst;
                                    x = Math.Round(x, 4);
                                    i0++;
                                    if (i0 > 1000) break;
                                    if (x >= 0) break;
                                    fr = be.GetExactInternalForceAt(x, lds);
                                    sr = clFunctionGen.Brief_force_data_to_line(fr, "", x, "", 4, ";");
                                    file.WriteLine(sr);
                                    if (isinglefiles == 1) itemout.Add(sr);
                                }
                            }
                            x = 0;
                            fr = be.GetExactInternalForceAt(x, lds);
                            sr = clFunctionGen.Brief_force_data_to_line(fr, "", 0, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                            if (xst > 0)
                            {
                                i0 = 0;
                                while (true)
                                {
                                    x += xst;
                                    i0++;
                                    x = Math.Round(x, 4);
                                    if (i0 > 1000) break;
                                    if (x >= 1) break;
                                    fr = be.GetExactInternalForceAt(x, lds);
                                    sr = clFunctionGen.Brief_force_data_to_line(fr, "", x, "", 4, ";");
                                    file.WriteLine(sr);
                                    if (isinglefiles == 1) itemout.Add(sr);
                                }
                            }
                            x = 0.99999;
                            fr = be.GetExactInternalForceAt(x, lds);
                            sr = clFunctionGen.Brief_force_data_to_line(fr, "", 1, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                            //fine cantulazione singolo caso di carico
                            file.WriteLine("]ecc");
                        }
                        //------fine blocco stampa barra
                        file.WriteLine("]eccb");
                        //------------------testo su file
                        if (isinglefiles == 1)
                        {
                            // _lccf_ files hold the combined forces of one bar.
                            string s = filename.Replace(filenameout, "") + "_lccf_" + be.Label + filenameout;
                            s = System.IO.Path.Combine(fih.DirectoryName, s);
                            using (StreamWriter file2 = new StreamWriter(s, false))
                            {
                                foreach (string s2 in itemout) 
                                {
                                    file2.WriteLine(s2);
                                }
                                file2.Close();
                                file2.Dispose();
                            }
                            itemout = new List<string>();

                        }
                //fine stampa barre con caricamenti
                    }
                    sr = "]ebcf";
                    file.WriteLine(sr);
                    if (isinglefiles == 1) itemout.Add(sr);
                    //======= DISPLACEMENTS
        //------------------ disaplcements single cases------------
                    LoadCase lds2;
                    sr = "BAR LOAD CASES DISPLACEMENTS:";
                    itemFase = sr;
                    itemout.Clear();
                    file.WriteLine(sr);
                    
                    // Displacements are sampled with the same 0.1 step.
                    xst = 0.1;
                    for (int iel = 0; iel < nAste; iel++)//elemento asta Brief
                    {
                        itemout = new List<string>();
                        if (isinglefiles == 1) itemout.Add("BAR LOAD CASES DISPLACEMENTS:");
                        
                        BarElement be = (BarElement)modelB.Elements[iel];
                        sr = "bar:" + be.Label;
                        file.WriteLine(sr);
                        if (isinglefiles == 1) itemout.Add(sr);
                        for (int ic = 0; ic < nCasi; ic++)
                        {
                            lds2 = ListLoadCases.Values.ElementAt(ic);
                            sr = ListLoadCases.Keys.ElementAt(ic) + ":" + ic.ToString();
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);

                            x = -1;
                            // GetInternalDisplacementAt is called at exactly -1 and 1 here, unlike
                            // the force sections.
                            Displacement d = be.GetInternalDisplacementAt(x, lds2);
                            sr = clFunctionGen.Brief_displacement_data_to_line(d, "", -1, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                            if (xst > 0)
                            {
                                x = -1;
                                i0 = 0;
                                while (true)
                                {
                                    x += xst;
                                    x = Math.Round(x, 4);
                                    i0++;
                                    if (i0 > 1000) break;
                                    if (x >= 0) break;
                                    d = be.GetInternalDisplacementAt(x, lds2);
                                    sr = clFunctionGen.Brief_displacement_data_to_line(d, "", x, "", 4, ";");
                                    file.WriteLine(sr);
                                    if (isinglefiles == 1) itemout.Add(sr);
                                }
                            }
                            x = 0;
                            d = be.GetInternalDisplacementAt(x, lds2);
                            sr = clFunctionGen.Brief_displacement_data_to_line(d, "", 0, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                            if (xst > 0)
                            {
                                i0 = 0;
                                while (true)
                                {
                                    x += xst;
                                    i0++;
                                    x = Math.Round(x, 4);
                                    if (i0 > 1000) break;
                                    if (x >= 1) break;
                                    d = be.GetInternalDisplacementAt(x, lds2);
                                    sr = clFunctionGen.Brief_displacement_data_to_line(d, "", x, "", 4, ";");
                                    file.WriteLine(sr);
                                    if (isinglefiles == 1) itemout.Add(sr);
                                }
                            }
                            x = 1;
                            d = be.GetInternalDisplacementAt(x, lds2);
                            sr = clFunctionGen.Brief_displacement_data_to_line(d, "", 1, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                            file.WriteLine("]");
                        }
                        file.WriteLine("]");
                            //-------output spostamenti separato per condizione
                        if(isinglefiles==1)
                        {
                            // _lcd_ files hold the per-case displacements of one bar.
                            string s = filename.Replace(filenameout, "") + "_lcd_" + be.Label + filenameout;
                            s = System.IO.Path.Combine(fih.DirectoryName, s);
                            using (StreamWriter file2 = new StreamWriter(s, false))
                            {
                                foreach (string s2 in itemout)
                                {
                                    file2.WriteLine(s2);
                                }
                                file2.Close();
                                file2.Dispose();
                            }
                        }
                        itemout.Clear();
                        //------------------testo su file

                        //fine stampa barre con caricamenti
                    }
                    file.WriteLine("]");
        //------------------------fine displacements cases------------
        //------------------- displacements combined

                    sr = "BAR COMBINED DISPLACEMENTS:";
                    itemFase = sr;
                    file.WriteLine(sr);
                    LoadCombination lds3;
                    itemout.Clear();
                    if(isinglefiles==1) itemout.Add(sr);
                    for (int iel = 0; iel < nAste; iel++)//elemento asta Brief
                    {
                        BarElement be = (BarElement)modelB.Elements[iel];
                        sr = "bar:" + be.Label;
                        file.WriteLine(sr);
                        if(isinglefiles==1) itemout.Add(sr);
                        for (int ic = 0; ic < nCom; ic++)
                        {
                            lds3 = ListCombinations.Values.ElementAt(ic);
                            sr = ListCombinations.Keys.ElementAt(ic) + ":" + ic.ToString();
                            file.WriteLine(sr);
                            if(isinglefiles==1) itemout.Add(sr);

                            x = -1;
                            Displacement d = be.GetInternalDisplacementAt(x, lds3);
                            sr = clFunctionGen.Brief_displacement_data_to_line(d, "", -1, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                            if (xst > 0)
                            {
                                x = -1;
                                i0 = 0;
                                while (true)
                                {
                                    x += xst;
                                    x = Math.Round(x, 4);
                                    i0++;
                                    if (i0 > 1000) break;
                                    if (x >= 0) break;
                                    d = be.GetInternalDisplacementAt(x, lds3);
                                    sr = clFunctionGen.Brief_displacement_data_to_line(d, "", x, "", 4, ";");
                                    file.WriteLine(sr);
                                    if (isinglefiles == 1) itemout.Add(sr);
                                }
                            }
                            x = 0;
                            d = be.GetInternalDisplacementAt(x, lds3);
                            sr = clFunctionGen.Brief_displacement_data_to_line(d, "", 0, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                            if (xst > 0)
                            {
                                i0 = 0;
                                while (true)
                                {
                                    x += xst;
                                    i0++;
                                    x = Math.Round(x, 4);
                                    if (i0 > 1000) break;
                                    if (x >= 1) break;
                                    d = be.GetInternalDisplacementAt(x, lds3);
                                    sr = clFunctionGen.Brief_displacement_data_to_line(d, "", x, "", 4, ";");
                                    file.WriteLine(sr);
                                    if (isinglefiles == 1) itemout.Add(sr);
                                }
                            }
                            x = 1;
                            d = be.GetInternalDisplacementAt(x, lds3);
                            sr = clFunctionGen.Brief_displacement_data_to_line(d, "", 1, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                            //fine cantulazione singolo caso di carico
                            file.WriteLine("]nf");
                        }
                        //------fine blocco stampa barra
                        file.WriteLine("]ncf");
                        //------------------testo su file
                        if (isinglefiles == 1)
                        {
                            // _ccd_ files hold the combined displacements of one bar.
                            string s = filename.Replace(filenameout, "") + "_ccd_" + be.Label + filenameout;
                            s = System.IO.Path.Combine(fih.DirectoryName, s);
                            using (StreamWriter file2 = new StreamWriter(s, false))
                            {
                                foreach (string s2 in itemout) file2.WriteLine(s2);
                                file2.Close();
                                file2.Dispose();
                            }

                        }
                        itemout.Clear();
            //fine stampa barre con caricamenti
                    }
                    file.WriteLine("]");
            //------------- forces on nodes
                    sr = "NODAL COMBINED FORCES:";
                    itemFase = sr;
                    itemout = new List<string>();
                    file.WriteLine(sr);
                    if (isinglefiles == 1) itemout.Add(sr);

                    for (int iel = 0; iel < modelB.Nodes.Count; iel++)
                    {
                        Node nd = modelB.Nodes[iel];
                        sr = "node " + nd.Label;
                        file.WriteLine(sr);
                        if (isinglefiles == 1) itemout.Add(sr);
                        for (int ic = 0; ic < nCom; ic++)
                        {
                            lds3 = ListCombinations.Values.ElementAt(ic);
                            sr = ListCombinations.Keys.ElementAt(ic) + ":" + ic.ToString() + ";";
                            // Each row is the combination key, its index and the node's support
                            // reaction for that combination as six components.
                            Force f2 = nd.GetSupportReaction(lds3);
                            sr += clFunctionGen.Brief_force_data_to_line(f2, "", 0, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                        }
                        file.WriteLine("]");
                        if (isinglefiles == 1) itemout.Add("]");
                    }
                    sr = "]ncf";
                    file.WriteLine(sr);
                    if (isinglefiles == 1) itemout.Add(sr);
                    if (isinglefiles == 1)
                    {
                        // Node results go to files with fixed suffixes and the .dax extension
                        // whatever the output extension: out.dat gives out_nccf.dax.
                        string s = filename.Replace(filenameout, "") + "_nccf.dax";
                        s = System.IO.Path.Combine(fih.DirectoryName, s);
                        using (StreamWriter file2 = new StreamWriter(s, false))
                        {
                            foreach (string s2 in itemout) file2.WriteLine(s2);
                            file2.Close();
                            file2.Dispose();
                        }
                        itemout = new List<string>();

                    }
                        // The same reactions per load case follow, collected in the _nlcf.dax
                        // file.
                        sr = "NODAL LOAD CASES FORCES:";
                    itemFase = sr;
                    file.WriteLine(sr);
                    if (isinglefiles == 1) itemout.Add(sr);
                    for (int iel = 0; iel < modelB.Nodes.Count; iel++)
                    {
                        Node nd = modelB.Nodes[iel];
                        sr = "node " + nd.Label;
                        file.WriteLine(sr);
                        if (isinglefiles == 1) itemout.Add(sr);

                        for (int ic = 0; ic < nCasi; ic++)
                        {
                            lds2 = ListLoadCases.Values.ElementAt(ic);
                            sr = ListLoadCases.Keys.ElementAt(ic) + ":" + ic.ToString() + ";";
                            Force f2 = nd.GetSupportReaction(lds2);
                            sr += clFunctionGen.Brief_force_data_to_line(f2, "", 0, "", 4, ";");
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                        }
                        file.WriteLine("]nf");
                        if (isinglefiles == 1) itemout.Add("]nf");
                    }
                    file.WriteLine("]nlcf");
                    if (isinglefiles == 1) itemout.Add("]nlcf");
                    if (isinglefiles == 1)
                    {
                        string s = filename.Replace(filenameout, "") + "_nlcf.dax";
                        s = System.IO.Path.Combine(fih.DirectoryName, s);
                        using (StreamWriter file2 = new StreamWriter(s, false))
                        {
                            foreach (string s2 in itemout) file2.WriteLine(s2);
                            file2.Close();
                            file2.Dispose();
                        }
                        itemout = new List<string>();
                    }
                    //---------
                    sr = "NODAL LOAD CASES DISPLACEMENTS:";
                    itemFase = sr;
                    file.WriteLine(sr);
                    if (isinglefiles == 1) itemout.Add(sr);
                    for (int iel = 0; iel < modelB.Nodes.Count; iel++)
                    {
                        Node nd = modelB.Nodes[iel];
                        sr = "node " + nd.Label;
                        file.WriteLine(sr);
                        if (isinglefiles == 1) itemout.Add(sr);

                        for (int ic = 0; ic < nCasi; ic++)
                        {
                            lds2 = ListLoadCases.Values.ElementAt(ic);
                            sr = ListLoadCases.Keys.ElementAt(ic) + ":" + ic.ToString() + ";";

                            Displacement dis2 = nd.GetNodalDisplacement(lds2);
                            // The text x=-1; is removed so node rows carry no bar position, and
                            // the case name with spaces turned into colons leads the row.
                            sr = clFunctionGen.Brief_displacement_data_to_line(dis2, "", -1, "", 4, ";").Replace("x=-1;","");
                            sr = lds2.CaseName.Replace(" ", ":") + ";" + sr;
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                        }
                        file.WriteLine("]nf");
                        if (isinglefiles == 1) itemout.Add("]nf");
                    }
                    file.WriteLine("]nlcf");
                    if (isinglefiles == 1) itemout.Add("]nlcf");
                    if (isinglefiles == 1)
                    {
                        string s = filename.Replace(filenameout, "") + "_lcnd.dax";
                        s = System.IO.Path.Combine(fih.DirectoryName, s);
                        using (StreamWriter file2 = new StreamWriter(s, false))
                        {
                            foreach (string s2 in itemout) file2.WriteLine(s2);
                            file2.Close();
                            file2.Dispose();
                        }
                        itemout = new List<string>();
                    }
                    //---
                    sr = "NODAL COMBINED DISPLACEMENTS:";
                    itemFase = sr;
                    file.WriteLine(sr);
                    if (isinglefiles == 1) itemout.Add(sr);

                    for (int iel = 0; iel < modelB.Nodes.Count; iel++)
                    {
                        Node nd = modelB.Nodes[iel];
                        sr = "node " + nd.Label;
                        file.WriteLine(sr);
                        if (isinglefiles == 1) itemout.Add(sr);


                        for (int ic = 0; ic < nCom; ic++)
                        {
                            lds3 = ListCombinations.Values.ElementAt(ic);
                            sr = ListCombinations.Keys.ElementAt(ic) + ":" + ic.ToString() + ";";
                            
                            Displacement d3 = nd.GetNodalDisplacement(lds3);
                            sr = clFunctionGen.Brief_displacement_data_to_line(d3, "", -1, "", 4, ";").Replace("x=-1;","");
                            // Combination rows start with the key with its space turned into a
                            // colon, so combinazione 2 becomes combinazione:2.
                            sr = ListCombinations.Keys.ElementAt(ic).Replace(" ", ":") + ";" + sr;
                            file.WriteLine(sr);
                            if (isinglefiles == 1) itemout.Add(sr);
                        }
                        file.WriteLine("]nf");
                        if (isinglefiles == 1) itemout.Add("]nf");
                    }
                    sr = "]nlcf";
                    file.WriteLine(sr);
                    if (isinglefiles == 1) itemout.Add(sr);
                    if (isinglefiles == 1)
                    {
                        string s = filename.Replace(filenameout, "") + "_ccnd.dax";
                        s = System.IO.Path.Combine(fih.DirectoryName, s);
                        using (StreamWriter file2 = new StreamWriter(s, false))
                        {
                            foreach (string s2 in itemout) file2.WriteLine(s2);
                            file2.Close();
                            file2.Dispose();
                        }
                        itemout = new List<string>();

                    }




                    // Reaching this point means every section was written; the empty string tells
                    // calculate_from_file that writing succeeded.
                    itemFase = "";
                }// end file write
            }



            return itemFase;
        }



       

        
        
        #endregion

        #region "funzioni di eventi da controllo"
        private void testRipetiToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Test entry: runs the calculation on a fixed data file, writing to the output path chosen
        /// by the last Esegui run.
        /// </summary>
        private void mensolaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string filedati = @"C:/Users/user/Dropbox/sw/FEM/testBrief_1.dat";
            importa_calcola_modello(filedati, FileNameDest, true, bopenOut);
        }

        /// <summary>
        /// Same as the entry above, with another fixed data file.
        /// </summary>
        private void campateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string filedati = @"C:/Users/user/Dropbox/sw/FEM/testBrief_2.dat";
            importa_calcola_modello(filedati, FileNameDest, true, bopenOut);
        }

        /// <summary>
        /// Same as the entries above, with a third fixed data file.
        /// </summary>
        private void capriata1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string filedati = @"C:/Users/user/Dropbox/sw/FEM/testBrief_capriata2.dat";
            importa_calcola_modello(filedati, FileNameDest, true, bopenOut);
        }

        /// <summary>
        /// Repeats the whole command-line run with the stored arguments, including the event signal
        /// and, with closeafter:close, the process exit.
        /// </summary>
        private void ripetiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Esegui(ArgsGlob);
        }
        #endregion

        internal class obj_async
        {
            public obj_async()
            {
            }
        }

        /// <summary>
        /// Signature of CommunicateEvent: an action name, a tag and an object.
        /// </summary>
        public delegate void Communicate(string action, string tag, object Obj);
    }
}
