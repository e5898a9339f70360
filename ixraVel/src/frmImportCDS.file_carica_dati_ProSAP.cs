/*
 * Reads a structural-analysis report, exported as tab-separated text, and writes its tables into
 * the project's temporary XML data file. The single method first hands the chosen report to
 * file_RTF_txt, which is given a temporary text file name. It then loads or creates the XML and
 * removes the sections that the chosen mode will import again. Next it scans the text line by line
 * and recognises each table by its exact tab-separated header. Materials, sections, 3D nodes,
 * members, load conditions, load combinations, calculation-combination coefficients and member
 * forces become XML elements, and conditions and combinations are also collected in the form's
 * lists. Tables are matched in a fixed order, so later tables depend on earlier ones. At the end
 * the XML is saved, the temporary text is deleted and the form's setup routines run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// modo selects the pass. "input" or "" reads the report in fileSwGen and replaces every
        /// imported section. "sollecitazioni" reads fileSwGen_Sollecitazioni and replaces only the
        /// member forces, keeping materials, geometry and load data from an earlier input pass. Any
        /// other value reads fileSwGen and removes nothing first. The method returns early, with
        /// the XML file untouched, when conversion fails, when the text file does not exist, or
        /// when force mode finds no XML file.
        /// </summary>
        private void file_carica_dati_ProSAP(string modo)
        {
            //          Simbologia per la lettura dell’ archivio Materiali 
            //Id Tipo/Note   Young Poisson G Gamma    Alfa        
            //1 GL24h legno     11100.00    0.00    3150.00 0.00      0.0000     
            //2 IPE 200     210000.00   0.30    80750.00    78.50   0.0000 

            //          Simbologia per la lettura dell’ archivio Sezioni 
            //Id    Tipo    Area    A V2    A V3    Jt  J 2-2   J 3-3   W 2-2   W 3-3   Wp 2-2  Wp 3-3  
            //        cm2 cm2 cm2 cm4 cm4 cm4 cm3 cm3 cm3 cm3
            //1 Rettangolare Verticale, b = 14 e h = 22 308.0000 258.5000 256.6667 1424.1739 12673.3333 9238.6667 1150.6667 825.6667 1679.3333 1213.3333
            //2 IPN 100  17.0000 13.5829 12.5000 3.4324 245.9433 783.3333 49.0267 41.1667 120.0000 77.5000    

            //          Simbologia per la lettura dell’ archivio Nodi 3D 
            //Nodo X   Y   Z   
            //1  0.0   0.0 0.0 
            //2  5.0   0.0 0.0

            //          Simbologia per la lettura dell’ archivio Aste/Elementi 
            //Elem.   Note Nodo I  Nodo J  Mat.    Sez. Rotaz. Svincolo I  Svincolo J
            //1   Asta 1  1   2   1   1   0.00 Sconnesso  Sconnesso

            //          Simbologia per la lettura delle Condizioni di Carico 
            //CDC   Sigla Id   Note 
            //1 G1 I peso struttura lignea     Perm.
            //2 G2 I peso copertura+arcareccioni   Perm.
            //3 Neve 1     n. nevicate 50
            //4 Vento 1    n. raffiche giorno 120
            //5 Sisma +X   *+X color="Red">* 
            //6 Sisma -X   *-X color="Red">* 



            //          Simbologia per la lettura delle Combinazioni di Carico 
            //Cmb   Tipo Sigla Id   effetto P-delta     Coeff. CDC 1/5    Coeff. CDC 2/6    Coeff. CDC 3/7    Coeff. CDC 4/8    Coeff. CDC 9...   Coeff. CDC 10...  
            //  1   SLE R     1.0000    1.0000    1.0000    1.0000    1.0000    1.0000    1.0000    1.0000
            //  2   SLE R     1.0000    1.0000    0.5000    1.0000    0.0000    0.0000    0.0000    0.0000

            //          Simbologia per la lettura dei tabulati delle Combinazioni di Calcolo 
            //Cmb   Note CDC 1/15... CDC 2/16... CDC 3/17... CDC 4/18... CDC 5/19... CDC 6/20...
            //1 Peso prop 1.0000 0.0000 0.0000 0.0000 0.0000 0.0000
            //2 Peso prop / -vx 1.0000 0.0000 0.0000 0.0000 0.0000 0.0000
            //3 Peso prop / vx 1.0000 0.0000 0.0000 0.0000 0.0000 0.0000
            //4 Peso prop / v2 1.0000 0.0000 0.0000 0.0000 0.0000 0.0000
            //5 Peso prop / -v2 1.0000 0.0000 0.0000 0.0000 0.0000 0.0000
            //6 Peso prop / v3 1.0000 0.0000 0.0000 0.0000 0.0000 0.0000
            //7 Peso prop / -v3 1.0000 0.0000 0.0000 0.0000 0.0000 0.0000
            //Continua su pagina successiva


            //            CDC 7/21...   CDC 8/22...   CDC 9/23... CDC 10/24...    CDC 11/25... CDC 12/26... 
            //1 0.0000  0.0000  0.0000  0.0000  0.0000  0.0000
            //2 0.0000  0.0000  0.0000  0.0000  0.0000  0.0000
            //3 0.0000  0.0000  0.0000  0.0000  0.0000  0.0000
            //4 0.0000  0.0000  0.0000  0.0000  0.0000  0.0000
            //5 0.0000  0.0000  0.0000  0.0000  0.0000  0.0000
            //6 0.0000  0.0000  0.0000  0.0000  0.0000  0.0000
            //7 0.0000  0.0000  0.0000  0.0000  0.0000  0.0000

            Random rnd = new Random();
            // A random number from 0 to 99999 lowers the chance that the temporary text name
            // matches a file already in the folder.
            int rnd_calcolato = rnd.Next(0, 100000);
            // The temporary name is fileDat without its extension, plus a fixed suffix, the random
            // number and ".dat". For example, prog.dat with the number 4821 gives a name that
            // starts with prog_ and ends with _4821.dat, in the same folder as fileDat.
            string fileDat1 = Path.ChangeExtension(fileDat, null) + "_ProSAP_" + rnd_calcolato.ToString() + ".dat";



            // The status label stays visible after this method; its text is replaced with the
            // finished message near the end.
            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe ProSAP - " + fileSwGen + " in corso....";

            // fileRTF keeps the report actually read. It is later written to ROOT as the fileRTF
            // attribute, so the XML records its source.
            fileRTF = fileSwGen;
            if (modo == "sollecitazioni")
                fileRTF = fileSwGen_Sollecitazioni;
            // file_RTF_txt receives the report and the temporary name. A negative return ends the
            // import before the XML file is opened, so nothing is changed.
            int ret_f = file_RTF_txt(fileRTF, fileDat1);
            if (ret_f < 0)
                return;

            string fileDataPath1 = fileDat1;
            // Even after a non-negative return, parsing needs the temporary text file to exist.
            // Without it the user is warned and the XML stays untouched.
            if (!File.Exists(fileDataPath1))
            {
                MessageBox.Show("Impossibile leggere il file " + fileDataPath1, "warning");
                return;
            }


            StreamReader sr = new StreamReader(fileDataPath1);
            try { sr.Close(); sr.Dispose(); }
            catch { }
            // se non ho errori  procedo alla lettura del file dati
            sr = new StreamReader(fileDataPath1);
            try
            {
                sr.Dispose();
                sr = new StreamReader(fileDataPath1);

            }
            catch (Exception e1x)
            {
                MessageBox.Show("impossibile aprire il file di testo per dati Pro_SAP. \n" + e1x.Message);
            }
            // These locals are shared by every table block below. i1 is the column shift: 1 when a
            // table's lines start with an empty tab field, else 0. inc and j1 are reused counters.
            // loop_ok1 is set true but never false, so each table loop ends only through a break.
            string strLine1 = "";
            string[] vec1;
            string[] vec1_u;
            string sottostr;
            bool loop_ok1;

            XmlNode nodeRoot, nodeTemp, nodeTemp1;
            XmlNode arrTemp1, arrTemp2;
            string strx, stry, strz;
            XmlDocument X_doc;
            XmlNode arrTemp;
            int ii1, i1, k1, inc_riga;
            double d1, d2;
            string[] vecMod_u;

            //***************************************
            // verifica  file xml temporaneo per i dati di input
            string fileXmlDati = fileXmlSwGen_temp;
            X_doc = new XmlDocument();
            // Force mode never creates the file. Without a prior input pass it stops with a
            // message.
            if (!File.Exists(fileXmlDati) && modo == "sollecitazioni")
            {
                MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
                return;
            }
            // In the other modes a missing file is created by crea_xmlDatiCDS and then checked
            // again; if it still does not exist, the import stops.
            if (!File.Exists(fileXmlDati))
                crea_xmlDatiCDS();
            if (!File.Exists(fileXmlDati))
            {
                MessageBox.Show("Impossibile creare il file di dati Pro_SAP");
                return;
            }

            // apro il file xml dati geometrici generali
            X_doc.Load(fileXmlDati);
            // A file without a ROOT element gets one, so every later lookup and append on nodeRoot
            // has a parent to work on.
            nodeRoot = X_doc.SelectSingleNode("ROOT");
            if (nodeRoot == null)
            {
                nodeRoot = X_doc.CreateElement("ROOT");
                X_doc.AppendChild(nodeRoot);
            }
            ((XmlElement)nodeRoot).SetAttribute("fileRTF", fileRTF);
            ((XmlElement)nodeRoot).SetAttribute("sw", "ProSAP");

            string scc;
            int j1;
            double scc_val;
            //***************************************
            // leggo i dati dal file e li scrivo nel file xml
            string[] veci;
            string descrizione;
            string nomi;
            double cdb, caratt, medio, inerzia;
            scc = "";
            i1 = 0;
            j1 = 0;
            scc_val = 0;

            // The reaction summary is replaced by an empty 8 by 3 array. Row 0 holds the unit, and
            // rows 1 to 7 hold value, node and combination for Fx, Fy, Fxy, Fz, Mx, My and Mz, in
            // the order written to REAZIONI_VINCOLARI at the end.
            Reazioni_Vincolari_Max = new string[8, 3];
            Reazione_Vincolare_Max = new clCarico();

            // Both combination lists start empty on every call. CombinazioniCarichi gets one
            // clCarico per kept SLU combination, and ListCoeffCombinazioni is filled from mList1
            // after the scan.
            CombinazioniCarichi.Clear();
            ListCoeffCombinazioni = new List<clCombinazioneCarico>();

            clCarico car1 = new clCarico();
            // mList1 gets one list per non-seismic row of the calculation-combination table. Its
            // first value is the combination number and the rest are that row's condition
            // coefficients, continuation lines included. mQda1 is the list currently being filled.
            List<List<double>> mList1 = new List<List<double>>();
            List<double> mQda1 = new List<double>();
            int inc = 0;

            //***************************************
            // elimino i dati letti in precedenza
            if (modo == "input" || modo == "")
            {
                string[] elenco_nodi = { "ARCHIVIO_MATERIALI", "ARCHIVIO_SEZIONI", "NODI3D", "ASTE",
                    xCondizioni_name, xCombinazioni_name, "COMBINAZIONI_CALCOLO_TAB", "CARATTERISTICHE_COMBINATE_ASTE" };
                foreach (string nome_nodo in elenco_nodi)
                {
                    arrTemp = nodeRoot.SelectSingleNode(nome_nodo);
                    if (arrTemp != null)
                        arrTemp.ParentNode.RemoveChild(arrTemp);
                }
            }
            // Force mode removes only the member force section and leaves the rest of the earlier
            // import in place.
            if (modo == "sollecitazioni")
            {
                arrTemp = nodeRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                if (arrTemp != null)
                    arrTemp.ParentNode.RemoveChild(arrTemp);
            }

            // per assi ausilio
            int riferimento_assi = frmMain.Progetto.stampe_import_riferimenti_assi;
            // fileRTF is reused here for the path of a help document in the application's help
            // folder, after ROOT has already stored the report path. The document is loaded into
            // RTB1 only if it exists.
            fileRTF = System.IO.Path.Combine(Application.StartupPath, "help");
            fileRTF = System.IO.Path.Combine(fileRTF, "Sistema_riferimento_import_Pro_SAP.rtf");
            if (File.Exists(fileRTF))
                RTB1.LoadFile(fileRTF);

            // aggiungi_comb_sism holds the user's answer for combinations without a type label. -1
            // means not asked; 1 means SLU rows after SLE rows are treated as seismic; 2 means
            // they are treated as non-seismic; 0 means further SLU rows are skipped.
            int aggiungi_comb_sism = -1;
            // presenza_SLU becomes 1 once any row whose type contains SLE has been seen. Under
            // answer 1, the SLU rows after that point are marked seismic.
            int presenza_SLU = 0;
            try
            {
                // The outer loop tests the current line against each table header in a fixed
                // order. The order is: materials (two layouts), sections, nodes, members (two
                // layouts), load conditions, load combinations, calculation combinations, member
                // forces.
                strLine1 = sr.ReadLine();
                // A table block ends with strLine1 on the line that closed it, so a header on that
                // line is still found if its table comes later in the order. The read at the
                // bottom of the loop then moves on, so a header belonging to an earlier table in
                // the order would be passed over.
                while (strLine1 != null)
                {
                    //*********************************
                    //***   Simbologia per la lettura dell’ archivio Materiali  
                    //Id Tipo/Note Young Poisson G Gamma Alfa  

                    if (strLine1.Contains("Id\tTipo / Note\t\tYoung\tPoisson\tG\tGamma\tAlfa"))
                    {
                        vec1_u = strLine1.Split('\t');
                        // leggo una riga
                        strLine1 = sr.ReadLine();
                        // The line right after the header carries units, not data. For this
                        // layout, the data rows start on the line after it.
                        vec1 = strLine1.Split('\t');
                        // scrivo nel file XML

                        //prendo il primo nodo corrispondente al percorso
                        arrTemp = nodeRoot.SelectSingleNode("ARCHIVIO_MATERIALI");
                        if (arrTemp == null)
                        {
                            arrTemp = X_doc.CreateElement("ARCHIVIO_MATERIALI");
                            nodeRoot.AppendChild(arrTemp);
                        }

                        // i1 becomes 1 when the units line starts with an empty field, which is
                        // taken to mean every data row also starts with one. Rows are shifted by
                        // Skip(i1) before their fields are read.
                        i1 = 0;
                        if (vec1[0].Trim() == "") i1 = 1;
                        stry = "";
                        try
                        {
                            // Field 2 of the units line is stored unchanged as UM. A line with
                            // fewer than three fields shows a warning and leaves UM empty.
                            stry = vec1[2];
                        }
                        catch 
                        {
                            MessageBox.Show("Impossibile leggere l'unita di misura dell'archivio materiali");
                        }
                        ((XmlElement)arrTemp).SetAttribute("UM", stry);

                        vec1 = strLine1.Split('\t');


                        loop_ok1 = true;
                        inc = 0;
                        while (loop_ok1)
                        {
                            strLine1 = sr.ReadLine();
                            // A missing line, or one under 5 characters, closes the table; so does
                            // a line with fewer than 9 tab fields.
                            if (strLine1 == null || strLine1.Length < 5)
                                break;
                            vec1 = strLine1.Split('\t');
                            if (vec1.Length < 9)
                                break;
                            // Dropping the leading empty field makes index 0 the id and index 1
                            // the description, whatever the shift.
                            vec1 = vec1.Skip(i1).ToArray();
                            if (vec1[0].Trim() != "")
                            {
                                try
                                {
                                    // Each row with an id becomes a materiale element. numero,
                                    // descrizione and tipo are set before the class search, so a
                                    // failure during the search still leaves them in the XML.
                                    nodeTemp = X_doc.CreateElement("materiale");
                                    arrTemp.AppendChild(nodeTemp);

                                    ((XmlElement)nodeTemp).SetAttribute("numero", vec1[0].Trim());
                                    strx = vec1[1].Trim();
                                    ((XmlElement)nodeTemp).SetAttribute("descrizione", vec1[1].Trim());
                                    strz = "";
                                    // tipo is "legno" when the description contains legno in any
                                    // case. Other materials get an empty tipo and an empty classe.
                                    if (strx.ToLower().Contains("legno"))
                                        strz = "legno";
                                    ((XmlElement)nodeTemp).SetAttribute("tipo", strz);

                                    //****************************
                                    // provo a determinare la classe del legno dalla descrizione
                                    stry = "";
                                    if (strz == "legno")
                                    {
                                        // First guess: the last word before any '-' in the
                                        // description. For example, "GL24h legno - lamellare"
                                        // gives "legno", which must equal an archive class
                                        // exactly, case included.
                                        vecMod_u = strx.Split('-');
                                        vecMod_u = vecMod_u[0].Trim().Split(' ');
                                        strx = vecMod_u[vecMod_u.Length - 1];
                                        stry = strx;

                                        bool trovato = false;
                                        // The archive searched is frmMain.ArchivioMaterialeLegno,
                                        // and every search here takes the first entry that fits,
                                        // in archive order.
                                        foreach(clMaterialeLegno mat1 in frmMain.ArchivioMaterialeLegno)
                                        {
                                            if(mat1.classe==strx)
                                            {
                                                trovato=true;
                                                break;
                                            }
                                        }

                                        // non trovo la classe inserita automaticamente dalla stampa
                                        if(!trovato)
                                        {
                                            // Second guess: any word of the same part that starts
                                            // with c, gl or d, compared with archive classes
                                            // ignoring case. For example, "gl24h" matches an
                                            // archive class GL24h, and stry takes the archive
                                            // spelling.
                                            for (j1 = 0; j1 < vecMod_u.Length; j1++)
                                            {
                                                strx = vecMod_u[j1].Trim().ToLower();
                                                if (strx == "")
                                                    continue;
                                                if (strx.StartsWith("c") ||
                                                    strx.StartsWith("gl") || strx.StartsWith("d"))
                                                {
                                                    foreach(clMaterialeLegno mat1 in frmMain.ArchivioMaterialeLegno)
                                                    {
                                                        if (mat1.classe.ToLower()==strx)
                                                        {
                                                            stry = mat1.classe;
                                                            trovato=true;
                                                            break;
                                                        }
                                                    }
                                                    if (trovato)    // trovato classe
                                                        break;
                                                }
                                            }
                                        }
                                        // provo a cercara la classe nella stringa del materiale intera
                                        if (!trovato)
                                        {
                                            // Third guess: the whole description, spaces removed
                                            // and lowercased, searched for any non-blank archive
                                            // class name as a substring. For example, "Legno GL
                                            // 24h" becomes "legnogl24h", which contains "gl24h".
                                            strx = vec1[1].Trim().Replace(" ", "").ToLower();
                                            foreach (clMaterialeLegno mat1 in frmMain.ArchivioMaterialeLegno)
                                            {
                                                if (mat1.classe.ToLower().Trim() != "" && strx.Contains(mat1.classe.ToLower()))
                                                {
                                                    stry = mat1.classe;
                                                    trovato = true;
                                                    break;
                                                }
                                            }
                                        }

                                        // non trovo la classe legno
                                        if (!trovato)
                                        {
                                            // With no match, the class falls back to GL24h and the
                                            // user is warned; the row is still imported.
                                            stry = "GL24h";
                                            strx = "Attenzione! non è stato possibile determinare la classe del materiale legno : "; 
                                            strx += vec1[1].Trim() + "\n\n Verrà assegnata in automatico la classe Gl24h di default.\n Sarà possibile modificare successivamente la classe nella definizione delle caratteristiche delle aste nelle singole unioni";
                                             MessageBox.Show(strx, 
                                                 "WARNING : classe legno non definita",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                                        }
                                    }

                                    ((XmlElement)nodeTemp).SetAttribute("classe", stry);
                                }
                                catch (Exception eee)
                                {
                                    // An error on one row is reported and the loop goes on with
                                    // the next line. The element appended before the error stays
                                    // in the XML.
                                    MessageBox.Show("impossibile leggere l'archivio materiali \n" + eee.Message);
                                }
                            }
                            else
                            {
                                // fine archivio
                                strLine1 = sr.ReadLine();
                                // An empty id field marks the end of the archive. One more line is
                                // read; a short or missing one ends the table, otherwise that line
                                // is skipped because the loop reads again at its top.
                                if (strLine1 == null || strLine1.Length < 5)
                                    break;
                            }
                        }
                    }
                    // A block that reaches the end of the file leaves strLine1 null, which ends
                    // the outer loop here and at each later check.
                    if (strLine1 == null)
                        break;

                    //*********************************
                    //Simbologia per la lettura dell’ archivio Materiali 
                    //Id Tipo/Note V. caratt. V. medio Young Poisson G Gamma Alfa

                    if (strLine1.Contains("Id\tTipo / Note\tV. caratt.\tV. medio\tYoung\tPoisson\tG\tGamma\tAlfa"))
                    {
                        vec1_u = strLine1.Split('\t');

                        // leggo una riga
                        strLine1 = sr.ReadLine();
                        vec1 = strLine1.Split('\t');
                        // scrivo nel file XML

                        //prendo il primo nodo corrispondente al percorso
                        arrTemp = nodeRoot.SelectSingleNode("ARCHIVIO_MATERIALI");
                        if (arrTemp == null)
                        {
                            arrTemp = X_doc.CreateElement("ARCHIVIO_MATERIALI");
                            nodeRoot.AppendChild(arrTemp);
                        }

                        // The units line is handled as in the first material layout. This layout
                        // has two extra value columns, but rows still need at least 9 fields.
                        i1 = 0;
                        if (vec1[0].Trim() == "") i1 = 1;
                        stry = "";
                        try
                        {
                            stry = vec1[2];
                        }
                        catch
                        {
                            MessageBox.Show("Impossibile leggere l'unita di misura dell'archivio materiali");
                        }
                        ((XmlElement)arrTemp).SetAttribute("UM", stry);

                        vec1 = strLine1.Split('\t');


                        loop_ok1 = true;
                        inc = 0;
                        while (loop_ok1)
                        {
                            strLine1 = sr.ReadLine();
                            if (strLine1 == null || strLine1.Length < 5)
                                break;
                            vec1_u = strLine1.Split('\t');
                            // Rows are split into vec1_u, leaving vec1 as the units line. Unlike
                            // the first layout, a row with an empty id does not end the table; the
                            // loop simply reads on.
                            if (vec1_u.Length < 9)
                                break;
                            vec1_u = vec1_u.Skip(i1).ToArray();
                            if (vec1_u[0].Trim() != "")
                            {
                                try
                                {
                                    nodeTemp = X_doc.CreateElement("materiale");
                                    arrTemp.AppendChild(nodeTemp);

                                    ((XmlElement)nodeTemp).SetAttribute("numero", vec1_u[0].Trim());
                                    strx = vec1_u[1].Trim();
                                    ((XmlElement)nodeTemp).SetAttribute("descrizione", vec1_u[1].Trim());
                                    strz = "";
                                    if (strx.ToLower().Contains("legno"))
                                        strz = "legno";
                                    ((XmlElement)nodeTemp).SetAttribute("tipo", strz);

                                    //****************************
                                    // provo a determinare la classe del legno dalla descrizione
                                    stry = "";
                                    // Descriptions containing pannell keep tipo legno but get no
                                    // class search, so their classe is empty.
                                    if (strz == "legno" && !vec1_u[1].ToLower().Contains("pannell"))
                                    {
                                        // Hyphens become spaces so that every word of the
                                        // description is tried, not just the part before the first
                                        // '-'. For example, "C24-legno" yields "C24" and "legno".
                                        strx=strx.Replace("-"," ");
                                        vecMod_u = strx.Split(' ');
                                        stry = "";

                                        bool trovato = false;
                                        bool trovato1 = false;

                                        // trovato1 flags a description that names baubuche. After
                                        // that, only words that themselves contain baubuche are
                                        // compared with the archive, so a word such as c24 cannot
                                        // pick a class for such a material.
                                        if (strx.ToLower().Contains("baubuche"))
                                            trovato1 = true;
                                        
                                        for (j1 = 0; j1 < vecMod_u.Length; j1++)
                                        {
                                            strx = vecMod_u[j1].Trim().ToLower();
                                            if (strx == "")
                                                continue;
                                            // Only words starting with c, gl or d are compared,
                                            // ignoring case, and the archive spelling is stored.
                                            if (strx.StartsWith("c") ||
                                                strx.StartsWith("gl") || strx.StartsWith("d"))
                                            {
                                                foreach (clMaterialeLegno mat1 in frmMain.ArchivioMaterialeLegno)
                                                {
                                                    if (strx.Contains("baubuche") || !trovato1)
                                                        if (mat1.classe.ToLower() == strx)
                                                        {
                                                            stry = mat1.classe;
                                                            trovato = true;
                                                            break;
                                                        }
                                                }
                                                if (trovato)    // trovato classe
                                                    break;
                                            }
                                        }

                                        // provo a cercara la classe nella stringa del materiale intera
                                        if (vec1_u[1].ToLower().Contains("baubuche") && !trovato)
                                        {
                                            // For a baubuche description still unmatched, the user
                                            // is asked about each archive class containing
                                            // baubuche in turn. The first Yes assigns that class
                                            // and stops the questions.
                                            strx = vec1_u[1].ToLower();
                                            foreach (clMaterialeLegno mat1 in frmMain.ArchivioMaterialeLegno)
                                            {
                                                if (mat1.classe.ToLower().Contains("baubuche"))
                                                {
                                                    strx = "Vuoi associare il materiale \n'" + vec1_u[1].Trim() + "' \n alla classe ";
                                                    strx += mat1.classe + " in archivio?\n\n NO : verrà assegnata in automatico la classe Gl24h di default.\n Sarà possibile modificare successivamente la classe nella definizione delle caratteristiche delle aste nelle singole unioni";
                                                    DialogResult dialog =MessageBox.Show(strx,
                                                    "WARNING : classe legno non definita", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                                     if(dialog==DialogResult.Yes)
                                                     {
                                                         stry = mat1.classe;
                                                         trovato = true;
                                                         break;
                                                     }

                                                }
                                            }
                                        }
                                        if (!trovato)
                                        {
                                            // This attempt splits the original description on '-'
                                            // and tries each trimmed piece whole. For example,
                                            // "Abete - C24" gives the piece "c24".
                                            string[] vec_str2 = vec1_u[1].Split('-');
                                            for (j1 = 0; j1 < vec_str2.Length; j1++)
                                            {
                                                strx = vec_str2[j1].Trim().ToLower();
                                                if (strx == "")
                                                    continue;
                                                if (strx.StartsWith("c") ||
                                                    strx.StartsWith("gl") || strx.StartsWith("d"))
                                                {
                                                    foreach (clMaterialeLegno mat1 in frmMain.ArchivioMaterialeLegno)
                                                    {
                                                        if (mat1.classe.ToLower() == strx)
                                                        {
                                                            stry = mat1.classe;
                                                            trovato = true;
                                                            break;
                                                        }
                                                    }
                                                    if (trovato)    // trovato classe
                                                        break;
                                                }
                                            }
                                        }

                                        // non trovo la classe legno
                                        if (!trovato && !trovato1)
                                        {
                                            // The GL24h default and its warning apply only when no
                                            // class was found and the description does not name
                                            // baubuche. A baubuche material whose questions were
                                            // all answered No keeps an empty classe.
                                            stry = "GL24h";
                                            strx = "Attenzione! non è stato possibile determinare la classe del materiale legno : \n";
                                            strx += vec1_u[1].Trim() + "\n\n Verrà assegnata in automatico la classe Gl24h di default.\n Sarà possibile modificare successivamente la classe nella definizione delle caratteristiche delle aste nelle singole unioni";
                                            MessageBox.Show(strx,
                                                "WARNING : classe legno non definita", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }
                                        
                                    }

                                    ((XmlElement)nodeTemp).SetAttribute("classe", stry);
                                }
                                catch (Exception eee)
                                {
                                        MessageBox.Show("impossibile leggere l'archivio materiali \n" + eee.Message);
                                }
                            }
                        }
                    }

                    if (strLine1 == null)
                        break;


                    //*********************************
                    //***    Simbologia per la lettura dell’ archivio Sezioni 
                    //Id Tipo Area A V2 A V3 Jt J 2-2 J 3-3 W 2-2 W 3-3 Wp 2-2 Wp 3-3

                    if (strLine1.Contains("Id\tTipo\tArea\tA V2\tA V3\tJt\tJ 2-2\tJ 3-3\tW 2-2\tW 3-3\tWp 2-2\tWp 3-3"))
                    {
                        vec1_u = strLine1.Split('\t');
                        // leggo una riga
                        strLine1 = sr.ReadLine();
                        // As in the material tables, this line holds units and is not a section
                        // row.
                        vec1 = strLine1.Split('\t');
                        // scrivo nel file XML

                        //prendo il primo nodo corrispondente al percorso
                        arrTemp = nodeRoot.SelectSingleNode("ARCHIVIO_SEZIONI");
                        if (arrTemp == null)
                        {
                            arrTemp = X_doc.CreateElement("ARCHIVIO_SEZIONI");
                            nodeRoot.AppendChild(arrTemp);
                        }

                        i1 = 0;
                        if (vec1[0].Trim() == "") i1 = 1;
                        stry = "";
                        try
                        {
                            // UM is the first two characters of field 3 of the units line; for
                            // example, "cm2" gives "cm". A shorter or absent field shows a warning
                            // and leaves UM empty.
                            stry = vec1[3].Trim().Substring(0, 2);
                        }
                        catch
                        {
                            MessageBox.Show("Impossibile leggere l'unita di misura dell'archivio sezioni");
                        }
                        ((XmlElement)arrTemp).SetAttribute("UM", stry);

                        vec1 = strLine1.Split('\t');


                        loop_ok1 = true;
                        inc = 0;
                        while (loop_ok1)
                        {
                            strLine1 = sr.ReadLine();
                            if (strLine1 == null || strLine1.Length < 5)
                                break;
                            vec1_u = strLine1.Split('\t');
                            // A section row needs at least 9 tab fields. Index 2 is the area and
                            // index 7 the J 3-3 inertia, in the header's order Id, Tipo, Area, A
                            // V2, A V3, Jt, J 2-2, J 3-3.
                            if (vec1_u.Length < 9)
                                break;
                            if (vec1_u[0].Trim() != "")
                            {

                                try
                                {
                                    nodeTemp = X_doc.CreateElement("sezione");
                                    arrTemp.AppendChild(nodeTemp);

                                    d1 = 0;
                                    stry = vec1_u[0].Trim();
                                    ((XmlElement)nodeTemp).SetAttribute("numero", stry);
                                    strx = vec1_u[1].Trim();

                                    descrizione = vec1_u[1].Trim();
                                    ((XmlElement)nodeTemp).SetAttribute("descrizione", descrizione);
                                    strz = "";
                                    // Only a description containing rettangolare, in any case, is
                                    // typed rettangolare here. Other sections may still be turned
                                    // rectangular by the user below.
                                    if (strx.ToLower().Contains("rettangolare"))
                                        strz = "rettangolare";
                                    ((XmlElement)nodeTemp).SetAttribute("tipo", strz);

                                    cdb = clFunctionsGen.func_converti_string_to_db(vec1_u[2].Trim()); // cdb = area
                                    clFunctionsGen.func_converti_string_to_db(vec1_u[6].Trim());

                                    inerzia = clFunctionsGen.func_converti_string_to_db(vec1_u[7].Trim()); // inerzia = j3-3
                                    caratt = 0;
                                    // caratt and medio recover a rectangle from area and inertia.
                                    // For b by h, J = b h^3 / 12 and A = b h, so sqrt(12 J / A) =
                                    // h and A / h = b. For example, A = 308 and J = 12422.67 give
                                    // caratt = 22 and medio = 14. A zero area, or a zero caratt,
                                    // leaves the dependent value at 0.
                                    if (cdb > 0)
                                        caratt = Math.Round(Math.Sqrt(12 * inerzia / cdb), 2);
                                    medio = 0;
                                    if (caratt > 0)
                                        medio = Math.Round(cdb / caratt, 2);



                                    if (strz == "rettangolare")
                                    {
                                        // The description is cut down to its dimension tokens. For
                                        // example, "Rettangolare: b = 14 h = 22" loses the word
                                        // and the colon and closes up the labels, giving "b=14
                                        // h=22", which splits into "b=14" and "h=22".
                                        strx = strx.ToLower().Replace("rettangolare", "").Trim();
                                        strx = strx.Replace(":", "").Trim();
                                        strx = strx.Replace("b =", "b=").Trim();
                                        strx = strx.Replace("h =", "h=").Trim();
                                        vecMod_u = strx.Trim().Split(' ');
                                        sottostr = vecMod_u[0].Replace("b=", "").Trim();
                                        // b is the first token without "b=". When it parses to 0,
                                        // the width from the geometry (medio) is used instead, and
                                        // the attribute is rounded to whole units.
                                        d1 = clFunctionsGen.func_converti_string_to_db(sottostr);
                                        if (d1 == 0)
                                            d1 = medio;
                                        ((XmlElement)nodeTemp).SetAttribute("b", Math.Round(d1, 0).ToString());
                                        sottostr = "0";
                                        d2 = 0;
                                        // When there is no space between the two values, as in
                                        // "b=14h=22", the h= label becomes a ';' separator, so
                                        // "14;22" still yields the height 22.
                                        if (vecMod_u.Length < 2)
                                        {
                                            strx = strx.Replace("b=", "").Replace("h=", ";").Trim();
                                            vecMod_u = strx.Split(';');
                                        }
                                        if (vecMod_u.Length >= 2)
                                        {
                                            sottostr = vecMod_u[1].Replace("h=", "").Trim();
                                            d2 = clFunctionsGen.func_converti_string_to_db(sottostr);
                                        }
                                        // A zero height falls back to caratt, the height from the
                                        // geometry, and it is also rounded to whole units.
                                        if (d2 == 0)
                                            d2 = caratt;
                                        ((XmlElement)nodeTemp).SetAttribute("h", Math.Round(d2, 0).ToString());
                                        // A warning appears when b differs from a nonzero medio,
                                        // or h from a nonzero caratt. The description values stay
                                        // in the XML, and the units shown come from field 2 of the
                                        // units line.
                                        if (medio > 0 && d1 != medio || caratt > 0 && d2 != caratt)
                                        {
                                            strx = "Attenzione! La sezione num. " + stry + " - " + descrizione +
                                                " ha dimensioni differenti tra quelle riportate nella descrizione e quelle calcolate dalle grandezze geometriche (Area, J2-2, J3-3):\n";
                                            strx += " - da descrizione : bxh = " + d1.ToString() + " x " + d2.ToString() + " " + vec1[2] + "\n";
                                            strx += " - da geometria : bxh = " + medio.ToString() + " x " + caratt.ToString() + " " + vec1[2] + "\n";
                                            strx += "\nVerificare i dati importati e le impostazioni delle stampe Pro_Sap";
                                            MessageBox.Show(strx,
                                                "Lettura archivio sezioni",
                                                 MessageBoxButtons.OK,
                                                 MessageBoxIcon.Warning);
                                        }

                                    }
                                    else
                                    {
                                        // For other sections whose geometry gives a positive
                                        // rectangle, the user is asked whether the section is one.
                                        // Yes stores tipo rettangolare with b = medio and h =
                                        // caratt, rounded to two decimals as computed above.
                                        if (medio * caratt > 0)
                                        {
                                            strx = "La sezione num. " + stry + " - " + descrizione + " è una sezione rettangolare " +
                                                medio.ToString() + " x " + caratt.ToString() + " " + vec1[2] + "?";
                                            DialogResult dialog1 = MessageBox.Show(strx,
                                                "Lettura archivio sezioni",
                                                     MessageBoxButtons.YesNo,
                                                     MessageBoxIcon.Question);
                                            if (dialog1 == DialogResult.Yes)
                                            {
                                                ((XmlElement)nodeTemp).SetAttribute("tipo", "rettangolare");
                                                ((XmlElement)nodeTemp).SetAttribute("b", medio.ToString());
                                                ((XmlElement)nodeTemp).SetAttribute("h", caratt.ToString());
                                            }
                                        }
                                    }
                                }
                                catch (Exception eee)
                                {
                                    MessageBox.Show("impossibile leggere l'archivio sezioni \n" + eee.Message);
                                }
                            }
                            else
                            {
                                // fine archivio
                                strLine1 = sr.ReadLine();
                                if (strLine1 == null || strLine1.Length < 5)
                                    break;
                            }
                        }
                    }
                    if (strLine1 == null)
                        break;


                    //*********************************
                    //***     Simbologia per la lettura dell’ archivio Nodi 3D 
                    //Nodo X Y Z

                    if (strLine1.Contains("Nodo\tX\tY\tZ"))
                    {
                        vec1_u = strLine1.Split('\t');
                        // leggo una riga
                        strLine1 = sr.ReadLine();
                        vec1 = strLine1.Split('\t');
                        // scrivo nel file XML

                        //prendo il primo nodo corrispondente al percorso
                        arrTemp = nodeRoot.SelectSingleNode("NODI3D");
                        if (arrTemp == null)
                        {
                            arrTemp = X_doc.CreateElement("NODI3D");
                            nodeRoot.AppendChild(arrTemp);
                        }

                        i1 = 0;
                        // i1 becomes 1 when the units line starts with an empty field, and every
                        // node group in a row is then offset by it.
                        if (vec1[0].Trim() == "") i1 = 1;
                        stry = "";
                        try
                        {
                            stry = vec1[2];
                        }
                        catch
                        {
                            MessageBox.Show("Impossibile leggere l'unita di misura dei nodi 3D");
                        }
                        ((XmlElement)arrTemp).SetAttribute("UM", stry);

                        vec1 = strLine1.Split('\t');


                        loop_ok1 = true;
                        inc = 0;
                        ii1 = 0;
                        // inc counts the Nodo columns in the header. That is the number of
                        // four-field groups (number, X, Y, Z) each row holds side by side.
                        for (; ii1 < vec1_u.Length; ii1++)
                        {
                            if (vec1_u[ii1].Trim() == "Nodo")
                                inc++;
                        }
                        while (loop_ok1)
                        {
                            strLine1 = sr.ReadLine();
                            if (strLine1 == null || strLine1.Length < 5)
                                break;
                            vec1 = strLine1.Split('\t');
                            // Rows with fewer than 4 fields end the table. A blank first field
                            // goes to the end-of-archive branch below.
                            if (vec1.Length < 4)
                                break;
                            if (vec1[i1].Trim() != "")
                            {
                                try
                                {
                                    ii1 = 0;
                                    // Group ii1 starts at field i1 + 4 * ii1. For example, with i1
                                    // = 0 and two groups, "1 0 0 0 2 5 0 0" yields node 1 at
                                    // (0,0,0) from fields 0 to 3 and node 2 at (5,0,0) from fields
                                    // 4 to 7. A group with a blank number, as in a shorter last
                                    // row, is skipped.
                                    for (; ii1 < inc; ii1++)
                                    {
                                        // Each group has its own try, so a row with fewer fields
                                        // than its groups need reports a message for the missing
                                        // group and still keeps the others.
                                        try
                                        {
                                            if (vec1[i1 + 4 * ii1].Trim() == "")
                                                continue;

                                            nodeTemp = X_doc.CreateElement("nodo");
                                            arrTemp.AppendChild(nodeTemp);

                                            ((XmlElement)nodeTemp).SetAttribute("numero", vec1[i1 + 4 * ii1].Trim());
                                            stry = vec1[i1 + 4 * ii1 + 1].Trim();
                                            // Coordinates are parsed and written back with
                                            // ToString, so the XML holds the parsed number in the
                                            // current culture's format rather than the report
                                            // text.
                                            d1 = clFunctionsGen.func_converti_string_to_db(stry);
                                            stry = d1.ToString();
                                            ((XmlElement)nodeTemp).SetAttribute("X", stry);
                                            stry = vec1[i1 + 4 * ii1 + 2].Trim();
                                            d1 = clFunctionsGen.func_converti_string_to_db(stry);
                                            stry = d1.ToString();
                                            ((XmlElement)nodeTemp).SetAttribute("Y", stry);
                                            stry = vec1[i1 + 4 * ii1 + 3].Trim();
                                            d1 = clFunctionsGen.func_converti_string_to_db(stry);
                                            stry = d1.ToString();
                                            ((XmlElement)nodeTemp).SetAttribute("Z", stry);
                                        }
                                        catch (Exception eee)
                                        {
                                            MessageBox.Show("impossibile leggere i nodi 3D \n" + eee.Message);
                                        }
                                    }
                                    continue;
                                }
                                catch (Exception eee)
                                {
                                    MessageBox.Show("impossibile leggere i nodi 3D \n" + eee.Message);
                                }
                            }
                            else
                            {
                                // fine archivio
                                strLine1 = sr.ReadLine();
                                if (strLine1 == null || strLine1.Length < 5)
                                    break;
                            }
                        }
                    }
                    if (strLine1 == null)
                        break;


                    //*********************************
                    //***   Simbologia per la lettura dell’ archivio Aste/Elementi 
                    //Elem. Note Nodo I Nodo J Mat. Sez. Rotaz. Svincolo I Svincolo J  
                    if (strLine1.Contains("Elem.\tNote\tNodo I\tNodo J\tMat. \tSez.\tRotaz. \tSvincolo I\tSvincolo J"))
                    {
                        vec1_u = strLine1.Split('\t');
                        // leggo una riga
                        strLine1 = sr.ReadLine();
                        vec1 = strLine1.Split('\t');
                        // scrivo nel file XML

                        //prendo il primo nodo corrispondente al percorso
                        arrTemp = nodeRoot.SelectSingleNode("ASTE");
                        if (arrTemp == null)
                        {
                            arrTemp = X_doc.CreateElement("ASTE");
                            nodeRoot.AppendChild(arrTemp);
                        }

                        i1 = 0;
                        // Here the shift comes from the header line itself, not the units line: an
                        // empty first header field sets i1 to 1.
                        if (vec1_u[0].Trim() == "") i1 = 1;
                        stry = "";
                        try
                        {
                            stry = vec1[2];
                        }
                        catch
                        {
                            MessageBox.Show("Impossibile leggere l'unita di misura dei nodi 3D");
                        }
                        ((XmlElement)arrTemp).SetAttribute("UM", stry);

                        vec1 = strLine1.Split('\t');


                        loop_ok1 = true;
                        while (loop_ok1)
                        {
                            strLine1 = sr.ReadLine();
                            if (strLine1 == null || strLine1.Length < 5)
                                break;
                            vec1 = strLine1.Split('\t');
                            if (vec1.Length < 4)
                                break;
                            if (vec1[i1].Trim() != "")
                            {

                                try
                                {
                                    // After the shift, the fields are number, note, start node,
                                    // end node, material, section and rotation. The note is stored
                                    // lowercase as tipo, and the node, material and section values
                                    // stay as text ids referring to the other sections.
                                    nodeTemp = X_doc.CreateElement("asta");
                                    arrTemp.AppendChild(nodeTemp);

                                    ((XmlElement)nodeTemp).SetAttribute("numero", vec1[i1].Trim());
                                    ((XmlElement)nodeTemp).SetAttribute("tipo", vec1[i1 + 1].Trim().ToLower());

                                    ((XmlElement)nodeTemp).SetAttribute("Nodo_in", vec1[i1 + 2].Trim());
                                    ((XmlElement)nodeTemp).SetAttribute("Nodo_fin", vec1[i1 + 3].Trim());

                                    ((XmlElement)nodeTemp).SetAttribute("materiale", vec1[i1 + 4].Trim());
                                    ((XmlElement)nodeTemp).SetAttribute("sezione", vec1[i1 + 5].Trim());

                                    // A blank rotation field is stored as "0".
                                    strx = "0";
                                    if (vec1[i1 + 6].Trim() != "")
                                        strx = vec1[i1 + 6].Trim();
                                    ((XmlElement)nodeTemp).SetAttribute("Rot", strx);



                                    continue;
                                }
                                catch (Exception eee)
                                {
                                    MessageBox.Show("impossibile leggere i dati delle aste \n" + eee.Message);
                                }
                            }
                            else
                            {
                                // fine archivio
                                strLine1 = sr.ReadLine();
                                if (strLine1 == null || strLine1.Length < 5)
                                    break;
                            }
                        }
                    }
                    if (strLine1 == null)
                        break;

                    //***   Simbologia per la lettura dell’ archivio Aste/Elementi
                    //      Elem. Note Nodo I Nodo J Mat. Sez. Crit. Rotaz. Svincolo I Svincolo J 
                    if (strLine1.Contains("Elem.\tNote\tNodo I\tNodo J\tMat. \tSez.") &&
                        strLine1.Contains("Crit.") && strLine1.Contains("Svincolo I\tSvincolo J"))
                    {
                        // This second member layout has a Crit. column between Sez. and Rotaz. The
                        // Crit. test keeps it apart from the first layout, and its rows go into
                        // the same ASTE element.
                        vec1_u = strLine1.Split('\t');
                        // leggo una riga
                        strLine1 = sr.ReadLine();
                        vec1 = strLine1.Split('\t');
                        // scrivo nel file XML

                        //prendo il primo nodo corrispondente al percorso
                        arrTemp = nodeRoot.SelectSingleNode("ASTE");
                        if (arrTemp == null)
                        {
                            arrTemp = X_doc.CreateElement("ASTE");
                            nodeRoot.AppendChild(arrTemp);
                        }

                        i1 = 0;
                        if (vec1_u[0].Trim() == "") i1 = 1;
                        stry = "";
                        try
                        {
                            stry = vec1[2];
                        }
                        catch
                        {
                            MessageBox.Show("Impossibile leggere l'unita di misura dei nodi 3D");
                        }
                        ((XmlElement)arrTemp).SetAttribute("UM", stry);

                        vec1 = strLine1.Split('\t');


                        loop_ok1 = true;
                        while (loop_ok1)
                        {
                            strLine1 = sr.ReadLine();
                            if (strLine1 == null || strLine1.Length < 5)
                                break;
                            vec1 = strLine1.Split('\t');
                            if (vec1.Length < 4)
                                break;
                            if (vec1[i1].Trim() != "")
                            {

                                try
                                {
                                    nodeTemp = X_doc.CreateElement("asta");
                                    arrTemp.AppendChild(nodeTemp);

                                    ((XmlElement)nodeTemp).SetAttribute("numero", vec1[i1].Trim());
                                    ((XmlElement)nodeTemp).SetAttribute("tipo", vec1[i1 + 1].Trim().ToLower());

                                    ((XmlElement)nodeTemp).SetAttribute("Nodo_in", vec1[i1 + 2].Trim());
                                    ((XmlElement)nodeTemp).SetAttribute("Nodo_fin", vec1[i1 + 3].Trim());

                                    ((XmlElement)nodeTemp).SetAttribute("materiale", vec1[i1 + 4].Trim());
                                    ((XmlElement)nodeTemp).SetAttribute("sezione", vec1[i1 + 5].Trim());

                                    strx = "0";
                                    // Because Crit. occupies field i1 + 6, the rotation is read
                                    // from i1 + 7; the Crit. value itself is not stored.
                                    if (vec1[i1 + 7].Trim() != "")
                                        strx = vec1[i1 + 7].Trim();
                                    ((XmlElement)nodeTemp).SetAttribute("Rot", strx);



                                    continue;
                                }
                                catch (Exception eee)
                                {
                                    MessageBox.Show("impossibile leggere i dati delle aste \n" + eee.Message);
                                }
                            }
                            else
                            {
                                // fine archivio
                                strLine1 = sr.ReadLine();
                                if (strLine1 == null || strLine1.Length < 5)
                                    break;
                            }
                        }
                    }
                    if (strLine1 == null)
                        break;

                    //  Simbologia per la lettura delle Condizioni di Carico 
                    //  CDC Sigla Id Note 
                    if (strLine1.Contains("CDC\tTipo\tSigla Id\tNote"))
                    {
                        vec1_u = strLine1.Split('\t');
                        // scrivo nel file XML

                        //prendo il primo nodo corrispondente al percorso
                        arrTemp = nodeRoot.SelectSingleNode(xCondizioni_name);
                        // le condizioni di carico già presenti non vengono rilette
                        if (arrTemp == null)
                        {
                            // The conditions table is read only when the condition section is
                            // absent, so only the first such table in a report is read. In force
                            // mode the section from the input pass is kept, and the outer loop
                            // moves past the table's lines one at a time.
                            arrTemp = X_doc.CreateElement(xCondizioni_name);
                            nodeRoot.AppendChild(arrTemp);
                            // CondizioniCarico is rebuilt from this table, so its entries follow
                            // the condizione elements written here.
                            CondizioniCarico.Clear();

                            vec1 = strLine1.Split('\t');
                            i1 = 0;
                            // As for members, i1 comes from the header line.
                            if (vec1[0].Trim() == "") i1 = 1;
                            j1 = 0;
                            inc = 0;
                            strx = "";

                            loop_ok1 = true;
                            while (loop_ok1)
                            {
                                strLine1 = sr.ReadLine();
                                if (strLine1 == null || strLine1.Length < 5)
                                    break;
                                vec1 = strLine1.Split('\t');
                                if (vec1.Length < 4)
                                    break;
                                // Rows with a blank id field are skipped without ending the table.
                                if (vec1[i1].Trim() == "")
                                    continue;

                                // The element is appended before its fields are read, so a row
                                // that fails part way still leaves a partial condizione in the
                                // XML.
                                nodeTemp = X_doc.CreateElement("condizione");
                                arrTemp.AppendChild(nodeTemp);
                                try
                                {
                                    // inc is reset before this table, so car1.numero starts at 1.
                                    inc++;
                                    // After the shift, the fields are number, short name,
                                    // description and note. The short name is stored as nome_breve
                                    // and drives the duration rules below.
                                    nomi = vec1[i1].Trim();
                                    strz = vec1[i1 + 1].Trim();
                                    ((XmlElement)nodeTemp).SetAttribute("numero", nomi);

                                    descrizione = vec1[i1 + 2].Trim();
                                    ((XmlElement)nodeTemp).SetAttribute("descrizione", descrizione);

                                    ((XmlElement)nodeTemp).SetAttribute("nome_breve", strz);

                                    ((XmlElement)nodeTemp).SetAttribute("note", vec1[i1 + 3].Trim());

                                    // The duration code j1 comes from the short name and the
                                    // description, and later tests override earlier ones. qk, qsk
                                    // and qnk give 2, qtk gives 0 and edk gives 4. A description
                                    // with vento, or the short name qvk, gives
                                    // ndurata_vento_default; a description with neve gives
                                    // ndurata_neve_default; any seismic condition finally gives 4.
                                    // For example, Qk with description Neve ends with
                                    // ndurata_neve_default, and any other short name keeps 0.
                                    strx = strz.ToLower().Trim();
                                    string sisma = "0";
                                    j1 = 0;
                                    // The short names edk, esk and etk mark the condition as
                                    // seismic, whatever the description.
                                    if (strx.ToLower() == "edk" || strx.ToLower() == "esk" || strx.ToLower() == "etk")
                                        sisma = "1";
                                    if (strx.ToLower() == "qk" || strx.ToLower() == "qsk")
                                        j1 = 2;
                                    if (strx.ToLower() == "qnk")
                                        j1 = 2;
                                    if (strx.ToLower() == "qtk")
                                        j1 = 0;
                                    if (strx.ToLower() == "edk")
                                        j1 = 4;
                                    if (descrizione.ToLower().Contains("vento") || strx.ToLower() == "qvk")
                                        j1 = ndurata_vento_default;
                                    if (descrizione.ToLower().Contains("neve"))
                                        j1 = ndurata_neve_default;
                                    // This test does not lower the text, so only a description
                                    // containing "sism" in lowercase marks the condition seismic.
                                    if (descrizione.Contains("sism"))
                                        sisma = "1";
                                    if (sisma == "1")
                                        j1 = 4;

                                    // The code is turned into a word, from 0 permanente to 4
                                    // istantanea. A default duration outside 0 to 4 leaves duratad
                                    // empty, while durata keeps the number.
                                    string duratad = "";
                                    if (j1 == 0)
                                        duratad = "permanente";
                                    if (j1 == 1)
                                        duratad = "lunga";
                                    if (j1 == 2)
                                        duratad = "media";
                                    if (j1 == 3)
                                        duratad = "breve";
                                    if (j1 == 4)
                                        duratad = "istantanea";
                                    ((XmlElement)nodeTemp).SetAttribute("duratad", duratad);
                                    ((XmlElement)nodeTemp).SetAttribute("durata", j1.ToString());
                                    ((XmlElement)nodeTemp).SetAttribute("sisma", sisma);

                                    // Seismic conditions get combinazione_tipo "2" and others "0".
                                    // The calculation-combination table later reads this attribute
                                    // to spot seismic combinations.
                                    string stt = "0";
                                    if (sisma == "1")
                                        stt = "2";
                                    ((XmlElement)nodeTemp).SetAttribute("combinazione_tipo", stt);
                                    ((XmlElement)nodeTemp).SetAttribute("attiva", "1");

                                    car1 = new clCarico();
                                    try
                                    {
                                        // car1.numero is the running position inc, which can
                                        // differ from the number printed in the report.
                                        // descrizione is given the type text "0" or "2", not the
                                        // condition's description.
                                        car1.numero = inc;
                                        car1.descrizione = stt;
                                        car1.durata = j1;
                                        car1.nome = strz;

                                        // durata is found again by matching the first three
                                        // letters of duratad with each entry of Arr_durate_carico,
                                        // and the first match's index wins. With an empty duratad
                                        // each Substring throws and is ignored, so durata keeps
                                        // the numeric code.
                                        for (j1 = 0; j1 < car1.Arr_durate_carico.Length; j1++)
                                        {
                                            try
                                            {

                                                if (duratad.Substring(0, 3) == (car1.Arr_durate_carico[j1].Substring(0, 3)))
                                                {
                                                    car1.durata = j1;
                                                    break;
                                                }
                                            }
                                            catch { }
                                        }
                                        // Seismic conditions end with durata 4 and
                                        // combinazione_tipo 2, whatever the archive lookup found.
                                        if (sisma == "1")
                                        {
                                            car1.durata = 4;
                                            car1.combinazione_tipo = 2;
                                        }
                                        // A failure while building car1 is swallowed, so the XML
                                        // element can exist without a matching entry in
                                        // CondizioniCarico.
                                        CondizioniCarico.Add(car1);
                                    }
                                    catch
                                    {
                                    }
                                }
                                catch(Exception e1)
                                {
                                    MessageBox.Show("Impossibile leggere la condizioni di carico correttamente: \n\n" + e1.Message);
                                }
                            }
                        }
                    }
                    if(strLine1==null)
                        break;

                    //*********************************
                    //Simbologia per la lettura delle Combinazioni di Carico 
                    //Cmb Tipo Sigla Id effetto P-delta Coeff. CDC 1/5 Coeff. CDC 2/6  
                    if (strLine1.Contains("Cmb\tTipo\tSigla Id\teffetto P-delta"))
                    {
                        vec1_u = strLine1.Split('\t');
                        // scrivo nel file XML

                        //prendo il primo nodo corrispondente al percorso
                        arrTemp = nodeRoot.SelectSingleNode(xCombinazioni_name);
                        if (arrTemp == null)
                        {
                            arrTemp = X_doc.CreateElement(xCombinazioni_name);
                            nodeRoot.AppendChild(arrTemp);
                        }
                        // Each combinations table clears both lists, so only the last such table
                        // in the report supplies clCarico entries.
                        CombinazioniCarichi.Clear();
                        ListCoeffCombinazioni = new List<clCombinazioneCarico>();

                        vec1 = strLine1.Split('\t');
                        i1 = 0;
                        // As for conditions, the shift comes from the header line.
                        if (vec1[0].Trim() == "") i1 = 1;

                        loop_ok1 = true;
                        while (loop_ok1)
                        {
                            strLine1 = sr.ReadLine();
                            if (strLine1 == null || strLine1.Length < 5)
                                break;
                            vec1 = strLine1.Split('\t');
                            // Rows with fewer than 4 fields end the table; a short or missing line
                            // does too, and this table has no end-of-archive branch.
                            if (vec1.Length < 4)
                                break;

                            // An element is created for every row but appended further down only
                            // when the row is kept, so skipped rows leave nothing in the XML.
                            nodeTemp = X_doc.CreateElement("combinazione");

                            try
                            {
                                // Each field has its own try, so a failure in one attribute leaves
                                // the others set. The fields are number, type (SLU, SLE and so on)
                                // and Sigla Id.
                                strx = vec1[i1].Trim();
                                try
                                {
                                    ((XmlElement)nodeTemp).SetAttribute("numero", vec1[i1].Trim());
                                }
                                catch { }
                                string famiglia = "";
                                try
                                {
                                    famiglia = vec1[i1 + 1].Trim();
                                }
                                catch { }
                                
                                ((XmlElement)nodeTemp).SetAttribute("tipo",famiglia);
                                try
                                {
                                    ((XmlElement)nodeTemp).SetAttribute("sigla", vec1[i1 + 2].Trim());
                                }
                                catch { }
                                
                                // cmb_sisma starts from the Sigla Id text: containing "sism" in
                                // any case marks the combination seismic.
                                string cmb_sisma = "0";
                                strx = vec1[i1 + 2].Trim().ToLower();
                                if (strx.Contains("sism"))
                                {
                                    cmb_sisma = "1";
                                }
                                // Under answer 1, once an SLE row has been seen, later rows are
                                // marked seismic as well.
                                if(aggiungi_comb_sism==1 && presenza_SLU >0)
                                    cmb_sisma = "1";

                                stry = vec1[i1 + 1].Trim();
                                ((XmlElement)nodeTemp).SetAttribute("sisma", cmb_sisma);
                                // The first row whose type contains SLE raises presenza_SLU. This
                                // row already has its sisma attribute set, so the change affects
                                // only the rows after it.
                                if (presenza_SLU==0 && stry.Contains("SLE"))
                                {
                                    presenza_SLU = 1;
                                }
                                // Only rows whose type is exactly SLU are kept; SLE rows and any
                                // other type move on to the next line here.
                                if (stry != "SLU")
                                    continue;

                                
                                // SLU rows whose Sigla Id or type mentions terr. are also left
                                // out.
                                if (strx.Contains("terr.") || vec1[i1 + 1].ToLower().Contains("terr."))
                                    continue;

                                //*****************
                                // chiedo all'utente se ci sono le comb sisma

                                if (aggiungi_comb_sism < 0 && strx.Contains("da definire") && strx.Contains("combinazione"))
                                {
                                    // The question is asked at most once per call. It comes on the
                                    // first SLU row whose Sigla Id contains both da definire and
                                    // combinazione, that is, when the table does not label the
                                    // combination type. The answer sets aggiungi_comb_sism for all
                                    // later rows.
                                    string my_str = "ATTENZIONE!\n\n La tabella delle combinazioni di carico non riporta una descrizione del tipo di combinazione ";
                                    my_str += "(vedi colonna 'Sigla Id') e non è possibile individuare le combinazioni SLV (sismiche).\n\n";
                                    my_str += "Scegli l'opzione per la lettura dei dati?\n\n";
                                    my_str += "SI : saranno considerate sismiche tutte le combinazioni SLU successive a quelle SLE (opzione consigliata)\n\n";
                                    my_str += "NO : le combinazioni saranno considerate tutte di tipo non sismico (fondamentali).\n";
                                    my_str += "La durata potrà eventualmente essere modificata manualmente successivamente.\n\n";
                                    my_str += "Cancella : interrompe la lettura delle combinazioni di calcolo";

                                    DialogResult dr1 = MessageBox.Show(my_str, "combinazioni carico", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                                    if (dr1 == DialogResult.No)
                                        aggiungi_comb_sism = 2;
                                    if (dr1 == DialogResult.Yes)
                                        aggiungi_comb_sism = 1;
                                    if (dr1 == DialogResult.Cancel)
                                        aggiungi_comb_sism = 0;
                                }
                                // After Cancel, every remaining SLU row is dropped.
                                if (aggiungi_comb_sism == 0)
                                    continue;
                                // When no question was asked, only SLU rows whose Sigla Id
                                // contains slu and not (slc are kept.
                                if (aggiungi_comb_sism==-1)
                                {
                                    if (strx.Contains("(slc") || !strx.Contains("slu"))
                                        continue;    
                                }
                                if (aggiungi_comb_sism == 1 && presenza_SLU>0)
                                    cmb_sisma = "1";

                                //********************
                                // aggiungo la combinazione alla lista delle comb sotoposte a verifiche 
                                {
                                    // From here on the row is a kept combination, and its element
                                    // joins the combinations section.
                                    arrTemp.AppendChild(nodeTemp);
                                }
                                car1 = new clCarico();
                                try
                                {
                                    // The clCarico gets the printed combination number and the
                                    // Sigla Id as its description when that is non-blank, else
                                    // "comb. n." and the number. Its duration and type are 0
                                    // unless the combination is seismic.
                                    car1.numero = clFunctionsGen.func_converti_string_to_int(vec1[i1].Trim());
                                    car1.descrizione = "comb. n." + car1.numero.ToString();
                                    if (vec1[i1 + 2].Trim() != "")
                                        car1.descrizione = vec1[i1 + 2].Trim();
                                    car1.durata = 0;
                                    car1.combinazione_tipo = 0;
                                    if (cmb_sisma == "1")
                                    {
                                        // A seismic combination takes the last index of
                                        // Arr_durate_carico as its duration, and type 2.
                                        car1.durata = car1.Arr_durate_carico.Length - 1;
                                        car1.combinazione_tipo = 2;
                                    }
                                    CombinazioniCarichi.Add(car1);
                                }
                                catch
                                {
                                }
                            }
                            catch
                            {
                            }




                        }
                        strx = "Attenzione! non è stato possibile ricavare la durata minima dei carichi per le combinazioni SLU.\n";
                        strx += "I valori della durata del carico minimo dovranno essere impostati manualmente";
                    }
                    if (strLine1 == null)
                        break;

                    //  Simbologia per la lettura dei tabulati delle Combinazioni di Calcolo 
                    //  Cmb Note CDC 1/15... CDC 2/16... CDC 3/17... CDC 4/18... CDC 5/19... CDC 6/20... 
                    int passato = -1;
                    // The calculation-combination table is recognised by its first six CDC
                    // headers. Each header cell holds two condition numbers, as in "CDC 1/15...",
                    // and only the one before '/' is used.
                    if (strLine1.Contains("Cmb\tCDC 1/15...\tCDC 2/16...\tCDC 3/17...\tCDC 4/18...\tCDC 5/19...\tCDC 6/20...\tCDC "))
                    {
                        veci = strLine1.Split('\t');
                        vec1 = strLine1.Split('\t');
                        // passato goes from -1 to 0, so vecMod_u[passato] below picks the number
                        // before the '/'.
                        passato++;

                        // scrivo nel file XML
                        arrTemp = nodeRoot.SelectSingleNode("COMBINAZIONI_CALCOLO_TAB");
                        if (arrTemp == null)
                        {
                            arrTemp = X_doc.CreateElement("COMBINAZIONI_CALCOLO_TAB");
                            nodeRoot.AppendChild(arrTemp);
                        }


                        i1 = 0;
                        if (vec1[0].Trim() == "")
                            i1 = 1;
                        // Rows are matched against the combination and condition sections already
                        // written. If either section is absent, the table is not read.
                        arrTemp1 = nodeRoot.SelectSingleNode(xCombinazioni_name);
                        arrTemp2 = nodeRoot.SelectSingleNode(xCondizioni_name);

                        // The first data line is read here. The loop below always works on a line
                        // already read, never one it reads at its own top.
                        strLine1 = sr.ReadLine();
                        if (strLine1 == null)
                            break;
                        loop_ok1 = true;
                        // n_CC counts the non-blank header cells minus one, which is the number of
                        // CDC columns; for example, Cmb plus 14 CDC columns gives 14. A count of 0
                        // or less is replaced by 14.
                        int n_CC = -1;
                        j1 = 0;
                        for (; j1 < veci.Length; j1++)
                        {
                            if (veci[j1].Trim() != "")
                                n_CC++;
                        }

                        while (loop_ok1)
                        {
                            if(arrTemp1==null || arrTemp2==null || strLine1 == null || strLine1.Length < 5)
                                break;
                            if(n_CC<=0)
                                n_CC=14;
                            vec1 = strLine1.Split('\t');
                            // Rows need at least 15 fields; fewer ends the table.
                            if (vec1.Length < 15)
                                break;
                            nomi = vec1[i1].Trim();
                            // A row whose first field matches no kept combination element, such as
                            // an SLE combination, is passed over one line at a time. Its
                            // blank-first-field continuation lines match nothing either and are
                            // passed over too.
                            nodeTemp = arrTemp1.SelectSingleNode("combinazione[@numero='" + nomi +"']");
                            int num_comb  = clFunctionsGen.func_converti_string_to_int(nomi);
                            // car_tab is the clCarico from CombinazioniCarichi that
                            // func_find_carico returns for this number, if any. Its type and
                            // duration are updated together with the XML.
                            clCarico car_tab = clFunctionsGen.func_find_carico("", num_comb, ref CombinazioniCarichi);
                            if (car_tab != null)
                            {
                                if (car_tab.numero == 15)
                                    num_comb = 15;
                            }

                            if (nodeTemp == null)
                            {
                                strLine1 = sr.ReadLine();
                                if (strLine1 == null)
                                    break;
                                continue;
                            }

                            // A combination already marked seismic gets type 2 and duration 4
                            // directly. Its coefficients are not collected, so it gets no entry in
                            // mList1 and none in ListCoeffCombinazioni.
                            if (nodeTemp.Attributes.GetNamedItem("sisma") != null &&
                                nodeTemp.Attributes.GetNamedItem("sisma").Value == "1")
                            {
                                ((XmlElement)nodeTemp).SetAttribute("combinazione_tipo", "2");
                                ((XmlElement)nodeTemp).SetAttribute("durata", "4");
                                strLine1 = sr.ReadLine();
                                if (strLine1 == null)
                                    break;
                                if (car_tab != null)
                                {
                                    car_tab.combinazione_tipo = 2;
                                    car_tab.durata = 4;
                                }
                            }
                            else
                            {
                                // k1 tracks the combination's duration. It starts at 0, takes the
                                // largest code of any condition with a nonzero coefficient, and is
                                // written as durata once the combination is done.
                                k1 = 0;
                                try
                                {

                                    // A new coefficient list starts only when the first field
                                    // holds a combination number; otherwise values go to the list
                                    // already open.
                                    if (vec1[i1].Trim() != "")
                                    {
                                        mQda1 = new List<double>();
                                        mList1.Add(mQda1);
                                    }
                                    inc_riga = 0;
                                    bool cmb_sismica = false;
                                    // The inner loop handles one combination: its first line plus
                                    // any following lines whose first field is blank, which
                                    // continue its coefficients.
                                    while (true)
                                    {
                                        // Every non-blank field is parsed and appended, including
                                        // the combination number on the first line. So each mList1
                                        // row keeps the layout number, coefficient, coefficient,
                                        // and so on.
                                        for (j1 = 0; j1 < vec1.Length; j1++)
                                        {
                                            if (vec1[j1].Trim() != "")
                                            {
                                                scc_val = clFunctionsGen.func_converti_string_to_db(vec1[j1]);
                                                mQda1.Add(scc_val);
                                            }
                                        }
                                        // Field ii1 + i1 of a row lines up with header cell ii1 +
                                        // i1. Once a seismic condition has been found, no more
                                        // fields of this combination are scanned.
                                        for (ii1 = 1; ii1 < vec1.Length - i1 && !cmb_sismica; ii1++)
                                        {
                                            scc = vec1[ii1 + i1].Trim();
                                            if (scc == "")
                                                continue;
                                            scc_val = clFunctionsGen.func_converti_string_to_db(scc);
                                            // Conditions with a blank or zero coefficient do not
                                            // affect type or duration.
                                            if (scc_val == 0)
                                                continue;

                                            // The header cell gives the condition number. For
                                            // example, "CDC 3/17..." loses CDC and the dots,
                                            // becomes "3/17", and the part before '/' is "3".
                                            scc = veci[ii1 + i1].Replace("CDC", "").Replace(".", "").Trim();

                                            if (scc == "")
                                                continue;
                                            vecMod_u = scc.Split('/');
                                            nomi = vecMod_u[passato];

                                            arrTemp = arrTemp2.SelectSingleNode("condizione[@numero='" + nomi + "']");
                                            // On continuation line inc_riga the condition number
                                            // is computed instead, as ii1 + inc_riga * n_CC. For
                                            // example, the first coefficient on the second line
                                            // with 14 columns is condition 15.
                                            if (inc_riga > 0)
                                            {
                                                nomi = (ii1 + inc_riga * n_CC).ToString();
                                                arrTemp = arrTemp2.SelectSingleNode("condizione[@numero='" + nomi + "']");
                                            }
                                            // A coefficient whose condition is not in the
                                            // condition section is ignored.
                                            if (arrTemp == null)
                                                continue;
                                            scc = "";
                                            if (arrTemp.Attributes.GetNamedItem("combinazione_tipo") != null)
                                            {
                                                scc = arrTemp.Attributes.GetNamedItem("combinazione_tipo").Value;

                                                // One seismic condition makes the whole combination
                                                // seismic with duration 4. The break ends this
                                                // line's scan, and later lines are not scanned.
                                                if (scc == "2")
                                                {
                                                    ((XmlElement)nodeTemp).SetAttribute("combinazione_tipo", scc);
                                                    ((XmlElement)nodeTemp).SetAttribute("durata", "4");
                                                    // presenza di durate sismiche
                                                    if (car_tab != null)
                                                    {
                                                        car_tab.combinazione_tipo = 2;
                                                        car_tab.durata = 4;
                                                    }
                                                    cmb_sismica = true;
                                                    k1 = 4;
                                                    break;
                                                }
                                            }

                                            ((XmlElement)nodeTemp).SetAttribute("combinazione_tipo", scc);

                                            // For a non-seismic condition, the combination's
                                            // combinazione_tipo takes the condition's value, or
                                            // empty when the condition has none. The condition's
                                            // durata text is then converted by
                                            // carico_durata_get_from_str.
                                            scc = "";
                                            if (arrTemp.Attributes.GetNamedItem("durata") != null)
                                            {
                                                scc = arrTemp.Attributes.GetNamedItem("durata").Value;
                                            }

                                            // k1 keeps the largest duration code seen so far; for
                                            // example, conditions with codes 0, 2 and 1 leave k1 =
                                            // 2.
                                            j1 = clFunctionsGen.carico_durata_get_from_str(scc);
                                            if (j1 > k1)
                                                k1 = j1;
                                            // car_tab is set to type 0 with the running k1 after
                                            // each condition, so it ends with the largest code.
                                            if (car_tab != null)
                                            {
                                                car_tab.combinazione_tipo =0;
                                                car_tab.durata = k1;
                                            }

                                        }

                                        // A missing line, a line with fewer than 15 fields, or a
                                        // line starting a new combination ends this one. The outer
                                        // row loop then handles that same line.
                                        strLine1 = sr.ReadLine();
                                        if (strLine1 == null)
                                            break;
                                        vec1 = strLine1.Split('\t');
                                        if (vec1.Length < 15)
                                            break;
                                        // A non-blank first field means the next combination has
                                        // started.
                                        if (vec1[i1].Trim() != "")
                                            break;
                                        inc_riga++;
                                    }
                                }
                                catch { }
                                ((XmlElement)nodeTemp).SetAttribute("durata", k1.ToString());
                            }
                        }
                        strx = "Attenzione! Non è stato possibile ricavare la durata minima dei carichi per le combinazioni SLU.\n";
                    }
                    if (strLine1 == null)
                        break;


                    //*********************************
                    //***   Simbologia per la lettura delle sollecitazioni delle aste per combinazioni di carico  
                    //Trave    |    Cmb    |   M3 mx/mn    |   M2 mx/mn    |    D 2 / D 3    |    Q 2 / Q 3    |    Pos.    |    N    |    V 2    |    V 3    |    T    |    M 2    |    M 3
                    {
                        // The member force table is recognised by any of three header tests. The
                        // last test accepts any line containing M3, mx/mn, Pos. and Cmb.
                        bool rrr1 = false;
                        if (strLine1.Contains("M3 mx/mn\tM2 mx/mn\tD 2 / D 3\tQ 2 / Q 3\tPos.\tN\tV 2\tV 3\tT\tM 2\tM 3"))
                            rrr1 = true;
                        if (strLine1.Contains("\tTrave\tCmb\tM3 mx/mn\tM2 mx/mn\tD 2 / D 3\tQ 2 / Q 3\tPos.\tN\tV 2\tV 3\tT\tM 2\tM 3"))
                            rrr1 = true;
                        if (strLine1.Contains("M3") && strLine1.Contains("mx/mn") && strLine1.Contains("Pos.") && strLine1.Contains("Cmb"))
                            rrr1 = true;
                        if (rrr1)
                        {
                            vec1_u = strLine1.Split('\t');

                            // The element type comes from the header: Trave gives trave and Pilas.
                            // gives pilastro, and a header with neither gives an empty type.
                            string tipo_elemento="";
                            if(strLine1.Contains("Trave"))
                                tipo_elemento="trave";
                            if(strLine1.Contains("Pilas."))
                                tipo_elemento="pilastro";

                            // scrivo nel file XML
                            arrTemp1 = nodeRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                            if (arrTemp1 == null)
                            {
                                arrTemp1 = X_doc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                                nodeRoot.AppendChild(arrTemp1);

                            }
                            // verifico la presenza di dati precedenti per il tipo di elemento
                            arrTemp = arrTemp1.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE[@tipo='" + tipo_elemento + "']");
                            // Rows are grouped per element type. An existing group with the same
                            // tipo is reused, so a second table of that type adds to it. A new
                            // group gets its tipo just below.
                            if (arrTemp == null)
                            {
                                arrTemp = X_doc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                                arrTemp1.AppendChild(arrTemp);
                            }
                            // The line after the header supplies the units. Reaching the end of
                            // file here returns at once: the reader is closed through finally, but
                            // the XML save and the cleanup below are skipped.
                            strLine1 = sr.ReadLine();
                            if(strLine1==null)
                                return;
                            vec1 = strLine1.Split('\t');

                            ((XmlElement)arrTemp).SetAttribute("tipo", tipo_elemento);
                            

                            // The following line is the first data row. It sets i1 for the unit
                            // lookup, and the loop processes it without reading again.
                            strLine1 = sr.ReadLine();
                            vec1_u = strLine1.Split('\t');

                            string unita_F = "";
                            double scala_F = 1;
                            double scala_M = 1;
                            // conv_Arr holds the column offsets for Vx, Vy, Mx and My, in that
                            // order. Against the header order Trave, Cmb, M3 mx/mn, M2 mx/mn, D 2
                            // / D 3, Q 2 / Q 3, Pos., N, V 2, V 3, T, M 2, M 3 at offsets 0 to 12,
                            // Vx is V 3, Vy is V 2, Mx is M 3 and My is M 2.
                            int[] conv_Arr = { 9, 8, 12, 11 };

                            String scala_F_type = "";
                            i1 = 0;
                            if (vec1_u[0].Trim() == "")
                                i1 = 1;
                            // The force unit is read from the units line at i1 + 8, and the moment
                            // unit text from field 11 whatever the shift. Both are stored as they
                            // appear, next to the kN and kNm labels.
                            unita_F = vec1[i1 + 8].Trim();
                            scala_F_type = vec1[11].Trim();
                        
                            ((XmlElement)arrTemp).SetAttribute("UM", "kN");
                            ((XmlElement)arrTemp).SetAttribute("UMm", "kNm");
                            ((XmlElement)arrTemp).SetAttribute("UM_orig", unita_F);
                            ((XmlElement)arrTemp).SetAttribute("UMm_orig", scala_F_type);

                            // Forces are converted to kN by comparing the unit ignoring case: daN
                            // and kg use 0.01, t uses 10, kN uses 1 and N uses 0.001. Any other
                            // unit leaves the factor at 0, so every converted value becomes 0.
                            scala_M = 0;
                            scala_F = 0;
                            if (unita_F.ToLower() == "dan" || unita_F.ToLower() == "kg")
                            {
                                scala_F = 0.01;
                            }
                            if (unita_F.ToLower() == "t")
                            {
                                scala_F = 10;
                            }
                            if (unita_F.ToLower() == "kn")
                            {
                                scala_F = 1;
                            }
                            if (unita_F.ToLower() == "n")
                            {
                                scala_F = 0.001;
                            }
                            // controllo le unità di misura delle forze                     
                            strx = scala_F_type.Replace(unita_F, "").Trim();
                            // The length part of the moment unit is its second word when there is
                            // one; for example, "daN cm" gives "cm". Otherwise the force unit is
                            // removed from the text, so "daNcm" gives "cm".
                            if (scala_F_type.Trim().Split(' ').Length > 1)
                            {
                                strx = scala_F_type.Trim().Split(' ')[1].Trim();
                            }
                            if (strx.Trim() == "")
                            {
                                strx = scala_F_type.Replace(unita_F, "").Trim();
                            }
                            // The length factor to metres is 0.01 for cm, 0.001 for mm and 1 for
                            // m. The comparison is case-sensitive, and anything else leaves 0.
                            if (strx == "cm")
                            {
                                scala_M = 0.01;
                            }
                            if (strx == "mm")
                            {
                                scala_M = 0.001;
                            }
                            if (strx == "m")
                            {
                                scala_M = 1;
                            }
                            // The moment factor combines both. For example, daN with cm gives 0.01
                            // * 0.01 = 0.0001, so 12000 daN cm is stored as 1.2 kNm, while t with
                            // m gives 10.
                            scala_M = scala_F * scala_M;
                            ((XmlElement)arrTemp).SetAttribute("scalaM_orig", scala_M.ToString());
                            ((XmlElement)arrTemp).SetAttribute("scalaF_orig", scala_F.ToString());


                            loop_ok1 = true;
                            inc = 0;
                            // i1 is reset here and fixed by the first data row: 1 if that row's
                            // first field is blank, else 0.
                            i1 = -1;
                            while (loop_ok1)
                            {
                                if (strLine1 == null || strLine1.Length < 5)
                                    break;
                                
                                vecMod_u = strLine1.Split('\t');
                                // Rows need at least 14 fields; fewer ends the table.
                                if (vecMod_u.Length < 14)
                                    break;

                                if (i1 == -1 && vecMod_u[0].Trim() == "")
                                    i1 = 1;
                                if (i1 == -1 && vecMod_u[0].Trim() != "")
                                    i1 = 0; 

                                // Field i1 + 1 is the combination number. A row whose combination
                                // is not under COMBINAZIONI_CALCOLO is dropped together with the
                                // next line, and the loop resumes on the line after that.
                                strx = vecMod_u[i1+1].Trim();
                                if (strx != "")
                                {
                                    strx.Trim();

                                    nodeTemp1 = nodeRoot.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@numero='" + strx + "']");
                                    if (nodeTemp1 == null)
                                    {
                                        strLine1 = sr.ReadLine();
                                        if (strLine1 == null)
                                            break;
                                        strLine1 = sr.ReadLine();
                                        if (strLine1 == null)
                                            break;

                                        continue;
                                    }

                                }

                                strx = vecMod_u[vecMod_u.Length - 1];

                                // A row with an element number starts a new asta element. A blank
                                // element field moves on to the next line, and a missing or short
                                // one ends the table.
                                if (vecMod_u[i1].Trim() != "")
                                {

                                    try
                                    {
                                        nodeTemp = X_doc.CreateElement("asta");
                                        arrTemp.AppendChild(nodeTemp);


                                        
                                        ((XmlElement)nodeTemp).SetAttribute("numero", vecMod_u[i1].Trim());
                                        ((XmlElement)nodeTemp).SetAttribute("comb", vecMod_u[i1 + 1].Trim());
                                        
                                        // The element's first line gives the start values (_in). N
                                        // comes from i1 + 7 and the shears, torque and moments
                                        // from the offsets above, each multiplied by its factor.
                                        scc = vecMod_u[i1 + 7].Trim();
                                        scc_val = (scala_F * clFunctionsGen.func_converti_string_to_db(scc));
                                        ((XmlElement)nodeTemp).SetAttribute("N_in", scc_val.ToString());
                                        scc = vecMod_u[i1 + conv_Arr[0]].Trim();
                                        scc_val = (scala_F * clFunctionsGen.func_converti_string_to_db(scc));
                                        ((XmlElement)nodeTemp).SetAttribute("Vx_in", scc_val.ToString());
                                        scc = vecMod_u[i1 + conv_Arr[1]].Trim();
                                        scc_val = (scala_F * clFunctionsGen.func_converti_string_to_db(scc));
                                        ((XmlElement)nodeTemp).SetAttribute("Vy_in", scc_val.ToString());

                                        scc = vecMod_u[i1 + 10].Trim();
                                        scc_val = (scala_M * clFunctionsGen.func_converti_string_to_db(scc)); // kn x m
                                        ((XmlElement)nodeTemp).SetAttribute("T_in", scc_val.ToString());
                                        scc = vecMod_u[i1 + conv_Arr[2]].Trim();
                                        scc_val = (scala_M * clFunctionsGen.func_converti_string_to_db(scc)); // kn x m
                                        ((XmlElement)nodeTemp).SetAttribute("Mx_in", scc_val.ToString());
                                        scc = vecMod_u[i1 + conv_Arr[3]].Trim();
                                        scc_val = (scala_M * clFunctionsGen.func_converti_string_to_db(scc)); // kn x m
                                        ((XmlElement)nodeTemp).SetAttribute("My_in", scc_val.ToString());
                                        // Following lines with a blank element field give the end
                                        // values (_fin). Each one overwrites the last, so the last
                                        // such line wins. The loop stops on a short line or on the
                                        // next element's row.
                                        while (loop_ok1)
                                        {
                                            strLine1 = sr.ReadLine();
                                            if (strLine1 == null || strLine1.Length < 5)
                                                break;
                                            vecMod_u = strLine1.Split('\t');
                                            if (vecMod_u.Length < 14)
                                                break;
                                            if (vecMod_u[i1].Trim() != "")
                                                break;
                                            scc = vecMod_u[i1 + 7].Trim();
                                            scc_val = (scala_F * clFunctionsGen.func_converti_string_to_db(scc));
                                            ((XmlElement)nodeTemp).SetAttribute("N_fin", scc_val.ToString());
                                            scc = vecMod_u[i1 + conv_Arr[0]].Trim();
                                            scc_val = (scala_F * clFunctionsGen.func_converti_string_to_db(scc));
                                            ((XmlElement)nodeTemp).SetAttribute("Vx_fin", scc_val.ToString());
                                            scc = vecMod_u[i1 + conv_Arr[1]].Trim();
                                            scc_val = (scala_F * clFunctionsGen.func_converti_string_to_db(scc));
                                            // Only the end value of Vy is negated; Vy_in keeps the
                                            // report's sign.
                                            scc_val = -scc_val;
                                            ((XmlElement)nodeTemp).SetAttribute("Vy_fin", scc_val.ToString());

                                            scc = vecMod_u[i1 + 10].Trim();
                                            scc_val = (scala_M * clFunctionsGen.func_converti_string_to_db(scc)); // kn x m
                                            ((XmlElement)nodeTemp).SetAttribute("T_fin", scc_val.ToString());
                                            scc = vecMod_u[i1 + conv_Arr[2]].Trim();
                                            scc_val = (scala_M * clFunctionsGen.func_converti_string_to_db(scc)); // kn x m
                                            ((XmlElement)nodeTemp).SetAttribute("Mx_fin", scc_val.ToString());
                                            scc = vecMod_u[i1 + conv_Arr[3]].Trim();
                                            scc_val = (scala_M * clFunctionsGen.func_converti_string_to_db(scc)); // kn x m
                                            ((XmlElement)nodeTemp).SetAttribute("My_fin", scc_val.ToString());
                                        }
                                        // continue returns to the row loop with strLine1 already
                                        // holding the line that ended the element, so that line is
                                        // not read again.
                                        continue;
                                    }
                                    catch (Exception eee)
                                    {
                                        MessageBox.Show("impossibile leggere i dati dell'elemento " + tipo_elemento + " : \n" + eee.Message);
                                    }
                                }
                                else
                                {
                                    // fine archivio
                                    strLine1 = sr.ReadLine();
                                    if (strLine1 == null || strLine1.Length < 5)
                                        break;
                                }
                            }
                        }
                        if (strLine1 == null)
                            break;
                        // Every pass of the outer loop ends by reading a new line. The line that
                        // ended the last table is checked only against the headers that follow it
                        // in the order.
                        strLine1 = sr.ReadLine();
                        if (strLine1 == null)
                            break;

                    }
                }
            //**
            // REAZIONI VINCOLARI
                nodeTemp = X_doc.SelectSingleNode("ROOT/REAZIONI_VINCOLARI");
                // Reaction summaries are written only when the XML already has a
                // REAZIONI_VINCOLARI element; this method does not create one.
                if (nodeTemp != null)
                {
                    // j1 steps through the rows of Reazioni_Vincolari_Max. Row 0 gives UM, and
                    // rows 1 to 7 give Fx, Fy, Fxy, Fz, Mx, My and Mz, each with value, node and
                    // combination from columns 0, 1 and 2.
                    j1 = 0;
                    ((XmlElement)nodeTemp).SetAttribute("UM", Reazioni_Vincolari_Max[j1, 0]);
                    j1++;
                    ((XmlElement)nodeTemp).SetAttribute("Fx_max", Reazioni_Vincolari_Max[j1, 0]);
                    ((XmlElement)nodeTemp).SetAttribute("Fx_max_nodo3D", Reazioni_Vincolari_Max[j1, 1]);
                    ((XmlElement)nodeTemp).SetAttribute("Fx_max_comb", Reazioni_Vincolari_Max[j1, 2]);
                    
                    j1++;
                    ((XmlElement)nodeTemp).SetAttribute("Fy_max", Reazioni_Vincolari_Max[j1, 0]);
                    ((XmlElement)nodeTemp).SetAttribute("Fy_max_nodo3D", Reazioni_Vincolari_Max[j1, 1]);
                    ((XmlElement)nodeTemp).SetAttribute("Fy_max_comb", Reazioni_Vincolari_Max[j1, 2]);

                    j1++;
                    ((XmlElement)nodeTemp).SetAttribute("Fxy_max", Reazioni_Vincolari_Max[j1, 0]);
                    ((XmlElement)nodeTemp).SetAttribute("Fxy_max_nodo3D", Reazioni_Vincolari_Max[j1, 1]);
                    ((XmlElement)nodeTemp).SetAttribute("Fxy_max_comb", Reazioni_Vincolari_Max[j1, 2]);

                    j1++;
                    ((XmlElement)nodeTemp).SetAttribute("Fz_max", Reazioni_Vincolari_Max[j1, 0]);
                    ((XmlElement)nodeTemp).SetAttribute("Fz_max_nodo3D", Reazioni_Vincolari_Max[j1, 1]);
                    ((XmlElement)nodeTemp).SetAttribute("Fz_max_comb", Reazioni_Vincolari_Max[j1, 2]);

                    j1++;
                    ((XmlElement)nodeTemp).SetAttribute("Mx_max", Reazioni_Vincolari_Max[j1, 0]);
                    ((XmlElement)nodeTemp).SetAttribute("Mx_max_nodo3D", Reazioni_Vincolari_Max[j1, 1]);
                    ((XmlElement)nodeTemp).SetAttribute("Mx_max_comb", Reazioni_Vincolari_Max[j1, 2]);
                    
                    j1++;
                    ((XmlElement)nodeTemp).SetAttribute("My_max", Reazioni_Vincolari_Max[j1, 0]);
                    ((XmlElement)nodeTemp).SetAttribute("My_max_nodo3D", Reazioni_Vincolari_Max[j1, 1]);
                    ((XmlElement)nodeTemp).SetAttribute("My_max_comb", Reazioni_Vincolari_Max[j1, 2]);

                    j1++;
                    ((XmlElement)nodeTemp).SetAttribute("Mz_max", Reazioni_Vincolari_Max[j1, 0]);
                    ((XmlElement)nodeTemp).SetAttribute("Mz_max_nodo3D", Reazioni_Vincolari_Max[j1, 1]);
                    ((XmlElement)nodeTemp).SetAttribute("Mz_max_comb", Reazioni_Vincolari_Max[j1, 2]);
                                        

                    // Only the array cell changes here; the attributes already written keep their
                    // values.
                    Reazioni_Vincolari_Max[0,1] = "";
                    

                }
            //**
            // coefficienti delle combinazioni di calcolo

                Matr_Comb_carichi = null;
                // n_cond, the number of conditions collected, can make a coefficient array longer
                // than the coefficient count its row supplies.
                int n_cond = CondizioniCarico.Count;
                    clCombinazioneCarico car2;

                    // Each mList1 row becomes a clCombinazioneCarico. An empty row stops the whole
                    // conversion, not just that row.
                    foreach (List<double> riga_coeff in mList1)
                    {
                        car2 = new clCombinazioneCarico();
                        if (riga_coeff.Count < 1)
                            break;

                        // numero della combinazione
                        car2.numero = (int)(riga_coeff[0]);

                        // The array length is the row's value count minus the leading combination
                        // number; for example, the row [7, 1.3, 1.5, 0] gives 3. When more
                        // conditions were read than that, the length becomes n_cond.
                        i1 = riga_coeff.Count - 1;
                        if (n_cond > 0 && n_cond > i1)
                            i1 = n_cond;

                        car2.coeff_comb = new double[i1];
                        // elenco coeff delle condizioni di carico
                        for (j1 = 0; j1 < i1; j1++)
                        {
                            car2.coeff_comb[j1] = riga_coeff[j1 + 1];
                        }

                        // A row is added only when func_find_carico returns a clCarico from
                        // CombinazioniCarichi for its number, taking that entry's duration, type
                        // and description. Rows for combinations not kept from the combinations
                        // table are dropped.
                        clCarico car_x = clFunctionsGen.func_find_carico("", car2.numero, ref CombinazioniCarichi);

                        if (car_x != null)
                        {
                            car2.idurata_car_min = car_x.durata; 
                            car2.tipo = car_x.combinazione_tipo;
                            car2.descrizione = car_x.descrizione;

                            ListCoeffCombinazioni.Add(car2);
                        }
                    }
            }
            catch (Exception e2)
            {
                // Any exception not handled inside a block ends the scan here. The XML is still
                // saved below with whatever was read so far.
                MessageBox.Show("Errore nella lettura dei dati Pro_SAP. \n " + e2.Message);
            }
            finally
            {
                // The reader is closed on every path out of the try, including the early return in
                // the member force block and any error caught above.
                sr.Close();
            }


            //***************************************
            // salvo il file xml

            try
            {
                // The XML is saved even after a scan error, so partly imported sections reach the
                // file. A save failure is only reported.
                X_doc.Save(fileXmlDati);
            }
            catch (Exception ee)
            {
                MessageBox.Show("Impossibile salvare il file dati Pro_SAP\n" + ee.Message);
            }

            sr = new StreamReader(fileDataPath1);
            try { sr.Close(); sr.Dispose(); }
            catch { }
            try
            {
                // Both names refer to the same temporary text file. File.Delete raises no error
                // for a file that no longer exists, and any other failure is ignored.
                File.Delete(fileDataPath1);
                File.Delete(fileDat1);
            }
            catch { }
            // The status label keeps this finished message after the method returns.
            statuslabel.Text = "lettura dati dalle stampe Pro_SAP - " + fileSwGen + " terminata";
            // The form is rebuilt from the new data with imposta_form and PG1_compila, and then
            // saved is set to false.
            imposta_form("asta");


            PG1_compila("", "");

            //**************************
            saved = false;


            //********************************************
            // Verifico il caricamento delle sollecitazione aste 
            strx = "";
            // With an empty member force section, the user is offered a force pass in any mode.
            // With no section at all, the offer is made only outside force mode.
            nodeTemp = X_doc.SelectSingleNode("ROOT/CARATTERISTICHE_COMBINATE_ASTE");
            if (nodeTemp == null && modo!="sollecitazioni")
                strx = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            if (nodeTemp != null)
                if(nodeTemp.ChildNodes.Count==0)
                    strx = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            if (strx != "")
            {
                DialogResult dialog = MessageBox.Show(strx, "import dati PRO_SAP", MessageBoxButtons.YesNo);
                if (dialog == DialogResult.Yes)
                {
                    // Yes starts carica_dati_ProSAP with mode sollecitazioni, so the forces are
                    // read in that separate call after this one has saved its data.
                    carica_dati_ProSAP("", "sollecitazioni");
                }
            }


        }

    }
}
