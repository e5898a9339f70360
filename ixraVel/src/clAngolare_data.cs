/*
 * Data classes for the connection components, with file, geometry and XML handling.
 * clAngolare_data picks a bracket type, reads its ETA, material, geometry and fastener list from a
 * text file named after that type, and stops reading at the fastener block chosen by
 * full_fastened. clXepoxData works out plate-group and net beam section values from a clPiastra, a
 * clTrave and explicit arguments, where the arguments win when positive. clPortaPilastro keeps two
 * sets of resistances, can reset either set, and writes its identity and the twelve _espl values
 * to XML attributes and reads them back. clResistenze, clBlocco and clMegaParete_PF only hold
 * values, or build names from numero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Runtime.Remoting.Lifetime;



namespace ixraVel
{
    [Serializable] public class clAngolare_data
    {
        public int numero = 1;
        /// <summary>
        /// The position of a name in tipi is what tipo stores; index 0 stands for no type, and
        /// read_data returns at once while tipo is 0.
        /// </summary>
        public string[] tipi = new string[] {"non selezionato", "55rib", "55", "65rib", "65", "90rib", "90"};
        public int tipo = 0;
        public string tipoS = "";
        public string descrizione = "";
        public string ETA = "";
        public string material = "";
        /// <summary>
        /// The -1 starting values are replaced inside read_data: a connettore_tipo outside the
        /// fastener list becomes 0, and a negative full_fastened becomes 1.
        /// </summary>
        public int connettore_tipo = -1;
        public double connettore_d = -1;
        public double connettore_L = -1;
        public int full_fastened = -1;
        /// <summary>
        /// read_data overwrites rib from the file path on every call, so this starting value of 1
        /// only matters until the first read.
        /// </summary>
        public int rib = 1;
        public string dirFiles = "";
        public string dirDatacsv = "";
        public double trave_b = -1;
        public double trave_h = -1;
        /// <summary>
        /// b, s, L1_o and L2_v are filled from the lines keyed b, s, L1 and L2 in the geometry
        /// section of the data file, and keep their earlier values when a key is absent.
        /// </summary>
        public double b;
        public double s;
        public double L1_o;
        public double L2_v;
        /// <summary>
        /// Maps tipoS to a fixed dimension label; a tipoS that matches no case, including the empty
        /// starting value, gives an empty string.
        /// </summary>
        public string  descr_dim()
        {
            string dim = "";
            switch (tipoS)
            {
                case "55":
                    dim = "70x70x55x2.0";
                    break;
                case "55rib":
                    dim = "70x70x55x2.0 rinf.";
                    break;
                case "65":
                    dim = "90x90x65x2.0";
                    break;
                case "65rib":
                    dim = "90x90x65x2.0 rinf.";
                    break;
                case "90":
                    dim = "100x100x90x2.0";
                    break;
                case "905rib":
                    dim = "100x100x90x2.0 rinf.";
                    break;
                default:
                    break;
            }
            return dim;
        }
        /// <summary>
        /// Each entry holds four strings: display label, diameter text, length text and fastener
        /// kind; connettore_tipo indexes into this list.
        /// </summary>
        public List<string[]> fasteners = new List<string[]>();
        public double[] F1_1_arr;
        public double F1_2;
        public double F23_1;
        public double F23_1_ds;
        public double F23_2;
        public double F23_2_ds;
        public double[] F4_1_arr;
        public double[,] F5_1_matr;
        public double[,] F45_2_matr;
        /// <summary>
        /// Inizializza
        /// </summary>
        public void inizializza(string tipoSx, double trave_bx, double trave_hx)
        {
            trave_b = trave_bx;
            trave_h = trave_hx;
            tipoS = tipoSx;
            // The loop runs through all of tipi and keeps the last match; when tipoSx matches no
            // entry, tipo keeps whatever value it had before.
            for (int t = 0; t < tipi.Length; t++)
            {
                if (tipoS == tipi[t])
                {
                    tipo = t;
                }
            }
            // The message returned by read_data is dropped here, so a missing file or an undefined
            // type leaves the earlier geometry in place without any report.
            read_data();
        }
        /// <summary>
        /// Legge dati angolare da file
        /// </summary>
        public string read_data(string filename = "", string mode="")
        {
            string message = "";
            // This check comes before any file access, so an undefined type never touches the disk
            // and changes neither rib nor the fastener defaults.
            if (tipo == 0) { message = "tipo angolare non definito"; return message; }
            if (filename=="")
            {
                // The default path is StartupPath\files\brackets\<tipoS>.dat, for example
                // files\brackets\65rib.dat when tipoS is "65rib".
                string nomeF = tipoS + ".dat";
                filename = System.IO.Path.Combine(Application.StartupPath, "files");

                filename = System.IO.Path.Combine(filename, "brackets");
                filename = System.IO.Path.Combine(filename, nomeF);
            }
            // A missing file returns a message that contains the full path and leaves all fields
            // as they were; the empty string returned at the end means success.
            if (!System.IO.File.Exists(filename))
            {
                message = "File dati angolare non presente in archivio :\n " + filename;
                return message;
            }
            StreamReader stream = new StreamReader(filename);
            // rib is set here to 1 when the file path contains "rib", else to 0. It
            // therefore depends on the file name, not on the file content.
            rib = filename.Contains("rib") ? 1 : 0;

            //fasteners. aggiungo default
            if (fasteners.Count == 0)
            {
                // The defaults are put in only while the list is empty, so a list read earlier
                // from a file stays in place on later calls that find no fasteners section.
                fasteners = new List<string[]>();
                fasteners.Add(new string[] { "chiodi Anker 4.0x40","4.0","40","chiodo"});
                fasteners.Add(new string[] { "chiodi Anker 4.0x60", "4.0", "60", "chiodo" });
                fasteners.Add(new string[] { "viti speciali 5.0x40", "4.0", "40", "vite" });
                fasteners.Add(new string[] { "viti speciali 5.0x40", "4.0", "40", "vite" });
            }
            // The index is checked against the list as it stands now; a fasteners section further
            // down replaces the list and repeats this check.
            if (connettore_tipo<0 || connettore_tipo>fasteners.Count-1) {connettore_tipo = 0; }
            if(full_fastened<0) {full_fastened = 1; }
            string line = stream.ReadLine();
            while (line!=null)
            {
                // With mode "F" only the fastener/fastened block search below runs, so ETA,
                // material, geometry and the fastener list keep their current values.
                if (mode!="F")
                { 
                    if (line.Trim().StartsWith("ETA:") || line.Trim().StartsWith("ETA :")) 
                    {
                        // Only the text between the first and second colon is kept, trimmed; for
                        // example "ETA : abc" gives "abc", and anything after a second colon is
                        // lost.
                        ETA = line.Split(new char[] { ':' })[1].Trim();
                    }
                    if (line.Trim().StartsWith("material:") || line.Trim().StartsWith("material :"))
                    {
                        material = line.Split(new char[] { ':' })[1].Trim();
                    }
                    if (filename.Contains("rib")) {rib = 1;}
                    // The header must stand alone on its line, apart from surrounding spaces, to
                    // open the geometry section.
                    if (line.Trim() == "geometry")
                    {
                        // At most four following lines are consumed; lines without a colon still
                        // count toward the four and are skipped, and a dashed line that contains a
                        // colon ends the section early.
                        for (int ll = 0; ll < 4; ll++)
                        {
                            line = stream.ReadLine();
                            if(line==null) {break; }
                            // All spaces are removed first, so "L1 : 120" becomes "L1:120" and
                            // splits into the key "L1" and the value "120".
                            line = line.Replace(" ", "");
                            if (line.Contains(":"))
                            {
                                if(line.StartsWith("-----") || line=="")
                                {
                                    break;
                                }
                                string[] sp = line.Split(new char[] { ':' });
                                switch (sp[0])
                                {
                                   case "s":
                                        s = clFunctionsGen.func_converti_string_to_db(sp[1].Trim());
                                        break;
                                    case "b":
                                        b = clFunctionsGen.func_converti_string_to_db(sp[1].Trim());
                                        break;
                                    case "L1":
                                        L1_o = clFunctionsGen.func_converti_string_to_db(sp[1].Trim());
                                        break;
                                    case "L2":
                                        L2_v = clFunctionsGen.func_converti_string_to_db(sp[1].Trim());
                                        break;
                                }
                            }
                        }
                        // End of file inside the geometry block ends the whole read; otherwise the
                        // last geometry line read goes on through the checks below before the next
                        // ReadLine.
                        if (line == null) {  break; }
                    }
                    // Spaces are still removed from line at this point when it comes from the
                    // geometry block, which is why the exact comparison with "fasteners:" works
                    // after that block as well.
                    if (line.Trim() == "fasteners:")
                    {
                        // A fasteners section replaces the default or earlier list entirely rather
                        // than adding to it.
                        fasteners = new List<string[]>();
                        // Up to 100 entries are read; the list ends at an empty line, a dashed
                        // separator or the end of the file.
                        for (int ll = 0; ll < 100; ll++)
                        {
                            line = stream.ReadLine();
                            if (line == null) { break; }
                            line = line.Replace(" ", "");
                            if (line == "" || line.StartsWith("-----")) {break; }
                            line = line.Trim();
                            // After the spaces are removed, one leading dash marks a list item and
                            // is cut off, so "- nail 4.0 x 60" becomes "nail4.0x60".
                            if (line.StartsWith("-")) {line =line.Substring(1,line.Length-1); }
                            line = line.Trim();
                            // This local tipo hides the field of the same name, so the bracket
                            // type index is not changed by reading fasteners.
                            string tipo = "";
                            if (line.Contains("nail")) { tipo = "chiodi Anker"; }
                            // A line that contains both words is labelled as a screw, because this
                            // test runs second; a line with neither word gets an empty kind.
                            if (line.Contains("screw")) { tipo = "viti speciali"; }
                            line = line.Replace("nail", "").Replace("screw", "").Trim();
                            // Worked case: "nail4.0x60" loses "nail", becomes "4.0x60" and splits
                            // into "4.0" and "60", giving the entry {"chiodi Anker 4.0x60", "4.0",
                            // "60", "chiodi Anker"}.
                            string[] vett = line.Split(new char[] { 'x' });
                            string L_str = "";
                            // An item with no 'x' keeps its whole text as the diameter and gets an
                            // empty length.
                            if (vett.Length>1) {L_str = vett[1]; }
                            fasteners.Add(new string[] {tipo+" "+line,vett[0], L_str,tipo});

                        }
                        // The check is repeated because the new list may be shorter than the one
                        // connettore_tipo was chosen from.
                        if (connettore_tipo < 0 || connettore_tipo > fasteners.Count - 1) { connettore_tipo = 0; }
                        // The line that ended the list, empty or dashed, goes on to the fastener:
                        // test below, which it cannot match.
                        if (line == null) { break; }
                    }
                }
                // This test runs in every mode and looks at the line left by the sections above as
                // well as at plain lines.
                if (line.Trim().StartsWith("fastener:"))
                    {
                        string fastenerS = line.Split(new char[] { ':' })[1].Trim();
                        // The line right after a fastener: header is consumed here; the ReadLine
                        // at the bottom of the loop then reads past it.
                        line = stream.ReadLine();
                        if(line== null)
                        {
                            break;
                        }
                        if (line.Trim().StartsWith("fastened:"))
                        {
                            // continua is true when the block does not match the requested
                            // fastening, so the scan goes on; with full_fastened 1 a block marked
                            // "full" stops it, and with full_fastened 0 a block without "full"
                            // stops it. Any other value of full_fastened stops the scan at the
                            // first such block.
                            bool continua = (full_fastened == 1 && !line.Contains("full")) || (full_fastened == 0 && line.Contains("full"));
                            if (!continua)
                            {
                                // The rest of the file is read to the end and then the loop
                                // breaks, so no section after the chosen block changes any field.
                                while(line != null)
                                {
                                    line = stream.ReadLine();
                                }
                                break;
                            }
                        }
                    }
                line = stream.ReadLine();
            }
            // Reaching the end of the file without a match also counts as success and gives an
            // empty string.
            return "";
        }
    }



    [Serializable] public class clXepoxData
    {
        public int esiste = 0;
        // public properties
        //caratteristiche piastra
        public double spess_piastra;
        /// <summary>
        /// show_pg and esiste are only stored here and not read by calcola_caratteristiche.
        /// </summary>
        public int show_pg = 0;
        public double p_h;
        public double p_b;
        public int p_numero;
        public double p_e;     //interasse tra piastre
        public double p_s;
        public double p_d;
        public double p_Wx;
        public double p_Jx;
        public double p_Jy;
        public double p_Jp;
        public string descrizione = "Xepox 40";
        /// <summary>
        /// spessore_resina is added on both sides of each plate to get the slot width fresata_s;
        /// with the default 2.0 and a plate 10 thick the slot is 14.
        /// </summary>
        public double spessore_resina = 2.0;
        public double fresata_s = 0;
        public double w_Wnet = 0;
        public double w_Bnet = 0;
        public double steel_Wx;
        public double steel_fyd;
        public double piastra_d;
        /// <summary>
        /// calcola_caratteristiche always replaces this array with a new one, so callers must not
        /// keep a reference to the old array.
        /// </summary>
        public double[] p_G = new double[2];


        /// <summary>
        /// Each size argument that is zero or negative is taken from piastra when piastra is given.
        /// Without piastra the arguments are used as they stand. The centroid comes from the plate
        /// outline when it has at least three vertices; otherwise it is the middle of p_b by
        /// p_h.
        /// </summary>
        public void calcola_caratteristiche(clPiastra piastra, double fyd, int num_piastre, double piastra_b, double piastra_h, double piastra_s, double piastra_d, clTrave trave) {
            int i = 0;
            p_h = piastra_h;
            if (piastra != null  && piastra_h <= 0) { p_h = piastra.h; }
            p_b = piastra_b;
            if (piastra != null && piastra_b <= 0) { p_b = piastra.b; }
            p_s = piastra_s;
            if (piastra != null && piastra_s <= 0) { p_s = piastra.s; }
            p_numero = num_piastre;
            if (piastra != null  && num_piastre <= 0) { p_numero = piastra.num_piastre; }
            // The rectangle midpoint uses p_b and p_h after the fallback above, and is replaced by
            // the polygon centroid only when the outline has more than two rows.
            p_G = new double[] { p_b / 2, p_h / 2 };
            if (piastra != null && piastra.VertexList!=null && piastra.VertexList.GetLength(0)>2 ) { p_G = clFunctionsGen.geom_bericentro_poligono(piastra.VertexList); }
            //baricentro
            p_d = piastra_d;
            // p_d is measured only when no positive piastra_d is given and a plate exists; in
            // every other case it keeps piastra_d as passed, even when that is zero or negative.
            if (piastra_d<=0 && piastra!=null)
            {
                if (piastra.VertexList != null)
                {
                    double dmax = 0;
                    // p_d becomes the largest distance from p_G to any vertex, rounded to one
                    // decimal; this also runs for an outline of one or two rows, measured from the
                    // rectangle midpoint.
                    for (i = 0; i < piastra.VertexList.GetLength(0); i++)
                    {
                        double dist = Math.Sqrt(Math.Pow(p_G[0] - piastra.VertexList[i,0], 2) + Math.Pow(p_G[1] - piastra.VertexList[i, 1], 2));
                        dmax = Math.Max(dist, dmax);
                    }
                    p_d = Math.Round(dmax, 1);
                }
                else
                {
                    // Without an outline the farthest corner of the b by h rectangle is used; for
                    // b=200 and h=300 the midpoint is (100,150), so dx=100, dy=150 and p_d=180.3.
                    double dx = Math.Max(piastra.b - p_G[0], p_G[0]);
                    double dy = Math.Max(piastra.h - p_G[1], p_G[1]);
                    p_d = Math.Round(Math.Sqrt(dx * dx + dy * dy), 1);
                }
            }
            // Elastic modulus of all plates together about their strong axis; for s=10, two plates
            // and h=300 it is 10*2*300*300/6 = 300000.
            steel_Wx = p_s * p_numero * p_h*p_h/6;
            steel_fyd = fyd;
            // A plate's steel fy is used only when fyd is zero or negative; without a plate
            // steel_fyd stays at fyd as passed.
            if (fyd <= 0 && piastra != null) {steel_fyd = piastra.acciaio.fy;}

            fresata_s = 2 * spessore_resina+p_s;
            w_Bnet = 0;
            if (trave != null)
            {
                // The beam width loses one slot per plate; for b=200, two plates and fresata_s=14,
                // w_Bnet is 200-28 = 172.
                w_Bnet = trave.b - p_numero*fresata_s;
            }
            w_Wnet = 0;
            if (trave != null)
            {
                // w_Wnet is the net width times h squared over six; without a beam both net values
                // stay 0.
                w_Wnet = w_Bnet * trave.h*trave.h/6;
            }
        }
    }

    /// <summary>
    /// calsse dedicata alla componente portapilastro
    /// </summary>
    [Serializable] public class clPortaPilastro
    {
        public int numero = 1;
        public string id_str = "";
        public string codice = "";
        public string produttore = "";
        public string descrizione = "";
        public string note = "";
        public string[] ancoraggi_list = new string[] { "utente","VIN-FIX PRO", "EPO-FIX PLUS", "SKR" };
        /// <summary>Largest spacing of the fasteners across the plate: 200 mm, the upper limit of EC3 Table 3.3.</summary>
        public double interasse_pilastri_max_MAX { get { return 200; } }
        /// <summary>
        /// The default 3 selects "SKR" in ancoraggi_list, and index 0 is the "utente" entry.
        /// </summary>
        public int ancoraggio_index = 3;
        public int id;
        /// <summary>
        /// The twelve values from R1tk_steel to M45k_timber form the input set; they are neither
        /// read from nor written to XML by this class.
        /// </summary>
        public double Bsmin;
        public double R1tk_steel;
        public double R1ck_steel;
        public double R1tk_timber;
        public double R1ck_timber;
        public double R23k_steel;
        public double R45k_steel;
        public double R23k_timber;
        public double R45k_timber;
        public double M23k_steel;
        public double M45k_steel;
        public double M23k_timber;
        public double M45k_timber;
        //Resistenze
        public double R1tk_steel_espl = -1;
        public double R1ck_steel_espl = -1;
        public double R1tk_timber_espl = -1;
        public double R1ck_timber_espl = -1;
        public double R23k_steel_espl = -1;
        public double R45k_steel_espl = -1;
        public double R23k_timber_espl = -1;
        public double R45k_timber_espl = -1;
        public double M23k_steel_espl = -1;
        public double M45k_steel_espl = -1;
        public double M23k_timber_espl = -1;
        public double M45k_timber_espl = -1;


        /// <summary>
        /// mode 0 clears both sets, mode 1 sets only the input set to 0, and mode 2 puts only the
        /// _espl set back to -1; any negative mode clears only the inputs, and a mode above 2
        /// changes nothing.
        /// </summary>
        public void resistenze_reset(int mode)
        {
            //mode=0..azzera input ed output
            // <2 input
            // 2 output
            if (mode < 2)
            {
                R1tk_steel = 0;
                R1ck_steel = 0;
                R1tk_timber = 0;
                R1ck_timber = 0;
                R23k_steel = 0;
                R45k_steel = 0;
                R23k_timber = 0;
                R45k_timber = 0;
                M23k_steel = 0;
                M45k_steel = 0;
                M23k_timber = 0;
                M45k_timber = 0;
            }
            if (mode == 0 || mode == 2)
            {
                R1tk_steel_espl = -1;
                R1ck_steel_espl = -1;
                R1tk_timber_espl = -1;
                R1ck_timber_espl = -1;
                R23k_steel_espl = -1;
                R45k_steel_espl = -1;
                R23k_timber_espl = -1;
                R45k_timber_espl = -1;
                M23k_steel_espl = -1;
                M45k_steel_espl = -1;
                M23k_timber_espl = -1;
                M45k_timber_espl = -1;
            }
        }

        public void xml_read(XmlNode xN)
        {
            // Each attribute is read only when present, so values missing from the node keep their
            // current or default values instead of being reset.
            if (xN == null) { return; }
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    // A value that fails to convert shows a message box and reading goes on with
                    // the next attribute, leaving numero unchanged.
                    numero = clFunctionsGen.func_converti_string_to_int(
                        xN.Attributes.GetNamedItem("numero").Value);
                }

                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco piastre.\n Errore in fase di lettura" + ".\n\n" + err.Message);
                }
            }
            // Failures on the text attributes and on ancoraggio_index are ignored without any
            // message, while numero, id and every _espl value show a message box.
            if (xN.Attributes.GetNamedItem("codice") != null)
            {
                try
                {
                    codice = xN.Attributes.GetNamedItem("codice").Value;
                }
                catch { }
            }

            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch { }
            }
            //produttore
            if (xN.Attributes.GetNamedItem("produttore") != null)
            {
                try
                {
                    produttore = xN.Attributes.GetNamedItem("produttore").Value;
                }
                catch { }
            }
            if (xN.Attributes.GetNamedItem("id_str") != null)
            {
                try
                {
                    id_str = xN.Attributes.GetNamedItem("id_str").Value;
                }
                catch { }
            }
            if (xN.Attributes.GetNamedItem("ancoraggio_index") != null)
            {
                try
                {
                    ancoraggio_index = clFunctionsGen.func_converti_string_to_int(
                        xN.Attributes.GetNamedItem("ancoraggio_index").Value);
                }
                catch { }
            }
            if (xN.Attributes.GetNamedItem("id") != null)
            {
                try
                {
                    id = clFunctionsGen.func_converti_string_to_int(
                        xN.Attributes.GetNamedItem("id").Value);
                }

                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del blocco piastre.\n Errore in fase di lettura" + ".\n\n" + err.Message);
                }
            }
            // The _espl attributes are read in a different order from the one xml_write uses; XML
            // attribute lookup is by name, so the order has no effect.
            if (xN.Attributes.GetNamedItem("R1ck_steel_espl") != null)
            {
                try
                {
                    R1ck_steel_espl = clFunctionsGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("R1ck_steel_espl").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del portapilastri.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("M23k_steel_espl") != null)
            {
                try
                {
                    M23k_steel_espl = clFunctionsGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("M23k_steel_espl").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del portapilastri.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("M45k_steel_espl") != null)
            {
                try
                {
                    M45k_steel_espl = clFunctionsGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("M45k_steel_espl").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del portapilastri.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("M23k_timber_espl") != null)
            {
                try
                {
                    M23k_timber_espl = clFunctionsGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("M23k_timber_espl").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del portapilastri.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("M45k_timber_espl") != null)
            {
                try
                {
                    M45k_timber_espl = clFunctionsGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("M45k_timber_espl").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del portapilastri.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("R1ck_timber_espl") != null)
            {
                try
                {
                    R1ck_timber_espl = clFunctionsGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("R1ck_timber_espl").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del portapilastri.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("R1tk_steel_espl") != null)
            {
                try
                {
                    R1tk_steel_espl = clFunctionsGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("R1tk_steel_espl").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del portapilastri.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("R1tk_timber_espl") != null)
            {
                try
                {
                    R1tk_timber_espl = clFunctionsGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("R1tk_timber_espl").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del portapilastri.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("R23k_steel_espl") != null)
            {
                try
                {
                    R23k_steel_espl = clFunctionsGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("R23k_steel_espl").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del portapilastri.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("R23k_timber_espl") != null)
            {
                try
                {
                    R23k_timber_espl = clFunctionsGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("R23k_timber_espl").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del portapilastri.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("R45k_steel_espl") != null)
            {
                try
                {
                    R45k_steel_espl = clFunctionsGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("R45k_steel_espl").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del portapilastri.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("R45k_timber_espl") != null)
            {
                try
                {
                    R45k_timber_espl = clFunctionsGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("R45k_timber_espl").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del portapilastri.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
        }


        /// <summary>
        /// Builds a portapilastro element with the identity attributes and the twelve _espl values
        /// as text; the element is created by xDoc but not appended, so the caller must insert the
        /// returned node.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode xB = xDoc.CreateElement("portapilastro");
            ((XmlElement)xB).SetAttribute("numero", numero.ToString());
            ((XmlElement)xB).SetAttribute("id", id.ToString());
            ((XmlElement)xB).SetAttribute("id_str", id_str);
            ((XmlElement)xB).SetAttribute("descrizione", descrizione);
            ((XmlElement)xB).SetAttribute("produttore", produttore);
            ((XmlElement)xB).SetAttribute("codice", codice);
            ((XmlElement)xB).SetAttribute("ancoraggio_index", ancoraggio_index.ToString());


            ((XmlElement)xB).SetAttribute("R1tk_steel_espl", R1tk_steel_espl.ToString());
            ((XmlElement)xB).SetAttribute("R1ck_steel_espl", R1ck_steel_espl.ToString());
            ((XmlElement)xB).SetAttribute("R1tk_timber_espl", R1tk_timber_espl.ToString());
            ((XmlElement)xB).SetAttribute("R1ck_timber_espl", R1ck_timber_espl.ToString());
            ((XmlElement)xB).SetAttribute("R23k_steel_espl", R23k_steel_espl.ToString());
            ((XmlElement)xB).SetAttribute("R45k_steel_espl", R45k_steel_espl.ToString());
            ((XmlElement)xB).SetAttribute("R23k_timber_espl", R23k_timber_espl.ToString());
            ((XmlElement)xB).SetAttribute("R45k_timber_espl", R45k_timber_espl.ToString());
            ((XmlElement)xB).SetAttribute("M23k_steel_espl", M23k_steel_espl.ToString());
            ((XmlElement)xB).SetAttribute("M45k_steel_espl", M45k_steel_espl.ToString());
            ((XmlElement)xB).SetAttribute("M23k_timber_espl", M23k_timber_espl.ToString());
            ((XmlElement)xB).SetAttribute("M45k_timber_espl", M45k_timber_espl.ToString());
            // Numbers are written with ToString in the current culture, so reading them back
            // depends on func_converti_string_to_db handling that same format.
            return xB;
        }
    }
    /// <summary>
    /// classe dedicata alle resistenze
    /// </summary>
    [Serializable] public class clResistenze
    {
        //per il legno
        public double Nrk_wood;
        public double VxRk_wood;
        public double VyRk_wood;
        public double MxRk_wood;
        public double MyRk_wood;
        public double MzRk_wood;
        public double R1k_wood;
        public double R23k_wood;
        public double R45k_wood;
        //per accaio
        public double Nrk_steel;
        public double VxRk_steel;
        public double VyRk_steel;
        public double MxRk_steel;
        public double MyRk_steel;
        public double MzRk_steel;
        /// <summary>
        /// gm_steel is the only field in this class with a non-zero starting value; all other
        /// resistances start at 0.
        /// </summary>
        public double gm_steel = 1.25;
        public double R1k_steel;
        public double R23k_steel;
        public double R45k_steel;
    }


    /// <summary>
    /// classe dedicata alla gestione dell'elenco blocchi della parete tralicciata
    /// </summary>
    public class clBlocco
    {
        public int numero = 0;
        public int categoria;
        public string nome = "";
        public string descrizione = "";
        public string blkname2D = "";
        public string blkname_top = "";
        /// <summary>
        /// categorie holds two names, and categoria is stored apart from it as a plain integer.
        /// </summary>
        public string[] categorie = new string[] { "vite", "chiodo" };
        public double scalad = 1;
        public double scalaL = 1;
        /// <summary>
        /// Pin is a two-element point, while scalad, scalaL and Rot start at 1, 1 and 0.
        /// </summary>
        public double[] Pin = new double[2];
        public double Rot = 0;
    }
    public class clMegaParete_PF
    {
        public int numero;
        public int piano;
        public int allineamento;
        private string _nome;
        public string nome
        {
            // The getter rebuilds the name from numero on every read and overwrites _nome, so a
            // value given to the setter is lost on the next read; numero 3 gives "parete_pf-3".
            get { _nome = "parete_pf-" + numero.ToString(); return _nome; }
            set { _nome = value; }
        }
        public string blk3Dname
        {
            get { return "blk_Mparete_PF_3D_" + numero.ToString(); }
            // The block name setters discard their value, so these names always follow numero.
            set { }
        }
        public string blk2Dname_front
        {
            get { return "blk_Mparete_PF_2D_front_" + numero.ToString(); }
            set { }
        }
        public string blk2Dname_laterale
        {
            get { return "blk_Mparete_PF_2D_laterale_" + numero.ToString(); }
            set { }
        }
        public string descrizione = "";
        public string tag = "";
        /// <summary>
        /// The list starts empty and is created with the object, so it is never null unless it is
        /// replaced.
        /// </summary>
        public List<clParete_PlatformFrame> Pareti = new List<clParete_PlatformFrame>();
    }

}
